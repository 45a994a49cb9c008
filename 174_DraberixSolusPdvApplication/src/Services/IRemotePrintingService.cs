/*
 * Declares the queue of print jobs for remote printers: packages are generated from cart or sale
 * items, saved, read back wrapped in RemotePackageModel, and retried. Three package kinds run side
 * by side, each with its own generate, save, get and retry calls: sale packages, delivery-order
 * packages and delivery remote packages. Sale and cancelled-sale generation take the same header
 * arguments: POS, operator, movement date, coupon number, order flag, observation, order password
 * and consumer name. Only the sale kind has an extra query for packages still unprinted.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Draberix.Printer.Application.Models;
using Draberix.Solus.Pdv.Application.ViewModels.Models;
using PrinterModel = Draberix.Solus.Pdv.Application.ViewModels.Models.PrinterModel;

namespace Draberix.Solus.Pdv.Application.Services
{
    public interface IRemotePrintingService
    {
        Task GenerateRemotePrintingPackages(List<CartModel> items, 
                                            List<PrinterModel> printers, 
                                            PosModel pos, 
                                            CollaboratorModel currentOperator, 
                                            DateTime movementDate, 
                                            int couponNumber, 
                                            bool isOrder, 
                                            string observation,
                                            string passwordOrder,
                                            string consumerName);

        /// <summary>
        /// Mirrors GenerateRemotePrintingPackages, but takes SaleItemModel items instead of
        /// CartModel items.
        /// </summary>
        Task GenerateRemoteCanceledPrintingPackages(List<SaleItemModel> items, 
                                            List<PrinterModel> printers, 
                                            PosModel pos, 
                                            CollaboratorModel currentOperator, 
                                            DateTime movementDate, 
                                            int couponNumber, 
                                            bool isOrder, 
                                            string observation,
                                            string passwordOrder,
                                            string consumerName);

        Task GenerateDeliveryPrintingPackage(OrderCenterModel package, PosModel pos);

        /// <summary>
        /// The delivery save takes one order, while the other two save calls take lists of
        /// packages.
        /// </summary>
        Task SaveDeliveryPrintingPackage(DeliveryOrder package);

        Task SaveRemotePrintingPackages(List<Draberix.Solus.Pdv.Application.ViewModels.Models.RemotePrintingPackage> packages);

        /// <summary>
        /// The three getters share the generic RemotePackageModel wrapper and differ only in the
        /// package type inside it.
        /// </summary>
        Task<IEnumerable<RemotePackageModel<DeliveryOrder>>> GetDeliveryPrintingPackages();

        Task<IEnumerable<RemotePackageModel<Draberix.Solus.Pdv.Application.ViewModels.Models.RemotePrintingPackage>>> GetRemotePrintingPackages();

        /// <summary>
        /// Takes the originating POS only by name as a string, whereas
        /// GenerateDeliveryPrintingPackage takes the whole PosModel.
        /// </summary>
        Task GenerateDeliveryRemotePrintingPackages(OrderCenterModel package, string posOriginName);

        Task SaveDeliveryRemotePrintingPackages(List<DeliveryRemotePrintingPackage> packages);

        Task<IEnumerable<RemotePackageModel<DeliveryRemotePrintingPackage>>> GetDeliveryRemotePrintingPackages();

        /// <summary>
        /// The retry calls take no arguments, so the implementation decides which packages to
        /// resend.
        /// </summary>
        Task RetryRemotePrintingPackages();

        /// <summary>
        /// Remote printing packages of sales still waiting to be printed.
        /// </summary>
        Task<IEnumerable<Draberix.Solus.Pdv.Application.ViewModels.Models.RemotePrintingPackage>> GetUnprintedSalesPrintingPackage();

        Task RetryDeliveryPrintingPackages();

        Task RetryDeliveryRemotePackages();
    }
}
