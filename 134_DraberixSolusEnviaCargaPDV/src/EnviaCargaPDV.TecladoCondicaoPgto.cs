/*
 * Copies keyboard layouts and payment conditions from the back-office database into the imp_cad_
 * import tables. For keyboards, PreencheDataTableTeclado reads every CDTECLADO row into the shared
 * _dtExterno, ValidaTeclado walks those rows, and InserirAtualizarTeclado writes each one at once.
 * For payment conditions, ImportarCondicaoPgto first deletes the changed rows, then reads them
 * again and turns each into SQL text. It adds the instalment SQL and sends everything as one
 * batch. Reads use dbConn and writes use conSupervisor. Failures are not thrown: they show a
 * warning, set MsgErro and raise the shared _errorCount.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Data;
using System.Globalization;
using Draberix.Database;

using Draberix.Class;
using Draberix.Controls;
using Draberix.Dialog;
using Draberix.Framework.Core;
using Draberix.Framework.Data;
using Draberix.Serialization;

namespace Draberix.Solus.EnviaCargaPDV
{
    public partial class EnviaCargaPDV
    {
        #region "Tratamentos de Tabelas"
        /// <summary>
        /// Fills _dtExterno with every CDTECLADO row, left joined to the import table so each row
        /// carries both the back-office change time and the import table's copy. No date filter is
        /// applied, so all keyboards are read on every run. It returns true even when no row comes
        /// back. Only an exception gives false, after the warning, MsgErro and one error count.
        /// ValidaTeclado must run after it, because ValidaTeclado reads the same _dtExterno.
        /// </summary>
        private bool PreencheDataTableTeclado()
        {
            try
            {
                // Every key column is read with isnull(...,0), so a missing key mapping is sent as
                // 0 instead of null. The trailing comma lets the next column follow straight after
                // it.
                string campo = "isnull({0}, 0) AS {0}, ";
                var sql = new System.Text.StringBuilder();
                sql.Append("select ");
                sql.Append(string.Format(campo, "CODTECLADO"));
                sql.Append(string.Format(campo, "NOMETECLADO"));
                sql.Append(string.Format(campo, "CANCELACUPOM"));
                sql.Append(string.Format(campo, "CANCELAESPECIAL"));
                sql.Append(string.Format(campo, "EXCLUIITEM"));
                sql.Append(string.Format(campo, "ADPROD"));
                sql.Append(string.Format(campo, "ADCLI"));
                sql.Append(string.Format(campo, "BACKSPACE"));
                sql.Append(string.Format(campo, "ESC"));
                sql.Append(string.Format(campo, "ENTER"));
                sql.Append(string.Format(campo, "VEZES"));
                sql.Append(string.Format(campo, "ALT"));
                sql.Append(string.Format(campo, "CTRL"));
                sql.Append(string.Format(campo, "VIRGULA"));
                sql.Append(string.Format(campo, "SETABAIXO"));
                sql.Append(string.Format(campo, "SETACIMA"));
                sql.Append(string.Format(campo, "GERENCIA"));
                sql.Append(string.Format(campo, "CONSPRECO"));
                sql.Append(string.Format(campo, "GAVETA"));
                sql.Append(string.Format(campo, "FECHAPDV"));
                sql.Append(string.Format(campo, "DESCONTO"));
                sql.Append(string.Format(campo, "zero"));
                sql.Append(string.Format(campo, "um"));
                sql.Append(string.Format(campo, "dois"));
                sql.Append(string.Format(campo, "tres"));
                sql.Append(string.Format(campo, "quatro"));
                sql.Append(string.Format(campo, "cinco"));
                sql.Append(string.Format(campo, "seis"));
                sql.Append(string.Format(campo, "sete"));
                sql.Append(string.Format(campo, "oito"));
                sql.Append(string.Format(campo, "nove"));
                sql.Append(string.Format(campo, "DINHEIRO"));
                sql.Append(string.Format(campo, "CHEQUE"));
                sql.Append(string.Format(campo, "CARTAO"));
                sql.Append(string.Format(campo, "TICKET"));
                sql.Append(string.Format(campo, "OUTROS"));
                sql.Append(string.Format(campo, "VENDEDOR"));
                sql.Append(string.Format(campo, "IMPORTARPEDIDO"));
                sql.Append(string.Format(campo, "COMANDA"));
                sql.Append(string.Format(campo, "ADOBS"));
                sql.Append(string.Format(campo, "MONTAITEM"));
                sql.Append(string.Format(campo, "ADDOBSPROD"));
                sql.Append(string.Format(campo, "INFO_CONSUMIDOR"));
                sql.Append(string.Format(campo, "OUTROS_SERVICOS"));
                sql.Append(string.Format(campo, "DOISPONTOS"));
                sql.Append(string.Format(campo, "RECONECTABANCO"));
                sql.Append(string.Format(campo, "CODDESCONTOITEM"));
                sql.Append(string.Format(campo, "ALTERPDV"));
                // Adding the DTALTER and HRALTER casts gives one datetime. If either column is
                // null, the sum is null and the 1900-01-01 fallback is used.
                sql.Append("isnull((cast(DTALTER as datetime) + CAST(HRALTER AS DATETIME)), cast('01-01-1900' as datetime)) as dtalter, ");
                // datahora_alteracao falls back to 1900-01-01 when no imp_cad_teclado row matches.
                // Any later back-office timestamp therefore counts as newer.
                sql.Append("isnull(tec.datahora_alteracao, '1900-01-01') as datahora_alteracao, ");
                sql.Append("isnull(tec.id_teclado,-1) as id_teclado from CDTECLADO t ");
                // BdSolusComplemento is put in front of the table name with no separator, so it
                // must already end with the qualifier, such as a trailing dot.
                sql.Append("left join " + this.BdSolusComplemento);
                sql.Append("imp_cad_teclado tec on tec.id_teclado = t.CODTECLADO");

                // The select runs through dbConn, while every write in this file goes through
                // conSupervisor. The join reaches imp_cad_teclado only through the
                // BdSolusComplemento prefix.
                var ds = this.dbConn.AsDataset(sql.AsString());
                // When the query returns no table, an empty DataTable is used, and ValidaTeclado
                // then reports this as a failure.
                this._dtExterno = ds.Tables.Count > 0 ? ds.Tables[0] : new DataTable();
                return true;
            }
            catch (Exception Ex)
            {
                // Msg.Warning shows only Ex.Message, while MsgErro keeps the full Ex.ToString()
                // text, which includes the stack trace.
                Msg.Warning("Não foi possível importar os dados do Teclado. " + Ex.Message);
                this.MsgErro = "Não foi possível importar os dados do Teclado." + Ex.ToString();
                this._errorCount++;
                return false;
            }
        }

        /// <summary>
        /// An empty or null result is counted as an error, because a configured keyboard is always
        /// expected.
        /// </summary>
        private void ValidaTeclado()
        {
            // When _dtExterno is null or has no rows, both else branches give the same warning,
            // the same message and a single error count.
            if (!this._dtExterno.IsNull())
            {
                if (_dtExterno.Rows.Count > 0)
                {

                    foreach (DataRow dr in this._dtExterno.Rows)
                    {
                        // These conversions rely on the isnull defaults in the query.
                        // Convert.ToInt32 and Convert.ToDateTime would throw on a DBNull value.
                        int codigo = Convert.ToInt32(dr["id_teclado"]);
                        DateTime datahoraAlteracao = Convert.ToDateTime(dr["dtalter"]);
                        DateTime datahoraAlteracaoSistemaExterno = Convert.ToDateTime(dr["datahora_alteracao"]);

                        // An id_teclado of -1 comes from isnull in the left join and means the
                        // keyboard is not yet in imp_cad_teclado, so it is inserted.
                        if (codigo == -1) //Inserir
                        {
                            this.InserirAtualizarTeclado(dr, true);
                        }
                        else
                        {
                            // Updates only when the back-office timestamp is strictly newer than
                            // the one stored in the import table. Equal timestamps are skipped.
                            if (datahoraAlteracao > datahoraAlteracaoSistemaExterno)
                            {
                                this.InserirAtualizarTeclado(dr, false);
                            }
                        }
                    }
                }
                else
                {
                    Msg.Warning("Não foi possível importar os dados do Teclado. ");
                    this.MsgErro = "Não foi possível importar os dados do Teclado.";
                    this._errorCount++;
                }
            }
            else
            {
                Msg.Warning("Não foi possível importar os dados do Teclado. ");
                this.MsgErro = "Não foi possível importar os dados do Teclado.";
                this._errorCount++;
            }
        }

        /// <summary>
        /// Writes one keyboard row straight away, using its own DatabaseCommand on conSupervisor.
        /// Each keyboard is therefore sent separately, unlike the payment conditions, which are
        /// only turned into SQL text.
        /// </summary>
        private void InserirAtualizarTeclado(DataRow drExt, bool insert)
        {
            try
            {
                string sql;
                if (insert)
                {
                    sql = "insert into imp_cad_teclado (id_empresa, id_teclado, descricao, cod_canc_cupom_fiscal, cod_canc_especial, cod_canc_produto, cod_adiciona_produto, cod_adiciona_cliente, cod_backspace, cod_esc, cod_enter, cod_vezes, cod_alt, cod_ctrl, cod_virgula, cod_seta_baixo, cod_seta_cima, cod_gerencia, cod_consulta_preco, cod_gaveta, cod_fech_pdv, cod_desconto, cod_zero, cod_um, cod_dois, cod_tres, cod_quatro, cod_cinco, cod_seis, cod_sete, cod_oito, cod_nove, cod_forma_pgto_1, cod_forma_pgto_2, cod_forma_pgto_3, cod_forma_pgto_4, cod_forma_pgto_outros, cod_solicita_vendedor, cod_importa_pedido, cod_comanda, cod_adiciona_obs, cod_montagem, cod_adiciona_obs_produto, cod_identifica_consumidor, cod_outros_servicos, cod_dois_pontos, cod_reconecta_banco_servidor, cod_desconto_item, datahora_insercao, datahora_alteracao, cod_alter_pdv) values (@id_empresa, @id_teclado, @descricao, @cod_canc_cupom_fiscal, @cod_canc_especial, @cod_canc_produto, @cod_adiciona_produto, @cod_adiciona_cliente, @cod_backspace, @cod_esc, @cod_enter, @cod_vezes, @cod_alt, @cod_ctrl, @cod_virgula, @cod_seta_baixo, @cod_seta_cima, @cod_gerencia, @cod_consulta_preco, @cod_gaveta, @cod_fech_pdv, @cod_desconto, @cod_zero, @cod_um, @cod_dois, @cod_tres, @cod_quatro, @cod_cinco, @cod_seis, @cod_sete, @cod_oito, @cod_nove, @cod_forma_pgto_1, @cod_forma_pgto_2, @cod_forma_pgto_3, @cod_forma_pgto_4, @cod_forma_pgto_outros, @cod_solicita_vendedor, @cod_importa_pedido, @cod_comanda, @cod_adiciona_obs, @cod_montagem, @cod_adiciona_obs_produto, @cod_identifica_consumidor, @cod_outros_servicos, @cod_dois_pontos, @cod_reconecta_banco_servidor, @cod_desconto_item, @datahora_insercao, @datahora_alteracao, @cod_alter_pdv) ";
                }
                else
                {
                    // The update matches on id_teclado and leaves id_empresa and datahora_insercao
                    // as they were. That is why those two parameters are set only for inserts.
                    sql = "update imp_cad_teclado set descricao = @descricao, cod_canc_cupom_fiscal = @cod_canc_cupom_fiscal, cod_canc_especial = @cod_canc_especial, cod_canc_produto = @cod_canc_produto, cod_adiciona_produto = @cod_adiciona_produto, cod_adiciona_cliente = @cod_adiciona_cliente, cod_backspace = @cod_backspace, cod_esc = @cod_esc, cod_enter = @cod_enter, cod_vezes = @cod_vezes, cod_alt = @cod_alt, cod_ctrl = @cod_ctrl, cod_virgula = @cod_virgula, cod_seta_baixo = @cod_seta_baixo, cod_seta_cima = @cod_seta_cima, cod_gerencia = @cod_gerencia, cod_consulta_preco = @cod_consulta_preco, cod_gaveta = @cod_gaveta, cod_fech_pdv = @cod_fech_pdv, cod_desconto = @cod_desconto, cod_zero = @cod_zero, cod_um = @cod_um, cod_dois = @cod_dois, cod_tres = @cod_tres, cod_quatro = @cod_quatro, cod_cinco = @cod_cinco, cod_seis = @cod_seis, cod_sete = @cod_sete, cod_oito = @cod_oito, cod_nove = @cod_nove, cod_forma_pgto_1 = @cod_forma_pgto_1, cod_forma_pgto_2 = @cod_forma_pgto_2, cod_forma_pgto_3 = @cod_forma_pgto_3, cod_forma_pgto_4 = @cod_forma_pgto_4, cod_forma_pgto_outros = @cod_forma_pgto_outros, cod_solicita_vendedor = @cod_solicita_vendedor, cod_importa_pedido = @cod_importa_pedido, cod_comanda = @cod_comanda, cod_adiciona_obs = @cod_adiciona_obs, cod_montagem = @cod_montagem, cod_adiciona_obs_produto = @cod_adiciona_obs_produto, cod_identifica_consumidor = @cod_identifica_consumidor, cod_outros_servicos = @cod_outros_servicos, cod_dois_pontos = @cod_dois_pontos, cod_reconecta_banco_servidor = @cod_reconecta_banco_servidor, cod_desconto_item = @cod_desconto_item, datahora_alteracao = @datahora_alteracao, cod_alter_pdv = @cod_alter_pdv where id_teclado = @id_teclado ";
                }

                var NewCommand = new DatabaseCommand(this.conSupervisor)
                {
                    CommandText = sql
                };

                if (insert)
                {
                    // id_empresa comes from this object's ID_Empresa, not from the back-office
                    // row.
                    NewCommand.Parameters["@id_empresa"] = ID_Empresa;
                    // The insertion time uses the back-office alteration timestamp, not the
                    // current time.
                    NewCommand.Parameters["@datahora_insercao"] = drExt["dtalter"];
                }

                // Every key code is given as a string through AsString(), including the 0 that the
                // query puts in place of a missing code. id_teclado is filled from CODTECLADO, the
                // same value the join matched on.
                NewCommand.Parameters["@id_teclado"] = drExt["CODTECLADO"].AsString();
                NewCommand.Parameters["@descricao"] = drExt["NOMETECLADO"].AsString();
                NewCommand.Parameters["@cod_canc_cupom_fiscal"] = drExt["CANCELACUPOM"].AsString();
                NewCommand.Parameters["@cod_canc_especial"] = drExt["CANCELAESPECIAL"].AsString();
                NewCommand.Parameters["@cod_canc_produto"] = drExt["EXCLUIITEM"].AsString();
                NewCommand.Parameters["@cod_adiciona_produto"] = drExt["ADPROD"].AsString();
                NewCommand.Parameters["@cod_adiciona_cliente"] = drExt["ADCLI"].AsString();
                NewCommand.Parameters["@cod_backspace"] = drExt["BACKSPACE"].AsString();
                NewCommand.Parameters["@cod_esc"] = drExt["ESC"].AsString();
                NewCommand.Parameters["@cod_enter"] = drExt["ENTER"].AsString();
                NewCommand.Parameters["@cod_vezes"] = drExt["VEZES"].AsString();
                NewCommand.Parameters["@cod_alt"] = drExt["ALT"].AsString();
                NewCommand.Parameters["@cod_ctrl"] = drExt["CTRL"].AsString();
                NewCommand.Parameters["@cod_virgula"] = drExt["VIRGULA"].AsString();
                NewCommand.Parameters["@cod_seta_baixo"] = drExt["SETABAIXO"].AsString();
                NewCommand.Parameters["@cod_seta_cima"] = drExt["SETACIMA"].AsString();
                NewCommand.Parameters["@cod_gerencia"] = drExt["GERENCIA"].AsString();
                NewCommand.Parameters["@cod_consulta_preco"] = drExt["CONSPRECO"].AsString();
                NewCommand.Parameters["@cod_gaveta"] = drExt["GAVETA"].AsString();
                NewCommand.Parameters["@cod_fech_pdv"] = drExt["FECHAPDV"].AsString();
                NewCommand.Parameters["@cod_desconto"] = drExt["DESCONTO"].AsString();
                NewCommand.Parameters["@cod_zero"] = drExt["zero"].AsString();
                NewCommand.Parameters["@cod_um"] = drExt["um"].AsString();
                NewCommand.Parameters["@cod_dois"] = drExt["dois"].AsString();
                NewCommand.Parameters["@cod_tres"] = drExt["tres"].AsString();
                NewCommand.Parameters["@cod_quatro"] = drExt["quatro"].AsString();
                NewCommand.Parameters["@cod_cinco"] = drExt["cinco"].AsString();
                NewCommand.Parameters["@cod_seis"] = drExt["seis"].AsString();
                NewCommand.Parameters["@cod_sete"] = drExt["sete"].AsString();
                NewCommand.Parameters["@cod_oito"] = drExt["oito"].AsString();
                NewCommand.Parameters["@cod_nove"] = drExt["nove"].AsString();
                NewCommand.Parameters["@cod_forma_pgto_1"] = drExt["DINHEIRO"].AsString();
                NewCommand.Parameters["@cod_forma_pgto_2"] = drExt["CHEQUE"].AsString();
                NewCommand.Parameters["@cod_forma_pgto_3"] = drExt["CARTAO"].AsString();
                NewCommand.Parameters["@cod_forma_pgto_4"] = drExt["TICKET"].AsString();
                NewCommand.Parameters["@cod_forma_pgto_outros"] = drExt["OUTROS"].AsString();
                NewCommand.Parameters["@cod_solicita_vendedor"] = drExt["VENDEDOR"].AsString();
                NewCommand.Parameters["@cod_importa_pedido"] = drExt["IMPORTARPEDIDO"].AsString();
                NewCommand.Parameters["@cod_comanda"] = drExt["COMANDA"].AsString();
                NewCommand.Parameters["@cod_adiciona_obs"] = drExt["ADOBS"].AsString();
                NewCommand.Parameters["@cod_montagem"] = drExt["MONTAITEM"].AsString();
                NewCommand.Parameters["@cod_adiciona_obs_produto"] = drExt["ADDOBSPROD"].AsString();
                NewCommand.Parameters["@cod_identifica_consumidor"] = drExt["INFO_CONSUMIDOR"].AsString();
                NewCommand.Parameters["@cod_outros_servicos"] = drExt["OUTROS_SERVICOS"].AsString();
                NewCommand.Parameters["@cod_dois_pontos"] = drExt["DOISPONTOS"].AsString();
                NewCommand.Parameters["@cod_reconecta_banco_servidor"] = drExt["RECONECTABANCO"].AsString();
                NewCommand.Parameters["@cod_desconto_item"] = drExt["CODDESCONTOITEM"].AsString();
                // Stores the back-office timestamp, so the next run skips this keyboard until it
                // changes again.
                NewCommand.Parameters["@datahora_alteracao"] = drExt["dtalter"].AsString();
                // The query aliases this column as ALTERPDV. The lower-case name still finds it,
                // because a DataRow lookup by column name falls back to a case-insensitive match.
                NewCommand.Parameters["@cod_alter_pdv"] = drExt["alterpdv"].AsString();

                // Each call sends one statement, so writing n keyboards takes n separate commands
                // to the supervisor database.
                NewCommand.ExecuteNonQuery();

            }
            catch (Exception Ex)
            {
                // A failing keyboard is counted and skipped. The other keyboards continue to be
                // processed.
                Msg.Warning("Não foi possível importar os dados do Teclado." + drExt["CODTECLADO"].AsString() + ". " + Ex.Message);
                this.MsgErro = "Não foi possível importar os dados do Teclado." + drExt["CODTECLADO"].AsString() + ". " + Ex.ToString();
                this._errorCount++;
            }
        }


        /// <summary>
        /// Clears the import rows that are about to be rebuilt. It reads the active CDCONDPGTO
        /// codes changed at or after the cutoff. Only when at least one is found does it delete, in
        /// order: all instalments, then the forma rows of those codes, then the condition rows of
        /// those codes, each as a separate command. When nothing changed, no table is touched.
        /// </summary>
        private void TratamentoCondicaoPgto(DateTime dtUltimoImportacaoDado)
        {
            try
            {
                System.Text.StringBuilder sql = new System.Text.StringBuilder();
                // Only conditions with inativo = 'n' are matched. Rows of inactive conditions are
                // therefore neither deleted here nor rebuilt later, and they stay in
                // imp_cad_cond_pgto and imp_cad_forma_cond_pgto.
                sql.Append("select CODCOND from CDCONDPGTO where inativo = 'n' and ");
                // DTALTER and HRALTER are added as datetimes to form one timestamp. When it is
                // null, 1900-01-01 is used, so rows that were never altered only match when the
                // cutoff is at or before that date.
                sql.Append("isnull((cast(DTALTER as datetime) + CAST(HRALTER AS DATETIME)), cast('01-01-1900' as datetime)) >= ");
                // The cutoff is written as a quoted yyyyMMdd literal, which the server reads the
                // same way whatever its date format.
                sql.Append(dtUltimoImportacaoDado.ToString("yyyyMMdd HH:mm:ss", CultureInfo.InvariantCulture).ToQuoted());
                _dtExterno = null;
                // Unlike the other reads, Tables[0] is taken without a table count check. A result
                // with no table raises an exception, which the catch below reports.
                _dtExterno = dbConn.AsDataset(sql.AsString()).Tables[0];

                // Nothing is deleted when no condition changed, so imp_cad_cond_pgto_parcela keeps
                // its rows on a run with no changes.
                if (_dtExterno.Rows.Count > 0)
                {
                    sql = new System.Text.StringBuilder();
                    // Clears every instalment row in the table, not only those of the changed
                    // conditions. The rebuild therefore depends on the parcel import sending every
                    // instalment again.
                    sql.Append("delete from imp_cad_cond_pgto_parcela");
                    var NewCommand = new DatabaseCommand(this.conSupervisor)
                    {
                        CommandText = sql.ToString()
                    };
                    NewCommand.ExecuteNonQuery();


                    sql = new System.Text.StringBuilder();
                    // Forms one IN list from the CODCOND values, comma separated with no trailing
                    // comma. For example, three rows 4, 7, 9 give "in(4, 7, 9)". The values are
                    // written straight into the text, so they must be numeric. The list only runs
                    // when Rows.Count > 0, which keeps it from being empty.
                    sql.Append("delete from imp_cad_forma_cond_pgto where id_cond_pgto in(");
                    for (int i = 0; i < _dtExterno.Rows.Count; i++)
                    {
                        if (i + 1 == _dtExterno.Rows.Count)
                        {
                            sql.Append(_dtExterno.GetRowCell(i, "CODCOND"));
                        }
                        else
                        {
                            sql.Append(_dtExterno.GetRowCell(i, "CODCOND") + ", ");
                        }
                    }
                    sql.Append(")");
                    // Child rows in imp_cad_forma_cond_pgto are deleted before the
                    // imp_cad_cond_pgto rows that share the same id_cond_pgto.
                    NewCommand = new DatabaseCommand(this.conSupervisor)
                    {
                        CommandText = sql.ToString()
                    };
                    NewCommand.ExecuteNonQuery();

                    sql = new System.Text.StringBuilder();
                    // The same IN list is built again for the parent table, from the same
                    // _dtExterno rows.
                    sql.Append("delete from imp_cad_cond_pgto where id_cond_pgto in(");
                    for (int i = 0; i < _dtExterno.Rows.Count; i++)
                    {
                        if (i + 1 == _dtExterno.Rows.Count)
                        {
                            sql.Append(_dtExterno.GetRowCell(i, "CODCOND"));
                        }
                        else
                        {
                            sql.Append(_dtExterno.GetRowCell(i, "CODCOND") + ", ");
                        }
                    }
                    sql.Append(")");
                    NewCommand = new DatabaseCommand(this.conSupervisor)
                    {
                        CommandText = sql.ToString()
                    };
                    NewCommand.ExecuteNonQuery();


                }

            }
            catch (Exception Ex)
            {
                // Each delete is its own command, so an error in a later one leaves the earlier
                // deletions done. The exception is not rethrown, so ImportarCondicaoPgto carries
                // on with the read and rebuild.
                Msg.Warning("Não foi possível importar os dados de condição de pagamento." + Ex.Message);
                this.MsgErro = "Não foi possível importar os dados de condição de pagamento." + Ex.ToString();
                this._errorCount++;
            }
        }

        /// <summary>
        /// Runs the payment condition import in three steps. It clears the changed rows, reads the
        /// conditions again and turns each into SQL text, then adds the instalment SQL and sends
        /// everything at once. The counter is zeroed at the start, so _errorCount afterwards holds
        /// only this import's errors.
        /// </summary>
        public void ImportarCondicaoPgto(DateTime dtUltimoImportacaoDado)
        {
            this._errorCount = 0;

            // Runs before the condition rows are read and deletes every instalment row plus the
            // changed conditions. As a result, PreencheDataTableCondicaoPgto normally finds no
            // imp_cad_cond_pgto match, and those rows take the insert path.
            this.TratamentoCondicaoPgto(dtUltimoImportacaoDado); //deleta todos os dados de condições para inserir novamente

            if (PreencheDataTableCondicaoPgto(dtUltimoImportacaoDado))
            {
                // ValidaCondicaoPgto reads the _dtExterno just filled. TratamentoCondicaoPgto had
                // filled the same field with its own query, so that data is replaced before this
                // point.
                var listaSqlCondicoesPgto = ValidaCondicaoPgto();
                List<string> listaSqlCondicoesParcela = new List<string>();
                // Instalments are only gathered when at least one condition statement was built.
                // With none, listaSqlCondicoesParcela stays empty and nothing is sent.
                if (listaSqlCondicoesPgto.Count > 0)
                {
                    // Saves the errors counted so far. For example, 1 error before the call and 2
                    // counted inside it give 2 + 1 = 3 afterwards.
                    int errosCondicaoPgto = this._errorCount;
                    // The instalments use the DtInicio field as their cutoff, not the
                    // dtUltimoImportacaoDado argument of this method.
                    ImportarCondicaoParcela(DtInicio, out listaSqlCondicoesParcela);
                    this._errorCount += errosCondicaoPgto;
                }

                try
                {
                    StringBuilder strSql = new StringBuilder();
                    // Every insert, update and instalment statement goes into one BEGIN…END batch,
                    // sent in a single ExecuteNonQuery. The condition statements come before the
                    // instalment statements.
                    strSql.AppendLine("BEGIN ");
                    if (listaSqlCondicoesPgto.Count > 0)
                        strSql.Append(listaSqlCondicoesPgto.Join(" \n "));
                    if (listaSqlCondicoesParcela.Count > 0)
                        strSql.AppendLine(listaSqlCondicoesParcela.Join(" \n "));
                    strSql.AppendLine("END ");


                    // If no statement was built, the batch is skipped, because a BEGIN…END block
                    // with nothing inside it is not sent.
                    if (listaSqlCondicoesPgto.Count > 0 || listaSqlCondicoesParcela.Count > 0)
                    {
                        var NewCommand = new DatabaseCommand(this.conSupervisor)
                        {
                            CommandText = strSql.ToString()
                        };
                        // This one command runs every condition and instalment statement. An error
                        // anywhere in the batch is reported once by the catch below.
                        NewCommand.ExecuteNonQuery();
                    }
                }
                catch (Exception Ex)
                {
                    Msg.Warning("Não foi possível importar os dados das Condições da Forma de Pagamento." + Ex.Message);
                    this.MsgErro = "Não foi possível importar os dados das Condições da Forma de Pagamento." + Ex.ToString();
                    this._errorCount++;
                }

            }
            else
            {
                // The cause was already counted inside PreencheDataTableCondicaoPgto, so one
                // failure adds 2 to the counter.
                _errorCount++;
            }


        }

        /// <summary>
        /// Reads the active conditions changed at or after the cutoff, left joined to
        /// imp_cad_cond_pgto. Each row carries id_cond, the import table's datahora_alteracao and
        /// the back-office dtalter. The result replaces _dtExterno, and an empty result still
        /// returns true.
        /// </summary>
        private bool PreencheDataTableCondicaoPgto(DateTime dtUltimoImportacaoDado)
        {
            try
            {
                System.Text.StringBuilder sql = new System.Text.StringBuilder();
                // id_cond is -1 when no import row matches, which ValidaCondicaoPgto reads as an
                // insert.
                sql.Append("select c.CODCOND, c.DESCRICAO, isnull(cp.id_cond_pgto,-1) as id_cond, ");
                sql.Append("isnull(cp.datahora_alteracao, '1900-01-01') as datahora_alteracao, ");
                sql.Append("isnull((cast(DTALTER as datetime) + CAST(HRALTER AS DATETIME)), cast('01-01-1900' as datetime)) as dtalter ");
                sql.Append("from CDCONDPGTO c ");
                sql.Append("left join " + this.BdSolusComplemento);
                sql.Append("imp_cad_cond_pgto cp on cp.id_cond_pgto = c.CODCOND where inativo = 'n' and ");
                sql.Append("isnull((cast(DTALTER as datetime) + CAST(HRALTER AS DATETIME)), cast('01-01-1900' as datetime)) >= ");
                sql.Append(dtUltimoImportacaoDado.ToString("yyyyMMdd HH:mm:ss", CultureInfo.InvariantCulture).ToQuoted());
                _dtExterno = null;
                var ds = dbConn.AsDataset(sql.AsString());
                // The condition query uses the same >= cutoff as TratamentoCondicaoPgto. This
                // keeps the deleted set and the rebuilt set the same.
                this._dtExterno = ds.Tables.Count > 0 ? ds.Tables[0] : new DataTable();
                return true;
            }
            catch (Exception Ex)
            {
                Msg.Warning("Não foi possível importar os dados de condição de pagamento." + Ex.Message);
                this.MsgErro = "Não foi possível importar os dados de condição de pagamento." + Ex.ToString();
                this._errorCount++;
                return false;
            }
        }

        /// <summary>
        /// Turns each row of _dtExterno into one SQL text and returns them in row order. Nothing is
        /// run here. Rows whose text could not be built are left out, so the list can be shorter
        /// than the row count, and it is empty when there are no rows.
        /// </summary>
        private List<string> ValidaCondicaoPgto()
        {
            var lstSql = new List<string>();
            // An empty result is not an error here, unlike the keyboard, because having no changed
            // conditions is normal.
            if (!this._dtExterno.IsNull())
            {

                foreach (DataRow dr in this._dtExterno.Rows)
                {
                    // The isnull defaults in the select keep these conversions away from DBNull
                    // values.
                    int codigo = Convert.ToInt32(dr["id_cond"]);
                    DateTime datahoraAlteracao = Convert.ToDateTime(dr["dtalter"]);
                    DateTime datahoraAlteracaoSistemaExterno = Convert.ToDateTime(dr["datahora_alteracao"]);

                    if (codigo == -1) //Inserir
                    {
                        var sqlInsert = this.InserirAtualizarCondicaoPgto(dr, true);
                        if (sqlInsert != "")
                        {
                            lstSql.Add(sqlInsert);
                        }

                    }
                    else
                    {
                        // Uses >=, unlike the keyboard's strict >, so a condition with an equal
                        // timestamp is rewritten again.
                        if (datahoraAlteracao >= datahoraAlteracaoSistemaExterno)
                        {
                            var sqlUpdate = this.InserirAtualizarCondicaoPgto(dr, false);
                            if (sqlUpdate != "")
                            {
                                lstSql.Add(sqlUpdate);
                            }
                        }
                    }
                }
            }
            else
            {
                Msg.Warning("Não foi possível importar os dados de condição de pagamento.");
                this.MsgErro = "Não foi possível importar os dados de condição de pagamento.";
                this._errorCount++;
            }
            return lstSql;
        }

        /// <summary>
        /// Builds the insert or update for one condition with the same parameter filling as a
        /// command that runs, but returns it as text. The update path also removes that condition's
        /// instalments first. Its instalments must therefore come back through the instalment
        /// statements in the same batch.
        /// </summary>
        private string InserirAtualizarCondicaoPgto(DataRow drExt, bool insert)
        {
            string strSql = "";
            try
            {
                string sql;
                if (insert)
                {
                    sql = "insert into imp_cad_cond_pgto (id_empresa, id_cond_pgto, descricao, datahora_insercao, datahora_alteracao) values (@id_empresa, @id_cond_pgto, @descricao, @datahora_insercao, @datahora_alteracao)";
                }
                else
                {
                    //Deleta registros de parcela
                    sql = "delete from imp_cad_cond_pgto_parcela where id_cond_pgto = @id_cond_pgto; ";


                    //Atualiza as informações do registro na tabela principal
                    sql += "update imp_cad_cond_pgto set descricao = @descricao, datahora_alteracao = @datahora_alteracao where  id_cond_pgto= @id_cond_pgto ";

                }

                // The command on conSupervisor is used here only to hold the text and parameters.
                // ExecuteNonQuery is not called on it.
                var NewCommand = new DatabaseCommand(this.conSupervisor)
                {
                    CommandText = sql
                };

                if (insert)
                {
                    NewCommand.Parameters["@id_empresa"] = ID_Empresa;
                    NewCommand.Parameters["@datahora_insercao"] = drExt["dtalter"];
                }

                // CODCOND and dtalter are passed as their raw values, not through AsString() as
                // the keyboard code does.
                NewCommand.Parameters["@id_cond_pgto"] = drExt["CODCOND"];
                NewCommand.Parameters["@descricao"] = drExt["DESCRICAO"].AsString();
                NewCommand.Parameters["@datahora_alteracao"] = drExt["dtalter"];

                // Returns the command as SQL text with its parameters filled in, without running
                // it. The caller runs it later as part of the batch.
                strSql = NewCommand.CompileCommandText();

            }
            catch (Exception Ex)
            {
                Msg.Warning("Não foi possível importar os dados de condição de pagamento." + drExt["CODCOND"].ToString() + ". " + Ex.Message);
                this.MsgErro = "Não foi possível importar os dados de condição de pagamento." + drExt["CODCOND"].ToString() + ". " + Ex.ToString();
                this._errorCount++;
            }
            // On failure this returns an empty string, and ValidaCondicaoPgto leaves that row out
            // of the batch.
            return strSql;

        }


        /// <summary>
        /// Reads the instalments with the given cutoff and returns their SQL text through the out
        /// list. The list is first set to a new empty list, so the caller gets an empty list when
        /// the read fails. In that case one more error is counted.
        /// </summary>
        public void ImportarCondicaoParcela(DateTime dtUltimoImportacaoDado, out List<string> listaSqlCondicoesParcela)
        {
            listaSqlCondicoesParcela = new List<string>();
            // Resets the shared error counter. ImportarCondicaoPgto keeps the errors it counted
            // before this call and adds them back afterwards.
            this._errorCount = 0;
            if (PreencheDataTableCondicaoParcela(dtUltimoImportacaoDado))
            {
                listaSqlCondicoesParcela = ValidaCondicaoParcela();
            }
            else
            {
                _errorCount++;
            }


        }


        #endregion
    }
}
