namespace Draberix.ElsaVo.Visual
{
    partial class ucCargaDeProdutos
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ucCargaDeProdutos));
            this.progressBar1 = new System.Windows.Forms.ProgressBar();
            this.btnReceberProdutos = new System.Windows.Forms.Button();
            this.btnVoltar = new System.Windows.Forms.Button();
            this.txtMsg = new System.Windows.Forms.TextBox();
            this.lblAtualizarProdutos = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // progressBar1
            // 
            resources.ApplyResources(this.progressBar1, "progressBar1");
            this.progressBar1.Name = "progressBar1";
            // 
            // btnReceberProdutos
            // 
            resources.ApplyResources(this.btnReceberProdutos, "btnReceberProdutos");
            this.btnReceberProdutos.Name = "btnReceberProdutos";
            this.btnReceberProdutos.UseVisualStyleBackColor = true;
            this.btnReceberProdutos.Click += new System.EventHandler(this.btnReceberProdutos_Click);
            this.btnReceberProdutos.KeyDown += new System.Windows.Forms.KeyEventHandler(this.btnReceberProdutos_KeyDown);
            // 
            // btnVoltar
            // 
            resources.ApplyResources(this.btnVoltar, "btnVoltar");
            this.btnVoltar.Name = "btnVoltar";
            this.btnVoltar.TabStop = false;
            this.btnVoltar.UseVisualStyleBackColor = true;
            this.btnVoltar.Click += new System.EventHandler(this.btnVoltar_Click);
            // 
            // txtMsg
            // 
            resources.ApplyResources(this.txtMsg, "txtMsg");
            this.txtMsg.Name = "txtMsg";
            this.txtMsg.TabStop = false;
            // 
            // lblAtualizarProdutos
            // 
            resources.ApplyResources(this.lblAtualizarProdutos, "lblAtualizarProdutos");
            this.lblAtualizarProdutos.Name = "lblAtualizarProdutos";
            // 
            // ucCargaDeProdutos
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            resources.ApplyResources(this, "$this");
            this.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.Controls.Add(this.lblAtualizarProdutos);
            this.Controls.Add(this.txtMsg);
            this.Controls.Add(this.btnVoltar);
            this.Controls.Add(this.btnReceberProdutos);
            this.Controls.Add(this.progressBar1);
            this.Name = "ucCargaDeProdutos";
            this.Load += new System.EventHandler(this.ucListaProdutos_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Button btnVoltar;
        private System.Windows.Forms.Button btnReceberProdutos;
        private System.Windows.Forms.ProgressBar progressBar1;
        private System.Windows.Forms.TextBox txtMsg;
        private System.Windows.Forms.Label lblAtualizarProdutos;
    }
}
