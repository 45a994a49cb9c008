/*
 * Pairs a product code, kept as a string, with an integer supplier code.
 */
using System;

namespace PDV.BL
{
    public class ProdutoFornecedor
    {
        public String CodProduto { get; set; }

        public int CodFornecedor { get; set; }
    }
}
