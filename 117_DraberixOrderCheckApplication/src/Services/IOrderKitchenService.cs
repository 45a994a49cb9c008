/*
 * Kitchen package pipeline with three tracks: orders (OrderKitchenModel), added items
 * (OrderKitchenAddItemsRequestModel) and canceled packages (OrderKitchenUpdateItemsRequestModel).
 * Each track has a synchronous save, an asynchronous list, a single send to an apiUrl and a retry
 * to an apiUrl. Order and canceled packages are generated from an OrderCheckRequestModel, while
 * added-items packages are generated from an existing OrderKitchenModel plus an apiUrl.
 * ConvertProductNotesInObservation returns an observation string built from an existing
 * observation and a list of product notes.
 */
using Draberix.OrderCheck.Application.Model;
using Draberix.OrderCheck.Application.RequestModels;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Draberix.OrderCheck.Application.Services
{
    public interface IOrderKitchenService
    {
        Task GenerateOrderKitchenPackages(OrderCheckRequestModel package);
        Task GenerateOrderKitchenAddItemsPackages(OrderKitchenModel package, string apiUrl);
        void SaveOrderKitchenPackages(OrderKitchenModel package);
        void SaveOrderKitchenAddItemsPackages(OrderKitchenAddItemsRequestModel package);
        Task<IEnumerable<OrderKitchenModel>> GetOrderKitchenPackages();
        Task<IEnumerable<OrderKitchenAddItemsRequestModel>> GetOrderKitchenAddItemsPackages();
        Task SendOrderKitchenPackage(OrderKitchenModel package, string apiUrl);
        Task SendOrderKitchenAddItemsPackage(OrderKitchenAddItemsRequestModel package, string apiUrl);
        Task RetrySendOrderKitchenPackages(string apiUrl);
        Task RetrySendOrderKitchenAddItemsPackages(string apiUrl);
        Task GenerateCanceledOrderKitchenPackages(OrderCheckRequestModel package);
        void SaveCanceledOrderKitchenPackages(OrderKitchenUpdateItemsRequestModel package);
        Task<IEnumerable<OrderKitchenUpdateItemsRequestModel>> GetCanceledOrderKitchenPackages();
        Task SendCancelOrderKitchenPackages(OrderKitchenUpdateItemsRequestModel package, string apiUrl);
        Task RetrySendCanceledOrderKitchenPackages(string apiUrl);
        Task<string> ConvertProductNotesInObservation(string observation, List<ProductNoteModel> productNotes);
    }
}
