/*
 * Loads a company's service charges through a user-account cache that is refreshed from the API,
 * and computes the charge amount and resulting total for each rate. GetServiceCharge serves the
 * cached value while GetRemoteServiceChargesAsync fetches with retries, falling back to the cache
 * when offline. The two Calculates methods prepend a zero-rate option and fill in amounts on the
 * caller's list. ValidatesServiceCharge then drops that option and any non-positive rate again.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Reactive.Linq;
using System.Threading.Tasks;
using Akavache;
using Fusillade;
using Draberix.Solus.Pdv.Application.Services;
using Draberix.Solus.Pdv.Application.ViewModels.Models;
using Draberix.Solus.Pdv.Application.ViewModels.Models.OrderCheckModels;
using Polly;

namespace Draberix.Solus.Pdv.Infrastructure.Mobile.Services
{
    public class ServiceChargeService : IServiceChargeService
    {
        private readonly IApiService _apiService;
        private readonly IConnectivityService _connectivityService;

        public ServiceChargeService(IApiService apiService, IConnectivityService connectivityService)
        {
            _apiService = apiService;
            _connectivityService = connectivityService;
        }


        /// <summary>
        /// With an observer, every emitted value goes to it and the method returns null. Without
        /// one, it waits for the sequence to finish and takes the last value, falling back to the
        /// first emitted one if that is null. The fetch predicate refetches whenever the cached
        /// entry is over one second old.
        /// </summary>
        public async Task<IEnumerable<ServiceChargeModel>> GetServiceCharge(int companyId, IObserver<IEnumerable<ServiceChargeModel>> observer = null)
        {
            IEnumerable<ServiceChargeModel> blobCache = null;

            var cache = BlobCache.UserAccount;
            var serviceCharges = cache.GetAndFetchLatest("serviceCharge",
                () => GetRemoteServiceChargesAsync(Priority.UserInitiated, companyId),
                offset => DateTimeOffset.Now - offset > new TimeSpan(0, 0, 0, 1));

            if (observer != null)
                serviceCharges.Subscribe(observer);
            else
                blobCache = await serviceCharges.LastOrDefaultAsync() ?? await serviceCharges.FirstOrDefaultAsync();

            return blobCache;
        }

        public async Task<IEnumerable<ServiceChargeModel>> GetRemoteServiceChargesAsync(Priority priority, int companyId)
        {
            IEnumerable<ServiceChargeModel> blobCache = null;

            var cache = BlobCache.UserAccount;
            // Only the first key returned by the cache is checked for the service charge key.
            var serviceChargeBlB = await cache.GetAllKeys().FirstOrDefaultAsync();
            if (serviceChargeBlB != null && serviceChargeBlB.Contains("serviceCharge"))
                blobCache = await cache.GetObject<List<ServiceChargeModel>>("serviceCharge").FirstOrDefaultAsync();

            // Any priority other than the three listed uses the user-initiated client.
            var get = priority == Priority.Background ? _apiService.Background :
                priority == Priority.UserInitiated ? _apiService.UserInitiated :
                priority == Priority.Speculative ? _apiService.Speculative :
                _apiService.UserInitiated;
            // When offline, the cached list, or null if none was found, is returned without
            // calling the API.
            if (!await _connectivityService.IsConnected())
                return blobCache;

            // A WebException is retried up to five times, waiting 2, 4, 8, 16 and 32 seconds. Any
            // other exception, or a sixth failure, propagates.
            var serviceCharges = await Policy.Handle<WebException>()
                .WaitAndRetryAsync(5,
                    retry => TimeSpan.FromSeconds(Math.Pow(2, retry)))
                .ExecuteAsync(async () => await get.GetServiceCharge(companyId));

            // A null response yields null rather than the cached list. Results are sorted by rate
            // ascending.
            blobCache = serviceCharges?.Select(n => new ServiceChargeModel
            {
                Name = n.Name,
                Value = n.Value,
                Id = n.Id,
                ProductId = n.ProductId
            }).OrderBy(n => n.Value);

            return blobCache;
        }

        public Task<List<ServiceChargeModel>> CalculatesServiceCharge(List<OrderCheckItemModel> items, double discountValue,
            List<ServiceChargeModel> serviceCharges)
        {
            // A null or empty rate list is returned as is, with no zero-rate option added.
            if (serviceCharges == null || !serviceCharges.Any())
                return Task.FromResult(serviceCharges);

            double calcValue = 0;
            double itemsValue = 0;

            if (items != null && items.Any())
            {
                // itemsValue counts all live items, while calcValue counts only those flagged for
                // the charge. For example, items of 50 (flagged) and 30 (not flagged) with
                // discount 5 give calcValue 50 and itemsValue 75.
                itemsValue = items.Where(n => !n.IsCanceled && !n.ProductIsCompositionMember).Sum(i => i.TotalValue);

                calcValue = items.Where(i => i.ApplyServiceCharge && !i.IsCanceled && !i.ProductIsCompositionMember)
                    .Sum(n => n.TotalValue);
            }

            itemsValue -= discountValue;

            // This mutates the caller's list, so each call adds another zero-rate entry at the
            // front. In the example, that entry gets CalculatedValue 0 and CalculatedTotalValue
            // 75.
            serviceCharges.Insert(0, new ServiceChargeModel { Value = 0 });

            foreach (var serviceCharge in serviceCharges)
            {
                // Results are rounded to two decimals with banker's rounding and made
                // non-negative.
                serviceCharge.CalculatedValue = Math.Abs(Math.Round(serviceCharge.Value / 100 * calcValue, 2, MidpointRounding.ToEven));
                serviceCharge.CalculatedTotalValue = Math.Abs(Math.Round((itemsValue + serviceCharge.Value / 100 * calcValue),2, MidpointRounding.ToEven));
            }

            return Task.FromResult(serviceCharges);
        }

        public Task<List<ServiceChargeModel>> CalculatesOrdersServiceCharge(List<CartModel> items, double discountValue,
            List<ServiceChargeModel> serviceCharges)
        {
            if (serviceCharges == null || !serviceCharges.Any())
                return Task.FromResult(serviceCharges);

            double calcValue = 0;
            double itemsValue = 0;


            if (items != null && items.Any())
            {
                itemsValue = items.Where(n => !n.IsCanceled && !n.ProductIsCompositionMember).Sum(i => i.TotalValue);

                // Only an explicit true marks a cart item for the charge.
                calcValue = items.Where(i => i.ApplyServiceCharge == true && !i.IsCanceled && !i.ProductIsCompositionMember).Sum(n => n.TotalValue);
            }

            itemsValue -= discountValue;

            serviceCharges.Insert(0, new ServiceChargeModel { Value = 0 });

            foreach (var serviceCharge in serviceCharges)
            {
                serviceCharge.CalculatedValue = Math.Abs(Math.Round(serviceCharge.Value / 100 * calcValue, 2, MidpointRounding.ToEven));
                serviceCharge.CalculatedTotalValue = Math.Abs(Math.Round((itemsValue + serviceCharge.Value / 100 * calcValue), 2, MidpointRounding.ToEven));
            }

            return Task.FromResult(serviceCharges);
        }

        public List<ServiceChargeModel> ValidatesServiceCharge(List<ServiceChargeModel> serviceCharges)
        {
            // Filtering on a positive rate removes the zero-rate option the Calculates methods
            // insert. If every rate is non-positive, the result is an empty list, not null.
            if (serviceCharges != null && serviceCharges.Any()) return serviceCharges.Where(o => o.Value > 0).OrderBy(n => n.Value).ToList();
            return null;
        }
    }
}
