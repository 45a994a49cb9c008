namespace Draberix.ElsaVo.Visual
{
    partial class frmMenu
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmMenu));
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.btnListarProdutos = new System.Windows.Forms.Button();
            this.lblMenu = new System.Windows.Forms.Label();
            this.btnSair = new System.Windows.Forms.Button();
            this.btnRecargaOnline = new System.Windows.Forms.Button();
            this.btnRecargaPIN = new System.Windows.Forms.Button();
            this.btnListaPendencias = new System.Windows.Forms.Button();
            this.btnCargaTabelas = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.SuspendLayout();
            // 
            // pictureBox1
            // 
            this.pictureBox1.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox1.Image")));
            this.pictureBox1.Location = new System.Drawing.Point(10, 10);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(100, 44);
            this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.pictureBox1.TabIndex = 0;
            this.pictureBox1.TabStop = false;
            // 
            // splitContainer1
            // 
            this.splitContainer1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.splitContainer1.IsSplitterFixed = true;
            this.splitContainer1.Location = new System.Drawing.Point(0, 0);
            this.splitContainer1.Name = "splitContainer1";
            this.splitContainer1.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.BackColor = System.Drawing.SystemColors.Control;
            this.splitContainer1.Panel1.Controls.Add(this.btnListarProdutos);
            this.splitContainer1.Panel1.Controls.Add(this.lblMenu);
            this.splitContainer1.Panel1.Controls.Add(this.btnSair);
            this.splitContainer1.Panel1.Controls.Add(this.btnRecargaOnline);
            this.splitContainer1.Panel1.Controls.Add(this.btnRecargaPIN);
            this.splitContainer1.Panel1.Controls.Add(this.btnListaPendencias);
            this.splitContainer1.Panel1.Controls.Add(this.btnCargaTabelas);
            this.splitContainer1.Panel1.Controls.Add(this.pictureBox1);
            this.splitContainer1.Panel1.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.splitContainer1.Size = new System.Drawing.Size(782, 560);
            this.splitContainer1.SplitterDistance = 110;
            this.splitContainer1.TabIndex = 8;
            this.splitContainer1.TabStop = false;
            // 
            // btnListarProdutos
            // 
            this.btnListarProdutos.Location = new System.Drawing.Point(135, 66);
            this.btnListarProdutos.Name = "btnListarProdutos";
            this.btnListarProdutos.Size = new System.Drawing.Size(116, 28);
            this.btnListarProdutos.TabIndex = 14;
            this.btnListarProdutos.TabStop = false;
            this.btnListarProdutos.Text = "2 - Listar Produtos";
            this.btnListarProdutos.UseVisualStyleBackColor = true;
            this.btnListarProdutos.Click += new System.EventHandler(this.btnListarProdutos_Click);
            this.btnListarProdutos.Enter += new System.EventHandler(this.btnListarProdutos_Enter);
            // 
            // lblMenu
            // 
            this.lblMenu.AutoSize = true;
            this.lblMenu.Font = new System.Drawing.Font("Verdana", 15.75F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Italic))), System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblMenu.Location = new System.Drawing.Point(263, 17);
            this.lblMenu.Name = "lblMenu";
            this.lblMenu.Size = new System.Drawing.Size(258, 25);
            this.lblMenu.TabIndex = 13;
            this.lblMenu.Text = "Recarga de Celulares";
            // 
            // btnSair
            // 
            this.btnSair.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.btnSair.ForeColor = System.Drawing.Color.Black;
            this.btnSair.Location = new System.Drawing.Point(623, 66);
            this.btnSair.Name = "btnSair";
            this.btnSair.Size = new System.Drawing.Size(149, 28);
            this.btnSair.TabIndex = 12;
            this.btnSair.TabStop = false;
            this.btnSair.Text = "Presssione <ESC> para sair";
            this.btnSair.UseVisualStyleBackColor = true;
            this.btnSair.Click += new System.EventHandler(this.btnSair_Click);
            // 
            // btnRecargaOnline
            // 
            this.btnRecargaOnline.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.btnRecargaOnline.ForeColor = System.Drawing.Color.Black;
            this.btnRecargaOnline.Location = new System.Drawing.Point(379, 66);
            this.btnRecargaOnline.Name = "btnRecargaOnline";
            this.btnRecargaOnline.Size = new System.Drawing.Size(116, 28);
            this.btnRecargaOnline.TabIndex = 11;
            this.btnRecargaOnline.TabStop = false;
            this.btnRecargaOnline.Text = "4 - Recarga Online";
            this.btnRecargaOnline.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnRecargaOnline.UseVisualStyleBackColor = true;
            this.btnRecargaOnline.Click += new System.EventHandler(this.btnRecargaOnline_Click);
            this.btnRecargaOnline.Enter += new System.EventHandler(this.btnRecargaOnline_Enter);
            // 
            // btnRecargaPIN
            // 
            this.btnRecargaPIN.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.btnRecargaPIN.ForeColor = System.Drawing.Color.Black;
            this.btnRecargaPIN.Location = new System.Drawing.Point(257, 66);
            this.btnRecargaPIN.Name = "btnRecargaPIN";
            this.btnRecargaPIN.Size = new System.Drawing.Size(116, 28);
            this.btnRecargaPIN.TabIndex = 10;
            this.btnRecargaPIN.TabStop = false;
            this.btnRecargaPIN.Text = "3 - Recarga Pin";
            this.btnRecargaPIN.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnRecargaPIN.UseVisualStyleBackColor = true;
            this.btnRecargaPIN.Click += new System.EventHandler(this.btnRecargaPIN_Click);
            this.btnRecargaPIN.Enter += new System.EventHandler(this.btnRecargaPIN_Enter);
            // 
            // btnListaPendencias
            // 
            this.btnListaPendencias.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.btnListaPendencias.ForeColor = System.Drawing.Color.Black;
            this.btnListaPendencias.Location = new System.Drawing.Point(501, 66);
            this.btnListaPendencias.Name = "btnListaPendencias";
            this.btnListaPendencias.Size = new System.Drawing.Size(116, 28);
            this.btnListaPendencias.TabIndex = 9;
            this.btnListaPendencias.TabStop = false;
            this.btnListaPendencias.Text = "5 - Listar Pendências";
            this.btnListaPendencias.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnListaPendencias.UseVisualStyleBackColor = true;
            this.btnListaPendencias.Click += new System.EventHandler(this.btnListaPendencias_Click);
            this.btnListaPendencias.Enter += new System.EventHandler(this.btnListaPendencias_Enter);
            // 
            // btnCargaTabelas
            // 
            this.btnCargaTabelas.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.btnCargaTabelas.ForeColor = System.Drawing.Color.Black;
            this.btnCargaTabelas.Location = new System.Drawing.Point(13, 66);
            this.btnCargaTabelas.Name = "btnCargaTabelas";
            this.btnCargaTabelas.Size = new System.Drawing.Size(116, 28);
            this.btnCargaTabelas.TabIndex = 8;
            this.btnCargaTabelas.Text = "1 - Atualizar Produtos";
            this.btnCargaTabelas.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnCargaTabelas.UseVisualStyleBackColor = true;
            this.btnCargaTabelas.Click += new System.EventHandler(this.btnCargaTabelas_Click);
            this.btnCargaTabelas.KeyDown += new System.Windows.Forms.KeyEventHandler(this.btnCargaTabelas_KeyDown);
            // 
            // frmMenu
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(784, 562);
            this.Controls.Add(this.splitContainer1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Name = "frmMenu";
            this.Text = "Recarga de Celulares";
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
            this.splitContainer1.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.SplitContainer splitContainer1;
        private System.Windows.Forms.Button btnCargaTabelas;
        private System.Windows.Forms.Button btnRecargaOnline;
        private System.Windows.Forms.Button btnRecargaPIN;
        private System.Windows.Forms.Button btnListaPendencias;
        private System.Windows.Forms.Button btnSair;
        private System.Windows.Forms.Label lblMenu;
        private System.Windows.Forms.Button btnListarProdutos;
    }
}
