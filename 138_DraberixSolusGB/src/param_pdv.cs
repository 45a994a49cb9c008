/*
 * Data class for one row of imp_param_pdv. Param_DAO.CarregaParamPdv returns every row for a
 * company, and BsParametro stores that list in Parametros.ParamPdv, so one company can have
 * several instances. The fields are nullable ids, nullable decimals, many nullable flags and
 * free-text strings.
 */
using System;

namespace Draberix.Solus.GB
{
    public class param_pdv
    {
        public int id_empresa { get; set; }
        /// <summary>
        /// Key of the row. It tells apart the several rows CarregaParamPdv may return for one
        /// id_empresa.
        /// </summary>
        public int id_param_pdv { get; set; }
        public Nullable<int> id_plano_conta_suprimento { get; set; }
        public Nullable<int> id_plano_conta_sangria { get; set; }
        public Nullable<int> id_plano_conta_abertura { get; set; }
        public Nullable<int> id_plano_conta_fech_caixa { get; set; }
        public Nullable<int> id_centro_custo_fech_caixa { get; set; }
        public string cod_tipo_montagem_produto { get; set; }
        /// <summary>
        /// Nullable decimals, where null is a missing value, not zero, and .Value throws while
        /// null.
        /// </summary>
        public Nullable<decimal> vlr_max_sangria { get; set; }
        public Nullable<decimal> vlr_max_peso_balanca { get; set; }
        public Nullable<bool> solicita_vendedor { get; set; }
        public Nullable<bool> solicita_doc_cliente_venda { get; set; }
        public Nullable<bool> imprime_texto_rodape_cupom { get; set; }
        /// <summary>
        /// The message and path strings are null on a blank instance and are not checked in this
        /// class.
        /// </summary>
        public string msg_promo_ecf { get; set; }
        public string msg_cabecalho_nf { get; set; }
        public string msg_rodape_nf { get; set; }
        public string msg_promo_emissao_lista { get; set; }
        public Nullable<bool> imprime_logotipo_emissao_lista { get; set; }
        public Nullable<bool> usa_mesa { get; set; }
        public Nullable<bool> menu_mesa_mostra_fech_auto { get; set; }
        public string dir_arq_nfp_local { get; set; }
        public string dir_arq_local { get; set; }
        public Nullable<bool> imprime_valores_fech_dia { get; set; }
        public Nullable<bool> imprime_fech_caixa_cego { get; set; }
        public Nullable<bool> obriga_prod_fech_caixa_cego { get; set; }
        public Nullable<bool> usa_tipo_fech_caixa_cego { get; set; }
        public Nullable<bool> verifica_fech_impressora { get; set; }
        public string tipo_fech_caixa_cego { get; set; }
        /// <summary>
        /// Kept as a string, so no time format is enforced here.
        /// </summary>
        public string hora_min_fech_caixa { get; set; }
        public Nullable<bool> permite_red_z_caixa_aberto { get; set; }
        public Nullable<bool> imprime_mesa_lugar { get; set; }
        /// <summary>
        /// The four rgb_ values are plain text, and this class parses none of them.
        /// </summary>
        public string rgb_formulario { get; set; }
        public string rgb_componente { get; set; }
        public string rgb_texto1 { get; set; }
        public string rgb_texto2 { get; set; }
        /// <summary>
        /// Non-nullable timestamps that default to DateTime.MinValue.
        /// </summary>
        public System.DateTime datahora_insercao { get; set; }
        public System.DateTime datahora_alteracao { get; set; }
    }
}
