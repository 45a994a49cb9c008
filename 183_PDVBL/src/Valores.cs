/*
 * Holds the running money totals of a sale's payment. Executar recalculates the amount due, the
 * change and the remaining balance from the purchase total, the surcharge, the discount and the
 * amount paid. Clone makes a separate copy, for example to try out a calculation without changing
 * the original.
 */
using System;
using Draberix.Framework.Core;

namespace PDV.BL
{
    public class Valores : ICloneable
	{
        public decimal Compra { get; set; }
        public decimal Desconto { get; set; }
        public decimal Desconto2 { get; set; }
        public decimal Acrescimo { get; set; }
        /// <summary>
        /// Acrescimo2 and Desconto2 are working copies that Executar fills from Acrescimo and
        /// Desconto before it computes Pagar.
        /// </summary>
        public decimal Acrescimo2 { get; set; }
        public decimal PerDesc { get; set; }
        public decimal Pagar { get; set; }
        public decimal Restante { get; set; }
        public decimal Pago { get; set; }
        public decimal CompraPago { get; set; }
        public decimal Troco { get; set; }
        public int ValorTotalPontosProdutos { get; set; }
        /// <summary>
        /// Percentual de Desconto na Comissao
        /// </summary>
        public decimal PercDescComissao { get; set; }
        public decimal TaxaServico { get; set; }
        public decimal VlrGorjetaTroco { get; set; }


        /// <summary>
        /// Every amount starts at zero, so calling Executar before any payment gives Troco = -Pagar
        /// and Restante = Pagar.
        /// </summary>
        public Valores()
        {
            Compra = decimal.Zero;
            Desconto = decimal.Zero;
            Desconto2 = decimal.Zero;
            Acrescimo = decimal.Zero;
            PerDesc = decimal.Zero;
            Pagar = decimal.Zero;
            Restante = decimal.Zero;
            Pago = decimal.Zero;
            CompraPago = decimal.Zero;
            Troco = decimal.Zero;
            ValorTotalPontosProdutos = 0;
            PercDescComissao = decimal.Zero;
            TaxaServico = decimal.Zero;
            VlrGorjetaTroco = decimal.Zero;
        }

        /// <summary>
        /// Computes Pagar = Compra + Acrescimo - Desconto, then Troco = Pago - Pagar, then Restante
        /// = -Troco clamped at zero; Troco itself is not clamped. Example: Compra 100, Acrescimo 5,
        /// Desconto 10 and Pago 50 give Pagar 95, Troco -45 and Restante 45. With Pago 100 instead,
        /// Troco is 5 and Restante is 0.
        /// </summary>
        public void Executar(decimal valorTotalVenda, bool addForma)
        {
            Compra = valorTotalVenda;
            Acrescimo2 = Acrescimo + 0M;
            Desconto2 = Desconto + (Compra * 0);
            TaxaServico += 0;

            /// calcula o que tem que receber
            Pagar = Compra + Acrescimo2 - Desconto2;

            /// calcula o troco por Dinheiro
            Troco = Pago - Pagar.ToDecimal();

            /// e aqui √© o quanto tem que pagar alem do dinheiro
            Restante = (-Troco);

            /// se o restante for negativo ficara zero
            if (Restante < decimal.Zero)
                Restante = decimal.Zero;

            /// Sempre Preenche o Valor
                Compra = valorTotalVenda;
        }

        /// <summary>
        /// Copies the values into a new instance; all members are value types, so later changes to
        /// the copy do not affect the original.
        /// </summary>
        public object Clone()
        {
            var newvalores = new Valores();

            newvalores.Compra = Compra;
            newvalores.Desconto = Desconto;
            newvalores.Desconto2 = Desconto2;
            newvalores.Acrescimo = Acrescimo;
            newvalores.PerDesc = PerDesc;
            newvalores.Pagar = Pagar;
            newvalores.Restante = Restante;
            newvalores.Pago = Pago;
            newvalores.CompraPago = CompraPago;
            newvalores.Troco = Troco;
            newvalores.ValorTotalPontosProdutos = ValorTotalPontosProdutos;
            newvalores.PercDescComissao = PercDescComissao;
            newvalores.TaxaServico = TaxaServico;
            newvalores.VlrGorjetaTroco = VlrGorjetaTroco;

            return newvalores;
        }
    }
}
