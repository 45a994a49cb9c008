/*
 * Copies payment card administrator, scale sector and ECF registrations from the external database
 * connection into the Solus database, and sets the TEF flag on Solus payment forms. Each import
 * follows the same sequence: a PreencheDataTable method queries the external side and joins the
 * Solus tables to load the shared _dtExterno table, and then a Valida method walks that table.
 * Rows whose Solus id comes back as -1 are inserted. Matched rows are updated only when the
 * external change time is later than the Solus one. Write errors are passed to
 * TratarRelatorioErros, and the public Importar methods reset _errorCount first and report failure
 * when it is above zero afterwards.
 */
using Draberix.Framework.Core;
using Draberix.Framework.Data;
using Draberix.Framework.IO;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;

namespace Integrador.TiposServico.DBSolusAntigo
{
    public partial class ImportacaoSolusAntigo
    {
        /// <summary>
        /// Loads into _dtExterno every external administrator whose change time falls inside the
        /// inclusive window from dtUltimoImportacaoDado to dtUltimoEnvioDado, then refreshes the
        /// payment-form TEF flags. It returns true or throws; it never returns false.
        /// </summary>
        private bool PreencheDataTableAdministradoras(DateTime dtUltimoImportacaoDado, DateTime dtUltimoEnvioDado)
        {
            try
            {
                // Left joins keep administrators whose referenced plan, cost centre, payment form,
                // supplier or TEF is missing on the Solus side; those columns come back null and
                // are written as null.
                StringBuilder sql = new StringBuilder();
                sql.Append("select a.CODADMINISTRADORA, a.nome, f.id_fornecedor, ");
                sql.Append("p.id_plano_conta as pc_debito, c.id_centro_custo as cc_debito, ");
                // A -1 id_adm marks an administrator with no Solus row yet, and
                // ValidaAdministradoras inserts it. A missing Solus change time reads as
                // 1900-01-01, so any real external change counts as newer.
                sql.Append("isnull(adm.id_administradora, -1) as id_adm, ");
                sql.Append("isnull(adm.datahora_alteracao, '1900-01-01') as datahora_alteracao, ");
                sql.Append("p2.id_plano_conta as pc_cred, c2.id_centro_custo as cc_cred, fp.id_forma_pgto, t.id_tef, a.PERCTAXAADM, a.FORAQTDEDIAS, a.DIASREEMBOLSO, ");
                // Each 'S' flag becomes the text 'True' and any other value, null included,
                // becomes 'False', so the Solus flag columns receive the text form.
                sql.Append("case a.CHECA_DADOS_CLI when 'S' then 'True' else 'False' end as checa_cli, ");
                sql.Append("case a.PEGAVENC_CLI when 'S' then 'True' else 'False' end as pega_venc, ");
                sql.Append("case a.LANC_BT_FINANC_RECEBER when 'S' then 'True' else 'False' end as lanc_bt_fin_receber, ");
                sql.Append("case a.LANC_BT_FINANC_PAGAR when 'S' then 'True' else 'False' end as lanc_bt_fin_pagar, ");
                sql.Append("case a.IMP_CONTRA_VALE when 'S' then 'True' else 'False' end as imp_contra_vale, ");
                sql.Append("case a.INATIVO when 'S' then 'True' else 'False' end as inativo, ");
                // The external change time is the date column plus the time column; when either is
                // null the row falls back to 1900-01-01, so it passes the window only when the
                // window starts at or before that date.
                sql.Append("isnull((cast(DTALTER as datetime) + CAST(HRALTER AS DATETIME)), cast('01-01-1900' as datetime)) as dtalter ");
                sql.Append("from CDADMINISTRADORAS a ");
                sql.Append("left join " + BdSolusComplemento + "cad_plano_conta p on p.id_plano_conta = a.CODPLANOCONTAPAGAR ");
                sql.Append("left join " + BdSolusComplemento + "cad_plano_conta p2 on p2.id_plano_conta = a.CODPLANOCONTARECEBER ");
                sql.Append("left join " + BdSolusComplemento + "cad_centro_custo c on c.id_centro_custo = a.CODCENTROCUSTOPAGAR ");
                sql.Append("left join " + BdSolusComplemento + "cad_centro_custo c2 on c2.id_centro_custo = a.CODCENTROCUSTORECEBER ");
                sql.Append("left join " + BdSolusComplemento + "cad_forma_pgto fp on fp.id_forma_pgto = a.CODFORMAPGTO ");
                sql.Append("left join " + BdSolusComplemento + "cad_fornecedor f on f.id_fornecedor = a.CODFORN ");
                sql.Append("left join " + BdSolusComplemento + "cad_tef t on t.id_tef = a.IDTEF ");
                sql.Append("left join " + BdSolusComplemento + "cad_administradora adm on adm.id_administradora = a.CODADMINISTRADORA where ");
                // The window bounds are embedded as quoted day-first text literals rather than
                // parameters, and both ends are inclusive.
                sql.Append("isnull((cast(DTALTER as datetime) + CAST(HRALTER AS DATETIME)), cast('01-01-1900' as datetime)) >= ");
                sql.Append(dtUltimoImportacaoDado.ToString("dd/MM/yyyy HH:mm:ss").ToQuoted());
                sql.Append(" and isnull((cast(DTALTER as datetime) + CAST(HRALTER AS DATETIME)), cast('01-01-1900' as datetime)) <= ");
                sql.Append(dtUltimoEnvioDado.ToString("dd/MM/yyyy HH:mm:ss").ToQuoted());
                // Clearing the shared table first means that if the query throws, _dtExterno no
                // longer holds rows from a previous import.
                _dtExterno = null;
                _dtExterno = _dbConnExterno.GetDataTable(sql.AsString());
                // TEF flag errors are reported inside CarregarVinculoAdmTef and do not escape, so
                // they never stop the administrator import.
                CarregarVinculoAdmTef(dtUltimoImportacaoDado, dtUltimoEnvioDado);

                return true;
            }
            catch (Exception err)
            {
                // Query failures propagate wrapped, so the caller's Valida step is skipped and the
                // exception reaches whoever called the Importar method.
                throw new Exception("Erro na consulta no banco de dados.", err);
            }
        }

        /// <summary>
        /// Sets cad_forma_pgto.usa_tef for each payment form from the administrators that use it.
        /// The query below has no date window and covers every administrator linked to an existing
        /// CDFORMAPGTO row, because the join to it is inner.
        /// </summary>
        private void CarregarVinculoAdmTef(DateTime dtUltimoImportacaoDado, DateTime dtUltimoEnvioDado)
        {
            try
            {
                StringBuilder sql = new StringBuilder();
                sql.Append("select a.codadministradora,  a.nome, ");
                // After the inner join, a.codformapgto equals f.CODFORMA, so this column always
                // holds the payment form code.
                sql.Append("case when a.codformapgto is null then f.CODFORMA else a.codformapgto end as codformapgto, ");
                sql.Append("f.descricao, a.idtef as idtef_adm, t.idtef as idtef,  ");
                // A row counts as using TEF only when the administrator is active and points to an
                // installed TEF row; a missing TEF link, an inactive administrator, or an
                // uninstalled or absent TEF all give 0.
                sql.Append("case when a.IDTEF is null or a.INATIVO = 'S' or t.instalado = 'N'or t.IDTEF is null then 0 else 1 end as usa_tef, ");                               
                // Uses the administrator's change time, falls back to the payment form's when the
                // administrator's is null, and falls back to 1900-01-01 when both are null.
                sql.Append("case when (cast(a.DTALTER as datetime) + CAST(a.HRALTER AS DATETIME))  is null then ");
                sql.Append("isnull((cast(f.DTALTER as datetime) + CAST(f.HRALTER AS DATETIME)), cast('01-01-1900' as datetime)) ");
                sql.Append("else (cast(a.DTALTER as datetime) + CAST(a.HRALTER AS DATETIME)) end as dtalter ");
                sql.Append("from CDADMINISTRADORAS a ");
                sql.Append("inner join CDFORMAPGTO f on f.CODFORMA = a.CODFORMAPGTO ");
                sql.Append("left outer join CDTEF t on t.IDTEF = a.IDTEF ");
                sql.Append("order by a.CODADMINISTRADORA");

                // This connection reads the external database, while AtualizarCadFormaPgto writes
                // through _dbConnSolus.
                DataTable adm = _dbConnExterno.GetDataTable(sql.AsString());

                if (!adm.IsNull() && adm.Rows.Count > 0)
                {
                    try
                    {
                        // Processes one payment form per pass: it takes the form code of the first
                        // remaining row, handles all rows with that code, then removes them, so
                        // the table shrinks until the loop ends.
                        while (adm.Rows.Count > 0)
                        {
                            // Groups the rows by the payment form code. For example, if
                            // administrators 3 and 7 both use form 5, both rows land in listRows
                            // together.
                            List<DataRow> listRows = adm.Select("codformapgto = " + adm.Rows[0].ItemArray[2].ToString().ToInt32().ToString()).ToList();
                            if (listRows.Any())
                            {
                                DataRow row = null;
                                // When several administrators share a form, the first one that
                                // uses TEF wins. For example, with rows usa_tef 0 and 1 for form
                                // 5, the second row is written and the form gets usa_tef true.
                                if (listRows.Count > 1)
                                {
                                    var list = listRows.ToList().FindAll(x => x.Field<int>("usa_tef") == 1);

                                    if (list.Count > 0)
                                    {
                                        row = listRows.ToList().First(x => x.Field<int>("usa_tef") == 1);
                                    }
                                    else
                                    {
                                        // No administrator in the group uses TEF, so the first row
                                        // is written, and it always carries usa_tef 0; row stays
                                        // null, so the write below is skipped.
                                        AtualizarCadFormaPgto(listRows.Count > 1 ? listRows.ToList().First() : listRows[0]);
                                    }
                                }
                                else
                                {
                                    row = listRows[0];
                                }

                                // Single-row groups, and groups with a TEF user, are written here.
                                if (row != null) AtualizarCadFormaPgto(row);

                                // Removing the whole group, and not just the written row, stops
                                // the next pass from picking the same form code again.
                                foreach (var x in listRows) adm.Rows.Remove(x);

                            }
                        }
                    }
                    catch (Exception err)
                    {
                        // An error outside the per-row writes ends the loop, and any forms not yet
                        // processed keep their current flag.
                        TratarRelatorioErros("Forma de Pagamento", "", "Erro no Update da Forma de Pagamento", err, "");
                    }

                }
            }
            catch (Exception err)
            {
                TratarRelatorioErros("Forma de Pagamento", "", "Erro no Update da Forma de Pagamento", err, "");
            }
        }

        /// <summary>
        /// Sends one batch to Solus that sets usa_tef and then moves datahora_alteracao forward to
        /// the row's dtalter, but only when that is newer than the stored value.
        /// </summary>
        private void AtualizarCadFormaPgto(DataRow row)
        {
            try
            {
                string sql = "update cad_forma_pgto set usa_tef = @usa_tef where id_forma_pgto = @id_forma_pgto;";
                // The if compares the selected parameter value with zero, so the timestamp is
                // updated only when a form with this id exists, has an older timestamp, and has a
                // positive id. The timestamp never moves backwards.
                string sqlOrig = " \n if((select @id_forma_pgto from cad_forma_pgto where id_forma_pgto = @id_forma_pgto and datahora_alteracao < @datahora_alteracao) > 0)  \n update cad_forma_pgto set datahora_alteracao = @datahora_alteracao where id_forma_pgto = @id_forma_pgto;";

                sql += sqlOrig;

                DatabaseCommand cmdUp = new DatabaseCommand(_dbConnSolus);
                cmdUp.CommandText = sql;
                // usa_tef arrives as the integer 0 or 1 from the query and is converted to a bool
                // for the flag column.
                cmdUp.Parameters["@usa_tef"] = row["usa_tef"].ConvertTo<bool>();
                cmdUp.Parameters["@id_forma_pgto"] = row["codformapgto"];
                cmdUp.Parameters["@datahora_alteracao"] = ConvertType.ToDateTime(row["dtalter"]);
                cmdUp.ExecuteNonQuery();
            }
            catch (Exception err)
            {
                // Failures are reported per form, so the other forms in the loop still get
                // updated.
                TratarRelatorioErros("Erro no Update da Forma de Pagamento", row["codformapgto"].AsString(), row["descricao"].AsString(), err, row["codformapgto"].AsString());
            }
        }

        /// <summary>
        /// Decides for each loaded administrator whether to insert it, update it or skip it, and
        /// reports progress as i of count through EditarMsgEtapa.
        /// </summary>
        private void ValidaAdministradoras(string etapa)
        {
            // Resetting here as well as in the caller means only failures from this pass are
            // counted.
            _errorCount = 0;
            if (_dtExterno != null)
            {
                int i = 0;
                int count = _dtExterno.Rows.Count;

                foreach (DataRow rowExt in _dtExterno.Rows)
                {
                    i++;
                    EditarMsgEtapa(etapa, i, count);
                    int id_adm = ConvertType.ToInt32(rowExt["id_adm"]);
                    DateTime alterExterno = ConvertType.ToDateTime(rowExt["dtalter"]);
                    DateTime alterSolus = ConvertType.ToDateTime(rowExt["datahora_alteracao"]);
                    // -1 comes from the isnull in the query, meaning the left join found no Solus
                    // administrator with this code.
                    if (id_adm != -1)
                    {
                        // An existing row is rewritten only when strictly newer. Equal times are
                        // skipped, so rows at the window's upper bound that were already imported
                        // are not rewritten.
                        if (alterExterno > alterSolus)
                        {
                            AtualizarAdministradora(rowExt);
                        }
                    }
                    else
                    {
                        InserirAdministradora(rowExt);
                    }
                }
            }
            else
            {
                GravaLog("Não foi possível importar o cadastro de administradoras.");
            }
        }
        /// <summary>
        /// Inserts one administrator into Solus under the current ID_Empresa, using the external
        /// code as the Solus id. Errors are reported per row and do not stop the loop.
        /// </summary>
        private void InserirAdministradora(DataRow drExt)
        {
            try
            {
                string insert = "insert into cad_administradora (id_empresa, id_administradora, descricao, id_fornecedor, id_plano_conta_debito," +
                "id_centro_custo_debito, id_plano_conta_credito, id_centro_custo_credito," +
                "id_forma_pgto, id_tef, perc_taxa_adm, qtde_dia_quitacao, qtde_dia_reembolso," +
                "verifica_dados_cliente, lanca_titulo_vcto_cliente, lanca_titulo_receber_baixado," +
                "lanca_titulo_pagar_baixado, imprime_contra_vale, inativo, datahora_alteracao," +
                "datahora_insercao) values (@id_empresa, @id_administradora," +
                "@descricao,@id_fornecedor,@id_plano_conta_debito," +
                "@id_centro_custo_debito, @id_plano_conta_credito, @id_centro_custo_credito," +
                "@id_forma_pgto, @id_tef, @perc_taxa_adm, @qtde_dia_quitacao, @qtde_dia_reembolso," +
                "@verifica_dados_cliente, @lanca_titulo_vcto_cliente, @lanca_titulo_receber_baixado," +
                "@lanca_titulo_pagar_baixado, @imprime_contra_vale, @inativo, @datahora_alteracao," +
                "@datahora_insercao);";

                DatabaseCommand cmd = new DatabaseCommand(_dbConnSolus);
                cmd.CommandText = insert;

                cmd.Parameters["@id_empresa"] = ID_Empresa;
                cmd.Parameters["@id_administradora"] = drExt["CODADMINISTRADORA"];
                cmd.Parameters["@descricao"] = drExt["nome"];
                cmd.Parameters["@id_fornecedor"] = drExt["id_fornecedor"];
                cmd.Parameters["@id_plano_conta_debito"] = drExt["pc_debito"];
                cmd.Parameters["@id_centro_custo_debito"] = drExt["cc_debito"];
                cmd.Parameters["@id_plano_conta_credito"] = drExt["pc_cred"];
                cmd.Parameters["@id_centro_custo_credito"] = drExt["cc_cred"];
                cmd.Parameters["@id_forma_pgto"] = drExt["id_forma_pgto"];
                cmd.Parameters["@id_tef"] = drExt["id_tef"];
                cmd.Parameters["@perc_taxa_adm"] = drExt["PERCTAXAADM"];
                cmd.Parameters["@qtde_dia_quitacao"] = drExt["FORAQTDEDIAS"];
                cmd.Parameters["@qtde_dia_reembolso"] = drExt["DIASREEMBOLSO"];
                // The flag columns get the 'True' and 'False' text produced by the CASE
                // expressions in the query.
                cmd.Parameters["@verifica_dados_cliente"] = drExt["checa_cli"];
                cmd.Parameters["@lanca_titulo_vcto_cliente"] = drExt["pega_venc"];
                cmd.Parameters["@lanca_titulo_receber_baixado"] = drExt["lanc_bt_fin_receber"];
                cmd.Parameters["@lanca_titulo_pagar_baixado"] = drExt["lanc_bt_fin_pagar"];
                cmd.Parameters["@imprime_contra_vale"] = drExt["imp_contra_vale"];
                cmd.Parameters["@inativo"] = drExt["inativo"];
                cmd.Parameters["@datahora_alteracao"] = drExt["dtalter"];
                // The insertion time is set to the external change time, not the current time, so
                // both Solus timestamps start equal to the external one.
                cmd.Parameters["@datahora_insercao"] = drExt["dtalter"];
                bool success = cmd.ExecuteNonQuery() > 0;
            }
            catch (Exception err)
            {
                TratarRelatorioErros("Administradora", drExt["CODADMINISTRADORA"].AsString(), drExt["nome"].AsString(), err, drExt["CODADMINISTRADORA"].AsString());
            }
        }

        /// <summary>
        /// Rewrites every imported field of an existing Solus administrator, matching on
        /// id_administradora, and copies the external change time so the next comparison in
        /// ValidaAdministradoras sees the row as up to date.
        /// </summary>
        private void AtualizarAdministradora(DataRow drExt)
        {
            try
            {
                // The WHERE clause matches on id_administradora alone, so a row with this id is
                // updated whatever its id_empresa.
                string insert = "update cad_administradora set descricao = @descricao, id_fornecedor = @id_fornecedor, id_plano_conta_debito = @id_plano_conta_debito, id_centro_custo_debito = @id_centro_custo_debito, id_plano_conta_credito = @id_plano_conta_credito, " +
                    "id_centro_custo_credito = @id_centro_custo_credito, id_forma_pgto = @id_forma_pgto, id_tef = @id_tef, perc_taxa_adm = @perc_taxa_adm, qtde_dia_quitacao = @qtde_dia_quitacao, qtde_dia_reembolso = @qtde_dia_reembolso, verifica_dados_cliente = @verifica_dados_cliente, lanca_titulo_vcto_cliente = @lanca_titulo_vcto_cliente, lanca_titulo_receber_baixado = @lanca_titulo_receber_baixado, lanca_titulo_pagar_baixado = @lanca_titulo_pagar_baixado, imprime_contra_vale = @imprime_contra_vale, inativo = @inativo, datahora_alteracao = @datahora_alteracao where id_administradora = @id_administradora";


                DatabaseCommand cmd = new DatabaseCommand(_dbConnSolus);
                cmd.CommandText = insert;
                cmd.Parameters["@id_empresa"] = ID_Empresa;
                cmd.Parameters["@id_administradora"] = drExt["CODADMINISTRADORA"];
                cmd.Parameters["@descricao"] = drExt["nome"];
                cmd.Parameters["@id_fornecedor"] = drExt["id_fornecedor"];
                cmd.Parameters["@id_plano_conta_debito"] = drExt["pc_debito"];
                cmd.Parameters["@id_centro_custo_debito"] = drExt["cc_debito"];
                cmd.Parameters["@id_plano_conta_credito"] = drExt["pc_cred"];
                cmd.Parameters["@id_centro_custo_credito"] = drExt["cc_cred"];
                cmd.Parameters["@id_forma_pgto"] = drExt["id_forma_pgto"];
                cmd.Parameters["@id_tef"] = drExt["id_tef"];
                cmd.Parameters["@perc_taxa_adm"] = drExt["PERCTAXAADM"];
                cmd.Parameters["@qtde_dia_quitacao"] = drExt["FORAQTDEDIAS"];
                cmd.Parameters["@qtde_dia_reembolso"] = drExt["DIASREEMBOLSO"];
                cmd.Parameters["@verifica_dados_cliente"] = drExt["checa_cli"];
                cmd.Parameters["@lanca_titulo_vcto_cliente"] = drExt["pega_venc"];
                cmd.Parameters["@lanca_titulo_receber_baixado"] = drExt["lanc_bt_fin_receber"];
                cmd.Parameters["@lanca_titulo_pagar_baixado"] = drExt["lanc_bt_fin_pagar"];
                cmd.Parameters["@imprime_contra_vale"] = drExt["imp_contra_vale"];
                cmd.Parameters["@inativo"] = drExt["inativo"];
                cmd.Parameters["@datahora_alteracao"] = drExt["dtalter"];
                cmd.Parameters["@datahora_insercao"] = drExt["dtalter"];
                bool success = cmd.ExecuteNonQuery() > 0;
            }
            catch (Exception err)
            {
                // Reports the failing administrator by code and name and lets the loop carry on
                // with the next row.
                TratarRelatorioErros("Administradora", drExt["CODADMINISTRADORA"].AsString(), drExt["nome"].AsString(), err, drExt["CODADMINISTRADORA"].AsString());
            }
        }

        /// <summary>
        /// Imports scale sectors changed inside the given window and returns false when _errorCount
        /// is above zero after validation.
        /// </summary>
        public bool ImportarSetoresBalanca(string etapa, DateTime dtUltimoImportacaoDado, DateTime dtUltimoEnvioDado)
        {
            _errorCount = 0;
            // PreencheDataTableSetoresBalanca returns true or throws, so validation always runs
            // unless an exception leaves this method.
            if (PreencheDataTableSetoresBalanca(dtUltimoImportacaoDado, dtUltimoEnvioDado))
            {
                ValidaSetoresBalanca(etapa);
            }
            if (_errorCount > 0)
            {
                return false;
            }
            else
                return true;
        }

        /// <summary>
        /// Loads into _dtExterno the external scale sectors whose change time lies inside the
        /// inclusive window, each paired with its Solus id and change time when one exists.
        /// </summary>
        private bool PreencheDataTableSetoresBalanca(DateTime dtUltimoImportacaoDado, DateTime dtUltimoEnvioDado)
        {
            try
            {
                StringBuilder sql = new StringBuilder();
                sql.Append("select b.CODSETOR, b.DESCRICAO, b.ETIQUETA, ");
                // -1 marks a sector with no Solus row, and the 1900-01-01 fallback makes any real
                // external change count as newer than a Solus row that has no timestamp.
                sql.Append("isnull(bal.id_setor_balanca, -1) as id_set, ");
                sql.Append("isnull(bal.datahora_alteracao, '1900-01-01') as datahora_alteracao, ");
                sql.Append("isnull((cast(b.DTALTER as datetime) + CAST(b.HRALTER AS DATETIME)), cast('01-01-1900' as datetime)) as dtalter ");
                sql.Append("from CDSETORBALANCA b ");
                // The join matches the sector code to the Solus id, so the external code becomes
                // the Solus key.
                sql.Append("left join " + BdSolusComplemento + "cad_setor_balanca bal on bal.id_setor_balanca = b.CODSETOR where ");
                sql.Append("isnull((cast(b.DTALTER as datetime) + CAST(b.HRALTER AS DATETIME)), cast('01-01-1900' as datetime)) >= ");
                sql.Append(dtUltimoImportacaoDado.ToString("dd/MM/yyyy HH:mm:ss").ToQuoted());
                sql.Append(" and isnull((cast(b.DTALTER as datetime) + CAST(b.HRALTER AS DATETIME)), cast('01-01-1900' as datetime)) <= ");
                sql.Append(dtUltimoEnvioDado.ToString("dd/MM/yyyy HH:mm:ss").ToQuoted());
                _dtExterno = null;
                _dtExterno = _dbConnExterno.GetDataTable(sql.AsString());
                return true;
            }
            catch (Exception err)
            {
                throw new Exception("Erro na consulta no banco de dados.", err);
            }
        }

        /// <summary>
        /// Same insert-or-update rule as ValidaAdministradoras, but both paths go through one
        /// method chosen by a flag. It leaves _errorCount to the caller.
        /// </summary>
        private void ValidaSetoresBalanca(string etapa)
        {
            if (!_dtExterno.IsNull())
            {
                int i = 0;
                int count = _dtExterno.Rows.Count;

                foreach (DataRow rowExt in _dtExterno.Rows)
                {
                    i++;
                    EditarMsgEtapa(etapa, i, count);
                    // A -1 id_set means insert; otherwise the sector is updated only when its
                    // external change time is strictly later.
                    int id_set = ConvertType.ToInt32(rowExt["id_set"]);
                    DateTime alterExterno = ConvertType.ToDateTime(rowExt["dtalter"]);
                    DateTime alterSolus = ConvertType.ToDateTime(rowExt["datahora_alteracao"]);
                    if (id_set != -1)
                    {
                        if (alterExterno > alterSolus)
                        {
                            InserirAtualizarSetorBalanca(rowExt, false);
                        }
                    }
                    else
                    {
                        InserirAtualizarSetorBalanca(rowExt, true);
                    }
                }
            }
            else
            {
                GravaLog("Não foi possível importar o cadastro de setores de balanças.");
            }
        }

        /// <summary>
        /// Builds either an insert or an update for one sector and fills only the parameters that
        /// statement uses.
        /// </summary>
        private void InserirAtualizarSetorBalanca(DataRow drExt, bool insert)
        {
            try
            {
                string sql;

                if (insert)
                {
                    sql = "insert into cad_setor_balanca (id_empresa, id_setor_balanca, descricao, etiqueta, datahora_alteracao, datahora_insercao) values (@id_empresa, @id_setor_balanca, @descricao, @etiqueta, @datahora_alteracao, @datahora_insercao)";
                }
                else
                {
                    sql = "update cad_setor_balanca set descricao = @descricao, etiqueta = @etiqueta, datahora_alteracao = @datahora_alteracao where id_setor_balanca = @id_setor_balanca ";
                }

                DatabaseCommand cmd = new DatabaseCommand(_dbConnSolus);
                cmd.CommandText = sql;
                // The update statement uses neither the company nor the insertion time, so these
                // two are set only for an insert.
                if (insert)
                {
                    cmd.Parameters["@id_empresa"] = ID_Empresa;
                    cmd.Parameters["@datahora_insercao"] = drExt["dtalter"];
                }
                cmd.Parameters["@id_setor_balanca"] = drExt["CODSETOR"];
                // The description and label are converted to strings before binding.
                cmd.Parameters["@descricao"] = drExt["DESCRICAO"].AsString();
                cmd.Parameters["@etiqueta"] = drExt["ETIQUETA"].AsString();
                cmd.Parameters["@datahora_alteracao"] = drExt["dtalter"];
                cmd.ExecuteNonQuery();

            }
            catch (Exception err)
            {
                // Errors are reported per sector, so the remaining rows are still processed.
                TratarRelatorioErros("Setor de Balança", drExt["CODSETOR"].AsString(), drExt["DESCRICAO"].AsString(), err, drExt["CODSETOR"].AsString());
            }
        }

        /// <summary>
        /// Imports all ECF records, with no date window, and returns false when _errorCount is
        /// above zero after validation.
        /// </summary>
        public bool ImportarEcf(string etapa)
        {
            _errorCount = 0;
            // PreencheDataTableEcf returns true or throws, so ValidaEcf always runs when this call
            // returns.
            if (PreencheDataTableEcf())
            {
                ValidaEcf(etapa);
            }
            if (_errorCount > 0)
            {
                return false;
            }
            else
                return true;
        }

        /// <summary>
        /// Loads every external ECF, along with the Solus brand and model numbers found by matching
        /// the brand and model text, plus the Solus ECF id and change time when a Solus row exists.
        /// </summary>
        private bool PreencheDataTableEcf()
        {
            try
            {
                StringBuilder sql = new StringBuilder();
                sql.Append("select ecf.IDECF, marc.num_marca, model.num_modelo, ");
                sql.Append("marc.marca, model.modelo, ecf.NUMSERIE, ecf.NUMECF, ");
                sql.Append("isnull(e.id_ecf, -1) as id_ecf, ");
                // The change time expression for CDECFS comes from GetStrSqlTableUpdateDateTime
                // and is aliased DHALTER for ValidaEcf and AtualizarEcf.
                string exp = this.GetStrSqlTableUpdateDateTime("CDECFS", true);
                sql.Append(exp);
                sql.Append(" AS DHALTER, e.datahora_alteracao as dhalteracao ");
                sql.Append(" from CDECFS ecf ");
                // Brand and model are matched by their text, so an external brand or model that is
                // not registered in Solus leaves num_marca or num_modelo null.
                sql.Append(" left join " + BdSolusComplemento + " cad_modelo_ecf model on model.modelo = ecf.MODELO ");
                sql.Append(" left join " + BdSolusComplemento + " cad_marca_ecf marc on marc.marca = ecf.MARCA ");
                // id_ecf falls back to -1 when no Solus ECF has this IDECF. dhalteracao has no
                // fallback and stays null in that case.
                sql.Append(" left join " + BdSolusComplemento + " cad_ecf e on e.id_ecf = ecf.IDECF ");
                _dtExterno = null;
                _dtExterno = _dbConnExterno.GetDataTable(sql.AsString());
                return true;
            }
            catch (Exception err)
            {
                throw new Exception("Erro na consulta no banco de dados.", err);
            }
        }

        /// <summary>
        /// Loads the whole Solus cad_ecf table into _dtSolus, with no filter, turning a null id_ecf
        /// into -1.
        /// </summary>
        private bool PreencheDataTableEcfSolus()
        {
            try
            {
                string sql = "select id_externo, num_marca, num_modelo, marca, modelo, num_serie, num_ecf, isnull(id_ecf, -1) as id_ecf from cad_ecf ";
                _dtSolus = null;
                _dtSolus = _dbConnSolus.GetDataTable(sql.AsString());
                return true;
            }
            catch (Exception err)
            {
                throw new Exception("Erro na consulta no banco de dados.", err);
            }
        }

        /// <summary>
        /// Applies the insert-or-update rule to each ECF row, using the DHALTER and dhalteracao
        /// times, and reports progress through EditarMsgEtapa.
        /// </summary>
        private void ValidaEcf(string etapa)
        {
            if (!_dtExterno.IsNull())
            {
                int i = 0;
                int count = _dtExterno.Rows.Count;

                foreach (DataRow rowExt in _dtExterno.Rows)
                {
                    i++;
                    EditarMsgEtapa(etapa, i, count);
                    int idEcf = ConvertType.ToInt32(rowExt["id_ecf"]);
                    DateTime alterExterno = ConvertType.ToDateTime(rowExt["DHALTER"]);
                    DateTime alterSolus = ConvertType.ToDateTime(rowExt["dhalteracao"]);
                    // Only ECFs found in Solus reach the time comparison; new ones are inserted
                    // whatever their change time.
                    if (idEcf != -1)
                    {
                        if (alterExterno > alterSolus)
                        {
                            AtualizarEcf(rowExt);
                        }
                    }
                    else
                    {
                        InserirEcf(rowExt);
                    }
                }
            }
            else
            {
                GravaLog("Não foi possível importar o cadastro de ECFs.");
            }
        }

        /// <summary>
        /// Inserts one ECF under ID_Empresa, using the external IDECF as its Solus id.
        /// </summary>
        private void InserirEcf(DataRow drExt)
        {
            try
            {
                // Both timestamps come from the database server clock at insert time, not from
                // DHALTER. A later import therefore updates this ECF only when its external change
                // time is after the moment it was inserted.
                string sql = "insert into cad_ecf (id_empresa,id_ecf,num_marca,num_modelo,marca,modelo,num_serie, num_ecf,datahora_alteracao,datahora_insercao) values (@id_empresa,@id_ecf,@num_marca,@num_modelo,@marca,@modelo,@num_serie,@num_ecf,sysdatetime(),sysdatetime())";


                DatabaseCommand cmd = new DatabaseCommand(_dbConnSolus);
                cmd.CommandText = sql;
                cmd.Parameters["@id_empresa"] = ID_Empresa;
                cmd.Parameters["@id_ecf"] = drExt["IDECF"];
                cmd.Parameters["@num_marca"] = drExt["num_marca"];
                cmd.Parameters["@num_modelo"] = drExt["num_modelo"];
                cmd.Parameters["@marca"] = drExt["marca"];
                cmd.Parameters["@modelo"] = drExt["modelo"];
                cmd.Parameters["@num_serie"] = drExt["NUMSERIE"];
                cmd.Parameters["@num_ecf"] = drExt["NUMECF"];
                bool success = cmd.ExecuteNonQuery() > 0;
            }
            catch (Exception err)
            {
                TratarRelatorioErros("ECF", drExt["IDECF"].AsString(), drExt["modelo"].AsString(), err, drExt["IDECF"].AsString());
            }
        }

        /// <summary>
        /// Rewrites an existing Solus ECF found by id_ecf and stores the external DHALTER, so an
        /// unchanged ECF is skipped on the next run.
        /// </summary>
        private void AtualizarEcf(DataRow drExt)
        {
            try
            {
                string sql = "update cad_ecf set num_marca = @num_marca,num_modelo = @num_modelo,marca = @marca,modelo = @modelo,num_serie = @num_serie,num_ecf = @num_ecf,datahora_alteracao = @datahora_alteracao where id_ecf = @id_ecf";


                DatabaseCommand cmd = new DatabaseCommand(_dbConnSolus);
                cmd.CommandText = sql;
                cmd.Parameters["@id_ecf"] = drExt["IDECF"];
                cmd.Parameters["@num_marca"] = drExt["num_marca"];
                cmd.Parameters["@num_modelo"] = drExt["num_modelo"];
                cmd.Parameters["@marca"] = drExt["marca"];
                cmd.Parameters["@modelo"] = drExt["modelo"];
                cmd.Parameters["@num_serie"] = drExt["NUMSERIE"];
                cmd.Parameters["@num_ecf"] = drExt["NUMECF"];
                // Unlike the insert, the update copies the external change time, so after it runs
                // the Solus and external times are equal.
                cmd.Parameters["@datahora_alteracao"] = drExt["DHALTER"];
                bool success = cmd.ExecuteNonQuery() > 0;
            }
            catch (Exception err)
            {
                TratarRelatorioErros("ECF", drExt["IDECF"].AsString(), drExt["modelo"].AsString(), err, drExt["IDECF"].AsString());
            }
        }

        /// <summary>
        /// Imports PDV records for the given window, following the same sequence as the other
        /// imports, and returns false when _errorCount is above zero afterwards.
        /// </summary>
        public bool ImportarPdv(string etapa, DateTime dtUltimoImportacao, DateTime dtUltimoEnvio)
        {
            _errorCount = 0;
            // ValidaPdv runs only when PreencheDataTablePdv returns true.
            if (PreencheDataTablePdv(dtUltimoImportacao, dtUltimoEnvio))
            {
                ValidaPdv(etapa);
            }
            if (_errorCount > 0)
            {
                return false;
            }
            else
                return true;
        }
    }
}
