/*
 * Wires the app's dependency-injection container in a single pass. It first registers the
 * MvvmCross infrastructure singletons. It then scans the core assembly and registers each concrete
 * class under the interfaces it implements from that same assembly. Next come the open-generic
 * repositories, the API client bound to the given base address, and the long list of lazy
 * application-service singletons. Nothing is resolved during the calls, so the order of
 * registration does not matter. Every registration must still be in place before the first resolve
 * that needs it.
 */
using System.Linq;
using Draberix.Solus.Pdv.Application.Services;
using Draberix.Solus.Pdv.Core.Helpers;
using Draberix.Solus.Pdv.Core.Infrastructure;
using Draberix.Solus.Pdv.Core.Validators;
using Draberix.Solus.Pdv.Infrastructure.Mobile.Services;
using MvvmCross.Base;
using MvvmCross.IoC;
using MvvmCross.Logging;
using MvvmCross.Navigation;
using MvvmCross.Plugin.Messenger;

namespace Draberix.Solus.Pdv.Infrastructure.Mobile
{
    /// <summary>
    /// The app's setup: registers the MvvmCross services and this library's implementations of the
    /// service contracts of the application (174). The host adds the device choosers
    /// (IPrinterChooser, IBalanceChooser) and the local order-check menu service.
    /// </summary>
    public static class MobileSetup
    {
        /// <summary>
        /// Must run once, before any view model or service is resolved. The apiBaseAddress argument
        /// is captured by the ApiService factory below and is not read anywhere else.
        /// </summary>
        public static void RegisterServices(IMvxIoCProvider ioc, string apiBaseAddress)
        {
            // One dispatcher instance is registered under both dispatcher interfaces, so either
            // interface resolves to the same object.
            var dispatcher = new MvxMainThreadAsyncDispatcher();
            ioc.RegisterSingleton<IMvxMainThreadAsyncDispatcher>(dispatcher);
            ioc.RegisterSingleton<IMvxMainThreadDispatcher>(dispatcher);
            ioc.RegisterSingleton<IMvxLogProvider>(new MvxConsoleLogProvider());
            ioc.RegisterSingleton<IMvxMessenger>(new MvxMessengerHub());
            // The navigation service gets the provider itself, so it can resolve view models from
            // this same container later.
            ioc.RegisterSingleton<IMvxNavigationService>(new MvxNavigationService(ioc));

            // Validators and helpers of the core (175): each class under the interface it implements.
            foreach (var type in typeof(ICpfValidator).Assembly.GetTypes().Where(n => n.IsClass && !n.IsAbstract && !n.IsGenericTypeDefinition))
                foreach (var contract in type.GetInterfaces().Where(n => n.Assembly == type.Assembly))
                    ioc.RegisterType(contract, type);

            // These are open-generic registrations. For example, IQueryRepository<Product>
            // resolves to QueryRepositoryService<Product>, and so on for any entity type. With
            // RegisterType, each resolve gets a new instance.
            ioc.RegisterType(typeof(IQueryRepository<>), typeof(QueryRepositoryService<>));
            ioc.RegisterType(typeof(IPersistRepository<>), typeof(DataRepositoryService<>));

            // The factory runs on first resolve, not here. The resulting singleton holds the
            // apiBaseAddress passed to RegisterServices.
            ioc.RegisterSingleton<IApiService>(() => new ApiService(apiBaseAddress));
            // Each of these builds its implementation on first resolve and fills its constructor
            // from the container. A service that depends on another listed later still works,
            // provided the dependency is registered before that first resolve.
            ioc.LazyConstructAndRegisterSingleton<ILoginService, LoginService>();
            ioc.LazyConstructAndRegisterSingleton<ILogService, LogService>();
            ioc.LazyConstructAndRegisterSingleton<IConnectivityService, ConnectivityService>();
            ioc.LazyConstructAndRegisterSingleton<IApiConnectService, ApiConnectService>();
            ioc.LazyConstructAndRegisterSingleton<IBackupService, BackupService>();
            ioc.LazyConstructAndRegisterSingleton<IBalanceBaseService, BalanceBaseService>();
            ioc.LazyConstructAndRegisterSingleton<IBalanceInjectionService, BalanceInjectionService>();
            ioc.LazyConstructAndRegisterSingleton<IBeepSoundService, BeepSoundService>();
            ioc.LazyConstructAndRegisterSingleton<ICashierBalanceService, CashierBalancingService>();
            ioc.LazyConstructAndRegisterSingleton<ICollaboratorService, CollaboratorService>();
            ioc.LazyConstructAndRegisterSingleton<ICompanyService, CompanyService>();
            ioc.LazyConstructAndRegisterSingleton<ICustomerHubService, CustomerHubService>();
            ioc.LazyConstructAndRegisterSingleton<ICustomerService, CustomerService>();
            ioc.LazyConstructAndRegisterSingleton<IFiscalFilesJobService, FiscalFilesJobService>();
            ioc.LazyConstructAndRegisterSingleton<IIbptCalculationService, IbPtCalculationService>();
            ioc.LazyConstructAndRegisterSingleton<IMovementTypeService, MovementTypeService>();
            ioc.LazyConstructAndRegisterSingleton<INfCeContingencyService, NfCeContingencyService>();
            ioc.LazyConstructAndRegisterSingleton<INonStopPaymentService, NonStopPaymentService>();
            ioc.LazyConstructAndRegisterSingleton<IOperationEventService, OperationEventService>();
            ioc.LazyConstructAndRegisterSingleton<IOperationReasonService, OperationReasonService>();
            ioc.LazyConstructAndRegisterSingleton<IOperationStateService, OperationStateService>();
            ioc.LazyConstructAndRegisterSingleton<IOperatorPermissionService, OperatorPermissionService>();
            ioc.LazyConstructAndRegisterSingleton<IOrderCenterHubService, OrderCenterHubService>();
            ioc.LazyConstructAndRegisterSingleton<IOrderCheckDataService, OrderCheckDataService>();
            ioc.LazyConstructAndRegisterSingleton<IOrderCheckMenuService, OrderCheckMenuService>();
            ioc.LazyConstructAndRegisterSingleton<IOrderCheckService, OrderCheckService>();
            ioc.LazyConstructAndRegisterSingleton<IOrderKdsLegacyService, OrderKdsLegacyService>();
            ioc.LazyConstructAndRegisterSingleton<IOrderKitchenService, OrderKitchenService>();
            ioc.LazyConstructAndRegisterSingleton<IPasswordService, PasswordService>();
            ioc.LazyConstructAndRegisterSingleton<IPaymentBaseService, PaymentBaseService>();
            ioc.LazyConstructAndRegisterSingleton<IPaymentInjectionService, PaymentInjectionService>();
            ioc.LazyConstructAndRegisterSingleton<IPaymentTransactionApiHubService, PaymentApiHubService>();
            ioc.LazyConstructAndRegisterSingleton<IPaymentTransactionCloudApiService, PaymentCloudApiService>();
            ioc.LazyConstructAndRegisterSingleton<IPosFiscalService, PosFiscalService>();
            ioc.LazyConstructAndRegisterSingleton<IPosPaymentService, PosPaymentService>();
            ioc.LazyConstructAndRegisterSingleton<IPosPrinterService, PosPrinterService>();
            ioc.LazyConstructAndRegisterSingleton<IPrinterBaseService, PrinterBaseService>();
            ioc.LazyConstructAndRegisterSingleton<IPrinterInjectionService, PrinterInjectionService>();
            ioc.LazyConstructAndRegisterSingleton<IPrinterModelService, PrinterModelService>();
            ioc.LazyConstructAndRegisterSingleton<IProductComboService, ProductComboService>();
            ioc.LazyConstructAndRegisterSingleton<IProductService, ProductService>();
            ioc.LazyConstructAndRegisterSingleton<IPromotionService, PromotionService>();
            ioc.LazyConstructAndRegisterSingleton<IRemotePrintingService, RemotePrintingService>();
            ioc.LazyConstructAndRegisterSingleton<ISaleService, SaleService>();
            ioc.LazyConstructAndRegisterSingleton<IServiceChargeService, ServiceChargeService>();
            ioc.LazyConstructAndRegisterSingleton<ISyncManagerService, SyncManagerService>();
            ioc.LazyConstructAndRegisterSingleton<ITimerService, TimerService>();
            ioc.LazyConstructAndRegisterSingleton<IWebViewInstallService, WebViewInstallService>();
        }
    }
}
