/*
 * Builds and prints fiscal receipt text for a point of sale, checks Windows write permission on a
 * path, and generates a sale ticket code. The receipt layout fills a list of text lines, and each
 * time a block is finished it is handed to MontaImpressao, which folds it into the shared
 * bsPdv.ListImpDual before a fresh list is started. The cancellation slip is built the same way
 * and then sent to Imprimir, looping while the operator asks to retry. Sale, package, parameter
 * and printer data are all read from the static bsPdv object. The ticket code joins a padded PDV
 * number with a random or sequential number whose history is kept in ArqSenha.xml in the current
 * directory.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Draberix.Automacao.Dual;
using Draberix.Framework.IO;
using Draberix.Solus.Param;
using PDV.BL.Classes;
using Draberix.Framework.Core;


namespace PDV.BL
{
    public partial class FNC
    {
        /// <summary>
        /// Lays out the receipt body for the current sale: header, title, item table, totals,
        /// payments, the query URL and access key, consumer, note number and authorization
        /// protocol. tamanho is the full line width. tamanhoEsquerda and tamanhoDireita are the two
        /// column widths used for label/value lines. Only the header and item block stay in the
        /// caller's list. After the first MontaImpressao call, lst points to new lists, so later
        /// blocks reach the printer only through bsPdv.ListImpDual.
        /// </summary>
        private static void LayoutDanfeSintetica(List<string> lst, int tamanho, int tamanhoDireita, int tamanhoEsquerda, bool condensado, string traco, bool viaConsumidor)
        {
            lst.AddRange(CabecalhoNFSintetico(tamanho));

            // Ambiente 2 marks the test environment. This notice is added as-is, while the one
            // near the end is centered with FillRL.
            if (bsPdv.VendaPdv.pacoteEnvioNFCe.Nota.Ambiente == 2)
            { lst.Add("EMITIDA  EM  AMBIENTE  DE HOMOLOGAÇÃO – SEM VALOR FISCAL"); }

            string s = "DOCUMENTO AUX. DA NOTA FISCAL DE CONSUMIDOR ELETRONICA";
            // The full title is 54 characters long. At a width of 48 it is split into two centered
            // lines, and at 54 or more it fits on one.
            if (s.Length > tamanho)
            {
                lst.Add(("DOCUMENTO AUXILIAR").FillRL(' ', tamanho));
                lst.Add(("DA NOTA FISCAL DE CONSUMIDOR ELETRONICA").FillRL(' ', tamanho));
            }
            else
            {
                lst.Add(s.FillRL(' ', tamanho));
            }

            // TipoEmissao 9 is the contingency case. The same two lines are repeated after the
            // payments.
            if (bsPdv.VendaPdv.pacoteEnvioNFCe.Nota.TipoEmissao == 9)
            {
                lst.Add(("EMITIDA  EM  CONTINGÊNCIA").FillRL(' ', tamanho));
                lst.Add(("Pendente de autorizacao").FillRL(' ', tamanho));
            }

            lst.Add(traco);
            lst.Add("# | COD | DESC |  QTD  |  UN |   VL UN R$  |   VL ITEM R$ ");

            // i numbers the printed items only. The widths below are the longest formatted value
            // of each column across all products.
            int i = 0;
            int tamanhoDescricao = tamanho;
            // tamanhoDescricao starts at the full width and can only shrink, unless the
            // minimum-description rule below raises it again.
            int tamanhoCodigo = 0, tamanhoQtd = 0, tamanhoUn = 0, tamanhoVendaUn = 0, tamanhoVendaTotal = 0;
            //Verifica tamanhos necessarios
            foreach (Produto prod in bsPdv.VendaPdv.listaProd)
            {
                //Analisa o campo de codigo de barras
                if (prod.produto.CodBarra.Length > tamanhoCodigo) tamanhoCodigo = prod.produto.CodBarra.Length + 1;
                //Analisa o campo de quantidade de itens
                if (prod.produto.QtdeVenda.ToDecimalFormat(3).Length > tamanhoQtd) tamanhoQtd = prod.produto.QtdeVenda.ToDecimalFormat(3).Length;
                //Analisa o campo de preco de venda unitario
                if (prod.produto.VlrPrecoVenda.ToDecimalFormat(2).Length > tamanhoVendaUn) tamanhoVendaUn = prod.produto.VlrPrecoVenda.ToDecimalFormat(2).Length;
                //Analisa o campo de preco de venda total
                if (prod.produto.VlrBruto.ToDecimalFormat(2).Length > tamanhoVendaTotal) tamanhoVendaTotal = prod.produto.VlrBruto.ToDecimalFormat(2).Length;

                //Verifica qual o tamanho máximo da descricao
                if (((tamanho - (tamanhoCodigo + tamanhoQtd + tamanhoVendaUn + 2 + tamanhoVendaTotal + 4 + 4)) < tamanhoDescricao))
                    tamanhoDescricao = (tamanho - (tamanhoCodigo + tamanhoQtd + tamanhoVendaUn + 2 + tamanhoVendaTotal + 4 + 4));

                // If the space left for the description falls below the configured minimum, the
                // minimum wins. When the parameter is zero or negative, the computed width has to
                // be negative to get here, and then this product's own description length is used.
                if (tamanhoDescricao < bsPdv.Parametros.TamMinDescricaoItem)
                {
                    if (bsPdv.Parametros.TamMinDescricaoItem > 0)
                        tamanhoDescricao = bsPdv.Parametros.TamMinDescricaoItem;
                    else
                        tamanhoDescricao = prod.produto.DescricaoPDV.Length;
                }

            }

            // The fixed 2+4+4 covers the separators. Example at width 48: code 14, qty 5, unit
            // price 5, total 6 gives 40, so 8 would remain for the description. With a minimum of
            // 15 the total is 55, which is more than 48, so each item takes two lines.
            int tamanhoTotal = tamanhoDescricao + tamanhoCodigo + tamanhoQtd + tamanhoVendaUn + 2 + tamanhoVendaTotal + 4 + 4;

            // Inactive items are skipped, and so are fee items (prodTaxa) whose fee value is not
            // positive. Ordinary products always print. The counter i advances only for printed
            // items.
            foreach (Produto prod in bsPdv.VendaPdv.listaProd)
            {
                int tpProm = prod.produto.TipoPromocao;
                if (!prod.Inativo)
                {
                    if ((prod.prodTaxa && prod.vlrProdTaxa > 0) || !prod.prodTaxa)
                    {
                        i++;
                        // Single-line form: a 3-digit sequence, code, description, then quantity
                        // "x" unit, unit price and item total, each right-aligned to its column
                        // width. A fee item shows vlrProdTaxa in both price columns.
                        if (tamanhoTotal <= tamanho)
                        {
                            lst.Add(i.ToString("000") + " " + prod.produto.CodBarra.FillToRight(' ', tamanhoCodigo) +
                                   prod.produto.DescricaoPDV.FillToRight(' ', tamanhoDescricao) + " " +
                                   prod.produto.QtdeVenda.ToDecimalFormat(3).FillToLeft(' ', tamanhoQtd) + "x" + prod.produto.UndVenda + " " +
                                   ((prod.prodTaxa) ?
                                     prod.vlrProdTaxa.ToDecimalFormat(2).FillToLeft(' ', tamanhoVendaUn) :
                                      prod.produto.VlrPrecoVenda.ToDecimalFormat(2).FillToLeft(' ', tamanhoVendaUn)) + " " +
                                   ((prod.prodTaxa) ?
                                      prod.vlrProdTaxa.ToDecimalFormat(2).FillToLeft(' ', tamanhoVendaTotal) :
                                       prod.produto.VlrBruto.ToDecimalFormat(2).FillToLeft(' ', tamanhoVendaTotal)
                                   ));
                        }
                        else
                        {
                            // Two-line form: first the sequence, code and description, then the
                            // numeric columns on their own line.
                            lst.Add(i.ToString("000") + " " + prod.produto.CodBarra.FillToRight(' ', tamanhoCodigo) +
                                    prod.produto.DescricaoPDV.FillToRight(' ', tamanhoDescricao));
                            // The left padding pushes the numeric part to the right edge. With
                            // width 48, qty 5, unit price 5 and total 6, it pads 48-5-4-5-1-6 = 27
                            // spaces.
                            lst.Add(("").FillToLeft(' ', tamanho - tamanhoQtd - 4 - tamanhoVendaUn - 1 - tamanhoVendaTotal) +
                                    prod.produto.QtdeVenda.ToDecimalFormat(3).FillToLeft(' ', tamanhoQtd) + "x" + prod.produto.UndVenda + " " +
                                    ((prod.prodTaxa) ?
                                      prod.vlrProdTaxa.ToDecimalFormat(2).FillToLeft(' ', tamanhoVendaUn) :
                                      prod.produto.VlrPrecoVenda.ToDecimalFormat(2).FillToLeft(' ', tamanhoVendaUn)) + " " +
                                    ((prod.prodTaxa) ?
                                      prod.vlrProdTaxa.ToDecimalFormat(2).FillToLeft(' ', tamanhoVendaTotal) :
                                      prod.produto.VlrBruto.ToDecimalFormat(2).FillToLeft(' ', tamanhoVendaTotal)
                                   ));
                        }

                        if (!string.IsNullOrWhiteSpace(prod.ObsItemVenda))
                        {
                            // Observation text is printed through ImprimeComplementos with the
                            // item quantity. The width passed is the sum of both column widths.
                            ImprimeComplementos(prod.ObsItemVenda, prod.produto.QtdeVenda, ref lst, tamanhoDireita + tamanhoEsquerda);
                        }
                        if (prod.VlrDesconto > 0)
                        {
                            // Per-item discount and surcharge lines use tamanhoDireita for the
                            // label and tamanhoEsquerda for the value. The totals block below uses
                            // these widths the other way round.
                            lst.Add("desconto sobre item".FillToRight(' ', tamanhoDireita) +
                                   ("- " + prod.VlrDesconto.ToDecimalFormat(2)).FillToLeft(' ', tamanhoEsquerda));
                        }
                        if (prod.VlrAcrescimo > 0)
                        {
                            lst.Add("acrescimo sobre item".FillToRight(' ', tamanhoDireita) +
                                   ("+ " + prod.VlrAcrescimo.ToDecimalFormat(2)).FillToLeft(' ', tamanhoEsquerda));
                        }
                    }
                }
            }

            #region "C O N S T R U C A O - T O T A L"

            // The count comes from the package's product list, not from the printed counter i.
            lst.Add("QTD. TOTAL DE ITENS ".FillToRight(' ', tamanhoEsquerda) +
                    bsPdv.VendaPdv.pacoteEnvioNFCe.Produto.Count.ToString().FillToLeft(' ', tamanhoDireita));

            lst.Add("");

            // This flushes the header and item block. lst is then replaced, so the caller's list
            // holds nothing added after this point.
            bsPdv.ListImpDual = MontaImpressao(bsPdv.ListImpDual, lst, false, false, true, false);

            lst = new List<string>();
            lst.Add("VALOR TOTAL R$ ".FillToRight(' ', tamanhoEsquerda) +
                   bsPdv.VendaPdv.pacoteEnvioNFCe.Total.VlrProdutosServicos.ToDecimalFormat(2).FillToLeft(' ', tamanhoDireita));

            lst.Add("");

            // The total value is flushed on its own, with the second flag set as for the headings
            // of the cancellation slip and the consumer line, and with the caller's condensado
            // choice.
            bsPdv.ListImpDual = MontaImpressao(bsPdv.ListImpDual, lst, false, true, condensado, false);

            lst = new List<string>();

            // Whether a discount or surcharge line appears depends on VendaPdv.Valores. The amount
            // printed comes from the package totals.
            if (bsPdv.VendaPdv.Valores.Desconto > 0)
            {
                lst.Add("DESCONTOS R$".FillToRight(' ', tamanhoEsquerda) +
                       bsPdv.VendaPdv.pacoteEnvioNFCe.Total.VlrDescontoTotal.ToDecimalFormat(2).FillToLeft(' ', tamanhoDireita));
            }
            if (bsPdv.VendaPdv.Valores.Acrescimo > 0)
            {
                lst.Add("Acrescimo R$".FillToRight(' ', tamanhoEsquerda) +
                       bsPdv.VendaPdv.pacoteEnvioNFCe.Total.VlrAcrescimoTotal.ToDecimalFormat(2).FillToLeft(' ', tamanhoDireita));
            }
            // Valor a Pagar is printed only when a discount or surcharge changed the amount.
            if (bsPdv.VendaPdv.Valores.Acrescimo > 0 || bsPdv.VendaPdv.Valores.Desconto > 0)
            {
                decimal valorPagar = bsPdv.VendaPdv.pacoteEnvioNFCe.Total.VlrTotal;
                lst.Add("Valor a Pagar R$".FillToRight(' ', tamanhoEsquerda) +
                       valorPagar.ToDecimalFormat(2).FillToLeft(' ', tamanhoDireita));
            }

            lst.Add("FORMA PAGAMENTO ".FillToRight(' ', tamanhoEsquerda) +
                    "Valor Pago".FillToLeft(' ', tamanhoDireita));

            for (int f = 0; f < bsPdv.VendaPdv.pacoteEnvioNFCe.FormasPagto.FormaPgto.Count; f++)
            {
                // The payment code is converted to an integer and turned into a description by
                // bsNfce. Each line shows the description and the amount paid with that method.
                lst.Add(bsNfce.RetornaDescricaoFormaPgto(bsPdv.VendaPdv.pacoteEnvioNFCe.FormasPagto.FormaPgto[f].CodFormapgto.ToInt32()).FillToRight(' ', tamanhoEsquerda) +
                        bsPdv.VendaPdv.pacoteEnvioNFCe.FormasPagto.FormaPgto[f].VlrFormapgto.ToDecimalFormat(2).FillToLeft(' ', tamanhoDireita));
            }

            if (bsPdv.VendaPdv.Valores.Troco > 0)
            {
                lst.Add("Troco R$".FillToRight(' ', tamanhoEsquerda) +
                        bsPdv.VendaPdv.Valores.Troco.ToDecimalFormat(2).FillToLeft(' ', tamanhoDireita));
            }



            // The environment and contingency notices are repeated, centered, below the payments.
            if (bsPdv.VendaPdv.pacoteEnvioNFCe.Nota.Ambiente == 2)
            { lst.Add("EMITIDA  EM  AMBIENTE  DE HOMOLOGAÇÃO – SEM VALOR FISCAL".FillRL(' ', tamanho)); }

            if (bsPdv.VendaPdv.pacoteEnvioNFCe.Nota.TipoEmissao == 9)
            {
                lst.Add(("EMITIDA  EM  CONTINGÊNCIA").FillRL(' ', tamanho));
                lst.Add(("Pendente de autorizacao").FillRL(' ', tamanho));
            }

            bsPdv.ListImpDual = MontaImpressao(bsPdv.ListImpDual, lst, false, false, condensado, false);
            lst = new List<string>();
            lst.Add("Consulte pela chave de acesso em".FillRL(' ', tamanho));
            lst.Add("");
            // The query caption is flushed alone with the heading flags.
            bsPdv.ListImpDual = MontaImpressao(bsPdv.ListImpDual, lst, false, true, true, false);
            lst = new List<string>();

            // A URL longer than the width is cut once at tamanho. For example, 70 characters at
            // width 48 give lines of 48 and 22. The second part is not wrapped again.
            if (bsPdv.VendaPdv.retornoInformacoesNFCe.UrlConsultaNFCe.Length > tamanho)
            {
                lst.Add(bsPdv.VendaPdv.retornoInformacoesNFCe.UrlConsultaNFCe.Substring(0, tamanho));
                lst.Add(bsPdv.VendaPdv.retornoInformacoesNFCe.UrlConsultaNFCe.Substring(tamanho, bsPdv.VendaPdv.retornoInformacoesNFCe.UrlConsultaNFCe.Length - tamanho));
            }
            else
            {
                lst.Add(bsPdv.VendaPdv.retornoInformacoesNFCe.UrlConsultaNFCe);
            }

            lst.Add(bsPdv.VendaPdv.pacoteEnvioNFCe.Nota.ChaveAcesso.FillRL(' ', tamanho));
            bsPdv.ListImpDual = MontaImpressao(bsPdv.ListImpDual, lst, false, false, condensado, false);

            lst = new List<string>();

            string strCnpjCpf = "";
            // A consumer counts as identified only when the recipient exists and has a CPF or a
            // CNPJ. When both are present, the CNPJ is printed.
            if (!(bsPdv.VendaPdv.pacoteEnvioNFCe.Destinatario is null) && (bsPdv.VendaPdv.pacoteEnvioNFCe.Destinatario.Cpf.IsNotNullOrEmpty() ||
                bsPdv.VendaPdv.pacoteEnvioNFCe.Destinatario.Cnpj.IsNotNullOrEmpty()))
            {
                lst.Add("CONSUMIDOR".FillRL(' ', tamanho));
                if (bsPdv.VendaPdv.pacoteEnvioNFCe.Destinatario.Cnpj.IsNotNullOrEmpty())
                    strCnpjCpf = bsPdv.VendaPdv.pacoteEnvioNFCe.Destinatario.Cnpj;
                else if (bsPdv.VendaPdv.pacoteEnvioNFCe.Destinatario.Cpf.IsNotNullOrEmpty())
                    strCnpjCpf = bsPdv.VendaPdv.pacoteEnvioNFCe.Destinatario.Cpf;
                else
                    strCnpjCpf = bsPdv.VendaPdv.pacoteEnvioNFCe.Destinatario.DocEstrangeiro;

                lst.Add(("CNPJ ou CPF ou Id. Estrangeiro: " + strCnpjCpf).FillRL(' ', tamanho));
            }
            else
            {
                // For an unidentified consumer, the line is flushed at once with the heading
                // flags. An identified consumer's lines stay in lst and are flushed together with
                // the note number line.
                lst.Add("CONSUMIDOR NAO IDENTIFICADO".FillRL(' ', tamanho));
                bsPdv.ListImpDual = MontaImpressao(bsPdv.ListImpDual, lst, false, true, true, false);
                lst = new List<string>();
            }

            lst.Add(("NFC-e n°: " + bsPdv.VendaPdv.pacoteEnvioNFCe.Nota.NumDocumento + " " +
                    "Serie: " + bsPdv.VendaPdv.pacoteEnvioNFCe.Nota.Serie + " " +
                    "Emissão: " + bsPdv.VendaPdv.pacoteEnvioNFCe.Nota.DataHoraEmissao.ToString()).FillRL(' ', tamanho));

            // The copy label ("Via Consumidor" or "Via Estabelecimento") is only printed for
            // contingency emission. For any other emission type the string is empty and nothing is
            // added.
            string strViaDanfe = bsPdv.VendaPdv.pacoteEnvioNFCe.Nota.TipoEmissao == 9 ? viaConsumidor ? "Via Consumidor" : "Via Estabelecimento" : "";
            if (strViaDanfe.Length > 0)
            {
                lst.Add(strViaDanfe.FillRL(' ', tamanho));
                bsPdv.ListImpDual = MontaImpressao(bsPdv.ListImpDual, lst, false, true, true, false);
                lst = new List<string>();
            }

            // The authorization protocol is printed only for TipoEmissao 1. If protocol and date
            // together exceed the width, they go on two centered lines.
            if (bsPdv.VendaPdv.pacoteEnvioNFCe.Nota.TipoEmissao == 1)
            {
                string strProtAutorizacao = "Protocolo de autorizacao: " + bsPdv.VendaPdv.retornoInformacoesNFCe.ProtocoloAut + " " +
                                            bsPdv.VendaPdv.retornoInformacoesNFCe.DataHoraAut.ToDateTime().ToString();
                if (strProtAutorizacao.Length > tamanho)
                {
                    lst.Add(("Protocolo de autorizacao: " + bsPdv.VendaPdv.retornoInformacoesNFCe.ProtocoloAut).FillRL(' ', tamanho));
                    lst.Add(bsPdv.VendaPdv.retornoInformacoesNFCe.DataHoraAut.ToDateTime().ToString().FillRL(' ', tamanho));
                }
                else
                {
                    lst.Add(strProtAutorizacao.FillRL(' ', tamanho));
                }
            }

            lst.Add("");
            // The last block goes out with the trailing blank line and condensed output.
            bsPdv.ListImpDual = MontaImpressao(bsPdv.ListImpDual, lst, false, false, true, false);

            #endregion
        }


        #region Cancelamento

        /// <summary>
        /// Prints a cancellation slip for the given note number, series, access key and date. It
        /// does nothing unless the PDV uses the Dual printer. Each attempt rebuilds the slip. A
        /// result code other than 1 asks the operator whether to retry, and the whole slip is
        /// printed again on yes.
        /// </summary>
        public static void ImprimeDanfeCancelamento(string numero, string serie, string chaveAcesso, DateTime dataHora)
        {
            if (bsPdv.Pdv.UsaDual)
            {
                bool repetirImpressao = false;
                // A small font wider than 48 characters selects condensed printing at that width.
                // Otherwise the normal font width is used.
                int tamanhoCaracteres = bsPdv.DUALBLO.It_ecnf.Configuracao.FontePequena > 48 ? bsPdv.DUALBLO.It_ecnf.Configuracao.FontePequena : bsPdv.DUALBLO.It_ecnf.Configuracao.FonteNormal;
                bool condensado = bsPdv.DUALBLO.It_ecnf.Configuracao.FontePequena > 48 ? true : false;

                do
                {
                    RetornoDual retImp = new RetornoDual();
                    List<string> lst = new();
                    repetirImpressao = false;

                    lst.AddRange(CabecalhoNF(condensado));
                    if (bsPdv.Pdv.AmbienteNFCe == 2) { lst.Add("EMITIDA  EM  AMBIENTE  DE HOMOLOGAÇÃO – SEM VALOR FISCAL"); }
                    lst.Add("");
                    bsPdv.ListImpDual = MontaImpressao(bsPdv.ListImpDual, lst, false, false, condensado, false);
                    lst = new();
                    lst.Add("CANCELAMENTO DE VENDA".FillRL(' ', tamanhoCaracteres));
                    lst.Add("");
                    bsPdv.ListImpDual = MontaImpressao(bsPdv.ListImpDual, lst, false, true, condensado, false);
                    lst = new();

                    // Condensed lines fit number, series and date on one line. Otherwise the date
                    // moves to a second line. The number is zero-padded to 9 digits and the series
                    // to 3, so "123" becomes "000000123".
                    if (condensado)
                        lst.Add("Numero: " + numero.FillToLeft('0', 9) + " Serie: " + serie.FillToLeft('0', 3) + " Data/Hora: " + dataHora.ToString("dd/MM/yy HH:mm"));
                    else
                    {
                        lst.Add("Numero: " + numero.FillToLeft('0', 9) + " Serie: " + serie.FillToLeft('0', 3));
                        lst.Add("Data/Hora: " + dataHora.ToShortDateTimeString());
                    }

                    lst.Add("");
                    bsPdv.ListImpDual = MontaImpressao(bsPdv.ListImpDual, lst, false, false, condensado, true);

                    lst = new();
                    lst.Add("CHAVE DE ACESSO".FillRL(' ', tamanhoCaracteres));
                    lst.Add("");
                    bsPdv.ListImpDual = MontaImpressao(bsPdv.ListImpDual, lst, false, true, condensado, false);

                    lst = new();

                    // The access key must be at least 44 characters long, or Substring throws. It
                    // is grouped into 11 blocks of 4 separated by spaces, 54 characters in all.
                    string chave = chaveAcesso.Substring(0, 4) + " " + chaveAcesso.Substring(4, 4) + " " +
                    chaveAcesso.Substring(8, 4) + " " + chaveAcesso.Substring(12, 4) + " " +
                    chaveAcesso.Substring(16, 4) + " " + chaveAcesso.Substring(20, 4) + " " +
                    chaveAcesso.Substring(24, 4) + " " + chaveAcesso.Substring(28, 4) + " " +
                    chaveAcesso.Substring(32, 4) + " " + chaveAcesso.Substring(36, 4) + " " + chaveAcesso.Substring(40, 4);
                    // The 54 characters are printed as two centered halves of 27. The first half
                    // holds five groups and the first two digits of the sixth group.
                    lst.Add(chave.Substring(0, 27).FillRL(' ', tamanhoCaracteres));
                    lst.Add(chave.Substring(27, 27).FillRL(' ', tamanhoCaracteres));

                    lst.AddRange(RodapeGeralNF("", condensado));

                    // AvancoLinhasDual is applied to the last block before it is added. Imprimir
                    // then sends the accumulated bsPdv.ListImpDual.
                    bsPdv.ListImpDual = MontaImpressao(bsPdv.ListImpDual, AvancoLinhasDual(lst), false, false, condensado, true);
                    retImp = Imprimir(bsPdv.ListImpDual, true);

                    if (retImp.Retorno.Codigo != 1)
                    {
                        // With the reduced keyboard, MsgConfirmacao is called before the retry
                        // question is shown.
                        if (bsPdv.Pdv.UsaTecladoReduzido) bsPdv.TECBLO.MsgConfirmacao();
                        if (bsPdv.ExibirTelaPergunta(bsPdv.MSG_TITULO_PDV, "Erro de impressão" + Environment.NewLine + "Tentar novamente?", true)) repetirImpressao = true;
                    }

                } while (repetirImpressao);
            }
        }

        #endregion

        /// <summary>
        /// Returns true only when at least one Allow rule with any write bit applies to the current
        /// Windows user. Any matching Deny rule with a write bit returns false immediately. An
        /// existing file is checked through its own ACL, and any other path is treated as a
        /// directory. Any exception, such as a missing path or no right to read the ACL, also gives
        /// false.
        /// </summary>
        public static bool VerificaPermissaoEscritaPasta(string path)
        {
            try
            {
                System.Security.AccessControl.AuthorizationRuleCollection rules;
                if (File.Exists(path))
                {
                    // Rules are read both explicit and inherited, with identities translated to
                    // account names where possible.
                    rules = File.GetAccessControl(path).GetAccessRules(true, true, typeof(System.Security.Principal.NTAccount));
                }
                else
                {
                    rules = Directory.GetAccessControl(path).GetAccessRules(true, true, typeof(System.Security.Principal.NTAccount));
                }

                var principal = System.Security.Principal.WindowsIdentity.GetCurrent();
                var principalPrinc = new System.Security.Principal.WindowsPrincipal(principal);

                bool bEscrever = false;

                foreach (System.Security.AccessControl.FileSystemAccessRule rule in rules)
                {
                    // FileSystemRights.Write combines several write bits. A rule that carries any
                    // one of them is considered, and all other rules are ignored.
                    if ((rule.FileSystemRights & System.Security.AccessControl.FileSystemRights.Write) == 0) continue;
                    // Identities that stay in SID form ("S-1-...") are checked as a
                    // SecurityIdentifier. Named identities are checked by name against the user's
                    // groups.
                    if (rule.IdentityReference.Value.StartsWith("S-1-"))
                    {
                        var security = new System.Security.Principal.SecurityIdentifier(rule.IdentityReference.Value);
                        if (!principalPrinc.IsInRole(security)) continue;
                    }
                    else
                    {
                        if (!principalPrinc.IsInRole(rule.IdentityReference.Value)) continue;
                    }

                    // Rules are examined in ACL order, but a Deny that applies ends the check with
                    // false even if an Allow came earlier.
                    if (rule.AccessControlType == System.Security.AccessControl.AccessControlType.Deny)
                        return false;
                    if (rule.AccessControlType == System.Security.AccessControl.AccessControlType.Allow)
                        bEscrever = true;
                }

                return bEscrever;
            }
            catch
            {
                return false;
            }

        }

        /// <summary>
        /// Builds the ticket code for the sale: an optional PDV part followed by an optional number
        /// part. It returns an empty string when both digit counts are zero, the sale has a comanda
        /// code, or an order was imported.
        /// </summary>
        public static string SenhaPDV()
        {
            string sPdv = "";
            if (((bsPdv.Parametros.SenhaNumeroDigitosPDV > 0 ||
                  bsPdv.Parametros.SenhaNumeroDigitosSenha > 0) && bsPdv.VendaPdv.CodComanda.IsNullOrEmpty() && !bsPdv.VendaPdv.importouPedido))
            {
                // PDV codes above 100 are shifted down by 100, so 105 becomes "5" and 12 stays
                // "12".
                string codPDV = bsPdv.Pdv.CodPdv.ToInt16() > 100 ? (bsPdv.Pdv.CodPdv.ToInt16() - 100).ToString() : bsPdv.Pdv.CodPdv;
                // With 2 PDV digits, "5" becomes "05". With 0 digits the part is null, and
                // concatenating null later leaves only the number part.
                codPDV = bsPdv.Parametros.SenhaNumeroDigitosPDV > 0 ? codPDV.FillToLeft('0', bsPdv.Parametros.SenhaNumeroDigitosPDV) : null;

                string senhaRand = null;
                string senha = "";
                // This is the number of past values kept in the history file: 50 for 2 digits, 98
                // for more than 2, and 9 otherwise.
                int intSenhaUltimas = bsPdv.Parametros.SenhaNumeroDigitosSenha == 2 ? 50 : bsPdv.Parametros.SenhaNumeroDigitosSenha > 2 ? 98 : 9;

                if (bsPdv.Parametros.SenhaNumeroDigitosSenha > 0)
                {
                    // For example, 3 digits gives "999". Random.Next excludes the upper bound, so
                    // random values run from 000 to 998.
                    string strSenhaMax = "".Fill('9', bsPdv.Parametros.SenhaNumeroDigitosSenha);
                    Random random = new Random();

                    if (bsPdv.Parametros.TipoSenha == 0)
                    {
                        //Aleatorio
                        senhaRand = random.Next(0, strSenhaMax.ToInt32()).ToString().FillToLeft('0', bsPdv.Parametros.SenhaNumeroDigitosSenha);

                        try
                        {
                            string nomeArquivo = Directory.GetCurrentDirectory() + "\\ArqSenha.xml";
                            if (File.Exists(nomeArquivo))
                            {
                                ArqSenha senhaArqXml = XmlFileHelper.TryDeserialize<ArqSenha>(nomeArquivo);
                                var lstSenhas = new List<string>();
                                // A history file written under the other mode is discarded and
                                // restarted with only the current value.
                                if (bsPdv.Parametros.TipoSenha != senhaArqXml.TipoSenha)
                                {
                                    File.Delete(nomeArquivo);
                                    ArqSenha senhaXmlIn = new ArqSenha();
                                    senhaXmlIn.TipoSenha = bsPdv.Parametros.TipoSenha;
                                    senhaXmlIn.Senha.Add(senhaRand);
                                    XmlFileHelper.TrySerialize<ArqSenha>("ArqSenha.xml", senhaXmlIn);
                                }
                                else
                                {
                                    senhaArqXml.TipoSenha = bsPdv.Parametros.TipoSenha;
                                    // The sorted copy is a snapshot used for the duplicate checks.
                                    // Removing from senhaArqXml.Senha later does not change it.
                                    lstSenhas = senhaArqXml.Senha.OrderBy(x => x).ToList();
                                    //verifica se a senha existe    
                                    if (lstSenhas.Contains(senhaRand))
                                    {
                                        // On a collision, the oldest entry (index 0) is dropped
                                        // first if the history is over the limit.
                                        if (senhaArqXml.Senha.Count > intSenhaUltimas)
                                            senhaArqXml.Senha.RemoveAt(0);

                                        // Redraws the number. A draw not found in the snapshot
                                        // replaces senhaRand and ends the loop.
                                        do
                                        {
                                            senha = random.Next(0, strSenhaMax.ToInt32()).ToString().FillToLeft('0', bsPdv.Parametros.SenhaNumeroDigitosSenha);
                                            if (!lstSenhas.Contains(senha))
                                            {
                                                senhaRand = senha;
                                                break;
                                            }
                                        } while (senhaRand != senha);

                                        // New values go to the end and the oldest is trimmed from
                                        // index 0. With a limit of 9, a tenth entry removes the
                                        // first.
                                        senhaArqXml.Senha.Add(senhaRand);
                                        if (senhaArqXml.Senha.Count > intSenhaUltimas)
                                            senhaArqXml.Senha.RemoveAt(0);

                                        XmlFileHelper.TrySerialize<ArqSenha>("ArqSenha.xml", senhaArqXml);
                                    }
                                    else
                                    {
                                        senhaArqXml.Senha.Add(senhaRand);
                                        if (senhaArqXml.Senha.Count > intSenhaUltimas)
                                            senhaArqXml.Senha.RemoveAt(0);
                                        XmlFileHelper.TrySerialize<ArqSenha>("ArqSenha.xml", senhaArqXml);
                                    }
                                }
                            }
                            else
                            {
                                ArqSenha senhaXmlIn = new ArqSenha();
                                senhaXmlIn.TipoSenha = bsPdv.Parametros.TipoSenha;
                                senhaXmlIn.Senha.Add(senhaRand);
                                XmlFileHelper.TrySerialize<ArqSenha>("ArqSenha.xml", senhaXmlIn);
                            }
                        }
                        catch (Exception ex)
                        {
                            // Failures are only logged. The code is still returned with the number
                            // already drawn.
                            GravaLogInfo($"Erro no método para gravação de arquivo xml de senha exceção : {ex.Message}");
                        }
                    }
                    else
                    {
                        // Any TipoSenha other than 0 is sequential: the file holds only the last
                        // number issued, and a missing or mismatched file restarts at 1, padded,
                        // for example "01".
                        try
                        {
                            string nomeArquivo = Directory.GetCurrentDirectory() + "\\ArqSenha.xml";
                            if (File.Exists(nomeArquivo))
                            {
                                ArqSenha senhaArqXml = XmlFileHelper.TryDeserialize<ArqSenha>(nomeArquivo);

                                if (bsPdv.Parametros.TipoSenha != senhaArqXml.TipoSenha)
                                {
                                    File.Delete(nomeArquivo);
                                    senhaRand = "1".ToString().FillToLeft('0', bsPdv.Parametros.SenhaNumeroDigitosSenha);
                                    ArqSenha senhaXmlIn = new ArqSenha();
                                    senhaXmlIn.TipoSenha = bsPdv.Parametros.TipoSenha;
                                    senhaXmlIn.Senha.Add(senhaRand);
                                    XmlFileHelper.TrySerialize<ArqSenha>("ArqSenha.xml", senhaXmlIn);
                                }
                                else
                                {
                                    senhaRand = senhaArqXml.Senha[0];
                                    // The next number is the previous plus one, wrapping to 1
                                    // after the maximum. With 2 digits, "41" gives "42" and "99"
                                    // gives "01".
                                    senha = senhaRand.ToInt32() < (strSenhaMax.ToInt32()) ? (senhaRand.ToInt32() + 1).ToString().FillToLeft('0', bsPdv.Parametros.SenhaNumeroDigitosSenha) : "1".ToString().FillToLeft('0', bsPdv.Parametros.SenhaNumeroDigitosSenha);
                                    senhaRand = senha;
                                    senhaArqXml.TipoSenha = bsPdv.Parametros.TipoSenha;
                                    // In sequential mode the history is reduced to the single
                                    // current value.
                                    senhaArqXml.Senha.Clear();
                                    senhaArqXml.Senha.Add(senhaRand);
                                    XmlFileHelper.TrySerialize<ArqSenha>("ArqSenha.xml", senhaArqXml);
                                }
                            }
                            else
                            {
                                senhaRand = "1".ToString().FillToLeft('0', bsPdv.Parametros.SenhaNumeroDigitosSenha);
                                ArqSenha senhaXmlIn = new ArqSenha();
                                senhaXmlIn.TipoSenha = bsPdv.Parametros.TipoSenha;
                                senhaXmlIn.Senha.Add(senhaRand);
                                XmlFileHelper.TrySerialize<ArqSenha>("ArqSenha.xml", senhaXmlIn);
                            }
                        }
                        catch (Exception ex)
                        {
                            // If the exception happens before senhaRand is set, it stays null and
                            // the code holds only the PDV part.
                            GravaLogInfo($"Erro no método para gravação de arquivo xml de senha exceção : {ex.Message}");
                        }
                    }
                }
                // For example, PDV part "05" and number "042" give "05042". With no number digits
                // configured, senhaRand is null and only the PDV part is returned.
                sPdv = codPDV + senhaRand;
            }

            return sPdv;
        }
    }
}
