/*
 * Holds company-wide settings. These cover the products used for consumption, couvert, card and
 * credit charges, and the order-check service address. They also cover closing and printing
 * options, per-terminal payment-mode configs, and switches for several external integrations with
 * their addresses and keys.
 */
using System;
using System.Collections.Generic;

namespace Draberix.Solus.Pdv.Application.ViewModels.Models
{
    public class ParameterizationModel
    {
        public Guid? Id { get; set; }
        public Guid? ProductConsumptionId { get; set; }
        public string ProductConsumptionBarCode { get; set; }
        public string ProductConsumptionName { get; set; }
        public string ProductCouvertName { get; set; }
        public Guid? ProductCouvertId { get; set; }
        public string ProductCouvertBarCode { get; set; }
        public string OrderCheckApiUrl { get; set; }
        /// <summary>
        /// The nullable bool switches have three states, so code must treat null apart from false;
        /// the integration switches further down are plain bools that default to false.
        /// </summary>
        public bool? IsPosDetailedClosing { get; set; }
        public bool? PrintPosItemsSummary { get; set; }
        public bool? IsOrderCheckEnabled { get; set; }
        public IEnumerable<ParameterizationPaymentModeConfig> PaymentModeConfigs { get; set; }
        public Guid? ProductCardId { get; set; }
        public string ProductCardBarCode { get; set; }
        public string ProductCardName { get; set; }
        public Guid? ProductCreditId { get; set; }
        public string ProductCreditBarCode { get; set; }
        public string ProductCreditName { get; set; }
        public bool IsSemPararIntegrationEnabled { get; set; }
        public string SemPararLocalApiUrl { get; set; }
        public string SemPararCloudApiUrl { get; set; }
        public string SemPararCompanyCode { get; set; }
        public string SemPararApiKey { get; set; }
        public bool IsCouvertOnConsummationEnabled { get; set; }
        public string TicketGateModelId { get; set; }
        public string TicketGateModelName { get; set; }
        /// <summary>
        /// No range is enforced on MaximumDiscountPercentage, and its default of 0 cannot be told
        /// apart from an explicit 0.
        /// </summary>
        public double MaximumDiscountPercentage { get; set; }
        public bool IsOmieIntegrationEnabled { get; set; }
        public bool IsEasyChoppEnabled { get; set; }
        public bool IsPosPaidEasyChoppEnabled { get; set; }
        public bool IsCustomerFidelity { get; set; }
    }
}
