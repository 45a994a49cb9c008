namespace Draberix.Solus.Data
{
    partial class mdfPedeVcto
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

        #region Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.label1 = new System.Windows.Forms.Label();
            this.dtVcto = new System.Windows.Forms.DateTimePicker();
            this.tbGeneral.SuspendLayout();
            this.tcEdit.SuspendLayout();
            this.SuspendLayout();
            // 
            // tbGeneral
            // 
            this.tbGeneral.Controls.Add(this.dtVcto);
            this.tbGeneral.Controls.Add(this.label1);
            this.tbGeneral.Size = new System.Drawing.Size(235, 154);
            // 
            // tcEdit
            // 
            this.tcEdit.Size = new System.Drawing.Size(243, 180);
            // 
            // btnCancelar
            // 
            this.btnCancelar.Location = new System.Drawing.Point(162, 194);
            // 
            // btnConfirmar
            // 
            this.btnConfirmar.Location = new System.Drawing.Point(68, 194);
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(6, 27);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(223, 38);
            this.label1.TabIndex = 0;
            this.label1.Text = "Informe o vencimento do título \r\nreferente ao valor restante";
            this.label1.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // dtVcto
            // 
            this.dtVcto.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.dtVcto.Location = new System.Drawing.Point(61, 83);
            this.dtVcto.Name = "dtVcto";
            this.dtVcto.Size = new System.Drawing.Size(112, 20);
            this.dtVcto.TabIndex = 10;
            this.dtVcto.ValueChanged += new System.EventHandler(this.dtVcto_ValueChanged);
            // 
            // mdfPedeVcto
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(257, 223);
            this.Name = "mdfPedeVcto";
            this.Text = "Novo Título - Baixa Parcial";
            this.Load += new System.EventHandler(this.mdfPedeVcto_Load);
            this.tbGeneral.ResumeLayout(false);
            this.tcEdit.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.DateTimePicker dtVcto;
    }
}
