/*
 * Exposes three ISolusService clients, named Speculative, UserInitiated and Background, for
 * callers to pick from.
 */
namespace Draberix.OrderCheck.Application.Services
{
    public interface IApiService
    {
        ISolusService Speculative { get; }
        ISolusService UserInitiated { get; }
        ISolusService Background { get; }
    }
}
