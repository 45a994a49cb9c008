/*
 * Finds which promotions apply to a cart, prices their discounts, and loads promotion lists
 * through an Akavache cache that is refreshed from the remote API. GetPromotions asks the cache
 * for the company's list and lets it call GetRemotePromotionsAsync to refresh it. That method
 * falls back to the cached copy when offline or on error, and publishes a closing loading message
 * once a request succeeds or fails. CheckPromotions keeps the promotions that are valid at the
 * current local date, weekday and time, and folds the cart lines into CartItemPromotion entries
 * per matching product. CalculatePromotions then sets each entry's TotalDiscount, returns the sum
 * and drops entries that give no discount.
 */
using Fusillade;
using Draberix.Solus.Pdv.Application.Messages;
using Draberix.Solus.Pdv.Application.Services;
using Draberix.Solus.Pdv.Application.ViewModels.Models;
using MvvmCross.Plugin.Messenger;
using Newtonsoft.Json;
using Polly;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;
using Akavache;

namespace Draberix.Solus.Pdv.Infrastructure.Mobile.Services
{
    public class PromotionService : IPromotionService
    {
        private readonly IApiService _apiService;
        private readonly IConnectivityService _connectivityService;
        private readonly IMvxMessenger _messenger;

        public PromotionService(IApiService apiService,
                                IConnectivityService connectivityService,
                                IMvxMessenger messenger)
        {
            _apiService = apiService;
            _connectivityService = connectivityService;
            _messenger = messenger;
        }

        /// <summary>
        /// Runs synchronously and returns a completed task. A promotion passes only if now lies
        /// within its optional start and end dates and it has a Weekdays entry whose WeekdayNumber
        /// equals (int)DayOfWeek, where Sunday is 0 and Saturday 6; a promotion with no entry for
        /// today is dropped.
        /// </summary>
        public Task<List<CartItemPromotion>> CheckPromotions(List<PromotionModel> promotions, List<CartModel> cartItems)
        {
            var promotionsTemp = new List<PromotionModel>();
            DateTime dateTimeNow = DateTime.Now;
            foreach (var item in promotions)
            {
                if ((item.StartDate == null || item.StartDate <= dateTimeNow)
                    && (item.EndDate == null || item.EndDate >= dateTimeNow))
                {
                    var day = dateTimeNow.DayOfWeek;
                    var dayWeek = item.Weekdays.FirstOrDefault(j => j.WeekdayNumber == (int)day);
                    if (dayWeek != null)
                    {
                        // A null or "00:00:00" start time means no lower bound. Otherwise the
                        // string is parsed and only its time of day is compared, so a start of
                        // "09:00:00" excludes the promotion before 9 am.
                        if (dayWeek.StartTime != null && dayWeek.StartTime != "00:00:00")
                        {
                            var startTimeComparisson = Convert.ToDateTime(dayWeek.StartTime);
                            if (startTimeComparisson.TimeOfDay > dateTimeNow.TimeOfDay)
                                continue;
                        }

                        // The end bound is inclusive: "18:00:00" keeps the promotion up to 18:00
                        // exactly. A midnight end cannot be expressed, because "00:00:00" means no
                        // bound.
                        if (dayWeek.EndTime != null && dayWeek.EndTime != "00:00:00")
                        {
                            var endTimeComparisson = Convert.ToDateTime(dayWeek.EndTime);
                            if (endTimeComparisson.TimeOfDay < dateTimeNow.TimeOfDay)
                                continue;
                        }
                        promotionsTemp.Add(item);
                    }
                }
            }

            // This only rebinds the local parameter; the caller's list is left as it was.
            promotions = promotionsTemp;

            var currentPromotions = new List<CartItemPromotion>();
            if (promotions.Count > 0)
            {
                foreach (var item in cartItems)
                {
                    // Combo lines are never matched against offers.
                    if (!item.IsCombo)
                    {
                        // Stops one cart line from adding its quantity to an existing entry more
                        // than once when several active promotions hold an offer for the same
                        // product.
                        var counted = false;
                        foreach (var promotion in promotions.Where(p => p.Offers != null))
                        {
                            var offer = promotion.Offers.FirstOrDefault(o => o.ProductId == item.ProductId);
                            if (offer != null)
                            {
                                // FindIndex returns the first entry for the product. If that entry
                                // is not ProgressiveDiscount, the line is merged into it: lines of
                                // 2 and 3 units give one entry with TotalQuantity 5, keeping the
                                // offer and SellPrice of the first line. If the first entry found
                                // is ProgressiveDiscount, the line gets a new entry instead.
                                var index = currentPromotions.FindIndex(x => x.ProductId == item.ProductId);
                                if (index >= 0 && currentPromotions[index].OfferTypeCode != (int)EnumPromotions.EnumPromotionTypes.ProgressiveDiscount)
                                {
                                    if (!counted)
                                        currentPromotions[index].TotalQuantity += item.Quantity;
                                    counted = true;

                                }
                                else
                                {
                                    currentPromotions.Add(
                                        new CartItemPromotion
                                        {
                                            ProductId = item.ProductId,
                                            MinQuantity = offer.MinQuantity,
                                            OfferTypeCode = offer.OfferTypeCode.GetValueOrDefault(),
                                            PromotionDiscount = offer.PromotionDiscount,
                                            PromotionPrice = offer.PromotionPrice,
                                            QuantityToPay = offer.QuantityToPay,
                                            QuantityToTake = offer.QuantityToTake,
                                            SellPrice = item.SellValue,
                                            TotalQuantity = item.Quantity,
                                            Name = promotion.Name,
                                            ProductName = offer.ProductName
                                        });
                                    counted = true;
                                }
                            }
                        }
                    }
                }
            }

            return Task.FromResult(currentPromotions);
        }

        /// <summary>
        /// The list is walked with foreach, so iteration cannot go on after Remove. Each removal
        /// instead returns a new call on the shortened list, which recomputes every discount from
        /// zero and discards the sum gathered so far. The caller's list is the one that gets
        /// trimmed, and the result is a completed task.
        /// </summary>
        public Task<double> CalculatePromotions(ref List<CartItemPromotion> currentPromotions)
        {
            double discount = 0;
            if (currentPromotions.Count > 0)
            {
                foreach (var promotion in currentPromotions)
                {
                    switch (promotion.OfferTypeCode)
                    {
                        case (int)EnumPromotions.EnumPromotionTypes.FixedPrice:
                            // Example: SellPrice 10, PromotionPrice 8 and 3 units give 6.00.
                            // Math.Abs also counts a promotion price above the sell price as a
                            // positive discount. If either price is null, the difference becomes
                            // 0.
                            if (promotion.TotalQuantity >= promotion.MinQuantity)
                            {
                                promotion.TotalDiscount = Math.Abs(Math.Round((promotion.SellPrice - promotion.PromotionPrice).GetValueOrDefault() * promotion.TotalQuantity, 2, MidpointRounding.ToEven));
                                discount += promotion.TotalDiscount;
                                break;
                            }
                            else if (promotion.TotalDiscount <= 0)
                            {
                                currentPromotions.Remove(promotion);
                                return CalculatePromotions(ref currentPromotions);
                            }
                            break;
                        case (int)EnumPromotions.EnumPromotionTypes.TakeAndPay:
                            if (promotion.TotalQuantity >= promotion.QuantityToTake)
                            {
                                // Example: take 3, pay 2, 7 units at 5 each. The number of
                                // complete groups is trunc(7/3) = 2, with 1 free unit per group,
                                // so the discount is 5 × 1 × 2 = 10.00.
                                double total = Convert.ToDouble(promotion.QuantityToTake);
                                double newQuantity = Math.Truncate(promotion.TotalQuantity / total);
                                double? finalQuantity = promotion.QuantityToTake - promotion.QuantityToPay;
                                promotion.TotalDiscount = Math.Abs(Math.Round((promotion.SellPrice * (finalQuantity * newQuantity)).GetValueOrDefault(), 2, MidpointRounding.ToEven));
                                discount += promotion.TotalDiscount;

                                // A zero result, for instance when QuantityToTake equals
                                // QuantityToPay, removes the entry. The amount just added to
                                // discount is lost because the restarted call sums afresh.
                                if (promotion.TotalDiscount <= 0)
                                {
                                    currentPromotions.Remove(promotion);
                                    return CalculatePromotions(ref currentPromotions);
                                }
                                break;
                            }
                            else if (promotion.TotalDiscount <= 0)
                            {
                                currentPromotions.Remove(promotion);
                                return CalculatePromotions(ref currentPromotions);
                            }
                            break;
                        // Any other code, ProgressiveDiscount included, is priced as the price
                        // difference times the quantity. There is no minimum-quantity check and
                        // the entry is never removed.
                        default:
                            promotion.TotalDiscount = Math.Abs(Math.Round((promotion.SellPrice - promotion.PromotionPrice).GetValueOrDefault() * promotion.TotalQuantity, 2, MidpointRounding.ToEven));
                            discount += promotion.TotalDiscount;
                            break;
                    }
                }
            }

            return Task.FromResult(discount);
        }

        /// <summary>
        /// The cache key is "promotions" plus the company id in the UserAccount cache. iOS fetches
        /// with Background priority and other platforms with UserInitiated. The predicate refetches
        /// whenever the cached copy is older than one second, so nearly every call reaches the
        /// fetch. GetAndFetchLatest emits the cached value, if present, and then the fetched one.
        /// </summary>
        public async Task<IEnumerable<PromotionModel>> GetPromotions(int companyId, IObserver<IEnumerable<PromotionModel>> observer)
        {
            var result = BlobCache.UserAccount.GetAndFetchLatest("promotions" + companyId, async () => await GetRemotePromotionsAsync(Device.RuntimePlatform == Device.iOS ? Priority.Background : Priority.UserInitiated, companyId),
                offset => DateTimeOffset.Now.Subtract(offset) > new TimeSpan(0, 0, 0, 1));

            // With an observer, each emission is delivered to it and the method returns null at
            // once. Without one, it awaits the last emitted value, which is the fetched list when
            // a fetch happens, and falls back to the first value when that is null.
            if (observer != null)
                result.Subscribe(observer);
            else
                return await result.LastOrDefaultAsync() ?? await result.FirstOrDefaultAsync();

            return default;
        }

        /// <summary>
        /// The priority only chooses which API client issues the request.
        /// </summary>
        public async Task<IEnumerable<PromotionModel>> GetRemotePromotionsAsync(Priority priority, int companyId)
        {
            IEnumerable<PromotionModel> promotions = null;
            try
            {
                // Reads the cached copy first so it can be returned when offline or when the
                // request fails. The key check avoids calling GetObject for an absent key, which
                // Akavache reports as an error.
                var cacheKeys = await Akavache.BlobCache.UserAccount.GetAllKeys().FirstOrDefaultAsync();
                if (cacheKeys != null) { 
                    var cacheProducts = "promotions" + companyId;
                    if (cacheKeys.Contains(cacheProducts))
                    {
                        promotions = await Akavache.BlobCache.UserAccount.GetObject<List<PromotionModel>>(cacheProducts).FirstOrDefaultAsync();
                    }
                }

                Func<Task<IEnumerable<PromotionModel>>> getPromotionsTask;
                switch (priority)
                {
                    case Priority.Background:
                        // The request is chosen here and started by the retry policy, which
                        // issues a new request on each attempt.
                        getPromotionsTask = () => _apiService.Background.GetPromotions(companyId);
                        break;
                    case Priority.UserInitiated:
                        getPromotionsTask = () => _apiService.UserInitiated.GetPromotions(companyId);
                        break;
                    case Priority.Speculative:
                        getPromotionsTask = () => _apiService.Speculative.GetPromotions(companyId);
                        break;
                    default:
                        getPromotionsTask = () => _apiService.UserInitiated.GetPromotions(companyId);
                        break;
                }

                // When offline, this returns the cached list, or null when none exists, without
                // publishing the closing message.
                if (!await _connectivityService.IsConnected())
                    return promotions;

                // Only WebException is retried, up to 5 times after the first attempt, waiting 2,
                // 4, 8, 16 and 32 seconds, because the retry count starts at 1. Any other
                // exception goes straight to the catch block.
                var policy = Policy
                    .Handle<System.Net.WebException>()
                    .WaitAndRetryAsync(5, retry => TimeSpan.FromSeconds(Math.Pow(2, retry)));

                var conversations = await policy.ExecuteAsync(async () => await getPromotionsTask());
                // Select is deferred, so promotions is a lazy projection and each enumeration
                // builds new model instances. Offers stays null when the response has none.
                promotions = conversations.Select(n =>
                    new PromotionModel
                    {
                        Id = n.Id,
                        Name = n.Name,
                        Offers = n.Offers?.Select(o => new PromotionOfferModel
                        {
                            Id = o.Id,
                            MinQuantity = o.MinQuantity,
                            OfferTypeCode = o.OfferTypeCode,
                            ProductId = o.ProductId,
                            ProductName = o.ProductName,
                            PromotionMargin = o.PromotionMargin,
                            ProductPriceSell = o.ProductPriceSell,
                            PromotionDiscount = o.PromotionDiscount,
                            PromotionPrice = o.PromotionPrice,
                            QuantityToPay = o.QuantityToPay,
                            QuantityToTake = o.QuantityToTake
                        }),
                        StartDate = n.StartDate,
                        EndDate = n.EndDate,
                        Weekdays = n.Weekdays.Select(w => new PromotionWeekdayModel
                        {
                            Id = w.Id,
                            EndTime = w.EndTime,
                            StartTime = w.StartTime,
                            WeekdayNumber = w.WeekdayNumber
                        }),
                    });

                // Tells listeners that loading of the Promotions entity has ended. The catch block
                // sends the same message so the signal goes out on failure as well.
                _messenger.Publish(new LoadingMessage(this)
                {
                    Entity = Entity.Promotions,
                    MessageType = MessageType.Closing
                });

                return promotions;
            }
            catch
            {
                _messenger.Publish(new LoadingMessage(this)
                {
                    Entity = Entity.Promotions,
                    MessageType = MessageType.Closing
                });
                // On any error the promotions read from the cache above are returned, so the
                // cache keeps them.
                return promotions ?? new List<PromotionModel>();
            }
        }
    }
}
