/*
 * Runs an end-to-end CMT sale against a fresh SQL Server database. It seeds the rows a sale needs
 * and starts the server form on that same database. It then feeds keystrokes to micro-terminal 1
 * one sale-timer tick at a time. Finally it checks the recorded comanda rows and the kitchen
 * printer's output file.
 */
using System;
using System.IO;
using Draberix.Cmt;
using Draberix.Database;
using Draberix.Solus.Cmt;
using Xunit;

namespace Enterprise.Tests.Touch
{
    /// <summary>005 CMT: a micro-terminal (188's emulator driver) takes an order for a comanda; the server records it and prints it in the kitchen.</summary>
    [Collection("ErpLibs.Db")]
    public class CmtTests
    {
        [Fact]
        public void TerminalOrderIsRecordedAndPrintedInTheKitchen()
        {
            // The returned database name feeds both the test's own connection and Gbl.Dados, so
            // the seeded rows and the server's reads share one database.
            string nome = TouchTests.NovaBase("database/dbsolus.sql", "005_DraberixSolusCmt/cmt.sql");
            var db = new DatabaseConnection("SQLSERVER", nome, "127.0.0.1", "sa", "sa");
            // A per-run temp file serves as the kitchen printer's PORTA, so printed output can be
            // read back without runs colliding.
            string porta = Path.Combine(Path.GetTempPath(), "cmt_" + Guid.NewGuid().ToString("N") + ".prn");
            // Product 789001 costs 30 and routes to printer 1, seller code is 7, and comanda 12
            // starts at STATUS 0. Program 1 asks for the operator but not for quantity or table,
            // which fixes the key sequence below.
            foreach (string sql in new[]
            {
                "INSERT INTO PARAM_GERAL (TIPO_IMP_REMOTA, DIGITS_QTDE, DIGITS_VENDA) VALUES ('S', 3, 2)",
                "INSERT INTO CDIMP_REMOTA (CODIMP_REMOTA, DESCRICAO, PORTA, INATIVO) VALUES (1, 'COZINHA', '" + porta + "', 'N')",
                "INSERT INTO CDTRIBUTACAO (CODTRIB, SITTRIB, DESCRICAO, ORIGEM) VALUES (1, '00', 'TRIBUTADO', '0')",
                "INSERT INTO CDALIQUOTA (CODALIQ, DESCRECF, PERCENTUAL) VALUES (1, 'T18', 18)",
                "INSERT INTO CDNCM (IDNCM, CODNCM) VALUES (1, '21069090')",
                "INSERT INTO CDUNIDADES (UNIDADE, PERMFRACIONAR) VALUES ('UN', 'N')",
                "INSERT INTO CDPRODUTOS (CODPROD, CODBARRA, DESCRICAO, DESCRNF, UNIDADE, PRECOVEND, INATIVO, COMPOSICAO, EMBALAGEM, PESAVEL, CODTRIB, CODALIQ, IDNCM, CODIMP_REMOTA) VALUES (10, '789001', 'PIZZA CALABRESA', 'PIZZA CALABRESA', 'UN', 30, 'N', 'N', 'N', 'N', 1, 1, 1, 1)",
                "INSERT INTO CDCOLABORADORES (IDCDCOLABORADORES, NOME) VALUES (1, 'JOAO')",
                "INSERT INTO CDVENDEDORES (CODVENDEDOR, IDCDCOLABORADORES, INATIVO) VALUES (7, 1, 'N')",
                "INSERT INTO CMTCOMANDAS (CODCOMANDA, HABILITADO, STATUS) VALUES (12, 'S', 0)",
                "INSERT INTO CMTPROGRAMAS (CODPROGRAMA, PEGAOPERADOR, PEGAQTDE, PEGAMESA) VALUES (1, 'S', 'N', 'N')",
                "INSERT INTO CMTMICROTERMINAIS (CODMICROTERMINAL, CODCOMUTADORA, DRIVER, ENDERECO, HABILITADO, CODPROGRAMA, CODTECLA, DESCRICAO, IDCDORIGEM) VALUES (1, 0, 'SM_CMT', '', 'S', 1, 0, 'BALCAO', 0)",
            })
                Assert.True(db.ToModify(sql), db.LastError + "\n" + sql);

            // Gbl.Dados must be set before the form is built, so the server opens the seeded
            // database.
            Gbl.Dados = new _Dados(new[] { "SQLSERVER", nome, "127.0.0.1", "sa", "sa" });
            var servidor = new frmPrincipal(false);
            TouchTests.Chamar(servidor, "Conectar");
            try
            {
                // The waiter types on terminal 1: his code, the comanda, a product, then ENTER to send the order.
                var terminal = SM_CMT.Terminais.Find(t => t.NrTerminal == 1);
                // Each tick of the sale timer consumes the one answer waiting in Resposta, so keys
                // must follow the prompt order.
                foreach (string tecla in new[] { "7", "12", "789001", "ENTER" })
                {
                    terminal.Resposta = tecla;
                    TouchTests.Chamar(servidor, "tmrVenda_Tick", null, EventArgs.Empty);
                }
                // After ENTER the terminal is back at the first prompt, ready for the next order.
                Assert.Equal("Vendedor:", terminal.Pergunta.Prompt);
                // A total of 30 is one unit at PRECOVEND 30.
                Assert.Equal(30m, db.SQL("SELECT VLRTOTAL FROM CMTCOMANDAVDA WHERE CODCOMANDA = 12 AND CODBARRA = '789001' AND STATUS = 1").ToDecimal());
                // Recording the order moves the comanda from STATUS 0 to 1.
                Assert.Equal(1, db.SQL("SELECT STATUS FROM CMTCOMANDAS WHERE CODCOMANDA = 12").ToInt());

                // Printing runs on its own timer, so it only picks up the order already recorded.
                TouchTests.Chamar(servidor, "tmrImpressao_Tick", null, EventArgs.Empty);
                Assert.Contains("PIZZA CALABRESA", TouchTests.Impresso(porta, "PIZZA CALABRESA"));
            }
            finally
            {
                // Terminal clients are disconnected even when an assertion fails.
                foreach (CMT_OBJ t in TouchTests.Campo<System.Collections.Generic.List<CMT_OBJ>>(servidor, "Terminais"))
                    t.Clt.Desconectar();
            }
        }
    }
}
