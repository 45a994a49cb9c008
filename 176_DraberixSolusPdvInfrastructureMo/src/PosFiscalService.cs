/*
 * Maps point-of-sale company, terminal, sale and consumer models onto the fiscal library's types
 * and uses FiscalBaseService to issue or cancel a fiscal document. Both public operations first
 * refill one shared FiscalConfiguration from the terminal and company, then build the payload with
 * the Fill helpers and call the service. Because that configuration is a single instance field
 * that CompleteSale also increments, concurrent calls on one instance would overwrite each other's
 * settings. CancelSale additionally replaces the service instance that later calls use.
 */
using Draberix.Fiscal.Application.Enums;
using Draberix.Fiscal.Application.Model;
using Draberix.Fiscal.Application.Services;
using Draberix.Fiscal.Infrastructure.Services;
using Draberix.Solus.Pdv.Application.Services;
using Draberix.Solus.Pdv.Application.ViewModels.Models;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using FiscalResult = Draberix.Solus.Pdv.Application.ViewModels.Models.FiscalResult;

namespace Draberix.Solus.Pdv.Infrastructure.Mobile.Services
{
    public class PosFiscalService : IPosFiscalService
    {
        #region Properties

        /// <summary>
        /// Not readonly because CancelSale swaps in a fresh FiscalBaseService before each
        /// cancellation.
        /// </summary>
        private IFiscalBaseService _fiscalBaseService;
        /// <summary>
        /// The reference is fixed, but its contents are rewritten by FiscalConfiguration at the
        /// start of each operation.
        /// </summary>
        private readonly FiscalConfiguration _fiscalConfiguration;

        #endregion Properties
        #region Constructor

        public PosFiscalService()
        {
            _fiscalBaseService = new FiscalBaseService();
            _fiscalConfiguration = new FiscalConfiguration();
        }

        #endregion Constructor

        #region Methods Async

        /// <summary>
        /// Tries to issue the sale up to three times. On success it returns a FiscalResult with
        /// Code 1 and Completed set; otherwise it returns the last failure's details.
        /// </summary>
        public async Task<FiscalResult> CompleteSale(CompanyModel company,
            PosModel pos,
            SaleModel sale,
            ConsumerModel consumer,
            double discountPromotionValue)
        {
            FiscalConfiguration(pos, company, sale);
            var result = new FiscalResult();

            // Upper-casing makes the match case-insensitive, so "Simples Nacional" matches; a null
            // TaxRegimeName throws here before any fiscal call.
            var isSimpleNational = company.TaxRegimeName.ToUpper().Contains("SIMPLES");
            var fiscalProducts = FillFiscalProducts(sale.Items, isSimpleNational);
            var fiscalConsumer = FillFiscalConsumer(consumer);
            var satPayments = FillSatPayments(sale.PaymentForms);
            var satTotal = FillSatTotal(sale, discountPromotionValue);
            var satCompany = FillFiscalCompany(company);
            var fiscalSale = new FiscalSale
            {
                Company = satCompany,
                Consumer = fiscalConsumer,
                FiscalTotal = satTotal,
                Payments = satPayments,
                SaleItems = fiscalProducts
            };

            // Retry trace: starting with receipt number 100, a duplicate rejection moves it to 101
            // and a second moves it to 102. A third duplicate at attempt 3 no longer retries and
            // is reported as a failure carrying number 102.
            var attempts = 1;
            while (attempts <= 3)
            {
                var finishSale = await _fiscalBaseService.CompleteSale(_fiscalConfiguration, fiscalSale);
                // Code 1 is the only value treated as success, and the receipt number reported is
                // the one in effect after any retries.
                if (finishSale.Code == 1)
                {
                    result.Code = 1;
                    result.Coupon = finishSale.Coupon;
                    result.NfceReturn = finishSale.NfceReturn;
                    result.Completed = true;
                    result.NfceReceiptNumber = _fiscalConfiguration.NfceReceiptNumber;
                    result.Sale = finishSale.Sale;
                    break;
                }
                // Only failures whose message contains one of these markers are retried, and each
                // retry uses the next receipt number. A null message or any other text ends the
                // loop immediately.
                if (finishSale.Message != null && (finishSale.Message.Contains("Duplicidade") ||
                    finishSale.Message.Contains("NfeCancelado")) && attempts < 3)
                {
                    _fiscalConfiguration.NfceReceiptNumber += 1;
                    attempts++;
                    continue;
                }

                // A failure copies the fiscal response as is and builds ErrorMessage as code then
                // message; for example, Code 5 with message X gives "5 X".
                result.Message = finishSale.Message;
                result.NfceReceiptNumber = _fiscalConfiguration.NfceReceiptNumber;
                result.NfceReturn = finishSale.NfceReturn;
                result.Message = finishSale.Message;
                result.Code = finishSale.Code;
                result.Coupon = finishSale.Coupon;
                result.Completed = finishSale.Completed;
                result.ErrorMessage = $"{finishSale.Code} {finishSale.Message}";
                break;
            }

            return result;
        }
        /// <summary>
        /// Unlike CompleteSale, this returns the fiscal library's own result type directly, adding
        /// an ErrorMessage only on failure.
        /// </summary>
        public async Task<Draberix.Fiscal.Application.Model.FiscalResult> CancelSale(CompanyModel company, 
            PosModel pos, 
            string accessKey,
            string clientCpfCnPj)
        {
            // Without an access key the fiscal flags are cleared, so the setup below gives
            // FiscalType.None.
            if (string.IsNullOrEmpty(accessKey) && (pos.IsSatDeviceInstalled == true || pos.IsDraberixServiceInstalled == true || pos.IsNfceInstalled == true))
            {
                pos.IsSatDeviceInstalled = false;
                pos.IsDraberixServiceInstalled = false;
                pos.IsNfceInstalled = false;
            }

            // With an access key but no emitter flag set, the cancellation is refused with Code -1
            // and the fiscal service is never called.
            if (!string.IsNullOrEmpty(accessKey) && pos.IsSatDeviceInstalled != true && pos.IsDraberixServiceInstalled != true &&
                pos.IsNfceInstalled != true)
            {
                return new Draberix.Fiscal.Application.Model.FiscalResult
                {
                    Completed = false,
                    Code = -1,
                    ErrorMessage = "Emissor Fiscal não configurado",
                    Message = "Eissor Fiscal não configurado"
                };
            }

            // No sale is passed, so the configuration's receipt number and series are reset to 0
            // and empty.
            FiscalConfiguration(pos, company);
            var fiscalCompany = FillFiscalCompany(company);
            // Because the field is replaced, this new instance also serves later CompleteSale
            // calls.
            _fiscalBaseService = new FiscalBaseService();
            var cancelSale = await _fiscalBaseService.CancelSale(fiscalCompany, _fiscalConfiguration, accessKey, clientCpfCnPj);
            if (cancelSale.Code != 1)
            {
                cancelSale.ErrorMessage = $"{cancelSale.Code} {cancelSale.Message}";
            }
            return cancelSale;
        }
        #endregion Methods Async

        #region Private Methods

        /// <summary>
        /// Rewrites the shared configuration. The emitter type follows a fixed priority of network
        /// service, then SAT, then NFC-e, then none, with null flags counting as false; for
        /// example, a terminal with both SAT and NFC-e flagged gets FiscalType.Sat.
        /// </summary>
        private void FiscalConfiguration(PosModel pos, CompanyModel company, SaleModel sale = null)
        {
            _fiscalConfiguration.SimplifiedId = company.SimplifiedId.GetValueOrDefault();
            _fiscalConfiguration.CompanyId = company.Id.HasValue ? company.Id.GetValueOrDefault() : System.Guid.Empty;
            _fiscalConfiguration.CnpjSoftwareHouse = null;
            _fiscalConfiguration.FiscalType = pos.IsDraberixServiceInstalled.GetValueOrDefault() ?
                FiscalType.NetworkService : pos.IsSatDeviceInstalled.GetValueOrDefault() ?
                FiscalType.Sat : pos.IsNfceInstalled.GetValueOrDefault() ?
                FiscalType.Nfce : FiscalType.None;
            _fiscalConfiguration.PdvNumber = pos.Code;
            _fiscalConfiguration.SatSignatureAc = pos.SatDeviceSignAc;
            _fiscalConfiguration.SatActivationCode = pos.SatDeviceActivationCode;
            _fiscalConfiguration.SatManufactory = pos.SatModelName;
            _fiscalConfiguration.NetworkServiceAddress = pos.DraberixServiceAddress;
            _fiscalConfiguration.NfceReceiptNumber = sale?.NfceReceiptNumber ?? 0;
            _fiscalConfiguration.NfceReceiptSeries = sale?.NfceReceiptSeries ?? "";
            _fiscalConfiguration.IsAndroidPlatform = true;
        }
        /// <summary>
        /// A null MainAddress yields a company address with null text fields and number 0. The
        /// house number is parsed from text, so "120" gives 120, while "120A" or an empty value
        /// gives 0.
        /// </summary>
        public FiscalCompany FillFiscalCompany(CompanyModel company)
        {
            var addressModel = company.MainAddress;
            return new FiscalCompany
            {
                Cnpj = company.DocumentNumber,
                Address = company.MainAddress?.AddressLine1, 
                Name = company.Name, 
                TradingName = company.TradingName, 
                StateRegistration = company.StateRegistration, 
                MunicipalRegistration = company.MunicipalRegistration, 
                TaxRegimeName = company.TaxRegimeName, 
                CompanyAddress = new FiscalCompanyAddress
                {
                    AddressLine1 = addressModel?.AddressLine1,
                    AddressLine2 = addressModel?.AddressLine2,
                    AddressNumber = addressModel == null ? 0 : int.TryParse(addressModel.AddressNumber, out var num) ? num : 0,
                    CityName = addressModel?.CityName,
                    CountryName = addressModel?.CountryName,
                    IsMain = true,
                    Neighborhood = addressModel?.Neighborhood,
                    StateAcronym = addressModel?.StateAcronym,
                    StateName = addressModel?.StateName,
                    ZipCode = addressModel?.ZipCode,
                    CityCode = addressModel?.CityCode,
                    CountryCode = addressModel?.CountryCode,
                    StateCode = addressModel?.StateCode
                }
            };
        }
        /// <summary>
        /// Produces one FiscalSaleItem per item in order, including cancelled items with their
        /// IsCancelled flag, and DiscountValue comes from TotalDiscountValue. A FiscalRuleItem is
        /// always created and holds nulls when the item has no rule, except the
        /// determination-method and exemption-reason codes, which default to 0.
        /// </summary>
        public List<FiscalSaleItem> FillFiscalProducts(List<SaleItemModel> product, bool simpleNational)
        {
            return product.Select(n => new FiscalSaleItem
            {
                ProductBarCode = n.ProductBarCode,
                CestCode = n.CestCode,
                Name = n.Name,
                Quantity = n.Quantity,
                ProductUnitAcronym = n.ProductUnitAcronym,
                SellValue = n.SellValue,
                NcmCode = n.NcmCode,
                IsCancelled = n.IsCancelled,
                TotalValue = n.TotalValue,
                AdditionValue = n.AdditionValue,
                DiscountValue = n.TotalDiscountValue,
                FiscalRule = new FiscalRuleItem
                {
                    CfopCode = n.FiscalRule?.CfopCode,
                    CstIcmsCode = n.FiscalRule?.CstIcmsCode,
                    CstPisCode = n.FiscalRule?.CstPisCode,
                    CstCofinsCode = n.FiscalRule?.CstCofinsCode,
                    PisAliquot = n.FiscalRule?.PisAliquot,
                    CofinsAliquot = n.FiscalRule?.CofinsAliquot,
                    FiscalScenarioCstOriginCode = n.FiscalRule?.FiscalScenarioCstOriginCode,
                    IcmsAliquot = n.FiscalRule?.IcmsAliquot,
                    IcmsDeterminationMethodCode = (n.FiscalRule?.IcmsDeterminationMethodCode).GetValueOrDefault(),
                    IcmsExemptionPercentage = n.FiscalRule?.IcmsExemptionPercentage,
                    IcmsExemptionReasonCode = (n.FiscalRule?.IcmsExemptionReasonCode).GetValueOrDefault(),
                    IcmsFcp = n.FiscalRule?.IcmsFcp,
                    IcmsReduction = n.FiscalRule?.IcmsReduction
                }
            }).ToList();
        }
        public FiscalConsumer FillFiscalConsumer(ConsumerModel consumer)
        {
            // A null consumer yields an empty FiscalConsumer instead of null, so the sale always
            // carries a consumer object.
            var component = new FiscalConsumer();
            if (consumer == null) return component;
            component.Name = consumer.Name;
            component.CpfCnpj = consumer.CpfCnpj;
            return component;
        }
        public List<FiscalPayments> FillSatPayments(List<SalePaymentFormModel> payments)
        {
            // Each payment becomes a FiscalPayments entry whose description is the form's name,
            // with value and change converted to decimal.
            return payments.Select(n => new FiscalPayments
            {
                Value = (decimal)n.Value,
                Description = n.Name,
                ChangeValue = (decimal)n.ChangeValue
            }).ToList();
        }
        /// <summary>
        /// The promotion discount is added to the sale's own discount; for example, 5.0 plus 2.5
        /// gives a DiscountValue of 7.5. The addition value passes through unchanged.
        /// </summary>
        public FiscalTotal FillSatTotal(SaleModel sale, double discountPromotionValue)
        {
            return new FiscalTotal
            {
                DiscountValue = sale.DiscountValue + discountPromotionValue,
                AdditionValue = sale.AdditionValue
            };
        }

        #endregion Private Methods
    }
}
