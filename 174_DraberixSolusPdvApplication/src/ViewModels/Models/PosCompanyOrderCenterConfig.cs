/*
 * Holds the order-center settings for a company: an enabled switch, the chosen printer spread
 * across Printer-prefixed fields, and a default point of sale.
 */
using System;

namespace Draberix.Solus.Pdv.Application.ViewModels.Models
{
    public class PosCompanyOrderCenterConfig
    {
        public Guid? Id { get; set; }
        public bool IsEnabled { get; set; }
        public Guid? PrinterId { get; set; }
        public string PrinterName { get; set; }
        public Guid? PrinterModelId { get; set; }
        public string PrinterModelName { get; set; }
        public bool? PrinterModelIsPanel { get; set; }
        public Guid? PrinterTypeId { get; set; }
        public string PrinterTypeName { get; set; }
        public string PrinterIpAddress { get; set; }
        /// <summary>
        /// PrinterPort is an int? here but a string in PosModel, so copying between the two needs
        /// parsing.
        /// </summary>
        public int? PrinterPort { get; set; }
        public int? PrinterPortSpeed { get; set; }
        public string PrinterInitCommand { get; set; }
        public string PrinterWindowsPrinterName { get; set; }
        public int? PrinterMonitorCode { get; set; }
        public Guid? DefaultPosId { get; set; }
    }
}
