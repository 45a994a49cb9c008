/*
 * Copies PDV and integration parameters from the source database (dbConn) into the supervisor
 * database (conSupervisor), and writes a plain-text SQL script of IF/ELSE/END blocks that brings
 * each configured table up to date on the PDVs. The parameter imports share the _dtExterno field
 * and report every failure through Msg.Warning, MsgErro and _errorCount, then carry on rather than
 * rethrow. The script path goes ProcessaTabela, then getSqlProcesso and PerATU to filter rows by
 * change date unless RefazAtualizacao is set, then GravaScriptTabela to emit statements.
 * OpenArqScript must run before any GravaScript call and CloseArqScript after the last one,
 * because all script output goes through the ArqScript writer. Progress and errors reach the
 * caller only through the optional ExibeInfo, ExibeProcesso and ExibeErro callbacks.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

using System.IO;
using System.Text;
using Draberix.Database;
using Draberix.Framework.Data;
using Draberix.Class;
using Draberix.Serialization;
using Draberix.Dialog;

namespace Draberix.Solus.EnviaCargaPDV {
    public partial class EnviaCargaPDV {

        #region MÉTODOS

        /// <summary>
        /// Inserts one imp_param_pdv row in the supervisor database from a source parameter row.
        /// Most values are passed through unchanged, a few are normalised to text or to 0/1, and
        /// the closing type is defaulted. drExt must carry every source column read below, because
        /// a missing column throws from the indexer and lands in the catch.
        /// </summary>
        private void InserirParamPdv(DataRow drExt) {
            try {
                // Columns and values match only by position, so a column added to one list needs
                // its value in the same place in the other. @id_empresa fills both id_empresa and
                // id_param_pdv, the two timestamps come from the server's sysdatetime(), and
                // num_digito_balanca is always written as 5 whatever the source holds.
                var SQL = "insert into imp_param_pdv " +
                    " (id_empresa," +
                    " id_param_pdv," +
                    " cod_tipo_montagem_produto," +
                    " cod_tipo_comissao," +
                    " vlr_max_sangria," +
                    " vlr_max_peso_balanca," +
                    " solicita_vendedor," +
                    " msg_promo_ecf," +
                    " msg_cabecalho_nf," +
                    " msg_rodape_nf," +
                    " msg_promo_emissao_lista," +
                    " usa_mesa," +
                    " define_limite_mesa," +
                    " usa_consumacao," +
                    " inclui_couvert_consumacao," +
                    " dir_arq_local," +
                    " imprime_valores_fech_dia," +
                    " imprime_fech_caixa_cego," +
                    " usa_tipo_fech_caixa_cego," +
                    " verifica_fech_impressora," +
                    " tipo_fech_caixa_cego," +
                    " hora_min_fech_caixa," +
                    " permite_red_z_caixa_aberto," +
                    " imprime_mesa_lugar," +
                    " nr_vias_comprovante_venda," +
                    " rgb_formulario," +
                    " rgb_componente," +
                    " msg_adicional_sat," +
                    " solicita_impressao_extrato_cfe," +
                    " tipo_impressao_extrato_cfe," +
                    " tam_min_descricao_item," +
                    " tipo_contingencia_nfce," +
                    " just_contingencia_nfce," +
                    " cod_seg_contribuinte_nfce," +
                    " tipo_nfce," +
                    " info_adic_nfce," +
                    " dir_arq_nfce," +
                    " senha_certificado_nfce," +
                    " caminho_certificado_nfce," +
                    " id_tef," +
                    " datahora_insercao," +
                    " datahora_alteracao," +
                    " regra_iat," +
                    " num_digito_vlr," +
                    " num_digito_qtde," +
                    " num_digito_balanca," +
                    " dir_arq_nfp," +
                    " dir_arq_impressao," +
                    " cod_barra_compl_consumacao," +
                    " cod_barra_compl_couvert," +
                    " id_forma_pgto_1," +
                    " id_forma_pgto_2," +
                    " id_forma_pgto_3," +
                    " id_forma_pgto_4," +
                    " dir_arq_cfe," +
                    " senha_numero_digitos_pdv," +
                    " senha_numero_digitos_senha," +
                    " verifica_limite_saldo_cliente," +
                    " desconto_maximo_permitido," +
                    " desconto_senha," +
                    " alter_lanc_fin_pedido," +
                    " id_cod_seg_contribuinte_nfce," +
                    " tipo_senha," +
                    " imprime_cupom_treinamento," +
                    " exibe_opcao_cupom_treinamento," +
                    " pede_senha_venda_multipla," +
                    " calc_vlr_liquido_tx_servico," +
                    " cod_barra_compl_txservico," +
                    " PERMITE_TROCO_GORJETA," +
                    " exibe_tela_alterar_parcela," +
                    " exibe_total_consulta_comanda," +
                    " exibe_tela_justificativa_cancel," +
                    " texto_gerar_comanda," +
                    " texto_fechar_comanda," +
                    " texto_emitir_lista_comanda," +
                    " texto_menu_comanda," +
                    " pede_num_pessoas_gerar_fechar_comanda," +
                    " imprime_remoto_fechar_comanda, " +
                    " barrar_cliente_nao_cadastrado," +
                    " itens_auxiliares_apos_geradores" +
                    " ) " +
                         " values " +
                    " (@id_empresa," +
                    " @id_empresa," +
                    " @id_tipo_montagem_produto," +
                    " @cod_tipo_comissao, " +
                    " @vlr_max_sangria," +
                    " @vlr_max_peso_balanca," +
                    " @solicita_vendedor," +
                    " @msg_promo_ecf," +
                    " @msg_cabecalho_nf," +
                    " @msg_rodape_nf," +
                    " @msg_promo_emissao_lista," +
                    " @usa_mesa," +
                    " @define_limite_mesa," +
                    " @usa_consumacao," +
                    " @inclui_couvert_consumacao," +
                    " @dir_arq_local," +
                    " @imprime_valores_fech_dia," +
                    " @imprime_fech_caixa_cego," +
                    " @usa_tipo_fech_caixa_cego," +
                    " @verifica_fech_impressora," +
                    " @tipo_fech_caixa_cego," +
                    " @hora_min_fech_caixa," +
                    " @permite_red_z_caixa_aberto," +
                    " @imprime_mesa_lugar," +
                    " @nr_vias_comprovante_venda," +
                    " @rgb_formulario," +
                    " @rgb_componente," +
                    " @msg_adicional_sat, " +
                    " @solicita_impressao_extrato_cfe, " +
                    " @tipo_impressao_extrato_cfe, " +
                    " @tam_min_descricao_item, " +
                    " @tipo_contingencia_nfce, " +
                    " @just_contingencia_nfce, " +
                    " @cod_seg_contribuinte_nfce, " +
                    " @tipo_nfce, " +
                    " @info_adic_nfce, " +
                    " @dir_arq_nfce_local,"+
                    " @senha_certificado_nfce,"+
                    " @caminho_certificado_nfce,"+
                    " @id_tef, " +
                    " sysdatetime(), " +
                    " sysdatetime(), " +
                    " @regra_iat, " +
                    " @num_digito_vlr," +
                    " @num_digito_qtde," +
                    " 5," +
                    " @dir_arq_nfp," +
                    " @dir_arq_impressao," +
                    " @cod_barra_compl_consumacao," +
                    " @cod_barra_compl_couvert," +
                    " @id_forma_pgto_1," +
                    " @id_forma_pgto_2," +
                    " @id_forma_pgto_3," +
                    " @id_forma_pgto_4," +
                    " @dir_arq_cfe," +
                    " @senha_numero_digitos_pdv," +
                    " @senha_numero_digitos_senha," +
                    " @verifica_limite_saldo_cliente," +
                    " @desconto_maximo_permitido," +
                    " @desconto_senha," +
                    " @alter_lanc_fin_pedido," +
                    " @id_cod_seg_contribuinte_nfce," +
                    " @tipo_senha," +
                    " @imprime_cupom_treinamento," +
                    " @exibe_opcao_cupom_treinamento, " +
                    " @pede_senha_venda_multipla," +
                    " @calc_vlr_liquido_tx_servico, " +
                    " @cod_barra_compl_txservico," +
                    " @PERMITE_TROCO_GORJETA," +
                    " @exibe_tela_alterar_parcela," +
                    " @exibe_total_consulta_comanda, " +
                    " @exibe_tela_justificativa_cancel, " +
                    " @texto_gerar_comanda," +
                    " @texto_fechar_comanda," +
                    " @texto_emitir_lista_comanda," +
                    " @texto_menu_comanda," +
                    " @pede_num_pessoas_gerar_fechar_comanda, " +
                    " @imprime_remoto_fechar_comanda, " +
                    " @barrar_cliente_nao_cadastrado," +
                    " @itens_auxiliares_apos_geradores);";

                // Parameters are bound by name, and the source column names often differ from the
                // target ones. For example, tipo_mont feeds @id_tipo_montagem_produto and
                // PDV_PASTAVENDA feeds @dir_arq_local, so each mapping has to be checked one by
                // one.
                var cmdPDV = new DatabaseCommand(conSupervisor) { CommandText = SQL };
                cmdPDV.Parameters["@id_empresa"] = ID_Empresa;
                cmdPDV.Parameters["@id_tipo_montagem_produto"] = drExt["tipo_mont"];
                cmdPDV.Parameters["@cod_tipo_comissao"] = drExt["cod_tipo_comissao"];
                cmdPDV.Parameters["@vlr_max_sangria"] = drExt["vlr_max_sangria"];
                cmdPDV.Parameters["@vlr_max_peso_balanca"] = drExt["vlr_max_peso_balanca"];
                cmdPDV.Parameters["@solicita_vendedor"] = drExt["pede_vendedor"];
                cmdPDV.Parameters["@msg_promo_ecf"] = drExt["MSG_PROMO_ECF"];
                cmdPDV.Parameters["@msg_cabecalho_nf"] = drExt["CABECALHO_NAO_FISCAL"];
                cmdPDV.Parameters["@msg_rodape_nf"] = drExt["RODAPE_NAO_FISCAL"];
                cmdPDV.Parameters["@msg_promo_emissao_lista"] = drExt["MSG_PROMO_EMISSAOLISTA"];
                cmdPDV.Parameters["@usa_mesa"] = drExt["usa_mesa"];
                cmdPDV.Parameters["@define_limite_mesa"] = drExt["define_limite_mesa"];
                cmdPDV.Parameters["@usa_consumacao"] = drExt["usa_consumacao"];
                cmdPDV.Parameters["@inclui_couvert_consumacao"] = drExt["inclui_couvert_consumacao"];
                cmdPDV.Parameters["@dir_arq_local"] = drExt["PDV_PASTAVENDA"];
                cmdPDV.Parameters["@imprime_valores_fech_dia"] = drExt["imprime_valores_fech_dia"];
                cmdPDV.Parameters["@imprime_fech_caixa_cego"] = drExt["imprime_fech_caixa_cego"];
                cmdPDV.Parameters["@usa_tipo_fech_caixa_cego"] = drExt["usa_tipo_fech_caixa_cego"];
                cmdPDV.Parameters["@verifica_fech_impressora"] = drExt["verifica_fech_impressora"];

                string TipoFechamento = "P";
                // The stored text is compared by value against "N"; a null value or "N" leaves
                // "P" in place, and any other configured value is taken.
                if (drExt["TIPO_FECHAMENTO"] != DBNull.Value && drExt["TIPO_FECHAMENTO"].AsString() != "N") {
                    TipoFechamento = drExt["TIPO_FECHAMENTO"].AsString();
                }

                cmdPDV.Parameters["@tipo_fech_caixa_cego"] = TipoFechamento;
                cmdPDV.Parameters["@hora_min_fech_caixa"] = drExt["hora_min_fech_caixa"];
                cmdPDV.Parameters["@permite_red_z_caixa_aberto"] = drExt["permite_red_z_caixa_aberto"];
                cmdPDV.Parameters["@imprime_mesa_lugar"] = drExt["imprime_mesa_lugar"];
                cmdPDV.Parameters["@nr_vias_comprovante_venda"] = drExt["nr_vias_comprovante_venda"];
                cmdPDV.Parameters["@rgb_formulario"] = drExt["CODCORFORM"];
                cmdPDV.Parameters["@rgb_componente"] = drExt["CODCORCAMPODADOS"];
                cmdPDV.Parameters["@msg_adicional_sat"] = drExt["msg_adicional_sat"];
                cmdPDV.Parameters["@solicita_impressao_extrato_cfe"] = drExt["solicita_impressao_extrato_cfe"];
                cmdPDV.Parameters["@tipo_impressao_extrato_cfe"] = drExt["tipo_impressao_extrato_cfe"];
                // Here and in several lines below, the value goes through AsString, so the
                // parameter gets text rather than the column's own type. The rest pass the raw
                // column value, DBNull included.
                cmdPDV.Parameters["@tam_min_descricao_item"] = drExt["tam_min_descricao_item"].AsString();
                cmdPDV.Parameters["@tipo_contingencia_nfce"] = drExt["tipo_contingencia_nfce"];
                cmdPDV.Parameters["@just_contingencia_nfce"] = drExt["just_contingencia_nfce"];
                cmdPDV.Parameters["@cod_seg_contribuinte_nfce"] = drExt["cod_seg_contribuinte_nfce"];
                cmdPDV.Parameters["@tipo_nfce"] = drExt["tipo_imp_nfce"];
                cmdPDV.Parameters["@info_adic_nfce"] = drExt["info_adic_nfce"];
                cmdPDV.Parameters["@dir_arq_nfce_local"] = drExt["dir_arq_nfce_local"];
                cmdPDV.Parameters["@senha_certificado_nfce"] = drExt["senha_certificado_nfce"];
                cmdPDV.Parameters["@caminho_certificado_nfce"] = drExt["caminho_certificado_nfce"];
                cmdPDV.Parameters["@id_tef"] = drExt["idtef"];
                cmdPDV.Parameters["@regra_iat"] = drExt["regra_iat"].AsString();
                cmdPDV.Parameters["@num_digito_vlr"] = drExt["DIGITS_VENDA"].AsString();
                cmdPDV.Parameters["@num_digito_qtde"] = drExt["DIGITS_QTDE"].AsString();
                cmdPDV.Parameters["@dir_arq_nfp"] = drExt["PATH_SINTEGRA"].AsString();
                cmdPDV.Parameters["@dir_arq_impressao"] = drExt["PATH_IMP_REMOTA"].AsString();
                cmdPDV.Parameters["@cod_barra_compl_consumacao"] = drExt["CODBARRA_COMPLEM_CONSUMO"].AsString();
                cmdPDV.Parameters["@cod_barra_compl_couvert"] = drExt["CODBARRA_COMPLEM_COUVERT"].AsString();
                cmdPDV.Parameters["@cod_barra_compl_txservico"] = drExt["CODBARRA_COMPLEM_TXSERVICO"].AsString();
                cmdPDV.Parameters["@id_forma_pgto_1"] = drExt["fp1"].AsString();
                cmdPDV.Parameters["@id_forma_pgto_2"] = drExt["fp2"].AsString();
                cmdPDV.Parameters["@id_forma_pgto_3"] = drExt["fp3"].AsString();
                cmdPDV.Parameters["@id_forma_pgto_4"] = drExt["fp4"].AsString();
                cmdPDV.Parameters["@dir_arq_cfe"] = drExt["dir_arq_cfe"];
                cmdPDV.Parameters["@senha_numero_digitos_pdv"] = drExt["senha_nrdigitospdv"];
                cmdPDV.Parameters["@senha_numero_digitos_senha"] = drExt["senha_nrdigitossenha"];
                cmdPDV.Parameters["@verifica_limite_saldo_cliente"] = drExt["verifica_limite_saldo_cliente"];
                cmdPDV.Parameters["@desconto_maximo_permitido"] = drExt["desconto_maximo_permitido"];
                cmdPDV.Parameters["@desconto_senha"] = drExt["desconto_senha"];
                cmdPDV.Parameters["@alter_lanc_fin_pedido"] = drExt["alter_lanc_fin_pedido"];
                cmdPDV.Parameters["@id_cod_seg_contribuinte_nfce"] = drExt["id_cod_seg_contribuinte_nfce"];
                cmdPDV.Parameters["@tipo_senha"] = drExt["tipo_senha"];
                // The three training and multiple-sale flags become 1 only for an exact "S". Any
                // other text, or DBNull (whose ToString is empty), becomes 0.
                cmdPDV.Parameters["@imprime_cupom_treinamento"] = drExt["imprime_cupom_treinamento"].ToString() == "S" ? 1 : 0;
                cmdPDV.Parameters["@exibe_opcao_cupom_treinamento"] = drExt["exibe_opcao_cupom_treinamento"].ToString() == "S" ? 1 : 0;
                cmdPDV.Parameters["@pede_senha_venda_multipla"] = drExt["pede_senha_venda_multipla"].ToString() == "S" ? 1 : 0;
                cmdPDV.Parameters["@calc_vlr_liquido_tx_servico"] = drExt["calc_vlr_liquido_tx_servico"];
                cmdPDV.Parameters["@PERMITE_TROCO_GORJETA"] = drExt["PERMITE_TROCO_GORJETA"];
                cmdPDV.Parameters["@exibe_tela_alterar_parcela"] = drExt["exibe_tela_alterar_parcela"];
                cmdPDV.Parameters["@exibe_total_consulta_comanda"] = drExt["EXIBE_TOTAL_CONSULTA_COMANDA"];
                cmdPDV.Parameters["@exibe_tela_justificativa_cancel"] = drExt["exibe_tela_justificativa_cancel"];

                cmdPDV.Parameters["@texto_menu_comanda"] = drExt["CMD_TEXTOMENUCOMANDA"];
                cmdPDV.Parameters["@texto_gerar_comanda"] = drExt["CMD_TEXTOGERACOMANDA"];
                cmdPDV.Parameters["@texto_fechar_comanda"] = drExt["CMD_TEXTOFECHACOMANDA"];
                cmdPDV.Parameters["@texto_emitir_lista_comanda"] = drExt["CMD_TEXTOEMITIRLISTA"];
                cmdPDV.Parameters["@pede_num_pessoas_gerar_fechar_comanda"] = drExt["cmd_pede_num_pessoas_gerar_fechar"];
                cmdPDV.Parameters["@imprime_remoto_fechar_comanda"] = drExt["CMD_IMPRIME_REMOTO_FECHAR_COMANDA_MESA"];
                cmdPDV.Parameters["@barrar_cliente_nao_cadastrado"] = drExt["BARRAR_CLIENTE_NAO_CADASTRADO"];
                cmdPDV.Parameters["@itens_auxiliares_apos_geradores"] = drExt["CMD_ITENS_AUXILIARES_APOS_GERADORES"];

                var ok = cmdPDV.ExecuteNonQuery() > 0;

            } catch (Exception ex) {
                // The warning shows only ex.Message, but MsgErro keeps the whole exception text,
                // stack trace included. Nothing is rethrown, so the caller goes on and learns of
                // the failure only through _errorCount.
                Msg.Warning("Não foi possível importar os dados de Parâmetros de PDV. " + ex.Message);
                this.MsgErro = "Não foi possível importar os dados de Parâmetros de PDV." + ex;
                _errorCount++;
            }
        }


        /// <summary>
        /// Entry point for the integration-server parameter. It resets the error counter, loads the
        /// source and supervisor tables, and then reconciles them. Callers read _errorCount
        /// afterwards to see whether anything failed.
        /// </summary>
        public void ImportarParamSynoza() {

            _errorCount = 0;
            System.Data.DataTable dtSolus = new DataTable();

            // The && short-circuits, so the supervisor table is not queried when the source query
            // has already failed.
            if (PreencheDataTableParamSynoza() && PreencheDataTableParamSynozaSolus(out dtSolus)) {
                ValidaParamSynoza(dtSolus);
            } else {
                // A failed load has already incremented _errorCount inside its loader, so one
                // failure raises the count by two.
                _errorCount++;
            }
        }

        /// <summary>
        /// Reads the server folder from the source database into _dtExterno, the field that
        /// ValidaParamSynoza later compares against the supervisor row. Returns false only when the
        /// query throws.
        /// </summary>
        private bool PreencheDataTableParamSynoza() {
            try {
                // pasta_server is aliased to dir_arq_servidor so that both tables can be read by
                // the same column name in ValidaParamSynoza.
                var sqlExterno = "select top 1 pasta_server as dir_arq_servidor " +
                                 "from CFG_SYNOZA synoza ";

                // The table is cleared first, so a failed query leaves it null and ValidaParamSynoza
                // then reports an error.
                _dtExterno = null;

                var DS = dbConn.AsDataset(sqlExterno.AsString());

                // A query that returns no table is treated as an empty result; ValidaParamSynoza
                // reports it as missing data.
                _dtExterno = DS.Tables.Count > 0 ? DS.Tables[0] : new DataTable();

                return true;
            } catch (Exception ex) {
                Msg.Warning("Não foi possível importar os dados de Parâmetros de SYNOZA. " + ex.Message);
                this.MsgErro = "Não foi possível importar os dados de Parâmetros de SYNOZA." + ex;
                _errorCount++;
                return false;
            }
        }

        /// <summary>
        /// Reads the supervisor's current param_synoza row. On an exception, dtSolus stays null and
        /// the method returns false after recording the error.
        /// </summary>
        private bool PreencheDataTableParamSynozaSolus(out DataTable dtSolus) {
            dtSolus = null;
            try {
                var sqlSolus = "select top 1 * from param_synoza";
                dtSolus = conSupervisor.GetDataTable(sqlSolus);
                return true;
            } catch (Exception ex) {
                Msg.Warning("Não foi possível importar os dados de Parâmetros de SYNOZA. " + ex.Message);
                this.MsgErro = "Não foi possível importar os dados de Parâmetros de SYNOZA." + ex;
                _errorCount++;
                return false;
            }
        }

        /// <summary>
        /// Reconciles the two tables. A supervisor row whose folder differs from the source is
        /// updated, a missing supervisor row is created with fixed defaults and the source folder,
        /// and an empty source or a null table counts as an error.
        /// </summary>
        private void ValidaParamSynoza(DataTable dtSolus) {
            if (!_dtExterno.IsNull() && !dtSolus.IsNull()) {
                var rExternoCount = _dtExterno.Rows.Count;

                if (rExternoCount > 0) {

                    var strArqServidorExterno = _dtExterno.Rows[0]["dir_arq_servidor"].AsString();

                    if (dtSolus.Rows.Count > 0) {

                        var strArqServidorSolus = dtSolus.Rows[0]["dir_arq_servidor"].AsString();

                        // string.Equals is an ordinal, case-sensitive comparison. For example,
                        // "\\SRV\dados" against "\\srv\dados" counts as different and triggers the
                        // update, while equal text writes nothing at all.
                        if (!strArqServidorExterno.Equals(strArqServidorSolus)) {
                            //ATUALIZA O PARÂMETRO JÁ EXISTENTE NO SOLUS
                            AtualizarParamSynoza(_dtExterno.Rows[0]);
                        }
                    } else {
                        //INSERI UM NOVO PARAMETRO 
                        var sqlInsert = "insert into param_synoza " +
                              "(id_empresa," +
                              "tempo_espera_processo, " +
                              "tempo_maximo_processo, " +
                              "refazer_carga_dados, " +
                              " envia_carga_parametro," +
                              " envia_carga_produto," +
                              " envia_carga_dado," +
                              " ativo," +
                              " url_srv_synoza, " +
                              " datahora_insercao," +
                              " datahora_alteracao," +
                              " processo_automatico," +
                              " dir_arq_servidor) " +
                              "values (@id_empresa," +
                              "@tempo_espera_processo," +
                              "@tempo_maximo_processo," +
                              "@refazer_carga_dados, " +
                              "@envia_carga_parametro," +
                              "@envia_carga_produto," +
                              "@envia_carga_dado," +
                              "@ativo," +
                              "@url_srv_synoza," +
                              " @datahora_insercao," +
                              " @datahora_alteracao," +
                              " @processo_automatico," +
                              " @dir_arq_servidor) ";

                        // The new row gets the company id, fixed starting values and the folder
                        // read from the source. The two wait values are bound as text.
                        var cmdPDV = new DatabaseCommand(conSupervisor) { CommandText = sqlInsert };
                        // The time is taken once from the database server, so datahora_insercao
                        // and datahora_alteracao receive the same value.
                        var dtAtual = conSupervisor.GetDateTimeServer();

                        cmdPDV.Parameters["@id_empresa"] = this.ID_Empresa;
                        cmdPDV.Parameters["@tempo_espera_processo"] = "30";
                        cmdPDV.Parameters["@tempo_maximo_processo"] = "3600";
                        cmdPDV.Parameters["@ativo"] = 1;
                        cmdPDV.Parameters["@datahora_alteracao"] = dtAtual;
                        cmdPDV.Parameters["@datahora_insercao"] = dtAtual;
                        cmdPDV.Parameters["@url_srv_synoza"] = "net.tcp://localhost:8986";
                        cmdPDV.Parameters["@processo_automatico"] = 0;
                        cmdPDV.Parameters["@refazer_carga_dados"] = 0;
                        cmdPDV.Parameters["@envia_carga_parametro"] = 1;
                        cmdPDV.Parameters["@envia_carga_produto"] = 1;
                        cmdPDV.Parameters["@envia_carga_dado"] = 1;
                        cmdPDV.Parameters["@dir_arq_servidor"] = strArqServidorExterno;

                        // This insert is not inside a try/catch, so a database error here
                        // propagates out of ImportarParamSynoza instead of being counted in
                        // _errorCount.
                        cmdPDV.ExecuteNonQuery();

                    }
                } else {
                    // The source query succeeded but returned no CFG_SYNOZA row, so there is no
                    // folder to copy.
                    Msg.Warning("Não foi possível importar os dados de Parâmetros de SYNOZA. ");
                    MsgErro = "Não foi possível importar os dados de Parâmetros de SYNOZA.";
                    _errorCount++;
                }
            } else {
                // Reached when either table reference is null. ImportarParamSynoza only calls this
                // method after both loaders report success.
                Msg.Warning("Não foi possível importar os dados de Parâmetros de SYNOZA. ");
                MsgErro = "Não foi possível importar os dados de Parâmetros de SYNOZA.";
                _errorCount++;
            }
        }

        /// <summary>
        /// Overwrites only the server folder and the change time, the latter taken from the
        /// server's sysdatetime(). The WHERE clause filters on id_empresa alone, so every
        /// param_synoza row of this company is changed.
        /// </summary>
        private void AtualizarParamSynoza(DataRow drExt) {
            try {
                var sqlUpdate = "update param_synoza " +
                                    "set " +
                                    "dir_arq_servidor = @dir_arq_servidor " +
                                    ", datahora_alteracao = sysdatetime() " +
                                    "where id_empresa = @id_empresa ";

                var cmdSynoza = new DatabaseCommand(conSupervisor) { CommandText = sqlUpdate };

                cmdSynoza.Parameters["@id_empresa"] = this.ID_Empresa;
                cmdSynoza.Parameters["@dir_arq_servidor"] = drExt["dir_arq_servidor"].AsString();

                cmdSynoza.ExecuteNonQuery();
            } catch (Exception ex) {
                Msg.Warning("Não foi possível importar os dados de Parâmetros de SYNOZA. " + ex.Message);
                this.MsgErro = "Não foi possível importar os dados de Parâmetros de SYNOZA." + ex;
                _errorCount++;
            }
        }


        /// <summary>
        /// Returns a SQL fragment, not a value, meant to be embedded in a larger query. The
        /// fragment yields the last user update time SQL Server recorded for the named table in the
        /// current database.
        /// </summary>
        public string GetStrSqlTableUpdateDateTime(string tableName, bool addIsNull) {
            string sql = "";

            // Joins the index usage statistics to sys.tables by object_id and filters by db_id()
            // and by the table name quoted through ToQuoted. When no statistics row matches, the
            // subquery yields NULL.
            string coalesce = " (select last_user_update from sys.dm_db_index_usage_stats dmi  JOIN sys.tables syst ON (syst.object_id = dmi.object_id)  where database_id = db_id() and syst.name = " + tableName.ToQuoted() + ") ";

            string addIsNullStr = " isnull({0}, SYSDATETIME()) ";
            if (addIsNull) {
                // With addIsNull set, the subquery becomes the {0} argument of isnull, so a NULL
                // result falls back to the current server time. For example, "CAD_X" gives "
                // isnull( (select … syst.name = <quoted CAD_X>) , SYSDATETIME()) ".
                sql = addIsNullStr.FormatString(coalesce);
            } else {
                sql = coalesce;
            }

            return sql;
        }

        /// <summary>
        /// Runs sqlExterna once per batch of at most 1500 ids, with each batch written as a
        /// comma-separated list and a closing ")". The prefix must therefore end where the first id
        /// belongs, typically after an opening "(".
        /// </summary>
        private void ExecutaComandoSqlGrande(List<Int32> result, string sqlExterna) {
            var cmd = new DatabaseCommand(conSupervisor);
            //NÚMERO HARDCODED A CADA 1500 DADOS

            var listExec = new List<int>();
            // Works on a copy, so the caller's list is left untouched while batches are removed.
            listExec.AddRange(result);
            // An empty result sends no statement.
            if (listExec.Count == 0) {
                return;
            }
            // Worked example: 3200 ids give three statements of 1500, 1500 and 200 ids. The last
            // id in a batch gets no trailing ", ", so 3 ids 4, 8, 9 produce prefix + "4, 8, 9)".
            do {
                var sqlInsert = new System.Text.StringBuilder();

                sqlInsert.Append(sqlExterna);
                // A full batch takes exactly the first 1500 ids and then removes them. Any
                // remainder of 1 to 1499 goes through the else branch, which empties the list and
                // ends the loop.
                if (listExec.Count() >= 1500) {
                    for (int i = 0; i < 1500; i++) {
                        if (i + 1 == 1500) {
                            sqlInsert.Append(listExec[i]);
                        } else {
                            sqlInsert.Append(listExec[i].ToString() + ", ");
                        }
                    }
                    sqlInsert.Append(")");

                    // Each batch is its own command executed on its own. A failure in a later
                    // batch throws after earlier batches have already run, and nothing here
                    // catches it.
                    cmd = new DatabaseCommand(conSupervisor) { CommandText = sqlInsert.ToString() };

                    cmd.ExecuteNonQuery();
                    listExec.RemoveRange(0, 1500);
                } else {

                    for (int i = 0; i < listExec.Count(); i++) {
                        if (i + 1 == listExec.Count()) {
                            sqlInsert.Append(listExec[i]);
                        } else {
                            sqlInsert.Append(listExec[i].ToString() + ", ");
                        }
                    }
                    sqlInsert.Append(")");

                    cmd = new DatabaseCommand(conSupervisor) { CommandText = sqlInsert.ToString() };

                    cmd.ExecuteNonQuery();
                    listExec.RemoveRange(0, listExec.Count());
                }
            } while (listExec.Count() > 0);
        }

        /// <summary>
        /// Queries one configured table from the source database and writes script statements for
        /// each returned row. Returns true when the query and writing succeed, even with no rows,
        /// and false after reporting an exception through ShowMostraErro.
        /// </summary>
        private bool ProcessaTabela(ItemCfgTabela itm) {
            DataSet D;
            int i;

            try {
                ShowMostraInfo(itm.Titulo);
                ShowMostraInfo("--");

                // The SQL may already be filtered by change date through getSqlProcesso and
                // PerATU.
                D = dbConn.AsDataset(getSqlProcesso(itm), "SQL");

                // A missing result table or zero rows writes nothing to the script, not even the
                // CAD_CONDFORMA delete.
                if (D.Tables.Count != 0 && D.Tables[0].Rows.Count > 0) {
                    // The full delete is written once, before any of the table's rows, so the rows
                    // that follow rebuild the table.
                    if (itm.Tabela == "CAD_CONDFORMA") {
                        GravaScript("DELETE FROM CAD_CONDFORMA");
                    }
                    for (i = 0; i < D.Tables[0].Rows.Count; i++) {
                        ShowMostraProcesso(i, D.Tables[0].Rows.Count);
                        // Ast is one shared builder, cleared for each row and refilled with every
                        // column of that row before GravaScriptTabela uses it.
                        Ast.Clear();
                        Ast.Table = itm.Tabela;
                        for (int j = 0; j < D.Tables[0].Columns.Count; j++) {
                            var itmCol = D.Tables[0].Columns[j];

                            // INATIVO is not written as a field. GravaScriptTabela reads it from
                            // the dataset instead to decide between delete and update.
                            if (itmCol.ColumnName == "INATIVO") {
                                continue;
                            }

                            // The column's CLR type picks the conversion. Any type other than
                            // string, int or DateTime, such as bool, long or double, is added
                            // through ToDecimal.
                            if (itmCol.DataType == typeof(string)) {
                                Ast.AddField(itmCol.ColumnName, ConvertValue.ToString(itmCol.ColumnName, i, D));
                            } else if (itmCol.DataType == typeof(int)) {
                                Ast.AddField(itmCol.ColumnName, ConvertValue.ToInt(itmCol.ColumnName, i, D));
                            } else if (itmCol.DataType == typeof(DateTime)) {
                                // Dates become text in "yyyy-MM-dd HH:mm:ss" form, so 5 March 2021
                                // 14:07 becomes "2021-03-05 14:07:00".
                                Ast.AddField(itmCol.ColumnName, ConvertValue.ToDateTime(itmCol.ColumnName, i, D).ToString("yyyy-MM-dd HH:mm:ss"));
                            } else {
                                Ast.AddField(itmCol.ColumnName, ConvertValue.ToDecimal(itmCol.ColumnName, i, D));
                            }

                        }
                        GravaScriptTabela(Ast, i, D, itm);
                    }
                }
                // The dataset is disposed only on the success path.
                D.Dispose();
                return true;
            } catch (Exception ex) {
                // The title is reported first and then the full exception text. The method falls
                // through to return false.
                ShowMostraErro("Não foi possível processar : " + itm.Titulo);
                ShowMostraErro(ex.ToString());
            }
            return false;
        }

        /// <summary>
        /// Only items marked ValidaData get the change-date filter. All others run their SQL
        /// exactly as configured.
        /// </summary>
        private string getSqlProcesso(ItemCfgTabela itm) {
            if (itm.ValidaData) {
                return PerATU(RefazAtualizacao, itm.Alias, itm.SQL);
            } else {
                return itm.SQL;
            }
        }

        /// <summary>
        /// Adds a "changed after DtInicio" condition to sql unless a full reload is requested. A
        /// "{0}" placeholder marks where " WHERE …" goes, and without one the clause is appended at
        /// the end.
        /// </summary>
        private string PerATU(bool refazerAtualizacao, string Prefixo, string sql) {
            try {
                if (!refazerAtualizacao) {
                    string sCampo;
                    string sWhere;
                    string sCondicao;

                    // The date and time columns DTALTER and HRALTER, prefixed with the alias, are
                    // combined by dbConn into one comparable expression.
                    sCampo = dbConn.getDateTimeConcatenado(getAlias(Prefixo) + "DTALTER", getAlias(Prefixo) + "HRALTER");
                    sWhere = "";
                    sCondicao = sCampo + " > " + trataData(DtInicio);

                    // Example: "SELECT * FROM CAD_X X {0} ORDER BY 1" with alias "X" becomes
                    // "SELECT * FROM CAD_X X  WHERE <X.DTALTER+X.HRALTER> > '<DtInicio>' ORDER BY
                    // 1". Without "{0}", the clause lands after any ORDER BY already in the text.
                    if (sql.Contains("{0}")) {
                        sWhere = string.Format(sql, " WHERE " + sCondicao);
                    } else {
                        sWhere = sql + " WHERE " + sCondicao;
                    }
                    return sWhere;
                } else {
                    // On a full reload, the placeholder is replaced by nothing, so every row is
                    // returned.
                    return sql.Contains("{0}") ? string.Format(sql, "") : sql;
                }
            } catch {
                return "";
            }


        }

        /// <summary>
        /// Converts the date through dbConn with the Date field type and wraps the result with
        /// QuotedStr, ready to paste into a comparison.
        /// </summary>
        private string trataData(DateTime aData) {
            return dbUt.QuotedStr(dbConn.getDbDateValue(enmTypeDateField.Date, aData));
        }

        /// <summary>
        /// Turns an alias into a column prefix: "P" gives "P.", while an empty alias gives an empty
        /// prefix so unqualified column names still work.
        /// </summary>
        private string getAlias(string Alias) {
            if (Alias == "") {
                return "";
            } else {
                return Alias + ".";
            }
        }

        /// <summary>
        /// Writes one script block that empties every configured table, guarded by a check on
        /// CFG_VDA. The block opens and closes its own script file.
        /// </summary>
        public void DeletaDados() {
            OpenArqScript();
            // When the check query finds CAIXA_ABERTO = 'S', the script's IF branch runs EXIT and
            // nothing is deleted.
            GravaScriptIF("SELECT CAIXA_ABERTO FROM CFG_VDA WHERE CAIXA_ABERTO = 'S'");
            GravaScript(" EXIT");
            GravaScriptELSE();
            var max = bs.Tabelas.Count - 1;
            // Tables are deleted from the last configured one to the first, the reverse of their
            // order in bs.Tabelas.
            for (int i = max; i >= 0; i--) {
                GravaScript(" DELETE FROM " + bs.Tabelas[i].Tabela);
            }
            GravaScriptEND();
            CloseArqScript();
        }

        /// <summary>
        /// These helpers each write one line of the script's IF/ELSE/END block syntax. Callers must
        /// pair every IF with an END themselves.
        /// </summary>
        private void GravaScriptIF(string xCondicao) {
            GravaScript("IF " + xCondicao);
        }
        private void GravaScriptIF_NOT(string xCondicao) {
            GravaScript("IF NOT " + xCondicao);
        }
        private void GravaScriptELSE() {
            this.GravaScript("ELSE");
        }
        private void GravaScriptEND() {
            this.GravaScript("END");
        }

        /// <summary>
        /// Writes the statements for one source row. Tables without keys get insert-if-empty plus
        /// update, keyed tables get update-or-insert, and in normal mode an inactive row becomes a
        /// delete.
        /// </summary>
        private void GravaScriptTabela(Draberix.Sql_Assistant.SqlAssistant aSqlAst, int idx, DataSet D, ItemCfgTabela itm) {

            // These deletes are written before every row of CAD_FORMAPGTO or CAD_CONDPGTO, not
            // once per table.
            if (itm.Tabela == "CAD_FORMAPGTO") {
                GravaScriptDeleteForma();
            } else if (itm.Tabela == "CAD_CONDPGTO") {
                GravaScriptDeleteCondForma();
            }

            bool inativo = false;

            List<ValChave> listaValoresChave = new List<ValChave>();

            // INATIVO is read only for items that ask for it, so inativo stays false for all other
            // tables.
            if (itm.VerificaInativos) {
                inativo = ConvertValue.ToBool("INATIVO", idx, D);
            }

            // Every key value is read as an int, and getCondicao writes it unquoted in the WHERE
            // clause.
            for (int i = 0; i < itm.Chaves.Length; i++) {
                listaValoresChave.Add(new ValChave(itm.Chaves[i], ConvertValue.ToInt(itm.Chaves[i], idx, D)));
            }

            // With no keys, the insert runs only when the target table has no rows, and the update
            // is written unconditionally after END.
            if (itm.Chaves.Length == 0) {

                //aqui se faz a inserção, só se entrar no 'If Not'
                this.GravaScriptIF_NOT("SELECT COUNT(*) FROM " + itm.Tabela);
                GravaScript(aSqlAst.BuildInsert());
                // The update after END uses the Ast field, not the parameter. ProcessaTabela
                // passes that same object in, so both refer to the current row.
                GravaScriptEND();
                //aqui se faz um update sempre;
                GravaScript(Ast.BuildUpdate());

            } else {
                // Example with key ID_PRODUTO = 7 and an active row: "IF SELECT COUNT(*) FROM T
                // WHERE ID_PRODUTO = 7", then the update with " WHERE ID_PRODUTO = 7", then
                // "ELSE", the insert and "END".
                if (this.RefazAtualizacao == false && itm.Chaves.Length != 0) {

                    //aqui se faz update se houver aquele registro na tabela, depois insere

                    GravaScriptIF(RegExisteInPdv(aSqlAst.Table, listaValoresChave));
                    // An inactive row that exists on the PDV is deleted instead of updated. Its
                    // ELSE branch stays empty because the insert below is skipped.
                    if (itm.VerificaInativos && inativo) {
                        GravaScript(DelRegInPdv(aSqlAst.Table, listaValoresChave));
                    } else {
                        GravaScript(aSqlAst.BuildUpdate() + this.getCondicao(listaValoresChave));
                    }
                    this.GravaScriptELSE();

                }
                // On a full reload, no IF is opened, so active rows are written as plain inserts
                // and inactive rows produce nothing.
                if (itm.Chaves.Length != 0 && !inativo) {
                    GravaScript(aSqlAst.BuildInsert());
                }
                // END is written only when the IF above was opened, which keeps the blocks
                // balanced in both modes.
                if (this.RefazAtualizacao == false) {
                    GravaScriptEND();
                }
            }

        }

        /// <summary>
        /// Builds the existence test used after IF, counting the target rows that match every key
        /// value.
        /// </summary>
        private string RegExisteInPdv(string aTabela, List<ValChave> lVCP) {
            try {
                return "SELECT COUNT(*) FROM " + aTabela + this.getCondicao(lVCP);
            } catch {
                return "";
            }
        }

        /// <summary>
        /// Builds a delete limited to the rows that match every key value.
        /// </summary>
        private string DelRegInPdv(string aTabela, List<ValChave> lVCP) {
            try {
                return " DELETE FROM " + aTabela + this.getCondicao(lVCP);
            } catch {
                return "";
            }
        }

        /// <summary>
        /// Joins the key pairs with AND. Keys ID_EMPRESA = 1 and ID_PRODUTO = 7 first give
        /// "ID_EMPRESA = 1 AND ID_PRODUTO = 7 AND ".
        /// </summary>
        private string getCondicao(List<ValChave> lVCP) {
            string sCondicao = "";
            for (int i = 0; i < lVCP.Count; i++) {
                sCondicao += lVCP[i].Nome + " = " + lVCP[i].Valor.ToString() + " " + "AND" + " ";
            }
            // The trailing " AND " is exactly 5 characters, so removing them leaves "ID_EMPRESA =
            // 1 AND ID_PRODUTO = 7". An empty key list returns " WHERE " with no condition.
            if (sCondicao != "") {
                sCondicao = sCondicao.Remove(sCondicao.Length - 5, 5);
            }


            return " WHERE " + sCondicao;
        }

        /// <summary>
        /// Collects the numbers of the PDVs marked INSTALADO = 'S' and generates their load with
        /// cargaSYNOZA set to true. Any exception returns false.
        /// </summary>
        public bool GeraArquivoPdvs(string PastaServer) {
            try {
                var DS = dbConn.AsDataset(" SELECT PDV FROM PARAM_PDV WHERE INSTALADO = 'S' ");
                // A missing result table returns false, while zero rows still passes an empty
                // array to the overload.
                if (DS.Tables.Count != 0) {
                    var Pdvs = new int[DS.Tables[0].Rows.Count];
                    for (var i = 0; i < DS.Tables[0].Rows.Count; i++) {
                        Pdvs[i] = ConvertValue.ToInt("PDV", i, DS);
                    }
                    return GeraArquivoPdvs(Pdvs, true);
                }
                return false;
            } catch {
                return false;
            }
        }

        /// <summary>
        /// Delegates to CargaSupervisorPdv and returns its result. An exception from it is turned
        /// into false.
        /// </summary>
        public bool GeraArquivoPdvs(int[] Pdvs, bool cargaSYNOZA) {
            // The reference time is the local machine clock minus 20 minutes, not the database
            // server's time.
            DateTime dtAtualServer = DateTime.Now.AddMinutes(-20);
            try {
                     if (!this.CargaSupervisorPdv(Pdvs, cargaSYNOZA, dtAtualServer)) return false;
               
                return true;
            } catch {
                return false;
            }
        }

        /// <summary>
        /// Opens FilePath in append mode, so each run adds to any earlier script instead of
        /// replacing it.
        /// </summary>
        private void OpenArqScript() {
            ArqScript = new StreamWriter(FilePath, true);
            ArqScript.Flush();
        }

        /// <summary>
        /// Each call flushes what was already buffered and then adds the new line with a CRLF
        /// ending. The last line stays buffered until CloseArqScript.
        /// </summary>
        private void GravaScript(string xSQL) {
            ArqScript.Flush();
            ArqScript.Write(xSQL + "\r\n");
        }

        /// <summary>
        /// Close flushes the final buffered line and releases the file. A script left unclosed can
        /// lose its end.
        /// </summary>
        private void CloseArqScript() {
            ArqScript.Close();
        }

        /// <summary>
        /// Looks for script.sql in the process's current directory, which is separate from the
        /// FilePath used by the script writer.
        /// </summary>
        public void DeletaScriptSql() {
            if (System.IO.File.Exists(Directory.GetCurrentDirectory() + "\\script.sql")) {
                System.IO.File.Delete(Directory.GetCurrentDirectory() + "\\script.sql");
            }
        }

        /// <summary>
        /// The three Show helpers call their callbacks only when one is assigned, so a caller
        /// without a listener gets no output and no error.
        /// </summary>
        private void ShowMostraErro(string Texto) {
            if (ExibeErro != null) {
                ExibeErro(Texto);
            }
        }

        private void ShowMostraInfo(string Texto) {
            if (ExibeInfo != null) {
                ExibeInfo(Texto);
            }
        }

        private void ShowMostraProcesso(int ProcAtual, int TotProc) {
            if (ExibeProcesso != null) {
                ExibeProcesso(ProcAtual, TotProc);
            }
        }
        #endregion
    }
}
