/*
 * Plain row of a nome and an int contador, carrying the id_empresa and id_pdv_rz of a pdv_rz.
 * Nothing here increments or bounds contador.
 */
using System;

namespace PDV.DL.Tabelas
{
    public class pdv_rz_con
    {
        public int id_empresa { get; set; }

        public int id_pdv_rz { get; set; }

        public int id_pdv_rz_con { get; set; }

        public string nome { get; set; }

        public int contador { get; set; }

        public DateTime datahora_insercao { get; set; }

        public DateTime datahora_alteracao { get; set; }
    }
}
