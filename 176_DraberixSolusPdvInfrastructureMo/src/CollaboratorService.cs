/*
 * Loads a company's collaborators by combining Akavache's user-account cache with a remote API
 * fetch. GetAllCollaborators asks Akavache for the cached list under a per-company key, and
 * Akavache calls GetRemoteCollaboratorsAsync to refresh it. The remote method itself falls back to
 * the cached list when the device is offline. When a fetch succeeds, it retries transient web
 * failures, copies the results into new models and publishes a success LoadingMessage. Callers
 * either get values pushed to an observer or await a single final list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Reactive.Linq;
using System.Threading.Tasks;
using Akavache;
using Fusillade;
using Draberix.Solus.Pdv.Application.Messages;
using Draberix.Solus.Pdv.Application.Services;
using Draberix.Solus.Pdv.Application.ViewModels;
using Draberix.Solus.Pdv.Application.ViewModels.Models;
using MvvmCross;
using MvvmCross.Navigation;
using MvvmCross.Plugin.Messenger;
using Polly;
namespace Draberix.Solus.Pdv.Infrastructure.Mobile.Services
{
    public class CollaboratorService : ICollaboratorService
    {
        private readonly IApiService _apiService;      
        private readonly IConnectivityService _connectivityService;
        public CollaboratorService(IApiService apiService, IConnectivityService connectivityService)
        {
            _apiService = apiService;
            _connectivityService = connectivityService;
        }

        /// <summary>
        /// Returns null when an observer is given, because results then arrive only through the
        /// observer. It also returns null on any failure, since every exception is caught here.
        /// </summary>
        public async Task<IEnumerable<CollaboratorModel>> GetAllCollaborators(int companyId, IObserver<IEnumerable<CollaboratorModel>> observer = null)
        {
            IEnumerable<CollaboratorModel> d = null;

            try
            {
                // The fetch predicate treats anything cached more than one second ago as stale, so
                // almost every call also triggers a remote fetch after the cached value is
                // emitted.
                var obs = Akavache.JsonSerializationMixin.GetAndFetchLatest(
                    BlobCache.UserAccount,
                    "colaborators" + companyId.ToString(),
                    () => GetRemoteCollaboratorsAsync(Priority.UserInitiated, companyId),
                    offset => DateTimeOffset.Now - offset > TimeSpan.FromSeconds(1));

                if (observer != null)
                {
                    // The subscription is not awaited, so the method returns before the observer
                    // receives the cached or fresh values.
                    obs.Subscribe(observer);
                }
                else
                {
                    // The last emitted value is the freshly fetched list when a fetch ran. If that
                    // is null, the first emitted value, usually the cached list, is used instead.
                    d = await obs.LastOrDefaultAsync();

                    if (d == null)
                        d = await obs.FirstOrDefaultAsync();
                }
            }
            catch (Exception ex)
            {
                // An unauthorized response is detected only by matching text in the exception
                // message. It sends the user to MainViewModel. All other errors are silently
                // dropped.
                if (ex.Message.Contains("401 (Unauthorized)"))
                {
                    await Mvx.IoCProvider.Resolve<IMvxNavigationService>().Navigate<MainViewModel>();
                }
            }

            return d;
        }

        /// <summary>
        /// Reads the cached list first so there is something to return offline. The key must match
        /// the one used in GetAllCollaborators.
        /// </summary>
        public async Task<IEnumerable<CollaboratorModel>> GetRemoteCollaboratorsAsync(Priority priority, int companyId)
        {
            IEnumerable<CollaboratorModel> collaborators = null;

            var keys = await BlobCache.UserAccount.GetAllKeys().FirstOrDefaultAsync();

            if (keys != null && keys.Contains("colaborators" + companyId.ToString()))
            {
                var items = await BlobCache.UserAccount.GetObject<List<CollaboratorModel>>("colaborators" + companyId.ToString()).FirstOrDefaultAsync();

                collaborators = items;
            }

            Func<Task<IEnumerable<CollaboratorModel>>> getCollaboratorsTask;

            // Chooses which Fusillade priority client performs the request. Unrecognised
            // priorities fall back to UserInitiated.
            switch (priority)
            {
                case Priority.Background:
                    getCollaboratorsTask = () => this._apiService.Background.GetCollaborators(companyId);
                    break;
                case Priority.UserInitiated:
                    getCollaboratorsTask = () => this._apiService.UserInitiated.GetCollaborators(companyId);
                    break;
                case Priority.Speculative:
                    getCollaboratorsTask = () => this._apiService.Speculative.GetCollaborators(companyId);
                    break;
                default:
                    getCollaboratorsTask = () => this._apiService.UserInitiated.GetCollaborators(companyId);
                    break;
            }


            // When offline, returns the cached list, or null if nothing was cached, and publishes
            // no message.
            if (await _connectivityService.IsConnected())
            {
                // Polly's retry count starts at 1, so waits are 2, 4, 8, 16 and 32 seconds. That
                // is up to six attempts and 62 seconds of waiting before the WebException
                // propagates.
                var retryPolicy = Policy.Handle<WebException>().WaitAndRetryAsync(5, retry => TimeSpan.FromSeconds(Math.Pow(2, retry)));

                // Each attempt starts a fresh request.
                var items = await retryPolicy.ExecuteAsync(async () => await getCollaboratorsTask());

                // Select is deferred, so these new models are built each time the returned
                // sequence is enumerated rather than here.
                collaborators = items.Select((n) => new CollaboratorModel
                {
                    Id = n.Id,
                    Name = n.Name,
                    CanApplyDiscount = n.CanApplyDiscount,
                    CanCancelCoupon = n.CanCancelCoupon,
                    CanCloseCash = n.CanCloseCash,
                    CanOpenCash = n.CanOpenCash,
                    CanSupply = n.CanSupply,
                    CanWithdraw = n.CanWithdraw,
                    OperatorLogin = n.OperatorLogin,
                    OperatorPassword = n.OperatorPassword,
                    SellerPin = n.SellerPin,
                    CanCancelOrderCheckItem = n.CanCancelOrderCheckItem,
                    CanCancelOrderCheck = n.CanCancelOrderCheck,
                    CanBlockOrderCheck = n.CanBlockOrderCheck,
                    CanTransferOrderCheck = n.CanTransferOrderCheck,
                    CanSell = n.CanSell,
                    CanReleaseDiscount = n.CanReleaseDiscount
                });
            }
            else
            {
                return collaborators;
            }

            // Published only after a successful online fetch.
            Mvx.IoCProvider.Resolve<IMvxMessenger>().Publish(new LoadingMessage(this)
            {
                Entity = Entity.Collaborator,
                MessageType = MessageType.Success
            });

            return collaborators;
        }
    }
}
