/*
 * Runs as a Windows service, or under a host that supplies UI callbacks, that reads its settings
 * from an XML file, connects to the server database and starts worker threads for the configured
 * company. A Synoza thread hosts a WCF endpoint and repeatedly processes files; integrator
 * threads, started by IniciarProcessoIntegracao, import and export data in a loop. IniciarServico
 * must run first, since it loads the config, builds db and sets StaticVariables.ServicoExecutando,
 * the flag every worker loop tests. Two static busy flags let the integrator wait for a Synoza
 * cycle to finish before exporting. Messages and progress leave only through the public delegates,
 * and PararServico clears the running flag, aborts the tracked threads and closes the WCF hosts.
 */
using Integrador;
using Integrador.Service;
using Draberix.Framework.Core.Reflection;
using Draberix.Framework.Data;
using Draberix.Framework.Handling;
using Draberix.Framework.IO;
using Draberix.Framework.Windows.Management;
using Draberix.Solus.GB;
using PDV.BL;
using PDV.SYNOZA;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Runtime.Serialization.Json;
using System.ServiceModel;
using System.ServiceProcess;
using System.Threading;

namespace Draberix.Solus.SRV.Host
{
    /// <summary>
    /// OnStart and OnStop delegate to IniciarServico and PararServico, and the same public methods
    /// let a console or form host drive the class without the service control manager.
    /// </summary>
    public class SolusWinService : ServiceBase
    {
        #region [ Propriedades de Instacia ]

        /// <summary>
        /// Shared connection built by ConectaBancoServidor; parameter queries use it directly,
        /// while the Synoza thread copies its settings into a connection of its own.
        /// </summary>
        private DatabaseConnection db;
        /// <summary>
        /// Set by CarregarConfiguracaoXml or SetConfiguracaoXml; both also copy IdEmpresa into
        /// idEmpresa, which every parameter query filters on.
        /// </summary>
        private ConfigSrv config;
        private AssemblyData ass;
        /// <summary>
        /// Every thread started by ExecutarPreRotinaSynoza is added here so PararServico can abort
        /// it.
        /// </summary>
        private List<Thread> threadsSynoza;
        /// <summary>
        /// Same role as threadsSynoza for the integrator threads; IniciarProcessoIntegracao
        /// replaces the list when integrador_ativo is set.
        /// </summary>
        private List<Thread> threadsIntegrador;
        /// <summary>
        /// Static, so shared by every instance and thread; true while an integrator cycle runs,
        /// false during each second it waits on Synoza and on every exit path.
        /// </summary>
        private static bool SVC_INTEGRACAO_EM_PROCESSAMENTO = false;
        /// <summary>
        /// True while a Synoza cycle runs; the integrator thread polls it before exporting and
        /// waits at most 30 minutes for it to clear.
        /// </summary>
        private static bool SYNOZA_EM_PROCESSAMENTO = false;

        public AssemblyData Ass { get => ass; set => ass = value; }
        public Action AcPararServico { get; set; }

        /// <summary>
        /// Starts as an empty delegate, so the worker threads can call it without a null check even
        /// when no host subscribes.
        /// </summary>
        public Action<string> AcExibirMsg { get; set; } = delegate { };

        public Action<string, bool> AcExibirMsgIntegrador { get; set; }

        public Action<DataSet> EnviarDataSet { get; set; }

        /// <summary>
        /// Company id from the config; it is interpolated into the param_srv, param_synoza and
        /// param_integrador queries, so a configuration must be loaded before CarregaDadosBanco or
        /// either IniciarProcesso method.
        /// </summary>
        private int idEmpresa;
        /// <summary>
        /// Selects the param_integrador rows and is passed to Importar and Exportar;
        /// IniciarProcessoIntegracao reads it through AsString before quoting it into the query.
        /// </summary>
        public string CodIntegracao;
        /// <summary>
        /// When false, TratamentoReducaoMemoriaUtilizadaSQL does nothing at all.
        /// </summary>
        public bool SetaMemoriaSQL = false;

        /// <summary>
        /// Filled by CarregaDadosBanco; IniciarServico starts the workers only when srv_ativo is
        /// true, IniciarProcessoSynoza needs synoza_ativo and IniciarProcessoIntegracao needs
        /// integrador_ativo.
        /// </summary>
        public bool srv_ativo;
        public bool integrador_ativo;
        public bool synoza_ativo;

        /// <summary>
        /// These delegates are null until a host assigns them; the wrapper methods below invoke
        /// them through null checks so the service also runs with nothing attached.
        /// </summary>
        public Action<string> AddItem;
        public Action<int, string> EditItem;
        // The Windows service and the console have no tray icon: these (and AcExibirMsg) do nothing
        // until the Concentrador's control hands on its own.
        public Action<bool, bool> EditIcon = delegate { };
        public Action<bool, bool> EditIconSynoza = delegate { };
        public Action<string, bool> AddItemBotao;
        public Action<string, string, string> AddItem2;
        public Action<int> NextProcessMessage;
        public Action ClearList;
        public Action RemoveLastItem;
        public Action ExecOnSuccess;
        public Action ExecOnReconnect;
        public Action<double, double, string> UpdateProgressBar;
        public Action<string> UpdateProgressBarDescr;

        private ServiceHost hostIntegracao;
        /// <summary>
        /// Holds only the most recently opened Synoza host; IniciarProcessoSynoza closes an open
        /// one before creating the next.
        /// </summary>
        private ServiceHost hostSynoza;
        private EventLog eventLogError;
        private IContainer components = null;
        #endregion

        public SolusWinService()
        {
            // Clears the global running flag so no worker loop can run before IniciarServico sets
            // it again.
            StaticVariables.ServicoExecutando = false;
            InitializeComponent();
        }

        #region [ Métodos Públicos ]

        /// <summary>
        /// Each wrapper in this region forwards to its delegate only when the checked delegate is
        /// set; the worker threads call these wrappers rather than the delegates themselves.
        /// </summary>
        public void LimparLista()
        {
            if (ClearList != null)
                ClearList();
        }

        public void MostraMsg(string msg)
        {
            if (AddItem != null)
                AddItem(msg);
        }

        /// <summary>
        /// The integrator thread hands this overload to its service as EnviarMsg; the text goes to
        /// AddItemBotao.
        /// </summary>
        public void MostraMsg(string msg, bool exibeBotao)
        {
            if (AddItem != null)
            {
                AddItemBotao(msg, exibeBotao);
            }
        }
        /// <summary>
        /// Passed to ServiceSynoza as MostrarEtapa before each file-processing step.
        /// </summary>
        public void MostraMsg2(string msg, string msg2, string msg3)
        {
            if (AddItem2 != null)
            {
                AddItem2(msg, msg2, msg3);
            }
        }

        /// <summary>
        /// Handed to ServiceSynoza and to the integrator service as EditarMsg, so they can rewrite
        /// an earlier list entry by index.
        /// </summary>
        public void EditarMsg(int idx, string msg)
        {
            if (EditItem != null)
                EditItem(idx, msg);
        }

        /// <summary>
        /// Invokes AcPararServico without a null check, so a host must set it before the integrator
        /// service calls back here.
        /// </summary>
        public void AcPararThreadServico()
        {
            AcPararServico();
        }

        /// <summary>
        /// Same precondition: AcExibirMsgIntegrador is invoked without a check.
        /// </summary>
        public void AcExibirMsgInteg(string msg, bool exibeBotao)
        {
            AcExibirMsgIntegrador(msg, exibeBotao);
        }
        /// <summary>
        /// Called at the end of each worker cycle with the wait time in seconds; the worker loops
        /// have no other pause, so the delay between cycles depends on the handler in
        /// NextProcessMessage.
        /// </summary>
        public void MostraMsgAtualizavel(int tempo)
        {
            if (NextProcessMessage != null)
                NextProcessMessage(tempo);
        }

        public void RemoverUltimoItem()
        {
            if (RemoveLastItem != null)
                RemoveLastItem();
        }

        /// <summary>
        /// Called after each completed cycle in both worker loops.
        /// </summary>
        public void ExecutarAposProcessoOk()
        {
            if (ExecOnSuccess != null)
                ExecOnSuccess();
        }

        /// <summary>
        /// Called by ExecutaOnStop after the service stops, so a host can restart it through
        /// ExecOnReconnect.
        /// </summary>
        public void ReiniciarServico()
        {
            if (ExecOnReconnect != null)
                ExecOnReconnect();
        }
        /// <summary>
        /// Overload with a total and a current step: the integrator passes 100 as the total, Synoza
        /// its step count.
        /// </summary>
        public void AtualizarBarraProgresso(double total, double etapa, string descricao)
        {
            if (UpdateProgressBar != null)
                UpdateProgressBar(total, etapa, descricao);
        }
        public void AtualizarBarraProgresso(string descricao)
        {
            if (UpdateProgressBarDescr != null)
                UpdateProgressBarDescr(descricao);
        }

        #endregion
        #region [ Métodos Auxiliares ]

        private void IniciarProcessoSolus()
        {
        }

        /// <summary>
        /// For each active param_synoza row of the company, opens a WCF host for ServiceSynoza on
        /// that row's URL and starts a processing thread; returns true when at least one row got
        /// that far. Any exception other than ThreadAbortException is logged, shown and stops the
        /// service through ExecutaOnStop, and the method then returns whatever retorno held.
        /// </summary>
        public Boolean IniciarProcessoSynoza()
        {
            Boolean retorno = false;
            try
            {
                if (synoza_ativo)
                {
                    EditIconSynoza(true, true);
                    // A fresh list is created on every call, so PararServico reaches only the
                    // threads started by the latest call.
                    threadsSynoza = new List<Thread>();
                    string cmd_synoza = " select * from param_synoza synoza " +
                        $" where ativo = 1 and id_empresa = {idEmpresa.ToString()} ";

                    // Queries through the shared db connection; a result with no rows leaves
                    // retorno false and starts nothing.
                    DataSet dsSynoza = db.GetDataSet(cmd_synoza);
                    int countSynoza = dsSynoza.Tables[0].Rows.Count;
                    if (countSynoza > 0)
                    {

                        string url_srv_synoza;
                        int synoza_tempo_maximo_processo;
                        int synoza_tempo_espera_processo;
                        bool synoza_envia_carga_parametros_automatico;
                        bool synoza_envia_carga_dados_automatico;
                        bool synoza_envia_carga_produto_automatico;

                        for (int i = 0; i < countSynoza; i++)
                        {
                            url_srv_synoza = dsSynoza.GetRowCell<string>(i, "url_srv_synoza");
                            synoza_tempo_maximo_processo = dsSynoza.GetRowCell<int>(i, "tempo_maximo_processo");
                            // Clamps tempo_maximo_processo to at least 10 seconds, e.g. a stored 5
                            // becomes 10, before it is passed on to the thread.
                            if (synoza_tempo_maximo_processo < 10)
                                synoza_tempo_maximo_processo = 10;
                            synoza_tempo_espera_processo = dsSynoza.GetRowCell<int>(i, "tempo_espera_processo");
                            if (synoza_tempo_maximo_processo < 2)
                                synoza_tempo_maximo_processo = 2;
                            synoza_envia_carga_dados_automatico = dsSynoza.GetRowCell<bool>(i, "envia_carga_dado");
                            synoza_envia_carga_parametros_automatico = dsSynoza.GetRowCell<bool>(i, "envia_carga_parametro");
                            synoza_envia_carga_produto_automatico = dsSynoza.GetRowCell<bool>(i, "envia_carga_produto");

                            // Only one host field exists, so an open host from an earlier row or
                            // call is closed before the next one is created; with several rows,
                            // only the last host stays referenced.
                            if (hostSynoza != null)
                            {
                                if (hostSynoza.State == CommunicationState.Opened)
                                {
                                    hostSynoza.Close();
                                }
                            }
                            Type serviceType = typeof(PDV.SYNOZA.ServiceSynoza);

                            // This 10-minute value is assigned to send and receive first and then
                            // replaced by the two-hour assignments that follow, so both end up at
                            // two hours.
                            TimeSpan timeout = new TimeSpan(0, 10, 0);

                            hostSynoza = new ServiceHost(serviceType);
                            // Messages and buffers up to 99,999,999 bytes are accepted; security
                            // mode and client credential type are both set to None.
                            NetTcpBinding outputSchedulerBinding = new NetTcpBinding
                            {
                                MaxReceivedMessageSize = 99999999,
                                MaxBufferSize = 99999999,
                            };

                            outputSchedulerBinding.SendTimeout = timeout;
                            outputSchedulerBinding.ReceiveTimeout = timeout;
                            outputSchedulerBinding.Security.Mode = SecurityMode.None;
                            outputSchedulerBinding.Security.Transport.ClientCredentialType = TcpClientCredentialType.None;
                            outputSchedulerBinding.ReceiveTimeout = new TimeSpan(2, 0, 0);
                            outputSchedulerBinding.SendTimeout = new TimeSpan(2, 0, 0);
                            // The endpoint exposes the IServiceSynoza contract at the address from
                            // url_srv_synoza; if Open throws, the catch below stops the service
                            // and no thread is started for that row.
                            hostSynoza.AddServiceEndpoint(typeof(IServiceSynoza), outputSchedulerBinding, url_srv_synoza);
                            hostSynoza.Open();

                            // The processing thread starts only after the host is open.
                            ExecutarPreRotinaSynoza(url_srv_synoza
                                                        , synoza_tempo_maximo_processo
                                                        , synoza_envia_carga_parametros_automatico
                                                        , synoza_envia_carga_dados_automatico
                                                        , synoza_envia_carga_produto_automatico
                                                        , synoza_tempo_espera_processo);
                            // Set per row, so the method reports true once any row reached this
                            // point.
                            retorno = true;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Faz o tratamento apenas se ThreadAbortException não for a exceção.
                if (!(ex is ThreadAbortException))
                {
                    // Grava no log de erro
                    Global.TratarErro(ex);
                    // Mostra a mensagem da exceção
                    this.MostraMsg(ex.Message);
                    this.ExecutaOnStop();
                }
            }
            return retorno;
        }

        /// <summary>
        /// Wraps ExecutarThreadSynoza in a new foreground thread, records it in threadsSynoza and
        /// starts it; the settings travel as captured parameters.
        /// </summary>
        private void ExecutarPreRotinaSynoza(
            string url_synoza,
            int synoza_tempo_maximo_processo,
            bool synoza_envia_carga_parametros_automatico,
            bool synoza_envia_carga_dados_automatico,
            bool synoza_envia_carga_produto_automatico,
            int synoza_tempo_espera_processo)
        {
            // th is declared before the lambda so the lambda captures the variable; it is assigned
            // before Start runs the body, so the thread receives a reference to itself.
            Thread th = null;
            th = new Thread(() =>
               {
                   this.ExecutarThreadSynoza(th, url_synoza, synoza_tempo_maximo_processo
                       , synoza_envia_carga_parametros_automatico
                       , synoza_envia_carga_dados_automatico
                       , synoza_envia_carga_produto_automatico
                       , synoza_tempo_espera_processo);
               });
            threadsSynoza.Add(th);
            th.Start();
        }

        /// <summary>
        /// Builds one batch that turns on 'show advanced options', runs RECONFIGURE, sets 'max
        /// server memory' to memMax megabytes and runs RECONFIGURE again, each through
        /// sp_executesql; memMax is an int, so only digits enter the SQL text.
        /// </summary>
        private void SetarMemoriaMaxSql(DatabaseConnection con, int memMax)
        {
            string cmdSql = " declare @memory sql_variant;" +
                           " select @memory = value from sys.configurations where name Like '%max server memory%';" +
                           " declare @query1 NVARCHAR(max) = 'sp_configure ''show advanced options'', 1;';" +
                           " declare @query2 NVARCHAR(max) = 'RECONFIGURE;';" +
                           " declare @query3 NVARCHAR(max) = 'sp_configure ''max server memory'', " + memMax.ToString() + ";';" +
                           " declare @query4 NVARCHAR(max) = 'RECONFIGURE;';" +
                           " EXECUTE sp_executesql @query1" +
                           " EXECUTE sp_executesql @query2" +
                           " EXECUTE sp_executesql @query3" +
                           " EXECUTE sp_executesql @query4 ";
            con.TryExecuteNonQuery(cmdSql);
        }

        /// <summary>
        /// Public form passed to the integrator service as a callback; it discards whether a
        /// reduction happened.
        /// </summary>
        public void TratamentoReducaoMemoriaUtilizadaSQL(DatabaseConnection con)
        {
            Boolean setou;
            this.TratamentoReducaoMemoriaUtilizadaSQL(con, out setou);
        }

        /// <summary>
        /// When SQL Server's memory in use passes 90% of its configured maximum, temporarily halves
        /// the maximum, waits until use drops under it, then restores it. Example: max 8192 MB and
        /// 7500 MB in use, which exceeds 7372.8, so max goes to 4096, the loop polls until use is
        /// 4096 MB or less, then max returns to 8192 and setou is true.
        /// </summary>
        private void TratamentoReducaoMemoriaUtilizadaSQL(DatabaseConnection con, out Boolean setou)
        {
            setou = false;

            if (this.SetaMemoriaSQL)
            {
                string cmdSqlMemMax = "SELECT value" +
                                    " FROM sys.configurations" +
                                    " WHERE name like '%max server memory%'" +
                                    " ORDER BY name" +
                                    " OPTION (RECOMPILE);";
                // The configured maximum, in megabytes.
                Int32 memMax = con.GetDataSet(cmdSqlMemMax).GetCell<Int32>();

                string cmdSqlPerformanceCounters = "SELECT cntr_value AS 'Total Server Memory (KB)'" +
                                                " FROM sys.dm_os_performance_counters" +
                                                " WHERE counter_name = 'Total Server Memory (KB)'";

                // cntr_value is in kilobytes, hence the division by 1024 to compare in megabytes.
                DataSet ds = con.GetDataSet(cmdSqlPerformanceCounters);
                if (ds.Tables[0].Rows.Count > 0)
                {
                    // Converts kilobytes to megabytes by integer division, e.g. 7,680,000 KB gives
                    // 7500.
                    Int32 mem_utilizada = ds.Tables[0].Rows.Count > 0 ? (ds).GetCell<Int32>() / 1024 : 0;


                    // The configured maximum must exceed 1024 MB; smaller limits are never
                    // lowered.
                    if (memMax > 1024)
                    {
                        if (mem_utilizada > (memMax * 0.9))
                        {
                            setou = true;

                            AcExibirMsg("Gerenciamento de memória do SQL Server");

                            // Half the maximum, rounded down by integer division: 8193 gives 4096.
                            Int32 memMin = (memMax / 2);
                            this.SetarMemoriaMaxSql(con, memMin);


                            Int32 ram_sql = con.GetDataSet(cmdSqlPerformanceCounters).GetCell<Int32>() / 1024;
                            // Polls the same counter every 600 ms until usage falls to the halved
                            // limit; the calling thread blocks for that whole time.
                            while (ram_sql > memMin)
                            {
                                Thread.Sleep(600);
                                ram_sql = con.GetDataSet(cmdSqlPerformanceCounters).GetCell<Int32>() / 1024;
                            }

                            // Restores the value read at the start.
                            this.SetarMemoriaMaxSql(con, memMax);
                        }
                    }
                }
                else
                {
                    // Reached when the performance counter query returns no row, so usage cannot
                    // be measured.
                    Global.GravaLogInfo("Erro ao setar memória do SQL, devido Performance Counters não estarem sendo gravados.");
                }
            }
        }

        /// <summary>
        /// Executa a thread do serviço Start Sistema Solus
        /// </summary>
        private void ExecutarThreadSynoza(Thread thread
            , string url_synoza, int synoza_tempo_maximo_processo
            , bool synoza_envia_carga_parametros_automatico
            , bool synoza_envia_carga_dados_automatico
            , bool synoza_envia_carga_produto_automatico
            , int synoza_tempo_espera_processo)
        {
            // Each pass of the loop is one Synoza cycle: memory check, integration check, file
            // processing, supervisor post, garbage collection and wait message; it ends when
            // ServicoExecutando goes false or the integration check fails.
            try
            {
                // A separate connection with the same provider, server, database, credentials and
                // port as db, used only by this thread.
                DatabaseConnection con = new DatabaseConnection(
                    db.Provider.ToString(), db.ServerName, db.DatabaseName,
                    db.UserName, db.UserPassword, db.ServerPort);

                ServiceSynoza synoza = new ServiceSynoza();
                synoza.StringConexao(con.ConnectionString);
                synoza.SetIdEmpresa(idEmpresa);

                // modo records whether the three envia_carga flags are in their original state
                // (true) or inverted (false).
                bool modo = true;
                while (StaticVariables.ServicoExecutando)
                {
                    SYNOZA_EM_PROCESSAMENTO = true;

                    this.AcExibirMsg("Processo iniciado");

                    this.TratamentoReducaoMemoriaUtilizadaSQL(con);

                    synoza.EnviarMsg = MostraMsg;
                    synoza.EditarMsg = EditarMsg;
                    string etapa_texto = "";

                    // Both flags are reread from param_synoza every cycle; refazer_carga_dados
                    // lowers the step total from 2 to 1.
                    bool refazerCargaDado = con.GetDataSet($"select refazer_carga_dados from param_synoza where id_empresa = {idEmpresa}").GetCell<bool>();
                    bool refazerCargaParametros = con.GetDataSet($"select refazer_carga_parametros from param_synoza where id_empresa = {idEmpresa}").GetCell<bool>();
                    double etapas_SYNOZA = 2.0;

                    if (refazerCargaDado == true)
                    {
                        etapas_SYNOZA -= 1;
                    }


                    int auxEtapas = 0;
                    String mensagem_etapa = "";

                    // Holds the negation of RealizouIntegracao: it is false when imp_cad_empresa
                    // has a row whose fantasia is not 'Provisório', and only then are files
                    // processed.
                    bool realizouIntegracao = !RealizouIntegracao(con);
                    // When the check fails and the flags are in their original state, they are
                    // inverted and modo goes false; the else-if below inverts them back when the
                    // check passes while modo is false.
                    if (realizouIntegracao == true)
                    {
                        if (modo == true)
                        {
                            if (refazerCargaDado == true)
                            {
                                refazerCargaDado = false;
                            }
                            if (refazerCargaParametros == true)
                            {
                                refazerCargaParametros = false;
                            }

                            synoza_envia_carga_parametros_automatico = !synoza_envia_carga_parametros_automatico;
                            synoza_envia_carga_dados_automatico = !synoza_envia_carga_dados_automatico;
                            synoza_envia_carga_produto_automatico = !synoza_envia_carga_produto_automatico;
                            modo = false;
                        }
                    }
                    else if (modo == false)
                    {
                        synoza_envia_carga_parametros_automatico = !synoza_envia_carga_parametros_automatico;
                        synoza_envia_carga_dados_automatico = !synoza_envia_carga_dados_automatico;
                        synoza_envia_carga_produto_automatico = !synoza_envia_carga_produto_automatico;
                        modo = true;
                    }

                    //Verifica se realizou Integração antes de processer os arquivos
                    if(realizouIntegracao == false)
                    {
                        // Rechecked because PararServico may clear the flag while the earlier
                        // steps ran.
                        if (StaticVariables.ServicoExecutando)
                        {
                            synoza.MostrarEtapa = MostraMsg2;
                            etapa_texto = "processamento de arquivos";
                            // auxEtapas is pre-incremented, so with a total of 2 the first message
                            // reads 'passo 1 de 2'.
                            mensagem_etapa = string.Format("passo {0} de {1} = {2}", ++auxEtapas, etapas_SYNOZA, etapa_texto);
                            this.AtualizarBarraProgresso(etapas_SYNOZA, auxEtapas, mensagem_etapa);
                            MostraMsg(etapa_texto + " iniciado");

                            // The processed ids go to the supervisor API only when
                            // ProcessarEventos returns true.
                            if (synoza.ProcessarEventos())
                            {
                                ChamarApiSupervisor(synoza.idsArquivosProcessados);
                            }

                            MostraMsg(etapa_texto + " finalizado");
                            mensagem_etapa = string.Format("passo {0} de {1} = {2}", ++auxEtapas, etapas_SYNOZA, etapa_texto);
                            this.AtualizarBarraProgresso(etapas_SYNOZA, auxEtapas, mensagem_etapa);
                        }

                        // Runs every cycle, even after a stop during the cycle, and blocks for
                        // about four seconds.
                        ColetarMemoria();
                        if (StaticVariables.ServicoExecutando)
                        {
                            this.ExecutarAposProcessoOk();

                            this.AcExibirMsg("Processo encerrado");
                            // Cleared before the wait so the integrator thread, which polls this
                            // flag, can export during the pause.
                            SYNOZA_EM_PROCESSAMENTO = false;

                            // Only text; the wait itself is left to MostraMsgAtualizavel.
                            etapa_texto = $"{synoza_tempo_espera_processo.ToString()} segundos para o próximo processamento...";
                            this.AtualizarBarraProgresso(etapa_texto);
                            EditIconSynoza(true, false);
                            MostraMsgAtualizavel(synoza_tempo_espera_processo);
                            LimparLista();
                        }
                        // Also cleared here for the path where the service stopped during the
                        // cycle.
                        SYNOZA_EM_PROCESSAMENTO = false;
                    }
                    else
                    {
                        etapa_texto = "Processo de Integração não finalizado";
                        MostraMsg(etapa_texto);

                        etapa_texto = "Não foi possivel processar os arquivos";
                        MostraMsg(etapa_texto);


                        EditIconSynoza(false, false);
                        SYNOZA_EM_PROCESSAMENTO = false;
                        // Stops the whole service from this thread: CleanThreadServico clears
                        // ServicoExecutando and closes the hosts, and break ends this loop.
                        CleanThreadServico();
                        break;
                    }
                }
            }
            catch (Exception ex)
            {
                // Both flags are cleared before the type check, so the integrator does not keep
                // waiting on a thread that has ended.
                StaticVariables.IsProcessingFiles = false;
                SYNOZA_EM_PROCESSAMENTO = false;
                // Faz o tratamento apenas se ThreadAbortException não for a exceção.
                if (!(ex is ThreadAbortException))
                {
                    // Grava no log de erro
                    Global.TratarErro(ex);
                    // Mostra a mensagem da exceção
                    this.MostraMsg(ex.Message);
                    // Other exceptions stop the service through ExecutaOnStop, which also asks the
                    // host to reconnect.
                    this.ExecutaOnStop();
                }
            }
        }

        /// <summary>
        /// Four rounds of full collection, a wait for pending finalizers and a second collection,
        /// each followed by a one-second sleep.
        /// </summary>
        private void ColetarMemoria()
        {
            AcExibirMsg("Coletando memória...");
            for (int i = 1; i <= 4; i++)
            {
                GC.Collect();
                GC.WaitForPendingFinalizers();
                GC.Collect();
                Thread.Sleep(1000);
            }
        }
        /// <summary>
        /// Posts the ids of processed files as JSON to url_api_supervisor from param_cloud when
        /// usa_integracao_cloud is set; any failure is only logged, so the Synoza loop carries on.
        /// It queries through the shared db connection rather than the thread's own.
        /// </summary>
        private void ChamarApiSupervisor(ListaIdsArquivosProcessados idsProcessados)
        {
            try
            {
                DataSet dsParamCloud = db.GetDataSet(@"select * from param_cloud");

                // A missing table or an empty param_cloud skips the call without a message.
                if (dsParamCloud.Tables.Count > 0 && dsParamCloud.Tables[0].Rows.Count > 0)
                {
                    bool usarApi = dsParamCloud.GetCell<bool>("usa_integracao_cloud");
                    string url_api_supervisor = dsParamCloud.GetCell<string>("url_api_supervisor");
                    if (usarApi)
                    {
                        if (!String.IsNullOrEmpty(url_api_supervisor))
                        {
                            WebRequest request = WebRequest.Create(url_api_supervisor);

                            request.Method = "POST";
                            request.ContentType = "application/json; charset=utf-8";

                            using (StreamWriter writer = new StreamWriter(request.GetRequestStream()))
                            {
                                // Serializes with DataContractJsonSerializer into memory, rewinds
                                // to position 0 so the reader starts at the beginning, and writes
                                // the resulting text to the request stream.
                                MemoryStream ms = new MemoryStream();
                                DataContractJsonSerializer ser = new DataContractJsonSerializer(typeof(ListaIdsArquivosProcessados));
                                ser.WriteObject(ms, idsProcessados);
                                ms.Position = 0;
                                StreamReader sr = new StreamReader(ms);
                                string json = sr.ReadToEnd();
                                //Aqui faz o envio par api
                                writer.Write(json);
                                writer.Flush();
                            }

                            // Send the request to the server and wait for the response.
                            HttpWebResponse response = (HttpWebResponse)request.GetResponse();

                            using (StreamReader reader = new StreamReader(response.GetResponseStream()))
                            {
                                // The body is read and discarded; only success or failure matters
                                // here.
                                string resposta_Semantica = reader.ReadToEnd();
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Global.TratarErro(ex);
            }
        }

        /// <summary>
        /// True only when imp_cad_empresa has at least one row and the fantasia value read by
        /// GetCell is not exactly 'Provisório'; an empty result counts as not integrated.
        /// </summary>
        private static bool RealizouIntegracao(DatabaseConnection con)
        {
            var impCadEmpresa = con.GetDataSet("select * from imp_cad_empresa");

            if (impCadEmpresa.Tables.Count > 0 && impCadEmpresa.Tables[0].Rows.Count > 0)
            {
                if (impCadEmpresa.Tables[0].GetCell<string>("fantasia").Equals("Provisório"))
                    return false;

                return true;
            }

            return false;
        }

        /// <summary>
        /// Inicia integração de dados com o sistema do cliente em si
        /// </summary>
        /// <returns></returns>
        public Boolean IniciarProcessoIntegracao()
        {
            // For each active param_integrador row matching the company and CodIntegracao, starts
            // one integrator thread with that row's URL and times, returning true when any
            // started. Unlike the Synoza start, an exception here is only shown and does not stop
            // the service, and EditIcon(true, false) runs at the end whether or not the integrator
            // is active.
            Boolean retorno = false;
            try
            {
                if (integrador_ativo)
                {
                    EditIcon(true, true);
                    threadsIntegrador = new List<Thread>();

                    string cmd_integrador = " select * from param_integrador integrador " +
                        $" where ativo = 1 and id_empresa = {idEmpresa.ToString()} and cod_integrador = {CodIntegracao.AsString().ToQuoted()}  ";

                    // An empty result returns false without starting any thread.
                    DataSet dsIntegrador = db.GetDataSet(cmd_integrador);

                    int countIntegrador = dsIntegrador.Tables[0].Rows.Count;

                    if (countIntegrador > 0)
                    {
                        string url_integrador;
                        int integrador_tempo_maximo_processo;
                        int integrador_tempo_espera_processo;

                        for (int i = 0; i < countIntegrador; i++)
                        {
                            url_integrador = dsIntegrador.GetRowCell<string>(i, "url_srv_integrador");
                            integrador_tempo_maximo_processo = dsIntegrador.GetRowCell<int>(i, "tempo_maximo_processo");
                            // Same clamping as the Synoza start: tempo_maximo_processo is at least
                            // 10 seconds.
                            if (integrador_tempo_maximo_processo < 10)
                                integrador_tempo_maximo_processo = 10;

                            integrador_tempo_espera_processo = dsIntegrador.GetRowCell<int>(i, "tempo_espera_processo");
                            if (integrador_tempo_maximo_processo < 2)
                                integrador_tempo_maximo_processo = 2;

                            this.ExecutarPreRotinaIntegrador(url_integrador
                                                             , integrador_tempo_maximo_processo
                                                             , integrador_tempo_espera_processo);
                            retorno = true;
                        }
                    }
                }
                EditIcon(true, false);
            }
            catch (Exception ex)
            {
                this.MostraMsg(ex.Message);
            }
            return retorno;
        }

        /// <summary>
        /// Same self-capturing thread pattern as ExecutarPreRotinaSynoza; a failure to create or
        /// start the thread is only shown.
        /// </summary>
        private void ExecutarPreRotinaIntegrador(string url_integrador
             , int integrador_tempo_maximo_processo, int integrador_tempo_espera_processo)
        {
            try
            {
                Thread th = null;
                th = new Thread(() =>
                {
                    this.ExecutarThreadIntegrador(th, url_integrador, integrador_tempo_maximo_processo, integrador_tempo_espera_processo);
                });
                threadsIntegrador.Add(th);
                th.Start();
            }
            catch (System.Exception ex)//Verifica se o erro não é de cancelamento de thread
            {
                // Faz o tratamento apenas se ThreadAbortException não for a exceção.
                if (!(ex is ThreadAbortException))
                {
                    // Mostra a mensagem da exceção
                    this.MostraMsg(ex.Message);
                }
            }
        }

        /// <summary>
        /// Opens a WCF channel factory for contract T at hostServices, using NetTcpBinding when the
        /// address contains 'net.tcp:' and BasicHttpBinding otherwise, and returns the channel from
        /// CreateChannel. Send, receive, open and close timeouts all equal tempoMaximo seconds,
        /// e.g. 30 gives 00:00:30, and factory.Open uses the same limit.
        /// </summary>
        private static T ConectaServico<T>(string hostServices, Int32 tempoMaximo)
        {
            var endpointAddr = new EndpointAddress(hostServices);

            TimeSpan tempo = new TimeSpan(0, 0, tempoMaximo);

            Boolean conectou;
            T auxConexao;
            if (hostServices.Contains("net.tcp:"))
            {
                var tcpBinding = new NetTcpBinding() { MaxReceivedMessageSize = 99999999 };

                ChannelFactory<T> factory = new ChannelFactory<T>(tcpBinding, endpointAddr);

                factory.Endpoint.Binding.SendTimeout = tempo;
                factory.Endpoint.Binding.ReceiveTimeout = tempo;
                factory.Endpoint.Binding.OpenTimeout = tempo;
                factory.Endpoint.Binding.CloseTimeout = tempo;

                factory.Open(tempo);

                auxConexao = factory.CreateChannel();

                conectou = factory.State == CommunicationState.Opened;
            }
            else
            {
                var basicBinding = new BasicHttpBinding() { MaxReceivedMessageSize = 99999999 };

                ChannelFactory<T> factory = new ChannelFactory<T>(basicBinding, endpointAddr);

                factory.Endpoint.Binding.SendTimeout = tempo;
                factory.Endpoint.Binding.ReceiveTimeout = tempo;
                factory.Endpoint.Binding.OpenTimeout = tempo;
                factory.Endpoint.Binding.CloseTimeout = tempo;
                factory.Open(tempo);

                auxConexao = factory.CreateChannel();

                conectou = factory.State == CommunicationState.Opened;
            }
            return auxConexao;
        }

        /// <summary>
        /// Executa a thread do serviço Integração
        /// </summary>
        private void ExecutarThreadIntegrador(Thread thread
             , string url_integrador, int integrador_tempo_maximo_processo, int integrador_tempo_espera_processo)
        {
            // One integrator thread: waits briefly for the service to be marked running, then
            // loops import, wait for Synoza and export until ServicoExecutando goes false.
            try
            {
                // The same object is used through its interface for configuration and messages,
                // and directly for the stop, message and data-set actions.
                IntegradorService integradorService = new IntegradorService();
                IIntegradorService svcItgServer = integradorService;

                // The service calls back into this class for SQL memory handling, stopping,
                // messages and data sets; these callbacks are set once and serve every cycle.
                svcItgServer.TratamentoReducaoMemoriaUtilizadaSQL = this.TratamentoReducaoMemoriaUtilizadaSQL;
                integradorService.AcPararServico = new Action(this.AcPararThreadServico);
                integradorService.AcExibirMsgIntegrador = this.AcExibirMsgIntegrador;
                integradorService.EnviarDataSet = this.EnviarDataSet;


                string msg_descr = "";
                string msg_etapa = "";


                // Gives start-up up to 9 × 300 ms = 2.7 s to set ServicoExecutando; if it is still
                // false, the thread reports a problem and ends.
                int totalTestes = 9;
                while (totalTestes >= 1 && StaticVariables.ServicoExecutando == false)
                {
                    totalTestes--;
                    Thread.Sleep(300);
                }

                if (StaticVariables.ServicoExecutando)
                {
                    while (StaticVariables.ServicoExecutando)
                    {
                        MemoryManagement.FlushMemory();
                        EditIcon(true, true);
                        SVC_INTEGRACAO_EM_PROCESSAMENTO = true;

                        // Connection settings are rebuilt from db on every cycle and applied
                        // through SetaConfiguracao before Importar.
                        ParamConexao conf = new ParamConexao();
                        conf.Tipo = db.Provider.AsString();
                        conf.Servidor = db.ServerName;
                        conf.Senha = db.UserPassword;
                        conf.Porta = db.ServerPort;
                        conf.Nome = db.DatabaseName;
                        conf.Usuario = db.UserName;
                        svcItgServer.EnviarMsg = new Action<string, bool>(this.MostraMsg);
                        svcItgServer.EditarMsg = new Action<int, string>(this.EditarMsg);
                        svcItgServer.AtualizarBarraProgresso = new Action<double, double, string>(this.AtualizarBarraProgresso);
                        msg_descr = "Processo de Importação";

                        AtualizarBarraProgresso(100D, 0, msg_descr);

                        svcItgServer.SetaConfiguracao(conf);
                        {

                            // Each stage rechecks the running flag, so a stop between import and
                            // export skips the rest of the cycle.
                            if (StaticVariables.ServicoExecutando)
                            {
                                msg_etapa = DateTime.Now.ToString("dd/MM/yy HH:mm") + " = " + msg_descr + " Iniciado";

                                this.MostraMsg(msg_etapa);



                                // Importar and Exportar both receive CodIntegracao, the same code
                                // that selected the param_integrador rows.
                                svcItgServer.Importar(this.CodIntegracao);

                                MemoryManagement.FlushMemory();


                                msg_etapa = DateTime.Now.ToString("dd/MM/yy HH:mm") + " = " + msg_descr + " Encerrado";
                                this.MostraMsg(msg_etapa);
                            }

                            if (StaticVariables.ServicoExecutando)
                            {
                                // Wait budget of 30 × 60 = 1800 one-second sleeps: export starts
                                // as soon as the Synoza thread clears SYNOZA_EM_PROCESSAMENTO, or
                                // after about 30 minutes, whichever comes first.
                                int segundosEsperaMax = 30 * 60;
                                msg_descr = "Aguardando conclusão do processamento de vendas...";
                                this.MostraMsg(msg_descr.Replace("Aguardando conclusão do", "Verificando"));

                                AtualizarBarraProgresso(100D, 0, msg_descr);

                                while (SYNOZA_EM_PROCESSAMENTO && segundosEsperaMax > 0)
                                {
                                    // The integrator's own flag is false during each second of
                                    // waiting and true again after it.
                                    SVC_INTEGRACAO_EM_PROCESSAMENTO = false;

                                    segundosEsperaMax -= 1;
                                    Thread.Sleep(1000);
                                    SVC_INTEGRACAO_EM_PROCESSAMENTO = true;
                                }

                                msg_descr = "Processo de Exportação";
                                AtualizarBarraProgresso(100D, 0, msg_descr);
                                msg_etapa = DateTime.Now.ToString("dd/MM/yy HH:mm") + " = " + msg_descr + " Iniciado";
                                this.MostraMsg(msg_etapa);


								svcItgServer.Exportar(this.CodIntegracao);

                                MemoryManagement.FlushMemory();

                                msg_etapa = DateTime.Now.ToString("dd/MM/yy HH:mm") + " = " + msg_descr + " Encerrado";
                                this.MostraMsg(msg_etapa);

                                // Marks the bar full: step 100 of 100.
                                AtualizarBarraProgresso(100D, 100, null);

                                this.ExecutarAposProcessoOk();

                                msg_descr = $"{integrador_tempo_espera_processo.ToString()} segundos para o próximo processamento...";
                                this.AtualizarBarraProgresso(msg_descr);

                                SVC_INTEGRACAO_EM_PROCESSAMENTO = false;
                                EditIcon(true, false);
                                MostraMsgAtualizavel(integrador_tempo_espera_processo);
                                LimparLista();
                            }
                        }
                        // Cleared on every pass, including when the service stopped mid-cycle.
                        SVC_INTEGRACAO_EM_PROCESSAMENTO = false;
                    }
                }
                else
                {
                    this.MostraMsg("Houveram um ou mais problemas que impediram o serviço de funcionar");
                }
            }
            catch (Exception ex)//Verifica se o erro não é de cancelamento de thread
            {
                // A ThreadAbortException from PararServico only clears the flag; other errors are
                // logged, shown and stop the service.
                SVC_INTEGRACAO_EM_PROCESSAMENTO = false;
                if (!(ex is ThreadAbortException))
                {
                    // Grava no log de erro
                    Global.TratarErro(ex);
                    // Mostra a mensagem da exceção
                    this.MostraMsg(ex.Message);
                    this.ExecutaOnStop();
                }
            }
        }
        #endregion

        #region [ Métodos Privados ]

        /// <summary>
        /// Lets a host supply the configuration instead of reading the XML file; idEmpresa follows
        /// it.
        /// </summary>
        public void SetConfiguracaoXml(ConfigSrv cfg)
        {
            this.config = cfg;
            this.idEmpresa = config.IdEmpresa;
        }

        /// <summary>
        /// Deserializes ConfigSrv from soluswinservice.xml, the name appended directly to the path
        /// from GetCurrentDirectoryPath, and takes the company id from it.
        /// </summary>
        public void CarregarConfiguracaoXml()
        {
            string diretorioXml = DirectoryHelper.GetCurrentDirectoryPath();
            diretorioXml += "soluswinservice.xml";

            this.config = new ConfigSrv();
            config = XmlFileHelper.Deserialize<ConfigSrv>(diretorioXml);
            this.idEmpresa = config.IdEmpresa;

            // An empty stored password is replaced with a fixed default, which IniciarServico then
            // passes through bsSeguranca.Decriptar like any stored value.
            if (String.IsNullOrEmpty(config.ServerDbPassword))
            {
                config.ServerDbPassword = "<encrypted-default-db-password>";
            }

            if (config.EnableLogTrace)
            {
                Global.GravaLogInfo("CarregarConfiguracaoXml=true;");
            }
        }

        /// <summary>
        /// Reads which parts are active for the company: synoza_ativo and integrador_ativo come
        /// from counts of active rows read with GetCell&lt;bool&gt;, while srv_ativo is set to true
        /// whatever the param_srv query returns.
        /// </summary>
        public void CarregaDadosBanco()
        {
            string cmd_srv = " select  srv.id_empresa, srv.ativo as srv_ativo " +
                " from param_srv srv " +
                $" where ativo = 1 and id_empresa = {idEmpresa.ToString()} ";

            string cmd_synoza = " select count(synoza.ativo) as synoza_ativo " +
                " from param_synoza synoza " +
                $" where ativo = 1 and id_empresa = {idEmpresa.ToString()} ";

            string cmd_integrador = " select count(integrador.ativo) as integrador_ativo " +
                " from param_integrador integrador " +
                $" where ativo = 1 and id_empresa = {idEmpresa.ToString()} ";

            DataSet dsSrv = db.GetDataSet(cmd_srv);
            DataSet dsSynoza = db.GetDataSet(cmd_synoza);
            DataSet dsIntegrador = db.GetDataSet(cmd_integrador);

            srv_ativo = true;
            synoza_ativo = dsSynoza.GetCell<bool>("synoza_ativo");
            integrador_ativo = dsIntegrador.GetCell<bool>("integrador_ativo");

            if (config.EnableLogTrace)
            {
                Global.GravaLogInfo($"id_empresa={idEmpresa.ToString()};" +
                    $"{Environment.NewLine}srv_ativo{srv_ativo.ToString()};" +
                    $"{Environment.NewLine}synoza_ativo{synoza_ativo.ToString()};" +
                    $"{Environment.NewLine}integrador_ativo{integrador_ativo.ToString()};" +
                    $"{Environment.NewLine}");
            }
        }

        /// <summary>
        /// Builds db from the config's provider, host, database, user and port with the password
        /// given, so a configuration must already be loaded.
        /// </summary>
        public void ConectaBancoServidor(string senha)
        {
            db = new DatabaseConnection(config.ServerDbProviderName,
                                config.ServerDbHostName,
                                config.ServerDbName,
                                config.ServerDbUserName,
                                senha,
                                config.ServerDbHostPort);
        }

        /// <summary>
        /// Start-up sequence: log and error handler, assembly data, configuration, password,
        /// configured wait, database connection, active flags, then the running flag and the Synoza
        /// process. It does not start the integrator, which needs a separate
        /// IniciarProcessoIntegracao call; any failure is logged and ends in ExecutaOnStop.
        /// </summary>
        public void IniciarServico()
        {

            try
            {
                // The Windows service and the console start here without the host controls, which
                // otherwise set up the log and the error handler.
                Global.DefinirLog();
                Global.DefinirTrataErro();
                // Built from the entry assembly and exposed through Ass.
                ass = new AssemblyData(ReflectionAssembly.GetEntryAssembly());

                try
                {
                    CarregarConfiguracaoXml();

                    // The stored password goes through bsSeguranca.Decriptar before
                    // ConectaBancoServidor uses it.
                    string senha = bsSeguranca.Decriptar(config.ServerDbPassword);

                    if (config.EnableLogTrace)
                    {
                        Global.GravaLogInfo("this.AutoLog = " + AutoLog.ToString() + ";" + Environment.NewLine + "this.RequestAdditionalTime(" + config.RequestAdditionalTime.ToString() + ");");
                    }



                    // Lembre-se que o host também é executado durante o modo de debugger. Para fins de debugger é recomendado 
                    // manter a propriedade OnStartSleepTime com valor 100.
                    int waitTime = config.OnStartSleepTime;
                    // Under a debugger the configured wait is replaced by 100 ms.
                    if (System.Diagnostics.Debugger.IsAttached)
                        waitTime = 100;
                    System.Threading.Thread.Sleep(waitTime);

                    ConectaBancoServidor(senha);

                    CarregaDadosBanco();

                    if (srv_ativo)
                    {


                        // Set before IniciarProcessoSynoza because the Synoza threads loop only
                        // while it is true.
                        StaticVariables.ServicoExecutando = true;

                        IniciarProcessoSolus();

                        IniciarProcessoSynoza();
                        if (config.EnableLogTrace)
                        {
                            Global.GravaLogInfo("Serviço iniciado");
                        }
                    }

                }
                catch (Exception ex)
                {
                    // Grava no log de erro
                    Global.TratarErro(ex);
                    this.ExecutaOnStop();
                }


            }
            catch (Exception ex)
            {
                // Grava no log de erro
                Global.TratarErro(ex);
                this.ExecutaOnStop();
            }
        }

        /// <summary>
        /// Outside a debugger it calls ServiceBase.Stop, whose OnStop runs PararServico, and
        /// ignores any exception from Stop; under a debugger it calls PararServico directly. In
        /// both cases ReiniciarServico then invokes ExecOnReconnect if a host set one.
        /// </summary>
        public void ExecutaOnStop()
        {
            if (!System.Diagnostics.Debugger.IsAttached)
            {
                try
                {
                    this.Stop();
                }
                catch
                {
                }
            }
            else
            {
                this.PararServico();
            }
            //Reinicia o serviço
            ReiniciarServico();
        }

        /// <summary>
        /// Clears ServicoExecutando first so loops that are not aborted still exit at their next
        /// check, then aborts every tracked thread, closes both hosts and reports 'Serviço parado'.
        /// Each abort and close has its own empty catch, so one failure does not stop the rest.
        /// </summary>
        public void PararServico()
        {
            try
            {
                StaticVariables.IsProcessingFiles = false;
                StaticVariables.ServicoExecutando = false;

                if (threadsSynoza != null && threadsSynoza.Count > 0)
                {
                    var b = 0;
                    while (b < threadsSynoza.Count)
                    {
                        try
                        {

                            SYNOZA_EM_PROCESSAMENTO = false;
                            Thread thr = threadsSynoza[b];
                            // Abort raises ThreadAbortException in the worker, whose catch block
                            // recognises it and skips logging and ExecutaOnStop.
                            thr.Abort();
                            thr = null;
                            EditIconSynoza(false, false);

                        }
                        catch (Exception)
                        {
                        }
                        b++;
                    }
                }

                if (threadsIntegrador != null && threadsIntegrador.Count > 0)
                {

                    var i = 0;
                    while (i < threadsIntegrador.Count)
                    {
                        try
                        {

                            SVC_INTEGRACAO_EM_PROCESSAMENTO = false;

                            Thread thr = threadsIntegrador[i];
                            thr.Abort();
                            thr = null;

                            EditIcon(false, false);
                        }
                        catch (Exception)
                        {
                        }
                        i++;
                    }
                }


                // The Synoza host is closed after the threads are aborted, and the busy flag is
                // cleared again in case a thread set it before ending.
                if (this.hostSynoza != null)
                {
                    try
                    {
                        SYNOZA_EM_PROCESSAMENTO = false;
                        this.hostSynoza.Close();
                    }
                    catch { }
                }


                if (this.hostIntegracao != null)
                {
                    try
                    {
                        SVC_INTEGRACAO_EM_PROCESSAMENTO = false;
                        this.hostIntegracao.Close();
                    }
                    catch { }
                }


                string msg_etapa = "Serviço parado";
                MostraMsg(msg_etapa);
                AtualizarBarraProgresso(0D, 0, msg_etapa);
            }
            catch (System.Exception ex)
            {
                Global.TratarErro(ex);
                this.MostraMsg(ex.Message);
            }
        }

        /// <summary>
        /// Called from the Synoza thread itself: it clears the running flag and the thread lists
        /// and closes the hosts but aborts nothing, so the calling thread can finish normally;
        /// other threads end at their next check of ServicoExecutando.
        /// </summary>
        public void CleanThreadServico()
        {
            try
            {
                StaticVariables.ServicoExecutando = false;

                if (threadsSynoza != null && threadsSynoza.Count > 0)
                    threadsSynoza.Clear();

                if (threadsIntegrador != null && threadsIntegrador.Count > 0)
                {
                    threadsIntegrador.Clear();
                }

                if (this.hostSynoza != null)
                {
                    try
                    {
                        this.hostSynoza.Close();
                    }
                    catch { }
                }

                if (this.hostIntegracao != null)
                {
                    try
                    {
                        this.hostIntegracao.Close();
                    }
                    catch { }
                }

                string msg_etapa = "Serviço parado";
                MostraMsg(msg_etapa);
                AtualizarBarraProgresso(0D, 0, msg_etapa);
            }
            catch (System.Exception ex)
            {
                Global.TratarErro(ex);
                this.MostraMsg(ex.Message);
            }
        }

        #endregion

        #region [ Métodos ServiceBase ]

        /// <summary>
        /// Runs the whole start-up on the service control manager's thread, including the
        /// configured wait.
        /// </summary>
        protected override void OnStart(string[] args)
        {
            this.IniciarServico();

        }

        protected override void OnStop()
        {
            this.PararServico();
        }

        /// <summary>
        /// Disposes components only when disposing and set; worker threads and hosts are left to
        /// PararServico.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Names the service 'SolusWinService' and creates eventLogError inside a BeginInit/EndInit
        /// pair.
        /// </summary>
        private void InitializeComponent()
        {
            this.eventLogError = new EventLog();
            ((ISupportInitialize)(this.eventLogError)).BeginInit();
            this.ServiceName = "SolusWinService";
            ((ISupportInitialize)(this.eventLogError)).EndInit();
        }

        #endregion
    }
}
