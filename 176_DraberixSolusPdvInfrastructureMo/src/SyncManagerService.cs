/*
 * Sends sales and cashier closings that were queued in Akavache's UserAccount cache to the back
 * end, then trims those cache entries so that only unsent records remain. RunSyncManager checks
 * device connectivity and API reachability for the company, then starts SyncSale,
 * SyncCashierBalance or both, depending on its flags. SyncSale holds SaleService.SalesCache while
 * SendCachedSales reads "sales", posts each record through the user-initiated API and rewrites the
 * key. The "syncIsRunning" key marks that work so a sale-triggered run can skip it.
 * SyncCashierBalance does the same for the "cashierBalance" and "cashierBalanceCustomerCredit"
 * keys, and on a send failure each loop keeps the records from the failing one onward for the next
 * run.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive.Linq;
using System.Threading.Tasks;
using Akavache;
using Draberix.Solus.Pdv.Application.Services;
using Draberix.Solus.Pdv.Application.ViewModels.Models;

namespace Draberix.Solus.Pdv.Infrastructure.Mobile.Services
{
    /// <summary>
    /// Its only mutable state lives outside the instance, in the UserAccount cache keys and the
    /// static SaleService.SalesCache semaphore; the three injected services are read-only.
    /// </summary>
    public class SyncManagerService : ISyncManagerService
    {
        /// <summary>
        /// Reports whether the device has a network connection; it is asked before the API probe,
        /// so an offline device never probes the API.
        /// </summary>
        private readonly IConnectivityService _connectivityService;
        /// <summary>
        /// Supplies the UserInitiated client through which every sale and cashier closing is
        /// posted.
        /// </summary>
        private readonly IApiService _apiService;
        /// <summary>
        /// Probes whether the back end is reachable for a given company Guid.
        /// </summary>
        private readonly IApiConnectService _apiConnectService;

        /// <summary>
        /// Dependencies are stored as given, and no network or cache call is made until a sync
        /// method runs.
        /// </summary>
        public SyncManagerService(IConnectivityService connectivityService, IApiService apiService, IApiConnectService apiConnectService)
        {
            _connectivityService = connectivityService;
            _apiService = apiService;
            _apiConnectService = apiConnectService;
        }

        /// <summary>
        ///     Executa as sincronizações manuais
        /// </summary>
        public async Task RunSyncManager(Guid companyGuidId, int companyId, bool isPosInitialize, bool isSale, bool isNfCe, int posCode)
        {
            // The API probe runs only if the device is online, so the method returns without
            // syncing anything unless both checks succeed.
            var isConnected = await _connectivityService.IsConnected();

            if (isConnected)
                isConnected = await _apiConnectService.ApiIsConnected(companyGuidId);

            if (!isConnected)
                return;

            Task syncSaleTask;
            Task syncCashierClosure;

            // There are three modes. POS start-up syncs sales and cashier closings, a
            // sale-triggered run does the same only when no sale sync is marked as running, and
            // any other call syncs cashier closings alone.
            if (isPosInitialize)
            {
                syncSaleTask = SyncSale();
                syncCashierClosure = SyncCashierBalance();

                isConnected = await _connectivityService.IsConnected();

                if (isConnected)
                    isConnected = await _apiConnectService.ApiIsConnected(companyGuidId);

                if (isConnected)
                {
                    Task.WhenAll(syncSaleTask, syncCashierClosure).ConfigureAwait(false);
                }
            }
            else
            {
                if (isSale)
                {
                    // Sale sync is skipped while the "syncIsRunning" key exists. SyncSale sets it
                    // when it has sales to send and removes it on both its success and failure path.
                    if (!await GetSyncIsRunning())
                    {
                        syncCashierClosure = SyncSale();
                        syncSaleTask = SyncCashierBalance();

                        isConnected = await _connectivityService.IsConnected();
						
                        if (isConnected)
                            isConnected = await _apiConnectService.ApiIsConnected(companyGuidId);

                        if (isConnected)
                        {
                            Task.WhenAll(syncCashierClosure, syncSaleTask).ConfigureAwait(false);
                        }
                    }
                }
                else
                {
					// In the cashier-only path, cached sales stay in "sales" until a later
					// POS-initialize or sale-triggered run sends them.
					syncSaleTask = SyncCashierBalance();

					isConnected = await _connectivityService.IsConnected();

					if (isConnected)
                        isConnected = await _apiConnectService.ApiIsConnected(companyGuidId);

					if (isConnected)
                        syncSaleTask.ConfigureAwait(false);
				}
            }
        }

        /// <summary>
        ///     Envia as vendas do cache; SaleService.SalesCache is held from the read of "sales" to its rewrite, so a
        ///     sale saved meanwhile waits and is sent by the sync that follows it: none is lost or sent twice
        /// </summary>
        public async Task SyncSale()
        {
            // Blocks until any sale being written by SaleService releases the semaphore; the
            // finally block releases it again even when SendCachedSales throws.
            await SaleService.SalesCache.WaitAsync();
            try
            {
                await SendCachedSales();
            }
            finally
            {
                SaleService.SalesCache.Release();
            }
        }

        /// <summary>
        /// Posts every cached sale in order and counts the successes, so a failure keeps only the
        /// unsent tail. Example: with five cached sales where the third post throws, processed is
        /// 2, so the last three are written back under "sales" and retried on the next run. A
        /// missing "sales" key makes GetSales return null, and the method then does nothing, not
        /// even set the running marker.
        /// </summary>
        private async Task SendCachedSales()
        {
            var blobCache = BlobCache.UserAccount;

            var sales = await GetSales();
            if (sales is not null)
            {
                // Set before the first post so that RunSyncManager's sale-triggered branch,
                // through GetSyncIsRunning, does not start another sales sync meanwhile.
                await blobCache.InsertObject("syncIsRunning", true);

                // Materialized into a List so that RemoveRange can drop the already-sent prefix on
                // failure.
                var cacheSales = sales.ToList();
                var processed = 0;

                var syncError = false;

                try
                {
                    foreach (var saleModel in cacheSales)
                    {
                        // Taken from the API service for each sale; every post in this loop goes
                        // through the UserInitiated client.
                        var action = _apiService.UserInitiated;

                        // Rebuilds the cached sale as a fresh model, with a null CompanyId sent as
                        // 0. The two discounts are summed: a promotion of 2.00 plus a manual 3.00
                        // sends DiscountValue 5.00. ConvertTimeToUtc treats a Local or Unspecified
                        // EmissionDate as local time and leaves a Utc one unchanged, while the
                        // other sale dates pass through as stored. Null items get zero, empty or
                        // Guid.Empty defaults, item dates fall back to UtcNow at mapping time, and
                        // the item's DiscountValue comes from TotalDiscountValue. A TEF
                        // transaction is copied only when present.
                        var sale = new SaleModel()
                        {
                            Id = saleModel.Id,
                            CompanyId = saleModel.CompanyId ?? 0,
                            PointOfSaleVersion = saleModel.PointOfSaleVersion,
                            Name = saleModel.Name,
                            CashierOpeningId = saleModel.CashierOpeningId,
                            PointOfSaleId = saleModel.PointOfSaleId,
                            PdvSimplifiedId = saleModel.PdvSimplifiedId,
                            OperatorId = saleModel.OperatorId,
                            MovementTypeId = saleModel.MovementTypeId,
                            BuyValue = saleModel.BuyValue,
                            DiscountValue = saleModel.DiscountPromotionValue + saleModel.DiscountValue,
                            AdditionValue = saleModel.AdditionValue,
                            TotalValue = saleModel.TotalValue,
                            PaidValue = saleModel.PaidValue,
                            ChangeValue = saleModel.ChangeValue,
                            OperationOrderCode = saleModel.OperationOrderCode,
                            AccessKey = saleModel.AccessKey,
                            MovementDate = saleModel.MovementDate,
                            EmissionDate = TimeZoneInfo.ConvertTimeToUtc(saleModel.EmissionDate),
                            IsOrder = saleModel.IsOrder,
                            IsActive = saleModel.IsActive,
                            IsCancelled = saleModel.IsCancelled,
                            CancelDate = saleModel.CancelDate,
                            CancelAccessKey = saleModel.CancelAccessKey,
                            CancelOperatorId = saleModel.CancelOperatorId,
                            Observation = saleModel.Observation,
                            OrderCheckCode = saleModel.OrderCheckCode,
                            IsCredit = saleModel.IsCredit,
                            CardId = saleModel.CardId,
                            CpfCnpj = saleModel.CpfCnpj,
                            OrderCheckCodes = saleModel.OrderCheckCodes,
                            HeadCount = saleModel.HeadCount,
                            OrderId = saleModel.OrderId,
                            IcmsValue = saleModel.IcmsValue,
							PisValue = saleModel.PisValue,
							CofinsValue = saleModel.CofinsValue,
                            ServiceChargeId = saleModel.ServiceChargeId,
                            ServiceChargeProductId = saleModel.ServiceChargeProductId,
                            PlatformName = saleModel.PlatformName,
                            NonStopPaymentResponse = saleModel.NonStopPaymentResponse,
                            SaleFiscalType = saleModel.SaleFiscalType,
                            FiscalCouponXml = saleModel.FiscalCouponXml,
                            NfceReturn = saleModel.NfceReturn,
                            Coupon = saleModel.Coupon,
                            TipToWaiterValue = saleModel.TipToWaiterValue,
                            ServiceChargeValue = saleModel.ServiceChargeValue,
                            ServiceChargePercentage = saleModel.ServiceChargePercentage,
                            
                            Items = saleModel.Items?.Select(n => new SaleItemModel
                            {
                                Id = n?.Id ?? Guid.Empty,
                                ProductId = n?.ProductId ?? Guid.Empty,
                                Name = n?.Name ?? string.Empty,
                                ProductBarCode = n?.ProductBarCode ?? string.Empty,
                                MarketingClassificationId = n?.MarketingClassificationId ?? Guid.Empty,
                                OwnerProductId = n?.OwnerProductId,
                                OrderCheckHistoryId = n?.OrderCheckHistoryId,
                                Quantity = n?.Quantity ?? 0,
                                CostValue = n?.CostValue,
                                SellValue = n?.SellValue ?? 0,
                                GrossValue = n?.GrossValue ?? 0,
                                AdditionValue = n?.AdditionValue ?? 0,
                                DiscountValue = n?.TotalDiscountValue ?? 0,
                                TotalValue = n?.TotalValue ?? 0,
                                IsCancelled = n?.IsCancelled == true,
                                EmissionDate = n?.EmissionDate ?? DateTime.UtcNow,
                                MovementDate = n?.MovementDate ?? DateTime.UtcNow,
                                ProductName = n?.ProductName ?? string.Empty,
                                ProductUnitAcronym = n?.ProductUnitAcronym ?? string.Empty,
                                ProductGoalName = n?.ProductGoalName ?? string.Empty,
                                NcmCode = n?.NcmCode,
                                FiscalRule = n?.FiscalRule,
                                IsSplitOnSale = n?.IsSplitOnSale ?? false,
                                ApplyServiceCharge = n?.ApplyServiceCharge ?? false,
                                OrderCheckCode = n?.OrderCheckCode ?? 0,
	                            OperatorId = n?.OperatorId ?? Guid.Empty,
	                            OperatorName = n?.OperatorName,
                                CestCode = n?.CestCode,
                                CofinsValue = n?.CofinsValue ?? 0,
                            }).ToList(),
                            PaymentForms = saleModel.PaymentForms?.Select(n => new SalePaymentFormModel
                            {
                                Id = n.Id,
                                PaymentFormId = n.PaymentFormId,
                                AdditionValue = n.AdditionValue,
                                DiscountValue = n.DiscountValue,
                                ChangeValue = n.ChangeValue,
                                Value = n.Value,
                                GrossValue = n.GrossValue,
                                PaymentTermName = n.PaymentTermName,
                                PaymentTermId = n.PaymentTermId,
                                Name = n.Name,
                                Installments = n.Installments?.Select(i => new PaymentTermInstallmentModel()
                                {
                                    DueDay = i.DueDay,
                                    Id = i.Id,
                                    Number = i.Number,
                                    Quota = i.Quota
                                }).ToList(),
                                CdNsu = n.CdNsu,
                                AdministratorTefName = n.AdministratorTefName,
                                TransactionId = n.TransactionId,
                                TefTransaction = n.TefTransaction == null ? null : new LogTefTransactionModel()
                                {
                                    Amount = n.TefTransaction.Amount,
                                    Nsu = n.TefTransaction.Nsu,
                                    OperationOrderCode = n.TefTransaction.OperationOrderCode,
                                    PaymentType = n.TefTransaction.PaymentType,
                                    InformedValue = n.TefTransaction.InformedValue,
                                    TaxDateTime = n.TefTransaction.TaxDateTime,
                                    TransactionStatus = n.TefTransaction.TransactionStatus,
                                    BillOfSaleStoreCopy = n.TefTransaction.BillOfSaleStoreCopy,
                                    BillOfSaleClientCopy = n.TefTransaction.BillOfSaleClientCopy,
                                    Administrator = n.TefTransaction.Administrator
                                },
                                PostExpenseFinanceAccount = n.PostExpenseFinanceAccount,
                                PostIncomeFinanceAccount = n.PostIncomeFinanceAccount,
                                PaymentGroupId = n.PaymentGroupId,
                                PaymentGroupName = n.PaymentGroupName
                            }).ToList(),
                            OperationReasons = saleModel.OperationReasons?.Select(o => new OperationReasonPos()
                            {
                                AllowStockMovement = o.AllowStockMovement,
                                OperationReasonType = o.OperationReasonType,
                                Code = o.Code,
                                Description = o.Description,
                                OperationReasonId = o.OperationReasonId,
                                Id = o.Id,
                                Name = o.Name,
                                CollaboratorId = o.CollaboratorId,
                                CollaboratorLogin = o.CollaboratorLogin,
                                ComboId = o.ComboId,
                                CreatedOn = o.CreatedOn,
                                IsCombo = o.IsCombo,
                                ItemsIndex = o.ItemsIndex,
                                MovementDate = o.MovementDate,
                                Observation = o.Observation,
                                OperationOrderCode = o.OperationOrderCode,
                                OrderCheckCode = o.OrderCheckCode
                            }).ToList()
                        };

                        // An exception here skips the rest of the loop and lands in the catch,
                        // with processed counting only the sales already accepted.
                        await action.SendPosSale(sale).ConfigureAwait(false);
                        
                        // Incremented only after a successful post, so it always equals the length
                        // of the sent prefix of cacheSales.
                        processed++;
                    }

                    // UpdateCacheSales re-reads "sales" and drops entries by Id, so the key ends
                    // up holding only sales that are not in this batch.
                    if (cacheSales.Count > 0)
                        await UpdateCacheSales(cacheSales);

                    // Clears the running marker only after the cache update.
                    await blobCache.Invalidate("syncIsRunning");
                }
                catch
                {
                    // Swallows the error; recovery follows the try block, where the cache is
                    // trimmed and the marker cleared.
                    syncError = true;
                }

                if (syncError)
                {
                    // With nothing sent, the stored list is already correct and is left alone. If
                    // the throw came after every post succeeded, for example from
                    // UpdateCacheSales, processed equals the count and an empty list is stored
                    // under "sales".
                    if (processed > 0)
                    {
                        cacheSales.RemoveRange(0, processed);
                        await blobCache.InsertObject("sales", cacheSales.AsEnumerable());
                    }
                    
                    // Cleared on the failure path as well, so a failed run does not leave later
                    // sale-triggered syncs skipped.
                    await blobCache.Invalidate("syncIsRunning");
                }
            }
        }

        /// <summary>
        /// Sends regular closings from "cashierBalance" first and then customer-credit closings
        /// from "cashierBalanceCustomerCredit", each with the same send, count and trim pattern. A
        /// failure in the first batch is caught, so the credit batch still runs. Unlike SyncSale,
        /// it takes no semaphore and sets no running marker.
        /// </summary>
        public async Task SyncCashierBalance()
        {
            var blobCache = BlobCache.UserAccount;

            // Starts empty, so a missing key gives a loop with no iterations, no cache update and
            // no exception.
            var listCashierClosure = new List<CashierBalancingRequestModel>();

            var result = await GetCashierBalance(false);

            if (result != null)
                listCashierClosure = result.ToList();
            
            var processed = 0;

            try
            {
                foreach (var item in listCashierClosure)
                {
                    var action = _apiService.UserInitiated;

                    // Closing and movement dates are converted to UTC in the same way as the sale
                    // emission date, and payment forms are projected only when present.
                    var cahierClosure = new CashierBalancingRequestModel()
                    {
                        CashierOpeningId = item.CashierOpeningId,
                        ClosingDate = TimeZoneInfo.ConvertTimeToUtc(item.ClosingDate),
                        CompanyId = item.CompanyId,
                        Id = item.Id,
                        MovementDate = TimeZoneInfo.ConvertTimeToUtc(item.MovementDate),
                        OperatorId = item.OperatorId,
                        PointOfSaleId = item.PointOfSaleId,
                        MovementTypeId = item.MovementTypeId,
                        PaymentForms = item.PaymentForms?.Select(n => new CashierBalancingPaymentForm
                        {
                            Id = n.Id,
                            PaymentFormId = n.PaymentFormId,
                            ReportedValue = n.ReportedValue
                        })
                    };

                    // A throw stops the batch, with processed holding the number of closings
                    // already accepted.
                    await action.SendPosCashierBalancing(cahierClosure).ConfigureAwait(false);
                    
                    processed++;
                }

                // para evitar o envio para os registros que foram ou tentados o envio
                if (listCashierClosure.Count > 0)
                    await UpdateCacheCashierClosure(listCashierClosure);
            }
            catch
            {
                //Caso tente enviar mais de uma vez os dados do fechamento de caixa, só são processados os 
                //fechamentos de caixa que deram certo e removidos do cache.
                //A msg de erro original estará na tabela CashierBalanceLog do pdv
                listCashierClosure.RemoveRange(0, processed);

                // Rewrites the key with the unsent suffix. Example: with four closings where the
                // second post throws, processed is 1 and three are kept for the next run; if
                // nothing was sent, the same list is written back unchanged.
                await blobCache.InsertObject("cashierBalance", listCashierClosure.AsEnumerable());
            }
            //send customer credit closure
            var customerCreditResult = await GetCashierBalance(true);

            // A missing credit key yields null here and ends the method, since the regular batch
            // has already been handled.
            var listCustomerCreditCashierClosure = customerCreditResult?.ToArray();

            if (listCustomerCreditCashierClosure == null) return;

            // The loop walks the array, while failure trimming works on this separate list copy.
            var listCreditCashierClosure = listCustomerCreditCashierClosure.ToList();
            processed = 0;

            try
            {
                foreach (var item in listCustomerCreditCashierClosure)
                {
                    var action = _apiService.UserInitiated;

                    var cahierClosure = new CashierBalancingRequestModel()
                    {
                        CashierOpeningId = item.CashierOpeningId,
                        ClosingDate = TimeZoneInfo.ConvertTimeToUtc(item.ClosingDate),
                        CompanyId = item.CompanyId,
                        Id = item.Id,
                        MovementDate = TimeZoneInfo.ConvertTimeToUtc(item.MovementDate),
                        OperatorId = item.OperatorId,
                        PointOfSaleId = item.PointOfSaleId,
                        MovementTypeId = item.MovementTypeId,
                        PaymentForms = item.PaymentForms?.Select(n => new CashierBalancingPaymentForm
                        {
                            Id = n.Id,
                            PaymentFormId = n.PaymentFormId,
                            ReportedValue = n.ReportedValue
                        })
                    };

                    await action.SendPosCashierBalancing(cahierClosure).ConfigureAwait(false);

                    processed++;
                }

                // para evitar o envio para os registros que foram ou tentados o envio
                if (listCreditCashierClosure.Count > 0)
                    await UpdateCacheCashierClosure(listCreditCashierClosure);
            }
            catch
            {
                //Caso tente enviar mais de uma vez os dados do fechamento de caixa, só são processados os 
                //fechamentos de caixa que deram certo e removidos do cache.
                //A msg de erro original estará na tabela CashierBalanceLog do pdv
                listCreditCashierClosure.RemoveRange(0, processed);

                // Trims the same way as the regular batch, but writes to the customer-credit key.
                await blobCache.InsertObject("cashierBalanceCustomerCredit", listCreditCashierClosure.AsEnumerable());
            }
        }

        /// <summary>
        ///     Verifica se possui venda salva no cache do aparelho
        /// </summary>
        public async Task<IEnumerable<SaleModel>> GetSales()
        {
            // Returns null rather than an empty sequence when "sales" is absent, and
            // SendCachedSales uses that null to mean there is nothing to send.
            var blobCache = BlobCache.UserAccount;

            // GetAllKeys is an observable, and its first emission is the full key list; checking
            // it before GetObject means a missing key is never fetched.
            var keys = await blobCache.GetAllKeys().FirstOrDefaultAsync();
            if (keys != null && keys.Contains("sales"))
            {
                var sales = await blobCache.GetObject<IEnumerable<SaleModel>>("sales");
                return sales;
            }
            return null;
        }

        /// <summary>
        ///     Verifica se possui venda em processo de sincronização
        /// </summary>
        public async Task<bool> GetSyncIsRunning()
        {
            var blobCache = BlobCache.UserAccount;

            var keys = await blobCache.GetAllKeys().FirstOrDefaultAsync();
            // Only the presence of the key counts; its stored value is never read.
            return keys != null && keys.Contains("syncIsRunning");
        }

        /// <summary>
        ///     Verifica se possui fechamento de caixa (ou de crédito de cliente) salvo no cache do aparelho
        /// </summary>
        public async Task<IEnumerable<CashierBalancingRequestModel>> GetCashierBalance(bool isCreditCashierBalancing)
        {
            // The flag only selects the key; both keys are read as the same model type.
            var cacheName = isCreditCashierBalancing ? "cashierBalanceCustomerCredit" : "cashierBalance";
            var blobCache = BlobCache.UserAccount;
            
            var keys = await blobCache.GetAllKeys().FirstOrDefaultAsync();

            if (keys is not null && keys.Contains(cacheName))
            {
                var listCashierClosure = await blobCache.GetObject<IEnumerable<CashierBalancingRequestModel>>(cacheName);
                return listCashierClosure;
            }

            return null;
        }

        /// <summary>
        ///     Alimentar cache de vendas
        /// </summary>
        public async Task UpdateCacheSales(List<SaleModel> listSales)
        {
            var blobCache = BlobCache.UserAccount;

            var cacheSales = await GetSales();

            // If the key is gone by the time of the re-read, nothing is written.
            if (cacheSales is not null)
            {
                // Keeps the cached sales whose Id is not in the sent batch. Example: the cache
                // holds A, B and C and the batch was A and B, so only C is stored. When nothing
                // remains, the key is removed rather than left holding an empty list.
                var newCacheSales = cacheSales.ToList().Where(sale => !listSales.Exists(n => n.Id == sale.Id)).ToList();
                if (newCacheSales.Count > 0)
                {
                    await blobCache.InsertObject("sales", newCacheSales.AsEnumerable());
                }
                else
                {
                    await blobCache.Invalidate("sales");
                }
            }
        }
        
        /// <summary>
        ///     Atualizar cache de fechamento de caixa
        /// </summary>
        public async Task UpdateCacheCashierClosure(List<CashierBalancingRequestModel> cashierClosuresList)
        {
            if (cashierClosuresList is not null)
            {
                var closure = cashierClosuresList.FirstOrDefault();
                
                // The key is chosen only from the first element's IsCustomerCreditBalancing. An
                // empty list has no first element, so it targets "cashierBalance", and filtering
                // against it keeps every cached entry.
                var cacheName = closure?.IsCustomerCreditBalancing == true
                    ? "cashierBalanceCustomerCredit"
                    : "cashierBalance";
                // A null flag, which comes from an empty list, reads as false through
                // GetValueOrDefault, matching the key chosen above.
                var isCreditCashierBalancing = closure?.IsCustomerCreditBalancing;
                var blobCache = BlobCache.UserAccount;

                var cashierClosures = await GetCashierBalance(isCreditCashierBalancing.GetValueOrDefault());

                if (cashierClosures is not null)
                {
                    // Removes the cached closings whose Id appears in the sent list; an emptied
                    // key is invalidated rather than stored, as in UpdateCacheSales.
                    var cacheCashierClosure = cashierClosures.ToList().Where(cacheCashierClosureItem => !cashierClosuresList.Exists(c => c.Id == cacheCashierClosureItem.Id)).ToList();
                    if (cacheCashierClosure.Count > 0)
                    {
                        await blobCache.InsertObject(cacheName, cacheCashierClosure.AsEnumerable());
                    }
                    else
                    {
                        await blobCache.Invalidate(cacheName);
                    }
                }
            }
        }
    }
}
