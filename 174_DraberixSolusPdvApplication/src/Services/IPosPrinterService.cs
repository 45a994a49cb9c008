/*
 * Declares the point-of-sale printing operations that the application calls with its own view
 * models. These cover cashier opening, supply, withdrawal, closure, sale and cancellation, remote
 * and delivery packages, item tickets, TEF receipt lines, raw invoice text and the cash drawer.
 * Each operation is asynchronous and reports its outcome only as a bool, so callers must check the
 * returned value to learn whether printing succeeded.
 */
using Draberix.Printer.Application.Models;
using Draberix.Solus.Pdv.Application.ViewModels.Models;
using MvvmCross.Plugin.Messenger;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Draberix.Solus.Pdv.Application.Services
{
    public interface IPosPrinterService
    {
        Task<bool> PrintCashierOpening(CashierOpeningModel currentCashierOpening, CompanyModel company, PosModel pos, CollaboratorModel currentOperator);

        /// <summary>
        /// The int index is passed alongside the withdrawal and the current cashier opening, the
        /// same pairing PrintSupply uses.
        /// </summary>
        Task<bool> PrintWithdrawal(WithdrawalModel withdrawal, CompanyModel company, PosModel pos, CollaboratorModel currentOperator, int index, CashierOpeningModel currentCashierOpening);

        Task<bool> PrintSupply(SupplyModel supply, CompanyModel company, PosModel pos, CollaboratorModel currentOperator, int index, CashierOpeningModel currentCashierOpening);

        /// <summary>
        /// Takes two closure models; by its parameter name the second carries the customer-credit
        /// figures, next to the opening being closed.
        /// </summary>
        Task<bool> PrintCashierClosure(CompanyModel company, PosModel pos, CollaboratorModel collaborator, CashierOpeningModel cashierOpeningModel, CashierClosureModel cashierClosureModel, CashierClosureModel cashierClosureCustomerCreditModel);

        Task<bool> PrintSale(SaleModel sale, CompanyModel company, PosModel pos, CollaboratorModel currentOperator, ConsumerModel consumer, CashierOpeningModel currentCashierOpening);

        Task<bool> PrintCancelSale(SaleModel sale, CompanyModel company, PosModel pos, CollaboratorModel currentOperator, CashierOpeningModel currentCashierOpening);

        Task<bool> PrintRemotePackage(Draberix.Solus.Pdv.Application.ViewModels.Models.RemotePrintingPackage package);

        Task<bool> OpenDrawer(PosModel pos);

        Task<bool> PrintInvoice(string invoice);

        Task<bool> PrintOrderCenterPackage(DeliveryOrder package);

        Task<bool> PrintOrderRemotePackage(DeliveryRemotePrintingPackage package);

        /// <summary>
        /// Unlike the other print methods, this one takes plain header values (date, company name,
        /// POS code and version, operator login) instead of model objects, plus the sale items to
        /// list.
        /// </summary>
        Task<bool> PrintItemsTicket(DateTime MovementDate, string companyName, string posCode, string posVersion, string operatorLogin, List<SaleItemModel> saleItems);

        Task<bool> PrintTefReceipt(List<string> receiptText);
    }
}
