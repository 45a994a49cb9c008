namespace Draberix.Solus.EFD.PisCofins.UI.Controls
{
    partial class ucBuscaComposta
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
            this.components = new System.ComponentModel.Container();
            this.lblPesquisa = new System.Windows.Forms.Label();
            this.txtPesquisa = new System.Windows.Forms.TextBox();
            this.btnPesquisar = new System.Windows.Forms.Button();
            this.lblDescricao = new System.Windows.Forms.Label();
            this.lblAux = new System.Windows.Forms.Label();
            this.flpControl = new System.Windows.Forms.FlowLayoutPanel();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.flpControl.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // lblPesquisa
            // 
            this.lblPesquisa.AutoSize = true;
            this.lblPesquisa.Location = new System.Drawing.Point(3, 0);
            this.lblPesquisa.Name = "lblPesquisa";
            this.lblPesquisa.Size = new System.Drawing.Size(97, 13);
            this.lblPesquisa.TabIndex = 666;
            this.lblPesquisa.Text = "Label da Pesquisa:";
            // 
            // txtPesquisa
            // 
            this.txtPesquisa.Location = new System.Drawing.Point(0, 0);
            this.txtPesquisa.Margin = new System.Windows.Forms.Padding(0, 0, 5, 0);
            this.txtPesquisa.Name = "txtPesquisa";
            this.txtPesquisa.Size = new System.Drawing.Size(66, 20);
            this.txtPesquisa.TabIndex = 0;
            this.txtPesquisa.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txt_KeyDown);
            this.txtPesquisa.Leave += new System.EventHandler(this.txtPesquisa_Leave);
            // 
            // btnPesquisar
            // 
            this.btnPesquisar.Image = global::Draberix.Solus.EFD.PisCofins.Properties.Resources.BUSCAPEQ;
            this.btnPesquisar.Location = new System.Drawing.Point(71, 0);
            this.btnPesquisar.Margin = new System.Windows.Forms.Padding(0, 0, 5, 0);
            this.btnPesquisar.Name = "btnPesquisar";
            this.btnPesquisar.Size = new System.Drawing.Size(26, 23);
            this.btnPesquisar.TabIndex = 1;
            this.btnPesquisar.UseVisualStyleBackColor = true;
            this.btnPesquisar.Click += new System.EventHandler(this.btnPesquisa_Click);
            // 
            // lblDescricao
            // 
            this.lblDescricao.BackColor = System.Drawing.SystemColors.ButtonFace;
            this.lblDescricao.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lblDescricao.Location = new System.Drawing.Point(148, 0);
            this.lblDescricao.Margin = new System.Windows.Forms.Padding(0);
            this.lblDescricao.Name = "lblDescricao";
            this.lblDescricao.Size = new System.Drawing.Size(262, 20);
            this.lblDescricao.TabIndex = 668;
            // 
            // lblAux
            // 
            this.lblAux.BackColor = System.Drawing.SystemColors.ButtonFace;
            this.lblAux.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lblAux.Location = new System.Drawing.Point(102, 0);
            this.lblAux.Margin = new System.Windows.Forms.Padding(0, 0, 5, 0);
            this.lblAux.Name = "lblAux";
            this.lblAux.Size = new System.Drawing.Size(41, 20);
            this.lblAux.TabIndex = 667;
            // 
            // flpControl
            // 
            this.flpControl.Controls.Add(this.txtPesquisa);
            this.flpControl.Controls.Add(this.btnPesquisar);
            this.flpControl.Controls.Add(this.lblAux);
            this.flpControl.Controls.Add(this.lblDescricao);
            this.flpControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.flpControl.Location = new System.Drawing.Point(3, 16);
            this.flpControl.Name = "flpControl";
            this.flpControl.Size = new System.Drawing.Size(1069, 20);
            this.flpControl.TabIndex = 669;

            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 1;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 1075F));
            this.tableLayoutPanel1.Controls.Add(this.flpControl, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.lblPesquisa, 0, 0);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 2;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 13F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(446, 39);
            this.tableLayoutPanel1.TabIndex = 670;
            // 
            // ucBuscaComposta
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.Controls.Add(this.tableLayoutPanel1);
            this.Name = "ucBuscaComposta";
            this.Size = new System.Drawing.Size(446, 39);
            this.flpControl.ResumeLayout(false);
            this.flpControl.PerformLayout();
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Label lblPesquisa;
        private System.Windows.Forms.TextBox txtPesquisa;
        private System.Windows.Forms.Button btnPesquisar;
        private System.Windows.Forms.Label lblDescricao;
        private System.Windows.Forms.Label lblAux;
        private System.Windows.Forms.FlowLayoutPanel flpControl;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;

    }
}
