/*
 * Copies PDV configuration from an external database into the import tables on the Solus
 * connection. ImportarParamPdv handles the general parameters. It resets the error counter and has
 * PreencheDataTableParamPdv load at most one changed row into _dtExterno. ValidaParamPdv then
 * inserts or overwrites imp_param_pdv, depending on whether that table already held a row for this
 * company. AtualizarPdv separately overwrites one terminal's row in imp_cad_pdv from a DataRow its
 * caller supplies. Reads go through _dbConnExterno and writes through _dbConnSolus; write failures
 * are reported and swallowed, while query failures are rethrown.
 */
using System;
using System.Text;
using System.Data;
using Draberix.Framework.Core;
using Draberix.Framework.Data;

namespace Integrador.TiposServico.DBSolusAntigo
{
    public partial class ImportacaoSupervisorPdv
    {
        #region UPDATE'S

        /// <summary>
        /// Atualiza as configurações do PDV
        /// </summary>
        private void AtualizarPdv(DataRow drExt)
        {
            // Overwrites the imp_cad_pdv row whose cod_pdv equals the row's "pdv" value. The
            // company id comes from ID_Empresa, not from the row. If no row has that code, the
            // update touches nothing and no insert is tried here. Any failure, including a column
            // missing from drExt (the DataRow indexer throws then), is caught below, so the caller
            // can go on to the next terminal.
            try
            {
                // Each @name in this statement is bound by name further down, so the assignments
                // need not follow the SET order. Renaming a placeholder means renaming its
                // matching Parameters entry as well.
                string sSql =
                    "update imp_cad_pdv set " +
                        "id_empresa = @id_empresa," +
                        "id_teclado = @id_teclado," +
                        "datahora_alteracao = @datahora_alteracao," +
                        "tempo_espera = @tempo_espera," +
                        "letreiro_espera = @letreiro_espera," +
                        "dir_img = @dir_img," +
                        "usa_gaveta = @usa_gaveta," +
                        "usa_leitor = @usa_leitor," +
                        "usa_tef = @usa_tef," +
                        "usa_ecf = @usa_ecf," +
                        "usa_balanca = @usa_balanca," +
                        "usa_dual = @usa_dual," +
                        "usa_impressao_remota_venda = @usa_impressao_remota_venda," +
                        "usa_tela_pesagem = @usa_tela_pesagem," +
                        "usa_preco_tela_pesagem = @usa_preco_tela_pesagem, " +
                        "comando_inicia_dual = @comando_inicia_dual , " +
                        "mesa_imprime_lista_local = @mesa_imprime_lista_local ," +
                        "usa_mapa_mesa = @usa_mapa_mesa," +
                        "usa_indicador_mapa_mesa = @usa_indicador_mapa_mesa," +
                        "obriga_num_pessoa_mesa = @obriga_num_pessoa_mesa," +
                        "fecha_pdv_mesa_aberta = @fecha_pdv_mesa_aberta," +
                        "usa_mesa = @usa_mesa," +
                        "gera_mesa = @gera_mesa," +
                        "fecha_mesa = @fecha_mesa," +
                        "transfere_mesa = @transfere_mesa," +
                        "consulta_mesa = @consulta_mesa," +
                        "cancela_mesa = @cancela_mesa," +
                        "emite_lista_mesa = @emite_lista_mesa," +
                        "bloqueia_mesa_fechar = @bloqueia_mesa_fechar," +
                        "bloqueia_mesa = @bloqueia_mesa," +
                        "mesa_imprime_remoto = @mesa_imprime_remoto," +
                        "mesa_obriga_senha_vendedor = @mesa_obriga_senha_vendedor, " +
                        "altera_status_mesa = @altera_status_mesa, " +
                        "altera_status_mesa_aux = @altera_status_mesa_aux," +
                        "it_ecf = @it_ecf," +
                        "it_dual = @it_dual," +
                        "it_leitor = @it_leitor," +
                        "it_balanca = @it_balanca," +
                        "it_teclado = @it_teclado," +
                        "porta_ecf = @porta_ecf," +
                        "porta_leitor = @porta_leitor," +
                        "porta_balanca = @porta_balanca," +
                        "porta_pinpad = @porta_pinpad," +
                        "porta_dual = @porta_dual," +
                        "velocidade_dual = @velocidade_dual," +
                        "velocidade_ecf = @velocidade_ecf," +
                        "imprime_comprovante_dual = @imprime_comprovante_dual," +
                        "usa_recarga_tef = @usa_recarga_tef," +
                        "usa_elsavo = @usa_elsavo," +
                        "gera_arq_nfp_auto = @gera_arq_nfp_auto," +
                        "usa_tef_rede_cielo_premia = @usa_tef_rede_cielo_premia," +
                        "usa_taxa_embarque_tef = @usa_taxa_embarque_tef," +
                        "usa_taxa_servico_tef = @usa_taxa_servico_tef," +
                        "usa_saque_tef = @usa_saque_tef," +
                        "usa_ecopag = @usa_ecopag," +
                        "tipo_gaveta = @tipo_gaveta," +
                        "vlr_max_item = @vlr_max_item," +
                        "emite_resumo_venda_itens = @emite_resumo_venda_itens," +
                        "ordem_resumo_venda_itens = @ordem_resumo_venda_itens," +
                        "descricao = @descricao," +
                        "taxa_atu_display = @taxa_atu_display," +
                        "usa_sat = @usa_sat," +
                        "usa_nfce = @usa_nfce , " + 
                        "num_linha_esp_dual = @num_linha_esp_dual, " + 
                        "ambiente_nfce = @ambiente_nfce " + 
                    " where cod_pdv = @cod_pdv";

                // The command runs on the Solus connection, the same one AtualizarParamPdv writes
                // through.
                DatabaseCommand cmdUpdate = new DatabaseCommand(_dbConnSolus);
                cmdUpdate.CommandText = sSql;

                cmdUpdate.Parameters["@id_empresa"] = ID_Empresa;
                // cod_pdv is only the WHERE key; it picks which terminal row receives all the
                // other values.
                cmdUpdate.Parameters["@cod_pdv"] = drExt["pdv"];
                cmdUpdate.Parameters["@id_teclado"] = drExt["id_teclado"];
                cmdUpdate.Parameters["@tempo_espera"] = drExt["TEMPO_ESPERA"];
                cmdUpdate.Parameters["@letreiro_espera"] = drExt["LETREIRO_ESPERA"];
                // Several external columns land under different names: DIRETORIO_IMAGEM feeds
                // dir_img here. Further down, PORTA_IMPRESSAO feeds porta_ecf, PORTA_IMPRESSAO_NF
                // feeds porta_dual, and IMPDUAL_VELOCIDADE feeds velocidade_dual.
                cmdUpdate.Parameters["@dir_img"] = drExt["DIRETORIO_IMAGEM"];
                cmdUpdate.Parameters["@usa_gaveta"] = drExt["usa_gaveta"];
                cmdUpdate.Parameters["@usa_leitor"] = drExt["usa_leitor"];
                cmdUpdate.Parameters["@usa_tef"] = drExt["usa_tef"];
                cmdUpdate.Parameters["@usa_ecf"] = drExt["usa_ecf"];
                cmdUpdate.Parameters["@usa_balanca"] = drExt["usa_balanca"];
                cmdUpdate.Parameters["@usa_dual"] = drExt["usa_dual"];
                cmdUpdate.Parameters["@usa_impressao_remota_venda"] = drExt["usa_impressao_remota_venda"];
                cmdUpdate.Parameters["@usa_tela_pesagem"] = drExt["usa_tela_pesagem"];
                cmdUpdate.Parameters["@usa_preco_tela_pesagem"] = drExt["usa_preco_tela_pesagem"];
                cmdUpdate.Parameters["@comando_inicia_dual"] = drExt["comando_inicia_dual"];
                cmdUpdate.Parameters["@mesa_imprime_lista_local"] = drExt["mesa_imprime_lista_local"];
                cmdUpdate.Parameters["@usa_mapa_mesa"] = drExt["usa_mapa_mesa"];
                cmdUpdate.Parameters["@usa_indicador_mapa_mesa"] = drExt["usa_indicador_mapa_mesa"];
                cmdUpdate.Parameters["@obriga_num_pessoa_mesa"] = drExt["obriga_num_pessoa_mesa"];
                cmdUpdate.Parameters["@fecha_pdv_mesa_aberta"] = drExt["fecha_pdv_mesa_aberta"];
                cmdUpdate.Parameters["@usa_mesa"] = drExt["usa_mesa"];
                cmdUpdate.Parameters["@gera_mesa"] = drExt["gera_mesa"];
                cmdUpdate.Parameters["@fecha_mesa"] = drExt["fecha_mesa"];
                cmdUpdate.Parameters["@transfere_mesa"] = drExt["transfere_mesa"];
                cmdUpdate.Parameters["@consulta_mesa"] = drExt["consulta_mesa"];
                cmdUpdate.Parameters["@cancela_mesa"] = drExt["cancela_mesa"];
                cmdUpdate.Parameters["@emite_lista_mesa"] = drExt["emite_lista_mesa"];
                cmdUpdate.Parameters["@bloqueia_mesa_fechar"] = drExt["bloqueia_mesa_fechar"];
                cmdUpdate.Parameters["@bloqueia_mesa"] = drExt["bloqueia_mesa"];
                cmdUpdate.Parameters["@mesa_imprime_remoto"] = drExt["mesa_imprime_remoto"];
                cmdUpdate.Parameters["@mesa_obriga_senha_vendedor"] = drExt["mesa_obriga_senha_vendedor"];
                cmdUpdate.Parameters["@it_ecf"] = drExt["it_ecf"];
                cmdUpdate.Parameters["@it_dual"] = drExt["it_dual"];
                cmdUpdate.Parameters["@it_teclado"] = drExt["it_teclado"];
                cmdUpdate.Parameters["@it_leitor"] = drExt["it_leitor"];
                cmdUpdate.Parameters["@it_balanca"] = drExt["it_balanca"];
                // The ECF port comes from PORTA_IMPRESSAO and the dual port from
                // PORTA_IMPRESSAO_NF, so swapping these two sources would swap the printers'
                // ports.
                cmdUpdate.Parameters["@porta_ecf"] = drExt["PORTA_IMPRESSAO"];
                cmdUpdate.Parameters["@porta_leitor"] = drExt["PORTA_LEITOR"];
                cmdUpdate.Parameters["@porta_pinpad"] = drExt["porta_pinpad"];
                cmdUpdate.Parameters["@porta_balanca"] = drExt["PORTA_BALANCA"];
                cmdUpdate.Parameters["@porta_dual"] = drExt["PORTA_IMPRESSAO_NF"];
                cmdUpdate.Parameters["@velocidade_dual"] = drExt["IMPDUAL_VELOCIDADE"];
                cmdUpdate.Parameters["@velocidade_ecf"] = drExt["IMPECF_VELOCIDADE"];
                cmdUpdate.Parameters["@imprime_comprovante_dual"] = drExt["imprime_comprovante_dual"];
                cmdUpdate.Parameters["@usa_recarga_tef"] = drExt["usa_recarga_tef"];
                cmdUpdate.Parameters["@usa_elsavo"] = drExt["usa_elsavo"];
                cmdUpdate.Parameters["@gera_arq_nfp_auto"] = drExt["gera_arq_nfp_auto"];
                cmdUpdate.Parameters["@usa_tef_rede_cielo_premia"] = drExt["usa_tef_rede_cielo_premia"];
                cmdUpdate.Parameters["@usa_taxa_embarque_tef"] = drExt["usa_taxa_embarque_tef"];
                cmdUpdate.Parameters["@usa_taxa_servico_tef"] = drExt["usa_taxa_servico_tef"];
                cmdUpdate.Parameters["@usa_saque_tef"] = drExt["usa_saque_tef"];
                cmdUpdate.Parameters["@usa_ecopag"] = drExt["usa_ecopag"];
                // The drawer type is collapsed to a 0/1 flag. Any value of 1 or more stores 1 and
                // anything lower stores 0. For example, a source value of 3 becomes 1, while 0 or
                // -2 becomes 0.
                if (drExt["TIPO_GAVETA"].ToString().ToInt32() >= 1)
                    cmdUpdate.Parameters["@tipo_gaveta"] = 1;
                else
                    cmdUpdate.Parameters["@tipo_gaveta"] = 0;
                // More renames: VLR_MAX_ITEM_VENDA, IMPFISCAL_ORDEMRESUMOVENDA and TX_UPD_DISPLAY
                // land in vlr_max_item, ordem_resumo_venda_itens and taxa_atu_display.
                cmdUpdate.Parameters["@vlr_max_item"] = drExt["VLR_MAX_ITEM_VENDA"];
                cmdUpdate.Parameters["@ordem_resumo_venda_itens"] = drExt["IMPFISCAL_ORDEMRESUMOVENDA"];
                cmdUpdate.Parameters["@descricao"] = drExt["DESCRICAO"];
                cmdUpdate.Parameters["@taxa_atu_display"] = drExt["TX_UPD_DISPLAY"];
                cmdUpdate.Parameters["@emite_resumo_venda_itens"] = drExt["emite_resumo_venda_itens"];
                // DHALTER, the source change timestamp, becomes datahora_alteracao. The target row
                // therefore records when the source changed, not when the import ran.
                cmdUpdate.Parameters["@datahora_alteracao"] = drExt["DHALTER"];
                cmdUpdate.Parameters["@usa_sat"] = drExt["usa_sat"];
                cmdUpdate.Parameters["@usa_nfce"] = drExt["usa_nfce"];
                cmdUpdate.Parameters["@ambiente_nfce"] = drExt["ambiente_nfce"];
                cmdUpdate.Parameters["@num_linha_esp_dual"] = drExt["num_linha_esp_dual"];
                cmdUpdate.Parameters["@altera_status_mesa"] = drExt["altera_status_mesa"];
                cmdUpdate.Parameters["@altera_status_mesa_aux"] = drExt["altera_status_mesa_aux"];

                // A zero count, meaning no terminal with that code exists in imp_cad_pdv, is not
                // treated as an error and raises nothing.
                bool bExec = (cmdUpdate.ExecuteNonQuery() > 0);
            }
            catch (Exception ex)
            {
                // The terminal code serves both as the record key and inside the description "PDV
                // <code>", so the report shows which terminal failed. The exception is not
                // rethrown.
                TratarRelatorioErros("PDV", drExt["pdv"].AsString(), "PDV " + drExt["pdv"].AsString(), ex, drExt["pdv"].AsString());
            }
        }

        /// <summary>
        /// Imports the general PDV parameters changed between dtUltimoImportacao and dtUltimoEnvio,
        /// returning true when _errorCount stays at zero. A query failure is thrown out of this
        /// method rather than turned into false, because PreencheDataTableParamPdv never returns
        /// false.
        /// </summary>
        public bool ImportarParamPdv(string etapa, DateTime dtUltimoImportacao, DateTime dtUltimoEnvio)
        {
            // Reset first so the result reflects only errors noted during this call. A count left
            // over from an earlier step would otherwise turn this result into false.
            _errorCount = 0;

            // This branch runs whenever the query did not throw; etapa is passed on only for the
            // progress messages.
            if (PreencheDataTableParamPdv(dtUltimoImportacao, dtUltimoEnvio))
            {
                ValidaParamPdv(etapa);
            }

            // The write methods swallow their exceptions, so the counter is what tells the caller
            // that something went wrong during validation.
            if (_errorCount > 0)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Preenche o datatable externo com os parâmetros gerais do PDV
        /// </summary>
        private bool PreencheDataTableParamPdv(DateTime dtUltimoImportacao, DateTime dtUltimoEnvio)
        {
            // Builds one T-SQL query on the external database and stores its result in _dtExterno.
            // The query flattens PARAM_PDV_GERAL and PARAM_GERAL into the column names the write
            // methods read. A row comes back only if its change timestamp lies inside the
            // inclusive window from dtUltimoImportacao to dtUltimoEnvio; otherwise the query
            // yields no row.
            try
            {
                StringBuilder sSqlExt = new StringBuilder();
                // top 1 keeps at most one row, which ValidaParamPdv depends on when it reads row
                // 0.
                sSqlExt.Append("select top 1 ");
                // When this company has no imp_param_pdv row yet, the left join gives null and
                // isnull turns it into -1. ValidaParamPdv reads -1 as "insert" and any other value
                // as "update".
                sSqlExt.Append("isnull(p_pdv.id_param_pdv, -1) as id_param_pdv, ");
                // The montage type falls back to 'C' when the source is null and is cast to a
                // single character.
                sSqlExt.Append("cast(isnull(pdv.TIPO_MONT_ITEM, 'C') as char(1)) as tipo_mont, ");
                sSqlExt.Append("cast(pdv.VALOR_MAXIMO_SANGRIA as numeric(15,4)) as vlr_max_sangria, ");
                sSqlExt.Append("cast(pdv.PESO_MAXIMO_BALANCA as numeric(15,4)) as vlr_max_peso_balanca, ");
                // The source stores flags as 'S' text. Each case expression turns 'S' into bit 1
                // and anything else, including 'N' or null, into 0.
                sSqlExt.Append("cast(case pdv.PEDE_VENDEDOR when 'S' then 1 else 0 end as bit) as pede_vendedor, ");
                sSqlExt.Append("cast(case pdv.IMPRIMIR_DADOS_RODAPE_CUPOM when 'S' then 1 else 0 end as bit) as imprime_texto_rodape_cupom, ");
                sSqlExt.Append("pdv.MSG_PROMO_ECF, pdv.CABECALHO_NAO_FISCAL, pdv.RODAPE_NAO_FISCAL, pdv.MSG_PROMO_EMISSAOLISTA, ");
                sSqlExt.Append("cast(case pdv.IMPRIME_LOGOTIPO when 'S' then 1 else 0 end as bit) as imprime_logotipo_emissao_lista, ");
                sSqlExt.Append("cast(case pdv.USA_MESA when 'S' then 1 else 0 end as bit) as usa_mesa, ");
                sSqlExt.Append("cast(case pdv.CMD_FECHAR_DEFAULT when 'S' then 1 else 0 end as bit) as mesa_fecha_padrao, ");
                sSqlExt.Append("pdv.PDVSRV_NFPSERVER, pdv.PATH_ARQ_SINTEGRA, pdv.PDV_PASTAVENDA,  ");
                sSqlExt.Append("cast(case pdv.FECHAMENTO_CAIXA_IMPR_VALORES when 'S' then 1 else 0 end as bit) as imprime_valores_fech_dia, ");
                sSqlExt.Append("cast(case pdv.IMPRIME_FEC_CEGO when 'S' then 1 else 0 end as bit) as imprime_fech_caixa_cego, ");
                // Both imprime_fech_caixa_cego and usa_tipo_fech_caixa_cego are derived from
                // IMPRIME_FEC_CEGO, so the two always carry the same value.
                sSqlExt.Append("cast(case pdv.IMPRIME_FEC_CEGO when 'S' then 1 else 0 end as bit) as usa_tipo_fech_caixa_cego, ");
                sSqlExt.Append("cast(case pdv.VER_IMP_FECHAMENTO when 'S' then 1 else 0 end as bit) as verifica_fech_impressora, ");
                // Closing type normalisation: null and 'N' both become 'P', and any other value
                // passes through. So 'N' gives 'P' and 'C' stays 'C'. AtualizarParamPdv writes the
                // result to tipo_fech_caixa_cego.
                sSqlExt.Append("cast(case isnull(pdv.TIPO_FECHAMENTO,'P') when 'N' then 'P' else isnull(pdv.TIPO_FECHAMENTO,'P') end as char(1)) as TIPO_FECHAMENTO, ");
                // The minimum closing time is cast to char(8) text, which is written to
                // hora_min_fech_caixa as is.
                sSqlExt.Append("cast(pdv.HR_MIN_FECHAMENTO as char(8)) as hora_min_fech_caixa, ");
                sSqlExt.Append("cast(case pdv.PERM_Z_CAIXA_ABERTO when 'S' then 1 else 0 end as bit) as permite_red_z_caixa_aberto, ");
                sSqlExt.Append("cast(case pdv.CMD_IMPRIME_LUGAR_MESA when 'S' then 1 else 0 end as bit) as imprime_mesa_lugar, ");
                sSqlExt.Append("pdv.tam_min_descricao_item as tam_min_descricao_item, pdv.ass_ac_sat, ");
                sSqlExt.Append("cast(case pdv.USA_CONSUMACAO when 'S' then 1 else 0 end as bit) as usa_consumacao, ");
                sSqlExt.Append("cast(case pdv.INCLUIR_COUVERT_CONSUMACAO when 'S' then 1 else 0 end as bit) as inclui_couvert_consumacao, ");
                sSqlExt.Append("cast(case pdv.CMD_DEFINELIMITE when 'S' then 1 else 0 end as bit) as define_limite_mesa, ");

                // GetStrSqlTableUpdateDateTime supplies a SQL expression for PARAM_PDV_GERAL's
                // change time. The same expression is returned as DHALTER and used again in the
                // WHERE filter, so the stored timestamp is exactly the value that passed the
                // window.
                string sCampoDhAlter = GetStrSqlTableUpdateDateTime("PARAM_PDV_GERAL", true);
                sSqlExt.Append(sCampoDhAlter);
                // dhalteracao is the target's own change time from imp_param_pdv and is null when
                // the company has no target row yet. nr_via_np is renamed to the target column
                // name.
                sSqlExt.Append(" as DHALTER, p_pdv.datahora_alteracao as dhalteracao, pdv.CODCORFORM,pdv.CODCORCAMPODADOS, pdv.nr_via_np as nr_vias_comprovante_venda, ");

                sSqlExt.Append(" pdv.MSG_ADICIONAL_SAT as msg_adicional_sat, pdv.DIR_ARQ_CFE_LOCAL as dir_arq_cfe_local, ");

                // Extract printing is a flag like the others; the extract print type falls back to
                // 'R' when unset.
                sSqlExt.Append("cast(case pdv.SOLICITA_IMPRESSAO_EXTRATO_CFE when 'S' then 1 else 0 end as bit) as solicita_impressao_extrato_cfe, " +
                    "isnull(pdv.TIPO_IMPRESSAO_EXTRATO_CFE, 'R') as tipo_impressao_extrato_cfe, ");

                // NFC-e contingency falls back to 'SAT' and its print type to 'N' when null.
                // regra_iat comes from the first PARAM_VENDAS row: truncar_vlr_prod 'N' gives 'A',
                // and any other value, null included, gives 'T'. If PARAM_VENDAS is empty, the
                // subquery gives null.
                sSqlExt.Append("isnull(pdv.Tipo_Contingencia_NFCe, 'SAT') as Tipo_Contingencia_NFCe, " +
                    "isnull(pdv.Tipo_Imp_NFCe, 'N') as Tipo_Imp_NFCe, " +
                    "pdv.Just_Contingencia_NFCe, pdv.Cod_Seg_Contribuinte_NFCe, pdv.info_Adic_NFCe, pdv.DIR_ARQ_NFCe_LOCAL, " +
                    "pdv.idtef, " +
                    "cast((select top 1 case truncar_vlr_prod when 'N' then 'A' else 'T' end from PARAM_VENDAS) as char(1)) as regra_iat," +
                    "DIGITS_VENDA, DIGITS_QTDE, " +
                    "ger.PATH_IMP_REMOTA, CODBARRA_COMPLEM_CONSUMO, CODBARRA_COMPLEM_COUVERT, ger.PATH_SINTEGRA , " +
                    "f1.id_forma_pgto as fp1, f2.id_forma_pgto as fp2, f3.id_forma_pgto as fp3, f4.id_forma_pgto as fp4, " +
                    "cast(case pdv.CHECA_LIMITE_CLI when 'S' then 1 else 0 end as bit) as verifica_limite_saldo_cliente, " +
                    "ger.DIR_ARQ_CFE as dir_arq_cfe, pdv.senha_nrdigitospdv, pdv.senha_nrdigitossenha ");

                // The comma forms a cross join, so every PARAM_PDV_GERAL row pairs with every
                // PARAM_GERAL row before top 1 picks one.
                sSqlExt.Append("from PARAM_PDV_GERAL pdv, PARAM_GERAL ger ");

                // BdSolusComplemento prefixes the target-side tables, letting this external query
                // reach imp_param_pdv and imp_cad_forma_pgto. The company id is appended as a
                // numeric literal.
                sSqlExt.Append("left join " + BdSolusComplemento).Append("imp_param_pdv p_pdv on p_pdv.id_empresa = ").Append(this.ID_Empresa);

                // These are inner joins. The parameter row comes back only if the cash, ticket,
                // cheque and card payment codes from PARAM_GERAL all exist in imp_cad_forma_pgto.
                // If any is missing, nothing is written for this step. fp1 to fp4 keep that order.
                sSqlExt.Append("join " + BdSolusComplemento).Append("imp_cad_forma_pgto f1 on f1.id_forma_pgto=ger.COD_FORMA_DINHEIRO ");
                sSqlExt.Append("join " + BdSolusComplemento).Append("imp_cad_forma_pgto f2 on f2.id_forma_pgto=ger.COD_FORMA_TICKET ");
                sSqlExt.Append("join " + BdSolusComplemento).Append("imp_cad_forma_pgto f3 on f3.id_forma_pgto=ger.COD_FORMA_CHEQUE ");
                sSqlExt.Append("join " + BdSolusComplemento).Append("imp_cad_forma_pgto f4 on f4.id_forma_pgto=ger.COD_FORMA_CARTAO ");

                // Both bounds are inclusive, so a change stamped exactly at dtUltimoImportacao or
                // dtUltimoEnvio is picked up. The dates are embedded as text literals in day-first
                // dd/MM/yyyy HH:mm:ss layout.
                sSqlExt.Append(" where ");
                string sDhAlterTabPdv = GetStrSqlTableUpdateDateTime("PARAM_PDV_GERAL", true);
                sSqlExt.Append(sDhAlterTabPdv);
                sSqlExt.Append(" >= ");
                sSqlExt.Append("'").Append(dtUltimoImportacao.ToString("dd/MM/yyyy HH:mm:ss")).Append("' and ");

                sSqlExt.Append(sDhAlterTabPdv);
                sSqlExt.Append(" <= ");
                sSqlExt.Append("'").Append(dtUltimoEnvio.ToString("dd/MM/yyyy HH:mm:ss")).Append("'");

                string sSqlEx = sSqlExt.ToString();
                // Clearing the field first means that if GetDataTable throws, _dtExterno no longer
                // holds a table from an earlier step.
                _dtExterno = null;
                _dtExterno = this._dbConnExterno.GetDataTable(sSqlEx);

                return true;
            }
            catch (Exception ex)
            {
                // Every failure is rethrown wrapped, with the original as inner exception, so this
                // method returns true or throws and never returns false.
                throw new Exception("Erro na consulta no banco de dados.", ex);
            }
        }

        /// <summary>
        /// Loads every imp_param_pdv row, with no company filter, from the Solus connection into
        /// _dtSolus under the target column names. It follows the same clear-then-fill and
        /// wrap-on-failure pattern as the external query.
        /// </summary>
        private bool PreencheDataTableParamPdvSolus()
        {
            try
            {
                StringBuilder sSqlSolus = new StringBuilder();
                sSqlSolus.Append("select ");
                sSqlSolus.Append("id_param_pdv, cod_tipo_montagem_produto, vlr_max_sangria, vlr_max_peso_balanca, ");
                sSqlSolus.Append("solicita_vendedor,imprime_texto_rodape_cupom,msg_promo_ecf, msg_cabecalho_nf, msg_rodape_nf, ");
                sSqlSolus.Append("msg_promo_emissao_lista, imprime_logotipo_emissao_lista, usa_mesa, mesa_fecha_padrao, ");
                sSqlSolus.Append("dir_arq_nfp_local, dir_arq_local, imprime_valores_fech_dia, imprime_fech_caixa_cego, ");
                sSqlSolus.Append("usa_tipo_fech_caixa_cego, verifica_fech_impressora, tipo_fech_caixa_cego, hora_min_fech_caixa, ");
                sSqlSolus.Append("define_limite_mesa, usa_consumacao, inclui_couvert_consumacao, ");
                sSqlSolus.Append("permite_red_z_caixa_aberto, imprime_mesa_lugar, rgb_formulario, rgb_componente ");
                sSqlSolus.Append("from imp_param_pdv");

                string sSqlSol = sSqlSolus.ToString();
                _dtSolus = null;
                _dtSolus = this._dbConnSolus.GetDataTable(sSqlSol);

                return true;
            }
            catch (Exception ex)
            {
                throw new Exception("Erro na consulta no banco de dados.", ex);
            }
        }

        /// <summary>
        /// Faz a validação das informações dos parametros gerais do pdv
        /// </summary>
        private void ValidaParamPdv(string etapa)
        {
            // Processes what PreencheDataTableParamPdv loaded. A null table only writes a log
            // line. An empty table, meaning nothing changed in the window, runs no iterations and
            // writes nothing.
            if (!_dtExterno.IsNull())
            {
                int iIndice = 0;
                // The total is the row count, which top 1 limits to 0 or 1.
                int iTotalRegistro = _dtExterno.Rows.Count;

                foreach (DataRow drExt in _dtExterno.Rows)
                {
                    iIndice++;
                    // Progress shows position and total under the step label passed in, for
                    // example 1 of 1.
                    this.EditarMsgEtapa(etapa, iIndice, iTotalRegistro);

                    // Values come from row 0 rather than drExt; with at most one row, both refer
                    // to the same row.
                    int codParam = Draberix.Framework.Core.ConvertType.ToInt32(_dtExterno.Rows[0]["id_param_pdv"]);
                    DateTime dhExtPdv = Draberix.Framework.Core.ConvertType.ToDateTime(_dtExterno.Rows[0]["DHALTER"]);
                    DateTime dhExtPdvAlter = Draberix.Framework.Core.ConvertType.ToDateTime(_dtExterno.Rows[0]["dhalteracao"]);

                    // -1 is the query's isnull sentinel for "no imp_param_pdv row for this
                    // company", so the row is inserted. Any real id means the existing row is
                    // overwritten instead.
                    if (codParam != -1)
                    {
                        AtualizarParamPdv(_dtExterno.Rows[0]);
                    }
                    else
                    {
                        InserirParamPdv(_dtExterno.Rows[0]);
                    }
                }
            }
            else
            {
                this.GravaLog("Não foi possível importar os parametros gerais do PDV.");
            }
        }

        /// <summary>
        /// Overwrites this company's imp_param_pdv row with the external parameter row, renaming
        /// columns along the way. Failures are reported under "Parâmetros" with an empty record key
        /// and are not rethrown.
        /// </summary>
        private void AtualizarParamPdv(DataRow drExt)
        {
            try
            {
                // The WHERE filters on id_empresa, the same company match the query's left join
                // used to find the existing id_param_pdv.
                string sSql =
                    "update imp_param_pdv set " +
                        "cod_tipo_montagem_produto = @cod_tipo_montagem_produto, vlr_max_sangria = @vlr_max_sangria," +
                        "vlr_max_peso_balanca = @vlr_max_peso_balanca,solicita_vendedor = @solicita_vendedor, " +
                        "msg_promo_ecf = @msg_promo_ecf, msg_cabecalho_nf = @msg_cabecalho_nf," +
                        "msg_rodape_nf = @msg_rodape_nf,msg_promo_emissao_lista = @msg_promo_emissao_lista,usa_mesa = @usa_mesa," +
                        "dir_arq_nfp_local = @dir_arq_nfp_local,dir_arq_local = @dir_arq_local,imprime_valores_fech_dia = @imprime_valores_fech_dia, " +
                        "imprime_fech_caixa_cego = @imprime_fech_caixa_cego,usa_tipo_fech_caixa_cego = @usa_tipo_fech_caixa_cego,verifica_fech_impressora = @verifica_fech_impressora, " +
                        "tipo_fech_caixa_cego = @tipo_fech_caixa_cego,hora_min_fech_caixa = @hora_min_fech_caixa, " +
                        "permite_red_z_caixa_aberto = @permite_red_z_caixa_aberto,imprime_mesa_lugar = @imprime_mesa_lugar, " +
                        "nr_vias_comprovante_venda = @nr_vias_comprovante_venda, " +
                        "define_limite_mesa = @define_limite_mesa, " +
                        "usa_consumacao = @usa_consumacao, " +
                        "inclui_couvert_consumacao = @inclui_couvert_consumacao, " +
                        "rgb_formulario = @rgb_formulario," +
                        "rgb_componente = @rgb_componente, " +
                        "msg_adicional_sat = @msg_adicional_sat, " +
                        "dir_arq_cfe_local = @dir_arq_cfe_local, " +
                        "solicita_impressao_extrato_cfe = @solicita_impressao_extrato_cfe, " +
                        "tipo_impressao_extrato_cfe = @tipo_impressao_extrato_cfe, " +
                        "tam_min_descricao_item = @tam_min_descricao_item, " +
                        "ass_ac_sat = @ass_ac_sat, " +
                        "tipo_contingencia_nfce = @tipo_contingencia_nfce, " +
                        "just_contingencia_nfce = @just_contingencia_nfce, " +
                        "cod_seg_contribuinte_nfce = @cod_seg_contribuinte_nfce, " +
                        "tipo_nfce = @tipo_nfce, " +
                        "info_adic_nfce = @info_adic_nfce, " +
                        "dir_arq_nfce_local = @dir_arq_nfce_local, " +
                        "id_tef = @id_tef, " +

                        "regra_iat = @regra_iat, " +
                        "num_digito_vlr = @num_digito_vlr, " +
                        "num_digito_qtde = @num_digito_qtde, " +
                        "dir_arq_nfp = @dir_arq_nfp, " +
                        "dir_arq_impressao = @dir_arq_impressao, " +
                        "cod_barra_compl_consumacao = @cod_barra_compl_consumacao, " +
                        "cod_barra_compl_couvert = @cod_barra_compl_couvert, " +
                        "id_forma_pgto_1 = @id_forma_pgto_1, " +
                        "id_forma_pgto_2 = @id_forma_pgto_2, " +
                        "id_forma_pgto_3 = @id_forma_pgto_3, " +
                        "id_forma_pgto_4 = @id_forma_pgto_4, " +
                        "dir_arq_cfe = @dir_arq_cfe, " +
                        "senha_numero_digitos_pdv = @senha_numero_digitos_pdv, " +
                        "senha_numero_digitos_senha = @senha_numero_digitos_senha, " +
                        "datahora_alteracao = @datahora_alteracao, " +
                        "verifica_limite_saldo_cliente = @verifica_limite_saldo_cliente " +
                    " where id_empresa = @id_empresa";

                DatabaseCommand cmdUpdate = new DatabaseCommand(this._dbConnSolus);
                cmdUpdate.CommandText = sSql;

                cmdUpdate.Parameters["@id_empresa"] = ID_Empresa;
                // The source and target names differ: tipo_mont feeds cod_tipo_montagem_produto
                // and pede_vendedor feeds solicita_vendedor.
                cmdUpdate.Parameters["@cod_tipo_montagem_produto"] = drExt["tipo_mont"];
                cmdUpdate.Parameters["@vlr_max_sangria"] = drExt["vlr_max_sangria"];
                cmdUpdate.Parameters["@vlr_max_peso_balanca"] = drExt["vlr_max_peso_balanca"];
                cmdUpdate.Parameters["@solicita_vendedor"] = drExt["pede_vendedor"];
                cmdUpdate.Parameters["@msg_promo_ecf"] = drExt["MSG_PROMO_ECF"];
                cmdUpdate.Parameters["@msg_cabecalho_nf"] = drExt["CABECALHO_NAO_FISCAL"];
                cmdUpdate.Parameters["@msg_rodape_nf"] = drExt["RODAPE_NAO_FISCAL"];
                cmdUpdate.Parameters["@msg_promo_emissao_lista"] = drExt["MSG_PROMO_EMISSAOLISTA"];
                cmdUpdate.Parameters["@usa_mesa"] = drExt["usa_mesa"];
                // PATH_ARQ_SINTEGRA goes to dir_arq_nfp_local and PDV_PASTAVENDA to dir_arq_local.
                // Further down, PATH_SINTEGRA goes to dir_arq_nfp and PATH_IMP_REMOTA to
                // dir_arq_impressao.
                cmdUpdate.Parameters["@dir_arq_nfp_local"] = drExt["PATH_ARQ_SINTEGRA"];
                cmdUpdate.Parameters["@dir_arq_local"] = drExt["PDV_PASTAVENDA"];
                cmdUpdate.Parameters["@imprime_valores_fech_dia"] = drExt["imprime_valores_fech_dia"];
                cmdUpdate.Parameters["@imprime_fech_caixa_cego"] = drExt["imprime_fech_caixa_cego"];
                cmdUpdate.Parameters["@usa_tipo_fech_caixa_cego"] = drExt["usa_tipo_fech_caixa_cego"];
                cmdUpdate.Parameters["@verifica_fech_impressora"] = drExt["verifica_fech_impressora"];
                // tipo_fech_caixa_cego receives TIPO_FECHAMENTO as normalised by the query, where
                // null and 'N' already became 'P'.
                cmdUpdate.Parameters["@tipo_fech_caixa_cego"] = drExt["TIPO_FECHAMENTO"];
                cmdUpdate.Parameters["@hora_min_fech_caixa"] = drExt["hora_min_fech_caixa"];
                cmdUpdate.Parameters["@permite_red_z_caixa_aberto"] = drExt["permite_red_z_caixa_aberto"];
                cmdUpdate.Parameters["@imprime_mesa_lugar"] = drExt["imprime_mesa_lugar"];
                cmdUpdate.Parameters["@nr_vias_comprovante_venda"] = drExt["nr_vias_comprovante_venda"];
                cmdUpdate.Parameters["@define_limite_mesa"] = drExt["define_limite_mesa"];
                cmdUpdate.Parameters["@usa_consumacao"] = drExt["usa_consumacao"];
                cmdUpdate.Parameters["@inclui_couvert_consumacao"] = drExt["inclui_couvert_consumacao"];
                // CODCORFORM and CODCORCAMPODADOS are stored unchanged as rgb_formulario and
                // rgb_componente.
                cmdUpdate.Parameters["@rgb_formulario"] = drExt["CODCORFORM"];
                cmdUpdate.Parameters["@rgb_componente"] = drExt["CODCORCAMPODADOS"];
                // @datahora_alteracao is assigned here and again further down with the same
                // DHALTER value; the later assignment overwrites this one.
                cmdUpdate.Parameters["@datahora_alteracao"] = drExt["DHALTER"];
                cmdUpdate.Parameters["@msg_adicional_sat"] = drExt["msg_adicional_sat"];
                cmdUpdate.Parameters["@dir_arq_cfe_local"] = drExt["dir_arq_cfe_local"];
                cmdUpdate.Parameters["@solicita_impressao_extrato_cfe"] = drExt["solicita_impressao_extrato_cfe"];
                cmdUpdate.Parameters["@tipo_impressao_extrato_cfe"] = drExt["tipo_impressao_extrato_cfe"];
                // The numeric columns here are passed through ConvertTo<int>, while the rest go
                // through as raw row values.
                cmdUpdate.Parameters["@tam_min_descricao_item"] = drExt["tam_min_descricao_item"].ConvertTo<int>();
                cmdUpdate.Parameters["@ass_ac_sat"] = drExt["ass_ac_sat"];
                // The query returns mixed-case names such as Tipo_Contingencia_NFCe. DataRow
                // lookups fall back to a case-insensitive match, so these lower-case keys still
                // find them. tipo_imp_nfce lands in tipo_nfce.
                cmdUpdate.Parameters["@tipo_contingencia_nfce"] = drExt["tipo_contingencia_nfce"];
                cmdUpdate.Parameters["@just_contingencia_nfce"] = drExt["just_contingencia_nfce"];
                cmdUpdate.Parameters["@cod_seg_contribuinte_nfce"] = drExt["cod_seg_contribuinte_nfce"];
                cmdUpdate.Parameters["@tipo_nfce"] = drExt["tipo_imp_nfce"];
                cmdUpdate.Parameters["@info_adic_nfce"] = drExt["info_adic_nfce"];
                cmdUpdate.Parameters["@dir_arq_nfce_local"] = drExt["dir_arq_nfce_local"];
                cmdUpdate.Parameters["@id_tef"] = drExt["idtef"];

                cmdUpdate.Parameters["@regra_iat"] = drExt["regra_iat"];
                cmdUpdate.Parameters["@num_digito_vlr"] = drExt["DIGITS_VENDA"].ConvertTo<int>();
                cmdUpdate.Parameters["@num_digito_qtde"] = drExt["DIGITS_QTDE"].ConvertTo<int>();
                cmdUpdate.Parameters["@dir_arq_nfp"] = drExt["PATH_SINTEGRA"];
                cmdUpdate.Parameters["@dir_arq_impressao"] = drExt["PATH_IMP_REMOTA"];
                cmdUpdate.Parameters["@cod_barra_compl_consumacao"] = drExt["CODBARRA_COMPLEM_CONSUMO"];
                cmdUpdate.Parameters["@cod_barra_compl_couvert"] = drExt["CODBARRA_COMPLEM_COUVERT"];
                // fp1 to fp4 are the cash, ticket, cheque and card payment ids from the query's
                // inner joins, in that order. They are stored as id_forma_pgto_1 through
                // id_forma_pgto_4.
                cmdUpdate.Parameters["@id_forma_pgto_1"] = drExt["fp1"].ConvertTo<int>();
                cmdUpdate.Parameters["@id_forma_pgto_2"] = drExt["fp2"].ConvertTo<int>();
                cmdUpdate.Parameters["@id_forma_pgto_3"] = drExt["fp3"].ConvertTo<int>();
                cmdUpdate.Parameters["@id_forma_pgto_4"] = drExt["fp4"].ConvertTo<int>();
                cmdUpdate.Parameters["@datahora_alteracao"] = drExt["DHALTER"];
                cmdUpdate.Parameters["@dir_arq_cfe"] = drExt["dir_arq_cfe"];
                cmdUpdate.Parameters["@senha_numero_digitos_pdv"] = drExt["senha_nrdigitospdv"];
                cmdUpdate.Parameters["@senha_numero_digitos_senha"] = drExt["senha_nrdigitossenha"];

                cmdUpdate.Parameters["@verifica_limite_saldo_cliente"] = drExt["verifica_limite_saldo_cliente"];

                // A zero count, meaning no imp_param_pdv row with this id_empresa, is not treated
                // as an error.
                bool bExec = (cmdUpdate.ExecuteNonQuery() > 0);
            }
            catch (Exception ex)
            {
                // The row is identified by the company alone, so the report carries an empty key.
                // The exception is not rethrown, and control returns to ValidaParamPdv's loop.
                TratarRelatorioErros("Parâmetros", "", "Parâmetros PDV", ex, "");
            }
        }
        #endregion
    }
}
