using System;
using System.IO;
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
        [Fact]
        public void AnOrderForAnUnknownProductIsRefusedWithTheServiceMessage()
        {
            string db = "ifood_" + Guid.NewGuid().ToString("N").Substring(0, 8);
            using (var c = new SqlConnection("Data Source=127.0.0.1;Initial Catalog=" + db + ";User ID=sa;Password=sa;Pooling=false"))
            {
                c.Execute("CREATE TABLE EMPRESA (ID_EMPRESA INT)");
                c.Execute("CREATE TABLE PARAM_VENDAS (HRMOVTO TIME, PED_LANC_FIN VARCHAR(1), PED_ALTER_ESTQ VARCHAR(1), TRUNCAR_VLR_PROD VARCHAR(1))");
                c.Execute("CREATE TABLE PARAM_GERAL (PATH_IMP_REMOTA VARCHAR(255))");
                c.Execute("CREATE TABLE PEDIDO (CODPEDIDO INT, CODPEDIDO_IFOOD VARCHAR(60), TIPO_INTEGRACAO VARCHAR(20))");
                c.Execute("CREATE TABLE CDPRODUTOS (CODBARRA VARCHAR(20), DESCRICAO VARCHAR(60), INATIVO VARCHAR(1))");
                c.Execute("INSERT INTO EMPRESA VALUES (1)");
                c.Execute("INSERT INTO PARAM_VENDAS VALUES (@h, 'N', 'N', 'N')", new { h = TimeSpan.FromHours(6) });
                c.Execute("INSERT INTO PARAM_GERAL VALUES (@p)", new { p = Path.GetTempPath() });
                c.Execute("INSERT INTO CDPRODUTOS VALUES ('1', 'PIZZA', 'N')");
            }
            // The service's own config with this database, in the field order 087 reads; no hub address, so no hub.
            // It runs in an application domain of its own, from its own folder, as in its own process (its OWIN
            // start loads every assembly of the folder, and Web API looks for controllers in each).
            string bin = Bin();
            string config = ServiceConfig(bin, "Persist Security Info=False;User ID=sa;Password=sa;Initial Catalog=" + db + ";Encrypt=False;Data Source=127.0.0.1");
            AppDomain domain = AppDomain.CreateDomain("ifood", null, new AppDomainSetup { ApplicationBase = bin, ConfigurationFile = config });
            var service = (Service)domain.CreateInstanceAndUnwrap(typeof(Service).Assembly.FullName, typeof(Service).FullName);
            service.StartService(new string[0]);
            try
            {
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
                service.StopService();
                AppDomain.Unload(domain);
                File.Delete(config);
            }
        }

        [Fact]
        public void AnOrderForAKnownProductIsSavedWithItsItems()
        {
            // A fresh DBSOLUS from database/dbsolus.sql with one product, its rate and a payment form.
            string db = "ifood_" + Guid.NewGuid().ToString("N").Substring(0, 8);
            string remote = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), db)).FullName;
            using (var c = new SqlConnection("Data Source=127.0.0.1;Initial Catalog=" + db + ";User ID=sa;Password=sa;Pooling=false"))
            {
                c.Execute(File.ReadAllText(Path.Combine(Bin(), "../../../database/dbsolus.sql")));
                c.Execute("UPDATE EMPRESA SET ID_EMPRESA = 1");
                c.Execute("INSERT INTO PARAM_VENDAS (HRMOVTO, PED_LANC_FIN, PED_ALTER_ESTQ, TRUNCAR_VLR_PROD) VALUES (@h, 'S', 'S', 'N')", new { h = TimeSpan.FromHours(6) });
                c.Execute("INSERT INTO PARAM_GERAL (PATH_IMP_REMOTA) VALUES (@p)", new { p = remote });
                c.Execute("INSERT INTO CDALIQUOTA (CODALIQ, DESCRECF, PERCENTUAL) VALUES (1, 'T18', 18)");
                c.Execute("INSERT INTO CDPRODUTOS (CODPROD, CODBARRA, DESCRICAO, INATIVO, PRECOVEND, CODALIQ, UNIDADE, ESTOATU) VALUES (7, '1', 'PIZZA', 'N', 5, 1, 'UN', 10)");
                c.Execute("INSERT INTO CDFORMAPGTO (CODFORMA, DESCRICAO) VALUES (1, 'DINHEIRO')");
            }
            string bin = Bin();
            string config = ServiceConfig(bin, "Persist Security Info=False;User ID=sa;Password=sa;Initial Catalog=" + db + ";Encrypt=False;Data Source=127.0.0.1");
            AppDomain domain = AppDomain.CreateDomain("ifood", null, new AppDomainSetup { ApplicationBase = bin, ConfigurationFile = config });
            var service = (Service)domain.CreateInstanceAndUnwrap(typeof(Service).Assembly.FullName, typeof(Service).FullName);
            service.StartService(new string[0]);
            try
            {
                string order = "{\"IFoodCode\":\"B2\",\"IFoodShortCode\":\"2\",\"EmissionDate\":\"2026-12-13T12:00:00Z\",\"EmissionTime\":\"2026-12-13T12:00:00Z\",\"TotalValue\":15,\"Type\":\"DELIVERY\","
                    + "\"Client\":{\"CODCLI_IFOOD\":\"77\",\"RAZAOSOCIAL\":\"ANA\"},\"Items\":[{\"BarCode\":\"1\",\"Quantity\":3,\"SellPrice\":5}],"
                    + "\"DeliveryOrderPaymentsRequest\":[{\"Name\":\"DINHEIRO\",\"Value\":15,\"TotalPaid\":20,\"IsOnlinePayment\":false}]}";
                using (var http = new HttpClient { Timeout = TimeSpan.FromSeconds(60) })
                {
                    var answer = http.PostAsync("http://localhost:5500/api/Delivery/SaveOrder", new StringContent(order, Encoding.UTF8, "application/json")).Result;
                    string body = answer.Content.ReadAsStringAsync().Result;
                    Assert.True(answer.IsSuccessStatusCode, body);
                }
                using (var c = new SqlConnection("Data Source=127.0.0.1;Initial Catalog=" + db + ";User ID=sa;Password=sa;Pooling=false"))
                {
                    Assert.Equal(15m, c.QueryFirst<decimal>("SELECT VLRTOTAL FROM PEDIDO WHERE CODPEDIDO_IFOOD = 'B2'"));
                    Assert.Equal(3m, c.QueryFirst<decimal>("SELECT I.QTDE FROM PEDIDOITEM I INNER JOIN PEDIDO P ON P.CODPEDIDO = I.CODPEDIDO WHERE P.CODPEDIDO_IFOOD = 'B2' AND I.CODPROD = 7"));
                    // The stock goes down by the quantity sold, with its movement.
                    Assert.Equal(7m, c.QueryFirst<decimal>("SELECT ESTOATU FROM CDPRODUTOS WHERE CODBARRA = '1'"));
                    Assert.Equal("S", c.QueryFirst<string>("SELECT TIPO FROM MOV_ESTOQUE WHERE CODBARRA = '1'"));
                    // The new customer is created, and the order's receivable (PED_LANC_FIN = 'S') is written for it.
                    int codcli = c.QueryFirst<int>("SELECT CODCLI FROM CDCLIENTES WHERE CODCLI_IFOOD = '77' AND RAZAOSOCIAL = 'ANA'");
                    Assert.Equal(15m, c.QueryFirst<decimal>("SELECT F.VLRTITULO FROM LANC_FIN F INNER JOIN PEDIDO P ON P.CODPEDIDO = F.IDREF WHERE P.CODPEDIDO_IFOOD = 'B2' AND F.CODCLI = @codcli", new { codcli }));
                }
                // The kitchen print package went to the remote print folder.
                Assert.Single(Directory.GetFiles(remote, "PED_*.xml"));
            }
            finally
            {
                service.StopService();
                AppDomain.Unload(domain);
                File.Delete(config);
                Directory.Delete(remote, true);
            }
        }

        static string Bin([CallerFilePath] string src = "")
        {
            return Path.GetFullPath(Path.Combine(Path.GetDirectoryName(src), "../../../085_DraberixDeliveryIfoodAPI/bin/Debug/"));
        }

        /// <summary>A copy of the service's config file with the connection string and without the hub; gives back its path.</summary>
        static string ServiceConfig(string bin, string connectionString)
        {
            var doc = new XmlDocument();
            doc.Load(Path.Combine(bin, "Draberix.Delivery.Ifood.API.exe.config"));
            doc.SelectSingleNode("//appSettings/add[@key='SqlServerConnectionString']/@value").Value = connectionString;
            XmlNode hub = doc.SelectSingleNode("//appSettings/add[@key='IfoodServiceUrl']");
            hub.ParentNode.RemoveChild(hub);
            string copy = Path.Combine(Path.GetTempPath(), "ifood_" + Guid.NewGuid().ToString("N") + ".config");
            doc.Save(copy);
            return copy;
        }
    }
}
