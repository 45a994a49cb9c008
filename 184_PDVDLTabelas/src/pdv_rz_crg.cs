/*
 * Plain row pairing an int cer with a nome under the id_empresa and id_pdv_rz of a pdv_rz, with no
 * logic or validation.
 */
using System;

namespace PDV.DL.Tabelas
{
    public class pdv_rz_crg
    {
        public int id_empresa { get; set; }

        public int id_pdv_rz { get; set; }

        public int id_pdv_rz_crg { get; set; }

        public int cer { get; set; }

        public string nome { get; set; }

        public DateTime datahora_insercao { get; set; }

        public DateTime datahora_alteracao { get; set; }
    }
}
