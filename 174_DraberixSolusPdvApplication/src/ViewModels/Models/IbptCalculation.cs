/*
 * Holds the result of a tax-share calculation as plain settable values. It keeps the per-item
 * entries in Items, plus money totals and matching percentages split into federal, state and city
 * parts. Nothing here computes or checks them, and Items stays null until assigned.
 */
using System.Collections.Generic;

namespace Draberix.Solus.Pdv.Application.ViewModels.Models
{
    public class IbptCalculation
    {
        public List<ProductIbpt> Items { get; set; }
        public double TotalItemsValue { get; set; }
        public double TotalTaxesValue { get; set; }
        public double FederalTaxValue { get; set; }
        public double StateTaxValue { get; set; }
        public double CityTaxValue { get; set; }
        public double PercentTaxesValue { get; set; }
        public double PercentFederalTaxValue { get; set; }
        public double PercentStateTaxValue { get; set; }
        public double PercentCityTaxValue { get; set; }
        public int OpcaoLayout { get; set; }
        public string Chave { get; set; }
    }
}
