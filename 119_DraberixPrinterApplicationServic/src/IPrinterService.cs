using Draberix.Printer.Application.Models;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Draberix.Printer.Application.Services
{
    /// <summary>
    /// Document-level printing contract; each print returns a task whose bool reports whether
    /// printing succeeded.
    /// </summary>
    public interface IPrinterService
    {
        /// <summary>
        /// Faz a impressão da venda no equipamento.
        /// </summary>
        /// <param name="headerInformation">Cabeçalho de impressão.</param>
        /// <param name="sale">A venda realizada.</param>
        Task<bool> PrintSale(HeaderInformation headerInformation, Sale sale);

        /// <summary>
        /// Faz a impressão do comprovante de suprimento de caixa
        /// </summary>
        /// <param name="value">Valor da operação</param>
        Task<bool> PrintCashierOpening(HeaderInformation headerInformation, double value);

        /// <summary>
        /// Faz a impressão do fechamentos do caixa
        /// </summary>
        /// <param name="cashierClosureRequest">Dados do fechamento do caixa</param>
        Task<bool> PrintCashierClosure(CashierClosureRequestModel cashierClosureRequest);

        /// <summary>
        /// Faz a impressão da operação de suprimento
        /// </summary>
        /// <param name="value">Valor do suprimento</param>
        /// <param name="index">Ordem do suprimento</param>
        Task<bool> PrintSupply(HeaderInformation headerInformation, double value, int index);

        /// <summary>
        /// Faz a impressão da operação de sangria
        /// </summary>
        /// <param name="value">Valor sangria</param>
        /// <param name="index">Ordem da sangria</param>
        /// <param name="observation">Observação da operação</param>
        Task<bool> PrintWithdrawal(HeaderInformation headerInformation, double value, string observation, int index);

        /// <summary>
        /// Faz a impressão do cancelamento da venda no equipamento.
        /// </summary>
        /// <param name="headerInformation">Cabeçalho de impressão.</param>
        /// <param name="sale">A venda realizada.</param>
        Task<bool> PrintCancelSale(HeaderInformation headerInformation, Sale sale);

        /// <summary>
        /// Faz a impressão do aculmulativo.
        /// </summary>
        /// <param name="package">Pacote de impressão.</param>
        Task<bool> PrintRemotePackage(RemotePrintingPackage package);
        /// <summary>
        /// Unlike the other services, this takes no printer parameters, so the chosen printer comes
        /// from how the implementation was picked.
        /// </summary>
        Task<bool> OpenDrawer();
        Task<bool> PrintRawText(string text);

        /// <summary>
        /// Returns void with no task, so the caller gets no success result for the promotion print.
        /// </summary>
        void PrintPromotion(HeaderInformation headerInformation, double value);
        /// <summary>
        /// Maps a payment form name to the name printed on the fiscal receipt.
        /// </summary>
        string ConvertFiscalPaymentName(string paymentFormName);

        /// <summary>
        /// Faz a impressão do cancelamento do pedido no equipamento.
        /// </summary>
        /// <param name="headerInformation">Cabeçalho de impressão.</param>
        /// <param name="orderCheck">Pedido de cancelado.</param>
        Task<bool> PrintCancelOrderCheck(HeaderInformation headerInformation, OrderCheckModel orderCheck);

        /// <summary>
        /// Faz a impressão do cancelamento dos pedidos no equipamento.
        /// </summary>
        /// <param name="headerInformation">Cabeçalho de impressão.</param>
        /// <param name="orderCheckCode">Código da fatura.</param>
        /// <param name="isGroup">Indica se é agrupado.</param>
        /// <param name="totalValue">Valor total da fatura.</param>
        /// <param name="orderCheckList">Lista de pedidos de cancelado.</param>
        Task<bool> PrintCancelMultipleOrderCheck(HeaderInformation headerInformation, int orderCheckCode, bool isGroup, double totalValue, List<OrderCheckModel> orderCheckList);

        /// <summary>
        /// Faz a impressão da venda de Lista no equipamento.
        /// </summary>
        /// <param name="headerInformation">Cabeçalho de impressão.</param>
        /// <param name="orderCheck">Lista de venda.</param>
        Task<bool> PrintListOrderCheck(HeaderInformation headerInformation, OrderCheckModel orderCheck);

        /// <summary>
        /// Faz a impressão de múltiplas vendas de listas no equipamento.
        /// </summary>
        /// <param name="headerInformation">Cabeçalho de impressão.</param>
        /// <param name="orderCheck">Lista de venda.</param>
        /// <param name="orderCheckList">Lista de pedidos.</param>
        Task<bool> PrintMultipleListOrderCheck(HeaderInformation headerInformation, OrderCheckModel orderCheck, List<OrderCheckModel> orderCheckList, List<ServiceChargeModel> totalServiceCharge);
        /// <summary>
        /// Each FormattedText entry carries its own formatting, so one call can mix styles.
        /// </summary>
        Task<bool> PrintText(List<FormattedText> textToFormat);
        Task<bool> PrintDeliveryRemotePackage(DeliveryRemotePrintingPackage package);
        Task<bool> PrintDeliveryOrder(DeliveryOrder package);
        /// <summary>
        /// Adds header lines to the caller's list by reference; condensed selects the narrow font
        /// layout.
        /// </summary>
        void PrintHeader(HeaderModel header, System.DateTime emissionDateTime, bool condensed, ref List<string> stringList);
        /// <summary>
        /// Adds the footer to the same by-reference list; call it after the body so the footer
        /// lines come last.
        /// </summary>
        void PrintFooter(FooterModel footer, bool condensed, ref List<string> stringList);

        /// <summary>
        /// Faz a impressão do Ticket da Venda
        /// </summary>
        /// <param name="headerInformation">Cabeçalho de impressão</param>
        /// <param name="ticketModel">Informações do Ticket impresso</param>
        Task<bool> PrintItemTicket(HeaderInformation headerInformation, TicketModel ticketModel);

        /// <summary>
        /// Faz a impressão de um cupom TEF
        /// </summary>
        /// <param name="receiptText">Textos do cupom a serem impressos</param>
        Task<bool> PrintTefReceipt(List<string> receiptText, bool originalFromSitef);
    }
}
