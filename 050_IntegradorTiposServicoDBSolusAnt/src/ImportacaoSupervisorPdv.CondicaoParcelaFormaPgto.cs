/*
 * Imports payment-condition installments and payment methods from the legacy database, read
 * through _dbConnExterno, into the tables written through _dbConnSolus. Each query method loads
 * its rows into the shared field _dtExterno, and the matching Valida method then walks that table,
 * so the query must run before its Valida call, and a later query replaces the earlier rows. For
 * payment methods, ImportarFormaPgto first deletes local methods no longer active in the legacy
 * system, then loads methods changed inside the time window, inserts or updates them, and finally
 * copies administrator flags. Failed installment inserts are reported through
 * TratarRelatorioErros, while failed queries either throw or are logged.
 */
using System;
using System.Linq;
using System.Text;
using Draberix.Framework.Data;
using System.Data;
using System.Data.SqlClient;
using Draberix.Framework.Handling;
using Draberix.Framework.Core;

namespace Integrador.TiposServico.DBSolusAntigo
{
    public partial class ImportacaoSupervisorPdv
    {
        #region Métodos

        #region Condição de Pagamento

        /// <summary>
        /// Builds one UNION ALL query of twelve SELECTs. The n-th SELECT returns installment n
        /// (num_parc) and its due value VENCn for each active condition in CDCONDPGTO whose
        /// alteration time falls in the inclusive window from dtUltimoImportacaoDado to
        /// dtUltimoEnvioDado. A condition with QTDPARC 3 gives rows for installments 1, 2 and 3.
        /// The first SELECT has no QTDPARC test, so every active condition in the window yields
        /// installment 1 even when QTDPARC is below 1. Returns true after loading _dtExterno, or
        /// throws a wrapped exception.
        /// </summary>
        private Boolean PreencheDataTableCondicaoParcela(DateTime dtUltimoImportacaoDado, DateTime dtUltimoEnvioDado)
        {
            try
            {
                // BdSolusComplemento is prepended so the left join reaches imp_cad_cond_pgto
                // through the external connection; a condition with no row there gets id_cond -1
                // from the isnull.
                string joinComplt = "left join " + BdSolusComplemento + "imp_cad_cond_pgto c on c.id_cond_pgto = p.CODCOND ";

                StringBuilder sql = new StringBuilder();
                sql.Append("select isnull(c.id_cond_pgto, -1) as id_cond, 1 as num_parc, p.VENC1 as venc, p.CODCOND, ");
                // DTALTER and HRALTER are cast and added to form one timestamp; when that is null
                // it falls back to 1900-01-01, so a never-stamped row only enters the window when
                // the lower bound is at or before that value.
                sql.Append("isnull((cast(DTALTER as datetime) + CAST(HRALTER AS DATETIME)), cast('01-01-1900' as datetime)) as dtalter ");
                sql.Append("from CDCONDPGTO p ").Append(joinComplt).Append("where inativo = 'n' and  ");
                sql.Append("isnull((cast(DTALTER as datetime) + CAST(HRALTER AS DATETIME)), cast('01-01-1900' as datetime)) >= ");
                // The bounds go into the text as quoted day-first dd/MM/yyyy strings. In a custom
                // format, ToString puts the current culture's separators in place of '/' and ':',
                // and SQL Server must read the literal as day-first for the comparison to hold.
                sql.Append("'").Append(dtUltimoImportacaoDado.ToString("dd/MM/yyyy HH:mm:ss")).Append("' ");
                sql.Append(" and isnull((cast(DTALTER as datetime) + CAST(HRALTER AS DATETIME)), cast('01-01-1900' as datetime)) <= ");
                sql.Append("'").Append(dtUltimoEnvioDado.ToString("dd/MM/yyyy HH:mm:ss")).Append("' ");
                // Every branch repeats the same projection and window, and UNION ALL needs
                // matching column lists, so a change to the columns or the filter must be made in
                // all twelve SELECTs.
                sql.Append(" union all ");
                sql.Append("select isnull(c.id_cond_pgto, -1) as id_cond, 2 as num_parc, p.VENC2 as venc, p.CODCOND, ");
                sql.Append("isnull((cast(DTALTER as datetime) + CAST(HRALTER AS DATETIME)), cast('01-01-1900' as datetime)) as dtalter ");
                // From installment 2 on, QTDPARC >= n keeps only the conditions that have at least
                // n installments.
                sql.Append("from CDCONDPGTO p ").Append(joinComplt).Append("where inativo = 'n' and  p.QTDPARC >= 2 AND ");
                sql.Append("isnull((cast(DTALTER as datetime) + CAST(HRALTER AS DATETIME)), cast('01-01-1900' as datetime)) >= ");
                sql.Append("'").Append(dtUltimoImportacaoDado.ToString("dd/MM/yyyy HH:mm:ss")).Append("' ");
                sql.Append(" and isnull((cast(DTALTER as datetime) + CAST(HRALTER AS DATETIME)), cast('01-01-1900' as datetime)) <= ");
                sql.Append("'").Append(dtUltimoEnvioDado.ToString("dd/MM/yyyy HH:mm:ss")).Append("' ");
                sql.Append(" union all ");
                sql.Append("select isnull(c.id_cond_pgto, -1) as id_cond, 3 as num_parc, p.VENC3 as venc, p.CODCOND, ");
                sql.Append("isnull((cast(DTALTER as datetime) + CAST(HRALTER AS DATETIME)), cast('01-01-1900' as datetime)) as dtalter ");
                sql.Append("from CDCONDPGTO p ").Append(joinComplt).Append("where inativo = 'n' and  p.QTDPARC >= 3 AND ");
                sql.Append("isnull((cast(DTALTER as datetime) + CAST(HRALTER AS DATETIME)), cast('01-01-1900' as datetime)) >= ");
                sql.Append("'").Append(dtUltimoImportacaoDado.ToString("dd/MM/yyyy HH:mm:ss")).Append("' ");
                sql.Append(" and isnull((cast(DTALTER as datetime) + CAST(HRALTER AS DATETIME)), cast('01-01-1900' as datetime)) <= ");
                sql.Append("'").Append(dtUltimoEnvioDado.ToString("dd/MM/yyyy HH:mm:ss")).Append("' ");
                sql.Append(" union all ");
                sql.Append("select isnull(c.id_cond_pgto, -1) as id_cond, 4 as num_parc, p.VENC4 as venc, p.CODCOND, ");
                sql.Append("isnull((cast(DTALTER as datetime) + CAST(HRALTER AS DATETIME)), cast('01-01-1900' as datetime)) as dtalter ");
                sql.Append("from CDCONDPGTO p ").Append(joinComplt).Append("where inativo = 'n' and  p.QTDPARC >= 4 AND ");
                sql.Append("isnull((cast(DTALTER as datetime) + CAST(HRALTER AS DATETIME)), cast('01-01-1900' as datetime)) >= ");
                sql.Append("'").Append(dtUltimoImportacaoDado.ToString("dd/MM/yyyy HH:mm:ss")).Append("' ");
                sql.Append(" and isnull((cast(DTALTER as datetime) + CAST(HRALTER AS DATETIME)), cast('01-01-1900' as datetime)) <= ");
                sql.Append("'").Append(dtUltimoEnvioDado.ToString("dd/MM/yyyy HH:mm:ss")).Append("' ");
                sql.Append(" union all ");
                sql.Append("select isnull(c.id_cond_pgto, -1) as id_cond, 5 as num_parc, p.VENC5 as venc, p.CODCOND, ");
                sql.Append("isnull((cast(DTALTER as datetime) + CAST(HRALTER AS DATETIME)), cast('01-01-1900' as datetime)) as dtalter ");
                sql.Append("from CDCONDPGTO p ").Append(joinComplt).Append("where inativo = 'n' and  p.QTDPARC >= 5 AND ");
                sql.Append("isnull((cast(DTALTER as datetime) + CAST(HRALTER AS DATETIME)), cast('01-01-1900' as datetime)) >= ");
                sql.Append("'").Append(dtUltimoImportacaoDado.ToString("dd/MM/yyyy HH:mm:ss")).Append("' ");
                sql.Append(" and isnull((cast(DTALTER as datetime) + CAST(HRALTER AS DATETIME)), cast('01-01-1900' as datetime)) <= ");
                sql.Append("'").Append(dtUltimoEnvioDado.ToString("dd/MM/yyyy HH:mm:ss")).Append("' ");
                sql.Append(" union all ");
                sql.Append("select isnull(c.id_cond_pgto, -1) as id_cond, 6 as num_parc, p.VENC6 as venc, p.CODCOND, ");
                sql.Append("isnull((cast(DTALTER as datetime) + CAST(HRALTER AS DATETIME)), cast('01-01-1900' as datetime)) as dtalter ");
                sql.Append("from CDCONDPGTO p ").Append(joinComplt).Append("where inativo = 'n' and  p.QTDPARC >= 6 AND ");
                sql.Append("isnull((cast(DTALTER as datetime) + CAST(HRALTER AS DATETIME)), cast('01-01-1900' as datetime)) >= ");
                sql.Append("'").Append(dtUltimoImportacaoDado.ToString("dd/MM/yyyy HH:mm:ss")).Append("' ");
                sql.Append(" and isnull((cast(DTALTER as datetime) + CAST(HRALTER AS DATETIME)), cast('01-01-1900' as datetime)) <= ");
                sql.Append("'").Append(dtUltimoEnvioDado.ToString("dd/MM/yyyy HH:mm:ss")).Append("' ");
                sql.Append(" union all ");
                sql.Append("select isnull(c.id_cond_pgto, -1) as id_cond, 7 as num_parc, p.VENC7 as venc, p.CODCOND, ");
                sql.Append("isnull((cast(DTALTER as datetime) + CAST(HRALTER AS DATETIME)), cast('01-01-1900' as datetime)) as dtalter ");
                sql.Append("from CDCONDPGTO p ").Append(joinComplt).Append("where inativo = 'n' and  p.QTDPARC >= 7 AND ");
                sql.Append("isnull((cast(DTALTER as datetime) + CAST(HRALTER AS DATETIME)), cast('01-01-1900' as datetime)) >= ");
                sql.Append("'").Append(dtUltimoImportacaoDado.ToString("dd/MM/yyyy HH:mm:ss")).Append("' ");
                sql.Append(" and isnull((cast(DTALTER as datetime) + CAST(HRALTER AS DATETIME)), cast('01-01-1900' as datetime)) <= ");
                sql.Append("'").Append(dtUltimoEnvioDado.ToString("dd/MM/yyyy HH:mm:ss")).Append("' ");
                sql.Append(" union all ");
                sql.Append("select isnull(c.id_cond_pgto, -1) as id_cond, 8 as num_parc, p.VENC8 as venc, p.CODCOND, ");
                sql.Append("isnull((cast(DTALTER as datetime) + CAST(HRALTER AS DATETIME)), cast('01-01-1900' as datetime)) as dtalter ");
                sql.Append("from CDCONDPGTO p ").Append(joinComplt).Append("where inativo = 'n' and  p.QTDPARC >= 8 AND ");
                sql.Append("isnull((cast(DTALTER as datetime) + CAST(HRALTER AS DATETIME)), cast('01-01-1900' as datetime)) >= ");
                sql.Append("'").Append(dtUltimoImportacaoDado.ToString("dd/MM/yyyy HH:mm:ss")).Append("' ");
                sql.Append(" and isnull((cast(DTALTER as datetime) + CAST(HRALTER AS DATETIME)), cast('01-01-1900' as datetime)) <= ");
                sql.Append("'").Append(dtUltimoEnvioDado.ToString("dd/MM/yyyy HH:mm:ss")).Append("' ");
                sql.Append(" union all ");
                sql.Append("select isnull(c.id_cond_pgto, -1) as id_cond, 9 as num_parc, p.VENC9 as venc, p.CODCOND, ");
                sql.Append("isnull((cast(DTALTER as datetime) + CAST(HRALTER AS DATETIME)), cast('01-01-1900' as datetime)) as dtalter ");
                sql.Append("from CDCONDPGTO p ").Append(joinComplt).Append("where inativo = 'n' and  p.QTDPARC >= 9 AND ");
                sql.Append("isnull((cast(DTALTER as datetime) + CAST(HRALTER AS DATETIME)), cast('01-01-1900' as datetime)) >= ");
                sql.Append("'").Append(dtUltimoImportacaoDado.ToString("dd/MM/yyyy HH:mm:ss")).Append("' ");
                sql.Append(" and isnull((cast(DTALTER as datetime) + CAST(HRALTER AS DATETIME)), cast('01-01-1900' as datetime)) <= ");
                sql.Append("'").Append(dtUltimoEnvioDado.ToString("dd/MM/yyyy HH:mm:ss")).Append("' ");
                sql.Append(" union all ");
                sql.Append("select isnull(c.id_cond_pgto, -1) as id_cond, 10 as num_parc, p.VENC10 as venc, p.CODCOND, ");
                sql.Append("isnull((cast(DTALTER as datetime) + CAST(HRALTER AS DATETIME)), cast('01-01-1900' as datetime)) as dtalter ");
                sql.Append("from CDCONDPGTO p ").Append(joinComplt).Append("where inativo = 'n' and  p.QTDPARC >= 10 AND ");
                sql.Append("isnull((cast(DTALTER as datetime) + CAST(HRALTER AS DATETIME)), cast('01-01-1900' as datetime)) >= ");
                sql.Append("'").Append(dtUltimoImportacaoDado.ToString("dd/MM/yyyy HH:mm:ss")).Append("' ");
                sql.Append(" and isnull((cast(DTALTER as datetime) + CAST(HRALTER AS DATETIME)), cast('01-01-1900' as datetime)) <= ");
                sql.Append("'").Append(dtUltimoEnvioDado.ToString("dd/MM/yyyy HH:mm:ss")).Append("' ");
                sql.Append(" union all ");
                sql.Append("select isnull(c.id_cond_pgto, -1) as id_cond, 11 as num_parc, p.VENC11 as venc, p.CODCOND, ");
                sql.Append("isnull((cast(DTALTER as datetime) + CAST(HRALTER AS DATETIME)), cast('01-01-1900' as datetime)) as dtalter ");
                sql.Append("from CDCONDPGTO p ").Append(joinComplt).Append("where inativo = 'n' and  p.QTDPARC >= 11 AND ");
                sql.Append("isnull((cast(DTALTER as datetime) + CAST(HRALTER AS DATETIME)), cast('01-01-1900' as datetime)) >= ");
                sql.Append("'").Append(dtUltimoImportacaoDado.ToString("dd/MM/yyyy HH:mm:ss")).Append("' ");
                sql.Append(" and isnull((cast(DTALTER as datetime) + CAST(HRALTER AS DATETIME)), cast('01-01-1900' as datetime)) <= ");
                sql.Append("'").Append(dtUltimoEnvioDado.ToString("dd/MM/yyyy HH:mm:ss")).Append("' ");
                sql.Append(" union all ");
                sql.Append("select isnull(c.id_cond_pgto, -1) as id_cond, 12 as num_parc, p.VENC12 as venc, p.CODCOND, ");
                sql.Append("isnull((cast(DTALTER as datetime) + CAST(HRALTER AS DATETIME)), cast('01-01-1900' as datetime)) as dtalter ");
                sql.Append("from CDCONDPGTO p ").Append(joinComplt).Append("where inativo = 'n' and  p.QTDPARC >= 12 AND ");
                sql.Append("isnull((cast(DTALTER as datetime) + CAST(HRALTER AS DATETIME)), cast('01-01-1900' as datetime)) >= ");
                // The last branch wraps its bounds with ToQuoted instead of appending the quote
                // characters by hand.
                sql.Append(dtUltimoImportacaoDado.ToString("dd/MM/yyyy HH:mm:ss").ToQuoted());
                sql.Append(" and isnull((cast(DTALTER as datetime) + CAST(HRALTER AS DATETIME)), cast('01-01-1900' as datetime)) <= ");
                sql.Append(dtUltimoEnvioDado.ToString("dd/MM/yyyy HH:mm:ss").ToQuoted());

                // _dtExterno is shared with the other loaders; clearing it first means a failed
                // query leaves it null rather than holding the previous step's rows.
                _dtExterno = null;
                _dtExterno = _dbConnExterno.GetDataTable(sql.AsString());

                return true;

            }
            catch (Exception e)
            {
                // Any failure, including one inside GetDataTable, is rethrown with the original as
                // the inner exception, so the caller decides whether the import stops.
                throw new Exception("Erro na consulta no banco de dados.", e);
            }
        }


        /// <summary>
        /// Reads the _dtExterno filled by PreencheDataTableCondicaoParcela, so it must run after
        /// that call. Each row is inserted on its own, and progress is reported through
        /// EditarMsgEtapa as count over total, e.g. 1 of 40 up to 40 of 40.
        /// </summary>
        private void ValidaCondicaoParcela(String etapa)
        {
            if (!_dtExterno.IsNull())
            {
                Int32 count = 0;
                Int32 maxCount = _dtExterno.Rows.Count;

                foreach (DataRow drExt in _dtExterno.Rows)
                {
                    count++;
                    this.EditarMsgEtapa(etapa, count, maxCount);
                    InserirCondicaoParcela(drExt);
                }
            }
            else
            {
                // When IsNull reports the table as absent, nothing is inserted and only a log line
                // is written.
                this.GravaLog("Não foi possível importar o cadastro de parcelas de condição de pagamento .");
            }
        }

        /// <summary>
        /// Inserts one installment row into imp_cad_cond_pgto_parcela through _dbConnSolus with
        /// named parameters. The installment number and due value are sent as strings, and both
        /// timestamps take the legacy alteration time dtalter. A failed insert is reported with the
        /// condition code and "Parcela n" and not rethrown, so the caller's loop goes on with the
        /// next row.
        /// </summary>
        private void InserirCondicaoParcela(DataRow drExt)
        {
            try
            {
                string sql = "insert into imp_cad_cond_pgto_parcela " +
                    "(id_empresa, id_cond_pgto, num_parcela, dia_vcto, datahora_insercao, datahora_alteracao) " +
                    "values (@id_empresa, @id_cond_pgto, @num_parcela, @dia_vcto, @datahora_insercao, @datahora_alteracao)";
                DatabaseCommand dbComm = new DatabaseCommand(_dbConnSolus);
                dbComm.CommandText = sql;

                dbComm.Parameters["@id_empresa"] = ID_Empresa;
                // id_cond is -1 when the condition had no row in imp_cad_cond_pgto at query time.
                dbComm.Parameters["@id_cond_pgto"] = drExt["id_cond"];
                dbComm.Parameters["@num_parcela"] = drExt["num_parc"].AsString();
                dbComm.Parameters["@dia_vcto"] = drExt["venc"].AsString();
                dbComm.Parameters["@datahora_insercao"] = drExt["dtalter"];
                dbComm.Parameters["@datahora_alteracao"] = drExt["dtalter"];

                dbComm.ExecuteNonQuery();
            }
            catch (Exception e)
            {
                this.TratarRelatorioErros("Condição de Pagamento", drExt["CODCOND"].AsString(),
                    "Parcela " + drExt["num_parc"].AsString(), e, drExt["CODCOND"].AsString());
            }
        }

        #endregion

        #region Forma de pagamento

        /// <summary>
        /// Removes from the local tables every payment method that is no longer active in the
        /// legacy system. It reads the active CODFORMA values, then deletes from
        /// imp_cad_forma_cond_pgto and from imp_cad_forma_pgto all rows whose id_forma_pgto is not
        /// among them. When there are no active methods both deletes are skipped, so an empty
        /// legacy list leaves local data as it is. Errors are only logged, and the import
        /// continues.
        /// </summary>
        private void TratamentoFormaPgto()
        {
            try
            {
                StringBuilder sql = new StringBuilder();
                sql.Append("select CODFORMA from CDFORMAPGTO where inativo = 'n'");

                _dtExterno = null;
                _dtExterno = _dbConnExterno.GetDataTable(sql.AsString());

                // Keeps the code from building "not in()" with an empty list, which SQL Server
                // does not accept.
                if (_dtExterno.Rows.Count > 0)
                {
                    sql = new StringBuilder();
                    sql.Append("delete from imp_cad_forma_cond_pgto where id_forma_pgto not in(");

                    // Builds one placeholder per row; for three rows the text becomes "@codforma0,
                    // @codforma1, @codforma2", with no comma after the last.
                    for (int i = 0; i < _dtExterno.Rows.Count; i++)
                    {
                        if ((i + 1) == _dtExterno.Rows.Count)
                            sql.Append("@codforma" + i);
                        else
                            sql.Append("@codforma" + i + ", ");
                    }

                    sql.Append(")");

                    DatabaseCommand dbComm = new DatabaseCommand(_dbConnSolus);
                    dbComm.CommandText = sql.ToString();
                    // Values are bound by the same index, so placeholder @codformaN carries the
                    // CODFORMA of row N.
                    for (int i = 0; i < _dtExterno.Rows.Count; i++)
                        dbComm.Parameters["@codforma" + i] = _dtExterno.GetRowCell(i, "CODFORMA");
                    dbComm.ExecuteNonQuery();

                    // The second delete rebuilds the same placeholder list for imp_cad_forma_pgto
                    // and runs after imp_cad_forma_cond_pgto has been pruned.
                    sql = new StringBuilder();
                    sql.Append("delete from imp_cad_forma_pgto where id_forma_pgto not in(");

                    for (int i = 0; i < _dtExterno.Rows.Count; i++)
                    {
                        if ((i + 1) == _dtExterno.Rows.Count)
                            sql.Append("@codforma" + i);
                        else
                            sql.Append("@codforma" + i + ", ");
                    }

                    sql.Append(")");

                    dbComm = new DatabaseCommand(_dbConnSolus);
                    dbComm.CommandText = sql.ToString();
                    for (int i = 0; i < _dtExterno.Rows.Count; i++)
                        dbComm.Parameters["@codforma" + i] = _dtExterno.GetRowCell(i, "CODFORMA");
                    dbComm.ExecuteNonQuery();
                }
            }
            catch (Exception e)
            {
                // The exception text is appended to the log message and nothing is rethrown, so
                // ImportarFormaPgto goes on to the load step.
                this.GravaLog("Erro na consulta no banco de dados." + e);
            }
        }

        /// <summary>
        /// Runs the payment-method import in a fixed order: cleanup of inactive methods, load of
        /// changed methods into _dtExterno, insert or update per row, then administrator flags.
        /// _errorCount is reset first, so the result counts only what happened since this call:
        /// false when it ends above zero, true otherwise. An exception from
        /// PreencheDataTableFormaPgto propagates to the caller.
        /// </summary>
        public Boolean ImportarFormaPgto(string etapa, DateTime dtUltimoImportacaoDado, DateTime dtUltimoEnvioDado)
        {
            _errorCount = 0;

            TratamentoFormaPgto();

            // PreencheDataTableFormaPgto either returns true or throws, so this branch runs
            // whenever the load succeeded.
            if (PreencheDataTableFormaPgto(dtUltimoImportacaoDado, dtUltimoEnvioDado))
            {
                ValidaFormaPgto(etapa);
                DadosAdmFormaPgto();
            }

            if (_errorCount > 0)
                return false;
            return true;
        }

        /// <summary>
        /// Reads four result sets from CDADMINISTRADORAS joined to CDFORMAPGTO, one per
        /// administrator flag. Each lists the distinct methods that have an active administrator
        /// with that flag set to 'S'. The WHERE on cda columns drops methods with no administrator,
        /// so every returned flag is 1. The dados_cliente and contra_vale sets are written to
        /// imp_cad_forma_pgto, and the flags are only set to 1 here, never reset. Any failure is
        /// reported once and stops the remaining updates.
        /// </summary>
        private void DadosAdmFormaPgto()
        {
            try
            {
                string sql = "select distinct f.CODFORMA, case when " +
                             "cda.CHECA_DADOS_CLI='S' then 1 else 0 end as dados_cliente from CDFORMAPGTO f " +
                             "left join CDADMINISTRADORAS as cda on cda.CODFORMAPGTO = f.CODFORMA where cda.CHECA_DADOS_CLI='S' and cda.INATIVO='N';" +

                             " select distinct f.CODFORMA, case when " +
                             "cda.IMP_CONTRA_VALE='S' then 1 else 0 end as contra_vale from CDFORMAPGTO f " +
                             "left join CDADMINISTRADORAS as cda on cda.CODFORMAPGTO = f.CODFORMA where cda.IMP_CONTRA_VALE='S' and cda.INATIVO='N';" +

                             " select distinct f.CODFORMA, case when " +
                             "cda.LANC_BT_FINANC_PAGAR='S' then 1 else 0 end as titulo_pagar " +
                             " from CDFORMAPGTO f left join CDADMINISTRADORAS as cda on cda.CODFORMAPGTO = f.CODFORMA where cda.LANC_BT_FINANC_PAGAR='S' and cda.INATIVO='N';" +

                             " select distinct f.CODFORMA, case when " +
                             "cda.LANC_BT_FINANC_RECEBER='S' then 1 else 0 end as titulo_receber from CDFORMAPGTO f " +
                             "left join CDADMINISTRADORAS as cda on cda.CODFORMAPGTO = f.CODFORMA where cda.LANC_BT_FINANC_RECEBER='S' and cda.INATIVO='N'; ";

                // The renaming below relies on the result sets coming back in the order of the
                // SELECTs: index 0 dados_cliente, 1 contra_vale, 2 titulo_pagar, 3 titulo_receber.
                var ds = _dbConnExterno.GetDataSet(sql);

                ds.Tables[0].TableName = "dados_cliente";
                ds.Tables[1].TableName = "contra_vale";
                ds.Tables[2].TableName = "titulo_pagar";
                ds.Tables[3].TableName = "titulo_receber";

                if (!ds.IsNull())
                {
                    #region dados cliente

                    foreach (DataRow drDados in ds.Tables["dados_cliente"].Rows)
                    {
                        string sql1 = "update imp_cad_forma_pgto set " +
                                      "verifica_dados_cliente = @verifica_dados_cliente " +
                                      "where id_forma_pgto = @id_forma_pgto";

                        DatabaseCommand dbComm = new DatabaseCommand(_dbConnSolus);
                        dbComm.CommandText = sql1;
                        // Each row updates the method whose id_forma_pgto equals CODFORMA; a
                        // method with no local row updates nothing.
                        dbComm.Parameters["@id_forma_pgto"] = drDados["CODFORMA"];
                        dbComm.Parameters["@verifica_dados_cliente"] = drDados["dados_cliente"];

                        bool executou = dbComm.ExecuteNonQuery() > 0;
                    }

                    #endregion

                    #region contra vale

                    foreach (DataRow drDados in ds.Tables["contra_vale"].Rows)
                    {
                        string sql1 = "update imp_cad_forma_pgto set " +
                                      "imprime_contra_vale = @imprime_contra_vale " +
                                      "where id_forma_pgto = @id_forma_pgto";

                        DatabaseCommand dbComm = new DatabaseCommand(_dbConnSolus);
                        dbComm.CommandText = sql1;
                        dbComm.Parameters["@id_forma_pgto"] = drDados["CODFORMA"];
                        dbComm.Parameters["@imprime_contra_vale"] = drDados["contra_vale"];

                        bool executou = dbComm.ExecuteNonQuery() > 0;
                    }

                    #endregion
                }
            }
            catch (Exception e)
            {
                this.TratarRelatorioErros("Forma de Pagamento", "",
              "Erro na atualização de dados da administradora na forma de pagamento.", e, "");
            }
        }

        /// <summary>
        /// Decides whether the cash payment method, given by COD_FORMA_DINHEIRO in PARAM_GERAL,
        /// gets lanca_titulo_receber_baixado = 1. The first result set lists its active
        /// administrators, and the second lists its active conditions grouped with installment
        /// count and first due value. The flag is set only when the cash method has no
        /// administrator code above zero and its first condition row has qtde_cond 1, one
        /// installment and VENC1 0. For example, a single link to a condition with QTDPARC 1 and
        /// VENC1 0 qualifies, while VENC1 30 does not.
        /// </summary>
        private void DadosFormaPgtoDinheiro()
        {
            try
            {
                // @cod is declared once and used by both SELECTs in the batch; with top 1 and no
                // ORDER BY, the PARAM_GERAL row used is whichever one the server returns first.
                string sql = " declare @cod int set @cod = (select top 1 COD_FORMA_DINHEIRO from PARAM_GERAL) " +
                             " select CODADMINISTRADORA from CDADMINISTRADORAS where CODFORMAPGTO = @cod and INATIVO = 'N'; " +

                             " select CODFORMA, cf.CODCOND, COUNT(codforma) as qtde_cond, c.QTDPARC as qtde_parcelas, c.VENC1 as dias_vcto " +
                             "  from CDCONDFORMA cf inner join CDCONDPGTO c on cf.CODCOND = c.CODCOND " +
                             "  where CODFORMA = @cod and (cf.INATIVO = 'N' or cf.INATIVO is null) and (c.INATIVO = 'N' or c.INATIVO is null)" +
                             "  group by CODFORMA, cf.CODCOND, c.VENC1, c.QTDPARC;";

                var ds = _dbConnExterno.GetDataSet(sql);

                if (!ds.IsNull())
                {
                    ds.Tables[0].TableName = "adm";
                    ds.Tables[1].TableName = "dinheiro";
                    bool temAdm = false;

                    // Only the first administrator row is checked, and a code of 0 or below counts
                    // as no administrator.
                    if (ds.Tables["adm"].Rows.Count > 0)
                    {
                        int CODADMINISTRADORA = ConvertType.ToInt32(ds.Tables["adm"].Rows[0]["CODADMINISTRADORA"]);
                        temAdm = CODADMINISTRADORA > 0;
                    }

                    if (!temAdm && ds.Tables["dinheiro"].Rows.Count > 0)
                    {
                        // Only the first grouped row is examined, even when the cash method has
                        // several conditions.
                        DataRow drDinheiro = ds.Tables["dinheiro"].Rows[0];

                        int CODFORMA = ConvertType.ToInt32(drDinheiro["CODFORMA"]);
                        int qtde_cond = ConvertType.ToInt32(drDinheiro["qtde_cond"]);
                        int qtde_parcelas = ConvertType.ToInt32(drDinheiro["qtde_parcelas"]);
                        int dias_vcto = ConvertType.ToInt32(drDinheiro["dias_vcto"]);

                        if (qtde_cond == 1 && qtde_parcelas == 1 && dias_vcto == 0)
                        {
                            string sql1 = "update imp_cad_forma_pgto set " +
                                          "lanca_titulo_receber_baixado = @lanca_titulo_receber_baixado " +
                                          "where id_forma_pgto = @id_forma_pgto";

                            DatabaseCommand dbComm = new DatabaseCommand(_dbConnSolus);
                            dbComm.CommandText = sql1;
                            dbComm.Parameters["@id_forma_pgto"] = drDinheiro["CODFORMA"];
                            dbComm.Parameters["@lanca_titulo_receber_baixado"] = 1;

                            bool executou = dbComm.ExecuteNonQuery() > 0;
                        }
                    }
                }
            }
            catch (Exception e)
            {
                this.TratarRelatorioErros("Forma de Pagamento", "",
               "Erro na atualização de dados do dinheiro na forma de pagamento.", e, "");
            }
        }

        /// <summary>
        /// Loads into _dtExterno the active payment methods changed in the window, one row per
        /// method, with S/N columns turned into 1/0 flags and with the local id and alteration time
        /// from imp_cad_forma_pgto. The window runs from the field ultimoEnvioDadoIntegracao to
        /// dtUltimoEnvioDado and includes both ends; methods are also selected when PARAM_GERAL
        /// changed in that window. Throws a wrapped exception on failure.
        /// </summary>
        private Boolean PreencheDataTableFormaPgto(DateTime dtUltimoImportacaoDado, DateTime dtUltimoEnvioDado)
        {
            try
            {
                StringBuilder sql = new StringBuilder();
                sql.Append("select distinct f.CODFORMA, f.DESCRICAO, f.VLRTAXA, ");
                sql.Append("case when f.IMPRIMECOMPROVANTE='S' then 1 else 0 end as imprime_cupom, ");
                sql.Append("case when f.IMPRIME_ITENS_COMPROVANTE='S' then 1 else 0 end as imprime_itens, ");
                sql.Append("case when f.PEDECLI='S' then 1 else 0 end as cli, ");
                sql.Append("case when f.VERIFICASALDO='S' then 1 else 0 end as saldo, ");
                sql.Append("case when f.PERMITE_TROCO='S' then 1 else 0 end as troco, ");
                sql.Append("case when f.PEDE_SENHACLI='S' then 1 else 0 end as senha_cli, ");
                sql.Append("case when f.USA_SANGRIA='S' then 1 else 0 end as sangria, ");
                sql.Append("case when f.USA_SUPRIMENTO='S' then 1 else 0 end as suprimento, ");
                sql.Append("case when f.ABREGAVETAPDV='S' then 1 else 0 end as abre_gaveta, ");
                // A method asks for cheque data when its code equals COD_FORMA_CHEQUE in
                // PARAM_GERAL.
                sql.Append("case when (select top 1 COD_FORMA_CHEQUE from PARAM_GERAL) = f.CODFORMA then 1 else 0 end as pede_dados_cheque, ");
                // index_ecf maps the PARAM_GERAL codes to cash 1, cheque 2, card 3, ticket 4 and
                // any other code 5. The WHEN branches are tested in written order, so a code set
                // as both cash and ticket gets 1, and one set as both ticket and cheque gets 4.
                sql.Append("case when f.CODFORMA = (select top 1 COD_FORMA_DINHEIRO from PARAM_GERAL) then 1 ");
                sql.Append("when f.CODFORMA = (select top 1 COD_FORMA_TICKET from PARAM_GERAL) then 4 ");
                sql.Append("when f.CODFORMA = (select top 1 COD_FORMA_CHEQUE from PARAM_GERAL) then 2 ");
                sql.Append("when f.CODFORMA = (select top 1 COD_FORMA_CARTAO from PARAM_GERAL) then 3 ");
                // id_forma -1 marks a method with no local row; ValidaFormaPgto inserts those rows
                // and considers the others for update.
                sql.Append("else 5 end as index_ecf, isnull(fp.id_forma_pgto, -1) as id_forma, ");
                sql.Append("isnull(fp.datahora_alteracao, '1900-01-01') as datahora_alteracao, ");
                sql.Append("isnull((cast(f.DTALTER as datetime) + CAST(f.HRALTER AS DATETIME)), cast('01-01-1900' as datetime)) as dtalter ");
                sql.AppendLine("from CDFORMAPGTO as f ");
                sql.AppendLine("left join ");
                // This join adds no columns, so a method with several administrators yields
                // duplicate rows, which the DISTINCT collapses.
                sql.Append("CDADMINISTRADORAS as cda on cda.CODFORMAPGTO = f.CODFORMA  ");
                sql.AppendLine("left join ").Append(BdSolusComplemento);
                // Two parentheses open here: the outer one groups the two OR branches, and the
                // inner one holds the alteration window, closed by the "')" appended below.
                sql.Append("imp_cad_forma_pgto fp on fp.id_forma_pgto = f.CODFORMA WHERE f.inativo = 'n' and ((");
                sql.AppendLine("isnull((cast(f.DTALTER as datetime) + CAST(f.HRALTER AS DATETIME)), cast('01-01-1900' as datetime)) >= ");
                sql.Append(ultimoEnvioDadoIntegracao.ToString("dd/MM/yyyy HH:mm:ss").ToQuoted());
                sql.AppendLine(" and isnull((cast(f.DTALTER as datetime) + CAST(f.HRALTER AS DATETIME)), cast('01-01-1900' as datetime)) <= ");
                sql.Append("'").Append(dtUltimoEnvioDado.ToString("dd/MM/yyyy HH:mm:ss")).Append("') or (");

                // The second branch does not refer to f. So a PARAM_GERAL change inside the window
                // selects every active payment method, even ones not changed in the legacy system.
                ValidaParamGeral(dtUltimoEnvioDado, ref sql);
                // Closes the outer parenthesis opened before the first branch; ValidaParamGeral
                // has already closed its own.
                sql.Append(")");

                _dtExterno = null;
                _dtExterno = _dbConnExterno.GetDataTable(sql.AsString());

                return true;
            }
            catch (Exception e)
            {
                throw new Exception("Erro na consulta no banco de dados.", e);
            }
        }

        /// <summary>
        /// Appends the second OR branch to the caller's builder: the expression returned by
        /// GetStrSqlTableUpdateDateTime for PARAM_GERAL, compared with the same bounds as the
        /// method window, followed by a closing parenthesis. The caller must write "or (" before
        /// calling and add the final ")" afterwards.
        /// </summary>
        private void ValidaParamGeral(DateTime dtUltimoEnvioDado, ref StringBuilder sql)
        {
            // The returned SQL text is used twice, once for each bound, so it must be an
            // expression that can stand on the left of both >= and <=.
            var upd = GetStrSqlTableUpdateDateTime("PARAM_GERAL", true);
            sql.AppendLine(upd);
            sql.Append(" >= ");
            sql.Append(ultimoEnvioDadoIntegracao.ToString("dd/MM/yyyy HH:mm:ss").ToQuoted()).Append(" and ");
            sql.Append(upd);
            sql.Append(" <= ");
            sql.Append(dtUltimoEnvioDado.ToString("dd/MM/yyyy HH:mm:ss").ToQuoted()).Append(")");
        }


        /// <summary>
        /// Walks the _dtExterno loaded by PreencheDataTableFormaPgto and reports progress as it
        /// goes. Methods with id_forma -1 are inserted. The others are updated only when the stored
        /// datahora_alteracao is not later than the legacy dtalter, so equal times still update,
        /// while a local row stamped, say, one hour after dtalter is left untouched.
        /// </summary>
        private void ValidaFormaPgto(String etapa)
        {
            if (!_dtExterno.IsNull())
            {
                Int32 count = 0;
                Int32 maxCount = _dtExterno.Rows.Count;

                foreach (DataRow drExt in _dtExterno.Rows)
                {
                    count++;
                    this.EditarMsgEtapa(etapa, count, maxCount);

                    var forma_pgto = ConvertType.ToInt32(drExt["id_forma"]);
                    DateTime dtAlter = ConvertType.ToDateTime(drExt["dtalter"]);
                    DateTime datahora_alteracao = ConvertType.ToDateTime(drExt["datahora_alteracao"]);

                    if (forma_pgto != -1)
                    {
                        if (datahora_alteracao <= dtAlter)
                        {
                            AtualizarFormaPgto(drExt);
                        }
                    }
                    else
                    {
                        InserirFormaPgto(drExt);
                    }
                }
            }
            else
            {
                // When IsNull reports the table as absent, no method is inserted or updated, and
                // only a log line is written.
                this.GravaLog("Não foi possível importar o cadastro de formas de pagamento.");
            }
        }
        #endregion

        #endregion
    }
}
