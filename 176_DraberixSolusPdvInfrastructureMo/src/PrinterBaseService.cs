/*
 * Sends print jobs either to one fixed printer service or to a printer service built for each call
 * from the printer settings in the request. Sale, ticket, cash drawer, cashier and raw-text calls
 * go straight to the injected `IPrinterService`. Delivery orders and remote packages copy their
 * own printer's settings into a `PrinterConfiguration`. They then get a matching service from the
 * injection service and print through it. Apart from the TEF receipt call, each method returns the
 * `Task<bool>` of the service it calls without awaiting it.
 */
namespace Draberix.Solus.Pdv.Infrastructure.Mobile.Services
{
    using Draberix.Printer.Application.Models;
    using Draberix.Printer.Application.Services;
    using Draberix.Solus.Pdv.Application.Services;
    using IPrinterInjectionService = Draberix.Solus.Pdv.Application.Services.IPrinterInjectionService;
    using System.Collections.Generic;
    using System.Threading.Tasks;

    public class PrinterBaseService : IPrinterBaseService
    {
        /// <summary>
        /// Fixed printer used by the calls that carry no printer of their own.
        /// </summary>
        private readonly IPrinterService _printerService;
        /// <summary>
        /// Builds a fresh `IPrinterService` for the calls whose request names its own printer.
        /// </summary>
        private readonly IPrinterInjectionService _printerInjectionService;

        public PrinterBaseService(IPrinterService printerService, IPrinterInjectionService printerInjectionService)
        {
            _printerService = printerService;
            _printerInjectionService = printerInjectionService;
        }

        public Task<bool> PrintRawText(string text)
        {
            return _printerService.PrintRawText(text);
        }

        /// <summary>
        /// `orderCenter.Printer` and its `PrinterTypeName` must be non-null, because
        /// `ChoosePrinterType` calls `ToUpper` on the name. `Host` takes only `IpAddress` here,
        /// with no fallback to `WindowsPrinterName`. For example, a type name of "Ethernet"
        /// resolves to `EthernetWin`, which prints through that IP and port.
        /// </summary>
        public Task<bool> PrintOrderCenter(DeliveryOrder orderCenter)
        {
            return _printerInjectionService.ConfigurePrinterInjection(new PrinterConfiguration
            {
                Type = _printerInjectionService.ChoosePrinterType(orderCenter.Printer.PrinterTypeName),
                Host = orderCenter.Printer.IpAddress,
                Port = orderCenter.Printer.Port,
                PrinterManufactor = orderCenter.Printer.PrinterModelName,
                WindowsPrinterName = orderCenter.Printer.WindowsPrinterName
            }).PrintDeliveryOrder(orderCenter);
        }

        /// <summary>
        /// Builds the same configuration as `PrintOrderCenter` from the package's printer, then
        /// prints the package with `PrintDeliveryRemotePackage`.
        /// </summary>
        public Task<bool> PrintOrderCenterRemote(DeliveryRemotePrintingPackage orderCenter)
        {
            return _printerInjectionService.ConfigurePrinterInjection(new PrinterConfiguration
            {
                Type = _printerInjectionService.ChoosePrinterType(orderCenter.Printer.PrinterTypeName),
                Host = orderCenter.Printer.IpAddress,
                Port = orderCenter.Printer.Port,
                PrinterManufactor = orderCenter.Printer.PrinterModelName,
                WindowsPrinterName = orderCenter.Printer.WindowsPrinterName
            }).PrintDeliveryRemotePackage(orderCenter);
        }

        public Task<bool> PrintItemTicket(HeaderInformation headerInformation, TicketModel ticketModel)
        {
            return _printerService.PrintItemTicket(headerInformation, ticketModel);
        }

        public Task<bool> OpenDrawer()
        {
            return _printerService.OpenDrawer();
        }

        public Task<bool> PrintCancelSale(HeaderInformation headerInformation, Sale sale)
        {
            return _printerService.PrintCancelSale(headerInformation, sale);
        }

        public Task<bool> PrintCashierClosure(CashierClosureRequestModel cashierClosureRequest)
        {
            return _printerService.PrintCashierClosure(cashierClosureRequest);
        }

        public Task<bool> PrintCashierOpening(HeaderInformation headerInformation, double value)
        {
            return _printerService.PrintCashierOpening(headerInformation, value);
        }

        /// <summary>
        /// Builds the same configuration as the delivery methods from `package.Printer`, so that
        /// printer must not be null.
        /// </summary>
        public Task<bool> PrintRemotePackage(RemotePrintingPackage package)
        {
            return _printerInjectionService.ConfigurePrinterInjection(new PrinterConfiguration
            {
                Type = _printerInjectionService.ChoosePrinterType(package.Printer.PrinterTypeName),
                Host = package.Printer.IpAddress,
                Port = package.Printer.Port,
                PrinterManufactor = package.Printer.PrinterModelName,
                WindowsPrinterName = package.Printer.WindowsPrinterName
            }).PrintRemotePackage(package);
        }

        public Task<bool> PrintSale(HeaderInformation headerInformation, Sale sale)
        {
            return _printerService.PrintSale(headerInformation, sale);
        }

        public Task<bool> PrintSupply(HeaderInformation headerInformation, double value, int index)
        {
            return _printerService.PrintSupply(headerInformation, value, index);
        }

        public Task<bool> PrintWithdrawal(HeaderInformation headerInformation, double value, string observation, int index)
        {
            return _printerService.PrintWithdrawal(headerInformation, value, observation, index);
        }

        /// <summary>
        /// Returns an already completed `true` without calling either service. `receiptText` is not
        /// read.
        /// </summary>
        public Task<bool> PrintTefReceipt(List<string> receiptText)
        {
            return Task.FromResult(true);
        }
    }
}
