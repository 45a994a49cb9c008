/*
 * Drives a Sweda fiscal printer through the Convecf driver calls for the item and document steps
 * of a sale. These steps cover item discounts, surcharges and cancellations, subtotal adjustment,
 * totalization, payment and closing of the fiscal coupon, the same cycle for non-fiscal receipts,
 * and opening, printing and closing the linked CCD slip. Each public method starts a RetornoIF at
 * message -1 and validates its arguments with shared helpers that also return the driver-formatted
 * strings. It then calls the driver and converts the integer result with TrataRetorno, going on to
 * the next step only while Retorno.Codigo is 1. EstruturaPastas(true, "Sweda") comes before the
 * driver work, and EstruturaPastas(false, "Sweda") runs before every return, including after
 * caught exceptions. Several methods replace a specific driver error with a broader message.
 * Overloads and wrappers delegate to the full versions.
 */
namespace Draberix.Automacao.ECF.Sweda
{
    using Draberix.Automacao.ECF;
    using Draberix.Automacao.ECF.Sweda.Drivers;
    using Draberix.Framework.Core;
    using System;
    using System.Text;

    public partial class SwedaEcf : ECF, IECF
    {
        //Lança desconto ou acréscimo no item recém vendido
        public RetornoIF LancaDescAcresItemCupomFiscal(int numItem, IAD_IF iad, decimal vlrDescAcres)
        {
            // Every method starts from message -1 so that a path which never reaches TrataRetorno
            // still returns a filled status; each later validation or TrataRetorno call replaces
            // the whole ret object rather than adding to it.
            RetornoIF ret = new RetornoIF();
            ret.Retorno = RetornoIF.RetornaMensagem(-1);
            int nRetorno = 0;

            try
            {
                string sNumItem = new String(' ', 3);
                sNumItem = numItem.ToString();
                // ValidaIndice checks numItem against a width of 3 and writes the driver string
                // into sNumItem, replacing the two values assigned just above; only code 1 lets
                // the method reach the driver.
                ret = this.ValidaIndice(numItem, 3, out sNumItem);
                if (ret.Retorno.Codigo == 1)
                {
                    // The opening EstruturaPastas call happens only after validation passed, while
                    // the closing call at the end of the method runs on every path.
                    EstruturaPastas(true, "Sweda");

                    //desmembra os caracteres de desconto e acréscimo
                    String[] simDescAcres = RetornaSimboloDescAcres(iad);

                    string sVlrDescAcres;
                    // The validator receives the two symbols joined into one string, while the
                    // driver call below takes them as two separate arguments in the same order.
                    ret = this.ValidaDescAcres(vlrDescAcres, simDescAcres[0] + simDescAcres[1], out sVlrDescAcres);
                    if (ret.Retorno.Codigo == 1)
                    {
                        // The item number is the validated 3-wide string, not the raw int, so the
                        // driver receives the formatted index.
                        nRetorno = Convecf.ECF_AcrescimoDescontoItemMFD(sNumItem, simDescAcres[0], simDescAcres[1], sVlrDescAcres);
                        this.TrataRetorno(nRetorno, out ret);

                        //se for erro de "desconto/acrescimo indevido", emitir msg mais abrangente
                        if (ret.Erros.Count > 0 && ret.Erros[0].Codigo == 118)
                        {
                            // The remap sets the status to 0, drops the driver's first error and
                            // appends 127 at the end, so any other errors already in the list end
                            // up ahead of it.
                            ret.Retorno = RetornoIF.RetornaMensagem(0);
                            ret.Erros.RemoveRange(0, 1);
                            ret.Erros.Add(RetornoIF.RetornaMensagem(127));
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception, from validation or from the driver call, becomes status 0 plus
                // message 2 carrying the exception, appended to whatever errors ret already holds.
                ret.Retorno = RetornoIF.RetornaMensagem(0);
                ret.Erros.Add(RetornoIF.RetornaMensagem(2, ex));
            }

            // This runs on every path, including validation failures that never reached the
            // opening call and exceptions caught above.
            EstruturaPastas(false, "Sweda");
            return ret;
        }

        //Cancela item
        public RetornoIF CancelaItemCupomFiscal(int numItem)
        {
            RetornoIF ret = new RetornoIF();
            ret.Retorno = RetornoIF.RetornaMensagem(-1);
            int nRetorno = 0;

            try
            {
                string sNumItem = new String(' ', 3);
                sNumItem = numItem.ToString();
                ret = this.ValidaIndice(numItem, 3, out sNumItem);

                if (ret.Retorno.Codigo == 1)
                {
                    EstruturaPastas(true, "Sweda");

                    // The driver receives the validated item number as text, as in the discount
                    // method.
                    nRetorno = Convecf.ECF_CancelaItemGenerico(sNumItem);
                    this.TrataRetorno(nRetorno, out ret);

                    // Only when the driver reported errors are the two known codes remapped (118
                    // to 166, 334 to 137) and the serial port closed; a successful cancellation
                    // leaves the port open.
                    if (ret.Erros.Count > 0)
                    {
                        if (ret.Erros[0].Codigo == 118)
                        {
                            ret.Retorno = RetornoIF.RetornaMensagem(0);
                            ret.Erros.RemoveRange(0, 1);
                            ret.Erros.Add(RetornoIF.RetornaMensagem(166));
                        }
                        else if (ret.Erros[0].Codigo == 334)
                        {
                            ret.Retorno = RetornoIF.RetornaMensagem(0);
                            ret.Erros.RemoveRange(0, 1);
                            ret.Erros.Add(RetornoIF.RetornaMensagem(137));
                        }
                    
                        //fecha a porta da serial
                        nRetorno = Convecf.ECF_FechaPortaSerial();
                    }
                }
            }
            catch (Exception ex)
            {
                ret.Retorno = RetornoIF.RetornaMensagem(0);
                ret.Erros.Add(RetornoIF.RetornaMensagem(2, ex));
            }

            EstruturaPastas(false, "Sweda");
            return ret;
        }

        //Cancela o desconto de um item
        public RetornoIF CancelaDescontoItemCupomFiscal(int numItem)
        {
            // Both wrappers share CancelaAcrescimoDescontoItemCupomFiscal, and the bool selects
            // surcharge (true) or discount (false).
            return this.CancelaAcrescimoDescontoItemCupomFiscal(numItem, false);
        }

        //Cancela o acréscimo de um item
        public RetornoIF CancelaAcrescimoItemCupomFiscal(int numItem)
        {
            return this.CancelaAcrescimoDescontoItemCupomFiscal(numItem, true);
        }

        //Totaliza o cupom fiscal e lança desconto/acréscimo subtotal
        public RetornoIF TotalizaCupomFiscal(decimal vlrAcres, decimal vlrDesc)
        {
            RetornoIF ret = new RetornoIF();
            ret.Retorno = RetornoIF.RetornaMensagem(-1);
            int nRetorno = 0;

            try
            {
                EstruturaPastas(true, "Sweda");

                // Zero on both sides, or equal amounts that cancel out (for example 5 and 5),
                // totalize with no subtotal adjustment and no error remapping.
                if ((vlrAcres == 0 && vlrDesc == 0) || (vlrAcres == vlrDesc))
                {
                    nRetorno = Convecf.ECF_TotalizaCupomMFD();
                    this.TrataRetorno(nRetorno, out ret);
                }
                else
                {
                    // When both values are positive, only the net difference is applied: acres 10
                    // and desc 3 become acres 7, desc 0. If only one is positive, it passes
                    // through unchanged.
                    if (vlrDesc > 0 && vlrAcres > 0)
                    {
                        if (vlrAcres > vlrDesc)
                        {
                            vlrAcres -= vlrDesc;
                            vlrDesc = 0;
                        }
                        else if (vlrDesc > vlrAcres)
                        {
                            vlrDesc -= vlrAcres;
                            vlrAcres = 0;
                        }
                    }

                    string sVlrDesc;
                    // Exactly one adjustment is sent. A positive surcharge wins; otherwise the
                    // discount goes out, so acres 0 and desc 4 send D$ 4.
                    if (vlrAcres > 0)
                    {
                        string sVlrAcres;
                        ret = this.ValidaDescAcres(vlrAcres, "A$", out sVlrAcres);
                        if (ret.Retorno.Codigo == 1)
                        {
                            // "A" with "$" sends the surcharge as an amount, and the validator got
                            // the same two characters joined as "A$"; the discount branch uses "D"
                            // the same way.
                            nRetorno = Convecf.ECF_AcrescimoDescontoSubtotalMFD("A", "$", sVlrAcres);
                            this.TrataRetorno(nRetorno, out ret);
                        }
                    }
                    else
                    {
                        ret = this.ValidaDescAcres(vlrDesc, "D$", out sVlrDesc);
                        if (ret.Retorno.Codigo == 1)
                        {
                            nRetorno = Convecf.ECF_AcrescimoDescontoSubtotalMFD("D", "$", sVlrDesc);
                            this.TrataRetorno(nRetorno, out ret);
                        }
                    }

                    // The subtotal is read after the adjustment and before totalizing. Only its
                    // driver result decides whether totalization runs; the text in asbSubTotal is
                    // not read afterwards.
                    if (ret.Retorno.Codigo == 1)
                    {
                        StringBuilder asbSubTotal = new StringBuilder();
                        nRetorno = Convecf.ECF_SubTotal(asbSubTotal);
                        this.TrataRetorno(nRetorno, out ret);
                    }

                    if (ret.Retorno.Codigo == 1)
                    {
                        nRetorno = Convecf.ECF_TotalizaCupomMFD();
                        this.TrataRetorno(nRetorno, out ret);
                    }

                    // Remapping applies only on the adjusted path: driver error 2 becomes 134 and
                    // 118 becomes 443. Unlike the item methods, the status code is left as the
                    // last step set it.
                    if (ret.Erros.Count > 0)
                    {
                        if (ret.Erros[0].Codigo == 2)
                        {
                            // The first error is removed and the replacement appended, so a single
                            // error 2 turns the list into [134], and the 118 test below then sees
                            // 134.
                            ret.Erros.RemoveRange(0, 1);
                            ret.Erros.Add(RetornoIF.RetornaMensagem(134));
                        }

                        //Se for erro de "Desconto/Acréscimo Inválido" emitir msg mais abrangente
                        if (ret.Erros[0].Codigo == 118)
                        {
                            ret.Erros.RemoveRange(0, 1);
                            ret.Erros.Add(RetornoIF.RetornaMensagem(443));
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                ret.Retorno = RetornoIF.RetornaMensagem(0);
                ret.Erros.Add(RetornoIF.RetornaMensagem(2, ex));
            }

            EstruturaPastas(false, "Sweda");
            return ret;
        }

        //Totaliza o cupom fiscal
        public RetornoIF TotalizaCupomFiscal()
        {
            // Delegates with (0, 0), which takes the plain ECF_TotalizaCupomMFD branch.
            RetornoIF ret = this.TotalizaCupomFiscal(0, 0);
            return ret;
        }

        //Efetua formas de pagamento
        public RetornoIF EfetuaPagamentoCupomFiscal(int idxFpgto, decimal vlrFPGTO, string msgAdicional)
        {
            RetornoIF ret = new RetornoIF();
            ret.Retorno = RetornoIF.RetornaMensagem(-1);
            int nRetorno = 0;

            try
            {
                string sFpgto=null;
                // ValidaFPGTO turns the payment index into the driver's form string, and
                // ValidaValorPgto then formats the amount; both must return 1 before the driver is
                // called.
                ret = this.ValidaFPGTO(idxFpgto, out sFpgto);

                if (ret.Retorno.Codigo == 1)
                {
                    string sVlrFPGTO;
                    ret = base.ValidaValorPgto(vlrFPGTO, out sVlrFPGTO);
                    if (ret.Retorno.Codigo == 1)
                    {
                        EstruturaPastas(true, "Sweda");

                        // AsString normalizes msgAdicional, which the two-argument overload passes
                        // as null, before the empty check chooses between the two driver calls.
                        msgAdicional = msgAdicional.AsString();

                        if (msgAdicional != "")
                        {
                            // Descriptions longer than 80 characters are cut to their first 80 by
                            // GetLeft; shorter ones pass unchanged.
                            msgAdicional = StringFormatter.GetLeft(msgAdicional, 80);
                            nRetorno = Convecf.ECF_EfetuaFormaPagamentoDescricaoForma(sFpgto.AsString(), sVlrFPGTO, msgAdicional);
                        }
                        else
                        {
                            nRetorno = Convecf.ECF_EfetuaFormaPagamento(sFpgto.AsString(), sVlrFPGTO);
                        }

                        this.TrataRetorno(nRetorno, out ret);
                    }
                }
            }
            catch (Exception ex)
            {
                ret.Retorno = RetornoIF.RetornaMensagem(0);
                ret.Erros.Add(RetornoIF.RetornaMensagem(2, ex));
            }

            EstruturaPastas(false, "Sweda");
            return ret;
        }

        public RetornoIF EfetuaPagamentoCupomFiscal(int idxFpgto, decimal vlrFPGTO)
        {
            // Passes a null message, so payment goes through ECF_EfetuaFormaPagamento without a
            // description.
            RetornoIF ret = this.EfetuaPagamentoCupomFiscal(idxFpgto, vlrFPGTO, null);
            return ret;
        }

        //Encerra um cupom fiscal
        public RetornoIF EncerraCupomFiscal()
        {
            RetornoIF ret = new RetornoIF();
            ret.Retorno = RetornoIF.RetornaMensagem(-1);
            int nRetorno = 0;

            try
            {
                EstruturaPastas(true, "Sweda");
                // Closing without promotional text passes an empty string to the driver.
                nRetorno = Convecf.ECF_TerminaFechamentoCupom("");
                this.TrataRetorno(nRetorno, out ret);
            }
            catch (Exception ex)
            {
                ret.Retorno = RetornoIF.RetornaMensagem(0);
                ret.Erros.Add(RetornoIF.RetornaMensagem(2, ex));
            }

            EstruturaPastas(false, "Sweda");
            return ret;
        }

        //Encerra um Cupom Fiscal com a possibilidade de enviar texto promocional
        public RetornoIF EncerraCupomFiscal(string[] msgPromo)
        {
            RetornoIF ret = new RetornoIF();
            ret.Retorno = RetornoIF.RetornaMensagem(-1);
            int nRetorno = 0;
 
            try
            {
                EstruturaPastas(true, "Sweda");
                // A null array closes with empty text. Otherwise each non-null line gets a
                // trailing newline and null lines are skipped, so {"A", null, "B"} gives "A\nB\n".
                if (msgPromo != null)
                {
                    StringBuilder sbPromo = new StringBuilder();
                    for (int x = 0; x < msgPromo.Length; x++)
                    {
                        if (msgPromo[x] != null)
                        {
                            sbPromo.Append(msgPromo[x] + "\n");
                        }
                    }
                    string sPromo = sbPromo.ToString();
                    // The joined text, newlines included, is cut at 384 characters before it is
                    // sent.
                    if (sPromo.Length > 384)
                        sPromo = sPromo.Substring(0, 384);
                    nRetorno = Convecf.ECF_TerminaFechamentoCupom(sPromo);
                    this.TrataRetorno(nRetorno, out ret);
                }
                else
                {
                    nRetorno = Convecf.ECF_TerminaFechamentoCupom("");
                }
                // This covers the null branch, which has no conversion of its own.
                this.TrataRetorno(nRetorno, out ret);
            }
            catch (Exception ex)
            {
                ret.Retorno = RetornoIF.RetornaMensagem(0);
                ret.Erros.Add(RetornoIF.RetornaMensagem(2, ex));
            }

            EstruturaPastas(false, "Sweda");
            return ret;
        }

        //Identifica o consumidor
        public RetornoIF IdentificaConsumidor(ConsumidorIF consumidor)
        {
            RetornoIF ret = new RetornoIF();
            ret.Retorno = RetornoIF.RetornaMensagem(-1);
            int nRetorno = 0;

            try
            {
                EstruturaPastas(true, "Sweda");
                StringBuilder sbRazaoSocial = new StringBuilder(30);
                StringBuilder sbEndereco = new StringBuilder(80);
                StringBuilder sbCpfCnpj = new StringBuilder(20);

                // With a null consumidor the three builders stay empty and the driver is still
                // called. A consumer without CpfCnpj is rejected with message 3, and no driver
                // call is made.
                if (consumidor != null)
                {
                    if (consumidor.RazaoSocial != null && consumidor.RazaoSocial != "")
                        sbRazaoSocial.Append(consumidor.RazaoSocial);

                    if (consumidor.Endereco != null && consumidor.Endereco != "")
                        sbEndereco.Append(consumidor.Endereco);

                    if (consumidor.CpfCnpj != null && consumidor.CpfCnpj != "")
                        sbCpfCnpj.Append(consumidor.CpfCnpj);
                    else
                    {
                        ret.Retorno = RetornoIF.RetornaMensagem(0);
                        ret.Erros.Add(RetornoIF.RetornaMensagem(3));
                    }
                }

                // ret still holds -1 unless the CpfCnpj check set it to 0, so only that rejection
                // skips the driver call.
                if (ret.Retorno.Codigo != 0)
                {
                    nRetorno = Convecf.ECF_IdentificaConsumidor(sbRazaoSocial, sbEndereco, sbCpfCnpj);
                    this.TrataRetorno(nRetorno, out ret);
                }
            }
            catch (Exception ex)
            {
                ret.Retorno = RetornoIF.RetornaMensagem(0);
                ret.Erros.Add(RetornoIF.RetornaMensagem(2, ex));
            }

            EstruturaPastas(false, "Sweda");
            return ret;
        }

        //Cancela o cupom
        public RetornoIF CancelaCupomFiscal()
        {
            // Fiscal and non-fiscal cancellation both go through the same CancelaCupom.
            RetornoIF ret = this.CancelaCupom();
            return ret;
        }

        //Imprime um cupom fiscal adicional
        public RetornoIF ImprimeCupomFiscalAdicional()
        {
            RetornoIF ret = new RetornoIF();
            ret.Retorno = RetornoIF.RetornaMensagem(-1);
            int nRetorno = 0;

            try
            {
                // Three checks must pass before printing. RetornaStatus(29) must yield code 285,
                // RetornaStatusCupomFiscal must yield 122, and the last document type must be "CF
                // " with its trailing space.
                ret = this.RetornaStatus(29);

                if (ret.Retorno.Codigo == 285)
                {
                    ret = this.RetornaStatusCupomFiscal();

                    if (ret.Retorno.Codigo == 122)
                    {
                        string sTipoUltimoDoc = null;
                        ret = this.RetornaTipoUltimoDocumento(out sTipoUltimoDoc);
                        // Any other last document type, null included, ends with status 0 and
                        // message 164, the same message a driver error 2 is mapped to below.
                        if (sTipoUltimoDoc == "CF ")
                        {
                            EstruturaPastas(true, "Sweda");

                            nRetorno = Convecf.ECF_CupomAdicionalMFD();
                            this.TrataRetorno(nRetorno, out ret);

                            if (ret.Erros.Count > 0 && ret.Erros[0].Codigo == 2)
                            {
                                ret.Retorno = RetornoIF.RetornaMensagem(0);
                                ret.Erros.RemoveRange(0, 1);
                                ret.Erros.Add(RetornoIF.RetornaMensagem(164));
                            }
                        }
                        else
                        {
                            ret.Retorno = RetornoIF.RetornaMensagem(0);
                            ret.Erros.Add(RetornoIF.RetornaMensagem(164));
                        }
                    }
                    else
                    {
                        // A status query that does not return the expected code is translated to
                        // the standard return form by ConverteRetornoStatusEmRetornoPadrao instead
                        // of being returned as is.
                        ret = ConverteRetornoStatusEmRetornoPadrao(ret);
                    }
                }
                else
                {
                    ret = ConverteRetornoStatusEmRetornoPadrao(ret);
                }
            }
            catch (Exception ex)
            {
                ret.Retorno = RetornoIF.RetornaMensagem(0);
                ret.Erros.Add(RetornoIF.RetornaMensagem(2, ex));
            }

            EstruturaPastas(false, "Sweda");
            return ret;
        }

        //Identifica o consumidor e recebe o número do cupom não fiscal e GNF que será aberto
        public RetornoIF AbreCupomNaoFiscal(ConsumidorIF consumidor, out int gnf, out int coo)
        {
            // Both outputs start at 0 and stay 0 when opening or the counter reads fail before
            // them.
            gnf = 0;         
            coo = 0;
            int nRetorno = 0;
            RetornoIF ret = new RetornoIF();
            ret.Retorno = RetornoIF.RetornaMensagem(-1);

            try
            {
                EstruturaPastas(true, "Sweda");

                if (consumidor != null)
                {
		            // The fields are truncated in place on the caller's object (30, 79 and 20
		            // characters), so the caller sees the shortened values afterwards. The driver
		            // takes CpfCnpj first, then name, then address.
		            consumidor.RazaoSocial = StringFormatter.GetLeft(consumidor.RazaoSocial, 30);
		            consumidor.Endereco = StringFormatter.GetLeft(consumidor.Endereco, 79);
		            consumidor.CpfCnpj = StringFormatter.GetLeft(consumidor.CpfCnpj, 20);
		            nRetorno = Convecf.ECF_AbreRecebimentoNaoFiscalMFD(consumidor.CpfCnpj, consumidor.RazaoSocial, consumidor.Endereco);
                }
                else
                {
		            // Without a consumer, the receipt opens with three empty strings.
		            nRetorno = Convecf.ECF_AbreRecebimentoNaoFiscalMFD("", "", "");
                }

    	        this.TrataRetorno(nRetorno, out ret);

                if (ret.Retorno.Codigo == 1)
                {
        			// COO is read right after opening, and its text is parsed with ToInt32 once
        			// TrataRetorno has run. GNF is read only when the COO read returned code 1.
        			StringBuilder sbCoo = new StringBuilder(6);
        		
        			nRetorno = Convecf.ECF_RetornaCOO(sbCoo);
        			this.TrataRetorno(nRetorno, out ret);
        			coo=sbCoo.ToString().ToInt32();

                    if (ret.Retorno.Codigo == 1)
                    {
		                StringBuilder sbGNF = new StringBuilder();
		                nRetorno = Convecf.ECF_NumeroOperacoesNaoFiscais(sbGNF);
		                this.TrataRetorno(nRetorno, out ret);
	        	        gnf = sbGNF.ToString().ToInt32();
                    }
                }
            }
            catch (Exception ex)
            {
                ret.Retorno = RetornoIF.RetornaMensagem(0);
                ret.Erros.Add(RetornoIF.RetornaMensagem(2, ex));
            }

            EstruturaPastas(false, "Sweda");
            return ret;
        }

        public RetornoIF AbreCupomNaoFiscal(out int gnf, out int coo)
        {
            // Delegates with no consumer, so the receipt opens with empty identification.
            return this.AbreCupomNaoFiscal(null, out gnf, out coo);
        }

        public RetornoIF RecebeItemCupomNaoFiscal(string tnf, decimal vlrFPGTO, IAD_IF iad, decimal vlrAcresDesc)
        {
            RetornoIF ret = new RetornoIF();
            ret.Retorno = RetornoIF.RetornaMensagem(-1);
            int nRetorno = 0;

            try
            {
                string sTnf;
                // validaTnf formats the non-fiscal totalizer and ValidaValorTnf formats the
                // amount; both must return 1 before anything is registered.
                ret = this.validaTnf(tnf, out sTnf);
                if (ret.Retorno.Codigo == 1)
                {
                    string sValorVenda;
                    ret = base.ValidaValorTnf(vlrFPGTO, out sValorVenda);
                    if (ret.Retorno.Codigo == 1)
                    {
                        EstruturaPastas(true, "Sweda");

                        // A zero or negative adjustment registers the receipt alone, and iad is
                        // not consulted. The two-argument overload always lands here because it
                        // passes 0.
                        if (vlrAcresDesc <= 0)
                        {
                            nRetorno = Convecf.ECF_EfetuaRecebimentoNaoFiscalMFD(sTnf, sValorVenda);
                            this.TrataRetorno(nRetorno, out ret);
                        }
                        else
                        {
                            string[] simDescAcres = RetornaSimboloDescAcres(iad);

                            string sVlrAcresDesc;
                            ret = this.ValidaDescAcres(vlrAcresDesc, simDescAcres[0] + simDescAcres[1], out sVlrAcresDesc);
                            if (ret.Retorno.Codigo == 1)
                            {
                                // ValidaAcresDescItemNaoFiscal checks the adjustment against the
                                // item value, the second symbol and configuracao.Iat before the
                                // receipt item is registered.
                                ret = ValidaAcresDescItemNaoFiscal(vlrAcresDesc, vlrFPGTO, simDescAcres[1], this.configuracao.Iat);
                                if (ret.Retorno.Codigo == 1)
                                {
                                    StringBuilder sbNumItem = new StringBuilder(4);

                                    nRetorno = Convecf.ECF_EfetuaRecebimentoNaoFiscalMFD(sTnf, sValorVenda);
                                    this.TrataRetorno(nRetorno, out ret);
                                    if (ret.Retorno.Codigo == 1)
                                    {
                                        // The adjustment targets the item just registered. Its
                                        // number is fetched from the driver into sbNumItem and
                                        // passed on as text with the two symbols.
                                        nRetorno = Convecf.ECF_UltimoItemVendido(sbNumItem);
                                        nRetorno = Convecf.ECF_AcrescimoItemNaoFiscalMFD(sbNumItem.ToString(), simDescAcres[0], simDescAcres[1], sVlrAcresDesc);
                                        this.TrataRetorno(nRetorno, out ret);
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                ret.Retorno = RetornoIF.RetornaMensagem(0);
                ret.Erros.Add(RetornoIF.RetornaMensagem(2, ex));
            }

            EstruturaPastas(false, "Sweda");
            return ret;
        }

        public RetornoIF RecebeItemCupomNaoFiscal(string tnf, decimal vlrFPGTO)
        {
            // Passes IAD_IF.D with 0, which takes the plain registration branch.
            return this.RecebeItemCupomNaoFiscal(tnf, vlrFPGTO, IAD_IF.D, 0);
        }

        //Cancela um item registrado de um cupom não fiscal aberto
        public RetornoIF CancelaItemCupomNaoFiscal(int numItem)
        {
            RetornoIF ret = new RetornoIF();
            ret.Retorno = RetornoIF.RetornaMensagem(-1);
            int nRetorno = 0;

            try
            {
                string sNumItem = null;
                // Unlike the fiscal cancellation, driver errors are returned as TrataRetorno
                // converted them, with no remapping and no port closing.
                ret = this.ValidaIndice(numItem, 3, out sNumItem);

                if (ret.Retorno.Codigo == 1)
                {
                    EstruturaPastas(true, "Sweda");
                    nRetorno = Convecf.ECF_CancelaItemNaoFiscalMFD(sNumItem);
                    this.TrataRetorno(nRetorno, out ret);
                }
            }
            catch (Exception ex)
            {
                ret.Retorno = RetornoIF.RetornaMensagem(0);
                ret.Erros.Add(RetornoIF.RetornaMensagem(2, ex));
            }

            EstruturaPastas(false, "Sweda");
            return ret;
        }

        //Cancela o desconto de um item
        public RetornoIF CancelaDescontoItemCupomNaoFiscal(int numItem)
        {
            // Both wrappers share CancelaAcrescimoDescontoItemCupomNaoFiscal, and the bool selects
            // surcharge (true) or discount (false).
            return this.CancelaAcrescimoDescontoItemCupomNaoFiscal(numItem, false);
        }

        //Cancela o acréscimo de um item
        public RetornoIF CancelaAcrescimoItemCupomNaoFiscal(int numItem)
        {
            return this.CancelaAcrescimoDescontoItemCupomNaoFiscal(numItem, true);
        }

        //efetua um acrescimo e/ou desconto no subtotal do recibo não fiscal e totaliza o comprovante não fiscal
        public RetornoIF TotalizaCupomNaoFiscal(decimal vlrAcres, decimal vlrDesc)
        {
            RetornoIF ret = new RetornoIF();
            ret.Retorno = RetornoIF.RetornaMensagem(-1);
            int nRetorno = 0;

            try
            {
                EstruturaPastas(true, "Sweda");

                // Only both values being zero skips adjustment. Unlike the fiscal totalization,
                // the two values are not netted, so surcharge and discount are each sent in turn.
                if ((vlrAcres == 0 && vlrDesc == 0))
                {
                    nRetorno = Convecf.ECF_TotalizaRecebimentoMFD();
                    this.TrataRetorno(nRetorno, out ret);
                }
                else
                {
                    string sVlrDesc;
                    string sVlrAcres;

                    // The surcharge validation gates the whole block below; if it fails, no
                    // subtotal read, discount or totalization is attempted.
                    ret = this.ValidaDescAcres(vlrAcres, "A$", out sVlrAcres);

                    if (ret.Retorno.Codigo == 1)
                    {
                        StringBuilder sbSubTotal = new StringBuilder();
                        nRetorno = Convecf.ECF_SubTotalComprovanteNaoFiscalMFD(sbSubTotal);
                        // The surcharge must be strictly below the printer's current subtotal,
                        // parsed by FormataDecimal. With subtotal 50, acres 10 sends A$ 10, while
                        // acres 50 yields status 0 and message 157.
                        if (vlrAcres < FormataDecimal(sbSubTotal.ToString()))
                        {
                            nRetorno = Convecf.ECF_AcrescimoDescontoSubtotalRecebimentoMFD("A", "$", sVlrAcres);
                            this.TrataRetorno(nRetorno, out ret);
                        }
                        else
                        {
                            ret.Retorno = RetornoIF.RetornaMensagem(0);
                            ret.Erros.Add(RetornoIF.RetornaMensagem(157));
                        }

                        // The discount is sent only after the surcharge step returned 1, and
                        // totalization only after the discount. For example, acres 10 and desc 5
                        // on subtotal 50 send A$ 10, then D$ 5, then totalize.
                        if (ret.Retorno.Codigo == 1)
                        {
                            ret = this.ValidaDescAcres(vlrDesc, "D$", out sVlrDesc);
                            if (ret.Retorno.Codigo == 1)
                            {
                                nRetorno = Convecf.ECF_AcrescimoDescontoSubtotalRecebimentoMFD("D", "$", sVlrDesc);
                                this.TrataRetorno(nRetorno, out ret);
                            }
                        }

                        if (ret.Retorno.Codigo == 1)
                        {
                            nRetorno = Convecf.ECF_TotalizaRecebimentoMFD();
                            this.TrataRetorno(nRetorno, out ret);
                        }
                    }

                    // Driver error 2 from any of these steps becomes 134, appended after any
                    // remaining errors; the status code itself is not changed here.
                    if (ret.Erros.Count > 0 && ret.Erros[0].Codigo == 2)
                    {
                        ret.Erros.RemoveRange(0, 1);
                        ret.Erros.Add(RetornoIF.RetornaMensagem(134));
                    }
                }
            }
            catch (Exception ex)
            {
                ret.Retorno = RetornoIF.RetornaMensagem(0);
                ret.Erros.Add(RetornoIF.RetornaMensagem(2, ex));
            }

            EstruturaPastas(false, "Sweda");
            return ret;
        }

        //Totaliza o cupom não fiscal
        public RetornoIF TotalizaCupomNaoFiscal()
        {
            // Delegates with (0, 0), which totalizes the receipt with no adjustment.
            RetornoIF ret = this.TotalizaCupomNaoFiscal(0, 0);
            return ret;
        }

        //Efetua formas de pagamento
        public RetornoIF EfetuaPagamentoCupomNaoFiscal(int idxFpgto, decimal vlrFormaPagto, string msgAdicional)
        {
            RetornoIF ret = new RetornoIF();
            ret.Retorno = RetornoIF.RetornaMensagem(-1);
            int nRetorno = 0;

            try
            {
                string sFpgto=null;
                // Same validation, 80-character description cut and driver calls as the fiscal
                // payment method.
                ret = this.ValidaFPGTO(idxFpgto, out sFpgto);

                if (ret.Retorno.Codigo == 1)
                {
                    string sVlrFPGTO;
                    ret = base.ValidaValorPgto(vlrFormaPagto, out sVlrFPGTO);
                    if (ret.Retorno.Codigo == 1)
                    {
                        EstruturaPastas(true, "Sweda");

                        msgAdicional = msgAdicional.AsString();

                        if (msgAdicional != "")
                        {
                            msgAdicional = StringFormatter.GetLeft(msgAdicional, 80);
                            nRetorno = Convecf.ECF_EfetuaFormaPagamentoDescricaoForma(sFpgto.AsString(), sVlrFPGTO, msgAdicional);
                        }
                        else
                        {
                            nRetorno = Convecf.ECF_EfetuaFormaPagamento(sFpgto.AsString(), sVlrFPGTO);
                        }

                        this.TrataRetorno(nRetorno, out ret);
                    }
                }
            }
            catch (Exception ex)
            {
                ret.Retorno = RetornoIF.RetornaMensagem(0);
                ret.Erros.Add(RetornoIF.RetornaMensagem(2, ex));
            }

            EstruturaPastas(false, "Sweda");
            return ret;
        }

        public RetornoIF EfetuaPagamentoCupomNaoFiscal(int idxFpgto, decimal vlrFormaPagto)
        {
            // Passes a null message, so payment uses the call without a description.
            RetornoIF ret = this.EfetuaPagamentoCupomNaoFiscal(idxFpgto, vlrFormaPagto, null);
            return ret;
        }

        //Encerra um cupom não fiscal não vinculado
        public RetornoIF EncerraCupomNaoFiscal()
        {
            // Passes null, which closes the receipt with empty text.
            RetornoIF ret = this.EncerraCupomNaoFiscal(null);
            return ret;
        }

        //Encerra um cupom não fiscal não vinculado com a possibilidade de enviar uma mensagem promocional
        public RetornoIF EncerraCupomNaoFiscal(string msgPromo)
        {
            RetornoIF ret = new RetornoIF();
            ret.Retorno = RetornoIF.RetornaMensagem(-1);
            int nRetorno = 0;

            try
            {
                // The string is copied character by character into cMsg and cut at 450 characters,
                // so 500 characters send the first 450. The opening EstruturaPastas call runs only
                // on this branch.
                if (msgPromo != null)
                {
                    EstruturaPastas(true, "Sweda");
                    string cMsg = "";
                    for (int x = 0; x < msgPromo.Length; x++)
                    {
                        cMsg += msgPromo[x].ToString();
                    }
                    if (cMsg.Length > 450)
                        cMsg = cMsg.Substring(0, 450);
                    nRetorno = Convecf.ECF_FechaRecebimentoNaoFiscalMFD(cMsg);
                }
                else
                {
                    nRetorno = Convecf.ECF_FechaRecebimentoNaoFiscalMFD("");
                }
                this.TrataRetorno(nRetorno, out ret);
            }
            catch (Exception ex)
            {
                ret.Retorno = RetornoIF.RetornaMensagem(0);
                ret.Erros.Add(RetornoIF.RetornaMensagem(2, ex));
            }

            EstruturaPastas(false, "Sweda");
            return ret;
        }

        //Cancela o cupom não fiscal aberto
        public RetornoIF CancelaCupomNaoFiscal()
        {
            RetornoIF ret = this.CancelaCupom();
            return ret;
        }

        //Abre o CCD
        public RetornoIF AbreCcd(int idxFpgto, int coo, decimal vlrFormaPagto, ConsumidorIF consumidor)
        {
            RetornoIF ret = new RetornoIF();
            ret.Retorno = RetornoIF.RetornaMensagem(-1);
            int nRetorno = 0;

            try
            {
                string sTipoUltimoDoc = "";
                // The CCD opens only when the last document is "CF " or "CNF"; any other type
                // gives status 0 and message 450 without a driver call.
                ret = this.RetornaTipoUltimoDocumento(out sTipoUltimoDoc);

                if (sTipoUltimoDoc == "CF " || sTipoUltimoDoc == "CNF")
                {
                    string sFpgto = null;
                    ret = this.ValidaFPGTO(idxFpgto, out sFpgto);
                    // sIdxTpn is fixed at "1" for every open call in this method.
                    string sIdxTpn = "1";
                    string sVlVenda = null;
                    if (ret.Retorno.Codigo == 1)
                    {
                        EstruturaPastas(true, "Sweda");
                        // No consumer together with a zero amount skips ValidaValorPgto. The
                        // amount goes out as decimal ToString text, with empty consumer fields,
                        // through the MFD variant.
                        if (consumidor == null && vlrFormaPagto == 0)
                        {
                            sVlVenda = vlrFormaPagto.ToString();
                            nRetorno = Convecf.ECF_AbreComprovanteNaoFiscalVinculadoMFD(sFpgto, sVlVenda, sIdxTpn, "", "", "");
                            this.TrataRetorno(nRetorno, out ret);
                        }
                        else
                        {
                            ret = base.ValidaValorPgto(vlrFormaPagto, out sVlVenda);

                            if (ret.Retorno.Codigo == 1)
                            {
                                // A validated amount without a consumer uses the variant without
                                // consumer fields. With a consumer, CpfCnpj, RazaoSocial and
                                // Endereco are normalized with AsString and cut to 20, 30 and 79
                                // characters into locals, leaving the caller's object unchanged.
                                if (consumidor == null)
                                    nRetorno = Convecf.ECF_AbreComprovanteNaoFiscalVinculado(sFpgto, sVlVenda, sIdxTpn);
                                else
                                {
                                    string CpfCnpj = StringFormatter.GetLeft(consumidor.CpfCnpj.AsString(), 20);
                                    string RazaoSocial = StringFormatter.GetLeft(consumidor.RazaoSocial.AsString(), 30);
                                    string Endereco = StringFormatter.GetLeft(consumidor.Endereco.AsString(), 79);
                                    nRetorno = Convecf.ECF_AbreComprovanteNaoFiscalVinculadoMFD(sFpgto, sVlVenda, sIdxTpn, CpfCnpj, RazaoSocial, Endereco);
                                }
                                this.TrataRetorno(nRetorno, out ret);
                            }
                        }
                    }
                }
                else
                {
                    ret.Retorno = RetornoIF.RetornaMensagem(0);
                    ret.Erros.Add(RetornoIF.RetornaMensagem(450));
                }
            }
            catch (Exception ex)
            {
                ret.Retorno = RetornoIF.RetornaMensagem(0);
                ret.Erros.Add(RetornoIF.RetornaMensagem(2, ex));
            }

            EstruturaPastas(false, "Sweda");
            return ret;
        }

        //Imprime um texto no CCD
        public RetornoIF ImprimeTextoCcd(string texto)
        {
            RetornoIF ret = new RetornoIF();
            ret.Retorno = RetornoIF.RetornaMensagem(-1);
            int nRetorno = 0;

            try
            {
                EstruturaPastas(true, "Sweda");
                string txtCut = null;
                int limTxt = 1024;

                // Null or empty text makes a single driver call with txtCut still null.
                if (texto == null || texto == "")
                {
                    nRetorno = Convecf.ECF_UsaComprovanteNaoFiscalVinculado(txtCut);
                    this.TrataRetorno(nRetorno, out ret);
                }
                else
                {
                    // Text is sent in chunks of at most 1024 characters, so 2500 characters go out
                    // as 1024, 1024 and 452. The loop stops at the first chunk whose result is
                    // code 0, and later chunks are not sent.
                    do
                    {
                        if (texto.Length >= limTxt)
                        {
                            txtCut = texto.Substring(0, limTxt);
                            texto = texto.Remove(0, limTxt);
                        }
                        else
                        {
                            txtCut = texto;
                            texto = texto.Remove(0, texto.Length);
                        }

                        nRetorno = Convecf.ECF_UsaComprovanteNaoFiscalVinculado(txtCut);
                        this.TrataRetorno(nRetorno, out ret);

                        if (ret.Retorno.Codigo == 0)
                        {
                            break;
                        }

                    } while (texto.Length > 0);
                }
            }
            catch (Exception ex)
            {
                ret.Retorno = RetornoIF.RetornaMensagem(0);
                ret.Erros.Add(RetornoIF.RetornaMensagem(2, ex));
            }

            EstruturaPastas(false, "Sweda");
            return ret;
        }

        //Encerra um CCD
        public RetornoIF EncerraCcd()
        {
            RetornoIF ret = new RetornoIF();
            ret.Retorno = RetornoIF.RetornaMensagem(-1);
            int nRetorno = 0;

            try
            {
                EstruturaPastas(true, "Sweda");
                // Closing takes no arguments and does no validation before the driver call.
                nRetorno = Convecf.ECF_FechaComprovanteNaoFiscalVinculado();
                this.TrataRetorno(nRetorno, out ret);
            }
            catch (Exception ex)
            {
                ret.Retorno = RetornoIF.RetornaMensagem(0);
                ret.Erros.Add(RetornoIF.RetornaMensagem(2, ex));
            }

            EstruturaPastas(false, "Sweda");
            return ret;
        }

        //Imprime um CCD
        public RetornoIF ImprimeCcd(int idxFpgto, int coo, decimal vlrFormaPagto, string texto, ConsumidorIF consumidor)
        {
            // Chains opening, text and closing, each only after the previous step returned 1. The
            // result is that of the last step run, so a failed text print returns its error
            // without EncerraCcd being called. Each step brackets itself with EstruturaPastas.
            RetornoIF ret = this.AbreCcd(idxFpgto, coo, vlrFormaPagto, consumidor);

            if (ret.Retorno.Codigo == 1)
            {
                ret = this.ImprimeTextoCcd(texto);

                if (ret.Retorno.Codigo == 1)
                {
                    ret = this.EncerraCcd();
                }
            }

            return ret;
        }
    }
}
