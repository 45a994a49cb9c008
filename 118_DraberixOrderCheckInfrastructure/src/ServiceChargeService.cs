/*
 * Computes service charge figures for one order or for a group of orders, and loads a company's
 * service charge list through the Akavache user-account cache, backed by a remote API. The two
 * calculation methods write their results into the passed-in models and return the same list.
 * GetServiceCharges lets the cache return its stored value and a fresh result from
 * GetRemoteServiceCharges. That method falls back to the cached copy when the connectivity service
 * reports no connection, and otherwise calls the API client chosen by Fusillade priority, retrying
 * on WebException. GetLocalServiceCharges only reads the cache.
 */
using System;
using Akavache;
using System.Linq;
using System.Reactive.Linq;
using System.Collections.Generic;
using Draberix.OrderCheck.Application.Model;
using System.Threading.Tasks;
using Draberix.OrderCheck.Application.Services;
using System.Net;
using Fusillade;
using Polly;

namespace Draberix.OrderCheck.Infrastructure.Services
{
    public class ServiceChargeService : IServiceChargesService
    {
        /// <summary>
        /// Exposes Background, UserInitiated and Speculative clients; RequestServiceCharges and
        /// GetRemoteServiceCharges choose among them by priority.
        /// </summary>
        private readonly IApiService _apiService;
        private readonly IConnectivityService _connectivityService;

        public ServiceChargeService(IConnectivityService connectivityService, IApiService apiService)
        {
            _connectivityService = connectivityService;
            _apiService = apiService;
        }

        /// <summary>
        /// Updates each model in serviceCharges in place and returns the same list; a null or empty
        /// list is returned untouched. totalPrice is the whole order less the discount, while
        /// totalAmount is the part the percentage applies to.
        /// </summary>
        public List<ServiceChargeModel> CalculatesServiceCharge(List<OrderCheckItemModel> items, int headCount, List<ServiceChargeModel> serviceCharges, double discountValue, double consummationValue = 0)
        {
            if (serviceCharges != null && serviceCharges.Any())
            {
                double totalAmount = 0;
                double totalPrice = 0;

                if (items != null && items.Any())
                {
                    // Canceled items and composition members are left out of both sums.
                    // consummationValue is added only when items has entries, so with no items
                    // totalPrice starts at zero.
                    totalPrice = items.Where(i => !i.IsCanceled && !i.ProductIsCompositionMember).Sum(n => n.TotalValue) + consummationValue;
                    totalAmount = items.Where(i => i.ApplyServiceCharge && !i.IsCanceled && !i.ProductIsCompositionMember).Sum(n => n.TotalValue);
                }

                // A head count of zero or less becomes 1, which avoids dividing by zero and makes
                // the per-head values equal the totals.
                headCount = headCount < 1 ? 1 : headCount;
                totalPrice = totalPrice - discountValue;

                foreach (var serviceCharge in serviceCharges)
                {
                    // Dropping the fraction changes the stored percentage itself, so 12.5 becomes
                    // 12. Example: Value 10, totalAmount 80, totalPrice 100 and discount 5 give
                    // totalPrice 95, CalculatedValue 8, CalculatedTotalValue 103 and, for 2 heads,
                    // 4 and 51.5 per head.
                    serviceCharge.Value = Math.Truncate(serviceCharge.Value);
                    // Results are rounded to two places with banker's rounding, and Math.Abs
                    // reports a negative result, such as a discount larger than the order, as
                    // positive.
                    serviceCharge.CalculatedValue = Math.Abs(Math.Round((serviceCharge.Value / 100) * totalAmount, 2, MidpointRounding.ToEven));
                    serviceCharge.CalculatedTotalValue = Math.Abs(Math.Round(totalPrice + ((serviceCharge.Value / 100) * totalAmount), 2, MidpointRounding.ToEven));
                    serviceCharge.CalculatedHeadValue = Math.Abs(Math.Round((((serviceCharge.Value / 100) * totalAmount) / headCount), 2, MidpointRounding.ToEven));
                    serviceCharge.CalculatedHeadTotalValue = Math.Abs(Math.Round((totalPrice + ((serviceCharge.Value / 100) * totalAmount)) / headCount, 2, MidpointRounding.ToEven));
                }
            }
            return serviceCharges;
        }

        /// <summary>
        /// Sums items, consumption values, head counts and discounts over all orders, then applies
        /// each percentage as in CalculatesServiceCharge. Consumption counts only when it is
        /// positive, and item consumption is added here even when an order has no items.
        /// </summary>
        public List<ServiceChargeModel> CalculatesOrdersServiceCharge(List<OrderCheckModel> orders, List<ServiceChargeModel> serviceCharges)
        {
            if (serviceCharges != null && serviceCharges.Any())
            {
                double totalAmount = 0;
                double totalPrice = 0;
                int headCount = 0;
                double discount = 0;

                foreach (var order in orders)
                {
                    if (order.ConsumptionValue > 0)
                    {
                        totalPrice += (double)order.ConsumptionValue;
                    }

                    if (order.Items != null && order.Items.Any())
                    {
                        totalAmount += order.Items.Where(n => n.ApplyServiceCharge && !n.IsCanceled && !n.ProductIsCompositionMember).Sum(i => i.TotalValue);
                        totalPrice += order.Items.Where(n => !n.IsCanceled && !n.ProductIsCompositionMember).Sum(i => i.TotalValue);
                    }

                    headCount = headCount + order.HeadCount;
                    discount += order.DiscountValue;
                }

                // The combined head count is clamped to at least 1, as in the single-order case.
                headCount = headCount < 1 ? 1 : headCount;
                totalPrice = totalPrice - discount;

                foreach (var serviceCharge in serviceCharges)
                {
                    serviceCharge.Value = Math.Truncate(serviceCharge.Value);
                    serviceCharge.CalculatedTotalValue = Math.Abs(Math.Round(totalPrice + ((serviceCharge.Value / 100) * totalAmount), 2, MidpointRounding.ToEven));
                    serviceCharge.CalculatedValue = Math.Abs(Math.Round((serviceCharge.Value / 100) * totalAmount, 2, MidpointRounding.ToEven));
                    serviceCharge.CalculatedHeadValue = Math.Abs(Math.Round((((serviceCharge.Value / 100) * totalAmount) / headCount), 2, MidpointRounding.ToEven));
                    serviceCharge.CalculatedHeadTotalValue = Math.Abs(Math.Round((totalPrice + ((serviceCharge.Value / 100) * totalAmount)) / headCount, 2, MidpointRounding.ToEven));
                }
            }
            return serviceCharges;
        }

        /// <summary>
        /// GetAndFetchLatest returns the cached entry first, if there is one, and then a fetched
        /// result, but fetches only when the entry is older than one second.
        /// </summary>
        public async Task<IEnumerable<ServiceChargeModel>> GetServiceCharges(int companyId)
        {
            var cache = BlobCache.UserAccount;

            var serviceChargesObservable = cache.GetAndFetchLatest<IEnumerable<ServiceChargeModel>>("ServiceCharges" + companyId, () => GetRemoteServiceCharges(Priority.UserInitiated, companyId), offset =>
            {
                TimeSpan elapsed = DateTimeOffset.Now - offset;
                return elapsed > new TimeSpan(0, 0, 0, 1);
            });

            // Waiting for the last emission prefers the fetched value. If that is null, the first
            // emission, normally the cached entry, is used instead.
            var serviceCharges = await serviceChargesObservable.LastOrDefaultAsync();

            if (serviceCharges == null)
            {
                serviceCharges = await serviceChargesObservable.FirstOrDefaultAsync();
            }

            return serviceCharges;
        }

        public async Task<IEnumerable<ServiceChargeModel>> GetLocalServiceCharges(int companyId)
        {
            var cache = BlobCache.UserAccount;
            // Checking the key list first means a missing entry yields null instead of reaching
            // GetObject.
            var objects = await BlobCache.UserAccount.GetAllKeys().FirstOrDefaultAsync();

            IEnumerable<ServiceChargeModel> serviceCharges = null;

            if (objects != null)
            {
                if (objects.Contains("ServiceCharges" + companyId))
                {
                    serviceCharges = await cache.GetObject<IEnumerable<ServiceChargeModel>>("ServiceCharges" + companyId);
                }
            }

            return serviceCharges;
        }

        /// <summary>
        /// Starts from the cached list so that it has a result to return when there is no
        /// connection; it stays null if nothing is cached.
        /// </summary>
        private async Task<IEnumerable<ServiceChargeModel>> GetRemoteServiceCharges(Priority priority, int companyId)
        {
            IEnumerable<ServiceChargeModel> serviceCharges = null;

            var objects = await BlobCache.UserAccount.GetAllKeys().FirstOrDefaultAsync();

            if (objects != null)
            {
                if (objects.Contains("ServiceCharges" + companyId))
                {
                    serviceCharges = await BlobCache.UserAccount.GetObject<List<ServiceChargeModel>>("ServiceCharges" + companyId).FirstOrDefaultAsync();
                }
            }

            Task<IEnumerable<ServiceChargeModel>> getServiceChargesTask;

            // Chooses the API client for the first attempt; any priority not listed uses
            // UserInitiated.
            switch (priority)
            {
                case Priority.Background:
                    {
                        getServiceChargesTask = _apiService.Background.GetServiceCharges(companyId);
                        break;
                    }
                case Priority.UserInitiated:
                    {
                        getServiceChargesTask = _apiService.UserInitiated.GetServiceCharges(companyId);
                        break;
                    }
                case Priority.Speculative:
                    {
                        getServiceChargesTask = _apiService.Speculative.GetServiceCharges(companyId);
                        break;
                    }
                default:
                    {
                        getServiceChargesTask = _apiService.UserInitiated.GetServiceCharges(companyId);
                        break;
                    }
            }

            // When offline, the cached list or null is returned without awaiting the task created
            // above.
            var isConnected = await _connectivityService.IsConnected();

            if (isConnected)
            {
                // Only WebException is retried, up to 5 more times after the first failure,
                // waiting 2, 4, 8, 16 and 32 seconds between attempts. The first attempt awaits the
                // task created above; each retry issues a new request.
                var attempt = 0;
                var result = await Policy.Handle<WebException>().WaitAndRetryAsync(5, retryAttempt => TimeSpan.FromSeconds(Math.Pow(2, retryAttempt))).ExecuteAsync(() => attempt++ == 0 ? getServiceChargesTask : RequestServiceCharges(priority, companyId));
                // Only four fields are copied into new models, so CalculatedHeadValue and
                // CalculatedHeadTotalValue keep their default values.
                serviceCharges = result.Select(n => new ServiceChargeModel() { CalculatedTotalValue = n.CalculatedTotalValue, CalculatedValue = n.CalculatedValue, Name = n.Name, Value = n.Value });
                return serviceCharges;
            }
            else
            {
                return serviceCharges;
            }
        }

        /// <summary>
        /// Builds a fresh request with the same priority mapping, so each retry sends a new call
        /// instead of awaiting the already failed task again.
        /// </summary>
        private Task<IEnumerable<ServiceChargeModel>> RequestServiceCharges(Priority priority, int companyId)
        {
            switch (priority)
            {
                case Priority.Background:
                    return _apiService.Background.GetServiceCharges(companyId);
                case Priority.Speculative:
                    return _apiService.Speculative.GetServiceCharges(companyId);
                default:
                    return _apiService.UserInitiated.GetServiceCharges(companyId);
            }
        }
    }
}
