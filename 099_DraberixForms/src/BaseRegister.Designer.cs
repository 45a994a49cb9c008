namespace Draberix.Forms
{
    partial class BaseRegister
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
            this.pnFormulario = new System.Windows.Forms.Panel();
            this.pnPrincipal = new System.Windows.Forms.Panel();
            this.pnDados = new System.Windows.Forms.Panel();
            this.pnGrid = new System.Windows.Forms.Panel();
            this.GridDados = new System.Windows.Forms.DataGrid();
            this.pnFiltroAdicional = new System.Windows.Forms.Panel();
            this.pnTop = new System.Windows.Forms.Panel();
            this.pnBotoes = new System.Windows.Forms.Panel();
            this.btnSair = new System.Windows.Forms.Button();
            this.btnImprimir = new System.Windows.Forms.Button();
            this.btnConsultar = new System.Windows.Forms.Button();
            this.btnAlterar = new System.Windows.Forms.Button();
            this.btnIncluir = new System.Windows.Forms.Button();
            this.Query = new Draberix.Forms.Wizards.wzdQuery();
            this.btnCancelar = new System.Windows.Forms.Button();
            this.pnFormulario.SuspendLayout();
            this.pnPrincipal.SuspendLayout();
            this.pnDados.SuspendLayout();
            this.pnGrid.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.GridDados)).BeginInit();
            this.pnTop.SuspendLayout();
            this.pnBotoes.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnFormulario
            // 
            this.pnFormulario.Controls.Add(this.pnPrincipal);
            this.pnFormulario.Controls.Add(this.pnBotoes);
            this.pnFormulario.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnFormulario.Location = new System.Drawing.Point(0, 0);
            this.pnFormulario.Name = "pnFormulario";
            this.pnFormulario.Size = new System.Drawing.Size(741, 513);
            this.pnFormulario.TabIndex = 0;
            // 
            // pnPrincipal
            // 
            this.pnPrincipal.Controls.Add(this.pnDados);
            this.pnPrincipal.Controls.Add(this.pnTop);
            this.pnPrincipal.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnPrincipal.Location = new System.Drawing.Point(0, 0);
            this.pnPrincipal.Name = "pnPrincipal";
            this.pnPrincipal.Size = new System.Drawing.Size(639, 513);
            this.pnPrincipal.TabIndex = 2;
            // 
            // pnDados
            // 
            this.pnDados.Controls.Add(this.pnGrid);
            this.pnDados.Controls.Add(this.pnFiltroAdicional);
            this.pnDados.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnDados.Location = new System.Drawing.Point(0, 102);
            this.pnDados.Name = "pnDados";
            this.pnDados.Size = new System.Drawing.Size(639, 411);
            this.pnDados.TabIndex = 1;
            // 
            // pnGrid
            // 
            this.pnGrid.Controls.Add(this.GridDados);
            this.pnGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnGrid.Location = new System.Drawing.Point(0, 36);
            this.pnGrid.Name = "pnGrid";
            this.pnGrid.Size = new System.Drawing.Size(639, 375);
            this.pnGrid.TabIndex = 11;
            // 
            // GridDados
            // 
            this.GridDados.BackgroundColor = System.Drawing.SystemColors.Control;
            this.GridDados.DataMember = "";
            this.GridDados.Dock = System.Windows.Forms.DockStyle.Fill;
            this.GridDados.HeaderForeColor = System.Drawing.SystemColors.ControlText;
            this.GridDados.Location = new System.Drawing.Point(0, 0);
            this.GridDados.Name = "GridDados";
            this.GridDados.ReadOnly = true;
            this.GridDados.Size = new System.Drawing.Size(639, 375);
            this.GridDados.TabIndex = 10;
            this.GridDados.CurrentCellChanged += new System.EventHandler(this.GridDados_CurrentCellChanged);
            this.GridDados.DoubleClick += new System.EventHandler(this.GridDados_DoubleClick);
            // 
            // pnFiltroAdicional
            // 
            this.pnFiltroAdicional.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnFiltroAdicional.Location = new System.Drawing.Point(0, 0);
            this.pnFiltroAdicional.Name = "pnFiltroAdicional";
            this.pnFiltroAdicional.Size = new System.Drawing.Size(639, 36);
            this.pnFiltroAdicional.TabIndex = 10;
            this.pnFiltroAdicional.Visible = false;
            // 
            // pnTop
            // 
            this.pnTop.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.pnTop.Controls.Add(this.Query);
            this.pnTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnTop.Location = new System.Drawing.Point(0, 0);
            this.pnTop.Name = "pnTop";
            this.pnTop.Size = new System.Drawing.Size(639, 102);
            this.pnTop.TabIndex = 0;
            // 
            // pnBotoes
            // 
            this.pnBotoes.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.pnBotoes.Controls.Add(this.btnCancelar);
            this.pnBotoes.Controls.Add(this.btnSair);
            this.pnBotoes.Controls.Add(this.btnImprimir);
            this.pnBotoes.Controls.Add(this.btnConsultar);
            this.pnBotoes.Controls.Add(this.btnAlterar);
            this.pnBotoes.Controls.Add(this.btnIncluir);
            this.pnBotoes.Dock = System.Windows.Forms.DockStyle.Right;
            this.pnBotoes.Location = new System.Drawing.Point(639, 0);
            this.pnBotoes.Name = "pnBotoes";
            this.pnBotoes.Size = new System.Drawing.Size(102, 513);
            this.pnBotoes.TabIndex = 1;
            // 
            // btnSair
            // 
            this.btnSair.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnSair.Location = new System.Drawing.Point(8, 122);
            this.btnSair.Name = "btnSair";
            this.btnSair.Size = new System.Drawing.Size(85, 23);
            this.btnSair.TabIndex = 7;
            this.btnSair.Text = "Sair          Esc";
            this.btnSair.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnSair.Click += new System.EventHandler(this.btnSair_Click);
            // 
            // btnImprimir
            // 
            this.btnImprimir.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnImprimir.Location = new System.Drawing.Point(8, 99);
            this.btnImprimir.Name = "btnImprimir";
            this.btnImprimir.Size = new System.Drawing.Size(85, 23);
            this.btnImprimir.TabIndex = 6;
            this.btnImprimir.Text = "Imprimir     F11";
            this.btnImprimir.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // btnConsultar
            // 
            this.btnConsultar.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnConsultar.Location = new System.Drawing.Point(8, 53);
            this.btnConsultar.Name = "btnConsultar";
            this.btnConsultar.Size = new System.Drawing.Size(85, 23);
            this.btnConsultar.TabIndex = 4;
            this.btnConsultar.Text = "Consultar  F9";
            this.btnConsultar.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // btnAlterar
            // 
            this.btnAlterar.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnAlterar.Location = new System.Drawing.Point(8, 30);
            this.btnAlterar.Name = "btnAlterar";
            this.btnAlterar.Size = new System.Drawing.Size(85, 23);
            this.btnAlterar.TabIndex = 1;
            this.btnAlterar.Text = "Alterar      F6";
            this.btnAlterar.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // btnIncluir
            // 
            this.btnIncluir.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnIncluir.Location = new System.Drawing.Point(8, 7);
            this.btnIncluir.Name = "btnIncluir";
            this.btnIncluir.Size = new System.Drawing.Size(85, 23);
            this.btnIncluir.TabIndex = 0;
            this.btnIncluir.Text = "Incluir       F2";
            this.btnIncluir.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // Query
            // 
            this.Query.db = null;
            this.Query.dbu = null;
            this.Query.Dock = System.Windows.Forms.DockStyle.Fill;
            this.Query.Location = new System.Drawing.Point(0, 0);
            this.Query.Name = "Query";
            this.Query.Size = new System.Drawing.Size(635, 98);
            this.Query.TabIndex = 1;
            // 
            // btnCancelar
            // 
            this.btnCancelar.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnCancelar.Location = new System.Drawing.Point(8, 76);
            this.btnCancelar.Name = "btnCancelar";
            this.btnCancelar.Size = new System.Drawing.Size(85, 23);
            this.btnCancelar.TabIndex = 8;
            this.btnCancelar.Text = "Cancelar  F4";
            this.btnCancelar.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // BaseRegister
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(741, 513);
            this.Controls.Add(this.pnFormulario);
            this.MinimizeBox = false;
            this.Name = "BaseRegister";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "BaseRegister";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.BaseRegister_FormClosing);
            this.Load += new System.EventHandler(this.BaseRegister_Load);
            this.pnFormulario.ResumeLayout(false);
            this.pnPrincipal.ResumeLayout(false);
            this.pnDados.ResumeLayout(false);
            this.pnGrid.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.GridDados)).EndInit();
            this.pnTop.ResumeLayout(false);
            this.pnBotoes.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Panel pnFormulario;
        public System.Windows.Forms.Panel pnBotoes;
        public System.Windows.Forms.Button btnImprimir;
        public System.Windows.Forms.Button btnConsultar;
        public System.Windows.Forms.Button btnAlterar;
        public System.Windows.Forms.Button btnIncluir;
        private System.Windows.Forms.Panel pnPrincipal;
        private System.Windows.Forms.Panel pnTop;
        private System.Windows.Forms.Panel pnDados;
        private System.Windows.Forms.Panel pnGrid;
        public System.Windows.Forms.DataGrid GridDados;
        public System.Windows.Forms.Panel pnFiltroAdicional;
        public System.Windows.Forms.Button btnSair;
        private Wizards.wzdQuery Query;
        public System.Windows.Forms.Button btnCancelar;
    }
}
