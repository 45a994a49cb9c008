/*
 * Runs the delivery API service in its own AppDomain against a freshly created SQL Server database
 * for each test. The tests post order JSON to its Delivery controller and check the resulting
 * rows, stock, receivables and print files. RunningService builds the schema from the repository
 * script, seeds one product with stock 10 and one payment form, writes a patched copy of the
 * service's config and starts the service. Disposing it stops the service, unloads the domain and
 * deletes the config and print folder. Bin locates the built service and ServiceConfig rewrites
 * its appSettings; one test also starts an external hub process and sends orders through it.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Threading;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Xml;
using System.Data.SqlClient;
using System.Net.Http;
using System.Text;
using Dapper;
using Draberix.Delivery.Ifood.API;
using Xunit;

namespace Enterprise.Tests.Mobile
{
    /// <summary>
    /// The iFood delivery API (085) as Program.Main starts it (Service → Startup on http://localhost:5500), on a fresh
    /// database in the SQL Server stand-in (127.0.0.1:1433).
    /// </summary>
    [Collection("Mobile")]
    public class IfoodDeliveryTests
    {
        /// <summary>
        /// Server used both by the tests' own connections and, through the connection string
        /// written into the config copy, by the service.
        /// </summary>
        const string SqlServer = "127.0.0.1";

        [Fact]
        public void AnOrderForAnUnknownProductIsRefusedWithTheServiceMessage()
        {
            // Eight hex characters of a GUID give this test its own database name. Pooling=false
            // makes each Dispose close the physical connection.
            string db = "ifood_" + Guid.NewGuid().ToString("N").Substring(0, 8);
            using (var c = new SqlConnection("Data Source=" + SqlServer + ";Initial Catalog=" + db + ";User ID=sa;Password=sa;Pooling=false"))
            {
                // Only a handful of tables are created by hand here, unlike RunningService, which
                // runs the full schema script. CDPRODUTOS holds barcode '1' only, so the order's
                // barcode 999 matches no product.
                c.Execute("CREATE TABLE EMPRESA (ID_EMPRESA INT)");
                c.Execute("CREATE TABLE PARAM_VENDAS (HRMOVTO TIME, PED_LANC_FIN VARCHAR(1), PED_ALTER_ESTQ VARCHAR(1), TRUNCAR_VLR_PROD VARCHAR(1))");
                c.Execute("CREATE TABLE PARAM_GERAL (PATH_IMP_REMOTA VARCHAR(255))");
                c.Execute("CREATE TABLE PEDIDO (CODPEDIDO INT, CODPEDIDO_IFOOD VARCHAR(60), TIPO_INTEGRACAO VARCHAR(20))");
                c.Execute("CREATE TABLE CDPRODUTOS (CODBARRA VARCHAR(20), DESCRICAO VARCHAR(60), INATIVO VARCHAR(1))");
                c.Execute("INSERT INTO EMPRESA VALUES (1)");
                // PED_LANC_FIN and PED_ALTER_ESTQ are 'N' here, while RunningService sets both to
                // 'S'.
                c.Execute("INSERT INTO PARAM_VENDAS VALUES (@h, 'N', 'N', 'N')", new { h = TimeSpan.FromHours(6) });
                c.Execute("INSERT INTO PARAM_GERAL VALUES (@p)", new { p = Path.GetTempPath() });
                c.Execute("INSERT INTO CDPRODUTOS VALUES ('1', 'PIZZA', 'N')");
            }
            // The service's own config with this database, in the field order 087 reads; no hub address, so no hub.
            // It runs in an application domain of its own, from its own folder, as in its own process (its OWIN
            // start loads every assembly of the folder, and Web API looks for controllers in each).
            string bin = Bin();
            // No hub URL is passed, so ServiceConfig removes the hub setting from the copy.
            string config = ServiceConfig(bin, "Persist Security Info=False;User ID=sa;Password=sa;Initial Catalog=" + db + ";Encrypt=False;Data Source=" + SqlServer);
            // ApplicationBase points at the service's build folder and ConfigurationFile at the
            // patched copy, so configuration reads inside the domain see this test's database.
            AppDomain domain = AppDomain.CreateDomain("ifood", null, new AppDomainSetup { ApplicationBase = bin, ConfigurationFile = config });
            // The Service is created inside the new domain from its assembly and type names;
            // StartService and StopService are called on what comes back.
            var service = (Service)domain.CreateInstanceAndUnwrap(typeof(Service).Assembly.FullName, typeof(Service).FullName);
            service.StartService(new string[0]);
            try
            {
                // One item whose barcode 999 is absent from CDPRODUTOS. The service must answer
                // 400 with a message naming both the order code and the barcode.
                string order = "{\"IFoodCode\":\"A1\",\"IFoodShortCode\":\"1\",\"EmissionDate\":\"2026-12-13T12:00:00Z\",\"EmissionTime\":\"2026-12-13T12:00:00Z\",\"TotalValue\":15,\"Type\":\"DELIVERY\","
                    + "\"Client\":{\"CODCLI_IFOOD\":\"77\",\"RAZAOSOCIAL\":\"ANA\"},\"Items\":[{\"BarCode\":\"999\",\"Quantity\":3,\"SellPrice\":5}],"
                    + "\"DeliveryOrderPaymentsRequest\":[{\"Name\":\"DINHEIRO\",\"Value\":15,\"TotalPaid\":20,\"IsOnlinePayment\":false}]}";
                using (var http = new HttpClient())
                {
                    var answer = http.PostAsync("http://localhost:5500/api/Delivery/SaveOrder", new StringContent(order, Encoding.UTF8, "application/json")).Result;
                    string body = answer.Content.ReadAsStringAsync().Result;
                    Assert.Equal(400, (int)answer.StatusCode);
                    Assert.Contains("Pedido IFoodCode(A1), produto não encontrado Barcode(999)", body);
                }
            }
            finally
            {
                // Teardown order: stop the service, unload its domain, then delete the temporary
                // config.
                service.StopService();
                AppDomain.Unload(domain);
                File.Delete(config);
            }
        }

        /// <summary>
        /// Shared order: one line of barcode '1' (seeded product 7), quantity 3 at 5 each, total
        /// 15, paid 15 in cash with 20 handed over. Other tests derive variants with string
        /// Replace, so the replaced fragments must match this text exactly.
        /// </summary>
        const string OrderB2 = "{\"IFoodCode\":\"B2\",\"IFoodShortCode\":\"2\",\"EmissionDate\":\"2026-12-13T12:00:00Z\",\"EmissionTime\":\"2026-12-13T12:00:00Z\",\"TotalValue\":15,\"Type\":\"DELIVERY\","
            + "\"Client\":{\"CODCLI_IFOOD\":\"77\",\"RAZAOSOCIAL\":\"ANA\"},\"Items\":[{\"BarCode\":\"1\",\"Quantity\":3,\"SellPrice\":5}],"
            + "\"DeliveryOrderPaymentsRequest\":[{\"Name\":\"DINHEIRO\",\"Value\":15,\"TotalPaid\":20,\"IsOnlinePayment\":false}]}";

        [Fact]
        public void AnOrderForAKnownProductIsSavedWithItsItems()
        {
            // Each RunningService has its own database, print folder and service domain, all
            // released by using.
            using (var service = new RunningService())
            {
                // Post asserts status 200 by default, so a refused order fails here with the
                // response body in the message.
                service.Post("SaveOrder", OrderB2);
                using (var c = service.Connect())
                {
                    // 3 × 5 = 15 is stored as the order total. The item row is reached through the
                    // internal CODPEDIDO, with product code 7 from the seed.
                    Assert.Equal(15m, c.QueryFirst<decimal>("SELECT VLRTOTAL FROM PEDIDO WHERE CODPEDIDO_IFOOD = 'B2'"));
                    Assert.Equal(3m, c.QueryFirst<decimal>("SELECT I.QTDE FROM PEDIDOITEM I INNER JOIN PEDIDO P ON P.CODPEDIDO = I.CODPEDIDO WHERE P.CODPEDIDO_IFOOD = 'B2' AND I.CODPROD = 7"));
                    // The payment is recorded under the store's own form (DINHEIRO), with what was handed over.
                    var payment = c.QueryFirst("SELECT F.CODFORMA, F.VLRFORMAPGTO, F.VLRFORMAPGTO_USER FROM PEDIDOFORMAPGTO F INNER JOIN PEDIDO P ON P.CODPEDIDO = F.CODPEDIDO WHERE P.CODPEDIDO_IFOOD = 'B2'");
                    // CODFORMA 1 is the seeded DINHEIRO form. VLRFORMAPGTO holds the order value
                    // 15 and VLRFORMAPGTO_USER the 20 handed over.
                    Assert.Equal(1, (int)payment.CODFORMA);
                    Assert.Equal(15m, (decimal)payment.VLRFORMAPGTO);
                    Assert.Equal(20m, (decimal)payment.VLRFORMAPGTO_USER);
                    // The stock goes down by the quantity sold, with its movement.
                    Assert.Equal(7m, c.QueryFirst<decimal>("SELECT ESTOATU FROM CDPRODUTOS WHERE CODBARRA = '1'"));
                    // Seeded stock 10 minus quantity 3 leaves the 7 checked above, and the
                    // movement row is typed 'S'.
                    Assert.Equal("S", c.QueryFirst<string>("SELECT TIPO FROM MOV_ESTOQUE WHERE CODBARRA = '1'"));
                    // The new customer is created, and the order's receivable (PED_LANC_FIN = 'S') is written for it.
                    int codcli = c.QueryFirst<int>("SELECT CODCLI FROM CDCLIENTES WHERE CODCLI_IFOOD = '77' AND RAZAOSOCIAL = 'ANA'");
                    // The receivable's IDREF points to the order's CODPEDIDO, and its CODCLI to
                    // the customer found just above.
                    Assert.Equal(15m, c.QueryFirst<decimal>("SELECT F.VLRTITULO FROM LANC_FIN F INNER JOIN PEDIDO P ON P.CODPEDIDO = F.IDREF WHERE P.CODPEDIDO_IFOOD = 'B2' AND F.CODCLI = @codcli", new { codcli }));
                }
                // The kitchen print package went to the remote print folder.
                Assert.Single(Directory.GetFiles(service.Remote, "PED_*.xml"));
            }
        }

        [Fact]
        public void AnOrderWithTheSameProductOnTwoLines_TakesBothQuantitiesOffTheStock()
        {
            using (var service = new RunningService())
            {
                // Two lines of the same barcode, quantities 1 and 2 (the second with an
                // observation), replace the single line of 3. 10 − (1 + 2) = 7, the same stock as
                // one line of 3.
                service.Post("SaveOrder", OrderB2.Replace("\"Items\":[{\"BarCode\":\"1\",\"Quantity\":3,\"SellPrice\":5}]",
                    "\"Items\":[{\"BarCode\":\"1\",\"Quantity\":1,\"SellPrice\":5},{\"BarCode\":\"1\",\"Quantity\":2,\"SellPrice\":5,\"Observation\":\"SEM CEBOLA\"}]"));
                using (var c = service.Connect())
                    Assert.Equal(7m, c.QueryFirst<decimal>("SELECT ESTOATU FROM CDPRODUTOS WHERE CODBARRA = '1'"));
            }
        }

        [Fact]
        public void AnOrderPaidByCardOnDelivery_IsRecordedUnderTheStoreCardFormWithItsBrand()
        {
            using (var service = new RunningService())
            {
                using (var c = service.Connect())
                {
                    // A second payment form and a card administrator tied to it (CODFORMAPGTO = 2)
                    // are added before the order is posted.
                    c.Execute("INSERT INTO CDFORMAPGTO (CODFORMA, DESCRICAO) VALUES (2, 'CARTAO')");
                    c.Execute("INSERT INTO CDADMINISTRADORAS (CODADMINISTRADORA, INATIVO, CODFORMAPGTO, NOME) VALUES (3, 'N', 2, 'VISA')");
                }
                // The payment name becomes a card name containing the administrator's NOME, with
                // TotalPaid equal to the value. The order names no form or administrator code, yet
                // form 2 and administrator 3 are expected on the recorded payment.
                service.Post("SaveOrder", OrderB2.Replace("{\"Name\":\"DINHEIRO\",\"Value\":15,\"TotalPaid\":20,", "{\"Name\":\"VISA (MÁQUINA)\",\"Value\":15,\"TotalPaid\":15,"));
                using (var c = service.Connect())
                {
                    var payment = c.QueryFirst("SELECT F.CODFORMA, F.CODADMINISTRADORA FROM PEDIDOFORMAPGTO F INNER JOIN PEDIDO P ON P.CODPEDIDO = F.CODPEDIDO WHERE P.CODPEDIDO_IFOOD = 'B2'");
                    Assert.Equal(2, (int)payment.CODFORMA);
                    Assert.Equal(3, (int)payment.CODADMINISTRADORA);
                }
            }
        }

        [Fact]
        public void ASavedOrderIsCancelled_ItsStockComesBackAndItsReceivableIsCancelled()
        {
            using (var service = new RunningService())
            {
                // Saved first so that there is something to cancel.
                service.Post("SaveOrder", OrderB2);
                // CancelOrder is posted with the very same body as SaveOrder.
                service.Post("CancelOrder", OrderB2);
                using (var c = service.Connect())
                {
                    Assert.Equal("CA", c.QueryFirst<string>("SELECT STATUS FROM PEDIDO WHERE CODPEDIDO_IFOOD = 'B2'"));
                    Assert.Equal("CA", c.QueryFirst<string>("SELECT I.STATUS FROM PEDIDOITEM I INNER JOIN PEDIDO P ON P.CODPEDIDO = I.CODPEDIDO WHERE P.CODPEDIDO_IFOOD = 'B2'"));
                    // Cancelling returns the 3 units: 7 + 3 = 10, with an entry movement 'E' of 3
                    // next to the earlier 'S'.
                    Assert.Equal(10m, c.QueryFirst<decimal>("SELECT ESTOATU FROM CDPRODUTOS WHERE CODBARRA = '1'"));
                    Assert.Equal(3m, c.QueryFirst<decimal>("SELECT QTDE FROM MOV_ESTOQUE WHERE CODBARRA = '1' AND TIPO = 'E'"));
                    Assert.Equal("CA", c.QueryFirst<string>("SELECT F.STATUS FROM LANC_FIN F INNER JOIN PEDIDO P ON P.CODPEDIDO = F.IDREF WHERE P.CODPEDIDO_IFOOD = 'B2'"));
                }
                // The kitchen gets the cancellation.
                Assert.Contains(Directory.GetFiles(service.Remote, "PED_*.xml"), n => File.ReadAllText(n).Contains("CANC. PEDIDO"));
            }
        }

        [Fact]
        public void ASavedOrderIsPrintedAgain()
        {
            using (var service = new RunningService())
            {
                service.Post("SaveOrder", OrderB2);
                // PrintOrder needs only the order code in its body.
                service.Post("PrintOrder", "{\"IFoodCode\":\"B2\"}");
                var printed = Directory.GetFiles(service.Remote, "PED_*.xml").Select(File.ReadAllText).ToList();
                // Two print files: the one written by SaveOrder and the reprint.
                Assert.Equal(2, printed.Count);
                Assert.Contains(printed, n => n.Contains("REIMP. PEDIDO") && n.Contains("PIZZA"));
            }
        }

        [Fact]
        public void UpdateOrderAnswersForASavedOrder_AndRefusesAnUnknownOne()
        {
            using (var service = new RunningService())
            {
                service.Post("SaveOrder", OrderB2);
                service.Post("UpdateOrder", OrderB2);
                // Replacing the quoted code with Z9 yields an order never saved, so UpdateOrder
                // must answer 400 with the not-found message.
                var unknown = service.Post("UpdateOrder", OrderB2.Replace("\"B2\"", "\"Z9\""), 400);
                Assert.Contains("Pedido Ifood 'Z9' não foi encontrado.", unknown);
            }
        }

        [Fact]
        public void AnOrderWithAnItemObservationSentByTheOrderCenterHub_IsSavedPrintedAndCancelled_AndItsStatusIsReported()
        {
            // The hub stand-in (stubs/OrderCenterHub, built with the solution), which also answers the OrderCenter API and its sign-in.
            var hub = Process.Start(new ProcessStartInfo("dotnet", "\"" + Path.Combine(Bin(), "../../../stubs/OrderCenterHub/bin/Debug/OrderCenterHub.dll") + "\" 5611")
                { UseShellExecute = false, RedirectStandardOutput = true });
            // Set when the hub's output reports that company 1's service connected. The test waits
            // on it before sending orders.
            var companyConnected = new ManualResetEventSlim();
            hub.OutputDataReceived += (s, e) => { if (e.Data?.Contains("company 1 service connected") == true) companyConnected.Set(); };
            // Starts the asynchronous reads of the redirected output; without this call the
            // handler above never runs.
            hub.BeginOutputReadLine();
            try
            {
                // The hub URL and API base go into the config, so the service connects to the hub
                // process started above and reports statuses to that same process.
                using (var service = new RunningService("http://127.0.0.1:5611/hubs/ordercenter", "http://127.0.0.1:5611"))
                using (var http = new HttpClient())
                {
                    // Fails with the given message if the hub does not report the connection
                    // within 30 seconds.
                    Assert.True(companyConnected.Wait(TimeSpan.FromSeconds(30)), "service connected to the hub");
                    var id = Guid.NewGuid();
                    // Hub-format order: its IntegrationId H1 is what the later queries find as
                    // CODPEDIDO_IFOOD. The item carries a lower-case observation that the print
                    // file must show in upper case.
                    string order = "{\"Id\":\"" + id + "\",\"CompanyId\":1,\"CreatedOn\":\"2026-12-13T12:00:00Z\",\"PlatformCode\":\"ifood\",\"IntegrationId\":\"H1\",\"ShortIntegrationId\":\"1\","
                        + "\"OrderDate\":\"2026-12-13T12:00:00Z\",\"DeliveryDate\":\"2026-12-13T12:40:00Z\",\"StatusCode\":\"PLC\",\"TotalValue\":15,\"OrderCustomer\":{\"Code\":\"88\",\"Name\":\"BIA\"},"
                        + "\"Items\":[{\"Id\":\"" + Guid.NewGuid() + "\",\"Name\":\"PIZZA\",\"ProductBarcode\":\"1\",\"Observations\":\"sem cebola\",\"Quantity\":3,\"SellValue\":5}],\"PaymentForms\":[{\"Name\":\"DINHEIRO\",\"Value\":15,\"ChangeValue\":5}]}";
                    // Each hub order's status goes back to the OrderCenter API, signed in: one for the order, one for its cancellation.
                    Func<int, Newtonsoft.Json.Linq.JArray> statuses = count =>
                    {
                        // Polls the status list every 200 ms until it holds at least count entries
                        // or 60 seconds pass, then returns whatever it has. A timeout therefore
                        // surfaces in the caller's Single, indexing or assertion.
                        var until = DateTime.Now.AddSeconds(60);
                        Newtonsoft.Json.Linq.JArray list;
                        while ((list = Newtonsoft.Json.Linq.JArray.Parse(http.GetStringAsync("http://127.0.0.1:5611/api/Integration/" + id + "/status").Result)).Count < count && DateTime.Now < until)
                            Thread.Sleep(200);
                        return list;
                    };
                    // A success status only means the hub took the order; whether the service
                    // integrated it is read from the status list.
                    Assert.True(http.PostAsync("http://127.0.0.1:5611/orders/1/CreateOrder", new StringContent(order, Encoding.UTF8, "application/json")).Result.IsSuccessStatusCode);
                    // statuses is called a second time only to build the message shown on failure.
                    Assert.True((bool)statuses(1).Single()["IsIntegrated"], statuses(1).ToString());
                    using (var c = service.Connect())
                        Assert.Equal(3m, c.QueryFirst<decimal>("SELECT I.QTDE FROM PEDIDOITEM I INNER JOIN PEDIDO P ON P.CODPEDIDO = I.CODPEDIDO WHERE P.CODPEDIDO_IFOOD = 'H1'"));
                    // Exactly one print file exists, and it holds the observation in upper case.
                    Assert.Contains("SEM CEBOLA", File.ReadAllText(Directory.GetFiles(service.Remote, "PED_*.xml").Single()));

                    Assert.True(http.PostAsync("http://127.0.0.1:5611/orders/1/CancelOrder", new StringContent(order, Encoding.UTF8, "application/json")).Result.IsSuccessStatusCode);
                    // The second entry, for the cancellation, must be integrated too.
                    Assert.True((bool)statuses(2)[1]["IsIntegrated"], statuses(2).ToString());
                    using (var c = service.Connect())
                        Assert.Equal("CA", c.QueryFirst<string>("SELECT STATUS FROM PEDIDO WHERE CODPEDIDO_IFOOD = 'H1'"));
                }
            }
            finally
            {
                // The hub process is killed and awaited whether or not the test passed.
                hub.Kill();
                hub.WaitForExit();
            }
        }

        /// <summary>
        /// The service as Program.Main starts it, on a fresh DBSOLUS (database/dbsolus.sql) with one product, its rate and
        /// a payment form, and a remote print folder of its own.
        /// </summary>
        sealed class RunningService : IDisposable
        {
            /// <summary>
            /// Per-instance database name, also used as the name of the print folder under the temp
            /// path.
            /// </summary>
            readonly string _db = "ifood_" + Guid.NewGuid().ToString("N").Substring(0, 8);
            readonly string _config;
            readonly AppDomain _domain;
            readonly Service _service;

            /// <summary>
            /// Order of setup: print folder, seeded database, config copy, domain, then
            /// StartService. The service reaches this database only through the config written
            /// here.
            /// </summary>
            public RunningService(string hub = null, string api = null)
            {
                // Remote is the folder stored in PARAM_GERAL.PATH_IMP_REMOTA, where the tests look
                // for PED_*.xml files.
                Remote = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), _db)).FullName;
                using (var c = Connect())
                {
                    // The whole schema script from the repository is executed as one command
                    // through Dapper.
                    c.Execute(File.ReadAllText(Path.Combine(Bin(), "../../../database/dbsolus.sql")));
                    c.Execute("UPDATE EMPRESA SET ID_EMPRESA = 1");
                    // Both 'S' flags here are what the tests rely on for the receivable and the
                    // stock changes; 6 hours is stored as HRMOVTO.
                    c.Execute("INSERT INTO PARAM_VENDAS (HRMOVTO, PED_LANC_FIN, PED_ALTER_ESTQ, TRUNCAR_VLR_PROD) VALUES (@h, 'S', 'S', 'N')", new { h = TimeSpan.FromHours(6) });
                    c.Execute("INSERT INTO PARAM_GERAL (PATH_IMP_REMOTA) VALUES (@p)", new { p = Remote });
                    // Rate 1 at 18 percent, referenced by the product's CODALIQ.
                    c.Execute("INSERT INTO CDALIQUOTA (CODALIQ, DESCRECF, PERCENTUAL) VALUES (1, 'T18', 18)");
                    // Product 7, barcode '1', price 5, stock 10: the numbers behind the tests'
                    // total of 15 and remaining stock of 7.
                    c.Execute("INSERT INTO CDPRODUTOS (CODPROD, CODBARRA, DESCRICAO, INATIVO, PRECOVEND, CODALIQ, UNIDADE, ESTOATU) VALUES (7, '1', 'PIZZA', 'N', 5, 1, 'UN', 10)");
                    // Form 1 DINHEIRO is the form that cash payments are expected under.
                    c.Execute("INSERT INTO CDFORMAPGTO (CODFORMA, DESCRICAO) VALUES (1, 'DINHEIRO')");
                }
                string bin = Bin();
                _config = ServiceConfig(bin, "Persist Security Info=False;User ID=sa;Password=sa;Initial Catalog=" + _db + ";Encrypt=False;Data Source=" + SqlServer, hub, api);
                _domain = AppDomain.CreateDomain("ifood", null, new AppDomainSetup { ApplicationBase = bin, ConfigurationFile = _config });
                _service = (Service)_domain.CreateInstanceAndUnwrap(typeof(Service).Assembly.FullName, typeof(Service).FullName);
                _service.StartService(new string[0]);
            }

            public string Remote { get; }

            /// <summary>
            /// A new, unopened connection on each call. Callers dispose it, and Dapper opens it
            /// when needed.
            /// </summary>
            public SqlConnection Connect() => new SqlConnection("Data Source=" + SqlServer + ";Initial Catalog=" + _db + ";User ID=sa;Password=sa;Pooling=false");

            /// <summary>POSTs to api/Delivery/{action} and checks the answer's status; gives back its body.</summary>
            public string Post(string action, string json, int status = 200)
            {
                // Each call has its own client with a 60-second timeout; .Result blocks until the
                // answer arrives.
                using (var http = new HttpClient { Timeout = TimeSpan.FromSeconds(60) })
                {
                    var answer = http.PostAsync("http://localhost:5500/api/Delivery/" + action, new StringContent(json, Encoding.UTF8, "application/json")).Result;
                    string body = answer.Content.ReadAsStringAsync().Result;
                    // The body goes into the failure message, so a refusal shows the service's own
                    // text.
                    Assert.True(status == (int)answer.StatusCode, action + ": " + body);
                    return body;
                }
            }

            /// <summary>
            /// Same teardown as the first test, then the print folder is deleted together with its
            /// files.
            /// </summary>
            public void Dispose()
            {
                _service.StopService();
                AppDomain.Unload(_domain);
                File.Delete(_config);
                Directory.Delete(Remote, true);
            }
        }

        /// <summary>
        /// CallerFilePath fills src with this source file's path at compile time. The build folder
        /// is therefore found relative to the source tree, not the working directory, and the
        /// trailing slash keeps it a folder path.
        /// </summary>
        static string Bin([CallerFilePath] string src = "")
        {
            return Path.GetFullPath(Path.Combine(Path.GetDirectoryName(src), "../../../085_DraberixDeliveryIfoodAPI/bin/Debug/"));
        }

        /// <summary>A copy of the service's config file with the connection string, and the hub and OrderCenter API given (else no hub); gives back its path.</summary>
        static string ServiceConfig(string bin, string connectionString, string hubUrl = null, string api = null)
        {
            // Loads the service's own built config and changes only appSettings values, so all
            // other settings stay as built.
            var doc = new XmlDocument();
            doc.Load(Path.Combine(bin, "Draberix.Delivery.Ifood.API.exe.config"));
            // The XPath selects the value attribute itself, and assigning Value rewrites it.
            doc.SelectSingleNode("//appSettings/add[@key='SqlServerConnectionString']/@value").Value = connectionString;
            XmlNode hub = doc.SelectSingleNode("//appSettings/add[@key='IfoodServiceUrl']");
            // Without a hub URL, the IfoodServiceUrl entry is removed outright rather than
            // emptied.
            if (hubUrl == null)
                hub.ParentNode.RemoveChild(hub);
            else
                hub.Attributes["value"].Value = hubUrl;
            if (api != null)
            {
                // The same base gets '/api/' for the API and '/oauth/token' for sign-in.
                doc.SelectSingleNode("//appSettings/add[@key='OrderCenterApiUrl']/@value").Value = api + "/api/";
                doc.SelectSingleNode("//appSettings/add[@key='AuthTokenUrl']/@value").Value = api + "/oauth/token";
            }
            // The copy goes to the temp folder under a unique name; callers delete it when they
            // are done.
            string copy = Path.Combine(Path.GetTempPath(), "ifood_" + Guid.NewGuid().ToString("N") + ".config");
            doc.Save(copy);
            return copy;
        }
    }
}
