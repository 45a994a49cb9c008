/*
 * Hosts the Pdv app in a test process with Android-style device services and a local API server,
 * so tests can drive its navigation from start to finish. NanoHost's constructor installs the
 * platform services, resets and fills the MvvmCross container, starts PdvApp and empties the
 * user-account cache. Start navigates to the app's first view model, WaitFor and Until poll for
 * progress, and Dispose stops timers and the server before clearing the cache again. The printer,
 * TEF, scale and platform classes record output or return fixed answers, and tests reach them
 * through the host's properties.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reactive.Linq;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using Akavache;
using Autofac;
using Draberix.Balance.Application.Enums;
using Draberix.Balance.Application.Models;
using Draberix.Automacao.TEF.Classes;
using Draberix.Automacao.TEF.Enumerados;
using Draberix.Automacao.TEF.SoftwareExpress;
using Draberix.Balance.Application.Services;
using Draberix.Payment.Application.Enums;
using Draberix.Payment.Application.Models;
using Draberix.Solus.Pdv.Application.Services;
using Draberix.Printer.AndroidBluetooth.Infrastructure;
using Draberix.Printer.Application.Enums;
using Draberix.Printer.Application.Services;
using Draberix.Solus.Pdv.Application;
using Draberix.Solus.Pdv.Application.Balance;
using Draberix.Solus.Pdv.Application.Printer;
using Draberix.Solus.Pdv.Infrastructure.Mobile;
using Draberix.Solus.Pdv.Infrastructure.Mobile.Services;
using MvvmCross;
using MvvmCross.IoC;
using MvvmCross.Navigation;
using MvvmCross.ViewModels;
using PosService;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace Enterprise.Tests.Mobile
{
    /// <summary>
    /// Plays the Android head of the Pdv Nano app: the platform services Xamarin.Forms asks for, the
    /// device choosers, the setup, and the app start (PdvApp), against the loopback API stand-in.
    /// </summary>
    public sealed class NanoHost : IDisposable
    {
        public NanoHost(int serverPort = 0)
        {
            // Port 0 is the default; the server's Address is then used both as the login address
            // and, with "/api" appended, as the base for the app's services.
            Server = new PosServiceServer(serverPort);
            Device.PlatformServices = Platform;
            // Clears singletons left by an earlier host in the same process, so each host resolves
            // fresh services.
            MvxIoCProvider.ClearAllSingletons();
            LoginService.AuthAddress = Server.Address;
            MobileSetup.RegisterServices(Mvx.IoCProvider, Server.Address + "/api");
            // These registrations follow MobileSetup, so the app resolves the recorder printer,
            // the idle scale and HostTef through these interfaces.
            Mvx.IoCProvider.RegisterSingleton<IPrinterChooser>(Printer);
            Mvx.IoCProvider.RegisterSingleton<IBalanceChooser>(new HostScale());
            Mvx.IoCProvider.RegisterSingleton<Draberix.Solus.Pdv.Application.Services.IPaymentBaseService>(Tef);

            // The in-app order-check menu service runs on the OrderCheck service's libraries (117/118),
            // registered as their modules do (classes under the interfaces they implement).
            var orderCheckLibraries = new Lazy<IContainer>(() =>
            {
                // The container is built on the first resolve of either service below, and both
                // services share it.
                var orderCheck = new ContainerBuilder();
                // The filter keeps only concrete, non-generic classes that are not Autofac
                // modules; a class with no interface is never resolvable here, because
                // registration is by interface only.
                orderCheck.RegisterAssemblyTypes(typeof(Draberix.OrderCheck.Application.ApplicationModule).Assembly, typeof(Draberix.OrderCheck.Infrastructure.InfrastructureModule).Assembly,
                        typeof(Draberix.Solus.Pdv.Core.Validators.EncryptionValidator).Assembly)
                    .Where(n => n.IsClass && !n.IsAbstract && !n.IsGenericTypeDefinition && !typeof(Autofac.Module).IsAssignableFrom(n))
                    .AsImplementedInterfaces();
                // The open generic repositories are registered here because the filter above drops
                // generic type definitions.
                orderCheck.RegisterGeneric(typeof(Draberix.OrderCheck.Infrastructure.Services.QueryRepositoryService<>)).As(typeof(Draberix.OrderCheck.Core.Infrastructure.IQueryRepository<>));
                orderCheck.RegisterGeneric(typeof(Draberix.OrderCheck.Infrastructure.Services.DataRepositoryService<>)).As(typeof(Draberix.OrderCheck.Core.Infrastructure.IPersistRepository<>));
                return orderCheck.Build();
            });
            Mvx.IoCProvider.RegisterSingleton(() => orderCheckLibraries.Value.Resolve<Draberix.OrderCheck.Application.Services.IMenuService>());
            Mvx.IoCProvider.RegisterSingleton(() => orderCheckLibraries.Value.Resolve<Draberix.OrderCheck.Application.Contracts.IOrderCheckServiceApplication>());

            App = new PdvApp();
            App.Initialize();
            // Runs after Initialize so cached user-account data from earlier runs cannot affect
            // login.
            BlobCache.UserAccount.InvalidateAll().Wait();
            Navigation = Mvx.IoCProvider.Resolve<IMvxNavigationService>();
        }

        public PosServiceServer Server { get; }
        public HostPlatformServices Platform { get; } = new HostPlatformServices();
        public PdvApp App { get; }
        public IMvxNavigationService Navigation { get; }
        public HostPrinterChooser Printer { get; } = new HostPrinterChooser();
        public HostTef Tef { get; } = new HostTef();

        public Task Start()
        {
            BlobCache.UserAccount.InvalidateAll().Wait();
            // Empties the cache again, then returns the navigation task without awaiting it; tests
            // follow progress through WaitFor or Until.
            return ((MvxNavigationService)Navigation).Navigate(App.StartViewModelType);
        }

        /// <summary>Waits until the shown view model is of the given type.</summary>
        public T WaitFor<T>(int seconds = 20) where T : class, IMvxViewModel
        {
            // Polls every 50 ms on the calling thread; for example, the default 20 seconds allows
            // about 400 checks before the timeout.
            var until = DateTime.Now.AddSeconds(seconds);
            while (DateTime.Now < until)
            {
                if (Navigation.CurrentViewModel is T vm)
                    return vm;
                Thread.Sleep(50);
            }
            // The message names the current view model, the last logged error and every request
            // the server received, in order, to show where the flow stopped.
            throw new TimeoutException("Still on " + Navigation.CurrentViewModel?.GetType().Name + ", waiting for " + typeof(T).Name
                + "; last error: " + Mvx.IoCProvider.Resolve<Draberix.Solus.Pdv.Application.Services.ILogService>().SendMessageError
                + "; requests: " + string.Join(", ", Server.Received.Select(n => n.Method + " " + n.Path)));
        }

        public void Until(Func<bool> condition, string what, int seconds = 20)
        {
            var until = DateTime.Now.AddSeconds(seconds);
            // The condition is checked before the clock, so a condition that is already true
            // returns at once, and one final check runs after the deadline passes.
            while (!condition())
            {
                if (DateTime.Now > until)
                    throw new TimeoutException(what + " not reached; last error: " + Mvx.IoCProvider.Resolve<Draberix.Solus.Pdv.Application.Services.ILogService>().SendMessageError
                        + "; requests: " + string.Join(", ", Server.Received.Select(n => n.Method + " " + n.Path)));
                Thread.Sleep(50);
            }
        }

        /// <summary>Stops the API and lets the app's background work end before the store is emptied for the next run.</summary>
        public void Dispose()
        {
            // Timers stop first so no app callback runs against the server after it has been
            // disposed.
            Platform.StopTimers();
            Server.Dispose();
            // The fixed pause lets in-flight background work finish before the cache is cleared.
            Thread.Sleep(4000);
            BlobCache.UserAccount.InvalidateAll().Wait();
        }
    }

    /// <summary>The head's printer choice: every printer type prints on the Bluetooth inner printer, recorded here.</summary>
    public class HostPrinterChooser : IPrinterChooser
    {
        public RecordingBluetoothPrinter Device { get; } = new RecordingBluetoothPrinter();
        /// <summary>
        /// Every printer type gets the same recorder, so all printed output collects in one list.
        /// </summary>
        public IPrinterDevice ChoosePrinter(PrinterType printerType) => Device;
    }

    public class RecordingBluetoothPrinter : AndroidBluetoothPrinterDevice, IPrinterDevice
    {
        /// <summary>
        /// The base is given null, so only the members redefined here are exercised.
        /// </summary>
        public RecordingBluetoothPrinter() : base(null)
        {
        }

        public List<string> Printed { get; } = new List<string>();

        /// <summary>The printer is switched off: printing fails.</summary>
        public bool Offline { get; set; }

        /// <summary>
        /// The class implements IPrinterDevice again, so calls made through that interface reach
        /// these hiding methods rather than the base ones. When Offline is set, the call throws
        /// instead of returning false.
        /// </summary>
        public new Task<bool> Print(string text, string deviceName = null)
        {
            if (Offline)
                throw new InvalidOperationException("printer offline");
            // Locks the list because printing can come from background threads; readers should
            // lock Printed too.
            lock (Printed)
                Printed.Add(text);
            return Task.FromResult(true);
        }

        public new Task SendPrintByteArray(byte[] textByteArray, string deviceName = null)
        {
            lock (Printed)
                Printed.Add(System.Text.Encoding.UTF8.GetString(textByteArray));
            return Task.CompletedTask;
        }
    }

    /// <summary>
    /// The head's TEF (the library's own IPaymentBaseService throws on this platform): SiTef through the
    /// project's SiTef client (080 CliSiTef) on the CliSiTef32I stand-in, with an idle PIN pad.
    /// </summary>
    public class HostTef : IPaymentBaseService
    {
        private readonly CliSiTef _tef = new CliSiTef();
        private PaymentTransaction _transaction = new PaymentTransaction();

        public HostTef()
        {
            // Both operator and customer messages go to the configuration's callback, and are
            // dropped while the callback is null.
            _tef.InformaOperador = n => PaymentConfiguration.MessagesFromTef?.Invoke(n);
            _tef.InformaOperadorCliente = n => PaymentConfiguration.MessagesFromTef?.Invoke(n);
        }

        public PinPadConfiguration PinPadConfiguration { get; set; } = new PinPadConfiguration();
        public PaymentConfiguration PaymentConfiguration { get; set; } = new PaymentConfiguration();
        public bool IsPaymentsTefServerAvailable { get; set; }
        public bool ServiceError { get; set; }
        public string MessageError { get; set; }

        private static Task<PaymentResult> Result(RetornoTEF retorno)
        {
            // The code always comes from Retorno; the message is the first error's text when there
            // is an error, otherwise Retorno's own message.
            var error = retorno.Erros.FirstOrDefault();
            return Task.FromResult(new PaymentResult { ReturnMessage = new ReturnMessage { Code = retorno.Retorno.Codigo, Message = error?.Mensagem ?? retorno.Retorno.Mensagem } });
        }

        public Task<bool> CheckListTef(int pinPadPort, int qtdPaymentGroupForm) => Task.FromResult(true);

        public Task<PaymentResult> InitPaymentTef(int companyId, string cnpj, string posCode, int pinPadPort, string IpAddress, int storeCode, bool initializeTefServer = true)
        {
            PinPadConfiguration.Port = pinPadPort;
            // storeCode 42 becomes "00000042" and posCode "12" becomes "SP000012"; the port number
            // is cast straight to the PIN pad port enum.
            var retorno = _tef.ConfiguraTef(IpAddress, storeCode.ToString("00000000"), "SP" + posCode.PadLeft(6, '0'), new ConfiguracaoTEF { Porta = (PortaPinPad)pinPadPort });
            // Only return code 1 marks the TEF server as available.
            IsPaymentsTefServerAvailable = retorno.Retorno.Codigo == 1;
            return Result(retorno);
        }

        public Task<PaymentResult> CheckPaymentTefConnection() => Result(_tef.VerificaConexaoSitef());
        public Task<PaymentResult> CheckPinPad() => Result(_tef.VerificaPresencaPinPad());
        public Task<PaymentResult> GetPinPadInfo() => Result(_tef.VerificaPresencaPinPad());

        public Task<PaymentResult> StartPayment(PaymentType paymentType, decimal value, string operationOrderCode, DateTime taxDateTime, string operatorId)
        {
            // Debit maps to 2, credit to 3, and any other type to 0. The order code must parse as
            // a long, or this throws before the TEF is called.
            var retorno = _tef.IniciaFuncaoTef(paymentType == PaymentType.DebitCard ? 2 : paymentType == PaymentType.CreditCard ? 3 : 0, value, long.Parse(operationOrderCode), taxDateTime, operatorId, "");
            TransacaoTEF transacao = null;
            // The transaction is started only when the function start returns code 1; otherwise
            // transacao stays null.
            if (retorno.Retorno.Codigo == 1)
                retorno = _tef.IniciaTransacaoSiTef(0, ref transacao);
            // A null transacao resets the current transaction to an empty one. Any non-null
            // transacao is recorded as approved.
            _transaction = transacao == null ? new PaymentTransaction() : new PaymentTransaction
            {
                Approved = true, TefUniqueSequentialNumber = transacao.NsuHost, Administrator = transacao.Administradora ?? "", PaymentOption = transacao.TipoPagamento,
                Date = taxDateTime, InformedValue = transacao.ValorInformado, BillOfSaleClientCopy = transacao.TextoViaCliente, BillOfSaleStoreCopy = transacao.TextoViaLoja
            };
            return Result(retorno);
        }

        public PaymentTransaction GetCurrentTransaction() => _transaction;

        /// <summary>
        /// A cancel sends 0 and a confirmation sends 1, with the same order code and date used to
        /// start the payment.
        /// </summary>
        public Task<PaymentResult> ConfirmPayment(bool isCancel, string operationOrderCode, DateTime taxDateTime)
            => Result(_tef.FinalizaTransacaoTef((short)(isCancel ? 0 : 1), long.Parse(operationOrderCode), taxDateTime));

        public Task<PaymentResult> ManagementMenuTransactions(string operationOrderCode) => throw new NotSupportedException();
        public Task<PaymentResult> ManagementMenuCardTransactions(string operationOrderCode, decimal amountValue) => throw new NotSupportedException();
        public Task<PaymentResult> RequestPreviousField() => throw new NotSupportedException();
        /// <summary>
        /// The field exists only to supply the ref argument that RetornaMenu requires.
        /// </summary>
        public Task<PaymentResult> RequestPreviousMenu() => Result(_tef.RetornaMenu(ref _none));
        public Task ReversePayment() => Result(_tef.CancelaTransacao());
        public Task<bool> SendAnswerToQuestion(string answer) => Task.FromResult(false);
        public Task<List<Draberix.Solus.Pdv.Application.ViewModels.Models.ComPortInfoModel>> GetComPorts() => Task.FromResult(new List<Draberix.Solus.Pdv.Application.ViewModels.Models.ComPortInfoModel>());
        public Task<bool> CheckProcessRunning(List<Draberix.Solus.Pdv.Application.ViewModels.Models.ProcessInfoModel> processToCheckList, string prefix = null) => Task.FromResult(false);
        public string GetCurrentIpAddress() => "127.0.0.1";

        private TransacaoTEF _none;
    }

    /// <summary>The head's scale: an idle scale with nothing on the plate.</summary>
    public class HostScale : IBalanceChooser, IBalanceDevice
    {
        public IBalanceDevice ChooseBalance(BalanceType balanceType) => this;
        /// <summary>
        /// Always succeeds with code 1 and zero weight, whatever scale model is passed.
        /// </summary>
        public Task<BalanceResult> ReadWeight(BalanceModel balance) => Task.FromResult(new BalanceResult { Code = 1, Message = "0,000 kg", WeightValue = 0 });
    }

    /// <summary>What Xamarin.Forms asks of the platform: an Android head with no UI loop (actions run at once).</summary>
    public class HostPlatformServices : IPlatformServices
    {
        public bool IsInvokeRequired => false;
        public string RuntimePlatform => Device.Android;
        public OSAppTheme RequestedTheme => OSAppTheme.Light;
        /// <summary>
        /// Actions run synchronously on the caller's thread, so UI updates happen before the
        /// navigating call returns.
        /// </summary>
        public void BeginInvokeOnMainThread(Action action) => action();
        public Ticker CreateTicker() => null;
        public Assembly[] GetAssemblies() => AppDomain.CurrentDomain.GetAssemblies();
        /// <summary>
        /// The hash is string.GetHashCode as eight hex digits, for example 255 gives "000000ff". On
        /// .NET Core this value differs between processes, so it does not persist across runs.
        /// </summary>
        public string GetHash(string input) => input.GetHashCode().ToString("x8");
        /// <summary>
        /// Returns the same value as GetHash.
        /// </summary>
        public string GetMD5Hash(string input) => GetHash(input);
        public Color GetNamedColor(string name) => Color.Default;
        public double GetNamedSize(NamedSize size, Type targetElementType, bool useOldSizes) => 14;
        public SizeRequest GetNativeSize(VisualElement view, double widthConstraint, double heightConstraint) => new SizeRequest();
        public Task<Stream> GetStreamAsync(Uri uri, CancellationToken cancellationToken) => Task.FromResult<Stream>(new MemoryStream());
        public IIsolatedStorageFile GetUserStoreForApplication() => null;
        public void OpenUriAction(Uri uri) { }
        public void QuitApplication() { }

        private readonly List<Timer> _timers = new List<Timer>();
        private bool _stopped;

        public void StartTimer(TimeSpan interval, Func<bool> callback)
        {
            Timer timer = null;
            // The timer variable is assigned before the first tick, because the first tick comes
            // only after one interval. A timer disposes itself when the callback returns false or
            // after StopTimers has run. Ticks run on thread-pool threads.
            timer = new Timer(_ => { if (_stopped || !callback()) timer.Dispose(); }, null, interval, interval);
            lock (_timers)
                _timers.Add(timer);
        }

        /// <summary>The head is closing: the app's timers stop.</summary>
        public void StopTimers()
        {
            // The flag stops timers whose tick is already running; disposing the whole list,
            // including timers that are already disposed, stops the rest.
            _stopped = true;
            lock (_timers)
                _timers.ForEach(n => n.Dispose());
        }
    }
}
