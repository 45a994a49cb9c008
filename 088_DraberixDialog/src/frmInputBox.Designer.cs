namespace Draberix.Dialog
{
    partial class frmInputBox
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
            this.lblPropmpt = new System.Windows.Forms.Label();
            this.txtText = new Draberix.Controls.talsatorTextBox(this.components);
            this.SuspendLayout();
            // 
            // btnCancelar
            // 
            this.btnCancelar.Location = new System.Drawing.Point(249, 90);
            this.btnCancelar.TabIndex = 2;
            // 
            // btnConfirmar
            // 
            this.btnConfirmar.Location = new System.Drawing.Point(155, 90);
            this.btnConfirmar.TabIndex = 1;
            // 
            // lblPropmpt
            // 
            this.lblPropmpt.AutoSize = true;
            this.lblPropmpt.Location = new System.Drawing.Point(12, 18);
            this.lblPropmpt.Name = "lblPropmpt";
            this.lblPropmpt.Size = new System.Drawing.Size(36, 13);
            this.lblPropmpt.TabIndex = 3;
            this.lblPropmpt.Text = "Prompt";
            // 
            // txtText
            // 
            this.txtText.AsDateTime = new System.DateTime(2007, 1, 23, 17, 5, 5, 126);
            this.txtText.AsDecimal = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.txtText.AsInt = 0;
            this.txtText.Location = new System.Drawing.Point(15, 48);
            this.txtText.Name = "txtText";
            this.txtText.SelectedColor = System.Drawing.SystemColors.Info;
            this.txtText.Size = new System.Drawing.Size(324, 20);
            this.txtText.TabIndex = 0;
            this.txtText.UnSelectedColor = System.Drawing.SystemColors.Window;
            // 
            // frmInputBox
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.ClientSize = new System.Drawing.Size(344, 119);
            this.Controls.Add(this.lblPropmpt);
            this.Controls.Add(this.txtText);
            this.Name = "frmInputBox";
            this.Text = "InputBox";
            this.Load += new System.EventHandler(frmInputBox_Load);
            this.Controls.SetChildIndex(this.txtText, 0);
            this.Controls.SetChildIndex(this.lblPropmpt, 0);
            this.Controls.SetChildIndex(this.btnCancelar, 0);
            this.Controls.SetChildIndex(this.btnConfirmar, 0);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private Draberix.Controls.talsatorTextBox txtText;
        public System.Windows.Forms.Label lblPropmpt;



    }
}
