using System;
using System.Windows.Forms;
using Draberix.ElsaVo.Business;


namespace Draberix.ElsaVo.Visual
{
    partial class ucRecargaPin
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
            this.txtMsgRecargaPin = new System.Windows.Forms.TextBox();
            this.btnReiniciaRecarga = new System.Windows.Forms.Button();
            this.btnConfirmaRecargaPin = new System.Windows.Forms.Button();
            this.label12 = new System.Windows.Forms.Label();
            this.label13 = new System.Windows.Forms.Label();
            this.btnVoltar = new System.Windows.Forms.Button();
            this.lbxOperadoras = new System.Windows.Forms.ListBox();
            this.lbxProdutosPin = new System.Windows.Forms.ListBox();
            this.lblRecargaPin = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // txtMsgRecargaPin
            // 
            this.txtMsgRecargaPin.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtMsgRecargaPin.Location = new System.Drawing.Point(501, 96);
            this.txtMsgRecargaPin.Multiline = true;
            this.txtMsgRecargaPin.Name = "txtMsgRecargaPin";
            this.txtMsgRecargaPin.Size = new System.Drawing.Size(203, 184);
            this.txtMsgRecargaPin.TabIndex = 34;
            this.txtMsgRecargaPin.TabStop = false;
            // 
            // btnReiniciaRecarga
            // 
            this.btnReiniciaRecarga.Location = new System.Drawing.Point(300, 350);
            this.btnReiniciaRecarga.Name = "btnReiniciaRecarga";
            this.btnReiniciaRecarga.Size = new System.Drawing.Size(164, 23);
            this.btnReiniciaRecarga.TabIndex = 33;
            this.btnReiniciaRecarga.TabStop = false;
            this.btnReiniciaRecarga.Text = "Nova Recarga";
            this.btnReiniciaRecarga.UseVisualStyleBackColor = true;
            this.btnReiniciaRecarga.Click += new System.EventHandler(this.btnReiniciaRecarga_Click);
            this.btnReiniciaRecarga.KeyUp += new System.Windows.Forms.KeyEventHandler(this.btnReiniciaRecarga_KeyUp);
            // 
            // btnConfirmaRecargaPin
            // 
            this.btnConfirmaRecargaPin.Location = new System.Drawing.Point(87, 350);
            this.btnConfirmaRecargaPin.Name = "btnConfirmaRecargaPin";
            this.btnConfirmaRecargaPin.Size = new System.Drawing.Size(164, 23);
            this.btnConfirmaRecargaPin.TabIndex = 32;
            this.btnConfirmaRecargaPin.TabStop = false;
            this.btnConfirmaRecargaPin.Text = "Confirma Recarga [ ENTER ]";
            this.btnConfirmaRecargaPin.UseVisualStyleBackColor = true;
            this.btnConfirmaRecargaPin.Click += new System.EventHandler(this.btnConfirmaRecargaPin_Click);
            this.btnConfirmaRecargaPin.KeyUp += new System.Windows.Forms.KeyEventHandler(this.btnConfirmaRecargaPin_KeyUp);
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.Location = new System.Drawing.Point(265, 80);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(49, 13);
            this.label12.TabIndex = 29;
            this.label12.Text = "Produtos";
            // 
            // label13
            // 
            this.label13.AutoSize = true;
            this.label13.Location = new System.Drawing.Point(39, 80);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(62, 13);
            this.label13.TabIndex = 28;
            this.label13.Text = "Operadoras";
            // 
            // btnVoltar
            // 
            this.btnVoltar.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.btnVoltar.Location = new System.Drawing.Point(520, 350);
            this.btnVoltar.Name = "btnVoltar";
            this.btnVoltar.Size = new System.Drawing.Size(164, 23);
            this.btnVoltar.TabIndex = 37;
            this.btnVoltar.TabStop = false;
            this.btnVoltar.Text = "Voltar [ ESC ]";
            this.btnVoltar.UseVisualStyleBackColor = true;
            this.btnVoltar.Click += new System.EventHandler(this.btnVoltar_Click);
            // 
            // lbxOperadoras
            // 
            this.lbxOperadoras.FormattingEnabled = true;
            this.lbxOperadoras.Location = new System.Drawing.Point(42, 96);
            this.lbxOperadoras.Name = "lbxOperadoras";
            this.lbxOperadoras.Size = new System.Drawing.Size(177, 212);
            this.lbxOperadoras.TabIndex = 0;
            this.lbxOperadoras.TabStop = false;
            this.lbxOperadoras.MouseClick += new System.Windows.Forms.MouseEventHandler(this.lbxOperadoras_MouseClick);
            this.lbxOperadoras.Enter += new System.EventHandler(this.lbxOperadoras_Enter);
            this.lbxOperadoras.KeyUp += new System.Windows.Forms.KeyEventHandler(this.lbxOperadoras_KeyUp);
            this.lbxOperadoras.Leave += new System.EventHandler(this.lbxOperadoras_Leave);
            // 
            // lbxProdutosPin
            // 
            this.lbxProdutosPin.Enabled = false;
            this.lbxProdutosPin.FormattingEnabled = true;
            this.lbxProdutosPin.Location = new System.Drawing.Point(268, 96);
            this.lbxProdutosPin.Name = "lbxProdutosPin";
            this.lbxProdutosPin.Size = new System.Drawing.Size(179, 212);
            this.lbxProdutosPin.TabIndex = 38;
            this.lbxProdutosPin.TabStop = false;
            this.lbxProdutosPin.MouseClick += new System.Windows.Forms.MouseEventHandler(this.lbxProdutosPin_MouseClick);
            this.lbxProdutosPin.Enter += new System.EventHandler(this.lbxProdutosPin_Enter);
            this.lbxProdutosPin.KeyUp += new System.Windows.Forms.KeyEventHandler(this.lbxProdutosPin_KeyUp);
            this.lbxProdutosPin.Leave += new System.EventHandler(this.lbxProdutosPin_Leave);
            // 
            // lblRecargaPin
            // 
            this.lblRecargaPin.AutoSize = true;
            this.lblRecargaPin.Font = new System.Drawing.Font("Verdana", 15.75F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Italic))), System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblRecargaPin.Location = new System.Drawing.Point(263, 19);
            this.lblRecargaPin.Name = "lblRecargaPin";
            this.lblRecargaPin.Size = new System.Drawing.Size(151, 25);
            this.lblRecargaPin.TabIndex = 39;
            this.lblRecargaPin.Text = "Recarga Pin";
            // 
            // ucRecargaPin
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.lblRecargaPin);
            this.Controls.Add(this.lbxProdutosPin);
            this.Controls.Add(this.lbxOperadoras);
            this.Controls.Add(this.btnVoltar);
            this.Controls.Add(this.txtMsgRecargaPin);
            this.Controls.Add(this.btnReiniciaRecarga);
            this.Controls.Add(this.btnConfirmaRecargaPin);
            this.Controls.Add(this.label12);
            this.Controls.Add(this.label13);
            this.Name = "ucRecargaPin";
            this.Size = new System.Drawing.Size(796, 485);
            this.Load += new System.EventHandler(this.ucRecargaPin_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private TextBox txtMsgRecargaPin;
        private Button btnReiniciaRecarga;
        private Button btnConfirmaRecargaPin;
        private Label label12;
        private Label label13;
        private Button btnVoltar;
        private ListBox lbxOperadoras;
        private ListBox lbxProdutosPin;
        private Label lblRecargaPin;
    }
}
