namespace Draberix.Solus.EFD.PisCofins.UI.Controls
{
    partial class ucDeterminaEcf
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Código gerado pelo Designer de Componentes

        /// <summary> 
        /// Método necessário para suporte ao Designer - não modifique 
        /// o conteúdo deste método com o editor de código.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.grpData = new System.Windows.Forms.GroupBox();
            this.lblDataDe = new System.Windows.Forms.Label();
            this.lblDataPara = new System.Windows.Forms.Label();
            this.dtDe = new System.Windows.Forms.DateTimePicker();
            this.dtPara = new System.Windows.Forms.DateTimePicker();
            this.prgProgresso = new System.Windows.Forms.ProgressBar();
            this.lblStatus = new System.Windows.Forms.Label();
            this.grpAlterações = new System.Windows.Forms.GroupBox();
            this.lstAlteracoes = new System.Windows.Forms.ListView();
            this.clmDataDe = new System.Windows.Forms.ColumnHeader();
            this.clmDataAte = new System.Windows.Forms.ColumnHeader();
            this.clnPdv = new System.Windows.Forms.ColumnHeader();
            this.clnCod = new System.Windows.Forms.ColumnHeader();
            this.clnNumSerie = new System.Windows.Forms.ColumnHeader();
            this.clnMarca = new System.Windows.Forms.ColumnHeader();
            this.clnModelo = new System.Windows.Forms.ColumnHeader();
            this.ctMenuLista = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.removerToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.removerTodosToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.btnAdicionar = new System.Windows.Forms.Button();
            this.btnConfirma = new System.Windows.Forms.Button();
            this.grpECF = new System.Windows.Forms.GroupBox();
            this.lblModelo = new System.Windows.Forms.Label();
            this.txtModelo = new Draberix.Controls.talsatorTextBox(this.components);
            this.lblMarca = new System.Windows.Forms.Label();
            this.txtMarca = new Draberix.Controls.talsatorTextBox(this.components);
            this.lblNumSerie = new System.Windows.Forms.Label();
            this.txtNumSerie = new Draberix.Controls.talsatorTextBox(this.components);
            this.btnPesqEcf = new System.Windows.Forms.Button();
            this.txtIdEcf = new Draberix.Controls.talsatorTextBox(this.components);
            this.lblIdForn = new System.Windows.Forms.Label();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.lblDescricaoPdv = new System.Windows.Forms.Label();
            this.txtPdv = new Draberix.Controls.talsatorTextBox(this.components);
            this.btnPesqPdv = new System.Windows.Forms.Button();
            this.txtIdPdv = new Draberix.Controls.talsatorTextBox(this.components);
            this.lblCodPdv = new System.Windows.Forms.Label();
            this.grpData.SuspendLayout();
            this.grpAlterações.SuspendLayout();
            this.ctMenuLista.SuspendLayout();
            this.grpECF.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // grpData
            // 
            this.grpData.Controls.Add(this.lblDataDe);
            this.grpData.Controls.Add(this.lblDataPara);
            this.grpData.Controls.Add(this.dtDe);
            this.grpData.Controls.Add(this.dtPara);
            this.grpData.Location = new System.Drawing.Point(4, 5);
            this.grpData.Name = "grpData";
            this.grpData.Size = new System.Drawing.Size(408, 45);
            this.grpData.TabIndex = 1;
            this.grpData.TabStop = false;
            this.grpData.Text = "Data de Movimento";
            // 
            // lblDataDe
            // 
            this.lblDataDe.AutoSize = true;
            this.lblDataDe.Location = new System.Drawing.Point(6, 26);
            this.lblDataDe.Name = "lblDataDe";
            this.lblDataDe.Size = new System.Drawing.Size(37, 13);
            this.lblDataDe.TabIndex = 0;
            this.lblDataDe.Text = "Inicial:";
            // 
            // lblDataPara
            // 
            this.lblDataPara.AutoSize = true;
            this.lblDataPara.Location = new System.Drawing.Point(261, 26);
            this.lblDataPara.Name = "lblDataPara";
            this.lblDataPara.Size = new System.Drawing.Size(32, 13);
            this.lblDataPara.TabIndex = 2;
            this.lblDataPara.Text = "Final:";
            // 
            // dtDe
            // 
            this.dtDe.CustomFormat = "";
            this.dtDe.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.dtDe.Location = new System.Drawing.Point(49, 20);
            this.dtDe.MinDate = new System.DateTime(2011, 7, 1, 0, 0, 0, 0);
            this.dtDe.Name = "dtDe";
            this.dtDe.Size = new System.Drawing.Size(98, 20);
            this.dtDe.TabIndex = 1;
            this.dtDe.Value = new System.DateTime(2011, 10, 14, 13, 43, 25, 0);
            this.dtDe.KeyDown += new System.Windows.Forms.KeyEventHandler(this.dtDe_KeyDown);
            // 
            // dtPara
            // 
            this.dtPara.CustomFormat = "";
            this.dtPara.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.dtPara.Location = new System.Drawing.Point(299, 20);
            this.dtPara.Name = "dtPara";
            this.dtPara.Size = new System.Drawing.Size(98, 20);
            this.dtPara.TabIndex = 3;
            this.dtPara.KeyDown += new System.Windows.Forms.KeyEventHandler(this.dtPara_KeyDown);
            // 
            // prgProgresso
            // 
            this.prgProgresso.Location = new System.Drawing.Point(4, 408);
            this.prgProgresso.Name = "prgProgresso";
            this.prgProgresso.Size = new System.Drawing.Size(240, 23);
            this.prgProgresso.TabIndex = 12;
            // 
            // lblStatus
            // 
            this.lblStatus.Location = new System.Drawing.Point(250, 408);
            this.lblStatus.Name = "lblStatus";
            this.lblStatus.Size = new System.Drawing.Size(59, 23);
            this.lblStatus.TabIndex = 11;
            this.lblStatus.Text = "0 / 0";
            this.lblStatus.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // grpAlterações
            // 
            this.grpAlterações.Controls.Add(this.lstAlteracoes);
            this.grpAlterações.Location = new System.Drawing.Point(4, 233);
            this.grpAlterações.Name = "grpAlterações";
            this.grpAlterações.Size = new System.Drawing.Size(408, 168);
            this.grpAlterações.TabIndex = 9;
            this.grpAlterações.TabStop = false;
            this.grpAlterações.Text = "Lista de Alterações";
            // 
            // lstAlteracoes
            // 
            this.lstAlteracoes.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.clmDataDe,
            this.clmDataAte,
            this.clnPdv,
            this.clnCod,
            this.clnNumSerie,
            this.clnMarca,
            this.clnModelo});
            this.lstAlteracoes.ContextMenuStrip = this.ctMenuLista;
            this.lstAlteracoes.FullRowSelect = true;
            this.lstAlteracoes.Location = new System.Drawing.Point(7, 19);
            this.lstAlteracoes.MultiSelect = false;
            this.lstAlteracoes.Name = "lstAlteracoes";
            this.lstAlteracoes.Size = new System.Drawing.Size(395, 143);
            this.lstAlteracoes.TabIndex = 0;
            this.lstAlteracoes.UseCompatibleStateImageBehavior = false;
            this.lstAlteracoes.View = System.Windows.Forms.View.Details;
            this.lstAlteracoes.KeyDown += new System.Windows.Forms.KeyEventHandler(this.lstAlteracoes_KeyDown);
            // 
            // clmDataDe
            // 
            this.clmDataDe.Text = "De";
            this.clmDataDe.Width = 80;
            // 
            // clmDataAte
            // 
            this.clmDataAte.Text = "Até";
            this.clmDataAte.Width = 80;
            // 
            // clnPdv
            // 
            this.clnPdv.Text = "PDV";
            // 
            // clnCod
            // 
            this.clnCod.Text = "Código";
            this.clnCod.Width = 110;
            // 
            // clnNumSerie
            // 
            this.clnNumSerie.Text = "Núm. Série";
            this.clnNumSerie.Width = 110;
            // 
            // clnMarca
            // 
            this.clnMarca.Text = "Marca";
            this.clnMarca.Width = 110;
            // 
            // clnModelo
            // 
            this.clnModelo.Text = "Modelo";
            this.clnModelo.Width = 110;
            // 
            // ctMenuLista
            // 
            this.ctMenuLista.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.removerToolStripMenuItem,
            this.removerTodosToolStripMenuItem});
            this.ctMenuLista.Name = "ctMenuLista";
            this.ctMenuLista.Size = new System.Drawing.Size(158, 48);
            this.ctMenuLista.Opening += new System.ComponentModel.CancelEventHandler(this.ctMenuLista_Opening);
            // 
            // removerToolStripMenuItem
            // 
            this.removerToolStripMenuItem.Enabled = false;
            this.removerToolStripMenuItem.Name = "removerToolStripMenuItem";
            this.removerToolStripMenuItem.Size = new System.Drawing.Size(157, 22);
            this.removerToolStripMenuItem.Text = "Remover";
            this.removerToolStripMenuItem.Click += new System.EventHandler(this.removerToolStripMenuItem_Click);
            // 
            // removerTodosToolStripMenuItem
            // 
            this.removerTodosToolStripMenuItem.Enabled = false;
            this.removerTodosToolStripMenuItem.Name = "removerTodosToolStripMenuItem";
            this.removerTodosToolStripMenuItem.Size = new System.Drawing.Size(157, 22);
            this.removerTodosToolStripMenuItem.Text = "Remover Todos";
            this.removerTodosToolStripMenuItem.Click += new System.EventHandler(this.removerTodosToolStripMenuItem_Click);
            // 
            // btnAdicionar
            // 
            this.btnAdicionar.Location = new System.Drawing.Point(313, 212);
            this.btnAdicionar.Name = "btnAdicionar";
            this.btnAdicionar.Size = new System.Drawing.Size(98, 23);
            this.btnAdicionar.TabIndex = 8;
            this.btnAdicionar.Text = "Adicionar";
            this.btnAdicionar.UseVisualStyleBackColor = true;
            this.btnAdicionar.Click += new System.EventHandler(this.btnAdicionar_Click);
            // 
            // btnConfirma
            // 
            this.btnConfirma.Location = new System.Drawing.Point(315, 407);
            this.btnConfirma.Name = "btnConfirma";
            this.btnConfirma.Size = new System.Drawing.Size(97, 23);
            this.btnConfirma.TabIndex = 10;
            this.btnConfirma.Text = "Confirmar";
            this.btnConfirma.UseVisualStyleBackColor = true;
            this.btnConfirma.Click += new System.EventHandler(this.btnConfirma_Click);
            // 
            // grpECF
            // 
            this.grpECF.Controls.Add(this.lblModelo);
            this.grpECF.Controls.Add(this.txtModelo);
            this.grpECF.Controls.Add(this.lblMarca);
            this.grpECF.Controls.Add(this.txtMarca);
            this.grpECF.Controls.Add(this.lblNumSerie);
            this.grpECF.Controls.Add(this.txtNumSerie);
            this.grpECF.Controls.Add(this.btnPesqEcf);
            this.grpECF.Controls.Add(this.txtIdEcf);
            this.grpECF.Controls.Add(this.lblIdForn);
            this.grpECF.Location = new System.Drawing.Point(3, 52);
            this.grpECF.Name = "grpECF";
            this.grpECF.Size = new System.Drawing.Size(408, 95);
            this.grpECF.TabIndex = 13;
            this.grpECF.TabStop = false;
            this.grpECF.Text = "ECF";
            // 
            // lblModelo
            // 
            this.lblModelo.AutoSize = true;
            this.lblModelo.Location = new System.Drawing.Point(205, 54);
            this.lblModelo.Name = "lblModelo";
            this.lblModelo.Size = new System.Drawing.Size(45, 13);
            this.lblModelo.TabIndex = 8;
            this.lblModelo.Text = "Modelo:";
            // 
            // txtModelo
            // 
            this.txtModelo.AsDateTime = new System.DateTime(2011, 10, 24, 16, 5, 56, 171);
            this.txtModelo.AsDecimal = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.txtModelo.DestacaValorNegativo = false;
            this.txtModelo.Enabled = false;
            this.txtModelo.Location = new System.Drawing.Point(208, 70);
            this.txtModelo.Name = "txtModelo";
            this.txtModelo.ReadOnly = true;
            this.txtModelo.SelectedColor = System.Drawing.SystemColors.Info;
            this.txtModelo.Size = new System.Drawing.Size(190, 20);
            this.txtModelo.TabIndex = 7;
            this.txtModelo.UnSelectedColor = System.Drawing.SystemColors.Window;
            // 
            // lblMarca
            // 
            this.lblMarca.AutoSize = true;
            this.lblMarca.Location = new System.Drawing.Point(7, 54);
            this.lblMarca.Name = "lblMarca";
            this.lblMarca.Size = new System.Drawing.Size(40, 13);
            this.lblMarca.TabIndex = 6;
            this.lblMarca.Text = "Marca:";
            // 
            // txtMarca
            // 
            this.txtMarca.AsDateTime = new System.DateTime(2011, 10, 24, 16, 5, 56, 177);
            this.txtMarca.AsDecimal = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.txtMarca.DestacaValorNegativo = false;
            this.txtMarca.Enabled = false;
            this.txtMarca.Location = new System.Drawing.Point(10, 70);
            this.txtMarca.Name = "txtMarca";
            this.txtMarca.ReadOnly = true;
            this.txtMarca.SelectedColor = System.Drawing.SystemColors.Info;
            this.txtMarca.Size = new System.Drawing.Size(190, 20);
            this.txtMarca.TabIndex = 5;
            this.txtMarca.UnSelectedColor = System.Drawing.SystemColors.Window;
            // 
            // lblNumSerie
            // 
            this.lblNumSerie.AutoSize = true;
            this.lblNumSerie.Location = new System.Drawing.Point(86, 16);
            this.lblNumSerie.Name = "lblNumSerie";
            this.lblNumSerie.Size = new System.Drawing.Size(62, 13);
            this.lblNumSerie.TabIndex = 4;
            this.lblNumSerie.Text = "Núm. Série:";
            // 
            // txtNumSerie
            // 
            this.txtNumSerie.AsDateTime = new System.DateTime(2011, 10, 24, 16, 5, 56, 182);
            this.txtNumSerie.AsDecimal = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.txtNumSerie.DestacaValorNegativo = false;
            this.txtNumSerie.Enabled = false;
            this.txtNumSerie.Location = new System.Drawing.Point(89, 32);
            this.txtNumSerie.Name = "txtNumSerie";
            this.txtNumSerie.ReadOnly = true;
            this.txtNumSerie.SelectedColor = System.Drawing.SystemColors.Info;
            this.txtNumSerie.Size = new System.Drawing.Size(309, 20);
            this.txtNumSerie.TabIndex = 3;
            this.txtNumSerie.UnSelectedColor = System.Drawing.SystemColors.Window;
            // 
            // btnPesqEcf
            // 
            this.btnPesqEcf.Image = global::Draberix.Solus.EFD.PisCofins.Properties.Resources.BUSCAPEQ;
            this.btnPesqEcf.Location = new System.Drawing.Point(60, 32);
            this.btnPesqEcf.Name = "btnPesqEcf";
            this.btnPesqEcf.Size = new System.Drawing.Size(22, 20);
            this.btnPesqEcf.TabIndex = 2;
            this.btnPesqEcf.UseVisualStyleBackColor = true;
            this.btnPesqEcf.Click += new System.EventHandler(this.btnPesqEcf_Click);
            // 
            // txtIdEcf
            // 
            this.txtIdEcf.AsDateTime = new System.DateTime(2011, 10, 24, 16, 5, 56, 190);
            this.txtIdEcf.AsDecimal = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.txtIdEcf.AutoSelectNextControl = false;
            this.txtIdEcf.AutoTypeValue = Draberix.Controls.enmAutoTypeValue.cAT_ID;
            this.txtIdEcf.DestacaValorNegativo = false;
            this.txtIdEcf.Location = new System.Drawing.Point(10, 32);
            this.txtIdEcf.Name = "txtIdEcf";
            this.txtIdEcf.SelectedColor = System.Drawing.SystemColors.Info;
            this.txtIdEcf.Size = new System.Drawing.Size(44, 20);
            this.txtIdEcf.TabIndex = 1;
            this.txtIdEcf.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.txtIdEcf.UnSelectedColor = System.Drawing.SystemColors.Window;
            this.txtIdEcf.TextChanged += new System.EventHandler(this.txtIdEcf_TextChanged);
            this.txtIdEcf.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtIdEcf_KeyDown);
            this.txtIdEcf.Leave += new System.EventHandler(this.txtIdEcf_Leave);
            // 
            // lblIdForn
            // 
            this.lblIdForn.AutoSize = true;
            this.lblIdForn.Location = new System.Drawing.Point(7, 15);
            this.lblIdForn.Name = "lblIdForn";
            this.lblIdForn.Size = new System.Drawing.Size(32, 13);
            this.lblIdForn.TabIndex = 0;
            this.lblIdForn.Text = "Cód.:";
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.lblDescricaoPdv);
            this.groupBox1.Controls.Add(this.txtPdv);
            this.groupBox1.Controls.Add(this.btnPesqPdv);
            this.groupBox1.Controls.Add(this.txtIdPdv);
            this.groupBox1.Controls.Add(this.lblCodPdv);
            this.groupBox1.Location = new System.Drawing.Point(4, 150);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(407, 56);
            this.groupBox1.TabIndex = 14;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "PDV";
            // 
            // lblDescricaoPdv
            // 
            this.lblDescricaoPdv.AutoSize = true;
            this.lblDescricaoPdv.Location = new System.Drawing.Point(86, 14);
            this.lblDescricaoPdv.Name = "lblDescricaoPdv";
            this.lblDescricaoPdv.Size = new System.Drawing.Size(55, 13);
            this.lblDescricaoPdv.TabIndex = 4;
            this.lblDescricaoPdv.Text = "Descrição";
            // 
            // txtPdv
            // 
            this.txtPdv.AsDateTime = new System.DateTime(2011, 10, 24, 16, 5, 56, 201);
            this.txtPdv.AsDecimal = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.txtPdv.DestacaValorNegativo = false;
            this.txtPdv.Enabled = false;
            this.txtPdv.Location = new System.Drawing.Point(89, 30);
            this.txtPdv.Name = "txtPdv";
            this.txtPdv.ReadOnly = true;
            this.txtPdv.SelectedColor = System.Drawing.SystemColors.Info;
            this.txtPdv.Size = new System.Drawing.Size(309, 20);
            this.txtPdv.TabIndex = 3;
            this.txtPdv.UnSelectedColor = System.Drawing.SystemColors.Window;
            // 
            // btnPesqPdv
            // 
            this.btnPesqPdv.Image = global::Draberix.Solus.EFD.PisCofins.Properties.Resources.BUSCAPEQ;
            this.btnPesqPdv.Location = new System.Drawing.Point(60, 30);
            this.btnPesqPdv.Name = "btnPesqPdv";
            this.btnPesqPdv.Size = new System.Drawing.Size(22, 20);
            this.btnPesqPdv.TabIndex = 2;
            this.btnPesqPdv.UseVisualStyleBackColor = true;
            this.btnPesqPdv.Click += new System.EventHandler(this.btnPesqPdv_Click);
            // 
            // txtIdPdv
            // 
            this.txtIdPdv.AsDateTime = new System.DateTime(2011, 10, 24, 16, 6, 8, 397);
            this.txtIdPdv.AsDecimal = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.txtIdPdv.AutoSelectNextControl = false;
            this.txtIdPdv.AutoTypeValue = Draberix.Controls.enmAutoTypeValue.cAT_ID;
            this.txtIdPdv.DestacaValorNegativo = false;
            this.txtIdPdv.Location = new System.Drawing.Point(10, 30);
            this.txtIdPdv.Name = "txtIdPdv";
            this.txtIdPdv.SelectedColor = System.Drawing.SystemColors.Info;
            this.txtIdPdv.Size = new System.Drawing.Size(44, 20);
            this.txtIdPdv.TabIndex = 1;
            this.txtIdPdv.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.txtIdPdv.UnSelectedColor = System.Drawing.SystemColors.Window;
            this.txtIdPdv.TextChanged += new System.EventHandler(this.txtIdPdv_TextChanged);
            this.txtIdPdv.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtIdPdv_KeyDown);
            this.txtIdPdv.Leave += new System.EventHandler(this.txtIdPdv_Leave);
            // 
            // lblCodPdv
            // 
            this.lblCodPdv.AutoSize = true;
            this.lblCodPdv.Location = new System.Drawing.Point(7, 13);
            this.lblCodPdv.Name = "lblCodPdv";
            this.lblCodPdv.Size = new System.Drawing.Size(32, 13);
            this.lblCodPdv.TabIndex = 0;
            this.lblCodPdv.Text = "Cód.:";
            // 
            // ucDeterminaEcf
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.btnAdicionar);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.grpECF);
            this.Controls.Add(this.prgProgresso);
            this.Controls.Add(this.lblStatus);
            this.Controls.Add(this.grpData);
            this.Controls.Add(this.grpAlterações);
            this.Controls.Add(this.btnConfirma);
            this.Name = "ucDeterminaEcf";
            this.Size = new System.Drawing.Size(417, 434);
            this.grpData.ResumeLayout(false);
            this.grpData.PerformLayout();
            this.grpAlterações.ResumeLayout(false);
            this.ctMenuLista.ResumeLayout(false);
            this.grpECF.ResumeLayout(false);
            this.grpECF.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.GroupBox grpData;
        private System.Windows.Forms.Label lblDataDe;
        private System.Windows.Forms.Label lblDataPara;
        private System.Windows.Forms.DateTimePicker dtDe;
        private System.Windows.Forms.DateTimePicker dtPara;
        private System.Windows.Forms.ProgressBar prgProgresso;
        private System.Windows.Forms.Label lblStatus;
        private System.Windows.Forms.GroupBox grpAlterações;
        private System.Windows.Forms.ListView lstAlteracoes;
        private System.Windows.Forms.ColumnHeader clmDataDe;
        private System.Windows.Forms.ColumnHeader clmDataAte;
        private System.Windows.Forms.ColumnHeader clnCod;
        private System.Windows.Forms.ColumnHeader clnNumSerie;
        private System.Windows.Forms.Button btnAdicionar;
        private System.Windows.Forms.Button btnConfirma;
        private System.Windows.Forms.GroupBox grpECF;
        private Draberix.Controls.talsatorTextBox txtNumSerie;
        private System.Windows.Forms.Button btnPesqEcf;
        private Draberix.Controls.talsatorTextBox txtIdEcf;
        private System.Windows.Forms.Label lblIdForn;
        private System.Windows.Forms.Label lblModelo;
        private Draberix.Controls.talsatorTextBox txtModelo;
        private System.Windows.Forms.Label lblMarca;
        private Draberix.Controls.talsatorTextBox txtMarca;
        private System.Windows.Forms.Label lblNumSerie;
        private System.Windows.Forms.ContextMenuStrip ctMenuLista;
        private System.Windows.Forms.ToolStripMenuItem removerToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem removerTodosToolStripMenuItem;
        private System.Windows.Forms.ColumnHeader clnMarca;
        private System.Windows.Forms.ColumnHeader clnModelo;
        private System.Windows.Forms.ColumnHeader clnPdv;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Label lblDescricaoPdv;
        private Draberix.Controls.talsatorTextBox txtPdv;
        private System.Windows.Forms.Button btnPesqPdv;
        private Draberix.Controls.talsatorTextBox txtIdPdv;
        private System.Windows.Forms.Label lblCodPdv;
    }
}
