/*
 * Describes a printer linked to a product: ids, names, type and model, network or port settings,
 * an init command and an order origin.
 */
using System;

namespace Draberix.Solus.Pdv.Application.ViewModels.Models
{
    public class ProductPrinter
    {
        public Nullable<Guid> Id { get; set; }
        public Guid PrinterId { get; set; }
        public string PrinterName { get; set; }
        public string WindowsPrinterName { get; set; }
        /// <summary>
        /// Port, PortSpeed and IpAddress are all optional. The class does not require either an
        /// address or a port to be present.
        /// </summary>
        public Nullable<int> Port { get; set; }
        public string PrinterTypeName { get; set; }
        public string PrinterModelName { get; set; }
        public bool PrinterModelIsPanel { get; set; }
        public string IpAddress { get; set; }
        public Nullable<int> MonitorCode { get; set; }
        public string OrderOriginName { get; set; }
        public Nullable<int> PortSpeed { get; set; }
        public string InitCommand { get; set; }
        public Nullable<Guid> OrderOriginId { get; set; }
        public Nullable<Guid> PrinterTypeId { get; set; }
        public Nullable<Guid> PrinterModelId { get; set; }
        public Nullable<bool> PrintIndividual { get; set; }
    }
}
