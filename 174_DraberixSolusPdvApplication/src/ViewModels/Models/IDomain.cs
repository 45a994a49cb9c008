/*
 * Gives models a settable string Key.
 */
namespace Draberix.Solus.Pdv.Application.ViewModels.Models
{
    public interface IDomain
    {
        string Key { get; set; }
    }
}
