/*
 * Retries stored delivery print jobs. Two parallel methods load the persisted packages, delete any
 * older than five minutes, print the rest, and remove each package from its repository once it has
 * printed. A printer that fails once is remembered for the rest of the run, so later packages for
 * it stay in storage for the next retry instead of being tried again. If printing throws, the
 * packages already passed whose printer did not fail are deleted, and then the exception is
 * rethrown.
 */
using Draberix.Printer.Application.Models;
using Draberix.Solus.Pdv.Application.Services;
using Draberix.Solus.Pdv.Application.ViewModels.Models;
using Draberix.Solus.Pdv.Core.Infrastructure;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Draberix.Solus.Pdv.Infrastructure.Mobile.Services
{
    public partial class RemotePrintingService : IRemotePrintingService
    {
        /// <summary>
        /// Handles delivery orders through _printerService.PrintOrderCenterPackage and
        /// _deliveryPersistRepository.
        /// </summary>
        public async Task RetryDeliveryPrintingPackages()
        {
            var deliveryOrders = await GetDeliveryPrintingPackages();
            var listOrderPrintingPackage = new List<RemotePackageModel<DeliveryOrder>>();

            // A null result leaves the list empty, so the loop does nothing and the method returns
            // without deleting anything.
            if (deliveryOrders != null)
                listOrderPrintingPackage = deliveryOrders.ToList();

            // Counts the packages fully handled. The package whose print throws is not counted, so
            // the catch block only visits earlier indices.
            int counter = 0;
            // Holds the printer keys (IP address or Windows printer name) that failed during this
            // run.
            var listPrinterError = new List<string>();
            try
            {

                foreach (var package in listOrderPrintingPackage)
                {
                    // Expiry is checked first, so a package created more than five minutes ago is
                    // deleted without printing even when its printer is in the error list. For
                    // example, a package created at 10:00 and retried at 10:06 is dropped.
                    if (package.Package.CreatedOn < DateTime.Now.AddMinutes(-5))
                    {
                        _deliveryPersistRepository.Delete(package.Key);
                    }
                    else if (!listPrinterError.Contains(package.Package.Printer.IpAddress)
                        && !listPrinterError.Contains(package.Package.Printer.WindowsPrinterName ?? ""))
                    {
                        var successPrint = await _printerService.PrintOrderCenterPackage(package.Package);

                        if (!successPrint)
                        {
                            // Ethernet printers are recorded by IP address and others by Windows
                            // name. The check above tests both keys, so any later package matching
                            // either one is skipped and stays stored.
                            listPrinterError.Add(package.Package.Printer.PrinterTypeName.ToUpper().Contains("ETHERNET")
                                ? package.Package.Printer.IpAddress
                                : package.Package.Printer.WindowsPrinterName);
                        }
                        else
                        {
                            // The package is deleted only after a successful print, so failed ones
                            // remain for the next retry.
                            _deliveryPersistRepository.Delete(package.Key);
                        }
                    }

                    counter++;
                }
            }
            catch
            {
                // Index i covers the first counter packages in list order, which are those handled
                // before the throwing one. Each of them whose printer key is not in the error list
                // has its key deleted.
                if (counter > 0)
                    for (int i = 0; i < counter; i++)
                        if (!listPrinterError.Contains(listOrderPrintingPackage[i].Package.Printer.IpAddress)
                            && !listPrinterError.Contains(listOrderPrintingPackage[i].Package.Printer.WindowsPrinterName ?? ""))
                            _deliveryPersistRepository.Delete(listOrderPrintingPackage[i].Key);
                // The bare throw passes the original exception to the caller after the cleanup.
                throw;
            }
        }

        /// <summary>
        /// Follows the same steps as RetryDeliveryPrintingPackages, but uses
        /// PrintOrderRemotePackage and _deliveryRemotePersistRepository.
        /// </summary>
        public async Task RetryDeliveryRemotePackages()
        {
            var deliveryRemotePackage = await GetDeliveryRemotePrintingPackages();
            var listRemotePrintingPackage = new List<RemotePackageModel<DeliveryRemotePrintingPackage>>();

            if (deliveryRemotePackage != null)
                listRemotePrintingPackage = deliveryRemotePackage.ToList();

            int counter = 0;
            var listPrinterError = new List<string>();
            try
            {

                foreach (var package in listRemotePrintingPackage)
                {
                    if (package.Package.CreatedOn < DateTime.Now.AddMinutes(-5))
                    {
                        _deliveryRemotePersistRepository.Delete(package.Key);
                    }
                    else if (listPrinterError.Contains(package.Package.Printer.IpAddress)
                        || listPrinterError.Contains(package.Package.Printer.WindowsPrinterName ?? ""))
                    {
                        // Printer failed earlier in this run; keep the package for a later retry.
                    }
                    else
                    {
                        var successPrint = await _printerService.PrintOrderRemotePackage(package.Package);

                        if (!successPrint)
                        {
                            listPrinterError.Add(package.Package.Printer.PrinterTypeName.ToUpper().Contains("ETHERNET")
                                ? package.Package.Printer.IpAddress
                                : package.Package.Printer.WindowsPrinterName);
                        }
                        else
                        {
                            _deliveryRemotePersistRepository.Delete(package.Key);
                        }
                    }

                    counter++;
                }
            }
            catch
            {
                if (counter > 0)
                    for (int i = 0; i < counter; i++)
                        if (!listPrinterError.Contains(listRemotePrintingPackage[i].Package.Printer.IpAddress)
                            && !listPrinterError.Contains(listRemotePrintingPackage[i].Package.Printer.WindowsPrinterName ?? ""))
                            _deliveryRemotePersistRepository.Delete(listRemotePrintingPackage[i].Key);
                throw;
            }
        }
    }
}
