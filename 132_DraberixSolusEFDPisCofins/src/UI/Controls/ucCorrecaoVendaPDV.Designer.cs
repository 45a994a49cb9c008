namespace Draberix.Solus.EFD.PisCofins.UI.Controls
{
    partial class ucCorrecaoVendaPDV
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ucCorrecaoVendaPDV));
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.pnlCSTCOFINS = new System.Windows.Forms.Panel();
            this.label5 = new System.Windows.Forms.Label();
            this.lblCodCSTCOFINS = new System.Windows.Forms.Label();
            this.lblCSTCOFINS = new System.Windows.Forms.Label();
            this.btnBuscaCSTCOFINS = new System.Windows.Forms.Button();
            this.txtIDCSTCOFINS = new Draberix.Controls.talsatorTextBox(this.components);
            this.pnlNATRECEITACOFINS = new System.Windows.Forms.Panel();
            this.label2 = new System.Windows.Forms.Label();
            this.lblCODNATRECEITACOFINS = new System.Windows.Forms.Label();
            this.lblNATRECEITACOFINS = new System.Windows.Forms.Label();
            this.btnBuscaNATRECEITACOFINS = new System.Windows.Forms.Button();
            this.txtCODNATRECEITACOFINS = new Draberix.Controls.talsatorTextBox(this.components);
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.pnlCSTPIS = new System.Windows.Forms.Panel();
            this.lblCstTipoPis = new System.Windows.Forms.Label();
            this.lblCodCSTPIS = new System.Windows.Forms.Label();
            this.lblCSTPIS = new System.Windows.Forms.Label();
            this.btnBuscaCSTPIS = new System.Windows.Forms.Button();
            this.txtIDCSTPIS = new Draberix.Controls.talsatorTextBox(this.components);
            this.pnlNATRECEITAPIS = new System.Windows.Forms.Panel();
            this.label7 = new System.Windows.Forms.Label();
            this.lblCODNATRECEITAPIS = new System.Windows.Forms.Label();
            this.lblNATRECEITAPIS = new System.Windows.Forms.Label();
            this.btnBuscaNATRECEITAPIS = new System.Windows.Forms.Button();
            this.txtCODNATRECEITAPIS = new Draberix.Controls.talsatorTextBox(this.components);
            this.pnlInfoBasica = new System.Windows.Forms.Panel();
            this.lblDetalheOperadorCaixa = new System.Windows.Forms.Label();
            this.lblDetalheCOO = new System.Windows.Forms.Label();
            this.txtCOO = new Draberix.Controls.talsatorTextBox(this.components);
            this.lblDetalheVlrTotal = new System.Windows.Forms.Label();
            this.txtVLRTOTAL = new Draberix.Controls.talsatorTextBox(this.components);
            this.lblDetalheDtMovto = new System.Windows.Forms.Label();
            this.txtDTMOVTO = new Draberix.Controls.talsatorTextBox(this.components);
            this.txtCODPDV = new Draberix.Controls.talsatorTextBox(this.components);
            this.lblDetalheCodPDV = new System.Windows.Forms.Label();
            this.txtOPERADOR = new Draberix.Controls.talsatorTextBox(this.components);
            this.pnlTIPOPRODUTO = new System.Windows.Forms.Panel();
            this.lblDescricaoTipoProduto = new System.Windows.Forms.Label();
            this.lblTIPOPRODUTO = new System.Windows.Forms.Label();
            this.txtIDTIPOPRODUTO = new Draberix.Controls.talsatorTextBox(this.components);
            this.btnBuscaTIPOPRODUTO = new System.Windows.Forms.Button();
            this.pnlUNIDADE = new System.Windows.Forms.Panel();
            this.txtIDUNIDADE = new Draberix.Controls.talsatorTextBox(this.components);
            this.label1 = new System.Windows.Forms.Label();
            this.lblUNIDADE = new System.Windows.Forms.Label();
            this.btnBuscaUNIDADE = new System.Windows.Forms.Button();
            this.pnlPRODUTO = new System.Windows.Forms.Panel();
            this.lblPRODUTOCODBARRA = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.lblPRODUTO = new System.Windows.Forms.Label();
            this.txtIDPRODUTO = new Draberix.Controls.talsatorTextBox(this.components);
            this.btnBuscaPRODUTO = new System.Windows.Forms.Button();
            this.btnBuscaID = new System.Windows.Forms.Button();
            this.lblDetalheID = new System.Windows.Forms.Label();
            this.txtID = new Draberix.Controls.talsatorTextBox(this.components);
            this.btnConfirmar = new System.Windows.Forms.Button();
            this.groupBox2.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.pnlCSTCOFINS.SuspendLayout();
            this.pnlNATRECEITACOFINS.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.pnlCSTPIS.SuspendLayout();
            this.pnlNATRECEITAPIS.SuspendLayout();
            this.pnlInfoBasica.SuspendLayout();
            this.pnlTIPOPRODUTO.SuspendLayout();
            this.pnlUNIDADE.SuspendLayout();
            this.pnlPRODUTO.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.groupBox3);
            this.groupBox2.Controls.Add(this.groupBox1);
            this.groupBox2.Controls.Add(this.pnlInfoBasica);
            this.groupBox2.Controls.Add(this.pnlTIPOPRODUTO);
            this.groupBox2.Controls.Add(this.pnlUNIDADE);
            this.groupBox2.Controls.Add(this.pnlPRODUTO);
            this.groupBox2.Controls.Add(this.btnBuscaID);
            this.groupBox2.Controls.Add(this.lblDetalheID);
            this.groupBox2.Controls.Add(this.txtID);
            this.groupBox2.Location = new System.Drawing.Point(4, 4);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(665, 379);
            this.groupBox2.TabIndex = 0;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Venda Item";
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.pnlCSTCOFINS);
            this.groupBox3.Controls.Add(this.pnlNATRECEITACOFINS);
            this.groupBox3.Location = new System.Drawing.Point(5, 247);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(359, 125);
            this.groupBox3.TabIndex = 6;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "COFINS";
            // 
            // pnlCSTCOFINS
            // 
            this.pnlCSTCOFINS.Controls.Add(this.label5);
            this.pnlCSTCOFINS.Controls.Add(this.lblCodCSTCOFINS);
            this.pnlCSTCOFINS.Controls.Add(this.lblCSTCOFINS);
            this.pnlCSTCOFINS.Controls.Add(this.btnBuscaCSTCOFINS);
            this.pnlCSTCOFINS.Controls.Add(this.txtIDCSTCOFINS);
            this.pnlCSTCOFINS.Location = new System.Drawing.Point(4, 16);
            this.pnlCSTCOFINS.Name = "pnlCSTCOFINS";
            this.pnlCSTCOFINS.Size = new System.Drawing.Size(351, 50);
            this.pnlCSTCOFINS.TabIndex = 0;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(2, 3);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(31, 13);
            this.label5.TabIndex = 0;
            this.label5.Text = "CST:";
            // 
            // lblCodCSTCOFINS
            // 
            this.lblCodCSTCOFINS.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lblCodCSTCOFINS.Location = new System.Drawing.Point(87, 24);
            this.lblCodCSTCOFINS.Name = "lblCodCSTCOFINS";
            this.lblCodCSTCOFINS.Size = new System.Drawing.Size(31, 18);
            this.lblCodCSTCOFINS.TabIndex = 3;
            this.lblCodCSTCOFINS.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblCSTCOFINS
            // 
            this.lblCSTCOFINS.BackColor = System.Drawing.SystemColors.ButtonFace;
            this.lblCSTCOFINS.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lblCSTCOFINS.Location = new System.Drawing.Point(120, 24);
            this.lblCSTCOFINS.Name = "lblCSTCOFINS";
            this.lblCSTCOFINS.Size = new System.Drawing.Size(224, 18);
            this.lblCSTCOFINS.TabIndex = 4;
            // 
            // btnBuscaCSTCOFINS
            // 
            this.btnBuscaCSTCOFINS.Image = ((System.Drawing.Image)(resources.GetObject("btnBuscaCSTCOFINS.Image")));
            this.btnBuscaCSTCOFINS.Location = new System.Drawing.Point(58, 20);
            this.btnBuscaCSTCOFINS.Name = "btnBuscaCSTCOFINS";
            this.btnBuscaCSTCOFINS.Size = new System.Drawing.Size(26, 23);
            this.btnBuscaCSTCOFINS.TabIndex = 2;
            this.btnBuscaCSTCOFINS.UseVisualStyleBackColor = true;
            this.btnBuscaCSTCOFINS.Click += new System.EventHandler(this.btnBuscaCSTCOFINS_Click);
            // 
            // txtIDCSTCOFINS
            // 
            this.txtIDCSTCOFINS.AsDateTime = new System.DateTime(2012, 1, 4, 13, 23, 29, 225);
            this.txtIDCSTCOFINS.AsDecimal = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.txtIDCSTCOFINS.AutoSelectNextControl = false;
            this.txtIDCSTCOFINS.AutoTypeValue = Draberix.Controls.enmAutoTypeValue.tvInteger;
            this.txtIDCSTCOFINS.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            this.txtIDCSTCOFINS.DestacaValorNegativo = false;
            this.txtIDCSTCOFINS.Location = new System.Drawing.Point(6, 22);
            this.txtIDCSTCOFINS.MaxLength = 10;
            this.txtIDCSTCOFINS.Name = "txtIDCSTCOFINS";
            this.txtIDCSTCOFINS.SelectedColor = System.Drawing.SystemColors.Info;
            this.txtIDCSTCOFINS.Size = new System.Drawing.Size(51, 20);
            this.txtIDCSTCOFINS.TabIndex = 1;
            this.txtIDCSTCOFINS.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.txtIDCSTCOFINS.UnSelectedColor = System.Drawing.SystemColors.Window;
            this.txtIDCSTCOFINS.TextChanged += new System.EventHandler(this.txtIDCSTCOFINS_TextChanged);
            this.txtIDCSTCOFINS.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtIDCSTCOFINS_KeyDown);
            this.txtIDCSTCOFINS.Leave += new System.EventHandler(this.txtIDCSTCOFINS_Leave);
            // 
            // pnlNATRECEITACOFINS
            // 
            this.pnlNATRECEITACOFINS.Controls.Add(this.label2);
            this.pnlNATRECEITACOFINS.Controls.Add(this.lblCODNATRECEITACOFINS);
            this.pnlNATRECEITACOFINS.Controls.Add(this.lblNATRECEITACOFINS);
            this.pnlNATRECEITACOFINS.Controls.Add(this.btnBuscaNATRECEITACOFINS);
            this.pnlNATRECEITACOFINS.Controls.Add(this.txtCODNATRECEITACOFINS);
            this.pnlNATRECEITACOFINS.Location = new System.Drawing.Point(4, 68);
            this.pnlNATRECEITACOFINS.Name = "pnlNATRECEITACOFINS";
            this.pnlNATRECEITACOFINS.Size = new System.Drawing.Size(353, 50);
            this.pnlNATRECEITACOFINS.TabIndex = 1;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(2, 3);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(108, 13);
            this.label2.TabIndex = 0;
            this.label2.Text = "Natureza da Receita:";
            // 
            // lblCODNATRECEITACOFINS
            // 
            this.lblCODNATRECEITACOFINS.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lblCODNATRECEITACOFINS.Location = new System.Drawing.Point(87, 24);
            this.lblCODNATRECEITACOFINS.Name = "lblCODNATRECEITACOFINS";
            this.lblCODNATRECEITACOFINS.Size = new System.Drawing.Size(31, 18);
            this.lblCODNATRECEITACOFINS.TabIndex = 3;
            this.lblCODNATRECEITACOFINS.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblNATRECEITACOFINS
            // 
            this.lblNATRECEITACOFINS.BackColor = System.Drawing.SystemColors.ButtonFace;
            this.lblNATRECEITACOFINS.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lblNATRECEITACOFINS.Location = new System.Drawing.Point(120, 24);
            this.lblNATRECEITACOFINS.Name = "lblNATRECEITACOFINS";
            this.lblNATRECEITACOFINS.Size = new System.Drawing.Size(224, 18);
            this.lblNATRECEITACOFINS.TabIndex = 4;
            // 
            // btnBuscaNATRECEITACOFINS
            // 
            this.btnBuscaNATRECEITACOFINS.Image = ((System.Drawing.Image)(resources.GetObject("btnBuscaNATRECEITACOFINS.Image")));
            this.btnBuscaNATRECEITACOFINS.Location = new System.Drawing.Point(58, 20);
            this.btnBuscaNATRECEITACOFINS.Name = "btnBuscaNATRECEITACOFINS";
            this.btnBuscaNATRECEITACOFINS.Size = new System.Drawing.Size(26, 23);
            this.btnBuscaNATRECEITACOFINS.TabIndex = 2;
            this.btnBuscaNATRECEITACOFINS.UseVisualStyleBackColor = true;
            this.btnBuscaNATRECEITACOFINS.Click += new System.EventHandler(this.btnBuscaNATRECEITACOFINS_Click);
            // 
            // txtCODNATRECEITACOFINS
            // 
            this.txtCODNATRECEITACOFINS.AsDateTime = new System.DateTime(2012, 1, 4, 13, 23, 29, 240);
            this.txtCODNATRECEITACOFINS.AsDecimal = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.txtCODNATRECEITACOFINS.AutoSelectNextControl = false;
            this.txtCODNATRECEITACOFINS.AutoTypeValue = Draberix.Controls.enmAutoTypeValue.tvInteger;
            this.txtCODNATRECEITACOFINS.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            this.txtCODNATRECEITACOFINS.DestacaValorNegativo = false;
            this.txtCODNATRECEITACOFINS.Location = new System.Drawing.Point(5, 22);
            this.txtCODNATRECEITACOFINS.MaxLength = 10;
            this.txtCODNATRECEITACOFINS.Name = "txtCODNATRECEITACOFINS";
            this.txtCODNATRECEITACOFINS.SelectedColor = System.Drawing.SystemColors.Info;
            this.txtCODNATRECEITACOFINS.Size = new System.Drawing.Size(52, 20);
            this.txtCODNATRECEITACOFINS.TabIndex = 1;
            this.txtCODNATRECEITACOFINS.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.txtCODNATRECEITACOFINS.UnSelectedColor = System.Drawing.SystemColors.Window;
            this.txtCODNATRECEITACOFINS.TextChanged += new System.EventHandler(this.txtCODNATRECEITACOFINS_TextChanged);
            this.txtCODNATRECEITACOFINS.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtCODNATRECEITACOFINS_KeyDown);
            this.txtCODNATRECEITACOFINS.Leave += new System.EventHandler(this.txtCODNATRECEITACOFINS_Leave);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.pnlCSTPIS);
            this.groupBox1.Controls.Add(this.pnlNATRECEITAPIS);
            this.groupBox1.Location = new System.Drawing.Point(5, 118);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(359, 125);
            this.groupBox1.TabIndex = 5;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "PIS";
            // 
            // pnlCSTPIS
            // 
            this.pnlCSTPIS.Controls.Add(this.lblCstTipoPis);
            this.pnlCSTPIS.Controls.Add(this.lblCodCSTPIS);
            this.pnlCSTPIS.Controls.Add(this.lblCSTPIS);
            this.pnlCSTPIS.Controls.Add(this.btnBuscaCSTPIS);
            this.pnlCSTPIS.Controls.Add(this.txtIDCSTPIS);
            this.pnlCSTPIS.Location = new System.Drawing.Point(4, 16);
            this.pnlCSTPIS.Name = "pnlCSTPIS";
            this.pnlCSTPIS.Size = new System.Drawing.Size(351, 50);
            this.pnlCSTPIS.TabIndex = 0;
            // 
            // lblCstTipoPis
            // 
            this.lblCstTipoPis.AutoSize = true;
            this.lblCstTipoPis.Location = new System.Drawing.Point(3, 3);
            this.lblCstTipoPis.Name = "lblCstTipoPis";
            this.lblCstTipoPis.Size = new System.Drawing.Size(31, 13);
            this.lblCstTipoPis.TabIndex = 0;
            this.lblCstTipoPis.Text = "CST:";
            // 
            // lblCodCSTPIS
            // 
            this.lblCodCSTPIS.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lblCodCSTPIS.Location = new System.Drawing.Point(87, 24);
            this.lblCodCSTPIS.Name = "lblCodCSTPIS";
            this.lblCodCSTPIS.Size = new System.Drawing.Size(31, 18);
            this.lblCodCSTPIS.TabIndex = 3;
            this.lblCodCSTPIS.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblCSTPIS
            // 
            this.lblCSTPIS.BackColor = System.Drawing.SystemColors.ButtonFace;
            this.lblCSTPIS.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lblCSTPIS.Location = new System.Drawing.Point(120, 24);
            this.lblCSTPIS.Name = "lblCSTPIS";
            this.lblCSTPIS.Size = new System.Drawing.Size(223, 18);
            this.lblCSTPIS.TabIndex = 4;
            // 
            // btnBuscaCSTPIS
            // 
            this.btnBuscaCSTPIS.Image = ((System.Drawing.Image)(resources.GetObject("btnBuscaCSTPIS.Image")));
            this.btnBuscaCSTPIS.Location = new System.Drawing.Point(58, 20);
            this.btnBuscaCSTPIS.Name = "btnBuscaCSTPIS";
            this.btnBuscaCSTPIS.Size = new System.Drawing.Size(26, 23);
            this.btnBuscaCSTPIS.TabIndex = 2;
            this.btnBuscaCSTPIS.UseVisualStyleBackColor = true;
            this.btnBuscaCSTPIS.Click += new System.EventHandler(this.btnBuscaCSTPIS_Click_1);
            // 
            // txtIDCSTPIS
            // 
            this.txtIDCSTPIS.AsDateTime = new System.DateTime(2012, 1, 4, 13, 23, 29, 270);
            this.txtIDCSTPIS.AsDecimal = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.txtIDCSTPIS.AutoSelectNextControl = false;
            this.txtIDCSTPIS.AutoTypeValue = Draberix.Controls.enmAutoTypeValue.tvInteger;
            this.txtIDCSTPIS.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            this.txtIDCSTPIS.DestacaValorNegativo = false;
            this.txtIDCSTPIS.Location = new System.Drawing.Point(6, 22);
            this.txtIDCSTPIS.MaxLength = 10;
            this.txtIDCSTPIS.Name = "txtIDCSTPIS";
            this.txtIDCSTPIS.SelectedColor = System.Drawing.SystemColors.Info;
            this.txtIDCSTPIS.Size = new System.Drawing.Size(51, 20);
            this.txtIDCSTPIS.TabIndex = 1;
            this.txtIDCSTPIS.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.txtIDCSTPIS.UnSelectedColor = System.Drawing.SystemColors.Window;
            this.txtIDCSTPIS.TextChanged += new System.EventHandler(this.txtIDCSTPIS_TextChanged);
            this.txtIDCSTPIS.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtIDCSTPIS_KeyDown);
            this.txtIDCSTPIS.Leave += new System.EventHandler(this.txtIDCSTPIS_Leave);
            // 
            // pnlNATRECEITAPIS
            // 
            this.pnlNATRECEITAPIS.Controls.Add(this.label7);
            this.pnlNATRECEITAPIS.Controls.Add(this.lblCODNATRECEITAPIS);
            this.pnlNATRECEITAPIS.Controls.Add(this.lblNATRECEITAPIS);
            this.pnlNATRECEITAPIS.Controls.Add(this.btnBuscaNATRECEITAPIS);
            this.pnlNATRECEITAPIS.Controls.Add(this.txtCODNATRECEITAPIS);
            this.pnlNATRECEITAPIS.Location = new System.Drawing.Point(4, 68);
            this.pnlNATRECEITAPIS.Name = "pnlNATRECEITAPIS";
            this.pnlNATRECEITAPIS.Size = new System.Drawing.Size(351, 50);
            this.pnlNATRECEITAPIS.TabIndex = 1;
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(3, 3);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(108, 13);
            this.label7.TabIndex = 0;
            this.label7.Text = "Natureza da Receita:";
            // 
            // lblCODNATRECEITAPIS
            // 
            this.lblCODNATRECEITAPIS.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lblCODNATRECEITAPIS.Location = new System.Drawing.Point(87, 24);
            this.lblCODNATRECEITAPIS.Name = "lblCODNATRECEITAPIS";
            this.lblCODNATRECEITAPIS.Size = new System.Drawing.Size(31, 18);
            this.lblCODNATRECEITAPIS.TabIndex = 3;
            this.lblCODNATRECEITAPIS.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblNATRECEITAPIS
            // 
            this.lblNATRECEITAPIS.BackColor = System.Drawing.SystemColors.ButtonFace;
            this.lblNATRECEITAPIS.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lblNATRECEITAPIS.Location = new System.Drawing.Point(120, 24);
            this.lblNATRECEITAPIS.Name = "lblNATRECEITAPIS";
            this.lblNATRECEITAPIS.Size = new System.Drawing.Size(223, 18);
            this.lblNATRECEITAPIS.TabIndex = 4;
            // 
            // btnBuscaNATRECEITAPIS
            // 
            this.btnBuscaNATRECEITAPIS.Image = ((System.Drawing.Image)(resources.GetObject("btnBuscaNATRECEITAPIS.Image")));
            this.btnBuscaNATRECEITAPIS.Location = new System.Drawing.Point(58, 19);
            this.btnBuscaNATRECEITAPIS.Name = "btnBuscaNATRECEITAPIS";
            this.btnBuscaNATRECEITAPIS.Size = new System.Drawing.Size(26, 23);
            this.btnBuscaNATRECEITAPIS.TabIndex = 2;
            this.btnBuscaNATRECEITAPIS.UseVisualStyleBackColor = true;
            this.btnBuscaNATRECEITAPIS.Click += new System.EventHandler(this.btnBuscaNATRECEITAPIS_Click);
            // 
            // txtCODNATRECEITAPIS
            // 
            this.txtCODNATRECEITAPIS.AsDateTime = new System.DateTime(2012, 1, 4, 13, 23, 29, 286);
            this.txtCODNATRECEITAPIS.AsDecimal = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.txtCODNATRECEITAPIS.AutoSelectNextControl = false;
            this.txtCODNATRECEITAPIS.AutoTypeValue = Draberix.Controls.enmAutoTypeValue.tvInteger;
            this.txtCODNATRECEITAPIS.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            this.txtCODNATRECEITAPIS.DestacaValorNegativo = false;
            this.txtCODNATRECEITAPIS.Location = new System.Drawing.Point(6, 22);
            this.txtCODNATRECEITAPIS.MaxLength = 10;
            this.txtCODNATRECEITAPIS.Name = "txtCODNATRECEITAPIS";
            this.txtCODNATRECEITAPIS.SelectedColor = System.Drawing.SystemColors.Info;
            this.txtCODNATRECEITAPIS.Size = new System.Drawing.Size(51, 20);
            this.txtCODNATRECEITAPIS.TabIndex = 1;
            this.txtCODNATRECEITAPIS.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.txtCODNATRECEITAPIS.UnSelectedColor = System.Drawing.SystemColors.Window;
            this.txtCODNATRECEITAPIS.TextChanged += new System.EventHandler(this.txtCODNATRECEITAPIS_TextChanged);
            this.txtCODNATRECEITAPIS.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtCODNATRECEITAPIS_KeyDown);
            this.txtCODNATRECEITAPIS.Leave += new System.EventHandler(this.txtCODNATRECEITAPIS_Leave);
            // 
            // pnlInfoBasica
            // 
            this.pnlInfoBasica.Controls.Add(this.lblDetalheOperadorCaixa);
            this.pnlInfoBasica.Controls.Add(this.lblDetalheCOO);
            this.pnlInfoBasica.Controls.Add(this.txtCOO);
            this.pnlInfoBasica.Controls.Add(this.lblDetalheVlrTotal);
            this.pnlInfoBasica.Controls.Add(this.txtVLRTOTAL);
            this.pnlInfoBasica.Controls.Add(this.lblDetalheDtMovto);
            this.pnlInfoBasica.Controls.Add(this.txtDTMOVTO);
            this.pnlInfoBasica.Controls.Add(this.txtCODPDV);
            this.pnlInfoBasica.Controls.Add(this.lblDetalheCodPDV);
            this.pnlInfoBasica.Controls.Add(this.txtOPERADOR);
            this.pnlInfoBasica.Location = new System.Drawing.Point(179, 14);
            this.pnlInfoBasica.Name = "pnlInfoBasica";
            this.pnlInfoBasica.Size = new System.Drawing.Size(480, 47);
            this.pnlInfoBasica.TabIndex = 3;
            // 
            // lblDetalheOperadorCaixa
            // 
            this.lblDetalheOperadorCaixa.AutoSize = true;
            this.lblDetalheOperadorCaixa.Location = new System.Drawing.Point(52, 6);
            this.lblDetalheOperadorCaixa.Name = "lblDetalheOperadorCaixa";
            this.lblDetalheOperadorCaixa.Size = new System.Drawing.Size(98, 13);
            this.lblDetalheOperadorCaixa.TabIndex = 2;
            this.lblDetalheOperadorCaixa.Text = "Operador de Caixa:";
            // 
            // lblDetalheCOO
            // 
            this.lblDetalheCOO.AutoSize = true;
            this.lblDetalheCOO.Location = new System.Drawing.Point(237, 5);
            this.lblDetalheCOO.Name = "lblDetalheCOO";
            this.lblDetalheCOO.Size = new System.Drawing.Size(60, 13);
            this.lblDetalheCOO.TabIndex = 4;
            this.lblDetalheCOO.Text = "Nr. Cupom:";
            // 
            // txtCOO
            // 
            this.txtCOO.AsDateTime = new System.DateTime(2012, 1, 4, 13, 23, 29, 286);
            this.txtCOO.AsDecimal = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.txtCOO.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            this.txtCOO.DestacaValorNegativo = false;
            this.txtCOO.Enabled = false;
            this.txtCOO.Location = new System.Drawing.Point(240, 21);
            this.txtCOO.Name = "txtCOO";
            this.txtCOO.SelectedColor = System.Drawing.SystemColors.Info;
            this.txtCOO.Size = new System.Drawing.Size(72, 20);
            this.txtCOO.TabIndex = 5;
            this.txtCOO.UnSelectedColor = System.Drawing.SystemColors.Window;
            // 
            // lblDetalheVlrTotal
            // 
            this.lblDetalheVlrTotal.AutoSize = true;
            this.lblDetalheVlrTotal.Location = new System.Drawing.Point(315, 5);
            this.lblDetalheVlrTotal.Name = "lblDetalheVlrTotal";
            this.lblDetalheVlrTotal.Size = new System.Drawing.Size(68, 13);
            this.lblDetalheVlrTotal.TabIndex = 6;
            this.lblDetalheVlrTotal.Text = "Valor Venda:";
            // 
            // txtVLRTOTAL
            // 
            this.txtVLRTOTAL.AsDateTime = new System.DateTime(2012, 1, 4, 13, 23, 29, 301);
            this.txtVLRTOTAL.AsDecimal = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.txtVLRTOTAL.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            this.txtVLRTOTAL.DestacaValorNegativo = false;
            this.txtVLRTOTAL.Enabled = false;
            this.txtVLRTOTAL.Location = new System.Drawing.Point(318, 21);
            this.txtVLRTOTAL.Name = "txtVLRTOTAL";
            this.txtVLRTOTAL.SelectedColor = System.Drawing.SystemColors.Info;
            this.txtVLRTOTAL.Size = new System.Drawing.Size(72, 20);
            this.txtVLRTOTAL.TabIndex = 7;
            this.txtVLRTOTAL.UnSelectedColor = System.Drawing.SystemColors.Window;
            // 
            // lblDetalheDtMovto
            // 
            this.lblDetalheDtMovto.AutoSize = true;
            this.lblDetalheDtMovto.Location = new System.Drawing.Point(393, 6);
            this.lblDetalheDtMovto.Name = "lblDetalheDtMovto";
            this.lblDetalheDtMovto.Size = new System.Drawing.Size(57, 13);
            this.lblDetalheDtMovto.TabIndex = 8;
            this.lblDetalheDtMovto.Text = "Dt. Movto:";
            // 
            // txtDTMOVTO
            // 
            this.txtDTMOVTO.AsDateTime = new System.DateTime(2012, 1, 4, 13, 23, 29, 301);
            this.txtDTMOVTO.AsDecimal = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.txtDTMOVTO.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            this.txtDTMOVTO.DestacaValorNegativo = false;
            this.txtDTMOVTO.Enabled = false;
            this.txtDTMOVTO.Location = new System.Drawing.Point(396, 21);
            this.txtDTMOVTO.Name = "txtDTMOVTO";
            this.txtDTMOVTO.SelectedColor = System.Drawing.SystemColors.Info;
            this.txtDTMOVTO.Size = new System.Drawing.Size(69, 20);
            this.txtDTMOVTO.TabIndex = 9;
            this.txtDTMOVTO.UnSelectedColor = System.Drawing.SystemColors.Window;
            // 
            // txtCODPDV
            // 
            this.txtCODPDV.AsDateTime = new System.DateTime(2012, 1, 4, 13, 23, 29, 301);
            this.txtCODPDV.AsDecimal = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.txtCODPDV.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            this.txtCODPDV.DestacaValorNegativo = false;
            this.txtCODPDV.Enabled = false;
            this.txtCODPDV.Location = new System.Drawing.Point(6, 22);
            this.txtCODPDV.Name = "txtCODPDV";
            this.txtCODPDV.SelectedColor = System.Drawing.SystemColors.Info;
            this.txtCODPDV.Size = new System.Drawing.Size(43, 20);
            this.txtCODPDV.TabIndex = 1;
            this.txtCODPDV.UnSelectedColor = System.Drawing.SystemColors.Window;
            // 
            // lblDetalheCodPDV
            // 
            this.lblDetalheCodPDV.AutoSize = true;
            this.lblDetalheCodPDV.Location = new System.Drawing.Point(3, 6);
            this.lblDetalheCodPDV.Name = "lblDetalheCodPDV";
            this.lblDetalheCodPDV.Size = new System.Drawing.Size(32, 13);
            this.lblDetalheCodPDV.TabIndex = 0;
            this.lblDetalheCodPDV.Text = "PDV:";
            // 
            // txtOPERADOR
            // 
            this.txtOPERADOR.AsDateTime = new System.DateTime(2012, 1, 4, 13, 23, 29, 316);
            this.txtOPERADOR.AsDecimal = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.txtOPERADOR.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            this.txtOPERADOR.DestacaValorNegativo = false;
            this.txtOPERADOR.Enabled = false;
            this.txtOPERADOR.Location = new System.Drawing.Point(55, 22);
            this.txtOPERADOR.Name = "txtOPERADOR";
            this.txtOPERADOR.SelectedColor = System.Drawing.SystemColors.Info;
            this.txtOPERADOR.Size = new System.Drawing.Size(179, 20);
            this.txtOPERADOR.TabIndex = 3;
            this.txtOPERADOR.UnSelectedColor = System.Drawing.SystemColors.Window;
            // 
            // pnlTIPOPRODUTO
            // 
            this.pnlTIPOPRODUTO.Controls.Add(this.lblDescricaoTipoProduto);
            this.pnlTIPOPRODUTO.Controls.Add(this.lblTIPOPRODUTO);
            this.pnlTIPOPRODUTO.Controls.Add(this.txtIDTIPOPRODUTO);
            this.pnlTIPOPRODUTO.Controls.Add(this.btnBuscaTIPOPRODUTO);
            this.pnlTIPOPRODUTO.Location = new System.Drawing.Point(370, 186);
            this.pnlTIPOPRODUTO.Name = "pnlTIPOPRODUTO";
            this.pnlTIPOPRODUTO.Size = new System.Drawing.Size(287, 50);
            this.pnlTIPOPRODUTO.TabIndex = 8;
            // 
            // lblDescricaoTipoProduto
            // 
            this.lblDescricaoTipoProduto.AutoSize = true;
            this.lblDescricaoTipoProduto.Location = new System.Drawing.Point(2, 4);
            this.lblDescricaoTipoProduto.Name = "lblDescricaoTipoProduto";
            this.lblDescricaoTipoProduto.Size = new System.Drawing.Size(86, 13);
            this.lblDescricaoTipoProduto.TabIndex = 0;
            this.lblDescricaoTipoProduto.Text = "Tipo do Produto:";
            // 
            // lblTIPOPRODUTO
            // 
            this.lblTIPOPRODUTO.BackColor = System.Drawing.SystemColors.ButtonFace;
            this.lblTIPOPRODUTO.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lblTIPOPRODUTO.Location = new System.Drawing.Point(87, 29);
            this.lblTIPOPRODUTO.Name = "lblTIPOPRODUTO";
            this.lblTIPOPRODUTO.Size = new System.Drawing.Size(189, 16);
            this.lblTIPOPRODUTO.TabIndex = 3;
            // 
            // txtIDTIPOPRODUTO
            // 
            this.txtIDTIPOPRODUTO.AsDateTime = new System.DateTime(2012, 1, 4, 13, 23, 29, 316);
            this.txtIDTIPOPRODUTO.AsDecimal = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.txtIDTIPOPRODUTO.AutoSelectNextControl = false;
            this.txtIDTIPOPRODUTO.AutoTypeValue = Draberix.Controls.enmAutoTypeValue.tvInteger;
            this.txtIDTIPOPRODUTO.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            this.txtIDTIPOPRODUTO.DestacaValorNegativo = false;
            this.txtIDTIPOPRODUTO.Location = new System.Drawing.Point(5, 25);
            this.txtIDTIPOPRODUTO.MaxLength = 10;
            this.txtIDTIPOPRODUTO.Name = "txtIDTIPOPRODUTO";
            this.txtIDTIPOPRODUTO.SelectedColor = System.Drawing.SystemColors.Info;
            this.txtIDTIPOPRODUTO.Size = new System.Drawing.Size(51, 20);
            this.txtIDTIPOPRODUTO.TabIndex = 1;
            this.txtIDTIPOPRODUTO.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.txtIDTIPOPRODUTO.UnSelectedColor = System.Drawing.SystemColors.Window;
            this.txtIDTIPOPRODUTO.TextChanged += new System.EventHandler(this.txtIDTIPOPRODUTO_TextChanged);
            this.txtIDTIPOPRODUTO.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtIDTIPOPRODUTO_KeyDown);
            this.txtIDTIPOPRODUTO.Leave += new System.EventHandler(this.txtIDTIPOPRODUTO_Leave);
            // 
            // btnBuscaTIPOPRODUTO
            // 
            this.btnBuscaTIPOPRODUTO.Image = ((System.Drawing.Image)(resources.GetObject("btnBuscaTIPOPRODUTO.Image")));
            this.btnBuscaTIPOPRODUTO.Location = new System.Drawing.Point(58, 22);
            this.btnBuscaTIPOPRODUTO.Name = "btnBuscaTIPOPRODUTO";
            this.btnBuscaTIPOPRODUTO.Size = new System.Drawing.Size(26, 23);
            this.btnBuscaTIPOPRODUTO.TabIndex = 2;
            this.btnBuscaTIPOPRODUTO.UseVisualStyleBackColor = true;
            this.btnBuscaTIPOPRODUTO.Click += new System.EventHandler(this.btnBuscaTIPOPRODUTO_Click);
            // 
            // pnlUNIDADE
            // 
            this.pnlUNIDADE.Controls.Add(this.txtIDUNIDADE);
            this.pnlUNIDADE.Controls.Add(this.label1);
            this.pnlUNIDADE.Controls.Add(this.lblUNIDADE);
            this.pnlUNIDADE.Controls.Add(this.btnBuscaUNIDADE);
            this.pnlUNIDADE.Location = new System.Drawing.Point(370, 134);
            this.pnlUNIDADE.Name = "pnlUNIDADE";
            this.pnlUNIDADE.Size = new System.Drawing.Size(290, 50);
            this.pnlUNIDADE.TabIndex = 7;
            // 
            // txtIDUNIDADE
            // 
            this.txtIDUNIDADE.AsDateTime = new System.DateTime(2012, 1, 4, 13, 23, 29, 331);
            this.txtIDUNIDADE.AsDecimal = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.txtIDUNIDADE.AutoSelectNextControl = false;
            this.txtIDUNIDADE.AutoTypeValue = Draberix.Controls.enmAutoTypeValue.tvString;
            this.txtIDUNIDADE.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            this.txtIDUNIDADE.DestacaValorNegativo = false;
            this.txtIDUNIDADE.Location = new System.Drawing.Point(4, 23);
            this.txtIDUNIDADE.MaxLength = 3;
            this.txtIDUNIDADE.Name = "txtIDUNIDADE";
            this.txtIDUNIDADE.SelectedColor = System.Drawing.SystemColors.Info;
            this.txtIDUNIDADE.Size = new System.Drawing.Size(52, 20);
            this.txtIDUNIDADE.TabIndex = 1;
            this.txtIDUNIDADE.UnSelectedColor = System.Drawing.SystemColors.Window;
            this.txtIDUNIDADE.TextChanged += new System.EventHandler(this.txtIDUNIDADE_TextChanged);
            this.txtIDUNIDADE.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtIDUNIDADE_KeyDown);
            this.txtIDUNIDADE.Leave += new System.EventHandler(this.txtIDUNIDADE_Leave);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(3, 5);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(50, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "Unidade:";
            // 
            // lblUNIDADE
            // 
            this.lblUNIDADE.BackColor = System.Drawing.SystemColors.ButtonFace;
            this.lblUNIDADE.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lblUNIDADE.Location = new System.Drawing.Point(87, 27);
            this.lblUNIDADE.Name = "lblUNIDADE";
            this.lblUNIDADE.Size = new System.Drawing.Size(189, 16);
            this.lblUNIDADE.TabIndex = 3;
            // 
            // btnBuscaUNIDADE
            // 
            this.btnBuscaUNIDADE.Image = ((System.Drawing.Image)(resources.GetObject("btnBuscaUNIDADE.Image")));
            this.btnBuscaUNIDADE.Location = new System.Drawing.Point(58, 20);
            this.btnBuscaUNIDADE.Name = "btnBuscaUNIDADE";
            this.btnBuscaUNIDADE.Size = new System.Drawing.Size(26, 23);
            this.btnBuscaUNIDADE.TabIndex = 2;
            this.btnBuscaUNIDADE.UseVisualStyleBackColor = true;
            this.btnBuscaUNIDADE.Click += new System.EventHandler(this.btnBuscaUNIDADE_Click);
            // 
            // pnlPRODUTO
            // 
            this.pnlPRODUTO.Controls.Add(this.lblPRODUTOCODBARRA);
            this.pnlPRODUTO.Controls.Add(this.label3);
            this.pnlPRODUTO.Controls.Add(this.lblPRODUTO);
            this.pnlPRODUTO.Controls.Add(this.txtIDPRODUTO);
            this.pnlPRODUTO.Controls.Add(this.btnBuscaPRODUTO);
            this.pnlPRODUTO.Location = new System.Drawing.Point(6, 67);
            this.pnlPRODUTO.Name = "pnlPRODUTO";
            this.pnlPRODUTO.Size = new System.Drawing.Size(653, 47);
            this.pnlPRODUTO.TabIndex = 4;
            // 
            // lblPRODUTOCODBARRA
            // 
            this.lblPRODUTOCODBARRA.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lblPRODUTOCODBARRA.Location = new System.Drawing.Point(96, 22);
            this.lblPRODUTOCODBARRA.Name = "lblPRODUTOCODBARRA";
            this.lblPRODUTOCODBARRA.Size = new System.Drawing.Size(157, 20);
            this.lblPRODUTOCODBARRA.TabIndex = 3;
            this.lblPRODUTOCODBARRA.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(4, 4);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(47, 13);
            this.label3.TabIndex = 0;
            this.label3.Text = "Produto:";
            // 
            // lblPRODUTO
            // 
            this.lblPRODUTO.BackColor = System.Drawing.SystemColors.ButtonFace;
            this.lblPRODUTO.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lblPRODUTO.Location = new System.Drawing.Point(259, 22);
            this.lblPRODUTO.Name = "lblPRODUTO";
            this.lblPRODUTO.Size = new System.Drawing.Size(381, 20);
            this.lblPRODUTO.TabIndex = 4;
            // 
            // txtIDPRODUTO
            // 
            this.txtIDPRODUTO.AsDateTime = new System.DateTime(2012, 1, 4, 13, 23, 29, 346);
            this.txtIDPRODUTO.AsDecimal = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.txtIDPRODUTO.AutoSelectNextControl = false;
            this.txtIDPRODUTO.AutoTypeValue = Draberix.Controls.enmAutoTypeValue.tvInteger;
            this.txtIDPRODUTO.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            this.txtIDPRODUTO.DestacaValorNegativo = false;
            this.txtIDPRODUTO.Location = new System.Drawing.Point(7, 22);
            this.txtIDPRODUTO.MaxLength = 15;
            this.txtIDPRODUTO.Name = "txtIDPRODUTO";
            this.txtIDPRODUTO.SelectedColor = System.Drawing.SystemColors.Info;
            this.txtIDPRODUTO.Size = new System.Drawing.Size(52, 20);
            this.txtIDPRODUTO.TabIndex = 1;
            this.txtIDPRODUTO.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.txtIDPRODUTO.UnSelectedColor = System.Drawing.SystemColors.Window;
            this.txtIDPRODUTO.TextChanged += new System.EventHandler(this.txtIDPRODUTO_TextChanged);
            this.txtIDPRODUTO.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtIDPRODUTO_KeyDown);
            this.txtIDPRODUTO.Leave += new System.EventHandler(this.txtIDPRODUTO_Leave);
            // 
            // btnBuscaPRODUTO
            // 
            this.btnBuscaPRODUTO.Image = ((System.Drawing.Image)(resources.GetObject("btnBuscaPRODUTO.Image")));
            this.btnBuscaPRODUTO.Location = new System.Drawing.Point(64, 19);
            this.btnBuscaPRODUTO.Name = "btnBuscaPRODUTO";
            this.btnBuscaPRODUTO.Size = new System.Drawing.Size(26, 23);
            this.btnBuscaPRODUTO.TabIndex = 2;
            this.btnBuscaPRODUTO.UseVisualStyleBackColor = true;
            this.btnBuscaPRODUTO.Click += new System.EventHandler(this.btnBuscaPRODUTO_Click);
            // 
            // btnBuscaID
            // 
            this.btnBuscaID.Location = new System.Drawing.Point(108, 33);
            this.btnBuscaID.Name = "btnBuscaID";
            this.btnBuscaID.Size = new System.Drawing.Size(70, 23);
            this.btnBuscaID.TabIndex = 2;
            this.btnBuscaID.Text = "&Pesquisar";
            this.btnBuscaID.UseVisualStyleBackColor = true;
            this.btnBuscaID.Click += new System.EventHandler(this.btnBuscaID_Click);
            // 
            // lblDetalheID
            // 
            this.lblDetalheID.AutoSize = true;
            this.lblDetalheID.Location = new System.Drawing.Point(9, 19);
            this.lblDetalheID.Name = "lblDetalheID";
            this.lblDetalheID.Size = new System.Drawing.Size(21, 13);
            this.lblDetalheID.TabIndex = 0;
            this.lblDetalheID.Text = "ID:";
            // 
            // txtID
            // 
            this.txtID.AsDateTime = new System.DateTime(2012, 1, 4, 13, 23, 29, 361);
            this.txtID.AsDecimal = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.txtID.AutoSelectNextControl = false;
            this.txtID.AutoTypeValue = Draberix.Controls.enmAutoTypeValue.tvInteger;
            this.txtID.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            this.txtID.DestacaValorNegativo = false;
            this.txtID.Location = new System.Drawing.Point(17, 35);
            this.txtID.MaxLength = 15;
            this.txtID.Name = "txtID";
            this.txtID.SelectedColor = System.Drawing.SystemColors.Info;
            this.txtID.Size = new System.Drawing.Size(85, 20);
            this.txtID.TabIndex = 1;
            this.txtID.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.txtID.UnSelectedColor = System.Drawing.SystemColors.Window;
            this.txtID.TextChanged += new System.EventHandler(this.txtID_TextChanged);
            this.txtID.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtID_KeyDown);
            // 
            // btnConfirmar
            // 
            this.btnConfirmar.Location = new System.Drawing.Point(594, 389);
            this.btnConfirmar.Name = "btnConfirmar";
            this.btnConfirmar.Size = new System.Drawing.Size(75, 23);
            this.btnConfirmar.TabIndex = 1;
            this.btnConfirmar.Text = "Confirmar";
            this.btnConfirmar.UseVisualStyleBackColor = true;
            this.btnConfirmar.Click += new System.EventHandler(this.btnConfirmar_Click);
            // 
            // ucCorrecaoVendaPDV
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.btnConfirmar);
            this.Controls.Add(this.groupBox2);
            this.Name = "ucCorrecaoVendaPDV";
            this.Size = new System.Drawing.Size(673, 416);
            this.Load += new System.EventHandler(this.ucCorrecaoVendaPDV_Load);
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.groupBox3.ResumeLayout(false);
            this.pnlCSTCOFINS.ResumeLayout(false);
            this.pnlCSTCOFINS.PerformLayout();
            this.pnlNATRECEITACOFINS.ResumeLayout(false);
            this.pnlNATRECEITACOFINS.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.pnlCSTPIS.ResumeLayout(false);
            this.pnlCSTPIS.PerformLayout();
            this.pnlNATRECEITAPIS.ResumeLayout(false);
            this.pnlNATRECEITAPIS.PerformLayout();
            this.pnlInfoBasica.ResumeLayout(false);
            this.pnlInfoBasica.PerformLayout();
            this.pnlTIPOPRODUTO.ResumeLayout(false);
            this.pnlTIPOPRODUTO.PerformLayout();
            this.pnlUNIDADE.ResumeLayout(false);
            this.pnlUNIDADE.PerformLayout();
            this.pnlPRODUTO.ResumeLayout(false);
            this.pnlPRODUTO.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.GroupBox groupBox2;
        private Draberix.Controls.talsatorTextBox txtOPERADOR;
        private System.Windows.Forms.Label lblDetalheOperadorCaixa;
        private Draberix.Controls.talsatorTextBox txtDTMOVTO;
        private System.Windows.Forms.Label lblDetalheDtMovto;
        private Draberix.Controls.talsatorTextBox txtVLRTOTAL;
        private System.Windows.Forms.Label lblDetalheVlrTotal;
        private Draberix.Controls.talsatorTextBox txtCOO;
        private System.Windows.Forms.Label lblDetalheCOO;
        private Draberix.Controls.talsatorTextBox txtCODPDV;
        private System.Windows.Forms.Label lblDetalheCodPDV;
        private System.Windows.Forms.Label lblDetalheID;
        private Draberix.Controls.talsatorTextBox txtID;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label lblDescricaoTipoProduto;
        private Draberix.Controls.talsatorTextBox txtIDUNIDADE;
        private System.Windows.Forms.Label lblUNIDADE;
        private Draberix.Controls.talsatorTextBox txtIDTIPOPRODUTO;
        private System.Windows.Forms.Label lblTIPOPRODUTO;
        private Draberix.Controls.talsatorTextBox txtIDPRODUTO;
        private System.Windows.Forms.Label lblPRODUTO;
        private System.Windows.Forms.Button btnBuscaTIPOPRODUTO;
        private System.Windows.Forms.Button btnBuscaUNIDADE;
        private System.Windows.Forms.Button btnBuscaPRODUTO;
        private System.Windows.Forms.Button btnBuscaID;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Button btnBuscaCSTCOFINS;
        private System.Windows.Forms.Label lblCSTCOFINS;
        private System.Windows.Forms.Label lblCodCSTCOFINS;
        private System.Windows.Forms.Label lblCstTipoPis;
        private System.Windows.Forms.Button btnBuscaCSTPIS;
        private System.Windows.Forms.Label lblCSTPIS;
        private System.Windows.Forms.Label lblCodCSTPIS;
        private Draberix.Controls.talsatorTextBox txtIDCSTCOFINS;
        private Draberix.Controls.talsatorTextBox txtIDCSTPIS;
        private System.Windows.Forms.Button btnConfirmar;
        private System.Windows.Forms.Panel pnlPRODUTO;
        private System.Windows.Forms.Panel pnlCSTCOFINS;
        private System.Windows.Forms.Panel pnlTIPOPRODUTO;
        private System.Windows.Forms.Panel pnlCSTPIS;
        private System.Windows.Forms.Panel pnlUNIDADE;
        private System.Windows.Forms.Panel pnlInfoBasica;
        private System.Windows.Forms.Label lblPRODUTOCODBARRA;
        private System.Windows.Forms.GroupBox groupBox3;
        private System.Windows.Forms.Panel pnlNATRECEITACOFINS;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label lblCODNATRECEITACOFINS;
        private System.Windows.Forms.Label lblNATRECEITACOFINS;
        private System.Windows.Forms.Button btnBuscaNATRECEITACOFINS;
        private Draberix.Controls.talsatorTextBox txtCODNATRECEITACOFINS;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Panel pnlNATRECEITAPIS;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Label lblCODNATRECEITAPIS;
        private System.Windows.Forms.Label lblNATRECEITAPIS;
        private System.Windows.Forms.Button btnBuscaNATRECEITAPIS;
        private Draberix.Controls.talsatorTextBox txtCODNATRECEITAPIS;



    }
}
