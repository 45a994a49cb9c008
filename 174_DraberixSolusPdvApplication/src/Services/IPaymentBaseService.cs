using Draberix.Payment.Application.Models;
using Draberix.Solus.Pdv.Application.ViewModels.Models;
using System.Collections.Generic;
using System.Threading.Tasks;
using Draberix.Payment.Application.Enums;
using PaymentResult = Draberix.Payment.Application.Models.PaymentResult;

namespace Draberix.Solus.Pdv.Application.Services
{
    /// <summary>
    /// TEF payment facade: configuration, pin pad, transaction lifecycle, and error state.
    /// </summary>
    public interface IPaymentBaseService
    {
        /// <summary>
        /// Encapsulates the payment tef methods.
        /// </summary>
        PinPadConfiguration PinPadConfiguration { get; set; }

        /// <summary>
        /// Encapsulates the payment tef methods.
        /// </summary>
        PaymentConfiguration PaymentConfiguration { get; set; }

        /// <summary>
        /// Whether the TEF server could be reached.
        /// </summary>
        bool IsPaymentsTefServerAvailable { get; set; }

        /// <summary>
        /// Set together with MessageError when the service fails.
        /// </summary>
        bool ServiceError { get; set; }

        /// <summary>
        /// Holds the error text when ServiceError is set.
        /// </summary>
        string MessageError { get; set; }

        /// <summary>
        /// Initializes the internal library that controls the tef payments types.
        /// </summary>
        /// <param name="cnpj">The cnpj.</param>
        /// <param name="posCode">The pos code.</param>
        /// <param name="pinPadPort">The pin pad port.</param>
        /// <param name="IpAddress">The ip address.</param>
        /// <param name="storeCode">The store code.</param>
        /// <returns>Tuple success indicator and message error</returns>
        Task<PaymentResult> InitPaymentTef(int companyId, string cnpj, string posCode, int pinPadPort, string IpAddress, int storeCode, bool initializeTefServer = true);

        /// <summary>
        /// Check the tef communication.
        /// </summary>
        /// <returns>Tuple success indicator and message error</returns>
        Task<PaymentResult> CheckPaymentTefConnection();

        /// <summary>
        /// Check the tef communication.
        /// </summary>
        /// <returns>Tuple success indicator and message error</returns>
        Task<PaymentResult> CheckPinPad();

        /// <summary>
        /// Get the pin pad information.
        /// </summary>
        /// <returns>the info</returns>
        Task<PaymentResult> GetPinPadInfo();

        /// <summary>
        /// Starts the payment.
        /// </summary>
        /// <param name="paymentType">Type of the payment.</param>
        /// <param name="value">The value.</param>
        /// <param name="operationOrderCode">The order code.</param>
        /// <param name="taxDateTime">The tax date time.</param>
        /// <param name="operatorId"></param>
        /// <returns>Tuple success indicator and message error</returns>
        Task<PaymentResult> StartPayment(PaymentType paymentType, decimal value, string operationOrderCode, System.DateTime taxDateTime, string operatorId);

        /// <summary>
        /// Confirm the payment.
        /// </summary>
        /// <param name="isCancel">if set to <c>true</c> [is cancel].</param>
        /// <param name="operationOrderCode">The mov code.</param>
        /// <param name="taxDateTime">The tax date time.</param>
        /// <returns>Tuple success indicator and message error</returns>
        Task<PaymentResult> ConfirmPayment(bool isCancel, string operationOrderCode, System.DateTime taxDateTime);

        /// <summary>
        /// Reverts the payment.
        /// </summary>
        /// <returns></returns>
        Task ReversePayment();

        /// <summary>
        /// Gets the current transaction.
        /// </summary>
        /// <returns></returns>
        PaymentTransaction GetCurrentTransaction();

        /// <summary>
        /// 
        /// This method allows you to execute reprint and initialization.
        /// Reprint determines how to proceed with the last transaction requested by the application.
        /// 
        /// This function must normally be performed as follows:
        /// 1) When the application is started to verify if there are any pending transaction to be closed.
        /// 2) Whenever any sales operation is performed to ensure that the previous is closed properly.
        ///
        /// IMPORTANT:Before terminating the managementMenu better call the closeTransaction.
        /// </summary>
        /// <param name="operationOrderCode"></param>
        /// <returns></returns>
        Task<PaymentResult> ManagementMenuTransactions(string operationOrderCode);

        ///<Summary>
        ///  This Method allows you to execute confirmation and cancel the PaymentCard.
        ///
        ///	This function must normally be performed as follows:
        /// 1) When the application is started to verify if there are any pending transaction to be closed.
        /// 2) Whenever any sales operation is performed to ensure that the previous is closed properly.
        ///
        ///
        ///  IMPORTANT:
        ///  Before terminating the managementMenu better call the reversePaymentCard,
        ///  in case a payment has already started and a fatal problem occurs, such as thermal paper
        ///  missing, pinpad does not communicate, power problem etc.
        /// </Summary>
        /// <returns></returns>
        Task<PaymentResult> ManagementMenuCardTransactions(string operationOrderCode, decimal amountValue);

        /// <summary>
        /// 
        /// Allow the external application send a answer for the question
        /// </summary>
        /// <param name="answer">
        /// Must be filled with the message to be displayed, include \\n where you want to break the message.
        /// </param>
        /// <returns></returns>
        Task<bool> SendAnswerToQuestion(string answer);

        /// <summary>
        /// 
        /// This method will be called when an event occurs throwing an exception
        /// in the StatusMessageTransaction application interface,
        /// the external application must send action to the automations
        /// as if the user pressed the key for the previous menu.
        /// </summary>
        /// <returns></returns>
        Task<PaymentResult> RequestPreviousMenu();

        /// <summary>
        /// 
        /// This method will be called when an event occurs throwing an exception
        /// in the StatusMessageTransaction application interface,
        /// the external application must send action to the automations
        /// as if the user pressed the key for the previous menu.
        /// </summary>
        /// <returns></returns>
        Task<PaymentResult> RequestPreviousField();

        /// <summary>
        /// Gets the COM ports from Operating System.
        /// </summary>
        /// <returns>COM ports list</returns>
        Task<List<ComPortInfoModel>> GetComPorts();

        /// <summary>
        /// prefix is optional and may be null.
        /// </summary>
        Task<bool> CheckProcessRunning(List<ProcessInfoModel> processToCheckList, string prefix = null);

        /// <summary>
        /// Gets the current ip address of the machine.
        /// </summary>
        /// <returns>The current ip address</returns>
        string GetCurrentIpAddress();

        /// <summary>
        /// Use this method to check list tef.
        /// </summary>
        /// <param name="pinPadPort"></param>
        /// <param name="qtdPaymentGroupForm"></param>
        /// <returns>Tuple success indicator and message error</returns>
        Task<bool> CheckListTef(int pinPadPort, int qtdPaymentGroupForm);
    }
}
