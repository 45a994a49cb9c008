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
using Draberix.Balance.Application.Services;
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
        public NanoHost()
        {
            Server = new PosServiceServer();
            Device.PlatformServices = Platform;
            MvxIoCProvider.ClearAllSingletons();
            LoginService.AuthAddress = Server.Address;
            MobileSetup.RegisterServices(Mvx.IoCProvider, Server.Address + "/api");
            Mvx.IoCProvider.RegisterSingleton<IPrinterChooser>(Printer);
            Mvx.IoCProvider.RegisterSingleton<IBalanceChooser>(new HostScale());

            // The in-app order-check menu service runs on the OrderCheck service's libraries (117/118),
            // registered as their modules do (classes under the interfaces they implement).
            var orderCheckLibraries = new Lazy<IContainer>(() =>
            {
                var orderCheck = new ContainerBuilder();
                orderCheck.RegisterAssemblyTypes(typeof(Draberix.OrderCheck.Application.ApplicationModule).Assembly, typeof(Draberix.OrderCheck.Infrastructure.InfrastructureModule).Assembly,
                        typeof(Draberix.Solus.Pdv.Core.Validators.EncryptionValidator).Assembly)
                    .Where(n => n.IsClass && !n.IsAbstract && !n.IsGenericTypeDefinition && !typeof(Autofac.Module).IsAssignableFrom(n))
                    .AsImplementedInterfaces();
                orderCheck.RegisterGeneric(typeof(Draberix.OrderCheck.Infrastructure.Services.QueryRepositoryService<>)).As(typeof(Draberix.OrderCheck.Core.Infrastructure.IQueryRepository<>));
                orderCheck.RegisterGeneric(typeof(Draberix.OrderCheck.Infrastructure.Services.DataRepositoryService<>)).As(typeof(Draberix.OrderCheck.Core.Infrastructure.IPersistRepository<>));
                return orderCheck.Build();
            });
            Mvx.IoCProvider.RegisterSingleton(() => orderCheckLibraries.Value.Resolve<Draberix.OrderCheck.Application.Services.IMenuService>());
            Mvx.IoCProvider.RegisterSingleton(() => orderCheckLibraries.Value.Resolve<Draberix.OrderCheck.Application.Contracts.IOrderCheckServiceApplication>());

            App = new PdvApp();
            App.Initialize();
            BlobCache.UserAccount.InvalidateAll().Wait();
            Navigation = Mvx.IoCProvider.Resolve<IMvxNavigationService>();
        }

        public PosServiceServer Server { get; }
        public HostPlatformServices Platform { get; } = new HostPlatformServices();
        public PdvApp App { get; }
        public IMvxNavigationService Navigation { get; }
        public HostPrinterChooser Printer { get; } = new HostPrinterChooser();

        public Task Start()
        {
            BlobCache.UserAccount.InvalidateAll().Wait();
            return ((MvxNavigationService)Navigation).Navigate(App.StartViewModelType);
        }

        /// <summary>Waits until the shown view model is of the given type.</summary>
        public T WaitFor<T>(int seconds = 20) where T : class, IMvxViewModel
        {
            var until = DateTime.Now.AddSeconds(seconds);
            while (DateTime.Now < until)
            {
                if (Navigation.CurrentViewModel is T vm)
                    return vm;
                Thread.Sleep(50);
            }
            throw new TimeoutException("Still on " + Navigation.CurrentViewModel?.GetType().Name + ", waiting for " + typeof(T).Name
                + "; last error: " + Mvx.IoCProvider.Resolve<Draberix.Solus.Pdv.Application.Services.ILogService>().SendMessageError
                + "; requests: " + string.Join(", ", Server.Received.Select(n => n.Method + " " + n.Path)));
        }

        public void Until(Func<bool> condition, string what, int seconds = 20)
        {
            var until = DateTime.Now.AddSeconds(seconds);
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
            Platform.StopTimers();
            Server.Dispose();
            Thread.Sleep(4000);
            BlobCache.UserAccount.InvalidateAll().Wait();
        }
    }

    /// <summary>The head's printer choice: every printer type prints on the Bluetooth inner printer, recorded here.</summary>
    public class HostPrinterChooser : IPrinterChooser
    {
        public RecordingBluetoothPrinter Device { get; } = new RecordingBluetoothPrinter();
        public IPrinterDevice ChoosePrinter(PrinterType printerType) => Device;
    }

    public class RecordingBluetoothPrinter : AndroidBluetoothPrinterDevice, IPrinterDevice
    {
        public RecordingBluetoothPrinter() : base(null)
        {
        }

        public List<string> Printed { get; } = new List<string>();

        public new Task<bool> Print(string text, string deviceName = null)
        {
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

    /// <summary>The head's scale: an idle scale with nothing on the plate.</summary>
    public class HostScale : IBalanceChooser, IBalanceDevice
    {
        public IBalanceDevice ChooseBalance(BalanceType balanceType) => this;
        public Task<BalanceResult> ReadWeight(BalanceModel balance) => Task.FromResult(new BalanceResult { Code = 1, Message = "0,000 kg", WeightValue = 0 });
    }

    /// <summary>What Xamarin.Forms asks of the platform: an Android head with no UI loop (actions run at once).</summary>
    public class HostPlatformServices : IPlatformServices
    {
        public bool IsInvokeRequired => false;
        public string RuntimePlatform => Device.Android;
        public OSAppTheme RequestedTheme => OSAppTheme.Light;
        public void BeginInvokeOnMainThread(Action action) => action();
        public Ticker CreateTicker() => null;
        public Assembly[] GetAssemblies() => AppDomain.CurrentDomain.GetAssemblies();
        public string GetHash(string input) => input.GetHashCode().ToString("x8");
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
            timer = new Timer(_ => { if (_stopped || !callback()) timer.Dispose(); }, null, interval, interval);
            lock (_timers)
                _timers.Add(timer);
        }

        /// <summary>The head is closing: the app's timers stop.</summary>
        public void StopTimers()
        {
            _stopped = true;
            lock (_timers)
                _timers.ForEach(n => n.Dispose());
        }
    }
}
