/*
 * Describes one line of an order check and, in OrderCheckItemTransferModel, a move of such a line
 * between checks. An item keeps its product, pricing, cancellation, combo, composition, kitchen,
 * printer and fiscal data in one flat object. TransferData stays null unless a transfer is
 * attached. No collection is initialised, so readers must guard Printers, ProductNotes,
 * CompositionMembers and ProductCompositionMembers against null.
 */
using Draberix.OrderCheck.Application.Enums;
using System;
using System.Collections.Generic;

namespace Draberix.OrderCheck.Application.Model
{
    public class OrderCheckItemModel
    {
        public Guid OrderCheckId { get; set; }
        public Guid OrderCheckItemId { get; set; }
        public Guid KitchenReferenceId { get; set; }
        public string ClientName { get; set; }
        public string CancelationJustification { get; set; }
        public bool IsCanceled { get; set; }
        public DateTime? CancelationTime { get; set; }
        public string Observation { get; set; }
        public string ProductBarCode { get; set; }
        public Guid ProductId { get; set; }
        public Guid MarketingClassificationId { get; set; }
        public double Quantity { get; set; }
        /// <summary>
        /// Of the money fields only CostValue is nullable, so a missing cost stays distinct from a
        /// cost of zero.
        /// </summary>
        public double? CostValue { get; set; }
        public double SellValue { get; set; }
        public double TotalValue { get; set; }
        public string ProductShortName { get; set; }
        public DateTime OrderCheckItemTime { get; set; }
        public Guid SellerCode { get; set; }
        public int? ComboId { get; set; }
        public string ComboName { get; set; }
        public double ComboQuantity { get; set; }
        public string ComboObservation { get; set; }
        public bool IsCombo { get; set; }

        public bool IsComposition { get; set; }
        public Guid? OwnerProductId { get; set; }
        public int ItemId { get; set; }

        public OrderCheckItemTransferModel TransferData { get; set; }
        public string SellerLogin { get; set; }
        /// <summary>
        /// Nullable, so an item with no kitchen state is told apart from every KitchenStatus value.
        /// </summary>
        public KitchenStatus? KitchenStatus { get; set; }
        public int OrderCheckIndex { get; set; }
        public List<ProductPrinterModel> Printers { get; set; }
        public bool PrintOut { get; set; }
        public List<ProductNoteModel> ProductNotes { get; set; }
        public bool ProductIsCompositionMember { get; set; }
        /// <summary>
        /// CompositionMembers holds only Guids, while ProductCompositionMembers holds full member
        /// records; both, either or neither may be set.
        /// </summary>
        public IEnumerable<Guid> CompositionMembers { get; set; }
        public IEnumerable<ProductCompositionMemberModel> ProductCompositionMembers { get; set; }

        public string ProductUnityAcronym { get; set; }
        public ProductFiscalRuleModel ProductFiscalRule { get; set; }

        public string CestCode { get; set; }
        public string NcmCode { get; set; }
        public bool ApplyServiceCharge { get; set; }

        public bool IsSplitOnSale { get; set; }
        public string PlatformName { get; set; }
        public double DiscountValue { get; set; }
    }

    /// <summary>
    /// Records one transfer: the source and destination check codes share OrderCheckCode's int
    /// type, alongside the time, the seller and a discount value.
    /// </summary>
    public class OrderCheckItemTransferModel
    {
        public int OrderCheckOriginCode { get; set; }
        public int OrderCheckDestinyCode { get; set; }
        public DateTime TransferTime { get; set; }
        public Guid SellerCode { get; set; }
        public double DiscountValue { get; set; }
    }
}
