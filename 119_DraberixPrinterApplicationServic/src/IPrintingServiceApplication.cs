using Draberix.Printer.Application.Models;
using System.Collections.Generic;

namespace Draberix.Printer.Application.Services
{
    /// <summary>
    /// Same operations as IPrintingService but returning void, so failures must come out as
    /// exceptions or logs rather than a result.
    /// </summary>
    public interface IPrintingServiceApplication
    {
        /// <summary>
        /// Void return: the caller cannot tell from the result whether the text was printed.
        /// </summary>
        void PrintText(PrinterParameters printerConfiguration, List<FormattedText> textToFormat);

        /// <summary>
        /// Faz a impressão da venda no equipamento.
        /// </summary>
        /// <param name="printerConfiguration">Informações para impressão.</param>
        /// <param name="headerInformation">Cabeçalho de impressão.</param>
        /// <param name="sale">A venda realizada.</param>
        void PrintSale(HeaderInformation headerInformation, Sale sale, PrinterParameters printerConfiguration);

        /// <summary>
        /// Faz a impressão da abertura de caixa
        /// </summary>
        /// <param name="printerConfiguration">Informações para impressão</param>
        /// <param name="headerInformation">Cabeçalho de impressão</param>
        /// <param name="value">Valor da operação</param>
        void PrintCashierOpening(HeaderInformation headerInformation, double value, PrinterParameters printerConfiguration);

        /// <summary>
        /// Faz a impressão do fechamentos do caixa
        /// </summary>
        /// <param name="cashierClosureRequest">Dados do fechamento do caixa</param>
        void PrintCashierClosure(CashierClosureRequestModel cashierClosureRequest);

        /// <summary>
        /// Faz a impressão da operação de suprimento
        /// </summary>
        /// <param name="printerConfiguration">Informações para impressão</param>
        /// <param name="headerInformation">Cabeçalho de impressão</param>
        /// <param name="value">Valor do suprimento</param>
        /// <param name="index">Ordem do suprimento</param>
        void PrintSupply(HeaderInformation headerInformation, double value, int index, PrinterParameters printerConfiguration);

        /// <summary>
        /// Faz a impressão da operação de sangria
        /// </summary>
        /// <param name="printerConfiguration">Informações para impressão.</param>
        /// <param name="headerInformation">Cabeçalho de impressão</param>
        /// <param name="value">Valor sangria</param>
        /// <param name="observation">Observação da operação</param>
        /// <param name="index">Ordem da sangria</param>
        void PrintWithdrawal(HeaderInformation headerInformation, double value, string observation, int index, PrinterParameters printerConfiguration);

        /// <summary>
        /// Faz a impressão do cancelamento da venda no equipamento.
        /// </summary>
        /// <param name="printerConfiguration">Informações para impressão.</param>
        /// <param name="headerInformation">Cabeçalho de impressão.</param>
        /// <param name="sale">A venda realizada.</param>
        void PrintCancelSale(HeaderInformation headerInformation, Sale sale, PrinterParameters printerConfiguration);

        /// <summary>
        /// Faz a impressão do aculmulativo.
        /// </summary>
        /// <param name="printerConfiguration">Informações para impressão.</param>
        /// <param name="package">Pacote de impressão.</param>
        void PrintRemotePackage(RemotePrintingPackage package, PrinterParameters printerConfiguration);
        /// <summary>
        /// No return value, so the drawer outcome cannot be checked here.
        /// </summary>
        void OpenDrawer(PrinterParameters printerConfiguration);
        /// <summary>
        /// Text goes out as given; the void return leaves no success flag.
        /// </summary>
        void PrintRawText(string text, PrinterParameters printerConfiguration);

        /// <summary>
        /// Faz a impressão do cancelamento do pedido no equipamento.
        /// </summary>
        /// <param name="printerConfiguration">Informações para impressão.</param>
        /// <param name="headerInformation">Cabeçalho de impressão.</param>
        /// <param name="orderCheck">Pedido de cancelado.</param>
        void PrintCancelOrderCheck(HeaderInformation headerInformation, OrderCheckModel orderCheck, PrinterParameters printerConfiguration);

        /// <summary>
        /// Faz a impressão do cancelamento dos pedidos no equipamento.
        /// </summary>
        /// <param name="printerConfiguration">Informações para impressão.</param>
        /// <param name="headerInformation">Cabeçalho de impressão.</param>
        /// <param name="orderCheckCode">Código da fatura.</param>
        /// <param name="isGroup">Indica se é agrupado.</param>
        /// <param name="totalValue">Valor total da fatura.</param>
        /// <param name="orderCheckList">Lista de pedidos de cancelado.</param>
        void PrintCancelMultipleOrderCheck(HeaderInformation headerInformation, int orderCheckCode, bool isGroup, double totalValue, List<OrderCheckModel> orderCheckList, PrinterParameters printerConfiguration);

        /// <summary>
        /// Faz a impressão da venda de Lista no equipamento.
        /// </summary>
        /// <param name="printerConfiguration">Informações para impressão.</param>
        /// <param name="headerInformation">Cabeçalho de impressão.</param>
        /// <param name="orderCheck">Lista de venda.</param>
        void PrintListOrderCheck(HeaderInformation headerInformation, OrderCheckModel orderCheck, PrinterParameters printerConfiguration);

        /// <summary>
        /// Faz a impressão de múltiplas vendas de listas no equipamento.
        /// </summary>
        /// <param name="printerConfiguration">Informações para impressão.</param>
        /// <param name="headerInformation">Cabeçalho de impressão.</param>
        /// <param name="orderCheck">Lista de venda.</param>
        /// <param name="orderCheckList">Lista de pedidos.</param>
        void PrintMultipleListOrderCheck(HeaderInformation headerInformation, OrderCheckModel orderCheck, List<OrderCheckModel> orderCheckList, PrinterParameters printerConfiguration);

        /// <summary>
        /// Faz a impressão do Ticket da Venda
        /// </summary>
        /// <param name="printerConfiguration">Informações para impressão.</param>
        /// <param name="headerInformation">Cabeçalho de impressão</param>
        /// <param name="ticketModel">Informações do ticket</param>
        void PrintItemTicket(HeaderInformation headerInformation, TicketModel ticketModel, PrinterParameters printerConfiguration);

        /// <summary>
        /// Faz a impressão de um cupom TEF
        /// </summary>
        /// <param name="printerConfiguration">Informações para impressão</param>
        /// <param name="receiptText">Textos do cupom a serem impressos</param>
        bool PrintTefReceipt(PrinterParameters printerConfiguration, List<string> receiptText, bool originalFromSitef = true);
    }
}
