namespace Draberix.Solus.Cmt
{
    partial class frmPrincipal
    {
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.tmrVenda = new System.Windows.Forms.Timer(this.components);
            this.tmrImpressao = new System.Windows.Forms.Timer(this.components);
            this.mnuBarraMenu = new System.Windows.Forms.MenuStrip();
            this.mnConectar = new System.Windows.Forms.ToolStripMenuItem();
            this.mnConfigurar = new System.Windows.Forms.ToolStripMenuItem();
            this.mnConfigGerais = new System.Windows.Forms.ToolStripMenuItem();
            this.mnGerarComandas = new System.Windows.Forms.ToolStripMenuItem();
            this.mnSair = new System.Windows.Forms.ToolStripMenuItem();
            this.ntiInfo = new System.Windows.Forms.NotifyIcon(this.components);
            this.mnuBarraStatus = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.restaurarToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.panel1 = new System.Windows.Forms.Panel();
            this.lblPathImpRemota = new System.Windows.Forms.Label();
            this.panel2 = new System.Windows.Forms.Panel();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tbTerm = new System.Windows.Forms.TabPage();
            this.lstTerm = new System.Windows.Forms.ListBox();
            this.tbNaoProcessados = new System.Windows.Forms.TabPage();
            this.lstNaoExecutados = new Draberix.Controls.talsatorListview();
            this.btnReprocessarArquivos = new System.Windows.Forms.Button();
            this.pnlNaoEncontrados = new System.Windows.Forms.Panel();
            this.label1 = new System.Windows.Forms.Label();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.statusStrip1 = new System.Windows.Forms.StatusStrip();
            this.lblInfo = new System.Windows.Forms.Label();
            // tmrVenda / tmrImpressao
            this.tmrVenda.Interval = 200;
            this.tmrVenda.Tick += new System.EventHandler(this.tmrVenda_Tick);
            this.tmrImpressao.Interval = 1000;
            this.tmrImpressao.Tick += new System.EventHandler(this.tmrImpressao_Tick);
            // mnuBarraMenu
            this.mnConectar.Text = "Conectar";
            this.mnConectar.Click += new System.EventHandler(this.mnConectar_Click);
            this.mnConfigurar.Text = "Configurar";
            this.mnConfigGerais.Text = "Configurações Gerais";
            this.mnGerarComandas.Text = "Gerar Comandas";
            this.mnConfigurar.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] { this.mnConfigGerais, this.mnGerarComandas });
            this.mnSair.Text = "Sair";
            this.mnSair.Click += new System.EventHandler(this.mnSair_Click);
            this.mnuBarraMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] { this.mnConectar, this.mnConfigurar, this.mnSair });
            // ntiInfo / mnuBarraStatus
            this.restaurarToolStripMenuItem.Text = "Restaurar";
            this.restaurarToolStripMenuItem.Click += new System.EventHandler(this.restaurarToolStripMenuItem_Click);
            this.mnuBarraStatus.Items.AddRange(new System.Windows.Forms.ToolStripItem[] { this.restaurarToolStripMenuItem });
            this.ntiInfo.ContextMenuStrip = this.mnuBarraStatus;
            this.ntiInfo.Text = "CMT";
            // panel1: pasta da impressão remota
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Height = 28;
            this.lblPathImpRemota.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblPathImpRemota.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.panel1.Controls.Add(this.lblPathImpRemota);
            // tbTerm: terminais
            this.lstTerm.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tbTerm.Text = "Terminais";
            this.tbTerm.Controls.Add(this.lstTerm);
            // tbNaoProcessados: arquivos não processados
            this.lstNaoExecutados.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lstNaoExecutados.View = System.Windows.Forms.View.Details;
            this.lstNaoExecutados.Columns.Add("Arquivo", 250);
            this.lstNaoExecutados.Columns.Add("Erro", 350);
            this.pictureBox1.Size = new System.Drawing.Size(24, 24);
            this.label1.Text = "Arquivos não encontrados na pasta";
            this.label1.Location = new System.Drawing.Point(30, 4);
            this.label1.AutoSize = true;
            this.pnlNaoEncontrados.Controls.Add(this.pictureBox1);
            this.pnlNaoEncontrados.Controls.Add(this.label1);
            this.pnlNaoEncontrados.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pnlNaoEncontrados.Height = 28;
            this.pnlNaoEncontrados.Visible = false;
            this.btnReprocessarArquivos.Text = "Reprocessar Arquivos";
            this.btnReprocessarArquivos.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.btnReprocessarArquivos.Click += new System.EventHandler(this.btnReprocessarArquivos_Click);
            this.tbNaoProcessados.Text = "Não Processados";
            this.tbNaoProcessados.Controls.Add(this.lstNaoExecutados);
            this.tbNaoProcessados.Controls.Add(this.pnlNaoEncontrados);
            this.tbNaoProcessados.Controls.Add(this.btnReprocessarArquivos);
            this.tabControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControl1.TabPages.Add(this.tbTerm);
            this.tabControl1.TabPages.Add(this.tbNaoProcessados);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel2.Controls.Add(this.tabControl1);
            // lblInfo: endereço dos terminais JAIA
            this.lblInfo.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.lblInfo.Visible = false;
            // frmPrincipal
            this.ClientSize = new System.Drawing.Size(640, 420);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.lblInfo);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.statusStrip1);
            this.Controls.Add(this.mnuBarraMenu);
            this.MainMenuStrip = this.mnuBarraMenu;
            this.Text = "Draberix CMT - Servidor de Microterminais";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmPrincipal_FormClosing);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
                components.Dispose();
            base.Dispose(disposing);
        }
    }
}
