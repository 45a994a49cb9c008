/*
 * Produces the approximate tax breakdown (federal, state, city) for a list of sale items and
 * formats it as receipt text. IbPtTaxesCalculation drives the flow: FillFiscalIbPt turns each item
 * into three FiscalIbpt entries, FillProductIbPt wraps them in a ProductIbpt, and
 * TaxValueCalculation prices each entry before the amounts are summed per item and per sphere and
 * turned into percentages of the items' total value. FillMessageIbPt turns a finished
 * IbptCalculation into text. Every method returns an already completed task, so the blocking
 * GetResult calls return at once.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Draberix.Solus.Pdv.Application.Services;
using Draberix.Solus.Pdv.Application.ViewModels.Models;

namespace Draberix.Solus.Pdv.Infrastructure.Mobile.Services
{
    public class IbPtCalculationService : IIbptCalculationService
    {
        /// <summary>
        /// Each item yields exactly three entries: federal national, federal imported and state.
        /// They share the origin code and product value and differ only in type and NCM rate. A
        /// missing rate becomes a burden of 0, and no City entry is made here.
        /// </summary>
        public Task<List<FiscalIbpt>> FillFiscalIbPt(SaleItemModel saleItem)
        {
            var fiscalIbPt = new List<FiscalIbpt>();

            var federalIbpt = new FiscalIbpt
            {
                FiscalType = FiscalTypeIbpt.FederalNational,
                IcmsOrigin = Convert.ToInt32(saleItem.FiscalRule?.FiscalScenarioCstOriginCode),
                ProductValue = saleItem.TotalValue,
                TaxBurden = saleItem.NcmFederalTax.GetValueOrDefault()
            };

            fiscalIbPt.Add(federalIbpt);

            var importIbpt = new FiscalIbpt
            {
                FiscalType = FiscalTypeIbpt.FederalImported,
                IcmsOrigin = Convert.ToInt32(saleItem.FiscalRule?.FiscalScenarioCstOriginCode),
                ProductValue = saleItem.TotalValue,
                TaxBurden = saleItem.NcmImportTax.GetValueOrDefault()
            };
            
            fiscalIbPt.Add(importIbpt);

            var stateIbpt = new FiscalIbpt
            {
                FiscalType = FiscalTypeIbpt.State,
                IcmsOrigin = Convert.ToInt32(saleItem.FiscalRule?.FiscalScenarioCstOriginCode),
                ProductValue = saleItem.TotalValue,
                TaxBurden = saleItem.NcmStateTax.GetValueOrDefault()
            };
            
            fiscalIbPt.Add(stateIbpt);
            return Task.FromResult(fiscalIbPt);
        }

        /// <summary>
        /// The amounts are printed with their default formatting and are not rounded here. Chave is
        /// appended after the source label.
        /// </summary>
        public Task<string> FillMessageIbPt(IbptCalculation fiscalIbPt)
        {
            return Task.FromResult($"Tributo aprox R${fiscalIbPt.FederalTaxValue} Federal R${fiscalIbPt.StateTaxValue} Estadual R${fiscalIbPt.CityTaxValue} Municipal " +
                                   $"\nTributos totais incidentes(Lei Federal 12.741/2012):R${fiscalIbPt.TotalTaxesValue}" +
                                   $"\n Fonte: IBPT      {fiscalIbPt.Chave}");
        }

        public Task<ProductIbpt> FillProductIbPt(List<FiscalIbpt> fiscalIbPtList)
        {
            return Task.FromResult(new ProductIbpt
            {
                FiscalIbptList = fiscalIbPtList
            });
        }


        public Task<IbptCalculation> IbPtTaxesCalculation(List<SaleItemModel> saleItems)
        {
            // This unrounded total is later the divisor for every percentage.
            var totalItemsValue = saleItems.Sum(n => n.TotalValue);

            // The inner tasks are completed through Task.FromResult, so GetResult returns without
            // waiting.
            var items = saleItems.Select(item => FillProductIbPt(FillFiscalIbPt(item).GetAwaiter().GetResult()).GetAwaiter().GetResult())
                .ToList();

            var fiscalIbPt = new IbptCalculation
            {
                Items = items,
                Chave = "2BCEA2",
                OpcaoLayout = 1,
                TotalItemsValue = totalItemsValue
            };

            // With no items or a non-positive total, no tax is computed and the tax and percent
            // fields stay as constructed. This also keeps the divisions below from dividing by
            // zero.
            if (fiscalIbPt.Items.Count > 0 && fiscalIbPt.TotalItemsValue > 0)
            {
                foreach (var item in fiscalIbPt.Items)
                {
                    foreach (var fiscalIbpt in item.FiscalIbptList)
                    {
                        // TaxValueCalculation also rewrites TaxBurden on federal entries, so
                        // calling it again could give a different result.
                        fiscalIbpt.TaxValue = TaxValueCalculation(fiscalIbpt).GetAwaiter().GetResult();
                        item.TaxesTotalValue += fiscalIbpt.TaxValue;

                        switch (fiscalIbpt.FiscalType)
                        {
                            case FiscalTypeIbpt.FederalNational:
                                fiscalIbPt.FederalTaxValue += fiscalIbpt.TaxValue;
                                break;
                            // Both federal types add to FederalTaxValue. TaxValueCalculation
                            // zeroes one of the pair according to National, so only one of them
                            // can contribute.
                            case FiscalTypeIbpt.FederalImported:
                                fiscalIbPt.FederalTaxValue += fiscalIbpt.TaxValue;
                                break;
                            case FiscalTypeIbpt.State:
                                fiscalIbPt.StateTaxValue += fiscalIbpt.TaxValue;
                                break;
                            case FiscalTypeIbpt.City:
                                fiscalIbPt.CityTaxValue += fiscalIbpt.TaxValue;
                                break;
                            default:
                                fiscalIbPt.FederalTaxValue += 0;
                                break;
                        }
                    }
                }

                // The grand total is the sum of the per-item totals, rounded to cents with
                // banker's rounding and made non-negative.
                fiscalIbPt.TotalTaxesValue = Math.Abs(Math.Round(fiscalIbPt.Items.Sum(i => i.TaxesTotalValue), 2, MidpointRounding.ToEven));
                // For example, 3.00 in taxes over 20.00 of items gives 15. The line below then
                // rounds it to two decimals.
                fiscalIbPt.PercentTaxesValue = (fiscalIbPt.TotalTaxesValue / fiscalIbPt.TotalItemsValue) * 100;
                fiscalIbPt.PercentTaxesValue = Math.Abs(Math.Round(fiscalIbPt.PercentTaxesValue, 2, MidpointRounding.ToEven));

                fiscalIbPt.PercentFederalTaxValue = (fiscalIbPt.FederalTaxValue / fiscalIbPt.TotalItemsValue) * 100;
                fiscalIbPt.PercentFederalTaxValue = Math.Abs(Math.Round(fiscalIbPt.PercentFederalTaxValue, 2, MidpointRounding.ToEven));

                fiscalIbPt.PercentStateTaxValue = (fiscalIbPt.StateTaxValue / fiscalIbPt.TotalItemsValue) * 100;
                fiscalIbPt.PercentStateTaxValue = Math.Abs(Math.Round(fiscalIbPt.PercentStateTaxValue, 2, MidpointRounding.ToEven));

                fiscalIbPt.PercentCityTaxValue = (fiscalIbPt.CityTaxValue / fiscalIbPt.TotalItemsValue) * 100;
                fiscalIbPt.PercentCityTaxValue = Math.Abs(Math.Round(fiscalIbPt.PercentCityTaxValue, 2, MidpointRounding.ToEven));
            }

            return Task.FromResult(fiscalIbPt);
        }

        /// <summary>
        /// The tax is product value times burden percent, rounded to cents, for example 40 × 10 /
        /// 100 = 4.00. FederalNational keeps its burden only when National is true, and
        /// FederalImported only when it is false. State and City burdens pass through unchanged.
        /// </summary>
        public Task<double> TaxValueCalculation(FiscalIbpt fiscalIbPt)
        {
            switch (fiscalIbPt.FiscalType)
            {
                case FiscalTypeIbpt.FederalNational:
                    fiscalIbPt.TaxBurden = fiscalIbPt.National ? fiscalIbPt.TaxBurden : 0;
                    break;
                case FiscalTypeIbpt.FederalImported:
                    fiscalIbPt.TaxBurden = fiscalIbPt.National ? 0 : fiscalIbPt.TaxBurden;
                    break;
            }

            // A zero or negative burden, including one just cleared above, yields 0 without
            // computing anything.
            if (fiscalIbPt.TaxBurden <= 0)
            {
                return Task.FromResult<double>(0);
            }

            return Task.FromResult(Math.Abs(Math.Round(fiscalIbPt.ProductValue * fiscalIbPt.TaxBurden / 100, 2, MidpointRounding.ToEven)));
        }
    }
}
