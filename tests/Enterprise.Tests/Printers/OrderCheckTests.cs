/*
 * Exercises the order-check application end to end inside one Autofac container whose ERP client
 * and connectivity check are replaced by loopback ones. Each test opens a check through
 * IOrderCheckServiceApplication and then watches the side effects on local listeners. Raw TCP
 * sockets act as network printers, a RecordingHttpServer on port 5501 receives KDS posts, and
 * another RecordingHttpServer collects ERP history posts. One test hosts the OWIN API and drives
 * it from the mobile POS service, and another reads the ticket-gate XML file. The cache
 * application name is set per instance and its folder is removed on disposal, which is why the
 * class runs in its own non-parallel collection.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using Akavache;
using Autofac;
using Autofac.Integration.WebApi;
using Draberix.OrderCheck.API;
using Draberix.OrderCheck.Application;
using Draberix.OrderCheck.Application.Contracts;
using Draberix.OrderCheck.Application.Model;
using Draberix.OrderCheck.Application.RequestModels;
using Draberix.OrderCheck.Application.Services;
using Draberix.OrderCheck.Infrastructure;
using Draberix.Solus.Pdv.Core.Helpers;
using Draberix.Solus.Pdv.Core.Validators;
using Draberix.Solus.Pdv.Infrastructure.Mobile.Services;
using LoopbackHttp;
using Microsoft.Owin.Hosting;
using Xunit;
using AppOrderCheck = Draberix.Solus.Pdv.Application.ViewModels.Models.OrderCheckModels;
using Status = Draberix.OrderCheck.Application.Enums.Status;

namespace Enterprise.Tests.Printers
{
    /// <summary>BlobCache.ApplicationName is process-wide: these tests run apart from every other class.</summary>
    [CollectionDefinition("BlobCache alone", DisableParallelization = true)]
    public class BlobCacheAlone
    {
    }

    /// <summary>
    /// Joins the collection above so no other test changes BlobCache.ApplicationName while these
    /// run.
    /// </summary>
    [Collection("BlobCache alone")]
    public class OrderCheckTests : IDisposable
    {
        /// <summary>
        /// Field initializers run before the constructor, so the ERP recorder is already listening
        /// when the container points its client at it.
        /// </summary>
        private readonly RecordingHttpServer _erp = new RecordingHttpServer(FreePort());
        private readonly IContainer _container;

        public OrderCheckTests()
        {
            // xUnit builds a new instance per test, so every test gets a fresh cache name,
            // container and ERP recorder.
            BlobCache.ApplicationName = "EnterpriseTests-OrderCheck-" + Guid.NewGuid().ToString("N");
            var builder = new ContainerBuilder();
            builder.RegisterModule(new ApplicationModule());
            builder.RegisterModule(new InfrastructureModule());
            // These are registered after the modules, so Autofac's last-registration default makes
            // them the resolved services. ERP calls go to the recorder's api path, and
            // connectivity is always reported as up.
            builder.RegisterInstance<IApiService>(new LoopbackErp(_erp.Address + "api"));
            builder.RegisterInstance<IConnectivityService>(new LoopbackOnly());
            // The API controllers are needed when the OWIN host resolves them through
            // Startup.Container.
            builder.RegisterApiControllers(typeof(Startup).Assembly);
            _container = builder.Build();
        }

        public void Dispose()
        {
            _container.Dispose();
            _erp.Dispose();
            // Recursively removes the folder under local application data named after this
            // instance's cache name.
            Directory.Delete(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), BlobCache.ApplicationName), true);
        }

        /// <summary>
        /// Binding to port 0 makes the OS pick a free port, which is read from the endpoint and
        /// released for the caller to reuse.
        /// </summary>
        private static int FreePort()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        /// <summary>
        /// Builds an item with fresh ids, routed to two printers with origin Salao: an ETHERNET one
        /// on the given port and a TELA one on the HTTP listener at port 5501 with monitor 3. The
        /// barcode is 789 plus the name length, so Cafe gives 7894.
        /// </summary>
        private static OrderCheckItemModel Item(string name, double value, int kitchenPort) => new OrderCheckItemModel
        {
            OrderCheckItemId = Guid.NewGuid(), ProductId = Guid.NewGuid(), ProductBarCode = "789" + name.Length, ProductShortName = name, ProductUnityAcronym = "UN",
            Quantity = 1, SellValue = value, TotalValue = value, PrintOut = true,
            Printers = new List<ProductPrinterModel>
            {
                new ProductPrinterModel { PrinterId = Guid.NewGuid(), PrinterName = "Cozinha", PrinterTypeName = "ETHERNET", PrinterModelName = "TANCA", IpAddress = "127.0.0.1", Port = kitchenPort, OrderOriginName = "Salao" },
                new ProductPrinterModel { PrinterId = Guid.NewGuid(), PrinterName = "Tela", PrinterTypeName = "TELA", IpAddress = "http://127.0.0.1:5501", MonitorCode = 3, OrderOriginName = "Salao" }
            }
        };

        [Fact]
        public async Task OrderCheckIsOpenedFilledPaidAndClosedWithItsOrdersRelayed()
        {
            var app = _container.Resolve<IOrderCheckServiceApplication>();
            // Port 0 again; the chosen port is passed into Item so the kitchen slip comes to this
            // listener.
            var kitchenPrinter = new TcpListener(IPAddress.Loopback, 0);
            kitchenPrinter.Start();
            var kitchenPort = ((IPEndPoint)kitchenPrinter.LocalEndpoint).Port;
            // Listens on the port the TELA printer names, so KDS posts land in its Requests queue.
            using (var kds = new RecordingHttpServer(5501))
            {
                try
                {
                    // The accept starts before the order is posted, so the print connection is not
                    // missed.
                    var printed = kitchenPrinter.AcceptTcpClientAsync();
                    var opened = await app.PostOrderCheckMovement(new OrderCheckRequestModel
                    {
                        OrderCheck = new OrderCheckModel { CompanyId = 1, OrderCheckCode = 10, OrderCheckId = Guid.NewGuid(), Status = Status.Busy, HeadCount = 1, OrderCheckOpeningTime = DateTime.UtcNow, Items = new List<OrderCheckItemModel> { Item("Cafe", 5, kitchenPort) } },
                        OringinName = "Salao", PosCode = "7", CreatedBy = "garcom", PackageType = PackageTypes.OrderCheck
                    });
                    Assert.True(opened.Sucess, opened.ErrorMessage);

                    using (var client = await printed)
                    using (var received = new MemoryStream())
                    {
                        // CopyToAsync reads until the printer side closes the connection, so the
                        // whole slip is captured before it is searched.
                        await client.GetStream().CopyToAsync(received);
                        Assert.Contains("Cafe", Encoding.UTF8.GetString(received.ToArray()));
                    }
                    // Waits up to 20 seconds for the first KDS post.
                    Assert.True(kds.Requests.TryTake(out var kdsOrder, TimeSpan.FromSeconds(20)));
                    Assert.Equal("/api/Kds/SaleOrder", kdsOrder.Path);
                    Assert.Contains("Cafe", kdsOrder.Body);

                    var current = await app.GetOrderCheckMovement(10);
                    // The second post carries the current check plus NewItems, flagged as a POS
                    // request with a different origin.
                    var added = await app.PostOrderCheckMovement(new OrderCheckRequestModel
                    {
                        OrderCheck = current, IsPosRequest = true, NewItems = new List<OrderCheckItemModel> { Item("Bolo", 8, kitchenPort) },
                        OringinName = "Outro", PosCode = "7", PackageType = PackageTypes.OrderCheck
                    });
                    Assert.True(added.Sucess, added.ErrorMessage);
                    // 5 for Cafe plus 8 for Bolo gives 13.
                    Assert.Equal(13, (await app.GetOrderCheckMovement(10)).TotalValue);

                    Assert.True(await app.PostOrderCheckStatus(new OrderCheckStatusRequestModel { OrderCheckCode = 10, HeadCount = 2, Observation = "janela" }));
                    // Sends an empty service-charge list. The check is then expected in InPayment,
                    // with the head count of 2 set by the status call just before.
                    Assert.True(await app.PostOrderCheckPaymentList(new OrderCheckListRequestModel { OrderCheck = new OrderCheckModel { OrderCheckCode = 10 }, ServiceCharges = new List<ServiceChargeModel>() }));
                    var paying = await app.GetOrderCheckMovement(10);
                    Assert.Equal(Status.InPayment, paying.Status);
                    Assert.Equal(2, paying.HeadCount);

                    // Closing must reach the ERP recorder as an OrderCheckHistory post whose JSON
                    // carries both the closed status and the head count of 2.
                    Assert.True(await app.PostHistoryOfOrderCheckMovement(new OrderCheckListRequestModel { OrderCheck = new OrderCheckModel { OrderCheckCode = 10, Status = Status.Closed } }));
                    Assert.True(Received(_erp, n => n.Path == "/api/OrderCheckHistory" && n.Body.Contains("\"Status\":\"Closed\"") && n.Body.Contains("\"HeadCount\":2")));
                }
                finally
                {
                    // Stopping the listener in finally frees the port even when an assertion
                    // fails.
                    kitchenPrinter.Stop();
                }
            }
        }

        [Fact]
        public async Task OrderCheckStatusEventWritesTheTicketGateFile()
        {
            // A unique temp folder, kept with a trailing separator as handed to FillConfiguration.
            var folder = Path.Combine(Path.GetTempPath(), "ticketgate-" + Guid.NewGuid().ToString("N")) + Path.DirectorySeparatorChar;
            Directory.CreateDirectory(folder);
            // The configuration is filled before the status call, which is the step expected to
            // write the file.
            _container.Resolve<ITicketGateConfigurationService>().FillConfiguration(folder);
            var app = _container.Resolve<IOrderCheckServiceApplication>();
            await app.PostOrderCheckMovement(new OrderCheckRequestModel { OrderCheck = new OrderCheckModel { CompanyId = 1, OrderCheckCode = 21, OrderCheckId = Guid.NewGuid(), Status = Status.Busy } });

            Assert.True(await app.PostOrderCheckStatus(new OrderCheckStatusRequestModel { OrderCheckCode = 21, HeadCount = 1, UseTicketGate = true }));

            // The file name is the check code plus the event letter. Inside the file, the code is
            // padded to four digits, so 21 becomes 0021.
            var xml = File.ReadAllText(Path.Combine(folder, "21_C.xml"));
            Assert.Contains("ID_COMANDA=\"0021\"", xml);
            Assert.Contains("EVENTO=\"C\"", xml);
            Directory.Delete(folder, true);
        }

        [Fact]
        public async Task TheMobilePosOpensAnOrderCheckThroughTheServiceApi()
        {
            string address = "http://127.0.0.1:" + FreePort();
            // Startup reads its container from this static property. It is set before WebApp.Start
            // and cleared in finally, so it does not outlive this test.
            Startup.Container = _container;
            try
            {
                // Hosts the API on a free loopback port for the duration of the using block.
                using (WebApp.Start<Startup>(address))
                {
                    // The mobile POS's own order-check service on its remote path (localService = false), as CartViewModel opens a check.
                    var mobile = new OrderCheckService(new EncryptionValidator(), new DistinctPropertyValidator(), new OrderCheckDataService(null, new TimeZoneConverter()));
                    var check = new AppOrderCheck.OrderCheckModel
                    {
                        OrderCheckCode = 30, Status = AppOrderCheck.Status.NotFound, HeadCount = 2,
                        Items = new List<AppOrderCheck.OrderCheckItemModel> { new AppOrderCheck.OrderCheckItemModel { OrderCheckItemId = Guid.NewGuid(), ProductId = Guid.NewGuid(), ProductShortName = "Suco", Quantity = 1, SellValue = 6, TotalValue = 6 } }
                    };
                    // Converts the mobile check model into a request carrying the strings Salao,
                    // Loja, 7 and garcom; the four false flags are passed as they stand.
                    var request = mobile.FillOrderCheckRequest(check, null, null, "Salao", "Loja", "7", "garcom", false, false, false, false);

                    // Saving and reading back both go through the hosted API at address. The
                    // assertions therefore confirm that code 30, head count 2 and the single Suco
                    // item survived the round trip.
                    Assert.True(await mobile.SaveOrderCheckOpen(request, 1, Guid.NewGuid(), address, null, false));

                    var opened = await mobile.GetOrderCheckMovement(30, address, false);
                    Assert.True(opened.ResultOk);
                    Assert.Equal(30, opened.OrderCheckCode);
                    Assert.Equal(2, opened.HeadCount);
                    Assert.Equal("Suco", Assert.Single(opened.Items).ProductShortName);
                }
            }
            finally
            {
                Startup.Container = null;
            }
        }

        // The bar printer is set on one item with no origin (null) and on the next with an empty origin: both items come out
        // on it in one order slip.
        [Fact]
        public async Task ItemsOfOnePrinterWithNullAndEmptyOriginPrintInOneSlip()
        {
            var app = _container.Resolve<IOrderCheckServiceApplication>();
            var printer = new TcpListener(IPAddress.Loopback, 0);
            printer.Start();
            try
            {
                var bar = new ProductPrinterModel { PrinterId = Guid.NewGuid(), PrinterName = "Bar", PrinterTypeName = "ETHERNET", PrinterModelName = "TANCA", IpAddress = "127.0.0.1", Port = ((IPEndPoint)printer.LocalEndpoint).Port };
                var suco = Item("Suco", 6, 0);
                suco.Printers = new List<ProductPrinterModel> { bar };
                var agua = Item("Agua", 4, 0);
                // Same PrinterId and port as bar, differing only in OrderOriginName being empty
                // where the first item's is null.
                agua.Printers = new List<ProductPrinterModel> { new ProductPrinterModel { PrinterId = bar.PrinterId, PrinterName = "Bar", PrinterTypeName = "ETHERNET", PrinterModelName = "TANCA", IpAddress = "127.0.0.1", Port = bar.Port, OrderOriginName = "" } };
                var printed = printer.AcceptTcpClientAsync();

                var opened = await app.PostOrderCheckMovement(new OrderCheckRequestModel
                {
                    OrderCheck = new OrderCheckModel { CompanyId = 1, OrderCheckCode = 13, OrderCheckId = Guid.NewGuid(), Status = Status.Busy, OrderCheckOpeningTime = DateTime.UtcNow, Items = new List<OrderCheckItemModel> { suco, agua } },
                    OringinName = "Salao", PosCode = "7", PackageType = PackageTypes.OrderCheck
                });

                Assert.True(opened.Sucess, opened.ErrorMessage);
                // Only one connection is accepted, so both item names must arrive on that single
                // slip. The wait is capped at 30 seconds.
                Assert.True(printed.Wait(30000), "slip printed");
                using (var client = printed.Result)
                using (var received = new MemoryStream())
                {
                    await client.GetStream().CopyToAsync(received);
                    Assert.Contains("Agua", Encoding.UTF8.GetString(received.ToArray()));
                    Assert.Contains("Suco", Encoding.UTF8.GetString(received.ToArray()));
                }
            }
            finally
            {
                printer.Stop();
            }
        }

        // Table 5's tab (a group) with check 12 linked: blocking the table blocks the check, and the ERP gets the check blocked.
        [Fact]
        public async Task BlockingATableSendsItsLinkedCheckToTheErp()
        {
            var app = _container.Resolve<IOrderCheckServiceApplication>();
            // Check 12 is opened on table 5 with no items.
            var opened = await app.PostOrderCheckMovement(new OrderCheckRequestModel { OrderCheck = new OrderCheckModel { CompanyId = 1, OrderCheckCode = 12, OrderCheckId = Guid.NewGuid(), Status = Status.Busy, TableNumber = 5, OrderCheckOpeningTime = DateTime.UtcNow } });
            Assert.True(opened.Sucess, opened.ErrorMessage);

            // The status request addresses code 5, the table number, while the ERP assertion looks
            // for check 12.
            Assert.True(await app.PostOrderCheckStatus(new OrderCheckStatusRequestModel { OrderCheckCode = 5, IsBlocked = true }));

            Assert.True(Received(_erp, n => n.Path == "/api/OrderCheckHistory" && n.Body.Contains("\"OrderCheckCode\":12") && n.Body.Contains("\"IsBlocked\":true")));
        }

        /// <summary>
        /// Drains the recorder's queue, waiting up to 20 seconds for each next request, and returns
        /// true at the first match. Requests taken before the match are discarded, and it returns
        /// false once 20 seconds pass with nothing new.
        /// </summary>
        private static bool Received(RecordingHttpServer server, Func<RecordedRequest, bool> match)
        {
            while (server.Requests.TryTake(out var request, TimeSpan.FromSeconds(20)))
            {
                if (match(request)) return true;
            }
            return false;
        }

        /// <summary>The ERP API on the loopback stand-in.</summary>
        private class LoopbackErp : IApiService
        {
            private readonly ISolusService _service;

            public LoopbackErp(string address)
            {
                // One Refit client over the given base address serves every priority.
                _service = Refit.RestService.For<ISolusService>(new HttpClient { BaseAddress = new Uri(address) });
            }

            public ISolusService Speculative => _service;
            public ISolusService UserInitiated => _service;
            public ISolusService Background => _service;
        }

        /// <summary>Only loopback servers are reachable here.</summary>
        private class LoopbackOnly : IConnectivityService
        {
            /// <summary>
            /// Always reports a connection.
            /// </summary>
            public Task<bool> IsConnected() => Task.FromResult(true);
        }
    }
}
