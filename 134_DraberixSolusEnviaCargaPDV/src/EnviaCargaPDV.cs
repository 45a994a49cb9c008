/*
 * Builds a point-of-sale load in two ways. Processa runs through a list of configured tables,
 * writes a script file and then records the send date. CargaSupervisorPdv checks the carga_pdv
 * table in the supervisor database and copies company, TEF and other registers from the source
 * connection (dbConn) into that database's imp_cad_* tables. It then authorizes the terminals'
 * rows. Most import steps follow one pattern: a Preenche method fills the shared _dtExterno table,
 * and a Valida method walks it and inserts or updates rows one at a time. All steps share
 * conSupervisor, BdSolusComplemento, ID_Empresa, _errorCount and MsgErro, so CargaSupervisorPdv
 * must set them before any Importar method runs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.IO;
using System.Data.SqlClient;
using System.Data.Sql;
using System.Security.Cryptography;
using System.Data;
using System.Globalization;
using Draberix.Framework.Data;
using Draberix.Framework.Core;

using Draberix.Sql_Assistant;
using Draberix.Database;
using Draberix.Log_Events;
using Draberix.Class;
using Draberix.Controls;
using Draberix.Serialization;
using Draberix.Dialog;

namespace Draberix.Solus.EnviaCargaPDV
{
    public partial class EnviaCargaPDV
    {
 
       /// <summary>
       /// Set back to false at the start of each Processa run.
       /// </summary>
       private bool gerouDeleteCondForma = false;

       /// <summary>
       /// Set only by CargaSupervisorPdv. Every Importar method and both carga_pdv methods write
       /// through it, so they need a prior CargaSupervisorPdv call in the same instance.
       /// </summary>
       private Draberix.Framework.Data.DatabaseConnection conSupervisor = null;

        CfgTabelas bs = new CfgTabelas();
        Draberix.Log_Events.LogEvents log = new Draberix.Log_Events.LogEvents();
        /// <summary>
        /// Supervisor database name followed by "..", put in front of imp_cad_* table names in
        /// queries sent to dbConn so they can join across databases. For a database named SUP, the
        /// TEF join reads "SUP..imp_cad_tef". Until CargaSupervisorPdv sets it, the prefix is empty
        /// and the joins name a table in dbConn's own database.
        /// </summary>
        string BdSolusComplemento = "";
        /// <summary>
        /// Company id as text. It is bound as a parameter in the imp_cad_* statements, but
        /// concatenated unquoted into the carga_pdv inserts, so it has to be numeric text.
        /// </summary>
        string ID_Empresa = "";
        /// <summary>
        /// Failure counter shared by all import steps. CargaSupervisorPdv runs each next step only
        /// while it is zero, and it authorizes nothing unless it is still zero at the end.
        /// </summary>
        int _errorCount = 0;
        /// <summary>
        /// Holds the text of the most recent failure. Each failing step overwrites it, so only the
        /// last error is kept.
        /// </summary>
        string MsgErro = "";
        /// <summary>
        /// Result table handed from a Preenche method to the Valida method that follows. Every step
        /// overwrites it, so a Valida call must come straight after its own Preenche call.
        /// </summary>
        DataTable _dtExterno = null;

        /// <summary>
        /// Used and then cleared by CargaSupervisorPdv. It applies to one call only.
        /// </summary>
        public bool SomenteParametrosPdvNovo = false;

        public bool CargaSYNOZA = false;

        public event LogEventHandler ExibeErro;
        public event LogEventHandler ExibeInfo;
        public event ProcessoEventHandler ExibeProcesso;
        public string FilePath { get; set; }
        /// <summary>
        /// True after construction. Processa clears it, so tables marked GeraAbertura are processed
        /// only in the first run unless a caller sets it again.
        /// </summary>
        public bool OnOpen { get; set; }
        public bool OnlySettings { get; set; }
        private StreamWriter ArqScript { get; set; }
        /// <summary>
        /// Today's date at midnight, taken at construction. It is the lower bound for changed
        /// source rows and the date written into carga_pdv outside the SYNOZA cycle.
        /// </summary>
        public DateTime DtInicio { get; set; }
        public DateTime DtCargaSynoza { get; set; }
        public string DtUltimoEnvioDado { get; set; }
        public bool RetornoAtualizouDtCargaDados { get; set; }
        /// <summary>
        /// When set, Processa calls DeletaDados before building the script and then clears the
        /// flag.
        /// </summary>
        public bool RefazAtualizacao { get; set; }

        private Draberix.Database.DatabaseConnection dbConn { get; set; }
        private dbUtils dbUt { get; set; }
        private SqlAssistant Ast { get; set; }

        /// <summary>
        /// The body opens a new CfgTabelas instance, puts the script file in the application's
        /// startup folder and keeps the three collaborators passed in for later queries.
        /// </summary>
        public EnviaCargaPDV(Draberix.Database.DatabaseConnection adb, dbUtils adbu, SqlAssistant asa)
        {
            bs = new CfgTabelas();
            bs.Open();
            FilePath = Application.StartupPath + "\\script.sql";
            OnOpen = true;
            DtInicio = DateTime.Now.Date;
            RefazAtualizacao = false;
            dbConn = adb;
            dbUt = adbu;
            Ast = asa;
        }

        #region Ferramentas

        /// <summary>
        /// Opens the list editor with an empty string as its argument.
        /// </summary>
        public static void Edit()
        {
            Edit("");
        }
        /// <summary>
        /// ShowDialog is modal, so this call does not return until the editor window is closed.
        /// </summary>
        public static void Edit(string ArqBin)
        {
            var f = new frmEditList(ArqBin);
            f.ShowDialog();
        }

        /// <summary>
        /// Returns true only when every selected table was processed without failure. Any exception
        /// is reported through ShowMostraErro and turned into false.
        /// </summary>
        public bool Processa(DateTime dtCriaCarga)
        {
            try
            {
                // Deletes the previous run's script first, so the file checked after the loop
                // comes from this run only.
                if (File.Exists(FilePath))
                {
                    File.Delete(FilePath);
                }

                if (RefazAtualizacao)
                {
                    DeletaDados();
                }

                ShowMostraInfo("Processando dados do Servidor para o PDV ...");
                ShowMostraInfo("  -->>  -->>  -->>  ");

                OpenArqScript();
                bool retorno = true;

                // The flag is cleared before the loop, so its value during a run depends only on
                // the tables processed in that run.
                gerouDeleteCondForma = false; 

                // An entry is processed when it is marked GeraAbertura and OnOpen is set, or when
                // it is not marked and OnlySettings is clear. With OnOpen true and OnlySettings
                // false, every entry runs. In a later run (OnOpen false) only unmarked entries
                // run. With OnOpen false and OnlySettings true, nothing runs.
                for (int i = 0; i < bs.Tabelas.Count; i++)
                {
                    if (bs.Tabelas[i].GeraAbertura && OnOpen)
                    {
                        // A failing table does not stop the loop; the remaining tables are still
                        // processed, and only the final result changes.
                        if (!ProcessaTabela(bs.Tabelas[i]))
                        {
                            retorno = false;
                        }
                    }
                    else
                        if (!bs.Tabelas[i].GeraAbertura && !OnlySettings)
                        {
                            if (!ProcessaTabela(bs.Tabelas[i]))
                            {
                                retorno = false;
                            }
                        }
                }

                CloseArqScript();
                // Clearing OnOpen here means the next call skips GeraAbertura tables.
                OnOpen = false;
                RefazAtualizacao = false;
                
                // Reads the script only after CloseArqScript has run. If no file exists at this
                // point, ReadAllLines throws, and the catch below returns false.
                if (File.ReadAllLines(FilePath).Length == 0)
                {
                    File.Delete(FilePath);
                }

                // The send date is recorded only when all tables succeeded, so a partial run
                // leaves the stored date unchanged.
                if (retorno)
                {
                    atualizaDtEnvioCargaDado(dtCriaCarga);                    
                }

                return retorno;
            }
            catch (Exception ex)
            {
                ShowMostraErro("Erro ao Processar dados do servidor para o pdv");
                ShowMostraErro(ex.ToString());
                return false;
            }
            finally
            {
                // A full collection, followed by a wait for finalizers, runs after every call,
                // whether it succeeded or not.
                GC.Collect();
                GC.WaitForPendingFinalizers();
                GC.Collect();
            }

        }

        #endregion Ferramentas

        #region script

        /// <summary>
        /// Returns true only when nothing blocked the run, every step succeeded and the carga_pdv
        /// rows were stamped and authorized. When cargaSynoza is true, failures are written only to
        /// the log, with no message boxes.
        /// </summary>
        private bool CargaSupervisorPdv(int[] Pdvs, bool cargaSynoza, DateTime dtCriaCarga)
        {
            _errorCount = 0;
            bool finalizou = false;

            // When no supervisor database is found, the call stops before any connection or shared
            // field is set.
            Draberix.Database.DatabaseConnection supervisor_pdv = dbConn.FindDbSupervisorPdv();

            if (supervisor_pdv.IsNull())
            {
                log.Save("Carga para SupervisorPdv não gerada, banco de dados inexistente");
                if (!cargaSynoza)
                    MessageBox.Show("Carga para SupervisorPdv não gerada, banco de dados inexistente");
                return false;
            }

            // ConnectionParams entries are passed in the order 0, 2, 1, 3, 4. Keep that order if
            // either connection class changes.
            conSupervisor = new Draberix.Framework.Data.DatabaseConnection(
                supervisor_pdv.ConnectionParams[0],
                supervisor_pdv.ConnectionParams[2],
                supervisor_pdv.ConnectionParams[1],
                supervisor_pdv.ConnectionParams[3],
                supervisor_pdv.ConnectionParams[4]
            );

            // Sets the prefix used by every later cross-database join in this run.
            BdSolusComplemento = conSupervisor.DatabaseName + "..";

            DataSet dtsID_Empresa = conSupervisor.GetDataSet("select id_empresa from param_integrador");
            // If param_integrador has no rows, the company id defaults to "1".
            ID_Empresa = dtsID_Empresa.Tables[0].Rows.Count > 0 ? dtsID_Empresa.GetCell<string>() : "1";
            // Any row being consumed, other than tipo 'produtos', blocks the whole run. A null
            // result and an empty table both count as not consuming.
            DataTable dt = conSupervisor.GetDataTable("select carga_em_consumo as consumindocarga from carga_pdv where carga_em_consumo = 1  and tipo <> 'produtos'");
            bool consumindo = false;
            bool consumindo2 = false;

            if (!dt.IsNull())
            {
                if (dt.Rows.Count > 0)
                {
                    consumindo = true;
                }
            }

            if (!consumindo)
            {
                // Company data is sent in both cycles, before the first error check, whenever no
                // terminal is consuming a load.
                ImportarEmpresa();

                if (cargaSynoza)
                {
                    // In the SYNOZA cycle, any load that is not yet authorized means another module
                    // is generating one. In that case only the company is sent.
                    DataTable dt2 = conSupervisor.GetDataTable("select isnull(carga_autorizada, 0) as cargaAutorizada from carga_pdv where carga_autorizada = 0");
                    consumindo2 = false;

                    if (!dt2.IsNull())
                    {
                        if (dt2.Rows.Count > 0)
                        {
                            consumindo2 = true;
                        }
                    }

                    if (!consumindo2)
                    {
                        // Each step runs only while no earlier step has failed, so the first
                        // failure skips the rest.
                        if (_errorCount == 0)
                        { ImportarCliente(DtInicio); }
                        if (_errorCount == 0)
                        { ImportarVendedores(DtInicio); }
                        if (_errorCount == 0)
                        { ImportarOperadores(DtInicio); }
                    }
                    else
                    {
                        log.Save("Não foi possivel gerar as cargas pois ja existe uma carga sendo gerada em outro módulo");
                    }
                }
                else
                {

                    // The return value is not read here. A failure still stops later steps because
                    // AutorizacaoCarga increments _errorCount.
                    AutorizacaoCarga(conSupervisor, Pdvs, SomenteParametrosPdvNovo);

                    if (!SomenteParametrosPdvNovo)
                    {
                        if (_errorCount == 0)
                        { ImportarTef(DtInicio); }

                        if (_errorCount == 0)
                        { ImportarCondicaoPgto(DtInicio); }
                        if (_errorCount == 0)
                        { ImportarFormaPgto(DtInicio); }
                        if (_errorCount == 0)
                        { ImportarCliente(DtInicio); }
                        if (_errorCount == 0)
                        { ImportarVendedores(DtInicio); }
                        if (_errorCount == 0)
                        { ImportarOperadores(DtInicio); }
                        if (_errorCount == 0)
                        { ImportarAdministradoras(DtInicio); }
                        if (_errorCount == 0)
                        { ImportarJustificativasCancelamento(DtInicio); }
                    }
                    // Keyboard, terminal parameters, terminal and SYNOZA parameters are sent even
                    // when only parameters for a new terminal were requested.
                    if (_errorCount == 0)
                    { ImportarTeclado(); }
                    if (_errorCount == 0)
                    { ImportarParamPdv(); }
                    if (_errorCount == 0)
                    { ImportarPdv(); }
                    if (_errorCount == 0)
                    { ImportarParamSynoza(); }
                }

                // Outside the SYNOZA cycle consumindo2 stays false, so only the error count
                // decides.
                if (_errorCount == 0 && !consumindo2)
                {
                    // Authorization only happens when every step succeeded. Otherwise the rows
                    // stay unauthorized, and the next CargaSynoza cycle is blocked by the check
                    // above.
                    if (AtualizaDataCarga(conSupervisor, Pdvs, SomenteParametrosPdvNovo, cargaSynoza, dtCriaCarga))
                    {
                        finalizou = true;
                    }
                }

                // Only MsgErro, the last failure text, reaches the log.
                if (_errorCount > 0)
                {
                    log.Save(MsgErro);
                }
            }
            else
            {
                // In the SYNOZA cycle a blocked run is silent and leaves no warning or log entry.
                if (!cargaSynoza)
                {
                    Draberix.Dialog.Msg.Warning("Não foi possivel gerar as cargas pois um ou mais pdvs estão consumindo carga");
                    log.Save("Não foi possivel gerar as cargas pois um ou mais pdvs estão consumindo carga");
                }
            }

            // The flag is reset whatever the outcome, including the blocked path.
            SomenteParametrosPdvNovo = false;

             return finalizou;
        }

        /// <summary>
        /// Prepares carga_pdv before the data steps. Each terminal's rows are inserted if missing,
        /// or reset with the run date and with consumption and authorization cleared. In full mode,
        /// for Pdvs {3, 7}, terminal 3 with an existing 'parametros' row and no 'dados' row gets
        /// that row updated and authorized, and a new 'dados' row inserted. 'dados' rows stay
        /// unauthorized until AtualizaDataCarga.
        /// </summary>
        private bool AutorizacaoCarga(Draberix.Framework.Data.DatabaseConnection conSupervisor, int[] Pdvs, bool somenteParametros)
        {
            string update = "";

            try
            {

                // Reads the whole table once. Each existence check is made in memory against this
                // snapshot, not against rows written later in the loop.
                DataTable ePlano = conSupervisor.GetDataTable("select * from carga_pdv");

                if (somenteParametros)
                {
                    for (int i = 0; i < Pdvs.Count(); i++)
                        if (ePlano.Select("cod_pdv = '" + Pdvs[i] + "' and tipo = 'parametros'").Count() < 1)
                        {

                            // The insert gives no column list, so its values depend on the table's
                            // column order. DtInicio and DateTime.Now become text in the current
                            // culture's format, which the server must accept as dates.
                            update = "insert into carga_pdv values(" + ID_Empresa + ", '" + Pdvs[i] + "', 'parametros', null, '" + DtInicio + "', 0, '" + DateTime.Now + "', '" + DateTime.Now + "', 0)";
                            conSupervisor.ExecuteNonQuery(update);
                        }

                        else
                        {
                            // Existing rows are reset: carga_autorizada is set to 0 and
                            // carga_em_consumo to 0.
                            update = "update carga_pdv set datahora_envio_carga = '" + DtInicio + "', carga_em_consumo = 0, carga_autorizada = 0 where cod_pdv in('" + Pdvs[i] + "') and tipo = 'parametros'";
                            conSupervisor.ExecuteNonQuery(update);
                        }
                }
                else
                {
                    for (int i = 0; i < Pdvs.Count(); i++)
                    {
                        if (ePlano.Select("cod_pdv = '" + Pdvs[i] + "' and tipo = 'parametros'").Count() < 1)
                        {

                            update = "insert into carga_pdv values(" + ID_Empresa + ", '" + Pdvs[i] + "', 'parametros', null, '" + DtInicio + "', 0, '" + DateTime.Now + "', '" + DateTime.Now + "', 0)";
                            conSupervisor.ExecuteNonQuery(update);
                        }

                        else
                        {
                            update = "update carga_pdv set datahora_envio_carga = '" + DtInicio + "', carga_em_consumo = 0, carga_autorizada = 0 where cod_pdv in('" + Pdvs[i] + "') and tipo = 'parametros'";
                            conSupervisor.ExecuteNonQuery(update);
                        }

                        // In full mode the parameters row is authorized at once, while the data
                        // row below is left unauthorized.
                        update = "update carga_pdv set carga_autorizada = 1 where cod_pdv in('" + Pdvs[i] + "') and tipo = 'parametros'";
                        conSupervisor.ExecuteNonQuery(update);

                        if (ePlano.Select("cod_pdv = '" + Pdvs[i] + "' and tipo = 'dados'").Count() < 1)
                        {
                            update = "insert into carga_pdv values(" + ID_Empresa + ", '" + Pdvs[i] + "', 'dados', null, '" + DtInicio + "', 0, '" + DateTime.Now + "', '" + DateTime.Now + "', 0)";
                            conSupervisor.ExecuteNonQuery(update);
                        }
                        else
                        {
                            update = "update carga_pdv set datahora_envio_carga = '" + DtInicio + "', carga_em_consumo = 0 ,carga_autorizada = 0 where cod_pdv in('" + Pdvs[i] + "') and tipo = 'dados'";
                            conSupervisor.ExecuteNonQuery(update);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                // Statements already executed stay in effect. The loop stops at the failing
                // terminal, and the counter blocks every later step.
                log.Save("Erro ao atualizar datas das cargas carga_pdv: " + e.Message);
                _errorCount++;
                return false;
            }

            return true;
        }

        /// <summary>
        /// Final stamp of the run. It writes the load date and authorizes the terminals' rows with
        /// carga_autorizada = 1. With somenteParametros only 'parametros' rows are touched;
        /// otherwise both 'parametros' and 'dados' rows are.
        /// </summary>
        private bool AtualizaDataCarga(Draberix.Framework.Data.DatabaseConnection conSupervisor, int[] Pdvs, bool somenteParametros, bool cicloSynoza, DateTime dtCriaCarga)
        {
            string update = "";

            try
            {
                // A DtInicio earlier than 01/01/1900 is raised to that date, and the field keeps
                // the raised value for later runs.
                if (DateTime.Compare(DtInicio, ("01/01/1900").ToDateTime()) == -1)
                {
                    DtInicio = "01/01/1900".ToDateTime();
                }

                // The SYNOZA cycle stamps the date supplied by the caller. Other runs stamp the start
                // date of the run.
                DateTime dataCarga = cicloSynoza ? dtCriaCarga : DtInicio;

                // A fresh snapshot, so rows inserted by AutorizacaoCarga in this run count as
                // existing and are updated rather than inserted again.
                DataTable ePlano = conSupervisor.GetDataTable("select * from carga_pdv");

                if (somenteParametros)
                {
                    for (int i = 0; i < Pdvs.Count(); i++)
                    {
                        if (ePlano.Select("cod_pdv = '" + Pdvs[i] + "' and tipo = 'parametros'").Count() < 1)
                        {
                            update = "insert into carga_pdv values(" + ID_Empresa + ", '" + Pdvs[i] + "', 'parametros', null, '" + dataCarga + "', 0, '" + DateTime.Now + "', '" + DateTime.Now + "', 1)";
                            conSupervisor.ExecuteNonQuery(update);
                        }
                        else
                        {
                            update = "update carga_pdv set datahora_envio_carga = '" + dataCarga + "', carga_em_consumo = 0, carga_autorizada = 1 where cod_pdv in('" + Pdvs[i] + "') and tipo = 'parametros'";
                            conSupervisor.ExecuteNonQuery(update);
                        }
                    }
                }
                else
                {
                    for (int i = 0; i < Pdvs.Count(); i++)
                    {
                        if (ePlano.Select("cod_pdv = '" + Pdvs[i] + "' and tipo = 'parametros'").Count() < 1)
                        {
                            update = "insert into carga_pdv values(" + ID_Empresa + ", '" + Pdvs[i] + "', 'parametros', null, '" + dataCarga + "', 0, '" + DateTime.Now + "', '" + DateTime.Now + "', 1)";
                            conSupervisor.ExecuteNonQuery(update);
                        }
                        else
                        {
                            update = "update carga_pdv set datahora_envio_carga = '" + dataCarga + "', carga_em_consumo = 0, carga_autorizada = 1 where cod_pdv in('" + Pdvs[i] + "') and tipo = 'parametros'";
                            conSupervisor.ExecuteNonQuery(update);
                        }

                        update = "update carga_pdv set carga_autorizada = 1 where cod_pdv in('" + Pdvs[i] + "') and tipo = 'parametros'";
                        conSupervisor.ExecuteNonQuery(update);

                        if (ePlano.Select("cod_pdv = '" + Pdvs[i] + "' and tipo = 'dados'").Count() < 1)
                        {
                            update = "insert into carga_pdv values(" + ID_Empresa + ", '" + Pdvs[i] + "', 'dados', null, '" + dataCarga + "', 0, '" + DateTime.Now + "', '" + DateTime.Now + "', 1)";
                            conSupervisor.ExecuteNonQuery(update);
                        }
                        else
                        {
                            update = "update carga_pdv set datahora_envio_carga = '" + dataCarga + "', carga_em_consumo = 0, carga_autorizada = 1 where cod_pdv in('" + Pdvs[i] + "') and tipo = 'dados'";
                            conSupervisor.ExecuteNonQuery(update);
                        }

                        update = "update carga_pdv set carga_autorizada = 1 where cod_pdv in('" + Pdvs[i] + "') and tipo = 'dados'";
                        conSupervisor.ExecuteNonQuery(update);
                    }
                }
            }
            catch (Exception e)
            {
                // On failure the counter rises, and CargaSupervisorPdv returns false even though
                // earlier terminals may already be authorized.
                log.Save("Erro ao atualizar datas das cargas carga_pdv: " + e.Message);
                _errorCount++;
                return false;
            }

            return true;
        }

        #region empresa

        /// <summary>
        /// Needs conSupervisor and BdSolusComplemento set. A failure in either query adds exactly
        /// one to the counter here; failures inside ValidaEmpresa add their own.
        /// </summary>
        public void ImportarEmpresa()
        {
            DataTable dtSolus = new DataTable();
            if (PreencheDataTableEmpresa() && PreencheDataTableEmpresaSolus(out dtSolus))
            {
                ValidaEmpresa(dtSolus);
            }
            else
            {
                _errorCount++;
            }
        }

        /// <summary>
        /// Fills _dtExterno with the first EMPRESA row, joined to the supervisor's imp_cad_empresa
        /// on CODLOJA. On failure it shows a warning, sets MsgErro and leaves the counting to the
        /// caller.
        /// </summary>
        private bool PreencheDataTableEmpresa()
        {
            try
            {
                string sql = "";

                // The variable maps REGIME_TRIBUTACAO to a regime name: 1 and 2 give the two
                // Simples Nacional names, and 3 gives Lucro Presumido when REGIME_INCIDENCIA is
                // 'LP', otherwise Lucro Real. Any other value gives NULL. The bacen column is a
                // fixed literal in the query and is not read from EMPRESA.
                sql +=  "DECLARE @id_tributacao varchar(60); "
                   + "SET @id_tributacao = "
                   + "(SELECT top 1 "
                   + "case isnull(REGIME_TRIBUTACAO, ' ') when 1 then ('Simples Nacional') "
                   + "when 2 then ('Simples Nacional - excesso sublimite de receita bruta') "
                   + "when 3 then (case REGIME_INCIDENCIA when 'LP' then ('Lucro Presumido') else ('Lucro Real') end) "
                   + "else NULL "
                   + "end as reg_trib FROM EMPRESA);\n"


                   + "select top 1 isnull(emp.id_empresa, -1) as id_empresa, @id_tributacao as regime_tributacao, e.RAZAOSOCIAL, e.FANTASIA, e.CNPJ, e.IE, e.IM, e.IBPT_OPCAO_LAYOUT, e.IBPT_CHAVE, e.FONE as fone, e.EMAIL, '01058' as bacen, e.ESTADO, e.CIDADE, e.CEP, e.BAIRRO, e.ENDERECO, e.COMPLEMENTO, e.NRCASA, e.CODIBGE_MUNICIPIO " +
                         "from EMPRESA e left join " +
                                     BdSolusComplemento + "imp_cad_empresa emp on emp.id_empresa = e.CODLOJA";
                // Cleared before the query, so a failed query leaves _dtExterno null and not
                // holding the previous step's rows.
                _dtExterno = null;
                DataSet ds = dbConn.AsDataset(sql);
                _dtExterno = ds.Tables.Count > 0 ? ds.Tables[0] : new DataTable();
                return true;
            }
            catch (Exception ex)
            {
                Draberix.Dialog.Msg.Warning("Não foi possível importar dados da empresa. " + ex.Message);
                MsgErro = "Erro na consulta no banco de dados. " + ex;
                return false;
            }
        }

        /// <summary>
        /// Reads the company row already in the supervisor database. It is compared later, value by
        /// value, with the source row.
        /// </summary>
        private bool PreencheDataTableEmpresaSolus(out DataTable dtSolus)
        {
            dtSolus = new DataTable();
            try
            {
                // id_empresa is selected twice. Both copies take part in the row comparison made
                // by ProcurarAtualizacao.
                string sql = "select top 1 isnull(id_empresa, -1) as id_empresa, id_empresa, razao_social, fantasia, cnpj, ie, im, ibpt_opcao_layout, ibpt_chave from imp_cad_empresa ";
             
                
                dtSolus = null;
                dtSolus = conSupervisor.GetDataTable(sql);
                return true;
            }
            catch (Exception ex)
            {
                Draberix.Dialog.Msg.Warning("Não foi possível importar dados da empresa. " + ex.Message);

                MsgErro = "Erro na consulta no banco de dados. " + ex;
                return false;
            }
        }

        /// <summary>
        /// An id_empresa of -1 comes from the isnull in the source query and means the join found
        /// no supervisor row, so the row is inserted. Otherwise it is updated only when
        /// ProcurarAtualizacao reports a difference.
        /// </summary>
        private void ValidaEmpresa(DataTable dtSolus)
        {
            if (!_dtExterno.IsNull())
            {
                foreach (DataRow drExt in _dtExterno.Rows)
                {
                    int id_empresa = Convert.ToInt32(drExt["id_empresa"]);
                    if (id_empresa != -1)
                    {
                        bool att = ProcurarAtualizacao(drExt, id_empresa.AsString(), "id_empresa", dtSolus);
                        if (att)
                        {
                            InserirAtualizarEmpresa(drExt, false);
                        }
                    }
                    else
                    {
                        InserirAtualizarEmpresa(drExt, true);
                    }
                }
            }
            else
            {
                Draberix.Dialog.Msg.Warning("Não foi possível importar dados da empresa.");
                MsgErro = "Não foi possível importar dados da empresa.";
                _errorCount++;
            }
        }

        private void InserirAtualizarEmpresa(DataRow drExt, bool insert)
        {
            try
            {
                string sql = "";
                if (insert)
                {
                    sql = "insert into imp_cad_empresa (id_empresa, razao_social, fantasia, cnpj, ie, im, email, numero_contato, cod_bacen, uf, municipio, " +
                                                        "cep, bairro, logradouro, complemento, numero_endereco, datahora_alteracao, cod_ibge, regime_tributacao, ibpt_opcao_layout, ibpt_chave" +
                                                        ") values(" +
                                                        "@id_empresa, @razao_social, @fantasia, @cnpj, @ie, @im, @email, @numero_contato, @cod_bacen, @uf, @municipio, " +
                                                        "@cep, @bairro, @logradouro, @complemento, @numero_endereco, sysdatetime(), @cod_ibge, @regime_tributacao, @ibpt_opcao_layout, @ibpt_chave)";
                }
                else
                {
                    sql = "update imp_cad_empresa set razao_social = @razao_social , fantasia = @fantasia," +
                                                          "cnpj = @cnpj , ie = @ie, im = @im, email = @email, numero_contato = @numero_contato, cod_bacen = @cod_bacen, uf = @uf, municipio = @municipio, cep = @cep, " +
                                                          "bairro = @bairro, logradouro =@logradouro, complemento = @complemento, numero_endereco = @numero_endereco, datahora_alteracao = sysdatetime(), " +
                                                          "cod_ibge = @cod_ibge, regime_tributacao = @regime_tributacao, ibpt_opcao_layout = @ibpt_opcao_layout, ibpt_chave = @ibpt_chave " +
                                                          "where id_empresa = @id_empresa ";
                }

                // The insert and update text share one parameter set, so every name bound below
                // has to appear in both statements.
                DatabaseCommand query = new DatabaseCommand(conSupervisor)
                {
                    CommandText = sql
                };
                query.Parameters["@id_empresa"] = ID_Empresa;
                query.Parameters["@razao_social"] = drExt["RAZAOSOCIAL"].AsString();
                query.Parameters["@fantasia"] = drExt["FANTASIA"].AsString();
                query.Parameters["@cnpj"] = drExt["CNPJ"].AsString();
                query.Parameters["@ie"] = drExt["IE"].AsString();
                query.Parameters["@im"] = drExt["IM"];
                query.Parameters["@cod_bacen"] = drExt["bacen"];
                query.Parameters["@uf"] = drExt["ESTADO"];
                query.Parameters["@municipio"] = drExt["CIDADE"].AsString();
                query.Parameters["@cep"] = drExt["CEP"];
                query.Parameters["@bairro"] = drExt["BAIRRO"];
                query.Parameters["@logradouro"] = drExt["ENDERECO"];
                query.Parameters["@complemento"] = drExt["COMPLEMENTO"];
                query.Parameters["@numero_endereco"] = drExt["NRCASA"];
                query.Parameters["@numero_contato"] = drExt["fone"];
                query.Parameters["@email"] = drExt["email"];
                query.Parameters["@cod_ibge"] = drExt["CODIBGE_MUNICIPIO"];
                query.Parameters["@regime_tributacao"] = drExt["regime_tributacao"];
                query.Parameters["@ibpt_opcao_layout"] = drExt["ibpt_opcao_layout"];
                query.Parameters["@ibpt_chave"] = drExt["ibpt_chave"];
                query.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                Draberix.Dialog.Msg.Warning("Não foi possível importar dados da empresa" + ID_Empresa + ". " + ex.Message);
                MsgErro = "Não foi possível importar dados da empresa" + ID_Empresa + ". " + ex;
                _errorCount++;
            }

        }

        /// <summary>
        /// Returns true when a supervisor row with the given id exists and its values differ from
        /// the source row. Each row's values are turned to text and joined with no separator, so
        /// the result depends on the count and order of the columns each query selects. Returns
        /// false when there is no match or when an exception occurs.
        /// </summary>
        private bool ProcurarAtualizacao(DataRow drExt, string id, string id_column, DataTable dtSolus)
        {
            try
            {
                List<string> dt = new List<string>();
                List<string> dt2 = new List<string>();
                foreach (var item in drExt.ItemArray)
                {
                    dt.Add(item.AsString());
                }
                // Builds a DataTable filter expression with id unquoted, so id must be numeric
                // text.
                DataRow drSolus = dtSolus.Select(id_column + " = " + id).FirstOrDefault();
                if (drSolus != null)
                {
                    foreach (var item in drSolus.ItemArray)
                    {
                        dt2.Add(item.AsString());
                    }

                    string externo = StringFormatter.Join(dt, "");
                    string solus = StringFormatter.Join(dt2, "");

                    if (externo != solus)
                    {
                        return true;
                    }
                }
                return false;
            }
            catch
            {

                // Exceptions are treated as "no change", so the caller skips the update.
                return false;
            }
        }

        #endregion empresa

        #region tef

        /// <summary>
        /// Runs in this order: it clears supervisor TEF rows that are no longer installed, reads
        /// the changed source rows into _dtExterno and applies them.
        /// </summary>
        public void ImportarTef(DateTime dtUltimoImportacaoDado)
        {
            _errorCount = 0;
            // A failure here is counted, but the read and the apply steps still run.
            TratamentoDataTableTef();
            if (PreencheDataTableTef(dtUltimoImportacaoDado))
            {
                ValidaTef();
            }
            else
            {
                _errorCount++;
            }

        }

        /// <summary>
        /// Selects installed TEF rows changed at or after the given date, along with their stored
        /// supervisor timestamp. With the date set to today at midnight, a row last changed
        /// yesterday is left out.
        /// </summary>
        private bool PreencheDataTableTef(DateTime dtUltimoImportacaoDado)
        {
            try
            {
                StringBuilder squery = new StringBuilder();

                squery.Append("select t.IDTEF, t.DESCRICAO, ");
                squery.Append("t.servidor_ip, t.cod_loja, t.msg_pinpad,");
                // The change moment is DTALTER plus HRALTER, both as datetimes. If either is null,
                // it falls back to 01-01-1900, so such rows pass the filter only when the bound is
                // at or before that date.
                squery.Append("isnull((cast(DTALTER as datetime) + CAST(HRALTER AS DATETIME)), cast('01-01-1900' as datetime)) as dtalter, ");
                squery.Append("isnull(tf.datahora_alteracao, '01-01-1900') as datahora_alteracao, ");
                // An id_tef of -1 marks a source row that has no supervisor counterpart yet.
                squery.Append("isnull(tf.id_tef, -1) as id_tef from CDTEF t ");
                squery.Append("left join ").Append(BdSolusComplemento);
                squery.Append("imp_cad_tef tf on tf.id_tef = t.IDTEF where instalado = 's' and ");
                squery.Append("isnull((cast(DTALTER as datetime) + CAST(HRALTER AS DATETIME)), cast('01-01-1900' as datetime)) >= ");
                // The literal is yyyyMMdd, which the server reads whatever its date format.
                squery.Append(dtUltimoImportacaoDado.ToString("yyyyMMdd HH:mm:ss", CultureInfo.InvariantCulture).ToQuoted());

                DataSet ds = dbConn.AsDataset(squery.AsString());
                _dtExterno = ds.Tables.Count > 0 ? ds.Tables[0] : new DataTable();

                return true;

            }
            catch (Exception ex)
            {
                Draberix.Dialog.Msg.Warning("Não foi possível importar os dados do TEF. " + ex.Message);
                MsgErro = "Não foi possível importar os dados do TEF." + ex;
                _errorCount++;
                return false;
            }
        }

        /// <summary>
        /// Builds, for installed ids 4, 9 and 12, "delete from imp_cad_tef where id_tef not in(4,
        /// 9, 12)". When no row is installed, nothing is deleted.
        /// </summary>
        private void TratamentoDataTableTef()
        {
            // Declared outside the try, so the error message names the last id reached.
            int idTef = 0;
            try
            {
                StringBuilder squery = new StringBuilder();

                squery.Append("select IDTEF from CDTEF where instalado = 's'");

                _dtExterno = null;

                _dtExterno = dbConn.AsDataset(squery.AsString()).Tables[0];
                if (_dtExterno.Rows.Count > 0)
                {
                    squery = new StringBuilder(); ;
                    squery.Append("delete from imp_cad_tef where id_tef not in(");

                    // A comma follows every id except the last, which closes the list before the
                    // parenthesis.
                    for (int i = 0; i < _dtExterno.Rows.Count; i++)
                    {
                        idTef = _dtExterno.GetRowCell<int>(i, "idtef");
                        if (i + 1 == _dtExterno.Rows.Count)
                        {
                            squery.Append(idTef);
                        }
                        else
                        {
                            squery.Append(idTef.ToString() + ", ");
                        }
                    }
                    squery.Append(")");

                    DatabaseCommand comando = new DatabaseCommand(conSupervisor)
                    {
                        CommandText = squery.AsString()
                    };
                    comando.ExecuteNonQuery();
                }

            }
            catch (Exception ex)
            {
                Draberix.Dialog.Msg.Warning("Não foi possível importar os dados do TEF. " + idTef.ToString() + ". " + ex.Message);
                MsgErro = "Não foi possível importar os dados do TEF. " + idTef.ToString() + ". " + ex;
                _errorCount++;
            }
        }

        /// <summary>
        /// A new TEF row is inserted. An existing one is updated only when its source change moment
        /// is later than the stored one.
        /// </summary>
        private void ValidaTef()
        {
            if (!_dtExterno.IsNull())
            {
                foreach (DataRow drExt in _dtExterno.Rows)
                {
                    int id_tef_solus = Convert.ToInt32(drExt["id_tef"]);
                    DateTime dtalter_solus = Convert.ToDateTime(drExt["dtalter"]);
                    DateTime datahora_alteracao_solus = Convert.ToDateTime(drExt["datahora_alteracao"]);

                    if (id_tef_solus != -1)
                    {
                        // With source 10:05 and stored 10:00 the row is updated. Because the
                        // update stores dtalter as datahora_alteracao, the next run sees equal
                        // values and skips it.
                        if (dtalter_solus > datahora_alteracao_solus)
                        {
                            InserirAtualizarTef(drExt, false);
                        }
                    }
                    else
                    {
                        InserirAtualizarTef(drExt, true);
                    }
                }
            }
            else
            {
                Draberix.Dialog.Msg.Warning("Não foi possível importar os dados do TEF. ");
                MsgErro = "Não foi possível importar os dados do TEF.";
                _errorCount++;
            }
        }

        /// <summary>
        /// Each failing row is counted and reported, and ValidaTef goes on with the next row.
        /// </summary>
        private void InserirAtualizarTef(DataRow drExt, bool insert)
        {
            try
            {
                string sql = "";
                if (insert)
                {
                    sql = " insert into imp_cad_tef (id_empresa, id_tef, nome, servidor_ip, cod_loja, msg_pinpad, datahora_insercao, datahora_alteracao) values (@id_empresa, @id_tef, @nome, @servidor_ip, @cod_loja, @msg_pinpad, @datahora_insercao, @datahora_alteracao)";
                }
                else
                {
                    sql = "update imp_cad_tef set nome = @nome, servidor_ip = @servidor_ip, cod_loja = @cod_loja, msg_pinpad = @msg_pinpad, datahora_alteracao = @datahora_alteracao where  id_tef= @id_tef ";
                }

                DatabaseCommand query = new DatabaseCommand(conSupervisor)
                {
                    CommandText = sql
                };

                // These two are bound only for the insert, since the update text does not use
                // them. The insertion time is set to the source change moment, not the current
                // time.
                if (insert)
                {
                    query.Parameters["@id_empresa"] = ID_Empresa;
                    query.Parameters["@datahora_insercao"] = drExt["dtalter"];
                }

                query.Parameters["@id_tef"] = drExt["IDTEF"];
                query.Parameters["@nome"] = drExt["DESCRICAO"].AsString();
                query.Parameters["@servidor_ip"] = drExt["servidor_ip"].AsString();
                query.Parameters["@cod_loja"] = drExt["cod_loja"];
                query.Parameters["@msg_pinpad"] = drExt["msg_pinpad"];
                query.Parameters["@datahora_alteracao"] = drExt["dtalter"];

                query.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                Draberix.Dialog.Msg.Warning("Não foi possível importar os dados do TEF. " + drExt["IDTEF"].ToString() + ". " + ex.Message);
                MsgErro = "Não foi possível importar os dados do TEF. " + drExt["IDTEF"].ToString() + ". " + ex;
                _errorCount++;
            }
        }

        #endregion tef

        #region teclado

        /// <summary>
        /// Same fill-then-apply shape as the other imports. It takes no date, and a failed fill
        /// adds one to the counter.
        /// </summary>
        public void ImportarTeclado()
        {
            if (PreencheDataTableTeclado())
            {
                ValidaTeclado();
            }
            else
            {
                _errorCount++;
            }

        }

        #endregion teclado

        #endregion script
    }
}
