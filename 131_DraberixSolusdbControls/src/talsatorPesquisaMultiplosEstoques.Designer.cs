namespace Draberix.Solus.dbControls
{
    partial class talsatorPesquisaMultiplosEstoques
    {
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
            this.gbEstoqueAtual = new System.Windows.Forms.GroupBox();
            this.pnClienteEstoque = new System.Windows.Forms.Panel();
            this.lstEstoquesAtuais = new Draberix.Controls.talsatorListview();
            this.gbEstoqueAtual.SuspendLayout();
            this.pnClienteEstoque.SuspendLayout();
            this.SuspendLayout();
            // 
            // gbEstoqueAtual
            // 
            this.gbEstoqueAtual.Controls.Add(this.pnClienteEstoque);
            this.gbEstoqueAtual.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gbEstoqueAtual.Location = new System.Drawing.Point(0, 0);
            this.gbEstoqueAtual.Name = "gbEstoqueAtual";
            this.gbEstoqueAtual.Size = new System.Drawing.Size(438, 269);
            this.gbEstoqueAtual.TabIndex = 9;
            this.gbEstoqueAtual.TabStop = false;
            this.gbEstoqueAtual.Text = "Estoques atuais";
            // 
            // pnClienteEstoque
            // 
            this.pnClienteEstoque.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.pnClienteEstoque.Controls.Add(this.lstEstoquesAtuais);
            this.pnClienteEstoque.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnClienteEstoque.Location = new System.Drawing.Point(3, 16);
            this.pnClienteEstoque.Name = "pnClienteEstoque";
            this.pnClienteEstoque.Size = new System.Drawing.Size(432, 250);
            this.pnClienteEstoque.TabIndex = 1;
            // 
            // lstEstoquesAtuais
            // 
            this.lstEstoquesAtuais.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lstEstoquesAtuais.FullRowSelect = true;
            this.lstEstoquesAtuais.ItemAlternateBackColor = System.Drawing.Color.FromArgb(232, 232, 232);
            this.lstEstoquesAtuais.ItemBackColor = System.Drawing.Color.FromArgb(190, 205, 213);
            this.lstEstoquesAtuais.Location = new System.Drawing.Point(0, 0);
            this.lstEstoquesAtuais.Name = "lstEstoquesAtuais";
            this.lstEstoquesAtuais.OwnerDraw = true;
            this.lstEstoquesAtuais.Size = new System.Drawing.Size(428, 246);
            this.lstEstoquesAtuais.TabIndex = 1;
            this.lstEstoquesAtuais.UseCompatibleStateImageBehavior = false;
            // 
            // talsatorPesquisaMultiplosEstoques
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.gbEstoqueAtual);
            this.Name = "talsatorPesquisaMultiplosEstoques";
            this.Size = new System.Drawing.Size(438, 269);
            this.gbEstoqueAtual.ResumeLayout(false);
            this.pnClienteEstoque.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.GroupBox gbEstoqueAtual;
        private System.Windows.Forms.Panel pnClienteEstoque;
        private Draberix.Controls.talsatorListview lstEstoquesAtuais;
    }
}
