/*
 * Loads the configuration of one point-of-sale terminal into an edit form built on mdlBaseEdit.
 * Iniciar fills the combo boxes and locks the remote-print options when UtilizaImpressaoRemota
 * returns false. In insert mode it proposes a new terminal code; in alter mode it opens the record
 * for the form's ID and calls CarregarParametros. CarregarParametros copies every field of the
 * shared Global.Db.Par.Pdv record into its control. The two driver objects held as fields turn
 * stored printer codes into the names listed in the printer combos.
 */
namespace Draberix.Config
{
    using Draberix.Class;
    using Draberix.Controls;
    using Draberix.Database;
    using Draberix.Functions;
    using Draberix.LogEvents;
    using Draberix.Models;
    using Draberix.Params;
    using Draberix.Serialization;
    using Draberix.Solus;
    using Draberix.Solus.Param;
    using System.ComponentModel;
    using System.Windows.Forms;
    using System.Data;

    public partial class frmParamPdv : mdlBaseEdit
    {
        private Draberix.Database.DatabaseConnection connCloud;
        private Label lblPDV;
        private talsatorTextBox txtPDV;
        private talsatorTextBox txtPdvLoja;
        private talsatorTextBox txtCodOperador;
        private Label lblPdvLoja;
        private Label lblCodOperador;
        private talsatorTextBox txtPDVDual;
        private Label lblPDVDual;
        private talsatorTextBox txtTempoEspera;
        private Label lblTempoEspera;
        private talsatorTextBox txtLetreiroEspera;
        private talsatorTextBox txtDiretorioImagem;
        private Label lblDiretorioImagem;
        private Label lblLetreiroEspera;
        private CheckBox chkTruncarVlrProd;
        private CheckBox chkEmiteTotFechaDual;
        private CheckBox chkEcoaBarra;
        private TabPage tabComanda;
        private CheckBox chkCMDAuxEmitir;
        private CheckBox chkCMDAuxConsultar;
        private CheckBox chkCMDAuxGerar;
        private CheckBox chkCMDEmitir;
        private CheckBox chkCMDCancelar;
        private CheckBox chkCMDConsultar;
        private CheckBox chkCMDTransferir;
        private CheckBox chkCMDFechar;
        private CheckBox chkCMDGerar;
        private CheckBox chkAlterStatusCmdAux;
        private CheckBox chkAlterStatusCmdVda;
        private CheckBox chkBloqComandaFechar;
        private CheckBox chkPedeNrPessoas;
        private CheckBox chkFechaPDVCMDAberta;
        private CheckBox chkCMDHabImpRemota;
        private GroupBox gbConfigPDV;
        private GroupBox gbConfgComanda;
        private talsatorCombobox cmbPDVTipo;
        private Label lblPDVTipo;
        private Label lblDataAbertura;
        private talsatorTextBox txtDataAbertura;
        private TabPage tbImpressora;
        private Label lblPortaImpressao;
        private Label lblPortaImpressaoDual;
        private talsatorTextBox txtPortaImpressao;
        private talsatorTextBox txtPortaImpressaoDual;
        private Label lblDriverImpressao;
        private Label lblDriverImpressaoDual;
        private TabPage tbOutros;
        private CheckBox chkHabilitaComanda;
        private CheckBox chkInstalImpressao;
        private CheckBox chkInstalImpressaoDual;
        private CheckBox chkInstalGaveta;
        private CheckBox chkInstalLeitor;
        private CheckBox chkInstalTEF;
        private CheckBox chkInstalBalanca;
        private CheckBox chkDisplayTeclado;
        private Label lblNomeTeclado;
        private talsatorTextBox txtNomeTeclado;
        private talsatorTextBox txtTxUpdDisplay;
        private Label lblTxUpdDisplay;
        private Label lblPortaLeitor;
        private Label lblPortaBalanca;
        private Label lblTipoBalanca;
        private talsatorTextBox txtPortaBalanca;
        private talsatorTextBox txtPortaLeitor;
        private GroupBox grpDual;
        private GroupBox grpFiscal;
        private GroupBox grpLeitor;
        private GroupBox grpGaveta;
        private GroupBox grpBalanca;
        private GroupBox grpDisplay;
        private GroupBox grpTEF;
        private GroupBox grpTeclado;
        private talsatorTextBox txtVlrMaxItemVenda;
        private Label lblVlrMaxItemVenda;
        private talsatorTextBox txtNrLinhaEspDual;
        private Label lblNrLinhaEspDual;
        private talsatorCombobox cmbSintegra;
        private Label label1;
        private Button btnLocalizaPasta;
        private CheckBox chkInstalado;
        private CheckBox chkPermAltPdv;
        private CheckBox chkImpListComandaLocal;
        private talsatorTextBox txtTipoGaveta;
        private Label label2;
        private talsatorCombobox cmbImpressoraFiscal;
        private talsatorCombobox cmbImpressoraDual;
        private CheckBox chkImprimeCheque;
        private talsatorCombobox cmbTipoBalanca;
        private CheckBox chkExibePrecoPesagem;
        private CheckBox chkExibeTelaPesagem;
        private Label lblDualTimer;
        private talsatorTextBox txtDualTimer;
        private Label lblQtdeLinhas;
        private Label lblCodGaveta;
        private talsatorTextBox txtCodGaveta;
        private Label lblDualTipo;
        private Label lblOrdemResumoVenda;
        private CheckBox chkImpContraValeapenasDual;
        private CheckBox chkStatusPapel;
        private GroupBox grpGeral;
        private bool passou = false;
        private CheckBox chkHabImpRemota;
        private Label label4;
        private Label label6;
        private Label label5;
        private Label label7;
        private talsatorTextBox txtComandoAexecutar;
        private talsatorCombobox cmbQtdeLinhas;
        private talsatorCombobox cmbDualTipo;
        private talsatorCombobox cmbOrdemResumoVenda;
        private CheckBox chkPermiteBloquearComanda;
        /// <summary>
        /// Created with the form and used only to turn the stored fiscal printer code into the name
        /// listed in cmbImpressoraFiscal.
        /// </summary>
        private IT_OBJ.DLL_PDV DLL_IMP = new IT_OBJ.DLL_PDV();
        /// <summary>
        /// Counterpart of DLL_IMP for the dual printer, used to fill cmbImpressoraDual from the
        /// stored ITImpressaoNF code.
        /// </summary>
        private IT_OBJNF.IT_OBJNF DLL_DUAL = new IT_OBJNF.IT_OBJNF();
        private CheckBox chkCMDMapaMesas;
        private CheckBox chkUsaIndicadoresPDV;
        private CheckBox chkPedeJustificativaCancelarItemComanda;
        private CheckBox chkImpDual_Comprovante;
        private Label label8;
        private talsatorTextBox txtDescr;
        private ComboBox cmbOrigem;
        private Label label3;
        private ToolTip ttpInfo;
        private PictureBox pctCmdHelpImpRemota;
        private PictureBox pctImpImpRemota;
        private Label lblEcf;
        private Label lblModelo;
        private Label lblNumSerie;
        private talsatorTextBox txtIdEcf;
        private Button BtnPesqEcf;
        private Label lblNumEcf;
        private Button btnHelpSped;
        private CheckBox chkPedeSenhaVendedor;
        private IContainer components = null;
        private TabPage tbPdvCloud;
        private GroupBox grbTef;
        private CheckBox chkUsaRedeCieloPremia;
        private CheckBox chkUsaRecargaTef;
        private GroupBox grbRv;
        private CheckBox chkUsaElsaVo;
        private GroupBox grbImpressoras;
        private Label lblVelDual;
        private Label lblVelEcf;
        private GroupBox groupBox1;
        private talsatorCombobox cmbVelocDual;
        private talsatorCombobox cmbVelocEcf;
        private GroupBox gbxOutros;
        private talsatorCombobox cmbPortaPinPad;
        private Label lblportaPinPad;
        private GroupBox grbNfp;
        private CheckBox chkGeraNfpAuto;
        private CheckBox chkSaque;
        private CheckBox chkTxServico;
        private CheckBox chkTxEmbarque;
        private CheckBox chkPermFecharSemItens;
        private CheckBox chkUsaEcopag;
        private GroupBox groupBox2;
        private Label lblIdSat;
        private Label lblModeloSat;
        private Label lblNumSerieSat;
        private talsatorTextBox txtIdSat;
        private Button btnPesquisaSat;
        private Label label12;
        private CheckBox chkUsaSat;
        private GroupBox grbNFCe;
        private CheckBox chkUsaNFCe;
        private GroupBox grpAmbiente;
        private ComboBox cmbAmbiente;
        private Label lblTxLeitor;
        private talsatorTextBox txtDelayLeitor;
        private CheckBox chkPgtoParcial;
        private talsatorCombobox cmbModulo;
        private Label lblModulo;

        /// <summary>
        /// Only builds the controls; no data is loaded here. Iniciar reads base.StatusForm and
        /// base.ID, so both must be set before it runs.
        /// </summary>
        public frmParamPdv() { this.InitializeComponent(); }

        /// <summary>
        /// Prepares the form for the current mode. Insert mode proposes a code and alter mode loads
        /// the stored record. The combos are filled first so that loaded values have items to
        /// match.
        /// </summary>
        private void Iniciar()
        {
            // Must come before CarregarParametros. That method picks combo entries by
            // SelectedValue, SelectedItem and SelectedIndex, which only work once the lists are
            // filled.
            this.CarregarCombos();

            // Starts disabled in every mode. CarregarParametros sets only its Checked state, so
            // the stored value is shown but cannot be edited at this point.
            this.chkExibePrecoPesagem.Enabled = false;
            // When remote printing is unavailable, the help icons are shown and both remote-print
            // checkboxes are locked. CarregarParametros then skips loading their values, so they
            // keep their designer defaults.
            if (!this.UtilizaImpressaoRemota())
            {
                this.pctCmdHelpImpRemota.Visible = true;
                this.pctImpImpRemota.Visible = true;
                this.chkCMDHabImpRemota.Enabled = false;
                this.chkHabImpRemota.Enabled = false;
            }

            // Insert and alter are tested separately. Any other status sets neither the title nor
            // the code and loads no record.
            if (base.StatusForm == enmStatusForm.Incluir)
            {
                base.Text = "Cadastro de Pdv";
                // MaxCod supplies the proposed code for the new terminal, and focus goes to it so
                // the user can accept or change it.
                txtPDV.AsInt = this.MaxCod();
                txtPDV.Select();
            }
            // In alter mode the terminal code is disabled because it identifies the record being
            // edited.
            if (base.StatusForm == enmStatusForm.Alterar)
            {
                this.Text = "Alteração de Pdv";
                this.txtPDV.Enabled = false;
                // Puts the current record into Global.Db.Par.Pdv, which CarregarParametros reads,
                // so it must run first. ID goes through ToInt before being joined into the filter,
                // so only a number reaches the text. For example, ID 7 gives "WHERE PDV = 7".
                Global.Db.Par.Pdv.Open("WHERE PDV = " + base.ID.ToInt().ToString());
                this.CarregarParametros();
                txtPdvLoja.Select();
            }

            // Applied in both modes from a global flag. The NFCe group can be hidden even when the
            // loaded record has USA_NFCe set.
            grbNFCe.Visible = Global.exibirNFCe;
        }

        /// <summary>
        /// Copies the fields of the already opened Global.Db.Par.Pdv record into the controls.
        /// Nothing is saved here, and fields are read in place without validation, apart from the
        /// guarded origin and the cases below.
        /// </summary>
        private void CarregarParametros()
        {
            // Filled again in alter mode even though the box is disabled, so the shown code always
            // matches the opened record.
            this.txtPDV.AsInt = Global.Db.Par.Pdv.PDV;
            this.txtCodOperador.AsInt = Global.Db.Par.Pdv.CodOperador;
            this.txtPdvLoja.AsInt = Global.Db.Par.Pdv.PDVLoja;
            // Only two labels are possible: Fiscal shows "Fiscal" and every other enum value shows
            // "Dual".
            this.cmbPDVTipo.Text = (Global.Db.Par.Pdv.PDVTipo == enmPDVTipo.Fiscal) ? "Fiscal" : "Dual";
            this.txtPDVDual.AsInt = Global.Db.Par.Pdv.PDVNF;
            // The opening date goes through the box's date property rather than Text, so
            // formatting is left to talsatorTextBox.
            this.txtDataAbertura.AsDateTime = Global.Db.Par.Pdv.DataAbertura;
            this.txtTempoEspera.AsInt = Global.Db.Par.Pdv.TempoEspera;
            this.txtLetreiroEspera.Text = Global.Db.Par.Pdv.LetreiroEspera;
            this.txtDiretorioImagem.Text = Global.Db.Par.Pdv.DiretorioImagem;
            this.txtNomeTeclado.Text = Global.Db.Par.Pdv.NomeTeclado;
            this.chkDisplayTeclado.Checked = Global.Db.Par.Pdv.DisplayTeclado;
            this.chkInstalImpressao.Checked = Global.Db.Par.Pdv.InstalImpressao;
            this.chkInstalImpressaoDual.Checked = Global.Db.Par.Pdv.InstalImpressaoNF;
            this.chkInstalGaveta.Checked = Global.Db.Par.Pdv.InstalGaveta;
            this.chkInstalLeitor.Checked = Global.Db.Par.Pdv.InstalLeitor;
            this.chkInstalTEF.Checked = Global.Db.Par.Pdv.InstalTEF;
            this.chkInstalBalanca.Checked = Global.Db.Par.Pdv.InstalBalanca;
            this.txtPortaImpressao.Text = Global.Db.Par.Pdv.PortaImpressao;
            this.txtPortaImpressaoDual.Text = Global.Db.Par.Pdv.PortaImpressaoNF;
            // TipoGaveta is turned into a string because the drawer type is edited in a plain text
            // box.
            this.txtTipoGaveta.Text = Global.Db.Par.Pdv.TipoGaveta.ToString();
            this.txtPortaLeitor.Text = Global.Db.Par.Pdv.PortaLeitor;
            this.txtPortaBalanca.Text = Global.Db.Par.Pdv.PortaBalanca;

            // Called with the stored flag so the scale controls match the loaded installation
            // state before the remaining fields are set.
            this.AtivarBalanca(Global.Db.Par.Pdv.InstalBalanca);

            this.chkTruncarVlrProd.Checked = Global.Db.Par.Pdv.TruncarVlrProd;
            this.chkEmiteTotFechaDual.Checked = Global.Db.Par.Pdv.EmiteTotFechaDual;
            this.txtDelayLeitor.AsInt = Global.Db.Par.Pdv.DelayLeitor;
            this.txtTxUpdDisplay.AsInt = Global.Db.Par.Pdv.TxUpdDisplay;
            this.chkEcoaBarra.Checked = Global.Db.Par.Pdv.EcoaBarra;

            // The enum is cast to int because the combo matches its items by integer value. A
            // Modulo with no matching item leaves the selection unchanged.
            cmbModulo.SelectedValue = (int)Global.Db.Par.Pdv.Modulo;
            this.chkHabilitaComanda.Checked = Global.Db.Par.Pdv.HabitaComanda;
            this.chkAlterStatusCmdVda.Checked = Global.Db.Par.Pdv.AlterStatusCmdVda;
            this.chkAlterStatusCmdAux.Checked = Global.Db.Par.Pdv.AlterStatusCmdAux;
            this.chkCMDGerar.Checked = Global.Db.Par.Pdv.CmdGerar;
            this.chkCMDFechar.Checked = Global.Db.Par.Pdv.CmdFechar;
            this.chkCMDTransferir.Checked = Global.Db.Par.Pdv.CmdTransferir;
            this.chkCMDConsultar.Checked = Global.Db.Par.Pdv.CmdConsultar;
            this.chkCMDCancelar.Checked = Global.Db.Par.Pdv.CmdCancelar;
            this.chkCMDEmitir.Checked = Global.Db.Par.Pdv.CmdEmitir;
            this.chkCMDAuxGerar.Checked = Global.Db.Par.Pdv.CmdAuxGerar;
            this.chkCMDAuxConsultar.Checked = Global.Db.Par.Pdv.CmdAuxConsultar;
            this.chkCMDAuxEmitir.Checked = Global.Db.Par.Pdv.CmdAuxEmitir;
            this.chkPedeNrPessoas.Checked = Global.Db.Par.Pdv.PedeNRPessoas;
            this.chkBloqComandaFechar.Checked = Global.Db.Par.Pdv.BloqComandaFechar;
            this.chkPgtoParcial.Checked = Global.Db.Par.Pdv.PermitePgtoParcial;
            this.chkCMDMapaMesas.Checked = Global.Db.Par.Pdv.CmdMapaMesas;
            this.txtVlrMaxItemVenda.AsDecimal = Global.Db.Par.Pdv.VlrMaxItemVenda;
            this.txtNrLinhaEspDual.AsInt = Global.Db.Par.Pdv.NRLinhaEspDual;
            this.chkFechaPDVCMDAberta.Checked = Global.Db.Par.Pdv.FechaPDVCmdAberta;
            this.chkImpListComandaLocal.Checked = Global.Db.Par.Pdv.CmdImprimeListaLocal;
            this.chkInstalado.Checked = Global.Db.Par.Pdv.Instalado;
            this.chkPermAltPdv.Checked = Global.Db.Par.Pdv.Perm_AlterPdv;
            this.chkImprimeCheque.Checked = Global.Db.Par.Pdv.ImprimeCheque;
            this.chkExibeTelaPesagem.Checked = Global.Db.Par.Pdv.ExibirTelaPesagem;
            this.chkExibePrecoPesagem.Checked = Global.Db.Par.Pdv.ExibirPrecoTelaPesagem;
            // The resume order is chosen by text, so the stored string must equal one of the
            // combo's entries to select it.
            this.cmbOrdemResumoVenda.Text = Global.Db.Par.Pdv.ImpFiscal_OrdemResumoVenda;
            this.chkStatusPapel.Checked = Global.Db.Par.Pdv.ImpFiscal_VerificaStatusPapel;
            this.chkImpContraValeapenasDual.Checked = Global.Db.Par.Pdv.ImpFiscalL_ContraValeApenasDual;
            // The dual type and line count are stored as values and shown as text, so they are
            // converted with ConvertValue before matching combo entries.
            this.cmbDualTipo.Text = ConvertValue.ToString(Global.Db.Par.Pdv.ImpDual_Tipo);
            this.txtCodGaveta.Text = Global.Db.Par.Pdv.ImpDual_CodGaveta;
            this.cmbQtdeLinhas.Text = ConvertValue.ToString(Global.Db.Par.Pdv.ImpDual_LinVenda);
            this.txtDualTimer.AsInt = Global.Db.Par.Pdv.ImpDual_Timer;
            this.chkUsaIndicadoresPDV.Checked = Global.Db.Par.Pdv.CmdUsaIndicadorMapaMesasPDV;
            this.txtComandoAexecutar.Text = Global.Db.Par.Pdv.ComandoDual;
            this.chkImpDual_Comprovante.Checked = Global.Db.Par.Pdv.ImpDual_ImprimeComprovante;
            this.chkPermiteBloquearComanda.Checked = Global.Db.Par.Pdv.CmdBloquear;
            this.chkPedeSenhaVendedor.Checked = Global.Db.Par.Pdv.CmdPedeSenhaVendedor;
            this.chkPermFecharSemItens.Checked = Global.Db.Par.Pdv.CmdPermFecharSemItens;

            // These two flags are loaded only when remote printing is usable. Otherwise they stay
            // at their defaults and remain disabled by Iniciar.
            if (this.UtilizaImpressaoRemota())
            {
                this.chkCMDHabImpRemota.Checked = Global.Db.Par.Pdv.CmdHabImpRemota;
                this.chkHabImpRemota.Checked = Global.Db.Par.Pdv.HabImpRemota;
            }


            // If assigning the stored idOrigem throws, the combo text is cleared instead of
            // letting the exception stop the rest of the load.
            try 
            { 
                this.cmbOrigem.SelectedValue = Global.Db.Par.Pdv.idOrigem; 
            }
            catch
            {
                this.cmbOrigem.Text = "";
            }

            this.txtDescr.Text = Global.Db.Par.Pdv.descricao;

            // The combo item order must follow this mapping: Sistema selects index 1, Impressora
            // selects index 2, and any other value falls to index 0.
            switch (Global.Db.Par.Pdv.TipoGeraNfp)
            {
                case enmGeraArqNfp.Sistema:
                    this.cmbSintegra.SelectedIndex = 1;
                    break;
                case enmGeraArqNfp.Impressora:
                    this.cmbSintegra.SelectedIndex = 2;
                    break;
                default:
                    this.cmbSintegra.SelectedIndex = 0;
                    break;
            }
            // The stored driver codes become display names through the driver objects.
            // SelectedItem matches by equality, so a name missing from the filled list selects
            // nothing.
            this.cmbImpressoraFiscal.SelectedItem = this.DLL_IMP.getNomeImpressora(Global.Db.Par.Pdv.ITImpressao);
            this.cmbImpressoraDual.SelectedItem = this.DLL_DUAL.getNomeImpressora(Global.Db.Par.Pdv.ITImpressaoNF);

            // The ECF is looked up only when a fiscal printer is installed and the stored id is
            // positive. An id of 0 leaves the ECF fields empty.
            if (Global.Db.Par.Pdv.InstalImpressao && Global.Db.Par.Pdv.idEcf > 0)
            {
                this.txtIdEcf.Text = Global.Db.Par.Pdv.idEcf.ToString();
                // Runs the ECF lookup with the stored id just placed in txtIdEcf, so the lookup
                // works from the box content.
                this.pesquisaEcf(false, true);
            }

            // The SAT lookup follows the same pattern as the ECF: it runs only when SAT is in use
            // and the stored id is above zero.
            if (Global.Db.Par.Pdv.USA_SAT && Global.Db.Par.Pdv.idSat > 0)
            {
                this.txtIdSat.Text = Global.Db.Par.Pdv.idSat.ToString();
                this.pesquisaSat(false, true);
            }

            chkUsaElsaVo.Checked = Global.Db.Par.Pdv.USA_ELSAVO;
            chkUsaRecargaTef.Checked = Global.Db.Par.Pdv.USA_RECARGA_TEF;
            chkUsaRedeCieloPremia.Checked = Global.Db.Par.Pdv.USA_REDE_CIELO_PREMIA_TEF;
            chkUsaEcopag.Checked = Global.Db.Par.Pdv.USA_ECOPAG;
            chkGeraNfpAuto.Checked = Global.Db.Par.Pdv.GERA_ARQ_NFP_AUTO;
            // Speeds and the pin pad port are stored as numbers but listed as strings, so they are
            // converted first. A value not present in the list leaves that combo unselected.
            this.cmbVelocEcf.SelectedItem = ConvertValue.ToString(Global.Db.Par.Pdv.IMPECF_VELOCIDADE);
            this.cmbVelocDual.SelectedItem = ConvertValue.ToString(Global.Db.Par.Pdv.IMPDUAL_VELOCIDADE);
            this.cmbPortaPinPad.SelectedItem = ConvertValue.ToString(Global.Db.Par.Pdv.PORTA_PINPAD);
            chkTxEmbarque.Checked = Global.Db.Par.Pdv.USA_TAXA_EMBARQUE_TEF;
            chkTxServico.Checked = Global.Db.Par.Pdv.USA_TAXA_SERVICO_TEF;
            chkSaque.Checked = Global.Db.Par.Pdv.USA_SAQUE_TEF;
            chkUsaSat.Checked = Global.Db.Par.Pdv.USA_SAT;
            chkUsaNFCe.Checked = Global.Db.Par.Pdv.USA_NFCe;
            // AmbienteNfce is 1-based while the combo index is 0-based. Stored 1 selects index 0
            // and stored 2 selects index 1. A stored 0 gives -1, which clears the selection.
            cmbAmbiente.SelectedIndex = Global.Db.Par.Pdv.AmbienteNfce - 1;


        }

    }
}
