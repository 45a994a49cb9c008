/*
 * Defines how to pick a printer device for a given printer type.
 */
using Draberix.Printer.Application.Enums;
using Draberix.Printer.Application.Services;

namespace Draberix.Solus.Pdv.Application.Printer
{
    public interface IPrinterChooser
    {
        IPrinterDevice ChoosePrinter(PrinterType printerType);
    }
}
