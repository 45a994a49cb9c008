/*
 * Plain row of int counters carrying the id_empresa and id_pdv_rz of a pdv_rz. Every counter is a
 * separate auto-property with no checks, so any int value, negative ones included, is accepted as
 * given.
 */
using System;

namespace PDV.DL.Tabelas
{
    public class pdv_rz_contador
    {
        public int id_empresa { get; set; }

        public int id_pdv_rz { get; set; }

        public int id_pdv_rz_contador { get; set; }

        public int crz { get; set; }

        public int crz_restante { get; set; }

        public int cro { get; set; }

        /// <summary>
        /// coo_inicio and coo_final are two independent values. No range between them is computed,
        /// and a coo_final lower than coo_inicio is stored without complaint.
        /// </summary>
        public int coo_inicio { get; set; }

        public int coo_final { get; set; }

        public int cfc { get; set; }

        public int cvc { get; set; }

        public int gnf { get; set; }

        public int grg { get; set; }

        public int nfc { get; set; }

        public int cnc { get; set; }

        public int ccf { get; set; }

        public int cfd { get; set; }

        public int cbp { get; set; }

        public int cmv { get; set; }

        public int cbc { get; set; }

        public int ncn { get; set; }

        public int cdc { get; set; }

        public DateTime datahora_insercao { get; set; }

        public DateTime datahora_alteracao { get; set; }
    }
}
