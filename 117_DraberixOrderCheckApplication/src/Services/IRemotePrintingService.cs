/*
 * Remote printing: generates packages from an OrderCheckRequestModel, saves and lists them, and
 * prints either one package or all of them. It also prints payment lists with service charges, and
 * cancellations, for a set of checks, each reporting a bool. ChoosePrinter maps a printer
 * configuration to an IPrinterService. The aliases bind OrderCheckModel and ServiceChargeModel to
 * this application's Model namespace, because the printer namespaces are imported too; the
 * PrinterModel parameter is fully qualified so that it resolves to the printer library type.
 */
using Draberix.OrderCheck.Application.Model;
using Draberix.OrderCheck.Application.RequestModels;
using Draberix.Printer.Application.Models;
using Draberix.Printer.Application.Services;
using System.Collections.Generic;
using System.Threading.Tasks;
using OrderCheckModel = Draberix.OrderCheck.Application.Model.OrderCheckModel;
using ServiceChargeModel = Draberix.OrderCheck.Application.Model.ServiceChargeModel;

namespace Draberix.OrderCheck.Application.Services
{
    public interface IRemotePrintingService
    {
        Task GenerateRemotePrintingPackages(OrderCheckRequestModel package);
        Task<bool> PrintPaymentList(OrderCheckListRequestModel package, List<OrderCheckModel> orderChecks, List<ServiceChargeModel> totalServiceCharge);
        Task<bool> PrintCancel(OrderCheckListRequestModel package, List<OrderCheckModel> orderChecks);
        Task PrintRemotePackages();
        Task SaveRemotePrintingPackages(List<RemotePrintingPackage> packages);
        Task<IEnumerable<RemotePrintingPackage>> GetRemotePrintingPackages();
        IPrinterService ChoosePrinter(Draberix.Printer.Application.Models.PrinterModel printerConfiguration);
        Task<bool> PrintRemotePackage(RemotePrintingPackage package);
    }
}
