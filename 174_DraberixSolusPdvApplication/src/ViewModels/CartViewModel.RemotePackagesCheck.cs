/*
 * Shows error notifications for packages returned by the remote printing and KDS services, one
 * section after another on a fixed timetable. All sections share the NotificationErrorMessage and
 * ShowNotificationError properties, so each message replaces the one before it. The sections only
 * run when the matching flags on OperationState are set. When all sections have run, both flags
 * are cleared and the state is saved.
 */
using Draberix.Solus.Pdv.Application.Services;
using Draberix.Solus.Pdv.Application.ViewModels.Models;
using MvvmCross.Navigation;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using System.Reactive.Linq;
using Draberix.Erp.Hub.Model;
using Draberix.Printer.Application.Models;
using Microsoft.AspNetCore.SignalR.Client;
using Newtonsoft.Json;
using MarketingClassificationModel = Draberix.Solus.Pdv.Application.ViewModels.Models.MarketingClassificationModel;
using PrinterModel = Draberix.Solus.Pdv.Application.ViewModels.Models.PrinterModel;
using ServiceChargeModel = Draberix.Solus.Pdv.Application.ViewModels.Models.ServiceChargeModel;

namespace Draberix.Solus.Pdv.Application.ViewModels
{
    public partial class CartViewModel : BaseViewModel<OperationStateModel>, IObserver<IEnumerable<ProductComboModel>>, 
        IObserver<IEnumerable<MarketingClassificationModel>>, IObserver<IEnumerable<ProductModel>>, 
        IObserver<IEnumerable<PromotionModel>>, IObserver<IEnumerable<PrinterModel>>, 
        IObserver<IEnumerable<ServiceChargeModel>>, INotificationScreen<string>
    {
        /// <summary>
        /// The method waits 5 seconds before the first check. Each message stays visible for 2
        /// seconds, and each section is followed by a 2-second pause.
        /// </summary>
        private async Task CheckRemotePackagesError()
        {
            try
            {
                await Task.Delay(5000);

                // Mensagem de pacote remoto de impressora
                var remotePrintingPackages = (await _remotePrintingService.GetRemotePrintingPackages())
                    ?.ToList()?.OrderBy(n => n.Package.CreatedOn).ToList();
                // A null result from the service makes the Count comparison false, so a null
                // result is skipped the same way as an empty list.
                if (remotePrintingPackages?.Count > 0 && OperationState.ShowRemotePrinterError)
                {
                    remotePrintingPackages = remotePrintingPackages.OrderBy(n => n.Package.CreatedOn).ToList();

                    // Only one message is shown per printer IP address. For example, packages from
                    // printers A, A and B produce two messages, ordered by the earliest CreatedOn
                    // for each printer.
                    List<string> sentNotifications = new List<string>();
                    foreach (var remotePrinting in remotePrintingPackages)
                    {
                        if (sentNotifications.Contains(remotePrinting.Package.Printer.IpAddress))
                            continue;

                        // If a message is already visible, it is hidden for 1 second before the
                        // next message is set, so the notification closes and reopens instead of
                        // only changing its text.
                        if (ShowNotificationError)
                        {
                            ShowNotificationError = false;
                            await Task.Delay(1000);
                        }

                        sentNotifications.Add(remotePrinting.Package.Printer.IpAddress);
                        NotificationErrorMessage = $"Erro na impressora remota: {remotePrinting.Package.Printer.Name}";
                        ShowNotificationError = true;
                        await Task.Delay(2000);
                    }
                }

                // This hides the last remote printer message and pauses before the KDS section,
                // even when no message was shown.
                ShowNotificationError = false;
                await Task.Delay(2000);

                // Mensagem de pacote de KDS
                var orderKdsPackages = (await _orderKdsLegacyService.GetOrderKdsLegacyPackages())?.ToList();
                // The KDS section and both delivery sections all depend on ShowOrderPackageError.
                // Only ShowRemotePrinterError controls the first section.
                if (orderKdsPackages?.Count > 0 && OperationState.ShowOrderPackageError)
                {
                    // The KDS list is not sorted here, so the last package in the order returned
                    // by the service is the one reported.
                    var lastPackage = orderKdsPackages.Last();

                    if (ShowNotificationError)
                    {
                        ShowNotificationError = false;
                        await Task.Delay(1000);
                    }

                    NotificationErrorMessage = $"Erro ao enviar pacote para o KDS: {lastPackage.Package.Title}";
                    ShowNotificationError = true;
                    await Task.Delay(2000);
                }

                await Task.Delay(2000);

                var deliveryPrintingPackages = (await _remotePrintingService.GetDeliveryPrintingPackages())
                    ?.ToList().OrderBy(n => n.Package.CreatedOn).ToList();
                if (deliveryPrintingPackages?.Count > 0 && OperationState.ShowOrderPackageError)
                {
                    // The list is sorted by CreatedOn, so this is the oldest package. Only one
                    // printer is named, however many packages there are.
                    var lastPackage = deliveryPrintingPackages.FirstOrDefault();

                    if (ShowNotificationError)
                    {
                        ShowNotificationError = false;
                        await Task.Delay(1000);
                    }

                    NotificationErrorMessage = $"Erro na impressora : {lastPackage?.Package.Printer.Name}";
                    ShowNotificationError = true;
                    await Task.Delay(2000);
                }

                await Task.Delay(2000);

                // This works the same way as the delivery printing section, but reads from the
                // delivery remote printing packages.
                var deliveryRemotePrintingPackages = (await _remotePrintingService.GetDeliveryRemotePrintingPackages())
                    ?.ToList()?.OrderBy(n => n.Package.CreatedOn).ToList();
                if (deliveryRemotePrintingPackages?.Count > 0 && OperationState.ShowOrderPackageError)
                {
                    var lastPackage = deliveryRemotePrintingPackages.FirstOrDefault();

                    if (ShowNotificationError)
                    {
                        ShowNotificationError = false;
                        await Task.Delay(1000);
                    }

                    NotificationErrorMessage = $"Erro na impressora : {lastPackage?.Package.Printer.Name}";
                    ShowNotificationError = true;
                    await Task.Delay(2000);
                }

                // The flags are cleared after every section has run, whether or not any message
                // was shown.
                ShowNotificationError = false;

                OperationState.ShowRemotePrinterError = false;
                OperationState.ShowOrderPackageError = false;

                // The operation state is saved with the cleared flags.
                await Task.Run(()=> _operationStateService.SaveOperationState(OperationState).ConfigureAwait(false)).ConfigureAwait(false);
            }
            catch (Exception ex)
            {
                // Any exception stops the remaining sections and skips clearing the flags. The
                // error is logged with the POS code.
                IsLoading = false;
                _logService.LogException(ex, OperationState.Pos.Code, "CartViewModel.CheckRemotePackagesError()");
            }

        }
    }
}
