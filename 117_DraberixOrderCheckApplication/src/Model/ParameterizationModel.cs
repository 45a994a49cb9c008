/*
 * Holds a company's order check settings: consumption and couvert products, the order check API
 * address, closing and printing options, a default printer, ticket gate model data and payment
 * mode device configs. Most flags are nullable, so an unset option stays distinct from false,
 * while the two EasyChopp flags are plain booleans that default to false.
 */
using System;
using System.Collections.Generic;

namespace Draberix.OrderCheck.Application.Model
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
        public bool? IsPosDetailedClosing { get; set; }
        public bool? PrintPosItemsSummary { get; set; }
        public bool? IsOrderCheckEnabled { get; set; }
        /// <summary>
        /// Null unless assigned, so code enumerating the configs must check it first.
        /// </summary>
        public IEnumerable<ParameterizationPaymentModeConfig> PaymentModeConfigs { get; set; }
        public PrinterModel OrderCheckDefaultPrinter { get; set; }
        public string TicketGateModelId { get; set; }
        public string TicketGateModelName { get; set; }
        public bool? IsCouvertOnConsummationEnabled { get; set; }
        public bool IsEasyChoppEnabled { get; set; }
        public bool IsPosPaidEasyChoppEnabled { get; set; }
    }

    /// <summary>
    /// One entry of PaymentModeConfigs, linking a payment mode name to an IP address and an
    /// identifier.
    /// </summary>
    public class ParameterizationPaymentModeConfig
    {
        public Guid Id { get; set; }
        public string PaymentModeName { get; set; }
        public string IpAddress { get; set; }
        public string Identifier { get; set; }
    }

}
