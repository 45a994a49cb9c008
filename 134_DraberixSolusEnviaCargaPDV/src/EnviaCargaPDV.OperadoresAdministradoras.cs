/*
 * Pulls cash operators and card administrators from the central tables through dbConn and writes
 * them to the imp_cad_operador_caixa and imp_cad_administradora tables through conSupervisor. For
 * each kind, a query joins central rows changed at or after the cutoff with their imp_cad
 * counterparts and stores them in the shared _dtExterno field. A Valida method then inserts rows
 * whose local id came back as -1 and updates the others when the central stamp is not older than
 * the local one. Administrators are first pruned against the central list and afterwards get
 * usa_tef resynced per payment form. Failures are warned, kept in MsgErro and counted in
 * _errorCount, not thrown.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using Draberix.Sql_Assistant;
using System.Windows.Forms;
using Draberix.Controls.LogMonitorEvent;
using Draberix.Controls;
using Draberix.Framework.Core;
using Draberix.Dialog;
using Draberix.Controls.Enums;
using Draberix.Framework.Data;
using System.Linq;
using System.Text;
using Draberix.Serialization;
using Draberix.Class.ImpCadOperadorCaixa;
using Draberix.Class.ImpCadergato;
using Draberix.Models.Class;

namespace Draberix.Solus.EnviaCargaPDV
{
    public partial class EnviaCargaPDV
    {
        #region Operador de caixa
        /// <summary>
        /// Loads into _dtExterno every active central operator whose combined change date and time
        /// is at or after dtUltimoImportacaoDado, with the matching local row's id and change stamp
        /// beside it. ValidaOperadores reads the table this fills. Returns false, after warning and
        /// counting the error, when anything in the query step throws.
        /// </summary>
        private bool PreencheDataTableOperadores(DateTime dtUltimoImportacaoDado)
        {
            try
            {
                StringBuilder sbSql = new StringBuilder();
                // id_oper falls back to -1 when the left join finds no local row, and
                // ValidaOperadores uses -1 to choose insert over update. datahora_alteracao falls
                // back to the 1900 floor, so the later date comparison never sees DBNull.
                sbSql.Append("select v.NOME, isnull(op.id_operador, -1) as id_oper, v.CODOPER, v.SENHA, ");
                sbSql.Append("isnull(op.datahora_alteracao, '1900-01-01') as datahora_alteracao, ");
                // Each S/N flag becomes the text 'True' or 'False' for ToBool to parse later. Any
                // other stored value, including NULL, matches neither branch and yields NULL.
                sbSql.Append("case when v.FECHAPDV='N' then 'False' when v.FECHAPDV='S' then 'True' end as fecha_pdv, ");
                sbSql.Append("case when v.FECHAMENTODIA='N' then 'False' when v.FECHAMENTODIA='S' then 'True' end as fecha_dia, ");
                sbSql.Append("case when v.CANCELAITEM='N' then 'False' when v.CANCELAITEM='S' then 'True' end as canc_item, ");
                sbSql.Append("case when v.CANCELACUPOM='N' then 'False' when v.CANCELACUPOM='S' then 'True' end as canc_cupom, ");
                sbSql.Append("case when v.CANCELAESPECIAL='N' then 'False' when v.CANCELAESPECIAL='S' then 'True' end as canc_espec, ");
                sbSql.Append("case when v.ABREGAVETA='N' then 'False' when v.ABREGAVETA='S' then 'True' end as gaveta, ");
                sbSql.Append("case when v.LIBERADESCONTO='N' then 'False' when v.LIBERADESCONTO='S' then 'True' end as apl_desc, ");
                // apl_desc and lib_desc are both read from LIBERADESCONTO, so the two columns
                // always carry the same value.
                sbSql.Append("case when v.LIBERADESCONTO='N' then 'False' when v.LIBERADESCONTO='S' then 'True' end as lib_desc, ");
                sbSql.Append("case when v.LIBERACLIENTE='N' then 'False' when v.LIBERACLIENTE='S' then 'True' end as lib_cli, ");
                sbSql.Append("case when v.GERENCIA='N' then 'False' when v.GERENCIA='S' then 'True' end as gerencia, ");
                sbSql.Append("case when v.MENU_OPERACAO='N' then 'False' when v.MENU_OPERACAO='S' then 'True' end as permite_acesso_menu_operacao, ");
                sbSql.Append("case when v.OUTROS_SERVICOS='N' then 'False' when v.OUTROS_SERVICOS='S' then 'True' end as outros, ");
                sbSql.Append("case when v.CONSULTA_MAPA_MESAS='N' then 'False' when v.CONSULTA_MAPA_MESAS='S' then 'True' end as mapa_mesa, ");
                sbSql.Append("case when v.CANCELACOMANDA='N' then 'False' when v.CANCELACOMANDA='S' then 'True' end as canc_com, ");
                sbSql.Append("case when v.TRANSFERECOMANDA='N' then 'False' when v.TRANSFERECOMANDA='S' then 'True' end as trans_com, ");
                sbSql.Append("case when v.CANCELAR_ITEM_COMANDA='N' then 'False' when v.CANCELAR_ITEM_COMANDA='S' then 'True' end as canc_item_com, ");
                sbSql.Append("case when v.BLOQUEAR_COMANDA='N' then 'False' when v.BLOQUEAR_COMANDA='S' then 'True' end as bloq_com, ");
                sbSql.Append("case when v.SAIR_COMANDA='N' then 'False' when v.SAIR_COMANDA='S' then 'True' end as sair_com,");
                sbSql.Append("case when v.ALTERPDV='N' then 'False' when v.ALTERPDV='S' then 'True' end as alter_pdv,");
                // RENEGOCIAR_PEDIDO is passed through as stored, without the S/N translation the
                // flags above get.
                sbSql.Append("v.RENEGOCIAR_PEDIDO as permite_renegociar_pedido,");
                // Rebuilds the change moment from separate date and time columns. DATEDIFF counts
                // the days from the 19000101 base to DTALTER, and DATEADD adds them to HRALTER
                // cast to DATETIME2, whose date part is that same base. So a DTALTER N days after
                // the base with HRALTER 14:30 gives DTALTER's day at 14:30. A NULL date or time
                // gives the 1900 floor.
                sbSql.Append("isnull(DATEADD(day, DATEDIFF(day,'19000101',v.DTALTER), CAST(v.HRALTER AS DATETIME2(7))),cast('01-01-1900' as datetime)) as dtalter ");
         
                sbSql.Append("from CDOPERADORES v ");

                // The BdSolusComplemento prefix lets this single query join central rows to the
                // imp_cad table. Only operators with inativo = 'n' are taken.
                sbSql.Append("left join " + BdSolusComplemento + "imp_cad_operador_caixa op on op.id_operador = v.CODOPER where v.inativo = 'n' and ");
                // The WHERE repeats the dtalter expression because a SELECT alias cannot be
                // referenced in WHERE. The comparison is inclusive, so rows changed exactly at the
                // cutoff are read again.
                sbSql.Append("isnull(DATEADD(day, DATEDIFF(day,'19000101',v.DTALTER), CAST(v.HRALTER AS DATETIME2(7))),cast('01-01-1900' as datetime)) >= "); 
                // The cutoff goes into the SQL as quoted yyyyMMdd text, not as a
                // parameter.
                sbSql.Append(dtUltimoImportacaoDado.ToString("yyyyMMdd HH:mm:ss", CultureInfo.InvariantCulture).ToQuoted());
                // Clearing _dtExterno first means that if AsDataset throws, the table stays null
                // and ValidaOperadores takes its warning branch instead of walking rows left by an
                // earlier import.
                _dtExterno = null;
                DataSet dsExterno = dbConn.AsDataset(sbSql.AsString());
                // A result with no tables becomes an empty DataTable, so nothing is inserted or
                // updated rather than the table being null.
                _dtExterno = dsExterno.Tables.Count > 0 ? dsExterno.Tables[0] : new DataTable();
                return true;
            }
            catch (Exception ex)
            {
                // The user sees only the exception message, while MsgErro keeps the full exception
                // text. _errorCount accumulates across the import steps.
                Msg.Warning("Não foi possível importar os dados de Operador. " + ex.Message);
                MsgErro = "Não foi possível importar os dados de Operador." + ex;   //Controle de erros
                _errorCount++;                                                      //Controle de erros                                                                                                                                                                          
                return false;
            }
        }


        /// <summary>
        /// Decides, for each row of _dtExterno, whether to insert or update the local operator, and
        /// counts a failure when the table is null.
        /// </summary>
        private void ValidaOperadores()
        {
            if (!_dtExterno.IsNull())
            {
                foreach ( DataRow dr in _dtExterno.Rows)
                {
                    // id_oper is -1 when no local operator shares this CODOPER.
                    int id_matriz = Convert.ToInt32(dr["id_oper"]);
                    DateTime dtMatriz = Convert.ToDateTime(dr["dtalter"]);
                    // The local stamp is never DBNull, thanks to the query's 1900 fallback.
                    DateTime dtLocal = Convert.ToDateTime(dr["datahora_alteracao"]);

                    //Muda o script conforme a alteração no BD
                    if (id_matriz != -1)
                    {
                        // Equal stamps still update, so a row changed at the same moment as the
                        // local stamp is rewritten. A local row stamped later than the central
                        // change is left alone.
                        if (dtMatriz >= dtLocal)
                            InserirAtualizarOperador(dr, false);
                    }
                    else // insere Operador, caso nao exista
                    {
                        InserirAtualizarOperador(dr, true);
                    }
                }
            }
            else
            {
                // Taken when _dtExterno is null, for instance when the query in
                // PreencheDataTableOperadores threw after clearing the table.
                Msg.Warning("Não foi possível importar os dados de Operador. ");
                MsgErro = "Não foi possível importar os dados de Operador.";   //Controle de erros
                _errorCount++;  //Controle de erros
            }
                
        }


        /// <summary>
        /// Writes one operator row to the local table: an insert when insert is true, otherwise an
        /// update keyed on id_operador alone. A failure is logged with the operator code and
        /// counted, and does not stop ValidaOperadores from processing the remaining rows.
        /// </summary>
        private void InserirAtualizarOperador(DataRow drExt, Boolean insert)
        {
            try
            {
                string sSql;
                if (insert)
                {
                    sSql = "insert into imp_cad_operador_caixa (id_empresa, id_operador, nome, senha, permite_fech_pdv, permite_fech_dia," +
                            "permite_canc_item, permite_canc_cupom_fiscal, permite_canc_especial, permite_abertura_gaveta, permite_aplica_desconto, permite_desconto_item, permite_libera_desconto, " +
                            "permite_libera_cliente, permite_acesso_gerencia, permite_outros_servicos, permite_abrir_mapa_mesa," +
                            "permite_cancelar_mesa, permite_transferir_mesa," +
                            "permite_cancelar_item_mesa, permite_bloquear_mesa, permite_sair_mesa, datahora_insercao, datahora_alteracao, permite_alter_pdv, permite_renegociar_pedido, permite_acesso_menu_operacao) values (@id_empresa, @id_operador, @nome, @senha, @permite_fech_pdv, @permite_fech_dia, " +
                            "@permite_canc_item, @permite_canc_cupom_fiscal, @permite_canc_especial, @permite_abertura_gaveta, @permite_aplica_desconto, @permite_desconto_item, @permite_libera_desconto, " +
                            "@permite_libera_cliente, @permite_acesso_gerencia, @permite_outros_servicos, @permite_abrir_mapa_mesa, @permite_cancelar_mesa, @permite_transferir_mesa, " +
                            "@permite_cancelar_item_mesa, @permite_bloquear_mesa, @permite_sair_mesa, @datahora_insercao, @datahora_alteracao, @permite_alter_pdv, @permite_renegociar_pedido, @permite_acesso_menu_operacao)";
                }
                else
                {
                    // The update leaves id_empresa and datahora_insercao untouched. It matches on
                    // id_operador without id_empresa, so every local row with that operator code
                    // is rewritten.
                    sSql = "update imp_cad_operador_caixa set senha = @senha, nome = @nome, permite_fech_pdv = @permite_fech_pdv, permite_fech_dia = @permite_fech_dia, " +
                            "permite_canc_item = @permite_canc_item, permite_canc_cupom_fiscal = @permite_canc_cupom_fiscal, permite_canc_especial = @permite_canc_especial, " +
                            "permite_abertura_gaveta = @permite_abertura_gaveta, permite_aplica_desconto = @permite_aplica_desconto, permite_desconto_item = @permite_desconto_item, permite_libera_desconto = @permite_libera_desconto, " +
                            "permite_libera_cliente = @permite_libera_cliente, permite_acesso_gerencia = @permite_acesso_gerencia, permite_outros_servicos = @permite_outros_servicos , permite_abrir_mapa_mesa = @permite_abrir_mapa_mesa," +
                            " permite_cancelar_mesa = @permite_cancelar_mesa, permite_transferir_mesa = @permite_transferir_mesa, permite_cancelar_item_mesa = @permite_cancelar_item_mesa," +
                            " permite_bloquear_mesa = @permite_bloquear_mesa, permite_sair_mesa = @permite_sair_mesa, datahora_alteracao = @datahora_alteracao, permite_alter_pdv = @permite_alter_pdv " +
                            ", permite_renegociar_pedido = @permite_renegociar_pedido, permite_acesso_menu_operacao = @permite_acesso_menu_operacao   " +
                            "where id_operador = @id_operador ";
                }

                // Every write in this file goes through conSupervisor, while the central reads use
                // dbConn.
                DatabaseCommand cmd = new DatabaseCommand(conSupervisor);
                cmd.CommandText = sSql;

                if (insert)
                {
                    // Only the insert statement declares @id_empresa and @datahora_insercao, so
                    // they are bound in this branch alone. The insertion stamp reuses the central
                    // change time.
                    cmd.Parameters["@id_empresa"] = ID_Empresa;
                    cmd.Parameters["@datahora_insercao"] = drExt["dtalter"];
                }
                // CODOPER supplies the key rather than id_oper, because id_oper is -1 for new
                // operators.
                cmd.Parameters["@id_operador"] = drExt["CODOPER"].AsString();
                cmd.Parameters["@senha"] = drExt["SENHA"].AsString();
                cmd.Parameters["@nome"] = drExt["nome"].AsString();
                // Each flag arrives as 'True'/'False' text from the query, is parsed with ToBool
                // and is turned back into text for the parameter.
                cmd.Parameters["@permite_fech_pdv"] =  drExt["fecha_pdv"].ToBool().AsString();
                cmd.Parameters["@permite_fech_dia"] =  drExt["fecha_dia"].ToBool().AsString();
                cmd.Parameters["@permite_canc_item"] = drExt["canc_item"].ToBool().AsString();
                cmd.Parameters["@permite_canc_cupom_fiscal"] = drExt["canc_cupom"].ToBool().AsString();
                cmd.Parameters["@permite_canc_especial"] =  drExt["canc_espec"].ToBool().AsString();
                cmd.Parameters["@permite_abertura_gaveta"] = drExt["gaveta"].ToBool().AsString();
                cmd.Parameters["@permite_aplica_desconto"] = drExt["apl_desc"].ToBool().AsString();
                // permite_desconto_item reuses apl_desc, so it always matches
                // permite_aplica_desconto and, through the query, permite_libera_desconto.
                cmd.Parameters["@permite_desconto_item"] = drExt["apl_desc"].ToBool().AsString();
                cmd.Parameters["@permite_libera_desconto"] = drExt["lib_desc"].ToBool().AsString();
                cmd.Parameters["@permite_libera_cliente"] = drExt["lib_cli"].ToBool().AsString();
                cmd.Parameters["@permite_acesso_gerencia"] = drExt["gerencia"].ToBool().AsString();
                cmd.Parameters["@permite_outros_servicos"] = drExt["outros"].ToBool().AsString();
                cmd.Parameters["@permite_abrir_mapa_mesa"] = drExt["mapa_mesa"].ToBool().AsString();
                cmd.Parameters["@permite_cancelar_mesa"] = drExt["canc_com"].ToBool().AsString();
                cmd.Parameters["@permite_transferir_mesa"] = drExt["trans_com"].ToBool().AsString();
                cmd.Parameters["@permite_cancelar_item_mesa"] = drExt["canc_item_com"].ToBool().AsString();
                cmd.Parameters["@permite_bloquear_mesa"] = drExt["bloq_com"].ToBool().AsString();
                cmd.Parameters["@permite_sair_mesa"] = drExt["sair_com"].ToBool().AsString();
                // The change stamp is bound as text from dtalter. Later imports compare this
                // stored value against the central one to decide whether to update.
                cmd.Parameters["@datahora_alteracao"] = drExt["dtalter"].AsString();
                // These three skip the ToBool step. alter_pdv and permite_acesso_menu_operacao
                // stay the query's 'True'/'False' text, and permite_renegociar_pedido passes
                // through as stored.
                cmd.Parameters["@permite_alter_pdv"] = drExt["alter_pdv"].AsString();
                cmd.Parameters["@permite_renegociar_pedido"] = drExt["permite_renegociar_pedido"].AsString();
                cmd.Parameters["@permite_acesso_menu_operacao"] = drExt["permite_acesso_menu_operacao"].AsString();

                cmd.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                // The operator code in the message identifies the failing row. Processing then
                // continues with the next row.
                Msg.Warning("Não foi possível importar os dados de Operador. " + drExt["CODOPER"].AsString() + ". " + ex.Message);
                MsgErro = "Não foi possível importar os dados de Operador. " + drExt["CODOPER"].AsString() + ". " + ex;   //Controle de erros
                _errorCount++;  //Controle de erros
            }
        }
        #endregion Operador de caixa

        #region Administradora
        /// <summary>
        /// Prunes the local administrator table against the central one before the import. If there
        /// are active central administrators, local rows whose id is not among their codes are
        /// deleted. If none are active but some are inactive, every local row is deleted. If there
        /// are no central rows at all, nothing is deleted. _dtExterno is left holding the code list
        /// or null, so PreencheDataTableAdministradoras must refill it before ValidaAdministradoras
        /// runs.
        /// </summary>
        private void TratamentoImportarAdministradora()
        {
            try
            {
                var sbSql = new StringBuilder();

                // Only the code column is fetched, since the pruning below needs nothing else.
                sbSql.Append("select CODADMINISTRADORA from CDADMINISTRADORAS where inativo = 'n'");
               
                      _dtExterno = null;
                DataSet dsExterno = dbConn.AsDataset(sbSql.AsString());
                _dtExterno = dsExterno.Tables.Count > 0 ? dsExterno.Tables[0] : new DataTable();
                if (_dtExterno.Rows.Count > 0)
                {
                    sbSql = new StringBuilder();
                    // The codes are joined into the IN list: for codes 3, 7 and 9 the loop
                    // produces "not in(3, 7, 9)". The codes are concatenated into the text rather
                    // than bound as parameters.
                    sbSql.Append("delete from imp_cad_administradora where id_administradora not in(");
                    for (var i = 0; i <  _dtExterno.Rows.Count; i++)
                    {
                        // The last code gets no trailing comma, which keeps the IN list well
                        // formed.
                        if (i + 1 == _dtExterno.Rows.Count)
                        {
                            sbSql.Append(_dtExterno.GetRowCell(i, "CODADMINISTRADORA"));
                        }
                        else
                        {
                            sbSql.Append(_dtExterno.GetRowCell(i, "CODADMINISTRADORA") + ", ");
                        }

                    }
                    sbSql.Append(")");
                    // The delete runs through conSupervisor, the same connection the inserts use.
                    var cmd = new DatabaseCommand(conSupervisor)
                    {
                        CommandText = sbSql.ToString(),
                    };
                    cmd.ExecuteNonQuery();



                }
                else
                {
                    // No active administrators were found. The local table is cleared only when
                    // the central table has inactive ones, so an empty central table leaves local
                    // data as it is.
                    sbSql = new StringBuilder();
                    sbSql.Append("select * from CDADMINISTRADORAS where inativo = 's'");

                    _dtExterno = null;
                     dsExterno = dbConn.AsDataset(sbSql.AsString());
                    if (dsExterno.Tables[0].Rows.Count > 0)
                    {
                        sbSql = new StringBuilder();
                        // Clears the whole local table, because no central administrator is
                        // active.
                        sbSql.Append("delete from imp_cad_administradora");
                        var cmd = new DatabaseCommand(conSupervisor)
                        {
                            CommandText = sbSql.ToString(),
                        };
                        cmd.ExecuteNonQuery();
                    }
                }

                
               
            }
            catch (Exception err)
            {
                Msg.Warning("Não foi possível importar os dados de Administradoras. " + err.Message);
                MsgErro = "Não foi possível importar os dados de Administradoras." + err;   //Controle de erros
                _errorCount++;  //Controle de erros
            }
        }
        /// <summary>
        /// Entry point for the administrator import. It resets _errorCount, prunes local rows and
        /// loads the changed central rows. Only if that load succeeded does it apply inserts and
        /// updates and then resync usa_tef. _errorCount afterwards tells how many failures occurred
        /// in this run.
        /// </summary>
        public void ImportarAdministradoras(DateTime dtUltimoImportacaoDado)
        {
            // Resetting here makes the count cover this run only. Each warning in the steps below
            // adds to it.
            _errorCount = 0;
            TratamentoImportarAdministradora();
            if (PreencheDataTableAdministradoras(dtUltimoImportacaoDado))
            {
                ValidaAdministradoras();

                // CarregarVinculoAdmTef already ran inside PreencheDataTableAdministradoras,
                // before ValidaAdministradoras. This second pass also reaches rows that
                // ValidaAdministradoras has just inserted.
                CarregarVinculoAdmTef(dtUltimoImportacaoDado);
               
            }
            else
            {
                // The catch in PreencheDataTableAdministradoras has already counted this failure,
                // so a failed load raises _errorCount by two.
                _errorCount++;
            }
           
        }


        /// <summary>
        /// Fills _dtExterno with every active central administrator changed at or after the cutoff.
        /// Beside each row come its local id (-1 when absent), the local change stamp, the supplier
        /// CNPJ and the local payment-form and TEF ids. It then runs the usa_tef resync. Returns
        /// false, after a warning, when the query throws.
        /// </summary>
        private bool PreencheDataTableAdministradoras(DateTime dtUltimoImportacaoDado)
        {
            try
            {
                StringBuilder sbSql = new StringBuilder();
                sbSql.Append("select a.CODADMINISTRADORA, a.nome, a.codforn,a.perctaxaadm, fo.CNPJ, ");
                sbSql.Append("isnull(adm.id_administradora, -1) as id_adm,  ");
                sbSql.Append("isnull(adm.datahora_alteracao, '1900-01-01') as datahora_alteracao, ");
                sbSql.Append("fp.id_forma_pgto, t.id_tef, a.codigo_bandeira, a.tipo_cartao, ");
                // Unlike the operator query, these CASEs map anything other than 'S', including
                // NULL, to 'False'.
                sbSql.Append("case a.TEF when 'S' then 'True' else 'False' end as TEF, ");
                sbSql.Append("case a.LANC_BT_FINANC_RECEBER when 'S' then 'True' else 'False' end as LANC_BT_FINANC_RECEBER, ");
                sbSql.Append("case a.LANC_BT_FINANC_PAGAR when 'S' then 'True' else 'False' end as LANC_BT_FINANC_PAGAR, ");
                sbSql.Append("case a.PEGAVENC_CLI when 'S' then 'True' else 'False' end as pega_venc_cli, ");
                sbSql.Append("case a.IMP_CONTRA_VALE when 'S' then 'True' else 'False' end as IMP_CONTRA_VALE, ");
                sbSql.Append("case a.CHECA_DADOS_CLI when 'S' then 'True' else 'False' end as checa_cli, ");
                // Adding two datetimes adds their offsets from the 1900 base. HRALTER cast to
                // datetime is that base day plus the time, so DTALTER plus a 14:30 HRALTER lands
                // on DTALTER's day at 14:30. If either part is NULL, the 1900 floor is used.
                sbSql.Append("isnull((cast(a.DTALTER as datetime) + CAST(a.HRALTER AS DATETIME)), cast('01-01-1900' as datetime)) as dtalter ");
                sbSql.Append("from CDADMINISTRADORAS a ");
                // Suppliers join only when active, so an inactive supplier leaves CNPJ NULL while
                // the administrator is still imported.
                sbSql.Append("left join CDFORNECEDOR fo on fo.CODFORN = a.CODFORN and fo.inativo = 'n'");
                // id_forma_pgto and id_tef come from the local tables. They are NULL when the
                // central code has no local counterpart, and InserirAdministradora then stores
                // NULL.
                sbSql.Append("left join " + BdSolusComplemento + "imp_cad_forma_pgto fp on fp.id_forma_pgto = a.CODFORMAPGTO ");
                sbSql.Append("left join " + BdSolusComplemento + "imp_cad_tef t on t.id_tef = a.IDTEF ");
                sbSql.Append("left join " + BdSolusComplemento + "imp_cad_administradora adm on adm.id_administradora = a.CODADMINISTRADORA where a.inativo = 'n' and ");
                sbSql.Append("isnull((cast(a.DTALTER as datetime) + CAST(a.HRALTER AS DATETIME)), cast('01-01-1900' as datetime)) >= ");
                // The cutoff is the same inclusive, quoted-text comparison the operator query
                // uses.
                sbSql.Append(dtUltimoImportacaoDado.ToString("yyyyMMdd HH:mm:ss", CultureInfo.InvariantCulture).ToQuoted());
                
                _dtExterno = null;
                DataSet dsExterno = dbConn.AsDataset(sbSql.AsString());
                _dtExterno = dsExterno.Tables.Count > 0 ? dsExterno.Tables[0] : new DataTable();

                // CarregarVinculoAdmTef catches its own errors, so this method still returns true
                // when the resync fails.
                CarregarVinculoAdmTef(dtUltimoImportacaoDado);

                return true;
            }
            catch (Exception ex)
            {
                Msg.Warning("Não foi possível importar os dados de Administradoras. " + ex.Message);
                MsgErro = "Não foi possível importar os dados de Administradoras." + ex;   //Controle de erros
                _errorCount++;                                                             //Controle de erros
                return false;
            }
        }

        /// <summary>
        /// Recomputes usa_tef for every central administrator, active or not, that has a matching
        /// payment form, working through them grouped by payment form. In each pass, one row with
        /// usa_tef = 1 from the current group is written and removed. Once a group has no TEF rows
        /// left, its remaining rows are written together.
        /// </summary>
        private void CarregarVinculoAdmTef(DateTime dtUltimoImportacaoDado)
        {
            try
            {
                StringBuilder sbQuery = new StringBuilder();
                sbQuery.Append("select a.codadministradora,  a.nome, ");
                sbQuery.Append("case when a.codformapgto is null then f.CODFORMA else a.codformapgto end as codformapgto, ");
                sbQuery.Append("f.descricao, a.idtef as idtef_adm, t.idtef as idtef,  ");
                // usa_tef is 1 only when the administrator is active and points to a TEF that
                // exists and is not marked 'N' as installed. The result is an int, which is why it
                // is read below with Field<int>.
                sbQuery.Append("case when a.IDTEF is null or a.INATIVO = 'S' or t.instalado = 'N'or t.IDTEF is null then 0 else 1 end as usa_tef, ");
                // The change stamp prefers the administrator's own date and time. It falls back to
                // the payment form's, and then to the 1900 floor.
                sbQuery.Append("case when (cast(a.DTALTER as datetime) + CAST(a.HRALTER AS DATETIME))  is null then ");
                sbQuery.Append("isnull((cast(f.DTALTER as datetime) + CAST(f.HRALTER AS DATETIME)), cast('01-01-1900' as datetime)) ");
                sbQuery.Append("else (cast(a.DTALTER as datetime) + CAST(a.HRALTER AS DATETIME)) end as dtalter ");
                sbQuery.Append("from CDADMINISTRADORAS a ");
                // The inner join drops administrators whose payment form is not in CDFORMAPGTO.
                // The outer join keeps those without a TEF.
                sbQuery.Append("inner join CDFORMAPGTO f on f.CODFORMA = a.CODFORMAPGTO ");
                sbQuery.Append("left outer join CDTEF t on t.IDTEF = a.IDTEF ");
                sbQuery.Append("order by a.CODADMINISTRADORA");

                DataTable dtAdm = dbConn.AsDataset(sbQuery.AsString()).Tables[0];
                if (!dtAdm.IsNull() && dtAdm.Rows.Count > 0)
                {
                    try
                    {
                        // Uses dtAdm as a queue, removing each row once it has been written. The
                        // first row always matches its own payment-form filter, so each pass
                        // removes at least one row.
                        while (dtAdm.Rows.Count > 0)
                        {
                            // Selects every row sharing the first row's codformapgto (column index
                            // 2). The value goes through ToInt32 so the filter expression holds a
                            // plain integer.
                            List<DataRow> filtro = dtAdm
                              .Select("codformapgto = " + dtAdm.Rows[0].ItemArray[2].ToString().ToInt32().ToString()).ToList();

                            if (filtro.Any())
                            {
                                DataRow removerItem = null;
                                if (filtro.Count > 1)
                                {
                                    // Take rows A (form 5, usa_tef 0), B (form 5, usa_tef 1) and C
                                    // (form 8, usa_tef 0). The first pass finds B, then writes and
                                    // removes it. The next pass sees A alone for form 5, and the
                                    // last handles C. Each row is written once, with a group's TEF
                                    // rows before its non-TEF ones.
                                    List<DataRow> filtroTef = filtro.ToList().FindAll(x => x.Field<int>("usa_tef") == 1);
                                    if (filtroTef.Count > 0)
                                    {
                                        // Only the first TEF row is taken. Other TEF rows of the
                                        // same group are handled in later passes.
                                        removerItem = filtro.ToList().First(x => x.Field<int>("usa_tef") == 1);
                                    }
                                    else
                                    {
                                        // With no TEF row in the group, all its rows are written
                                        // and removed in one pass. Looping over filtro, a separate
                                        // list, is what allows removing them from dtAdm.Rows
                                        // inside the loop. removerItem stays null here, so the
                                        // block below is skipped.
                                        foreach (DataRow item in filtro)
                                        {
                                            AtualizarCadFormaPgto(item);

                                            dtAdm.Rows.Remove(item);
                                        }
                                        
                                    }
                                }
                                else
                                {
                                    removerItem = filtro[0];
                                }

                                if(removerItem != null)
                                {
                                    AtualizarCadFormaPgto(removerItem);
                                    dtAdm.Rows.Remove(removerItem);
                                }
                            }
                                
                        }
                    }catch(Exception ex)
                    {
                        // An exception in the loop ends it and leaves the remaining rows
                        // unprocessed. Database failures for a single row are caught inside
                        // AtualizarCadFormaPgto instead, and the loop goes on.
                        Msg.Warning("Não foi possível importar os dados de Forma de Pagamento com Administradoras. " + ex.Message);
                        MsgErro = "Não foi possível importar os dados de Forma de Pagamento com Administradoras." + ex;   //Controle de erros
                        _errorCount++;  //Controle de erros
                    }
                   
                }
            }
            catch (Exception ex)
            {
                Msg.Warning("Não foi possível importar os dados de Forma de Pagamento com Administradoras. " + ex.Message);
                MsgErro = "Não foi possível importar os dados de Forma de Pagamento com Administradoras." + ex;   //Controle de erros
                _errorCount++;  //Controle de erros
            }
        }

        /// <summary>
        /// Writes one administrator's usa_tef and, under a condition, its change stamp, as a batch
        /// of two statements on conSupervisor.
        /// </summary>
        private void AtualizarCadFormaPgto(DataRow row)
        {
            try
            {
                string sSql = "update imp_cad_administradora set usa_tef = @usa_tef where id_administradora = @id_administradora;";
                // The second statement runs only when three things hold: some row's
                // id_administradora equals the payment-form code, that row's stored stamp is older
                // than dtalter, and the code is positive (the subquery returns @codformapgto
                // itself). It then stamps dtalter on the row for @id_administradora. With no such
                // row the subquery is NULL and the comparison fails.
                string itemDesativado = " \n if((select @codformapgto from imp_cad_administradora where id_administradora = @codformapgto and datahora_alteracao < @datahora_alteracao) > 0)  \n" +
                                        " update imp_cad_administradora set datahora_alteracao = @datahora_alteracao where id_administradora = @id_administradora;";

                sSql += itemDesativado;
                DatabaseCommand cmd = new DatabaseCommand(conSupervisor);
                cmd.CommandText = sSql;
                // usa_tef arrives as the int 0 or 1 from the query and is converted to bool for
                // the column.
                cmd.Parameters["@usa_tef"] = row["usa_tef"].ConvertTo<bool>();
                cmd.Parameters["@id_administradora"] = row["codadministradora"];
                cmd.Parameters["@codformapgto"] = row["codformapgto"];
                cmd.Parameters["@datahora_alteracao"] = ConvertType.ToDateTime(row["dtalter"]);
                cmd.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                Msg.Warning("Não foi possível importar os dados de Forma de Pagamento com Administradoras." + row["codformapgto"] + ". " + ex.Message);
                MsgErro = "Não foi possível importar os dados de Forma de Pagamento com Administradoras." + row["codformapgto"] + ". " + ex;   //Controle de erros
                _errorCount++;  //Controle de erros
            }
        }

        /// <summary>
        /// Makes the same insert-or-update choice as ValidaOperadores, using ConvertType for the
        /// conversions. Existing rows go to AtualizarAdministradora.
        /// </summary>
        private void ValidaAdministradoras()
        {
            if( _dtExterno != null ) {
                foreach (DataRow dr in _dtExterno.Rows)
                {

                    // id_adm is -1 for administrators not yet in the local table.
                    int id_matriz = ConvertType.ToInt32(dr["id_adm"]);
                    DateTime dtMatriz = ConvertType.ToDateTime(dr["dtalter"]);
                    DateTime dtLocal = ConvertType.ToDateTime(dr["datahora_alteracao"]);

                    //Muda o script conforme a alteração no BD
                    if (id_matriz != -1)
                    {
                        // The comparison is inclusive, as for operators, so an equal stamp still
                        // rewrites the row.
                        if (dtMatriz >= dtLocal)
                            AtualizarAdministradora(dr);
                    }
                    else // insere Administradora, caso nao exista
                    {
                        InserirAdministradora(dr);
                    }
                }
            }
            else {
                // Taken when _dtExterno is null, for example when the query in
                // PreencheDataTableAdministradoras threw after clearing it.
                Msg.Warning("Não foi possível importar os dados de Administradoras. ");
                MsgErro = "Não foi possível importar os dados de Administradoras.";   //Controle de erros
                _errorCount++;  //Controle de erros
            }
        }

        /// <summary>
        /// Inserts one central administrator into the local table. The company id comes from
        /// ID_Empresa, and the other values are copied from the row unconverted, so the flag
        /// columns receive the 'True'/'False' text the query produced. A failure is warned with the
        /// administrator code and counted, and the caller continues with the next row.
        /// </summary>
        private void InserirAdministradora(DataRow drExt)
        {
            try
            {
                string sSql = "insert into imp_cad_administradora (id_empresa, id_administradora, descricao, id_forma_pgto, id_tef, " +
                    "usa_tef, imprime_contra_vale, lanca_titulo_receber_baixado, lanca_titulo_pagar_baixado, " +
                    " cnpj_fornecedor, perc_taxa_adm,id_fornecedor, " +
                    " verifica_dados_cliente, datahora_alteracao,datahora_insercao, codigo_bandeira, tipo_cartao, pega_venc_cli) values (@id_empresa, @id_administradora, @descricao, @id_forma_pgto, @id_tef, " +
                    "@usa_tef, @imprime_contra_vale, @lanca_titulo_receber_baixado, @lanca_titulo_pagar_baixado, @cnpj_fornecedor, @perc_taxa_adm, @id_fornecedor, @verifica_dados_cliente, @datahora_alteracao" +
                    ", @datahora_insercao, @codigo_bandeira, @tipo_cartao, @pega_venc_cli);";

                DatabaseCommand cmd = new DatabaseCommand(conSupervisor);
                cmd.CommandText = sSql;
                cmd.Parameters["@id_empresa"] = ID_Empresa;
                cmd.Parameters["@id_administradora"] = drExt["CODADMINISTRADORA"];
                cmd.Parameters["@descricao"] = drExt["nome"];
                cmd.Parameters["@id_forma_pgto"] = drExt["id_forma_pgto"];
                cmd.Parameters["@id_tef"] = drExt["id_tef"];
                cmd.Parameters["@usa_tef"] = drExt["TEF"];
                cmd.Parameters["@lanca_titulo_pagar_baixado"] = drExt["LANC_BT_FINANC_PAGAR"];
                cmd.Parameters["@lanca_titulo_receber_baixado"] = drExt["LANC_BT_FINANC_RECEBER"];
                cmd.Parameters["@imprime_contra_vale"] = drExt["IMP_CONTRA_VALE"];
                cmd.Parameters["@id_fornecedor"] = drExt["codforn"];
                cmd.Parameters["@cnpj_fornecedor"] = drExt["CNPJ"];
                cmd.Parameters["@perc_taxa_adm"] = drExt["perctaxaadm"];
                cmd.Parameters["@verifica_dados_cliente"] = drExt["checa_cli"];
                // Both stamps take the central change time, and later imports compare the central
                // stamp against this stored value.
                cmd.Parameters["@datahora_alteracao"] = drExt["dtalter"];
                cmd.Parameters["@datahora_insercao"] = drExt["dtalter"];
                cmd.Parameters["@codigo_bandeira"] = drExt["codigo_bandeira"];
                cmd.Parameters["@tipo_cartao"] = drExt["tipo_cartao"];
                cmd.Parameters["@pega_venc_cli"] = drExt["pega_venc_cli"];
                bool added = cmd.ExecuteNonQuery() > 0;
            }
            catch (Exception ex)
            {
                Msg.Warning("Não foi possível importar os dados de Administradoras." + drExt["CODADMINISTRADORA"] + ". " + ex.Message);
                MsgErro = "Não foi possível importar os dados de Administradoras." + drExt["CODADMINISTRADORA"] + ". " + ex;   //Controle de erros
                _errorCount++;  //Controle de erros
            }
        }
        #endregion Administradora
    }
}
