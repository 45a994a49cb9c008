/*
 * Builds and records data loads for point-of-sale terminals, and sets up the logging and exception
 * handling this service relies on. The constructor installs shared static log and handler objects
 * and routes FNC file moves through the new instance. Conexao opens a fresh connection per call
 * and reloads parametros, and the load writers use it to insert or refresh rows in carga_pdv, each
 * stamping param_synoza afterwards through GravaDhUltimoEnvio. The delete-building methods pass id
 * lists through instance fields (listaIds, listaIds2, DeleteCompleto, PrimaryKeyComposto). The
 * order in which they run therefore decides which values MontaSqlDelFbCompare and MontaSqlCarga
 * see. Static connection fields are shared by every instance in the process.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using Draberix.Framework.Data;
using Draberix.Solus.GB;
using Draberix.Framework.Windows.Handling;
using Draberix.Framework.IO;
using Draberix.Framework.Handling;
using Draberix.Framework.Log;
using System.Reflection;
using System.Data.SqlClient;
using System.Data;
using Draberix.Solus.GT;
using PDV.BL;
using System.Data.Common;
using Draberix.Framework.Core;
using Draberix.Solus.GF;
using System.Runtime.InteropServices;
using Draberix.Solus.Entity;

namespace PDV.SYNOZA
{
    public partial class ServiceSynoza : PDV.BL.IServiceSynoza
    {
        /// <summary>
        /// Ids of processed files, created empty by each constructor and exposed publicly for other
        /// parts of the service to fill or read.
        /// </summary>
        public ListaIdsArquivosProcessados idsArquivosProcessados ;


        #region Constantes
        /// <summary>
        /// Load type names; GravaDhUltimoEnvio picks a param_synoza column from them, and any value
        /// other than the first two falls through to the dados column.
        /// </summary>
        public const string NOME_TIPO_CARGA_PARAMETRO = "parametros";
        public const string NOME_TIPO_CARGA_PRODUTO = "produtos";
        public const string NOME_TIPO_CARGA_DADOS = "dados";
        /// <summary>
        /// Folder names for files that were or were not processed.
        /// </summary>
        public const string NOME_PASTA_NAO_PROCESSADO = "NaoProcessados";
        public const string NOME_PASTA_PROCESSADO = "Processado";

        /// <summary>
        /// Display names for file kinds; the trailing comments pair each name with its numeric code
        /// as written.
        /// </summary>
        public const string NOME_TIPO_ARQ100 = "Cupom Fiscal";   // 101, 100
        public const string NOME_TIPO_ARQ101 = "Abertura";   // 101
        public const string NOME_TIPO_ARQ102 = "Sangria";     // 102
        public const string NOME_TIPO_ARQ103 = "Suprimento"; //   103
        public const string NOME_TIPO_ARQ104 = "Fechamento"; // 104
        public const string NOME_TIPO_ARQ105 = "Redução Z"; // 105
        public const string NOME_TIPO_ARQ106 = "Comprovante Não-Fiscal"; // 106
        public const string NOME_TIPO_ARQ107 = "Cancelamento"; // 107


        /// <summary>
        /// These three values are held as strings rather than numbers, so any consumer has to parse
        /// them before use.
        /// </summary>
        public const string URL_SERVICO_SYNOZA = "8986";
        public const string TEMPO_CICLO_SERVICO = "180";
        public const string TIMEOUT_CICLO_SERVICO = "3600";
        
        #endregion

        #region Campos Privadosiniciais

        /// <summary>
        /// Static, so every ServiceSynoza in the process shares one connection string, company id,
        /// terminal code, operator and state; Conexao reads _strConnexao and _idEmpresa, and Conn,
        /// pdv and uf expose the others read-only.
        /// </summary>
        private static string _strConnexao;
        private static int _idEmpresa;
        private static string _codPdv;
        private static string _codOperadorCaixa;
        private static string _ufPdv;

        /// <summary>
        /// IP VERIFICADOR
        /// </summary>

        [DllImport("wininet.dll")]

        private static extern bool InternetGetConnectedState(out int Description, int ReservedValue);


        #region Conexão
        //Classe contendo informações de conexDusicão.
        SqlConnection connection;
        /// <summary>
        /// dbcon must be set before CriarConexoaDbsolus can build conDbSolus from it; while dbcon
        /// is null that method does nothing.
        /// </summary>
        DatabaseConnection dbcon = null;
        private DatabaseConnection conDbSolus;
        DatabaseCommand dbcmd = null;
        #endregion

        #region Tratar Exceção
        /// <summary>
        /// Static handler and log objects, replaced by DefinirTratamentoExcecao on every
        /// construction, so the newest instance's settings apply to all instances.
        /// </summary>
        private static Draberix.Framework.Windows.Handling.WindowExceptionHandler _winHandler;
        private static Draberix.Framework.Handling.ExceptionHandler _handler;
        private static Draberix.Framework.Log.LogWriter _log;
        /// <summary>
        /// A single log entry object that GravaLog overwrites field by field on every write instead
        /// of creating a new one per message.
        /// </summary>
        private static Draberix.Framework.Log.AssemblyLogEntry _logEntry;
        #endregion

        #endregion

        #region Business Object Solus

        BsPisCofins bsPisCofins;
        BsIpi bsIpi;
        BsIss bsIss;
        BsCfop bsCfop;
        BsIcms bsIcms;

        /// <summary>
        /// The instance parametros is reloaded by every Conexao call; the static Parametros field
        /// is separate and differs only in letter case.
        /// </summary>
        Parametros parametros;
        private static Parametros Parametros;
        private static BsLancFinanceiro bsFinanceiro;
        private static BsLancFinCheque bsFinanCheque;
        private static BsLancFinTituloRateio bsFinanRateio;

        /// <summary>
        /// Rotina VENDA
        /// </summary>
        private string _msgExcecao;
        private string _msgInf;
        /// <summary>
        /// Public delegate hooks for messages, progress steps and exceptions; they stay null until
        /// a caller assigns them.
        /// </summary>
        public Action<string> EnviarMsg { get; set; }
        public Action<int, string> EditarMsg { get; set; }
        public Action<string, string, string> MostrarEtapa { get; set; }
        public Action<string> ExcecaoSynoza { get; set; }

        /// <summary>
        /// Read-only view of the shared static connection string.
        /// </summary>
        public string Conn
        {
            get { return _strConnexao; }
        }

        public string pdv
        {
            get { return _codPdv; }
        }

        public string uf
        {
            get { return _ufPdv; }
        }

        #region Campos CARGA/ENVIAR
        private bool _mostraErroTela = false;
        private List<string> _tabelas = new List<string>();
        private List<String> idproduto = new List<string>();
        private bool contemAlterItensEmbalagens = false;
        /// <summary>
        /// listaIds and listaIds2 receive id lists through out parameters in the delete builders
        /// and are later split and rewritten by MontaSqlDelFbCompare; their content depends on
        /// which method ran last.
        /// </summary>
        private String listaIds = "";
        private String listaIds2 = "";
        /// <summary>
        /// Results of the last MontaSqlDelFbCompare run: the load ids, the full-table ids and the
        /// ids not yet present in the selected table.
        /// </summary>
        private List<string> listIdsCarga = new List<string>();
        private DataSet dsCargaCompleto = new DataSet();
        private List<string> listidsInsert = new List<string>();
        private List<string> listidsCompleto = new List<string>();
        /// <summary>
        /// Flags set by VericarTabelaGerarSqlDelete around the MontaSqlCarga call;
        /// PrimaryKeyComposto also chooses between tuple and plain-value formatting in
        /// MontaSqlDelFbCompare.
        /// </summary>
        private bool DeleteCompleto = false;
        private bool PrimaryKeyComposto = false;
        private Dictionary<string, List<TipoComando>> _listaTemp;
        private List<Draberix.Framework.Core.KeyPair<string, Exception>> lstProcessamento;
        /// <summary>
        /// Version text kept as a constant string.
        /// </summary>
        private const string NFCE_VERSAO = "4.00";
        #endregion

        #endregion

        #region Constructor

        /// <summary>
        /// Construtor Synoza
        /// </summary>
        public ServiceSynoza()
        {
            //define o Tratamento de excessão
            Assembly ass = typeof(PDV.BL.IServiceSynoza).Assembly;
            // Exception handling and logging are configured first so that failures in the rest of
            // construction, and in every later call, have a handler and log directory to go to.
            DefinirTratamentoExcecao(ass);


            // Routes FNC file moves through this instance, so the delegate refers to the last
            // ServiceSynoza built.
            PDV.BL.FNC.MoverArquivo = MoverArquivo;
            // Each instance starts with its own empty list of processed file ids.
            idsArquivosProcessados = new ListaIdsArquivosProcessados();

            
        }
        #endregion

        #region Server

        #region Carregar BD CONFIG

        /// <summary>
        /// Dependendo do DatabaseFile, retorna o caminho
        /// </summary>
        /// <returns></returns>
        public static string DatabaseFileName
        {
            // Fixed file name; it does not vary with any setting.
            get
            {
                return "db_concentrador.xml";
            }
        }

        /// <summary>
        /// nome e _caminho do arquivo DB ,para facilitar a carga errada
        /// </summary>
        public static string DatabaseFilePath
        {
            get
            {
                // Relative path, so File.Exists and the deserializer resolve it against the
                // process's current directory, not the executable's folder.
                return @"App_Data\" + DatabaseFileName;
            }
        }

        /// <summary>
        /// Configuração xml appconfig
        /// </summary>
        public static ConfigFile ArquivoConfig { get; set; }

        /// <summary>
        /// CArregar arquivo appconfig
        /// </summary>
        /// <returns></returns>
        public static bool CarregarArquivoDbConfig()
        {
            // Returns true when the file is missing, leaving ArquivoConfig as it was; false is
            // returned only when checking or deserializing throws.
            bool sucesso = true;
            try
            {
                if (System.IO.File.Exists(DatabaseFilePath))
                {
                    ArquivoConfig = XmlFileHelper.Deserialize<ConfigFile>(DatabaseFilePath);
                }
            }
            catch
            {
                sucesso = false;
            }

            return sucesso;
        }


        #endregion

        #region Preenchendo Parametros SYNOZA

        /// <summary>
        /// definindo o _logWritor, que é Obj. para gravar o arquivo txt
        /// </summary>
        /// <returns></returns>
        private static LogWriter DefineLog()
        {
            // Text-file logging split into per-date folders under Logs; the Windows event log
            // trace is switched off only while a debugger is attached and otherwise keeps the
            // writer's default.
            LogWriter _logWritor = new LogWriter();
            _logWritor.Settings.CREATE_LOG_BY_DATE = true; //para criar diretorio e arquivo txt por data
            _logWritor.Settings.LOG_EVENT_FILE_DIRECTORY = DirectoryHelper.GetCurrentDirectoryPath() + "Logs\\";
            _logWritor.Settings.USE_DATABASE_TRACE = false;
            _logWritor.Settings.USE_TEXT_FILE_TRACE = true; //para usar o txt
            if (System.Diagnostics.Debugger.IsAttached)
            {
                _logWritor.Settings.USE_WIN_LOG_TRACE = false;
            }
            _logWritor.Settings.USE_XML_FILE_TRACE = false;
            _logWritor.Settings.WRITE_LOG_ON_ERROR_ENTRY = true;
            _logWritor.Settings.WRITE_LOG_ON_FAILURE_ENTRY = true;
            _logWritor.Settings.WRITE_LOG_ON_INFO_ENTRY = true;
            _logWritor.Settings.WRITE_LOG_ON_SUCCESS_ENTRY = true;
            _logWritor.Settings.WRITE_LOG_ON_WARNING_ENTRY = true;
            return _logWritor;
        }

        /// <summary>
        /// deixando pronto p/ gravar o Log
        /// </summary>
        /// <param name="msg"></param>
        private static void GravaLogAviso(string msg)
        {
            GravaLog(TraceLogEventType.Warning, msg);
        }
        /// <summary>
        /// deixando pronto p/ gravar o Log
        /// </summary>
        /// <param name="msg"></param>
        private static void GravaLogInfo(string msg)
        {
            GravaLog(TraceLogEventType.Information, msg);
        }

        /// <summary>
        /// deixando pronto p/ gravar o Log
        /// </summary>
        /// <param name="severity"></param>
        /// <param name="msg"></param>
        private static void GravaLog(TraceLogEventType severity, string msg)
        {
            // Requires DefinirTratamentoExcecao to have run, since _logEntry and _log are only
            // created there; the entry name gets a different suffix while debugging so those
            // entries can be told apart.
            _logEntry.EntryName = System.Diagnostics.Debugger.IsAttached ? "SYNOZA.svhost" : "SYNOZA";
            _logEntry.Category = "Eventos de DRABERIX SOLUS SYNOZA";
            _logEntry.Date = DateTime.Now;
            _logEntry.Message = msg;
            _logEntry.Severity = severity;
            _log.Write(_logEntry);
        }

        public DateTime RetornaDataMinima()
        {
            // 1900-01-01 serves as the "never sent" baseline in SetaAutorizacaoCargaPdvs, so any
            // real change date compares later than it.
            var dateMin = new DateTime(1900, 01, 01);

            return dateMin;
        }

        #endregion

        /// <summary>
        /// Defindo o Tratamento de excessão do SYNOZA
        /// </summary>
        /// <param name="ass"></param>
        private static void DefinirTratamentoExcecao(Assembly ass)
        {
            string path = null;
            if (string.IsNullOrEmpty(path))
            {
                // path is always null at this point, so logs always go to the Logs folder under
                // the current directory path.
                path = DirectoryHelper.GetCurrentDirectoryPath();
            }

            _log = new LogWriter
            {
                Settings = { LOG_EVENT_FILE_DIRECTORY = path + "Logs\\", CREATE_LOG_BY_DATE = true, USE_DATABASE_TRACE = false, WRITE_LOG_ON_INFO_ENTRY = true, USE_TEXT_FILE_TRACE = true, 
                TIMEOUT_ON_WRITE_LAST_EQUAL = 1 }
            };


            _logEntry = new AssemblyLogEntry(ass);


            var policy = new HandlerOutput
            {
                WriteInTextFile = true,
            };


            // Policies are added and saved settings loaded first; the assignments after Load then
            // override the loaded POLICY and LOG_FILE_DIRECTORY values.
            _handler = new ExceptionHandler();
            _handler.AddDraberixHandlerPolicies(policy, null);
            _handler.Settings.Load();
            _handler.Settings.POLICY = "Base";
            _handler.Settings.LOG_FILE_DIRECTORY = _log.Settings.LOG_EVENT_FILE_DIRECTORY;

            // Only fills the entry assembly when the loaded settings left it empty, so a
            // configured value wins.
            if (_handler.Settings.ENTRY_ASSEMBLY == null)
                _handler.Settings.ENTRY_ASSEMBLY = ass;
        }
        #endregion

        /// <summary>
        /// Exceptions are passed to TrataExcecao and not rethrown, so callers get no signal of
        /// failure.
        /// </summary>
        public void ConfirmarRecebimentoCarga(int idEmpresa, string codPdv,  string tipo,  DateTime dhUltimaCargaConsumida,  bool consumindo,  DateTime dhConsumo)
        {
            try
            {
                // Conexao is called for its side effect of reloading parametros for the current
                // company before ConsumidoCarga runs.
                DatabaseConnection dsCon = Conexao();
                ConsumidoCarga(idEmpresa, codPdv, tipo, dhUltimaCargaConsumida, consumindo, dhConsumo);

            }
            catch (Exception e)
            {
                TrataExcecao(e);
            }
        }

        /// <summary>
        /// Builds a new, unopened SqlConnection on each call from the shared string and reloads
        /// parametros from it, so every caller gets its own connection and fresh parameters.
        /// </summary>
        private DatabaseConnection Conexao()
        {
            //recebe a _strConnexao do _strConnexao principal         
            DbConnection dbConnection = new SqlConnection(_strConnexao);
            DatabaseConnection _dbcon = new DatabaseConnection("sqlserver", dbConnection);

            BsParametro bsparametro = new BsParametro();
            parametros = bsparametro.CarregaParametros(_dbcon, _handler, _idEmpresa);

            return _dbcon;
        }
        /// <summary>
        /// Creates conDbSolus once from dbcon; after it is set, later calls skip the lookup.
        /// </summary>
        private void CriarConexoaDbsolus()
        {
            try
            {
                if (dbcon != null)
                {
                    if (conDbSolus == null)
                    {
                        //pegar o nome do db Externo
                        DataTable dtParam = dbcon.GetDataTable("select nome_bd_externo from param_integrador");
                        // With no param_integrador row or an empty name, conDbSolus stays null and
                        // the next call tries again.
                        if (dtParam != null && dtParam.Rows.Count > 0)
                        {
                            string nomeDb = dtParam.Rows.GetCell<string>("nome_bd_externo");

                            if (!string.IsNullOrEmpty(nomeDb))
                            {
                                // Swaps the database name inside the connection string by plain
                                // text replacement: with Database=conc and nome_bd_externo
                                // "solus", "...;Database=conc;..." becomes
                                // "...;Database=solus;...". Every occurrence of the name anywhere
                                // in the string is replaced.
                                string connectionString = _strConnexao.Replace(dbcon.DbConnection.Database, nomeDb);
                                DbConnection dbConnection = new SqlConnection(connectionString);
                                conDbSolus = new DatabaseConnection("sqlserver", dbConnection);
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                TrataExcecao(e);
            }
        }

        #region ENVIAR CARGA

        /// <summary>
        /// enviar sucesso
        /// </summary>
        /// <param name="tipo"></param>
        /// <param name="dhnow"></param>
        /// <param name="dhAlteracao"></param>
        /// <returns></returns>
        private Boolean SetaDataCargaPdvs(string tipo, DateTime dhnow, DateTime dhAlteracao)
        {
            bool sucesso = true;

            return sucesso;
        }

        /// <summary>
        /// Stamps the send time for a load type in param_synoza on a new connection; "parametros"
        /// maps to datahora_carga_parametro, "produtos" to datahora_carga_produto, and anything
        /// else, including null, to datahora_carga_dados.
        /// </summary>
        private void GravaDhUltimoEnvio(string tipo, DateTime dhnow)
        {
            //recebe a _strConnexao do _strConnexao principal
            DatabaseConnection dbConnection = Conexao();

            string coluna = "";

            if (tipo == NOME_TIPO_CARGA_PARAMETRO)
            {
                coluna = "datahora_carga_parametro";
            }
            else if (tipo == NOME_TIPO_CARGA_PRODUTO)
            {
                coluna = "datahora_carga_produto";
            }
            else
            {
                coluna = "datahora_carga_dados";
            }

            DatabaseCommand dbCommando = new DatabaseCommand(dbConnection);
            // The column name comes only from the three literals above and the company id is an
            // int, so only the date travels as a parameter.
            dbCommando.CommandText = "update param_synoza set " + coluna + " = @data  where id_empresa = " + _idEmpresa;
            dbCommando.Parameters.Add("@data", SqlDbType.DateTime);
            dbCommando.Parameters["@data"] = dhnow;

            // The affected row count is not checked; if no param_synoza row exists for the
            // company, nothing is written and no error is raised.
            var modified = dbCommando.ExecuteNonQuery();
        }

        /// <summary>
        /// envio carga sql para server com data - Ajuste k2 server
        /// </summary>
        /// <param name="tipo"></param>
        /// <param name="codPdv"></param>
        /// <param name="dhnow"></param>
        /// <param name="dhAlteracao"></param>
        /// <returns></returns>
        private Boolean SetaAutorizacaoCargaPdvs(string tipo, string codPdv, DateTime dhnow, DateTime dhAlteracao)
        {
            // Keeps one control row per terminal and type in carga_pdv. With an existing row sent
            // at 10:00 and not in consumption, a change at 09:00 writes nothing and returns false,
            // while a change at 11:00 updates it. A row in consumption is always updated, and a
            // missing row is inserted.
            bool sucesso = false;

            try
            {
                bool salvar = false;
                //conneccao com o server com o msm _strConnexao do client
                DatabaseConnection dbConnection = Conexao();

                DatabaseCommand dbCommando = new DatabaseCommand(dbConnection);
                dbCommando.Parameters.Add("@id_empresa", SqlDbType.Int);
                dbCommando.Parameters.Add("@cod_pdv", SqlDbType.Text);
                dbCommando.Parameters.Add("@tipo", SqlDbType.Text);
                dbCommando.Parameters.Add("@datahora_envio_carga", SqlDbType.DateTime);
                dbCommando.Parameters.Add("@carga_em_consumo", SqlDbType.Bit);
                dbCommando.Parameters.Add("@datahora_insercao", SqlDbType.DateTime);
                dbCommando.Parameters.Add("@datahora_carga_consumida", SqlDbType.DateTime);

                //select na carga_pdv pelo tipo e cod_pdv
                string codPdvSeguro = "'" + (codPdv ?? string.Empty).Replace("'", "''") + "'";
                DataSet dsTemp = dbConnection.GetDataSet(" select datahora_envio_carga, carga_em_consumo from carga_pdv where cod_pdv = " + codPdvSeguro + " and tipo = " + tipo.ToQuoted());


                string comandoSql = "";
                bool carga_em_consumoTemp = false;
                // Defaults used when no row exists: not in consumption and the 1900 baseline date.
                DateTime datahorapdvTemp = RetornaDataMinima();

                if (dsTemp != null && dsTemp.Tables.Count > 0 && dsTemp.Tables[0].Rows.Count > 0)
                {
                    datahorapdvTemp = dsTemp.Tables[0].Rows[0]["datahora_envio_carga"].ConvertTo<DateTime>();
                    carga_em_consumoTemp = dsTemp.Tables[0].Rows[0]["carga_em_consumo"].ConvertTo<bool>();

                    // verifica se esta em consumo ou se está atualizado
                    if (carga_em_consumoTemp || dhAlteracao > datahorapdvTemp)
                    {
                        salvar = true;
                        comandoSql = @" update carga_pdv set  datahora_envio_carga = @datahora_envio_carga, carga_em_consumo = @carga_em_consumo,  datahora_carga_consumida=@datahora_carga_consumida" + 
                                     @"  where  cod_pdv = @cod_pdv and  tipo = @tipo and  id_empresa = @id_empresa ";
                    }
                }
                else
                {
                    salvar = true;
                    comandoSql = "insert into carga_pdv" +
                                                "(id_empresa, cod_pdv, tipo, datahora_envio_carga,carga_em_consumo, datahora_insercao,datahora_carga_consumida, carga_autorizada)" +
                                          " values(@id_empresa,@cod_pdv,@tipo,@datahora_envio_carga,@carga_em_consumo,@datahora_insercao,@datahora_carga_consumida,@carga_autorizada)";
                   
                    // Only the insert sets the insertion time; the update statement does not touch
                    // datahora_insercao.
                    dbCommando.Parameters["@datahora_insercao"] = dhnow;

                }
                if (salvar)
                {

                    dbCommando.CommandText = comandoSql;
                    dbCommando.Parameters["@id_empresa"] = _idEmpresa;
                    dbCommando.Parameters["@cod_pdv"] = codPdv;
                    dbCommando.Parameters["@tipo"] = tipo;
                    // The send time recorded is the change date, not the current time; both paths
                    // reset the consumption flag and set the consumed time to now.
                    dbCommando.Parameters["@datahora_envio_carga"] = dhAlteracao;
                    dbCommando.Parameters["@carga_em_consumo"] = false;
                    dbCommando.Parameters["@datahora_carga_consumida"] = dhnow;

                    dbCommando.Parameters["@carga_autorizada"] = 1;

                    // Success means at least one row was affected.
                    sucesso = dbCommando.ExecuteNonQuery() > 0;

                    // param_synoza is stamped only when a row was written or inserted, not when the
                    // existing load was left as is.
                    GravaDhUltimoEnvio(tipo, dhnow);
                    
                }
            }
            catch (Exception e)
            {
                // On any exception the error is handled internally and false is returned, and
                // param_synoza may or may not already have been stamped.
                TrataExcecao(e);
            }
            return sucesso;
        }

        /// <summary>
        /// Grava carga - ultima linha
        /// </summary>
        /// <param name="dataSet"></param>
        /// <param name="tipo"></param>
        /// <param name="codPdv"></param>
        /// <param name="dhnow"></param>
        /// <returns></returns>
        private Boolean GravaCarga(DataSet dataSet, string tipo, string codPdv, DateTime dhnow)
        {

            // Always inserts a new carga_pdv row with the serialized DataSet and never updates an
            // existing one. Unlike SetaAutorizacaoCargaPdvs, the send time here is dhnow.
            bool sucesso = false;

            try
            {
                if (dataSet.Tables.Count > 0)
                {
                    //recebe a _strConnexao do _strConnexao principal
                    DatabaseConnection dbConnection = Conexao();

                    // Nothing is stored when the DataSet has no tables or every table is empty.
                    // False is returned and param_synoza is not stamped.
                    if (dataSet.Tables.Cast<DataTable>().Any(tb => tb.Rows.Count > 0))
                    {
                        //recebe a _strConnexao do _strConnexao principal
                        dbConnection = Conexao();

                        // The whole DataSet, including any empty tables, is serialized into one
                        // binary value for the datatable column.
                        byte[] byteTemp = ConvertByte(dataSet);
                        DatabaseCommand dbCommando = new DatabaseCommand(dbConnection);
                        dbCommando.CommandText = "insert into carga_pdv" +
                                                    "(id_empresa, cod_pdv, tipo,datatable, datahora_envio_carga,carga_em_consumo, datahora_insercao,datahora_carga_consumida,carga_autorizada)" +
                                              " values(@id_empresa,@cod_pdv,@tipo,@datatable,@datahora_envio_carga,@carga_em_consumo,@datahora_insercao,@datahora_carga_consumida,@carga_autorizada)";

                        dbCommando.Parameters.Add("@id_empresa", SqlDbType.Int);
                        dbCommando.Parameters.Add("@cod_pdv", SqlDbType.Text);
                        dbCommando.Parameters.Add("@tipo", SqlDbType.Text);
                        dbCommando.Parameters.Add("@datatable", SqlDbType.VarBinary);
                        dbCommando.Parameters.Add("@datahora_envio_carga", SqlDbType.DateTime);
                        dbCommando.Parameters.Add("@carga_em_consumo", SqlDbType.Bit);
                        dbCommando.Parameters.Add("@datahora_insercao", SqlDbType.DateTime);
                        dbCommando.Parameters.Add("@datahora_carga_consumida", SqlDbType.DateTime);
                        dbCommando.Parameters.Add("@carga_autorizada", SqlDbType.Bit);

                        dbCommando.Parameters["@id_empresa"] = _idEmpresa;
                        dbCommando.Parameters["@cod_pdv"] = codPdv;
                        dbCommando.Parameters["@tipo"] = tipo;
                        dbCommando.Parameters["@datatable"] = byteTemp;
                        dbCommando.Parameters["@datahora_envio_carga"] = dhnow;
                        dbCommando.Parameters["@carga_em_consumo"] = false;
                        dbCommando.Parameters["@datahora_insercao"] = dhnow;
                        dbCommando.Parameters["@datahora_carga_consumida"] = dhnow;

                        dbCommando.Parameters["@carga_autorizada"] = 1;

                        // Success means the insert affected at least one row; param_synoza is
                        // stamped after the insert regardless.
                        sucesso = dbCommando.ExecuteNonQuery() > 0;

                        GravaDhUltimoEnvio(tipo, dhnow);
                    }
                }
            }
            catch (Exception e)
            {
                TrataExcecao(e);
            }
            return sucesso;
        }

        /// <summary>
        /// converter dataset para byte[] p/ inserir no DB
        /// </summary>
        /// <param name="dataSet"></param>
        /// <returns></returns>
        private static byte[] ConvertByte(DataSet dataSet)
        {

            // Sets RemotingFormat on the caller's DataSet itself before serializing, so the object
            // passed in stays in binary remoting format afterwards. The bytes can only be read
            // back with a BinaryFormatter.
            MemoryStream stream = new MemoryStream();

            System.Runtime.Serialization.Formatters.Binary.BinaryFormatter bf = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
            
            dataSet.RemotingFormat = SerializationFormat.Binary;
            bf.Serialize(stream, dataSet);
            
            //serializando e retornado os bytes
            byte[] byteArray = stream.ToArray();
            return byteArray;
        }

        /// <summary>
        /// faz select pelo key da tabela completa,store em uma lista e faz select no FB
        /// primeiro passa pelo compare de Ids, depois passa pelo compare de campos
        /// </summary>
        /// <param name="tabelaCompleta"></param>
        /// <param name="tabela"></param>
        /// <param name="sqlDelete"></param>
        /// <returns></returns>
        private DataTable ComandoDelete(DataTable tabelaCompleta, DataTable tabela, ref List<TipoComando> sqlDelete)
        {
            // Checks only whether an "inativo" column exists; the filtering below runs only for
            // tables that carry it.
            List<string> lstInativo = tabelaCompleta.Columns.Cast<DataColumn>().Where(col => col.ColumnName == "inativo").Select(col => col.ColumnName).ToList();
            DataTable inativos = new DataTable();

            if (lstInativo.Count > 0)
            {
                // Inactive rows are moved out of both the full table and the load table into the
                // same inativos table, and for cad_forma_pgto rows hidden from the terminal are
                // also collected. The flag columns are then dropped so both tables keep the same
                // shape.
                RemoverItemInativo(ref tabelaCompleta, "inativo", ref inativos);

                if (tabela.TableName.Equals("cad_forma_pgto"))
                {
                    ValidaFormaPgtoUsaPdv(ref tabelaCompleta, ref inativos);
                }

                RemoverItemInativo(ref tabela, "inativo", ref inativos);

                if (tabela.TableName.Equals("cad_forma_pgto"))
                {
                    ValidaFormaPgtoUsaPdv(ref tabela, ref inativos);
                }

                tabelaCompleta = RemoverColuna(tabelaCompleta, "inativo");
                tabela = RemoverColuna(tabela, "inativo");

            }


            // Composite keys go through the multi-key condition builder and single keys through
            // RetornaCondicao; either way the id list lands in the listaIds2 field for
            // MontaSqlDelFbCompare.
            if (tabela.PrimaryKey.Count() > 1)
            {

                List<string> ListaSelect = new List<string>();
                RetornaCondicaoMultDelete(tabela, tabela.PrimaryKey.Count(), out listaIds2, out ListaSelect, out ListaSelect, out ListaSelect);

            }
            else
            {
                RetornaCondicao(tabela, 0, out listaIds2);
            }

            // Delete commands are built from the filtered full table, while the caller receives
            // the filtered load table.
            AdicionarSqlDelete(tabelaCompleta, ref sqlDelete, null);

            return tabela;

        }


        /// <summary>
        /// Validar Forma Pgto
        /// </summary>
        /// <param name="tb"></param>
        private void ValidaFormaPgtoUsaPdv(ref DataTable tb, ref DataTable inativos)
        {

            // Rows are moved only when the table has some, but the visivel_pdv column is dropped
            // either way, so later steps never see it.
            var inativoNaoUsado = new DataTable();

            if (tb.Rows.Count > 0)
            {
                RemoverFpgtoNaoUsaPdv(ref tb, "visivel_pdv", out inativoNaoUsado);

                inativos.Merge(inativoNaoUsado);
            }

            tb = RemoverColuna(tb, "visivel_pdv");
        }

        /// <summary>
        /// remove itens que não tem no ped, da tabela forma pgto, ou seja false
        /// </summary>
        /// <param name="tabela"></param>
        /// <param name="remover"></param>
        /// <param name="inativos"></param>
        private static void RemoverFpgtoNaoUsaPdv(ref DataTable tabela, string remover, out DataTable inativos)
        {
            // Matching is on the text form of the value. With rows True, False and DBNull, the
            // table keeps the True and DBNull rows (DBNull prints as empty), and the returned copy
            // holds only the False row.
            DataTable inativosCopy = tabela.Copy();
            List<DataRow> _row = tabela.Rows.Cast<DataRow>().Where(linha => linha[remover].ToString().Equals("False")).ToList();
            List<DataRow> _rowInativo = inativosCopy.Rows.Cast<DataRow>().Where(linha => linha[remover].ToString().Equals("True") || linha[remover].ToString().Trim() == "").ToList();

            foreach (DataRow row in _row)
                tabela.Rows.Remove(row);
            foreach (DataRow row in _rowInativo)
                inativosCopy.Rows.Remove(row);

            inativos = inativosCopy;
        }

        /// <summary>
        /// remove da tabela promocao as promoções com status aberto
        /// </summary>
        /// <param name="tabela"></param>
        private void ComandoDelPromocao(ref DataTable tabela)
        {
            try
            {
                // Runs only for the promocao table when it has rows. Rows with status "ab" are
                // dropped and then the cod_status column is removed; an empty promocao table keeps
                // its column.
                if (tabela.TableName.Equals("promocao") && tabela.Rows.Count > 0)
                {
                    List<DataRow> _rowAberto = tabela.Rows.Cast<DataRow>().Where(linha => linha["cod_status"].ToString().Equals("ab")).ToList();

                    foreach (DataRow row in _rowAberto)
                        tabela.Rows.Remove(row);

                    tabela.Columns.Remove("cod_status");
                }
            }
            catch (Exception e)
            {
                // Errors are reported with a method-specific message and the extra true flag
                // instead of the default handling.
                TrataExcecao(e, "Erro no Método: ComandoDelPromocao", true);
            }
        }

        /// <summary>
        /// gera o comando de delete da cad_produto_embalagem a partir dos itens inativos
        /// </summary>
        /// <param name="inativos"></param>
        /// <returns></returns>
        private List<TipoComando> SqlDeleteCadProdutoEmbalagem(DataTable inativos)
        {
            // Works on a copy so the caller's inativos table is left unchanged. Rows whose
            // embalagem equals 'false' are discarded, and the rest feed RetornaCondicaoDelete,
            // which rewrites the listaIds field.
            List<TipoComando> sqlDelete = new List<TipoComando>();

            try
            {
                DataTable embalagens = inativos.Copy();
                DataRow[] _rowNaoEmbalagem = embalagens.Select("embalagem = 'false'");

                foreach (DataRow row in _rowNaoEmbalagem)
                    embalagens.Rows.Remove(row);

                List<string> Listaintens = RetornaCondicaoDelete(embalagens, out listaIds);
                List<List<string>> listaF = FormataQtdComando(Listaintens);

                // Returns a single command for cad_produto_embalagem keyed on id_produto_item, or
                // an empty list if an exception occurred first.
                sqlDelete.Add(new TipoComando { Tipo = "cad_produto_embalagem", Comandos = MontaSqlCarga("cad_produto_embalagem", "id_produto_item") });
            }
            catch (Exception e)
            {
                TrataExcecao(e);
            }

            return sqlDelete;
        }

        /// <summary>
        /// adiciona na lista do SQLDelete, que é enviado em um pacote para o Pdv
        /// </summary>
        /// <param name="tabelaComp"></param>
        /// <param name="sqlDelete"></param>
        /// <param name="embalagens"></param>
        private void AdicionarSqlDelete(DataTable tabelaComp, ref List<TipoComando> sqlDelete, List<TipoComando> embalagens)
        {
            // RetornaCondicaoDelete fills the listaIds field from tabelaComp before the delete
            // command is generated, so the command step sees this table's ids.
            List<string> Listaintens = RetornaCondicaoDelete(tabelaComp, out listaIds);
            List<List<string>> listaF = FormataQtdComando(Listaintens);
            VericarTabelaGerarSqlDelete(tabelaComp, ref sqlDelete, embalagens);
        }

        /// <summary>
        /// gera o comando de delete da tabela e adiciona na lista
        /// </summary>
        /// <param name="tabela"></param>
        /// <param name="sqlDelete"></param>
        /// <param name="embalagens"></param>
        private void VericarTabelaGerarSqlDelete(DataTable tabela, ref List<TipoComando> sqlDelete, List<TipoComando> embalagens)
        {
            // For composite keys the key column names are comma-joined (two or three of them); for
            // a single key the text becomes "<column> not in ", for example "id_produto not in ",
            // which MontaSqlDelFbCompare later strips back to the column name.
            string campoIdsTemp = primaryComposto ?
                                  tabela.PrimaryKey.Count() == 2 ?
                                  tabela.PrimaryKey[0].ColumnName.ToLower() + "," + tabela.PrimaryKey[1].ColumnName.ToLower()
                                : tabela.PrimaryKey[0].ColumnName.ToLower() + "," + tabela.PrimaryKey[1].ColumnName.ToLower() + "," + tabela.PrimaryKey[2].ColumnName.ToLower() : tabela.PrimaryKey[0].ColumnName.ToLower() + " not in ";

            // DeleteCompleto is true only for an empty table and is reset right after
            // MontaSqlCarga, so it holds only during that one call; PrimaryKeyComposto keeps its
            // value afterwards.
            DeleteCompleto = tabela.Rows.Count > 0 ? false : true;
            PrimaryKeyComposto = tabela.PrimaryKey.Count() > 1 ? true : false;

            sqlDelete.Add(new TipoComando { Tipo = tabela.TableName, Comandos = MontaSqlCarga(tabela.TableName, campoIdsTemp) });
            DeleteCompleto = false;
        }

        /// <summary>
        /// verifica no DB FB os ids que devem ser deletados
        /// </summary>
        /// <param name="nomeTabela"></param>
        /// <param name="primaryKey"></param>
        /// <param name="listaSelectFB"></param>
        /// <returns></returns>
        private string MontaSqlDelFbCompare(string nomeTabela, string primaryKey, out List<string> listaSelectFB)
        {
            // Compares the ids selected through SelectFB for this table with the ids in listaIds
            // (full table) and listaIds2 (load). It returns the quoted list of ids present there
            // but absent from listaIds, and sets listidsInsert to load ids not yet present.
            try
            {
                listaSelectFB = new List<string>();
                listidsInsert = new List<string>();

                // Removing "not in" turns the single-key condition back into the column name to
                // select.
                DataTable dtSelect = SelectFB(nomeTabela, primaryKey.Replace("not in", ""));

                foreach (DataRow item in dtSelect.Rows)
                {
                    if (PrimaryKeyComposto)
                    {
                        // Composite keys are formatted as quoted tuples such as ('1','2') so they
                        // can be compared with the dash-separated entries of listaIds and
                        // listaIds2.
                        if (dtSelect.Columns.Count == 2)
                            listaSelectFB.Add("('" + item[0].ToString() + "','" + item[1].ToString() + "')");
                        else
                            listaSelectFB.Add("('" + item[0].ToString() + "','" + item[1].ToString() + "','" + item[2].ToString() + "') ");
                    }
                    else
                        listaSelectFB.Add(item[0].ToString());

                }

                string[] _listSelectFB = listaSelectFB.ToArray();
                // Composite lists are split on dashes and single-key lists on commas, and entries
                // are not trimmed, so the separators must match exactly for Except to find equal
                // values.
                string[] _listaIds = PrimaryKeyComposto ? listaIds.Split('-') : listaIds.Split(',');
                string[] _listaIds2 = PrimaryKeyComposto ? listaIds2.Split('-') : listaIds2.Split(',');

                listIdsCarga = _listaIds2.ToList();
                listidsCompleto = _listaIds.ToList();

                // With selected ids 1,2,3, listaIds "1,2" and listaIds2 "2,4", idsEquals is [3]
                // and listidsInsert is [4]. Except also drops duplicates.
                List<string> idsEquals = _listSelectFB.Except(_listaIds).ToList();
                listaSelectFB = _listSelectFB.Except(_listaIds).ToList();
                listidsInsert = _listaIds2.Except(_listSelectFB).ToList();



                if (idsEquals.Count > 0)
                {

                    // A single id is returned as a bare tuple for composite keys or wrapped in
                    // quotes for single keys, for example 3 becomes '3'.
                    if (idsEquals.Count == 1)
                    {
                        if (PrimaryKeyComposto)
                            listaIds = listaSelectFB[0].ToString();
                        else
                            listaIds = "'" + listaSelectFB[0].ToString() + "'";
                    }
                    else
                    {
                        // Several ids are joined with " - " for composite keys or as a quoted
                        // comma list such as '3', '5'; empty entries are skipped.
                        listaIds = "";
                        for (int i = 0; i < idsEquals.Count; i++)
                        {
                            if (idsEquals[i].IsNotNullOrEmpty())
                            {
                                if (PrimaryKeyComposto)
                                    listaIds += listaIds.IsNullOrEmpty() ? idsEquals[i].ToString() : " - " + idsEquals[i].ToString();
                                else
                                    listaIds += listaIds.IsNullOrEmpty() ? "'" + idsEquals[i].ToString() + "'" : ", '" + idsEquals[i].ToString() + "'";
                            }

                        }
                    }
                }
                else
                {
                    // When nothing needs deleting, the out list is null and an empty string is
                    // returned, so callers must handle both.
                    listaSelectFB = null;
                    listaIds = "";
                }

                return listaIds;
            }
            catch (Exception e)
            {
                // On failure the out list is null and the current listaIds value is returned
                // unchanged; the error is only logged through FNC and not passed to TrataExcecao.
                FNC.GravaLogInfo("Erro ao tentar fazer select no banco local, função montasqldelfbcompare exceção : " + e.Message);
                listaSelectFB = null;
                return listaIds;
            }



        }
        #endregion



    }
}
