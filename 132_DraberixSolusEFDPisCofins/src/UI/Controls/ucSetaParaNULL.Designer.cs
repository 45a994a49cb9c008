namespace Draberix.Solus.EFD.PisCofins.UI.Controls
{
    partial class ucSetaParaNULL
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
            this.lblTitulo = new System.Windows.Forms.Label();
            this.pnlEtapas = new System.Windows.Forms.Panel();
            this.SuspendLayout();
            // 
            // lblTitulo
            // 
            this.lblTitulo.AutoSize = true;
            this.lblTitulo.Location = new System.Drawing.Point(19, 12);
            this.lblTitulo.Name = "lblTitulo";
            this.lblTitulo.Size = new System.Drawing.Size(178, 13);
            this.lblTitulo.TabIndex = 27;
            this.lblTitulo.Text = "Realizando limpeza das informações";
            // 
            // pnlEtapas
            // 
            this.pnlEtapas.Location = new System.Drawing.Point(13, 28);
            this.pnlEtapas.Name = "pnlEtapas";
            this.pnlEtapas.Size = new System.Drawing.Size(409, 152);
            this.pnlEtapas.TabIndex = 28;
            // 
            // ucValidaInfo
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.pnlEtapas);
            this.Controls.Add(this.lblTitulo);
            this.Name = "ucValidaInfo";
            this.Size = new System.Drawing.Size(451, 288);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label lblTitulo;
        private System.Windows.Forms.Panel pnlEtapas;
    }
}
