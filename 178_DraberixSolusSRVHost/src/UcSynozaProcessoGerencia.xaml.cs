/*
 * Lists transaction files kept under a server folder and reprocesses the unprocessed ones through
 * ServiceSynoza, showing the results in a WPF control. CarregarDados reads the folder path from
 * param_synoza and enables the inner grid only when a path is set. It then calls Pesquisar, which
 * lists the files in the Processado and NaoProcessados subfolders for each day of the date range
 * and binds them to two list boxes. btnReprocessar_Click starts Reprocessar on a background STA
 * thread, which walks each day and each file type in a fixed order, passes each parsed file to a
 * service method and counts successes and failures. The volatile reprocessando flag is shared by
 * that thread and the UI thread, and clearing it stops the loop at its next check. Error rows
 * reach the unprocessed list through AddItemNaoProcessadoEtapa, which reads the TituloEtapa and
 * TextoEtapa fields set just before each file.
 */
using Draberix.Framework.Core;
using Draberix.Framework.Data;
using Draberix.Framework.Handling;
using Draberix.Solus.Windows;
using PDV.BL;
using PDV.BL.Classes;
using PDV.SYNOZA;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Controls;

namespace Draberix.Solus.SRV.Host
{
    /// <summary>
    /// Lógica interna para UcSynozaProcessoGerencia.xaml
    /// </summary>
    public partial class UcSynozaProcessoGerencia : UserControl {
        #region Variáveis de Controle
        public Window Owner { get; set; }
        /// <summary>
        /// Passed to the service through SetIdEmpresa at the start of each Reprocessar run.
        /// </summary>
        public int IdEmpresa { get; set; }
        /// <summary>
        /// Must be set before CarregarDados is called; when it is null, that method only disables
        /// the grid and returns false. Reprocessar reads its ConnectionString directly, while
        /// GetConexao copies its fields into a new connection.
        /// </summary>
        public DatabaseConnection DbCon { get; set; }
        /// <summary>
        /// Written by both the UI thread (button handlers) and the Reprocessar thread, hence
        /// volatile. The loop tests it between days, between file types and before each file.
        /// </summary>
        private volatile bool reprocessando = false;
        /// <summary>
        /// WPF raises Loaded again each time the control is re-added to the visual tree, so this
        /// flag keeps the Global setup to the first time.
        /// </summary>
        private bool passouLoad = false;
        /// <summary>
        /// Stays empty until CarregarDados reads a row from param_synoza. While it is empty,
        /// Pesquisar lists nothing.
        /// </summary>
        private string caminhoServerFiles = "";
        /// <summary>
        /// Filled through an out parameter by each CarregarArquivoXml call, then read by
        /// ExibeExcecao for that same file type, so it only ever holds the load results of the most
        /// recent type.
        /// </summary>
        private List<KeyPair<string, Exception>> lstProcessamento;

        #endregion

        #region Construtor, Processos ao carregar
        public UcSynozaProcessoGerencia() {
            this.InitializeComponent();
            // Setup failures are swallowed so that the control is still created. The Loaded and
            // KeyDown handlers are attached after this block either way.
            try {
                // The inner grid starts disabled. Only CarregarDados enables it, and only when
                // param_synoza has a non-empty dir_arq_servidor. btnAtualizarTela sits outside
                // grdInterno, so it stays usable to trigger that load.
                this.HabilitarRecurso(false);
                // A maximum of 100 with a value of 0 shows an empty bar. AtualizarBarraProgresso
                // also sleeps 300 ms, so construction pauses that long on the UI thread.
                this.pgbProc.Maximum = 100;
                this.AtualizarBarraProgresso(100, 0, "");
                DateTime dtServer = DateTime.Now;
                // Both dates default to today, so Pesquisar and Reprocessar cover a single day
                // until the user edits the fields. The dd/MM/yyyy text is later parsed back with
                // ToDateTime.
                txtDataEmissaoAte.Text = dtServer.ToString("dd/MM/yyyy");
                txtDataEmissaoDe.Text = dtServer.ToString("dd/MM/yyyy");
                // Items must be empty before ItemsSource is assigned, because WPF throws when
                // ItemsSource is set on an ItemsControl that already holds items added directly.
                this.lstMsgsNaoProcessados.Items.Clear();
                this.lstMsgsProcessados.Items.Clear();
                // Binds the initial empty backing lists. Later updates assign copies made with
                // ToList rather than these instances.
                this.lstMsgsNaoProcessados.ItemsSource = ListaVisualNaoProcessados;
                this.lstMsgsProcessados.ItemsSource = ListaVisualProcessados;
            }
            catch {
            }

            this.Loaded += this.UcIntegracaoProcesso_Loaded;
            this.KeyDown += this.UcServicoSrv_KeyDown;
        }
        /// <summary>
        /// Runs the Global log and error-handler setup once, on the first Loaded event. Errors are
        /// reported through TratarErroW instead of being thrown.
        /// </summary>
        private void UcIntegracaoProcesso_Loaded(object sender, RoutedEventArgs e) {
            try {
                if (this.passouLoad == false) {
                    this.passouLoad = true;
                    Global.DefinirLog();
                    Global.DefinirTrataErro();

                }
            }
            catch (Exception ex) {
                Global.TratarErroW(ex);
            }
        }
        #endregion

        #region Metodos
        /// <summary>
        /// Builds a new DatabaseConnection from DbCon's provider name, server, database, user,
        /// password and port, so that CarregarDados works on its own object rather than on DbCon. A
        /// null DbCon throws here, which is why CarregarDados checks for it first.
        /// </summary>
        public DatabaseConnection GetConexao() {

            DatabaseConnection conexao = new DatabaseConnection(
                               DbCon.Provider.ToString(),
                               DbCon.ServerName,
                               DbCon.DatabaseName,
                               DbCon.UserName,
                               DbCon.UserPassword,
                               DbCon.ServerPort
                   );
            return conexao;
        }
        /// <summary>
        /// Dispatcher.Invoke runs the update synchronously on the UI thread, so the Reprocessar
        /// thread can write the label. Render priority queues the update with rendering work.
        /// </summary>
        private void UpdatePBD(string description) {
            this.lblDescricaoProc.Dispatcher.Invoke(() => {
                this.lblDescricaoProc.Content = description.AsString();
            }, System.Windows.Threading.DispatcherPriority.Render);
        }
        /// <summary>
        /// Sends the same text twice through UpdatePBD. Any exception, for example from a
        /// dispatcher that has already shut down, is dropped, so a label update never interrupts
        /// the processing loop.
        /// </summary>
        public void AtualizarDescrBarraProgresso(string descricao) {
            try {
                this.UpdatePBD(descricao);
                this.UpdatePBD(descricao);
            }
            catch {
            }
        }
        /// <summary>
        /// Sets the label, the value and the maximum in one dispatcher call. The maximum changes
        /// only when total is positive: AtualizarBarraProgresso(0, 0, "") keeps the previous
        /// maximum, puts the value at 0 and clears the label.
        /// </summary>
        public void UpdatePB(double total, double etapa, string descricao) {
            try {
                this.pgbProc.Dispatcher.Invoke(() => {
                    this.lblDescricaoProc.Content = descricao.AsString();
                    this.pgbProc.Value = etapa;
                    if (total > 0) { this.pgbProc.Maximum = total; }
                }, System.Windows.Threading.DispatcherPriority.Render);
            }
            catch (Exception ex) {
                Global.TratarErro(ex);
            }

        }
        /// <summary>
        /// Calls UpdatePB twice and then blocks the calling thread for 300 ms. Reprocessar calls it
        /// once per file, so 50 files add at least 15 seconds to a run on top of the processing
        /// time.
        /// </summary>
        public void AtualizarBarraProgresso(double total, double etapa, string descricao) {
            this.UpdatePB(total, etapa, descricao);
            this.UpdatePB(total, etapa, descricao);
            Thread.Sleep(300);
        }
        /// <summary>
        /// grdInterno holds the controls that depend on a configured server path. The refresh
        /// button sits outside it.
        /// </summary>
        public void HabilitarRecurso(bool habilita) {
            this.grdInterno.IsEnabled = habilita;
        }
        /// <summary>
        /// Returns true once the param_synoza select has returned, even when the table has no rows.
        /// Whether the grid is enabled depends separately on the path that was read.
        /// </summary>
        public bool CarregarDados() {
            bool executarOnline = false;
            try {
                this.HabilitarRecurso(false);
                if (this.DbCon != null) {
                    // Adds dir_arq_servidor to param_synoza when it is missing, before the select, so
                    // the read below finds the column on databases that lack it. The column is
                    // varchar(120), so a longer path cannot be stored.
                    var sqlAddCampoTmp = @" if not exists (select 1 from sys.all_columns c inner join sysobjects o on c.object_id = o.id  where
			o.id = object_id('param_synoza') and  c.name = 'dir_arq_servidor' and type = 'U')  alter table param_synoza add dir_arq_servidor varchar(120) null ";
                    DatabaseConnection conec = GetConexao();
                    // The return value is not checked; the select below runs either way.
                    conec.TryExecuteNonQuery(sqlAddCampoTmp);
                    var dsRetorno = conec.GetDataSet("select * from param_synoza ");
                    // Set as soon as the select returns. True means the database answered even
                    // when param_synoza has no rows. False means DbCon was null or an exception came
                    // before this point.
                    executarOnline = true;
                    // With no table or no row, the grid stays disabled and caminhoServerFiles and
                    // the text box keep whatever they held before.
                    if ((dsRetorno.Tables.Count > 0) && (dsRetorno.Tables[0].Rows.Count > 0)) {
                        caminhoServerFiles = dsRetorno.GetCell<string>("dir_arq_servidor");
                        this.txtCaminhoServerFiles.Text = caminhoServerFiles;
                        // A null or empty path leaves the grid disabled, which blocks searching
                        // and reprocessing from the grid's controls.
                        var habilitar = !string.IsNullOrEmpty(caminhoServerFiles);
                        this.HabilitarRecurso(habilitar);
                    }

                    // Runs even when no row was returned; it then lists nothing unless an earlier
                    // call had already stored a path.
                    this.Pesquisar(true, true, true);

                }
            }
            catch (Exception ex) {
                Global.TratarErroW(ex);
            }
            return executarOnline;
        }

        private void UcServicoSrv_KeyDown(object sender, System.Windows.Input.KeyEventArgs e) {
            
        }
        #endregion

        #region Evento
        /// <summary>
        /// Clears both backing lists and rebinds each list box to a fresh empty copy, on the UI
        /// thread so Reprocessar can call it. A plain List raises no change notifications, so
        /// assigning a new ItemsSource is how the view picks up the change.
        /// </summary>
        private void ClearList() {
            this.Dispatcher.Invoke(() => {
                this.ListaVisualNaoProcessados.Clear();
                this.ListaVisualProcessados.Clear();
                this.lstMsgsNaoProcessados.ItemsSource = this.ListaVisualNaoProcessados.ToList();
                this.lstMsgsProcessados.ItemsSource = this.ListaVisualProcessados.ToList();
            });
            
        }
        /// <summary>
        /// Used both as the service's EnviarMsg callback and in the per-file catch blocks. The row
        /// takes its type and file name from TituloEtapa and TextoEtapa, so it names whichever file
        /// Reprocessar or ExibeExcecao marked as current last.
        /// </summary>
        void AddItemNaoProcessadoEtapa(string erro) {
            var itemArq = new ArquivoSynozaItem();
            itemArq.TipoArquivo = TituloEtapa;
            itemArq.NomeArquivo = TextoEtapa;
            itemArq.ErroProcesso = erro;
            AddItemNaoProcessados(itemArq);

        }

        /// <summary>
        /// Used for errors that are not tied to a single file. The title and text are given
        /// explicitly instead of being read from the step fields.
        /// </summary>
        void AddItemNaoProcessado(string titulo, string texto, string erro) {
            var itemArq = new ArquivoSynozaItem();
            itemArq.TipoArquivo = titulo;
            itemArq.NomeArquivo = texto;
            itemArq.ErroProcesso = erro;
            AddItemNaoProcessados(itemArq);

        }

        /// <summary>
        /// Appends the row, rebinds the list box to a copy and scrolls to the last row so that the
        /// newest error stays visible. The index check skips scrolling when the list is empty.
        /// Everything runs inside one dispatcher call, so background callers are safe to use it.
        /// </summary>
        void AddItemNaoProcessados(ArquivoSynozaItem texto) {
            this.lstMsgsNaoProcessados.Dispatcher.Invoke(() => {
                ListaVisualNaoProcessados.Add(texto);
                this.lstMsgsNaoProcessados.ItemsSource = ListaVisualNaoProcessados.ToList();
                var index = this.lstMsgsNaoProcessados.Items.Count - 1;
                if (!(index < 0)) {
                    var item = this.lstMsgsNaoProcessados.Items[index];
                    this.lstMsgsNaoProcessados.ScrollIntoView(item);
                }

            });


        }

        /// <summary>
        /// Lists the files for each day of the range in one folder, one ArquivoSynozaItem per match,
        /// with Tipo set from the extension code. Results are grouped by day first, then by type.
        /// </summary>
        private List<ArquivoSynozaItem> RetornaArquivos(string caminho, DateTime dataDe, DateTime dataAte) {
            List < ArquivoSynozaItem> lstArquivos = new List<ArquivoSynozaItem>();
            // A missing folder yields an empty list rather than an exception, so the counters show
            // 0 for it.
            DirectoryInfo dirArqServer = new DirectoryInfo(caminho);
            if (dirArqServer.Exists) {
                List<string> lstDias = new List<string>();
                // The range is inclusive and steps one day at a time. A start after the end gives
                // no days and an empty result; a range from the 30th of one month to the 1st of
                // the next, in a 31-day month, gives three day strings.
                for (DateTime i = dataDe; i <= dataAte; i = i.AddDays(1)) {
                    var dia = i.ToString("ddMMyyyy");
                    lstDias.Add(dia);
                }

                // The file-type blocks run in the order 102, 103, 100, 106, 107, 101, 104, 105,
                // which is the same order Reprocessar processes them in, so both lists line up by
                // day and type.
                for (int t = 0; t < lstDias.Count; t++) {
                    var dtStr = lstDias[t];
                    // The day string D and an extension code form a pattern such as *D*.102, which
                    // matches any name that contains D and has the extension 102.
                    var padraoArqs = string.Format("*{0}*.", dtStr);

                    //Sangria
                    var arqs102 = PDV.BL.FNC.CarregarNomeArquivo(caminho, (padraoArqs + "102"));
                    for (int x = 0; x < arqs102.Count; x++)
                    {
                        // CaminhoArquivo keeps whatever the loader returned, and FileInfo splits
                        // it into Name and Extension; the extension includes its leading dot, such
                        // as ".102".
                        ArquivoSynozaItem itemArq = new ArquivoSynozaItem();
                        itemArq.CaminhoArquivo = arqs102[x];
                        FileInfo finfo = new FileInfo(itemArq.CaminhoArquivo);
                        itemArq.NomeArquivo = finfo.Name;
                        itemArq.ExtArquivo = finfo.Extension;
                        itemArq.TipoArquivo = "Sangria";
                        lstArquivos.Add(itemArq);
                    }

                    //Suprimento
                    var arqs103 = PDV.BL.FNC.CarregarNomeArquivo(caminho, (padraoArqs + "103"));
                    for (int x = 0; x < arqs103.Count; x++)
                    {
                        ArquivoSynozaItem itemArq = new ArquivoSynozaItem();
                        itemArq.CaminhoArquivo = arqs103[x];
                        FileInfo finfo = new FileInfo(itemArq.CaminhoArquivo);
                        itemArq.NomeArquivo = finfo.Name;
                        itemArq.ExtArquivo = finfo.Extension;
                        itemArq.TipoArquivo = "Suprimento";
                        lstArquivos.Add(itemArq);
                    }

                    //CupomFiscal
                    var arqs100 = PDV.BL.FNC.CarregarNomeArquivo(caminho, (padraoArqs + "100"));
                    for (int x = 0; x < arqs100.Count; x++)
                    {
                        ArquivoSynozaItem itemArq = new ArquivoSynozaItem();
                        itemArq.CaminhoArquivo = arqs100[x];
                        FileInfo finfo = new FileInfo(itemArq.CaminhoArquivo);
                        itemArq.NomeArquivo = finfo.Name;
                        itemArq.ExtArquivo = finfo.Extension;
                        itemArq.TipoArquivo = "Cupom Fiscal";
                        lstArquivos.Add(itemArq);
                    }

                    //CupomNaoFiscal
                    var arqs106 = PDV.BL.FNC.CarregarNomeArquivo(caminho, (padraoArqs + "106"));
                    for (int x = 0; x < arqs106.Count; x++)
                    {
                        ArquivoSynozaItem itemArq = new ArquivoSynozaItem();
                        itemArq.CaminhoArquivo = arqs106[x];
                        FileInfo finfo = new FileInfo(itemArq.CaminhoArquivo);
                        itemArq.NomeArquivo = finfo.Name;
                        itemArq.ExtArquivo = finfo.Extension;
                        itemArq.TipoArquivo = "Comprovante Não-Fiscal";
                        lstArquivos.Add(itemArq);
                    }

                    //Cancelamento
                    var arqs107 = PDV.BL.FNC.CarregarNomeArquivo(caminho, (padraoArqs + "107"));
                    for (int x = 0; x < arqs107.Count; x++)
                    {
                        ArquivoSynozaItem itemArq = new ArquivoSynozaItem();
                        itemArq.CaminhoArquivo = arqs107[x];
                        FileInfo finfo = new FileInfo(itemArq.CaminhoArquivo);
                        itemArq.NomeArquivo = finfo.Name;
                        itemArq.ExtArquivo = finfo.Extension;
                        itemArq.TipoArquivo = "Cancelamento";
                        lstArquivos.Add(itemArq);
                    }

                    //Abertura
                    var arqs101 = PDV.BL.FNC.CarregarNomeArquivo(caminho, (padraoArqs + "101"));
                    for (int x = 0; x < arqs101.Count; x++)
                    {
                        ArquivoSynozaItem itemArq = new ArquivoSynozaItem();
                        itemArq.CaminhoArquivo = arqs101[x];
                        FileInfo finfo = new FileInfo(itemArq.CaminhoArquivo);
                        itemArq.NomeArquivo = finfo.Name;
                        itemArq.ExtArquivo = finfo.Extension;
                        itemArq.TipoArquivo = "Abertura";
                        lstArquivos.Add(itemArq);
                    }

                    //Fechamento
                    var arqs104 = PDV.BL.FNC.CarregarNomeArquivo(caminho, (padraoArqs + "104"));
                    for (int x = 0; x < arqs104.Count; x++)
                    {
                        ArquivoSynozaItem itemArq = new ArquivoSynozaItem();
                        itemArq.CaminhoArquivo = arqs104[x];
                        FileInfo finfo = new FileInfo(itemArq.CaminhoArquivo);
                        itemArq.NomeArquivo = finfo.Name;
                        itemArq.ExtArquivo = finfo.Extension;
                        itemArq.TipoArquivo = "Fechamento";
                        lstArquivos.Add(itemArq);
                    }

                    //Redução Z
                    var arqs105 = PDV.BL.FNC.CarregarNomeArquivo(caminho, (padraoArqs + "105"));
                    for (int x = 0; x < arqs105.Count; x++)
                    {
                        ArquivoSynozaItem itemArq = new ArquivoSynozaItem();
                        itemArq.CaminhoArquivo = arqs105[x];
                        FileInfo finfo = new FileInfo(itemArq.CaminhoArquivo);
                        itemArq.NomeArquivo = finfo.Name;
                        itemArq.ExtArquivo = finfo.Extension;
                        itemArq.TipoArquivo = "Redução Z";
                        lstArquivos.Add(itemArq);
                    }
                }

            }
            else {

            }

            // Returns an empty list both when the folder is missing and when no name matches any
            // day.
            return lstArquivos;

        }


        /// <summary>
        /// Reads the date text boxes and writes the list boxes directly, so it must run on the UI
        /// thread. Reprocessar calls it through Dispatcher.Invoke.
        /// </summary>
        private void Pesquisar(bool atualizaNaoProcessados, bool atualizaProcessados, bool atualizaContadores) {

            try {
                // An unparsable date throws, the exception is sent to TratarErroW, and nothing on
                // screen changes.
                DateTime dtDe = txtDataEmissaoDe.Text.ToDateTime();
                DateTime dtAte = txtDataEmissaoAte.Text.ToDateTime();

                if (!string.IsNullOrEmpty(caminhoServerFiles)) {
                    var caminho = caminhoServerFiles;
                    // The path is passed by ref and may be changed before the subfolder names are
                    // appended directly to it.
                    FNC.VerificaBarraDir(ref caminho);
                    // The subfolder names are fixed literals: Processado in the singular and
                    // NaoProcessados in the plural. Folders with any other name are simply
                    // reported as empty.
                    var caminhoProc = caminho + "Processado\\";
                    var caminhoNaoProc = caminho + "NaoProcessados\\";

                    List<ArquivoSynozaItem> lstProc = new List<ArquivoSynozaItem>();
                    List<ArquivoSynozaItem> lstNaoProc = new List<ArquivoSynozaItem>();

                    lstNaoProc = RetornaArquivos(caminhoNaoProc, dtDe, dtAte);
                    lstProc = RetornaArquivos(caminhoProc, dtDe, dtAte);

                    // The three flags let Reprocessar refresh only the counters and the processed
                    // list at the end of a run, keeping the error rows it has added to the
                    // unprocessed list.
                    if (atualizaContadores) {
                        this.txtNumArquivosNaoProcessados.Text = lstNaoProc.Count.ToString();
                        this.txtNumArquivosProcessados.Text = lstProc.Count.ToString();
                    }

                    if (atualizaNaoProcessados) {
                        // Replaces the backing field with a new list. Later AddItemNaoProcessados
                        // calls append to this new list, and the list box is bound to a separate
                        // copy of it.
                        ListaVisualNaoProcessados = lstNaoProc.ToList();
                        this.lstMsgsNaoProcessados.ItemsSource = ListaVisualNaoProcessados.ToList();
                    }
                    if (atualizaProcessados)
                    {
                        ListaVisualProcessados = lstProc.ToList();
                        this.lstMsgsProcessados.ItemsSource = ListaVisualProcessados.ToList();
                    }
                }
            }
            catch (Exception ex) {
                Global.TratarErroW(ex);
            }
        }

        /// <summary>
        /// Backing lists for the two list boxes. Each ItemsSource gets a copy, so a change to these
        /// lists shows only after the list box is rebound.
        /// </summary>
        List<ArquivoSynozaItem> ListaVisualNaoProcessados = new List<ArquivoSynozaItem>();
        List<ArquivoSynozaItem> ListaVisualProcessados = new List<ArquivoSynozaItem>();
        /// <summary>
        /// The file type and file name of the current step. They are shared between Reprocessar,
        /// ExibeExcecao and AddItemNaoProcessadoEtapa and are written just before the work they
        /// describe.
        /// </summary>
        string TituloEtapa = "";
        string TextoEtapa = "";

        /// <summary>
        /// Runs on the background thread started by btnReprocessar_Click, and every UI access goes
        /// through the Dispatcher. Files of each day are taken by type in a fixed order and handed
        /// to the matching ServiceSynoza method, with failures counted and shown as rows.
        /// </summary>
        public void Reprocessar() {

            try {

                // btnReprocessar_Click has already set this flag before starting the thread;
                // setting it here too also covers a direct call.
                reprocessando = true;
                // A total of 0 keeps the current maximum and resets the value to 0 until the real
                // total is known.
                this.AtualizarBarraProgresso(0, 0, "");
                int qtdFalhasOPer = 0;
                int qtdProcessados = 0;

                List<ArquivoSynozaItem> lstProc = new List<ArquivoSynozaItem>();
                List<ArquivoSynozaItem> lstNaoProc = new List<ArquivoSynozaItem>();
                // The text boxes belong to the UI thread, so their text is read through the
                // Dispatcher.
                DateTime dtDe = this.Dispatcher.Invoke(() => txtDataEmissaoDe.Text.ToDateTime());
                DateTime dtAte = this.Dispatcher.Invoke(() => txtDataEmissaoAte.Text.ToDateTime());

                var caminho = caminhoServerFiles;
                FNC.VerificaBarraDir(ref caminho);
                var caminhoNaoProc = caminho + "NaoProcessados\\";
                var caminhoProc = caminho + "Processado\\";

                var diretorioNaoProc = new DirectoryInfo(caminhoNaoProc);



                // When the NaoProcessados folder is missing, the loop is skipped and the summary
                // reports zeros.
                if (diretorioNaoProc.Exists) {

                    // Builds the same inclusive ddMMyyyy day list that RetornaArquivos builds, so
                    // that the files processed here match the files counted below.
                    List<string> lstDias = new List<string>();
                    for (DateTime i = dtDe; i <= dtAte; i = i.AddDays(1)) {
                        var dia = i.ToString("ddMMyyyy");
                        lstDias.Add(dia);
                    }

                    // The listing happens before any processing, so lstNaoProc.Count, fixed at
                    // this point, is both the progress maximum and the Total in the summary.
                    ClearList();
                    lstProc = RetornaArquivos(caminhoProc, dtDe, dtAte);
                    lstNaoProc = RetornaArquivos(caminhoNaoProc, dtDe, dtAte);
                    this.Dispatcher.Invoke(() => {
                        this.txtNumArquivosNaoProcessados.Text = lstNaoProc.Count.ToString();
                        this.txtNumArquivosProcessados.Text = lstProc.Count.ToString();
                    });


                    // One service instance is configured once and reused for every day and every
                    // file type.
                    var servico = new ServiceSynoza();
                    // The service gets the connection string of DbCon, not a connection from
                    // GetConexao.
                    servico.StringConexao(this.DbCon.ConnectionString);
                    servico.SetIdEmpresa(this.IdEmpresa);
                    // Every message the service sends through this callback becomes a row in the
                    // unprocessed list, labelled with the current TituloEtapa and TextoEtapa.
                    servico.EnviarMsg = AddItemNaoProcessadoEtapa;


                    // The maximum is the number of unprocessed files across the whole range.
                    // Because qtdEtapa restarts each day, two days with 10 files each give a
                    // maximum of 20, while the value climbs from 0 to 9 on each day.
                    this.AtualizarBarraProgresso(lstNaoProc.Count, 0, "");

                    //todos os arquivos de um dia até outro dia fornecidos
                    for (int i = 0; i < lstDias.Count; i++) {
                        int qtdEtapa = 0;//a esta variavel controla em qual etapa de processamento estamos (a cada dia reseta o valor para zero)

                        var dtStr = lstDias[i];
                        var padraoArqs = string.Format("*{0}*.", dtStr);
                        // A stop request is checked at the start of each day, and again between
                        // file types and before each file.
                        if (!reprocessando)
                            break;

                        try {
                            #region Sangria
                            List<string> lstNomeArqs = new List<string>();
                            // The loader returns the parsed files, and its load failures come back
                            // in lstProcessamento. ExibeExcecao reports those failures and adds
                            // them to the failure count before the parsed files are processed.
                            var lstArqs102 = FNC.CarregarArquivoXml<Arquivo102>(caminhoNaoProc, (padraoArqs + "102"), out lstNomeArqs, out this.lstProcessamento);
                            ExibeExcecao(servico, ref qtdFalhasOPer, "Sangria");
                            try {
                                string caminhoArq = "";
                                int j = 0;
                                while (j < lstArqs102.Count) {
                                    try {
                                        // nomeArquivo is appended to the NaoProcessados path, so
                                        // the path given to the service and shown in the label is
                                        // the file's full path.
                                        caminhoArq = caminhoNaoProc + lstArqs102[j].nomeArquivo;
                                        // The step fields are set before any call that can report
                                        // an error, so the service callback and the catch block
                                        // both name this file.
                                        TituloEtapa = "Sangria";
                                        System.IO.FileInfo finfo = new System.IO.FileInfo(caminhoArq);
                                        TextoEtapa = finfo.Name;
                                        AtualizarDescrBarraProgresso(caminhoArq);
                                        // This break only leaves the loop over files. The flag
                                        // check after the region then leaves the loop over days,
                                        // and the progress update for this file is skipped.
                                        if (!reprocessando)
                                            break;
                                        var arq102 = lstArqs102[j];
                                        // A false return only increments the failure count here;
                                        // no row is added at this point.
                                        var retorno102 = servico.ProcessaSangria(arq102, caminhoArq, true);
                                        if (retorno102) {
                                            qtdProcessados = qtdProcessados + 1;
                                        }
                                        else {
                                            qtdFalhasOPer = qtdFalhasOPer + 1;
                                        }
                                    }
                                    catch (Exception ex) {
                                        // A failure in one file is counted, shown as a row and
                                        // logged, and the loop moves on to the next file of the
                                        // same type.
                                        qtdFalhasOPer = qtdFalhasOPer + 1;
                                        AddItemNaoProcessadoEtapa(ex.Message);
                                        Global.TratarErro(ex);
                                    }
                                    // Runs after every file, successful or not. qtdEtapa is
                                    // post-incremented, so the first file of each day shows the
                                    // value 0.
                                    this.AtualizarBarraProgresso(lstNaoProc.Count, qtdEtapa++, caminhoArq);
                                    j = j + 1;
                                }
                            }
                            catch (Exception ex) {
                                // Catches errors that escape the per-file handling. The remaining
                                // files of this type are skipped, but the next type still runs.
                                AddItemNaoProcessado("Erro", "Arquivos do tipo Sangria", ex.Message);
                                Global.TratarErro(ex);
                            }
                            #endregion Sangria

                            // Checked between types, so a stop request also skips the remaining
                            // types of the current day.
                            if (!reprocessando)
                                break;

                            #region Suprimento
                            // Suprimento (code 103) follows the same load, report and process
                            // pattern as Sangria, using ProcessaSuprimento.
                            var lstArqs103 = FNC.CarregarArquivoXml<Arquivo103>(caminhoNaoProc, (padraoArqs + "103"), out lstNomeArqs, out this.lstProcessamento);
                            ExibeExcecao(servico, ref qtdFalhasOPer, "Suprimento");

                            try {
                                string caminhoArq = "";
                                int j = 0;
                                while (j < lstArqs103.Count) {
                                    try {
                                        caminhoArq = caminhoNaoProc + lstArqs103[j].nomeArquivo;
                                        TituloEtapa = "Suprimento";
                                        System.IO.FileInfo finfo = new System.IO.FileInfo(caminhoArq);
                                        TextoEtapa = finfo.Name;
                                        AtualizarDescrBarraProgresso(caminhoArq);
                                        if (!reprocessando)
                                            break;
                                        var arq103 = lstArqs103[j];
                                        var retorno103 = servico.ProcessaSuprimento(arq103, caminhoArq, true);
                                        if (retorno103) {
                                            qtdProcessados = qtdProcessados + 1;
                                        }
                                        else {
                                            qtdFalhasOPer = qtdFalhasOPer + 1;
                                        }
                                    }
                                    catch (Exception ex) {
                                        qtdFalhasOPer = qtdFalhasOPer + 1;
                                        AddItemNaoProcessadoEtapa(ex.Message);
                                        Global.TratarErro(ex);
                                    }
                                    this.AtualizarBarraProgresso(lstNaoProc.Count, qtdEtapa++, caminhoArq);
                                    j = j + 1;
                                }

                            }
                            catch (Exception ex) {
                                AddItemNaoProcessado("Erro", "Arquivos do tipo Suprimento", ex.Message);

                                Global.TratarErro(ex);
                            }
                            #endregion Suprimento

                            if (!reprocessando)
                                break;

                            #region CupomFiscal
                            // Code 100 files are processed third, after the 102 and 103 files of
                            // the same day, and are passed to ProcessaVendaCf.
                            var lstArqs100 = FNC.CarregarArquivoXml<Arquivo100>(caminhoNaoProc, (padraoArqs + "100"), out lstNomeArqs, out this.lstProcessamento);
                            ExibeExcecao(servico, ref qtdFalhasOPer, "Cupom Fiscal");

                            try {
                                string caminhoArq = "";
                                int j = 0;
                                while (j < lstArqs100.Count) {
                                    try {
                                        caminhoArq = caminhoNaoProc + lstArqs100[j].nomeArquivo;
                                        TituloEtapa = "Cupom Fiscal";
                                        System.IO.FileInfo finfo = new System.IO.FileInfo(caminhoArq);
                                        TextoEtapa = finfo.Name;
                                        AtualizarDescrBarraProgresso(caminhoNaoProc + lstArqs100[j].nomeArquivo);
                                        if (!reprocessando)
                                            break;
                                        var arq100 = lstArqs100[j];
                                        var retorno100 = servico.ProcessaVendaCf(arq100, caminhoArq, true);
                                        if (retorno100) {
                                            qtdProcessados = qtdProcessados + 1;
                                        }
                                        else {
                                            qtdFalhasOPer = qtdFalhasOPer + 1;
                                        }
                                    }
                                    catch (Exception ex) {
                                        qtdFalhasOPer = qtdFalhasOPer + 1;
                                        AddItemNaoProcessadoEtapa(ex.Message);
                                        Global.TratarErro(ex);
                                    }
                                    this.AtualizarBarraProgresso(lstNaoProc.Count, qtdEtapa++, caminhoArq);
                                    j = j + 1;
                                }

                            }
                            catch (Exception ex) {
                                AddItemNaoProcessado("Erro", "Arquivos do tipo Cupom Fiscal", ex.Message);

                                Global.TratarErro(ex);
                            }
                            #endregion CupomFiscal

                            if (!reprocessando)
                                break;

                            #region Comprovante Não-Fiscal
                            // Code 106 files go to ProcessaVendaCnf. The titles here match those
                            // used by RetornaArquivos, so rows from both sources read the same.
                            var lstArqs106 = FNC.CarregarArquivoXml<Arquivo106>(caminhoNaoProc, (padraoArqs + "106"), out lstNomeArqs, out this.lstProcessamento);
                            ExibeExcecao(servico, ref qtdFalhasOPer, "Comprovante Não-Fiscal");
                            try {
                                string caminhoArq = "";
                                int j = 0;
                                while (j < lstArqs106.Count) {
                                    try {
                                        caminhoArq = caminhoNaoProc + lstArqs106[j].nomeArquivo;
                                        TituloEtapa = "Comprovante Não-Fiscal";
                                        System.IO.FileInfo finfo = new System.IO.FileInfo(caminhoArq);
                                        TextoEtapa = finfo.Name;
                                        AtualizarDescrBarraProgresso(caminhoArq);
                                        if (!reprocessando)
                                            break;
                                        var arq106 = lstArqs106[j];
                                        var retorno106 = servico.ProcessaVendaCnf(arq106, caminhoArq, true);
                                        if (retorno106) {
                                            qtdProcessados = qtdProcessados + 1;
                                        }
                                        else {
                                            qtdFalhasOPer = qtdFalhasOPer + 1;
                                        }
                                    }
                                    catch (Exception ex) {
                                        qtdFalhasOPer = qtdFalhasOPer + 1;
                                        AddItemNaoProcessadoEtapa(ex.Message);
                                        Global.TratarErro(ex);
                                    }
                                    this.AtualizarBarraProgresso(lstNaoProc.Count, qtdEtapa++, caminhoArq);
                                    j = j + 1;
                                }

                            }
                            catch (Exception ex) {
                                AddItemNaoProcessado("Erro", "Arquivos do tipo Comprovante Não-Fiscal", ex.Message);

                                Global.TratarErro(ex);
                            }
                            #endregion Comprovante Não-Fiscal

                            if (!reprocessando)
                                break;

                            #region Cancelamento
                            // Code 107 files go to ProcessaCancelamento, after all the sales types
                            // of the day.
                            var lstArqs107 = FNC.CarregarArquivoXml<Arquivo107>(caminhoNaoProc, (padraoArqs + "107"), out lstNomeArqs, out this.lstProcessamento);
                            ExibeExcecao(servico, ref qtdFalhasOPer, "Cancelamento");
                            try {
                                string caminhoArq = "";
                                int j = 0;
                                while (j < lstArqs107.Count) {
                                    try {
                                        caminhoArq = caminhoNaoProc + lstArqs107[j].nomeArquivo;
                                        TituloEtapa = "Cancelamento";
                                        System.IO.FileInfo finfo = new System.IO.FileInfo(caminhoArq);
                                        TextoEtapa = finfo.Name;
                                        AtualizarDescrBarraProgresso(caminhoArq);
                                        if (!reprocessando)
                                            break;
                                        var arq107 = lstArqs107[j];
                                        var retorno107 = servico.ProcessaCancelamento(arq107, caminhoArq, true);
                                        if (retorno107) {
                                            qtdProcessados = qtdProcessados + 1;
                                        }
                                        else {
                                            qtdFalhasOPer = qtdFalhasOPer + 1;
                                        }
                                    }
                                    catch (Exception ex) {
                                        qtdFalhasOPer = qtdFalhasOPer + 1;
                                        AddItemNaoProcessadoEtapa(ex.Message);
                                        Global.TratarErro(ex);
                                    }
                                    this.AtualizarBarraProgresso(lstNaoProc.Count, qtdEtapa++, caminhoArq);
                                    j = j + 1;
                                }

                            }
                            catch (Exception ex) {
                                AddItemNaoProcessado("Erro", "Arquivos do tipo Cancelamento", ex.Message);

                                Global.TratarErro(ex);
                            }
                            #endregion Cancelamento

                            if (!reprocessando)
                                break;

                            #region Abertura
                            // Code 101 files go to ProcessaAbertura, after the sales and
                            // cancellations of the same day.
                            var lstArqs101 = FNC.CarregarArquivoXml<Arquivo101>(caminhoNaoProc, (padraoArqs + "101"), out lstNomeArqs, out this.lstProcessamento);
                            ExibeExcecao(servico, ref qtdFalhasOPer, "Abertura");
                            try {
                                string caminhoArq = "";
                                int j = 0;
                                while (j < lstArqs101.Count) {
                                    try {
                                        caminhoArq = caminhoNaoProc + lstArqs101[j].nomeArquivo;
                                        TituloEtapa = "Abertura";
                                        System.IO.FileInfo finfo = new System.IO.FileInfo(caminhoArq);
                                        TextoEtapa = finfo.Name;
                                        AtualizarDescrBarraProgresso(caminhoArq);
                                        if (!reprocessando)
                                            break;
                                        var arq101 = lstArqs101[j];
                                        var retorno101 = servico.ProcessaAbertura(arq101, caminhoArq, true);
                                        if (retorno101) {
                                            qtdProcessados = qtdProcessados + 1;
                                        }
                                        else {
                                            qtdFalhasOPer = qtdFalhasOPer + 1;
                                        }
                                    }
                                    catch (Exception ex) {
                                        qtdFalhasOPer = qtdFalhasOPer + 1;
                                        AddItemNaoProcessadoEtapa(ex.Message);
                                        Global.TratarErro(ex);
                                    }
                                    this.AtualizarBarraProgresso(lstNaoProc.Count, qtdEtapa++, caminhoArq);
                                    j = j + 1;
                                }

                            }
                            catch (Exception ex) {
                                AddItemNaoProcessado("Erro", "Arquivos do tipo Abertura", ex.Message);

                                Global.TratarErro(ex);
                            }
                            #endregion Abertura

                            if (!reprocessando)
                                break;

                            #region Fechamento
                            // Code 104 files go to ProcessaFechamento, after the 101 files of the
                            // same day.
                            var lstArqs104 = FNC.CarregarArquivoXml<Arquivo104>(caminhoNaoProc, (padraoArqs + "104"), out lstNomeArqs, out this.lstProcessamento);
                            ExibeExcecao(servico, ref qtdFalhasOPer, "Fechamento");
                            try {
                                string caminhoArq = "";
                                int j = 0;
                                while (j < lstArqs104.Count) {
                                    try {
                                        caminhoArq = caminhoNaoProc + lstArqs104[j].nomeArquivo;
                                        TituloEtapa = "Fechamento";
                                        System.IO.FileInfo finfo = new System.IO.FileInfo(caminhoArq);
                                        TextoEtapa = finfo.Name;
                                        AtualizarDescrBarraProgresso(caminhoArq);
                                        if (!reprocessando)
                                            break;
                                        var arq104 = lstArqs104[j];
                                        var retorno104 = servico.ProcessaFechamento(arq104, caminhoArq, true);
                                        if (retorno104) {
                                            qtdProcessados = qtdProcessados + 1;
                                        }
                                        else {
                                            qtdFalhasOPer = qtdFalhasOPer + 1;
                                        }
                                    }
                                    catch (Exception ex) {
                                        qtdFalhasOPer = qtdFalhasOPer + 1;
                                        AddItemNaoProcessadoEtapa(ex.Message);
                                        Global.TratarErro(ex);
                                    }
                                    this.AtualizarBarraProgresso(lstNaoProc.Count, qtdEtapa++, caminhoArq);
                                    j = j + 1;
                                }

                            }
                            catch (Exception ex) {
                                AddItemNaoProcessado("Erro", "Arquivos do tipo Fechamento", ex.Message);

                                Global.TratarErro(ex);
                            }
                            #endregion Fechamento

                            if (!reprocessando)
                                break;

                            #region RZ
                            // Code 105 files are processed last in each day, through ProcessaRz.
                            var lstArqs105 = FNC.CarregarArquivoXml<Arquivo105>(caminhoNaoProc, (padraoArqs + "105"), out lstNomeArqs, out this.lstProcessamento);
                            ExibeExcecao(servico, ref qtdFalhasOPer, "Redução Z");
                            try {
                                string caminhoArq = "";
                                int j = 0;
                                while (j < lstArqs105.Count) {
                                    try {
                                        caminhoArq = caminhoNaoProc + lstArqs105[j].nomeArquivo;
                                        TituloEtapa = "Redução Z";
                                        System.IO.FileInfo finfo = new System.IO.FileInfo(caminhoArq);
                                        TextoEtapa = finfo.Name;
                                        AtualizarDescrBarraProgresso(caminhoArq);
                                        if (!reprocessando)
                                            break;
                                        var arq105 = lstArqs105[j];
                                        var retorno105 = servico.ProcessaRz(arq105, caminhoArq, true);
                                        if (retorno105) {
                                            qtdProcessados = qtdProcessados + 1;
                                        }
                                        else {
                                            qtdFalhasOPer = qtdFalhasOPer + 1;
                                        }
                                    }
                                    catch (Exception ex) {
                                        qtdFalhasOPer = qtdFalhasOPer + 1;
                                        AddItemNaoProcessadoEtapa(ex.Message);
                                        Global.TratarErro(ex);
                                    }
                                    this.AtualizarBarraProgresso(lstNaoProc.Count, qtdEtapa++, caminhoArq);
                                    j = j + 1;
                                }
                            }
                            catch (Exception ex) {
                                AddItemNaoProcessado("Erro", "Arquivos do tipo Redução Z", ex.Message);
                                Global.TratarErro(ex);
                            }
                            #endregion RZ



                        }
                        catch (Exception ex) {
                            // Catches day-level errors, such as a loader throwing. The remaining
                            // types of that day are skipped and the next day begins.
                            AddItemNaoProcessado("Erro", "Listagem de arquivos", ex.Message);
                            Global.TratarErro(ex);
                        }
                    }

                }

                // The flag is cleared before the refresh so that the button offers a new run
                // again.
                reprocessando = false;
                // Refreshes only the processed list and both counters, leaving the error rows of
                // this run in the unprocessed list.
                this.Dispatcher.Invoke(() => this.Pesquisar(false, true, true));
                // Total is the count listed before processing began, and Falhas also includes load
                // failures, so the parts need not add up to it. With 10 files listed, 1 load
                // failure, 2 false returns and 7 successes, the summary shows 10, 3 and 7; a
                // stopped run shows a smaller sum.
                MessageBoxResult res =  System.Windows.MessageBox.Show("Resumo do reprocessamento:" + Environment.NewLine +
                    string.Format("Total: {0} Arquivos", lstNaoProc.Count) + Environment.NewLine +
                    string.Format("Falhas: {0} Arquivos", qtdFalhasOPer) + Environment.NewLine +
                    string.Format("Processados: {0} Arquivos", qtdProcessados), "Atenção", MessageBoxButton.OK);

                // Empties the bar and its label once the summary has been closed.
                this.AtualizarBarraProgresso(0, 0, "");

            }
            catch (Exception ex) {
                // Clears the flag so that a later click can start a new run after an unexpected
                // error.
                reprocessando = false;
                AddItemNaoProcessado("Erro", ex.Message, "");
                Global.TratarErro(ex);
            }
        }

        

        /// <summary>
        /// For each load failure of one file type, sets the step fields and passes the exception to
        /// the service together with a message that names the type and the file. Each key must
        /// contain a ';'; the second segment is used as the file path.
        /// </summary>
        private void ExibeExcecao(ServiceSynoza servico, ref int qtdFalhas, string tipoArquivo) {
            
            foreach (KeyPair<string, Exception> par in this.lstProcessamento)
            {
                TituloEtapa = tipoArquivo;
                TextoEtapa = Path.GetFileName(par.Key.Split(';')[1]);

                var arquivoProcessado = Path.GetFileName(par.Key.Split(';')[1]);
               servico.TrataExcecao(par.Value, " \nErro ao carregar o arquivo de " + tipoArquivo + " " +arquivoProcessado + " \t", false);
            }
            // Each load failure adds one to the caller's failure count, whether or not the service
            // reports it.
            qtdFalhas = qtdFalhas + this.lstProcessamento.Count;

        }



        /// <summary>
        /// Asks for confirmation only when verificaServico is true and a run is active.
        /// btnReprocessar_Click passes false because it has already asked the user.
        /// </summary>
        private void PararReprocessamento(bool verificaServico) {
            try {
                var permitirParar = true;
                if (verificaServico && reprocessando) {
                    var resposta = System.Windows.MessageBox.Show("Existe um reprocessamento em execução." + Environment.NewLine + "Deseja interromper o processo?",
                                      "Atenção", MessageBoxButton.YesNo);
                    permitirParar = (resposta == MessageBoxResult.Yes);
                }
                // Clearing the flag does not interrupt the service call in progress. The loop
                // stops at its next check, after the current file.
                if (permitirParar)
                    reprocessando = false;

            }
            catch (Exception ex) {
                Global.TratarErro(ex);
                this.AddItemNaoProcessado("Erro", ex.Message, "");
            }
        }



        /// <summary>
        /// Acts as a toggle. While a run is active the click offers to stop it and returns;
        /// otherwise it starts a new run.
        /// </summary>
        private void btnReprocessar_Click(object sender, RoutedEventArgs e) {
            if (reprocessando) {
                var resposta = System.Windows.MessageBox.Show("Existe um reprocessamento em execução." + Environment.NewLine + "Deseja interromper o processo?",
                                      "Atenção", MessageBoxButton.YesNo);
                if (resposta == MessageBoxResult.Yes)
                    this.PararReprocessamento(false);
                return;
            }
            // Switches to the unprocessed tab, where the error rows of the run appear.
            this.tbiNaoProcessados.IsSelected = true;
            // The flag is set before the thread starts, so a second click that arrives before
            // Reprocessar begins offers to stop the run instead of starting another one.
            reprocessando = true;
            var thread = new Thread(this.Reprocessar);
            thread.IsBackground = true;
            // The apartment state has to be set before Start, or the call throws.
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
        }

        #endregion

        /// <summary>
        /// Runs synchronously on the UI thread, so listing a large folder over a long date range
        /// blocks the screen until it finishes.
        /// </summary>
        private void btnPesquisar_Click(object sender, RoutedEventArgs e) {
            this.tbiNaoProcessados.IsSelected = true;
            this.Pesquisar(true, true, true);
        }

        private void btnAtualizarTela_Click(object sender, RoutedEventArgs e) {
            try {
                // The return value is ignored; the warning below depends only on the text box.
                this.CarregarDados();
                // The field only changes when param_synoza returns a row, so the warning reflects the
                // last path read, or an empty field if none was ever read.
                var vazio = string.IsNullOrEmpty(txtCaminhoServerFiles.Text);
                if (vazio) {
                    System.Windows.MessageBox.Show("O caminho da pasta ServerFiles não está configurado." + Environment.NewLine + "O recurso para reprocessamento de arquivos estará desabilitado até que o problema seja resolvido.", "Atenção", MessageBoxButton.OK, MessageBoxImage.Warning);
                }

            }
            catch (Exception ex) {
                Global.TratarErroW(ex);
            }
            
        }
    }
}
