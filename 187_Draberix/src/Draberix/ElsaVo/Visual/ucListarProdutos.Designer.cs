namespace Draberix.ElsaVo.Visual
{
    partial class ucListarProdutos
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
            this.lblReceberProdutos = new System.Windows.Forms.Label();
            this.gridProdutos = new System.Windows.Forms.DataGridView();
            this.btnSair = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.gridProdutos)).BeginInit();
            this.SuspendLayout();
            // 
            // lblReceberProdutos
            // 
            this.lblReceberProdutos.AutoSize = true;
            this.lblReceberProdutos.Font = new System.Drawing.Font("Verdana", 15.75F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Italic))), System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblReceberProdutos.Location = new System.Drawing.Point(95, 14);
            this.lblReceberProdutos.Name = "lblReceberProdutos";
            this.lblReceberProdutos.Size = new System.Drawing.Size(357, 25);
            this.lblReceberProdutos.TabIndex = 14;
            this.lblReceberProdutos.Text = "Lista de Produtos Disponíveis";
            // 
            // gridProdutos
            // 
            this.gridProdutos.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.gridProdutos.Location = new System.Drawing.Point(100, 70);
            this.gridProdutos.MultiSelect = false;
            this.gridProdutos.Name = "gridProdutos";
            this.gridProdutos.ReadOnly = true;
            this.gridProdutos.Size = new System.Drawing.Size(260, 304);
            this.gridProdutos.TabIndex = 15;
            this.gridProdutos.KeyDown += new System.Windows.Forms.KeyEventHandler(this.gridProdutos_KeyDown);
            this.gridProdutos.KeyUp += new System.Windows.Forms.KeyEventHandler(this.gridProdutos_KeyUp);
            // 
            // btnSair
            // 
            this.btnSair.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.btnSair.ForeColor = System.Drawing.Color.Black;
            this.btnSair.Location = new System.Drawing.Point(385, 246);
            this.btnSair.Name = "btnSair";
            this.btnSair.Size = new System.Drawing.Size(141, 28);
            this.btnSair.TabIndex = 16;
            this.btnSair.TabStop = false;
            this.btnSair.Text = "VOLTAR [ ESC ]";
            this.btnSair.UseVisualStyleBackColor = true;
            this.btnSair.Click += new System.EventHandler(this.btnSair_Click);
            // 
            // ucListarProdutos
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.btnSair);
            this.Controls.Add(this.gridProdutos);
            this.Controls.Add(this.lblReceberProdutos);
            this.Name = "ucListarProdutos";
            this.Size = new System.Drawing.Size(562, 377);
            this.Load += new System.EventHandler(this.ucListarProdutos_Load);
            ((System.ComponentModel.ISupportInitialize)(this.gridProdutos)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label lblReceberProdutos;
        private System.Windows.Forms.DataGridView gridProdutos;
        private System.Windows.Forms.Button btnSair;
    }
}
