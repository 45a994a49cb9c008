using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Draberix.Class;
using Draberix.Database;
using Draberix.Sql_Assistant;
using Draberix.Solus.EnviaDadosPDV;
using Xunit;

namespace Enterprise.Tests.ErpLibs
{
    /// <summary>The loads the ERP sends to the PDV, through their own entry points on a fresh DBSOLUS.</summary>
    [Collection("ErpLibs.Db")]
    public class CargasPdvTests
    {
        // 135: a full reload writes the PDV script (deletes, then the inserts of the registers) into one SRV*.pdvN file per installed till.
        [Fact]
        public void EnviaDadosWritesTheReloadScriptForEachInstalledPdv()
        {
            DatabaseConnection db = ErpLibsTests.NewDb();
            Assert.True(db.ToModify("INSERT INTO CDBANCOS (CODBANCO, DESCRICAO, INATIVO) VALUES (341, 'BANCO ITAU', 'N')"));
            Assert.True(db.ToModify("INSERT INTO PARAM_PDV (PDV, INSTALADO) VALUES (1, 'S')"));
            string pasta = Path.Combine(Path.GetTempPath(), "srv_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(pasta);
            var erros = new System.Collections.Generic.List<string>();
            // The script is written beside the program (its own clean-up looks in the current folder).
            string arqScript = Application.StartupPath + "\\script.sql";
            File.Delete(arqScript);
            try
            {
                EnviaDadosPDV.PastaServer = pasta;
                EnviaDadosPDV.RefazAtualizacao = true;
                EnviaDadosPDV.OnOpen = false;
                var envia = new EnviaDadosPDV(db, new dbUtils(db), new SqlAssistant(db));
                envia.mostraExcecao += erros.Add;
                envia.mostraErro += erros.Add;
                envia.ProcessaDados();

                string arq = Directory.GetFiles(pasta).Single();
                Assert.EndsWith(".pdv1", arq);
                string script = File.ReadAllText(arq);
                Assert.Contains("DELETE FROM CAD_BANCOS", script);
                Assert.True(script.Contains("INSERT INTO CAD_BANCOS (CODBANCO,NOME) VALUES (341,'BANCO ITAU')"), script + string.Join("\n", erros));
                Assert.True(script.IndexOf("DELETE FROM CAD_BANCOS") < script.IndexOf("INSERT INTO CAD_BANCOS"));
            }
            finally
            {
                EnviaDadosPDV.PastaServer = "";
                EnviaDadosPDV.RefazAtualizacao = false;
                EnviaDadosPDV.OnOpen = true;
                Directory.Delete(pasta, true);
                File.Delete(arqScript);
            }
        }
    }
}
