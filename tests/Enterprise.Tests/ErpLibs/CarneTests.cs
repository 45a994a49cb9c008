/*
 * Prints an order's installment booklet through a receipt printer whose lines are queued in
 * DLL_NF.ListDual, then joins that queue into one text and checks it. The test seeds a company,
 * customer, salesperson, order, item and two receivables. It then switches the working folder to a
 * temp folder holding an empty KCMSW32.dll and runs Gerar. In finally, whatever the outcome, it
 * restores the working folder and clears the shared queue.
 */
using System;
using System.IO;
using System.Linq;
using Draberix.Database;
using Xunit;
using ZENNETOR;

namespace Enterprise.Tests.ErpLibs
{
    [Collection("ErpLibs.Db")]
    public class CarneTests
    {
        // The receipt printer (018's dual driver) with its lines kept in the DLL_NF queue instead of sent at once.
        class DualEmFila : IT_PRTNF.IT_PRTNF
        {
            public DualEmFila() { ImprimeLinhasAssincrono = false; }
        }

        static void Exec(DatabaseConnection db, string sql)
        {
            // Puts the connection's last error and the statement into the failure message, so a
            // rejected seed row shows why it failed.
            Assert.True(db.ToModify(sql), db.LastError + "\n" + sql);
        }

        // 001: the installment booklet of an order (store, order, customer, salespeople, one block per receivable in
        // due-date order, a settled cash one marked received) goes to the receipt printer.
        [Fact]
        public void CarneImprimeParcelasDoPedido()
        {
            var db = ErpLibsTests.NewDb();
            Exec(db, "UPDATE EMPRESA SET RAZAOSOCIAL = 'LOJA 1 LTDA', ENDERECO = 'RUA A, 1', BAIRRO = 'CENTRO', CIDADE = 'CAMPINAS', ESTADO = 'SP', FONE = '1933330000'");
            Exec(db, "INSERT INTO CDCLIENTES (CODCLI, RAZAOSOCIAL, ENDERECO, TIPOJURFIS, INATIVO) VALUES (10, 'JOAO', 'RUA B, 2', 'F', 'N')");
            Exec(db, "INSERT INTO CDCOLABORADORES (IDCDCOLABORADORES, NOME) VALUES (3, 'MARIA')");
            Exec(db, "INSERT INTO CDVENDEDORES (CODVENDEDOR, IDCDCOLABORADORES) VALUES (5, 3)");
            Exec(db, "INSERT INTO PEDIDO (CODPEDIDO, CODCLI, DTEMISSAO) VALUES (7, 10, '2026-03-01')");
            Exec(db, "INSERT INTO PEDIDOITEM (CODPEDIDOITEM, CODPEDIDO, CODBARRA, QTDE, TOTALITEM, CODVENDEDOR) VALUES (1, 7, '111', 1, 100, 5)");
            // The receivables go in with installment 2 first, so printing 1/2 before 2/2 can only
            // come from the code's own ordering, not from insertion order. Installment 1, with
            // status BT, is the one expected to print as received.
            Exec(db, "INSERT INTO LANC_FIN (IDLANCFIN, IDREF, IDLANCTELAS, TIPOTRANS, NRSEQPARC, DTVENC, VLRTITULO, STATUS, CODFORMA, CODCLI) VALUES (1, 7, 'P', 'C', 2, '2026-05-01', 50, 'AB', 2, 10)");
            Exec(db, "INSERT INTO LANC_FIN (IDLANCFIN, IDREF, IDLANCTELAS, TIPOTRANS, NRSEQPARC, DTVENC, VLRTITULO, STATUS, CODFORMA, CODCLI) VALUES (2, 7, 'P', 'C', 1, '2026-04-01', 50, 'BT', 1, 10)");

            string pasta = Path.Combine(Path.GetTempPath(), "carne_erplibs");
            Directory.CreateDirectory(pasta);
            // Gerar prints only where the printer's KCMSW32.dll stands in the working folder.
            File.WriteAllBytes(Path.Combine(pasta, "KCMSW32.dll"), new byte[0]);
            string antes = Directory.GetCurrentDirectory();
            // ListDual is shared static state, so it is emptied before printing; otherwise lines
            // left by another test would be read as this booklet's.
            DLL_NF.ListDual.Clear();
            try
            {
                Directory.SetCurrentDirectory(pasta);
                var imp = new IT_OBJNF.IT_OBJNF { IT_NF = new DualEmFila() };
                new Carne.clsCarne(db, imp, 3, 1, 0.033m).Gerar(7);
                var linhas = DLL_NF.ListDual.Select(i => i.Texto).ToList();
                string texto = string.Join("\n", linhas);
                Assert.Contains("LOJA 1 LTDA", texto);
                Assert.Contains("Pedido........: 7", texto);
                Assert.Contains("Razao Social..: JOAO", texto);
                Assert.Contains("Vendedor......: 5 - MARIA", texto);
                // p1 > 0 shows the store and order header comes before the installments, and p2 >
                // p1 shows installment 1 prints before installment 2.
                int p1 = texto.IndexOf("Parcela.........: 1/2"), p2 = texto.IndexOf("Parcela.........: 2/2");
                Assert.True(p1 > 0 && p2 > p1, texto);
                // The text between the two headers is installment 1's block, so its due date and
                // received mark are checked there. Everything from p2 on must carry no received
                // mark.
                Assert.Contains("Vencimento......: 01/04/2026", texto.Substring(p1, p2 - p1));
                Assert.Contains("Recebido dia 01/04/2026", texto.Substring(p1, p2 - p1));
                Assert.DoesNotContain("Recebido", texto.Substring(p2));
            }
            finally
            {
                // The working folder is put back before the temp folder is deleted, so the delete
                // never targets the process's current directory.
                Directory.SetCurrentDirectory(antes);
                DLL_NF.ListDual.Clear();
                Directory.Delete(pasta, true);
            }
        }
    }
}
