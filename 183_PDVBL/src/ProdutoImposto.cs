/*
 * Holds the base, rate and amount of one tax. Assign copies those three values from another
 * instance, which must not be null.
 */
using System;

namespace PDV.BL
{
    public class ProdutoImposto
    {
        public Decimal Base { get; set; }

        public Decimal Aliquota { get; set; }

        public Decimal Valor { get; set; }

        public void Assign(ProdutoImposto imposto)
        {
            Base = imposto.Base;
            Aliquota = imposto.Aliquota;
            Valor = imposto.Valor;
        }

    }
}
