/*
 * Calls a payment service over HTTP and fetches an NSU code from the cloud API. The two local
 * calls build a GET URL from the given address and block while they wait, then wrap the result in
 * a completed task. The confirm and receive calls POST JSON with key and establishment headers and
 * await the response. All four return null on a non-200 status or on any exception, and log the
 * stack trace when an exception occurs. The NSU lookup reads the value cached under
 * "semPararNsuCloud" in the user-account blob cache and refreshes it through
 * GetRemoteNonStopNsuAsync, which falls back to the stored value when offline.
 */
using Draberix.Solus.Pdv.Application.Services;
using Draberix.Solus.Pdv.Application.ViewModels.Models;
using Polly;
using System;
using RestSharp;
using Newtonsoft.Json;
using System.Threading.Tasks;
using System.Net;
using Draberix.Solus.Pdv.Core.Helpers;
using System.Reactive.Linq;
using System.Linq;
using Akavache;
using Fusillade;

namespace Draberix.Solus.Pdv.Infrastructure.Mobile.Services
{
    public class NonStopPaymentService : INonStopPaymentService
    {
        /// <summary>
        /// Supplies the API clients for each priority (Background, UserInitiated, Speculative);
        /// only the NSU fetch uses it.
        /// </summary>
        private readonly IApiService _apiService;
        private readonly IConnectivityService _connectivityService;
        private readonly IStringHelper _stringHelper;
        private readonly ILogService _logService;

        public NonStopPaymentService(IApiService apiService, IConnectivityService connectivityService, IStringHelper stringHelper, ILogService logService)
        {
            _apiService = apiService;
            _connectivityService = connectivityService;
            _stringHelper = stringHelper;
            _logService = logService;
        }  

        public Task<NonStopPrePaymentResponseModel> AuthorizeLocalPayment(string apiAddress, string posCode, string value)
        {
            try
            {
                // Commas and dots are stripped from the value, so "12,50" becomes "1250" and
                // "1.234,56" becomes "123456"; the amount is sent with no separators. The client
                // and the request both time out after 8000 ms.
                var client = new RestClient(apiAddress + $"/api/passage/autoriza?pdvId={posCode}&valor={value.Replace(",", "").Replace(".", "")}")
                {
                    Timeout = 8000,
                    ReadWriteTimeout = 8000,
                };

                var request = new RestRequest(Method.GET)
                {
                    ReadWriteTimeout = 8000,
                    Timeout = 8000,
                };

                // client.Get is synchronous, so the calling thread blocks for up to the timeout
                // even though the method returns a Task. The body is read again from Content
                // below.
                var response = client.Get<NonStopPrePaymentResponseModel>(request);

                // This returns a completed task holding null, which callers treat as no answer.
                if (response.StatusCode != HttpStatusCode.OK)
                    return Task.FromResult<NonStopPrePaymentResponseModel>(null);

                // A 200 response with an empty body deserializes to null, which the caller cannot
                // tell apart from the failure paths.
                var result = JsonConvert.DeserializeObject<NonStopPrePaymentResponseModel>(response.Content);

                return Task.FromResult(result);
            }
            catch (Exception ex)
            {
                // Only the stack trace is logged, not the message, and the caller gets null as it
                // does for a non-200 status.
                _logService.LogException(ex.StackTrace, nameof(this.AuthorizeLocalPayment));
                return Task.FromResult<NonStopPrePaymentResponseModel>(null);
            }
        }

        public async Task<NonStopConfirmPaymentResponseModel>  ConfirmPayment(string apiAddress, string apiKey, string nonStopCompanyCode, string transactionId)
        {
            try
            {
                // "/confirma" is appended to the address, and the transaction ID goes in the JSON
                // body rather than the URL.
                var client = new RestClient(apiAddress + "/confirma") { Timeout = 8000, ReadWriteTimeout = 8000 };

                var request = new RestRequest()
                {
                    Method = Method.POST,
                    ReadWriteTimeout = 8000,
                    Timeout = 8000,
                };

                // The API key and the establishment code go as headers on each POST;
                // ReceivePayment sends the same pair.
                request.AddHeader("x-api-key", apiKey);
                request.AddHeader("codigoEstabelecimento", nonStopCompanyCode);
                request.AddJsonBody(new NonStopConfirmTransactionModel
                {
                    transactionID = transactionId
                });
                // RestSharp's ExecuteAsync usually reports transport failures in the response
                // instead of throwing, so a network error tends to arrive as a non-OK status and
                // returns null here.
                var response = await client.ExecuteAsync(request);

                if (response.StatusCode != HttpStatusCode.OK)
                    return null;

                var result = JsonConvert.DeserializeObject<NonStopConfirmPaymentResponseModel>(response.Content);

                return result;
            }
            catch (Exception ex)
            {
                _logService.LogException(ex.StackTrace, nameof(this.ConfirmPayment));
                return null;
            }
        }

        /// <summary>
        /// Joins the two parts with no separator: company code "123" and cloud NSU "456" give
        /// "123456". A null part acts as an empty string.
        /// </summary>
        public string GenerateNsuCode(string nonStopCompanyCode, string nonStopCloudNsu)
        {
            return nonStopCompanyCode + nonStopCloudNsu;
        }

        public async Task<string> GetNonStopNsuCloud(int companySimplifiedId, Guid pointOfSaleId)
        {
            // GetAndFetchLatest emits the cached value first if there is one. It also fetches when
            // the entry is older than one minute or missing, emits the fetched value and stores it
            // under the same key.
            var semPararNsuCloudObservable = BlobCache.UserAccount.GetAndFetchLatest("semPararNsuCloud", () => GetRemoteNonStopNsuAsync(Priority.UserInitiated, companySimplifiedId, pointOfSaleId), offset => DateTimeOffset.Now - offset > new TimeSpan(0, 1, 0));

            // LastOrDefaultAsync waits for the whole sequence, so when a fetch runs, the newer
            // value wins over the cached one.
            var semPararNsuCloud = await semPararNsuCloudObservable.LastOrDefaultAsync();

            // This runs only when the last emission was null. It subscribes to the observable
            // again and takes its first emission instead.
            if (semPararNsuCloud == null)
                semPararNsuCloud = await semPararNsuCloudObservable.FirstOrDefaultAsync();

            return semPararNsuCloud;
        }

        public async Task<string> GetRemoteNonStopNsuAsync(Priority priority, int companyId, Guid pointOfSaleId)
        {
            Func<Task<string>> getNonStopNsuTask;
            string semPararNsuCloudKey = "";

            // Keys are listed first so GetObject is called only when the entry exists, because
            // Akavache's GetObject faults on a missing key. With no entry, the offline fallback
            // stays the empty string.
            var keys = await BlobCache.UserAccount.GetAllKeys().FirstOrDefaultAsync();

            if(keys != null)
                if(keys.Contains("semPararNsuCloud"))
                {
                    semPararNsuCloudKey = await BlobCache.UserAccount.GetObject<string>("semPararNsuCloud").FirstOrDefaultAsync();
                }

            // The request is chosen here but only started after the connectivity check, so no
            // call is made when the method returns the cached value.
            switch (priority)
            {
                case Priority.Background:
                    getNonStopNsuTask = () => _apiService.Background.GetSemPararNsu(companyId, pointOfSaleId);
                    break;

                case Priority.UserInitiated:
                    getNonStopNsuTask = () => _apiService.UserInitiated.GetSemPararNsu(companyId, pointOfSaleId);
                    break;

                case Priority.Speculative:
                    getNonStopNsuTask = () => _apiService.Speculative.GetSemPararNsu(companyId, pointOfSaleId);
                    break;

                default:
                    getNonStopNsuTask = () => _apiService.UserInitiated.GetSemPararNsu(companyId, pointOfSaleId);
                    break;
            }

            // Offline, the cached value is returned as stored, without the normalization and
            // trimming that fresh values get below.
            var hasInternet = await _connectivityService.IsConnected();
            if (!hasInternet)
                return semPararNsuCloudKey;

            // The policy retries up to five times on WebException, waiting 2, 4, 8, 16 and 32
            // seconds. Each attempt starts a new request.
            var semPararNsuCloud = await Policy
                .Handle<WebException>()
                .WaitAndRetryAsync(5, retry => TimeSpan.FromSeconds(Math.Pow(2, retry)))
                .ExecuteAsync(async () => await getNonStopNsuTask());

            // Fresh values have accented and special characters normalized and surrounding
            // whitespace trimmed before they are returned and cached by the caller's
            // GetAndFetchLatest.
            return _stringHelper.NormalizeAccentedAndSpecialChars(semPararNsuCloud).Trim();
        }

        /// <summary>
        /// Uses the same GET pattern as AuthorizeLocalPayment but sends no amount. Unlike the other
        /// calls here, it logs a successful result as JSON through LogOperatorPermission.
        /// </summary>
        public Task<NonStopPrePaymentResponseModel> LocalPaymentConsultation(string apiAddress, string posCode)
        {
            try
            {
                var client = new RestClient(apiAddress + $"/api/passage/consulta?pdvId={posCode}")
                {
                    Timeout = 8000,
                    ReadWriteTimeout = 8000,
                };

                var request = new RestRequest(Method.GET)
                {
                    ReadWriteTimeout = 8000,
                    Timeout = 8000,
                };

                var response = client.Get<NonStopPrePaymentResponseModel>(request);

                if (response.StatusCode != HttpStatusCode.OK)
                    return Task.FromResult<NonStopPrePaymentResponseModel>(null);

                var result = JsonConvert.DeserializeObject<NonStopPrePaymentResponseModel>(response.Content);
                _logService.LogOperatorPermission("Retorno positivo SEM PARAR", "", JsonConvert.SerializeObject(result));

                return Task.FromResult(result);
            }
            catch (Exception ex)
            {
                _logService.LogException(ex.StackTrace, nameof(this.LocalPaymentConsultation));
                return Task.FromResult<NonStopPrePaymentResponseModel>(null);
            }
        }

        /// <summary>
        /// The caller's request model is posted unchanged as the JSON body to "/recebe". The
        /// response is read into the same model that ConfirmPayment returns.
        /// </summary>
        public async  Task<NonStopConfirmPaymentResponseModel> ReceivePayment(string apiAddress, string apiKey, string nonStopCompanyCode, NonStopReceivePaymentRequestModel nonStopReceivePaymentRequestModel)
        {
            try
            {
                var client = new RestClient(apiAddress + "/recebe")
                {
                    Timeout = 8000,
                    ReadWriteTimeout = 8000
                };

                var request = new RestRequest()
                {
                    ReadWriteTimeout = 8000,
                    Timeout = 8000,
                    Method = Method.POST
                };

                request.AddHeader("x-api-key", apiKey);
                request.AddHeader("codigoEstabelecimento", nonStopCompanyCode);
                request.AddJsonBody(nonStopReceivePaymentRequestModel);

                var response = await client.ExecuteAsync(request);

                if (response.StatusCode != HttpStatusCode.OK)
                    return null; 
 
                var result = JsonConvert.DeserializeObject<NonStopConfirmPaymentResponseModel>(response.Content);

                return result;
            }
            catch (Exception ex)
            {
                _logService.LogException(ex.StackTrace, nameof(this.ReceivePayment));
                return null;
            }
        }
    }
}
