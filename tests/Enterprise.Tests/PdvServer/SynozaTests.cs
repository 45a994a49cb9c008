using System.Collections.Generic;
using System.IO;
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
    }
}
