/*
 * Wraps BemaFi driver calls for a fiscal printer: non-fiscal receipts (items, totalization,
 * payment, closing, cancelling), linked non-fiscal vouchers and their reversals, a second copy,
 * per-day register file generation, the cash drawer, the paper cutter and opening the serial link.
 * Nearly every method follows one pattern: start from an unknown-code result, check paper status,
 * format each argument through a Valida helper, call the driver, and turn its integer code into a
 * RetornoIF with TrataRetorno, stopping at the first result that is not RetOk. After a failed
 * driver call, several methods query the printer status and report that status when it differs
 * from the expected one. UltimoItemNF is shared state: it counts items accepted in the open
 * receipt, is used to address the item increase, and is reset when a receipt is closed or
 * cancelled. Expected order is item receipts, totalization, payments, then closing; a voucher is
 * opened, printed and closed, as ImprimeCcd chains it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Draberix.Framework.Core;
using System.IO;
using Draberix.Framework.IO;
using System.IO.Ports;

namespace Draberix.Automacao.ECF.Bematech
{
    public partial class BemaECF : ECF, IECF
    {
        /// <summary>
        /// Registers one receipt for the non-fiscal totalizer tnf with amount vlrFpgto, then
        /// optionally applies an increase or discount to that item. Each step overwrites result,
        /// and the first result that is not RetOk is the one returned. The adjustment is tried only
        /// when the receipt succeeded and vlrAcresDesc is greater than zero, so a zero or negative
        /// amount skips it.
        /// </summary>
        public RetornoIF RecebeItemCupomNaoFiscal(string tnf, decimal vlrFpgto, IAD_IF iad, decimal vlrAcresDesc)
        {
            int retorno = 0;
            RetornoIF result = new RetornoIF();
            result.Retorno = RetornoIF.RetornaMensagem((int)SIGLA_IF.Desconhecido);

            String NomeFuncao = "BemaECF.RecebeItemCupomNaoFiscal";

            try
            {
                // Paper status comes first. Only the PapelAcabando code blocks the operation; any
                // other status code goes on, and ValidaTnf then replaces the status result.
                result = RetornaStatusPapelPresente();

                if (result.Retorno.Codigo != (int)eRetornoEcf.PapelAcabando)
                {
                    String sTnf;

                    // ValidaTnf yields sTnf, the string form of tnf that the driver receives; a
                    // non-OK result ends the method here.
                    result = ValidaTnf(tnf, out sTnf);

                    if (result.Retorno.Codigo == (int)eRetornoEcf.RetOk)
                    {
                        String sVlrFpgto;
                        
                        result = base.ValidaValorTnf(vlrFpgto, out sVlrFpgto);

                        if (result.Retorno.Codigo == (int)eRetornoEcf.RetOk)
                        {
                            retorno = BemaFi.Bematech_FI_EfetuaRecebimentoNaoFiscalMFD(sTnf, sVlrFpgto);
                            TrataRetorno(retorno, out result);

                            // The counter is incremented before the adjustment so that the item
                            // number sent to AcrescimoItemNaoFiscalMFD is the item this call just
                            // registered. If the adjustment later fails, the item stays counted,
                            // because the driver already accepted it.
                            if (result.Retorno.Codigo == (int)eRetornoEcf.RetOk)
                                UltimoItemNF++;

                            if (result.Retorno.Codigo == (int)eRetornoEcf.RetOk && vlrAcresDesc > 0)
                            {
                                String sVlrAcresDesc;
                                // The symbol string has two parts: its first and second characters
                                // are sent as two separate driver arguments, and sAcresDesc (the
                                // string without its first character) is what
                                // ValidaAcresDescItemNaoFiscal checks.
                                String sSinalAcresDesc = RetornaSimboloDescAcres(iad);
                                String sAcresDesc = sSinalAcresDesc.Remove(0, 1);

                                result = ValidaDescAcres(vlrAcresDesc, sSinalAcresDesc, out sVlrAcresDesc);

                                if (result.Retorno.Codigo == (int)eRetornoEcf.RetOk)
                                {
                                    // Checks the adjustment against the item amount vlrFpgto,
                                    // using configuracao.Iat; a non-OK result skips the driver
                                    // call.
                                    result = ECF.ValidaAcresDescItemNaoFiscal(vlrAcresDesc, vlrFpgto, sAcresDesc, this.configuracao.Iat);

                                    if (result.Retorno.Codigo == (int)eRetornoEcf.RetOk)
                                    {
                                        retorno = BemaFi.Bematech_FI_AcrescimoItemNaoFiscalMFD(UltimoItemNF.ToString().FillToLeft('0', 3), sSinalAcresDesc.Substring(0, 1), sSinalAcresDesc.Substring(1, 1), sVlrAcresDesc);
                                        TrataRetorno(retorno, out result);
                                    }
                                }
                            }
                        }
                    }
                }
                else
                {
                    // With paper running out, the status result is converted to the standard
                    // return form, so callers see the same shape as a driver error.
                    result = ConverteRetornoStatusEmRetornoPadrao(result);
                }
            }
            catch (Exception ex)
            {
                result.Retorno = RetornoIF.RetornaMensagem((int)SIGLA_IF.Desconhecido);
                result.Erros.Add(RetornoIF.RetornaMensagem((int)eMsgRetorno.ErroInesperado, ex));
            }

            return result;
        }

        /// <summary>
        /// Amount 0 fails the greater-than-zero test, so no adjustment is made and the DESCONTO
        /// argument has no effect.
        /// </summary>
        public RetornoIF RecebeItemCupomNaoFiscal(string tnf, decimal vlrFpgto)
        {
            return this.RecebeItemCupomNaoFiscal(tnf, vlrFpgto, IAD_IF.DESCONTO, 0);
        }

        /// <summary>
        /// Cancels one item of the open non-fiscal receipt after ValidaIndiceNF formats the index.
        /// UltimoItemNF is not changed here, so later items keep numbering after the cancelled one.
        /// </summary>
        public RetornoIF CancelaItemCupomNaoFiscal(int numItem)
        {
            RetornoIF result = new RetornoIF();
            result.Retorno = RetornoIF.RetornaMensagem((int)SIGLA_IF.Desconhecido);

            int retorno = 0;

            String NomeFuncao = "BemaECF.CancelaItemCupomNaoFiscal";

            try
            {
                String sNumItem = "";

                result = RetornaStatusPapelPresente();

                if (result.Retorno.Codigo != (int)eRetornoEcf.PapelAcabando)
                {
                    // ValidaIndiceNF yields the string index sent to the driver; when it is not
                    // RetOk, no cancel call is made.
                    result = ValidaIndiceNF(numItem, out sNumItem);

                    if (result.Retorno.Codigo == (int)eRetornoEcf.RetOk)
                    {
                        retorno = BemaFi.Bematech_FI_CancelaItemNaoFiscalMFD(sNumItem);
                        TrataRetorno(retorno, out result);
                    }
                }
                else
                {
                    result = ConverteRetornoStatusEmRetornoPadrao(result);
                }
            }
            catch (Exception ex)
            {
                result.Retorno = RetornoIF.RetornaMensagem((int)SIGLA_IF.Desconhecido);
                result.Erros.Add(RetornoIF.RetornaMensagem((int)eMsgRetorno.ErroInesperado, ex));
            }

            return result;
        }

        /// <summary>
        /// Delegates to the shared increase/discount cancel with false; the increase variant below
        /// passes true.
        /// </summary>
        public RetornoIF CancelaDescontoItemCupomNaoFiscal(int numItem)
        {
            return this.CancelaAcrescimoDescontoItemCupomNaoFiscal(numItem, false);
        }

        public RetornoIF CancelaAcrescimoItemCupomNaoFiscal(int numItem)
        {
            return this.CancelaAcrescimoDescontoItemCupomNaoFiscal(numItem, true);

        }

        /// <summary>
        /// Applies an optional increase and/or discount to the receipt total through
        /// TotalizaAcresDescCnf, then subtotals and totals. Case choice: (0, 0) skips
        /// TotalizaAcresDescCnf; (5, 0) passes (5, 0); (0, 3) passes (0, 3); (5, 3) passes (5, 3).
        /// So any nonzero pair is passed through unchanged.
        /// </summary>
        public RetornoIF TotalizaCupomNaoFiscal(decimal vlrAcres, decimal vlrDesc)
        {
            RetornoIF result = new RetornoIF();
            result.Retorno = RetornoIF.RetornaMensagem((int)SIGLA_IF.Desconhecido);

            int retorno = 0;

            String NomeFuncao = "BemaECF.TotalizaCupomNaoFiscal";

            try
            {
                result = RetornaStatusPapelPresente();

                if (result.Retorno.Codigo != (int)eRetornoEcf.PapelAcabando)
                {
                    // Resets result to RetOk so that when no adjustment is requested the
                    // totalization still runs. Without this reset, the paper status result would
                    // decide whether totalization happens.
                    result = new RetornoIF() { Retorno = RetornoIF.RetornaMensagem((int)eRetornoEcf.RetOk) };

                    if (vlrDesc == 0 && vlrAcres != 0)
                    {
                        result = this.TotalizaAcresDescCnf(vlrAcres, 0);
                    }
                    else if (vlrAcres == 0 && vlrDesc != 0)
                    {
                        result = this.TotalizaAcresDescCnf(0, vlrDesc);
                    }
                    else if (vlrAcres != 0 && vlrDesc != 0)
                    {
                        result = this.TotalizaAcresDescCnf(vlrAcres, vlrDesc);
                    }

                    if (result.Retorno.Codigo == (int)eRetornoEcf.RetOk)
                    {
                        // The subtotal call is made before the total call, and only the total
                        // call's code goes to TrataRetorno.
                        retorno = BemaFi.Bematech_FI_SubTotalizaRecebimentoMFD();
                        retorno = BemaFi.Bematech_FI_TotalizaRecebimentoMFD();

                        TrataRetorno(retorno, out result);
                    }

                    // An item-level adjustment error is replaced with the total-level message,
                    // because here the adjustment applies to the whole receipt. This reads
                    // Erros[0], so a Desconhecido result is expected to carry at least one error.
                    if (result.Retorno.Codigo == (int)SIGLA_IF.Desconhecido)
                    {
                        if (result.Erros[0].Codigo == (int)eMsgRetorno.ErroAcrDescItemCupom)
                        {
                            result.Erros.RemoveRange(0, 1);
                            result.Erros.Add(RetornoIF.RetornaMensagem((int)eMsgRetorno.ErroAcrDescTotCupom));
                        }
                    }
                }
                else
                {
                    result = ConverteRetornoStatusEmRetornoPadrao(result);
                }
            }
            catch (Exception ex)
            {
                result.Retorno = RetornoIF.RetornaMensagem((int)SIGLA_IF.Desconhecido);
                result.Erros.Add(RetornoIF.RetornaMensagem((int)eMsgRetorno.ErroInesperado, ex));
            }

            return result;
        }

        public RetornoIF TotalizaCupomNaoFiscal()
        {
            return this.TotalizaCupomNaoFiscal((decimal) 0.00, (decimal)0.00);
        }

        /// <summary>
        /// Pays part of the non-fiscal receipt with the payment form at idxFpgto. Callers pass a
        /// 1-based index that becomes 0-based before validation: 3 becomes 2, while 0 or a negative
        /// value is left as it is. A non-empty msgAdicional selects the driver call that also
        /// prints a description.
        /// </summary>
        public RetornoIF EfetuaPagamentoCupomNaoFiscal(int idxFpgto, decimal vlrFormaPagto, string msgAdicional)
        {
            int retorno = 0;
            RetornoIF result = new RetornoIF();
            result.Retorno = RetornoIF.RetornaMensagem((int)SIGLA_IF.Desconhecido);

            if (idxFpgto > 0)
                idxFpgto--;

            String NomeFuncao = "BemaECF.EfetuaPagamentoCupomNaoFiscal";

            try
            {
                result = RetornaStatusPapelPresente();

                if (result.Retorno.Codigo != (int)eRetornoEcf.PapelAcabando)
                {
                    String sIdxFpgto = null;

                    // ValidaFPGTO checks the 0-based index and formats it; ValidaValorPgto then
                    // formats the amount, and either one failing skips the driver.
                    result = ValidaFPGTO(idxFpgto, out sIdxFpgto);

                    if (result.Retorno.Codigo == (int)eRetornoEcf.RetOk)
                    {
                        String sVlrFormaPagto;

                        result = base.ValidaValorPgto(vlrFormaPagto, out sVlrFormaPagto);

                        if (result.Retorno.Codigo == (int)eRetornoEcf.RetOk)
                        {
                            if (string.IsNullOrEmpty(msgAdicional))
                            {
                                retorno = BemaFi.Bematech_FI_EfetuaFormaPagamento(sIdxFpgto, sVlrFormaPagto);
                                TrataRetorno(retorno, out result);
                            }
                            else
                            {
                                // The description is shortened with GetLeft(80) before it is sent.
                                msgAdicional = msgAdicional.GetLeft(80);

                                retorno = BemaFi.Bematech_FI_EfetuaFormaPagamentoDescricaoForma(sIdxFpgto, sVlrFormaPagto, msgAdicional);
                                TrataRetorno(retorno, out result);
                            }
                        }
                    }

                    // An invalid payment form error is reported as the totalizer-specific message,
                    // with the same Erros[0] precondition as in TotalizaCupomNaoFiscal.
                    if (result.Retorno.Codigo == (int)SIGLA_IF.Desconhecido)
                    {
                        if (result.Erros[0].Codigo == (int)eMsgRetorno.ErroFpgInvalido)
                        {
                            result.Erros.RemoveRange(0, 1);
                            result.Erros.Add(RetornoIF.RetornaMensagem((int)eMsgRetorno.ErroFpgTotalizadorInvalido));
                        }
                    }                    
                }
                else
                {
                    result = ConverteRetornoStatusEmRetornoPadrao(result);
                }
            }
            catch (Exception ex)
            {
                result.Retorno = RetornoIF.RetornaMensagem((int)SIGLA_IF.Desconhecido);
                result.Erros.Add(RetornoIF.RetornaMensagem((int)eMsgRetorno.ErroInesperado, ex));
            }

            return result;
        }

        public RetornoIF EfetuaPagamentoCupomNaoFiscal(int idxFpgto, decimal vlrFormaPagto)
        {
            return this.EfetuaPagamentoCupomNaoFiscal(idxFpgto, vlrFormaPagto, null);
        }

        /// <summary>
        /// Closes without a promotional message; the driver then receives an empty string.
        /// </summary>
        public RetornoIF EncerraCupomNaoFiscal()
        {
            return this.EncerraCupomNaoFiscal(null);
        }

        /// <summary>
        /// Closes the non-fiscal receipt and prints msgPromo, shortened with GetLeft(490), or an
        /// empty string when msgPromo is null or empty.
        /// </summary>
        public RetornoIF EncerraCupomNaoFiscal(string msgPromo)
        {
            RetornoIF result = new RetornoIF();
            result.Retorno = RetornoIF.RetornaMensagem((int)SIGLA_IF.Desconhecido);

            int retorno = 0;

            String NomeFuncao = "BemaECF.EncerraCupomNaoFiscal";

            try
            {
                result = RetornaStatusPapelPresente();

                if (result.Retorno.Codigo != (int)eRetornoEcf.PapelAcabando)
                {
                    if (!string.IsNullOrEmpty(msgPromo))
                    {
                        msgPromo = msgPromo.GetLeft(490);
                        retorno = BemaFi.Bematech_FI_FechaRecebimentoNaoFiscalMFD(msgPromo);
                    }
                    else
                    {
                        retorno = BemaFi.Bematech_FI_FechaRecebimentoNaoFiscalMFD("");
                    }
                    TrataRetorno(retorno, out result);

                    // Only a successful close resets the item counter, so the first item of the
                    // next receipt is numbered 1 after its increment. A failed close keeps the
                    // counter, so the open receipt keeps numbering.
                    if (result.Retorno.Codigo == (int)eRetornoEcf.RetOk)
                        this.UltimoItemNF = 0;

                }
                else
                {
                    result = ConverteRetornoStatusEmRetornoPadrao(result);
                }
            }
            catch (Exception ex)
            {
                result.Retorno = RetornoIF.RetornaMensagem((int)SIGLA_IF.Desconhecido);
                result.Erros.Add(RetornoIF.RetornaMensagem((int)eMsgRetorno.ErroInesperado, ex));
            }

            return result;
        }

        /// <summary>
        /// Cancels the current non-fiscal receipt, passing three empty strings to the driver.
        /// </summary>
        public RetornoIF CancelaCupomNaoFiscal()
        {
            RetornoIF result = new RetornoIF() { Retorno = RetornoIF.RetornaMensagem((int)SIGLA_IF.Desconhecido) };

            String NomeFuncao = "BemaECF.CancelaCupomNaoFiscal";

            try
            {
                result = RetornaStatusPapelPresente();

                if (result.Retorno.Codigo != (int)eRetornoEcf.PapelAcabando)
                {
                    int retorno = BemaFi.Bematech_FI_CancelaRecebimentoNaoFiscalMFD("", "", "");
                    TrataRetorno(retorno, out result);

                    // A "no receipt to cancel" error is swapped for the non-fiscal-specific
                    // message. Every other code, not only success, goes to the else branch and
                    // resets UltimoItemNF.
                    if (result.Retorno.Codigo == (int)SIGLA_IF.Desconhecido)
                    {
                        if (result.Erros[0].Codigo == (int)eMsgRetorno.ErroCancelaCupomSemCupom)
                        {
                            result.Erros.RemoveRange(0, 1);
                            result.Erros.Add(RetornoIF.RetornaMensagem((int)eMsgRetorno.ErroCancelaCupomNCnf));
                        }
                    }
                    else
                    {
                        UltimoItemNF = 0;
                    }
                }
                else
                {
                    result = ConverteRetornoStatusEmRetornoPadrao(result);
                }
            }
            catch (Exception ex)
            {
                result.Retorno = RetornoIF.RetornaMensagem((int)SIGLA_IF.Desconhecido);
                result.Erros.Add(RetornoIF.RetornaMensagem((int)eMsgRetorno.ErroInesperado, ex));
            }

            return result;
        }

        /// <summary>
        /// Opens a linked non-fiscal voucher for the payment form idxFpgto and the receipt number
        /// coo. Unlike EfetuaPagamentoCupomNaoFiscal, the index is decremented with no guard, so 1
        /// becomes 0 and 0 becomes -1, and ValidaFPGTO decides whether that value is accepted.
        /// </summary>
        public RetornoIF AbreCcd(int idxFpgto, int coo, decimal vlrFormaPagto, ConsumidorIF consumidor)
        {
            RetornoIF result = new RetornoIF();
            result.Retorno = RetornoIF.RetornaMensagem((int)SIGLA_IF.Desconhecido);

            int retorno = 0;
            idxFpgto--;

            String NomeFuncao = "BemaECF.AbreCcd";
            try
            {
                result = RetornaStatusPapelPresente();

                if (result.Retorno.Codigo != (int)eRetornoEcf.PapelAcabando)
                {
                    String sIdxFpgto = null;

                    result = ValidaFPGTO(idxFpgto, out sIdxFpgto);

                    if (result.Retorno.Codigo == (int)eRetornoEcf.RetOk)
                    {
                        String sCoo;

                        // COO is validated and formatted with width 6.
                        result = ValidaCOO(coo, 6, out sCoo);

                        if (result.Retorno.Codigo == (int)eRetornoEcf.RetOk)
                        {
                            String sVlrFormaPagto;

                            result = base.ValidaValorPgto(vlrFormaPagto, out sVlrFormaPagto);

                            if (result.Retorno.Codigo == (int)eRetornoEcf.RetOk)
                            {
                                // With no consumer or no CpfCnpj, the plain open call is used.
                                // Otherwise the MFD variant also receives document, name and
                                // address, shortened by GetLeft to 29, 30 and 80 characters.
                                if (consumidor == null || consumidor.CpfCnpj == null)
                                {
                                    retorno = BemaFi.Bematech_FI_AbreComprovanteNaoFiscalVinculado(sIdxFpgto, sVlrFormaPagto, sCoo);
                                }
                                else
                                {
                                    String cgc = consumidor.CpfCnpj.AsString().GetLeft(29);
                                    String nome = consumidor.RazaoSocial.AsString().GetLeft(30);
                                    String endereco = consumidor.Endereco.AsString().GetLeft(80);

                                    retorno = BemaFi.Bematech_FI_AbreComprovanteNaoFiscalVinculadoMFD(sIdxFpgto, sVlrFormaPagto, sCoo, cgc, nome, endereco);
                                }

                                TrataRetorno(retorno, out result);

                                // After a failure (errors present, none of them EcfSemErro), the
                                // voucher status is queried. If the voucher is not open (status
                                // other than CcdAberto), that status replaces the driver error; if
                                // it is open, the driver's error is kept. The same re-check
                                // appears below with other status options.
                                if (result.Erros.Count > 0 && !result.Erros.Exists(e => e.Codigo == (int)eMsgRetorno.EcfSemErro))
                                {
                                    RetornoIF retStatus = this.RetornaStatus((int)eOpcStatusECF.StatusComprovanteCNF);

                                    if (retStatus.Retorno.Codigo != (int)eRetornoEcf.CcdAberto)
                                    {
                                        result = ConverteRetornoStatusEmRetornoPadrao(retStatus);
                                    }
                                }
                            }
                        }
                    }
                }
                else
                {
                    result = ConverteRetornoStatusEmRetornoPadrao(result);
                }
            }
            catch (Exception ex)
            {
                result.Retorno = RetornoIF.RetornaMensagem((int)SIGLA_IF.Desconhecido);
                result.Erros.Add(RetornoIF.RetornaMensagem((int)eMsgRetorno.ErroInesperado, ex));
            }

            return result;
        }

        /// <summary>
        /// Sends voucher text to the printer, with accented characters normalized. A text of up to
        /// 618 characters goes in one call. A longer one is cut into 618-character blocks: 1300
        /// characters become blocks of 618, 618 and 64. This assumes texto is not null.
        /// </summary>
        public RetornoIF ImprimeTextoCcd(string texto)
        {
            RetornoIF result = new RetornoIF();
            result.Retorno = RetornoIF.RetornaMensagem((int)SIGLA_IF.Desconhecido);

            int retorno = 0;

            String NomeFuncao = "BemaECF.ImprimeTextoCcd";

            try
            {
                result = RetornaStatusPapelPresente();

                if (result.Retorno.Codigo != (int)eRetornoEcf.PapelAcabando)
                {
                    int Bloco = 618;

                    if (texto.Length > Bloco)
                    {
                        while (texto.Length > 0)
                        {
                            texto = texto.AsString();

                            string bloco;

                            // Full blocks are cut from the front; the last, shorter block takes
                            // whatever remains and empties texto, which ends the loop.
                            if (texto.Length >= Bloco)
                            {
                                bloco = texto.Substring(0, Bloco);
                                texto = texto.Remove(0, Bloco);
                            }
                            else
                            {
                                bloco = texto;
                                texto = texto.Remove(0, texto.Length);
                            }

                            retorno = BemaFi.Bematech_FI_UsaComprovanteNaoFiscalVinculado(bloco.NormalizeAccentedCharacters());

                            TrataRetorno(retorno, out result);

                            // The first block that fails stops the loop, so the remaining blocks
                            // are not sent.
                            if (result.Retorno.Codigo == (int)SIGLA_IF.Desconhecido)
                            {
                                break;
                            }
                        }

                        // The status re-check runs only on the multi-block path; a single-call
                        // text returns TrataRetorno's result directly.
                        if (result.Erros.Count > 0 && !result.Erros.Exists(e => e.Codigo == (int)eMsgRetorno.EcfSemErro))
                        {
                            RetornoIF retStatus = this.RetornaStatus((int)eOpcStatusECF.StatusCNFAberto);

                            if (retStatus.Retorno.Codigo != (int)eRetornoEcf.CnfAberto)
                            {
                                result = ConverteRetornoStatusEmRetornoPadrao(retStatus);
                            }
                        }
                    }
                    else
                    {
                        retorno = BemaFi.Bematech_FI_UsaComprovanteNaoFiscalVinculado(texto.NormalizeAccentedCharacters());
                        TrataRetorno(retorno, out result);
                    }
                }
                else
                {
                    result = ConverteRetornoStatusEmRetornoPadrao(result);
                }
            }
            catch (Exception ex)
            {
                result.Retorno = RetornoIF.RetornaMensagem((int)SIGLA_IF.Desconhecido);
                result.Erros.Add(RetornoIF.RetornaMensagem((int)eMsgRetorno.ErroInesperado, ex));
            }

            return result;
        }

        /// <summary>
        /// Closes the open linked voucher. After a failure, it reports the StatusCNFAberto status
        /// when that status differs from CnfAberto.
        /// </summary>
        public RetornoIF EncerraCcd()
        {
            RetornoIF result = new RetornoIF();
            result.Retorno = RetornoIF.RetornaMensagem((int)SIGLA_IF.Desconhecido);

            int retorno = 0;

            String NomeFuncao = "BemaECF.EncerraCcd";
            try
            {
                result = RetornaStatusPapelPresente();

                if (result.Retorno.Codigo != (int)eRetornoEcf.PapelAcabando)
                {
                    retorno = BemaFi.Bematech_FI_FechaComprovanteNaoFiscalVinculado();
                    TrataRetorno(retorno, out result);

                    if (result.Erros.Count > 0 && !result.Erros.Exists(e => e.Codigo == (int)eMsgRetorno.EcfSemErro))
                    {
                        RetornoIF retStatus = this.RetornaStatus((int)eOpcStatusECF.StatusCNFAberto);

                        if (retStatus.Retorno.Codigo != (int)eRetornoEcf.CnfAberto)
                        {
                            result = ConverteRetornoStatusEmRetornoPadrao(retStatus);
                        }
                    }
                }
                else
                {
                    result = ConverteRetornoStatusEmRetornoPadrao(result);
                }
            }
            catch (Exception ex)
            {
                result.Retorno = RetornoIF.RetornaMensagem((int)SIGLA_IF.Desconhecido);
                result.Erros.Add(RetornoIF.RetornaMensagem((int)eMsgRetorno.ErroInesperado, ex));
            }

            return result;
        }

        /// <summary>
        /// Runs open, print and close in order, stopping at the first result that is not RetOk and
        /// returning it. When printing fails, the voucher is not closed here.
        /// </summary>
        public RetornoIF ImprimeCcd(int idxFpgto, int coo, decimal vlrFormaPagto, string texto, ConsumidorIF consumidor)
        {
            RetornoIF result = this.AbreCcd(idxFpgto, coo, vlrFormaPagto, consumidor);

            if (result.Retorno.Codigo == (int)eRetornoEcf.RetOk)
            {
                result = this.ImprimeTextoCcd(texto);

                if (result.Retorno.Codigo == (int)eRetornoEcf.RetOk)
                {
                    result = this.EncerraCcd();
                }
            }

            return result;
        }

        /// <summary>
        /// Reverses a linked voucher. coo only chooses the branch: zero, or a null consumer,
        /// selects the reversal without consumer data. Otherwise the consumer fields are sent, and
        /// the voucher is closed right away when the reversal call returned 1.
        /// </summary>
        public RetornoIF EstornaCcd(int coo, ConsumidorIF consumidor)
        {
            RetornoIF result = new RetornoIF();
            result.Retorno = RetornoIF.RetornaMensagem((int)SIGLA_IF.Desconhecido);

            int retorno = 0;
            
            String NomeFuncao = "BemaECF.EstornaCcd";

            try
            {
                result = new RetornoIF();
                result = RetornaStatusPapelPresente();

                if (result.Retorno.Codigo != (int)eRetornoEcf.PapelAcabando)
                {
                    if (coo == 0 || consumidor == null)
                    {
                        retorno = BemaFi.Bematech_FI_EstornoNaoFiscalVinculadoMFD("", "", "");
                        TrataRetorno(retorno, out result);

                        // On failure, the CNF-vinculado status is queried, and it replaces the
                        // driver error unless it equals cnfVincBaixado.
                        if (result.Erros.Count > 0 && !result.Erros.Exists(e => e.Codigo == (int)eMsgRetorno.EcfSemErro))
                        {
                            RetornoIF retStatus = this.RetornaStatus((int)eOpcStatusECF.StatusCNFVincBaixado);

                            if (retStatus.Retorno.Codigo != (int)eRetornoEcf.cnfVincBaixado)
                            {
                                result = ConverteRetornoStatusEmRetornoPadrao(retStatus);
                            }
                        }
                    }
                    else
                    {
                        // The truncated values (20, 79 and 30 characters) are written back into
                        // the caller's ConsumidorIF, so the caller's object is changed.
                        consumidor.CpfCnpj = consumidor.CpfCnpj.GetLeft(20);
                        consumidor.Endereco = consumidor.Endereco.GetLeft(79);
                        consumidor.RazaoSocial = consumidor.RazaoSocial.GetLeft(30);

                        retorno = BemaFi.Bematech_FI_EstornoNaoFiscalVinculadoMFD(consumidor.CpfCnpj, consumidor.RazaoSocial, consumidor.Endereco);
                        TrataRetorno(retorno, out result);

                        // The close runs only when the reversal returned 1; its TrataRetorno
                        // result then replaces the reversal's result.
                        if (retorno == 1)
                        {
                            retorno = BemaFi.Bematech_FI_FechaComprovanteNaoFiscalVinculado();
                            TrataRetorno(retorno, out result);

                        }

                        if (result.Erros.Count > 0 && !result.Erros.Exists(e => e.Codigo == (int)eMsgRetorno.EcfSemErro))
                        {
                            RetornoIF retStatus = this.RetornaStatus((int)eOpcStatusECF.StatusCNFVincBaixado);

                            if (retStatus.Retorno.Codigo != (int)eRetornoEcf.cnfVincBaixado)
                            {
                                result = ConverteRetornoStatusEmRetornoPadrao(retStatus);
                            }
                        }
                    }

                }
                else
                {
                    result = ConverteRetornoStatusEmRetornoPadrao(result);
                }
            }
            catch (Exception ex)
            {
                result.Retorno = RetornoIF.RetornaMensagem((int)SIGLA_IF.Desconhecido);
                result.Erros.Add(RetornoIF.RetornaMensagem((int)eMsgRetorno.ErroInesperado, ex));
            }

            return result;
        }

        /// <summary>
        /// Reversal with no consumer data; coo 0 selects the empty-argument call.
        /// </summary>
        public RetornoIF EstornaCcd()
        {
            return this.EstornaCcd(0, null);
        }

        /// <summary>
        /// Reverses a voucher linked to an earlier receipt (cooCF) and voucher (cooCCD). If either
        /// number is 0, it falls back to the two-argument EstornaCcd with coo 0, passing the
        /// consumer when it is not null. With both numbers set, it sends the payment form, the
        /// amount formatted by ToDecimalFormat(2) and both numbers as plain decimal strings: 1234
        /// is sent as "1234".
        /// </summary>
        public RetornoIF EstornaCcd(int idxFpgto, decimal vlrFormaPagto, int cooCF, int cooCCD, ConsumidorIF consumidor)
        {
            RetornoIF result = new RetornoIF();
            result.Retorno = RetornoIF.RetornaMensagem((int)SIGLA_IF.Desconhecido);

            int retorno = 0;
            // The 1-based payment index becomes 0-based before validation, as in AbreCcd.
            idxFpgto--;


            String NomeFuncao = "BemaECF.EstornaCcd";

            try
            {
                result = new RetornoIF();
                result = this.RetornaStatusPapelPresente();

                if (result.Retorno.Codigo != (int)eRetornoEcf.PapelAcabando)
                {
                    String IdxFpgto = null;

                    // Every branch below assigns result again, so the validation's result is not
                    // what the caller receives.
                    result = ValidaFPGTO(idxFpgto, out IdxFpgto);


                    if (cooCF == 0)
                    {
                        if (consumidor.IsNull())
                            result = EstornaCcd(0, null);
                        else
                            result = EstornaCcd(0, consumidor);
                    }
                    else if (cooCCD == 0)
                    {
                        if (cooCCD == 0)
                        {
                            if (consumidor.IsNull())
                                result = EstornaCcd(0, null);
                            else
                                result = EstornaCcd(0, consumidor);
                        }
                    }
                    else
                    {
                        if (consumidor.IsNull())
                        {
                            // Without a consumer, the three consumer arguments are sent as empty
                            // strings.
                            retorno = BemaFi.Bematech_FI_EstornoNaoFiscalVinculadoPosteriorMFD(IdxFpgto, vlrFormaPagto.ToDecimalFormat(2), cooCF.ToString(), cooCCD.ToString(), "", "", "");
                            TrataRetorno(retorno, out result);

                            if (result.Erros.Count > 0 && !result.Erros.Exists(e => e.Codigo == (int)eMsgRetorno.EcfSemErro))
                            {
                                RetornoIF retStatus = this.RetornaStatus((int)eOpcStatusECF.StatusCNFVincBaixado);

                                if (retStatus.Retorno.Codigo != (int)eRetornoEcf.cnfVincBaixado)
                                {
                                    result = ConverteRetornoStatusEmRetornoPadrao(retStatus);
                                }
                            }
                        }
                        else
                        {
                            // As in the two-argument overload, the consumer's fields are truncated
                            // in place before being sent.
                            consumidor.CpfCnpj = consumidor.CpfCnpj.GetLeft(20);
                            consumidor.Endereco = consumidor.Endereco.GetLeft(79);
                            consumidor.RazaoSocial = consumidor.RazaoSocial.GetLeft(30);

                            retorno = BemaFi.Bematech_FI_EstornoNaoFiscalVinculadoPosteriorMFD(IdxFpgto, vlrFormaPagto.ToDecimalFormat(2), cooCF.ToString(), cooCCD.ToString(), consumidor.CpfCnpj, consumidor.RazaoSocial, consumidor.Endereco);
                            TrataRetorno(retorno, out result);

                            if (result.Erros.Count > 0 && !result.Erros.Exists(e => e.Codigo == (int)eMsgRetorno.EcfSemErro))
                            {
                                RetornoIF retStatus = this.RetornaStatus((int)eOpcStatusECF.StatusCNFVincBaixado);

                                if (retStatus.Retorno.Codigo != (int)eRetornoEcf.cnfVincBaixado)
                                {
                                    result = ConverteRetornoStatusEmRetornoPadrao(retStatus);
                                }
                            }
                        }
                    }

                }
                else
                {
                    result = ConverteRetornoStatusEmRetornoPadrao(result);
                }

            }
            catch (Exception ex)
            {
                result.Retorno = RetornoIF.RetornaMensagem((int)SIGLA_IF.Desconhecido);
                result.Erros.Add(RetornoIF.RetornaMensagem((int)eMsgRetorno.ErroInesperado, ex));
            }

            return result;
        }

        /// <summary>
        /// Prints a second copy of the linked voucher after the paper check; no status re-check
        /// follows.
        /// </summary>
        public RetornoIF ImprimeSegundaViaCcd()
        {
            RetornoIF result = new RetornoIF();
            result.Retorno = RetornoIF.RetornaMensagem((int)SIGLA_IF.Desconhecido);

            int retorno = 0;

            String NomeFuncao = "BemaECF.ImprimeSegundaViaCcd";

            try
            {
                result = RetornaStatusPapelPresente();

                if (result.Retorno.Codigo != (int)eRetornoEcf.PapelAcabando)
                {
                    retorno = BemaFi.Bematech_FI_SegundaViaNaoFiscalVinculadoMFD();
                    TrataRetorno(retorno, out result);
                }
                else
                {
                    result = ConverteRetornoStatusEmRetornoPadrao(result);
                }
            }
            catch (Exception ex)
            {
                result.Retorno = RetornoIF.RetornaMensagem((int)SIGLA_IF.Desconhecido);
                result.Erros.Add(RetornoIF.RetornaMensagem((int)eMsgRetorno.ErroInesperado, ex));
            }

            return result;
        }

        /// <summary>
        /// Builds per-day register files for the interval [inicio, final] and moves them into
        /// diretorio. It requires the EcfLigado code from RetornaStatusDllSintegra, and inicio not
        /// after final; otherwise MsgDataFinalMenorInicial is reported. It reads the serial number,
        /// downloads the memory for the whole interval into download.mfd in the current directory,
        /// and then, for each day, generates that day's registers from that file.
        /// </summary>
        public RetornoIF GerarArquivoNFPaulista(string diretorio, DateTime inicio, DateTime final)
        {
            RetornoIF result = new RetornoIF() { Retorno = RetornoIF.RetornaMensagem((int)SIGLA_IF.Desconhecido) };

            int retorno = 0;

            String NomeFuncao = "BemaECF.GerarArquivoNFPaulista";
            try
            {
                result = RetornaStatusDllSintegra();

                if (result.Retorno.Codigo == (int)eRetornoEcf.EcfLigado)
                {
                    if (inicio <= final)
                    {
                        // VerificaDiretorio receives diretorio by ref and may replace it; a non-OK
                        // result is reported as ErroDiretorioSintegra.
                        result = VerificaDiretorio(ref diretorio);

                        if (result.Retorno.Codigo == (int)eRetornoEcf.RetOk)
                        {
                            String sInicioCom = inicio.ToShortDateString().Replace("/", "");
                            String sFinalCom = final.ToShortDateString().Replace("/", "");


                            // The serial number is read into a buffer with capacity 21, and later
                            // used to build the expected file name.
                            StringBuilder nsr = new StringBuilder(21);
                            retorno = BemaFi.Bematech_FI_NumeroSerieMFD(nsr);

                            retorno = BemaFi.Bematech_FI_DownloadMFD(Directory.GetCurrentDirectory() + @"\download.mfd", "1", inicio.ToString("dd/MM/yyyy"), final.ToString("dd/MM/yyyy"), "1");

                            TrataRetorno(retorno, out result);

                            // One pass per day, both ends included, so a three-day interval gives
                            // three passes. Once a day's result is not RetOk, later passes skip
                            // their body.
                            for (DateTime dt = inicio; dt <= final; dt = dt.AddDays(1))
                            {
                                if (result.Retorno.Codigo == (int)eRetornoEcf.RetOk)
                                {
                                    int tentativas = 0;
                                    retorno = 0;


                                    // At most two generation attempts per day, stopping early when
                                    // the call returns 1. If the first call fails and the second
                                    // returns 1, the files are moved and tentativas ends at 2.
                                    while (tentativas < 2 && retorno != 1)
                                    {
                                        retorno = BemaFi.Bematech_FI_GeraRegistrosCAT52MFD(Directory.GetCurrentDirectory() + @"\download.mfd", dt.ToShortDateString());

                                        if (retorno == 1)
                                        {
                                            string nome = NomeArquivoNFP(dt.ToString("ddMMyy"), nsr.ToString());
                                            // Generated files are found in the current directory
                                            // with the pattern BE*. followed by the last three
                                            // characters of the name from NomeArquivoNFP, and each
                                            // one is moved with FileHelper.TryMove.
                                            String[] files = Directory.GetFiles(Directory.GetCurrentDirectory() + "\\", "BE*." + nome.GetRight(3));

                                            for (int i = 0; i < files.Length; i++)
                                            {
                                                FileHelper.TryMove(files[i], diretorio);
                                            }
                                        }

                                        tentativas++;
                                    }

                                    // Only the last attempt's return code is evaluated. The
                                    // re-check then compares against cnfVincBaixado, like the
                                    // reversals do.
                                    TrataRetorno(retorno, out result);

                                    if (result.Erros.Count > 0 && !result.Erros.Exists(e => e.Codigo == (int)eMsgRetorno.EcfSemErro))
                                    {
                                        RetornoIF retStatus = this.RetornaStatus((int)eOpcStatusECF.StatusCNFVincBaixado);

                                        if (retStatus.Retorno.Codigo != (int)eRetornoEcf.cnfVincBaixado)
                                        {
                                            result = ConverteRetornoStatusEmRetornoPadrao(retStatus);
                                        }
                                    }
                                }
                            }
                        }
                        else
                        {
                            result.Erros.Add(RetornoIF.RetornaMensagem((int)eMsgRetorno.ErroDiretorioSintegra));
                            result.Retorno = RetornoIF.RetornaMensagem((int)SIGLA_IF.Desconhecido);
                        }
                    }
                    else
                    {
                        result.Retorno = RetornoIF.RetornaMensagem((int)SIGLA_IF.Desconhecido);
                        result.Erros.Add(RetornoIF.RetornaMensagem((int)eMsgRetorno.MsgDataFinalMenorInicial));
                    }
                }
                else
                {
                    result = ConverteRetornoStatusEmRetornoPadrao(result);
                }
            }
            catch (Exception ex)
            {
                result.Retorno = RetornoIF.RetornaMensagem((int)SIGLA_IF.Desconhecido);
                result.Erros.Add(RetornoIF.RetornaMensagem((int)eMsgRetorno.ErroInesperado, ex));
            }

            return result;
        }

        /// <summary>
        /// Fires the cash drawer. Unlike the receipt methods, it makes no paper check first.
        /// </summary>
        public RetornoIF AbreGaveta()
        {
            RetornoIF result = new RetornoIF();
            result.Retorno = RetornoIF.RetornaMensagem((int)SIGLA_IF.Desconhecido);

            int retorno = 0;

            String NomeFuncao = "BemaECF.AbreGaveta";

            try
            {
                retorno = BemaFi.Bematech_FI_AcionaGaveta();
                TrataRetorno(retorno, out result);

            }
            catch (Exception ex)
            {
                result.Retorno = RetornoIF.RetornaMensagem((int)SIGLA_IF.Desconhecido);
                result.Erros.Add(RetornoIF.RetornaMensagem((int)eMsgRetorno.ErroInesperado, ex));
            }

            return result;
        }

        /// <summary>
        /// Fires the cutter. PARCIAL maps to CorteParcial, and every other CORTE_IF value maps to
        /// CorteTotal. After a failure, the StatusCNFAberto status replaces the error unless it is
        /// CnfAberto.
        /// </summary>
        public RetornoIF AcionaGuilhotina(CORTE_IF corte)
        {
            RetornoIF result = new RetornoIF();
            result.Retorno = RetornoIF.RetornaMensagem((int)SIGLA_IF.Desconhecido);

            int retorno = 0;

            String NomeFuncao = "BemaECF.AcionaGuilhotina";

            try
            {
                int iCorte = 0;

                if (corte == CORTE_IF.PARCIAL)
                {
                    iCorte = (int)eGuilhotinaCortar.CorteParcial;
                }
                else
                {
                    iCorte = (int)eGuilhotinaCortar.CorteTotal;
                }
                retorno = BemaFi.Bematech_FI_AcionaGuilhotinaMFD(iCorte);
                TrataRetorno(retorno, out result);

                if (result.Erros.Count > 0 && !result.Erros.Exists(e => e.Codigo == (int)eMsgRetorno.EcfSemErro))
                {
                    RetornoIF retStatus = this.RetornaStatus((int)eOpcStatusECF.StatusCNFAberto);

                    if (retStatus.Retorno.Codigo != (int)eRetornoEcf.CnfAberto)
                    {
                        result = ConverteRetornoStatusEmRetornoPadrao(retStatus);
                    }
                }

            }
            catch (Exception ex)
            {
                result.Retorno = RetornoIF.RetornaMensagem((int)SIGLA_IF.Desconhecido);
                result.Erros.Add(RetornoIF.RetornaMensagem((int)eMsgRetorno.ErroInesperado, ex));
            }

            return result;
        }

        public RetornoIF AcionaGuilhotina()
        {
            return this.AcionaGuilhotina(CORTE_IF.TOTAL);
        }

        /// <summary>
        /// Opens the serial link on port porta. It copies the driver DLLs, requires the EcfLigado
        /// code from RetornaStatusDllFabricante and a clean VerificaPortaCom, and replaces
        /// configuracao with a freshly loaded BemaCFG. It then rewrites the driver INI file with
        /// the port, opens the port and, when the status allows, loads the rates, payment forms and
        /// totalizers.
        /// </summary>
        public RetornoIF AbreComunicacao(string porta, int velocidade)
        {
            RetornoIF result = new RetornoIF();
            result.Retorno = RetornoIF.RetornaMensagem((int)SIGLA_IF.Desconhecido);

            int retorno = 0;

            String NomeFuncao = "BemaECF.AbreComunicacao";

            try
            {
                CopiaDllsPastaDrivers();

                result = this.RetornaStatusDllFabricante();

                if (result.Retorno.Codigo == (int)eRetornoEcf.EcfLigado)
                {
                    result = VerificaPortaCom(porta);

                    if (result.Erros.Count == 0)
                    {
                        this.configuracao = new BemaCFG();
                        string baseDir = Directory.GetCurrentDirectory();

                        configuracao.Carregar();

                        string path = baseDir + "\\" + configuracao.NomeIni;

                        bool existe = File.Exists(path);

                        StreamReader sr = new StreamReader(path);

                        string line = " ";
                        List<string> arquivo = new List<string>();

                        // Copies the INI file line by line. Any line containing "Porta" anywhere
                        // is replaced, so with porta "COM3" it becomes "Porta=COM3". The reader is
                        // closed before the file is deleted and written again in ASCII.
                        while ((line = sr.ReadLine()) != null)
                        {
                            arquivo.Add(line);

                            if (line.IndexOf("Porta") > -1)
                            {
                                arquivo.Remove(line);
                                line = "Porta=" + porta;
                                arquivo.Add(line);
                            }
                        }
                        sr.Close();

                        File.Delete(path);
                        FileHelper.Write(baseDir + "\\" + configuracao.NomeIni, arquivo, true, Encoding.ASCII, true, true);
                        existe = true;

                        retorno = BemaFi.Bematech_FI_AbrePortaSerial();

                        TrataRetorno(retorno, out result);

                        // The status query replaces the open-port result. Any code other than
                        // EcfDesligado is reported as Desconhecido, with a single EcfSemErro error
                        // after the list is cleared. Only EcfDesligado leads to the setup branch.
                        result = RetornaStatusEcfLigado();

                        if (result.Retorno.Codigo != (int)eRetornoEcf.EcfDesligado)
                        {
                            result.Erros.RemoveRange(0, result.Erros.Count);
                            result.Erros.Add(RetornoIF.RetornaMensagem((int)eMsgRetorno.EcfSemErro));
                            result.Retorno = RetornoIF.RetornaMensagem((int)SIGLA_IF.Desconhecido);
                        }
                        else
                        {

                            // Setup: extended return is enabled with "1", the configuration is
                            // reloaded from the rewritten file, and the tables are read. The
                            // open-port return code is then passed to TrataRetorno for the final
                            // result.
                            int retEstendido = BemaFi.Bematech_FI_HabilitaDesabilitaRetornoEstendidoMFD("1");

                            if (existe)
                            {
                                configuracao.Carregar();
                            }
                            this.LeituraAliqFpgtosTnfs();

                            TrataRetorno(retorno, out result);
                        }
                    }
                }
                else
                {
                    result = ConverteRetornoStatusEmRetornoPadrao(result);
                }
            }
            catch (Exception ex)
            {
                result.Retorno = RetornoIF.RetornaMensagem((int)SIGLA_IF.Desconhecido);
                result.Erros.Add(RetornoIF.RetornaMensagem((int)eMsgRetorno.ErroInesperado, ex));
            }

            return result;
        }

        /// <summary>
        /// Opens the link using the driver's own configuration and reports the port and speed it
        /// found. If the DLL check or the status fails, porta stays three spaces and velocidade
        /// stays 0. this.configuracao must already be set, because its NomeIni is read before it is
        /// replaced.
        /// </summary>
        public RetornoIF AbreComunicacao(out string porta, out int velocidade)
        {
            int retorno = 0;
            RetornoIF result = new RetornoIF();
            result.Retorno = RetornoIF.RetornaMensagem((int)SIGLA_IF.Desconhecido);

            porta = new string(' ', 3);
            velocidade = 0;
            bool existe = false;

            String NomeFuncao = "BemaECF.AbreComunicacao";

            try
            {
                CopiaDllsPastaDrivers();

                result = this.RetornaStatusDllFabricante();

                if (result.Retorno.Codigo == (int)eRetornoEcf.EcfLigado)
                {
                    string dir = Directory.GetCurrentDirectory();
                    string dll32 = dir + @"\BemaFi32.dll";

                    // The INI name is BemaFi32.ini when BemaFi32.dll is in the current directory,
                    // otherwise BemaFi64.ini. An existing file with that name is deleted before
                    // the configuration is loaded and the port opened.
                    string nomeIni = File.Exists(dll32) ? @"\BemaFi32.ini" : @"\BemaFi64.ini";

                    if (File.Exists(dir + nomeIni))
                    {
                        File.Delete(dir + nomeIni);
                    }

                    string path = dir + "\\" + this.configuracao.NomeIni;
                    this.configuracao = new BemaCFG();

                    String[] ports = System.IO.Ports.SerialPort.GetPortNames();
                    int totalPortas = ports.Length;

                    this.configuracao.Carregar();
                    path = dir + "\\" + this.configuracao.NomeIni;

                    retorno = BemaFi.Bematech_FI_AbrePortaSerial();

                    // As in the other overload, only the EcfDesligado code counts as success here.
                    // Any other code sets Desconhecido and appends EcfSemErro to the errors
                    // already present.
                    result = RetornaStatusEcfLigado();

                    if (result.Retorno.Codigo != (int)eRetornoEcf.EcfDesligado)
                    {
                        result.Retorno = RetornoIF.RetornaMensagem((int)SIGLA_IF.Desconhecido);
                        result.Erros.Add(RetornoIF.RetornaMensagem((int)eMsgRetorno.EcfSemErro));
                    }
                    else
                    {
                        // The configuration is reloaded before porta and velocidade are read from
                        // it, so the out values reflect the file as it stands after the port
                        // opened.
                        this.configuracao.Carregar();

                        this.LeituraAliqFpgtosTnfs();

                        porta = this.configuracao.PortaSerial;
                        velocidade = this.configuracao.Velocidade;

                        int retEstendido = BemaFi.Bematech_FI_HabilitaDesabilitaRetornoEstendidoMFD("1");

                        result.Retorno = RetornoIF.RetornaMensagem((int)eRetornoEcf.RetOk);
                    }
                }
                else
                {
                    result = ConverteRetornoStatusEmRetornoPadrao(result);
                }
            }
            catch (Exception ex)
            {
                result.Retorno = RetornoIF.RetornaMensagem((int)SIGLA_IF.Desconhecido);
                result.Erros.Add(RetornoIF.RetornaMensagem((int)eMsgRetorno.ErroInesperado, ex));
            }

            return result;
        }
    }
}
