/*
 * Calls a cloud payment-transaction REST API through RestSharp to register a pre-transaction and
 * to cancel transactions. Each method builds a new RestClient from the given base URL and
 * identifies the device through a Device HTTP header carrying posLinkedId. It then reduces the
 * HTTP response to a flag or a deserialized result, and no state is shared between calls.
 */
using Draberix.Solus.Pdv.Application.Services;
using Draberix.Solus.Pdv.Application.ViewModels.Models;
using Newtonsoft.Json;
using RestSharp;
using System.Net;
using System.Threading.Tasks;

namespace Draberix.Solus.Pdv.Infrastructure.Mobile.Services
{
    public class PaymentCloudApiService : IPaymentTransactionCloudApiService
    {
        /// <summary>
        /// The transaction id goes into the URL path, and both 200 OK and 204 No Content count as a
        /// successful cancellation; any other status yields false.
        /// </summary>
        public async Task<bool> CancelPreTransaction(string posLinkedId, string paymentTransactionId, string urlApi, string companyId)
        {
            var client = new RestClient(urlApi);
            var postRequest = new RestRequest($"api/PaymentTransaction/{companyId}/Cancel/{paymentTransactionId}", Method.DELETE);
            postRequest.AddParameter("Device", posLinkedId, ParameterType.HttpHeader);
            var response = await client.ExecuteAsync(postRequest);
            return response.StatusCode == HttpStatusCode.OK || response.StatusCode == HttpStatusCode.NoContent;
        }
        /// <summary>
        /// Here the id is sent as a request parameter instead, and the returned flag is true only
        /// when the status is 200.
        /// </summary>
        public async Task<bool> CancelTransaction(string posLinkedId, string paymentTransactionId, string urlApi, string companyId)
        {
            var client = new RestClient(urlApi);
            var postRequest = new RestRequest($"api/PaymentTransaction/{companyId}/Cancel", Method.DELETE);
            postRequest.AddParameter("Device", posLinkedId, ParameterType.HttpHeader);
            postRequest.AddParameter("paymentTransactionId", paymentTransactionId);
            var response = await client.ExecuteAsync(postRequest);
            return response.StatusCode == HttpStatusCode.OK;
        }
        /// <summary>
        /// The request model is serialized as the JSON body. The response content is deserialized
        /// into PaymentTransactionCloudApiResult only on 200 OK; every other status returns null,
        /// so callers must check for null.
        /// </summary>
        public async Task<PaymentTransactionCloudApiResult> PreTransaction(string posLinkedId, PaymentTransactionCloudRequestModel paymentTransactionCloudRequest, string urlApi)
        {
            var client = new RestClient(urlApi);
            var postRequest = new RestRequest("api/PaymentTransaction", Method.POST);
            postRequest.AddParameter("Device", posLinkedId, ParameterType.HttpHeader);
            postRequest.AddJsonBody(paymentTransactionCloudRequest);
            var response = await client.ExecuteAsync(postRequest);
            return response.StatusCode == HttpStatusCode.OK 
                ? JsonConvert.DeserializeObject<PaymentTransactionCloudApiResult>(response.Content) 
                : null;
        }
    }
}
