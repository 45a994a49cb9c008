/*
 * Supplies payment forms, payment groups and payment terms for a company, and each follows the
 * same two-step pattern. A public getter asks the Akavache user-account cache for a per-company
 * key. The cache refetches through the matching remote method whenever its copy is older than one
 * second. The remote method first reads any cached copy as an offline fallback, picks an API
 * client by Fusillade priority, and returns that fallback when there is no connection. Otherwise
 * it calls the API under a Polly retry policy for WebException, projects the response into new
 * model objects, and publishes loading messages through the MvvmCross messenger.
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
using Draberix.Solus.Pdv.Application.ViewModels.Models;
using MvvmCross.Plugin.Messenger;
using Polly;
using Entity = Draberix.Solus.Pdv.Application.Messages.Entity;
using MessageType = Draberix.Solus.Pdv.Application.Messages.MessageType;

namespace Draberix.Solus.Pdv.Infrastructure.Mobile.Services
{
    /// <summary>
    /// Holds no state beyond the three injected services. Cache entries live in
    /// BlobCache.UserAccount under keys built from a prefix and the company id, so company 7 uses
    /// paymentForms7, paymentGroups7 and paymentTerms7.
    /// </summary>
    public class PosPaymentService : IPosPaymentService
    {
        /// <summary>
        /// Exposes one client per Fusillade priority, Background, UserInitiated and Speculative,
        /// and the remote methods choose among them.
        /// </summary>
        private readonly IApiService _apiService;
        /// <summary>
        /// Checked before each API call, so a device without a connection gets the cached copy
        /// instead of entering the retry loop.
        /// </summary>
        private readonly IConnectivityService _connectivityService;
        /// <summary>
        /// Carries LoadingMessage notices tagged with the entity being loaded, so listeners can
        /// show or hide progress.
        /// </summary>
        private readonly IMvxMessenger _messenger;

        public PosPaymentService(IApiService apiService,
                                 IConnectivityService connectivityService,
                                 IMvxMessenger messenger)
        {
            _apiService = apiService;
            _connectivityService = connectivityService;
            _messenger = messenger;
        }

        public async Task<IEnumerable<PaymentFormModel>> GetAllPaymentForms(int companyId)
        {
            // GetAndFetchLatest yields the cached value first if one exists. When the predicate
            // finds the cache timestamp stale, it also calls the fetch delegate, stores the result
            // and yields it. With the one-second threshold, an entry written two seconds ago gives
            // 2 s > 1 s and is refetched, so nearly any earlier entry triggers a fetch.
            var paymentFormsObservable = BlobCache.UserAccount
                                                  .GetAndFetchLatest("paymentForms" + companyId,
                                                                     () => GetRemotePaymentFormsAsync(Priority.UserInitiated, companyId),
                                                                     offset => DateTimeOffset.Now - offset > new TimeSpan(0, 0, 0, 1));
            // Waiting for the last emission prefers the freshly fetched list over the cached one.
            // If that last value is null, the observable is awaited again for its first value.
            var paymentForms = await paymentFormsObservable.LastOrDefaultAsync();

            return paymentForms ?? await paymentFormsObservable.FirstOrDefaultAsync();
        }

        public async Task<IEnumerable<PaymentFormModel>> GetRemotePaymentFormsAsync(Priority priority, int companyId)
        {
            IEnumerable<PaymentFormModel> paymentForms = null;

            // Loading the cached copy up front gives the offline branch below something to return.
            // If the key is absent, paymentForms stays null, and an offline caller receives that
            // null.
            var keys = await BlobCache.UserAccount.GetAllKeys().FirstOrDefaultAsync();
            if (keys != null && keys.Contains("paymentForms" + companyId))
            {
                paymentForms = await BlobCache.UserAccount.GetObject<List<PaymentFormModel>>("paymentForms" + companyId).FirstOrDefaultAsync();
            }

            // The request is wrapped in a delegate rather than started here, so the retry policy
            // can invoke it again on each attempt.
            Func<Task<IEnumerable<PaymentFormModel>>> getPaymentFormsTask;
            switch (priority)
            {
                case Priority.Background:
                    getPaymentFormsTask = () => _apiService.Background.GetPaymentForms(companyId);
                    break;
                case Priority.UserInitiated:
                    getPaymentFormsTask = () => _apiService.UserInitiated.GetPaymentForms(companyId);
                    break;
                case Priority.Speculative:
                    getPaymentFormsTask = () => _apiService.Speculative.GetPaymentForms(companyId);
                    break;
                // Any priority outside the three handled values falls back to the UserInitiated
                // client.
                default:
                    getPaymentFormsTask = () => _apiService.UserInitiated.GetPaymentForms(companyId);
                    break;
            }

            // When offline, the method returns before publishing any loading message and makes no
            // API call.
            if (!await _connectivityService.IsConnected())
            {
                return paymentForms;
            }

            // StartLoading is sent only after connectivity is confirmed, and the matching
            // StopLoading follows the projection below.
            _messenger.Publish(new LoadingMessage(this)
            {
                Entity = Entity.PaymentForm,
                MessageType = MessageType.StartLoading
            });

            // Each attempt issues a new request. With 5 retries the waits are 2, 4, 8, 16 and 32
            // seconds, 62 seconds in total.
            var result = await Policy.Handle<WebException>()
                                     .WaitAndRetryAsync(5, retry => TimeSpan.FromSeconds(Math.Pow(2, retry)))
                                     .ExecuteAsync(getPaymentFormsTask);

            // The projection copies each field into new model objects, including the nested group
            // and term collections. Select is deferred, so the copying happens when the caller or
            // the cache enumerates the sequence, not here. A null API result yields null and
            // replaces the cached copy read above. Null Groups or Terms stay null rather than
            // becoming empty.
            paymentForms = result?.Select(n => new PaymentFormModel
            {
                Name = n.Name,
                Id = n.Id,
                PaymentTypeName = n.PaymentTypeName,
                PostExpenseFinanceAccount = n.PostExpenseFinanceAccount,
                PostIncomeFinanceAccount = n.PostIncomeFinanceAccount,
                Groups = n.Groups?.Select(p => new PaymentFormGroupItem
                {
                    Id = p.Id,
                    PaymentFormGroupId = p.PaymentFormGroupId,
                    PaymentFormGroupName = p.PaymentFormGroupName
                }),
                Terms = n.Terms?.Select(t => new PaymentFormTermModel
                {
                    Id = t.Id,
                    PaymentTermId = t.PaymentTermId,
                    PaymentTermName = t.PaymentTermName
                })
            });

            // Published once the projection is built, which is before anything has enumerated it.
            _messenger.Publish(new LoadingMessage(this)
            {
                Entity = Entity.PaymentForm,
                MessageType = MessageType.StopLoading
            });

            // This value is what GetAndFetchLatest writes back under the same key that the
            // fallback read uses.
            return paymentForms;
        }

        public async Task<IEnumerable<PaymentFormGroupModel>> GetPaymentGroups(int companyId)
        {
            // Same cache-then-fetch flow as GetAllPaymentForms, keyed by paymentGroups plus the
            // company id and refreshed at UserInitiated priority.
            var paymentGroupsObservable = BlobCache.UserAccount.
                                                    GetAndFetchLatest("paymentGroups" + companyId,
                                                                      () => GetRemotePaymentGroupsAsync(Priority.UserInitiated, companyId),
                                                                      offset => DateTimeOffset.Now - offset > new TimeSpan(0, 0, 0, 1));

            var getPaymentGroups = await paymentGroupsObservable.LastOrDefaultAsync();

            return getPaymentGroups ?? await paymentGroupsObservable.FirstOrDefaultAsync();
        }

        public async Task<IEnumerable<PaymentFormGroupModel>> GetRemotePaymentGroupsAsync(Priority priority, int companyId)
        {
            IEnumerable<PaymentFormGroupModel> paymentGroups = null;

            // Cached groups serve as the offline result. Without the key, the method returns null
            // when disconnected.
            var keys = await BlobCache.UserAccount.GetAllKeys().FirstOrDefaultAsync();
            if (keys != null && keys.Contains("paymentGroups" + companyId))
            {
                paymentGroups = await BlobCache.UserAccount.GetObject<List<PaymentFormGroupModel>>("paymentGroups" + companyId).FirstOrDefaultAsync();
            }

            // Priority selects the client exactly as in GetRemotePaymentFormsAsync, and unknown
            // values map to UserInitiated.
            Func<Task<IEnumerable<PaymentFormGroupModel>>> getPaymentGroupsTask;
            switch (priority)
            {
                case Priority.Background:
                    getPaymentGroupsTask = () => _apiService.Background.GetPaymentGroups(companyId);
                    break;
                case Priority.UserInitiated:
                    getPaymentGroupsTask = () => _apiService.UserInitiated.GetPaymentGroups(companyId);
                    break;
                case Priority.Speculative:
                    getPaymentGroupsTask = () => _apiService.Speculative.GetPaymentGroups(companyId);
                    break;
                default:
                    getPaymentGroupsTask = () => _apiService.UserInitiated.GetPaymentGroups(companyId);
                    break;
            }

            // The only loading message this method sends is the StopLoading below, and an offline
            // return skips it.
            if (!await _connectivityService.IsConnected())
            {
                return paymentGroups;
            }

            // As with payment forms, each retry sends a fresh request. The waits grow as 2^retry
            // seconds.
            var result = await Policy.Handle<WebException>()
                                     .WaitAndRetryAsync(5, retry => TimeSpan.FromSeconds(Math.Pow(2, retry)))
                                     .ExecuteAsync(getPaymentGroupsTask);

            // Flat projection of id, name and the three flags. It is deferred like the forms
            // projection and is null when the API returns null.
            paymentGroups = result?.Select(n => new PaymentFormGroupModel
            {
                Id = n.Id,
                Name = n.Name,
                AllowTef = n.AllowTef,
                IsSemParar = n.IsSemParar,
                AllowStone = n.AllowStone
            });

            // Tagged Entity.PaymentGroup so listeners can tell it apart from forms and terms.
            _messenger.Publish(new LoadingMessage(this)
            {
                Entity = Entity.PaymentGroup,
                MessageType = MessageType.StopLoading
            });

            return paymentGroups;
        }

        public async Task<IEnumerable<PaymentTermModel>> GetPaymentTerms(int companyId)
        {
            // Cache key is paymentTerms plus the company id, refreshed through
            // GetRemotePaymentTermsAsync once the entry is older than one second.
            var paymentTermsObservable = BlobCache.UserAccount
                                                  .GetAndFetchLatest("paymentTerms" + companyId,
                                                                     () => GetRemotePaymentTermsAsync(Priority.UserInitiated, companyId),
                                                                     offset => DateTimeOffset.Now - offset > new TimeSpan(0, 0, 0, 1));
            // As with the other getters, the fetched list wins over the cached one when both are
            // emitted.
            var paymentTerms = await paymentTermsObservable.LastOrDefaultAsync();

            return paymentTerms ?? await paymentTermsObservable.FirstOrDefaultAsync();
        }

        public async Task<IEnumerable<PaymentTermModel>> GetRemotePaymentTermsAsync(Priority priority, int companyId)
        {
            IEnumerable<PaymentTermModel> paymentTerms = null;

            // Reads the cached terms for the offline return path. If the key is missing, that path
            // returns null.
            var keys = await BlobCache.UserAccount.GetAllKeys().FirstOrDefaultAsync();
            if (keys != null && keys.Contains("paymentTerms" + companyId))
            {
                paymentTerms = await BlobCache.UserAccount.GetObject<List<PaymentTermModel>>("paymentTerms" + companyId).FirstOrDefaultAsync();
            }

            Func<Task<IEnumerable<PaymentTermModel>>> getPaymentTermsTask;

            // Fusillade priority maps to the API client of the same name, with UserInitiated as
            // the default.
            switch (priority)
            {
                case Priority.Background:
                    getPaymentTermsTask = () => _apiService.Background.GetPaymentTerms(companyId);
                    break;
                case Priority.UserInitiated:
                    getPaymentTermsTask = () => _apiService.UserInitiated.GetPaymentTerms(companyId);
                    break;
                case Priority.Speculative:
                    getPaymentTermsTask = () => _apiService.Speculative.GetPaymentTerms(companyId);
                    break;
                default:
                    getPaymentTermsTask = () => _apiService.UserInitiated.GetPaymentTerms(companyId);
                    break;
            }

            // When offline, the cached terms or null are returned with no API call and no message.
            if (!await _connectivityService.IsConnected())
            {
                return paymentTerms;
            }

            // Every attempt sends a new request. Five retries at 2^retry seconds give 2, 4, 8, 16
            // and 32 seconds.
            var result = await Policy.Handle<WebException>()
                                     .WaitAndRetryAsync(5, retry => TimeSpan.FromSeconds(Math.Pow(2, retry)))
                                     .ExecuteAsync(getPaymentTermsTask);

            // Installments are projected lazily for each term. A term whose Installments is null
            // keeps null rather than an empty sequence.
            paymentTerms = result?.Select(n => new PaymentTermModel
            {
                Id = n.Id,
                Name = n.Name,
                Installments = n.Installments?.Select(i => new PaymentTermInstallmentModel
                {
                    Id = i.Id,
                    DueDay = i.DueDay,
                    Number = i.Number,
                    Quota = i.Quota
                })
            });

            // Only StopLoading is sent for terms, tagged Entity.PaymentTerm.
            _messenger.Publish(new LoadingMessage(this)
            {
                Entity = Entity.PaymentTerm,
                MessageType = MessageType.StopLoading
            });

            // Like the other remote methods, this result is what the cache stores and serves on
            // the next read.
            return paymentTerms;
        }
    }
}
