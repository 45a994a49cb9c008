/*
 * Imports chart-of-accounts entries, payment conditions with their instalments, and payment forms
 * from the external database into the Solus database. It also provides an insert-or-update for
 * cost-centre rows. Each public Importar method resets _errorCount and runs a Preenche method that
 * loads rows changed between the two given dates into the shared _dtExterno table. A Valida method
 * then walks those rows, reports progress through EditarMsgEtapa and calls one write method per
 * row. Each source query left-joins the destination table, so a row carries its destination id (-1
 * when absent) and the destination's last change time. Row-level failures go to
 * TratarRelatorioErros and the walk continues, while query failures are rethrown.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Data;

using System.ServiceModel;
using Draberix.Framework.Data;
using Draberix.Framework.Core;
using Draberix.Framework.Log;
using Draberix.Framework.IO;
using System.ServiceModel.Description;
using System.Data.SqlClient;
using System.Data.Sql;
using Draberix.Framework.Windows.Management;



namespace Integrador.TiposServico.DBSolusAntigo
{
    public partial class ImportacaoSolusAntigo
    {
        /// <summary>
        /// Inserts or updates one cad_centro_custo row from an external row, with insert choosing
        /// both the statement text and which extra parameters are bound. The update matches on
        /// id_centro_custo alone and leaves id_empresa and datahora_insercao untouched.
        /// </summary>
        private void InserirAtualizarCentroCusto(DataRow drExt, bool insert)
        {
            try
            {
                string cmdText;

                if (insert)
                {
                    cmdText = "insert into cad_centro_custo (id_empresa, id_centro_custo, descricao, datahora_insercao," +
                        " datahora_alteracao) values (@id_empresa, @id_centro_custo, @descricao, @datahora_insercao, @datahora_alteracao)";
                }
                else
                {
                    cmdText = "update cad_centro_custo set " +
                        " descricao = @descricao, datahora_alteracao = @datahora_alteracao where id_centro_custo = @id_centro_custo ";
                }

                // The command runs on _dbConnSolus, the destination, while the row it writes was
                // read from _dbConnExterno.
                DatabaseCommand cmd = new DatabaseCommand(_dbConnSolus)
                {
                    CommandText = cmdText
                };

                // Only the insert statement names @id_empresa and @datahora_insercao, so they are
                // bound just in that case; the source change time doubles as the insertion time.
                if (insert)
                {
                    cmd.Parameters["@id_empresa"] = ID_Empresa;
                    cmd.Parameters["@datahora_insercao"] = drExt["dtalter"];
                }

                cmd.Parameters["@id_centro_custo"] = drExt["IDCENTROCUSTO"];
                cmd.Parameters["@descricao"] = drExt["DESCRICAO"].AsString();
                cmd.Parameters["@datahora_alteracao"] = drExt["dtalter"];
                cmd.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                // A failure of this one row is reported with its id and description and then
                // swallowed, so a caller looping over rows moves on to the next.
                TratarRelatorioErros("Centro de Custos", drExt["IDCENTROCUSTO"].AsString(), drExt["DESCRICAO"].AsString(), ex, drExt["IDCENTROCUSTO"].AsString());
            }
        }

        /// <summary>
        /// Imports the chart of accounts level by level, from 1 up to the highest NIVEL in the
        /// source. The order matters: the query for level i joins each parent account to
        /// cad_plano_conta to obtain fk, so parents written during the pass for level i-1 are
        /// already found. Example: with levels 1 to 3, pass 1 writes top accounts, pass 2 finds
        /// them as parents of level-2 rows, and pass 3 does likewise. Returns false when
        /// _errorCount is above zero after all passes.
        /// </summary>
        public Boolean ImportarPlanoContas(string etapa, DateTime dtUltimoImportacaoDado, DateTime dtUltimoEnvioDado)
        {
            // Reset so the result reflects only this import run.
            _errorCount = 0;
            // Must run before the loop, since it also overwrites _dtExterno.
            int niveisPlanos = NiveisPlanosContas();
            for (int i = 1; i <= niveisPlanos; i++)
            {
                // Preenche either returns true or throws, so validation follows every successful
                // fill and an exception ends the whole import.
                if (PreencheDataTablePlanoContas(dtUltimoImportacaoDado, dtUltimoEnvioDado, i))
                {
                    ValidaPlanoContas(i, etapa);

                }
            }

            if (_errorCount > 0) { return false; }
            else return true;

        }


        /// <summary>
        /// Returns the highest NIVEL in PLANO_CONTAS, which bounds the level loop; a result of 0
        /// means the loop makes no pass.
        /// </summary>
        private Int32 NiveisPlanosContas()
        {
            try
            {
                Int32 nivel = 0;
                string cmd2 = "select max(nivel) as nivel from PLANO_CONTAS";

                _dtExterno = null;
                _dtExterno = _dbConnExterno.GetDataTable(cmd2);


                // The aggregate yields a single row, so the loop just reads that one value.
                foreach (DataRow dr in _dtExterno.Rows)
                {
                    nivel = dr["nivel"].ToInt32();
                }

                return nivel;
            }
            catch (Exception ex)
            {
                // Counts the failure, logs it with the external configuration's name, then
                // rethrows so the caller's import stops.
                _errorCount++;
                TrataExcecao(ex, "Erro na consulta no banco de dados " + _configExterno.Nome);
                throw ex;
            }
        }

        /// <summary>
        /// Loads into _dtExterno the accounts of one level whose change time lies inside the
        /// window, together with what the destination already holds for them. Returns true on
        /// success; any failure is wrapped and rethrown.
        /// </summary>
        private Boolean PreencheDataTablePlanoContas(DateTime dtUltimoImportacaoDado, DateTime dtUltimoEnvioDado, int nivel)
        {
            try
            {
                var cmd = new StringBuilder();


                // fk is the destination id of the parent account: p2 is the source parent found
                // via SUP_ID and p3 its copy in cad_plano_conta. fk is therefore null when the
                // account has no parent or the parent is not yet in the destination.
                cmd.Append("select p.IDPLANOCONTAS, p3.id_plano_conta as fk,p.DESCRICAO, p.NIVEL, ");
                // id_plano is -1 when the account is absent from cad_plano_conta, and
                // ValidaPlanoContas uses that to choose insert over update.
                cmd.Append("p.TIPO_DC, p.CODPLANOCONTAS, p.CODREDUZIDO, isnull(pc.id_plano_conta, -1) as id_plano, ");
                // The flags map 'S' to the text 'True' and anything else, null included, to
                // 'False'; ToBool later turns that text into booleans.
                cmd.Append("case p.INATIVO when 'S' then 'True' else 'False' end as inativo, ");
                cmd.Append("case p.GERA_MOVTO when 'S' then 'True' else 'False' end as gera_mvto, ");
                // A destination row with no change time, or no destination row at all, counts as
                // changed in 1900, so any later source time wins.
                cmd.Append("isnull(pc.datahora_alteracao, '1900-01-01') as datahora_alteracao, ");
                // The source keeps date and time in separate columns; adding the two datetimes
                // gives the full change moment, and a null in either gives 1900-01-01.
                cmd.Append("isnull((cast(p.DTALTER as datetime) + CAST(p.HRALTER AS DATETIME)), cast('01-01-1900' as datetime)) as dtalter ");
                cmd.Append("from PLANO_CONTAS p left join PLANO_CONTAS p2 on p.SUP_ID = p2.IDPLANOCONTAS ");
                // BdSolusComplemento is placed directly before the table name, so it has to carry
                // its own trailing separator.
                cmd.Append("left join ").Append(BdSolusComplemento);
                cmd.Append("cad_plano_conta p3 on p2.IDPLANOCONTAS = p3.id_plano_conta ");
                cmd.Append("left join ").Append(BdSolusComplemento);
                cmd.Append("cad_plano_conta pc on pc.id_plano_conta = p.IDPLANOCONTAS ");
                // Both window bounds are inclusive, so a row changed exactly at either date is
                // included.
                cmd.Append("where p.NIVEL= ").Append(nivel).Append(" and ");
                cmd.Append("isnull((cast(p.DTALTER as datetime) + CAST(p.HRALTER AS DATETIME)), cast('01-01-1900' as datetime)) >= ");
                cmd.Append(dtUltimoImportacaoDado.ToString("dd/MM/yyyy HH:mm:ss").ToQuoted());
                cmd.Append(" and isnull((cast(p.DTALTER as datetime) + CAST(p.HRALTER AS DATETIME)), cast('01-01-1900' as datetime)) <= ");
                cmd.Append(dtUltimoEnvioDado.ToString("dd/MM/yyyy HH:mm:ss").ToQuoted());




                // Cleared first so that, if the query throws, _dtExterno holds null rather than
                // the previous result.
                _dtExterno = null;
                _dtExterno = _dbConnExterno.GetDataTable(cmd.AsString());


                return true;
            }
            catch (Exception ex)
            {
                throw new Exception("Erro na consulta no banco de dados.", ex);
            }
        }

        /// <summary>
        /// Walks the rows loaded for one level, reporting progress as atual of total, and writes
        /// each row that is new or changed.
        /// </summary>
        private void ValidaPlanoContas(int nivel, string etapa)
        {
            if (_dtExterno != null)
            {
                int atual = 0;
                int total = _dtExterno.Rows.Count;
                foreach (DataRow dr in _dtExterno.Rows)
                {
                    atual++;
                    EditarMsgEtapa(etapa, atual, total);

                    int id = dr["id_plano"].ToInt32();

                    DateTime dataExt = dr["dtalter"].ToDateTime();
                    DateTime dataDest = dr["datahora_alteracao"].ToDateTime();

                    // An existing account is updated only when the source time is strictly later
                    // than the stored one, so equal times are skipped.
                    if (id != -1)
                    {
                        if (dataExt > dataDest)
                        {
                            InserirAtualizarPlanoContas(dr, false);
                        }
                    }
                    else
                    {
                        // A missing account is inserted whatever its level.
                        if (nivel > 1)
                        {
                            InserirAtualizarPlanoContas(dr, true);
                        }
                        else
                        {
                            InserirAtualizarPlanoContas(dr, true);
                        }
                    }
                }
            }
            else
            {
                // Reached only when no table was loaded.
                GravaLog("Não foi possível importar o cadastro de plano de contas.");
            }
        }

        /// <summary>
        /// Inserts or updates one cad_plano_conta row. The insert text carries {0} and {1} slots,
        /// filled with the parent column and parameter when fk has a value and with empty strings
        /// otherwise, so parentless accounts are inserted without id_plano_conta_fk. The update
        /// text has no slots and never changes the parent, the company or the insertion time.
        /// </summary>
        private void InserirAtualizarPlanoContas(DataRow drExt, Boolean insert)
        {
            try
            {
                string cmdText;

                if (insert)
                {
                    cmdText = "insert into cad_plano_conta (id_empresa, id_plano_conta, {0} descricao,nivel, tipo_transf, cod_plano_conta," +
                              " gera_movto_financ, cod_reduzido, inativo, datahora_insercao, datahora_alteracao) " +
                              " values (@id_empresa, @id_plano_conta, {1} @descricao, @nivel, @tipo_transf, @cod_plano_conta, @gera_movto_financ," +
                              " @cod_reduzido, @inativo, @datahora_insercao, @datahora_alteracao)";
                }
                else
                {
                    cmdText = "update cad_plano_conta set " +
                              " descricao = @descricao, nivel = @nivel, tipo_transf = @tipo_transf, cod_plano_conta = @cod_plano_conta, " +
                              " gera_movto_financ = @gera_movto_financ, cod_reduzido = @cod_reduzido, inativo = @inativo, datahora_alteracao = @datahora_alteracao" +
                              " where id_plano_conta= @id_plano_conta ";
                }

                DatabaseCommand cmd = new DatabaseCommand(_dbConnSolus)
                {
                    CommandText = cmdText
                };

                if (insert)
                {

                    if (!drExt["fk"].IsNull())
                    {
                        {
                            cmd.CommandText = cmdText.FormatString("id_plano_conta_fk, ", "@id_plano_conta_fk, ");
                        }
                    }
                    else
                    {
                        {
                            cmd.CommandText = cmdText.FormatString("", "");
                        }
                    }

                    cmd.Parameters["@id_empresa"] = ID_Empresa;

                    // Bound only when the column was added to the text above, which keeps the
                    // parameters and the statement in step.
                    if (!drExt["fk"].IsNull())
                        cmd.Parameters["@id_plano_conta_fk"] = drExt["fk"];


                    cmd.Parameters["@datahora_insercao"] = drExt["dtalter"];

                }

                cmd.Parameters["@id_plano_conta"] = drExt["IDPLANOCONTAS"];
                cmd.Parameters["@descricao"] = drExt["DESCRICAO"].AsString();
                // NIVEL, TIPO_DC, CODPLANOCONTAS and CODREDUZIDO are passed as text whatever their
                // source type.
                cmd.Parameters["@nivel"] = drExt["NIVEL"].AsString();
                cmd.Parameters["@tipo_transf"] = drExt["TIPO_DC"].AsString();
                cmd.Parameters["@cod_plano_conta"] = drExt["CODPLANOCONTAS"].AsString();
                // gera_mvto and inativo arrive from the query as the strings 'True' or 'False' and
                // are converted here.
                cmd.Parameters["@gera_movto_financ"] = drExt["gera_mvto"].ToBool();
                cmd.Parameters["@cod_reduzido"] = drExt["CODREDUZIDO"].AsString();
                cmd.Parameters["@inativo"] = drExt["inativo"].ToBool();
                cmd.Parameters["@datahora_alteracao"] = drExt["dtalter"];


                cmd.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                // A row failure is reported and swallowed so the level loop continues.
                TratarRelatorioErros("Plano de Contas", drExt["IDPLANOCONTAS"].AsString(), drExt["DESCRICAO"].AsString(), ex, drExt["IDPLANOCONTAS"].AsString());
            }
        }

        /// <summary>
        /// Imports payment-condition headers changed inside the window by filling _dtExterno and
        /// then walking it; returns false when _errorCount is above zero. Its update path deletes
        /// the condition's instalments, and the instalment query reads destination ids from
        /// cad_cond_pgto, so this import has to run before ImportarCondicaoParcela.
        /// </summary>
        public Boolean ImportarCondicaoPgto(string etapa, DateTime dtUltimoImportacaoDado, DateTime dtUltimoEnvioDado)
        {
            _errorCount = 0;
            if (PreencheDataTableCondicaoPgto(dtUltimoImportacaoDado, dtUltimoEnvioDado))
            {
                ValidaCondicaoPgto(etapa);
            }
            if (_errorCount > 0) { return false; }
            else return true;
        }

        /// <summary>
        /// Loads source conditions changed inside the inclusive window, left-joined to
        /// cad_cond_pgto. id_cond is -1 when the condition is not yet in the destination, and
        /// datahora_alteracao defaults to 1900-01-01.
        /// </summary>
        private Boolean PreencheDataTableCondicaoPgto(DateTime dtUltimoImportacaoDado, DateTime dtUltimoEnvioDado)
        {
            try
            {
                var cmd = new StringBuilder();

                cmd.Append("select c.CODCOND, c.DESCRICAO, isnull(cp.id_cond_pgto,-1) as id_cond, ");
                cmd.Append("isnull(cp.datahora_alteracao, '1900-01-01') as datahora_alteracao, ");
                cmd.Append("case c.INATIVO when 'S' then 'True' else 'False' end as inativo, ");
                // Date and time columns are added into one moment, or 1900-01-01 when either is
                // null, and the same expression filters the window below.
                cmd.Append("isnull((cast(DTALTER as datetime) + CAST(HRALTER AS DATETIME)), cast('01-01-1900' as datetime)) as dtalter ");
                cmd.Append("from CDCONDPGTO c ");
                cmd.Append("left join ").Append(BdSolusComplemento);
                cmd.Append("cad_cond_pgto cp on cp.id_cond_pgto = c.CODCOND where ");
                cmd.Append("isnull((cast(DTALTER as datetime) + CAST(HRALTER AS DATETIME)), cast('01-01-1900' as datetime)) >= ");
                cmd.Append(dtUltimoImportacaoDado.ToString("dd/MM/yyyy HH:mm:ss").ToQuoted());
                cmd.Append(" and isnull((cast(DTALTER as datetime) + CAST(HRALTER AS DATETIME)), cast('01-01-1900' as datetime)) <= ");
                cmd.Append(dtUltimoEnvioDado.ToString("dd/MM/yyyy HH:mm:ss").ToQuoted());

                _dtExterno = null;
                _dtExterno = _dbConnExterno.GetDataTable(cmd.AsString());


                return true;
            }
            catch (Exception ex)
            {
                throw new Exception("Erro na consulta no banco de dados.", ex);
            }
        }


        /// <summary>
        /// Walks the loaded conditions with progress reporting, inserting missing ones and updating
        /// known ones.
        /// </summary>
        private void ValidaCondicaoPgto(string etapa)
        {
            if (_dtExterno != null)
            {
                int atual = 0;
                int total = _dtExterno.Rows.Count;
                foreach (DataRow dr in _dtExterno.Rows)
                {
                    atual++;
                    EditarMsgEtapa(etapa, atual, total);


                    int id = dr["id_cond"].ToInt32();

                    DateTime dataExt = dr["dtalter"].ToDateTime();
                    DateTime dataDest = dr["datahora_alteracao"].ToDateTime();

                    if (id != -1) //codigo encontrado
                    {
                        // Unlike the account walk, equal times also update, so a condition already
                        // imported at the same moment is rewritten and its instalments are cleared
                        // again.
                        if (dataExt >= dataDest)
                        {
                            InserirAtualizarCondicaoPgto(dr, false);
                        }
                    }
                    else
                    {
                        InserirAtualizarCondicaoPgto(dr, true);
                    }
                }
            }
            else
            {
                GravaLog("Não foi possível importar o cadastro de condições de pagamento.");
            }
        }


        /// <summary>
        /// Inserts or updates one cad_cond_pgto row. The update text is a two-statement batch sent
        /// as one command: it first removes every instalment of the condition from
        /// cad_cond_pgto_parcela, then updates the header.
        /// </summary>
        private void InserirAtualizarCondicaoPgto(DataRow drExt, bool insert)
        {
            try
            {
                string cmdText;

                if (insert)
                {
                    cmdText = "insert into cad_cond_pgto (id_empresa, id_cond_pgto, descricao, inativo, datahora_insercao, datahora_alteracao) " +
                    " values (@id_empresa, @id_cond_pgto, @descricao, @inativo, @datahora_insercao, @datahora_alteracao)";
                }
                else
                {
                    // Clearing the instalments first means the rows ImportarCondicaoParcela
                    // inserts afterwards replace the old ones rather than sitting beside them.
                    cmdText = "delete from cad_cond_pgto_parcela where id_cond_pgto = @id_cond ";
                    cmdText += "update cad_cond_pgto set descricao = @descricao, inativo = @inativo, " +
                               "datahora_alteracao = @datahora_alteracao where  id_cond_pgto= @id_cond_pgto ";
                }

                DatabaseCommand cmd = new DatabaseCommand(_dbConnSolus)
                {
                    CommandText = cmdText
                };
                if (insert)
                {
                    cmd.Parameters["@id_empresa"] = ID_Empresa;
                    cmd.Parameters["@datahora_insercao"] = drExt["dtalter"];
                }
                else
                {
                    // @id_cond is the destination id from the join, which equals CODCOND because
                    // the join matches on equality.
                    cmd.Parameters["@id_cond"] = drExt["id_cond"];
                }

                cmd.Parameters["@id_cond_pgto"] = drExt["CODCOND"];
                cmd.Parameters["@descricao"] = drExt["DESCRICAO"].AsString();
                cmd.Parameters["@inativo"] = drExt["inativo"].ToBool();
                cmd.Parameters["@datahora_alteracao"] = drExt["dtalter"];
                cmd.ExecuteNonQuery();

            }
            catch (Exception ex)
            {
                // The failure is reported against CODCOND and swallowed so the walk continues.
                TratarRelatorioErros("Condição de Pagamento", drExt["CODCOND"].AsString(), drExt["DESCRICAO"].AsString(), ex, drExt["CODCOND"].AsString());
            }
        }

        /// <summary>
        /// Imports the instalments of conditions changed inside the window by filling _dtExterno
        /// with one row per instalment and then inserting each. Returns false when _errorCount is
        /// above zero.
        /// </summary>
        public Boolean ImportarCondicaoParcela(string etapa, DateTime dtUltimoImportacaoDado, DateTime dtUltimoEnvioDado)
        {
            _errorCount = 0;
            if (PreencheDataTableCondicaoParcela(dtUltimoImportacaoDado, dtUltimoEnvioDado))
            {
                ValidaCondicaoParcela(etapa);
            }
            if (_errorCount > 0) { return false; }
            else return true;
        }

        /// <summary>
        /// Turns the VENC1 to VENC12 columns of each changed condition into separate rows through
        /// twelve SELECTs joined by UNION ALL. Branch k emits num_parc k with VENCk as venc and
        /// keeps only conditions with QTDPARC &gt;= k. Example: QTDPARC 3 gives rows with num_parc
        /// 1, 2 and 3 taken from VENC1, VENC2 and VENC3. Each branch repeats the same window
        /// filter.
        /// </summary>
        private Boolean PreencheDataTableCondicaoParcela(DateTime dtUltimoImportacaoDado, DateTime dtUltimoEnvioDado)
        {
            try
            {
                // This shared join looks up the destination id of each condition; id_cond becomes
                // -1 when cad_cond_pgto has no match.
                var cmd = "left join " + BdSolusComplemento + "cad_cond_pgto c on c.id_cond_pgto = p.CODCOND ";

                var c = new StringBuilder();

                // This first branch has no QTDPARC test, so every changed condition gets
                // instalment 1, even with QTDPARC 0 or null.
                c.Append("select isnull(c.id_cond_pgto, -1) as id_cond, 1 as num_parc, p.VENC1 as venc, p.CODCOND, ");
                c.Append("isnull((cast(DTALTER as datetime) + CAST(HRALTER AS DATETIME)), cast('01-01-1900' as datetime)) as dtalter ");
                c.Append("from CDCONDPGTO p ").Append(cmd).Append("WHERE ");
                c.Append("isnull((cast(DTALTER as datetime) + CAST(HRALTER AS DATETIME)), cast('01-01-1900' as datetime)) >= ");
                c.Append("'").Append(dtUltimoImportacaoDado.ToString("dd/MM/yyyy HH:mm:ss")).Append("' ");
                c.Append(" and isnull((cast(DTALTER as datetime) + CAST(HRALTER AS DATETIME)), cast('01-01-1900' as datetime)) <= ");
                c.Append("'").Append(dtUltimoEnvioDado.ToString("dd/MM/yyyy HH:mm:ss")).Append("' ");

                c.Append(" union all ");

                c.Append("select isnull(c.id_cond_pgto, -1) as id_cond, 2 as num_parc, p.VENC2 as venc, p.CODCOND, ");
                c.Append("isnull((cast(DTALTER as datetime) + CAST(HRALTER AS DATETIME)), cast('01-01-1900' as datetime)) as dtalter ");
                c.Append("from CDCONDPGTO p ").Append(cmd).Append("WHERE p.QTDPARC >= 2 AND ");
                c.Append("isnull((cast(DTALTER as datetime) + CAST(HRALTER AS DATETIME)), cast('01-01-1900' as datetime)) >= ");
                c.Append("'").Append(dtUltimoImportacaoDado.ToString("dd/MM/yyyy HH:mm:ss")).Append("' ");
                c.Append(" and isnull((cast(DTALTER as datetime) + CAST(HRALTER AS DATETIME)), cast('01-01-1900' as datetime)) <= ");
                c.Append("'").Append(dtUltimoEnvioDado.ToString("dd/MM/yyyy HH:mm:ss")).Append("' ");

                c.Append(" union all ");

                c.Append("select isnull(c.id_cond_pgto, -1) as id_cond, 3 as num_parc, p.VENC3 as venc, p.CODCOND, ");
                c.Append("isnull((cast(DTALTER as datetime) + CAST(HRALTER AS DATETIME)), cast('01-01-1900' as datetime)) as dtalter ");
                c.Append("from CDCONDPGTO p ").Append(cmd).Append("WHERE p.QTDPARC >= 3 AND ");
                c.Append("isnull((cast(DTALTER as datetime) + CAST(HRALTER AS DATETIME)), cast('01-01-1900' as datetime)) >= ");
                c.Append("'").Append(dtUltimoImportacaoDado.ToString("dd/MM/yyyy HH:mm:ss")).Append("' ");
                c.Append(" and isnull((cast(DTALTER as datetime) + CAST(HRALTER AS DATETIME)), cast('01-01-1900' as datetime)) <= ");
                c.Append("'").Append(dtUltimoEnvioDado.ToString("dd/MM/yyyy HH:mm:ss")).Append("' ");

                c.Append(" union all ");

                c.Append("select isnull(c.id_cond_pgto, -1) as id_cond, 4 as num_parc, p.VENC4 as venc, p.CODCOND, ");
                c.Append("isnull((cast(DTALTER as datetime) + CAST(HRALTER AS DATETIME)), cast('01-01-1900' as datetime)) as dtalter ");
                c.Append("from CDCONDPGTO p ").Append(cmd).Append("WHERE p.QTDPARC >= 4 AND ");
                c.Append("isnull((cast(DTALTER as datetime) + CAST(HRALTER AS DATETIME)), cast('01-01-1900' as datetime)) >= ");
                c.Append("'").Append(dtUltimoImportacaoDado.ToString("dd/MM/yyyy HH:mm:ss")).Append("' ");
                c.Append(" and isnull((cast(DTALTER as datetime) + CAST(HRALTER AS DATETIME)), cast('01-01-1900' as datetime)) <= ");
                c.Append("'").Append(dtUltimoEnvioDado.ToString("dd/MM/yyyy HH:mm:ss")).Append("' ");

                c.Append(" union all ");

                c.Append("select isnull(c.id_cond_pgto, -1) as id_cond, 5 as num_parc, p.VENC5 as venc, p.CODCOND, ");
                c.Append("isnull((cast(DTALTER as datetime) + CAST(HRALTER AS DATETIME)), cast('01-01-1900' as datetime)) as dtalter ");
                c.Append("from CDCONDPGTO p ").Append(cmd).Append("WHERE p.QTDPARC >= 5 AND ");
                c.Append("isnull((cast(DTALTER as datetime) + CAST(HRALTER AS DATETIME)), cast('01-01-1900' as datetime)) >= ");
                c.Append("'").Append(dtUltimoImportacaoDado.ToString("dd/MM/yyyy HH:mm:ss")).Append("' ");
                c.Append(" and isnull((cast(DTALTER as datetime) + CAST(HRALTER AS DATETIME)), cast('01-01-1900' as datetime)) <= ");
                c.Append("'").Append(dtUltimoEnvioDado.ToString("dd/MM/yyyy HH:mm:ss")).Append("' ");

                c.Append(" union all ");

                c.Append("select isnull(c.id_cond_pgto, -1) as id_cond, 6 as num_parc, p.VENC6 as venc, p.CODCOND, ");
                c.Append("isnull((cast(DTALTER as datetime) + CAST(HRALTER AS DATETIME)), cast('01-01-1900' as datetime)) as dtalter ");
                c.Append("from CDCONDPGTO p ").Append(cmd).Append("WHERE p.QTDPARC >= 6 AND ");
                c.Append("isnull((cast(DTALTER as datetime) + CAST(HRALTER AS DATETIME)), cast('01-01-1900' as datetime)) >= ");
                c.Append("'").Append(dtUltimoImportacaoDado.ToString("dd/MM/yyyy HH:mm:ss")).Append("' ");
                c.Append(" and isnull((cast(DTALTER as datetime) + CAST(HRALTER AS DATETIME)), cast('01-01-1900' as datetime)) <= ");
                c.Append("'").Append(dtUltimoEnvioDado.ToString("dd/MM/yyyy HH:mm:ss")).Append("' ");

                c.Append(" union all ");

                c.Append("select isnull(c.id_cond_pgto, -1) as id_cond, 7 as num_parc, p.VENC7 as venc, p.CODCOND, ");
                c.Append("isnull((cast(DTALTER as datetime) + CAST(HRALTER AS DATETIME)), cast('01-01-1900' as datetime)) as dtalter ");
                c.Append("from CDCONDPGTO p ").Append(cmd).Append("WHERE p.QTDPARC >= 7 AND ");
                c.Append("isnull((cast(DTALTER as datetime) + CAST(HRALTER AS DATETIME)), cast('01-01-1900' as datetime)) >= ");
                c.Append("'").Append(dtUltimoImportacaoDado.ToString("dd/MM/yyyy HH:mm:ss")).Append("' ");
                c.Append(" and isnull((cast(DTALTER as datetime) + CAST(HRALTER AS DATETIME)), cast('01-01-1900' as datetime)) <= ");
                c.Append("'").Append(dtUltimoEnvioDado.ToString("dd/MM/yyyy HH:mm:ss")).Append("' ");

                c.Append(" union all ");

                c.Append("select isnull(c.id_cond_pgto, -1) as id_cond, 8 as num_parc, p.VENC8 as venc, p.CODCOND, ");
                c.Append("isnull((cast(DTALTER as datetime) + CAST(HRALTER AS DATETIME)), cast('01-01-1900' as datetime)) as dtalter ");
                c.Append("from CDCONDPGTO p ").Append(cmd).Append("WHERE p.QTDPARC >= 8 AND ");
                c.Append("isnull((cast(DTALTER as datetime) + CAST(HRALTER AS DATETIME)), cast('01-01-1900' as datetime)) >= ");
                c.Append("'").Append(dtUltimoImportacaoDado.ToString("dd/MM/yyyy HH:mm:ss")).Append("' ");
                c.Append(" and isnull((cast(DTALTER as datetime) + CAST(HRALTER AS DATETIME)), cast('01-01-1900' as datetime)) <= ");
                c.Append("'").Append(dtUltimoEnvioDado.ToString("dd/MM/yyyy HH:mm:ss")).Append("' ");

                c.Append(" union all ");

                c.Append("select isnull(c.id_cond_pgto, -1) as id_cond, 9 as num_parc, p.VENC9 as venc, p.CODCOND, ");
                c.Append("isnull((cast(DTALTER as datetime) + CAST(HRALTER AS DATETIME)), cast('01-01-1900' as datetime)) as dtalter ");
                c.Append("from CDCONDPGTO p ").Append(cmd).Append("WHERE p.QTDPARC >= 9 AND ");
                c.Append("isnull((cast(DTALTER as datetime) + CAST(HRALTER AS DATETIME)), cast('01-01-1900' as datetime)) >= ");
                c.Append("'").Append(dtUltimoImportacaoDado.ToString("dd/MM/yyyy HH:mm:ss")).Append("' ");
                c.Append(" and isnull((cast(DTALTER as datetime) + CAST(HRALTER AS DATETIME)), cast('01-01-1900' as datetime)) <= ");
                c.Append("'").Append(dtUltimoEnvioDado.ToString("dd/MM/yyyy HH:mm:ss")).Append("' ");

                c.Append(" union all ");

                c.Append("select isnull(c.id_cond_pgto, -1) as id_cond, 10 as num_parc, p.VENC10 as venc, p.CODCOND, ");
                c.Append("isnull((cast(DTALTER as datetime) + CAST(HRALTER AS DATETIME)), cast('01-01-1900' as datetime)) as dtalter ");
                c.Append("from CDCONDPGTO p ").Append(cmd).Append("WHERE p.QTDPARC >= 10 AND ");
                c.Append("isnull((cast(DTALTER as datetime) + CAST(HRALTER AS DATETIME)), cast('01-01-1900' as datetime)) >= ");
                c.Append("'").Append(dtUltimoImportacaoDado.ToString("dd/MM/yyyy HH:mm:ss")).Append("' ");
                c.Append(" and isnull((cast(DTALTER as datetime) + CAST(HRALTER AS DATETIME)), cast('01-01-1900' as datetime)) <= ");
                c.Append("'").Append(dtUltimoEnvioDado.ToString("dd/MM/yyyy HH:mm:ss")).Append("' ");

                c.Append(" union all ");

                c.Append("select isnull(c.id_cond_pgto, -1) as id_cond, 11 as num_parc, p.VENC11 as venc, p.CODCOND, ");
                c.Append("isnull((cast(DTALTER as datetime) + CAST(HRALTER AS DATETIME)), cast('01-01-1900' as datetime)) as dtalter ");
                c.Append("from CDCONDPGTO p ").Append(cmd).Append("WHERE p.QTDPARC >= 11 AND ");
                c.Append("isnull((cast(DTALTER as datetime) + CAST(HRALTER AS DATETIME)), cast('01-01-1900' as datetime)) >= ");
                c.Append("'").Append(dtUltimoImportacaoDado.ToString("dd/MM/yyyy HH:mm:ss")).Append("' ");
                c.Append(" and isnull((cast(DTALTER as datetime) + CAST(HRALTER AS DATETIME)), cast('01-01-1900' as datetime)) <= ");
                c.Append("'").Append(dtUltimoEnvioDado.ToString("dd/MM/yyyy HH:mm:ss")).Append("' ");

                c.Append(" union all ");

                c.Append("select isnull(c.id_cond_pgto, -1) as id_cond, 12 as num_parc, p.VENC12 as venc, p.CODCOND, ");
                c.Append("isnull((cast(DTALTER as datetime) + CAST(HRALTER AS DATETIME)), cast('01-01-1900' as datetime)) as dtalter ");
                c.Append("from CDCONDPGTO p ").Append(cmd).Append("WHERE p.QTDPARC >= 12 AND ");
                c.Append("isnull((cast(DTALTER as datetime) + CAST(HRALTER AS DATETIME)), cast('01-01-1900' as datetime)) >= ");
                c.Append(dtUltimoImportacaoDado.ToString("dd/MM/yyyy HH:mm:ss").ToQuoted());
                c.Append(" and isnull((cast(DTALTER as datetime) + CAST(HRALTER AS DATETIME)), cast('01-01-1900' as datetime)) <= ");
                c.Append(dtUltimoEnvioDado.ToString("dd/MM/yyyy HH:mm:ss").ToQuoted());



                _dtExterno = null;
                _dtExterno = _dbConnExterno.GetDataTable(c.AsString());


                return true;
            }
            catch (Exception ex)
            {
                throw new Exception("Erro na consulta no banco de dados.", ex);
            }
        }


        /// <summary>
        /// Inserts every loaded instalment row with no timestamp check and no existence test, so
        /// repeated imports rely on the delete done in InserirAtualizarCondicaoPgto.
        /// </summary>
        private void ValidaCondicaoParcela(string etapa)
        {
            if (_dtExterno != null)
            {
                int atual = 0;
                int total = _dtExterno.Rows.Count;
                foreach (DataRow dr in _dtExterno.Rows)
                {
                    atual++;
                    EditarMsgEtapa(etapa, atual, total);

                    InserirCondicaoParcela(dr);
                }
            }
            else
            {
                GravaLog("Não foi possível importar o cadastro de parcelas de condição de pagamento .");
            }
        }


        /// <summary>
        /// Inserts one instalment. id_cond comes from the join, so it is -1 when the header was
        /// missing from cad_cond_pgto at query time, and it is bound as it is.
        /// </summary>
        private void InserirCondicaoParcela(DataRow drExt)
        {
            try
            {
                var cmd = "insert into cad_cond_pgto_parcela (id_empresa, id_cond_pgto, num_parcela, dia_vcto, datahora_insercao, datahora_alteracao) " +
                " values (@id_empresa, @id_cond_pgto, @num_parcela, @dia_vcto, @datahora_insercao, @datahora_alteracao)";

                DatabaseCommand cmdd = new DatabaseCommand(_dbConnSolus)
                {
                    CommandText = cmd
                };

                cmdd.Parameters["@id_empresa"] = ID_Empresa;

                cmdd.Parameters["@id_cond_pgto"] = drExt["id_cond"];
                // num_parc and venc are passed as text, and venc becomes dia_vcto.
                cmdd.Parameters["@num_parcela"] = drExt["num_parc"].AsString();
                cmdd.Parameters["@dia_vcto"] = drExt["venc"].AsString();
                // The source change time serves as both the insertion time and the change time.
                cmdd.Parameters["@datahora_insercao"] = drExt["dtalter"];
                cmdd.Parameters["@datahora_alteracao"] = drExt["dtalter"];
                cmdd.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                // The failure is reported against the condition code, with the instalment number
                // as the description, and then swallowed.
                TratarRelatorioErros("Condição de Pagamento", drExt["CODCOND"].AsString(), "Parcela " + drExt["num_parc"].AsString(), ex, drExt["CODCOND"].AsString());
            }
        }

        /// <summary>
        /// Imports payment forms. After the fill, ValidaFormaPgto and ImportarFormaCondicaoPgto
        /// return lists of SQL statements instead of writing directly, and this method sends them
        /// together as one batch. On a batch failure it logs, counts the error and returns false at
        /// once.
        /// </summary>
        public Boolean ImportarFormaPgto(string etapa, DateTime dtUltimoImportacaoDado, DateTime dtUltimoEnvioDado)
        {
            _errorCount = 0;
            if (PreencheDataTableFormaPgto(dtUltimoImportacaoDado, dtUltimoEnvioDado))
            {
                // Collects the statements for the forms themselves; none are executed yet.
                List<string> cmdForma = ValidaFormaPgto(etapa);

                List<string> cmdFormaPgto;
                // Fills cmdFormaPgto with statements for the form-to-condition links, reporting
                // progress under its own step label.
                ImportarFormaCondicaoPgto(etapa + " (Condições)", dtUltimoImportacaoDado, dtUltimoEnvioDado, out cmdFormaPgto);

                try
                {
                    var cmd = new StringBuilder();
                    // The whole batch runs inside one transaction, so either all forma statements
                    // apply or none do. The T-SQL CATCH rolls back and re-raises the error, so the
                    // C# catch below sees it.
                    cmd.AppendLine("BEGIN TRY ");
                    cmd.AppendLine("BEGIN TRANSACTION ");

                    // An empty list adds nothing, so the batch may hold only the transaction
                    // wrapper.
                    if (cmdForma.Count > 0)
                        cmd.Append(cmdForma.Join(" \n "));
                    if (cmdFormaPgto.Count > 0)
                        cmd.AppendLine(cmdFormaPgto.Join(" \n "));

                    cmd.AppendLine("COMMIT ");
                    cmd.AppendLine("END TRY ");

                    cmd.AppendLine("BEGIN CATCH ");
                    cmd.AppendLine("ROLLBACK");
                    // Copying ERROR_MESSAGE into @msg and raising it through '%s' keeps any
                    // percent signs in the message from being read as format codes.
                    cmd.AppendLine("DECLARE @msg NVARCHAR(4000) ");
                    cmd.AppendLine("SET @msg = ERROR_MESSAGE() ");
                    cmd.AppendLine("RAISERROR('%s', 16, 1, @msg) ");
                    cmd.AppendLine("END CATCH ");

                    // The batch is sent only when at least one list has statements; otherwise
                    // nothing runs and the import still counts as a success.
                    if (cmdForma.Count > 0 || cmdFormaPgto.Count > 0)
                    {
                        DatabaseCommand cmdB = new DatabaseCommand(_dbConnSolus)
                        {
                            CommandText = cmd.ToString()
                        };
                        cmdB.ExecuteNonQuery();
                    }
                }
                catch (Exception ex)
                {
                    // The logged message includes the database error text.
                    GravaLog("Não foi possível importar o cadastro de formas de pagamento. método ImportarFormaPgto " + ex.Message);
                    _errorCount++;
                    return false;
                }

                // These two calls run only when the batch above succeeded.
                DadosAdmFormaPgto();
                DadosFormaPgtoDinheiro();
            }

            // Same result rule as the other imports: any counted error gives false.
            if (_errorCount > 0) { return false; }
            else return true;
        }
    }
}
