/*
 * Plain data record of grand-total and tax-group amounts for one pdv_rz, with no constructor or
 * logic. All amounts are independent decimals, so vlr_venda_liquido is not derived from
 * vlr_venda_bruto here, and vlr_gt_final is not derived from vlr_gt_inicio.
 */
using System;

namespace PDV.DL.Tabelas
{
    public class pdv_rz
    {
        public int id_empresa { get; set; }

        public int id_pdv_rz { get; set; }

        public string cod_pdv { get; set; }

        public int id_operador_caixa { get; set; }

        public DateTime datahora_emissao { get; set; }

        public DateTime data_movto { get; set; }

        public decimal vlr_gt_inicio { get; set; }

        public decimal vlr_gt_final { get; set; }

        public decimal vlr_venda_bruto { get; set; }

        public decimal vlr_venda_liquido { get; set; }

        /// <summary>
        /// The icms, issqn and opnf groups each have their own canc, desconto, acrescimo and total
        /// fields, and the class does not sum them. For example, setting vlr_icms_desconto to 10
        /// leaves vlr_icms_total unchanged.
        /// </summary>
        public decimal vlr_icms_canc { get; set; }

        public decimal vlr_icms_desconto { get; set; }

        public decimal vlr_icms_acrescimo { get; set; }

        public decimal vlr_icms_total { get; set; }

        public decimal vlr_icms_total_tributado { get; set; }

        public decimal vlr_issqn_canc { get; set; }

        public decimal vlr_issqn_desconto { get; set; }

        public decimal vlr_issqn_acrescimo { get; set; }

        public decimal vlr_issqn_total { get; set; }

        public decimal vlr_issqn_total_tributado { get; set; }

        public decimal vlr_opnf_total { get; set; }

        public decimal vlr_opnf_desconto { get; set; }

        public decimal vlr_opnf_acrescimo { get; set; }

        public decimal vlr_opnf_canc { get; set; }

        public decimal vlr_iof_total { get; set; }

        public DateTime datahora_insercao { get; set; }

        public DateTime datahora_alteracao { get; set; }
    }
}
