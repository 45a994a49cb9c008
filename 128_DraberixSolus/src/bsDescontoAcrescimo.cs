/*
 * Spreads an order-level discount or surcharge, given as a money value or a percentage, over
 * product items in two stages. Active items are grouped by Aliquota into totalizadorRateio
 * entries. RatearValorTotalizadores works out one shared percentage and each group's amount. The
 * item stage then applies that percentage to each item of the group and writes Desconto or
 * Acrescimo. In value mode, rounding leftovers go first to the largest group and then to the
 * largest active item of each group. Errors are logged rather than thrown, and an empty list shows
 * a warning.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Draberix.Class;
using Draberix.Dialog;

namespace Draberix.Solus
{
    public class bsDescontoAcrescimo
    {
        /// <summary>
        /// Método que rateia o desconto do(s) Pedido(s) para os itens
        /// </summary>
        /// <param name="ValorOuPercentual">Valor ou Percentual do Desconto no Rodapé</param>
        /// <param name="Itens">List de Prod, contendo os itens que serão rateados</param>
        public void ratearDescontoItens(decimal ValorOuPercentual, tipoValorRateio tipoVlrRateio, ref List<Prod> Itens)
        {
            try
            {
                RatearDescontoAcrescimoItens(ValorOuPercentual, tipoVlrRateio, ref Itens, tipoRateioItem.DESCONTO);
            }
            catch (Exception ex)
            {
                Global.logEv.Save("Erro ao ratear desconto para os itens! \nSrc:" + ex.Source, ex);
            }
        }

        public void ratearAcrescimoItens(decimal ValorOuPercentual, tipoValorRateio tipoVlrRateio, ref List<Prod> Itens)
        {
            try
            {
                RatearDescontoAcrescimoItens(ValorOuPercentual, tipoVlrRateio, ref Itens, tipoRateioItem.ACRESCIMO);
            }
            catch (Exception ex)
            {
                Global.logEv.Save("Erro ao ratear acréscimo para os itens! \nSrc:" + ex.Source, ex);
            }
        }       

        /// <summary>
        /// Método que rateia o valor do desconto ou acréscimo do(s) Pedido(s) para os itens
        /// </summary>
        /// <param name="ValorOuPercentual">Valor (em Real) ou Percentual do desconto/acréscimo a ser rateado para os itens</param>
        /// <param name="tipoVlrRateio">Enum que informa se o rateio será por Valor ou Percentual</param>
        /// <param name="Itens">List de Prod, contendo os itens que serão rateados</param>
        /// <param name="tipoRateio">Enum que informa se o rateio será de desconto ou acréscimo</param>
        private void RatearDescontoAcrescimoItens(decimal ValorOuPercentual, tipoValorRateio tipoVlrRateio, 
            ref List<Prod> Itens, tipoRateioItem tipoRateio)
        {
            try
            {
                if (Itens.Count > 0)
                {
                    decimal VlrTotalItens = 0;
                    // Half-to-even rounding: 0.125 becomes 0.12 and 0.135 becomes 0.14.
                    MidpointRounding arredondamentoPadr = MidpointRounding.ToEven;
                    // Only active items count toward the total and the grouping. Inactive items
                    // are still visited in the item loop, where their fields are set to zero.
                    List<Prod> ItensAuxiliar = Itens.FindAll(p => p.Ativo);
                    ItensAuxiliar.ForEach(produto
                        => VlrTotalItens += produto.VlrTotal);

                    List<totalizadorRateio> Totalizadores = new List<totalizadorRateio>();
                    // Keeps one representative item per distinct Aliquota, and each representative
                    // then produces one group.
                    var auxAliq = ItensAuxiliar.Distinct(delegate(Prod x, Prod y)
                    {
                        return x.Aliquota == y.Aliquota;
                    });
                    foreach (var totalizador in auxAliq)
                    {   
                        var auxItens = ItensAuxiliar.FindAll(i => i.Aliquota == totalizador.Aliquota);
                        totalizadorRateio knTotalizador = new totalizadorRateio();
                        // A group's vlrTotal is the sum of the totals of the active items with
                        // that Aliquota.
                        knTotalizador.vlrTotal = auxItens.Sum(i => i.VlrTotal);
                        knTotalizador.codTotalizador = totalizador.Aliquota;
                        Totalizadores.Add(knTotalizador);
                    }

                    // Must run before the item loop, because it fills percRateado and vlrRateado
                    // on each group. Being passed by ref, the list may come back replaced by its
                    // sorted copy.
                    RatearValorTotalizadores(ValorOuPercentual, tipoVlrRateio, ref Totalizadores);

                    foreach (var percentualRateio in Totalizadores)
                    {
                        decimal maiorVlr = 0;
                        int maiorItem = 0;
                        decimal vlrDistribuidoItens = 0;

                        // Walks the full list, not only the active items. An inactive item whose
                        // Aliquota matches the group gets Value and Percent set to zero. An item
                        // whose Aliquota has no group is left unchanged.
                        for (int i = 0; i < Itens.Count; i++)
                        {
                            decimal vlrRateioItem;
                            if (Itens[i].Aliquota != percentualRateio.codTotalizador)
                                continue;

                            if (Itens[i].Ativo && Itens[i].VlrTotal > maiorVlr)
                            {
                                maiorVlr = Itens[i].VlrTotal;
                                maiorItem = i;
                            }

                            // percRateado is a percentage, hence the division by 100. Example: an
                            // item of 33.33 at 10 percent gives 3.333, rounded to 3.33.
                            vlrRateioItem = Itens[i].VlrTotal * percentualRateio.percRateado / 100;

                            vlrRateioItem = Math.Round(vlrRateioItem, 2, arredondamentoPadr);
                            // Only the shares of active items are added, because only they are
                            // written, and the value-mode leftover is measured against this sum.
                            vlrDistribuidoItens = vlrDistribuidoItens + (Itens[i].Ativo ? vlrRateioItem : 0);

                            if (tipoRateio == tipoRateioItem.DESCONTO)
                            {
                                Itens[i].Desconto.Value = Itens[i].Ativo ? vlrRateioItem : 0;
                                Itens[i].Desconto.Percent = Itens[i].Ativo ? percentualRateio.percRateado : 0;
                            }
                            else if (tipoRateio == tipoRateioItem.ACRESCIMO)
                            {
                                Itens[i].Acrescimo.Value = Itens[i].Ativo ? vlrRateioItem : 0;
                                Itens[i].Acrescimo.Percent = Itens[i].Ativo ? percentualRateio.percRateado : 0;
                            }

                        }

                        // Only value mode must reach an exact target amount, so percentage mode
                        // keeps the rounded shares as they are.
                        if(tipoVlrRateio == tipoValorRateio.VALOR)
                        {
                            // Example: a group amount of 1.00 over three active items of 10.00,
                            // with percRateado 3.33333333333333, gives 0.33 each. The sum is 0.99,
                            // and the missing 0.01 is added to the first of the three.
                            decimal vlrRateio = percentualRateio.vlrRateado - vlrDistribuidoItens;
                            if(vlrRateio != 0)
                            {
                                if (tipoRateio == tipoRateioItem.DESCONTO)
                                {
                                    Itens[maiorItem].Desconto.Value = Itens[maiorItem].Desconto.Value + vlrRateio;
                                }
                                else if(tipoRateio == tipoRateioItem.ACRESCIMO)
                                {
                                    Itens[maiorItem].Acrescimo.Value = Itens[maiorItem].Acrescimo.Value + vlrRateio;
                                }
                            }
                        }
                        
                    }
                }
                else
                {
                    Msg.Warning("Não existem itens para aplicar o " + tipoRateio.ToString().ToLower());
                }
            }
            catch (Exception ex)
            {
                Global.logEv.Save("Erro ao ratear valor para os itens! \nSrc:" + ex.Source, ex);
            }
        }
        
        /// <summary>
        /// Takes the whole discount or surcharge, turns it into one percentage for all groups, and
        /// stores on each group its rounded amount and that percentage. In value mode it adds the
        /// rounding leftover to the group with the largest total.
        /// </summary>
        private void RatearValorTotalizadores(decimal ValorOuPercentual, tipoValorRateio tipoVlrRateio, ref List<totalizadorRateio> Totalizadores)
        {
            try
            {
                if (Totalizadores.Count > 0)
                {
                    // Sorting by indiceOrdenacao fixes which group wins a tie for the largest
                    // total. Because the list is passed by ref, the caller receives the sorted
                    // list.
                    Totalizadores = Totalizadores.OrderBy(t => t.indiceOrdenacao).ToList();
                    decimal VlrTotal = 0;
                    Totalizadores.ForEach(t => VlrTotal += t.vlrTotal);
                    decimal aux = 0;
                    decimal vlrDistribuidoItens = 0;

                    decimal vlrRateio = 0;
                    decimal percRateio = 0;
                    //totalizador que receberá o valor da diferença do arredondamento.
                    int maiorItem = 0;
                    decimal maiorVlr = 0;
                    MidpointRounding arredondamentoPadr = MidpointRounding.ToEven;

                    switch (tipoVlrRateio)
                    {
                        case tipoValorRateio.VALOR:
                            vlrRateio = ValorOuPercentual;
                            // Value mode: 15.00 over a total of 200.00 gives 7.5 percent. If
                            // VlrTotal is zero, the division throws DivideByZeroException; the
                            // catch below logs it, and no group gets an amount.
                            percRateio = Totalizadores.Count > 0 ? vlrRateio * 100 / VlrTotal : 0;
                            percRateio = Convert.ToDecimal(ConvertValue.ToDecimal(percRateio, enmCalcType.Truncate, 14)); 
                            break;
                        case tipoValorRateio.PERCENT:
                            percRateio = ValorOuPercentual;
                            // Percentage mode: 12.5 becomes the fraction 0.125, truncated to 14
                            // decimals. The amount is then truncated to two decimals, so 12.5
                            // percent of 99.99 gives 12.49. The fraction is turned back into 12.5
                            // for the loop.
                            percRateio = Convert.ToDecimal(ConvertValue.ToDecimal(percRateio / 100, enmCalcType.Truncate, 14)); 
                            vlrRateio = VlrTotal * percRateio;
                            vlrRateio = Convert.ToDecimal(ConvertValue.ToDecimal(vlrRateio, enmCalcType.Truncate, 2));
                            percRateio = percRateio * 100;
                            break;
                    }

                    for (int i = 0; i < Totalizadores.Count; i++)
                    {
                        if (Totalizadores[i].vlrTotal > maiorVlr)
                        {
                            maiorVlr = Totalizadores[i].vlrTotal;
                            maiorItem = i;
                        }

                        // Each group amount is its total times the shared percentage, rounded half
                        // to even to two decimals.
                        decimal vlrRateioTotalizador = Totalizadores[i].vlrTotal * percRateio / 100;
                        vlrRateioTotalizador = Math.Round(vlrRateioTotalizador, 2, arredondamentoPadr);
                        vlrDistribuidoItens = vlrDistribuidoItens + vlrRateioTotalizador;
                        Totalizadores[i].vlrRateado = vlrRateioTotalizador;
                        Totalizadores[i].percRateado = percRateio;
                        
                    }

                    if (tipoVlrRateio == tipoValorRateio.VALOR)
                    {
                        decimal vlrRateioItem = vlrRateio - vlrDistribuidoItens;
                        if (vlrRateioItem != 0)
                        {
                            // The leftover can be positive or negative, depending on the direction
                            // the rounding of the groups went.
                            Totalizadores[maiorItem].vlrRateado += vlrRateioItem;
                        }
                    }
                }
                else
                {
                    // Shown when no active item exists to form a group.
                    Msg.Warning("Não existem totalizadores para aplicar o rateio.");
                }
            }
            catch (Exception ex)
            {
                Global.logEv.Save("Erro ao ratear valor para os itens! \nSrc:" + ex.Source, ex);
            }
        }
        

        #region funções auxiliares
        /// <summary>
        /// Recebe as aliquotas (TA, TB, TC, etc) e retorna os totalizadores parciais (TI01, TI02, TI03, etc)
        /// </summary>
        /// <param name="aliquota"></param>
        /// <returns>Totalizador Parcial</returns>
        private string geraTotParcialGB(string aliquota)
        {
            // Maps an aliquota code to a partial totalizer code. Null, empty and unknown codes all
            // give TI01, the default held here.
            string totalizadorParcial = "TI01";
            try
            {
                if (!string.IsNullOrEmpty(aliquota))
                {
                    // Converting to upper case makes lower-case codes such as "tb" match too.
                    switch (aliquota.ToUpper())
                    {
                        case "TA":
                            return "TI01";
                        case "TB":
                            return "TI02";
                        case "TC":
                            return "TI03";
                        case "TD":
                            return "TI04";
                        case "TE":
                            return "TI05";
                        case "TF":
                            return "TI06";
                        case "TG":
                            return "TI07";
                        case "TH":
                            return "TI08";
                        case "TI":
                            return "TI09";
                        case "TJ":
                            return "TI10";
                        case "TK":
                            return "TI11";
                        case "TL":
                            return "TI12";
                        case "TM":
                            return "TI13";
                        case "TN":
                            return "TI14";
                        case "TO":
                            return "TI15";
                        case "TP":
                            return "TI16";
                        // The single-letter codes each map to their own fixed code instead of a
                        // numbered TI code.
                        case "I":
                            return "II01";
                        case "N":
                            return "NI01";
                        case "F":
                            return "FI01";
                        case "S":
                            return "TS01";
                        default:
                            return totalizadorParcial;
                    }
                }
                return totalizadorParcial;
            }
            catch (Exception ex)
            {
                Global.logEv.Save("Erro ao converter o totalizador parcial! \nSrc:" + ex.Source, ex);
                return totalizadorParcial;
            }
        }
        #endregion 
    }
}
