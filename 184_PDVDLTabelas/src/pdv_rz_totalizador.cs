/*
 * Plain row of a named amount for a pdv_rz, with cod_tot_parcial as text. valor and base_calculo
 * are separate decimals, so valor is not computed from base_calculo here.
 */
using System;

namespace PDV.DL.Tabelas
{
    public class pdv_rz_totalizador
    {
        public int id_empresa { get; set; }

        public int id_pdv_rz { get; set; }

        public int id_pdv_rz_totalizador { get; set; }

        public string nome { get; set; }

        public decimal valor { get; set; }

        public string cod_tot_parcial { get; set; }

        public decimal base_calculo { get; set; }

        public DateTime datahora_insercao { get; set; }

        public DateTime datahora_alteracao { get; set; }
    }
}
