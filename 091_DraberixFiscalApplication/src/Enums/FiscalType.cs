/*
 * Fiscal modes a FiscalConfiguration selects through FiscalType, including None.
 */
namespace Draberix.Fiscal.Application.Enums
{
    public enum FiscalType
    {
        Sat,
        Nfce,
        NetworkService,
        None
    }
}
