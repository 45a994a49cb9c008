/*
 * Describes a catalogue product as plain data: names, barcodes, images, classification, unit and
 * type, Ncm and Cest codes with their tax rates, main price and fiscal rule, printers, composition
 * members and availability periods, plus display colours and sale flags. It has no logic. Nullable
 * properties keep unknown apart from false or 0, and every collection stays null until assigned.
 */
using System;
using System.Collections.Generic;

namespace Draberix.Solus.Pdv.Application.ViewModels.Models
{
    public class ProductModel
    {
        public Nullable<Guid> Id { get; set; }
        public string Name { get; set; }
        public string ShortName { get; set; }
        public string MicroName { get; set; }
        public string AdditionalInfo { get; set; }
        public string MainBarcode { get; set; }
        public string MainImageUrl { get; set; }
        public string MainSmallImageUrl { get; set; }
        /// <summary>
        /// Nullable flags have three states, and the class sets no default. A reader that treats
        /// null as false must do so explicitly.
        /// </summary>
        public Nullable<bool> IsSplitOnSale { get; set; }
        public Nullable<bool> ApplyServiceCharge { get; set; }
        public Nullable<Guid> MarketingClassificationId { get; set; }
        public string MarketingClassificationName { get; set; }
        public Nullable<Guid> RootMarketingClassificationId { get; set; }
        public string ProductGoalName { get; set; }
        public string ProductUnitName { get; set; }
        public string ProductUnitAcronym { get; set; }
        public Nullable<bool> ProductUnitCanBeFractioned { get; set; }
        public string ProductTypeName { get; set; }
        public Nullable<bool> ProductTypeAllowComposition { get; set; }
        public string NcmCode { get; set; }
        public Nullable<double> NcmFederalTax { get; set; }
        public Nullable<double> NcmImportTax { get; set; }
        public Nullable<double> NcmMunicipalTax { get; set; }
        public Nullable<double> NcmStateTax { get; set; }
        public string CestCode { get; set; }
        public bool IsFavorite { get; set; }
        /// <summary>
        /// MainPrice and the separate SellPrice are independent; nothing here keeps SellPrice equal
        /// to MainPrice.Sell.
        /// </summary>
        public ProductPriceModel MainPrice { get; set; }
        public ProductFiscalRuleModel MainFiscalRule { get; set; }
        public IEnumerable<string> Barcodes { get; set; }
        public IEnumerable<ProductPrinter> Printers { get; set; }
        public IEnumerable<ProductCompositionMemberModel> CompositionMembers { get; set; }
        public IEnumerable<ProductAvailabilityPeriod> AvailabilityPeriods { get; set; }
        public string Observation { get; set; }
        public string BackgroundColor { get; set; }
        public string TextColor { get; set; }
        public Nullable<double> SellPrice { get; set; }
        public string RootMarketingClassificationName { get; set; }
        public bool GetWeight { get; set; }
        public bool AllowDirectSale { get; set; }
        public bool IsComboExclusive { get; set; }
        /// <summary>
        /// Raw image bytes, null when none were loaded. MainImageUrl and MainSmallImageUrl are
        /// separate text references.
        /// </summary>
        public Byte[] Image { get; set; }
        public bool IsFiscalOk { get; set; }
    }
}
