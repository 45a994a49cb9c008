/*
 * Prepares the payment screen of a sale. It adds service fees, order discounts and surcharges, and
 * "buy more" promotion discounts to the sale's shared totals, then recalculates the payment and
 * may preload a payment method. All of these steps read and write the shared
 * bsPdv.VendaPdv.Valores object. If anything fails, the totals are restored to the snapshot taken
 * right after iniciaVarPgto. The file also splits a discount or surcharge onto a single sale item
 * through BsRateio, shows the free-till message on the operator display, and registers the form as
 * the current owner screen when it loads.
 */
using Draberix.Automacao.ECF;
using Draberix.Automacao.TEF;
using Draberix.Framework.Core;
using Draberix.Framework.Windows;
using Draberix.Framework.Windows.Controls;
using Draberix.Solus.GB;
using Draberix.Solus.GF;
using Draberix.Solus.Param;
using PDV.BL;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;

namespace PDV.UI.Forms
{
    /// <summary>
    /// Lógica interna para frmPagamento.xaml
    /// </summary>
    public partial class FrmPagamento : Window
    {
        /// <summary>
        /// Rateia o Desconto/Acrescimo do TipoRateio especificado nos itens(ProdutoCNF) da venda.
        /// </summary>
        /// <param name="tipoAD">"D" para desconto ou "A" para acréscimo</param>
        /// <param name="item">Item a ser updatado</param>
        /// <param name="tipoRateio">Percentual, Valor, Increment</param>
        /// <param name="ValorOuPercentual">Valor a ser rateado, percentual a ser rateado ou valor residual a ser acrescido ao total</param>
        /// <param name="msgErro">Retorna a mensagem de erro caso exista</param>
        /// <returns>retorna se ocorreu erro</returns>
        private bool RatearDescontoAcrescimoItensCNF(string tipoAD, ref ProdutoCNF item, EnmTipoValorRateio tipoRateio, decimal ValorOuPercentual, out string msgErro)
        {
            // The message starts as null, so a caller gets a null msgErro whenever the method
            // returns true.
            msgErro = null;
            try
            {
                // Validações de Base (Situação) - INÍCIO
                bool ok = true;

                // Verifica se o Item Está Cancelado
                bool Cancelado = item.cancelado.ToBool();

                // Verifica se o Item está como Existente na Caixa
                bool ExisteComoCaixa = true;

                // Verifica se o Item está com valor 
                decimal VlrItem = item.VlrVenda;
                // Validações de Base (Situação) - FIM

                // Validações Para Cálculo do Rateio - INÍCIO
                switch (tipoRateio)
                {
                    // For a fixed amount, a surcharge is rejected only when an ECF is in use and
                    // the amount's absolute value reaches the item's value. For example, a
                    // surcharge of 50 on an item sold for 50 returns false. Discounts are never
                    // rejected here.
                    case EnmTipoValorRateio.Valor:
                        if (Math.Abs(ValorOuPercentual) >= VlrItem && bsPdv.Pdv.UsaEcf && tipoAD == "A")
                        {
                            msgErro = "O valor do acréscimo na forma de pagamento é maior que o valor total dos itens, verifique o acréscimo e a taxa.";
                            return false;
                        }
                        break;
                    // For a percentage, the same ECF-and-surcharge condition rejects any rate
                    // whose absolute value is 100 or more. A rate of 99.99 passes.
                    case EnmTipoValorRateio.Percentual:
                        if (Math.Abs(ValorOuPercentual) >= 100 && bsPdv.Pdv.UsaEcf && tipoAD == "A")
                        {
                            msgErro = "O percentual a ser rateado deve ser menor do que 100%.";
                            return false;
                        }
                        break;
                    default:
                        break;
                }
                // Validações Para Cálculo do Rateio - FIM

                // Ratear - INÍCIO 
                // Dados a serem utilizados no rateio
                MdBuscaProd ItemBuscaProd = new MdBuscaProd();
                // The item's cancelled flag becomes Inativo so that the result loop below can tell
                // cancelled items apart from active ones.
                ItemBuscaProd.Inativo = item.cancelado.ToBool();
                ItemBuscaProd.VlrLiquido = item.VlrVenda;

                // Inclui os dados no rateio para a Interface GB.
                List<MdProdRateio> _LstItemRateio = new List<MdProdRateio>();
                // The list holds only this one item, so the full value or percentage is
                // apportioned onto it.
                MdProdRateio ItemRateio = new MdProdRateio(ItemBuscaProd);
                _LstItemRateio.Add(ItemRateio);

                // Seta o Modo do Rateio
                EnmModoRateio _Modo = new EnmModoRateio();
                _Modo = EnmModoRateio.PadraoSistema;
                // BsRateio is built in the system's default mode together with the configured IAT
                // rule.
                BsRateio Rateio = new BsRateio(_Modo, bsPdv.SYS_REGRA_IAT);

                // Realiza o Rateio do Desconto ou Acréscimo 
                Rateio.Ratear(tipoRateio, ValorOuPercentual, 2, ref _LstItemRateio);
                // Ratear - FIM 

                // Monta a Venda - INÍCIO 
                int count = 0;
                // A rateado amount is applied only when the item is not inactive. A cancelled item
                // keeps just its own discount or surcharge as the total.
                foreach (MdProdRateio rratItemRateio in _LstItemRateio)
                {
                    if (tipoAD == "D")
                    {   // Altera o Valor do Desconto caso o Desconto Seja tipo D (no DAV D = Desconto e D= Devolução)
                        // The apportioned discount is added as an absolute value. For example, a
                        // rateado of -3.00 on an item with its own discount of 1.00 gives
                        // VlrDescontoTotal 4.00.
                        item.VlrDescontoTotal = (!rratItemRateio.Prod.Inativo) ? Math.Abs(rratItemRateio.VlrRateado) + item.VlrDesconto : item.VlrDesconto;
                    }
                    else if (tipoAD == "A")
                    {    // Altera o valor do Acréscimo caso o acrescimo seja tipo A (no DAV A = Acréscimo e A= Acordo)
                        // Unlike the discount branch, the surcharge keeps its sign when it is
                        // added to the item's own surcharge. Any tipoAD other than "D" or "A"
                        // leaves the item unchanged.
                        item.VlrAcrescimoTotal = (!rratItemRateio.Prod.Inativo) ? rratItemRateio.VlrRateado + item.VlrAcrescimo : item.VlrAcrescimo;
                    }
                    count++;
                }

                return ok;
            }
            catch (Exception Exc)
            {
                // On an exception the message names the rate type and the value with four
                // decimals, is written to the warning log, and the method returns false.
                msgErro = "Exceção ao ratear o " + tipoRateio.ToString().ToLower() + " de " + ValorOuPercentual.ToString("#,##0.0000") + " para os itens do PDV.";
                FNC.GravaLogAviso(msgErro + " " + Exc);
                return false;
            }
        }

        public void IniciarPagamento()
        {
            // These locals hold a snapshot of the totals, so the catch block can undo everything
            // this method added.
            decimal acrescimoInicial = 0M, descontoInicial = 0M, taxaServicoInicial = 0M;
            string observacaoPromocaoInicial = null;
            // The flag turns true only after the snapshot is taken. A failure before that point
            // leaves the totals untouched, with no rollback.
            bool valoresSalvos = false;
            try
            {
                //Oculta o troco no pagamento
                grdTroco.Visibility = Visibility.Hidden;
                lblTroco.Visibility = Visibility.Hidden;
                txbTroco.Visibility = Visibility.Hidden;

                // The snapshot is taken after iniciaVarPgto, so the rollback restores the values
                // that call produced.
                bsPdv.VendaPdv.iniciaVarPgto();

                acrescimoInicial = bsPdv.VendaPdv.Valores.Acrescimo;
                descontoInicial = bsPdv.VendaPdv.Valores.Desconto;
                taxaServicoInicial = bsPdv.VendaPdv.Valores.TaxaServico;
                observacaoPromocaoInicial = bsPdv.VendaPdv.ObservacaoPromocao;
                valoresSalvos = true;

                // Cálcula a taxa de serviço
                if (bsPdv.Pdv.UsaMesa && bsPdv.VendaPdv.CodComanda.Count > 0 && !bsPdv.VendaPdv.existeProdTxServico)
                {
                    // The service fee is added to the surcharge and also kept separately in
                    // TaxaServico. This happens only for table sales with comandas and no
                    // service-fee product already in the sale.
                    bsPdv.VendaPdv.Valores.Acrescimo += valorTaxaDeServico();
                    bsPdv.VendaPdv.Valores.TaxaServico = valorTaxaDeServico();
                    bsPdv.VendaPdv.Valores.TaxaServico = Math.Round(bsPdv.VendaPdv.Valores.TaxaServico, 2);
                }
                else if (bsPdv.VendaPdv.Pedidos?.Count > 0 && !bsPdv.VendaPdv.FormasPedidoRenegociada)
                {/*VENDA DE PEDIDO*/
                    // Order discounts and surcharges are summed only when at least one order has a
                    // positive code. When that holds, every order in the list is summed, including
                    // any with a zero code.
                    if (bsPdv.VendaPdv.Pedidos.Find(p => p.CodPedido > 0) != null)
                    {
                        bsPdv.VendaPdv.Pedidos.ForEach((p) =>
                        {
                            bsPdv.VendaPdv.Valores.Desconto += p.VlrDesconto;
                        });
                        bsPdv.VendaPdv.Pedidos.ForEach((p) =>
                        {
                            bsPdv.VendaPdv.Valores.Acrescimo += p.VlrAcrescimo;
                        });
                    }
                }

                // The promotion discounts below apply only to sales with no comanda.
                if (bsPdv.VendaPdv.CodComanda == null || bsPdv.VendaPdv.CodComanda.Any() == false)
                {
                    // Type 1 promotion items are grouped by barcode. The quantities are summed,
                    // while the buy/pay numbers and the price come from the first item in each
                    // group.
                    var promGrupo = bsPdv.VendaPdv.listaProd.Where(x => !x.Inativo && x.produto.TipoPromocao == 1).GroupBy(g => g.produto.CodBarra).Select(n => new
                    {
                        CodBarra = n.Key,
                        QuantidadeComprada = n.Sum(s => s.produto.QtdeVenda),
                        QuantidadeLevar = n.First().produto.QuantidadeLevar,
                        QuantidadePagar = n.First().produto.QuantidadePagar,
                        VlrPrecoVenda = n.First().Prod.VlrPrecoVenda
                    }).ToList();

                    string promocao = "";

                    if (promGrupo.Any())
                    {
                        // Each group is discounted by the price times the number of complete
                        // "leve" sets times the free units per set. For example, price 10, leve 3
                        // pague 2, quantity 7: trunc(7/3) = 2 sets, times 1 free unit, gives 20. A
                        // zero QuantidadeLevar throws on the division, which sends control to the
                        // catch block.
                        decimal desconto = promGrupo.Sum(p => p.VlrPrecoVenda * Math.Truncate(p.QuantidadeComprada / p.QuantidadeLevar) * (p.QuantidadeLevar - p.QuantidadePagar));
                        if (desconto > 0)
                        {
                            // The message shows the total saving, but the leve/pague numbers come
                            // from the first group only.
                            promocao = string.Format("economizou R$ {0:N2} na promocao leve {1} pague {2}", desconto, promGrupo.First(x => x.QuantidadeComprada > 0).QuantidadeLevar, promGrupo.First(x => x.QuantidadeComprada > 0).QuantidadePagar);
                            bsPdv.VendaPdv.Valores.Desconto += desconto;
                        }
                    }

                    // Type 2 promotion groups are kept only when more than one unit was bought in
                    // total.
                    var promLevarMaisGrupo = bsPdv.VendaPdv.listaProd.Where(x => !x.Inativo && x.produto.TipoPromocao == 2).GroupBy(g => g.produto.CodBarra).Select(n => new
                    {
                        CodBarra = n.Key,
                        QtdeTotalComprada = n.Sum(s => s.produto.QtdeVenda),
                        PrecoSeLevar2 = n.First().produto.PrecoSeLevar2,
                        PrecoSeLevar3 = n.First().produto.PrecoSeLevar3,
                        VlrPrecoVenda = n.First().Prod.VlrPrecoVenda
                    }).Where(x => x.QtdeTotalComprada > 1).ToList();

                    string promoLeveMais = "";

                    if (promLevarMaisGrupo.Any())
                    {
                        decimal desconto = 0;

                        foreach (var item in promLevarMaisGrupo)
                        {
                            // The second unit saves the price minus PrecoSeLevar2, or nothing when
                            // that price is zero. Each unit after the second saves the price minus
                            // PrecoSeLevar3, falling back to PrecoSeLevar2 when PrecoSeLevar3 is
                            // zero. For example, price 10, PrecoSeLevar2 9, PrecoSeLevar3 8 and
                            // quantity 4 give 1 + 2 × 2 = 5.
                            desconto += (item.PrecoSeLevar2 == 0 ? 0 : item.VlrPrecoVenda - item.PrecoSeLevar2) + ((item.VlrPrecoVenda - (item.PrecoSeLevar3 == 0 ? item.PrecoSeLevar2 : item.PrecoSeLevar3)) * (item.QtdeTotalComprada - 2));
                        }

                        if (desconto > 0)
                        {
                            promoLeveMais = string.Format("economizou R$ {0:N2} na promocao leve mais pague menos", desconto);
                            bsPdv.VendaPdv.Valores.Desconto += desconto;
                        }
                    }

                    if (promocao == "" && promoLeveMais == "")
                    {
                        bsPdv.VendaPdv.ObservacaoPromocao = null;
                    }
                    else
                    {
                        // When both promotions applied, the note reads "Voce " plus the leve/pague
                        // text, then " e " plus the leve-mais text. Otherwise the note holds
                        // whichever one applied.
                        bsPdv.VendaPdv.ObservacaoPromocao = "Voce " + (promocao == "" ? promoLeveMais : promocao) + ((promocao != "" && promoLeveMais != "") ? " e " + promoLeveMais : "");
                    }
                }

                // Arredonda o acréscimo em 2 casas decimais
                bsPdv.VendaPdv.Valores.Acrescimo = Math.Round(bsPdv.VendaPdv.Valores.Acrescimo, 2);

                // Desconto comanda
                if (bsPdv.Pdv.UsaMesa && bsPdv.VendaPdv.CodComanda.Count > 0 && !bsPdv.VendaPdv.fezRecup)
                {
                    // The comanda discount is added only for table sales with comandas and only
                    // when fezRecup is false.
                    bsPdv.VendaPdv.Valores.Desconto += bsPdv.VendaPdv.DescontoComandas;
                }

                // Totals are recalculated after every adjustment above, so that Restante and Pago
                // reflect them before the check below.
                CalculaPagamento(false);

                // A payment method is preloaded only when something is still owed, nothing has
                // been paid or a partial payment exists, and IdFormaPgto is not 99.
                if (bsPdv.VendaPdv.Valores.Restante != 0M)
                {
                    if ((bsPdv.VendaPdv.Valores.Pago == 0M || bsPdv.VendaPdv.ExistePagamentoParcial))
                    {
                        if (IdFormaPgto != 99)
                            CarregaPagamento(IdFormaPgto);
                    }
                }

            }
            catch (Exception exc)
            {
                // Amounts added before a failure are restored and the payment is recalculated. The error is logged.
                FNC.GravaLogInfo("Erro no método IniciarPagamento. " + exc);
                // The restore runs only when the snapshot was taken, so values are never
                // overwritten with the zero defaults.
                if (valoresSalvos)
                {
                    bsPdv.VendaPdv.Valores.Acrescimo = acrescimoInicial;
                    bsPdv.VendaPdv.Valores.Desconto = descontoInicial;
                    bsPdv.VendaPdv.Valores.TaxaServico = taxaServicoInicial;
                    bsPdv.VendaPdv.ObservacaoPromocao = observacaoPromocaoInicial;
                    // The recalculation has its own try block so that a second failure is only
                    // logged and never leaves the method.
                    try
                    {
                        CalculaPagamento(false);
                    }
                    catch (Exception excCalculo)
                    {
                        FNC.GravaLogInfo("Erro ao recalcular o pagamento em IniciarPagamento. " + excCalculo);
                    }
                }
            }
        }

        private void ExibeCaixaLivre()
        {
            if (bsPdv.Pdv.UsaTecladoReduzido)
            {
                // With the reduced keyboard, the free-till message is sent only when the sale is
                // fully paid. The inner check skips sending it when Valores is null.
                if (bsPdv.VendaPdv.Valores is null || bsPdv.VendaPdv.Valores.Pago >= bsPdv.VendaPdv.Valores.Pagar)
                {
                    if (bsPdv.VendaPdv.Valores != null)
                        bsPdv.TECBLO.MsgPagamentoCaixaLivre(bsPdv.VendaPdv.Valores.Troco);
                }
            }

            // Both display lines are centered across three grid columns. The bottom-right text is
            // cleared so nothing from the sale remains on screen.
            exibirTextoCentralizado(this.caixaLivre, this.ucDisplayOperador.txtDisplayTop);
            exibirTextoCentralizado("Pressione enter", this.ucDisplayOperador.txtDisplayInput);
            this.ucDisplayOperador.txtDisplayBottomRight.Text = "";
        }

        private void exibirTextoCentralizado(string texto, TextBlock controle)
        {
            // Centering is applied together with a span of three columns on the control's parent
            // grid, so the text is not limited to its own cell.
            controle.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
            Grid.SetColumnSpan(controle, 3);
            controle.Text = texto;
        }

        /// <summary>
        /// This overload does the same centering for the framework's text input control, as used
        /// for the display's input line.
        /// </summary>
        private void exibirTextoCentralizado(string texto, DraberixTextInput controle)
        {
            controle.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
            Grid.SetColumnSpan(controle, 3);
            controle.Text = texto;
        }

        private void frmPagamento_Loaded(object sender, RoutedEventArgs e)
        {
            // The previous owner screen is kept in TelaOwnerFocus before this form becomes
            // GBL.TelaOwner.
            TelaOwnerFocus = GBL.TelaOwner;
            GBL.TelaOwner = frmPagamento;

            // Descanso on the main form is set to zero when the payment form loads.
            GBL.FrmMainREF.DescansoTela.Descanso = 0;

            // The shared info bar is loaded into this form's grdBarraInfo grid.
            GBL.CarregaBarraInfo(grdBarraInfo);
        }
    }
}
