namespace Draberix.Forms.Wizards
{
    partial class wzdQuery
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
            this.panel1 = new System.Windows.Forms.Panel();
            this.btnExecutarConsulta = new System.Windows.Forms.Button();
            this.label4 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.txtCriterio3 = new Draberix.Controls.talsatorTextBox(this.components);
            this.txtCriterio2 = new Draberix.Controls.talsatorTextBox(this.components);
            this.txtCriterio1 = new Draberix.Controls.talsatorTextBox(this.components);
            this.DataTermino1 = new System.Windows.Forms.DateTimePicker();
            this.lblAte1 = new System.Windows.Forms.Label();
            this.DataInicio1 = new System.Windows.Forms.DateTimePicker();
            this.cbRegra1 = new System.Windows.Forms.ComboBox();
            this.cbCampo1 = new System.Windows.Forms.ComboBox();
            this.lblCriterio = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.panel1.Controls.Add(this.btnExecutarConsulta);
            this.panel1.Controls.Add(this.label4);
            this.panel1.Controls.Add(this.label2);
            this.panel1.Controls.Add(this.txtCriterio3);
            this.panel1.Controls.Add(this.txtCriterio2);
            this.panel1.Controls.Add(this.txtCriterio1);
            this.panel1.Controls.Add(this.DataTermino1);
            this.panel1.Controls.Add(this.lblAte1);
            this.panel1.Controls.Add(this.DataInicio1);
            this.panel1.Controls.Add(this.cbRegra1);
            this.panel1.Controls.Add(this.cbCampo1);
            this.panel1.Controls.Add(this.lblCriterio);
            this.panel1.Controls.Add(this.label3);
            this.panel1.Controls.Add(this.label1);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(623, 97);
            this.panel1.TabIndex = 1;
            // 
            // btnExecutarConsulta
            // 
            this.btnExecutarConsulta.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnExecutarConsulta.Location = new System.Drawing.Point(510, 64);
            this.btnExecutarConsulta.Name = "btnExecutarConsulta";
            this.btnExecutarConsulta.Size = new System.Drawing.Size(96, 23);
            this.btnExecutarConsulta.TabIndex = 25;
            this.btnExecutarConsulta.Text = "Consultar    F7";
            this.btnExecutarConsulta.Click += new System.EventHandler(this.btnExecutarConsulta_Click);
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(40, 74);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(193, 13);
            this.label4.TabIndex = 24;
            this.label4.Text = "Para iniciar uma nova consulta tecle F8";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(40, 59);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(256, 13);
            this.label2.TabIndex = 23;
            this.label2.Text = "Para classificar o resultado clique no título da coluna";
            // 
            // txtCriterio3
            // 
            this.txtCriterio3.AsDateTime = new System.DateTime(2007, 8, 20, 8, 6, 4, 609);
            this.txtCriterio3.AsDecimal = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.txtCriterio3.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            this.txtCriterio3.Location = new System.Drawing.Point(432, 27);
            this.txtCriterio3.Name = "txtCriterio3";
            this.txtCriterio3.SelectedColor = System.Drawing.SystemColors.Info;
            this.txtCriterio3.Size = new System.Drawing.Size(174, 20);
            this.txtCriterio3.TabIndex = 22;
            this.txtCriterio3.UnSelectedColor = System.Drawing.SystemColors.Window;
            this.txtCriterio3.Visible = false;
            this.txtCriterio3.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtCriterio3_KeyDown);
            // 
            // txtCriterio2
            // 
            this.txtCriterio2.AsDateTime = new System.DateTime(2007, 8, 20, 8, 5, 38, 328);
            this.txtCriterio2.AsDecimal = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.txtCriterio2.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            this.txtCriterio2.Location = new System.Drawing.Point(256, 27);
            this.txtCriterio2.Name = "txtCriterio2";
            this.txtCriterio2.SelectedColor = System.Drawing.SystemColors.Info;
            this.txtCriterio2.Size = new System.Drawing.Size(149, 20);
            this.txtCriterio2.TabIndex = 21;
            this.txtCriterio2.UnSelectedColor = System.Drawing.SystemColors.Window;
            this.txtCriterio2.Visible = false;
            this.txtCriterio2.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtCriterio2_KeyDown);
            // 
            // txtCriterio1
            // 
            this.txtCriterio1.AsDateTime = new System.DateTime(2007, 8, 20, 8, 6, 4, 625);
            this.txtCriterio1.AsDecimal = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.txtCriterio1.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            this.txtCriterio1.Location = new System.Drawing.Point(256, 27);
            this.txtCriterio1.Name = "txtCriterio1";
            this.txtCriterio1.SelectedColor = System.Drawing.SystemColors.Info;
            this.txtCriterio1.Size = new System.Drawing.Size(350, 20);
            this.txtCriterio1.TabIndex = 20;
            this.txtCriterio1.UnSelectedColor = System.Drawing.SystemColors.Window;
            this.txtCriterio1.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtCriterio1_KeyPress);
            this.txtCriterio1.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtCriterio1_KeyDown);
            // 
            // DataTermino1
            // 
            this.DataTermino1.CustomFormat = "dd/MM/yyyy";
            this.DataTermino1.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.DataTermino1.Location = new System.Drawing.Point(387, 27);
            this.DataTermino1.Name = "DataTermino1";
            this.DataTermino1.Size = new System.Drawing.Size(86, 20);
            this.DataTermino1.TabIndex = 19;
            this.DataTermino1.Visible = false;
            this.DataTermino1.KeyDown += new System.Windows.Forms.KeyEventHandler(this.DataTermino1_KeyDown);
            // 
            // lblAte1
            // 
            this.lblAte1.AutoSize = true;
            this.lblAte1.Location = new System.Drawing.Point(357, 29);
            this.lblAte1.Name = "lblAte1";
            this.lblAte1.Size = new System.Drawing.Size(22, 13);
            this.lblAte1.TabIndex = 18;
            this.lblAte1.Text = "até";
            this.lblAte1.Visible = false;
            // 
            // DataInicio1
            // 
            this.DataInicio1.CustomFormat = "dd/MM/yyyy";
            this.DataInicio1.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.DataInicio1.Location = new System.Drawing.Point(261, 27);
            this.DataInicio1.Name = "DataInicio1";
            this.DataInicio1.Size = new System.Drawing.Size(86, 20);
            this.DataInicio1.TabIndex = 17;
            this.DataInicio1.Visible = false;
            this.DataInicio1.KeyDown += new System.Windows.Forms.KeyEventHandler(this.DataInicio1_KeyDown);
            // 
            // cbRegra1
            // 
            this.cbRegra1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbRegra1.Items.AddRange(new object[] {
            "=",
            ">",
            "<",
            "é nulo",
            "está entre",
            "contendo"});
            this.cbRegra1.Location = new System.Drawing.Point(167, 26);
            this.cbRegra1.MaxDropDownItems = 9;
            this.cbRegra1.Name = "cbRegra1";
            this.cbRegra1.Size = new System.Drawing.Size(85, 21);
            this.cbRegra1.TabIndex = 16;
            this.cbRegra1.SelectionChangeCommitted += new System.EventHandler(this.cbRegra1_SelectionChangeCommitted);
            this.cbRegra1.SelectedValueChanged += new System.EventHandler(this.RegrasChange);
            this.cbRegra1.KeyDown += new System.Windows.Forms.KeyEventHandler(this.cbRegra1_KeyDown);
            // 
            // cbCampo1
            // 
            this.cbCampo1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbCampo1.Location = new System.Drawing.Point(43, 26);
            this.cbCampo1.Name = "cbCampo1";
            this.cbCampo1.Size = new System.Drawing.Size(121, 21);
            this.cbCampo1.TabIndex = 15;
            this.cbCampo1.SelectionChangeCommitted += new System.EventHandler(this.cbCampo1_SelectionChangeCommitted);
            this.cbCampo1.SelectedValueChanged += new System.EventHandler(this.cbCampo1_SelectedValueChanged);
            this.cbCampo1.KeyDown += new System.Windows.Forms.KeyEventHandler(this.cbCampo1_KeyDown);
            // 
            // lblCriterio
            // 
            this.lblCriterio.AutoSize = true;
            this.lblCriterio.Location = new System.Drawing.Point(255, 10);
            this.lblCriterio.Name = "lblCriterio";
            this.lblCriterio.Size = new System.Drawing.Size(39, 13);
            this.lblCriterio.TabIndex = 14;
            this.lblCriterio.Text = "Critério";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(167, 10);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(36, 13);
            this.label3.TabIndex = 13;
            this.label3.Text = "Regra";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(43, 10);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(40, 13);
            this.label1.TabIndex = 4;
            this.label1.Text = "Campo";
            // 
            // wzdQuery
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.panel1);
            this.Name = "wzdQuery";
            this.Size = new System.Drawing.Size(623, 100);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label lblAte1;
        private System.Windows.Forms.Label lblCriterio;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label1;
        public Draberix.Controls.talsatorTextBox txtCriterio1;
        public Draberix.Controls.talsatorTextBox txtCriterio3;
        public Draberix.Controls.talsatorTextBox txtCriterio2;
        public System.Windows.Forms.DateTimePicker DataTermino1;
        public System.Windows.Forms.DateTimePicker DataInicio1;
        public System.Windows.Forms.ComboBox cbRegra1;
        public System.Windows.Forms.ComboBox cbCampo1;
        public System.Windows.Forms.Button btnExecutarConsulta;
    }
}
