/*
 * Loads a company's product combos through the Akavache user-account cache, refreshing them from
 * the remote API and mapping the response into combo, step and item models. GetProductsCombo asks
 * the cache for the stored entry and lets it run GetRemoteProductsComboAsync when that entry is
 * older than one second. It either hands each emitted list to a supplied observer or awaits the
 * sequence itself. The fetch method falls back to the cached copy when offline, and otherwise
 * calls the API under a retry policy and publishes a loaded message.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive.Linq;
using System.Threading.Tasks;
using Akavache;
using Fusillade;
using Draberix.Solus.Pdv.Application.Messages;
using Draberix.Solus.Pdv.Application.Services;
using Draberix.Solus.Pdv.Application.ViewModels.Models;
using MvvmCross.Plugin.Messenger;
using Polly;

namespace Draberix.Solus.Pdv.Infrastructure.Mobile.Services
{
    public class ProductComboService : IProductComboService
    {
        private readonly IApiService _apiService;
        private readonly IConnectivityService _connectivityService;
        private readonly IMvxMessenger _messenger;

        public ProductComboService(IApiService apiService, IConnectivityService connectivityService, IMvxMessenger messenger)
        {
            _apiService = apiService;
            _connectivityService = connectivityService;
            _messenger = messenger;
        }

        public async Task<IEnumerable<ProductComboModel>> GetProductsCombo(int companyId, System.IObserver<IEnumerable<ProductComboModel>> observer)
        {
            // The key joins "productsCombo" with the company id, so company 7 uses
            // "productsCombo7". GetRemoteProductsComboAsync reads the same key back.
            var returnData = BlobCache.UserAccount.GetAndFetchLatest("productsCombo" + companyId, async () => await GetRemoteProductsComboAsync(Priority.UserInitiated, companyId), offset => DateTimeOffset.Now - offset > TimeSpan.FromSeconds(1));

            // With an observer, results are delivered to it and the method returns null. Without
            // one, it awaits the sequence and returns the last value, falling back to the first
            // when the last is null.
            if (observer != null)
                returnData.Subscribe(observer);
            else
                return await returnData.LastOrDefaultAsync() ?? await returnData.FirstOrDefaultAsync();

            return null;
        }

        public async Task<IEnumerable<ProductComboModel>> GetRemoteProductsComboAsync(Priority priority, int companyId)
        {
            IEnumerable<ProductComboModel> returnProductsComboData = null;
            var cachedIndex = await BlobCache.UserAccount.GetAllKeys().FirstOrDefaultAsync();


            // Checking the key list first means GetObject is only requested for a key the cache
            // already holds.
            if (cachedIndex != null && cachedIndex.Contains("productsCombo" + companyId))
            {
                var temp = await BlobCache.UserAccount.GetObject<List<ProductComboModel>>("productsCombo" + companyId).FirstOrDefaultAsync();

                returnProductsComboData = temp;
            }

            Func<Task<IEnumerable<ProductComboModel>>> getProductsComboTask;

            // Chooses the API client by request priority, and any unlisted priority uses
            // UserInitiated.
            switch (priority)
            {
                case Priority.Background:
                    getProductsComboTask = () => _apiService.Background.GetProductsCombo(companyId);
                    break;
                case Priority.UserInitiated:
                    getProductsComboTask = () => _apiService.UserInitiated.GetProductsCombo(companyId);
                    break;
                case Priority.Speculative:
                    getProductsComboTask = () => _apiService.Speculative.GetProductsCombo(companyId);
                    break;
                default:
                    getProductsComboTask = () => _apiService.UserInitiated.GetProductsCombo(companyId);
                    break;
            }

            // When offline, this returns the cached list, or null if nothing was cached, and
            // publishes no loaded message.
            if (!await _connectivityService.IsConnected())
                return returnProductsComboData;

            // Retries only on WebException, up to 5 times, waiting 2^retry seconds (2, 4, 8, 16,
            // 32; about 62s total). Each attempt issues a new request.
            var repsonse = await Polly.Policy.Handle<System.Net.WebException>()
          .WaitAndRetryAsync(5, retry => TimeSpan.FromSeconds(Math.Pow(2, retry)))
          .ExecuteAsync(async () => { return await getProductsComboTask(); });


            // Select is lazy, so this projection runs only when the caller enumerates the result.
            // Missing step or item collections stay null, and an item shows its short name when
            // that is non-empty.
            var model = repsonse.Select(n => new ProductComboModel
            {
                Id = n.Id,
                ProductId = n.ProductId,
                ProductName = n.ProductName,
                Steps = n.Steps?.Select(s => new ProductComboStep
                {
                    CanRepeatSameItem = s.CanRepeatSameItem,
                    Id = s.Id,
                    MaxQuantity = s.MaxQuantity,
                    MaxValue = s.MaxValue,
                    MinQuantity = s.MinQuantity,
                    MinValue = s.MinValue,
                    Name = s.Name,
                     Position = s.Position,
                     IsFractionItems = s.IsFractionItems,
                     ValueCalculationType = s.ValueCalculationType,
                    Items = s.Items?.Select(i => new ProductComboStepItem
                    {
                        ProductId = i.ProductId,
                        Id = i.Id,
                         ProductName = string.IsNullOrEmpty(i.ProductShortName) ? i.ProductName : i.ProductShortName,
                        ProductShortName = i.ProductShortName,
                        SellPrice = i.SellPrice
                    })
                })
            });

            // This is reached only after a successful API call. If the retries run out, the
            // exception propagates and no message is sent.
            _messenger.Publish(new LoadingMessage(this) { Entity = Entity.Combo, MessageType = MessageType.Loaded });

            return model;
        }
    }
}
