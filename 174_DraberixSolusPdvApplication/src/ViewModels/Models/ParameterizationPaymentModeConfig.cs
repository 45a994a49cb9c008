/*
 * Holds the payment-terminal settings for one named payment mode. PosModel carries fields with the
 * same four names behind a PaymentMode or Cloud prefix.
 */
using System;

namespace Draberix.Solus.Pdv.Application.ViewModels.Models
{
    public class ParameterizationPaymentModeConfig
    {
        public Guid Id { get; set; }
        public string PaymentModeName { get; set; }
        public string IpAddress { get; set; }
        public string Identifier { get; set; }
        public string CloudPaymentTerminalId { get; set; }
        public string EstablishmentId { get; set; }
    }
}
