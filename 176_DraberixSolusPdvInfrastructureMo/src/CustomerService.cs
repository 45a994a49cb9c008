/*
 * Keeps the point-of-sale customer list in Akavache's user-account cache under "customers" and
 * refreshes it from the remote API through IApiService's Fusillade priority clients.
 * GetRemoteCustomersAsync loads the cached list first and returns it when offline or when a
 * request step throws. Credits travel encrypted and are decrypted with the customer's id into
 * pt-BR number text, which CheckCustomerCredit parses back. Incremental updates use a per-company
 * last-id key: CheckLastIdUpdate reads it, GetCustomerByCompanyId keeps newer customers,
 * SaveCustomers merges them and SaveLastIdUpdate records the new mark.
 */
using Akavache;
using Fusillade;
using Draberix.Solus.Pdv.Application.Services;
using Draberix.Solus.Pdv.Application.ViewModels.Models;
using Draberix.Solus.Pdv.Application.ViewModels.Models.OrderCheckModels;
using Draberix.Solus.Pdv.Core.Validators;
using Polly;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Net;
using System.Reactive.Linq;
using System.Threading.Tasks;
using static Draberix.Solus.Pdv.Application.ViewModels.Models.CustomerModel;

namespace Draberix.Solus.Pdv.Infrastructure.Mobile.Services
{
    public class CustomerService : ICustomerService
    {
        private readonly IApiService _apiService;
        private readonly IConnectivityService _connectivityService;
        /// <summary>
        /// Decrypts credits and encrypts card ids and credits; the customer id string is the second
        /// argument wherever a credit is handled.
        /// </summary>
        private readonly IEncryptionValidator _encryptionValidation;

        public CustomerService(
            IApiService apiService,
            IConnectivityService connectivityService,
            IEncryptionValidator encryptionValidation)
        {
            _apiService = apiService;
            _connectivityService = connectivityService;
            _encryptionValidation = encryptionValidation;
        }

        public async Task<IEnumerable<CustomerModel>> GetCustomers(int companyId)
        {
            var cache = BlobCache.UserAccount;
            // The fetch predicate refetches once the cached entry is more than one second old.
            // GetAndFetchLatest emits the cached list, then the fetched one, and stores the
            // fetched result under "customers".
            var customersObservable = cache.GetAndFetchLatest("customers", () => GetRemoteCustomersAsync(Priority.UserInitiated, companyId), offset => DateTimeOffset.Now - offset > TimeSpan.FromSeconds(1));
            var returnList = await customersObservable.LastOrDefaultAsync();
            // When the last emission is null, the observable is subscribed again and its first
            // item is taken.
            if (returnList == null)
                returnList = await customersObservable.FirstOrDefaultAsync();

            return returnList;
        }

        public async Task<CustomerModel> GetCustomerCredit(int companyId, string cardId)
        {
            var customerResponse = await _apiService.UserInitiated.GetCustomerCredit(new PosGetCustomerCreditRequest
            {
                CompanyId = companyId,
                CardId = cardId
            });

            var retorno = new CustomerModel();

            // With no response, the model keeps its defaults: no id and no credit.
            if (customerResponse != null)
            {
                retorno.Id = customerResponse.Id;
                retorno.Credit = _encryptionValidation.DecryptString(customerResponse.Credit, customerResponse.Id.ToString());
            }

            return retorno;
        }

        public async Task<bool> PostCustomerCredit(int companyId, string cardId, string creditValue, Guid customerId)
        {
            string response = await _apiService.UserInitiated.SendCustomerCredit(new PosChangeCustomerCreditRequest
            {
                CompanyId = companyId,
                CardId = _encryptionValidation.EncryptString(cardId),
                Credit = _encryptionValidation.EncryptString(creditValue, customerId.ToString())
            });

            // An empty or null response body counts as success; any other text returns false.
            return String.IsNullOrEmpty(response);
        }

        public async Task<IEnumerable<CustomerModel>> GetRemoteCustomersAsync(Priority priority, int companyId)
        {
            IEnumerable<CustomerModel> customers = null;
            var cache = BlobCache.UserAccount;
            // The key list is read before the try, so a cache failure here is not caught below.
            var getKeys = await cache.GetAllKeys().FirstOrDefaultAsync();

            try
            {
                // The cached list is loaded first so it can be returned offline or from the catch.
                if (getKeys != null && getKeys.Contains("customers"))
                    customers = await cache.GetObject<List<CustomerModel>>("customers").FirstOrDefaultAsync();

                Func<Task<IEnumerable<CustomerModel>>> getCustomerTask;
                switch (priority)
                {
                    case Priority.Background:
                        getCustomerTask = () => _apiService.Background.GetCustomers(companyId);
                        break;
                    case Priority.UserInitiated:
                        getCustomerTask = () => _apiService.UserInitiated.GetCustomers(companyId);
                        break;
                    case Priority.Speculative:
                        getCustomerTask = () => _apiService.Speculative.GetCustomers(companyId);
                        break;
                    // Any other priority value falls back to the user-initiated client.
                    default:
                        getCustomerTask = () => _apiService.UserInitiated.GetCustomers(companyId);
                        break;
                }

                bool isConnetedInternet = await _connectivityService.IsConnected();
                if (!isConnetedInternet)
                    return customers;

                // Up to 5 retries on WebException, waiting 2, 4, 8, 16 and 32 seconds. Each attempt
                // issues a new request.
                var customerResult = await Policy
                    .Handle<WebException>()
                    .WaitAndRetryAsync(5, retry =>
                    TimeSpan.FromSeconds(Math.Pow(2, retry))).ExecuteAsync(getCustomerTask);

                // Select is deferred: decryption and formatting run when the caller enumerates the
                // result, not here. A credit that decrypts to "1234.5" is parsed with the
                // invariant culture and formatted as "1.234,50". An empty credit becomes "", and
                // null Cards stays null.
                customers = customerResult?.Select(n => new CustomerModel
                {
                    Name = n.Name,
                    Document = n.Document,
                    Credit = !string.IsNullOrEmpty(n.Credit) ? double.Parse(_encryptionValidation.DecryptString(n.Credit, n.Id?.ToString()), CultureInfo.InvariantCulture).ToString("N", new CultureInfo("pt-BR")) : "",
                    Id = n.Id,
                    Cards = n.Cards?.Select(c => new CustomerCard
                    {
                        CompanyId = c.CompanyId,
                        AddedOn = c.AddedOn,
                        CardId = c.CardId,
                        Id = c.Id,
                        OrderCheckNumber = c.OrderCheckNumber
                    }).ToList()
                });

                return customers;
            }
            catch
            {
                return customers;
            }
        }

        /// <summary>
        /// For example, a credit of "1.234,50" reads as 1234.5, so a value of 1234.5 returns true
        /// and 1234.51 returns false.
        /// </summary>
        public bool CheckCustomerCredit(double value, CustomerModel customer)
        {
            // Parsed with pt-BR, matching the text from GetRemoteCustomersAsync; an empty credit
            // counts as zero.
            var customerValue = string.IsNullOrEmpty(customer.Credit) ? 0 : Convert.ToDouble(customer.Credit, new CultureInfo("pt-BR"));
            // A credit equal to the value covers it.
            return customerValue >= value;
        }

        /// <summary>
        /// Customer owning the card, from the local customers; it is kept in the cache under cacheKey.
        /// </summary>
        public async Task<CustomerModel> GetCustomer(string cardId, string bindedPosId, Guid companyId, string cacheKey)
        {
            var customers = await GetLocalCustomers();
            // The first customer holding a card whose CardId equals cardId exactly; customers
            // without cards are skipped.
            var customer = customers?.FirstOrDefault(n => n.Cards?.Any(c => c.CardId == cardId) == true);
            if (customer != null)
                await BlobCache.UserAccount.InsertObject(cacheKey, customer);
            return customer;
        }

        public async Task<IEnumerable<CustomerModel>> GetLocalCustomers()
        {
            var cache = BlobCache.UserAccount;
            var keys = await cache.GetAllKeys().FirstOrDefaultAsync();
            // The key is checked first because Akavache's GetObject fails for a missing key; with
            // no cached list an empty list is returned.
            if (keys == null || !keys.Contains("customers"))
                return new List<CustomerModel>();
            return await cache.GetObject<List<CustomerModel>>("customers").FirstOrDefaultAsync();
        }

        /// <summary>
        /// The last customer id stored by the previous update, as a one-element list (empty before the first update).
        /// </summary>
        public async Task<IEnumerable<CustomerModel>> CheckLastIdUpdate(Guid companyId)
        {
            var cache = BlobCache.UserAccount;
            // One key per company, the same one SaveLastIdUpdate writes.
            var key = $"customers.lastId.{companyId}";
            var keys = await cache.GetAllKeys().FirstOrDefaultAsync();
            if (keys == null || !keys.Contains(key))
                return new List<CustomerModel>();
            // If a null id was stored, the list still holds one model, with a null Id.
            return new List<CustomerModel> { new CustomerModel { Id = await cache.GetObject<Guid?>(key).FirstOrDefaultAsync() } };
        }

        /// <summary>
        /// An update runs only while online.
        /// </summary>
        public Task<bool> VerifyUpdate(CustomerModel lastUpdate) => _connectivityService.IsConnected();

        /// <summary>
        /// Customers of the company newer than the last stored id (the API lists the newest first).
        /// </summary>
        public async Task<IEnumerable<CustomerModel>> GetCustomerByCompanyId(Guid companyId, int simplifiedId, Guid? lastId)
        {
            var customers = await GetRemoteCustomersAsync(Priority.UserInitiated, simplifiedId);
            // The API result is cut at the first customer whose id equals lastId. For example, ids
            // [C, B, A] with lastId B give [C]; if lastId is absent, every customer is kept.
            return lastId == null ? customers : customers?.TakeWhile(n => n.Id != lastId).ToList();
        }

        /// <summary>
        /// Merges the customers into the local list by id.
        /// </summary>
        public async Task SaveCustomers(IEnumerable<CustomerModel> customers)
        {
            if (customers == null)
                return;
            var local = (await GetLocalCustomers())?.ToList() ?? new List<CustomerModel>();
            foreach (var customer in customers)
            {
                // Only entries with a matching non-null id are replaced, and the incoming customer
                // is appended at the end. Customers without an id are added each time.
                local.RemoveAll(n => n.Id != null && n.Id == customer.Id);
                local.Add(customer);
            }
            // The merged list overwrites the whole "customers" entry.
            await BlobCache.UserAccount.InsertObject("customers", local);
        }

        public async Task SaveLastIdUpdate(Guid companyId, Guid? lastId)
        {
            // A null lastId is stored too, and CheckLastIdUpdate then reports a one-element list
            // with a null Id.
            await BlobCache.UserAccount.InsertObject($"customers.lastId.{companyId}", lastId);
        }

        public async Task PostLinkOrderCheck(int companyId, string cardId, int OrderCheckCode)
        {
            // Unlike the credit call, the card id is sent as given, and the call's result is
            // discarded.
            await _apiService.UserInitiated.SendLinkOrderCheck(new PosLinkOrderCheckRequest
            {
                CompanyId = companyId,
                CardId = cardId,
                OrderCheckCode = OrderCheckCode
            });
        }
    }
}
