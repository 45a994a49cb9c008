/*
 * Plain header record for one pdv_sangria, with a single vlr_total and free-text obs.
 * pdv_sangria_pgto rows reuse its id_empresa and id_pdv_sangria, but nothing here sums them into
 * vlr_total.
 */
using System;

namespace PDV.DL.Tabelas
{
    public class pdv_sangria
    {
        public int id_empresa { get; set; }

        public int id_pdv_sangria { get; set; }

        public string cod_pdv { get; set; }

        public int id_operador_caixa { get; set; }

        public DateTime datahora_emissao { get; set; }

        public DateTime data_movto { get; set; }

        public decimal vlr_total { get; set; }

        public string obs { get; set; }

        public DateTime datahora_insercao { get; set; }

        public DateTime datahora_alteracao { get; set; }
    }
}
