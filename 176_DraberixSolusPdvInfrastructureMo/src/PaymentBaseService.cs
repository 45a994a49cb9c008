/*
 * Fulfils the payment-base service contract on this platform without any TEF or pin-pad support:
 * every property getter and setter and every method throws NotSupportedException. No state is kept
 * and no call order matters. Any caller that reaches this implementation gets an exception rather
 * than a default value, so code sharing the interface must not invoke these members here.
 */
using Draberix.Payment.Application.Enums;
using Draberix.Payment.Application.Models;
using Draberix.Solus.Pdv.Application.Services;
using Draberix.Solus.Pdv.Application.ViewModels.Models;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using PaymentResult = Draberix.Payment.Application.Models.PaymentResult;

namespace Draberix.Solus.Pdv.Infrastructure.Mobile.Services
{
    public class PaymentBaseService : IPaymentBaseService
    {
        /// <summary>
        /// Reads throw as well as writes, so inspecting a configuration or a status flag such as
        /// IsPaymentsTefServerAvailable or ServiceError cannot be used to probe availability; the
        /// exception itself is the only signal.
        /// </summary>
        public PinPadConfiguration PinPadConfiguration
        {
            get => throw new NotSupportedException();
            set => throw new NotSupportedException();
        }
        public PaymentConfiguration PaymentConfiguration
        {
            get => throw new NotSupportedException();
            set => throw new NotSupportedException();
        }
        public bool IsPaymentsTefServerAvailable
        {
            get => throw new NotSupportedException();
            set => throw new NotSupportedException();
        }
        public bool ServiceError
        {
            get => throw new NotSupportedException();
            set => throw new NotSupportedException();
        }
        public string MessageError
        {
            get => throw new NotSupportedException();
            set => throw new NotSupportedException();
        }
        /// <summary>
        /// The Task-returning methods are not async, so the exception is thrown directly at the
        /// call site before any Task exists, rather than being captured in a faulted Task and
        /// surfacing at the await.
        /// </summary>
        public Task<bool> CheckListTef(int pinPadPort, int qtdPaymentGroupForm)
        {
            throw new NotSupportedException();
        }
        public Task<PaymentResult> CheckPaymentTefConnection()
        {
            throw new NotSupportedException();
        }
        public Task<PaymentResult> CheckPinPad()
        {
            throw new NotSupportedException();
        }
        public Task<bool> CheckProcessRunning(List<ProcessInfoModel> processToCheckList, string prefix = null)
        {
            throw new NotSupportedException();
        }
        public Task<PaymentResult> ConfirmPayment(bool isCancel, string operationOrderCode, DateTime taxDateTime)
        {
            throw new NotSupportedException();
        }
        public Task<List<ComPortInfoModel>> GetComPorts()
        {
            throw new NotSupportedException();
        }
        /// <summary>
        /// The two synchronous getters throw the same way, so no IP address or current transaction
        /// is ever returned.
        /// </summary>
        public string GetCurrentIpAddress()
        {
            throw new NotSupportedException();
        }
        public PaymentTransaction GetCurrentTransaction()
        {
            throw new NotSupportedException();
        }
        public Task<PaymentResult> GetPinPadInfo()
        {
            throw new NotSupportedException();
        }
        /// <summary>
        /// The initialization arguments are never read and nothing is stored, so a later
        /// StartPayment or ConfirmPayment still throws.
        /// </summary>
        public Task<PaymentResult> InitPaymentTef(int companyId, string cnpj, string posCode, int pinPadPort, string IpAddress, int storeCode, bool initializeTefServer = true)
        {
            throw new NotSupportedException();
        }
        public Task<PaymentResult> ManagementMenuCardTransactions(string operationOrderCode, decimal amountValue)
        {
            throw new NotSupportedException();
        }
        public Task<PaymentResult> ManagementMenuTransactions(string operationOrderCode)
        {
            throw new NotSupportedException();
        }
        public Task<PaymentResult> RequestPreviousField()
        {
            throw new NotSupportedException();
        }
        public Task<PaymentResult> RequestPreviousMenu()
        {
            throw new NotSupportedException();
        }
        /// <summary>
        /// Although it returns a plain Task, ReversePayment throws at call time like the other
        /// members.
        /// </summary>
        public Task ReversePayment()
        {
            throw new NotSupportedException();
        }
        public Task<bool> SendAnswerToQuestion(string answer)
        {
            throw new NotSupportedException();
        }
        public Task<PaymentResult> StartPayment(PaymentType paymentType, decimal value, string operationOrderCode, DateTime taxDateTime, string operatorId)
        {
            throw new NotSupportedException();
        }
    }
}
