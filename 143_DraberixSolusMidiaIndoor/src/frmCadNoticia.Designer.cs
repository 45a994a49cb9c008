using System;
using System.Text;
using System.Windows.Forms;
using Draberix.Models;
using Draberix.Controls;

namespace Draberix.Solus.MidiaIndoor
{
    partial class frmCadNoticia : mdlBaseEdit
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmCadNoticia));
            this.lblID = new System.Windows.Forms.Label();
            this.txtID = new Draberix.Controls.talsatorTextBox(this.components);
            this.chkInativo = new System.Windows.Forms.CheckBox();
            this.lblDataAlteracao = new System.Windows.Forms.Label();
            this.txtDataAlteracao = new Draberix.Controls.talsatorTextBox(this.components);
            this.lblDataCadastro = new System.Windows.Forms.Label();
            this.txtDataCadastro = new Draberix.Controls.talsatorTextBox(this.components);
            this.label1 = new System.Windows.Forms.Label();
            this.txtDescricaoManual = new Draberix.Controls.talsatorTextBox(this.components);
            this.label2 = new System.Windows.Forms.Label();
            this.chkUsaRSS = new System.Windows.Forms.CheckBox();
            this.groupBox4 = new System.Windows.Forms.GroupBox();
            this.label6 = new System.Windows.Forms.Label();
            this.panel2 = new System.Windows.Forms.Panel();
            this.pctAlinhamentoVerticalBottom = new System.Windows.Forms.PictureBox();
            this.pctAlinhamentoVerticalCentro = new System.Windows.Forms.PictureBox();
            this.pctAlinhamentoVerticalTop = new System.Windows.Forms.PictureBox();
            this.label7 = new System.Windows.Forms.Label();
            this.panel1 = new System.Windows.Forms.Panel();
            this.pctAlinhamentoHorizontalDireita = new System.Windows.Forms.PictureBox();
            this.pctAlinhamentoHorizontalCentro = new System.Windows.Forms.PictureBox();
            this.pctAlinhamentoHorizontalEsquerda = new System.Windows.Forms.PictureBox();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.label8 = new System.Windows.Forms.Label();
            this.cmbFonteFamilia = new System.Windows.Forms.ComboBox();
            this.chkFonteSublinhado = new System.Windows.Forms.CheckBox();
            this.cmbFonteTamanho = new System.Windows.Forms.ComboBox();
            this.chkFonteNegrito = new System.Windows.Forms.CheckBox();
            this.label9 = new System.Windows.Forms.Label();
            this.chkFonteItalico = new System.Windows.Forms.CheckBox();
            this.groupbox29 = new System.Windows.Forms.GroupBox();
            this.pnlBgBottomColor = new System.Windows.Forms.Panel();
            this.label12 = new System.Windows.Forms.Label();
            this.bntEscolherBgCorBottom = new System.Windows.Forms.Button();
            this.pnlBgTopColor = new System.Windows.Forms.Panel();
            this.label13 = new System.Windows.Forms.Label();
            this.bntEscolherBgCorTop = new System.Windows.Forms.Button();
            this.pnlTextoBottomColor = new System.Windows.Forms.Panel();
            this.label11 = new System.Windows.Forms.Label();
            this.bntEscolherTextoCorBottom = new System.Windows.Forms.Button();
            this.pnlTextoTopColor = new System.Windows.Forms.Panel();
            this.label10 = new System.Windows.Forms.Label();
            this.bntEscolherTextoCorTop = new System.Windows.Forms.Button();
            this.colorDialog1 = new System.Windows.Forms.ColorDialog();
            this.txtCaminhoRSS = new Draberix.Controls.talsatorTextBox(this.components);
            this.tbGeneral.SuspendLayout();
            this.tcEdit.SuspendLayout();
            this.groupBox4.SuspendLayout();
            this.panel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pctAlinhamentoVerticalBottom)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pctAlinhamentoVerticalCentro)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pctAlinhamentoVerticalTop)).BeginInit();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pctAlinhamentoHorizontalDireita)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pctAlinhamentoHorizontalCentro)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pctAlinhamentoHorizontalEsquerda)).BeginInit();
            this.groupBox3.SuspendLayout();
            this.groupbox29.SuspendLayout();
            this.SuspendLayout();
            // 
            // tbGeneral
            // 
            this.tbGeneral.BackColor = System.Drawing.SystemColors.Window;
            this.tbGeneral.Controls.Add(this.txtCaminhoRSS);
            this.tbGeneral.Controls.Add(this.groupbox29);
            this.tbGeneral.Controls.Add(this.groupBox4);
            this.tbGeneral.Controls.Add(this.groupBox3);
            this.tbGeneral.Controls.Add(this.chkUsaRSS);
            this.tbGeneral.Controls.Add(this.label2);
            this.tbGeneral.Controls.Add(this.txtDescricaoManual);
            this.tbGeneral.Controls.Add(this.label1);
            this.tbGeneral.Controls.Add(this.chkInativo);
            this.tbGeneral.Controls.Add(this.lblDataAlteracao);
            this.tbGeneral.Controls.Add(this.txtDataAlteracao);
            this.tbGeneral.Controls.Add(this.lblDataCadastro);
            this.tbGeneral.Controls.Add(this.txtDataCadastro);
            this.tbGeneral.Controls.Add(this.lblID);
            this.tbGeneral.Controls.Add(this.txtID);
            this.tbGeneral.UseVisualStyleBackColor = false;
            // 
            // tcEdit
            // 
            this.tcEdit.TabIndex = 0;
            // 
            // btnCancelar
            // 
            this.btnCancelar.BackColor = System.Drawing.SystemColors.Control;
            this.btnCancelar.TabIndex = 2;
            this.btnCancelar.UseVisualStyleBackColor = false;
            // 
            // btnConfirmar
            // 
            this.btnConfirmar.BackColor = System.Drawing.SystemColors.Control;
            this.btnConfirmar.TabIndex = 1;
            this.btnConfirmar.UseVisualStyleBackColor = false;
            // 
            // lblID
            // 
            this.lblID.AutoSize = true;
            this.lblID.Location = new System.Drawing.Point(13, 15);
            this.lblID.Name = "lblID";
            this.lblID.Size = new System.Drawing.Size(21, 13);
            this.lblID.TabIndex = 0;
            this.lblID.Text = "ID:";
            // 
            // txtID
            // 
            this.txtID.AsDateTime = new System.DateTime(2012, 12, 31, 11, 1, 41, 290);
            this.txtID.AsDecimal = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.txtID.AutoTypeValue = Draberix.Controls.enmAutoTypeValue.Integer;
            this.txtID.BackColor = System.Drawing.SystemColors.Window;
            this.txtID.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtID.DestacaValorNegativo = false;
            this.txtID.Enabled = false;
            this.txtID.Location = new System.Drawing.Point(16, 32);
            this.txtID.Name = "txtID";
            this.txtID.ReadOnly = true;
            this.txtID.SelectedColor = System.Drawing.SystemColors.Info;
            this.txtID.Size = new System.Drawing.Size(90, 20);
            this.txtID.TabIndex = 1;
            this.txtID.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.txtID.UnSelectedColor = System.Drawing.SystemColors.Window;
            // 
            // chkInativo
            // 
            this.chkInativo.AutoSize = true;
            this.chkInativo.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.chkInativo.Location = new System.Drawing.Point(647, 420);
            this.chkInativo.Name = "chkInativo";
            this.chkInativo.Size = new System.Drawing.Size(56, 17);
            this.chkInativo.TabIndex = 0;
            this.chkInativo.Text = "Inativo";
            this.chkInativo.UseVisualStyleBackColor = true;
            // 
            // lblDataAlteracao
            // 
            this.lblDataAlteracao.AutoSize = true;
            this.lblDataAlteracao.Location = new System.Drawing.Point(143, 400);
            this.lblDataAlteracao.Name = "lblDataAlteracao";
            this.lblDataAlteracao.Size = new System.Drawing.Size(96, 13);
            this.lblDataAlteracao.TabIndex = 13;
            this.lblDataAlteracao.Text = "Data de Alteração:";
            // 
            // txtDataAlteracao
            // 
            this.txtDataAlteracao.AsDateTime = new System.DateTime(2012, 9, 8, 15, 15, 42, 0);
            this.txtDataAlteracao.AsDecimal = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.txtDataAlteracao.AutoTypeValue = Draberix.Controls.enmAutoTypeValue.DateTime;
            this.txtDataAlteracao.BackColor = System.Drawing.SystemColors.Window;
            this.txtDataAlteracao.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtDataAlteracao.DateFormat = Draberix.Controls.enmDateFormat.ddMMyyyyHHmmss;
            this.txtDataAlteracao.DestacaValorNegativo = false;
            this.txtDataAlteracao.Enabled = false;
            this.txtDataAlteracao.Location = new System.Drawing.Point(146, 417);
            this.txtDataAlteracao.Name = "txtDataAlteracao";
            this.txtDataAlteracao.ReadOnly = true;
            this.txtDataAlteracao.SelectedColor = System.Drawing.SystemColors.Info;
            this.txtDataAlteracao.Size = new System.Drawing.Size(124, 20);
            this.txtDataAlteracao.TabIndex = 14;
            this.txtDataAlteracao.Text = "08/09/2012 15:15:42";
            this.txtDataAlteracao.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.txtDataAlteracao.UnSelectedColor = System.Drawing.SystemColors.Window;
            // 
            // lblDataCadastro
            // 
            this.lblDataCadastro.AutoSize = true;
            this.lblDataCadastro.Location = new System.Drawing.Point(13, 400);
            this.lblDataCadastro.Name = "lblDataCadastro";
            this.lblDataCadastro.Size = new System.Drawing.Size(93, 13);
            this.lblDataCadastro.TabIndex = 11;
            this.lblDataCadastro.Text = "Data de Cadastro:";
            // 
            // txtDataCadastro
            // 
            this.txtDataCadastro.AsDateTime = new System.DateTime(2012, 9, 8, 15, 15, 47, 0);
            this.txtDataCadastro.AsDecimal = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.txtDataCadastro.AutoTypeValue = Draberix.Controls.enmAutoTypeValue.DateTime;
            this.txtDataCadastro.BackColor = System.Drawing.SystemColors.Window;
            this.txtDataCadastro.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtDataCadastro.DateFormat = Draberix.Controls.enmDateFormat.ddMMyyyyHHmmss;
            this.txtDataCadastro.DestacaValorNegativo = false;
            this.txtDataCadastro.Enabled = false;
            this.txtDataCadastro.Location = new System.Drawing.Point(16, 417);
            this.txtDataCadastro.Name = "txtDataCadastro";
            this.txtDataCadastro.ReadOnly = true;
            this.txtDataCadastro.SelectedColor = System.Drawing.SystemColors.Info;
            this.txtDataCadastro.Size = new System.Drawing.Size(124, 20);
            this.txtDataCadastro.TabIndex = 12;
            this.txtDataCadastro.Text = "08/09/2012 15:15:47";
            this.txtDataCadastro.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.txtDataCadastro.UnSelectedColor = System.Drawing.SystemColors.Window;
            // 
            // label1
            // 
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.Location = new System.Drawing.Point(13, 154);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(690, 30);
            this.label1.TabIndex = 6;
            this.label1.Text = resources.GetString("label1.Text");
            // 
            // txtDescricaoManual
            // 
            this.txtDescricaoManual.AsDateTime = new System.DateTime(2012, 12, 31, 11, 1, 41, 270);
            this.txtDescricaoManual.AsDecimal = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.txtDescricaoManual.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtDescricaoManual.DestacaValorNegativo = false;
            this.txtDescricaoManual.Location = new System.Drawing.Point(16, 82);
            this.txtDescricaoManual.MaxLength = 255;
            this.txtDescricaoManual.Multiline = true;
            this.txtDescricaoManual.Name = "txtDescricaoManual";
            this.txtDescricaoManual.SelectedColor = System.Drawing.SystemColors.Info;
            this.txtDescricaoManual.Size = new System.Drawing.Size(687, 37);
            this.txtDescricaoManual.TabIndex = 3;
            this.txtDescricaoManual.UnSelectedColor = System.Drawing.SystemColors.Window;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(13, 63);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(83, 13);
            this.label2.TabIndex = 2;
            this.label2.Text = "Notícia Manual:";
            // 
            // chkUsaRSS
            // 
            this.chkUsaRSS.AutoSize = true;
            this.chkUsaRSS.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.chkUsaRSS.Location = new System.Drawing.Point(16, 131);
            this.chkUsaRSS.Name = "chkUsaRSS";
            this.chkUsaRSS.Size = new System.Drawing.Size(46, 17);
            this.chkUsaRSS.TabIndex = 4;
            this.chkUsaRSS.Text = "RSS";
            this.chkUsaRSS.UseVisualStyleBackColor = true;
            this.chkUsaRSS.CheckedChanged += new System.EventHandler(this.chkUsaRSS_CheckedChanged);
            // 
            // groupBox4
            // 
            this.groupBox4.Controls.Add(this.label6);
            this.groupBox4.Controls.Add(this.panel2);
            this.groupBox4.Controls.Add(this.label7);
            this.groupBox4.Controls.Add(this.panel1);
            this.groupBox4.Location = new System.Drawing.Point(480, 198);
            this.groupBox4.Name = "groupBox4";
            this.groupBox4.Size = new System.Drawing.Size(221, 127);
            this.groupBox4.TabIndex = 10;
            this.groupBox4.TabStop = false;
            this.groupBox4.Text = "Layout";
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(12, 23);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(118, 13);
            this.label6.TabIndex = 0;
            this.label6.Text = "Alinhamento Horizontal:";
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.pctAlinhamentoVerticalBottom);
            this.panel2.Controls.Add(this.pctAlinhamentoVerticalCentro);
            this.panel2.Controls.Add(this.pctAlinhamentoVerticalTop);
            this.panel2.Location = new System.Drawing.Point(15, 89);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(103, 24);
            this.panel2.TabIndex = 3;
            // 
            // pctAlinhamentoVerticalBottom
            // 
            this.pctAlinhamentoVerticalBottom.BackColor = System.Drawing.SystemColors.ButtonFace;
            this.pctAlinhamentoVerticalBottom.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pctAlinhamentoVerticalBottom.Cursor = System.Windows.Forms.Cursors.Hand;
            this.pctAlinhamentoVerticalBottom.Dock = System.Windows.Forms.DockStyle.Left;
            this.pctAlinhamentoVerticalBottom.Image = global::Draberix.Solus.MidiaIndoor.Properties.Resources.layout_aligment_vertical_bottom2;
            this.pctAlinhamentoVerticalBottom.Location = new System.Drawing.Point(58, 0);
            this.pctAlinhamentoVerticalBottom.Name = "pctAlinhamentoVerticalBottom";
            this.pctAlinhamentoVerticalBottom.Size = new System.Drawing.Size(29, 24);
            this.pctAlinhamentoVerticalBottom.TabIndex = 18;
            this.pctAlinhamentoVerticalBottom.TabStop = false;
            this.pctAlinhamentoVerticalBottom.Click += new System.EventHandler(this.pctAlinhamentoVerticalBottom_Click);
            this.pctAlinhamentoVerticalBottom.MouseLeave += new System.EventHandler(this.pctAlinhamentoVerticalBottom_MouseLeave);
            this.pctAlinhamentoVerticalBottom.MouseHover += new System.EventHandler(this.pctAlinhamentoVerticalBottom_MouseHover);
            // 
            // pctAlinhamentoVerticalCentro
            // 
            this.pctAlinhamentoVerticalCentro.BackColor = System.Drawing.SystemColors.ControlDark;
            this.pctAlinhamentoVerticalCentro.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pctAlinhamentoVerticalCentro.Cursor = System.Windows.Forms.Cursors.Hand;
            this.pctAlinhamentoVerticalCentro.Dock = System.Windows.Forms.DockStyle.Left;
            this.pctAlinhamentoVerticalCentro.Image = ((System.Drawing.Image)(resources.GetObject("pctAlinhamentoVerticalCentro.Image")));
            this.pctAlinhamentoVerticalCentro.Location = new System.Drawing.Point(29, 0);
            this.pctAlinhamentoVerticalCentro.Name = "pctAlinhamentoVerticalCentro";
            this.pctAlinhamentoVerticalCentro.Size = new System.Drawing.Size(29, 24);
            this.pctAlinhamentoVerticalCentro.TabIndex = 17;
            this.pctAlinhamentoVerticalCentro.TabStop = false;
            this.pctAlinhamentoVerticalCentro.Click += new System.EventHandler(this.pctAlinhamentoVerticalCentro_Click);
            this.pctAlinhamentoVerticalCentro.MouseLeave += new System.EventHandler(this.pctAlinhamentoVerticalCentro_MouseLeave);
            this.pctAlinhamentoVerticalCentro.MouseHover += new System.EventHandler(this.pctAlinhamentoVerticalCentro_MouseHover);
            // 
            // pctAlinhamentoVerticalTop
            // 
            this.pctAlinhamentoVerticalTop.BackColor = System.Drawing.SystemColors.ButtonFace;
            this.pctAlinhamentoVerticalTop.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pctAlinhamentoVerticalTop.Cursor = System.Windows.Forms.Cursors.Hand;
            this.pctAlinhamentoVerticalTop.Dock = System.Windows.Forms.DockStyle.Left;
            this.pctAlinhamentoVerticalTop.Image = global::Draberix.Solus.MidiaIndoor.Properties.Resources.layout_aligment_vertical_top2;
            this.pctAlinhamentoVerticalTop.Location = new System.Drawing.Point(0, 0);
            this.pctAlinhamentoVerticalTop.Name = "pctAlinhamentoVerticalTop";
            this.pctAlinhamentoVerticalTop.Size = new System.Drawing.Size(29, 24);
            this.pctAlinhamentoVerticalTop.TabIndex = 16;
            this.pctAlinhamentoVerticalTop.TabStop = false;
            this.pctAlinhamentoVerticalTop.Click += new System.EventHandler(this.pctAlinhamentoVerticalTop_Click);
            this.pctAlinhamentoVerticalTop.MouseLeave += new System.EventHandler(this.pctAlinhamentoVerticalTop_MouseLeave);
            this.pctAlinhamentoVerticalTop.MouseHover += new System.EventHandler(this.pctAlinhamentoVerticalTop_MouseHover);
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(12, 73);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(106, 13);
            this.label7.TabIndex = 2;
            this.label7.Text = "Alinhamento Vertical:";
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.pctAlinhamentoHorizontalDireita);
            this.panel1.Controls.Add(this.pctAlinhamentoHorizontalCentro);
            this.panel1.Controls.Add(this.pctAlinhamentoHorizontalEsquerda);
            this.panel1.Location = new System.Drawing.Point(15, 40);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(103, 24);
            this.panel1.TabIndex = 1;
            // 
            // pctAlinhamentoHorizontalDireita
            // 
            this.pctAlinhamentoHorizontalDireita.BackColor = System.Drawing.SystemColors.ButtonFace;
            this.pctAlinhamentoHorizontalDireita.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pctAlinhamentoHorizontalDireita.Cursor = System.Windows.Forms.Cursors.Hand;
            this.pctAlinhamentoHorizontalDireita.Dock = System.Windows.Forms.DockStyle.Left;
            this.pctAlinhamentoHorizontalDireita.Image = global::Draberix.Solus.MidiaIndoor.Properties.Resources.layout_aligment_horizontal_right2;
            this.pctAlinhamentoHorizontalDireita.Location = new System.Drawing.Point(58, 0);
            this.pctAlinhamentoHorizontalDireita.Name = "pctAlinhamentoHorizontalDireita";
            this.pctAlinhamentoHorizontalDireita.Size = new System.Drawing.Size(29, 24);
            this.pctAlinhamentoHorizontalDireita.TabIndex = 18;
            this.pctAlinhamentoHorizontalDireita.TabStop = false;
            this.pctAlinhamentoHorizontalDireita.Click += new System.EventHandler(this.pctAlinhamentoHorizontalDireita_Click);
            this.pctAlinhamentoHorizontalDireita.MouseLeave += new System.EventHandler(this.pctAlinhamentoHorizontalDireita_MouseLeave);
            this.pctAlinhamentoHorizontalDireita.MouseHover += new System.EventHandler(this.pctAlinhamentoHorizontalDireita_MouseHover);
            // 
            // pctAlinhamentoHorizontalCentro
            // 
            this.pctAlinhamentoHorizontalCentro.BackColor = System.Drawing.SystemColors.ButtonFace;
            this.pctAlinhamentoHorizontalCentro.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pctAlinhamentoHorizontalCentro.Cursor = System.Windows.Forms.Cursors.Hand;
            this.pctAlinhamentoHorizontalCentro.Dock = System.Windows.Forms.DockStyle.Left;
            this.pctAlinhamentoHorizontalCentro.Image = global::Draberix.Solus.MidiaIndoor.Properties.Resources.layout_aligment_horizontal_center2;
            this.pctAlinhamentoHorizontalCentro.Location = new System.Drawing.Point(29, 0);
            this.pctAlinhamentoHorizontalCentro.Name = "pctAlinhamentoHorizontalCentro";
            this.pctAlinhamentoHorizontalCentro.Size = new System.Drawing.Size(29, 24);
            this.pctAlinhamentoHorizontalCentro.TabIndex = 17;
            this.pctAlinhamentoHorizontalCentro.TabStop = false;
            this.pctAlinhamentoHorizontalCentro.Click += new System.EventHandler(this.pctAlinhamentoHorizontalCentro_Click);
            this.pctAlinhamentoHorizontalCentro.MouseLeave += new System.EventHandler(this.pctAlinhamentoHorizontalCentro_MouseLeave);
            this.pctAlinhamentoHorizontalCentro.MouseHover += new System.EventHandler(this.pctAlinhamentoHorizontalCentro_MouseHover);
            // 
            // pctAlinhamentoHorizontalEsquerda
            // 
            this.pctAlinhamentoHorizontalEsquerda.BackColor = System.Drawing.SystemColors.ControlDark;
            this.pctAlinhamentoHorizontalEsquerda.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pctAlinhamentoHorizontalEsquerda.Cursor = System.Windows.Forms.Cursors.Hand;
            this.pctAlinhamentoHorizontalEsquerda.Dock = System.Windows.Forms.DockStyle.Left;
            this.pctAlinhamentoHorizontalEsquerda.Image = global::Draberix.Solus.MidiaIndoor.Properties.Resources.layout_aligment_horizontal_left2;
            this.pctAlinhamentoHorizontalEsquerda.Location = new System.Drawing.Point(0, 0);
            this.pctAlinhamentoHorizontalEsquerda.Name = "pctAlinhamentoHorizontalEsquerda";
            this.pctAlinhamentoHorizontalEsquerda.Size = new System.Drawing.Size(29, 24);
            this.pctAlinhamentoHorizontalEsquerda.TabIndex = 16;
            this.pctAlinhamentoHorizontalEsquerda.TabStop = false;
            this.pctAlinhamentoHorizontalEsquerda.Click += new System.EventHandler(this.pctAlinhamentoHorizontalEsquerda_Click);
            this.pctAlinhamentoHorizontalEsquerda.MouseLeave += new System.EventHandler(this.pctAlinhamentoHorizontalEsquerda_MouseLeave);
            this.pctAlinhamentoHorizontalEsquerda.MouseHover += new System.EventHandler(this.pctAlinhamentoHorizontalEsquerda_MouseHover);
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.label8);
            this.groupBox3.Controls.Add(this.cmbFonteFamilia);
            this.groupBox3.Controls.Add(this.chkFonteSublinhado);
            this.groupBox3.Controls.Add(this.cmbFonteTamanho);
            this.groupBox3.Controls.Add(this.chkFonteNegrito);
            this.groupBox3.Controls.Add(this.label9);
            this.groupBox3.Controls.Add(this.chkFonteItalico);
            this.groupBox3.Location = new System.Drawing.Point(16, 198);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(221, 127);
            this.groupBox3.TabIndex = 7;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "Fonte";
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(13, 21);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(44, 13);
            this.label8.TabIndex = 0;
            this.label8.Text = "Família:";
            // 
            // cmbFonteFamilia
            // 
            this.cmbFonteFamilia.Cursor = System.Windows.Forms.Cursors.Default;
            this.cmbFonteFamilia.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbFonteFamilia.FormattingEnabled = true;
            this.cmbFonteFamilia.Location = new System.Drawing.Point(74, 15);
            this.cmbFonteFamilia.Name = "cmbFonteFamilia";
            this.cmbFonteFamilia.Size = new System.Drawing.Size(138, 21);
            this.cmbFonteFamilia.TabIndex = 1;
            // 
            // chkFonteSublinhado
            // 
            this.chkFonteSublinhado.AutoSize = true;
            this.chkFonteSublinhado.Cursor = System.Windows.Forms.Cursors.Hand;
            this.chkFonteSublinhado.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.chkFonteSublinhado.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Underline, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.chkFonteSublinhado.Location = new System.Drawing.Point(87, 72);
            this.chkFonteSublinhado.Name = "chkFonteSublinhado";
            this.chkFonteSublinhado.Size = new System.Drawing.Size(77, 17);
            this.chkFonteSublinhado.TabIndex = 5;
            this.chkFonteSublinhado.Text = "Sublinhado";
            this.chkFonteSublinhado.UseVisualStyleBackColor = true;
            this.chkFonteSublinhado.Visible = false;
            // 
            // cmbFonteTamanho
            // 
            this.cmbFonteTamanho.Cursor = System.Windows.Forms.Cursors.Default;
            this.cmbFonteTamanho.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbFonteTamanho.FormattingEnabled = true;
            this.cmbFonteTamanho.Location = new System.Drawing.Point(74, 43);
            this.cmbFonteTamanho.Name = "cmbFonteTamanho";
            this.cmbFonteTamanho.Size = new System.Drawing.Size(138, 21);
            this.cmbFonteTamanho.TabIndex = 3;
            // 
            // chkFonteNegrito
            // 
            this.chkFonteNegrito.AutoSize = true;
            this.chkFonteNegrito.Cursor = System.Windows.Forms.Cursors.Hand;
            this.chkFonteNegrito.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.chkFonteNegrito.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.chkFonteNegrito.Location = new System.Drawing.Point(16, 75);
            this.chkFonteNegrito.Name = "chkFonteNegrito";
            this.chkFonteNegrito.Size = new System.Drawing.Size(33, 17);
            this.chkFonteNegrito.TabIndex = 4;
            this.chkFonteNegrito.Text = "N";
            this.chkFonteNegrito.UseVisualStyleBackColor = true;
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(13, 49);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(55, 13);
            this.label9.TabIndex = 2;
            this.label9.Text = "Tamanho:";
            // 
            // chkFonteItalico
            // 
            this.chkFonteItalico.AutoSize = true;
            this.chkFonteItalico.Cursor = System.Windows.Forms.Cursors.Hand;
            this.chkFonteItalico.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.chkFonteItalico.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.chkFonteItalico.Location = new System.Drawing.Point(16, 98);
            this.chkFonteItalico.Name = "chkFonteItalico";
            this.chkFonteItalico.Size = new System.Drawing.Size(52, 17);
            this.chkFonteItalico.TabIndex = 6;
            this.chkFonteItalico.Text = "Itálico";
            this.chkFonteItalico.UseVisualStyleBackColor = true;
            // 
            // groupbox29
            // 
            this.groupbox29.Controls.Add(this.pnlBgBottomColor);
            this.groupbox29.Controls.Add(this.label12);
            this.groupbox29.Controls.Add(this.bntEscolherBgCorBottom);
            this.groupbox29.Controls.Add(this.pnlBgTopColor);
            this.groupbox29.Controls.Add(this.label13);
            this.groupbox29.Controls.Add(this.bntEscolherBgCorTop);
            this.groupbox29.Controls.Add(this.pnlTextoBottomColor);
            this.groupbox29.Controls.Add(this.label11);
            this.groupbox29.Controls.Add(this.bntEscolherTextoCorBottom);
            this.groupbox29.Controls.Add(this.pnlTextoTopColor);
            this.groupbox29.Controls.Add(this.label10);
            this.groupbox29.Controls.Add(this.bntEscolherTextoCorTop);
            this.groupbox29.Location = new System.Drawing.Point(243, 198);
            this.groupbox29.Name = "groupbox29";
            this.groupbox29.Size = new System.Drawing.Size(231, 127);
            this.groupbox29.TabIndex = 9;
            this.groupbox29.TabStop = false;
            this.groupbox29.Text = "Cor";
            // 
            // pnlBgBottomColor
            // 
            this.pnlBgBottomColor.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pnlBgBottomColor.Location = new System.Drawing.Point(138, 90);
            this.pnlBgBottomColor.Name = "pnlBgBottomColor";
            this.pnlBgBottomColor.Size = new System.Drawing.Size(23, 21);
            this.pnlBgBottomColor.TabIndex = 11;
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.Location = new System.Drawing.Point(6, 96);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(82, 13);
            this.label12.TabIndex = 9;
            this.label12.Text = "Fundo (Bottom):";
            // 
            // bntEscolherBgCorBottom
            // 
            this.bntEscolherBgCorBottom.BackColor = System.Drawing.SystemColors.Control;
            this.bntEscolherBgCorBottom.Cursor = System.Windows.Forms.Cursors.Hand;
            this.bntEscolherBgCorBottom.Location = new System.Drawing.Point(106, 88);
            this.bntEscolherBgCorBottom.Name = "bntEscolherBgCorBottom";
            this.bntEscolherBgCorBottom.Size = new System.Drawing.Size(26, 23);
            this.bntEscolherBgCorBottom.TabIndex = 10;
            this.bntEscolherBgCorBottom.Text = "...";
            this.bntEscolherBgCorBottom.UseVisualStyleBackColor = false;
            this.bntEscolherBgCorBottom.Click += new System.EventHandler(this.bntEscolherBgCorBottom_Click);
            // 
            // pnlBgTopColor
            // 
            this.pnlBgTopColor.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pnlBgTopColor.Location = new System.Drawing.Point(138, 65);
            this.pnlBgTopColor.Name = "pnlBgTopColor";
            this.pnlBgTopColor.Size = new System.Drawing.Size(23, 21);
            this.pnlBgTopColor.TabIndex = 8;
            // 
            // label13
            // 
            this.label13.AutoSize = true;
            this.label13.Location = new System.Drawing.Point(6, 71);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(68, 13);
            this.label13.TabIndex = 6;
            this.label13.Text = "Fundo (Top):";
            // 
            // bntEscolherBgCorTop
            // 
            this.bntEscolherBgCorTop.BackColor = System.Drawing.SystemColors.Control;
            this.bntEscolherBgCorTop.Cursor = System.Windows.Forms.Cursors.Hand;
            this.bntEscolherBgCorTop.Location = new System.Drawing.Point(106, 63);
            this.bntEscolherBgCorTop.Name = "bntEscolherBgCorTop";
            this.bntEscolherBgCorTop.Size = new System.Drawing.Size(26, 23);
            this.bntEscolherBgCorTop.TabIndex = 7;
            this.bntEscolherBgCorTop.Text = "...";
            this.bntEscolherBgCorTop.UseVisualStyleBackColor = false;
            this.bntEscolherBgCorTop.Click += new System.EventHandler(this.bntEscolherBgCorTop_Click);
            // 
            // pnlTextoBottomColor
            // 
            this.pnlTextoBottomColor.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pnlTextoBottomColor.Location = new System.Drawing.Point(138, 40);
            this.pnlTextoBottomColor.Name = "pnlTextoBottomColor";
            this.pnlTextoBottomColor.Size = new System.Drawing.Size(23, 21);
            this.pnlTextoBottomColor.TabIndex = 5;
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Location = new System.Drawing.Point(6, 46);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(79, 13);
            this.label11.TabIndex = 3;
            this.label11.Text = "Texto (Bottom):";
            // 
            // bntEscolherTextoCorBottom
            // 
            this.bntEscolherTextoCorBottom.BackColor = System.Drawing.SystemColors.Control;
            this.bntEscolherTextoCorBottom.Cursor = System.Windows.Forms.Cursors.Hand;
            this.bntEscolherTextoCorBottom.Location = new System.Drawing.Point(106, 38);
            this.bntEscolherTextoCorBottom.Name = "bntEscolherTextoCorBottom";
            this.bntEscolherTextoCorBottom.Size = new System.Drawing.Size(26, 23);
            this.bntEscolherTextoCorBottom.TabIndex = 4;
            this.bntEscolherTextoCorBottom.Text = "...";
            this.bntEscolherTextoCorBottom.UseVisualStyleBackColor = false;
            this.bntEscolherTextoCorBottom.Click += new System.EventHandler(this.bntEscolherTextoCorBottom_Click);
            // 
            // pnlTextoTopColor
            // 
            this.pnlTextoTopColor.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pnlTextoTopColor.Location = new System.Drawing.Point(138, 15);
            this.pnlTextoTopColor.Name = "pnlTextoTopColor";
            this.pnlTextoTopColor.Size = new System.Drawing.Size(23, 21);
            this.pnlTextoTopColor.TabIndex = 2;
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Location = new System.Drawing.Point(6, 21);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(65, 13);
            this.label10.TabIndex = 0;
            this.label10.Text = "Texto (Top):";
            // 
            // bntEscolherTextoCorTop
            // 
            this.bntEscolherTextoCorTop.BackColor = System.Drawing.SystemColors.Control;
            this.bntEscolherTextoCorTop.Cursor = System.Windows.Forms.Cursors.Hand;
            this.bntEscolherTextoCorTop.Location = new System.Drawing.Point(106, 13);
            this.bntEscolherTextoCorTop.Name = "bntEscolherTextoCorTop";
            this.bntEscolherTextoCorTop.Size = new System.Drawing.Size(26, 23);
            this.bntEscolherTextoCorTop.TabIndex = 1;
            this.bntEscolherTextoCorTop.Text = "...";
            this.bntEscolherTextoCorTop.UseVisualStyleBackColor = false;
            this.bntEscolherTextoCorTop.Click += new System.EventHandler(this.bntEscolherTextoCorTop_Click);
            // 
            // txtCaminhoRSS
            // 
            this.txtCaminhoRSS.AsDateTime = new System.DateTime(2012, 12, 31, 11, 1, 41, 190);
            this.txtCaminhoRSS.AsDecimal = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.txtCaminhoRSS.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtCaminhoRSS.DestacaValorNegativo = false;
            this.txtCaminhoRSS.Location = new System.Drawing.Point(78, 131);
            this.txtCaminhoRSS.MaxLength = 255;
            this.txtCaminhoRSS.Multiline = true;
            this.txtCaminhoRSS.Name = "txtCaminhoRSS";
            this.txtCaminhoRSS.SelectedColor = System.Drawing.SystemColors.Info;
            this.txtCaminhoRSS.Size = new System.Drawing.Size(625, 20);
            this.txtCaminhoRSS.TabIndex = 5;
            this.txtCaminhoRSS.UnSelectedColor = System.Drawing.SystemColors.Window;
            // 
            // frmCadNoticia
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.WhiteSmoke;
            this.ClientSize = new System.Drawing.Size(742, 516);
            this.Name = "frmCadNoticia";
            this.Text = "frmCadNoticia";
            this.tbGeneral.ResumeLayout(false);
            this.tbGeneral.PerformLayout();
            this.tcEdit.ResumeLayout(false);
            this.groupBox4.ResumeLayout(false);
            this.groupBox4.PerformLayout();
            this.panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pctAlinhamentoVerticalBottom)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pctAlinhamentoVerticalCentro)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pctAlinhamentoVerticalTop)).EndInit();
            this.panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pctAlinhamentoHorizontalDireita)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pctAlinhamentoHorizontalCentro)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pctAlinhamentoHorizontalEsquerda)).EndInit();
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            this.groupbox29.ResumeLayout(false);
            this.groupbox29.PerformLayout();
            this.ResumeLayout(false);

        }
        #endregion

        private System.Windows.Forms.Label lblID;
        private Draberix.Controls.talsatorTextBox txtID;
        private System.Windows.Forms.CheckBox chkInativo;
        private System.Windows.Forms.Label lblDataAlteracao;
        private Draberix.Controls.talsatorTextBox txtDataAlteracao;
        private System.Windows.Forms.Label lblDataCadastro;
        private Draberix.Controls.talsatorTextBox txtDataCadastro;
        private System.Windows.Forms.CheckBox chkUsaRSS;
        private System.Windows.Forms.Label label2;
        private Draberix.Controls.talsatorTextBox txtDescricaoManual;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.GroupBox groupBox4;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.PictureBox pctAlinhamentoVerticalBottom;
        private System.Windows.Forms.PictureBox pctAlinhamentoVerticalCentro;
        private System.Windows.Forms.PictureBox pctAlinhamentoVerticalTop;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.PictureBox pctAlinhamentoHorizontalDireita;
        private System.Windows.Forms.PictureBox pctAlinhamentoHorizontalCentro;
        private System.Windows.Forms.PictureBox pctAlinhamentoHorizontalEsquerda;
        private System.Windows.Forms.GroupBox groupBox3;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.ComboBox cmbFonteFamilia;
        private System.Windows.Forms.CheckBox chkFonteSublinhado;
        private System.Windows.Forms.ComboBox cmbFonteTamanho;
        private System.Windows.Forms.CheckBox chkFonteNegrito;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.CheckBox chkFonteItalico;
        private System.Windows.Forms.GroupBox groupbox29;
        private System.Windows.Forms.Panel pnlBgBottomColor;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.Button bntEscolherBgCorBottom;
        private System.Windows.Forms.Panel pnlBgTopColor;
        private System.Windows.Forms.Label label13;
        private System.Windows.Forms.Button bntEscolherBgCorTop;
        private System.Windows.Forms.Panel pnlTextoBottomColor;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.Button bntEscolherTextoCorBottom;
        private System.Windows.Forms.Panel pnlTextoTopColor;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.Button bntEscolherTextoCorTop;
        private System.Windows.Forms.ColorDialog colorDialog1;
        private Draberix.Controls.talsatorTextBox txtCaminhoRSS;
    }
}
