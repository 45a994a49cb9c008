/*
 * Describes one sold item as plain data: who sold it, the product and its codes, quantity, cost
 * and sell values, addition and discount parts with their totals, cancel state, dates, fiscal rule
 * and Ncm tax rates. It also carries combo and order-check data, notes, printers and tax amounts.
 * No values are derived here, so the caller must fill every total, and lists stay null until
 * assigned.
 */
using System;
using System.Collections.Generic;

namespace Draberix.Solus.Pdv.Application.ViewModels.Models
{
    public class SaleItemModel
    {
        public Guid Id { get; set; }
        public Guid OperatorId { get; set; }
        public string OperatorName { get; set; }
        public string Name { get; set; }
        public Nullable<Guid> ProductId { get; set; }
        public string ProductBarCode { get; set; }
        public Nullable<Guid> MarketingClassificationId { get; set; }
        public Nullable<Guid> OwnerProductId { get; set; }
        public Nullable<Guid> OrderCheckHistoryId { get; set; }
        public double Quantity { get; set; }
        public Nullable<double> CostValue { get; set; }
        public double SellValue { get; set; }
        public double AdditionValue { get; set; }
        /// <summary>
        /// Three discount figures sit side by side, and nothing in the class sums DiscountValue and
        /// DiscountItemValue into TotalDiscountValue.
        /// </summary>
        public double DiscountValue { get; set; }
        public double DiscountItemValue { get; set; }
        public double TotalDiscountValue { get; set; }
        public double TotalValue { get; set; }
        public bool IsCancelled { get; set; }
        public DateTime EmissionDate { get; set; }
        public DateTime MovementDate { get; set; }
        public string ProductName { get; set; }
        public string ProductUnitAcronym { get; set; }
        public string ProductGoalName { get; set; }
        public string ProductShortName { get; set; }
        public string CestCode { get; set; }
        public string NcmCode { get; set; }
        public ProductFiscalRuleModel FiscalRule { get; set; }
        public string Observation { get; set; }
        public Nullable<double> NcmFederalTax { get; set; }
        public Nullable<double> NcmImportTax { get; set; }
        public Nullable<double> NcmMunicipalTax { get; set; }
        public Nullable<double> NcmStateTax { get; set; }
        public string RootMarketingClassificationName { get; set; }
        public int OrderCheckCode { get; set; }
        public bool OrderCheckIsGroup { get; set; }
        public bool IsCombo { get; set; }
        public bool IsComposition { get; set; }
        public List<ProductNote> ProductNotes { get; set; }
        public List<ProductPrinter> ProductPrinters { get; set; }
        /// <summary>
        /// ComboId is nullable but ComboQuantity is not, so an item outside a combo still reports a
        /// quantity of 0.
        /// </summary>
        public int? ComboId { get; set; }
        public string ComboName { get; set; }
        public int ComboQuantity { get; set; }
        public string ComboObservation { get; set; }

        /// <summary>
        /// GrossValue and the Icms, Pis and Cofins amounts are plain doubles defaulting to 0,
        /// unlike the nullable Ncm rates above.
        /// </summary>
        public double GrossValue { get; set; }

        public double IcmsValue { get; set; }

        public double PisValue { get; set; }

        public double CofinsValue { get; set; }

        public bool IsSplitOnSale { get; set; }

        public bool ApplyServiceCharge { get; set; }
    }
}
