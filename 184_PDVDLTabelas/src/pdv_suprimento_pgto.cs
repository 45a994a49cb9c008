/*
 * Plain row with an id_forma_pgto and a decimal valor under the id_empresa and id_pdv_suprimento
 * of a pdv_suprimento. It mirrors pdv_sangria_pgto and has no logic or checks.
 */
using System;

namespace PDV.DL.Tabelas
{
    public class pdv_suprimento_pgto
    {
        public int id_empresa { get; set; }

        public int id_pdv_suprimento { get; set; }

        public int id_pdv_suprimento_pgto { get; set; }

        public int id_forma_pgto { get; set; }

        public decimal valor { get; set; }

        public DateTime datahora_emissao { get; set; }

        public DateTime datahora_insercao { get; set; }

        public DateTime datahora_alteracao { get; set; }
    }
}
