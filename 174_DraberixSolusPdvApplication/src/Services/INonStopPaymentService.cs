using System.Threading.Tasks;
using Draberix.Solus.Pdv.Application.ViewModels.Models;

namespace Draberix.Solus.Pdv.Application.Services
{
    /// <summary>
    /// Toll-tag payments: local consultation and authorization, then cloud receipt and
    /// confirmation.
    /// </summary>
    public interface INonStopPaymentService
    {
        /// <summary>
        /// Queries the local API for a pending pre-payment on this POS.
        /// </summary>
        Task<NonStopPrePaymentResponseModel> LocalPaymentConsultation(string apiAddress, string posCode);

        /// <summary>
        /// Value is passed as a string, so its format is up to the caller.
        /// </summary>
        Task<NonStopPrePaymentResponseModel> AuthorizeLocalPayment(string apiAddress, string posCode, string value);

        /// <summary>
        /// Registers the received payment with the cloud API under the Sem Parar company code.
        /// </summary>
        Task<NonStopConfirmPaymentResponseModel> ReceivePayment(string apiAddress, string apiKey,
           string semPararCompanyCode, NonStopReceivePaymentRequestModel nonStopReceivePaymentRequestModel);

        /// <summary>
        /// Confirms a payment already received, by its transaction id.
        /// </summary>
        Task<NonStopConfirmPaymentResponseModel> ConfirmPayment(string apiAddress, string apiKey, string semPararCompanyCode, string transactionId);

        /// <summary>
        /// Builds the NSU from the Sem Parar company code and the NSU taken from the cloud.
        /// </summary>
        string GenerateNsuCode(string semPararCompanyCode, string semPararCloudNsu);

        /// <summary>
        /// This method try to find new NSU in cloud. If is not possible to find, return empty.
        /// </summary>
        /// <param name="companySimplifiedId"></param>
        /// <returns></returns>
        Task<string> GetNonStopNsuCloud(int companySimplifiedId, System.Guid pointOfSaleId);
    }
}
