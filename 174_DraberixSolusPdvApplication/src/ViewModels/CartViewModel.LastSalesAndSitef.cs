/*
 * Loads the recent sales list for the cart and prepares the TEF payment service before use.
 * LoadLastSales fetches sales from the sale service, converts their dates with the time zone
 * converter, appends them to LastSales, then updates IsNotForSale, IsLoading and the confirm-sale
 * check. SetInfoToSitefService attaches the view model's handlers to the TEF payment configuration
 * events and picks the payment mode config whose name contains "sitef". It then starts the TEF
 * service with company and POS data and runs the follow-up TEF checks.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Runtime.CompilerServices;
using System.Timers;
using MvvmCross.Base;
using MvvmCross.Commands;
using MvvmCross.Logging;
using MvvmCross.ViewModels;
using MvvmCross;

using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

using Draberix.Payment.Application.Models;
using Draberix.Solus.Pdv.Core.Helpers;
using Draberix.Solus.Pdv.Application.ViewModels.Models;
using Draberix.Solus.Pdv.Application.Services;

namespace Draberix.Solus.Pdv.Application.ViewModels
{
    public partial class CartViewModel : BaseViewModel<OperationStateModel>,
        IObserver<IEnumerable<ProductComboModel>>,
        IObserver<IEnumerable<MarketingClassificationModel>>,
        IObserver<IEnumerable<ProductModel>>,
        IObserver<IEnumerable<PromotionModel>>,
        IObserver<IEnumerable<PrinterModel>>,
        IObserver<IEnumerable<ServiceChargeModel>>,
        INotificationScreen<string>
    {
        private async Task LoadLastSales(bool reprintSales = false)
        {
            var sales = await _saleService.GetLastSales(OperationState.IsOrderMode, OperationState.Pos.IsNfceInstalled == true);

            if (sales?.Count > 0)
            {
                if (reprintSales)
                {
                    // In reprint mode cancelled sales are dropped and no cancel date or item
                    // colour is set; sales are added to LastSales directly rather than through the
                    // dispatcher.
                    sales = sales.Where(n => n.IsCancelled == false).ToList();
                    foreach (var sale in sales)
                    {
                        sale.EmissionDate = await _timeZoneConverter.ConvertDateTime(sale.EmissionDate);
                        LastSales.Add(sale);
                    }
                }
                else
                {
                    foreach (var sale in sales)
                    {
                        // A sale with no cancel date gets the converted default DateTime value
                        // instead of staying null.
                        sale.CancelDate = await _timeZoneConverter.ConvertDateTime(sale.CancelDate.GetValueOrDefault());
                        sale.EmissionDate = await _timeZoneConverter.ConvertDateTime(sale.EmissionDate);
                        // Cancelled sales get a different item colour from active ones.
                        sale.CanceledItemColor = sale.IsCancelled ? "#B03A2E" : "#545454";
                        // Each add runs on the main thread and is awaited before the next sale's
                        // dates are converted, so sales keep the order returned by the service.
                        await Mvx.IoCProvider.Resolve<IMvxMainThreadAsyncDispatcher>().ExecuteOnMainThreadAsync(() =>
                        {
                            LastSales.Add(sale);
                        });
                    }
                }
            }

            // True when nothing was loaded, including when the service returned null or an empty
            // list.
            IsNotForSale = LastSales.Count < 1;
            IsLoading = false;
            CanExecuteConfirmSale();
        }

        private async Task<bool> SetInfoToSitefService()
        {
            // When TEF is off or has a service error, no handlers are attached and no init runs,
            // but the checks below still run and the method still returns true.
            if (OperationState.TefIsEnabled && !OperationState.TefServiceError)
            {
                _paymentTefService.PaymentConfiguration.MessagesFromTef += ExecuteTefMessageNoEcho;
                _paymentTefService.PaymentConfiguration.MessagesFromTefWithAcknowledge += ExecuteTefMessageOneAnswer;
                _paymentTefService.PaymentConfiguration.GetFieldTef += ExecuteGetTefField;
                _paymentTefService.PaymentConfiguration.GetFieldTefYesOrNo += ExecuteAlwaysYes;
                _paymentTefService.PaymentConfiguration.OptionsMenuTef += ExecuteOptionsMenuTef;
                _paymentTefService.PaymentConfiguration.RePrintBillTef += ExecuteRePrintBillFromTef;
                // The match ignores case and accepts "sitef" anywhere in the name; the first match
                // wins.
                var identifier = OperationState.Company.Parameterization?.PaymentModeConfigs?
                                                                         .FirstOrDefault(n => n.PaymentModeName.ToLower().Contains("sitef"))
                                                                         ?.Identifier;

                // A missing or empty identifier becomes 0, and "12" becomes 12; non-numeric text
                // makes Convert.ToInt32 throw.
                int identifierconvert = !string.IsNullOrEmpty(identifier) ? Convert.ToInt32(OperationState.Company.Parameterization.PaymentModeConfigs
                                                                                                           .FirstOrDefault(n => n.PaymentModeName.ToLower().Contains("sitef"))
                                                                                                           .Identifier) : 0;


                // A null SimplifiedId or PinpadPort is passed as 0, and the IP address is null
                // when no sitef config exists.
                await _paymentTefService.InitPaymentTef(OperationState.Company.SimplifiedId.GetValueOrDefault(),
                                                        OperationState.Company.DocumentNumber,
                                                        OperationState.Pos.Code,
                                                        OperationState.Pos.PinpadPort.GetValueOrDefault(),
                                                        OperationState.Company.Parameterization?.PaymentModeConfigs?
                                                                         .FirstOrDefault(n => n.PaymentModeName.ToLower().Contains("sitef"))?.IpAddress,
                                                        identifierconvert,
                                                        true
                                                    );

                TefIsEnabled = true;
            }
            // Runs whether or not TEF was initialised above.
            ShowIfTefNotOK();
            SetSitefRegularActions();
            return true;
        }

    }

}
