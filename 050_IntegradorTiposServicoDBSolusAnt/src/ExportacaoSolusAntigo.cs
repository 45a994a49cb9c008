/*
 * Reads point-of-sale movements from the Solus database, joined with tables of a second "external"
 * database. It turns the rows into sale, closing, cancellation and Z-reduction objects and hands
 * each one to a _Serializar instance that writes the output files. The constructor builds both
 * connections and chooses the output folder. Exportar then runs eight steps in a fixed order; each
 * step is a Gerar method that fills a list through a Recuperar method and writes one file per
 * element, pausing around each write. Progress and messages go out through optional delegates, and
 * most steps catch and log their own errors, so later steps still run.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using Draberix.Framework.Core;
using Draberix.Framework.Data;
using ClsSerializar;
using Draberix.Solus;
using Draberix.Framework.Handling;
using Draberix.Framework.Log;
using Draberix.Framework.Windows.Management;

namespace Integrador.TiposServico.DBSolusAntigo
{
    /// <summary>
    /// Holds one pair of connections and one _Serializar for its whole life. Exportar is the entry
    /// point, but GerarArquivosFec, GerarArquivosCnc, GerarArquivosMap, CriaDataSet and TratarErro
    /// are public and can be called on their own. The progress counters are instance fields that
    /// each Exportar call resets, so two exports running at once on one instance would share them.
    /// </summary>
    public class ExportacaoSolusAntigo
    {
        /// <summary>
        /// Error table built on first use by TratarErro, so it stays null until the first error row
        /// is added. No line in this class clears it, so rows pile up across calls for the life of
        /// the instance.
        /// </summary>
        DataSet dsErros = null;

        #region Variaveis
        //conexao do banco solus e banco de consulta
        private DatabaseConnection _dbConnSolus;
        /// <summary>
        /// Connection to the second database. It supplies CFG_SYNOZA and the administradora list,
        /// and it runs the requirement check and the script-version lookup. Most queries run on
        /// _dbConnSolus instead and reach the external tables through the BdExternoComplemento
        /// prefix.
        /// </summary>
        private DatabaseConnection _dbConnExterno;

        /// <summary>
        /// Public, and assigned only in IniciarSerializar; its Path decides where the VDA, FEC, CNC
        /// and MAP files produced by the Gerar methods are written.
        /// </summary>
        public _Serializar Serializar;

        DataTable _dtExterno;
        DataTable _dtSolus;

        ParamConexao _configSolus;
        ParamConexao _configExterno;

        ExceptionHandler _handler;
        static AssemblyLogEntry _logEntry;
        static LogWriter _log;
        #region Eventos
        /// <summary>
        /// Optional receiver for text messages; the bool tells it whether to show a button.
        /// EnviarMensagem checks it for null, so leaving it unset silences all on-screen text,
        /// while GravaLog still writes to Globals.Log.
        /// </summary>
        public Action<string, bool> EnviarMsg { get; set; }
        public Action<DataSet> EnviarDataSet { get; set; }
        /// <summary>
        /// Optional progress receiver that gets the total step count, the current step and a text
        /// line; AtualizarProgresso is the only place that raises it.
        /// </summary>
        public Action<double, double, string> AtualizarBarraProgresso { get; set; }
        #endregion
        private List<string> Erros { get; set; }
        /// <summary>
        /// Set by IniciarSerializar when a configured folder cannot be reached; when several
        /// CFG_SYNOZA rows fail, only the message for the last one remains.
        /// </summary>
        public string ErroExportacao { get; set; }
        public int ID_Empresa { get; set; }
        /// <summary>
        /// Prefix placed before each external table name in the joins. With a database name such as
        /// DBX it yields "DBX..", so "left join DBX..CDCLIENTES" names that database's default
        /// schema from a query that runs on the Solus connection. With an empty name the table is
        /// looked up in the connection's own database.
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
        /// <summary>
        /// Same rule for the Solus tables joined inside the queries; the FROM table of each SELECT
        /// is written without any prefix.
        /// </summary>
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
        #endregion Variaveis

        /// <summary>
        /// Total step count shown on the bar. Exportar sets it to 9 before the first step, and
        /// EnviarMsgEtapa reads it on every update.
        /// </summary>
        int qtdPassosBarProgresso = 0;
        /// <summary>
        /// Current step number. Exportar resets it to 0, and each non-empty EnviarMsgEtapa call
        /// raises it by one through ProxBarraPrg.
        /// </summary>
        double vlrBarProgresso = 0;
        /// <summary>
        /// Builds both connections from their ParamConexao values and keeps the settings for the
        /// table-prefix properties. It then calls IniciarSerializar, which already queries the
        /// external database. Any exception from these steps reaches the caller, so the constructor
        /// never returns a half-built instance.
        /// </summary>
        public ExportacaoSolusAntigo(ParamConexao bdConfigSolus, ParamConexao bdConfigExterno)
        {
            try
            {
                _configSolus = bdConfigSolus;
                _dbConnSolus = new DatabaseConnection(bdConfigSolus.Tipo,
                                               bdConfigSolus.Servidor,
                                               bdConfigSolus.Nome,
                                               bdConfigSolus.Usuario,
                                               bdConfigSolus.Senha,
                                               bdConfigSolus.Porta);
                _configExterno = bdConfigExterno;
                _dbConnExterno = new DatabaseConnection(bdConfigExterno.Tipo,
                                                bdConfigExterno.Servidor,
                                                bdConfigExterno.Nome,
                                                bdConfigExterno.Usuario,
                                                bdConfigExterno.Senha,
                                                bdConfigExterno.Porta);

                // Must come after _dbConnExterno is assigned, because it reads CFG_SYNOZA through
                // that connection.
                IniciarSerializar();
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Blocks the calling thread for 350 ms. The Gerar methods call it before and after each
        /// successful file, so writing 100 sales waits at least 70 s (100 × 2 × 350 ms), plus query
        /// time.
        /// </summary>
        private void Aguardar()
        {
            System.Threading.Thread.Sleep(350);
        }

        /// <summary>
        /// Chooses the output folder for Serializar: the hard-coded default unless CFG_SYNOZA names a
        /// folder that exists.
        /// </summary>
        private void IniciarSerializar()
        {
            Serializar = new _Serializar();
            string path = "D:\\Arquivos_SYNOZA";

            string sql = "select PASTA_SERVER from CFG_SYNOZA";
            try
            {
                // Runs on the external connection. If this query throws, Serializar is left with
                // no Path assigned and the exception travels out of the constructor.
                DataTable dtCaminho = _dbConnExterno.GetDataTable(sql);
                // Every row of CFG_SYNOZA is checked, and the last one whose folder exists wins. With
                // no rows the default path stays.
                foreach (DataRow caminho in dtCaminho.Rows)
                {
                    string caminhoServidor = caminho["PASTA_SERVER"].AsString();

                    // Directory.Exists also returns false for an empty path or a folder the
                    // process may not access. A blank PASTA_SERVER is therefore logged as
                    // unreachable, and the current path stays.
                    if (System.IO.Directory.Exists(caminhoServidor))
                    {
                        path = caminhoServidor;
                    }
                    else
                    {
                        ErroExportacao = "O caminho " + caminhoServidor + " não é acessível ou não existe.";
                        Globals.Log("O caminho " + caminhoServidor + " configurado no SYNOZA não é acessível ou não existe.");
                    }
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
            // Assigned once, after the loop, so the default is kept whenever no row names an
            // existing folder.
            Serializar.Path = path;
        }

        /// <summary>
        /// Shows an exception's message with a timestamp and passes the exception to
        /// Globals.Handle. Null and ThreadAbortException are skipped entirely, so an aborted worker
        /// thread produces neither a message nor handling.
        /// </summary>
        private void TrataExcecao(Exception ex)
        {
            if (ex != null)
            {
                if (!(ex is System.Threading.ThreadAbortException))
                {

                    if (!string.IsNullOrEmpty(ex.Message))
                    {
                        EnviarMensagem(DateTime.Now.ToShortDateTimeString() + " = " + ex.Message);
                    }

                    Globals.Handle(ex);
                }
            }
        }

        /// <summary>
        /// Writes non-empty text to Globals.Log and, unless enviaMsg is false, also sends it on
        /// screen with the current date and time in front. Most catch blocks here use it, so errors
        /// reach both outputs. The subtotal check in RecuperarVendas passes false, which keeps that
        /// warning in the log only.
        /// </summary>
        private void GravaLog(string log, bool enviaMsg = true)
        {
            if (!string.IsNullOrEmpty(log))
            {
                if (enviaMsg) EnviarMensagem(DateTime.Now.ToShortDateTimeString() + " = " + log);

                Globals.Log(log);
            }
        }

        /// <summary>
        /// Exibe na tela principal do serviço uma mensagem informativa do processo.
        /// </summary>
        /// <param name="total">quantidade de passos totais do processo.</param>
        /// <param name="etapa">Passo atual.</param>
        /// <param name="descricao">Mensagem a ser exibida ao usuário.</param>
        private void AtualizarProgresso(double total, double etapa, string descricao)
        {
            if (AtualizarBarraProgresso != null)
            {
                AtualizarBarraProgresso(total, etapa, descricao);
            }
        }

        /// <summary>
        /// Every message in this class is sent through this overload, so exibeBotao is always false
        /// for them.
        /// </summary>
        private void EnviarMensagem(string msg)
        {
            EnviarMensagem(msg, false);
        }

        /// <summary>
        /// Drops the message when no receiver is attached or the text is null or empty, so callers
        /// need no checks of their own.
        /// </summary>
        private void EnviarMensagem(string msg, bool exibeBotao)
        {
            if (EnviarMsg != null)
            {
                if (!string.IsNullOrEmpty(msg))
                {
                    EnviarMsg(msg, exibeBotao);
                }
            }
        }

        /// <summary>
        /// Announces one export step. It sends the text with a dd/MM/yy HH:mm stamp, moves
        /// vlrBarProgresso up by one and pushes a line such as "passo 3 de 9 = Sangrias" to the
        /// bar. Null or empty text skips all three actions, so the counter moves only for real
        /// labels.
        /// </summary>
        private void EnviarMsgEtapa(string msg)
        {
            if (!string.IsNullOrEmpty(msg))
            {
                EnviarMensagem(DateTime.Now.ToString("dd/MM/yy HH:mm") + " = " + msg);
                vlrBarProgresso = ProxBarraPrg();
                string descBarra = string.Format("passo {0} de {1} = {2}", vlrBarProgresso, qtdPassosBarProgresso, msg);
                AtualizarProgresso(qtdPassosBarProgresso, vlrBarProgresso, descBarra);
            }
        }

        /// <summary>
        /// Returns the next step number without touching the field; EnviarMsgEtapa stores the
        /// result. From 2 it returns 3.
        /// </summary>
        private double ProxBarraPrg()
        {
            double vlr = 0;
            vlr = vlrBarProgresso + 1;
            return vlr;
        }

        #region "Apoio"

        /// <summary>
        /// Builds an empty DataSet named DBSolus with one table of the same name and four string
        /// columns in the order TIPO, ID, NOME, ERROS. TratarErro depends on that order, because it
        /// adds rows by position.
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
        /// Appends one row to dsErros and creates the DataSet on the first call. The values go in
        /// by position, so tipo lands in TIPO, id in ID, desc in NOME and erros in ERROS.
        /// </summary>
        public void TratarErro(string tipo, string id, string desc, string erros)
        {
            if (dsErros.IsNull())
            {
                dsErros = CriaDataSet();
            }
            dsErros.Tables[0].Rows.Add(new object[] { tipo, id, desc, erros });
        }

        #endregion "Apoio"
        /// <summary>
        /// Metodos que executam  as vendas e geram os arquivos vda exportando os dados.
        /// geram os arquivos fec exportando os dados.
        /// Executam as vendas Canceladas e geram os arquivos do tipo cnc.
        /// Map metodos que exportam os mapas resumo dos caixas fechados da data.
        /// </summary>
        public bool Exportar(DateTime dtUltimoProcesso)
        {
            // Becomes true only after all eight steps and the final announcement have run without
            // an exception reaching the catch below. It stays false when the requirement check
            // fails.
            bool result = false;
            string msg = null;
            // Nine is the eight export steps plus the closing "Exportação Realizada" announcement,
            // so a complete run ends at "passo 9 de 9".
            qtdPassosBarProgresso = 9;
            vlrBarProgresso = 0;

            // A time of 14:00 becomes 09:00 here. Among the Recuperar methods, only
            // RecuperarVendasNaoFiscais puts this date into its SQL; the ones called below select
            // rows by joins and flags.
            dtUltimoProcesso = dtUltimoProcesso.AddHours(-5.0); //processa as vendas retroativas a data de 5 horas atrás para recuperar erros de sincronização do horário do banco de dados com a máquina do servidor

            try
            {
                string msgVerifica = "";
                // Checks the external database before anything is read. When the check fails, the
                // text it returns in msgVerifica is shown, no step runs and Exportar returns
                // false.
                if (Globals.VerificarRequisitoBanco(_dbConnExterno, out msgVerifica))
                {

                    // Each line announces the step, runs it, then calls EnviarMsgEtapa(msg). Since
                    // msg is still null, that second call returns at once. Only the labelled calls
                    // move the bar, one step per line, so "Sangrias" shows as step 3.
                    EnviarMsgEtapa("Aberturas de Caixa"); GerarVdaAbertura(dtUltimoProcesso); EnviarMsgEtapa(msg);
                    EnviarMsgEtapa("Suprimentos"); GerarVdaSuprimento(dtUltimoProcesso); EnviarMsgEtapa(msg);
                    EnviarMsgEtapa("Sangrias"); GerarVdaSangria(dtUltimoProcesso); EnviarMsgEtapa(msg);
                    // GerarVdaRecargas leads to RecuperarRecargasCelular, which rethrows after
                    // logging. Such an error jumps to the catch below, skips the Vendas,
                    // Cancelamentos, Fechamentos and Mapas steps, and leaves result false. The
                    // Recuperar methods behind the other steps catch their own errors, so the
                    // sequence goes on past them.
                    EnviarMsgEtapa("Recargas de Celular"); GerarVdaRecargas(dtUltimoProcesso); EnviarMsgEtapa(msg);
                    EnviarMsgEtapa("Vendas"); GerarVdaVendas(dtUltimoProcesso); EnviarMsgEtapa(msg);
                    EnviarMsgEtapa("Cancelamentos de Vendas"); GerarArquivosCnc(dtUltimoProcesso); EnviarMsgEtapa(msg);
                    EnviarMsgEtapa("Fechamentos de Caixa"); GerarArquivosFec(dtUltimoProcesso); EnviarMsgEtapa(msg);
                    EnviarMsgEtapa("Mapas de Redução Z"); GerarArquivosMap(dtUltimoProcesso); EnviarMsgEtapa(msg);
                    EnviarMsgEtapa("Exportação Realizada");
                    result = true;
                }
                else
                {
                    EnviarMensagem(msgVerifica);
                }
            }
            catch (Exception ex)
            {
                // An error that escapes a step is logged and shown once, and the method then
                // returns false normally instead of throwing.
                GravaLog("Erro no processo de exportação: \n" + ex.Message);
            }

            return result;
        }
        #region Metodos de vendas
        //vendas de cupom fiscal
        private void GerarVdaVendas(DateTime dtUltimoProcesso)
        {
            // RecuperarVendas fills the list. If it fails partway through, the sales built before
            // the error are still in the list and get written.
            List<VendaPDV> lVdaCFPDV = new List<VendaPDV>();
            RecuperarVendas(dtUltimoProcesso, ref lVdaCFPDV);

            foreach (VendaPDV VDA in lVdaCFPDV)
            {
                Aguardar();

                // The PDV number is passed as text together with the sale. Only after a successful
                // write is the sale flagged by DefinirVendaExportada, which sets gerou_arq_pdv = 1
                // and update_venda_fiscal = 0. That takes it out of the header filter in
                // RecuperarVendas, so a sale whose write failed is selected again on the next run.
                if (Serializar.VDA(VDA.InfoCaixa.PDV.ToString(), VDA))
                {
                    Aguardar();
                    DefinirVendaExportada(VDA.ID);
                }
                else
                {
                    // A failed write is only logged, and the loop goes on with the next sale.
                    Globals.Log("Não foi possível gerar o arquivo de venda '" + VDA.ID.ToString() + "'.");
                }
            }
        }

        /// <summary>
        /// Writes one file per cash-register opening through the same VDA serializer used for
        /// sales. Nothing is written back after a successful write, and RecuperarAberturasCaixa
        /// selects openings by join rather than by an export flag, so every run selects all
        /// openings present in the table.
        /// </summary>
        private void GerarVdaAbertura(DateTime dtUltimoProcesso)
        {
            List<VendaPDV> lVdaPDV = new List<VendaPDV>();
            RecuperarAberturasCaixa(dtUltimoProcesso, ref lVdaPDV);

            foreach (VendaPDV VDA in lVdaPDV)
            {
                Aguardar();

                if (Serializar.VDA(VDA.InfoCaixa.PDV.AsString(), VDA))
                {
                    Aguardar();
                }
                else
                {
                    Globals.Log("Não foi possível gerar o arquivo de abertura de caixa '" + VDA.ID.ToString() + "'.");
                }
            }
        }

        /// <summary>
        /// Same pattern for supplies that are not tied to an opening; as with openings, no row is
        /// flagged in the database after the file is written.
        /// </summary>
        private void GerarVdaSuprimento(DateTime dtUltimoProcesso)
        {
            List<VendaPDV> lVdaPDV = new List<VendaPDV>();
            RecuperarSuprimentos(dtUltimoProcesso, ref lVdaPDV);

            foreach (VendaPDV VDA in lVdaPDV)
            {
                Aguardar();

                if (Serializar.VDA(VDA.InfoCaixa.PDV.AsString(), VDA))
                {
                    Aguardar();
                }
                else
                {
                    Globals.Log("Não foi possível gerar o arquivo de suprimento '" + VDA.ID.ToString() + "'.");
                }
            }
        }

        /// <summary>
        /// Same pattern for cash withdrawals, which RecuperarSangrias reads without any filter.
        /// </summary>
        private void GerarVdaSangria(DateTime dtUltimoProcesso)
        {
            List<VendaPDV> lVendaPDV = new List<VendaPDV>();
            RecuperarSangrias(dtUltimoProcesso, ref lVendaPDV);

            foreach (VendaPDV VDA in lVendaPDV)
            {
                Aguardar();

                if (Serializar.VDA(VDA.InfoCaixa.PDV.AsString(), VDA))
                {
                    Aguardar();
                }
                else
                {
                    Globals.Log("Não foi possível gerar o arquivo de sangria '" + VDA.ID.ToString() + "'.");
                }
            }
        }

        /// <summary>
        /// Same pattern for phone top-ups. An exception thrown by RecuperarRecargasCelular is not
        /// caught here and reaches the catch in Exportar.
        /// </summary>
        private void GerarVdaRecargas(DateTime dtUltimoProcesso)
        {
            List<VendaPDV> lVendaPDV = new List<VendaPDV>();
            RecuperarRecargasCelular(dtUltimoProcesso, ref lVendaPDV);

            foreach (VendaPDV VDA in lVendaPDV)
            {
                Aguardar();

                if (Serializar.VDA(VDA.InfoCaixa.PDV.ToString(), VDA))
                {
                    Aguardar();
                }
                else
                {
                    Globals.Log("Não foi possível gerar o arquivo de recarga de celular '" + VDA.ID.ToString() + "'.");
                }
            }
        }

        /// <summary>
        /// Atualiza a tabela 'exp_pdv_venda_cf' atribuindo 1 a coluna 'gerou_arq_pdv'.
        /// Com isso os dados são marcados como exportado.
        /// </summary>
        /// <param name="id_pdv_venda_cf">identificador da venda</param>
        private void DefinirVendaExportada(int id_pdv_venda_cf)
        {
            // The id is an int, so the concatenated text holds only digits and an optional minus
            // sign. A failing update is logged and swallowed; the caller goes on either way, and
            // if the flag was not written the sale is exported again on the next run.
            string sql = "update exp_pdv_venda_cf set gerou_arq_pdv = 1, update_venda_fiscal = 0 where id_pdv_venda_cf = " + id_pdv_venda_cf.ToString();
            try
            {
                _dbConnSolus.ExecuteNonQuery(sql);
            }
            catch (Exception ex)
            {
                GravaLog("Erro ao processar o registro '" + id_pdv_venda_cf.ToString() + "' de mapa resumo.\n" + ex.Message);
            }
        }

        /// <summary>
        /// Flags an opening and, in the same batch, the supply row that the opening points to
        /// through id_pdv_suprimento. When the opening has no supply, the subquery yields NULL, the
        /// comparison is never true and no supply row changes.
        /// </summary>
        private void DefinirAberturaExportado(int id_pdv_abertura_caixa)
        {
            string sql = "update exp_pdv_abertura_caixa set gerou_arq_pdv = 1 where id_pdv_abertura_caixa = " + id_pdv_abertura_caixa.ToString()
                         + "; update exp_pdv_suprimento set gerou_arq_pdv = 1 where id_pdv_suprimento = (select id_pdv_suprimento from exp_pdv_abertura_caixa where id_pdv_abertura_caixa = " + id_pdv_abertura_caixa.ToString() + ");";
            try
            {
                _dbConnSolus.ExecuteNonQuery(sql);
            }
            catch (Exception ex)
            {
                GravaLog("Erro ao processar o registro '" + id_pdv_abertura_caixa.ToString() + "' de mapa resumo.\n" + ex.Message);
            }
        }

        /// <summary>
        /// Flags one supply row by id. Errors are logged and not rethrown.
        /// </summary>
        private void DefinirSuprimentoExportado(int id_pdv_suprimento)
        {
            string sql = "update exp_pdv_suprimento set gerou_arq_pdv = 1 where id_pdv_suprimento = " + id_pdv_suprimento.ToString();
            try
            {
                _dbConnSolus.ExecuteNonQuery(sql);
            }
            catch (Exception ex)
            {
                GravaLog("Erro ao processar o registro '" + id_pdv_suprimento.ToString() + "' de mapa resumo.\n" + ex.Message);
            }
        }

        /// <summary>
        /// Flags one withdrawal row by id in exp_pdv_sangria, with the same handling: log the error
        /// and continue.
        /// </summary>
        private void DefinirSangriaExportada(int id_pdv_sangria)
        {
            string sql = "update exp_pdv_sangria set gerou_arq_pdv = 1 where id_pdv_sangria = " + id_pdv_sangria.ToString();
            try
            {
                _dbConnSolus.ExecuteNonQuery(sql);
            }
            catch (Exception ex)
            {
                GravaLog("Erro ao processar o registro '" + id_pdv_sangria.ToString() + "' de mapa resumo.\n" + ex.Message);
            }
        }

        /// <summary>
        /// Flags one non-fiscal sale in exp_pdv_venda_cnf, the table that RecuperarRecargasCelular
        /// reads top-ups from.
        /// </summary>
        private void DefinirRecargaExportada(int id_pdv_venda_cnf)
        {
            string sql = "update exp_pdv_venda_cnf set gerou_arq_pdv = 1 where id_pdv_venda_cnf = " + id_pdv_venda_cnf.ToString();
            try
            {
                _dbConnSolus.ExecuteNonQuery(sql);
            }
            catch (Exception ex)
            {
                GravaLog("Erro ao processar o registro '" + id_pdv_venda_cnf.ToString() + "' de cupom não fiscal.\n" + ex.Message);
            }
        }

        //Cupom fiscal
        private void RecuperarVendas(DateTime dtUltimoProcesso, ref List<VendaPDV> listaVendas)
        {
            try
            {
                // One SQL batch with three SELECTs: sale headers, items and payments. They come
                // back as one DataSet and are renamed by position below, so their order in the
                // batch must stay as it is.
                StringBuilder sbSql = new StringBuilder();
                // Headers combine both databases. cf, sat, nfce, cfp and the imp_cad tables are
                // Solus tables, while the aliases ending in _a (c_a, pdv_a, op_a, ecf_a, e_a) are
                // external tables reached through BdExternoComplemento.
                sbSql.AppendLine("select cf.id_pdv_venda_cf as id_cf, cf.modelo_Doc, c_a.CPF as CLI_CPF, cf.doc_cliente as DOC_CLIENTE, cf.NOME_CLIENTE as NOME_CLIENTE, ");
                sbSql.AppendLine("cf.cancelado as CANCELADO,c_a.CNPJ as CLI_CNPJ, cf.modelo_Doc, cf.treinamento, ");
                sbSql.AppendLine("sat.nserie_sat, sat.assinatura_qrcode, sat.chave_acesso, sat.ncfe, ");
                sbSql.AppendLine("nfce.chave_acesso as chave_nfce, nfce.numero, nfce.serie, nfce.protocolo_autorizacao, nfce.datahora_autorizacao, nfce.ambiente, ");
                sbSql.AppendLine("c_a.RAZAOSOCIAL as CLI_NOME, c_a.CODCLI as CODCLIENTE,");
                sbSql.AppendLine("pdv_a.PDV_LOJA as CODLOJA,op_a.NOME as NOMEOPERADOR,");
                sbSql.AppendLine("op_a.CODOPER as CODOPERADOR,pdv_a.PDV as CODPDV,cf.coo as COO, cf.cod_comanda as CODCOMANDA, cf.id_dbpdv as IDPDV_FEC_COMANDA,");
                sbSql.AppendLine("cf.datahora_emissao as DTEMISSAO,cf.data_movto as DTMOVTO,");
                // VLRCOMPRA sums vlr_bruto over this sale's items that are not cancelled, where a
                // NULL cancelado counts as active. Items of 10.00 and 5.00, with the second
                // cancelled, give 10.00.
                sbSql.AppendLine("(select sum(i.vlr_bruto) as vlr_bruto "
                                    + " from exp_pdv_venda_cf_item i "
                                    + " inner join exp_pdv_venda_cf v ");
                sbSql.AppendLine(" on v.id_pdv_venda_cf = i.id_pdv_venda_cf"
                                    + " where v.id_pdv_venda_cf = cf.id_pdv_venda_cf and (i.cancelado is null or i.cancelado = 0)) as VLRCOMPRA, ");
                sbSql.Append(" cf.vlr_acrescimo_total as VLRACRES,");
                sbSql.AppendLine("cf.vlr_desconto_total as VLRDESC,cf.vlr_total as VLRTOTAL,");
                // The left join with exp_pdv_venda_cf_pgto returns one row per payment. The group
                // by below folds them back into one row per sale, and these SUMs add received and
                // change amounts across payments. A sale paid 30.00 in cash and 20.00 by card gets
                // VLRPAGO 50.00.
                sbSql.AppendLine("SUM(cfp.vlr_recebido) as VLRPAGO,SUM(cfp.vlr_troco) as VLRTROCO,");
                sbSql.AppendLine("ecf_a.MODELO as MODELOECF,ecf_a.NUMSERIE as NUMSERIEECF,");
                sbSql.AppendLine("e_a.REGIME_TRIBUTACAO,e_a.REGIME_INCIDENCIA,");
                sbSql.AppendLine("e_a.ALIQIMPCFSN,cf.vlr_total_tributos as TOTIMPOSTOCF, cf.vlr_total_tributos_fed as TOTIMPOSTOFED, ");
                sbSql.AppendLine("cf.vlr_total_tributos_EST as TOTIMPOSTOEST, cf.vlr_total_tributos_mun as TOTIMPOSTOMUN , cf.vlr_subtotal from exp_pdv_venda_cf cf ");
                sbSql.Append("left join ").Append(BdSolusComplemento);
                sbSql.AppendLine("exp_pdv_venda_cf_sat sat on cf.id_pdv_venda_cf = sat.id_pdv_venda_cf ");
                sbSql.Append("left join ").Append(BdSolusComplemento);
                sbSql.AppendLine("exp_pdv_venda_cf_nfce nfce on cf.id_pdv_venda_cf = nfce.id_pdv_venda_cf ");
                sbSql.Append("left join ").Append(BdSolusComplemento);
                sbSql.AppendLine("exp_pdv_venda_cf_pgto cfp on cf.id_pdv_venda_cf = cfp.id_pdv_venda_cf ");
                sbSql.Append("left join ").Append(BdSolusComplemento);
                sbSql.AppendLine("imp_cad_cliente c on c.id_cliente = cf.id_cliente ");
                sbSql.Append("left join ").Append(BdSolusComplemento);
                sbSql.AppendLine("imp_cad_operador_caixa op on op.id_operador = cf.id_operador_caixa ");
                sbSql.Append("left join ").Append(BdSolusComplemento);
                sbSql.AppendLine("imp_cad_empresa e on e.id_empresa = cf.id_empresa ");
                sbSql.Append("left join ").Append(BdExternoComplemento);
                sbSql.AppendLine("CDCLIENTES c_a on c_a.CODCLI = c.id_cliente ");
                sbSql.Append("left join ").Append(BdExternoComplemento);
                sbSql.AppendLine("PARAM_PDV pdv_a on pdv_a.PDV = cf.cod_pdv ");
                sbSql.Append("left join ").Append(BdExternoComplemento);
                sbSql.AppendLine("CDOPERADORES op_a on op.id_operador = op_a.CODOPER ");
                sbSql.Append("left join ").Append(BdExternoComplemento);
                sbSql.AppendLine("CDECFS ecf_a on ecf_a.IDECF = pdv_a.IDECF ");
                sbSql.Append("left join ").Append(BdExternoComplemento);
                sbSql.AppendLine("EMPRESA e_a on e_a.CODLOJA = e.id_empresa ");
                // Header filter: sales not yet exported (gerou_arq_pdv NULL or 0), plus
                // non-training sales with update_venda_fiscal = 1. DefinirVendaExportada clears
                // both conditions, which keeps a written sale from being selected again.
                sbSql.Append(" where isnull(cf.gerou_arq_pdv, 0) = 0 ");
                sbSql.AppendLine(" or (cf.treinamento = 0 and cf.update_venda_fiscal = 1) ");
                // Every non-aggregated column of the SELECT must also appear in this list, or SQL
                // Server rejects the statement. A new header column has to be added in both
                // places.
                sbSql.AppendLine("group by ");
                sbSql.AppendLine("cf.id_pdv_venda_cf, cf.cancelado, c_a.CNPJ,  c_a.CPF, cf.doc_cliente, cf.NOME_CLIENTE, c_a.RAZAOSOCIAL, c_a.CODCLI,");
                sbSql.AppendLine("pdv_a.PDV_LOJA, op_a.NOME, op_a.CODOPER, pdv_a.PDV, cf.coo, cf.cod_comanda, cf.id_dbpdv, cf.datahora_emissao,");
                sbSql.AppendLine("cf.data_movto, cf.vlr_subtotal, cf.vlr_acrescimo, cf.vlr_desconto, cf.vlr_total, cf.vlr_acrescimo_total, cf.vlr_desconto_total,");
                sbSql.AppendLine("ecf_a.MODELO, ecf_a.NUMSERIE, e_a.REGIME_TRIBUTACAO, e_a.REGIME_INCIDENCIA,");
                sbSql.AppendLine("e_a.ALIQIMPCFSN, cf.vlr_total_tributos, cf.vlr_total_tributos_fed, cf.vlr_total_tributos_est, cf.vlr_total_tributos_mun, ");
                sbSql.AppendLine("cf.modelo_Doc, cf.treinamento, sat.nserie_sat, sat.assinatura_qrcode, sat.assinatura_qrcode_canc, sat.chave_acesso, sat.chave_acesso_canc, sat.ncfe, ");
                sbSql.AppendLine("nfce.chave_acesso, nfce.numero, nfce.serie, nfce.protocolo_autorizacao, nfce.datahora_autorizacao, nfce.ambiente; ");
                // Items are returned for every sale with a positive id, not only for the pending
                // headers. Each sale's items are picked later in memory by id_cf, so rows of sales
                // not in the header set are loaded but never attached.
                sbSql.AppendLine("select isnull(cf.id_pdv_venda_cf, -1) as id_cf");
                sbSql.AppendLine(",cfi.cancelado as CANCELADO,cfi.cod_barra as CODBARRA");
                sbSql.AppendLine(",cfi.cod_barra_embalagem as CODBARRA_EMBALAGEM");
                sbSql.AppendLine(",v.id_vendedor as CODVENDEDOR,cfi.datahora_emissao as DTEMISSAO");
                sbSql.AppendLine(",cfi.perc_comissao as PERC_COMISSAO,cfi.qtde as QTDE");
                sbSql.AppendLine(",cfi.vlr_custo as VLRCUSTO, cfi.vlr_unit as VLRVENDA,cfi.vlr_bruto as VLRTOTAL");
                sbSql.AppendLine(",cfi.importado as IMPORTADO,cfi.descr_num_serie as NRSERIE");
                sbSql.AppendLine(",cfi.descr_receita as NRRECEITA,p.id_produto as CODPROD");
                sbSql.AppendLine(",p.id_tipo_produto as CODTIPOPRODUTO,cfit.cod_cst_cofins as CSTCOFINS");
                sbSql.AppendLine(",cfit.cod_cst_pis as CSTPIS,cfit.excecao_tipi as EX_IPI");
                sbSql.AppendLine(",cfit.perc_aliquota_cofins as PERCCOFINS,cfit.cod_ncm as NCM");
                sbSql.AppendLine(",cfit.perc_aliquota_pis as PERCPIS,p.und_venda as UNIDADE");
                sbSql.AppendLine(",cfit.cod_natureza_receita_pis as NAT_RECEITA_PIS,cfit.cod_natureza_receita_cofins as NAT_RECEITA_COFINS");
                sbSql.AppendLine(",p.descricao as DESCRICAO,cfit.cod_cfop as CODCFOP");
                sbSql.AppendLine(",cfi.vlr_acrescimo_total as VLRACRES,cfi.vlr_desconto_total as VLRDESC");
                // DESCRALIQ turns the partial-totalizer code into a short label. FI01–FI04 give F,
                // II01–II04 give I, NI01–NI04 give N, and TI01–TI16 give TA through TP, so TI03
                // becomes TC. Any other code yields NULL.
                sbSql.AppendLine(",cfit.perc_total_tributos as PERCIBPT,case cfit.cod_tot_parcial ");
                sbSql.AppendLine("when 'FI01' then 'F' when 'FI02' then 'F' when 'FI03' then 'F' when 'FI04' then 'F' ");
                sbSql.AppendLine("when 'II01' then 'I' when 'II02' then 'I' when 'II03' then 'I' when 'II04' then 'I' ");
                sbSql.AppendLine("when 'NI01' then 'N' when 'NI02' then 'N' when 'NI03' then 'N' when 'NI04' then 'N' ");
                sbSql.AppendLine("when 'TI01' then 'TA' when 'TI02' then 'TB' when 'TI03' then 'TC' ");
                sbSql.AppendLine("when 'TI04' then 'TD' when 'TI05' then 'TE' when 'TI06' then 'TF' ");
                sbSql.AppendLine("when 'TI07' then 'TG' when 'TI08' then 'TH' when 'TI09' then 'TI' ");
                sbSql.AppendLine("when 'TI10' then 'TJ' when 'TI11' then 'TK' when 'TI12' then 'TL' ");
                sbSql.AppendLine("when 'TI13' then 'TM' when 'TI14' then 'TN' when 'TI15' then 'TO' ");
                sbSql.AppendLine("when 'TI16' then 'TP' end as DESCRALIQ ");
                sbSql.AppendLine(",cfit.vlr_total_tributos as TOTIMPOSTO");
                sbSql.AppendLine(",cfit.vlr_total_tributos_fed as TOTIMPOSTOFED ");
                sbSql.AppendLine(",cfit.vlr_total_tributos_est as TOTIMPOSTOEST ");
                sbSql.AppendLine(",cfit.vlr_total_tributos_mun as TOTIMPOSTOMUN ");
                sbSql.AppendLine(",cfit.vlr_base_pis as BASEPIS,cfit.vlr_pis as VLRPIS");
                sbSql.AppendLine(",cfit.vlr_base_cofins as BASECOFINS");
                sbSql.AppendLine(",cfit.vlr_cofins as VLRCOFINS,cfit.perc_aliquota_icms as PERCICMS, cfi.vlr_liquido ");
                sbSql.AppendLine("from exp_pdv_venda_cf_item cfi");
                sbSql.Append("left join ").Append(BdSolusComplemento);
                sbSql.AppendLine("exp_pdv_venda_cf cf on cf.id_pdv_venda_cf = cfi.id_pdv_venda_cf ");
                sbSql.Append("left join ").Append(BdSolusComplemento);
                sbSql.AppendLine("exp_pdv_venda_cf_item_tributacao cfit on cfit.id_pdv_venda_cf_item = cfi.id_pdv_venda_cf_item and cfit.id_pdv_venda_cf = cf.id_pdv_venda_cf");
                sbSql.Append("left join ").Append(BdSolusComplemento);
                sbSql.AppendLine("imp_cad_vendedor v on v.id_vendedor = cfi.id_vendedor ");
                sbSql.Append("left join ").Append(BdSolusComplemento);
                sbSql.AppendLine("imp_cad_produto p on p.id_produto = cfi.id_produto ");
                sbSql.Append(" where (cf.id_pdv_venda_cf > 0) ");
                sbSql.AppendLine(" or (cf.treinamento = 0 and cf.update_venda_fiscal = 1)");
                sbSql.AppendLine(" order by  cf.cod_pdv, cf.data_movto, cf.datahora_emissao, cfit.id_pdv_venda_cf_item ");
                // Payments. isnull turns a missing header id into -1, so the column is never
                // DBNull; Field<int>("id_cf") in the payment loop would throw on DBNull.
                sbSql.AppendLine("select isnull(cf.id_pdv_venda_cf, -1) as id_cf");
                sbSql.AppendLine(",a.id_administradora as CODADMINISTRADORA");
                sbSql.AppendLine(",cp.id_cond_pgto as CODCONDICAO");
                sbSql.AppendLine(",fp.id_forma_pgto as CODFORMA");
                sbSql.AppendLine(",fp.vlr_taxa_pgto as TAXA");
                sbSql.AppendLine(",cfp.vlr_pago as VALOR,a_a.ESCRITURA_EFD_ICMS ");
                // The three tef_ columns feed VincularAdministradora, which uses tef_rede and
                // tef_tipo_pgto to find the card administradora.
                sbSql.AppendLine(",cfp.tef_bandeira ");
                sbSql.AppendLine(",cfp.tef_rede ");
                sbSql.AppendLine(",cfp.tef_tipo_pgto ");
                sbSql.AppendLine("from exp_pdv_venda_cf_pgto cfp ");
                sbSql.Append("left join ").Append(BdSolusComplemento);
                sbSql.AppendLine("exp_pdv_venda_cf cf on cf.id_pdv_venda_cf = cfp.id_pdv_venda_cf ");
                sbSql.Append("left join ").Append(BdSolusComplemento);
                sbSql.AppendLine("imp_cad_administradora a on a.id_administradora = cfp.id_administradora ");
                sbSql.Append("left join ").Append(BdSolusComplemento);
                sbSql.AppendLine("imp_cad_forma_pgto fp on fp.id_forma_pgto = cfp.id_forma_pgto ");
                sbSql.Append("left join ").Append(BdSolusComplemento);
                sbSql.AppendLine("imp_cad_cond_pgto cp on cp.id_cond_pgto = cfp.id_cond_pgto ");
                sbSql.Append("left join ").Append(BdExternoComplemento);
                sbSql.AppendLine("CDADMINISTRADORAS a_a on a_a.CODADMINISTRADORA = a.id_administradora ");
                sbSql.Append(" where (cf.id_pdv_venda_cf > 0 )");
                sbSql.AppendLine(" or (cf.treinamento = 0 and cf.update_venda_fiscal = 1)");
                sbSql.AppendLine(" order by  cf.cod_pdv, cf.data_movto, cf.datahora_emissao, cf.id_pdv_venda_cf ");
                string sql = sbSql.ToString();

                // The value is stored on the shared Solus connection object, and no line here
                // resets it.
                _dbConnSolus.CommandTimeout = 180;
                var ds = _dbConnSolus.GetDataSet(sql);
                // Tables are renamed by position: 0 for headers, 1 for items, 2 for payments.
                // Dropping or reordering a SELECT above would put these names on the wrong result.
                ds.Tables[0].TableName = "vendas";
                ds.Tables[1].TableName = "itens";
                ds.Tables[2].TableName = "formas";

                // Start out empty, so a run with no sales skips both lookups; they are filled only
                // when at least one header row exists.
                DataTable dtAdministradoraExterno = new DataTable();
                DataTable dtAdministradoraSolus = new DataTable();

                if (!ds.IsNull() && ds.Tables["vendas"].Rows.Count > 0)
                {
                    // Only administradoras whose inativo is not 'S' become candidates. Rows with a
                    // NULL inativo are also excluded, because a comparison with NULL is never
                    // true.
                    dtAdministradoraExterno = _dbConnExterno.GetDataTable("select * from CDADMINISTRADORAS where inativo != 'S'");
                    // cad_tef_rede supplies the network descriptions that VincularAdministradora
                    // matches by name.
                    dtAdministradoraSolus = _dbConnSolus.GetDataTable("select * from cad_tef_rede");
                }

                foreach (DataRow item in ds.Tables["vendas"].Rows)
                {
                    VendaPDV vdaCF = new VendaPDV();
                    // VendaPDV.Start sets defaults (ModeloDoc "2D", Coo 1, Serie 1, TipoVda 1,
                    // zero service fee and commission), and the assignments below overwrite them
                    // one by one. Any field not set here keeps its Start value.
                    vdaCF.Start();
                    int id_venda = item["id_cf"].ToInt32();
                    vdaCF.ID = id_venda;

                    // One extra query per sale for its linked orders. Each id_pedido_venda becomes
                    // a Pedido with Status "AB", and a sale without orders gets an empty list
                    // rather than null.
                    string sqlPedidosVenda = "select id_pedido_venda from exp_pdv_venda_cf_pedido where id_pdv_venda_cf = " + id_venda.ToString();
                    var dtPedidoVenda = _dbConnSolus.GetDataTable(sqlPedidosVenda);
                    List<Pedido> pedidos = new List<Pedido>();
                    if (dtPedidoVenda != null && dtPedidoVenda.Rows.Count > 0)
                    {
                        foreach (DataRow itemPedido in dtPedidoVenda.Rows)
                        {
                            Pedido pedido = new Pedido
                            {
                                CodPedido = itemPedido.ItemArray[0].ToString().ToInt32(),
                                Status = "AB"
                            };
                            pedidos.Add(pedido);
                        }
                    }

                    vdaCF.InfoVenda.CodPedidos = pedidos;

                    vdaCF.Cancelado = item["CANCELADO"].ToBool();
                    vdaCF.Regime_Incidencia_Empresa = item["REGIME_INCIDENCIA"].AsString();
                    vdaCF.Regime_Tributacao_Empresa = item["REGIME_TRIBUTACAO"].AsString();
                    vdaCF.AliqImpCFSN_Empresa = item["ALIQIMPCFSN"].ToDecimal();

                    // The customer document decides which field is filled. Text containing "/", or
                    // with at least 12 digits after ToNumericString, is taken as CNPJ; anything
                    // else is taken as CPF. An 11-digit value such as 123.456.789-00 goes to CPF,
                    // while 12.345.678/0001-00 goes to CNPJ because of the slash.
                    string CNPJ = "";
                    string CPF = "";
                    string documentoCliente = item["DOC_CLIENTE"].AsString();
                    string documentoNumerico = documentoCliente.ToNumericString();
                    if (documentoCliente.Contains("/") || documentoNumerico.Length >= 12)
                    {
                        CNPJ = documentoCliente;
                    }
                    else
                    {
                        CPF = documentoCliente;
                    }


                    vdaCF.InfoVenda.DadosCliente.CNPJ = CNPJ;
                    vdaCF.InfoVenda.DadosCliente.CPF = CPF;
                    vdaCF.InfoVenda.DadosCliente.RazaoSocial = item["NOME_CLIENTE"].AsString();
                    vdaCF.InfoVenda.DadosCliente.CodCli = item["CODCLIENTE"].ToInt32();
                    vdaCF.InfoVenda.PercDescComissao = 0;

                    vdaCF.InfoVenda.CodComanda = item["CODCOMANDA"].ToInt32();
                    // Only a boxed bool true in treinamento gives TipoVda 0. False, NULL or a
                    // non-bool value such as an int 1 give TipoVda 1. The SAT and NFC-e branches
                    // below run only when TipoVda is 1.
                    vdaCF.InfoVenda.TipoVda = item["treinamento"].Equals(true) ? 0 : 1;

                    vdaCF.InfoVenda.Id_Externo = item["id_cf"].ToInt32();
                    vdaCF.InfoVenda.IDPDV = item["IDPDV_FEC_COMANDA"].ToInt32();
                    // Asks the external database for its script version once per sale, so the
                    // number of queries grows with the number of sales.
                    vdaCF.InfoVenda.LastUpdateSql = Globals.RetornaVersaoScriptBanco(this._dbConnExterno);

                    vdaCF.InfoVenda.ModeloDoc = item["MODELO_DOC"].AsString();
                    // For document model 59, the access key and QR-code signature come from the
                    // sat join. For model 65, the key, environment, authorization time, protocol
                    // and series come from the nfce join. Other models, and training sales, leave
                    // these fields unset here.
                    if (vdaCF.InfoVenda.ModeloDoc == "59" && vdaCF.InfoVenda.TipoVda == 1)
                    {
                        vdaCF.InfoVenda.ChaveAcesso = item["CHAVE_ACESSO"].AsString();
                        vdaCF.InfoVenda.AssinaturaQrCode = item["ASSINATURA_QRCODE"].AsString();
                    }
                    else if (vdaCF.InfoVenda.ModeloDoc == "65" && vdaCF.InfoVenda.TipoVda == 1)
                    {
                        vdaCF.InfoVenda.ChaveAcesso = item["CHAVE_NFCE"].AsString();
                        vdaCF.InfoVenda.Ambiente = item["AMBIENTE"].ToInt32();
                        vdaCF.InfoVenda.DataHoraAutorizacao = item["DATAHORA_AUTORIZACAO"].ToDateTime();
                        vdaCF.InfoVenda.ProtocoloAutorizacao = item["PROTOCOLO_AUTORIZACAO"].AsString();
                        vdaCF.InfoCaixa.Serie = item["SERIE"].ToInt32();
                    }

                    vdaCF.InfoCaixa.CodLoja = item["CODLOJA"].ToInt32();
                    // CodMovimento tells apart the record kinds written through the same VDA
                    // serializer: 100 here, 101 for openings, 102 for withdrawals, 103 for
                    // supplies, 104 for closings and 110 for top-ups.
                    vdaCF.InfoCaixa.CodMovimento = 100;
                    vdaCF.InfoCaixa.CodOper = item["CODOPERADOR"].ToInt32();
                    vdaCF.InfoCaixa.nomeOper = item["NOMEOPERADOR"].AsString();
                    vdaCF.InfoCaixa.PDV = item["CODPDV"].ToInt32();
                    // Model 59 with TipoVda 1 uses NCFE when it is not zero and falls back to COO.
                    // Model 59 with TipoVda 0 uses COO, model 65 uses the NFC-e NUMERO, and every
                    // other model uses COO. For example, model 59, TipoVda 1, NCFE 0 and COO 812
                    // give 812.
                    vdaCF.InfoCaixa.Coo = vdaCF.InfoVenda.ModeloDoc == "59" ? vdaCF.InfoVenda.TipoVda == 1 ? item["NCFE"].ToInt32() != 0 ? item["NCFE"].ToInt32() : item["COO"].ToInt32() : item["COO"].ToInt32() :
                                          vdaCF.InfoVenda.ModeloDoc == "65" ? item["NUMERO"].ToInt32() : item["COO"].ToInt32();
                    vdaCF.InfoCaixa.DtHrAtual = item["DTEMISSAO"].ToDateTime();
                    vdaCF.InfoCaixa.DtMovto = item["DTMOVTO"].ToDateTime();
                    vdaCF.InfoCaixa.ModeloEcf = item["MODELOECF"].AsString();
                    // Model 59 takes the serial number from the SAT join (NSERIE_SAT); every other
                    // model, 65 included, uses the external ECF serial.
                    vdaCF.InfoCaixa.NumeroSerieEcf = vdaCF.InfoVenda.ModeloDoc == "59" ? item["NSERIE_SAT"].AsString() : item["NUMSERIEECF"].AsString();

                    vdaCF.Valores.TotalAcrescimo = item["VLRACRES"].ToDecimal();
                    vdaCF.Valores.Compra = item["VLRCOMPRA"].ToDecimal();
                    vdaCF.Valores.TotalDesconto = item["VLRDESC"].ToDecimal();
                    vdaCF.Valores.Pago = item["VLRPAGO"].ToDecimal();
                    // Pagar is the header vlr_total, while Compra is the item sum from the
                    // subquery, so the two differ whenever the sale has discounts or surcharges.
                    vdaCF.Valores.Pagar = item["VLRTOTAL"].ToDecimal();
                    vdaCF.Valores.Troco = item["VLRTROCO"].ToDecimal();

                    vdaCF.Valores.TotalImposto = new TotalImposto();
                    vdaCF.Valores.TotalImposto.vlrTotal = item["TOTIMPOSTOCF"].ToDecimal();
                    vdaCF.Valores.TotalImposto.vlrFederal = item["TOTIMPOSTOFED"].ToDecimal();
                    vdaCF.Valores.TotalImposto.vlrEstadual = item["TOTIMPOSTOEST"].ToDecimal();
                    vdaCF.Valores.TotalImposto.vlrMunicipal = item["TOTIMPOSTOMUN"].ToDecimal();

                    // Header subtotal, compared below with the sum of the items' net values.
                    decimal vlr_subtotal = item["vlr_subtotal"].ToDecimal();

                    // This test looks at the whole item table. In a run where no item rows came
                    // back at all, item loading and the subtotal check are skipped for every sale.
                    if (ds.Tables["itens"].Rows.Count > 0)
                    {
                        decimal totalItem;
                        totalItem = 0;
                        // DataTable.Select with a filter string. id_venda is an int, so the
                        // expression is always a plain number comparison such as "id_cf = 4711".
                        DataRow[] itemRow = ds.Tables["itens"].Select("id_cf = " + id_venda.ToString());
                        DataTable dtItens = new DataTable();
                        if (itemRow.Count() > 0)
                        {
                            dtItens = itemRow.CopyToDataTable();

                            foreach (DataRow itemEst in dtItens.Rows)
                            {
                                // Only items whose CANCELADO, read as text and then as bool, is
                                // false add their vlr_liquido to totalItem. Cancelled items are
                                // still exported, with Ativo false.
                                if (!itemEst["CANCELADO"].AsString().ToBool()) totalItem = totalItem + itemEst["vlr_liquido"].ToDecimal();

                                Prod prodEst = new Prod();
                                prodEst.Ativo = !itemEst["CANCELADO"].ToBool();
                                prodEst.CodBarra = itemEst["CODBARRA"].AsString();
                                prodEst.CodVendedor = itemEst["CODVENDEDOR"].ToInt32();
                                prodEst.CodBarraEmbalagem = itemEst["CODBARRA_EMBALAGEM"].AsString();
                                prodEst.DtHrAtual = itemEst["DTEMISSAO"].ToDateTime();
                                prodEst.Comissao.Percent = itemEst["PERC_COMISSAO"].ToDecimal();
                                prodEst.Qtde = itemEst["QTDE"].ToDecimal();
                                prodEst.VlrTotal = itemEst["VLRTOTAL"].ToDecimal();
                                prodEst.VlrVenda = itemEst["VLRVENDA"].ToDecimal();
                                prodEst.Importado = itemEst["IMPORTADO"].ToBool();
                                prodEst.NrSerie = itemEst["NRSERIE"].AsString();
                                prodEst.Receita = itemEst["NRRECEITA"].AsString();
                                prodEst.CodProd = itemEst["CODPROD"].ToInt32();
                                prodEst.CODPROD = itemEst["CODPROD"].ToInt32();
                                prodEst.CODTIPOPRODUTO = itemEst["CODTIPOPRODUTO"].ToInt32();

                                prodEst.CSTCOFINS = itemEst["CSTCOFINS"].ToInt32();
                                prodEst.CSTPIS = itemEst["CSTPIS"].ToInt32();
                                prodEst.EX_IPI = itemEst["EX_IPI"].AsString();
                                prodEst.PERCCOFINS = itemEst["PERCCOFINS"].ToDecimal();
                                prodEst.PERCPIS = itemEst["PERCPIS"].ToDecimal();
                                prodEst.IdNaturezaReceitaCOFINS = itemEst["NAT_RECEITA_COFINS"].ToInt32();
                                prodEst.IdNaturezaReceitaPIS = itemEst["NAT_RECEITA_PIS"].ToInt32();
                                prodEst.Unidade = itemEst["UNIDADE"].AsString();
                                prodEst.DescricaoPDV = itemEst["DESCRICAO"].AsString();
                                prodEst.CodCFOP = itemEst["CODCFOP"].ToInt32();

                                prodEst.Desconto.Value = itemEst["VLRDESC"].ToDecimal();
                                prodEst.Acrescimo.Value = itemEst["VLRACRES"].ToDecimal();
                                prodEst.TotalImposto = new TotalImposto();
                                prodEst.TotalImposto.vlrTotal = itemEst["TOTIMPOSTO"].ToDecimal();
                                prodEst.TotalImposto.vlrFederal = itemEst["TOTIMPOSTOFED"].ToDecimal();
                                prodEst.TotalImposto.vlrEstadual = itemEst["TOTIMPOSTOEST"].ToDecimal();
                                prodEst.TotalImposto.vlrMunicipal = itemEst["TOTIMPOSTOMUN"].ToDecimal();
                                prodEst.TotalImposto.percTotal = itemEst["PERCIBPT"].ToDecimal();
                                prodEst.Ncm = itemEst["NCM"].AsString();

                                prodEst.ICMS.Percent = itemEst["PERCICMS"].ToDecimal();
                                prodEst.Aliquota = itemEst["DESCRALIQ"].AsString();

                                vdaCF.ItensCupom.Add(prodEst);
                            }

                            // A mismatch only writes a warning to the log (enviaMsg false), and
                            // the sale is still added and exported. A subtotal of 30.00 with
                            // active items of 10.00 and 15.00 leaves a difference of 5.00 and
                            // triggers the log.
                            if (vlr_subtotal != totalItem)
                            {
                                GravaLog("Erro na recuperação dos dados de venda. id_pdv_venda_cf = " + id_venda.ToString() + "\n  O valor da capa não confere com a soma dos valores dos itens.", false);
                            }
                        }
                    }

                    if (ds.Tables["formas"].Rows.Count > 0)
                    {
                        // This LINQ filter uses Field<int>, which needs id_cf to be a non-null
                        // int. The isnull(...,-1) in the payment query keeps payments without a
                        // header at -1, so they neither throw here nor match any sale.
                        var dFormas = from f in ds.Tables["formas"].AsEnumerable()
                                      where f.Field<int>("id_cf") == id_venda
                                      select f;

                        DataTable dtFormas = new DataTable();

                        if (dFormas.Count() > 0)
                        {
                            dtFormas = dFormas.CopyToDataTable();
                            foreach (DataRow itemForma in dtFormas.Rows)
                            {
                                _FormaPGTO forma = new _FormaPGTO();

                                // Runs before the other payment fields are filled. It sets
                                // IDAdministradora and EscrituraEFDICMS on this forma and, if it
                                // hits an error, leaves both as they were.
                                VincularAdministradora(dtAdministradoraSolus, itemForma, dtAdministradoraExterno, ref forma);

                                forma.CodForma = itemForma["CODFORMA"].ToInt32();
                                forma.IDCondicao = itemForma["CODCONDICAO"].ToInt32();
                                forma.TaxaForma = itemForma["TAXA"].ToDecimal();
                                forma.ValorForma = itemForma["VALOR"].ToDecimal();

                                vdaCF.FormasList.Add(forma);
                            }
                        }
                    }

                    // A sale is added only after its whole row is built. An exception on a later
                    // sale leaves the earlier ones in listaVendas, because the catch below logs
                    // and returns.
                    listaVendas.Add(vdaCF);
                }
            }
            catch (Exception ex)
            {
                GravaLog("Erro na recuperação dos dados de venda.\n" + ex.Message);
            }
        }
        /// <summary>
        /// Picks the administradora for one payment row. When the row has a TEF network, a name key
        /// is built from the network description and the payment type and then matched against
        /// administradora names. Without a network, the payment-form code is matched instead. The
        /// chosen code and EFD flag go into forma, which otherwise gets code 0 and "N".
        /// </summary>
        private void VincularAdministradora(DataTable redesTef, DataRow drPgto, DataTable administradoras, ref _FormaPGTO forma)
        {
            try
            {
                int codAdm = 0;
                string efd = "N";
                string nomeAdministradora = "";
                List<DataRow> listaAdministradora = new List<DataRow>();
                // The indexer returns DBNull, not null, for an empty column, and DBNull.ToString()
                // is empty text. It is therefore the second test that sends rows without a network
                // to the else branch.
                if (drPgto["tef_rede"] != null && drPgto["tef_rede"].ToString() != "")
                {
                    object codRedeTef = drPgto["tef_rede"];
                    object tipoPgto = drPgto["tef_tipo_pgto"];

                    // The network value is pasted into a DataTable filter expression; for a value
                    // of 5 the filter reads "cod_rede = 5". With no match, drRedeList is empty and
                    // both names stay empty.
                    List<DataRow> drRedeList = redesTef.Select("cod_rede = " + codRedeTef).ToList();
                    string nomeRedeTef = "";
                    string tipoPgtoRedeTef = "";

                    if (drRedeList.Any())
                    {
                        DataRow drRede = drRedeList.First();
                        nomeRedeTef = drRede["descricao"].ToString().Trim().ToLower();
                        // Credit is the default; only a tef_tipo_pgto equal to the string "D"
                        // switches the type to debit.
                        tipoPgtoRedeTef = "credito";
                        if (tipoPgto.Equals("D")) tipoPgtoRedeTef = "debito";

                        if (!string.IsNullOrEmpty(nomeRedeTef))
                        {
                            // The key is built from the description. A Visanet debit network gives
                            // "visadebito" and a Redecard credit network gives "redecardcredito".
                            // Amex gives "amex" for either type, and any other non-empty
                            // description gives "outros".
                            if (nomeRedeTef.Contains("visanet")) nomeAdministradora = "visa" + tipoPgtoRedeTef;
                            else if (nomeRedeTef.Contains("redecard")) nomeAdministradora = "redecard" + tipoPgtoRedeTef;
                            else if (nomeRedeTef.Contains("amex")) nomeAdministradora = "amex";
                            else nomeAdministradora = "outros";
                        }
                    }

                    // Redecard descriptions go through ValidaNomeAdm, because several card names
                    // can match them. Every other key is matched as a substring of each
                    // administradora's NOME after removing spaces, applying ToAlphaString and
                    // lower-casing, so "Visa Debito" matches "visadebito".
                    if (nomeRedeTef.Contains("redecard"))
                    {
                        listaAdministradora = ValidaNomeAdm(administradoras, tipoPgtoRedeTef);
                    }
                    else
                    {
                        // When no network row was found the key is empty text. Contains with an
                        // empty string is always true, so every active administradora matches and
                        // CapturaCodAdministradora takes the first one. A NULL NOME would throw
                        // inside the lambda; the catch logs it and leaves forma unchanged.
                        listaAdministradora = administradoras.Select()
                                                    .Where(f => f.Field<string>("NOME").Replace(" ", "").ToAlphaString().ToLower().Contains(nomeAdministradora))
                                                    .ToList();
                    }


                    // The whole table is passed as well, so an empty match list can still fall
                    // back to an "OUTROS" entry.
                    CapturaCodAdministradora(administradoras, listaAdministradora, ref codAdm, ref efd);
                }
                else
                {
                    // Without a network, the payment's CODFORMA is compared with each
                    // administradora's CODFORMAPGTO. Field<int> throws on a DBNull CODFORMAPGTO,
                    // and the catch turns that into a log line with forma left unchanged.
                    int codigoForma = drPgto["CODFORMA"].ConvertTo<int>();
                    listaAdministradora = administradoras.Select()
                                                                .Where(f => f.Field<int>("CODFORMAPGTO") == codigoForma)
                                                                .ToList();
                    // Called only when something matched, so this branch never falls back to
                    // "OUTROS"; an unmatched form keeps code 0 and EFD "N".
                    if (listaAdministradora.Any()) CapturaCodAdministradora(administradoras, listaAdministradora, ref codAdm, ref efd);
                }

                forma.IDAdministradora = codAdm;
                forma.EscrituraEFDICMS = efd;
            }
            catch (Exception ex)
            {
                GravaLog("Erro na vinculação da administradora,Metodo: VincularAdministradora.\n" + ex.Message);
            }
        }
        /// <summary>
        /// Resolves Redecard payments. For each brand string it collects the names that contain
        /// brand plus type; for credit these are "redecardcredito", "mastercredito" and
        /// "mastercardcredito". It counts how many brand strings found anything and keeps the last
        /// list that was not empty. When two or more brands matched, the result is replaced by the
        /// names containing "outros". No match at all returns an empty list, which
        /// CapturaCodAdministradora then resolves through "OUTROS".
        /// </summary>
        private List<DataRow> ValidaNomeAdm(DataTable administradoras, string tipo)
        {
            List<DataRow> listaAdministradora = new List<DataRow>();
            try
            {
                int x = 0;
                // Order matters only when exactly one brand matches. A name such as "Mastercard
                // Credito" matches "mastercardcredito" alone, because "mastercredito" is not a
                // substring of "mastercardcredito", so x stays 1 and that list is kept.
                List<string> brands = new List<string> { "redecard", "master", "mastercard" };

                foreach (string item in brands)
                {
                    List<DataRow> lista = administradoras.Select().Where(f => f.Field<string>("NOME").Replace(" ", "").ToAlphaString().ToLower().Contains(item + tipo)).ToList();
                    if (lista.Count > 0)
                    {
                        x++;
                        listaAdministradora = lista;
                    }
                }

                // Example: a table holding both "Master Credito" and "Mastercard Credito" gives x
                // = 2 for a credit payment, so the choice falls back to an "outros" entry.
                if (x > 1)
                {
                    listaAdministradora = administradoras.Select().Where(f => f.Field<string>("NOME").Replace(" ", "").ToAlphaString().ToLower().Contains("outros")).ToList();
                }
            }
            catch (Exception ex)
            {
                GravaLog("Erro na valição do Nome da Administradora, Método: ValidaNomeAdm.\n" + ex.Message);
            }
            return listaAdministradora;
        }

        /// <summary>
        /// Takes code and EFD flag from the first row of the match list. With an empty list it
        /// searches the full table for a name containing "OUTROS", after the same space and letter
        /// clean-up followed by upper-casing. If neither search finds a row, codAdm and efd keep
        /// the values the caller passed in.
        /// </summary>
        private static void CapturaCodAdministradora(DataTable administradoras, List<DataRow> listaAdminstradora, ref int codAdm, ref string efd)
        {
            if (listaAdminstradora.Any())
            {
                DataRow adm = listaAdminstradora.First();
                codAdm = adm["CODADMINISTRADORA"].ConvertTo<int>();
                efd = adm["ESCRITURA_EFD_ICMS"].ConvertTo<string>();
            }
            else
            {
                // Reassigning the parameter replaces only the local reference; the caller's list
                // stays as it was.
                listaAdminstradora = administradoras.Select().Where(f => f.Field<string>("NOME").Replace(" ", "").ToAlphaString().ToUpper().Trim().Contains("OUTROS")).ToList();
                if (listaAdminstradora.Any())
                {
                    DataRow adm = listaAdminstradora.First();
                    codAdm = adm["CODADMINISTRADORA"].ConvertTo<int>();
                    efd = adm["ESCRITURA_EFD_ICMS"].ConvertTo<string>();
                }
            }
        }

        //Cupom não fiscal
        private void RecuperarVendasNaoFiscais(DateTime dtUltimoProcesso, ref List<_VendaPDV> listaVendas)
        {
            try
            {
                // Four result sets, renamed below as vendas, itens, formas and financeiro. Each
                // SELECT is limited to documents emitted at or after dtUltimoProcesso.
                StringBuilder sbSql = new StringBuilder();
                sbSql.AppendLine("select cf.id_pdv_venda_cnf as id_cnf,");
                sbSql.AppendLine("cf.cancelado as CANCELADO, c_a.CODCLI as CODCLIENTE,");
                sbSql.AppendLine("c_a.CNPJ as CLI_CNPJ, c_a.CPF as CLI_CPF,cf.coo as COO,");
                sbSql.AppendLine("c_a.RAZAOSOCIAL as CLI_NOME,pdv_a.PDV_LOJA as CODLOJA,");
                sbSql.AppendLine("op_a.NOME as NOMEOPERADOR,op_a.CODOPER as CODOPERADOR, ");
                sbSql.AppendLine("pdv_a.PDV as CODPDV,cf.datahora_emissao as DTEMISSAO,");
                sbSql.AppendLine("cf.data_movto as DTMOVTO,cf.vlr_subtotal as VLRCOMPRA,cf.vlr_total as VLRTOTAL,");
                sbSql.AppendLine("cf.vlr_acrescimo as VLRACRES,cf.vlr_desconto as VLRDESC,");
                sbSql.AppendLine("cf.vlr_total as VLRACRES,SUM(cfp.vlr_recebido) as VLRPAGO,");
                sbSql.AppendLine("SUM(cfp.vlr_troco) as VLRTROCO,ecf_a.MODELO as MODELOECF,");
                sbSql.AppendLine("ecf_a.NUMSERIE as NUMSERIEECF,e_a.REGIME_TRIBUTACAO,");
                sbSql.AppendLine("e_a.REGIME_INCIDENCIA,e_a.ALIQIMPCFSN ");
                sbSql.AppendLine("from exp_pdv_venda_cnf cf ");
                sbSql.Append("left join ").Append(BdSolusComplemento);
                sbSql.AppendLine("exp_pdv_venda_cnf_pgto cfp on cf.id_pdv_venda_cnf = cfp.id_pdv_venda_cnf ");
                sbSql.Append("left join ").Append(BdSolusComplemento);
                sbSql.AppendLine("imp_cad_cliente c on c.id_cliente = cf.id_cliente ");
                sbSql.Append("left join ").Append(BdSolusComplemento);
                sbSql.AppendLine("imp_cad_operador_caixa op on op.id_operador = cf.id_operador_caixa ");
                sbSql.Append("left join ").Append(BdSolusComplemento);
                sbSql.AppendLine("imp_cad_empresa e on e.id_empresa = cf.id_empresa ");
                sbSql.Append("left join ").Append(BdExternoComplemento);
                sbSql.AppendLine("CDCLIENTES c_a on c_a.CODCLI = c.id_cliente ");
                sbSql.Append("left join ").Append(BdExternoComplemento);
                sbSql.AppendLine("PARAM_PDV pdv_a on pdv_a.PDV = cf.cod_pdv ");
                sbSql.Append("left join ").Append(BdExternoComplemento);
                sbSql.AppendLine("CDOPERADORES op_a on op.id_operador = op_a.CODOPER ");
                sbSql.Append("left join ").Append(BdExternoComplemento);
                sbSql.AppendLine("CDECFS ecf_a on ecf_a.IDECF = pdv_a.IDECF ");
                sbSql.Append("left join ").Append(BdExternoComplemento);
                sbSql.AppendLine("EMPRESA e_a on e_a.CODLOJA = e.id_empresa ");
                // The date goes into the SQL as quoted text in dd/MM/yyyy HH:mm:ss form, so the
                // comparison holds only when the server reads such literals day first.
                sbSql.Append("where cf.datahora_emissao >= '");
                sbSql.Append(dtUltimoProcesso.ToString("dd/MM/yyyy HH:mm:ss")).Append("' ");
                sbSql.AppendLine("group by ");
                sbSql.AppendLine("cf.id_pdv_venda_cnf, cf.cancelado, c_a.CNPJ,  c_a.CPF, c_a.RAZAOSOCIAL, c_a.CODCLI,");
                sbSql.AppendLine("pdv_a.PDV_LOJA, op_a.NOME, op_a.CODOPER, pdv_a.PDV, cf.coo, cf.datahora_emissao,");
                sbSql.AppendLine("cf.data_movto, cf.vlr_subtotal, cf.vlr_acrescimo, cf.vlr_desconto, cf.vlr_total,");
                sbSql.AppendLine("ecf_a.MODELO, ecf_a.NUMSERIE, e_a.REGIME_TRIBUTACAO, e_a.REGIME_INCIDENCIA,");
                sbSql.AppendLine("e_a.ALIQIMPCFSN; ");
                sbSql.AppendLine("select isnull(cf.id_pdv_venda_cnf, -1) as id_cnf");
                sbSql.AppendLine(",cfi.cancelado as CANCELADO,cfi.datahora_emissao as DTEMISSAO");
                sbSql.AppendLine(",cfi.vlr_bruto as VLRVENDA,cfi.vlr_liquido_total as VLRTOTAL");
                sbSql.AppendLine(",cfi.vlr_acrescimo as VLRACRES,cfi.vlr_desconto as VLRDESC ");
                sbSql.AppendLine("from exp_pdv_venda_cnf_item cfi ");
                sbSql.Append("left join ").Append(BdSolusComplemento);
                sbSql.AppendLine("exp_pdv_venda_cnf cf on cf.id_pdv_venda_cnf = cfi.id_pdv_venda_cnf ");
                sbSql.Append("where cf.datahora_emissao >= '");
                sbSql.Append(dtUltimoProcesso.ToString("dd/MM/yyyy HH:mm:ss")).Append("';");
                sbSql.AppendLine("select isnull(cf.id_pdv_venda_cnf, -1) as id_cnf");
                sbSql.AppendLine(",a.id_administradora as CODADMINISTRADORA");
                sbSql.AppendLine(",cp.id_cond_pgto as CODCONDICAO");
                sbSql.AppendLine(",fp.id_forma_pgto as CODFORMA");
                sbSql.AppendLine(",fp.vlr_taxa_pgto as TAXA");
                sbSql.AppendLine(",cfp.vlr_pago as VALOR,a_a.ESCRITURA_EFD_ICMS ");
                sbSql.AppendLine("from exp_pdv_venda_cnf_pgto cfp ");
                sbSql.Append("left join ").Append(BdSolusComplemento);
                sbSql.AppendLine("exp_pdv_venda_cnf cf on cf.id_pdv_venda_cnf = cfp.id_pdv_venda_cnf ");
                sbSql.Append("left join ").Append(BdSolusComplemento);
                sbSql.AppendLine("exp_pdv_venda_cnf_pgto_cond cfpc on cfpc.id_pdv_venda_cnf = cf.id_pdv_venda_cnf ");
                sbSql.Append("left join ").Append(BdSolusComplemento);
                sbSql.AppendLine("imp_cad_administradora a on a.id_administradora = cfp.id_administradora ");
                sbSql.Append("left join ").Append(BdSolusComplemento);
                sbSql.AppendLine("imp_cad_forma_pgto fp on fp.id_forma_pgto = cfp.id_forma_pgto ");
                sbSql.Append("left join ").Append(BdSolusComplemento);
                sbSql.AppendLine("imp_cad_cond_pgto cp on cp.id_cond_pgto = cfp.id_cond_pgto ");
                sbSql.Append("left join ").Append(BdExternoComplemento);
                sbSql.AppendLine("CDADMINISTRADORAS a_a on a_a.CODADMINISTRADORA = a.id_administradora ");
                sbSql.Append("where cf.datahora_emissao >= '");
                sbSql.Append(dtUltimoProcesso.ToString("dd/MM/yyyy HH:mm:ss")).Append("'; ");
                // Financial titles reach a sale only through exp_pdv_venda_cnf_pgto_cond. A title
                // without that link has v NULL, fails the date filter and is not returned.
                sbSql.AppendLine("select isnull(v.id_pdv_venda_cnf, -1) as id_cnf,");
                // ABERTO is 1 only for titles whose status is 'AB'; any other status, NULL
                // included, gives 0.
                sbSql.AppendLine("case tit.cod_status when 'AB' then 1 else 0 end as ABERTO");
                sbSql.AppendLine(",chq.cod_agencia as AGENCIA,chq.cod_banco as BANCO");
                sbSql.AppendLine(",a.id_administradora as CODADMINISTRADORA");
                sbSql.AppendLine(",frn.id_fornecedor as CODFORNECEDOR");
                sbSql.AppendLine(",fp.id_forma_pgto as CODFORMAPGTO");
                sbSql.AppendLine(",vpc.data_vcto as DTVENCIMENTO");
                sbSql.AppendLine(",tit.tipo_pgto as TIPO_TRANSACAO");
                sbSql.AppendLine(",tit.vlr_titulo as VLRTITULO");
                sbSql.AppendLine(",chq.cod_cheque as NRCHEQUE");
                sbSql.AppendLine(",chq.cod_conta as CTACORRENTE");
                sbSql.AppendLine("from lanc_fin_titulo tit ");
                sbSql.Append("left join ").Append(BdSolusComplemento);
                sbSql.AppendLine("lanc_fin_cheque chq on chq.id_lanc_fin_titulo = tit.id_lanc_fin_titulo ");
                sbSql.Append("left join ").Append(BdSolusComplemento);
                sbSql.AppendLine("imp_cad_forma_pgto fp on fp.id_forma_pgto = tit.id_forma_pgto ");
                sbSql.Append("left join ").Append(BdSolusComplemento);
                sbSql.AppendLine("imp_cad_fornecedor frn on frn.id_fornecedor = tit.id_forma_pgto ");
                sbSql.Append("left join ").Append(BdSolusComplemento);
                sbSql.AppendLine("imp_cad_administradora a on a.id_administradora = tit.id_administradora ");
                sbSql.Append("left join ").Append(BdSolusComplemento);
                sbSql.AppendLine("exp_pdv_venda_cnf_pgto_cond vpc on vpc.id_lanc_fin_titulo = tit.id_lanc_fin_titulo ");
                sbSql.Append("left join ").Append(BdSolusComplemento);
                sbSql.AppendLine("exp_pdv_venda_cnf v on v.id_pdv_venda_cnf = vpc.id_pdv_venda_cnf ");
                sbSql.Append("where v.datahora_emissao >= '");
                sbSql.Append(dtUltimoProcesso.ToString("dd/MM/yyyy HH:mm:ss")).Append("'; ");

                var ds = _dbConnSolus.GetDataSet(sbSql.AsString());
                ds.Tables[0].TableName = "vendas";
                ds.Tables[1].TableName = "itens";
                ds.Tables[2].TableName = "formas";
                // Tables are named by position, as in RecuperarVendas, so the four SELECTs must
                // stay in this order.
                ds.Tables[3].TableName = "financeiro";

                foreach (DataRow item in ds.Tables["vendas"].Rows)
                {
                    _VendaPDV vdaCNF = new _VendaPDV();
                    vdaCNF.Start();
                    int id_venda = item["id_cnf"].ToInt32();
                    vdaCNF.Cancelado = item["CANCELADO"].ToBool();
                    vdaCNF.Regime_Incidencia_Empresa = item["REGIME_INCIDENCIA"].AsString();
                    vdaCNF.Regime_Tributacao_Empresa = item["REGIME_TRIBUTACAO"].AsString();
                    vdaCNF.AliqImpCFSN_Empresa = item["ALIQIMPCFSN"].ToDecimal();

                    vdaCNF.InfoVenda.DadosCliente.CNPJ = item["CLI_CNPJ"].AsString();
                    vdaCNF.InfoVenda.DadosCliente.CPF = item["CLI_CPF"].AsString();
                    vdaCNF.InfoVenda.DadosCliente.RazaoSocial = item["CLI_NOME"].AsString();
                    vdaCNF.InfoVenda.DadosCliente.CodCli = item["CODCLIENTE"].ToInt32();

                    // Non-fiscal sales get fixed values: no comanda, TipoVda 0 and no commission
                    // discount, whatever the row holds.
                    vdaCNF.InfoVenda.CodComanda = 0;
                    vdaCNF.InfoVenda.TipoVda = 0;
                    vdaCNF.InfoVenda.PercDescComissao = 0;

                    vdaCNF.InfoCaixa.CodLoja = item["CODLOJA"].ToInt32();
                    vdaCNF.InfoCaixa.CodMovimento = 100;
                    vdaCNF.InfoCaixa.CodOper = item["CODOPERADOR"].ToInt32();
                    vdaCNF.InfoCaixa.nomeOper = item["NOMEOPERADOR"].AsString();
                    vdaCNF.InfoCaixa.PDV = item["CODPDV"].ToInt32();
                    vdaCNF.InfoCaixa.Coo = item["COO"].ToInt32();
                    vdaCNF.InfoCaixa.DtHrAtual = item["DTEMISSAO"].ToDateTime();
                    vdaCNF.InfoCaixa.DtMovto = item["DTMOVTO"].ToDateTime();
                    vdaCNF.InfoCaixa.ModeloEcf = item["MODELOECF"].AsString();
                    vdaCNF.InfoCaixa.NumeroSerieEcf = item["NUMSERIEECF"].AsString();

                    vdaCNF.Valores.TotalAcrescimo = item["VLRACRES"].ToDecimal();
                    vdaCNF.Valores.Compra = item["VLRCOMPRA"].ToDecimal();
                    vdaCNF.Valores.TotalDesconto = item["VLRDESC"].ToDecimal();
                    vdaCNF.Valores.Pago = item["VLRPAGO"].ToDecimal();
                    vdaCNF.Valores.Pagar = item["VLRTOTAL"].ToDecimal();
                    vdaCNF.Valores.Troco = item["VLRTROCO"].ToDecimal();

                    if (ds.Tables["itens"].Rows.Count > 0)
                    {
                        // Same per-sale matching in memory as the other result sets. The
                        // isnull(...,-1) on id_cnf keeps Field<int> from meeting DBNull.
                        var dItem = from f in ds.Tables["itens"].AsEnumerable()
                                    where f.Field<int>("id_cnf") == id_venda
                                    select f;

                        DataTable dtItens = new DataTable();

                        if (dItem.Count() > 0)
                        {
                            dtItens = dItem.CopyToDataTable();
                            foreach (DataRow itemEst in dtItens.Rows)
                            {
                                Prod prodEst = new Prod();

                                prodEst.Ativo = !itemEst["CANCELADO"].ToBool();
                                prodEst.DtHrAtual = itemEst["DTEMISSAO"].ToDateTime();

                                prodEst.VlrTotal = itemEst["VLRTOTAL"].ToDecimal();
                                prodEst.VlrVenda = itemEst["VLRVENDA"].ToDecimal();
                                prodEst.Desconto.Value = itemEst["VLRDESC"].ToDecimal();
                                prodEst.Acrescimo.Value = itemEst["VLRACRES"].ToDecimal();

                                vdaCNF.ItensCupom.Add(prodEst);
                            }
                        }
                    }

                    if (ds.Tables["formas"].Rows.Count > 0)
                    {
                        var dFormas = from f in ds.Tables["formas"].AsEnumerable()
                                      where f.Field<int>("id_cnf") == id_venda
                                      select f;

                        DataTable dtFormas = new DataTable();

                        if (dFormas.Count() > 0)
                        {
                            dtFormas = dFormas.CopyToDataTable();
                            foreach (DataRow itemForma in dtFormas.Rows)
                            {
                                _FormaPGTO forma = new _FormaPGTO();

                                forma.CodForma = itemForma["CODFORMA"].ToInt32();
                                // Here the administradora comes straight from the payment row,
                                // without the name matching that VincularAdministradora does for
                                // fiscal sales.
                                forma.IDAdministradora = itemForma["CODADMINISTRADORA"].ToInt32();
                                forma.IDCondicao = itemForma["CODCONDICAO"].ToInt32();
                                forma.TaxaForma = itemForma["TAXA"].ToDecimal();
                                forma.ValorForma = itemForma["VALOR"].ToDecimal();
                                forma.EscrituraEFDICMS = itemForma["ESCRITURA_EFD_ICMS"].AsString();

                                vdaCNF.FormasList.Add(forma);
                            }
                        }
                    }

                    if (ds.Tables["financeiro"].Rows.Count > 0)
                    {
                        var dFinanc = from f in ds.Tables["financeiro"].AsEnumerable()
                                      where f.Field<int>("id_cnf") == id_venda
                                      select f;

                        DataTable dtFinanc = new DataTable();

                        if (dFinanc.Count() > 0)
                        {
                            dtFinanc = dFinanc.CopyToDataTable();
                            foreach (DataRow itemFinanceiro in dtFinanc.Rows)
                            {
                                _Financeiro financ = new _Financeiro();

                                financ.Aberto = itemFinanceiro["ABERTO"].ToBool();
                                financ.Agencia = itemFinanceiro["AGENCIA"].AsString();
                                financ.Banco = itemFinanceiro["BANCO"].ToInt32();
                                financ.IDAdministradora = itemFinanceiro["CODADMINISTRADORA"].ToInt32();
                                financ.CodFormaPgto = itemFinanceiro["CODFORMAPGTO"].ToInt32();
                                // A title with TIPO_TRANSACAO "C" is booked to cash with supplier
                                // 0. Any other value is booked to bank with the row's supplier id.
                                financ.CodForn = itemFinanceiro["TIPO_TRANSACAO"].AsString() == "C" ? 0 : itemFinanceiro["CODFORNECEDOR"].ToInt32();
                                financ.DtVenc = itemFinanceiro["DTVENCIMENTO"].ToDateTime();
                                financ.TipoTrans = itemFinanceiro["TIPO_TRANSACAO"].AsString() == "C" ? _Financeiro._TipoTrans.Caixa : _Financeiro._TipoTrans.Banco;
                                financ.VlrTit = itemFinanceiro["VLRTITULO"].ToDecimal();
                                financ.NrCheque = itemFinanceiro["NRCHEQUE"].AsString();
                                financ.CtCorrente = itemFinanceiro["CTACORRENTE"].AsString();

                                vdaCNF.FinancList.Add(financ);
                            }
                        }
                    }

                    listaVendas.Add(vdaCNF);
                }
            }
            catch (Exception ex)
            {
                GravaLog("Erro na recuperação dos dados de venda.\n" + ex.Message);
                // Rethrown after logging, so the caller sees the failure; sales added before the
                // error remain in listaVendas.
                throw ex;
            }
        }
        #endregion Metodos de vendas

        #region Metodos De Fechamento
        /// <summary>
        /// Builds one VendaPDV per opening. The query starts from exp_pdv_suprimento and keeps only
        /// the supplies that an exp_pdv_abertura_caixa row points to. Supply payment rows are
        /// left-joined, so an opening whose supply has two payment rows comes back twice with the
        /// same ID.
        /// </summary>
        private void RecuperarAberturasCaixa(DateTime dtUltimoProcesso, ref List<VendaPDV> listaAberturas)
        {
            try
            {
                StringBuilder sbSql = new StringBuilder();
                sbSql.Append("select abr.id_pdv_abertura_caixa, ppdv.PDV_LOJA, ppdv.PDV, oper.CODOPER, ");
                sbSql.Append("sup.datahora_emissao, sup.data_movto, vlr_total, ");
                sbSql.Append("f.CODFORMA, f.DESCRICAO, supp.valor ");
                sbSql.Append("from exp_pdv_suprimento sup ");
                sbSql.Append("left join ").Append(BdSolusComplemento);
                sbSql.AppendLine("exp_pdv_abertura_caixa abr on abr.id_pdv_suprimento = sup.id_pdv_suprimento ");
                sbSql.Append("left join ").Append(BdSolusComplemento);
                sbSql.AppendLine("imp_cad_operador_caixa op on op.id_operador = abr.id_operador_caixa  ");
                sbSql.Append("left join ").Append(BdSolusComplemento);
                sbSql.AppendLine("imp_cad_pdv pdv on pdv.cod_pdv = sup.cod_pdv ");
                sbSql.Append("left join ").Append(BdExternoComplemento);
                sbSql.AppendLine("CDOPERADORES oper on oper.CODOPER = op.id_operador ");
                sbSql.Append("left join ").Append(BdExternoComplemento);
                sbSql.AppendLine("PARAM_PDV ppdv on ppdv.PDV = pdv.cod_pdv ");
                sbSql.Append("left join ").Append(BdSolusComplemento);
                sbSql.AppendLine("exp_pdv_suprimento_pgto supp on sup.id_pdv_suprimento = supp.id_pdv_suprimento ");
                sbSql.Append("left join ").Append(BdSolusComplemento);
                sbSql.AppendLine("imp_cad_forma_pgto fp on fp.id_forma_pgto = supp.id_forma_pgto ");
                sbSql.Append("left join ").Append(BdExternoComplemento);
                sbSql.AppendLine("CDFORMAPGTO f on f.CODFORMA = fp.id_forma_pgto ");
                // This filter is the opposite of the one in RecuperarSuprimentos: rows with an
                // opening here, rows without one there, so each supply lands in exactly one of the
                // two steps.
                sbSql.AppendLine("where isnull(abr.id_pdv_abertura_caixa, -1) != -1 ");
                sbSql.Append(" order by abr.cod_pdv, abr.data_movto, abr.datahora_emissao, abr.id_pdv_abertura_caixa ");

                DataTable dtAberturas = _dbConnSolus.GetDataTable(sbSql.AsString());

                foreach (DataRow item in dtAberturas.Rows)
                {
                    VendaPDV VDA = new VendaPDV();
                    VDA.Start();
                    VDA.ID = item["id_pdv_abertura_caixa"].ToInt32();
                    // Replacing InfoVenda discards what Start put there, such as ModeloDoc "2D",
                    // so TipoVda is set to 1 again on the fresh object.
                    VDA.InfoVenda = new _InfoVenda();
                    VDA.InfoVenda.TipoVda = 1;

                    VDA.InfoCaixa.CodLoja = item["PDV_LOJA"].ToInt32();
                    VDA.InfoCaixa.PDV = item["PDV"].ToInt32();
                    VDA.InfoCaixa.CodOper = item["CODOPER"].ToInt32();
                    // COO 0 overrides the 1 set by Start; openings are written with COO 0.
                    VDA.InfoCaixa.Coo = 0;
                    VDA.InfoCaixa.DtHrAtual = item["datahora_emissao"].ToDateTime();
                    VDA.InfoCaixa.DtMovto = item["data_movto"].ToDateTime();
                    VDA.InfoCaixa.CodMovimento = 101;

                    // Pagar and Pago both take the supply total, so the written record shows the
                    // opening amount as fully paid.
                    VDA.Valores.Pagar = item["vlr_total"].ToDecimal();
                    VDA.Valores.Pago = item["vlr_total"].ToDecimal();

                    listaAberturas.Add(VDA);
                }
            }
            catch (Exception ex)
            {
                GravaLog("Erro na recuperação dos dados de aberturas de caixa.\n" + ex.Message);
            }
        }

        /// <summary>
        /// Same query shape as the openings, but for supplies with no opening row. Here the
        /// operator comes from the supply itself rather than from an opening.
        /// </summary>
        private void RecuperarSuprimentos(DateTime dtUltimoProcesso, ref List<VendaPDV> listaSuprimentos)
        {
            try
            {
                StringBuilder sbSql = new StringBuilder();
                sbSql.Append("select sup.id_pdv_suprimento, ppdv.PDV_LOJA, ppdv.PDV, oper.CODOPER, ");
                sbSql.Append("sup.datahora_emissao, sup.data_movto, vlr_total, ");
                sbSql.Append("f.CODFORMA, f.DESCRICAO, supp.valor ");
                sbSql.Append("from exp_pdv_suprimento sup ");
                sbSql.Append("left join ").Append(BdSolusComplemento);
                sbSql.AppendLine("exp_pdv_abertura_caixa abr on abr.id_pdv_suprimento = sup.id_pdv_suprimento ");
                sbSql.Append("left join ").Append(BdSolusComplemento);
                sbSql.AppendLine("imp_cad_operador_caixa op on op.id_operador = sup.id_operador_caixa ");
                sbSql.Append("left join ").Append(BdSolusComplemento);
                sbSql.AppendLine("imp_cad_pdv pdv on pdv.cod_pdv = sup.cod_pdv ");
                sbSql.Append("left join ").Append(BdExternoComplemento);
                sbSql.AppendLine("CDOPERADORES oper on oper.CODOPER = op.id_operador ");
                sbSql.Append("left join ").Append(BdExternoComplemento);
                sbSql.AppendLine("PARAM_PDV ppdv on ppdv.PDV = pdv.cod_pdv ");
                sbSql.Append("left join ").Append(BdSolusComplemento);
                sbSql.AppendLine("exp_pdv_suprimento_pgto supp on sup.id_pdv_suprimento = supp.id_pdv_suprimento ");
                sbSql.Append("left join ").Append(BdSolusComplemento);
                sbSql.AppendLine("imp_cad_forma_pgto fp on fp.id_forma_pgto = supp.id_forma_pgto ");
                sbSql.Append("left join ").Append(BdExternoComplemento);
                sbSql.AppendLine("CDFORMAPGTO f on f.CODFORMA = fp.id_forma_pgto ");
                sbSql.AppendLine("where isnull(abr.id_pdv_abertura_caixa, -1) = -1 ");
                sbSql.AppendLine("order by  sup.cod_pdv, sup.data_movto, sup.datahora_emissao, sup.id_pdv_suprimento ");
                DataTable dtSuprimento = _dbConnSolus.GetDataTable(sbSql.AsString());
                foreach (DataRow item in dtSuprimento.Rows)
                {
                    VendaPDV VDA = new VendaPDV();
                    VDA.Start();
                    VDA.ID = item["id_pdv_suprimento"].ToInt32();
                    VDA.InfoVenda = new _InfoVenda();
                    VDA.InfoVenda.TipoVda = 1;

                    VDA.InfoCaixa.CodLoja = item["PDV_LOJA"].ToInt32();
                    VDA.InfoCaixa.PDV = item["PDV"].ToInt32();
                    VDA.InfoCaixa.CodOper = item["CODOPER"].ToInt32();
                    VDA.InfoCaixa.Coo = 0;
                    VDA.InfoCaixa.DtHrAtual = item["datahora_emissao"].ToDateTime();
                    VDA.InfoCaixa.DtMovto = item["data_movto"].ToDateTime();
                    VDA.InfoCaixa.CodMovimento = 103;

                    VDA.Valores.Pagar = item["vlr_total"].ToDecimal();
                    VDA.Valores.Pago = item["vlr_total"].ToDecimal();

                    // One payment entry is attached per joined row, so the block below always runs
                    // and fills that entry from this row's payment columns.
                    VDA.FormasList.Add(new _FormaPGTO());

                    if (VDA.FormasList.Count > 0)
                    {
                        VDA.FormasList[0].CodForma = item["PDV_LOJA"].ToInt32();
                        VDA.FormasList[0].Descricao = item["DESCRICAO"].AsString();
                        // ValorForma, ValorPago and ValorPagar all take the same payment value,
                        // while the header Pagar and Pago hold the supply total. Payment rows of
                        // 50.00 and 30.00 for a total of 80.00 produce two records with header
                        // 80.00, one carrying 50.00 and the other 30.00.
                        VDA.FormasList[0].ValorForma = item["valor"].ToDecimal();
                        VDA.FormasList[0].ValorPago = item["valor"].ToDecimal();
                        VDA.FormasList[0].ValorPagar = item["valor"].ToDecimal();
                    }

                    listaSuprimentos.Add(VDA);
                }
            }
            catch (Exception ex)
            {
                GravaLog("Erro na recuperação dos dados de suprimentos.\n" + ex.Message);
            }
        }

        /// <summary>
        /// Reads every withdrawal, with no WHERE clause, as one record per withdrawal payment row.
        /// Each record gets CodMovimento 102, and its free-text obs goes into Observacoes.
        /// </summary>
        private void RecuperarSangrias(DateTime dtUltimoProcesso, ref List<VendaPDV> listaSangrias)
        {
            try
            {
                StringBuilder sbSql = new StringBuilder();
                sbSql.Append("select sup.id_pdv_sangria, ppdv.PDV_LOJA, ppdv.PDV, oper.CODOPER, ");
                sbSql.Append("sup.datahora_emissao, sup.data_movto, vlr_total, ");
                sbSql.Append("f.CODFORMA, f.DESCRICAO, supp.valor, sup.obs ");
                sbSql.Append("from exp_pdv_sangria sup ");
                sbSql.Append("left join ").Append(BdSolusComplemento);
                sbSql.AppendLine("imp_cad_operador_caixa op on op.id_operador = sup.id_operador_caixa ");
                sbSql.Append("left join ").Append(BdSolusComplemento);
                sbSql.AppendLine("imp_cad_pdv pdv on pdv.cod_pdv = sup.cod_pdv ");
                sbSql.Append("left join ").Append(BdExternoComplemento);
                sbSql.AppendLine("CDOPERADORES oper on oper.CODOPER = op.id_operador ");
                sbSql.Append("left join ").Append(BdExternoComplemento);
                sbSql.AppendLine("PARAM_PDV ppdv on ppdv.PDV = pdv.cod_pdv ");
                sbSql.Append("left join ").Append(BdSolusComplemento);
                sbSql.AppendLine("exp_pdv_sangria_pgto supp on sup.id_pdv_sangria = supp.id_pdv_sangria ");
                sbSql.Append("left join ").Append(BdSolusComplemento);
                sbSql.AppendLine("imp_cad_forma_pgto fp on fp.id_forma_pgto = supp.id_forma_pgto ");
                sbSql.Append("left join ").Append(BdExternoComplemento);
                sbSql.AppendLine("CDFORMAPGTO f on f.CODFORMA = fp.id_forma_pgto ");
                sbSql.Append(" order by  sup.cod_pdv, sup.data_movto, sup.datahora_emissao, sup.id_pdv_sangria");

                string sql = sbSql.AsString();

                DataTable dtSangria = _dbConnSolus.GetDataTable(sql);

                foreach (DataRow item in dtSangria.Rows)
                {
                    VendaPDV VDA = new VendaPDV();
                    VDA.Start();
                    VDA.ID = item["id_pdv_sangria"].ToInt32();
                    VDA.InfoVenda = new _InfoVenda();
                    VDA.InfoVenda.TipoVda = 1;

                    VDA.InfoCaixa.CodLoja = item["PDV_LOJA"].ToInt32();
                    VDA.InfoCaixa.PDV = item["PDV"].ToInt32();
                    VDA.InfoCaixa.CodOper = item["CODOPER"].ToInt32();
                    VDA.InfoCaixa.Coo = 0;
                    VDA.InfoCaixa.DtHrAtual = item["datahora_emissao"].ToDateTime();
                    VDA.InfoCaixa.DtMovto = item["data_movto"].ToDateTime();
                    VDA.InfoCaixa.CodMovimento = 102;

                    VDA.Valores.Pagar = item["vlr_total"].ToDecimal();
                    VDA.Valores.Pago = item["vlr_total"].ToDecimal();
                    VDA.Observacoes.Observacao = ConvertType.ToString(item["obs"]);

                    VDA.FormasList.Add(new _FormaPGTO());

                    VDA.Observacoes.Observacao = item["obs"].AsString();

                    if (VDA.FormasList.Count > 0)
                    {
                        VDA.FormasList[0].CodForma = item["PDV_LOJA"].ToInt32();
                        VDA.FormasList[0].Descricao = item["DESCRICAO"].AsString();
                        VDA.FormasList[0].ValorForma = item["valor"].ToDecimal();
                        VDA.FormasList[0].ValorPago = item["valor"].ToDecimal();
                        VDA.FormasList[0].ValorPagar = item["valor"].ToDecimal();
                    }

                    listaSangrias.Add(VDA);
                }
            }
            catch (Exception ex)
            {
                GravaLog("Erro na recuperação dos dados de sangrias.\n" + ex.Message);
            }
        }
        #endregion Metodos De Fechamento

        #region Recarga de celular
        /// <summary>
        /// A non-fiscal sale becomes a top-up record when at least one of its items has totalizador
        /// 'RECARGA'; the inner join drops every other sale. Neither SELECT filters by date. The
        /// payment SELECT returns all non-fiscal payments, and they are matched to sales in memory
        /// by id_cnf.
        /// </summary>
        private void RecuperarRecargasCelular(DateTime dtUltimoProcesso, ref List<VendaPDV> listaRecargas)
        {
            try
            {
                StringBuilder sbSql = new StringBuilder();
                sbSql.AppendLine("select cf.id_pdv_venda_cnf as id_cnf,");
                sbSql.AppendLine("cf.cancelado as CANCELADO, c_a.CODCLI as CODCLIENTE,");
                sbSql.AppendLine("c_a.CNPJ as CLI_CNPJ, c_a.CPF as CLI_CPF,cf.coo as COO,");
                sbSql.AppendLine("c_a.RAZAOSOCIAL as CLI_NOME,pdv_a.PDV_LOJA as CODLOJA,");
                sbSql.AppendLine("op_a.NOME as NOMEOPERADOR,op_a.CODOPER as CODOPERADOR, ");
                sbSql.AppendLine("pdv_a.PDV as CODPDV,cf.datahora_emissao as DTEMISSAO,");
                sbSql.AppendLine("cf.data_movto as DTMOVTO,cf.vlr_subtotal as VLRCOMPRA,cf.vlr_total as VLRTOTAL,");
                sbSql.AppendLine("cf.vlr_acrescimo as VLRACRES,cf.vlr_desconto as VLRDESC,");
                sbSql.AppendLine("cf.vlr_total as VLRACRES,SUM(cfp.vlr_recebido) as VLRPAGO,");
                sbSql.AppendLine("SUM(cfp.vlr_troco) as VLRTROCO,ecf_a.MODELO as MODELOECF,");
                sbSql.AppendLine("cf.num_serie_ecf as NUMSERIEECF,e_a.REGIME_TRIBUTACAO,");
                sbSql.AppendLine("e_a.REGIME_INCIDENCIA,e_a.ALIQIMPCFSN ");
                sbSql.AppendLine("from exp_pdv_venda_cnf cf ");
                sbSql.Append("inner join ").Append(BdSolusComplemento);
                sbSql.AppendLine("exp_pdv_venda_cnf_item cfi on cf.id_pdv_venda_cnf = cfi.id_pdv_venda_cnf and cfi.totalizador = 'RECARGA'");
                sbSql.Append("left join ").Append(BdSolusComplemento);
                sbSql.AppendLine("exp_pdv_venda_cnf_pgto cfp on cf.id_pdv_venda_cnf = cfp.id_pdv_venda_cnf ");
                sbSql.Append("left join ").Append(BdSolusComplemento);
                sbSql.AppendLine("imp_cad_cliente c on c.id_cliente = cf.id_cliente ");
                sbSql.Append("left join ").Append(BdSolusComplemento);
                sbSql.AppendLine("imp_cad_operador_caixa op on op.id_operador = cf.id_operador_caixa ");
                sbSql.Append("left join ").Append(BdSolusComplemento);
                sbSql.AppendLine("imp_cad_empresa e on e.id_empresa = cf.id_empresa ");
                sbSql.Append("left join ").Append(BdExternoComplemento);
                sbSql.AppendLine("CDCLIENTES c_a on c_a.CODCLI = c.id_cliente ");
                sbSql.Append("left join ").Append(BdExternoComplemento);
                sbSql.AppendLine("PARAM_PDV pdv_a on pdv_a.PDV = cf.cod_pdv ");
                sbSql.Append("left join ").Append(BdExternoComplemento);
                sbSql.AppendLine("CDOPERADORES op_a on op.id_operador = op_a.CODOPER ");
                sbSql.Append("left join ").Append(BdExternoComplemento);
                sbSql.AppendLine("CDECFS ecf_a on ecf_a.IDECF = pdv_a.IDECF ");
                sbSql.Append("left join ").Append(BdExternoComplemento);
                sbSql.AppendLine("EMPRESA e_a on e_a.CODLOJA = e.id_empresa ");
                sbSql.AppendLine("group by ");
                sbSql.AppendLine("cf.id_pdv_venda_cnf, cf.cancelado, c_a.CNPJ,  c_a.CPF, c_a.RAZAOSOCIAL, c_a.CODCLI,");
                sbSql.AppendLine("pdv_a.PDV_LOJA, op_a.NOME, op_a.CODOPER, pdv_a.PDV, cf.coo, cf.datahora_emissao,");
                sbSql.AppendLine("cf.data_movto, cf.vlr_subtotal, cf.vlr_acrescimo, cf.vlr_desconto, cf.vlr_total,");
                sbSql.AppendLine("ecf_a.MODELO, cf.num_serie_ecf, e_a.REGIME_TRIBUTACAO, e_a.REGIME_INCIDENCIA,");
                sbSql.AppendLine("e_a.ALIQIMPCFSN; ");
                sbSql.AppendLine("select isnull(cf.id_pdv_venda_cnf, -1) as id_cnf");
                sbSql.AppendLine(",a.id_administradora as CODADMINISTRADORA");
                sbSql.AppendLine(",cp.id_cond_pgto as CODCONDICAO");
                sbSql.AppendLine(",fp.id_forma_pgto as CODFORMA");
                sbSql.AppendLine(",fp.vlr_taxa_pgto as TAXA");
                sbSql.AppendLine(",cfp.vlr_pago as VALOR,a_a.ESCRITURA_EFD_ICMS ");
                sbSql.AppendLine("from exp_pdv_venda_cnf_pgto cfp ");
                sbSql.Append("left join ").Append(BdSolusComplemento);
                sbSql.AppendLine("exp_pdv_venda_cnf cf on cf.id_pdv_venda_cnf = cfp.id_pdv_venda_cnf ");
                sbSql.Append("left join ").Append(BdSolusComplemento);
                sbSql.AppendLine("exp_pdv_venda_cnf_pgto_cond cfpc on cfpc.id_pdv_venda_cnf = cf.id_pdv_venda_cnf ");
                sbSql.Append("left join ").Append(BdSolusComplemento);
                sbSql.AppendLine("imp_cad_administradora a on a.id_administradora = cfp.id_administradora ");
                sbSql.Append("left join ").Append(BdSolusComplemento);
                sbSql.AppendLine("imp_cad_forma_pgto fp on fp.id_forma_pgto = cfp.id_forma_pgto ");
                sbSql.Append("left join ").Append(BdSolusComplemento);
                sbSql.AppendLine("imp_cad_cond_pgto cp on cp.id_cond_pgto = cfpc.id_pdv_venda_cnf_pgto_cond ");
                sbSql.Append("left join ").Append(BdExternoComplemento);
                sbSql.AppendLine("CDADMINISTRADORAS a_a on a_a.CODADMINISTRADORA = a.id_administradora ");

                var ds = _dbConnSolus.GetDataSet(sbSql.AsString());
                // Only two result sets here, named vendas and formas by position.
                ds.Tables[0].TableName = "vendas";
                ds.Tables[1].TableName = "formas";

                foreach (DataRow item in ds.Tables["vendas"].Rows)
                {
                    VendaPDV vdaCNF = new VendaPDV();
                    vdaCNF.Start();
                    int id_venda = item["id_cnf"].ToInt32();
                    vdaCNF.ID = id_venda;
                    vdaCNF.Cancelado = item["CANCELADO"].ToBool();
                    vdaCNF.Regime_Incidencia_Empresa = item["REGIME_INCIDENCIA"].AsString();
                    vdaCNF.Regime_Tributacao_Empresa = item["REGIME_TRIBUTACAO"].AsString();
                    vdaCNF.AliqImpCFSN_Empresa = item["ALIQIMPCFSN"].ToDecimal();

                    vdaCNF.InfoVenda.DadosCliente.CNPJ = item["CLI_CNPJ"].AsString();
                    vdaCNF.InfoVenda.DadosCliente.CPF = item["CLI_CPF"].AsString();
                    vdaCNF.InfoVenda.DadosCliente.RazaoSocial = item["CLI_NOME"].AsString();
                    vdaCNF.InfoVenda.DadosCliente.CodCli = item["CODCLIENTE"].ToInt32();

                    vdaCNF.InfoVenda.CodComanda = 0;
                    // Top-ups are written with TipoVda 1 and CodMovimento 110. Plain non-fiscal
                    // sales in RecuperarVendasNaoFiscais use TipoVda 0 and CodMovimento 100.
                    vdaCNF.InfoVenda.TipoVda = 1;
                    vdaCNF.InfoVenda.PercDescComissao = 0;

                    vdaCNF.InfoCaixa.CodLoja = item["CODLOJA"].ToInt32();
                    vdaCNF.InfoCaixa.CodMovimento = 110;
                    vdaCNF.InfoCaixa.CodOper = item["CODOPERADOR"].ToInt32();
                    vdaCNF.InfoCaixa.nomeOper = item["NOMEOPERADOR"].AsString();
                    vdaCNF.InfoCaixa.PDV = item["CODPDV"].ToInt32();
                    vdaCNF.InfoCaixa.Coo = item["COO"].ToInt32();
                    vdaCNF.InfoCaixa.DtHrAtual = item["DTEMISSAO"].ToDateTime();
                    vdaCNF.InfoCaixa.DtMovto = item["DTMOVTO"].ToDateTime();
                    // ECF model and serial are copied only when the sale itself carries
                    // num_serie_ecf; otherwise both are left unassigned here.
                    if (item["NUMSERIEECF"].AsString().IsNotNullOrEmpty())
                    {
                        vdaCNF.InfoCaixa.ModeloEcf = item["MODELOECF"].AsString();
                        vdaCNF.InfoCaixa.NumeroSerieEcf = item["NUMSERIEECF"].AsString();
                    }
                    vdaCNF.Valores.TotalAcrescimo = item["VLRACRES"].ToDecimal();
                    vdaCNF.Valores.Compra = item["VLRCOMPRA"].ToDecimal();
                    vdaCNF.Valores.TotalDesconto = item["VLRDESC"].ToDecimal();
                    vdaCNF.Valores.Pago = item["VLRPAGO"].ToDecimal();
                    vdaCNF.Valores.Pagar = item["VLRTOTAL"].ToDecimal();
                    vdaCNF.Valores.Troco = item["VLRTROCO"].ToDecimal();

                    if (ds.Tables["formas"].Rows.Count > 0)
                    {
                        // Field<int> needs a non-null id_cnf, which the isnull(...,-1) in the
                        // payment SELECT guarantees.
                        var dFormas = from f in ds.Tables["formas"].AsEnumerable()
                                      where f.Field<int>("id_cnf") == id_venda
                                      select f;

                        DataTable dtFormas = new DataTable();

                        if (dFormas.Count() > 0)
                        {
                            dtFormas = dFormas.CopyToDataTable();
                            foreach (DataRow itemForma in dtFormas.Rows)
                            {
                                _FormaPGTO forma = new _FormaPGTO();

                                forma.CodForma = itemForma["CODFORMA"].ToInt32();
                                forma.IDAdministradora = itemForma["CODADMINISTRADORA"].ToInt32();
                                forma.IDCondicao = itemForma["CODCONDICAO"].ToInt32();
                                forma.TaxaForma = itemForma["TAXA"].ToDecimal();
                                forma.ValorForma = itemForma["VALOR"].ToDecimal();
                                forma.EscrituraEFDICMS = itemForma["ESCRITURA_EFD_ICMS"].AsString();

                                vdaCNF.FormasList.Add(forma);
                            }
                        }
                    }

                    listaRecargas.Add(vdaCNF);
                }
            }
            catch (Exception ex)
            {
                GravaLog("Erro na recuperação dos dados de recarga de celular.\n" + ex.Message);
                // Rethrown after logging. GerarVdaRecargas does not catch it, so it ends the whole
                // Exportar run at this step.
                throw ex;
            }
        }
        #endregion Recarga de celular

        #region Metodos De Fechamento
        /// <summary>
        /// Writes two files per closing. The FEC file is keyed by idPDV, and a VDA file for the
        /// embedded sale-like record is keyed by the PDV number plus "_FEC"; PDV 3 gives "3_FEC".
        /// With three pauses per closing, each closing takes at least 1.05 s. A success leaves no
        /// trace, each failed half is logged on its own, and the closing is not flagged in the
        /// database.
        /// </summary>
        public void GerarArquivosFec(DateTime dtUltimoProcesso)
        {
            List<FechamentoCaixa> lstFec = new List<FechamentoCaixa>();
            RecuperarFechamentosCaixa(dtUltimoProcesso, ref lstFec);

            foreach (FechamentoCaixa FEC in lstFec)
            {
                bool blnGerouFec = false;
                bool blnGerouVda = false;
                Aguardar();
                blnGerouFec = Serializar.FEC(FEC.idPDV.AsString(), FEC);
                Aguardar();
                blnGerouVda = Serializar.VDA(FEC.VDA.InfoCaixa.PDV.AsString() + "_FEC", FEC.VDA);

                Aguardar();

                if (blnGerouFec && blnGerouVda)
                {
                }
                else
                {
                    if (!blnGerouFec) Globals.Log("Não foi possível gerar o arquivo *.FEC de fechamento de caixa '" + FEC.ID.ToString() + "'.");
                    if (!blnGerouVda) Globals.Log("Não foi possível gerar o arquivo *.VDA de fechamento de caixa '" + FEC.ID.ToString() + "'.");
                }
            }
        }

        /// <summary>
        /// Loads closings with four SELECTs in one batch: headers (fec.* plus external PDV and
        /// operator), payment-form totals, product counts and closing-type counts. The child sets
        /// are not filtered by closing, so each closing's rows are picked from the full tables in
        /// memory by id_pdv_fech_caixa.
        /// </summary>
        private void RecuperarFechamentosCaixa(DateTime dtUltimoProcesso, ref List<FechamentoCaixa> listaFechamentos)
        {
            try
            {
                StringBuilder sbSql = new StringBuilder();

                // fec.* returns every closing column. The reads below use names such as
                // vlr_total_suprimento, vlr_abertura and vlr_total_venda, so renaming a column in
                // exp_pdv_fech_caixa breaks them at run time.
                sbSql.AppendLine("select fec.*, pdv_a.PDV, pdv_a.PDV_LOJA, oper.CODOPER ");
                sbSql.AppendLine("from exp_pdv_fech_caixa fec ");
                sbSql.Append("left join ").Append(BdSolusComplemento);
                sbSql.AppendLine("imp_cad_operador_caixa op on fec.id_operador_caixa = op.id_operador ");
                sbSql.Append("left join ").Append(BdSolusComplemento);
                sbSql.AppendLine("imp_cad_pdv pdv on pdv.cod_pdv = fec.cod_pdv ");
                sbSql.Append("left join ").Append(BdExternoComplemento);
                sbSql.AppendLine("CDOPERADORES oper on oper.CODOPER = op.id_operador ");
                sbSql.Append("left join ").Append(BdExternoComplemento);
                sbSql.AppendLine("PARAM_PDV pdv_a on pdv_a.PDV = pdv.cod_pdv ");
                sbSql.Append(" order by  fec.cod_pdv, fec.data_movto, fec.datahora_emissao, fec.id_pdv_fech_caixa ");
                sbSql.AppendLine("select fec_p.id_pdv_fech_caixa, f_a.CODFORMA, f_a.DESCRICAO, fec_p.vlr_calculado,");
                // vlr_suprimento comes from the closing header, so every payment row of one
                // closing repeats the same supply total.
                sbSql.AppendLine("fec_p.vlr_informado, fec_p.vlr_recarga, fec_p.vlr_sangria, fec.vlr_total_suprimento as vlr_suprimento");
                sbSql.AppendLine("from exp_pdv_fech_caixa_pgto fec_p ");
                sbSql.Append("join ").Append(BdSolusComplemento);
                sbSql.AppendLine("exp_pdv_fech_caixa fec on fec.id_pdv_fech_caixa = fec_p.id_pdv_fech_caixa ");
                sbSql.Append("left join ").Append(BdSolusComplemento);
                sbSql.AppendLine("imp_cad_forma_pgto fp on fp.id_forma_pgto = fec_p.id_forma_pgto ");
                sbSql.Append("left join ").Append(BdExternoComplemento);
                sbSql.AppendLine("CDFORMAPGTO f_a on f_a.CODFORMA = fp.id_forma_pgto ");
                sbSql.Append(" order by  fec.cod_pdv, fec.data_movto, fec_p.datahora_emissao,fec_p.id_pdv_fech_caixa ,fec_p.id_pdv_fech_caixa_pgto ");
                sbSql.AppendLine("select fec_p.id_pdv_fech_caixa, fec_p.qtde_calculado, fec_p.qtde_informado, ");
                // The literal tipo column marks where each count comes from: 'P' for products
                // here, 'T' for closing types in the next SELECT. Both SELECTs share the ID,
                // CODIGO, DESCRICAO, qtde and tipo columns, so one loop can read either.
                sbSql.AppendLine("p_a.CODPROD as ID, p_a.CODBARRA as CODIGO, p_a.DESCRICAO, 'P' as tipo ");
                sbSql.AppendLine("from exp_pdv_fech_caixa_produto fec_p ");
                sbSql.Append("left join ").Append(BdSolusComplemento);
                sbSql.AppendLine("exp_pdv_fech_caixa fec on fec.id_pdv_fech_caixa = fec_p.id_pdv_fech_caixa ");
                sbSql.Append("left join ").Append(BdSolusComplemento);
                sbSql.AppendLine("imp_cad_produto p on p.id_produto = fec_p.id_produto ");
                sbSql.Append("left join ").Append(BdExternoComplemento);
                sbSql.AppendLine("CDPRODUTOS p_a on p_a.CODPROD = p.id_produto ");
                sbSql.AppendLine("select tf_a.IDTIPOFECHAMENTO as ID, tf_a.IDTIPOFECHAMENTO as CODIGO, tf_a.DESCRICAO, 'T' as tipo, ");
                sbSql.AppendLine("fec_t.id_pdv_fech_caixa, fec_t.qtde_calculado, fec_t.qtde_informado ");
                sbSql.AppendLine("from exp_pdv_fech_caixa_tipo fec_t ");
                sbSql.Append("left join ").Append(BdSolusComplemento);
                sbSql.AppendLine("exp_pdv_fech_caixa fec on fec.id_pdv_fech_caixa = fec_t.id_pdv_fech_caixa ");
                sbSql.Append("left join ").Append(BdExternoComplemento);
                sbSql.AppendLine("CDTIPOFECHAMENTO tf_a on tf_a.IDTIPOFECHAMENTO = fec_t.id_tipo_fech_produto ");

                var ds = _dbConnSolus.GetDataSet(sbSql.AsString());
                ds.Tables[0].TableName = "fechamento";
                ds.Tables[1].TableName = "fech_pgto";
                ds.Tables[2].TableName = "fech_prod";
                ds.Tables[3].TableName = "fech_tipo";

                foreach (DataRow item in ds.Tables["fechamento"].Rows)
                {
                    FechamentoCaixa FEC = new FechamentoCaixa();
                    int id_fec = item["id_pdv_fech_caixa"].ToInt32();
                    FEC.ID = id_fec;
                    FEC.idPDV = item["cod_pdv"].ToInt32();
                    // FEC.VDA is typed as _VendaPDV, so Start here is the base method, not
                    // VendaPDV.Start. The defaults that VendaPDV adds (ModeloDoc "2D", Coo 1,
                    // Serie 1) are therefore not applied.
                    FEC.VDA = new _VendaPDV();
                    FEC.VDA.Start();
                    FEC.VDA.InfoVenda.TipoVda = 1;
                    // PDV_LOJA comes from the external PARAM_PDV join, while PDV is taken from the
                    // Solus cod_pdv column.
                    FEC.VDA.InfoCaixa.CodLoja = item["PDV_LOJA"].ToInt32();
                    FEC.VDA.InfoCaixa.PDV = item["cod_pdv"].ToInt32();
                    FEC.VDA.InfoCaixa.CodOper = item["CODOPER"].ToInt32();
                    FEC.VDA.InfoCaixa.Coo = 0;
                    FEC.VDA.InfoCaixa.DtHrAtual = item["datahora_emissao"].ToDateTime();
                    FEC.VDA.InfoCaixa.DtMovto = item["data_movto"].ToDateTime();
                    FEC.VDA.InfoCaixa.CodMovimento = 104;

                    FEC.CodOperador = item["CODOPER"].ToInt32();
                    FEC.dtFechamento = item["datahora_emissao"].ToDateTime();
                    FEC.dtMovto = item["data_movto"].ToDateTime();
                    FEC.TotalSuprimento = item["vlr_total_suprimento"].ToDecimal();
                    FEC.TotalAbertura = item["vlr_abertura"].ToDecimal();
                    FEC.TotalSangria = item["vlr_total_sangria"].ToDecimal();
                    FEC.TotalContraVale = item["vlr_total_contra_vale"].ToDecimal();

                    FEC.TotalDesconto = item["vlr_total_desconto_venda"].ToDecimal();
                    FEC.TotalAcrescimo = item["vlr_total_acrescimo_venda"].ToDecimal();
                    FEC.TotalCancelados = item["vlr_total_canc_venda"].ToDecimal();
                    FEC.TotalCancelamentoItem = item["vlr_total_canc_item"].ToDecimal();
                    FEC.NrCancelamentos = item["num_total_canc_venda"].ToDecimal();
                    FEC.VlrInfoOperador = item["vlr_informado_caixa"].ToDecimal();
                    FEC.TotalCancelamentoItem = item["vlr_total_canc_item"].ToDecimal();
                    FEC.TotalRecargaCelular = item["vlr_total_recarga_celular"].ToDecimal();

                    if (ds.Tables["fech_pgto"].Rows.Count > 0)
                    {
                        // Formas is created only when the payment set has any rows at all. If that
                        // whole set is empty, Formas stays null for every closing; a closing with
                        // no rows of its own gets an empty list.
                        FEC.Formas = new List<_FormasFechamento>();
                        var dFormas = from f in ds.Tables["fech_pgto"].AsEnumerable()
                                      where f.Field<int>("id_pdv_fech_caixa") == id_fec
                                      select f;

                        if (dFormas.Count() > 0)
                        {
                            DataTable dtFormas = dFormas.CopyToDataTable();
                            foreach (DataRow itemForma in dtFormas.Rows)
                            {
                                _FormasFechamento frmFec = new _FormasFechamento();
                                frmFec.CodForma = itemForma["CODFORMA"].ToInt32();
                                frmFec.Descricao = itemForma["DESCRICAO"].AsString();
                                frmFec.VlrForma = itemForma["vlr_calculado"].ToDecimal();
                                frmFec.VlrInformado = itemForma["vlr_informado"].ToDecimal();
                                frmFec.VlrSangria = itemForma["vlr_sangria"].ToDecimal();
                                frmFec.VlrSuprimento = itemForma["vlr_suprimento"].ToDecimal();
                                frmFec.VlrTotalRecargaForma = itemForma["vlr_recarga"].ToDecimal();
                                // VlrTotalVendaForma reads vlr_total_venda from the closing header
                                // row (item), not from the payment row, so every form of one
                                // closing carries the same sale total.
                                frmFec.VlrTotalVendaForma = item["vlr_total_venda"].ToDecimal();

                                FEC.Formas.Add(frmFec);
                            }
                        }
                    }

                    // ItensFechamento is created when either count table has any rows; otherwise
                    // it stays null.
                    if (ds.Tables["fech_prod"].Rows.Count > 0 || ds.Tables["fech_tipo"].Rows.Count > 0)
                    {
                        FEC.ItensFechamento = new List<_ItemFechamentoCaixa>();

                        var dProdutos = from f in ds.Tables["fech_prod"].AsEnumerable()
                                        where f.Field<int>("id_pdv_fech_caixa") == id_fec
                                        select f;

                        var dOutros = from f in ds.Tables["fech_tipo"].AsEnumerable()
                                      where f.Field<int>("id_pdv_fech_caixa") == id_fec
                                      select f;

                        DataTable dtProdutos = new DataTable();

                        if (dProdutos.Count() > 0)
                        {
                            dtProdutos = dProdutos.CopyToDataTable();
                        }
                        if (dOutros.Count() > 0)
                        {
                            dtProdutos = dOutros.CopyToDataTable();
                        }

                        foreach (DataRow itemOutroProd in dtProdutos.Rows)
                        {
                            _ItemFechamentoCaixa fecProd = new _ItemFechamentoCaixa();
                            fecProd.IDRef = itemOutroProd["ID"].ToInt32();
                            // CODIGO holds a bar code for products and the type id for closing
                            // types, so it is converted to text in both cases.
                            fecProd.Codigo = ConvertType.ToString(itemOutroProd["CODIGO"]);
                            fecProd.QtdVendido = itemOutroProd["qtde_calculado"].ToDecimal();
                            fecProd.QtdInformado = itemOutroProd["qtde_informado"].ToDecimal();
                            fecProd.Descricao = itemOutroProd["DESCRICAO"].AsString();
                            fecProd.Tipo = itemOutroProd["tipo"].AsString();

                            FEC.ItensFechamento.Add(fecProd);
                        }
                    }
                    listaFechamentos.Add(FEC);
                }
            }
            catch (Exception ex)
            {
                GravaLog("Erro na recuperação dos dados de fechamento de caixa.\n" + ex.Message);
            }
        }

        /// <summary>
        /// Sets gerou_arq_pdv = 1 on pdv_fech_caixa for one closing. Errors are logged and not
        /// rethrown.
        /// </summary>
        private void DefinirFechamentoExportado(int id_pdv_fech_caixa)
        {
            string sql = "update pdv_fech_caixa set gerou_arq_pdv = 1 where id_pdv_fech_caixa = " + id_pdv_fech_caixa.ToString();
            try
            {
                _dbConnSolus.ExecuteNonQuery(sql);
            }
            catch (Exception ex)
            {
                GravaLog("Erro ao processar o registro '" + id_pdv_fech_caixa.ToString() + "' de fechamento de caixa.\n" + ex.Message);
            }
        }
        #endregion Metodos De Fechamento

        #region Cancelados
        /// <summary>
        /// Exports cancellations straight from one query, without building an intermediate object:
        /// one CNC file per sale with cancelado = 1. Each file gets the COO, PDV, type, movement
        /// date, operator, and the cancellation key, QR-code signature and time. The query does not
        /// check an export flag, so each run selects every cancelled sale. An error stops the
        /// remaining rows and is logged.
        /// </summary>
        public void GerarArquivosCnc(DateTime dtUltimoProcesso)
        {
            try
            {
                StringBuilder sbSql = new StringBuilder();
                sbSql.Append("select cf.id_pdv_venda_cf, sat.chave_acesso_canc, sat.assinatura_qrcode_canc, sat.datahora_canc, cf.coo, pdv_a.PDV, cf.data_movto, cf.datahora_alteracao, op_a.NOME, op_a.CODOPER, cf.treinamento as tipo ");
                sbSql.Append("from exp_pdv_venda_cf cf ");
                sbSql.Append("left join ").Append(BdSolusComplemento);
                sbSql.AppendLine("imp_cad_operador_caixa op on cf.id_operador_caixa = op.id_operador ");
                sbSql.Append("left join ").Append(BdSolusComplemento);
                sbSql.AppendLine("exp_pdv_venda_cf_sat sat on cf.id_pdv_venda_cf = sat.id_pdv_venda_cf ");
                sbSql.Append("left join ").Append(BdSolusComplemento);
                sbSql.AppendLine("imp_cad_pdv pdv on pdv.cod_pdv = cf.cod_pdv ");
                sbSql.Append("left join ").Append(BdExternoComplemento);
                sbSql.AppendLine("CDOPERADORES op_a on op_a.CODOPER = op.id_operador ");
                sbSql.Append("left join ").Append(BdExternoComplemento);
                sbSql.AppendLine("PARAM_PDV pdv_a on pdv_a.PDV = pdv.cod_pdv ");
                sbSql.AppendLine("where cf.cancelado = 1 ");

                string sql = sbSql.AsString();

                DataTable dtCanc = _dbConnSolus.GetDataTable(sql);
                foreach (DataRow itemCanc in dtCanc.Rows)
                {
                    int id_pdv_venda_cf = itemCanc["id_pdv_venda_cf"].ToInt32();
                    int coo = itemCanc["COO"].ToInt32();
                    int pdv = itemCanc["PDV"].ToInt32();
                    // Inverts treinamento the same way TipoVda is set for sales: treinamento 0
                    // gives tipo 1, and any other value gives 0.
                    int tipo = itemCanc["tipo"].ToInt32() == 0 ? 1 : 0;
                    int operador = itemCanc["CODOPER"].ToInt32();
                    string nome = itemCanc["NOME"].AsString();


                    string ChaveAcesso = itemCanc["chave_acesso_canc"].AsString();
                    string AssinaturaQrCode = itemCanc["assinatura_qrcode_canc"].AsString();
                    string DataHoraCanc = itemCanc["datahora_canc"].AsString();
                    // The cancellation time is passed as text. It is the SAT cancellation time
                    // when present; a sale with no SAT time uses its datahora_alteracao instead.
                    DataHoraCanc = DataHoraCanc.IsNullOrEmpty() ? itemCanc["datahora_alteracao"].AsString() : DataHoraCanc;

                    DateTime dtmovto = itemCanc["data_movto"].ToDateTime();

                    Aguardar();

                    // The PDV number goes in twice: as text for the first argument and as an int
                    // further on.
                    if (Serializar.CNC(pdv.AsString(), coo, pdv, tipo, dtmovto, operador, nome, AssinaturaQrCode, ChaveAcesso, DataHoraCanc))
                    {
                        Aguardar();
                    }
                    else
                    {
                        Globals.Log("Não foi possível gerar o arquivo *.CNC de cancelamento de vendas '" + id_pdv_venda_cf.ToString() + "'.");
                    }
                }
            }
            catch (Exception ex)
            {
                GravaLog("Erro na exportação dos dados de cancelamentos.\n" + ex.Message);
            }
        }

        /// <summary>
        /// Sets gerou_arq_cnc_pdv = 1 on pdv_venda_cf for one sale; errors are only logged.
        /// </summary>
        private void DefinirCancelamentoExportado(int id_pdv_venda_cf)
        {
            string sql = "update pdv_venda_cf set gerou_arq_cnc_pdv = 1 where id_pdv_venda_cf = " + id_pdv_venda_cf.ToString();
            try
            {
                _dbConnSolus.ExecuteNonQuery(sql);
            }
            catch (Exception ex)
            {
                GravaLog("Erro ao processar o registro '" + id_pdv_venda_cf.ToString() + "' de venda cancelado.\n" + ex.Message);
            }
        }
        #endregion
        #region Mapa Resumo
        //Redução Z
        public void GerarArquivosMap(DateTime dtUltimoProcesso)
        {
            // One MAP file per Z reduction returned by RecuperarMapasResumo, keyed by the PDV
            // number as text. Failures are logged, and nothing is flagged afterwards.
            List<ReducaoZ> listaMapaResumo = new List<ReducaoZ>();
            RecuperarMapasResumo(dtUltimoProcesso, ref listaMapaResumo);

            foreach (ReducaoZ MAP in listaMapaResumo)
            {
                Aguardar();

                if (Serializar.MAP(MAP.PDV.AsString(), MAP))
                {
                    Aguardar();
                }
                else
                {
                    Globals.Log("Não foi possível gerar o arquivo *.MAP do mapa resumo '" + MAP.ID.ToString() + "'.");
                }
            }
        }

        /// <summary>
        /// Sets gerou_arq_pdv = 1 on pdv_rz for one reduction, logging any error instead of
        /// throwing.
        /// </summary>
        private void DefinirMapaResumoExportado(int id_pdv_rz)
        {
            string sql = "update pdv_rz set gerou_arq_pdv = 1 where id_pdv_rz = " + id_pdv_rz.ToString();
            try
            {
                _dbConnSolus.ExecuteNonQuery(sql);
            }
            catch (Exception ex)
            {
                GravaLog("Erro ao processar o registro '" + id_pdv_rz.ToString() + "' de mapa resumo.\n" + ex.Message);
            }
        }

        /// <summary>
        /// Reads Z reductions with their counters and PDV, then the partial totalizers of all
        /// reductions, and fills one ReducaoZ per reduction. The plain joins drop any reduction
        /// that has no counter row or no matching imp_cad_pdv row.
        /// </summary>
        private void RecuperarMapasResumo(DateTime dtUltimoProcesso, ref List<ReducaoZ> listaMapa)
        {
            try
            {
                StringBuilder sbSql = new StringBuilder();
                // cfc, crz and cro from exp_pdv_rz_contador end up in CoCancelFiscal, NrReducoes
                // and CoReinicio, and coo_inicio and coo_final end up in CoInicial and CoFinal.
                sbSql.AppendLine("select rz_cont.cfc as CANCEL_FISCAL");
                sbSql.AppendLine(",rz_cont.coo_inicio,rz_cont.coo_final");
                sbSql.AppendLine(",rz.data_movto as DTMAPA,rz.vlr_gt_inicio as GTINICIAL");
                sbSql.AppendLine(",rz.vlr_gt_final as GTTOTAL,pdv.num_ecf as ECF");
                sbSql.AppendLine(",rz_cont.crz as NRREDUCOES,pdv.cod_pdv as PDV");
                sbSql.AppendLine(",rz_cont.cro as REINICIO,rz.vlr_venda_bruto as TOT_BRUTO");
                sbSql.AppendLine(",rz.vlr_venda_liquido as TOT_LIQUIDO");
                sbSql.AppendLine(",rz.vlr_icms_canc as TOT_CANCELAMENTO");
                sbSql.AppendLine(",rz.vlr_icms_acrescimo as TOT_ACRESCIMO");
                sbSql.AppendLine(",rz.vlr_icms_desconto as TOT_DESCONTO");
                sbSql.AppendLine(",rz.vlr_opnf_total as TOT_OPNF");
                sbSql.AppendLine(",rz.vlr_opnf_acrescimo as TOT_ACRESCIMONF");
                sbSql.AppendLine(",rz.vlr_opnf_desconto as TOT_DESCONTONF");
                sbSql.AppendLine(",rz.vlr_opnf_canc as TOT_CANCELAMENTONF ");
                sbSql.AppendLine(",rz.id_pdv_rz as ID_RZ ");
                sbSql.AppendLine("from exp_pdv_rz rz ");
                sbSql.Append("join ").Append(BdSolusComplemento);
                sbSql.AppendLine("exp_pdv_rz_contador rz_cont on rz_cont.id_pdv_rz = rz.id_pdv_rz ");
                sbSql.Append("join ").Append(BdSolusComplemento);
                sbSql.AppendLine("imp_cad_pdv pdv on pdv.cod_pdv = rz.cod_pdv ");
                sbSql.Append(" order by  rz.cod_pdv, rz.data_movto, rz.datahora_emissao, rz.id_pdv_rz ");
                sbSql.AppendLine("select rz_tot.id_pdv_rz");
                sbSql.AppendLine(", case rz_tot.cod_tot_parcial ");
                sbSql.AppendLine("when 'TI01' then 'ICMS-TA' ");
                sbSql.AppendLine("when 'TI02' then 'ICMS-TB' ");
                sbSql.AppendLine("when 'TI03' then 'ICMS-TC' ");
                sbSql.AppendLine("when 'TI04' then 'ICMS-TD' ");
                sbSql.AppendLine("when 'TI05' then 'ICMS-TE' ");
                sbSql.AppendLine("when 'TI06' then 'ICMS-TF' ");
                sbSql.AppendLine("when 'TI07' then 'ICMS-TG' ");
                sbSql.AppendLine("when 'TI08' then 'ICMS-TH' ");
                sbSql.AppendLine("when 'TI09' then 'ICMS-TI' ");
                sbSql.AppendLine("when 'TI10' then 'ICMS-TJ' ");
                sbSql.AppendLine("when 'TI11' then 'ICMS-TK' ");
                sbSql.AppendLine("when 'TI12' then 'ICMS-TL' ");
                sbSql.AppendLine("when 'TI13' then 'ICMS-TM' ");
                sbSql.AppendLine("when 'TI14' then 'ICMS-TN' ");
                sbSql.AppendLine("when 'TI15' then 'ICMS-TO' ");
                sbSql.AppendLine("when 'TI16' then 'ICMS-TP' ");
                sbSql.AppendLine("when 'FI01' then 'ICMS-TOTSUBSTRIB-01' ");
                sbSql.AppendLine("when 'II01' then 'ICMS-TOTISENTO-01' ");
                sbSql.AppendLine("when 'NI01' then 'ICMS-TOTNTRIB-01' ");
                sbSql.AppendLine("when 'FI02' then 'ICMS-TOTSUBSTRIB-02' ");
                sbSql.AppendLine("when 'II02' then 'ICMS-TOTISENTO-02' ");
                sbSql.AppendLine("when 'NI02' then 'ICMS-TOTNTRIB-02' ");
                sbSql.AppendLine("when 'FI03' then 'ICMS-TOTSUBSTRIB-03' ");
                sbSql.AppendLine("when 'II03' then 'ICMS-TOTISENTO-03' ");
                sbSql.AppendLine("when 'NI03' then 'ICMS-TOTNTRIB-03' ");
                //ISSQN
                sbSql.AppendLine("when 'TS01' then 'ISSQN-TA' ");
                sbSql.AppendLine("when 'TS02' then 'ISSQN-TB' ");
                sbSql.AppendLine("when 'TS03' then 'ISSQN-TC' ");
                sbSql.AppendLine("when 'TS04' then 'ISSQN-TD' ");
                sbSql.AppendLine("when 'TS05' then 'ISSQN-TE' ");
                sbSql.AppendLine("when 'TS06' then 'ISSQN-TF' ");
                sbSql.AppendLine("when 'TS07' then 'ISSQN-TG' ");
                sbSql.AppendLine("when 'TS08' then 'ISSQN-TH' ");
                sbSql.AppendLine("when 'TS09' then 'ISSQN-TI' ");
                sbSql.AppendLine("when 'TS10' then 'ISSQN-TJ' ");
                sbSql.AppendLine("when 'TS11' then 'ISSQN-TK' ");
                sbSql.AppendLine("when 'TS12' then 'ISSQN-TL' ");
                sbSql.AppendLine("when 'TS13' then 'ISSQN-TM' ");
                sbSql.AppendLine("when 'TS14' then 'ISSQN-TN' ");
                sbSql.AppendLine("when 'TS15' then 'ISSQN-TO' ");
                sbSql.AppendLine("when 'TS16' then 'ISSQN-TP' ");
                sbSql.AppendLine("when 'FS01' then 'ISSQN-TOTSUBSTRIB-01' ");
                sbSql.AppendLine("when 'IS01' then 'ISSQN-TOTISENTO-01' ");
                sbSql.AppendLine("when 'NS01' then 'ISSQN-TOTNTRIB-01' ");
                sbSql.AppendLine("when 'FS02' then 'ISSQN-TOTSUBSTRIB-02' ");
                sbSql.AppendLine("when 'IS02' then 'ISSQN-TOTISENTO-02' ");
                sbSql.AppendLine("when 'NS02' then 'ISSQN-TOTNTRIB-02' ");
                sbSql.AppendLine("when 'FS03' then 'ISSQN-TOTSUBSTRIB-03' ");
                sbSql.AppendLine("when 'IS03' then 'ISSQN-TOTISENTO-03' ");
                sbSql.AppendLine("when 'NS03' then 'ISSQN-TOTNTRIB-03' ");
                sbSql.AppendLine("end as cod_tot_parcial");
                sbSql.AppendLine(", rz_tot.base_calculo ");
                sbSql.AppendLine(", rz_tot.valor ");
                sbSql.AppendLine("from exp_pdv_rz_totalizador rz_tot ");
                sbSql.Append("join ").Append(BdSolusComplemento);
                sbSql.AppendLine("exp_pdv_rz rz on rz.id_pdv_rz = rz_tot.id_pdv_rz ");
                sbSql.AppendLine("where rz_tot.cod_tot_parcial ");
                sbSql.AppendLine("in ( 'TI01', 'TI02', 'TI03', 'TI04', ");
                sbSql.AppendLine("'TI05', 'TI06', 'TI07', 'TI08', ");
                sbSql.AppendLine("'TI09', 'TI10', 'TI11', 'TI12', ");
                sbSql.AppendLine("'TI13', 'TI14', 'TI15', 'TI16', ");
                sbSql.AppendLine("'FI01', 'FI02', 'FI03', ");
                sbSql.AppendLine("'NI01', 'NI02', 'NI03', ");
                sbSql.AppendLine("'II01', 'II02', 'II03',");
                sbSql.AppendLine("'TS01', 'TS02', 'TS03', 'TS04', ");
                sbSql.AppendLine("'TS05', 'TS06', 'TS07', 'TS08', ");
                sbSql.AppendLine("'TS09', 'TS10', 'TS11', 'TS12', ");
                sbSql.AppendLine("'TS13', 'TS14', 'TS15', 'TS16', ");
                sbSql.AppendLine("'FS01', 'FS02', 'FS03', ");
                sbSql.AppendLine("'NS01', 'NS02', 'NS03', ");
                sbSql.AppendLine("'IS01', 'IS02', 'IS03') ");
                sbSql.Append(" order by  rz.cod_pdv, rz.data_movto, rz.datahora_emissao, rz_tot.id_pdv_rz_totalizador ");

                string sql = sbSql.AsString();

                var ds = _dbConnSolus.GetDataSet(sql);
                ds.Tables[0].TableName = "rz";
                ds.Tables[1].TableName = "rz_tot";

                foreach (DataRow item in ds.Tables["rz"].Rows)
                {
                    ReducaoZ MAP = new ReducaoZ();

                    int id_rz = item["ID_RZ"].ToInt32();

                    MAP.ID = id_rz;
                    MAP.CoCancelFiscal = item["CANCEL_FISCAL"].ToInt32();
                    MAP.CoInicial = item["coo_inicio"].ToInt32();
                    MAP.CoFinal = item["coo_final"].ToInt32();
                    MAP.Data = item["DTMAPA"].ToDateTime();
                    MAP.GTInicial = item["GTINICIAL"].ToDecimal();
                    MAP.GTTotal = item["GTTOTAL"].ToDecimal();
                    MAP.NrECF = item["ECF"].ToInt32();
                    MAP.NrReducoes = item["NRREDUCOES"].ToInt32();
                    MAP.PDV = item["PDV"].ToInt32();
                    MAP.CoReinicio = item["REINICIO"].ToInt32();

                    //Totais Impresso na redução Z aba totais
                    MAP.Total = new MapaResumo._Total();
                    // Total is a new MapaResumo._Total for each reduction. The header sums go in
                    // first, and the totalizer loop below adds the per-rate bases.
                    MAP.Total.Bruto = item["TOT_BRUTO"].ToDecimal();
                    MAP.Total.Liquido = item["TOT_LIQUIDO"].ToDecimal();
                    MAP.Total.Cancelamento = item["TOT_CANCELAMENTO"].ToDecimal();
                    MAP.Total.Acrescimo = item["TOT_ACRESCIMO"].ToDecimal();
                    MAP.Total.Desconto = item["TOT_DESCONTO"].ToDecimal();
                    MAP.Total.TotalOperNF = item["TOT_OPNF"].ToDecimal();
                    MAP.Total.AcrescimoNF = item["TOT_ACRESCIMONF"].ToDecimal();
                    MAP.Total.DescontoNF = item["TOT_DESCONTONF"].ToDecimal();
                    MAP.Total.CancelamentoNF = item["TOT_CANCELAMENTONF"].ToDecimal();

                    // Field<int>("id_pdv_rz") reads the totalizer's own id, which the inner join
                    // to exp_pdv_rz keeps non-null.
                    if (ds.Tables["rz_tot"].Rows.Count > 0)
                    {
                        var dTribs = from f in ds.Tables["rz_tot"].AsEnumerable()
                                     where f.Field<int>("id_pdv_rz") == id_rz
                                     select f;

                        if (dTribs.Count() > 0)
                        {

                            DataTable dtTrib = dTribs.CopyToDataTable();
                            foreach (DataRow itemTrib in dtTrib.Rows)
                            {
                                string cod = itemTrib["cod_tot_parcial"].AsString();
                                decimal vlrbase = itemTrib["base_calculo"].ToDecimal();
                                decimal vlrtrib = itemTrib["valor"].ToDecimal();

                                // The labels ICMS-TA to ICMS-TP set the matching property to the
                                // base, so a repeated code keeps its last value. The substitution,
                                // non-taxed and exempt labels add up instead: FI01 with base 10.00
                                // and FI02 with base 5.00 raise SubsTributaria by 15.00. Every
                                // ISSQN label falls into default and is dropped here.
                                switch (cod)
                                {
                                    case "ICMS-TA":
                                        MAP.Total.TA = vlrbase;
                                        break;
                                    case "ICMS-TB":
                                        MAP.Total.TB = vlrbase;
                                        break;
                                    case "ICMS-TC":
                                        MAP.Total.TC = vlrbase;
                                        break;
                                    case "ICMS-TD":
                                        MAP.Total.TD = vlrbase;
                                        break;
                                    case "ICMS-TE":
                                        MAP.Total.TE = vlrbase;
                                        break;
                                    case "ICMS-TF":
                                        MAP.Total.TF = vlrbase;
                                        break;
                                    case "ICMS-TG":
                                        MAP.Total.TG = vlrbase;
                                        break;
                                    case "ICMS-TH":
                                        MAP.Total.TH = vlrbase;
                                        break;
                                    case "ICMS-TI":
                                        MAP.Total.TI = vlrbase;
                                        break;
                                    case "ICMS-TJ":
                                        MAP.Total.TJ = vlrbase;
                                        break;
                                    case "ICMS-TK":
                                        MAP.Total.TK = vlrbase;
                                        break;
                                    case "ICMS-TL":
                                        MAP.Total.TL = vlrbase;
                                        break;
                                    case "ICMS-TM":
                                        MAP.Total.TM = vlrbase;
                                        break;
                                    case "ICMS-TN":
                                        MAP.Total.TN = vlrbase;
                                        break;
                                    case "ICMS-TO":
                                        MAP.Total.TO = vlrbase;
                                        break;
                                    case "ICMS-TP":
                                        MAP.Total.TP = vlrbase;
                                        break;
                                    case "ICMS-TOTSUBSTRIB-01":
                                    case "ICMS-TOTSUBSTRIB-02":
                                    case "ICMS-TOTSUBSTRIB-03":
                                        {
                                            MAP.Total.SubsTributaria += vlrbase;
                                            break;
                                        }
                                    case "ICMS-TOTNTRIB-01":
                                    case "ICMS-TOTNTRIB-02":
                                    case "ICMS-TOTNTRIB-03":
                                        {
                                            MAP.Total.NaoTributado += vlrbase;
                                            break;
                                        }
                                    case "ICMS-TOTISENTO-01":
                                    case "ICMS-TOTISENTO-02":
                                    case "ICMS-TOTISENTO-03":
                                        {
                                            MAP.Total.Isento += vlrbase;
                                            break;
                                        }
                                    default:
                                        break;
                                }
                            }
                        }
                    }
                    listaMapa.Add(MAP);
                }
            }
            catch (Exception ex)
            {
                GravaLog("Erro na recuperação dos dados de mapa resumo.\n" + ex.Message);
            }
        }
        #endregion 
    }
}
