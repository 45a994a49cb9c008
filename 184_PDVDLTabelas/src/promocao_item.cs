/*
 * Plain row for one id_produto under a promocao, matched by id_empresa and id_promocao.
 * vlr_preco_promo is stored, not computed, so vlr_preco_venda 10 with perc_desconto 20 does not
 * set it to 8.
 */
using System;

namespace PDV.DL.Tabelas
{
    public class promocao_item
    {
        public int id_empresa { get; set; }

        public int id_promocao { get; set; }

        public int id_promocao_item { get; set; }

        public int id_produto { get; set; }

        public decimal vlr_preco_venda { get; set; }

        public decimal perc_desconto { get; set; }

        public decimal vlr_preco_promo { get; set; }

        public string descricao_produto { get; set; }

        public DateTime datahora_insercao { get; set; }

        public DateTime datahora_alteracao { get; set; }
    }
}
