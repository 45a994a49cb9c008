using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Runtime.CompilerServices;
using System.Text;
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

        // Through the cart page's elements: check 14 is opened from the map with two items (a note on one) and a head count
        // of 3 (the map shows it taken, opened on the service), its bill is printed on the store's network printer, then it
        // is closed by its code from the map's menu and paid in cash.
        [Fact]
        public async Task OrderCheckFromTheCartPage_IsOpenedCountedAndBilled_ThroughTheRunningService()
        {
            Xamarin.Forms.DependencyService.Register<Xamarin.Forms.Internals.ISystemResourcesProvider, HostSystemResources>();
            var printer = new TcpListener(IPAddress.Loopback, 0);
            printer.Start();
            using (var host = Store(((IPEndPoint)printer.LocalEndpoint).Port))
            using (new RunningService())
            try
            {
                var app = new Draberix.Pdv.Nano.NanoFormsApp();
                var cart = await OperatorLogin(host);
                host.Until(() => app.MainPage is Draberix.Pdv.Nano.Pages.CartPage, "the cart page");
                var page = (Draberix.Pdv.Nano.Pages.CartPage)app.MainPage;
                T Element<T>(string name) where T : Xamarin.Forms.Element => Xamarin.Forms.NameScopeExtensions.FindByName<T>(page, name);
                void Tap(string name) => Element<Xamarin.Forms.View>(name).GestureRecognizers.OfType<Xamarin.Forms.TapGestureRecognizer>().Single().SendTapped(Element<Xamarin.Forms.View>(name));
                var value = Element<Xamarin.Forms.Entry>("NanoTypedValueEntry");
                var confirm = Element<Xamarin.Forms.Button>("NanoConfirmOperationButton");
                Assert.False(cart.OperationState.IsLocalOrderCheckService);
                await OpenCashierAndMap(host, cart, page);

                // The map, check 14, a coffee and a cheese bread by barcode; the check is confirmed.
                SelectOnMap(host, cart, page, 14, null);
                AddByBarcode(host, cart, page, "7891000100103");
                AddByBarcode(host, cart, page, "7891000100202");
                host.Until(() => cart.CartItems.Count == 2, "two items");

                // The coffee's notes: type SEM, then "Acucar" picked from the notes list.
                await cart.SelectItemToCart.ExecuteAsync(cart.CartItems.Single(n => n.ProductName == "Cafe"));
                Element<Xamarin.Forms.CollectionView>("NanoListProductNoteTypes").SelectedItem = cart.ProductNoteTypeObserver.Single(n => n.ProductNoteType == ProductNoteType.SEM);
                Element<Xamarin.Forms.CollectionView>("NanoListProductNotes").SelectedItem = cart.ItemCartModelSelected.ProductNotes.Single();
                Assert.Equal("SEM", cart.ItemCartModelSelected.ProductNotes.Single().ProductNoteType);
                var shown = cart.CurrentOrderChecksMap;
                await cart.ConfirmOrderCheckCommand.ExecuteAsync(false);

                // Opened: taken on this POS's map, and in the list the service gives another POS, with its opening time.
                SelectOnMap(host, cart, page, 14, shown, Busy);
                using (var http = new HttpClient())
                {
                    var opened = JArray.Parse(await http.GetStringAsync("http://127.0.0.1:5005/api/OrderCheck/GetNewOrderCheckMovements?companyId=7&isEasyChoppEnabled=false")).Single(n => (int)n["OrderCheckCode"] == 14);
                    Assert.Equal(1, (int)opened["Status"]);
                    Assert.Equal(DateTime.Today.Year, ((DateTime)opened["OrderCheckOpeningTime"]).Year);
                    var note = JObject.Parse(await http.GetStringAsync("http://127.0.0.1:5005/api/OrderCheck/GetOrderCheckMovement?orderCheckCode=14"))["Items"].Single(n => (string)n["ProductShortName"] == "Cafe")["ProductNotes"].Single();
                    Assert.Equal("Acucar", (string)note["ProductNoteName"]);
                    Assert.Equal("SEM", (string)note["ProductNoteType"]);
                }

                // Three at the table: the head count typed and confirmed, then the check.
                cart.AddHeadToOrderCheckCommand.Execute();
                value.Text = "3";
                confirm.SendClicked();
                host.Until(() => cart.OperationState.CurrentOrderCheck.HeadCount == 3, "head count");
                shown = cart.CurrentOrderChecksMap;
                await cart.ConfirmOrderCheckCommand.ExecuteAsync(false);

                // Emitir conta from the check's menu, "Sim", the printer and Confirmar: the bill comes out on the printer.
                SelectOnMap(host, cart, page, 14, shown, Busy);
                Tap("NanoLabelRightOrderCheck");
                Assert.True(Element<Xamarin.Forms.View>("NanoRadPopupOrderCheck").IsVisible);
                var printed = printer.AcceptTcpClientAsync();
                Tap("NanoGridOrderCheckListButton");
                var notification = Element<Draberix.Pdv.Nano.Mobile_Controls.NotificationScreen>("NanoNotificationScreen");
                host.Until(() => notification.IsVisible && cart.QuestionMessage == "Confirma a emissão da conta ?", "bill question");
                ((Xamarin.Forms.Grid)((Xamarin.Forms.Frame)notification.Content).Content).Children.OfType<Xamarin.Forms.Button>().Single(n => n.Text == "Sim").SendClicked();
                host.Until(() => cart.RemotePrintersIsVisible, "printer choice");
                Element<Xamarin.Forms.CollectionView>("NanoListRemotePrinters").SelectedItem = cart.OperationState.RemotePrinters.Single();
                Element<Xamarin.Forms.Button>("NanoConfirmRemotePrinterButton").SendClicked();
                Assert.True(printed.Wait(30000), "bill printed");
                using (var client = printed.Result)
                using (var received = new MemoryStream())
                {
                    client.GetStream().CopyTo(received);
                    var bill = Encoding.UTF8.GetString(received.ToArray());
                    Assert.Contains("Cafe", bill);
                    Assert.Contains("Pao De Queijo", bill);
                    Assert.Matches("TOTAL R\\$ +9[.,]75", bill);
                }
                host.Until(() => !cart.PrintOrderCommand.IsRunning, "the map after the bill");

                // In payment, it is off the map: Fechar from the map's menu, its code typed and confirmed; its items come to
                // the cart and are paid 10,00 in cash (change 0,25); the ERP gets the check in payment, then closed with its items.
                Tap("NanoLabelRightOrderCheckMap");
                Tap("NanoGridCloseButton");
                var code = Element<Xamarin.Forms.Entry>("NanoAlphaTypedValueEntry");
                host.Until(() => code.IsVisible, "code entry");
                code.Text = "14";
                confirm.SendClicked();
                host.Until(() => cart.CartItems?.Count == 2 && !cart.OrderCheckMapIsVisible && !cart.ConfirmOperationCommand.IsRunning, "check's items in the cart");
                Element<Xamarin.Forms.Button>("NanoGoToPaymentButton").SendClicked();
                host.Until(() => cart.PaymentGroups?.Any() == true, "payment groups shown");
                Element<Xamarin.Forms.CollectionView>("NanoListPaymentGroups").SelectedItem = cart.PaymentGroups.First(n => n.Name == "Dinheiro");
                Element<Telerik.XamarinForms.Input.RadEntry>("NanoChoosePaymentTextBox").Text = "10";
                confirm.SendClicked();
                host.Until(() => host.Server.Posted("PosService/Sale").Count() == 2, "sale posted");
                var sale = JObject.Parse(host.Server.Posted("PosService/Sale").Last().Body);
                Assert.Equal(9.75, (double)sale["TotalValue"]);
                Assert.Equal(0.25, (double)sale["ChangeValue"]);
                host.Until(() => host.Server.Posted("OrderCheckHistory").Any(n => (string)JObject.Parse(n.Body)["Status"] == "Closed"), "closed check sent to the ERP", 60);
                var sent = host.Server.Posted("OrderCheckHistory").Select(n => JObject.Parse(n.Body)).ToList();
                Assert.Contains(sent, n => (string)n["Status"] == "InPayment");
                Assert.Equal(14, (int)sent.Last()["OrderCheckCode"]);
                Assert.Equal(2, sent.Last()["Items"].Count());
            }
            finally
            {
                printer.Stop();
                Xamarin.Forms.Application.Current = null;
            }
        }

        // Check 9 from the page's map with a coffee, Bloquear from the check's menu and "Sim": the running service lists it
        // blocked, and so does the map.
        [Fact]
        public async Task OrderCheckFromTheCartPage_IsBlocked_ThroughTheRunningService()
        {
            Xamarin.Forms.DependencyService.Register<Xamarin.Forms.Internals.ISystemResourcesProvider, HostSystemResources>();
            using (var host = Store())
            using (new RunningService())
            try
            {
                var app = new Draberix.Pdv.Nano.NanoFormsApp();
                var cart = await OperatorLogin(host);
                host.Until(() => app.MainPage is Draberix.Pdv.Nano.Pages.CartPage, "the cart page");
                var page = (Draberix.Pdv.Nano.Pages.CartPage)app.MainPage;
                T Element<T>(string name) where T : Xamarin.Forms.Element => Xamarin.Forms.NameScopeExtensions.FindByName<T>(page, name);
                void Tap(string name) => Element<Xamarin.Forms.View>(name).GestureRecognizers.OfType<Xamarin.Forms.TapGestureRecognizer>().Single().SendTapped(Element<Xamarin.Forms.View>(name));
                await OpenCashierAndMap(host, cart, page);
                SelectOnMap(host, cart, page, 9, null);
                AddByBarcode(host, cart, page, "7891000100103");
                host.Until(() => cart.CartItems.Count == 1, "one item");
                var shown = cart.CurrentOrderChecksMap;
                await cart.ConfirmOrderCheckCommand.ExecuteAsync(false);

                SelectOnMap(host, cart, page, 9, shown, Busy);
                shown = cart.CurrentOrderChecksMap;
                Tap("NanoLabelRightOrderCheck");
                Tap("NanoGridOrderCheckBloqButton");
                var notification = Element<Draberix.Pdv.Nano.Mobile_Controls.NotificationScreen>("NanoNotificationScreen");
                host.Until(() => notification.IsVisible && cart.QuestionMessage == "Confirma o bloqueio ?", "block question");
                ((Xamarin.Forms.Grid)((Xamarin.Forms.Frame)notification.Content).Content).Children.OfType<Xamarin.Forms.Button>().Single(n => n.Text == "Sim").SendClicked();
                using (var http = new HttpClient())
                    host.Until(() => (bool)JArray.Parse(http.GetStringAsync("http://127.0.0.1:5005/api/OrderCheck/GetNewOrderCheckMovements?companyId=7&isEasyChoppEnabled=false").Result).Single(n => (int)n["OrderCheckCode"] == 9)["IsBlocked"], "blocked on the service");
                host.Until(() =>
                {
                    try
                    {
                        return cart.CurrentOrderChecksMap != shown && cart.CurrentOrderChecksMap.Any(n => n.OrderCheckCode == 9 && n.IsBlocked);
                    }
                    catch (InvalidOperationException)
                    {
                        return false;
                    }
                }, "blocked on the map");
            }
            finally
            {
                Xamarin.Forms.Application.Current = null;
            }
        }

        // Joao may not block: Bloquear from check 9's menu asks for a supervisor, and no block is asked or sent.
        [Fact]
        public async Task OrderCheckFromTheCartPage_IsNotBlockedWithoutThePermission()
        {
            Xamarin.Forms.DependencyService.Register<Xamarin.Forms.Internals.ISystemResourcesProvider, HostSystemResources>();
            using (var host = Store())
            using (new RunningService())
            try
            {
                var app = new Draberix.Pdv.Nano.NanoFormsApp();
                var cart = await OperatorLogin(host, "joao");
                host.Until(() => app.MainPage is Draberix.Pdv.Nano.Pages.CartPage, "the cart page");
                var page = (Draberix.Pdv.Nano.Pages.CartPage)app.MainPage;
                T Element<T>(string name) where T : Xamarin.Forms.Element => Xamarin.Forms.NameScopeExtensions.FindByName<T>(page, name);
                void Tap(string name) => Element<Xamarin.Forms.View>(name).GestureRecognizers.OfType<Xamarin.Forms.TapGestureRecognizer>().Single().SendTapped(Element<Xamarin.Forms.View>(name));
                await OpenCashierAndMap(host, cart, page);
                SelectOnMap(host, cart, page, 9, null);
                Tap("NanoLabelRightOrderCheck");
                Tap("NanoGridOrderCheckBloqButton");
                host.Until(() => cart.OperatorPermissionIsVisible, "supervisor prompt");
                Assert.Equal("Bloquear Comanda", cart.Title);
                Assert.False(Element<Xamarin.Forms.View>("NanoNotificationScreen").IsVisible);
            }
            finally
            {
                Xamarin.Forms.Application.Current = null;
            }
        }

        // Check 11 opened from the page's map with a coffee, then Cancelar from the check's menu (Maria may cancel checks, the
        // store has no cancellation reasons) and "Sim": the service frees it (not in its list, free on the map), the ERP gets it cancelled.
        [Fact]
        public async Task OrderCheckFromTheCartPage_IsCancelled_ThroughTheRunningService()
        {
            Xamarin.Forms.DependencyService.Register<Xamarin.Forms.Internals.ISystemResourcesProvider, HostSystemResources>();
            using (var host = Store())
            using (new RunningService())
            try
            {
                var app = new Draberix.Pdv.Nano.NanoFormsApp();
                var cart = await OperatorLogin(host);
                host.Until(() => app.MainPage is Draberix.Pdv.Nano.Pages.CartPage, "the cart page");
                var page = (Draberix.Pdv.Nano.Pages.CartPage)app.MainPage;
                T Element<T>(string name) where T : Xamarin.Forms.Element => Xamarin.Forms.NameScopeExtensions.FindByName<T>(page, name);
                void Tap(string name) => Element<Xamarin.Forms.View>(name).GestureRecognizers.OfType<Xamarin.Forms.TapGestureRecognizer>().Single().SendTapped(Element<Xamarin.Forms.View>(name));
                await OpenCashierAndMap(host, cart, page);
                SelectOnMap(host, cart, page, 11, null);
                AddByBarcode(host, cart, page, "7891000100103");
                host.Until(() => cart.CartItems.Count == 1, "one item");
                var shown = cart.CurrentOrderChecksMap;
                await cart.ConfirmOrderCheckCommand.ExecuteAsync(false);

                // Cancelar from the check's menu and "Sim" to the question.
                SelectOnMap(host, cart, page, 11, shown, Busy);
                shown = cart.CurrentOrderChecksMap;
                Tap("NanoLabelRightOrderCheck");
                Tap("NanoGridOrderCheckCancelButton");
                var notification = Element<Draberix.Pdv.Nano.Mobile_Controls.NotificationScreen>("NanoNotificationScreen");
                host.Until(() => notification.IsVisible && cart.QuestionMessage == "Confirma o cancelamento ?", "cancel question");
                ((Xamarin.Forms.Grid)((Xamarin.Forms.Frame)notification.Content).Content).Children.OfType<Xamarin.Forms.Button>().Single(n => n.Text == "Sim").SendClicked();

                host.Until(() => host.Server.Posted("OrderCheckHistory").Any(n => (int)JObject.Parse(n.Body)["OrderCheckCode"] == 11 && (string)JObject.Parse(n.Body)["Status"] == "Canceled"), "cancelled check sent to the ERP", 60);
                Assert.All(JObject.Parse(host.Server.Posted("OrderCheckHistory").Last().Body)["Items"], n => Assert.True((bool)n["IsCancelled"]));
                using (var http = new HttpClient())
                    Assert.DoesNotContain(JArray.Parse(await http.GetStringAsync("http://127.0.0.1:5005/api/OrderCheck/GetNewOrderCheckMovements?companyId=7&isEasyChoppEnabled=false")), n => (int)n["OrderCheckCode"] == 11);
                SelectOnMap(host, cart, page, 11, shown, Draberix.Solus.Pdv.Application.ViewModels.Models.OrderCheckModels.Status.Available);
            }
            finally
            {
                Xamarin.Forms.Application.Current = null;
            }
        }

        // Check 7 from the page's map with two items, Transferir from the check's menu (maria may transfer), 8 typed as the
        // destination and the whole check moved: the service holds check 8 with the two items, and 7 is no longer open.
        [Fact]
        public async Task OrderCheckFromTheCartPage_IsTransferredToAnotherCheck_ThroughTheRunningService()
        {
            Xamarin.Forms.DependencyService.Register<Xamarin.Forms.Internals.ISystemResourcesProvider, HostSystemResources>();
            using (var host = Store())
            using (new RunningService())
            try
            {
                var app = new Draberix.Pdv.Nano.NanoFormsApp();
                var cart = await OperatorLogin(host);
                host.Until(() => app.MainPage is Draberix.Pdv.Nano.Pages.CartPage, "the cart page");
                var page = (Draberix.Pdv.Nano.Pages.CartPage)app.MainPage;
                T Element<T>(string name) where T : Xamarin.Forms.Element => Xamarin.Forms.NameScopeExtensions.FindByName<T>(page, name);
                void Tap(string name) => Element<Xamarin.Forms.View>(name).GestureRecognizers.OfType<Xamarin.Forms.TapGestureRecognizer>().Single().SendTapped(Element<Xamarin.Forms.View>(name));
                await OpenCashierAndMap(host, cart, page);
                SelectOnMap(host, cart, page, 7, null);
                AddByBarcode(host, cart, page, "7891000100103");
                AddByBarcode(host, cart, page, "7891000100202");
                host.Until(() => cart.CartItems.Count == 2, "two items");
                var shown = cart.CurrentOrderChecksMap;
                await cart.ConfirmOrderCheckCommand.ExecuteAsync(false);

                // Transferir from the check's menu, 8 typed and confirmed as the destination, then the whole check moved.
                SelectOnMap(host, cart, page, 7, shown, Busy);
                Tap("NanoLabelRightOrderCheck");
                Tap("NanoGridOrderCheckTransferButton");
                host.Until(() => Element<Xamarin.Forms.View>("NanoConfirmOrderCheckDestinationButton").IsVisible, "destination asked");
                host.Until(() =>
                {
                    // Typed again if the transfer view cleared the entry as it opened.
                    Element<Xamarin.Forms.Entry>("NanoTypedValueEntry").Text = "8";
                    Element<Xamarin.Forms.Button>("NanoConfirmOrderCheckDestinationButton").SendClicked();
                    Thread.Sleep(500);
                    return Element<Xamarin.Forms.View>("NanoTransferOrderCheckButton").IsVisible;
                }, "destination 8 chosen");
                Element<Xamarin.Forms.Button>("NanoTransferOrderCheckButton").SendClicked();

                using (var http = new HttpClient())
                {
                    host.Until(() => JArray.Parse(http.GetStringAsync("http://127.0.0.1:5005/api/OrderCheck/GetNewOrderCheckMovements?companyId=7&isEasyChoppEnabled=false").Result)
                        .Any(n => (int)n["OrderCheckCode"] == 8 && (int)n["Status"] == 1), "check 8 open on the service", 60);
                    var movements = JArray.Parse(await http.GetStringAsync("http://127.0.0.1:5005/api/OrderCheck/GetNewOrderCheckMovements?companyId=7&isEasyChoppEnabled=false"));
                    Assert.DoesNotContain(movements, n => (int)n["OrderCheckCode"] == 7);
                    var items = JObject.Parse(await http.GetStringAsync("http://127.0.0.1:5005/api/OrderCheck/GetOrderCheckMovement?orderCheckCode=8"))["Items"].Where(n => !(bool)n["IsCanceled"]);
                    Assert.Equal(new[] { "7891000100103", "7891000100202" }, items.Select(n => (string)n["ProductBarCode"]).OrderBy(n => n));
                }
            }
            finally
            {
                Xamarin.Forms.Application.Current = null;
            }
        }

        // Check 12 from the page's map with two items, then Transferir from the map's menu: 12 typed as the source, 13 as the
        // destination, all items moved and confirmed: the service holds them under 13, moved from 12 to 13, and none under 12.
        [Fact]
        public async Task ItemsOfAnOrderCheck_AreTransferredFromTheMapMenu_ThroughTheRunningService()
        {
            Xamarin.Forms.DependencyService.Register<Xamarin.Forms.Internals.ISystemResourcesProvider, HostSystemResources>();
            using (var host = Store())
            using (new RunningService())
            try
            {
                var app = new Draberix.Pdv.Nano.NanoFormsApp();
                var cart = await OperatorLogin(host);
                host.Until(() => app.MainPage is Draberix.Pdv.Nano.Pages.CartPage, "the cart page");
                var page = (Draberix.Pdv.Nano.Pages.CartPage)app.MainPage;
                T Element<T>(string name) where T : Xamarin.Forms.Element => Xamarin.Forms.NameScopeExtensions.FindByName<T>(page, name);
                void Tap(string name) => Element<Xamarin.Forms.View>(name).GestureRecognizers.OfType<Xamarin.Forms.TapGestureRecognizer>().Single().SendTapped(Element<Xamarin.Forms.View>(name));
                void TypeAndConfirm(string code, string button, string next) => host.Until(() =>
                {
                    Element<Xamarin.Forms.Entry>("NanoTypedValueEntry").Text = code;
                    Element<Xamarin.Forms.Button>(button).SendClicked();
                    Thread.Sleep(500);
                    return Element<Xamarin.Forms.View>(next).IsVisible;
                }, code + " chosen");
                await OpenCashierAndMap(host, cart, page);
                SelectOnMap(host, cart, page, 12, null);
                AddByBarcode(host, cart, page, "7891000100103");
                AddByBarcode(host, cart, page, "7891000100202");
                host.Until(() => cart.CartItems.Count == 2, "two items");
                await cart.ConfirmOrderCheckCommand.ExecuteAsync(false);

                // Transferir from the map's menu: 12 as the source, 13 as the destination, all items moved, confirmed.
                host.Until(() => cart.OrderCheckMapIsVisible && !cart.IsLoading, "the map");
                Tap("NanoLabelRightOrderCheckMap");
                Tap("NanoGridTransferButton");
                host.Until(() => Element<Xamarin.Forms.View>("NanoConfirmOrderCheckSourceButton").IsVisible, "source asked");
                TypeAndConfirm("12", "NanoConfirmOrderCheckSourceButton", "NanoConfirmOrderCheckDestinationButton");
                TypeAndConfirm("13", "NanoConfirmOrderCheckDestinationButton", "NanoMoveAllOrderCheckSourceItemsButton");
                Element<Xamarin.Forms.Button>("NanoMoveAllOrderCheckSourceItemsButton").SendClicked();
                host.Until(() => Element<Xamarin.Forms.Button>("NanoConfirmTransferItemsButton").IsEnabled, "items moved");
                Element<Xamarin.Forms.Button>("NanoConfirmTransferItemsButton").SendClicked();

                using (var http = new HttpClient())
                {
                    Func<int, JToken[]> items = code => (JToken.Parse(http.GetStringAsync("http://127.0.0.1:5005/api/OrderCheck/GetOrderCheckMovement?orderCheckCode=" + code).Result) as JObject)?["Items"]?.Where(n => !(bool)n["IsCanceled"]).ToArray() ?? new JToken[0];
                    host.Until(() => items(13).Length == 2, "the items under 13 on the service", 60);
                    Assert.Equal(new[] { "7891000100103", "7891000100202" }, items(13).Select(n => (string)n["ProductBarCode"]).OrderBy(n => n));
                    Assert.All(items(13), n => Assert.Equal("12>13", n["TransferData"]["OrderCheckOriginCode"] + ">" + n["TransferData"]["OrderCheckDestinyCode"]));
                    Assert.Empty(items(12));
                }
            }
            finally
            {
                Xamarin.Forms.Application.Current = null;
            }
        }

        // Through the cart page's elements: check 3 from the map with a coffee, confirmed; the map then lists the checks in use,
        // so Disponiveis is picked from its filter and check 4 opened with a cheese bread. Consumindo, check 3, Fechar from its menu,
        // and its 4,50 paid 2,00 and then 2,50 in cash: one sale with both payments, 3 closed to the ERP, 4 still open.
        [Fact]
        public async Task TwoFreeChecksFromTheFilteredMap_AreOpened_AndOneIsPaidInPartThenInFull()
        {
            Xamarin.Forms.DependencyService.Register<Xamarin.Forms.Internals.ISystemResourcesProvider, HostSystemResources>();
            using (var host = Store())
            using (new RunningService())
            try
            {
                var app = new Draberix.Pdv.Nano.NanoFormsApp();
                var cart = await OperatorLogin(host);
                host.Until(() => app.MainPage is Draberix.Pdv.Nano.Pages.CartPage, "the cart page");
                var page = (Draberix.Pdv.Nano.Pages.CartPage)app.MainPage;
                T Element<T>(string name) where T : Xamarin.Forms.Element => Xamarin.Forms.NameScopeExtensions.FindByName<T>(page, name);
                void Tap(string name) => Element<Xamarin.Forms.View>(name).GestureRecognizers.OfType<Xamarin.Forms.TapGestureRecognizer>().Single().SendTapped(Element<Xamarin.Forms.View>(name));
                var confirm = Element<Xamarin.Forms.Button>("NanoConfirmOperationButton");
                // The filter picked (again, if a reload of the map in the background went back to the default) until the map lists
                // only checks of that status, the given one among them.
                void PickFilter(string button, int code, Draberix.Solus.Pdv.Application.ViewModels.Models.OrderCheckModels.Status status) => host.Until(() =>
                {
                    Element<Xamarin.Forms.Button>(button).SendClicked();
                    Thread.Sleep(1000);
                    try
                    {
                        return cart.CurrentOrderChecksMap.Any(n => n.OrderCheckCode == code) && cart.CurrentOrderChecksMap.All(n => n.Status == status);
                    }
                    catch (InvalidOperationException)
                    {
                        return false;
                    }
                }, "the map filtered", 60);
                await OpenCashierAndMap(host, cart, page);
                SelectOnMap(host, cart, page, 3, null);
                AddByBarcode(host, cart, page, "7891000100103");
                host.Until(() => cart.CartItems.Count == 1, "one item");
                var shown = cart.CurrentOrderChecksMap;
                Element<Xamarin.Forms.Button>("NanoConfirmOrderCheckButton").SendClicked();

                host.Until(() => cart.OrderCheckMapIsVisible && cart.CurrentOrderChecksMap != shown && !cart.IsLoading, "the map again", 60);
                PickFilter("NanoFilterAvailableButton", 4, Draberix.Solus.Pdv.Application.ViewModels.Models.OrderCheckModels.Status.Available);
                SelectOnMap(host, cart, page, 4, null, Draberix.Solus.Pdv.Application.ViewModels.Models.OrderCheckModels.Status.Available);
                AddByBarcode(host, cart, page, "7891000100202");
                host.Until(() => cart.CartItems.Count == 1, "one item");
                shown = cart.CurrentOrderChecksMap;
                Element<Xamarin.Forms.Button>("NanoConfirmOrderCheckButton").SendClicked();
                host.Until(() => cart.OrderCheckMapIsVisible && cart.CurrentOrderChecksMap != shown && !cart.IsLoading, "the map again", 60);
                PickFilter("NanoFilterConsumingButton", 3, Busy);
                SelectOnMap(host, cart, page, 3, null, Busy);
                Tap("NanoLabelRightOrderCheck");
                Tap("NanoGridOrderCheckCloseButton");
                host.Until(() => cart.CartItems?.Count == 1 && !cart.OrderCheckMapIsVisible && !cart.OrderCheckIsVisible && !cart.IsLoading, "check 3's items in the cart", 60);
                Element<Xamarin.Forms.Button>("NanoGoToPaymentButton").SendClicked();
                foreach (var part in new[] { "2", "2.5" })
                {
                    host.Until(() => cart.PaymentGroups?.Any() == true && cart.PaymentIsVisible, "payment groups shown");
                    var groups = Element<Xamarin.Forms.CollectionView>("NanoListPaymentGroups");
                    groups.SelectedItem = null;
                    groups.SelectedItem = cart.PaymentGroups.First(n => n.Name == "Dinheiro");
                    Element<Telerik.XamarinForms.Input.RadEntry>("NanoChoosePaymentTextBox").Text = part;
                    confirm.SendClicked();
                    if (part == "2")
                        host.Until(() => cart.Payments?.Count == 1 && !cart.ConfirmOperationCommand.IsRunning, "2,00 paid, 2,50 left");
                }
                host.Until(() => host.Server.Posted("PosService/Sale").Count() == 2, "sale posted", 60);
                var sale = JObject.Parse(host.Server.Posted("PosService/Sale").Last().Body);
                Assert.Equal(new[] { 2.0, 2.5 }, sale["PaymentForms"].Select(n => (double)n["Value"]));
                host.Until(() => host.Server.Posted("OrderCheckHistory").Any(n => (int)JObject.Parse(n.Body)["OrderCheckCode"] == 3 && (string)JObject.Parse(n.Body)["Status"] == "Closed"), "check 3 closed to the ERP", 60);
                using (var http = new HttpClient())
                    Assert.Contains(JArray.Parse(await http.GetStringAsync("http://127.0.0.1:5005/api/OrderCheck/GetNewOrderCheckMovements?companyId=7&isEasyChoppEnabled=false")), n => (int)n["OrderCheckCode"] == 4 && (int)n["Status"] == 1);
            }
            finally
            {
                Xamarin.Forms.Application.Current = null;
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

        private const Draberix.Solus.Pdv.Application.ViewModels.Models.OrderCheckModels.Status Busy = Draberix.Solus.Pdv.Application.ViewModels.Models.OrderCheckModels.Status.Busy;

        /// <summary>Picks the check on the page's map, in the status given, once the map has been loaded again (a confirm reloads it in the background).</summary>
        private static void SelectOnMap(NanoHost host, CartViewModel cart, Draberix.Pdv.Nano.Pages.CartPage page, int code, object shownBefore, Draberix.Solus.Pdv.Application.ViewModels.Models.OrderCheckModels.Status status = default)
        {
            Draberix.Solus.Pdv.Application.ViewModels.ModelsView.OrderCheckMapModel check = null;
            host.Until(() =>
            {
                try
                {
                    return cart.CurrentOrderChecksMap != shownBefore && (check = cart.CurrentOrderChecksMap.FirstOrDefault(n => n.OrderCheckCode == code && n.Status == status)) != null;
                }
                catch (InvalidOperationException)
                {
                    return false;
                }
            }, "check " + code + " on the map", 60);
            var map = Xamarin.Forms.NameScopeExtensions.FindByName<Xamarin.Forms.CollectionView>(page, "NanoListOrderCheckMap");
            map.SelectedItem = null;
            map.SelectedItem = check;
            host.Until(() => cart.OrderCheckIsVisible && !cart.IsLoading, "check " + code + " open");
        }

        /// <summary>The product typed in the page's barcode field (again, until the catalogue has arrived), picked from the list once the search shows it alone.</summary>
        internal static void AddByBarcode(NanoHost host, CartViewModel cart, Draberix.Pdv.Nano.Pages.CartPage page, string barcode)
        {
            var entry = Xamarin.Forms.NameScopeExtensions.FindByName<Xamarin.Forms.Entry>(page, "NanoBarcodeEntry");
            CartItemModel found = null;
            host.Until(() =>
            {
                entry.Text = null;
                entry.Text = barcode;
                Thread.Sleep(500);
                // Not the classification tile the cleared field shows, nor the product found before.
                found = cart.CurrentItems?.Count == 1 ? cart.CurrentItems.ElementAtOrDefault(0) : null;
                return (found?.Reference as ProductModel)?.MainBarcode == barcode;
            }, barcode + " found", 60);
            Xamarin.Forms.NameScopeExtensions.FindByName<Xamarin.Forms.CollectionView>(page, "NanoListItems").SelectedItem = found;
            // The command takes no second selection while it runs, so the next item waits for this one to be added.
            host.Until(() => !cart.SelectItemCommand.IsRunning, barcode + " added");
        }

        /// <summary>The cashier opened with 100,00 from the page, then the page's map once the order checks are loaded.</summary>
        private static async Task OpenCashierAndMap(NanoHost host, CartViewModel cart, Draberix.Pdv.Nano.Pages.CartPage page)
        {
            T Element<T>(string name) where T : Xamarin.Forms.Element => Xamarin.Forms.NameScopeExtensions.FindByName<T>(page, name);
            await cart.InitializeTask.TaskCompleted;
            Element<Xamarin.Forms.Button>("NanoCashierOpenOrCloseButton").SendClicked();
            host.Until(() => cart.CashierOpeningIsVisible, "cashier opening");
            Element<Xamarin.Forms.Entry>("NanoTypedValueEntry").Text = "100";
            Element<Xamarin.Forms.Button>("NanoConfirmOperationButton").SendClicked();
            host.Until(() => cart.OperationState.CurrentCashierOpening?.Status == CashierOpeningModel.CashierStatus.Open, "cashier open");
            host.Until(() => cart.CurrentOrderChecks.Count > 0 && !cart.IsLoading, "order checks loaded");
            // The button's map load runs on its own; a check is picked once it is shown, as a load that ended after the
            // next confirmation would put back the map read before it (FillOrderCheckUpdate makes the checks missing from
            // its older read available again).
            var shown = cart.CurrentOrderChecksMap;
            Element<Xamarin.Forms.Button>("NanoOrderCheckMapButton").SendClicked();
            host.Until(() => cart.CurrentOrderChecksMap != shown, "the map button's map");
        }

        /// <summary>The ERP's data for a store with two POS (this one and another), order checks 1 to 20, two products (the coffee's classification with a note), a network printer on the given port.</summary>
        private static NanoHost Store(int printerPort = 0)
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
            host.Server.Set("PosService/Printer/7", new[] { new PrinterModel { Id = printerId, Name = "Interna", PrinterTypeName = "Android Bluetooth", WindowsPrinterName = "InnerPrinter" },
                new PrinterModel { Id = Guid.NewGuid(), Name = "Salao", PrinterTypeName = "ETHERNET", PrinterModelName = "TANCA", PrinterModelIsPanel = false, IpAddress = "127.0.0.1", Port = printerPort } });
            host.Server.Set("PosService/PointOfSale/7/Binded", new[] { new PosModel { Id = Guid.NewGuid(), Code = "4", Name = "Caixa 4" } });
            host.Server.Set("PosService/Collaborator/7", new[]
            {
                new CollaboratorModel { Id = Guid.NewGuid(), Name = "Maria", OperatorLogin = "maria", CanSell = true, CanOpenCash = true, CanCloseCash = true, CanCancelOrderCheck = true, CanBlockOrderCheck = true, CanTransferOrderCheck = true,
                    OperatorPassword = Convert.ToBase64String(encryption.Compress(encryption.GenerateHash("4321"))) },
                new CollaboratorModel { Id = Guid.NewGuid(), Name = "Joao", OperatorLogin = "joao", CanSell = true, CanOpenCash = true,
                    OperatorPassword = Convert.ToBase64String(encryption.Compress(encryption.GenerateHash("4321"))) }
            });
            var cashGroup = Guid.NewGuid();
            host.Server.Set("PosService/PaymentFormGroup/7", new[] { new PaymentFormGroupModel { Id = cashGroup, Name = "Dinheiro", AllowTef = false } });
            host.Server.Set("PosService/paymentForm/7", new[] { new PaymentFormModel { Id = Guid.NewGuid(), Name = "Dinheiro", PaymentTypeName = "Dinheiro", Groups = new[] { new PaymentFormGroupItem { Id = Guid.NewGuid(), PaymentFormGroupId = cashGroup, PaymentFormGroupName = "Dinheiro" } } } });
            var drinks = Guid.NewGuid();
            host.Server.Set("PosService/MarketingClassification/7", new[] { new MarketingClassificationModel { Id = drinks, Name = "Bebidas", Order = 1, Level = 1, RootId = drinks,
                ProductNotes = new[] { new ProductNote { Id = Guid.NewGuid(), ProductNoteId = Guid.NewGuid(), ProductNoteName = "Acucar" } } } });
            host.Server.Set("PosService/Products/7", new[]
            {
                new ProductModel { Id = Guid.NewGuid(), Name = "Cafe", ShortName = "Cafe", ProductUnitAcronym = "UN", ProductTypeName = "Produto", MainBarcode = "7891000100103", ProductUnitName = "UNIDADE", MarketingClassificationId = drinks, MainPrice = new ProductPriceModel { Sell = 4.5 }, MainFiscalRule = new ProductFiscalRuleModel() },
                new ProductModel { Id = Guid.NewGuid(), Name = "Pao de queijo", ShortName = "Pao de queijo", ProductUnitAcronym = "UN", ProductTypeName = "Produto", MainBarcode = "7891000100202", ProductUnitName = "UNIDADE", MainPrice = new ProductPriceModel { Sell = 5.25 }, MainFiscalRule = new ProductFiscalRuleModel() }
            });
            host.Server.Set("PosService/MovementType/7", new[] { "100", "101", "102", "103", "104", "200", "204", "211" }
                .Select(code => new MovementTypeModel { Id = Guid.NewGuid(), Code = code, Name = "Movimento " + code }).ToArray());
            host.Server.Set("OrderCheckConfig", new[] { new OrderCheckRegisterModel { CompanyId = 7, StartNumber = 1, EndNumber = 20, IsGroupCheck = false, IsActive = true } });
            return host;
        }

        /// <summary>Administrator login (the POS is bound), then the operator's login: the cart opens.</summary>
        private static async Task<CartViewModel> OperatorLogin(NanoHost host, string user = "maria")
        {
            await host.Start();
            var login = host.WaitFor<AdministratorLoginViewModel>();
            login.Email = "admin@loja.example";
            login.Password = "Senha123";
            // The store's one company and its one free POS are taken at once.
            await login.DoLoginCommand.ExecuteAsync();
            var operatorLogin = host.WaitFor<OperatorLoginViewModel>();
            operatorLogin.Username = user;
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
