/*
 * Loads one customer record from CDCLIENTES into the edit form's controls, fills the delivery-zone
 * combo and the customer's block history list, and checks the state registration (IE) number.
 * CarregaDados copies the row's columns into the controls. It calls CarregarControleMunicipio so
 * the main city can be set against the chosen state, SelecionaTipoCli for the customer type,
 * PreencheComboZona for the zone and CarregarcbxIndIE last, and it starts a worker thread that
 * reads the photo file. The fields codZonaEntrega, Pass and IE keep values taken from the row, and
 * PreencheComboZona overwrites codZonaEntrega. ValidaInscricaoEstadual only checks the number when
 * deveValidarInscricaoEstadual says the IE box is enabled and the ValidaIE parameter is on.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using Draberix.Class;
using Draberix.Controls;
using Draberix.Forms;
using Draberix.Functions;
using Draberix.Models;
using Draberix.Security;
using Draberix.Sql_Assistant;
using Draberix.Help;
using Draberix.Solus.Structs;
using Cmc7;
using Draberix.Solus.Param;
using ZenraTix;

namespace Draberix.Solus
{
    public partial class frmCliente : mdlBaseEdit
    {
        #region VARIÁVEIS DE CLASSE
        /// <summary>
        /// Parameter set built on the shared database connection when the form is created;
        /// deveValidarInscricaoEstadual reads its Geral.ValidaIE flag on every check.
        /// </summary>
        Parametros par = new Parametros(Global.Dados.db);
        private enmCrud crudTipo;
        /// <summary>
        /// Block-history object, created in the constructor from the shared database and the shared
        /// sa object.
        /// </summary>
        private bsHISTORICOBLOQCLI bs;
        /// <summary>
        /// Holds the zone code of the loaded customer until PreencheComboZona replaces it with the
        /// code of the selected combo item, which can be -1 when the placeholder ends up selected.
        /// </summary>
        private int codZonaEntrega = 0;
        private bool ClienteEraInativo = false;
        private string MsgErroDocumento = "";
        /// <summary>
        /// Keeps the stored password as read from SENHA; the password boxes only ever show
        /// asterisks for it, never this value.
        /// </summary>
        private string Pass = "";
        List<Vendedores> listaVendedores = new List<Vendedores>();
        List<Dependentes> listaDependentes = new List<Dependentes>();
        List<bsHISTORICOBLOQCLI> listaHistorico = new List<bsHISTORICOBLOQCLI>();
        List<TiposDependente> listaTiposDependentes = new List<TiposDependente>();
        List<bloqueios> listaBloq = new List<bloqueios>();
        List<Estados.CDESTADOS> lstEstados = new List<Estados.CDESTADOS>();
        List<ralmefenPais> paises = new List<ralmefenPais>();
        /// <summary>
        /// Static, so one value is shared by every instance of the form.
        /// </summary>
        public static int CodUser;
        public int codEmpresa = 0;
        /// <summary>
        /// Copy of the IE text as it was when the record was loaded.
        /// </summary>
        string IE;
        bool ImageChanged = false;
        #endregion

        #region CONTROLES
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.TabPage tabPage1;
        private System.Windows.Forms.TabPage tabPage2;
        private System.Windows.Forms.TabPage tbInfoComp;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Label lblDtUltimaAtualizacao;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label lblDtCad;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label lblCod;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label lblDataNascFund;
        private System.Windows.Forms.Label label10;
        private talsatorTextBox txtFantasia;
        private talsatorTextBox txtRazaoSocial;
        private System.Windows.Forms.Label label9;
        private talsatorCombobox cmbTipoPessoa;
        private System.Windows.Forms.Button btnCriarTipoCliente;
        private talsatorCombobox cmbTipoCliente;
        private talsatorTextBox txtComplemento;
        private talsatorTextBox txtBairro;
        private System.Windows.Forms.Label label13;
        private System.Windows.Forms.Label label12;
        private talsatorTextBox txtEndereco;
        private talsatorTextBox txtEmail;
        private talsatorTextBox txtContato;
        private System.Windows.Forms.Label label21;
        private System.Windows.Forms.Label label20;
        private System.Windows.Forms.Label label19;
        private System.Windows.Forms.Label label18;
        private talsatorTextBox txtFax;
        private talsatorTextBox txtCelular;
        private talsatorTextBox txtTelefone2;
        private System.Windows.Forms.Label label17;
        private System.Windows.Forms.Label label16;
        private System.Windows.Forms.Label label15;
        private System.Windows.Forms.Label label14;
        private System.Windows.Forms.CheckBox chkInativo;
        private System.Windows.Forms.Label label25;
        private System.Windows.Forms.Label label24;
        private talsatorTextBox txtObs;
        private talsatorTextBox txtWebSite;
        private System.Windows.Forms.Label label23;
        private System.Windows.Forms.Label label22;
        private System.Windows.Forms.Panel panel3;
        private talsatorTextBox txtEntregaComplemento;
        private talsatorTextBox txtEntregaBairro;
        private talsatorTextBox txtEntregaEndereco;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Panel panel1;
        private talsatorTextBox txtCobrancaComplemento;
        private talsatorTextBox txtCobrancaBairro;
        private talsatorTextBox txtCobrancaEnd;
        private System.Windows.Forms.Label label39;
        private System.Windows.Forms.Label label38;
        private System.Windows.Forms.Button btnEntregaCopyEndereco;
        private System.Windows.Forms.Label label31;
        private System.Windows.Forms.Label label30;
        private System.Windows.Forms.Label label29;
        private System.Windows.Forms.Label label28;
        private System.Windows.Forms.Label label27;
        private System.Windows.Forms.Label label26;
        private System.Windows.Forms.Button btnCobrancaCopyEndereco;
        private System.Windows.Forms.Label label37;
        private System.Windows.Forms.Label label36;
        private System.Windows.Forms.Label label35;
        private System.Windows.Forms.Label label34;
        private System.Windows.Forms.Label label33;
        private System.Windows.Forms.Label label32;
        private talsatorTextBox txtNrCartao;
        private talsatorTextBox txtRenda;
        private talsatorTextBox txtFoneEmpresa;
        private talsatorTextBox txtEmpresa;
        private talsatorTextBox txtCargo;
        private talsatorTextBox txtSaldo;
        private talsatorTextBox txtLimite;
        private System.Windows.Forms.Label label48;
        private System.Windows.Forms.Label label47;
        private System.Windows.Forms.Label label46;
        private System.Windows.Forms.Label label45;
        private System.Windows.Forms.Label label44;
        private System.Windows.Forms.Label label43;
        private System.Windows.Forms.Label label42;
        private System.Windows.Forms.Label label41;
        private System.Windows.Forms.Label label40;
        private System.Windows.Forms.CheckBox chkBarrar;
        private talsatorTextBox txtrg;
        private talsatorTextBox txtIE;
        private System.Windows.Forms.Label label51;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label2;
        private talsatorMaskedTextBox txtCNPJ;
        private talsatorMaskedTextBox txtCEP;
        private talsatorMaskedTextBox txtcpf;
        private talsatorTextBox txtDtNasc;
        private talsatorTextBox txtDtValidadeCartao;
        private talsatorTextBox txtDiaVctoFaturaCartao;
        private talsatorMaskedTextBox txtEntregaCEP;
        private talsatorMaskedTextBox txtCobrancaCEP;
        private System.Windows.Forms.CheckBox chkUsarNoPda;
        private talsatorTextBox txtSenha;
        private System.Windows.Forms.Label label11;
        public talsatorTextBox txtTelefone1;
        private System.Windows.Forms.Label label52;
        private talsatorCombobox cmbZonaEntrega;
        private System.Windows.Forms.Label label53;
        private talsatorTextBox txtReferencia;
        private talsatorTextBox txtConfirmaSenha;
        private System.Windows.Forms.Label label54;
        private System.Windows.Forms.TabPage tabVincVendedor;
        private System.Windows.Forms.Label lblNomeVendedor;
        private System.Windows.Forms.Button btnProcuraVendedor;
        private System.Windows.Forms.Button btnRemoverVendedor;
        private System.Windows.Forms.Button btnAdicionarVendedor;
        private talsatorListview lstVendedores;
        private System.Windows.Forms.Label label57;
        private System.Windows.Forms.Label label56;
        private talsatorTextBox txtCodVendedor;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
        private System.Windows.Forms.ToolStripMenuItem adicionarVendedorToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem removerVendedorToolStripMenuItem;
        private System.Windows.Forms.TabPage tbDependente;
        private talsatorListview lstDependentes;
        private System.Windows.Forms.Label lblDescricaoDepedente;
        private talsatorTextBox txtCodDependente;
        private System.Windows.Forms.Label label55;
        private System.Windows.Forms.Button btnPesquisaDependente;
        private System.Windows.Forms.Label label58;
        private System.Windows.Forms.Button btnAdicionarDependente;
        private System.Windows.Forms.GroupBox groupBox3;
        private System.Windows.Forms.Label label59;
        private talsatorCombobox cmbTipoDependente;
        private System.Windows.Forms.Label lblCodClientePrincipal;
        private System.Windows.Forms.Label lblClientePrincipal;
        private System.Windows.Forms.Label lblInformativoCliPrincipal;
        private System.Windows.Forms.Button btnRemoverVincCliPrincipal;
        private System.Windows.Forms.GroupBox groupBox4;
        private System.Windows.Forms.Label label49;
        private talsatorListview lstItens;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.GroupBox groupBox2;
        private talsatorListview lstSolicitacoes;
        private System.Windows.Forms.CheckBox chkBloquearCliente;
        private System.Windows.Forms.CheckBox chkBloquearCartao;
        private talsatorTextBox txtNrCasa;
        private System.Windows.Forms.Label lblNrCasa;
        private System.Windows.Forms.Label label50;
        private talsatorTextBox txtCobrancaNum;
        private System.Windows.Forms.Label label60;
        private talsatorTextBox txtEntregaNum;
        private System.Windows.Forms.GroupBox groupBox5;
        private System.Windows.Forms.Button btnCapturar;
        private System.Windows.Forms.PictureBox pbFoto;
        private System.Windows.Forms.GroupBox groupBox6;
        private System.Windows.Forms.Label lblPontos;
        private System.Windows.Forms.Label label61;
        private talsatorCombobox cmbUFCliente;
        private talsatorCombobox cmbUFEntrg;
        private talsatorCombobox cmbUFCobranca;
        private talsatorCombobox cmbMunicipioEntrg;
        private talsatorCombobox cmbMunicipioCobr;
        private talsatorCombobox cmbMunicipioCliente;
        private System.Windows.Forms.GroupBox gpWebcam;
        private System.Windows.Forms.PictureBox pbWebcam;
        private global::ZenraTix.ZenraTix zenraTix;
        private System.Windows.Forms.Label lbStatusWebcam;
        private talsatorCombobox cmbPaises;
        private System.Windows.Forms.Label label62;
        private System.Windows.Forms.Label label63;
        private talsatorTextBox txtNumeroInscricaoSuframa;
        private System.Windows.Forms.Button btnHelpSped;
        private System.Windows.Forms.CheckBox chkProdRural;
        private System.Windows.Forms.Label lblDocEstrang;
        private talsatorTextBox txtDocEstrang;
        private talsatorCombobox cbxIndIE;
        private System.Windows.Forms.Label lblIndIE;
        private System.Windows.Forms.Label label64;
        private talsatorTextBox txtSaldoCtaAssinada;
        private System.Windows.Forms.GroupBox groupBox8;
        private talsatorTextBox txtDesconto;
        private System.Windows.Forms.Label label68;
        #endregion

        /// <summary>
        /// The designer controls must exist before the block-history object is built and before
        /// txtSaldo is touched below.
        /// </summary>
        public frmCliente()
        {
            InitializeComponent();
            bs = new bsHISTORICOBLOQCLI(Global.Dados.db, Global.Dados.sa);
            // The balance box only displays the stored SALDO value; it can't be edited.
            txtSaldo.Enabled = false;
        }
        private bool firstTime = true;
        int alt_Obs = 0;
        List<Controle> lstControleAlt = new List<Controle>();
        DataSet dsetPaises = null;
        DataSet dsetEstados = null;
              
        
        /// <summary>
        /// Limpa os campos do cadastro
        /// </summary>
        private void LimparComponentes()
        {
            // Resets the header labels, the names, birth date, contact fields, main address and
            // points label. Delivery and billing addresses, documents, credit data, checkboxes,
            // zone and photo keep their current values.
            lblCod.Text = "";
            lblDtCad.Text = "";
            lblDtUltimaAtualizacao.Text = "";
            txtRazaoSocial.Text = "";
            txtFantasia.Text = "";
            txtDtNasc.Text = "";

            txtTelefone1.Text = "";
            txtTelefone2.Text = "";
            txtCelular.Text = "";
            txtFax.Text = "";
            txtContato.Text = "";
            txtEmail.Text = "";
            txtWebSite.Text = "";
            txtObs.Text = "";

            txtEndereco.Text = "";
            txtCEP.Text = "";
            cmbMunicipioCliente.Text = "";
            txtBairro.Text = "";
            cmbUFCliente.Text = "";
            txtComplemento.Text = "";
            // Only the confirmation box is cleared here; txtSenha keeps its text.
            txtConfirmaSenha.Text = "";
            
            
            lblPontos.Text = "";
        }
        private void CarregaDados()
        {
            // The key comes from ID.ToInt(). If the query returns no table or no row, nothing
            // below runs and every control keeps what it had.
            DataSet ds = Global.Dados.db.AsDataset("SELECT * FROM CDCLIENTES WHERE CODCLI = " + ID.ToInt().ToString());
            if (ds.Tables.Count > 0)
                if (ds.Tables[0].Rows.Count > 0)
                {

                    // Dots, commas and dashes are stripped only to test whether a real number is
                    // stored. For example, "123.456.789-01" becomes "12345678901", which is not
                    // blank, so the formatted original is put in the masked box. A value of only
                    // punctuation leaves the box untouched.
                    string orgCpf = ConvertValue.ToString("CPF", ds).Replace(".", "").Replace(",", "").Replace("-", "");

                    // Same emptiness test for the CNPJ, which also strips the slash, so
                    // "12.345.678/0001-90" counts as filled.
                    string orgCnpj = ConvertValue.ToString("CNPJ", ds).Replace(".", "").Replace(",", "").Replace("-", "").Replace("/", "");
                    // Read now but applied only at the end, through CarregarcbxIndIE, after the IE
                    // text has been set.
                    int indIE = ConvertValue.ToInt("INDIE", ds);

                    // The CPF and CNPJ boxes are filled independently, so a row with both values
                    // fills both boxes.
                    if (orgCpf.Trim() != "")
                    {
                        txtcpf.Text = ConvertValue.ToString("CPF", ds);
                    }

                    if (orgCnpj.Trim() != "")
                    {
                        txtCNPJ.Text = ConvertValue.ToString("CNPJ", ds);
                    }

                    chkProdRural.Checked = ConvertValue.ToBool("PRODUTOR_RURAL", ds);

                    txtrg.Text = ConvertValue.ToString("RG", ds);
                    lblCod.Text = ConvertValue.ToInt("CODCLI", ds).ToString();
                    // Registration and last-change dates are shown as day/month/four-digit year,
                    // the same format used for the birth date below.
                    lblDtCad.Text = ConvertValue.ToDateTime("DTCADAST", ds).ToString("dd/MM/yyyy");
                    lblDtUltimaAtualizacao.Text = ConvertValue.ToDateTime("DTALTERACAO", ds).ToString("dd/MM/yyyy");
                    txtRazaoSocial.Text = ConvertValue.ToString("RAZAOSOCIAL", ds);
                    txtFantasia.Text = ConvertValue.ToString("FANTASIA", ds);
                    txtDtNasc.Text = ConvertValue.ToDateTime("DTNASC", ds).ToString("dd/MM/yyyy");

                    txtEndereco.Text = ConvertValue.ToString("ENDERECO", ds);
                    txtNrCasa.Text = ConvertValue.ToString("NRCASA", ds);

                    txtCobrancaNum.Text = ConvertValue.ToString("NRCASACOBR", ds);
                    txtEntregaNum.Text = ConvertValue.ToString("NRCASAENTR", ds);

                    txtCEP.Text = ConvertValue.ToString("CEP", ds);
                    txtBairro.Text = ConvertValue.ToString("BAIRRO", ds);
                    // The state is set first and upper-cased so CarregarControleMunicipio can load
                    // the city list for it; the city text is assigned only after that list is
                    // loaded.
                    cmbUFCliente.Text = ConvertValue.ToString("ESTADO", ds).ToUpper();
                    CarregarControleMunicipio(cmbUFCliente, cmbMunicipioCliente);
                    cmbMunicipioCliente.Text = ConvertValue.ToString("CIDADE", ds).ToUpper();
                    txtComplemento.Text = ConvertValue.ToString("COMPLEMENTO", ds);

                    txtTelefone1.Text = ConvertValue.ToString("FONE", ds);
                    txtTelefone2.Text = ConvertValue.ToString("FONE2", ds);
                    txtCelular.Text = ConvertValue.ToString("CELULAR", ds);
                    txtFax.Text = ConvertValue.ToString("FAX", ds);
                    txtContato.Text = ConvertValue.ToString("CONTATO", ds);
                    txtReferencia.Text = ConvertValue.ToString("REFERENCIAENDERECO", ds);
                    txtEmail.Text = ConvertValue.ToString("EMAIL", ds);
                    txtWebSite.Text = ConvertValue.ToString("WEBSITE", ds);

                    txtObs.Text = ConvertValue.ToString("OBS", ds);

                    // The stored numeric customer type is passed to SelecionaTipoCli, which
                    // selects the matching entry in the type combo.
                    SelecionaTipoCli(ConvertValue.ToInt("TIPOCLI", ds));


                    // The real password stays in Pass. When it is not empty, both password boxes
                    // show six asterisks instead. When it is empty, both boxes keep whatever they
                    // held.
                    Pass = ConvertValue.ToString("SENHA", ds);
                    txtDocEstrang.Text = ConvertValue.ToString("DOCESTRANGEIRO", ds);


                    if (Pass != "")
                    {                        
                       txtSenha.Text = "******";
                       txtConfirmaSenha.Text = "******";
                    }


                    // The billing and delivery city combos get their text directly, with no call
                    // here to load their lists for the billing or delivery state.
                    txtCobrancaEnd.Text = ConvertValue.ToString("ENDCOBR", ds);
                    cmbUFCobranca.Text = ConvertValue.ToString("ESTADOCOBR", ds).ToUpper();
                    txtCobrancaComplemento.Text = ConvertValue.ToString("COMPLCOBR", ds);
                    cmbMunicipioCobr.Text = ConvertValue.ToString("CIDADECOBR", ds).ToUpper();
                    txtCobrancaCEP.Text = ConvertValue.ToString("CEPCOBR", ds);
                    txtCobrancaBairro.Text = ConvertValue.ToString("BAIRROCOBR", ds);
                    txtEntregaEndereco.Text = ConvertValue.ToString("ENDENTRG", ds);
                    cmbUFEntrg.Text = ConvertValue.ToString("ESTADOENTRG", ds).ToUpper();
                    txtEntregaComplemento.Text = ConvertValue.ToString("COMPLENTRG", ds);
                    cmbMunicipioEntrg.Text = ConvertValue.ToString("CIDADEENTRG", ds).ToUpper();
                    txtEntregaCEP.Text = ConvertValue.ToString("CEPENTRG", ds);
                    txtEntregaBairro.Text = ConvertValue.ToString("BAIRROENTRG", ds);

                    // Limit, balance, signed-account balance and income are shown as the raw
                    // column strings, with no number formatting.
                    txtLimite.Text = ConvertValue.ToString("LIMITECRED", ds);

                    txtSaldo.Text = ConvertValue.ToString("SALDO", ds);
                    txtSaldoCtaAssinada.Text = ConvertValue.ToString("SALDO_CONTA_ASSINADA", ds);
                    txtEmpresa.Text = ConvertValue.ToString("EMPRESA", ds);
                    txtFoneEmpresa.Text = ConvertValue.ToString("FONEEMPR", ds);
                    txtCargo.Text = ConvertValue.ToString("CARGO", ds);
                    txtRenda.Text = ConvertValue.ToString("RENDA", ds);


                    txtNrCartao.Text = ConvertValue.ToString("NRCARTAO", ds);
                    txtDtValidadeCartao.Text = ConvertValue.ToString("DATAVALCARD", ds);
                    txtDiaVctoFaturaCartao.Text = ConvertValue.ToString("DIAVCTOFATCARD", ds);

                    lblPontos.Text = ConvertValue.ToString("PONTOS", ds);

                    txtNumeroInscricaoSuframa.Text = ConvertValue.ToString("INSCRICAO_SUFRAMA", ds);

                    txtDesconto.Text = ConvertValue.ToString("PERCDESC", ds);

                    // The country is selected only when the code is positive and present in the
                    // loaded paises list. Otherwise the combo's current selection is left as it
                    // is.
                    int codPais = ConvertValue.ToInt("CODPAIS", ds);
                    if (codPais > 0 && paises.Exists(p => p.IDPAIS == codPais))
                    {
                        cmbPaises.SelectedValue = codPais;
                    }

                    // The stored zone code is passed to PreencheComboZona, which selects it in the
                    // combo and then overwrites codZonaEntrega with the selected item's code.
                    codZonaEntrega = ConvertValue.ToInt("CODZONA", ds);
                    PreencheComboZona(codZonaEntrega);


                    //FOTO/IMAGEM
                    try
                    {


                        // The photo is read through a stream (as the Checker's client register does), so the
                        // backslash path the program builds opens as the file system sees it. The
                        // image is assigned to pbFoto from a worker thread, not the UI thread.
                        // This catch only covers creating and starting the thread. An exception
                        // inside the lambda is not caught here and does not clear pbFoto.
                        // The path is read here: the worker must not use the form's database
                        // connection while this thread goes on using it.
                        string pathImg = PathImgCliente(null);
                        Thread tFoto = new Thread(() =>
                        {
                            // The whitespace check already covers the null and empty cases. If the
                            // path is blank or the file does not exist, the thread ends and pbFoto
                            // keeps its current image.
                            if (!string.IsNullOrEmpty(pathImg) && !string.IsNullOrWhiteSpace(pathImg) && File.Exists(pathImg))
                            {
                                // Image.FromStream needs its stream for the image's whole life, so
                                // the picture is copied into a new Bitmap and both the stream and
                                // the source image can then be disposed.
                                using (FileStream fs = File.OpenRead(pathImg))
                                using (Image img = Image.FromStream(fs))
                                    pbFoto.Image = new Bitmap(img);
                            }
                        });
                        tFoto.Start();
                    }
                    catch
                    {
                        pbFoto.Image = null;
                    }

                    // Only "S" checks the card-block box. Any other value, including empty,
                    // unchecks it; the customer block, inactive, PDA and barring flags below
                    // follow the same rule.
                    if (ConvertValue.ToString("BLOQCARTAO", ds) == "S")
                    {
                        chkBloquearCartao.Checked = true;
                    }
                    else
                    {
                        chkBloquearCartao.Checked = false;
                    }

                    if (ConvertValue.ToString("BLOQCLI", ds) == "S")
                    {
                        chkBloquearCliente.Checked = true;
                    }
                    else
                    {
                        chkBloquearCliente.Checked = false;
                    }

                    // "F" selects the first entry (index 0). Any other value, such as "J" or an
                    // empty column, selects index 1.
                    if (ConvertValue.ToString("TIPOJURFIS", ds) == "F") cmbTipoPessoa.SelectedIndex = 0;
                    else cmbTipoPessoa.SelectedIndex = 1;

                    if (ConvertValue.ToString("INATIVO", ds) == "S") chkInativo.Checked = true;
                    else chkInativo.Checked = false;

                    if (ConvertValue.ToString("USAPDA", ds) == "S") chkUsarNoPda.Checked = true;
                    else chkUsarNoPda.Checked = false;
                    if (ConvertValue.ToString("PERMITEBARRAR", ds) == "S") chkBarrar.Checked = true;
                    else chkBarrar.Checked = false;

                    txtIE.Text = ConvertValue.ToString("IE", ds);
                    // The loaded IE is copied into the field right after the box is filled, so it
                    // matches the stored value.
                    IE = txtIE.Text;

                    // Runs last, with the INDIE value read at the start, so the indicator is set
                    // after the IE text is in place.
                    CarregarcbxIndIE(indIE);
                }
        }

        private void CarregarHistorico()
        {
            try
            {
                // Clearing first means a customer with no history shows an empty list rather than
                // the previous customer's rows.
                lstItens.Clear();

                #region Carrega Histórico do cliente
                int codCli;
                // If the code label is empty or not numeric, codCli stays 0 and the query looks
                // for CODCLI = 0.
                int.TryParse(lblCod.Text, out codCli);
                // Newest block first, because rows are ordered by block date descending.
                DataSet dsDados = Global.Dados.db.AsDataset(
                        "Select TIPOBLOQUEIO,DTBLOQUEIO,MOTIVOBLOQUEIO,DTDESBLOQUEIO FROM HISTORICOBLOQCLI WHERE CODCLI = " + codCli.ToString() + " ORDER BY DTBLOQUEIO DESC");

               
                
                // Columns are added only when at least one row came back, so a customer with no
                // history leaves the list cleared and without columns.
                if (dsDados.Tables.Count > 0 && dsDados.Tables[0].Rows.Count > 0)
                {
                    lstItens.Clear();
                    lstItens.AddColumn("TIPO", 40);
                    lstItens.AddColumn("DATA BLOQ.", 80);
                    lstItens.AddColumn("MOTIVO", 200);
                    lstItens.AddColumn("DATA DESBLOQ.", 80);                    

                    // Lets pending window messages run so the list can repaint with its new
                    // columns before the rows are added.
                    Application.DoEvents();

                    for (int i = 0; i < dsDados.Tables[0].Rows.Count; i++)
                    {

                        string tipoBloq = "";
                        // Type 1 is shown as "Cartão"; every other value, including 0 or a missing
                        // one, is shown as "Cliente".
                        if (ConvertValue.ToInt("TIPOBLOQUEIO", i, dsDados) == 1)
                        {
                            tipoBloq = "Cartão";
                        }
                        else
                        {
                            tipoBloq = "Cliente";
                        }

                        DateTime dataBloq = ConvertValue.ToDateTime("DTBLOQUEIO", i, dsDados);

                        // The unblock date is read twice: once as a string, to tell whether it is
                        // present, and once as a date, for display.
                        string desbloq = ConvertValue.ToString("DTDESBLOQUEIO", i, dsDados);
                        DateTime dtdesbloq = ConvertValue.ToDateTime("DTDESBLOQUEIO", i, dsDados);


                        // A block that is still active has no unblock date, so the last column
                        // stays blank instead of showing a formatted default date. For example, an
                        // empty DTDESBLOQUEIO gives "", while a stored date is shown as dd/MM/yy.
                        if (desbloq == "")
                        {
                            lstItens.AddItems(new string[]
                                {tipoBloq,
                                    dataBloq.ToString("dd/MM/yy"),
                                    ConvertValue.ToString("MOTIVOBLOQUEIO", i, dsDados),
                                    desbloq});
                        }
                        else
                        {
                            lstItens.AddItems(new string[]
                                {tipoBloq,
                                    dataBloq.ToString("dd/MM/yy"),
                                    ConvertValue.ToString("MOTIVOBLOQUEIO", i, dsDados),
                                    dtdesbloq.ToString("dd/MM/yy")});
                        }
                    }
                }
                #endregion
            }
            catch (Exception ex)
            {
                // Failures are only logged, not shown to the user; rows added before the failure
                // stay in the list.
                Global.logEv.Save("Erro ao carregar histórico do cliente! \nSrc: " + ex.Source, ex);
            }

        }


        ///
        /// Rotina para Preencher o combo de zona de entrega para o cliente
        ///
        private void PreencheComboZona(int oCodZona)
        {
            try
            {
                // Only zones with INATIVO = 'N' are offered.
                string sql = "SELECT * FROM CDZONAS WHERE INATIVO = 'N'";
                DataSet dsConsulta = Global.Dados.db.AsDataset(sql);

                if (dsConsulta.Tables.Count > 0)
                {
                    if (dsConsulta.Tables[0].Rows.Count > 0)
                    {
                        // The items are replaced only when at least one active zone exists. With
                        // none, the old items and codZonaEntrega stay as they were.
                        cmbZonaEntrega.Items.Clear();
                        // Placeholder entry with code -1 at index 0; it is the fallback selection
                        // whenever no real zone matches.
                        cmbZonaEntrega.Items.Add(new DadosZona(-1, "<SELECIONE UMA ZONA>"));

                        for (int posicao = 0; posicao < dsConsulta.Tables[0].Rows.Count; posicao++)
                        {
                            cmbZonaEntrega.Items.Add(new DadosZona(ConvertValue.ToInt("CODZONA", posicao, dsConsulta),
                                ConvertValue.ToString("DESCRICAO", posicao, dsConsulta)));
                        }

                        // Always true at this point, because the placeholder was just added.
                        if (cmbZonaEntrega.Items.Count > 0)
                        {
                            // Code 0 means no zone stored, so the placeholder is selected and
                            // codZonaEntrega becomes -1. For example, a stored CODZONA of 0 ends
                            // as -1 after this method.
                            if (oCodZona == 0)
                            {
                                cmbZonaEntrega.SelectedIndex = 0;
                            }
                            else
                            {
                                // Linear search by zone code; the first matching item is selected.
                                for (int i = 0; i < cmbZonaEntrega.Items.Count; i++)
                                {
                                    if (((DadosZona)cmbZonaEntrega.Items[i]).CodZona == oCodZona)
                                    {
                                        cmbZonaEntrega.SelectedIndex = i;
                                        break;
                                    }
                                }
                                // A stored code that is not among the active zones (for example, a
                                // zone since made inactive) falls back to the placeholder, so
                                // codZonaEntrega again becomes -1.
                                if (cmbZonaEntrega.SelectedIndex == -1) { cmbZonaEntrega.SelectedIndex = 0; }
                            }

                            // The field always ends as the code of the selected item, never the
                            // raw stored code unless that zone was found.
                            codZonaEntrega = ((DadosZona)cmbZonaEntrega.SelectedItem).CodZona;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Errors are logged only; the combo and codZonaEntrega keep whatever state they
                // reached.
                Global.logEv.Save("Houve uma falha ao preencher o combo de zona de entrga! \nSrc: " + ex.Source, ex);
            }
        }

        /// <summary>
        /// Valida Inscrição Estadual
        /// </summary>
        /// <returns></returns>
        private bool ValidaInscricaoEstadual()
        {
            try
            {
                // When no check is required, any IE text is accepted.
                if (deveValidarInscricaoEstadual())
                {
                    // Indicator index 2 with an empty IE is accepted, so that indicator does not
                    // require a number.
                    if (cbxIndIE.SelectedIndex == 2 &&String.IsNullOrEmpty(txtIE.Text))
                    {
                        return true;
                    }

                    // A filled IE is checked by Utils.ValidIE against the main address state, so
                    // it must be read together with cmbUFCliente. For example, the same number can
                    // pass for one state and fail for another.
                    if (!String.IsNullOrEmpty(txtIE.Text))
                    {
                        string estado = cmbUFCliente.Text;
                        string textoIE = txtIE.Text;
                        bool validIE = Functions.Utils.ValidIE(textoIE, estado);

                        return validIE;
                    }
                    else { return false; }
                }
                else
                {
                    return true;
                }
                
            }
            catch (Exception ex)
            {
                // An exception is logged and the IE is treated as valid, so an error during the
                // check does not block saving.
                Global.logEv.Save("Erro ao validar Inscrição Estadual \nSrc: " + ex.Source, ex);
                return true;
            }
        }

        private bool deveValidarInscricaoEstadual()
        {
            try
            {
                // Validation applies only while the IE box is enabled; when it is disabled, the
                // answer is false whatever the parameter says.
                if (txtIE.Enabled)
                {
                    // The ValidaIE parameter decides for an enabled IE box.
                    if (par.Geral.ValidaIE)
                        return true;
                    else
                        return false;
                }
                else
                {
                    return false;
                }
            }
            catch (Exception ex)
            {
                Global.logEv.Save("Erro ao determinar a necessidade de validar Inscrição Estadual \nSrc: " + ex.Source, ex);
                // On an exception the method answers that validation is needed, which sends
                // ValidaInscricaoEstadual into its checks.
                return true;
            }
        }
    }
}
