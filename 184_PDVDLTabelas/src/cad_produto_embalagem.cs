/*
 * Relates an id_produto to an id_produto_item and its cod_barra_item with a decimal qtde, so
 * fractional quantities fit; nothing here stops qtde from being zero or negative.
 */
using System;

namespace PDV.DL.Tabelas
{
    public class cad_produto_embalagem
    {
        public int id_empresa { get; set; }
        public int id_produto { get; set; }
        public int id_produto_item { get; set; }
        public string cod_barra_item { get; set; }
        public decimal qtde { get; set; }
        public DateTime datahora_alteracao { get; set; }
        public DateTime datahora_insercao { get; set; }
    }
}
