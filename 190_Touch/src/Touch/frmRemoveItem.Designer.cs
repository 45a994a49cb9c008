namespace Touch
{
    partial class frmRemoveItem
    {
        /// <summary>
        /// Designer variable used to keep track of non-visual components.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Disposes resources used by the form.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmRemoveItem));
            this.lblNumMesa = new System.Windows.Forms.Label();
            this.button1 = new System.Windows.Forms.Button();
            this.btnCancelarMesa = new System.Windows.Forms.Button();
            this.lblMesa = new System.Windows.Forms.Label();
            this.listItensOrigem = new Draberix.Controls.talsatorListview();
            this.SuspendLayout();
            pnlCentral.Location = new System.Drawing.Point(3, 0);
            pnlCentral.Size = new System.Drawing.Size(518, 417);
            this.lblNumMesa.BackColor = System.Drawing.Color.White;
            this.lblNumMesa.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lblNumMesa.Font = new System.Drawing.Font("Microsoft Sans Serif", 20.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblNumMesa.ForeColor = System.Drawing.Color.Black;
            this.lblNumMesa.Location = new System.Drawing.Point(177, 11);
            this.lblNumMesa.Name = "lblNumMesa";
            this.lblNumMesa.Size = new System.Drawing.Size(335, 30);
            this.lblNumMesa.TabIndex = 11;
            this.lblNumMesa.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.lblNumMesa.Click += new System.EventHandler(this.lblNumMesa_Click);

            this.button1.BackColor = System.Drawing.Color.Transparent;
            this.button1.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("button1.BackgroundImage")));
            this.button1.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.button1.FlatAppearance.BorderSize = 0;
            this.button1.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.button1.Font = new System.Drawing.Font("Verdana", 14.25F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Italic))));
            this.button1.ForeColor = System.Drawing.Color.Black;
            this.button1.Location = new System.Drawing.Point(219, 355);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(143, 51);
            this.button1.TabIndex = 13;
            this.button1.Text = "Confirmar";
            this.button1.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.button1.UseVisualStyleBackColor = false;
            this.button1.MouseUp += new System.Windows.Forms.MouseEventHandler(this.button1_MouseUp);
            this.btnCancelarMesa.BackColor = System.Drawing.Color.Transparent;
            this.btnCancelarMesa.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnCancelarMesa.BackgroundImage")));
            this.btnCancelarMesa.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.btnCancelarMesa.FlatAppearance.BorderSize = 0;
            this.btnCancelarMesa.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnCancelarMesa.Font = new System.Drawing.Font("Verdana", 14.25F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Italic))));
            this.btnCancelarMesa.ForeColor = System.Drawing.Color.Black;
            this.btnCancelarMesa.Location = new System.Drawing.Point(370, 355);
            this.btnCancelarMesa.Name = "btnCancelarMesa";
            this.btnCancelarMesa.Size = new System.Drawing.Size(143, 51);
            this.btnCancelarMesa.TabIndex = 14;
            this.btnCancelarMesa.Text = "Cancelar";
            this.btnCancelarMesa.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btnCancelarMesa.UseVisualStyleBackColor = false;
            this.btnCancelarMesa.MouseUp += new System.Windows.Forms.MouseEventHandler(this.btnCancelarMesa_MouseUp);
            this.lblMesa.AutoSize = true;
            this.lblMesa.BackColor = System.Drawing.Color.Transparent;
            this.lblMesa.Font = new System.Drawing.Font("Verdana", 14.25F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Italic))));
            this.lblMesa.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.lblMesa.Location = new System.Drawing.Point(10, 12);
            this.lblMesa.Name = "lblMesa";
            this.lblMesa.Size = new System.Drawing.Size(170, 23);
            this.lblMesa.TabIndex = 10;
            this.lblMesa.Text = "Mesa número:";
            this.listItensOrigem.Alignment = System.Windows.Forms.ListViewAlignment.SnapToGrid;
            this.listItensOrigem.Font = new System.Drawing.Font("Arial", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.listItensOrigem.FullRowSelect = true;
            this.listItensOrigem.GridLines = true;
            this.listItensOrigem.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
            this.listItensOrigem.HideSelection = false;
            this.listItensOrigem.ItemAlternateBackColor = System.Drawing.Color.Transparent;
            this.listItensOrigem.ItemBackColor = System.Drawing.Color.Transparent;
            this.listItensOrigem.Location = new System.Drawing.Point(13, 44);
            this.listItensOrigem.Name = "listItensOrigem";
            this.listItensOrigem.OwnerDraw = true;
            this.listItensOrigem.Size = new System.Drawing.Size(499, 307);
            this.listItensOrigem.TabIndex = 12;
            this.listItensOrigem.UseCompatibleStateImageBehavior = false;
            this.listItensOrigem.Click += new System.EventHandler(this.listItensOrigem_Click);

            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
            this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.ClientSize = new System.Drawing.Size(522, 416);
            this.Controls.Add(this.lblNumMesa);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.btnCancelarMesa);
            this.Controls.Add(this.lblMesa);
            this.Controls.Add(this.listItensOrigem);
            this.DoubleBuffered = true;
            this.Name = "frmRemoveItem";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "frmRemoveItem";
            this.Load += new System.EventHandler(this.frmRemoveItem_Load);
            this.Shown += new System.EventHandler(this.frmRemoveItem_Shown);
            this.Controls.SetChildIndex(this.pnlCentral, 0);
            this.Controls.SetChildIndex(this.listItensOrigem, 0);
            this.Controls.SetChildIndex(this.lblMesa, 0);
            this.Controls.SetChildIndex(this.btnCancelarMesa, 0);
            this.Controls.SetChildIndex(this.button1, 0);
            this.Controls.SetChildIndex(this.lblNumMesa, 0);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        public System.Windows.Forms.Label lblNumMesa;
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.Button btnCancelarMesa;
        private System.Windows.Forms.Label lblMesa;
        private Draberix.Controls.talsatorListview listItensOrigem;
    }
}
