/*
 * Runs the sale-order service against a real SQL Server catalog. The test creates the tables and
 * seed rows, builds the service from its Autofac module with the same connection string, sends one
 * order item and then cancels it. The assertions read the tables directly to check which monitor
 * received the item, its sector, the header type, the observations and the final status.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using Autofac;
using Dapper;
using Draberix.Kds.Application.Model;
using Draberix.Kds.Infrastructure;
using Draberix.Kds.Sat.Application.Contracts;
using Xunit;

namespace Enterprise.Tests.Printers
{
    /// <summary>The KDS service layer (160/161) on the SQL Server stand-in (127.0.0.1:1433).</summary>
    public class KdsTests
    {
        /// <summary>
        /// Each run gets its own catalog name from the first eight hex digits of a fresh GUID. The
        /// same string feeds both the test's queries and the service container, so both see the
        /// same tables.
        /// </summary>
        private static readonly string ConnectionString = "Data Source=127.0.0.1;Initial Catalog=kds_" + Guid.NewGuid().ToString("N").Substring(0, 8) + ";User ID=sa;Password=sa";

        /// <summary>
        /// Seeds the routing data: barcode 789 belongs to sector 4, unit UN is not fractional, and
        /// group 1 is active and spread over monitors 1 and 2.
        /// </summary>
        private static void CreateTables(SqlConnection db)
        {
            db.Execute("CREATE TABLE KDS_CAPA (ID_KDS_CAPA INT IDENTITY(1,1) PRIMARY KEY, CODIGO INT, TIPO VARCHAR(100), ORIGEM VARCHAR(100), VENDEDOR VARCHAR(50), DATAHORA_INSERIDO DATETIME, DATA_MOVIMENTO DATETIME, SENHA VARCHAR(20))");
            db.Execute("CREATE TABLE KDS_ITEM (ID_KDS_ITEM INT IDENTITY(1,1) PRIMARY KEY, ID_KDS_CAPA INT, CODIGO VARCHAR(30), DESCRICAO VARCHAR(100), QUANTIDADE DECIMAL(15,3), UNIDADE VARCHAR(6), DATAHORA_INSERIDO DATETIME, DATAHORA_ALTERADO DATETIME, DATAHORA_FINALIZADO DATETIME, STATUS VARCHAR(2), CODSETORKDS INT, ID_REFERENCIA VARCHAR(40))");
            db.Execute("CREATE TABLE KDS_ITEM_MONITOR (ID_KDS_ITEM INT, COD_MONITOR INT)");
            db.Execute("CREATE TABLE KDS_OBSERVACAO (ID_REFERENCIA INT, TIPO_REFERENCIA VARCHAR(1), OBS VARCHAR(400))");
            db.Execute("CREATE TABLE CDPRODUTOS (CODBARRA VARCHAR(30), CODSETORKDS INT)");
            db.Execute("CREATE TABLE CDUNIDADES (UNIDADE VARCHAR(6), PERMFRACIONAR VARCHAR(1))");
            db.Execute("CREATE TABLE CDGRUPOKDS (CODGRUPOKDS INT, INATIVO VARCHAR(1))");
            db.Execute("CREATE TABLE CDGRUPOKDSRATEIO (CODGRUPOKDS INT, CODKDS INT)");
            db.Execute("CREATE TABLE PARAM_VENDAS (HRMOVTO TIME)");
            db.Execute("INSERT INTO CDPRODUTOS VALUES (@b, @s)", new { b = "789", s = 4 });
            db.Execute("INSERT INTO CDUNIDADES VALUES (@u, @f)", new { u = "UN", f = "N" });
            db.Execute("INSERT INTO CDGRUPOKDS VALUES (@g, @i)", new { g = 1, i = "N" });
            // Dapper runs the statement once per array element, giving two rows.
            db.Execute("INSERT INTO CDGRUPOKDSRATEIO VALUES (@g, @k)", new[] { new { g = 1, k = 1 }, new { g = 1, k = 2 } });
            // Monitor 1 already has three dishes waiting.
            db.Execute("INSERT INTO KDS_ITEM (ID_KDS_CAPA, CODIGO, DESCRICAO, QUANTIDADE, UNIDADE, STATUS) VALUES (@c, @b, @d, @q, @u, @s)", new { c = 0, b = "111", d = "Sopa", q = 3m, u = "UN", s = "AB" });
            // Item id 1 relies on the fresh IDENTITY column starting at 1, so this links the
            // seeded item to monitor 1.
            db.Execute("INSERT INTO KDS_ITEM_MONITOR VALUES (@i, @m)", new { i = 1, m = 1 });
        }

        [Fact]
        public void SaleOrderGoesToTheLeastLoadedMonitorAndIsCancelled()
        {
            using (var db = new SqlConnection(ConnectionString))
            {
                CreateTables(db);
                var builder = new ContainerBuilder();
                builder.RegisterModule(new InfrastructureModule(new InfrastructureConfiguration { ConnectionString = ConnectionString }));
                var kds = builder.Build().Resolve<ISaleOrderApplication>();
                var itemId = Guid.NewGuid();

                // The item names monitor 1, yet group 1 shares monitors 1 and 2. Monitor 1 already
                // holds one item while monitor 2 holds none, so the expected destination is 2.
                kds.SendSaleOrder(new SaleOrder
                {
                    Title = "Mesa 5", OriginDescription = "Salao", SalesmanDescription = "garcom", ChairCode = 5, InsertDateTime = DateTime.Now, Observation = "sem pressa",
                    Items = new List<SaleOrderItem> { new SaleOrderItem { MonitorCode = 1, BarCode = "789", Description = "Cafe", Quantity = 1, UnityAcronym = "UN", Observation = "sem acucar", OrderCheckItemId = itemId } }
                });

                // ID_REFERENCIA stores the item GUID as text, which is how the test finds the row
                // the service wrote.
                var item = db.QueryFirst("SELECT i.ID_KDS_ITEM, i.STATUS, i.CODSETORKDS, m.COD_MONITOR, c.TIPO FROM KDS_ITEM i INNER JOIN KDS_ITEM_MONITOR m ON m.ID_KDS_ITEM = i.ID_KDS_ITEM INNER JOIN KDS_CAPA c ON c.ID_KDS_CAPA = i.ID_KDS_CAPA WHERE i.ID_REFERENCIA = @r", new { r = itemId.ToString() });
                Assert.Equal(2, (int)item.COD_MONITOR);
                Assert.Equal("AB", (string)item.STATUS);
                // Sector 4 comes from the CDPRODUTOS row seeded for barcode 789, not from the
                // request.
                Assert.Equal(4, (int)item.CODSETORKDS);
                Assert.Equal("Mesa 5", (string)item.TIPO);
                // Two rows: one for the order observation and one for the item observation.
                Assert.Equal(2, db.ExecuteScalar<int>("SELECT COUNT(*) FROM KDS_OBSERVACAO"));

                // Cancellation identifies the item only by its OrderCheckItemId, and the status is
                // expected to move from AB to CA.
                kds.SendCanceledItem(new CanceledSaleOrder { Items = new List<CanceledSaleOrderItem> { new CanceledSaleOrderItem { OrderCheckItemId = itemId, LastModifiedOn = DateTime.Now } } });

                Assert.Equal("CA", db.ExecuteScalar<string>("SELECT STATUS FROM KDS_ITEM WHERE ID_REFERENCIA = @r", new { r = itemId.ToString() }));
            }
        }
    }
}
