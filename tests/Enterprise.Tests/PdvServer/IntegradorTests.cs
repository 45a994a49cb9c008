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
            ConcentradorTests.Exec(solus, SqlServer.TSqlFormsTests.Schema("../tests/Enterprise.Tests/PdvServer/dbsolus_integrador.sql"));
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

        // First import into a fresh supervisor_pdv: the ERP's company lands in imp_cad_empresa. (The run then stops at the
        // keyboard step: the stand-in cannot type ISNULL(NOMETECLADO, 0), a varchar with an int, as SQL Server does.)
        [Fact]
        public void FirstImportBringsTheCompanyFromSolus()
        {
            string solus = "dbsolus_imp_" + Run, supervisor = "supervisor_pdv_imp_" + Run;
            ConcentradorTests.Exec(solus, SqlServer.TSqlFormsTests.Schema("dbsolus.sql"));
            ConcentradorTests.Exec(solus, "UPDATE EMPRESA SET RAZAOSOCIAL = 'MERCADO MODELO LTDA', CNPJ = '11222333000181'");

            string msgs = RodaIntegrador(solus, supervisor, s => s.Importar("SOLUS"));

            Assert.Equal("MERCADO MODELO LTDA", ConcentradorTests.Scalar(supervisor, "SELECT razao_social FROM imp_cad_empresa WHERE cnpj = '11222333000181'"));
            Assert.Contains("Cadastro de TEF", msgs);
        }

        // Export: every step runs, and a till's withdrawal received into exp_pdv_sangria goes back to the ERP as a VDA file
        // in CFG_SYNOZA's folder.
        [Fact]
        public void ExportsATillWithdrawalToTheSynozaFolder()
        {
            string solus = "dbsolus_exp_" + Run, supervisor = "supervisor_pdv_exp_" + Run;
            string pasta = Path.Combine(Path.GetTempPath(), "synoza_exp_" + Run);
            Directory.CreateDirectory(pasta);
            ConcentradorTests.Exec(solus, SqlServer.TSqlFormsTests.Schema("dbsolus.sql"));
            ConcentradorTests.Exec(solus, "INSERT INTO CFG_SYNOZA (PASTA_SERVER) VALUES ('" + pasta + "'); INSERT INTO PARAM_PDV (PDV, PDV_LOJA) VALUES (3, '1')");
            ConcentradorTests.Exec(supervisor, SqlServer.TSqlFormsTests.Schema("supervisor_pdv.sql"));
            ConcentradorTests.Exec(supervisor, "INSERT INTO imp_cad_pdv (id_empresa, cod_pdv) VALUES (1, 3); INSERT INTO exp_pdv_sangria (id_empresa, id_pdv_sangria, cod_pdv, id_operador_caixa, datahora_emissao, data_movto, vlr_total) VALUES (1, 10, 3, 7, '2026-12-13 10:15:00', '2026-12-13', 150)");

            string msgs = RodaIntegrador(solus, supervisor, s => s.Exportar("SOLUS"));

            Assert.NotEmpty(Directory.GetFiles(pasta, "*.vda", SearchOption.AllDirectories));
            Assert.DoesNotContain("Erro", msgs);
        }
    }
}
