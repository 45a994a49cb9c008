/*
 * Declares two ways to obtain an IPrinterService: from a printer-library PrinterConfiguration, or
 * from an installed flag plus the application's printer model. A helper maps a printer type name
 * string onto the PrinterType enum.
 */
using Draberix.Printer.Application.Models;
using Draberix.Printer.Application.Services;
using Draberix.Printer.Application.Enums;
using Draberix.Solus.Pdv.Application.ViewModels.Models;
using PrinterModel = Draberix.Solus.Pdv.Application.ViewModels.Models.PrinterModel;

namespace Draberix.Solus.Pdv.Application.Services
{
    public interface IPrinterInjectionService
    {
        IPrinterService ConfigurePrinterInjection(PrinterConfiguration printerConfiguration);

        IPrinterService PrinterConfiguration(bool printerInstalled, PrinterModel printer);

        PrinterType ChoosePrinterType(string printerTypeName);
    }
}
