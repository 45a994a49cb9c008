/*
 * Copies payment methods and their method-to-condition links from the external database, read
 * through _dbConnExterno, into the cad_forma_pgto and cad_forma_cond_pgto tables written through
 * _dbConnSolus. The query methods fill the shared _dtExterno field with source rows changed inside
 * a time window, or with every row when PARAM_GERAL changed in that window. The validation methods
 * then walk that table, choose insert or update for each row, and collect compiled SQL strings
 * instead of running them. DadosAdmFormaPgto and DadosFormaPgtoDinheiro run their updates at once;
 * because a compiled method update resets the four flags they write back to 0, those updates must
 * be applied before these two methods run.
 */
using Draberix.Framework.Core;
using Draberix.Framework.Data;
using System;
using System.Collections.Generic;
using System.Data;
using System.Text;

namespace Integrador.TiposServico.DBSolusAntigo
{
    public partial class ImportacaoSolusAntigo
    {
        #region Importação Forma de Pagamento
        /// <summary>
        /// Sets four cad_forma_pgto flags from active administrators (INATIVO='N') linked to each
        /// method. Each of the four batched queries returns the distinct CODFORMA values whose
        /// administrator has one flag set to 'S'. Because each WHERE already demands 'S', every
        /// returned row carries 1, so this method only turns flags on and never clears them.
        /// Methods with no matching administrator keep whatever value the table already holds.
        /// </summary>
        private void DadosAdmFormaPgto()
        {
            try
            {
                string sql = "select distinct f.CODFORMA, case when cda.CHECA_DADOS_CLI='S' then 1 else 0 end as dados_cliente from CDFORMAPGTO f left join CDADMINISTRADORAS as cda on cda.CODFORMAPGTO = f.CODFORMA where cda.CHECA_DADOS_CLI='S' and cda.INATIVO='N'; select distinct f.CODFORMA, case when cda.IMP_CONTRA_VALE='S' then 1 else 0 end as contra_vale from CDFORMAPGTO f left join CDADMINISTRADORAS as cda on cda.CODFORMAPGTO = f.CODFORMA where cda.IMP_CONTRA_VALE='S' and cda.INATIVO='N'; select distinct f.CODFORMA, case when cda.LANC_BT_FINANC_PAGAR='S' then 1 else 0 end as titulo_pagar  from CDFORMAPGTO f left join CDADMINISTRADORAS as cda on cda.CODFORMAPGTO = f.CODFORMA where cda.LANC_BT_FINANC_PAGAR='S' and cda.INATIVO='N'; select distinct f.CODFORMA, case when cda.LANC_BT_FINANC_RECEBER='S' then 1 else 0 end as titulo_receber from CDFORMAPGTO f left join CDADMINISTRADORAS as cda on cda.CODFORMAPGTO = f.CODFORMA where cda.LANC_BT_FINANC_RECEBER='S' and cda.INATIVO='N'; ";
                // The four result sets arrive in statement order, so indexes 0 to 3 are named
                // after the statements. If the SQL statements are reordered, these names must be
                // reordered with them, or each flag gets another flag's rows.
                DataSet dsAdm = _dbConnExterno.GetDataSet(sql);
                dsAdm.Tables[0].TableName = "dados_cliente";
                dsAdm.Tables[1].TableName = "contra_vale";
                dsAdm.Tables[2].TableName = "titulo_pagar";
                dsAdm.Tables[3].TableName = "titulo_receber";

                // The loops below find their tables by the names just assigned, not by position.
                if (!dsAdm.IsNull())
                {
                    foreach (DataRow dr in dsAdm.Tables["dados_cliente"].Rows)
                    {
                        // One command per row runs right away, with no transaction here. An
                        // exception on any row jumps to the catch, and the remaining rows and
                        // tables are skipped, while the updates already run stay in place.
                        string sqlUpdate = "update cad_forma_pgto set verifica_dados_cliente = @verifica_dados_cliente where id_forma_pgto = @id_forma_pgto";
                        DatabaseCommand cmd = new DatabaseCommand(_dbConnSolus) { CommandText = sqlUpdate };
                        cmd.Parameters["@id_forma_pgto"] = dr["CODFORMA"];
                        cmd.Parameters["@verifica_dados_cliente"] = dr["dados_cliente"];
                        cmd.ExecuteNonQuery();
                    }

                    foreach (DataRow dr in dsAdm.Tables["contra_vale"].Rows)
                    {
                        string sqlUpdate = "update cad_forma_pgto set imprime_contra_vale = @imprime_contra_vale where id_forma_pgto = @id_forma_pgto";
                        DatabaseCommand cmd = new DatabaseCommand(_dbConnSolus) { CommandText = sqlUpdate };
                        cmd.Parameters["@id_forma_pgto"] = dr["CODFORMA"];
                        cmd.Parameters["@imprime_contra_vale"] = dr["contra_vale"];
                        cmd.ExecuteNonQuery();
                    }

                    foreach (DataRow dr in dsAdm.Tables["titulo_pagar"].Rows)
                    {
                        string sqlUpdate = "update cad_forma_pgto set lanca_titulo_pagar_baixado = @lanca_titulo_pagar_baixado where id_forma_pgto = @id_forma_pgto";
                        DatabaseCommand cmd = new DatabaseCommand(_dbConnSolus) { CommandText = sqlUpdate };
                        cmd.Parameters["@id_forma_pgto"] = dr["CODFORMA"];
                        cmd.Parameters["@lanca_titulo_pagar_baixado"] = dr["titulo_pagar"];
                        cmd.ExecuteNonQuery();
                    }

                    foreach (DataRow dr in dsAdm.Tables["titulo_receber"].Rows)
                    {
                        string sqlUpdate = "update cad_forma_pgto set lanca_titulo_receber_baixado = @lanca_titulo_receber_baixado where id_forma_pgto = @id_forma_pgto";
                        DatabaseCommand cmd = new DatabaseCommand(_dbConnSolus) { CommandText = sqlUpdate };
                        cmd.Parameters["@id_forma_pgto"] = dr["CODFORMA"];
                        cmd.Parameters["@lanca_titulo_receber_baixado"] = dr["titulo_receber"];
                        cmd.ExecuteNonQuery();
                    }
                }
            }
            catch (Exception ex)
            {
                // The error is reported and not rethrown, so the caller carries on as if the
                // method had succeeded.
                TratarRelatorioErros("Forma de Pagamento", "", "Erro na atualização de dados da administradora na forma de pagamento.", ex, "");
            }
        }

        /// <summary>
        /// Marks the cash payment method, whose code is the first COD_FORMA_DINHEIRO in
        /// PARAM_GERAL, as posting its receivable already settled. This happens only when the
        /// method has no active administrator and its condition makes a single payment due at once.
        /// </summary>
        private void DadosFormaPgtoDinheiro()
        {
            try
            {
                // The second query groups by CODFORMA, CODCOND, VENC1 and QTDPARC. qtde_cond
                // therefore counts the CDCONDFORMA rows for one condition, not how many different
                // conditions the method has. A NULL INATIVO on either table counts as active.
                string sql = " declare @cod int set @cod = (select top 1 COD_FORMA_DINHEIRO from PARAM_GERAL)  select CODADMINISTRADORA from CDADMINISTRADORAS where CODFORMAPGTO = @cod and INATIVO = 'N';  select CODFORMA, cf.CODCOND, COUNT(codforma) as qtde_cond, c.QTDPARC as qtde_parcelas, c.VENC1 as dias_vcto   from CDCONDFORMA cf inner join CDCONDPGTO c on cf.CODCOND = c.CODCOND   where CODFORMA = @cod and (cf.INATIVO = 'N' or cf.INATIVO is null) and (c.INATIVO = 'N' or c.INATIVO is null)  group by CODFORMA, cf.CODCOND, c.VENC1, c.QTDPARC;";
                DataSet dsDinheiro = _dbConnExterno.GetDataSet(sql);

                if (!dsDinheiro.IsNull())
                {
                    dsDinheiro.Tables[0].TableName = "adm";
                    dsDinheiro.Tables[1].TableName = "dinheiro";

                    // Only the first administrator row is examined. A code of 0 or below, or no
                    // row at all, counts as having no administrator.
                    bool possuiAdministradora = false;
                    if (dsDinheiro.Tables["adm"].Rows.Count > 0)
                    {
                        int codAdministradora = ConvertType.ToInt32(dsDinheiro.Tables["adm"].Rows[0]["CODADMINISTRADORA"]);
                        possuiAdministradora = codAdministradora > 0;
                    }

                    // Only the first grouped row is used. The query has no ORDER BY, so when
                    // several conditions exist, the SQL does not fix which one is checked.
                    if (!possuiAdministradora && dsDinheiro.Tables["dinheiro"].Rows.Count > 0)
                    {
                        DataRow dr = dsDinheiro.Tables["dinheiro"].Rows[0];
                        int codForma = ConvertType.ToInt32(dr["CODFORMA"]);
                        int qtdeCond = ConvertType.ToInt32(dr["qtde_cond"]);
                        int qtdeParcelas = ConvertType.ToInt32(dr["qtde_parcelas"]);
                        int diasVcto = ConvertType.ToInt32(dr["dias_vcto"]);

                        // Example: one link row, QTDPARC 1 and VENC1 0 pass, and the flag is set.
                        // With VENC1 30 or QTDPARC 2, nothing is written.
                        if (qtdeCond == 1 && qtdeParcelas == 1 && diasVcto == 0)
                        {
                            string sqlUpdate = "update cad_forma_pgto set lanca_titulo_receber_baixado = @lanca_titulo_receber_baixado where id_forma_pgto = @id_forma_pgto";
                            DatabaseCommand cmd = new DatabaseCommand(_dbConnSolus) { CommandText = sqlUpdate };
                            cmd.Parameters["@id_forma_pgto"] = dr["CODFORMA"];
                            // The flag is only ever set to 1 here. A cash method that stops
                            // qualifying keeps its earlier value.
                            cmd.Parameters["@lanca_titulo_receber_baixado"] = 1;
                            cmd.ExecuteNonQuery();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                TratarRelatorioErros("Forma de Pagamento", "", "Erro na atualização de dados do dinheiro na forma de pagamento.", ex, "");
            }
        }

        /// <summary>
        /// Builds and runs the source query for payment methods and stores the result in
        /// _dtExterno. Each 'S'/'N' column becomes 1 or 0. The row is left-joined to the matching
        /// cad_forma_pgto row in the target database, so the caller can tell new methods from
        /// existing ones. It returns true on success and throws a wrapped exception on any failure.
        /// </summary>
        private bool PreencheDataTableFormaPgto(DateTime dtUltimoImportacaoDado, DateTime dtUltimoEnvioDado)
        {
            try
            {
                // DISTINCT is needed because the left join to CDADMINISTRADORAS repeats a method
                // once per administrator. No administrator columns are selected, so those repeats
                // collapse back into one row.
                StringBuilder sql = new StringBuilder();
                sql.Append("select distinct f.CODFORMA, f.DESCRICAO, f.VLRTAXA, ");
                sql.Append("case when f.INATIVO='S' then 1 else 0 end as inativo, ");
                sql.Append("case when f.IMPRIMECOMPROVANTE='S' then 1 else 0 end as imprime_cupom, ");
                sql.Append("case when f.IMPRIME_ITENS_COMPROVANTE='S' then 1 else 0 end as imprime_itens, ");
                sql.Append("case when f.PEDECLI='S' then 1 else 0 end as cli, ");
                sql.Append("case when f.VERIFICASALDO='S' then 1 else 0 end as saldo, ");
                sql.Append("case when f.MOVI_CONTA='S' then 1 else 0 end as mov_conta, ");
                sql.Append("case when f.MOV_FECHAMENTO='S' then 1 else 0 end as mov_fech, ");
                sql.Append("case when f.PERMITENOPDV='S' then 1 else 0 end as pdv, ");
                sql.Append("case when f.PERMITE_TROCO='S' then 1 else 0 end as troco, ");
                sql.Append("case when f.PEDE_SENHACLI='S' then 1 else 0 end as senha_cli, ");
                sql.Append("case when f.GERA_BOLETO='S' then 1 else 0 end as gera_boleto, ");
                sql.Append("case when f.USA_SANGRIA='S' then 1 else 0 end as sangria, ");
                sql.Append("case when f.USA_SUPRIMENTO='S' then 1 else 0 end as suprimento, ");
                sql.Append("case when f.ABREGAVETAPDV='S' then 1 else 0 end as abre_gaveta, ");
                // Only the method whose code equals the first COD_FORMA_CHEQUE in PARAM_GERAL gets
                // 1; every other method gets 0.
                sql.Append("case when (select top 1 COD_FORMA_CHEQUE from PARAM_GERAL) = f.CODFORMA then 1 else 0 end as pede_dados_cheque, ");
                // Maps the PARAM_GERAL method codes to the ECF index: cash 1, ticket 4, cheque 2,
                // card 3, anything else 5. The WHEN clauses are tested in order, so a code
                // configured both as cash and as card yields 1.
                sql.Append("case when f.CODFORMA = (select top 1 COD_FORMA_DINHEIRO from PARAM_GERAL) then 1 ");
                sql.Append("when f.CODFORMA = (select top 1 COD_FORMA_TICKET from PARAM_GERAL) then 4 ");
                sql.Append("when f.CODFORMA = (select top 1 COD_FORMA_CHEQUE from PARAM_GERAL) then 2 ");
                sql.Append("when f.CODFORMA = (select top 1 COD_FORMA_CARTAO from PARAM_GERAL) then 3 ");
                // -1 marks a method that is not yet in cad_forma_pgto. ValidaFormaPgto uses it to
                // choose insert over update.
                sql.Append("else 5 end as index_ecf, isnull(fp.id_forma_pgto, -1) as id_forma, ");
                sql.Append("case when f.usa_contas_pagar='S' then 1 else 0 end as usacontaspagar, ");
                // A target row with no alteration time falls back to 1900-01-01, so any external
                // change time is later than it.
                sql.Append("isnull(fp.datahora_alteracao, '1900-01-01') as datahora_alteracao, ");
                // The source change time is DTALTER plus HRALTER, added as datetimes. If either is
                // NULL the sum is NULL, and the value falls back to 1900-01-01.
                sql.Append("isnull((cast(f.DTALTER as datetime) + CAST(f.HRALTER AS DATETIME)), cast('01-01-1900' as datetime)) as dtalter ");
                sql.AppendLine("from CDFORMAPGTO as f ");
                sql.AppendLine("left join ");
                sql.Append("CDADMINISTRADORAS as cda on cda.CODFORMAPGTO = f.CODFORMA  ");
                // BdSolusComplemento is written directly in front of the table name with no
                // separator, so it must either be empty or end in a complete qualifier.
                sql.AppendLine("left join ").Append(BdSolusComplemento);
                // A row qualifies when its change time lies inside the window, or when PARAM_GERAL
                // changed inside the window. In the second case every method is selected, because
                // the cheque flag and the ECF index are derived from PARAM_GERAL.
                sql.Append("cad_forma_pgto fp on fp.id_forma_pgto = f.CODFORMA WHERE (");
                sql.AppendLine("isnull((cast(f.DTALTER as datetime) + CAST(f.HRALTER AS DATETIME)), cast('01-01-1900' as datetime)) >= ");
                // The bounds are sent as text literals in day-first "dd/MM/yyyy HH:mm:ss" form.
                // The comparison therefore relies on the server reading these literals day-first.
                sql.Append(ultimoEnvioDadoIntegracao.ToString("dd/MM/yyyy HH:mm:ss").ToQuoted());
                sql.AppendLine(" and isnull((cast(f.DTALTER as datetime) + CAST(f.HRALTER AS DATETIME)), cast('01-01-1900' as datetime)) <= ");
                sql.Append("'").Append(dtUltimoEnvioDado.ToString("dd/MM/yyyy HH:mm:ss")).Append("') or (");
                // Appends the PARAM_GERAL alternative and the parenthesis that closes the "or ("
                // opened just above.
                ValidaParamGeral(dtUltimoEnvioDado, ref sql);

                // _dtExterno is shared with the other import steps. ValidaFormaPgto reads whatever
                // this call leaves in it, so the query must run right before that validation and
                // before any other step refills the field.
                _dtExterno = null;
                _dtExterno = _dbConnExterno.GetDataTable(sql.AsString());
                return true;
            }
            catch (Exception ex)
            {
                // Unlike the per-row builders, a query failure is rethrown with the original
                // exception kept as the inner exception.
                throw new Exception("Erro na consulta no banco de dados.", ex);
            }
        }

        /// <summary>
        /// Appends "&lt;PARAM_GERAL change time&gt; &gt;= '&lt;ultimoEnvioDadoIntegracao&gt;' and
        /// &lt;same&gt; &lt;= '&lt;dtUltimoEnvioDado&gt;')". The SQL for the change time comes from
        /// GetStrSqlTableUpdateDateTime. The trailing parenthesis closes the "or (" that both
        /// callers write before calling this method.
        /// </summary>
        private void ValidaParamGeral(DateTime dtUltimoEnvioDado, ref StringBuilder sql)
        {
            string campoAlteracao = GetStrSqlTableUpdateDateTime("PARAM_GERAL", true);
            sql.AppendLine(campoAlteracao);
            sql.Append(" >= ");
            sql.Append(ultimoEnvioDadoIntegracao.ToString("dd/MM/yyyy HH:mm:ss").ToQuoted()).Append(" and ");
            sql.Append(campoAlteracao);
            sql.Append(" <= ");
            sql.Append(dtUltimoEnvioDado.ToString("dd/MM/yyyy HH:mm:ss").ToQuoted()).Append(")");
        }

        /// <summary>
        /// Turns every row of _dtExterno into one compiled statement and reports progress as
        /// counter over total, for example 3 of 10. The returned list holds only statements that
        /// were built without error; nothing is executed here.
        /// </summary>
        private List<string> ValidaFormaPgto(string etapa)
        {
            List<string> listaSql = new List<string>();
            if (!_dtExterno.IsNull())
            {
                int contador = 0;
                int total = _dtExterno.Rows.Count;
                foreach (DataRow drExt in _dtExterno.Rows)
                {
                    contador++;
                    EditarMsgEtapa(etapa, contador, total);

                    int idForma = ConvertType.ToInt32(drExt["id_forma"]);
                    DateTime dtAlteracaoExterno = ConvertType.ToDateTime(drExt["dtalter"]);
                    DateTime dtAlteracaoSolus = ConvertType.ToDateTime(drExt["datahora_alteracao"]);

                    // Existing method: the update is built only when the target copy is not newer.
                    // Example: target changed at 10:00 and source at 10:05, so the update is
                    // built; target at 10:10, so the row is skipped. Equal times still update, so
                    // a row inserted with the source time is sent again on later runs while it
                    // stays in the window.
                    if (idForma != -1)
                    {
                        if (dtAlteracaoSolus <= dtAlteracaoExterno)
                        {
                            string sqlUpdate = AtualizarFormaPgto(drExt);
                            // An empty string means the builder failed and already reported the
                            // error, so the row is left out.
                            if (sqlUpdate != "")
                            {
                                listaSql.Add(sqlUpdate);
                            }
                        }
                    }
                    else
                    {
                        string sqlInsert = InserirFormaPgto(drExt);
                        if (sqlInsert != "")
                        {
                            listaSql.Add(sqlInsert);
                        }
                    }
                }
            }
            else
            {
                // With no table, only a log line is written and the empty list is returned, so the
                // caller gets no statements.
                GravaLog("Não foi possível importar o cadastro de formas de pagamento.");
            }
            return listaSql;
        }

        /// <summary>
        /// Compiles an INSERT for a new method but does not execute it. The four administrator and
        /// cash flags start at 0 and are set later by DadosAdmFormaPgto and DadosFormaPgtoDinheiro.
        /// Raw row values are passed without conversion.
        /// </summary>
        private string InserirFormaPgto(DataRow drExt)
        {
            string sqlCompilado = "";
            try
            {
                string sql = "insert into cad_forma_pgto (id_empresa, id_forma_pgto, descricao, vlr_taxa_pgto, indice_pgto_ecf, imprime_comprovante,imprime_itens_comprovante, solicita_cliente, verifica_saldo_cliente, permite_movto_conta, inativo, habilita_fech_caixa, visivel_pdv, permite_troco, solicita_senha_cliente, permite_gera_boleto, visivel_sangria_pdv, visivel_suprimento_pdv, permite_abertura_gaveta_pdv, pede_dados_cheque, usa_contas_pagar, datahora_insercao, datahora_alteracao ,imprime_contra_vale, verifica_dados_cliente, lanca_titulo_pagar_baixado, lanca_titulo_receber_baixado) values (@id_empresa,@id_forma_pgto,@descricao,@vlr_taxa_pgto,@indice_pgto_ecf,@imprime_comprovante,@imprime_itens_comprovante,@solicita_cliente,@verifica_saldo_cliente,@permite_movto_conta,@inativo,@habilita_fech_caixa,@visivel_pdv,@permite_troco,@solicita_senha_cliente,@permite_gera_boleto,@visivel_sangria_pdv,@visivel_suprimento_pdv,@permite_abertura_gaveta_pdv, @pede_dados_cheque, @usa_contas_pagar, @datahora_insercao,@datahora_alteracao, 0, 0, 0, 0)";
                DatabaseCommand cmd = new DatabaseCommand(_dbConnSolus) { CommandText = sql };
                cmd.Parameters["@id_empresa"] = ID_Empresa;
                cmd.Parameters["@id_forma_pgto"] = drExt["CODFORMA"];
                cmd.Parameters["@descricao"] = drExt["DESCRICAO"];
                cmd.Parameters["@vlr_taxa_pgto"] = drExt["VLRTAXA"];
                cmd.Parameters["@indice_pgto_ecf"] = drExt["index_ecf"];
                cmd.Parameters["@imprime_comprovante"] = drExt["imprime_cupom"];
                cmd.Parameters["@imprime_itens_comprovante"] = drExt["imprime_itens"];
                cmd.Parameters["@solicita_cliente"] = drExt["cli"];
                cmd.Parameters["@verifica_saldo_cliente"] = drExt["saldo"];
                cmd.Parameters["@permite_movto_conta"] = drExt["mov_conta"];
                cmd.Parameters["@inativo"] = drExt["inativo"];
                cmd.Parameters["@habilita_fech_caixa"] = drExt["mov_fech"];
                cmd.Parameters["@visivel_pdv"] = drExt["pdv"];
                cmd.Parameters["@permite_troco"] = drExt["troco"];
                cmd.Parameters["@solicita_senha_cliente"] = drExt["senha_cli"];
                cmd.Parameters["@permite_gera_boleto"] = drExt["gera_boleto"];
                cmd.Parameters["@visivel_sangria_pdv"] = drExt["sangria"];
                cmd.Parameters["@visivel_suprimento_pdv"] = drExt["suprimento"];
                cmd.Parameters["@permite_abertura_gaveta_pdv"] = drExt["abre_gaveta"];
                cmd.Parameters["@pede_dados_cheque"] = drExt["pede_dados_cheque"];
                // usa_contas_pagar is written as a fixed "1" here, whatever the source row holds.
                cmd.Parameters["@usa_contas_pagar"] = "1";
                // Both timestamps take the source change time, so a later comparison in
                // ValidaFormaPgto sees equal times and still updates.
                cmd.Parameters["@datahora_insercao"] = drExt["dtalter"];
                cmd.Parameters["@datahora_alteracao"] = drExt["dtalter"];
                // The command is only turned into text. ValidaFormaPgto collects that text for the
                // caller to run.
                sqlCompilado = cmd.CompileCommandText();
            }
            catch (Exception ex)
            {
                // On failure, the method code and description identify the row in the error
                // report. The empty return tells ValidaFormaPgto to skip the row.
                TratarRelatorioErros("Forma de Pagamento", drExt["CODFORMA"].AsString(), drExt["DESCRICAO"].AsString(), ex, drExt["CODFORMA"].AsString());
                return "";
            }
            return sqlCompilado;
        }

        /// <summary>
        /// Compiles one batch that first deletes every cad_forma_cond_pgto link of the method and
        /// then updates the method. This batch must run before the link inserts built by
        /// ValidaFormaCondicaoPgto, or it would delete the links just inserted. The update also
        /// resets the four administrator and cash flags to 0, which the Dados methods restore.
        /// </summary>
        private string AtualizarFormaPgto(DataRow drExt)
        {
            string sqlCompilado;
            try
            {
                // The id in the DELETE goes through ToInt32 before it is concatenated, so only an
                // integer reaches the text. id_forma equals CODFORMA here, because the query joins
                // on that column.
                string sql = "delete from cad_forma_cond_pgto where id_forma_pgto = " + ConvertType.ToInt32(drExt["id_forma"]).ToString() + "; \nupdate cad_forma_pgto set descricao = @descricao, vlr_taxa_pgto = @vlr_taxa_pgto,indice_pgto_ecf = @indice_pgto_ecf, imprime_comprovante = @imprime_comprovante,imprime_itens_comprovante = @imprime_itens_comprovante, solicita_cliente = @solicita_cliente,verifica_saldo_cliente = @verifica_saldo_cliente, permite_movto_conta = @permite_movto_conta, inativo = @inativo, habilita_fech_caixa = @habilita_fech_caixa, visivel_pdv = @visivel_pdv,permite_troco=@permite_troco, solicita_senha_cliente = @solicita_senha_cliente, permite_gera_boleto = @permite_gera_boleto, visivel_sangria_pdv = @visivel_sangria_pdv,visivel_suprimento_pdv = @visivel_suprimento_pdv, permite_abertura_gaveta_pdv = @permite_abertura_gaveta_pdv, pede_dados_cheque = @pede_dados_cheque,usa_contas_pagar = @usa_contas_pagar, datahora_alteracao = @datahora_alteracao,imprime_contra_vale = 0, verifica_dados_cliente = 0, lanca_titulo_pagar_baixado = 0, lanca_titulo_receber_baixado = 0 where id_forma_pgto = @id_forma_pgto;";
                DatabaseCommand cmd = new DatabaseCommand(_dbConnSolus) { CommandText = sql };
                cmd.Parameters["@id_empresa"] = ID_Empresa;
                // Unlike the insert, each value is converted to a typed value. A conversion that
                // throws is caught below, and the row is dropped from the list.
                cmd.Parameters["@id_forma_pgto"] = drExt["CODFORMA"].ConvertTo<int>();
                cmd.Parameters["@descricao"] = drExt["DESCRICAO"].ConvertTo<string>();
                cmd.Parameters["@vlr_taxa_pgto"] = drExt["VLRTAXA"].ConvertTo<decimal>();
                cmd.Parameters["@indice_pgto_ecf"] = drExt["index_ecf"].ConvertTo<int>();
                cmd.Parameters["@imprime_comprovante"] = drExt["imprime_cupom"].ConvertTo<bool>();
                cmd.Parameters["@imprime_itens_comprovante"] = drExt["imprime_itens"].ConvertTo<bool>();
                cmd.Parameters["@solicita_cliente"] = drExt["cli"].ConvertTo<bool>();
                cmd.Parameters["@verifica_saldo_cliente"] = drExt["saldo"].ConvertTo<bool>();
                cmd.Parameters["@permite_movto_conta"] = drExt["mov_conta"].ConvertTo<bool>();
                cmd.Parameters["@inativo"] = drExt["inativo"].ConvertTo<bool>();
                cmd.Parameters["@habilita_fech_caixa"] = drExt["mov_fech"].ConvertTo<bool>();
                cmd.Parameters["@visivel_pdv"] = drExt["pdv"].ConvertTo<bool>();
                cmd.Parameters["@permite_troco"] = drExt["troco"].ConvertTo<bool>();
                cmd.Parameters["@solicita_senha_cliente"] = drExt["senha_cli"].ConvertTo<bool>();
                cmd.Parameters["@permite_gera_boleto"] = drExt["gera_boleto"].ConvertTo<bool>();
                cmd.Parameters["@visivel_sangria_pdv"] = drExt["sangria"].ConvertTo<bool>();
                cmd.Parameters["@visivel_suprimento_pdv"] = drExt["suprimento"].ConvertTo<bool>();
                cmd.Parameters["@pede_dados_cheque"] = drExt["pede_dados_cheque"].ConvertTo<bool>();
                cmd.Parameters["@permite_abertura_gaveta_pdv"] = drExt["abre_gaveta"].ConvertTo<bool>();
                cmd.Parameters["@usa_contas_pagar"] = "1".ConvertTo<bool>();
                cmd.Parameters["@datahora_alteracao"] = drExt["dtalter"].ConvertTo<DateTime>();
                sqlCompilado = cmd.CompileCommandText();
            }
            catch (Exception ex)
            {
                // Reports the failing method, then returns "" so ValidaFormaPgto leaves the row
                // out.
                TratarRelatorioErros("Forma de Pagamento", drExt["CODFORMA"].AsString(), drExt["DESCRICAO"].AsString(), ex, drExt["CODFORMA"].AsString());
                return "";
            }
            return sqlCompilado;
        }
        #endregion

        #region Importação Forma x Condição de Pagamento
        /// <summary>
        /// Entry point for the method-to-condition links. The out list starts empty, so it is never
        /// null. When the query succeeds, it is replaced by the validated statements. A query
        /// exception is not caught here and reaches the caller. The method returns false when
        /// _errorCount rose during validation; the list may still hold statements for the rows that
        /// succeeded.
        /// </summary>
        public bool ImportarFormaCondicaoPgto(string etapa, DateTime dtUltimoImportacaoDado, DateTime dtUltimoEnvioDado, out List<string> listaSqlCondicoes)
        {
            listaSqlCondicoes = new List<string>();
            _errorCount = 0;
            if (PreencheDataTableFormaCondicaoPgto(dtUltimoImportacaoDado, dtUltimoEnvioDado))
            {
                listaSqlCondicoes = ValidaFormaCondicaoPgto(etapa);
            }
            if (_errorCount > 0)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Builds and runs the source query for CDCONDFORMA links and stores the result in
        /// _dtExterno. The inner join to cad_cond_pgto keeps only links whose condition already
        /// exists in the target database.
        /// </summary>
        private bool PreencheDataTableFormaCondicaoPgto(DateTime dtUltimoImportacaoDado, DateTime dtUltimoEnvioDado)
        {
            try
            {
                StringBuilder sql = new StringBuilder();
                // id_forma_pgto falls back to the source CODFORMA when the method is not in
                // cad_forma_pgto, so a link can be built for a method inserted in the same run.
                sql.Append("select ISNULL(cfs.id_forma_pgto, c.CODFORMA) AS id_forma_pgto, cps.id_cond_pgto, c.VAR_DIAS_DTVENC, c.DESC_COMISSAO, c.PERACRESC, c.PERDESC, ");
                // id_cond and id_forma are -1 when the target has no link for this method and
                // condition pair. ValidaFormaCondicaoPgto then skips the DELETE it would otherwise
                // add.
                sql.Append("isnull(fcp.id_cond_pgto, -1) as id_cond, isnull(fcp.id_forma_pgto, -1) as id_forma, ");
                sql.Append("isnull(fcp.datahora_alteracao, '1900-01-01') as datahora_alteracao, c.CODFORMA, ");
                sql.Append("isnull((cast(c.DTALTER as datetime) + CAST(c.HRALTER AS DATETIME)), cast('01-01-1900' as datetime)) as dtalter ");
                sql.Append("from CDCONDFORMA c ");
                sql.Append("join ").Append(BdSolusComplemento);
                sql.Append("cad_cond_pgto cps on cps.id_cond_pgto = c.CODCOND ");
                sql.Append("left join ").Append(BdSolusComplemento);
                sql.Append("cad_forma_pgto cfs on cfs.id_forma_pgto = c.CODFORMA ");
                sql.Append("left join ").Append(BdSolusComplemento);
                // The existing link must match on both keys, because one method can hold several
                // conditions.
                sql.Append("cad_forma_cond_pgto fcp on fcp.id_cond_pgto = cps.id_cond_pgto and fcp.id_forma_pgto = cfs.id_forma_pgto WHERE (");
                sql.Append("isnull((cast(c.DTALTER as datetime) + CAST(c.HRALTER AS DATETIME)), cast('01-01-1900' as datetime)) >= ");
                // Here the lower bound is the dtUltimoImportacaoDado parameter, while the
                // PARAM_GERAL clause uses ultimoEnvioDadoIntegracao.
                sql.Append(dtUltimoImportacaoDado.ToString("dd/MM/yyyy HH:mm:ss").ToQuoted());
                sql.Append(" and isnull((cast(c.DTALTER as datetime) + CAST(c.HRALTER AS DATETIME)), cast('01-01-1900' as datetime)) <= ");
                sql.Append(dtUltimoEnvioDado.ToString("dd/MM/yyyy HH:mm:ss").ToQuoted() + " or (");
                ValidaParamGeral(dtUltimoEnvioDado, ref sql);
                // Closes the parenthesis opened right after WHERE.
                sql.Append(")");

                _dtExterno = null;
                _dtExterno = _dbConnExterno.GetDataTable(sql.AsString());
                return true;
            }
            catch (Exception ex)
            {
                throw new Exception("Erro na consulta no banco de dados.", ex);
            }
        }

        /// <summary>
        /// Turns every link row into an INSERT, with progress reported per row. The list is
        /// returned without being executed; a null table gives an empty list and a log line.
        /// </summary>
        private List<string> ValidaFormaCondicaoPgto(string etapa)
        {
            List<string> listaSql = new List<string>();
            if (!_dtExterno.IsNull())
            {
                int contador = 0;
                int total = _dtExterno.Rows.Count;
                foreach (DataRow drExt in _dtExterno.Rows)
                {
                    contador++;
                    EditarMsgEtapa(etapa, contador, total);
                    // Always an insert, because updating a method first deletes all of its links.
                    // A link that already exists is deleted first, so the insert does not repeat it.
                    string sqlInsert = InserirAtualizarFormaCondicaoPgto(drExt, true);
                    if (sqlInsert != "")
                    {
                        // Both ids must be found for the link to exist in the target.
                        int idFormaExistente = ConvertType.ToInt32(drExt["id_forma"]);
                        int idCondExistente = ConvertType.ToInt32(drExt["id_cond"]);
                        if (idFormaExistente != -1 && idCondExistente != -1)
                        {
                            // Example: an existing link with method 3 and condition 7 gives
                            // "delete from cad_forma_cond_pgto where id_forma_pgto = 3 and
                            // id_cond_pgto = 7;" followed by the INSERT in the same string.
                            sqlInsert = "delete from cad_forma_cond_pgto where id_forma_pgto = " + idFormaExistente.ToString() + " and id_cond_pgto = " + idCondExistente.ToString() + "; \n" + sqlInsert;
                        }
                        listaSql.Add(sqlInsert);
                    }
                }
            }
            else
            {
                GravaLog("Não foi possível importar o cadastro de condições das formas de pagamento.");
            }
            return listaSql;
        }

        /// <summary>
        /// Compiles an INSERT when insert is true and an UPDATE otherwise. ValidaFormaCondicaoPgto
        /// always passes true.
        /// </summary>
        private string InserirAtualizarFormaCondicaoPgto(DataRow drExt, bool insert)
        {
            string sqlCompilado;
            try
            {
                string sql;
                if (insert)
                {
                    sql = "insert into cad_forma_cond_pgto (id_empresa, id_forma_pgto, id_cond_pgto, num_variacao_dia_vcto, perc_desconto_comissao, perc_acrescimo, perc_desconto, datahora_insercao, datahora_alteracao) values (@id_empresa, @id_forma_pgto, @id_cond_pgto, @num_variacao_dia_vcto, @perc_desconto_comissao, @perc_acrescimo, @perc_desconto, @datahora_insercao, @datahora_alteracao)";
                }
                else
                {
                    sql = "update cad_forma_cond_pgto set num_variacao_dia_vcto= @num_variacao_dia_vcto, perc_desconto_comissao = @perc_desconto_comissao, perc_acrescimo =@perc_acrescimo, perc_desconto = @perc_desconto, datahora_alteracao = @datahora_alteracao where id_forma_pgto= @id_forma_pgto and id_cond_pgto =@id_cond_pgto ";
                }

                DatabaseCommand cmd = new DatabaseCommand(_dbConnSolus) { CommandText = sql };
                // Only the INSERT text names @id_empresa and @datahora_insercao, so those two are
                // set only for it.
                if (insert)
                {
                    cmd.Parameters["@id_empresa"] = ID_Empresa;
                    // The insertion time is the source change time, the same value written to
                    // datahora_alteracao.
                    cmd.Parameters["@datahora_insercao"] = drExt["dtalter"].ConvertTo<DateTime>();
                }
                cmd.Parameters["@id_forma_pgto"] = drExt["id_forma_pgto"].ConvertTo<int>();
                cmd.Parameters["@id_cond_pgto"] = drExt["id_cond_pgto"].ConvertTo<int>();
                cmd.Parameters["@num_variacao_dia_vcto"] = drExt["VAR_DIAS_DTVENC"].ConvertTo<int>();
                cmd.Parameters["@perc_desconto_comissao"] = drExt["DESC_COMISSAO"].ConvertTo<decimal>();
                cmd.Parameters["@perc_acrescimo"] = drExt["PERACRESC"].ConvertTo<decimal>();
                cmd.Parameters["@perc_desconto"] = drExt["PERDESC"].ConvertTo<decimal>();
                cmd.Parameters["@datahora_alteracao"] = drExt["dtalter"].ConvertTo<DateTime>();
                sqlCompilado = cmd.CompileCommandText();
            }
            catch (Exception ex)
            {
                // The report names the method code with the label "Condição de pagamento".
                // Returning "" makes ValidaFormaCondicaoPgto drop the row.
                TratarRelatorioErros("Forma de Pagamento", drExt["CODFORMA"].AsString(), "Condição de pagamento", ex, drExt["CODFORMA"].AsString());
                return "";
            }
            return sqlCompilado;
        }
        #endregion

        #region Importação Dados Cliente
        /// <summary>
        /// Resets _errorCount and calls ValidaCliente only when PreencheDataTableCliente returns
        /// true. It returns false when _errorCount is above zero at the end, and true otherwise.
        /// </summary>
        public bool ImportarCliente(string etapa, DateTime dtUltimoImportacaoDado, DateTime dtUltimoEnvioDado)
        {
            _errorCount = 0;
            if (PreencheDataTableCliente(dtUltimoImportacaoDado, dtUltimoEnvioDado))
            {
                ValidaCliente(etapa);
            }
            if (_errorCount > 0)
            {
                return false;
            }
            return true;
        }
        #endregion
    }
}
