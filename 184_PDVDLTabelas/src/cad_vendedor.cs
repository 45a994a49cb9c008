/*
 * Seller record with a decimal perc_comissao and a plain string senha; the class computes no
 * commission and checks no password, leaving both to callers.
 */
using System;

namespace PDV.DL.Tabelas
{
    public class cad_vendedor
    {
        public int id_empresa { get; set; }
        public int id_vendedor { get; set; }
        public string sexo { get; set; }
        public string nome { get; set; }
        public decimal perc_comissao { get; set; }
        public string senha { get; set; }
        public DateTime datahora_insercao { get; set; }
        public DateTime datahora_alteracao { get; set; }
    }
}
