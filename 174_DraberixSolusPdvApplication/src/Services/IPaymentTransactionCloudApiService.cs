using Draberix.Solus.Pdv.Application.ViewModels.Models;
using System.Threading.Tasks;

namespace Draberix.Solus.Pdv.Application.Services
{
    /// <summary>
    /// Cloud payment transactions: pre-transaction, then cancellation.
    /// </summary>
    public interface IPaymentTransactionCloudApiService
    {
        /// <summary>
        /// Creates the pre-transaction for the bound POS.
        /// </summary>
        Task<PaymentTransactionCloudApiResult> PreTransaction(string posBindedId, PaymentTransactionCloudRequestModel paymentTransactionCloudApiRequest, string urlApi);

        /// <summary>
        /// Cancels a pre-transaction that has not been paid; CancelTransaction below is for a paid
        /// one.
        /// </summary>
        Task<bool> CancelPreTransaction(string posBindedId, string paymentTransactionId, string urlApi, string companyId);
        /// <summary>
        /// Method to cancelar a transação paga.
        /// </summary>
        /// <param name="posBindedId">Id do PDV.</param>
        /// <param name="paymentTransactionId">Id da transação.</param>
        /// <param name="urlApi">Url da API.</param>
        /// <param name="companyId">Id da empresa.</param>
        /// <returns>Success de cancelamento.</returns>
        Task<bool> CancelTransaction(string posBindedId, string paymentTransactionId, string urlApi, string companyId);
    }
}
