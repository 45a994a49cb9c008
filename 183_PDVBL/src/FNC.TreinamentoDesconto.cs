/*
 * Builds and prints the training-mode "pedido interno" receipts for a sale and for a cancellation,
 * and keeps a receipt counter in NRCUPOM.log. It also writes a COO back to the local sale row,
 * computes approximate IBPT taxes per product, loads payment-simulation data and validates the
 * promotion-card payment form and discounts. All methods read and write the shared static state in
 * bsPdv, mainly VendaPdv, Parametros and Pdv. Both print methods work the same way: they build
 * lists of text lines and feed each block through MontaImpressao into bsPdv.ListImpDual. They then
 * call Imprimir and loop back to rebuild everything when the operator asks to retry after a
 * failure.
 */
using Draberix.Automacao.Dual;
using Draberix.Framework.IO;
using Draberix.Solus.Comanda;
using Draberix.Solus.GT;
using PDV.DL.Tabelas;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows;

namespace PDV.BL
{
    public partial class FNC
    {
        # region Delegaes
        #endregion

        #region Treinamento

        /// <summary>
        /// Prints the sale as a non-fiscal internal order in three blocks: header, items with
        /// totals and payments, then footer. msgAdicional supplies the optional footer message
        /// lines.
        /// </summary>
        public static bool ImprimeVendaModoTreinamento(List<string> msgAdicional)
        {
            bool ret = false;
            RetornoDual retImp = new RetornoDual();
            int fontNormal = bsPdv.DUALBLO.It_ecnf.Configuracao.FonteNormal;
            int fontPequena = bsPdv.DUALBLO.It_ecnf.Configuracao.FontePequena;
            // Normal-font lines are split into a description part and a 13-character value column,
            // so with fontNormal 48 the description gets 35 characters. The "Land" width does the
            // same split for the small font and is used for the totals and payment lines.
            int tamanhoCaracterParaValor = 13;
            int tamanhoEspacoParaDescricao = fontNormal - 13;
            int tamanhoEspacoParaDescricaoLand = fontPequena - 13;
            bool imprimir;
            bool limitaCrtOutros = bsPdv.Pdv.ItDual != "BMMP2500"; // Bematech 2500 nao pode usar CRT outros.
            #region Ajusta tamanho da divisao para imp 32 caracteres
            // A 32-column printer cannot fit a 13-character value column next to a useful
            // description, so it uses 24 + 8 instead.
            if (fontNormal == 32)
            {
                tamanhoCaracterParaValor = 8;
                tamanhoEspacoParaDescricao = 24;
            }
            #endregion

            // Each pass rebuilds the whole document from the header, so a retry reprints
            // everything rather than only the failed part.
            do
            {
                imprimir = false;
                if (bsPdv.Pdv.UsaTecladoReduzido)
                {
                    bsPdv.TECBLO.ExibirTexto("Imprimindo documento...", "Aguarde");
                }
                SetaFrmPagamentoDisplayTL_UI("Imprimindo documento...");
                List<string> cupomImpressao = new List<string>();

                cupomImpressao = CabecalhoNF(false);
                cupomImpressao.Add("PEDIDO INTERNO".FillRL(' ', fontNormal));
                cupomImpressao.Add("(Não é válido como cupom fiscal)".FillRL(' ', fontNormal));
                // The date and time fill the description width on the left, and "Numero: <coo>" is
                // right-aligned in the value column.
                cupomImpressao.Add(bsPdv.VendaPdv.datahora_emissao_cupom.ToString().FillToRight(' ', tamanhoEspacoParaDescricao) + ("Numero: " + bsPdv.VendaPdv.coo.ToString()).FillToLeft(' ', tamanhoCaracterParaValor));
                cupomImpressao.Add("".FillRL('-', fontNormal));

                cupomImpressao.Add("#| COD| DESC| QTD| UN|VL UN R$|VL ITEM R$"); // Cabeçalho -> #(item) COD(digitado/cod) Desc(Desc prod) QTD(qtd prod) UN(Und do prod) VL UN(A DEFINIR) VL ITEM(Total do item a ) FONT=32
                cupomImpressao.Add("".FillRL('-', fontNormal));

                // The extra blank line is added for every printer model except the one excluded in
                // limitaCrtOutros.
                if (limitaCrtOutros)
                {
                    cupomImpressao.Add("");
                }

                //add cupomImpressao ao array
                bsPdv.ListImpDual = MontaImpressao(bsPdv.ListImpDual, cupomImpressao, false, false, false, false);
                //clear no array
                cupomImpressao = new List<string>();
                int numItem = 0;
                // tamMaxDesc starts at the full small-font width so the first computed value at
                // the width check below replaces it. After that it only shrinks, unless the
                // minimum-description rule raises it.
                int tamMaxDesc = fontPequena; // Apenas para iniciar.
                int tamCodBar = 0;
                int tamQtd = 0;
                int tamVlr = 0;
                int tamVlrTot = 0;
                int tamLinha = 0;

                // The first pass over the items measures column widths only, and it includes
                // inactive items, so they can widen columns even though they are not printed.
                foreach (Produto item in bsPdv.VendaPdv.listaProd)
                {
                    // The cleaned description is written back onto the sale's product, so the
                    // change remains after printing.
                    item.produto.DescricaoPDV = LimpaCaracteresEspeciais(item.produto.DescricaoPDV);

                    // The +1 leaves a space between the code and the description, because the row
                    // format puts them side by side with no separator.
                    if (item.produto.CodBarra.Length > tamCodBar) { tamCodBar = item.produto.CodBarra.Length + 1; }
                    if (item.produto.QtdeVenda.ToDecimalFormat(bsPdv.SYS_NUM_DEC_QTDE).Length > tamQtd) { tamQtd = item.produto.QtdeVenda.ToDecimalFormat(bsPdv.SYS_NUM_DEC_QTDE).Length; }
                    if (item.produto.VlrPrecoVenda.ToDecimalFormat(bsPdv.SYS_NUM_DEC_VLR).Length > tamVlr) { tamVlr = item.produto.VlrPrecoVenda.ToDecimalFormat(bsPdv.SYS_NUM_DEC_VLR).Length; }
                    if (item.produto.VlrBruto.ToDecimalFormat(2).Length > tamVlrTot) { tamVlrTot = item.produto.VlrBruto.ToDecimalFormat(2).Length; }

                    // The description gets whatever is left of the small-font width after the
                    // measured columns and the fixed 2 + 4 + 4 characters. Example: width 48 with
                    // code 14, qty 5, price 6 and total 6 gives 48 - 41 = 7 characters.
                    if ((fontPequena - (tamCodBar + tamQtd + tamVlr + 2 + tamVlrTot + 4 + 4)) < tamMaxDesc) { tamMaxDesc = (fontPequena - (tamCodBar + tamQtd + tamVlr + 2 + tamVlrTot + 4 + 4)); }
                    // When the leftover space is below the configured minimum, a positive minimum
                    // is used instead. Otherwise the current item's full description length is
                    // used, which only happens when the leftover is negative.
                    if (tamMaxDesc < bsPdv.Parametros.TamMinDescricaoItem)
                    {
                        if (bsPdv.Parametros.TamMinDescricaoItem > 0)
                        {
                            tamMaxDesc = bsPdv.Parametros.TamMinDescricaoItem;
                        }
                        else
                        {
                            tamMaxDesc = item.produto.DescricaoPDV.Length;
                        }
                    }
                }
                // The row length from the final widths decides the layout. Continuing the example,
                // a minimum of 10 gives 10 + 41 = 51, which exceeds 48, so every item uses the
                // two-line form.
                tamLinha = tamMaxDesc + tamCodBar + tamQtd + tamVlr + 2 + tamVlrTot + 4 + 4;

                foreach (Produto item in bsPdv.VendaPdv.listaProd)
                {
                    // Inactive items are skipped entirely and do not consume an item number.
                    if (item.Inativo) { continue; }
                    // Tax entries print only when their value is positive, while ordinary products
                    // always print. For a tax entry, its value fills both the unit-price and the
                    // item-total columns.
                    if (item.prodTaxa && item.vlrProdTaxa > 0 || !item.prodTaxa)
                    {
                        numItem++;
                        // Single-line form: number, code, description, then quantity x unit, unit
                        // price and total.
                        if (tamLinha <= fontPequena)
                        {
                            cupomImpressao.Add(string.Format("{0} {1}{2} {3}x{4} {5} {6}",
                                                numItem.ToString("000"),
                                                item.produto.CodBarra.FillToRight(' ', tamCodBar),
                                                item.produto.DescricaoPDV.FillToRight(' ', tamMaxDesc),
                                                item.produto.QtdeVenda.ToDecimalFormat(bsPdv.SYS_NUM_DEC_QTDE).FillToLeft(' ', tamQtd),
                                                item.produto.UndVenda,
                                                item.prodTaxa ? item.vlrProdTaxa.ToDecimalFormat(2).FillToLeft(' ', tamVlr) : item.produto.VlrPrecoVenda.ToDecimalFormat(2).FillToLeft(' ', tamVlr),
                                                item.prodTaxa ? item.vlrProdTaxa.ToDecimalFormat(2).FillToLeft(' ', tamVlrTot) : item.produto.VlrBruto.ToDecimalFormat(2).FillToLeft(' ', tamVlrTot)));
                        }
                        else
                        {
                            // Two-line form: the first line holds the number, code and
                            // description.
                            cupomImpressao.Add(string.Format("{0} {1}{2}",
                                                numItem.ToString("000"),
                                                item.produto.CodBarra.FillToRight(' ', tamCodBar),
                                                item.produto.DescricaoPDV.FillToRight(' ', tamMaxDesc)));
                            // The second line is left-padded so the quantity, unit, price and
                            // total end at the right margin. Example: width 48, qty 5, price 6 and
                            // total 6 gives 48 - 5 - 4 - 6 - 1 - 6 = 26 spaces.
                            cupomImpressao.Add(string.Format("{0}{1}x{2} {3} {4}",
                                                "".FillToLeft(' ', fontPequena - tamQtd - 4 - tamVlr - 1 - tamVlrTot),
                                                item.produto.QtdeVenda.ToDecimalFormat(bsPdv.SYS_NUM_DEC_QTDE).FillToLeft(' ', tamQtd),
                                                item.produto.UndVenda,
                                                item.prodTaxa ? item.vlrProdTaxa.ToDecimalFormat(2).FillToLeft(' ', tamVlr) : item.produto.VlrPrecoVenda.ToDecimalFormat(2).FillToLeft(' ', tamVlr),
                                                item.prodTaxa ? item.vlrProdTaxa.ToDecimalFormat(2).FillToLeft(' ', tamVlrTot) : item.produto.VlrBruto.ToDecimalFormat(2).FillToLeft(' ', tamVlrTot)));
                        }


                        //INI - complemento
                        if (!String.IsNullOrWhiteSpace(item.ObsItemVenda))
                        {
                            ImprimeComplementos(item.ObsItemVenda, item.produto.QtdeVenda, ref cupomImpressao, tamanhoEspacoParaDescricaoLand + tamanhoCaracterParaValor);
                        }
                        //FIM - complemento

                        if (item.VlrDesconto > 0)
                        {
                            // The label is padded two characters shorter than the value lines
                            // below, which offsets the added "- " or "+ " sign in front of the
                            // amount.
                            cupomImpressao.Add("desconto sobre item".FillToRight(' ', tamanhoEspacoParaDescricaoLand - 2) + ("- " + item.VlrDesconto.ToDecimalFormat(2)).FillToLeft(' ', tamanhoCaracterParaValor));
                        }
                        if (item.VlrAcrescimo > 0)
                        {
                            cupomImpressao.Add("acrescimo sobre item".FillToRight(' ', tamanhoEspacoParaDescricaoLand - 2) + ("+ " + item.VlrAcrescimo.ToDecimalFormat(2)).FillToLeft(' ', tamanhoCaracterParaValor));
                        }
                    }
                }

                // Subtotal-level surcharge and discount print only when positive, before the
                // amount due.
                if (bsPdv.VendaPdv.Valores.Acrescimo2 > 0)
                {
                    cupomImpressao.Add("Acréscimo sobre subtotal".FillToRight(' ', tamanhoEspacoParaDescricaoLand) + bsPdv.VendaPdv.Valores.Acrescimo2.ToDecimalFormat(2).FillToLeft(' ', tamanhoCaracterParaValor));
                }
                if (bsPdv.VendaPdv.Valores.Desconto2 > 0)
                {
                    cupomImpressao.Add("Desconto sobre subtotal".FillToRight(' ', tamanhoEspacoParaDescricaoLand) + bsPdv.VendaPdv.Valores.Desconto2.ToDecimalFormat(2).FillToLeft(' ', tamanhoCaracterParaValor));
                }
                cupomImpressao.Add("TOTAL PEDIDO R$".FillToRight(' ', tamanhoEspacoParaDescricaoLand) + bsPdv.VendaPdv.Valores.Pagar.ToDecimalFormat(2).FillToLeft(' ', tamanhoCaracterParaValor));

                decimal troco = 0;
                foreach (_FormaPGTO item in bsPdv.VendaPdv.FormasList)
                {
                    cupomImpressao.Add(item.Descricao.FillToRight(' ', tamanhoEspacoParaDescricaoLand) + item.ValorPago.ToDecimalFormat(2).FillToLeft(' ', tamanhoCaracterParaValor));

                    // Change for each payment form is what was paid above that form's amount. Only
                    // a positive difference prints, e.g. 50.00 paid on a 42.30 form shows Troco
                    // 7.70.
                    decimal valorTroco = item.ValorPago - item.ValorForma;
                    if (valorTroco > 0)
                    {
                        cupomImpressao.Add("Troco".FillToRight(' ', tamanhoEspacoParaDescricaoLand) + valorTroco.ToDecimalFormat(2).FillToLeft(' ', tamanhoCaracterParaValor));
                        troco += valorTroco;
                    }
                }
                #region Quebra de linhas na BMM2500
                // Same model check as for the header block, closing the item block with a blank
                // line.
                if (limitaCrtOutros)
                {
                    cupomImpressao.Add("");
                }
                #endregion
                //add cupomImpressao ao array
                bsPdv.ListImpDual = MontaImpressao(bsPdv.ListImpDual, cupomImpressao, false, false, true, false);
                //clear no array
                cupomImpressao = new List<string>();

                cupomImpressao.Add("".Fill('-', fontNormal));

                if (!msgAdicional.IsNullOrEmpty())
                {

                    List<string> msgRodape = new List<string>();
                    msgRodape.Add("Mensagem adicional do pedido:");
                    for (int i = 0; i < msgAdicional.Count; i++)
                    {
                        // Lines containing "Trib aprox" are left out of the additional message on
                        // this receipt.
                        if (!msgAdicional[i].Contains("Trib aprox"))
                        {
                            msgRodape.Add(msgAdicional[i]);
                        }
                    }

                    cupomImpressao.AddRange(msgRodape);
                }
                cupomImpressao.AddRange(RodapeGeralNF("", false));

                //add cupomImpressao ao array
                bsPdv.ListImpDual = MontaImpressao(bsPdv.ListImpDual, AvancoLinhasDual(cupomImpressao), true, false, false, true);
                // A return code of 1 is the only result treated as success. Any other code offers
                // the operator a retry.
                retImp = Imprimir(bsPdv.ListImpDual, true);

                if (!(retImp.Retorno.Codigo == 1))
                {
                    if (bsPdv.Pdv.UsaTecladoReduzido) { bsPdv.TECBLO.MsgConfirmacao(); }
                    if (bsPdv.ExibirTelaPergunta(bsPdv.MSG_TITULO_PDV, "Erro de impressão" + Environment.NewLine + "Tentar novamente?", true))
                    {
                        imprimir = true;
                    }
                }
            } while (imprimir);
            return ret;
        }
        /// <summary>
        /// Returns the receipt number stored in NRCUPOM.log, which is 0 if the file cannot be read
        /// or parsed. The number is advanced and saved only when the PDV uses ECF, SAT or NFC-E.
        /// Example: a file holding 41 on an NFC-E PDV returns 42 and stores 42, while on other PDVs
        /// it returns 41 and the file is untouched.
        /// </summary>
        public static int ModoTreinamentoRetornaNumeroCupom()
        {
            int numCupom = 0;

            // Le o arquivo de numero do cupom
            try
            {
                // The file is read by relative name but written below with the current directory
                // prepended, so both refer to the working directory.
                string[] conteudo = FileHelper.TryRead("NRCUPOM.log");
                numCupom = conteudo[0].ConvertTo<int>();
            }
            catch { }

            if (bsPdv.Pdv.UsaEcf || bsPdv.Pdv.UsaSat || bsPdv.Pdv.UsaNFCE)
            {
                numCupom++;
                FileHelper.TryWrite(System.IO.Directory.GetCurrentDirectory() + "\\" + "NRCUPOM.log", numCupom.ToString(), false);
            }

            return numCupom;
        }
        /// <summary>
        /// Prints a cancellation slip for receipt coo and total vlrTotal, but only if printing is
        /// chosen. It has the same retry loop as the sale receipt.
        /// </summary>
        public static bool ImprimeCancelamentoModoTreinamento(int coo, decimal vlrTotal)
        {
            bool ret = false;
            RetornoDual retImp = new RetornoDual();
            int fontNormal = bsPdv.DUALBLO.It_ecnf.Configuracao.FonteNormal;
            int tamanhoCaracterParaValor = 13;
            int tamanhoEspacoParaDescricao = fontNormal - 13;
            bool retry = false;

            bool exibirMsgPergunta = false;

            // Whether to print is decided in one of two ways. When the option prompt is enabled,
            // the operator is asked, with ImprimeCupomTreinamento passed to the question. When the
            // prompt is disabled, ImprimeCupomTreinamento decides alone. Despite its name,
            // exibirMsgPergunta holds the decision to print.
            if (bsPdv.Parametros.ExibeOpcaoCupomTreinamento.ToBool())
            {
                if (bsPdv.ExibirTelaPergunta(bsPdv.MSG_TITULO_PDV, "Deseja imprimir o Comprovante do pedido interno?", bsPdv.Parametros.ImprimeCupomTreinamento.ToBool()))
                {
                    exibirMsgPergunta = true;
                }
                else
                {
                    exibirMsgPergunta = false;
                }
            }
            else
            {
                if (bsPdv.Parametros.ImprimeCupomTreinamento.ToBool())
                {
                    exibirMsgPergunta = true;
                }
                else
                {
                    exibirMsgPergunta = false;
                }
            }

            if (exibirMsgPergunta)
            {
                #region Ajusta tamanho da divisao para imp 32 caracteres
                if (fontNormal == 32)
                {
                    tamanhoCaracterParaValor = 8;
                    tamanhoEspacoParaDescricao = 24;
                }
                #endregion

                do
                {
                    retry = false;
                    if (bsPdv.Pdv.UsaTecladoReduzido)
                    {
                        bsPdv.TECBLO.ExibirTexto("Imprimindo cancelamento...", "Aguarde");
                    }
                    // The payment-screen status text is set only when the PDV is not NFC-E and
                    // training mode is not active.
                    if (!bsPdv.Pdv.UsaNFCE && !Status.ModoTreinamentoAtivo)  SetaFrmPagamentoDisplayTL_UI("Imprimindo cancelamento...");

                    List<string> cupomImpressao = new List<string>();

                    cupomImpressao = CabecalhoNF(false);
                    cupomImpressao.Add("CANCELAMENTO".FillRL(' ', fontNormal));
                    // The current time is used here, not the sale's emission time, because the
                    // slip records when the cancellation was printed.
                    cupomImpressao.Add(DateTime.Now.ToString().FillToRight(' ', tamanhoEspacoParaDescricao) + ("Numero: " + coo.ToString()).FillToLeft(' ', tamanhoCaracterParaValor));
                    cupomImpressao.Add("Valor total da operação R$".FillToRight(' ', tamanhoEspacoParaDescricao) + vlrTotal.ToDecimalFormat(2).FillToLeft(' ', tamanhoCaracterParaValor));
                    cupomImpressao.AddRange(RodapeGeralNF("", false));

                    //add cupomImpressao ao array
                    bsPdv.ListImpDual = MontaImpressao(bsPdv.ListImpDual, AvancoLinhasDual(cupomImpressao), false, false, false, true);
                    retImp = Imprimir(bsPdv.ListImpDual, true);

                    if (!(retImp.Retorno.Codigo == 1))
                    {
                        if (bsPdv.Pdv.UsaTecladoReduzido) { bsPdv.TECBLO.MsgConfirmacao(); }
                        if (bsPdv.ExibirTelaPergunta(bsPdv.MSG_TITULO_PDV, "Erro de impressão" + Environment.NewLine + "Tentar novamente?", true))
                        {
                            retry = true;
                        }
                    }
                } while (retry);
            }
            return ret;
        }

        /// <summary>
        /// Reads the stored receipt number into NrCupom, or 0 if reading or parsing fails, then
        /// adds one and always saves it. Unlike ModoTreinamentoRetornaNumeroCupom, the file is
        /// written regardless of the fiscal mode.
        /// </summary>
        public static void AddNrCupom(ref int NrCupom)
        {
            // Le o arquivo de numero do cupom
            try
            {
                string[] conteudo = FileHelper.TryRead("NRCUPOM.log");
                NrCupom = conteudo[0].ConvertTo<int>();
            }
            catch
            {
                NrCupom = 0;
            }

            NrCupom = NrCupom + 1;

            // Armazena o novo número do cupom
            FileHelper.TryWrite(System.IO.Directory.GetCurrentDirectory() + "\\" + "NRCUPOM.log", NrCupom.ToString(), false);
        }

        /// <summary>
        /// Sets the COO column on the PDV_VENDA_CF row of the current sale, identified by
        /// VendaPdv.IdPdvVendaCf.
        /// </summary>
        public static void ModoTreinamentoAtualizaCoo(int coo)
        {
            try
            {
                // Without a local database nothing is updated and no error is raised.
                if (bsPdv.dbLocal != null)
                {
                    string tbPdvVendaCF = "PDV_VENDA_CF";
                    string pdvVendaCF = "ID_PDV_VENDA_CF";
                    int id_PDV_VENDA_CF = bsPdv.VendaPdv.IdPdvVendaCf;

                    Draberix.Framework.Data.DatabaseCommand cmd;
                    // The values go in as parameters, and only the fixed table and column names
                    // are concatenated.
                    cmd = new Draberix.Framework.Data.DatabaseCommand(bsPdv.dbLocal) { CommandText = "UPDATE " + tbPdvVendaCF + " SET COO = @COO WHERE " + pdvVendaCF + " = @ID_PDV_VENDA_CF" };
                    cmd.Parameters["@COO"] = coo;
                    cmd.Parameters["@ID_PDV_VENDA_CF"] = id_PDV_VENDA_CF;
                    cmd.ExecuteNonQuery();
                }
            }
            catch (Exception ex)
            {
                TratarErro(ex);
                GravaLogInfo("Falha ao executar o método GravaChaveAcessoAssinaturaDHEmis.");
            }
        }

        #endregion

        #region NOVOS MÉTODOS SAT
        /// <summary>
        /// Computes the approximate IBPT taxes for the sale. It builds one model per active
        /// product, runs BsIbpt, then copies the per-product results back onto the sale items and
        /// the totals onto the sale. The message lines and the total tax are returned through the
        /// out parameters.
        /// </summary>
        public static void calculaImpostosIbpt(out List<string> msgIbpt, out decimal vlrTotalImpostos)
        {
            msgIbpt = new List<string>();
            vlrTotalImpostos = 0;

            // The base is the purchase value adjusted by the subtotal surcharge and discount.
            // Example: 100.00 + 5.00 - 10.00 = 95.00.
            decimal valorVenda = bsPdv.VendaPdv.Valores.Compra + bsPdv.VendaPdv.Valores.Acrescimo2 - bsPdv.VendaPdv.Valores.Desconto2;

            BsIbpt bsIbpt = new BsIbpt(bsPdv.TrataErro);
            List<MdProdIbpt> it_produtos = new List<MdProdIbpt>();
            foreach (var item in bsPdv.VendaPdv.listaProd)
            {
                // Products whose produto.Inativo is set get no model, so it_produtos can be
                // shorter than listaProd.
                if (!item.produto.Inativo)
                {
                    List<MdTributoIbpt> it_tributos = new List<MdTributoIbpt>();

                    //adiciono os tributos do produto: Nacional
                    MdTributoIbpt tributoNacional = new MdTributoIbpt(EnmTributoIbpt.Federal_nacional, item.produto.VlrBruto, item.produto.Tributacao.PercAliquotaNacional, item.produto.Tributacao.CodOrigemIcms);
                    it_tributos.Add(tributoNacional);

                    //adiciono os tributos do produto: Importado
                    MdTributoIbpt tributoImportado = new MdTributoIbpt(EnmTributoIbpt.Federal_importado, item.produto.VlrBruto, item.produto.Tributacao.PercAliquotaImportado, item.produto.Tributacao.CodOrigemIcms);
                    it_tributos.Add(tributoImportado);

                    //adiciono os tributos do produto: Estadual
                    MdTributoIbpt tributoEstadual = new MdTributoIbpt(EnmTributoIbpt.Estadual, item.produto.VlrBruto, item.produto.Tributacao.PercAliquotaEstadual, item.produto.Tributacao.CodOrigemIcms);
                    it_tributos.Add(tributoEstadual);

                    // A municipal entry is added only for ISS-taxed products, with a rate of 0
                    // supplied here.
                    if (item.produto.TributadoIss)
                    {
                        //adiciono os tributos do produto: Municipal
                        MdTributoIbpt tributoMunicipal = new MdTributoIbpt(EnmTributoIbpt.Municipal, item.produto.VlrBruto, 0, item.produto.Tributacao.CodOrigemIcms);
                        it_tributos.Add(tributoMunicipal);
                    }

                    //adiciono os dados gerais do Produto
                    MdProdIbpt prodIbpt = new MdProdIbpt(item.produto.VlrBruto, item.produto.Tributacao.CodOrigemIcms, !item.Inativo, item.produto.TributadoIss, it_tributos);
                    it_produtos.Add(prodIbpt);
                }
            }

            MdCalcTributosIbpt md_calcImposto = new MdCalcTributosIbpt(it_produtos, valorVenda, bsPdv.Empresa.Ibpt_opcao_layout, bsPdv.Empresa.Ibpt_chave);
            bsIbpt.calcularImposto(md_calcImposto);

            int idx = 0;
            foreach (var item in it_produtos)
            {
                // The order of it_produtos matches listaProd minus the skipped products, so
                // advancing idx past products with produto.Inativo pairs each result with its
                // source item.
                while (bsPdv.VendaPdv.listaProd[idx].produto.Inativo) { idx += 1; }
                try
                {
                    // idx skips the products left out of it_produtos, so the tax values land on
                    // the product that each entry was built from.
                    if (!bsPdv.VendaPdv.listaProd[idx].Inativo)
                    {
                        bsPdv.VendaPdv.listaProd[idx].VlrTotalTributos = item.VlrTotalTributos;
                        bsPdv.VendaPdv.listaProd[idx].PercTotalTributos = item.PercTotalTributos;
                        decimal valorAproxFederal = 0;
                        // The federal amount is the sum of the national and imported entries. The
                        // same variable is then reused for the state and municipal amounts, reset
                        // to 0 before each one.
                        var nacionalTributo = item.Tributos.FindAll(t => t.Tributo == EnmTributoIbpt.Federal_importado || t.Tributo == EnmTributoIbpt.Federal_nacional);
                        if (nacionalTributo != null)
                            valorAproxFederal = nacionalTributo.Sum(t => t.VlrTributo);
                        bsPdv.VendaPdv.listaProd[idx].VlrTotalTributosFed = valorAproxFederal;
                        var estadualTributo = item.Tributos.FirstOrDefault(t => t.Tributo == EnmTributoIbpt.Estadual);
                        valorAproxFederal = 0;
                        if (estadualTributo != null)
                            valorAproxFederal = estadualTributo.VlrTributo;
                        bsPdv.VendaPdv.listaProd[idx].VlrTotalTributosEst = valorAproxFederal;
                        var municipalTributo = item.Tributos.FirstOrDefault(t => t.Tributo == EnmTributoIbpt.Municipal);
                        valorAproxFederal = 0;
                        if (municipalTributo != null)
                            valorAproxFederal = municipalTributo.VlrTributo;
                        bsPdv.VendaPdv.listaProd[idx].VlrTotalTributosMun = valorAproxFederal;
                    }
                }
                catch
                {
                    // If copying fails for an item, all of that item's tax fields are zeroed, so
                    // it never keeps values from another product.
                    bsPdv.VendaPdv.listaProd[idx].VlrTotalTributos = 0;
                    bsPdv.VendaPdv.listaProd[idx].PercTotalTributos = 0;
                    bsPdv.VendaPdv.listaProd[idx].VlrTotalTributosFed = 0; ;
                    bsPdv.VendaPdv.listaProd[idx].VlrTotalTributosEst = 0;
                    bsPdv.VendaPdv.listaProd[idx].VlrTotalTributosMun = 0;
                }
                idx += 1;
            }

            #region Atribui na venda_cf
            // The sale-level totals come from the calculator's aggregates, not from summing the
            // per-item values assigned above.
            bsPdv.VendaPdv.vlr_total_tributos = md_calcImposto.VlrImpostoTotal;
            bsPdv.VendaPdv.vlr_total_tributos_fed = md_calcImposto.VlrImpostoFederal;
            bsPdv.VendaPdv.vlr_total_tributos_est = md_calcImposto.VlrImpostoEstadual;
            bsPdv.VendaPdv.vlr_total_tributos_mun = md_calcImposto.VlrImpostoMunicipal;
            bsPdv.VendaPdv.perc_total_tributos = md_calcImposto.PercImpostoTotal;
            #endregion
            vlrTotalImpostos = md_calcImposto.VlrImpostoTotal;
            msgIbpt.AddRange(md_calcImposto.Mensagem);
        }
        #endregion
        /// <summary>
        /// Returns one row per payment form and payment condition pair. Each row has the condition
        /// description and ids, the highest installment number of the condition, the form's fee,
        /// and the condition's surcharge and discount percentages. Rows are ordered by condition id
        /// (column 3), then by description.
        /// </summary>
        public static DataTable CarregaDtSimulacaoPgto()
        {
            string sql = "SELECT C.descricao,F.ID_FORMA_PGTO,C.ID_COND_PGTO, A.id_cond_pgto AS CODCOND, (SELECT MAX(num_parcela) " +
                            " FROM cad_cond_pgto_parcela WHERE id_cond_pgto = A.id_cond_pgto) AS QTDPARC, " +
                            " F.vlr_taxa_pgto AS TAXA, A.perc_acrescimo AS ACRESCIMO, A.perc_desconto AS DESCONTO " +
                            " FROM cad_forma_cond_pgto A " +
                            " INNER JOIN cad_cond_pgto C ON C.id_cond_pgto = A.id_cond_pgto " +
                            " INNER JOIN cad_forma_pgto F ON A.id_forma_pgto = F.id_forma_pgto " +
                            " ORDER BY 3, C.DESCRICAO";
            var table = bsPdv.dbLocal.GetDataTable(sql);

            return table;
        }

        /// <summary>
        /// Returns false, after showing a message, when a promotion card is active, the sale holds
        /// a promotion-card product and the chosen form is not the one with cartao_promocao = 1. A
        /// form of 0 or -99 is never rejected, and true is returned in every other case.
        /// </summary>
        public static bool VerificaFormaPgtoCartaoPromocao(int formaPgto)
        {
            //Se for o cartão promoção, força manter a venda no que está na forma de pagamento "Cartão"
            if (bsPdv.VendaPdv.cartaoPromocaoAtivo)
            {
                cad_forma_pgto formaPromocao = bsPdv.FormasPagto.Find(x => x.cartao_promocao == 1);
                int prodPromocao = bsPdv.VendaPdv.listaProd.FindIndex(x => x.produto.TipoCartaoPromocao);
                if (formaPromocao.id_forma_pgto != formaPgto && formaPgto != 0 && formaPgto != -99 && prodPromocao >= 0)
                {
                    bsPdv.ExibirTelaMsg(bsPdv.MSG_TITULO_PDV, new List<string> { "Forma de pagamento difere de 'Cartão Promoção', Selecione a Forma de pagamento correta ou cancele a venda!" });
                    if (bsPdv.Pdv.UsaTecladoReduzido) bsPdv.TECBLO.MsgVerifiqueTela();
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Validates a discount and stores the resulting value and percentage in param. vlrAplicado
        /// is a money amount when tipoAplicacao is Valor, and a percentage when it is Percentual or
        /// Pre. A discount of 0 clears both results and is accepted.
        /// </summary>
        public static bool ValidarDesconto(ParamPedeDesconto param, decimal vlrAplicado)
        {

            decimal vlrTotal = 0;
            if (vlrAplicado != 0)
            {
                bool resp = true;
                decimal vlrAplicadoReal = 0;
                decimal percAplicado = 0;
                if (param.tipoAplicacao == TipoAplicacao.Valor)
                {
                    vlrAplicadoReal = vlrAplicado;
                    // The percentage is taken relative to the item total, or for a coupon relative
                    // to the sale subtotal, falling back to param.vlrTotal while the subtotal is
                    // 0. Example: 5.00 on a subtotal of 50.00 gives 10%.
                    percAplicado = vlrAplicado * 100 / (param.localAplicacao == LocalAplicacao.Item ? param.vlrTotal : (bsPdv.VendaPdv.vlr_subtotal > 0 ? bsPdv.VendaPdv.vlr_subtotal : param.vlrTotal));
                    percAplicado = percAplicado.ToDecimal(param.qtdeCasasDecimais, param.rule);
                }
                else if (param.tipoAplicacao == TipoAplicacao.Percentual || param.tipoAplicacao == TipoAplicacao.Pre)
                {
                    percAplicado = vlrAplicado;
                    // The percentage is converted to money on param.vlrTotal and rounded to 2
                    // places. Example: 15% of 80.00 gives 12.00.
                    vlrAplicadoReal = vlrAplicado * param.vlrTotal / 100;
                    vlrAplicadoReal = vlrAplicadoReal.ToDecimal(2, param.rule);
                }

                string msg = null;

                #region Validação bruta
                // Se já tem pagamento vinculado a venda, valida pelo restante a pagar
                vlrTotal = bsPdv.VendaPdv.Valores.Pago > 0 ? bsPdv.VendaPdv.Valores.Restante : (param.vlrTotal);

                // The checks form one else-if chain, so the first rule that fails is the only one
                // reported. The maximum-percentage check is reached only when no earlier rule
                // failed.
                if (vlrAplicadoReal <= 0)
                {
                    if (param.tipoAplicacao == TipoAplicacao.Valor)
                        msg = "Desconto não permitido.\nO valor de desconto não pode ser igual a 0.";
                    else
                        msg = "Desconto não permitido.\nO percentual de desconto não pode resultar em valor igual a 0.";
                }
                else if (vlrAplicadoReal >= vlrTotal && param.localAplicacao == LocalAplicacao.Item)
                {
                    if (param.tipoAplicacao == TipoAplicacao.Valor)
                        msg = "Desconto não permitido.\nO valor de desconto não pode ser maior ou igual ao valor bruto do item.";
                    else
                        msg = "Desconto não permitido.\nO percentual de desconto não pode resultar em valor maior ou igual ao valor bruto do item.";
                }
                else if (vlrAplicadoReal > vlrTotal && bsPdv.VendaPdv.Valores.Pago > 0 && param.localAplicacao == LocalAplicacao.Cupom)
                {
                    if (param.tipoAplicacao == TipoAplicacao.Percentual || param.tipoAplicacao == TipoAplicacao.Pre)
                        msg = "Desconto não permitido.\nO percentual de desconto não pode resultar em valor maior que o valor a pagar.";
                    else if (param.tipoAplicacao == TipoAplicacao.Valor)
                        msg = "Desconto não permitido.\nO valor de desconto não pode ser maior que o valor a pagar.";
                }
                else if (vlrAplicadoReal >= vlrTotal && bsPdv.VendaPdv.Valores.Pago == 0 && param.localAplicacao == LocalAplicacao.Cupom)
                {
                    if (param.tipoAplicacao == TipoAplicacao.Percentual || param.tipoAplicacao == TipoAplicacao.Pre)
                        msg = "Desconto não permitido.\nO percentual de desconto não pode resultar em valor maior ou igual ao valor a pagar.";
                    else if (param.tipoAplicacao == TipoAplicacao.Valor)
                        msg = "Desconto não permitido.\nO valor de desconto não pode ser maior ou igual ao valor a pagar.";
                }
                #endregion

                #region Validação por percentual maximo permitido
                else if (percAplicado > param.PercDescMaxPermitido && param.PercDescMaxPermitido >= 0)
                {
                    // The base passed on is param.vlrTotal for a comanda or an item, and the sale
                    // subtotal for a coupon.
                    resp = DescontoMax((param.mensagem), percAplicado, param.PercDescMaxPermitido, param.qtdeCasasDecimais, vlrAplicadoReal, (param.comanda ? param.vlrTotal : (param.localAplicacao == LocalAplicacao.Item ? param.vlrTotal : bsPdv.VendaPdv.vlr_subtotal)));
                    if (!resp)
                    {
                        param.vlrDescontoAplicado = 0;
                        param.percDescontoAplicado = 0;
                        return false;
                    }
                }
                #endregion

                // Any rule message clears both applied values and returns false. This includes an
                // unrecognised tipoAplicacao, which leaves the value at 0 and fails the first
                // rule.
                if (!string.IsNullOrEmpty(msg))
                {
                    if (bsPdv.Pdv.UsaTecladoReduzido)
                    {
                        bsPdv.TECBLO.LimpaDisplay();
                        bsPdv.TECBLO.ExibirTexto(
                            "DESCONTO ULTRAPASSA O PERMITIDO.",
                            "INFORME OPERADOR. PRESSIONE <ESC>");
                    }
                    bsPdv.ExibirTelaMsg(bsPdv.MSG_TITULO_PDV, new List<string>() { msg });
                    param.vlrDescontoAplicado = 0;
                    param.percDescontoAplicado = 0;
                    resp = false;
                }
                else
                {
                    // Only an accepted discount stores the computed value and percentage for the
                    // caller to apply.
                    param.vlrDescontoAplicado = vlrAplicadoReal;
                    param.percDescontoAplicado = percAplicado;
                }

                return resp;
            }
            else
            {
                param.vlrDescontoAplicado = 0;
                param.percDescontoAplicado = 0;
                return true;
            }
        }

    }    
}
