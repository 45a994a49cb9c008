/*
 * Holds a request to start a cloud payment on a terminal. It names the establishment, point of
 * sale, terminal, company and operator, the amount and installment terms, and the payment form.
 */
using System;

namespace Draberix.Solus.Pdv.Application.ViewModels.Models
{
    public class PaymentTransactionCloudRequestModel
    {
        public string EstablishmentId { get; set; }
        public Guid PointOfSaleId { get; set; }
        public string PosCode { get; set; }
        public string TerminalId { get; set; }
        public double Value { get; set; }
        public int InstallmentsAmount { get; set; }
        public bool WithInterest { get; set; }
        /// <summary>
        /// The transaction type is sent as a bare int, with no enum here to name its values.
        /// </summary>
        public int PaymentTransactionType { get; set; }
        public string Title { get; set; }
        public int CompanyId { get; set; }
        public Guid OperatorId { get; set; }
        public Guid PaymentFormId { get; set; }
        public string PaymentFormName { get; set; }
        public string PointOfSaleVersion { get; set; }
    }
}
