using System;
using System.IO;
using System.Windows.Forms;
using Draberix.Database;
using Draberix.Solus;
using Draberix.Solus.Cmt;
using Touch;
using Xunit;

namespace Enterprise.Tests.Touch
{
    /// <summary>
    /// Remote printing: 190 Touch writes its packets (IMP/FHM) to PARAM_GERAL.PATH_IMP_REMOTA; the 005 CMT server
    /// picks them up there and prints them on the port of the product's printer (CDIMP_REMOTA), or on the KDS.
    /// The CMT form is not connected here: its print timer's tick is called as the timer would.
    /// </summary>
    [Collection("ErpLibs.Db")]
    public class RemotaTests
    {
        readonly DatabaseConnection db;
        readonly string cozinha = Path.Combine(Path.GetTempPath(), "remota_" + Guid.NewGuid().ToString("N") + ".prn");
        readonly string pasta = Path.Combine(Path.GetTempPath(), "remota_" + Guid.NewGuid().ToString("N"));
        readonly Draberix.Solus.Cmt.frmPrincipal cmt;

        public RemotaTests()
        {
            string nome = TouchTests.NovaBase("database/dbsolus.sql", "190_Touch/touch.sql", "005_DraberixSolusCmt/cmt.sql");
            db = new DatabaseConnection("SQLSERVER", nome, "127.0.0.1", "sa", "sa");
            Directory.CreateDirectory(pasta);
            foreach (string sql in new[]
            {
                "INSERT INTO PARAM_GERAL (TIPO_IMP_REMOTA, PATH_IMP_REMOTA, DIGITS_QTDE, DIGITS_VENDA) VALUES ('S', '" + pasta + "', 3, 2)",
                "INSERT INTO PARAM_TOUCH (IT_NF, PORTA_IMPRESSAO, REMOVE_VDA) VALUES ('IT_PRTNF', '', 'N')",
                "INSERT INTO CDIMP_REMOTA (CODIMP_REMOTA, DESCRICAO, PORTA, INTERPRETADOR, INATIVO) VALUES (1, 'COZINHA', '" + cozinha + "', '', 'N')",
                "INSERT INTO CDIMP_REMOTA (CODIMP_REMOTA, DESCRICAO, PORTA, INTERPRETADOR, INATIVO) VALUES (2, 'KDS BAR', 'KDS', 'KDS', 'N')",
                "INSERT INTO CDUNIDADES (UNIDADE, PERMFRACIONAR) VALUES ('UN', 'N')",
                "INSERT INTO CDTRIBUTACAO (CODTRIB, SITTRIB, DESCRICAO, ORIGEM) VALUES (1, '00', 'TRIBUTADO', '0')",
                "INSERT INTO CDALIQUOTA (CODALIQ, DESCRECF, PERCENTUAL) VALUES (1, 'T18', 18)",
                "INSERT INTO CDNCM (IDNCM, CODNCM) VALUES (1, '21069090')",
                "INSERT INTO CDPRODUTOS (CODPROD, CODBARRA, DESCRICAO, DESCRNF, UNIDADE, PRECOVEND, INATIVO, COMPOSICAO, EMBALAGEM, PESAVEL, CODTRIB, CODALIQ, IDNCM, CODIMP_REMOTA) VALUES (10, '789001', 'PIZZA CALABRESA', 'PIZZA CALABRESA', 'UN', 30, 'N', 'N', 'N', 'N', 1, 1, 1, 1)",
                "INSERT INTO CDPRODUTOS (CODPROD, CODBARRA, DESCRICAO, DESCRNF, UNIDADE, PRECOVEND, INATIVO, COMPOSICAO, EMBALAGEM, PESAVEL, CODTRIB, CODALIQ, IDNCM, CODIMP_REMOTA) VALUES (11, '789002', 'SUCO LARANJA', 'SUCO LARANJA', 'UN', 8, 'N', 'N', 'N', 'N', 1, 1, 1, 2)",
                "INSERT INTO CDCOLABORADORES (IDCDCOLABORADORES, NOME) VALUES (1, 'JOAO')",
                "INSERT INTO CDVENDEDORES (CODVENDEDOR, IDCDCOLABORADORES, INATIVO) VALUES (7, 1, 'N')",
                "INSERT INTO CMTCOMANDAS (CODCOMANDA, HABILITADO, STATUS) VALUES (5, 'S', 1)",
            })
                Assert.True(db.ToModify(sql), db.LastError + "\n" + sql);
            string[] args = { "SQLSERVER", nome, "127.0.0.1", "sa", "sa" };
            global::Touch.Global.dB = new _dB(args);
            Gbl.Dados = new _Dados(args);
            cmt = new Draberix.Solus.Cmt.frmPrincipal(false) { DirArquivos = pasta };
        }

        /// <summary>A Touch order of a pizza (kitchen printer) and a juice (KDS printer) on table 5, sent to the remote print folder.</summary>
        void PedidoTouch()
        {
            var tela = new frmPesquisaItem();
            TouchTests.Campo<Label>(tela, "lblMesa").Text = "5";
            TouchTests.Campo<Label>(tela, "lblGarcom").Text = "7";
            foreach (string codBarra in new[] { "789001", "789002" })
            {
                Prod p = new Prod();
                Assert.True(new FindProd(db, new dbUtils(db)).BuscaProduto(ref p, codBarra));
                TouchTests.Chamar(tela, "AdicionaPedItem", p, 1m, false);
            }
            Assert.True((bool)TouchTests.Chamar(tela, "FecharPedido"));
            Assert.Single(Directory.GetFiles(pasta, "IMP_*_PRILANO.xml"));
            TouchTests.Chamar(cmt, "tmrImpressao_Tick", null, EventArgs.Empty);
            Assert.Empty(Directory.GetFiles(pasta, "*.xml"));
        }

        // Job: a Touch order goes as a packet to the print server (CMT), which prints the kitchen's item on its printer.
        [Fact]
        public void TouchOrderIsPrintedByTheServerInTheKitchen()
        {
            PedidoTouch();
            string impresso = TouchTests.Impresso(cozinha, "PIZZA CALABRESA");
            Assert.Contains("PIZZA CALABRESA", impresso);
            Assert.DoesNotContain("SUCO LARANJA", impresso);
        }

        // Job: the item whose printer is the KDS goes to the kitchen display tables, on that printer's monitor.
        [Fact]
        public void TouchOrderItemOfTheKdsPrinterGoesToTheKds()
        {
            PedidoTouch();
            Assert.Equal("SUCO LARANJA", db.SQL("SELECT I.DESCRICAO FROM KDS_ITEM I INNER JOIN KDS_ITEM_MONITOR M ON M.ID_KDS_ITEM = I.ID_KDS_ITEM WHERE M.COD_MONITOR = 2 AND I.STATUS = 'AB'").ToString());
            Assert.Equal(5, db.SQL("SELECT CODIGO FROM KDS_CAPA").ToInt());
        }

        // Job: the table list asked on Touch is printed by the server on the chosen printer, and the table goes to billing.
        [Fact]
        public void TableListIsPrintedByTheServerAndTheTableGoesToBilling()
        {
            Assert.True(db.ToModify("INSERT INTO CMTCOMANDAVDA (ID, CODCOMANDA, CODBARRA, CODVENDEDOR, QTDE, PRECOVENDA, VLRTOTAL, STATUS, DATA, HORA, DTMOVTO) VALUES (1, 5, '789001', 7, 1, 30, 30, 1, '2026-12-13', '12:00:00', '2026-12-13')"), db.LastError);
            // As in TouchTests.TableSummaryAndListPrint: the fast-kitchen layout, on CMTCOMANDAVDA as the ERP has it.
            global::Touch.Global.tipoImpressao = Draberix.Solus.Comanda.enmTipoImpressao.CozinhaRapida;
            Assert.True(db.ToModify("ALTER TABLE CMTCOMANDAVDA DROP COLUMN DESCRNF"), db.LastError);
            using (TouchTests.Responder("5", "2", "7"))
                TouchTests.Chamar(new frmTouch(), "emitirLista");
            Assert.Single(Directory.GetFiles(pasta, "FHM_*_PRILANO.xml"));

            TouchTests.Chamar(cmt, "tmrImpressao_Tick", null, EventArgs.Empty);
            string lista = TouchTests.Impresso(cozinha, "Vlr por Pessoa    : 15.00");
            Assert.Contains("PIZZA CALABRE", lista);
            Assert.Contains("Vlr por Pessoa    : 15.00", lista);
            Assert.Equal(3, db.SQL("SELECT STATUS FROM CMTCOMANDAS WHERE CODCOMANDA = 5").ToInt());
        }

        // Job: an item removed on Touch is cancelled in the kitchen: the server prints the cancellation packet.
        [Fact]
        public void RemovedItemIsCancelledByTheServerInTheKitchen()
        {
            Assert.True(db.ToModify("INSERT INTO CMTCOMANDAVDA (ID, CODCOMANDA, CODBARRA, CODVENDEDOR, QTDE, PRECOVENDA, VLRTOTAL, STATUS, DATA, HORA, DTMOVTO) VALUES (1, 5, '789001', 7, 1, 30, 30, 1, '2026-12-13', '12:00:00', '2026-12-13')"), db.LastError);
            var tela = new frmRemoveItem { Owner = new Form() };
            using (TouchTests.Responder("5"))
                TouchTests.Chamar(tela, "PedeNumMesa", false);
            var itens = TouchTests.Campo<ListView>(tela, "listItensOrigem");
            Assert.NotEqual(IntPtr.Zero, itens.Handle);
            itens.Items[0].Selected = true;
            TouchTests.Chamar(tela, "marcarDesmarcarItem");
            using (TouchTests.Responder())
                TouchTests.Chamar(tela, "RemoveItens");
            Assert.Single(Directory.GetFiles(pasta, "CNC_*_PRILANO.xml"));

            TouchTests.Chamar(cmt, "tmrImpressao_Tick", null, EventArgs.Empty);
            Assert.Empty(Directory.GetFiles(pasta, "*.xml"));
            string impresso = TouchTests.Impresso(cozinha, "CANCELAMENTO", "PIZZA CALABRESA");
            Assert.Contains("***CANCELAMENTO***", impresso);
            Assert.Contains("PIZZA CALABRESA", impresso);
        }
    }
}
