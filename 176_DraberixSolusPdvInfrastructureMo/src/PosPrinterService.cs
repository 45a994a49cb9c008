/*
 * Converts the point-of-sale app's company, POS, operator, cashier, sale and remote-printing
 * models into the printer library's request models, then passes each job to the injected
 * IPrinterBaseService and returns that service's Task<bool>. The cash-movement, sale and closure
 * methods share one path: FillHeaderInformation builds the receipt header and footer, and FillSale
 * or the two cashier-closure mappers build the body. The other public methods either build a small
 * header inline or forward their argument with little or no change. Apart from the injected
 * service, the class keeps no state, so its methods can be called in any order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Draberix.Printer.Application.Models;
using Draberix.Solus.Pdv.Application.Services;
using Draberix.Solus.Pdv.Application.ViewModels.Models;

namespace Draberix.Solus.Pdv.Infrastructure.Mobile.Services
{
    /// <summary>
    /// Adapter between the app-side IPosPrinterService contract and the printer library; every
    /// public method ends in a single call to the printer service, except PrintTefReceipt.
    /// </summary>
    public class PosPrinterService : IPosPrinterService
    {
        /// <summary>
        /// The only collaborator and the only field; the result of each print comes from this
        /// service's returned task.
        /// </summary>
        private readonly IPrinterBaseService _printerBaseService;

        public PosPrinterService(IPrinterBaseService printerBaseService)
        {
            _printerBaseService = printerBaseService;
        }

        /// <summary>
        /// Builds one closure request that holds both the regular closure and the customer-credit
        /// closure. cashierClosureModel and cashierClosureCustomerCreditModel are both
        /// dereferenced, so neither may be null, and pos's two nullable flags become false when
        /// unset.
        /// </summary>
        public Task<bool> PrintCashierClosure(CompanyModel company,
                                             PosModel pos,
                                             CollaboratorModel collaborator,
                                             CashierOpeningModel cashierOpeningModel,
                                             CashierClosureModel cashierClosureModel,
                                             CashierClosureModel cashierClosureCustomerCreditModel)
        {
            // The closing date, converted to local time, serves as the header's emission time and
            // is converted again for the request's EmissionDate, so both fields hold the same
            // value.
            var header = FillHeaderInformation(
                                                 company,
                                                 pos,
                                                 collaborator,
                                                 cashierOpeningModel,
                                                 cashierClosureModel.ClosingDate.ToLocalTime());
            // The regular closure adds up the drawer total from sales, tips, service charge,
            // opening cash and supplies, while the customer-credit closure below takes its drawer
            // total from sales only.
            var cashierClosure = FillCashierClosure(cashierClosureModel);
            var customerCreditCashierClosure = FillCashierClosureCustomerCredit(cashierClosureCustomerCreditModel);
            // Only Header, Footer, MovementDate and CashierOpeningDateTime are copied from the
            // built header; its SatDeviceSerialNumber and EmissionDate are not carried into this
            // request.
            var printRequestModel = new CashierClosureRequestModel
            {
                Header = header.Header,
                Footer = header.Footer,
                MovementDate = header.MovementDate,
                EmissionDate = cashierClosureModel.ClosingDate.ToLocalTime(),
                CashierClosure = cashierClosure,
                CashierClosureCustomerCredit = customerCreditCashierClosure,
                CashierOpeningDateTime = header.CashierOpeningDateTime,
                IsPosDetailedClosing = pos.IsPosDetailedClosing.GetValueOrDefault(),
                PrintPosItemsSummary = pos.PrintPosItemsSummary.GetValueOrDefault()
            };

            return _printerBaseService.PrintCashierClosure(printRequestModel);
        }

        /// <summary>
        /// The header's emission time is the opening's own time, and the opening value is passed
        /// separately as the amount to print.
        /// </summary>
        public Task<bool> PrintCashierOpening(CashierOpeningModel currentCashierOpening,
                                              CompanyModel company,
                                              PosModel pos,
                                              CollaboratorModel currentOperator)
        {
            var header = FillHeaderInformation(
                                              company,
                                              pos,
                                              currentOperator,
                                              currentCashierOpening,
                                              currentCashierOpening.OpeningDateTime.ToLocalTime());

            return _printerBaseService.PrintCashierOpening(header, currentCashierOpening.Value);
        }

        /// <summary>
        /// index is passed through unchanged to the printer service, and the supply's emission
        /// date, converted to local time, stamps the header.
        /// </summary>
        public Task<bool> PrintSupply(SupplyModel supply,
                                      CompanyModel company,
                                      PosModel pos,
                                      CollaboratorModel currentOperator,
                                      int index,
                                      CashierOpeningModel currentCashierOpening)
        {
            var header = FillHeaderInformation(
                                               company,
                                               pos,
                                               currentOperator,
                                               currentCashierOpening,
                                               supply.EmissionDate.ToLocalTime());

            return _printerBaseService.PrintSupply(header, supply.Value, index);
        }

        /// <summary>
        /// Same shape as PrintSupply; in addition, the withdrawal's Observation text reaches the
        /// printed slip.
        /// </summary>
        public Task<bool> PrintWithdrawal(WithdrawalModel withdrawal,
                                          CompanyModel company,
                                          PosModel pos,
                                          CollaboratorModel currentOperator,
                                          int index,
                                          CashierOpeningModel currentCashierOpening)
        {
            var header = FillHeaderInformation(
                                               company,
                                               pos,
                                               currentOperator,
                                               currentCashierOpening,
                                               withdrawal.EmissionDate.ToLocalTime());

            return _printerBaseService.PrintWithdrawal(header, withdrawal.Value, withdrawal.Observation, index);
        }

        /// <summary>
        /// consumer is passed to FillSale and may be null, in which case the printed consumer name
        /// and document fields are empty.
        /// </summary>
        public Task<bool> PrintSale(SaleModel sale,
                                    CompanyModel company,
                                    PosModel pos,
                                    CollaboratorModel currentOperator,
                                    ConsumerModel consumer,
                                    CashierOpeningModel currentCashierOpening)
        {
            var header = FillHeaderInformation(company,
                                               pos,
                                               currentOperator,
                                               currentCashierOpening,
                                               sale.EmissionDate.ToLocalTime());

            var printSale = FillSale(sale, consumer);

            return _printerBaseService.PrintSale(header, printSale);
        }

        /// <summary>
        /// FillSale is called without a consumer, so the cancellation slip always carries a
        /// Consumer object whose fields are null.
        /// </summary>
        public Task<bool> PrintCancelSale(SaleModel cancelSale,
                                          CompanyModel company,
                                          PosModel pos,
                                          CollaboratorModel currentOperator,
                                          CashierOpeningModel currentCashierOpening)
        {
            var header = FillHeaderInformation(company,
                                               pos,
                                               currentOperator,
                                               currentCashierOpening,
                                               cancelSale.EmissionDate.ToLocalTime());

            var printSale = FillSale(cancelSale);

            return _printerBaseService.PrintCancelSale(header, printSale);
        }

        /// <summary>
        /// Maps the app's RemotePrintingPackage onto the printer library's type of the same name;
        /// fully qualified names tell the two apart.
        /// </summary>
        public Task<bool> PrintRemotePackage(Draberix.Solus.Pdv.Application.ViewModels.Models.RemotePrintingPackage package)
        {
            // package.Printer and package.Items are read without null checks and must be present.
            // A missing printer Id becomes Guid.Empty, a missing ComboId becomes 0, and
            // PackageType and Port are sent as their ToString text. A null ProductNoteList stays
            // null; otherwise notes whose ProductNoteType is null are dropped, so a list of three
            // notes with one untyped note prints two.
            var remotePrintingPackage = new Printer.Application.Models.RemotePrintingPackage
            {
                Title = package.Title,
                PackageType = package.PackageType.ToString(),
                CreatedBy = package.CreatedBy,
                CreatedOn = package.CreatedOn,
                MovementDate = package.MovementDate,
                OperatorId = package.OperatorId,
                Origin = package.Origin,
                PosCode = package.PosCode,
                PosName = package.PosName,
                Observation = package.Observation,
                PasswordOrder = package.PasswordOrder,
                ConsumerName = package.ConsumerName,
                Printer = new Printer.Application.Models.PrinterModel
                {
                    Id = package.Printer.Id ?? Guid.Empty,
                    Port = package.Printer.Port.ToString(),
                    IpAddress = package.Printer.IpAddress,
                    Name = package.Printer.Name,
                    PrinterTypeName = package.Printer.PrinterTypeName,
                    PrinterModelName = package.Printer.PrinterModelName,
                    WindowsPrinterName = package.Printer.WindowsPrinterName
                },
                IsCancel = package.IsCancel,
                Items = package.Items.Select(n => new Printer.Application.Models.RemotePrintingItem
                {
                    Observation = n.Observation,
                    ProductName = n.ProductName,
                    Quantity = n.Quantity,
                    ProductCodeBar = n.ProductCodeBar,
                    ComboName = n.ComboName,
                    ComboQuantity = Convert.ToInt32(n.ComboQuantity),
                    ComboObservation = n.ComboObservation,
                    ComboId = n.ComboId ?? 0,
                    ProductNoteList = n.ProductNoteList?
                        .Where(u => u.ProductNoteType != null)
                        .Select(p =>
                            new Printer.Application.Models.ProductNote
                            {
                                ProductNoteName = p.ProductNoteName,
                                ProductNoteType = p.ProductNoteType
                            }).ToList()
                }).ToList()
            };

            return _printerBaseService.PrintRemotePackage(remotePrintingPackage);
        }

        /// <summary>
        /// The invoice string is sent to the printer as raw text with no header or formatting added
        /// here.
        /// </summary>
        public Task<bool> PrintInvoice(string invoice)
        {
            return _printerBaseService.PrintRawText(invoice);
        }

        #region Private
        /// <summary>
        /// CashierBalancingPaymentForms is enumerated twice, once for Payments and once for
        /// TotalReportedValue, with no null check, so it must not be null. ItemsCashierClosure may
        /// be null, and Items then stays null.
        /// </summary>
        private static Printer.Application.Models.CashierClosure FillCashierClosure(
            CashierClosureModel cashierClosureModel)
        {
            // Drawer total = sales + tips + service charge + opening cash + supplies − withdrawals
            // − discount, with a null discount counted as 0. Example: 100 + 10 + 5 + 50 + 20 − 30
            // − 15 = 140.
            var totalValueDrawer = cashierClosureModel.SalesTotalValue +
                                   cashierClosureModel.TipToWaiterTotalValue +
                                   cashierClosureModel.ServiceChargeTotalValue +
                                   cashierClosureModel.CashOpeningValue +
                                   cashierClosureModel.CashSupplyTotalValue -
                                   cashierClosureModel.CashWithdrawalTotalValue -
                                   (cashierClosureModel.DiscountTotalValue ?? 0);

            // TotalReportedValue is the sum of ReportedValue over the payment forms, and is 0 when
            // the list is empty. TotalDiscountValue uses the same null-to-zero rule as the drawer
            // total.
            var cashierClosure = new Printer.Application.Models.CashierClosure
            {
                Payments = cashierClosureModel.CashierBalancingPaymentForms.Select(n =>
                    new Printer.Application.Models.PaymentForm
                    {
                        Name = n.PaymentFormName,
                        ReportedValue = n.ReportedValue,
                        Value = n.RegisteredValue
                    }).ToList(),
                OpeningCashValue = cashierClosureModel.CashOpeningValue,
                SupplierValue = cashierClosureModel.CashSupplyTotalValue,
                TotalReportedValue = cashierClosureModel.CashierBalancingPaymentForms.Sum(n => n.ReportedValue),
                TotalValueSalesCanceled = cashierClosureModel.TotalValueSalesCanceled,
                TotalSalesCanceled = cashierClosureModel.TotalSalesCanceled,
                TotalValueDrawer = totalValueDrawer,
                TotalDiscountValue = cashierClosureModel.DiscountTotalValue ?? 0,
                WithdrawalValue = cashierClosureModel.CashWithdrawalTotalValue,
                AverageTicketPerHead = cashierClosureModel.AverageTicketPerHead,
                HeadCount = cashierClosureModel.HeadCount,
                PrintAverageTicketValues = cashierClosureModel.PrintAverageTicketValues,
                SubTotalValue = cashierClosureModel.SubTotalValue,
                TotalGrossValue = cashierClosureModel.GrossTotalValue,
                TotalServiceChargeValue = cashierClosureModel.ServiceChargeTotalValue,
                TotalTipToWaiterValue = cashierClosureModel.TipToWaiterTotalValue,
                TotalSalesValue = cashierClosureModel.SalesTotalValue,
                Items = cashierClosureModel.ItemsCashierClosure?.Select(n => new Printer.Application.Models.Item
                {
                    Description = n.Description,
                    IsCombo = n.IsCombo,
                    Quantity = n.Quantity,
                    SellValue = n.SellValue,
                    TotalValue = n.TotalValue,
                    RootMarketingClassificationName = n.RootMarketingClassificationName
                }).ToList()
            };

            return cashierClosure;
        }

        /// <summary>
        /// Customer-credit variant. Its payment list comes from
        /// CashierBalancingCustomerCreditPaymentForms through a null-conditional, so a null list
        /// gives null Payments rather than an exception. Opening, supply, withdrawal, discount,
        /// cancellation and reported-total fields are left at their defaults.
        /// </summary>
        private static Printer.Application.Models.CashierClosure FillCashierClosureCustomerCredit(
            CashierClosureModel cashierClosureCustomerCredit)
        {
            // Here the drawer total is just the sales total. Tips and service charge are still
            // copied into their own fields below but are not added to it.
            var totalValueDrawer = cashierClosureCustomerCredit.SalesTotalValue;

            var customerCreditCashierClosure = new Printer.Application.Models.CashierClosure
            {
                Payments = cashierClosureCustomerCredit.CashierBalancingCustomerCreditPaymentForms?.Select(n =>
                    new Printer.Application.Models.PaymentForm
                    {
                        Name = n.PaymentFormName,
                        ReportedValue = n.ReportedValue,
                        Value = n.RegisteredValue
                    }).ToList(),
                TotalValueDrawer = totalValueDrawer,
                AverageTicketPerHead = cashierClosureCustomerCredit.AverageTicketPerHead,
                HeadCount = cashierClosureCustomerCredit.HeadCount,
                PrintAverageTicketValues = cashierClosureCustomerCredit.PrintAverageTicketValues,
                SubTotalValue = cashierClosureCustomerCredit.SubTotalValue,
                TotalGrossValue = cashierClosureCustomerCredit.GrossTotalValue,
                TotalServiceChargeValue = cashierClosureCustomerCredit.ServiceChargeTotalValue,
                TotalTipToWaiterValue = cashierClosureCustomerCredit.TipToWaiterTotalValue,
                TotalSalesValue = cashierClosureCustomerCredit.SalesTotalValue,
                Items = cashierClosureCustomerCredit.ItemsCashierClosure?.Select(n => new Printer.Application.Models.Item
                {
                    Description = n.Description,
                    IsCombo = n.IsCombo,
                    Quantity = n.Quantity,
                    SellValue = n.SellValue,
                    TotalValue = n.TotalValue,
                    RootMarketingClassificationName = n.RootMarketingClassificationName
                }).ToList()
            };

            return customerCreditCashierClosure;
        }

        /// <summary>
        /// Builds the printable sale. Coupon, NfceReturn, Items and PaymentForms may each be null:
        /// the dependent fields become null, and Contingencia and VlrTotalTributos fall back to
        /// false and 0.
        /// </summary>
        private static Sale FillSale(SaleModel sale, ConsumerModel consumer = null)
        {
            // CouponQueryKey uses CancelAccessKey only for a cancelled sale whose CancelAccessKey
            // is non-empty; a cancelled sale with an empty cancel key, and any sale that is not
            // cancelled, print AccessKey. EmissionDate prefers the coupon's date whenever a Coupon
            // exists. In each payment, ReportedValue and Value are both set from the same n.Value.
            var printSale = new Sale
            {
                CfeNumber = sale.OperationOrderCode?.ToString(),
                ChangeValue = sale.ChangeValue,
                CouponCfeTotalValue = sale.TotalValue,
                Consumer = new Consumer
                {
                    ConsumerName = consumer?.Name,
                    CouponConsumerCpfCnpj = consumer?.CpfCnpj
                },
                CouponEmissionDate = sale.Coupon?.EmissionDate,
                CouponQrcodeSignature = sale.Coupon?.QrCodeSignature,
                CouponQueryKey = sale.IsCancelled
                    ? string.IsNullOrEmpty(sale.CancelAccessKey) ? sale.AccessKey : sale.CancelAccessKey
                    : sale.AccessKey,
                EmissionDate = sale.Coupon != null
                    ? Convert.ToDateTime(sale.Coupon?.EmissionDate)
                    : Convert.ToDateTime(sale.EmissionDate),
                TotalValue = sale.TotalValue,
                DiscountValue = sale.CashierClosureDiscountValue,
                DiscountPromotionalValue = sale.CashierClosureDiscountPromotionValue,
                IsOrder = sale.IsOrder,
                Observation = sale.Observation,
                NfceReceiptNumber = sale.NfceReceiptNumber,
                NfceReceiptSeries = sale.NfceReceiptSeries,
                Contingencia = sale.NfceReturn?.Contingencia ?? false,
                DataHoraAut = sale.NfceReturn?.DataHoraAut,
                ProtocoloAut = sale.NfceReturn?.ProtocoloAut,
                QrCode = sale.NfceReturn?.QrCode,
                UrlConsultaNfce = sale.NfceReturn?.UrlConsultaNFCe,
                VlrTotalTributos = sale.NfceReturn?.VlrTotalTributos ?? 0,
                IbptMessage = sale.IbptMessage,
                PasswordOrder = sale.PasswordOrder,
                OrderCheckCodes = sale.OrderCheckCodes,
                IsCredit = sale.IsCredit,
                AdditionValue = sale.CashierClosureAdditionValue,
                FiscalCouponCustomerInformation = sale.FiscalCouponCustomerInformation,
                FiscalCouponFiscalInformation = sale.FiscalCouponFiscalInformation,
                Items = sale.Items?.Select(n =>
                    new SaleItem
                    {
                        TotalValue = n.TotalValue,
                        Quantity = n.Quantity,
                        ProductName = n.ProductShortName,
                        SellValue = n.SellValue,
                        Barcode = n.ProductBarCode,
                        ProductUnitAcronym = n.ProductUnitAcronym,
                        OrderCheckCode = n.OrderCheckCode,
                        OrderCheckIsGroup = n.OrderCheckIsGroup,
                        Discount = n.DiscountItemValue
                    }).ToList(),
                Payments = sale.PaymentForms?.Select(n =>
                    new PaymentForm
                    {
                        ReportedValue = n.Value,
                        PaymentGroupName = n.PaymentGroupName,
                        PaymentTermName = n.PaymentTermName,
                        Name = n.Name,
                        Value = n.Value
                    }).ToList()
            };

            return printSale;
        }

        /// <summary>
        /// Shared header builder for the cash-movement, sale and closure slips. company, pos,
        /// currentOperator and cashierOpening are dereferenced directly and must not be null, while
        /// company.MainAddress may be null.
        /// </summary>
        private static HeaderInformation FillHeaderInformation(CompanyModel company,
                                                               PosModel pos,
                                                               CollaboratorModel currentOperator,
                                                               CashierOpeningModel cashierOpening,
                                                               DateTime emissionDateTime)
        {
            // Addresses joins line and number with ", ", so "Main St" and "10" give "Main St, 10";
            // with no MainAddress both parts are null and the text is just ", ". Opening time and
            // movement date are copied as stored, and only the emission time passed in has been
            // converted to local time by the callers.
            var headerInformation = new HeaderInformation
            {
                Header = new HeaderModel
                {
                    Cnpj = company.DocumentNumber,
                    Addresses = company.MainAddress?.AddressLine1 + ", " + company.MainAddress?.AddressNumber,
                    CityName = company.MainAddress?.CityName,
                    Neighborhood = company.MainAddress?.Neighborhood,
                    StateRegistration = company.MainAddress?.StateAcronym,
                    TradingName = company.TradingName,
                    ZipCode = company.MainAddress?.ZipCode
                },
                Footer = new FooterModel
                {
                    OperatorLogin = currentOperator.OperatorLogin,
                    OperatorName = currentOperator.Name,
                    PosCode = pos.Code,
                    PosVersion = pos.PosVersion
                },
                CashierOpeningDateTime = cashierOpening.OpeningDateTime,
                MovementDate = cashierOpening.MovementDate,
                SatDeviceSerialNumber = pos.SatDeviceSerialNumber,
                EmissionDate = emissionDateTime
            };

            return headerInformation;
        }

        /// <summary>
        /// The pos argument is not used; the drawer command goes to the printer service without
        /// arguments.
        /// </summary>
        public Task<bool> OpenDrawer(PosModel pos)
        {
            return _printerBaseService.OpenDrawer();
        }

        /// <summary>
        /// Delivery orders are already in the printer library's model, so the package is forwarded
        /// without mapping.
        /// </summary>
        public Task<bool> PrintOrderCenterPackage(DeliveryOrder package)
        {
            return _printerBaseService.PrintOrderCenter(package);
        }

        /// <summary>
        /// Same as PrintOrderCenterPackage, but routed to the printer service's remote order-center
        /// print.
        /// </summary>
        public Task<bool> PrintOrderRemotePackage(DeliveryRemotePrintingPackage package)
        {
            return _printerBaseService.PrintOrderCenterRemote(package);
        }

        /// <summary>
        /// Builds its header inline instead of through FillHeaderInformation, so only the trading
        /// name, operator login, POS code and version, and movement date are filled. saleItems must
        /// not be null.
        /// </summary>
        public async Task<bool> PrintItemsTicket(DateTime movementDate, string companyName, string posCode, string posVersion, string operatorLogin, List<SaleItemModel> saleItems)
        {
            // EmissionDate is the device's current local time, not a time taken from any sale or
            // cashier record.
            var headerInformation = new HeaderInformation
            {
                Header = new HeaderModel
                {
                    TradingName = companyName
                },
                Footer = new FooterModel
                {
                    OperatorLogin = operatorLogin,
                    PosCode = posCode,
                    PosVersion = posVersion

                },
                MovementDate = movementDate,
                EmissionDate = DateTime.Now
            };

            // Each sale item becomes one ticket line with its product name, quantity and unit sell
            // value.
            var ticket = new TicketModel
            {
                Items = saleItems.Select(n => new TicketModelItem
                {
                    SellValue = n.SellValue,
                    ItemName = n.ProductName,
                    ItemQuantity = n.Quantity
                }).ToList()
            };
            // The printer call is awaited, so any exception it throws propagates to the caller;
            // when it completes, the method reports true.
            await _printerBaseService.PrintItemTicket(headerInformation, ticket);
            return true;
        }

        /// <summary>
        /// receiptText is not read, and the method returns an already-completed task whose result
        /// is true.
        /// </summary>
        public Task<bool> PrintTefReceipt(List<string> receiptText)
        {

            return Task.FromResult(true);
        }



        #endregion
    }
}
