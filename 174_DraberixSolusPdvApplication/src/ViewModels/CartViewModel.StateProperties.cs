/*
 * Holds the bindable state of the cart screen as MvvmCross properties, each kept in a private
 * field and stored through SetProperty. Most setters only store and announce the value, but
 * several chain into other state. ProductNoteTypeObjectSelected feeds ProductNoteTypeCurrent,
 * which recolors the note-type chips and runs SelectNoteType, and ProductNoteSelected runs
 * SelectNote. TotalCartValue rebuilds PaymentConfirmText. The three typed-number properties filter
 * out near-equal values, rebuild the shared display text and re-evaluate command availability, and
 * CpfCnPjValue does the same for the CPF/CNPJ keypad. Assigning any of these from code therefore
 * has the same side effects as the matching user action.
 */
using Draberix.Payment.Application.Services;
using Draberix.Printer.Application.Services;
using Draberix.Solus.Pdv.Application.Services;
using Draberix.Solus.Pdv.Application.ViewModels.Enums;
using Draberix.Solus.Pdv.Application.ViewModels.Models;
using Draberix.Solus.Pdv.Application.ViewModels.Models.OrderCheckModels;
using MvvmCross.Plugin.Messenger;
using MvvmCross.ViewModels;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Globalization;
using System.Linq;

namespace Draberix.Solus.Pdv.Application.ViewModels
{
    public partial class CartViewModel : BaseViewModel<OperationStateModel>, IObserver<IEnumerable<ProductComboModel>>, IObserver<IEnumerable<MarketingClassificationModel>>,
        IObserver<IEnumerable<ProductModel>>, IObserver<IEnumerable<PromotionModel>>, IObserver<IEnumerable<PrinterModel>>, IObserver<IEnumerable<ServiceChargeModel>>,
        INotificationScreen<string>
    {
        /// <summary>
        /// Backs UnprintedSales; unlike most properties here, its setter raises the change only
        /// through SetProperty.
        /// </summary>
        private List<SaleModel> _unprintedSales;

        /// <summary>
        /// Replacing the list raises a change, but adding to or removing from the current list does
        /// not, because List&lt;T&gt; raises no collection events; a view bound to it refreshes
        /// only when a new list is assigned.
        /// </summary>
        public List<SaleModel> UnprintedSales
        {
            get => _unprintedSales;
            set => this.SetProperty(ref _unprintedSales, value);
        }

        private string _numericConfirmContent;
        public string NumericConfirmContent
        {
            get => _numericConfirmContent;
            set
            {
                // SetProperty already raises the change when the value differs; the extra
                // RaisePropertyChanged raises it again even when the value is unchanged. The same
                // pattern repeats in the setters below.
                SetProperty(ref _numericConfirmContent, value);
                RaisePropertyChanged(() => NumericConfirmContent);
            }
        }

        private ProductComboModel _comboSelected;
        /// <summary>
        /// Assigning a combo only stores it; CurrentProductComboStep, ComboSelectedStepsCount and
        /// the step counters are not reset or recomputed here and have to be set on their own.
        /// </summary>
        public ProductComboModel ComboSelected
        {
            get { return _comboSelected; }
            set
            {
                SetProperty(ref _comboSelected, value);
                RaisePropertyChanged(() => ComboSelected);
            }
        }

        private int _comboSelectedStepsCount;
        public int ComboSelectedStepsCount
        {
            get
            {
                return _comboSelectedStepsCount;
            }
            set
            {
                SetProperty(ref _comboSelectedStepsCount, value);
                RaisePropertyChanged(() => ComboSelectedStepsCount);
            }
        }

        private ProductComboStep _productComboStep;
        /// <summary>
        /// The backing field is named _productComboStep, without "Current", so writes that bypass
        /// this setter appear under that name.
        /// </summary>
        public ProductComboStep CurrentProductComboStep
        {
            get => _productComboStep;
            set
            {
                SetProperty(ref _productComboStep, value);
                RaisePropertyChanged(() => CurrentProductComboStep);
            }
        }

        private ProductComboStep _currentAlterComboStep;
        /// <summary>
        /// CurrentAlterComboStep and TotalItemSelectedCurrentAlterStep form a second step-and-count
        /// pair beside CurrentProductComboStep and TotalItemSelectedCurrentStep; each count is a
        /// plain int that none of these setters recomputes when its step changes.
        /// </summary>
        public ProductComboStep CurrentAlterComboStep
        {
            get => _currentAlterComboStep;
            set
            {
                SetProperty(ref _currentAlterComboStep, value);
                RaisePropertyChanged(() => CurrentAlterComboStep);
            }
        }

        private CartModel _itemCartModelSelected;
        /// <summary>
        /// Stores the reference only; QuantityItemSelected and ItemObservation are separate
        /// properties and are not filled from the selected item by this setter.
        /// </summary>
        public CartModel ItemCartModelSelected
        {
            get => _itemCartModelSelected;
            set
            {
                SetProperty(ref _itemCartModelSelected, value);
                RaisePropertyChanged(() => ItemCartModelSelected);
            }
        }

        private OrderCheckItemModel _itemTransferSelected;
        public OrderCheckItemModel ItemTransferSelected
        {
            get => _itemTransferSelected;
            set
            {
                SetProperty(ref _itemTransferSelected, value);
                RaisePropertyChanged(() => ItemTransferSelected);
            }
        }

        private CollaboratorModel _currentOperatorPermission;
        public CollaboratorModel CurrentOperatorPermission
        {
            get => _currentOperatorPermission;
            set
            {
                SetProperty(ref _currentOperatorPermission, value);
                RaisePropertyChanged(() => CurrentOperatorPermission);
            }
        }

        private ProductComboStepItem _itemCartComboModelSelected;
        public ProductComboStepItem ItemCartComboModelSelected
        {
            get => _itemCartComboModelSelected;
            set
            {
                SetProperty(ref _itemCartComboModelSelected, value);
                RaisePropertyChanged(() => ItemCartComboModelSelected);
            }
        }

        private OperationStateModel _operationState;
        /// <summary>
        /// Changing the mode does not refresh PaymentConfirmText by itself; the "Fechar" or "Pagar"
        /// prefix follows a new mode only on the next TotalCartValue assignment.
        /// </summary>
        public OperationStateModel OperationState
        {
            get => _operationState;
            set
            {
                SetProperty(ref _operationState, value);
                RaisePropertyChanged(() => OperationState);
            }
        }

        private CartModel _pressedProduct;
        public CartModel PressedProduct
        {
            get => _pressedProduct;
            set
            {
                SetProperty(ref _pressedProduct, value);
                RaisePropertyChanged(() => PressedProduct);
            }
        }

        private CollaboratorPermissionType _typePermissionSelected;
        public CollaboratorPermissionType TypePermissionSelected
        {
            get => _typePermissionSelected;
            set
            {
                SetProperty(ref _typePermissionSelected, value);
                RaisePropertyChanged(() => TypePermissionSelected);
            }
        }

        private ProductNote _productNoteSelected;
        /// <summary>
        /// SelectNote receives the new value on every assignment, including a repeat of the current
        /// note or null, because the Execute call is outside the equality check of SetProperty; it
        /// runs after the change is raised, so handlers that read ProductNoteSelected already see
        /// the new note.
        /// </summary>
        public ProductNote ProductNoteSelected
        {
            get => _productNoteSelected;
            set
            {
                SetProperty(ref _productNoteSelected, value);
                RaisePropertyChanged(() => ProductNoteSelected);
                // Picking a note runs SelectNote at once, so a binding that assigns this property
                // has the same effect as executing the command.
                SelectNote.Execute(value);
            }
        }

        private ProductNoteType _productNoteTypeCurrent;
        public ProductNoteType ProductNoteTypeCurrent
        {
            get => _productNoteTypeCurrent;
            // The order matters: the colors are set before the change is raised, so the view sees
            // the highlight together with the new type.
            set
            {
                SetProperty(ref _productNoteTypeCurrent, value);

                // With a null ProductNoteTypeObserver the recoloring is skipped, yet the change is
                // still raised and SelectNoteType still runs.
                if (ProductNoteTypeObserver != null)
                {
                    // Only the chip whose type matches gets the highlight color; every other chip
                    // is cleared to Transparent, so at most one stays marked.
                    foreach (ProductNoteTypeObject type in ProductNoteTypeObserver)
                        type.Color = type.ProductNoteType == value ? "#297DCE" : "Transparent";
                }

                RaisePropertyChanged(() => ProductNoteTypeCurrent);
                // SelectNoteType runs on every assignment, even when the type is unchanged, and
                // only after the view has been told of the new type.
                SelectNoteType.Execute(value);
            }
        }

        private ProductNoteTypeObject _productNoteTypeObjectSelected;
        /// <summary>
        /// Selecting a chip object cascades: its ProductNoteType goes into ProductNoteTypeCurrent,
        /// so one assignment here recolors every chip and runs SelectNoteType.
        /// </summary>
        public ProductNoteTypeObject ProductNoteTypeObjectSelected
        {
            get => _productNoteTypeObjectSelected;
            set
            {
                SetProperty(ref _productNoteTypeObjectSelected, value);
                RaisePropertyChanged(() => ProductNoteTypeObjectSelected);
                // Throws if the binding sets this to null, because ProductNoteType is read without
                // a null check.
                ProductNoteTypeCurrent = ProductNoteTypeObjectSelected.ProductNoteType;
            }
        }

        /// <summary>
        /// Each read enumerates the enum by reflection and allocates a new list, so a binding that
        /// re-reads on every change pays that cost each time.
        /// </summary>
        public List<ProductNoteType> ProductNoteTypeEnum
        {
            // Builds a new list on every read, in the enum's declared order.
            get => typeof(ProductNoteType).GetEnumValues().Cast<ProductNoteType>().ToList();
        }

        private bool _productNoteIsSelected;
        /// <summary>
        /// The backing field is _productNoteIsSelected, without "Type"; setting this only stores
        /// the flag and leaves ProductNoteTypeCurrent and the chip colors untouched.
        /// </summary>
        public bool ProductNoteTypeIsSelected
        {
            get => _productNoteIsSelected;
            set
            {
                SetProperty(ref _productNoteIsSelected, value);
                // Raises the change for ProductNoteSelected, not for this property, so bindings on
                // ProductNoteTypeIsSelected do not update through this line.
                RaisePropertyChanged(() => ProductNoteSelected);
            }
        }

        private DateTime _currentTime;
        public DateTime CurrentTime
        {
            get => _currentTime;
            set
            {
                SetProperty(ref _currentTime, value);
                RaisePropertyChanged(() => CurrentTime);
            }
        }

        private bool _openOrCloseCashier;
        /// <summary>
        /// The backing field is named _openOrCloseCashier while the property is OpenCashier; both
        /// refer to the same flag.
        /// </summary>
        public bool OpenCashier
        {
            get => _openOrCloseCashier;
            set
            {
                SetProperty(ref _openOrCloseCashier, value);
                RaisePropertyChanged(() => OpenCashier);
            }
        }

        private bool _openDrawerError;
        public bool OpenDrawerError
        {
            get => _openDrawerError;
            set
            {
                SetProperty(ref _openDrawerError, value);
                RaisePropertyChanged(() => OpenDrawerError);
            }
        }

        private bool _configurationIsVisible;
        public bool ConfigurationIsVisible
        {
            get => _configurationIsVisible;
            set
            {
                SetProperty(ref _configurationIsVisible, value);
                RaisePropertyChanged(() => ConfigurationIsVisible);
            }
        }

        private bool _consumerIsVisible;
        public bool ConsumerIsVisible
        {
            get => _consumerIsVisible;
            set
            {
                SetProperty(ref _consumerIsVisible, value);
                RaisePropertyChanged(() => ConsumerIsVisible);
            }
        }

        private bool _consumerNameIsVisible;
        public bool ConsumerNameIsVisible
        {
            get => _consumerNameIsVisible;
            set
            {
                SetProperty(ref _consumerNameIsVisible, value);
                RaisePropertyChanged(() => ConsumerNameIsVisible);
            }
        }


        private bool _operatorPermissionIsVisible;
        public bool OperatorPermissionIsVisible
        {
            get => _operatorPermissionIsVisible;
            set
            {
                SetProperty(ref _operatorPermissionIsVisible, value);
                RaisePropertyChanged(() => OperatorPermissionIsVisible);
            }
        }

        private bool _invalidLogin;
        public bool InvalidLogin
        {
            get => _invalidLogin;
            set
            {
                SetProperty(ref _invalidLogin, value);
                RaisePropertyChanged(() => InvalidLogin);
            }
        }

        private bool _viewModelInitialize;
        public bool ViewModelInitialize
        {
            get => _viewModelInitialize;
            set
            {
                SetProperty(ref _viewModelInitialize, value);
                RaisePropertyChanged(() => ViewModelInitialize);
            }
        }

        private double _quantityItemSelected;
        public double QuantityItemSelected
        {
            get => _quantityItemSelected;
            set
            {
                SetProperty(ref _quantityItemSelected, value);
                RaisePropertyChanged(() => QuantityItemSelected);
            }
        }


        private double _totalCartItems;
        public double TotalCartItems
        {
            get => _totalCartItems;
            set
            {
                SetProperty(ref _totalCartItems, value);
                RaisePropertyChanged(() => TotalCartItems);
            }
        }

        private double _totalCartValue;
        public double TotalCartValue
        {
            get => _totalCartValue;
            set
            {
                SetProperty(ref _totalCartValue, value);
                // PaymentConfirmText is rebuilt on every assignment, even when the total is
                // unchanged, because the next line is outside any equality check.
                RaisePropertyChanged(() => TotalCartValue);
                // Reads OperationState, so it must be set before this total is assigned. For
                // example, 1234.5 in order mode gives "Fechar   " followed by 1,234.50 in the
                // current culture.
                PaymentConfirmText = (OperationState.IsOrderMode ? "Fechar   " : "Pagar   ") + string.Format("{0:N}", TotalCartValue);
            }
        }

        private double _typValue;
        /// <summary>
        /// The 0.01 filter compares with the last accepted value, not the last requested one: from
        /// 1.00, a request of 1.008 is ignored and a later 1.016 is accepted because it is 0.016
        /// away. Assigning the current value again is a full no-op, including the can-execute
        /// refreshes.
        /// </summary>
        public double TypValue
        {
            get => _typValue;
            set
            {
                // Changes of 0.01 or less are ignored, so tiny floating-point differences do not
                // reformat the input. This uses a strict greater-than, while the two properties
                // below accept a change of exactly 0.01.
                if (Math.Abs(value - _typValue) > 0.01)
                {
                    // TypValue is stored and announced before TypedValue is rebuilt, so listeners
                    // see the new number before the formatted text.
                    SetProperty(ref _typValue, value);
                    RaisePropertyChanged(() => TypValue);

                    // Uses the pt-BR culture no matter what culture the device uses, so 1234.5
                    // shows as "1.234,50". Zero or negative values keep the previous text.
                    TypedValue = value > 0 ? string.Format(new CultureInfo("pt-BR"), "{0:N}", value) : TypedValue;
                    // Command availability is re-evaluated only when the filter above accepts the
                    // value; ignored changes leave it as it was.
                    CanExecuteConfirmOperationCommand();
                    CanExecuteAddOrRemoveItemCommand();
                }
            }
        }

        private double _paymentTypValue;
        public double PaymentTypValue
        {
            get => _paymentTypValue;
            set
            {
                // Filters against the last accepted payment value the same way TypValue does and
                // runs the same two can-execute refreshes, so either number can change which
                // commands are enabled.
                if (Math.Abs(value - _paymentTypValue) >= 0.01)
                {
                    SetProperty(ref _paymentTypValue, value);
                    RaisePropertyChanged(() => PaymentTypValue);

                    // Unlike TypValue, this uses ToString with the current culture and no fixed
                    // decimals, so 12.5 shows as "12.5" or "12,5" depending on the device.
                    PaymentTypedValue = value > 0 ? value.ToString() : PaymentTypedValue;
                    CanExecuteConfirmOperationCommand();
                    CanExecuteAddOrRemoveItemCommand();
                }
            }
        }

        private double _addSellPriceTypValue;
        public double AddSellPriceTypValue
        {
            get => _addSellPriceTypValue;
            set
            {
                if (Math.Abs(value - _addSellPriceTypValue) >= 0.01)
                {
                    SetProperty(ref _addSellPriceTypValue, value);
                    RaisePropertyChanged(() => AddSellPriceTypValue);

                    // Writes TypedValue, the same field TypValue writes, so the latest of the two
                    // to change is what is shown.
                    TypedValue = value > 0 ? string.Format(new CultureInfo("pt-BR"), "{0:N}", value) : TypedValue;
                    // Only the add-or-remove refresh runs here; CanExecuteConfirmOperationCommand
                    // is not re-evaluated when this value changes.
                    CanExecuteAddOrRemoveItemCommand();
                }
            }
        }

        private int _maxTypeValueSize;
        /// <summary>
        /// Stored only; none of the typed-value setters read it to cap their input.
        /// </summary>
        public int MaxTypeValueSize
        {
            get => _maxTypeValueSize;
            set
            {
                SetProperty(ref _maxTypeValueSize, value);
                RaisePropertyChanged(() => MaxTypeValueSize);
            }
        }

        private int _totalItemSelectedCurrentStep;
        public int TotalItemSelectedCurrentStep
        {
            get => _totalItemSelectedCurrentStep;
            set
            {
                SetProperty(ref _totalItemSelectedCurrentStep, value);
                RaisePropertyChanged(() => TotalItemSelectedCurrentStep);
            }
        }

        private int _totalItemSelectedCurrentAlterStep;
        public int TotalItemSelectedCurrentAlterStep
        {
            get => _totalItemSelectedCurrentAlterStep;
            set
            {
                SetProperty(ref _totalItemSelectedCurrentAlterStep, value);
                RaisePropertyChanged(() => TotalItemSelectedCurrentAlterStep);
            }
        }

        private string _alertMessage;
        public string AlertMessage
        {
            get => _alertMessage;
            set
            {
                SetProperty(ref _alertMessage, value);
                RaisePropertyChanged(() => AlertMessage);
            }
        }

        private string _cartViewBackColor;
        public string CartViewBackColor
        {
            get => _cartViewBackColor;
            set
            {
                SetProperty(ref _cartViewBackColor, value);
                RaisePropertyChanged(() => CartViewBackColor);
            }
        }

        private string _cpfAdded;
        /// <summary>
        /// Separate from CpfCnPjValue; assigning CpfAdded runs none of the keypad checks that
        /// CpfCnPjValue runs.
        /// </summary>
        public string CpfAdded
        {
            get => _cpfAdded;
            set
            {
                SetProperty(ref _cpfAdded, value);
                RaisePropertyChanged(() => CpfAdded);
            }
        }

        private string _consumerNameCoupon;
        public string ConsumerNameCoupon
        {
            get => _consumerNameCoupon;
            set
            {
                SetProperty(ref _consumerNameCoupon, value);
                RaisePropertyChanged(() => ConsumerNameCoupon);
            }
        }

        private string _cpfCnPjValue;
        /// <summary>
        /// All three checks run on every assignment, including repeats and null, since they sit
        /// outside the equality check of SetProperty.
        /// </summary>
        public string CpfCnPjValue
        {
            get => _cpfCnPjValue;
            set
            {
                SetProperty(ref _cpfCnPjValue, value);
                RaisePropertyChanged(() => CpfCnPjValue);
                // Each digit change recomputes whether the keypad and confirm commands for the
                // CPF/CNPJ input can run.
                CanExecuteBackspaceConsumerCommand();
                CanExecuteAddConsumerNumberCommand();
                CanExecuteConfirmCpf();
            }
        }

        private string _foregroundMinQuantityStepCombo;
        public string ForegroundMinQuantityStepCombo
        {
            get => _foregroundMinQuantityStepCombo;
            set
            {
                SetProperty(ref _foregroundMinQuantityStepCombo, value);
                RaisePropertyChanged(() => ForegroundMinQuantityStepCombo);
            }
        }

        private string _itemObservation;
        public string ItemObservation
        {
            get => _itemObservation;
            set
            {
                SetProperty(ref _itemObservation, value);
                RaisePropertyChanged(() => ItemObservation);
            }
        }

        private string _loginFailMessage;
        public string LoginFailMessage
        {
            get => _loginFailMessage;
            set
            {
                SetProperty(ref _loginFailMessage, value);
                RaisePropertyChanged(() => LoginFailMessage);
            }
        }
    }
}
