namespace Draberix.Solus.EFD.PisCofins.UI.Controls
{
    partial class ucTipoDocumento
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

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.dtDe = new System.Windows.Forms.DateTimePicker();
            this.lblDataDe = new System.Windows.Forms.Label();
            this.lblDataPara = new System.Windows.Forms.Label();
            this.dtPara = new System.Windows.Forms.DateTimePicker();
            this.grpData = new System.Windows.Forms.GroupBox();
            this.grpFornecedor = new System.Windows.Forms.GroupBox();
            this.txtDescricaoFornecedor = new Draberix.Controls.talsatorTextBox(this.components);
            this.btnPesqFornecedor = new System.Windows.Forms.Button();
            this.txtIdFornecedor = new Draberix.Controls.talsatorTextBox(this.components);
            this.lblIdForn = new System.Windows.Forms.Label();
            this.grpTipoDocumento = new System.Windows.Forms.GroupBox();
            this.txtDescricaoTipoDoc = new Draberix.Controls.talsatorTextBox(this.components);
            this.btnPesqTipoDoc = new System.Windows.Forms.Button();
            this.txtIdTipoDoc = new Draberix.Controls.talsatorTextBox(this.components);
            this.lblTipoDoc = new System.Windows.Forms.Label();
            this.btnAdicionar = new System.Windows.Forms.Button();
            this.grpAlterações = new System.Windows.Forms.GroupBox();
            this.lstAlteracoes = new System.Windows.Forms.ListView();
            this.clmDataDe = new System.Windows.Forms.ColumnHeader();
            this.clmDataAte = new System.Windows.Forms.ColumnHeader();
            this.clmFornecedor = new System.Windows.Forms.ColumnHeader();
            this.clmTipoDoc = new System.Windows.Forms.ColumnHeader();
            this.clmAgrupamento = new System.Windows.Forms.ColumnHeader();
            this.ctMenuLista = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.removerToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.removerTodosToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.btnConfirma = new System.Windows.Forms.Button();
            this.lblStatus = new System.Windows.Forms.Label();
            this.prgProgresso = new System.Windows.Forms.ProgressBar();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.txtDescricaoAgrupamento = new Draberix.Controls.talsatorTextBox(this.components);
            this.btnPesqAgrupamento = new System.Windows.Forms.Button();
            this.txtIdAgrupamento = new Draberix.Controls.talsatorTextBox(this.components);
            this.label1 = new System.Windows.Forms.Label();
            this.grpData.SuspendLayout();
            this.grpFornecedor.SuspendLayout();
            this.grpTipoDocumento.SuspendLayout();
            this.grpAlterações.SuspendLayout();
            this.ctMenuLista.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // dtDe
            // 
            this.dtDe.CustomFormat = "";
            this.dtDe.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.dtDe.Location = new System.Drawing.Point(49, 23);
            this.dtDe.MinDate = new System.DateTime(2011, 7, 1, 0, 0, 0, 0);
            this.dtDe.Name = "dtDe";
            this.dtDe.Size = new System.Drawing.Size(98, 20);
            this.dtDe.TabIndex = 1;
            this.dtDe.Value = new System.DateTime(2011, 10, 14, 13, 43, 25, 0);
            this.dtDe.KeyDown += new System.Windows.Forms.KeyEventHandler(this.dtDe_KeyDown);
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
            this.lblDataPara.Location = new System.Drawing.Point(182, 26);
            this.lblDataPara.Name = "lblDataPara";
            this.lblDataPara.Size = new System.Drawing.Size(32, 13);
            this.lblDataPara.TabIndex = 2;
            this.lblDataPara.Text = "Final:";
            // 
            // dtPara
            // 
            this.dtPara.CustomFormat = "";
            this.dtPara.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.dtPara.Location = new System.Drawing.Point(220, 23);
            this.dtPara.Name = "dtPara";
            this.dtPara.Size = new System.Drawing.Size(98, 20);
            this.dtPara.TabIndex = 3;
            this.dtPara.KeyDown += new System.Windows.Forms.KeyEventHandler(this.dtPara_KeyDown);
            // 
            // grpData
            // 
            this.grpData.Controls.Add(this.lblDataDe);
            this.grpData.Controls.Add(this.lblDataPara);
            this.grpData.Controls.Add(this.dtDe);
            this.grpData.Controls.Add(this.dtPara);
            this.grpData.Location = new System.Drawing.Point(13, 15);
            this.grpData.Name = "grpData";
            this.grpData.Size = new System.Drawing.Size(327, 64);
            this.grpData.TabIndex = 0;
            this.grpData.TabStop = false;
            this.grpData.Text = "Data de Entrada das Notas Fiscais";
            // 
            // grpFornecedor
            // 
            this.grpFornecedor.Controls.Add(this.txtDescricaoFornecedor);
            this.grpFornecedor.Controls.Add(this.btnPesqFornecedor);
            this.grpFornecedor.Controls.Add(this.txtIdFornecedor);
            this.grpFornecedor.Controls.Add(this.lblIdForn);
            this.grpFornecedor.Location = new System.Drawing.Point(346, 15);
            this.grpFornecedor.Name = "grpFornecedor";
            this.grpFornecedor.Size = new System.Drawing.Size(327, 64);
            this.grpFornecedor.TabIndex = 1;
            this.grpFornecedor.TabStop = false;
            this.grpFornecedor.Text = "Fornecedor";
            // 
            // txtDescricaoFornecedor
            // 
            this.txtDescricaoFornecedor.AsDateTime = new System.DateTime(2011, 12, 13, 10, 18, 41, 945);
            this.txtDescricaoFornecedor.AsDecimal = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.txtDescricaoFornecedor.DestacaValorNegativo = false;
            this.txtDescricaoFornecedor.Enabled = false;
            this.txtDescricaoFornecedor.Location = new System.Drawing.Point(88, 31);
            this.txtDescricaoFornecedor.Name = "txtDescricaoFornecedor";
            this.txtDescricaoFornecedor.ReadOnly = true;
            this.txtDescricaoFornecedor.SelectedColor = System.Drawing.SystemColors.Info;
            this.txtDescricaoFornecedor.Size = new System.Drawing.Size(230, 20);
            this.txtDescricaoFornecedor.TabIndex = 3;
            this.txtDescricaoFornecedor.UnSelectedColor = System.Drawing.SystemColors.Window;
            // 
            // btnPesqFornecedor
            // 
            this.btnPesqFornecedor.Image = global::Draberix.Solus.EFD.PisCofins.Properties.Resources.BUSCAPEQ;
            this.btnPesqFornecedor.Location = new System.Drawing.Point(60, 31);
            this.btnPesqFornecedor.Name = "btnPesqFornecedor";
            this.btnPesqFornecedor.Size = new System.Drawing.Size(22, 20);
            this.btnPesqFornecedor.TabIndex = 2;
            this.btnPesqFornecedor.UseVisualStyleBackColor = true;
            this.btnPesqFornecedor.Click += new System.EventHandler(this.btnPesqFornecedor_Click);
            // 
            // txtIdFornecedor
            // 
            this.txtIdFornecedor.AsDateTime = new System.DateTime(2011, 12, 13, 10, 18, 41, 983);
            this.txtIdFornecedor.AsDecimal = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.txtIdFornecedor.AutoSelectNextControl = false;
            this.txtIdFornecedor.AutoTypeValue = Draberix.Controls.enmAutoTypeValue.Integer;
            this.txtIdFornecedor.DestacaValorNegativo = false;
            this.txtIdFornecedor.Location = new System.Drawing.Point(10, 31);
            this.txtIdFornecedor.Name = "txtIdFornecedor";
            this.txtIdFornecedor.SelectedColor = System.Drawing.SystemColors.Info;
            this.txtIdFornecedor.Size = new System.Drawing.Size(44, 20);
            this.txtIdFornecedor.TabIndex = 1;
            this.txtIdFornecedor.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.txtIdFornecedor.UnSelectedColor = System.Drawing.SystemColors.Window;
            this.txtIdFornecedor.TextChanged += new System.EventHandler(this.txtIdFornecedor_TextChanged);
            this.txtIdFornecedor.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtIdFornecedor_KeyDown);
            this.txtIdFornecedor.Leave += new System.EventHandler(this.txtIdFornecedor_Leave);
            // 
            // lblIdForn
            // 
            this.lblIdForn.AutoSize = true;
            this.lblIdForn.Location = new System.Drawing.Point(7, 14);
            this.lblIdForn.Name = "lblIdForn";
            this.lblIdForn.Size = new System.Drawing.Size(32, 13);
            this.lblIdForn.TabIndex = 0;
            this.lblIdForn.Text = "Cód.:";
            // 
            // grpTipoDocumento
            // 
            this.grpTipoDocumento.Controls.Add(this.txtDescricaoTipoDoc);
            this.grpTipoDocumento.Controls.Add(this.btnPesqTipoDoc);
            this.grpTipoDocumento.Controls.Add(this.txtIdTipoDoc);
            this.grpTipoDocumento.Controls.Add(this.lblTipoDoc);
            this.grpTipoDocumento.Location = new System.Drawing.Point(13, 85);
            this.grpTipoDocumento.Name = "grpTipoDocumento";
            this.grpTipoDocumento.Size = new System.Drawing.Size(327, 64);
            this.grpTipoDocumento.TabIndex = 2;
            this.grpTipoDocumento.TabStop = false;
            this.grpTipoDocumento.Text = "Tipo de Documento";
            // 
            // txtDescricaoTipoDoc
            // 
            this.txtDescricaoTipoDoc.AsDateTime = new System.DateTime(2011, 12, 13, 10, 18, 41, 995);
            this.txtDescricaoTipoDoc.AsDecimal = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.txtDescricaoTipoDoc.DestacaValorNegativo = false;
            this.txtDescricaoTipoDoc.Enabled = false;
            this.txtDescricaoTipoDoc.Location = new System.Drawing.Point(88, 33);
            this.txtDescricaoTipoDoc.Name = "txtDescricaoTipoDoc";
            this.txtDescricaoTipoDoc.ReadOnly = true;
            this.txtDescricaoTipoDoc.SelectedColor = System.Drawing.SystemColors.Info;
            this.txtDescricaoTipoDoc.Size = new System.Drawing.Size(230, 20);
            this.txtDescricaoTipoDoc.TabIndex = 3;
            this.txtDescricaoTipoDoc.UnSelectedColor = System.Drawing.SystemColors.Window;
            // 
            // btnPesqTipoDoc
            // 
            this.btnPesqTipoDoc.Image = global::Draberix.Solus.EFD.PisCofins.Properties.Resources.BUSCAPEQ;
            this.btnPesqTipoDoc.Location = new System.Drawing.Point(60, 32);
            this.btnPesqTipoDoc.Name = "btnPesqTipoDoc";
            this.btnPesqTipoDoc.Size = new System.Drawing.Size(22, 20);
            this.btnPesqTipoDoc.TabIndex = 2;
            this.btnPesqTipoDoc.UseVisualStyleBackColor = true;
            this.btnPesqTipoDoc.Click += new System.EventHandler(this.btnPesqTipoDoc_Click);
            // 
            // txtIdTipoDoc
            // 
            this.txtIdTipoDoc.AsDateTime = new System.DateTime(2011, 12, 13, 10, 18, 42, 1);
            this.txtIdTipoDoc.AsDecimal = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.txtIdTipoDoc.AutoSelectNextControl = false;
            this.txtIdTipoDoc.DestacaValorNegativo = false;
            this.txtIdTipoDoc.Location = new System.Drawing.Point(10, 32);
            this.txtIdTipoDoc.Name = "txtIdTipoDoc";
            this.txtIdTipoDoc.SelectedColor = System.Drawing.SystemColors.Info;
            this.txtIdTipoDoc.Size = new System.Drawing.Size(44, 20);
            this.txtIdTipoDoc.TabIndex = 1;
            this.txtIdTipoDoc.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.txtIdTipoDoc.UnSelectedColor = System.Drawing.SystemColors.Window;
            this.txtIdTipoDoc.TextChanged += new System.EventHandler(this.txtIdTipoDoc_TextChanged);
            this.txtIdTipoDoc.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtIdTipoDoc_KeyDown);
            this.txtIdTipoDoc.Leave += new System.EventHandler(this.txtIdTipoDoc_Leave);
            // 
            // lblTipoDoc
            // 
            this.lblTipoDoc.AutoSize = true;
            this.lblTipoDoc.Location = new System.Drawing.Point(7, 15);
            this.lblTipoDoc.Name = "lblTipoDoc";
            this.lblTipoDoc.Size = new System.Drawing.Size(34, 13);
            this.lblTipoDoc.TabIndex = 0;
            this.lblTipoDoc.Text = "Mod.:";
            // 
            // btnAdicionar
            // 
            this.btnAdicionar.Location = new System.Drawing.Point(573, 158);
            this.btnAdicionar.Name = "btnAdicionar";
            this.btnAdicionar.Size = new System.Drawing.Size(98, 23);
            this.btnAdicionar.TabIndex = 4;
            this.btnAdicionar.Text = "Adicionar";
            this.btnAdicionar.UseVisualStyleBackColor = true;
            this.btnAdicionar.Click += new System.EventHandler(this.btnAdicionar_Click);
            // 
            // grpAlterações
            // 
            this.grpAlterações.Controls.Add(this.lstAlteracoes);
            this.grpAlterações.Location = new System.Drawing.Point(13, 184);
            this.grpAlterações.Name = "grpAlterações";
            this.grpAlterações.Size = new System.Drawing.Size(660, 208);
            this.grpAlterações.TabIndex = 5;
            this.grpAlterações.TabStop = false;
            this.grpAlterações.Text = "Lista de Alterações";
            // 
            // lstAlteracoes
            // 
            this.lstAlteracoes.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.clmDataDe,
            this.clmDataAte,
            this.clmFornecedor,
            this.clmTipoDoc,
            this.clmAgrupamento});
            this.lstAlteracoes.ContextMenuStrip = this.ctMenuLista;
            this.lstAlteracoes.FullRowSelect = true;
            this.lstAlteracoes.Location = new System.Drawing.Point(7, 20);
            this.lstAlteracoes.MultiSelect = false;
            this.lstAlteracoes.Name = "lstAlteracoes";
            this.lstAlteracoes.Size = new System.Drawing.Size(651, 182);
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
            // clmFornecedor
            // 
            this.clmFornecedor.Text = "Fornecedor";
            this.clmFornecedor.Width = 180;
            // 
            // clmTipoDoc
            // 
            this.clmTipoDoc.Text = "Tipo Documento";
            this.clmTipoDoc.Width = 180;
            // 
            // clmAgrupamento
            // 
            this.clmAgrupamento.Text = "Agrupamento";
            this.clmAgrupamento.Width = 125;
            // 
            // ctMenuLista
            // 
            this.ctMenuLista.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.removerToolStripMenuItem,
            this.removerTodosToolStripMenuItem});
            this.ctMenuLista.Name = "ctMenuLista";
            this.ctMenuLista.Size = new System.Drawing.Size(156, 48);
            this.ctMenuLista.Opening += new System.ComponentModel.CancelEventHandler(this.ctMenuLista_Opening);
            // 
            // removerToolStripMenuItem
            // 
            this.removerToolStripMenuItem.Enabled = false;
            this.removerToolStripMenuItem.Name = "removerToolStripMenuItem";
            this.removerToolStripMenuItem.Size = new System.Drawing.Size(155, 22);
            this.removerToolStripMenuItem.Text = "Remover";
            this.removerToolStripMenuItem.Click += new System.EventHandler(this.removerToolStripMenuItem_Click);
            // 
            // removerTodosToolStripMenuItem
            // 
            this.removerTodosToolStripMenuItem.Enabled = false;
            this.removerTodosToolStripMenuItem.Name = "removerTodosToolStripMenuItem";
            this.removerTodosToolStripMenuItem.Size = new System.Drawing.Size(155, 22);
            this.removerTodosToolStripMenuItem.Text = "Remover Todos";
            this.removerTodosToolStripMenuItem.Click += new System.EventHandler(this.removerTodosToolStripMenuItem_Click);
            // 
            // btnConfirma
            // 
            this.btnConfirma.Location = new System.Drawing.Point(574, 398);
            this.btnConfirma.Name = "btnConfirma";
            this.btnConfirma.Size = new System.Drawing.Size(97, 23);
            this.btnConfirma.TabIndex = 6;
            this.btnConfirma.Text = "Confirmar";
            this.btnConfirma.UseVisualStyleBackColor = true;
            this.btnConfirma.Click += new System.EventHandler(this.btnConfirma_Click);
            // 
            // lblStatus
            // 
            this.lblStatus.Location = new System.Drawing.Point(515, 398);
            this.lblStatus.Name = "lblStatus";
            this.lblStatus.Size = new System.Drawing.Size(47, 23);
            this.lblStatus.TabIndex = 6;
            this.lblStatus.Text = "0 / 0";
            this.lblStatus.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // prgProgresso
            // 
            this.prgProgresso.Location = new System.Drawing.Point(20, 398);
            this.prgProgresso.Name = "prgProgresso";
            this.prgProgresso.Size = new System.Drawing.Size(489, 23);
            this.prgProgresso.TabIndex = 7;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.txtDescricaoAgrupamento);
            this.groupBox1.Controls.Add(this.btnPesqAgrupamento);
            this.groupBox1.Controls.Add(this.txtIdAgrupamento);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Location = new System.Drawing.Point(346, 85);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(327, 64);
            this.groupBox1.TabIndex = 3;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Agrupamento";
            // 
            // txtDescricaoAgrupamento
            // 
            this.txtDescricaoAgrupamento.AsDateTime = new System.DateTime(2011, 12, 13, 10, 18, 42, 111);
            this.txtDescricaoAgrupamento.AsDecimal = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.txtDescricaoAgrupamento.DestacaValorNegativo = false;
            this.txtDescricaoAgrupamento.Enabled = false;
            this.txtDescricaoAgrupamento.Location = new System.Drawing.Point(88, 32);
            this.txtDescricaoAgrupamento.Name = "txtDescricaoAgrupamento";
            this.txtDescricaoAgrupamento.ReadOnly = true;
            this.txtDescricaoAgrupamento.SelectedColor = System.Drawing.SystemColors.Info;
            this.txtDescricaoAgrupamento.Size = new System.Drawing.Size(230, 20);
            this.txtDescricaoAgrupamento.TabIndex = 3;
            this.txtDescricaoAgrupamento.UnSelectedColor = System.Drawing.SystemColors.Window;
            // 
            // btnPesqAgrupamento
            // 
            this.btnPesqAgrupamento.Image = global::Draberix.Solus.EFD.PisCofins.Properties.Resources.BUSCAPEQ;
            this.btnPesqAgrupamento.Location = new System.Drawing.Point(60, 32);
            this.btnPesqAgrupamento.Name = "btnPesqAgrupamento";
            this.btnPesqAgrupamento.Size = new System.Drawing.Size(22, 20);
            this.btnPesqAgrupamento.TabIndex = 2;
            this.btnPesqAgrupamento.UseVisualStyleBackColor = true;
            this.btnPesqAgrupamento.Click += new System.EventHandler(this.btnPesqAgrupamento_Click);
            // 
            // txtIdAgrupamento
            // 
            this.txtIdAgrupamento.AsDateTime = new System.DateTime(2011, 12, 13, 10, 18, 42, 117);
            this.txtIdAgrupamento.AsDecimal = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.txtIdAgrupamento.AutoSelectNextControl = false;
            this.txtIdAgrupamento.DestacaValorNegativo = false;
            this.txtIdAgrupamento.Location = new System.Drawing.Point(10, 32);
            this.txtIdAgrupamento.Name = "txtIdAgrupamento";
            this.txtIdAgrupamento.SelectedColor = System.Drawing.SystemColors.Info;
            this.txtIdAgrupamento.Size = new System.Drawing.Size(44, 20);
            this.txtIdAgrupamento.TabIndex = 1;
            this.txtIdAgrupamento.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.txtIdAgrupamento.UnSelectedColor = System.Drawing.SystemColors.Window;
            this.txtIdAgrupamento.TextChanged += new System.EventHandler(this.txtIdAgrupamento_TextChanged);
            this.txtIdAgrupamento.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtIdAgrupamento_KeyDown);
            this.txtIdAgrupamento.Leave += new System.EventHandler(this.txtIdAgrupamento_Leave);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(7, 15);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(32, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "Cód.:";
            // 
            // ucTipoDocumento
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.grpAlterações);
            this.Controls.Add(this.grpFornecedor);
            this.Controls.Add(this.prgProgresso);
            this.Controls.Add(this.lblStatus);
            this.Controls.Add(this.btnConfirma);
            this.Controls.Add(this.btnAdicionar);
            this.Controls.Add(this.grpData);
            this.Controls.Add(this.grpTipoDocumento);
            this.Controls.Add(this.groupBox1);
            this.Name = "ucTipoDocumento";
            this.Size = new System.Drawing.Size(682, 430);
            this.grpData.ResumeLayout(false);
            this.grpData.PerformLayout();
            this.grpFornecedor.ResumeLayout(false);
            this.grpFornecedor.PerformLayout();
            this.grpTipoDocumento.ResumeLayout(false);
            this.grpTipoDocumento.PerformLayout();
            this.grpAlterações.ResumeLayout(false);
            this.ctMenuLista.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.DateTimePicker dtDe;
        private System.Windows.Forms.Label lblDataDe;
        private System.Windows.Forms.Label lblDataPara;
        private System.Windows.Forms.DateTimePicker dtPara;
        private System.Windows.Forms.GroupBox grpData;
        private System.Windows.Forms.GroupBox grpFornecedor;
        private System.Windows.Forms.Label lblIdForn;
        private Draberix.Controls.talsatorTextBox txtIdFornecedor;
        private System.Windows.Forms.Button btnPesqFornecedor;
        private Draberix.Controls.talsatorTextBox txtDescricaoFornecedor;
        private System.Windows.Forms.GroupBox grpTipoDocumento;
        private Draberix.Controls.talsatorTextBox txtDescricaoTipoDoc;
        private System.Windows.Forms.Button btnPesqTipoDoc;
        private Draberix.Controls.talsatorTextBox txtIdTipoDoc;
        private System.Windows.Forms.Label lblTipoDoc;
        private System.Windows.Forms.Button btnAdicionar;
        private System.Windows.Forms.GroupBox grpAlterações;
        private System.Windows.Forms.Button btnConfirma;
        private System.Windows.Forms.ContextMenuStrip ctMenuLista;
        private System.Windows.Forms.ToolStripMenuItem removerToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem removerTodosToolStripMenuItem;
        private System.Windows.Forms.ListView lstAlteracoes;
        private System.Windows.Forms.ColumnHeader clmDataDe;
        private System.Windows.Forms.ColumnHeader clmDataAte;
        private System.Windows.Forms.ColumnHeader clmFornecedor;
        private System.Windows.Forms.ColumnHeader clmTipoDoc;
        private System.Windows.Forms.Label lblStatus;
        private System.Windows.Forms.ProgressBar prgProgresso;
        private System.Windows.Forms.GroupBox groupBox1;
        private Draberix.Controls.talsatorTextBox txtDescricaoAgrupamento;
        private System.Windows.Forms.Button btnPesqAgrupamento;
        private Draberix.Controls.talsatorTextBox txtIdAgrupamento;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ColumnHeader clmAgrupamento;
    }
}
