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
            par.Geral.Open();
            var layout = new LayoutImpressao.LayoutImpressao { Pacote = pacote, TipoSeparacaoProducao = enmTipoSeparacaoProducao.GENERO, TituloCabecalho = "PEDIDO", ParametrosGerais = par.Geral };

            var gera = new GeraImpressao(db);
            Assert.True(gera.Impressao(layout));
            string texto = string.Join("\n", gera.TextoImpressao);
            Assert.Contains("PIZZA CALABRESA", texto);
            Assert.Contains("SUCO LARANJA", texto);
            // One ticket per genre: the header is printed twice.
            Assert.Equal(2, gera.TextoImpressao.Count(l => l.Contains("PEDIDO")));
        }
    }
}
