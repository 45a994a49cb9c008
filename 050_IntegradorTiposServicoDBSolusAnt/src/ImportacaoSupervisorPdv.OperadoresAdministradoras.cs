/*
 * Copies cashier operators and card administrators from an external database into the local
 * imp_cad_* tables, and sets the TEF flag on local payment forms. Each public Importar* method
 * resets _errorCount, runs its steps in a fixed order and returns true only when the counter is
 * still zero at the end. The steps share the _dtExterno field. The prune step (Tratamento*) fills
 * it with active codes, and the fill step (PreencheDataTable*) then replaces it with the rows that
 * the validate step (Valida*) walks, so the three must run in that order. For each row, a -1 id
 * from a left join means the record is new and is inserted. Otherwise it is updated only when the
 * source change time is later than the stored one.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Data;

using System.Data.SqlClient;

using Draberix.Framework.Data;
using System.Windows.Forms;
using Draberix.Framework.Windows;
using Draberix.Framework.IO;
using Draberix.Framework.Handling;
using Draberix.Framework.Core;
using Draberix.Framework.Windows.Management;
using Draberix.Framework.Log;
using Draberix.Class;

namespace Integrador.TiposServico.DBSolusAntigo {
    public partial class ImportacaoSupervisorPdv {
        /// <summary>
        /// Builds either an insert or an update on imp_cad_vendedor from one source row, then binds
        /// the shared columns from CODVENDEDOR, COMISSAO, nome, sexo, SENHA and dtalter. Any
        /// exception is caught and passed to TratarRelatorioErros, so a failing row does not
        /// propagate to the caller.
        /// </summary>
        private void InserirAtualizarVendedor(DataRow drExt, bool insert) {
            try {
                String cmdText;
                if (insert) {
                    cmdText = "insert into imp_cad_vendedor (" +
                                                "id_empresa, " +
                                                "id_vendedor, " +
                                                "senha, " +
                                                "perc_comissao, " +
                                                "datahora_insercao, " +
                                                "datahora_alteracao, " +
                                                "nome, " +
                                                "sexo) " +
                                            "values (" +
                                                "@id_empresa, " +
                                                "@id_vendedor, " +
                                                "@senha, " +
                                                "@perc_comissao, " +
                                                "@datahora_insercao, " +
                                                "@datahora_alteracao, " +
                                                "@nome, " +
                                                "@sexo)";
                } else {
                    // The update matches on id_vendedor and writes that same value back. It leaves
                    // id_empresa and datahora_insercao as stored, so the first insertion time is
                    // kept.
                    cmdText = "update imp_cad_vendedor set " +
                                                "id_vendedor = @id_vendedor, " +
                                                "senha = @senha, " +
                                                "perc_comissao = @perc_comissao, " +
                                                "datahora_alteracao = @datahora_alteracao, " +
                                                "nome = @nome, " +
                                                "sexo = @sexo " +
                            "where id_vendedor = @id_vendedor ";
                }

                DatabaseCommand dbCmd = new DatabaseCommand(_dbConnSolus) {
                    CommandText = cmdText
                };

                // These two parameters exist only in the insert text, so they are bound only on
                // the insert path.
                if (insert) {
                    dbCmd.Parameters["@id_empresa"] = this.ID_Empresa;
                    dbCmd.Parameters["@datahora_insercao"] = drExt["dtalter"];
                }

                dbCmd.Parameters["@id_vendedor"] = drExt["CODVENDEDOR"];
                dbCmd.Parameters["@perc_comissao"] = drExt["COMISSAO"];
                dbCmd.Parameters["@nome"] = drExt["nome"];
                dbCmd.Parameters["@sexo"] = drExt["sexo"];
                dbCmd.Parameters["@senha"] = drExt["SENHA"];
                // dtalter is the source's own change time. It is stored as the change stamp and,
                // on insert, also as the insertion stamp, so the local clock is never used.
                dbCmd.Parameters["@datahora_alteracao"] = drExt["dtalter"];
                dbCmd.ExecuteNonQuery();
            } catch (Exception ex) {
                // The row's CODVENDEDOR goes to the error report twice, once as the identifier and
                // once as the key.
                TratarRelatorioErros("Vendedor", drExt["CODVENDEDOR"].AsString(), "Vendedor", ex, drExt["CODVENDEDOR"].AsString());
            }
        }

        /// <summary>
        /// Deletes from local imp_cad_operador_caixa every operator whose id is not among the
        /// active (inativo = 'n') CODOPER codes of the external CDOPERADORES. For example, active
        /// codes 3, 7 and 12 give "delete from imp_cad_operador_caixa where id_operador not in(3,
        /// 7, 12)". When there are no active codes the delete is skipped entirely, which also
        /// avoids sending an empty "not in()" list. Errors are written to the log and swallowed, so
        /// the import goes on.
        /// </summary>
        private void TratamentoImportarOperador() {
            try {
                StringBuilder cmdText = new StringBuilder();
                cmdText.Append("select CODOPER from CDOPERADORES where inativo = 'n'");

                // This overwrites the shared _dtExterno. PreencheDataTableOperadores replaces it
                // again, so this step must come before that one.
                _dtExterno = null;
                _dtExterno = _dbConnExterno.GetDataTable(cmdText.AsString());

                if (_dtExterno.Rows.Count > 0) {
                    cmdText = new StringBuilder();
                    cmdText.Append("delete from imp_cad_operador_caixa where id_operador not in(");
                    // Joins the codes with ", " and leaves no separator after the last code, so
                    // the list closes cleanly at the ")" added below.
                    for (int i = 0; i < _dtExterno.Rows.Count; i++) {
                        if (i + 1 == _dtExterno.Rows.Count) {
                            cmdText.Append(_dtExterno.GetRowCell(i, "CODOPER"));
                        } else {
                            cmdText.Append(_dtExterno.GetRowCell(i, "CODOPER") + ", ");
                        }
                    }

                    cmdText.Append(")");
                    // The codes come from _dbConnExterno, but the delete runs on _dbConnSolus, the
                    // local side.
                    DatabaseCommand dbCmd = new DatabaseCommand(_dbConnSolus) { CommandText = cmdText.ToString() };
                    dbCmd.ExecuteNonQuery();
                }
            } catch (Exception ex) {
                this.GravaLog("Erro na consulta no banco de dados." + ex);
            }
        }

        /// <summary>
        /// Runs prune, fill and validate in that order, after setting the error counter to zero. It
        /// returns false if any error was counted by the end.
        /// </summary>
        public bool ImportarOperadores(string etapa, DateTime dtUltimoImportacaoDado, DateTime dtUltimoEnvioDado) {
            _errorCount = 0;

            TratamentoImportarOperador();
            // PreencheDataTableOperadores either returns true or throws. Its exception is not
            // caught here, so a failed query reaches the caller of ImportarOperadores instead of
            // returning false.
            if (PreencheDataTableOperadores(dtUltimoImportacaoDado, dtUltimoEnvioDado)) {
                ValidaOperadores(etapa);
            }

            if (_errorCount > 0) {
                return false;
            } else {
                return true;
            }
        }
        /// <summary>
        /// Reads active operators changed inside the given window and left-joins the local
        /// imp_cad_operador_caixa (its name prefixed by BdSolusComplemento) on the operator code. A
        /// missing local row gives id_oper -1 and a stored change time of 1900-01-01, so
        /// ValidaOperadores inserts the row. The result replaces _dtExterno.
        /// </summary>
        private bool PreencheDataTableOperadores(DateTime dtUltimoImportacaoDado, DateTime dtUltimoEnvioDado) {
            try {
                StringBuilder cmdText = new StringBuilder();

                cmdText.Append("select v.NOME, isnull(op.id_operador, -1) as id_oper, v.CODOPER, v.SENHA, ");
                cmdText.Append("isnull(op.datahora_alteracao, '1900-01-01') as datahora_alteracao, ");
                // Each S/N permission is turned into the text 'True' or 'False'. These CASE
                // expressions have no ELSE, so any other value, null included, comes back as null.
                cmdText.Append("case when v.FECHAPDV='N' then 'False' when v.FECHAPDV='S' then 'True' end as fecha_pdv, ");
                cmdText.Append("case when v.FECHAMENTODIA='N' then 'False' when v.FECHAMENTODIA='S' then 'True' end as fecha_dia, ");
                cmdText.Append("case when v.CANCELAITEM='N' then 'False' when v.CANCELAITEM='S' then 'True' end as canc_item, ");
                cmdText.Append("case when v.CANCELACUPOM='N' then 'False' when v.CANCELACUPOM='S' then 'True' end as canc_cupom, ");
                cmdText.Append("case when v.CANCELAESPECIAL='N' then 'False' when v.CANCELAESPECIAL='S' then 'True' end as canc_espec, ");
                cmdText.Append("case when v.ABREGAVETA='N' then 'False' when v.ABREGAVETA='S' then 'True' end as gaveta, ");
                // LIBERADESCONTO is the source for both apl_desc and lib_desc.
                cmdText.Append("case when v.LIBERADESCONTO='N' then 'False' when v.LIBERADESCONTO='S' then 'True' end as apl_desc, ");
                cmdText.Append("case when v.LIBERADESCONTO='N' then 'False' when v.LIBERADESCONTO='S' then 'True' end as lib_desc, ");
                cmdText.Append("case when v.LIBERACLIENTE='N' then 'False' when v.LIBERACLIENTE='S' then 'True' end as lib_cli, ");
                cmdText.Append("case when v.GERENCIA='N' then 'False' when v.GERENCIA='S' then 'True' end as gerencia, ");
                cmdText.Append("case when v.OUTROS_SERVICOS='N' then 'False' when v.OUTROS_SERVICOS='S' then 'True' end as outros, ");
                cmdText.Append("case when v.CONSULTA_MAPA_MESAS='N' then 'False' when v.CONSULTA_MAPA_MESAS='S' then 'True' end as mapa_mesa, ");
                cmdText.Append("case when v.CANCELACOMANDA='N' then 'False' when v.CANCELACOMANDA='S' then 'True' end as canc_com, ");
                cmdText.Append("case when v.TRANSFERECOMANDA='N' then 'False' when v.TRANSFERECOMANDA='S' then 'True' end as trans_com, ");
                cmdText.Append("case when v.CANCELAR_ITEM_COMANDA='N' then 'False' when v.CANCELAR_ITEM_COMANDA='S' then 'True' end as canc_item_com, ");
                cmdText.Append("case when v.BLOQUEAR_COMANDA='N' then 'False' when v.BLOQUEAR_COMANDA='S' then 'True' end as bloq_com, ");
                cmdText.Append("case when v.SAIR_COMANDA='N' then 'False' when v.SAIR_COMANDA='S' then 'True' end as sair_com,");
                cmdText.Append("case when v.ALTERPDV='N' then 'False' when v.ALTERPDV='S' then 'True' end as alter_pdv,");
                // Builds one timestamp from the day of DTALTER and the time of HRALTER. DATEDIFF
                // counts the days since 1900-01-01, and DATEADD adds that count to HRALTER cast to
                // datetime2, which sits on the base day. For example, day 45 with 14:30 gives
                // 14:30 on day 45. If either part is null, the 1900-01-01 fallback is used.
                cmdText.Append("isnull(DATEADD(day, DATEDIFF(day,'19000101',v.DTALTER), CAST(v.HRALTER AS DATETIME2(7))),cast('01-01-1900' as datetime)) as dtalter ");
                cmdText.Append("from CDOPERADORES v ");
                cmdText.Append("left join ");
                cmdText.Append(BdSolusComplemento);
                // Only active operators are read, and the change time must lie inside the window,
                // with both ends included.
                cmdText.Append("imp_cad_operador_caixa op on op.id_operador = v.CODOPER where v.inativo = 'n' and ");
                cmdText.Append("isnull(DATEADD(day, DATEDIFF(day,'19000101',v.DTALTER), CAST(v.HRALTER AS DATETIME2(7))),cast('01-01-1900' as datetime)) >= ");
                // The window bounds go into the query text as quoted day-first literals, so the
                // comparison relies on the server reading that form as a date.
                cmdText.Append(dtUltimoImportacaoDado.ToString("dd/MM/yyyy HH:mm:ss").ToQuoted());
                cmdText.Append(" and isnull(DATEADD(day, DATEDIFF(day,'19000101',v.DTALTER), CAST(v.HRALTER AS DATETIME2(7))),cast('01-01-1900' as datetime)) <= ");
                cmdText.Append(dtUltimoEnvioDado.ToString("dd/MM/yyyy HH:mm:ss").ToQuoted());

                _dtExterno = null;
                _dtExterno = _dbConnExterno.GetDataTable(cmdText.AsString());
                return true;
            } catch (Exception ex) {
                // The query error is wrapped and rethrown, with the original as the inner
                // exception.
                throw new Exception("Erro na consulta no banco de dados.", ex);
            }
        }
        /// <summary>
        /// Walks the rows loaded by PreencheDataTableOperadores. A row with id_oper -1 is inserted.
        /// Otherwise it is updated only when the source dtalter is strictly later than the stored
        /// datahora_alteracao. For example, stored 10:00 and source 10:00 is skipped, while source
        /// 10:05 is updated. A null table is only logged.
        /// </summary>
        private void ValidaOperadores(string etapa) {
            if (!_dtExterno.IsNull()) {
                int cont = 0;
                int tot = _dtExterno.Rows.Count;
                foreach (DataRow drExt in _dtExterno.Rows) {
                    cont++;
                    // Reports progress as the position and the total, for example 3 of 40, before
                    // the row is handled.
                    EditarMsgEtapa(etapa, cont, tot);
                    int idOper = ConvertType.ToInt32(drExt["id_oper"]);
                    DateTime dtAltera = ConvertType.ToDateTime(drExt["dtalter"]);
                    DateTime dtAlteraSolus = ConvertType.ToDateTime(drExt["datahora_alteracao"]);

                    if (idOper != -1) {
                        if (dtAltera > dtAlteraSolus) {
                            InserirAtualizarOperador(drExt, false);
                        }
                    } else {
                        InserirAtualizarOperador(drExt, true);
                    }
                }
            } else {
                this.GravaLog("Não foi possível importar o cadastro de operadores de caixa.");
            }
        }
        /// <summary>
        /// Inserts or updates one row of imp_cad_operador_caixa from a row built by
        /// PreencheDataTableOperadores. On insert the company id and the insertion stamp are added.
        /// Any exception is caught and reported per operator code, so the loop in ValidaOperadores
        /// goes on with the next row.
        /// </summary>
        private void InserirAtualizarOperador(DataRow drExt, bool insert) {
            try {
                String cmdText;
                if (insert) {
                    cmdText = "insert into imp_cad_operador_caixa (" +
                                                "id_empresa, " +
                                                "id_operador, " +
                                                "nome, " +
                                                "senha, " +
                                                "permite_fech_pdv, " +
                                                "permite_fech_dia," +
                                                "permite_canc_item, " +
                                                "permite_canc_cupom_fiscal, " +
                                                "permite_canc_especial, " +
                                                "permite_abertura_gaveta, " +
                                                "permite_aplica_desconto, " +
                                                "permite_desconto_item, " +
                                                "permite_libera_desconto, " +
                                                "permite_libera_cliente, " +
                                                "permite_acesso_gerencia, " +
                                                "permite_outros_servicos, " +
                                                "permite_abrir_mapa_mesa," +
                                                "permite_cancelar_mesa, " +
                                                "permite_transferir_mesa," +
                                                "permite_cancelar_item_mesa, " +
                                                "permite_bloquear_mesa, " +
                                                "permite_sair_mesa, " +
                                                "datahora_insercao, " +
                                                "datahora_alteracao, " +
                                                "permite_alter_pdv) " +
                                            "values (" +
                                                "@id_empresa, " +
                                                "@id_operador, " +
                                                "@nome, " +
                                                "@senha, " +
                                                "@permite_fech_pdv, " +
                                                "@permite_fech_dia, " +
                                                "@permite_canc_item, " +
                                                "@permite_canc_cupom_fiscal, " +
                                                "@permite_canc_especial, " +
                                                "@permite_abertura_gaveta, " +
                                                "@permite_aplica_desconto, " +
                                                "@permite_desconto_item, " +
                                                "@permite_libera_desconto, " +
                                                "@permite_libera_cliente, " +
                                                "@permite_acesso_gerencia, " +
                                                "@permite_outros_servicos, " +
                                                "@permite_abrir_mapa_mesa, " +
                                                "@permite_cancelar_mesa, " +
                                                "@permite_transferir_mesa, " +
                                                "@permite_cancelar_item_mesa, " +
                                                "@permite_bloquear_mesa, " +
                                                "@permite_sair_mesa, " +
                                                "@datahora_insercao, " +
                                                "@datahora_alteracao, " +
                                                "@permite_alter_pdv)";
                } else {
                    // The update matches on id_operador and never changes id_empresa or
                    // datahora_insercao.
                    cmdText = "update imp_cad_operador_caixa set " +
                                                "senha = @senha, " +
                                                "nome = @nome, " +
                                                "permite_fech_pdv = @permite_fech_pdv, " +
                                                "permite_fech_dia = @permite_fech_dia, " +
                                                "permite_canc_item = @permite_canc_item, " +
                                                "permite_canc_cupom_fiscal = @permite_canc_cupom_fiscal, " +
                                                "permite_canc_especial = @permite_canc_especial, " +
                                                "permite_abertura_gaveta = @permite_abertura_gaveta, " +
                                                "permite_aplica_desconto = @permite_aplica_desconto, " +
                                                "permite_desconto_item = @permite_desconto_item, " +
                                                "permite_libera_desconto = @permite_libera_desconto, " +
                                                "permite_libera_cliente = @permite_libera_cliente, " +
                                                "permite_acesso_gerencia = @permite_acesso_gerencia, " +
                                                "permite_outros_servicos = @permite_outros_servicos , " +
                                                "permite_abrir_mapa_mesa = @permite_abrir_mapa_mesa, " +
                                                "permite_cancelar_mesa = @permite_cancelar_mesa, " +
                                                "permite_transferir_mesa = @permite_transferir_mesa, " +
                                                "permite_cancelar_item_mesa = @permite_cancelar_item_mesa, " +
                                                "permite_bloquear_mesa = @permite_bloquear_mesa, " +
                                                "permite_sair_mesa = @permite_sair_mesa, " +
                                                "datahora_alteracao = @datahora_alteracao, " +
                                                "permite_alter_pdv = @permite_alter_pdv " +
                            "where id_operador = @id_operador ";
                }

                DatabaseCommand dbCmd = new DatabaseCommand(_dbConnSolus) {
                    CommandText = cmdText
                };

                if (insert) {
                    dbCmd.Parameters["@id_empresa"] = this.ID_Empresa;
                    dbCmd.Parameters["@datahora_insercao"] = drExt["dtalter"];
                }

                // Plain values are passed as text. Each permission goes from its 'True'/'False'
                // text to a bool through ToBool and then back to text through AsString.
                dbCmd.Parameters["@id_operador"] = drExt["CODOPER"].AsString();
                dbCmd.Parameters["@senha"] = drExt["SENHA"].AsString();
                dbCmd.Parameters["@nome"] = drExt["nome"].AsString();
                dbCmd.Parameters["@permite_fech_pdv"] = drExt["fecha_pdv"].ToBool().AsString();
                dbCmd.Parameters["@permite_fech_dia"] = drExt["fecha_dia"].ToBool().AsString();
                dbCmd.Parameters["@permite_canc_item"] = drExt["canc_item"].ToBool().AsString();
                dbCmd.Parameters["@permite_canc_cupom_fiscal"] = drExt["canc_cupom"].ToBool().AsString();
                dbCmd.Parameters["@permite_canc_especial"] = drExt["canc_espec"].ToBool().AsString();
                dbCmd.Parameters["@permite_abertura_gaveta"] = drExt["gaveta"].ToBool().AsString();
                dbCmd.Parameters["@permite_aplica_desconto"] = drExt["apl_desc"].ToBool().AsString();
                // apl_desc feeds both permite_aplica_desconto and permite_desconto_item.
                dbCmd.Parameters["@permite_desconto_item"] = drExt["apl_desc"].ToBool().AsString();
                dbCmd.Parameters["@permite_libera_desconto"] = drExt["lib_desc"].ToBool().AsString();
                dbCmd.Parameters["@permite_libera_cliente"] = drExt["lib_cli"].ToBool().AsString();
                dbCmd.Parameters["@permite_acesso_gerencia"] = drExt["gerencia"].ToBool().AsString();
                dbCmd.Parameters["@permite_outros_servicos"] = drExt["outros"].ToBool().AsString();
                dbCmd.Parameters["@permite_abrir_mapa_mesa"] = drExt["mapa_mesa"].ToBool().AsString();
                dbCmd.Parameters["@permite_cancelar_mesa"] = drExt["canc_com"].ToBool().AsString();
                dbCmd.Parameters["@permite_transferir_mesa"] = drExt["trans_com"].ToBool().AsString();
                dbCmd.Parameters["@permite_cancelar_item_mesa"] = drExt["canc_item_com"].ToBool().AsString();
                dbCmd.Parameters["@permite_bloquear_mesa"] = drExt["bloq_com"].ToBool().AsString();
                dbCmd.Parameters["@permite_sair_mesa"] = drExt["sair_com"].ToBool().AsString();
                dbCmd.Parameters["@datahora_alteracao"] = drExt["dtalter"].AsString();
                // alter_pdv is passed as its raw text, without the ToBool step used for the other
                // flags.
                dbCmd.Parameters["@permite_alter_pdv"] = drExt["alter_pdv"].AsString();
                dbCmd.ExecuteNonQuery();
            } catch (Exception ex) {
                // The error is reported under the operator's code, which also serves as its key.
                TratarRelatorioErros("Operador de Caixa", drExt["CODOPER"].AsString(), "Operador de caixa", ex, drExt["CODOPER"].AsString());
            }
        }

        /// <summary>
        /// Works like TratamentoImportarOperador, but over CDADMINISTRADORAS. It deletes from local
        /// imp_cad_administradora every id that is not among the active CODADMINISTRADORA codes,
        /// and skips the delete when no code is active. It also overwrites _dtExterno before the
        /// fill step runs.
        /// </summary>
        private void TratamentoImportarAdministradora() {
            try {
                StringBuilder cmdText = new StringBuilder();
                cmdText.Append("select CODADMINISTRADORA from CDADMINISTRADORAS where inativo = 'n'");

                _dtExterno = null;
                _dtExterno = _dbConnExterno.GetDataTable(cmdText.AsString());

                if (_dtExterno.Rows.Count > 0) {
                    cmdText = new StringBuilder();
                    cmdText.Append("delete from imp_cad_administradora where id_administradora not in(");
                    for (int i = 0; i < _dtExterno.Rows.Count; i++) {
                        if (i + 1 == _dtExterno.Rows.Count) {
                            cmdText.Append(_dtExterno.GetRowCell(i, "CODADMINISTRADORA"));
                        } else {
                            cmdText.Append(_dtExterno.GetRowCell(i, "CODADMINISTRADORA") + ", ");
                        }
                    }

                    cmdText.Append(")");
                    DatabaseCommand dbCmd = new DatabaseCommand(_dbConnSolus) { CommandText = cmdText.ToString() };
                    dbCmd.ExecuteNonQuery();
                }
            } catch (Exception ex) {
                this.GravaLog("Erro na consulta no banco de dados." + ex);
            }
        }

        /// <summary>
        /// Same order as ImportarOperadores: prune, fill, validate. ValidaAdministradoras sets
        /// _errorCount to zero again before its loop, so the value checked here is the one left
        /// after that second reset and the row loop.
        /// </summary>
        public bool ImportarAdministradoras(string etapa, DateTime dtUltimoImportacaoDado, DateTime dtUltimoEnvioDado) {
            _errorCount = 0;
            TratamentoImportarAdministradora();
            if (PreencheDataTableAdministradoras(dtUltimoImportacaoDado, dtUltimoEnvioDado)) {
                ValidaAdministradoras(etapa);
            }

            if (_errorCount > 0) {
                return false;
            } else {
                return true;
            }
        }

        /// <summary>
        /// Reads active administrators changed inside the window. It left-joins the local
        /// payment-form and TEF tables, so id_forma_pgto and id_tef come back null when the
        /// referenced record has not been imported locally. It also left-joins
        /// imp_cad_administradora, giving the -1 sentinel and the 1900-01-01 stored time for new
        /// rows. Unlike the operator flags, checa_cli has an ELSE, so anything but 'S' becomes
        /// 'False'. After loading, it calls CarregarVinculoAdmTef.
        /// </summary>
        private bool PreencheDataTableAdministradoras(DateTime dtUltimoImportacaoDado, DateTime dtUltimoEnvioDado) {
            try {
                StringBuilder cmdText = new StringBuilder();

                cmdText.Append("select a.CODADMINISTRADORA, a.nome, ");
                cmdText.Append("isnull(adm.id_administradora, -1) as id_adm, ");
                cmdText.Append("isnull(adm.datahora_alteracao, '1900-01-01') as datahora_alteracao, ");
                cmdText.Append("fp.id_forma_pgto, t.id_tef, ");
                cmdText.Append("case a.CHECA_DADOS_CLI when 'S' then 'True' else 'False' end as checa_cli, ");
                // Adds two datetime casts: the time of HRALTER, taken as an offset from the base
                // day, is added to the date of DTALTER. If either part is null, the 1900-01-01
                // fallback is used.
                cmdText.Append("isnull((cast(DTALTER as datetime) + CAST(HRALTER AS DATETIME)), cast('01-01-1900' as datetime)) as dtalter ");
                cmdText.Append("from CDADMINISTRADORAS a ");
                cmdText.Append("left join ");
                cmdText.Append(BdSolusComplemento);
                cmdText.Append("imp_cad_forma_pgto fp on fp.id_forma_pgto = a.CODFORMAPGTO ");
                cmdText.Append("left join ");
                cmdText.Append(BdSolusComplemento);
                cmdText.Append("imp_cad_tef t on t.id_tef = a.IDTEF ");
                cmdText.Append("left join ");
                cmdText.Append(BdSolusComplemento);
                cmdText.Append("imp_cad_administradora adm on adm.id_administradora = a.CODADMINISTRADORA where inativo = 'n' and ");
                cmdText.Append("isnull((cast(DTALTER as datetime) + CAST(HRALTER AS DATETIME)), cast('01-01-1900' as datetime)) >= ");
                cmdText.Append(dtUltimoImportacaoDado.ToString("dd/MM/yyyy HH:mm:ss").ToQuoted());
                cmdText.Append(" and isnull((cast(DTALTER as datetime) + CAST(HRALTER AS DATETIME)), cast('01-01-1900' as datetime)) <= ");
                cmdText.Append(dtUltimoEnvioDado.ToString("dd/MM/yyyy HH:mm:ss").ToQuoted());

                _dtExterno = null;
                _dtExterno = _dbConnExterno.GetDataTable(cmdText.AsString());
                // This runs after _dtExterno has been filled. It reads into its own table and
                // catches its own exceptions, so it neither replaces the rows that
                // ValidaAdministradoras will walk nor stops this method from returning true.
                CarregarVinculoAdmTef(dtUltimoImportacaoDado, dtUltimoEnvioDado);
                return true;
            } catch (Exception ex) {
                throw new Exception("Erro na consulta no banco de dados.", ex);
            }
        }

        /// <summary>
        /// Sets usa_tef on each local payment form from the administrators that point to it. The
        /// inner join to CDFORMAPGTO drops administrators with no matching form, and the left join
        /// to CDTEF keeps those without TEF. usa_tef is 1 only when the administrator has an IDTEF,
        /// is not inactive 'S', and its TEF row exists and is not marked as not installed 'N'.
        /// dtalter takes the administrator's change time, then falls back to the form's, then to
        /// 1900-01-01. This query has no date window.
        /// </summary>
        private void CarregarVinculoAdmTef(DateTime dtUltimoImportacaoDado, DateTime dtUltimoEnvioDado) {
            try {
                StringBuilder cmdText = new StringBuilder();
                cmdText.Append("select a.codadministradora,  a.nome, ");
                cmdText.Append("case when a.codformapgto is null then f.CODFORMA else a.codformapgto end as codformapgto, ");
                cmdText.Append("f.descricao, a.idtef as idtef_adm, t.idtef as idtef,  ");
                cmdText.Append("case when a.IDTEF is null or a.INATIVO = 'S' or t.instalado = 'N'or t.IDTEF is null then 0 else 1 end as usa_tef, ");
                cmdText.Append("case when (cast(a.DTALTER as datetime) + CAST(a.HRALTER AS DATETIME))  is null then ");
                cmdText.Append("isnull((cast(f.DTALTER as datetime) + CAST(f.HRALTER AS DATETIME)), cast('01-01-1900' as datetime)) ");
                cmdText.Append("else (cast(a.DTALTER as datetime) + CAST(a.HRALTER AS DATETIME)) end as dtalter ");
                cmdText.Append("from CDADMINISTRADORAS a ");
                cmdText.Append("inner join CDFORMAPGTO f on f.CODFORMA = a.CODFORMAPGTO ");
                cmdText.Append("left outer join CDTEF t on t.IDTEF = a.IDTEF ");
                cmdText.Append("order by a.CODADMINISTRADORA");

                DataTable dtCarrega = _dbConnExterno.GetDataTable(cmdText.AsString());
                if (!dtCarrega.IsNull() && dtCarrega.Rows.Count > 0) {
                    try {
                        // Consumes the table one payment form at a time. It takes the first
                        // remaining row's form code, selects every row with that code, updates the
                        // form once and removes those rows. The first row matches its own code, so
                        // each pass removes at least that row.
                        while (dtCarrega.Rows.Count > 0) {
                            // ItemArray[2] is codformapgto only because of its position in the
                            // select list. Reordering the selected columns changes which value is
                            // used.
                            List<DataRow> rows = dtCarrega.Select("codformapgto = " + dtCarrega.Rows[0].ItemArray[2].ToString().ToInt32()).ToList();
                            if (rows.Any()) {
                                DataRow rowDef = null;
                                if (rows.Count > 1) {

                                    // Field<int> needs usa_tef to come back as an int, which the
                                    // 0/1 literals of the CASE produce.
                                    List<DataRow> rowsTef = rows.ToList().FindAll(x => (x.Field<int>("usa_tef")) == 1);

                                    // For example, if form 4 has administrator 10 with usa_tef 0
                                    // and administrator 11 with usa_tef 1, administrator 11's row
                                    // is chosen, and form 4 gets usa_tef true and administrator
                                    // 11's change time.
                                    if (rowsTef.Count > 0) {
                                        rowDef = rows.ToList().First(x => (x.Field<int>("usa_tef")) == 1);
                                    } else {
                                        // When no administrator of the form uses TEF, the group's
                                        // first row is used. Since the query orders by
                                        // administrator code, that is the lowest code, and the
                                        // form gets usa_tef false.
                                        AtualizarCadFormaPgto(rows.Count > 1 ? rows.ToList().First() : rows[0]);
                                    }
                                } else {
                                    rowDef = rows[0];
                                }

                                if (rowDef != null)
                                    AtualizarCadFormaPgto(rowDef);


                                // Removing the whole group means the next pass starts at a form
                                // code not yet handled.
                                foreach (System.Data.DataRow r in rows)
                                    dtCarrega.Rows.Remove(r);
                            }
                        }
                    } catch (Exception ex) {
                        // An exception inside the loop stops all remaining groups. It is reported
                        // once, with an empty key.
                        TratarRelatorioErros("Forma de Pagamento", "", "Erro no Update da Forma de Pagamento", ex, "");
                    }
                }
            } catch (Exception ex) {
                this.TratarRelatorioErros("Forma de Pagamento", "", "Erro no Update da Forma de Pagamento", ex, "");
            }
        }

        /// <summary>
        /// Writes usa_tef for one payment form. It then raises datahora_alteracao to the row's
        /// dtalter only when the stored stamp is older, so that stamp never moves backwards. The
        /// guard selects the form code itself and compares it with zero, so the stamp is raised
        /// only for a positive code with an older stored stamp.
        /// </summary>
        private void AtualizarCadFormaPgto(DataRow row) {
            try {
                String cmdText = "update imp_cad_forma_pgto set usa_tef = @usa_tef where id_forma_pgto = @id_forma_pgto;";
                cmdText += @" 
 if((select @id_forma_pgto from imp_cad_forma_pgto where id_forma_pgto = @id_forma_pgto and datahora_alteracao < @datahora_alteracao) > 0)  
 update imp_cad_forma_pgto set datahora_alteracao = @datahora_alteracao where id_forma_pgto = @id_forma_pgto;";

                DatabaseCommand dbCmd = new DatabaseCommand(_dbConnSolus) {
                    CommandText = cmdText
                };

                // The 0/1 usa_tef value is converted to Boolean before binding.
                dbCmd.Parameters["@usa_tef"] = row["usa_tef"].ConvertTo<Boolean>();
                dbCmd.Parameters["@id_forma_pgto"] = row["codformapgto"];
                dbCmd.Parameters["@datahora_alteracao"] = ConvertType.ToDateTime(row["dtalter"]);
                dbCmd.ExecuteNonQuery();
            } catch (Exception ex) {
                // The error report uses the form's descricao from CDFORMAPGTO, keyed by the form
                // code.
                this.TratarRelatorioErros("Erro no Update da Forma de Pagamento", row["codformapgto"].AsString(), row["descricao"].AsString(), ex, row["codformapgto"].AsString());
            }
        }

        /// <summary>
        /// Sets the counter to zero and then walks the rows from PreencheDataTableAdministradoras.
        /// A -1 id goes to InserirAdministradora. Otherwise AtualizarAdministradora runs only when
        /// the source dtalter is strictly later than the stored time. A null table is only logged.
        /// </summary>
        private void ValidaAdministradoras(string etapa) {
            _errorCount = 0;
            if (_dtExterno != null) {
                int cont = 0;
                int tot = _dtExterno.Rows.Count;
                foreach (DataRow drExt in _dtExterno.Rows) {
                    cont++;
                    EditarMsgEtapa(etapa, cont, tot);
                    int idAdm = ConvertType.ToInt32(drExt["id_adm"]);
                    DateTime dtAltera = ConvertType.ToDateTime(drExt["dtalter"]);
                    DateTime dtAlteraSolus = ConvertType.ToDateTime(drExt["datahora_alteracao"]);

                    if (idAdm != -1) {
                        if (dtAltera > dtAlteraSolus) {
                            AtualizarAdministradora(drExt);
                        }
                    } else {
                        InserirAdministradora(drExt);
                    }
                }
            } else {
                this.GravaLog("Não foi possível importar o cadastro de administradoras.");
            }
        }
        /// <summary>
        /// Inserts one administrator under the current company. id_forma_pgto and id_tef are the
        /// values from the left-joined local tables, so they are null when those records were not
        /// imported. The source change time is stored both as the insertion stamp and as the change
        /// stamp. Exceptions are reported per administrator code.
        /// </summary>
        private void InserirAdministradora(DataRow drExt) {
            //insert
            try {
                String cmdText = "insert into imp_cad_administradora " +
                        "(id_empresa, " +
                        "id_administradora, " +
                        "descricao, " +
                        "id_forma_pgto, " +
                        "id_tef," +
                        "verifica_dados_cliente, " +
                        "datahora_alteracao," +
                        "datahora_insercao) " +
                    "values (" +
                        "@id_empresa, " +
                        "@id_administradora, " +
                        "@descricao, " +
                        "@id_forma_pgto, " +
                        "@id_tef, " +
                        "@verifica_dados_cliente, " +
                        "@datahora_alteracao, " +
                        "@datahora_insercao);";

                DatabaseCommand dbCmd = new DatabaseCommand(_dbConnSolus) {
                    CommandText = cmdText
                };
                dbCmd.Parameters["@id_empresa"] = this.ID_Empresa;
                dbCmd.Parameters["@id_administradora"] = drExt["CODADMINISTRADORA"];
                dbCmd.Parameters["@descricao"] = drExt["nome"];
                dbCmd.Parameters["@id_forma_pgto"] = drExt["id_forma_pgto"];
                dbCmd.Parameters["@id_tef"] = drExt["id_tef"];
                dbCmd.Parameters["@verifica_dados_cliente"] = drExt["checa_cli"];
                dbCmd.Parameters["@datahora_alteracao"] = drExt["dtalter"];
                dbCmd.Parameters["@datahora_insercao"] = drExt["dtalter"];
                var retorno = (dbCmd.ExecuteNonQuery() > 0);
            } catch (Exception ex) {
                TratarRelatorioErros("Administradora", drExt["CODADMINISTRADORA"].AsString(), drExt["nome"].AsString(), ex, drExt["CODADMINISTRADORA"].AsString());
            }
        }
        /// <summary>
        /// Updates the description, payment form, TEF and client-check flag by administrator code,
        /// and sets the change stamp to the source's dtalter. The company and insertion-time
        /// columns are not part of the SET list, so they keep their stored values. Exceptions are
        /// reported like the insert's.
        /// </summary>
        private void AtualizarAdministradora(DataRow drExt) {
            //update
            try {
                String cmdText = "update imp_cad_administradora set " +
                        "descricao = @descricao, " +
                        "id_forma_pgto = @id_forma_pgto, " +
                        "id_tef = @id_tef, " +
                        "verifica_dados_cliente = @verifica_dados_cliente, " +
                        "datahora_alteracao = @datahora_alteracao " +
                        "where id_administradora = @id_administradora";

                DatabaseCommand dbCmd = new DatabaseCommand(_dbConnSolus) {
                    CommandText = cmdText
                };
                dbCmd.Parameters["@id_empresa"] = this.ID_Empresa;
                dbCmd.Parameters["@id_administradora"] = drExt["CODADMINISTRADORA"];
                dbCmd.Parameters["@descricao"] = drExt["nome"];
                dbCmd.Parameters["@id_forma_pgto"] = drExt["id_forma_pgto"];
                dbCmd.Parameters["@id_tef"] = drExt["id_tef"];
                dbCmd.Parameters["@verifica_dados_cliente"] = drExt["checa_cli"];
                dbCmd.Parameters["@datahora_alteracao"] = drExt["dtalter"];
                dbCmd.Parameters["@datahora_insercao"] = drExt["dtalter"];
                var retorno = (dbCmd.ExecuteNonQuery() > 0);
            } catch (Exception ex) {
                TratarRelatorioErros("Administradora", drExt["CODADMINISTRADORA"].AsString(), drExt["nome"].AsString(), ex, drExt["CODADMINISTRADORA"].AsString());
            }
        }

        /// <summary>
        /// Sets the error counter to zero, runs the PDV fill and validate steps, and returns true
        /// only if no error was counted.
        /// </summary>
        public bool ImportarPdv(string etapa, DateTime dtUltimoImportacao, DateTime dtUltimoEnvio) {
            _errorCount = 0;

            if (PreencheDataTablePdv(dtUltimoImportacao, dtUltimoEnvio)) {
                ValidaPdv(etapa);
            }

            if (_errorCount > 0) {
                return false;
            } else {
                return true;
            }
        }
    }
}
