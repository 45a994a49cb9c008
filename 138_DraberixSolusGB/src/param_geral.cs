/*
 * Data class for a param_geral row loaded by Param_DAO.CarregaParamGeral. It mixes nullable flags,
 * plain int counts, text settings and four nullable ids numbered 1 to 4.
 */
using System;

namespace Draberix.Solus.GB
{
    public class param_geral
    {
        public int id_empresa { get; set; }
        public int id_param_geral { get; set; }
        public Nullable<bool> valida_cpf { get; set; }
        public Nullable<bool> valida_cnpj { get; set; }
        public Nullable<bool> valida_ie { get; set; }
        public Nullable<bool> permite_altera_preco_offline { get; set; }
        public Nullable<bool> obriga_preenchimento_cpf { get; set; }
        public Nullable<bool> obriga_preenchimento_cnpj { get; set; }
        /// <summary>
        /// Kept as raw text, so nothing in this class limits which values it may hold.
        /// </summary>
        public string regra_iat { get; set; }
        /// <summary>
        /// These three are plain ints, so a blank instance holds 0, and no default value is applied
        /// in this class.
        /// </summary>
        public int num_digito_vlr { get; set; }
        public int num_digito_qtde { get; set; }
        public int num_digito_balanca { get; set; }
        public string dir_img_cliente { get; set; }
        public string dir_img_produto { get; set; }
        public string dir_arq_balanca { get; set; }
        public string dir_arq_impressao { get; set; }
        public string url_srv_help { get; set; }
        public string cod_barra_compl_consumacao { get; set; }
        public string cod_barra_compl_couvert { get; set; }
        /// <summary>
        /// The four numbered ids are independent, and any of them may be null while the others are
        /// set.
        /// </summary>
        public Nullable<int> id_forma_pgto_1 { get; set; }
        public Nullable<int> id_forma_pgto_2 { get; set; }
        public Nullable<int> id_forma_pgto_3 { get; set; }
        public Nullable<int> id_forma_pgto_4 { get; set; }
        public string dir_arq_nfp { get; set; }
        public System.DateTime datahora_insercao { get; set; }
        public System.DateTime datahora_alteracao { get; set; }
    }
}
