using System;
using System.Linq;
using System.Threading.Tasks;
using Autofac;
using Draberix.Installer.Infrastructure;
using Draberix.Installer.Infrastructure.RequestModels;
using Draberix.Installer.Infrastructure.Services;
using Draberix.OrderCheck.Application;
using Draberix.OrderCheck.Application.Contracts;
using Draberix.OrderCheck.Application.Model;
using Draberix.OrderCheck.Application.Services;
using Draberix.OrderCheck.Core.Helper;
using Draberix.OrderCheck.Infrastructure;
using Draberix.OrderCheck.Infrastructure.Services;
using InstallerPortal;
using PosService;
using Xunit;

namespace Enterprise.Tests.Midia
{
    /// <summary>
    /// The installer (111's windows followed through the code): the administrator signs in, the
    /// companies of the account are listed, the chosen one is bound (registry and portal), and an
    /// earlier installation is warned of. The portal is the loopback stand-in.
    /// </summary>
    public class InstallerTests : IDisposable
    {
        private static readonly string[] ValueNames = { "BindedId", "EncodedCompanyId", "IsTestVersion" };
        private readonly object[] _savedValues = ValueNames.Select(RegistryService.GetValue).ToArray();
        private readonly string _savedApiUrl = InstallerConfigService.ApiUrl;
        private readonly InstallerPortalServer _portal = new InstallerPortalServer();

        public InstallerTests()
        {
            InstallerConfigService.ApiUrl = _portal.Address;
        }

        public void Dispose()
        {
            InstallerConfigService.ApiUrl = _savedApiUrl;
            _portal.Dispose();
            using (var machine = Microsoft.Win32.RegistryKey.OpenBaseKey(Microsoft.Win32.RegistryHive.LocalMachine, Environment.Is64BitOperatingSystem ? Microsoft.Win32.RegistryView.Registry64 : Microsoft.Win32.RegistryView.Registry32))
            using (var key = machine.CreateSubKey(@"SOFTWARE\DRABERIX\Installer"))
                for (var i = 0; i < ValueNames.Length; i++)
                    if (_savedValues[i] == null) key.DeleteValue(ValueNames[i], false); else key.SetValue(ValueNames[i], _savedValues[i]);
        }

        /// <summary>ChooseCompanyWindow.CheckInstallerBind once the user goes on: the bind request it sends.</summary>
        private static SetInstallerBindRequest Request(int companyId, string bindedBy = "admin@loja.test") => new SetInstallerBindRequest
        {
            CompanyId = companyId, EncodedCompanyId = new Utility().EncodeText(companyId.ToString()), BindedBy = bindedBy,
            BindedId = Guid.NewGuid(), IsTestVersion = true, MachineName = Environment.MachineName, MachineInfo = "OS: " + Environment.OSVersion
        };

        private class LoopbackOnly : IConnectivityService
        {
            public Task<bool> IsConnected() => Task.FromResult(true);
        }

        /// <summary>AdministratorLoginWindow: a wrong password is refused; the right one lists the account's companies.</summary>
        [Fact]
        public async Task AdministratorSignsInAndSeesTheCompanies()
        {
            var savedAuth = LoginService.AuthAddress;
            var savedApi = ApiService.ApiBaseAddress;
            using (var server = new PosServiceServer())
            {
                try
                {
                    server.AddUser("admin@loja.test", "segredo");
                    server.Set("PosService/Company", new[] { new CompanyModel { SimplifiedId = 42, Name = "Silva Ltda" }, new CompanyModel { SimplifiedId = 43, Name = "Souza ME" } });
                    LoginService.AuthAddress = server.Address;
                    ApiService.ApiBaseAddress = server.Address + "/api";
                    // As App.OnStartup builds it; only the connectivity probe (an outside name) is loopback.
                    var builder = new ContainerBuilder();
                    builder.RegisterModule(new InfrastructureModule());
                    builder.RegisterModule(new ApplicationModule());
                    builder.RegisterInstance<IConnectivityService>(new LoopbackOnly());
                    using (var scope = builder.Build().BeginLifetimeScope())
                    {
                        var login = scope.Resolve<ILoginService>();
                        Assert.False(await login.DoLogin("admin@loja.test", "errada"));
                        Assert.True(await login.DoLogin("admin@loja.test", "segredo"));

                        var companies = await scope.Resolve<IOrderCheckServiceApplication>().GetCompanies();

                        Assert.Equal(new[] { "Silva Ltda", "Souza ME" }, companies.Select(n => n.Name));
                        Assert.IsType<Utility>(scope.Resolve<IUtility>());
                    }
                }
                finally
                {
                    LoginService.AuthAddress = savedAuth;
                    ApiService.ApiBaseAddress = savedApi;
                }
            }
        }

        /// <summary>A company never bound raises no warning; binding keeps the values in the registry and the portal validates them.</summary>
        [Fact]
        public void BindsTheInstallerToTheChosenCompany()
        {
            var request = Request(42);
            Assert.False(InstallerConfigService.GetInstallerBindStatusByCompanyId(42));

            Assert.True(InstallerConfigService.BindInstaller(request));

            Assert.Equal(request.BindedId, InstallerConfigService.GetRegisteredBindedId());
            Assert.Equal(42, UtilityService.DecodeText(InstallerConfigService.GetRegisteredEncodedCompanyId()).ToInt());
            Assert.True(InstallerConfigService.ValidateInstallerBindedIdByCompanyId(42, request.BindedId));
            Assert.Equal("admin@loja.test", (string)_portal.Bindings[42]["BindedBy"]);
        }

        /// <summary>An earlier installation is reported (the window warns); binding again takes the earlier one's binding back.</summary>
        [Fact]
        public void WarnsOfAnEarlierInstallationAndRebindingRevokesIt()
        {
            var earlier = Request(42);
            InstallerConfigService.BindInstaller(earlier);

            Assert.True(InstallerConfigService.GetInstallerBindStatusByCompanyId(42));
            var now = Request(42);
            InstallerConfigService.BindInstaller(now);

            Assert.False(InstallerConfigService.ValidateInstallerBindedIdByCompanyId(42, earlier.BindedId));
            Assert.True(InstallerConfigService.ValidateInstallerBindedIdByCompanyId(42, now.BindedId));
        }

        /// <summary>110's Program.Main reports the service version for the registry's binding; once another PC is bound it is refused.</summary>
        [Fact]
        public void ServiceProgramReportsItsVersionOnlyWhileItsBindingIsInForce()
        {
            var main = typeof(InstallerConfigService).Assembly.EntryPoint;
            InstallerConfigService.BindInstaller(Request(42));

            main.Invoke(null, new object[] { new string[0] });
            Assert.Equal("3.1.0.0", _portal.Versions["42/KDS"]);

            _portal.Versions.Clear();
            Assert.True(InstallerConfigService.SetInstallerBind(Request(42)));
            main.Invoke(null, new object[] { new string[0] });
            Assert.Empty(_portal.Versions);
        }

        /// <summary>A bind the portal refuses (no administrator named) fails with the window's error text.</summary>
        [Fact]
        public void RefusedBindFails()
        {
            var error = Assert.Throws<Exception>(() => InstallerConfigService.BindInstaller(Request(42, bindedBy: null)));
            Assert.StartsWith("Houve um erro ao salvar", error.Message);
        }
    }
}
