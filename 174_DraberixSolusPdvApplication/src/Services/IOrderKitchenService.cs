/*
 * Declares kitchen package flows for orders, using OrderKitchenRequest, and for cancellations,
 * using OrderKitchenItemUpdatedRequest. Each flow generates, saves, gets, sends to a base URL and
 * retries. Here every save is asynchronous. Stored packages come back wrapped in
 * RemotePackageModel.
 */
using Draberix.Solus.Pdv.Application.ViewModels.Models;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Draberix.Solus.Pdv.Application.Services
{
	public interface IOrderKitchenService
	{
		/// <summary>
		/// Overload for a sale: it also takes the cart items, a consumer name and the operator
		/// login. The order-center overload below needs none of these.
		/// </summary>
		Task GenerateOrderKitchenPackages(SaleModel sale, List<CartModel> items, List<PrinterModel> printers,
			PosModel pos, string consumerName, string operatorLogin);

		Task GenerateOrderKitchenPackages(OrderCenterModel order, List<PrinterModel> printers, PosModel pos);

		Task SendOrderKitchenPackages(OrderKitchenRequest package, string baseUrl);

		Task SaveOrderKitchenPackages(OrderKitchenRequest package);

		Task<IEnumerable<RemotePackageModel<OrderKitchenRequest>>> GetOrderKitchenPackages();

		Task GenerateCanceledOrderKitchenPackages(SaleModel sale, List<PrinterModel> printers, PosModel pos);

		Task GenerateCanceledOrderKitchenPackages(OrderCenterModel order, List<PrinterModel> printers, PosModel pos);

		Task SendCancelOrderKitchenPackages(OrderKitchenItemUpdatedRequest package, string baseUrl);

		Task SaveCanceledOrderKitchenPackages(OrderKitchenItemUpdatedRequest package);

		Task<IEnumerable<RemotePackageModel<OrderKitchenItemUpdatedRequest>>> GetCanceledOrderKitchenPackages();

		Task RetrySendOrderKitchenPackages(string baseUrl);

		Task RetrySendCanceledOrderKitchenPackages(string baseUrl);

		/// <summary>
		/// Returns a single string built from an observation and a list of product notes.
		/// </summary>
		Task<string> ConvertProductNotesInObservation(string observation, List<ProductNote> ProductNotes);
	}
}
