/*
 * Builds the text of an NFC-e auxiliary document for a dual printer from the current sale held in
 * bsPdv.VendaPdv, then sends the text and the QR code to the printer. ImprimeDanfe assembles the
 * receipt in blocks in lstImpDual. It appends each block to the shared bsPdv.ListImpDual through
 * MontaImpressao, with ImprimeComplementos expanding item observations and
 * AdicionaObservacaoPromocaoPagueXleveY wrapping the promotion note. Depending on the printer
 * model, the QR code is either printed by a separate driver call between two text jobs or embedded
 * as a command string in a single job. A failed print asks the operator whether to retry, and a
 * retry rebuilds the whole document.
 */
using Draberix.Framework.Core;
using Draberix.Framework.Data;
using PDV.DL;
using System.Reactive.Linq;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Documents;
using Draberix.Automacao.Dual;
using Draberix.Automacao.Dual.Enumerados;
using System.Windows;
using Draberix.Srv.Imp;
using System.Windows.Controls;
using Akavache;
using Draberix.Framework.Windows;
using System.Reactive.Concurrency;
using static PDV.BL.bsPdv;
using System.Net.NetworkInformation;

namespace PDV.BL
{
    public partial class FNC
    {
        /// <summary>
        /// Does nothing unless the PDV uses a dual printer. resumido drops the item table except in
        /// contingency emission. viaConsumidor only changes the via label printed in contingency
        /// and is passed on to the synthetic layout. sintetica replaces the detailed body with
        /// LayoutDanfeSintetica but keeps the QR code, tax line and footer.
        /// </summary>
        public static void ImprimeDanfe(bool resumido, bool viaConsumidor, bool sintetica)
        {
            if (bsPdv.Pdv.UsaDual)
            {
                var Loop = false;
                // Line width in characters: the small-font width when it exceeds 48 columns,
                // otherwise the normal-font width. fontepequena records the same choice for
                // MontaImpressao.
                var tamanho = bsPdv.DUALBLO.It_ecnf.Configuracao.FontePequena > 48 ? bsPdv.DUALBLO.It_ecnf.Configuracao.FontePequena : bsPdv.DUALBLO.It_ecnf.Configuracao.FonteNormal;

                // Two-column rows such as totals and payments use a 19-character label and give
                // the remaining tamanho - 19 to the right-aligned value, e.g. 48 columns split
                // into 19 + 29.
                var qtdDesc = 19;
                var valoresDesc = tamanho - 19;
                var fontepequena = bsPdv.DUALBLO.It_ecnf.Configuracao.FontePequena > 48;

                // Separator line exactly as wide as the print line.
                var linhaPontilhado = ("".FillRL('-', tamanho));
                // Each pass rebuilds and prints the full document. Loop becomes true only when
                // printing failed and the operator chose to retry.
                do
                {
                    if (bsPdv.Pdv.UsaTecladoReduzido == true)
                    {
                        bsPdv.TECBLO.ExibirTexto("Imprimindo documento...", "Aguarde");
                    }
                    // The payment screen message is skipped while training mode is active.
                    if (!Status.ModoTreinamentoAtivo)
                        SetaFrmPagamentoDisplayTL_UI("Imprimindo documento...");

                    // Placeholder result; every path below replaces it with the result of an
                    // Imprimir or QR code call.
                    Draberix.Automacao.Dual.RetornoDual retorno = new Draberix.Automacao.Dual.RetornoDual();
                    List<string> lstImpDual = new List<string>();
                    // Reset so that a successful pass ends the loop.
                    Loop = false;

                    if (sintetica)
                    {
                        LayoutDanfeSintetica(lstImpDual, tamanho, valoresDesc, qtdDesc, fontepequena, linhaPontilhado, viaConsumidor);
                    }
                    else
                    {

                        lstImpDual.AddRange(CabecalhoNF(fontepequena));
                        // Ambiente 2 adds the no-fiscal-value warning to the header built with
                        // fontepequena.
                        if (bsPdv.VendaPdv.pacoteEnvioNFCe.Nota.Ambiente == 2)
                        {
                            lstImpDual.Add("EMITIDA  EM  AMBIENTE  DE HOMOLOGAÇÃO – SEM VALOR FISCAL");
                        }
                        else
                        {
                            // For any other ambiente the list is replaced by a header built with
                            // CabecalhoNF(true), discarding the one added above.
                            lstImpDual = CabecalhoNF(true);
                        }

                        lstImpDual.Add("");
                        lstImpDual.Add("DOCUMENTO AUXILIAR".FillRL(' ', tamanho));
                        lstImpDual.Add("DA NOTA FISCAL DE CONSUMIDOR ELETRONICA".FillRL(' ', tamanho));
                        lstImpDual.Add(linhaPontilhado);
                        // TipoEmissao 9 is contingency emission, marked as pending authorization
                        // here and again after the payments.
                        if (bsPdv.VendaPdv.pacoteEnvioNFCe.Nota.TipoEmissao == 9)
                        {
                            lstImpDual.Add("EMITIDA  EM  CONTINGÊNCIA".FillRL(' ', tamanho));

                            lstImpDual.Add("Pendente de autorizacao".FillRL(' ', tamanho));
                            lstImpDual.Add(linhaPontilhado);
                        }

                        // The item table is forced in contingency even for a resumido print.
                        if (!resumido || bsPdv.VendaPdv.pacoteEnvioNFCe.Nota.TipoEmissao == 9)
                        {
                            lstImpDual.Add("# | COD | DESC |  QTD  |  UN |   VL UN R$  |   VL ITEM R$ ");
                            lstImpDual.Add("".FillRL('-', tamanho));

                            // Column widths start at zero and grow to the widest value found;
                            // tamDesc starts at the full line and only shrinks.
                            var contador = 0;
                            var tamDesc = tamanho;
                            var tamCodigo = 0;
                            var tamQtd = 0;
                            var tamVlrUnit = 0;
                            var tamBruto = 0;
                            var tamTotal = 0;

                            // First pass sizes the columns from every product, inactive ones
                            // included. Code width is the longest barcode plus one, and the other
                            // widths are the longest formatted values. The description gets what
                            // is left of tamanho after those widths and the fixed 10 separator
                            // characters.
                            foreach (Produto prod in bsPdv.VendaPdv.listaProd)
                            {
                                if (prod.produto.CodBarra.Length > tamCodigo)
                                {
                                    tamCodigo = prod.produto.CodBarra.Length + 1;
                                }
                                if (prod.produto.QtdeVenda.ToDecimalFormat(3).Length > tamQtd)
                                {
                                    tamQtd = prod.produto.QtdeVenda.ToDecimalFormat(3).Length;
                                }
                                if (prod.produto.VlrPrecoVenda.ToDecimalFormat(2).Length > tamVlrUnit)
                                {
                                    tamVlrUnit = prod.produto.VlrPrecoVenda.ToDecimalFormat(2).Length;
                                }
                                if (prod.produto.VlrBruto.ToDecimalFormat(2).Length > tamBruto)
                                {
                                    tamBruto = prod.produto.VlrBruto.ToDecimalFormat(2).Length;
                                }

                                if (tamanho - (tamCodigo + tamQtd + tamVlrUnit + 2 + tamBruto + 4 + 4) < tamDesc)
                                {
                                    tamDesc = tamanho - (tamCodigo + tamQtd + tamVlrUnit + 2 + tamBruto + 4 + 4);
                                }
                                // When the leftover falls below TamMinDescricaoItem, the
                                // description is widened to that minimum. With a minimum of zero
                                // or less, this branch runs only on a negative leftover and takes
                                // the current product's description length.
                                if (tamDesc < bsPdv.Parametros.TamMinDescricaoItem)
                                {
                                    if (bsPdv.Parametros.TamMinDescricaoItem > 0)
                                    {
                                        tamDesc = bsPdv.Parametros.TamMinDescricaoItem;
                                    }
                                    else
                                    {
                                        tamDesc = prod.produto.DescricaoPDV.Length;
                                    }

                                }
                            }
                            // Example: tamanho 48, a 13-digit barcode (tamCodigo 14) and formatted
                            // widths of 5, 5 and 5 leave tamDesc = 48 - 39 = 9. With
                            // TamMinDescricaoItem 20, tamDesc becomes 20, tamTotal is 59 > 48, and
                            // every item uses the two-line layout.
                            tamTotal = tamDesc + tamCodigo + tamQtd + tamVlrUnit + 2 + tamBruto + 4 + 4;

                            foreach (Produto prod in bsPdv.VendaPdv.listaProd)
                            {
                                if (!prod.Inativo)
                                {
                                    // Inactive items are skipped, and fee items (prodTaxa) print
                                    // only with a positive vlrProdTaxa. contador advances only for
                                    // printed items, so the sequence numbers stay consecutive.
                                    if ((prod.prodTaxa && prod.vlrProdTaxa > 0) || prod.prodTaxa == false)
                                    {
                                        contador = contador + 1;
                                        if (tamTotal <= tamanho)
                                        {
                                            // Single-line row: 3-digit sequence, code,
                                            // description, quantity "x" unit, unit price and line
                                            // total. Fee items show vlrProdTaxa in both price
                                            // columns.
                                            lstImpDual.Add(contador.ToString("000")
                                                            + " " + prod.produto.CodBarra.FillToRight(' ', tamCodigo)
                                                            + prod.produto.DescricaoPDV.FillToRight(' ', tamDesc) + " "
                                                            + prod.produto.QtdeVenda.ToDecimalFormat(3).FillToLeft(' ', tamQtd) + "x" + prod.produto.UndVenda
                                                            + " " + (prod.prodTaxa ? prod.vlrProdTaxa.ToDecimalFormat(2).FillToLeft(' ', tamVlrUnit) : prod.produto.VlrPrecoVenda.ToDecimalFormat(2).FillToLeft(' ', tamVlrUnit))
                                                            + " " + (prod.prodTaxa ? prod.vlrProdTaxa.ToDecimalFormat(2).FillToLeft(' ', tamBruto) : prod.produto.VlrBruto.ToDecimalFormat(2).FillToLeft(' ', tamBruto)));
                                        }
                                        else
                                        {
                                            // Two-line row used when the columns do not fit: code
                                            // and description on the first line.
                                            lstImpDual.Add(contador.ToString("000")
                                                            + " " + prod.produto.CodBarra.FillToRight(' ', tamCodigo)
                                                            + prod.produto.DescricaoPDV.FillToRight(' ', tamDesc));
                                            // The second line pushes quantity and prices to the
                                            // right edge by left padding of tamanho minus their
                                            // widths and separators.
                                            lstImpDual.Add("".FillToLeft(' ', tamanho - tamQtd - 4 - tamVlrUnit - 1 - tamBruto)
                                                            + prod.produto.QtdeVenda.ToDecimalFormat(3).FillToLeft(' ', tamQtd) + "x" + prod.produto.UndVenda + " "
                                                            + (prod.prodTaxa ? prod.vlrProdTaxa.ToDecimalFormat(2).FillToLeft(' ', tamVlrUnit) : prod.produto.VlrPrecoVenda.ToDecimalFormat(2).FillToLeft(' ', tamVlrUnit))
                                                            + " " + (prod.prodTaxa ? prod.vlrProdTaxa.ToDecimalFormat(2).FillToLeft(' ', tamBruto) : prod.produto.VlrBruto.ToDecimalFormat(2).FillToLeft(' ', tamBruto)));
                                        }
                                        if (!string.IsNullOrWhiteSpace(prod.ObsItemVenda))
                                        {
                                            // Observations are laid out over the full width, since
                                            // valoresDesc + qtdDesc equals tamanho.
                                            ImprimeComplementos(prod.ObsItemVenda, prod.produto.QtdeVenda, ref lstImpDual, (valoresDesc + qtdDesc));
                                        }

                                        // Item adjustments swap the usual split: the label takes
                                        // valoresDesc and the signed amount takes the last 19
                                        // columns.
                                        if (prod.VlrDesconto > 0) lstImpDual.Add("desconto sobre item".FillToRight(' ', valoresDesc) + ("- " + prod.VlrDesconto.ToDecimalFormat(2)).FillToLeft(' ', qtdDesc));
                                        if (prod.VlrAcrescimo > 0) lstImpDual.Add("acrescimo sobre item".FillToRight(' ', valoresDesc) + ("+ " + prod.VlrAcrescimo.ToDecimalFormat(2)).FillToLeft(' ', qtdDesc));
                                    }
                                }
                            }

                            lstImpDual.Add(linhaPontilhado);
                        }
                        // Counts pacoteEnvioNFCe.Produto rather than contador, so the total
                        // appears even when the item table is omitted.
                        lstImpDual.Add(("QTD. TOTAL DE ITENS").FillToRight(' ', qtdDesc) + ("" + bsPdv.VendaPdv.pacoteEnvioNFCe.Produto.Count).FillToLeft(' ', valoresDesc));
                        lstImpDual.Add("");
                        // Each block is flushed into the shared bsPdv.ListImpDual by
                        // MontaImpressao before a fresh list starts. The grand total and the
                        // access-key heading go as separate blocks with the fourth argument set to
                        // true.
                        bsPdv.ListImpDual = MontaImpressao(bsPdv.ListImpDual, lstImpDual, false, false, fontepequena);

                        lstImpDual = new List<string>();

                        lstImpDual.Add(("VALOR TOTAL R$").FillToRight(' ', qtdDesc) + (bsPdv.VendaPdv.pacoteEnvioNFCe.Total.VlrProdutosServicos.ToDecimalFormat(2)).FillToLeft(' ', valoresDesc));
                        lstImpDual.Add("");
                        bsPdv.ListImpDual = MontaImpressao(bsPdv.ListImpDual, lstImpDual, false, true, fontepequena);

                        lstImpDual = new List<string>();

                        // The conditions read VendaPdv.Valores while the printed amounts come from
                        // the NFC-e totals. "Valor a Pagar" appears only when a discount or
                        // surcharge exists.
                        if (bsPdv.VendaPdv.Valores.Desconto > 0) lstImpDual.Add(("DESCONTOS R$").FillToRight(' ', qtdDesc) + (bsPdv.VendaPdv.pacoteEnvioNFCe.Total.VlrDescontoTotal.ToDecimalFormat(2)).FillToLeft(' ', valoresDesc));

                        if (bsPdv.VendaPdv.Valores.Acrescimo > 0) lstImpDual.Add(("Acrescimo R$").FillToRight(' ', qtdDesc) + (bsPdv.VendaPdv.pacoteEnvioNFCe.Total.VlrAcrescimoTotal.ToDecimalFormat(2)).FillToLeft(' ', valoresDesc));

                        if (bsPdv.VendaPdv.Valores.Acrescimo > 0 || bsPdv.VendaPdv.Valores.Desconto > 0)
                        {
                            var VlrTotal = bsPdv.VendaPdv.pacoteEnvioNFCe.Total.VlrTotal;

                            lstImpDual.Add(("Valor a Pagar R$").FillToRight(' ', qtdDesc) + (VlrTotal).ToDecimalFormat(2).FillToLeft(' ', valoresDesc));
                        }

                        lstImpDual.Add(("FORMA PAGAMENTO ").FillToRight(' ', qtdDesc) + ("Valor Pago").FillToLeft(' ', valoresDesc));
                        // One row per payment in the package, with its description looked up from
                        // the numeric payment code by bsNfce.
                        for (var i = 0; i < bsPdv.VendaPdv.pacoteEnvioNFCe.FormasPagto.FormaPgto.Count; i++)
                        {
                            lstImpDual.Add(bsNfce.RetornaDescricaoFormaPgto(bsPdv.VendaPdv.pacoteEnvioNFCe.FormasPagto.FormaPgto[i].CodFormapgto.ToInt32()).FillToRight(' ', qtdDesc)
                                + ("" + bsPdv.VendaPdv.pacoteEnvioNFCe.FormasPagto.FormaPgto[i].VlrFormapgto.ToDecimalFormat(2)).FillToLeft(' ', valoresDesc));
                        }

                        // Change is printed only when positive.
                        if (bsPdv.VendaPdv.Valores.Troco > 0) lstImpDual.Add(("Troco R$").FillToRight(' ', qtdDesc) + (bsPdv.VendaPdv.Valores.Troco.ToDecimalFormat(2)).FillToLeft(' ', valoresDesc));

                        lstImpDual.Add(linhaPontilhado);
                        if (bsPdv.VendaPdv.pacoteEnvioNFCe.Nota.Ambiente == 2)
                        {
                            lstImpDual.Add("EMITIDA  EM  AMBIENTE  DE HOMOLOGAÇÃO – SEM VALOR FISCAL");
                        }

                        if (bsPdv.VendaPdv.pacoteEnvioNFCe.Nota.TipoEmissao == 9)
                        {
                            lstImpDual.Add("EMITIDA  EM  CONTINGÊNCIA".FillRL(' ', tamanho));

                            lstImpDual.Add("Pendente de autorizacao".FillRL(' ', tamanho));
                            lstImpDual.Add(linhaPontilhado);
                        }

                        // Document number and series line, centred like the other headings.
                        lstImpDual.Add(("NFC-e n°: " + bsPdv.VendaPdv.pacoteEnvioNFCe.Nota.NumDocumento.ToString() + " Serie: " + bsPdv.VendaPdv.pacoteEnvioNFCe.Nota.Serie).FillRL(' ', tamanho));

                        // The via label is printed only in contingency; viaConsumidor chooses
                        // between consumer and establishment copy, and otherwise the label is
                        // empty.
                        var txtCont = bsPdv.VendaPdv.pacoteEnvioNFCe.Nota.TipoEmissao == 9 ? viaConsumidor ? " - Via Consumidor" : " - Via Estabelecimento" : "";

                        lstImpDual.Add(("Emissao: " + bsPdv.VendaPdv.pacoteEnvioNFCe.Nota.DataHoraEmissao.ToString() + txtCont).FillRL(' ', tamanho));

                        lstImpDual.Add("Consulte pela chave de acesso em".FillRL(' ', tamanho));

                        // A consultation URL longer than the line is cut once at tamanho. The
                        // second line holds the whole remainder.
                        if (bsPdv.VendaPdv.retornoInformacoesNFCe.UrlConsultaNFCe.Length > tamanho)
                        {
                            lstImpDual.Add(bsPdv.VendaPdv.retornoInformacoesNFCe.UrlConsultaNFCe.Substring(0, tamanho));
                            lstImpDual.Add(bsPdv.VendaPdv.retornoInformacoesNFCe.UrlConsultaNFCe.Substring(tamanho, bsPdv.VendaPdv.retornoInformacoesNFCe.UrlConsultaNFCe.Length - tamanho));
                        }
                        else
                        {
                            lstImpDual.Add(bsPdv.VendaPdv.retornoInformacoesNFCe.UrlConsultaNFCe);
                        }

                        // Protocol and authorization time only for normal emission (TipoEmissao
                        // 1), so a contingency print carries neither.
                        if (bsPdv.VendaPdv.pacoteEnvioNFCe.Nota.TipoEmissao == 1)
                        {
                            lstImpDual.Add(("Protocolo de autorizacao: " + bsPdv.VendaPdv.retornoInformacoesNFCe.ProtocoloAut).FillRL(' ', tamanho));
                            lstImpDual.Add((bsPdv.VendaPdv.retornoInformacoesNFCe.DataHoraAut.ToDateTime()).ToString().FillRL(' ', tamanho));
                        }
                        lstImpDual.Add("");
                        // Closes the footer block with the same flags as the item block.
                        bsPdv.ListImpDual = MontaImpressao(bsPdv.ListImpDual, lstImpDual, false, false, fontepequena);

                        lstImpDual = new List<string>();
                        lstImpDual.Add("CHAVE DE ACESSO".FillRL(' ', tamanho));
                        lstImpDual.Add("");
                        bsPdv.ListImpDual = MontaImpressao(bsPdv.ListImpDual, lstImpDual, false, true, fontepequena);


                        lstImpDual = new List<string>();

                        // Groups the access key into eleven blocks of four separated by spaces,
                        // which needs at least 44 characters. The 54-character result is split
                        // into two 27-character lines, so the break falls after the first two
                        // digits of the sixth block.
                        var chave = bsPdv.VendaPdv.pacoteEnvioNFCe.Nota.ChaveAcesso.Substring(0, 4) + " " + bsPdv.VendaPdv.pacoteEnvioNFCe.Nota.ChaveAcesso.Substring(4, 4) + " " + bsPdv.VendaPdv.pacoteEnvioNFCe.Nota.ChaveAcesso.Substring(8, 4) + " " + bsPdv.VendaPdv.pacoteEnvioNFCe.Nota.ChaveAcesso.Substring(12, 4) + " " + bsPdv.VendaPdv.pacoteEnvioNFCe.Nota.ChaveAcesso.Substring(16, 4) + " " + bsPdv.VendaPdv.pacoteEnvioNFCe.Nota.ChaveAcesso.Substring(20, 4) + " " + bsPdv.VendaPdv.pacoteEnvioNFCe.Nota.ChaveAcesso.Substring(24, 4) + " " + bsPdv.VendaPdv.pacoteEnvioNFCe.Nota.ChaveAcesso.Substring(28, 4) + " " + bsPdv.VendaPdv.pacoteEnvioNFCe.Nota.ChaveAcesso.Substring(32, 4) + " " + bsPdv.VendaPdv.pacoteEnvioNFCe.Nota.ChaveAcesso.Substring(36, 4) + " " + bsPdv.VendaPdv.pacoteEnvioNFCe.Nota.ChaveAcesso.Substring(40, 4);

                        lstImpDual.Add(chave.Substring(0, 27).FillRL(' ', tamanho));
                        lstImpDual.Add(chave.Substring(27, 27).FillRL(' ', tamanho));
                        lstImpDual.Add(linhaPontilhado);
                        var documento = "";
                        // The consumer is identified only when a destinatário exists with a CPF or
                        // CNPJ filled. CNPJ takes precedence when both are present.
                        if (bsPdv.VendaPdv.pacoteEnvioNFCe.Destinatario != null && (bsPdv.VendaPdv.pacoteEnvioNFCe.Destinatario.Cpf.IsNotNullOrEmpty() || bsPdv.VendaPdv.pacoteEnvioNFCe.Destinatario.Cnpj.IsNotNullOrEmpty()))
                        {
                            lstImpDual.Add("CONSUMIDOR".FillRL(' ', tamanho));
                            if (bsPdv.VendaPdv.pacoteEnvioNFCe.Destinatario.Cnpj.IsNotNullOrEmpty())
                                documento = bsPdv.VendaPdv.pacoteEnvioNFCe.Destinatario.Cnpj;
                            else if (bsPdv.VendaPdv.pacoteEnvioNFCe.Destinatario.Cpf.IsNotNullOrEmpty())
                                documento = bsPdv.VendaPdv.pacoteEnvioNFCe.Destinatario.Cpf;
                            else
                                documento = bsPdv.VendaPdv.pacoteEnvioNFCe.Destinatario.DocEstrangeiro;

                            lstImpDual.Add("CNPJ ou CPF ou Id. Estrangeiro: " + documento);
                        }
                        else
                        {
                            lstImpDual.Add("CONSUMIDOR NAO IDENTIFICADO".FillRL(' ', tamanho));
                        }
                        lstImpDual.Add(linhaPontilhado);
                        lstImpDual.Add("Consulta via leitor de QR Code".FillRL(' ', tamanho));
                        // The last text block before the QR code is passed with true as the font
                        // flag regardless of fontepequena.
                        lstImpDual.Add(""); bsPdv.ListImpDual = MontaImpressao(bsPdv.ListImpDual, lstImpDual, false, false, true);
                    }

                    // For these models the text is printed first, then the QR code through the
                    // driver's ImprimeQrCode, then a second job with taxes and footer. Each step
                    // runs only if the previous one returned code 1, and a failing step leaves its
                    // retorno for the retry check.
                    if (bsPdv.Pdv.ItDual == "DRGEN" || bsPdv.Pdv.MarcaDual == "BEMATECH" || bsPdv.Pdv.ItDual == "EMULADOR" || bsPdv.Pdv.ItDual == "TC825" || bsPdv.Pdv.ItDual == "DR7NFESCPOS" || bsPdv.Pdv.ItDual == "BMMP4200")
                    {
                        retorno = Imprimir(bsPdv.ListImpDual);
                        lstImpDual = new List<string>();
                        if (retorno.Retorno.Codigo == 1)
                        {
                            var lstQRCode = new Draberix.Automacao.Dual.QRCodeDual();
                            lstQRCode.Tamanho = Draberix.Automacao.Dual.Enumerados.QRCodeTamanhoTextoDual.P;
                            lstQRCode.Texto = bsPdv.VendaPdv.retornoInformacoesNFCe.QrCode;
                            retorno = bsPdv.DUALBLO.It_ecnf.ImprimeQrCode(lstQRCode);
                            if (retorno.Retorno.Codigo == 1)
                            {
                                // The synthetic layout gets no separator before the tax line.
                                if (!sintetica)
                                {
                                    lstImpDual.Add(linhaPontilhado);
                                }
                                var txt = "Informacao dos Tributos Totais Incidentes (Lei Federal 12.741  /2012)".ToString() + bsPdv.VendaPdv.pacoteEnvioNFCe.Total.VlrTotalTributos.ToDecimalFormat(2);
                                // The tax sentence is split at tamanho into two lines, so its text
                                // must be at least tamanho characters long.
                                lstImpDual.Add(txt.Substring(0, tamanho));
                                lstImpDual.Add(txt.Substring(tamanho, txt.Length - tamanho));

                                if ((bsPdv.VendaPdv.pacoteEnvioNFCe.Nota.Info != null) && bsPdv.VendaPdv.pacoteEnvioNFCe.Nota.Info.InfoComplementar.IsNotNullOrEmpty())
                                {
                                    // Complementary information from the note is printed as one
                                    // unwrapped line followed by a separator.
                                    lstImpDual.Add(bsPdv.VendaPdv.pacoteEnvioNFCe.Nota.Info.InfoComplementar);
                                    lstImpDual.Add(linhaPontilhado);
                                }

                                AdicionaObservacaoPromocaoPagueXleveY(ref lstImpDual, tamanho);

                                lstImpDual.AddRange(RodapeGeralNF(SenhaPDV(), true));
                                lstImpDual.Add("");
                                // AvancoLinhasDual is applied to the closing block before it is
                                // merged. The final Imprimir call receives true, unlike the first
                                // call for these models.
                                bsPdv.ListImpDual = MontaImpressao(bsPdv.ListImpDual, AvancoLinhasDual(lstImpDual), true, false, true, true);

                                retorno = Imprimir(bsPdv.ListImpDual, true);
                            }
                        }
                    }
                    else
                    {
                        // For other models, MontaQrCode turns the QR code into a command string
                        // placed in the text stream, so the whole document goes out in one
                        // Imprimir call. The tax sentence here is added unsplit.
                        lstImpDual = new List<string>();
                        var lstQRCode = new Draberix.Automacao.Dual.QRCodeDual();
                        lstQRCode.Tamanho = Draberix.Automacao.Dual.Enumerados.QRCodeTamanhoTextoDual.P;
                        lstQRCode.Texto = bsPdv.VendaPdv.retornoInformacoesNFCe.QrCode;
                        var comandoQrCode = "";
                        bsPdv.DUALBLO.It_ecnf.MontaQrCode(lstQRCode, ref comandoQrCode);
                        lstImpDual.Add(comandoQrCode);
                        lstImpDual.Add("");
                        bsPdv.ListImpDual = MontaImpressao(bsPdv.ListImpDual, lstImpDual, false, false, false);

                        lstImpDual = new List<string>();

                        if (!sintetica)
                        {
                            lstImpDual.Add(linhaPontilhado);
                        }
                        lstImpDual.Add("Informacao dos Tributos Totais Incidentes (Lei Federal 12.741  /2012)".ToString() + bsPdv.VendaPdv.pacoteEnvioNFCe.Total.VlrTotalTributos.ToDecimalFormat(2));

                        if ((bsPdv.VendaPdv.pacoteEnvioNFCe.Nota.Info != null) && bsPdv.VendaPdv.pacoteEnvioNFCe.Nota.Info.InfoComplementar.IsNotNullOrEmpty())
                        {
                            lstImpDual.Add(bsPdv.VendaPdv.pacoteEnvioNFCe.Nota.Info.InfoComplementar);
                            lstImpDual.Add(linhaPontilhado);
                        }
                        // Promotion note and footer follow the same order as in the first branch.
                        AdicionaObservacaoPromocaoPagueXleveY(ref lstImpDual, tamanho);
                        lstImpDual.AddRange(RodapeGeralNF(SenhaPDV(), true));
                        lstImpDual.Add("");
                        bsPdv.ListImpDual = MontaImpressao(bsPdv.ListImpDual, AvancoLinhasDual(lstImpDual), true, false, true, true);
                        retorno = Imprimir(bsPdv.ListImpDual, true);
                    }

                    // Code 1 is treated as success; anything else offers a retry.
                    if (retorno.Retorno.Codigo != 1)
                    {
                        if (bsPdv.Pdv.UsaTecladoReduzido)
                        {
                            // On the reduced keyboard, MsgConfirmacao runs before the retry
                            // question is shown.
                            bsPdv.TECBLO.MsgConfirmacao();
                        }
                        // Answering yes repeats the loop, rebuilding every block from the sale
                        // data.
                        if (bsPdv.ExibirTelaPergunta(bsPdv.MSG_TITULO_PDV, "Erro de impressão" + Environment.NewLine + "Tentar novamente?", true))
                        {
                            Loop = true;
                        }
                    }

                } while (Loop);
            }
        }

        /// <summary>
        /// Expands an item observation made of ", "-separated complements. Pieces containing "R$"
        /// become "  + qty name" rows with the price right-aligned in the last 10 columns. Other
        /// pieces are padded to tamanhoTotal, and one longer than that is split once into two
        /// lines.
        /// </summary>
        private static void ImprimeComplementos(string obsItemVenda, decimal quantidade, ref List<string> lst, int tamanhoTotal)
        {
            var divComplementos = obsItemVenda.Split(new string[] { ", " }, StringSplitOptions.RemoveEmptyEntries);
            foreach (var complemento in divComplementos)
            {
                if (complemento.Contains("R$"))
                {
                    var compl_valor = complemento.Split(new string[] { " R$ " }, StringSplitOptions.RemoveEmptyEntries);
                    var txtCompl = " " + compl_valor[0];
                    // The price is shown only when splitting on " R$ " yields exactly a name and a
                    // value and the value is not "0,00". For example, "Bacon R$ 3,50" gives "
                    // Bacon" and "3,50".
                    var valor = (compl_valor.Count() == 2 && compl_valor[1] != "0,00") ? compl_valor[1] : "";
                    // Whole quantities lose their decimal scale: 2.000 prints as 2, while 1.5
                    // keeps its decimals.
                    var qtd = quantidade % 1 == Decimal.Zero ? Math.Round(quantidade, 0) : quantidade;

                    lst.Add(("  + " + qtd + txtCompl).FillToRight(' ', tamanhoTotal - 10) + valor.FillToLeft(' ', 10));
                }
                else
                {
                    // Text pieces without a price are cut once at the width; the second line holds
                    // the whole remainder.
                    if (tamanhoTotal < complemento.Length)
                    {
                        lst.Add(complemento.Substring(0, tamanhoTotal).FillToRight(' ', tamanhoTotal));
                        lst.Add(complemento.Substring(tamanhoTotal).FillToRight(' ', tamanhoTotal));
                    }
                    else
                    {
                        lst.Add(complemento.FillToRight(' ', tamanhoTotal));
                    }
                }
            }
        }

        /// <summary>
        /// Wraps the sale's promotion note into lines of exactly tamanho characters followed by a
        /// shorter remainder. For example, 100 characters at width 48 give lines of 48, 48 and 4. A
        /// null or empty note adds nothing.
        /// </summary>
        public static void AdicionaObservacaoPromocaoPagueXleveY(ref List<string> lst, int tamanho)
        {
            if (bsPdv.VendaPdv.ObservacaoPromocao != null)
            {
                var msg = bsPdv.VendaPdv.ObservacaoPromocao;
                double j = 0;
                // Emits full-width chunks while a whole chunk still fits in the remaining text.
                while (j + tamanho <= msg.Length)
                {
                    lst.Add(msg.Substring((int)j, tamanho));
                    j += tamanho;
                }

                // Any leftover shorter than tamanho becomes the last line; when the length is an
                // exact multiple of tamanho, no extra line is added.
                if (j < msg.Length)
                {
                    lst.Add(msg.Substring((int)j, msg.Length - (int)j));
                }
            }
        }
    }
}
