namespace Draberix.Forms
{
    partial class ucItemList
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
            this.pnlItemDescription = new System.Windows.Forms.Panel();
            this.lblItemDescription = new System.Windows.Forms.Label();
            this.panel2 = new System.Windows.Forms.Panel();
            this.btnExecutar = new System.Windows.Forms.Button();
            this.panel3 = new System.Windows.Forms.Panel();
            this.panel4 = new System.Windows.Forms.Panel();
            this.pnlItemStatus = new System.Windows.Forms.Panel();
            this.panel1 = new System.Windows.Forms.Panel();
            this.pnlSubItemDescription = new System.Windows.Forms.Panel();
            this.lblSubItemDescription = new System.Windows.Forms.Label();
            this.panel8 = new System.Windows.Forms.Panel();
            this.panel7 = new System.Windows.Forms.Panel();
            this.panel6 = new System.Windows.Forms.Panel();
            this.lblTimeOfWork = new System.Windows.Forms.Label();
            this.panel5 = new System.Windows.Forms.Panel();
            this.pnlItemDescription.SuspendLayout();
            this.pnlSubItemDescription.SuspendLayout();
            this.panel6.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnlItemDescription
            // 
            this.pnlItemDescription.BackColor = System.Drawing.SystemColors.Window;
            this.pnlItemDescription.Controls.Add(this.lblItemDescription);
            this.pnlItemDescription.Controls.Add(this.panel2);
            this.pnlItemDescription.Controls.Add(this.btnExecutar);
            this.pnlItemDescription.Controls.Add(this.panel3);
            this.pnlItemDescription.Controls.Add(this.panel4);
            this.pnlItemDescription.Controls.Add(this.pnlItemStatus);
            this.pnlItemDescription.Controls.Add(this.panel1);
            this.pnlItemDescription.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlItemDescription.Location = new System.Drawing.Point(0, 0);
            this.pnlItemDescription.Name = "pnlItemDescription";
            this.pnlItemDescription.Size = new System.Drawing.Size(442, 30);
            this.pnlItemDescription.TabIndex = 1;
            // 
            // lblItemDescription
            // 
            this.lblItemDescription.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblItemDescription.Location = new System.Drawing.Point(37, 0);
            this.lblItemDescription.Name = "lblItemDescription";
            this.lblItemDescription.Size = new System.Drawing.Size(337, 30);
            this.lblItemDescription.TabIndex = 17;
            this.lblItemDescription.Text = "item description";
            this.lblItemDescription.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblItemDescription.UseCompatibleTextRendering = true;
            // 
            // panel2
            // 
            this.panel2.BackColor = System.Drawing.Color.Transparent;
            this.panel2.Dock = System.Windows.Forms.DockStyle.Right;
            this.panel2.Location = new System.Drawing.Point(374, 0);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(5, 30);
            this.panel2.TabIndex = 16;
            // 
            // btnExecutar
            // 
            this.btnExecutar.Dock = System.Windows.Forms.DockStyle.Right;
            this.btnExecutar.Location = new System.Drawing.Point(379, 0);
            this.btnExecutar.Name = "btnExecutar";
            this.btnExecutar.Size = new System.Drawing.Size(58, 30);
            this.btnExecutar.TabIndex = 15;
            this.btnExecutar.Text = "Executar";
            this.btnExecutar.UseVisualStyleBackColor = true;
            this.btnExecutar.Visible = false;
            this.btnExecutar.Click += new System.EventHandler(this.btnExecutar_Click);
            // 
            // panel3
            // 
            this.panel3.BackColor = System.Drawing.Color.Transparent;
            this.panel3.Dock = System.Windows.Forms.DockStyle.Right;
            this.panel3.Location = new System.Drawing.Point(437, 0);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(5, 30);
            this.panel3.TabIndex = 14;
            // 
            // panel4
            // 
            this.panel4.BackColor = System.Drawing.Color.Transparent;
            this.panel4.Dock = System.Windows.Forms.DockStyle.Left;
            this.panel4.Location = new System.Drawing.Point(32, 0);
            this.panel4.Name = "panel4";
            this.panel4.Size = new System.Drawing.Size(5, 30);
            this.panel4.TabIndex = 13;
            // 
            // pnlItemStatus
            // 
            this.pnlItemStatus.BackColor = System.Drawing.Color.Transparent;
            this.pnlItemStatus.Dock = System.Windows.Forms.DockStyle.Left;
            this.pnlItemStatus.Location = new System.Drawing.Point(5, 0);
            this.pnlItemStatus.Name = "pnlItemStatus";
            this.pnlItemStatus.Size = new System.Drawing.Size(27, 30);
            this.pnlItemStatus.TabIndex = 12;
            // 
            // panel1
            // 
            this.panel1.Dock = System.Windows.Forms.DockStyle.Left;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(5, 30);
            this.panel1.TabIndex = 3;
            // 
            // pnlSubItemDescription
            // 
            this.pnlSubItemDescription.BackColor = System.Drawing.SystemColors.Window;
            this.pnlSubItemDescription.Controls.Add(this.lblSubItemDescription);
            this.pnlSubItemDescription.Controls.Add(this.panel8);
            this.pnlSubItemDescription.Controls.Add(this.panel7);
            this.pnlSubItemDescription.Controls.Add(this.panel6);
            this.pnlSubItemDescription.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlSubItemDescription.Location = new System.Drawing.Point(0, 30);
            this.pnlSubItemDescription.Name = "pnlSubItemDescription";
            this.pnlSubItemDescription.Size = new System.Drawing.Size(442, 26);
            this.pnlSubItemDescription.TabIndex = 2;
            // 
            // lblSubItemDescription
            // 
            this.lblSubItemDescription.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblSubItemDescription.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
            this.lblSubItemDescription.Location = new System.Drawing.Point(43, 0);
            this.lblSubItemDescription.Name = "lblSubItemDescription";
            this.lblSubItemDescription.Size = new System.Drawing.Size(357, 26);
            this.lblSubItemDescription.TabIndex = 13;
            this.lblSubItemDescription.Text = "subitem descriptionsubitem descriptionsubitem descriptionsubitem descriptionsubit" +
    "emsubitem descriptionsubitem descriptiondescription";
            this.lblSubItemDescription.UseCompatibleTextRendering = true;
            // 
            // panel8
            // 
            this.panel8.BackColor = System.Drawing.Color.Transparent;
            this.panel8.Dock = System.Windows.Forms.DockStyle.Right;
            this.panel8.Location = new System.Drawing.Point(400, 0);
            this.panel8.Name = "panel8";
            this.panel8.Size = new System.Drawing.Size(5, 26);
            this.panel8.TabIndex = 6;
            // 
            // panel7
            // 
            this.panel7.BackColor = System.Drawing.Color.Transparent;
            this.panel7.Dock = System.Windows.Forms.DockStyle.Right;
            this.panel7.Location = new System.Drawing.Point(405, 0);
            this.panel7.Name = "panel7";
            this.panel7.Size = new System.Drawing.Size(37, 26);
            this.panel7.TabIndex = 5;
            // 
            // panel6
            // 
            this.panel6.BackColor = System.Drawing.Color.Transparent;
            this.panel6.Controls.Add(this.lblTimeOfWork);
            this.panel6.Controls.Add(this.panel5);
            this.panel6.Dock = System.Windows.Forms.DockStyle.Left;
            this.panel6.Location = new System.Drawing.Point(0, 0);
            this.panel6.Name = "panel6";
            this.panel6.Size = new System.Drawing.Size(43, 26);
            this.panel6.TabIndex = 3;
            // 
            // lblTimeOfWork
            // 
            this.lblTimeOfWork.AutoSize = true;
            this.lblTimeOfWork.Dock = System.Windows.Forms.DockStyle.Top;
            this.lblTimeOfWork.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblTimeOfWork.Location = new System.Drawing.Point(5, 0);
            this.lblTimeOfWork.Name = "lblTimeOfWork";
            this.lblTimeOfWork.Size = new System.Drawing.Size(28, 12);
            this.lblTimeOfWork.TabIndex = 4;
            this.lblTimeOfWork.Text = "00:00";
            this.lblTimeOfWork.Visible = false;
            // 
            // panel5
            // 
            this.panel5.Dock = System.Windows.Forms.DockStyle.Left;
            this.panel5.Location = new System.Drawing.Point(0, 0);
            this.panel5.Name = "panel5";
            this.panel5.Size = new System.Drawing.Size(5, 26);
            this.panel5.TabIndex = 3;
            // 
            // ucItemList
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Window;
            this.Controls.Add(this.pnlSubItemDescription);
            this.Controls.Add(this.pnlItemDescription);
            this.Name = "ucItemList";
            this.Size = new System.Drawing.Size(442, 87);
            this.pnlItemDescription.ResumeLayout(false);
            this.pnlSubItemDescription.ResumeLayout(false);
            this.panel6.ResumeLayout(false);
            this.panel6.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion
        private System.Windows.Forms.Panel pnlItemDescription;
        private System.Windows.Forms.Panel pnlSubItemDescription;
        private System.Windows.Forms.Label lblSubItemDescription;
        private System.Windows.Forms.Panel panel8;
        private System.Windows.Forms.Panel panel7;
        private System.Windows.Forms.Panel panel6;
        private System.Windows.Forms.Label lblItemDescription;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Button btnExecutar;
        private System.Windows.Forms.Panel panel3;
        private System.Windows.Forms.Panel panel4;
        private System.Windows.Forms.Panel pnlItemStatus;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Label lblTimeOfWork;
        private System.Windows.Forms.Panel panel5;
    }
}
