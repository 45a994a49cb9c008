/*
 * Plain header record for one promocao, where sem_data_final and cartao_promocao are short values.
 * Nothing here ignores data_final when sem_data_final is set, or checks data_inicio against
 * data_final.
 */
using System;

namespace PDV.DL.Tabelas
{
    public class promocao
    {
        public int id_empresa { get; set; }

        public int id_promocao { get; set; }

        public DateTime data_inicio { get; set; }

        public DateTime data_final { get; set; }

        public short sem_data_final { get; set; }

        public string obs { get; set; }

        public DateTime datahora_insercao { get; set; }

        public DateTime datahora_alteracao { get; set; }

        public short cartao_promocao { get; set; }
    }
}
