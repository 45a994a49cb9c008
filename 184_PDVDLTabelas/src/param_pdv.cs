/*
 * Holds one set of terminal parameters per id_param_pdv under id_empresa as a flat bag of
 * switches, limits, texts, directories and service addresses. As in the other classes, unset
 * switches read 0, strings read null and decimals read 0, and solicita_impressao_extrato_cfe is
 * the single Boolean that breaks the Int16 pattern. No setter validates anything, so a directory
 * that does not exist or a limit of zero passes straight to whatever reads it.
 */
using System;

namespace PDV.DL.Tabelas
{
    public class param_pdv
    {
        public int id_empresa { get; set; }
        public int id_param_pdv { get; set; }
        public string cod_tipo_montagem_produto { get; set; }
        public string cod_tipo_comissao { get; set; }
        /// <summary>
        /// vlr_max_sangria and vlr_max_peso_balanca are decimals with no minimum enforced; a
        /// default instance holds 0 for both, and that value is passed on unchanged.
        /// </summary>
        public decimal vlr_max_sangria { get; set; }
        public decimal vlr_max_peso_balanca { get; set; }
        public Int16 solicita_vendedor { get; set; }
        public Int16 solicita_doc_cliente_venda { get; set; }
        public Int16 imprime_texto_rodape_cupom { get; set; }
        public string msg_promo_ecf { get; set; }
        public string msg_cabecalho_nf { get; set; }
        public string msg_rodape_nf { get; set; }
        public string msg_promo_emissao_lista { get; set; }
        public Int16 imprime_logotipo_emissao_lista { get; set; }
        public Int16 mesa_fecha_padrao { get; set; }
        public Int16 imprime_mesa_lugar { get; set; }
        public Int16 define_limite_mesa { get; set; }
        public Int16 usa_consumacao { get; set; }
        public Int16 inclui_couvert_consumacao { get; set; }
        public string dir_arq_local { get; set; }
        public Int16 imprime_valores_fech_dia { get; set; }
        public Int16 imprime_fech_caixa_cego { get; set; }
        public Int16 usa_tipo_fech_caixa_cego { get; set; }
        public Int16 verifica_fech_impressora { get; set; }
        public string tipo_fech_caixa_cego { get; set; }
        /// <summary>
        /// hora_min_fech_caixa is a string, not a TimeSpan, so no time parsing or range check
        /// happens when it is set.
        /// </summary>
        public string hora_min_fech_caixa { get; set; }
        public Int16 permite_red_z_caixa_aberto { get; set; }
        /// <summary>
        /// The four rgb_ values are strings, and no format is enforced here.
        /// </summary>
        public string rgb_formulario { get; set; }
        public string rgb_componente { get; set; }
        public string rgb_texto1 { get; set; }
        public string rgb_texto2 { get; set; }
        public DateTime datahora_insercao { get; set; }
        public DateTime datahora_alteracao { get; set; }
        public Int32 nr_vias_comprovante_venda { get; set; }
        public string msg_adicional_sat { get; set; }
        public Boolean solicita_impressao_extrato_cfe { get; set; }
        public string tipo_impressao_extrato_cfe { get; set; }
        public Int32 tam_min_descricao_item { get; set; }
        public string tipo_contingencia_nfce { get; set; }
        public string just_contingencia_nfce { get; set; }
        public string cod_seg_contribuinte_nfce { get; set; }
        public string tipo_nfce { get; set; }
        public string info_adic_nfce { get; set; }
        public string dir_arq_nfce_local { get; set; }
        public string url_webservice_nfce { get; set; }
        public Int32 id_tef { get; set; }
        public string regra_iat { get; set; }
        /// <summary>
        /// These digit counts are Int32 with no range enforced, so a default instance reports 0 for
        /// each.
        /// </summary>
        public Int32 num_digito_vlr { get; set; }
        public Int32 num_digito_qtde { get; set; }
        public Int32 num_digito_balanca { get; set; }
        public string dir_img_produto { get; set; }
        public string dir_arq_impressao { get; set; }
        public string url_srv_help { get; set; }
        public string cod_barra_compl_consumacao { get; set; }
        public string cod_barra_compl_couvert { get; set; }
        /// <summary>
        /// id_forma_pgto_1 to id_forma_pgto_6 follow the name of cad_forma_pgto's id_forma_pgto and
        /// use the same numbering 1 to 6 as cad_teclado's cod_forma_pgto_1 to cod_forma_pgto_6.
        /// </summary>
        public int id_forma_pgto_1 { get; set; }
        public int id_forma_pgto_2 { get; set; }
        public int id_forma_pgto_3 { get; set; }
        public int id_forma_pgto_4 { get; set; }
        public int id_forma_pgto_5 { get; set; }
        public int id_forma_pgto_6 { get; set; }
        public string dir_arq_nfp { get; set; }
        public string dir_arq_servidor { get; set; }
        public string dir_arq_cfe { get; set; }
        /// <summary>
        /// senha_numero_digitos_pdv and senha_numero_digitos_senha are ints with no bound checked
        /// here.
        /// </summary>
        public int senha_numero_digitos_pdv { get; set; }
        public int senha_numero_digitos_senha { get; set; }
        public Int16 verifica_limite_saldo_cliente { get; set; }
        /// <summary>
        /// desconto_maximo_permitido is a decimal kept separate from cad_produto's
        /// perc_desconto_max, and nothing here chooses which one applies.
        /// </summary>
        public decimal desconto_maximo_permitido { get; set; }
        public Int16 desconto_senha { get; set; }
        public Int16 alter_lanc_fin_pedido { get; set; }
        /// <summary>
        /// id_cod_seg_contribuinte_nfce is a string despite its id_ prefix, like
        /// cod_seg_contribuinte_nfce above.
        /// </summary>
        public string id_cod_seg_contribuinte_nfce { get; set; }
        public Int16 tipo_senha { get; set; }
        public Int16 imprime_cupom_treinamento { get; set; }
        public Int16 exibe_opcao_cupom_treinamento { get; set; }
        public Int16 pede_senha_venda_multipla { get; set; }
        public Int16 calc_vlr_liquido_tx_servico { get; set; }
        public string cod_barra_compl_txservico { get; set; }
        public Int16 permite_troco_gorjeta { get; set; }
        public Int16 exibe_tela_alterar_parcela { get; set; }
        public Int16 exibe_total_consulta_comanda { get; set; }
        public Int16 exibe_tela_justificativa_cancel { get; set; }
        public string texto_gerar_comanda { get; set; }
        public string texto_fechar_comanda { get; set; }
        public string texto_emitir_lista_comanda { get; set; }
        /// <summary>
        /// texto_menu_comanda is Int16, even though the three texto_ fields just above it are
        /// strings.
        /// </summary>
        public Int16 texto_menu_comanda { get; set; }
        public Int16 pede_num_pessoas_gerar_fechar { get; set; }
        public Int16 imprime_remoto_fechar_comanda { get; set; }
        public Int16 barrar_cliente_nao_cadastrado { get; set; }
        public Int16 itens_auxiliares_apos_geradores { get; set; }        
    }
}
