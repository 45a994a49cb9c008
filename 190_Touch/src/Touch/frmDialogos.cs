/*
 * Terminal dialogs built in code: a keypad variant, a wait notice, a remote-printer picker, an
 * item-observation picker and the first-run settings form. The two pickers load their choices
 * through Global.dB.Dados when they are constructed. They hand the result back in public fields
 * once OK closes them with DialogResult.OK. The settings form instead writes to Global.Config and
 * Global.identificadorPV. None of these forms shows itself, so callers run ShowDialog and read the
 * fields afterwards.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Draberix.Controls;

namespace Touch
{
    // Número da mesa/comanda cuja lista (conta) será emitida.
    public class frmEmissaoLista : frmPerguntaTeclado
    {
        /// <summary>
        /// Keypad with only a different title; bloquear passes through and codBarra stays false.
        /// </summary>
        public frmEmissaoLista(bool bloquear) : base(bloquear)
        {
            Text = "Emissão de Lista";
        }
    }

    // Aviso exibido enquanto uma operação demorada (pesagem) corre.
    public class frmProcessando : Form
    {
        public frmProcessando(string mensagem)
        {
            Text = "Processando";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterScreen;
            // No control box and no buttons, so the user cannot close it; the code that opened it
            // must close it.
            ControlBox = false;
            ClientSize = new Size(360, 100);
            Label lbl = new Label { Text = mensagem, Font = new Font("Arial", 14F), Dock = DockStyle.Fill, TextAlign = ContentAlignment.MiddleCenter };
            Controls.Add(lbl);
        }
    }

    // Escolha da impressora remota (CDIMP_REMOTA) para o fechamento.
    public class frmImpressaoRemota : Form
    {
        private ListBox lstImpressoras = new ListBox();
        /// <summary>
        /// Kept so btnOk_Click can map the selected list index back to its row; the list and the
        /// rows share the query's ORDER BY.
        /// </summary>
        private DataSet ds;
        public string PortaImpressoraSelecionada = "";
        public string InterpretadorImpressoraSelecionado = "";

        public frmImpressaoRemota()
        {
            Text = "Impressão Remota";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterScreen;
            ClientSize = new Size(400, 360);
            Font = new Font("Arial", 14F);
            lstImpressoras.SetBounds(10, 10, 380, 270);
            Button btnOk = new Button { Text = "OK" };
            Button btnSair = new Button { Text = "Sair", DialogResult = DialogResult.Cancel };
            btnOk.SetBounds(60, 290, 130, 55);
            btnSair.SetBounds(210, 290, 130, 55);
            btnOk.Click += btnOk_Click;
            Controls.AddRange(new Control[] { lstImpressoras, btnOk, btnSair });
            // Keeps rows whose INATIVO is not 'S' or is null; without the IS NULL test, null rows
            // would drop out, because a comparison with null is not true.
            ds = Global.dB.Dados.AsDataset("SELECT DESCRICAO, PORTA, INTERPRETADOR FROM CDIMP_REMOTA WHERE INATIVO <> 'S' OR INATIVO IS NULL ORDER BY DESCRICAO");
            foreach (DataRow r in ds.Tables[0].Rows)
                lstImpressoras.Items.Add(r["DESCRICAO"].ToString());
            // Preselecting the first row lets OK work without a tap; with no printers, OK does
            // nothing.
            if (lstImpressoras.Items.Count > 0)
                lstImpressoras.SelectedIndex = 0;
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            // Also covers an empty list; the fields then keep their empty strings.
            if (lstImpressoras.SelectedIndex < 0)
                return;
            DataRow r = ds.Tables[0].Rows[lstImpressoras.SelectedIndex];
            PortaImpressoraSelecionada = r["PORTA"].ToString();
            InterpretadorImpressoraSelecionado = r["INTERPRETADOR"].ToString();
            DialogResult = DialogResult.OK;
        }
    }

    // Observações do item: as cadastradas (CDOBSERVACAOPROD) marcadas e um texto livre.
    public class frmObservacao : Form
    {
        private CheckedListBox lstCadastradas = new CheckedListBox();
        private TextBox txtLivre = new TextBox();
        /// <summary>
        /// Parallel to lstCadastradas: list item i is cadastradas[i], which lets btnOk_Click map
        /// checked indices back to observations.
        /// </summary>
        private List<mdObs> cadastradas = new List<mdObs>();
        public List<mdObs> lstObs;
        public string RetornaObsCompleta;

        public frmObservacao(Pedido pedido)
        {
            Text = "Observação - " + pedido.descricao;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterScreen;
            ClientSize = new Size(420, 420);
            Font = new Font("Arial", 14F);
            lstCadastradas.SetBounds(10, 10, 400, 260);
            lstCadastradas.CheckOnClick = true;
            txtLivre.SetBounds(10, 280, 400, 30);
            Button btnOk = new Button { Text = "OK" };
            Button btnSair = new Button { Text = "Sair", DialogResult = DialogResult.Cancel };
            btnOk.SetBounds(60, 340, 130, 55);
            btnSair.SetBounds(230, 340, 130, 55);
            btnOk.Click += btnOk_Click;
            Controls.AddRange(new Control[] { lstCadastradas, txtLivre, btnOk, btnSair });
            // A query failure is logged and leaves the list empty or partly filled, so the dialog
            // still opens.
            try
            {
                DataSet ds = Global.dB.Dados.AsDataset("SELECT CODOBSPROD, DESCRICAO FROM CDOBSERVACAOPROD ORDER BY DESCRICAO");
                foreach (DataRow r in ds.Tables[0].Rows)
                {
                    cadastradas.Add(new mdObs(Draberix.Class.ConvertValue.ToInt(r["CODOBSPROD"]), r["DESCRICAO"].ToString()));
                    // Prechecks the entries whose text matches an observation already on the item;
                    // the match is by text, not by code.
                    lstCadastradas.Items.Add(r["DESCRICAO"].ToString(), pedido.lstObs != null && pedido.lstObs.Exists(o => o.obs == r["DESCRICAO"].ToString()));
                }
            }
            catch (Exception ex)
            {
                Global.logEvt.Save("frmObservacao", ex);
            }
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            // Rebuilt from scratch on each OK; the free text goes only into RetornaObsCompleta,
            // never into lstObs.
            lstObs = new List<mdObs>();
            List<string> textos = new List<string>();
            foreach (int i in lstCadastradas.CheckedIndices)
            {
                lstObs.Add(cadastradas[i]);
                textos.Add(cadastradas[i].obs);
            }
            if (txtLivre.Text.Trim() != "")
                textos.Add(txtLivre.Text.Trim());
            // Checked "Com limão" and "Sem gelo" plus free text "Pouco" give "Com limão, Sem gelo,
            // Pouco"; with nothing chosen the result is empty.
            RetornaObsCompleta = string.Join(", ", textos);
            DialogResult = DialogResult.OK;
        }
    }

    // Primeira configuração do terminal: grava o cfgPRILANO.xml.
    public class frmConfiguracao : Form
    {
        private NumericUpDown numIdentificador = new NumericUpDown();
        /// <summary>
        /// Each key is both its checkbox caption and the config entry it writes, so the two arrays
        /// stay aligned by index.
        /// </summary>
        private string[] chaves = { "UsaPrecoWeb", "HabilitaBotoes", "FotoCliente", "BloqueiaTecladoVendedor", "BloqueiaTecladoComanda", "TecladoCodBarraModoRapido" };
        private CheckBox[] opcoes;

        public frmConfiguracao()
        {
            Text = "Configuração PRILANO";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterScreen;
            ClientSize = new Size(400, 380);
            Controls.Add(new Label { Text = "Identificador PV:", Bounds = new Rectangle(10, 14, 150, 24) });
            numIdentificador.SetBounds(170, 10, 100, 24);
            // The minimum stays at the NumericUpDown default of 0, so the identifier ranges from 0
            // to 9999.
            numIdentificador.Maximum = 9999;
            Controls.Add(numIdentificador);
            opcoes = new CheckBox[chaves.Length];
            for (int i = 0; i < chaves.Length; i++)
            {
                opcoes[i] = new CheckBox { Text = chaves[i], Bounds = new Rectangle(10, 50 + i * 35, 380, 30) };
                Controls.Add(opcoes[i]);
            }
            Button btnGravar = new Button { Text = "Gravar", Bounds = new Rectangle(130, 280, 140, 50) };
            btnGravar.Click += btnGravar_Click;
            Controls.Add(btnGravar);
            AcceptButton = btnGravar;
        }

        private void btnGravar_Click(object sender, EventArgs e)
        {
            Global.Config.EditKey("IdentificadorPV", (int)numIdentificador.Value);
            for (int i = 0; i < chaves.Length; i++)
                Global.Config.EditKey(chaves[i], opcoes[i].Checked);
            // A single Save writes all the edited keys; identificadorPV is updated only after
            // that.
            Global.Config.Save(true);
            Global.identificadorPV = (int)numIdentificador.Value;
            DialogResult = DialogResult.OK;
        }
    }
}
