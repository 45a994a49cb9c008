namespace Draberix.ElsaVo.Visual
{
    partial class ucRecargaOnline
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
            this.lblRecargaOnline = new System.Windows.Forms.Label();
            this.lbxProdutos = new System.Windows.Forms.ListBox();
            this.lbxOperadoras = new System.Windows.Forms.ListBox();
            this.btnVoltar = new System.Windows.Forms.Button();
            this.txtMsgRecargaOnline = new System.Windows.Forms.TextBox();
            this.btnReinicia = new System.Windows.Forms.Button();
            this.btnConfirma = new System.Windows.Forms.Button();
            this.label12 = new System.Windows.Forms.Label();
            this.label13 = new System.Windows.Forms.Label();
            this.txtValor = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.txtFone = new System.Windows.Forms.TextBox();
            this.txtDDD = new System.Windows.Forms.TextBox();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.txtConfirmaFone = new System.Windows.Forms.TextBox();
            this.txtConfirmaDDD = new System.Windows.Forms.TextBox();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.SuspendLayout();
            // 
            // lblRecargaOnline
            // 
            this.lblRecargaOnline.AutoSize = true;
            this.lblRecargaOnline.Font = new System.Drawing.Font("Verdana", 15.75F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Italic))), System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblRecargaOnline.Location = new System.Drawing.Point(273, 20);
            this.lblRecargaOnline.Name = "lblRecargaOnline";
            this.lblRecargaOnline.Size = new System.Drawing.Size(190, 25);
            this.lblRecargaOnline.TabIndex = 48;
            this.lblRecargaOnline.Text = "Recarga Online";
            // 
            // lbxProdutos
            // 
            this.lbxProdutos.Enabled = false;
            this.lbxProdutos.FormattingEnabled = true;
            this.lbxProdutos.Location = new System.Drawing.Point(214, 79);
            this.lbxProdutos.Name = "lbxProdutos";
            this.lbxProdutos.Size = new System.Drawing.Size(138, 238);
            this.lbxProdutos.TabIndex = 47;
            this.lbxProdutos.TabStop = false;
            this.lbxProdutos.MouseClick += new System.Windows.Forms.MouseEventHandler(this.lbxProdutos_MouseClick);
            this.lbxProdutos.Enter += new System.EventHandler(this.lbxProdutos_Enter);
            this.lbxProdutos.KeyUp += new System.Windows.Forms.KeyEventHandler(this.lbxProdutos_KeyUp);
            this.lbxProdutos.Leave += new System.EventHandler(this.lbxProdutos_Leave);
            // 
            // lbxOperadoras
            // 
            this.lbxOperadoras.FormattingEnabled = true;
            this.lbxOperadoras.Location = new System.Drawing.Point(21, 80);
            this.lbxOperadoras.Name = "lbxOperadoras";
            this.lbxOperadoras.Size = new System.Drawing.Size(166, 238);
            this.lbxOperadoras.TabIndex = 40;
            this.lbxOperadoras.MouseClick += new System.Windows.Forms.MouseEventHandler(this.lbxOperadoras_MouseClick);
            this.lbxOperadoras.Enter += new System.EventHandler(this.lbxOperadoras_Enter);
            this.lbxOperadoras.KeyUp += new System.Windows.Forms.KeyEventHandler(this.lbxOperadoras_KeyUp);
            this.lbxOperadoras.Leave += new System.EventHandler(this.lbxOperadoras_Leave);
            // 
            // btnVoltar
            // 
            this.btnVoltar.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.btnVoltar.Location = new System.Drawing.Point(512, 364);
            this.btnVoltar.Name = "btnVoltar";
            this.btnVoltar.Size = new System.Drawing.Size(112, 23);
            this.btnVoltar.TabIndex = 46;
            this.btnVoltar.TabStop = false;
            this.btnVoltar.Text = "Voltar [ ESC ]";
            this.btnVoltar.UseVisualStyleBackColor = true;
            this.btnVoltar.Click += new System.EventHandler(this.btnVoltar_Click);
            // 
            // txtMsgRecargaOnline
            // 
            this.txtMsgRecargaOnline.Enabled = false;
            this.txtMsgRecargaOnline.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtMsgRecargaOnline.Location = new System.Drawing.Point(479, 80);
            this.txtMsgRecargaOnline.Multiline = true;
            this.txtMsgRecargaOnline.Name = "txtMsgRecargaOnline";
            this.txtMsgRecargaOnline.Size = new System.Drawing.Size(274, 136);
            this.txtMsgRecargaOnline.TabIndex = 45;
            this.txtMsgRecargaOnline.TabStop = false;
            // 
            // btnReinicia
            // 
            this.btnReinicia.Location = new System.Drawing.Point(326, 364);
            this.btnReinicia.Name = "btnReinicia";
            this.btnReinicia.Size = new System.Drawing.Size(112, 23);
            this.btnReinicia.TabIndex = 44;
            this.btnReinicia.TabStop = false;
            this.btnReinicia.Text = "Nova Recarga";
            this.btnReinicia.UseVisualStyleBackColor = true;
            this.btnReinicia.Click += new System.EventHandler(this.btnReinicia_Click);
            this.btnReinicia.KeyUp += new System.Windows.Forms.KeyEventHandler(this.btnReinicia_KeyUp);
            // 
            // btnConfirma
            // 
            this.btnConfirma.Location = new System.Drawing.Point(96, 364);
            this.btnConfirma.Name = "btnConfirma";
            this.btnConfirma.Size = new System.Drawing.Size(158, 23);
            this.btnConfirma.TabIndex = 43;
            this.btnConfirma.TabStop = false;
            this.btnConfirma.Text = "Confirma Recarga [ ENTER ]";
            this.btnConfirma.UseVisualStyleBackColor = true;
            this.btnConfirma.Click += new System.EventHandler(this.btnConfirma_Click);
            this.btnConfirma.KeyUp += new System.Windows.Forms.KeyEventHandler(this.btnConfirma_KeyUp);
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.Location = new System.Drawing.Point(211, 64);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(49, 13);
            this.label12.TabIndex = 42;
            this.label12.Text = "Produtos";
            // 
            // label13
            // 
            this.label13.AutoSize = true;
            this.label13.Location = new System.Drawing.Point(18, 64);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(62, 13);
            this.label13.TabIndex = 41;
            this.label13.Text = "Operadoras";
            // 
            // txtValor
            // 
            this.txtValor.Location = new System.Drawing.Point(373, 80);
            this.txtValor.Name = "txtValor";
            this.txtValor.Size = new System.Drawing.Size(100, 20);
            this.txtValor.TabIndex = 50;
            this.txtValor.TabStop = false;
            this.txtValor.Enter += new System.EventHandler(this.txtValor_Enter);
            this.txtValor.KeyUp += new System.Windows.Forms.KeyEventHandler(this.txtValor_KeyUp);
            this.txtValor.Leave += new System.EventHandler(this.txtValor_Leave);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(370, 64);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(31, 13);
            this.label1.TabIndex = 51;
            this.label1.Text = "Valor";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(6, 29);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(31, 13);
            this.label2.TabIndex = 52;
            this.label2.Text = "DDD";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(6, 57);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(31, 13);
            this.label3.TabIndex = 53;
            this.label3.Text = "Fone";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(6, 26);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(31, 13);
            this.label4.TabIndex = 54;
            this.label4.Text = "DDD";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(6, 57);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(31, 13);
            this.label5.TabIndex = 55;
            this.label5.Text = "Fone";
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.txtFone);
            this.groupBox1.Controls.Add(this.txtDDD);
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Controls.Add(this.label3);
            this.groupBox1.Location = new System.Drawing.Point(405, 229);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(152, 89);
            this.groupBox1.TabIndex = 56;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Dados Telefone";
            // 
            // txtFone
            // 
            this.txtFone.Location = new System.Drawing.Point(44, 50);
            this.txtFone.MaxLength = 9;
            this.txtFone.Name = "txtFone";
            this.txtFone.Size = new System.Drawing.Size(87, 20);
            this.txtFone.TabIndex = 55;
            this.txtFone.TabStop = false;
            this.txtFone.Enter += new System.EventHandler(this.txtFone_Enter);
            this.txtFone.KeyUp += new System.Windows.Forms.KeyEventHandler(this.txtFone_KeyUp);
            this.txtFone.Leave += new System.EventHandler(this.txtFone_Leave);
            // 
            // txtDDD
            // 
            this.txtDDD.Location = new System.Drawing.Point(44, 22);
            this.txtDDD.MaxLength = 2;
            this.txtDDD.Name = "txtDDD";
            this.txtDDD.Size = new System.Drawing.Size(87, 20);
            this.txtDDD.TabIndex = 54;
            this.txtDDD.TabStop = false;
            this.txtDDD.Enter += new System.EventHandler(this.txtDDD_Enter);
            this.txtDDD.KeyUp += new System.Windows.Forms.KeyEventHandler(this.txtDDD_KeyUp);
            this.txtDDD.Leave += new System.EventHandler(this.txtDDD_Leave);
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.txtConfirmaFone);
            this.groupBox2.Controls.Add(this.txtConfirmaDDD);
            this.groupBox2.Controls.Add(this.label4);
            this.groupBox2.Controls.Add(this.label5);
            this.groupBox2.Location = new System.Drawing.Point(601, 228);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(152, 89);
            this.groupBox2.TabIndex = 57;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Confirmação Dados Fone";
            // 
            // txtConfirmaFone
            // 
            this.txtConfirmaFone.Location = new System.Drawing.Point(44, 51);
            this.txtConfirmaFone.MaxLength = 9;
            this.txtConfirmaFone.Name = "txtConfirmaFone";
            this.txtConfirmaFone.Size = new System.Drawing.Size(87, 20);
            this.txtConfirmaFone.TabIndex = 57;
            this.txtConfirmaFone.TabStop = false;
            this.txtConfirmaFone.Enter += new System.EventHandler(this.txtConfirmaFone_Enter);
            this.txtConfirmaFone.KeyUp += new System.Windows.Forms.KeyEventHandler(this.txtConfirmaFone_KeyUp);
            this.txtConfirmaFone.Leave += new System.EventHandler(this.txtConfirmaFone_Leave);
            // 
            // txtConfirmaDDD
            // 
            this.txtConfirmaDDD.Location = new System.Drawing.Point(44, 19);
            this.txtConfirmaDDD.MaxLength = 2;
            this.txtConfirmaDDD.Name = "txtConfirmaDDD";
            this.txtConfirmaDDD.Size = new System.Drawing.Size(87, 20);
            this.txtConfirmaDDD.TabIndex = 56;
            this.txtConfirmaDDD.TabStop = false;
            this.txtConfirmaDDD.Enter += new System.EventHandler(this.txtConfirmaDDD_Enter);
            this.txtConfirmaDDD.KeyUp += new System.Windows.Forms.KeyEventHandler(this.txtConfirmaDDD_KeyUp);
            this.txtConfirmaDDD.Leave += new System.EventHandler(this.txtConfirmaDDD_Leave);
            // 
            // ucRecargaOnline
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.txtValor);
            this.Controls.Add(this.lblRecargaOnline);
            this.Controls.Add(this.lbxProdutos);
            this.Controls.Add(this.lbxOperadoras);
            this.Controls.Add(this.btnVoltar);
            this.Controls.Add(this.txtMsgRecargaOnline);
            this.Controls.Add(this.btnReinicia);
            this.Controls.Add(this.btnConfirma);
            this.Controls.Add(this.label12);
            this.Controls.Add(this.label13);
            this.Name = "ucRecargaOnline";
            this.Size = new System.Drawing.Size(863, 441);
            this.Load += new System.EventHandler(this.ucRecargaOnline_Load);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private System.Windows.Forms.Label lblRecargaOnline;
        private System.Windows.Forms.ListBox lbxProdutos;
        private System.Windows.Forms.ListBox lbxOperadoras;
        private System.Windows.Forms.Button btnVoltar;
        private System.Windows.Forms.TextBox txtMsgRecargaOnline;
        private System.Windows.Forms.Button btnReinicia;
        private System.Windows.Forms.Button btnConfirma;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.Label label13;
        private System.Windows.Forms.TextBox txtValor;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.TextBox txtFone;
        private System.Windows.Forms.TextBox txtDDD;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.TextBox txtConfirmaFone;
        private System.Windows.Forms.TextBox txtConfirmaDDD;
    }
}
