/*
 * Prints the SAT electronic receipt extract on the dual printer and works out the SAT serial
 * identifier. ImpressaoCFe builds the header, item, total, payment and observation lines into
 * string lists and passes them in three chunks to MontaImpressao, which accumulates them in the
 * shared bsPdv.ListImpDual. It then appends the footer through ImprimeRodapeSAT and sends the
 * whole buffer to Imprimir. When printing fails and the operator asks to retry, it rebuilds and
 * resends everything. DeterminarNumSerieSAT relies on SdkSAT to decide whether the configured
 * serial gets a prefix.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;
using System.Windows;
using System.Windows.Media.Animation;
using System.Windows.Threading;
using System.Drawing.Printing;
using LayoutImpressao;
using Draberix.Sql_Assistant;
using Draberix.Framework.Handling;
using Draberix.Framework.Log;
using Draberix.Database;
using Draberix.Automacao.Dual;
using Draberix.Automacao.Leitor;
using Draberix.Automacao.ECF;
using Draberix.Automacao.Balanca;
using Prilalin.IntegracaoXml;

namespace PDV.BL
{
    public partial class FNC
    {
        #region CUPOM SAT

        /// <summary>
        /// Does nothing unless the PDV uses a dual printer. With resumido true the per-item block
        /// is left out and only totals, payments and observations are printed. Exceptions are
        /// logged and handed to TratarErro rather than rethrown, so the caller never sees a failed
        /// print.
        /// </summary>
        public static void ImpressaoCFe(Draberix.Automacao.SAT.InfoRetornoCuponsSAT infoAdicional, Boolean resumido)
        {
            try
            {
                if (bsPdv.Pdv.UsaDual)
                {
                    Boolean TemErroImp = false;
                    // Picks the small font width only when it exceeds 48 columns, and bMetade
                    // records that same choice. For example, FontePequena 64 gives 64-column
                    // lines; FontePequena 48 with FonteNormal 48 gives 48.
                    int TamLinhaDual = bsPdv.DUALBLO.It_ecnf.Configuracao.FontePequena > 48 ? bsPdv.DUALBLO.It_ecnf.Configuracao.FontePequena :
                                                                                              bsPdv.DUALBLO.It_ecnf.Configuracao.FonteNormal;
                    // Label/value rows split the line into a name part and a 13-column value part,
                    // so the two widths always add up to the full line width.
                    int TamStringValor = 13;
                    int TamStringNome = TamLinhaDual - 13;
                    Boolean temEspacoEntreItems = (bsPdv.Pdv.ItDual != "BMMP2500");
                    bool bMetade = bsPdv.DUALBLO.It_ecnf.Configuracao.FontePequena > 48;

                    // On 32-column printers the value part shrinks to 8 columns so that a
                    // 24-column label still fits.
                    if(TamLinhaDual == 32)
                    {
                        TamStringValor = 8;
                        TamStringNome = 24;                    
                    }
                    
                    // Every pass rebuilds the receipt from scratch. The loop repeats only when the
                    // operator confirms a retry after a print error.
                    do
                    {
                        if (bsPdv.Pdv.UsaTecladoReduzido)
                        {
                            bsPdv.TECBLO.ExibirTexto("Imprimindo documento...", "Aguarde");
                        }

                        if (!SetaFrmPagamentoDisplayTL_UI.IsNull())
                        {
                            SetaFrmPagamentoDisplayTL_UI("Imprimindo documento...");
                        }

                        RetornoDual retImp = new RetornoDual();
                        List<String> imp = new List<String>();

                        TemErroImp = false;

                        // This comparison ignores case. It adds two starred banner lines before
                        // the normal header so emulator output stands out.
                        if (bsPdv.Pdv.ItSAT.ToLower() == "emulador")
                        {
                            imp.Add("");
                            imp.Add(" CFE EMITIDO COM EMULADOR ".FillRL('*', TamLinhaDual));
                            imp.Add(" SEM VALIDADE FISCAL ".FillRL('*', TamLinhaDual));
                            imp.Add("");
                            imp.AddRange(CabecalhoNF(bMetade));
                        }
                        else
                        {
                            imp = CabecalhoNF(bMetade);
                        }

                        imp.Add(("Extrato No. " + infoAdicional.NumeroCFe).FillRL(' ', TamLinhaDual));
                        imp.Add("CUPOM FISCAL ELETRONICO - SAT".FillRL(' ', TamLinhaDual));
                        imp.Add("".FillRL('-', TamLinhaDual));

                        if (infoAdicional.CpfCnpjConsumidor.IsNotNullOrEmpty())
                        {
                            imp.Add("CPF/CNPJ do Consumidor: " + FormataCpfCnpj(infoAdicional.CpfCnpjConsumidor));
                            imp.Add("".FillRL('-', TamLinhaDual));
                        }

                        // The first loop below only measures column widths across every product.
                        // The second loop formats the lines, so all rows share the same column
                        // positions.
                        if (!resumido)
                        {
                            imp.Add("# | COD | DESC | QTD | UN | VL UN R$ |VL ITEM R$ ");
                            imp.Add("".FillRL('-', TamLinhaDual));

                            if (bsPdv.Pdv.ItDual == "BMMP4000" || bsPdv.Pdv.ItDual == "BMMP100") imp.Add("");

                            Int32 NumItem = 0;
                            Int32 TamNomeProd = TamLinhaDual;
                            Int32 TamCod = 0;
                            Int32 TamQtd = 0;
                            Int32 TamVlrUn = 0;
                            Int32 TamVlrItem = 0;
                            Int32 TamCampoProd = 0;
                            foreach (Produto prod in bsPdv.VendaPdv.listaProd)
                            {
                                // This overwrites the description stored on the sale's product
                                // object, so the cleaned text stays on the sale after printing.
                                prod.produto.DescricaoPDV = LimpaCaracteresEspeciais(prod.produto.DescricaoPDV);
                                if (prod.produto.CodBarra.Length > TamCod)
                                {
                                    TamCod = prod.produto.CodBarra.Length + 1;
                                }

                                if (prod.produto.QtdeVenda.ToDecimalFormat(bsPdv.SYS_NUM_DEC_QTDE).Length > TamQtd)
                                {
                                    TamQtd = prod.produto.QtdeVenda.ToDecimalFormat(bsPdv.SYS_NUM_DEC_QTDE).Length;
                                }
                                if (prod.produto.VlrPrecoVenda.ToDecimalFormat(bsPdv.SYS_NUM_DEC_VLR).Length > TamVlrUn)
                                {
                                    TamVlrUn = prod.produto.VlrPrecoVenda.ToDecimalFormat(bsPdv.SYS_NUM_DEC_VLR).Length;
                                }

                                if (prod.produto.VlrBruto.ToDecimalFormat(2).Length > TamVlrItem)
                                {
                                    TamVlrItem = prod.produto.VlrBruto.ToDecimalFormat(2).Length;
                                }
                                // Fixed overhead is 2 separator spaces, 4 characters for the "x"
                                // plus unit, and 4 for the item number and its space. With a 48
                                // line, TamCod 14, TamQtd 5, TamVlrUn 5 and TamVlrItem 5, the name
                                // column gets 48-39=9.
                                if (TamLinhaDual - (TamCod + TamQtd + TamVlrUn + 2 + TamVlrItem + 4 + 4) < TamNomeProd)
                                {
                                    TamNomeProd = TamLinhaDual - (TamCod + TamQtd + TamVlrUn + 2 + TamVlrItem + 4 + 4);
                                }
                                // A positive TamMinDescricaoItem sets a floor on the name width,
                                // which can push the row past the line width. A zero floor uses
                                // the current product's full description length instead.
                                if (TamNomeProd < bsPdv.Parametros.TamMinDescricaoItem)
                                {
                                    if (bsPdv.Parametros.TamMinDescricaoItem > 0)
                                    {
                                        TamNomeProd = bsPdv.Parametros.TamMinDescricaoItem;
                                    }
                                    else
                                    {
                                        TamNomeProd = prod.produto.DescricaoPDV.Length;
                                    }
                                }
                            }
                            // This is the total width of a single-line item row. It is compared
                            // with the line width to choose between one-line and two-line layouts.
                            TamCampoProd = TamNomeProd + TamCod + TamQtd + TamVlrUn + 2 + TamVlrItem + 4 + 4;
                            foreach (Produto prod in bsPdv.VendaPdv.listaProd)
                            {
                                // Inactive items are skipped, and fee items are skipped when their
                                // fee value is zero. NumItem counts only the rows actually
                                // printed.
                                if (!prod.Inativo && (!prod.prodTaxa || (prod.prodTaxa && prod.vlrProdTaxa > 0)))
                                {
                                    NumItem++;
                                    // Using the earlier example with a minimum description of 12,
                                    // TamCampoProd is 12+39=51, which exceeds 48. Every item then
                                    // uses the two-line layout below.
                                    if (TamCampoProd <= TamLinhaDual)
                                    {
                                        imp.Add(NumItem.ToString("000") + " " +
                                                prod.produto.CodBarra.FillToRight(' ', TamCod) +
                                                prod.produto.DescricaoPDV.FillToRight(' ', TamNomeProd) + " " +
                                                prod.produto.QtdeVenda.ToDecimalFormat(bsPdv.SYS_NUM_DEC_QTDE).FillToLeft(' ', TamQtd) +
                                                "x" + prod.produto.UndVenda + " " +
                                                (prod.prodTaxa ? prod.vlrProdTaxa.ToDecimalFormat(2).FillToLeft(' ', TamVlrUn) :
                                                                 prod.produto.VlrPrecoVenda.ToDecimalFormat(bsPdv.SYS_NUM_DEC_VLR).FillToLeft(' ', TamVlrUn)
                                                ) + " " +
                                                (prod.prodTaxa ? prod.vlrProdTaxa.ToDecimalFormat(2).FillToLeft(' ', TamVlrItem) :
                                                                 prod.produto.VlrBruto.ToDecimalFormat(2).FillToLeft(' ', TamVlrItem))
                                                );
                                    }
                                    else
                                    {
                                        imp.Add(NumItem.ToString("000") + " " +
                                                prod.produto.CodBarra.FillToRight(' ', TamCod) +
                                                prod.produto.DescricaoPDV.FillToRight(' ', TamNomeProd));
                                        // Leading spaces right-align quantity, unit and values at
                                        // the line end. The 4 covers "x", a unit code assumed to
                                        // be two characters, and a space; the 1 is the space
                                        // before the item value.
                                        imp.Add("".FillToLeft(' ', TamLinhaDual - TamQtd - 4 - TamVlrUn - 1 - TamVlrItem) +
                                                prod.produto.QtdeVenda.ToDecimalFormat(bsPdv.SYS_NUM_DEC_QTDE).FillToLeft(' ', TamQtd) +
                                                "x" + prod.produto.UndVenda + " " +
                                                (prod.prodTaxa ? prod.vlrProdTaxa.ToDecimalFormat(2).FillToLeft(' ', TamVlrUn) :
                                                                prod.produto.VlrPrecoVenda.ToDecimalFormat(bsPdv.SYS_NUM_DEC_VLR).FillToLeft(' ', TamVlrUn)
                                                ) + " " +
                                                (prod.prodTaxa ? prod.vlrProdTaxa.ToDecimalFormat(2).FillToLeft(' ', TamVlrItem) :
                                                                 prod.produto.VlrBruto.ToDecimalFormat(2).FillToLeft(' ', TamVlrItem))
                                                );
                                    }

                                    if (!String.IsNullOrWhiteSpace(prod.ObsItemVenda))
                                    {
                                        // The width passed is the full label-plus-value width:
                                        // TamLinhaDual, or 32 on the narrow printers.
                                        ImprimeComplementos(prod.ObsItemVenda, prod.produto.QtdeVenda, ref imp, TamStringNome + TamStringValor);
                                    }

                                    if (prod.VlrDesconto > decimal.Zero)
                                    {
                                        imp.Add("desconto sobre item".FillToRight(' ', TamStringNome) +
                                                ("- " + prod.VlrDesconto.ToDecimalFormat(2)).FillToLeft(' ', TamStringValor)
                                               );
                                    }
                                    if (prod.VlrAcrescimo > decimal.Zero)
                                    {
                                        imp.Add("acrescimo sobre item".FillToRight(' ', TamStringNome) +
                                                ("+ " + prod.VlrAcrescimo.ToDecimalFormat(2)).FillToLeft(' ', TamStringValor)
                                               );
                                    }
                                }
                            }
                        }

                        imp.Add("Total bruto de itens".FillToRight(' ', TamStringNome) +
                                infoAdicional.ArquivoRetorno.TotalItens.ToDecimalFormat(2)
                                .FillToLeft(' ', TamStringValor));

                        // Only one of these lines is printed. Acréscimo wins over desconto when
                        // both are positive, and both are printed without fixed decimal
                        // formatting.
                        if (infoAdicional.ArquivoRetorno.Acrescimo > 0)
                            imp.Add("Total de descontos/acrescimos sobre item".FillToRight(' ', TamStringNome) + (" + " + infoAdicional.ArquivoRetorno.Acrescimo.ToString()).FillToLeft(' ', TamStringValor));
                        else if (infoAdicional.ArquivoRetorno.Desconto > 0)
                            imp.Add("Total de descontos/acrescimos sobre item".FillToRight(' ', TamStringNome) + (" - " + infoAdicional.ArquivoRetorno.Desconto.ToString()).FillToLeft(' ', TamStringValor));

                        // The same precedence applies to subtotal adjustments: the AcrescimoRateio
                        // line suppresses the DecontoRateio line.
                        if (infoAdicional.ArquivoRetorno.AcrescimoRateio > 0)
                        {
                            imp.Add("Acréscimo sobre subtotal".FillToRight(' ', TamStringNome) +
                                    infoAdicional.ArquivoRetorno.AcrescimoRateio.ToDecimalFormat(2).FillToLeft(' ', TamStringValor));
                        }
                        else if (infoAdicional.ArquivoRetorno.DecontoRateio > 0)
                        {
                            imp.Add("Desconto sobre subtotal".FillToRight(' ', TamStringNome) +
                                    infoAdicional.ArquivoRetorno.DecontoRateio.ToDecimalFormat(2).FillToLeft(' ', TamStringValor));
                        }

                        // The first chunk, up to the totals, is appended to the shared buffer. The
                        // three MontaImpressao calls differ only in their boolean flags, and the
                        // TOTAL line is sent on its own with the second flag set.
                        bsPdv.ListImpDual = MontaImpressao(bsPdv.ListImpDual, imp, false, false, bMetade, false);

                        imp = new List<string>();
                        if (temEspacoEntreItems)
                        {
                            imp.Add(" ");
                        }

                        imp.Add("TOTAL R$".FillToRight(' ', TamStringNome) +
                                infoAdicional.ArquivoRetorno.TotalCFe.ToDecimalFormat(2)
                                .FillToLeft(' ', TamStringValor));

                        bsPdv.ListImpDual = MontaImpressao(bsPdv.ListImpDual, imp, false, true, bMetade, false);

                        // The change given back is summed over all payment forms so it can be
                        // repeated on the separate password slip.
                        decimal TotalTroco = 0;
                        imp = new List<string>();

                        foreach (Draberix.Automacao.SAT.PagamentoRetornoSAT forma in infoAdicional.ArquivoRetorno.FormasPgto)
                        {
                            // An embedded newline separates payment forms visually, except on the
                            // printer model for which temEspacoEntreItems is false.
                            string espComplem = (temEspacoEntreItems) ? "\n" : "";

                            imp.Add(espComplem + forma.Descricao.FillToRight(' ', TamStringNome) +
                                    forma.VlrForma.ToDecimalFormat(2)
                                    .FillToLeft(' ', TamStringValor));

                            if (forma.Troco > 0)
                            {
                                imp.Add("Troco".FillToRight(' ', TamStringNome) +
                                        forma.Troco.ToDecimalFormat(2)
                                        .FillToLeft(' ', TamStringValor));
                                TotalTroco = TotalTroco + forma.Troco;
                            }
                        }
                        
                        if (infoAdicional.ArquivoRetorno.InfoFisco.IsNotNullOrEmpty())
                        {
                            imp.Add(infoAdicional.ArquivoRetorno.InfoFisco);
                        }

                        imp.Add("".FillRL('-', TamLinhaDual));

                        // The heading appears only if at least one of these three texts exists.
                        // Seller observations are printed only under this heading, never by
                        // themselves.
                        if (bsPdv.Parametros.MsgAdicionalSAT.IsNotNullOrEmpty() ||
                            bsPdv.VendaPdv.ObservacaoCupom.IsNotNullOrEmpty() ||
                            bsPdv.VendaPdv.ObservacaoPromocao.IsNotNullOrEmpty())
                        {
                            imp.Add("OBSERVACOES CONTRIBUINTE");

                            if (bsPdv.VendaPdv.ObservacaoCupomVendedores?.Count > 0)
                            {
                                foreach (String Msg in bsPdv.VendaPdv.ObservacaoCupomVendedores)
                                {
                                    imp.Add(Msg);
                                }
                            }

                            if (bsPdv.VendaPdv.ObservacaoCupom.IsNotNullOrEmpty())
                            {
                                // When "senha:" appears, the observation is split after a prefix
                                // whose length comes from the configured digit counts plus 7. For
                                // example, with 4 password digits and 2 PDV digits the first line
                                // holds 13 characters and the second line the rest.
                                int posSenha = bsPdv.VendaPdv.ObservacaoCupom.Trim().IndexOf("senha:");
                                int TamMsgSenha = bsPdv.Parametros.SenhaNumeroDigitosSenha + bsPdv.Parametros.SenhaNumeroDigitosPDV + 7;

                                if (posSenha > -1)
                                {
                                    imp.Add(bsPdv.VendaPdv.ObservacaoCupom.Trim().Substring(0, TamMsgSenha));
                                    imp.Add(bsPdv.VendaPdv.ObservacaoCupom.Trim().Substring(TamMsgSenha));
                                }
                                else
                                {
                                    if (bsPdv.VendaPdv.ObservacaoCupom.Trim().IsNotNullOrEmpty()) imp.Add(bsPdv.VendaPdv.ObservacaoCupom.Trim());
                                }
                            }

                            if (bsPdv.Parametros.MsgAdicionalSAT.IsNotNullOrEmpty()) imp.Add(LimpaCaracteresEspeciais(bsPdv.Parametros.MsgAdicionalSAT));

                            if (bsPdv.VendaPdv.ObservacaoPromocao.IsNotNullOrEmpty())
                            {
                                AdicionaObservacaoPromocaoPagueXleveY(ref imp, TamLinhaDual);
                            }

                        }

                        // The tax-transparency lines are added on every receipt, whether or not
                        // observations exist.
                        imp.AddRange(bsPdv.VendaPdv.mensagemOlhoNoImposto);
                        imp.Add("(conforme Lei Fed. 12.741/2012)");
                        imp.Add("".FillRL('-', TamLinhaDual));

                        // The last body chunk is sent with the first flag set. The SAT footer is
                        // then appended by ImprimeRodapeSAT before anything is printed.
                        bsPdv.ListImpDual = MontaImpressao(bsPdv.ListImpDual, imp, true, false, bMetade, false);

                        ImprimeRodapeSAT(infoAdicional, true);

						// These model and brand codes skip the main Imprimir call. For them retImp
						// keeps its freshly constructed value, and the success test below depends
						// on the second list of codes.
						if (bsPdv.Pdv.ItDual != "DRGEN"
							&& bsPdv.Pdv.MarcaDual != "BEMATECH"
							&& bsPdv.Pdv.ItDual != "EMULADOR"
							&& bsPdv.Pdv.MarcaDual != "TANCA650"
							&& bsPdv.Pdv.MarcaDual != "ESCPOS"
							&& bsPdv.Pdv.MarcaDual != "BEMATECHESCPOS")
						{
							retImp = Imprimir(bsPdv.ListImpDual, true);
						}

                        // A return code of 1 means success. The listed models are treated as
                        // successful regardless of retImp, and a failure on any other model opens
                        // the retry prompt.
                        if (retImp.Retorno.Codigo == 1 || (bsPdv.Pdv.ItDual == "DRGEN" ||
                                                           bsPdv.Pdv.MarcaDual == "BEMATECH" ||
                                                           bsPdv.Pdv.ItDual == "EMULADOR" ||
                                                           bsPdv.Pdv.ItDual == "TC825" ||
                                                           bsPdv.Pdv.ItDual == "TC650" ||
                                                           bsPdv.Pdv.ItDual == "ESCPOS" ||
                                                           bsPdv.Pdv.ItDual == "BMMP4200"))
                        {
                            // This uses Contains("senha") while the split below needs "senha:". An
                            // observation mentioning "senha" without a colon is printed whole on
                            // the slip.
                            if (bsPdv.VendaPdv.ObservacaoCupom != null && bsPdv.VendaPdv.ObservacaoCupom.Trim().Contains("senha"))
                            {
                                // The extra slip repeats the change and the password text. Its
                                // separator uses the normal font width, not TamLinhaDual.
                                List<string> impAuxiliar = new List<string>();

                                if (TotalTroco > 0)
                                {
                                    impAuxiliar.Add("Troco: " + TotalTroco.ToDecimalFormat(2));
                                    impAuxiliar.Add("".FillRL('-', bsPdv.DUALBLO.It_ecnf.Configuracao.FonteNormal));
                                }

                                int posSenha = bsPdv.VendaPdv.ObservacaoCupom.Trim().IndexOf("senha:");
                                int TamMsgSenha = bsPdv.Parametros.SenhaNumeroDigitosSenha + bsPdv.Parametros.SenhaNumeroDigitosPDV + 7;

                                if (posSenha > -1)
                                {
                                    impAuxiliar.Add(bsPdv.VendaPdv.ObservacaoCupom.Trim().Substring(0, TamMsgSenha));
                                    impAuxiliar.Add(bsPdv.VendaPdv.ObservacaoCupom.Trim().Substring(TamMsgSenha));
                                }
                                else
                                {
                                    if (bsPdv.VendaPdv.ObservacaoCupom.Trim().IsNotNullOrEmpty()) impAuxiliar.Add(bsPdv.VendaPdv.ObservacaoCupom.Trim());
                                }

                                impAuxiliar.AddRange(RodapeGeralNF("", false));

                                Boolean isSWEDA = bsPdv.Pdv.MarcaDual.ToUpper() == "SWEDA";

                                // Here the brand check takes the place of bMetade as the fifth
                                // argument. The lines pass through AvancoLinhasDual first, and the
                                // last flag is true only for this slip.
                                bsPdv.ListImpDual = MontaImpressao(bsPdv.ListImpDual, AvancoLinhasDual(impAuxiliar), true, false, isSWEDA, true);

                                // A failure on this second print is not checked, so it does not
                                // trigger the retry prompt.
                                retImp = Imprimir(bsPdv.ListImpDual, true);
                            }
                        }
                        else
                        {
                            // On the reduced keyboard a confirmation message is shown before the
                            // on-screen question.
                            if (bsPdv.Pdv.UsaTecladoReduzido)
                            {
                                bsPdv.TECBLO.MsgConfirmacao();
                            }

                            // Answering yes sets TemErroImp, which sends control back to the top
                            // of the loop to rebuild and reprint the whole receipt. Answering no
                            // ends the loop without printing.
                            if (bsPdv.ExibirTelaPergunta(bsPdv.MSG_TITULO_PDV, "Erro de impressão" + Environment.NewLine + "Tentar novamente?", true))
                            {
                                TemErroImp = true;
                            }
                        }
                    }
                    while (TemErroImp);
                }
            }
            catch (Exception e)
            {
                FNC.GravaLogInfo(e.ToString());
                FNC.TratarErro(e);
            }
        }

        #endregion

        #region SAT

        /// <summary>
        /// Returns the identifier used for the SAT device, derived from the PDV configuration.
        /// </summary>
        public static string DeterminarNumSerieSAT()
        {
            // SdkSAT is evaluated even when the emulator branch is taken, but its result matters
            // only in the other two branches.
            Boolean utilizaSDK = SdkSAT();
            string numSerieSAT = "";

            // This comparison is case-sensitive, unlike the lowercase check in ImpressaoCFe. On a
            // match the returned value is ItSAT itself.
            if (bsPdv.Pdv.ItSAT == "Emulador")
            {
                numSerieSAT = bsPdv.Pdv.ItSAT;
            }
            else if (utilizaSDK)
            {
                // The trimmed serial gets an "SDK" prefix; for example, " 123 " becomes "SDK123".
                numSerieSAT = "SDK" + bsPdv.Pdv.NumSerieSat.AsString().Trim();
            }
            else
            {
                numSerieSAT = bsPdv.Pdv.NumSerieSat.AsString().Trim();
            }

            return numSerieSAT;
        }

        /// <summary>
        /// Returns true only when the company's CNPJ, after LimpaCPFCNPJ normalizes it, equals one
        /// of the eight fixed values below.
        /// </summary>
        public static Boolean SdkSAT()
        {
            // The digits-only form is compared, so formatting characters in the stored CNPJ do not
            // affect the match.
            string cnpj = LimpaCPFCNPJ(bsPdv.Empresa.Cnpj);

            Boolean isSDK = cnpj == "45170289000125" || cnpj == "61099008000141" ||
                             cnpj == "88979042000167" || cnpj == "08723218000186" ||
                             cnpj == "14200166000166" || cnpj == "82373077000171" ||
                             cnpj == "05761098000113" || cnpj == "10261693000120";


            // Any other CNPJ returns false, and DeterminarNumSerieSAT then uses the plain trimmed
            // serial.
            return isSDK;
        }

        #endregion
    }
}
