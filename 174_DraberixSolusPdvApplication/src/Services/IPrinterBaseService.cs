/*
 * Declares the lower-level printing contract, which works on printer-library models such as
 * HeaderInformation, Sale and the closure request rather than on the application's view models.
 * Every call is asynchronous and returns a bool for success.
 */
using Draberix.Printer.Application.Models;
using Draberix.Printer.Application.Services;
using System.Threading.Tasks;
using System.Collections.Generic;

namespace Draberix.Solus.Pdv.Application.Services
{
    public interface IPrinterBaseService 
    {
        /// <summary>
        /// The same HeaderInformation type opens six of these prints: sale, opening, supply,
        /// withdrawal, cancellation and item ticket.
        /// </summary>
        Task<bool> PrintSale(HeaderInformation headerInformation, Sale sale);

        Task<bool> PrintCashierOpening(HeaderInformation headerInformation, double value);

        Task<bool> PrintCashierClosure(CashierClosureRequestModel cashierClosureRequest);

        Task<bool> PrintSupply(HeaderInformation headerInformation, double value, int index);

        /// <summary>
        /// Withdrawal is the only movement here that carries an observation text besides its value
        /// and index.
        /// </summary>
        Task<bool> PrintWithdrawal(HeaderInformation headerInformation, double value, string observation, int index);

        Task<bool> PrintCancelSale(HeaderInformation headerInformation, Sale sale);

        Task<bool> PrintRemotePackage(RemotePrintingPackage package);

        Task<bool> OpenDrawer();

        Task<bool> PrintRawText(string text);

        Task<bool> PrintOrderCenter(DeliveryOrder orderCenter);

        Task<bool> PrintOrderCenterRemote(DeliveryRemotePrintingPackage orderCenter);

        Task<bool> PrintItemTicket(HeaderInformation headerInformation, TicketModel ticketModel);

        Task<bool> PrintTefReceipt(List<string> receiptText);
    }
}
