/*
 * Copies keyboard-layout and payment-condition records, and TEF records passed in as rows, from an
 * external database into imp_cad_* tables on a second connection. Each import follows the same
 * path: a public Importar method resets _errorCount, a Preenche method fills the shared _dtExterno
 * table with source rows changed inside a date window, and a Valida method walks those rows and
 * calls an InserirAtualizar method per row. A row is inserted when the left join found no
 * destination record (id reported as -1), otherwise updated only when the source change time is
 * newer. Per-row failures go to TratarRelatorioErros, and the public method returns false when
 * _errorCount is above zero afterwards.
 */
using System;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using Draberix.Framework.Core;
using Draberix.Framework.Data;
using System.Data;
using Draberix.Framework.IO;
using Draberix.Framework.Log;

namespace Integrador.TiposServico.DBSolusAntigo
{
    public partial class ImportacaoSupervisorPdv
    {
        #region TEF

        /// <summary>
        /// Writes one TEF row from drExt into imp_cad_tef: an insert when insert is true, otherwise
        /// an update of the record whose id_tef equals IDTEF. Any exception is caught and handed to
        /// TratarRelatorioErros, so one bad row does not stop the caller's loop.
        /// </summary>
        private void InserirAtualizarTef(DataRow drExt, bool insert)
        {
            try
            {
                String cmd;
                DatabaseCommand dcm;

                // The insert also stores the company id and the insertion time; the update
                // rewrites only the descriptive fields and the change time.
                if (insert)
                {
                    cmd = @"insert into imp_cad_tef (
                                id_empresa,
                                id_tef,
nome,
servidor_ip,
cod_loja,
msg_pinpad,
							datahora_insercao,
							datahora_alteracao )
                            values (
                                @id_empresa, 
                                @id_tef, 
@nome, 
@servidor_ip, 
@cod_loja, 
@msg_pinpad, 
                                @datahora_insercao,
                                @datahora_alteracao) ";
                }
                else
                {
                    // The update's where clause matches on id_tef alone.
                    cmd = @"update imp_cad_tef set nome = @nome, servidor_ip = @servidor_ip, cod_loja = @cod_loja, msg_pinpad = @msg_pinpad, datahora_alteracao = @datahora_alteracao where  id_tef= @id_tef ";
                }

                // Writes go through _dbConnSolus, while the source rows were read through
                // _dbConnExterno.
                dcm = new DatabaseCommand(_dbConnSolus)
                {
                    CommandText = cmd
                };

                // These two parameters exist only in the insert text, so they are bound only on
                // that branch.
                if (insert)
                {
                    dcm.Parameters["@id_empresa"] = ID_Empresa;
                    dcm.Parameters["@datahora_insercao"] = drExt["dtalter"];
                }

                // The source change time dtalter fills datahora_alteracao on both branches, which
                // is what later runs compare against to decide whether a row changed.
                dcm.Parameters["@id_tef"] = drExt["IDTEF"];
                dcm.Parameters["@nome"] = drExt["DESCRICAO"].AsString();
                dcm.Parameters["@servidor_ip"] = drExt["servidor_ip"].AsString();
                dcm.Parameters["@cod_loja"] = drExt["cod_loja"];
                dcm.Parameters["@msg_pinpad"] = drExt["msg_pinpad"];
                dcm.Parameters["@datahora_alteracao"] = drExt["dtalter"];
                dcm.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                // The code is passed both as the record key and as the last argument, and the
                // description identifies the row in the error report.
                this.TratarRelatorioErros("TEF", drExt["IDTEF"].AsString(), drExt["DESCRICAO"].AsString(), ex, drExt["IDTEF"].AsString());
            }
        }
        #endregion
        #region Importar Teclado
        /// <summary>
        /// Runs the keyboard import for rows changed between the two dates and returns true only if
        /// _errorCount is still zero when validation ends. A query failure is not caught here: the
        /// exception thrown by PreencheDataTableTeclado reaches the caller.
        /// </summary>
        public bool ImportarTeclado(String etapa, DateTime dtUltimoImportacaoDado, DateTime dtUltimoEnvioDado)
        {
            // The counter is reset per import, so errors from an earlier import on the same
            // instance do not fail this one.
            _errorCount = 0;

            // PreencheDataTableTeclado either returns true or throws, so ValidaTeclado always runs
            // after a successful query.
            if (PreencheDataTableTeclado(dtUltimoImportacaoDado, dtUltimoEnvioDado))
                this.ValidaTeclado(etapa);

            // Only errors counted while ValidaTeclado runs can make this false.
            if (_errorCount > 0)
                return false;

            return true;
        }
        /// <summary>
        /// Builds and runs the keyboard query against the external database and stores the result
        /// in _dtExterno for ValidaTeclado. Any failure is rethrown wrapped in a new exception
        /// carrying the original as its inner exception.
        /// </summary>
        private bool PreencheDataTableTeclado(DateTime dtUltimoImportacaoDado, DateTime dtUltimoEnvioDado)
        {
            try
            {
                // Each key column is wrapped as isnull(col, 0) AS col followed by a comma. A NULL
                // key code therefore arrives as 0 and becomes "0" when converted to a string. The
                // trailing comma is why every later fragment continues the select list without
                // adding its own separator.
                string campoFinal = "isnull({0}, 0) AS {0}, ";

                System.Text.StringBuilder sbCmd = new System.Text.StringBuilder();
                sbCmd.Append("select ");
                sbCmd.Append(String.Format(campoFinal, "CODTECLADO"));
                sbCmd.Append(String.Format(campoFinal, "NOMETECLADO"));
                sbCmd.Append(String.Format(campoFinal, "CANCELACUPOM"));
                sbCmd.Append(String.Format(campoFinal, "CANCELAESPECIAL"));
                sbCmd.Append(String.Format(campoFinal, "EXCLUIITEM"));
                sbCmd.Append(String.Format(campoFinal, "ADPROD"));
                sbCmd.Append(String.Format(campoFinal, "ADCLI"));
                sbCmd.Append(String.Format(campoFinal, "BACKSPACE"));
                sbCmd.Append(String.Format(campoFinal, "ESC"));
                sbCmd.Append(String.Format(campoFinal, "ENTER"));
                sbCmd.Append(String.Format(campoFinal, "VEZES"));
                sbCmd.Append(String.Format(campoFinal, "ALT"));
                sbCmd.Append(String.Format(campoFinal, "CTRL"));
                sbCmd.Append(String.Format(campoFinal, "VIRGULA"));
                sbCmd.Append(String.Format(campoFinal, "SETABAIXO"));
                sbCmd.Append(String.Format(campoFinal, "SETACIMA"));
                sbCmd.Append(String.Format(campoFinal, "GERENCIA"));
                sbCmd.Append(String.Format(campoFinal, "CONSPRECO"));
                sbCmd.Append(String.Format(campoFinal, "GAVETA"));
                sbCmd.Append(String.Format(campoFinal, "FECHAPDV"));
                sbCmd.Append(String.Format(campoFinal, "DESCONTO"));
                sbCmd.Append(String.Format(campoFinal, "zero"));
                sbCmd.Append(String.Format(campoFinal, "um"));
                sbCmd.Append(String.Format(campoFinal, "dois"));
                sbCmd.Append(String.Format(campoFinal, "tres"));
                sbCmd.Append(String.Format(campoFinal, "quatro"));
                sbCmd.Append(String.Format(campoFinal, "cinco"));
                sbCmd.Append(String.Format(campoFinal, "seis"));
                sbCmd.Append(String.Format(campoFinal, "sete"));
                sbCmd.Append(String.Format(campoFinal, "oito"));
                sbCmd.Append(String.Format(campoFinal, "nove"));
                sbCmd.Append(String.Format(campoFinal, "DINHEIRO"));
                sbCmd.Append(String.Format(campoFinal, "CHEQUE"));
                sbCmd.Append(String.Format(campoFinal, "CARTAO"));
                sbCmd.Append(String.Format(campoFinal, "TICKET"));
                sbCmd.Append(String.Format(campoFinal, "OUTROS"));
                sbCmd.Append(String.Format(campoFinal, "VENDEDOR"));
                sbCmd.Append(String.Format(campoFinal, "IMPORTARPEDIDO"));
                sbCmd.Append(String.Format(campoFinal, "COMANDA"));
                sbCmd.Append(String.Format(campoFinal, "ADOBS"));
                sbCmd.Append(String.Format(campoFinal, "MONTAITEM"));
                sbCmd.Append(String.Format(campoFinal, "ADDOBSPROD"));
                sbCmd.Append(String.Format(campoFinal, "INFO_CONSUMIDOR"));
                sbCmd.Append(String.Format(campoFinal, "OUTROS_SERVICOS"));
                sbCmd.Append(String.Format(campoFinal, "DOISPONTOS"));
                sbCmd.Append(String.Format(campoFinal, "RECONECTABANCO"));
                sbCmd.Append(String.Format(campoFinal, "CODDESCONTOITEM"));
                sbCmd.Append(String.Format(campoFinal, "ALTERPDV"));
                // The source keeps date and time in separate columns; adding the two datetime
                // casts gives one timestamp. When either part is NULL the sum is NULL and the
                // value falls back to 1900-01-01.
                sbCmd.Append(@"isnull((cast(DTALTER as datetime) + CAST(HRALTER AS DATETIME)), cast('01-01-1900' as datetime)) as dtalter, ");
                // A keyboard that has no destination record gets 1900-01-01 here, which is older
                // than any real change time.
                sbCmd.Append(@"isnull(tec.datahora_alteracao, '1900-01-01') as datahora_alteracao, ");
                // id_teclado is -1 when the left join finds no destination record, and
                // ValidaTeclado uses that value to choose insert over update.
                sbCmd.Append(@"isnull(tec.id_teclado,-1) as id_teclado from CDTECLADO t ");
                // BdSolusComplemento is concatenated directly in front of the table name, so it
                // must already carry whatever qualifier and separator the destination table needs.
                sbCmd.Append(@"left join ").Append(BdSolusComplemento);
                sbCmd.Append(@"imp_cad_teclado tec on tec.id_teclado = t.CODTECLADO where ");
                // Both bounds are inclusive. A row changed exactly at dtUltimoImportacaoDado is
                // selected again on the next run, where ValidaTeclado's time check skips it if
                // nothing changed.
                sbCmd.Append(@"isnull((cast(DTALTER as datetime) + CAST(HRALTER AS DATETIME)), cast('01-01-1900' as datetime)) >= ");
                // The bound is embedded as quoted text in day/month/year hour:minute:second order,
                // not as a parameter.
                sbCmd.Append(dtUltimoImportacaoDado.ToString("dd/MM/yyyy HH:mm:ss").ToQuoted());
                sbCmd.Append(@" and isnull((cast(DTALTER as datetime) + CAST(HRALTER AS DATETIME)), cast('01-01-1900' as datetime)) <= ");
                sbCmd.Append(dtUltimoEnvioDado.ToString("dd/MM/yyyy HH:mm:ss").ToQuoted());

                // _dtExterno is shared by every import in this class, so the previous import's
                // table is dropped before the new query result is stored.
                _dtExterno = null;
                _dtExterno = _dbConnExterno.GetDataTable(sbCmd.AsString());

                return true;
            }
            catch (Exception ex)
            {
                // Rethrowing here means a query error skips validation and leaves _errorCount
                // untouched.
                throw new Exception("Erro na consulta no banco de dados.", ex);
            }
        }

        /// <summary>
        /// Walks the rows loaded into _dtExterno and decides for each one whether to insert, update
        /// or skip. When the table is null it only writes a log line, and that path does not touch
        /// _errorCount.
        /// </summary>
        private void ValidaTeclado(String etapa)
        {
            if (!_dtExterno.IsNull())
            {
                Int32 i = 0;
                Int32 nn = _dtExterno.Rows.Count;
                foreach (DataRow dr in _dtExterno.Rows)
                {
                    i++;
                    // Progress is reported with a 1-based position and the total row count, for
                    // example 1 of 40 up to 40 of 40.
                    this.EditarMsgEtapa(etapa, i, nn);

                    Int32 id_teclado = Draberix.Framework.Core.ConvertType.ToInt32(dr["id_teclado"]);
                    DateTime dtAlter = Draberix.Framework.Core.ConvertType.ToDateTime(dr["dtalter"]);
                    DateTime datahoraAlteracao = Draberix.Framework.Core.ConvertType.ToDateTime(dr["datahora_alteracao"]);

                    // -1 is the sentinel set by the query's isnull on the joined id_teclado.
                    if (id_teclado != -1)
                    {
                        // The comparison is strict, so equal times are skipped. For example, a
                        // source change at 10:00 against a stored 10:00 produces no update, while
                        // 10:05 does. Payment conditions use >= instead.
                        if (dtAlter > datahoraAlteracao)
                        {
                            this.InserirAtualizarTeclado(dr, false);
                        }
                    }
                    else
                    {
                        // A keyboard with no destination record is inserted whatever its change
                        // time.
                        this.InserirAtualizarTeclado(dr, true);
                    }
                }
            }
            else
            {
                // Logged only; the import still reports success unless something else raised
                // _errorCount.
                this.GravaLog("Não foi possível importar teclados.");
            }
        }

        /// <summary>
        /// Writes one keyboard row into imp_cad_teclado, copying every key code as a string. It
        /// inserts when insert is true, and otherwise updates the record whose id_teclado matches
        /// CODTECLADO. Exceptions are reported through TratarRelatorioErros and not rethrown.
        /// </summary>
        private void InserirAtualizarTeclado(DataRow drExt, bool insert)
        {
            try
            {
                String cmd;
                DatabaseCommand dcm;

                // The insert text and the update text must list the same key-code parameters that
                // are bound below; an unbound name in either would make that statement fail for
                // every row.
                if (insert)
                {
                    cmd = @"insert into imp_cad_teclado (
                                id_empresa,
                                id_teclado,
descricao,
cod_canc_cupom_fiscal,
cod_canc_especial,
cod_canc_produto,
cod_adiciona_produto,
cod_adiciona_cliente,
cod_backspace,
cod_esc,
cod_enter,
cod_vezes,
cod_alt,
cod_ctrl,
cod_virgula,
cod_seta_baixo,
cod_seta_cima,
cod_gerencia,
cod_consulta_preco,
cod_gaveta,
cod_fech_pdv,
cod_desconto,
cod_zero,
cod_um,
cod_dois,
cod_tres,
cod_quatro,
cod_cinco,
cod_seis,
cod_sete,
cod_oito,
cod_nove,
cod_forma_pgto_1,
cod_forma_pgto_2,
cod_forma_pgto_3,
cod_forma_pgto_4,
cod_forma_pgto_outros,
cod_solicita_vendedor,
cod_importa_pedido,
cod_comanda,
cod_adiciona_obs,
cod_montagem,
cod_adiciona_obs_produto,
cod_identifica_consumidor,
cod_outros_servicos,
cod_dois_pontos,
cod_reconecta_banco_servidor,
cod_desconto_item,
							datahora_insercao,
							datahora_alteracao,
                            cod_alter_pdv )
                            values (
                                @id_empresa, 
                                @id_teclado, 
@descricao, 
@cod_canc_cupom_fiscal, 
@cod_canc_especial, 
@cod_canc_produto, 
@cod_adiciona_produto, 
@cod_adiciona_cliente, 
@cod_backspace, 
@cod_esc, 
@cod_enter, 
@cod_vezes, 
@cod_alt, 
@cod_ctrl, 
@cod_virgula, 
@cod_seta_baixo, 
@cod_seta_cima, 
@cod_gerencia, 
@cod_consulta_preco, 
@cod_gaveta, 
@cod_fech_pdv, 
@cod_desconto, 
@cod_zero, 
@cod_um, 
@cod_dois, 
@cod_tres, 
@cod_quatro, 
@cod_cinco, 
@cod_seis, 
@cod_sete, 
@cod_oito, 
@cod_nove, 
@cod_forma_pgto_1, 
@cod_forma_pgto_2, 
@cod_forma_pgto_3, 
@cod_forma_pgto_4, 
@cod_forma_pgto_outros, 
@cod_solicita_vendedor, 
@cod_importa_pedido, 
@cod_comanda, 
@cod_adiciona_obs, 
@cod_montagem, 
@cod_adiciona_obs_produto, 
@cod_identifica_consumidor, 
@cod_outros_servicos, 
@cod_dois_pontos, 
@cod_reconecta_banco_servidor, 
@cod_desconto_item, 
                                @datahora_insercao,
                                @datahora_alteracao,
                                @cod_alter_pdv) ";
                }
                else
                {
                    // The update changes every key code, description, change time and
                    // cod_alter_pdv, but not id_empresa or datahora_insercao, and it matches on
                    // id_teclado alone.
                    cmd = @"update imp_cad_teclado set descricao = @descricao, cod_canc_cupom_fiscal = @cod_canc_cupom_fiscal, cod_canc_especial = @cod_canc_especial, cod_canc_produto = @cod_canc_produto, cod_adiciona_produto = @cod_adiciona_produto, cod_adiciona_cliente = @cod_adiciona_cliente, cod_backspace = @cod_backspace, cod_esc = @cod_esc, cod_enter = @cod_enter, cod_vezes = @cod_vezes, cod_alt = @cod_alt, cod_ctrl = @cod_ctrl, cod_virgula = @cod_virgula, cod_seta_baixo = @cod_seta_baixo, cod_seta_cima = @cod_seta_cima, cod_gerencia = @cod_gerencia, cod_consulta_preco = @cod_consulta_preco, cod_gaveta = @cod_gaveta, cod_fech_pdv = @cod_fech_pdv, cod_desconto = @cod_desconto, cod_zero = @cod_zero, cod_um = @cod_um, cod_dois = @cod_dois, cod_tres = @cod_tres, cod_quatro = @cod_quatro, cod_cinco = @cod_cinco, cod_seis = @cod_seis, cod_sete = @cod_sete, cod_oito = @cod_oito, cod_nove = @cod_nove, cod_forma_pgto_1 = @cod_forma_pgto_1, cod_forma_pgto_2 = @cod_forma_pgto_2, cod_forma_pgto_3 = @cod_forma_pgto_3, cod_forma_pgto_4 = @cod_forma_pgto_4, cod_forma_pgto_outros = @cod_forma_pgto_outros, cod_solicita_vendedor = @cod_solicita_vendedor, cod_importa_pedido = @cod_importa_pedido, cod_comanda = @cod_comanda, cod_adiciona_obs = @cod_adiciona_obs, cod_montagem = @cod_montagem, cod_adiciona_obs_produto = @cod_adiciona_obs_produto, cod_identifica_consumidor = @cod_identifica_consumidor, cod_outros_servicos = @cod_outros_servicos, cod_dois_pontos = @cod_dois_pontos, cod_reconecta_banco_servidor = @cod_reconecta_banco_servidor, cod_desconto_item = @cod_desconto_item, datahora_alteracao = @datahora_alteracao, cod_alter_pdv = @cod_alter_pdv where id_teclado = @id_teclado ";
                }

                dcm = new DatabaseCommand(_dbConnSolus)
                {
                    CommandText = cmd
                };

                // Insert-only parameters; on the update branch they are not bound because the
                // statement does not reference them.
                if (insert)
                {
                    dcm.Parameters["@id_empresa"] = ID_Empresa;
                    dcm.Parameters["@datahora_insercao"] = drExt["dtalter"];
                }

                // The source column names differ from the destination ones, so this block is the
                // mapping between them. For example, EXCLUIITEM goes to cod_canc_produto and
                // CONSPRECO to cod_consulta_preco.
                dcm.Parameters["@id_teclado"] = drExt["CODTECLADO"].AsString();
                dcm.Parameters["@descricao"] = drExt["NOMETECLADO"].AsString();
                dcm.Parameters["@cod_canc_cupom_fiscal"] = drExt["CANCELACUPOM"].AsString();
                dcm.Parameters["@cod_canc_especial"] = drExt["CANCELAESPECIAL"].AsString();
                dcm.Parameters["@cod_canc_produto"] = drExt["EXCLUIITEM"].AsString();
                dcm.Parameters["@cod_adiciona_produto"] = drExt["ADPROD"].AsString();
                dcm.Parameters["@cod_adiciona_cliente"] = drExt["ADCLI"].AsString();
                dcm.Parameters["@cod_backspace"] = drExt["BACKSPACE"].AsString();
                dcm.Parameters["@cod_esc"] = drExt["ESC"].AsString();
                dcm.Parameters["@cod_enter"] = drExt["ENTER"].AsString();
                dcm.Parameters["@cod_vezes"] = drExt["VEZES"].AsString();
                dcm.Parameters["@cod_alt"] = drExt["ALT"].AsString();
                dcm.Parameters["@cod_ctrl"] = drExt["CTRL"].AsString();
                dcm.Parameters["@cod_virgula"] = drExt["VIRGULA"].AsString();
                dcm.Parameters["@cod_seta_baixo"] = drExt["SETABAIXO"].AsString();
                dcm.Parameters["@cod_seta_cima"] = drExt["SETACIMA"].AsString();
                dcm.Parameters["@cod_gerencia"] = drExt["GERENCIA"].AsString();
                dcm.Parameters["@cod_consulta_preco"] = drExt["CONSPRECO"].AsString();
                dcm.Parameters["@cod_gaveta"] = drExt["GAVETA"].AsString();
                dcm.Parameters["@cod_fech_pdv"] = drExt["FECHAPDV"].AsString();
                dcm.Parameters["@cod_desconto"] = drExt["DESCONTO"].AsString();
                dcm.Parameters["@cod_zero"] = drExt["zero"].AsString();
                dcm.Parameters["@cod_um"] = drExt["um"].AsString();
                dcm.Parameters["@cod_dois"] = drExt["dois"].AsString();
                dcm.Parameters["@cod_tres"] = drExt["tres"].AsString();
                dcm.Parameters["@cod_quatro"] = drExt["quatro"].AsString();
                dcm.Parameters["@cod_cinco"] = drExt["cinco"].AsString();
                dcm.Parameters["@cod_seis"] = drExt["seis"].AsString();
                dcm.Parameters["@cod_sete"] = drExt["sete"].AsString();
                dcm.Parameters["@cod_oito"] = drExt["oito"].AsString();
                dcm.Parameters["@cod_nove"] = drExt["nove"].AsString();
                // The five payment keys are stored by position: DINHEIRO becomes form 1, CHEQUE 2,
                // CARTAO 3, TICKET 4, and OUTROS the "outros" slot.
                dcm.Parameters["@cod_forma_pgto_1"] = drExt["DINHEIRO"].AsString();
                dcm.Parameters["@cod_forma_pgto_2"] = drExt["CHEQUE"].AsString();
                dcm.Parameters["@cod_forma_pgto_3"] = drExt["CARTAO"].AsString();
                dcm.Parameters["@cod_forma_pgto_4"] = drExt["TICKET"].AsString();
                dcm.Parameters["@cod_forma_pgto_outros"] = drExt["OUTROS"].AsString();
                dcm.Parameters["@cod_solicita_vendedor"] = drExt["VENDEDOR"].AsString();
                dcm.Parameters["@cod_importa_pedido"] = drExt["IMPORTARPEDIDO"].AsString();
                dcm.Parameters["@cod_comanda"] = drExt["COMANDA"].AsString();
                dcm.Parameters["@cod_adiciona_obs"] = drExt["ADOBS"].AsString();
                dcm.Parameters["@cod_montagem"] = drExt["MONTAITEM"].AsString();
                dcm.Parameters["@cod_adiciona_obs_produto"] = drExt["ADDOBSPROD"].AsString();
                dcm.Parameters["@cod_identifica_consumidor"] = drExt["INFO_CONSUMIDOR"].AsString();
                dcm.Parameters["@cod_outros_servicos"] = drExt["OUTROS_SERVICOS"].AsString();
                dcm.Parameters["@cod_dois_pontos"] = drExt["DOISPONTOS"].AsString();
                dcm.Parameters["@cod_reconecta_banco_servidor"] = drExt["RECONECTABANCO"].AsString();
                dcm.Parameters["@cod_desconto_item"] = drExt["CODDESCONTOITEM"].AsString();
                // Here the change time is bound as a string, while the insert time above is bound
                // as the raw value.
                dcm.Parameters["@datahora_alteracao"] = drExt["dtalter"].AsString();
                dcm.Parameters["@cod_alter_pdv"] = drExt["alterpdv"].AsString();
                dcm.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                // The keyboard code and name identify the failed row in the error report.
                this.TratarRelatorioErros("Teclado", drExt["CODTECLADO"].AsString(), drExt["NOMETECLADO"].AsString(), ex, drExt["CODTECLADO"].AsString());
            }
        }
        #endregion
        #region Condicao_Pgto
        /// <summary>
        /// Removes destination payment-condition data for every code that is no longer active in
        /// the source CDCONDPGTO. It clears imp_cad_cond_pgto_parcela, then
        /// imp_cad_forma_cond_pgto, then imp_cad_cond_pgto, each with the same not-in list. Errors
        /// are only logged: they are neither counted nor rethrown, and the import continues.
        /// </summary>
        private void TratamentoCondicaoPgto()
        {
            try
            {
                System.Text.StringBuilder sbCmd = new System.Text.StringBuilder();
                // Only rows with inativo = 'n' count as active, so codes that are inactive or
                // deleted in the source are the ones removed.
                sbCmd.Append(@"select CODCOND from CDCONDPGTO where inativo = 'n'");
                this._dtExterno = null;
                this._dtExterno = this._dbConnExterno.GetDataTable(sbCmd.AsString());
                // With no active codes the deletes are skipped entirely, so an empty source table
                // leaves the destination untouched instead of producing an empty "not in ()" list.
                if (_dtExterno.Rows.Count > 0)
                {
                    sbCmd = new System.Text.StringBuilder();
                    // The delete statements do not filter by company; they compare id_cond_pgto
                    // against the active codes only.
                    sbCmd.Append(@"delete from imp_cad_cond_pgto_parcela where id_cond_pgto not in(");
                    for (int i = 0; i < _dtExterno.Rows.Count; i++)
                    {
                        // A comma is appended after every code except the last. For example, codes
                        // 3, 7 and 12 produce "not in(3, 7, 12)".
                        if (i + 1 == _dtExterno.Rows.Count)
                        {
                            sbCmd.Append(Draberix.Framework.Core.ConvertType.ToInt32(_dtExterno.GetRowCell(i, "CODCOND")));
                        }
                        else
                        {
                            sbCmd.Append(Draberix.Framework.Core.ConvertType.ToInt32(_dtExterno.GetRowCell(i, "CODCOND")) + ", ");
                        }
                    }
                    sbCmd.Append(@")");
                    DatabaseCommand dcm = new DatabaseCommand(this._dbConnSolus)
                    {
                        CommandText = sbCmd.ToString()
                    };
                    // Each delete runs as its own command, so a failure in a later one leaves the
                    // earlier deletes already executed.
                    dcm.ExecuteNonQuery();
                    sbCmd = new System.Text.StringBuilder();
                    // The same code list is rebuilt for the second table from the same _dtExterno
                    // rows.
                    sbCmd.Append(@"delete from imp_cad_forma_cond_pgto where id_cond_pgto not in(");
                    for (int i = 0; i < _dtExterno.Rows.Count; i++)
                    {
                        if (i + 1 == _dtExterno.Rows.Count)
                        {
                            sbCmd.Append(Draberix.Framework.Core.ConvertType.ToInt32(_dtExterno.GetRowCell(i, "CODCOND")));
                        }
                        else
                        {
                            sbCmd.Append(Draberix.Framework.Core.ConvertType.ToInt32(_dtExterno.GetRowCell(i, "CODCOND")) + ", ");
                        }
                    }
                    sbCmd.Append(@")");
                    dcm = new DatabaseCommand(this._dbConnSolus)
                    {
                        CommandText = sbCmd.ToString()
                    };
                    dcm.ExecuteNonQuery();
                    sbCmd = new System.Text.StringBuilder();
                    // imp_cad_cond_pgto is cleared after the two tables that reference condition
                    // ids by id_cond_pgto.
                    sbCmd.Append(@"delete from imp_cad_cond_pgto where id_cond_pgto not in(");
                    for (int i = 0; i < _dtExterno.Rows.Count; i++)
                    {
                        if (i + 1 == _dtExterno.Rows.Count)
                        {
                            sbCmd.Append(Draberix.Framework.Core.ConvertType.ToInt32(_dtExterno.GetRowCell(i, "CODCOND")));
                        }
                        else
                        {
                            sbCmd.Append(Draberix.Framework.Core.ConvertType.ToInt32(_dtExterno.GetRowCell(i, "CODCOND")) + ", ");
                        }
                    }
                    sbCmd.Append(@")");
                    dcm = new DatabaseCommand(this._dbConnSolus)
                    {
                        CommandText = sbCmd.ToString()
                    };
                    dcm.ExecuteNonQuery();
                }
            }
            catch (Exception ex)
            {
                // The exception text is appended to the log message.
                this.GravaLog("Erro na consulta no banco de dados." + ex);
            }
        }
        /// <summary>
        /// Runs the payment-condition import: first the cleanup of inactive codes, then the
        /// windowed query and per-row validation. It returns false if _errorCount is above zero
        /// afterwards.
        /// </summary>
        public bool ImportarCondicaoPgto(String etapa, DateTime dtUltimoImportacaoDado, DateTime dtUltimoEnvioDado)
        {
            this._errorCount = 0;
            // This must come before PreencheDataTableCondicaoPgto, because both write _dtExterno.
            // In the reverse order, validation would see the single-column CODCOND table instead
            // of the full query.
            TratamentoCondicaoPgto();
            // As with keyboards, the fill method returns true or throws, so validation runs
            // whenever the query succeeds.
            if (PreencheDataTableCondicaoPgto(dtUltimoImportacaoDado, dtUltimoEnvioDado))
                this.ValidaCondicaoPgto(etapa);
            if (this._errorCount > 0)
                return false;
            return true;
        }
        /// <summary>
        /// Loads active payment conditions changed inside the date window, together with the joined
        /// destination id and change time, into _dtExterno. Failures are wrapped and rethrown.
        /// </summary>
        private bool PreencheDataTableCondicaoPgto(DateTime dtUltimoImportacaoDado, DateTime dtUltimoEnvioDado)
        {
            try
            {
                System.Text.StringBuilder sbCmd = new System.Text.StringBuilder();
                // id_cond is -1 when no destination record exists, and ValidaCondicaoPgto uses
                // that value to pick insert.
                sbCmd.Append(@"select c.CODCOND, c.DESCRICAO, isnull(cp.id_cond_pgto,-1) as id_cond, ");
                sbCmd.Append(@"isnull(cp.datahora_alteracao, '1900-01-01') as datahora_alteracao, ");
                sbCmd.Append(@"isnull((cast(DTALTER as datetime) + CAST(HRALTER AS DATETIME)), cast('01-01-1900' as datetime)) as dtalter "); 
                sbCmd.Append(@"from CDCONDPGTO c ");
                sbCmd.Append(@"left join ").Append(this.BdSolusComplemento);
                // The active filter repeats the one used in TratamentoCondicaoPgto, so only
                // conditions kept by that cleanup are imported.
                sbCmd.Append(@"imp_cad_cond_pgto cp on cp.id_cond_pgto = c.CODCOND where inativo = 'n' and ");
                sbCmd.Append(@"isnull((cast(DTALTER as datetime) + CAST(HRALTER AS DATETIME)), cast('01-01-1900' as datetime)) >= ");
                sbCmd.Append(dtUltimoImportacaoDado.ToString("dd/MM/yyyy HH:mm:ss").ToQuoted());
                sbCmd.Append(@" and isnull((cast(DTALTER as datetime) + CAST(HRALTER AS DATETIME)), cast('01-01-1900' as datetime)) <= ");
                sbCmd.Append(dtUltimoEnvioDado.ToString("dd/MM/yyyy HH:mm:ss").ToQuoted());
                this._dtExterno = null;
                this._dtExterno = this._dbConnExterno.GetDataTable(sbCmd.AsString());
                return true;
            }
            catch (Exception ex)
            {
                throw new Exception("Erro na consulta no banco de dados.", ex);
            }
        }
        /// <summary>
        /// Same walk as ValidaTeclado over _dtExterno, deciding insert, update or skip per payment
        /// condition. A null table is only logged.
        /// </summary>
        private void ValidaCondicaoPgto(String etapa)
        {
            if (!this._dtExterno.IsNull())
            {
                Int32 i = 0;
                Int32 nn = this._dtExterno.Rows.Count;
                foreach (DataRow dr in this._dtExterno.Rows)
                {
                    i++;
                    this.EditarMsgEtapa(etapa, i, nn);
                    Int32 id_cond = Draberix.Framework.Core.ConvertType.ToInt32(dr["id_cond"]);
                    DateTime dtAlter = Draberix.Framework.Core.ConvertType.ToDateTime(dr["dtalter"]);
                    DateTime datahoraAlteracao = Draberix.Framework.Core.ConvertType.ToDateTime(dr["datahora_alteracao"]);
                    // -1 is the sentinel from the isnull on the joined id_cond_pgto.
                    if (id_cond != -1)
                    {
                        // Unlike keyboards this is >=, so a condition whose source time equals the
                        // stored time is still updated. That update also runs the installment
                        // delete in InserirAtualizarCondicaoPgto.
                        if (dtAlter >= datahoraAlteracao)
                        {
                            this.InserirAtualizarCondicaoPgto(dr, false);
                        }
                    }
                    else
                    {
                        this.InserirAtualizarCondicaoPgto(dr, true);
                    }
                }
            }
            else
            {
                this.GravaLog("Não foi possível importar o cadastro de condições de pagamento.");
            }
        }
        /// <summary>
        /// Inserts a payment condition into imp_cad_cond_pgto, or on the update branch deletes that
        /// condition's rows in imp_cad_cond_pgto_parcela and then updates its description and
        /// change time. Exceptions are reported through TratarRelatorioErros.
        /// </summary>
        private void InserirAtualizarCondicaoPgto(DataRow drExt, bool insert)
        {
            try
            {
                String cmd;
                DatabaseCommand dcm;

                if (insert)
                {
                    cmd = @"insert into imp_cad_cond_pgto (
                                id_empresa,
                                id_cond_pgto,
                                                    descricao,
							datahora_insercao,
							datahora_alteracao )
                            values (@id_empresa,
                                @id_cond_pgto, 
                                                    @descricao, 
                                @datahora_insercao,
                                @datahora_alteracao) ";
                }
                else
                {
                    // Two statements are sent in one command text: the installment delete and the
                    // update. Both run through the single ExecuteNonQuery below.
                    cmd = @"delete from imp_cad_cond_pgto_parcela where id_cond_pgto = @id_cond ";
                    cmd += @"update imp_cad_cond_pgto set descricao = @descricao, datahora_alteracao = @datahora_alteracao where  id_cond_pgto= @id_cond_pgto ";
                }

                dcm = new DatabaseCommand(_dbConnSolus)
                {
                    CommandText = cmd
                };

                // Each branch binds only the extra parameter its own statement text uses.
                if (insert)
                {
                    dcm.Parameters["@id_empresa"] = ID_Empresa;
                    dcm.Parameters["@datahora_insercao"] = drExt["dtalter"];
                }
                else
                {
                    // id_cond comes from the joined destination row, so on this branch it equals
                    // CODCOND, and it selects the installments to delete.
                    dcm.Parameters["@id_cond"] = drExt["id_cond"];
                }

                // CODCOND is the key on both branches: the inserted id, or the record matched by
                // the update.
                dcm.Parameters["@id_cond_pgto"] = drExt["CODCOND"];
                dcm.Parameters["@descricao"] = drExt["DESCRICAO"].AsString();
                dcm.Parameters["@datahora_alteracao"] = drExt["dtalter"];
                dcm.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                // The condition code and description identify the failed row in the error report.
                this.TratarRelatorioErros("Condição de Pagamento", drExt["CODCOND"].AsString(), drExt["DESCRICAO"].AsString(), ex, drExt["CODCOND"].AsString());
            }
        }
        #endregion
        #region CondicaoParcela
        /// <summary>
        /// Runs the installment import through PreencheDataTableCondicaoParcela and
        /// ValidaCondicaoParcela, with the same reset-and-check of _errorCount as the other
        /// imports.
        /// </summary>
        public bool ImportarCondicaoParcela(String etapa, DateTime dtUltimoImportacaoDado, DateTime dtUltimoEnvioDado)
        {

            _errorCount = 0;

            // The fill result decides whether validation runs, and the return value reflects only
            // errors counted after the reset above.
            if (PreencheDataTableCondicaoParcela(dtUltimoImportacaoDado, dtUltimoEnvioDado))
                this.ValidaCondicaoParcela(etapa);

            if (_errorCount > 0)
                return false;

            return true;
        }
        #endregion
    }
}
