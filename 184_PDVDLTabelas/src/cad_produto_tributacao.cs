/*
 * Tax settings for one id_produto, grouped by tax: for ICMS, PIS, COFINS, ISS and IPI it stores a
 * profile id, an aliquota id and a decimal percentage, plus string codes where the tax has them.
 * The percentages are stored values, not derived from the ids beside them, so changing
 * id_aliquota_icms does not update perc_aliquota_icms here; keeping each pair in step rests on the
 * code that fills the object. Codes such as cod_ncm and cod_cfop are strings, which keeps their
 * leading zeros.
 */
using System;

namespace PDV.DL.Tabelas
{
    public class cad_produto_tributacao
    {
        public int id_empresa { get; set; }
        public int id_produto { get; set; }
        public string cod_cfop { get; set; }
        public string cod_ncm { get; set; }
        public string excecao_tipi { get; set; }
        public int id_perfil_fiscal { get; set; }
        public int id_perfil_icms { get; set; }
        /// <summary>
        /// cod_origem_icms is an int, while most of the other cod_ fields in this class are
        /// strings.
        /// </summary>
        public int cod_origem_icms { get; set; }
        public string cod_tributacao { get; set; }
        public int id_aliquota_icms { get; set; }
        public decimal perc_aliquota_icms { get; set; }
        public decimal vlr_pauta_icms { get; set; }
        public string cod_tot_parcial { get; set; }
        public int id_perfil_pis { get; set; }
        public string cod_cst_pis { get; set; }
        public int id_aliquota_pis { get; set; }
        public decimal perc_aliquota_pis { get; set; }
        public string cod_natureza_receita_pis { get; set; }
        public int id_perfil_cofins { get; set; }
        public string cod_cst_cofins { get; set; }
        public int id_aliquota_cofins { get; set; }
        public decimal perc_aliquota_cofins { get; set; }
        public string cod_natureza_receita_cofins { get; set; }
        public int id_perfil_iss { get; set; }
        public int id_aliquota_iss { get; set; }
        public decimal perc_aliquota_iss { get; set; }
        public int id_perfil_ipi { get; set; }
        public string cod_cst_ipi { get; set; }
        public int id_aliquota_ipi { get; set; }
        public decimal perc_aliquota_ipi { get; set; }
        public string cod_classe_enquadramento_ipi { get; set; }
        public string cod_enquadramento_ipi { get; set; }
        public string cod_selo_controle_ipi { get; set; }
        public int qtde_selo_controle_ipi { get; set; }
        public string cod_tipo_produto_sped { get; set; }
        /// <summary>
        /// These four percentages are separate decimals; nothing here totals them or checks how
        /// they relate to one another.
        /// </summary>
        public decimal perc_aliquota_nacional { get; set; }
        public decimal perc_aliquota_importado { get; set; }
        public decimal perc_aliquota_estadual { get; set; }
        public decimal perc_aliquota_municipal { get; set; }
        public DateTime datahora_insercao { get; set; }
        public DateTime datahora_alteracao { get; set; }
    }
}
