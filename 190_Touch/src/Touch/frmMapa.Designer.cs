namespace Touch
{
    partial class frmMapa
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmMapa));
            this.btnSair = new System.Windows.Forms.Button();
            this.listMesas = new Draberix.Controls.talsatorListview();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.btnCobranca = new System.Windows.Forms.Button();
            this.btnAberta = new System.Windows.Forms.Button();
            this.btnFechada = new System.Windows.Forms.Button();
            this.btnOciosa = new System.Windows.Forms.Button();
            this.btnLimpeza = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // btnSair
            // 
            this.btnSair.BackColor = System.Drawing.Color.Transparent;
            this.btnSair.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnSair.BackgroundImage")));
            this.btnSair.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.btnSair.FlatAppearance.BorderSize = 0;
            this.btnSair.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnSair.Font = new System.Drawing.Font("Microsoft Sans Serif", 18F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnSair.ForeColor = System.Drawing.Color.Black;
            this.btnSair.Image = ((System.Drawing.Image)(resources.GetObject("btnSair.Image")));
            this.btnSair.Location = new System.Drawing.Point(891, 2);
            this.btnSair.Name = "btnSair";
            this.btnSair.Size = new System.Drawing.Size(131, 128);
            this.btnSair.TabIndex = 6;
            this.btnSair.Text = "Sair";
            this.btnSair.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.btnSair.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.btnSair.UseVisualStyleBackColor = false;
            this.btnSair.Click += new System.EventHandler(this.button1_Click);
            // 
            // listMesas
            // 
            this.listMesas.BackColor = System.Drawing.Color.White;
            this.listMesas.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.listMesas.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.listMesas.ForeColor = System.Drawing.Color.Transparent;
            this.listMesas.FullRowSelect = true;
            this.listMesas.GridLines = true;
            this.listMesas.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
            this.listMesas.HideSelection = false;
            this.listMesas.ItemAlternateBackColor = System.Drawing.Color.Transparent;
            this.listMesas.ItemBackColor = System.Drawing.Color.Transparent;
            this.listMesas.LargeImageList = this.imageList1;
            this.listMesas.Location = new System.Drawing.Point(5, 5);
            this.listMesas.MultiSelect = false;
            this.listMesas.Name = "listMesas";
            this.listMesas.OwnerDraw = true;
            this.listMesas.Size = new System.Drawing.Size(879, 757);
            this.listMesas.TabIndex = 0;
            this.listMesas.UseCompatibleStateImageBehavior = false;
            this.listMesas.View = System.Windows.Forms.View.LargeIcon;
            // 
            // imageList1
            // 
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList1.Images.SetKeyName(0, "fechada_circle.png");
            this.imageList1.Images.SetKeyName(1, "aberta_circle.png");
            this.imageList1.Images.SetKeyName(2, "processamento_circle.png");
            this.imageList1.Images.SetKeyName(3, "ociosa_circle.png");
            this.imageList1.Images.SetKeyName(4, "limpeza_circle.png");
            // 
            // btnCobranca
            // 
            this.btnCobranca.BackColor = System.Drawing.Color.Transparent;
            this.btnCobranca.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnCobranca.BackgroundImage")));
            this.btnCobranca.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.btnCobranca.FlatAppearance.BorderSize = 0;
            this.btnCobranca.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnCobranca.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnCobranca.ForeColor = System.Drawing.Color.Black;
            this.btnCobranca.Image = ((System.Drawing.Image)(resources.GetObject("btnCobranca.Image")));
            this.btnCobranca.Location = new System.Drawing.Point(891, 382);
            this.btnCobranca.Name = "btnCobranca";
            this.btnCobranca.Size = new System.Drawing.Size(131, 128);
            this.btnCobranca.TabIndex = 3;
            this.btnCobranca.Text = "Cobrança";
            this.btnCobranca.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.btnCobranca.UseVisualStyleBackColor = false;
            this.btnCobranca.Click += new System.EventHandler(this.button2_Click);
            // 
            // btnAberta
            // 
            this.btnAberta.BackColor = System.Drawing.Color.Transparent;
            this.btnAberta.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnAberta.BackgroundImage")));
            this.btnAberta.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.btnAberta.FlatAppearance.BorderSize = 0;
            this.btnAberta.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnAberta.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnAberta.ForeColor = System.Drawing.Color.Black;
            this.btnAberta.Image = ((System.Drawing.Image)(resources.GetObject("btnAberta.Image")));
            this.btnAberta.Location = new System.Drawing.Point(891, 633);
            this.btnAberta.Name = "btnAberta";
            this.btnAberta.Size = new System.Drawing.Size(131, 128);
            this.btnAberta.TabIndex = 1;
            this.btnAberta.Text = "Em uso";
            this.btnAberta.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.btnAberta.UseVisualStyleBackColor = false;
            this.btnAberta.Click += new System.EventHandler(this.button3_Click);
            // 
            // btnFechada
            // 
            this.btnFechada.BackColor = System.Drawing.Color.Transparent;
            this.btnFechada.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnFechada.BackgroundImage")));
            this.btnFechada.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.btnFechada.FlatAppearance.BorderSize = 0;
            this.btnFechada.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnFechada.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnFechada.ForeColor = System.Drawing.Color.Black;
            this.btnFechada.Image = ((System.Drawing.Image)(resources.GetObject("btnFechada.Image")));
            this.btnFechada.Location = new System.Drawing.Point(890, 508);
            this.btnFechada.Name = "btnFechada";
            this.btnFechada.Size = new System.Drawing.Size(131, 128);
            this.btnFechada.TabIndex = 2;
            this.btnFechada.Text = "Disponível";
            this.btnFechada.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.btnFechada.UseVisualStyleBackColor = false;
            this.btnFechada.Click += new System.EventHandler(this.btnFechada_Click);
            // 
            // btnOciosa
            // 
            this.btnOciosa.BackColor = System.Drawing.Color.Transparent;
            this.btnOciosa.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnOciosa.BackgroundImage")));
            this.btnOciosa.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.btnOciosa.FlatAppearance.BorderSize = 0;
            this.btnOciosa.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnOciosa.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnOciosa.ForeColor = System.Drawing.Color.Black;
            this.btnOciosa.Image = ((System.Drawing.Image)(resources.GetObject("btnOciosa.Image")));
            this.btnOciosa.Location = new System.Drawing.Point(891, 257);
            this.btnOciosa.Name = "btnOciosa";
            this.btnOciosa.Size = new System.Drawing.Size(131, 128);
            this.btnOciosa.TabIndex = 4;
            this.btnOciosa.Text = "Ociosa";
            this.btnOciosa.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.btnOciosa.UseVisualStyleBackColor = false;
            this.btnOciosa.Click += new System.EventHandler(this.btnOciosa_Click);
            // 
            // btnLimpeza
            // 
            this.btnLimpeza.BackColor = System.Drawing.Color.Transparent;
            this.btnLimpeza.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnLimpeza.BackgroundImage")));
            this.btnLimpeza.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.btnLimpeza.Enabled = false;
            this.btnLimpeza.FlatAppearance.BorderSize = 0;
            this.btnLimpeza.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnLimpeza.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnLimpeza.ForeColor = System.Drawing.Color.Black;
            this.btnLimpeza.Image = ((System.Drawing.Image)(resources.GetObject("btnLimpeza.Image")));
            this.btnLimpeza.Location = new System.Drawing.Point(891, 133);
            this.btnLimpeza.Name = "btnLimpeza";
            this.btnLimpeza.Size = new System.Drawing.Size(131, 128);
            this.btnLimpeza.TabIndex = 5;
            this.btnLimpeza.Text = "Limpeza";
            this.btnLimpeza.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.btnLimpeza.UseVisualStyleBackColor = false;
            this.btnLimpeza.Visible = false;
            this.btnLimpeza.Click += new System.EventHandler(this.button1_Click_1);
            // 
            // frmMapa
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.DarkGray;
            this.ClientSize = new System.Drawing.Size(1024, 768);
            this.Controls.Add(this.btnLimpeza);
            this.Controls.Add(this.btnOciosa);
            this.Controls.Add(this.btnFechada);
            this.Controls.Add(this.btnAberta);
            this.Controls.Add(this.btnCobranca);
            this.Controls.Add(this.listMesas);
            this.Controls.Add(this.btnSair);
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 7F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Name = "frmMapa";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Mapa";
            this.TopMost = true;
            this.Load += new System.EventHandler(this.frmMapa_Load);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Button btnSair;
        private Draberix.Controls.talsatorListview listMesas;
        private System.Windows.Forms.ImageList imageList1;
        private System.Windows.Forms.Button btnAberta;
        private System.Windows.Forms.Button btnCobranca;
        private System.Windows.Forms.Button btnFechada;
        private System.Windows.Forms.Button btnOciosa;
        private System.Windows.Forms.Button btnLimpeza;
    }
}
