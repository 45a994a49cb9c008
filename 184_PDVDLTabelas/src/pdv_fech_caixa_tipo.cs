/*
 * Same shape as pdv_fech_caixa_produto but with id_tipo_fech_produto in place of id_produto. It
 * has plain auto-properties, and its quantities are decimal so fractional values fit.
 */
using System;

namespace PDV.DL.Tabelas
{
    public class pdv_fech_caixa_tipo
    {
        public int id_empresa { get; set; }

        public int id_pdv_fech_caixa { get; set; }

        public int id_pdv_fech_caixa_tipo { get; set; }

        public int id_tipo_fech_produto { get; set; }

        public decimal qtde_calculado { get; set; }

        public decimal qtde_informado { get; set; }

        public DateTime datahora_insercao { get; set; }

        public DateTime datahora_alteracao { get; set; }
    }
}
