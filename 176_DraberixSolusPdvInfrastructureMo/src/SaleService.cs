/*
 * Builds SaleModel records for a point of sale from the in-progress operation state, from delivery
 * orders, and from cash openings, withdrawals and supplies, spreading a sale-level discount or
 * surcharge over the items with DiscountsDivision or AdditionDivision. SaveSale stores each
 * finished sale in two places: the whole list under the "sales" key of the Akavache user-account
 * cache, read and rewritten while SalesCache is held, and a JSON file in a sales/year/Month/day
 * folder tree that is pruned of old files. Sales saved without a movement tag also go into the
 * "OperationStateSales" list, which GetLastSales filters and ResetOperationStateSales clears.
 * FillCompleteFiscalSale later copies fiscal results onto a built sale, FillNfCeReceiptNumber
 * keeps NFC-e numbering state on the OperationStateModel, and GenerateCacheExchangeList suggests
 * cash amounts to hand over.
 */
using Draberix.Solus.Pdv.Application.Services;
using System;
using System.Collections.Generic;
using System.IO;
using System.Reactive.Linq;
using System.Threading.Tasks;
using Akavache;
using Draberix.Solus.Pdv.Application.ViewModels.Models;
using System.Linq;
using System.Threading;
using Draberix.Solus.Pdv.Core.Validators;
using Draberix.Solus.Pdv.Core.Helpers;
using System.Globalization;
using Newtonsoft.Json;

namespace Draberix.Solus.Pdv.Infrastructure.Mobile.Services
{
    /// <summary>
    /// Instances keep only the injected helpers and fixed denomination tables, so state that lasts
    /// between calls lives in the blob cache, the sales folder tree, the shared SalesCache
    /// semaphore and the OperationStateModel passed in. Most builders return Task.FromResult, so
    /// their tasks are already complete and the GetAwaiter().GetResult() calls on DiscountsDivision
    /// and AdditionDivision below do not block.
    /// </summary>
    public class SaleService : ISaleService
    {
        /// <summary>
        /// Used only by GetSale, to encrypt the customer card id of a customer-credit sale.
        /// </summary>
        private readonly IEncryptionValidator _encryptionValidation;
        /// <summary>
        /// Supplies SignificantTruncate, the first step when DiscountsDivision and AdditionDivision
        /// turn an amount into a percentage.
        /// </summary>
        private readonly IDoubleHelper _doubleHelper;
        /// <summary>
        /// Supplies NormalizeAccentedChars, so OrderCenterFillPaymentForms can compare payment-form
        /// names without accents.
        /// </summary>
        private readonly IStringHelper _stringHelper;
        /// <summary>
        /// Cap on suggestions from GenerateCacheExchangeList: each of its two loops stops once this
        /// many amounts are listed, and the exact purchase value is prepended only when fewer were
        /// found.
        /// </summary>
        private readonly int _maxCount = 5;
        /// <summary>
        /// Note values in ascending order; GenerateCacheExchangeList walks them from the smallest
        /// up and may stop early at the cap, so the order decides which suggestions survive.
        /// </summary>
        private readonly List<double> _moneyBankNotesCombination = new List<double> { 5, 10, 20, 50, 100, 200 };
        /// <summary>
        /// Coin values, also ascending, used only when the purchase has a fractional part.
        /// </summary>
        private readonly List<double> _moneyCoins = new List<double> { 0.10, 0.25, 0.50, 1.00 };

        /// <summary>Held while the "sales" cache is read and written back (here and in SyncManagerService.SyncSale).</summary>
        internal static readonly SemaphoreSlim SalesCache = new SemaphoreSlim(1, 1);

        public SaleService(IEncryptionValidator encryptionValidation, IDoubleHelper doubleHelper, IStringHelper stringHelper)
        {
            _encryptionValidation = encryptionValidation;
            _doubleHelper = doubleHelper;
            _stringHelper = stringHelper;
        }

        /// <summary>
        /// Returns the stored sales list, or null rather than an empty list when the "sales" key
        /// has never been written. The key list is checked first because Akavache's GetObject
        /// raises KeyNotFoundException for a missing key instead of returning null.
        /// </summary>
        public async Task<IEnumerable<SaleModel>> GetSales()
        {
            var blob = BlobCache.UserAccount;

            // GetAllKeys emits a single list; FirstOrDefaultAsync yields it, or null if the
            // sequence completes empty, which the null check below covers.
            var keys = await blob.GetAllKeys().FirstOrDefaultAsync();

            if (keys != null && keys.Contains("sales"))
            {
                return await blob.GetObject<IEnumerable<SaleModel>>("sales");
            }

            return null;
        }

        /// <summary>
        /// Same pattern as GetSales for the "OperationStateSales" key, so it also returns null when
        /// nothing was stored or after ResetOperationStateSales invalidated the key.
        /// </summary>
        public async Task<IEnumerable<SaleModel>> GetOperationStateSales()
        {
            var blob = BlobCache.UserAccount;

            var keys = await blob.GetAllKeys().FirstOrDefaultAsync();

            if (keys != null && keys.Contains("OperationStateSales"))
            {
                return await blob.GetObject<IEnumerable<SaleModel>>("OperationStateSales");
            }

            return null;
        }

        /// <summary>
        /// Appends a sale to the persisted list and writes its JSON file. A non-empty movement tag
        /// becomes part of the file name and skips the operation-state update at the end.
        /// </summary>
        public async Task SaveSale(SaleModel sale, string movement = "")
        {
            var blob = BlobCache.UserAccount;

            // Starts empty, so the first save ever writes a one-element list.
            var sales = new List<SaleModel>();

            var allSales = new List<SaleModel>();

            // The cached list is read, extended and written back in full, one save or sync at a time.
            await SalesCache.WaitAsync();
            try
            {
                // GetSales does not take SalesCache itself, which matters here because
                // SemaphoreSlim is not re-entrant and a nested WaitAsync on it would never
                // complete.
                var currentSales = await GetSales();

                if (currentSales != null) sales = currentSales.ToList();

                sales.Add(sale);

                // The file is written before the cache insert. SaveSaleFile catches its own
                // exceptions and reports them as false, and that result is not checked, so a
                // failed file write still lets the cache insert run. After ConfigureAwait(false)
                // the rest of the method may continue on a pool thread.
                await SaveSaleFile(sale, movement).ConfigureAwait(false);

                // The entire list, old entries plus the new one, replaces the stored value;
                // without the semaphore two concurrent saves could each read the same old list,
                // and one sale would be lost.
                await blob.InsertObject("sales", sales.AsEnumerable());
            }
            finally
            {
                SalesCache.Release();
            }

            // Runs after the semaphore is released. Only saves without a movement tag reach the
            // operation-state list that GetLastSales reads.
            if (string.IsNullOrEmpty(movement))
            {
                var currentOperationSales = await GetOperationStateSales();

                if (currentOperationSales != null)
                {
                    allSales = currentOperationSales.ToList();

                    // An entry with the same Id is removed and the sale is re-added at the end, so
                    // saving the same sale twice replaces it instead of listing it twice.
                    if (allSales.Exists(n => n.Id == sale.Id)) allSales.Remove(allSales.FirstOrDefault(n => n.Id == sale.Id));
                }

                allSales.Add(sale);

                await blob.InsertObject("OperationStateSales", allSales.AsEnumerable());
            }
        }

        /// <summary>
        /// Turns the current cart, payments, discounts and surcharge on an OperationStateModel into
        /// a SaleModel. The state is changed as a side effect: cart item ids are regenerated, and
        /// FillNfCeReceiptNumber may update the receipt series and counters. Nothing is stored
        /// here; SaveSale does that.
        /// </summary>
        public Task<SaleModel> GetSale(OperationStateModel operationState)
        {
            // Sum of the cart lines, rounded to cents with banker's rounding and made positive. It
            // is the base both for the change value and for the percentage split done at the end.
            var totalCartItems = Math.Abs(Math.Round(operationState.CartItems.Sum(n => n.TotalValue), 2, MidpointRounding.ToEven));

            // Change is the amount by which the payments exceed the net total. Example: cart
            // 100.00, addition 10.00, coupon 5.00, promotions 3.00 and payments 120.00 give (102 -
            // 120) * -1 = 18.00. Math.Abs drops the sign, so payments of 100.00 against the same
            // 102.00 total give 2.00.
            var changeValue = Math.Abs(Math.Round((totalCartItems + operationState.CurrentAddition
                                          - operationState.CurrentDiscountCoupon
                                          - operationState.PromotionsDiscount
                                          - operationState.CurrentPayments.Sum(n => n.Value.GetValueOrDefault())) * -1, 2, MidpointRounding.ToEven));

            // Order-mode sales take no NFC-e number; otherwise the number comes from the counters
            // on operationState.
            var nfceReceiptNumber = operationState.IsOrderMode ? 0 : FillNfCeReceiptNumber(operationState);

            // Local time is stored on the sale. The UTC copy below is formatted as yyyyMMddHHmmss
            // and passed to EncryptString together with the card id.
            var emissionDate = DateTime.Now;

            var emissionTimeUtc = TimeZoneInfo.ConvertTimeToUtc(emissionDate);

            // Coupon and promotion discounts are netted against the addition, so at most one of
            // the two stays above zero. Example: discount 8.00 with addition 10.00 leaves addition
            // 2.00 and discount 0; discount 10.00 with addition 4.00 leaves discount 6.00 and
            // addition 0; equal amounts both become 0.
            var discountValue = operationState.CurrentDiscountCoupon + operationState.PromotionsDiscount;

            var additionValue = operationState.CurrentAddition;

            if (discountValue > additionValue)
            {
                discountValue -= additionValue;
                additionValue = 0;
            }
            else
            {
                additionValue -= discountValue;
                discountValue = 0;
            }

            // Fresh ids are written onto the cart items themselves, so the state changes and each
            // call gives the items new ids; the sale items below copy these ids.
            foreach (var cat in operationState.CartItems)
            {
                cat.Id = Guid.NewGuid();
            }

            // SaleIndex is one above the customer-credit counter while a credit is in progress,
            // and one above the sale counter otherwise. MovementTypeId picks code "211" for a
            // customer credit, "200" for an order check linked to a customer, and "100" otherwise.
            // BuyValue and TotalValue use the un-netted addition and discounts, while
            // DiscountValue and AdditionValue hold the netted pair. With NFC-e installed, an
            // item's TotalValue adds its own discount back while GrossValue stays at the line
            // total. CardId is encrypted only during a customer credit and is empty otherwise.
            var sale = new SaleModel
            {
                SaleIndex = operationState.CustomerCreditInProgress ? operationState.CurrentSaleCustomerCreditId + 1 : operationState.CurrentSaleId + 1,
                Id = Guid.NewGuid(),
                CompanyId = operationState.Company.SimplifiedId,
                PointOfSaleVersion = operationState.Pos.PosVersion,
                IntegrationCode = null,
                MovementTypeId = !operationState.CustomerCreditInProgress
                ? operationState.CurrentOrderCheck == null
                    ? operationState.MovementTypes.Find(n => n.Code == "100").Id ?? Guid.Empty
                    : operationState.CurrentOrderCheck.LinkedCustomer == false
                        ? operationState.MovementTypes.Find(n => n.Code == "100").Id ?? Guid.Empty
                        : operationState.MovementTypes.Find(n => n.Code == "200").Id ?? Guid.Empty
                    : operationState.MovementTypes.Find(n => n.Code == "211").Id ?? Guid.Empty,
                Name = "Jesus",
                CustomerId = operationState.CurrentConsumer?.CustomerId,
                BuyValue = Math.Abs(Math.Round(totalCartItems + operationState.CurrentAddition - operationState.PromotionsDiscount - operationState.CurrentDiscountCoupon, 2, MidpointRounding.ToEven)),
                DiscountValue = discountValue,
                DiscountPromotionValue = 0,
                AdditionValue = additionValue,
                CashierClosureAdditionValue = operationState.CurrentAddition,
                CashierClosureDiscountPromotionValue = operationState.PromotionsDiscount,
                CashierClosureDiscountValue = operationState.CurrentDiscountCoupon,
                CpfCnpj = operationState.CurrentConsumer?.CpfCnpj,
                TotalValue = Math.Abs(Math.Round(totalCartItems + operationState.CurrentAddition - operationState.PromotionsDiscount - operationState.CurrentDiscountCoupon, 2, MidpointRounding.ToEven)),
                PaidValue = Math.Abs(Math.Round(operationState.CurrentPayments.Sum(n => n.Value.GetValueOrDefault()), 2, MidpointRounding.ToEven)),
                ChangeValue = Math.Abs(Math.Round(changeValue, 2, MidpointRounding.ToEven)),
                CashierOpeningId = operationState.CurrentCashierOpening.Id,
                OperationOrderCode = null,
                AccessKey = null,
                MovementDate = operationState.CurrentCashierOpening.MovementDate,
                EmissionDate = emissionDate,
                IsOrder = operationState.IsOrderMode,
                PointOfSaleId = operationState.Pos.Id,
                IsActive = true,
                IsCancelled = false,
                CancelDate = new DateTime(),
                PdvSimplifiedId = Guid.Empty,
                CancelAccessKey = null,
                CancelOperatorId = null,
                OperatorId = operationState.CurrentCollaborator.Id,
                Observation = null,
                NfceReceiptNumber = nfceReceiptNumber,
                NfceReceiptSeries = operationState.IsOrderMode ? "0" : operationState.Pos.NfceSerialNumber?.ToString(),
                IsNfce = operationState.Pos.IsNfceInstalled.GetValueOrDefault() && !operationState.IsOrderMode,
                IsSat = operationState.Pos.IsSatDeviceInstalled.GetValueOrDefault() || operationState.Pos.IsDraberixServiceInstalled.GetValueOrDefault(),
                IsCredit = operationState.CurrentOrderCheck?.LinkedCustomer == true,
                OrderCheckCode = operationState.CustomerCreditInProgress ? operationState.CurrentOrderCheck?.OrderCheckCode : 0,
                CardId = operationState.CustomerCreditInProgress ? _encryptionValidation.EncryptString(operationState.CustomerCardId, emissionTimeUtc.ToString("yyyyMMddHHmmss")) : "",
                FiscalCouponCustomerInformation = operationState.Pos.FiscalCouponCustomerInformation,
                FiscalCouponFiscalInformation = operationState.Pos.FiscalCouponFiscalInformation,
                Items = operationState.CartItems?.Select(n => new SaleItemModel
                {
                    Id = n.Id,
                    Name = n.ProductName,
                    ProductId = n.ProductId,
                    ProductBarCode = n.MainBarcode,
                    MarketingClassificationId = n.MarketingClassificationId,
                    OwnerProductId = n.OwnerProductId,
                    Quantity = n.Quantity,
                    CostValue = n.CostValue,
                    SellValue = Math.Abs(Math.Round(n.SellValue, 2, MidpointRounding.ToEven)),
                    DiscountValue = n.Discount,
                    DiscountItemValue = n.Discount,
                    TotalDiscountValue = n.Discount,
                    TotalValue = operationState.Pos.IsNfceInstalled.GetValueOrDefault() ? Math.Abs(Math.Round(n.TotalValue + n.Discount, 2, MidpointRounding.ToEven)) : Math.Abs(Math.Round(n.TotalValue, 2, MidpointRounding.ToEven)),
                    GrossValue = Math.Abs(Math.Round(n.TotalValue, 2, MidpointRounding.ToEven)),
                    IsCancelled = false,
                    EmissionDate = DateTime.Now,
                    MovementDate = operationState.CurrentCashierOpening.MovementDate,
                    ProductName = n.ProductName,
                    ProductShortName = n.ProductName,
                    ProductUnitAcronym = n.ProductUnitAcronym,
                    ProductGoalName = n.ProductGoalName,
                    NcmCode = n.NcmCode,
                    FiscalRule = new ProductFiscalRuleModel
                    {
                        CfopCode = n.ProductFiscalRule?.CfopCode,
                        CofinsAliquot = n.ProductFiscalRule?.CofinsAliquot,
                        CofinsOperationNatureCode = n.ProductFiscalRule?.CofinsOperationNatureCode,
                        CstCofinsCode = n.ProductFiscalRule?.CstCofinsCode,
                        CstIcmsCode = n.ProductFiscalRule?.CstIcmsCode,
                        CstIcmsTaxTypeName = n.ProductFiscalRule?.CstIcmsTaxTypeName,
                        CstIpiCode = n.ProductFiscalRule?.CstIpiCode,
                        CstPisCode = n.ProductFiscalRule?.CstPisCode,
                        FiscalScenarioCstOriginCode = n.ProductFiscalRule?.FiscalScenarioCstOriginCode,
                        IcmsAliquot = n.ProductFiscalRule?.IcmsAliquot,
                        IcmsDeterminationMethodCode = n.ProductFiscalRule?.IcmsDeterminationMethodCode,
                        IcmsExemptionPercentage = n.ProductFiscalRule?.IcmsExemptionPercentage,
                        IcmsExemptionReasonCode = n.ProductFiscalRule?.IcmsExemptionReasonCode,
                        IcmsFcp = n.ProductFiscalRule?.IcmsFcp,
                        IcmsReduction = n.ProductFiscalRule?.IcmsReduction,
                        Id = n.ProductFiscalRule?.Id,
                        IpiAliquot = n.ProductFiscalRule?.IpiAliquot,
                        PisAliquot = n.ProductFiscalRule?.PisAliquot,
                        PisOperationNatureCode = n.ProductFiscalRule?.PisOperationNatureCode,
                        SubstitutionIcmsAliquot = n.ProductFiscalRule?.SubstitutionIcmsAliquot,
                        SubstitutionIcmsDeterminationMethodCode = n.ProductFiscalRule?.SubstitutionIcmsDeterminationMethodCode,
                        SubstitutionIcmsFcp = n.ProductFiscalRule?.SubstitutionIcmsFcp,
                        SubstitutionIcmsMargin = n.ProductFiscalRule?.SubstitutionIcmsMargin,
                        SubstitutionIcmsReduction = n.ProductFiscalRule?.SubstitutionIcmsReduction,
                    },
                    CestCode = n.CestCode,
                    Observation = n.Observation,
                    NcmMunicipalTax = n.NcmMunicipalTax,
                    NcmStateTax = n.NcmStateTax,
                    NcmFederalTax = n.NcmFederalTax,
                    NcmImportTax = n.NcmImportTax,
                    RootMarketingClassificationName = n.RootMarketingClassificationName,
                    OrderCheckCode = n.OrderCheckCode,
                    OrderCheckIsGroup = n.OrderCheckIsGroup,
                    IsCombo = n.IsCombo,
                    ComboName = n.ComboName,
                    ComboId = n.ComboId,
                    ComboQuantity = n.ComboQuantity,
                    ComboObservation = n.ComboObservation,
                    OperatorId = n.SellerCode,
                    OperatorName = n.SellerLogin,
                    IsSplitOnSale = n.IsSplitOnSale,
                    ApplyServiceCharge = n.ApplyServiceCharge.GetValueOrDefault(),
                    ProductNotes = n.ProductNotes?.Select(p => new ProductNote
                    {
                        Id = p.Id,
                        IsRequired = p.IsRequired,
                        ProductNoteId = p.ProductNoteId,
                        ProductNoteName = p.ProductNoteName,
                        ProductNoteType = p.ProductNoteType
                    }).ToList(),
                    ProductPrinters = n.Printers?.Select(i => new ProductPrinter
                    {
                        Id = i.Id,
                        IpAddress = i.IpAddress,
                        MonitorCode = i.MonitorCode,
                        PrinterName = i.PrinterName,
                        Port = i.Port,
                        PrinterModelIsPanel = i.PrinterModelIsPanel,
                        PrinterModelName = i.PrinterModelName,
                        PrinterTypeName = i.PrinterTypeName,
                        WindowsPrinterName = i.WindowsPrinterName,
                        OrderOriginName = i.OrderOriginName,
                        PrinterId = i.PrinterId,
                        PrintIndividual = i.PrintIndividual,
                    }).ToList(),
                }).ToList(),
                PaymentForms = operationState.CurrentPayments.Select(n => new SalePaymentFormModel
                {
                    Id = n.Id ?? Guid.Empty,
                    Name = n.Name,
                    PaymentGroupName = n.PaymentGroupName,
                    PaymentFormId = n.PaymentFormId ?? Guid.Empty,
                    ChangeValue = n.ChangeValue.GetValueOrDefault(),
                    Value = Math.Abs(Math.Round(n.Value.GetValueOrDefault(), 2, MidpointRounding.ToEven)),
                    GrossValue = Math.Abs(Math.Round(n.Value.GetValueOrDefault(), 2, MidpointRounding.ToEven)),
                    PostExpenseFinanceAccount = n.PostExpenseFinanceAccount,
                    PostIncomeFinanceAccount = n.PostIncomeFinanceAccount,
                    PaymentTermName = n.PaymentTermName,
                    PaymentTermId = n.PaymentTermId ?? Guid.Empty,
                    PaymentGroupId = n.PaymentGroupId ?? Guid.Empty,
                    CdNsu = n.Nsu,
                    AdministratorTefName = n.AdministratorTefName,
                    AllowStone = n.AllowStone,
                    AllowTef = n.AllowTef,
                    IsSemParar = n.IsSemParar,
                    PaymentTypeName = n.PaymentTypeName,
                    Installments = n.Installments?.Select(i => new PaymentTermInstallmentModel
                    {
                        DueDay = i.DueDay,
                        Id = i.Id,
                        Number = i.Number,
                        Quota = i.Quota
                    }).ToList()
                }).ToList(),
            };
            // Sum of the per-item discounts copied from the cart, kept apart from the netted
            // sale-level discount.
            sale.DiscountItemValue = Math.Abs(Math.Round(sale.Items.Sum(n => n.DiscountValue), 2, MidpointRounding.ToEven));
            // The sale-level amount is spread over items only for NFC-e sales, orders, or SAT
            // sales with the company's integration flag on; other sales keep it only on the
            // header.
            if (sale.IsNfce || sale.IsOrder || (sale.IsSat && operationState.Company.Parameterization.IsOmieIntegrationEnabled))
            {
                if (discountValue > 0 || additionValue > 0)
                {
                    // After netting one of the pair is always zero, so this comparison picks
                    // DiscountsDivision for a net discount and AdditionDivision for a net
                    // surcharge. The percentage base is the cart total, not the net total. Both
                    // methods return already-completed tasks, so GetResult does not block.
                    sale.Items = discountValue > sale.AdditionValue ? DiscountsDivision(sale.Items, discountValue - sale.AdditionValue, totalCartItems).GetAwaiter().GetResult() : AdditionDivision(sale.Items, sale.AdditionValue - discountValue, totalCartItems).GetAwaiter().GetResult();

                    // For SAT with the integration flag, the header discount and addition are
                    // cleared here, so afterwards only the item fields carry them.
                    if (sale.IsSat && operationState.Company.Parameterization.IsOmieIntegrationEnabled)
                    {
                        sale.DiscountPromotionValue = 0;
                        sale.DiscountValue = 0;
                        sale.AdditionValue = 0;
                    }
                }
            }

            return Task.FromResult(sale);
        }

        /// <summary>
        /// Represents a cash opening as a SaleModel with movement code "101" and no items or
        /// payments, so it can be stored alongside sales. BuyValue, TotalValue and PaidValue all
        /// equal the rounded, positive opening value, and SaleIndex is 0. The sale Id is the
        /// opening's own Id, so a repeat SaveSale without a movement tag replaces the
        /// operation-state entry rather than adding one.
        /// </summary>
        public Task<SaleModel> GetCashierOpening(CashierOpeningModel currentCashierOpening, CompanyModel company, List<MovementTypeModel> movements)
        {
            var sale = new SaleModel
            {
                CashierOpeningId = currentCashierOpening.Id,
                SaleIndex = 0,
                Id = currentCashierOpening.Id,
                AdditionValue = 0,
                BuyValue = Math.Abs(Math.Round(currentCashierOpening.Value, 2, MidpointRounding.ToEven)),
                TotalValue = Math.Abs(Math.Round(currentCashierOpening.Value, 2, MidpointRounding.ToEven)),
                ChangeValue = 0,
                CompanyId = currentCashierOpening.CompanyId,
                DiscountValue = 0,
                EmissionDate = currentCashierOpening.OpeningDateTime,
                IsActive = true,
                IsCancelled = false,
                MovementDate = currentCashierOpening.MovementDate,
                MovementTypeId = movements.Find(n => n.Code == "101").Id ?? Guid.Empty,
                PaidValue = Math.Abs(Math.Round(currentCashierOpening.Value, 2, MidpointRounding.ToEven)),
                PointOfSaleId = currentCashierOpening.PointOfSaleId,
                OperatorId = currentCashierOpening.OperatorId,
                Name = "Jesus",
                CancelOperatorId = null,
                CancelAccessKey = null,
                CancelDate = new DateTime(),
                IntegrationCode = null,
                Items = null,
                PaymentForms = null,
                Observation = null,
                OperationOrderCode = null,
                PdvSimplifiedId = Guid.Empty,
                AccessKey = null
            };

            return Task.FromResult(sale);
        }

        /// <summary>
        /// Same shape as GetCashierOpening for a withdrawal, with movement code "102", the
        /// withdrawal's Id and emission date, the opening's movement date, and the withdrawal's
        /// Observation carried over.
        /// </summary>
        public Task<SaleModel> GetWithdrawal(WithdrawalModel currentWithdrawal, CashierOpeningModel cashierOpening, CompanyModel company, List<MovementTypeModel> movements)
        {
            var sale = new SaleModel
            {
                CashierOpeningId = cashierOpening.Id,
                SaleIndex = 0,
                Id = currentWithdrawal.Id,
                AdditionValue = 0,
                BuyValue = Math.Abs(Math.Round(currentWithdrawal.Value, 2, MidpointRounding.ToEven)),
                TotalValue = Math.Abs(Math.Round(currentWithdrawal.Value, 2, MidpointRounding.ToEven)),
                ChangeValue = 0,
                CompanyId = currentWithdrawal.CompanyId,
                DiscountValue = 0,
                EmissionDate = currentWithdrawal.EmissionDate,
                IsActive = true,
                IsCancelled = false,
                MovementDate = cashierOpening.MovementDate,
                MovementTypeId = movements.Find(n => n.Code == "102").Id ?? Guid.Empty,
                PaidValue = Math.Abs(Math.Round(currentWithdrawal.Value, 2, MidpointRounding.ToEven)),
                PointOfSaleId = currentWithdrawal.PointOfSaleId,
                OperatorId = currentWithdrawal.OperatorId,
                Name = "Jesus",
                CancelOperatorId = null,
                CancelAccessKey = null,
                CancelDate = new DateTime(),
                IntegrationCode = null,
                Observation = currentWithdrawal.Observation,
                Items = null,
                PaymentForms = null,
                OperationOrderCode = null,
                PdvSimplifiedId = Guid.Empty,
                AccessKey = null
            };

            return Task.FromResult(sale);
        }

        /// <summary>
        /// Same shape again for a supply, with movement code "103"; unlike a withdrawal, the supply
        /// keeps no observation.
        /// </summary>
        public Task<SaleModel> GetSupply(SupplyModel currentSupply, CompanyModel company, CashierOpeningModel cashierOpening, List<MovementTypeModel> movements)
        {
            var sale = new SaleModel
            {
                CashierOpeningId = cashierOpening.Id,
                SaleIndex = 0,
                Id = currentSupply.Id,
                AdditionValue = 0,
                BuyValue = Math.Abs(Math.Round(currentSupply.Value, 2, MidpointRounding.ToEven)),
                TotalValue = Math.Abs(Math.Round(currentSupply.Value, 2, MidpointRounding.ToEven)),
                ChangeValue = 0,
                CompanyId = currentSupply.CompanyId,
                DiscountValue = 0,
                EmissionDate = currentSupply.EmissionDate,
                IsActive = true,
                IsCancelled = false,
                MovementDate = cashierOpening.MovementDate,
                MovementTypeId = movements.Find(n => n.Code == "103").Id ?? Guid.Empty,
                PaidValue = Math.Abs(Math.Round(currentSupply.Value, 2, MidpointRounding.ToEven)),
                PointOfSaleId = currentSupply.PointOfSaleId,
                OperatorId = currentSupply.OperatorId,
                Name = "Jesus",
                CancelOperatorId = null,
                CancelAccessKey = null,
                CancelDate = new DateTime(),
                IntegrationCode = null,
                Items = null,
                PaymentForms = null,
                Observation = null,
                OperationOrderCode = null,
                PdvSimplifiedId = Guid.Empty,
                AccessKey = null
            };

            return Task.FromResult(sale);
        }

        /// <summary>
        /// Spreads a sale-level discount over the items in proportion to each item's TotalValue and
        /// puts the rounding remainder on the largest item, so the shares add up to totalDiscount.
        /// Items are changed in place and the same list is returned. Example with a percent of
        /// 3.33: items of 100.00 and 200.00 get 3.33 and 6.66, 9.99 in all, and the 0.01 left of a
        /// 10.00 discount goes to the 200.00 item, making 6.67.
        /// </summary>
        public Task<List<SaleItemModel>> DiscountsDivision(List<SaleItemModel> saleItems, double totalDiscount, double totalCartItems)
        {
            var maxValueIndex = -1;
            double accumulatedPercent = 0;
            double higherValue = 0;
            // The discount as a percentage of totalCartItems, passed through the helper's
            // SignificantTruncate. The three steps below then cut it to two decimals without
            // rounding, so 3.3389 becomes 3.33 and any shortfall is left for the remainder step.
            var discountPercent = _doubleHelper.SignificantTruncate((totalDiscount * 100) / totalCartItems, 2);

            discountPercent *= 100;

            discountPercent = Math.Truncate(discountPercent);

            discountPercent /= 100;

            // Each share is rounded to cents and accumulated. The item's own discount is added on
            // top, so TotalDiscountValue holds both the item-level and the sale-level discount.
            for (var i = 0; i < saleItems.Count; i++)
            {
                var percentualDiscount = Math.Abs(Math.Round(saleItems[i].TotalValue * discountPercent / 100, 2, MidpointRounding.ToEven));

                accumulatedPercent = Math.Abs(Math.Round(accumulatedPercent + percentualDiscount, 2, MidpointRounding.ToEven));

                saleItems[i].TotalDiscountValue = Math.Abs(Math.Round(percentualDiscount + saleItems[i].DiscountValue, 3, MidpointRounding.ToEven));

                // Strict greater-than keeps the first item when several share the highest value.
                if (saleItems[i].TotalValue > higherValue)
                {
                    higherValue = saleItems[i].TotalValue;
                    maxValueIndex = i;
                }
            }

            // What the rounded shares missed, which is negative if rounding went up. It is added
            // to the largest item's discount, and that total is rounded to cents.
            var sumResult = totalDiscount - accumulatedPercent;

            saleItems[maxValueIndex].TotalDiscountValue = Math.Abs(Math.Round(sumResult + saleItems[maxValueIndex].TotalDiscountValue, 2, MidpointRounding.ToEven));

            return Task.FromResult(saleItems);
        }

        /// <summary>
        /// Same proportional split as DiscountsDivision for a net surcharge, but each item's
        /// AdditionValue is replaced by its share rather than added to, so any addition the item
        /// already carried is overwritten.
        /// </summary>
        public Task<List<SaleItemModel>> AdditionDivision(List<SaleItemModel> saleItems, double additionValue, double totalCartItems)
        {
            var maxValueIndex = -1;
            double accumulatedPercent = 0;
            double higherValue = 0;
            var additionPercent = _doubleHelper.SignificantTruncate((additionValue * 100) / totalCartItems, 2);

            additionPercent *= 100;

            additionPercent = Math.Truncate(additionPercent);

            additionPercent /= 100;

            for (var i = 0; i < saleItems.Count; i++)
            {
                var percentualAddition = Math.Abs(Math.Round(saleItems[i].TotalValue * additionPercent / 100, 2, MidpointRounding.ToEven));

                accumulatedPercent = Math.Abs(Math.Round(accumulatedPercent + percentualAddition, 2, MidpointRounding.ToEven));

                saleItems[i].AdditionValue = Math.Abs(Math.Round(percentualAddition, 3, MidpointRounding.ToEven));

                if (saleItems[i].TotalValue > higherValue)
                {
                    higherValue = saleItems[i].TotalValue;
                    maxValueIndex = i;
                }
            }

            // The leftover cents go to the largest item, so the item additions sum to
            // additionValue.
            var sumResult = additionValue - accumulatedPercent;

            saleItems[maxValueIndex].AdditionValue = Math.Abs(Math.Round(sumResult + saleItems[maxValueIndex].AdditionValue, 2, MidpointRounding.ToEven));

            return Task.FromResult(saleItems);
        }

        /// <summary>
        /// Folds addition and total discount into each item's TotalValue in place. Each call
        /// applies them again: 50.00 with a 2.00 discount becomes 48.00, and a second call makes it
        /// 46.00.
        /// </summary>
        public Task<List<SaleItemModel>> TotalValueItemCalculate(List<SaleItemModel> saleItems)
        {
            foreach (var item in saleItems)
            {
                item.TotalValue = item.TotalValue + item.AdditionValue - item.TotalDiscountValue;
            }

            return Task.FromResult(saleItems);
        }

        /// <summary>
        /// Writes the sale as JSON under LocalApplicationData in a sales/year/Month/day tree, then
        /// prunes files whose EmissionDate is 30 or more days old, plus empty folders. Any
        /// exception, including one from reading or parsing an old file, makes it return false, and
        /// by then the new file may already be written. The work is synchronous despite the Task
        /// return type.
        /// </summary>
        public Task<bool> SaveSaleFile(SaleModel sale, string movement)
        {
            try
            {
                var folderPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "DRABERIX_FILES");

                var format = DateTimeFormatInfo.CurrentInfo;

                // The month name comes from the current culture, so folder names follow the device
                // language. DeleteSaleFiles rebuilds the same path the same way, so the two must
                // change together.
                var monthName = format?.GetMonthName(DateTime.Now.Month);

                var day = DateTime.Now.Day.ToString();

                var year = "/" + DateTime.Now.Year;

                // Upper-cases the first letter of the month name; the leading slashes make the
                // path sales/<year>/<Month>/<day>/.
                var month = "/" + monthName?.Substring(0, 1).ToUpper() + monthName?.Substring(1);

                if (!Directory.Exists(folderPath))
                {
                    Directory.CreateDirectory(folderPath);
                }

                string path = $"{folderPath}/sales{year}{month}/{day}/";

                // CreateDirectory creates every missing level of the nested path in one call.
                if (!Directory.Exists(path))
                {
                    Directory.CreateDirectory(path);
                }

                // Non-order sales always use the sale_ prefix; an order uses creditSale_ when that
                // exact movement tag was passed, and order_ otherwise.
                var typeFile = sale.IsOrder ? movement == "creditSale_" ? "creditSale_" : "order_" : "sale_";

                // The file name is the prefix, then either the movement tag followed by the sale
                // Id or, once a fiscal order code is set, that code, then the cashier opening id.
                // Example: a plain sale without an order code becomes
                // sale_<Id>_<CashierOpeningId>.json, and writing the same sale again overwrites
                // that file.
                System.IO.File.WriteAllText(path + typeFile + (sale.OperationOrderCode == null ? movement + sale.Id : sale.OperationOrderCode.ToString()) + "_" + sale.CashierOpeningId + ".json", JsonConvert.SerializeObject(sale));

                // Walks every year, month and day folder under sales. A folder that was empty when
                // listed is deleted; one that still held files is kept even if all of them are
                // removed now, and goes on a later call.
                var paths = Directory.GetDirectories(folderPath + "/sales/");

                if (paths.Length > 0)
                {
                    foreach (var directory in paths)
                    {
                        var dirs = Directory.GetDirectories(directory).ToList();
                        if (dirs.Count > 0)
                        {
                            foreach (var dir in dirs)
                            {
                                var diri = Directory.GetDirectories(dir).ToList();
                                if (diri.Count > 0)
                                {
                                    foreach (var dira in diri)
                                    {
                                        var files = Directory.GetFiles(dira).ToList();
                                        if (files.Count > 0)
                                        {
                                            foreach (var f in files)
                                            {
                                                // Each file is parsed back into a SaleModel to read
                                                // its EmissionDate; the file's own timestamps are
                                                // not used.
                                                var saleDelete = JsonConvert.DeserializeObject<SaleModel>(File.ReadAllText(f));

                                                // Example: a file emitted exactly 30 days before
                                                // now, or earlier, is deleted, while one from 29
                                                // days ago stays.
                                                if (saleDelete != null && saleDelete.EmissionDate <= DateTime.Now.AddDays(-30))
                                                {
                                                    File.Delete(f);
                                                }
                                            }
                                            continue;
                                        }

                                        Directory.Delete(dira);
                                    }
                                    continue;
                                }

                                Directory.Delete(dir);
                            }
                            continue;
                        }

                        Directory.Delete(directory);
                    }
                }

                // Today's folder was already covered by the walk above; this pass checks its files
                // again with the same 30-day rule.
                foreach (string file in Directory.GetFiles(path))
                {
                    var saleDelete = JsonConvert.DeserializeObject<SaleModel>(File.ReadAllText(file));
                    if (saleDelete.EmissionDate <= DateTime.Now.AddDays(-30))
                    {
                        File.Delete(file);
                    }
                }

                return Task.FromResult(true);
            }
            catch
            {
                return Task.FromResult(false);
            }
        }

        /// <summary>
        /// Builds a SaleModel from an incoming delivery order. Totals, paid and change values come
        /// from the order as sent. Vouchers among its payments are netted against the delivery fee:
        /// what is left of the voucher becomes the discount, and what is left of the fee becomes
        /// the addition. Unlike GetSale, it uses the sale counter only, always movement code "100",
        /// the consumer's name and a new PdvSimplifiedId.
        /// </summary>
        public Task<SaleModel> OrderCenterFillSale(OrderCenterModel deliveryOrderModel, OperationStateModel operationState)
        {
            try
            {
                // Sum of the order's item totals, the base for the percentage split below.
                var totalCartItems = Math.Abs(Math.Round(deliveryOrderModel.Items.Sum(n => n.TotalValue), 2, MidpointRounding.ToEven));

                // A payment counts as a voucher when its code contains VOU or CUP or its name
                // contains CUPOM, in any letter case; only payments with a non-empty code are
                // considered here.
                var totalVoucherValue = deliveryOrderModel.PaymentForms.Where(p => !string.IsNullOrEmpty(p.Code) && (p.Code.ToUpper().Contains("VOU") || p.Code.ToUpper().Contains("CUP") || p.Name.ToUpper().Contains("CUPOM"))).Sum(p => p.Value);

                var cartDeliveryFee = Math.Abs(Math.Round(deliveryOrderModel.DeliveryFee, 2, MidpointRounding.ToEven));

                // Voucher and fee are netted like the discount and addition in GetSale. Example: a
                // 15.00 voucher and a 10.00 fee give discount 5.00 and addition 0; a 4.00 voucher
                // and a 10.00 fee give addition 6.00 and discount 0.
                if (totalVoucherValue > cartDeliveryFee)
                {
                    totalVoucherValue -= cartDeliveryFee;
                    cartDeliveryFee = 0;
                }
                else
                {
                    cartDeliveryFee -= totalVoucherValue;
                    totalVoucherValue = 0;
                }

                // The remaining real payments. The != true tests count a null code or name as not
                // matching. The query is lazy and only runs when OrderCenterFillPaymentForms
                // enumerates it.
                var paymentItems = deliveryOrderModel.PaymentForms.Where(o => o.Code?.ToUpper().Contains("VOU") != true && o.Code?.ToUpper().Contains("CUP") != true && o.Name?.ToUpper().Contains("CUPOM") != true);

                var nfceReceiptNumber = operationState.IsOrderMode ? 0 : FillNfCeReceiptNumber(operationState);

                // Item ids are kept from the order, not regenerated. Item totals, additions and
                // sell values are rounded to cents, while item discounts are copied as sent.
                var sale = new SaleModel
                {
                    SaleIndex = operationState.CurrentSaleId + 1,
                    CpfCnpj = operationState.CurrentConsumer?.CpfCnpj,
                    CustomerId = operationState.CurrentConsumer?.CustomerId,
                    IsCancelled = false,
                    Id = Guid.NewGuid(),
                    Name = operationState.CurrentConsumer?.Name,
                    BuyValue = Math.Abs(Math.Round(deliveryOrderModel.BuyValue, 2, MidpointRounding.ToEven)),
                    CashierOpeningId = operationState.CurrentCashierOpening.Id,
                    CompanyId = operationState.Company.SimplifiedId,
                    EmissionDate = DateTime.Now,
                    IsActive = true,
                    IsNfce = operationState.Pos.IsNfceInstalled.GetValueOrDefault() && !operationState.IsOrderMode,
                    IsSat = operationState.Pos.IsSatDeviceInstalled.GetValueOrDefault() || operationState.Pos.IsDraberixServiceInstalled.GetValueOrDefault(),
                    NfceReceiptNumber = nfceReceiptNumber,
                    NfceReceiptSeries = operationState.IsOrderMode ? "0" : operationState.Pos.NfceSerialNumber?.ToString(),
                    NfceReturn = null,
                    PasswordOrder = "",
                    ChangeValue = Math.Abs(Math.Round(deliveryOrderModel.ChangeValue, 2, MidpointRounding.ToEven)),
                    IsOrder = deliveryOrderModel.IsOrder.GetValueOrDefault(),
                    MovementDate = operationState.CurrentCashierOpening?.MovementDate ?? DateTime.Now,
                    MovementTypeId = operationState.MovementTypes.Find(n => n.Code == "100").Id ?? Guid.Empty,
                    PaidValue = Math.Abs(Math.Round(deliveryOrderModel.PaidValue, 2, MidpointRounding.ToEven)),
                    OperatorId = operationState.CurrentCollaborator.Id,
                    PdvSimplifiedId = Guid.NewGuid(),
                    PointOfSaleId = operationState.Pos.Id,
                    TotalValue = Math.Abs(Math.Round(deliveryOrderModel.TotalValue, 2, MidpointRounding.ToEven)),
                    AdditionValue = Math.Abs(Math.Round(cartDeliveryFee, 2, MidpointRounding.ToEven)),
                    OrderId = deliveryOrderModel.IntegrationId,
                    PlatformName = deliveryOrderModel.PlatformCode,
                    DiscountValue = totalVoucherValue,
                    PaymentForms = OrderCenterFillPaymentForms(paymentItems, operationState.PaymentForms, operationState.PaymentTerms, deliveryOrderModel.PlatformCode),
                    Items = deliveryOrderModel.Items.Select(i => new SaleItemModel
                    {
                        Name = i.Name,
                        IsCancelled = false,
                        DiscountValue = i.DiscountValue,
                        TotalDiscountValue = i.DiscountValue,
                        MovementDate = operationState.CurrentCashierOpening?.MovementDate ?? DateTime.Now,
                        TotalValue = Math.Abs(Math.Round(i.TotalValue, 2, MidpointRounding.ToEven)),
                        EmissionDate = DateTime.Now,
                        Observation = i.Observations,
                        AdditionValue = Math.Abs(Math.Round(i.AdditionValue, 2, MidpointRounding.ToEven)),
                        ComboId = i.ComboId,
                        ComboName = i.ComboName,
                        Id = i.Id,
                        IsCombo = i.IsCombo,
                        OrderCheckCode = 0,
                        ProductBarCode = i.ProductBarcode,
                        OwnerProductId = i.OwnerProductId,
                        ProductName = i.Name,
                        SellValue = Math.Abs(Math.Round(i.SellValue, 2, MidpointRounding.ToEven)),
                        Quantity = Math.Abs(Math.Round(i.Quantity, 2, MidpointRounding.ToEven)),
                        GrossValue = Math.Abs(Math.Round(i.GrossValue, 2, MidpointRounding.ToEven)),
                    }).ToList(),
                };
                // Computed the same way as in GetSale, from the discounts sent with the order
                // items.
                sale.DiscountItemValue = Math.Abs(Math.Round(sale.Items.Sum(n => n.DiscountValue), 2, MidpointRounding.ToEven));
                // Same gating and split as in GetSale, but the header discount and addition stay
                // in place even for SAT with the integration flag;
                // OrderCenterCalculateTotalItemsValue is the variant that clears them.
                if (sale.IsNfce || sale.IsOrder || (sale.IsSat && operationState.Company.Parameterization.IsOmieIntegrationEnabled))
                {
                    if (totalVoucherValue > 0 || cartDeliveryFee > 0)
                    {
                        sale.Items = totalVoucherValue > sale.AdditionValue ? DiscountsDivision(sale.Items, totalVoucherValue - sale.AdditionValue, totalCartItems).GetAwaiter().GetResult() : AdditionDivision(sale.Items, sale.AdditionValue - totalVoucherValue, totalCartItems).GetAwaiter().GetResult();
                    }
                }

                return Task.FromResult(sale);
            }
            catch (Exception ex)
            {
                // On any exception this returns a faulted Task, so a caller that awaits it
                // sees the original exception.
                return Task.FromException<SaleModel>(ex);
            }
        }

        /// <summary>
        /// Turns delivery order items into sale items. Any item with sub-items expands into one
        /// sale line per sub-item, scaled by the parent quantity, and each line is matched to a
        /// product by barcode. Sub-items of zero value first get one cent per unit, taken from the
        /// unit price of the sub-item with the highest total. When isNfce is set, the given
        /// discount or addition is then split across all lines, with totalValue as the base.
        /// Sub-item values are changed in place on the input objects.
        /// </summary>
        public Task<List<SaleItemModel>> OrderCenterFillProducts(IEnumerable<OrderCenterItemModel> orderItems, List<ProductModel> products, DateTime movementDate, double discountValue, double additionValue, double totalValue, bool isNfce)
        {
            var sales = new List<SaleItemModel>();
            foreach (var item in orderItems)
            {
                if (item.SubItems != null && item.SubItems.Any())
                {
                    // Counts sub-items under one cent, but only those at zero or below are raised
                    // in the loop below.
                    var subItemsEmptyValue = item.SubItems.Where(n => n.TotalValue < 0.01).ToList().Count;
                    // Chosen before any values change; this sub-item gives up the cents that the
                    // others receive.
                    var productHigherValue = item.SubItems.OrderByDescending(n => n.TotalValue).FirstOrDefault();

                    var subItemsQuantity = 0;
                    if (productHigherValue != null)
                    {
                        if (subItemsEmptyValue > 0)
                        {
                            foreach (var subItem in item.SubItems)
                            {
                                // Example: sub-items A at 20.00 (one unit), B at 0 (two units) and
                                // C at 0 (one unit). B becomes 0.02 and C 0.01, three units in
                                // all, and A's unit price drops to 19.97, keeping the combo at
                                // 20.00.
                                if (subItem.TotalValue <= 0)
                                {
                                    subItem.TotalValue = 0.01 * subItem.Quantity;
                                    subItem.GrossValue = 0.01 * subItem.Quantity;
                                    subItem.SellValue = 0.01;
                                    // Fractional quantities are truncated when counted, so a
                                    // sub-item of 1.5 units adds one cent here but was priced at
                                    // 0.015.
                                    subItemsQuantity += (int)subItem.Quantity;
                                }
                            }
                            if (productHigherValue != null)
                            {
                                // The cents come off the unit SellValue and the total is
                                // recomputed from the quantity, so when the highest sub-item has
                                // two units its total drops by twice the cents taken.
                                var partialValue = Math.Abs(Math.Round((item.SubItems.FirstOrDefault(n => n.Id == productHigherValue.Id)?.SellValue ?? 0) - (0.01 * subItemsQuantity), 2, MidpointRounding.ToEven));
                                item.SubItems.First(n => n.Id == productHigherValue.Id).SellValue = partialValue;
                                item.SubItems.First(n => n.Id == productHigherValue.Id).TotalValue = Math.Abs(Math.Round(partialValue * productHigherValue.Quantity, 2, MidpointRounding.ToEven));
                            }
                        }
                    }

                    // Each sub-item line scales discount, total, gross value and quantity by the
                    // parent quantity, while SellValue and AdditionValue are copied unscaled.
                    foreach (var subItem in item.SubItems)
                    {
                        // Lookup by main barcode. With no match, every product-derived field, Name
                        // and ProductBarCode included, is null or false.
                        var productId = products.FirstOrDefault(n => n.MainBarcode == subItem.ProductBarcode);

                        sales.Add(new SaleItemModel
                        {
                            Name = productId?.Name,
                            IsCancelled = false,
                            DiscountValue = subItem.DiscountValue * item.Quantity,
                            TotalDiscountValue = subItem.DiscountValue * item.Quantity,
                            TotalValue = Math.Abs(Math.Round(subItem.TotalValue * item.Quantity, 2, MidpointRounding.ToEven)),
                            EmissionDate = DateTime.Now,
                            AdditionValue = subItem.AdditionValue,
                            ComboId = subItem.ComboId,
                            ComboName = subItem.ComboName,
                            Id = subItem.Id,
                            IsCombo = subItem.IsCombo,
                            Observation = subItem.Observations,
                            OwnerProductId = subItem.OwnerProductId,
                            SellValue = subItem.SellValue,
                            Quantity = subItem.Quantity * item.Quantity,
                            ProductBarCode = productId?.MainBarcode,
                            CostValue = productId?.MainPrice?.Cost,
                            CestCode = productId?.CestCode,
                            MarketingClassificationId = productId?.MarketingClassificationId,
                            NcmCode = productId?.NcmCode,
                            FiscalRule = productId?.MainFiscalRule,
                            ProductGoalName = productId?.ProductGoalName,
                            ProductId = productId?.Id,
                            ProductName = productId?.Name,
                            ProductShortName = productId?.ShortName,
                            RootMarketingClassificationName = productId?.RootMarketingClassificationName,
                            ProductUnitAcronym = productId?.ProductUnitAcronym,
                            ApplyServiceCharge = (productId?.ApplyServiceCharge).GetValueOrDefault(),
                            GrossValue = subItem.GrossValue * item.Quantity,
                            IsSplitOnSale = (productId?.IsSplitOnSale).GetValueOrDefault(),
                            ProductPrinters = productId?.Printers?.Select(p => new ProductPrinter
                            {
                                PrinterId = p.PrinterId,
                                PrinterName = p.PrinterName,
                                PrinterTypeName = p.PrinterTypeName,
                                PrinterModelName = p.PrinterModelName,
                                PrinterModelIsPanel = p.PrinterModelIsPanel,
                                WindowsPrinterName = p.WindowsPrinterName,
                                Port = p.Port,
                                IpAddress = p.IpAddress,
                                MonitorCode = p.MonitorCode,
                                Id = p.Id,
                                InitCommand = p.InitCommand,
                                PortSpeed = p.PortSpeed,
                                PrinterModelId = p.PrinterModelId,
                                PrinterTypeId = p.PrinterTypeId,
                                OrderOriginId = p.OrderOriginId,
                                OrderOriginName = p.OrderOriginName,
                                PrintIndividual = p.PrintIndividual,
                            }).ToList(),
                            MovementDate = movementDate,
                        });
                    }
                    // Parents with sub-items are not emitted as lines themselves.
                    continue;
                }

                // An item without sub-items becomes one line with its own values, enriched from
                // the product with the same barcode.
                var product = products.FirstOrDefault(n => n.MainBarcode == item.ProductBarcode);

                sales.Add(new SaleItemModel
                {
                    Name = product?.Name,
                    IsCancelled = false,
                    DiscountValue = item.DiscountValue,
                    TotalDiscountValue = item.DiscountValue,
                    TotalValue = Math.Abs(Math.Round(item.TotalValue, 2, MidpointRounding.ToEven)),
                    EmissionDate = DateTime.Now,
                    AdditionValue = item.AdditionValue,
                    ComboId = item.ComboId,
                    ComboName = item.ComboName,
                    Id = item.Id,
                    IsCombo = item.IsCombo,
                    Observation = item.Observations,
                    OwnerProductId = item.OwnerProductId,
                    SellValue = item.SellValue,
                    Quantity = item.Quantity,
                    ProductBarCode = product?.MainBarcode,
                    CostValue = product?.MainPrice?.Cost,
                    CestCode = product?.CestCode,
                    MarketingClassificationId = product?.MarketingClassificationId,
                    NcmCode = product?.NcmCode,
                    FiscalRule = product?.MainFiscalRule,
                    ProductGoalName = product?.ProductGoalName,
                    ProductId = product?.Id,
                    ProductName = product?.Name,
                    ProductShortName = product?.ShortName,
                    RootMarketingClassificationName = product?.RootMarketingClassificationName,
                    ProductUnitAcronym = product?.ProductUnitAcronym,
                    GrossValue = item.GrossValue,
                    IsSplitOnSale = (product?.IsSplitOnSale).GetValueOrDefault(),
                    ApplyServiceCharge = (product?.ApplyServiceCharge).GetValueOrDefault(),
                    ProductPrinters = product?.Printers?.Select(p => new ProductPrinter
                    {
                        PrinterId = p.PrinterId,
                        PrinterName = p.PrinterName,
                        PrinterTypeName = p.PrinterTypeName,
                        PrinterModelName = p.PrinterModelName,
                        PrinterModelIsPanel = p.PrinterModelIsPanel,
                        WindowsPrinterName = p.WindowsPrinterName,
                        Port = p.Port,
                        IpAddress = p.IpAddress,
                        MonitorCode = p.MonitorCode,
                        Id = p.Id,
                        InitCommand = p.InitCommand,
                        PortSpeed = p.PortSpeed,
                        PrinterModelId = p.PrinterModelId,
                        PrinterTypeId = p.PrinterTypeId,
                        OrderOriginId = p.OrderOriginId,
                        OrderOriginName = p.OrderOriginName,
                        PrintIndividual = p.PrintIndividual,
                    }).ToList(),
                    MovementDate = movementDate,
                });
            }

            // The difference between discount and addition is split directly. Unlike
            // OrderCenterFillSale, no check that either amount is above zero comes before the
            // call.
            if (isNfce)
            {
                sales = discountValue > additionValue ? DiscountsDivision(sales, discountValue - additionValue, totalValue).GetAwaiter().GetResult() : AdditionDivision(sales, additionValue - discountValue, totalValue).GetAwaiter().GetResult();
            }

            return Task.FromResult(sales);
        }

        /// <summary>
        /// Maps delivery payments to the store's own payment forms by normalized, lower-cased name
        /// and builds sale payment lines. If a form with the fixed platform name exists and
        /// platformName contains that platform's word, every payment maps to that one form;
        /// otherwise each payment code maps to a local form name.
        /// </summary>
        public List<SalePaymentFormModel> OrderCenterFillPaymentForms(IEnumerable<OrderCenterPaymentModel> payments, List<PaymentFormModel> paymentForms, List<PaymentTermModel> paymentTerms, string platformName)
        {
            var salePayments = new List<SalePaymentFormModel>();
            var paymentName = "";
            // Computed once, outside the loop, and reused for every payment.
            var platformFound = paymentForms != null && paymentForms.Any(n => (_stringHelper.NormalizeAccentedChars(n.Name.ToLower()) == "ifood online"));
            foreach (var payment in payments)
            {
                PaymentFormModel paymentForm;
                if (platformFound == true && platformName.ToLower().Contains("ifood"))
                {
                    paymentForm = paymentForms != null ? paymentForms.FirstOrDefault(n => (_stringHelper.NormalizeAccentedChars(n.Name.ToLower()) == "ifood online")) : null;
                }
                else
                {
                    // Codes are compared upper-cased, and the target names are lower-case without
                    // accents to match NormalizeAccentedChars output. Unknown or null codes reset
                    // paymentName, so a name from the previous payment does not carry over.
                    switch (payment.Code?.ToUpper())
                    {
                        case "DIN":
                            paymentName = "dinheiro";
                            break;
                        case "DEB":
                            paymentName = "debito";
                            break;
                        case "CRED":
                            paymentName = "credito";
                            break;
                        case "PIX":
                            paymentName = "pix";
                            break;
                        case "PICP":
                            paymentName = "picpay";
                            break;
                        default:
                            paymentName = "";
                            break;
                    }
                    paymentForm = paymentForms != null ? paymentForms.FirstOrDefault(n => (_stringHelper.NormalizeAccentedChars(n.Name.ToLower()) == paymentName)) : null;
                }

                // Without a matched form, the line keeps the payment's own name as both name and
                // group name, and gets a fresh random PaymentFormId, empty group and term ids, an
                // empty term name, no installments and both finance flags false. Value and
                // GrossValue both come from the payment's gross value, and installments come from
                // the term matching the form's first term id.
                salePayments.Add(new SalePaymentFormModel
                {
                    Id = Guid.NewGuid(),
                    Name = paymentForm != null && !string.IsNullOrEmpty(paymentForm.Name) ? paymentForm.Name : payment.Name,
                    PaymentFormId = (paymentForm?.Id ?? Guid.NewGuid()),
                    PaymentGroupName = paymentForm != null ? paymentForm.Groups?.FirstOrDefault()?.PaymentFormGroupName : payment.Name,
                    PaymentGroupId = paymentForm?.Groups?.FirstOrDefault()?.PaymentFormGroupId ?? Guid.Empty,
                    PaymentTermName = paymentForm != null ? paymentForm.Terms?.FirstOrDefault()?.PaymentTermName : "",
                    PaymentTermId = paymentForm?.Terms?.FirstOrDefault()?.PaymentTermId ?? Guid.Empty,
                    ChangeValue = Math.Abs(Math.Round(payment.ChangeValue, 2, MidpointRounding.ToEven)),
                    Value = Math.Abs(Math.Round(payment.GrossValue, 2, MidpointRounding.ToEven)),
                    GrossValue = Math.Abs(Math.Round(payment.GrossValue, 2, MidpointRounding.ToEven)),
                    PostIncomeFinanceAccount = paymentForm != null ? paymentForm.PostIncomeFinanceAccount : false,
                    PostExpenseFinanceAccount = paymentForm != null ? paymentForm.PostExpenseFinanceAccount : false,
                    PaymentTypeName = paymentForm != null ? paymentForm.PaymentTypeName : "",
                    Installments = paymentForm == null ? null : paymentTerms?.FirstOrDefault(n => n.Id == paymentForm.Terms?.FirstOrDefault()?.PaymentTermId)?.Installments?.Select(i => new PaymentTermInstallmentModel
                    {
                        Id = i.Id,
                        DueDay = i.DueDay,
                        Number = i.Number,
                        Quota = i.Quota
                    }).ToList()
                });
            }

            return salePayments;
        }

        /// <summary>
        /// Re-runs the item split on a sale that already carries its header discount and addition,
        /// with totalItemsValue as the base, and for SAT with the integration flag clears the
        /// header afterwards. The single &amp; evaluates both operands but gives the same result as
        /// &amp;&amp;.
        /// </summary>
        public Task<SaleModel> OrderCenterCalculateTotalItemsValue(SaleModel sale, bool isOmieIntegrationEnabled, double totalItemsValue)
        {
            if (sale.IsNfce || sale.IsOrder || (sale.IsSat & isOmieIntegrationEnabled))
            {
                // Both header values are used as they are; if both are non-zero, the larger minus
                // the smaller is split.
                if (sale.DiscountValue > 0 || sale.AdditionValue > 0)
                {
                    sale.Items = sale.DiscountValue > sale.AdditionValue ? DiscountsDivision(sale.Items, sale.DiscountValue - sale.AdditionValue, totalItemsValue).GetAwaiter().GetResult() : AdditionDivision(sale.Items, sale.AdditionValue - sale.DiscountValue, totalItemsValue).GetAwaiter().GetResult();

                    if (sale.IsSat & isOmieIntegrationEnabled)
                    {
                        sale.DiscountPromotionValue = 0;
                        sale.DiscountValue = 0;
                        sale.AdditionValue = 0;
                    }
                }
            }

            return Task.FromResult(sale);
        }

        /// <summary>
        /// Lists order lines whose barcode matches no product's MainBarcode and returns a message
        /// naming them, or an empty string when all are found. Items with sub-items are checked
        /// only through their sub-items. Example: one missing sub-item adds " - &lt;name&gt;,
        /// Barcode: &lt;code&gt;" between the fixed Portuguese prefix and suffix.
        /// </summary>
        public Task<string> OrderItemsValidation(IEnumerable<OrderCenterItemModel> orderItems, List<ProductModel> products)
        {
            var notContainItems = "";
            foreach (var item in orderItems)
            {
                if (item.SubItems != null && item.SubItems.Any())
                {
                    foreach (var subItem in item.SubItems)
                    {
                        // All over an empty products list is true, so with no products every line
                        // is reported.
                        if (products.All(n => n.MainBarcode != subItem.ProductBarcode))
                        {
                            notContainItems += " - " +  subItem.Name + ", Barcode: " + subItem.ProductBarcode;
                        }
                    }
                    continue;
                }
                if (products.All(n => n.MainBarcode != item.ProductBarcode))
                {
                    notContainItems += " - " + item.Name + ", Barcode: " + item.ProductBarcode;
                }
            }

            if (!string.IsNullOrEmpty(notContainItems))
            {
                notContainItems = "Os produtos: " + notContainItems + ", não estão estão cadastrados na base de dados.";
            }

            return Task.FromResult(notContainItems);
        }

        /// <summary>
        /// Same walk as the pruning in SaveSaleFile, with a 60-day limit instead of 30 and no
        /// try/catch, so an unreadable file or a failed delete throws to the caller. It returns
        /// early when the sales folder is missing, and skips the pass over today's folder when that
        /// folder does not exist.
        /// </summary>
        public void DeleteSaleFiles()
        {
            var folderPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "DRABERIX_FILES");

            var format = DateTimeFormatInfo.CurrentInfo;

            var monthName = format?.GetMonthName(DateTime.Now.Month);

            var day = DateTime.Now.Day.ToString();

            var year = "/" + DateTime.Now.Year;

            var month = "/" + monthName?.Substring(0, 1).ToUpper() + monthName?.Substring(1);

            var path = $"{folderPath}/sales/";

            // Today's folder, built exactly as in SaveSaleFile so that both find the same place.
            var path1 = $"{folderPath}/sales{year}{month}/{day}/";

            if (!Directory.Exists(path))
            {
                return;
            }

            var paths = Directory.GetDirectories(path);

            if (paths.Length > 0)
            {
                foreach (var directory in paths)
                {
                    var dirs = Directory.GetDirectories(directory);
                    if (dirs.Length > 0)
                    {
                        foreach (var dir in dirs)
                        {
                            var diri = Directory.GetDirectories(dir);
                            if (diri.Length > 0)
                            {
                                foreach (var dira in diri)
                                {
                                    var files = Directory.GetFiles(dira);
                                    if (files.Length > 0)
                                    {
                                        foreach (var f in files)
                                        {
                                            var sale = JsonConvert.DeserializeObject<SaleModel>(File.ReadAllText(f));

                                            // Example: a file emitted 60 or more days before now
                                            // is removed, while one from 45 days ago stays here,
                                            // though SaveSaleFile's 30-day rule removes it on its
                                            // next call.
                                            if (sale != null && sale.EmissionDate <= DateTime.Now.AddDays(-60))
                                            {
                                                File.Delete(f);
                                            }
                                        }
                                        continue;
                                    }

                                    // Only folders that were empty when listed are deleted, since
                                    // Directory.Delete without recursion fails on a folder that
                                    // still has content.
                                    Directory.Delete(dira);
                                }
                                continue;
                            }

                            Directory.Delete(dir);
                        }
                        continue;
                    }

                    Directory.Delete(directory);
                }
            }

            if (!Directory.Exists(path1))
            {
                return;
            }

            foreach (string file in Directory.GetFiles(path1))
            {
                var sale = JsonConvert.DeserializeObject<SaleModel>(File.ReadAllText(file));
                if (sale != null && sale.EmissionDate <= DateTime.Now.AddDays(-60))
                {
                    File.Delete(file);
                }
            }
        }

        /// <summary>
        /// Filters the operation-state sales, newest first, by the first flag that is set:
        /// reprocessing lists every non-order sale, order mode lists orders that are not credit,
        /// NFC-e lists non-order sales from the last 24 hours, credit lists credit sales, and the
        /// default lists non-order sales from the last 30 minutes. Returns null when nothing is
        /// stored.
        /// </summary>
        public async Task<List<SaleModel>> GetLastSales(bool isOrderMode, bool isNfCe, bool isReprocessingNfCe, bool isCredit = false)
        {
            var lastSales = await GetOperationStateSales();

            // Precedence follows this chain, so with isReprocessingNfCe set the other flags are
            // ignored, and isCredit applies only when the first three are false.
            return isReprocessingNfCe ? lastSales?.Where(n => !n.IsOrder).OrderByDescending(n => n.EmissionDate).ToList() :
                   isOrderMode ? lastSales?.Where(n => n.IsOrder && n.IsCredit == false).OrderByDescending(n => n.EmissionDate).ToList() :
                   isNfCe ? lastSales?.Where(n => n.EmissionDate >= DateTime.Now.AddHours(-24) && !n.IsOrder).OrderByDescending(n => n.EmissionDate).ToList() :
                   isCredit ? lastSales?.Where(n => n.IsCredit == true).OrderByDescending(n => n.EmissionDate).ToList() :
                              lastSales?.Where(n => n.EmissionDate >= DateTime.Now.AddMinutes(-30) && !n.IsOrder).OrderByDescending(n => n.EmissionDate).ToList();
        }

        /// <summary>
        /// Picks the NFC-e receipt number for the next sale from the counters on operationState.
        /// The counters are reset to the POS starting number when the series changes, when the POS
        /// number changes, or when no start is recorded. Returns 0 when NFC-e is not installed.
        /// </summary>
        public int FillNfCeReceiptNumber(OperationStateModel operationState)
        {
            if (operationState.Pos.IsNfceInstalled != true)
            {
                return 0;
            }

            // An unset series is taken from the POS; it then matches, so the call goes on to the
            // counter check.
            if (string.IsNullOrEmpty(operationState.CurrentNfceReceiptSeries))
            {
                operationState.CurrentNfceReceiptSeries = operationState.Pos.NfceSerialNumber?.ToString();
            }
            // A changed POS series skips the counter check and falls through to the reset, so
            // numbering restarts at the POS starting number for the new series.
            if (operationState.CurrentNfceReceiptSeries != (operationState.Pos.NfceSerialNumber?.ToString()))
            {
                operationState.CurrentNfceReceiptSeries = operationState.Pos.NfceSerialNumber?.ToString();
            }
            else if (operationState.NfceReceiptNumberInitial > 0 && operationState.NfceReceiptNumberInitial == Math.Max(operationState.Pos.NfceReceiptNumber.GetValueOrDefault(1), 1))
            {
                // The recorded start still matches the POS, so the next number follows the higher
                // of start and current. Example: start 50 and current 53 give 54; a current of 50
                // or lower gives 51. This branch stores nothing, so two calls without advancing
                // CurrentNfceReceiptNumber return the same number.
                if (operationState.CurrentNfceReceiptNumber <= operationState.NfceReceiptNumberInitial)
                {
                    return (operationState.NfceReceiptNumberInitial + 1);
                }
                else
                {
                    return (operationState.CurrentNfceReceiptNumber + 1);
                }
            }

            // With no POS number set, or zero, numbering starts at 1.
            operationState.NfceReceiptNumberInitial = Math.Max(operationState.Pos.NfceReceiptNumber.GetValueOrDefault(1), 1);
            // After a reset both counters equal the start. Example: a POS number of 80 gives 80
            // now, and 81 on the next call if nothing else changes.
            operationState.CurrentNfceReceiptNumber = operationState.NfceReceiptNumberInitial;

            return operationState.NfceReceiptNumberInitial;
        }

        /// <summary>
        /// Returns one less than the number passed and changes no state; 0 gives -1.
        /// </summary>
        public int GoBackNfCeReceiptNumber(int nfCeReceiptNumber)
        {
            nfCeReceiptNumber -= 1;

            return nfCeReceiptNumber;
        }

        /// <summary>
        /// Invalidate removes the key, after which GetOperationStateSales returns null and
        /// GetLastSales returns null for every filter.
        /// </summary>
        public async Task ResetOperationStateSales()
        {
            var blob = BlobCache.UserAccount;

            await blob.Invalidate("OperationStateSales");
        }

        /// <summary>
        /// Copies per-item values from a fiscal result back onto the sale by position, rounds
        /// payment values, and stores the fiscal document data. Items are matched by index, so
        /// fiscalResult.Sale.SaleItems must hold at least as many entries as currentSale.Items, in
        /// the same order. A coupon takes precedence over an NFC-e return when both are present.
        /// </summary>
        public Task<SaleModel> FillCompleteFiscalSale(FiscalResult fiscalResult, SaleModel currentSale)
        {
            if (fiscalResult.Sale != null)
            {
                for (var i = 0; i < currentSale.Items.Count; i++)
                {
                    // The item discount becomes the fiscal discount plus the fiscal item discount,
                    // rounded to cents and made positive.
                    var discountValue = Math.Abs(Math.Round(fiscalResult.Sale.SaleItems[i].DiscountValue + fiscalResult.Sale.SaleItems[i].DiscountItemValue, 2, MidpointRounding.ToEven));

                    currentSale.Items[i].DiscountValue = discountValue;
                    currentSale.Items[i].TotalDiscountValue = discountValue;
                    currentSale.Items[i].AdditionValue = Math.Abs(Math.Round(fiscalResult.Sale.SaleItems[i].AdditionValue, 2, MidpointRounding.ToEven));
                    // NFC-e sales take the fiscal total directly; other sales rebuild the value
                    // before discount and addition. Example: a fiscal total of 9.00 with a 1.00
                    // discount and a 0.50 addition gives 9.50.
                    currentSale.Items[i].TotalValue = currentSale.IsNfce ? Math.Abs(Math.Round(fiscalResult.Sale.SaleItems[i].TotalValue, 2, MidpointRounding.ToEven)) : Math.Abs(Math.Round(fiscalResult.Sale.SaleItems[i].TotalValue + discountValue - fiscalResult.Sale.SaleItems[i].AdditionValue, 2, MidpointRounding.ToEven));
                }
            }

            // Payment values are rounded to cents and made positive whether or not a fiscal sale
            // came back.
            foreach (var item in currentSale.PaymentForms)
            {
                item.AdditionValue = Math.Abs(Math.Round(item.AdditionValue, 2, MidpointRounding.ToEven));
                item.DiscountValue = Math.Abs(Math.Round(item.DiscountValue, 2, MidpointRounding.ToEven));
                item.GrossValue = Math.Abs(Math.Round(item.GrossValue, 2, MidpointRounding.ToEven));
                item.ChangeValue = Math.Abs(Math.Round(item.ChangeValue, 2, MidpointRounding.ToEven));
                item.Value = Math.Abs(Math.Round(item.Value, 2, MidpointRounding.ToEven));
                if (item.Installments != null && item.Installments.Any())
                {
                    foreach (var parcela in item.Installments)
                    {
                        // Each installment quota is cast to double, rounded to cents and stored
                        // back.
                        parcela.Quota = Math.Abs(Math.Round((double)parcela.Quota, 2, MidpointRounding.ToEven));
                    }
                }
            }

            // Access key, order code, tax values and returned XML come from the coupon. The order
            // code set here is what SaveSaleFile then uses in the file name in place of the
            // movement tag and Id.
            if (fiscalResult.Coupon != null)
            {
                currentSale.Coupon = fiscalResult.Coupon;
                currentSale.AccessKey = fiscalResult.Coupon.QueryKey;
                currentSale.OperationOrderCode = Convert.ToInt32(fiscalResult.Coupon.CfeNumber);
                currentSale.IcmsValue = Convert.ToDouble(fiscalResult.Coupon.IcmValue);
                currentSale.PisValue = Convert.ToDouble(fiscalResult.Coupon.PisValue);
                currentSale.CofinsValue = Convert.ToDouble(fiscalResult.Coupon.CofinsValue);
                currentSale.FiscalCouponXml = fiscalResult.Coupon.ReturnedFile;
                currentSale.Coupon.EmissionDate = fiscalResult.Coupon.EmissionDate;
                currentSale.Coupon.SessionNumber = fiscalResult.Coupon.SessionNumber;
                currentSale.Coupon.DigestValue = fiscalResult.Coupon.DigestValue;
                currentSale.Coupon.CfeNumber = fiscalResult.Coupon.CfeNumber;
                currentSale.SaleFiscalType = 59;
            }
            else if (fiscalResult.NfceReturn != null)
            {
                // For an NFC-e return the order code is left as it was, so file names keep the
                // movement-tag-and-Id form.
                currentSale.NfceReturn = fiscalResult.NfceReturn;
                currentSale.AccessKey = fiscalResult.NfceReturn.ChaveAcesso;
                currentSale.IcmsValue = Convert.ToDouble(fiscalResult.NfceReturn.IcmsValue);
                currentSale.PisValue = Convert.ToDouble(fiscalResult.NfceReturn.PisValue);
                currentSale.CofinsValue = Convert.ToDouble(fiscalResult.NfceReturn.CofinsValue);
                currentSale.FiscalCouponXml = fiscalResult.NfceReturn.xmlRetorno;
                currentSale.SaleFiscalType = 65;
            }

            return Task.FromResult(currentSale);
        }

        /// <summary>
        /// Overwrites the operation-state list with the given sales, or with an empty list when
        /// sales is null. It does not wait on SalesCache.
        /// </summary>
        public async Task SaveOperationStateSales(List<SaleModel> sales)
        {
            var blob = BlobCache.UserAccount;

            var allSales = new List<SaleModel>();

            if (sales != null)
            {
                allSales = sales.ToList();
            }

            await blob.InsertObject("OperationStateSales", allSales.AsEnumerable());
        }

        /// <summary>
        /// Suggests cash amounts a customer might hand over for purchaseValue, as strings formatted
        /// with the current culture's separators. Coin round-ups come first when there are cents,
        /// then note round-ups; each option is rounded up to a whole multiple of its denomination
        /// and skipped when it equals the purchase within a cent. The exact value is prepended when
        /// fewer than five were found. Example: 12.25 gives 12.30, 12.50, 13.00, 15.00 and 20.00.
        /// </summary>
        public List<string> GenerateCacheExchangeList(double purchaseValue)
        {
            var exchangeList = new List<string>();
            var isHigher = false;
            var exchangeCount = 0;

            var indexCoin = 0;
            // The coin pass runs only when there is a fractional part; whole amounts go straight
            // to the notes.
            if ((purchaseValue - Math.Truncate(purchaseValue)) > 0)
            {
                while (!isHigher)
                {
                    var singleCoin = _moneyCoins[indexCoin];

                    // Rounds up to the next whole count of this coin: any remainder adds one coin,
                    // otherwise the exact count is kept. Example: 12.25 with the 0.50 coin needs
                    // 25 coins, 12.50, while the 0.25 coin divides it exactly.
                    double coinsNumber = (purchaseValue % singleCoin) != 0 ? Math.Truncate((purchaseValue / singleCoin) + 1) : Math.Truncate(purchaseValue / singleCoin);

                    var valueOption = ((coinsNumber * _moneyCoins[indexCoin])).ToString("##,##0.00");

                    // An option within a cent of the purchase is the purchase itself and is
                    // skipped; the amount is compared after a format-and-parse round trip, that
                    // is, at two decimals.
                    var isMoneyOption = (Math.Abs(purchaseValue - double.Parse((coinsNumber * _moneyCoins[indexCoin]).ToString("##,##0.00")))) < 0.01;

                    // A coin option is kept only when it is higher than the last entry and not
                    // already listed, so the coin part of the list stays ascending.
                    var isValueOption = !exchangeList.Any() || double.Parse(valueOption) > double.Parse(exchangeList.Last());

                    if ((!isMoneyOption & isValueOption) && (!exchangeList.Any() || exchangeList.All(c => c != valueOption)))
                    {
                        exchangeList.Add(valueOption);
                        exchangeCount += 1;
                    }

                    // Stops at the cap or after the largest coin.
                    if (exchangeCount == _maxCount || indexCoin == _moneyCoins.Count -1)
                    {
                        isHigher = true;
                    }

                    indexCoin += 1;
                }
            }

            // The index and stop flag restart for the notes, but exchangeCount carries over, so
            // the notes only fill what the coins left under the cap.
            indexCoin = 0;
            isHigher = false;
            while (!isHigher)
            {
                var singleCoin = _moneyBankNotesCombination[indexCoin];

                // Same round-up for notes. Example: 12.25 with the 5 note needs 3 notes, 15.00,
                // and with the 10 note 2 notes, 20.00.
                var coinsNumber = (purchaseValue % singleCoin) != 0 ? Math.Truncate((purchaseValue / singleCoin) + 1) : Math.Truncate(purchaseValue / singleCoin);

                var valueOption = ((coinsNumber * _moneyBankNotesCombination[indexCoin])).ToString("##,##0.00");

                // The note pass checks only for an exact match and for a repeat of the immediately
                // preceding entry.
                if (!((Math.Abs(purchaseValue - coinsNumber * _moneyBankNotesCombination[indexCoin]) < 0.01)) && (!exchangeList.Any() || valueOption != exchangeList.Last()))
                {
                    exchangeList.Add(valueOption);
                    exchangeCount += 1;
                }

                if (exchangeCount == _maxCount || indexCoin == _moneyBankNotesCombination.Count - 1)
                {
                    isHigher = true;
                }

                indexCoin += 1;
            }

            // Example: 20.00 has no cents, and the 5, 10 and 20 notes all match it exactly, so
            // only 50.00, 100.00 and 200.00 are found and 20.00 is inserted first.
            if (exchangeCount < _maxCount)
            {
                exchangeList.Insert(0, purchaseValue.ToString("##,##0.00"));
            }
            return exchangeList;
        }
    }
}
