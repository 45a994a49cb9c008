/*
 * Holds a printer reference for a product. PrinterId is a non-nullable Guid, while the entry's own
 * Id is nullable. The remaining fields repeat PrinterModel's connection and naming data, with
 * PrinterName in place of Name.
 */
using System;

namespace Draberix.OrderCheck.Application.Model
{
    public class ProductPrinterModel
    {
        public Guid? Id { get;  set; }
        public Guid PrinterId { get; set; }
        public string PrinterName { get; set; }
        public string WindowsPrinterName { get; set; }
        public int? Port { get; set; }
        public string PrinterTypeName { get; set; }
        public string PrinterModelName { get; set; }
        public bool PrinterModelIsPanel { get; set; }
        public string IpAddress { get; set; }
        public int? MonitorCode { get; set; }
        public string OrderOriginName { get; set; }
    }
}
