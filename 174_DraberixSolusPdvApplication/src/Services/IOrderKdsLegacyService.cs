/*
 * Declares two parallel package flows for a legacy KDS, one for orders and one for cancellations.
 * Generate methods build packages from cart items, order-center orders or sales, together with
 * printers and the POS. Save takes one package, and Get returns packages wrapped in
 * RemotePackageModel. Send takes one package and a base URL, while Retry takes only the base URL.
 * The two Save methods are the only synchronous, void members.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Draberix.Solus.Pdv.Application.ViewModels.Models;
using Draberix.Solus.Pdv.Application.ViewModels.Models.OrderCheckModels;

namespace Draberix.Solus.Pdv.Application.Services
{
    public interface IOrderKdsLegacyService
    {
        /// <summary>
        /// The orderCheck argument is optional and defaults to null, so order-check context can be
        /// left out.
        /// </summary>
        Task GenerateOrderKdsLegacyPackages(List<CartModel> items, List<PrinterModel> printers, PosModel pos,
          CollaboratorModel currentOperator, string couponObservation, int couponNumber, bool isOrder, string password , OrderCheckModel  orderCheck = null);

        /// <summary>
        /// The operator and password default to null, so callers may omit both.
        /// </summary>
        Task GenerateOrderCenterKdsLegacyPackages(OrderCenterModel orderCenterOrder, List<PrinterModel> printers,
          PosModel pos, CollaboratorModel currentOperator = null, string password = null);

        Task GenerateCanceledOrderKdsLegacyPackages(SaleModel sale, List<PrinterModel> printers, PosModel pos);

        Task GenerateCanceledOrderKdsLegacyPackages(OrderCenterModel orderCenterOrder, List<PrinterModel> printers, PosModel pos);

        Task<IEnumerable<RemotePackageModel<OrderKdsLegacyModel>>> GetOrderKdsLegacyPackages();

        Task<IEnumerable<RemotePackageModel<OrderKdsLegacyCanceledModel>>> GetCanceledOrderKdsLegacyPackages();

        void SaveOrderKdsLegacyPackages(OrderKdsLegacyModel package);

        void SaveCanceledOrderKdsLegacyPackages(OrderKdsLegacyCanceledModel package);
        
        Task SendOrderKdsLegacyPackage(OrderKdsLegacyModel package, string baseUrl);

        Task SendCancelOrderKdsLegacyPackage(OrderKdsLegacyCanceledModel package, string baseUrl);

        Task RetrySendOrderKdsLegacy(string baseUrl);

        Task RetrySendCanceledOrderKdsLegacy(string baseUrl);
    }
}
