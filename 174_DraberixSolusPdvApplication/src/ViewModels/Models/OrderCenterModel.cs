/*
 * Carries one order for the order-center screens as a set of settable properties. The customer and
 * the delivery address use nested types from the hub model, brought in through the two aliases
 * above. Besides the order data it holds printing context: the default printer, the company, and
 * the reprint and remote-printing flags. Nothing here computes or checks values, so every property
 * holds exactly what the caller set.
 */
using OrderCenterCustomerModel = Draberix.Erp.Hub.Model.OrderCenter.OrderCenterOrder.OrderCenterOrderCustomer;
using OrderCenterAddressModel = Draberix.Erp.Hub.Model.OrderCenter.OrderCenterOrder.OrderCenterOrderAddress;
using System;
using System.Collections.Generic;

namespace Draberix.Solus.Pdv.Application.ViewModels.Models
{
    public class OrderCenterModel
    {
        public Guid Id { get; set; }
        public int CompanyId { get; set; }
        public string CompanyName { get; set; }
        public DateTime CreatedOn { get; set; }
        public string CreatedBy { get; set; }
        public DateTime? LastModifiedOn { get; set; }
        public string LastModifiedBy { get; set; }
        public string PlatformCode { get; set; }
        public string PlatformName { get; set; }
        public string IntegrationId { get; set; }
        public string ShortIntegrationId { get; set; }
        public DateTime OrderDate { get; set; }
        public DateTime DeliveryDate { get; set; }
        public int StepCode { get; set; }
        public string StatusCode { get; set; }
        public string StatusName { get; set; }
        /// <summary>
        /// The money amounts are doubles, so sums built from them are binary fractions and can
        /// differ from exact cents in the last digits; round them before comparing or printing.
        /// </summary>
        public double BuyValue { get; set; }
        public double DeliveryFee { get; set; }
        public double TotalValue { get; set; }
        public double PaidValue { get; set; }
        public double ChangeValue { get; set; }
        public OrderCenterCustomerModel OrderCustomer { get; set; }
        public OrderCenterAddressModel DeliveryAddress { get; set; }
        public bool IsScheduled { get; set; }
        public bool IsToGo { get; set; }
        public bool IsPrepaid { get; set; }
        public bool IsCancelled { get; set; }
        public DateTime? CancelDate { get; set; }
        public string CancelCode { get; set; }
        /// <summary>
        /// Items and PaymentForms are null until assigned, so code that enumerates them must check
        /// for null first.
        /// </summary>
        public IEnumerable<OrderCenterItemModel> Items { get; set; }
        public IEnumerable<OrderCenterPaymentModel> PaymentForms { get; set; }
        public PrinterModel PrinterDefault { get; set; }
        public CompanyModel Company { get; set; }
        public bool Reprint { get; set; }
        public bool PrintsOnRemotePrinters { get; set; }
        public bool? IsOrder { get; set; }
        public string PickupCode { get; set; }
    }
}
