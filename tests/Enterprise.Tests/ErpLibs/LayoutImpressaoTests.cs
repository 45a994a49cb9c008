/*
 * Builds a print packet of order items and lays it out as kitchen tickets split by product genre.
 * GeraImpressao sends the tickets to a receipt printer whose port is a temp file. The Item helper
 * makes products that differ only in name, genre and quantity. The tests check the composed ticket
 * text in TextoImpressao, and the first test also checks what reaches the port file.
 */
using System;
using System.Linq;
using Draberix.Solus;
using Draberix.Srv.Imp;
using LayoutImpressao;
using Xunit;

namespace Enterprise.Tests.ErpLibs
{
    /// <summary>155/021: the kitchen ticket of an order packet, split by genre as the production areas print it.</summary>
    [Collection("ErpLibs.Db")]
    public class LayoutImpressaoTests
    {
        static Prod Item(string descricao, int genero, decimal qtde)
        {
            var p = new Prod();
            // The bar code carries the genre, so items of different genres never share a code. The
            // date is fixed so the tickets do not depend on the clock.
            p.CodBarra = "789" + genero;
            p.Descricao = descricao;
            p.DescricaoPDV = descricao;
            p.CodGenero = genero;
            p.Qtde = qtde;
            p.Unidade = "UN";
            p.DtHrAtual = new DateTime(2026, 12, 13, 12, 0, 0);
            return p;
        }

        [Fact]
        public void KitchenTicketsSplitByGenre()
        {
            var db = ErpLibsTests.NewDb();
            var pacote = new PctImpressao { Titulo = "Mesa", Comanda = 12, NomeVendedor = "JOAO", CodVendedor = 1 };
            pacote.Origem.Descricao = "TOUCH";
            pacote.Items.Add(Item("PIZZA CALABRESA", 1, 1));
            pacote.Items.Add(Item("SUCO LARANJA", 2, 2));
            var par = new Draberix.Solus.Param.Parametros(db);
            // Opens the general parameters from the test database; the layout reads them through
            // ParametrosGerais.
            par.Geral.Open();
            var layout = new LayoutImpressao.LayoutImpressao { Pacote = pacote, TipoSeparacaoProducao = enmTipoSeparacaoProducao.GENERO, TituloCabecalho = "PEDIDO", ParametrosGerais = par.Geral };

            // The kitchen printer: a receipt printer on a port (a file here) through the DraberixW32 stand-in.
            string porta = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "cozinha_" + Guid.NewGuid().ToString("N") + ".prn");
            var gera = new GeraImpressao(db, new ZENNETOR.DLL_NF { Porta = porta }, false);
            Assert.True(gera.Impressao(layout));
            // One ticket per genre: each item on its own ticket, the order number on both.
            Assert.Equal(2, gera.TextoImpressao.Count(l => l.StartsWith("Mesa: 000012")));
            string impresso = "";
            // The port file may still be written after Impressao returns. The loop therefore polls
            // every 100 ms, up to 100 times (about 10 seconds), reading the file as ISO-8859-1
            // until both item names appear.
            for (int i = 0; i < 100 && !(impresso.Contains("PIZZA CALABRESA") && impresso.Contains("SUCO LARANJA")); i++)
            {
                System.Threading.Thread.Sleep(100);
                if (System.IO.File.Exists(porta)) impresso = System.IO.File.ReadAllText(porta, System.Text.Encoding.GetEncoding("ISO-8859-1"));
            }
            Assert.Contains("PIZZA CALABRESA", impresso);
            Assert.Contains("SUCO LARANJA", impresso);
        }

        // An order password of 24 characters prints on the kitchen ticket.
        [Fact]
        public void KitchenTicketCarriesALongPassword()
        {
            var db = ErpLibsTests.NewDb();
            var pacote = new PctImpressao { Titulo = "Mesa", Comanda = 12, NomeVendedor = "JOAO", CodVendedor = 1, senha = "PEDIDO-DO-BALCAO-NUMERO7" };
            pacote.Origem.Descricao = "TOUCH";
            pacote.Items.Add(Item("PIZZA CALABRESA", 1, 1));
            var par = new Draberix.Solus.Param.Parametros(db);
            par.Geral.Open();
            string porta = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "cozinha_" + Guid.NewGuid().ToString("N") + ".prn");
            var gera = new GeraImpressao(db, new ZENNETOR.DLL_NF { Porta = porta }, false);

            Assert.True(gera.Impressao(new LayoutImpressao.LayoutImpressao { Pacote = pacote, TipoSeparacaoProducao = enmTipoSeparacaoProducao.GENERO, TituloCabecalho = "PEDIDO", ParametrosGerais = par.Geral }));
            // The whole 24-character value must appear within one ticket line, so the ticket must
            // not cut the password short.
            Assert.Contains(gera.TextoImpressao, l => l.Contains("PEDIDO-DO-BALCAO-NUMERO7"));
        }
    }
}
