/*
 * Describes a catalog product: names, barcodes and images, classification, unit and type, NCM and
 * CEST codes with their tax rates, main fiscal rule, printers, composition members, display
 * colours and sell price. Four flags are bool?, so an unknown answer differs from false.
 * IsFavorite, GetWeight, AllowDirectSale, IsComboExclusive and IsFiscalOk are plain bools that
 * read false when unset.
 */
using System;
using System.Collections.Generic;

namespace Draberix.OrderCheck.Application.Model
{
    public class ProductModel
    {
        public Guid? Id { get; set; }
        public string Name { get; set; }
        public string ShortName { get; set; }
        public string MicroName { get; set; }
        public string AdditionalInfo { get; set; }
        public string MainBarcode { get; set; }
        public string MainImageUrl { get; set; }
        public string MainSmallImageUrl { get; set; }
        /// <summary>
        /// IsSplitOnSale and ApplyServiceCharge are bool? here but plain bool on the item models,
        /// so copying across needs a rule for null, such as ?? false.
        /// </summary>
        public bool? IsSplitOnSale { get; set; }
        public bool? ApplyServiceCharge { get; set; }
        public Guid? MarketingClassificationId { get; set; }
        public string MarketingClassificationName { get; set; }
        public Guid? RootMarketingClassificationId { get; set; }
        public string ProductGoalName { get; set; }
        public string ProductUnitName { get; set; }
        public string ProductUnitAcronym { get; set; }
        public bool? ProductUnitCanBeFractioned { get; set; }
        public string ProductTypeName { get; set; }
        public bool? ProductTypeAllowComposition { get; set; }
        public string NcmCode { get; set; }
        public double? NcmFederalTax { get; set; }
        public double? NcmImportTax { get; set; }
        public double? NcmMunicipalTax { get; set; }
        public double? NcmStateTax { get; set; }
        public string CestCode { get; set; }
        public bool IsFavorite { get; set; }

        public ProductFiscalRuleModel MainFiscalRule { get; set; }
        /// <summary>
        /// Barcodes sits beside MainBarcode; nothing in the class requires MainBarcode to appear in
        /// the list.
        /// </summary>
        public IEnumerable<string> Barcodes { get; set; }
        public IEnumerable<ProductPrinterModel> Printers { get; set; }
        public IEnumerable<ProductCompositionMemberModel> CompositionMembers { get; set; }

        public string Observation { get; set; }
        public string BackgroundColor { get; set; }
        public string TextColor { get; set; }
        public double? SellPrice { get; set; }
        public string RootMarketingClassificationName { get; set; }
        public bool GetWeight { get; set; }
        public bool AllowDirectSale { get; set; }
        public bool IsComboExclusive { get; set; }
        /// <summary>
        /// Raw image bytes, kept apart from the MainImageUrl and MainSmallImageUrl strings.
        /// </summary>
        public byte[] Image { get; set; }

        public bool IsFiscalOk { get; set; }
    }
}
