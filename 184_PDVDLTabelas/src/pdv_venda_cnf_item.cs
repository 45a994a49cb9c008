/*
 * Plain item row for a pdv_venda_cnf, with a totalizador string and amounts. Unlike
 * pdv_venda_cf_item, it has no id_produto, qtde or vlr_unit. vlr_liquido_total is stored as given
 * and not computed from vlr_bruto, vlr_desconto_total or vlr_acrescimo_total.
 */
using System;

namespace PDV.DL.Tabelas
{
    public class pdv_venda_cnf_item
    {
        public int id_empresa { get; set; }

        public int id_pdv_venda_cnf { get; set; }

        public int id_pdv_venda_cnf_item { get; set; }

        public int numero_item { get; set; }

        public string totalizador { get; set; }

        public decimal vlr_bruto { get; set; }

        public decimal vlr_desconto { get; set; }

        public decimal vlr_acrescimo { get; set; }

        public decimal vlr_desconto_total { get; set; }

        public decimal vlr_acrescimo_total { get; set; }

        public decimal vlr_liquido { get; set; }

        public decimal vlr_liquido_total { get; set; }

        public short cancelado { get; set; }

        public DateTime datahora_emissao { get; set; }

        public DateTime data_movto { get; set; }

        public DateTime datahora_insercao { get; set; }

        public DateTime datahora_alteracao { get; set; }
    }
}
