/*
 * Holds a reply from the cloud payment API: error text plus the establishment and transaction ids.
 */
using Newtonsoft.Json;

namespace Draberix.Solus.Pdv.Application.ViewModels.Models
{
    public class PaymentTransactionCloudApiResult
    {
        public string Errors { get; set; }
        public PaymentResult Result { get; set; }
    }

    public class PaymentResult
    {
        /// <summary>
        /// The JsonProperty names fix camelCase keys when Json.NET writes these two fields; Errors
        /// and Result have no attribute and are written with their C# names.
        /// </summary>
        [JsonProperty("establishmentId")]
        public string EstablishmentId { get; set; }

        [JsonProperty("paymentTransactionId")]
        public string PaymentTransactionId { get; set; }
    }
}
