/*
 * Plain header record for one pdv_suprimento, shaped like pdv_sangria without obs.
 * pdv_suprimento_pgto rows share its id pair, and vlr_total is not summed from them here.
 */
using System;

namespace PDV.DL.Tabelas
{
    public class pdv_suprimento
    {
        public int id_empresa { get; set; }

        public int id_pdv_suprimento { get; set; }

        public string cod_pdv { get; set; }

        public int id_operador_caixa { get; set; }

        public DateTime datahora_emissao { get; set; }

        public DateTime data_movto { get; set; }

        public decimal vlr_total { get; set; }

        public DateTime datahora_insercao { get; set; }

        public DateTime datahora_alteracao { get; set; }
    }
}
