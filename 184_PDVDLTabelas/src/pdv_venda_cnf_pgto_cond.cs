/*
 * Plain row for num_parcela, vlr_parcela and data_vcto under a pdv_venda_cnf_pgto. num_parcela is
 * short here, which caps it at 32767, while pdv_venda_cf_pgto_cond uses int.
 */
using System;

namespace PDV.DL.Tabelas
{
    public class pdv_venda_cnf_pgto_cond
    {
        public int id_empresa { get; set; }

        public int id_pdv_venda_cnf { get; set; }

        public int id_pdv_venda_cnf_pgto { get; set; }

        public int id_pdv_venda_cnf_pgto_cond { get; set; }

        public short num_parcela { get; set; }

        public decimal vlr_parcela { get; set; }

        public DateTime data_vcto { get; set; }

        public DateTime datahora_insercao { get; set; }

        public DateTime datahora_alteracao { get; set; }
    }
}
