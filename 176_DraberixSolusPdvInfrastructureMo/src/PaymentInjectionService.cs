/*
 * Chooses the TEF type and builds the TEF base service from a payment configuration. The type
 * lookup upper-cases its input, so a null string throws, and it yields SoftwareExpress.
 */
using Draberix.Payment.Application.Enums;
using Draberix.Payment.Application.Models;
using Draberix.Payment.Application.Services;
using Draberix.Solus.Pdv.Application.Services;

namespace Draberix.Solus.Pdv.Infrastructure.Mobile.Services
{
    public class PaymentInjectionService : IPaymentInjectionService
    {
        private PaymentConfiguration _paymentConfiguration;
        public TefType ChoosePaymentTefType(string paymentTefType)
        {
            return paymentTefType.ToUpper() == "SOFTWAREEXPRESS" ? TefType.SoftwareExpress : TefType.SoftwareExpress;
        }
        public IPaymentTefBaseService ConfigurePaymentsTefInjection(PaymentConfiguration paymentConfiguration)
        {
            // The configuration field is replaced on every call, and each call returns a new
            // service instance.
            _paymentConfiguration = paymentConfiguration;
            return new PaymentTefBaseService(_paymentConfiguration, new PaymentTefInjectionService());
        }
    }
}
