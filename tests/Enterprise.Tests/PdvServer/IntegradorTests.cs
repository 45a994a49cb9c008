using System;
using System.IO;
using System.Text;
using Draberix.Solus.GB;
using Integrador;
using Integrador.Service;
using Xunit;

namespace Enterprise.Tests.PdvServer
{
    /// <summary>The Integrador (157/050) moving data between DBSOLUS and supervisor_pdv on the SQL Server stand-in.</summary>
    public class IntegradorTests
    {
        static readonly string Run = Guid.NewGuid().ToString("N").Substring(0, 8);

        // Runs one Integrador job as the SRV host does: config handed in, then Importar/Exportar by integration code.
        internal static string RodaIntegrador(string solus, string supervisor, Action<IntegradorService> job)
        {
            ConcentradorTests.Exec(solus, SqlServer.TSqlFormsTests.Schema("dbsolus.sql"));
            // Columns the Integrador reads from DBSOLUS that database/dbsolus.sql does not carry yet.
            ConcentradorTests.Exec(supervisor, SqlServer.TSqlFormsTests.Schema("supervisor_pdv.sql"));
            ConcentradorTests.Exec(supervisor, "INSERT INTO param_integrador (id_empresa, ativo, cod_integrador, tipo_servico, tipo_bd_externo, servidor_bd_externo, nome_bd_externo, usuario_bd_externo, senha_bd_externo) VALUES (1, 1, 'SOLUS', 'DbSolusAntigo', 'SqlServer', '" + ConcentradorTests.Server + "', '" + solus + "', 'sa', '" + bsSeguranca.Encriptar("sa") + "')");
            string dir = Path.Combine(Path.GetTempPath(), "integrador_" + Guid.NewGuid().ToString("N").Substring(0, 8));
            Directory.CreateDirectory(dir);
            File.WriteAllText(Path.Combine(dir, "LastUpdateSQL"), "0");
            File.WriteAllText(Path.Combine(dir, "script.xml"), "<ArqScript><Scripts /></ArqScript>");
            string anterior = Directory.GetCurrentDirectory();
            var msgs = new StringBuilder();
            try
            {
                Directory.SetCurrentDirectory(dir);
                var servico = new IntegradorService();
                servico.EnviarMsg = (m, b) => msgs.AppendLine(m);
                servico.EditarMsg = (i, m) => msgs.AppendLine(m);
                servico.EnviarDataSet = ds => { foreach (System.Data.DataTable t in ds.Tables) foreach (System.Data.DataRow r in t.Rows) msgs.AppendLine(string.Join(" | ", r.ItemArray)); };
                servico.AtualizarBarraProgresso = (a, b, c) => { };
                servico.AcPararServico = () => msgs.AppendLine("parar");
                servico.AcExibirMsgIntegrador = (m, b) => msgs.AppendLine(m);
                servico.SetaConfiguracao(new ParamConexao { Tipo = "SqlServer", Servidor = ConcentradorTests.Server, Nome = supervisor, Usuario = "sa", Senha = "sa" });
                job(servico);
            }
            finally { Directory.SetCurrentDirectory(anterior); }
            return msgs.ToString();
        }

        // First import into a fresh supervisor_pdv runs every step: the ERP's company, keyboard (a null name comes as "0"),
        // payment form, customer, product with its price, barcode and tax land in the imp_cad_* tables the tills' loads
        // are built from. Active customers come whether INATIVO is 'N' or 'n' (the query spells 'n'; SQL Server compares text without case).
        [Fact]
        public void FirstImportBringsCompanyKeyboardAndProductsFromSolus()
        {
            string solus = "dbsolus_imp_" + Run, supervisor = "supervisor_pdv_imp_" + Run;
            ConcentradorTests.Exec(solus, SqlServer.TSqlFormsTests.Schema("dbsolus.sql"));
            ConcentradorTests.Exec(solus, "UPDATE EMPRESA SET RAZAOSOCIAL = 'MERCADO MODELO LTDA', CNPJ = '11222333000181', REGIME_TRIBUTACAO = 1; "
                + "INSERT INTO CDTECLADO (CODTECLADO, NOMETECLADO, CANCELACUPOM) VALUES (2, NULL, 112); "
                + "INSERT INTO CDFORMAPGTO (CODFORMA, DESCRICAO, INATIVO) VALUES (1, 'DINHEIRO', 'N'); "
                + "INSERT INTO CDCLIENTES (CODCLI, RAZAOSOCIAL, CPF, DATAVALCARD, INATIVO) VALUES (5, 'JOSE DA SILVA', '12345678909', '2027-12-31', 'n'), (6, 'MARIA SOUZA', '98765432100', '2027-12-31', 'N'); "
                + "INSERT INTO CDTRIBUTACAO (CODTRIB, SITTRIB, ORIGEM, SIMPLESNACIONAL) VALUES (1, '0102', '0', 'S'); "
                + "INSERT INTO CDALIQUOTA (CODALIQ, DESCRECF, PERCENTUAL) VALUES (1, 'F', 0); "
                + "INSERT INTO FIS_CST_PIS (id_fis_cst_pis, cod_cst_pis) VALUES (1, '49'); INSERT INTO FIS_CST_COFINS (id_fis_cst_cofins, cod_cst_cofins) VALUES (1, '49'); "
                + "INSERT INTO CDPRODUTOS (CODPROD, CODBARRA, DESCRICAO, DESCRNF, UNIDADE, PRECOVEND, INATIVO, DTALTER, CODCFOP, CODNCM, CODTRIB, CODTRIBSN, CODALIQ, CODCSTPIS, CODCSTCOFINS) "
                + "VALUES (10, '7891000100103', 'ARROZ TIPO 1 5KG', 'ARROZ 5KG', 'UN', 25.9, 'N', '2026-12-01', 5102, '10063021', 1, 1, 1, 1, 1)");

            string msgs = RodaIntegrador(solus, supervisor, s => s.Importar("SOLUS"));

            Assert.Equal("MERCADO MODELO LTDA", ConcentradorTests.Scalar(supervisor, "SELECT razao_social FROM imp_cad_empresa WHERE cnpj = '11222333000181'"));
            Assert.Equal("0", ConcentradorTests.Scalar(supervisor, "SELECT descricao FROM imp_cad_teclado WHERE id_teclado = 2"));
            Assert.Equal(25.9m, ConcentradorTests.Scalar(supervisor, "SELECT vlr_preco_venda FROM imp_cad_produto WHERE id_produto = 10"));
            Assert.Equal("7891000100103", ConcentradorTests.Scalar(supervisor, "SELECT cod_barra FROM imp_cad_produto_codbarra WHERE id_produto = 10 AND principal = 1"));
            Assert.Equal("102", ConcentradorTests.Scalar(supervisor, "SELECT cod_tributacao FROM imp_cad_produto_tributacao WHERE id_produto = 10"));
            Assert.Equal("DINHEIRO", ConcentradorTests.Scalar(supervisor, "SELECT descricao FROM imp_cad_forma_pgto WHERE id_forma_pgto = 1"));
            Assert.Equal("JOSE DA SILVA", ConcentradorTests.Scalar(supervisor, "SELECT nome FROM imp_cad_cliente WHERE id_cliente = 5"));
            Assert.Equal("MARIA SOUZA", ConcentradorTests.Scalar(supervisor, "SELECT nome FROM imp_cad_cliente WHERE id_cliente = 6"));
            Assert.Contains("Importação Realizada", msgs);
            Assert.DoesNotContain("Erro", msgs);
        }

        // The tills' first parameter import keeps their local NFP folder (PATH_ARQ_SINTEGRA) apart from the general one (PATH_SINTEGRA).
        [Fact]
        public void FirstParamPdvImportKeepsTheLocalNfpFolder()
        {
            string solus = "dbsolus_ppdv_" + Run, supervisor = "supervisor_pdv_ppdv_" + Run;
            ConcentradorTests.Exec(solus, SqlServer.TSqlFormsTests.Schema("dbsolus.sql"));
            ConcentradorTests.Exec(solus, "INSERT INTO CDFORMAPGTO (CODFORMA, DESCRICAO, INATIVO) VALUES (1, 'DINHEIRO', 'N'); "
                + "INSERT INTO PARAM_GERAL (COD_FORMA_DINHEIRO, COD_FORMA_TICKET, COD_FORMA_CHEQUE, COD_FORMA_CARTAO, PATH_SINTEGRA) VALUES (1, 1, 1, 1, 'NFP'); "
                + "INSERT INTO PARAM_PDV_GERAL (PATH_ARQ_SINTEGRA) VALUES ('NFP_LOCAL')");

            RodaIntegrador(solus, supervisor, s => s.Importar("SOLUS"));

            Assert.Equal("NFP_LOCAL", ConcentradorTests.Scalar(supervisor, "SELECT dir_arq_nfp_local FROM imp_param_pdv"));
            Assert.Equal("NFP", ConcentradorTests.Scalar(supervisor, "SELECT dir_arq_nfp FROM imp_param_pdv"));
        }

        // The SRV host's service exports, then imports with the same instance: the import still runs with the integrator's settings.
        [Fact]
        public void ImportAfterAnExportOnTheSameServiceBringsTheCompany()
        {
            string solus = "dbsolus_expimp_" + Run, supervisor = "supervisor_pdv_expimp_" + Run;
            ConcentradorTests.Exec(solus, SqlServer.TSqlFormsTests.Schema("dbsolus.sql"));
            ConcentradorTests.Exec(solus, "UPDATE EMPRESA SET RAZAOSOCIAL = 'MERCADO MODELO LTDA', CNPJ = '11222333000181', REGIME_TRIBUTACAO = 1");

            string msgs = RodaIntegrador(solus, supervisor, s => { s.Exportar("SOLUS"); s.Importar("SOLUS"); });

            Assert.Equal("MERCADO MODELO LTDA", ConcentradorTests.Scalar(supervisor, "SELECT razao_social FROM imp_cad_empresa WHERE cnpj = '11222333000181'"));
            Assert.Contains("Importação Realizada", msgs);
        }

        // A client made inactive in the ERP is taken off imp_cad_cliente at the next import; the active ones stay.
        [Fact]
        public void ClientMadeInactiveIsRemovedAtTheNextImportAndTheActiveOnesStay()
        {
            string solus = "dbsolus_cli_" + Run, supervisor = "supervisor_pdv_cli_" + Run;
            ConcentradorTests.Exec(solus, SqlServer.TSqlFormsTests.Schema("dbsolus.sql"));
            ConcentradorTests.Exec(solus, "INSERT INTO CDCLIENTES (CODCLI, RAZAOSOCIAL, CPF, DATAVALCARD, INATIVO) VALUES (5, 'JOSE DA SILVA', '12345678909', '2027-12-31', 'N'), (6, 'MARIA SOUZA', '98765432100', '2027-12-31', 'N')");
            object antes = null;

            RodaIntegrador(solus, supervisor, s =>
            {
                s.Importar("SOLUS");
                antes = ConcentradorTests.Scalar(supervisor, "SELECT COUNT(*) FROM imp_cad_cliente");
                ConcentradorTests.Exec(solus, "UPDATE CDCLIENTES SET INATIVO = 'S' WHERE CODCLI = 6");
                s.Importar("SOLUS");
            });

            Assert.Equal(2, Convert.ToInt32(antes));
            Assert.Equal("JOSE DA SILVA", ConcentradorTests.Scalar(supervisor, "SELECT nome FROM imp_cad_cliente WHERE id_cliente = 5"));
            Assert.Equal(0, Convert.ToInt32(ConcentradorTests.Scalar(supervisor, "SELECT COUNT(*) FROM imp_cad_cliente WHERE id_cliente = 6")));
        }

        // Export, run twice: every step runs, and a till's withdrawal and sale received into exp_pdv_sangria/exp_pdv_venda_cf go
        // back to the ERP as VDA files in CFG_SYNOZA's folder (the sale's backup copy is named by its till, COO and total).
        [Fact]
        public void ExportsATillWithdrawalAndSaleToTheSynozaFolder()
        {
            string solus = "dbsolus_exp_" + Run, supervisor = "supervisor_pdv_exp_" + Run;
            string pasta = Path.Combine(Path.GetTempPath(), "synoza_exp_" + Run);
            Directory.CreateDirectory(pasta);
            ConcentradorTests.Exec(solus, SqlServer.TSqlFormsTests.Schema("dbsolus.sql"));
            ConcentradorTests.Exec(solus, "INSERT INTO CFG_SYNOZA (PASTA_SERVER) VALUES ('" + pasta + "'); INSERT INTO PARAM_PDV (PDV, PDV_LOJA) VALUES (3, '1')");
            ConcentradorTests.Exec(supervisor, SqlServer.TSqlFormsTests.Schema("supervisor_pdv.sql"));
            ConcentradorTests.Exec(supervisor, "INSERT INTO imp_cad_pdv (id_empresa, cod_pdv) VALUES (1, 3); INSERT INTO exp_pdv_sangria (id_empresa, id_pdv_sangria, cod_pdv, id_operador_caixa, datahora_emissao, data_movto, vlr_total) VALUES (1, 10, 3, 7, '2026-12-13 10:15:00', '2026-12-13', 150); "
                + "INSERT INTO exp_pdv_venda_cf (id_empresa, id_pdv_venda_cf, cod_pdv, id_operador_caixa, datahora_emissao, data_movto, coo, cancelado, vlr_subtotal, vlr_total, treinamento, update_venda_fiscal) VALUES (1, 20, 3, 7, '2026-12-13 10:20:00', '2026-12-13', 20, 0, 25.9, 25.9, 0, 0); "
                + "INSERT INTO exp_pdv_venda_cf_item (id_pdv_venda_cf, id_pdv_venda_cf_item, id_produto, cod_barra, qtde, vlr_unit, vlr_bruto, vlr_liquido, cancelado) VALUES (20, 1, 10, '7891000100103', 1, 25.9, 25.9, 25.9, 0); "
                + "INSERT INTO exp_pdv_venda_cf_pgto (id_pdv_venda_cf, id_forma_pgto, vlr_recebido, vlr_pago, vlr_troco) VALUES (20, 1, 30, 25.9, 4.1)");

            string msgs = RodaIntegrador(solus, supervisor, s => { s.Exportar("SOLUS"); s.Exportar("SOLUS"); });

            Assert.NotEmpty(Directory.GetFiles(pasta, "*.vda", SearchOption.AllDirectories));
            Assert.NotEmpty(Directory.GetFiles(pasta, "BKP_PDV3_COO20_VLR25.900_*.vda", SearchOption.AllDirectories));
            Assert.DoesNotContain("Erro", msgs);
            // The sale is marked exported: the second run sends it no more (the withdrawal's query reads no mark).
            Assert.Equal(1, ConcentradorTests.Scalar(supervisor, "SELECT gerou_arq_pdv FROM exp_pdv_venda_cf WHERE id_pdv_venda_cf = 20"));
            Assert.Single(Directory.GetFiles(pasta, "*.vda"), f => File.ReadAllText(f).Contains("COO=20"));
        }
    }
}
