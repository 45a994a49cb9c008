using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using ReportsIII;
using Draberix.Models;
using Draberix.Models.Operacoes;
using Draberix;
using Draberix.Resources;
using Draberix.Data;
using Draberix.Functions;
using Draberix.Params;
using Draberix.Controls;
using Draberix.Forms;
using Draberix.Help;
using Draberix.Security;
using Draberix.Log_Events;
using Draberix.Dialog;
using Draberix.Solus.Entity;
using Draberix.Solus.Clientes;
using Draberix.Solus.Param;
using Draberix.Solus.Produtos;

namespace Draberix.Solus
{
	public partial class frmCliente : mdlBaseEdit
	{
		/// <summary>
		/// The SetChildIndex calls run last-to-first so tbGeneral ends as the first tab; layout
		/// stays suspended until every control is added.
		/// </summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmCliente));
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.label39 = new System.Windows.Forms.Label();
            this.label38 = new System.Windows.Forms.Label();
            this.panel3 = new System.Windows.Forms.Panel();
            this.cmbMunicipioEntrg = new Draberix.Controls.talsatorCombobox(this.components);
            this.cmbUFEntrg = new Draberix.Controls.talsatorCombobox(this.components);
            this.label60 = new System.Windows.Forms.Label();
            this.txtEntregaNum = new Draberix.Controls.talsatorTextBox(this.components);
            this.label52 = new System.Windows.Forms.Label();
            this.cmbZonaEntrega = new Draberix.Controls.talsatorCombobox(this.components);
            this.txtEntregaCEP = new Draberix.Controls.talsatorMaskedTextBox(this.components);
            this.btnEntregaCopyEndereco = new System.Windows.Forms.Button();
            this.label31 = new System.Windows.Forms.Label();
            this.label30 = new System.Windows.Forms.Label();
            this.label29 = new System.Windows.Forms.Label();
            this.label28 = new System.Windows.Forms.Label();
            this.label27 = new System.Windows.Forms.Label();
            this.label26 = new System.Windows.Forms.Label();
            this.txtEntregaComplemento = new Draberix.Controls.talsatorTextBox(this.components);
            this.txtEntregaBairro = new Draberix.Controls.talsatorTextBox(this.components);
            this.txtEntregaEndereco = new Draberix.Controls.talsatorTextBox(this.components);
            this.panel2 = new System.Windows.Forms.Panel();
            this.panel1 = new System.Windows.Forms.Panel();
            this.cmbMunicipioCobr = new Draberix.Controls.talsatorCombobox(this.components);
            this.cmbUFCobranca = new Draberix.Controls.talsatorCombobox(this.components);
            this.label50 = new System.Windows.Forms.Label();
            this.txtCobrancaNum = new Draberix.Controls.talsatorTextBox(this.components);
            this.txtCobrancaCEP = new Draberix.Controls.talsatorMaskedTextBox(this.components);
            this.btnCobrancaCopyEndereco = new System.Windows.Forms.Button();
            this.label37 = new System.Windows.Forms.Label();
            this.label36 = new System.Windows.Forms.Label();
            this.label35 = new System.Windows.Forms.Label();
            this.label34 = new System.Windows.Forms.Label();
            this.label33 = new System.Windows.Forms.Label();
            this.label32 = new System.Windows.Forms.Label();
            this.txtCobrancaComplemento = new Draberix.Controls.talsatorTextBox(this.components);
            this.txtCobrancaBairro = new Draberix.Controls.talsatorTextBox(this.components);
            this.txtCobrancaEnd = new Draberix.Controls.talsatorTextBox(this.components);
            this.tabPage2 = new System.Windows.Forms.TabPage();
            this.label64 = new System.Windows.Forms.Label();
            this.txtSaldoCtaAssinada = new Draberix.Controls.talsatorTextBox(this.components);
            this.label49 = new System.Windows.Forms.Label();
            this.lstItens = new Draberix.Controls.talsatorListview();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.lstSolicitacoes = new Draberix.Controls.talsatorListview();
            this.chkBloquearCliente = new System.Windows.Forms.CheckBox();
            this.chkBloquearCartao = new System.Windows.Forms.CheckBox();
            this.txtConfirmaSenha = new Draberix.Controls.talsatorTextBox(this.components);
            this.label54 = new System.Windows.Forms.Label();
            this.txtSenha = new Draberix.Controls.talsatorTextBox(this.components);
            this.label11 = new System.Windows.Forms.Label();
            this.txtDiaVctoFaturaCartao = new Draberix.Controls.talsatorTextBox(this.components);
            this.txtDtValidadeCartao = new Draberix.Controls.talsatorTextBox(this.components);
            this.chkBarrar = new System.Windows.Forms.CheckBox();
            this.label48 = new System.Windows.Forms.Label();
            this.label47 = new System.Windows.Forms.Label();
            this.label46 = new System.Windows.Forms.Label();
            this.label45 = new System.Windows.Forms.Label();
            this.label44 = new System.Windows.Forms.Label();
            this.label43 = new System.Windows.Forms.Label();
            this.label42 = new System.Windows.Forms.Label();
            this.label41 = new System.Windows.Forms.Label();
            this.label40 = new System.Windows.Forms.Label();
            this.txtNrCartao = new Draberix.Controls.talsatorTextBox(this.components);
            this.txtRenda = new Draberix.Controls.talsatorTextBox(this.components);
            this.txtFoneEmpresa = new Draberix.Controls.talsatorTextBox(this.components);
            this.txtEmpresa = new Draberix.Controls.talsatorTextBox(this.components);
            this.txtCargo = new Draberix.Controls.talsatorTextBox(this.components);
            this.txtSaldo = new Draberix.Controls.talsatorTextBox(this.components);
            this.txtLimite = new Draberix.Controls.talsatorTextBox(this.components);
            this.tbInfoComp = new System.Windows.Forms.TabPage();
            this.groupBox8 = new System.Windows.Forms.GroupBox();
            this.txtDesconto = new Draberix.Controls.talsatorTextBox(this.components);
            this.label68 = new System.Windows.Forms.Label();
            this.btnCapturar = new System.Windows.Forms.Button();
            this.gpWebcam = new System.Windows.Forms.GroupBox();
            this.lbStatusWebcam = new System.Windows.Forms.Label();
            this.pbWebcam = new System.Windows.Forms.PictureBox();
            this.groupBox6 = new System.Windows.Forms.GroupBox();
            this.lblPontos = new System.Windows.Forms.Label();
            this.label61 = new System.Windows.Forms.Label();
            this.groupBox5 = new System.Windows.Forms.GroupBox();
            this.pbFoto = new System.Windows.Forms.PictureBox();
            this.label1 = new System.Windows.Forms.Label();
            this.lblCod = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.lblDtCad = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.lblDtUltimaAtualizacao = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this.cmbTipoCliente = new Draberix.Controls.talsatorCombobox(this.components);
            this.cmbTipoPessoa = new Draberix.Controls.talsatorCombobox(this.components);
            this.label9 = new System.Windows.Forms.Label();
            this.txtRazaoSocial = new Draberix.Controls.talsatorTextBox(this.components);
            this.txtFantasia = new Draberix.Controls.talsatorTextBox(this.components);
            this.label10 = new System.Windows.Forms.Label();
            this.lblDataNascFund = new System.Windows.Forms.Label();
            this.txtEndereco = new Draberix.Controls.talsatorTextBox(this.components);
            this.label12 = new System.Windows.Forms.Label();
            this.label13 = new System.Windows.Forms.Label();
            this.txtBairro = new Draberix.Controls.talsatorTextBox(this.components);
            this.txtComplemento = new Draberix.Controls.talsatorTextBox(this.components);
            this.label14 = new System.Windows.Forms.Label();
            this.label15 = new System.Windows.Forms.Label();
            this.label16 = new System.Windows.Forms.Label();
            this.label17 = new System.Windows.Forms.Label();
            this.txtTelefone1 = new Draberix.Controls.talsatorTextBox(this.components);
            this.txtTelefone2 = new Draberix.Controls.talsatorTextBox(this.components);
            this.txtCelular = new Draberix.Controls.talsatorTextBox(this.components);
            this.txtFax = new Draberix.Controls.talsatorTextBox(this.components);
            this.label18 = new System.Windows.Forms.Label();
            this.label19 = new System.Windows.Forms.Label();
            this.label20 = new System.Windows.Forms.Label();
            this.label21 = new System.Windows.Forms.Label();
            this.txtContato = new Draberix.Controls.talsatorTextBox(this.components);
            this.txtEmail = new Draberix.Controls.talsatorTextBox(this.components);
            this.label22 = new System.Windows.Forms.Label();
            this.label23 = new System.Windows.Forms.Label();
            this.txtWebSite = new Draberix.Controls.talsatorTextBox(this.components);
            this.txtObs = new Draberix.Controls.talsatorTextBox(this.components);
            this.label24 = new System.Windows.Forms.Label();
            this.label25 = new System.Windows.Forms.Label();
            this.chkInativo = new System.Windows.Forms.CheckBox();
            this.txtIE = new Draberix.Controls.talsatorTextBox(this.components);
            this.txtrg = new Draberix.Controls.talsatorTextBox(this.components);
            this.label2 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.label51 = new System.Windows.Forms.Label();
            this.txtCNPJ = new Draberix.Controls.talsatorMaskedTextBox(this.components);
            this.txtCEP = new Draberix.Controls.talsatorMaskedTextBox(this.components);
            this.txtcpf = new Draberix.Controls.talsatorMaskedTextBox(this.components);
            this.txtDtNasc = new Draberix.Controls.talsatorTextBox(this.components);
            this.chkUsarNoPda = new System.Windows.Forms.CheckBox();
            this.txtReferencia = new Draberix.Controls.talsatorTextBox(this.components);
            this.label53 = new System.Windows.Forms.Label();
            this.tabVincVendedor = new System.Windows.Forms.TabPage();
            this.groupBox4 = new System.Windows.Forms.GroupBox();
            this.lblNomeVendedor = new System.Windows.Forms.Label();
            this.txtCodVendedor = new Draberix.Controls.talsatorTextBox(this.components);
            this.btnProcuraVendedor = new System.Windows.Forms.Button();
            this.label56 = new System.Windows.Forms.Label();
            this.label57 = new System.Windows.Forms.Label();
            this.btnRemoverVendedor = new System.Windows.Forms.Button();
            this.btnAdicionarVendedor = new System.Windows.Forms.Button();
            this.lstVendedores = new Draberix.Controls.talsatorListview();
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.adicionarVendedorToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.removerVendedorToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.tbDependente = new System.Windows.Forms.TabPage();
            this.btnAdicionarDependente = new System.Windows.Forms.Button();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.cmbTipoDependente = new Draberix.Controls.talsatorCombobox(this.components);
            this.txtCodDependente = new Draberix.Controls.talsatorTextBox(this.components);
            this.label59 = new System.Windows.Forms.Label();
            this.btnPesquisaDependente = new System.Windows.Forms.Button();
            this.label55 = new System.Windows.Forms.Label();
            this.lblDescricaoDepedente = new System.Windows.Forms.Label();
            this.label58 = new System.Windows.Forms.Label();
            this.lstDependentes = new Draberix.Controls.talsatorListview();
            this.lblInformativoCliPrincipal = new System.Windows.Forms.Label();
            this.lblClientePrincipal = new System.Windows.Forms.Label();
            this.lblCodClientePrincipal = new System.Windows.Forms.Label();
            this.txtNrCasa = new Draberix.Controls.talsatorTextBox(this.components);
            this.lblNrCasa = new System.Windows.Forms.Label();
            this.cmbUFCliente = new Draberix.Controls.talsatorCombobox(this.components);
            this.cmbMunicipioCliente = new Draberix.Controls.talsatorCombobox(this.components);
            this.zenraTix = new ZenraTix.ZenraTix();
            this.cmbPaises = new Draberix.Controls.talsatorCombobox(this.components);
            this.label62 = new System.Windows.Forms.Label();
            this.label63 = new System.Windows.Forms.Label();
            this.txtNumeroInscricaoSuframa = new Draberix.Controls.talsatorTextBox(this.components);
            this.btnHelpSped = new System.Windows.Forms.Button();
            this.btnRemoverVincCliPrincipal = new System.Windows.Forms.Button();
            this.btnCriarTipoCliente = new System.Windows.Forms.Button();
            this.chkProdRural = new System.Windows.Forms.CheckBox();
            this.cbxIndIE = new Draberix.Controls.talsatorCombobox(this.components);
            this.lblIndIE = new System.Windows.Forms.Label();
            this.lblDocEstrang = new System.Windows.Forms.Label();
            this.txtDocEstrang = new Draberix.Controls.talsatorTextBox(this.components);
            this.tbGeneral.SuspendLayout();
            this.tcEdit.SuspendLayout();
            this.tabPage1.SuspendLayout();
            this.panel3.SuspendLayout();
            this.panel1.SuspendLayout();
            this.tabPage2.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.tbInfoComp.SuspendLayout();
            this.groupBox8.SuspendLayout();
            this.gpWebcam.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbWebcam)).BeginInit();
            this.groupBox6.SuspendLayout();
            this.groupBox5.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbFoto)).BeginInit();
            this.tabVincVendedor.SuspendLayout();
            this.groupBox4.SuspendLayout();
            this.contextMenuStrip1.SuspendLayout();
            this.tbDependente.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.SuspendLayout();
            // 
            // tbGeneral
            // 
            this.tbGeneral.Controls.Add(this.lblDocEstrang);
            this.tbGeneral.Controls.Add(this.txtDocEstrang);
            this.tbGeneral.Controls.Add(this.cbxIndIE);
            this.tbGeneral.Controls.Add(this.lblIndIE);
            this.tbGeneral.Controls.Add(this.chkProdRural);
            this.tbGeneral.Controls.Add(this.label63);
            this.tbGeneral.Controls.Add(this.txtNumeroInscricaoSuframa);
            this.tbGeneral.Controls.Add(this.cmbPaises);
            this.tbGeneral.Controls.Add(this.label62);
            this.tbGeneral.Controls.Add(this.btnRemoverVincCliPrincipal);
            this.tbGeneral.Controls.Add(this.lblCodClientePrincipal);
            this.tbGeneral.Controls.Add(this.txtComplemento);
            this.tbGeneral.Controls.Add(this.cmbMunicipioCliente);
            this.tbGeneral.Controls.Add(this.txtCEP);
            this.tbGeneral.Controls.Add(this.label13);
            this.tbGeneral.Controls.Add(this.cmbUFCliente);
            this.tbGeneral.Controls.Add(this.lblClientePrincipal);
            this.tbGeneral.Controls.Add(this.lblNrCasa);
            this.tbGeneral.Controls.Add(this.label14);
            this.tbGeneral.Controls.Add(this.lblInformativoCliPrincipal);
            this.tbGeneral.Controls.Add(this.label16);
            this.tbGeneral.Controls.Add(this.txtEndereco);
            this.tbGeneral.Controls.Add(this.txtNrCasa);
            this.tbGeneral.Controls.Add(this.chkUsarNoPda);
            this.tbGeneral.Controls.Add(this.label12);
            this.tbGeneral.Controls.Add(this.txtDtNasc);
            this.tbGeneral.Controls.Add(this.label17);
            this.tbGeneral.Controls.Add(this.txtcpf);
            this.tbGeneral.Controls.Add(this.txtCNPJ);
            this.tbGeneral.Controls.Add(this.label51);
            this.tbGeneral.Controls.Add(this.label6);
            this.tbGeneral.Controls.Add(this.label4);
            this.tbGeneral.Controls.Add(this.label2);
            this.tbGeneral.Controls.Add(this.txtrg);
            this.tbGeneral.Controls.Add(this.txtIE);
            this.tbGeneral.Controls.Add(this.chkInativo);
            this.tbGeneral.Controls.Add(this.label25);
            this.tbGeneral.Controls.Add(this.label24);
            this.tbGeneral.Controls.Add(this.txtObs);
            this.tbGeneral.Controls.Add(this.txtWebSite);
            this.tbGeneral.Controls.Add(this.label53);
            this.tbGeneral.Controls.Add(this.label23);
            this.tbGeneral.Controls.Add(this.label22);
            this.tbGeneral.Controls.Add(this.txtReferencia);
            this.tbGeneral.Controls.Add(this.txtEmail);
            this.tbGeneral.Controls.Add(this.txtContato);
            this.tbGeneral.Controls.Add(this.label21);
            this.tbGeneral.Controls.Add(this.label20);
            this.tbGeneral.Controls.Add(this.label19);
            this.tbGeneral.Controls.Add(this.label18);
            this.tbGeneral.Controls.Add(this.txtFax);
            this.tbGeneral.Controls.Add(this.txtCelular);
            this.tbGeneral.Controls.Add(this.txtTelefone2);
            this.tbGeneral.Controls.Add(this.txtTelefone1);
            this.tbGeneral.Controls.Add(this.label15);
            this.tbGeneral.Controls.Add(this.txtBairro);
            this.tbGeneral.Controls.Add(this.lblDataNascFund);
            this.tbGeneral.Controls.Add(this.label10);
            this.tbGeneral.Controls.Add(this.txtFantasia);
            this.tbGeneral.Controls.Add(this.txtRazaoSocial);
            this.tbGeneral.Controls.Add(this.label9);
            this.tbGeneral.Controls.Add(this.cmbTipoPessoa);
            this.tbGeneral.Controls.Add(this.btnCriarTipoCliente);
            this.tbGeneral.Controls.Add(this.cmbTipoCliente);
            this.tbGeneral.Controls.Add(this.label8);
            this.tbGeneral.Controls.Add(this.label7);
            this.tbGeneral.Controls.Add(this.lblDtUltimaAtualizacao);
            this.tbGeneral.Controls.Add(this.label5);
            this.tbGeneral.Controls.Add(this.lblDtCad);
            this.tbGeneral.Controls.Add(this.label3);
            this.tbGeneral.Controls.Add(this.lblCod);
            this.tbGeneral.Controls.Add(this.label1);
            this.tbGeneral.Size = new System.Drawing.Size(693, 476);
            // 
            // tcEdit
            // 
            this.tcEdit.Controls.Add(this.tabPage1);
            this.tcEdit.Controls.Add(this.tabPage2);
            this.tcEdit.Controls.Add(this.tabVincVendedor);
            this.tcEdit.Controls.Add(this.tbDependente);
            this.tcEdit.Controls.Add(this.tbInfoComp);
            this.tcEdit.Location = new System.Drawing.Point(9, 9);
            this.tcEdit.Size = new System.Drawing.Size(701, 502);
            this.tcEdit.TabIndex = 0;
            this.tcEdit.SelectedIndexChanged += new System.EventHandler(this.tcEdit_SelectedIndexChanged);
            this.tcEdit.Controls.SetChildIndex(this.tbInfoComp, 0);
            this.tcEdit.Controls.SetChildIndex(this.tbDependente, 0);
            this.tcEdit.Controls.SetChildIndex(this.tabVincVendedor, 0);
            this.tcEdit.Controls.SetChildIndex(this.tabPage2, 0);
            this.tcEdit.Controls.SetChildIndex(this.tabPage1, 0);
            this.tcEdit.Controls.SetChildIndex(this.tbGeneral, 0);
            // 
            // btnCancelar
            // 
            this.btnCancelar.Location = new System.Drawing.Point(618, 519);
            this.btnCancelar.TabIndex = 2;
            // 
            // btnConfirmar
            // 
            this.btnConfirmar.Location = new System.Drawing.Point(522, 519);
            this.btnConfirmar.TabIndex = 1;
            // 
            // tabPage1
            // 
            this.tabPage1.Controls.Add(this.label39);
            this.tabPage1.Controls.Add(this.label38);
            this.tabPage1.Controls.Add(this.panel3);
            this.tabPage1.Controls.Add(this.panel2);
            this.tabPage1.Controls.Add(this.panel1);
            this.tabPage1.Location = new System.Drawing.Point(4, 22);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage1.Size = new System.Drawing.Size(693, 476);
            this.tabPage1.TabIndex = 1;
            this.tabPage1.Text = "Entrega/Cobrança";
            this.tabPage1.UseVisualStyleBackColor = true;
            // 
            // label39
            // 
            this.label39.AutoSize = true;
            this.label39.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label39.Location = new System.Drawing.Point(269, 14);
            this.label39.Name = "label39";
            this.label39.Size = new System.Drawing.Size(137, 13);
            this.label39.TabIndex = 0;
            this.label39.Text = "Endereço de Cobrança";
            // 
            // label38
            // 
            this.label38.AutoSize = true;
            this.label38.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label38.Location = new System.Drawing.Point(269, 173);
            this.label38.Name = "label38";
            this.label38.Size = new System.Drawing.Size(127, 13);
            this.label38.TabIndex = 3;
            this.label38.Text = "Endereço de Entrega";
            // 
            // panel3
            // 
            this.panel3.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.panel3.Controls.Add(this.cmbMunicipioEntrg);
            this.panel3.Controls.Add(this.cmbUFEntrg);
            this.panel3.Controls.Add(this.label60);
            this.panel3.Controls.Add(this.txtEntregaNum);
            this.panel3.Controls.Add(this.label52);
            this.panel3.Controls.Add(this.cmbZonaEntrega);
            this.panel3.Controls.Add(this.txtEntregaCEP);
            this.panel3.Controls.Add(this.btnEntregaCopyEndereco);
            this.panel3.Controls.Add(this.label31);
            this.panel3.Controls.Add(this.label30);
            this.panel3.Controls.Add(this.label29);
            this.panel3.Controls.Add(this.label28);
            this.panel3.Controls.Add(this.label27);
            this.panel3.Controls.Add(this.label26);
            this.panel3.Controls.Add(this.txtEntregaComplemento);
            this.panel3.Controls.Add(this.txtEntregaBairro);
            this.panel3.Controls.Add(this.txtEntregaEndereco);
            this.panel3.Location = new System.Drawing.Point(6, 189);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(668, 146);
            this.panel3.TabIndex = 4;
            // 
            // cmbMunicipioEntrg
            // 
            this.cmbMunicipioEntrg.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
            this.cmbMunicipioEntrg.FormattingEnabled = true;
            this.cmbMunicipioEntrg.Location = new System.Drawing.Point(243, 71);
            this.cmbMunicipioEntrg.MaxLength = 40;
            this.cmbMunicipioEntrg.Name = "cmbMunicipioEntrg";
            this.cmbMunicipioEntrg.SelectedColor = System.Drawing.SystemColors.Info;
            this.cmbMunicipioEntrg.Size = new System.Drawing.Size(228, 21);
            this.cmbMunicipioEntrg.TabIndex = 11;
            this.cmbMunicipioEntrg.UnSelectedColor = System.Drawing.SystemColors.Window;
            // 
            // cmbUFEntrg
            // 
            this.cmbUFEntrg.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.Suggest;
            this.cmbUFEntrg.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
            this.cmbUFEntrg.FormattingEnabled = true;
            this.cmbUFEntrg.Location = new System.Drawing.Point(179, 71);
            this.cmbUFEntrg.Name = "cmbUFEntrg";
            this.cmbUFEntrg.SelectedColor = System.Drawing.SystemColors.Info;
            this.cmbUFEntrg.Size = new System.Drawing.Size(57, 21);
            this.cmbUFEntrg.TabIndex = 9;
            this.cmbUFEntrg.UnSelectedColor = System.Drawing.SystemColors.Window;
            this.cmbUFEntrg.Leave += new System.EventHandler(this.cmbUFEntrg_Leave);
            // 
            // label60
            // 
            this.label60.AutoSize = true;
            this.label60.Location = new System.Drawing.Point(352, 13);
            this.label60.Name = "label60";
            this.label60.Size = new System.Drawing.Size(47, 13);
            this.label60.TabIndex = 2;
            this.label60.Text = "Número:";
            // 
            // txtEntregaNum
            // 
            this.txtEntregaNum.AsDateTime = new System.DateTime(2017, 10, 28, 14, 45, 1, 923);
            this.txtEntregaNum.AsDecimal = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.txtEntregaNum.DestacaValorNegativo = false;
            this.txtEntregaNum.Location = new System.Drawing.Point(355, 28);
            this.txtEntregaNum.MaxLength = 20;
            this.txtEntregaNum.Name = "txtEntregaNum";
            this.txtEntregaNum.SelectedColor = System.Drawing.SystemColors.Info;
            this.txtEntregaNum.Size = new System.Drawing.Size(72, 20);
            this.txtEntregaNum.TabIndex = 3;
            this.txtEntregaNum.UnSelectedColor = System.Drawing.SystemColors.Window;
            this.txtEntregaNum.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtEntregaNum_KeyPress);
            // 
            // label52
            // 
            this.label52.AutoSize = true;
            this.label52.Location = new System.Drawing.Point(5, 98);
            this.label52.Name = "label52";
            this.label52.Size = new System.Drawing.Size(90, 13);
            this.label52.TabIndex = 15;
            this.label52.Text = "Zona de Entrega:";
            // 
            // cmbZonaEntrega
            // 
            this.cmbZonaEntrega.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbZonaEntrega.FormattingEnabled = true;
            this.cmbZonaEntrega.Location = new System.Drawing.Point(8, 114);
            this.cmbZonaEntrega.Name = "cmbZonaEntrega";
            this.cmbZonaEntrega.SelectedColor = System.Drawing.SystemColors.Info;
            this.cmbZonaEntrega.Size = new System.Drawing.Size(228, 21);
            this.cmbZonaEntrega.TabIndex = 16;
            this.cmbZonaEntrega.UnSelectedColor = System.Drawing.SystemColors.Window;
            // 
            // txtEntregaCEP
            // 
            this.txtEntregaCEP.Location = new System.Drawing.Point(477, 71);
            this.txtEntregaCEP.Mask = "99999-999";
            this.txtEntregaCEP.Name = "txtEntregaCEP";
            this.txtEntregaCEP.SelectedColor = System.Drawing.SystemColors.Info;
            this.txtEntregaCEP.Size = new System.Drawing.Size(74, 20);
            this.txtEntregaCEP.TabIndex = 13;
            this.txtEntregaCEP.UnSelectedColor = System.Drawing.SystemColors.Window;
            // 
            // btnEntregaCopyEndereco
            // 
            this.btnEntregaCopyEndereco.Location = new System.Drawing.Point(558, 56);
            this.btnEntregaCopyEndereco.Name = "btnEntregaCopyEndereco";
            this.btnEntregaCopyEndereco.Size = new System.Drawing.Size(97, 36);
            this.btnEntregaCopyEndereco.TabIndex = 14;
            this.btnEntregaCopyEndereco.Text = "C&opiar Endereço de geral";
            this.btnEntregaCopyEndereco.UseVisualStyleBackColor = true;
            this.btnEntregaCopyEndereco.Click += new System.EventHandler(this.btnEntregaCopyEndereco_Click);
            // 
            // label31
            // 
            this.label31.AutoSize = true;
            this.label31.Location = new System.Drawing.Point(433, 12);
            this.label31.Name = "label31";
            this.label31.Size = new System.Drawing.Size(74, 13);
            this.label31.TabIndex = 4;
            this.label31.Text = "Complemento:";
            // 
            // label30
            // 
            this.label30.AutoSize = true;
            this.label30.Location = new System.Drawing.Point(176, 56);
            this.label30.Name = "label30";
            this.label30.Size = new System.Drawing.Size(24, 13);
            this.label30.TabIndex = 8;
            this.label30.Text = "UF:";
            // 
            // label29
            // 
            this.label29.AutoSize = true;
            this.label29.Location = new System.Drawing.Point(474, 55);
            this.label29.Name = "label29";
            this.label29.Size = new System.Drawing.Size(31, 13);
            this.label29.TabIndex = 12;
            this.label29.Text = "CEP:";
            // 
            // label28
            // 
            this.label28.AutoSize = true;
            this.label28.Location = new System.Drawing.Point(5, 55);
            this.label28.Name = "label28";
            this.label28.Size = new System.Drawing.Size(37, 13);
            this.label28.TabIndex = 6;
            this.label28.Text = "Bairro:";
            // 
            // label27
            // 
            this.label27.AutoSize = true;
            this.label27.Location = new System.Drawing.Point(242, 56);
            this.label27.Name = "label27";
            this.label27.Size = new System.Drawing.Size(57, 13);
            this.label27.TabIndex = 10;
            this.label27.Text = "Município:";
            // 
            // label26
            // 
            this.label26.AutoSize = true;
            this.label26.Location = new System.Drawing.Point(5, 13);
            this.label26.Name = "label26";
            this.label26.Size = new System.Drawing.Size(56, 13);
            this.label26.TabIndex = 0;
            this.label26.Text = "Endereço:";
            // 
            // txtEntregaComplemento
            // 
            this.txtEntregaComplemento.AsDateTime = new System.DateTime(2017, 10, 28, 14, 45, 1, 953);
            this.txtEntregaComplemento.AsDecimal = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.txtEntregaComplemento.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            this.txtEntregaComplemento.DestacaValorNegativo = false;
            this.txtEntregaComplemento.Location = new System.Drawing.Point(435, 28);
            this.txtEntregaComplemento.MaxLength = 400;
            this.txtEntregaComplemento.Name = "txtEntregaComplemento";
            this.txtEntregaComplemento.SelectedColor = System.Drawing.SystemColors.Info;
            this.txtEntregaComplemento.Size = new System.Drawing.Size(220, 20);
            this.txtEntregaComplemento.TabIndex = 5;
            this.txtEntregaComplemento.UnSelectedColor = System.Drawing.SystemColors.Window;
            // 
            // txtEntregaBairro
            // 
            this.txtEntregaBairro.AsDateTime = new System.DateTime(2017, 10, 28, 14, 45, 1, 957);
            this.txtEntregaBairro.AsDecimal = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.txtEntregaBairro.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            this.txtEntregaBairro.DestacaValorNegativo = false;
            this.txtEntregaBairro.Location = new System.Drawing.Point(8, 71);
            this.txtEntregaBairro.MaxLength = 25;
            this.txtEntregaBairro.Name = "txtEntregaBairro";
            this.txtEntregaBairro.SelectedColor = System.Drawing.SystemColors.Info;
            this.txtEntregaBairro.Size = new System.Drawing.Size(165, 20);
            this.txtEntregaBairro.TabIndex = 7;
            this.txtEntregaBairro.UnSelectedColor = System.Drawing.SystemColors.Window;
            // 
            // txtEntregaEndereco
            // 
            this.txtEntregaEndereco.AsDateTime = new System.DateTime(2017, 10, 28, 14, 45, 1, 960);
            this.txtEntregaEndereco.AsDecimal = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.txtEntregaEndereco.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            this.txtEntregaEndereco.DestacaValorNegativo = false;
            this.txtEntregaEndereco.Location = new System.Drawing.Point(8, 28);
            this.txtEntregaEndereco.MaxLength = 60;
            this.txtEntregaEndereco.Name = "txtEntregaEndereco";
            this.txtEntregaEndereco.SelectedColor = System.Drawing.SystemColors.Info;
            this.txtEntregaEndereco.Size = new System.Drawing.Size(340, 20);
            this.txtEntregaEndereco.TabIndex = 1;
            this.txtEntregaEndereco.UnSelectedColor = System.Drawing.SystemColors.Window;
            // 
            // panel2
            // 
            this.panel2.BackColor = System.Drawing.SystemColors.ControlDarkDark;
            this.panel2.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.panel2.Location = new System.Drawing.Point(16, 155);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(642, 5);
            this.panel2.TabIndex = 2;
            // 
            // panel1
            // 
            this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.panel1.Controls.Add(this.cmbMunicipioCobr);
            this.panel1.Controls.Add(this.cmbUFCobranca);
            this.panel1.Controls.Add(this.label50);
            this.panel1.Controls.Add(this.txtCobrancaNum);
            this.panel1.Controls.Add(this.txtCobrancaCEP);
            this.panel1.Controls.Add(this.btnCobrancaCopyEndereco);
            this.panel1.Controls.Add(this.label37);
            this.panel1.Controls.Add(this.label36);
            this.panel1.Controls.Add(this.label35);
            this.panel1.Controls.Add(this.label34);
            this.panel1.Controls.Add(this.label33);
            this.panel1.Controls.Add(this.label32);
            this.panel1.Controls.Add(this.txtCobrancaComplemento);
            this.panel1.Controls.Add(this.txtCobrancaBairro);
            this.panel1.Controls.Add(this.txtCobrancaEnd);
            this.panel1.Location = new System.Drawing.Point(6, 30);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(668, 110);
            this.panel1.TabIndex = 1;
            // 
            // cmbMunicipioCobr
            // 
            this.cmbMunicipioCobr.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.Suggest;
            this.cmbMunicipioCobr.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
            this.cmbMunicipioCobr.FormattingEnabled = true;
            this.cmbMunicipioCobr.Location = new System.Drawing.Point(242, 72);
            this.cmbMunicipioCobr.MaxLength = 40;
            this.cmbMunicipioCobr.Name = "cmbMunicipioCobr";
            this.cmbMunicipioCobr.SelectedColor = System.Drawing.SystemColors.Info;
            this.cmbMunicipioCobr.Size = new System.Drawing.Size(229, 21);
            this.cmbMunicipioCobr.TabIndex = 11;
            this.cmbMunicipioCobr.UnSelectedColor = System.Drawing.SystemColors.Window;
            // 
            // cmbUFCobranca
            // 
            this.cmbUFCobranca.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.Suggest;
            this.cmbUFCobranca.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
            this.cmbUFCobranca.FormattingEnabled = true;
            this.cmbUFCobranca.Location = new System.Drawing.Point(179, 72);
            this.cmbUFCobranca.Name = "cmbUFCobranca";
            this.cmbUFCobranca.SelectedColor = System.Drawing.SystemColors.Info;
            this.cmbUFCobranca.Size = new System.Drawing.Size(57, 21);
            this.cmbUFCobranca.TabIndex = 9;
            this.cmbUFCobranca.UnSelectedColor = System.Drawing.SystemColors.Window;
            this.cmbUFCobranca.Leave += new System.EventHandler(this.cmbUFCobranca_Leave);
            // 
            // label50
            // 
            this.label50.AutoSize = true;
            this.label50.Location = new System.Drawing.Point(352, 13);
            this.label50.Name = "label50";
            this.label50.Size = new System.Drawing.Size(47, 13);
            this.label50.TabIndex = 2;
            this.label50.Text = "Número:";
            // 
            // txtCobrancaNum
            // 
            this.txtCobrancaNum.AsDateTime = new System.DateTime(2017, 10, 28, 14, 45, 1, 983);
            this.txtCobrancaNum.AsDecimal = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.txtCobrancaNum.DestacaValorNegativo = false;
            this.txtCobrancaNum.Location = new System.Drawing.Point(355, 28);
            this.txtCobrancaNum.MaxLength = 20;
            this.txtCobrancaNum.Name = "txtCobrancaNum";
            this.txtCobrancaNum.SelectedColor = System.Drawing.SystemColors.Info;
            this.txtCobrancaNum.Size = new System.Drawing.Size(72, 20);
            this.txtCobrancaNum.TabIndex = 3;
            this.txtCobrancaNum.UnSelectedColor = System.Drawing.SystemColors.Window;
            this.txtCobrancaNum.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtCobrancaNum_KeyPress);
            // 
            // txtCobrancaCEP
            // 
            this.txtCobrancaCEP.Location = new System.Drawing.Point(477, 72);
            this.txtCobrancaCEP.Mask = "99999-999";
            this.txtCobrancaCEP.Name = "txtCobrancaCEP";
            this.txtCobrancaCEP.SelectedColor = System.Drawing.SystemColors.Info;
            this.txtCobrancaCEP.Size = new System.Drawing.Size(75, 20);
            this.txtCobrancaCEP.TabIndex = 13;
            this.txtCobrancaCEP.UnSelectedColor = System.Drawing.SystemColors.Window;
            // 
            // btnCobrancaCopyEndereco
            // 
            this.btnCobrancaCopyEndereco.Location = new System.Drawing.Point(558, 57);
            this.btnCobrancaCopyEndereco.Name = "btnCobrancaCopyEndereco";
            this.btnCobrancaCopyEndereco.Size = new System.Drawing.Size(97, 36);
            this.btnCobrancaCopyEndereco.TabIndex = 14;
            this.btnCobrancaCopyEndereco.Text = "&Copiar Endereço de geral";
            this.btnCobrancaCopyEndereco.UseVisualStyleBackColor = true;
            this.btnCobrancaCopyEndereco.Click += new System.EventHandler(this.btnCobrancaCopyEndereco_Click);
            // 
            // label37
            // 
            this.label37.AutoSize = true;
            this.label37.Location = new System.Drawing.Point(432, 12);
            this.label37.Name = "label37";
            this.label37.Size = new System.Drawing.Size(74, 13);
            this.label37.TabIndex = 4;
            this.label37.Text = "Complemento:";
            // 
            // label36
            // 
            this.label36.AutoSize = true;
            this.label36.Location = new System.Drawing.Point(176, 57);
            this.label36.Name = "label36";
            this.label36.Size = new System.Drawing.Size(24, 13);
            this.label36.TabIndex = 8;
            this.label36.Text = "UF:";
            // 
            // label35
            // 
            this.label35.AutoSize = true;
            this.label35.Location = new System.Drawing.Point(475, 56);
            this.label35.Name = "label35";
            this.label35.Size = new System.Drawing.Size(31, 13);
            this.label35.TabIndex = 12;
            this.label35.Text = "CEP:";
            // 
            // label34
            // 
            this.label34.AutoSize = true;
            this.label34.Location = new System.Drawing.Point(5, 56);
            this.label34.Name = "label34";
            this.label34.Size = new System.Drawing.Size(37, 13);
            this.label34.TabIndex = 6;
            this.label34.Text = "Bairro:";
            // 
            // label33
            // 
            this.label33.AutoSize = true;
            this.label33.Location = new System.Drawing.Point(239, 56);
            this.label33.Name = "label33";
            this.label33.Size = new System.Drawing.Size(57, 13);
            this.label33.TabIndex = 10;
            this.label33.Text = "Município:";
            // 
            // label32
            // 
            this.label32.AutoSize = true;
            this.label32.Location = new System.Drawing.Point(5, 12);
            this.label32.Name = "label32";
            this.label32.Size = new System.Drawing.Size(56, 13);
            this.label32.TabIndex = 0;
            this.label32.Text = "Endereço:";
            // 
            // txtCobrancaComplemento
            // 
            this.txtCobrancaComplemento.AsDateTime = new System.DateTime(2017, 10, 28, 14, 45, 2, 10);
            this.txtCobrancaComplemento.AsDecimal = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.txtCobrancaComplemento.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            this.txtCobrancaComplemento.DestacaValorNegativo = false;
            this.txtCobrancaComplemento.Location = new System.Drawing.Point(435, 28);
            this.txtCobrancaComplemento.MaxLength = 400;
            this.txtCobrancaComplemento.Name = "txtCobrancaComplemento";
            this.txtCobrancaComplemento.SelectedColor = System.Drawing.SystemColors.Info;
            this.txtCobrancaComplemento.Size = new System.Drawing.Size(220, 20);
            this.txtCobrancaComplemento.TabIndex = 5;
            this.txtCobrancaComplemento.UnSelectedColor = System.Drawing.SystemColors.Window;
            // 
            // txtCobrancaBairro
            // 
            this.txtCobrancaBairro.AsDateTime = new System.DateTime(2017, 10, 28, 14, 45, 2, 14);
            this.txtCobrancaBairro.AsDecimal = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.txtCobrancaBairro.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            this.txtCobrancaBairro.DestacaValorNegativo = false;
            this.txtCobrancaBairro.Location = new System.Drawing.Point(8, 72);
            this.txtCobrancaBairro.MaxLength = 25;
            this.txtCobrancaBairro.Name = "txtCobrancaBairro";
            this.txtCobrancaBairro.SelectedColor = System.Drawing.SystemColors.Info;
            this.txtCobrancaBairro.Size = new System.Drawing.Size(165, 20);
            this.txtCobrancaBairro.TabIndex = 7;
            this.txtCobrancaBairro.UnSelectedColor = System.Drawing.SystemColors.Window;
            // 
            // txtCobrancaEnd
            // 
            this.txtCobrancaEnd.AsDateTime = new System.DateTime(2017, 10, 28, 14, 45, 2, 17);
            this.txtCobrancaEnd.AsDecimal = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.txtCobrancaEnd.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            this.txtCobrancaEnd.DestacaValorNegativo = false;
            this.txtCobrancaEnd.Location = new System.Drawing.Point(8, 28);
            this.txtCobrancaEnd.MaxLength = 60;
            this.txtCobrancaEnd.Name = "txtCobrancaEnd";
            this.txtCobrancaEnd.SelectedColor = System.Drawing.SystemColors.Info;
            this.txtCobrancaEnd.Size = new System.Drawing.Size(340, 20);
            this.txtCobrancaEnd.TabIndex = 1;
            this.txtCobrancaEnd.UnSelectedColor = System.Drawing.SystemColors.Window;
            // 
            // tabPage2
            // 
            this.tabPage2.Controls.Add(this.label64);
            this.tabPage2.Controls.Add(this.txtSaldoCtaAssinada);
            this.tabPage2.Controls.Add(this.label49);
            this.tabPage2.Controls.Add(this.lstItens);
            this.tabPage2.Controls.Add(this.groupBox1);
            this.tabPage2.Controls.Add(this.txtConfirmaSenha);
            this.tabPage2.Controls.Add(this.label54);
            this.tabPage2.Controls.Add(this.txtSenha);
            this.tabPage2.Controls.Add(this.label11);
            this.tabPage2.Controls.Add(this.txtDiaVctoFaturaCartao);
            this.tabPage2.Controls.Add(this.txtDtValidadeCartao);
            this.tabPage2.Controls.Add(this.chkBarrar);
            this.tabPage2.Controls.Add(this.label48);
            this.tabPage2.Controls.Add(this.label47);
            this.tabPage2.Controls.Add(this.label46);
            this.tabPage2.Controls.Add(this.label45);
            this.tabPage2.Controls.Add(this.label44);
            this.tabPage2.Controls.Add(this.label43);
            this.tabPage2.Controls.Add(this.label42);
            this.tabPage2.Controls.Add(this.label41);
            this.tabPage2.Controls.Add(this.label40);
            this.tabPage2.Controls.Add(this.txtNrCartao);
            this.tabPage2.Controls.Add(this.txtRenda);
            this.tabPage2.Controls.Add(this.txtFoneEmpresa);
            this.tabPage2.Controls.Add(this.txtEmpresa);
            this.tabPage2.Controls.Add(this.txtCargo);
            this.tabPage2.Controls.Add(this.txtSaldo);
            this.tabPage2.Controls.Add(this.txtLimite);
            this.tabPage2.Location = new System.Drawing.Point(4, 22);
            this.tabPage2.Name = "tabPage2";
            this.tabPage2.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage2.Size = new System.Drawing.Size(693, 476);
            this.tabPage2.TabIndex = 2;
            this.tabPage2.Text = "Ficha de Crédito";
            this.tabPage2.UseVisualStyleBackColor = true;
            // 
            // label64
            // 
            this.label64.AutoSize = true;
            this.label64.Location = new System.Drawing.Point(278, 6);
            this.label64.Name = "label64";
            this.label64.Size = new System.Drawing.Size(114, 13);
            this.label64.TabIndex = 29;
            this.label64.Text = "Saldo Conta Assinada:";
            // 
            // txtSaldoCtaAssinada
            // 
            this.txtSaldoCtaAssinada.AsDateTime = new System.DateTime(2017, 10, 28, 14, 45, 2, 30);
            this.txtSaldoCtaAssinada.AsDecimal = new decimal(new int[] {
            0,
            0,
            0,
            131072});
            this.txtSaldoCtaAssinada.AutoTypeValue = Draberix.Controls.enmAutoTypeValue.Currency;
            this.txtSaldoCtaAssinada.DestacaValorNegativo = false;
            this.txtSaldoCtaAssinada.Enabled = false;
            this.txtSaldoCtaAssinada.ForeColor = System.Drawing.Color.Black;
            this.txtSaldoCtaAssinada.Location = new System.Drawing.Point(281, 22);
            this.txtSaldoCtaAssinada.MaxLength = 9;
            this.txtSaldoCtaAssinada.Name = "txtSaldoCtaAssinada";
            this.txtSaldoCtaAssinada.SelectedColor = System.Drawing.SystemColors.Info;
            this.txtSaldoCtaAssinada.Size = new System.Drawing.Size(122, 20);
            this.txtSaldoCtaAssinada.TabIndex = 28;
            this.txtSaldoCtaAssinada.Text = "0,00";
            this.txtSaldoCtaAssinada.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.txtSaldoCtaAssinada.UnSelectedColor = System.Drawing.SystemColors.Window;
            // 
            // label49
            // 
            this.label49.AutoSize = true;
            this.label49.Location = new System.Drawing.Point(8, 234);
            this.label49.Name = "label49";
            this.label49.Size = new System.Drawing.Size(51, 13);
            this.label49.TabIndex = 27;
            this.label49.Text = "Histórico:";
            // 
            // lstItens
            // 
            this.lstItens.FullRowSelect = true;
            this.lstItens.HideSelection = false;
            this.lstItens.ItemAlternateBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(232)))), ((int)(((byte)(232)))), ((int)(((byte)(232)))));
            this.lstItens.ItemBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(190)))), ((int)(((byte)(205)))), ((int)(((byte)(213)))));
            this.lstItens.Location = new System.Drawing.Point(12, 250);
            this.lstItens.Name = "lstItens";
            this.lstItens.OwnerDraw = true;
            this.lstItens.Size = new System.Drawing.Size(655, 181);
            this.lstItens.TabIndex = 11;
            this.lstItens.UseCompatibleStateImageBehavior = false;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.groupBox2);
            this.groupBox1.Controls.Add(this.chkBloquearCliente);
            this.groupBox1.Controls.Add(this.chkBloquearCartao);
            this.groupBox1.Location = new System.Drawing.Point(11, 142);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(655, 89);
            this.groupBox1.TabIndex = 10;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Bloquear";
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.lstSolicitacoes);
            this.groupBox2.Location = new System.Drawing.Point(75, 10);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(574, 73);
            this.groupBox2.TabIndex = 2;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Solicitações correntes a serem confirmadas";
            // 
            // lstSolicitacoes
            // 
            this.lstSolicitacoes.FullRowSelect = true;
            this.lstSolicitacoes.HideSelection = false;
            this.lstSolicitacoes.ItemAlternateBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(232)))), ((int)(((byte)(232)))), ((int)(((byte)(232)))));
            this.lstSolicitacoes.ItemBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(190)))), ((int)(((byte)(205)))), ((int)(((byte)(213)))));
            this.lstSolicitacoes.Location = new System.Drawing.Point(6, 13);
            this.lstSolicitacoes.Name = "lstSolicitacoes";
            this.lstSolicitacoes.OwnerDraw = true;
            this.lstSolicitacoes.Size = new System.Drawing.Size(558, 54);
            this.lstSolicitacoes.TabIndex = 0;
            this.lstSolicitacoes.UseCompatibleStateImageBehavior = false;
            // 
            // chkBloquearCliente
            // 
            this.chkBloquearCliente.AutoSize = true;
            this.chkBloquearCliente.Location = new System.Drawing.Point(11, 57);
            this.chkBloquearCliente.Name = "chkBloquearCliente";
            this.chkBloquearCliente.Size = new System.Drawing.Size(58, 17);
            this.chkBloquearCliente.TabIndex = 1;
            this.chkBloquearCliente.Text = "Cliente";
            this.chkBloquearCliente.UseVisualStyleBackColor = true;
            this.chkBloquearCliente.Click += new System.EventHandler(this.chkBloquearCliente_Click);
            this.chkBloquearCliente.KeyDown += new System.Windows.Forms.KeyEventHandler(this.chkBloquearCliente_KeyDown);
            // 
            // chkBloquearCartao
            // 
            this.chkBloquearCartao.AutoSize = true;
            this.chkBloquearCartao.Location = new System.Drawing.Point(11, 26);
            this.chkBloquearCartao.Name = "chkBloquearCartao";
            this.chkBloquearCartao.Size = new System.Drawing.Size(57, 17);
            this.chkBloquearCartao.TabIndex = 0;
            this.chkBloquearCartao.Text = "Cartão";
            this.chkBloquearCartao.UseVisualStyleBackColor = true;
            this.chkBloquearCartao.Click += new System.EventHandler(this.chkBloquearCartao_Click);
            this.chkBloquearCartao.KeyDown += new System.Windows.Forms.KeyEventHandler(this.chkBloquearCartao_KeyDown);
            // 
            // txtConfirmaSenha
            // 
            this.txtConfirmaSenha.AsDateTime = new System.DateTime(2017, 10, 28, 14, 45, 2, 71);
            this.txtConfirmaSenha.AsDecimal = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.txtConfirmaSenha.DestacaValorNegativo = false;
            this.txtConfirmaSenha.Location = new System.Drawing.Point(326, 450);
            this.txtConfirmaSenha.MaxLength = 80;
            this.txtConfirmaSenha.Name = "txtConfirmaSenha";
            this.txtConfirmaSenha.PasswordChar = '*';
            this.txtConfirmaSenha.SelectedColor = System.Drawing.SystemColors.Info;
            this.txtConfirmaSenha.Size = new System.Drawing.Size(341, 20);
            this.txtConfirmaSenha.TabIndex = 13;
            this.txtConfirmaSenha.UnSelectedColor = System.Drawing.SystemColors.Window;
            // 
            // label54
            // 
            this.label54.AutoSize = true;
            this.label54.Location = new System.Drawing.Point(322, 434);
            this.label54.Name = "label54";
            this.label54.Size = new System.Drawing.Size(88, 13);
            this.label54.TabIndex = 23;
            this.label54.Text = "Confirmar Senha:";
            // 
            // txtSenha
            // 
            this.txtSenha.AsDateTime = new System.DateTime(2017, 10, 28, 14, 45, 2, 76);
            this.txtSenha.AsDecimal = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.txtSenha.DestacaValorNegativo = false;
            this.txtSenha.Location = new System.Drawing.Point(12, 450);
            this.txtSenha.MaxLength = 80;
            this.txtSenha.Name = "txtSenha";
            this.txtSenha.PasswordChar = '*';
            this.txtSenha.SelectedColor = System.Drawing.SystemColors.Info;
            this.txtSenha.Size = new System.Drawing.Size(305, 20);
            this.txtSenha.TabIndex = 12;
            this.txtSenha.UnSelectedColor = System.Drawing.SystemColors.Window;
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Location = new System.Drawing.Point(8, 434);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(41, 13);
            this.label11.TabIndex = 21;
            this.label11.Text = "Senha:";
            // 
            // txtDiaVctoFaturaCartao
            // 
            this.txtDiaVctoFaturaCartao.AsDateTime = new System.DateTime(2017, 10, 28, 14, 45, 2, 81);
            this.txtDiaVctoFaturaCartao.AsDecimal = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.txtDiaVctoFaturaCartao.AutoTypeValue = Draberix.Controls.enmAutoTypeValue.Integer;
            this.txtDiaVctoFaturaCartao.DestacaValorNegativo = false;
            this.txtDiaVctoFaturaCartao.Location = new System.Drawing.Point(303, 110);
            this.txtDiaVctoFaturaCartao.MaxLength = 2;
            this.txtDiaVctoFaturaCartao.Name = "txtDiaVctoFaturaCartao";
            this.txtDiaVctoFaturaCartao.SelectedColor = System.Drawing.SystemColors.Info;
            this.txtDiaVctoFaturaCartao.Size = new System.Drawing.Size(113, 20);
            this.txtDiaVctoFaturaCartao.TabIndex = 8;
            this.txtDiaVctoFaturaCartao.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.txtDiaVctoFaturaCartao.UnSelectedColor = System.Drawing.SystemColors.Window;
            this.txtDiaVctoFaturaCartao.Leave += new System.EventHandler(this.txtDiaVctoFaturaCartao_Leave);
            // 
            // txtDtValidadeCartao
            // 
            this.txtDtValidadeCartao.AsDateTime = new System.DateTime(2008, 3, 1, 0, 0, 0, 0);
            this.txtDtValidadeCartao.AsDecimal = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.txtDtValidadeCartao.AutoTypeValue = Draberix.Controls.enmAutoTypeValue.Date;
            this.txtDtValidadeCartao.DateFormat = Draberix.Controls.enmDateFormat.ddMMyyyy;
            this.txtDtValidadeCartao.DestacaValorNegativo = false;
            this.txtDtValidadeCartao.ForeColor = System.Drawing.Color.Black;
            this.txtDtValidadeCartao.Location = new System.Drawing.Point(152, 109);
            this.txtDtValidadeCartao.MaxLength = 7;
            this.txtDtValidadeCartao.Name = "txtDtValidadeCartao";
            this.txtDtValidadeCartao.SelectedColor = System.Drawing.SystemColors.Info;
            this.txtDtValidadeCartao.Size = new System.Drawing.Size(139, 20);
            this.txtDtValidadeCartao.TabIndex = 7;
            this.txtDtValidadeCartao.Text = "03/2008";
            this.txtDtValidadeCartao.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.txtDtValidadeCartao.UnSelectedColor = System.Drawing.SystemColors.Window;
            // 
            // chkBarrar
            // 
            this.chkBarrar.AutoSize = true;
            this.chkBarrar.Location = new System.Drawing.Point(428, 112);
            this.chkBarrar.Name = "chkBarrar";
            this.chkBarrar.Size = new System.Drawing.Size(92, 17);
            this.chkBarrar.TabIndex = 9;
            this.chkBarrar.Text = "Permite Barrar";
            this.chkBarrar.UseVisualStyleBackColor = true;
            this.chkBarrar.KeyDown += new System.Windows.Forms.KeyEventHandler(this.chkBarrar_KeyDown);
            // 
            // label48
            // 
            this.label48.AutoSize = true;
            this.label48.Location = new System.Drawing.Point(301, 94);
            this.label48.Name = "label48";
            this.label48.Size = new System.Drawing.Size(118, 13);
            this.label48.TabIndex = 16;
            this.label48.Text = "Dia Vcto Fatura Cartão:";
            // 
            // label47
            // 
            this.label47.AutoSize = true;
            this.label47.Location = new System.Drawing.Point(149, 93);
            this.label47.Name = "label47";
            this.label47.Size = new System.Drawing.Size(145, 13);
            this.label47.TabIndex = 14;
            this.label47.Text = "Data Val. do Cartão (mm/aa):";
            // 
            // label46
            // 
            this.label46.AutoSize = true;
            this.label46.Location = new System.Drawing.Point(9, 95);
            this.label46.Name = "label46";
            this.label46.Size = new System.Drawing.Size(58, 13);
            this.label46.TabIndex = 12;
            this.label46.Text = "Nr. Cartão:";
            // 
            // label45
            // 
            this.label45.AutoSize = true;
            this.label45.Location = new System.Drawing.Point(537, 48);
            this.label45.Name = "label45";
            this.label45.Size = new System.Drawing.Size(42, 13);
            this.label45.TabIndex = 10;
            this.label45.Text = "Renda:";
            // 
            // label44
            // 
            this.label44.AutoSize = true;
            this.label44.Location = new System.Drawing.Point(150, 48);
            this.label44.Name = "label44";
            this.label44.Size = new System.Drawing.Size(38, 13);
            this.label44.TabIndex = 8;
            this.label44.Text = "Cargo:";
            // 
            // label43
            // 
            this.label43.AutoSize = true;
            this.label43.Location = new System.Drawing.Point(9, 48);
            this.label43.Name = "label43";
            this.label43.Size = new System.Drawing.Size(78, 13);
            this.label43.TabIndex = 6;
            this.label43.Text = "Fone Empresa:";
            // 
            // label42
            // 
            this.label42.AutoSize = true;
            this.label42.Location = new System.Drawing.Point(406, 6);
            this.label42.Name = "label42";
            this.label42.Size = new System.Drawing.Size(51, 13);
            this.label42.TabIndex = 4;
            this.label42.Text = "Empresa:";
            // 
            // label41
            // 
            this.label41.AutoSize = true;
            this.label41.Location = new System.Drawing.Point(150, 6);
            this.label41.Name = "label41";
            this.label41.Size = new System.Drawing.Size(37, 13);
            this.label41.TabIndex = 2;
            this.label41.Text = "Saldo:";
            // 
            // label40
            // 
            this.label40.AutoSize = true;
            this.label40.Location = new System.Drawing.Point(9, 6);
            this.label40.Name = "label40";
            this.label40.Size = new System.Drawing.Size(37, 13);
            this.label40.TabIndex = 0;
            this.label40.Text = "Limite:";
            // 
            // txtNrCartao
            // 
            this.txtNrCartao.AsDateTime = new System.DateTime(2017, 10, 28, 14, 45, 2, 109);
            this.txtNrCartao.AsDecimal = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.txtNrCartao.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            this.txtNrCartao.DestacaValorNegativo = false;
            this.txtNrCartao.Location = new System.Drawing.Point(11, 109);
            this.txtNrCartao.MaxLength = 20;
            this.txtNrCartao.Name = "txtNrCartao";
            this.txtNrCartao.SelectedColor = System.Drawing.SystemColors.Info;
            this.txtNrCartao.Size = new System.Drawing.Size(131, 20);
            this.txtNrCartao.TabIndex = 6;
            this.txtNrCartao.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.txtNrCartao.UnSelectedColor = System.Drawing.SystemColors.Window;
            // 
            // txtRenda
            // 
            this.txtRenda.AsDateTime = new System.DateTime(2017, 10, 28, 14, 45, 2, 112);
            this.txtRenda.AsDecimal = new decimal(new int[] {
            0,
            0,
            0,
            131072});
            this.txtRenda.AutoTypeValue = Draberix.Controls.enmAutoTypeValue.Currency;
            this.txtRenda.DestacaValorNegativo = false;
            this.txtRenda.ForeColor = System.Drawing.Color.Black;
            this.txtRenda.Location = new System.Drawing.Point(540, 64);
            this.txtRenda.MaxLength = 9;
            this.txtRenda.Name = "txtRenda";
            this.txtRenda.SelectedColor = System.Drawing.SystemColors.Info;
            this.txtRenda.Size = new System.Drawing.Size(127, 20);
            this.txtRenda.TabIndex = 5;
            this.txtRenda.Text = "0,00";
            this.txtRenda.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.txtRenda.UnSelectedColor = System.Drawing.SystemColors.Window;
            // 
            // txtFoneEmpresa
            // 
            this.txtFoneEmpresa.AsDateTime = new System.DateTime(2017, 10, 28, 14, 45, 2, 116);
            this.txtFoneEmpresa.AsDecimal = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.txtFoneEmpresa.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            this.txtFoneEmpresa.DestacaValorNegativo = false;
            this.txtFoneEmpresa.Location = new System.Drawing.Point(11, 64);
            this.txtFoneEmpresa.MaxLength = 20;
            this.txtFoneEmpresa.Name = "txtFoneEmpresa";
            this.txtFoneEmpresa.SelectedColor = System.Drawing.SystemColors.Info;
            this.txtFoneEmpresa.Size = new System.Drawing.Size(131, 20);
            this.txtFoneEmpresa.TabIndex = 3;
            this.txtFoneEmpresa.UnSelectedColor = System.Drawing.SystemColors.Window;
            // 
            // txtEmpresa
            // 
            this.txtEmpresa.AsDateTime = new System.DateTime(2017, 10, 28, 14, 45, 2, 149);
            this.txtEmpresa.AsDecimal = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.txtEmpresa.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            this.txtEmpresa.DestacaValorNegativo = false;
            this.txtEmpresa.Location = new System.Drawing.Point(409, 22);
            this.txtEmpresa.MaxLength = 50;
            this.txtEmpresa.Name = "txtEmpresa";
            this.txtEmpresa.SelectedColor = System.Drawing.SystemColors.Info;
            this.txtEmpresa.Size = new System.Drawing.Size(258, 20);
            this.txtEmpresa.TabIndex = 2;
            this.txtEmpresa.UnSelectedColor = System.Drawing.SystemColors.Window;
            // 
            // txtCargo
            // 
            this.txtCargo.AsDateTime = new System.DateTime(2017, 10, 28, 14, 45, 2, 153);
            this.txtCargo.AsDecimal = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.txtCargo.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            this.txtCargo.DestacaValorNegativo = false;
            this.txtCargo.Location = new System.Drawing.Point(153, 64);
            this.txtCargo.MaxLength = 30;
            this.txtCargo.Name = "txtCargo";
            this.txtCargo.SelectedColor = System.Drawing.SystemColors.Info;
            this.txtCargo.Size = new System.Drawing.Size(375, 20);
            this.txtCargo.TabIndex = 4;
            this.txtCargo.UnSelectedColor = System.Drawing.SystemColors.Window;
            // 
            // txtSaldo
            // 
            this.txtSaldo.AmountOfDecimals = 4;
            this.txtSaldo.AsDateTime = new System.DateTime(2017, 10, 28, 14, 45, 2, 155);
            this.txtSaldo.AsDecimal = new decimal(new int[] {
            0,
            0,
            0,
            262144});
            this.txtSaldo.AutoTypeValue = Draberix.Controls.enmAutoTypeValue.Currency;
            this.txtSaldo.DestacaValorNegativo = false;
            this.txtSaldo.ForeColor = System.Drawing.Color.Black;
            this.txtSaldo.Location = new System.Drawing.Point(153, 22);
            this.txtSaldo.MaxLength = 9;
            this.txtSaldo.Name = "txtSaldo";
            this.txtSaldo.SelectedColor = System.Drawing.SystemColors.Info;
            this.txtSaldo.Size = new System.Drawing.Size(122, 20);
            this.txtSaldo.TabIndex = 1;
            this.txtSaldo.Text = "0,0000";
            this.txtSaldo.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.txtSaldo.UnSelectedColor = System.Drawing.SystemColors.Window;
            // 
            // txtLimite
            // 
            this.txtLimite.AsDateTime = new System.DateTime(2017, 10, 28, 14, 45, 2, 159);
            this.txtLimite.AsDecimal = new decimal(new int[] {
            0,
            0,
            0,
            131072});
            this.txtLimite.AutoTypeValue = Draberix.Controls.enmAutoTypeValue.Currency;
            this.txtLimite.DestacaValorNegativo = false;
            this.txtLimite.ForeColor = System.Drawing.Color.Black;
            this.txtLimite.Location = new System.Drawing.Point(12, 22);
            this.txtLimite.MaxLength = 7;
            this.txtLimite.Name = "txtLimite";
            this.txtLimite.SelectedColor = System.Drawing.SystemColors.Info;
            this.txtLimite.Size = new System.Drawing.Size(130, 20);
            this.txtLimite.TabIndex = 0;
            this.txtLimite.Text = "0,00";
            this.txtLimite.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.txtLimite.UnSelectedColor = System.Drawing.SystemColors.Window;
            this.txtLimite.Leave += new System.EventHandler(this.txtLimite_Leave);
            // 
            // tbInfoComp
            // 
            this.tbInfoComp.Controls.Add(this.groupBox8);
            this.tbInfoComp.Controls.Add(this.btnCapturar);
            this.tbInfoComp.Controls.Add(this.gpWebcam);
            this.tbInfoComp.Controls.Add(this.groupBox6);
            this.tbInfoComp.Controls.Add(this.groupBox5);
            this.tbInfoComp.Location = new System.Drawing.Point(4, 22);
            this.tbInfoComp.Name = "tbInfoComp";
            this.tbInfoComp.Padding = new System.Windows.Forms.Padding(3);
            this.tbInfoComp.Size = new System.Drawing.Size(693, 476);
            this.tbInfoComp.TabIndex = 5;
            this.tbInfoComp.Text = "Informações Complementares";
            this.tbInfoComp.UseVisualStyleBackColor = true;
            // 
            // groupBox8
            // 
            this.groupBox8.Controls.Add(this.txtDesconto);
            this.groupBox8.Controls.Add(this.label68);
            this.groupBox8.Location = new System.Drawing.Point(453, 66);
            this.groupBox8.Name = "groupBox8";
            this.groupBox8.Size = new System.Drawing.Size(221, 53);
            this.groupBox8.TabIndex = 5;
            this.groupBox8.TabStop = false;
            this.groupBox8.Text = "Convênio";
            // 
            // txtDesconto
            // 
            this.txtDesconto.AsDateTime = new System.DateTime(2017, 10, 28, 14, 45, 2, 262);
            this.txtDesconto.AsDecimal = new decimal(new int[] {
            0,
            0,
            0,
            131072});
            this.txtDesconto.AutoFormat = false;
            this.txtDesconto.AutoTypeValue = Draberix.Controls.enmAutoTypeValue.Currency;
            this.txtDesconto.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            this.txtDesconto.DestacaValorNegativo = false;
            this.txtDesconto.Location = new System.Drawing.Point(92, 16);
            this.txtDesconto.MaxLength = 9;
            this.txtDesconto.Name = "txtDesconto";
            this.txtDesconto.SelectedColor = System.Drawing.SystemColors.Info;
            this.txtDesconto.Size = new System.Drawing.Size(110, 20);
            this.txtDesconto.TabIndex = 8;
            this.txtDesconto.Text = "0,00";
            this.txtDesconto.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.txtDesconto.UnSelectedColor = System.Drawing.SystemColors.Window;
            // 
            // label68
            // 
            this.label68.AutoSize = true;
            this.label68.Location = new System.Drawing.Point(19, 19);
            this.label68.Name = "label68";
            this.label68.Size = new System.Drawing.Size(67, 13);
            this.label68.TabIndex = 7;
            this.label68.Text = "Desconto(%)";
            // 
            // btnCapturar
            // 
            this.btnCapturar.Location = new System.Drawing.Point(6, 229);
            this.btnCapturar.Name = "btnCapturar";
            this.btnCapturar.Size = new System.Drawing.Size(430, 22);
            this.btnCapturar.TabIndex = 2;
            this.btnCapturar.Text = "&Capturar";
            this.btnCapturar.UseVisualStyleBackColor = true;
            this.btnCapturar.Click += new System.EventHandler(this.btnCapturar_Click);
            // 
            // gpWebcam
            // 
            this.gpWebcam.Controls.Add(this.lbStatusWebcam);
            this.gpWebcam.Controls.Add(this.pbWebcam);
            this.gpWebcam.Location = new System.Drawing.Point(226, 6);
            this.gpWebcam.Name = "gpWebcam";
            this.gpWebcam.Size = new System.Drawing.Size(210, 217);
            this.gpWebcam.TabIndex = 4;
            this.gpWebcam.TabStop = false;
            this.gpWebcam.Text = "Webcam";
            // 
            // lbStatusWebcam
            // 
            this.lbStatusWebcam.AutoSize = true;
            this.lbStatusWebcam.Location = new System.Drawing.Point(42, 100);
            this.lbStatusWebcam.Name = "lbStatusWebcam";
            this.lbStatusWebcam.Size = new System.Drawing.Size(123, 13);
            this.lbStatusWebcam.TabIndex = 5;
            this.lbStatusWebcam.Text = "Webcam Desconectada";
            // 
            // pbWebcam
            // 
            this.pbWebcam.Location = new System.Drawing.Point(6, 13);
            this.pbWebcam.Name = "pbWebcam";
            this.pbWebcam.Size = new System.Drawing.Size(200, 200);
            this.pbWebcam.TabIndex = 3;
            this.pbWebcam.TabStop = false;
            // 
            // groupBox6
            // 
            this.groupBox6.Controls.Add(this.lblPontos);
            this.groupBox6.Controls.Add(this.label61);
            this.groupBox6.Location = new System.Drawing.Point(453, 6);
            this.groupBox6.Name = "groupBox6";
            this.groupBox6.Size = new System.Drawing.Size(221, 53);
            this.groupBox6.TabIndex = 2;
            this.groupBox6.TabStop = false;
            this.groupBox6.Text = "Cartão Fidelidade";
            // 
            // lblPontos
            // 
            this.lblPontos.Location = new System.Drawing.Point(132, 25);
            this.lblPontos.Name = "lblPontos";
            this.lblPontos.Size = new System.Drawing.Size(80, 13);
            this.lblPontos.TabIndex = 4;
            this.lblPontos.Text = "0";
            this.lblPontos.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label61
            // 
            this.label61.AutoSize = true;
            this.label61.Location = new System.Drawing.Point(11, 25);
            this.label61.Name = "label61";
            this.label61.Size = new System.Drawing.Size(115, 13);
            this.label61.TabIndex = 0;
            this.label61.Text = "Saldo Atual de Pontos:";
            // 
            // groupBox5
            // 
            this.groupBox5.Controls.Add(this.pbFoto);
            this.groupBox5.Location = new System.Drawing.Point(6, 6);
            this.groupBox5.Name = "groupBox5";
            this.groupBox5.Size = new System.Drawing.Size(213, 217);
            this.groupBox5.TabIndex = 1;
            this.groupBox5.TabStop = false;
            this.groupBox5.Text = "Foto";
            // 
            // pbFoto
            // 
            this.pbFoto.BackColor = System.Drawing.SystemColors.ControlDark;
            this.pbFoto.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.pbFoto.Location = new System.Drawing.Point(10, 13);
            this.pbFoto.Name = "pbFoto";
            this.pbFoto.Size = new System.Drawing.Size(200, 200);
            this.pbFoto.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.pbFoto.TabIndex = 1;
            this.pbFoto.TabStop = false;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(7, 7);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(43, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "Código:";
            // 
            // lblCod
            // 
            this.lblCod.AutoSize = true;
            this.lblCod.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblCod.Location = new System.Drawing.Point(58, 8);
            this.lblCod.Name = "lblCod";
            this.lblCod.Size = new System.Drawing.Size(28, 13);
            this.lblCod.TabIndex = 1;
            this.lblCod.Text = "000";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(326, 7);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(78, 13);
            this.label3.TabIndex = 2;
            this.label3.Text = "Data Cadastro:";
            // 
            // lblDtCad
            // 
            this.lblDtCad.AutoSize = true;
            this.lblDtCad.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblDtCad.Location = new System.Drawing.Point(405, 8);
            this.lblDtCad.Name = "lblDtCad";
            this.lblDtCad.Size = new System.Drawing.Size(75, 13);
            this.lblDtCad.TabIndex = 3;
            this.lblDtCad.Text = "??/??/????";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(506, 8);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(97, 13);
            this.label5.TabIndex = 4;
            this.label5.Text = "Última Atualização:";
            // 
            // lblDtUltimaAtualizacao
            // 
            this.lblDtUltimaAtualizacao.AutoSize = true;
            this.lblDtUltimaAtualizacao.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblDtUltimaAtualizacao.Location = new System.Drawing.Point(602, 8);
            this.lblDtUltimaAtualizacao.Name = "lblDtUltimaAtualizacao";
            this.lblDtUltimaAtualizacao.Size = new System.Drawing.Size(75, 13);
            this.lblDtUltimaAtualizacao.TabIndex = 5;
            this.lblDtUltimaAtualizacao.Text = "??/??/????";
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Enabled = false;
            this.label7.Location = new System.Drawing.Point(7, 27);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(81, 13);
            this.label7.TabIndex = 6;
            this.label7.Text = "Tipo de Cliente:";
            this.label7.Visible = false;
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(324, 27);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(84, 13);
            this.label8.TabIndex = 9;
            this.label8.Text = "Tipo de Pessoa:";
            // 
            // cmbTipoCliente
            // 
            this.cmbTipoCliente.BackColor = System.Drawing.SystemColors.Window;
            this.cmbTipoCliente.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbTipoCliente.FormattingEnabled = true;
            this.cmbTipoCliente.Location = new System.Drawing.Point(9, 43);
            this.cmbTipoCliente.Name = "cmbTipoCliente";
            this.cmbTipoCliente.SelectedColor = System.Drawing.SystemColors.Info;
            this.cmbTipoCliente.Size = new System.Drawing.Size(157, 21);
            this.cmbTipoCliente.TabIndex = 7;
            this.cmbTipoCliente.UnSelectedColor = System.Drawing.SystemColors.Window;
            // 
            // cmbTipoPessoa
            // 
            this.cmbTipoPessoa.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbTipoPessoa.FormattingEnabled = true;
            this.cmbTipoPessoa.Items.AddRange(new object[] {
            "Física",
            "Jurídica"});
            this.cmbTipoPessoa.Location = new System.Drawing.Point(327, 43);
            this.cmbTipoPessoa.Name = "cmbTipoPessoa";
            this.cmbTipoPessoa.SelectedColor = System.Drawing.SystemColors.Info;
            this.cmbTipoPessoa.Size = new System.Drawing.Size(155, 21);
            this.cmbTipoPessoa.TabIndex = 10;
            this.cmbTipoPessoa.UnSelectedColor = System.Drawing.SystemColors.Window;
            this.cmbTipoPessoa.SelectedIndexChanged += new System.EventHandler(this.cmbTipoPessoa_SelectedIndexChanged);
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(6, 113);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(110, 13);
            this.label9.TabIndex = 25;
            this.label9.Text = "Nome (Razão Social):";
            // 
            // txtRazaoSocial
            // 
            this.txtRazaoSocial.AsDateTime = new System.DateTime(2017, 10, 28, 14, 45, 1, 794);
            this.txtRazaoSocial.AsDecimal = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.txtRazaoSocial.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            this.txtRazaoSocial.DestacaValorNegativo = false;
            this.txtRazaoSocial.Location = new System.Drawing.Point(9, 129);
            this.txtRazaoSocial.MaxLength = 60;
            this.txtRazaoSocial.Name = "txtRazaoSocial";
            this.txtRazaoSocial.SelectedColor = System.Drawing.SystemColors.Info;
            this.txtRazaoSocial.Size = new System.Drawing.Size(339, 20);
            this.txtRazaoSocial.TabIndex = 26;
            this.txtRazaoSocial.UnSelectedColor = System.Drawing.SystemColors.Window;
            this.txtRazaoSocial.Leave += new System.EventHandler(this.txtRazaoSocial_Leave);
            // 
            // txtFantasia
            // 
            this.txtFantasia.AsDateTime = new System.DateTime(2017, 10, 28, 14, 45, 1, 790);
            this.txtFantasia.AsDecimal = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.txtFantasia.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            this.txtFantasia.DestacaValorNegativo = false;
            this.txtFantasia.Location = new System.Drawing.Point(354, 129);
            this.txtFantasia.MaxLength = 60;
            this.txtFantasia.Name = "txtFantasia";
            this.txtFantasia.SelectedColor = System.Drawing.SystemColors.Info;
            this.txtFantasia.Size = new System.Drawing.Size(327, 20);
            this.txtFantasia.TabIndex = 29;
            this.txtFantasia.UnSelectedColor = System.Drawing.SystemColors.Window;
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Location = new System.Drawing.Point(351, 113);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(50, 13);
            this.label10.TabIndex = 27;
            this.label10.Text = "Fantasia:";
            // 
            // lblDataNascFund
            // 
            this.lblDataNascFund.AutoSize = true;
            this.lblDataNascFund.Location = new System.Drawing.Point(593, 70);
            this.lblDataNascFund.Name = "lblDataNascFund";
            this.lblDataNascFund.Size = new System.Drawing.Size(92, 13);
            this.lblDataNascFund.TabIndex = 23;
            this.lblDataNascFund.Text = "Data Nascimento:";
            // 
            // txtEndereco
            // 
            this.txtEndereco.AsDateTime = new System.DateTime(2017, 10, 28, 14, 45, 1, 686);
            this.txtEndereco.AsDecimal = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.txtEndereco.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            this.txtEndereco.DestacaValorNegativo = false;
            this.txtEndereco.Location = new System.Drawing.Point(10, 171);
            this.txtEndereco.MaxLength = 60;
            this.txtEndereco.Name = "txtEndereco";
            this.txtEndereco.SelectedColor = System.Drawing.SystemColors.Info;
            this.txtEndereco.Size = new System.Drawing.Size(327, 20);
            this.txtEndereco.TabIndex = 31;
            this.txtEndereco.UnSelectedColor = System.Drawing.SystemColors.Window;
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.Location = new System.Drawing.Point(6, 155);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(56, 13);
            this.label12.TabIndex = 30;
            this.label12.Text = "Endereço:";
            // 
            // label13
            // 
            this.label13.AutoSize = true;
            this.label13.Location = new System.Drawing.Point(7, 239);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(31, 13);
            this.label13.TabIndex = 44;
            this.label13.Text = "CEP:";
            // 
            // txtBairro
            // 
            this.txtBairro.AsDateTime = new System.DateTime(2017, 10, 28, 14, 45, 1, 778);
            this.txtBairro.AsDecimal = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.txtBairro.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            this.txtBairro.DestacaValorNegativo = false;
            this.txtBairro.Location = new System.Drawing.Point(10, 213);
            this.txtBairro.MaxLength = 25;
            this.txtBairro.Name = "txtBairro";
            this.txtBairro.SelectedColor = System.Drawing.SystemColors.Info;
            this.txtBairro.Size = new System.Drawing.Size(227, 20);
            this.txtBairro.TabIndex = 37;
            this.txtBairro.UnSelectedColor = System.Drawing.SystemColors.Window;
            // 
            // txtComplemento
            // 
            this.txtComplemento.AsDateTime = new System.DateTime(2017, 10, 28, 14, 45, 1, 638);
            this.txtComplemento.AsDecimal = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.txtComplemento.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            this.txtComplemento.DestacaValorNegativo = false;
            this.txtComplemento.Location = new System.Drawing.Point(451, 171);
            this.txtComplemento.MaxLength = 400;
            this.txtComplemento.Name = "txtComplemento";
            this.txtComplemento.SelectedColor = System.Drawing.SystemColors.Info;
            this.txtComplemento.Size = new System.Drawing.Size(230, 20);
            this.txtComplemento.TabIndex = 35;
            this.txtComplemento.UnSelectedColor = System.Drawing.SystemColors.Window;
            // 
            // label14
            // 
            this.label14.AutoSize = true;
            this.label14.Location = new System.Drawing.Point(470, 196);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(64, 13);
            this.label14.TabIndex = 42;
            this.label14.Text = "* Município:";
            // 
            // label15
            // 
            this.label15.AutoSize = true;
            this.label15.Location = new System.Drawing.Point(7, 197);
            this.label15.Name = "label15";
            this.label15.Size = new System.Drawing.Size(37, 13);
            this.label15.TabIndex = 36;
            this.label15.Text = "Bairro:";
            // 
            // label16
            // 
            this.label16.AutoSize = true;
            this.label16.Location = new System.Drawing.Point(407, 196);
            this.label16.Name = "label16";
            this.label16.Size = new System.Drawing.Size(31, 13);
            this.label16.TabIndex = 40;
            this.label16.Text = "* UF:";
            // 
            // label17
            // 
            this.label17.AutoSize = true;
            this.label17.Location = new System.Drawing.Point(448, 155);
            this.label17.Name = "label17";
            this.label17.Size = new System.Drawing.Size(74, 13);
            this.label17.TabIndex = 34;
            this.label17.Text = "Complemento:";
            // 
            // txtTelefone1
            // 
            this.txtTelefone1.AsDateTime = new System.DateTime(2017, 10, 28, 14, 45, 1, 773);
            this.txtTelefone1.AsDecimal = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.txtTelefone1.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            this.txtTelefone1.DestacaValorNegativo = false;
            this.txtTelefone1.Location = new System.Drawing.Point(416, 255);
            this.txtTelefone1.MaxLength = 20;
            this.txtTelefone1.Name = "txtTelefone1";
            this.txtTelefone1.SelectedColor = System.Drawing.SystemColors.Info;
            this.txtTelefone1.Size = new System.Drawing.Size(128, 20);
            this.txtTelefone1.TabIndex = 49;
            this.txtTelefone1.UnSelectedColor = System.Drawing.SystemColors.Window;
            // 
            // txtTelefone2
            // 
            this.txtTelefone2.AsDateTime = new System.DateTime(2017, 10, 28, 14, 45, 1, 770);
            this.txtTelefone2.AsDecimal = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.txtTelefone2.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            this.txtTelefone2.DestacaValorNegativo = false;
            this.txtTelefone2.Location = new System.Drawing.Point(551, 255);
            this.txtTelefone2.MaxLength = 20;
            this.txtTelefone2.Name = "txtTelefone2";
            this.txtTelefone2.SelectedColor = System.Drawing.SystemColors.Info;
            this.txtTelefone2.Size = new System.Drawing.Size(130, 20);
            this.txtTelefone2.TabIndex = 51;
            this.txtTelefone2.UnSelectedColor = System.Drawing.SystemColors.Window;
            // 
            // txtCelular
            // 
            this.txtCelular.AsDateTime = new System.DateTime(2017, 10, 28, 14, 45, 1, 767);
            this.txtCelular.AsDecimal = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.txtCelular.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            this.txtCelular.DestacaValorNegativo = false;
            this.txtCelular.Location = new System.Drawing.Point(170, 296);
            this.txtCelular.MaxLength = 20;
            this.txtCelular.Name = "txtCelular";
            this.txtCelular.SelectedColor = System.Drawing.SystemColors.Info;
            this.txtCelular.Size = new System.Drawing.Size(113, 20);
            this.txtCelular.TabIndex = 55;
            this.txtCelular.UnSelectedColor = System.Drawing.SystemColors.Window;
            // 
            // txtFax
            // 
            this.txtFax.AsDateTime = new System.DateTime(2017, 10, 28, 14, 45, 1, 764);
            this.txtFax.AsDecimal = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.txtFax.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            this.txtFax.DestacaValorNegativo = false;
            this.txtFax.Location = new System.Drawing.Point(291, 296);
            this.txtFax.MaxLength = 20;
            this.txtFax.Name = "txtFax";
            this.txtFax.SelectedColor = System.Drawing.SystemColors.Info;
            this.txtFax.Size = new System.Drawing.Size(113, 20);
            this.txtFax.TabIndex = 57;
            this.txtFax.UnSelectedColor = System.Drawing.SystemColors.Window;
            // 
            // label18
            // 
            this.label18.AutoSize = true;
            this.label18.Location = new System.Drawing.Point(413, 239);
            this.label18.Name = "label18";
            this.label18.Size = new System.Drawing.Size(67, 13);
            this.label18.TabIndex = 48;
            this.label18.Text = "Telefone (1):";
            // 
            // label19
            // 
            this.label19.AutoSize = true;
            this.label19.Location = new System.Drawing.Point(548, 239);
            this.label19.Name = "label19";
            this.label19.Size = new System.Drawing.Size(67, 13);
            this.label19.TabIndex = 50;
            this.label19.Text = "Telefone (2):";
            // 
            // label20
            // 
            this.label20.AutoSize = true;
            this.label20.Location = new System.Drawing.Point(167, 280);
            this.label20.Name = "label20";
            this.label20.Size = new System.Drawing.Size(42, 13);
            this.label20.TabIndex = 54;
            this.label20.Text = "Celular:";
            // 
            // label21
            // 
            this.label21.AutoSize = true;
            this.label21.Location = new System.Drawing.Point(288, 280);
            this.label21.Name = "label21";
            this.label21.Size = new System.Drawing.Size(27, 13);
            this.label21.TabIndex = 56;
            this.label21.Text = "Fax:";
            // 
            // txtContato
            // 
            this.txtContato.AsDateTime = new System.DateTime(2017, 10, 28, 14, 45, 1, 753);
            this.txtContato.AsDecimal = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.txtContato.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            this.txtContato.DestacaValorNegativo = false;
            this.txtContato.Location = new System.Drawing.Point(416, 296);
            this.txtContato.MaxLength = 60;
            this.txtContato.Name = "txtContato";
            this.txtContato.SelectedColor = System.Drawing.SystemColors.Info;
            this.txtContato.Size = new System.Drawing.Size(265, 20);
            this.txtContato.TabIndex = 59;
            this.txtContato.UnSelectedColor = System.Drawing.SystemColors.Window;
            // 
            // txtEmail
            // 
            this.txtEmail.AsDateTime = new System.DateTime(2017, 10, 28, 14, 45, 1, 750);
            this.txtEmail.AsDecimal = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.txtEmail.DestacaValorNegativo = false;
            this.txtEmail.Location = new System.Drawing.Point(9, 338);
            this.txtEmail.MaxLength = 60;
            this.txtEmail.Name = "txtEmail";
            this.txtEmail.SelectedColor = System.Drawing.SystemColors.Info;
            this.txtEmail.Size = new System.Drawing.Size(308, 20);
            this.txtEmail.TabIndex = 61;
            this.txtEmail.UnSelectedColor = System.Drawing.SystemColors.Window;
            // 
            // label22
            // 
            this.label22.AutoSize = true;
            this.label22.Location = new System.Drawing.Point(413, 280);
            this.label22.Name = "label22";
            this.label22.Size = new System.Drawing.Size(47, 13);
            this.label22.TabIndex = 58;
            this.label22.Text = "Contato:";
            // 
            // label23
            // 
            this.label23.AutoSize = true;
            this.label23.Location = new System.Drawing.Point(6, 322);
            this.label23.Name = "label23";
            this.label23.Size = new System.Drawing.Size(38, 13);
            this.label23.TabIndex = 60;
            this.label23.Text = "E-mail:";
            // 
            // txtWebSite
            // 
            this.txtWebSite.AsDateTime = new System.DateTime(2017, 10, 28, 14, 45, 1, 734);
            this.txtWebSite.AsDecimal = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.txtWebSite.DestacaValorNegativo = false;
            this.txtWebSite.Location = new System.Drawing.Point(323, 338);
            this.txtWebSite.MaxLength = 60;
            this.txtWebSite.Name = "txtWebSite";
            this.txtWebSite.SelectedColor = System.Drawing.SystemColors.Info;
            this.txtWebSite.Size = new System.Drawing.Size(358, 20);
            this.txtWebSite.TabIndex = 63;
            this.txtWebSite.UnSelectedColor = System.Drawing.SystemColors.Window;
            // 
            // txtObs
            // 
            this.txtObs.AsDateTime = new System.DateTime(2017, 10, 28, 14, 45, 1, 731);
            this.txtObs.AsDecimal = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.txtObs.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            this.txtObs.DestacaValorNegativo = false;
            this.txtObs.Location = new System.Drawing.Point(9, 380);
            this.txtObs.MaxLength = 400;
            this.txtObs.Multiline = true;
            this.txtObs.Name = "txtObs";
            this.txtObs.SelectedColor = System.Drawing.SystemColors.Info;
            this.txtObs.Size = new System.Drawing.Size(674, 35);
            this.txtObs.TabIndex = 65;
            this.txtObs.UnSelectedColor = System.Drawing.SystemColors.Window;
            // 
            // label24
            // 
            this.label24.AutoSize = true;
            this.label24.Location = new System.Drawing.Point(320, 322);
            this.label24.Name = "label24";
            this.label24.Size = new System.Drawing.Size(54, 13);
            this.label24.TabIndex = 62;
            this.label24.Text = "Web Site:";
            // 
            // label25
            // 
            this.label25.AutoSize = true;
            this.label25.Location = new System.Drawing.Point(7, 364);
            this.label25.Name = "label25";
            this.label25.Size = new System.Drawing.Size(68, 13);
            this.label25.TabIndex = 64;
            this.label25.Text = "Observação:";
            // 
            // chkInativo
            // 
            this.chkInativo.AutoSize = true;
            this.chkInativo.Location = new System.Drawing.Point(629, 453);
            this.chkInativo.Name = "chkInativo";
            this.chkInativo.Size = new System.Drawing.Size(58, 17);
            this.chkInativo.TabIndex = 72;
            this.chkInativo.Text = "Inativo";
            this.chkInativo.UseVisualStyleBackColor = true;
            this.chkInativo.CheckedChanged += new System.EventHandler(this.chkInativo_CheckedChanged);
            this.chkInativo.KeyDown += new System.Windows.Forms.KeyEventHandler(this.chkInativo_KeyDown);
            // 
            // txtIE
            // 
            this.txtIE.AsDateTime = new System.DateTime(2017, 10, 28, 14, 45, 1, 720);
            this.txtIE.AsDecimal = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.txtIE.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            this.txtIE.DestacaValorNegativo = false;
            this.txtIE.Location = new System.Drawing.Point(127, 85);
            this.txtIE.MaxLength = 20;
            this.txtIE.Name = "txtIE";
            this.txtIE.SelectedColor = System.Drawing.SystemColors.Info;
            this.txtIE.Size = new System.Drawing.Size(127, 20);
            this.txtIE.TabIndex = 16;
            this.txtIE.UnSelectedColor = System.Drawing.SystemColors.Window;
            this.txtIE.Leave += new System.EventHandler(this.txtIE_Leave);
            // 
            // txtrg
            // 
            this.txtrg.AsDateTime = new System.DateTime(2017, 10, 28, 14, 45, 1, 717);
            this.txtrg.AsDecimal = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.txtrg.DestacaValorNegativo = false;
            this.txtrg.Location = new System.Drawing.Point(354, 85);
            this.txtrg.MaxLength = 15;
            this.txtrg.Name = "txtrg";
            this.txtrg.SelectedColor = System.Drawing.SystemColors.Info;
            this.txtrg.Size = new System.Drawing.Size(103, 20);
            this.txtrg.TabIndex = 20;
            this.txtrg.UnSelectedColor = System.Drawing.SystemColors.Window;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(6, 70);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(37, 13);
            this.label2.TabIndex = 13;
            this.label2.Text = "CNPJ:";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(124, 70);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(20, 13);
            this.label4.TabIndex = 15;
            this.label4.Text = "IE:";
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(257, 70);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(30, 13);
            this.label6.TabIndex = 17;
            this.label6.Text = "CPF:";
            // 
            // label51
            // 
            this.label51.AutoSize = true;
            this.label51.Location = new System.Drawing.Point(351, 70);
            this.label51.Name = "label51";
            this.label51.Size = new System.Drawing.Size(26, 13);
            this.label51.TabIndex = 19;
            this.label51.Text = "RG:";
            // 
            // txtCNPJ
            // 
            this.txtCNPJ.Location = new System.Drawing.Point(9, 85);
            this.txtCNPJ.Mask = "##,###,###/####-##";
            this.txtCNPJ.Name = "txtCNPJ";
            this.txtCNPJ.SelectedColor = System.Drawing.SystemColors.Info;
            this.txtCNPJ.Size = new System.Drawing.Size(112, 20);
            this.txtCNPJ.TabIndex = 14;
            this.txtCNPJ.UnSelectedColor = System.Drawing.SystemColors.Window;
            this.txtCNPJ.Leave += new System.EventHandler(this.txtcnpj_Leave);
            // 
            // txtCEP
            // 
            this.txtCEP.Location = new System.Drawing.Point(9, 255);
            this.txtCEP.Mask = "99999-999";
            this.txtCEP.Name = "txtCEP";
            this.txtCEP.SelectedColor = System.Drawing.SystemColors.Info;
            this.txtCEP.Size = new System.Drawing.Size(62, 20);
            this.txtCEP.TabIndex = 45;
            this.txtCEP.UnSelectedColor = System.Drawing.SystemColors.Window;
            // 
            // txtcpf
            // 
            this.txtcpf.Location = new System.Drawing.Point(260, 85);
            this.txtcpf.Mask = "###,###,###-##";
            this.txtcpf.Name = "txtcpf";
            this.txtcpf.SelectedColor = System.Drawing.SystemColors.Info;
            this.txtcpf.Size = new System.Drawing.Size(88, 20);
            this.txtcpf.TabIndex = 18;
            this.txtcpf.UnSelectedColor = System.Drawing.SystemColors.Window;
            this.txtcpf.Leave += new System.EventHandler(this.txtcpf_Leave);
            // 
            // txtDtNasc
            // 
            this.txtDtNasc.AsDateTime = new System.DateTime(2017, 10, 28, 14, 45, 1, 696);
            this.txtDtNasc.AsDecimal = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.txtDtNasc.AutoTypeValue = Draberix.Controls.enmAutoTypeValue.Date;
            this.txtDtNasc.DestacaValorNegativo = false;
            this.txtDtNasc.Location = new System.Drawing.Point(596, 85);
            this.txtDtNasc.Name = "txtDtNasc";
            this.txtDtNasc.SelectedColor = System.Drawing.SystemColors.Info;
            this.txtDtNasc.Size = new System.Drawing.Size(85, 20);
            this.txtDtNasc.TabIndex = 24;
            this.txtDtNasc.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.txtDtNasc.UnSelectedColor = System.Drawing.SystemColors.Window;
            this.txtDtNasc.Leave += new System.EventHandler(this.txtDtNasc_Leave);
            // 
            // chkUsarNoPda
            // 
            this.chkUsarNoPda.AutoSize = true;
            this.chkUsarNoPda.Location = new System.Drawing.Point(10, 453);
            this.chkUsarNoPda.Name = "chkUsarNoPda";
            this.chkUsarNoPda.Size = new System.Drawing.Size(88, 17);
            this.chkUsarNoPda.TabIndex = 70;
            this.chkUsarNoPda.Text = "Usar no PDA";
            this.chkUsarNoPda.UseVisualStyleBackColor = true;
            this.chkUsarNoPda.KeyDown += new System.Windows.Forms.KeyEventHandler(this.chkUsarNoPda_KeyDown);
            // 
            // txtReferencia
            // 
            this.txtReferencia.AsDateTime = new System.DateTime(2017, 10, 28, 14, 45, 1, 745);
            this.txtReferencia.AsDecimal = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.txtReferencia.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            this.txtReferencia.DestacaValorNegativo = false;
            this.txtReferencia.Location = new System.Drawing.Point(85, 255);
            this.txtReferencia.MaxLength = 60;
            this.txtReferencia.Name = "txtReferencia";
            this.txtReferencia.SelectedColor = System.Drawing.SystemColors.Info;
            this.txtReferencia.Size = new System.Drawing.Size(319, 20);
            this.txtReferencia.TabIndex = 47;
            this.txtReferencia.UnSelectedColor = System.Drawing.SystemColors.Window;
            // 
            // label53
            // 
            this.label53.AutoSize = true;
            this.label53.Location = new System.Drawing.Point(81, 239);
            this.label53.Name = "label53";
            this.label53.Size = new System.Drawing.Size(62, 13);
            this.label53.TabIndex = 46;
            this.label53.Text = "Referência:";
            // 
            // tabVincVendedor
            // 
            this.tabVincVendedor.Controls.Add(this.groupBox4);
            this.tabVincVendedor.Controls.Add(this.btnRemoverVendedor);
            this.tabVincVendedor.Controls.Add(this.btnAdicionarVendedor);
            this.tabVincVendedor.Controls.Add(this.lstVendedores);
            this.tabVincVendedor.Location = new System.Drawing.Point(4, 22);
            this.tabVincVendedor.Name = "tabVincVendedor";
            this.tabVincVendedor.Padding = new System.Windows.Forms.Padding(3);
            this.tabVincVendedor.Size = new System.Drawing.Size(693, 476);
            this.tabVincVendedor.TabIndex = 3;
            this.tabVincVendedor.Text = "Vínculo Vendedor";
            this.tabVincVendedor.UseVisualStyleBackColor = true;
            // 
            // groupBox4
            // 
            this.groupBox4.Controls.Add(this.lblNomeVendedor);
            this.groupBox4.Controls.Add(this.txtCodVendedor);
            this.groupBox4.Controls.Add(this.btnProcuraVendedor);
            this.groupBox4.Controls.Add(this.label56);
            this.groupBox4.Controls.Add(this.label57);
            this.groupBox4.Location = new System.Drawing.Point(6, 6);
            this.groupBox4.Name = "groupBox4";
            this.groupBox4.Size = new System.Drawing.Size(668, 68);
            this.groupBox4.TabIndex = 0;
            this.groupBox4.TabStop = false;
            this.groupBox4.Text = "Vendedores";
            // 
            // lblNomeVendedor
            // 
            this.lblNomeVendedor.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lblNomeVendedor.Location = new System.Drawing.Point(105, 32);
            this.lblNomeVendedor.Name = "lblNomeVendedor";
            this.lblNomeVendedor.Size = new System.Drawing.Size(549, 20);
            this.lblNomeVendedor.TabIndex = 4;
            this.lblNomeVendedor.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // txtCodVendedor
            // 
            this.txtCodVendedor.AsDateTime = new System.DateTime(2017, 10, 28, 14, 45, 2, 167);
            this.txtCodVendedor.AsDecimal = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.txtCodVendedor.AutoSelectNextControl = false;
            this.txtCodVendedor.DestacaValorNegativo = false;
            this.txtCodVendedor.Location = new System.Drawing.Point(9, 31);
            this.txtCodVendedor.Name = "txtCodVendedor";
            this.txtCodVendedor.SelectedColor = System.Drawing.SystemColors.Info;
            this.txtCodVendedor.Size = new System.Drawing.Size(56, 20);
            this.txtCodVendedor.TabIndex = 1;
            this.txtCodVendedor.UnSelectedColor = System.Drawing.SystemColors.Window;
            this.txtCodVendedor.TextChanged += new System.EventHandler(this.txtCodVendedor_TextChanged);
            this.txtCodVendedor.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtCodVendedor_KeyDown);
            this.txtCodVendedor.Leave += new System.EventHandler(this.txtCodVendedor_Leave);
            // 
            // btnProcuraVendedor
            // 
            this.btnProcuraVendedor.Location = new System.Drawing.Point(69, 30);
            this.btnProcuraVendedor.Name = "btnProcuraVendedor";
            this.btnProcuraVendedor.Size = new System.Drawing.Size(30, 23);
            this.btnProcuraVendedor.TabIndex = 2;
            this.btnProcuraVendedor.UseVisualStyleBackColor = true;
            this.btnProcuraVendedor.Click += new System.EventHandler(this.btnProcuraVendedor_Click);
            // 
            // label56
            // 
            this.label56.AutoSize = true;
            this.label56.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label56.Location = new System.Drawing.Point(6, 16);
            this.label56.Name = "label56";
            this.label56.Size = new System.Drawing.Size(43, 13);
            this.label56.TabIndex = 0;
            this.label56.Text = "Código:";
            // 
            // label57
            // 
            this.label57.AutoSize = true;
            this.label57.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label57.Location = new System.Drawing.Point(102, 16);
            this.label57.Name = "label57";
            this.label57.Size = new System.Drawing.Size(38, 13);
            this.label57.TabIndex = 3;
            this.label57.Text = "Nome:";
            // 
            // btnRemoverVendedor
            // 
            this.btnRemoverVendedor.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnRemoverVendedor.Location = new System.Drawing.Point(565, 80);
            this.btnRemoverVendedor.Name = "btnRemoverVendedor";
            this.btnRemoverVendedor.Size = new System.Drawing.Size(109, 23);
            this.btnRemoverVendedor.TabIndex = 2;
            this.btnRemoverVendedor.Text = "Remover Vendedor";
            this.btnRemoverVendedor.UseVisualStyleBackColor = true;
            this.btnRemoverVendedor.Click += new System.EventHandler(this.btnRemoverVendedor_Click);
            // 
            // btnAdicionarVendedor
            // 
            this.btnAdicionarVendedor.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnAdicionarVendedor.Location = new System.Drawing.Point(447, 80);
            this.btnAdicionarVendedor.Name = "btnAdicionarVendedor";
            this.btnAdicionarVendedor.Size = new System.Drawing.Size(112, 23);
            this.btnAdicionarVendedor.TabIndex = 1;
            this.btnAdicionarVendedor.Text = "Adicionar Vendedor";
            this.btnAdicionarVendedor.UseVisualStyleBackColor = true;
            this.btnAdicionarVendedor.Click += new System.EventHandler(this.btnAdicionarVendedor_Click);
            // 
            // lstVendedores
            // 
            this.lstVendedores.ContextMenuStrip = this.contextMenuStrip1;
            this.lstVendedores.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.lstVendedores.FullRowSelect = true;
            this.lstVendedores.HideSelection = false;
            this.lstVendedores.ItemAlternateBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(232)))), ((int)(((byte)(232)))), ((int)(((byte)(232)))));
            this.lstVendedores.ItemBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(190)))), ((int)(((byte)(205)))), ((int)(((byte)(213)))));
            this.lstVendedores.Location = new System.Drawing.Point(3, 143);
            this.lstVendedores.Name = "lstVendedores";
            this.lstVendedores.OwnerDraw = true;
            this.lstVendedores.Size = new System.Drawing.Size(687, 330);
            this.lstVendedores.TabIndex = 3;
            this.lstVendedores.UseCompatibleStateImageBehavior = false;
            this.lstVendedores.KeyDown += new System.Windows.Forms.KeyEventHandler(this.lstVendedores_KeyDown);
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.adicionarVendedorToolStripMenuItem,
            this.removerVendedorToolStripMenuItem});
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            this.contextMenuStrip1.Size = new System.Drawing.Size(179, 48);
            // 
            // adicionarVendedorToolStripMenuItem
            // 
            this.adicionarVendedorToolStripMenuItem.Name = "adicionarVendedorToolStripMenuItem";
            this.adicionarVendedorToolStripMenuItem.Size = new System.Drawing.Size(178, 22);
            this.adicionarVendedorToolStripMenuItem.Text = "Adicionar Vendedor";
            this.adicionarVendedorToolStripMenuItem.Click += new System.EventHandler(this.adicionarVendedorToolStripMenuItem_Click);
            // 
            // removerVendedorToolStripMenuItem
            // 
            this.removerVendedorToolStripMenuItem.Name = "removerVendedorToolStripMenuItem";
            this.removerVendedorToolStripMenuItem.Size = new System.Drawing.Size(178, 22);
            this.removerVendedorToolStripMenuItem.Text = "Remover Vendedor";
            this.removerVendedorToolStripMenuItem.Click += new System.EventHandler(this.removerVendedorToolStripMenuItem_Click);
            // 
            // tbDependente
            // 
            this.tbDependente.Controls.Add(this.btnAdicionarDependente);
            this.tbDependente.Controls.Add(this.groupBox3);
            this.tbDependente.Controls.Add(this.lstDependentes);
            this.tbDependente.Location = new System.Drawing.Point(4, 22);
            this.tbDependente.Name = "tbDependente";
            this.tbDependente.Padding = new System.Windows.Forms.Padding(3);
            this.tbDependente.Size = new System.Drawing.Size(693, 476);
            this.tbDependente.TabIndex = 4;
            this.tbDependente.Text = "Dependentes";
            this.tbDependente.UseVisualStyleBackColor = true;
            // 
            // btnAdicionarDependente
            // 
            this.btnAdicionarDependente.Location = new System.Drawing.Point(514, 71);
            this.btnAdicionarDependente.Name = "btnAdicionarDependente";
            this.btnAdicionarDependente.Size = new System.Drawing.Size(160, 23);
            this.btnAdicionarDependente.TabIndex = 1;
            this.btnAdicionarDependente.Text = "Adicionar dependente";
            this.btnAdicionarDependente.UseVisualStyleBackColor = true;
            this.btnAdicionarDependente.Click += new System.EventHandler(this.btnAdicionarDependente_Click);
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.cmbTipoDependente);
            this.groupBox3.Controls.Add(this.txtCodDependente);
            this.groupBox3.Controls.Add(this.label59);
            this.groupBox3.Controls.Add(this.btnPesquisaDependente);
            this.groupBox3.Controls.Add(this.label55);
            this.groupBox3.Controls.Add(this.lblDescricaoDepedente);
            this.groupBox3.Controls.Add(this.label58);
            this.groupBox3.Location = new System.Drawing.Point(6, 6);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(668, 61);
            this.groupBox3.TabIndex = 0;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "Dependentes";
            // 
            // cmbTipoDependente
            // 
            this.cmbTipoDependente.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbTipoDependente.FormattingEnabled = true;
            this.cmbTipoDependente.Location = new System.Drawing.Point(508, 31);
            this.cmbTipoDependente.Name = "cmbTipoDependente";
            this.cmbTipoDependente.SelectedColor = System.Drawing.SystemColors.Info;
            this.cmbTipoDependente.Size = new System.Drawing.Size(154, 21);
            this.cmbTipoDependente.TabIndex = 2;
            this.cmbTipoDependente.UnSelectedColor = System.Drawing.SystemColors.Window;
            // 
            // txtCodDependente
            // 
            this.txtCodDependente.AsDateTime = new System.DateTime(2017, 10, 28, 14, 45, 2, 241);
            this.txtCodDependente.AsDecimal = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.txtCodDependente.AutoFormat = false;
            this.txtCodDependente.AutoSelectNextControl = false;
            this.txtCodDependente.AutoTypeValue = Draberix.Controls.enmAutoTypeValue.Integer;
            this.txtCodDependente.DestacaValorNegativo = false;
            this.txtCodDependente.Location = new System.Drawing.Point(9, 31);
            this.txtCodDependente.Name = "txtCodDependente";
            this.txtCodDependente.SelectedColor = System.Drawing.SystemColors.Info;
            this.txtCodDependente.Size = new System.Drawing.Size(52, 20);
            this.txtCodDependente.TabIndex = 0;
            this.txtCodDependente.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.txtCodDependente.UnSelectedColor = System.Drawing.SystemColors.Window;
            this.txtCodDependente.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtCodDependente_KeyDown);
            this.txtCodDependente.Leave += new System.EventHandler(this.txtCodDependente_Leave);
            // 
            // label59
            // 
            this.label59.AutoSize = true;
            this.label59.Location = new System.Drawing.Point(505, 15);
            this.label59.Name = "label59";
            this.label59.Size = new System.Drawing.Size(106, 13);
            this.label59.TabIndex = 5;
            this.label59.Text = "Tipo de dependente:";
            // 
            // btnPesquisaDependente
            // 
            this.btnPesquisaDependente.Location = new System.Drawing.Point(64, 29);
            this.btnPesquisaDependente.Name = "btnPesquisaDependente";
            this.btnPesquisaDependente.Size = new System.Drawing.Size(28, 24);
            this.btnPesquisaDependente.TabIndex = 1;
            this.btnPesquisaDependente.UseVisualStyleBackColor = true;
            this.btnPesquisaDependente.Click += new System.EventHandler(this.btnPesquisaDependente_Click);
            // 
            // label55
            // 
            this.label55.AutoSize = true;
            this.label55.Location = new System.Drawing.Point(6, 15);
            this.label55.Name = "label55";
            this.label55.Size = new System.Drawing.Size(43, 13);
            this.label55.TabIndex = 0;
            this.label55.Text = "Código:";
            // 
            // lblDescricaoDepedente
            // 
            this.lblDescricaoDepedente.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lblDescricaoDepedente.Location = new System.Drawing.Point(95, 32);
            this.lblDescricaoDepedente.Name = "lblDescricaoDepedente";
            this.lblDescricaoDepedente.Size = new System.Drawing.Size(407, 20);
            this.lblDescricaoDepedente.TabIndex = 4;
            // 
            // label58
            // 
            this.label58.AutoSize = true;
            this.label58.Location = new System.Drawing.Point(92, 15);
            this.label58.Name = "label58";
            this.label58.Size = new System.Drawing.Size(85, 13);
            this.label58.TabIndex = 3;
            this.label58.Text = "Nome do Cliente";
            // 
            // lstDependentes
            // 
            this.lstDependentes.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.lstDependentes.FullRowSelect = true;
            this.lstDependentes.HideSelection = false;
            this.lstDependentes.ItemAlternateBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(232)))), ((int)(((byte)(232)))), ((int)(((byte)(232)))));
            this.lstDependentes.ItemBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(190)))), ((int)(((byte)(205)))), ((int)(((byte)(213)))));
            this.lstDependentes.Location = new System.Drawing.Point(3, 134);
            this.lstDependentes.Name = "lstDependentes";
            this.lstDependentes.OwnerDraw = true;
            this.lstDependentes.Size = new System.Drawing.Size(687, 339);
            this.lstDependentes.TabIndex = 2;
            this.lstDependentes.UseCompatibleStateImageBehavior = false;
            // 
            // lblInformativoCliPrincipal
            // 
            this.lblInformativoCliPrincipal.AutoSize = true;
            this.lblInformativoCliPrincipal.Location = new System.Drawing.Point(7, 423);
            this.lblInformativoCliPrincipal.Name = "lblInformativoCliPrincipal";
            this.lblInformativoCliPrincipal.Size = new System.Drawing.Size(84, 13);
            this.lblInformativoCliPrincipal.TabIndex = 66;
            this.lblInformativoCliPrincipal.Text = "Dependente de:";
            // 
            // lblClientePrincipal
            // 
            this.lblClientePrincipal.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lblClientePrincipal.Font = new System.Drawing.Font("Microsoft Sans Serif", 7F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblClientePrincipal.Location = new System.Drawing.Point(149, 423);
            this.lblClientePrincipal.Name = "lblClientePrincipal";
            this.lblClientePrincipal.Size = new System.Drawing.Size(500, 16);
            this.lblClientePrincipal.TabIndex = 68;
            // 
            // lblCodClientePrincipal
            // 
            this.lblCodClientePrincipal.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lblCodClientePrincipal.Font = new System.Drawing.Font("Microsoft Sans Serif", 7F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblCodClientePrincipal.Location = new System.Drawing.Point(99, 423);
            this.lblCodClientePrincipal.Name = "lblCodClientePrincipal";
            this.lblCodClientePrincipal.Size = new System.Drawing.Size(44, 16);
            this.lblCodClientePrincipal.TabIndex = 67;
            // 
            // txtNrCasa
            // 
            this.txtNrCasa.AsDateTime = new System.DateTime(2017, 10, 28, 14, 45, 1, 689);
            this.txtNrCasa.AsDecimal = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.txtNrCasa.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            this.txtNrCasa.DestacaValorNegativo = false;
            this.txtNrCasa.Location = new System.Drawing.Point(343, 171);
            this.txtNrCasa.MaxLength = 20;
            this.txtNrCasa.Name = "txtNrCasa";
            this.txtNrCasa.SelectedColor = System.Drawing.SystemColors.Info;
            this.txtNrCasa.Size = new System.Drawing.Size(102, 20);
            this.txtNrCasa.TabIndex = 33;
            this.txtNrCasa.UnSelectedColor = System.Drawing.SystemColors.Window;
            this.txtNrCasa.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtNrCasa_KeyPress);
            // 
            // lblNrCasa
            // 
            this.lblNrCasa.AutoSize = true;
            this.lblNrCasa.Location = new System.Drawing.Point(340, 155);
            this.lblNrCasa.Name = "lblNrCasa";
            this.lblNrCasa.Size = new System.Drawing.Size(47, 13);
            this.lblNrCasa.TabIndex = 32;
            this.lblNrCasa.Text = "Número:";
            // 
            // cmbUFCliente
            // 
            this.cmbUFCliente.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.Suggest;
            this.cmbUFCliente.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
            this.cmbUFCliente.DropDownHeight = 90;
            this.cmbUFCliente.FormattingEnabled = true;
            this.cmbUFCliente.IntegralHeight = false;
            this.cmbUFCliente.Location = new System.Drawing.Point(410, 212);
            this.cmbUFCliente.MaxLength = 2;
            this.cmbUFCliente.Name = "cmbUFCliente";
            this.cmbUFCliente.SelectedColor = System.Drawing.SystemColors.Info;
            this.cmbUFCliente.Size = new System.Drawing.Size(57, 21);
            this.cmbUFCliente.TabIndex = 41;
            this.cmbUFCliente.UnSelectedColor = System.Drawing.SystemColors.Window;
            this.cmbUFCliente.Leave += new System.EventHandler(this.cmbUFCliente_Leave);
            // 
            // cmbMunicipioCliente
            // 
            this.cmbMunicipioCliente.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.Suggest;
            this.cmbMunicipioCliente.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
            this.cmbMunicipioCliente.DropDownHeight = 90;
            this.cmbMunicipioCliente.ForeColor = System.Drawing.SystemColors.WindowText;
            this.cmbMunicipioCliente.FormattingEnabled = true;
            this.cmbMunicipioCliente.IntegralHeight = false;
            this.cmbMunicipioCliente.Location = new System.Drawing.Point(473, 212);
            this.cmbMunicipioCliente.MaxLength = 40;
            this.cmbMunicipioCliente.Name = "cmbMunicipioCliente";
            this.cmbMunicipioCliente.SelectedColor = System.Drawing.SystemColors.Info;
            this.cmbMunicipioCliente.Size = new System.Drawing.Size(208, 21);
            this.cmbMunicipioCliente.TabIndex = 43;
            this.cmbMunicipioCliente.UnSelectedColor = System.Drawing.SystemColors.Window;
            // 
            // zenraTix
            // 
            this.zenraTix.Location = new System.Drawing.Point(0, 0);
            this.zenraTix.Name = "ZenraTix";
            this.zenraTix.Size = new System.Drawing.Size(201, 165);
            this.zenraTix.TabIndex = 0;
            // 
            // cmbPaises
            // 
            this.cmbPaises.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.Suggest;
            this.cmbPaises.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
            this.cmbPaises.DropDownHeight = 90;
            this.cmbPaises.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbPaises.ForeColor = System.Drawing.SystemColors.WindowText;
            this.cmbPaises.FormattingEnabled = true;
            this.cmbPaises.IntegralHeight = false;
            this.cmbPaises.Location = new System.Drawing.Point(244, 212);
            this.cmbPaises.MaxLength = 40;
            this.cmbPaises.Name = "cmbPaises";
            this.cmbPaises.SelectedColor = System.Drawing.SystemColors.Info;
            this.cmbPaises.Size = new System.Drawing.Size(160, 21);
            this.cmbPaises.TabIndex = 39;
            this.cmbPaises.UnSelectedColor = System.Drawing.SystemColors.Window;
            this.cmbPaises.Leave += new System.EventHandler(this.cmbPaises_Leave);
            // 
            // label62
            // 
            this.label62.AutoSize = true;
            this.label62.Location = new System.Drawing.Point(240, 196);
            this.label62.Name = "label62";
            this.label62.Size = new System.Drawing.Size(39, 13);
            this.label62.TabIndex = 38;
            this.label62.Text = "* País:";
            // 
            // label63
            // 
            this.label63.AutoSize = true;
            this.label63.Location = new System.Drawing.Point(7, 280);
            this.label63.Name = "label63";
            this.label63.Size = new System.Drawing.Size(113, 13);
            this.label63.TabIndex = 52;
            this.label63.Text = "Nº. Inscrição Suframa:";
            // 
            // txtNumeroInscricaoSuframa
            // 
            this.txtNumeroInscricaoSuframa.AsDateTime = new System.DateTime(2017, 10, 28, 14, 45, 1, 612);
            this.txtNumeroInscricaoSuframa.AsDecimal = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.txtNumeroInscricaoSuframa.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            this.txtNumeroInscricaoSuframa.DestacaValorNegativo = false;
            this.txtNumeroInscricaoSuframa.Location = new System.Drawing.Point(9, 296);
            this.txtNumeroInscricaoSuframa.MaxLength = 20;
            this.txtNumeroInscricaoSuframa.Name = "txtNumeroInscricaoSuframa";
            this.txtNumeroInscricaoSuframa.SelectedColor = System.Drawing.SystemColors.Info;
            this.txtNumeroInscricaoSuframa.Size = new System.Drawing.Size(151, 20);
            this.txtNumeroInscricaoSuframa.TabIndex = 53;
            this.txtNumeroInscricaoSuframa.UnSelectedColor = System.Drawing.SystemColors.Window;
            // 
            // btnHelpSped
            // 
            this.btnHelpSped.BackgroundImage = global::Draberix.Solus.Properties.Resources.sped;
            this.btnHelpSped.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.btnHelpSped.FlatAppearance.BorderSize = 0;
            this.btnHelpSped.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnHelpSped.Location = new System.Drawing.Point(9, 519);
            this.btnHelpSped.Name = "btnHelpSped";
            this.btnHelpSped.Size = new System.Drawing.Size(57, 23);
            this.btnHelpSped.TabIndex = 10;
            this.btnHelpSped.UseVisualStyleBackColor = true;
            this.btnHelpSped.Click += new System.EventHandler(this.btnHelpSped_Click);
            // 
            // btnRemoverVincCliPrincipal
            // 
            this.btnRemoverVincCliPrincipal.Image = ((System.Drawing.Image)(resources.GetObject("btnRemoverVincCliPrincipal.Image")));
            this.btnRemoverVincCliPrincipal.Location = new System.Drawing.Point(655, 421);
            this.btnRemoverVincCliPrincipal.Name = "btnRemoverVincCliPrincipal";
            this.btnRemoverVincCliPrincipal.Size = new System.Drawing.Size(28, 22);
            this.btnRemoverVincCliPrincipal.TabIndex = 69;
            this.btnRemoverVincCliPrincipal.UseVisualStyleBackColor = true;
            this.btnRemoverVincCliPrincipal.Click += new System.EventHandler(this.btnRemoverVincCliPrincipal_Click);
            // 
            // btnCriarTipoCliente
            // 
            this.btnCriarTipoCliente.Image = ((System.Drawing.Image)(resources.GetObject("btnCriarTipoCliente.Image")));
            this.btnCriarTipoCliente.Location = new System.Drawing.Point(170, 43);
            this.btnCriarTipoCliente.Name = "btnCriarTipoCliente";
            this.btnCriarTipoCliente.Size = new System.Drawing.Size(26, 21);
            this.btnCriarTipoCliente.TabIndex = 8;
            this.btnCriarTipoCliente.Text = "...";
            this.btnCriarTipoCliente.UseVisualStyleBackColor = true;
            this.btnCriarTipoCliente.Click += new System.EventHandler(this.btnCriarTipoCliente_Click);
            // 
            // chkProdRural
            // 
            this.chkProdRural.AutoSize = true;
            this.chkProdRural.Location = new System.Drawing.Point(104, 453);
            this.chkProdRural.Name = "chkProdRural";
            this.chkProdRural.Size = new System.Drawing.Size(175, 17);
            this.chkProdRural.TabIndex = 71;
            this.chkProdRural.Text = "Produtor Rural ou Agropecuário";
            this.chkProdRural.UseVisualStyleBackColor = true;
            this.chkProdRural.CheckedChanged += new System.EventHandler(this.chkProdRural_CheckedChanged);
            // 
            // cbxIndIE
            // 
            this.cbxIndIE.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbxIndIE.DropDownWidth = 480;
            this.cbxIndIE.FormattingEnabled = true;
            this.cbxIndIE.Items.AddRange(new object[] {
            "Contribuinte ICMS",
            "Contribuinte isento de Inscrição no cadastro de Contribuintes do ICMS",
            "Não Contribuinte, que pode ou não possuir Inscrição Estadual no Cadastro de Contri" +
                "buintes do ICMS"});
            this.cbxIndIE.Location = new System.Drawing.Point(509, 43);
            this.cbxIndIE.Name = "cbxIndIE";
            this.cbxIndIE.SelectedColor = System.Drawing.SystemColors.Info;
            this.cbxIndIE.Size = new System.Drawing.Size(172, 21);
            this.cbxIndIE.TabIndex = 12;
            this.cbxIndIE.UnSelectedColor = System.Drawing.SystemColors.Window;
            this.cbxIndIE.SelectedIndexChanged += new System.EventHandler(this.cbxIndIE_SelectedIndexChanged);
            // 
            // lblIndIE
            // 
            this.lblIndIE.AutoSize = true;
            this.lblIndIE.Location = new System.Drawing.Point(506, 28);
            this.lblIndIE.Name = "lblIndIE";
            this.lblIndIE.Size = new System.Drawing.Size(82, 13);
            this.lblIndIE.TabIndex = 11;
            this.lblIndIE.Text = "Indicador da IE:";
            // 
            // lblDocEstrang
            // 
            this.lblDocEstrang.AutoSize = true;
            this.lblDocEstrang.Location = new System.Drawing.Point(460, 70);
            this.lblDocEstrang.Name = "lblDocEstrang";
            this.lblDocEstrang.Size = new System.Drawing.Size(89, 13);
            this.lblDocEstrang.TabIndex = 21;
            this.lblDocEstrang.Text = "Doc. Estrangeiro:";
            // 
            // txtDocEstrang
            // 
            this.txtDocEstrang.AsDateTime = new System.DateTime(2017, 10, 28, 14, 45, 1, 574);
            this.txtDocEstrang.AsDecimal = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.txtDocEstrang.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            this.txtDocEstrang.DestacaValorNegativo = false;
            this.txtDocEstrang.Enabled = false;
            this.txtDocEstrang.Location = new System.Drawing.Point(463, 85);
            this.txtDocEstrang.MaxLength = 20;
            this.txtDocEstrang.Name = "txtDocEstrang";
            this.txtDocEstrang.SelectedColor = System.Drawing.SystemColors.Info;
            this.txtDocEstrang.Size = new System.Drawing.Size(127, 20);
            this.txtDocEstrang.TabIndex = 22;
            this.txtDocEstrang.UnSelectedColor = System.Drawing.SystemColors.Window;
            // 
            // frmCliente
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(720, 548);
            this.Controls.Add(this.btnHelpSped);
            this.Name = "frmCliente";
            this.Text = "Cadastro de Clientes";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmCliente_FormClosing);
            this.Load += new System.EventHandler(this.frmCliente_Load);
            this.Controls.SetChildIndex(this.btnHelpSped, 0);
            this.Controls.SetChildIndex(this.tcEdit, 0);
            this.Controls.SetChildIndex(this.btnCancelar, 0);
            this.Controls.SetChildIndex(this.btnConfirmar, 0);
            this.tbGeneral.ResumeLayout(false);
            this.tbGeneral.PerformLayout();
            this.tcEdit.ResumeLayout(false);
            this.tabPage1.ResumeLayout(false);
            this.tabPage1.PerformLayout();
            this.panel3.ResumeLayout(false);
            this.panel3.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.tabPage2.ResumeLayout(false);
            this.tabPage2.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.tbInfoComp.ResumeLayout(false);
            this.groupBox8.ResumeLayout(false);
            this.groupBox8.PerformLayout();
            this.gpWebcam.ResumeLayout(false);
            this.gpWebcam.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbWebcam)).EndInit();
            this.groupBox6.ResumeLayout(false);
            this.groupBox6.PerformLayout();
            this.groupBox5.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pbFoto)).EndInit();
            this.tabVincVendedor.ResumeLayout(false);
            this.groupBox4.ResumeLayout(false);
            this.groupBox4.PerformLayout();
            this.contextMenuStrip1.ResumeLayout(false);
            this.tbDependente.ResumeLayout(false);
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            this.ResumeLayout(false);

		}
	}
}
