/*
 * Reads customer credit and customer lists from the remote API and sends credit movements. Every
 * movement is kept in the local persist repository with a SentWithSuccess flag. PostCustomerCredit
 * sends one movement, stores it with its outcome, then awaits SendCustomerCreditList, which reads
 * all stored movements through the query repository and resends those still unsent. Both paths
 * store through SaveCustomerCreditMovement, so a movement that is sent again overwrites its own
 * earlier record. Reads return null when offline or on any error.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Draberix.OrderCheck.Application.Model;
using Draberix.OrderCheck.Application.RequestModels;
using Draberix.OrderCheck.Application.Services;
using Draberix.OrderCheck.Core.Infrastructure;

namespace Draberix.OrderCheck.Infrastructure.Services
{
    public class CustomerCreditService : ICustomerCreditService
    {
        private readonly IQueryRepository<CustomerCreditModel> _queryRepository;
        private readonly IPersistRepository<CustomerCreditModel> _persistRepository;
        private readonly IApiService _apiService;
        private readonly IConnectivityService _connectivityService;

        public CustomerCreditService(IConnectivityService connectivityService,
            IApiService apiService,
            IQueryRepository<CustomerCreditModel> queryRepository,
            IPersistRepository<CustomerCreditModel> persistRepository)
        {
            _queryRepository = queryRepository;
            _persistRepository = persistRepository;
            _connectivityService = connectivityService;
            _apiService = apiService;
        }

        /// <summary>
        /// Null covers both no connection and any exception from the API call. The request carries
        /// only the card and the company.
        /// </summary>
        public async Task<CustomerCreditValueRequestModel> GetCustomer(int companyId, string cardId)
        {            
            try
            {
                if (!await _connectivityService.IsConnected())
                {
                    return null;
                }

                var customer = await _apiService.UserInitiated.GetCustomerCredit(new PosGetCustomerCreditRequest() { CardId = cardId, CompanyId = companyId });
                return customer;
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Same null contract as GetCustomer: an offline or failing call gives null, not an empty
        /// list.
        /// </summary>
        public async Task<IEnumerable<CustomerModel>> GetCustomers(int companyId)
        {
            try
            {
                if (!await _connectivityService.IsConnected())
                {
                    return null;
                }

                var customers = await _apiService.UserInitiated.GetCustomers(companyId);
                return customers;
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// If the send throws, the movement is stored as unsent and a fixed failure reply is
        /// returned instead of the exception.
        /// </summary>
        public async Task<CustomerCreditRequestModel> PostCustomerCredit(CustomerCreditModel customerCredit)
        {
            var customerCreditRequest = new CustomerCreditRequestModel();
            try
            {
                // When offline, the movement is stored as unsent so a later SendCustomerCreditList
                // can retry it, and the reply is set to a failure.
                if (!(await _connectivityService.IsConnected()))
                {
                    customerCredit.SentWithSuccess = false;
                    SaveCustomerCreditMovement(customerCredit);

                    customerCreditRequest.ErrorMessage = "Sem conexão!";
                    customerCreditRequest.Success = false;
                }

                var result = await _apiService.UserInitiated.SendCustomerCredit(new PosChangeCustomerCreditRequest()
                {
                    Credit = customerCredit.CreditValue,
                    CompanyId = customerCredit.CompanyId,
                    CardId = customerCredit.CardId
                });
                // Any reply that returns without throwing marks the movement sent, whatever its
                // text. SendCustomerCreditList also requires a null, empty or two-quote reply.
                customerCredit.SentWithSuccess = true;
                SaveCustomerCreditMovement(customerCredit);

                customerCreditRequest.ErrorMessage = result;
                // Success needs the reply to be exactly two double-quote characters, i.e. an empty
                // JSON string. The raw reply is kept as ErrorMessage either way, so on success
                // ErrorMessage holds those two quotes.
                customerCreditRequest.Success = result == "\"\"";

                // Started after this movement has been stored as sent. The Where in
                // SendCustomerCreditList skips records marked sent.
                var taskCreditList = SendCustomerCreditList();
                // Waits for the retry of all stored unsent movements before returning. An
                // exception there leaves those movements for the next call; this movement was
                // sent and stays marked sent.
                try
                {
                    await taskCreditList.ConfigureAwait(false);
                }
                catch (Exception)
                {
                }
            }
            catch (Exception)
            {
                // Reached when the send itself throws, since retry errors are caught above. The
                // movement is stored as unsent for a later retry.
                customerCredit.SentWithSuccess = false;
                SaveCustomerCreditMovement(customerCredit);

                return new CustomerCreditRequestModel()
                {
                    ErrorMessage = "Erro ao enviar movimentação de crédito!",
                    Success = false
                };
            }

            return customerCreditRequest;
        }

        /// <summary>
        /// The key comes from the movement's Id: Id 42 gives CustomerCredit42. Saving the same
        /// movement again replaces its earlier record instead of adding one, and the key is also
        /// written back onto the model.
        /// </summary>
        public void SaveCustomerCreditMovement(CustomerCreditModel customerCredit)
        {
            var key = $"CustomerCredit{customerCredit.Id}";

            customerCredit.Key = key;
            _persistRepository.Save(customerCredit, key);
        }

        /// <summary>
        /// Resends stored movements not yet marked sent, one at a time. A movement is marked sent
        /// only on a null, empty or two-quote reply; the others stay for the next call. An exception stops the
        /// loop and propagates.
        /// </summary>
        public async Task SendCustomerCreditList()
        {
            var customerCredits = GetCustomerCreditList();
            var customerCreditList = new List<CustomerCreditModel>();

            // When the query repository gives no queryable, customerCredits is null, the list
            // stays empty and nothing is sent.
            if (customerCredits != null)
                customerCreditList = customerCredits.Where(n => n.SentWithSuccess == false).ToList();

            if (customerCreditList.Count > 0)
            {
                foreach (var customerCredit in customerCreditList)
                {
                    var result = await _apiService.UserInitiated.SendCustomerCredit(new PosChangeCustomerCreditRequest()
                    {
                        Credit = customerCredit.CreditValue,
                        CompanyId = customerCredit.CompanyId,
                        CardId = customerCredit.CardId
                    });

                    if (string.IsNullOrEmpty(result) || result == "\"\"")
                    {
                        customerCredit.SentWithSuccess = true;
                        SaveCustomerCreditMovement(customerCredit);
                    }
                }
            }
        }

        /// <summary>
        /// Returns every stored movement, sent or not, or null when the repository's queryable is
        /// null.
        /// </summary>
        public IEnumerable<CustomerCreditModel> GetCustomerCreditList()
        {
            var customerCreditQuery = _queryRepository.Queryable();
            return customerCreditQuery?.AsEnumerable();
        }
    }
}
