/*
 * Pulls a company's EasyChopp transactions from the remote API and merges each into an order check
 * through IOrderCheckService. GetNotIntegratedTransactions fetches them and, when there are any,
 * calls SaveTransactions. For each transaction, SaveTransactions loads the check by code or opens
 * a new busy one, appends the items with running item numbers, recomputes the totals and saves the
 * check. Fetch failures and the offline state give null and are not logged, while errors during
 * saving are logged through ILogService.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Draberix.OrderCheck.Application.Enums;
using Draberix.OrderCheck.Application.Model;
using Draberix.OrderCheck.Application.RequestModels;
using Draberix.OrderCheck.Application.Services;
using Math = System.Math;

namespace Draberix.OrderCheck.Infrastructure.Services
{
    public class EasyChoppIntegrationService : IEasyChoppIntegrationService
    {
        private readonly IOrderCheckService _orderCheckService;
        private readonly ILogService _logService;
        private readonly IConnectivityService _connectivityService;
        private readonly IApiService _apiService;

        public EasyChoppIntegrationService(IOrderCheckService orderCheckService,
            ILogService logService,
            IConnectivityService connectivityService,
            IApiService apiService)
        {
            _orderCheckService = orderCheckService;
            _logService = logService;
            _connectivityService = connectivityService;
            _apiService = apiService;
        }

        /// <summary>
        /// One try covers the whole loop. An exception in one order logs its message and stops the
        /// loop, leaving earlier orders saved and later ones unprocessed.
        /// </summary>
        public async Task SaveTransactions(IEnumerable<OrderTransactionRequestModel> orders)
        {
            try
            {
                foreach (var order in orders)
                {
                    // A missing check is opened with the transaction's code, the current local
                    // time and a freshly generated id.
                    var orderCheckMovement =
                        await _orderCheckService.GetOrderCheckMovement(order.OrderCheckCode) ??
                        new OrderCheckModel
                        {
                            IsGroupCheck = false,
                            OrderCheckCode = order.OrderCheckCode,
                            OrderCheckOpeningTime = DateTime.Now,
                            OrderCheckId = await _orderCheckService.GenerateOrderCheckId(),
                            Status = Status.Busy
                        };

                    var orderCheckMovementItems = orderCheckMovement.Items?.ToList() ??
                                                  new List<OrderCheckItemModel>();

                    // Items already on the check get PrintOut false, the same flag the new items
                    // receive below.
                    foreach (var item in orderCheckMovementItems)
                    {
                        item.PrintOut = false;
                    }

                    // Next item number after the highest ItemId: items 1, 2 and 5 give 6, and an
                    // empty check gives 1. Each further item added from this order takes the next number.
                    var itemIndex = orderCheckMovementItems.Count > 0
                        ? orderCheckMovementItems.OrderBy(n => n.ItemId).Last().ItemId + 1
                        : 1;

                    foreach (var item in order.Items)
                    {
                        // The same running number fills both OrderCheckIndex and ItemId.
                        // TotalValue is rounded to two places and made non-negative, so -7.456
                        // becomes 7.46.
                        orderCheckMovementItems.Add(new OrderCheckItemModel
                        {
                            OrderCheckItemId = Guid.NewGuid(),
                            OrderCheckId = orderCheckMovement.OrderCheckId,
                            OrderCheckIndex = itemIndex,
                            ItemId = itemIndex,
                            ProductId = item.ProductId,
                            ProductBarCode = item.ProductBarCode,
                            ProductShortName = item.ProductShortName,
                            ProductUnityAcronym = item.ProductUnityAcronym,
                            MarketingClassificationId = item.MarketingClassificationId,
                            Quantity = item.Quantity,
                            SellValue = item.SellValue,
                            TotalValue = Math.Abs(Math.Round(item.TotalValue, 2)),
                            OrderCheckItemTime = DateTime.Now,
                            Observation = "",
                            IsCombo = false,
                            IsCanceled = false,
                            PrintOut = false,
                            Printers = null,
                            PlatformName = "easychopp",
                            ApplyServiceCharge = item.ApplyServiceCharge
                        });
                        itemIndex++;
                    }

                    orderCheckMovement.CompanyId = orderCheckMovement.CompanyId;
                    // The check takes the card of the latest order merged into it.
                    orderCheckMovement.CardId = order.CardId;
                    orderCheckMovement.Items = orderCheckMovementItems;
                    orderCheckMovement.LastItemTime = DateTime.Now;
                    // The subtotal sums all non-canceled items, old and new. For example, items of
                    // 10.00 and 5.50 plus a canceled 3.00, with a 2.00 discount, give a subtotal
                    // of 15.50 and a total of 13.50.
                    orderCheckMovement.SubTotalValue =
                        orderCheckMovementItems.Where(n => n.IsCanceled == false).Sum(n => n.TotalValue);
                    orderCheckMovement.TotalValue = orderCheckMovement.SubTotalValue - orderCheckMovement.DiscountValue;

                    await _orderCheckService.Save(orderCheckMovement);
                }
            }
            catch (Exception e)
            {
                LogError(e.Message, nameof(SaveTransactions));
            }
        }

        /// <summary>
        /// Returns null both when offline and on any exception, with nothing logged, so
        /// GetNotIntegratedTransactions treats either case as having no transactions.
        /// </summary>
        public async Task<IEnumerable<OrderTransactionRequestModel>> GetCloudNotIntegratedTransactions(int companyId)
        {
            try
            {
                if (!await _connectivityService.IsConnected())
                {
                    return null;
                }

                var transactions = await _apiService.UserInitiated.GetEasyChoppTransactions(companyId);

                return transactions;
            }
            catch (Exception)
            {
                return null;
            }
        }

        public async Task GetNotIntegratedTransactions(int companyId)
        {
            var transactions = await GetCloudNotIntegratedTransactions(companyId);
            if (transactions != null && transactions.Any())
            {
                await SaveTransactions(transactions);
            }
        }

        #region Private Methods

        /// <summary>
        /// Only the exception message and the calling method's name reach the log; the stack trace
        /// is not passed on.
        /// </summary>
        private void LogError(string error, string methodName)
        {
            _logService.LogException(error, methodName);
        }

        #endregion
    }
}
