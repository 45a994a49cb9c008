/*
 * Legacy KDS package pipeline with two parallel tracks, one for orders and one for canceled
 * orders. Each track generates packages from an OrderCheckRequestModel, saves a package, lists the
 * packages, sends one package to an apiUrl, and retries sending to an apiUrl. Both save methods
 * are synchronous, and every other member is asynchronous.
 */
using Draberix.OrderCheck.Application.Model;
using Draberix.OrderCheck.Application.RequestModels;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Draberix.OrderCheck.Application.Services
{
    public interface IOrderKdsLegacyService
    {
        Task GenerateOrderKdsLegacyPackages(OrderCheckRequestModel package);
        Task GenerateCanceledOrderKdsLegacyPackages(OrderCheckRequestModel package);
        Task<IEnumerable<OrderKdsLegacyModel>> GetOrderKdsLegacyPackages();
        Task<IEnumerable<OrderKdsLegacyCanceledModel>> GetCanceledOrderKdsLegacyPackages();
        void SaveOrderKdsLegacyPackages(OrderKdsLegacyModel package);
        void SaveCanceledOrderKdsLegacyPackages(OrderKdsLegacyCanceledModel package);
        Task SendOrderKdsLegacyPackage(OrderKdsLegacyModel package, string apiUrl);
        Task SendCancelOrderKdsLegacyPackage(OrderKdsLegacyCanceledModel package, string apiUrl);
        Task RetrySendOrderOrderKdsLegacy(string apiUrl);
        Task RetrySendCanceledOrderKdsLegacy(string apiUrl);
    }
}
