/*
 * Runs the main touchscreen form for table and tab ordering. Its buttons either open other dialogs
 * (ordering, search, map, item transfer, item removal) or work directly on the CMTCOMANDAS rows,
 * one per table with a STATUS, and the CMTCOMANDAVDA order lines through Global.dB. Load goes
 * frmTouch_Load, then OnLoad, which places the buttons, scales the controls, loads the logo and
 * parameters, and fills the labels. Actions that change data first require FNC.SolicitarGarcon to
 * return true. Each action catches its own exceptions and logs them through Global.logEvt with a
 * tag naming the action.
 */
using System;
using Draberix.Controls;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

using Draberix.Class;
using Draberix.Database;
using Draberix.Functions;
using Draberix.Params;

using Draberix.Solus;
using Draberix.Solus.Comanda;
using Draberix.Solus.Comanda.ML;
using Draberix.Solus.MapaMesa;
using Draberix.Srv.Imp;
using Draberix.Log_Events;

using Draberix.Forms;

using System.Data;

namespace Touch
{
    public partial class frmTouch : frmBase
    {
        public int numTouch = 0;

        NumPRILANO num = new NumPRILANO();
        /// <summary>
        /// Created along with the form object, so Global.dB must already hold its Dados and SqlAss
        /// before a frmTouch is constructed. transfereCouvertConsumacao reuses this one instance
        /// for every line it inserts and replaces its Tab record each time.
        /// </summary>
        bsCMTCOMANDAVDA comanda = new bsCMTCOMANDAVDA(Global.dB.Dados, Global.dB.SqlAss);

        public frmTouch()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Matches on the raw virtual key in msg.WParam rather than on keyData, so F1 is caught
        /// even while Shift, Ctrl or Alt is held. Returning true marks the key as handled. Every
        /// other key goes to the base class unchanged.
        /// </summary>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            switch ((Keys)msg.WParam)
            {
                case Keys.F1:
                    Help();
                    return true;
                default:
                    return base.ProcessCmdKey(ref msg, keyData);
            }
        }

        void Help()
        {

        }

        /// <summary>
        /// Exits the application after a yes/no confirmation and a waiter check. Failures are
        /// logged under the tag "sair" instead of being thrown.
        /// </summary>
        void SairPRILANO()
        {
            try
            {
                // With a debugger attached, the question and the waiter check are both skipped and
                // the application exits at once.
                if (!System.Diagnostics.Debugger.IsAttached)
                {
                    frmPergunta frm = new frmPergunta();
                    frm.TopMost = Global.TopMostForm;
                    frm.lblPergunta.Text = "Deseja sair do PRILANO?";
                    frm.ShowDialog();

                    if (frm.SouN == true)
                    {

                        // A yes answer is not enough on its own; if FNC.SolicitarGarcon returns
                        // false, the application keeps running.
                        if (FNC.SolicitarGarcon(this))
                        {
                            System.Windows.Forms.Application.Exit();
                        }
                    }
                }
                else
                {
                    Application.Exit();
                }
            }
            catch (System.Exception Erro)
            {
                Global.logEvt.Save("sair", Erro);
            }
        }

        /// <summary>
        /// Asks for a table number and sets that CMTCOMANDAS row to STATUS 1 (open). This happens
        /// only when the row exists and is neither open nor in billing (STATUS 3).
        /// </summary>
        void gerarMesa()
        {
            try
            {
                frmPerguntaTeclado frm = new frmPerguntaTeclado();
                frmMensagem msg = new frmMensagem();


                frm.lblPergunta.Text = "Criação de " +Global.tituloMesaComanda;
                frm.TopMost = Global.TopMostForm;
                frm.ShowDialog(this);

                // All three lookups run before the empty-code test below. Their results are used
                // only when some code was typed.
                DataSet rsResult1 = Global.dB.Dados.AsDataset("SELECT * FROM CMTCOMANDAS WHERE CODCOMANDA = " + ConvertValue.ToInt(frm.Codigo) + " AND STATUS = 1 ");
                DataSet rsResult2 = Global.dB.Dados.AsDataset("SELECT * FROM CMTCOMANDAS WHERE CODCOMANDA = " + ConvertValue.ToInt(frm.Codigo) + " AND STATUS = 3 ");
                DataSet rsResult3 = Global.dB.Dados.AsDataset("SELECT * FROM CMTCOMANDAS WHERE CODCOMANDA = " + ConvertValue.ToInt(frm.Codigo));

                if (frm.Codigo != "")
                {
                    // The checks run in a fixed order: already open, then in billing, then
                    // missing, and only after that the update. A row in STATUS 3 therefore reports
                    // billing, never "already open".
                    if (rsResult1.Tables[0].Rows.Count != 0)
                    {
                        msg.lblInfo.Text =Global.tituloMesaComanda + " já Aberta";
                        msg.TopMost = Global.TopMostForm;
                        msg.ShowDialog();
                    }
                    else if (rsResult2.Tables[0].Rows.Count != 0)
                    {
                        msg.lblInfo.Text = Global.tituloMesaComanda + " em Cobrança";
                        msg.TopMost = Global.TopMostForm;
                        msg.ShowDialog();
                    }
                    else if (rsResult3.Tables[0].Rows.Count == 0)
                    {
                        msg.lblInfo.Text =Global.tituloMesaComanda + " Inexistente";
                        msg.TopMost = Global.TopMostForm;
                        msg.ShowDialog();
                    }
                    else
                    {

                        // The row exists with a status other than 1 or 3, for example 0 or 2. It
                        // is set to 1 through SqlAss using the same numeric code in its WHERE
                        // clause.
                        Global.dB.SqlAss.Table = "CMTCOMANDAS";
                        Global.dB.SqlAss.AddField("STATUS", ConvertValue.ToInt(1));
                        // A typed "0" skips the update and shows no message.
                        if (frm.Codigo == "" || frm.Codigo == "0") { }
                        else if (Global.dB.SqlAss.Update("WHERE CODCOMANDA = " + ConvertValue.ToInt(frm.Codigo)))
                        {
                            msg.lblInfo.Text = "Abertura de " + Global.tituloMesaComanda + " concluída";
                            msg.TopMost = Global.TopMostForm;
                            msg.ShowDialog();
                        }

                    }
                }



            }
            catch (System.Exception Erro)
            {
                Global.logEvt.Save("gerarMesa", Erro);
            }
        }

        /// <summary>
        /// Loads every table code and status, but it only checks that a DataTable came back, not
        /// that it has rows, before opening the map dialog.
        /// </summary>
        void mostraMapa()
        {
            try
            {
                DataSet rsResult = Global.dB.Dados.AsDataset("SELECT CODCOMANDA,STATUS FROM CMTCOMANDAS");

                if (rsResult.Tables.Count >= 1)
                {
                    frmMapa frm = new frmMapa();
                    frm.TopMost = Global.TopMostForm;
                    frm.ShowDialog();
                }
                else
                {
                    FNC.ExibeNotificacao(this, "Não foi possível encontrar "+Global.tituloMesaComanda+"s!");
                }


            }
            catch (System.Exception Erro)
            {
                Global.logEvt.Save("mostraMapa", Erro);
            }
        }

        /// <summary>
        /// Closes this form or shuts down the computer. Debug sessions skip both prompts.
        /// </summary>
        void Desligar()
        {
            try
            {
                if (!System.Diagnostics.Debugger.IsAttached)
                {

                    // Nothing happens when the waiter check fails. The form stays open and no
                    // question is asked.
                    if (FNC.SolicitarGarcon(this))
                    {

                        frmPergunta frm2 = new frmPergunta();
                        frm2.lblPergunta.Text = "Desligar o computador?";
                        frm2.TopMost = Global.TopMostForm;
                        frm2.ShowDialog(this);


                        if (frm2.SouN == true)
                        {
                            // The flags ask Windows to shut down and power off with Force, so
                            // other open applications are closed without their own save prompts.
                            ShutDown.ExitWin(ShutDown.ExitWindows.ShutDown | ShutDown.ExitWindows.PowerOff | ShutDown.ExitWindows.Force, ShutDown.ShutdownReason.FlagUserDefined);
                        }
                        else
                        {
                            // Answering no to the shutdown question still closes and disposes this
                            // form.
                            Close();
                            Dispose();
                        }
                    }
                }
                else
                {
                    Close();
                    Dispose();
                }

            }
            catch (System.Exception Erro)
            {
                Global.logEvt.Save("desligar", Erro);
            }
        }

        /// <summary>
        /// Moves the open order lines of one table to another. The origin must be open. The
        /// destination must be open, or closed and reopened here. The origin is then marked closed
        /// (STATUS 2).
        /// </summary>
        void transferirMesa()
        {
            try
            {
                string sMsgError = "Falha ao realizar a transferência!";

                if (FNC.SolicitarGarcon(this))
                {

                    // Numeric keypad with the decimal and multiply keys turned off, so only whole
                    // table numbers can be entered.
                    frmPerguntaTeclado frm = new frmPerguntaTeclado();
                    frm.lblPergunta.Text = Global.tituloMesaComanda + " Origem:";
                    frm.HabilitaBotaoDecimal = false;
                    frm.HabilitaBotaoVezes = false;
                    frm.TopMost = Global.TopMostForm;
                    frm.ShowDialog(this);

                    if (frm.Codigo != "")
                    {

                        int nrMesaOrigem = ConvertValue.ToInt(frm.Codigo);

                        // A table that has comandas linked to it cannot be a transfer source. This
                        // notice, and the destination one below, are shown against Owner rather
                        // than this form.
                        if (Global.bsComanda.MesaComComandasVinculadas(nrMesaOrigem))
                        {
                            FNC.ExibeNotificacao(Owner, "Mesa com comandas vinculadas.");
                            return;
                        }

                        DataSet rsMesaOrigem = Global.dB.Dados.AsDataset("SELECT STATUS, HABILITADO FROM CMTCOMANDAS WHERE CODCOMANDA = " + nrMesaOrigem);

                        if (rsMesaOrigem.Tables[0].Rows.Count == 0)
                        {
                            FNC.ExibeNotificacao(this, Global.tituloMesaComanda + " " + nrMesaOrigem + " inexistente!");
                            return;
                        }

                        // HABILITADO false wins over STATUS. For example, a disabled row with
                        // STATUS 1 becomes BLOQUEADA. A STATUS outside 0..3, such as 5, leaves the
                        // value null, and it is reported as nonexistent.
                        bool habilitadaOrigem = ConvertValue.ToBool("HABILITADO", rsMesaOrigem);
                        int statusMesaOrigem = ConvertValue.ToInt("STATUS", rsMesaOrigem);
                        enmStatusComanda? statusMesaOrigemEnum = null;
                        if (!habilitadaOrigem) statusMesaOrigemEnum = enmStatusComanda.BLOQUEADA;
                        else if (statusMesaOrigem == 0) statusMesaOrigemEnum = enmStatusComanda.LIMPEZA;
                        else if (statusMesaOrigem == 1) statusMesaOrigemEnum = enmStatusComanda.ABERTA;
                        else if (statusMesaOrigem == 2) statusMesaOrigemEnum = enmStatusComanda.FECHADA;
                        else if (statusMesaOrigem == 3) statusMesaOrigemEnum = enmStatusComanda.COBRANCA;

                        if (statusMesaOrigemEnum == null)
                        {
                            FNC.ExibeNotificacao(this, Global.tituloMesaComanda + " " + nrMesaOrigem + " inexistente!");
                            return;
                        }
                        // Only ABERTA gets past this switch. Each other mapped state returns after
                        // its own message.
                        switch (statusMesaOrigemEnum)
                        {
                            case enmStatusComanda.LIMPEZA:
                                FNC.ExibeNotificacao(this, Global.tituloMesaComanda + " " + nrMesaOrigem + " em limpeza!");
                                return;
                            case enmStatusComanda.FECHADA:
                                FNC.ExibeNotificacao(this, Global.tituloMesaComanda + " " + nrMesaOrigem + " fechada!");
                                return;
                            case enmStatusComanda.BLOQUEADA:
                                FNC.ExibeNotificacao(this, Global.tituloMesaComanda + " " + nrMesaOrigem + " bloqueada!");
                                return;
                            case enmStatusComanda.COBRANCA:
                                FNC.ExibeNotificacao(this, Global.tituloMesaComanda + " " + nrMesaOrigem + " em cobrança!");
                                return;
                        }

                        frmPerguntaTeclado frm2 = new frmPerguntaTeclado();
                        frm2.lblPergunta.Text = Global.tituloMesaComanda + " Destino:";
                        frm2.HabilitaBotaoDecimal = false;
                        frm2.HabilitaBotaoVezes = false;
                        frm2.TopMost = Global.TopMostForm;

                        frm2.ShowDialog(this);
                        if (frm2.Codigo != "")
                        {

                            int nrMesaDestino = ConvertValue.ToInt(frm2.Codigo);

                            // The destination gets the same linked-comandas test as the origin.
                            if (Global.bsComanda.MesaComComandasVinculadas(nrMesaDestino))
                            {
                                FNC.ExibeNotificacao(Owner, "Mesa de destino com comandas vinculadas.");
                                return;
                            }

                            DataSet rsMesaDestino = Global.dB.Dados.AsDataset("SELECT STATUS, HABILITADO FROM CMTCOMANDAS WHERE CODCOMANDA = " + nrMesaDestino);

                            // The destination's existence is tested before the same-table check.
                            // So typing the origin number again still passes this test and is
                            // rejected just below.
                            if (rsMesaDestino.Tables[0].Rows.Count == 0)
                            {
                                FNC.ExibeNotificacao(this, Global.tituloMesaComanda + " " + nrMesaDestino + " inexistente!");
                                return;
                            }

                            if (nrMesaOrigem == nrMesaDestino)
                            {
                                FNC.ExibeNotificacao(this, "Destino e origem devem ser diferentes!");
                                return;
                            }

                            bool habilitadaDestino = ConvertValue.ToBool("HABILITADO", rsMesaDestino);
                            int statusMesaDestino = ConvertValue.ToInt("STATUS", rsMesaDestino);
                            enmStatusComanda? statusMesaDestinoEnum = null;
                            // Same mapping as for the origin: disabled means BLOQUEADA, and
                            // statuses 0 to 3 map in order.
                            if (!habilitadaDestino) statusMesaDestinoEnum = enmStatusComanda.BLOQUEADA;
                            else if (statusMesaDestino == 0) statusMesaDestinoEnum = enmStatusComanda.LIMPEZA;
                            else if (statusMesaDestino == 1) statusMesaDestinoEnum = enmStatusComanda.ABERTA;
                            else if (statusMesaDestino == 2) statusMesaDestinoEnum = enmStatusComanda.FECHADA;
                            else if (statusMesaDestino == 3) statusMesaDestinoEnum = enmStatusComanda.COBRANCA;

                            if (statusMesaDestinoEnum == null)
                            {
                                FNC.ExibeNotificacao(this, Global.tituloMesaComanda + " " + nrMesaDestino + " inexistente!");
                                return;
                            }
                            // Unlike the origin, a FECHADA destination is allowed through. It is
                            // handled by the reopen prompt in the next switch.
                            switch (statusMesaDestinoEnum)
                            {
                                case enmStatusComanda.LIMPEZA:
                                    FNC.ExibeNotificacao(this, Global.tituloMesaComanda + " " + nrMesaDestino + " em limpeza!");
                                    return;
                                case enmStatusComanda.BLOQUEADA:
                                    FNC.ExibeNotificacao(this, Global.tituloMesaComanda + " " + nrMesaDestino + " bloqueada!");
                                    return;
                                case enmStatusComanda.COBRANCA:
                                    FNC.ExibeNotificacao(this, Global.tituloMesaComanda + " " + nrMesaDestino + " em cobrança!");
                                    return;

                            }

                            switch (statusMesaDestinoEnum)
                            {

                                case enmStatusComanda.ABERTA:
                                    // Runs before the STATUS 1 lines move to the destination, so
                                    // the sum it reads from the origin covers the lines that move.
                                    transfereCouvertConsumacao(nrMesaOrigem, nrMesaDestino);
                                    // Only lines with STATUS 1 change CODCOMANDA. Lines the origin
                                    // holds in any other status stay where they are.
                                    if (Global.dB.Dados.ToModify("UPDATE CMTCOMANDAVDA SET CODCOMANDA = " + nrMesaDestino + " WHERE STATUS IN (1) AND CODCOMANDA = " + nrMesaOrigem))
                                    {
                                        // Runs only after the line move returned true. The two
                                        // updates are separate statements, and marking the origin
                                        // as 2 closes it.
                                        if (Global.dB.Dados.ToModify("UPDATE CMTCOMANDAS SET STATUS = '2' WHERE CODCOMANDA = '" + nrMesaOrigem + "'"))
                                        {
                                            FNC.ExibeNotificacao(this, "Transferência realizada com sucesso!");
                                        }
                                        else
                                        {
                                            FNC.ExibeNotificacao(this, sMsgError);
                                            Global.logEvt.Save(sMsgError);
                                        }
                                    }
                                    else
                                    {
                                        FNC.ExibeNotificacao(this, sMsgError);
                                        Global.logEvt.Save(sMsgError);
                                    }
                                    break;

                                // A closed destination is reopened only if the operator agrees.
                                // Answering no ends the transfer before any data changes.
                                case enmStatusComanda.FECHADA:
                                    frmPergunta frm3 = new frmPergunta();
                                    frm3.lblPergunta.Text = Global.tituloMesaComanda + " fechada. Abrí-la?";
                                    frm3.TopMost = Global.TopMostForm;
                                    frm3.ShowDialog(this);

                                    if (frm3.SouN == true)
                                    {
                                        try
                                        {
                                            // The destination goes back to STATUS 1 first, and the
                                            // couvert/consumption lines and the open lines are
                                            // moved only after that succeeds. frm2.Codigo and
                                            // frm.Codigo convert to the same numbers as
                                            // nrMesaDestino and nrMesaOrigem.
                                            if (Global.dB.Dados.ToModify("UPDATE CMTCOMANDAS SET STATUS = 1 WHERE CODCOMANDA = " + ConvertValue.ToInt(frm2.Codigo)))
                                            {
                                                transfereCouvertConsumacao(nrMesaOrigem, nrMesaDestino);
                                                if (Global.dB.Dados.ToModify("UPDATE CMTCOMANDAVDA SET CODCOMANDA = " + ConvertValue.ToInt(frm2.Codigo) + " WHERE STATUS IN (1) AND CODCOMANDA = " + ConvertValue.ToInt(frm.Codigo)))
                                                {
                                                    // After the lines have moved, the origin is closed.
                                                    // A success message appears only when this last
                                                    // update returns true.
                                                    if (Global.dB.Dados.ToModify("UPDATE CMTCOMANDAS SET STATUS = 2 WHERE CODCOMANDA = " + ConvertValue.ToInt(frm.Codigo)))
                                                    {
                                                        FNC.ExibeNotificacao(this, "Transferência realizada com sucesso!");
                                                    }
                                                }
                                                else
                                                {
                                                    FNC.ExibeNotificacao(this, sMsgError);
                                                    Global.logEvt.Save(sMsgError);
                                                }
                                            }
                                            else
                                            {
                                                FNC.ExibeNotificacao(this, sMsgError);
                                                Global.logEvt.Save(sMsgError);

                                            }
                                        }
                                        catch (System.Exception Erro)
                                        {
                                            // Failures in this branch are logged through a new
                                            // LogEvents instance, not under the "transferirMesa"
                                            // tag used by the outer catch.
                                            LogEvents ev = new LogEvents();
                                            ev.Save(Erro);
                                        }
                                    }
                                    else
                                    {
                                        FNC.ExibeNotificacao(this, "A transferência cancelada pelo usuário!");
                                        return;
                                    }
                                    break;
                            }
                        }
                    }
                }
            }
            catch (System.Exception Erro)
            {
                Global.logEvt.Save("transferirMesa", Erro);
            }
        }

        /// <summary>
        /// After the waiter check, opens the item-transfer dialog. The dialog's result is not acted
        /// on: OK and any other result both just end the method.
        /// </summary>
        void transferirItens()
        {
            try
            {


                if (FNC.SolicitarGarcon(this))
                {
                    frmTranferirItens frm = new frmTranferirItens();
                    frm.TopMost = Global.TopMostForm;

                    if (frm.ShowDialog(this) == DialogResult.OK)
                    {

                    }
                    else
                    {
                        return;
                    }
                }
            }
            catch (System.Exception Erro)
            {
                Global.logEvt.Save("transferirItens", Erro);
            }
        }

        void removeItens()
        {
            try
            {


                // The dialog is created before the waiter check but shown only when the check
                // passes.
                frmRemoveItem frm = new frmRemoveItem();

                if (FNC.SolicitarGarcon(this))
                {
                    frm.TopMost = Global.TopMostForm;
                    frm.ShowDialog(this);
                }
            }
            catch (System.Exception Erro)
            {
                Global.logEvt.Save("removeItens", Erro);
            }
        }

        /// <summary>
        /// Prints a table's bill list and, on the local print path, moves the table into billing.
        /// It gathers the table's consumption and couvert values, a people count and the waiter
        /// before printing.
        /// </summary>
        void emitirLista()
        {
            try
            {
                decimal vlrConsumacao = 0;
                decimal vlrCouvert = 0;
                bool pagCouvert = true;
                int nrPessoas = 0;
                string strQuery;
                PctFechamento fechamentoFiscal = new PctFechamento();
                frmEmissaoLista frmEmissao = new frmEmissaoLista(false);

                frmEmissao.btnDecimal.Enabled = false;
                frmEmissao.btnVezes.Enabled = false;

                frmEmissao.lblPergunta.Text = "Número da " + Global.tituloMesaComanda;
                frmEmissao.TopMost = Global.TopMostForm;
                frmEmissao.ShowDialog(this);

                // An empty code and a literal "0" are both ignored with no message.
                if (frmEmissao.Codigo != "" && frmEmissao.Codigo != "0")
                {
                    int mesa = ConvertValue.ToInt(frmEmissao.Codigo);

                    if (Global.bsComanda.MesaComComandasVinculadas(mesa))
                    {
                        FNC.ExibeNotificacao(this, "Mesa com comandas vinculadas.");
                        return;
                    }

                    // Only open (1) or billing (3) tables are found. Closed, cleaning and absent
                    // tables all get the same "closed or nonexistent" notice.
                    DataSet rsMesa = Global.dB.Dados.AsDataset("SELECT * FROM CMTCOMANDAS WHERE CODCOMANDA = " + mesa + " AND (STATUS = 1 OR STATUS = 3)");

                    if (rsMesa.Tables[0].Rows.Count == 0)
                    {
                        FNC.ExibeNotificacao(this, Global.tituloMesaComanda + " Fechada ou Inexistente!");
                    }
                    else if (ConvertValue.ToInt("STATUS", rsMesa) == 3)
                    {
                        FNC.ExibeNotificacao(this, Global.tituloMesaComanda + " já em cobrança!");
                    }
                    else
                    {

                        // These come from the CMTCOMANDAS row itself. They let a table with no
                        // order lines still print when it carries a consumption or paid couvert
                        // amount.
                        vlrConsumacao = ConvertValue.ToDecimal("vlrconsumacao", rsMesa);
                        vlrCouvert = ConvertValue.ToDecimal("vlrcouvert", rsMesa);
                        pagCouvert = ConvertValue.ToBool("paga_couvert", rsMesa);

                        strQuery = " SELECT * FROM CMTCOMANDAS CMT " +
                            " INNER JOIN CMTCOMANDAVDA VDA ON " +
                            " CMT.CODCOMANDA = VDA.CODCOMANDA " +
                            " WHERE CMT.CODCOMANDA = " + mesa + " AND VDA.STATUS = 1 ";

                        DataSet rsConsulta = Global.dB.Dados.AsDataset(strQuery);


                        // Only prefills the people prompt. For example, open lines with NRPESSOAS
                        // 2 and NULL give 2, and all NULL gives 1, because ISNULL replaces each
                        // NULL with 1.
                        strQuery = " SELECT MAX(isnull(NRPESSOAS,1)) as NRPESSOAS FROM CMTCOMANDAS CMT " +
                                   " INNER JOIN CMTCOMANDAVDA VDA ON" +
                                   " CMT.CODCOMANDA = VDA.CODCOMANDA " +
                                   " WHERE CMT.CODCOMANDA = " + mesa + " AND VDA.STATUS = 1 ";

                        DataSet rsConsulta2 = Global.dB.Dados.AsDataset(strQuery);

                        // && binds tighter than ||. The list goes ahead when open lines exist, or
                        // consumption is above 0, or couvert is above 0 and paga_couvert is true.
                        // Example: no lines, consumption 0, couvert 10 with paga_couvert false
                        // shows "no items".
                        if (rsConsulta.Tables.Count > 0 && rsConsulta.Tables[0].Rows.Count > 0 || vlrConsumacao > 0 || (vlrCouvert > 0 && pagCouvert))
                        {
                            if (mesa != 0)
                            {
                                frmPerguntaTeclado frm3;
                                // The prompt repeats until the typed number converts to 1 or more,
                                // so 0 or an empty entry asks again. Each round uses a fresh
                                // keypad prefilled with the stored maximum.
                                do
                                {
                                    frm3 = new frmPerguntaTeclado();
                                    frm3.HabilitaBotaoDecimal = false;
                                    frm3.HabilitaBotaoVezes = false;
                                    frm3.lblPergunta.Text = "Número de Pessoas";
                                    frm3.TopMost = Global.TopMostForm;
                                    frm3._lblTeclado.Text = ConvertValue.ToString("NRPESSOAS", rsConsulta2);
                                    frm3.ShowDialog(this);
                                    nrPessoas = ConvertValue.ToInt(frm3.Codigo);
                                } while (ConvertValue.ToInt(frm3.Codigo) < 1);

                                // The waiter is identified after the people count, and their name
                                // goes on the printed list.
                                CDVENDEDORES codVend = FNC.SolicitarGarconInfo(this);
                                string nmVend = FNC.GetNomeVendedor(codVend.CODVENDEDOR);

                                frmPergunta frm2 = new frmPergunta();
                                frm2.lblPergunta.Text = "Imprimir lista da " + Global.tituloMesaComanda + " " + mesa + "?";
                                frm2.TopMost = Global.TopMostForm;
                                frm2.ShowDialog(this);

                                if (frm2.SouN == true)
                                {
                                    fechamentoFiscal.NrMesa = mesa;
                                    fechamentoFiscal.NrPessoas = nrPessoas;
                                    fechamentoFiscal.TipoImpressao = Global.tipoImpressao;
                                    fechamentoFiscal.NmVendedor = nmVend;

                                    fechamentoFiscal.Origem = new PctOrigem();
                                    fechamentoFiscal.Origem.Codigo = fechamentoFiscal.NrMesa;
                                    fechamentoFiscal.Origem.Descricao = Global.dB.par.Identificacao.descrModulo;
                                    fechamentoFiscal.Origem.IdCdOrigem = Global.dB.par.Identificacao.idOrigem;
                                    // A configured identifier of -1 falls back to
                                    // Global.identificadorPV. An empty pontovenda falls back to
                                    // the text "Touch".
                                    fechamentoFiscal.Origem.IdentificadorPV =
                                        Global.dB.par.Identificacao.identificadorPV == -1 ? Global.identificadorPV : Global.dB.par.Identificacao.identificadorPV;
                                    fechamentoFiscal.Origem.PontoVenda = string.IsNullOrEmpty(Global.dB.par.Identificacao.pontovenda) ? "Touch" : Global.dB.par.Identificacao.pontovenda;
                                    
                                    Impressao impressao = new Impressao();

                                    // With a remote printer type configured, the operator picks a
                                    // printer, and fechamentoRemoto runs only when that dialog
                                    // returns OK. This method changes no statuses on the remote
                                    // path.
                                    if (Global.dB.par.Geral.TipoImpRemota != Draberix.Solus.Param.enmTipoImpRemota.NENHUMA)
                                    {
                                        frmImpressaoRemota form = new frmImpressaoRemota();
                                        form.TopMost = Global.TopMostForm;
                                        form.ShowDialog(this);
                                        if (form.DialogResult == DialogResult.OK)
                                        {
                                            impressao.fechamentoRemoto(fechamentoFiscal, form.PortaImpressoraSelecionada, form.InterpretadorImpressoraSelecionado);
                                        }
                                    }
                                    else
                                    {
                                        // On the local path, printing comes first. Then the open
                                        // lines go to STATUS 3 with the people count, and finally
                                        // the table row goes to 3, which later actions treat as in
                                        // billing.
                                        impressao.fechamentoLocal(fechamentoFiscal);
                                        bool resultUpdate = Global.dB.Dados.ToModify("UPDATE CMTCOMANDAVDA SET STATUS = 3, NRPESSOAS = " + nrPessoas + " WHERE STATUS = 1 AND CODCOMANDA = " + mesa);
                                        DataSet rsV = Global.dB.Dados.AsDataset(" SELECT V.CODCOMANDA, V.CODBARRA, V.CODVENDEDOR, V.QTDE, P.DESCRICAO " + " FROM CMTCOMANDAVDA V " + " INNER JOIN CDPRODUTOS P ON (V.CODBARRA = P.CODBARRA) " + " WHERE STATUS = 3 AND CODCOMANDA = " + mesa);
                                        bool result = Global.dB.Dados.ToModify("UPDATE CMTCOMANDAS SET STATUS = 3 WHERE CODCOMANDA = " + mesa);
                                    }
                                }
                            }
                        }
                        else
                        {
                            FNC.ExibeNotificacao(this, Global.tituloMesaComanda + " não possui itens!");

                        }
                    }
                }
            }
            catch (System.Exception Erro)
            {
                Global.logEvt.Save("emitirLista", Erro);
            }
        }

        /// <summary>
        /// Loads the net-value calculation parameter through FNC. An error is logged, and the form
        /// load continues.
        /// </summary>
        void CarregaDados()
        {
            try
            {
                FNC.CarregaParametroTxCalcVlrLiquido();
            }
            catch (System.Exception Erro)
            {
                Global.logEvt.Save("CarregaDados", Erro);
            }
        }
        /// <summary>
        /// Shows the summary of an open table. A table in billing or not found gets a notice
        /// instead.
        /// </summary>
        void consultaMesa()
        {
            try
            {
                frmPerguntaTeclado frm = new frmPerguntaTeclado();
                frm.HabilitaBotaoDecimal = false;
                frm.HabilitaBotaoVezes = false;

                frm.lblPergunta.Text = "Consulta de " +Global.tituloMesaComanda + " :";
                frm.TopMost = Global.TopMostForm;
                frm.ShowDialog(this);

                if (frm.Codigo != "")
                {
                    DataSet rsMesa = Global.dB.Dados.AsDataset("SELECT * FROM CMTCOMANDAS WHERE CODCOMANDA = " + ConvertValue.ToInt(frm.Codigo) + " AND (STATUS = 1 OR STATUS = 3)");

                    if (rsMesa.Tables[0].Rows.Count == 0)
                    {
                        FNC.ExibeNotificacao(this, Global.tituloMesaComanda + " Fechada ou Inexistente!");
                    }
                    else if (ConvertValue.ToInt("STATUS", rsMesa) == 3)
                    {
                        FNC.ExibeNotificacao(this, Global.tituloMesaComanda + " em cobrança!");
                    }

                    else
                    {
                        frmResumoMesa frm2 = new frmResumoMesa();
                        // The label receives the typed text as entered, not the number it converts
                        // to.
                        frm2.lblNumMesa.Text = frm.Codigo;
                        frm2.TopMost = Global.TopMostForm;
                        frm2.ShowDialog(this);
                    }
                }
            }
            catch (System.Exception Erro)
            {
                Global.logEvt.Save("consultaMesa", Erro);
            }
        }


        /// <summary>
        /// Sets up the form on load. The order matters: buttons are positioned, then controls are
        /// scaled, then the logo, the parameters and the label texts are loaded.
        /// </summary>
        void OnLoad()
        {
            try
            {
                TopMost = Global.TopMostForm;
                WindowState = FormWindowState.Maximized;
                // Runs before scaling, so any buttons moved into the right panel are scaled at
                // their new position.
                posicionaBotoes();

                // Scaling runs only when the maximized form is wider than 800 and taller than 600,
                // the designed client size. At exactly 800 by 600 the layout stays as designed.
                if (this.Size.Width > 800 && this.Size.Height > 600)
                {
                    Redimenciona r = new Redimenciona(this);

                    // The loop only reaches direct children of the form. The labels inside panel1
                    // and the buttons inside the two side panels are therefore passed in one by
                    // one below.
                    foreach (Control c in this.Controls)
                    {
                        r.Controle(c);
                    }
                    r.Controle(lblVersao);

                    r.Controle(btnAdicionarItens);
                    r.Controle(btnRemoveItens);
                    r.Controle(btnTransfItens);
                    r.Controle(btnTransf);
                    r.Controle(btnMapaMesas);
                    r.Controle(btnPesquisa);
                    r.Controle(btnLista);

                    r.Controle(lblIdentPV);
                }

                // The logo is loaded after scaling, so it fills ptbPrincipalPRILANO at its final size.
                CarregaImagemPrincipal();

                CarregaDados();

                AssemblyInfo ass = new AssemblyInfo();
                // The version shown comes from the running assembly, replacing the label's
                // design-time text.
                lblVersao.Text = "Versão " + ass.Version.ToString();
                lblIdentPV.Text = "Touch " + Global.identificadorPV.ToString();

                // The map button's caption is built from the configured table title plus "s".
                btnMapaMesas.Text = "Mapa de " + Global.tituloMesaComanda + "s";

            }
            catch (System.Exception Erro)
            {
                Global.logEvt.Save("OnLoad", Erro);
            }
        }

        /// <summary>
        /// Replaces the designer logo with an Imagem_logo file from the Imagens folder beside the
        /// executable. Extensions are tried in array order and each match overwrites the last, so
        /// the latest in the list wins: with both .jpg and .png present, the .png is shown. If none
        /// exist, the designer image stays.
        /// </summary>
        private void CarregaImagemPrincipal()
        {
            try
            {
                string[] arrayExtensions = { ".bmp", ".jpg", ".jpeg", ".gif", ".png", ".jpe" };

                string pathExecutavel = Application.StartupPath + "\\Imagens\\Imagem_logo";

                for (int i = 0; i < arrayExtensions.Length; i++)
                {
                    if (File.Exists(pathExecutavel + arrayExtensions.GetValue(i)))
                    {
                        this.ptbPrincipalPRILANO.Image = Image.FromFile(pathExecutavel + arrayExtensions.GetValue(i));
                    }
                }
            }
            catch (System.Exception Erro)
            {
                Global.logEvt.Save("CarregaImagemPrincipal", Erro);
            }
        }

        /// <summary>
        /// When Global.HabilitaBotoes is false, the search and map buttons move into the right
        /// panel at the spots of the remove and transfer-items buttons. In every case the three
        /// management buttons are shown and enabled exactly when the flag is true.
        /// </summary>
        void posicionaBotoes()
        {
            if (Global.HabilitaBotoes == false)
            {
                btnPesquisa.Parent = pnlRight;
                btnPesquisa.Location = new Point(btnRemoveItens.Location.X, btnRemoveItens.Location.Y);
                btnMapaMesas.Parent = pnlRight;
                btnMapaMesas.Location = new Point(btnTransfItens.Location.X, btnTransfItens.Location.Y);
            }
            btnRemoveItens.Visible = btnRemoveItens.Enabled = Global.HabilitaBotoes;
            btnTransf.Visible = btnTransf.Enabled = Global.HabilitaBotoes;
            btnTransfItens.Visible = btnTransfItens.Enabled = Global.HabilitaBotoes;
        }

        /// <summary>
        /// Adds consumption and couvert lines to the destination table, worked out from what the
        /// origin table has spent.
        /// </summary>
        void transfereCouvertConsumacao(int codComandaOrigem, int codComandaDestino)
        {
            //Transfere Consumação/Couvert artístico para sua nova mesa esteja esta aberta ou fechada.
            string codBarraConsumacao = null;

            if (Global.paramCouvertConsumacao.produtoConsumacao != null)
            {
                // codBarraConsumacao starts as null, so the first barcode is added without a
                // leading comma. With both products configured as X and Y, the result is 'X','Y'.
                codBarraConsumacao += !string.IsNullOrEmpty(codBarraConsumacao) ? ",'" + Global.paramCouvertConsumacao.produtoConsumacao.CodBarra + "'" : "'" + Global.paramCouvertConsumacao.produtoConsumacao.CodBarra + "'";
            }

            if (Global.paramCouvertConsumacao.produtoCouvert != null)
            {
                codBarraConsumacao += !string.IsNullOrEmpty(codBarraConsumacao) ? ",'" + Global.paramCouvertConsumacao.produtoCouvert.CodBarra + "'" : "'" + Global.paramCouvertConsumacao.produtoCouvert.CodBarra + "'";
            }

            // Leaves the consumption and couvert products out of the sum, so lines already charged
            // for them are not counted as spending. With both products configured this gives AND
            // CODBARRA NOT IN ('X','Y'). With neither, no filter is added.
            string whereIn = !string.IsNullOrEmpty(codBarraConsumacao) ? " AND CODBARRA NOT IN (" + codBarraConsumacao + ")" : null;
            // Sums VLRTOTAL over the origin's open (1) and billing (3) lines. ISNULL returns 0
            // when no line matches.
            decimal vlrLancadoComanda = Global.dB.Dados.SQL("SELECT ISNULL(SUM(VLRTOTAL),0) FROM CMTCOMANDAVDA WHERE CODCOMANDA = " + codComandaOrigem + " AND STATUS IN (1,3)" + whereIn).ToDecimal();
            // The two PdvGeral flags, the origin code and the summed total go into the calculation
            // object. After calcularConsumacaoCouvert returns, the computed amounts are read back
            // from that object.
            Draberix.Solus.Comanda.ML.mdValoresCalculo vlrCalcConsumacao = new Draberix.Solus.Comanda.ML.mdValoresCalculo(Global.dB.par.PdvGeral.UsaConsumacao, Global.dB.par.PdvGeral.IncluirCouvertConsumacao, codComandaOrigem, vlrLancadoComanda);
            Global.bsComanda.calcularConsumacaoCouvert(vlrCalcConsumacao);


            // A consumption line is inserted only when the computed amount is positive and a
            // consumption product is configured. It is one open unit whose price and total both
            // equal that amount, stamped with the server's date and time.
            if (vlrCalcConsumacao.vlrConsumacaoCalculado > 0 && Global.paramCouvertConsumacao.produtoConsumacao != null)
            {
                DateTime dataHora = Global.dB.Dados.DateTimeServer();

                comanda.Tab = new CMTCOMANDAVDA();
                comanda.Tab.CODBARRA = Global.paramCouvertConsumacao.produtoConsumacao.CodBarra;
                comanda.Tab.CODCOMANDA = codComandaDestino;
                comanda.Tab.STATUS = 1;
                comanda.Tab.QTDE = 1;
                comanda.Tab.DTMOVTO = FNC.verificaDataMovimento();
                comanda.Tab.PRECOVENDA = vlrCalcConsumacao.vlrConsumacaoCalculado;
                comanda.Tab.VLRTOTAL = vlrCalcConsumacao.vlrConsumacaoCalculado;
                comanda.Tab.DATA = dataHora;
                comanda.Tab.HORA = dataHora;
                comanda.Tab.NUMPESSOAS = 1;
                comanda.Save(Draberix.Sql_Assistant.enmCrud.Insert);
            }

            // The couvert line follows the same rule and shape as the consumption line. When both
            // apply, two separate lines are inserted for the destination.
            if (vlrCalcConsumacao.vlrCouvertCalculado > 0 && Global.paramCouvertConsumacao.produtoCouvert != null)
            {
                DateTime dataHora = Global.dB.Dados.DateTimeServer();

                comanda.Tab = new CMTCOMANDAVDA();
                comanda.Tab.CODBARRA = Global.paramCouvertConsumacao.produtoCouvert.CodBarra;
                comanda.Tab.CODCOMANDA = codComandaDestino;
                comanda.Tab.STATUS = 1;
                comanda.Tab.QTDE = 1;
                comanda.Tab.DTMOVTO = FNC.verificaDataMovimento();
                comanda.Tab.PRECOVENDA = vlrCalcConsumacao.vlrCouvertCalculado;
                comanda.Tab.VLRTOTAL = vlrCalcConsumacao.vlrCouvertCalculado;
                comanda.Tab.DATA = dataHora;
                comanda.Tab.HORA = dataHora;
                comanda.Tab.NUMPESSOAS = 1;
                comanda.Save(Draberix.Sql_Assistant.enmCrud.Insert);
            }

        }

        #region Eventos

        /// <summary>
        /// Calls the exit flow, which asks for confirmation and a waiter check.
        /// </summary>
        private void button6_Click(object sender, EventArgs e)
        {
            SairPRILANO();
        }

        /// <summary>
        /// Opens the item search dialog, the same dialog the order button opens.
        /// </summary>
        private void btnPesquisaProd_Click(object sender, EventArgs e)
        {
            frmPesquisaItem frm = new frmPesquisaItem();
            frm.TopMost = Global.TopMostForm;
            frm.ShowDialog();
        }

        private void frmTouch_Load(object sender, EventArgs e)
        {
            OnLoad();
        }

        /// <summary>
        /// Handlers in this region run on MouseUp, so releasing any mouse button over the control
        /// triggers them, not just a left click.
        /// </summary>
        private void button3_MouseUp(object sender, MouseEventArgs e)
        {
            Desligar();
        }

        private void btnTransf_MouseUp(object sender, MouseEventArgs e)
        {
            transferirMesa();
        }

        private void btnTransfItens_MouseUp(object sender, MouseEventArgs e)
        {
            transferirItens();
        }

        private void btnRemoveItens_MouseUp(object sender, MouseEventArgs e)
        {
            removeItens();
        }

        private void btnHelp_MouseUp(object sender, MouseEventArgs e)
        {
            Help();
        }

        private void btnLista_MouseUp(object sender, MouseEventArgs e)
        {
            emitirLista();
        }

        private void btnPesquisa_MouseUp(object sender, MouseEventArgs e)
        {
            consultaMesa();
        }

        /// <summary>
        /// Opens the map directly, without the table query mostraMapa makes first. The designer
        /// also wires pnlLeft's MouseUp here, so releasing the mouse on empty space in the left
        /// panel opens the map too.
        /// </summary>
        private void btnMapaMesas_MouseUp(object sender, MouseEventArgs e)
        {
            frmMapa frm = new frmMapa();
            frm.TopMost = Global.TopMostForm;
            frm.ShowDialog();
        }

        /// <summary>
        /// The order button opens the item search dialog.
        /// </summary>
        private void btnAdicionarItens_MouseUp(object sender, MouseEventArgs e)
        {
            frmPesquisaItem frm = new frmPesquisaItem();
            frm.TopMost = Global.TopMostForm;
            frm.ShowDialog();
        }
        #endregion
    }
}
