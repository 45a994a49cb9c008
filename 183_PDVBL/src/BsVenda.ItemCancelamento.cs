/*
 * Registers an item in the current sale and cancels items from it, keeping the fiscal device, the
 * local database and the in-memory list bsPdv.VendaPdv.listaProd in step. VendeItemInterpretador
 * picks a seller, opens the sale if needed and routes the item through the ECF printer, SAT or
 * NFC-e rules. When those accept it, VendeItemSistema computes commission, appends a copy to
 * listaProd and saves the row. CancelaItem decides whether a whole package, a whole assembly,
 * every tax item or one item goes, and each affected item passes through CancelarItemSistema,
 * which checks the database, cancels on the printer, then marks the row and the list entry in that
 * order. The two Formata methods build fixed-width product lines, and adicionaObsItem turns
 * comma-separated observation ids into one slash-joined description.
 */
using PDV.DL;
using System;
using System.Linq;
using System.Linq.Expressions;
using System.Windows;
using System.Windows.Controls;
using System.Collections.Generic;
using PDV.DL.Tabelas;
using System.Data;
using Draberix.Framework.Data;
using System.Runtime.CompilerServices;
using Draberix.Framework.Core;
using Draberix.Automacao.ECF;
using Draberix.Automacao.SAT;
using System.Xml.Linq;
using Draberix.Framework.Log;
using Draberix.Automacao.Leitor;
using Draberix.Automacao.Teclado;
using Draberix.Solus.GB;

namespace PDV.BL
{
    public partial class BsVenda
    {
        /// <summary>
        /// Returns true only when the item reached VendeItemSistema and that call succeeded; every
        /// other path returns false, and any exception is reported as an interpreter sale error.
        /// The seller code is refreshed from the sale's current seller when there is one. When the
        /// parameters demand a seller and none is set, the operator is asked once, and giving none
        /// aborts before the sale is opened, resetting the reduced keyboard display.
        /// </summary>
        private bool VendeItemInterpretador(bool prodTaxa, Produto produto)
        {
            bool retornoMetodo;
            try
            {
                retornoMetodo = false;
                bool abriuVenda = false;

                if (bsPdv.VendaPdv.Vendedor != null)
                    codVendedorItem = bsPdv.VendaPdv.Vendedor.IdVendedor;

                if ((bsPdv.Parametros.SolicitaVendedor) && (codVendedorItem == 0))
                {
                    //pede vendedor
                    bsPdv.PedeVendedor();

                    if (bsPdv.VendaPdv.Vendedor != null)
                        codVendedorItem = bsPdv.VendaPdv.Vendedor.IdVendedor;

                    //Se  não digitou o vendedor retorna
                    if (codVendedorItem == 0)
                    {
                        if (bsPdv.Pdv.UsaTecladoReduzido)
                        {
                            bsPdv.TECBLO.IniciarVenda(bsPdv.Pdv.CodPdv);
                        }
                        return false;
                    }
                }

                //  Abre a venda com o interpretador.
                if (!bsPdv.VendaPdv.CupomFAberto && !RecuperacaoFalha)
                {
                    abriuVenda = AbreVenda();
                }
                else
                {
                    abriuVenda = true;
                    if (IdPdvVendaCf <= 0)
                        IdPdvVendaCf = UltimoIdVenda();
                }

                if (abriuVenda)
                {
                    // The printer branch runs normally, and during recovery only in training mode.
                    // During recovery outside training an ECF setup skips the printer and falls to
                    // the SAT, NFC-e or final branch below; the final branch, also used with no
                    // fiscal device, sends the item straight to VendeItemSistema with no device
                    // check.
                    if (bsPdv.Pdv.UsaEcf && (!RecuperacaoFalha || (RecuperacaoFalha && Status.ModoTreinamentoAtivo)))
                    {
                        //Valores lidos no interpretador
                        RetornoIF retornoEcf = new RetornoIF();

                        // The return is seeded with message 1, so when coo and ccf are already
                        // known from an earlier item the query below is skipped and the checks
                        // that follow read this seeded code.
                        retornoEcf.Retorno = RetornoIF.RetornaMensagem(1);
                        // The receipt counters are read from the printer only while either one is
                        // still unset, and the first successful read with both positive also
                        // records the sale opening through GravaVendaCf.
                        if ((coo <= 0) || (ccf <= 0))
                        {
                            retornoEcf = bsPdv.ECFBLO.It_ecf.RetornaCcfCoo(out int ccf, out int coo);
                            if (retornoEcf.Retorno.Codigo == 0)
                                FNC.GravaLogInfo("A função retornou erro: PDV.BL.bsPdv.ECFBLO.It_ecf.RetornaCcfCoo", retornoEcf.Erros);

                            // The fields take the returned values whatever the result code; if
                            // either is not positive, the next item repeats this query.
                            this.coo = coo;
                            this.ccf = ccf;

                            if ((retornoEcf.Retorno.Codigo == 1) && (coo > 0) && (ccf > 0))
                            {
                                //Grava a abertura da venda caso o interpretador tenha achado a comunicação e coo/ccf
                                GravaVendaCf(false);
                            }
                        }
                        bool ultrapassouValorMaximo = false;

                        // A tax item whose tax value is not positive is never sent to the printer,
                        // yet with a successful counter result it still reaches VendeItemSistema
                        // at the check further down.
                        if ((retornoEcf.Retorno.Codigo == 1) && (coo > 0) && (ccf > 0) && ((prodTaxa && (produto.vlrProdTaxa > 0)) || !prodTaxa))
                        {
                            // The flag is set once the item is sent and survives a printer error
                            // only when the printer subtotal equals the system subtotal plus this
                            // item, in which case the item is recorded as sold anyway. Example: a
                            // system subtotal of 50.00 and an item net of 10.00 give 60.00; a
                            // printer subtotal of 60.00 after the error keeps the flag, 50.00
                            // clears it.
                            ultrapassouValorMaximo = true;

                            //Grava venda no interpretador
                            if (produto.prodTaxa)
                            {
                                retornoEcf = bsPdv.ECFBLO.It_ecf.VendeItemCupomFiscal(produto.produto.CodBarra, produto.produto.Descricao, produto.produto.UndVenda, produto.produto.Tributacao.CodTotParcial, produto.produto.QtdeVenda, produto.vlrProdTaxa);
                            }
                            else
                            {
                                retornoEcf = bsPdv.ECFBLO.It_ecf.VendeItemCupomFiscal(produto.produto.CodBarra, produto.produto.Descricao, produto.produto.UndVenda, produto.produto.Tributacao.CodTotParcial, produto.produto.QtdeVenda, produto.produto.VlrPrecoVenda);
                            }

                            // Se o item não foi vendido, confere se os subtotais são iguais.
                            if (retornoEcf.Retorno.Codigo != 1)
                            {
                                //Item não foi vendido
                                bool naoFoiPossivelVenderItem = true;
                                if (retornoEcf.Erros.Count > 0)
                                {
                                    FNC.GravaLogInfo("A função retornou erro: PDV.BL.bsPdv.ECFBLO.It_ecf.VendeItemCupomFiscal", retornoEcf.Erros);
                                }
                                if (naoFoiPossivelVenderItem)
                                {
                                    decimal subtotalCupom = default;
                                    bsPdv.ECFBLO.It_ecf.LeVlrSubTotalCupomFiscal(out subtotalCupom);
                                    decimal subtotalSistema = bsPdv.VendaPdv.vlr_subtotal + produto.VlrLiquido;
                                    string criaLogRetorno = FNC.CriaLogDetalhado();
                                    FNC.GravaLogInfo("A função retornou erro: PDV.BL.bsPdv.ECFBLO.It_ecf.VendeItemCupomFiscal. v1. valor cupom=" + subtotalCupom.ToDecimalFormat() + ", sistema=" + subtotalSistema.ToDecimalFormat() + criaLogRetorno, retornoEcf.Erros);
                                    if (subtotalCupom != subtotalSistema)
                                    {
                                        ultrapassouValorMaximo = false;
                                    }
                                }
                                else
                                {
                                    ultrapassouValorMaximo = false;
                                }
                            }

                        }
                        // Either a success code or a matching subtotal records the item; any other
                        // outcome logs detailed info, shows the printer errors and returns false
                        // without touching listaProd.
                        if ((retornoEcf.Retorno.Codigo == 1) || ultrapassouValorMaximo)
                        {
                            retornoMetodo = VendeItemSistema(prodTaxa, produto);
                        }
                        else
                        {
                            string criaLogRetorno = FNC.CriaLogDetalhado();
                            FNC.GravaLogInfo("A função retornou erro: PDV.BL.bsPdv.ECFBLO.It_ecf.VendeItemCupomFiscal." + criaLogRetorno, retornoEcf.Erros);
                            if (bsPdv.Pdv.UsaTecladoReduzido)
                            {
                                bsPdv.TECBLO.MsgECF();
                            }
                            bsPdv.ExibirTelaMsg(bsPdv.MSG_TITULO_ECF, retornoEcf.Erros);
                            // On the reduced keyboard the display is redrawn with the sale's last
                            // item, or reset to a new sale when the list is empty. That item's
                            // value is quantity times gross price at two decimals, rounded away
                            // from zero or truncated by SYS_REGRA_IAT: 3 × 0.335 = 1.005 shows
                            // 1.01 when rounding and 1.00 when truncating.
                            if (bsPdv.Pdv.UsaTecladoReduzido)
                            {
                                //Limpa o display do teclado generico
                                if (bsPdv.VendaPdv.listaProd.Count > 0)
                                {
                                    decimal valorUltimoItem = (bsPdv.VendaPdv.listaProd[bsPdv.VendaPdv.listaProd.Count - 1].produto.QtdeVenda * bsPdv.VendaPdv.listaProd[bsPdv.VendaPdv.listaProd.Count - 1].produto.VlrBruto).ToDecimal(2, (bsPdv.SYS_REGRA_IAT == EnmIAT_SYS.Arredonda) ? RoundingRule.AwayFromZero : RoundingRule.Truncate);
                                    bsPdv.TECBLO.LimpaDisplay();
                                    bsPdv.TECBLO.ExibirProduto(bsPdv.VendaPdv.listaProd[bsPdv.VendaPdv.listaProd.Count - 1].produto.Descricao, bsPdv.VendaPdv.vendaCf.vlr_subtotal, valorUltimoItem);
                                }
                                else
                                {
                                    bsPdv.TECBLO.IniciarVenda(bsPdv.Pdv.CodPdv);
                                }
                            }

                            return false;
                        }

                        //Atualza a tela de venda
                        bsPdv.REFERENCIA_AtualizaVendaUI();

                    }
                    else if (bsPdv.Pdv.UsaSat)
                    {
                        // The SAT path checks the company's CNPJ and IE, then the product, before
                        // looking at the total; a failure at either check ends in the SAT error
                        // message below.
                        RetornoSAT retornoSat = bsPdv.SATBLO.ValidaEmitente(bsPdv.Empresa.Cnpj, bsPdv.Empresa.IE);
                        if (retornoSat.Retorno.Codigo == 1)
                        {
                            retornoSat = bsPdv.SATBLO.ValidaProduto(produto);
                            if (retornoSat.Retorno.Codigo == 1)
                            {
                                // Subtotal plus this item's net value may not exceed 10000: with
                                // 9950.00 already sold, a 100.00 item is refused. This refusal
                                // leaves the SAT code at 1, so only the limit message appears and
                                // the method returns false.
                                if (produto.VlrLiquido + bsPdv.VendaPdv.vlr_subtotal > 10000)
                                {
                                    if (bsPdv.Pdv.UsaTecladoReduzido)
                                    {
                                        bsPdv.TECBLO.MsgVerifiqueTela();
                                    }
                                    bsPdv.ExibirTelaMsg(bsPdv.MSG_TITULO_PDV, new List<string> { "Venda SAT não pode ultrapassar 10.000,00." });
                                }
                                else
                                {
                                    //Adiciona item no sistema.
                                    retornoMetodo = VendeItemSistema(prodTaxa, produto);
                                    //Atualza a tela de venda
                                    bsPdv.REFERENCIA_AtualizaVendaUI();
                                }
                            }
                        }

                        if (retornoSat.Retorno.Codigo != 1)
                        {
                            bsPdv.ExibirTelaMsg(bsPdv.MSG_TITULO_SAT, retornoSat.Erros);
                            if (bsPdv.Pdv.UsaTecladoReduzido)
                            {
                                //Limpa o display do teclado generico e volta para o inicio da venda.
                                bsPdv.TECBLO.IniciarVenda(bsPdv.Pdv.CodPdv);
                            }
                            retornoMetodo = false;
                        }
                    }
                    else if (bsPdv.Pdv.UsaNFCE)
                    {
                        // NFC-e allows at most 200000 per sale, and above 10000 requires a client
                        // with a name in cadClienteVenda.
                        if (produto.VlrLiquido + bsPdv.VendaPdv.vlr_subtotal > 200000)
                        {
                            if (bsPdv.Pdv.UsaTecladoReduzido)
                            {
                                bsPdv.TECBLO.MsgVerifiqueTela();
                            }
                            bsPdv.ExibirTelaMsg(bsPdv.MSG_TITULO_PDV, new List<string> { "Venda NFCe não pode ultrapassar 200.000,00." });
                        }
                        else if (produto.VlrLiquido + bsPdv.VendaPdv.vlr_subtotal > 10000 && (cadClienteVenda.IsNull() || cadClienteVenda.Nome.IsNullOrEmpty()))
                        {
                            if (bsPdv.Pdv.UsaTecladoReduzido)
                            {
                                bsPdv.TECBLO.MsgVerifiqueTela();
                            }
                            bsPdv.ExibirTelaMsg(bsPdv.MSG_TITULO_PDV, new List<string> { "Venda NFCe não pode ultrapassar 10.000,00 sem cliente identificado." });

                            // The operator is asked for a client until FNC.PedeFrmCliente returns
                            // true or a retry is declined; declining leaves clienteValido false,
                            // so the item is not sold and the method returns false.
                            bool clienteValido = false;
                            do
                            {
                                if (FNC.PedeFrmCliente())
                                {
                                    clienteValido = true;
                                }
                                else
                                {
                                    if (bsPdv.Pdv.UsaTecladoReduzido)
                                    {
                                        bsPdv.TECBLO.MsgConfirmacao();
                                    }
                                    if (!bsPdv.ExibirTelaPergunta(bsPdv.MSG_TITULO_PDV, "Cliente não identificado." + Environment.NewLine + "Tentar novamente?", true))
                                    {
                                        clienteValido = false;
                                        break;
                                    }
                                }
                            } while (!clienteValido);
                            // Even after a client is entered the product still goes through
                            // NFCEBLO.ValidaProduto, and its message is shown on screen and on the
                            // reduced keyboard when it fails.
                            if (clienteValido)
                            {
                                string retornoValidacao = "";
                                if (bsPdv.NFCEBLO.ValidaProduto(produto, out retornoValidacao))
                                {
                                    //Adiciona item no sistema.
                                    retornoMetodo = VendeItemSistema(prodTaxa, produto);
                                    //Atualza a tela de venda
                                    bsPdv.REFERENCIA_AtualizaVendaUI();
                                }
                                else
                                {
                                    if (bsPdv.Pdv.UsaTecladoReduzido)
                                    {
                                        bsPdv.TECBLO.ExibirTexto(retornoValidacao, "Pressione <esc> para continuar");
                                    }
                                    bsPdv.ExibirTelaMsg(bsPdv.MSG_TITULO_NFCE, new List<string> { retornoValidacao });
                                    retornoMetodo = false;
                                }
                            }
                        }
                        else
                        {
                            string retorno = "";
                            if (bsPdv.NFCEBLO.ValidaProduto(produto, out retorno))
                            {
                                retornoMetodo = VendeItemSistema(prodTaxa, produto);
                                //Atualza a tela de venda
                                bsPdv.REFERENCIA_AtualizaVendaUI();
                            }
                            else
                            {
                                if (bsPdv.Pdv.UsaTecladoReduzido)
                                {
                                    bsPdv.TECBLO.ExibirTexto(retorno, "Pressione <esc> para continuar");
                                }
                                bsPdv.ExibirTelaMsg(bsPdv.MSG_TITULO_NFCE, new List<string> { retorno });
                                retornoMetodo = false;
                            }
                        }
                    }
                    else
                    {
                        //Adiciona item no sistema.
                        retornoMetodo = VendeItemSistema(prodTaxa, produto);
                        //Atualza a tela de venda
                        bsPdv.REFERENCIA_AtualizaVendaUI();
                    }

                    // Every path that gets this far runs two full collections with a finalizer
                    // wait between them; the printer error path returns earlier and skips this.
                    GC.Collect();
                    GC.WaitForPendingFinalizers();
                    GC.Collect();

                    // When clienteSemSaldoLiberado is set, GravaVendaCf(false) runs again after
                    // the item.
                    if (bsPdv.VendaPdv.clienteSemSaldoLiberado)
                        GravaVendaCf(false);
                }
                else
                {
                    return false;
                }
            }
            catch
            {
                // Any exception in the flow above, including those from device calls, ends here
                // with a generic message and false.
                bsPdv.ExibirTelaMsg(new List<string> { "Erro na venda do interpretador." });
                return false;
            }
            return retornoMetodo;
        }
        /// <summary>
        /// Returns false only when an exception is thrown. The product passed in is changed here
        /// (seller code, commission fields and afterwards the item id), while a separate copy is
        /// what goes into listaProd.
        /// </summary>
        private bool VendeItemSistema(bool prodTaxa, Produto produto)
        {
            try
            {
                #region Vendedor
                cad_vendedor vend = null;

                decimal percComissao = 0;
                // Commission is handled only when a seller code is set; without one the product's
                // commission fields keep whatever they held.
                if (codVendedorItem > 0)
                {
                    produto.CodVendedor = codVendedorItem;

                    List<cad_vendedor> lvend = bsPdv.PDVDAO.CarregaCadVendedor();

                    vend = lvend.Find(x => x.id_vendedor == codVendedorItem);

                    if (bsPdv.Parametros.CodTipoComissao != null && bsPdv.VendaPdv.Usa_comissao)
                    {
                        // Type "P" takes the percentage from the product and any other type from
                        // the seller found in the list; a seller code missing from that list
                        // leaves vend null, so this read throws and the method returns false.
                        percComissao = bsPdv.Parametros.CodTipoComissao.Equals("P") ? produto.produto.PercComissao : vend.perc_comissao;

                        if (percComissao <= 0)
                        {
                            produto.produto.PercComissao = 0;
                            produto.produto.VlrComissao = 0;
                        }
                        else
                        {
                            produto.produto.PercComissao = percComissao;
                            // With a gross value of 200.00 and 5 percent the commission is 10.00,
                            // kept to SYS_NUM_DEC_VLR decimals with rounding or truncation per
                            // SYS_REGRA_IAT; a percentage of zero or less stores zero in both
                            // fields.
                            produto.produto.VlrComissao = (produto.produto.VlrBruto * (percComissao / 100)).ToDecimal(bsPdv.SYS_NUM_DEC_VLR, (bsPdv.SYS_REGRA_IAT == EnmIAT_SYS.Arredonda) ? RoundingRule.AwayFromZero : RoundingRule.Truncate);
                        }
                    }
                    else
                    {
                        produto.produto.PercComissao = 0;
                        produto.produto.VlrComissao = 0;
                    }
                }
                #endregion

                // The list receives a new Produto filled by CopyInstance, not the caller's object;
                // in recovery the item keeps its stored emission time instead of now.
                Produto novoProd = new Produto();
                produto.CopyInstance(novoProd);
                novoProd.DtHrEmissao = RecuperacaoFalha ? bsPdv.VendaPdv.DtHrEmissao_item : DateTime.Now;

                listaProd.Add(novoProd);
                // The index is set to the new count, which is the one-based position of the item
                // just added.
                IndiceProdutoSetaUpDown = listaProd.Count;

                // During recovery nothing is written to the database; otherwise the item row is
                // saved and its generated id copied back to the caller's product.
                if (!RecuperacaoFalha)
                {
                    //Grava no banco item a item.
                    GravaItemVenda(ref novoProd);
                    produto.idPdvVendaCfItem = novoProd.idPdvVendaCfItem;
                }
            }
            catch
            {
                bsPdv.ExibirTelaMsg(new List<string> { "Erro ao salvar venda do item no sistema." });
                return false;
            }

            return true;
        }
        /// <summary>
        /// Returns the next item number for a sale: the numero_item of the row with the highest
        /// item id, plus one. A sale with no rows, a null table or a query error gives 1; a last
        /// row numbered 7 gives 8.
        /// </summary>
        public int NumeroItemBanco(int idPdvVenda)
        {
            int NumeroItem = 1;
            try
            {
                string sql = "select first 1 numero_item from pdv_venda_cf_item where id_pdv_venda_cf = " + idPdvVenda.ToString() + " order by id_pdv_venda_cf_item desc";

                DataTable dt = bsPdv.dbLocal.GetDataTable(sql);
                if (!dt.IsNull())
                {
                    if (dt.Rows.Count > 0)
                    {
                        NumeroItem = dt.GetRowCell<int>(0, "NUMERO_ITEM") + 1;
                    }
                }
                return NumeroItem;
            }
            catch (Exception e)
            {
                FNC.GravaLogInfo("Erro ao consultar numero do item Exceção = " + e.Message);
                return NumeroItem;
            }
        }

        /// <summary>
        /// Appends two fixed-width lines for a product to mensagem. Line one holds the counter as
        /// three digits (5 becomes "005", null three spaces), the code padded to 25 and the
        /// description to 40; PadRight never shortens, so longer values push later columns right.
        /// Line two holds quantity, unit and price, and when exibeQtde is true also the tax code,
        /// an A or T flag for the rounding rule and the right-aligned total.
        /// </summary>
        public void FormataProdutoPedeString(ref string mensagem, Draberix.Solus.GB.MdBuscaProd produto, int? cont, bool exibeQtde = true)
        {
            mensagem += (cont != null ? cont.Value.ToString("000") : "   ") + "  ";
            mensagem += produto.CodBarra.PadRight(25, ' ');
            mensagem += produto.Descricao.PadRight(40, ' ') + Environment.NewLine;
            // With exibeQtde false, null adds nothing, so the quantity column is absent and the
            // separator after the unit becomes five spaces.
            mensagem += exibeQtde ? produto.QtdeVenda.ToDecimalFormat(bsPdv.SYS_NUM_DEC_QTDE).PadRight(10, ' ') : null;
            mensagem += produto.UndVenda.PadRight(3, ' ') + (exibeQtde ? "   X   " : new string(' ', 5));
            mensagem += produto.VlrPrecoVenda.ToDecimalFormat(bsPdv.SYS_NUM_DEC_VLR).PadRight(12, ' ');
            if (exibeQtde)
            {
                string st = "";
                st = FNC.FormataST(produto.Tributacao);
                mensagem += "   " + st + "   ";
                mensagem += bsPdv.SYS_REGRA_IAT == EnmIAT_SYS.Arredonda ? "   A   " : "   T   ";
                decimal valortotal = 0.00M;
                // The total is quantity times unit price at two decimals: 2 × 1.2375 = 2.475 gives
                // 2.48 with Arredonda and 2.47 with truncation.
                valortotal = produto.QtdeVenda * produto.VlrPrecoVenda;
                valortotal = valortotal.ToDecimal(2, (bsPdv.SYS_REGRA_IAT == EnmIAT_SYS.Arredonda) ? RoundingRule.AwayFromZero : RoundingRule.Truncate);
                mensagem += valortotal.ToString().PadLeft(12, ' ');
            }
        }
        /// <summary>
        /// Same layout as FormataProdutoPedeString, with "Item :" before the counter and a "
        /// Cód.Barra: " label before the code, so line one is wider.
        /// </summary>
        public void FormataObsProdutoPedeString(ref string mensagem, Draberix.Solus.GB.MdBuscaProd produto, int? cont, bool exibeQtde = true)
        {
            mensagem += "Item :" + (cont != null ? cont.Value.ToString("000") : "   ") + "  ";
            mensagem += " Cód.Barra: " + produto.CodBarra.PadRight(25, ' ');
            mensagem += produto.Descricao.PadRight(40, ' ') + Environment.NewLine;
            mensagem += exibeQtde ? produto.QtdeVenda.ToDecimalFormat(bsPdv.SYS_NUM_DEC_QTDE).PadRight(10, ' ') : null;
            mensagem += produto.UndVenda.PadRight(3, ' ') + (exibeQtde ? "   X   " : new string(' ', 5));
            mensagem += produto.VlrPrecoVenda.ToDecimalFormat(bsPdv.SYS_NUM_DEC_VLR).PadRight(12, ' ');
            if (exibeQtde)
            {
                string st = "";
                st = FNC.FormataST(produto.Tributacao);
                mensagem += "   " + st + "   ";
                mensagem += bsPdv.SYS_REGRA_IAT == EnmIAT_SYS.Arredonda ? "   A   " : "   T   ";
                decimal valortotal = 0.00M;
                valortotal = produto.QtdeVenda * produto.VlrPrecoVenda;
                valortotal = valortotal.ToDecimal(2, (bsPdv.SYS_REGRA_IAT == EnmIAT_SYS.Arredonda) ? RoundingRule.AwayFromZero : RoundingRule.Truncate);
                mensagem += valortotal.ToString().PadLeft(12, ' ');
            }
        }

        /// <summary>
        /// Builds MultObservacaoItem from the comma-separated ids in idsMultObsItem, looking each
        /// one up for the given group and genre. The loop consumes the string: each pass cuts off
        /// the text before the first comma, so "3,7,12" handles 3 and 7 in the loop and leaves "12"
        /// for the final lookup. Non-integer segments and ids with no match add nothing; each match
        /// adds "/" and its description, giving for example "/A/B/C". Afterwards idsMultObsItem
        /// holds only its last segment.
        /// </summary>
        public void adicionaObsItem(int codGrupo, int codGenero, string idObs)
        {
            try
            {
                string vlrRetorno = "";

                //Primeiro verifica se há multiobservação
                while (bsPdv.VendaPdv.idsMultObsItem.IndexOf(",") != -1)
                {
                    string idObsAtual = bsPdv.VendaPdv.idsMultObsItem.Substring(0, bsPdv.VendaPdv.idsMultObsItem.IndexOf(","));
                    bsPdv.VendaPdv.idsMultObsItem = bsPdv.VendaPdv.idsMultObsItem.Substring(bsPdv.VendaPdv.idsMultObsItem.IndexOf(",") + 1, bsPdv.VendaPdv.idsMultObsItem.Length - bsPdv.VendaPdv.idsMultObsItem.IndexOf(",") - 1);
                    int idObsNumero;
                    if (!int.TryParse(idObsAtual, out idObsNumero))
                        continue;
                    DataSet DSMulti = bsPdv.dbLocal.GetDataSet("select * from cad_observacao_prod o " +
                         "inner join    cad_observacao_prod_grupo g  " +
                         " on o.id_observacao_prod =  g.id_observacao_prod where id_grupo = " + codGrupo.ToString() + " " +
                         "and cod_genero = " + codGenero.ToString() + " " +
                         "and o.id_observacao_prod = " + idObsNumero.ToString());

                    if (DSMulti.Tables[0].Rows.Count > 0)
                        vlrRetorno += "/" + DSMulti.GetCell<string>("DESCRICAO");
                }

                int idObsFinal;
                // An empty or non-numeric remainder skips the final lookup; with no ids at all the
                // result is an empty string.
                if (bsPdv.VendaPdv.idsMultObsItem.Trim() != "" && int.TryParse(bsPdv.VendaPdv.idsMultObsItem, out idObsFinal))
                {
                    DataSet DSMulti = bsPdv.dbLocal.GetDataSet("select * from cad_observacao_prod o " +
                     "inner join    cad_observacao_prod_grupo g  " +
                     " on o.id_observacao_prod =  g.id_observacao_prod where id_grupo = " + codGrupo.ToString() + " " +
                     "and cod_genero = " + codGenero.ToString() + " " +
                     "and o.id_observacao_prod = " + idObsFinal.ToString());

                    if (DSMulti.Tables[0].Rows.Count > 0)
                        vlrRetorno += "/" + DSMulti.GetCell<string>("DESCRICAO");

                }
                bsPdv.VendaPdv.MultObservacaoItem = vlrRetorno;

            }
            catch (Exception e)
            {
                // On an exception MultObservacaoItem keeps its previous value and only the log
                // records the error.
                FNC.GravaLogInfo("Erro ao selecionar observações do produto: " + e.Message);
            }
        }

        /// <summary>
        /// Returns false only when an identified client other than "consumidor" (compared in lower
        /// case) would go over the online credit balance and the operator does not release the
        /// sale. The check adds the unit price, not price times quantity: balance 100.00, subtotal
        /// 95.00 and price 10.00 give 105.00 and trigger the prompt. A release sets
        /// ExibiuAvisoLimiteCliente.
        /// </summary>
        private bool VerificaSaldoCliente(Produto prod)
        {
            bool retorno = true;

            if (!bsPdv.VendaPdv.cadClienteVenda.IsNull() && bsPdv.VendaPdv.cadClienteVenda.Nome.IsNotNullOrEmpty() && !bsPdv.VendaPdv.cadClienteVenda.Nome.ToLower().Equals("consumidor"))
            {
                if (bsPdv.VendaPdv.cadClienteVenda.FichaCredVlrSaldoOnline < bsPdv.VendaPdv.vlr_subtotal + prod.produto.VlrPrecoVenda)
                {
                    if (bsPdv.Pdv.UsaTecladoReduzido)
                    {
                        bsPdv.TECBLO.ExibirTexto(FNC.ReduzTexto("Consulte a gerência Código - 05", true), "PRESSIONE <ESC> PARA CONTINUAR");
                    }
                    bsPdv.ExibirTelaMsg(bsPdv.MSG_TITULO_PDV, new List<string> { "Consulte a Gerência!\n Código - 05", "" });
                    if (bsPdv.ExibirTelaPermissaoOperador3(bsPdv.VendaPdv.cadClienteVenda.IdCliente, "Liberar Venda", TipoAcessoOperador.permite_libera_cliente, bsPdv.OperadorCaixa.PermiteLiberaCliente.ToBool(), "", true))
                    {
                        bsPdv.VendaPdv.ExibiuAvisoLimiteCliente = true;
                    }
                    else
                    {
                        retorno = false;
                    }
                }
            }
            return retorno;
        }
        /// <summary>
        /// idItem is an index into listaProd. Items already inactive are refused; package items
        /// outside recovery and assembly items are cancelled as a group; each path asks for
        /// operator permission and a justification first. The result is true once a group or tax
        /// cancellation has run, whatever each item's outcome, and for a single item only when it
        /// ended up inactive. EmProcessoCancelamento is cleared at the end on every path, including
        /// after an exception.
        /// </summary>
        public static bool CancelaItem(int idItem, string mensagem)
        {
            bool retorno = false;
            try
            {
                //Item Cancelado
                if (bsPdv.VendaPdv.listaProd[idItem].Inativo)
                {
                    if (bsPdv.Pdv.UsaTecladoReduzido)
                    {
                        bsPdv.TECBLO.LimpaDisplay();
                        bsPdv.TECBLO.ExibirTexto("ESTE ITEM JA FOI CANCELADO", "PRESSIONE <ESC> PARA CONTINUAR");
                    }
                    bsPdv.ExibirTelaMsg(new List<string> { "Este item já foi cancelado." });
                }
                else
                {
                    //Cancela Embalagem
                    if (bsPdv.VendaPdv.listaProd[idItem].IdEmbalagem > 0 && !bsPdv.VendaPdv.RecuperacaoFalha)
                    {
                        if (bsPdv.Pdv.UsaTecladoReduzido)
                        {
                            bsPdv.TECBLO.LimpaDisplay();
                            bsPdv.TECBLO.MsgConfirmacao();
                        }
                        if (bsPdv.ExibirTelaPergunta(bsPdv.MSG_TITULO_PDV, "Este item pertence a uma embalagem." + Environment.NewLine + "Deseja cancelar toda a embalagem?", true))
                        {
                            if (bsPdv.ExibirTelaPermissaoOperador3(idItem, "Cancelar itens da embalagem", TipoAcessoOperador.permite_canc_item, true, mensagem, true))
                            {
                                bsPdv.VendaPdv.listaProd[idItem].justificativa_cancelamento = bsPdv.ExibirTelaJustificativaCancelamento(0, "Justificativa de Cancelamento de item");
                                CancelarEmbalagemSistema(idItem, bsPdv.VendaPdv.listaProd[idItem].justificativa_cancelamento);
                                retorno = true;
                            }
                        }
                    }
                    //Cancela Montagem
                    else if (bsPdv.VendaPdv.listaProd[idItem].IdMontagem > 0)
                    {
                        if (bsPdv.Pdv.UsaTecladoReduzido)
                        {
                            bsPdv.TECBLO.LimpaDisplay();
                            bsPdv.TECBLO.MsgConfirmacao();
                        }
                        if (bsPdv.ExibirTelaPergunta(bsPdv.MSG_TITULO_PDV, "Este item pertence a uma montagem." + Environment.NewLine + "Deseja cancelar a montagem?", true))
                        {
                            if (bsPdv.ExibirTelaPermissaoOperador3(idItem, "Cancelar itens da montagem.", TipoAcessoOperador.permite_canc_item, true, mensagem, true))
                            {
                                bsPdv.VendaPdv.listaProd[idItem].justificativa_cancelamento = bsPdv.ExibirTelaJustificativaCancelamento(0, "Justificativa de Cancelamento de item");
                                CancelarMontagemSistema(idItem, bsPdv.VendaPdv.listaProd[idItem].justificativa_cancelamento);
                                retorno = true;
                            }
                        }
                    }
                    else
                    {
                        //Cancela Item
                        if (bsPdv.ExibirTelaPermissaoOperador3(idItem, "Cancelar item", TipoAcessoOperador.permite_canc_item, true, mensagem, true))
                        {
                            // Cancelling any tax item cancels every tax item in the sale. Only the
                            // first active one is cancelled on the printer, because cancInterprProdTx is
                            // cleared after the first call.
                            if (bsPdv.VendaPdv.listaProd[idItem].prodTaxa)
                            {
                                bool cancInterprProdTx = true;
                                for (int i = 0; i < bsPdv.VendaPdv.listaProd.Count; i++)
                                {
                                    if (bsPdv.VendaPdv.listaProd[i].prodTaxa && !bsPdv.VendaPdv.listaProd[i].Inativo)
                                    {
                                        // The justification is asked once per active tax item and
                                        // stored each time on the selected item at idItem.
                                        bsPdv.VendaPdv.listaProd[idItem].justificativa_cancelamento = bsPdv.ExibirTelaJustificativaCancelamento(0, "Justificativa de Cancelamento de item");
                                        CancelarItemSistema(bsPdv.VendaPdv.listaProd[i].idCfItem, i, true, cancInterprProdTx);
                                        cancInterprProdTx = false;
                                        retorno = true;
                                    }
                                }
                            }
                            else
                            {
                                bsPdv.VendaPdv.listaProd[idItem].justificativa_cancelamento = bsPdv.ExibirTelaJustificativaCancelamento(0, "Justificativa de Cancelamento de item");
                                CancelarItemSistema(bsPdv.VendaPdv.listaProd[idItem].idCfItem, idItem, false, false);
                                // The result reads Inativo, which CancelarItemSistema sets only
                                // after the printer step passed and the database update changed a
                                // row.
                                retorno = bsPdv.VendaPdv.listaProd[idItem].Inativo;
                            }
                        }
                    }
                }
            }
            catch
            {
                bsPdv.ExibirTelaMsg(new List<string> { "Erro ao cancelar item no sistema." });
            }
            Status.EmProcessoCancelamento = false;
            return retorno;
        }
        /// <summary>
        /// Cancels every item whose IdEmbalagemPai and comanda match those of the selected item,
        /// the selected item included, copying the justification to each. An exception is logged
        /// and stops the remaining items.
        /// </summary>
        private static void CancelarEmbalagemSistema(int idx, string justificativaCancelamento)
        {
            try
            {
                int codEmbalagem = bsPdv.VendaPdv.listaProd[idx].IdEmbalagemPai;
                int codComanda = bsPdv.VendaPdv.listaProd[idx].codComanda.ToInt32();
                for (int i = 0; i < bsPdv.VendaPdv.listaProd.Count; i++)
                {
                    //Se a embalgem for a mesma e a comanda for a mesma do item
                    if (bsPdv.VendaPdv.listaProd[i].IdEmbalagemPai == codEmbalagem)
                    {
                        if (bsPdv.VendaPdv.listaProd[i].codComanda == codComanda)
                        {
                            bsPdv.VendaPdv.listaProd[i].justificativa_cancelamento = justificativaCancelamento;
                            CancelarItemSistema(bsPdv.VendaPdv.listaProd[i].idCfItem, i, false, false);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                FNC.GravaLogInfo(e.ToString());
            }
        }
        /// <summary>
        /// Cancels every item sharing the selected item's IdMontagem, the selected item included,
        /// with the same justification and the same error handling as the package case.
        /// </summary>
        private static void CancelarMontagemSistema(int idx, string justificativaCancelamento)
        {
            try
            {
                int codMontagem = bsPdv.VendaPdv.listaProd[idx].IdMontagem;
                for (int i = 0; i < bsPdv.VendaPdv.listaProd.Count; i++)
                {
                    //Se a montagem for a mesma do item
                    if (bsPdv.VendaPdv.listaProd[i].IdMontagem == codMontagem)
                    {
                        bsPdv.VendaPdv.listaProd[i].justificativa_cancelamento = justificativaCancelamento;
                        CancelarItemSistema(bsPdv.VendaPdv.listaProd[i].idCfItem, i, false, false);
                    }
                }
            }
            catch (Exception e)
            {
                FNC.GravaLogInfo(e.ToString());
            }
        }
        /// <summary>
        /// Returns true without contacting the printer when no ECF is used or Status.EmProcessoCnf
        /// is set. Otherwise it repeats CancelaItemCupomFiscal with the given item number until it
        /// succeeds or the operator declines a retry, returning false in that case. In recovery
        /// prod stays a blank Produto, used only in the error log.
        /// </summary>
        public static bool CancelarItemInterpretador(int idPDVVendaCFItem, int idx)
        {
            bool retorno = true;
            Produto prod = new Produto();
            if (bsPdv.Pdv.UsaEcf)
            {
                if (!bsPdv.VendaPdv.RecuperacaoFalha)
                    prod = bsPdv.VendaPdv.listaProd[idx];

                if (!Status.EmProcessoCnf)
                {
                    bool repetirProcesso = true;
                    while (repetirProcesso)
                    {
                        int codItem = idPDVVendaCFItem;
                        var retornoEcf = bsPdv.ECFBLO.It_ecf.CancelaItemCupomFiscal(codItem);
                        if (retornoEcf.Retorno.Codigo != 1) //Erro
                        {
                            retorno = false;
                            // Input blocking is turned off before the error screens and the retry
                            // question are shown.
                            FNC.BlockInput(false);
                            FNC.GravaLogInfo("A função retornou erro: PDV.BL.bsPdv.ECFBLO.It_ecf.CancelaItemCupomFiscal. Item=" + codItem.ToString() + ", codbarra= " + prod.produto.CodBarra, retornoEcf.Erros);
                            FNC.ExibirErroEcfTelaDisplayTec(retornoEcf);

                            if (bsPdv.Pdv.UsaTecladoReduzido)
                            {
                                bsPdv.TECBLO.MsgConfirmacao();
                            }

                            if (!bsPdv.ExibirTelaPergunta(bsPdv.MSG_TITULO_PDV, "Erro ao cancelar o item " + codItem.ToString() + ". Deseja tentar novamente? (Sim/Não)", true))
                            {
                                repetirProcesso = false;
                            }
                        }
                        else
                        {
                            retorno = true;
                            repetirProcesso = false;
                        }
                    }
                }
            }
            return retorno;
        }
        /// <summary>
        /// Does nothing when the database already marks the item cancelled. For tax items after the
        /// first (prodTx true, cancelaInterpretadorProdTx false) the printer call is skipped; for
        /// all others a failed printer cancellation returns with the database and list unchanged.
        /// The list entry is marked inactive and the grid and subtotal refreshed only when the
        /// update changed a row and idx lies inside the list. Exceptions are only logged.
        /// </summary>
        public static void CancelarItemSistema(int idPdvVendaCFItem, int idx, bool prodTx, bool cancelaInterpretadorProdTx)
        {
            try
            {
                if (!VerificaItemCancelado(idPdvVendaCFItem))
                {
                    if (!(prodTx && !cancelaInterpretadorProdTx))
                        if (!CancelarItemInterpretador(idPdvVendaCFItem, idx))
                            return;

                    if (CancelaItemBanco(idPdvVendaCFItem))
                    {
                        if (bsPdv.VendaPdv.listaProd.Count > idx)
                        {
                            bsPdv.VendaPdv.listaProd[idx].Inativo = true;
                            bsPdv.AtualizaGridVolumeSubtotal(idx, true, false, false);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                FNC.GravaLogInfo(e.ToString());
            }
        }
        /// <summary>
        /// Marks cancelled the row whose NUMERO_ITEM equals IDItem in the sale with the highest
        /// id_pdv_venda_cf among the item rows, stamping the database's current time, so the value
        /// passed in acts as the item number within the latest sale. Returns true when at least one
        /// row changed; an exception shows a message and returns false.
        /// </summary>
        private static bool CancelaItemBanco(int IDItem)
        {
            string sql;
            bool retorno;
            try
            {
                sql = "UPDATE PDV_VENDA_CF_ITEM SET CANCELADO = 1, DATAHORA_ALTERACAO = " + bsPdv.dbLocal.GetStrDbValue(DbType.DateTime, bsPdv.PDVDAO.RetornaDataHoraBd()) +
                                               " WHERE NUMERO_ITEM = " + IDItem.ToString() + " and id_pdv_venda_cf = (select first 1 id_pdv_venda_cf from pdv_venda_cf_item order by id_pdv_venda_cf DESC)";
                retorno = bsPdv.dbLocal.ExecuteNonQuery(sql) > 0;
            }
            catch
            {
                bsPdv.ExibirTelaMsg(new List<string>() { "Erro ao cancelar o item no banco." });
                return false;
            }
            return retorno;
        }
        /// <summary>
        /// Reads CANCELADO for the same item of the latest sale and returns true only for the value
        /// 1. No row, a null table or an exception gives false, and on false CancelarItemSistema
        /// goes on with the cancellation.
        /// </summary>
        private static bool VerificaItemCancelado(int IDItem)
        {
            string sql;
            DataTable dt;
            bool retorno;
            try
            {
                sql = "SELECT CANCELADO FROM PDV_VENDA_CF_ITEM  WHERE NUMERO_ITEM = " + IDItem.ToString() +
                      " and id_pdv_venda_cf = (select first 1 id_pdv_venda_cf from pdv_venda_cf_item order by id_pdv_venda_cf DESC)";
                dt = bsPdv.dbLocal.GetDataTable(sql);
                if (!dt.IsNull())
                {
                    if (dt.Rows.Count > 0)
                    {
                        retorno = dt.GetRowCell<int>(0, "CANCELADO") == 1 ? true : false;
                    }
                    else
                    {
                        retorno = false;
                    }
                }
                else
                {
                    retorno = false;
                }
            }
            catch
            {
                bsPdv.ExibirTelaMsg(new List<string> { "Erro ao cancelar o item no banco." });
                return false;
            }
            return retorno;
        }
    }
}
