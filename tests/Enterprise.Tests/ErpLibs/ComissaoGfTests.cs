using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using Draberix.Framework.Data;
using Draberix.Framework.Handling;
using Draberix.Solus.GB;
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

        // 139 as the PDV's payment screen (182 FrmPagamento) calls it: the conditions of a payment form, from the till's
        // simulation table (183 FNC.CarregaDtSimulacaoPgto), with their surcharge; then the sale paid in 3 instalments due
        // 30/60/90 days after it, the surcharge spread over them, and nothing left to pay.
        [Fact]
        public void PagamentoParceladoDoCupom()
        {
            string file = Enterprise.Tests.Framework.FirebirdDatabase.Create("erplibs_gf_pgto");
            var db = new DatabaseConnection("FIREBIRD", "127.0.0.1", file, "SYSDBA", "masterkey");
            foreach (string comando in ErpLibsTests.Schema("dbpdv.sql").Split(';'))
                if (new[] { "CAD_FORMA_PGTO (", "CAD_COND_PGTO (", "CAD_FORMA_COND_PGTO (", "CAD_COND_PGTO_PARCELA (" }.Any(t => comando.Contains("CREATE TABLE " + t)))
                    db.ExecuteNonQuery(comando);
            db.ExecuteNonQuery("INSERT INTO CAD_FORMA_PGTO (ID_EMPRESA, ID_FORMA_PGTO, DESCRICAO, VLR_TAXA_PGTO) VALUES (1, 4, 'CREDIARIO', 0)");
            db.ExecuteNonQuery("INSERT INTO CAD_COND_PGTO (ID_EMPRESA, ID_COND_PGTO, DESCRICAO) VALUES (1, 3, '30/60/90')");
            db.ExecuteNonQuery("INSERT INTO CAD_FORMA_COND_PGTO (ID_EMPRESA, ID_FORMA_PGTO, ID_COND_PGTO, PERC_ACRESCIMO, PERC_DESCONTO) VALUES (1, 4, 3, 5, 0)");
            for (int i = 1; i <= 3; i++)
                db.ExecuteNonQuery("INSERT INTO CAD_COND_PGTO_PARCELA (ID_EMPRESA, ID_COND_PGTO, NUM_PARCELA, DIA_VCTO) VALUES (1, 3, " + i + ", " + (30 * i) + ")");

            DatabaseConnection local = PDV.BL.bsPdv.dbLocal;
            DataTable simulacao;
            try
            {
                PDV.BL.bsPdv.dbLocal = db;
                simulacao = PDV.BL.FNC.CarregaDtSimulacaoPgto();
            }
            finally { PDV.BL.bsPdv.dbLocal = local; }

            var fin = new BsLancFinanceiro(db, new ExceptionHandler(), -1, -1);
            MdCondicaoPgto condicao = fin.preencherCondicoes(simulacao, 4, 100m, false).Single();
            Assert.Equal(3, condicao.NumParcelas);
            Assert.Equal(105m, condicao.VlrLiquido);

            DateTime venda = new DateTime(2026, 12, 13, 18, 30, 0);
            Assert.True(fin.iniciar(new RalmefenInicial { aOrigemLancamento = EnmOrigemLancamento.Cupom, codLoja = 1, codUser = 7, dtEmissao = venda,
                oTipoLancamento = EnmTipoLancamento.Credito, vlrTotal = condicao.VlrBruto, idRef = -1 }));
            string msg;
            Assert.True(fin.addForma(1, out msg, 4, condicao.CodCondPagto, 0, condicao.VlrBruto, 0, 0, null, default(EnmTipoCalculo)), msg);
            List<MdParcela> parcelas = fin.getParcelas();
            Assert.Equal(new[] { venda.Date.AddDays(30), venda.Date.AddDays(60), venda.Date.AddDays(90) }, parcelas.Select(p => p.DtVencimento));
            Assert.Equal(new[] { 35m, 35m, 35m }, parcelas.Select(p => p.VlrTotalParcela));
            Assert.Equal(0m, MdLancamento.VlrRestante);
        }

        // 138 as the Synoza service (180 ServiceSynoza.SetIdEmpresa) loads its parameters from supervisor_pdv: the company's
        // Synoza, integration and SRV rows and every till's row (a BIT flag read as true); another company gets none of them.
        [Fact]
        public void ParametrosDaEmpresaNoSupervisor()
        {
            var sup = ErpLibsTests.NewDb("supervisor_pdv.sql");
            Assert.True(sup.ToModify("INSERT INTO param_synoza (id_empresa, ativo, dir_arq_servidor, integra_pdv_solus, integra_pdv_frg) VALUES (1, 1, '/tmp/srv/', 1, 0); "
                + "INSERT INTO param_integrador (id_empresa, ativo, nome_bd_externo) VALUES (1, 1, 'DBSOLUS'); INSERT INTO param_srv (id_empresa, ativo) VALUES (1, 1); "
                + "INSERT INTO imp_param_pdv (id_empresa, id_param_pdv, msg_promo_ecf, imprime_mesa_lugar) VALUES (1, 1, 'OFERTA', 1); "
                + "INSERT INTO imp_param_pdv (id_empresa, id_param_pdv, msg_promo_ecf) VALUES (1, 2, 'PROMO')"), sup.LastError);
            var db = new DatabaseConnection("sqlserver", new SqlConnection("Data Source=127.0.0.1,1433;Initial Catalog=" + sup.ConnectionParams[1] + ";User ID=sa;Password=sa;Pooling=false;"));

            Parametros par = new BsParametro().CarregaParametros(db, new ExceptionHandler(), 1);
            Assert.Equal("/tmp/srv/", par.ParamSynoza.dir_arq_servidor);
            Assert.Equal(1, par.ParamSynoza.integra_pdv_solus);
            Assert.Equal("DBSOLUS", par.ParamIntegrador.nome_bd_externo);
            Assert.True(par.ParamSrv.ativo);
            Assert.Equal(new[] { "OFERTA", "PROMO" }, par.ParamPdv.OrderBy(p => p.id_param_pdv).Select(p => p.msg_promo_ecf));
            Assert.True(par.ParamPdv.Single(p => p.id_param_pdv == 1).imprime_mesa_lugar);

            Parametros outra = new BsParametro().CarregaParametros(db, new ExceptionHandler(), 2);
            Assert.Null(outra.ParamSynoza);
            Assert.Empty(outra.ParamPdv);
        }
    }
}
