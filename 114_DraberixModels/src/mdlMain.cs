/*
 * Main window form that hosts a report view, a status bar, a timeline side panel and six shared
 * utility menu items. Once hooked, toolbar buttons and leaf menu items raise a counter in
 * USR_ACCESS on each click. The key is the button's AccessibleDescription or the item's dotted
 * menu path. Load renders the report into wbReport and builds the status bar. Timeline messages
 * are fetched on a background thread and written to the RichTextBox only through Invoke onto the
 * UI thread. The timer is created enabled at 1000 ms; its ticks call carregarTwitter, which
 * fetches and resets the interval to 30 minutes.
 */
using System;
using System.Threading;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

using Draberix.Functions;
using Draberix.Dialog;
using Draberix.Database;
using Draberix.Class;

using Draberix.Twitter;
using System.Data;

namespace Draberix.Models
{
    public class mdlMain : Form
    {
        private Panel pnlFill;
        private Panel pnlContext;
        private WebBrowser wbReport;
        public PictureBox picLogoSolus;
        public PictureBox picLogoGrupoDRABERIX;
        public Panel pnlBottom;
        public Panel panelTwitter;
        private System.Windows.Forms.Timer timerTwitter;
        private PictureBox picCarregando;
        private Label lblServicoIndisponivel;
        private RichTextBox txtTwitter;
        private Panel panelTituloTwitter;
        private Label label1;
        private PictureBox pictureBox2;
        private PictureBox picRefresh;
        public StatusStrip brStatus;
        private ToolStripStatusLabel toolStripStatusLabel1;
        private ToolStripStatusLabel toolStripStatusLabel4;
        public ToolStripProgressBar tsPrgBar;
        private ToolStripStatusLabel toolStripStatusLabel3;
        private ToolStripStatusLabel toolStripStatusLabel2;
        /// <summary>
        /// Static, so every mdlMain instance shares one connection. Each call to
        /// SetEventHandlerToolStripButtons or SetEventHandlerDropDownItems replaces it, and all
        /// counting handlers use whichever connection was set last.
        /// </summary>
        private static DatabaseConnection database;
        /// <summary>
        /// Holds the latest timeline worker. Each fetch overwrites it with a new thread without
        /// waiting for the previous one.
        /// </summary>
        private Thread thrCarregando;
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Written by the worker thread in carregaTimeLine and read on the UI thread in
        /// preencheTwitter to show or hide lblServicoIndisponivel.
        /// </summary>
        private bool servicoDisponivel = false;
        private ToolStripSeparator MenuSeparador = new ToolStripSeparator();
        private ToolStripMenuItem MenuCalculadora = new ToolStripMenuItem();
        private ToolStripMenuItem MenuInternetExplorer = new ToolStripMenuItem();
        private ToolStripMenuItem MenuAtualizacoes = new ToolStripMenuItem();
        private ToolStripMenuItem MenuVerificaIP = new ToolStripMenuItem();
        private ToolStripMenuItem Help = new ToolStripMenuItem();
        /// <summary>
        /// Reader that builds, fills and sorts the timeline DataSet; carregaTimeLine uses it from
        /// the worker thread.
        /// </summary>
        private LeTimeLine leitura = new LeTimeLine();
        /// <summary>
        /// Sorted result of the last fetch. The worker assigns it before it asks the UI thread to
        /// redraw, so preencheTwitter reads the set just assigned.
        /// </summary>
        private DataSet dadosTwitter = new DataSet();

        /// <summary>
        /// The menu items are created by the field initializers, so ConfiguraMenus only has to
        /// name, size, label and wire them after the designer controls exist.
        /// </summary>
        public mdlMain()
        {
            InitializeComponent();
            ConfiguraMenus();
        }

        /// <summary>
        /// Each call adds another Click handler to the same items, so calling it again would make
        /// one click run the action twice.
        /// </summary>
        public void ConfiguraMenus()
        {
            MenuSeparador.Name = "MenuSeparador";
            MenuSeparador.Size = new System.Drawing.Size(168, 22);

            MenuCalculadora.Name = "MenuCalculadora";
            MenuCalculadora.Size = new System.Drawing.Size(168, 22);
            MenuCalculadora.Text = "Calculadora";
            MenuCalculadora.Click += new EventHandler(Calculadora_Click);

            MenuInternetExplorer.Name = "MenuInternetExplorer";
            MenuInternetExplorer.Size = new System.Drawing.Size(168, 22);
            MenuInternetExplorer.Text = "Internet Explorer";
            MenuInternetExplorer.Click += new EventHandler(InternetExplorer_Click);

            MenuVerificaIP.Name = "MenuVerificaIP";
            MenuVerificaIP.Size = new System.Drawing.Size(168, 22);
            MenuVerificaIP.Text = "Verifica IP";
            MenuVerificaIP.Click += new EventHandler(VerificaIP_Click);

            MenuAtualizacoes.Name = "MenuAtualizacoes";
            MenuAtualizacoes.Size = new System.Drawing.Size(168, 22);
            MenuAtualizacoes.Text = "Atualizações";
            MenuAtualizacoes.Click += new EventHandler(Atualizacoes_Click);

            Help.Name = "Help";
            Help.Size = new System.Drawing.Size(168, 22);
            Help.Text = "Ajuda";
            Help.Click += new EventHandler(Help_Click);
        }

        /// <summary>
        /// Returns the same six field instances on every call, with the separator first. A
        /// ToolStripItem has a single owner, so adding these to a second strip takes them out of
        /// the first.
        /// </summary>
        protected ToolStripItem[] GetUtilMenu()
        {
            ToolStripItem[] util = new ToolStripItem[6];

            util[0] = MenuSeparador;
            util[1] = MenuCalculadora;
            util[2] = MenuInternetExplorer;
            util[3] = MenuAtualizacoes;
            util[4] = MenuVerificaIP;
            util[5] = Help;

            return util;
        }

        /// <summary>
        /// The foreach casts every item to ToolStripButton, so the strip must hold only buttons; a
        /// separator or other item type throws InvalidCastException here. Each button is counted
        /// under its AccessibleDescription.
        /// </summary>
        public void SetEventHandlerToolStripButtons(ToolStrip barraFerramentas, DatabaseConnection db)
        {
            database = db;
            foreach (ToolStripButton btn in barraFerramentas.Items)
            {
                btn.Click += new EventHandler(SetCountToolStripButton_Click);
            }
        }

        private void SetCountToolStripButton_Click(object sender, EventArgs e)
        {
            try
            {
                ToolStripButton tsBtn = (ToolStripButton)sender;
                // Read-then-write: the stored count plus one is written back in a second
                // statement, so a stored 4 becomes 5. TrataAspas doubles any single quote in the
                // key so the SQL literal stays closed.
                int acesso = database.SQL("SELECT ACCESS_COUNT FROM USR_ACCESS WHERE ACCESS_ADDRESS = '" + TrataAspas(tsBtn.AccessibleDescription) + "'").ToInt() + 1;
                database.ToModify("UPDATE USR_ACCESS SET ACCESS_COUNT = " + acesso.ToString() + " WHERE ACCESS_ADDRESS = '" + TrataAspas(tsBtn.AccessibleDescription) + "'");
            }
            catch (Exception ex)
            {
                // Any failure, including an unexpected sender type or a database error, is logged
                // here and not rethrown.
                Log_Events.LogEvents log = new Log_Events.LogEvents();
                log.Save("Houve um erro ao gravar a função selecionada pelo usuário!Src: SetCountToolStripButton_Click", ex);
            }
        }

        private string TrataAspas(string valor)
        {
            // Null becomes an empty key; otherwise each ' becomes '', so O'Neil becomes O''Neil.
            return valor == null ? "" : valor.Replace("'", "''");
        }

        /// <summary>
        /// Walks only the top-level ToolStripMenuItem entries and skips other item types in
        /// menu.Items. It also replaces the shared static connection.
        /// </summary>
        public void SetEventHandlerDropDownItems(MenuStrip menu, DatabaseConnection db)
        {
            database = db;
            foreach (object item in menu.Items)
            {
                if (item is ToolStripMenuItem)
                {
                    SetEventHandlerItems((ToolStripMenuItem)item);
                }
            }
        }

        /// <summary>
        /// Recursive. Only items with no sub-items get the counting handler, so parents that merely
        /// open a submenu are never counted, and the type test skips separators inside a dropdown.
        /// Each call subscribes again, so repeating it on the same menu counts one click twice.
        /// </summary>
        private void SetEventHandlerItems(ToolStripMenuItem dropDownItem)
        {
            if (dropDownItem.DropDownItems.Count == 0)
            {
                // dropDownItem não possui sub-itens, ..Assina o evento SetCountDropDownItem_Click
                dropDownItem.Click += new EventHandler(SetCountDropDownItem_Click);
            }
            foreach (object item in dropDownItem.DropDownItems)
            {
                if (item is ToolStripMenuItem)
                {
                    // Para cada item dentro de ToolStripMenuItens, chama a si mesmo
                    SetEventHandlerItems((ToolStripMenuItem)item);
                }
            }
        }
        private void SetCountDropDownItem_Click(object sender, EventArgs e)
        {
            try
            {
                ToolStripMenuItem menu = (ToolStripMenuItem)sender;
                // GetLineMenu returns an empty path when the item has no Owner, and an empty path
                // skips the update.
                string lineMenu = GetLineMenu(menu);
                if (lineMenu != "")
                {
                    // The key is the application name, then ".Menus", then the path. A path of
                    // ".Arquivo.Cadastros.Clientes" gives AppName +
                    // ".Menus.Arquivo.Cadastros.Clientes".
                    string tela = Utils.AppName() + ".Menus" + lineMenu;
                    int acesso = database.SQL("SELECT ACCESS_COUNT FROM USR_ACCESS WHERE ACCESS_ADDRESS = '" + TrataAspas(tela) + "'").ToInt() + 1;
                    database.ToModify("UPDATE USR_ACCESS SET ACCESS_COUNT = " + acesso.ToString() + " WHERE ACCESS_ADDRESS = '" + TrataAspas(tela) + "'");
                }
            }
            catch (Exception ex)
            {
                Log_Events.LogEvents log = new Log_Events.LogEvents();
                log.Save("Houve um erro ao gravar a função selecionada pelo usuário!Src: SetCountDropDownItem_Click", ex);
            }
        }

        /// <summary>
        /// Builds the item's dotted path from the top menu down. It takes the item's own text, then
        /// each OwnerItem text up the chain, reverses the list, and joins the entries with a
        /// leading dot per level after dropping the first ampersand of each. Clientes under
        /// &amp;Cadastros under Arquivo yields ".Arquivo.Cadastros.Clientes".
        /// </summary>
        private string GetLineMenu(ToolStripMenuItem item)
        {
            string linha = "";
            if (item.Owner != null)
            {
                List<string> menuItens = new List<string>();

                menuItens.Add(item.Text);

                ToolStripMenuItem temp = new ToolStripMenuItem();
                // For an item placed directly on the top strip, OwnerItem is null, so the next
                // line throws and the caller's catch logs it.
                temp = (ToolStripMenuItem)item.OwnerItem;
                menuItens.Add(temp.Text);

                while (temp.OwnerItem != null)
                {
                    temp = GetOwnerMenu(temp);
                    menuItens.Add(temp.Text);
                }

                // The texts were collected from the leaf upward, so reversing puts the top-level
                // menu first.
                menuItens.Reverse();

                for (int i = 0; i < menuItens.Count; i++)
                {
                    linha = linha + "." + RemoveEcommerce(menuItens[i]);
                }
            }

            return linha;
        }

        /// <summary>
        /// Removes only the first '&amp;', the mnemonic marker. "&amp;Arquivo" becomes "Arquivo",
        /// and "A&amp;&amp;B" becomes "A&amp;B".
        /// </summary>
        private string RemoveEcommerce(string line)
        {
            if (line.IndexOf('&') > -1)
            {
                line = line.Remove(line.IndexOf('&'), 1);
            }

            return line;
        }

        /// <summary>
        /// Returns the parent as a ToolStripMenuItem; the cast throws if the owner item is of
        /// another type.
        /// </summary>
        private ToolStripMenuItem GetOwnerMenu(ToolStripMenuItem item)
        {
            ToolStripMenuItem temp = new ToolStripMenuItem();
            return temp = (ToolStripMenuItem)item.OwnerItem;
        }

        /// <summary>
        /// In both branches the wbReport background takes the form's BackColor, passed as a hex
        /// string.
        /// </summary>
        private void ExibeMainReport()
        {
            //Converte BackColor para string hexadecimal
            Color h = this.BackColor;
            // Each channel becomes two uppercase hex digits, so the designer's 224,224,224 gives
            // "E0E0E0".
            string hexa = h.R.ToString("X2") + h.G.ToString("X2") + h.B.ToString("X2");

            string rep = Application.StartupPath + @"\Reports\Main.awr";

            if (System.IO.File.Exists(rep))
            {
                wbReport.Visible = true;
                try
                {
                    string fmt = "out:off " + hexa;
                    // The report is rendered with this form's window handle and the format string
                    // "out:off " plus the hex color. Any exception hides the browser instead of
                    // showing an error.
                    wbReport.DocumentText = Report.AdoWebReport.ExecuteReport(Handle.ToInt32(), rep, fmt);
                }
                catch
                {
                    wbReport.Visible = false;
                }
            }
            else
            {
                //define a cor do reportano browser
                wbReport.Visible = false;
                // Without the report file the browser stays hidden but still gets an empty page in
                // the form color.
                wbReport.DocumentText = "<body bgcolor=#" + hexa + "></body>";
            }
        }

        /// <summary>
        /// Clamps Cor + Dif into the 0..255 range that Color.FromArgb accepts. 224 + 40 = 264 gives
        /// 255, and 224 - 40 gives 184.
        /// </summary>
        private int FCor(int Cor, int Dif)
        {
            try
            {
                int temp = Cor + Dif;
                if (temp < 0)
                {
                    return 0;
                }
                else if (temp > 255)
                {
                    return 255;
                }
                else
                {
                    return temp;
                }
            }
            catch
            {
                return 0;
            }
        }

        /// <summary>
        /// Paints a linear gradient at the given angle. It runs from the sender's BackColor shifted
        /// by +Dif on every channel to the same color shifted by -Dif. The brush spans the form's
        /// ClientRectangle, and the fill starts 3 pixels from the left.
        /// </summary>
        private void Gradiente(object sender, PaintEventArgs e, int Dif, int Angulo)
        {
            Color BaseColor = ((Control)sender).BackColor;

            LinearGradientBrush b = new LinearGradientBrush(this.ClientRectangle, Color.FromArgb(FCor(BaseColor.R, Dif), FCor(BaseColor.G, Dif), FCor(BaseColor.B, Dif)), Color.FromArgb(FCor(BaseColor.R, -Dif), FCor(BaseColor.G, -Dif), FCor(BaseColor.B, -Dif)), Angulo);

            e.Graphics.FillRectangle(b, 3, 0, this.Width, this.Height);
        }

        /// <summary>
        /// Builds the status bar in code and adds it to the form's Controls. It must run before
        /// UserLogged, which writes into the bar's first item.
        /// </summary>
        private void InicializeStatus()
        {
            brStatus = new StatusStrip();
            toolStripStatusLabel1 = new ToolStripStatusLabel();
            toolStripStatusLabel4 = new ToolStripStatusLabel();
            tsPrgBar = new ToolStripProgressBar();
            toolStripStatusLabel3 = new ToolStripStatusLabel();
            toolStripStatusLabel2 = new ToolStripStatusLabel();

            brStatus.SuspendLayout();
            brStatus.Items.AddRange(new ToolStripItem[] {
            this.toolStripStatusLabel1,
            this.toolStripStatusLabel4,
            this.tsPrgBar,
            this.toolStripStatusLabel3,
            this.toolStripStatusLabel2});
            brStatus.Location = new System.Drawing.Point(0, 479);
            brStatus.Name = "brStatus";
            brStatus.Size = new System.Drawing.Size(634, 22);
            brStatus.SizingGrip = false;
            brStatus.TabIndex = 14;

            // 
            // toolStripStatusLabel1
            // 
            toolStripStatusLabel1.BackColor = System.Drawing.SystemColors.Control;
            toolStripStatusLabel1.Name = "toolStripStatusLabel1";
            toolStripStatusLabel1.Size = new System.Drawing.Size(147, 17);
            // Placeholder text that UserLogged replaces through Items[0], so this label must stay
            // first in the AddRange order.
            toolStripStatusLabel1.Text = "Usuario: <Nome do Usuario>";
            // 
            // toolStripStatusLabel4
            // 
            toolStripStatusLabel4.BackColor = System.Drawing.SystemColors.Control;
            toolStripStatusLabel4.Font = new System.Drawing.Font("Lucida Console", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            toolStripStatusLabel4.Name = "toolStripStatusLabel4";
            toolStripStatusLabel4.Size = new System.Drawing.Size(26, 17);
            toolStripStatusLabel4.Text = " | ";
            //
            // tsPrgBar
            //
            tsPrgBar.BackColor = System.Drawing.SystemColors.Control;
            tsPrgBar.Name = "tsPrgBar";
            tsPrgBar.Size = new System.Drawing.Size(100, 16);
            tsPrgBar.Visible = false;
            // 
            // toolStripStatusLabel3
            // 
            toolStripStatusLabel3.BackColor = System.Drawing.SystemColors.Control;
            toolStripStatusLabel3.Font = new System.Drawing.Font("Lucida Console", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            toolStripStatusLabel3.Name = "toolStripStatusLabel3";
            toolStripStatusLabel3.Size = new System.Drawing.Size(33, 17);
            toolStripStatusLabel3.Text = " |  ";
            // The progress bar and the separator before the date start hidden.
            toolStripStatusLabel3.Visible = false;
            // 
            // toolStripStatusLabel2
            // 
            toolStripStatusLabel2.BackColor = System.Drawing.SystemColors.Control;
            toolStripStatusLabel2.Name = "toolStripStatusLabel2";
            toolStripStatusLabel2.Size = new System.Drawing.Size(63, 17);
            // The date is taken once, when the bar is built, and is not refreshed afterwards.
            toolStripStatusLabel2.Text = DateTime.Now.ToString("dd/MM/yyyy");

            brStatus.ResumeLayout(false);
            brStatus.PerformLayout();
            Controls.Add(brStatus);
        }

        /// <summary>
        /// Writes into Items[0]. If this is called before Load has built brStatus, the null
        /// reference is swallowed and nothing is shown.
        /// </summary>
        protected void UserLogged(string Nome)
        {
            try
            {
                brStatus.Items[0].Text = " Usuário : " + Nome;
            }
            catch
            {
                //Evitar
            }
        }

        /// <summary>
        /// Runs from the Load event; the report is drawn before the status bar is created and
        /// added.
        /// </summary>
        private void iniciar()
        {
            ExibeMainReport();
            InicializeStatus();
        }

        /// <summary>
        /// Starts a fresh background thread on every call, so the process can exit without waiting
        /// for it. Errors while starting are ignored, leaving the cleared box empty.
        /// </summary>
        private void buscaTwitter()
        {
            try
            {
                txtTwitter.Clear();
                thrCarregando = new Thread(new ThreadStart(carregaTimeLineProtegido));
                thrCarregando.IsBackground = true;
                thrCarregando.Start();
            }
            catch
            {
                // representa que não foi possível buscar as mensagens do Twitter
            }
        }

        /// <summary>
        /// Thread entry point. An exception after the form is disposed or disposing is swallowed,
        /// since there are no controls left to update; any other exception is rethrown on the
        /// worker thread.
        /// </summary>
        private void carregaTimeLineProtegido()
        {
            try
            {
                carregaTimeLine();
            }
            catch
            {
                // Se o formulário já foi fechado, não há controles para atualizar.
                if (!IsDisposed && !Disposing)
                {
                    throw;
                }
            }
        }

        /// <summary>
        /// Default entry point used by the timer: fetch now and refresh every 30 minutes.
        /// </summary>
        public void carregarTwitter()
        {
            this.carregarTwitter(true, 30);
        }
        /// <summary>
        /// Stops the timer first so no tick fires while this runs, then uses Update and DoEvents to
        /// repaint the panel before the fetch starts. With buscar false the panel is hidden and the
        /// timer stays off.
        /// </summary>
        public void carregarTwitter(bool buscar, int tempoAtualizacao)
        {
            timerTwitter.Enabled = false;
            panelTwitter.Visible = true;
            panelTituloTwitter.Update();
            Application.DoEvents();
            if (buscar)
            {
                panelTwitter.Visible = true;
                panelTituloTwitter.Update();
                buscaTwitter();
                if (tempoAtualizacao > 0)
                {
                    // Converts minutes to milliseconds, so 30 gives 1,800,000 ms; a value of zero
                    // or less leaves the timer off.
                    timerTwitter.Interval = tempoAtualizacao * 60000;
                    timerTwitter.Enabled = true;
                }
                else
                {
                    timerTwitter.Enabled = false;
                }
            }
            else
            {
                panelTwitter.Visible = false;
            }
        }

        /// <summary>
        /// Runs on the worker thread, and the steps must stay in this order. The loading image is
        /// hidden only after dadosTwitter and servicoDisponivel are set, and hiding it is what
        /// triggers preencheTwitter.
        /// </summary>
        private void carregaTimeLine()
        {
            setCarregandoImagem(true);
            DataSet twitterDB = leitura.criaDataSet();
            List<string> conta = new List<string>();
            // caso tenha mais de uma conta/usuario para pesquisar, é só adicionar na lista de contas.
            conta.Add("conta_exemplo");
            int qtdeMsg = 0;
            // inclui os registros baixados do twitter na tabela paliativa
            leitura.lerTimeLine(twitterDB, "usuario_exemplo", "<TWITTER_PASSWORD>", conta, ref qtdeMsg);
            // grava se o servico está disponivel para o preenchimento do picControl.
            servicoDisponivel = leitura.ServicoDisponivel;
            dadosTwitter = leitura.ordenaDataset(twitterDB);

            setCarregandoImagem(false);
        }

        /// <summary>
        /// Signature used to re-issue preencheTwitter on the UI thread.
        /// </summary>
        public delegate void delCarrega();

        /// <summary>
        /// Writes only on the UI thread, re-issuing a call from the worker through Invoke. It
        /// clears the box, then for each row of the first table appends the DATA line in bold navy,
        /// the MENSAGEM wrapped to 45 characters, and a blank line.
        /// </summary>
        private void preencheTwitter()
        {
            Application.DoEvents();

            if (txtTwitter.InvokeRequired)
            {
                delCarrega del = new delCarrega(preencheTwitter);
                txtTwitter.Invoke(del);
            }
            else
            {
                // limpa o conteúdo do txtTwitter
                txtTwitter.Clear();
                for (int i = 0; i < dadosTwitter.Tables[0].Rows.Count; i++)
                {
                    // recupera a linha do dataset de twitter
                    string usuario = ConvertValue.ToString("USUARIO", i, dadosTwitter);
                    string data = ConvertValue.ToString("DATA", i, dadosTwitter);
                    string msg = ConvertValue.ToString("MENSAGEM", i, dadosTwitter);
                    // adiciona espaço em branco na frente do texto. Visual Effects!!! ^_^
                    data = ConvertValue.ToString(data + " ", 44, '-');
                    // insere a data/hora do twitte no txtTwitter
                    txtTwitter.AppendText(data + "\r\n");
                    // coloca o negrito na data/hora inserida.
                    if (txtTwitter.Text != "")
                    {
                        // Find returns the first match in the whole box. When two rows produce the
                        // same date line, the earlier one is styled again and the later one stays
                        // plain.
                        if (txtTwitter.Find(data) > -1)
                        {
                            txtTwitter.SelectionStart = txtTwitter.Find(data, RichTextBoxFinds.None);
                            txtTwitter.SelectionLength = data.Length;
                            txtTwitter.SelectionColor = System.Drawing.Color.Navy;
                            txtTwitter.SelectionFont = new Font(txtTwitter.Font.FontFamily, txtTwitter.Font.Size, FontStyle.Bold);
                        }
                    }
                    // insere a mensagem que foi twittada na linha de baixo da inserida anteriormente
                    List<string> listMsg = formataLinha(msg, 45);
                    for (int j = 0; j < listMsg.Count; j++)
                    {
                        txtTwitter.AppendText(listMsg[j] + "\r\n");
                    }
                    // insere um espaço entre a ultima e a proxima linha que será inserida no txtTwitter
                    txtTwitter.AppendText("\r\n");
                }

                // The warning label follows the flag set by the last fetch.
                lblServicoIndisponivel.Visible = !servicoDisponivel;
                panelTwitter.Select();
            }
        }

        /// <summary>
        /// Signature used to re-issue setCarregandoImagem with its flag on the UI thread.
        /// </summary>
        public delegate void delHabilita(bool enable);

        /// <summary>
        /// When called from the worker, Invoke runs this method again on the UI thread, which shows
        /// or hides the image and, when hiding, fills the box. The worker's own call then also
        /// reaches the check below and calls preencheTwitter, which marshals once more. A fetch
        /// therefore fills the box twice, the second pass clearing and rebuilding the same text.
        /// </summary>
        private void setCarregandoImagem(bool enable)
        {

            // as delegates são utilizadas para permitir a manipulação de objetos que não sejam criados dentro desta thread.
            // caso o objeto txtTwitter não tenha sido criado nessa thread, ele será retornado (InvokeRequired) como true.
            // caso o objeto tenha sido criado nessa thread, será retornado (InvokeRequired) como false.
            if (picCarregando.InvokeRequired)
            {
                delHabilita del = new delHabilita(setCarregandoImagem);
                picCarregando.Invoke(del, new object[] { enable });
            }
            else
            {
                picCarregando.Visible = enable;
            }

            // apenas o else entra aqui pqrquê é necessário checar se pode fechar a thread no fim da execução desse método.
            if (enable == false)
            {
                preencheTwitter();
            }
        }

        /// <summary>
        /// Centers the loading image using only the sizes of txtTwitter and the image, without
        /// adding txtTwitter's own Location. A 250x242 box and a 111x44 image give (69, 99).
        /// </summary>
        private void posicionaPicCarregando()
        {

            int x = (txtTwitter.Width - picCarregando.Width) / 2;
            int y = (txtTwitter.Height - picCarregando.Height) / 2;

            picCarregando.Location = new Point(x, y);

        }

        private void posicionaAvisoServico()
        {
            picCarregando.Location = new Point(picCarregando.Location.X, picCarregando.Location.Y);
        }

        /// <summary>
        /// Wraps texto into lines of at most qtdeCaracteres, breaking at the last space in each
        /// chunk and dropping that space. With a width of 45 and a 60-character text whose last
        /// space within the first 45 is at index 40, the first line is characters 0 to 39 and i
        /// moves to 41. The 19 remaining characters then form the second line. An empty text gives
        /// no lines; a null text or other failure returns the lines collected so far.
        /// </summary>
        private List<string> formataLinha(string texto, int qtdeCaracteres)
        {
            List<string> retorno = new List<string>();
            {
                try
                {
                    int i = 0;
                    int num = qtdeCaracteres;
                    string linha = "";
                    while (i < texto.Length)
                    {
                        if (i + num <= texto.Length)
                        {
                            linha = texto.Substring(i, num);
                            int j = 0;
                            for (j = num - 1; j >= 0; j--)
                            {
                                char letra = linha[j];
                                if (letra == ' ')
                                {
                                    // x counts characters from the space to the chunk end, so the
                                    // line keeps the j characters before the space and i skips
                                    // past the space. A space at j = 0 gives an empty line.
                                    int x = num - j;
                                    linha = linha.Substring(0, num - x);
                                    i = i + num - x + 1;
                                    // Setting j to -1 makes the loop's j-- leave it at -2, which
                                    // tells the check below that a space was found. When there is
                                    // no space, the loop ends with j at -1 and the whole chunk is
                                    // consumed.
                                    j = -1;
                                }
                            }
                            if (j == -1)
                            {
                                i += num;
                            }
                        }
                        else
                        {
                            // Reached for the tail, or at i = 0 when the whole text is shorter
                            // than the width; a 20-character text gives one line of 20.
                            if (qtdeCaracteres > texto.Length)
                            {
                                num = texto.Length;
                            }
                            else
                            {
                                num = (texto.Length - i);
                            }
                            linha = texto.Substring(i, num);
                            i += num;
                        }
                        retorno.Add(linha);
                    }
                    return retorno;
                }
                catch
                {
                    return retorno;
                }
            }
        }

        private void posicionaTwitter()
        {

            try
            {
                // Fills the space below the title panel: 340 - 47 - 51 = 242, the designer height.
                int alturaLabel = panelTwitter.Height - panelTituloTwitter.Height - panelTituloTwitter.Location.Y;
                txtTwitter.Height = alturaLabel;
            }
            catch
            {
            }
        }

        /// <summary>
        /// Opens the clicked link through fncMain.Link and gives focus back to the panel.
        /// </summary>
        private void abrirLink(LinkClickedEventArgs e)
        {
            fncMain.Link(e.LinkText);
            panelTwitter.Select();
        }

        #region Eventos

        private void Atualizacoes_Click(object sender, EventArgs e)
        {
            fncMain.MsgUpdt();
        }

        private void Calculadora_Click(object sender, EventArgs e)
        {
            fncMain.Calc();
        }

        private void Help_Click(object sender, EventArgs e)
        {
            fncMain.Help();
        }

        private void InternetExplorer_Click(object sender, EventArgs e)
        {
            fncMain.IE();
        }

        private void mdlMain_Load(object sender, EventArgs e)
        {
            iniciar();
        }

        private void VerificaIP_Click(object sender, EventArgs e)
        {
            fncMain.IP();
        }

        #endregion

        #region Eventos Picture Box

        private void picLogoGrupoDRABERIX_Click(object sender, EventArgs e)
        {
            fncMain.IE();
        }
        private void panelTwitter_Resize(object sender, EventArgs e)
        {
            posicionaTwitter();
        }

        private void picLogoGrupo_Click(object sender, EventArgs e)
        {
            fncMain.IE();
        }

        /// <summary>
        /// Fetches immediately and enables the timer with its current Interval, which is still 1000
        /// ms if no tick has run yet.
        /// </summary>
        private void picRefresh_Click(object sender, EventArgs e)
        {

            buscaTwitter();
            timerTwitter.Start();
        }

        /// <summary>
        /// Each tick re-runs carregarTwitter(), which stops the timer and restarts it at 30
        /// minutes. Unless carregarTwitter is called earlier, the first tick at the designer's 1000
        /// ms triggers the first load.
        /// </summary>
        private void timerTwitter_Tick(object sender, EventArgs e)
        {
            carregarTwitter();
        }
        /// <summary>
        /// Only drops the reference. The background worker is not stopped and relies on
        /// carregaTimeLineProtegido to swallow errors once the form is disposed.
        /// </summary>
        private void mdlMain_FormClosed(object sender, FormClosedEventArgs e)
        {
            thrCarregando = null;
        }

        /// <summary>
        /// Closing goes ahead only when Msg.Question returns true. If asking throws, Cancel stays
        /// false and the form closes.
        /// </summary>
        private void mdlMain_FormClosing(object sender, FormClosingEventArgs e)
        {
            try
            {
                //Garantir o fechamento do aplicativo
                e.Cancel = !Msg.Question("Deseja realmente sair?");
            }
            catch
            {
                //Apenas garantir a execução normal do método e evitar erro de execução mostrado à usuários
            }
        }
        #endregion

        #region Eventos Controls

        private void txtTwitter_LinkClicked(object sender, LinkClickedEventArgs e)
        {
            abrirLink(e);
        }

        private void txtTwitter_Resize(object sender, EventArgs e)
        {
            posicionaPicCarregando();
            posicionaAvisoServico();
        }

        #endregion

        #region Layout

        /// <summary>
        /// Disposes the designer container, which owns timerTwitter.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout. panelTwitter is docked right at 250 pixels and starts hidden, and
        /// wbReport fills the rest and also starts hidden. timerTwitter is created enabled with a
        /// 1000 ms interval, so its first tick comes about a second after the message loop runs.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.pnlFill = new Panel();
            this.pnlContext = new Panel();
            this.panelTwitter = new Panel();
            this.lblServicoIndisponivel = new Label();
            this.picCarregando = new PictureBox();
            this.panelTituloTwitter = new Panel();
            this.label1 = new Label();
            this.pictureBox2 = new PictureBox();
            this.picRefresh = new PictureBox();
            this.txtTwitter = new RichTextBox();
            this.wbReport = new WebBrowser();
            this.pnlBottom = new Panel();
            this.picLogoGrupoDRABERIX = new PictureBox();
            this.picLogoSolus = new PictureBox();
            this.timerTwitter = new System.Windows.Forms.Timer(this.components);
            this.pnlFill.SuspendLayout();
            this.pnlContext.SuspendLayout();
            this.panelTwitter.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picCarregando)).BeginInit();
            this.panelTituloTwitter.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picRefresh)).BeginInit();
            this.pnlBottom.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picLogoGrupoDRABERIX)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picLogoSolus)).BeginInit();
            this.SuspendLayout();
            // 
            // pnlFill
            // 
            this.pnlFill.BackColor = System.Drawing.Color.Transparent;
            this.pnlFill.Controls.Add(this.pnlContext);
            this.pnlFill.Controls.Add(this.pnlBottom);
            this.pnlFill.Dock = DockStyle.Fill;
            this.pnlFill.Location = new System.Drawing.Point(0, 0);
            this.pnlFill.Name = "pnlFill";
            this.pnlFill.Size = new System.Drawing.Size(725, 390);
            this.pnlFill.TabIndex = 12;
            // 
            // pnlContext
            // 
            this.pnlContext.BackColor = System.Drawing.Color.Transparent;
            this.pnlContext.Controls.Add(this.panelTwitter);
            this.pnlContext.Controls.Add(this.wbReport);
            this.pnlContext.Dock = DockStyle.Fill;
            this.pnlContext.Location = new System.Drawing.Point(0, 0);
            this.pnlContext.Name = "pnlContext";
            this.pnlContext.Size = new System.Drawing.Size(725, 340);
            this.pnlContext.TabIndex = 5;
            // 
            // panelTwitter
            // 
            this.panelTwitter.Controls.Add(this.lblServicoIndisponivel);
            this.panelTwitter.Controls.Add(this.picCarregando);
            this.panelTwitter.Controls.Add(this.panelTituloTwitter);
            this.panelTwitter.Controls.Add(this.txtTwitter);
            this.panelTwitter.Dock = DockStyle.Right;
            this.panelTwitter.Location = new System.Drawing.Point(475, 0);
            this.panelTwitter.Name = "panelTwitter";
            this.panelTwitter.Size = new System.Drawing.Size(250, 340);
            this.panelTwitter.TabIndex = 7;
            this.panelTwitter.Visible = false;
            this.panelTwitter.Resize += new EventHandler(this.panelTwitter_Resize);
            // 
            // lblServicoIndisponivel
            // 
            this.lblServicoIndisponivel.AutoSize = true;
            this.lblServicoIndisponivel.BackColor = System.Drawing.Color.WhiteSmoke;
            this.lblServicoIndisponivel.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            this.lblServicoIndisponivel.ForeColor = System.Drawing.Color.DeepSkyBlue;
            this.lblServicoIndisponivel.Location = new System.Drawing.Point(57, 122);
            this.lblServicoIndisponivel.Name = "lblServicoIndisponivel";
            this.lblServicoIndisponivel.Size = new System.Drawing.Size(137, 16);
            this.lblServicoIndisponivel.TabIndex = 13;
            this.lblServicoIndisponivel.Text = "Serviço Indisponível";
            this.lblServicoIndisponivel.Visible = false;
            // 
            // picCarregando
            // 
            this.picCarregando.BackColor = System.Drawing.Color.WhiteSmoke;
            this.picCarregando.BackgroundImageLayout = ImageLayout.None;
            this.picCarregando.Cursor = Cursors.WaitCursor;
            this.picCarregando.Image = Properties.Resources.carregando;
            this.picCarregando.Location = new System.Drawing.Point(70, 148);
            this.picCarregando.Name = "picCarregando";
            this.picCarregando.Size = new System.Drawing.Size(111, 44);
            this.picCarregando.SizeMode = PictureBoxSizeMode.CenterImage;
            this.picCarregando.TabIndex = 14;
            this.picCarregando.TabStop = false;
            this.picCarregando.Visible = false;
            // 
            // panelTituloTwitter
            // 
            this.panelTituloTwitter.BackColor = System.Drawing.Color.WhiteSmoke;
            this.panelTituloTwitter.BorderStyle = BorderStyle.Fixed3D;
            this.panelTituloTwitter.Controls.Add(this.label1);
            this.panelTituloTwitter.Controls.Add(this.pictureBox2);
            this.panelTituloTwitter.Controls.Add(this.picRefresh);
            this.panelTituloTwitter.Location = new System.Drawing.Point(0, 51);
            this.panelTituloTwitter.Name = "panelTituloTwitter";
            this.panelTituloTwitter.Size = new System.Drawing.Size(250, 47);
            this.panelTituloTwitter.TabIndex = 15;
            // 
            // label1
            // 
            this.label1.BackColor = System.Drawing.Color.WhiteSmoke;
            this.label1.Font = new System.Drawing.Font("Arial Rounded MT Bold", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.label1.ForeColor = System.Drawing.Color.SteelBlue;
            this.label1.Location = new System.Drawing.Point(46, 5);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(163, 37);
            this.label1.TabIndex = 11;
            this.label1.Text = "Canal de\r\nComunicação";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // pictureBox2
            // 
            this.pictureBox2.Image = Properties.Resources.TwitterLogo;
            this.pictureBox2.Location = new System.Drawing.Point(3, 2);
            this.pictureBox2.Name = "pictureBox2";
            this.pictureBox2.Size = new System.Drawing.Size(37, 41);
            this.pictureBox2.SizeMode = PictureBoxSizeMode.AutoSize;
            this.pictureBox2.TabIndex = 10;
            this.pictureBox2.TabStop = false;
            // 
            // picRefresh
            // 
            this.picRefresh.Cursor = Cursors.Hand;
            this.picRefresh.Image = Properties.Resources.refresh;
            this.picRefresh.Location = new System.Drawing.Point(215, 17);
            this.picRefresh.Name = "picRefresh";
            this.picRefresh.Size = new System.Drawing.Size(24, 24);
            this.picRefresh.SizeMode = PictureBoxSizeMode.CenterImage;
            this.picRefresh.TabIndex = 9;
            this.picRefresh.TabStop = false;
            this.picRefresh.Tag = "Atualizar";
            this.picRefresh.Click += new EventHandler(this.picRefresh_Click);
            // 
            // txtTwitter
            // 
            this.txtTwitter.BackColor = System.Drawing.Color.WhiteSmoke;
            this.txtTwitter.Cursor = Cursors.Hand;
            this.txtTwitter.Location = new System.Drawing.Point(0, 98);
            this.txtTwitter.Name = "txtTwitter";
            this.txtTwitter.ReadOnly = true;
            this.txtTwitter.Size = new System.Drawing.Size(250, 242);
            this.txtTwitter.TabIndex = 11;
            this.txtTwitter.Text = "";
            this.txtTwitter.LinkClicked += new LinkClickedEventHandler(this.txtTwitter_LinkClicked);
            this.txtTwitter.Resize += new EventHandler(this.txtTwitter_Resize);
            // 
            // wbReport
            // 
            this.wbReport.Dock = DockStyle.Fill;
            this.wbReport.Location = new System.Drawing.Point(0, 0);
            this.wbReport.MinimumSize = new System.Drawing.Size(20, 20);
            this.wbReport.Name = "wbReport";
            this.wbReport.Size = new System.Drawing.Size(725, 340);
            this.wbReport.TabIndex = 4;
            this.wbReport.Visible = false;
            // 
            // pnlBottom
            // 
            this.pnlBottom.Controls.Add(this.picLogoGrupoDRABERIX);
            this.pnlBottom.Controls.Add(this.picLogoSolus);
            this.pnlBottom.Dock = DockStyle.Bottom;
            this.pnlBottom.Location = new System.Drawing.Point(0, 340);
            this.pnlBottom.Name = "pnlBottom";
            this.pnlBottom.Size = new System.Drawing.Size(725, 50);
            this.pnlBottom.TabIndex = 4;
            // 
            // picLogoGrupoDRABERIX
            // 
            this.picLogoGrupoDRABERIX.Cursor = Cursors.Hand;
            this.picLogoGrupoDRABERIX.Dock = DockStyle.Right;
            this.picLogoGrupoDRABERIX.Image = Properties.Resources.logoDRABERIXRodape;
            this.picLogoGrupoDRABERIX.Location = new System.Drawing.Point(636, 0);
            this.picLogoGrupoDRABERIX.Name = "picLogoGrupoDRABERIX";
            this.picLogoGrupoDRABERIX.Size = new System.Drawing.Size(89, 50);
            this.picLogoGrupoDRABERIX.TabIndex = 6;
            this.picLogoGrupoDRABERIX.TabStop = false;
            this.picLogoGrupoDRABERIX.Click += new EventHandler(this.picLogoGrupoDRABERIX_Click);
            // 
            // picLogoSolus
            // 
            this.picLogoSolus.Dock = DockStyle.Left;
            this.picLogoSolus.Image = Properties.Resources.logoSolusRodape;
            this.picLogoSolus.Location = new System.Drawing.Point(0, 0);
            this.picLogoSolus.Name = "picLogoSolus";
            this.picLogoSolus.Size = new System.Drawing.Size(212, 50);
            this.picLogoSolus.TabIndex = 2;
            this.picLogoSolus.TabStop = false;
            // 
            // timerTwitter
            // 
            this.timerTwitter.Enabled = true;
            this.timerTwitter.Interval = 1000;
            this.timerTwitter.Tick += new EventHandler(this.timerTwitter_Tick);
            // 
            // mdlMain
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(((byte)(224)), ((byte)(224)), ((byte)(224)));
            this.ClientSize = new System.Drawing.Size(725, 390);
            this.Controls.Add(this.pnlFill);
            this.MinimumSize = new System.Drawing.Size(310, 310);
            this.Name = "mdlMain";
            this.Text = "Titulo do aplicativo";
            this.WindowState = FormWindowState.Maximized;
            this.FormClosing += new FormClosingEventHandler(this.mdlMain_FormClosing);
            this.FormClosed += new FormClosedEventHandler(this.mdlMain_FormClosed);
            this.Load += new EventHandler(this.mdlMain_Load);
            this.pnlFill.ResumeLayout(false);
            this.pnlContext.ResumeLayout(false);
            this.panelTwitter.ResumeLayout(false);
            this.panelTwitter.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picCarregando)).EndInit();
            this.panelTituloTwitter.ResumeLayout(false);
            this.panelTituloTwitter.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picRefresh)).EndInit();
            this.pnlBottom.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.picLogoGrupoDRABERIX)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picLogoSolus)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion
    }
}
