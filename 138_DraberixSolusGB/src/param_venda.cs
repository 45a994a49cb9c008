/*
 * Data class for a param_venda row from Param_DAO.CarregaParamVenda. It holds paired ped_corp and
 * ped_delivery settings (ids, flags and port strings), a group of nome_arq_ file-name strings and
 * several nullable flags.
 */
using System;

namespace Draberix.Solus.GB
{
    public class param_venda
    {
        public int id_empresa { get; set; }
        public int id_param_venda { get; set; }
        public string cod_tipo_montagem_produto { get; set; }
        /// <summary>
        /// The four nullable ids pair as marca and modelo for ped_corp and for ped_delivery, and
        /// each may be null on its own.
        /// </summary>
        public Nullable<int> id_marca_balanca_ped_corp { get; set; }
        public Nullable<int> id_modelo_balanca_ped_corp { get; set; }
        public Nullable<int> id_marca_balanca_ped_delivery { get; set; }
        public Nullable<int> id_modelo_balanca_ped_delivery { get; set; }
        public string cod_tipo_comissao { get; set; }
        public Nullable<bool> obriga_senha_vendedor { get; set; }
        public Nullable<bool> verifica_limite_cliente { get; set; }
        /// <summary>
        /// Stored as a single string, with no parsing or range check here.
        /// </summary>
        public string hora_min_max_dia_movto { get; set; }
        public Nullable<bool> atualiza_estoque_ped_corp { get; set; }
        public Nullable<bool> verifica_estoque_prod_menor_igual_zero_ped_corp { get; set; }
        public Nullable<bool> bloqueia_prod_estoque_menor_igual_zero_ped_corp { get; set; }
        public Nullable<bool> verifica_estoque_prod_ped_corp { get; set; }
        /// <summary>
        /// Nullable int, where null is distinct from 0.
        /// </summary>
        public Nullable<int> qtd_dia_validade_cred_devolucao { get; set; }
        public Nullable<bool> usa_tabela_preco { get; set; }
        /// <summary>
        /// The nome_arq_ strings are plain names, null on a blank instance and not validated in
        /// this class.
        /// </summary>
        public string nome_arq_rel_ped_corp { get; set; }
        public string nome_arq_rel_ped_delivery { get; set; }
        public string nome_arq_dual_ped_delivery { get; set; }
        public string nome_arq_rel_prop_ped { get; set; } 
        public string nome_arq_rel_cred_devolucao { get; set; }
        public string nome_arq_dual_cred_devolucao { get; set; }
        public string nome_arq_rel_romaneio_entrega { get; set; }
        public string nome_arq_rel_carne { get; set; }
        public string nome_arq_dual_carne { get; set; }
        public Nullable<bool> usa_bina_ped_delivery { get; set; }
        public Nullable<bool> usa_balanca_ped_corp { get; set; }
        public Nullable<bool> usa_balanca_ped_delivery { get; set; }
        /// <summary>
        /// Port values are text, and each pairs with the usa_balanca_ flag of the same name.
        /// </summary>
        public string porta_balanca_ped_corp { get; set; }
        public string porta_balanca_ped_delivery { get; set; }
        /// <summary>
        /// Non-nullable, so a blank instance holds DateTime.MinValue.
        /// </summary>
        public System.DateTime datahora_insercao { get; set; }
        public System.DateTime datahora_alteracao { get; set; }
    }
}
