/*
 * Imports changed customer contacts, salespeople and cash operators from the external database
 * (`_dbConnExterno`) into the Solus database (`_dbConnSolus`), limited to rows whose change time
 * falls inside a given window. Each entity follows the same path. A Preenche method builds one SQL
 * query and stores the result in the shared `_dtExterno` table, so it must run before the matching
 * Valida method. The Valida method walks that table and decides, row by row, whether to insert,
 * update or skip. The per-row insert or update methods catch their own failures, increment the
 * shared `_errorCount` and report the row, and the public Importar methods turn that count into a
 * true/false result.
 */
using System;
using System.Data;
using System.Linq;
using System.Text;

using Draberix.Framework.Data;
using Draberix.Framework.Core;

using System.Windows.Forms;
using System.Data.SqlClient;


using Draberix.Framework.Log;
using System.ServiceModel;
using Draberix.Framework.Handling;

namespace Integrador.TiposServico.DBSolusAntigo
{
    public partial class ImportacaoSolusAntigo
    {
        #region Contato de Cliente/Fornecedor

        /// <summary>
        /// Fills `_dtExterno` with one row per non-empty contact channel of each customer changed
        /// inside the window, left-joined to any existing contact of the same type. It returns true
        /// on success; any query failure is rethrown wrapped, so it never returns false.
        /// </summary>
        private bool PreencheDataTableContatoCliente(DateTime dtUltimoImportacaoDado, DateTime dtUltimoEnvioDado)
        {
            try
            {
                // The query is a UNION of four SELECTs that share a column layout, one per contact
                // type 1 to 4. A customer with both FONE and CELULAR filled therefore yields two
                // rows, one with tipo_con 1 and one with tipo_con 3.
                var sql = new StringBuilder();
                // Type 1 is the only branch that carries the customer's email; the other three
                // branches put '' in the email column.
                sql.Append("select c.id_pessoa, 1 as tipo_con, ISNULL(cli.CONTATO, '') as nome, cli.CODCLI as COD, ");
                sql.Append("cli.FONE as fone, '' as obs, cli.email, cli.website, ");
                sql.Append("isnull(pe.id_pessoa_contato, -1) as id_cont, ");
                sql.Append("isnull(pe.datahora_alteracao, '1900-01-01') as datahora_alteracao, ");
                // The change time is DTALTER plus HRALTER cast to datetime and added. If either
                // part is NULL the sum is NULL and falls back to 1900-01-01, so such rows only
                // pass the filter when the window starts at or before that date.
                sql.Append("isnull((cast(DTALTER as datetime) + CAST(HRALTER AS DATETIME)), cast('01-01-1900' as datetime)) as dtalter ");
                sql.Append("from CDCLIENTES cli ");
                sql.Append("join " + BdSolusComplemento + "cad_cliente c on c.id_cliente = cli.CODCLI ");
                // The type filter sits in the join condition, not the WHERE, so a customer without
                // a stored contact of this type still appears, with id_cont -1 and
                // datahora_alteracao 1900-01-01. The inner join to cad_cliente drops any
                // CDCLIENTES row whose CODCLI has no cad_cliente entry.
                sql.Append("left join " + BdSolusComplemento + "cad_pessoa_contato pe on pe.id_pessoa = c.id_pessoa and c.id_cliente = cli.CODCLI and pe.id_tipo_contato = 1 where ");
                // A type 1 row is kept when either the trimmed phone or the email is non-empty. A
                // customer with only an email still produces a type 1 row whose fone is empty or
                // NULL.
                sql.Append("(isnull(ltrim(rtrim(cli.fone)), '') != '' or isnull(cli.email, '') != '') AND ");
                // Both bounds are inclusive: a change stamped exactly at dtUltimoImportacaoDado or
                // at dtUltimoEnvioDado is selected. The dates are formatted as dd/MM/yyyy HH:mm:ss
                // and appended to the SQL through ToQuoted.
                sql.Append("isnull((cast(DTALTER as datetime) + CAST(HRALTER AS DATETIME)), cast('01-01-1900' as datetime)) >= " + dtUltimoImportacaoDado.ToString("dd/MM/yyyy HH:mm:ss").ToQuoted());
                sql.Append(" and isnull((cast(DTALTER as datetime) + CAST(HRALTER AS DATETIME)), cast('01-01-1900' as datetime)) <= " + dtUltimoEnvioDado.ToString("dd/MM/yyyy HH:mm:ss").ToQuoted());

                // UNION (rather than UNION ALL) also removes rows that are identical in every
                // selected column.
                sql.Append("union ");
                // Type 2 takes FONE2 and is kept only when FONE2 is non-blank after trimming.
                sql.Append("select c.id_pessoa, 2 as tipo_con, ISNULL(cli.CONTATO, '') as nome, cli.CODCLI as COD, ");
                sql.Append("cli.FONE2 as fone, '' as obs, '' as email, cli.website, ");
                sql.Append("isnull(pe.id_pessoa_contato, -1) as id_cont, ");
                sql.Append("isnull(pe.datahora_alteracao, '1900-01-01') as datahora_alteracao, ");
                sql.Append("isnull((cast(DTALTER as datetime) + CAST(HRALTER AS DATETIME)), cast('01-01-1900' as datetime)) as dtalter ");
                sql.Append("from CDCLIENTES cli ");
                sql.Append("join " + BdSolusComplemento + "cad_cliente c on c.id_cliente = cli.CODCLI ");
                sql.Append("left join " + BdSolusComplemento + "cad_pessoa_contato pe on pe.id_pessoa = c.id_pessoa and c.id_cliente = cli.CODCLI and pe.id_tipo_contato = 2 where ");
                sql.Append("isnull(ltrim(rtrim(cli.fone2)), '') != '' AND ");
                sql.Append("isnull((cast(DTALTER as datetime) + CAST(HRALTER AS DATETIME)), cast('01-01-1900' as datetime)) >= " + dtUltimoImportacaoDado.ToString("dd/MM/yyyy HH:mm:ss").ToQuoted());
                sql.Append(" and isnull((cast(DTALTER as datetime) + CAST(HRALTER AS DATETIME)), cast('01-01-1900' as datetime)) <= " + dtUltimoEnvioDado.ToString("dd/MM/yyyy HH:mm:ss").ToQuoted());

                sql.Append("union ");
                // Type 3 takes CELULAR under the same non-blank rule.
                sql.Append("select c.id_pessoa, 3 as tipo_con, ISNULL(cli.CONTATO, '') as nome, cli.CODCLI as COD, ");
                sql.Append("cli.CELULAR as fone, '' as obs, '' as email, cli.website, ");
                sql.Append("isnull(pe.id_pessoa_contato, -1) as id_cont, ");
                sql.Append("isnull(pe.datahora_alteracao, '1900-01-01') as datahora_alteracao, ");
                sql.Append("isnull((cast(DTALTER as datetime) + CAST(HRALTER AS DATETIME)), cast('01-01-1900' as datetime)) as dtalter ");
                sql.Append("from CDCLIENTES cli ");
                sql.Append("join " + BdSolusComplemento + "cad_cliente c on c.id_cliente = cli.CODCLI ");
                sql.Append("left join " + BdSolusComplemento + "cad_pessoa_contato pe on pe.id_pessoa = c.id_pessoa and c.id_cliente = cli.CODCLI and pe.id_tipo_contato = 3 where ");
                sql.Append("isnull(ltrim(rtrim(cli.CELULAR)), '') != '' AND ");
                sql.Append("isnull((cast(DTALTER as datetime) + CAST(HRALTER AS DATETIME)), cast('01-01-1900' as datetime)) >= " + dtUltimoImportacaoDado.ToString("dd/MM/yyyy HH:mm:ss").ToQuoted());
                sql.Append(" and isnull((cast(DTALTER as datetime) + CAST(HRALTER AS DATETIME)), cast('01-01-1900' as datetime)) <= " + dtUltimoEnvioDado.ToString("dd/MM/yyyy HH:mm:ss").ToQuoted());

                sql.Append("union ");
                // Type 4 takes fax under the same non-blank rule.
                sql.Append("select c.id_pessoa, 4 as tipo_con, ISNULL(cli.CONTATO, '') as nome, cli.CODCLI as COD, ");
                sql.Append("cli.fax as fone, '' as obs, '' as email, cli.website, ");
                sql.Append("isnull(pe.id_pessoa_contato, -1) as id_cont, ");
                sql.Append("isnull(pe.datahora_alteracao, '1900-01-01') as datahora_alteracao, ");
                sql.Append("isnull((cast(DTALTER as datetime) + CAST(HRALTER AS DATETIME)), cast('01-01-1900' as datetime)) as dtalter ");
                sql.Append("from CDCLIENTES cli ");
                sql.Append("join " + BdSolusComplemento + "cad_cliente c on c.id_cliente = cli.CODCLI ");
                sql.Append("left join " + BdSolusComplemento + "cad_pessoa_contato pe on pe.id_pessoa = c.id_pessoa and c.id_cliente = cli.CODCLI and pe.id_tipo_contato = 4 where ");
                sql.Append("isnull(ltrim(rtrim(cli.fax)), '') != '' AND ");
                sql.Append("isnull((cast(DTALTER as datetime) + CAST(HRALTER AS DATETIME)), cast('01-01-1900' as datetime)) >= " + dtUltimoImportacaoDado.ToString("dd/MM/yyyy HH:mm:ss").ToQuoted());
                sql.Append(" and isnull((cast(DTALTER as datetime) + CAST(HRALTER AS DATETIME)), cast('01-01-1900' as datetime)) <= " + dtUltimoEnvioDado.ToString("dd/MM/yyyy HH:mm:ss").ToQuoted());

                // `_dtExterno` is shared by every import in the class. Each Preenche call
                // overwrites the result of the previous one, so Valida must run before the next
                // Preenche.
                _dtExterno = null;
                _dtExterno = _dbConnExterno.GetDataTable(sql.AsString());
                return true;
            }
            catch (Exception erro)
            {
                // Wraps any query failure with a generic message and keeps the original as the
                // inner exception.
                throw new Exception("Erro na consulta no banco de dados.", erro);
            }
        }

        /// <summary>
        /// Applies the contact rows in `_dtExterno` to cad_pessoa_contato. A row with id_cont -1 is
        /// inserted. A row with an existing id is updated only when the external change time is
        /// strictly later than the stored one. `descTipoContato` is used only in log and
        /// error-report text.
        /// </summary>
        private void ValidaContato(String descTipoContato, String etapa)
        {
            try
            {
                // If no table was loaded, nothing is imported and only a log line is written.
                // `_errorCount` is not touched, so a caller checking it would see success.
                if (!_dtExterno.IsNull())
                {
                    Int32 count = 0;
                    Int32 max = _dtExterno.Rows.Count;

                    foreach (DataRow drExt in _dtExterno.Rows)
                    {
                        count++;
                        // Progress is reported before each row with a 1-based position, e.g. the
                        // 3rd of 40 rows reports (etapa, 3, 40).
                        EditarMsgEtapa(etapa, count, max);

                        // -1 is the sentinel the query's ISNULL puts in id_cont when the left join
                        // found no stored contact of this type.
                        Int32 id_contExt = ConvertType.ToInt32(drExt["id_cont"]);
                        DateTime dtalterExt = ConvertType.ToDateTime(drExt["dtalter"]);
                        DateTime dtalterInt = ConvertType.ToDateTime(drExt["datahora_alteracao"]);
                        if (id_contExt != -1)
                        {
                            // The comparison is strict. If the external change is at 10:05 and the
                            // stored one at 10:00, the row is updated; if both are 10:05, it is
                            // skipped, so re-running the same window does not rewrite unchanged
                            // contacts.
                            if (dtalterExt > dtalterInt)
                            {
                                AtualizarContato(drExt, descTipoContato);
                            }
                        }
                        else
                        {
                            // A missing contact is inserted regardless of dates.
                            InserirContato(drExt, descTipoContato);
                        }

                    }
                }
                else
                {
                    // The message names the contact category taken from `descTipoContato`.
                    GravaLog("Não foi possível importar o cadastro de contatos de " + descTipoContato + ".");
                }

            }
            catch (Exception erro)
            {
                // Insert and update failures are handled inside those methods. This catch only
                // sees failures such as progress reporting or column conversion, and it rethrows
                // them, ending the loop.
                throw new Exception("Erro na consulta no banco de dados.", erro);
            }

        }

        /// <summary>
        /// Inserts one contact row into cad_pessoa_contato for the current company. A failure is
        /// counted and reported against the customer code instead of being thrown, so the remaining
        /// rows are still processed.
        /// </summary>
        private void InserirContato(DataRow drExt, String descTipoContato)
        {
            try
            {

                String commandText = "insert into cad_pessoa_contato (id_empresa, id_pessoa_contato, id_pessoa, id_tipo_contato, nome, numero, obs, email, website, datahora_insercao,datahora_alteracao) values (@id_empresa, @id_pessoa_contato, @id_pessoa, @id_tipo_contato, @nome, @numero, @obs, @email, @website, @datahora_insercao, @datahora_alteracao);";

                DatabaseCommand dbCmd = new DatabaseCommand(_dbConnSolus);
                dbCmd.CommandText = commandText;

                dbCmd.Parameters["@id_empresa"] = this.ID_Empresa;
                // A fresh key is requested from the Solus connection for every insert, separately
                // from the insert command itself.
                dbCmd.Parameters["@id_pessoa_contato"] = _dbConnSolus.GetNextID("cad_pessoa_contato", "id_pessoa_contato");
                dbCmd.Parameters["@id_pessoa"] = drExt["id_pessoa"];
                dbCmd.Parameters["@id_tipo_contato"] = drExt["tipo_con"];
                dbCmd.Parameters["@nome"] = drExt["nome"];
                dbCmd.Parameters["@numero"] = drExt["fone"];
                dbCmd.Parameters["@obs"] = drExt["obs"].AsString().Truncate(350);
                dbCmd.Parameters["@email"] = drExt["email"];
                dbCmd.Parameters["@website"] = drExt["website"];
                // Both the insertion and alteration timestamps are set to the external change
                // time. A later run then updates this contact only when the source changes again
                // after that moment.
                dbCmd.Parameters["@datahora_insercao"] = drExt["dtalter"];
                dbCmd.Parameters["@datahora_alteracao"] = drExt["dtalter"];

                dbCmd.ExecuteNonQuery();
            }
            catch (Exception erro)
            {
                // The error count makes the caller's import report failure. The customer code
                // (COD) identifies the offending row in the error report.
                _errorCount++;
                TratarRelatorioErros("Contatos de " + descTipoContato, drExt["COD"].AsString(), "COD" + drExt["COD"].AsString(), erro, drExt["COD"].AsString());
            }
        }

        /// <summary>
        /// Updates the existing contact identified by id_cont with the current values from the
        /// external row. The owning person and company are left unchanged. Failures are counted and
        /// reported like inserts.
        /// </summary>
        private void AtualizarContato(DataRow drExt, String descTipoContato)
        {
            try
            {
                String commandText = "update cad_pessoa_contato set id_tipo_contato = @id_tipo_contato, nome = @nome, numero = @numero, obs = @obs, email = @email, website = @website, datahora_alteracao = @datahora_alteracao where id_pessoa_contato = @id_pessoa_contato";

                DatabaseCommand dbCmd = new DatabaseCommand(_dbConnSolus);

                dbCmd.CommandText = commandText;

                dbCmd.Parameters["@id_pessoa_contato"] = drExt["id_cont"];
                dbCmd.Parameters["@id_tipo_contato"] = drExt["tipo_con"];
                dbCmd.Parameters["@nome"] = drExt["nome"];
                dbCmd.Parameters["@numero"] = drExt["fone"];
                dbCmd.Parameters["@obs"] = drExt["obs"].AsString().Truncate(350);
                dbCmd.Parameters["@email"] = drExt["email"];
                dbCmd.Parameters["@website"] = drExt["WEBSITE"];
                dbCmd.Parameters["@datahora_alteracao"] = drExt["dtalter"];

                dbCmd.ExecuteNonQuery();
            }
            catch (Exception erro)
            {
                _errorCount++;
                TratarRelatorioErros("Contatos de " + descTipoContato, drExt["COD"].AsString(), "COD" + drExt["COD"].AsString(), erro, drExt["COD"].AsString());
            }

        }
        #endregion Contato de Cliente

        #region Vendedores

        /// <summary>
        /// Loads salespeople changed in the window and applies them to cad_vendedor. It returns
        /// false when at least one row failed to insert or update, and true otherwise, including
        /// when no table was loaded. Query failures propagate as exceptions.
        /// </summary>
        public bool ImportarVendedores(String etapa, DateTime dtUltimoImportacaoDado, DateTime dtUltimoEnvioDado)
        {
            // `_errorCount` is shared across imports, so it is reset here to count only this run's
            // failures.
            _errorCount = 0;
            if (PreencheDataTableVendedores(dtUltimoImportacaoDado, dtUltimoEnvioDado))
            {
                ValidaVendedores(etapa);
            }
            // Any single failed row makes the whole step report false, even though the other rows
            // were written.
            if (_errorCount > 0)
            {
                return false;
            }
            return true;
        }


        /// <summary>
        /// Fills `_dtExterno` with salespeople from CDVENDEDORES whose change time falls in the
        /// window, together with their employee id, their collaborator name and any existing
        /// cad_vendedor row. It returns true or throws.
        /// </summary>
        private bool PreencheDataTableVendedores(DateTime dtUltimoImportacaoDado, DateTime dtUltimoEnvioDado)
        {
            try
            {
                var sql = new StringBuilder();

                sql.Append("select v.CODVENDEDOR, f.id_funcionario, v.COMISSAO, ");
                // Only 'N' maps to 'False'. Any other value, including NULL (which no WHEN
                // matches), maps to 'True', so the salesperson is treated as inactive.
                sql.Append("case v.INATIVO when 'N' then 'False' else 'True' end as inativo, ");
                sql.Append("v.SENHA, isnull(vend.id_vendedor, -1) as id_vend, ");
                sql.Append("isnull(vend.datahora_alteracao, '1900-01-01') as datahora_alteracao, ");
                // DATEDIFF counts whole days from 1900-01-01 to DTALTER, and DATEADD adds that
                // count to HRALTER cast as time. This combines the date of DTALTER with the time
                // of HRALTER; for example, DTALTER on day N with HRALTER 14:30 gives day N at
                // 14:30, and any time part inside DTALTER is ignored.
                sql.Append("isnull(DATEADD(day, DATEDIFF(day,'19000101',v.DTALTER), CAST(v.HRALTER AS DATETIME2(7))),cast('01-01-1900' as datetime)) as dtalter ");
                sql.Append(",col.NOME from CDVENDEDORES v ");
                // Both joins are inner joins. A salesperson whose IDCDCOLABORADORES has no
                // CDCOLABORADORES row or no cad_funcionario row is not selected at all.
                sql.Append("join CDCOLABORADORES col on v.IDCDCOLABORADORES = col.IDCDCOLABORADORES ");
                sql.Append("join " + BdSolusComplemento + "cad_funcionario f on v.IDCDCOLABORADORES = f.id_funcionario ");
                // The existing salesperson is matched by CODVENDEDOR. When there is no match,
                // id_vend becomes -1 and datahora_alteracao becomes 1900-01-01, which drives the
                // insert path.
                sql.Append("left join " + BdSolusComplemento + "cad_vendedor vend on vend.id_vendedor = v.CODVENDEDOR where ");
                sql.Append("isnull(DATEADD(day, DATEDIFF(day,'19000101',v.DTALTER), CAST(v.HRALTER AS DATETIME2(7))),cast('01-01-1900' as datetime)) >= " + dtUltimoImportacaoDado.ToString("dd/MM/yyyy HH:mm:ss").ToQuoted());
                sql.Append(" and isnull(DATEADD(day, DATEDIFF(day,'19000101',v.DTALTER), CAST(v.HRALTER AS DATETIME2(7))),cast('01-01-1900' as datetime)) <= " + dtUltimoEnvioDado.ToString("dd/MM/yyyy HH:mm:ss").ToQuoted());

                _dtExterno = null;
                _dtExterno = _dbConnExterno.GetDataTable(sql.AsString());
                return true;
            }
            catch (Exception erro)
            {
                throw new Exception("Erro na consulta no banco de dados.", erro);
            }
        }

        /// <summary>
        /// Applies the same rule as contacts: -1 means insert, otherwise update only if the
        /// external change is strictly newer. Unlike ValidaContato there is no try/catch here, so a
        /// conversion or progress failure propagates unwrapped.
        /// </summary>
        private void ValidaVendedores(String etapa)
        {
            if (!_dtExterno.IsNull())
            {
                Int32 count = 0;
                Int32 max = _dtExterno.Rows.Count;

                foreach (DataRow drExt in _dtExterno.Rows)
                {
                    count++;
                    EditarMsgEtapa(etapa, count, max);

                    Int32 id_vendExt = ConvertType.ToInt32(drExt["id_vend"]);
                    DateTime dtalterExt = ConvertType.ToDateTime(drExt["dtalter"]);
                    DateTime dtalterInt = ConvertType.ToDateTime(drExt["datahora_alteracao"]);
                    // id_vend comes from the left join; -1 means no stored salesperson has this
                    // code.
                    if (id_vendExt != -1)
                    {
                        if (dtalterExt > dtalterInt)
                        {
                            InserirAtualizarVendedor(drExt, false);
                        }
                    }
                    else
                    {
                        InserirAtualizarVendedor(drExt, true);
                    }

                }
            }
            else
            {
                GravaLog("Não foi possível importar o cadastro de vendedores.");
            }

        }

        /// <summary>
        /// Inserts or updates one cad_vendedor row, selected by `insert`. The source code
        /// CODVENDEDOR becomes id_vendedor in both cases, so the two databases share the same
        /// salesperson key.
        /// </summary>
        private void InserirAtualizarVendedor(DataRow drExt, Boolean insert)
        {
            try
            {
                String commandText;
                if (insert)
                {
                    commandText = "insert into cad_vendedor (id_empresa, id_vendedor, id_funcionario, inativo, senha, vlr_comissao, datahora_insercao, datahora_alteracao) values (@id_empresa, @id_vendedor, @id_funcionario, @inativo, @senha, @vlr_comissao, @datahora_insercao, @datahora_alteracao)";
                }
                else
                {
                    // The update is keyed by id_vendedor and assigns the same value back to it, so
                    // the key does not change. The company and insertion time are left as stored.
                    commandText = "update cad_vendedor set id_vendedor = @id_vendedor, id_funcionario = @id_funcionario, inativo = @inativo, senha = @senha, vlr_comissao = @vlr_comissao, datahora_alteracao = @datahora_alteracao where id_vendedor = @id_vendedor ";
                }

                DatabaseCommand dbCmd = new DatabaseCommand(_dbConnSolus);

                dbCmd.CommandText = commandText;

                // Company and insertion time are only bound for the insert, because the update
                // text has no such parameters.
                if (insert)
                {
                    dbCmd.Parameters["@id_empresa"] = this.ID_Empresa;
                    dbCmd.Parameters["@datahora_insercao"] = drExt["dtalter"];
                }
                dbCmd.Parameters["@id_vendedor"] = drExt["CODVENDEDOR"];
                dbCmd.Parameters["@id_funcionario"] = drExt["id_funcionario"];
                dbCmd.Parameters["@vlr_comissao"] = drExt["COMISSAO"];
                dbCmd.Parameters["@senha"] = drExt["SENHA"];
                // The query's 'True'/'False' text is converted to a boolean before binding.
                dbCmd.Parameters["@inativo"] = ConvertType.ToBool(drExt["inativo"]);
                dbCmd.Parameters["@datahora_alteracao"] = drExt["dtalter"];

                dbCmd.ExecuteNonQuery();
            }
            catch (Exception erro)
            {
                // Failures are counted and reported under the salesperson code; processing of the
                // remaining rows continues.
                _errorCount++;
                TratarRelatorioErros("Vendedor", drExt["CODVENDEDOR"].AsString(), "Vendedor", erro, drExt["CODVENDEDOR"].AsString());
            }


        }

        #endregion Vendedores

        #region Operadores de Caixa

        /// <summary>
        /// Same flow as ImportarVendedores, for cash operators in cad_operador_caixa. The count is
        /// reset, the table is filled, the rows are applied, and the method returns false if any
        /// row failed.
        /// </summary>
        public bool ImportarOperadores(String etapa, DateTime dtUltimoImportacaoDado, DateTime dtUltimoEnvioDado)
        {
            _errorCount = 0;
            if (PreencheDataTableOperadores(dtUltimoImportacaoDado, dtUltimoEnvioDado))
            {
                ValidaOperadores(etapa);
            }
            if (_errorCount > 0)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Fills `_dtExterno` with operators from CDOPERADORES changed in the window. Each 'S'/'N'
        /// permission column is turned into 'True'/'False' text, and any existing
        /// cad_operador_caixa row is matched by CODOPER. It returns true or throws.
        /// </summary>
        private bool PreencheDataTableOperadores(DateTime dtUltimoImportacaoDado, DateTime dtUltimoEnvioDado)
        {
            try
            {
                var sql = new StringBuilder();

                sql.Append("select v.NOME, isnull(op.id_operador_caixa, -1) as id_oper, f.id_funcionario, v.CODOPER, v.SENHA, ");
                sql.Append("isnull(op.datahora_alteracao, '1900-01-01') as datahora_alteracao, ");
                // The inactive flag uses the opposite default from salespeople: only 'S' gives
                // 'True', and anything else, including NULL, gives 'False'.
                sql.Append("case when v.INATIVO='S' then 'True' else 'False' end as inativo, ");
                // Each permission CASE maps only 'N' and 'S'. Any other value, or NULL, produces
                // NULL in that column.
                sql.Append("case when v.FECHAPDV='N' then 'False' when v.FECHAPDV='S' then 'True' end as fecha_pdv, ");
                sql.Append("case when v.FECHAMENTODIA='N' then 'False' when v.FECHAMENTODIA='S' then 'True' end as fecha_dia, ");
                sql.Append("case when v.CANCELAITEM='N' then 'False' when v.CANCELAITEM='S' then 'True' end as canc_item, ");
                sql.Append("case when v.CANCELACUPOM='N' then 'False' when v.CANCELACUPOM='S' then 'True' end as canc_cupom, ");
                sql.Append("case when v.CANCELAESPECIAL='N' then 'False' when v.CANCELAESPECIAL='S' then 'True' end as canc_espec, ");
                sql.Append("case when v.ABREGAVETA='N' then 'False' when v.ABREGAVETA='S' then 'True' end as gaveta, ");
                sql.Append("case when v.LIBERADESCONTO='N' then 'False' when v.LIBERADESCONTO='S' then 'True' end as apl_desc, ");
                // lib_desc is also computed from LIBERADESCONTO, so apl_desc and lib_desc always
                // carry the same value.
                sql.Append("case when v.LIBERADESCONTO='N' then 'False' when v.LIBERADESCONTO='S' then 'True' end as lib_desc, ");
                sql.Append("case when v.LIBERACLIENTE='N' then 'False' when v.LIBERACLIENTE='S' then 'True' end as lib_cli, ");
                sql.Append("case when v.GERENCIA='N' then 'False' when v.GERENCIA='S' then 'True' end as gerencia, ");
                sql.Append("case when v.OUTROS_SERVICOS='N' then 'False' when v.OUTROS_SERVICOS='S' then 'True' end as outros, ");
                sql.Append("case when v.CONSULTA_MAPA_MESAS='N' then 'False' when v.CONSULTA_MAPA_MESAS='S' then 'True' end as mapa_mesa, ");
                sql.Append("case when v.CANCELACOMANDA='N' then 'False' when v.CANCELACOMANDA='S' then 'True' end as canc_com, ");
                sql.Append("case when v.TRANSFERECOMANDA='N' then 'False' when v.TRANSFERECOMANDA='S' then 'True' end as trans_com, ");
                sql.Append("case when v.CANCELAR_ITEM_COMANDA='N' then 'False' when v.CANCELAR_ITEM_COMANDA='S' then 'True' end as canc_item_com, ");
                sql.Append("case when v.BLOQUEAR_COMANDA='N' then 'False' when v.BLOQUEAR_COMANDA='S' then 'True' end as bloq_com, ");
                sql.Append("case when v.SAIR_COMANDA='N' then 'False' when v.SAIR_COMANDA='S' then 'True' end as sair_com,");
                sql.Append("case when v.ALTERPDV='N' then 'False' when v.ALTERPDV='S' then 'True' end as alter_pdv,");
                // Same date-of-DTALTER plus time-of-HRALTER combination as for salespeople, with
                // 1900-01-01 when either part is NULL.
                sql.Append("isnull(DATEADD(day, DATEDIFF(day,'19000101',v.DTALTER), CAST(v.HRALTER AS DATETIME2(7))),cast('01-01-1900' as datetime)) as dtalter ");
                sql.Append("from CDOPERADORES v ");
                // All joins here are left joins, so an operator is selected even without a
                // collaborator or employee record; id_funcionario is then NULL.
                sql.Append("left join CDCOLABORADORES col on v.IDCDCOLABORADORES = col.IDCDCOLABORADORES ");
                sql.Append("left join " + BdSolusComplemento + "cad_funcionario f on f.id_funcionario = v.IDCDCOLABORADORES ");
                // An unmatched operator gets id_oper -1 and datahora_alteracao 1900-01-01, which
                // drives the insert path.
                sql.Append("left join " + BdSolusComplemento + "cad_operador_caixa op on op.id_operador_caixa = v.CODOPER where ");
                sql.Append("isnull(DATEADD(day, DATEDIFF(day,'19000101',v.DTALTER), CAST(v.HRALTER AS DATETIME2(7))),cast('01-01-1900' as datetime)) >= " + dtUltimoImportacaoDado.ToString("dd/MM/yyyy HH:mm:ss").ToQuoted());
                sql.Append(" and isnull(DATEADD(day, DATEDIFF(day,'19000101',v.DTALTER), CAST(v.HRALTER AS DATETIME2(7))),cast('01-01-1900' as datetime)) <= " + dtUltimoEnvioDado.ToString("dd/MM/yyyy HH:mm:ss").ToQuoted());


                _dtExterno = null;
                _dtExterno = _dbConnExterno.GetDataTable(sql.AsString());
                return true;
            }
            catch (Exception erro)
            {
                throw new Exception("Erro na consulta no banco de dados.", erro);
            }
        }

        /// <summary>
        /// Same insert, update or skip rule as for salespeople, keyed on id_oper. There is no
        /// try/catch, so a failure outside the per-row write propagates unwrapped.
        /// </summary>
        private void ValidaOperadores(String etapa)
        {
            if (!_dtExterno.IsNull())
            {
                Int32 count = 0;
                Int32 max = _dtExterno.Rows.Count;

                foreach (DataRow drExt in _dtExterno.Rows)
                {
                    count++;
                    EditarMsgEtapa(etapa, count, max);

                    Int32 id_operExt = ConvertType.ToInt32(drExt["id_oper"]);
                    DateTime dtalterExt = ConvertType.ToDateTime(drExt["dtalter"]);
                    DateTime dtalterInt = ConvertType.ToDateTime(drExt["datahora_alteracao"]);
                    if (id_operExt != -1)
                    {
                        if (dtalterExt > dtalterInt)
                        {
                            InserirAtualizarOperador(drExt, false);
                        }
                    }
                    else
                    {
                        InserirAtualizarOperador(drExt, true);
                    }

                }
            }
            else
            {
                GravaLog("Não foi possível importar o cadastro de operadores de caixa.");
            }

        }

        /// <summary>
        /// Inserts or updates one cad_operador_caixa row, selected by `insert`. CODOPER becomes
        /// id_operador_caixa, and each permission column is bound from the matching flag produced
        /// by the query.
        /// </summary>
        private void InserirAtualizarOperador(DataRow drExt, Boolean insert)
        {
            try
            {

                String commandText;
                if (insert)
                {
                    commandText = "insert into cad_operador_caixa (id_empresa, id_operador_caixa, id_funcionario, senha, inativo, "
                        + "permite_fech_pdv, permite_fech_dia,"
                        + "permite_canc_item, permite_canc_cupom_fiscal, permite_canc_especial, permite_abertura_gaveta, "
                        + "permite_aplica_desconto, permite_aplica_desconto_item, permite_libera_desconto, permite_libera_cliente, "
                        + "permite_acesso_gerencia, permite_acesso_outros_servicos, "
                        + "permite_abrir_mapa_mesa,permite_cancelar_mesa, permite_transferir_mesa,permite_cancelar_item_mesa, permite_bloquear_mesa, permite_sair_mesa, "
                        + "datahora_insercao, datahora_alteracao, permite_alter_pdv) "
                        + "values (@id_empresa, @id_operador_caixa, @id_funcionario, @senha, @inativo, "
                        + "@permite_fech_pdv, @permite_fech_dia, "
                        + "@permite_canc_item, @permite_canc_cupom_fiscal, @permite_canc_especial, @permite_abertura_gaveta, "
                        + "@permite_aplica_desconto, @permite_aplica_desconto_item, @permite_libera_desconto, @permite_libera_cliente, "
                        + "@permite_acesso_gerencia, @permite_acesso_outros_servicos, @permite_abrir_mapa_mesa, "
                        + "@permite_cancelar_mesa, @permite_transferir_mesa, @permite_cancelar_item_mesa, @permite_bloquear_mesa, @permite_sair_mesa, "
                        + "@datahora_insercao, @datahora_alteracao, @permite_alter_pdv)";
                }
                else
                {
                    // The update is keyed by id_operador_caixa. It does not touch the company or
                    // the insertion time and does not change the key.
                    commandText = "update cad_operador_caixa set id_funcionario = @id_funcionario, senha = @senha, inativo = @inativo, "
                        + "permite_fech_pdv = @permite_fech_pdv, permite_fech_dia = @permite_fech_dia, "
                        + "permite_canc_item = @permite_canc_item, permite_canc_cupom_fiscal = @permite_canc_cupom_fiscal, "
                        + "permite_canc_especial = @permite_canc_especial, permite_abertura_gaveta = @permite_abertura_gaveta, "
                        + "permite_aplica_desconto = @permite_aplica_desconto, permite_aplica_desconto_item = @permite_aplica_desconto_item, "
                        + "permite_libera_desconto = @permite_libera_desconto, permite_libera_cliente = @permite_libera_cliente, "
                        + "permite_acesso_gerencia = @permite_acesso_gerencia, permite_acesso_outros_servicos = @permite_acesso_outros_servicos , "
                        + "permite_abrir_mapa_mesa = @permite_abrir_mapa_mesa, permite_cancelar_mesa = @permite_cancelar_mesa, "
                        + "permite_transferir_mesa = @permite_transferir_mesa, permite_cancelar_item_mesa = @permite_cancelar_item_mesa, "
                        + "permite_bloquear_mesa = @permite_bloquear_mesa, permite_sair_mesa = @permite_sair_mesa, datahora_alteracao = @datahora_alteracao, "
                        + "permite_alter_pdv = @permite_alter_pdv "
                        + "where id_operador_caixa = @id_operador_caixa ";
                }

                DatabaseCommand dbCmd = new DatabaseCommand(_dbConnSolus);

                dbCmd.CommandText = commandText;

                if (insert)
                {
                    dbCmd.Parameters["@id_empresa"] = this.ID_Empresa;
                    dbCmd.Parameters["@datahora_insercao"] = drExt["dtalter"];
                }
                // Unlike the salesperson path, most values here are bound as strings. The booleans
                // are converted with ToBool and then passed through AsString, and the change time
                // is also passed as text.
                dbCmd.Parameters["@id_operador_caixa"] = drExt["CODOPER"].AsString();
                dbCmd.Parameters["@id_funcionario"] = drExt["id_funcionario"];
                dbCmd.Parameters["@senha"] = drExt["SENHA"].AsString();
                dbCmd.Parameters["@inativo"] = ConvertType.ToBool(drExt["inativo"]).AsString();
                dbCmd.Parameters["@permite_fech_pdv"] = ConvertType.ToBool(drExt["fecha_pdv"]).AsString();
                dbCmd.Parameters["@permite_fech_dia"] = ConvertType.ToBool(drExt["fecha_dia"]).AsString();
                dbCmd.Parameters["@permite_canc_item"] = ConvertType.ToBool(drExt["canc_item"]).AsString();
                dbCmd.Parameters["@permite_canc_cupom_fiscal"] = ConvertType.ToBool(drExt["canc_cupom"]).AsString();
                dbCmd.Parameters["@permite_canc_especial"] = ConvertType.ToBool(drExt["canc_espec"]).AsString();
                dbCmd.Parameters["@permite_abertura_gaveta"] = ConvertType.ToBool(drExt["gaveta"]).AsString();
                dbCmd.Parameters["@permite_aplica_desconto"] = ConvertType.ToBool(drExt["apl_desc"]).AsString();
                // Both the general and the per-item discount permissions are bound from the same
                // apl_desc column.
                dbCmd.Parameters["@permite_aplica_desconto_item"] = ConvertType.ToBool(drExt["apl_desc"]).AsString();
                dbCmd.Parameters["@permite_libera_desconto"] = ConvertType.ToBool(drExt["lib_desc"]).AsString();
                dbCmd.Parameters["@permite_libera_cliente"] = ConvertType.ToBool(drExt["lib_cli"]).AsString();
                dbCmd.Parameters["@permite_acesso_gerencia"] = ConvertType.ToBool(drExt["gerencia"]).AsString();
                dbCmd.Parameters["@permite_acesso_outros_servicos"] = ConvertType.ToBool(drExt["outros"]).AsString();
                dbCmd.Parameters["@permite_abrir_mapa_mesa"] = ConvertType.ToBool(drExt["mapa_mesa"]).AsString();
                dbCmd.Parameters["@permite_cancelar_mesa"] = ConvertType.ToBool(drExt["canc_com"]).AsString();
                dbCmd.Parameters["@permite_transferir_mesa"] = ConvertType.ToBool(drExt["trans_com"]).AsString();
                dbCmd.Parameters["@permite_cancelar_item_mesa"] = ConvertType.ToBool(drExt["canc_item_com"]).AsString();
                dbCmd.Parameters["@permite_bloquear_mesa"] = ConvertType.ToBool(drExt["bloq_com"]).AsString();
                dbCmd.Parameters["@permite_sair_mesa"] = ConvertType.ToBool(drExt["sair_com"]).AsString();
                dbCmd.Parameters["@datahora_alteracao"] = drExt["dtalter"].AsString();
                // alter_pdv is bound without ToBool, so it passes the query's text as it stands.
                dbCmd.Parameters["@permite_alter_pdv"] = drExt["alter_pdv"].AsString();



                dbCmd.ExecuteNonQuery();
            }
            catch (Exception erro)
            {
                // Failures are counted and reported under the operator code; the loop continues
                // with the next row.
                _errorCount++;
                TratarRelatorioErros("Operador de Caixa", drExt["CODOPER"].AsString(), "Operador de caixa", erro, drExt["CODOPER"].AsString());
            }
        }

        #endregion Operadores de Caixa

        #region Administradoras

        /// <summary>
        /// Follows the same pattern as the other Importar methods: it resets `_errorCount`, fills
        /// `_dtExterno`, applies the rows, and returns false if any row was counted as failed.
        /// </summary>
        public bool ImportarAdministradoras(String etapa, DateTime dtUltimoImportacaoDado, DateTime dtUltimoEnvioDado)
        {
            _errorCount = 0;
            if (PreencheDataTableAdministradoras(dtUltimoImportacaoDado, dtUltimoEnvioDado))
            {
                ValidaAdministradoras(etapa);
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
