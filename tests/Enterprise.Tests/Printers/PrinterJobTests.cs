/*
 * Drives each printer service implementation through the same set of documents and checks what
 * reaches the device. Documents maps a text each output must contain to a call on IPrinterService,
 * built from fixed header, sale and order-check samples. The Ethernet test reads each job from a
 * local TCP listener, and the Bluetooth layout test captures bytes in RecordingDevice. Other tests
 * cover the spooler path, an unreachable printer, a cancellation barcode, a long combo name and
 * the printer that prints nothing.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using Draberix.Printer.AndroidBluetooth.Application;
using Draberix.Printer.AndroidBluetooth.Infrastructure;
using Draberix.Printer.AndroidUsb.Application;
using Draberix.Printer.Application.Enums;
using Draberix.Printer.Application.Models;
using Draberix.Printer.Application.Services;
using Draberix.Printer.EthernetWin.Infrastructure.Services;
using Draberix.Printer.NanoSunmi.Application;
using Draberix.Printer.None.Infrastructure;
using Xunit;

namespace Enterprise.Tests.Printers
{
    public class PrinterJobTests
    {
        /// <summary>
        /// Fixed header, footer and dates are shared by every document so the outputs are
        /// repeatable.
        /// </summary>
        private static HeaderInformation Header() => new HeaderInformation
        {
            Header = new HeaderModel { TradingName = "Loja Teste", Cnpj = "12345678000199", Addresses = "Rua A, 10", Neighborhood = "Centro", CityName = "Cidade", ZipCode = "01000-000", StateRegistration = "SP" },
            Footer = new FooterModel { OperatorLogin = "op1", OperatorName = "Operador", PosCode = "7", PosVersion = "1.0" },
            EmissionDate = new DateTime(2026, 1, 2, 10, 0, 0),
            MovementDate = new DateTime(2026, 1, 2),
            CashierOpeningDateTime = new DateTime(2026, 1, 2, 8, 0, 0)
        };

        /// <summary>
        /// One item of quantity 2 at 12.5 totalling 25, paid with 25 in cash, so items, payments
        /// and total agree.
        /// </summary>
        private static Sale Sale() => new Sale
        {
            CfeNumber = "123", EmissionDate = new DateTime(2026, 1, 2, 10, 0, 0), TotalValue = 25, Consumer = new Consumer(),
            Items = new List<SaleItem> { new SaleItem { Barcode = "789", ProductName = "Cafe", ProductUnitAcronym = "UN", Quantity = 2, SellValue = 12.5, TotalValue = 25 } },
            Payments = new List<PaymentForm> { new PaymentForm { Name = "Dinheiro", PaymentGroupName = "Dinheiro", Value = 25, ReportedValue = 25 } }
        };

        /// <summary>
        /// Check 42 with one item totalling 25 and an empty service-charge list.
        /// </summary>
        private static OrderCheckModel OrderCheck() => new OrderCheckModel
        {
            OrderCheckCode = 42, HeadCount = 1, TotalValue = 25, SubTotalValue = 25, OrderCheckOpeningTime = new DateTime(2026, 1, 2, 9, 0, 0), TimeOfStay = "01:00",
            Items = new List<OrderCheckItemModel> { new OrderCheckItemModel { ProductShortName = "Cafe", ProductBarCode = "789", Quantity = 2, SellValue = 12.5, TotalValue = 25 } },
            ServiceCharge = new List<ServiceChargeModel>()
        };

        /// <summary>
        /// Builds a fresh dictionary per call, since one test adds a TEF entry. Each key is text
        /// the printed output must contain, such as the amount 111 passed to the cashier-opening
        /// call.
        /// </summary>
        private static Dictionary<string, Func<IPrinterService, Task<bool>>> Documents() => new Dictionary<string, Func<IPrinterService, Task<bool>>>
        {
            ["Cupom Gerencial"] = p => p.PrintSale(Header(), Sale()),
            ["111"] = p => p.PrintCashierOpening(Header(), 111),
            ["Totalizadores"] = p => p.PrintCashierClosure(new CashierClosureRequestModel
            {
                Header = Header().Header, Footer = Header().Footer, EmissionDate = DateTime.Now, MovementDate = DateTime.Today, CashierOpeningDateTime = DateTime.Today,
                CashierClosure = new CashierClosure { Payments = new List<PaymentForm> { new PaymentForm { Name = "Dinheiro", Value = 25, ReportedValue = 25 } }, Items = new List<Item>() },
                CashierClosureCustomerCredit = new CashierClosure { Payments = new List<PaymentForm>(), Items = new List<Item>() }
            }),
            ["222"] = p => p.PrintSupply(Header(), 222, 1),
            ["Sangria"] = p => p.PrintWithdrawal(Header(), 30, "troco", 1),
            ["CANCELAMENTO"] = p => p.PrintCancelSale(Header(), Sale()),
            ["CARTAO"] = p => p.PrintListOrderCheck(Header(), OrderCheck()),
            ["PEDIDO: 9A"] = p => p.PrintDeliveryOrder(new DeliveryOrder
            {
                CompanyName = "Loja Teste", HeaderInformation = Header(), PlatformCode = "IFOOD", ShortIntegrationId = "9A", TotalValue = 30, DeliveryFee = 5,
                OrderCustomer = new DeliveryOrderCustomer { Name = "Cliente" }, DeliveryAddress = new DeliveryOrderAddress { FormattedAddress = "Rua B, 1" },
                Items = new List<DeliveryOrderItem> { new DeliveryOrderItem { Name = "Pizza", Quantity = 1, TotalValue = 25 } },
                PaymentForms = new List<DeliveryOrderPayment> { new DeliveryOrderPayment { Name = "Online", GrossValue = 30, IsPrepaid = true } }
            }),
            ["Bolo"] = p => p.PrintItemTicket(Header(), new TicketModel { Items = new List<TicketModelItem> { new TicketModelItem { ItemName = "Bolo", ItemQuantity = 1, SellValue = 8 } } })
        };

        [Fact]
        public async Task EthernetPrinterServiceSendsEachDocumentToTheSocketPrinter()
        {
            // Port 0 lets the OS choose a free port.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            try
            {
                // PrinterConfiguration takes the port as a string.
                var port = ((IPEndPoint)listener.LocalEndpoint).Port.ToString();
                IPrinterService printer = new PrinterService(new PrinterConfiguration { Type = PrinterType.Ethernet, Host = "127.0.0.1", Port = port, PrinterManufactor = "TANCA" }, new LogService());

                var documents = Documents();
                // The TEF receipt is added only here; the other services are driven with the
                // shared set.
                documents["COMPROVANTE TEF"] = p => p.PrintTefReceipt(new List<string> { "COMPROVANTE TEF", "VALOR 25,00" }, true);
                foreach (var document in documents)
                {
                    // Each job is expected on its own connection, so there is one accept per
                    // document, started before printing so the connection is caught.
                    var client = listener.AcceptTcpClientAsync();
                    Assert.True(await document.Value(printer), document.Key);
                    using (var connection = await client)
                    using (var received = new MemoryStream())
                    {
                        // Reads until the service closes the socket, so the whole job is present
                        // before the key is searched.
                        await connection.GetStream().CopyToAsync(received);
                        Assert.Contains(document.Key, Encoding.UTF8.GetString(received.ToArray()));
                    }
                }
            }
            finally
            {
                listener.Stop();
            }
        }

        [Fact]
        public async Task EthernetPrinterServicePrintsThroughTheWindowsSpooler()
        {
            // The spooler stand-in sits beside the program; xunit runs a shadow copy of the assemblies.
            var spooler = typeof(Draberix.Printer.EthernetWin.Application.Services.WinDriveService).Assembly.Location;
            // Copies the built library next to the assembly only when it exists and the two
            // folders differ, overwriting any older copy.
            var built = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "libwinspool.Drv.so");
            if (File.Exists(built) && Path.GetDirectoryName(built) != Path.GetDirectoryName(spooler))
                File.Copy(built, Path.Combine(Path.GetDirectoryName(spooler), "libwinspool.Drv.so"), true);
            // A unique queue name, so the output file belongs to this run.
            var queue = "Caixa-" + Guid.NewGuid().ToString("N");
            IPrinterService printer = new PrinterService(new PrinterConfiguration { Type = PrinterType.Windows, Host = queue, WindowsPrinterName = queue, PrinterManufactor = "DARUMA" }, new LogService());

            Assert.True(await printer.PrintSale(Header(), Sale()));

            // The queue's output is read from a .prn file named after the queue in the winspool
            // temp folder.
            Assert.Contains("Cupom Gerencial", File.ReadAllText(Path.Combine("/tmp/winspool", queue + ".prn")));
        }

        [Fact]
        public async Task EthernetPrinterServiceReportsFailureWhenNoPrinterAnswers()
        {
            // The port is taken and released at once, so nothing listens on it and the connection
            // attempt fails.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var port = ((IPEndPoint)listener.LocalEndpoint).Port.ToString();
            listener.Stop();
            IPrinterService printer = new PrinterService(new PrinterConfiguration { Type = PrinterType.Ethernet, Host = "127.0.0.1", Port = port, PrinterManufactor = "BEMATECH" }, new LogService());

            // The failure is reported as false rather than as an exception.
            Assert.False(await printer.PrintSale(Header(), Sale()));
        }

        [Fact]
        public async Task AndroidBluetoothLayoutHandsEachDocumentToTheDevice()
        {
            var device = new RecordingDevice();
            // The device receives what the service sends, so the output can be searched per
            // document.
            IPrinterService printer = new AndroidBluetoothPrinterService(new PrinterConfiguration { WindowsPrinterName = "InnerPrinter" }, device);

            foreach (var document in Documents())
            {
                // Cleared per document, so each check sees only that document's bytes.
                device.Printed.Clear();
                Assert.True(await document.Value(printer), document.Key);
                Assert.Contains(document.Key, Encoding.UTF8.GetString(device.Printed.ToArray()));
            }
        }

        // A SAT cancellation slip on the Sunmi layout: its Code 128 barcodes (code set B, "{B") start with each 22-digit half of the access key.
        [Fact]
        public async Task SunmiSatCancellationBarcodesCarryTheAccessKeyHalves()
        {
            // A 44-digit access key, read by the test at offsets 0 and 22.
            const string chave = "35260112345678000199590001234560000123456789";
            var device = new RecordingDevice();
            var sale = Sale();
            sale.CouponQueryKey = chave;
            sale.CouponEmissionDate = "2026-01-02 10:00:00";

            Assert.True(await new SunmiPrinterService(device).PrintCancelSale(Header(), sale));
            string impresso = Encoding.UTF8.GetString(device.Printed.ToArray());
            // Only the first ten digits of each half are matched, each right after the code set B
            // marker.
            Assert.Contains("{B" + chave.Substring(0, 10), impresso);
            Assert.Contains("{B" + chave.Substring(22, 10), impresso);
        }

        // A kitchen ticket on the USB layout whose combo name is 38 characters long still prints.
        [Fact]
        public async Task UsbKitchenTicketTakesA38CharacterComboName()
        {
            // The combo name is exactly 38 characters long; only a true result is checked.
            var package = new RemotePrintingPackage
            {
                Title = "Mesa 5", PackageType = "Mesa", PosCode = "7", CreatedBy = "op1", CreatedOn = DateTime.Now,
                Items = new List<RemotePrintingItem> { new RemotePrintingItem { ComboId = 1, ComboName = "COMBO FAMILIA PIZZA GRANDE E REFRIGERA", ComboQuantity = 1, ProductName = "Pizza", Quantity = 1 } }
            };

            // A plain RecordingDevice absorbs the output.
            Assert.True(await new AndroidUsbPrinterService(new RecordingDevice()).PrintRemotePackage(package));
        }

        [Fact]
        public async Task NonePrinterAnswersEveryDocumentWithoutPrinting()
        {
            // Every document must still answer true.
            IPrinterService printer = new NonePrinterService(new PrinterConfiguration { Type = PrinterType.None });
            foreach (var document in Documents())
            {
                Assert.True(await document.Value(printer), document.Key);
            }
        }

        /// <summary>The Bluetooth device's ESC/POS formatting, with what it would send kept in memory.</summary>
        private class RecordingDevice : AndroidBluetoothPrinterDevice, IPrinterDevice
        {
            /// <summary>
            /// The base is given null; the two hiding methods below keep the output in Printed.
            /// </summary>
            public RecordingDevice() : base(null)
            {
            }

            public List<byte> Printed { get; } = new List<byte>();

            /// <summary>
            /// new only hides the base method. Re-implementing IPrinterDevice on this class makes
            /// calls through the interface reach these versions.
            /// </summary>
            public new Task<bool> Print(string text, string deviceName)
            {
                Printed.AddRange(Encoding.UTF8.GetBytes(text));
                return Task.FromResult(true);
            }

            /// <summary>
            /// Raw byte jobs are appended unchanged, and the completed task is returned as a plain
            /// Task.
            /// </summary>
            public new Task SendPrintByteArray(byte[] textByteArray, string deviceName)
            {
                Printed.AddRange(textByteArray);
                return Task.FromResult(true);
            }
        }
    }
}
