using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Threading;
using Draberix.Solus.GB;
using PDV.BL;
using PDV.BL.Classes;
using PDV.BL.Classes.TabelasArquivo;
using PDV.SYNOZA;
using Xunit;

namespace Enterprise.Tests.PdvServer
{
    /// <summary>ServiceSynoza (180) receiving till movements into a fresh supervisor_pdv on the SQL Server stand-in.</summary>
    public class SynozaTests
    {
        static readonly string Run = System.Guid.NewGuid().ToString("N").Substring(0, 8);

        // A till uploads a cash withdrawal file: RecebeSangria writes exp_pdv_sangria with its payment and archives the file.
        [Fact]
        public void ReceivedWithdrawalLandsInSupervisorAndTheFileIsArchived()
        {
            string db = "supervisor_pdv_syn_" + Run;
            string dir = Path.Combine(Path.GetTempPath(), "synoza_" + Run) + Path.DirectorySeparatorChar;
            Directory.CreateDirectory(dir);
            ConcentradorTests.Exec(db, SqlServer.TSqlFormsTests.Schema("supervisor_pdv.sql"));
            ConcentradorTests.Exec(db, "INSERT INTO param_synoza (id_empresa, dir_arq_servidor, integra_pdv_solus, integra_pdv_frg) VALUES (1, '" + dir + "', 1, 0)");
            string arquivo = dir + "102_003_000123.xml";
            File.WriteAllText(arquivo, "<Arquivo102/>");

            var servico = new ServiceSynoza();
            servico.StringConexao("Data Source=" + ConcentradorTests.Server + ";Initial Catalog=" + db + ";User ID=sa;Password=sa;");
            servico.SetIdEmpresa(1);
            servico.RecebeSangria(new Arquivo102
            {
                nomeArquivo = arquivo,
                Sangria = new ArqPdvSangria { CodPdv = "3", IdOperadorCaixa = 7, DatahoraEmissao = "2026-12-13 10:15:00", DataMovto = "2026-12-13", VlrTotal = 150m, Obs = "troco" },
                SangriaFormaPgto = new List<ArqPdvSangriaPgto> { new ArqPdvSangriaPgto { IdFormaPgto = 1, Valor = 150m, DataHoraEmissao = "2026-12-13 10:15:00" } }
            }, arquivo);

            Assert.Equal(150m, ConcentradorTests.Scalar(db, "SELECT vlr_total FROM exp_pdv_sangria WHERE cod_pdv = 3 AND id_operador_caixa = 7"));
            Assert.Equal(150m, ConcentradorTests.Scalar(db, "SELECT p.valor FROM exp_pdv_sangria_pgto p JOIN exp_pdv_sangria s ON s.id_pdv_sangria = p.id_pdv_sangria"));
            Assert.False(File.Exists(arquivo));
            Assert.NotEmpty(Directory.GetFiles(dir + "Processado", "102_003_000123.xml", SearchOption.AllDirectories));
        }

        // A till's cancellation reaches a server running in another culture (en-US): the sale's header and its items are flagged.
        [Fact]
        public void CancellationFlagsTheItemsInAnyServerCulture()
        {
            string db = "supervisor_pdv_cnc_" + Run;
            string dir = Path.Combine(Path.GetTempPath(), "synoza_cnc_" + Run) + Path.DirectorySeparatorChar;
            Directory.CreateDirectory(dir);
            ConcentradorTests.Exec(db, SqlServer.TSqlFormsTests.Schema("supervisor_pdv.sql"));
            ConcentradorTests.Exec(db, "INSERT INTO param_synoza (id_empresa, dir_arq_servidor, integra_pdv_solus, integra_pdv_frg) VALUES (1, '" + dir + "', 1, 0); "
                + "INSERT INTO exp_pdv_venda_cf (id_empresa, id_pdv_venda_cf, cod_pdv, id_operador_caixa, datahora_emissao, data_movto, coo, cancelado, vlr_total) VALUES (1, 5, 3, 7, '2026-12-13 10:20:00', '2026-12-13', 42, 0, 25.9); "
                + "INSERT INTO exp_pdv_venda_cf_item (id_empresa, id_pdv_venda_cf, id_produto, cancelado) VALUES (1, 5, 10, 0)");
            string arquivo = dir + "107_003_000042.xml";
            File.WriteAllText(arquivo, "<Arquivo107/>");

            var cultura = Thread.CurrentThread.CurrentCulture;
            Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("en-US");
            try
            {
                var servico = new ServiceSynoza();
                servico.StringConexao("Data Source=" + ConcentradorTests.Server + ";Initial Catalog=" + db + ";User ID=sa;Password=sa;");
                servico.SetIdEmpresa(1);
                servico.RecebeCancelamento(new Arquivo107
                {
                    nomeArquivo = arquivo,
                    Cancelamento = new ArqPdvCanc { PDV = "3", CodOperador = 7, DatahoraEmissaoCupom = "2026-12-13 10:20:00", DtMovto = "2026-12-13", JustificativaCancelamentoVenda = "desistiu" }
                }, arquivo);
            }
            finally { Thread.CurrentThread.CurrentCulture = cultura; }

            Assert.Equal(1, Convert.ToInt32(ConcentradorTests.Scalar(db, "SELECT cancelado FROM exp_pdv_venda_cf WHERE id_pdv_venda_cf = 5")));
            Assert.Equal(1, Convert.ToInt32(ConcentradorTests.Scalar(db, "SELECT cancelado FROM exp_pdv_venda_cf_item WHERE id_pdv_venda_cf = 5")));
        }

        // A PDVFRG sale with a sale discount of 1,00 and an item of 10,00 with its own discount of 2,00: the item nets 7,00.
        [Fact]
        public void FrgSaleDiscountLeavesTheItemNetOfBothDiscounts()
        {
            string db = "supervisor_pdv_frg_" + Run;
            ConcentradorTests.Exec(db, SqlServer.TSqlFormsTests.Schema("supervisor_pdv.sql"));
            var dt = new System.Data.DataTable();
            foreach (string coluna in new[] { "CAIXA", "STATUS", "CODIGO_DA_VENDA", "DATA_EMISSAO_NF", "HORA_DIGITACAO", "NUM_VENDEDOR", "CPF_CLIENTE", "NUM_NF", "TOTAL_NF", "DESCONTO_NF", "CODIGO_PRODUTO_1", "PRODUTO_1", "QTDE_1", "VALOR_1", "DESCONTO_1" })
                dt.Columns.Add(coluna, typeof(object));
            dt.Rows.Add("3", "ATIVA", 1, "2026-12-13", " 10:20:00", 7, "", 42, 7m, 1m, "7891000100103", "ARROZ 5KG", 1m, 10m, 2m);
            dt.Rows.Add("3", "ATIVA", 2, "2026-12-13", " 10:21:00", 7, "", 43, 0m, 0m, "", "", 0m, 0m, 0m); // the file's last line is not read

            var servico = new ServiceSynoza();
            servico.StringConexao("Data Source=" + ConcentradorTests.Server + ";Initial Catalog=" + db + ";User ID=sa;Password=sa;");
            servico.SetIdEmpresa(1);
            List<Arquivo100> vendas;
            Exception erro;
            Assert.True(servico.ConverteDataTableEmArquivo100(dt, out vendas, out erro));

            Assert.Equal(3m, vendas[0].CfItem[0].VlrDescontoTotal);
            Assert.Equal(7m, vendas[0].CfItem[0].VlrLiquido);
        }

        // A till's receipt whose item carries its tax data (SPED product type "00", no IPI seal): the item's tax row keeps the type.
        [Fact]
        public void ReceivedSaleKeepsTheItemsSpedProductType()
        {
            string db = "supervisor_pdv_trb_" + Run;
            string dir = Path.Combine(Path.GetTempPath(), "synoza_trb_" + Run) + Path.DirectorySeparatorChar;
            Directory.CreateDirectory(dir);
            ConcentradorTests.Exec(db, SqlServer.TSqlFormsTests.Schema("supervisor_pdv.sql"));
            ConcentradorTests.Exec(db, "INSERT INTO param_synoza (id_empresa, dir_arq_servidor, integra_pdv_solus, integra_pdv_frg) VALUES (1, '" + dir + "', 1, 0)");
            string arquivo = dir + "100_003_000042.xml";
            File.WriteAllText(arquivo, "<Arquivo100/>");

            var servico = new ServiceSynoza();
            servico.StringConexao("Data Source=" + ConcentradorTests.Server + ";Initial Catalog=" + db + ";User ID=sa;Password=sa;");
            servico.SetIdEmpresa(1);
            servico.RecebeVendaCf(new Arquivo100
            {
                nomeArquivo = arquivo,
                Cf = new ArqPdvCf { IdEmpresa = 1, CodPDV = "3", IdOperadorCaixa = 7, DatahoraEmissao = "2026-12-13 10:20:00", DataMovto = "2026-12-13", VlrSubtotal = 25.9m, VlrTotal = 25.9m, ModeloDoc = "2D" },
                CfItem = new List<ArqPdvCfItem> { new ArqPdvCfItem { IdProduto = 10, NumeroItem = 1, CodBarra = "7891000100103", Descricao = "ARROZ 5KG", Und = "UN", Qtde = 1, VlrUnit = 25.9m, VlrBruto = 25.9m, VlrLiquido = 25.9m, VlrLiquidoTotal = 25.9m, DatahoraEmissao = "2026-12-13 10:20:00", DataMovto = "2026-12-13",
                    Tributo = new ArqPdvCfItemTributo { CodCfop = "5405", CodTributacao = "060", CodNcm = "10063021", CodTipoProdutoSped = "00" } } },
                CfPgto = new List<ArqPdvCfPgto> { new ArqPdvCfPgto { IdFormaPgto = 1, VlrRecebido = 30m, VlrPago = 25.9m, VlrTroco = 4.1m } }
            }, arquivo);

            Assert.Equal("00", ConcentradorTests.Scalar(db, "SELECT cod_tipo_produto_sped FROM exp_pdv_venda_cf_item_tributacao WHERE cod_cfop = '5405'"));
        }

        // A till asks whether it is installed: only a code registered in imp_cad_pdv is accepted.
        [Fact]
        public void UnknownTillCodeIsNotInstalled()
        {
            string db = "supervisor_pdv_pdv_" + Run;
            ConcentradorTests.Exec(db, SqlServer.TSqlFormsTests.Schema("supervisor_pdv.sql"));
            ConcentradorTests.Exec(db, "INSERT INTO imp_cad_pdv (id_empresa, cod_pdv, descricao) VALUES (1, 3, 'CAIXA 3')");

            var servico = new ServiceSynoza();
            servico.StringConexao("Data Source=" + ConcentradorTests.Server + ";Initial Catalog=" + db + ";User ID=sa;Password=sa;");

            Assert.True(servico.PDVInstalado("3"));
            Assert.False(servico.PDVInstalado("99"));
        }

        // A till asks ServiceSynoza for its product load (released in carga_pdv, as the ERP's 136 does): the products of
        // imp_cad_* changed since the release come back as the SQL for its local database, then the till confirms it.
        [Fact]
        public void TillFetchesAndConfirmsItsProductLoad()
        {
            string db = "supervisor_pdv_crg_" + Run;
            ConcentradorTests.Exec(db, SqlServer.TSqlFormsTests.Schema("supervisor_pdv.sql"));
            ConcentradorTests.Exec(db, "INSERT INTO imp_cad_pdv (id_empresa, cod_pdv) VALUES (1, 3); "
                + "INSERT INTO imp_cad_produto (id_empresa, id_produto, descricao, und_venda, vlr_preco_venda, embalagem, datahora_alteracao, datahora_insercao) VALUES (1, 10, 'ARROZ 5KG', 'UN', 25.9, 0, '2026-12-10 08:00:00', '2026-12-10 08:00:00'); "
                + "INSERT INTO imp_cad_produto_codbarra (id_empresa, id_produto, cod_barra, principal, datahora_alteracao) VALUES (1, 10, '7891000100103', 1, '2026-12-10 08:00:00'); "
                + "INSERT INTO carga_pdv (id_empresa, cod_pdv, tipo, datahora_envio_carga, datahora_carga_consumida, carga_em_consumo, datahora_insercao, carga_autorizada) VALUES (1, 3, 'produtos', '2026-12-01 00:00:00', '2026-11-01 00:00:00', 0, '2026-12-01 00:00:00', 1)");

            var cultura = Thread.CurrentThread.CurrentCulture;
            Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("pt-BR"); // it writes its dates as text in the till's culture
            try
            {
                var servico = new ServiceSynoza();
                servico.StringConexao("Data Source=" + ConcentradorTests.Server + ";Initial Catalog=" + db + ";User ID=sa;Password=sa;");
                servico.SetIdEmpresa(1);
                servico.SetCodPdv("3");
                string dhCarga;
                List<string> carga = servico.ObtemCarga(1, "3", "produtos", false, out dhCarga);

                Assert.Contains(carga, sql => sql.Contains("insert into cad_produto (") && sql.Contains("'ARROZ 5KG'") && sql.Contains("25.9000"));
                Assert.Contains(carga, sql => sql.Contains("insert into cad_produto_codbarra (") && sql.Contains("'7891000100103', 10"));
                Assert.Equal(true, ConcentradorTests.Scalar(db, "SELECT carga_em_consumo FROM carga_pdv WHERE cod_pdv = 3"));
                // The till has applied it: the load is consumed and nothing more goes until the next release.
                servico.ConfirmarRecebimentoCarga(1, "3", "produtos", Convert.ToDateTime(dhCarga), false, DateTime.Now);
                Assert.Equal(false, ConcentradorTests.Scalar(db, "SELECT carga_em_consumo FROM carga_pdv WHERE cod_pdv = 3"));
                Assert.Empty(servico.ObtemCarga(1, "3", "produtos", false, out dhCarga));
            }
            finally { Thread.CurrentThread.CurrentCulture = cultura; }
        }

        // The SRV host (178) started in console mode hosts ServiceSynoza on net.tcp; a till sends a sale through the PDV's
        // own WCF client (FNC.ConectaServicoSynoza) and the host's processing thread writes it into exp_pdv_venda_cf.
        [Fact]
        public void RunningHostReceivesATillSaleIntoSupervisor()
        {
            string db = "supervisor_pdv_srv_" + Run, url = "net.tcp://127.0.0.1:18473/Synoza";
            string dir = Path.Combine(Path.GetTempPath(), "srvhost_" + Run);
            Directory.CreateDirectory(dir);
            ConcentradorTests.Exec(db, SqlServer.TSqlFormsTests.Schema("supervisor_pdv.sql"));
            ConcentradorTests.Exec(db, "INSERT INTO param_srv (id_empresa, ativo) VALUES (1, 1); "
                + "INSERT INTO param_synoza (id_empresa, ativo, url_srv_synoza, tempo_maximo_processo, tempo_espera_processo, envia_carga_dado, envia_carga_parametro, envia_carga_produto, refazer_carga_dados, refazer_carga_parametros, dir_arq_servidor, integra_pdv_solus, integra_pdv_frg) "
                + "VALUES (1, 1, '" + url + "', 60, 5, 0, 0, 0, 0, 0, '" + dir + "/', 1, 0); "
                + "INSERT INTO imp_cad_empresa (id_empresa, fantasia) VALUES (1, 'MERCADO MODELO'); INSERT INTO imp_cad_pdv (id_empresa, cod_pdv) VALUES (1, 3)");
            File.WriteAllText(Path.Combine(dir, "soluswinservice.xml"), "<ConfigSrv><IdEmpresa>1</IdEmpresa><OnStartSleepTime>100</OnStartSleepTime>"
                + "<ServerDbName>" + db + "</ServerDbName><ServerDbUserName>sa</ServerDbUserName><ServerDbHostName>" + ConcentradorTests.Server + "</ServerDbHostName>"
                + "<ServerDbProviderName>SqlServer</ServerDbProviderName><ServerDbPassword>" + bsSeguranca.Encriptar("sa") + "</ServerDbPassword></ConfigSrv>");
            string bin = Path.GetDirectoryName(typeof(SynozaTests).Assembly.Location), exe = bin;
            while (!File.Exists(Path.Combine(exe, "178_DraberixSolusSRVHost/bin/Debug/Draberix.Solus.SRV.Host.exe"))) exe = Path.GetDirectoryName(exe);
            var info = new ProcessStartInfo("mono", "\"" + Path.Combine(exe, "178_DraberixSolusSRVHost/bin/Debug/Draberix.Solus.SRV.Host.exe") + "\"")
            { WorkingDirectory = dir, UseShellExecute = false, RedirectStandardInput = true, RedirectStandardOutput = true };
            info.EnvironmentVariables["HOME"] = dir;
            info.EnvironmentVariables["MONO_PATH"] = bin; // the PresentationFramework stand-in beside the tests
            var host = Process.Start(info);
            try
            {
                var iniciado = System.Threading.Tasks.Task.Run(() => { string l; while ((l = host.StandardOutput.ReadLine()) != null) if (l.Contains("iniciado com êxito")) return true; return false; });
                Assert.True(iniciado.Wait(60000) && iniciado.Result);
                // The host's first processing pass names its record cache; a till's record sent before that lands elsewhere.
                for (int i = 0; i < 60 && !Directory.Exists(Path.Combine(dir, ".local/share/DraberixConcentrador")); i++) Thread.Sleep(500);

                IServiceSynoza servico; Exception erro;
                Assert.True(FNC.ConectaServicoSynoza(url, TimeSpan.FromSeconds(30), out servico, out erro), erro?.ToString());
                Assert.True(servico.GravaArquivo100SqlLite("pdv3-arquivo100-13122026102000-" + Run, new Arquivo100
                {
                    Cf = new ArqPdvCf { IdEmpresa = 1, CodPDV = "3", IdOperadorCaixa = 7, DatahoraEmissao = "2026-12-13 10:20:00", DataMovto = "2026-12-13", VlrSubtotal = 25.9m, VlrTotal = 25.9m, ModeloDoc = "2D" },
                    CfItem = new List<ArqPdvCfItem> { new ArqPdvCfItem { IdProduto = 10, NumeroItem = 1, CodBarra = "7891000100103", Descricao = "ARROZ 5KG", Und = "UN", Qtde = 1, VlrUnit = 25.9m, VlrBruto = 25.9m, VlrLiquido = 25.9m, VlrLiquidoTotal = 25.9m, DatahoraEmissao = "2026-12-13 10:20:00", DataMovto = "2026-12-13" } },
                    CfPgto = new List<ArqPdvCfPgto> { new ArqPdvCfPgto { IdFormaPgto = 1, VlrRecebido = 30m, VlrPago = 25.9m, VlrTroco = 4.1m } }
                }));

                // Mono's WCF client leaves an ambient transaction on this thread; SqlClient would enlist in it.
                System.Transactions.Transaction.Current = null;
                // The header, its items and its payments are written one after another: wait for the payment, written last.
                object troco = null;
                for (int i = 0; i < 90 && troco == null; i++) { Thread.Sleep(1000); troco = ConcentradorTests.Scalar(db, "SELECT p.vlr_troco FROM exp_pdv_venda_cf_pgto p JOIN exp_pdv_venda_cf c ON c.id_pdv_venda_cf = p.id_pdv_venda_cf WHERE p.id_forma_pgto = 1"); }
                Assert.Equal(4.1m, troco);
                Assert.Equal(25.9m, ConcentradorTests.Scalar(db, "SELECT vlr_total FROM exp_pdv_venda_cf WHERE cod_pdv = 3"));
                Assert.Equal(25.9m, ConcentradorTests.Scalar(db, "SELECT i.vlr_liquido FROM exp_pdv_venda_cf_item i JOIN exp_pdv_venda_cf c ON c.id_pdv_venda_cf = i.id_pdv_venda_cf WHERE i.id_produto = 10"));
            }
            finally
            {
                System.Transactions.Transaction.Current = null;
                host.StandardInput.WriteLine("15995");
                host.StandardInput.WriteLine();
                if (!host.WaitForExit(20000)) host.Kill();
            }
        }
    }
}
