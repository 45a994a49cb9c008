/*
 * Declares the synchronization contract. It covers a full sync run configured per company and
 * mode, separate sends of sales and cashier balances, reads of sales and cashier balances, and a
 * flag that reports whether a run is in progress.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Draberix.Solus.Pdv.Application.ViewModels.Models;

namespace Draberix.Solus.Pdv.Application.Services
{
    public interface ISyncManagerService
    {
        /// <summary>
        /// The company is passed both as a Guid and as an integer id, matching the two id kinds
        /// ISolusService uses.
        /// </summary>
        Task RunSyncManager(Guid companyGuidId, int companyId, bool isPosInitialize, bool isSale, bool isNfce, int posCode);
        Task SyncSale();
        Task SyncCashierBalance();
        Task<IEnumerable<SaleModel>> GetSales();
        Task<IEnumerable<CashierBalancingRequestModel>> GetCashierBalance(bool isCreditCashierBalancing);
        Task<bool> GetSyncIsRunning();
    }
}
