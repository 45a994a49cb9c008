/*
 * Till parameter form. The layout builder creates a control for every declared Control field,
 * names it after the field and captions check boxes, labels, group boxes, tab pages and buttons
 * with the name minus its first three characters. On load, Iniciar runs after the base load. The
 * helpers fill the combo boxes, find the next terminal number, switch the scale controls together
 * and show the ECF and SAT details of the typed ids. ToConfirm opens the PARAM_PDV row of the
 * typed terminal, copies every control into Global.Db.Par.Pdv and saves it.
 */
namespace Draberix.Config
{
    using System;
    using System.Reflection;
    using System.Windows.Forms;
    using Draberix.Dialog;
    using Draberix.Models;
    using Draberix.Solus.Param;

    /// <summary>The till parameter form's layout, look-ups and save (PARAM_PDV through Global.Db.Par.Pdv).</summary>
    public partial class frmParamPdv
    {
        /// <summary>One control per declared field, named after it; tab pages go on the tab control, the rest in one flowing panel.</summary>
        private void InitializeComponent()
        {
            FlowLayoutPanel pnl = new FlowLayoutPanel { Dock = DockStyle.Fill, AutoScroll = true };
            tbGeneral.Controls.Add(pnl);
            foreach (FieldInfo f in GetType().GetFields(BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly))
            {
                if (!typeof(Control).IsAssignableFrom(f.FieldType)) continue;
                Control c = (Control)Activator.CreateInstance(f.FieldType);
                c.Name = f.Name;
                if (c is CheckBox || c is Label || c is GroupBox || c is TabPage || c is Button) { c.Text = f.Name.Substring(3); c.AutoSize = true; }
                f.SetValue(this, c);
                if (c is TabPage) tcEdit.TabPages.Add((TabPage)c); else pnl.Controls.Add(c);
            }
            ttpInfo = new ToolTip();
            Text = "Parâmetros do PDV";
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            Iniciar();
        }

        private void CarregarCombos()
        {
            // Only the text matters here: ToConfirm stores Fiscal when this text is chosen and
            // Dual otherwise.
            cmbPDVTipo.Items.AddRange(new object[] { "Fiscal", "Dual" });
            // Item order is part of the saved values: cmbSintegra's index maps straight onto
            // enmGeraArqNfp and cmbAmbiente's index plus one onto AmbienteNfce.
            cmbSintegra.Items.AddRange(new object[] { "Não gerar", "NFP", "SINTEGRA" });
            cmbAmbiente.Items.AddRange(new object[] { "Produção", "Homologação" });
            cmbModulo.DisplayMember = "Value";
            cmbModulo.ValueMember = "Key";
            // Modules are key/value pairs, so SelectedValue yields the enmModulo number while the
            // list shows the name.
            cmbModulo.DataSource = new[] { new System.Collections.Generic.KeyValuePair<int, string>((int)enmModulo.PDV, "PDV"), new System.Collections.Generic.KeyValuePair<int, string>((int)enmModulo.Totem, "Totem") };
            cmbOrigem.DisplayMember = "DESCRICAO";
            cmbOrigem.ValueMember = "IDCDORIGEM";
            // Origins come straight from CDORIGEM; ValueMember makes SelectedValue the IDCDORIGEM
            // that ToConfirm stores.
            cmbOrigem.DataSource = Global.Db.Dados.AsDataset("SELECT IDCDORIGEM, DESCRICAO FROM CDORIGEM").Tables[0];
        }

        /// <summary>Remote printing is in use when the general parameters name a kind other than NENHUMA.</summary>
        private bool UtilizaImpressaoRemota()
        {
            // Open is called on every query, so the kind is read afresh instead of trusting an
            // earlier load.
            Global.Db.Par.Geral.Open();
            return Global.Db.Par.Geral.TipoImpRemota != enmTipoImpRemota.NENHUMA;
        }

        private int MaxCod()
        {
            // Next free terminal number: the highest PDV plus one, and 1 when the table is empty
            // because ISNULL turns the missing maximum into 0; e.g. terminals 1, 2 and 5 give 6.
            return Global.Db.Dados.SQL("SELECT ISNULL(MAX(PDV), 0) + 1 FROM PARAM_PDV").ToInt();
        }

        private void AtivarBalanca(bool ativa)
        {
            // One flag enables or disables the port, the scale type and both weighing-screen boxes
            // together.
            txtPortaBalanca.Enabled = cmbTipoBalanca.Enabled = chkExibeTelaPesagem.Enabled = chkExibePrecoPesagem.Enabled = ativa;
        }

        private void pesquisaEcf(bool pesquisar, bool carregando)
        {
            System.Data.DataTable t = Global.Db.Dados.AsDataset("SELECT MODELO, NUMSERIE, NUMECF FROM CDECFS WHERE IDECF = " + txtIdEcf.AsInt).Tables[0];
            // When no CDECFS row matches the typed id, the labels keep their previous text.
            if (t.Rows.Count == 0) return;
            lblModelo.Text = t.Rows[0]["MODELO"].ToString();
            lblNumSerie.Text = t.Rows[0]["NUMSERIE"].ToString();
            lblNumEcf.Text = t.Rows[0]["NUMECF"].ToString();
        }

        private void pesquisaSat(bool pesquisar, bool carregando)
        {
            System.Data.DataTable t = Global.Db.Dados.AsDataset("SELECT MODELO, NUM_SERIE FROM CAD_SAT WHERE ID_SAT = " + txtIdSat.AsInt).Tables[0];
            // Same look-up for the SAT device in CAD_SAT; an unknown id leaves the labels as they
            // were.
            if (t.Rows.Count == 0) return;
            lblModeloSat.Text = t.Rows[0]["MODELO"].ToString();
            lblNumSerieSat.Text = t.Rows[0]["NUM_SERIE"].ToString();
        }

        /// <summary>Writes the fields back to the terminal's PARAM_PDV row (inserted when new).</summary>
        public override void ToConfirm()
        {
            // The terminal number must be positive; it is both the row selector and the saved key.
            if (txtPDV.AsInt <= 0) { Msg.Warning("Informe o PDV."); return; }
            ParamPdv p = Global.Db.Par.Pdv;
            // The row is opened by terminal number before the fields are copied, so an existing
            // terminal is updated and a new number is inserted by Save.
            p.Open("WHERE PDV = " + txtPDV.AsInt);
            p.PDV = txtPDV.AsInt; p.CodOperador = txtCodOperador.AsInt; p.PDVLoja = txtPdvLoja.AsInt; p.PDVNF = txtPDVDual.AsInt;
            // Anything other than the text Fiscal, including no selection, is stored as Dual.
            p.PDVTipo = cmbPDVTipo.Text == "Fiscal" ? enmPDVTipo.Fiscal : enmPDVTipo.Dual;
            p.TempoEspera = txtTempoEspera.AsInt; p.LetreiroEspera = txtLetreiroEspera.Text; p.DiretorioImagem = txtDiretorioImagem.Text;
            p.NomeTeclado = txtNomeTeclado.Text; p.DisplayTeclado = chkDisplayTeclado.Checked;
            p.InstalImpressao = chkInstalImpressao.Checked; p.InstalImpressaoNF = chkInstalImpressaoDual.Checked; p.InstalGaveta = chkInstalGaveta.Checked;
            p.InstalLeitor = chkInstalLeitor.Checked; p.InstalTEF = chkInstalTEF.Checked; p.InstalBalanca = chkInstalBalanca.Checked;
            p.PortaImpressao = txtPortaImpressao.Text; p.PortaImpressaoNF = txtPortaImpressaoDual.Text; p.PortaLeitor = txtPortaLeitor.Text; p.PortaBalanca = txtPortaBalanca.Text;
            p.HabitaComanda = chkHabilitaComanda.Checked; p.VlrMaxItemVenda = txtVlrMaxItemVenda.AsDecimal; p.Instalado = chkInstalado.Checked;
            // With no origin selected the null value falls back to 0.
            p.idOrigem = Convert.ToInt32(cmbOrigem.SelectedValue ?? 0); p.descricao = txtDescr.Text;
            // Math.Max turns no selection (index -1) into 0, the first option; index 2, SINTEGRA,
            // gives enum value 2.
            p.TipoGeraNfp = (enmGeraArqNfp)Math.Max(cmbSintegra.SelectedIndex, 0);
            // AmbienteNfce is the index plus one: Produção gives 1, Homologação 2, and no
            // selection 0.
            p.USA_SAT = chkUsaSat.Checked; p.USA_NFCe = chkUsaNFCe.Checked; p.AmbienteNfce = cmbAmbiente.SelectedIndex + 1;
            // On failure the database error is logged and shown, and the form stays open.
            if (!p.Save()) { Global.logDb(); Global.showDataAccessError(); return; }
            // The terminal number goes back through ID as the edited record's key.
            ID.CentralObject = txtPDV.AsInt;
            base.ToConfirm();
        }
    }
}
