/*
 * Runs an incremental, staged import between two database connections, one built from each
 * ParamConexao: a group of registration stages ("dados") and a group of product stages. Importar
 * reads the last send times from CFG_SYNOZA on the external connection and the last import times
 * from PARAM_INTEGRADOR on the Solus connection, and from them picks which groups run and which
 * cutoff dates the stages get. Progress, messages and the error table go to the host through
 * optional delegates. Record errors collect in dsErros and the id lists. GravaLog lines collect in
 * msgErros and are written to a file when the run ends. When a group finishes, its timestamps are
 * written back to both databases, so the next run skips unchanged data.
 */
using Draberix.Framework.Data;
using Draberix.Framework.Windows.Management;
using System;
using System.Collections.Generic;
using System.Data;
using Draberix.Framework.IO;
using System.Text;
using Draberix.Framework.Log;

namespace Integrador.TiposServico.DBSolusAntigo
{
    public partial class ImportacaoSupervisorPdv
    {
        public Action<DatabaseConnection> TratamentoReducaoMemoriaUtilizadaSQL;
        /// <summary>
        /// Single-table error report. TratarErro creates it on first use through CriaDataSet, and
        /// Importar sets it back to null before the stages run. It stays null when a run records no
        /// error.
        /// </summary>
        private DataSet dsErros = null;
        /// <summary>
        /// The CFG_SYNOZA send times minus five minutes, set in Importar. For example, a product
        /// send at 10:00 is stored as 09:55.
        /// </summary>
        private DateTime _dtUltimoEnvioProdCfg;
        private DateTime _dtUltimoEnvioDadosCfg;
        private DatabaseConnection _dbConnSolus;
        private DatabaseConnection _dbConnExterno;
        /// <summary>
        /// Starts as DH_INICIO_ULTIMO_ENVIO_DADO_INTEGRACAO from CFG_SYNOZA. Importar overwrites it
        /// with 1900-01-01 on a first data load, and with the last Solus import time when that time
        /// and the received mark are both older than the send start.
        /// </summary>
        DateTime ultimoEnvioDadoIntegracao;
        /// <summary>
        /// Ids of failed products and promotions, filled by TratarErro. Importar recreates both
        /// lists on each run, and they are null on a new instance until Importar has run.
        /// </summary>
        private List<long> lstProdutosComErro;
        private List<long> lstPromocoesComErro;
        private DataSet _dsExterno;
        private DataSet _dsSolus;
        private DataTable _dtExterno;
        private DataTable _dtSolus;
        private ParamConexao _configSolus;
        private ParamConexao _configExterno;
        /// <summary>
        /// Passed to AtualizarDatasProdutos once the product stages have finished.
        /// </summary>
        private List<DataProdutos> _listaDatasProduto;

        /// <summary>
        /// Host callbacks. EnviarMensagem, AtualizarProgresso and EnviarDataset skip the call when
        /// their delegate is unset.
        /// </summary>
        public Action<string, bool> EnviarMsg { get; set; }
        public Action<int, string> EditarMsg { get; set; }
        public Action<DataSet> EnviarDataSet { get; set; }
        public Action<double, double, string> AtualizarBarraProgresso { get; set; }
        public Action AcPararServico { get; set; }
        public Action<string, bool> AcExibirMsgIntegrador { get; set; }
        private List<string> Erros { get; set; }
        /// <summary>
        /// Filters the param_synoza updates at the end of Importar.
        /// </summary>
        public int ID_Empresa { get; set; }
        /// <summary>
        /// Filters the param_integrador updates in SalvarDataImportacaoDados and
        /// SalvarDataImportacaoProdutos.
        /// </summary>
        public string CodigoIntegrador { get; set; }

        public bool _integra = true;
        public string inativo = "";
        private string dbSolusConnection = "";

        /// <summary>
        /// Raised by TratarRelatorioErros and shown by MontaMsgErroEtapa. Importar does not reset
        /// it, so on a reused instance the count keeps the errors from earlier runs.
        /// </summary>
        private int _errorCount = 0;
        /// <summary>
        /// Filled by GravaLog. GravarLogIntegracao writes these lines to a file and then clears the
        /// list.
        /// </summary>
        private List<string> msgErros = new List<string> { };
        /// <summary>
        /// Labels that TratarErro compares with its tipo argument, using exact, case-sensitive
        /// Equals, to decide which id list receives the failed id.
        /// </summary>
        private string strErroProdutos = "Produtos";
        private string strErroPromocoes = "Promoções";
        private bool importarPerfisFiscaisPorProduto = false;
        /// <summary>
        /// Set by AdicionarErroImportacao when a stage fails on a run that is not a first load, and
        /// reset at the start of Importar. cargaDadosComErro also decides Importar's result and
        /// whether the data timestamps are saved.
        /// </summary>
        private bool cargaDadosComErro = false;
        private bool cargaProdutosComErro = false;

        /// <summary>
        /// Total steps, set by Importar: 36 when the data group runs plus 25 when the product group
        /// runs, so 61 when both run. vlrBarProgresso is the current step and rises by one on each
        /// EnviarMsgEtapa call that has a message.
        /// </summary>
        private int qtdPassosBarProgresso = 0;
        private double vlrBarProgresso = 0;

        /// <summary>
        /// Prefix for three-part table names. A configured name "DB" gives "DB..", which in SQL
        /// Server syntax selects the default schema. An empty or null name gives an empty string,
        /// so the table name is used without a prefix.
        /// </summary>
        private string BdExternoComplemento
        {
            get { return _configExterno.Nome.IsNullOrEmpty() == false ? _configExterno.Nome + ".." : string.Empty; }
        }
        private string BdSolusComplemento
        {
            get { return _configSolus.Nome.IsNullOrEmpty() == false ? _configSolus.Nome + ".." : string.Empty; }
        }

        /// <summary>
        /// Keeps both configs, because the complement properties read their Nome later, and builds
        /// one DatabaseConnection for each side from type, server, name, user, password and port.
        /// </summary>
        public ImportacaoSupervisorPdv(ParamConexao bdConfigSolus, ParamConexao bdConfigExterno)
        {
            dsErros = null;
            _configSolus = bdConfigSolus;
            _dbConnSolus = new DatabaseConnection(bdConfigSolus.Tipo, bdConfigSolus.Servidor, bdConfigSolus.Nome, bdConfigSolus.Usuario, bdConfigSolus.Senha, bdConfigSolus.Porta);
            _configExterno = bdConfigExterno;
            _dbConnExterno = new DatabaseConnection(bdConfigExterno.Tipo, bdConfigExterno.Servidor, bdConfigExterno.Nome, bdConfigExterno.Usuario, bdConfigExterno.Senha, bdConfigExterno.Porta);
        }

        /// <summary>
        /// Zero and one both give the singular text "Foi encontrado 1 erro.". Three gives "Foram
        /// encontrados 3 erros.". The current date and time come first.
        /// </summary>
        public string MontaMsgErroEtapa(int qtdErros)
        {
            string msgreturn = DateTime.Now.ToShortDateTimeString() + " = " + (qtdErros > 1 ? "Foram encontrados " + qtdErros + " erros." : "Foi encontrado 1 erro.");
            return msgreturn;
        }

        private void TrataExcecao(Exception ex)
        {
            TrataExcecao(ex, null);
        }
        /// <summary>
        /// A ThreadAbortException is ignored entirely. Any other non-null exception goes to
        /// Globals.Handle, even when its message is empty. When there is a message, it is sent with
        /// a timestamp, and msg follows on a new line if it is not empty.
        /// </summary>
        private void TrataExcecao(Exception ex, string msg)
        {
            if (ex != null)
            {
                if (!(ex is System.Threading.ThreadAbortException))
                {
                    if (!string.IsNullOrEmpty(ex.Message))
                    {
                        if (!msg.IsNullOrEmpty())
                            EnviarMensagem(DateTime.Now.ToShortDateTimeString() + " = " + ex.Message + Environment.NewLine + msg);
                        else
                            EnviarMensagem(DateTime.Now.ToShortDateTimeString() + " = " + ex.Message);
                    }
                    Globals.Handle(ex);
                }
            }
        }

        /// <summary>
        /// Same filtering as the overload above, but the message names the table and the record
        /// code and carries no timestamp.
        /// </summary>
        private void TrataExcecao(Exception ex, string table, string id)
        {
            if (ex != null)
            {
                if (!(ex is System.Threading.ThreadAbortException))
                {
                    if (!string.IsNullOrEmpty(ex.Message))
                    {
                        string strTela = "Erro ao importar registro de " + table + " código = " + id;
                        EnviarMensagem(strTela + Environment.NewLine + ex.Message);
                    }
                    Globals.Handle(ex);
                }
            }
        }

        /// <summary>
        /// An empty or null log does nothing. Otherwise the same text goes to the host with a
        /// timestamp, to msgErros for the end-of-run file and to Globals.Log.
        /// </summary>
        private void GravaLog(string log)
        {
            if (!string.IsNullOrEmpty(log))
            {
                EnviarMensagem(DateTime.Now.ToShortDateTimeString() + " = " + log);
                msgErros.Add(log);
                Globals.Log(log);
            }
        }

        private void SetConnString()
        {
            // Built only from the external config's server, database name, user and password. The
            // port and database type are not part of the string.
            dbSolusConnection = "Data Source=" + this._configExterno.Servidor +
                                ";Initial Catalog=" + this._configExterno.Nome +
                    ";User ID=" + this._configExterno.Usuario +
                    ";Password=" + this._configExterno.Senha + ";";
        }

        /// <summary>
        /// Columns are filled by position in TratarErro, so their order matters. TIPO gets the type
        /// label, ID gets the display value rather than the raw id, NOME gets the description and
        /// ERROS gets the error text.
        /// </summary>
        public DataSet CriaDataSet()
        {
            DataSet tabela = new DataSet("DBSolus");
            tabela.Tables.Add("DBSolus");
            tabela.Tables[0].Columns.Add(new DataColumn("TIPO", typeof(string)));
            tabela.Tables[0].Columns.Add(new DataColumn("ID", typeof(string)));
            tabela.Tables[0].Columns.Add(new DataColumn("NOME", typeof(string)));
            tabela.Tables[0].Columns.Add(new DataColumn("ERROS", typeof(string)));
            return tabela;
        }

        /// <summary>
        /// For the "Produtos" and "Promoções" types, the id must convert with ToInt64, and the id
        /// lists must already exist, which Importar ensures. Other type labels only add a report
        /// row.
        /// </summary>
        public void TratarErro(string tipo, string id, string desc, string erros, string valorExibicao)
        {
            if (dsErros.IsNull())
                dsErros = CriaDataSet();
            dsErros.Tables[0].Rows.Add(new string[] { tipo, valorExibicao, desc, erros });

            if (tipo.Equals(strErroProdutos))
            {
                lstProdutosComErro.Add(id.ToInt64());
            }
            if (tipo.Equals(strErroPromocoes))
            {
                lstPromocoesComErro.Add(id.ToInt64());
            }

        }

        /// <summary>
        /// A message containing "timeout", in any case, is rethrown instead of recorded. It then
        /// reaches Importar's catch block, where parar stays false. Any other exception increases
        /// _errorCount and adds a row to the report.
        /// </summary>
        private void TratarRelatorioErros(string tipo, string id, string desc, Exception ex, string valorExibicao)
        {
            if (ex.Message.ToLower().Contains("timeout"))
            {
                throw ex;
            }

            _errorCount++;
            this.TratarErro(tipo, id, desc, ex.Message, valorExibicao);
        }

        /// <summary>
        /// Nothing is sent while dsErros is still null, which is the case when no error has been
        /// recorded in the run.
        /// </summary>
        private void EnviarDataset(DataSet ds)
        {
            if (EnviarDataSet != null)
                if (!ds.IsNull())
                    EnviarDataSet(ds);
        }
        private void AtualizarProgresso(double total, double etapa, string descricao)
        {
            if (AtualizarBarraProgresso != null)
                AtualizarBarraProgresso(total, etapa, descricao);
        }
        private void EnviarMensagem(string msg, bool exibeBotao)
        {
            if (EnviarMsg != null)
                if (!msg.IsNullOrEmpty())
                    EnviarMsg(msg, exibeBotao);
        }
        private void EnviarMensagem(string msg)
        {
            EnviarMensagem(msg, false);
        }

        /// <summary>
        /// Each call with text logs it with a "dd/MM/yy HH:mm" timestamp, advances the step and
        /// updates the progress bar. With 61 steps and the counter at 0, the first call shows
        /// "passo 1 de 61 = Cadastro de empresa". Null or empty text does nothing, and the step
        /// does not advance.
        /// </summary>
        public void EnviarMsgEtapa(string msg)
        {
            if (!string.IsNullOrEmpty(msg))
            {
                EnviarMensagem(DateTime.Now.ToString("dd/MM/yy HH:mm") + " = " + msg);
                vlrBarProgresso = ProxBarraPrg();
                string msgProgresso = string.Format("passo {0} de {1} = {2}", vlrBarProgresso, qtdPassosBarProgresso, msg);
                AtualizarProgresso(qtdPassosBarProgresso, vlrBarProgresso, msgProgresso);
            }
        }
        /// <summary>
        /// Returns the current step plus one without storing it. EnviarMsgEtapa assigns the result
        /// back to vlrBarProgresso.
        /// </summary>
        private double ProxBarraPrg()
        {
            double retorno = 0;
            retorno = vlrBarProgresso + 1;
            return (retorno);
        }

        /// <summary>
        /// Builds a SQL subquery that reads last_user_update from sys.dm_db_index_usage_stats for
        /// the named table in the current database. With addIsNull it is wrapped in isnull(...,
        /// SYSDATETIME()), so a table with no recorded user update yields the current server time
        /// instead of NULL.
        /// </summary>
        public string GetStrSqlTableUpdateDateTime(string tableName, bool addIsNull)
        {
            string strReturn = "";
            string carga_dt_max_alteracao = " (select last_user_update from sys.dm_db_index_usage_stats dmi " +
                                            " JOIN sys.tables syst ON (syst.object_id = dmi.object_id) " +
                                            " where database_id = db_id() and syst.name = " + tableName.ToQuoted() + ") ";

            string is_null = " isnull({0}, SYSDATETIME()) ";

            if (addIsNull)
                strReturn = is_null.FormatString(carga_dt_max_alteracao);
            else
                strReturn = carga_dt_max_alteracao;

            return strReturn;
        }

        /// Edita mensagens do console.
        private void EditarMsgEtapa(string etapa, int cont,int qtdetotal)
        {
            // "#,##0" adds group separators and no decimals, so 12345 is shown as "12,345" under
            // an en-US culture. The separator follows the current culture.
            string zeroToSeven = "#,##0";
            string valorTotal = qtdetotal.ToString(zeroToSeven);
            string valorCont = cont.ToString(zeroToSeven);

            EditarMsg(-1, etapa + " " + valorCont + " de " + valorTotal);
        }

        /// <summary>
        /// The update has no WHERE clause, so every CFG_SYNOZA row receives the date. Errors go to
        /// Globals.Handle and do not abort the import.
        /// </summary>
        public void SalvarDataRecebidoUltimoEnvioProdutos(DateTime dtUltimoEnvioProdutos)
        {
            string cSql = "update CFG_SYNOZA set DH_ULTIMO_ENVIO_PROD_RECEBIDO_INTEGRACAO = @DH_ULTIMO_ENVIO_PROD_RECEBIDO_INTEGRACAO";

            // Uses the external connection, the same CFG_SYNOZA that Importar reads on the next
            // run.
            DatabaseCommand Comando = new DatabaseCommand(_dbConnExterno);
            Comando.CommandText = cSql;
            Comando.Parameters["@DH_ULTIMO_ENVIO_PROD_RECEBIDO_INTEGRACAO"] = dtUltimoEnvioProdutos;

            try
            {
                Comando.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                Globals.Handle(ex);
            }
        }

        /// <summary>
        /// The update has no WHERE clause, so every CFG_SYNOZA row receives the date. Errors go to
        /// Globals.Handle and do not abort the import.
        /// </summary>
        public void SalvarDataRecebidoUltimoEnvioDados(DateTime dtUltimoEnvioDados)
        {
            string cSql = "update CFG_SYNOZA set DH_ULTIMO_ENVIO_DADO_RECEBIDO_INTEGRACAO = @DH_ULTIMO_ENVIO_DADO_RECEBIDO_INTEGRACAO";

            // Uses the external connection, like the product variant above.
            DatabaseCommand Comando = new DatabaseCommand(_dbConnExterno);
            Comando.CommandText = cSql;
            Comando.Parameters["@DH_ULTIMO_ENVIO_DADO_RECEBIDO_INTEGRACAO"] = dtUltimoEnvioDados;

            try
            {
                Comando.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                Globals.Handle(ex);
            }
        }

        /// <summary>
        /// Writes to the Solus param_integrador row of this CodigoIntegrador. Importar compares
        /// DATAHORA_IMPORTACAO_PRODUTOS with the CFG_SYNOZA product send time, and an equal value
        /// keeps the product group from running again. Errors go to Globals.Handle and do not abort
        /// the import.
        /// </summary>
        public void SalvarDataImportacaoProdutos(DateTime dtUltimoEnvioProdutos)
        {
            string cSql = "update param_integrador " +
               "set DATAHORA_IMPORTACAO_PRODUTOS = @DATAHORA_IMPORTACAO_PRODUTOS " +               
               "where cod_integrador = @cod_integrador";

            DatabaseCommand Comando = new DatabaseCommand(_dbConnSolus);
            Comando.CommandText = cSql;
            Comando.Parameters["@DATAHORA_IMPORTACAO_PRODUTOS"] = dtUltimoEnvioProdutos;
            Comando.Parameters["@cod_integrador"] = CodigoIntegrador;

            try
            {
                Comando.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                Globals.Handle(ex);
            }
        }

        /// <summary>
        /// Data counterpart of SalvarDataImportacaoProdutos. The value saved here is what Importar
        /// later compares with the CFG_SYNOZA data send time. Errors go to Globals.Handle only.
        /// </summary>
        public void SalvarDataImportacaoDados(DateTime dtUltimoEnvioDado)
        {
            string cSql = "update param_integrador " +
                    "set DATAHORA_IMPORTACAO_DADOS = @DATAHORA_IMPORTACAO_DADOS " +                    
                    "where cod_integrador = @cod_integrador";
            
            DatabaseCommand Comando = new DatabaseCommand(_dbConnSolus);
            Comando.CommandText = cSql;
            Comando.Parameters["@DATAHORA_IMPORTACAO_DADOS"] = dtUltimoEnvioDado;
            Comando.Parameters["@cod_integrador"] = CodigoIntegrador;

            try
            {
                Comando.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                Globals.Handle(ex);
            }
        }

        /// <summary>
        /// Overload for callers that ignore the stop flag. The local parar is discarded.
        /// </summary>
        public bool Importar(DateTime dtUltimoProcesso)
        {
            bool parar = false;
            return Importar(dtUltimoProcesso, ref parar);
        }

        /// <summary>
        /// Returns true only when the requirement check passed and no data stage failed, whether or
        /// not the data group ran at all. parar is set to true when a first-time load aborts, or on
        /// any exception other than a timeout.
        /// </summary>
        public bool Importar(DateTime dtUltimoProcesso, ref bool parar)
        {
            bool retorno = false;
            // Stays null in this method, so each success call EnviarMsgEtapa(strResultado) below
            // returns without a message or a step.
            string strResultado = null;
            // Resets the progress counter, so the step numbers start at 1 again on each run.
            vlrBarProgresso = 0;

            try
            {
                lstProdutosComErro = new List<long>();
                lstPromocoesComErro = new List<long>();
                cargaDadosComErro = false;
                cargaProdutosComErro = false;
                string msgErro = "";

                // When the requirement check on the external connection fails, only msgErro is
                // sent. retorno stays false, and the method goes on to GravarLogIntegracao.
                if (Globals.VerificarRequisitoBanco(_dbConnExterno, out msgErro))
                {
                    // The early returns after preparation or script failure leave the method
                    // before GravarLogIntegracao runs.
                    bool retorno_Banco_Atualizado = PrepararBancoIntegracao(_dbConnSolus, out msgErro);

                    if (!retorno_Banco_Atualizado)
                    {
                        EnviarMensagem("Erro na preparação do banco de dados. " + msgErro);
                        return false;
                    }

                    retorno_Banco_Atualizado = TentarExecutarScript(out msgErro);

                    if (!retorno_Banco_Atualizado)
                    {
                        EnviarMensagem("Erro na atualização do banco de dados. " + msgErro);
                        return false;
                    }

                    // 1900-01-01 marks "no value" throughout this method, both as the initial
                    // value and as the fallback of ToDateTimeOrDefault for missing or unparsable
                    // cells.
                    DateTime dtUltimoEnvioDados = new DateTime(1900, 01, 01),
                             dtrUltimoEnvioProdutos = new DateTime(1900, 01, 01),
                             dtIvpUltimaCargaDados = new DateTime(1900, 01, 01),
                             dtIvpUltimaCargaProdutos = new DateTime(1900, 01, 01),
                             dtpUltimoEnvioDadoRecebido = new DateTime(1900, 01, 01),
                             dtpUltimoEnvioProdRecebido = new DateTime(1900, 01, 01);

                    DataSet dsRet = _dbConnExterno.GetDataSet(
                             " select DTULTIMOENVIOPROD, DTULTIMOENVIODADO, " +
                             " DH_INICIO_ULTIMO_ENVIO_PROD_INTEGRACAO, DH_INICIO_ULTIMO_ENVIO_DADO_INTEGRACAO, " +
                             " DH_ULTIMO_ENVIO_DADO_RECEBIDO_INTEGRACAO, DH_ULTIMO_ENVIO_PROD_RECEBIDO_INTEGRACAO " +
                             " from CFG_SYNOZA"
                         );

                    if (dsRet.Tables.Count > 0 && dsRet.Tables[0].Rows.Count > 0)
                    {
                        // Timestamps are read as strings and parsed, so an empty or invalid cell
                        // becomes 1900-01-01.
                        string dataHora = dsRet.GetCell<string>("DTULTIMOENVIODADO");
                        string dataHora2 = dsRet.GetCell<string>("DH_INICIO_ULTIMO_ENVIO_DADO_INTEGRACAO");
                        string dataHora3 = dsRet.GetCell<string>("DH_ULTIMO_ENVIO_DADO_RECEBIDO_INTEGRACAO");

                        string dataHoraProd = dsRet.GetCell<string>("DTULTIMOENVIOPROD");
                        string dataHoraProd2 = dsRet.GetCell<string>("DH_INICIO_ULTIMO_ENVIO_PROD_INTEGRACAO");
                        string dataHoraProd3 = dsRet.GetCell<string>("DH_ULTIMO_ENVIO_PROD_RECEBIDO_INTEGRACAO");

                        dtUltimoEnvioDados = dataHora.ToDateTimeOrDefault(new DateTime(1900, 01, 01));
                        dtIvpUltimaCargaDados = dataHora2.ToDateTimeOrDefault(new DateTime(1900, 01, 01));
                        ultimoEnvioDadoIntegracao = dsRet.GetCell<DateTime>("DH_INICIO_ULTIMO_ENVIO_DADO_INTEGRACAO");
                        dtpUltimoEnvioDadoRecebido = dataHora3.ToDateTimeOrDefault(new DateTime(1900, 01, 01));

                        dtrUltimoEnvioProdutos = dataHoraProd.ToDateTimeOrDefault(new DateTime(1900, 01, 01));
                        dtIvpUltimaCargaProdutos = dataHoraProd2.ToDateTimeOrDefault(new DateTime(1900, 01, 01));
                        dtpUltimoEnvioProdRecebido = dataHoraProd3.ToDateTimeOrDefault(new DateTime(1900, 01, 01));
                    }

                    _dtUltimoEnvioProdCfg = dtrUltimoEnvioProdutos.Subtract(TimeSpan.FromMinutes(5));
                    _dtUltimoEnvioDadosCfg = dtUltimoEnvioDados.Subtract(TimeSpan.FromMinutes(5));


                    DateTime dtDataHora = new DateTime(1900, 01, 01);
                    DateTime dtDataHora2 = new DateTime(1900, 01, 01);


                    // Read without a cod_integrador filter, while SalvarDataImportacaoDados and
                    // SalvarDataImportacaoProdutos update by cod_integrador.
                    DataSet dsRet1 = _dbConnSolus.GetDataSet("select DATAHORA_IMPORTACAO_DADOS, DATAHORA_IMPORTACAO_PRODUTOS from PARAM_INTEGRADOR");

                    if (dsRet1.Tables.Count > 0 && dsRet1.Tables[0].Rows.Count > 0)
                    {
                        string DataDados = dsRet1.GetCell<string>("DATAHORA_IMPORTACAO_DADOS");
                        string DataProdutos = dsRet1.GetCell<string>("DATAHORA_IMPORTACAO_PRODUTOS");

                        dtDataHora = DataDados.ToDateTimeOrDefault(new DateTime(1900, 01, 01));
                        dtDataHora2 = DataProdutos.ToDateTimeOrDefault(new DateTime(1900, 01, 01));
                    }

                    // A group has never been imported when its PARAM_INTEGRADOR time is still the
                    // 1900 sentinel.
                    bool bPrimeiroDados = dtDataHora == new DateTime(1900, 01, 01);
                    bool bPrimeiroProduto = dtDataHora2 == new DateTime(1900, 01, 01);

                    // A group runs on its first load, or when the external send time is known and
                    // differs from the last import time. Send 10:00 with last import 09:00 runs.
                    // Send 10:00 with last import 10:00 is skipped. A 1900 send time on a later
                    // run is skipped.
                    bool ultimoEnvioMaiorQue = (bPrimeiroDados || (dtUltimoEnvioDados != new DateTime(1900, 01, 01) && dtUltimoEnvioDados != dtDataHora));
                    bool ultimoEnvioMaiorQueProduto = (bPrimeiroProduto || (dtrUltimoEnvioProdutos != new DateTime(1900, 01, 01) && dtrUltimoEnvioProdutos != dtDataHora2));

                    DateTime dataMinima = dtUltimoEnvioDados;
                    DateTime dataMinimaProduto = dtrUltimoEnvioProdutos;
                    DateTime IvpUltimaCargaDados = new DateTime(1900, 01, 01);
                    DateTime IvpUltimaCargaProdutos = new DateTime(1900, 01, 01);

                    // On a first data load, every data stage gets a dataMinima of 9999-12-01 and a
                    // cutoff of 1900-01-01.
                    if (bPrimeiroDados)
                    {
                        dataMinima = new DateTime(9999, 12, 1);
                        ultimoEnvioDadoIntegracao = IvpUltimaCargaDados;
                    }
                    else
                    {
                        // The cutoff is the last import time only when that time and the received
                        // mark are both earlier than the start of the last send. Otherwise it is
                        // the send start. With import 08:00 and start 09:00, received 07:00 gives
                        // 08:00, and received 09:30 gives 09:00.
                        if (dtDataHora < dtIvpUltimaCargaDados && dtpUltimoEnvioDadoRecebido < dtIvpUltimaCargaDados)
                        {
                            IvpUltimaCargaDados = dtDataHora;
                            ultimoEnvioDadoIntegracao = dtDataHora;
                        }
                        else
                            IvpUltimaCargaDados = dtIvpUltimaCargaDados;
                    }

                    if (bPrimeiroProduto)
                    {
                        dataMinimaProduto = new DateTime(9999, 12, 1);
                    }
                    else { 
                   
                        // Same cutoff rule as for data, applied to the product times.
                        // ultimoEnvioDadoIntegracao is not changed here.
                        if (dtDataHora2 < dtIvpUltimaCargaProdutos && dtpUltimoEnvioProdRecebido < dtIvpUltimaCargaProdutos)
                        {
                            IvpUltimaCargaProdutos = dtDataHora2;
                        }
                        else
                            IvpUltimaCargaProdutos = dtIvpUltimaCargaProdutos;

                    }

                      

                    // Step counts match the EnviarMsgEtapa calls that have a message in each
                    // group.
                    int intQtdPassosEmpresa = ultimoEnvioMaiorQue ? 36 : 0;
                    int intQtdPassosProdutos = ultimoEnvioMaiorQueProduto ? 25 : 0;

                    qtdPassosBarProgresso = intQtdPassosEmpresa + intQtdPassosProdutos;

                    // Clears the previous run's error report, so the counts below cover only this
                    // run.
                    this.dsErros = null;
                    MemoryManagement.FlushMemory();

                    String strEtapa = null;

                    if (ultimoEnvioMaiorQue)
                    {

                        strEtapa = "Cadastro de empresa";
                        EnviarMsgEtapa(strEtapa);

                        // Stage pattern used by every stage below. When a stage fails on a first
                        // load, the whole import stops through RetornarErroImportacao. On later
                        // loads the group is only flagged, and the next stage still runs.
                        // ImportarEmpresa and ImportarParamSynoza get no cutoff dates.
                        if (ImportarEmpresa(strEtapa))
                            EnviarMsgEtapa(strResultado);
                        else
                        {
                            if (bPrimeiroDados)
                                return RetornarErroImportacao(ref parar);
                            else
                                AdicionarErroImportacao(tipoCarga.Dados);
                        }

                        strEtapa = "Cadastro de TEF";
                        EnviarMsgEtapa(strEtapa);
                        if (ImportarTef(strEtapa, IvpUltimaCargaDados, dataMinima))
                            EnviarMsgEtapa(strResultado);
                        else
                            if (bPrimeiroDados)
                                return RetornarErroImportacao(ref parar);
                            else
                                AdicionarErroImportacao(tipoCarga.Dados);

                        strEtapa = "Cadastro de Teclado"; EnviarMsgEtapa(strEtapa);
                        if (ImportarTeclado(strEtapa, IvpUltimaCargaDados, dataMinima))
                            EnviarMsgEtapa(strResultado);
                        else
                            if (bPrimeiroDados)
                                return RetornarErroImportacao(ref parar);
                            else
                                AdicionarErroImportacao(tipoCarga.Dados);

                        strEtapa = "Cadastro de Condição de Pagamento";
                        EnviarMsgEtapa(strEtapa);
                        // && short-circuits, so the installment stage runs only when the
                        // payment-condition stage succeeded. Either failure is handled as a
                        // failure of this step.
                        if (ImportarCondicaoPgto(strEtapa, IvpUltimaCargaDados, dataMinima) &&
                            ImportarCondicaoParcela(strEtapa + " (Parcelas)", IvpUltimaCargaDados, dataMinima))
                            EnviarMsgEtapa(strResultado);
                        else
                            if (bPrimeiroDados)
                                return RetornarErroImportacao(ref parar);
                            else
                                AdicionarErroImportacao(tipoCarga.Dados);

                        strEtapa = "Cadastro de Forma de Pagamento";
                        EnviarMsgEtapa(strEtapa);
                        // Likewise, the form-to-condition stage runs only after the form stage
                        // succeeded.
                        if (ImportarFormaPgto(strEtapa, IvpUltimaCargaDados, dataMinima) &&
                            ImportarFormaCondicaoPgto(strEtapa + " (Condições)", IvpUltimaCargaDados, dataMinima))
                            EnviarMsgEtapa(strResultado);
                        else
                        {
                            if (bPrimeiroDados)
                                return RetornarErroImportacao(ref parar);
                            else
                                AdicionarErroImportacao(tipoCarga.Dados);
                        }

                        // Called before the customer and seller stages, and again before the
                        // larger product stages.
                        TratamentoMemoriaSQL();
                        strEtapa = "Cadastro de Cliente";
                        EnviarMsgEtapa(strEtapa);
                        if (ImportarCliente(strEtapa, IvpUltimaCargaDados, dataMinima))
                            EnviarMsgEtapa(strResultado);
                        else
                        {
                            if (bPrimeiroDados)
                                return RetornarErroImportacao(ref parar);
                            else
                                AdicionarErroImportacao(tipoCarga.Dados);
                        }

                        TratamentoMemoriaSQL();
                        strEtapa = "Cadastro de Vendedor";
                        EnviarMsgEtapa(strEtapa);
                        if (ImportarVendedores(strEtapa, IvpUltimaCargaDados, dataMinima))
                            EnviarMsgEtapa(strResultado);
                        else
                        {
                            if (bPrimeiroDados)
                                return RetornarErroImportacao(ref parar);
                            else
                                AdicionarErroImportacao(tipoCarga.Dados);
                        }

                        strEtapa = "Cadastro de Operador";
                        EnviarMsgEtapa(strEtapa);
                        if (ImportarOperadores(strEtapa, IvpUltimaCargaDados, dataMinima))
                            EnviarMsgEtapa(strResultado);
                        else
                        {
                            if (bPrimeiroDados)
                                return RetornarErroImportacao(ref parar);
                            else
                                AdicionarErroImportacao(tipoCarga.Dados);
                        }

                        strEtapa = "Cadastro de Administradora";
                        EnviarMsgEtapa(strEtapa);
                        if (ImportarAdministradoras(strEtapa, IvpUltimaCargaDados, dataMinima))
                            EnviarMsgEtapa(strResultado);
                        else
                        {
                            if (bPrimeiroDados)
                                return RetornarErroImportacao(ref parar);
                            else
                                AdicionarErroImportacao(tipoCarga.Dados);
                        }
                        strEtapa = "Cadastro de PDV";
                        EnviarMsgEtapa(strEtapa);
                        if (ImportarPdv(strEtapa, IvpUltimaCargaDados, dataMinima))
                            EnviarMsgEtapa(strResultado);
                        else
                        {
                            if (bPrimeiroDados)
                                return RetornarErroImportacao(ref parar);
                            else
                                AdicionarErroImportacao(tipoCarga.Dados);
                        }

                        strEtapa = "Parâmetros de PDV";
                        EnviarMsgEtapa(strEtapa);
                        if (ImportarParamPdv(strEtapa, IvpUltimaCargaDados, dataMinima))
                            EnviarMsgEtapa(strResultado);
                        else
                        {
                            if (bPrimeiroDados)
                                return RetornarErroImportacao(ref parar);
                            else
                                AdicionarErroImportacao(tipoCarga.Dados);
                        }


                        strEtapa = "Parâmetros SYNOZA";
                        EnviarMsgEtapa(strEtapa);
                        if (ImportarParamSynoza(strEtapa))
                            EnviarMsgEtapa(strResultado);
                        else
                        {
                            if (bPrimeiroDados)
                                return RetornarErroImportacao(ref parar);
                            else
                                AdicionarErroImportacao(tipoCarga.Dados);
                        }
                    }

                    MemoryManagement.FlushMemory();



                    // Product group, driven by dataMinimaProduto and IvpUltimaCargaProdutos. A
                    // failed product stage on a later load does not change retorno.
                    if (ultimoEnvioMaiorQueProduto)
                    {
                        MemoryManagement.FlushMemory();

                        TratamentoMemoriaSQL();

                        strEtapa = "Cadastro de Produto";
                        EnviarMsgEtapa(strEtapa);
                        if (ImportarProduto(strEtapa, IvpUltimaCargaProdutos, dataMinimaProduto))
                            EnviarMsgEtapa(strResultado);
                        else
                        {
                            if (bPrimeiroProduto)
                                return RetornarErroImportacao(ref parar);
                            else
                                AdicionarErroImportacao(tipoCarga.Produtos);
                        }

                        MemoryManagement.FlushMemory();
                        TratamentoMemoriaSQL();
                        strEtapa = "Cadastro de Código de Barras";
                        EnviarMsgEtapa(strEtapa);
                        if (ImportarCodBarrasProduto(strEtapa, IvpUltimaCargaProdutos, dataMinimaProduto))
                            EnviarMsgEtapa(strResultado);
                        else
                        {
                            if (bPrimeiroProduto)
                                return RetornarErroImportacao(ref parar);
                            else
                                AdicionarErroImportacao(tipoCarga.Produtos);
                        }

                        strEtapa = "Cadastro de Produto Embalagem";
                        EnviarMsgEtapa(strEtapa);
                        if (ImportarProdutoEmbalagem(strEtapa, IvpUltimaCargaProdutos, dataMinimaProduto))
                            EnviarMsgEtapa(strResultado);
                        else
                        {
                            if (bPrimeiroProduto)
                                return RetornarErroImportacao(ref parar);
                            else
                                AdicionarErroImportacao(tipoCarga.Produtos);
                        }
                        
                        MemoryManagement.FlushMemory();

                        strEtapa = "Cadastro de Promoção";
                        EnviarMsgEtapa(strEtapa);
                        // Promotions get no cutoff dates, unlike the other product stages.
                        if (ImportarPromocao(strEtapa))
                            EnviarMsgEtapa(strResultado);
                        else
                        {
                            if (bPrimeiroProduto)
                                return RetornarErroImportacao(ref parar);
                            else
                                AdicionarErroImportacao(tipoCarga.Produtos);
                        }

                        MemoryManagement.FlushMemory();

                        TratamentoMemoriaSQL();

                        strEtapa = "Perfis Fiscais";
                        EnviarMsgEtapa(strEtapa);
                        if (ImportarPerfisFiscais(strEtapa, IvpUltimaCargaProdutos,dataMinimaProduto))
                            EnviarMsgEtapa(strResultado);
                        else
                        {
                            if (bPrimeiroProduto)
                                return RetornarErroImportacao(ref parar);
                            else
                                AdicionarErroImportacao(tipoCarga.Produtos);
                        }
                        

                        // Runs after all product stages, even when some of them failed on a later
                        // load.
                        AtualizarDatasProdutos(_listaDatasProduto);
                        
                    }
                    MemoryManagement.FlushMemory();

                    // The total is the number of report rows from this run. The summary goes
                    // straight to EnviarMsg with the button flag set.
                    if (cargaDadosComErro || cargaProdutosComErro)
                    {
                        int qtdErros = dsErros.Tables.Count > 0 ? dsErros.Tables[0].Rows.Count : 0;
                        string msg = DateTime.Now.ToShortDateTimeString() + " = " + (qtdErros > 1 ? "Foram encontrados " + qtdErros + " erros" : "Foi encontrado 1 erro") + " no total do processo de importação.";
                        EnviarMsg(msg, true);
                    }
                    else
                    {
                        EnviarMsgEtapa("Importação Realizada");
                    }

                    // Data timestamps are saved only when the data group ran with no failed stage,
                    // so a failed group is offered again on the next run.
                    if (ultimoEnvioMaiorQue && !cargaDadosComErro)
                    {
                        int resultAtualizacoes = 0;
                        SalvarDataImportacaoDados(dtUltimoEnvioDados);
                        SalvarDataRecebidoUltimoEnvioDados(dtUltimoEnvioDados);
                        
                        
                        // Because @dataMinima equals the new value, the column changes only where
                        // its stored value is later than the cutoff, so it can only move back.
                        // Stored 10:00 with cutoff 09:00 becomes 09:00, while 08:00 or NULL stays
                        // as it is.
                        string atualiza_dtprocesso = " update param_synoza set datahora_carga_dados = @datahora_carga_dados " +
                                                     " where id_empresa = @id_empresa and @dataMinima < datahora_carga_dados ";

                        DatabaseCommand command = new DatabaseCommand(_dbConnSolus);
                        command.CommandText = atualiza_dtprocesso;
                        command.Parameters["@datahora_carga_dados"] = IvpUltimaCargaDados;
                        command.Parameters["@dataMinima"] = IvpUltimaCargaDados;
                        command.Parameters["@id_empresa"] = this.ID_Empresa;
                        resultAtualizacoes = command.ExecuteNonQuery();

                        // Same move-back-only rule, applied to datahora_carga_parametro.
                        atualiza_dtprocesso = " update param_synoza set datahora_carga_parametro = @datahora_carga_parametro " +
                                              " where id_empresa = @id_empresa and @dataMinima < datahora_carga_parametro";

                        command = new DatabaseCommand(_dbConnSolus);
                        command.CommandText = atualiza_dtprocesso;
                        command.Parameters["@datahora_carga_parametro"] = IvpUltimaCargaDados;
                        command.Parameters["@dataMinima"] = IvpUltimaCargaDados;
                        command.Parameters["@id_empresa"] = this.ID_Empresa;
                        resultAtualizacoes = command.ExecuteNonQuery();
                    }

                    // Product timestamps are saved whenever the product group ran, even if
                    // cargaProdutosComErro was set.
                    if (ultimoEnvioMaiorQueProduto)
                    {
                        SalvarDataImportacaoProdutos(dtrUltimoEnvioProdutos);
                        SalvarDataRecebidoUltimoEnvioProdutos(dtrUltimoEnvioProdutos);

                        // Same move-back-only update as for data, using the product cutoff.
                        string atualiza_dtprocesso = "update param_synoza set datahora_carga_produto = @datahora_carga_produto " +
                                                     " where id_empresa = @id_empresa and @dataMinima < datahora_carga_produto ";

                        DatabaseCommand command = new DatabaseCommand(_dbConnSolus);
                        command.CommandText = atualiza_dtprocesso;
                        command.Parameters["@datahora_carga_produto"] = IvpUltimaCargaProdutos;
                        command.Parameters["@dataMinima"] = IvpUltimaCargaProdutos;
                        command.Parameters["@id_empresa"] = this.ID_Empresa;

                        command.ExecuteNonQuery();
                    }

                    // Product failures do not affect the returned value.
                    retorno = !cargaDadosComErro;
                }
                else
                {
                    EnviarMensagem(msgErro);
                }
            }
            catch (Exception ex)
            {
                // The inner exception's message, when there is one, is passed as the extra text. A
                // "timeout" in either message, in any case, sets parar back to false.
                parar = true;
                string msgEx = (ex.InnerException != null ? ex.InnerException.Message : ex.Message);
                TrataExcecao(ex, msgEx);


                if (ex.Message.ToLower().Contains("timeout")||msgEx.ToLower().Contains("timeout"))
                {
                    parar = false;
                 }
           }

            // Reached after normal completion, a failed requirement check or an exception, but not
            // after the early returns.
            GravarLogIntegracao();
            return retorno;
        }

        /// <summary>
        /// Reports this instance's error count with the button flag, sends the error table, sets
        /// parar and returns false, which Importar returns at once.
        /// </summary>
        private bool RetornarErroImportacao(ref bool parar)
        {
            EnviarMensagem(MontaMsgErroEtapa(_errorCount), true);
            EnviarDataSet(dsErros);
            parar = true;
            return false;
        }

        /// <summary>
        /// Reports the count without the button flag and sends the table, then flags only the group
        /// that failed, so the run goes on.
        /// </summary>
        private void AdicionarErroImportacao(tipoCarga tpCarga)
        {
            EnviarMensagem(MontaMsgErroEtapa(_errorCount));
            EnviarDataSet(dsErros);
            switch (tpCarga)
            {
                case tipoCarga.Dados: cargaDadosComErro = true; break;
                case tipoCarga.Produtos: cargaProdutosComErro = true; break;
            }
        }

        /// <summary>
        /// The file name is DateTime.Now.ToString() passed through ToNumericString, plus ".txt",
        /// and each line ends with "\n". Clearing afterwards keeps the same lines out of the next
        /// run's file.
        /// </summary>
        private void GravarLogIntegracao()
        {
            if (msgErros.Count > 0)
            {
                StringBuilder sb = new StringBuilder();
                foreach (string item in msgErros)
                    sb.Append(item + "\n");

                string nomeArqInt = DateTime.Now.ToString().ToNumericString() + ".txt";
                FileHelper.Write("log_integracao_" + nomeArqInt, sb.ToString(), true, true);
                msgErros.Clear();
            }
        }
    }
}
