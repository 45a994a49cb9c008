/*
 * Drives a Daruma fiscal printer through DarumaFramework calls for the steps of a fiscal receipt
 * and of a non-fiscal receipt. Arguments are validated and formatted first, the command is sent,
 * and the integer driver result is turned into a RetornoIF. Most operations share one pattern:
 * start with message -1, call EstruturaPastas(true, "Daruma") before the driver call and
 * EstruturaPastas(false, "Daruma") before returning, and map the driver code with TrataRetorno.
 * When errors come back without code 258, the printer sector and document status are queried and
 * may replace the result. Exceptions become message 0 plus message 2 carrying the exception, and
 * the short overloads forward to the full ones with zero or null arguments.
 */
using System;
using Draberix.Framework.Core;
using System.Collections.Generic;
using Draberix.Automacao.ECF.Daruma.Drivers;
namespace Draberix.Automacao.ECF.Daruma
{
    public partial class DRFRECF : ECF, IECF
    {
        #region Funções utilizadas no Cupom Fiscal

        /// <summary>
        /// Lança um desconto ou acréscimo em cima de um item lançado no cupom
        /// </summary>
        /// <param name="numItem">Número do item que deseja lançar o desconto</param>
        /// <param name="vlrDescAcres">Valor do desconto ou acréscimo</param>
        /// <param name="iad">Indica se será desconto ou acréscimo</param>
        /// <returns></returns>
        public RetornoIF LancaDescAcresItemCupomFiscal(int numItem, IAD_IF iad, decimal vlrDescAcres)
        {
            // Starts from message -1 so the method never returns an empty result object; any later
            // validation or driver step overwrites it.
            RetornoIF retorno = new RetornoIF();
            retorno.Retorno = RetornoIF.RetornaMensagem(-1);
            int Erro = 0;
            try
            {
                // Paired with the EstruturaPastas(false, "Daruma") call placed after the catch, so
                // the false call runs whether the body finishes or throws.
                EstruturaPastas(true, "Daruma");
                //validações
                string numItemRetornado;
                // Validates the item number with a limit argument of 3 and hands back its string
                // form, which is the form the driver calls take; nothing reaches the printer
                // unless this returns code 1.
                retorno = ValidaIndice(numItem, 3, out numItemRetornado);
                if (retorno.Retorno.Codigo == 1)
                {
                    string desconto;
                    string desconto2;
                    // The symbol chosen from iad decides the driver call below: "D%" and "D$" go
                    // to the discount function, and any other symbol goes to the surcharge
                    // function.
                    desconto = RetornaSimboloDescAcres(iad);
                    decimal subtotal;
                    LeVlrSubTotalCupomFiscal(out subtotal);
                    // Checks the value against the chosen symbol and produces desconto2, the
                    // formatted value string that is sent together with the symbol.
                    retorno = ValidaDescAcres(vlrDescAcres, desconto, out desconto2);
                    EstruturaPastas(true, "Daruma");
                    if (retorno.Retorno.Codigo == 1)
                    {
                        // Both driver calls receive the same three strings (item, symbol,
                        // formatted value), so only the function name changes between discount and
                        // surcharge.
                        if (desconto.Equals("D%") || desconto.Equals("D$"))
                            Erro = DarumaFramework.iCFLancarDescontoItem_ECF_Daruma(numItemRetornado, desconto, desconto2);
                        else
                            Erro = DarumaFramework.iCFLancarAcrescimoItem_ECF_Daruma(numItemRetornado, desconto, desconto2);

                        // Replaces retorno entirely with the mapped driver result, so earlier
                        // validation messages do not survive past this point.
                        TrataRetorno(Erro, out retorno);
                        // Refines a driver failure only when none of its errors has code 258; with
                        // code 258 present, the driver's own errors are returned unchanged.
                        if (retorno.Erros.Count > 0 && !retorno.Erros.Exists(e => e.Codigo == 258))
                        {
                            // Sector status 29 is read first; any answer other than 285 means the
                            // printer is not in the state this step needs, so that status becomes
                            // the returned result.
                            var statusSetor = RetornaStatus(29);//verifica setor
                            if (statusSetor.Retorno.Codigo != 285)
                                retorno = ECF.ConverteRetornoStatusEmRetornoPadrao(statusSetor);
                            else//imprimindo CF
                            {
                                // Only when the sector matches is the receipt status read; a
                                // receipt status of 268 keeps the driver's errors, and any other
                                // status replaces them.
                                statusSetor = RetornaStatusCupomFiscal();//verifica cf
                                if (statusSetor.Retorno.Codigo != 268)//aberto
                                    retorno = ECF.ConverteRetornoStatusEmRetornoPadrao(statusSetor);
                            }
                        }
                    }

                }
                // A final result with code 0 gets one more translation: a leading error 270 is
                // removed and message 127 is appended at the end, so [270, X] becomes [X, 127].
                if (retorno.Retorno.Codigo == 0)
                {
                    if (retorno.Erros[0].Codigo == 270)
                    {
                        retorno.Erros.RemoveRange(0, 1);
                        retorno.Erros.Add(RetornoIF.RetornaMensagem(127));
                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception, including one thrown by the validators or the status queries, is
                // reported as message 0 with the exception wrapped in message 2.
                retorno.Retorno = RetornoIF.RetornaMensagem(0);
                retorno.Erros.Add(RetornoIF.RetornaMensagem(2, ex));
            }
            // Outside the try, so it also runs after the catch has filled retorno.
            EstruturaPastas(false, "Daruma");
            return retorno;
        }

        public RetornoIF CancelaItemCupomFiscal(int numItem)
        {
            // Same initial -1 result as the other operations, written as an object initializer.
            RetornoIF retorno = new RetornoIF() { Retorno = RetornoIF.RetornaMensagem(-1) };
            string numItemRetornado;
            int erro;

            try
            {
                EstruturaPastas(true, "Daruma");
                // The item number goes through the same three-place validation as the discount
                // method; an invalid index returns the validator's result without touching the
                // printer.
                retorno = ValidaIndice(numItem, 3, out numItemRetornado);
                if (retorno.Retorno.Codigo == 1)
                {
                    // Cancels the item by its validated string index.
                    erro = DarumaFramework.iCFCancelarItem_ECF_Daruma(numItemRetornado);
                    TrataRetorno(erro, out retorno);
                    // The same refinement as the discount method: sector 29 must report 285 and
                    // the receipt must report 268, or the status replaces the driver errors.
                    if (retorno.Erros.Count > 0 && !retorno.Erros.Exists(e => e.Codigo == 258))
                    {
                        var statusSetor = RetornaStatus(29); //verifica setor
                        if (statusSetor.Retorno.Codigo != 285)
                            retorno = ECF.ConverteRetornoStatusEmRetornoPadrao(statusSetor);
                        else//imprimindo CF
                        {
                            statusSetor = RetornaStatusCupomFiscal();//verifica cf
                            if (statusSetor.Retorno.Codigo != 268)//aberto
                                retorno = ECF.ConverteRetornoStatusEmRetornoPadrao(statusSetor);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                retorno.Retorno = RetornoIF.RetornaMensagem(0);
                retorno.Erros.Add(RetornoIF.RetornaMensagem(2, ex));
            }
            EstruturaPastas(false, "Daruma");
            return retorno;
        }

        public RetornoIF CancelaDescontoItemCupomFiscal(int numItem)
        {
            // Passes false to the shared helper, so the desconto and acréscimo wrappers differ
            // only in this flag.
            return CancelaAcrescimoDescontoItemCupomFiscal(numItem, false);
        }

        public RetornoIF CancelaAcrescimoItemCupomFiscal(int numItem)
        {
            // Passes true to the same helper used by CancelaDescontoItemCupomFiscal.
            return CancelaAcrescimoDescontoItemCupomFiscal(numItem, true);
        }

        /// <summary>
        /// Lança um acréscimo ou desconto no cupom fiscal e o totaliza.
        /// </summary>
        /// <param name="vlrAcres">Valor do acrecimo que será lançado no cupom fiscal.</param>
        /// <param name="vlrDesc">Valor do desconto que será lançado no cupom fiscal.</param>
        public RetornoIF TotalizaCupomFiscal(decimal vlrAcres, decimal vlrDesc)
        {
            RetornoIF retorno = new RetornoIF();
            retorno.Retorno = RetornoIF.RetornaMensagem(-1);
            // Called before the try here, unlike the item methods, so an exception in it is not
            // caught by this method.
            EstruturaPastas(true, "Daruma");
            int erro = 0;
            try
            {
                // Resets to code 1 so that with both values at zero no adjustment is sent and the
                // flow goes straight to totalling.
                retorno = new RetornoIF()
                {
                    Retorno = RetornoIF.RetornaMensagem(1)
                };
                // Selects adjustments by which values are non-zero; a negative value still counts
                // as non-zero and is passed on. For example, vlrAcres 5 and vlrDesc 0 sends only 5
                // with "A$".
                if (vlrDesc == 0 && vlrAcres != 0)
                {
                    retorno = TotalizaAcresDesc(vlrAcres, "A$");
                }
                else if (vlrAcres == 0 && vlrDesc != 0)
                {
                    retorno = TotalizaAcresDesc(vlrDesc, "D$");
                }
                else if (vlrAcres != 0 && vlrDesc != 0)
                {
                    // With both values set, the surcharge goes first and the discount is sent only
                    // if it succeeded; vlrAcres 5 and vlrDesc 2 send 5 "A$", then 2 "D$", then
                    // total.
                    retorno = TotalizaAcresDesc(vlrAcres, "A$");
                    if (retorno.Retorno.Codigo == 1)
                        retorno = TotalizaAcresDesc(vlrDesc, "D$");
                }
                // Totalling runs only after all requested adjustments succeeded; otherwise the
                // adjustment's result is kept and goes to the checks below.
                if (retorno.Retorno.Codigo == 1)
                {
                    erro = DarumaFramework.iCFTotalizarCupomPadrao_ECF_Daruma();
                    TrataRetorno(erro, out retorno);
                }
                // This check sits outside the totalling branch, so a failed adjustment also gets
                // its errors refined from the printer status.
                if (retorno.Erros.Count > 0 && !retorno.Erros.Exists(e => e.Codigo == 258))
                {
                    var statusSetor = RetornaStatus(29);// //verifica setor
                    if (statusSetor.Retorno.Codigo != 285)
                        retorno = ECF.ConverteRetornoStatusEmRetornoPadrao(statusSetor);
                    else//imprimindo CF 
                    {
                        statusSetor = RetornaStatusCupomFiscal();// //verifica status CF 
                        // Two receipt states are accepted after totalling (268 and 269); either
                        // one keeps the driver errors as they are.
                        if (statusSetor.Retorno.Codigo != 268 && statusSetor.Retorno.Codigo != 269)// aberto e totalizado
                            retorno = ECF.ConverteRetornoStatusEmRetornoPadrao(statusSetor);
                    }
                }
                // Two leading errors are translated here: 270 becomes message 127 and 271 becomes
                // message 443, each appended after any other errors.
                if (retorno.Retorno.Codigo == 0)
                {
                    if (retorno.Erros[0].Codigo == 270)
                    {
                        retorno.Erros.RemoveRange(0, 1);
                        retorno.Erros.Add(RetornoIF.RetornaMensagem(127));
                    }
                    else if (retorno.Erros[0].Codigo == 271)
                    {
                        retorno.Erros.RemoveRange(0, 1);
                        retorno.Erros.Add(RetornoIF.RetornaMensagem(443));
                    }
                }
            }
            catch (Exception ex)
            {
                retorno.Retorno = RetornoIF.RetornaMensagem(0);
                retorno.Erros.Add(RetornoIF.RetornaMensagem(2, ex));
            }
            EstruturaPastas(false, "Daruma");
            return retorno;
        }

        /// <summary>
        /// Totaliza o cupom fiscal.
        /// </summary>
        public RetornoIF TotalizaCupomFiscal()
        {
            // Zero for both values means no surcharge or discount is sent, only the default
            // totalling command.
            RetornoIF retorno = TotalizaCupomFiscal(0, 0);

            return retorno;
        }

        /// <summary>
        /// Finaliza o pagamento do cupom fiscal com a forma de pagamento pré-determinada em índice é informada a linha que esta a forma de Pagamento do Cupom Fiscal.
        /// </summary>
        /// <param name="idxFpgto">Número que determina a posição da forma de pagamento em uma lista pré-determinada, o numero de formas de pagamento estão em enums no objeto FPGTO_IF.</param>
        /// <param name="vlrFPGTO">Valor a ser finalizado no pagamento, se valor for igual a 0, será finalizado o restante do pagamento do cupom fiscal.</param>
        public RetornoIF EfetuaPagamentoCupomFiscal(int idxFpgto, decimal vlrFPGTO, string msgAdicional)
        {
            RetornoIF retorno = new RetornoIF();
            retorno.Retorno = RetornoIF.RetornaMensagem(-1);
            EstruturaPastas(true, "Daruma");
            int erro = 0;
            try
            {
                string idxFpgtoRetornado;
                // Validates the payment-method index and returns the string the driver expects; on
                // failure the method returns that validation result.
                retorno = ValidaFPGTO(idxFpgto, out idxFpgtoRetornado);
                if (retorno.Retorno.Codigo == 1)
                {
                    string vlrFPGTORetornado;
                    // Validates the payment amount the same way and yields its formatted string.
                    retorno = ValidaValorPgto(vlrFPGTO, out vlrFPGTORetornado);
                    if (retorno.Retorno.Codigo == 1)
                    {
                        // Normalizes the message through AsString before it is compared with the
                        // empty string; the two-argument overload reaches this with null.
                        msgAdicional = msgAdicional.AsString();
                        if (msgAdicional != "")
                        {
                            // A non-empty message is cut to its first 84 characters and sent with
                            // the payment call that accepts a message.
                            msgAdicional = StringFormatter.GetLeft(msgAdicional, 84);
                            erro = DarumaFramework.iCFEfetuarPagamento_ECF_Daruma(idxFpgtoRetornado, vlrFPGTORetornado, msgAdicional);
                        }
                        else
                            erro = DarumaFramework.iCFEfetuarPagamentoFormatado_ECF_Daruma(idxFpgtoRetornado, vlrFPGTORetornado);

                        TrataRetorno(erro, out retorno);

                        if (retorno.Erros.Count > 0 && !retorno.Erros.Exists(e => e.Codigo == 258))
                        {
                            var statusSetor = RetornaStatus(29);//verifica setor
                            if (statusSetor.Retorno.Codigo != 285)
                                retorno = ECF.ConverteRetornoStatusEmRetornoPadrao(statusSetor);
                            else//imprimindo CF
                            {
                                statusSetor = RetornaStatusCupomFiscal();//verifica cf
                                // After a payment failure the receipt must report 270 to keep the
                                // driver errors; any other receipt state replaces them.
                                if (statusSetor.Retorno.Codigo != 270)//identificado
                                    retorno = ECF.ConverteRetornoStatusEmRetornoPadrao(statusSetor);
                            }
                        }
                    }
                }
                if (retorno.Retorno.Codigo == 0)
                {
                    // A leading error 271 on a failed payment is swapped for message 446, appended
                    // after any remaining errors.
                    if (retorno.Erros[0].Codigo == 271)
                    {
                        retorno.Erros.RemoveRange(0, 1);
                        retorno.Erros.Add(RetornoIF.RetornaMensagem(446));
                    }
                }
            }
            catch (Exception ex)
            {
                retorno.Retorno = RetornoIF.RetornaMensagem(0);
                retorno.Erros.Add(RetornoIF.RetornaMensagem(2, ex));
            }
            EstruturaPastas(false, "Daruma");
            return retorno;
        }


        public RetornoIF EfetuaPagamentoCupomFiscal(int idxFpgto, decimal vlrFPGTO)
        {
            // Null message routes to the driver call without additional text.
            RetornoIF retorno = EfetuaPagamentoCupomFiscal(idxFpgto, vlrFPGTO, null);

            return retorno;
        }

        /// <summary>
        /// Finaliza o cupom fiscal
        /// </summary>
        public RetornoIF EncerraCupomFiscal()
        {
            // Null promotional lines select the default closing command.
            RetornoIF retorno = EncerraCupomFiscal(null);

            return retorno;
        }

        public RetornoIF EncerraCupomFiscal(string[] msgPromo)
        {
            RetornoIF retorno = new RetornoIF();
            retorno.Retorno = RetornoIF.RetornaMensagem(-1);
            EstruturaPastas(true, "Daruma");
            int Erro = 0;
            try
            {
                // Only a null array selects the default close; an empty array still takes the
                // configured-message path, with no lines to join.
                if (msgPromo != null)
                {

                    var lista = new List<string>();
                    for (int i = 0; i < msgPromo.Length; i++)
                    {
                        // Null entries are skipped rather than sent, so the printed lines can be
                        // fewer than the array length.
                        if (msgPromo[i] != null)
                        {
                            // Each line is limited to 48 characters: a 60-character entry keeps
                            // its first 48, and a 30-character entry is sent unchanged.
                            lista.Add(msgPromo[i].Length > 48 ? msgPromo[i].Substring(0, 48) : msgPromo[i]);
                        }
                    }
                    // The kept lines are joined with "\n" into one string for the single closing
                    // call.
                    Erro = DarumaFramework.iCFEncerrarConfigMsg_ECF_Daruma(lista.Join("\n"));
                }
                else
                {
                    Erro = DarumaFramework.iCFEncerrarPadrao_ECF_Daruma();
                }
                TrataRetorno(Erro, out retorno);
                if (retorno.Erros.Count > 0 && !retorno.Erros.Exists(e => e.Codigo == 258))
                {
                    var statusSetor = RetornaStatus(29);//verificando setor
                    if (statusSetor.Retorno.Codigo != 285)
                        retorno = ECF.ConverteRetornoStatusEmRetornoPadrao(statusSetor);
                    else//imprimindo CF
                    {
                        statusSetor = RetornaStatusCupomFiscal();//verificando CF
                        // Closing expects the receipt in state 271; any other receipt state
                        // replaces the driver errors.
                        if (statusSetor.Retorno.Codigo != 271)//totalizado
                            retorno = ECF.ConverteRetornoStatusEmRetornoPadrao(statusSetor);
                    }
                }

            }
            catch (Exception ex)
            {
                retorno.Retorno = RetornoIF.RetornaMensagem(0);
                retorno.Erros.Add(RetornoIF.RetornaMensagem(2, ex));
            }
            EstruturaPastas(false, "Daruma");
            return retorno;
        }

        /// <summary>
        /// Utilizado para identificar no consumidor
        /// </summary>
        /// <param name="consumidor"></param>
        public RetornoIF IdentificaConsumidor(ConsumidorIF consumidor)
        {
            RetornoIF retorno = new RetornoIF();
            retorno.Retorno = RetornoIF.RetornaMensagem(-1);
            int Erro = 0;
            try
            {
                // All three fields start empty so a null consumidor still sends three empty
                // strings to the identification call.
                string razaoSocial, endereco, cpfCnpj;
                razaoSocial = "";
                endereco = "";
                cpfCnpj = "";

                if (consumidor != null)
                {
                    // Fields are cut to fixed widths before sending: 30 characters for the name,
                    // 79 for the address and 20 for the document number.
                    razaoSocial = StringFormatter.GetLeft(consumidor.RazaoSocial, 30);
                    endereco = StringFormatter.GetLeft(consumidor.Endereco, 79);
                    cpfCnpj = StringFormatter.GetLeft(consumidor.CpfCnpj, 20);
                }
                // Entered only after the strings are prepared, just before the driver call.
                EstruturaPastas(true, "Daruma");
                // Argument order here is name, address, document, unlike the non-fiscal open call,
                // which puts the document first.
                Erro = DarumaFramework.iCFIdentificarConsumidor_ECF_Daruma(razaoSocial, endereco, cpfCnpj);
                TrataRetorno(Erro, out retorno);
                if (retorno.Erros.Count > 0 && !retorno.Erros.Exists(e => e.Codigo == 258))
                {
                    // Uses sector query 30 with expected value 286, not the 29/285 pair used by
                    // the other fiscal operations.
                    var statusSetor = RetornaStatus(30);//verificando setor
                    if (statusSetor.Retorno.Codigo != 286)
                        retorno = ECF.ConverteRetornoStatusEmRetornoPadrao(statusSetor);
                    else//imprimindo Cupom Adicional
                    {
                        statusSetor = RetornaStatusCupomFiscal();//verificando CF
                        // The receipt status replaces the driver errors only when it equals 122;
                        // any other value keeps them.
                        if (statusSetor.Retorno.Codigo == 122)
                            retorno = ECF.ConverteRetornoStatusEmRetornoPadrao(statusSetor);
                    }
                }
            }
            catch (Exception ex)
            {
                retorno.Retorno = RetornoIF.RetornaMensagem(0);
                retorno.Erros.Add(RetornoIF.RetornaMensagem(2, ex));
            }
            EstruturaPastas(false, "Daruma");
            return retorno;
        }

        /// <summary>
        /// Cancela Cupom Fiscal
        /// </summary>
        public RetornoIF CancelaCupomFiscal()
        {
            RetornoIF retorno = new RetornoIF();
            retorno.Retorno = RetornoIF.RetornaMensagem(-1);
            int Erro = 0;

            try
            {
                // The sector is checked before any command is sent, so the cancel command goes to
                // the printer only when the sector reports 285.
                var statusSetor = RetornaStatus(29);//verificando setor
                if (statusSetor.Retorno.Codigo == 285)//imprindo CF
                {
                    // Entered only on the branch that talks to the driver; the release after the
                    // catch runs on both branches.
                    EstruturaPastas(true, "Daruma");
                    Erro = DarumaFramework.iCFCancelar_ECF_Daruma();
                    TrataRetorno(Erro, out retorno);
                    if (retorno.Erros.Count > 0 && !retorno.Erros.Exists(e => e.Codigo == 258))
                    {
                        // After a failed cancel only the sector is re-read; the receipt status is
                        // not consulted here.
                        statusSetor = RetornaStatus(29);
                        if (statusSetor.Retorno.Codigo != 285)
                            retorno = ECF.ConverteRetornoStatusEmRetornoPadrao(statusSetor);
                    }
                }
                else
                {
                    // When the sector is not 285, no cancel is attempted and the sector status
                    // itself becomes the result.
                    retorno = ECF.ConverteRetornoStatusEmRetornoPadrao(statusSetor);
                    // A leading error 262 from that status is replaced with message 249, appended
                    // after any other errors.
                    if (retorno.Erros[0].Codigo == 262) //caso seja livre 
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
            EstruturaPastas(false, "Daruma");
            return retorno;
        }

        /// <summary>
        /// Imprimir Cupom Fiscal Adicional
        /// </summary>
        public RetornoIF ImprimeCupomFiscalAdicional()
        {
            RetornoIF retorno = new RetornoIF();
            retorno.Retorno = RetornoIF.RetornaMensagem(-1);
            int Erro = 0;
            try
            {
                EstruturaPastas(true, "Daruma");
                // Asks the printer for the additional receipt copy; no arguments are prepared or
                // validated.
                Erro = DarumaFramework.iCFEmitirCupomAdicional_ECF_Daruma();
                TrataRetorno(Erro, out retorno);
                if (retorno.Erros.Count > 0 && !retorno.Erros.Exists(e => e.Codigo == 258))
                {
                    // Only the sector is checked after a failure; a value other than 285 replaces
                    // the driver errors with that status.
                    var statusSetor = RetornaStatus(29);
                    if (statusSetor.Retorno.Codigo != 285)
                        retorno = ECF.ConverteRetornoStatusEmRetornoPadrao(statusSetor);

                }
                if (retorno.Retorno.Codigo == 0)
                {
                    // A leading error 125 on a failed result is replaced with message 118 at the
                    // end of the list.
                    if (retorno.Erros[0].Codigo == 125)
                    {
                        retorno.Erros.RemoveRange(0, 1);
                        retorno.Erros.Add(RetornoIF.RetornaMensagem(118));
                    }
                }
            }
            catch (Exception ex)
            {
                retorno.Retorno = RetornoIF.RetornaMensagem(0);
                retorno.Erros.Add(RetornoIF.RetornaMensagem(2, ex));
            }
            EstruturaPastas(false, "Daruma");
            return retorno;
        }



        #endregion Funções utilizadas no Cupom Fiscal

        #region Funções utilizadas no Cupom Não Fiscal

        /// <summary>
        /// Abre Cupom Não Fiscal
        /// <param name="consumidor">Informações do consumidor ser impresso</param>
        /// <param name="gnf">saida</param>
        /// <param name="coo">saida</param>
        /// </summary>
        public RetornoIF AbreCupomNaoFiscal(ConsumidorIF consumidor, out int gnf, out int coo)
        {
            // Both outputs are set to zero first, so callers get 0 on every failure path,
            // including exceptions.
            gnf = 0;
            coo = 0;
            int Erro = 0;
            RetornoIF retorno = new RetornoIF();
            retorno.Retorno = RetornoIF.RetornaMensagem(-1);
            try
            {
                EstruturaPastas(true, "Daruma");
                if (consumidor != null)
                {
                    // The truncated values (30, 79 and 20 characters) are written back into the
                    // consumidor properties before they are sent.
                    consumidor.RazaoSocial = StringFormatter.GetLeft(consumidor.RazaoSocial, 30);
                    consumidor.Endereco = StringFormatter.GetLeft(consumidor.Endereco, 79);
                    consumidor.CpfCnpj = StringFormatter.GetLeft(consumidor.CpfCnpj, 20);

                    // Argument order for this call is document number, name, address.
                    Erro = DarumaFramework.iCNFAbrir_ECF_Daruma(consumidor.CpfCnpj, consumidor.RazaoSocial, consumidor.Endereco);
                }
                else
                {
                    // A null consumidor opens the receipt with the default call and no customer
                    // data.
                    Erro = DarumaFramework.iCNFAbrirPadrao_ECF_Daruma();
                }
                TrataRetorno(Erro, out retorno);
                if (retorno.Retorno.Codigo == 1)
                {
                    // Six-space strings act as output buffers that the information call fills by
                    // reference.
                    string gnfRetornado = new string(' ', 6);
                    string coorRetornado = new string(' ', 6);
                    // Index "28" is read first; the second read happens only if this one maps to
                    // code 1.
                    Erro = DarumaFramework.rRetornarInformacao_ECF_Daruma("28", ref gnfRetornado);//gnf

                    TrataRetorno(Erro, out retorno);
                    if (retorno.Retorno.Codigo == 1)
                    {
                        Erro = DarumaFramework.rRetornarInformacao_ECF_Daruma("26", ref coorRetornado);//coo

                        TrataRetorno(Erro, out retorno);
                        // Both numbers are converted after the second read whatever its result, so
                        // coo may come from a buffer the failed read left unchanged.
                        gnf = gnfRetornado.ToInt32();
                        coo = coorRetornado.ToInt32();
                    }
                }
                // Status refinement uses sector query 30 and value 286, then status query 11 with
                // expected value 266.
                if (retorno.Erros.Count > 0 && !retorno.Erros.Exists(e => e.Codigo == 258))
                {
                    var statusSetor = RetornaStatus(30);//verificar setor
                    if (statusSetor.Retorno.Codigo != 286)
                        retorno = ECF.ConverteRetornoStatusEmRetornoPadrao(statusSetor);
                    else//cupom adicional
                    {
                        statusSetor = RetornaStatus(11);
                        if (statusSetor.Retorno.Codigo != 266)
                            retorno = ECF.ConverteRetornoStatusEmRetornoPadrao(statusSetor);
                    }

                }
            }
            catch (Exception ex)
            {
                retorno.Retorno = RetornoIF.RetornaMensagem(0);
                retorno.Erros.Add(RetornoIF.RetornaMensagem(2, ex));
            }
            EstruturaPastas(false, "Daruma");
            return retorno;
        }

        /// <summary>
        /// Abre Cupom Não Fiscal
        /// <param name="gnf">saida</param>
        /// <param name="coo">saida</param>
        /// </summary>
        public RetornoIF AbreCupomNaoFiscal(out int gnf, out int coo)
        {
            // Null consumidor selects the default open call; the outputs are filled by the full
            // overload.
            RetornoIF retorno = AbreCupomNaoFiscal(null, out gnf, out coo);
            return retorno;
        }

        /// <summary>
        /// Recebe as formas de pagamentos e também as formas de pagamentos nãos fiscais no cupom não fiscal.
        /// </summary>
        /// <param name="tnf">Número pré-determinado que informa a forma de pagamento não fiscal é feita pela enum Fpgt_ECF onde TNF1, TNF2...TNF20.</param>
        /// <param name="vlrFpgto">Valor da forma de pagamento.</param>
        /// <param name="iad">Indica se será acréscimo ou desconto</param>
        /// <param name="vlrAcresDesc">Valor do acréscimo/desconto</param>
        public RetornoIF RecebeItemCupomNaoFiscal(string tnf, decimal vlrFpgto, IAD_IF iad, decimal vlrAcresDesc)
        {
            int Erro = 0;
            RetornoIF retorno = new RetornoIF();
            retorno.Retorno = RetornoIF.RetornaMensagem(0);
            try
            {
                // Entered inside the try, so the release after the catch pairs with it even when
                // validation fails.
                EstruturaPastas(true, "Daruma");
                string tnfRetornado;
                // Validates the tnf string and returns the form the driver expects; a failure
                // returns immediately with that result.
                retorno = ValidaTnf(tnf, out tnfRetornado);
                if (retorno.Retorno.Codigo == 1)
                {
                    string vlrFpgtoRetornado;
                    // The amount is validated with the tnf-specific validator, not the one used
                    // for fiscal payments.
                    retorno = ValidaValorTnf(vlrFpgto, out vlrFpgtoRetornado);
                    if (retorno.Retorno.Codigo == 1)
                    {
                        // Any value of zero or below skips the adjustment: iad is ignored and the
                        // plain receive call is used. The two-argument overload lands here by
                        // passing 0.
                        if (vlrAcresDesc <= 0)
                        {

                            Erro = DarumaFramework.iCNFReceberSemDesc_ECF_Daruma(tnfRetornado, vlrFpgtoRetornado);
                            TrataRetorno(Erro, out retorno);
                            if (retorno.Erros.Count > 0 && !retorno.Erros.Exists(e => e.Codigo == 258))
                            {
                                var statusSetor = RetornaStatus(29);//verifica setor
                                if (statusSetor.Retorno.Codigo != 285)
                                    retorno = ECF.ConverteRetornoStatusEmRetornoPadrao(statusSetor);
                                else//imprimindo cnf
                                {
                                    // Refinement here reads the non-fiscal receipt status, which
                                    // must be 279 to keep the driver errors.
                                    statusSetor = RetornaStatusCupomNaoFiscal();//verifica cnf
                                    if (statusSetor.Retorno.Codigo != 279)//aberto
                                        retorno = ECF.ConverteRetornoStatusEmRetornoPadrao(statusSetor);
                                }
                            }
                        }
                        else
                        {
                            // The full symbol (for example "D%") is validated and sent, while the
                            // copy with its first character removed ("%") feeds the next check.
                            string vlrhaPgtoSimbolo = RetornaSimboloDescAcres(iad);
                            string vlrhaPgtoSemSimbolo = vlrhaPgtoSimbolo.Remove(0, 1);
                            string vlrhaPgtoRetornado;
                            retorno = ValidaDescAcres(vlrAcresDesc, vlrhaPgtoSimbolo, out vlrhaPgtoRetornado);
                            if (retorno.Retorno.Codigo == 1)
                            {
                                // A second check compares the adjustment with the payment value
                                // using the symbol without its first character and the configured
                                // Iat value from configuracao.
                                retorno = ValidaAcresDescItemNaoFiscal(vlrAcresDesc, vlrFpgto, vlrhaPgtoSemSimbolo, configuracao.Iat);
                                if (retorno.Retorno.Codigo == 1)
                                {
                                    // Sends tnf, amount, full symbol and formatted adjustment in
                                    // one call.
                                    Erro = DarumaFramework.iCNFReceber_ECF_Daruma(tnfRetornado, vlrFpgtoRetornado, vlrhaPgtoSimbolo, vlrhaPgtoRetornado);
                                    TrataRetorno(Erro, out retorno);
                                    if (retorno.Erros.Count > 0 && !retorno.Erros.Exists(e => e.Codigo == 258))
                                    {
                                        var statusSetor = RetornaStatus(29);//verifica setor
                                        if (statusSetor.Retorno.Codigo != 285)
                                            retorno = ECF.ConverteRetornoStatusEmRetornoPadrao(statusSetor);
                                        else//imprimindo CNF
                                        {
                                            statusSetor = RetornaStatusCupomNaoFiscal();//verifica CNF
                                            if (statusSetor.Retorno.Codigo != 279)//aberto
                                                retorno = ECF.ConverteRetornoStatusEmRetornoPadrao(statusSetor);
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
            EstruturaPastas(false, "Daruma");
            return retorno;
        }

        /// <summary>
        /// Recebe as formas de pagamentos e também as formas de pagamentos nãos fiscais no cupom não fiscal.
        /// </summary>
        /// <param name="tnf">Número pré-determinado que informa a forma de pagamento não fiscal é feita pela enum Fpgt_ECF onde TNF1, TNF2...TNF20.</param>
        /// <param name="vlrFpgto">Valor da forma de pagamento.</param>
        public RetornoIF RecebeItemCupomNaoFiscal(string tnf, decimal vlrFpgto)
        {
            // Passes IAD_IF.D with zero adjustment, which takes the plain receive branch.
            return RecebeItemCupomNaoFiscal(tnf, vlrFpgto, IAD_IF.D, 0);
        }

        /// <summary>
        /// Cancela um item lançado no cupom não fiscal
        /// </summary>
        public RetornoIF CancelaItemCupomNaoFiscal(int numItem)
        {
            RetornoIF retorno = new RetornoIF();
            retorno.Retorno = RetornoIF.RetornaMensagem(-1);
            int Erro = 0;
            // Called before the try, unlike the non-fiscal receive method.
            EstruturaPastas(true, "Daruma");
            try
            {
                string numItemRetornado;
                // Uses the same three-place index validation as the fiscal item cancel.
                retorno = ValidaIndice(numItem, 3, out numItemRetornado);
                if (retorno.Retorno.Codigo == 1)
                {
                    Erro = DarumaFramework.iCNFCancelarItem_ECF_Daruma(numItemRetornado);
                    TrataRetorno(Erro, out retorno);
                    // On failure the sector must be 285 and the non-fiscal receipt 279, or that
                    // status replaces the driver errors.
                    if (retorno.Erros.Count > 0 && !retorno.Erros.Exists(e => e.Codigo == 258))
                    {
                        var statusSetor = RetornaStatus(29);//verifica setor
                        if (statusSetor.Retorno.Codigo != 285)
                            retorno = ECF.ConverteRetornoStatusEmRetornoPadrao(statusSetor);
                        else//imprimindo cnf
                        {
                            statusSetor = RetornaStatusCupomNaoFiscal();//verifica cnf
                            if (statusSetor.Retorno.Codigo != 279)//aberto
                                retorno = ECF.ConverteRetornoStatusEmRetornoPadrao(statusSetor);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                retorno.Retorno = RetornoIF.RetornaMensagem(0);
                retorno.Erros.Add(RetornoIF.RetornaMensagem(2, ex));
            }
            EstruturaPastas(false, "Daruma");
            return retorno;
        }

        /// <summary>
        /// Cancela o desconto do item no cupom não fiscal
        /// </summary>
        public RetornoIF CancelaDescontoItemCupomNaoFiscal(int numItem)
        {
            // Forwards with false; the acréscimo variant passes true to the same helper.
            return CancelaAcrescimoDescontoItemCupomNaoFiscal(numItem, false);
        }

        /// <summary>
        /// Cancela o acréscimo do item no cupom não fiscal
        /// </summary>
        public RetornoIF CancelaAcrescimoItemCupomNaoFiscal(int numItem)
        {
            return CancelaAcrescimoDescontoItemCupomNaoFiscal(numItem, true);
        }

        /// <summary>
        /// Lança um acréscimo ou desconto no cupom não fiscal e o totaliza.
        /// </summary>
        /// <param name="vlrAcres">Valor do acrecimo que será lançado no cupom Não fiscal.</param>
        /// <param name="vlrDesc">Valor do desconto que será lançado no cupom Não fiscal.</param>
        public RetornoIF TotalizaCupomNaoFiscal(decimal vlrAcres, decimal vlrDesc)
        {
            RetornoIF retorno = new RetornoIF();
            retorno.Retorno = RetornoIF.RetornaMensagem(-1);
            int Erro = 0;
            try
            {
                // Starts at code 1 so that with both values at zero the flow goes directly to
                // totalling.
                retorno = new RetornoIF()
                {
                    Retorno = RetornoIF.RetornaMensagem(1)
                };
                // Same selection as the fiscal version but through TotalizaAcresDescCnf; with both
                // values set, the discount is sent only after the surcharge succeeds.
                if (vlrDesc == 0 && vlrAcres != 0)
                {
                    retorno = TotalizaAcresDescCnf(vlrAcres, "A$");
                }
                else if (vlrAcres == 0 && vlrDesc != 0)
                {
                    retorno = TotalizaAcresDescCnf(vlrDesc, "D$");
                }
                else if (vlrAcres != 0 && vlrDesc != 0)
                {
                    retorno = TotalizaAcresDescCnf(vlrAcres, "A$");
                    if (retorno.Retorno.Codigo == 1)
                        retorno = TotalizaAcresDescCnf(vlrDesc, "D$");
                }
                // Entered here after the adjustments, so those helper calls run before this
                // method's EstruturaPastas(true).
                EstruturaPastas(true, "Daruma");
                if (retorno.Retorno.Codigo == 1)
                {
                    Erro = DarumaFramework.iCNFTotalizarComprovantePadrao_ECF_Daruma();
                    TrataRetorno(Erro, out retorno);
                }
                if (retorno.Erros.Count > 0 && !retorno.Erros.Exists(e => e.Codigo == 258))
                {
                    var statusSetor = RetornaStatus(29);//verifica setor
                    if (statusSetor.Retorno.Codigo != 285)
                        retorno = ECF.ConverteRetornoStatusEmRetornoPadrao(statusSetor);
                    else//imprimindo CNF
                    {
                        statusSetor = RetornaStatusCupomNaoFiscal();//verifica CNF
                        // Both non-fiscal states 279 and 280 keep the driver errors after
                        // totalling.
                        if (statusSetor.Retorno.Codigo != 279 && statusSetor.Retorno.Codigo != 280)//aberto e totalizado
                            retorno = ECF.ConverteRetornoStatusEmRetornoPadrao(statusSetor);
                    }
                }
                if (retorno.Retorno.Codigo == 0)
                {
                    // A leading error 281 on a failed totalling is replaced with message 127,
                    // appended last.
                    if (retorno.Erros[0].Codigo == 281)
                    {
                        retorno.Erros.RemoveRange(0, 1);
                        retorno.Erros.Add(RetornoIF.RetornaMensagem(127));
                    }
                }
            }
            catch (Exception ex)
            {
                retorno.Retorno = RetornoIF.RetornaMensagem(0);
                retorno.Erros.Add(RetornoIF.RetornaMensagem(2, ex));
            }
            EstruturaPastas(false, "Daruma");
            return retorno;
        }

        /// <summary>
        /// Totaliza o cupom não fiscal.
        /// </summary>
        public RetornoIF TotalizaCupomNaoFiscal()
        {
            // No adjustment is sent; only the default non-fiscal totalling runs.
            return TotalizaCupomNaoFiscal(0, 0);
        }

        /// <summary>
        /// Efetua o pagamento do cupom não fiscal.
        /// </summary>
        /// <param name="idxFpgto">Número que determina a posição da forma de pagamento em uma lista pré-determinada.</param>
        /// <param name="vlrFormaPagto">Valor do desconto/acréscimo de cada forma de pagamento; se valor for igual a 0, será finalizado o restante do cupom fiscal</param>
        public RetornoIF EfetuaPagamentoCupomNaoFiscal(int idxFpgto, decimal vlrFormaPagto, string msgAdicional)
        {
            int Erro = 0;
            RetornoIF retorno = new RetornoIF();
            retorno.Retorno = RetornoIF.RetornaMensagem(-1);
            try
            {
                string idxFpgtoRetornado;
                // Payment index and amount go through the same validators as the fiscal payment.
                retorno = ValidaFPGTO(idxFpgto, out idxFpgtoRetornado);
                if (retorno.Retorno.Codigo == 1)
                {
                    string vlrFormaPagtoRetornado;
                    retorno = ValidaValorPgto(vlrFormaPagto, out vlrFormaPagtoRetornado);
                    if (retorno.Retorno.Codigo == 1)
                    {
                        EstruturaPastas(true, "Daruma");
                        // Null and empty messages both select the formatted call that takes no
                        // message text.
                        if (string.IsNullOrEmpty(msgAdicional))
                        {
                            Erro = DarumaFramework.iCNFEfetuarPagamentoFormatado_ECF_Daruma(idxFpgtoRetornado, vlrFormaPagtoRetornado);
                            TrataRetorno(Erro, out retorno);
                        }
                        else
                        {
                            // A message is cut to its first 84 characters before the call that
                            // carries it.
                            msgAdicional = StringFormatter.GetLeft(msgAdicional, 84);
                            Erro = DarumaFramework.iCNFEfetuarPagamento_ECF_Daruma(idxFpgtoRetornado, vlrFormaPagtoRetornado, msgAdicional);
                            TrataRetorno(Erro, out retorno);
                        }
                        if (retorno.Erros.Count > 0 && !retorno.Erros.Exists(e => e.Codigo == 258))
                        {
                            var statusSetor = RetornaStatus(29);//verifica setor
                            if (statusSetor.Retorno.Codigo != 285)
                                retorno = ECF.ConverteRetornoStatusEmRetornoPadrao(statusSetor);
                            else//imprimindo CNF
                            {
                                // Reads RetornaStatusCupomFiscal and keeps the driver errors only
                                // when it reports 281.
                                statusSetor = RetornaStatusCupomFiscal();//verifica CF
                                if (statusSetor.Retorno.Codigo != 281) //identificado
                                    retorno = ECF.ConverteRetornoStatusEmRetornoPadrao(statusSetor);
                            }
                        }

                    }
                }
                if (retorno.Retorno.Codigo == 0)
                {
                    // A leading error 282 on a failed payment is replaced with message 446,
                    // appended last.
                    if (retorno.Erros[0].Codigo == 282)
                    {
                        retorno.Erros.RemoveRange(0, 1);
                        retorno.Erros.Add(RetornoIF.RetornaMensagem(446));
                    }
                }
            }
            catch (Exception ex)
            {
                retorno.Retorno = RetornoIF.RetornaMensagem(0);
                retorno.Erros.Add(RetornoIF.RetornaMensagem(2, ex));
            }
            EstruturaPastas(false, "Daruma");
            return retorno;
        }

        /// <summary>
        /// Efetua o pagamento do cupom não fiscal.
        /// </summary>
        /// <param name="idxFpgto">Número que determina a posição da forma de pagamento em uma lista pré-determinada.</param>
        /// <param name="vlrFormaPagto">Valor do desconto/acréscimo de cada forma de pagamento; se valor for igual a 0, será finalizado o restante do cupom fiscal</param>
        public RetornoIF EfetuaPagamentoCupomNaoFiscal(int idxFpgto, decimal vlrFormaPagto)
        {
            // Null message selects the formatted payment call.
            return EfetuaPagamentoCupomNaoFiscal(idxFpgto, vlrFormaPagto, null);
        }

        /// <summary>
        /// Finaliza o cupom não fiscal.
        /// </summary>
        public RetornoIF EncerraCupomNaoFiscal()
        {
            // Null message selects the default closing call.
            return EncerraCupomNaoFiscal(null);
        }

        /// <summary>
        /// Finaliza o cupom não fiscal.
        /// </summary>
        public RetornoIF EncerraCupomNaoFiscal(string msgPromo)
        {
            RetornoIF retorno = new RetornoIF();
            retorno.Retorno = RetornoIF.RetornaMensagem(-1);
            int Erro = 0;
            EstruturaPastas(true, "Daruma");
            try
            {
                // Null and empty messages both use the default close; anything else goes through
                // the message close.
                if (!string.IsNullOrEmpty(msgPromo))
                {
                    // The promotional text is limited to its first 619 characters.
                    msgPromo = StringFormatter.GetLeft(msgPromo, 619);
                    Erro = DarumaFramework.iCNFEncerrar_ECF_Daruma(msgPromo);
                }
                else
                {
                    Erro = DarumaFramework.iCNFEncerrarPadrao_ECF_Daruma();
                }
                TrataRetorno(Erro, out retorno);
                if (retorno.Erros.Count > 0 && !retorno.Erros.Exists(e => e.Codigo == 258))
                {
                    var statusSetor = RetornaStatus(29);
                    if (statusSetor.Retorno.Codigo != 285)
                        retorno = ECF.ConverteRetornoStatusEmRetornoPadrao(statusSetor);
                    else
                    {
                        // After a failure the receipt status is read with RetornaStatusCupomFiscal
                        // and must be 282 to keep the driver errors.
                        statusSetor = RetornaStatusCupomFiscal();
                        if (statusSetor.Retorno.Codigo != 282)
                            retorno = ECF.ConverteRetornoStatusEmRetornoPadrao(statusSetor);
                    }
                }
            }
            catch (Exception ex)
            {
                retorno.Retorno = RetornoIF.RetornaMensagem(0);
                retorno.Erros.Add(RetornoIF.RetornaMensagem(2, ex));
            }
            EstruturaPastas(false, "Daruma");
            return retorno;
        }
        #endregion Funções utilizadas no Cupom Não Fiscal
    }
}
