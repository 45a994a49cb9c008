/*
 * Serializable property bag for a product record: codbarra, description, unit, sale and
 * promotional prices, a promotion date range, store code, inactive flag and three category codes.
 */
using System;

namespace Draberix.Solus.MidiaIndoor
{
    /// <summary>
    /// Lets serializers that honour this attribute process instances.
    /// </summary>
    [Serializable]
    public class tabela_cad_produto
    {
        public string codbarra { get; set; }
        public string descricao { get; set; }
        public string unidade { get; set; }
        public decimal preco_venda { get; set; }
        /// <summary>
        /// Non-nullable DateTime, so an unset date reads as DateTime.MinValue.
        /// </summary>
        public DateTime preco_promo_ate { get; set; }
        public DateTime preco_promo_de { get; set; }
        public int cod_loja { get; set; }
        public bool inativo { get; set; }
        public int cod_genero { get; set; }
        public int cod_grupo { get; set; }
        public int cod_subgrupo { get; set; }
        public decimal preco_promo { get; set; }
    }
}
