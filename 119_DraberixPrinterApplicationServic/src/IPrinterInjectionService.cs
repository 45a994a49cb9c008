/*
 * Picks the IPrinterService to use for a given PrinterParameters configuration.
 */
using Draberix.Printer.Application.Models;

namespace Draberix.Printer.Application.Services
{
    public interface IPrinterInjectionService
    {
        IPrinterService ChoosePrinter(PrinterParameters printerConfiguration);
    }
}
