/*
 * Gathers the figures of a cashier closure: sales, opening, supply, withdrawal, recharge,
 * discount, cancellation, service charge and tip totals. It also holds separate payment-form lists
 * for regular and customer-credit balancing, audit fields, and the items sold as
 * ItemCashierClosure lines. Every member is a plain auto-property, and none is computed from
 * another here, so totals, counts and averages arrive already calculated. The payment-form lists
 * reuse CashierBalancePaymentFormModel, so their reported values still raise change notifications.
 */
using System;
using System.Collections.Generic;

namespace Draberix.Solus.Pdv.Application.ViewModels.Models
{
    public class CashierClosureModel
    {
        public Guid Id { get; set; }
        public Guid CashierOpeningId { get; set; }
        public double SalesTotalValue { get; set; }
        public double CashOpeningValue { get; set; }
        public double CashSupplyTotalValue { get; set; }
        public double CashWithdrawalTotalValue { get; set; }
        public double CellphoneRechargeTotalValue { get; set; }
        /// <summary>
        /// DiscountTotalValue is the only nullable total, so a missing discount total reads as null
        /// rather than zero.
        /// </summary>
        public double? DiscountTotalValue { get; set; }
        public double TotalValueSalesCanceled { get; set; }
        public int TotalSalesCanceled { get; set; }
        public List<CashierBalancePaymentFormModel> CashierBalancingPaymentForms { get; set; }
        public List<CashierBalancePaymentFormModel> CashierBalancingCustomerCreditPaymentForms { get; set; }
        public string CreatedBy { get; set; }
        public DateTime? LastModifiedOn { get; set; }
        public string LastModifiedBy { get; set; }
        public DateTime CreatedOn { get; set; }
        public string IntegrationId { get; set; }
        public int CompanyId { get; set; }
        public string CompanyName { get; set; }
        public string Name { get; set; }
        public Guid PointOfSaleId { get; set; }
        public Guid OperatorId { get; set; }
        public DateTime MovementDate { get; set; }
        public DateTime ClosingDate { get; set; }
        public List<ItemCashierClosure> ItemsCashierClosure { get; set; }
        public Guid MovementTypeId { get; set; }
        public bool IsCustomerCreditBalancing { get; set; }
        public int HeadCount { get; set; }
        public double GrossTotalValue { get; set; }
        public double SubTotalValue { get; set; }
        /// <summary>
        /// AverageTicketPerHead is stored as given, not derived from HeadCount and the totals. No
        /// division happens in this class, so a HeadCount of zero has no effect here.
        /// </summary>
        public double AverageTicketPerHead { get; set; }
        public double ServiceChargeTotalValue { get; set; }
        public double TipToWaiterTotalValue { get; set; }
        public bool PrintAverageTicketValues { get; set; }

    }

    /// <summary>
    /// One sold item in the closure, with quantity, unit and total value, the root classification
    /// name and a combo flag.
    /// </summary>
    public class ItemCashierClosure
    {
        public string Description { get; set; }
        public double Quantity { get; set; }
        public double SellValue { get; set; }
        public double TotalValue { get; set; }
        public string RootMarketingClassificationName { get; set; }
        public bool IsCombo { get; set; }
    }
}
