namespace Draberix.Solus.EnviaProdPDV {
    partial class frmAtualizaProdutos {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            this.Progresso = new System.Windows.Forms.ProgressBar();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.lblDtUltimoEnvio = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.rdSelecao = new System.Windows.Forms.RadioButton();
            this.label1 = new System.Windows.Forms.Label();
            this.dtAlterProd = new System.Windows.Forms.DateTimePicker();
            this.rdTodos = new System.Windows.Forms.RadioButton();
            this.rdAlterados = new System.Windows.Forms.RadioButton();
            this.tbGeneral.SuspendLayout();
            this.tcEdit.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // tbGeneral
            // 
            this.tbGeneral.Controls.Add(this.groupBox1);
            this.tbGeneral.Size = new System.Drawing.Size(584, 177);
            this.tbGeneral.Text = "Cargas";
            // 
            // tcEdit
            // 
            this.tcEdit.Location = new System.Drawing.Point(12, 12);
            this.tcEdit.Size = new System.Drawing.Size(592, 203);
            // 
            // btnCancelar
            // 
            this.btnCancelar.Location = new System.Drawing.Point(514, 229);
            this.btnCancelar.Click += new System.EventHandler(this.btnCancelarClick);
            // 
            // btnConfirmar
            // 
            this.btnConfirmar.Location = new System.Drawing.Point(418, 229);
            // 
            // Progresso
            // 
            this.Progresso.Location = new System.Drawing.Point(6, 135);
            this.Progresso.Name = "Progresso";
            this.Progresso.Size = new System.Drawing.Size(560, 19);
            this.Progresso.TabIndex = 1;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.lblDtUltimoEnvio);
            this.groupBox1.Controls.Add(this.label3);
            this.groupBox1.Controls.Add(this.Progresso);
            this.groupBox1.Controls.Add(this.rdSelecao);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Controls.Add(this.dtAlterProd);
            this.groupBox1.Controls.Add(this.rdTodos);
            this.groupBox1.Controls.Add(this.rdAlterados);
            this.groupBox1.Location = new System.Drawing.Point(6, 6);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(572, 165);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            // 
            // lblDtUltimoEnvio
            // 
            this.lblDtUltimoEnvio.AutoSize = true;
            this.lblDtUltimoEnvio.ForeColor = System.Drawing.Color.Red;
            this.lblDtUltimoEnvio.Location = new System.Drawing.Point(134, 16);
            this.lblDtUltimoEnvio.Name = "lblDtUltimoEnvio";
            this.lblDtUltimoEnvio.Size = new System.Drawing.Size(0, 13);
            this.lblDtUltimoEnvio.TabIndex = 7;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label3.ForeColor = System.Drawing.Color.Red;
            this.label3.Location = new System.Drawing.Point(20, 16);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(110, 13);
            this.label3.TabIndex = 6;
            this.label3.Text = "Data do último envio :";
            // 
            // rdSelecao
            // 
            this.rdSelecao.AutoSize = true;
            this.rdSelecao.Location = new System.Drawing.Point(6, 84);
            this.rdSelecao.Name = "rdSelecao";
            this.rdSelecao.Size = new System.Drawing.Size(119, 17);
            this.rdSelecao.TabIndex = 5;
            this.rdSelecao.Text = "Selecionar produtos";
            this.rdSelecao.UseVisualStyleBackColor = true;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(21, 61);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(159, 13);
            this.label1.TabIndex = 3;
            this.label1.Text = "Enviar produtos alterados após :";
            // 
            // dtAlterProd
            // 
            this.dtAlterProd.CustomFormat = "dd/MM/yyyy HH:mm:ss";
            this.dtAlterProd.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dtAlterProd.Location = new System.Drawing.Point(186, 57);
            this.dtAlterProd.Name = "dtAlterProd";
            this.dtAlterProd.Size = new System.Drawing.Size(146, 20);
            this.dtAlterProd.TabIndex = 2;
            // 
            // rdTodos
            // 
            this.rdTodos.AutoSize = true;
            this.rdTodos.Location = new System.Drawing.Point(6, 112);
            this.rdTodos.Name = "rdTodos";
            this.rdTodos.Size = new System.Drawing.Size(380, 17);
            this.rdTodos.TabIndex = 1;
            this.rdTodos.Text = "Completa ( Só serão atualizados os produtos após o fechamento do caixa. )";
            this.rdTodos.UseVisualStyleBackColor = true;
            // 
            // rdAlterados
            // 
            this.rdAlterados.AutoSize = true;
            this.rdAlterados.Checked = true;
            this.rdAlterados.Location = new System.Drawing.Point(6, 36);
            this.rdAlterados.Name = "rdAlterados";
            this.rdAlterados.Size = new System.Drawing.Size(57, 17);
            this.rdAlterados.TabIndex = 0;
            this.rdAlterados.TabStop = true;
            this.rdAlterados.Text = "Parcial";
            this.rdAlterados.UseVisualStyleBackColor = true;
            // 
            // frmAtualizaProdutos
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(613, 264);
            this.Name = "frmAtualizaProdutos";
            this.Text = "Envio de produtos para os PDVs";
            this.Load += new System.EventHandler(this.frmAtualizaProdutos_Load);
            this.tbGeneral.ResumeLayout(false);
            this.tcEdit.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.ProgressBar Progresso;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.RadioButton rdTodos;
        private System.Windows.Forms.RadioButton rdAlterados;
        private System.Windows.Forms.DateTimePicker dtAlterProd;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.RadioButton rdSelecao;
        private System.Windows.Forms.Label lblDtUltimoEnvio;
        private System.Windows.Forms.Label label3;

    }
}
