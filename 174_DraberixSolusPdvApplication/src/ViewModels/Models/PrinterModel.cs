/*
 * Describes one printer: its name, Windows printer name or IP address and port, type and model,
 * monitor code and role flags.
 */
using System;

namespace Draberix.Solus.Pdv.Application.ViewModels.Models
{
    public class PrinterModel
    {
        public Guid? Id { get; set; }
        public string Name { get; set; }
        public string WindowsPrinterName { get; set; }
        public int? Port { get; set; }
        public string PrinterTypeName { get; set; }
        public string PrinterModelName { get; set; }
        public bool? PrinterModelIsPanel { get; set; }
        public string IpAddress { get; set; }
        public int? MonitorCode { get; set; }
        public bool? PrintIndividual { get; set; }
        public bool IsPdv { get; set; }
        public bool IsPrintingMaster { get; set; }
        /// <summary>
        /// PrinterDefault here is a bool flag, whereas OrderCenterModel.PrinterDefault holds a
        /// whole PrinterModel.
        /// </summary>
        public bool PrinterDefault { get; set; }
    }
}
