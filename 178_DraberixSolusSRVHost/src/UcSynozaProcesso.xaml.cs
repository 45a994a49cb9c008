/*
 * Hosts the control screen for the SYNOZA process: it reads the settings row from param_synoza,
 * starts and stops a SolusWinService, and shows that service's messages, progress and last load
 * dates. IniciarServico wires callbacks into the service for list updates, the progress bar, the
 * countdown and the success and reconnect hooks, so the service drives this control. The static
 * StaticVariables.ServicoExecutando flag decides whether a start asks to restart and whether a
 * reconnect is tried. DbCon must be set before any load or start, since each query goes through a
 * new connection built from it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using PDV.SYNOZA;
using Draberix.Framework.Data;

namespace Draberix.Solus.SRV.Host
{
    /// <summary>
    /// Interaction logic for UcSynozaProcesso.xaml
    /// </summary>
    public partial class UcSynozaProcesso : UserControl
    {
        /// <summary>
        /// Created on the first IniciarServico call and reused by later starts, stops and
        /// reconnects. While it is null, PararServico does nothing.
        /// </summary>
        private SolusWinService servico;
        public Window Owner { get; set; }
        public DatabaseConnection DbCon { get; set; }
        /// <summary>
        /// Invoked as (true, false) just before each start. UcSynozaSistema.EditIcon assigns it,
        /// and IniciarServico also hands it to the service when creating it.
        /// </summary>
        public System.Action<bool, bool> EditIconSynoza;

        /// <summary>
        /// Static, so every instance shares it: while one reconnect wait is in progress, further
        /// ExecOnReconnect calls from any instance schedule nothing.
        /// </summary>
        private static bool _reconnectionThreadSleeping = false;

        private int idEmpresa;
        private string urlServico;
        private int tempoEsperaProcesso;
        private int tempoMaxProcesso;

        private bool refazerCargaDados,
                     enviaCargaParametros,
                     enviarCargaProdutos,
                     enviarCargaDados,
                     ativo;

        DateTime datahora_carga_parametro,
                 datahora_carga_produto,
                 datahora_carga_dados;

        string dhCargaParametro,
               dhCargaProduto,
               dhCargaDado;

        /// <summary>
        /// Backing list for lstMsgs. A plain List raises no change notifications, so AddItem hands
        /// the control a fresh copy each time.
        /// </summary>
        private List<MdListaItemServico> ListaVisual = new List<MdListaItemServico>();
        public bool SetaMemoriaSQL = false;

        public UcSynozaProcesso()
        {
            InitializeComponent();
            pgbProc.Maximum = 100;
            AtualizarBarraProgresso(100, 0, "");

            // Shown as dd/MM/yyyy HH:mm:ss, reading 01/01/1900 00:00:00 whenever
            // ToDateTimeOrDefault falls back to its default.
            txtDataEnvioParametro.Text = dhCargaParametro.ToDateTimeOrDefault(new DateTime(1900, 1, 1)).ToString("dd/MM/yyyy HH:mm:ss");
            txtDataEnvioDados.Text = dhCargaDado.ToDateTimeOrDefault(new DateTime(1900, 1, 1)).ToString("dd/MM/yyyy HH:mm:ss");
            txtDataEnvioProduto.Text = dhCargaProduto.ToDateTimeOrDefault(new DateTime(1900, 1, 1)).ToString("dd/MM/yyyy HH:mm:ss");

            // WPF refuses an ItemsSource while Items still holds entries, so Items is emptied
            // first.
            lstMsgs.Items.Clear();
            lstMsgs.ItemsSource = ListaVisual;

            // Global's log and error handler are created on Loaded. Before any control's Loaded
            // has run, Global.TratarErro and TratarErroW do nothing, since both skip a null
            // handler.
            this.Loaded += UcIntegracaoProcesso_Loaded;
            this.KeyDown += UcServicoSrv_KeyDown;
        }

        bool passouLoad = false;
        private void UcIntegracaoProcesso_Loaded(object sender, RoutedEventArgs e)
        {
            try
            {
                // Loaded can fire again each time the control re-enters the visual tree, so this
                // flag limits the Global setup to the first one.
                if (!passouLoad)
                {
                    passouLoad = true;
                    Global.DefinirLog();
                    Global.DefinirTrataErro();
                }
            }
            catch (Exception ex)
            {
                Global.TratarErroW(ex);
            }
        }

        /// <summary>
        /// Builds a new DatabaseConnection from DbCon's provider, server, database, user, password
        /// and port, so each query gets its own connection object. DbCon must be non-null, which is
        /// why callers check it first.
        /// </summary>
        public DatabaseConnection GetConexao()
        {
            var con = new DatabaseConnection(DbCon.Provider.ToString(), DbCon.ServerName, DbCon.DatabaseName, DbCon.UserName, DbCon.UserPassword, DbCon.ServerPort);
            return con;
        }

        #region Métodos Auxiliares

        public void AtualizarDescrBarraProgresso(string descricao)
        {
            try
            {
                lblDescricaoProc.Dispatcher.Invoke(new Action(() =>
                {
                    lblDescricaoProc.Content = descricao.AsString();
                }));
            }
            catch
            {
            }
        }

        /// <summary>
        /// The service uses this callback for progress. total is applied only when it is positive,
        /// so passing 0 keeps the current maximum: with Maximum at 100, a call of (0, 40, "x")
        /// moves the bar to 40 of 100.
        /// </summary>
        public void AtualizarBarraProgresso(double total, double etapa,string descricao)
        {
            try
            {
                pgbProc.Dispatcher.Invoke(new Action(() =>
                {
                    lblDescricaoProc.Content = descricao.AsString();
                    pgbProc.Value = etapa;

                    if (total > 0)
                    {
                        pgbProc.Maximum = total;
                    }
                }));
            }
            catch (Exception ex)
            {

                Global.TratarErro(ex);
            }
        }

        /// <summary>
        /// Refreshes the three date boxes from param_synoza after a successful run. Unlike
        /// CarregarDados, it puts the text box updates on the Dispatcher and catches its own
        /// errors, so it can run off the UI thread.
        /// </summary>
        private void AtualizarDatas()
        {
            try
            {
                if (DbCon != null)
                {
                    var conBase = GetConexao();

                    var ds = conBase.GetDataSet(@"select datahora_carga_parametro, datahora_carga_produto, datahora_carga_dados from param_synoza");

                    // If param_synoza is empty, nothing is read and the dates stay as they are.
                    if (ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
                    {
                        // These locals hide the fields of the same names, so the values read here
                        // go only to the text boxes.
                        string dhCargaParametro = ds.GetCell<string>("datahora_carga_parametro");
                        string dhCargaProduto = ds.GetCell<string>("datahora_carga_produto");
                        string dhCargaDado = ds.GetCell<string>("datahora_carga_dados");

                        this.Dispatcher.Invoke(new Action(() => {
                            txtDataEnvioParametro.Text = dhCargaParametro.ToDateTimeOrDefault(new DateTime(1900, 1, 1)).ToString("dd/MM/yyyy HH:mm:ss");
                            txtDataEnvioDados.Text = dhCargaDado.ToDateTimeOrDefault(new DateTime(1900, 1, 1)).ToString("dd/MM/yyyy HH:mm:ss");
                            txtDataEnvioProduto.Text = dhCargaProduto.ToDateTimeOrDefault(new DateTime(1900, 1, 1)).ToString("dd/MM/yyyy HH:mm:ss");
                        }));
                    }
                }
            }
            catch (Exception ex)
            {
                Global.TratarErro(ex);
            }
        }
        #endregion

        /// <summary>
        /// Reads the settings row of param_synoza into the fields and the date boxes. It returns
        /// true whenever DbCon is set and the query succeeds, even when the table is empty; in that
        /// case the fields keep their earlier values. It has no try/catch, so query errors reach
        /// the caller. It writes the text boxes directly, so it must run on the UI thread.
        /// </summary>
        public bool CarregarDados()
        {
            var carregou = false;

            if (DbCon != null)
            {
                var conBase = GetConexao();

                var ds = conBase.GetDataSet(@"select * from param_synoza");

                carregou = true;

                if (ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
                {
                    idEmpresa = ds.GetCell<int>("id_empresa");
                    tempoEsperaProcesso = ds.GetCell<int>("tempo_espera_processo");
                    tempoMaxProcesso = ds.GetCell<int>("tempo_maximo_processo");
                    ativo = ds.GetCell<bool>("ativo");
                    urlServico = ds.GetCell<string>("url_srv_synoza");

                    refazerCargaDados = ds.GetCell<bool>("refazer_carga_dados");
                    enviaCargaParametros = ds.GetCell<bool>("envia_carga_parametro");
                    enviarCargaDados = ds.GetCell<bool>("envia_carga_dado");
                    enviarCargaProdutos = ds.GetCell<bool>("envia_carga_produto");

                    string dhCargaParametro = ds.GetCell<string>("datahora_carga_parametro");
                    string dhCargaProduto = ds.GetCell<string>("datahora_carga_produto");
                    string dhCargaDado = ds.GetCell<string>("datahora_carga_dados");

                    txtDataEnvioParametro.Text = dhCargaParametro.ToDateTimeOrDefault(new DateTime(1900, 1, 1)).ToString("dd/MM/yyyy HH:mm:ss");
                    txtDataEnvioDados.Text = dhCargaDado.ToDateTimeOrDefault(new DateTime(1900, 1, 1)).ToString("dd/MM/yyyy HH:mm:ss");
                    txtDataEnvioProduto.Text = dhCargaProduto.ToDateTimeOrDefault(new DateTime(1900, 1, 1)).ToString("dd/MM/yyyy HH:mm:ss");
                }
            }

            return carregou;
        }

        private void UcServicoSrv_KeyDown(object sender, KeyEventArgs e)
        {
        }

        #region Métodos e Funções para ajustes diversos

        #region WPF
        private void ClearList()
        {
            lstMsgs.Dispatcher.Invoke(new Action(() =>
            {
                ListaVisual.Clear();
            }));
        }

        private void RemoveLastItem()
        {
            lstMsgs.Dispatcher.Invoke(new Action(() =>
            {
                // Count - 1 is -1 for an empty list, so removing from an empty list does nothing.
                var index = ListaVisual.Count - 1;
                if (index >= 0)
                {
                    ListaVisual.RemoveAt(index);
                }
            }));
        }

        /// <summary>
        /// Appends a one-line message and scrolls to it. The item is built on the caller's thread;
        /// only the list change and the scroll run on the Dispatcher. ItemsSource gets a new copy
        /// each time because a List raises no change events, and only a new instance makes the
        /// ListBox show the addition.
        /// </summary>
        private void AddItem(string texto)
        {
            var item = new MdListaItemServico();
            item.Texto = texto.AsString();

            lstMsgs.Dispatcher.Invoke(new Action(() =>
            {
                ListaVisual.Add(item);
                lstMsgs.ItemsSource = ListaVisual.ToList();
                // The index is taken from the new copy, so after the first message is added it is
                // 0 and that message is scrolled into view.
                var index = lstMsgs.Items.Count - 1;
                if (index >= 0)
                {
                    var target = lstMsgs.Items[index];
                    lstMsgs.ScrollIntoView(target);
                }
            }));
        }

        private void AddItem2(string texto, string texto2, string textoErro)
        {
            var item = new MdListaItemServico();
            item.Texto = texto.AsString();
            item.Texto2 = texto2.AsString();
            item.Texto3 = textoErro.AsString();

            lstMsgs.Dispatcher.Invoke(new Action(() =>
            {
                ListaVisual.Add(item);
                lstMsgs.ItemsSource = ListaVisual.ToList();
                var index = lstMsgs.Items.Count - 1;
                if (index >= 0)
                {
                    var target = lstMsgs.Items[index];
                    lstMsgs.ScrollIntoView(target);
                }
            }));
        }
        #endregion

        private void ExecOnSuccess()
        {
            try
            {
                AtualizarDatas();
            }
            catch (Exception ex)
            {
                Global.TratarErro(ex);
            }
        }

        /// <summary>
        /// Schedules a restart a minute later, unless one is already waiting or the service is
        /// running. BeginInvoke queues the work at Background priority, so the caller returns at
        /// once. The one-minute wait then runs inside that Dispatcher callback.
        /// </summary>
        private void ExecOnReconnect()
        {
            try
            {
                if (!_reconnectionThreadSleeping && !StaticVariables.ServicoExecutando)
                {
                    this.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Background, new System.Action(() =>
                    {
                        AddItem("Tentando reconectar...");

                        // Stays true during the wait, so calls that arrive meanwhile, including
                        // one from a failed start, are ignored.
                        UcSynozaProcesso._reconnectionThreadSleeping = true;

                        // ThreadSleep keeps pumping Windows messages during this wait, so the
                        // window still handles input and the user can start the service by hand.
                        UcSynozaProcesso.ThreadSleep(1000 * 60);

                        UcSynozaProcesso._reconnectionThreadSleeping = false;

                        // Checked again because the service may have been started during the
                        // minute. A failing IniciarServico calls ExecOnReconnect from its outer
                        // catch, so such failures retry about once a minute.
                        if (!StaticVariables.ServicoExecutando)
                        {
                            PararServico(false);
                            IniciarServico();
                        }
                    }));
                }
            }
            catch (Exception ex)
            {
                Global.TratarErro(ex);
            }
        }

        /// <summary>
        /// Waits without stopping message handling: a WinForms timer disables itself on its first
        /// Tick, and the loop calls Application.DoEvents until that happens. The Tick handler is
        /// attached after Start and is still in time, because Tick is raised through this thread's
        /// message loop, only inside DoEvents. Values below 1 return at once.
        /// </summary>
        private static void ThreadSleep(int milliseconds)
        {
            var reconnectTimer = new System.Windows.Forms.Timer();
            if (milliseconds < 1) return;
            reconnectTimer.Interval = milliseconds;
            reconnectTimer.Enabled = true;
            reconnectTimer.Start();
            reconnectTimer.Tick += (s, e) =>
            {
                reconnectTimer.Enabled = false;
                reconnectTimer.Stop();
            };
            while (reconnectTimer.Enabled)
            {
                System.Windows.Forms.Application.DoEvents();
            }
        }

        /// <summary>
        /// Inicia o serviço com base nos parametros existentes no banco de dados.
        /// </summary>
        public void IniciarServico()
        {
            try
            {
                Mouse.OverrideCursor = Cursors.Wait;

                // AcExibirMsg and EditIconSynoza are wired only when the service object is first
                // created.
                if (servico == null)
                {
                    servico = new SolusWinService();
                    servico.AcExibirMsg = AcAdicionarMsg;
                    servico.EditIconSynoza = EditIconSynoza;
                }

                // A start while the flag is set only asks the user. Yes stops the service without
                // a further prompt and calls IniciarServico again, which passes this check only if
                // stopping cleared the flag. Either answer returns here.
                if (StaticVariables.ServicoExecutando)
                {
                    MessageBoxResult result = MessageBox.Show("Já existe um serviço de SYNOZA em execução." + System.Environment.NewLine + "Deseja parar este serviço existente e iniciar novamente?", "Atenção", MessageBoxButton.YesNo);

                    if (result == MessageBoxResult.Yes)
                    {
                        PararServico(false);
                        IniciarServico();
                    }

                    return;
                }

                // Called without a null check. EditIconSynoza must be assigned (see
                // UcSynozaSistema.EditIcon) before starting, or the outer catch runs and schedules a
                // reconnect.
                EditIconSynoza(true, false);

                servico.SetaMemoriaSQL = SetaMemoriaSQL;
                
                servico.AddItem = AddItem;
                servico.AddItem2 = AddItem2;
                servico.NextProcessMessage = MensagemProximoProcesso;
                servico.ClearList = ClearList;
                servico.RemoveLastItem = RemoveLastItem;
                servico.ExecOnSuccess = ExecOnSuccess;
                servico.ExecOnReconnect = ExecOnReconnect;
                servico.UpdateProgressBar = AtualizarBarraProgresso;
                servico.UpdateProgressBarDescr = AtualizarDescrBarraProgresso;
                // A new list replaces the old one; lstMsgs keeps showing the previous copy until
                // the next AddItem installs a copy of this one.
                ListaVisual = new List<MdListaItemServico>();

                // If CarregarDados throws, the outer catch logs the error and schedules a
                // reconnect. A false result skips the start without any message.
                var carregado = CarregarDados();

                if (carregado)
                {
                    servico.Ass = new Draberix.Framework.Core.Reflection.AssemblyData(
                    Draberix.Framework.Core.Reflection.ReflectionAssembly.GetEntryAssembly());

                    try
                    {
                        // The database password is not stored in ConfigSrv; it goes to
                        // ConectaBancoServidor separately.
                        var config = new ConfigSrv();

                        config.EnableLogTrace = false;
                        config.IdEmpresa = idEmpresa;
                        config.OnStartSleepTime = 100;

                        var conBase = GetConexao();

                        config.ServerDbHostName = conBase.ServerName;
                        config.ServerDbName = conBase.DatabaseName;
                        config.ServerDbHostPort = conBase.ServerPort;
                        config.ServerDbProviderName = conBase.Provider.AsString();
                        config.ServerDbUserName = conBase.UserName;

                        servico.SetConfiguracaoXml(config);

                        // Aguarda
                        int sleepTime = config.OnStartSleepTime;

                        // Blocks the calling thread for OnStartSleepTime, here 100 ms; when
                        // started from the button, that is the UI thread.
                        System.Threading.Thread.Sleep(sleepTime);

                        // Conexao
                        servico.ConectaBancoServidor(conBase.UserPassword);
                        // srv_ativo and synoza_ativo are read after this call. When srv_ativo is
                        // false, nothing starts and no message is shown.
                        servico.CarregaDadosBanco();

                        if (servico.srv_ativo)
                        {
                            if (servico.synoza_ativo)
                            {
                                var msg = "Serviço iniciado";

                                AtualizarDescrBarraProgresso(msg.ToString());
                                AddItem(msg);

                                // This flag is what the restart prompt and ExecOnReconnect check; it is set
                                // before the start, as the threads it starts run only while it is set.
                                StaticVariables.ServicoExecutando = true;
                                // The flag ends up as the result of IniciarProcessoSynoza, so a
                                // start that reports false leaves it false.
                                StaticVariables.ServicoExecutando = servico.IniciarProcessoSynoza();
                            }
                            else
                            {
                                MessageBox.Show("Uma configuração de serviço de transação é necessária estar parametrizada e habilitada para iniciar este processo", "Informação",
                                    MessageBoxButton.OK, System.Windows.MessageBoxImage.Information);
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        // Errors raised after the settings are loaded stop the service through
                        // ExecutaOnStop and, unlike the outer catch, schedule no reconnect.
                        AddItem(ex.Message);
                        Global.TratarErro(ex);

                        servico.ExecutaOnStop();
                    }
                }
            }
            catch (Exception ex)
            {
                // Reached by errors outside the inner block, such as a failing CarregarDados or
                // EditIconSynoza call, or by ExecutaOnStop throwing. These schedule a reconnect.
                AddItem(ex.Message);
                Global.TratarErro(ex);
                ExecOnReconnect();
            }
            finally
            {
                Mouse.OverrideCursor = null;
            }
        }

        /// <summary>
        /// Assigned to the service's AcExibirMsg when the service is created. It shows the message
        /// both in the label and as a list entry.
        /// </summary>
        public void AcAdicionarMsg(string mensagem)
        {
            AtualizarDescrBarraProgresso(mensagem);
            AddItem(mensagem);
        }

        /// <summary>
        /// Countdown the service shows between runs. For a tempo of 3, the label reads 3 segundos,
        /// 2 segundos and then 1 segundo, about one second each, and the call returns after about 3
        /// seconds. Thread.Sleep blocks the calling thread the whole time, and a tempo of 0 or less
        /// returns at once.
        /// </summary>
        private void MensagemProximoProcesso(int tempo)
        {
            for (int i = tempo; i > 0; i--)
            {
                // Invoke is synchronous, so the lambda sees the current value of i before the loop
                // moves on.
                lblDescricaoProc.Dispatcher.Invoke(new Action(() =>
                {
                    if (i == 1)
                        lblDescricaoProc.Content = i.ToString() + " segundo para o próximo processamento...";
                    else
                        lblDescricaoProc.Content = i.ToString() + " segundos para o próximo processamento...";
                }));

                System.Threading.Thread.Sleep(1000);
            }
        }

        /// <summary>
        /// With verificaServico true, it asks for confirmation if the service is running and
        /// otherwise stops without asking. With false, it stops at once, as restart and reconnect
        /// use it. Nothing happens before the first start creates servico.
        /// </summary>
        private void PararServico(bool verificaServico)
        {
            try
            {
                if (servico != null)
                {
                    var stop = true;

                    if (verificaServico && StaticVariables.ServicoExecutando)
                    {
                        MessageBoxResult result = MessageBox.Show("Existe um serviço de SYNOZA em execução." +
                        System.Environment.NewLine + "Deseja interromper o processo e parar este serviço?", "Atenção", MessageBoxButton.YesNo);

                        stop = result == MessageBoxResult.Yes;
                    }

                    if (stop)
                    {
                        servico.PararServico();
                    }
                }
            }
            catch (Exception ex)
            {
                Global.TratarErro(ex);
                AddItem(ex.Message);
            }
        }
        #endregion

        /// <summary>
        /// Inicia o processo
        /// </summary>
        private void btnIniciarProcesso_Click(object sender, RoutedEventArgs e)
        {
            IniciarServico();
        }

        /// <summary>
        /// Encerra o processo
        /// </summary>
        private void btnPararProcesso_Click(object sender, RoutedEventArgs e)
        {
            PararServico(true);
        }

        /// <summary>
        /// Reloads the settings and the dates only; a running service is not restarted.
        /// </summary>
        private void btnAtualizarTela_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                CarregarDados();
            }
            catch (Exception ex)
            {
                Global.TratarErroW(ex);
            }
        }
    }
}
