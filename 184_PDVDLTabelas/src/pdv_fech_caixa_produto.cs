/*
 * Plain row of decimal quantities for one id_produto, carrying the id_empresa and
 * id_pdv_fech_caixa of a pdv_fech_caixa. qtde_calculado and qtde_informado start at 0 and are
 * never compared here.
 */
using System;

namespace PDV.DL.Tabelas
{
    public class pdv_fech_caixa_produto
    {
        public int id_empresa { get; set; }

        public int id_pdv_fech_caixa { get; set; }

        public int id_pdv_fech_caixa_produto { get; set; }

        public int id_produto { get; set; }

        public decimal qtde_calculado { get; set; }

        public decimal qtde_informado { get; set; }

        public DateTime datahora_insercao { get; set; }

        public DateTime datahora_alteracao { get; set; }
    }
}
