namespace Draberix.Forms
{
    partial class frmBaseCadastro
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
            this.panel1 = new System.Windows.Forms.Panel();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.rbtContendo = new System.Windows.Forms.RadioButton();
            this.rbtIgual = new System.Windows.Forms.RadioButton();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.cmbCriterio = new Draberix.Controls.talsatorCombobox(this.components);
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.cmbCampos = new Draberix.Controls.talsatorCombobox(this.components);
            this.btnPesquisa = new System.Windows.Forms.Button();
            this.pnlAuxiliar = new System.Windows.Forms.Panel();
            this.chkConcatenar = new System.Windows.Forms.CheckBox();
            this.chkDiferenciar = new System.Windows.Forms.CheckBox();
            this.chkMostrarInativos = new System.Windows.Forms.CheckBox();
            this.panel4 = new System.Windows.Forms.Panel();
            this.pnlEstatisticas = new Draberix.Controls.StatisticsPanel();
            this.barraTituloEstatistica = new System.Windows.Forms.ToolStrip();
            this.btnEstatistica = new System.Windows.Forms.ToolStripButton();
            this.lblEstatisticas = new System.Windows.Forms.ToolStripLabel();
            this.lblTotalRegistros = new System.Windows.Forms.ToolStripLabel();
            this.ctxMenuPesquisa = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.eIgualAtoolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.txtIgualA = new System.Windows.Forms.ToolStripTextBox();
            this.eDIFERENTEDEToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.txtDiferenteDe = new System.Windows.Forms.ToolStripTextBox();
            this.eMAIORQUEToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.txtMaiorQue = new System.Windows.Forms.ToolStripTextBox();
            this.eMENORQUEToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.txtMenorQue = new System.Windows.Forms.ToolStripTextBox();
            this.eMaiorOuIgual = new System.Windows.Forms.ToolStripMenuItem();
            this.txtMaiorIgualQue = new System.Windows.Forms.ToolStripTextBox();
            this.eMenorOuIgual = new System.Windows.Forms.ToolStripMenuItem();
            this.txtMenorIgualQue = new System.Windows.Forms.ToolStripTextBox();
            this.cONTEMToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.txtContem = new System.Windows.Forms.ToolStripTextBox();
            this.iNCIACOMToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.txtIniciaCom = new System.Windows.Forms.ToolStripTextBox();
            this.tERMINACOMToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.txtTerminaCom = new System.Windows.Forms.ToolStripTextBox();
            this.eSTAENTREToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.txtEntre1 = new System.Windows.Forms.ToolStripTextBox();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.txtEntre2 = new System.Windows.Forms.ToolStripTextBox();
            this.panel2 = new System.Windows.Forms.Panel();
            this.painelBase = new Draberix.Controls.BaseRegisterPanel(this.components);
            this.dgMain = new Draberix.Controls.DraberixDataGrid();
            this.ctxAuxiliar = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.inserirToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.editarToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.exportarAWRToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.exportarToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.configurarToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.consultaAuxiliarToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.adicionarAoFavoritosToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.dsProdutosBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.panel1.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.pnlAuxiliar.SuspendLayout();
            this.panel4.SuspendLayout();
            this.barraTituloEstatistica.SuspendLayout();
            this.ctxMenuPesquisa.SuspendLayout();
            this.panel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgMain)).BeginInit();
            this.ctxAuxiliar.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dsProdutosBindingSource)).BeginInit();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.panel1.Controls.Add(this.groupBox3);
            this.panel1.Controls.Add(this.groupBox2);
            this.panel1.Controls.Add(this.groupBox1);
            this.panel1.Controls.Add(this.btnPesquisa);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(750, 64);
            this.panel1.TabIndex = 0;
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.rbtContendo);
            this.groupBox3.Controls.Add(this.rbtIgual);
            this.groupBox3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.groupBox3.Location = new System.Drawing.Point(185, 4);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(176, 48);
            this.groupBox3.TabIndex = 1;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "Regra";
            // 
            // rbtContendo
            // 
            this.rbtContendo.AutoSize = true;
            this.rbtContendo.Location = new System.Drawing.Point(89, 22);
            this.rbtContendo.Name = "rbtContendo";
            this.rbtContendo.Size = new System.Drawing.Size(79, 17);
            this.rbtContendo.TabIndex = 1;
            this.rbtContendo.TabStop = true;
            this.rbtContendo.Text = "Contendo";
            this.rbtContendo.UseVisualStyleBackColor = true;
            // 
            // rbtIgual
            // 
            this.rbtIgual.AutoSize = true;
            this.rbtIgual.Location = new System.Drawing.Point(6, 22);
            this.rbtIgual.Name = "rbtIgual";
            this.rbtIgual.Size = new System.Drawing.Size(64, 17);
            this.rbtIgual.TabIndex = 0;
            this.rbtIgual.TabStop = true;
            this.rbtIgual.Text = "É igual";
            this.rbtIgual.UseVisualStyleBackColor = true;
            this.rbtIgual.CheckedChanged += new System.EventHandler(this.rbtIgual_CheckedChanged);
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.cmbCriterio);
            this.groupBox2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.groupBox2.Location = new System.Drawing.Point(367, 4);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(273, 48);
            this.groupBox2.TabIndex = 2;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Critério";
            // 
            // cmbCriterio
            // 
            this.cmbCriterio.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.Append;
            this.cmbCriterio.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
            this.cmbCriterio.AutoSelectNextControl = false;
            this.cmbCriterio.FormattingEnabled = true;
            this.cmbCriterio.Location = new System.Drawing.Point(6, 20);
            this.cmbCriterio.Name = "cmbCriterio";
            this.cmbCriterio.SelectedColor = System.Drawing.SystemColors.Info;
            this.cmbCriterio.Size = new System.Drawing.Size(261, 21);
            this.cmbCriterio.TabIndex = 0;
            this.cmbCriterio.UnSelectedColor = System.Drawing.SystemColors.Window;
            this.cmbCriterio.KeyDown += new System.Windows.Forms.KeyEventHandler(this.cmbCriterio_KeyDown);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.cmbCampos);
            this.groupBox1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.groupBox1.Location = new System.Drawing.Point(7, 4);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(172, 48);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Campo";
            // 
            // cmbCampos
            // 
            this.cmbCampos.FormattingEnabled = true;
            this.cmbCampos.Location = new System.Drawing.Point(5, 20);
            this.cmbCampos.Name = "cmbCampos";
            this.cmbCampos.SelectedColor = System.Drawing.SystemColors.Info;
            this.cmbCampos.Size = new System.Drawing.Size(162, 21);
            this.cmbCampos.TabIndex = 0;
            this.cmbCampos.UnSelectedColor = System.Drawing.SystemColors.Window;
            // 
            // btnPesquisa
            // 
            this.btnPesquisa.Image = global::Draberix.Forms.Properties.Resources.find;
            this.btnPesquisa.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnPesquisa.Location = new System.Drawing.Point(642, 17);
            this.btnPesquisa.Name = "btnPesquisa";
            this.btnPesquisa.Size = new System.Drawing.Size(104, 30);
            this.btnPesquisa.TabIndex = 3;
            this.btnPesquisa.Text = "Pesquisar F7";
            this.btnPesquisa.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnPesquisa.UseVisualStyleBackColor = true;
            this.btnPesquisa.Click += new System.EventHandler(this.btnPesquisa_Click);
            // 
            // pnlAuxiliar
            // 
            this.pnlAuxiliar.BackColor = System.Drawing.SystemColors.Control;
            this.pnlAuxiliar.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.pnlAuxiliar.Controls.Add(this.chkConcatenar);
            this.pnlAuxiliar.Controls.Add(this.chkDiferenciar);
            this.pnlAuxiliar.Controls.Add(this.chkMostrarInativos);
            this.pnlAuxiliar.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlAuxiliar.Location = new System.Drawing.Point(0, 64);
            this.pnlAuxiliar.Name = "pnlAuxiliar";
            this.pnlAuxiliar.Size = new System.Drawing.Size(642, 26);
            this.pnlAuxiliar.TabIndex = 1;
            // 
            // chkConcatenar
            // 
            this.chkConcatenar.AutoSize = true;
            this.chkConcatenar.Location = new System.Drawing.Point(471, 2);
            this.chkConcatenar.Name = "chkConcatenar";
            this.chkConcatenar.Size = new System.Drawing.Size(163, 17);
            this.chkConcatenar.TabIndex = 2;
            this.chkConcatenar.Text = "Concatenar Pesquisa Auxiliar";
            this.chkConcatenar.UseVisualStyleBackColor = true;
            this.chkConcatenar.CheckedChanged += new System.EventHandler(this.chkConcatenar_CheckedChanged);
            // 
            // chkDiferenciar
            // 
            this.chkDiferenciar.AutoSize = true;
            this.chkDiferenciar.Location = new System.Drawing.Point(304, 2);
            this.chkDiferenciar.Name = "chkDiferenciar";
            this.chkDiferenciar.Size = new System.Drawing.Size(159, 17);
            this.chkDiferenciar.TabIndex = 1;
            this.chkDiferenciar.Text = "Diferenciar Maiúsc./Minúsc.";
            this.chkDiferenciar.UseVisualStyleBackColor = true;
            this.chkDiferenciar.CheckedChanged += new System.EventHandler(this.chkDiferenciar_CheckedChanged);
            // 
            // chkMostrarInativos
            // 
            this.chkMostrarInativos.AutoSize = true;
            this.chkMostrarInativos.Checked = true;
            this.chkMostrarInativos.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkMostrarInativos.Location = new System.Drawing.Point(185, 2);
            this.chkMostrarInativos.Name = "chkMostrarInativos";
            this.chkMostrarInativos.Size = new System.Drawing.Size(101, 17);
            this.chkMostrarInativos.TabIndex = 0;
            this.chkMostrarInativos.Text = "Mostrar Inativos";
            this.chkMostrarInativos.UseVisualStyleBackColor = true;
            this.chkMostrarInativos.CheckedChanged += new System.EventHandler(this.chkMostrarInativos_CheckedChanged);
            // 
            // panel4
            // 
            this.panel4.Controls.Add(this.pnlEstatisticas);
            this.panel4.Controls.Add(this.barraTituloEstatistica);
            this.panel4.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel4.Location = new System.Drawing.Point(0, 471);
            this.panel4.Name = "panel4";
            this.panel4.Size = new System.Drawing.Size(642, 60);
            this.panel4.TabIndex = 3;
            // 
            // pnlEstatisticas
            // 
            this.pnlEstatisticas.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlEstatisticas.Location = new System.Drawing.Point(0, 25);
            this.pnlEstatisticas.Name = "pnlEstatisticas";
            this.pnlEstatisticas.SelectedIndex = 0;
            this.pnlEstatisticas.Size = new System.Drawing.Size(642, 35);
            this.pnlEstatisticas.TabIndex = 1;
            // 
            // barraTituloEstatistica
            // 
            this.barraTituloEstatistica.BackColor = System.Drawing.Color.LightSlateGray;
            this.barraTituloEstatistica.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.btnEstatistica,
            this.lblEstatisticas,
            this.lblTotalRegistros});
            this.barraTituloEstatistica.Location = new System.Drawing.Point(0, 0);
            this.barraTituloEstatistica.Name = "barraTituloEstatistica";
            this.barraTituloEstatistica.RenderMode = System.Windows.Forms.ToolStripRenderMode.Professional;
            this.barraTituloEstatistica.Size = new System.Drawing.Size(642, 25);
            this.barraTituloEstatistica.TabIndex = 0;
            this.barraTituloEstatistica.Text = "toolStrip1";
            // 
            // btnEstatistica
            // 
            this.btnEstatistica.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.btnEstatistica.AutoSize = false;
            this.btnEstatistica.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnEstatistica.ImageAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.btnEstatistica.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnEstatistica.Name = "btnEstatistica";
            this.btnEstatistica.Size = new System.Drawing.Size(20, 10);
            this.btnEstatistica.Text = "toolStripButton1";
            this.btnEstatistica.Click += new System.EventHandler(this.toolStripButton1_Click);
            // 
            // lblEstatisticas
            // 
            this.lblEstatisticas.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.lblEstatisticas.ForeColor = System.Drawing.Color.White;
            this.lblEstatisticas.Name = "lblEstatisticas";
            this.lblEstatisticas.Size = new System.Drawing.Size(72, 22);
            this.lblEstatisticas.Text = "Estatísticas";
            // 
            // lblTotalRegistros
            // 
            this.lblTotalRegistros.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.lblTotalRegistros.ForeColor = System.Drawing.Color.White;
            this.lblTotalRegistros.Name = "lblTotalRegistros";
            this.lblTotalRegistros.Size = new System.Drawing.Size(0, 22);
            // 
            // ctxMenuPesquisa
            // 
            this.ctxMenuPesquisa.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.eIgualAtoolStripMenuItem1,
            this.eDIFERENTEDEToolStripMenuItem,
            this.eMAIORQUEToolStripMenuItem,
            this.eMENORQUEToolStripMenuItem,
            this.eMaiorOuIgual,
            this.eMenorOuIgual,
            this.cONTEMToolStripMenuItem,
            this.iNCIACOMToolStripMenuItem,
            this.tERMINACOMToolStripMenuItem,
            this.eSTAENTREToolStripMenuItem});
            this.ctxMenuPesquisa.Name = "ctxMenuPesquisa";
            this.ctxMenuPesquisa.Size = new System.Drawing.Size(206, 224);
            this.ctxMenuPesquisa.Closed += new System.Windows.Forms.ToolStripDropDownClosedEventHandler(this.ctxMenuPesquisa_Closed);
            // 
            // eIgualAtoolStripMenuItem1
            // 
            this.eIgualAtoolStripMenuItem1.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.txtIgualA});
            this.eIgualAtoolStripMenuItem1.MergeIndex = 1;
            this.eIgualAtoolStripMenuItem1.Name = "eIgualAtoolStripMenuItem1";
            this.eIgualAtoolStripMenuItem1.Overflow = System.Windows.Forms.ToolStripItemOverflow.Always;
            this.eIgualAtoolStripMenuItem1.Size = new System.Drawing.Size(205, 22);
            this.eIgualAtoolStripMenuItem1.Text = "É IGUAL A";
            // 
            // txtIgualA
            // 
            this.txtIgualA.BackColor = System.Drawing.Color.LightGoldenrodYellow;
            this.txtIgualA.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtIgualA.Name = "txtIgualA";
            this.txtIgualA.Size = new System.Drawing.Size(100, 21);
            this.txtIgualA.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtIgualA_KeyDown);
            // 
            // eDIFERENTEDEToolStripMenuItem
            // 
            this.eDIFERENTEDEToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.txtDiferenteDe});
            this.eDIFERENTEDEToolStripMenuItem.MergeIndex = 2;
            this.eDIFERENTEDEToolStripMenuItem.Name = "eDIFERENTEDEToolStripMenuItem";
            this.eDIFERENTEDEToolStripMenuItem.Overflow = System.Windows.Forms.ToolStripItemOverflow.Always;
            this.eDIFERENTEDEToolStripMenuItem.Size = new System.Drawing.Size(205, 22);
            this.eDIFERENTEDEToolStripMenuItem.Text = "É DIFERENTE DE ";
            // 
            // txtDiferenteDe
            // 
            this.txtDiferenteDe.BackColor = System.Drawing.Color.LightGoldenrodYellow;
            this.txtDiferenteDe.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtDiferenteDe.Name = "txtDiferenteDe";
            this.txtDiferenteDe.Size = new System.Drawing.Size(100, 21);
            this.txtDiferenteDe.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtDiferenteDe_KeyDown);
            // 
            // eMAIORQUEToolStripMenuItem
            // 
            this.eMAIORQUEToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.txtMaiorQue});
            this.eMAIORQUEToolStripMenuItem.MergeIndex = 3;
            this.eMAIORQUEToolStripMenuItem.Name = "eMAIORQUEToolStripMenuItem";
            this.eMAIORQUEToolStripMenuItem.Overflow = System.Windows.Forms.ToolStripItemOverflow.Always;
            this.eMAIORQUEToolStripMenuItem.Size = new System.Drawing.Size(205, 22);
            this.eMAIORQUEToolStripMenuItem.Text = "É MAIOR QUE";
            // 
            // txtMaiorQue
            // 
            this.txtMaiorQue.BackColor = System.Drawing.Color.LightGoldenrodYellow;
            this.txtMaiorQue.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtMaiorQue.Name = "txtMaiorQue";
            this.txtMaiorQue.Size = new System.Drawing.Size(100, 21);
            this.txtMaiorQue.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtMaiorQue_KeyDown);
            // 
            // eMENORQUEToolStripMenuItem
            // 
            this.eMENORQUEToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.txtMenorQue});
            this.eMENORQUEToolStripMenuItem.MergeIndex = 4;
            this.eMENORQUEToolStripMenuItem.Name = "eMENORQUEToolStripMenuItem";
            this.eMENORQUEToolStripMenuItem.Overflow = System.Windows.Forms.ToolStripItemOverflow.Always;
            this.eMENORQUEToolStripMenuItem.Size = new System.Drawing.Size(205, 22);
            this.eMENORQUEToolStripMenuItem.Text = "É MENOR QUE";
            // 
            // txtMenorQue
            // 
            this.txtMenorQue.BackColor = System.Drawing.Color.LightGoldenrodYellow;
            this.txtMenorQue.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtMenorQue.Name = "txtMenorQue";
            this.txtMenorQue.Size = new System.Drawing.Size(100, 21);
            this.txtMenorQue.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtMenorQue_KeyDown);
            // 
            // eMaiorOuIgual
            // 
            this.eMaiorOuIgual.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.txtMaiorIgualQue});
            this.eMaiorOuIgual.MergeIndex = 5;
            this.eMaiorOuIgual.Name = "eMaiorOuIgual";
            this.eMaiorOuIgual.Overflow = System.Windows.Forms.ToolStripItemOverflow.Always;
            this.eMaiorOuIgual.Size = new System.Drawing.Size(205, 22);
            this.eMaiorOuIgual.Text = "É MAIOR OU IGUAL QUE";
            // 
            // txtMaiorIgualQue
            // 
            this.txtMaiorIgualQue.BackColor = System.Drawing.Color.LightGoldenrodYellow;
            this.txtMaiorIgualQue.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtMaiorIgualQue.Name = "txtMaiorIgualQue";
            this.txtMaiorIgualQue.Size = new System.Drawing.Size(100, 21);
            this.txtMaiorIgualQue.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtMaiorIgualQue_KeyDown);
            // 
            // eMenorOuIgual
            // 
            this.eMenorOuIgual.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.txtMenorIgualQue});
            this.eMenorOuIgual.MergeIndex = 6;
            this.eMenorOuIgual.Name = "eMenorOuIgual";
            this.eMenorOuIgual.Overflow = System.Windows.Forms.ToolStripItemOverflow.Always;
            this.eMenorOuIgual.Size = new System.Drawing.Size(205, 22);
            this.eMenorOuIgual.Text = "É MENOR OU IGUAL QUE";
            // 
            // txtMenorIgualQue
            // 
            this.txtMenorIgualQue.BackColor = System.Drawing.Color.LightGoldenrodYellow;
            this.txtMenorIgualQue.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtMenorIgualQue.Name = "txtMenorIgualQue";
            this.txtMenorIgualQue.Size = new System.Drawing.Size(100, 21);
            this.txtMenorIgualQue.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtMenorIgualQue_KeyDown);
            // 
            // cONTEMToolStripMenuItem
            // 
            this.cONTEMToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.txtContem});
            this.cONTEMToolStripMenuItem.MergeIndex = 7;
            this.cONTEMToolStripMenuItem.Name = "cONTEMToolStripMenuItem";
            this.cONTEMToolStripMenuItem.Overflow = System.Windows.Forms.ToolStripItemOverflow.Always;
            this.cONTEMToolStripMenuItem.Size = new System.Drawing.Size(205, 22);
            this.cONTEMToolStripMenuItem.Text = "CONTEM";
            // 
            // txtContem
            // 
            this.txtContem.BackColor = System.Drawing.Color.LightGoldenrodYellow;
            this.txtContem.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtContem.Name = "txtContem";
            this.txtContem.Size = new System.Drawing.Size(100, 21);
            this.txtContem.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtContem_KeyDown);
            // 
            // iNCIACOMToolStripMenuItem
            // 
            this.iNCIACOMToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.txtIniciaCom});
            this.iNCIACOMToolStripMenuItem.MergeIndex = 8;
            this.iNCIACOMToolStripMenuItem.Name = "iNCIACOMToolStripMenuItem";
            this.iNCIACOMToolStripMenuItem.Overflow = System.Windows.Forms.ToolStripItemOverflow.Always;
            this.iNCIACOMToolStripMenuItem.Size = new System.Drawing.Size(205, 22);
            this.iNCIACOMToolStripMenuItem.Text = "INCIA COM";
            // 
            // txtIniciaCom
            // 
            this.txtIniciaCom.BackColor = System.Drawing.Color.LightGoldenrodYellow;
            this.txtIniciaCom.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtIniciaCom.Name = "txtIniciaCom";
            this.txtIniciaCom.Size = new System.Drawing.Size(100, 21);
            this.txtIniciaCom.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtIniciaCom_KeyDown);
            // 
            // tERMINACOMToolStripMenuItem
            // 
            this.tERMINACOMToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.txtTerminaCom});
            this.tERMINACOMToolStripMenuItem.MergeIndex = 9;
            this.tERMINACOMToolStripMenuItem.Name = "tERMINACOMToolStripMenuItem";
            this.tERMINACOMToolStripMenuItem.Overflow = System.Windows.Forms.ToolStripItemOverflow.Always;
            this.tERMINACOMToolStripMenuItem.Size = new System.Drawing.Size(205, 22);
            this.tERMINACOMToolStripMenuItem.Text = "TERMINA COM";
            // 
            // txtTerminaCom
            // 
            this.txtTerminaCom.BackColor = System.Drawing.Color.LightGoldenrodYellow;
            this.txtTerminaCom.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtTerminaCom.Name = "txtTerminaCom";
            this.txtTerminaCom.Size = new System.Drawing.Size(100, 21);
            this.txtTerminaCom.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtTerminaCom_KeyDown);
            // 
            // eSTAENTREToolStripMenuItem
            // 
            this.eSTAENTREToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.txtEntre1,
            this.toolStripSeparator1,
            this.txtEntre2});
            this.eSTAENTREToolStripMenuItem.MergeIndex = 10;
            this.eSTAENTREToolStripMenuItem.Name = "eSTAENTREToolStripMenuItem";
            this.eSTAENTREToolStripMenuItem.Overflow = System.Windows.Forms.ToolStripItemOverflow.Always;
            this.eSTAENTREToolStripMenuItem.Size = new System.Drawing.Size(205, 22);
            this.eSTAENTREToolStripMenuItem.Text = "ESTA ENTRE";
            // 
            // txtEntre1
            // 
            this.txtEntre1.BackColor = System.Drawing.Color.LightGoldenrodYellow;
            this.txtEntre1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtEntre1.Name = "txtEntre1";
            this.txtEntre1.Size = new System.Drawing.Size(100, 21);
            this.txtEntre1.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtEntre1_KeyDown);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(157, 6);
            // 
            // txtEntre2
            // 
            this.txtEntre2.BackColor = System.Drawing.Color.LightGoldenrodYellow;
            this.txtEntre2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtEntre2.Name = "txtEntre2";
            this.txtEntre2.Size = new System.Drawing.Size(100, 21);
            this.txtEntre2.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtEntre2_KeyDown);
            // 
            // panel2
            // 
            this.panel2.BackColor = System.Drawing.Color.Gray;
            this.panel2.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.panel2.Controls.Add(this.painelBase);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Right;
            this.panel2.Location = new System.Drawing.Point(642, 64);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(108, 467);
            this.panel2.TabIndex = 1;
            // 
            // painelBase
            // 
            this.painelBase.AlturaBotao = 30;
            this.painelBase.BackColor = System.Drawing.Color.Gray;
            this.painelBase.Dock = System.Windows.Forms.DockStyle.Fill;
            this.painelBase.Location = new System.Drawing.Point(0, 0);
            this.painelBase.Name = "painelBase";
            this.painelBase.Size = new System.Drawing.Size(104, 463);
            this.painelBase.TabIndex = 4;
            // 
            // dgMain
            // 
            this.dgMain.BackgroundColor = System.Drawing.Color.WhiteSmoke;
            this.dgMain.ContextMenuStrip = this.ctxAuxiliar;
            this.dgMain.DataMember = "";
            this.dgMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgMain.EsquemaCores = Draberix.Controls.enmEsquemaCores.Padrao;
            this.dgMain.FlatMode = true;
            this.dgMain.HeaderForeColor = System.Drawing.SystemColors.ControlText;
            this.dgMain.Location = new System.Drawing.Point(0, 90);
            this.dgMain.Name = "dgMain";
            this.dgMain.NomeTabela = null;
            this.dgMain.ReadOnly = true;
            this.dgMain.Size = new System.Drawing.Size(642, 441);
            this.dgMain.TabIndex = 3;
            this.dgMain.DoubleClick += new System.EventHandler(this.dgMain_DoubleClick);
            this.dgMain.CurrentCellChanged += new System.EventHandler(this.dgMain_CurrentCellChanged);
            // 
            // ctxAuxiliar
            // 
            this.ctxAuxiliar.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.inserirToolStripMenuItem,
            this.editarToolStripMenuItem,
            this.toolStripSeparator2,
            this.exportarAWRToolStripMenuItem,
            this.toolStripSeparator3,
            this.consultaAuxiliarToolStripMenuItem,
            this.toolStripSeparator4,
            this.adicionarAoFavoritosToolStripMenuItem});
            this.ctxAuxiliar.Name = "ctxExportar";
            this.ctxAuxiliar.Size = new System.Drawing.Size(193, 132);
            // 
            // inserirToolStripMenuItem
            // 
            this.inserirToolStripMenuItem.Name = "inserirToolStripMenuItem";
            this.inserirToolStripMenuItem.Size = new System.Drawing.Size(192, 22);
            this.inserirToolStripMenuItem.Text = "Inserir";
            // 
            // editarToolStripMenuItem
            // 
            this.editarToolStripMenuItem.Name = "editarToolStripMenuItem";
            this.editarToolStripMenuItem.Size = new System.Drawing.Size(192, 22);
            this.editarToolStripMenuItem.Text = "Editar";
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(189, 6);
            // 
            // exportarAWRToolStripMenuItem
            // 
            this.exportarAWRToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.exportarToolStripMenuItem,
            this.configurarToolStripMenuItem});
            this.exportarAWRToolStripMenuItem.Name = "exportarAWRToolStripMenuItem";
            this.exportarAWRToolStripMenuItem.Size = new System.Drawing.Size(192, 22);
            this.exportarAWRToolStripMenuItem.Text = "Relatório AWR";
            // 
            // exportarToolStripMenuItem
            // 
            this.exportarToolStripMenuItem.Name = "exportarToolStripMenuItem";
            this.exportarToolStripMenuItem.Size = new System.Drawing.Size(136, 22);
            this.exportarToolStripMenuItem.Text = "Exportar";
            this.exportarToolStripMenuItem.Click += new System.EventHandler(this.exportarToolStripMenuItem_Click);
            // 
            // configurarToolStripMenuItem
            // 
            this.configurarToolStripMenuItem.Name = "configurarToolStripMenuItem";
            this.configurarToolStripMenuItem.Size = new System.Drawing.Size(136, 22);
            this.configurarToolStripMenuItem.Text = "Configurar";
            this.configurarToolStripMenuItem.Click += new System.EventHandler(this.configurarToolStripMenuItem_Click);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(189, 6);
            // 
            // consultaAuxiliarToolStripMenuItem
            // 
            this.consultaAuxiliarToolStripMenuItem.Name = "consultaAuxiliarToolStripMenuItem";
            this.consultaAuxiliarToolStripMenuItem.Size = new System.Drawing.Size(192, 22);
            this.consultaAuxiliarToolStripMenuItem.Text = "Pesquisa Auxiliar ";
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            this.toolStripSeparator4.Size = new System.Drawing.Size(189, 6);
            // 
            // adicionarAoFavoritosToolStripMenuItem
            // 
            this.adicionarAoFavoritosToolStripMenuItem.Name = "adicionarAoFavoritosToolStripMenuItem";
            this.adicionarAoFavoritosToolStripMenuItem.Size = new System.Drawing.Size(192, 22);
            this.adicionarAoFavoritosToolStripMenuItem.Text = "Adicionar ao Favoritos";
            this.adicionarAoFavoritosToolStripMenuItem.Click += new System.EventHandler(this.adicionarAoFavoritosToolStripMenuItem_Click);
            // 
            // frmBaseCadastro
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(750, 531);
            this.Controls.Add(this.panel4);
            this.Controls.Add(this.dgMain);
            this.Controls.Add(this.pnlAuxiliar);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.panel1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "frmBaseCadastro";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "BaseCadastro";
            this.TopMost = true;
            this.Deactivate += new System.EventHandler(this.frmBaseCadastro_Deactivate);
            this.Load += new System.EventHandler(this.BaseCadastro_Load);
            this.Activated += new System.EventHandler(this.frmBaseCadastro_Activated);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmBaseCadastro_FormClosing);
            this.panel1.ResumeLayout(false);
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            this.pnlAuxiliar.ResumeLayout(false);
            this.pnlAuxiliar.PerformLayout();
            this.panel4.ResumeLayout(false);
            this.panel4.PerformLayout();
            this.barraTituloEstatistica.ResumeLayout(false);
            this.barraTituloEstatistica.PerformLayout();
            this.ctxMenuPesquisa.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dgMain)).EndInit();
            this.ctxAuxiliar.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dsProdutosBindingSource)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Button btnPesquisa;
        private System.Windows.Forms.Panel pnlAuxiliar;
        private System.Windows.Forms.Panel panel4;
        private System.Windows.Forms.ToolStrip barraTituloEstatistica;
        private System.Windows.Forms.ToolStripButton btnEstatistica;
        private System.Windows.Forms.ToolStripLabel lblEstatisticas;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.GroupBox groupBox3;
        private System.Windows.Forms.RadioButton rbtContendo;
        private System.Windows.Forms.RadioButton rbtIgual;
        private Draberix.Controls.talsatorCombobox cmbCampos;

        private System.Windows.Forms.ToolStripLabel lblTotalRegistros;
        private System.Windows.Forms.ContextMenuStrip ctxMenuPesquisa;
        private System.Windows.Forms.ToolStripTextBox txtIgualA;
        private System.Windows.Forms.ToolStripTextBox txtDiferenteDe;
        private System.Windows.Forms.ToolStripTextBox txtMaiorQue;
        private System.Windows.Forms.ToolStripTextBox txtMenorQue;
        private System.Windows.Forms.ToolStripTextBox txtContem;
        private System.Windows.Forms.ToolStripTextBox txtIniciaCom;
        private System.Windows.Forms.ToolStripTextBox txtTerminaCom;
        private System.Windows.Forms.ToolStripTextBox txtEntre1;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripTextBox txtEntre2;
        private System.Windows.Forms.ToolStripMenuItem eMaiorOuIgual;
        private System.Windows.Forms.ToolStripTextBox txtMaiorIgualQue;
        private System.Windows.Forms.ToolStripMenuItem eMenorOuIgual;
        private System.Windows.Forms.ToolStripTextBox txtMenorIgualQue;
        private Draberix.Controls.BaseRegisterPanel painelBase;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.ToolStripMenuItem eIgualAtoolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem eDIFERENTEDEToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem eMAIORQUEToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem eMENORQUEToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem cONTEMToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem iNCIACOMToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem tERMINACOMToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem eSTAENTREToolStripMenuItem;
        private System.Windows.Forms.BindingSource dsProdutosBindingSource;
        private Draberix.Controls.DraberixDataGrid dgMain;
        private Draberix.Controls.StatisticsPanel pnlEstatisticas;
        private Draberix.Controls.talsatorCombobox cmbCriterio;
        private System.Windows.Forms.ContextMenuStrip ctxAuxiliar;
        private System.Windows.Forms.ToolStripMenuItem inserirToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem editarToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripMenuItem exportarAWRToolStripMenuItem;
        private System.Windows.Forms.CheckBox chkConcatenar;
        private System.Windows.Forms.CheckBox chkDiferenciar;
        private System.Windows.Forms.CheckBox chkMostrarInativos;
        private System.Windows.Forms.ToolStripMenuItem exportarToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem configurarToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        private System.Windows.Forms.ToolStripMenuItem consultaAuxiliarToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator4;
        private System.Windows.Forms.ToolStripMenuItem adicionarAoFavoritosToolStripMenuItem;
    }
}
