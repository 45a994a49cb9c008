/*
 * Holds one pdv_fech_caixa record as a plain data object: public auto-properties with no
 * constructor, logic or validation. A new instance starts with 0 in every number, null in cod_pdv
 * and DateTime.MinValue in every date until a caller fills it. The totals are independent values,
 * so nothing here adds them up or compares vlr_informado_caixa with them.
 */
using System;

namespace PDV.DL.Tabelas
{
    public class pdv_fech_caixa
    {
        public int id_empresa { get; set; }

        public int id_pdv_fech_caixa { get; set; }

        public string cod_pdv { get; set; }

        public int id_operador_caixa { get; set; }

        public DateTime datahora_emissao { get; set; }

        public DateTime data_movto { get; set; }

        public decimal vlr_abertura { get; set; }

        public decimal vlr_total_venda { get; set; }

        public decimal vlr_total_suprimento { get; set; }

        public decimal vlr_total_sangria { get; set; }

        public decimal vlr_total_contra_vale { get; set; }

        public decimal vlr_total_desconto_venda { get; set; }

        public decimal vlr_total_acrescimo_venda { get; set; }

        public decimal vlr_total_canc_venda { get; set; }

        public decimal vlr_total_canc_item { get; set; }

        public decimal vlr_total_recarga_celular { get; set; }

        public decimal vlr_total_baixa_titulo { get; set; }

        /// <summary>
        /// num_total_canc_venda is an int count kept beside the decimal vlr_total_canc_venda, and
        /// the two are set separately.
        /// </summary>
        public int num_total_canc_venda { get; set; }

        public decimal vlr_informado_caixa { get; set; }

        public DateTime datahora_insercao { get; set; }

        public DateTime datahora_alteracao { get; set; }

        public decimal vlr_troco { get; set; }

        public decimal vlr_troco_recarga { get; set; }
    }
}
