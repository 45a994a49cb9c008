/*
 * Satisfies the printing service contract without driving any device: every asynchronous print,
 * drawer and receipt method returns an already completed task holding true, so callers treat each
 * job as succeeded while nothing is produced. The void header, footer and promotion methods leave
 * their inputs untouched, and payment-name conversion yields an empty string. The only state is
 * the configuration given at construction, so calls may come in any order and repeated calls
 * behave the same.
 */
using Draberix.Printer.Application.Models;
using Draberix.Printer.Application.Services;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Draberix.Printer.None.Infrastructure
{
    public class NonePrinterService : IPrinterService
    {
        /// <summary>
        /// The configuration is stored exactly as passed, null included, and exposed read-only
        /// through the property below.
        /// </summary>
        public NonePrinterService(PrinterConfiguration printerConfiguration)
        {
            PrinterConfiguration = printerConfiguration;
        }

        public PrinterConfiguration PrinterConfiguration { get; }

        /// <summary>
        /// Task.FromResult gives a task that has already completed, so an awaiting caller continues
        /// at once and sees success whatever header or sale it passed; neither argument is read.
        /// </summary>
        public Task<bool> PrintSale(HeaderInformation headerInformation, Sale sale)
        {
            return Task.FromResult(true);
        }

        public Task<bool> PrintCashierOpening(HeaderInformation headerInformation, double value)
        {
            return Task.FromResult(true);
        }

        public Task<bool> PrintCashierClosure(CashierClosureRequestModel cashierClosureRequest)
        {
            return Task.FromResult(true);
        }

        public Task<bool> PrintSupply(HeaderInformation headerInformation, double value, int index)
        {
            return Task.FromResult(true);
        }

        public Task<bool> PrintWithdrawal(HeaderInformation headerInformation, double value, string observation, int index)
        {
            return Task.FromResult(true);
        }

        public Task<bool> PrintCancelSale(HeaderInformation headerInformation, Sale sale)
        {
            return Task.FromResult(true);
        }

        public Task<bool> PrintRawText(string text)
        {
            return Task.FromResult(true);
        }

        /// <summary>
        /// With no return value the caller gets no signal either way; the call simply returns.
        /// </summary>
        public void PrintPromotion(HeaderInformation headerInformation, double value)
        {

        }

        /// <summary>
        /// Every payment form name, including null, maps to an empty string.
        /// </summary>
        public string ConvertFiscalPaymentName(string paymentFormName)
        {
            return "";
        }

        public Task<bool> PrintRemotePackage(RemotePrintingPackage package)
        {
            return Task.FromResult(true);
        }

        /// <summary>
        /// Reports the drawer as opened although nothing is signalled.
        /// </summary>
        public Task<bool> OpenDrawer()
        {
            return Task.FromResult(true);
        }

        public Task<bool> PrintCancelOrderCheck(HeaderInformation headerInformation, OrderCheckModel orderCheck)
        {
            return Task.FromResult(true);
        }

        public Task<bool> PrintListOrderCheck(HeaderInformation headerInformation, OrderCheckModel orderCheck)
        {
            return Task.FromResult(true);
        }

        public Task<bool> PrintMultipleListOrderCheck(HeaderInformation headerInformation, OrderCheckModel orderCheck, List<OrderCheckModel> orderCheckList, List<ServiceChargeModel> totalServiceCharge)
        {
            return Task.FromResult(true);
        }

        public Task<bool> PrintCancelMultipleOrderCheck(HeaderInformation headerInformation, int orderCheckCode, bool isGroup, double totalValue, List<OrderCheckModel> orderCheckList)
        {
            return Task.FromResult(true);
        }

        public Task<bool> PrintText(List<FormattedText> textToFormat)
        {
            return Task.FromResult(true);
        }

        public Task<bool> PrintDeliveryRemotePackage(DeliveryRemotePrintingPackage package)
        {
            return Task.FromResult(true);
        }

        public Task<bool> PrintDeliveryOrder(DeliveryOrder package)
        {
            return Task.FromResult(true);
        }

        /// <summary>
        /// The ref list is neither replaced nor appended to, so the caller's list keeps exactly the
        /// lines it had before the call; PrintFooter behaves the same way.
        /// </summary>
        public void PrintHeader(HeaderModel header, System.DateTime emissionDateTime, bool condensed, ref List<string> stringList)
        {
        }

        public void PrintFooter(FooterModel footer, bool condensed, ref List<string> stringList)
        {
        }

        public Task<bool> PrintItemTicket(HeaderInformation headerInformation, TicketModel ticketModel)
        {
            return Task.FromResult(true);
        }

        /// <summary>
        /// The originalFromSitef default changes nothing here: the receipt lines are ignored and
        /// true comes back either way.
        /// </summary>
        public Task<bool> PrintTefReceipt(List<string> receiptText, bool originalFromSitef = true)
        {
            return Task.FromResult(true);
        }
    }
}
