namespace Draberix.Solus.EnviaProdPDV {
    partial class frmProdutosInvalidos {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            this.btnConfirmar = new System.Windows.Forms.Button();
            this.btnAltLote = new System.Windows.Forms.Button();
            this.lblTitulo = new System.Windows.Forms.Label();
            this.chkList = new System.Windows.Forms.CheckedListBox();
            this.lblCabecalho = new System.Windows.Forms.Label();
            this.btnMarcar = new System.Windows.Forms.Button();
            this.btnDesmarcar = new System.Windows.Forms.Button();
            this.lblAviso = new System.Windows.Forms.Label();
            this.picWait = new System.Windows.Forms.PictureBox();
            ((System.ComponentModel.ISupportInitialize)(this.picWait)).BeginInit();
            this.SuspendLayout();
            // 
            // btnConfirmar
            // 
            this.btnConfirmar.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this.btnConfirmar.Location = new System.Drawing.Point(433, 361);
            this.btnConfirmar.Name = "btnConfirmar";
            this.btnConfirmar.Size = new System.Drawing.Size(75, 23);
            this.btnConfirmar.TabIndex = 2;
            this.btnConfirmar.Text = "Confirmar";
            this.btnConfirmar.UseVisualStyleBackColor = true;
            this.btnConfirmar.Click += new System.EventHandler(this.btnConfirmar_Click);
            // 
            // btnAltLote
            // 
            this.btnAltLote.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this.btnAltLote.Location = new System.Drawing.Point(12, 361);
            this.btnAltLote.Name = "btnAltLote";
            this.btnAltLote.Size = new System.Drawing.Size(110, 23);
            this.btnAltLote.TabIndex = 4;
            this.btnAltLote.Text = "Alteração em Lote";
            this.btnAltLote.UseVisualStyleBackColor = true;
            this.btnAltLote.Click += new System.EventHandler(this.btnAltLote_Click);
            // 
            // lblTitulo
            // 
            this.lblTitulo.AutoSize = true;
            this.lblTitulo.Location = new System.Drawing.Point(12, 9);
            this.lblTitulo.Name = "lblTitulo";
            this.lblTitulo.Size = new System.Drawing.Size(405, 13);
            this.lblTitulo.TabIndex = 4;
            this.lblTitulo.Text = "Existe um pdv que utiliza venda eletrônica e os produtos abaixo não serão vendidos" +
                ":";
            // 
            // chkList
            // 
            this.chkList.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.chkList.CheckOnClick = true;
            this.chkList.FormattingEnabled = true;
            this.chkList.Location = new System.Drawing.Point(12, 51);
            this.chkList.Name = "chkList";
            this.chkList.Size = new System.Drawing.Size(496, 304);
            this.chkList.TabIndex = 1;
            this.chkList.DoubleClick += new System.EventHandler(this.chkList_DoubleClick);
            this.chkList.KeyUp += new System.Windows.Forms.KeyEventHandler(this.chkList_KeyUp);
            // 
            // lblCabecalho
            // 
            this.lblCabecalho.AutoSize = true;
            this.lblCabecalho.Location = new System.Drawing.Point(12, 31);
            this.lblCabecalho.Name = "lblCabecalho";
            this.lblCabecalho.Size = new System.Drawing.Size(165, 13);
            this.lblCabecalho.TabIndex = 5;
            this.lblCabecalho.Text = "Cód | Descrição | Dados inválidos";
            // 
            // btnMarcar
            // 
            this.btnMarcar.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this.btnMarcar.Location = new System.Drawing.Point(312, 26);
            this.btnMarcar.Name = "btnMarcar";
            this.btnMarcar.Size = new System.Drawing.Size(95, 23);
            this.btnMarcar.TabIndex = 6;
            this.btnMarcar.Text = "Marcar todos";
            this.btnMarcar.UseVisualStyleBackColor = true;
            this.btnMarcar.Click += new System.EventHandler(this.btnMarcar_Click);
            // 
            // btnDesmarcar
            // 
            this.btnDesmarcar.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this.btnDesmarcar.Location = new System.Drawing.Point(413, 26);
            this.btnDesmarcar.Name = "btnDesmarcar";
            this.btnDesmarcar.Size = new System.Drawing.Size(95, 23);
            this.btnDesmarcar.TabIndex = 7;
            this.btnDesmarcar.Text = "Desmarcar todos";
            this.btnDesmarcar.UseVisualStyleBackColor = true;
            this.btnDesmarcar.Click += new System.EventHandler(this.btnDesmarcar_Click);
            // 
            // lblAviso
            // 
            this.lblAviso.Location = new System.Drawing.Point(160, 366);
            this.lblAviso.Name = "lblAviso";
            this.lblAviso.Size = new System.Drawing.Size(267, 13);
            this.lblAviso.TabIndex = 8;
            // 
            // picWait
            // 
            this.picWait.Image = global::Draberix.Solus.EnviaProdPDV.Properties.Resources.loading1;
            this.picWait.Location = new System.Drawing.Point(129, 361);
            this.picWait.Name = "picWait";
            this.picWait.Size = new System.Drawing.Size(25, 23);
            this.picWait.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.picWait.TabIndex = 9;
            this.picWait.TabStop = false;
            this.picWait.Visible = false;
            // 
            // frmProdutosInvalidos
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(520, 396);
            this.Controls.Add(this.picWait);
            this.Controls.Add(this.lblAviso);
            this.Controls.Add(this.btnDesmarcar);
            this.Controls.Add(this.btnMarcar);
            this.Controls.Add(this.lblCabecalho);
            this.Controls.Add(this.chkList);
            this.Controls.Add(this.lblTitulo);
            this.Controls.Add(this.btnAltLote);
            this.Controls.Add(this.btnConfirmar);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmProdutosInvalidos";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Produtos Inválidos";
            ((System.ComponentModel.ISupportInitialize)(this.picWait)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Button btnConfirmar;
        private System.Windows.Forms.Button btnAltLote;
        private System.Windows.Forms.Label lblTitulo;
        private System.Windows.Forms.CheckedListBox chkList;
        private System.Windows.Forms.Label lblCabecalho;
        private System.Windows.Forms.Button btnMarcar;
        private System.Windows.Forms.Button btnDesmarcar;
        private System.Windows.Forms.Label lblAviso;
        private System.Windows.Forms.PictureBox picWait;
    }
}
