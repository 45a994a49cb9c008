/*
 * Describes a printer target: Windows printer name, port or IP address, type and model names,
 * panel flag, monitor code and order origin name. Id, Port and MonitorCode are nullable.
 */
using System;

namespace Draberix.OrderCheck.Application.Model
{
    public class PrinterModel
    {
        public Guid? Id { get; set; }
        public string Name { get; set; }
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
