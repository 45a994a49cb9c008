/*
 * Drives a fiscal printer through ElginFramework for the sale receipt and the non-fiscal receipt.
 * It covers item adjustment and cancellation, totalization, payment, closing, consumer
 * identification, whole-receipt cancellation, an extra copy, and opening, receiving and cancelling
 * non-fiscal items. Each public method calls ECF.EstruturaPastas(true, "Elgin") first and
 * ECF.EstruturaPastas(false, "Elgin") last. In between it runs validators that turn numbers into
 * the driver's strings, makes the driver call, and hands the integer result to TrataRetorno to
 * build a RetornoIF. When errors come back and none carries code 258, most methods query a printer
 * status and may return that converted status instead. Exceptions become message 0 plus message 2
 * wrapping the exception, and several methods then swap a specific first error code for another
 * message.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Draberix.Automacao.ECF.Elgin.Drivers;
using Draberix.Framework.Core;

namespace Draberix.Automacao.ECF.Elgin
{
    public partial class ElginEcf : ECF, IECF
    {

        /// <summary>
        /// Applies a discount or surcharge to sold item numItem. RetornaSimboloDescAcres turns iad
        /// into a two-letter symbol: "D%" or "D$" is sent as a discount, and any other symbol is
        /// sent as a surcharge.
        /// </summary>
        public RetornoIF LancaDescAcresItemCupomFiscal(int numItem, IAD_IF iad, decimal vlrDescAcres)
        {
            RetornoIF retorno = new RetornoIF();
            // Default result is message -1. Every path below replaces it with a validator or
            // TrataRetorno result, or on exception overwrites Retorno and appends to its Erros.
            retorno.Retorno = RetornoIF.RetornaMensagem(-1);
            int retornoDriver = 0;
            string numIt;
            decimal vlrSubTotalCupom;
            string desconto;
            string sinal;
            RetornoIF retornoST;
            try
            {
                ECF.EstruturaPastas(true, "Elgin");

                numIt = numItem.AsString();
                sinal = RetornaSimboloDescAcres(iad);
                LeVlrSubTotalCupomFiscal(out vlrSubTotalCupom);

                ECF.EstruturaPastas(true, "Elgin");

                // ValidaDescAcres formats vlrDescAcres into desconto according to the symbol. Only
                // code 1 lets the driver be called, so a failed validation is returned as is.
                retorno = ValidaDescAcres(vlrDescAcres, sinal, out desconto);

                if (retorno.Retorno.Codigo == 1)
                {
                    if (sinal.Equals("D%") || sinal.Equals("D$"))
                    {
                        // Strips the 'D' so the driver gets the type alone as a separate argument,
                        // e.g. "D%" becomes " %" and then "%" after Trim.
                        sinal = sinal.Replace('D', ' ').Trim();
                        retornoDriver = ElginFramework.Elgin_AcrescimoDescontoItemMFD(numIt, "D", sinal, desconto);
                    }
                    else
                    {
                        // Same stripping for surcharges, e.g. "A$" becomes "$", which is passed
                        // with "A" as the operation.
                        sinal = sinal.Replace('A', ' ').Trim();
                        retornoDriver = ElginFramework.Elgin_AcrescimoDescontoItemMFD(numIt, "A", sinal, desconto);
                    }

                    // TrataRetorno builds a new RetornoIF from the driver's integer and replaces
                    // the validator's result.
                    TrataRetorno(retornoDriver, out retorno);

                    // Fallback used across this class: if errors exist and none has code 258,
                    // status 27 is read, and unless it answers 283 the converted status replaces
                    // the driver's error result.
                    if (retorno.Erros.Count > 0)
                    {
                        if (!retorno.Erros.Exists(e => e.Codigo == 258))
                        {
                            retornoST = RetornaStatus(27);

                            if (retornoST.Retorno.Codigo != 283)
                            {
                                retorno = ConverteRetornoStatusEmRetornoPadrao(retornoST);
                            }
                        }
                    }
                }

            }
            catch (Exception ex)
            {
                // Only Retorno is overwritten and one error appended, so errors already in
                // whichever object was last assigned stay in the list ahead of message 2.
                retorno.Retorno = RetornoIF.RetornaMensagem(0);
                retorno.Erros.Add(RetornoIF.RetornaMensagem(2, ex));
            }

            // RemoveRange drops the first error and Add appends the replacement at the end. For
            // example, errors [400, X] become [X, 127].
            if (retorno.Retorno.Codigo == 0)
            {
                if (retorno.Erros[0].Codigo == 400)
                {
                    retorno.Retorno = RetornoIF.RetornaMensagem(0);
                    retorno.Erros.RemoveRange(0, 1);
                    retorno.Erros.Add(RetornoIF.RetornaMensagem(127));
                }
            }

            // Runs after the try/catch, so the closing call happens whether the driver succeeded,
            // failed or threw.
            ECF.EstruturaPastas(false, "Elgin");
            return retorno;
        }

        /// <summary>
        /// Cancels sold item numItem through Elgin_CancelaItemGenerico, passing the number as a
        /// string.
        /// </summary>
        public RetornoIF CancelaItemCupomFiscal(int numItem)
        {
            RetornoIF retorno = new RetornoIF();
            retorno.Retorno = RetornoIF.RetornaMensagem(-1);
            int retornoDriver = 0;
            string numIt;
            RetornoIF retornoST;
            try
            {
                ECF.EstruturaPastas(true, "Elgin");

                numIt = numItem.AsString();

                // Forces code 1 so the driver block below runs with no validation step before it.
                retorno.Retorno.Codigo = 1;

                if (retorno.Retorno.Codigo == 1)
                {
                    retornoDriver = ElginFramework.Elgin_CancelaItemGenerico(numIt);

                    TrataRetorno(retornoDriver, out retorno);

                    if (retorno.Erros.Count > 0)
                    {
                        if (!retorno.Erros.Exists(e => e.Codigo == 258))
                        {
                            retornoST = RetornaStatus(27);

                            if (retornoST.Retorno.Codigo != 283)
                            {
                                retorno = ConverteRetornoStatusEmRetornoPadrao(retornoST);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                retorno.Retorno = RetornoIF.RetornaMensagem(0);
                retorno.Erros.Add(RetornoIF.RetornaMensagem(2, ex));
            }

            if (retorno.Retorno.Codigo == 0)
            {
                // A failure whose first error is 166 is reported as message 137, appended after
                // any remaining errors.
                if (retorno.Erros[0].Codigo == 166)
                {
                    retorno.Erros.RemoveRange(0, 1);
                    retorno.Retorno = RetornoIF.RetornaMensagem(0);
                    retorno.Erros.Add(RetornoIF.RetornaMensagem(137));
                }
            }
            ECF.EstruturaPastas(false, "Elgin");

            return retorno;
        }

        /// <summary>
        /// Shares the adjustment-cancel routine, with false selecting the discount side.
        /// </summary>
        public RetornoIF CancelaDescontoItemCupomFiscal(int numItem)
        {
            return CancelaAcrescimoDescontoItemCupomFiscal(numItem, false);
        }

        /// <summary>
        /// Same routine with true selecting the surcharge side.
        /// </summary>
        public RetornoIF CancelaAcrescimoItemCupomFiscal(int numItem)
        {
            return CancelaAcrescimoDescontoItemCupomFiscal(numItem, true);
        }

        /// <summary>
        /// Starts closing the receipt with an optional surcharge or discount on the total, sending
        /// at most one of the two to the driver.
        /// </summary>
        public RetornoIF TotalizaCupomFiscal(decimal vlrAcres, decimal vlrDesc)
        {
            RetornoIF retorno = new RetornoIF();
            retorno.Retorno = RetornoIF.RetornaMensagem(-1);

            int retornoDriver = 0;

            // Fourteen blank characters are passed as the value when no adjustment is applied.
            string desconto = new string(' ', 14);
            RetornoIF retornoST;

            string total;
            RetornoIF retornoST3;
            try
            {
                ECF.EstruturaPastas(true, "Elgin");
                // && binds tighter than ||, so this reads (both zero) or (both equal). Equal
                // non-zero values cancel out: surcharge 5 and discount 5 totalize with no
                // adjustment.
                if (vlrAcres == decimal.Zero && vlrDesc == decimal.Zero || vlrAcres == vlrDesc)
                {
                    vlrDesc = 0;
                    vlrAcres = 0;

                    // Empty operation, "$" type and the blank value start closing without an
                    // adjustment.
                    retornoDriver = ElginFramework.Elgin_IniciaFechamentoCupom("", "$", desconto);

                    TrataRetorno(retornoDriver, out retorno);

                    if (retorno.Erros.Count > 0)
                    {
                        if (!retorno.Erros.Exists(e => e.Codigo == 258))
                        {
                            retornoST = RetornaStatus(27);

                            if (retornoST.Retorno.Codigo != 283)
                            {
                                retorno = ConverteRetornoStatusEmRetornoPadrao(retornoST);
                            }
                        }
                    }
                }
                else
                {
                    // When both values are positive they are netted into one. Surcharge 10 and
                    // discount 3 leave a surcharge of 7 and a discount of 0; with only one
                    // positive value nothing changes here.
                    if (vlrDesc > 0 && vlrAcres > 0)
                    {
                        if (vlrAcres > vlrDesc)
                        {
                            vlrAcres = vlrAcres - vlrDesc;
                            vlrDesc = 0;
                        }
                        else if (vlrDesc > vlrAcres)
                        {
                            vlrDesc = vlrDesc - vlrAcres;
                            vlrAcres = 0;
                        }
                    }

                    // LeMoeda fills a 50-character buffer passed by ref. The first 11 characters
                    // are removed, and NULs are turned into spaces and trimmed off before parsing.
                    total = new string(' ', 50);
                    retornoDriver = ElginFramework.Elgin_ExecutaLeitura("LeMoeda", "NomeDadoMonetario=\"TotalDocBruto\"", ref total);
                    total = total.Remove(0, 11).Replace('\0', ' ').Trim();

                    // Rejects an adjustment equal to or larger than the gross total, using the
                    // netted values. For example, total 20.00 with discount 20.00 yields error 157
                    // without calling the driver.
                    if (total.ToDecimal() <= vlrAcres || total.ToDecimal() <= vlrDesc)
                    {
                        retorno.Erros.Add(RetornoIF.RetornaMensagem(157));
                        retorno.Retorno = RetornoIF.RetornaMensagem(0);
                    }
                    else
                    {
                        // A non-zero surcharge after netting wins; otherwise the discount is sent,
                        // even when both ended up zero through negative inputs.
                        if (vlrAcres != decimal.Zero)
                        {
                            // Surcharge validation uses symbol "A$". Only the discount branch
                            // below applies the status fallback after the driver call.
                            retorno = ValidaDescAcres(vlrAcres, "A$", out desconto);
                            if (retorno.Retorno.Codigo == 1)
                            {
                                retornoDriver = ElginFramework.Elgin_IniciaFechamentoCupom("A", "$", desconto);

                                TrataRetorno(retornoDriver, out retorno);
                            }
                        }
                        else
                        {
                            // Discount validation is given the symbol "D", while the driver still
                            // receives "$" as the type.
                            retorno = ValidaDescAcres(vlrDesc, "D", out desconto);

                            if (retorno.Retorno.Codigo == 1)
                            {
                                retornoDriver = ElginFramework.Elgin_IniciaFechamentoCupom("D", "$", desconto);

                                TrataRetorno(retornoDriver, out retorno);

                                if (retorno.Erros.Count > 0)
                                {
                                    if (!retorno.Erros.Exists(e => e.Codigo == 258))
                                    {
                                        retornoST3 = RetornaStatus(27);

                                        if (retornoST3.Retorno.Codigo != 283)
                                        {
                                            retorno = ConverteRetornoStatusEmRetornoPadrao(retornoST3);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                retorno.Retorno = RetornoIF.RetornaMensagem(0);
                retorno.Erros.Add(RetornoIF.RetornaMensagem(2, ex));
            }
            // Post-processing for failures: codes 371 and 156 are resolved by checking whether any
            // item has been sold.
            if (retorno.Retorno.Codigo == 0)
            {
                if (retorno.Erros[0].Codigo == 371 || retorno.Erros[0].Codigo == 156)
                {
                    string numItem;

                    numItem = new string(' ', 8);
                    // Elgin_UltimoItemVendido fills an 8-character buffer. If this call does not
                    // return 1, the first error is left unchanged.
                    retornoDriver = ElginFramework.Elgin_UltimoItemVendido(ref numItem);
                    if (retornoDriver == 1)
                    {
                        numItem = numItem.Replace('\0', ' ').Trim();
                        // "0" means no item has been sold, so the error becomes message 134. Any
                        // other item number becomes 127, and Retorno is left as it was.
                        if (numItem.Equals("0"))
                        {
                            retorno.Erros.RemoveRange(0, 1);
                            retorno.Retorno = RetornoIF.RetornaMensagem(0);
                            retorno.Erros.Add(RetornoIF.RetornaMensagem(134));
                        }
                        else
                        {
                            retorno.Erros.RemoveRange(0, 1);
                            retorno.Erros.Add(RetornoIF.RetornaMensagem(127));
                        }
                    }
                }
                else if (retorno.Erros[0].Codigo == 400)
                {
                    // Code 400 is replaced by 443, appended at the end of the list.
                    retorno.Erros.RemoveRange(0, 1);
                    retorno.Erros.Add(RetornoIF.RetornaMensagem(443));
                }
            }
            ECF.EstruturaPastas(false, "Elgin");
            return retorno;
        }

        /// <summary>
        /// Zero surcharge and zero discount take the plain totalization path with no adjustment.
        /// </summary>
        public RetornoIF TotalizaCupomFiscal()
        {
            return TotalizaCupomFiscal(decimal.Zero, decimal.Zero);
        }

        /// <summary>
        /// Registers a payment. ValidaFPGTO turns the index into the driver's payment-form string
        /// and ValidaValorPgto formats the amount; each must return code 1 before the next step
        /// runs.
        /// </summary>
        public RetornoIF EfetuaPagamentoCupomFiscal(int idxFpgto, decimal vlrFormaPagto, string msgAdicional)
        {
            RetornoIF retorno = new RetornoIF();
            retorno.Retorno = RetornoIF.RetornaMensagem(-1);

            int retornoDriver = 0;
            string idxFormaPgto;
            string valorPgto;
            RetornoIF retornoST;
            try
            {
                ECF.EstruturaPastas(true, "Elgin");

                retorno = ValidaFPGTO(idxFpgto, out idxFormaPgto);
                if (retorno.Retorno.Codigo == 1)
                {
                    retorno = ValidaValorPgto(vlrFormaPagto, out valorPgto);
                    if (retorno.Retorno.Codigo == 1)
                    {
                        // With a non-empty extra message, it is cut to 80 characters, passed
                        // through validaMsgAdicional by ref, accent-normalized and sent with the
                        // description variant. Null or empty messages use the plain call.
                        if (!string.IsNullOrEmpty(msgAdicional))
                        {
                            msgAdicional = StringFormatter.GetLeft(msgAdicional, 80);
                            validaMsgAdicional(ref msgAdicional);

                            // The payment-form string is upper-cased in both driver calls.
                            retornoDriver = ElginFramework.Elgin_EfetuaFormaPagamentoDescricaoForma(idxFormaPgto.ToUpper(), valorPgto, msgAdicional.NormalizeAccentedCharacters());
                        }
                        else
                        {
                            retornoDriver = ElginFramework.Elgin_EfetuaFormaPagamento(idxFormaPgto.ToUpper(), valorPgto);
                        }

                        TrataRetorno(retornoDriver, out retorno);

                        if (retorno.Erros.Count > 0)
                        {
                            if (!retorno.Erros.Exists(e => e.Codigo == 258))
                            {
                                retornoST = RetornaStatus(27);

                                if (retornoST.Retorno.Codigo != 283)
                                {
                                    retorno = ConverteRetornoStatusEmRetornoPadrao(retornoST);
                                }
                            }
                        }
                    }
                }

            }
            catch (Exception ex)
            {
                retorno.Retorno = RetornoIF.RetornaMensagem(0);
                retorno.Erros.Add(RetornoIF.RetornaMensagem(2, ex));
            }

            // First error 400 becomes message 268 and 443 becomes 446. Both replacements are
            // appended after any other errors.
            if (retorno.Retorno.Codigo == 0)
            {
                if (retorno.Erros[0].Codigo == 400)
                {
                    retorno.Erros.RemoveRange(0, 1);
                    retorno.Retorno = RetornoIF.RetornaMensagem(0);
                    retorno.Erros.Add(RetornoIF.RetornaMensagem(268));
                }
                else if (retorno.Erros[0].Codigo == 443)
                {
                    retorno.Erros.RemoveRange(0, 1);
                    retorno.Retorno = RetornoIF.RetornaMensagem(0);
                    retorno.Erros.Add(RetornoIF.RetornaMensagem(446));
                }
            }

            ECF.EstruturaPastas(false, "Elgin");
            return retorno;
        }

        public RetornoIF EfetuaPagamentoCupomFiscal(int idxFpgto, decimal vlrFormaPagto)
        {
            // A null message selects the plain Elgin_EfetuaFormaPagamento path.
            return EfetuaPagamentoCupomFiscal(idxFpgto, vlrFormaPagto, null);
        }

        public RetornoIF EncerraCupomFiscal()
        {
            // Null promo lines make the closing print only the two fixed footer lines.
            return EncerraCupomFiscal(null);
        }

        /// <summary>
        /// Finishes the receipt with promotional lines, then cuts the paper on success when the
        /// guillotine is enabled.
        /// </summary>
        public RetornoIF EncerraCupomFiscal(string[] msgPromo)
        {
            RetornoIF retorno = new RetornoIF();
            retorno.Retorno = RetornoIF.RetornaMensagem(-1);
            int retornoDriver = 0;
            List<string> Promo;
            int I;
            List<string> linhaLayOutPadrao;
            RetornoIF retornoST4;
            try
            {
                ECF.EstruturaPastas(true, "Elgin");

                if (msgPromo != null)
                {
                    Promo = new List<string>();

                    // Null entries are skipped. Lines over 48 characters are cut to 48 without
                    // accent normalization, while shorter lines are normalized and kept whole.
                    for (I = 0; I < msgPromo.Length; I++)
                    {
                        if (msgPromo[I] != null)
                        {
                            Promo.Add(msgPromo[I].Length > 48 ? msgPromo[I].Substring(0, 48) : msgPromo[I].NormalizeAccentedCharacters());
                        }
                    }

                    // Fewer than six lines get the two fixed footer lines appended. Five messages
                    // become seven lines, and six or more messages get no footer.
                    if (Promo.Count < 6)
                    {
                        Promo.Add("********** Exemplo Sistemas Comerciais *********");
                        Promo.Add("************** www.exemplo.example *************");
                    }

                    // Caps the list at seven lines. With nine lines, RemoveRange(7, 2) keeps the
                    // first seven.
                    if (Promo.Count > 7)
                    {
                        Promo.RemoveRange(7, Promo.Count - 7);
                    }

                    // All lines go to the driver as one string separated by "\n".
                    retornoDriver = ElginFramework.Elgin_TerminaFechamentoCupom(Promo.Join("\n"));
                }
                else
                {
                    // linha padrão de rodapé
                    linhaLayOutPadrao = new List<string>();
                    linhaLayOutPadrao.Add("********** Exemplo Sistemas Comerciais *********");
                    linhaLayOutPadrao.Add("************** www.exemplo.example *************");
                    // A non-null empty array reaches these same two lines through the branch
                    // above, since zero is under six.
                    retornoDriver = ElginFramework.Elgin_TerminaFechamentoCupom(linhaLayOutPadrao.Join("\n"));
                }

                TrataRetorno(retornoDriver, out retorno);
                if (retorno.Retorno.Codigo == 1)
                {
                    // The cut uses the configured mode in configuracao.corte and happens only
                    // after a successful closing, before any status fallback.
                    if (configuracao.GuilhotinaHabilitada) AcionaGuilhotina(configuracao.corte);

                    //estruturando as pastas
                    ECF.EstruturaPastas(true, "Elgin");

                }

                if (retorno.Erros.Count > 0)
                {
                    if (!retorno.Erros.Exists(e => e.Codigo == 258))
                    {
                        retornoST4 = RetornaStatus(27);

                        if (retornoST4.Retorno.Codigo != 283)
                        {
                            retorno = ConverteRetornoStatusEmRetornoPadrao(retornoST4);
                        }
                    }
                }

            }
            catch (Exception ex)
            {
                retorno.Retorno = RetornoIF.RetornaMensagem(0);
                retorno.Erros.Add(RetornoIF.RetornaMensagem(2, ex));
            }

            ECF.EstruturaPastas(false, "Elgin");
            return retorno;
        }

        /// <summary>
        /// Identifies the consumer on the open receipt. A null consumer sends null for all three
        /// fields.
        /// </summary>
        public RetornoIF IdentificaConsumidor(ConsumidorIF consumidor)
        {
            RetornoIF retorno = new RetornoIF();
            retorno.Retorno = RetornoIF.RetornaMensagem(-1);
            int retornoDriver = 0;
            string razaoSocial;
            string endereco;
            string cnpj;
            RetornoIF retornoST;
            try
            {
                ECF.EstruturaPastas(true, "Elgin");

                razaoSocial = null;
                endereco = null;
                cnpj = null;
                if (consumidor != null)
                {
                    // Fields are cut to 30, 79 and 20 characters with no accent normalization, and
                    // they are sent in the order document, name, address.
                    razaoSocial = StringFormatter.GetLeft(consumidor.RazaoSocial, 30);
                    endereco = StringFormatter.GetLeft(consumidor.Endereco, 79);
                    cnpj = StringFormatter.GetLeft(consumidor.CpfCnpj, 20);
                }
                retornoDriver = ElginFramework.Elgin_IdentificaConsumidor(cnpj, razaoSocial, endereco);

                TrataRetorno(retornoDriver, out retorno);

                if (retorno.Erros.Count > 0)
                {
                    if (!retorno.Erros.Exists(e => e.Codigo == 258))
                    {
                        // Two-level fallback: status 29 is used unless it answers 285. If it does,
                        // RetornaStatusCupomFiscal is used unless it answers 118.
                        retornoST = RetornaStatus(29);

                        if (retornoST.Retorno.Codigo != 285)
                        {
                            retorno = ConverteRetornoStatusEmRetornoPadrao(retornoST);
                        }
                        else
                        {
                            retornoST = RetornaStatusCupomFiscal();
                            if (retornoST.Retorno.Codigo != 118)
                            {
                                retorno = ConverteRetornoStatusEmRetornoPadrao(retornoST);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                retorno.Retorno = RetornoIF.RetornaMensagem(0);
                retorno.Erros.Add(RetornoIF.RetornaMensagem(2, ex));
            }

            ECF.EstruturaPastas(false, "Elgin");
            return retorno;
        }

        /// <summary>
        /// Cancels the whole receipt, but only when status 29 answers 285. Any other status is
        /// returned as the result instead.
        /// </summary>
        public RetornoIF CancelaCupomFiscal()
        {
            RetornoIF retorno = new RetornoIF();
            retorno.Retorno = RetornoIF.RetornaMensagem(-1);
            int retornoDriver = 0;
            RetornoIF retornoST;
            RetornoIF retornoST4;
            try
            {
                ECF.EstruturaPastas(true, "Elgin");

                retornoST = RetornaStatus(29);

                if (retornoST.Retorno.Codigo == 285)
                {
                    retornoDriver = ElginFramework.Elgin_CancelaCupom();
                    // Cut and folder step run only on driver success, before TrataRetorno builds
                    // the result.
                    if (retornoDriver == 1)
                    {
                        if (configuracao.GuilhotinaHabilitada) AcionaGuilhotina(configuracao.corte);

                        //estruturando as pastas
                        ECF.EstruturaPastas(true, "Elgin");
                    }

                    TrataRetorno(retornoDriver, out retorno);

                    if (retorno.Erros.Count > 0)
                    {
                        if (!retorno.Erros.Exists(e => e.Codigo == 258))
                        {
                            retornoST4 = RetornaStatus(27);

                            if (retornoST4.Retorno.Codigo != 283)
                            {
                                retorno = ConverteRetornoStatusEmRetornoPadrao(retornoST4);
                            }
                        }
                    }
                }
                else
                {
                    retorno = ConverteRetornoStatusEmRetornoPadrao(retornoST);

                    // When the status result's first error is 262, it is replaced by message 249,
                    // appended at the end.
                    if (retorno.Erros[0].Codigo == 262)
                    {
                        retorno.Erros.RemoveAt(0);
                        retorno.Erros.Add(RetornoIF.RetornaMensagem(249));
                    }
                }

            }
            catch (Exception ex)
            {
                retorno.Retorno = RetornoIF.RetornaMensagem(0);
                retorno.Erros.Add(RetornoIF.RetornaMensagem(2, ex));
            }

            if (retorno.Retorno.Codigo == 0)
            {
                // After either branch, a failure whose first error is 166 is reported as message
                // 162.
                if (retorno.Erros[0].Codigo == 166)
                {
                    retorno.Erros.RemoveRange(0, 1);
                    retorno.Retorno = RetornoIF.RetornaMensagem(0);
                    retorno.Erros.Add(RetornoIF.RetornaMensagem(162));
                }
            }
            ECF.EstruturaPastas(false, "Elgin");

            return retorno;
        }

        /// <summary>
        /// Prints an extra copy through Elgin_CupomAdicionalMFD and cuts the paper on success when
        /// the guillotine is enabled.
        /// </summary>
        public RetornoIF ImprimeCupomFiscalAdicional()
        {
            RetornoIF retorno = new RetornoIF();
            retorno.Retorno = RetornoIF.RetornaMensagem(-1);
            int retornoDriver = 0;
            RetornoIF retornoST;
            try
            {
                ECF.EstruturaPastas(true, "Elgin");
                retornoDriver = ElginFramework.Elgin_CupomAdicionalMFD();

                if (retornoDriver == 1)
                {
                    if (configuracao.GuilhotinaHabilitada) AcionaGuilhotina(configuracao.corte);

                    //estruturando as pastas
                    ECF.EstruturaPastas(true, "Elgin");
                }

                TrataRetorno(retornoDriver, out retorno);

                if (retorno.Erros.Count > 0)
                {
                    if (!retorno.Erros.Exists(e => e.Codigo == 258))
                    {
                        // Status 27 is used unless it answers 283. If it does, status 33 is
                        // checked and used unless it answers 322.
                        retornoST = RetornaStatus(27);

                        if (retornoST.Retorno.Codigo != 283)
                        {
                            retorno = ConverteRetornoStatusEmRetornoPadrao(retornoST);
                        }
                        else
                        {
                            retornoST = RetornaStatus(33);
                            if (retornoST.Retorno.Codigo != 322)
                            {
                                retorno = ConverteRetornoStatusEmRetornoPadrao(retornoST);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                retorno.Retorno = RetornoIF.RetornaMensagem(0);
                retorno.Erros.Add(RetornoIF.RetornaMensagem(2, ex));
            }

            if (retorno.Retorno.Codigo == 0)
            {
                // First error 443 becomes message 164, while Retorno keeps its failure message.
                if (retorno.Erros[0].Codigo == 443)
                {
                    retorno.Erros.RemoveRange(0, 1);
                    retorno.Erros.Add(RetornoIF.RetornaMensagem(164));
                }
            }
            ECF.EstruturaPastas(false, "Elgin");

            return retorno;
        }

        /// <summary>
        /// Opens a non-fiscal receipt and reports the COO read back from the printer. gnf is always
        /// returned as 0.
        /// </summary>
        public RetornoIF AbreCupomNaoFiscal(ConsumidorIF consumidor, out int gnf, out int coo)
        {
            RetornoIF retorno = new RetornoIF();
            retorno.Retorno = RetornoIF.RetornaMensagem(-1);
            int retornoDriver = 0;
            // Both out values are set first so every exit, including the exception path, returns 0
            // unless the COO is read.
            gnf = 0;
            coo = 0;
            StringBuilder coostr;
            StringBuilder totnaofiscal;
            RetornoIF retornoST;
            try
            {
                ECF.EstruturaPastas(true, "Elgin");

                if (consumidor != null)
                {
                    // These assignments write the truncated, accent-normalized values back into
                    // the caller's consumer object: name 50, address 79, document 20 characters.
                    consumidor.RazaoSocial = StringFormatter.GetLeft(consumidor.RazaoSocial, 50).NormalizeAccentedCharacters();
                    consumidor.Endereco = StringFormatter.GetLeft(consumidor.Endereco, 79).NormalizeAccentedCharacters();
                    consumidor.CpfCnpj = StringFormatter.GetLeft(consumidor.CpfCnpj, 20);

                    retornoDriver = ElginFramework.Elgin_AbreRecebimentoNaoFiscalMFD(consumidor.CpfCnpj, consumidor.RazaoSocial, consumidor.Endereco);
                }
                else
                {
                    // A null consumer opens the receipt with three empty strings.
                    retornoDriver = ElginFramework.Elgin_AbreRecebimentoNaoFiscalMFD("", "", "");
                }

                TrataRetorno(retornoDriver, out retorno);

                if (retorno.Retorno.Codigo == 1)
                {
                    coostr = new StringBuilder(6);
                    totnaofiscal = new StringBuilder(6);
                    // Elgin_InicioFimCOOsMFD fills two StringBuilders with capacity 6, and the
                    // second is parsed into coo. Its TrataRetorno result replaces the opening
                    // result.
                    retornoDriver = ElginFramework.Elgin_InicioFimCOOsMFD(totnaofiscal, coostr);
                    TrataRetorno(retornoDriver, out retorno);
                    coo = coostr.ToString().ToInt32();
                    gnf = 0;
                }

                if (retorno.Erros.Count > 0)
                {
                    if (!retorno.Erros.Exists(e => e.Codigo == 258))
                    {
                        // Status 30 is used unless it answers 286. If it does,
                        // RetornaTipoDocumentoAtualECF is used unless it answers 322.
                        retornoST = RetornaStatus(30);

                        if (retornoST.Retorno.Codigo != 286)
                        {
                            retorno = ConverteRetornoStatusEmRetornoPadrao(retornoST);
                        }
                        else
                        {
                            retornoST = RetornaTipoDocumentoAtualECF();
                            if (retornoST.Retorno.Codigo != 322)
                            {
                                retorno = ConverteRetornoStatusEmRetornoPadrao(retornoST);
                            }
                        }
                    }
                }

            }
            catch (Exception ex)
            {
                retorno.Retorno = RetornoIF.RetornaMensagem(0);
                retorno.Erros.Add(RetornoIF.RetornaMensagem(2, ex));
            }

            if (retorno.Retorno.Codigo == 0)
            {
                // First error 400 becomes message 443, appended after other errors.
                if (retorno.Erros[0].Codigo == 400)
                {
                    retorno.Erros.RemoveRange(0, 1);
                    retorno.Erros.Add(RetornoIF.RetornaMensagem(443));
                }
            }
            ECF.EstruturaPastas(false, "Elgin");

            return retorno;
        }

        public RetornoIF AbreCupomNaoFiscal(out int gnf, out int coo)
        {
            // Opens the non-fiscal receipt with no consumer data.
            return AbreCupomNaoFiscal(null, out gnf, out coo);
        }

        /// <summary>
        /// Registers a non-fiscal receipt item of type tnf with value vlrFpgto, then applies an
        /// optional surcharge or discount to it.
        /// </summary>
        public RetornoIF RecebeItemCupomNaoFiscal(string tnf, decimal vlrFpgto, IAD_IF iad, decimal vlrAcresDesc)
        {
            RetornoIF retorno = new RetornoIF();
            retorno.Retorno = RetornoIF.RetornaMensagem(-1);
            int retornoDriver = 0;
            string idxTnf;
            string valorFpgto;
            string acresDesc;
            string sinal;
            string desconto;
            RetornoIF retornoST;
            RetornoIF retornoST4;
            try
            {
                ECF.EstruturaPastas(true, "Elgin");

                // validaTnf maps the type to the driver's index string and ValidaValorTnf formats
                // the value; each must return code 1 to continue.
                retorno = validaTnf(tnf, out idxTnf);
                if (retorno.Retorno.Codigo == 1)
                {
                    retorno = ValidaValorTnf(vlrFpgto, out valorFpgto);
                    if (retorno.Retorno.Codigo == 1)
                    {
                        // Only a positive adjustment takes this branch. Zero or negative values
                        // register the item without any adjustment.
                        if (vlrAcresDesc > decimal.Zero)
                        {
                            acresDesc = RetornaSimboloDescAcres(iad);
                            // The symbol's first letter is dropped, e.g. "D%" becomes "%".
                            // ValidaAcresDescItemNaoFiscal then checks the adjustment against
                            // vlrFpgto using configuracao.Iat before anything is printed.
                            acresDesc = acresDesc.Remove(0, 1);
                            retorno = ValidaAcresDescItemNaoFiscal(vlrAcresDesc, vlrFpgto, acresDesc, configuracao.Iat);
                            if (retorno.Retorno.Codigo == 1)
                            {
                                // The item is registered only after the adjustment passed
                                // validation. A failure here is returned as TrataRetorno built it,
                                // without the status fallback.
                                retornoDriver = ElginFramework.Elgin_EfetuaRecebimentoNaoFiscalMFD(idxTnf, valorFpgto);

                                TrataRetorno(retornoDriver, out retorno);

                                if (retorno.Retorno.Codigo == 1)
                                {
                                    if (vlrAcresDesc > decimal.Zero)
                                    {
                                        // Three blank characters are passed as the first argument
                                        // of the adjustment call.
                                        sinal = new string(' ', 3);
                                        desconto = RetornaSimboloDescAcres(iad);
                                        string valor = new string(' ', 14);
                                        // ValidaDescAcres formats the adjustment amount into valor
                                        // using the full two-letter symbol.
                                        retorno = ValidaDescAcres(vlrAcresDesc, desconto, out valor);

                                        if (retorno.Retorno.Codigo == 1)
                                        {
                                            // A symbol containing 'A' is sent as a surcharge and
                                            // anything else as a discount. The letter is stripped
                                            // so only "%" or "$" remains as the type.
                                            if (desconto.Contains('A'))
                                            {
                                                desconto = desconto.Replace('A', ' ').Trim();
                                                retornoDriver = ElginFramework.Elgin_AcrescimoItemNaoFiscalMFD(sinal, "A", desconto, valor);
                                                TrataRetorno(retornoDriver, out retorno);
                                            }
                                            else
                                            {
                                                desconto = desconto.Replace('D', ' ').Trim();
                                                retornoDriver = ElginFramework.Elgin_AcrescimoItemNaoFiscalMFD(sinal, "D", desconto, valor);
                                                TrataRetorno(retornoDriver, out retorno);
                                            }

                                            if (retorno.Erros.Count > 0)
                                            {
                                                if (!retorno.Erros.Exists(e => e.Codigo == 258))
                                                {
                                                    retornoST = RetornaStatus(27);

                                                    if (retornoST.Retorno.Codigo != 283)
                                                    {
                                                        retorno = ConverteRetornoStatusEmRetornoPadrao(retornoST);
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        else
                        {
                            // With no adjustment, the item is registered directly and the
                            // status-27 fallback applies to errors.
                            retornoDriver = ElginFramework.Elgin_EfetuaRecebimentoNaoFiscalMFD(idxTnf, valorFpgto);
                            TrataRetorno(retornoDriver, out retorno);
                            if (retorno.Erros.Count > 0)
                            {
                                if (!retorno.Erros.Exists(e => e.Codigo == 258))
                                {
                                    retornoST4 = RetornaStatus(27);

                                    if (retornoST4.Retorno.Codigo != 283)
                                    {
                                        retorno = ConverteRetornoStatusEmRetornoPadrao(retornoST4);
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                retorno.Retorno = RetornoIF.RetornaMensagem(0);
                retorno.Erros.Add(RetornoIF.RetornaMensagem(2, ex));

            }

            ECF.EstruturaPastas(false, "Elgin");
            return retorno;
        }

        public RetornoIF RecebeItemCupomNaoFiscal(string tnf, decimal vlrFpgto)
        {
            // DESCONTO with zero value takes the no-adjustment branch, so only the item is
            // registered.
            return RecebeItemCupomNaoFiscal(tnf, vlrFpgto, IAD_IF.DESCONTO, decimal.Zero);
        }

        /// <summary>
        /// Cancels non-fiscal item numItem through Elgin_CancelaItemNaoFiscalMFD, with the
        /// status-27 fallback and no code replacement afterwards.
        /// </summary>
        public RetornoIF CancelaItemCupomNaoFiscal(int numItem)
        {
            RetornoIF retorno = new RetornoIF();
            retorno.Retorno = RetornoIF.RetornaMensagem(-1);
            int retornoDriver = 0;
            string numIt;
            RetornoIF retornoST4;
            try
            {
                ECF.EstruturaPastas(true, "Elgin");

                numIt = numItem.AsString();

                retornoDriver = ElginFramework.Elgin_CancelaItemNaoFiscalMFD(numIt);

                TrataRetorno(retornoDriver, out retorno);

                if (retorno.Erros.Count > 0)
                {
                    if (!retorno.Erros.Exists(e => e.Codigo == 258))
                    {
                        retornoST4 = RetornaStatus(27);

                        if (retornoST4.Retorno.Codigo != 283)
                        {
                            retorno = ConverteRetornoStatusEmRetornoPadrao(retornoST4);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                retorno.Retorno = RetornoIF.RetornaMensagem(0);
                retorno.Erros.Add(RetornoIF.RetornaMensagem(2, ex));

            }

            ECF.EstruturaPastas(false, "Elgin");
            return retorno;
        }

        public RetornoIF CancelaDescontoItemCupomNaoFiscal(int numItem)
        {
            // Shares the non-fiscal adjustment-cancel routine, with false selecting the discount
            // side.
            return CancelaAcrescimoDescontoItemCupomNaoFiscal(numItem, false);
        }

        public RetornoIF CancelaAcrescimoItemCupomNaoFiscal(int numItem)
        {
            // Same routine with true selecting the surcharge side.
            return CancelaAcrescimoDescontoItemCupomNaoFiscal(numItem, true);
        }


    }
}
