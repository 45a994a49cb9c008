/*
 * Plain row holding num_parcela, vlr_parcela and data_vcto under the id_empresa, id_pdv_venda_cf
 * and id_pdv_venda_cf_pgto of a pdv_venda_cf_pgto. The vlr_parcela values are not summed or
 * checked against that row here.
 */
using System;

namespace PDV.DL.Tabelas
{
    public class pdv_venda_cf_pgto_cond
    {
        public int id_empresa { get; set; }

        public int id_pdv_venda_cf { get; set; }

        public int id_pdv_venda_cf_pgto { get; set; }

        public int id_pdv_venda_cf_pgto_cond { get; set; }

        public int num_parcela { get; set; }

        public decimal vlr_parcela { get; set; }

        public DateTime data_vcto { get; set; }

        public DateTime datahora_insercao { get; set; }

        public DateTime datahora_alteracao { get; set; }
    }
}
