/*
 * Pairs an id_cond_pgto and num_parcela with an Int16 dia_vcto; nothing here enforces parcel
 * order, uniqueness or a day range.
 */
using System;

namespace PDV.DL.Tabelas
{
    public class cad_cond_pgto_parcela
    {
        public int id_empresa { get; set; }
        public int id_cond_pgto { get; set; }
        public Int32 num_parcela { get; set; }
        public Int16 dia_vcto { get; set; }
        public DateTime datahora_insercao { get; set; }
        public DateTime datahora_alteracao { get; set; }
    }
}
