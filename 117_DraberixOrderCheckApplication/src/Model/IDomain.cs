/*
 * Contract for any type carrying a settable string Key.
 */
namespace Draberix.OrderCheck.Application.Model
{
    public interface IDomain
    {
        string Key { get; set; }
    }
}
