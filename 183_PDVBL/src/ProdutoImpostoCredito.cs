/*
 * Holds a tax with separate credit and debit bases and values, plus a resulting Valor. Assign
 * copies all five decimals from another instance, so the two objects stay independent afterwards.
 * A null argument throws NullReferenceException.
 */
using System;

namespace PDV.BL
{
    public class ProdutoImpostoCredito
    {
        public Decimal BaseCredito { get; set; }

        public Decimal ValorCredito { get; set; }

        public Decimal BaseDebito { get; set; }

        public Decimal ValorDebito { get; set; }

        public Decimal Valor { get; set; }

        public void Assign(ProdutoImpostoCredito imposto)
        {
            BaseCredito = imposto.BaseCredito;
            ValorCredito = imposto.ValorCredito;
            BaseDebito = imposto.BaseDebito;
            ValorDebito = imposto.ValorDebito;
            Valor = imposto.Valor;
        }
    }
}
