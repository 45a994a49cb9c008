namespace Touch
{
    partial class frmTouch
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


        #region Windows Form Designer generated code

        
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmTouch));
            this.imgListControls = new System.Windows.Forms.ImageList(this.components);
            this.pnlLeft = new System.Windows.Forms.Panel();
            this.btnMapaMesas = new System.Windows.Forms.Button();
            this.btnPesquisa = new System.Windows.Forms.Button();
            this.btnLista = new System.Windows.Forms.Button();
            this.btnAdicionarItens = new System.Windows.Forms.Button();
            this.pnlRight = new System.Windows.Forms.Panel();
            this.btnTransf = new System.Windows.Forms.Button();
            this.btnTransfItens = new System.Windows.Forms.Button();
            this.btnRemoveItens = new System.Windows.Forms.Button();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.button3 = new System.Windows.Forms.Button();
            this.ptbPrincipalPRILANO = new System.Windows.Forms.PictureBox();
            this.panel1 = new System.Windows.Forms.Panel();
            this.lblIdentPV = new System.Windows.Forms.Label();
            this.lblVersao = new System.Windows.Forms.Label();
            this.pnlLeft.SuspendLayout();
            this.pnlRight.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ptbPrincipalPRILANO)).BeginInit();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // imgListControls
            // 
            this.imgListControls.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imgListControls.ImageStream")));
            this.imgListControls.TransparentColor = System.Drawing.Color.Transparent;
            this.imgListControls.Images.SetKeyName(0, "mapa.png");
            this.imgListControls.Images.SetKeyName(1, "transferazul.png");
            this.imgListControls.Images.SetKeyName(2, "transfer.png");
            this.imgListControls.Images.SetKeyName(3, "Lista.png");
            this.imgListControls.Images.SetKeyName(4, "Fairytale_button_add.png");
            this.imgListControls.Images.SetKeyName(5, "Fairytale_button_cancel.png");
            this.imgListControls.Images.SetKeyName(6, "kghostview.png");
            this.imgListControls.Images.SetKeyName(7, "Desligar.png");
            // 
            // pnlLeft
            // 
            this.pnlLeft.Controls.Add(this.btnMapaMesas);
            this.pnlLeft.Controls.Add(this.btnPesquisa);
            this.pnlLeft.Controls.Add(this.btnLista);
            this.pnlLeft.Controls.Add(this.btnAdicionarItens);
            this.pnlLeft.Location = new System.Drawing.Point(583, 126);
            this.pnlLeft.Name = "pnlLeft";
            this.pnlLeft.Size = new System.Drawing.Size(205, 380);
            this.pnlLeft.TabIndex = 101;
            this.pnlLeft.MouseUp += new System.Windows.Forms.MouseEventHandler(this.btnMapaMesas_MouseUp);
            // 
            // btnMapaMesas
            // 
            this.btnMapaMesas.BackColor = System.Drawing.Color.Transparent;
            this.btnMapaMesas.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnMapaMesas.BackgroundImage")));
            this.btnMapaMesas.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.btnMapaMesas.Dock = System.Windows.Forms.DockStyle.Top;
            this.btnMapaMesas.FlatAppearance.BorderSize = 0;
            this.btnMapaMesas.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnMapaMesas.Font = new System.Drawing.Font("Arial", 15.75F, System.Drawing.FontStyle.Bold);
            this.btnMapaMesas.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
            this.btnMapaMesas.ImageKey = "mapa.png";
            this.btnMapaMesas.ImageList = this.imgListControls;
            this.btnMapaMesas.Location = new System.Drawing.Point(0, 273);
            this.btnMapaMesas.Name = "btnMapaMesas";
            this.btnMapaMesas.Size = new System.Drawing.Size(205, 91);
            this.btnMapaMesas.TabIndex = 94;
            this.btnMapaMesas.Text = "Mapa de Mesas";
            this.btnMapaMesas.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btnMapaMesas.UseVisualStyleBackColor = false;
            this.btnMapaMesas.MouseUp += new System.Windows.Forms.MouseEventHandler(this.btnMapaMesas_MouseUp);
            // 
            // btnPesquisa
            // 
            this.btnPesquisa.BackColor = System.Drawing.Color.Transparent;
            this.btnPesquisa.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnPesquisa.BackgroundImage")));
            this.btnPesquisa.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.btnPesquisa.Dock = System.Windows.Forms.DockStyle.Top;
            this.btnPesquisa.FlatAppearance.BorderSize = 0;
            this.btnPesquisa.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnPesquisa.Font = new System.Drawing.Font("Arial", 15.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnPesquisa.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
            this.btnPesquisa.ImageKey = "kghostview.png";
            this.btnPesquisa.ImageList = this.imgListControls;
            this.btnPesquisa.Location = new System.Drawing.Point(0, 182);
            this.btnPesquisa.Name = "btnPesquisa";
            this.btnPesquisa.Size = new System.Drawing.Size(205, 91);
            this.btnPesquisa.TabIndex = 93;
            this.btnPesquisa.Text = "Consultar ";
            this.btnPesquisa.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btnPesquisa.UseVisualStyleBackColor = false;
            this.btnPesquisa.MouseUp += new System.Windows.Forms.MouseEventHandler(this.btnPesquisa_MouseUp);
            // 
            // btnLista
            // 
            this.btnLista.BackColor = System.Drawing.Color.Transparent;
            this.btnLista.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnLista.BackgroundImage")));
            this.btnLista.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.btnLista.Dock = System.Windows.Forms.DockStyle.Top;
            this.btnLista.FlatAppearance.BorderSize = 0;
            this.btnLista.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnLista.Font = new System.Drawing.Font("Arial", 15.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnLista.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
            this.btnLista.ImageKey = "Lista.png";
            this.btnLista.ImageList = this.imgListControls;
            this.btnLista.Location = new System.Drawing.Point(0, 91);
            this.btnLista.Name = "btnLista";
            this.btnLista.Size = new System.Drawing.Size(205, 91);
            this.btnLista.TabIndex = 92;
            this.btnLista.Text = "Emitir Lista";
            this.btnLista.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btnLista.UseVisualStyleBackColor = false;
            this.btnLista.MouseUp += new System.Windows.Forms.MouseEventHandler(this.btnLista_MouseUp);
            // 
            // btnAdicionarItens
            // 
            this.btnAdicionarItens.BackColor = System.Drawing.Color.Transparent;
            this.btnAdicionarItens.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnAdicionarItens.BackgroundImage")));
            this.btnAdicionarItens.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.btnAdicionarItens.Dock = System.Windows.Forms.DockStyle.Top;
            this.btnAdicionarItens.FlatAppearance.BorderSize = 0;
            this.btnAdicionarItens.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnAdicionarItens.Font = new System.Drawing.Font("Arial", 15.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnAdicionarItens.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
            this.btnAdicionarItens.ImageKey = "Fairytale_button_add.png";
            this.btnAdicionarItens.ImageList = this.imgListControls;
            this.btnAdicionarItens.Location = new System.Drawing.Point(0, 0);
            this.btnAdicionarItens.Name = "btnAdicionarItens";
            this.btnAdicionarItens.Size = new System.Drawing.Size(205, 91);
            this.btnAdicionarItens.TabIndex = 91;
            this.btnAdicionarItens.Text = "Realizar Pedido";
            this.btnAdicionarItens.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btnAdicionarItens.UseVisualStyleBackColor = false;
            this.btnAdicionarItens.MouseUp += new System.Windows.Forms.MouseEventHandler(this.btnAdicionarItens_MouseUp);
            // 
            // pnlRight
            // 
            this.pnlRight.Controls.Add(this.btnTransf);
            this.pnlRight.Controls.Add(this.btnTransfItens);
            this.pnlRight.Controls.Add(this.btnRemoveItens);
            this.pnlRight.Location = new System.Drawing.Point(14, 126);
            this.pnlRight.Name = "pnlRight";
            this.pnlRight.Size = new System.Drawing.Size(205, 318);
            this.pnlRight.TabIndex = 100;
            // 
            // btnTransf
            // 
            this.btnTransf.BackColor = System.Drawing.Color.Transparent;
            this.btnTransf.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnTransf.BackgroundImage")));
            this.btnTransf.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.btnTransf.Dock = System.Windows.Forms.DockStyle.Top;
            this.btnTransf.Enabled = false;
            this.btnTransf.FlatAppearance.BorderSize = 0;
            this.btnTransf.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnTransf.Font = new System.Drawing.Font("Arial", 15.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnTransf.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
            this.btnTransf.ImageKey = "transfer.png";
            this.btnTransf.ImageList = this.imgListControls;
            this.btnTransf.Location = new System.Drawing.Point(0, 182);
            this.btnTransf.Name = "btnTransf";
            this.btnTransf.Size = new System.Drawing.Size(205, 91);
            this.btnTransf.TabIndex = 101;
            this.btnTransf.Text = "Transferir ";
            this.btnTransf.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btnTransf.UseVisualStyleBackColor = false;
            this.btnTransf.MouseUp += new System.Windows.Forms.MouseEventHandler(this.btnTransf_MouseUp);
            // 
            // btnTransfItens
            // 
            this.btnTransfItens.BackColor = System.Drawing.Color.Transparent;
            this.btnTransfItens.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnTransfItens.BackgroundImage")));
            this.btnTransfItens.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.btnTransfItens.Dock = System.Windows.Forms.DockStyle.Top;
            this.btnTransfItens.Enabled = false;
            this.btnTransfItens.FlatAppearance.BorderSize = 0;
            this.btnTransfItens.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnTransfItens.Font = new System.Drawing.Font("Arial", 15.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnTransfItens.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
            this.btnTransfItens.ImageKey = "transferazul.png";
            this.btnTransfItens.ImageList = this.imgListControls;
            this.btnTransfItens.Location = new System.Drawing.Point(0, 91);
            this.btnTransfItens.Name = "btnTransfItens";
            this.btnTransfItens.Size = new System.Drawing.Size(205, 91);
            this.btnTransfItens.TabIndex = 100;
            this.btnTransfItens.Text = "Transferir Itens";
            this.btnTransfItens.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btnTransfItens.UseVisualStyleBackColor = false;
            this.btnTransfItens.MouseUp += new System.Windows.Forms.MouseEventHandler(this.btnTransfItens_MouseUp);
            // 
            // btnRemoveItens
            // 
            this.btnRemoveItens.BackColor = System.Drawing.Color.Transparent;
            this.btnRemoveItens.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnRemoveItens.BackgroundImage")));
            this.btnRemoveItens.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.btnRemoveItens.Dock = System.Windows.Forms.DockStyle.Top;
            this.btnRemoveItens.Enabled = false;
            this.btnRemoveItens.FlatAppearance.BorderSize = 0;
            this.btnRemoveItens.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnRemoveItens.Font = new System.Drawing.Font("Arial", 15.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnRemoveItens.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
            this.btnRemoveItens.ImageKey = "Fairytale_button_cancel.png";
            this.btnRemoveItens.ImageList = this.imgListControls;
            this.btnRemoveItens.Location = new System.Drawing.Point(0, 0);
            this.btnRemoveItens.Name = "btnRemoveItens";
            this.btnRemoveItens.Size = new System.Drawing.Size(205, 91);
            this.btnRemoveItens.TabIndex = 98;
            this.btnRemoveItens.Text = "Remover Itens";
            this.btnRemoveItens.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btnRemoveItens.UseVisualStyleBackColor = false;
            this.btnRemoveItens.MouseUp += new System.Windows.Forms.MouseEventHandler(this.btnRemoveItens_MouseUp);
            // 
            // pictureBox1
            // 
            this.pictureBox1.Image = global::Touch.Properties.Resources.logo_DRABERIX_color_horiz_650x2551;
            this.pictureBox1.Location = new System.Drawing.Point(12, 525);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(127, 49);
            this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureBox1.TabIndex = 96;
            this.pictureBox1.TabStop = false;
            // 
            // button3
            // 
            this.button3.BackColor = System.Drawing.Color.Transparent;
            this.button3.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("button3.BackgroundImage")));
            this.button3.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.button3.FlatAppearance.BorderSize = 0;
            this.button3.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.button3.Font = new System.Drawing.Font("Microsoft Sans Serif", 18F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.button3.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.button3.ImageKey = "Desligar.png";
            this.button3.ImageList = this.imgListControls;
            this.button3.Location = new System.Drawing.Point(677, 512);
            this.button3.Name = "button3";
            this.button3.Size = new System.Drawing.Size(111, 70);
            this.button3.TabIndex = 94;
            this.button3.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.button3.UseVisualStyleBackColor = false;
            this.button3.MouseUp += new System.Windows.Forms.MouseEventHandler(this.button3_MouseUp);
            // 
            // ptbPrincipalPRILANO
            // 
            this.ptbPrincipalPRILANO.BackColor = System.Drawing.Color.White;
            this.ptbPrincipalPRILANO.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.ptbPrincipalPRILANO.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.ptbPrincipalPRILANO.Enabled = false;
            this.ptbPrincipalPRILANO.Image = global::Touch.Properties.Resources.novo_logo_DRABERIX_color_vertical;
            this.ptbPrincipalPRILANO.InitialImage = null;
            this.ptbPrincipalPRILANO.Location = new System.Drawing.Point(225, 126);
            this.ptbPrincipalPRILANO.Name = "ptbPrincipalPRILANO";
            this.ptbPrincipalPRILANO.Size = new System.Drawing.Size(352, 318);
            this.ptbPrincipalPRILANO.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.ptbPrincipalPRILANO.TabIndex = 95;
            this.ptbPrincipalPRILANO.TabStop = false;
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.Color.Transparent;
            this.panel1.BackgroundImage = global::Touch.Properties.Resources.novobanner;
            this.panel1.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel1.Controls.Add(this.lblIdentPV);
            this.panel1.Controls.Add(this.lblVersao);
            this.panel1.Location = new System.Drawing.Point(12, 12);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(776, 108);
            this.panel1.TabIndex = 70;
            // 
            // lblIdentPV
            // 
            this.lblIdentPV.AutoSize = true;
            this.lblIdentPV.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblIdentPV.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.lblIdentPV.Location = new System.Drawing.Point(721, 22);
            this.lblIdentPV.Name = "lblIdentPV";
            this.lblIdentPV.Size = new System.Drawing.Size(49, 14);
            this.lblIdentPV.TabIndex = 42;
            this.lblIdentPV.Text = "Touch 0";
            this.lblIdentPV.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // lblVersao
            // 
            this.lblVersao.AutoSize = true;
            this.lblVersao.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblVersao.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.lblVersao.Location = new System.Drawing.Point(671, 0);
            this.lblVersao.Name = "lblVersao";
            this.lblVersao.Size = new System.Drawing.Size(100, 14);
            this.lblVersao.TabIndex = 41;
            this.lblVersao.Text = "Versão 1.00.00.00";
            this.lblVersao.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // frmTouch
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.ControlDark;
            this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.ClientSize = new System.Drawing.Size(800, 600);
            this.Controls.Add(this.pnlLeft);
            this.Controls.Add(this.pnlRight);
            this.Controls.Add(this.pictureBox1);
            this.Controls.Add(this.button3);
            this.Controls.Add(this.ptbPrincipalPRILANO);
            this.Controls.Add(this.panel1);
            this.DoubleBuffered = true;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "frmTouch";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "DRABERIX TOUCHSCREEN ORDER";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.Load += new System.EventHandler(this.frmTouch_Load);
            this.pnlLeft.ResumeLayout(false);
            this.pnlRight.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ptbPrincipalPRILANO)).EndInit();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.ResumeLayout(false);
        }
        #endregion

        private System.Windows.Forms.ImageList imgListControls;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Label lblVersao;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.Button btnRemoveItens;
        private System.Windows.Forms.Button button3;
        private System.Windows.Forms.PictureBox ptbPrincipalPRILANO;
        private System.Windows.Forms.Panel pnlRight;
        private System.Windows.Forms.Button btnTransf;
        private System.Windows.Forms.Button btnTransfItens;
        private System.Windows.Forms.Panel pnlLeft;
        private System.Windows.Forms.Button btnMapaMesas;
        private System.Windows.Forms.Button btnLista;
        private System.Windows.Forms.Button btnAdicionarItens;
        public System.Windows.Forms.Button btnPesquisa;
        private System.Windows.Forms.Label lblIdentPV;
    }
}
