using System.Collections.Generic;
using Draberix.Framework.Data;
using Draberix.Solus.GF;
using Xunit;

namespace Enterprise.Tests.ErpLibs
{
    public class ComissaoGfTests
    {
        // 139 as the PDV's payment screen calls it: one entry per salesperson of the sale (named from the PDV's
        // Firebird cad_vendedor), summing only active items, with the sale discount and the commission discount
        // applied one after the other; a salesperson with only cancelled items gets 0.
        [Fact]
        public void ComissaoPorVendedorComDescontos()
        {
            string file = Enterprise.Tests.Framework.FirebirdDatabase.Create("erplibs_gf");
            var db = new DatabaseConnection("FIREBIRD", "127.0.0.1", file, "SYSDBA", "masterkey");
            db.TryExecuteNonQuery("DROP TABLE CAD_VENDEDOR");
            db.ExecuteNonQuery("CREATE TABLE CAD_VENDEDOR (ID_VENDEDOR INTEGER NOT NULL PRIMARY KEY, NOME VARCHAR(40))");
            db.ExecuteNonQuery("INSERT INTO CAD_VENDEDOR (ID_VENDEDOR, NOME) VALUES (5, 'MARIA')");
            var itens = new List<MdProdComissao> { new MdProdComissao(true, 5, 1m), new MdProdComissao(true, 5, 0.4m),
                new MdProdComissao(false, 5, 3m), new MdProdComissao(false, 7, 2m) };
            List<MdVendedorComissao> lista = new BsComissaoVendedor(db).CalculaComissaoVendedor(10m, 5m, itens);
            Assert.Equal(2, lista.Count);
            Assert.Equal(5, lista[0].CodVendedor);
            Assert.Equal("MARIA", lista[0].Nome);
            Assert.Equal(1.197m, lista[0].ValorComissao);
            Assert.Equal(0m, lista[1].ValorComissao);
        }
    }
}
