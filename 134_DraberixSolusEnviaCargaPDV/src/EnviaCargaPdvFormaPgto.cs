/*
 * Copies payment forms from CDFORMAPGTO, their administrator flags, and the installment days of
 * payment conditions from CDCONDPGTO into the imp_cad_* tables. It reads through dbConn and builds
 * or runs commands on conSupervisor. Each loader fills the shared _dtExterno table, and per-row
 * builders turn one row into SQL text through DatabaseCommand.CompileCommandText; a failing
 * builder returns an empty string and counts an error in _errorCount. ImportarFormaPgto drives the
 * payment-form path: it builds the cleanup deletes, reloads _dtExterno with changed forms,
 * collects inserts or updates, adds the condition commands and sends everything as one BEGIN…END
 * command. Because _dtExterno and _errorCount are shared, call order matters: each loader replaces
 * the table the previous step read, and ImportarFormaCondicaoPgto resets the counter.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Text;
using Draberix.Database;
using Draberix.Dialog;
using Draberix.Framework.Core;
using Draberix.Framework.Data;

namespace Draberix.Solus.EnviaCargaPDV
{
    public partial class EnviaCargaPDV
    {
        /// <summary>
        /// Retorna TRUE caso consiga preencher o datatable externo
        /// </summary>
        /// <param name="dtUltimoImportacaoDado"></param>
        /// <returns></returns>
        private bool PreencheDataTableCondicaoParcela(DateTime dtUltimoImportacaoDado)
        {
            // Turns the twelve fixed columns VENC1..VENC12 of each active condition into one row
            // per installment, using a UNION ALL of twelve selects. Slot n is included only when
            // QTDPARC >= n, and slot 1 has no such filter, so even a condition with QTDPARC 0
            // yields one row. For example, QTDPARC = 3 yields rows with num_parc 1, 2 and 3
            // carrying VENC1, VENC2 and VENC3, and VENC4..VENC12 are ignored. A null CODCOND
            // becomes id_cond -1.
            try
            {
                #region query

                StringBuilder sql = new StringBuilder();

                sql.Append("select isnull(p.CODCOND, -1) as id_cond, 1 as num_parc, p.VENC1 as venc, p.CODCOND, ");

                // dtalter joins the separate date and time columns by adding their two datetime
                // casts; if either is null the sum is null, the isnull fallback of 1900-01-01
                // applies, and the column is never null.
                sql.Append("isnull((cast(DTALTER as datetime) + CAST(HRALTER AS DATETIME)), cast('01-01-1900' as datetime)) as dtalter ");

                sql.Append("from CDCONDPGTO p ").Append("where inativo = 'n' ");

                sql.Append(" union all ");

                sql.Append("select isnull(p.CODCOND, -1) as id_cond, 2 as num_parc, p.VENC2 as venc, p.CODCOND, ");

                sql.Append("isnull((cast(DTALTER as datetime) + CAST(HRALTER AS DATETIME)), cast('01-01-1900' as datetime)) as dtalter ");

                sql.Append("from CDCONDPGTO p ").Append("where inativo = 'n' and  p.QTDPARC >= 2 ");

                sql.Append(" union all ");

                sql.Append("select isnull(p.CODCOND, -1) as id_cond, 3 as num_parc, p.VENC3 as venc, p.CODCOND, ");

                sql.Append("isnull((cast(DTALTER as datetime) + CAST(HRALTER AS DATETIME)), cast('01-01-1900' as datetime)) as dtalter ");

                sql.Append("from CDCONDPGTO p ").Append("where inativo = 'n' and  p.QTDPARC >= 3 ");

                sql.Append(" union all ");

                sql.Append("select isnull(p.CODCOND, -1) as id_cond, 4 as num_parc, p.VENC4 as venc, p.CODCOND, ");

                sql.Append("isnull((cast(DTALTER as datetime) + CAST(HRALTER AS DATETIME)), cast('01-01-1900' as datetime)) as dtalter ");

                sql.Append("from CDCONDPGTO p ").Append("where inativo = 'n' and  p.QTDPARC >= 4 ");

                sql.Append(" union all ");

                sql.Append("select isnull(p.CODCOND, -1) as id_cond, 5 as num_parc, p.VENC5 as venc, p.CODCOND, ");

                sql.Append("isnull((cast(DTALTER as datetime) + CAST(HRALTER AS DATETIME)), cast('01-01-1900' as datetime)) as dtalter ");

                sql.Append("from CDCONDPGTO p ").Append("where inativo = 'n' and  p.QTDPARC >= 5 ");

                sql.Append(" union all ");

                sql.Append("select isnull(p.CODCOND, -1) as id_cond, 6 as num_parc, p.VENC6 as venc, p.CODCOND, ");

                sql.Append("isnull((cast(DTALTER as datetime) + CAST(HRALTER AS DATETIME)), cast('01-01-1900' as datetime)) as dtalter ");

                sql.Append("from CDCONDPGTO p ").Append("where inativo = 'n' and  p.QTDPARC >= 6 ");

                sql.Append(" union all ");

                sql.Append("select isnull(p.CODCOND, -1) as id_cond, 7 as num_parc, p.VENC7 as venc, p.CODCOND, ");

                sql.Append("isnull((cast(DTALTER as datetime) + CAST(HRALTER AS DATETIME)), cast('01-01-1900' as datetime)) as dtalter ");

                sql.Append("from CDCONDPGTO p ").Append("where inativo = 'n' and  p.QTDPARC >= 7 ");

                sql.Append(" union all ");

                sql.Append("select isnull(p.CODCOND, -1) as id_cond, 8 as num_parc, p.VENC8 as venc, p.CODCOND, ");

                sql.Append("isnull((cast(DTALTER as datetime) + CAST(HRALTER AS DATETIME)), cast('01-01-1900' as datetime)) as dtalter ");

                sql.Append("from CDCONDPGTO p ").Append("where inativo = 'n' and  p.QTDPARC >= 8 ");

                sql.Append(" union all ");

                sql.Append("select isnull(p.CODCOND, -1) as id_cond, 9 as num_parc, p.VENC9 as venc, p.CODCOND, ");

                sql.Append("isnull((cast(DTALTER as datetime) + CAST(HRALTER AS DATETIME)), cast('01-01-1900' as datetime)) as dtalter ");

                sql.Append("from CDCONDPGTO p ").Append("where inativo = 'n' and  p.QTDPARC >= 9 ");

                sql.Append(" union all ");

                sql.Append("select isnull(p.CODCOND, -1) as id_cond, 10 as num_parc, p.VENC10 as venc, p.CODCOND, ");

                sql.Append("isnull((cast(DTALTER as datetime) + CAST(HRALTER AS DATETIME)), cast('01-01-1900' as datetime)) as dtalter ");

                sql.Append("from CDCONDPGTO p ").Append("where inativo = 'n' and  p.QTDPARC >= 10 ");

                sql.Append(" union all ");

                sql.Append("select isnull(p.CODCOND, -1) as id_cond, 11 as num_parc, p.VENC11 as venc, p.CODCOND, ");

                sql.Append("isnull((cast(DTALTER as datetime) + CAST(HRALTER AS DATETIME)), cast('01-01-1900' as datetime)) as dtalter ");

                sql.Append("from CDCONDPGTO p ").Append("where inativo = 'n' and  p.QTDPARC >= 11 ");

                sql.Append(" union all ");

                sql.Append("select isnull(p.CODCOND, -1) as id_cond, 12 as num_parc, p.VENC12 as venc, p.CODCOND, ");

                sql.Append("isnull((cast(DTALTER as datetime) + CAST(HRALTER AS DATETIME)), cast('01-01-1900' as datetime)) as dtalter ");

                sql.Append("from CDCONDPGTO p ").Append("where inativo = 'n' and  p.QTDPARC >= 12 ");

                #endregion

                // The result replaces _dtExterno; a DataSet without tables yields an empty table
                // rather than null, so ValidaCondicaoParcela then sees zero rows instead of
                // reporting a failure.
                DataSet ds = dbConn.AsDataset(sql.AsString());
                _dtExterno = ds.Tables.Count > 0 ? ds.Tables[0] : new DataTable();
                return true;
            }
            catch (Exception e)
            {
                // Any failure in building or running the query is shown to the user, stored with
                // the full exception text in MsgErro, counted in _errorCount, and signalled by
                // returning false; _dtExterno keeps whatever it held before.
                Msg.Warning("Não foi possível importar os dados de parcela de condição de pagamento." + e.Message);
                MsgErro = "Não foi possível importar os dados de parcela de condição de pagamento." + e;

                _errorCount++;
                return false;
            }      

        }

        /// <summary>
        /// Builds one insert text per row of _dtExterno, which must already hold the installment
        /// rows from PreencheDataTableCondicaoParcela. Rows whose builder failed come back as empty
        /// strings and are left out, so the list can be shorter than the table or empty. A null
        /// _dtExterno is reported and counted as an error, and an empty list is returned.
        /// </summary>
        private List<string> ValidaCondicaoParcela()
        {
            List<string> sql = new List<string>();

            if (!_dtExterno.IsNull())
            {
                foreach (DataRow drExt in _dtExterno.Rows)
                {
                    string comandosql = InserirCondicaoParcela(drExt);

                    if (comandosql.IsNotNullOrEmpty())
                    {
                        sql.Add(comandosql);
                    }
                }
            }
            else
            {
                Msg.Warning("Não foi possível importar os dados de parcela de condição de pagamento.");
                MsgErro = "Não foi possível importar os dados de parcela de condição de pagamento.";
                _errorCount++;
            }
            return sql;
        }
        /// <summary>
        /// Returns the insert for one installment row as SQL text instead of executing it, filling
        /// the parameters from the columns of the UNION query and compiling them with
        /// CompileCommandText. On any exception it reports and counts the error and returns an
        /// empty string, which ValidaCondicaoParcela treats as a row to skip.
        /// </summary>
        private string InserirCondicaoParcela(DataRow drExt)
        {
            string sql = "";

            try
            {

                string generated = "insert into imp_cad_cond_pgto_parcela (id_empresa, id_cond_pgto, num_parcela, "
                    + "dia_vcto, datahora_insercao, datahora_alteracao) values (@id_empresa, @id_cond_pgto, @num_parcela, "
                    + "@dia_vcto, @datahora_insercao, @datahora_alteracao)";

                var connection = new DatabaseCommand(conSupervisor)
                {
                    CommandText = generated
                };

                connection.Parameters["@id_empresa"] = ID_Empresa;
                connection.Parameters["@id_cond_pgto"] = drExt["id_cond"];
                // num_parc and venc are passed as strings through AsString, while id_cond and
                // dtalter are passed as the raw column values.
                connection.Parameters["@num_parcela"] = drExt["num_parc"].AsString();
                connection.Parameters["@dia_vcto"] = drExt["venc"].AsString();
                // Both timestamps take the back-office change time dtalter, so the inserted row
                // records when the source changed rather than when it was copied.
                connection.Parameters["@datahora_insercao"] = drExt["dtalter"] ;
                connection.Parameters["@datahora_alteracao"] = drExt["dtalter"];

                sql = connection.CompileCommandText();
            }
            catch (Exception e)
            {
                Msg.Warning("Não foi possível importar os dados de parcela de condição de pagamento." + e.Message);
                // The condition code is appended to MsgErro so the failing row can be identified,
                // while the user warning shows only the exception message.
                MsgErro = "Não foi possível importar os dados de parcela de condição de pagamento." + drExt["id_cond"]?.ToString() + ". " + e;
                _errorCount++;
            }
            return sql;
        }      

        /// <summary>
        /// Builds, but does not run, two deletes that remove every payment form whose code is not
        /// among the active CODFORMA values of CDFORMAPGTO: first from imp_cad_forma_cond_pgto,
        /// then from imp_cad_forma_pgto. It overwrites _dtExterno with the active codes, so it must
        /// run before PreencheDataTableFormaPgto reloads that table, as ImportarFormaPgto does.
        /// </summary>
        private string TratamentoFormaPgto()
        {
            string sql = "";

            try
            {
                StringBuilder sqlDelete = new StringBuilder();
                
                // Traz as forma de Pgto do Solus
                sqlDelete.Append("select CODFORMA from CDFORMAPGTO where inativo = 'n'");
                // Clearing _dtExterno before the query means that if the query throws, the table
                // stays null instead of still holding rows from an earlier step.
                _dtExterno = null;
                var ds = dbConn.AsDataset(sqlDelete.AsString());
                _dtExterno = ds.Tables.Count > 0 ? ds.Tables[0] : new DataTable();

                
                // With no active forms the method returns an empty string and nothing is deleted,
                // so a delete with an empty NOT IN list, which is not valid SQL, is never emitted.
                if (_dtExterno.Rows.Count > 0)
                {
                    sqlDelete = new StringBuilder();

                    sqlDelete.Append(" delete from imp_cad_forma_cond_pgto where id_forma_pgto not in(");
                    // Percorrendo a DataTable para remover as condições das formas de pagamento inativas
                    for (int i = 0; i < _dtExterno.Rows.Count; i++)
                    {                        
                        // Codes are joined with ", " and the last one gets no separator; for
                        // active codes 1, 3 and 7 the first statement becomes delete from
                        // imp_cad_forma_cond_pgto where id_forma_pgto not in(1, 3, 7).
                        if (i + 1 == _dtExterno.Rows.Count)
                        {
                            sqlDelete.Append(_dtExterno.GetRowCell(i, "CODFORMA"));
                        }
                        else
                        {
                            sqlDelete.Append(_dtExterno.GetRowCell(i, "CODFORMA")?.ToString() + ", ");
                        }                        
                    }
                    // The newline separates the two deletes within the one text, which
                    // ImportarFormaPgto later places first inside its BEGIN…END batch.
                    sqlDelete.Append(")\n");

                    // Deletando da tabela de forma de pagamento as formas inativas
                    sqlDelete.Append(" delete from imp_cad_forma_pgto where id_forma_pgto not in(");
                    // The second delete repeats the same code list against imp_cad_forma_pgto
                    // itself, after the links of those forms were removed by the first statement.
                    for (int i = 0; i < _dtExterno.Rows.Count; i++)
                    {
                        if (i + 1 == _dtExterno.Rows.Count)
                        {
                            sqlDelete.Append(_dtExterno.GetRowCell(i, "CODFORMA"));
                        }
                        else
                        {
                            sqlDelete.Append(_dtExterno.GetRowCell(i, "CODFORMA")?.ToString() + ", ");
                        }                      
                    }
                    sqlDelete.Append(")");

                    // The delete text has no parameters, but it still goes through
                    // DatabaseCommand.CompileCommandText like the other generated commands, and
                    // that result is what is returned.
                    var tratamento = new DatabaseCommand(conSupervisor)
                    {
                        CommandText = sqlDelete.ToString()
                    };

                    sql = tratamento.CompileCommandText();
                }
            }
            catch (Exception e)
            {
                // On failure the cleanup text stays empty, so ImportarFormaPgto carries on without
                // deleting anything, with the error counted.
                Msg.Warning("Não foi possível importar os dados de Forma de Pagamento." + e.Message);
                MsgErro = "Não foi possível importar os dados de Forma de Pagamento." + e;
                _errorCount++;
            }
            return sql;
        }

        /// <summary>
        /// Runs the whole payment-form import. The counter is reset at the start, so _errorCount
        /// afterwards reflects only this run: errors from the cleanup, the row builders and the
        /// condition step. Cleanup is built first because TratamentoFormaPgto and
        /// PreencheDataTableFormaPgto both overwrite _dtExterno, and the changed forms must be the
        /// last thing loaded before ValidaFormaPgto reads the table.
        /// </summary>
        public void ImportarFormaPgto(DateTime dtUltimoImportacaoDado)
        {
            _errorCount = 0;

            var tratamentoFormaPgto = TratamentoFormaPgto().ToString();

            //retorna verdadeiro caso consiga preencher o datatable
            if (PreencheDataTableFormaPgto(dtUltimoImportacaoDado))
            {
                //pega a lista de comandos sql das formas de pagamento
                var listaSql = ValidaFormaPgto();

                //pega a lista de comando sql das condiçoes
                List<string> listaSqlCondicoes; 
                // Worked through: if the form steps counted two errors, they are saved here; the
                // condition step resets _errorCount to zero and counts one more, and adding the
                // saved value leaves 3.
                int errosFormaPgto = _errorCount;
                // The condition step receives the DtInicio field, not this method's
                // dtUltimoImportacaoDado argument. listaSql is already built at this point, so
                // anything the condition step loads cannot change the form commands.
                ImportarFormaCondicaoPgto(DtInicio, out listaSqlCondicoes);                               
                _errorCount += errosFormaPgto;

                try
                {
                    #region Formando string sql para forma de pgto

                    // The batch is ordered as follows: deletes of inactive forms first, then the
                    // per-form inserts and updates, and finally the condition commands. Each
                    // update first deletes that form's condition links, so those deletes always
                    // run before any condition command in the same batch.
                    var sql = new StringBuilder();

                    //Adiciona o BEGIN ao comando sql
                    sql.AppendLine("BEGIN ");

                    //Adiciona o comando de tratamento
                    sql.Append(tratamentoFormaPgto + " \n ");

                    //Caso a lista de comandos sql da forma de pagto não esteja limpa, ela é adicionada ao comando sql
                    if (listaSql.Count > 0)
                        sql.Append(listaSql.Join(" \n "));

                    //Caso a lista de comandos da condição pagamento não esteja limpa, ela é adicionada ao comando sql
                    if (listaSqlCondicoes.Count > 0)
                        sql.AppendLine(listaSqlCondicoes.Join(" \n "));

                    //Termina com o END o comando sql
                    sql.AppendLine("END ");

                    #endregion
                   

                    // Realiza o insert/update/delete, no caso tem listas que estão com valores vazios fazendo com que a condição seja falsa
                    // após teste no query analize(n interfere performance)
                    if ((listaSql.Count > 0 || listaSqlCondicoes.Count > 0 || tratamentoFormaPgto.IsNotNullOrEmpty()))
                    {
                        // The batch is executed only when at least one part has content; with no
                        // cleanup text and both lists empty, the bare BEGIN/END shell is not sent.
                        var cmd = new DatabaseCommand(conSupervisor)
                        {
                            CommandText = sql.ToString()
                        };
                        // All generated statements reach the database as a single command text
                        // through conSupervisor, so the import takes one round trip rather than
                        // one per row.
                        cmd.ExecuteNonQuery();
                    }
                }
                catch (Exception e)
                {
                    // An error while running the batch is reported and counted once; because the
                    // statements were sent together, the message does not identify which statement
                    // failed.
                    Msg.Warning("Não foi possível importar os dados da Forma de Pagamento." + e.Message);
                    MsgErro = "Não foi possível importar os dados da Forma de Pagamento." + e;
                    _errorCount++;
                }
            }
            else
            {
                // PreencheDataTableFormaPgto already counted its own error before returning false,
                // so a failed load adds 2 to _errorCount, and neither the cleanup nor the
                // condition commands are run.
                _errorCount++;
                return;
            }
        }
        /// <summary>
        /// Copies four administrator flags onto existing imp_cad_forma_pgto rows. One
        /// four-statement query returns one table per flag, each listing the forms that have an
        /// active CDADMINISTRADORAS row with that flag set to 'S'. Each row is applied immediately
        /// with its own update instead of being collected into a batch.
        /// </summary>
        private void DadosAdmFormaPgto()
        {
            try
            {
                #region ComandoSql          

                // Because each WHERE clause keeps only administrator rows with the flag 'S' and
                // INATIVO 'N', the CASE yields 1 for every returned row, and the filter on cda
                // columns drops forms with no matching administrator. Forms that are not returned
                // are not touched by these updates.
                string sql = "select distinct f.CODFORMA, case when cda.CHECA_DADOS_CLI='S' then 1 else 0 end as dados_cliente from " +
                "CDFORMAPGTO f left join CDADMINISTRADORAS as cda on cda.CODFORMAPGTO = f.CODFORMA where cda.CHECA_DADOS_CLI='S' and cda.INATIVO='N'; " +
                "select distinct f.CODFORMA, case when cda.IMP_CONTRA_VALE='S' then 1 else 0 end as contra_vale from CDFORMAPGTO f left join CDADMINISTRADORAS as cda on cda.CODFORMAPGTO = f.CODFORMA where cda.IMP_CONTRA_VALE='S' and cda.INATIVO='N'; " +
                "select distinct f.CODFORMA, case when cda.LANC_BT_FINANC_PAGAR='S' then 1 else 0 end as titulo_pagar " +
                " from CDFORMAPGTO f left join CDADMINISTRADORAS as cda on cda.CODFORMAPGTO = f.CODFORMA where cda.LANC_BT_FINANC_PAGAR='S' and cda.INATIVO='N'; " +
                "select distinct f.CODFORMA, case when cda.LANC_BT_FINANC_RECEBER='S' then 1 else 0 end as titulo_receber from " +
                "CDFORMAPGTO f left join CDADMINISTRADORAS as cda on cda.CODFORMAPGTO = f.CODFORMA where cda.LANC_BT_FINANC_RECEBER='S' and cda.INATIVO='N'; ";


                //adiciona nome as tabelas 
                var ds = dbConn.AsDataset(sql);
                // Tables are named by position, so the order of the four selects must match these
                // names; if the batch returns fewer than four tables, the indexer throws and the
                // catch counts one error.
                ds.Tables[0].TableName = "dados_cliente";
                ds.Tables[1].TableName = "contra_vale";
                ds.Tables[2].TableName = "titulo_pagar";
                ds.Tables[3].TableName = "titulo_receber";

                #endregion

                if (!ds.IsNull())
                {
                    foreach (DataRow dr in ds.Tables["dados_cliente"].Rows)
                    {
                        string updFormaPgto = "update imp_cad_forma_pgto set verifica_dados_cliente = @verifica_dados_cliente where id_forma_pgto = @id_forma_pgto";

                        var cmdFormaPgto = new DatabaseCommand(conSupervisor)
                        {
                            CommandText = updFormaPgto
                        };
                        cmdFormaPgto.Parameters["@id_forma_pgto"] = dr["CODFORMA"];
                        cmdFormaPgto.Parameters["@verifica_dados_cliente"] = dr["dados_cliente"];

                        // The update runs at once; a form code absent from imp_cad_forma_pgto
                        // simply affects zero rows and raises no error.
                        bool retorno = cmdFormaPgto.ExecuteNonQuery() > 0;
                    }

                    foreach (DataRow dr in ds.Tables["contra_vale"].Rows)
                    {
                        string updFormaPgto = "update imp_cad_forma_pgto set imprime_contra_vale = @imprime_contra_vale where id_forma_pgto = @id_forma_pgto";

                        var cmdFormaPgto = new DatabaseCommand(conSupervisor)
                        {
                            CommandText = updFormaPgto
                        };
                        cmdFormaPgto.Parameters["@id_forma_pgto"] = dr["CODFORMA"];
                        cmdFormaPgto.Parameters["@imprime_contra_vale"] = dr["contra_vale"];

                        bool retorno = cmdFormaPgto.ExecuteNonQuery() > 0;
                    }

                    foreach (DataRow dr in ds.Tables["titulo_pagar"].Rows)
                    {
                        string updFormaPgto = "update imp_cad_forma_pgto set lanca_titulo_pagar_baixado = @lanca_titulo_pagar_baixado where id_forma_pgto = @id_forma_pgto";

                        var cmdFormaPgto = new DatabaseCommand(conSupervisor)
                        {
                            CommandText = updFormaPgto
                        };
                        cmdFormaPgto.Parameters["@id_forma_pgto"] = dr["CODFORMA"];
                        cmdFormaPgto.Parameters["@lanca_titulo_pagar_baixado"] = dr["titulo_pagar"];

                        bool retorno = cmdFormaPgto.ExecuteNonQuery() > 0;
                    }

                    foreach (DataRow dr in ds.Tables["titulo_receber"].Rows)
                    {
                        string updFormaPgto = "update imp_cad_forma_pgto set lanca_titulo_receber_baixado = @lanca_titulo_receber_baixado where id_forma_pgto = @id_forma_pgto";

                        var cmdFormaPgto = new DatabaseCommand(conSupervisor)
                        {
                            CommandText = updFormaPgto
                        };
                        cmdFormaPgto.Parameters["@id_forma_pgto"] = dr["CODFORMA"];
                        cmdFormaPgto.Parameters["@lanca_titulo_receber_baixado"] = dr["titulo_receber"];

                        bool retorno = cmdFormaPgto.ExecuteNonQuery() > 0;
                    }
                }
            }
            catch (Exception e)
            {
                // An exception stops the remaining loops: updates already executed stay applied,
                // the rest are skipped, and one error is counted.
                Msg.Warning("Não foi possível importar os dados da administradora de Forma de Pagamento." + e.Message);
                MsgErro = "Não foi possível importar os dados da administradora de Forma de Pagamento." + e;
                _errorCount++;
            }
        }
        /// <summary>
        /// Loads into _dtExterno the active payment forms whose back-office change time is on or
        /// after dtUltimoImportacaoDado. Every 'S'/'N' flag is mapped to 1 or 0, and the form's
        /// imp_cad_forma_pgto row is looked up in the complement database. id_forma is that row's
        /// id, or -1 when none exists, which is how ValidaFormaPgto chooses between insert and
        /// update.
        /// </summary>
        private bool PreencheDataTableFormaPgto(DateTime dtUltimoImportacaoDado)
        {
            try
            {
                #region query

                // DISTINCT collapses the duplicates produced by the left join with
                // CDADMINISTRADORAS; no column is selected from cda, so a form with three
                // administrators would otherwise appear three times.
                StringBuilder sql = new StringBuilder();

                //Traz o ultimo codigo gerado na tabela de Forma de Pagamento do complemento, ou -1 caso não tenha nada la
                sql.Append("select distinct f.CODFORMA, f.DESCRICAO, f.VLRTAXA, ");

                sql.Append("case when f.cartao_promocao= 'S' then 1 else 0 end as cartao_promocao, ");

                sql.Append("case when f.IMPRIMECOMPROVANTE='S' then 1 else 0 end as imprime_cupom, ");

                sql.Append("case when f.IMPRIME_ITENS_COMPROVANTE='S' then 1 else 0 end as imprime_itens, ");

                sql.Append("case when f.PEDECLI='S' then 1 else 0 end as cli, ");

                sql.Append("case when f.VERIFICASALDO='S' then 1 else 0 end as saldo, ");

                sql.Append("case when f.PERMITE_TROCO='S' then 1 else 0 end as troco, ");

                sql.Append("case when f.PEDE_SENHACLI='S' then 1 else 0 end as senha_cli, ");

                sql.Append("case when f.USA_SANGRIA='S' then 1 else 0 end as sangria, ");

                sql.Append("case when f.USA_SUPRIMENTO='S' then 1 else 0 end as suprimento, ");

                sql.Append("case when f.ABREGAVETAPDV='S' then 1 else 0 end as abre_gaveta, ");

                // pede_dados_cheque is 1 only for the form whose code equals COD_FORMA_CHEQUE in
                // the row returned by top 1 from PARAM_GERAL.
                sql.Append("case when (select top 1 COD_FORMA_CHEQUE from PARAM_GERAL) = f.CODFORMA then 1 else 0 end as pede_dados_cheque, ");

                //itens indice_pgto_ecf: 1 DINHEIRO / 4 VALE-PRESENTE / 2 CHEQUE / 3 CARTAO CREDITO.
                sql.Append("case when f.CODFORMA = (select top 1 COD_FORMA_DINHEIRO from PARAM_GERAL) then 1 ");
                // The WHEN branches are tested in order, so a code configured as both the cash and
                // the ticket form gets 1; a form matching none of the four PARAM_GERAL codes gets
                // 5.
                sql.Append("when f.CODFORMA = (select top 1 COD_FORMA_TICKET from PARAM_GERAL) then 4 ");
                sql.Append("when f.CODFORMA = (select top 1 COD_FORMA_CHEQUE from PARAM_GERAL) then 2 ");
                sql.Append("when f.CODFORMA = (select top 1 COD_FORMA_CARTAO from PARAM_GERAL) then 3 ");
                //5 OUTROS é para todas as formas de pagamento
                sql.Append("else 5 end as index_ecf, isnull(fp.id_forma_pgto, -1) as id_forma, ");

                // A form not yet present in the complement table has a null datahora_alteracao
                // after the left join; the 1900-01-01 fallback keeps Convert.ToDateTime in
                // ValidaFormaPgto from failing on DBNull.
                sql.Append("isnull(fp.datahora_alteracao, '1900-01-01') as datahora_alteracao, ");

                sql.Append("isnull((cast(f.DTALTER as datetime) + CAST(f.HRALTER AS DATETIME)), cast('01-01-1900' as datetime)) as dtalter, ");

                sql.Append("case when f.PERMITENOPDV='S' then 1 else 0 end as permitenopdv ");

                sql.AppendLine("from CDFORMAPGTO as f ");

                sql.AppendLine("left join ");

                sql.Append("CDADMINISTRADORAS as cda on cda.CODFORMAPGTO = f.CODFORMA  ");

                // BdSolusComplemento is concatenated directly before imp_cad_forma_pgto, so it
                // must hold the complete qualifying prefix, trailing separator included, for the
                // cross-database join to resolve.
                sql.AppendLine("left join ").Append(BdSolusComplemento);

                sql.Append("imp_cad_forma_pgto fp on fp.id_forma_pgto = f.CODFORMA WHERE f.inativo = 'n' and ");

                // The filter repeats the dtalter expression because a select alias cannot be used
                // in WHERE. Forms with no stamp fall back to 1900-01-01, so they are picked up
                // only when the cut-off is at or before that date.
                sql.AppendLine("isnull((cast(f.DTALTER as datetime) + CAST(f.HRALTER AS DATETIME)), cast('01-01-1900' as datetime)) >= ");

                // The cut-off is written as a literal quoted through ToQuoted, in the yyyyMMdd
                // HH:mm:ss layout with the invariant culture, which SQL Server reads the same way
                // whatever its language setting.
                sql.Append(dtUltimoImportacaoDado.ToString("yyyyMMdd HH:mm:ss", CultureInfo.InvariantCulture).ToQuoted());

                #endregion                                     

                // Clearing first means a failed query leaves _dtExterno null rather than still
                // holding the active codes loaded by TratamentoFormaPgto.
                _dtExterno = null;
                DataSet ds = dbConn.AsDataset(sql.AsString());
                _dtExterno = ds.Tables.Count > 0 ? ds.Tables[0] : new DataTable();

                return true;
            }
            catch (Exception e)
            {
                Msg.Warning("Não foi possível importar os dados de Forma de Pagamento. " + e.Message);
                MsgErro = "Não foi possível importar os dados de Forma de Pagamento." + e;
                _errorCount++;
                return false;
            }
        }
        /// <summary>
        /// Decides for each changed form whether to insert or update, and returns the generated
        /// texts without running them. Rows come from PreencheDataTableFormaPgto, so every column
        /// read here and in the two builders must exist in that query.
        /// </summary>
        private List<string> ValidaFormaPgto()
        {
            List<string> sql = new List<string>();

            if (!_dtExterno.IsNull())
            {
                // The Convert calls below rely on the isnull fallbacks in the query for id_forma,
                // dtalter and datahora_alteracao; a DBNull in any of them would throw and end the
                // whole loop.
                foreach (DataRow drExt in _dtExterno.Rows)
                {
                    //recupera o codigo da forma de pgto
                    var cd = Convert.ToInt32(drExt["id_forma"]);
                    
                    //recupera a data que a forma de pagto foi alterada na retaguarda
                    var dtAlteracao = Convert.ToDateTime(drExt["dtalter"]);
                    
                    //recupera a última data em que a forma de pgto foi alterada no pdv
                    var ultimaAlteracaoPdv = Convert.ToDateTime(drExt["datahora_alteracao"]);                     
                    
                    /*Como o id -1 não existe na tabela do pdv,
                    caso resgate o número -1 no if significa que não existe a forma de pgto na base do pdv
                    logo deve inserir uma nova*/

                    //verificando se é uma forma de pagamento nova, o id -1 significa que é nova
                    if (cd != -1)
                    {
                        //caso exista, verifica se a data de refêrencia entre as datas é menor, ou seja, ok para alteração
                        if (ultimaAlteracaoPdv <= dtAlteracao)
                        {
                            //retorna o update da forma de pagto para adicionar na lista de comandos
                            var sqlUpdate = AtualizarFormaPgto(drExt);
                            //caso a atualização ocorra sem falhas, adicione o SQL de update na lista de sqls para execução
                            if (sqlUpdate != "")
                            {
                                // An update is queued when the complement row's stamp is not newer
                                // than the back-office one, equality included. Inserts and updates
                                // both store dtalter as datahora_alteracao, so a form that passes
                                // the date filter again with an unchanged dtalter is rewritten
                                // with the same values. A form whose complement stamp is newer is
                                // skipped without an error.
                                sql.Add(sqlUpdate);
                            }
                        }
                    }
                    //caso seja uma nova forma de pagamento
                    else
                    {
                        //retorna o comando sql de insert para ser adicionado a lista de sqls para execução
                        var sqlInsert = InserirFormaPgto(drExt);
                        //caso a inserção ocorra sem falhas, adicione o SQL de insert na lista de sqls para execução
                        if (sqlInsert != "")
                        {
                            // New forms get an insert; an empty string from a failed builder is
                            // dropped, and the builder has already counted that error.
                            sql.Add(sqlInsert);
                        }
                    }
                }
            }
            else
            {
                // A null _dtExterno is reported and counted, and the empty list lets
                // ImportarFormaPgto go on with only the cleanup and condition commands.
                Msg.Warning("Não foi possível importar os dados de Forma de Pagamento. ");
                MsgErro = "Não foi possível importar os dados de Forma de Pagamento.";
                _errorCount++;
            }
            return sql;
        }

        /// <summary>
        /// Retorna Comando SQL de insert a forma de pagamento
        /// </summary>
        /// <param name="drExt"></param>
        /// <returns></returns>
        private string InserirFormaPgto(DataRow drExt)
        {
            // Builds the insert for a form missing from imp_cad_forma_pgto and uses CODFORMA as
            // the new id_forma_pgto. Later loads then find the row through the left join on that
            // code, and ValidaFormaPgto switches to updates for it.
            string sql = "";

            try
            {
                //realiza insert da forma de pagamento
                string generated = "insert into imp_cad_forma_pgto (id_empresa, id_forma_pgto, descricao, vlr_taxa_pgto, "
                + "indice_pgto_ecf, imprime_comprovante,"
                + "imprime_itens_comprovante, solicita_cliente, verifica_saldo_cliente, permite_troco, solicita_senha_cliente, "
                + "visivel_sangria_pdv, visivel_suprimento_pdv, permite_abertura_gaveta_pdv, pede_dados_cheque, datahora_insercao, "
                + "datahora_alteracao, permite_no_pdv ) values (@id_empresa,@id_forma_pgto,@descricao,"
                + "@vlr_taxa_pgto,@indice_pgto_ecf,@imprime_comprovante,@imprime_itens_comprovante,@solicita_cliente,"
                + "@verifica_saldo_cliente,@permite_troco,@solicita_senha_cliente,@visivel_sangria_pdv,@visivel_suprimento_pdv,"
                + "@permite_abertura_gaveta_pdv, @pede_dados_cheque, @datahora_insercao,@datahora_alteracao,@permite_no_pdv)";

                var connection = new DatabaseCommand(conSupervisor)
                {
                    CommandText = generated
                };

                connection.Parameters["@id_empresa"] = ID_Empresa;
                connection.Parameters["@id_forma_pgto"] = drExt["CODFORMA"];
                connection.Parameters["@descricao"] = drExt["DESCRICAO"];
                connection.Parameters["@vlr_taxa_pgto"] = drExt["VLRTAXA"];
                connection.Parameters["@indice_pgto_ecf"] = drExt["index_ecf"];
                connection.Parameters["@imprime_comprovante"] = drExt["imprime_cupom"];
                connection.Parameters["@imprime_itens_comprovante"] = drExt["imprime_itens"];
                connection.Parameters["@solicita_cliente"] = drExt["cli"];
                connection.Parameters["@verifica_saldo_cliente"] = drExt["saldo"];
                connection.Parameters["@permite_troco"] = drExt["troco"];
                connection.Parameters["@solicita_senha_cliente"] = drExt["senha_cli"];
                connection.Parameters["@visivel_sangria_pdv"] = drExt["sangria"];
                connection.Parameters["@visivel_suprimento_pdv"] = drExt["suprimento"];
                connection.Parameters["@pede_dados_cheque"] = drExt["pede_dados_cheque"];
                connection.Parameters["@permite_abertura_gaveta_pdv"] = drExt["abre_gaveta"];
                // Both timestamps take dtalter; ValidaFormaPgto later compares datahora_alteracao
                // with the back-office stamp to decide whether to update.
                connection.Parameters["@datahora_insercao"] = drExt["dtalter"];
                connection.Parameters["@datahora_alteracao"] = drExt["dtalter"];
                // The query aliases this column as permitenopdv; looking it up as PERMITENOPDV
                // still finds it, because DataTable column lookup falls back to a case-insensitive
                // match when no exact name exists.
                connection.Parameters["@permite_no_pdv"] = drExt["PERMITENOPDV"];

                sql = connection.CompileCommandText();
            }
            catch (Exception e)
            {
                // The form code goes into both the warning and MsgErro so the failing form can be
                // identified; the method then returns an empty string and the row is skipped.
                Msg.Warning("Não foi possível importar os dados de Forma de Pagamento." + drExt["CODFORMA"]?.ToString() + ". " + e.Message);
                MsgErro = "Não foi possível importar os dados de Forma de Pagamento." + drExt["CODFORMA"]?.ToString() + ". " + e;
                _errorCount++;
            }
            return sql;
        }
        /// <summary>
        /// Retorna Comando SQL de update da forma de pgto
        /// </summary>
        /// <param name="drExt"></param>
        /// <returns></returns>
        private string AtualizarFormaPgto(DataRow drExt)
        {
            // Builds a two-statement text: first it deletes all imp_cad_forma_cond_pgto links of
            // the form, then it rewrites the form's columns from the row, including
            // cartao_promocao. Because this text sits in the batch before the condition commands,
            // the form's links are cleared before those commands run.
            string sql = "";

            try
            {
                //limpa as condições da forma de pagamento e atualiza a forma de pagamento
                string generated = "delete from imp_cad_forma_cond_pgto where id_forma_pgto = " + Convert.ToInt32(drExt["id_forma"]).ToString()
                    + "; \n" + "update imp_cad_forma_pgto set descricao = @descricao, vlr_taxa_pgto = @vlr_taxa_pgto,"
                + "indice_pgto_ecf = @indice_pgto_ecf, imprime_comprovante = @imprime_comprovante,imprime_itens_comprovante = @imprime_itens_comprovante, "
                + "solicita_cliente = @solicita_cliente,verifica_saldo_cliente = @verifica_saldo_cliente, permite_troco=@permite_troco, "
                + "solicita_senha_cliente = @solicita_senha_cliente, visivel_sangria_pdv = @visivel_sangria_pdv,"
                + "visivel_suprimento_pdv = @visivel_suprimento_pdv, permite_abertura_gaveta_pdv = @permite_abertura_gaveta_pdv, "
                + "pede_dados_cheque = @pede_dados_cheque,datahora_alteracao = @datahora_alteracao, permite_no_pdv = @permite_no_pdv, cartao_promocao = @cartao_promocao where id_forma_pgto = "
                + "@id_forma_pgto;";

                // The delete uses id_forma while the update's WHERE uses CODFORMA. They hold the
                // same value because ValidaFormaPgto calls this method only when id_forma is not
                // -1, meaning the left join on fp.id_forma_pgto = f.CODFORMA matched.
                var condLimpar = new DatabaseCommand(conSupervisor)
                {
                    CommandText = generated
                };
                condLimpar.Parameters["@id_empresa"] = ID_Empresa;
                condLimpar.Parameters["@id_forma_pgto"] = drExt["CODFORMA"];
                condLimpar.Parameters["@descricao"] = drExt["DESCRICAO"];
                condLimpar.Parameters["@vlr_taxa_pgto"] = drExt["VLRTAXA"];
                condLimpar.Parameters["@indice_pgto_ecf"] = drExt["index_ecf"];
                condLimpar.Parameters["@imprime_comprovante"] = drExt["imprime_cupom"];
                condLimpar.Parameters["@imprime_itens_comprovante"] = drExt["imprime_itens"];
                condLimpar.Parameters["@solicita_cliente"] = drExt["cli"];
                condLimpar.Parameters["@verifica_saldo_cliente"] = drExt["saldo"];
                condLimpar.Parameters["@permite_troco"] = drExt["troco"];
                condLimpar.Parameters["@solicita_senha_cliente"] = drExt["senha_cli"];
                condLimpar.Parameters["@visivel_sangria_pdv"] = drExt["sangria"];
                condLimpar.Parameters["@visivel_suprimento_pdv"] = drExt["suprimento"];
                condLimpar.Parameters["@pede_dados_cheque"] = drExt["pede_dados_cheque"];
                condLimpar.Parameters["@permite_abertura_gaveta_pdv"] = drExt["abre_gaveta"];
                condLimpar.Parameters["@datahora_alteracao"] = drExt["dtalter"];
                condLimpar.Parameters["@permite_no_pdv"] = drExt["PERMITENOPDV"];
                // CARTAO_PROMOCAO resolves to the query's cartao_promocao alias through the same
                // case-insensitive column lookup.
                condLimpar.Parameters["@cartao_promocao"] = drExt["CARTAO_PROMOCAO"];
                
                sql = condLimpar.CompileCommandText();
            }
            catch (Exception e)
            {
                // On failure the update text stays empty, so ValidaFormaPgto leaves this form out
                // of the batch and its existing links are not deleted.
                Msg.Warning("Não foi possível importar os dados de Forma de Pagamento." + drExt["CODFORMA"]?.ToString() + ". " + e.Message);
                MsgErro = "Não foi possível importar os dados de Forma de Pagamento." + drExt["CODFORMA"]?.ToString() + ". " + e;
                _errorCount++;
            }
            return sql;
        }

        /// <summary>
        /// Hands the condition commands to ImportarFormaPgto through the out list. The list is
        /// created before anything else, so the caller never receives null, even when loading
        /// fails.
        /// </summary>
        public void ImportarFormaCondicaoPgto(DateTime dtUltimoImportacaoDado,out List<string> listaSqlCondicoes)
        {
            listaSqlCondicoes = new List<string>();

            // The shared error counter is reset here as well. ImportarFormaPgto keeps the errors
            // it counted before this call and adds them back afterwards.
            _errorCount = 0;

            // When the load fails, an error is counted here and the list stays empty, so the batch
            // still runs but without condition commands.
            if (PreencheDataTableFormaCondicaoPgto(dtUltimoImportacaoDado))
            {
                listaSqlCondicoes = ValidaFormaCondicaoPgto();
            }
            else                       
            {
                _errorCount++;              
            }
        }
    }
}
