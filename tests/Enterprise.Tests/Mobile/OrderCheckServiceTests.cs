using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Threading.Tasks;
using Draberix.Solus.Pdv.Application.ViewModels;
using Draberix.Solus.Pdv.Application.ViewModels.Models;
using Newtonsoft.Json.Linq;
using Xunit;
using OrderCheckRegisterModel = Draberix.OrderCheck.Application.Model.OrderCheckRegisterModel;

namespace Enterprise.Tests.Mobile
{
    /// <summary>
    /// The order-check service (118) started as the README starts it, its own process on 127.0.0.1:5005, and a mobile
    /// POS of a store with two POS using it remotely; the store's ERP (/PosService stand-in) is on 127.0.0.1:5006, where
    /// the service's App.config points.
    /// </summary>
    [Collection("Mobile")]
    public class OrderCheckServiceTests
    {
        private static readonly Guid CompanyId = Guid.Parse("11111111-1111-1111-1111-111111111111");

        [Fact]
        public async Task OrderCheckFromTheCart_IsOpenedFilledCountedAndClosed_ThroughTheRunningService()
        {
            using (var host = Store())
            using (new RunningService())
            {
                var cart = await OperatorLogin(host);
                Assert.False(cart.OperationState.IsLocalOrderCheckService);
                await cart.InitializeTask.TaskCompleted;
                Assert.Null(cart.InitializeTask.InnerException);
                await cart.GoToCashierOpenOrCloseCommand.ExecuteAsync();
                cart.TypedValue = "100";
                await cart.ConfirmOperationCommand.ExecuteAsync();

                // The cart loads the store's order checks in the background; once it is done the waiter opens check 5 from
                // the map, adds a coffee and a cheese bread and confirms: the map shows again.
                host.Until(() => cart.CurrentOrderChecks.Count > 0 && !cart.IsLoading, "order checks loaded");
                await cart.GoToOrderCheckMapCommand.ExecuteAsync();
                await Tap(host, cart, 5, null);
                foreach (var barcode in new[] { "7891000100103", "7891000100202" })
                {
                    host.Until(() =>
                    {
                        cart.BarcodeFilterProduct = null;
                        cart.BarcodeFilterProduct = barcode;
                        Thread.Sleep(500);
                        return cart.CurrentItems?.Count == 1;
                    }, barcode + " found", 60);
                    await cart.SelectItemCommand.ExecuteAsync(cart.CurrentItems.Single());
                }
                var shown = cart.CurrentOrderChecksMap;
                await cart.ConfirmOrderCheckCommand.ExecuteAsync(false);

                // Three at the table: the check is opened again, the head count typed and the check confirmed.
                await Tap(host, cart, 5, shown);
                cart.AddHeadToOrderCheckCommand.Execute();
                cart.TypedValue = "3";
                await cart.ConfirmOperationCommand.ExecuteAsync();
                shown = cart.CurrentOrderChecksMap;
                await cart.ConfirmOrderCheckCommand.ExecuteAsync(false);

                // Closing sends the payment list; the items go to the cart and are paid in cash.
                await Tap(host, cart, 5, shown);
                await cart.CloseOrderCheckCommand.ExecuteAsync(false);
                host.Until(() => cart.CartItems?.Count == 2, "check's items in the cart");
                await cart.GoToPaymentCommand.ExecuteAsync();
                await cart.AddPaymentCommand.ExecuteAsync(cart.PaymentGroups.First(n => n.Name == "Dinheiro"));
                cart.PaymentTypedValue = "10.5";
                cart.TypedValue = "10.5";
                await cart.ConfirmOperationCommand.ExecuteAsync();

                host.Until(() => host.Server.Posted("PosService/Sale").Count() == 2, "sale posted");
                Assert.Equal(10.5, (double)JObject.Parse(host.Server.Posted("PosService/Sale").Last().Body)["TotalValue"]);

                // The service sent each step of check 5 to the ERP: in payment after the list, then closed with its items and head count.
                host.Until(() => host.Server.Posted("OrderCheckHistory").Any(n => (string)JObject.Parse(n.Body)["Status"] == "Closed"), "closed check sent to the ERP", 60);
                var sent = host.Server.Posted("OrderCheckHistory").Select(n => JObject.Parse(n.Body)).ToList();
                Assert.Contains(sent, n => (string)n["Status"] == "InPayment");
                var closed = sent.Last();
                Assert.Equal(5, (int)closed["OrderCheckCode"]);
                Assert.Equal(3, (int)closed["HeadCount"]);
                Assert.Equal(2, closed["Items"].Count());
            }
        }

        [Fact]
        public async Task ACheckCodeThatDoesNotExist_IsRefusedByTheRunningService()
        {
            using (new NanoHost(5006))
            using (new RunningService())
            {
                // The POS blocks check 99 on the remote service, as the cart's block does; the service holds no such check.
                var orderChecks = MvvmCross.Mvx.IoCProvider.Resolve<Draberix.Solus.Pdv.Application.Services.IOrderCheckService>();
                var block = orderChecks.FillOrderCheckStatusRequest(99, Draberix.Solus.Pdv.Application.ViewModels.Models.OrderCheckModels.Status.Busy, true, false);

                Assert.False(await orderChecks.SaveOrderCheckStatus(block, "http://127.0.0.1:5005", false));
            }
        }

        /// <summary>Taps the check on the map once the map has been loaded again (a confirm reloads it in the background).</summary>
        private static async Task Tap(NanoHost host, CartViewModel cart, int code, object shownBefore)
        {
            host.Until(() =>
            {
                try
                {
                    return cart.CurrentOrderChecksMap != shownBefore && cart.CurrentOrderChecksMap.Any(n => n.OrderCheckCode == code);
                }
                catch (InvalidOperationException)
                {
                    return false;
                }
            }, "check " + code + " on the map");
            await cart.SelectOrderCheckCommand.ExecuteAsync(cart.CurrentOrderChecksMap.First(n => n.OrderCheckCode == code));
            Assert.True(cart.OrderCheckIsVisible);
        }

        /// <summary>The ERP's data for a store with two POS (this one and another), order checks 1 to 10, two products.</summary>
        private static NanoHost Store()
        {
            var encryption = new Draberix.Solus.Pdv.Core.Validators.EncryptionValidator();
            var host = new NanoHost(5006);
            host.Server.AddUser("admin@loja.example", "Senha123");
            // The order-check service signs in to the ERP as its system user.
            host.Server.AddUser("system@ordercheck.example", "<password>");
            var company = new CompanyModel
            {
                Id = CompanyId, SimplifiedId = 7, Name = "Loja Centro", TradingName = "Loja Centro", DocumentNumber = "11222333000181", IsActive = true,
                TaxRegimeName = "SIMPLES NACIONAL", StateRegistration = "111.111.111.111",
                Parameterization = new ParameterizationModel { IsOrderCheckEnabled = true, OrderCheckApiUrl = "http://127.0.0.1" },
                MainAddress = new Draberix.OrderCheck.Application.Model.CompanyAddressesModel { AddressLine1 = "Rua A", AddressNumber = "10", CityName = "Cidade", StateAcronym = "SP", ZipCode = "01000-000" },
                OrderCenterConfig = new PosCompanyOrderCenterConfig()
            };
            host.Server.Set("PosService/Company", new[] { new CompanyModelView { Id = CompanyId, SimplifiedId = 7, Name = "Loja Centro", TradingName = "Loja Centro", IsActive = true } });
            host.Server.Set("PosService/Company/" + CompanyId, company);
            var printerId = Guid.NewGuid();
            host.Server.Set("PosService/PointOfSale/7/Available", new[] { new PosModel { Id = Guid.NewGuid(), Code = "3", Name = "Caixa 3", IsPaymentModeConfigured = false, IsPrinterInstalled = true, PrinterId = printerId, IsSatDeviceInstalled = false, IsNfceInstalled = false, IsDraberixServiceInstalled = false } });
            host.Server.Set("PosService/Printer/7", new[] { new PrinterModel { Id = printerId, Name = "Interna", PrinterTypeName = "Android Bluetooth", WindowsPrinterName = "InnerPrinter" } });
            host.Server.Set("PosService/PointOfSale/7/Binded", new[] { new PosModel { Id = Guid.NewGuid(), Code = "4", Name = "Caixa 4" } });
            host.Server.Set("PosService/Collaborator/7", new[]
            {
                new CollaboratorModel { Id = Guid.NewGuid(), Name = "Maria", OperatorLogin = "maria", CanSell = true, CanOpenCash = true, CanCloseCash = true,
                    OperatorPassword = Convert.ToBase64String(encryption.Compress(encryption.GenerateHash("4321"))) }
            });
            var cashGroup = Guid.NewGuid();
            host.Server.Set("PosService/PaymentFormGroup/7", new[] { new PaymentFormGroupModel { Id = cashGroup, Name = "Dinheiro", AllowTef = false } });
            host.Server.Set("PosService/paymentForm/7", new[] { new PaymentFormModel { Id = Guid.NewGuid(), Name = "Dinheiro", PaymentTypeName = "Dinheiro", Groups = new[] { new PaymentFormGroupItem { Id = Guid.NewGuid(), PaymentFormGroupId = cashGroup, PaymentFormGroupName = "Dinheiro" } } } });
            host.Server.Set("PosService/Products/7", new[]
            {
                new ProductModel { Id = Guid.NewGuid(), Name = "Cafe", ShortName = "Cafe", ProductUnitAcronym = "UN", ProductTypeName = "Produto", MainBarcode = "7891000100103", ProductUnitName = "UNIDADE", MainPrice = new ProductPriceModel { Sell = 4.5 }, MainFiscalRule = new ProductFiscalRuleModel() },
                new ProductModel { Id = Guid.NewGuid(), Name = "Pao de queijo", ShortName = "Pao de queijo", ProductUnitAcronym = "UN", ProductTypeName = "Produto", MainBarcode = "7891000100202", ProductUnitName = "UNIDADE", MainPrice = new ProductPriceModel { Sell = 6 }, MainFiscalRule = new ProductFiscalRuleModel() }
            });
            host.Server.Set("PosService/MovementType/7", new[] { "100", "101", "102", "103", "104", "200", "204", "211" }
                .Select(code => new MovementTypeModel { Id = Guid.NewGuid(), Code = code, Name = "Movimento " + code }).ToArray());
            host.Server.Set("OrderCheckConfig", new[] { new OrderCheckRegisterModel { CompanyId = 7, StartNumber = 1, EndNumber = 10, IsGroupCheck = false, IsActive = true } });
            return host;
        }

        /// <summary>Administrator login (the POS is bound), then the operator's login: the cart opens.</summary>
        private static async Task<CartViewModel> OperatorLogin(NanoHost host)
        {
            await host.Start();
            var login = host.WaitFor<AdministratorLoginViewModel>();
            login.Email = "admin@loja.example";
            login.Password = "Senha123";
            // The store's one company and its one free POS are taken at once.
            await login.DoLoginCommand.ExecuteAsync();
            var operatorLogin = host.WaitFor<OperatorLoginViewModel>();
            operatorLogin.Username = "maria";
            operatorLogin.Password = "4321";
            await operatorLogin.DoLoginCommand.ExecuteAsync();
            if (operatorLogin.WarningAlert)
                await operatorLogin.ConfirmWarningCommand.ExecuteAsync();
            return host.WaitFor<CartViewModel>();
        }

        /// <summary>The service's program started as the README says (mono-service, its own folder), with a data folder of its own.</summary>
        private sealed class RunningService : IDisposable
        {
            private readonly Process _process;
            private readonly string _data = Path.Combine(Path.GetTempPath(), "ordercheck-" + Guid.NewGuid().ToString("N"));

            public RunningService([CallerFilePath] string src = "")
            {
                var bin = Path.GetFullPath(Path.Combine(Path.GetDirectoryName(src), "../../../118_DraberixOrderCheckInfrastructure/bin/Debug"));
                var start = new ProcessStartInfo("mono-service", "--debug -l:" + _data + ".lock -d:" + bin + " Draberix.OrderCheck.Infrastructure.exe") { UseShellExecute = false };
                start.EnvironmentVariables["XDG_DATA_HOME"] = _data;
                _process = Process.Start(start);
                using (var http = new HttpClient())
                {
                    var until = DateTime.Now.AddSeconds(60);
                    while (true)
                    {
                        try
                        {
                            http.GetAsync("http://127.0.0.1:5005/api/OrderCheck/GetOrderCheckMovement?orderCheckCode=1").Wait();
                            break;
                        }
                        catch (AggregateException) when (DateTime.Now < until && !_process.HasExited)
                        {
                            Thread.Sleep(500);
                        }
                    }
                }
                Assert.False(_process.HasExited);
            }

            public void Dispose()
            {
                _process.Kill();
                _process.WaitForExit();
                File.Delete(_data + ".lock");
                if (Directory.Exists(_data))
                    Directory.Delete(_data, true);
            }
        }
    }
}
