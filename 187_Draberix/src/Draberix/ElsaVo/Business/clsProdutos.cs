/*
 * Data holder for a product row: operadora and product codes, names, buy and sell prices, limits,
 * validity and state fields, all as settable properties.
 */
using System;

namespace Draberix.ElsaVo.Business
{
    public class clsProdutos
    {
        public int id_produto_pdv { get; set; }
        public string codigoOperadora { get; set; }
        public string codigoProduto { get; set; }
        public string nomeProduto { get; set; }
        public string vlrPrecoCompra { get; set; }
        public string vlrPrecoVenda { get; set; }
        /// <summary>
        /// The prices and the minimum, maximum and increment values are strings, so arithmetic
        /// needs parsing first; only this flag is a bool.
        /// </summary>
        public bool vlrPrecoVariavel { get; set; }
        public string vlrMinimo { get; set; }
        public string vlrMaximo { get; set; }
        public string vlrIncremento { get; set; }
        public int validade { get; set; }
        public string modeloRecarga { get; set; }
        public DateTime datahoraAtualizacaoProduto { get; set; }
        public string valorRecarga { get; set; }
        public int qtdeEstadosProduto { get; set; }
        public string estadoProduto { get; set; }
        public string codigoNumerico { get; set; }
    }
}
