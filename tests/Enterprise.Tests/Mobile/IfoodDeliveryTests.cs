using System;
using System.Configuration;
using System.Data.SqlClient;
using System.Net.Http;
using System.Reflection;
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
                c.Execute("INSERT INTO PARAM_GERAL VALUES (@p)", new { p = System.IO.Path.GetTempPath() });
                c.Execute("INSERT INTO CDPRODUTOS VALUES ('1', 'PIZZA', 'N')");
            }
            // The settings App.config gives the service, in the field order 087 reads; no hub address, so no hub.
            string original = UseAppSettings("SqlServerConnectionString", "Persist Security Info=False;User ID=sa;Password=sa;Initial Catalog=" + db + ";Encrypt=False;Data Source=127.0.0.1");

            var service = new Service();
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
                UseConfigFile(original);
            }
        }

        /// <summary>A copy of this process's config file with the key added becomes its config file; gives back the old one's path.</summary>
        static string UseAppSettings(string key, string value)
        {
            string original = Setup().ConfigurationFile;
            var doc = new System.Xml.XmlDocument();
            if (original != null && System.IO.File.Exists(original)) doc.Load(original);
            else doc.LoadXml("<?xml version=\"1.0\"?><configuration />");
            var app = doc.DocumentElement.SelectSingleNode("appSettings") ?? doc.DocumentElement.AppendChild(doc.CreateElement("appSettings"));
            var add = doc.CreateElement("add");
            add.SetAttribute("key", key);
            add.SetAttribute("value", value);
            app.AppendChild(add);
            string copy = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "ifood_" + Guid.NewGuid().ToString("N") + ".config");
            doc.Save(copy);
            UseConfigFile(copy);
            return original;
        }

        static AppDomainSetup Setup()
        {
            return (AppDomainSetup)typeof(AppDomain).GetProperty("SetupInformationNoCopy", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(AppDomain.CurrentDomain);
        }

        /// <summary>Mono reads appSettings only from the file, so the config system is started afresh.</summary>
        static void UseConfigFile(string file)
        {
            Setup().ConfigurationFile = file;
            var t = typeof(ConfigurationManager);
            var system = t.Assembly.GetType("System.Configuration.ClientConfigurationSystem");
            var field = t.GetField("configSystem", BindingFlags.Static | BindingFlags.NonPublic);
            if (system != null && field != null)
                field.SetValue(null, Activator.CreateInstance(system, true));
            else
                ConfigurationManager.RefreshSection("appSettings");
        }
    }
}
