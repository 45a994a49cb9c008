/*
 * Groups a product's tax figures: ICMS, ISSQN, IPI, IOF and CIDE use ProdutoImposto, while PIS and
 * COFINS use ProdutoImpostoCredito. Each field starts with its own new instance, so members can be
 * read without null checks unless a caller assigns null.
 */
using System;

namespace PDV.BL
{
    public class ProdutoTotalTributacao
    {
        public Decimal valor { get; set; }

        public ProdutoImposto ICMS = new ProdutoImposto();

        public ProdutoImposto ISSQN = new ProdutoImposto();

        public ProdutoImposto IPI = new ProdutoImposto();

        public ProdutoImposto IOF = new ProdutoImposto();

        public ProdutoImpostoCredito PIS = new ProdutoImpostoCredito();

        public ProdutoImpostoCredito COFINS = new ProdutoImpostoCredito();

        public ProdutoImposto CIDE = new ProdutoImposto();

        public Decimal PercIBPT { get; set; }
    }
}
