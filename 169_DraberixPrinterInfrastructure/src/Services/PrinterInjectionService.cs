/*
 * Builds a printer service on demand from settings passed with each call, instead of using the
 * container's registration. It copies the settings into a new PrinterConfiguration and picks the
 * implementation by printer type, so every call returns a fresh instance.
 */
using Draberix.Printer.Application.Enums;
using Draberix.Printer.Application.Models;
using Draberix.Printer.Application.Services;
using Draberix.Printer.EthernetWin.Infrastructure.Services;
using Draberix.Printer.None.Infrastructure;

namespace Draberix.Printer.Infrastructure.Services
{
    public class PrinterInjectionService : IPrinterInjectionService
    {
        public IPrinterService ChoosePrinter(PrinterParameters printerConfiguration)
        {
            // Only these six fields reach the chosen printer service.
            var configuration = new PrinterConfiguration
            {
                PrinterName = printerConfiguration.PrinterName,
                Host = printerConfiguration.Host,
                Port = printerConfiguration.Port,
                PrinterManufactor = printerConfiguration.PrinterManufactor,
                Type = printerConfiguration.Type,
                WindowsPrinterName = printerConfiguration.WindowsPrinterName
            };

            switch (printerConfiguration.Type)
            {
                case PrinterType.Fiscal:
                case PrinterType.NonFiscal:
                    return new PrinterService(configuration, new LogService());
                case PrinterType.None:
                    return new NonePrinterService(configuration);
                // Any unlisted type falls back to PrinterService, the same as Fiscal and
                // NonFiscal.
                default:
                    return new PrinterService(configuration, new LogService());
            }
        }
    }
}
