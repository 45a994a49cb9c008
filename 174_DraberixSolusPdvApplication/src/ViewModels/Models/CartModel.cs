/*
 * Describes one line of the sales cart: the product and its prices, quantity and discount, combo
 * and composition membership, order-check and cancellation data, and the fiscal codes and printers
 * that go with the product. Nearly every property stores into a private field through MvvmCross
 * SetProperty, which raises PropertyChanged only when the new value differs, so bound views
 * refresh on real changes. A few setters add an explicit RaisePropertyChanged. Clone builds a new
 * instance by copying values member by member. IsItemAlreadyAdded also writes ItemTypeColor, so
 * the order of those two assignments decides the resulting colour.
 */
using MvvmCross.ViewModels;
using Draberix.Solus.Pdv.Application.ViewModels.Models.OrderCheckModels;
using System;
using System.Collections.Generic;

namespace Draberix.Solus.Pdv.Application.ViewModels.Models
{
    /// <summary>
    /// Model para o carrinho de vendas que serão direcionadas à COMANDA
    /// </summary>
    public class CartModel : MvxNotifyPropertyChanged, ICloneable
    {
        #region HELPER - DO NOT PUT ON INSERT OR UPDATE OPERATIONS

        /// <summary>
        /// When Id changes, PropertyChanged is raised twice: once inside SetProperty and once by
        /// the explicit call. Assigning the same Guid again still raises it once, because the
        /// explicit call does not compare values.
        /// </summary>
        private Guid _id;
        public Guid Id
        {
            get { return _id; }
            set
            {
                SetProperty(ref _id, value);
                RaisePropertyChanged(() => Id);
            }
        }

        /// <summary>
        /// Quantity follows the same double-notification pattern as Id. SetQuantity goes through
        /// this setter, so assigning the current quantity still notifies bound views.
        /// </summary>
        private double _quantity;
        public double Quantity
        {
            get { return _quantity; }
            set
            {
                SetProperty(ref _quantity, value);
                RaisePropertyChanged(() => Quantity);
            }
        }

        /// <summary>
        /// TotalValue is stored, not computed. Nothing in this class recalculates it when Quantity,
        /// SellValue or Discount changes, so whoever changes those must also set it.
        /// </summary>
        private double _totalValue;
        public double TotalValue
        {
            get { return _totalValue; }
            set
            {
                SetProperty(ref _totalValue, value);
            }
        }

        /// <summary>
        /// SellValue notifies only through SetProperty, unlike Id and Quantity, so assigning an
        /// equal value raises nothing.
        /// </summary>
        private double _sellValue;
        public double SellValue
        {
            get { return _sellValue; }
            set
            {
                SetProperty(ref _sellValue, value);
            }
        }

        private bool _printOut;
        public bool PrintOut
        {
            get
            { return _printOut; }
            set
            { SetProperty(ref _printOut, value); }
        }

        private bool _modified;
        public bool Modified
        {
            get
            { return _modified; }
            set
            { SetProperty(ref _modified, value); }
        }

        private int _itemId;
        public int ItemId
        {
            get { return _itemId; }
            set { SetProperty(ref _itemId, value); }
        }


        /// <summary>
        /// Discount is stored independently of PercentDiscount, IsPercentageDiscount and
        /// ApplyDiscount. No setter here derives one of them from another or keeps them consistent.
        /// </summary>
        private double _discount;
        public double Discount
        {
            get { return _discount; }
            set { SetProperty(ref _discount, value); }
        }

        private bool _isCombo;
        public bool IsCombo
        {
            get { return _isCombo; }
            set { SetProperty(ref _isCombo, value); }
        }

        private bool _isComposition;
        public bool IsComposition
        {
            get { return _isComposition; }
            set { SetProperty(ref _isComposition, value); }
        }

        /// <summary>
        /// IsCombo and ComboId are set separately. Nothing here requires ComboId to be non-null
        /// when IsCombo is true, and ComboName, ComboQuantity and ComboObservation are likewise
        /// plain stored values.
        /// </summary>
        private int? _comboId;
        public int? ComboId
        {
            get
            {
                return _comboId;
            }
            set
            {
                SetProperty(ref _comboId, value);
            }
        }

        private string _comboName;
        public string ComboName
        {
            get { return _comboName; }
            set { SetProperty(ref _comboName, value); }
        }

        private int _comboQuantity;
        public int ComboQuantity
        {
            get { return _comboQuantity; }
            set { SetProperty(ref _comboQuantity, value); }
        }

        private string _comboObservation;
        public string ComboObservation
        {
            get { return _comboObservation; }
            set { SetProperty(ref _comboObservation, value); }
        }


        private string _observation;
        public string Observation
        {
            get { return _observation; }
            set { SetProperty(ref _observation, value); }
        }

        /// <summary>
        /// Only the list reference is observed. Adding or removing notes inside the list raises no
        /// PropertyChanged; only assigning a different list does. The field starts as null, so
        /// readers must check for null.
        /// </summary>
        private List<ProductNote> _productNotes;
        public List<ProductNote> ProductNotes
        {
            get
            {
                return _productNotes;
            }
            set
            {
                SetProperty(ref _productNotes, value);
                RaisePropertyChanged(() => ProductNotes);
            }
        }

        /// <summary>
        /// HasObservation and CompletedObservation are stored, not derived from Observation or
        /// ProductNotes, so they must be set whenever those change.
        /// </summary>
        private bool _hasObservation;
        public bool HasObservation
        {
            get
            {
                return _hasObservation;
            }
            set
            {
                SetProperty(ref _hasObservation, value);
            }
        }

        private string _completedObservation;
        public string CompletedObservation
        {
            get
            {
                return _completedObservation;
            }
            set
            {
                SetProperty(ref _completedObservation, value);
            }
        }

        private Guid? _ownerProductId;
        public Guid? OwnerProductId
        {
            get { return _ownerProductId; }
            set { SetProperty(ref _ownerProductId, value); }
        }

        private Guid? _productId;
        public Guid? ProductId
        {
            get { return _productId; }
            set { SetProperty(ref _productId, value); }
        }

        private string _statusColor;
        /// <summary>
        /// Representa a Flag de adicionado ou removido de sua comanda
        /// </summary>
        public string StatusColor
        {
            get
            {
                return _statusColor;
            }
            set
            {
                SetProperty(ref _statusColor, value);
            }
        }
        private bool _isActive;
        /// <summary>
        /// Funciona como uma FLAG para controle de alteração de item
        /// </summary>
        public bool IsActive
        {
            get
            {
                return _isActive;
            }
            set
            {
                SetProperty(ref _isActive, value);
            }
        }

        /// <summary>
        /// IsCanceled, CancelationJustification and CancelationTime are independent setters.
        /// Setting IsCanceled neither stamps a time nor requires a justification.
        /// </summary>
        private bool _isCanceled;
        public bool IsCanceled
        {
            get
            {
                return _isCanceled;
            }
            set
            {
                SetProperty(ref _isCanceled, value);
            }
        }

        private Guid _orderCheckItemId;
        public Guid OrderCheckItemId
        {
            get { return _orderCheckItemId; }
            set { SetProperty(ref _orderCheckItemId, value); }
        }

        private string _cancelationJustification;
        public string CancelationJustification
        {
            get { return _cancelationJustification; }
            set { SetProperty(ref _cancelationJustification, value); }
        }


        private DateTime? _cancelationTime;
        public DateTime? CancelationTime
        {
            get { return _cancelationTime; }
            set { SetProperty(ref _cancelationTime, value); }
        }

        private Guid _sellerCode;
        public Guid SellerCode
        {
            get { return _sellerCode; }
            set { SetProperty(ref _sellerCode, value); }
        }

        private string _sellerLogin;
        public string SellerLogin
        {
            get { return _sellerLogin; }
            set { SetProperty(ref _sellerLogin, value); }
        }

        private string _clientName;
        public string ClientName
        {
            get { return _clientName; }
            set { SetProperty(ref _clientName, value); }
        }

        private OrderCheckItemTransfer _transferData;
        public OrderCheckItemTransfer TransferData
        {
            get { return _transferData; }
            set { SetProperty(ref _transferData, value); }
        }

        /// <summary>
        /// OrderCheckItemTime is non-nullable, so a line that never received a time reads as
        /// DateTime.MinValue rather than null, unlike CancelationTime.
        /// </summary>
        private DateTime _orderCheckItemTime;
        public DateTime OrderCheckItemTime
        {
            get { return _orderCheckItemTime; }
            set { SetProperty(ref _orderCheckItemTime, value); }
        }

        private bool _isOrderCheckItem;
        /// <summary>
        /// Determina se é um item no pedido SALVO na COMANDA.. Falso quando inserido ao carrinho que ainda não foi atualizado com a COMANDA
        /// </summary>
        public bool IsOrderCheckItem
        {
            get { return _isOrderCheckItem; }
            set { SetProperty(ref _isOrderCheckItem, value); }
        }

        private int _orderCheckCode;
        public int OrderCheckCode
        {
            get { return _orderCheckCode; }
            set { SetProperty(ref _orderCheckCode, value); }
        }

        private bool _orderCheckIsGroup;
        public bool OrderCheckIsGroup
        {
            get { return _orderCheckIsGroup; }
            set { SetProperty(ref _orderCheckIsGroup, value); }
        }

        private int _indexOrder;
        /// <summary>
        /// DO NOT USE IT!
        /// É utilizado apenas para ordenação de itens vindos da COMANDA para o carrinho
        /// No controle de seleção e exclusão de item no carrinho, é utilizado apenas o ID único de item para esse tipo de controle.
        /// </summary>
        public int IndexOrder
        {
            get { return _indexOrder; }
            set { SetProperty(ref _indexOrder, value); }
        }

        private string _orderCheckHeaderList;
        public string OrderCheckHeaderList
        {
            get { return _orderCheckHeaderList; }
            set { SetProperty(ref _orderCheckHeaderList, value); }
        }

        private bool _productIsCompositionMember;
        public bool ProductIsCompositionMember
        {
            get { return _productIsCompositionMember; }
            set { SetProperty(ref _productIsCompositionMember, value); }
        }

        /// <summary>
        /// CompositionMembers starts as null, not as an empty list, as do ProductCompositionMembers
        /// and ProductNotes. Clone copies the list reference, so a clone and its source share the
        /// same list and edits through one show in the other.
        /// </summary>
        private List<Guid> _compositionMembers;
        public List<Guid> CompositionMembers
        {
            get { return _compositionMembers; }
            set { SetProperty(ref _compositionMembers, value); }
        }

        private List<ProductCompositionMemberModel> _productCompositionMembers;
        public List<ProductCompositionMemberModel> ProductCompositionMembers
        {
            get { return _productCompositionMembers; }
            set { SetProperty(ref _productCompositionMembers, value); }
        }

        private Guid _kitchenReferenceId;
        public Guid KitchenReferenceId
        {
            get { return _kitchenReferenceId; }
            set { SetProperty(ref _kitchenReferenceId, value); }
        }

        /// <summary>
        /// Uses the same extra RaisePropertyChanged as Id and Quantity, so every assignment
        /// notifies, even one with an unchanged value.
        /// </summary>
        private bool _productUnitCanBeFractioned;
        public bool ProductUnitCanBeFractioned
        {
            get { return _productUnitCanBeFractioned; }
            set
            {
                SetProperty(ref _productUnitCanBeFractioned, value);
                RaisePropertyChanged(() => ProductUnitCanBeFractioned);
            }
        }

        private double? _costValue;
        public double? CostValue
        {
            get { return _costValue; }
            set { SetProperty(ref _costValue, value); }
        }

        private Guid? _marketingClassificationId;
        public Guid? MarketingClassificationId
        {
            get { return _marketingClassificationId; }
            set { SetProperty(ref _marketingClassificationId, value); }
        }

        private string _mainBarcode;
        public string MainBarcode
        {
            get { return _mainBarcode; }
            set { SetProperty(ref _mainBarcode, value); }
        }

        private string _productName;
        public string ProductName
        {
            get { return _productName; }
            set { SetProperty(ref _productName, value); }
        }

        private string _productGoalName;
        public string ProductGoalName
        {
            get { return _productGoalName; }
            set { SetProperty(ref _productGoalName, value); }
        }

        private string _productUnitAcronym;
        public string ProductUnitAcronym
        {
            get { return _productUnitAcronym; }
            set { SetProperty(ref _productUnitAcronym, value); }
        }

        private string _ncmCode;
        public string NcmCode
        {
            get { return _ncmCode; }
            set { SetProperty(ref _ncmCode, value); }
        }

        private ProductFiscalRuleModel _productFiscalRule;
        public ProductFiscalRuleModel ProductFiscalRule
        {
            get { return _productFiscalRule; }
            set { SetProperty(ref _productFiscalRule, value); }
        }

        private string _cestCode;
        public string CestCode
        {
            get { return _cestCode; }
            set { SetProperty(ref _cestCode, value); }
        }

        /// <summary>
        /// Printers is an IEnumerable, not a materialized list. Clone copies the reference, so if
        /// the sequence is a lazily evaluated query, each consumer runs it again.
        /// </summary>
        private IEnumerable<ProductPrinter> _printers;
        public IEnumerable<ProductPrinter> Printers
        {
            get { return _printers; }
            set { SetProperty(ref _printers, value); }
        }
        private string _rootMarketingClassificationName;
        public string RootMarketingClassificationName
        {
            get { return _rootMarketingClassificationName; }
            set { SetProperty(ref _rootMarketingClassificationName, value); }
        }

        /// <summary>
        /// The nullable bool has three states: true, false, and null for not set. Null must not be
        /// read as false without an explicit decision.
        /// </summary>
        private bool? _applyServiceCharge;
        public bool? ApplyServiceCharge
        {
            get { return _applyServiceCharge; }
            set { SetProperty(ref _applyServiceCharge, value); }
        }

        private bool _isSplitOnSale;
        public bool IsSplitOnSale
        {
            get { return _isSplitOnSale; }
            set { SetProperty(ref _isSplitOnSale, value); }
        }

        /// <summary>
        /// Builds the copy mostly through the public setters; ProductGoalName goes straight into
        /// its backing field. ProductNotes, CompositionMembers, ProductCompositionMembers and
        /// Printers are shared by reference, not duplicated. The initializer runs in the order
        /// written: IsItemAlreadyAdded first overwrites ItemTypeColor with one of its two fixed
        /// colours, and the later ItemTypeColor assignment then restores the source's colour.
        /// Moving ItemTypeColor above IsItemAlreadyAdded would change the copied colour.
        /// </summary>
        public object Clone()
        {
            return new CartModel()
            {
                CancelationJustification = CancelationJustification,
                CancelationTime = CancelationTime,
                ClientName = ClientName,
                ComboId = ComboId,
                ComboName = ComboName,
                Discount = Discount,
                PercentDiscount = PercentDiscount,
                IsPercentageDiscount = IsPercentageDiscount,
                ApplyDiscount = ApplyDiscount,
                IsActive = IsActive,
                IndexOrder = IndexOrder,
                IsCanceled = IsCanceled,
                IsCombo = IsCombo,
                IsComposition = IsComposition,
                IsOrderCheckItem = IsOrderCheckItem,
                IsItemAlreadyAdded = IsItemAlreadyAdded,
                IsItemVisible = IsItemVisible,
                ItemTypeColor = ItemTypeColor,
                IsSplitOnSale = IsSplitOnSale,
                PrintOut = PrintOut,
                ItemId = ItemId,
                Observation = Observation,
                Modified = Modified,
                OrderCheckCode = OrderCheckCode,
                OrderCheckIsGroup = OrderCheckIsGroup,
                OrderCheckItemId = OrderCheckItemId,
                OrderCheckItemTime = OrderCheckItemTime,
                OwnerProductId = OwnerProductId,
                ProductId = ProductId,
                Quantity = Quantity,
                SellerCode = SellerCode,
                SellerLogin = SellerLogin,
                SellValue = SellValue,
                StatusColor = StatusColor,
                TotalValue = TotalValue,
                OrderCheckHeaderList = OrderCheckHeaderList,
                ProductNotes = ProductNotes,
                CompletedObservation = CompletedObservation,
                HasObservation = HasObservation,
                ProductIsCompositionMember = ProductIsCompositionMember,
                CompositionMembers = CompositionMembers,
                ProductCompositionMembers = ProductCompositionMembers,
                KitchenReferenceId = KitchenReferenceId,
                CestCode = CestCode,
                NcmCode = NcmCode,
                MainBarcode = MainBarcode,
                CostValue = CostValue,
                MarketingClassificationId = MarketingClassificationId,
                ProductFiscalRule = ProductFiscalRule,
                ProductName = ProductName,
                _productGoalName = ProductGoalName,
                RootMarketingClassificationName = RootMarketingClassificationName,
                Printers = Printers,
                ProductUnitAcronym = ProductUnitAcronym,
                ProductUnitCanBeFractioned = ProductUnitCanBeFractioned,
                ApplyServiceCharge = ApplyServiceCharge,
                NcmFederalTax = NcmFederalTax,
                NcmImportTax = NcmImportTax,
                NcmMunicipalTax = NcmMunicipalTax,
                NcmStateTax = NcmStateTax,
                ComboObservation = ComboObservation,
                ComboQuantity = ComboQuantity
            };
        }
        /// <summary>
        /// NCM Data for Fiscal NFCE
        /// </summary>
        public double? NcmFederalTax { get; set; }
        /// <summary>
        /// The four NCM tax values are auto-properties with no backing field, so, unlike the rest
        /// of the class, changing them raises no PropertyChanged.
        /// </summary>
        public double? NcmImportTax { get; set; }
        public double? NcmMunicipalTax { get; set; }
        public double? NcmStateTax { get; set; }

        /// <summary>
        /// ItemTypeColor is written both directly and by the IsItemAlreadyAdded setter, and
        /// whichever assignment comes last wins.
        /// </summary>
        private string _itemTypeColor;
        public string ItemTypeColor
        {
            get { return _itemTypeColor; }
            set { SetProperty(ref _itemTypeColor, value); }
        }

        private bool _isItemAlreadyAdded;
        public bool IsItemAlreadyAdded
        {
            get { return _isItemAlreadyAdded; }
            set
            {
                // This runs before SetProperty and unconditionally, so even re-assigning the
                // current flag resets ItemTypeColor and discards a colour set directly. For
                // example, after ItemTypeColor = X and then IsItemAlreadyAdded = false, the colour
                // is "#F1F1F1", not X.
                ItemTypeColor = value ? "#cfcfcf" : "#F1F1F1";
                SetProperty(ref _isItemAlreadyAdded, value);
            }
        }

        private bool _isItemVisible;

        public bool IsItemVisible
        {
            get { return _isItemVisible; }
            set { SetProperty(ref _isItemVisible, value); }
        }
        #endregion

        #region DISCOUNT DATA

        /// <summary>
        /// The value is stored as given, with no range check. A value above 100, a negative value
        /// or a fraction such as 0.1 is kept unchanged, so callers decide the scale.
        /// </summary>
        private double _percentDiscount;
        /// <summary>
        /// Percentagem de desconto aplicavel sobre o preco de venda do produto
        /// </summary>
        public double PercentDiscount
        {
            get
            {
                return _percentDiscount;
            }
            set
            {
                SetProperty(ref _percentDiscount, value);
            }
        }

        /// <summary>
        /// IsPercentageDiscount is only a flag. Switching it does not convert between Discount and
        /// PercentDiscount.
        /// </summary>
        private bool _isPercentageDiscount;
        /// <summary>
        /// Determina se é desconto percentual
        /// </summary>
        public bool IsPercentageDiscount
        {
            get
            {
                return _isPercentageDiscount;
            }

            set
            {
                SetProperty(ref _isPercentageDiscount, value);
            }
        }

        /// <summary>
        /// ApplyDiscount is only a stored flag. Nothing in this class applies any discount to
        /// SellValue or TotalValue when it is true.
        /// </summary>
        private bool _applyDiscount;
        /// <summary>
        /// Determina se aplica o value de desconto automático
        /// </summary>
        public bool ApplyDiscount
        {
            get
            {
                return _applyDiscount;
            }

            set
            {
                SetProperty(ref _applyDiscount, value);
            }
        }
        #endregion
        /// <summary>
        /// Sets the quantity of the line; the caller sets the total.
        /// </summary>
        public void SetQuantity(double quantity) => Quantity = quantity;
    }
}
