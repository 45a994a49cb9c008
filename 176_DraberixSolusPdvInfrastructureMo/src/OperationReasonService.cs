/*
 * Loads a company's operation reasons through the Akavache UserAccount cache and refreshes them
 * from the API. GetAllOperationReason reads the stored list under a per-company key. When that
 * entry is more than one second old, it fetches a new list through GetRemoteOperationReasonsAsync.
 * The remote method returns whatever the cache already holds if the device is offline. Otherwise
 * it calls the API at the requested Fusillade priority and retries. Callers either pass an
 * observer to receive each emitted list or await a single result.
 */
using Fusillade;
using Draberix.Solus.Pdv.Application.Services;
using Polly;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Threading.Tasks;
using Draberix.Solus.Pdv.Application.ViewModels.Models;
using Akavache;
using System;
using System.Reactive;
using System.Reactive.Linq;
using System.Reactive.Threading.Tasks;

namespace Draberix.Solus.Pdv.Infrastructure.Mobile.Services
{
    public class OperationReasonService : IOperationReasonService
    {
        private readonly IApiService _apiService;
        private readonly IConnectivityService _connectivityService;

        public OperationReasonService(IApiService apiService, IConnectivityService connectivityService)
        {
            _apiService = apiService;
            _connectivityService = connectivityService;
        }
        

        /// <summary>
        /// With an observer, the method subscribes it and returns null at once. Without one, it
        /// awaits the last emitted list. Any exception is swallowed and the result stays null.
        /// </summary>
        public async Task<IEnumerable<OperationReasonModel>> GetAllOperationReason(int companyId, IObserver<IEnumerable<OperationReasonModel>> observer = null)
        {
            IEnumerable<OperationReasonModel> operationReasons = null;
            try
            {
                var cache = BlobCache.UserAccount;

                // The key is "operationReasons" plus the id, so company 7 gives
                // "operationReasons7". GetRemoteOperationReasonsAsync reads the same key when it
                // falls back offline.
                IObservable<IEnumerable<OperationReasonModel>> operationReasonsObservable = cache.GetAndFetchLatest("operationReasons" + companyId.ToString(),
                    () => GetRemoteOperationReasonsAsync(Priority.UserInitiated, companyId),
                    offset => DateTimeOffset.Now - offset > TimeSpan.FromSeconds(1));

                if(observer != null)
                {
                    operationReasonsObservable.Subscribe(observer);
                }
                else
                {
                    operationReasons = await operationReasonsObservable.LastOrDefaultAsync();

                    // If the last emission is null, the observable is awaited again for its first
                    // value.
                    if (operationReasons == null)
                        operationReasons = await operationReasonsObservable.FirstOrDefaultAsync();
                }

            }
            catch (Exception)
            {
            }
            return operationReasons;
        }
        

        /// <summary>
        /// Returns the fetched items mapped to models stamped with the given companyId. When
        /// offline, it returns the cached list instead, which is null if nothing is stored under
        /// the key.
        /// </summary>
        public async Task<IEnumerable<OperationReasonModel>> GetRemoteOperationReasonsAsync(Priority priority, int companyId)
        {
            IEnumerable<OperationReasonModel> OperationReasonCache = null;
            var cache = BlobCache.UserAccount;


            //old OperationReason from Cache
            var blobCacheItens = await cache.GetAllKeys().FirstOrDefaultAsync();
            if (blobCacheItens != null && blobCacheItens.Contains("operationReasons" + companyId.ToString()))
            {
                OperationReasonCache = await cache.GetObject<List<OperationReasonModel>>("operationReasons" + companyId.ToString()).FirstOrDefaultAsync();
            }
            //Refresh cache
            Func<Task<IEnumerable<OperationReasonModel>>> getOperationReasonsTask = null;
            // Any priority not listed falls back to the UserInitiated client.
            switch (priority)
            {
                case Priority.Background:
                    getOperationReasonsTask = () => _apiService.Background.GetOperationReasons(companyId);
                    break;
                case Priority.UserInitiated:
                    getOperationReasonsTask = () => _apiService.UserInitiated.GetOperationReasons(companyId);
                    break;
                case Priority.Speculative:
                    getOperationReasonsTask = () => _apiService.Speculative.GetOperationReasons(companyId);
                    break;
                default:
                    getOperationReasonsTask = () => _apiService.UserInitiated.GetOperationReasons(companyId);
                    break;
            }


            var isConnected = await _connectivityService.IsConnected();
            if (!isConnected)
                return OperationReasonCache;

            // Only WebException is retried, up to five more attempts, waiting 2 to the power of
            // the attempt number: 2, 4, 8, 16, then 32 seconds. Other exceptions, or a sixth
            // failure, leave this method.
            var retryPolicy = Policy.Handle<WebException>()
                                    .WaitAndRetryAsync(5, retry => TimeSpan.FromSeconds(Math.Pow(2, retry)));

            var results = await retryPolicy.ExecuteAsync(async () => await getOperationReasonsTask());

            // The source Id is copied into OperationReasonId. CompanyId is taken from the
            // argument, not from the response.
            return results.Select(n => new OperationReasonModel()
            {
                AllowStockMovement = n.AllowStockMovement,
                Code = n.Code,
                CompanyId = companyId,
                CompanyName = n.CompanyName,
                CreatedBy = n.CreatedBy,
                CreatedOn = n.CreatedOn,
                Description = n.Description,
                OperationReasonId = n.Id,
                IntegrationId = n.IntegrationId,
                LastModifiedBy = n.LastModifiedBy,
                LastModifiedOn = n.LastModifiedOn,
                Name = n.Name
            });
        }
    }
}
