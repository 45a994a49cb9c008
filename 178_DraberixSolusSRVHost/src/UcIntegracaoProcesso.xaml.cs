/*
 * A WPF panel that reads integration parameters from param_integrador, starts and stops a
 * SolusWinService worker, and mirrors its work in a progress bar, a status label and a message
 * list. IniciarServico hands this control's methods to the service as callbacks. The service may
 * call them from another thread, so each one routes its UI work through a Dispatcher.
 * StaticVariables.ServicoExecutando is the shared flag that decides whether starting asks to
 * restart, whether stopping asks for confirmation, and whether opening the report first stops the
 * service. An error dataset pushed by the service is bound to a report loaded from an assembly,
 * and the report button shows it later.
 */
using Draberix.Framework.Core.Reflection;
using Draberix.Framework.Data;
using PDV.SYNOZA;
using Stimulsoft.Report;
using Stimulsoft.Report.Dictionary;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Draberix.Solus.SRV.Host
{
    public partial class UcIntegracaoProcesso : UserControl
    {
        /// <summary>
        /// Used for both date boxes; a stored value that doesn't parse falls back to 1 Jan 1900,
        /// shown as "01/01/1900 00:00:00".
        /// </summary>
        private const string FormatoData = "dd/MM/yyyy HH:mm:ss";

        /// <summary>
        /// Created on the first IniciarServico and reused on later starts, which is why all its
        /// callbacks are reassigned on each start.
        /// </summary>
        private SolusWinService servico;
        /// <summary>
        /// Copied to the service and invoked as EditIcon(true, false) on start without a null
        /// check, so it must be assigned before IniciarServico.
        /// </summary>
        public Action<bool, bool> EditIcon;
        private int idEmpresa;
        private string codIntegrador;
        private int tempoEsperaProcesso;
        private int tempoMaxProcesso;
        private string driver;
        private string nomeServidor;
        private string nomeBanco;
        private string usuarioBanco;
        private string senhaUsuario;
        private int portaBanco;
        private bool ativo;
        private string urlServico;
        private string tipoServico;
        /// <summary>
        /// Raw strings as read from param_integrador; they are parsed only when shown in
        /// ExibirDatas.
        /// </summary>
        private string dhImportacao;
        private string dhExportacao;
        /// <summary>
        /// Stays null until the service sends a non-empty dataset; btnRelatorio_Click relies on
        /// that null to report that there is no data.
        /// </summary>
        private StiReport _Report;

        public Window Owner { get; set; }

        public DatabaseConnection DbCon { get; set; }

        /// <summary>
        /// Loaded can fire more than once for the same control, so this guard keeps log and
        /// error-handler setup to a single run.
        /// </summary>
        private bool passouLoad = false;
        /// <summary>
        /// Backing list for lstMsgs; IniciarServico replaces it with a fresh list on every start.
        /// </summary>
        private List<MdListaItemServico> ListaVisual = new List<MdListaItemServico>();
        /// <summary>
        /// Copied onto the service each time IniciarServico runs, so changing it only takes effect
        /// at the next start.
        /// </summary>
        public bool SetaMemoriaSQL = false;

        /// <summary>
        /// Construtor
        /// </summary>
        public UcIntegracaoProcesso()
        {
            InitializeComponent();
            pgbProc.Maximum = 100d;
            // Starts the bar empty against a maximum of 100 with a blank label.
            AtualizarBarraProgresso(100d, 0d, "");
            ExibirDatas();
            // WPF throws if ItemsSource is assigned while Items still holds entries, so the list
            // is emptied first.
            lstMsgs.Items.Clear();
            lstMsgs.ItemsSource = ListaVisual;
            Loaded += UcIntegracaoProcesso_Loaded;
            KeyDown += UcServicoSrv_KeyDown;
        }

        private void UcIntegracaoProcesso_Loaded(object sender, RoutedEventArgs e)
        {
            try
            {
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
        /// Exibir as datas de importação e exportação nos campos
        /// </summary>
        private void ExibirDatas()
        {
            txtDataExportacao.Text = dhExportacao.ToDateTimeOrDefault(new DateTime(1900, 1, 1)).ToString(FormatoData);
            txtDataImportacao.Text = dhImportacao.ToDateTimeOrDefault(new DateTime(1900, 1, 1)).ToString(FormatoData);
        }

        public void AtualizarDescrBarraProgresso(string descricao)
        {
            try
            {
                // Invoke is synchronous, so the calling thread waits for the label update; any
                // failure is silently ignored here.
                lblDescricaoProc.Dispatcher.Invoke(new Action(() =>
                {
                    lblDescricaoProc.Content = descricao.AsString();
                }));
            }
            catch
            {
            }
        }

        public void AtualizarBarraProgresso(double total, double etapa, string descricao)
        {
            try
            {
                // When total is 0 or negative the previous Maximum is kept; e.g. (0, 30, "x") sets
                // the value to 30 against the current maximum.
                pgbProc.Dispatcher.Invoke(new Action(() =>
                {
                    lblDescricaoProc.Content = descricao.AsString();
                    pgbProc.Value = etapa;
                    if (total > 0d)
                        pgbProc.Maximum = total;
                }));
            }
            catch (Exception ex)
            {
                Global.TratarErro(ex);
            }
        }

        private void AtualizarDatas()
        {
            try
            {
                // Without a connection the stored dates stay as they were.
                if (DbCon != null)
                {
                    DataSet ds = DbCon.GetDataSet("select datahora_importacao, datahora_exportacao  from param_integrador");
                    if (ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
                    {
                        dhImportacao = ds.GetCell<string>("datahora_importacao");
                        dhExportacao = ds.GetCell<string>("datahora_exportacao");
                        // This runs from ExecOnSuccess, which the service may call off the UI
                        // thread, so the text boxes are updated through the Dispatcher.
                        Dispatcher.Invoke(new Action(ExibirDatas));
                    }
                }
            }
            catch (Exception ex)
            {
                Global.TratarErro(ex);
            }
        }

        /// <summary>
        /// Carregar os parâmetros do integrador
        /// </summary>
        public bool CarregarDados()
        {
            bool carregou = false;
            try
            {
                if (DbCon != null)
                {
                    DataSet ds = DbCon.GetDataSet("select * from param_integrador");
                    // Set as soon as the query returns, even with no rows, so IniciarServico
                    // proceeds with whatever values these fields already held.
                    carregou = true;
                    if (ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
                    {
                        idEmpresa = ds.GetCell<int>("id_empresa");
                        codIntegrador = ds.GetCell<string>("cod_integrador");
                        tempoEsperaProcesso = ds.GetCell<int>("tempo_espera_processo");
                        tempoMaxProcesso = ds.GetCell<int>("tempo_maximo_processo");
                        driver = ds.GetCell<string>("tipo_bd_externo");
                        nomeServidor = ds.GetCell<string>("servidor_bd_externo");
                        nomeBanco = ds.GetCell<string>("nome_bd_externo");
                        usuarioBanco = ds.GetCell<string>("usuario_bd_externo");
                        senhaUsuario = ds.GetCell<string>("senha_bd_externo");
                        portaBanco = ds.GetCell<int>("porta_bd_externo");
                        ativo = ds.GetCell<bool>("ativo");
                        urlServico = ds.GetCell<string>("url_srv_integrador");
                        tipoServico = ds.GetCell<string>("tipo_servico");
                        dhImportacao = ds.GetCell<string>("datahora_importacao");
                        dhExportacao = ds.GetCell<string>("datahora_exportacao");
                        // Called directly rather than through the Dispatcher, so CarregarDados
                        // must run on the UI thread.
                        ExibirDatas();
                    }
                }
            }
            catch (Exception ex)
            {
                Global.TratarErroW(ex);
            }
            return carregou;
        }

        private void UcServicoSrv_KeyDown(object sender, KeyEventArgs e)
        {
        }

        private void Sincronizar()
        {
        }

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
                // Guards the empty case so RemoveAt never receives -1.
                int ultimo = ListaVisual.Count - 1;
                if (ultimo >= 0)
                    ListaVisual.RemoveAt(ultimo);
            }));
        }

        private void EditItem(int idx, string texto)
        {
        }

        private void AddItem(string texto)
        {
            AddItem(texto, false);
        }

        private void AddItem(string texto, bool mostraBotao)
        {
            MdListaItemServico item = new MdListaItemServico();
            item.Texto = texto.AsString();
            item.ExibirBotao = mostraBotao;
            lstMsgs.Dispatcher.Invoke(new Action(() =>
            {
                ListaVisual.Add(item);
                // A plain List raises no change notifications, so a new copy is assigned to make
                // the ListBox pick up the added item.
                lstMsgs.ItemsSource = ListaVisual.ToList();
                // Scrolls to the item just added, keeping the newest message visible.
                int ultimo = lstMsgs.Items.Count - 1;
                if (ultimo >= 0)
                    lstMsgs.ScrollIntoView(lstMsgs.Items[ultimo]);
            }));
        }

        private void MensagemProximoProcesso(int tempo)
        {
            // Blocks the caller for one second per step and counts down; e.g. tempo 3 shows 3, 2
            // and then "1 segundo" before returning. Zero or a negative value returns at once.
            // This freezes the UI if it is called on the UI thread.
            for (int i = tempo; i > 0; i--)
            {
                // The synchronous Invoke reads i before the loop decrements it, so the label
                // always shows the current count.
                lblDescricaoProc.Dispatcher.Invoke(new Action(() =>
                {
                    if (i == 1)
                        lblDescricaoProc.Content = i + " segundo para o próximo processamento...";
                    else
                        lblDescricaoProc.Content = i + " segundos para o próximo processamento...";
                }));
                Thread.Sleep(1000);
            }
        }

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
        /// Iniciar o serviço de integração
        /// </summary>
        public void IniciarServico()
        {
            try
            {
                if (servico == null)
                {
                    servico = new SolusWinService();
                    servico.EditIcon = EditIcon;
                }

                // When a service is already running, Yes stops it through PararServico(false), so
                // the user isn't asked twice, and then re-enters this method. No leaves the
                // running service untouched.
                if (StaticVariables.ServicoExecutando)
                {
                    MessageBoxResult resposta = MessageBox.Show("Já existe um serviço da integração em execução." + Environment.NewLine + "Deseja parar este serviço existente e iniciar novamente?", "Atenção", MessageBoxButton.YesNo);
                    if (resposta == MessageBoxResult.Yes)
                    {
                        PararServico(false);
                        IniciarServico();
                    }
                    return;
                }

                EditIcon(true, false);
                Dispatcher.Invoke(new Action(() =>
                {
                    btnRelatorio.Visibility = Visibility.Collapsed;
                }));

                // Callbacks are rebound on every start because the service object is reused across
                // starts.
                servico.SetaMemoriaSQL = SetaMemoriaSQL;
                servico.EnviarDataSet = ExibirRelatorio;
                // Both AddItem lines use the same method group; the compiler picks the overload
                // whose parameters match each delegate type.
                servico.AddItem = AddItem;
                servico.AddItemBotao = AddItem;
                servico.EditItem = EditItem;
                servico.NextProcessMessage = MensagemProximoProcesso;
                servico.ClearList = ClearList;
                servico.RemoveLastItem = RemoveLastItem;
                servico.ExecOnSuccess = ExecOnSuccess;
                servico.UpdateProgressBar = AtualizarBarraProgresso;
                servico.UpdateProgressBarDescr = AtualizarDescrBarraProgresso;
                servico.AcPararServico = PararThreadServico;
                servico.AcExibirMsgIntegrador = AcExibirMsgIntegracao;
                // lstMsgs keeps showing the old list until the next AddItem reassigns ItemsSource
                // from this new one.
                ListaVisual = new List<MdListaItemServico>();

                // Configuration and startup are skipped entirely if the parameter query failed or
                // DbCon is null.
                if (CarregarDados())
                {
                    servico.Ass = new AssemblyData(ReflectionAssembly.GetEntryAssembly());
                    servico.CodIntegracao = codIntegrador;
                    try
                    {
                        // The server settings come from this control's DbCon, not from the
                        // external-database fields loaded by CarregarDados; the password is passed
                        // separately to ConectaBancoServidor.
                        ConfigSrv config = new ConfigSrv();
                        config.EnableLogTrace = false;
                        config.IdEmpresa = idEmpresa;
                        config.OnStartSleepTime = 100;
                        config.ServerDbHostName = DbCon.ServerName;
                        config.ServerDbName = DbCon.DatabaseName;
                        config.ServerDbHostPort = DbCon.ServerPort;
                        config.ServerDbProviderName = DbCon.Provider.AsString();
                        config.ServerDbUserName = DbCon.UserName;
                        servico.SetConfiguracaoXml(config);
                        Thread.Sleep(config.OnStartSleepTime);
                        servico.ConectaBancoServidor(DbCon.UserPassword);
                        servico.CarregaDadosBanco();
                        // If srv_ativo is false nothing is shown. If only integrador_ativo is
                        // false, the user is told a configuration must be enabled.
                        if (servico.srv_ativo)
                        {
                            if (servico.integrador_ativo)
                            {
                                // The shared flag takes the start result. After a one-second wait,
                                // a false result adds a failure line to the list.
                                StaticVariables.ServicoExecutando = servico.IniciarProcessoIntegracao();
                                string msg = "Serviço iniciado";
                                AtualizarDescrBarraProgresso(msg);
                                AddItem(msg);
                                Thread.Sleep(1000);
                                if (!StaticVariables.ServicoExecutando)
                                    AddItem("Houveram um ou mais problemas que impediram o serviço de funcionar");
                            }
                            else
                            {
                                MessageBox.Show("Uma configuração de serviço de integração é necessária estar parametrizada e habilitada para iniciar este processo", "Informação", MessageBoxButton.OK, MessageBoxImage.Asterisk);
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        AddItem(ex.Message);
                        Global.TratarErro(ex);
                        // A failure during configuration or connection is reported, and the
                        // service's stop routine is then run.
                        servico.ExecutaOnStop();
                    }
                }
            }
            catch (Exception ex)
            {
                AddItem(ex.Message);
                Global.TratarErro(ex);
            }
        }

        private void ExibirRelatorio(DataSet ds)
        {
            // A null or empty dataset leaves any previously prepared report in place.
            if (!ds.IsNull() && ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
                ConfigurarRelatorio(ds);
        }

        private void ConfigurarRelatorio(DataSet ds)
        {
            // The path is built from the current working directory, so the Reports folder must sit
            // beneath whatever directory the process was started in.
            string arquivo = Directory.GetCurrentDirectory() + "\\Reports\\Erros_Integracao.dll";
            try
            {
                _Report = new StiReport();
                _Report = StiReport.GetReportFromAssembly(arquivo);
                SqlConnectionStringBuilder builder = new SqlConnectionStringBuilder();
                // Null connection parts become empty strings, since the builder's properties are
                // assigned directly from DbCon.
                builder.DataSource = DbCon.ServerName ?? string.Empty;
                builder.InitialCatalog = DbCon.DatabaseName ?? string.Empty;
                builder.UserID = DbCon.UserName ?? string.Empty;
                builder.Password = DbCon.UserPassword ?? string.Empty;
                string conexao = builder.ConnectionString;
                _Report.Dictionary.Databases.Clear();
                // Replaces every database defined in the report with one SQL Server connection
                // named DBSolusConnection.
                _Report.Dictionary.Databases.Add(new StiSqlDatabase("DBSolusConnection", conexao));
                // The report must hold a data source named after ds.DataSetName; if it doesn't,
                // the failure ends in the catch below and is listed as a message.
                _Report.DataSources[ds.DataSetName].DataTable = ds.Tables[0];
            }
            catch (Exception ex)
            {
                AddItem("Não foi possível abrir o relatório\nArquivo:" + arquivo + "\nOriginal message : " + ex.Message);
                Global.TratarErro(ex);
            }
        }

        /// <summary>
        /// Handed to the service as AcExibirMsgIntegrador; it updates the status label and appends
        /// the message, optionally with a button.
        /// </summary>
        public void AcExibirMsgIntegracao(string strMsg, bool exibeBotao)
        {
            AtualizarDescrBarraProgresso(strMsg);
            AddItem(strMsg, exibeBotao);
        }

        /// <summary>
        /// Returns whether the stop went ahead. The result is true when there is no service, and
        /// true without asking when verificaServico is false or nothing is running.
        /// </summary>
        private bool PararServico(bool verificaServico)
        {
            bool parar = true;
            try
            {
                if (servico != null)
                {
                    if (verificaServico && StaticVariables.ServicoExecutando)
                    {
                        MessageBoxResult resposta = MessageBox.Show("Existe um serviço da integração em execução." + Environment.NewLine + "Deseja interromper o processo e parar este serviço?", "Atenção", MessageBoxButton.YesNo);
                        parar = resposta == MessageBoxResult.Yes;
                    }
                    if (parar)
                        servico.PararServico();
                }
            }
            catch (Exception ex)
            {
                Global.TratarErro(ex);
                AddItem(ex.Message);
            }
            return parar;
        }

        private void btnSalvar_Click(object sender, RoutedEventArgs e)
        {
            Sincronizar();
        }

        private void btnIniciarProcesso_Click(object sender, RoutedEventArgs e)
        {
            IniciarServico();
        }

        private void btnPararProcesso_Click(object sender, RoutedEventArgs e)
        {
            PararServico(true);
        }

        public void PararThreadServico()
        {
            // Only handed to the service as AcPararServico after servico has been created.
            servico.CleanThreadServico();
        }

        private void btnRelatorio_Click(object sender, RoutedEventArgs e)
        {
            // Click handlers already run on the UI thread, so this Invoke executes inline.
            Dispatcher.Invoke(new Action(() =>
            {
                try
                {
                    if (_Report != null)
                    {
                        // While the service runs, the report opens only if the user agrees to stop
                        // it first.
                        if (StaticVariables.ServicoExecutando)
                        {
                            if (PararServico(true))
                                _Report.Show(false);
                        }
                        else
                        {
                            _Report.Show(false);
                        }
                    }
                    else
                    {
                        MessageBox.Show("Não há dados para exibição.", "Aviso", MessageBoxButton.OK, MessageBoxImage.Asterisk);
                    }
                }
                catch (Exception ex)
                {
                    Global.TratarErroW(ex);
                }
            }));
        }
    }
}
