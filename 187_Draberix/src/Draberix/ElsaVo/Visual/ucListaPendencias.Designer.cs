namespace Draberix.ElsaVo.Visual
{
    partial class ucListaPendencias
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

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.txtMsgPendencias = new System.Windows.Forms.TextBox();
            this.btnConsultaPendencia = new System.Windows.Forms.Button();
            this.btnEnviarOpcaoPendencia = new System.Windows.Forms.Button();
            this.gridPendencias = new System.Windows.Forms.DataGridView();
            this.txtDataConsulta = new System.Windows.Forms.MaskedTextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.lbxOpcoesPendencias = new System.Windows.Forms.ListBox();
            this.btnVoltar = new System.Windows.Forms.Button();
            this.lblAtualizarProdutos = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.gridPendencias)).BeginInit();
            this.SuspendLayout();
            // 
            // txtMsgPendencias
            // 
            this.txtMsgPendencias.Enabled = false;
            this.txtMsgPendencias.Location = new System.Drawing.Point(3, 150);
            this.txtMsgPendencias.Multiline = true;
            this.txtMsgPendencias.Name = "txtMsgPendencias";
            this.txtMsgPendencias.Size = new System.Drawing.Size(425, 32);
            this.txtMsgPendencias.TabIndex = 20;
            this.txtMsgPendencias.TabStop = false;
            this.txtMsgPendencias.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // btnConsultaPendencia
            // 
            this.btnConsultaPendencia.Location = new System.Drawing.Point(321, 100);
            this.btnConsultaPendencia.Name = "btnConsultaPendencia";
            this.btnConsultaPendencia.Size = new System.Drawing.Size(104, 23);
            this.btnConsultaPendencia.TabIndex = 19;
            this.btnConsultaPendencia.TabStop = false;
            this.btnConsultaPendencia.Text = "Realizar consulta";
            this.btnConsultaPendencia.UseVisualStyleBackColor = true;
            this.btnConsultaPendencia.Click += new System.EventHandler(this.btnConsultaPendencia_Click);
            this.btnConsultaPendencia.KeyUp += new System.Windows.Forms.KeyEventHandler(this.btnConsultaPendencia_KeyUp);
            // 
            // btnEnviarOpcaoPendencia
            // 
            this.btnEnviarOpcaoPendencia.Location = new System.Drawing.Point(159, 389);
            this.btnEnviarOpcaoPendencia.Name = "btnEnviarOpcaoPendencia";
            this.btnEnviarOpcaoPendencia.Size = new System.Drawing.Size(176, 23);
            this.btnEnviarOpcaoPendencia.TabIndex = 18;
            this.btnEnviarOpcaoPendencia.TabStop = false;
            this.btnEnviarOpcaoPendencia.Text = "Enviar Confirmação [ ENTER ]";
            this.btnEnviarOpcaoPendencia.UseVisualStyleBackColor = true;
            this.btnEnviarOpcaoPendencia.Click += new System.EventHandler(this.btnEnviarOpcaoPendencia_Click);
            this.btnEnviarOpcaoPendencia.KeyUp += new System.Windows.Forms.KeyEventHandler(this.btnEnviarOpcaoPendencia_KeyUp);
            // 
            // gridPendencias
            // 
            this.gridPendencias.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.AllCells;
            this.gridPendencias.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.gridPendencias.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.gridPendencias.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.gridPendencias.Location = new System.Drawing.Point(-16, 188);
            this.gridPendencias.MultiSelect = false;
            this.gridPendencias.Name = "gridPendencias";
            this.gridPendencias.ReadOnly = true;
            this.gridPendencias.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.gridPendencias.Size = new System.Drawing.Size(441, 178);
            this.gridPendencias.TabIndex = 16;
            this.gridPendencias.TabStop = false;
            this.gridPendencias.CellMouseClick += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.gridPendencias_CellMouseClick);
            this.gridPendencias.Enter += new System.EventHandler(this.gridPendencias_Enter);
            this.gridPendencias.KeyDown += new System.Windows.Forms.KeyEventHandler(this.gridPendencias_KeyDown);
            this.gridPendencias.KeyUp += new System.Windows.Forms.KeyEventHandler(this.gridPendencias_KeyUp);
            this.gridPendencias.Leave += new System.EventHandler(this.gridPendencias_Leave);
            // 
            // txtDataConsulta
            // 
            this.txtDataConsulta.Location = new System.Drawing.Point(193, 103);
            this.txtDataConsulta.Mask = "00/00/0000";
            this.txtDataConsulta.Name = "txtDataConsulta";
            this.txtDataConsulta.Size = new System.Drawing.Size(100, 20);
            this.txtDataConsulta.TabIndex = 15;
            this.txtDataConsulta.TextMaskFormat = System.Windows.Forms.MaskFormat.IncludePromptAndLiterals;
            this.txtDataConsulta.ValidatingType = typeof(System.DateTime);
            this.txtDataConsulta.Enter += new System.EventHandler(this.txtDataConsulta_Enter);
            this.txtDataConsulta.KeyUp += new System.Windows.Forms.KeyEventHandler(this.txtDataConsulta_KeyUp);
            this.txtDataConsulta.Leave += new System.EventHandler(this.txtDataConsulta_Leave);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(90, 110);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(85, 13);
            this.label1.TabIndex = 14;
            this.label1.Text = "Data a consultar";
            // 
            // lbxOpcoesPendencias
            // 
            this.lbxOpcoesPendencias.Font = new System.Drawing.Font("Microsoft Sans Serif", 10.25F);
            this.lbxOpcoesPendencias.FormattingEnabled = true;
            this.lbxOpcoesPendencias.ItemHeight = 17;
            this.lbxOpcoesPendencias.Items.AddRange(new object[] {
            "SELECIONE OPÇÃO",
            "",
            "CONFIRMAR PENDÊNCIA",
            "CANCELAR PENDÊNCIA"});
            this.lbxOpcoesPendencias.Location = new System.Drawing.Point(473, 188);
            this.lbxOpcoesPendencias.Name = "lbxOpcoesPendencias";
            this.lbxOpcoesPendencias.Size = new System.Drawing.Size(176, 89);
            this.lbxOpcoesPendencias.TabIndex = 2;
            this.lbxOpcoesPendencias.TabStop = false;
            this.lbxOpcoesPendencias.Enter += new System.EventHandler(this.lbxOpcoesPendencias_Enter);
            this.lbxOpcoesPendencias.KeyUp += new System.Windows.Forms.KeyEventHandler(this.lbxOpcoesPendencias_KeyUp);
            this.lbxOpcoesPendencias.Leave += new System.EventHandler(this.lbxOpcoesPendencias_Leave);
            // 
            // btnVoltar
            // 
            this.btnVoltar.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.btnVoltar.Location = new System.Drawing.Point(408, 389);
            this.btnVoltar.Name = "btnVoltar";
            this.btnVoltar.Size = new System.Drawing.Size(163, 23);
            this.btnVoltar.TabIndex = 21;
            this.btnVoltar.TabStop = false;
            this.btnVoltar.Text = "Voltar [ ESC ]";
            this.btnVoltar.UseVisualStyleBackColor = true;
            this.btnVoltar.Click += new System.EventHandler(this.btnVoltar_Click);
            this.btnVoltar.KeyUp += new System.Windows.Forms.KeyEventHandler(this.btnVoltar_KeyUp);
            // 
            // lblAtualizarProdutos
            // 
            this.lblAtualizarProdutos.AutoSize = true;
            this.lblAtualizarProdutos.Font = new System.Drawing.Font("Verdana", 15.75F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Italic))), System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblAtualizarProdutos.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblAtualizarProdutos.Location = new System.Drawing.Point(186, 26);
            this.lblAtualizarProdutos.Name = "lblAtualizarProdutos";
            this.lblAtualizarProdutos.Size = new System.Drawing.Size(346, 25);
            this.lblAtualizarProdutos.TabIndex = 22;
            this.lblAtualizarProdutos.Text = "Receber Lista de Pendências";
            // 
            // ucListaPendencias
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.lblAtualizarProdutos);
            this.Controls.Add(this.btnVoltar);
            this.Controls.Add(this.lbxOpcoesPendencias);
            this.Controls.Add(this.txtMsgPendencias);
            this.Controls.Add(this.btnConsultaPendencia);
            this.Controls.Add(this.btnEnviarOpcaoPendencia);
            this.Controls.Add(this.gridPendencias);
            this.Controls.Add(this.txtDataConsulta);
            this.Controls.Add(this.label1);
            this.Name = "ucListaPendencias";
            this.Size = new System.Drawing.Size(742, 458);
            this.Load += new System.EventHandler(this.ucListaPendencias_Load);
            ((System.ComponentModel.ISupportInitialize)(this.gridPendencias)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.TextBox txtMsgPendencias;
        private System.Windows.Forms.Button btnConsultaPendencia;
        private System.Windows.Forms.Button btnEnviarOpcaoPendencia;
        private System.Windows.Forms.DataGridView gridPendencias;
        private System.Windows.Forms.MaskedTextBox txtDataConsulta;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ListBox lbxOpcoesPendencias;
        private System.Windows.Forms.Button btnVoltar;
        private System.Windows.Forms.Label lblAtualizarProdutos;
    }
}
