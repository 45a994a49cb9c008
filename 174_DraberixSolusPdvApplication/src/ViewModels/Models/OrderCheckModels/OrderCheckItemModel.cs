/*
 * Describes one line of an order check: its product, pricing, seller, cancelation, kitchen,
 * printing, composition and tax data. It can copy itself through ICloneable. Clone builds a new
 * instance field by field: values and strings are copied as they are, while lists and nested
 * objects are shared with the source, so the copy is shallow. PrintOut is reset to false rather
 * than copied, and ProductCompositionMembers is not assigned, so a clone begins unprinted and with
 * that list null.
 */
using System;
using System.Collections.Generic;

namespace Draberix.Solus.Pdv.Application.ViewModels.Models.OrderCheckModels
{    
    public class OrderCheckItemModel : ICloneable
    {        
        public Guid OrderCheckId { get; set; }
        public Guid OrderCheckItemId { get; set; }
        public string ClientName { get; set; }
        public string CancelationJustification { get; set; }
        public bool IsCanceled { get; set; }
        /// <summary>
        /// Nullable, so an item that was never canceled can carry no time. IsCanceled is a separate
        /// flag, and nothing here keeps the two in step.
        /// </summary>
        public DateTime? CancelationTime { get; set; }
        public string Observation { get; set; }
        public string ProductBarCode { get; set; }        
        public Guid? ProductId { get; set; }
        public Guid? MarketingClassificationId { get; set; }
        public double Quantity { get; set; }
        /// <summary>
        /// CostValue may be null when no cost is known, unlike SellValue and TotalValue, which
        /// default to 0. The class does not compute TotalValue from Quantity and SellValue, so
        /// whoever fills the item must set it.
        /// </summary>
        public double? CostValue { get; set; }
        public double SellValue { get; set; }
        public double TotalValue { get; set; }
        public string ProductShortName { get; set; }
        public DateTime OrderCheckItemTime { get; set; }
        public Guid SellerCode { get; set; }
        public string SellerLogin { get; set; }
        public int? ComboId { get; set; }
        public string ComboName { get; set; }
        public Guid? OwnerProductId { get; set; }
        public int ItemId { get; set; }
        public bool IsCombo { get; set; }
        public bool IsComposition { get; set; }
        public bool IsActive { get; set; }
        public OrderCheckItemTransfer TransferData { get; set; }
        public KichenStatus? KichenStatus { get; set; }
        public int OrderCheckIndex { get; set; }
        public bool PrintOut { get; set; }
        /// <summary>
        /// The class never creates these lists, so they stay null until assigned. Clone passes the
        /// same list references to the copy.
        /// </summary>
        public List<ProductPrinter> Printers { get; set; }        
        public List<ProductNote> ProductNotes { get; set; }
        public ProductFiscalRuleModel ProductFiscalRule { get; set; }
        public string CestCode { get; set; }
        public string NcmCode { get; set; }        
        public bool ProductIsCompositionMember { get; set; }
        /// <summary>
        /// CompositionMembers holds ids while ProductCompositionMembers holds full member models.
        /// Only the id list is carried into a clone.
        /// </summary>
        public List<Guid> CompositionMembers { get; set; }
        public List<ProductCompositionMemberModel> ProductCompositionMembers { get; set; }
        public string ProductUnityAcronym { get; set; }      
        public Guid KitchenReferenceId { get; set; }
        public bool ApplyServiceCharge { get; set; }

        public bool IsSplitOnSale { get; set; }

        /// <summary>
        /// Each Ncm tax rate is nullable, so an unknown rate stays distinguishable from a rate of
        /// 0.
        /// </summary>
        public Nullable<double> NcmFederalTax { get; set; }
        public Nullable<double> NcmImportTax { get; set; }
        public Nullable<double> NcmMunicipalTax { get; set; }
        public Nullable<double> NcmStateTax { get; set; }
        public string PlatformName { get; set; }
        public double DiscountValue { get; set; }

        /// <summary>
        /// Returns object, so callers cast the result back to OrderCheckItemModel. Guid, DateTime,
        /// number and string values are copied, but TransferData, ProductFiscalRule, Printers,
        /// ProductNotes and CompositionMembers point at the same instances as the source. Editing
        /// one of those through the clone therefore changes the original too.
        /// </summary>
        public object Clone()
        {
            return new OrderCheckItemModel()
            {
                ApplyServiceCharge = ApplyServiceCharge,
                CancelationJustification = CancelationJustification,
                CancelationTime = CancelationTime,
                CestCode = CestCode,
                ClientName = ClientName,
                ComboId = ComboId,
                ComboName = ComboName,
                CompositionMembers = CompositionMembers,
                CostValue = CostValue,
                IsActive = IsActive,
                IsCanceled = IsCanceled,
                IsCombo = IsCombo,
                IsComposition = IsComposition,
                IsSplitOnSale = IsSplitOnSale,
                ItemId = ItemId,
                KichenStatus = KichenStatus,
                KitchenReferenceId = KitchenReferenceId,
                MarketingClassificationId = MarketingClassificationId,
                NcmCode = NcmCode,
                NcmFederalTax =NcmFederalTax,
                NcmImportTax = NcmImportTax,
                NcmMunicipalTax = NcmMunicipalTax,
                NcmStateTax = NcmStateTax,
                Observation = Observation,
                OrderCheckId = OrderCheckId,
                OrderCheckIndex = OrderCheckIndex,
                OrderCheckItemId =OrderCheckItemId,
                OrderCheckItemTime =OrderCheckItemTime,
                OwnerProductId = OwnerProductId,
                PrintOut = false,
                ProductBarCode = ProductBarCode,
                ProductFiscalRule = ProductFiscalRule,
                Printers = Printers,
                ProductId = ProductId,
                ProductIsCompositionMember = ProductIsCompositionMember,
                ProductNotes = ProductNotes,
                ProductShortName = ProductShortName,
                ProductUnityAcronym =ProductUnityAcronym,
                Quantity = Quantity,
                SellerCode = SellerCode,
                SellerLogin = SellerLogin,
                SellValue = SellValue,
                TotalValue = TotalValue,
                TransferData = TransferData,
                PlatformName = PlatformName,
                DiscountValue = DiscountValue,
            };

        }

        
    }
}
