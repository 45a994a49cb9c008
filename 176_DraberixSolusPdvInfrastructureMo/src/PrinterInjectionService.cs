/*
 * Turns a description of a printer into a concrete `IPrinterService`. `ChoosePrinterType` maps a
 * free-text type name to a `PrinterType` by substring checks. `PrinterConfiguration` builds a
 * configuration from a `PrinterModel` and an installed flag, then hands it on.
 * `ConfigurePrinterInjection` switches on the type. For on-device printers it gets a device from
 * the `IPrinterChooser` in the MvvmCross container and wraps it in the matching service. Types
 * with no case of their own fall back to `NonePrinterService`.
 */
namespace Draberix.Solus.Pdv.Infrastructure.Mobile.Services
{
    using Draberix.Printer.Application.Enums;
    using Draberix.Printer.Application.Models;
    using Draberix.Printer.Application.Services;
    using Draberix.Printer.AndroidBluetooth.Application;
    using Draberix.Printer.AndroidElginM8.Application;
    using Draberix.Printer.AndroidUsb.Application;
    using Draberix.Printer.EthernetWin.Infrastructure.Services;
    using Draberix.Printer.NanoGertec.Application;
    using Draberix.Printer.NanoSunmi.Application;
    using Draberix.Printer.None.Infrastructure;
    using Draberix.Solus.Pdv.Application.Printer;
    using Draberix.Solus.Pdv.Application.Services;
    using Draberix.Solus.Pdv.Application.ViewModels.Models;
    using IPrinterInjectionService = Draberix.Solus.Pdv.Application.Services.IPrinterInjectionService;
    using PrinterModel = Draberix.Solus.Pdv.Application.ViewModels.Models.PrinterModel;
    using MvvmCross;
    using System;

    public class PrinterInjectionService : IPrinterInjectionService
    {
        public IPrinterService ConfigurePrinterInjection(PrinterConfiguration printerConfiguration)
        {
            IPrinterDevice printer;
            // Resolved on every call, including the `EthernetWin` and `None` paths that never use
            // it. So `IPrinterChooser` must be registered in the container before this runs.
            var iprinter = Mvx.IoCProvider.Resolve<IPrinterChooser>();

            switch (printerConfiguration.Type)
            {
                case PrinterType.Sunmi:
                    printer = iprinter.ChoosePrinter(PrinterType.Sunmi);
                    return new SunmiPrinterService(printer);

                case PrinterType.AndroidUsb:
                    printer = iprinter.ChoosePrinter(PrinterType.AndroidUsb);
                    return new AndroidUsbPrinterService(printer);

                case PrinterType.ElginM8:
                    printer = iprinter.ChoosePrinter(PrinterType.ElginM8);
                    return new AndroidElginM8PrinterService(printer);

                case PrinterType.AndroidBluetooth:
                    printer = iprinter.ChoosePrinter(PrinterType.AndroidBluetooth);
                    // Bluetooth is the only device-backed service that also receives the
                    // configuration.
                    return new AndroidBluetoothPrinterService(printerConfiguration, printer);

                case PrinterType.Gertec:
                    printer = iprinter.ChoosePrinter(PrinterType.Gertec);
                    return new GertecPrinterService(printer);

                case PrinterType.EthernetWin:
                    // This path needs no device from the chooser. The service is built from the
                    // configuration and a new log service.
                    return new PrinterService(printerConfiguration, new Draberix.Printer.EthernetWin.Infrastructure.Services.LogService());

                case PrinterType.None:
                    return new NonePrinterService(printerConfiguration);

                // `PrinterType.Local`, which `ChoosePrinterType` can return, has no case and ends
                // here along with any other unlisted value.
                default:
                    return new NonePrinterService(printerConfiguration);
            }
        }

        public IPrinterService PrinterConfiguration(bool printerInstalled, PrinterModel printer)
        {
            // `Type` stays `None` unless the printer is installed and has a type name. `Host`
            // prefers the IP address and falls back to the Windows printer name when the IP is
            // null or empty, e.g. IP "" and Windows name "Caixa" give Host "Caixa". With a null
            // printer every field is null, so the result is `NonePrinterService`.
            var printerConfiguration = new PrinterConfiguration
            {
                Type = printerInstalled == true && printer?.PrinterTypeName != null ? ChoosePrinterType(printer.PrinterTypeName) : PrinterType.None,
                Host = !String.IsNullOrEmpty(printer?.IpAddress) ? printer.IpAddress : printer?.WindowsPrinterName,
                Port = printer?.Port.ToString(),
                PrinterManufactor = printer?.PrinterModelName,
                WindowsPrinterName = printer?.WindowsPrinterName
            };
            return ConfigurePrinterInjection(printerConfiguration);
        }

        public PrinterType ChoosePrinterType(string printerTypeName)
        {
            // Returned when no keyword matches.
            var printerType = PrinterType.None;
            // Matching is case-insensitive through `ToUpper`, and the first match wins, so order
            // matters. "Android Bluetooth" gives `AndroidBluetooth` because Bluetooth is checked
            // before Android. "Ethernet Windows" gives `EthernetWin` rather than `Local`. A null
            // name throws `NullReferenceException`.
            if (printerTypeName.ToUpper().Contains("ETHERNET"))
            {
                printerType = PrinterType.EthernetWin;
            }
            else if (printerTypeName.ToUpper().Contains("GERTEC"))
            {
                printerType = PrinterType.Gertec;
            }
            else if (printerTypeName.ToUpper().Contains("SUNMI"))
            {
                printerType = PrinterType.Sunmi;
            }
            else if (printerTypeName.ToUpper().Contains("M8"))
            {
                // Matches "M8" anywhere in the name, so it catches any name containing those two
                // characters that did not match an earlier keyword.
                printerType = PrinterType.ElginM8;
            }
            else if (printerTypeName.ToUpper().Contains("BLUETOOTH"))
            {
                printerType = PrinterType.AndroidBluetooth;
            }
            else if (printerTypeName.ToUpper().Contains("ANDROID"))
            {
                printerType = PrinterType.AndroidUsb;
            }
            else if (printerTypeName.ToUpper().Contains("LOCAL") || printerTypeName.ToUpper().Contains("WINDOWS"))
            {
                printerType = PrinterType.Local;
            }
            return printerType;
        }
    }
}
