/*
 * Exposes synchronous, bool-returning print operations for callers that send printer settings with
 * each request. Every method takes the same two steps. First it asks the injected
 * IPrinterInjectionService for a printer service built from the given settings. Then it calls the
 * matching asynchronous method on that service and blocks on Result until the task completes. No
 * printer service is kept between calls, so each request can target a different printer; the
 * injection service is the only state held.
 */
using Draberix.Printer.Application.Models;
using Draberix.Printer.Application.Services;
using System.Collections.Generic;

namespace Draberix.Printer.Infrastructure.Services
{
    public class PrintingService : IPrintingService
    {
        /// <summary>
        /// Supplied by the container; with the module's registration it is the
        /// PrinterInjectionService instance for the current lifetime scope.
        /// </summary>
        private readonly IPrinterInjectionService _printerInjectionService;

        public PrintingService(IPrinterInjectionService printerInjectionService)
        {
            _printerInjectionService = printerInjectionService;
        }

        /// <summary>
        /// Here and in PrintTefReceipt the printer settings come first, while the other methods
        /// take them last.
        /// </summary>
        public bool PrintText(PrinterParameters printerConfiguration, List<FormattedText> textToFormat)
        {
            var printerService = _printerInjectionService.ChoosePrinter(printerConfiguration);
            // Reading Result blocks the calling thread until printing finishes; a faulted task
            // surfaces its exception wrapped in an AggregateException rather than as the original
            // type.
            var result = printerService.PrintText(textToFormat).Result;
            return result;
        }

        public bool PrintSale(HeaderInformation headerInformation, Sale sale, PrinterParameters printerConfiguration)
        {
            var printerService = _printerInjectionService.ChoosePrinter(printerConfiguration);
            return printerService.PrintSale(headerInformation, sale).Result;
        }

        public bool PrintCashierOpening(HeaderInformation headerInformation, double value, PrinterParameters printerConfiguration)
        {
            var printerService = _printerInjectionService.ChoosePrinter(printerConfiguration);
            return printerService.PrintCashierOpening(headerInformation, value).Result;
        }

        /// <summary>
        /// Unlike the other operations, the printer settings travel inside the request model, so
        /// that model's PrinterConfiguration must be set.
        /// </summary>
        public bool PrintCashierClosure(CashierClosureRequestModel cashierClosureRequest)
        {
            var printerService = _printerInjectionService.ChoosePrinter(cashierClosureRequest.PrinterConfiguration);
            return printerService.PrintCashierClosure(cashierClosureRequest).Result;
        }

        /// <summary>
        /// value and index are forwarded unchanged; no range or sign checks are made here.
        /// </summary>
        public bool PrintSupply(HeaderInformation headerInformation, double value, int index, PrinterParameters printerConfiguration)
        {
            var printerService = _printerInjectionService.ChoosePrinter(printerConfiguration);
            return printerService.PrintSupply(headerInformation, value, index).Result;
        }

        public bool PrintWithdrawal(HeaderInformation headerInformation, double value, string observation, int index, PrinterParameters printerConfiguration)
        {
            var printerService = _printerInjectionService.ChoosePrinter(printerConfiguration);
            return printerService.PrintWithdrawal(headerInformation, value, observation, index).Result;
        }

        public bool PrintCancelSale(HeaderInformation headerInformation, Sale sale, PrinterParameters printerConfiguration)
        {
            var printerService = _printerInjectionService.ChoosePrinter(printerConfiguration);
            return printerService.PrintCancelSale(headerInformation, sale).Result;
        }

        public bool PrintRemotePackage(RemotePrintingPackage package, PrinterParameters printerConfiguration)
        {
            var printerService = _printerInjectionService.ChoosePrinter(printerConfiguration);
            return printerService.PrintRemotePackage(package).Result;
        }

        /// <summary>
        /// Opening the drawer still builds a full printer service from the settings, the same as
        /// any print call.
        /// </summary>
        public bool OpenDrawer(PrinterParameters printerConfiguration)
        {
            var printerService = _printerInjectionService.ChoosePrinter(printerConfiguration);
            return printerService.OpenDrawer().Result;
        }

        /// <summary>
        /// The string is forwarded as given; any formatting is left to the chosen printer service.
        /// </summary>
        public bool PrintRawText(string text, PrinterParameters printerConfiguration)
        {
            var printerService = _printerInjectionService.ChoosePrinter(printerConfiguration);
            return printerService.PrintRawText(text).Result;
        }

        public bool PrintCancelOrderCheck(HeaderInformation headerInformation, OrderCheckModel orderCheck,
            PrinterParameters printerConfiguration)
        {
            var printerService = _printerInjectionService.ChoosePrinter(printerConfiguration);
            return printerService.PrintCancelOrderCheck(headerInformation, orderCheck).Result;
        }

        /// <summary>
        /// The code, flag, total and list are passed straight through, and an empty orderCheckList
        /// is not rejected here.
        /// </summary>
        public bool PrintCancelMultipleOrderCheck(HeaderInformation headerInformation, int orderCheckCode, bool isGroup,
            double totalValue, List<OrderCheckModel> orderCheckList, PrinterParameters printerConfiguration)
        {
            var printerService = _printerInjectionService.ChoosePrinter(printerConfiguration);
            return printerService.PrintCancelMultipleOrderCheck(headerInformation, orderCheckCode, isGroup, totalValue, orderCheckList).Result;
        }

        public bool PrintListOrderCheck(HeaderInformation headerInformation, OrderCheckModel orderCheck,
            PrinterParameters printerConfiguration)
        {
            var printerService = _printerInjectionService.ChoosePrinter(printerConfiguration);
            return printerService.PrintListOrderCheck(headerInformation, orderCheck).Result;
        }

        public bool PrintMultipleListOrderCheck(HeaderInformation headerInformation, OrderCheckModel orderCheck,List<OrderCheckModel> orderCheckList,
            PrinterParameters printerConfiguration)
        {
            var printerService = _printerInjectionService.ChoosePrinter(printerConfiguration);
            // The fourth argument of the printer service call is always null, since this method
            // has no parameter to supply it.
            return printerService.PrintMultipleListOrderCheck(headerInformation, orderCheck, orderCheckList, null).Result;
        }
        
        public bool PrintItemTicket(HeaderInformation headerInformation, TicketModel ticketModel, PrinterParameters printerConfiguration)
        {
            var printerService = _printerInjectionService.ChoosePrinter(printerConfiguration);
            return printerService.PrintItemTicket(headerInformation, ticketModel).Result;
        }

        /// <summary>
        /// originalFromSitef defaults to true when omitted and reaches the printer service
        /// unchanged.
        /// </summary>
        public bool PrintTefReceipt(PrinterParameters printerConfiguration, List<string> receiptText,
            bool originalFromSitef = true)
        {
            var printerService = _printerInjectionService.ChoosePrinter(printerConfiguration);
            return printerService.PrintTefReceipt(receiptText, originalFromSitef).Result;
        }
    }
}
