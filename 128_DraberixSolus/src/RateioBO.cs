/*
 * Spreads a freight or insurance amount over a list of products in proportion to each item's
 * VlrTotal, rounding each share to two decimals and putting the rounding leftover on the item with
 * the largest total. The overload without a calc type takes truncate or round from the sales
 * parameters. Errors are logged through Global.logEv, not thrown.
 */
using Draberix.Class;
using System;
using System.Collections.Generic;

namespace Draberix.Solus
{
    public class RateioBO
    {
        public enmCalcType TipoTruncRound
        {
            get
            {
                // Truncation is used when the Truncar_Vlr_Prod sales setting is on; otherwise
                // shares are rounded.
                return Global.Dados.par.Vendas.Truncar_Vlr_Prod ? enmCalcType.Truncate : enmCalcType.Round;
            }
        }

        public void RatearValorItens(ref List<Prod> itens, tipoRateioItem tipoRateio, decimal valorRateio)
        {
            RatearValorItens(ref itens, tipoRateio, valorRateio, TipoTruncRound);
        }

        public void RatearValorItens(ref List<Prod> itens, tipoRateioItem tipoRateio, decimal valorRateio, enmCalcType tipoCalc)
        {
            try
            {
                if (itens.Count > 0)
                {
                    decimal VlrTotalItens = 0;
                    itens.ForEach(produto 
                        => VlrTotalItens += produto.VlrTotal);

                    Decimal percDistribuicao = 0;
                    // When the total is zero or negative, no item is changed.
                    if (VlrTotalItens > 0)
                    {
                        decimal vlrRateio = 0;
                        // The fraction is truncated to 30 decimals. Example: 10.00 over three
                        // items of 1.00 gives 3.333…; each share becomes 3.33, the sum is 9.99,
                        // and the leftover 0.01 goes to the largest item.
                        percDistribuicao = Convert.ToDecimal(ConvertValue.ToDecimal(valorRateio / VlrTotalItens, enmCalcType.Truncate, 30));
                        int maiorItem = 0;
                        decimal maiorVlr = 0;
                        decimal vlrRateioTotal = 0;
                        for (int i = 0; i < itens.Count; i++)
                        {
                            // The comparison is strict, so on a tie the first item with the
                            // highest total receives the leftover.
                            if (itens[i].VlrTotal > maiorVlr)
                            {
                                maiorVlr = itens[i].VlrTotal;
                                maiorItem = i;
                            }

                            decimal vlrRateioItem = itens[i].VlrTotal * percDistribuicao;

                            vlrRateioItem = ConvertValue.ToDecimal(vlrRateioItem, tipoCalc, 2);
                            
                            vlrRateioTotal += vlrRateioItem;

                            switch (tipoRateio)
                            {
                                case tipoRateioItem.FRETE:
                                    itens[i].Frete.Value = vlrRateioItem;
                                    // Percent holds the fraction itself, for example 0.1 for ten
                                    // percent, not a value multiplied by 100.
                                    itens[i].Frete.Percent = percDistribuicao;
                                    break;
                                case tipoRateioItem.SEGURO:
                                    itens[i].Seguro.Value = vlrRateioItem;
                                    itens[i].Seguro.Percent = percDistribuicao;
                                    break;
                            }
                        }

                        
                        // The leftover is negative when rounding pushed the shares above
                        // valorRateio, so the largest item is reduced.
                        vlrRateio = valorRateio - vlrRateioTotal;
                        switch (tipoRateio)
                        {
                            case tipoRateioItem.FRETE:
                                itens[maiorItem].Frete.Value += vlrRateio;
                                break;
                            case tipoRateioItem.SEGURO:
                                itens[maiorItem].Seguro.Value += vlrRateio;
                                break;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Global.logEv.Save("Houve uma falha grave ao ratear o valor entre os itens da lista.", ex);
            }
        }
    }
}
