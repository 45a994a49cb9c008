/*
 * Exposes the same ISolusService contract through three properties, so callers choose one by name
 * for each request.
 */
using Draberix.Solus.Pdv.Application.ViewModels.Models;
using Draberix.Solus.Pdv.Application.ViewModels.Models.OrderCheckModels;
using Refit;

namespace Draberix.Solus.Pdv.Application.Services
{
    public interface IApiService
    {
        ISolusService Speculative { get; }
        ISolusService UserInitiated { get; }
        ISolusService Background { get; }
    }
}
