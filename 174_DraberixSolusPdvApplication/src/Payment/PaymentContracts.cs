// The payment (TEF) library of the mobile POS is not in this code base: its contracts, with the members 174/176 call.
using System;

namespace Draberix.Payment.Application.Enums
{
    /// <summary>
    /// Values are numbered from 0 in declaration order, so an unset PaymentType is Other.
    /// </summary>
    public enum PaymentType
    {
        Other,
        DebitCard,
        CreditCard,
        QrCodeTransfer
    }

    public enum TefType
    {
        SoftwareExpress
    }
}

namespace Draberix.Payment.Application.Models
{
    /// <summary>Return codes of the TEF service: 1 is success, 0 an error, negative values a cancellation.</summary>
    public static class ReturnCode
    {
        /// <summary>
        /// Only 0 and 1 have names, so a check against Success alone treats both errors and
        /// negative codes as failure.
        /// </summary>
        public const int Error = 0;
        public const int Success = 1;
    }

    public class ReturnMessage
    {
        public int Code { get; set; }
        public string Message { get; set; }
    }

    public class PaymentResult
    {
        /// <summary>
        /// Starts as a new object so Code can be read without a null check; that Code is 0, which
        /// equals ReturnCode.Error.
        /// </summary>
        public ReturnMessage ReturnMessage { get; set; } = new ReturnMessage();
        public int PinPadError { get; set; }
    }

    public class PaymentTransaction
    {
        public bool Approved { get; set; }
        public string TefUniqueSequentialNumber { get; set; }
        /// <summary>
        /// Starts as empty text, unlike the other strings here, which start as null.
        /// </summary>
        public string Administrator { get; set; } = string.Empty;
        public string PaymentOption { get; set; }
        public DateTime Date { get; set; }
        public decimal InformedValue { get; set; }
        public string BillOfSaleClientCopy { get; set; }
        public string BillOfSaleStoreCopy { get; set; }
        public string TextByStore { get; set; }
    }

    public class PinPadConfiguration
    {
        public int Port { get; set; }
    }

    /// <summary>TEF settings and the dialogue callbacks the TEF raises towards the screen.</summary>
    public class PaymentConfiguration
    {
        /// <summary>
        /// Each callback stays null until it is assigned; only RePrintBillTef returns a value, the
        /// bool answer handed back to its caller.
        /// </summary>
        public Action<string> MessagesFromTef { get; set; }
        public Action<string> MessagesFromTefWithAcknowledge { get; set; }
        public Action<string> GetFieldTef { get; set; }
        public Action<string> GetFieldTefYesOrNo { get; set; }
        public Action<string, string> OptionsMenuTef { get; set; }
        public Func<string, bool> RePrintBillTef { get; set; }
    }
}

namespace Draberix.Payment.Application.Services
{
    using Draberix.Payment.Application.Models;

    public interface IPaymentTefInjectionService
    {
    }

    public class PaymentTefInjectionService : IPaymentTefInjectionService
    {
    }

    public interface IPaymentTefBaseService
    {
        PaymentConfiguration PaymentConfiguration { get; }
    }

    public class PaymentTefBaseService : IPaymentTefBaseService
    {
        private readonly IPaymentTefInjectionService _paymentTefInjectionService;

        /// <summary>
        /// Stores the configuration reference itself, so callbacks assigned on that object later
        /// are the ones this service sees.
        /// </summary>
        public PaymentTefBaseService(PaymentConfiguration paymentConfiguration, IPaymentTefInjectionService paymentTefInjectionService)
        {
            PaymentConfiguration = paymentConfiguration;
            _paymentTefInjectionService = paymentTefInjectionService;
        }

        /// <summary>
        /// Get-only, set once in the constructor.
        /// </summary>
        public PaymentConfiguration PaymentConfiguration { get; }
    }
}

namespace Draberix.Payment.Application { }
