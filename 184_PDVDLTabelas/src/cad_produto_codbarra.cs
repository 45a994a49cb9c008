/*
 * Pairs an id_produto with a single cod_barra string; the class sets no limit on how many such
 * pairs one product can have.
 */
using System;

namespace PDV.DL.Tabelas
{
    public class cad_produto_codbarra
    {
        public int id_empresa { get; set; }
        public int id_produto { get; set; }
        public string cod_barra { get; set; }
        public DateTime datahora_alteracao { get; set; }
        public DateTime datahora_insercao { get; set; }
    }
}
