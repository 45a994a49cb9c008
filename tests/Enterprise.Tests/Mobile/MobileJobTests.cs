using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Draberix.Solus.Pdv.Application.ViewModels;
using Draberix.Solus.Pdv.Application.ViewModels.Models;
using Newtonsoft.Json.Linq;
using Xunit;

namespace Enterprise.Tests.Mobile
{
    [CollectionDefinition("Mobile", DisableParallelization = true)]
    public class MobileCollection
    {
    }

    /// <summary>
    /// The jobs of the Pdv Nano app, through its view models as the pages bind them, on the host
    /// example (NanoHost) and the loopback /PosService stand-in.
    /// </summary>
    [Collection("Mobile")]
    public class MobileJobTests
    {
        private static readonly Guid CompanyId = Guid.Parse("11111111-1111-1111-1111-111111111111");
        private static readonly Guid PosId = Guid.Parse("22222222-2222-2222-2222-222222222222");

        /// <summary>The ERP's data for one store with two companies and one POS (with combo, a coffee combo of two steps, a drink and a snack; with tef, a SiTef POS with a card payment form; with sat, a SAT on the fiscal stack's in-memory driver 026; without printer, a POS with no printer installed).</summary>
        private static NanoHost Store(bool tef = false, bool sat = false, bool printer = true, bool category = false, bool combo = false, bool? orderCheck = false)
        {
            var encryption = new Draberix.Solus.Pdv.Core.Validators.EncryptionValidator();
            var host = new NanoHost();
            host.Server.AddUser("admin@loja.example", "Senha123");
            var company = new CompanyModel
            {
                Id = CompanyId, SimplifiedId = 7, Name = "Loja Centro", TradingName = "Loja Centro", DocumentNumber = "11222333000181",
                TaxRegimeName = "SIMPLES NACIONAL", StateRegistration = "111.111.111.111", IsActive = true, Parameterization = new ParameterizationModel { MaximumDiscountPercentage = 20, IsOrderCheckEnabled = orderCheck,
                    PaymentModeConfigs = tef ? new[] { new ParameterizationPaymentModeConfig { PaymentModeName = "SiTef", IpAddress = "127.0.0.1", Identifier = "42" } } : null },
                MainAddress = new Draberix.OrderCheck.Application.Model.CompanyAddressesModel { AddressLine1 = "Rua A", AddressNumber = "10", CityName = "Cidade", StateAcronym = "SP", ZipCode = "01000-000" },
                OrderCenterConfig = new PosCompanyOrderCenterConfig()
            };
            host.Server.Set("PosService/Company", new[]
            {
                new CompanyModelView { Id = CompanyId, SimplifiedId = 7, Name = "Loja Centro", TradingName = "Loja Centro", IsActive = true },
                new CompanyModelView { Id = Guid.NewGuid(), SimplifiedId = 8, Name = "Loja Norte", TradingName = "Loja Norte" }
            });
            host.Server.Set("PosService/Company/" + CompanyId, company);
            var printerId = Guid.NewGuid();
            host.Server.Set("PosService/PointOfSale/7/Available", new[] { new PosModel { Id = PosId, Code = "3", Name = "Caixa 3", IsPaymentModeConfigured = tef, IsPrinterInstalled = printer, PrinterId = printerId,
                PaymentModeName = tef ? "SiTef" : null, PinpadPort = tef ? 1 : null,
                IsSatDeviceInstalled = sat, IsNfceInstalled = false, IsDraberixServiceInstalled = false, SatModelName = sat ? "InMemory" : null, SatDeviceName = sat ? "SAT" : null, SatDeviceSerialNumber = sat ? "900003997" : null,
                SatDeviceActivationCode = sat ? encryption.EncryptString("12345678") : null, SatDeviceSignAc = sat ? "SGR-SAT SISTEMA DE GESTAO E RETAGUARDA DO SAT" : null } });
            host.Server.Set("PosService/Printer/7", new[] { new PrinterModel { Id = printerId, Name = "Interna", PrinterTypeName = "Android Bluetooth", WindowsPrinterName = "InnerPrinter" } });

            host.Server.Set("PosService/Collaborator/7", new[]
            {
                new CollaboratorModel { Id = Guid.NewGuid(), Name = "Maria", OperatorLogin = "maria", CanSell = true, CanOpenCash = true, CanCloseCash = true, CanSupply = true, CanWithdraw = true, CanCancelCoupon = true, CanApplyDiscount = true, CanReleaseDiscount = true, CanCancelOrderCheckItem = true,
                    OperatorPassword = Convert.ToBase64String(encryption.Compress(encryption.GenerateHash("4321"))) },
                new CollaboratorModel { Id = Guid.NewGuid(), Name = "Joao", OperatorLogin = "joao", CanSell = true, CanOpenCash = true, OperatorPassword = Convert.ToBase64String(encryption.Compress(encryption.GenerateHash("1234"))) }
            });
            var cashGroup = Guid.NewGuid();
            var cardGroup = Guid.NewGuid();
            host.Server.Set("PosService/PaymentFormGroup/7", new[] { new PaymentFormGroupModel { Id = cashGroup, Name = "Dinheiro", AllowTef = false }, new PaymentFormGroupModel { Id = cardGroup, Name = "Cartao", AllowTef = true } });
            host.Server.Set("PosService/paymentForm/7", new[]
            {
                new PaymentFormModel { Id = Guid.NewGuid(), Name = "Dinheiro", PaymentTypeName = "Dinheiro", Groups = new[] { new PaymentFormGroupItem { Id = Guid.NewGuid(), PaymentFormGroupId = cashGroup, PaymentFormGroupName = "Dinheiro" } } },
                new PaymentFormModel { Id = Guid.NewGuid(), Name = "Credito", PaymentTypeName = "Cartão de Crédito", Groups = new[] { new PaymentFormGroupItem { Id = Guid.NewGuid(), PaymentFormGroupId = cardGroup, PaymentFormGroupName = "Cartao" } } }
            });
            var snacks = Guid.NewGuid();
            if (category)
                host.Server.Set("PosService/MarketingClassification/7", new[] { new MarketingClassificationModel { Id = snacks, Name = "Lanches", Order = 1, Level = 1, RootId = snacks } });
            var coffeeId = Guid.NewGuid();
            var breadId = Guid.NewGuid();
            var comboId = Guid.NewGuid();
            ProductComboStep Step(string name, int position) => new ProductComboStep { Id = Guid.NewGuid(), Name = name, Position = position, MinQuantity = 1, MaxQuantity = 1, MinValue = 5, CanRepeatSameItem = false,
                Items = new[] { new ProductComboStepItem { Id = Guid.NewGuid(), ProductId = coffeeId, ProductName = "Cafe", ProductShortName = "Cafe", SellPrice = 4.5 }, new ProductComboStepItem { Id = Guid.NewGuid(), ProductId = breadId, ProductName = "Pao de queijo", ProductShortName = "Pao de queijo", SellPrice = 6 } } };
            if (combo)
                host.Server.Set("PosService/ProductCombo/7", new[] { new ProductComboModel { Id = comboId, ProductId = comboId, ProductName = "Combo", Steps = new[] { Step("Bebida", 1), Step("Lanche", 2) } } });
            host.Server.Set("PosService/Products/7", new[]
            {
                new ProductModel { Id = comboId, Name = "Combo", ShortName = "Combo", ProductUnitAcronym = "UN", ProductTypeName = "Combo", MainBarcode = "7891000100301", ProductUnitName = "UNIDADE", MainPrice = new ProductPriceModel { Sell = 10 }, MainFiscalRule = new ProductFiscalRuleModel() },
                new ProductModel { Id = coffeeId, Name = "Cafe", ShortName = "Cafe", ProductUnitAcronym = "UN", ProductTypeName = "Produto", MainBarcode = "7891000100103", Barcodes = new[] { "7891000100103" }, ProductUnitName = "UNIDADE", MarketingClassificationId = category ? snacks : null, MainPrice = new ProductPriceModel { Sell = 4.5 }, NcmCode = "09012100",
                    MainFiscalRule = new ProductFiscalRuleModel { CfopCode = "5102", CstIcmsCode = "102", FiscalScenarioCstOriginCode = "0", CstPisCode = "49", CstCofinsCode = "49" } },
                new ProductModel { Id = breadId, Name = "Pao de queijo", ShortName = "Pão de queijo", ProductUnitAcronym = "UN", ProductTypeName = "Produto", MainBarcode = "7891000100202", MarketingClassificationId = category ? snacks : null, MainPrice = new ProductPriceModel { Sell = 6 }, MainFiscalRule = new ProductFiscalRuleModel() }
            }.Where(n => combo || n.Id != comboId).ToArray());
            host.Server.Set("PosService/MovementType/7", new[] { "100", "101", "102", "103", "104", "200", "204", "211" }
                .Select(code => new MovementTypeModel { Id = Guid.NewGuid(), Code = code, Name = "Movimento " + code }).ToArray());
            return host;
        }

        /// <summary>Administrator login, company choice and POS binding: the operator login screen opens.</summary>
        private static async Task<OperatorLoginViewModel> BindPos(NanoHost host)
        {
            await host.Start();
            var login = host.WaitFor<AdministratorLoginViewModel>();
            login.Email = "admin@loja.example";
            login.Password = "Senha123";
            await login.DoLoginCommand.ExecuteAsync();
            var choose = host.WaitFor<ChooseCompanyViewModel>();
            await choose.ConfirmCompanyCommand.ExecuteAsync(choose.Companies.First(n => n.SimplifiedId == 7));
            return host.WaitFor<OperatorLoginViewModel>();
        }

        /// <summary>Operator login with the operator's password; the warning of a POS without SAT/NFC-e is confirmed.</summary>
        private static async Task<CartViewModel> OperatorLogin(NanoHost host, OperatorLoginViewModel operatorLogin, string user = "maria", string password = "4321")
        {
            operatorLogin.Username = user;
            operatorLogin.Password = password;
            await operatorLogin.DoLoginCommand.ExecuteAsync();
            if (operatorLogin.WarningAlert)
                await operatorLogin.ConfirmWarningCommand.ExecuteAsync();
            return host.WaitFor<CartViewModel>();
        }

        [Fact]
        public async Task AdministratorLogsIn_ChoosesCompany_AndBindsThePos()
        {
            using (var host = Store())
            {
                await host.Start();
                var login = host.WaitFor<AdministratorLoginViewModel>();
                login.Email = "admin@loja.example";
                login.Password = "Senha123";
                await login.DoLoginCommand.ExecuteAsync();

                var choose = host.WaitFor<ChooseCompanyViewModel>();
                Assert.Equal(2, choose.Companies.Count);
                await choose.ConfirmCompanyCommand.ExecuteAsync(choose.Companies.First(n => n.SimplifiedId == 7));
                // The company has one POS: it is bound at once, the cache is loaded and the operator login opens.
                host.WaitFor<OperatorLoginViewModel>();
                host.Until(() => host.Server.Received.Any(n => n.Path == "PosService/Collaborator/7" && n.Device != null), "operators loaded by the bound device");
                var bind = JObject.Parse(host.Server.Posted("PosService/PointOfSale/Bind").Single().Body);
                Assert.Equal(PosId, (Guid)bind["PointOfSaleId"]);
                Assert.False(string.IsNullOrEmpty((string)bind["BindedPosId"]));
            }
        }

        [Fact]
        public async Task OperatorLogsInWithPassword_AndTheCartOpens()
        {
            using (var host = Store())
            {
                var cart = await OperatorLogin(host, await BindPos(host));
                Assert.Equal("maria", cart.OperationState.CurrentCollaborator.OperatorLogin);
            }
        }

        /// <summary>A SAT or NFC-e POS of a Simples Nacional store sells only the products that pass the ICMS check: a CSOSN sent with its origin digit (0102) is checked as 102.</summary>
        [Fact]
        public void SimplesNacionalCsosnWithItsOriginDigit_PassesTheIcmsCheck()
        {
            Assert.Equal(1, new Draberix.Solus.Pdv.Core.Validators.IcmsValidator().IcmsValidation("0102", null, 0, true).Code);
        }

        // Logging out of the cart asks first; "Sim" on the notification saves the state and opens the operator login.
        [Fact]
        public async Task OperatorInTheCart_LogsOut_AndTheOperatorLoginOpens()
        {
            using (var host = Store())
            {
                var cart = await OperatorLogin(host, await BindPos(host));
                await cart.LogOutCommand.ExecuteAsync();
                Assert.True(cart.ApplicationError);
                Assert.Equal("Deseja realmente sair do POS?", cart.TypedMessage);
                await cart.ConfirmNotificationCommand.ExecuteAsync();
                host.WaitFor<OperatorLoginViewModel>();
            }
        }

        [Fact]
        public async Task OperatorOpensTheCashier_AndTheOpeningIsPosted()
        {
            using (var host = Store())
            {
                var cart = await OperatorLogin(host, await BindPos(host));
                await cart.InitializeTask.TaskCompleted;
                if (cart.InitializeTask.InnerException != null) throw new Exception("INIT", cart.InitializeTask.InnerException);
                if (!cart.CashierOpeningIsVisible)
                    await cart.GoToCashierOpenOrCloseCommand.ExecuteAsync();
                Assert.True(cart.CashierOpeningIsVisible);
                cart.TypedValue = "100";
                await cart.ConfirmOperationCommand.ExecuteAsync();

                Assert.Equal(CashierOpeningModel.CashierStatus.Open, cart.OperationState.CurrentCashierOpening.Status);
                host.Until(() => host.Server.Posted("PosService/Sale").Any(), "cashier opening posted");
                var opening = JObject.Parse(host.Server.Posted("PosService/Sale").First().Body);
                Assert.Equal(100, (double)opening["TotalValue"]);
            }
        }

        [Fact]
        public async Task OpenedCashier_IsClosed_AndTheBalancingIsPosted()
        {
            using (var host = Store())
            {
                var cart = await OperatorLogin(host, await BindPos(host));
                await cart.InitializeTask.TaskCompleted;
                if (!cart.CashierOpeningIsVisible)
                    await cart.GoToCashierOpenOrCloseCommand.ExecuteAsync();
                cart.TypedValue = "50";
                await cart.ConfirmOperationCommand.ExecuteAsync();
                Assert.Equal(CashierOpeningModel.CashierStatus.Open, cart.OperationState.CurrentCashierOpening.Status);

                // The operator reports the cash in the till, sees the reported values and confirms them.
                await cart.GoToCashierOpenOrCloseCommand.ExecuteAsync();
                Assert.True(cart.CashierClosureIsVisible);
                cart.TreatmentValuesCommand.Execute();
                await cart.ConfirmTotalPaymentForm.ExecuteAsync();
                Assert.True(cart.ConfirmationReportedValue);
                await cart.ConfirmTotalPaymentForm.ExecuteAsync();

                host.Until(() => host.Server.Posted("PosService/CashierBalancing").Any(), "cashier balancing posted");
                Assert.Equal(CashierOpeningModel.CashierStatus.Close, cart.OperationState.CurrentCashierOpening.Status);
                lock (host.Printer.Device.Printed)
                    Assert.NotEmpty(host.Printer.Device.Printed);
            }
        }

        private static async Task OpenCashier(CartViewModel cart)
        {
            await cart.InitializeTask.TaskCompleted;
            await cart.GoToCashierOpenOrCloseCommand.ExecuteAsync();
            cart.TypedValue = "100";
            await cart.ConfirmOperationCommand.ExecuteAsync();
        }

        /// <summary>The cashier is opened and the product scanned by barcode is sold, paid with the given payment group.</summary>
        private static async Task Sell(NanoHost host, CartViewModel cart, string paymentGroup = "Dinheiro", bool byCategory = false)
        {
            await OpenCashier(cart);

            // By category: the category tile, then the tile of its product (on a SAT POS only the fiscally valid ones are listed).
            if (byCategory)
            {
                host.Until(() => cart.CurrentItems?.Count == 1 && cart.CurrentItems[0].ShortName == "Lanches", "category tile shown", 60);
                await cart.SelectItemCommand.ExecuteAsync(cart.CurrentItems.Single());
                host.Until(() => cart.CurrentItems.Count == 1 && cart.CurrentItems[0].ShortName == "Cafe", "the category's products listed");
            }
            // The catalogue arrives in the background after login; the operator scans again until it is there.
            else host.Until(() =>
            {
                cart.BarcodeFilterProduct = null;
                cart.BarcodeFilterProduct = "7891000100103";
                System.Threading.Thread.Sleep(500);
                return cart.CurrentItems?.Count == 1 && cart.CurrentItems.ElementAtOrDefault(0)?.Type == CartItemModel.CartItemType.Product;
            }, "product found by barcode", 60);
            await cart.SelectItemCommand.ExecuteAsync(cart.CurrentItems.Single());
            host.Until(() => cart.CartItems?.Count == 1, "product in the cart");
            Assert.Equal(4.5, cart.TotalCartValue);

            await cart.GoToPaymentCommand.ExecuteAsync();
            await cart.AddPaymentCommand.ExecuteAsync(cart.PaymentGroups.First(n => n.Name == paymentGroup));
            cart.PaymentTypedValue = "4.5";
            cart.TypedValue = "4.5";
            await cart.ConfirmOperationCommand.ExecuteAsync();

            host.Until(() => host.Server.Posted("PosService/Sale").Count() == 2, "sale posted");
        }

        [Fact]
        public async Task SaleByBarcode_PaidInCash_IsPosted()
        {
            using (var host = Store())
            {
                var cart = await OperatorLogin(host, await BindPos(host));
                await Sell(host, cart);
                var sale = JObject.Parse(host.Server.Posted("PosService/Sale").Last().Body);
                Assert.Equal(4.5, (double)sale["TotalValue"]);
                // The receipt is printed on the POS printer.
                host.Until(() => { lock (host.Printer.Device.Printed) return host.Printer.Device.Printed.Any(n => n.Contains("4,50") || n.Contains("4.50")); }, "receipt printed");
            }
        }

        [Fact]
        public async Task SaleOnASatPos_PaidInCash_CompletesItsCfeThroughTheSat_AndIsPostedWithItsKey()
        {
            // The fiscal stack writes the CF-e under LocalApplicationData and the current directory.
            var dataHome = Environment.GetEnvironmentVariable("XDG_DATA_HOME");
            var directory = System.IO.Directory.GetCurrentDirectory();
            var tempHome = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "mobile-sat-" + Guid.NewGuid().ToString("N"));
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", tempHome);
            try
            {
                using (var host = Store(sat: true, category: true))
                {
                    var cart = await OperatorLogin(host, await BindPos(host));
                    await Sell(host, cart, byCategory: true);
                    var sale = JObject.Parse(host.Server.Posted("PosService/Sale").Last().Body);
                    var key = (string)sale["AccessKey"];
                    Assert.Equal(44, key.Length);
                    Assert.Equal(59, (int)sale["SaleFiscalType"]);
                    Assert.Equal((int)sale["OperationOrderCode"], int.Parse((string)sale["Coupon"]["CfeNumber"]));
                    Assert.Contains("<vCFe>4.50</vCFe>", (string)sale["FiscalCouponXml"]);
                    // The CF-e-SAT extract is printed with its key.
                    host.Until(() => { lock (host.Printer.Device.Printed) return host.Printer.Device.Printed.Any(n => n.Contains("Extrato No." + sale["OperationOrderCode"]) && n.Contains(key.Substring(0, 4) + " " + key.Substring(4, 4))); }, "extract printed");
                    // Its lines are printed once (the SAT number, and the key's two lines).
                    lock (host.Printer.Device.Printed)
                        Assert.Equal(2, host.Printer.Device.Printed.First(n => n.Contains("Extrato No." + sale["OperationOrderCode"])).Split(new[] { "Sat No.", key.Substring(0, 4) + " " + key.Substring(4, 4) }, StringSplitOptions.None).Length - 1);
                    // After the QR code come its hint and the footer (a sale without order password or name).
                    host.Until(() => { lock (host.Printer.Device.Printed) return host.Printer.Device.Printed.Any(n => n.Contains("Consulte o QR Code pelo") && n.Contains("Operador: ")); }, "QR hint and footer printed");
                }
            }
            finally
            {
                Environment.SetEnvironmentVariable("XDG_DATA_HOME", dataHome);
                System.IO.Directory.SetCurrentDirectory(directory);
                if (System.IO.Directory.Exists(tempHome))
                    System.IO.Directory.Delete(tempHome, true);
            }
        }

        [Fact]
        public async Task SaleByBarcode_PaidByCardThroughSiTef_IsConfirmedAndPosted()
        {
            using (var host = Store(tef: true))
            {
                var cart = await OperatorLogin(host, await BindPos(host));
                await Sell(host, cart, "Cartao");
                var payment = JObject.Parse(host.Server.Posted("PosService/Sale").Last().Body)["PaymentForms"].Single();
                Assert.Equal(4.5, (double)payment["Value"]);
                Assert.False(string.IsNullOrEmpty((string)payment["CdNsu"]));
                Assert.Equal("VISA", (string)payment["AdministratorTefName"]);
                // The card transaction was confirmed to the SiTef host once the sale was complete (TransactionDone).
                Assert.Equal(0, (int)payment["TefTransaction"]["TransactionStatus"]);
            }
        }

        [Fact]
        public async Task CartFilledBySearch_WithQuantityRemovalDiscountAndCpf_IsPosted()
        {
            // The POS has no printer: the app prints through 125's None printer, and nothing reaches the device.
            using (var host = Store(printer: false))
            {
                var cart = await OperatorLogin(host, await BindPos(host));
                await OpenCashier(cart);
                // Both products are found by name (the catalogue arrives in the background after login) and added.
                foreach (var name in new[] { "cafe", "pao de" })
                {
                    host.Until(() =>
                    {
                        cart.ProductNameToFilter = name;
                        cart.FilterProductNameCommand.ExecuteAsync().Wait();
                        System.Threading.Thread.Sleep(500);
                        return cart.CurrentItems?.Count == 1 && (cart.CurrentItems.ElementAtOrDefault(0)?.Reference as ProductModel)?.Name.StartsWith(name, StringComparison.OrdinalIgnoreCase) == true;
                    }, name + " found by name", 60);
                    await cart.SelectItemCommand.ExecuteAsync(cart.CurrentItems.Single());
                }
                host.Until(() => cart.CartItems.Count == 2, "two items in the cart");
                var coffee = cart.CartItems.Single(n => n.ProductName == "Cafe");
                var cheeseBread = cart.CartItems.Single(n => n.ProductName != "Cafe");

                // One more coffee through the item's quantity keys; the cheese bread is cancelled and the operator confirms.
                await cart.SelectItemToCart.ExecuteAsync(coffee);
                cart.AddQuantityFromCartCommand.Execute();
                await cart.ConfirmAddOrRemoveItemCommand.ExecuteAsync();
                await cart.RemoveFromCartCommand.ExecuteAsync(cheeseBread);
                host.Until(() => cart.ApplicationError, "cancel question shown");
                Assert.Equal("Confirma o cancelamento do item ?", cart.QuestionMessage);
                await cart.ConfirmNotificationCommand.ExecuteAsync();
                host.Until(() => cart.CartItems.Count == 1 && Math.Abs(cart.TotalCartValue - 9) < 0.001, "cheese bread removed, total 9.00");
                Assert.Equal(2, coffee.Quantity);

                // The buyer's CPF on the coupon, typed digit by digit.
                cart.AddConsumerCommand.Execute();
                foreach (var digit in "52998224725")
                    cart.AddNumberConsumerCommand.Execute(digit - '0');
                await cart.ConfirmOperationConsumerCommand.ExecuteAsync();
                Assert.Equal("529.982.247-25", cart.OperationState.CurrentConsumer.CpfCnpj);

                // A discount of 1.00 on the sale, then 8.00 paid in cash.
                await cart.GoToPaymentCommand.ExecuteAsync();
                cart.AddDiscountCommand.Execute();
                cart.PercentageDiscount = false;
                cart.PaymentTypedValue = "1";
                await cart.ConfirmOperationCommand.ExecuteAsync();
                await cart.AddPaymentCommand.ExecuteAsync(cart.PaymentGroups.First(n => n.Name == "Dinheiro"));
                cart.PaymentTypedValue = "8";
                cart.TypedValue = "8";
                await cart.ConfirmOperationCommand.ExecuteAsync();

                host.Until(() => host.Server.Posted("PosService/Sale").Count() == 2, "sale posted");
                var sale = JObject.Parse(host.Server.Posted("PosService/Sale").Last().Body);
                Assert.Equal(8, (double)sale["TotalValue"]);
                Assert.Equal(1, (double)sale["DiscountValue"]);
                Assert.Equal("529.982.247-25", (string)sale["CpfCnpj"]);
                Assert.Equal(2, (double)sale["Items"].Single()["Quantity"]);
                lock (host.Printer.Device.Printed)
                    Assert.Empty(host.Printer.Device.Printed);
            }
        }

        [Fact]
        public async Task CashSaleSupplyAndWithdrawal_ArePrintedAndEachPostedOnce()
        {
            using (var host = Store())
            {
                var cart = await OperatorLogin(host, await BindPos(host));
                await Sell(host, cart);

                await cart.GoToSupplierCommand.ExecuteAsync();
                Assert.True(cart.SupplyIsVisible);
                cart.TypedValue = "30";
                await cart.ConfirmOperationCommand.ExecuteAsync();

                await cart.GoToWithdrawalCommand.ExecuteAsync();
                Assert.True(cart.WithdrawalIsVisible);
                cart.TypedValue = "20";
                await cart.ConfirmOperationCommand.ExecuteAsync();
                Assert.True(cart.ObservationScreen);
                cart.Observation = "Deposito";
                await cart.ConfirmObservation.ExecuteAsync();

                // Each of the four is posted once, in the order made, and nothing more comes after.
                host.Until(() => host.Server.Posted("PosService/Sale").Count() >= 4, "opening, sale, supply and withdrawal posted");
                System.Threading.Thread.Sleep(2000);
                var posted = host.Server.Posted("PosService/Sale").Select(n => JObject.Parse(n.Body)).ToList();
                Assert.Equal(new[] { 100, 4.5, 30.0, 20.0 }, posted.Select(n => (double)n["TotalValue"]));
                Assert.Equal(4, posted.Select(n => (string)n["Id"]).Distinct().Count());
                lock (host.Printer.Device.Printed)
                    Assert.True(host.Printer.Device.Printed.Count >= 4);
            }
        }

        // The printer fails on a withdrawal; the operator taps "Tentar novamente" and confirms the note again once it prints:
        // the till keeps the one withdrawal.
        [Fact]
        public async Task WithdrawalRetriedAfterAPrinterFailure_IsKeptOnce()
        {
            using (var host = Store())
            {
                var cart = await OperatorLogin(host, await BindPos(host));
                await OpenCashier(cart);
                await cart.GoToWithdrawalCommand.ExecuteAsync();
                cart.TypedValue = "20";
                await cart.ConfirmOperationCommand.ExecuteAsync();
                cart.Observation = "Deposito";
                host.Printer.Device.Offline = true;
                await cart.ConfirmObservation.ExecuteAsync();
                Assert.True(cart.OptionScreenIsVisible);
                await cart.TryAgainCommand.ExecuteAsync();
                host.Printer.Device.Offline = false;
                await cart.ConfirmObservation.ExecuteAsync();

                host.Until(() => host.Server.Posted("PosService/Sale").Count() == 2, "opening and withdrawal posted");
                Assert.Equal(new[] { 20.0 }, cart.OperationState.CurrentWithdrawals.Select(n => n.Value));
            }
        }

        // A company whose order-check flag was never set: the login takes it as off, and so does the cart, which stays open.
        [Fact]
        public async Task CompanyWithoutTheOrderCheckFlag_KeepsTheCartOpen()
        {
            using (var host = Store(orderCheck: null))
            {
                var cart = await OperatorLogin(host, await BindPos(host));
                // The cart's start-up runs in the background; a failure at its end sends the operator back to the login.
                host.Until(() => cart.IsOperatorSellEnabled && !cart.IsLoading || host.Navigation.CurrentViewModel != cart, "cart start-up ended", 60);
                System.Threading.Thread.Sleep(2000);
                Assert.Same(cart, host.Navigation.CurrentViewModel);
                Assert.False(cart.IsOrderMapEnabled);
            }
        }

        [Fact]
        public async Task LastSale_IsCancelled_AndTheCancellationIsPosted()
        {
            using (var host = Store())
            {
                var cart = await OperatorLogin(host, await BindPos(host));
                await Sell(host, cart);

                // The operator picks the sale from the last sales and confirms; no cancel reasons are set up for the store.
                await cart.GoToChooseSaleToCancelCommand.ExecuteAsync();
                Assert.True(cart.CancelSaleIsVisible);
                cart.SelectSale = cart.LastSales.Single();
                await cart.ConfirmSale.ExecuteAsync(true);

                host.Until(() => !cart.CancelSaleIsVisible, "cancel dialog closed");
                Assert.True(cart.LastSales.Single().IsCancelled);
                host.Until(() => host.Server.Posted("PosService/Sale").Any(n => (bool)JObject.Parse(n.Body)["IsCancelled"]), "cancelled sale posted");
            }
        }

        [Fact]
        public async Task PosWhoseBindingWasTakenBack_IsSentToTheAdministratorLogin()
        {
            using (var host = Store())
            {
                await BindPos(host);
                var device = host.Server.Posted("PosService/PointOfSale/Bind").Select(n => (string)JObject.Parse(n.Body)["BindedPosId"]).Single();
                host.Server.Unbind(device);

                await host.Navigation.Navigate<MainViewModel>();
                var main = (MainViewModel)host.Navigation.CurrentViewModel;
                host.WaitFor<AdministratorLoginViewModel>();
                Assert.Equal("POS Desvinculado.Redirecionando...", main.MsgErrorPos);
            }
        }

        [Fact]
        public async Task PosOfflineForMoreThanEightDays_IsBlocked()
        {
            using (var host = Store())
            {
                await BindPos(host);
                var states = MvvmCross.Mvx.IoCProvider.Resolve<Draberix.Solus.Pdv.Application.Services.IOperationStateService>();
                var state = await states.LoadOperationState();
                state.LastConnectionDateTime = DateTime.Now.AddDays(-9);
                await states.SaveOperationState(state);
                host.Server.Down = true;

                await host.Navigation.Navigate<MainViewModel>();
                var main = (MainViewModel)host.Navigation.CurrentViewModel;
                host.Until(() => main.WarningAlert, "offline warning");
                Assert.StartsWith("Tempo Limite de 8 dias", main.WarningMessage);
                Assert.IsType<MainViewModel>(host.Navigation.CurrentViewModel);
            }
        }

        [Fact]
        public async Task WrongOperatorPassword_IsRefused()
        {
            using (var host = Store())
            {
                var operatorLogin = await BindPos(host);
                operatorLogin.Username = "maria";
                operatorLogin.Password = "9999";
                await operatorLogin.DoLoginCommand.ExecuteAsync();
                Assert.True(operatorLogin.HasInvalidLogin);
                Assert.IsType<OperatorLoginViewModel>(host.Navigation.CurrentViewModel);
            }
        }

        // The app's pages follow the user: the operator login page, then the cart page bound to the cart.
        [Fact]
        public async Task OperatorLogsIn_AndTheCartPageShowsTheCart()
        {
            Xamarin.Forms.DependencyService.Register<Xamarin.Forms.Internals.ISystemResourcesProvider, HostSystemResources>();
            using (var host = Store())
            try
            {
                var app = new Draberix.Pdv.Nano.NanoFormsApp();
                var operatorLogin = await BindPos(host);
                host.Until(() => app.MainPage is Draberix.Pdv.Nano.Pages.OperatorLoginPage, "the operator login page");
                var cart = await OperatorLogin(host, operatorLogin);
                host.Until(() => app.MainPage is Draberix.Pdv.Nano.Pages.CartPage, "the cart page");
                var page = (Draberix.Pdv.Nano.Pages.CartPage)app.MainPage;
                Assert.Same(cart, page.ViewModel);
                cart.IsPopupOpen = true;
                Assert.True(Xamarin.Forms.NameScopeExtensions.FindByName<Telerik.XamarinForms.Primitives.RadPopup>(page, "NanoRadPopupCartView").IsOpen);
            }
            finally
            {
                Xamarin.Forms.Application.Current = null;
            }
        }

        // The cart's jobs through the cart page's own elements, each running the command it is bound to.
        [Fact]
        public async Task OnTheCartPage_ABarcodeIsTyped_TheSaleIsPaidInCash_AndTheOperatorLogsOut()
        {
            Xamarin.Forms.DependencyService.Register<Xamarin.Forms.Internals.ISystemResourcesProvider, HostSystemResources>();
            using (var host = Store())
            try
            {
                var app = new Draberix.Pdv.Nano.NanoFormsApp();
                var cart = await OperatorLogin(host, await BindPos(host));
                host.Until(() => app.MainPage is Draberix.Pdv.Nano.Pages.CartPage, "the cart page");
                var page = (Draberix.Pdv.Nano.Pages.CartPage)app.MainPage;
                T Element<T>(string name) where T : Xamarin.Forms.Element => Xamarin.Forms.NameScopeExtensions.FindByName<T>(page, name);
                await OpenCashier(cart);

                // The barcode is typed (again, until the catalogue has arrived) and the product found is tapped.
                var barcode = Element<Xamarin.Forms.Entry>("NanoBarcodeEntry");
                host.Until(() =>
                {
                    barcode.Text = null;
                    barcode.Text = "7891000100103";
                    System.Threading.Thread.Sleep(500);
                    return cart.CurrentItems?.Count == 1 && cart.CurrentItems.ElementAtOrDefault(0)?.Type == CartItemModel.CartItemType.Product;
                }, "product found by barcode", 60);
                Element<Xamarin.Forms.CollectionView>("NanoListItems").SelectedItem = cart.CurrentItems.Single();
                host.Until(() => cart.CartItems?.Count == 1, "product in the cart");

                // Pay, the cash group, 4.50 typed and confirmed.
                Element<Xamarin.Forms.Button>("NanoGoToPaymentButton").SendClicked();
                host.Until(() => cart.PaymentGroups?.Any() == true, "payment groups shown");
                Element<Xamarin.Forms.CollectionView>("NanoListPaymentGroups").SelectedItem = cart.PaymentGroups.First(n => n.Name == "Dinheiro");
                Element<Telerik.XamarinForms.Input.RadEntry>("NanoChoosePaymentTextBox").Text = "4.5";
                Element<Xamarin.Forms.Button>("NanoConfirmOperationButton").SendClicked();
                host.Until(() => host.Server.Posted("PosService/Sale").Count() == 2, "sale posted");
                Assert.Equal(4.5, (double)JObject.Parse(host.Server.Posted("PosService/Sale").Last().Body)["TotalValue"]);

                // Nova venda on the finished sale, then Sair, and "Sim" on the question shown.
                var startOver = Element<Xamarin.Forms.Button>("NanoStartOverButton");
                host.Until(() => startOver.IsVisible, "sale finished");
                startOver.SendClicked();
                host.Until(() => !startOver.IsVisible, "a new sale");
                Element<Xamarin.Forms.Button>("NanoLogOutButton").SendClicked();
                var notification = Element<Draberix.Pdv.Nano.Mobile_Controls.NotificationScreen>("NanoNotificationScreen");
                host.Until(() => notification.IsVisible && cart.TypedMessage == "Deseja realmente sair do POS?", "logout question shown");
                ((Xamarin.Forms.Grid)((Xamarin.Forms.Frame)notification.Content).Content).Children.OfType<Xamarin.Forms.Button>().Single(n => n.Text == "Sim").SendClicked();
                host.WaitFor<OperatorLoginViewModel>();
            }
            finally
            {
                Xamarin.Forms.Application.Current = null;
            }
        }

        // The cart page's confirm keys keep the cart's rules: a withdrawal over the till's balance and a note of 3 characters
        // are refused; a supply of 20,00 and a withdrawal within the balance go through.
        [Fact]
        public async Task OnTheCartPage_AWithdrawalOverTheTillAndAShortNoteAreRefused_ASupplyAndAWithdrawalWithinItGoThrough()
        {
            Xamarin.Forms.DependencyService.Register<Xamarin.Forms.Internals.ISystemResourcesProvider, HostSystemResources>();
            using (var host = Store())
            try
            {
                var app = new Draberix.Pdv.Nano.NanoFormsApp();
                var cart = await OperatorLogin(host, await BindPos(host));
                host.Until(() => app.MainPage is Draberix.Pdv.Nano.Pages.CartPage, "the cart page");
                var page = (Draberix.Pdv.Nano.Pages.CartPage)app.MainPage;
                T Element<T>(string name) where T : Xamarin.Forms.Element => Xamarin.Forms.NameScopeExtensions.FindByName<T>(page, name);
                var value = Element<Xamarin.Forms.Entry>("NanoTypedValueEntry");
                var confirm = Element<Xamarin.Forms.Button>("NanoConfirmOperationButton");
                await OpenCashier(cart);

                Element<Xamarin.Forms.Button>("NanoSupplyButton").SendClicked();
                host.Until(() => cart.SupplyIsVisible, "supply");
                value.Text = "20";
                confirm.SendClicked();
                host.Until(() => host.Server.Posted("PosService/Sale").Count() == 2, "supply posted");

                // 120,00 in the till: 999,00 can't be confirmed, 50,00 asks for the note, "abc" can't be confirmed.
                Element<Xamarin.Forms.Button>("NanoWithdrawalButton").SendClicked();
                host.Until(() => cart.WithdrawalIsVisible && !cart.GoToWithdrawalCommand.IsRunning && !cart.IsLoading, "withdrawal");
                value.Text = "999";
                Assert.False(confirm.IsEnabled, "999,00 confirmable");
                confirm.SendClicked();
                Assert.False(cart.ObservationScreen, "999,00 confirmed");
                value.Text = "50";
                confirm.SendClicked();
                host.Until(() => cart.ObservationScreen, "note asked");
                var note = Element<Xamarin.Forms.Entry>("NanoObservationEntry");
                var confirmNote = Element<Xamarin.Forms.Button>("NanoConfirmObservationButton");
                note.Text = "abc";
                confirmNote.SendClicked();
                Assert.False(confirmNote.IsEnabled, "abc confirmable");
                note.Text = "Deposito no banco";
                confirmNote.SendClicked();

                host.Until(() => host.Server.Posted("PosService/Sale").Count() == 3, "withdrawal posted");
                Assert.Equal(new[] { 20.0, 50.0 }, host.Server.Posted("PosService/Sale").Skip(1).Select(n => (double)JObject.Parse(n.Body)["TotalValue"]));
            }
            finally
            {
                Xamarin.Forms.Application.Current = null;
            }
        }
        // A sale through the cart page's elements: coffee and cheese bread scanned, the coffee raised to 3 and lowered to 2, the
        // cheese bread cancelled ("Sim"), 100% off the coffee refused (not less than the item) and 10% given, the buyer's name and CPF given, 8,10 paid in cash.
        [Fact]
        public async Task OnTheCartPage_ItemsAreEditedDiscountedAndTheBuyerGiven_AndTheSaleIsPaid()
        {
            Xamarin.Forms.DependencyService.Register<Xamarin.Forms.Internals.ISystemResourcesProvider, HostSystemResources>();
            using (var host = Store())
            try
            {
                var app = new Draberix.Pdv.Nano.NanoFormsApp();
                var cart = await OperatorLogin(host, await BindPos(host));
                host.Until(() => app.MainPage is Draberix.Pdv.Nano.Pages.CartPage, "the cart page");
                var page = (Draberix.Pdv.Nano.Pages.CartPage)app.MainPage;
                T Element<T>(string name) where T : Xamarin.Forms.Element => Xamarin.Forms.NameScopeExtensions.FindByName<T>(page, name);
                void Click(string name) => Element<Xamarin.Forms.Button>(name).SendClicked();
                var items = Element<Xamarin.Forms.CollectionView>("NanoListCartItems");
                var confirm = Element<Xamarin.Forms.Button>("NanoConfirmOperationButton");
                await OpenCashier(cart);
                OrderCheckServiceTests.AddByBarcode(host, cart, page, "7891000100103");
                host.Until(() => cart.CartItems?.Count == 1, "coffee in the cart");
                OrderCheckServiceTests.AddByBarcode(host, cart, page, "7891000100202");
                host.Until(() => cart.CartItems.Count == 2, "two items in the cart");
                var coffee = cart.CartItems.Single(n => n.ProductName == "Cafe");

                items.SelectedItem = coffee;
                host.Until(() => cart.AddRemoveItemCart, "the coffee's keys");
                Click("NanoAddQuantityButton");
                Click("NanoAddQuantityButton");
                Click("NanoRemoveQuantityButton");
                Click("NanoConfirmAddOrRemoveItemButton");
                host.Until(() => coffee.Quantity == 2 && !cart.IsLoading, "two coffees");

                items.SelectedItem = cart.CartItems.Single(n => n != coffee);
                host.Until(() => cart.AddRemoveItemCart && cart.ItemCartModelSelected != coffee, "the cheese bread's keys");
                Click("NanoRemoveItemButton");
                var notification = Element<Draberix.Pdv.Nano.Mobile_Controls.NotificationScreen>("NanoNotificationScreen");
                host.Until(() => notification.IsVisible && cart.QuestionMessage == "Confirma o cancelamento do item ?", "cancel question");
                ((Xamarin.Forms.Grid)((Xamarin.Forms.Frame)notification.Content).Content).Children.OfType<Xamarin.Forms.Button>().Single(n => n.Text == "Sim").SendClicked();
                host.Until(() => cart.CartItems.Count == 1 && Math.Abs(cart.TotalCartValue - 9) < 0.001, "cheese bread cancelled, total 9,00");

                items.SelectedItem = coffee;
                host.Until(() => cart.AddRemoveItemCart, "the coffee's keys");
                Click("NanoDiscountItemButton");
                var discount = Element<Xamarin.Forms.Entry>("NanoDiscountItemEntry");
                host.Until(() => ((Xamarin.Forms.View)discount.Parent).IsVisible, "item discount");
                discount.Text = "100";
                confirm.SendClicked();
                host.Until(() => Element<Xamarin.Forms.Label>("NanoDiscountErrorLabel").IsVisible, "100% refused");
                Assert.Equal("Ops!!! Desconto deve ser menor que o valor total do item!", cart.DiscountErrorMessage);
                discount.Text = "10";
                confirm.SendClicked();
                host.Until(() => Math.Abs(coffee.Discount - 0.9) < 0.001 && !((Xamarin.Forms.View)discount.Parent).IsVisible, "10% off the coffee");
                Click("NanoConfirmAddOrRemoveItemButton");

                // Pay, the buyer's name and then CPF from the payment's options, the cash group, 8,10 typed and confirmed.
                Click("NanoGoToPaymentButton");
                host.Until(() => cart.PaymentGroups?.Any() == true, "payment groups shown");
                Click("NanoConsumerNameButton");
                var name = Element<Xamarin.Forms.Entry>("NanoConsumerNameEntry");
                host.Until(() => ((Xamarin.Forms.View)name.Parent).IsVisible, "name asked");
                name.Text = "Ana Souza";
                Click("NanoConfirmConsumerNameButton");
                host.Until(() => cart.OperationState.CurrentConsumer?.Name == "Ana Souza", "name given");
                var consumer = Element<Xamarin.Forms.View>("NanoGridConsumerPaymentButton");
                consumer.GestureRecognizers.OfType<Xamarin.Forms.TapGestureRecognizer>().Single().SendTapped(consumer);
                var document = Element<Xamarin.Forms.Entry>("NanoConsumerDocumentEntry");
                host.Until(() => ((Xamarin.Forms.View)document.Parent).IsVisible, "CPF asked");
                document.Text = "529.982.247-25";
                Click("NanoConfirmConsumerButton");
                host.Until(() => cart.OperationState.CurrentConsumer.CpfCnpj == "529.982.247-25", "CPF given");
                Element<Xamarin.Forms.CollectionView>("NanoListPaymentGroups").SelectedItem = cart.PaymentGroups.First(n => n.Name == "Dinheiro");
                Element<Telerik.XamarinForms.Input.RadEntry>("NanoChoosePaymentTextBox").Text = "8.1";
                confirm.SendClicked();

                host.Until(() => host.Server.Posted("PosService/Sale").Count() == 2, "sale posted");
                var sale = JObject.Parse(host.Server.Posted("PosService/Sale").Last().Body);
                Assert.Equal(8.1, (double)sale["TotalValue"], 3);
                Assert.Equal(2, (double)sale["Items"].Single()["Quantity"]);
                Assert.Equal("Ana Souza 529.982.247-25", sale["Name"] + " " + sale["CpfCnpj"]);
                host.Until(() => { lock (host.Printer.Device.Printed) return host.Printer.Device.Printed.Any(n => n.Contains("8,10") || n.Contains("8.10")); }, "receipt printed");
            }
            finally
            {
                Xamarin.Forms.Application.Current = null;
            }
        }

        // A combo through the cart page: its code scanned, Cafe picked as the drink, the drink step opened again from the steps'
        // list, Cafe taken out and Pao de queijo picked and confirmed, then Cafe as the snack; paid in cash, the sale holds the combo's two lines.
        [Fact]
        public async Task OnTheCartPage_ACombo_IsSoldThroughItsSteps_WithOneStepChanged()
        {
            Xamarin.Forms.DependencyService.Register<Xamarin.Forms.Internals.ISystemResourcesProvider, HostSystemResources>();
            using (var host = Store(combo: true))
            try
            {
                var app = new Draberix.Pdv.Nano.NanoFormsApp();
                var cart = await OperatorLogin(host, await BindPos(host));
                host.Until(() => app.MainPage is Draberix.Pdv.Nano.Pages.CartPage, "the cart page");
                var page = (Draberix.Pdv.Nano.Pages.CartPage)app.MainPage;
                T Element<T>(string name) where T : Xamarin.Forms.Element => Xamarin.Forms.NameScopeExtensions.FindByName<T>(page, name);
                // An item of a list's template, as the list shows it for the given item.
                T Shown<T>(string list, object item) where T : Xamarin.Forms.View
                {
                    var view = (Xamarin.Forms.View)Element<Xamarin.Forms.CollectionView>(list).ItemTemplate.CreateContent();
                    view.BindingContext = item;
                    return (T)view;
                }
                void PickInStep(string step, string name) 
                {
                    host.Until(() => cart.CurrentProductComboStep?.Name == step && cart.ProductsComboStepItemList?.Count == 2, step + " shown");
                    var tile = Shown<Xamarin.Forms.Grid>("NanoListProductsComboStep", cart.ProductsComboStepItemList.Single(n => n.ProductName == name));
                    tile.GestureRecognizers.OfType<Xamarin.Forms.TapGestureRecognizer>().Single().SendTapped(tile);
                }
                await OpenCashier(cart);
                OrderCheckServiceTests.AddByBarcode(host, cart, page, "7891000100301");
                PickInStep("Bebida", "Cafe");
                host.Until(() => cart.CurrentProductComboStep?.Name == "Lanche", "the snack step");

                Element<Xamarin.Forms.CollectionView>("NanoListComboSteps").SelectedItem = cart.ComboSteps.Single(n => n.Name == "Bebida");
                host.Until(() => cart.ComboStepEditIsVisible && cart.CartComboStepItems?.Count == 1, "the drink step again");
                Shown<Xamarin.Forms.Button>("NanoListComboStepItems", cart.CartComboStepItems.Single()).SendClicked();
                host.Until(() => cart.CartComboStepItems.Count == 0, "Cafe taken out");
                Element<Xamarin.Forms.CollectionView>("NanoListAlterComboStepItems").SelectedItem = cart.ProductsAlterComboStepItemList.Single(n => n.ProductName == "Pao de queijo");
                var confirmStep = Element<Xamarin.Forms.Button>("NanoConfirmAlterStepComboButton");
                host.Until(() => confirmStep.IsEnabled || !cart.ComboStepEditIsVisible, "Pao de queijo picked");
                if (cart.ComboStepEditIsVisible)
                    confirmStep.SendClicked();
                PickInStep("Lanche", "Cafe");

                host.Until(() => cart.CartItems?.Count(n => n.IsCombo) == 2, "the combo in the cart");
                Element<Xamarin.Forms.Button>("NanoGoToPaymentButton").SendClicked();
                host.Until(() => cart.PaymentGroups?.Any() == true, "payment groups shown");
                Element<Xamarin.Forms.CollectionView>("NanoListPaymentGroups").SelectedItem = cart.PaymentGroups.First(n => n.Name == "Dinheiro");
                Element<Telerik.XamarinForms.Input.RadEntry>("NanoChoosePaymentTextBox").Text = cart.TotalCartValue.ToString(System.Globalization.CultureInfo.InvariantCulture);
                Element<Xamarin.Forms.Button>("NanoConfirmOperationButton").SendClicked();
                host.Until(() => host.Server.Posted("PosService/Sale").Count() == 2, "sale posted");
                Assert.Equal(new[] { "Cafe", "Pão De Queijo" }, JObject.Parse(host.Server.Posted("PosService/Sale").Last().Body)["Items"].Select(n => (string)n["ProductName"]).OrderBy(n => n));
            }
            finally
            {
                Xamarin.Forms.Application.Current = null;
            }
        }

        // Joao may not cancel an item: "Cancelar item" on the scanned coffee asks for a supervisor; Maria with a wrong password is
        // refused, with hers the cancel question comes and "Sim" takes the coffee off.
        [Fact]
        public async Task OnTheCartPage_CancellingAnItemAsksForTheSupervisor_AWrongPasswordIsRefused()
        {
            Xamarin.Forms.DependencyService.Register<Xamarin.Forms.Internals.ISystemResourcesProvider, HostSystemResources>();
            using (var host = Store())
            try
            {
                var app = new Draberix.Pdv.Nano.NanoFormsApp();
                var cart = await OperatorLogin(host, await BindPos(host), "joao", "1234");
                host.Until(() => app.MainPage is Draberix.Pdv.Nano.Pages.CartPage, "the cart page");
                var page = (Draberix.Pdv.Nano.Pages.CartPage)app.MainPage;
                T Element<T>(string name) where T : Xamarin.Forms.Element => Xamarin.Forms.NameScopeExtensions.FindByName<T>(page, name);
                await OpenCashier(cart);
                OrderCheckServiceTests.AddByBarcode(host, cart, page, "7891000100103");
                host.Until(() => cart.CartItems?.Count == 1, "coffee in the cart");
                Element<Xamarin.Forms.CollectionView>("NanoListCartItems").SelectedItem = cart.CartItems.Single();
                host.Until(() => cart.AddRemoveItemCart, "the coffee's keys");
                Element<Xamarin.Forms.Button>("NanoRemoveItemButton").SendClicked();
                host.Until(() => Element<Xamarin.Forms.Entry>("NanoOperatorPermissionUserEntry").IsVisible, "supervisor asked");
                Assert.Equal("Cancelar item", cart.Title);

                var login = Element<Xamarin.Forms.Button>("NanoOperatorPermissionLoginButton");
                Element<Xamarin.Forms.Entry>("NanoOperatorPermissionUserEntry").Text = "maria";
                foreach (var password in new[] { "9999", "4321" })
                {
                    Element<Xamarin.Forms.Entry>("NanoOperatorPermissionPasswordEntry").Text = password;
                    host.Until(() => login.IsEnabled, "login key enabled");
                    login.SendClicked();
                    if (password == "9999")
                    {
                        host.Until(() => Element<Xamarin.Forms.Label>("NanoOperatorPermissionFailLabel").IsVisible, "wrong password refused");
                        Assert.Equal("Usuário e/ou senha inválidos", cart.LoginFailMessage);
                    }
                }
                var notification = Element<Draberix.Pdv.Nano.Mobile_Controls.NotificationScreen>("NanoNotificationScreen");
                host.Until(() => notification.IsVisible && cart.QuestionMessage == "Confirma o cancelamento do item ?", "cancel question");
                ((Xamarin.Forms.Grid)((Xamarin.Forms.Frame)notification.Content).Content).Children.OfType<Xamarin.Forms.Button>().Single(n => n.Text == "Sim").SendClicked();
                host.Until(() => cart.CartItems.Count == 0, "coffee cancelled");
            }
            finally
            {
                Xamarin.Forms.Application.Current = null;
            }
        }

        // An NFC-e POS with no starting receipt number set: the first receipt is 1, and once it is issued the next one is 2.
        [Fact]
        public void NfcePosWithoutAStartingNumber_NumbersItsReceiptsInTurn()
        {
            var sales = new Draberix.Solus.Pdv.Infrastructure.Mobile.Services.SaleService(null, null, null);
            var state = new OperationStateModel { Pos = new PosModel { IsNfceInstalled = true, NfceSerialNumber = 1 } };
            var first = sales.FillNfCeReceiptNumber(state);
            state.CurrentNfceReceiptNumber = first;
            Assert.Equal(new[] { 1, 2 }, new[] { first, sales.FillNfCeReceiptNumber(state) });
        }

        // A cashier opening and two sales saved to the local files are all recovered for the open cashier.
        [Fact]
        public async Task OpenCashier_ItsTwoSalesAreRecoveredFromTheLocalFiles()
        {
            var sales = new Draberix.Solus.Pdv.Infrastructure.Mobile.Services.SaleService(null, null, null);
            var opening = new SaleModel { Id = Guid.NewGuid(), MovementTypeId = Guid.NewGuid(), CashierOpeningId = Guid.NewGuid(), PointOfSaleId = PosId, EmissionDate = DateTime.Now };
            var saved = new[] { opening, new SaleModel { Id = Guid.NewGuid() }, new SaleModel { Id = Guid.NewGuid() } };
            foreach (var sale in saved)
            {
                sale.CashierOpeningId = opening.CashierOpeningId;
                sale.EmissionDate = DateTime.Now;
                Assert.True(await sales.SaveSaleFile(sale, sale == opening ? "cashierOpenning" : ""));
            }

            var recovered = new Draberix.Solus.Pdv.Infrastructure.Mobile.Services.FiscalFilesJobService(null).RecoverLocalSales(opening.MovementTypeId);
            Assert.Equal(saved.Select(n => n.Id).OrderBy(n => n), recovered?.Select(n => n.Id).OrderBy(n => n));
        }

        // Two promotions of today both offer the coffee at a fixed price: the cart's line of two coffees counts two, not four.
        [Fact]
        public async Task ProductInTwoActivePromotions_CountsItsCartLineOnce()
        {
            var coffee = Guid.NewGuid();
            var promotions = Enumerable.Range(1, 2).Select(n => new PromotionModel
            {
                Name = "Promo " + n, Weekdays = Enumerable.Range(0, 7).Select(d => new PromotionWeekdayModel { WeekdayNumber = d }).ToList(),
                Offers = new[] { new PromotionOfferModel { ProductId = coffee, OfferTypeCode = 1, PromotionPrice = 3.0 } }
            }).ToList();
            var current = await new Draberix.Solus.Pdv.Infrastructure.Mobile.Services.PromotionService(null, null, null)
                .CheckPromotions(promotions, new List<CartModel> { new CartModel { ProductId = coffee, Quantity = 2, SellValue = 5.0 } });
            Assert.Equal(2, current.Single().TotalQuantity);
        }

        // An order-centre order arrives while the cashier is closed: the operator is told, and the import stays enabled for the next order.
        [Fact]
        public async Task OrderCenterImportWithTheCashierClosed_LeavesTheImportEnabled()
        {
            using (var host = Store())
            {
                var cart = await OperatorLogin(host, await BindPos(host));
                await cart.InitializeTask.TaskCompleted;
                cart.ExecuteOrderCenterServiceImportCommand(new OrderCenterModel());
                Assert.True(cart.ApplicationError);
                Assert.True(cart.IsEnableOrderCenterImport);
            }
        }

        // Items transferred with a reason, one left on the source check and two on the destination: each check's reason lists its own items.
        [Fact]
        public async Task TransferWithAReason_KeepsTheSourceItemsUnderTheSourceReason()
        {
            using (var host = Store())
            {
                var cart = await OperatorLogin(host, await BindPos(host));
                await cart.InitializeTask.TaskCompleted;
                cart.OrderCheckSource = new Draberix.Solus.Pdv.Application.ViewModels.Models.OrderCheckModels.OrderCheckModel { OrderCheckId = Guid.NewGuid(), OrderCheckCode = 1 };
                cart.OrderCheckDestination = new Draberix.Solus.Pdv.Application.ViewModels.Models.OrderCheckModels.OrderCheckModel { OrderCheckId = Guid.NewGuid(), OrderCheckCode = 2 };
                cart.ObservableOrderCheckItemsSource.Add(new Draberix.Solus.Pdv.Application.ViewModels.Models.OrderCheckModels.OrderCheckItemModel { OrderCheckId = cart.OrderCheckSource.OrderCheckId });
                for (var i = 0; i < 2; i++)
                    cart.ObservableOrderCheckItemsDestination.Add(new Draberix.Solus.Pdv.Application.ViewModels.Models.OrderCheckModels.OrderCheckItemModel { OrderCheckId = cart.OrderCheckDestination.OrderCheckId });
                cart.OperationState.CurrentOperationReasonPos = new OperationReasonPos { Name = "Troca de mesa" };
                typeof(CartViewModel).GetMethod("ExecuteTransferOrderCheckItems", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(cart, null);
                Assert.Equal(new[] { 1 }, cart.OrderCheckSource.OperationReasons.Single().ItemsIndex);
                Assert.Equal(new[] { 1, 2 }, cart.OrderCheckDestination.OperationReasons.Single().ItemsIndex);
            }
        }
    }

    /// <summary>The head's system styles: none.</summary>
    public class HostSystemResources : Xamarin.Forms.Internals.ISystemResourcesProvider
    {
        public Xamarin.Forms.Internals.IResourceDictionary GetSystemResources() => new Xamarin.Forms.ResourceDictionary();
    }
}
