/*
 * Holds the shared state and helper routines for importing data from an external database into the
 * Solus database. The constructor builds one DatabaseConnection for each side from its
 * ParamConexao. Failed records are collected in a lazily created error DataSet and in per-type id
 * lists. Progress and messages are pushed out through optional delegate properties: EnviarMsg,
 * EnviarDataSet and AtualizarBarraProgresso are invoked only when set. Timestamps of the last send
 * and the last import are written back to CFG_SYNOZA on the external side and to param_integrador
 * on the Solus side, keyed by CodigoIntegrador.
 */
using System;

using System.Collections.Generic;
using System.Data;
using Draberix.Framework.Data;
using Draberix.Framework.Handling;



using ClsSerializar;
using System.ServiceModel;

using System.Linq;

namespace Integrador.TiposServico.DBSolusAntigo
{
    public partial class ImportacaoSolusAntigo
    {
        /// <summary>
        /// Null until the first TratarErro call, which creates it with CriaDataSet.
        /// </summary>
        private DataSet dsErros;

        private DateTime _dtUltimoEnvioProdCfg;
        private DateTime _dtUltimoEnvioDadosCfg;

        public Action<DatabaseConnection> TratamentoReducaoMemoriaUtilizadaSQL;

        private DatabaseConnection _dbConnSolus;
        private DatabaseConnection _dbConnExterno;

        private DateTime ultimoEnvioDadoIntegracao;

        /// <summary>
        /// Filled by TratarErro with the parsed id of each record whose error type is "Produtos";
        /// lstPromocoesComErro does the same for "Promoções".
        /// </summary>
        List<long> lstProdutosComErro;
        List<long> lstPromocoesComErro;

        public Action<string,bool> EnviarMsg { get; set; }
        public Action<int, string> EditarMsg { get; set; }

        public Action<DataSet> EnviarDataSet { get; set; }
        public Action<double, double, string> AtualizarBarraProgresso { get; set; }
        public Action AcPararServico { get; set; }

        public Action<string, bool> AcExibirMsgIntegrador { get; set; }

        private List<string> Erros { get; set; }

        public int ID_Empresa { get; set; }
        public string CodigoIntegrador { get; set; }

        private DataSet _dsExterno = null;
        private DataSet _dsSolus = null;

        private DataTable _dtExterno = null;
        private DataTable _dtSolus = null;

        /// <summary>
        /// Yields the database name followed by "..", the SQL Server three-part prefix with the
        /// default schema, so "Loja" becomes "Loja.." to put before a table name. It yields an
        /// empty string when no name is configured, so the current database is used.
        /// </summary>
        private string BdExternoComplemento
        {
            get
            {
                if (!_configExterno.Nome.IsNullOrEmpty())
                {
                    return _configExterno.Nome + "..";
                }
                else
                {
                    return string.Empty;
                }
            }
        }

        private string BdSolusComplemento
        {
            get
            {
                if (!_configSolus.Nome.IsNullOrEmpty())
                {
                    return _configSolus.Nome + "..";
                }
                else
                {
                    return string.Empty;
                }
            }
        }

        private ParamConexao _configSolus   = null;
        private ParamConexao _configExterno = null;

        public bool _integra = true;

        #region Método construtor

        /// <summary>
        /// Both connections are built from the same config fields in the order Tipo, Servidor,
        /// Nome, Usuario, Senha, Porta. The configs are also kept, because BdSolusComplemento,
        /// BdExternoComplemento and SetConnString read them later.
        /// </summary>
        public ImportacaoSolusAntigo(ParamConexao bdConfigSolus, ParamConexao bdConfigExterno)
        {
            dsErros = null;
            _configSolus = bdConfigSolus;
            _dbConnSolus = new DatabaseConnection(bdConfigSolus.Tipo, bdConfigSolus.Servidor, bdConfigSolus.Nome, bdConfigSolus.Usuario, bdConfigSolus.Senha, bdConfigSolus.Porta);
            _configExterno = bdConfigExterno;
            _dbConnExterno = new DatabaseConnection(bdConfigExterno.Tipo, bdConfigExterno.Servidor, bdConfigExterno.Nome, bdConfigExterno.Usuario, bdConfigExterno.Senha, bdConfigExterno.Porta);

        }

        #endregion Método construtor

        #region Mensagens de Log


        /// <summary>
        /// For example, qtdErros 3 gives "&lt;date&gt; = Foram encontrados 3 erros.", while any
        /// value of 1 or less, zero included, gives the singular one-error text.
        /// </summary>
        public string MontaMsgErroEtapa(int qtdErros)
        {
            string erro = DateTime.Now.ToShortDateTimeString() + " = " + ((qtdErros > 1) ? "Foram encontrados " + qtdErros.ToString() + " erros." : "Foi encontrado 1 erro.");
            return erro;
        }

        private void TrataExcecao(Exception ex)
        {
            TrataExcecao(ex, null);
        }

        /// <summary>
        /// A ThreadAbortException is skipped entirely, neither shown nor passed to Globals.Handle,
        /// so an aborted worker thread is not reported as an error. Other exceptions always reach
        /// Globals.Handle. The message goes out only when it is non-empty, with msg appended on a
        /// new line when given.
        /// </summary>
        private void TrataExcecao(Exception ex, string msg)
        {
            if (ex != null)
            {
                if (!(ex is System.Threading.ThreadAbortException))
                {
                    if (!String.IsNullOrEmpty(ex.Message))
                    {
                        if (!msg.IsNullOrEmpty())
                        {
                            EnviarMensagem(DateTime.Now.ToShortDateTimeString() + " = " + ex.Message + Environment.NewLine + msg);
                        }
                        else
                        {
                            EnviarMensagem(DateTime.Now.ToShortDateTimeString() + " = " + ex.Message);
                        }
                    }
                    Globals.Handle(ex);
                }
            }
        }

        /// <summary>
        /// Unlike the other overload, this message carries no timestamp. It reads "Erro ao importar
        /// registro de &lt;table&gt; código = &lt;id&gt;", followed by the exception text on the
        /// next line.
        /// </summary>
        private void TrataExcecao(Exception ex, string table, string id)
        {
            if (ex != null)
            {
                if (!(ex is System.Threading.ThreadAbortException))
                {
                    if (!String.IsNullOrEmpty(ex.Message))
                    {
                        string msg = "Erro ao importar registro de " + table + " código = " + id;
                        EnviarMensagem(msg + Environment.NewLine + ex.Message);
                    }
                    Globals.Handle(ex);
                }
            }
        }

        private List<string> msgErros = new List<string>();

        private int _errorCount = 0;

        /// <summary>
        /// Empty logs are ignored. A non-empty log goes three ways: the timestamped text to the UI,
        /// and the raw text both to msgErros and to Globals.Log.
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

        #endregion Mensagens de Log

        #region Tratamento de Erros

        private string strErroProdutos = "Produtos";
        private string strErroPromocoes = "Promoções";

        /// <summary>
        /// The row maps tipo to TIPO, valorExibicao to ID, desc to NOME and erros to ERROS, so the
        /// ID column shows the display value, not id. id is parsed as Int64 only for the two known
        /// types, compared case-sensitively.
        /// </summary>
        public void TratarErro(string tipo, string id, string desc, string erros, string valorExibicao)
        {
            if (dsErros.IsNull())
            {
                dsErros = CriaDataSet();
            }

            dsErros.Tables[0].Rows.Add(tipo, valorExibicao, desc, erros);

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
        /// Any message containing "timeout", in any case, is rethrown instead of recorded, so
        /// timeouts abort the caller and are not counted in _errorCount. ex must not be null.
        /// </summary>
        private void TratarRelatorioErros(string tipo, string id, string desc, Exception ex, string valorExibicao = "")
        {
            if (ex.Message.ToLower().Contains("timeout"))
            {
                throw ex;
            }
            _errorCount++;
            TratarErro(tipo, id, desc, ex.Message, valorExibicao);
        }

        private void EnviarDataset(DataSet ds)
        {
            if (EnviarDataSet != null)
            {
                if (!ds.IsNull())
                {
                    EnviarDataSet(ds);
                }
            }
        }

        private void AtualizarProgresso(double total, double etapa, string descricao)
        {
            if (AtualizarBarraProgresso != null)
            {
                AtualizarBarraProgresso(total, etapa, descricao);
            }
        }

        private void EnviarMensagem(string msg, bool exibeBotao)
        {
            if (EnviarMsg != null)
            {
                if (!String.IsNullOrEmpty(msg))
                {
                    EnviarMsg(msg, exibeBotao);
                }
            }
        }

        private void EnviarMensagem(string msg)
        {
            EnviarMensagem(msg, false);
        }

        public string inativo = "";

        /// <summary>
        /// Each non-empty message advances the step by one. For example, with vlrBarProgresso 2 and
        /// qtdPassosBarProgresso 10, the progress text is "passo 3 de 10 = msg". An empty message
        /// neither logs nor advances.
        /// </summary>
        public void EnviarMsgEtapa(string msg)
        {
            if (!String.IsNullOrEmpty(msg))
            {
                EnviarMensagem(DateTime.Now.ToString("dd/MM/yy HH:mm") + " = " + msg);

                vlrBarProgresso = ProxBarraPrg();

                string strMsg = string.Format("passo {0} de {1} = {2}", vlrBarProgresso, qtdPassosBarProgresso, msg);

                AtualizarProgresso(qtdPassosBarProgresso, vlrBarProgresso, strMsg);

            }
        }

        /// <summary>
        /// Total number of steps shown in the progress text; vlrBarProgresso is the current step.
        /// </summary>
        private int qtdPassosBarProgresso = 0;
        private double vlrBarProgresso = 0;

        private double ProxBarraPrg()
        {
            double prg = 0;
            prg = vlrBarProgresso + 1;
            return prg;
        }

        private string dbSolusConnection = "";
        /// <summary>
        /// Builds a SQL Server style connection string from the external configuration's server,
        /// database name, user and password; Tipo and Porta are not used.
        /// </summary>
        private void SetConnString()
        {
            dbSolusConnection = "Data Source=" + _configExterno.Servidor + ";Initial Catalog=" + _configExterno.Nome + ";User ID=" + _configExterno.Usuario + ";Password=" + _configExterno.Senha + ";"; 
        }

        /// <summary>
        /// Returns a SQL fragment, not a value. It is a subquery reading last_user_update from
        /// sys.dm_db_index_usage_stats for the named table in the current database. With addIsNull,
        /// a null result, such as a table with no recorded update, is replaced by the server's
        /// current time via SYSDATETIME().
        /// </summary>
        public string GetStrSqlTableUpdateDateTime(string tableName, bool addIsNull)
        {
            string strSql = "";
            string strSqlGetLastUpdate = " (select last_user_update from sys.dm_db_index_usage_stats dmi  JOIN sys.tables syst ON (syst.object_id = dmi.object_id)  where database_id = db_id() and syst.name = " + tableName.ToQuoted() + ") ";

            string sqlIfNull = " isnull({0}, SYSDATETIME()) ";

            if (addIsNull)
            {
                strSql = sqlIfNull.FormatString(strSqlGetLastUpdate);
            }
            else
            {
                strSql = strSqlGetLastUpdate;
            } 

            return strSql;
        }

        #endregion Tratamento de Erros

        #region Produtos

        List<DataProdutos> _listaDatasProduto;

        #endregion Produtos

        #region Principal

        /// <summary>
        /// The DataSet and its single table are both named "DBSolus". TratarErro adds rows by
        /// position, so the column order TIPO, ID, NOME, ERROS must be kept.
        /// </summary>
        public DataSet CriaDataSet()
        {
            DataSet ds = new DataSet("DBSolus");
            ds.Tables.Add("DBSolus");
            ds.Tables[0].Columns.Add(new DataColumn("TIPO", typeof(string)));
            ds.Tables[0].Columns.Add(new DataColumn("ID", typeof(string)));
            ds.Tables[0].Columns.Add(new DataColumn("NOME", typeof(string)));
            ds.Tables[0].Columns.Add(new DataColumn("ERROS", typeof(string)));

            return ds;
        }

        /// <summary>
        /// Counts use thousands grouping from the current culture; under pt-BR, 1234 of 56789 gives
        /// "etapa 1.234 de 56.789". EditarMsg is called without a null check, so it must be set
        /// before this runs.
        /// </summary>
        private void EditarMsgEtapa(string etapa, int cont, int qtdetotal)
        {
            string format = "#,##0";
            string qtdeTotalStr = qtdetotal.ToString(format);
            string contStr = cont.ToString(format);
            EditarMsg(-1, etapa + " " + contStr + " de " + qtdeTotalStr);
        }
        #endregion Principal


        /// <summary>
        /// This update has no WHERE clause, so every CFG_SYNOZA row in the external database gets the
        /// date. Failures are handled here and do not stop the caller.
        /// </summary>
        public void SalvarDataRecebidoUltimoEnvioProdutos(DateTime dtUltimoEnvioProdutos)
        {
            string strSql = "update CFG_SYNOZA set DH_ULTIMO_ENVIO_PROD_RECEBIDO_INTEGRACAO = @DH_ULTIMO_ENVIO_PROD_RECEBIDO_INTEGRACAO";
            DatabaseCommand comm = new DatabaseCommand(_dbConnExterno);
            comm.CommandText = strSql;
            comm.Parameters["@DH_ULTIMO_ENVIO_PROD_RECEBIDO_INTEGRACAO"] = dtUltimoEnvioProdutos ;

            try
            {
                comm.ExecuteNonQuery();
            }
            catch(Exception ex)
            {
                Globals.Handle(ex);
            }
        }

        /// <summary>
        /// Same pattern as the products date: every CFG_SYNOZA row in the external database gets
        /// the value. Failures go only to Globals.Handle and are not shown through EnviarMsg.
        /// </summary>
        public void SalvarDataRecebidoUltimoEnvioDados(DateTime dtUltimoEnvioDados)
        {
            string strSql = "update CFG_SYNOZA set DH_ULTIMO_ENVIO_DADO_RECEBIDO_INTEGRACAO = @DH_ULTIMO_ENVIO_DADO_RECEBIDO_INTEGRACAO";
            DatabaseCommand comm = new DatabaseCommand(_dbConnExterno);
            comm.CommandText = strSql;
            comm.Parameters["@DH_ULTIMO_ENVIO_DADO_RECEBIDO_INTEGRACAO"] = dtUltimoEnvioDados;

            try
            {
                comm.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                Globals.Handle(ex);
            }
        }

        /// <summary>
        /// Writes to the Solus param_integrador row matching CodigoIntegrador, so that property
        /// must be set first. When no row matches, nothing is updated and no error is raised.
        /// </summary>
        public void SalvarDataImportacaoProdutos(DateTime dtUltimoEnvioProdutos)
        {
            string strSql = "update param_integrador set DATAHORA_IMPORTACAO_PRODUTOS = @DATAHORA_IMPORTACAO_PRODUTOS where cod_integrador = @cod_integrador";
            DatabaseCommand comm = new DatabaseCommand(_dbConnSolus);
            comm.CommandText = strSql;
            comm.Parameters["@DATAHORA_IMPORTACAO_PRODUTOS"] = dtUltimoEnvioProdutos;
            comm.Parameters["@cod_integrador"] = CodigoIntegrador;
            
            try
            {
                comm.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                Globals.Handle(ex);
            }
        }

        /// <summary>
        /// Counterpart of SalvarDataImportacaoProdutos for the data import timestamp, with the same
        /// CodigoIntegrador filter and the same swallowed failures.
        /// </summary>
        public void SalvarDataImportacaoDados(DateTime dtUltimoEnvioDado)
        {
            string strSql = "update param_integrador set DATAHORA_IMPORTACAO_DADOS = @DATAHORA_IMPORTACAO_DADOS where cod_integrador = @cod_integrador";
            DatabaseCommand comm = new DatabaseCommand(_dbConnSolus);
            comm.CommandText = strSql;
            comm.Parameters["@DATAHORA_IMPORTACAO_DADOS"] = dtUltimoEnvioDado;
            comm.Parameters["@cod_integrador"] = CodigoIntegrador;

            try
            {
                comm.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                Globals.Handle(ex);
            }
        }

        private bool importarPerfisFiscaisPorProduto = false;
        private bool cargaDadosComErro = false;
        private bool cargaProdutosComErro = false;

        /// <summary>
        /// Forwards to the overload with a local flag starting as false; whatever that overload
        /// sets in the flag is discarded here, and only its boolean result is returned.
        /// </summary>
        public bool Importar(DateTime dtUltimoProcesso)
        {
            bool endMethod = false;
            return Importar(dtUltimoProcesso, ref endMethod);            
        }
    }
}
