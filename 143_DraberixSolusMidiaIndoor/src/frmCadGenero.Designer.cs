namespace Draberix.Solus.MidiaIndoor
{
    partial class frmCadGenero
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

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmCadGenero));
            this.chkInativo = new System.Windows.Forms.CheckBox();
            this.lblNome = new System.Windows.Forms.Label();
            this.txtNome = new Draberix.Controls.talsatorTextBox(this.components);
            this.lblCodigoGenero = new System.Windows.Forms.Label();
            this.txtCodigoGenero = new Draberix.Controls.talsatorTextBox(this.components);
            this.lblID = new System.Windows.Forms.Label();
            this.txtID = new Draberix.Controls.talsatorTextBox(this.components);
            this.btnAdicionarMidia = new System.Windows.Forms.Button();
            this.ptbImagem = new System.Windows.Forms.PictureBox();
            this.panel1 = new System.Windows.Forms.Panel();
            this.panel3 = new System.Windows.Forms.Panel();
            this.axWindowsMediaPlayer1 = new AxWMPLib.AxWindowsMediaPlayer();
            this.panel4 = new System.Windows.Forms.Panel();
            this.gdvMidias = new System.Windows.Forms.DataGridView();
            this.colBtnRemover = new System.Windows.Forms.DataGridViewButtonColumn();
            this.colcbxTipoPreenchimento = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.colTxtTempoExibicao = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.colTxtCaminhoArquivo = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colBtnParaCima = new System.Windows.Forms.DataGridViewButtonColumn();
            this.colBtnParaBaixo = new System.Windows.Forms.DataGridViewButtonColumn();
            this.tbGeneral.SuspendLayout();
            this.tcEdit.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ptbImagem)).BeginInit();
            this.panel1.SuspendLayout();
            this.panel3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.axWindowsMediaPlayer1)).BeginInit();
            this.panel4.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gdvMidias)).BeginInit();
            this.SuspendLayout();
            // 
            // tbGeneral
            // 
            this.tbGeneral.BackColor = System.Drawing.SystemColors.Window;
            this.tbGeneral.Controls.Add(this.panel1);
            this.tbGeneral.Controls.Add(this.btnAdicionarMidia);
            this.tbGeneral.Controls.Add(this.lblID);
            this.tbGeneral.Controls.Add(this.txtID);
            this.tbGeneral.Controls.Add(this.chkInativo);
            this.tbGeneral.Controls.Add(this.lblNome);
            this.tbGeneral.Controls.Add(this.txtNome);
            this.tbGeneral.Controls.Add(this.lblCodigoGenero);
            this.tbGeneral.Controls.Add(this.txtCodigoGenero);
            this.tbGeneral.Size = new System.Drawing.Size(717, 419);
            this.tbGeneral.UseVisualStyleBackColor = false;
            // 
            // tcEdit
            // 
            this.tcEdit.Size = new System.Drawing.Size(725, 445);
            this.tcEdit.TabIndex = 0;
            // 
            // btnCancelar
            // 
            this.btnCancelar.BackColor = System.Drawing.SystemColors.Control;
            this.btnCancelar.Location = new System.Drawing.Point(648, 458);
            this.btnCancelar.TabIndex = 2;
            this.btnCancelar.UseVisualStyleBackColor = false;
            // 
            // btnConfirmar
            // 
            this.btnConfirmar.BackColor = System.Drawing.SystemColors.Control;
            this.btnConfirmar.Location = new System.Drawing.Point(554, 458);
            this.btnConfirmar.TabIndex = 1;
            this.btnConfirmar.UseVisualStyleBackColor = false;
            // 
            // chkInativo
            // 
            this.chkInativo.AutoSize = true;
            this.chkInativo.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.chkInativo.Location = new System.Drawing.Point(18, 389);
            this.chkInativo.Name = "chkInativo";
            this.chkInativo.Size = new System.Drawing.Size(56, 17);
            this.chkInativo.TabIndex = 7;
            this.chkInativo.Text = "Inativo";
            this.chkInativo.UseVisualStyleBackColor = true;
            // 
            // lblNome
            // 
            this.lblNome.AutoSize = true;
            this.lblNome.Location = new System.Drawing.Point(155, 62);
            this.lblNome.Name = "lblNome";
            this.lblNome.Size = new System.Drawing.Size(58, 13);
            this.lblNome.TabIndex = 4;
            this.lblNome.Text = "Descrição:";
            // 
            // txtNome
            // 
            this.txtNome.AsDateTime = new System.DateTime(2012, 12, 19, 11, 12, 13, 162);
            this.txtNome.AsDecimal = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.txtNome.BackColor = System.Drawing.SystemColors.Window;
            this.txtNome.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtNome.DestacaValorNegativo = false;
            this.txtNome.Location = new System.Drawing.Point(158, 79);
            this.txtNome.MaxLength = 80;
            this.txtNome.Name = "txtNome";
            this.txtNome.SelectedColor = System.Drawing.SystemColors.Info;
            this.txtNome.Size = new System.Drawing.Size(332, 20);
            this.txtNome.TabIndex = 5;
            this.txtNome.UnSelectedColor = System.Drawing.SystemColors.Window;
            // 
            // lblCodigoGenero
            // 
            this.lblCodigoGenero.AutoSize = true;
            this.lblCodigoGenero.Location = new System.Drawing.Point(14, 62);
            this.lblCodigoGenero.Name = "lblCodigoGenero";
            this.lblCodigoGenero.Size = new System.Drawing.Size(70, 13);
            this.lblCodigoGenero.TabIndex = 2;
            this.lblCodigoGenero.Text = "Cód. Gênero:";
            // 
            // txtCodigoGenero
            // 
            this.txtCodigoGenero.AsDateTime = new System.DateTime(2012, 12, 19, 11, 12, 13, 166);
            this.txtCodigoGenero.AsDecimal = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.txtCodigoGenero.AutoTypeValue = Draberix.Controls.enmAutoTypeValue.Inteiro;
            this.txtCodigoGenero.BackColor = System.Drawing.SystemColors.Window;
            this.txtCodigoGenero.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtCodigoGenero.DestacaValorNegativo = false;
            this.txtCodigoGenero.Enabled = false;
            this.txtCodigoGenero.Location = new System.Drawing.Point(17, 79);
            this.txtCodigoGenero.MaxLength = 8;
            this.txtCodigoGenero.Name = "txtCodigoGenero";
            this.txtCodigoGenero.ReadOnly = true;
            this.txtCodigoGenero.SelectedColor = System.Drawing.SystemColors.Info;
            this.txtCodigoGenero.Size = new System.Drawing.Size(124, 20);
            this.txtCodigoGenero.TabIndex = 3;
            this.txtCodigoGenero.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.txtCodigoGenero.UnSelectedColor = System.Drawing.SystemColors.Window;
            // 
            // lblID
            // 
            this.lblID.AutoSize = true;
            this.lblID.Location = new System.Drawing.Point(14, 15);
            this.lblID.Name = "lblID";
            this.lblID.Size = new System.Drawing.Size(21, 13);
            this.lblID.TabIndex = 0;
            this.lblID.Text = "ID:";
            // 
            // txtID
            // 
            this.txtID.AsDateTime = new System.DateTime(2012, 12, 19, 11, 12, 13, 154);
            this.txtID.AsDecimal = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.txtID.AutoTypeValue = Draberix.Controls.enmAutoTypeValue.Inteiro;
            this.txtID.BackColor = System.Drawing.SystemColors.Window;
            this.txtID.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtID.DestacaValorNegativo = false;
            this.txtID.Enabled = false;
            this.txtID.Location = new System.Drawing.Point(17, 32);
            this.txtID.Name = "txtID";
            this.txtID.ReadOnly = true;
            this.txtID.SelectedColor = System.Drawing.SystemColors.Info;
            this.txtID.Size = new System.Drawing.Size(124, 20);
            this.txtID.TabIndex = 1;
            this.txtID.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.txtID.UnSelectedColor = System.Drawing.SystemColors.Window;
            // 
            // btnAdicionarMidia
            // 
            this.btnAdicionarMidia.BackColor = System.Drawing.SystemColors.Control;
            this.btnAdicionarMidia.Location = new System.Drawing.Point(476, 157);
            this.btnAdicionarMidia.Name = "btnAdicionarMidia";
            this.btnAdicionarMidia.Size = new System.Drawing.Size(96, 23);
            this.btnAdicionarMidia.TabIndex = 6;
            this.btnAdicionarMidia.Text = "Adicionar Mídia";
            this.btnAdicionarMidia.UseVisualStyleBackColor = false;
            this.btnAdicionarMidia.Click += new System.EventHandler(this.btnEscolherImagem_Click);
            // 
            // ptbImagem
            // 
            this.ptbImagem.BackColor = System.Drawing.SystemColors.ControlDark;
            this.ptbImagem.Dock = System.Windows.Forms.DockStyle.Top;
            this.ptbImagem.Location = new System.Drawing.Point(0, 0);
            this.ptbImagem.Name = "ptbImagem";
            this.ptbImagem.Size = new System.Drawing.Size(238, 1);
            this.ptbImagem.TabIndex = 13;
            this.ptbImagem.TabStop = false;
            this.ptbImagem.Visible = false;
            // 
            // panel1
            // 
            this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel1.Controls.Add(this.panel3);
            this.panel1.Controls.Add(this.panel4);
            this.panel1.Location = new System.Drawing.Point(17, 183);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(555, 200);
            this.panel1.TabIndex = 14;
            // 
            // panel3
            // 
            this.panel3.BackColor = System.Drawing.SystemColors.AppWorkspace;
            this.panel3.Controls.Add(this.axWindowsMediaPlayer1);
            this.panel3.Controls.Add(this.ptbImagem);
            this.panel3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel3.Location = new System.Drawing.Point(315, 0);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(238, 198);
            this.panel3.TabIndex = 15;
            // 
            // axWindowsMediaPlayer1
            // 
            this.axWindowsMediaPlayer1.Dock = System.Windows.Forms.DockStyle.Top;
            this.axWindowsMediaPlayer1.Enabled = true;
            this.axWindowsMediaPlayer1.Location = new System.Drawing.Point(0, 1);
            this.axWindowsMediaPlayer1.Name = "axWindowsMediaPlayer1";
            this.axWindowsMediaPlayer1.OcxState = ((System.Windows.Forms.AxHost.State)(resources.GetObject("axWindowsMediaPlayer1.OcxState")));
            this.axWindowsMediaPlayer1.Size = new System.Drawing.Size(238, 200);
            this.axWindowsMediaPlayer1.TabIndex = 0;
            this.axWindowsMediaPlayer1.Visible = false;
            // 
            // panel4
            // 
            this.panel4.Controls.Add(this.gdvMidias);
            this.panel4.Dock = System.Windows.Forms.DockStyle.Left;
            this.panel4.Location = new System.Drawing.Point(0, 0);
            this.panel4.Name = "panel4";
            this.panel4.Size = new System.Drawing.Size(315, 198);
            this.panel4.TabIndex = 0;
            // 
            // gdvMidias
            // 
            this.gdvMidias.AllowUserToAddRows = false;
            this.gdvMidias.AllowUserToResizeColumns = false;
            this.gdvMidias.AllowUserToResizeRows = false;
            this.gdvMidias.ColumnHeadersHeight = 35;
            this.gdvMidias.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.colBtnRemover,
            this.colcbxTipoPreenchimento,
            this.colTxtTempoExibicao,
            this.colTxtCaminhoArquivo,
            this.colBtnParaCima,
            this.colBtnParaBaixo});
            this.gdvMidias.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gdvMidias.Location = new System.Drawing.Point(0, 0);
            this.gdvMidias.MultiSelect = false;
            this.gdvMidias.Name = "gdvMidias";
            this.gdvMidias.RowHeadersVisible = false;
            this.gdvMidias.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.gdvMidias.ShowCellErrors = false;
            this.gdvMidias.ShowEditingIcon = false;
            this.gdvMidias.ShowRowErrors = false;
            this.gdvMidias.Size = new System.Drawing.Size(315, 198);
            this.gdvMidias.TabIndex = 0;
            this.gdvMidias.TabStop = false;
            this.gdvMidias.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.gdvMidias_CellClick);
            this.gdvMidias.CellValueChanged += new System.Windows.Forms.DataGridViewCellEventHandler(this.gdvMidias_CellValueChanged);
            this.gdvMidias.SelectionChanged += new System.EventHandler(this.gdvMidias_SelectionChanged);
            // 
            // colBtnRemover
            // 
            this.colBtnRemover.HeaderText = "";
            this.colBtnRemover.Name = "colBtnRemover";
            this.colBtnRemover.Text = "Remover";
            this.colBtnRemover.Width = 60;
            // 
            // colcbxTipoPreenchimento
            // 
            this.colcbxTipoPreenchimento.HeaderText = "Modo de Preenchimento";
            this.colcbxTipoPreenchimento.Items.AddRange(new object[] {
            "None",
            "Fill",
            "Uniform",
            "UniformToFill"});
            this.colcbxTipoPreenchimento.Name = "colcbxTipoPreenchimento";
            this.colcbxTipoPreenchimento.Width = 90;
            // 
            // colTxtTempoExibicao
            // 
            this.colTxtTempoExibicao.HeaderText = "Tempo de Exibição";
            this.colTxtTempoExibicao.Name = "colTxtTempoExibicao";
            this.colTxtTempoExibicao.Width = 90;
            // 
            // colTxtCaminhoArquivo
            // 
            this.colTxtCaminhoArquivo.HeaderText = "Caminho do Arquivo";
            this.colTxtCaminhoArquivo.Name = "colTxtCaminhoArquivo";
            this.colTxtCaminhoArquivo.ReadOnly = true;
            this.colTxtCaminhoArquivo.Visible = false;
            this.colTxtCaminhoArquivo.Width = 300;
            // 
            // colBtnParaCima
            // 
            this.colBtnParaCima.HeaderText = "";
            this.colBtnParaCima.Name = "colBtnParaCima";
            this.colBtnParaCima.Text = "";
            this.colBtnParaCima.ToolTipText = "Altera a posição do item para cima";
            this.colBtnParaCima.Width = 25;
            // 
            // colBtnParaBaixo
            // 
            this.colBtnParaBaixo.HeaderText = "";
            this.colBtnParaBaixo.Name = "colBtnParaBaixo";
            this.colBtnParaBaixo.Text = "";
            this.colBtnParaBaixo.ToolTipText = "Altera a posição do item para baixo ";
            this.colBtnParaBaixo.Width = 25;
            // 
            // frmCadGenero
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.WhiteSmoke;
            this.ClientSize = new System.Drawing.Size(743, 487);
            this.Name = "frmCadGenero";
            this.Text = "frmCadGenero";
            this.tbGeneral.ResumeLayout(false);
            this.tbGeneral.PerformLayout();
            this.tcEdit.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.ptbImagem)).EndInit();
            this.panel1.ResumeLayout(false);
            this.panel3.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.axWindowsMediaPlayer1)).EndInit();
            this.panel4.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gdvMidias)).EndInit();
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.CheckBox chkInativo;
        private System.Windows.Forms.Label lblNome;
        private Draberix.Controls.talsatorTextBox txtNome;
        private System.Windows.Forms.Label lblCodigoGenero;
        private Draberix.Controls.talsatorTextBox txtCodigoGenero;
        private System.Windows.Forms.Label lblID;
        private Draberix.Controls.talsatorTextBox txtID;
        private System.Windows.Forms.Button btnAdicionarMidia;
        private System.Windows.Forms.PictureBox ptbImagem;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Panel panel3;
        private AxWMPLib.AxWindowsMediaPlayer axWindowsMediaPlayer1;
        private System.Windows.Forms.Panel panel4;
        private System.Windows.Forms.DataGridView gdvMidias;
        private System.Windows.Forms.DataGridViewButtonColumn colBtnRemover;
        private System.Windows.Forms.DataGridViewComboBoxColumn colcbxTipoPreenchimento;
        private System.Windows.Forms.DataGridViewComboBoxColumn colTxtTempoExibicao;
        private System.Windows.Forms.DataGridViewTextBoxColumn colTxtCaminhoArquivo;
        private System.Windows.Forms.DataGridViewButtonColumn colBtnParaCima;
        private System.Windows.Forms.DataGridViewButtonColumn colBtnParaBaixo;
    }
}
