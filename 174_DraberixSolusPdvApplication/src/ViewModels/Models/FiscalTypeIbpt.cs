/*
 * Lists tax scopes: federal national, federal imported, state and city.
 */
namespace Draberix.Solus.Pdv.Application.ViewModels.Models
{
    public enum FiscalTypeIbpt
    {
        FederalNational,
        FederalImported,
        State,
        City
    }
}
