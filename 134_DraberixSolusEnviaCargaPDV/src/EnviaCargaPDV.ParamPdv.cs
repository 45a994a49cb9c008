/*
 * Copies point-of-sale parameters from the general settings tables into the per-company import
 * table. PreencheDataTableParamPdv runs one read query and stores its result in the shared
 * _dtExterno field. ValidaParamPdv must run after it: it reads the first row of _dtExterno and
 * chooses between updating and inserting. The choice depends on whether a matching import row
 * already exists. AtualizarParamPdv writes that row through the conSupervisor connection, renaming
 * source columns to target columns and converting S/N flags to 1/0 on the way. Each failure shows
 * a warning, stores MsgErro and increments _errorCount instead of throwing.
 */
using Draberix.Framework.Core;
using Draberix.Framework.Data;
using Draberix.Sql_Assistant;
using System;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Windows.Forms;

namespace Draberix.Solus.EnviaCargaPDV
{
    public partial class EnviaCargaPDV
    {
        #region parampdv

        /// <summary>
        /// Builds the read query, runs it through dbConn and leaves the result in _dtExterno.
        /// Returns true when the query ran, even if it returned no rows. Returns false after
        /// reporting the error when building or running the query throws.
        /// </summary>
        private bool PreencheDataTableParamPdv()
        {
            try
            {
                StringBuilder sb = new StringBuilder();
                // Only one row is read, so later steps never handle more than one parameter set
                // per company.
                sb.Append("select top 1 ");
                // When the left join finds no import row for the company, id_param_pdv becomes -1.
                // ValidaParamPdv uses that value to choose insert over update.
                sb.Append("isnull(p_pdv.id_param_pdv, -1) as id_param_pdv, ");
                // A null montage type falls back to 'C', so the target column always receives a
                // single character.
                sb.Append("cast(isnull(pdv.TIPO_MONT_ITEM, 'C') as char(1)) as tipo_mont, ");
                sb.Append("cast(pdv.VALOR_MAXIMO_SANGRIA as numeric(15,4)) as vlr_max_sangria, ");
                sb.Append("cast(pdv.PESO_MAXIMO_BALANCA as numeric(15,4)) as vlr_max_peso_balanca, ");
                // Every flag built with this pattern yields 1 only for 'S'. Any other value, null
                // included, yields 0. For example, PEDE_VENDEDOR = 'N' or NULL gives pede_vendedor
                // = 0.
                sb.Append("cast(case pdv.PEDE_VENDEDOR when 'S' then 1 else 0 end as bit) as pede_vendedor, ");
                sb.Append("cast(case pdv.IMPRIMIR_DADOS_RODAPE_CUPOM when 'S' then 1 else 0 end as bit) as imprime_texto_rodape_cupom, ");
                sb.Append("pdv.MSG_PROMO_ECF, pdv.CABECALHO_NAO_FISCAL, pdv.RODAPE_NAO_FISCAL, pdv.MSG_PROMO_EMISSAOLISTA, ");
                sb.Append("cast(case pdv.DESCONTO_SENHA when 'S' then 1 else 0 end as bit) as desconto_senha, ");
                sb.Append("cast(case pdv.IMPRIME_LOGOTIPO when 'S' then 1 else 0 end as bit) as imprime_logotipo_emissao_lista, ");
                sb.Append("cast(case pdv.USA_MESA when 'S' then 1 else 0 end as bit) as usa_mesa, ");
                sb.Append("cast(case pdv.CMD_FECHAR_DEFAULT when 'S' then 1 else 0 end as bit) as mesa_fecha_padrao, ");
                sb.Append("pdv.PDVSRV_NFPSERVER, pdv.PDV_PASTAVENDA,  ");
                sb.Append("cast(case pdv.FECHAMENTO_CAIXA_IMPR_VALORES when 'S' then 1 else 0 end as bit) as imprime_valores_fech_dia, ");
                sb.Append("cast(case pdv.IMPRIME_FEC_CEGO when 'S' then 1 else 0 end as bit) as imprime_fech_caixa_cego, ");
                // Both this column and imprime_fech_caixa_cego come from IMPRIME_FEC_CEGO, so the
                // two always carry the same value.
                sb.Append("cast(case pdv.IMPRIME_FEC_CEGO when 'S' then 1 else 0 end as bit) as usa_tipo_fech_caixa_cego, ");
                sb.Append("cast(case pdv.VER_IMP_FECHAMENTO when 'S' then 1 else 0 end as bit) as verifica_fech_impressora, ");
                // Both null and 'N' map to 'P'. Any other code passes through unchanged, so 'X'
                // stays 'X' and NULL becomes 'P'.
                sb.Append("cast(case isnull(pdv.TIPO_FECHAMENTO,'N') when 'N' then 'P' else pdv.TIPO_FECHAMENTO end as char(1)) as TIPO_FECHAMENTO, ");
                // The time is cast to an 8-character text, so it reaches hora_min_fech_caixa as a
                // string rather than a time value.
                sb.Append("cast(pdv.HR_MIN_FECHAMENTO as char(8)) as hora_min_fech_caixa, ");
                sb.Append("cast(case pdv.PERM_Z_CAIXA_ABERTO when 'S' then 1 else 0 end as bit) as permite_red_z_caixa_aberto, ");
                sb.Append("cast(case pdv.CMD_IMPRIME_LUGAR_MESA when 'S' then 1 else 0 end as bit) as imprime_mesa_lugar, ");
                // tam_min_descricao_item arrives in its source type here and is converted to int
                // only when the update parameter is filled.
                sb.Append("pdv.tam_min_descricao_item as tam_min_descricao_item, pdv.ID_COD_SEG_CONTRIBUINTE_NFCE, ");
                sb.Append("cast(case pdv.USA_CONSUMACAO when 'S' then 1 else 0 end as bit) as usa_consumacao, ");
                sb.Append("cast(case pdv.INCLUIR_COUVERT_CONSUMACAO when 'S' then 1 else 0 end as bit) as inclui_couvert_consumacao, ");
                sb.Append("cast(case pdv.CMD_DEFINELIMITE when 'S' then 1 else 0 end as bit) as define_limite_mesa, ");
                sb.Append("cast(case pdv.ALTER_LANC_FIN_PEDIDO when 'S' then 1 else 0 end as bit) as alter_lanc_fin_pedido, ");
                sb.Append("cast(case pdv.CMD_CALC_VLR_LIQUIDO_TX_SERVICO when 'S' then 1 else 0 end as bit) as calc_vlr_liquido_tx_servico, ");
                sb.Append("cast(case pdv.PERMITE_TROCO_GORJETA when 'S' then 1 else 0 end as bit) as PERMITE_TROCO_GORJETA, ");
                sb.Append("cast(case pdv.EXIBE_TELA_ALTERAR_PARCELA when 'S' then 1 else 0 end as bit) as exibe_tela_alterar_parcela, ");
                sb.Append("cast(case pdv.EXIBE_TOTAL_CONSULTA_COMANDA when 'S' then 1 else 0 end as bit) as exibe_total_consulta_comanda, ");
                sb.Append("cast(case pdv.EXIBE_TELA_JUSTIFICATIVA_CANCELAMENTO when 'S' then 1 else 0 end as bit) as exibe_tela_justificativa_cancel, ");
                sb.Append("cast(case pdv.CMD_TEXTOMENUCOMANDA when 'S' then 1 else 0 end as bit) as CMD_TEXTOMENUCOMANDA, ");
                sb.Append("cast(case pdv.CMD_PEDE_NUM_PESSOAS_GERAR_FECHAR when 'S' then 1 else 0 end as bit) as CMD_PEDE_NUM_PESSOAS_GERAR_FECHAR, ");
                sb.Append("cast(case pdv.CMD_IMPRIME_REMOTO_FECHAR_COMANDA_MESA when 'S' then 1 else 0 end as bit) as CMD_IMPRIME_REMOTO_FECHAR_COMANDA_MESA, ");
                sb.Append("cast(case pdv.BARRAR_CLIENTE_NAO_CADASTRADO when 'S' then 1 else 0 end as bit) as BARRAR_CLIENTE_NAO_CADASTRADO, ");
                sb.Append("cast(case pdv.CMD_ITENS_AUXILIARES_APOS_GERADORES when 'S' then 1 else 0 end as bit) as CMD_ITENS_AUXILIARES_APOS_GERADORES, ");

                string alteracaoPARAM_PDV_GERAL = GetStrSqlTableUpdateDateTime("PARAM_PDV_GERAL", true);
                sb.Append(alteracaoPARAM_PDV_GERAL);
                // dhalteracao is the change timestamp already stored in the import table. It is
                // null when the left join finds no row. nr_via_np is renamed so that its column
                // name matches the target column.
                sb.Append(" as DHALTER, p_pdv.datahora_alteracao as dhalteracao, pdv.CODCORFORM,pdv.CODCORCAMPODADOS, pdv.nr_via_np as nr_vias_comprovante_venda, ");
                sb.Append(" pdv.MSG_ADICIONAL_SAT as msg_adicional_sat,  ");
                sb.Append("cast(case pdv.SOLICITA_IMPRESSAO_EXTRATO_CFE when 'S' then 1 else 0 end as bit) as solicita_impressao_extrato_cfe, ");
                // isnull defaults keep these type codes filled: 'R' for the CF-e extract print
                // type, 'SAT' for NFC-e contingency and 'N' for the NFC-e print type.
                sb.Append("isnull(pdv.TIPO_IMPRESSAO_EXTRATO_CFE, 'R') as tipo_impressao_extrato_cfe, ");
                sb.Append("isnull(pdv.Tipo_Contingencia_NFCe, 'SAT') as Tipo_Contingencia_NFCe, ");
                sb.Append("isnull(pdv.Tipo_Imp_NFCe, 'N') as Tipo_Imp_NFCe, ");
                sb.Append("pdv.Just_Contingencia_NFCe, pdv.Cod_Seg_Contribuinte_NFCe, pdv.info_Adic_NFCe, ");
                sb.Append("pdv.idtef, pdv.desconto_maximo_permitido, ");
                // A scalar subquery reads the first PARAM_VENDAS row. A truncar_vlr_prod of 'N'
                // becomes 'A', and any other value, null included, becomes 'T'. If PARAM_VENDAS
                // has no rows, regra_iat is null.
                sb.Append("cast((select top 1 case truncar_vlr_prod when 'N' then 'A' else 'T' end from PARAM_VENDAS) as char(1)) as regra_iat,");
                // Casting to char(1) keeps only the first character of tipo_comissao. If
                // param_vendas is empty, the result is null.
                sb.Append("cast((select top 1 tipo_comissao from param_vendas) as char(1)) as cod_tipo_comissao, ");
                sb.Append("DIGITS_VENDA, DIGITS_QTDE, ");
                sb.Append("ger.PATH_IMP_REMOTA, CODBARRA_COMPLEM_CONSUMO, CODBARRA_COMPLEM_COUVERT,CODBARRA_COMPLEM_TXSERVICO, ger.PATH_SINTEGRA , ");
                // The four payment form codes are aliased fp1 to fp4. The update maps them, in the
                // same order, to id_forma_pgto_1 through id_forma_pgto_4.
                sb.Append("ger.COD_FORMA_DINHEIRO as fp1,ger.COD_FORMA_TICKET as fp2, ger.COD_FORMA_CHEQUE as fp3, ger.COD_FORMA_CARTAO as fp4, ");
                sb.Append("cast(case pdv.CHECA_LIMITE_CLI when 'S' then 1 else 0 end as bit) as verifica_limite_saldo_cliente, ");
                sb.Append("ger.DIR_ARQ_CFE as dir_arq_cfe, pdv.senha_nrdigitospdv, pdv.senha_nrdigitossenha, pdv.tipo_senha, ");
                sb.Append("pdv.caminho_certificado_nfce, pdv.senha_certificado_nfce, ger.dir_arq_nfce,pdv.dir_arq_nfce_local, ");
                sb.Append("pdv.imprime_cupom_treinamento, pdv.exibe_opcao_cupom_treinamento, pdv.pede_senha_venda_multipla, ");
                // These columns are selected raw with no bit cast. That is why AtualizarParamPdv
                // compares several of them, such as imprime_cupom_treinamento, against "S" itself.
                sb.Append("pdv.CMD_TEXTOEMITIRLISTA,pdv.CMD_TEXTOFECHACOMANDA,pdv.CMD_TEXTOGERACOMANDA, pdv.BARRAR_CLIENTE_NAO_CADASTRADO,pdv.CMD_ITENS_AUXILIARES_APOS_GERADORES ");

                // The comma join pairs the PDV settings with the general settings; with top 1 only
                // one combined row is kept.
                sb.Append("from PARAM_PDV_GERAL pdv, PARAM_GERAL ger ");
                // The company id is parsed as a long with invariant culture before it is joined
                // into the SQL text. A value such as " 12" becomes 12. A non-numeric value throws
                // FormatException, which the catch below reports. BdSolusComplemento is put
                // directly in front of the table name.
                sb.Append("left join ").Append(this.BdSolusComplemento).Append("imp_param_pdv p_pdv on p_pdv.id_empresa = ").Append(long.Parse(this.ID_Empresa, NumberStyles.Integer, CultureInfo.InvariantCulture));

                // The field is cleared before the query runs. If the query throws, _dtExterno
                // stays null, and ValidaParamPdv then takes its null branch.
                this._dtExterno = null;
                DataSet ds = this.dbConn.AsDataset(sb.AsString());
                // A query that returns no result set still leaves an empty table, not null, so
                // ValidaParamPdv reports it through the zero-row branch.
                this._dtExterno = ds.Tables.Count > 0 ? ds.Tables[0] : new DataTable();

                return true;
            }
            catch (Exception ex)
            {
                // The dialog shows only the exception message, while MsgErro keeps the full
                // ToString text including the stack trace.
                Draberix.Dialog.Msg.Warning("Não foi possível importar os dados de Parâmetros de PDV. " + ex.Message);
                MsgErro = "Não foi possível importar os dados de Parâmetros de PDV." + ex.ToString();
                _errorCount++;
                return false;
            }
        }

        /// <summary>
        /// Reads the first row of _dtExterno and sends it to update or insert. A null table or an
        /// empty table produces the same warning, MsgErro text and _errorCount increment.
        /// </summary>
        private void ValidaParamPdv()
        {
            if (!_dtExterno.IsNull())
            {
                if (_dtExterno.Rows.Count > 0)
                {
                    // Each pass reads Rows[0], not dr. With the top 1 query the table has at most
                    // one row, so the body runs at most once.
                    foreach (DataRow dr in _dtExterno.Rows)
                    {
                        int idParam = ConvertType.ToInt32(_dtExterno.Rows[0]["id_param_pdv"]);
                        DateTime dhalt = ConvertType.ToDateTime(_dtExterno.Rows[0]["DHALTER"]);
                        DateTime dhalter = ConvertType.ToDateTime(_dtExterno.Rows[0]["dhalteracao"]);

                        // A real id means the company already has an import row, so it is updated.
                        // The -1 marker from the left join means no row exists, so one is
                        // inserted.
                        if (idParam != -1)
                        {
                            AtualizarParamPdv(_dtExterno.Rows[0]);
                        }
                        else
                        {
                            // The same DataRow goes to the insert path, so both paths depend on
                            // the column aliases chosen in the read query.
                            InserirParamPdv(_dtExterno.Rows[0]);
                        }
                    }
                }
                else
                {
                    // Reached when the query ran but returned no row, for example when
                    // PARAM_PDV_GERAL or PARAM_GERAL is empty.
                    Draberix.Dialog.Msg.Warning("Não foi possível importar os dados de Parâmetros de PDV. ");
                    MsgErro = "Não foi possível importar os dados de Parâmetros de PDV.";
                    _errorCount++;
                }

            }
            else
            {
                // Reached when _dtExterno is null, which happens after PreencheDataTableParamPdv
                // failed and left the field cleared.
                Draberix.Dialog.Msg.Warning("Não foi possível importar os dados de Parâmetros de PDV. ");
                MsgErro = "Não foi possível importar os dados de Parâmetros de PDV.";
                _errorCount++;
            }
        }

        /// <summary>
        /// Overwrites the company's import row with the values of drExt, using parameters for every
        /// value. Any error is reported and counted instead of rethrown, and the caller gets no
        /// result from this method.
        /// </summary>
        private void AtualizarParamPdv(DataRow drExt)
        {
            try
            {
                // Each @name in this text must receive a value below. Target column names differ
                // from the aliases in the read query, so the mapping is done one parameter at a
                // time.
                string strupdate = @"update imp_param_pdv set
cod_tipo_comissao = @cod_tipo_comissao,
cod_tipo_montagem_produto = @cod_tipo_montagem_produto,
vlr_max_sangria = @vlr_max_sangria,
vlr_max_peso_balanca = @vlr_max_peso_balanca,
solicita_vendedor = @solicita_vendedor,
msg_promo_ecf = @msg_promo_ecf,
msg_cabecalho_nf = @msg_cabecalho_nf,
msg_rodape_nf = @msg_rodape_nf,
msg_promo_emissao_lista = @msg_promo_emissao_lista,
usa_mesa = @usa_mesa,
dir_arq_local = @dir_arq_local,
imprime_valores_fech_dia = @imprime_valores_fech_dia,
imprime_fech_caixa_cego = @imprime_fech_caixa_cego,
usa_tipo_fech_caixa_cego = @usa_tipo_fech_caixa_cego,
verifica_fech_impressora = @verifica_fech_impressora,
tipo_fech_caixa_cego = @tipo_fech_caixa_cego,
hora_min_fech_caixa = @hora_min_fech_caixa,
permite_red_z_caixa_aberto = @permite_red_z_caixa_aberto,
imprime_mesa_lugar = @imprime_mesa_lugar,
nr_vias_comprovante_venda = @nr_vias_comprovante_venda,
define_limite_mesa = @define_limite_mesa,
usa_consumacao = @usa_consumacao,
inclui_couvert_consumacao = @inclui_couvert_consumacao,
rgb_formulario = @rgb_formulario,
rgb_componente = @rgb_componente,
msg_adicional_sat = @msg_adicional_sat,
solicita_impressao_extrato_cfe = @solicita_impressao_extrato_cfe,
tipo_impressao_extrato_cfe = @tipo_impressao_extrato_cfe,
tam_min_descricao_item = @tam_min_descricao_item,
tipo_contingencia_nfce = @tipo_contingencia_nfce,
just_contingencia_nfce = @just_contingencia_nfce,
cod_seg_contribuinte_nfce = @cod_seg_contribuinte_nfce,
tipo_nfce = @tipo_nfce,
info_adic_nfce = @info_adic_nfce, 
id_tef = @id_tef, 
desconto_maximo_permitido = @desconto_maximo_permitido,
regra_iat = @regra_iat,
num_digito_vlr = @num_digito_vlr,
num_digito_qtde = @num_digito_qtde,
dir_arq_nfp = @dir_arq_nfp,
dir_arq_impressao = @dir_arq_impressao,
cod_barra_compl_txservico = @cod_barra_compl_txservico,
cod_barra_compl_consumacao = @cod_barra_compl_consumacao,
cod_barra_compl_couvert = @cod_barra_compl_couvert,
id_forma_pgto_1 = @id_forma_pgto_1,
id_forma_pgto_2 = @id_forma_pgto_2,
id_forma_pgto_3 = @id_forma_pgto_3,
id_forma_pgto_4 = @id_forma_pgto_4,
dir_arq_cfe = @dir_arq_cfe,
senha_numero_digitos_pdv = @senha_numero_digitos_pdv,
senha_numero_digitos_senha = @senha_numero_digitos_senha,
tipo_senha = @tipo_senha,
datahora_alteracao = @datahora_alteracao,
verifica_limite_saldo_cliente = @verifica_limite_saldo_cliente,
caminho_certificado_nfce = @caminho_certificado_nfce,
senha_certificado_nfce = @senha_certificado_nfce,
dir_arq_nfce = @dir_arq_nfce,
desconto_senha = @desconto_senha,
alter_lanc_fin_pedido = @alter_lanc_fin_pedido,
id_cod_seg_contribuinte_nfce = @id_cod_seg_contribuinte_nfce,
imprime_cupom_treinamento = @imprime_cupom_treinamento,
exibe_opcao_cupom_treinamento = @exibe_opcao_cupom_treinamento,
pede_senha_venda_multipla = @pede_senha_venda_multipla,
calc_vlr_liquido_tx_servico = @calc_vlr_liquido_tx_servico,
PERMITE_TROCO_GORJETA = @PERMITE_TROCO_GORJETA,
exibe_tela_alterar_parcela = @exibe_tela_alterar_parcela,
exibe_total_consulta_comanda = @exibe_total_consulta_comanda,
exibe_tela_justificativa_cancel = @exibe_tela_justificativa_cancel,
texto_gerar_comanda = @texto_gerar_comanda,
texto_fechar_comanda = @texto_fechar_comanda,
texto_emitir_lista_comanda = @texto_emitir_lista_comanda,
texto_menu_comanda = @texto_menu_comanda,
pede_num_pessoas_gerar_fechar_comanda = @pede_num_pessoas_gerar_fechar_comanda,
imprime_remoto_fechar_comanda = @imprime_remoto_fechar_comanda, 
barrar_cliente_nao_cadastrado = @barrar_cliente_nao_cadastrado,
itens_auxiliares_apos_geradores = @itens_auxiliares_apos_geradores 
where id_empresa = @id_empresa";

                // The write goes through conSupervisor, while the read used dbConn.
                DatabaseCommand cmdExec = new DatabaseCommand(this.conSupervisor);
                cmdExec.CommandText = strupdate;

                // ID_Empresa is passed as given here, while the read query parsed it to a long
                // before using it.
                cmdExec.Parameters["@id_empresa"] = ID_Empresa;
                cmdExec.Parameters["@cod_tipo_montagem_produto"] = drExt["tipo_mont"];
                cmdExec.Parameters["@cod_tipo_comissao"] = drExt["cod_tipo_comissao"];
                cmdExec.Parameters["@vlr_max_sangria"] = drExt["vlr_max_sangria"];
                cmdExec.Parameters["@vlr_max_peso_balanca"] = drExt["vlr_max_peso_balanca"];
                cmdExec.Parameters["@solicita_vendedor"] = drExt["pede_vendedor"];
                cmdExec.Parameters["@msg_promo_ecf"] = drExt["MSG_PROMO_ECF"];
                cmdExec.Parameters["@msg_cabecalho_nf"] = drExt["CABECALHO_NAO_FISCAL"];
                cmdExec.Parameters["@msg_rodape_nf"] = drExt["RODAPE_NAO_FISCAL"];
                cmdExec.Parameters["@msg_promo_emissao_lista"] = drExt["MSG_PROMO_EMISSAOLISTA"];
                cmdExec.Parameters["@usa_mesa"] = drExt["usa_mesa"];
                cmdExec.Parameters["@dir_arq_local"] = drExt["PDV_PASTAVENDA"];
                cmdExec.Parameters["@imprime_valores_fech_dia"] = drExt["imprime_valores_fech_dia"];
                cmdExec.Parameters["@imprime_fech_caixa_cego"] = drExt["imprime_fech_caixa_cego"];
                cmdExec.Parameters["@usa_tipo_fech_caixa_cego"] = drExt["usa_tipo_fech_caixa_cego"];
                cmdExec.Parameters["@verifica_fech_impressora"] = drExt["verifica_fech_impressora"];
                // The closing type computed in the read query, with null or 'N' already turned
                // into 'P', fills tipo_fech_caixa_cego.
                cmdExec.Parameters["@tipo_fech_caixa_cego"] = drExt["TIPO_FECHAMENTO"];
                cmdExec.Parameters["@hora_min_fech_caixa"] = drExt["hora_min_fech_caixa"];
                cmdExec.Parameters["@permite_red_z_caixa_aberto"] = drExt["permite_red_z_caixa_aberto"];
                cmdExec.Parameters["@imprime_mesa_lugar"] = drExt["imprime_mesa_lugar"];
                cmdExec.Parameters["@nr_vias_comprovante_venda"] = drExt["nr_vias_comprovante_venda"];
                cmdExec.Parameters["@define_limite_mesa"] = drExt["define_limite_mesa"];
                cmdExec.Parameters["@usa_consumacao"] = drExt["usa_consumacao"];
                cmdExec.Parameters["@inclui_couvert_consumacao"] = drExt["inclui_couvert_consumacao"];
                cmdExec.Parameters["@rgb_formulario"] = drExt["CODCORFORM"];
                cmdExec.Parameters["@rgb_componente"] = drExt["CODCORCAMPODADOS"];
                // The helper-built timestamp aliased DHALTER is stored, not the import row's own
                // dhalteracao.
                cmdExec.Parameters["@datahora_alteracao"] = drExt["DHALTER"];

                cmdExec.Parameters["@msg_adicional_sat"] = drExt["msg_adicional_sat"];
                cmdExec.Parameters["@solicita_impressao_extrato_cfe"] = drExt["solicita_impressao_extrato_cfe"];
                cmdExec.Parameters["@tipo_impressao_extrato_cfe"] = drExt["tipo_impressao_extrato_cfe"];
                // Numeric source values are converted to int before binding. Other columns are
                // bound with their DataRow value as is.
                cmdExec.Parameters["@tam_min_descricao_item"] = drExt["tam_min_descricao_item"].ConvertTo<int>();
                cmdExec.Parameters["@tipo_contingencia_nfce"] = drExt["tipo_contingencia_nfce"];
                cmdExec.Parameters["@just_contingencia_nfce"] = drExt["just_contingencia_nfce"];
                cmdExec.Parameters["@cod_seg_contribuinte_nfce"] = drExt["cod_seg_contribuinte_nfce"];
                // The key "tipo_imp_nfce" differs only in letter case from the alias
                // Tipo_Imp_NFCe. DataRow column lookup falls back to a case-insensitive match, so
                // it still finds the alias. An unknown name throws ArgumentException, which the
                // catch reports.
                cmdExec.Parameters["@tipo_nfce"] = drExt["tipo_imp_nfce"];
                cmdExec.Parameters["@info_adic_nfce"] = drExt["info_adic_nfce"];
                cmdExec.Parameters["@id_tef"] = drExt["idtef"];
                cmdExec.Parameters["@desconto_maximo_permitido"] = drExt["desconto_maximo_permitido"];
                // regra_iat is already reduced to 'A', 'T' or null by the read query.
                cmdExec.Parameters["@regra_iat"] = drExt["regra_iat"];
                cmdExec.Parameters["@num_digito_vlr"] = drExt["DIGITS_VENDA"].ConvertTo<int>();
                cmdExec.Parameters["@num_digito_qtde"] = drExt["DIGITS_QTDE"].ConvertTo<int>();
                cmdExec.Parameters["@dir_arq_nfp"] = drExt["PATH_SINTEGRA"];
                cmdExec.Parameters["@dir_arq_impressao"] = drExt["PATH_IMP_REMOTA"];
                cmdExec.Parameters["@cod_barra_compl_consumacao"] = drExt["CODBARRA_COMPLEM_CONSUMO"];
                cmdExec.Parameters["@cod_barra_compl_couvert"] = drExt["CODBARRA_COMPLEM_COUVERT"];
                cmdExec.Parameters["@cod_barra_compl_txservico"] = drExt["CODBARRA_COMPLEM_TXSERVICO"];
                // Each payment form code is converted to int. The 1 to 4 numbering follows the fp1
                // to fp4 aliases.
                cmdExec.Parameters["@id_forma_pgto_1"] = drExt["fp1"].ConvertTo<int>();
                cmdExec.Parameters["@id_forma_pgto_2"] = drExt["fp2"].ConvertTo<int>();
                cmdExec.Parameters["@id_forma_pgto_3"] = drExt["fp3"].ConvertTo<int>();
                cmdExec.Parameters["@id_forma_pgto_4"] = drExt["fp4"].ConvertTo<int>();
                cmdExec.Parameters["@datahora_alteracao"] = drExt["DHALTER"];
                cmdExec.Parameters["@dir_arq_cfe"] = drExt["dir_arq_cfe"];
                cmdExec.Parameters["@senha_numero_digitos_pdv"] = drExt["senha_nrdigitospdv"];
                cmdExec.Parameters["@senha_numero_digitos_senha"] = drExt["senha_nrdigitossenha"];
                cmdExec.Parameters["@tipo_senha"] = drExt["tipo_senha"];
                cmdExec.Parameters["@verifica_limite_saldo_cliente"] = drExt["verifica_limite_saldo_cliente"];

                // Columns selected raw are turned into 1/0 here: only "S" gives 1. A DBNull value
                // renders as an empty string, so it gives 0.
                cmdExec.Parameters["@imprime_cupom_treinamento"] = drExt["imprime_cupom_treinamento"].ToString() == "S" ? 1 : 0;
                cmdExec.Parameters["@exibe_opcao_cupom_treinamento"] = drExt["exibe_opcao_cupom_treinamento"].ToString() == "S" ? 1 : 0;

                cmdExec.Parameters["@caminho_certificado_nfce"] = drExt["caminho_certificado_nfce"];
                cmdExec.Parameters["@senha_certificado_nfce"] = drExt["senha_certificado_nfce"];
                cmdExec.Parameters["@dir_arq_nfce"] = drExt["dir_arq_nfce"];
                cmdExec.Parameters["@desconto_senha"] = drExt["desconto_senha"];
                cmdExec.Parameters["@alter_lanc_fin_pedido"] = drExt["alter_lanc_fin_pedido"];
                cmdExec.Parameters["@id_cod_seg_contribuinte_nfce"] = drExt["id_cod_seg_contribuinte_nfce"];
                // pede_senha_venda_multipla uses the same "S" → 1 rule as the two training-receipt
                // columns above.
                cmdExec.Parameters["@pede_senha_venda_multipla"] = drExt["pede_senha_venda_multipla"].ToString() == "S" ? 1 : 0;
                cmdExec.Parameters["@calc_vlr_liquido_tx_servico"] = drExt["calc_vlr_liquido_tx_servico"];
                cmdExec.Parameters["@PERMITE_TROCO_GORJETA"] = drExt["PERMITE_TROCO_GORJETA"];
                cmdExec.Parameters["@exibe_tela_alterar_parcela"] = drExt["exibe_tela_alterar_parcela"];
                cmdExec.Parameters["@exibe_total_consulta_comanda"] = drExt["exibe_total_consulta_comanda"];
                cmdExec.Parameters["@exibe_tela_justificativa_cancel"] = drExt["exibe_tela_justificativa_cancel"];
                // The menu value is the bit built from CMD_TEXTOMENUCOMANDA. The generate, close
                // and list values below are the raw text columns taken at the end of the select
                // list.
                cmdExec.Parameters["@texto_menu_comanda"] = drExt["CMD_TEXTOMENUCOMANDA"];
                cmdExec.Parameters["@texto_gerar_comanda"] = drExt["CMD_TEXTOGERACOMANDA"];
                cmdExec.Parameters["@texto_fechar_comanda"] = drExt["CMD_TEXTOFECHACOMANDA"];
                cmdExec.Parameters["@texto_emitir_lista_comanda"] = drExt["CMD_TEXTOEMITIRLISTA"];
                cmdExec.Parameters["@pede_num_pessoas_gerar_fechar_comanda"] = drExt["CMD_PEDE_NUM_PESSOAS_GERAR_FECHAR"];
                cmdExec.Parameters["@imprime_remoto_fechar_comanda"] = drExt["CMD_IMPRIME_REMOTO_FECHAR_COMANDA_MESA"];
                // The key matches both the bit-cast column and the raw column of the same name in
                // the select list, so which one is read depends on how the result table named
                // them.
                cmdExec.Parameters["@barrar_cliente_nao_cadastrado"] = drExt["BARRAR_CLIENTE_NAO_CADASTRADO"];
                cmdExec.Parameters["@itens_auxiliares_apos_geradores"] = drExt["CMD_ITENS_AUXILIARES_APOS_GERADORES"];

                // The affected-row count is read but not used. When no row has this id_empresa,
                // the update changes nothing, and nothing else happens in this method.
                bool exec = cmdExec.ExecuteNonQuery() > 0;
            }
            catch (Exception ex)
            {
                // The message format matches the read step, so the user sees the same text
                // whichever stage failed. _errorCount records each failure.
                Draberix.Dialog.Msg.Warning("Não foi possível importar os dados de Parâmetros de PDV. " + ex.Message);
                MsgErro = "Não foi possível importar os dados de Parâmetros de PDV." + ex.ToString();
                _errorCount++;
            }

        }

        #endregion
    }
}
