/*
 * Joins an id_forma_pgto with an id_cond_pgto and stores three decimal percentages plus an Int16
 * day variation for that pair; nothing here keeps the percentages non-negative or within any
 * range.
 */
using System;

namespace PDV.DL.Tabelas
{
    public class cad_forma_cond_pgto
    {
        public int id_empresa { get; set; }
        public int id_forma_pgto { get; set; }
        public int id_cond_pgto { get; set; }
        public Int16 num_variacao_dia_vcto { get; set; }
        public decimal perc_desconto_comissao { get; set; }
        public decimal perc_acrescimo { get; set; }
        public decimal perc_desconto { get; set; }
        public DateTime datahora_insercao { get; set; }
        public DateTime datahora_alteracao { get; set; }
    }
}
