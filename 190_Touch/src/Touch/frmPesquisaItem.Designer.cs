using System;
using System.Windows.Forms;
namespace Touch
{
    partial class frmPesquisaItem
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmPesquisaItem));
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.imageList2 = new System.Windows.Forms.ImageList(this.components);
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            this.imgListMontagem = new System.Windows.Forms.ImageList(this.components);
            this.imgLstControls = new System.Windows.Forms.ImageList(this.components);
            this.imgListVendidos = new System.Windows.Forms.ImageList(this.components);
            this.btnDownPedido = new System.Windows.Forms.Button();
            this.btnUpPedido = new System.Windows.Forms.Button();
            this.btnDownProduto = new System.Windows.Forms.Button();
            this.btnUpProduto = new System.Windows.Forms.Button();
            this.btnDownGenero = new System.Windows.Forms.Button();
            this.btnUpGenero = new System.Windows.Forms.Button();
            this.lblIdent = new System.Windows.Forms.Label();
            this.lblQtdeItens = new System.Windows.Forms.Label();
            this.lblHorario = new System.Windows.Forms.Label();
            this.lblDiaSemana = new System.Windows.Forms.Label();
            this.panel1 = new System.Windows.Forms.Panel();
            this.lblNomeCliente = new System.Windows.Forms.Label();
            this.picFotoCliente = new System.Windows.Forms.PictureBox();
            this.lblNomeGarcom = new System.Windows.Forms.Label();
            this.lblMesa = new System.Windows.Forms.Label();
            this.lblGarcom = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.ListaPedido = new System.Windows.Forms.ListView();
            this.colQtde = new System.Windows.Forms.ColumnHeader();
            this.colCod = new System.Windows.Forms.ColumnHeader();
            this.colDescricao = new System.Windows.Forms.ColumnHeader();
            this.colLugar = new System.Windows.Forms.ColumnHeader();
            this.colObs = new System.Windows.Forms.ColumnHeader();
            this.btnPesquisaCodBarras = new System.Windows.Forms.Button();
            this.btnMontagem = new System.Windows.Forms.Button();
            this.btnMontagemMais = new System.Windows.Forms.Button();
            this.btnMontagemMenos = new System.Windows.Forms.Button();
            this.btnLugar = new System.Windows.Forms.Button();
            this.btnLugarMais = new System.Windows.Forms.Button();
            this.btnLugarMenos = new System.Windows.Forms.Button();
            this.listPesquisaGen = new Draberix.Controls.talsatorListview();
            this.btnObservacao = new System.Windows.Forms.Button();
            this.btnApagaUltimo = new System.Windows.Forms.Button();
            this.btnFecharPedido = new System.Windows.Forms.Button();
            this.listPesquisaProd = new Draberix.Controls.talsatorListview();
            this.btnCancelar = new System.Windows.Forms.Button();
            this.btnGeneros = new System.Windows.Forms.Button();
            this.lblQtdeAdd = new Draberix.Controls.talsatorTextBox(this.components);
            this.btnConsulta = new System.Windows.Forms.Button();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picFotoCliente)).BeginInit();
            this.SuspendLayout();
            // 
            // imageList1
            // 
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList1.Images.SetKeyName(0, "btnGenero.png");
            this.imageList1.Images.SetKeyName(1, "btnGrupo.png");
            this.imageList1.Images.SetKeyName(2, "btnSubGrupo.png");
            this.imageList1.Images.SetKeyName(3,"btnProduto.png");
            // 
            // imageList2
            // 
            this.imageList2.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList2.ImageStream")));
            this.imageList2.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList2.Images.SetKeyName(0, "btnGenero.png");
            this.imageList2.Images.SetKeyName(1, "btnGrupo.png");
            this.imageList2.Images.SetKeyName(2, "btnGrupo.png");
            this.imageList2.Images.SetKeyName(3, "btnProduto.png");
            this.imageList2.Images.SetKeyName(4, "btnFracionado.png");
            // 
            // timer1
            // 
            this.timer1.Enabled = true;
            this.timer1.Interval = 1000;
            this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
            // 
            // imgListMontagem
            // 
            this.imgListMontagem.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imgListMontagem.ImageStream")));
            this.imgListMontagem.TransparentColor = System.Drawing.Color.Transparent;
            this.imgListMontagem.Images.SetKeyName(0, "INTEIRO.png");
            this.imgListMontagem.Images.SetKeyName(1, "MEIO1.png");
            this.imgListMontagem.Images.SetKeyName(2, "TERCO1.png");
            this.imgListMontagem.Images.SetKeyName(3, "QUARTO1.png");
            this.imgListMontagem.Images.SetKeyName(4, "SEXTO1.png");
            this.imgListMontagem.Images.SetKeyName(5, "OITAVO1.png");
            this.imgListMontagem.Images.SetKeyName(6, "Lugar_Pessoa.png");
            // 
            // imgLstControls
            // 
            this.imgLstControls.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imgLstControls.ImageStream")));
            this.imgLstControls.TransparentColor = System.Drawing.Color.Transparent;
            this.imgLstControls.Images.SetKeyName(0, "plus_med_amarelo.png");
            this.imgLstControls.Images.SetKeyName(1, "button_cancel_peq.png");
            this.imgLstControls.Images.SetKeyName(2, "apply_peq.png");
            this.imgLstControls.Images.SetKeyName(3, "Saida.png");
            this.imgLstControls.Images.SetKeyName(4, "Lugar_Pessoa.png");
            // 
            // imgListVendidos
            // 
            this.imgListVendidos.ColorDepth = System.Windows.Forms.ColorDepth.Depth8Bit;
            this.imgListVendidos.ImageSize = new System.Drawing.Size(16, 35);
            this.imgListVendidos.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // btnDownPedido
            // 
            this.btnDownPedido.AccessibleRole = System.Windows.Forms.AccessibleRole.None;
            this.btnDownPedido.AllowDrop = true;
            this.btnDownPedido.BackColor = System.Drawing.Color.Transparent;
            this.btnDownPedido.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnDownPedido.BackgroundImage")));
            this.btnDownPedido.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.btnDownPedido.FlatAppearance.BorderSize = 0;
            this.btnDownPedido.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnDownPedido.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnDownPedido.Image = global::Touch.Properties.Resources.Navigate_Down_24;
            this.btnDownPedido.Location = new System.Drawing.Point(421, 547);
            this.btnDownPedido.Name = "btnDownPedido";
            this.btnDownPedido.Size = new System.Drawing.Size(30, 48);
            this.btnDownPedido.TabIndex = 34;
            this.btnDownPedido.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.btnDownPedido.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.btnDownPedido.UseVisualStyleBackColor = false;
            this.btnDownPedido.MouseUp += new System.Windows.Forms.MouseEventHandler(this.btnDownPedido_MouseUp);
            // 
            // btnUpPedido
            // 
            this.btnUpPedido.AccessibleRole = System.Windows.Forms.AccessibleRole.None;
            this.btnUpPedido.AllowDrop = true;
            this.btnUpPedido.BackColor = System.Drawing.Color.Transparent;
            this.btnUpPedido.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnUpPedido.BackgroundImage")));
            this.btnUpPedido.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.btnUpPedido.FlatAppearance.BorderSize = 0;
            this.btnUpPedido.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnUpPedido.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnUpPedido.Image = global::Touch.Properties.Resources.Navigate_Up_24;
            this.btnUpPedido.Location = new System.Drawing.Point(421, 412);
            this.btnUpPedido.Name = "btnUpPedido";
            this.btnUpPedido.Size = new System.Drawing.Size(30, 49);
            this.btnUpPedido.TabIndex = 33;
            this.btnUpPedido.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.btnUpPedido.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.btnUpPedido.UseVisualStyleBackColor = false;
            this.btnUpPedido.MouseUp += new System.Windows.Forms.MouseEventHandler(this.btnUpPedido_MouseUp);
            // 
            // btnDownProduto
            // 
            this.btnDownProduto.AccessibleRole = System.Windows.Forms.AccessibleRole.None;
            this.btnDownProduto.AllowDrop = true;
            this.btnDownProduto.BackColor = System.Drawing.Color.Transparent;
            this.btnDownProduto.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnDownProduto.BackgroundImage")));
            this.btnDownProduto.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.btnDownProduto.FlatAppearance.BorderSize = 0;
            this.btnDownProduto.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnDownProduto.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnDownProduto.Image = global::Touch.Properties.Resources.Navigate_Down_24;
            this.btnDownProduto.Location = new System.Drawing.Point(421, 358);
            this.btnDownProduto.Name = "btnDownProduto";
            this.btnDownProduto.Size = new System.Drawing.Size(30, 48);
            this.btnDownProduto.TabIndex = 32;
            this.btnDownProduto.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.btnDownProduto.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.btnDownProduto.UseVisualStyleBackColor = false;
            this.btnDownProduto.MouseUp += new System.Windows.Forms.MouseEventHandler(this.btnDownProduto_MouseUp);
            // 
            // btnUpProduto
            // 
            this.btnUpProduto.AccessibleRole = System.Windows.Forms.AccessibleRole.None;
            this.btnUpProduto.AllowDrop = true;
            this.btnUpProduto.BackColor = System.Drawing.Color.Transparent;
            this.btnUpProduto.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnUpProduto.BackgroundImage")));
            this.btnUpProduto.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.btnUpProduto.FlatAppearance.BorderSize = 0;
            this.btnUpProduto.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnUpProduto.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnUpProduto.Image = global::Touch.Properties.Resources.Navigate_Up_24;
            this.btnUpProduto.Location = new System.Drawing.Point(421, 1);
            this.btnUpProduto.Name = "btnUpProduto";
            this.btnUpProduto.Size = new System.Drawing.Size(30, 48);
            this.btnUpProduto.TabIndex = 31;
            this.btnUpProduto.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.btnUpProduto.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.btnUpProduto.UseVisualStyleBackColor = false;
            this.btnUpProduto.MouseUp += new System.Windows.Forms.MouseEventHandler(this.btnUpProduto_MouseUp);
            // 
            // btnDownGenero
            // 
            this.btnDownGenero.AccessibleRole = System.Windows.Forms.AccessibleRole.None;
            this.btnDownGenero.AllowDrop = true;
            this.btnDownGenero.BackColor = System.Drawing.Color.Transparent;
            this.btnDownGenero.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnDownGenero.BackgroundImage")));
            this.btnDownGenero.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.btnDownGenero.FlatAppearance.BorderSize = 0;
            this.btnDownGenero.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnDownGenero.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnDownGenero.Image = global::Touch.Properties.Resources.Navigate_Down_24;
            this.btnDownGenero.Location = new System.Drawing.Point(769, 358);
            this.btnDownGenero.Name = "btnDownGenero";
            this.btnDownGenero.Size = new System.Drawing.Size(30, 48);
            this.btnDownGenero.TabIndex = 30;
            this.btnDownGenero.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.btnDownGenero.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.btnDownGenero.UseVisualStyleBackColor = false;
            this.btnDownGenero.MouseUp += new System.Windows.Forms.MouseEventHandler(this.btnDownGenero_MouseUp);
            // 
            // btnUpGenero
            // 
            this.btnUpGenero.AccessibleRole = System.Windows.Forms.AccessibleRole.None;
            this.btnUpGenero.AllowDrop = true;
            this.btnUpGenero.BackColor = System.Drawing.Color.Transparent;
            this.btnUpGenero.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnUpGenero.BackgroundImage")));
            this.btnUpGenero.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.btnUpGenero.FlatAppearance.BorderSize = 0;
            this.btnUpGenero.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnUpGenero.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnUpGenero.Image = global::Touch.Properties.Resources.Navigate_Up_24;
            this.btnUpGenero.Location = new System.Drawing.Point(769, 131);
            this.btnUpGenero.Name = "btnUpGenero";
            this.btnUpGenero.Size = new System.Drawing.Size(30, 48);
            this.btnUpGenero.TabIndex = 29;
            this.btnUpGenero.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.btnUpGenero.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.btnUpGenero.UseVisualStyleBackColor = false;
            this.btnUpGenero.MouseUp += new System.Windows.Forms.MouseEventHandler(this.btnUpGenero_MouseUp);
            // 
            // lblIdent
            // 
            this.lblIdent.AccessibleRole = System.Windows.Forms.AccessibleRole.None;
            this.lblIdent.AutoSize = true;
            this.lblIdent.BackColor = System.Drawing.Color.Transparent;
            this.lblIdent.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblIdent.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.lblIdent.Location = new System.Drawing.Point(747, 117);
            this.lblIdent.Name = "lblIdent";
            this.lblIdent.Size = new System.Drawing.Size(43, 14);
            this.lblIdent.TabIndex = 28;
            this.lblIdent.Text = "Touch:";
            this.lblIdent.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // lblQtdeItens
            // 
            this.lblQtdeItens.AccessibleRole = System.Windows.Forms.AccessibleRole.None;
            this.lblQtdeItens.AutoSize = true;
            this.lblQtdeItens.BackColor = System.Drawing.Color.Transparent;
            this.lblQtdeItens.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblQtdeItens.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.lblQtdeItens.Location = new System.Drawing.Point(459, 115);
            this.lblQtdeItens.Name = "lblQtdeItens";
            this.lblQtdeItens.Size = new System.Drawing.Size(41, 14);
            this.lblQtdeItens.TabIndex = 27;
            this.lblQtdeItens.Text = "Itens: ";
            // 
            // lblHorario
            // 
            this.lblHorario.AccessibleRole = System.Windows.Forms.AccessibleRole.None;
            this.lblHorario.AutoSize = true;
            this.lblHorario.BackColor = System.Drawing.Color.Transparent;
            this.lblHorario.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblHorario.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.lblHorario.Location = new System.Drawing.Point(659, 117);
            this.lblHorario.Name = "lblHorario";
            this.lblHorario.Size = new System.Drawing.Size(47, 14);
            this.lblHorario.TabIndex = 26;
            this.lblHorario.Text = "Horário";
            // 
            // lblDiaSemana
            // 
            this.lblDiaSemana.AccessibleRole = System.Windows.Forms.AccessibleRole.None;
            this.lblDiaSemana.AutoSize = true;
            this.lblDiaSemana.BackColor = System.Drawing.Color.Transparent;
            this.lblDiaSemana.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblDiaSemana.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.lblDiaSemana.Location = new System.Drawing.Point(569, 117);
            this.lblDiaSemana.Name = "lblDiaSemana";
            this.lblDiaSemana.Size = new System.Drawing.Size(67, 14);
            this.lblDiaSemana.TabIndex = 25;
            this.lblDiaSemana.Text = "DiaSemana";
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.SystemColors.AppWorkspace;
            this.panel1.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.panel1.Controls.Add(this.lblNomeCliente);
            this.panel1.Controls.Add(this.picFotoCliente);
            this.panel1.Controls.Add(this.lblNomeGarcom);
            this.panel1.Controls.Add(this.lblMesa);
            this.panel1.Controls.Add(this.lblGarcom);
            this.panel1.Controls.Add(this.label2);
            this.panel1.Controls.Add(this.label3);
            this.panel1.Location = new System.Drawing.Point(456, 1);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(343, 113);
            this.panel1.TabIndex = 24;
            // 
            // lblNomeCliente
            // 
            this.lblNomeCliente.BackColor = System.Drawing.Color.Transparent;
            this.lblNomeCliente.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblNomeCliente.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(128)))));
            this.lblNomeCliente.Location = new System.Drawing.Point(17, 36);
            this.lblNomeCliente.Name = "lblNomeCliente";
            this.lblNomeCliente.Size = new System.Drawing.Size(200, 21);
            this.lblNomeCliente.TabIndex = 6;
            this.lblNomeCliente.Text = "Nome do cliente";
            this.lblNomeCliente.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // picFotoCliente
            // 
            this.picFotoCliente.BackColor = System.Drawing.Color.Transparent;
            this.picFotoCliente.Image = global::Touch.Properties.Resources.logo_DRABERIX_color_vertical;
            this.picFotoCliente.Location = new System.Drawing.Point(228, 8);
            this.picFotoCliente.Name = "picFotoCliente";
            this.picFotoCliente.Size = new System.Drawing.Size(110, 100);
            this.picFotoCliente.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.picFotoCliente.TabIndex = 5;
            this.picFotoCliente.TabStop = false;
            this.picFotoCliente.Tag = "";
            // 
            // lblNomeGarcom
            // 
            this.lblNomeGarcom.BackColor = System.Drawing.Color.Transparent;
            this.lblNomeGarcom.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblNomeGarcom.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(128)))));
            this.lblNomeGarcom.Location = new System.Drawing.Point(17, 83);
            this.lblNomeGarcom.Name = "lblNomeGarcom";
            this.lblNomeGarcom.Size = new System.Drawing.Size(200, 21);
            this.lblNomeGarcom.TabIndex = 4;
            this.lblNomeGarcom.Text = "Nome do garçom";
            this.lblNomeGarcom.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblMesa
            // 
            this.lblMesa.BackColor = System.Drawing.Color.Transparent;
            this.lblMesa.Font = new System.Drawing.Font("Arial", 12.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblMesa.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(128)))));
            this.lblMesa.Location = new System.Drawing.Point(155, 12);
            this.lblMesa.Name = "lblMesa";
            this.lblMesa.Size = new System.Drawing.Size(75, 24);
            this.lblMesa.TabIndex = 2;
            this.lblMesa.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblMesa.TextChanged += new System.EventHandler(this.lblMesa_TextChanged);
            // 
            // lblGarcom
            // 
            this.lblGarcom.BackColor = System.Drawing.Color.Transparent;
            this.lblGarcom.Font = new System.Drawing.Font("Arial", 12.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblGarcom.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(128)))));
            this.lblGarcom.Location = new System.Drawing.Point(155, 56);
            this.lblGarcom.Name = "lblGarcom";
            this.lblGarcom.Size = new System.Drawing.Size(75, 24);
            this.lblGarcom.TabIndex = 3;
            this.lblGarcom.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label2
            // 
            this.label2.BackColor = System.Drawing.Color.Transparent;
            this.label2.Font = new System.Drawing.Font("Arial", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label2.ForeColor = System.Drawing.SystemColors.Window;
            this.label2.Location = new System.Drawing.Point(4, 12);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(154, 22);
            this.label2.TabIndex = 0;
            this.label2.Text = "Comanda.Mesa";
            // 
            // label3
            // 
            this.label3.BackColor = System.Drawing.Color.Transparent;
            this.label3.Font = new System.Drawing.Font("Arial", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label3.ForeColor = System.Drawing.SystemColors.Window;
            this.label3.Location = new System.Drawing.Point(4, 56);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(84, 24);
            this.label3.TabIndex = 1;
            this.label3.Text = "Garçom";
            // 
            // ListaPedido
            // 
            this.ListaPedido.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.colQtde,
            this.colCod,
            this.colDescricao,
            this.colLugar,
            this.colObs});
            this.ListaPedido.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ListaPedido.FullRowSelect = true;
            this.ListaPedido.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this.ListaPedido.Location = new System.Drawing.Point(1, 413);
            this.ListaPedido.MultiSelect = false;
            this.ListaPedido.Name = "ListaPedido";
            this.ListaPedido.Size = new System.Drawing.Size(418, 182);
            this.ListaPedido.SmallImageList = this.imgListVendidos;
            this.ListaPedido.TabIndex = 23;
            this.ListaPedido.UseCompatibleStateImageBehavior = false;
            this.ListaPedido.View = System.Windows.Forms.View.Details;
            this.colQtde.Text = "Qtde";
            this.colQtde.Width = 45;
            this.colCod.Text = "Código de Barra";
            this.colCod.Width = 96;
            this.colDescricao.Text = "Descrição";
            this.colDescricao.Width = 154;
            this.colLugar.Text = "Lugar";
            this.colLugar.Width = 40;
            this.colObs.Text = "Observação";
            this.colObs.Width = 100;
            // 
            // btnPesquisaCodBarras
            // 
            this.btnPesquisaCodBarras.BackColor = System.Drawing.Color.Transparent;
            this.btnPesquisaCodBarras.BackgroundImage = global::Touch.Properties.Resources.btnbluebarcode;
            this.btnPesquisaCodBarras.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.btnPesquisaCodBarras.FlatAppearance.BorderSize = 0;
            this.btnPesquisaCodBarras.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnPesquisaCodBarras.Font = new System.Drawing.Font("Arial", 15.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnPesquisaCodBarras.Location = new System.Drawing.Point(629, 414);
            this.btnPesquisaCodBarras.Name = "btnPesquisaCodBarras";
            this.btnPesquisaCodBarras.Size = new System.Drawing.Size(50, 47);
            this.btnPesquisaCodBarras.TabIndex = 22;
            this.btnPesquisaCodBarras.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btnPesquisaCodBarras.UseVisualStyleBackColor = false;
            this.btnPesquisaCodBarras.MouseUp += new System.Windows.Forms.MouseEventHandler(this.btnPesquisaCodBarras_MouseUp);
            // 
            // btnMontagem
            // 
            this.btnMontagem.AccessibleRole = System.Windows.Forms.AccessibleRole.None;
            this.btnMontagem.BackColor = System.Drawing.Color.Transparent;
            this.btnMontagem.BackgroundImage = global::Touch.Properties.Resources.btngray;
            this.btnMontagem.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.btnMontagem.FlatAppearance.BorderSize = 0;
            this.btnMontagem.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnMontagem.Font = new System.Drawing.Font("Microsoft Sans Serif", 14F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnMontagem.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.btnMontagem.ImageKey = "INTEIRO.png";
            this.btnMontagem.ImageList = this.imgListMontagem;
            this.btnMontagem.Location = new System.Drawing.Point(512, 467);
            this.btnMontagem.Name = "btnMontagem";
            this.btnMontagem.Size = new System.Drawing.Size(50, 47);
            this.btnMontagem.TabIndex = 18;
            this.btnMontagem.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.btnMontagem.UseVisualStyleBackColor = false;
            this.btnMontagem.MouseUp += new System.Windows.Forms.MouseEventHandler(this.btnMontagem_MouseUp);
            // 
            // btnMontagemMais
            // 
            this.btnMontagemMais.AccessibleRole = System.Windows.Forms.AccessibleRole.None;
            this.btnMontagemMais.BackColor = System.Drawing.Color.Transparent;
            this.btnMontagemMais.BackgroundImage = global::Touch.Properties.Resources.btnplus;
            this.btnMontagemMais.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.btnMontagemMais.FlatAppearance.BorderSize = 0;
            this.btnMontagemMais.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnMontagemMais.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnMontagemMais.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
            this.btnMontagemMais.Location = new System.Drawing.Point(568, 467);
            this.btnMontagemMais.Name = "btnMontagemMais";
            this.btnMontagemMais.Size = new System.Drawing.Size(50, 47);
            this.btnMontagemMais.TabIndex = 19;
            this.btnMontagemMais.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.btnMontagemMais.UseVisualStyleBackColor = false;
            this.btnMontagemMais.MouseUp += new System.Windows.Forms.MouseEventHandler(this.btnMontagemMais_MouseUp);
            // 
            // btnMontagemMenos
            // 
            this.btnMontagemMenos.AccessibleRole = System.Windows.Forms.AccessibleRole.None;
            this.btnMontagemMenos.BackColor = System.Drawing.Color.Transparent;
            this.btnMontagemMenos.BackgroundImage = global::Touch.Properties.Resources.btnminus;
            this.btnMontagemMenos.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.btnMontagemMenos.FlatAppearance.BorderSize = 0;
            this.btnMontagemMenos.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnMontagemMenos.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnMontagemMenos.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
            this.btnMontagemMenos.Location = new System.Drawing.Point(457, 467);
            this.btnMontagemMenos.Name = "btnMontagemMenos";
            this.btnMontagemMenos.Size = new System.Drawing.Size(50, 47);
            this.btnMontagemMenos.TabIndex = 17;
            this.btnMontagemMenos.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.btnMontagemMenos.UseVisualStyleBackColor = false;
            this.btnMontagemMenos.MouseUp += new System.Windows.Forms.MouseEventHandler(this.btnMontagemMenos_MouseUp);
            // 
            // btnLugar
            // 
            this.btnLugar.AccessibleRole = System.Windows.Forms.AccessibleRole.None;
            this.btnLugar.BackColor = System.Drawing.Color.Transparent;
            this.btnLugar.BackgroundImage = global::Touch.Properties.Resources.btngray;
            this.btnLugar.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.btnLugar.FlatAppearance.BorderSize = 0;
            this.btnLugar.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnLugar.Font = new System.Drawing.Font("Microsoft Sans Serif", 14F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnLugar.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.btnLugar.ImageKey = "Lugar_Pessoa.png";
            this.btnLugar.ImageList = this.imgListMontagem;
            this.btnLugar.Location = new System.Drawing.Point(685, 467);
            this.btnLugar.Name = "btnLugar";
            this.btnLugar.Size = new System.Drawing.Size(50, 47);
            this.btnLugar.TabIndex = 13;
            this.btnLugar.Text = "1";
            this.btnLugar.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.btnLugar.UseVisualStyleBackColor = false;
            this.btnLugar.MouseUp += new System.Windows.Forms.MouseEventHandler(this.btnLugar_MouseUp);
            // 
            // btnLugarMais
            // 
            this.btnLugarMais.AccessibleRole = System.Windows.Forms.AccessibleRole.None;
            this.btnLugarMais.BackColor = System.Drawing.Color.Transparent;
            this.btnLugarMais.BackgroundImage = global::Touch.Properties.Resources.btnplusgray;
            this.btnLugarMais.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.btnLugarMais.FlatAppearance.BorderSize = 0;
            this.btnLugarMais.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnLugarMais.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnLugarMais.Location = new System.Drawing.Point(741, 467);
            this.btnLugarMais.Name = "btnLugarMais";
            this.btnLugarMais.Size = new System.Drawing.Size(50, 47);
            this.btnLugarMais.TabIndex = 14;
            this.btnLugarMais.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.btnLugarMais.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.btnLugarMais.UseVisualStyleBackColor = false;
            this.btnLugarMais.MouseUp += new System.Windows.Forms.MouseEventHandler(this.btnLugarMais_MouseUp);
            // 
            // btnLugarMenos
            // 
            this.btnLugarMenos.AccessibleRole = System.Windows.Forms.AccessibleRole.None;
            this.btnLugarMenos.AllowDrop = true;
            this.btnLugarMenos.BackColor = System.Drawing.Color.Transparent;
            this.btnLugarMenos.BackgroundImage = global::Touch.Properties.Resources.btnminusgray;
            this.btnLugarMenos.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.btnLugarMenos.FlatAppearance.BorderSize = 0;
            this.btnLugarMenos.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnLugarMenos.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnLugarMenos.Location = new System.Drawing.Point(629, 467);
            this.btnLugarMenos.Name = "btnLugarMenos";
            this.btnLugarMenos.Size = new System.Drawing.Size(50, 47);
            this.btnLugarMenos.TabIndex = 12;
            this.btnLugarMenos.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.btnLugarMenos.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.btnLugarMenos.UseVisualStyleBackColor = false;
            this.btnLugarMenos.MouseUp += new System.Windows.Forms.MouseEventHandler(this.btnLugarMenos_MouseUp);
            // 
            // listPesquisaGen
            // 
            this.listPesquisaGen.BackColor = System.Drawing.Color.White;
            this.listPesquisaGen.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.listPesquisaGen.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.listPesquisaGen.FullRowSelect = true;
            this.listPesquisaGen.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this.listPesquisaGen.HideSelection = false;
            this.listPesquisaGen.ItemAlternateBackColor = System.Drawing.Color.Transparent;
            this.listPesquisaGen.ItemBackColor = System.Drawing.Color.Transparent;
            this.listPesquisaGen.LargeImageList = this.imageList1;
            this.listPesquisaGen.Location = new System.Drawing.Point(456, 131);
            this.listPesquisaGen.Margin = new System.Windows.Forms.Padding(2);
            this.listPesquisaGen.Name = "listPesquisaGen";
            this.listPesquisaGen.OwnerDraw = true;
            this.listPesquisaGen.Size = new System.Drawing.Size(312, 277);
            this.listPesquisaGen.TabIndex = 0;
            this.listPesquisaGen.TileSize = new System.Drawing.Size(200, 60);
            this.listPesquisaGen.UseCompatibleStateImageBehavior = false;
            this.listPesquisaGen.View = System.Windows.Forms.View.Tile;
            this.listPesquisaGen.MouseUp += new System.Windows.Forms.MouseEventHandler(this.listPesquisaGen_MouseUp);
            // 
            // btnObservacao
            // 
            this.btnObservacao.AccessibleRole = System.Windows.Forms.AccessibleRole.None;
            this.btnObservacao.BackColor = System.Drawing.Color.Transparent;
            this.btnObservacao.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnObservacao.BackgroundImage")));
            this.btnObservacao.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.btnObservacao.FlatAppearance.BorderSize = 0;
            this.btnObservacao.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnObservacao.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnObservacao.ImageKey = "plus_med_amarelo.png";
            this.btnObservacao.ImageList = this.imgLstControls;
            this.btnObservacao.Location = new System.Drawing.Point(457, 545);
            this.btnObservacao.Name = "btnObservacao";
            this.btnObservacao.Size = new System.Drawing.Size(89, 50);
            this.btnObservacao.TabIndex = 11;
            this.btnObservacao.Text = "Observação";
            this.btnObservacao.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.btnObservacao.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.btnObservacao.UseVisualStyleBackColor = false;
            this.btnObservacao.MouseUp += new System.Windows.Forms.MouseEventHandler(this.btnObservacao_MouseUp);
            // 
            // btnApagaUltimo
            // 
            this.btnApagaUltimo.BackColor = System.Drawing.Color.Transparent;
            this.btnApagaUltimo.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnApagaUltimo.BackgroundImage")));
            this.btnApagaUltimo.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.btnApagaUltimo.FlatAppearance.BorderSize = 0;
            this.btnApagaUltimo.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnApagaUltimo.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnApagaUltimo.ImageKey = "button_cancel_peq.png";
            this.btnApagaUltimo.ImageList = this.imgLstControls;
            this.btnApagaUltimo.Location = new System.Drawing.Point(547, 546);
            this.btnApagaUltimo.Name = "btnApagaUltimo";
            this.btnApagaUltimo.Size = new System.Drawing.Size(89, 50);
            this.btnApagaUltimo.TabIndex = 16;
            this.btnApagaUltimo.Text = "Apagar Item";
            this.btnApagaUltimo.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.btnApagaUltimo.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.btnApagaUltimo.UseVisualStyleBackColor = false;
            this.btnApagaUltimo.Click += new System.EventHandler(this.btnApagaUltimo_Click);
            // 
            // btnFecharPedido
            // 
            this.btnFecharPedido.AccessibleRole = System.Windows.Forms.AccessibleRole.None;
            this.btnFecharPedido.BackColor = System.Drawing.Color.Transparent;
            this.btnFecharPedido.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnFecharPedido.BackgroundImage")));
            this.btnFecharPedido.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.btnFecharPedido.FlatAppearance.BorderSize = 0;
            this.btnFecharPedido.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnFecharPedido.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnFecharPedido.ImageKey = "apply_peq.png";
            this.btnFecharPedido.ImageList = this.imgLstControls;
            this.btnFecharPedido.Location = new System.Drawing.Point(637, 546);
            this.btnFecharPedido.Name = "btnFecharPedido";
            this.btnFecharPedido.Size = new System.Drawing.Size(89, 50);
            this.btnFecharPedido.TabIndex = 20;
            this.btnFecharPedido.Text = "Enviar Pedido";
            this.btnFecharPedido.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.btnFecharPedido.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.btnFecharPedido.UseVisualStyleBackColor = false;
            this.btnFecharPedido.Click += new System.EventHandler(this.btnFecharPedido_Click);
            // 
            // listPesquisaProd
            // 
            this.listPesquisaProd.BackColor = System.Drawing.Color.White;
            this.listPesquisaProd.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.listPesquisaProd.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.listPesquisaProd.FullRowSelect = true;
            this.listPesquisaProd.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this.listPesquisaProd.HideSelection = false;
            this.listPesquisaProd.ItemAlternateBackColor = System.Drawing.Color.Transparent;
            this.listPesquisaProd.ItemBackColor = System.Drawing.Color.Transparent;
            this.listPesquisaProd.LargeImageList = this.imageList2;
            this.listPesquisaProd.Location = new System.Drawing.Point(1, 1);
            this.listPesquisaProd.Name = "listPesquisaProd";
            this.listPesquisaProd.OwnerDraw = true;
            this.listPesquisaProd.Size = new System.Drawing.Size(418, 405);
            this.listPesquisaProd.TabIndex = 1;
            this.listPesquisaProd.TileSize = new System.Drawing.Size(100, 50);
            this.listPesquisaProd.UseCompatibleStateImageBehavior = false;
            this.listPesquisaProd.View = System.Windows.Forms.View.Tile;
            this.listPesquisaProd.Click += new System.EventHandler(this.listPesquisaProd_Click);
            // 
            // btnCancelar
            // 
            this.btnCancelar.BackColor = System.Drawing.Color.Transparent;
            this.btnCancelar.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnCancelar.BackgroundImage")));
            this.btnCancelar.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.btnCancelar.FlatAppearance.BorderSize = 0;
            this.btnCancelar.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnCancelar.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnCancelar.ImageKey = "Saida.png";
            this.btnCancelar.ImageList = this.imgLstControls;
            this.btnCancelar.Location = new System.Drawing.Point(728, 547);
            this.btnCancelar.Name = "btnCancelar";
            this.btnCancelar.Size = new System.Drawing.Size(63, 50);
            this.btnCancelar.TabIndex = 21;
            this.btnCancelar.Text = "Menu";
            this.btnCancelar.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.btnCancelar.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.btnCancelar.UseVisualStyleBackColor = false;
            this.btnCancelar.Click += new System.EventHandler(this.btnCancelar_Click);
            // 
            // btnGeneros
            // 
            this.btnGeneros.BackColor = System.Drawing.Color.Transparent;
            this.btnGeneros.BackgroundImage = global::Touch.Properties.Resources.greentable2;
            this.btnGeneros.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.btnGeneros.FlatAppearance.BorderSize = 0;
            this.btnGeneros.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnGeneros.Font = new System.Drawing.Font("Arial", 15.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnGeneros.Location = new System.Drawing.Point(685, 414);
            this.btnGeneros.Name = "btnGeneros";
            this.btnGeneros.Size = new System.Drawing.Size(50, 47);
            this.btnGeneros.TabIndex = 15;
            this.btnGeneros.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btnGeneros.UseVisualStyleBackColor = false;
            this.btnGeneros.Click += new System.EventHandler(this.btnGeneros_Click);
            // 
            // lblQtdeAdd
            // 
            this.lblQtdeAdd.AsDateTime = new System.DateTime(2019, 5, 14, 9, 56, 23, 425);
            this.lblQtdeAdd.AsDecimal = 1M;
            this.lblQtdeAdd.AsInt = 1;
            this.lblQtdeAdd.AutoFormat = false;
            this.lblQtdeAdd.AutoSelectNextControl = false;
            this.lblQtdeAdd.BackColor = System.Drawing.Color.Gainsboro;
            this.lblQtdeAdd.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.lblQtdeAdd.DestacaValorNegativo = false;
            this.lblQtdeAdd.Font = new System.Drawing.Font("Verdana", 18F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Italic))));
            this.lblQtdeAdd.ForeColor = System.Drawing.Color.Teal;
            this.lblQtdeAdd.Location = new System.Drawing.Point(460, 418);
            this.lblQtdeAdd.MaxLength = 15;
            this.lblQtdeAdd.Name = "lblQtdeAdd";
            this.lblQtdeAdd.ReadOnly = true;
            this.lblQtdeAdd.SelectedColor = System.Drawing.Color.Gainsboro;
            this.lblQtdeAdd.Size = new System.Drawing.Size(152, 37);
            this.lblQtdeAdd.TabIndex = 99;
            this.lblQtdeAdd.TabStop = false;
            this.lblQtdeAdd.Text = "1";
            this.lblQtdeAdd.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.lblQtdeAdd.UnSelectedColor = System.Drawing.Color.Gainsboro;
            this.lblQtdeAdd.MouseUp += new System.Windows.Forms.MouseEventHandler(this.lblQtdeAdd_MouseUp);
            // 
            // btnConsulta
            // 
            this.btnConsulta.AccessibleRole = System.Windows.Forms.AccessibleRole.None;
            this.btnConsulta.BackColor = System.Drawing.Color.Transparent;
            this.btnConsulta.BackgroundImage = global::Touch.Properties.Resources.botaoconsulta;
            this.btnConsulta.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.btnConsulta.FlatAppearance.BorderSize = 0;
            this.btnConsulta.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnConsulta.Font = new System.Drawing.Font("Microsoft Sans Serif", 14F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnConsulta.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.btnConsulta.ImageKey = "(none)";
            this.btnConsulta.Location = new System.Drawing.Point(741, 414);
            this.btnConsulta.Name = "btnConsulta";
            this.btnConsulta.Size = new System.Drawing.Size(50, 47);
            this.btnConsulta.TabIndex = 100;
            this.btnConsulta.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.btnConsulta.UseVisualStyleBackColor = false;
            this.btnConsulta.Click += new System.EventHandler(this.btnConsulta_Click);
            // 
            // frmPesquisaItem
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.ClientSize = new System.Drawing.Size(800, 600);
            this.Controls.Add(this.btnConsulta);
            this.Controls.Add(this.lblQtdeAdd);
            this.Controls.Add(this.btnDownPedido);
            this.Controls.Add(this.btnUpPedido);
            this.Controls.Add(this.btnDownProduto);
            this.Controls.Add(this.btnUpProduto);
            this.Controls.Add(this.btnDownGenero);
            this.Controls.Add(this.btnUpGenero);
            this.Controls.Add(this.lblIdent);
            this.Controls.Add(this.lblQtdeItens);
            this.Controls.Add(this.lblHorario);
            this.Controls.Add(this.lblDiaSemana);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.ListaPedido);
            this.Controls.Add(this.btnPesquisaCodBarras);
            this.Controls.Add(this.btnMontagem);
            this.Controls.Add(this.btnMontagemMais);
            this.Controls.Add(this.btnMontagemMenos);
            this.Controls.Add(this.btnLugar);
            this.Controls.Add(this.btnLugarMais);
            this.Controls.Add(this.btnLugarMenos);
            this.Controls.Add(this.listPesquisaGen);
            this.Controls.Add(this.btnObservacao);
            this.Controls.Add(this.btnApagaUltimo);
            this.Controls.Add(this.btnFecharPedido);
            this.Controls.Add(this.listPesquisaProd);
            this.Controls.Add(this.btnCancelar);
            this.Controls.Add(this.btnGeneros);
            this.DoubleBuffered = true;
            this.Name = "frmPesquisaItem";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "frmPesquisaItem";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.Load += new System.EventHandler(this.frmPesquisaItem_Load);
            this.Shown += new System.EventHandler(this.frmPesquisaItem_Shown_1);
            this.panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.picFotoCliente)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion

        private ImageList imageList1;
        private Draberix.Controls.talsatorListview listPesquisaGen;
        private Button btnGeneros;
        private Button btnCancelar;
        private Draberix.Controls.talsatorListview listPesquisaProd;
        private Button btnFecharPedido;
        private Button btnApagaUltimo;
        private ImageList imageList2;
        private Button btnObservacao;
        private Button btnLugarMais;
        private Button btnLugar;
        private Button btnMontagem;
        private Button btnMontagemMais;
        private Button btnMontagemMenos;
        private Timer timer1;
        private Button btnPesquisaCodBarras;
        private ColumnHeader colQtde;
        private ColumnHeader colCod;
        private ColumnHeader colDescricao;
        private ColumnHeader colLugar;
        private ColumnHeader colObs;
        private ListView ListaPedido;
        private ImageList imgListVendidos;
        private Button btnLugarMenos;
        private Label lblHorario;
        private Label lblDiaSemana;
        private Label label3;
        private Label label2;
        private Label lblGarcom;
        private Label lblMesa;
        private Label lblNomeGarcom;
        private Panel panel1;
        private ImageList imgLstControls;
        private ImageList imgListMontagem;
        private Label lblQtdeItens;
        private Label lblIdent;
        private Button btnUpGenero;
        private Button btnDownGenero;
        private Button btnDownProduto;
        private Button btnUpProduto;
        private Button btnDownPedido;
        private Button btnUpPedido;
        private PictureBox picFotoCliente;
        private Label lblNomeCliente;
        public Draberix.Controls.talsatorTextBox lblQtdeAdd;
        private Button btnConsulta;

    }
}
