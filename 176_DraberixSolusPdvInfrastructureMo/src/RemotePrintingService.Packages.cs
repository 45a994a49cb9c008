/*
 * Turns sale lines, cancelled lines or a delivery order into printing packages, one per printer,
 * and hands them to SaveRemotePrintingPackages. Each public method flattens its input into
 * (printer id, item) pairs and passes them with a title to BuildPackages. BuildPackages groups the
 * pairs by printer id, keeps only the groups whose id matches a supplied printer, and stamps the
 * header fields every package shares.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Draberix.Solus.Pdv.Application.ViewModels.Models;
using PrinterModel = Draberix.Solus.Pdv.Application.ViewModels.Models.PrinterModel;
using RemotePrintingPackage = Draberix.Solus.Pdv.Application.ViewModels.Models.RemotePrintingPackage;

namespace Draberix.Solus.Pdv.Infrastructure.Mobile.Services
{
    /// <summary>
    /// Builds the kitchen (remote) printing packages: one package per printer named by the lines,
    /// holding the lines of that printer; they are stored and sent by RetryRemotePrintingPackages.
    /// </summary>
    public partial class RemotePrintingService
    {
        public Task GenerateRemotePrintingPackages(List<CartModel> items, List<PrinterModel> printers, PosModel pos, CollaboratorModel currentOperator, DateTime movementDate, int couponNumber, bool isOrder, string observation, string passwordOrder, string consumerName)
        {
            // Only active, not cancelled cart lines are taken, and a line routed to two printers
            // appears in both packages. A null items list gives null lines, which BuildPackages
            // treats as empty.
            var lines = items?.Where(n => n.IsActive && !n.IsCanceled)
                .SelectMany(n => (n.Printers ?? Enumerable.Empty<ProductPrinter>()).Select(p => (p.PrinterId, Item: new RemotePrintingItem
                {
                    ProductCodeBar = n.MainBarcode,
                    ProductName = n.ProductName,
                    Quantity = n.Quantity,
                    Observation = n.CompletedObservation ?? n.Observation,
                    ComboId = n.ComboId,
                    ComboName = n.ComboName,
                    ComboQuantity = n.ComboQuantity,
                    ComboObservation = n.ComboObservation,
                    IsSplitOnSale = n.IsSplitOnSale,
                    ProductNoteList = n.ProductNotes
                })));
            // The conditional binds more loosely than the concatenation, so orders get the title
            // PEDIDO and sales get VENDA plus the coupon, e.g. VENDA 42.
            return SaveRemotePrintingPackages(BuildPackages(lines, printers, pos, currentOperator, movementDate, isOrder ? "PEDIDO" : "VENDA " + couponNumber, observation, passwordOrder, consumerName, false));
        }

        /// <summary>
        /// Unlike the sale path, every line is taken with no active or cancelled filter. Only code,
        /// name, quantity and observation are copied, and the packages are marked as cancellations
        /// titled CANCELAMENTO plus the coupon number.
        /// </summary>
        public Task GenerateRemoteCanceledPrintingPackages(List<SaleItemModel> items, List<PrinterModel> printers, PosModel pos, CollaboratorModel currentOperator, DateTime movementDate, int couponNumber, bool isOrder, string observation, string passwordOrder, string consumerName)
        {
            var lines = items?.SelectMany(n => (n.ProductPrinters ?? new List<ProductPrinter>()).Select(p => (p.PrinterId, Item: new RemotePrintingItem
            {
                ProductCodeBar = n.ProductBarCode,
                ProductName = n.ProductName,
                Quantity = n.Quantity,
                Observation = n.Observation
            })));
            return SaveRemotePrintingPackages(BuildPackages(lines, printers, pos, currentOperator, movementDate, "CANCELAMENTO " + couponNumber, observation, passwordOrder, consumerName, true));
        }

        public Task GenerateDeliveryRemotePrintingPackages(OrderCenterModel package, string posOriginName)
        {
            // Without a default printer, nothing is built or saved.
            var printer = package?.PrinterDefault;
            if (printer == null)
                return Task.CompletedTask;
            // Every item is paired with the default printer's id, so this call yields at most one
            // package.
            var lines = (package.Items ?? Enumerable.Empty<OrderCenterItemModel>()).Select(n => (printer.Id ?? Guid.Empty, Item: new RemotePrintingItem
            {
                ProductCodeBar = n.ProductBarcode,
                ProductName = n.Name,
                Quantity = n.Quantity,
                Observation = n.Observations
            }));
            // No point of sale, operator, observation, password or consumer name applies here. The
            // order's creation time serves as the movement date.
            var packages = BuildPackages(lines, new List<PrinterModel> { printer }, null, null, package.CreatedOn, "DELIVERY " + package.PickupCode, null, null, null, false);
            // Origin and type are set after building because BuildPackages always marks packages
            // as PackageTypes.Pos.
            packages.ForEach(n => { n.Origin = posOriginName; n.PackageType = PackageTypes.Delivery; });
            return SaveRemotePrintingPackages(packages);
        }

        private List<RemotePrintingPackage> BuildPackages(IEnumerable<(Guid PrinterId, RemotePrintingItem Item)> lines, List<PrinterModel> printers, PosModel pos, CollaboratorModel currentOperator,
            DateTime movementDate, string title, string observation, string passwordOrder, string consumerName, bool isCancel)
        {
            // Lines are grouped by printer id and keep their order within each group. A group
            // whose id matches no entry in printers, or any group when printers is null, is
            // dropped, so its items are never printed. CreatedOn is taken from the clock at build
            // time, not from movementDate.
            return (lines ?? Enumerable.Empty<(Guid, RemotePrintingItem)>())
                .GroupBy(n => n.PrinterId)
                .Select(g => (Printer: printers?.FirstOrDefault(p => p.Id == g.Key), Items: g.Select(n => n.Item).ToList()))
                .Where(n => n.Printer != null)
                .Select(n => new RemotePrintingPackage
                {
                    Title = title,
                    Printer = n.Printer,
                    Items = n.Items,
                    PosCode = pos?.Code,
                    PosName = pos?.Name,
                    OperatorId = currentOperator?.Id ?? Guid.Empty,
                    CreatedBy = currentOperator?.OperatorLogin,
                    CreatedOn = DateTime.Now,
                    MovementDate = movementDate,
                    Observation = observation,
                    PasswordOrder = passwordOrder,
                    ConsumerName = consumerName,
                    IsCancel = isCancel,
                    PackageType = PackageTypes.Pos
                })
                .ToList();
        }
    }
}
