/*
 * Bundles a RemotePrintingPackage with an origin name and a list of PrinterModel entries, which
 * starts null.
 */
using Draberix.Printer.Application.Models;
using System.Collections.Generic;

namespace Draberix.OrderCheck.Application.Model
{
    public class PrinterPackageModel
    {
        public RemotePrintingPackage RemotePrintingPackage { get; set; }
        public string OringinName { get; set; }
        public List<PrinterModel> Printers { get; set; }
    }
}
