/*
 * Backs the point-of-sale cart screen, holding cart lines, category and product lists, notes,
 * printers, keypad input and payment totals as bindable properties that raise change
 * notifications. Catalogue data arrives through the OnNext observer methods, which rebuild the
 * categories, classifications, printers and service charges that the package-grid and category
 * commands later filter. Command getters build a new command on each read; most switch views,
 * while SaveOrderCheck validates the order check, fills the service profile, saves, finishes and
 * publishes messenger events before navigating. CreateSale and CreateFractionedSaleAndSend turn
 * the cart and payment lines into sales, splitting fractioned lines into a separate sale.
 */
using Draberix.Fiscal.Application.Enums;
using Draberix.Printer.Application.Enums;
using Draberix.Printer.Application.Services;
using Draberix.Solus.Pdv.Application.ViewModels.Models;
using Draberix.Solus.Pdv.Application.ViewModels.Models.OrderCheckModels;
using Draberix.Solus.Pdv.Core.Helpers;
using MvvmCross;
using MvvmCross.Commands;
using MvvmCross.Plugin.Messenger;
using MvvmCross.ViewModels;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using OrderCheckType = Draberix.Solus.Pdv.Application.ViewModels.Models.OrderCheckModels.OrderCheckModel;
using OrderCheckModels = Draberix.Solus.Pdv.Application.ViewModels.Models.OrderCheckModels;
using System.Timers;
using Cart = Draberix.Solus.Pdv.Application.ViewModels.Models.CartModel;
using System.Drawing;
using System.IO;

namespace Draberix.Solus.Pdv.Application.ViewModels
{
    public partial class CartViewModel : BaseViewModel<OperationStateModel>, IObserver<IEnumerable<ProductComboModel>>,
    IObserver<IEnumerable<MarketingClassificationModel>>,
    IObserver<IEnumerable<ProductModel>>,
    IObserver<IEnumerable<PromotionModel>>,
    IObserver<IEnumerable<PrinterModel>>,
    IObserver<IEnumerable<ServiceChargeModel>>,
    INotificationScreen<string>
    {
        #region Variáveis

        public int? selectedPackageCartItemIndex { get; set; }
        /// <summary>
        /// Static, so the values loaded by the static constructor are shared by every CartViewModel
        /// instance, and a change made through one instance is seen by all of them.
        /// </summary>
        public static bool ConfigParameterization { get; set; }
        public static bool ConfigPrint { get; set; }
        public bool PackageSelected { get; set; }
        /// <summary>
        /// Assigned only in the OperationStateModel constructor; every Publish call in this class
        /// goes through it.
        /// </summary>
        readonly IMvxMessenger _messenger;

        /// <summary>
        /// Created and tracked for disposal by the MvvmCross IoC provider in the
        /// OperationStateModel constructor.
        /// </summary>
        PrintServices PrintService;
        /*
         * Indica se a Ordem de Chek foi iniciada na venda.
         */
        public bool FirstOrderCheckTypeInitialized { get; set; }
        /// <summary>
        /// Field initializers run before any constructor body, so both configuration ports are
        /// already resolved from the TinyIoC container when the constructor calls their Get
        /// methods.
        /// </summary>
        public IConfigSetIntrahubCashierPort coteConfigService = TinyIOCContainer.TinyIoCContainer.Current.Resolve<IConfigSetIntrahubCashierPort>();
        public IApplicationSetPort applicationSetConfigService = TinyIOCContainer.TinyIoCContainer.Current.Resolve<IApplicationSetPort>();
        /// <summary>
        /// Loaded once per instance in the OperationStateModel constructor; its
        /// WaiterModuleIsActive flag decides between the order-check and task navigation paths in
        /// the commands below.
        /// </summary>
        public ConfigSetIntrahubCashierModel cfgIntraHub { get; set; }
        public ApplicationSetModel appSetConfigModel { get; set; }
        int _selectedAccessKeyIndex { get; set; }

        public int SelectedAccessKeyIndex
        {
            get => _selectedAccessKeyIndex; set
            {
                _selectedAccessKeyIndex = value;
            }
        }

        public CommandCollection<object> CommandCollection { get; set; }

        /// <summary>
        /// Status que esta sendo utilizado quando o usuario esta inserindo algum pedido.
        /// </summary>
        public OrderCheckModels.Status? _statusIncludingOrderCheck { get; set; }
        /// <summary>
        /// Modelo base de um pedido selecionado.
        /// </summary>
        public OrderCheckModel OrderCheckModel { get; set; }

        /// <summary>
        /// The backing field is public, so writing it directly skips the change notification that
        /// the applicationOptionList setter raises; the same holds for the other public backing
        /// fields in this class.
        /// </summary>
        public List<IOptionMenuModel> _applicationOptionList;
        public List<IOptionMenuModel> applicationOptionList
        {
            get
            {
                return _applicationOptionList;
            }

            set
            {
                _applicationOptionList = value;
                RaisePropertyChanged(() => applicationOptionList);
            }
        }

        public List<IOptionMenuModel> _downdownOptionList { get; set; }
        public List<IOptionMenuModel> downdownOptionList
        {
            get
            {
                return _downdownOptionList;
            }

            set
            {
                _downdownOptionList = value;
                RaisePropertyChanged(() => downdownOptionList);
            }
        }

        public string _imgProfilePicture { get; set; }
        public string imgProfilePicture
        {
            get
            {
                return _imgProfilePicture;
            }
            set
            {
                _imgProfilePicture = value;
                RaisePropertyChanged(() => imgProfilePicture);
            }
        }

        private bool _isLoadingProducts { get; set; }

        public bool isLoadingProducts
        {
            get
            {
                return _isLoadingProducts;
            }
            set
            {
                _isLoadingProducts = value;
                RaisePropertyChanged(() => isLoadingProducts);
            }
        }

        /// <summary>
        /// Set to true every time the initilMercure getter is read and cleared once the hub
        /// connection attempt ends, whether it succeeded or failed.
        /// </summary>
        public bool isInializingMercureApi { get; set; }

        public string _selectedOption { get; set; }
        /// <summary>
        /// opção que foi escolhida, essa variável está sendo utilizada
        /// a princípio, apenas para poder carregar o pedido de acordo com a opção escolhida.
        /// </summary>
        public string selectedOption
        {
            get
            {
                return _selectedOption;
            }
            set
            {
                _selectedOption = value;
            }
        }
        /// Ao selecionar um @IOptionMenuModel irei verificar se é a opção
        /// correta para mudar o status de uma comanda e atualizá-la na api
        public IOptionMenuModel selectedOptionMenu { get; set; }

        /// <summary>
        /// Only checked for null in SaveOrderCheck, where a selected area lets the first sale's
        /// service profile be filled in.
        /// </summary>
        public AreaModel selectedPDVArea { get; set; }

        private DateTime currentHour;

        /// <summary>
        /// Notifying wrapper over currentHour; NavigateToSelectTableContinue seeds it with the
        /// current time before starting the one-second timer.
        /// </summary>
        public DateTime _currentHour
        {
            get
            {
                return currentHour;
            }

            set
            {
                currentHour = value;
                RaisePropertyChanged(() => _currentHour);
            }
        }

        public DateTime CurrentDate { get; set; } = DateTime.Now;

        public string _titleHour { get; set; }
        public string titleHour
        {
            get
            {
                return _titleHour;
            }

            set
            {
                _titleHour = value;
                RaisePropertyChanged(() => titleHour);
            }
        }


        /*
         *  Indica se alguem já iniciou um Step de Ordem de Check.
         *  Essa variavel é ativa se algum usuario tem alguma comanda.
         */
        public bool isInitilizedStepper { get; set; } = false;

        /*
         * Indica se o carregamento de unidades de produtos (Produtos em UMD)
         * está em execução
         */
        public bool IsProductOfferUnityLoading { get; set; } = false;

        /*
         * Indica se o carregamento dos serviços de logística (delivery personalizado)
         * está em execução
         */
        public bool IsServiceChageLoading { get; set; } = false;
        /// <summary>
        /// Quantity that NumeralChanged loads into the keypad; it is reset to 0 when it equals the
        /// selected composition member's own quantity.
        /// </summary>
        private int productCompositionMemberTotalQuantity { get; set; } = 0;
        private ProductModel _selectedProductComposition { get; set; }
        /// <summary>
        /// Setting this rebuilds the category, keypad and package-grid commands for the new product
        /// and runs the package-grid build at once, so SelectedCart, CategoriesList, CartItems and
        /// FullMarketingClassificationList must already be filled when it is assigned.
        /// </summary>
        public ProductModel selectedProductComposition
        {
            get
            {
                return _selectedProductComposition;
            }

            set
            {
                _selectedProductComposition = value;
                RaisePropertyChanged(() => selectedProductComposition);
                setProductCompositionItemsSelectionIndicator(_selectedProductComposition);
            }
        }

        /// <summary>
        /// Replaces SelectCategoryCommand, NumeralChanged and BuildPackageItems with commands that
        /// capture productModel, then executes the package-grid build immediately so the grid
        /// reflects the new product without another tap.
        /// </summary>
        private void setProductCompositionItemsSelectionIndicator(ProductModel productModel)
        {
            // Restores the grid to all categories. filteredProductCategories is pointed at the
            // same list as CategoriesList, so narrowing each category's ProductList to direct-sale
            // or combo-exclusive products changes the category objects held in CategoriesList as
            // well.
            SelectCategoryCommand = new MvxCommand(() =>
            {
                if (isLoadingProducts)
                {
                    return;
                }
                filteredProductCategories = CategoriesList;
                foreach (var category in filteredProductCategories)
                {
                    category.ProductList = category.ProductList.Where(n => n.AllowDirectSale || n.IsComboExclusive).ToList();
                }
                // StatusHelper.FilterCategory then drops whole categories, the product list is
                // updated from the result, and the classification tabs go back to the full master
                // list.
                filteredProductCategories = filteredProductCategories.Where(StatusHelper.FilterCategory).ToList();
                RaisePropertyChanged(() => filteredProductCategories);
                UpdateProductList(filteredProductCategories);

                MarketingClassificationList = FullMarketingClassificationList;
            });


            // Looked up when the setter runs, not when NumeralChanged fires; it is null when the
            // cart line has no composition member with this product id.
            var currentCompositionMember = SelectedCart.ProductCompositionMembers.Where(n => n.ProductId == productModel.Id).FirstOrDefault();

            // Opens the numeric keypad preloaded with the running member total. Example: a member
            // with Quantity 2 and a running total of 2 opens the keypad at 0, while a running
            // total of 1 opens it at 1.
            NumeralChanged = new MvxCommand(() =>
           {
               if (productCompositionMemberTotalQuantity == currentCompositionMember.Quantity)
               {
                   productCompositionMemberTotalQuantity = 0;
               }
               NewQuantityValue = productCompositionMemberTotalQuantity;
               TempQuantityValue = productCompositionMemberTotalQuantity;
               newQuantityProperty = productCompositionMemberTotalQuantity;
               ChangeVisibleAction(nameof(InputKeyBoardNumber));
           });

            // Builds the package selection grid for productModel: the classification tabs are
            // limited to those the product lists that also exist in
            // FullMarketingClassificationList, and each tab is filled with products from the
            // categories linked to that classification.
            var createPackageItemsGrid = new MvxCommand(() =>
            {
                if (isLoadingProducts)
                {
                    return;
                }
                // The product is searched across every category's products; FirstOrDefault returns
                // null when it is not found, and the statements that follow read from it directly.
                var products = CategoriesList.SelectMany(n => n.ProductList).ToList();
                var productCompositionMember = products.Where(n => n.Id == productModel.Id).FirstOrDefault();

                MarketingClassificationList = new ObservableCollection<MarketingClassificationModel>(productCompositionMember.MarketingClassificationsList
                .Where(n => FullMarketingClassificationList.Select(x => x.Id).Contains(n.Id)).ToList());

                // The package's own cart line is the one with this product id that is neither a
                // composition member nor a composition; null means the package has not been added
                // to the cart yet.
                var selectedPPackageCart = CartItems.Where(n => n.ProductId == productCompositionMember.Id
                && !n.ProductIsCompositionMember && !n.IsComposition).FirstOrDefault();
                foreach (MarketingClassificationModel mc in MarketingClassificationList)
                {
                    var searchedCategories = CategoriesList.Where(n => n.MarketingClassificationsIds.Contains(mc.Id.GetValueOrDefault()));
                    var searchedProducts = searchedCategories.SelectMany(x => x.ProductList);
                    // Each tab keeps products sold directly, combo-exclusive products and other
                    // packages.
                    mc.ProductList = searchedProducts
                    .Where(n => n.AllowDirectSale || (n.IsComboExclusive || n.IsProductPackage)).ToList();
                    mc.ProductList.ForEach(p =>
                    {
                        // Tap state is cleared on every rebuild, and PackageAndCompositionMode
                        // follows the package line's IsComposition flag, or false when there is no
                        // package line.
                        p.WasTappedOnPackage = false;
                        p.PackageAndCompositionMode = (selectedPPackageCart != null) ? selectedPPackageCart.IsComposition : false;
                        // Only products in the package's own classification take the CompositionX
                        // stored on the matching package member; other products, or ones with no
                        // matching member, keep their current CompositionX.
                        if (selectedPPackageCart != null && (productCompositionMember.MarketingClassificationId == p.MarketingClassificationId))
                        {
                            p.CompositionX = selectedPPackageCart.CompositionMembers.Find(x => p.Id == x.ProductId)?.CompositionX ?? p.CompositionX;
                        }
                    });
                    ;
                }

                //Corrige problema onde o primeiro item adicionado nao ficava selecionado 
                if (MarketingClassificationList.Count == 1 && selectedPPackageCart == null)
                {
                    MarketingClassificationList.FirstOrDefault().IsSelected = true;
                }

                // Without a package line nothing stays preselected (apart from a lone tab) and the
                // label is cleared; with one, the tab of the product's own classification becomes
                // SelectedCategory.
                if (selectedPPackageCart == null)
                {
                    SelectedCategory = null;
                    CategoryLabel = "";
                }
                else
                {

                    SelectedCategory = MarketingClassificationList.Where(n => n.Id ==
                    (productCompositionMember.MarketingClassificationId))
                    .FirstOrDefault();
                    if (SelectedCategory != null)
                    {
                        // The label is the tab name, a separator and the line total;
                        // TotalValue.ToString() follows the current culture, so a total of 12.5
                        // may appear as 12,5.
                        CategoryLabel = $"{SelectedCategory.Name} | R${selectedPPackageCart.TotalValue.ToString()}";
                    }
                    // All tabs are deselected first so only the matching one ends up selected.
                    MarketingClassificationList.ToList().ForEach(n => n.IsSelected = false);
                    if (SelectedCategory != null)
                    {
                        MarketingClassificationList.Where(n => n.Id == productCompositionMember.MarketingClassificationId)
                        .FirstOrDefault().IsSelected = true;
                    }
                }
            });

            // The grid command is kept in BuildPackageItems so the view can run it again, and it
            // is executed here right away.
            BuildPackageItems = createPackageItemsGrid;

            BuildPackageItems.Execute();


        }
        private string _categoryLabel { get; set; }

        public string CategoryLabel
        {
            get { return _categoryLabel; }
            set { _categoryLabel = value; RaisePropertyChanged(() => CategoryLabel); }
        }

        public bool HaveProductAmount { get; set; } = true;

        public List<IObserver<IEnumerable<ProductComboModel>>> ProductComboObserver { get; set; }
        #endregion

        public IEnumerable<ProductComboModel> ProductComboCollection { get; set; }

        #region Construtor 

        /// <summary>
        /// Runs once, before the first use of CartViewModel, and copies the parameterization and
        /// printer flags from the local SQLite configuration into the static properties.
        /// </summary>
        static CartViewModel()
        {
            var cfgLocal = SqlLiteHelper.getParameterizationConfig();

            ConfigParameterization = cfgLocal.AllowParameterization;

            ConfigPrint = cfgLocal.PrinterFlag;
        }

        /// <summary>
        /// Resolves the messenger and print service and loads both configuration models;
        /// cfgIntraHub must be loaded before any command reads WaiterModuleIsActive.
        /// </summary>
        public CartViewModel(OperationStateModel model) : base(model)
        {
            _messenger = Mvx.IoCProvider.Resolve<IMvxMessenger>();
            DataSplitted = false;
            cfgIntraHub = coteConfigService.Get();
            appSetConfigModel = applicationSetConfigService.Get();
            PrintService = Mvx.IoCProvider.ConstructAndTrackDisposable<PrintServices>();

        }

        #endregion

        public bool _nextPaymentValue { get; set; }
        public bool nextPaymentValue
        {
            get
            {
                return _nextPaymentValue;
            }

            set
            {
                _nextPaymentValue = value;
                RaisePropertyChanged(() => nextPaymentValue);
            }
        }

        #region Binded Commands

        #region Navigation Commands
        private IMvxCommand _navigateToMainViewCommand;
        public IMvxCommand NavigateToMainViewCommand
        {
            get
            {
                // Each read of this getter builds and stores a new MvxCommand, so every binding
                // gets a fresh command; the other command getters in this class follow the same
                // pattern.
                _navigateToMainViewCommand = new MvxCommand(() =>
                {
                    // Falls back to the payments already recorded on SelectedSale when no local
                    // payment lines exist.
                    if (PaymentLineModelLocal == null || PaymentLineModelLocal.Count == 0)
                    {
                        PaymentLineModelLocal = SelectedSale.Payments;
                    }

                    SetODC(false);


                    // With the waiter module active, the map refresh and order-check navigation
                    // happen only when the first sale has no area (AreaObjectId null), so a sale
                    // tied to an area stays on this screen; without the module the same two steps
                    // are marshalled to the main thread.
                    if (cfgIntraHub.WaiterModuleIsActive)
                    {
                        // SaleDB must hold at least one sale here, since index 0 is read without a
                        // count check.
                        if (SaleDB[0].AreaObjectId == null)
                        {
                            updateOCMapView();
                            NavigateToOrderCheck();
                        }
                    }
                    else
                    {
                        InvokeOnMainThread(() =>
                        {
                            updateOCMapView();
                            NavigateToOrderCheck();
                        });
                    }
                });
                return _navigateToMainViewCommand;
            }
            set
            {
                _navigateToMainViewCommand = value;
            }
        }

        /// <summary>
        /// Opens the sale search view; NavigateToSaleSearchViewCommand below does the same and also
        /// has a setter.
        /// </summary>
        private IMvxCommand _navigateToSaleSearchCommand;
        public IMvxCommand NavigateToSaleSearchCommand
        {
            get
            {
                _navigateToSaleSearchCommand = new MvxCommand(() =>
                {
                    ChangeViewCommand(nameof(OpenSearchView));
                });

                return _navigateToSaleSearchCommand;
            }
        }

        private IMvxCommand _saveOrderCheck;
        public IMvxCommand SaveOrderCheck
        {
            get
            {
                _saveOrderCheck = new MvxCommand(() =>
                {

                    // The save runs on a thread-pool task wrapped in MvxNotifyTask; any exception
                    // thrown inside, including one from int.Parse below, is routed to
                    // handledExceptionAction, which publishes the error text, switches to
                    // CreateOrderCheckView and logs it.
                    Task.Run(() => MvxNotifyTask.Create(async () =>
                    {

                        // Se o usuario tiver em algum estado que não pode ser pagado a venda nao pode ser finalizada
                        if (_statusIncludingOrderCheck != null &&
                            (_statusIncludingOrderCheck == OrderCheckModels.Status.InPayment ||
                            _statusIncludingOrderCheck == OrderCheckModels.Status.Closed ||
                            _statusIncludingOrderCheck == OrderCheckModels.Status.Bill ||
                            _statusIncludingOrderCheck == OrderCheckModels.Status.Busy)
                            )
                        {
                            ViewModelExtensions.ShowSnackBar($"Não é possível finalizar a venda na presente Ordem de Check", Resource.Animation.snackBar_enter);
                            return;
                        }

                        //caso a comanda nao tiver reset caso ainda nao tenha sido inicializada
                        if (cfgIntraHub.WaiterModuleIsActive &&
                        OrderCheckModel != null
                        && createOrderCheck.OrderCheckCode != 0
                        && createOrderCheck.Status == OrderCheckModels.Status.NonInitialized
                        && OrderCheckModel.Status == OrderCheckModels.Status.NonInitialized
                        )
                        {
                            // All four conditions must hold: waiter module active, a non-zero code
                            // on createOrderCheck, and NonInitialized status on both
                            // createOrderCheck and OrderCheckModel; then the model and both
                            // pending order-check lists are dropped so the save does not carry
                            // them.
                            OrderCheckModel = null;
                            createOrderCheck.OrderCheck.Clear();
                            createOrderCheck.OrderCheckItems.Clear();
                        }

                        // A non-empty ReturnedMessage from ValidateAllFields stops the save, and
                        // the message is published to the order-check screen rather than shown as
                        // a snackbar.
                        var statusModel = ValidateAllFields(createOrderCheck);

                        // Validação de campos relacionados ao cliente
                        if (!string.IsNullOrEmpty(statusModel.ReturnedMessage))
                        {
                            _messenger.Publish(new OrderCheckErrorResponseMessage(this) { Message = statusModel.ReturnedMessage });

                            return;
                        }

                        // SET PROFILE SALE IF AREA IS SELECTED
                        if (cfgIntraHub.WaiterModuleIsActive && selectedPDVArea != null &&
                        SaleDB != null &&
                        SaleDB[0].ServiceProfileId == null &&
                        SaleDB[0].SaleServiceProfile == null
                        )
                        {
                            // With more than one order check the profile comes from the one whose
                            // code matches SelectedOrderCheck, which must parse as an int; with
                            // one or none it comes from the first sale's area, where a null
                            // AreaObjectId becomes Guid.Empty through GetValueOrDefault.
                            if (createOrderCheck.OrderCheck.Count > 1)
                            {
                                var modelSelected = createOrderCheck.OrderCheck.Where(n => n.OrderCheckCode == int.Parse(SelectedOrderCheck)).FirstOrDefault();
                                if (modelSelected != null)
                                {
                                    // A missing order check, or a lookup result that is not a
                                    // ProfileModel, leaves the sale's profile unset.
                                    var modelProfile = (await Store.GetServiceProfile(modelSelected.ServiceProfileId.GetValueOrDefault())).FirstOrDefault() as ProfileModel;
                                    if (modelProfile != null)
                                    {
                                        SaleDB[0].ServiceProfileId = modelProfile.Id;
                                        SaleDB[0].SaleServiceProfile = modelProfile;
                                    }
                                }
                            }
                            else
                            {
                                // Only the Id and Name of the area's profile are copied into a new
                                // ProfileModel for the sale.
                                var modelProfile = await Store.GetServiceProfileForArea(SaleDB[0].AreaObjectId.GetValueOrDefault());
                                SaleDB[0].ServiceProfileId = modelProfile.Id;
                                SaleDB[0].SaleServiceProfile = new ProfileModel { Id = modelProfile.Id, Name = modelProfile.Name };
                            }
                        }

                        // SaveActions completes before FinishOrderCheck, and the current operation
                        // is read from SQLite between the two, so the task message below is built
                        // from the operation as it stood before finishing.
                        await SaveActions();
                        var currentOperation = SqlLiteHelper.GetCurrentOperationModel();

                        await FinishOrderCheck();
                        if(currentOperation != null)
                        {
                            // When an operation exists, a new OperationStateModel is built from it
                            // with the current cash id and the logged-in user name (empty when no
                            // user is set), marked with the Task listener control and published as
                            // a TaskOperationMessage.
                            OperationStateModel operationModel = new OperationStateModel
                            {
                                CashId = APIStore.Store.Default.Cash?.Id,
                                CashierId = currentOperation.CashierId,
                                CreatedOn = currentOperation.CreatedOn,
                                CustomerControl = currentOperation.CustomerControl,
                                CustomerControlIsActive = currentOperation.CustomerControlIsActive,
                                CustomerControlMessage = currentOperation.CustomerControlMessage,
                                CashName = currentOperation.CashName,
                                Task = currentOperation.Task,
                                TaskId = currentOperation.TaskId,
                                UserName = SessionModel.Instance.CurrentUserModel != null ? SessionModel.Instance.CurrentUserModel.Username : string.Empty,
                                CashierName = currentOperation.CashierName,
                            };
                            operationModel.SetCtrl(ListenerEnum.Task.Value);
                            _messenger.Publish(new TaskOperationMessage(this, operationModel));
                        }

                        // After a successful save the pending state is cleared and an
                        // error-response message with a null Message is published, whereas the
                        // failure paths publish the error text.
                        CancelSaveOrderCheck();

                        _messenger.Publish(new OrderCheckErrorResponseMessage(this) { Message = null });

                        // The waiter module picks the destination: the order-check screen, started
                        // without awaiting, when active, or the task screen otherwise.
                        if (cfgIntraHub.WaiterModuleIsActive)
                            NavigateToOrderCheck().FireAndForget();
                        else
                            NavigateToTasks();
                    },
                    handledExceptionAction: ex =>
                    {
                        _messenger.Publish(new OrderCheckErrorResponseMessage(this) { Message = ex.Message });
                        ChangeViewCommand(nameof(CreateOrderCheckView));
                        Logger.Error($"Error: {ex.Message}\n StackTrace:{ex.StackTrace}");
                    },
                    configureAwait: false
                    ).Task);
                });
                return _saveOrderCheck;
            }
        }

        /// <summary>
        /// Returns to the main view, first discarding an order check that was selected but never
        /// initialized; unlike SaveOrderCheck, the code and status checked are those on
        /// OrderCheckModel alone.
        /// </summary>
        public void onlyNavigateCommand()
        {
            //caso a comanda nao tiver reset caso ainda nao tenha sido inicializada
            if (cfgIntraHub.WaiterModuleIsActive &&
            OrderCheckModel != null
            && OrderCheckModel.OrderCheckCode != 0
            && OrderCheckModel.Status == OrderCheckModels.Status.NonInitialized
            )
            {
                OrderCheckModel = null;
                createOrderCheck.OrderCheck.Clear();
                createOrderCheck.OrderCheckItems.Clear();
            }


            ChangeViewCommand(nameof(SetMainView));
        }
        private IMvxCommand _navigateToSaleSearchViewCommand;
        public IMvxCommand NavigateToSaleSearchViewCommand
        {
            get
            {
                _navigateToSaleSearchViewCommand = new MvxCommand(() =>
                {
                    ChangeViewCommand(nameof(OpenSearchView));
                });
                return _navigateToSaleSearchViewCommand;
            }
            set
            {
                _navigateToSaleSearchViewCommand = value;
            }
        }

        private IMvxCommand _navigateToMainPage;
        public IMvxCommand NavigateToMainPage
        {
            get
            {
                _navigateToMainPage = new MvxCommand(() =>
                {
                    // Order-check navigation is started without awaiting; FireAndForget receives
                    // the task instead.
                    NavigateToOrderCheck().FireAndForget();
                });
                return _navigateToMainPage;
            }
            set
            {
                _navigateToMainPage = value;
            }
        }
        private IMvxCommand _navigateToSelectTable;

        public IMvxCommand NavigateToSelectTable
        {
            get
            {
                // A seller must be chosen on the first sale before the table picker opens;
                // SaleDB.First() throws when SaleDB is empty.
                _navigateToSelectTable = new MvxCommand(async () =>
                {
                    if (SaleDB.First().SellerId == null)
                    {
                        ViewModelExtensions.ShowSnackBar("Escolha um vendedor", Resource.Animation.snackBar_enter, Color.Black);
                    }
                    else
                    {
                        NavigateToSelectTableContinue();
                    }
                });
                return _navigateToSelectTable;
            }
            set
            {
                _navigateToSelectTable = value;
            }
        }
        /// <summary>
        /// Opens the area view and starts a clock: any previous timer is disabled, and a new
        /// System.Timers.Timer raises HourOCMap every 1000 ms, on a thread-pool thread since no
        /// synchronizing object is set.
        /// </summary>
        public void NavigateToSelectTableContinue()
        {
            ChangeViewCommand(nameof(OpenPDVAreaView));

            _currentHour = DateTime.Now;

            if (timerHour != null)
                timerHour.Enabled = false;

            timerHour = new System.Timers.Timer
            {
                Enabled = true,
                Interval = 1000
            };
            timerHour.Elapsed += HourOCMap;
            timerHour.Start();



        }
        #endregion



        private IMvxCommand _addedItemTapped;
        public IMvxCommand AddedItemTapped
        {
            get
            {
                _addedItemTapped = new MvxCommand(AddedItemTappedAction);
                return _addedItemTapped;

            }
            set
            {
                _addedItemTapped = value;
            }
        }

        private IMvxCommand _deleteProduct;
        public IMvxCommand DeleteProduct
        {
            get
            {
                // The command parameter is the CartModel to delete, handed on to
                // DeleteProductAction.
                _deleteProduct = new MvxCommand<CartModel>((this.DeleteProductAction));
                return _deleteProduct;
            }
        }

        private IMvxCommand _addRemarksCommand;
        public IMvxCommand AddRemarksCommand
        {
            get
            {
                _addRemarksCommand = new MvxCommand(() =>
                {
                    // A null or empty remark is rejected with a red snackbar and nothing else
                    // changes.
                    if (string.IsNullOrEmpty(NewItemRemarksPopUp))
                    {
                        ViewModelExtensions.ShowSnackBar("Insira uma observação.", bgColor: Color.Red);
                        return;
                    }

                    // The remark goes to the first active cart line; one note flagged Remark is
                    // kept per line, so an existing one is renamed instead of adding a second.
                    var selectedCartItem = CartItems.Where(n => n.IsActive).FirstOrDefault();
                    var selectedNote = getNotesFromProduct(selectedCartItem)
                    .Where(n => n.Remark == true).FirstOrDefault();
                    selectedCartItem.IsNewItemRemarkEditable = false;
                    if (selectedNote == null)
                    {
                        // A new remark note gets quantity 1 and the line's product code,
                        // Guid.Empty is appended to ProductNoteIds alongside it, and the same
                        // remark is added to the matching product of the local sale for
                        // CurrentSaleId, which must exist in LocalSales because the lookups are
                        // dereferenced directly.
                        selectedCartItem.ProductNotes.Add(new ProductNote()
                        {
                            ProductNoteName = NewItemRemarksPopUp,
                            Quantity = 1,
                            Remark = true,
                            ProductCode = selectedCartItem.ProductCode
                        });
                        selectedCartItem.ProductNoteIds.Add(Guid.Empty);
                        SessionModel.Instance.LocalSales.Where(n => n.SaleId == CurrentSaleId)
                        .FirstOrDefault().Products.Where(n => n.ProductId == selectedCartItem.ProductId)
                        .FirstOrDefault().Notes.Add(new ProductNoteSurrogate { Remark = true, ProductNoteName = NewItemRemarksPopUp });
                    }
                    else
                    {
                        // Renaming updates both the cart line and the local sale copy, then the
                        // persisted current operation is rewritten by deleting it and saving
                        // LocalSales again, and the session cart and SelectedCart are refreshed.
                        selectedNote.ProductNoteName = NewItemRemarksPopUp;
                        SessionModel.Instance.LocalSales.Where(n => n.SaleId == CurrentSaleId)
                        .FirstOrDefault().Products.Where(n => n.ProductId == selectedCartItem.ProductId)
                        .FirstOrDefault().Notes.Where(x => x.Remark == true).FirstOrDefault().ProductNoteName = NewItemRemarksPopUp;
                        SqlLiteHelper.DeleteCurrentOperation();
                        SqlLiteHelper.SetCurrentOperation(SessionModel.Instance.LocalSales);
                        SessionModel.Instance.CartItems = CartItems;
                        SelectedCart = selectedCartItem;

                    }
                    // The collection-changed handler is called directly with a CartButton property
                    // name, because editing a note adds or removes nothing and so raises no
                    // CollectionChanged on the ObservableCollection.
                    CartItems_CollectionChanged(CartItems, new PropertyChangedEventArgs("CartButton"));
                    RaisePropertyChanged(() => CartItems);
                    SetMainView();
                });
                return _addRemarksCommand;
            }
            set
            {
                _addRemarksCommand = value;
            }

        }

        private IMvxCommand _sendToPrintNote;
        public IMvxCommand SendToPrintNote
        {
            get
            {
                _sendToPrintNote = new MvxCommand(() =>
                {
                    // Selected print-out notes are sent only when at least one existing (non-new)
                    // global note is present; new notes are added separately, and both branches
                    // can run on the same tap before the note panels on SelectedCart are closed
                    // and re-enabled.
                    if (PrintOutNotes.Any(n => n.IsSelected) && GlobalProductNotes.Any(n => !n.IsNew))
                    {
                        ProductPrinter groupPrinter = null;
                        UpdateLocalSales(groupPrinter);
                        RaisePropertyChanged(() => CartItems);
                    }
                    if (GlobalProductNotes.Any(n => n.IsNew))
                    {
                        AddNewNote();
                        RaisePropertyChanged(() => CartItems);
                    }
                    SelectedCart.IsNewNoteShowing = false;
                    SelectedCart.PrintOutNoteVisible = false;
                    SelectedCart.IsNewNoteDisabled = false;
                });
                return _sendToPrintNote;
            }
            set
            {
                _sendToPrintNote = value;
            }
        }
        #region Constructor

        /// <summary>
        /// Starts the hub connection at once; this constructor leaves cfgIntraHub,
        /// appSetConfigModel, the messenger and the print service unset, since only the
        /// OperationStateModel constructor assigns them.
        /// </summary>
        public CartViewModel()
        {
            initilMercure.Execute();
        }

        #endregion

        #region CartProperties
        private ObservableCollection<CartModel> _cartItems;
        public ObservableCollection<CartModel> CartItems
        {
            get
            {
                return _cartItems;
            }
            set
            {
                // Assigning the same instance again does nothing; a different collection is
                // announced and gets CartItems_CollectionChanged attached, so the handler is
                // attached once per distinct collection assigned.
                if (_cartItems != value)
                {
                    _cartItems = value;
                    RaisePropertyChanged(() => CartItems);
                    CartItems.CollectionChanged += CartItems_CollectionChanged;
                }

            }
        }
        #endregion
        /// <summary>
        /// Shared handler for printers, products and classifications: on any of their property
        /// changes it re-attaches itself to every item of FullMarketingClassificationList, removing
        /// first so no item ever holds the handler twice.
        /// </summary>
        private void NotifyCollectionChanged(object o, PropertyChangedEventArgs args)
        {
            FullMarketingClassificationList.ToList().ForEach(n => { n.PropertyChanged -= NotifyCollectionChanged; n.PropertyChanged += NotifyCollectionChanged; });

        }

        private ObservableCollection<MarketingClassificationModel> _marketingClassificationList;
        public ObservableCollection<MarketingClassificationModel> MarketingClassificationList
        {
            get
            {
                return _marketingClassificationList;
            }

            set
            {
                _marketingClassificationList = value;
                RaisePropertyChanged(() => MarketingClassificationList);
            }
        }

        private ObservableCollection<PrinterModel> _printerList;
        public ObservableCollection<PrinterModel> printerList
        {
            get
            {
                return _printerList;
            }

            set
            {
                _printerList = value;
                RaisePropertyChanged(() => printerList);

            }
        }

        private ObservableCollection<ServiceChargeModel> _serviceChargeList;
        public ObservableCollection<ServiceChargeModel> ServiceChargeList
        {
            get
            {
                return _serviceChargeList;
            }

            set
            {
                _serviceChargeList = value;
                RaisePropertyChanged(() => ServiceChargeList);

            }
        }

        /// <summary>
        /// RemoveFromList and AddToList receive the ProductPrinter tapped in the printer list; the
        /// two notes commands below do the same with a ProductNote.
        /// </summary>
        private IMvxCommand _removeFromList;
        public IMvxCommand RemoveFromList
        {
            get
            {
                _removeFromList = new MvxCommand<ProductPrinter>(RemoveFromListAction);
                return _removeFromList;
            }
        }
        private IMvxCommand _addToList;
        public IMvxCommand AddToList
        {
            get
            {
                _addToList = new MvxCommand<ProductPrinter>(AddToListAction);
                return _addToList;
            }
        }

        private IMvxCommand _removeFromListNotes;
        public IMvxCommand RemoveFromListNotes
        {
            get
            {
                _removeFromListNotes = new MvxCommand<ProductNote>(RemoveFromListNotesAction);
                return _removeFromListNotes;
            }
        }

        private IMvxCommand _addToListNotes;
        public IMvxCommand AddToListNotes
        {
            get
            {
                _addToListNotes = new MvxCommand<ProductNote>(AddToListNotesAction);
                return _addToListNotes;
            }
        }

        /// <summary>
        /// Stores the colour as a hex string for the border binding; only white also removes the
        /// printer from the session's temporary printer list, and only when an entry with the same
        /// Id is present.
        /// </summary>
        public void ChangeColor(ProductPrinter p, Color c)
        {
            p.BorderColor = c.GetHexFormattedString();
            if (c == Color.White)
            {
                if (SessionModel.Instance.tempPrinters.Any(x => x.Id == p.Id))
                {
                    var result = SessionModel.Instance.tempPrinters.Any(x => x.Id == p.Id);
                    if (result == true)
                    {
                        SessionModel.Instance.tempPrinters.Remove(p);
                    }
                }
            }
        }

        private IMvxCommand _initilMercure;
        /// <summary>
        /// Reading this getter sets isInializingMercureApi before the command runs. The command
        /// creates the profile hub for this view model and then the KdsOrderCheckCart signal on a
        /// background task; a failure at either step shows a snackbar dismissed after 3 seconds,
        /// and the flag is cleared in both cases.
        /// </summary>
        public IMvxCommand initilMercure
        {
            get
            {
                isInializingMercureApi = true;

                _initilMercure = new MvxCommand(async () =>
                {
                    await Task.Run(async () =>
                    {
                        try
                        {
                            await Mercure.CreateProfileHub<CartViewModel>();

                            await Mercure.CreateSignal(OperationStateModel.HubType.KdsOrderCheckCart);
                        }
                        catch (Exception)
                        {
                            var sn = ViewModelExtensions.ShowSnackBar("Não foi possivel conectar com a comanda", Resource.Animation.snackBar_enter);
                            await Task.Delay(3000);
                            sn.Dismiss();
                        }
                        isInializingMercureApi = false;
                    });
                });
                return _initilMercure;
            }
            set
            {
                _initilMercure = value;
            }

        }
        #region AvailablePayments
        private ObservableCollection<PaymentFormModel> avaliablePaymentForms;
        public ObservableCollection<PaymentFormModel> AvaliablePaymentForms
        {
            get
            {
                return avaliablePaymentForms;
            }

            set
            {
                avaliablePaymentForms = value;
                RaisePropertyChanged(() => AvaliablePaymentForms);
            }
        }
        /// <summary>
        /// Payment forms whose Groups is null or empty; AvaliablePaymentMethodsWithGroup returns
        /// the rest, so together they cover every configured form, and both are re-queried from
        /// store settings on each read.
        /// </summary>
        public IEnumerable<PaymentFormModel> AvaliablePaymentMethods
        {
            get
            {
                return Store.Default.StoreSettings.SettingsPaymentForms.Where(n => n.Groups == null || n.Groups?.Count() == 0);
            }
        }

        public IEnumerable<PaymentFormModel> AvaliablePaymentMethodsWithGroup
        {
            get
            {
                return Store.Default.StoreSettings.SettingsPaymentForms.Where(n => n.Groups != null && n.Groups?.Count() > 0);
            }
        }
        #endregion

        /// <summary>
        /// Builds an open sale for the current user from the payment lines and totals. It returns
        /// null in two cases: active fractioned lines are present, which are sent as their own sale
        /// instead, or any exception occurs, including the mixed-category CustomException, which is
        /// then only logged.
        /// </summary>
        public async Task<SaleModel> CreateSale()
        {
            try
            {
                if (ProductsAreFromDifferentCategories())
                {
                    throw new CustomException("Os itens do pedido pertencem a categorias diferentes. Por favor, ajuste antes de gerar o pedido.");
                }

                var sale = SaleBuilder.CreateSale();
                sale.SaleStatus = (int)CoreEnums.SaleStatus.Aberta;
                sale.UserId = SessionModel.Instance.CurrentIdentityUserId;

                List<PaymentModel> pmts = new List<PaymentModel>();

                // Payment lines are copied on the main thread when local lines exist and
                // ReceivedValue differs from 0 (a null value counts as different); a missing value
                // becomes 0 and a missing mode becomes Guid.Empty.
                ExecuteOnMainThread(() =>
                {
                    if (PaymentLineModelLocal != null && ReceivedValue != 0)
                    {
                        List<PaymentModel> pmtsAux = new List<PaymentModel>();

                        foreach (PaymentModel pymdl in PaymentLineModelLocal)
                        {
                            pmtsAux.Add(new PaymentModel
                            {
                                Value = pymdl.Value.GetValueOrDefault(),
                                PDVPaymentPaymentId = pymdl.PDVPaymentPaymentId,
                                PaymentModeId = pymdl.PaymentModeId != null ? pymdl.PaymentModeId.GetValueOrDefault() : Guid.Empty,
                                Note = pymdl.Note
                            });
                        }

                        pmts = pmtsAux;
                    }
                });

                // Only a received value of exactly 0 drops the payment lines; null keeps them.
                if (ReceivedValue == 0)
                {
                    pmts.Clear();
                }

                sale.PreviousValueChange = 0;
                sale.CurrentValueChange = 0;
                sale.RecemovedValueChange = 0;

                sale.Payments = pmts;
                // Example: Increase 50 and ReceivedValue 80 give a difference of -30, so TotalPaid
                // is 30 and TotalValueToPay 0; ReceivedValue 20 gives TotalPaid 0 and
                // TotalValueToPay 50. A null ReceivedValue makes the comparison false, so
                // TotalPaid is 0 and TotalValueToPay equals Increase.
                sale.TotalPaid = (Increase - ReceivedValue) < 0 ? ReceivedValue - Increase : 0;
                sale.TotalValueToPay = (Increase - ReceivedValue) < 0 ? 0 : Increase;
                sale.TotalChange = RemainingValue;

                // When any active line is fractioned, the CustomCompositionValue of every
                // fractioned line, active or not, is summed and passed to
                // CreateFractionedSaleAndSend with payButtonTapped true; the active fractioned
                // values are then zeroed and null is returned without building this sale further.
                if (CartItems.Any(n => n.ProductIsFractioned && n.IsActive))
                {
                    var notBoolSum = CartItems.Where(n => n.ProductIsFractioned).Sum(n => n.CustomCompositionValue);
                    await CreateFractionedSaleAndSend(true, notBoolSum);

                    CartItems.Where(n => n.ProductIsFractioned && n.IsActive).ToList().ForEach(n => n.CustomCompositionValue = 0);
                    RaisePropertyChanged(() => CartItems);
                    return null;
                }

                // MesaId holds the first sale's id as text, or an empty string when SaleDB is
                // null.
                sale.MesaId = (SaleDB != null) ? SaleDB[0].SaleId.ToString() : "";
                var saleModel = await applySaleSharedModel(sale);
                if (sale.Items == null)
                {
                    sale.Items = new List<CartModel>();
                }
                // CurrentSaleId now points to this sale; the remark command uses it to find the
                // local sale and the fractioned pay path reuses it as the split sale's id.
                CurrentSaleId = sale.SaleId;
                return sale;
            }
            catch (Exception ex)
            {
                Logger.Error($"Error: {ex.Message}\n StackTrace:{ex.StackTrace}", ex);

                return null;
            }
        }

        /// <summary>
        /// Returns false without doing anything when ProductIsFractioned is set, or when it is not
        /// set, the pay button was not tapped and customCompositionValue is 0. Otherwise it builds
        /// a separate open sale from the fractioned, exclusive-combo and decimal lines, posts it
        /// only outside the pay path, resets the fractioned values and cart controls, and returns
        /// true.
        /// </summary>
        public async Task<bool> CreateFractionedSaleAndSend(bool payButtonTapped, double customCompositionValue = 0)
        {
            bool continueExecution;
            if (!ProductIsFractioned)
            {
                if (payButtonTapped)
                {
                    continueExecution = false;
                }
                else
                {
                    continueExecution = customCompositionValue == 0;
                }
            }
            else
            {
                continueExecution = true;
            }

            if (continueExecution)
            {
                return false;
            }


            // From the pay button the split sale reuses CurrentSaleId, otherwise it gets a new id;
            // the seller comes from SelectedSale when present, else from the session's default
            // seller.
            var newSale = new SaleModel()
            {
                SaleId = payButtonTapped ? CurrentSaleId : Guid.NewGuid(),
                CreatedOn = DateTime.UtcNow,
                IsOrderCheckSale = false,
                PosId = DeviceSettings.POSDeviceId,
                SaleCode = 0,
                SaleStatus = (int)CoreEnums.SaleStatus.Aberta,
                SellerId = SelectedSale != null ? SelectedSale.SellerId : SessionModel.Instance.DefaultSeller,
                UserId = SessionModel.Instance.CurrentIdentityUserId,
            };

            // The split sale starts with no payment lines and every change field at 0.
            newSale.Payments = new List<PaymentModel>();

            newSale.PreviousValueChange = 0;
            newSale.CurrentValueChange = 0;
            newSale.RecemovedValueChange = 0;

            // With customCompositionValue 0, the amount due and the total come from
            // TotalValueCall() and nothing counts as paid; otherwise all three use the given
            // value, e.g. 30 gives TotalValueToPay 30, TotalPaid 30 and TotalValue 30, with
            // TotalChange equal to RemainingValue minus 30.
            newSale.TotalValueToPay = customCompositionValue == 0 ? TotalValueCall() : customCompositionValue;
            newSale.TotalPaid = customCompositionValue == 0 ? 0 : customCompositionValue;
            newSale.TotalValue = customCompositionValue == 0 ? (decimal)TotalValueCall() : (decimal)customCompositionValue;
            newSale.TotalChange = RemainingValue - customCompositionValue;

            // && binds tighter than ||, so a line is taken when it is active and fractioned, or a
            // combo that is combo-exclusive, or a decimal line that is neither a composition nor a
            // combo.
            var cartAux = CartItems.Where(n => n.ProductIsFractioned && n.IsActive || (n.IsCombo) && (n.IsComboExclusive) || (!n.IsComposition && !n.IsCombo && n.IsDecimal))
                .ToList();

            // cartAux holds the same CartModel objects as CartItems, so clearing the sale link,
            // offer unity and price and setting the type to General changes the cart lines
            // themselves.
            cartAux.Where(n => n.ProductIsFractioned && n.IsActive).ToList().ForEach(n =>
            {
                n.Sale = null; 
                n.SelectedOfferUnity = false; 
                    n.ProductUnityOfferPrice = 0; 
                n.ProductType = ProductType.General; 
            });
            newSale.Items = new List<CartModel>((IEnumerable<CartModel>)cartAux);
            // From the pay button nothing is posted here; the items are only prepared and the cart
            // reset.
            if (!payButtonTapped)
                await Store.PostSaleAsync((ISaleService)newSale, (ICollectionService)GetCollectionServiceForSale(newSale.SaleId));

            // After the split, the active fractioned values are zeroed and the cart controls and
            // derived cart properties are reset.
            CartItems.Where(n => n.ProductIsFractioned && n.IsActive).ToList().ForEach(n => n.CustomCompositionValue = 0);
            FullyRestartControls();
            CartProperties();

            return true;
        }

        #endregion
        #region AreaProperties

        #endregion

        #region ProductProperties
        public bool AllCategoriesExpanded { get; set; } = true;
        //Propriedade que será utilizada para a pesquisa de produtos
        private string productSearchText;
        /// <summary>
        /// The setter raises no change notification, unlike most properties in this class.
        /// </summary>
        public string ProductSearchText
        {
            get
            {
                return productSearchText;
            }

            set
            {
                productSearchText = value;
            }
        }

        private CartModel _noteSelectedItem;

        public CartModel NoteSelectedItem
        {
            get
            {
                return _noteSelectedItem;
            }

            set
            {
                _noteSelectedItem = value;
                RaisePropertyChanged(() => NoteSelectedItem);
            }
        }

        private bool _isNoteObservationVisible;

        public bool IsNoteObservationVisible
        {
            get
            {
                return _isNoteObservationVisible;
            }

            set
            {
                _isNoteObservationVisible = value;
                RaisePropertyChanged(() => IsNoteObservationVisible);
            }
        }

        private ProductNote _currentEditedNote;

        public ProductNote CurrentEditedNote
        {
            get
            {
                return _currentEditedNote;
            }

            set
            {
                _currentEditedNote = value;
                RaisePropertyChanged(() => CurrentEditedNote);
            }
        }

        private string _newProductNote { get; set; }
        public string NewProductNote
        {
            get { return _newProductNote; }
            set
            {
                _newProductNote = value;
                RaisePropertyChanged(() => NewProductNote);
            }
        }

        public ProductNote _note;
        public ProductNote Note
        {
            get
            {
                return _note;
            }

            set
            {
                _note = value;
                RaisePropertyChanged(() => Note);
            }
        }

        public decimal _productNoteValue { get; set; }

        public decimal ProductNoteValue
        {
            get
            {
                return _productNoteValue;
            }

            set
            {
                _productNoteValue = value;
                RaisePropertyChanged(() => ProductNoteValue);
            }
        }

        #region Popups
        public bool _popupIsVisible;
        public bool PopupIsVisible
        {
            get
            {
                return _popupIsVisible;
            }


            set
            {
                _popupIsVisible = value;
                RaisePropertyChanged(() => PopupIsVisible);
            }
        }

        private string _popupMessage;
        public string PopupMessage
        {
            get
            {
                return _popupMessage;
            }
            set
            {
                _popupMessage = value;
                RaisePropertyChanged(() => PopupMessage);
            }
        }

        private ObservableCollection<ProductPrinter> _availablePrinterList;
        public ObservableCollection<ProductPrinter> AvailablePrinterList
        {
            get
            {
                return _availablePrinterList;
            }

            set
            {
                _availablePrinterList = value;
                RaisePropertyChanged(() => AvailablePrinterList);
            }
        }

        private ObservableCollection<ProductPrinter> _printerUsed;
        public ObservableCollection<ProductPrinter> PrinterUsed
        {
            get
            {
                return _printerUsed;
            }

            set
            {
                _printerUsed = value;
                RaisePropertyChanged(() => PrinterUsed);
            }
        }

        private ObservableCollection<ProductNote> _printOutNotes;
        public ObservableCollection<ProductNote> PrintOutNotes
        {
            get
            {
                return _printOutNotes;
            }

            set
            {
                _printOutNotes = value;
                RaisePropertyChanged(() => PrintOutNotes);
            }
        }

        private ObservableCollection<ProductNote> _packageMemberPrintOutNotes;
        public ObservableCollection<ProductNote> PackageMemberPrintOutNotes
        {
            get
            {
                return _packageMemberPrintOutNotes;
            }

            set
            {
                _packageMemberPrintOutNotes = value;
                RaisePropertyChanged(() => PackageMemberPrintOutNotes);
            }
        }
        private ObservableCollection<ProductNote> _currentNoteUsed;
        public ObservableCollection<ProductNote> CurrentNoteUsed
        {
            get
            {
                return _currentNoteUsed;
            }

            set
            {
                _currentNoteUsed = value;
                RaisePropertyChanged(() => CurrentNoteUsed);
            }
        }

        private bool _onlyReadProductToCount;

        public bool onlyReadProductToCount
        {
            get
            {
                return _onlyReadProductToCount;
            }

            set
            {
                _onlyReadProductToCount = value;
                RaisePropertyChanged(() => onlyReadProductToCount);
            }
        }
        #endregion


        /// <summary>
        /// Clearing the category also clears selectedChildProduct, whose setter in turn refreshes
        /// hasTacos and hasConversation.
        /// </summary>
        private MarketingClassificationModel _selectedCategory;
        public MarketingClassificationModel SelectedCategory
        {
            get
            {
                return _selectedCategory;
            }

            set
            {
                _selectedCategory = value;
                RaisePropertyChanged(() => SelectedCategory);
                if (_selectedCategory == null)
                {
                    selectedChildProduct = null;
                }


            }
        }

        public bool HasConversation { get; set; }

        public ProductModel _selectedChildProduct;
        public ProductModel selectedChildProduct
        {
            get
            {
                return _selectedChildProduct;
            }

            set
            {
                _selectedChildProduct = value;
                RaisePropertyChanged(() => selectedChildProduct);
                RaisePropertyChanged(() => hasTacos);
                RaisePropertyChanged(() => hasConversation);
                RaisePropertyChanged(() => selectedChildProduct);
            }

        }

        /// <summary>
        /// True only for a selected child product whose ProductTypeName contains Tacos, compared
        /// ordinally and case-sensitively by string.Contains.
        /// </summary>
        public bool hasTacos
        {
            get
            {
                return selectedChildProduct != null &&
                selectedChildProduct.ProductTypeName.Contains("Tacos");
            }
        }

        /// <summary>
        /// Same test as showCategorySelector: a selected child product that is a composition.
        /// </summary>
        public bool hasConversation
        {
            get
            {
                return selectedChildProduct != null &&
                selectedChildProduct.IsComposition;
            }
        }

        private ObservableCollection<ProductModel> _productNoteList;

        public ObservableCollection<ProductModel> ProductNoteList
        {
            get
            {
                return _productNoteList;
            }

            set
            {
                _productNoteList = value;
                RaisePropertyChanged(() => ProductNoteList);
            }
        }


        #region ProductIndividualQuantityProperties

        public bool _activeInputKeyBoardNumber;
        public bool ActiveInputKeyBoardNumber
        {
            get
            {
                return _activeInputKeyBoardNumber;
            }

            set
            {
                _activeInputKeyBoardNumber = value;
                RaisePropertyChanged(() => ActiveInputKeyBoardNumber);
            }
        }


        public int _inputKeyBoardNumber;

        public int InputKeyBoardNumber
        {
            get
            {
                return _inputKeyBoardNumber;
            }

            set
            {
                _inputKeyBoardNumber = value;
                RaisePropertyChanged(() => InputKeyBoardNumber);
            }
        }

        /// <summary>
        /// Reads the keypad integer as cents: the digits are left-padded to three and a comma is
        /// inserted before the last two, so 5 becomes 0,05 and 1234 becomes 12,34.
        /// Convert.ToDecimal parses with the current culture, so the comma is taken as the decimal
        /// separator only where that culture uses one.
        /// </summary>
        public decimal InputKeyBoardNumberDecimal
        {
            get
            {
                var inputKeyBoardNumberText = InputKeyBoardNumber.ToString().PadLeft(3, '0');
                var inputKeyBoardNumberDecimal = inputKeyBoardNumberText.Insert(inputKeyBoardNumberText.Length - 2, ",");
                return Convert.ToDecimal(inputKeyBoardNumberDecimal);
            }
        }
        #endregion

        private bool? _productIsCombo;
        public bool? ProductIsCombo
        {
            get
            {
                return _productIsCombo;
            }

            set
            {
                _productIsCombo = value;
                RaisePropertyChanged(() => ProductIsCombo);
            }
        }

        private bool? _productIsCompositionMember;
        public bool? ProductIsCompositionMember
        {
            get
            {
                return _productIsCompositionMember;
            }

            set
            {
                _productIsCompositionMember = value;
                RaisePropertyChanged(() => ProductIsCompositionMember);
            }
        }

        /// <summary>
        /// True only when both flags are explicitly false; a null ProductIsCombo or
        /// ProductIsCompositionMember makes it false, since null == false is false for a nullable
        /// bool.
        /// </summary>
        public bool? enabledQuantitySelector
        {
            get
            {
                return ProductIsCombo == false && ProductIsCompositionMember == false;
            }
        }

        public bool? showCategorySelector
        {
            get
            {
                return selectedChildProduct != null && selectedChildProduct.IsComposition;
            }
        }

        #region Packages and Combos Text Properties

        private string _selectedCategoryButtonText;
        public string SelectedCategoryButtonText
        {
            get
            {
                return _selectedCategoryButtonText;
            }

            set
            {
                _selectedCategoryButtonText = value;
                RaisePropertyChanged(() => SelectedCategoryButtonText);
            }
        }

        private string _selectedChildButtonText;

        public string SelectedChildButtonText
        {
            get
            {
                return _selectedChildButtonText;
            }

            set
            {
                _selectedChildButtonText = value;
                RaisePropertyChanged(() => SelectedChildButtonText);
            }
        }

        #endregion
        #endregion

        #region CategoryProperties

        private bool _isExpandedCategory;
        public bool isExpandedCategory
        {
            get
            {
                return _isExpandedCategory;
            }
            set
            {
                _isExpandedCategory = value;
                RaisePropertyChanged(() => isExpandedCategory);
            }
        }

        public ObservableCollection<ProductCategory> _productCategories;
        public ObservableCollection<ProductCategory> ProductCategories
        {
            get
            {
                return _productCategories;
            }

            set
            {
                _productCategories = value;
                RaisePropertyChanged(() => ProductCategories);
            }
        }

        public int packageCompositionX;

        /// <summary>
        /// Legacy of the FilterProduct commands that was before MVVM, we would access the name through XML label Button
        /// OMIK-7064
        /// </summary>
        public string categoryList { get; set; }
        #endregion

        #region UMDProperties
        public string _unityNumber;
        public string unityNumber
        {
            get
            {
                return _unityNumber;
            }

            set
            {
                _unityNumber = value;
                RaisePropertyChanged(() => unityNumber);
            }
        }

        /// <summary>
        /// Built on each read by joining the unit name and number with one space; string
        /// concatenation treats a null part as empty.
        /// </summary>
        public string unityText
        {
            get
            {
                return ProductUnityName + " " + unityNumber;
            }
        }

        public string _productUnityName;
        public string ProductUnityName
        {
            get
            {
                return _productUnityName;
            }

            set
            {
                _productUnityName = value;
                RaisePropertyChanged(() => ProductUnityName);
            }
        }
        #endregion

        #region GerenciarProducaoProperties

        /// <summary>
        /// Reads and writes DeviceSettings.ActiveKdsUmdSetting directly and raises no change
        /// notification.
        /// </summary>
        public bool ProductUnityActive
        {
            get
            {
                return DeviceSettings.ActiveKdsUmdSetting;
            }
            set
            {
                DeviceSettings.ActiveKdsUmdSetting = value;
            }
        }




        #endregion

        #region BascaPrecoProperties

        public string _productSearchCode;
        public string ProductSearchCode
        {
            get
            {
                return _productSearchCode;
            }

            set
            {
                _productSearchCode = value;
                RaisePropertyChanged(() => ProductSearchCode);
            }
        }

        public string _productSearchName;
        public string ProductSearchName
        {
            get
            {
                return _productSearchName;
            }

            set
            {
                _productSearchName = value;
                RaisePropertyChanged(() => ProductSearchName);
            }
        }

        public string _productSearchGtin;
        public string ProductSearchGtin
        {
            get
            {
                return _productSearchGtin;
            }

            set
            {
                _productSearchGtin = value;
                RaisePropertyChanged(() => ProductSearchGtin);
            }
        }

        #endregion
        private bool _productUnityCheckVisibility;
        public bool ProductUnityCheckVisibility
        {
            get
            {
                return _productUnityCheckVisibility;
            }

            set
            {
                _productUnityCheckVisibility = value;
                RaisePropertyChanged(() => ProductUnityCheckVisibility);
            }
        }

        #region CrossCuttingProperties
        public List<PaymentLineModel> PaymentLine { get; set; }
        /// <summary>
        /// Payment lines entered on this screen; CreateSale copies them into the sale, and
        /// NavigateToMainViewCommand fills them from SelectedSale when empty.
        /// </summary>
        public List<PaymentModel> PaymentLineModelLocal { get; set; }


        //Atributo para controlar o desconto ou acréscimo
        public string sinalDescontoTotalInt;
        public string sinalDescontoTotal
        {
            get
            {
                return sinalDescontoTotalInt;
            }

            set
            {
                sinalDescontoTotalInt = value;
                RaisePropertyChanged(() => sinalDescontoTotal);
            }
        }

        public double? _tipPropertyValue;
        public double? tipPropertyValue
        {
            get
            {
                return _tipPropertyValue;
            }
            set
            {
                _tipPropertyValue = value;
                RaisePropertyChanged(() => tipPropertyValue);
            }
        }

        //Atributos para controlar o pagamento com múltiplos recebimentos
        public decimal? _receivedValue;

        public decimal? ReceivedValue
        {
            get
            {
                return _receivedValue;
            }

            set
            {

                _receivedValue = value;
                RaisePropertyChanged(() => ReceivedValue);
            }
        }

        public decimal _paymentValue;
        public decimal PaymentValue
        {
            get
            {
                return _paymentValue;
            }

            set
            {
                _paymentValue = value;
                RaisePropertyChanged(() => PaymentValue);
            }
        }

        //Atributo para controlar o valor decimal do selectorDiscountQuantity na ViewAtual - CartView
        private decimal _selectorDiscountQuantity;
        public decimal selectorDiscountQuantity
        {
            get
            {
                return _selectorDiscountQuantity;
            }

            set
            {
                _selectorDiscountQuantity = value;
                RaisePropertyChanged(() => selectorDiscountQuantity);
            }
        }
        #region Configuração relacionada ao AreaModel

        //Atributo para verificar se está escolhido alguma mesa ou se já foi finalizado a seleccão
        public bool DataSplitted { get; set; }
        int id = -1;

        #endregion

        /// <summary>
        /// CreateSale compares Increase with ReceivedValue to split the totals into amount paid and
        /// amount still due.
        /// </summary>
        public decimal Increase { get; set; }
        public decimal Decrease { get; set; }

        #region propriedades de multilinhapagamento
        private decimal _intPaydByWallet;
        public decimal PaydByWallet
        {
            get
            {
                return _intPaydByWallet;
            }

            set
            {
                _intPaydByWallet = value;
                RaisePropertyChanged(() => PaydByWallet);
            }
        }

        public decimal _onlyIncreaseProperty;
        public decimal OnlyIncreaseProperty
        {
            get
            {
                return _onlyIncreaseProperty;
            }


            set
            {
                _onlyIncreaseProperty = value;
                RaisePropertyChanged(() => OnlyIncreaseProperty);
            }
        }
        #endregion


        /// <summary>
        /// Several commands read SaleDB[0] or SaleDB.First() directly, so those paths need at least
        /// one sale loaded.
        /// </summary>
        public List<SaleModel> SaleDB { get; set; }

        public Cart _selectedCart;
        /// <summary>
        /// The cart line being edited; the composition setter reads its ProductCompositionMembers
        /// and the note commands close its panels.
        /// </summary>
        public Cart SelectedCart
        {

            get
            {
                return _selectedCart;
            }

            set
            {
                _selectedCart = value;
                RaisePropertyChanged(() => SelectedCart);
            }
        }

        private double _remainingValue;
        /// <summary>
        /// Setting it also pushes the value through TwoDecimalTruncate to CartValueCounter, when
        /// one exists, before raising the change notification.
        /// </summary>
        public double RemainingValue
        {
            get
            {
                return _remainingValue;
            }

            set
            {
                _remainingValue = value;
                if (CartValueCounter != null)
                {
                    CartValueCounter.RemainingChangeValue = value.TwoDecimalTruncate();
                }
                RaisePropertyChanged(() => RemainingValue);
            }
        }

        /// <summary>
        /// Supplies the seller for split fractioned sales and the fallback payment lines for
        /// NavigateToMainViewCommand.
        /// </summary>
        public SaleModel SelectedSale { get; set; }
        #endregion

        #region Métodos Observers

        /// <summary>
        /// Each printer gets the shared NotifyCollectionChanged handler before the list is wrapped
        /// in a new observable collection.
        /// </summary>
        public void OnNext(IEnumerable<PrinterModel> printerList)
        {
            printerList.ToList().ForEach(p =>
            {
                p.PropertyChanged += NotifyCollectionChanged;
            });
            this.printerList = new ObservableCollection<PrinterModel>(printerList);
            RaisePropertyChanged(() => this.printerList);

        }

        Order order;


        /// <summary>
        /// Each service charge gets GetSelectedObject for PropertyUpdate and ApplyClickCommand as
        /// its action before the list is wrapped in ServiceChargeList.
        /// </summary>
        public void OnNext(IEnumerable<ServiceChargeModel> value)
        {
            value.ToList().ForEach(service => service.PropertyUpdate += GetSelectedObject);
            value.ToList().ForEach(service => service.ActionCommand = ApplyClickCommand);
            ServiceChargeList = new ObservableCollection<ServiceChargeModel>(value);
            ServiceChargeList.ToList().ForEach(service => service.PropertyUpdate += GetSelectedObject);

        }

        /// <summary>
        /// As an async void method, callers cannot await it; failures are handled inside by the
        /// catch block and handledExceptionAction, both of which log and show a snackbar.
        /// CategoriesList is emptied and the order-check indicator turned on before loading starts.
        /// </summary>
        public async void OnNext(IEnumerable<ProductModel> value)
        {

            //Obtendo a listagem de categorias
            CategoriesList = new List<ProductCategory>();
            _messenger.Publish(new OrderCheckIndicatorMessage(this) { IsActive = true, Message = "" });
            await Task.Run(() => MvxNotifyTask.Create(async () =>
            {
                try
                {
                    categoryList = "Todos";
                    if (cfgParam == null)
                    {

                        // The parameterization setting is fetched only while cfgParam is null, so
                        // later product pushes reuse the cached value.
                        cfgParam = await Task.Run(
                        async () => (cfgParam = (await Store.Default.GetCurrentParameterizationSetting(this).ConfigureAwait(false))).Value
                        );

                    }

                    // Categories are built from the pushed products, filtered by the productOrder
                    // order-check flag, grouped, adjusted by cfgParam and sorted by CategoryOrder.
                    this.CategoriesList = CategoryContainerFactory
                    .Create(value)
                    .WhitOrderCheckFlagFilter(productOrder)
                    .GroupCategoryProducts()
                    .SetOptionListComparativity(cfgParam)
                    .GetProductCategories()
                    .OrderBy(x => x.CategoryOrder)
                    .ToList();

                    // The visible categories are those passing StatusHelper.FilterCategory, while
                    // FullProductList keeps every pushed product with the shared change handler
                    // attached.
                    filteredProductCategories = CategoriesList.Where(StatusHelper.FilterCategory).ToList();

                    FullProductList = new ObservableCollection<ProductModel>(value.ToList());
                    FullProductList.ToList().ForEach(p =>
                    {
                        p.PropertyChanged += NotifyCollectionChanged;
                    });

                }
                catch (Exception e)
                {

                    Logger.Error($"Error: {e.Message}\n StackTrace:{e.StackTrace}");

                    ViewModelExtensions.ShowSnackBar("Não foi possível recuperar os produtos.", bgColor: Color.Red);

                }
            }, handledExceptionAction: ex =>
            {
                Logger.Error($"Error: {ex.Message}\n StackTrace:{ex.StackTrace}");

                ViewModelExtensions.ShowSnackBar("Não foi possível recuperar os produtos.");
            }
            ).Task);
        }

        /// <summary>
        /// Two separate collections are built over the same items: FullMarketingClassificationList
        /// is the master list used to restore and filter tabs, and MarketingClassificationList is
        /// the visible one the package grid replaces. The handler is attached through the master
        /// list, and since the items are the same objects the visible tabs carry it too.
        /// </summary>
        public async void OnNext(IEnumerable<MarketingClassificationModel> value)
        {

            await Task.Run(() => MvxNotifyTask.Create(async () =>
            {

                FullMarketingClassificationList = new ObservableCollection<MarketingClassificationModel>(value.ToList());
                FullMarketingClassificationList.ToList().ForEach(
                    x => x.PropertyChanged += NotifyCollectionChanged
                    );
                MarketingClassificationList = new ObservableCollection<MarketingClassificationModel>(value.ToList());

            }
            ).Task);
        }

        /// <summary>
        /// The sequence is stored as given, without copying, so later enumeration reads the source
        /// sequence again.
        /// </summary>
        public void OnNext(IEnumerable<ProductComboModel> productComboCollection)
        {
            ProductComboCollection = productComboCollection;
        }

        /// <summary>
        /// Copied into a new list, so later changes to the source sequence do not reach
        /// PromotionCollection.
        /// </summary>
        public void OnNext(IEnumerable<PromotionModel> value)
        {
            PromotionCollection = new List<PromotionModel>(value);
        }
        #endregion


        #region Métodos
        /// <summary>
        /// Forwards to CreateFractionedSaleAndSend only when the cart holds non-fractional items,
        /// passing notFractionalPaymentTime as payButtonTapped; being async void, its result and
        /// exceptions do not reach the caller.
        /// </summary>
        public async void SendCartFractionWhenContainsFractionProductAndOtherNot(bool containsNotFractional, bool notFractionalPaymentTime)
        {
            if (containsNotFractional)
            {
                await CreateFractionedSaleAndSend(notFractionalPaymentTime);
            }

        }

        /// <summary>
        /// Returns the name of the first note flagged Remark on the line, or null when the line has
        /// none.
        /// </summary>
        public string SetRemarkProductNote(CartModel cartItem)
        {
            var result = cartItem.ProductNotes.Where(n => n.Remark).FirstOrDefault();
            return result != null ? result.ProductNoteName : null;
        }

        public async void addProductNoteItemFromPrintAction(CartModel cv)
        {
            // Only an empty StatusTags skips status handling and finishes the sale; a null
            // StatusTags does not compare equal to string.Empty and goes on to the status switch.
            bool cfgNoctrl = cfgParam.StatusTags == string.Empty;

            if (cfgNoctrl)
            {
                await FinishSaleAsync();
                return;
            }

            int? statusPlus = 0;

            int? statusReduce = 0;

            ///FORCE CHANGE CURRENT DEFAULTSTATUSOPTIONCONFIGVIEW
            ProcessStatus(cv, target: OrderCheckModels.Status.Available);

            // Both values are taken after the forced ProcessStatus call, from cv.statusPlus with
            // null read as 0. Example: cv.statusPlus 1 gives statusPlus 2 and statusReduce 0, so
            // case 2 sets it back to 0; null or 0 gives case 1, and -1 gives case 0. Any other
            // value matches no case.
            statusPlus = cv.statusPlus.GetValueOrDefault() + 1;
            statusReduce = cv.statusPlus.GetValueOrDefault() - 1;

            // The remark button text is rebuilt from the print-out notes and the package member
            // notes before the status switch runs.
            RemarkButton = setRemarkText(_messenger, PrintOutNotes, cv, PackageMemberPrintOutNotes);

            switch (statusPlus)
            {
                case 0:
                    ProcessStatus(cv, defaultStatusActive: false, target: OrderCheckModels.Status.Available);
                    break;
                case 1:
                    ProcessStatus(cv, defaultStatusActive: true);
                    break;
                case 2:
                    cv.statusPlus = statusReduce;
                    break;
            }
        }

        #region InputKeyBoard
        public void LimparInputKeyBoard()
        {
            ActiveInputKeyBoardNumber = false;
        }


        /// <summary>
        /// Steps the keypad value up or down by one with no bound in either direction, so 0 stepped
        /// down becomes -1.
        /// </summary>
        public void AtualizarInputKeyBoard(int valorAtual, bool acrescer)
        {
            int resultado;
            if (acrescer)
            {
                resultado = valorAtual + 1;
            }
            else
            {
                resultado = valorAtual - 1;
            }
            InputKeyBoardNumber = resultado;
        }

        /// <summary>
        /// Appends a digit to the keypad value and shows the keypad number. Any value up to 99999
        /// accepts another digit, so the value grows to at most six digits: 99999 with 9 gives
        /// 999999, after which further digits are ignored.
        /// </summary>
        public void AdicionarNumero(int numero)
        {
            ActiveInputKeyBoardNumber = true;
            if (InputKeyBoardNumber < 10)
                InputKeyBoardNumber = InputKeyBoardNumber * 10 + numero;
            else
            {
                if (InputKeyBoardNumber <= 99999)
                {
                    InputKeyBoardNumber = InputKeyBoardNumber * 10 + numero;
                }

            }

        }

        /// <summary>
        /// Removes the last digit by integer division, e.g. 123 becomes 12; a one-character value
        /// instead resets to 1 and hides the keypad number.
        /// </summary>
        public void RetirarNumero(int numero)
        {
            if (InputKeyBoardNumber.ToString().Length == 1)
            {
                ActiveInputKeyBoardNumber = false;
                InputKeyBoardNumber = 1;
            }
            else
            {
                InputKeyBoardNumber = InputKeyBoardNumber / 10;
            }
        }
        #endregion
        #endregion

        #region Métodos privados


        private CollectionService GetCollectionServiceForSale(Guid saleId)
        {
            return null;
        }
        #endregion
    }
}
