/*
 * Describes a whole sale: ids for company, cashier opening, point of sale and operator, money
 * totals, dates, order and credit flags and cancellation data. It also holds the item and payment
 * lists, fiscal coupon and Nfce return, receipt and tax figures, service charge, tip, head count
 * and closing adjustments. The class only holds values: nothing keeps TotalValue, PaidValue and
 * ChangeValue consistent, and every list or nested model stays null until assigned.
 */
using System;
using System.Collections.Generic;

namespace Draberix.Solus.Pdv.Application.ViewModels.Models
{
    public class SaleModel
    {
        public int SaleIndex { get; set; }
        public Guid Id { get; set; }
        public Nullable<int> CompanyId { get; set; }
        public Nullable<double> IntegrationCode { get; set; }
        public string Name { get; set; }
        public Guid CashierOpeningId { get; set; }
        public Nullable<Guid> PointOfSaleId { get; set; }
        public Guid PdvSimplifiedId { get; set; }
        public Nullable<Guid> OperatorId { get; set; }
        public Guid MovementTypeId { get; set; }
        /// <summary>
        /// BuyValue, the three discount figures, AdditionValue and TotalValue are independent
        /// doubles; any rule linking them lives outside this class.
        /// </summary>
        public double BuyValue { get; set; }
        public double DiscountValue { get; set; }
        public double DiscountItemValue { get; set; }
        public double DiscountPromotionValue { get; set; }
        public double AdditionValue { get; set; }
        public double TotalValue { get; set; }
        public double PaidValue { get; set; }
        public double ChangeValue { get; set; }
        public Nullable<Int32> OperationOrderCode { get; set; }
        public string AccessKey { get; set; }
        public DateTime MovementDate { get; set; }
        public DateTime EmissionDate { get; set; }
        public bool IsOrder { get; set; }
        public bool IsCredit { get; set; }
        public bool IsActive { get; set; }
        public bool IsCancelled { get; set; }
        /// <summary>
        /// CancelDate and CancelOperatorId are nullable and IsCancelled is separate, so a sale can
        /// carry the flag without those details.
        /// </summary>
        public DateTime? CancelDate { get; set; }
        public string CancelAccessKey { get; set; }
        public Guid? CancelOperatorId { get; set; }
        public string Observation { get; set; }
        public List<SaleItemModel> Items { get; set; }
        public List<SalePaymentFormModel> PaymentForms { get; set; }
        public Fiscal.Application.Model.FiscalCoupon Coupon { get; set; }
        public Fiscal.Application.Model.FiscalNfceReturn NfceReturn { get; set; }
        public int NfceReceiptNumber { get; set; }
        public string NfceReceiptSeries { get; set; }
        /// <summary>
        /// IsNfce and IsSat are independent flags, and the class does not stop both from being true
        /// at once. SaleFiscalType is a separate int.
        /// </summary>
        public bool IsNfce { get; set; }
        public bool IsSat { get; set; }
        public string IbptMessage { get; set; }
        public double IbptTotalValue { get; set; }
        public string PasswordOrder { get; set; }
        public string OrderCheckCodes { get; set; }
        public string CpfCnpj { get; set; }
        public string CanceledItemColor { get; set; }
        public string CardId { get; set; }

        public Nullable<int> OrderCheckCode { get; set; }

        public string OrderId { get; set; }

        public double IcmsValue { get; set; }

        public double PisValue { get; set; }

        public double CofinsValue { get; set; }

        /// <summary>
        /// Both service charge ids are nullable, while ServiceChargeValue and
        /// ServiceChargePercentage default to 0. A sale without a charge therefore reads as 0
        /// rather than as absent.
        /// </summary>
        public Nullable<Guid> ServiceChargeId { get; set; }

        public Nullable<Guid> ServiceChargeProductId { get; set; }

        public int SaleFiscalType { get; set; }

        public string FiscalCouponXml { get; set; }

        public string PlatformName { get; set; }

        public int HeadCount { get; set; }

        public double ServiceChargeValue { get; set; }

        public double ServiceChargePercentage { get; set; }

        public double TipToWaiterValue { get; set; }

        public NonStopConfirmPaymentResponseModel NonStopPaymentResponse { get; set; }

        public string PointOfSaleVersion { get; set; }

        public Guid? CustomerId { get; set; }

        public List<OperationReasonPos> OperationReasons { get; set; }

        /// <summary>
        /// These closing adjustments are separate fields from DiscountValue, DiscountPromotionValue
        /// and AdditionValue and are not derived from them.
        /// </summary>
        public double CashierClosureDiscountValue { get; set; }
        public double CashierClosureDiscountPromotionValue { get; set; }
        public double CashierClosureAdditionValue { get; set; }
        public string FiscalCouponFiscalInformation { get; set; }
        public string FiscalCouponCustomerInformation { get; set; }
    }
}
