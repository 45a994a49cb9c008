namespace DevolucaoApp
{
    partial class Form1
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

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Form1));
            this.grpItens = new System.Windows.Forms.GroupBox();
            this.btnAlterar = new System.Windows.Forms.Button();
            this.btnRemoverTodos = new System.Windows.Forms.Button();
            this.btnRemover = new System.Windows.Forms.Button();
            this.btnAdicionar = new System.Windows.Forms.Button();
            this.lstItens = new Draberix.Controls.talsatorListview();
            this.grpGeral = new System.Windows.Forms.GroupBox();
            this.txtStatus = new Draberix.Controls.talsatorTextBox(this.components);
            this.label2 = new System.Windows.Forms.Label();
            this.txtDtCadastro = new Draberix.Controls.talsatorTextBox(this.components);
            this.txtCodigo = new Draberix.Controls.talsatorTextBox(this.components);
            this.lblCodigo = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.txtObs = new Draberix.Controls.talsatorTextBox(this.components);
            this.txtDtAlteracao = new Draberix.Controls.talsatorTextBox(this.components);
            this.lblObs = new System.Windows.Forms.Label();
            this.lblDtaCad = new System.Windows.Forms.Label();
            this.popListMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.adicionarToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.alterarItemToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.exluirItemToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.excluirTodosToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.label14 = new System.Windows.Forms.Label();
            this.lblTotalDevolucao = new System.Windows.Forms.Label();
            this.tbGeneral.SuspendLayout();
            this.tcEdit.SuspendLayout();
            this.grpItens.SuspendLayout();
            this.grpGeral.SuspendLayout();
            this.popListMenu.SuspendLayout();
            this.SuspendLayout();
            // 
            // tbGeneral
            // 
            this.tbGeneral.Controls.Add(this.label14);
            this.tbGeneral.Controls.Add(this.lblTotalDevolucao);
            this.tbGeneral.Controls.Add(this.grpItens);
            this.tbGeneral.Controls.Add(this.grpGeral);
            this.tbGeneral.Size = new System.Drawing.Size(727, 402);
            // 
            // tcEdit
            // 
            this.tcEdit.Size = new System.Drawing.Size(735, 428);
            this.tcEdit.TabIndex = 0;
            // 
            // btnCancelar
            // 
            this.btnCancelar.Location = new System.Drawing.Point(656, 440);
            this.btnCancelar.TabIndex = 2;
            // 
            // btnConfirmar
            // 
            this.btnConfirmar.Location = new System.Drawing.Point(562, 440);
            this.btnConfirmar.TabIndex = 1;
            // 
            // grpItens
            // 
            this.grpItens.Controls.Add(this.btnAlterar);
            this.grpItens.Controls.Add(this.btnRemoverTodos);
            this.grpItens.Controls.Add(this.btnRemover);
            this.grpItens.Controls.Add(this.btnAdicionar);
            this.grpItens.Controls.Add(this.lstItens);
            this.grpItens.Location = new System.Drawing.Point(6, 120);
            this.grpItens.Name = "grpItens";
            this.grpItens.Size = new System.Drawing.Size(709, 228);
            this.grpItens.TabIndex = 1;
            this.grpItens.TabStop = false;
            this.grpItens.Text = "Itens ";
            // 
            // btnAlterar
            // 
            this.btnAlterar.Image = ((System.Drawing.Image)(resources.GetObject("btnAlterar.Image")));
            this.btnAlterar.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnAlterar.Location = new System.Drawing.Point(7, 79);
            this.btnAlterar.Name = "btnAlterar";
            this.btnAlterar.Size = new System.Drawing.Size(118, 23);
            this.btnAlterar.TabIndex = 2;
            this.btnAlterar.Text = "Alterar F11";
            this.btnAlterar.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnAlterar.UseVisualStyleBackColor = true;
            this.btnAlterar.Click += new System.EventHandler(this.btnAlterar_Click);
            // 
            // btnRemoverTodos
            // 
            this.btnRemoverTodos.Image = global::DevolucaoApp.Properties.Resources.removeall;
            this.btnRemoverTodos.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnRemoverTodos.Location = new System.Drawing.Point(7, 108);
            this.btnRemoverTodos.Name = "btnRemoverTodos";
            this.btnRemoverTodos.Size = new System.Drawing.Size(118, 23);
            this.btnRemoverTodos.TabIndex = 3;
            this.btnRemoverTodos.Text = "Remover Todos";
            this.btnRemoverTodos.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnRemoverTodos.UseVisualStyleBackColor = true;
            this.btnRemoverTodos.Click += new System.EventHandler(this.btnRemoverTodos_Click);
            // 
            // btnRemover
            // 
            this.btnRemover.Image = global::DevolucaoApp.Properties.Resources.remove;
            this.btnRemover.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnRemover.Location = new System.Drawing.Point(7, 50);
            this.btnRemover.Name = "btnRemover";
            this.btnRemover.Size = new System.Drawing.Size(118, 23);
            this.btnRemover.TabIndex = 1;
            this.btnRemover.Text = "Remover F10";
            this.btnRemover.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnRemover.UseVisualStyleBackColor = true;
            this.btnRemover.Click += new System.EventHandler(this.btnRemover_Click);
            // 
            // btnAdicionar
            // 
            this.btnAdicionar.Image = global::DevolucaoApp.Properties.Resources.add;
            this.btnAdicionar.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnAdicionar.Location = new System.Drawing.Point(7, 20);
            this.btnAdicionar.Name = "btnAdicionar";
            this.btnAdicionar.Size = new System.Drawing.Size(118, 23);
            this.btnAdicionar.TabIndex = 0;
            this.btnAdicionar.Text = "Adicionar F9";
            this.btnAdicionar.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnAdicionar.UseVisualStyleBackColor = true;
            this.btnAdicionar.Click += new System.EventHandler(this.btnAdicionar_Click);
            // 
            // lstItens
            // 
            this.lstItens.FullRowSelect = true;
            this.lstItens.HideSelection = false;
            this.lstItens.ItemAlternateBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(232)))), ((int)(((byte)(232)))), ((int)(((byte)(232)))));
            this.lstItens.ItemBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(190)))), ((int)(((byte)(205)))), ((int)(((byte)(213)))));
            this.lstItens.Location = new System.Drawing.Point(131, 19);
            this.lstItens.Name = "lstItens";
            this.lstItens.OwnerDraw = true;
            this.lstItens.Size = new System.Drawing.Size(572, 197);
            this.lstItens.TabIndex = 4;
            this.lstItens.UseCompatibleStateImageBehavior = false;
            this.lstItens.DoubleClick += new System.EventHandler(this.lstItens_DoubleClick);
            this.lstItens.KeyDown += new System.Windows.Forms.KeyEventHandler(this.lstItens_KeyDown);
            // 
            // grpGeral
            // 
            this.grpGeral.Controls.Add(this.txtStatus);
            this.grpGeral.Controls.Add(this.label2);
            this.grpGeral.Controls.Add(this.txtDtCadastro);
            this.grpGeral.Controls.Add(this.txtCodigo);
            this.grpGeral.Controls.Add(this.lblCodigo);
            this.grpGeral.Controls.Add(this.label1);
            this.grpGeral.Controls.Add(this.txtObs);
            this.grpGeral.Controls.Add(this.txtDtAlteracao);
            this.grpGeral.Controls.Add(this.lblObs);
            this.grpGeral.Controls.Add(this.lblDtaCad);
            this.grpGeral.Location = new System.Drawing.Point(6, 6);
            this.grpGeral.Name = "grpGeral";
            this.grpGeral.Size = new System.Drawing.Size(715, 108);
            this.grpGeral.TabIndex = 0;
            this.grpGeral.TabStop = false;
            // 
            // txtStatus
            // 
            this.txtStatus.AsDateTime = new System.DateTime(2019, 6, 11, 18, 20, 0, 848);
            this.txtStatus.AsDecimal = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.txtStatus.DestacaValorNegativo = false;
            this.txtStatus.Enabled = false;
            this.txtStatus.Location = new System.Drawing.Point(231, 14);
            this.txtStatus.Name = "txtStatus";
            this.txtStatus.SelectedColor = System.Drawing.SystemColors.Info;
            this.txtStatus.Size = new System.Drawing.Size(43, 20);
            this.txtStatus.TabIndex = 3;
            this.txtStatus.UnSelectedColor = System.Drawing.SystemColors.Window;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(185, 16);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(37, 13);
            this.label2.TabIndex = 2;
            this.label2.Text = "Status";
            // 
            // txtDtCadastro
            // 
            this.txtDtCadastro.AsDateTime = new System.DateTime(2019, 6, 11, 18, 20, 0, 854);
            this.txtDtCadastro.AsDecimal = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.txtDtCadastro.DestacaValorNegativo = false;
            this.txtDtCadastro.Enabled = false;
            this.txtDtCadastro.Location = new System.Drawing.Point(444, 13);
            this.txtDtCadastro.Name = "txtDtCadastro";
            this.txtDtCadastro.SelectedColor = System.Drawing.SystemColors.Info;
            this.txtDtCadastro.Size = new System.Drawing.Size(100, 20);
            this.txtDtCadastro.TabIndex = 3;
            this.txtDtCadastro.UnSelectedColor = System.Drawing.SystemColors.Window;
            // 
            // txtCodigo
            // 
            this.txtCodigo.AsDateTime = new System.DateTime(2019, 6, 11, 18, 20, 0, 857);
            this.txtCodigo.AsDecimal = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.txtCodigo.DestacaValorNegativo = false;
            this.txtCodigo.Enabled = false;
            this.txtCodigo.Location = new System.Drawing.Point(52, 14);
            this.txtCodigo.Name = "txtCodigo";
            this.txtCodigo.SelectedColor = System.Drawing.SystemColors.Info;
            this.txtCodigo.Size = new System.Drawing.Size(122, 20);
            this.txtCodigo.TabIndex = 1;
            this.txtCodigo.UnSelectedColor = System.Drawing.SystemColors.Window;
            // 
            // lblCodigo
            // 
            this.lblCodigo.AutoSize = true;
            this.lblCodigo.Location = new System.Drawing.Point(6, 16);
            this.lblCodigo.Name = "lblCodigo";
            this.lblCodigo.Size = new System.Drawing.Size(40, 13);
            this.lblCodigo.TabIndex = 0;
            this.lblCodigo.Text = "Código";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(389, 17);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(49, 13);
            this.label1.TabIndex = 2;
            this.label1.Text = "Cadastro";
            // 
            // txtObs
            // 
            this.txtObs.AsDateTime = new System.DateTime(2019, 6, 11, 18, 20, 0, 864);
            this.txtObs.AsDecimal = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.txtObs.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            this.txtObs.DestacaValorNegativo = false;
            this.txtObs.Location = new System.Drawing.Point(52, 40);
            this.txtObs.MaxLength = 400;
            this.txtObs.Multiline = true;
            this.txtObs.Name = "txtObs";
            this.txtObs.SelectedColor = System.Drawing.SystemColors.Info;
            this.txtObs.Size = new System.Drawing.Size(657, 49);
            this.txtObs.TabIndex = 5;
            this.txtObs.UnSelectedColor = System.Drawing.SystemColors.Window;
            // 
            // txtDtAlteracao
            // 
            this.txtDtAlteracao.AsDateTime = new System.DateTime(2019, 6, 11, 18, 20, 0, 875);
            this.txtDtAlteracao.AsDecimal = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.txtDtAlteracao.DestacaValorNegativo = false;
            this.txtDtAlteracao.Enabled = false;
            this.txtDtAlteracao.Location = new System.Drawing.Point(608, 13);
            this.txtDtAlteracao.Name = "txtDtAlteracao";
            this.txtDtAlteracao.SelectedColor = System.Drawing.SystemColors.Info;
            this.txtDtAlteracao.Size = new System.Drawing.Size(100, 20);
            this.txtDtAlteracao.TabIndex = 5;
            this.txtDtAlteracao.UnSelectedColor = System.Drawing.SystemColors.Window;
            // 
            // lblObs
            // 
            this.lblObs.AutoSize = true;
            this.lblObs.Location = new System.Drawing.Point(7, 40);
            this.lblObs.Name = "lblObs";
            this.lblObs.Size = new System.Drawing.Size(29, 13);
            this.lblObs.TabIndex = 4;
            this.lblObs.Text = "Obs.";
            // 
            // lblDtaCad
            // 
            this.lblDtaCad.AutoSize = true;
            this.lblDtaCad.Location = new System.Drawing.Point(550, 17);
            this.lblDtaCad.Name = "lblDtaCad";
            this.lblDtaCad.Size = new System.Drawing.Size(52, 13);
            this.lblDtaCad.TabIndex = 4;
            this.lblDtaCad.Text = "Alteração";
            // 
            // popListMenu
            // 
            this.popListMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.adicionarToolStripMenuItem,
            this.alterarItemToolStripMenuItem,
            this.exluirItemToolStripMenuItem,
            this.excluirTodosToolStripMenuItem});
            this.popListMenu.Margin = new System.Windows.Forms.Padding(5);
            this.popListMenu.Name = "popListMenu";
            this.popListMenu.RenderMode = System.Windows.Forms.ToolStripRenderMode.System;
            this.popListMenu.Size = new System.Drawing.Size(144, 92);
            this.popListMenu.Opening += new System.ComponentModel.CancelEventHandler(this.popListMenu_Opening);
            // 
            // adicionarToolStripMenuItem
            // 
            this.adicionarToolStripMenuItem.Name = "adicionarToolStripMenuItem";
            this.adicionarToolStripMenuItem.Size = new System.Drawing.Size(143, 22);
            this.adicionarToolStripMenuItem.Text = "Adicionar";
            this.adicionarToolStripMenuItem.Click += new System.EventHandler(this.adicionarToolStripMenuItem_Click);
            // 
            // alterarItemToolStripMenuItem
            // 
            this.alterarItemToolStripMenuItem.Name = "alterarItemToolStripMenuItem";
            this.alterarItemToolStripMenuItem.Size = new System.Drawing.Size(143, 22);
            this.alterarItemToolStripMenuItem.Text = "Alterar Item";
            this.alterarItemToolStripMenuItem.Click += new System.EventHandler(this.alterarItemToolStripMenuItem_Click);
            // 
            // exluirItemToolStripMenuItem
            // 
            this.exluirItemToolStripMenuItem.Name = "exluirItemToolStripMenuItem";
            this.exluirItemToolStripMenuItem.Size = new System.Drawing.Size(143, 22);
            this.exluirItemToolStripMenuItem.Text = "Exluir Item";
            this.exluirItemToolStripMenuItem.Click += new System.EventHandler(this.exluirItemToolStripMenuItem_Click);
            // 
            // excluirTodosToolStripMenuItem
            // 
            this.excluirTodosToolStripMenuItem.Name = "excluirTodosToolStripMenuItem";
            this.excluirTodosToolStripMenuItem.Size = new System.Drawing.Size(143, 22);
            this.excluirTodosToolStripMenuItem.Text = "Excluir Todos";
            this.excluirTodosToolStripMenuItem.Click += new System.EventHandler(this.excluirTodosToolStripMenuItem_Click);
            // 
            // label14
            // 
            this.label14.AutoSize = true;
            this.label14.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label14.ForeColor = System.Drawing.Color.Black;
            this.label14.Location = new System.Drawing.Point(6, 368);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(519, 17);
            this.label14.TabIndex = 6;
            this.label14.Text = "Total da Devolução ................................................................................................";
            // 
            // lblTotalDevolucao
            // 
            this.lblTotalDevolucao.Font = new System.Drawing.Font("Microsoft Sans Serif", 15F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblTotalDevolucao.ForeColor = System.Drawing.Color.RoyalBlue;
            this.lblTotalDevolucao.Location = new System.Drawing.Point(501, 361);
            this.lblTotalDevolucao.Name = "lblTotalDevolucao";
            this.lblTotalDevolucao.Size = new System.Drawing.Size(214, 25);
            this.lblTotalDevolucao.TabIndex = 7;
            this.lblTotalDevolucao.Text = "R$ 0,00";
            this.lblTotalDevolucao.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // Form1
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(751, 469);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "Form1";
            this.ShowIcon = false;
            this.Text = "Form1";
            this.Load += new System.EventHandler(this.frmProducao_Load);
            this.Controls.SetChildIndex(this.tcEdit, 0);
            this.Controls.SetChildIndex(this.btnCancelar, 0);
            this.Controls.SetChildIndex(this.btnConfirmar, 0);
            this.tbGeneral.ResumeLayout(false);
            this.tbGeneral.PerformLayout();
            this.tcEdit.ResumeLayout(false);
            this.grpItens.ResumeLayout(false);
            this.grpGeral.ResumeLayout(false);
            this.grpGeral.PerformLayout();
            this.popListMenu.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.GroupBox grpItens;
        private System.Windows.Forms.Button btnAlterar;
        private System.Windows.Forms.Button btnRemoverTodos;
        private System.Windows.Forms.Button btnRemover;
        private System.Windows.Forms.Button btnAdicionar;
        private Draberix.Controls.talsatorListview lstItens;
        private System.Windows.Forms.GroupBox grpGeral;
        private Draberix.Controls.talsatorTextBox txtDtAlteracao;
        private Draberix.Controls.talsatorTextBox txtCodigo;
        private System.Windows.Forms.Label lblDtaCad;
        private System.Windows.Forms.Label lblCodigo;
        private Draberix.Controls.talsatorTextBox txtObs;
        private System.Windows.Forms.Label lblObs;
        private Draberix.Controls.talsatorTextBox txtDtCadastro;
        private System.Windows.Forms.Label label1;
        private Draberix.Controls.talsatorTextBox txtStatus;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.ContextMenuStrip popListMenu;
        private System.Windows.Forms.ToolStripMenuItem adicionarToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem alterarItemToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem exluirItemToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem excluirTodosToolStripMenuItem;
        private System.Windows.Forms.Label label14;
    }
}
