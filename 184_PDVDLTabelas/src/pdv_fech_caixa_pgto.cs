/*
 * Plain data row of ids, decimal amounts and timestamps with no logic. It repeats id_empresa and
 * id_pdv_fech_caixa from pdv_fech_caixa, so rows can be matched to that record by those values,
 * which nothing here checks.
 */
using System;

namespace PDV.DL.Tabelas
{
    public class pdv_fech_caixa_pgto
    {
        public int id_empresa { get; set; }

        public int id_pdv_fech_caixa { get; set; }

        public int id_pdv_fech_caixa_pgto { get; set; }

        public int id_forma_pgto { get; set; }

        /// <summary>
        /// vlr_calculado and vlr_informado are separate fields, and no difference between them is
        /// computed here.
        /// </summary>
        public decimal vlr_calculado { get; set; }

        public decimal vlr_total_venda_forma { get; set; }

        public decimal vlr_informado { get; set; }

        public decimal vlr_sangria { get; set; }

        public decimal vlr_suprimento { get; set; }

        public decimal vlr_recarga { get; set; }

        public DateTime datahora_emissao { get; set; }

        public DateTime datahora_insercao { get; set; }

        public DateTime datahora_alteracao { get; set; }

        public int id_administradora { get; set; }
    }
}
