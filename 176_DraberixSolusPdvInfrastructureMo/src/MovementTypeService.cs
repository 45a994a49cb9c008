/*
 * Returns a company's movement types from the Akavache user-account cache and refreshes them from
 * the API when the cached entry is old enough. GetMovementTypes asks the cache for the value and
 * passes GetRemoteMovementTypeAsync as the fetch function. That method returns the cached list
 * when the device is offline. Otherwise it calls the API with the client matching the priority and
 * retries on web errors. After a successful fetch it publishes a loading message.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using Draberix.Solus.Pdv.Application.Services;
using System.Threading.Tasks;
using Draberix.Solus.Pdv.Application.ViewModels.Models;
using System.Reactive.Linq;
using Akavache;
using Polly;
using Fusillade;
using MvvmCross.Plugin.Messenger;
using Draberix.Solus.Pdv.Application.Messages;

namespace Draberix.Solus.Pdv.Infrastructure.Mobile.Services
{
    public class MovementTypeService : IMovementTypeService
    {
        private readonly IApiService _apiService;
        private readonly IConnectivityService _connectivityService;
        private readonly IMvxMessenger _messenger;

        public MovementTypeService(IApiService apiService, IConnectivityService connectivityService, IMvxMessenger messenger)
        {
            _apiService = apiService;
            _connectivityService = connectivityService;
            _messenger = messenger;
        }

        public async Task<IEnumerable<MovementTypeModel>> GetMovementTypes(int companyId)
        {
            // Each company has its own key, e.g. company 7 uses movementTypes7. The fetch runs
            // only when the cached entry is more than one minute old.
            var data = BlobCache.UserAccount.GetAndFetchLatest(
                                        "movementTypes" + companyId.ToString(), 
                                        () => GetRemoteMovementTypeAsync(Priority.UserInitiated, companyId),
                                        content => DateTimeOffset.Now - content > new TimeSpan(0, 1, 0));

            // The observable may emit the cached value and then the fetched one, so the last value
            // is preferred. If that is null, the first emitted value is used instead.
            var cacheValue = await data.LastOrDefaultAsync();

            if (cacheValue == null)
                cacheValue = await data.FirstOrDefaultAsync();

            return cacheValue;
        }

        public async Task<IEnumerable<MovementTypeModel>> GetRemoteMovementTypeAsync(Priority priority, int companyId)
        {
            var keys = await BlobCache.UserAccount.GetAllKeys().FirstOrDefaultAsync();
            IEnumerable<MovementTypeModel> content = null;

            // The cached list is read first so it can be returned when the device is offline.
            if (keys != null && keys.Contains("movementTypes" + companyId.ToString()))
                content = await BlobCache.UserAccount
                        .GetObject<List<MovementTypeModel>>("movementTypes" + companyId.ToString()).FirstOrDefaultAsync();

            Func<Task<IEnumerable<MovementTypeModel>>> getMovementTypesTask;
            switch (priority)
            {
                case Priority.Background:
                    getMovementTypesTask = () => _apiService.Background.GetMovementTypes(companyId); 
                    break;
                case Priority.UserInitiated:
                    getMovementTypesTask = () => _apiService.UserInitiated.GetMovementTypes(companyId);
                    break;
                case Priority.Speculative:
                    getMovementTypesTask = () => _apiService.Speculative.GetMovementTypes(companyId);
                    break;
                default:
                    getMovementTypesTask = () => _apiService.UserInitiated.GetMovementTypes(companyId);
                    break;
            }

            // When offline, the cached list is returned, or null if nothing is cached.
            if (!await _connectivityService.IsConnected()){
                return content;
            }
            // Only WebException is retried, up to five times, waiting 2, 4, 8, 16 and 32 seconds
            // (2^retry), so about 62 seconds before the exception propagates.
            var result = await Policy
                        .Handle<System.Net.WebException>()
                        .WaitAndRetryAsync(5, retry => TimeSpan.FromSeconds(Math.Pow(2, retry)))
                        .ExecuteAsync(getMovementTypesTask);

            // Select is lazy, so the mapping to new models runs when the caller enumerates the
            // result.
            content = result.Select((n) => new MovementTypeModel { Id = n.Id, Name = n.Name, Code = n.Code });
            
            _messenger.Publish(new LoadingMessage(this) { Entity = Entity.MovementType, MessageType = MessageType.Saving });

            return content;
        }
    }
}
