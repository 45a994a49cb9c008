/*
 * Plain data row with the tax breakdown for one pdv_venda_cf_item, matched by id_empresa,
 * id_pdv_venda_cf and id_pdv_venda_cf_item, with no id property of its own. Each tax group (icms,
 * pis, cofins, iss, ipi) stores its perfil id, aliquota id, percentage, base and value side by
 * side. Nothing here computes one value from another or checks that the ids point anywhere.
 */
using System;

namespace PDV.DL.Tabelas
{
    public class pdv_venda_cf_item_tributacao
    {
        public int id_empresa { get; set; }

        public int id_pdv_venda_cf { get; set; }

        public int id_pdv_venda_cf_item { get; set; }

        public string cod_cfop { get; set; }

        /// <summary>
        /// vlr_total_tributos is held beside its fed, est and mun parts without being summed.
        /// Setting the parts to 1, 2 and 3 leaves the total at its prior value rather than 6.
        /// </summary>
        public decimal vlr_total_tributos { get; set; }

        public decimal vlr_total_tributos_fed { get; set; }

        public decimal vlr_total_tributos_est { get; set; }

        public decimal vlr_total_tributos_mun { get; set; }

        public decimal perc_total_tributos { get; set; }

        /// <summary>
        /// Codes such as cod_ncm, cod_cfop, cod_tributacao and codcest are strings, so leading
        /// zeros survive and no format is checked.
        /// </summary>
        public string cod_ncm { get; set; }

        public string excecao_tipi { get; set; }

        public int id_perfil_fiscal { get; set; }

        public int id_perfil_icms { get; set; }

        public int cod_origem_icms { get; set; }

        public string cod_tributacao { get; set; }

        /// <summary>
        /// vlr_icms is not derived: a vlr_base_icms of 100 with perc_aliquota_icms 18 still leaves
        /// vlr_icms at whatever was set, not 18.
        /// </summary>
        public decimal vlr_base_icms { get; set; }

        public int id_aliquota_icms { get; set; }

        public decimal perc_aliquota_icms { get; set; }

        public decimal vlr_icms { get; set; }

        public string cod_tot_parcial { get; set; }

        public int id_perfil_pis { get; set; }

        public string cod_cst_pis { get; set; }

        public decimal vlr_base_pis { get; set; }

        public int id_aliquota_pis { get; set; }

        public decimal perc_aliquota_pis { get; set; }

        public decimal vlr_pis { get; set; }

        public string cod_natureza_receita_pis { get; set; }

        public int id_perfil_cofins { get; set; }

        public string cod_cst_cofins { get; set; }

        public decimal vlr_base_cofins { get; set; }

        public int id_aliquota_cofins { get; set; }

        public decimal perc_aliquota_cofins { get; set; }

        public decimal vlr_cofins { get; set; }

        public string cod_natureza_receita_cofins { get; set; }

        public int id_perfil_iss { get; set; }

        public decimal vlr_base_iss { get; set; }

        public int id_aliquota_iss { get; set; }

        public decimal perc_aliquota_iss { get; set; }

        public decimal vlr_iss { get; set; }

        public int id_perfil_ipi { get; set; }

        public string cod_cst_ipi { get; set; }

        public int id_aliquota_ipi { get; set; }

        public decimal perc_aliquota_ipi { get; set; }

        public string cod_classe_enquadramento_ipi { get; set; }

        public string cod_enquadramento_ipi { get; set; }

        public string cod_selo_controle_ipi { get; set; }

        public int qtde_selo_controle_ipi { get; set; }

        public decimal vlr_base_ipi { get; set; }

        public decimal vlr_ipi { get; set; }

        public string cod_tipo_produto_sped { get; set; }

        public DateTime datahora_insercao { get; set; }

        public DateTime datahora_alteracao { get; set; }

        public string codcest { get; set; }

    }
}
