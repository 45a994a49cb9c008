/*
 * Collects the payment lines of one financial entry. OnLoad fills the form and condition combos
 * from CDFORMAPGTO and CDCONDPGTO, and Adicionar and Remover raise addForma and delForma with the
 * chosen codes and amount. The on-screen list changes only when the handler returns true. After
 * every action Atualiza rereads the totals from Lancamento, so the label and amount box follow
 * what the handlers accepted. Confirmar raises gravaLancamento only when the form was built to
 * save on confirm, and the form stays open if that save fails.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Draberix.Class;
using Draberix.Dialog;
using Draberix.Models;
using Draberix.Solus.Financeiro.ML;

namespace Draberix.Solus.Financeiro.UI
{
    /// <summary>
    /// Payment entry of a sale: the user picks payment form and condition and the amount; every change goes
    /// to the financial entry (bsLANC_FINANCEIRO) through the events, which does the calculation and saving.
    /// </summary>
    public class frmLancaFinanceiroCredito : mdlBase
    {
        /// <summary>
        /// Returning false with msgErro set leaves lstFormas unchanged and shows the message;
        /// Adicionar always passes codAdm 0, vlrTroco 0 and the typed amount as both vlrTotal and
        /// vlrUsuario.
        /// </summary>
        public delegate bool addFormaEventHandler(int codForma, int codCond, int codAdm, decimal vlrTotal, decimal vlrUsuario, decimal vlrTroco, out string msgErro);
        /// <summary>
        /// idxForma is the position in lstFormas, so the handler's own list must keep the lines in
        /// the order they were accepted.
        /// </summary>
        public delegate bool delFormaEventHandler(int idxForma, out string msgErro);
        public delegate bool setTaxaEventHandler(decimal vlrTaxa);
        public delegate bool setVlrDescAcreCondEventHandler(decimal fatorDescAcresc);
        public delegate bool setChequeEventHandler(Cheque clsCheque, int qtdeParcelas);
        public delegate bool setRateioEventHandler(int codCentroCusto, int codPlanoDeContas, decimal vlrRateio);
        public delegate bool gravaLancamentoEventHandler(int oIdRef, out string msgErro);
        public delegate bool apagaLancamentoEventHandler(string idLancTelas, int idRef);
        public delegate void alterarValoresParcelaEventHandler(string oNrTitulo, decimal oNovoValor, DateTime novaData, int idParcelaCredito);

        public event addFormaEventHandler addForma;
        public event delFormaEventHandler delForma;
        public event setTaxaEventHandler setTaxa;
        public event setVlrDescAcreCondEventHandler setVlrDescAcreCond;
        public event setChequeEventHandler setCheque;
        public event setRateioEventHandler setRateio;
        public event gravaLancamentoEventHandler gravaLancamento;
        public event apagaLancamentoEventHandler apagaLancamento;
        public event alterarValoresParcelaEventHandler alteraValoresParcelas;

        /// <summary>
        /// OnLoad reads these once, so they must be set before the form is shown.
        /// </summary>
        public bool MostraAviso;
        public string MensagemAviso;

        /// <summary>
        /// Fixed at construction; when false, Confirmar closes without raising gravaLancamento.
        /// </summary>
        private readonly bool gravaAoConfirmar;
        private readonly ComboBox cmbForma = new ComboBox { Location = new Point(100, 40), Width = 250, DropDownStyle = ComboBoxStyle.DropDownList };
        private readonly ComboBox cmbCond = new ComboBox { Location = new Point(100, 68), Width = 250, DropDownStyle = ComboBoxStyle.DropDownList };
        private readonly TextBox txtValor = new TextBox { Location = new Point(100, 96), Width = 120 };
        private readonly ListBox lstFormas = new ListBox { Location = new Point(10, 150), Size = new Size(340, 100) };
        private readonly Label lblTotal = new Label { Location = new Point(10, 12), Width = 340 };
        /// <summary>
        /// Rows keep the same order as the combo items, so a combo's SelectedIndex addresses its
        /// row directly.
        /// </summary>
        private DataTable formas, conds;

        public frmLancaFinanceiroCredito(bool aGravaAoConfirmar)
        {
            gravaAoConfirmar = aGravaAoConfirmar;
            Text = "Lançamento financeiro";
            ClientSize = new Size(360, 295);
            Controls.Add(new Label { Text = "Forma", Location = new Point(10, 43), Width = 85 });
            Controls.Add(new Label { Text = "Condição", Location = new Point(10, 71), Width = 85 });
            Controls.Add(new Label { Text = "Valor", Location = new Point(10, 99), Width = 85 });
            Button btnAdd = new Button { Text = "Adicionar", Location = new Point(100, 122) };
            Button btnDel = new Button { Text = "Remover", Location = new Point(185, 122) };
            Button btnOk = new Button { Text = "Confirmar", Location = new Point(190, 260) };
            Button btnCancel = new Button { Text = "Cancelar", Location = new Point(275, 260) };
            Controls.AddRange(new Control[] { lblTotal, cmbForma, cmbCond, txtValor, lstFormas, btnAdd, btnDel, btnOk, btnCancel });
            btnAdd.Click += delegate { Adicionar(); };
            btnDel.Click += delegate { Remover(); };
            btnOk.Click += delegate { Confirmar(); };
            btnCancel.Click += delegate { ToCancel(); };
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // The warning appears before the combos are filled.
            if (MostraAviso && !string.IsNullOrEmpty(MensagemAviso)) Msg.Warning(MensagemAviso);
            formas = Global.Dados.db.AsDataset("SELECT CODFORMA, DESCRICAO FROM CDFORMAPGTO ORDER BY CODFORMA").Tables[0];
            conds = Global.Dados.db.AsDataset("SELECT CODCOND, DESCRICAO FROM CDCONDPGTO ORDER BY CODCOND").Tables[0];
            foreach (DataRow r in formas.Rows) cmbForma.Items.Add(r["CODFORMA"] + " - " + r["DESCRICAO"]);
            foreach (DataRow r in conds.Rows) cmbCond.Items.Add(r["CODCOND"] + " - " + r["DESCRICAO"]);
            // With an empty table the index stays -1, and Adicionar then returns without doing
            // anything.
            if (cmbForma.Items.Count > 0) cmbForma.SelectedIndex = 0;
            if (cmbCond.Items.Count > 0) cmbCond.SelectedIndex = 0;
            Atualiza();
        }

        private void Atualiza()
        {
            lblTotal.Text = "Total: " + Lancamento.VlrTotalBruto.ToString("N2") + "   Restante: " + Lancamento.VlrRestante.ToString("N2");
            // Prefills the amount with what Lancamento reports as still open, so pressing
            // Adicionar without typing offers exactly the remainder.
            txtValor.Text = Lancamento.VlrRestante.ToString("N2");
        }

        private void Adicionar()
        {
            // Nothing happens without a selected form and condition or without an addForma
            // subscriber.
            if (cmbForma.SelectedIndex < 0 || cmbCond.SelectedIndex < 0 || addForma == null) return;
            decimal valor = ConvertValue.ToDecimal(txtValor.Text);
            string msg;
            // The codes come from the rows behind the selected items, not from the text shown in
            // the combos.
            if (addForma(ConvertValue.ToInt(formas.Rows[cmbForma.SelectedIndex]["CODFORMA"]), ConvertValue.ToInt(conds.Rows[cmbCond.SelectedIndex]["CODCOND"]),
                0, valor, valor, 0, out msg))
                lstFormas.Items.Add(cmbForma.Text + "  " + valor.ToString("N2"));
            else
                Msg.Warning(msg);
            // Runs on failure too, so a rejected amount is replaced in the box by the current
            // remainder.
            Atualiza();
        }

        private void Remover()
        {
            if (lstFormas.SelectedIndex < 0 || delForma == null) return;
            string msg;
            // The same index goes to the handler and to RemoveAt, keeping the two lists aligned.
            if (delForma(lstFormas.SelectedIndex, out msg))
                lstFormas.Items.RemoveAt(lstFormas.SelectedIndex);
            else
                Msg.Warning(msg);
            Atualiza();
        }

        private void Confirmar()
        {
            // Initialised because the short-circuit can skip the call that would assign it.
            string msg = "";
            // Skips saving when gravaAoConfirmar is false or nothing subscribed; a failed save
            // shows the error and keeps the form open.
            if (gravaAoConfirmar && gravaLancamento != null && !gravaLancamento(Lancamento.IdRef, out msg))
            {
                Msg.Error(msg);
                return;
            }
            ToConfirm();
        }
    }
}
