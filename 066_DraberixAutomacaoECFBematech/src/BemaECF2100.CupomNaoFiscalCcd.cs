using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Ports;
using Draberix.Framework.Core;
using Draberix.Framework.IO;
using System.Text;
using Draberix.Automacao.ECF.Bematech;

namespace Draberix.Automacao.ECF.Bematech
{
    public partial class BemaECF2100 : BemaECF, IECF
    {
        #region CUPOM NÃO FISCAL
        /// <summary>
        /// Método responsável por executar o acréscimo e o desconto simultaneamente.
        /// </summary>
        /// <param name="vlrAcres">Valor do acréscimo.</param>
        /// <param name="vlrDesc">Valor do desconto.</param>
        /// <returns>Se não ocorrerem erros, será retornado um objeto da classe 'RetornoIF' 
        /// com 'CODIGO = 1' e 'DESCRICAO = Aviso na impressora fiscal: Ação concluida com sucesso';
        /// caso contrário, será retornado outro tipo de objeto da classe 'RetornoIF'.</returns>
        public RetornoIF TotalizaCupomNaoFiscal(decimal vlrAcres, decimal vlrDesc)
        {
            // ret starts as an object with code -1 so the catch always has an instance to write
            // into, even if the paper status check throws.
            RetornoIF ret = new RetornoIF();
            ret.Retorno = RetornoIF.RetornaMensagem(-1);

            int ret_api = 0;

            try
            {
                ret = this.RetornaStatusPapelPresente();

                if (ret.Retorno.Codigo != 262)
                {
                    // Reset to success so that when both values are zero no branch below runs and
                    // the flow still reaches the subtotal and total calls. For example,
                    // TotalizaCupomNaoFiscal(0, 0) goes straight to the totalisation with code 1.
                    ret = new RetornoIF() { Retorno = RetornoIF.RetornaMensagem(1) };

                    // Each branch passes the two values through as given. Only the pair (0, 0)
                    // skips TotalizaAcresDescCnf, so a surcharge or discount alone, or both
                    // together, all use the same call.
                    if (vlrDesc == 0 && vlrAcres != 0)
                    {
                        ret = this.TotalizaAcresDescCnf(vlrAcres, 0);
                    }
                    else if (vlrAcres == 0 && vlrDesc != 0)
                    {
                        ret = this.TotalizaAcresDescCnf(0, vlrDesc);
                    }
                    else if (vlrAcres != 0 && vlrDesc != 0)
                    {
                        ret = this.TotalizaAcresDescCnf(vlrAcres, vlrDesc);
                    }

                    if (ret.Retorno.Codigo == 1)
                    {
                        // Only the result of the second call is passed to TrataRetorno. The
                        // subtotal is always sent before the total.
                        ret_api = BemaFi.Bematech_FI_SubTotalizaRecebimentoMFD();
                        ret_api = BemaFi.Bematech_FI_TotalizaRecebimentoMFD();
                        this.TrataRetorno(ret_api, out ret);
                    }

                    if (ret.Retorno.Codigo == 0)
                    {
                        // Relies on TrataRetorno having put at least one error in Erros whenever
                        // the code is 0. Error 281 is swapped for message 127, and the replacement
                        // is appended at the end rather than at index 0. For example, [281, X]
                        // becomes [X, 127].
                        if (ret.Erros[0].Codigo == 281)
                        {
                            ret.Erros.RemoveRange(0, 1);
                            ret.Erros.Add(RetornoIF.RetornaMensagem(127));
                        }
                    }
                }
                else
                {
                    ret = ECF.ConverteRetornoStatusEmRetornoPadrao(ret);
                }
            }
            catch (Exception ex)
            {
                // The exception error is appended to whatever errors ret already holds at that
                // point, and the code becomes 0.
                ret.Retorno = RetornoIF.RetornaMensagem(0);
                ret.Erros.Add(RetornoIF.RetornaMensagem(2, ex));
            }

            return ret;
        }

        /// <summary>
        /// Método responsável por totalizar o recebimento não fiscal sem acréscimo nem desconto.
        /// </summary>
        /// <returns>Se não ocorrerem erros, será retornado um objeto da classe 'RetornoIF' 
        /// com 'CODIGO = 1' e 'DESCRICAO = Aviso na impressora fiscal: Ação concluida com sucesso';
        /// caso contrário, será retornado outro tipo de objeto da classe 'RetornoIF'.</returns>
        public RetornoIF TotalizaCupomNaoFiscal()
        {
            return this.TotalizaCupomNaoFiscal(0, 0);
        }

        /// <summary>
        /// Método responsável por efetuar o pagamento de um cupom não fiscal.
        /// </summary>
        /// <param name="idxFpgto">Índice da forma de pagamento na tabela de formas de pagamento.</param>
        /// <param name="vlrFormaPagto">Valor do pagamento.</param>
        /// <param name="msgAdicional">Mensagem adicional da forma de pagamento.</param>
        /// <returns>Se não ocorrerem erros, será retornado um objeto da classe 'RetornoIF' 
        /// com 'CODIGO = 1' e 'DESCRICAO = Aviso na impressora fiscal: Ação concluida com sucesso';
        /// caso contrário, será retornado outro tipo de objeto da classe 'RetornoIF'.</returns>
        public RetornoIF EfetuaPagamentoCupomNaoFiscal(int idxFpgto, decimal vlrFormaPagto, string msgAdicional)
        {
            int ret_api = 0;
            RetornoIF ret = new RetornoIF();
            ret.Retorno = RetornoIF.RetornaMensagem(-1);

            // Converts the caller's one-based index to the zero-based one ValidaFPGTO expects.
            // Both 1 and 0 map to 0, for example 3 → 2, 1 → 0, 0 → 0. Negative values pass through
            // unchanged.
            if (idxFpgto > 0)
                idxFpgto--;

            try
            {
                ret = this.RetornaStatusPapelPresente();

                if (ret.Retorno.Codigo != 262)
                {
                    string cod_fpgto;
                    ret = this.ValidaFPGTO(idxFpgto, out cod_fpgto);
                    if (ret.Retorno.Codigo == 1)
                    {
                        string val_pgto;
                        ret = this.ValidaValorPgto(vlrFormaPagto, out val_pgto);
                        if (ret.Retorno.Codigo == 1)
                        {
                            // A null or empty message selects the call without a payment
                            // description. Otherwise the message is cut to 80 characters.
                            if (string.IsNullOrEmpty(msgAdicional))
                            {
                                ret_api = BemaFi.Bematech_FI_EfetuaFormaPagamento(cod_fpgto, val_pgto);
                                this.TrataRetorno(ret_api, out ret);
                            }
                            else
                            {
                                msgAdicional = StringFormatter.GetLeft(msgAdicional, 80);
                                ret_api = BemaFi.Bematech_FI_EfetuaFormaPagamentoDescricaoForma(cod_fpgto, val_pgto, msgAdicional);
                                this.TrataRetorno(ret_api, out ret);
                            }
                        }
                    }

                    // This check runs even when ValidaFPGTO or ValidaValorPgto failed, so error
                    // 282 from either one is also remapped to 446.
                    if (ret.Retorno.Codigo == 0)
                    {
                        if (ret.Erros[0].Codigo == 282)
                        {
                            ret.Erros.RemoveRange(0, 1);
                            ret.Erros.Add(RetornoIF.RetornaMensagem(446));
                        }
                    }
                }
                else
                {
                    ret = ECF.ConverteRetornoStatusEmRetornoPadrao(ret);
                }
            }
            catch (Exception ex)
            {
                ret.Retorno = RetornoIF.RetornaMensagem(0);
                ret.Erros.Add(RetornoIF.RetornaMensagem(2, ex));
            }

            return ret;
        }

        /// <summary>
        /// Método responsável por efetuar o pagamento de um cupom não fiscal.
        /// </summary>
        /// <param name="idxFpgto">Índice da forma de pagamento na tabela de formas de pagamento.</param>
        /// <param name="vlrFormaPagto">Valor do pagamento.</param>
        /// <returns>Se não ocorrerem erros, será retornado um objeto da classe 'RetornoIF' 
        /// com 'CODIGO = 1' e 'DESCRICAO = Aviso na impressora fiscal: Ação concluida com sucesso';
        /// caso contrário, será retornado outro tipo de objeto da classe 'RetornoIF'.</returns>
        public RetornoIF EfetuaPagamentoCupomNaoFiscal(int idxFpgto, decimal vlrFormaPagto)
        {
            return this.EfetuaPagamentoCupomNaoFiscal(idxFpgto, vlrFormaPagto, null);
        }

        /// <summary>
        /// Método responsável por fechar um recebimento não fiscal.
        /// </summary>
        /// <returns>Se não ocorrerem erros, será retornado um objeto da classe 'RetornoIF' 
        /// com 'CODIGO = 1' e 'DESCRICAO = Aviso na impressora fiscal: Ação concluida com sucesso';
        /// caso contrário, será retornado outro tipo de objeto da classe 'RetornoIF'.</returns>
        public RetornoIF EncerraCupomNaoFiscal()
        {
            return this.EncerraCupomNaoFiscal(null);
        }

        /// <summary>
        /// Método responsável por fechar um recebimento não fiscal.
        /// </summary>
        /// <param name="msgPromo">Mensagem promocional no final do recebimento não fiscal.</param>
        /// <returns>Se não ocorrerem erros, será retornado um objeto da classe 'RetornoIF' 
        /// com 'CODIGO = 1' e 'DESCRICAO = Aviso na impressora fiscal: Ação concluida com sucesso';
        /// caso contrário, será retornado outro tipo de objeto da classe 'RetornoIF'.</returns>
        public RetornoIF EncerraCupomNaoFiscal(string msgPromo)
        {
            RetornoIF ret = new RetornoIF();
            ret.Retorno = RetornoIF.RetornaMensagem(-1);

            int ret_api = 0;

            try
            {
                ret = this.RetornaStatusPapelPresente();

                if (ret.Retorno.Codigo != 262)
                {
                    if (!string.IsNullOrEmpty(msgPromo))
                    {
                        // The promotional message is cut to 490 characters. A null or empty
                        // message is sent as "".
                        msgPromo = StringFormatter.GetLeft(msgPromo, 490);
                        ret_api = BemaFi.Bematech_FI_FechaRecebimentoNaoFiscalMFD(msgPromo);
                    }
                    else
                    {
                        ret_api = BemaFi.Bematech_FI_FechaRecebimentoNaoFiscalMFD("");
                    }

                    this.TrataRetorno(ret_api, out ret);

                    // The item counter is reset only when the close succeeded. A failed close
                    // leaves it as it was.
                    if (ret.Retorno.Codigo == 1)
                        this.UltimoItemNF = 0;
                }
                else
                {
                    ret = ECF.ConverteRetornoStatusEmRetornoPadrao(ret);
                }
            }
            catch (Exception ex)
            {
                ret.Retorno = RetornoIF.RetornaMensagem(0);
                ret.Erros.Add(RetornoIF.RetornaMensagem(2, ex));
            }

            return ret;
        }

        /// <summary>
        /// Método responsável por cancelar um recebimento não fiscal.
        /// </summary>
        /// <returns>Se não ocorrerem erros, será retornado um objeto da classe 'RetornoIF' 
        /// com 'CODIGO = 1' e 'DESCRICAO = Aviso na impressora fiscal: Ação concluida com sucesso';
        /// caso contrário, será retornado outro tipo de objeto da classe 'RetornoIF'.</returns>
        public RetornoIF CancelaCupomNaoFiscal()
        {
            RetornoIF ret = new RetornoIF() { Retorno = RetornoIF.RetornaMensagem(-1) };

            try
            {
                ret = this.RetornaStatusPapelPresente();

                if (ret.Retorno.Codigo != 262)
                {
                    int ret_api = BemaFi.Bematech_FI_CancelaRecebimentoNaoFiscalMFD("", "", "");
                    this.TrataRetorno(ret_api, out ret);

                    // Error 162 is swapped for message 166 and appended at the end of the list.
                    if (ret.Retorno.Codigo == 0)
                    {
                        if (ret.Erros[0].Codigo == 162)
                        {
                            ret.Erros.RemoveRange(0, 1);
                            ret.Erros.Add(RetornoIF.RetornaMensagem(166));
                        }
                    }
                    else
                    {
                        // UltimoItemNF is reset for every code other than 0, not only for 1.
                        this.UltimoItemNF = 0;
                    }
                }
                else
                {
                    ret = ECF.ConverteRetornoStatusEmRetornoPadrao(ret);
                }
            }
            catch (Exception ex)
            {
                ret.Retorno = RetornoIF.RetornaMensagem(0);
                ret.Erros.Add(RetornoIF.RetornaMensagem(2, ex));
            }
            return ret;
        }

        #endregion CUPOM NÃO FISCAL

        #region COMPROVANTE CONFIDENCIAL
        /// <summary>
        /// Método responsável por abrir um comprovante de crédito ou débito.
        /// </summary>
        /// <param name="idxFpgto">Índice da forma de pagamento na tabela de formas de pagamento.</param>
        /// <param name="coo">Coo do cupom fiscal que originou o crédito ou débito.</param>
        /// <param name="vlrFormaPagto">Valor do pagamento.</param>
        /// <returns>Se não ocorrerem erros, será retornado um objeto da classe 'RetornoIF' 
        /// com 'CODIGO = 1' e 'DESCRICAO = Aviso na impressora fiscal: Ação concluida com sucesso';
        /// caso contrário, será retornado outro tipo de objeto da classe 'RetornoIF'.</returns>
        public RetornoIF AbreCcd(int idxFpgto, int coo, decimal vlrFormaPagto, ConsumidorIF consumidor)
        {
            RetornoIF ret = new RetornoIF();
            ret.Retorno = RetornoIF.RetornaMensagem(-1);

            int ret_api = 0;

            // Here the decrement is unconditional, unlike EfetuaPagamentoCupomNaoFiscal, so an
            // index of 0 becomes -1 before ValidaFPGTO.
            idxFpgto--;

            try
            {
                ret = this.RetornaStatusPapelPresente();

                if (ret.Retorno.Codigo != 262)
                {
                    string cod_fpgto;
                    ret = this.ValidaFPGTO(idxFpgto, out cod_fpgto);
                    if (ret.Retorno.Codigo == 1)
                    {
                        string num_coo;
                        ret = ECF.ValidaCOO(coo, 6, out num_coo);
                        if (ret.Retorno.Codigo == 1)
                        {
                            string val_pgto;
                            ret = this.ValidaValorPgto(vlrFormaPagto, out val_pgto);
                            if (ret.Retorno.Codigo == 1)
                            {
                                // A consumer without CpfCnpj is treated like no consumer and opens
                                // the voucher without identification.
                                if (consumidor == null || consumidor.CpfCnpj == null)
                                {
                                    ret_api = BemaFi.Bematech_FI_AbreComprovanteNaoFiscalVinculado(cod_fpgto, val_pgto, num_coo);
                                }
                                else
                                {
                                    // Consumer fields are truncated to 29, 30 and 80 characters.
                                    // These are local copies and the caller's object is not
                                    // modified.
                                    var cpfCnpj = StringFormatter.GetLeft(consumidor.CpfCnpj.AsString(), 29);
                                    var razaoSocial = StringFormatter.GetLeft(consumidor.RazaoSocial.AsString(), 30);
                                    var endereco = StringFormatter.GetLeft(consumidor.Endereco.AsString(), 80);

                                    ret_api = BemaFi.Bematech_FI_AbreComprovanteNaoFiscalVinculadoMFD(cod_fpgto, val_pgto, num_coo, cpfCnpj, razaoSocial, endereco);
                                }
                                this.TrataRetorno(ret_api, out ret);

                                // When the call failed for a reason other than 258, a status query
                                // can replace the result. ret is swapped for the converted status
                                // unless that status comes back as 286, in which case the original
                                // errors are kept. The same pattern appears elsewhere with 27/283
                                // and 29/285.
                                if (ret.Erros.Count > 0 && !ret.Erros.Exists(e => e.Codigo == 258))
                                {
                                    var ret2 = this.RetornaStatus(30);
                                    if (ret2.Retorno.Codigo != 286)
                                    {
                                        ret = ECF.ConverteRetornoStatusEmRetornoPadrao(ret2);
                                    }
                                }
                            }
                        }
                    }
                }
                else
                {
                    ret = ECF.ConverteRetornoStatusEmRetornoPadrao(ret);
                }
            }
            catch (Exception ex)
            {
                ret.Retorno = RetornoIF.RetornaMensagem(0);
                ret.Erros.Add(RetornoIF.RetornaMensagem(2, ex));
            }

            return ret;
        }

        /// <summary>
        /// Método responsável por imprimir linhas vinculadas pelo banco de dados.
        /// </summary>
        /// <param name="texto">Texto vinculado pelo banco de dados para ser impresso no 
        /// comprovante.</param>
        /// <returns>Se não ocorrerem erros, será retornado um objeto da classe 'RetornoIF' 
        /// com 'CODIGO = 1' e 'DESCRICAO = Aviso na impressora fiscal: Ação concluida com sucesso';
        /// caso contrário, será retornado outro tipo de objeto da classe 'RetornoIF'.</returns>
        public RetornoIF ImprimeTextoCcd(string texto)
        {
            RetornoIF ret = new RetornoIF();
            ret.Retorno = RetornoIF.RetornaMensagem(-1);

            int ret_api = 0;

            try
            {
                ret = this.RetornaStatusPapelPresente();

                if (ret.Retorno.Codigo != 262)
                {
                    // This value is used as a character count per chunk sent to the printer. For
                    // example, a text of 1300 characters goes out as chunks of 618, 618 and 64.
                    var qtdLinhas = 618;

                    // A text of exactly 618 characters or fewer takes the single-call branch
                    // below. A null text throws here and ends in the catch with code 0 and error
                    // 2.
                    if (texto.Length > qtdLinhas)
                    {
                        while (texto.Length > 0)
                        {
                            texto = texto.AsString();
                            string line;
                            if (texto.Length >= qtdLinhas)
                            {
                                line = texto.Substring(0, qtdLinhas);
                                texto = texto.Remove(0, qtdLinhas);
                            }
                            else
                            {
                                line = texto;
                                // Empties the remaining text so the loop ends after this last
                                // chunk.
                                texto = texto.Remove(0, texto.Length);
                            }

                            ret_api = BemaFi.Bematech_FI_UsaComprovanteNaoFiscalVinculado(line.NormalizeAccentedCharacters());
                            this.TrataRetorno(ret_api, out ret);
                            // Stops at the first failed chunk and sends no more. Chunks already
                            // printed are not retracted by this method.
                            if (ret.Retorno.Codigo == 0)
                                break;
                        }

                        // The status fallback only exists in the chunked path. The single call
                        // below returns its own result unchanged.
                        if (ret.Erros.Count > 0 && !ret.Erros.Exists(e => e.Codigo == 258))
                        {
                            var ret2 = this.RetornaStatus(27);
                            if (ret2.Retorno.Codigo != 283)
                            {
                                ret = ECF.ConverteRetornoStatusEmRetornoPadrao(ret2);
                            }
                        }
                    }
                    else
                    {
                        ret_api = BemaFi.Bematech_FI_UsaComprovanteNaoFiscalVinculado(texto.NormalizeAccentedCharacters());
                        this.TrataRetorno(ret_api, out ret);
                    }
                }
                else
                {
                    ret = ECF.ConverteRetornoStatusEmRetornoPadrao(ret);
                }
            }
            catch (Exception ex)
            {
                ret.Retorno = RetornoIF.RetornaMensagem(0);
                ret.Erros.Add(RetornoIF.RetornaMensagem(2, ex));
            }

            return ret;
        }

        /// <summary>
        /// Método responsável por fechar um comprovante.
        /// </summary>
        /// <returns>Se não ocorrerem erros, será retornado um objeto da classe 'RetornoIF' 
        /// com 'CODIGO = 1' e 'DESCRICAO = Aviso na impressora fiscal: Ação concluida com sucesso';
        /// caso contrário, será retornado outro tipo de objeto da classe 'RetornoIF'.</returns>
        public RetornoIF EncerraCcd()
        {
            RetornoIF ret = new RetornoIF();
            ret.Retorno = RetornoIF.RetornaMensagem(-1);

            int ret_api = 0;

            try
            {
                ret = this.RetornaStatusPapelPresente();

                if (ret.Retorno.Codigo != 262)
                {
                    ret_api = BemaFi.Bematech_FI_FechaComprovanteNaoFiscalVinculado();
                    this.TrataRetorno(ret_api, out ret);

                    if (ret.Erros.Count > 0 && !ret.Erros.Exists(e => e.Codigo == 258))
                    {
                        var ret2 = this.RetornaStatus(27);
                        if (ret2.Retorno.Codigo != 283)
                        {
                            ret = ECF.ConverteRetornoStatusEmRetornoPadrao(ret2);
                        }
                    }
                }
                else
                {
                    ret = ECF.ConverteRetornoStatusEmRetornoPadrao(ret);
                }
            }
            catch (Exception ex)
            {
                ret.Retorno = RetornoIF.RetornaMensagem(0);
                ret.Erros.Add(RetornoIF.RetornaMensagem(2, ex));
            }
            return ret;
        }

        /// <summary>
        /// Método responsável por imprimir comprovante de crédito ou débito.
        /// </summary>
        /// <param name="idxFpgto">Índice da forma de pagamento na tabela de formas de pagamento.</param>
        /// <param name="coo">Coo do cupom fiscal que originou o crédito ou débito.</param>
        /// <param name="vlrFormaPagto">Valor do pagamento.</param>
        /// <param name="texto">Texto que será impresso.</param>
        /// <returns>Se não ocorrerem erros, será retornado um objeto da classe 'RetornoIF' 
        /// com 'CODIGO = 1' e 'DESCRICAO = Aviso na impressora fiscal: Ação concluida com sucesso';
        /// caso contrário, será retornado outro tipo de objeto da classe 'RetornoIF'.</returns>
        public RetornoIF ImprimeCcd(int idxFpgto, int coo, decimal vlrFormaPagto, string texto, ConsumidorIF consumidor)
        {
            // Each step runs only if the previous one returned 1. If the text fails, the voucher
            // stays open, because this method calls neither EncerraCcd nor EstornaCcd.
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

        /// <summary>
        /// Método responsável por cancelar um CCD aberto no momento.
        /// </summary>
        /// <returns>Se não ocorrerem erros, será retornado um objeto da classe 'RetornoIF' 
        /// com 'CODIGO = 1' e 'DESCRICAO = Aviso na impressora fiscal: Ação concluida com sucesso';
        /// caso contrário, será retornado outro tipo de objeto da classe 'RetornoIF'.</returns>
        public RetornoIF EstornaCcd(int coo, ConsumidorIF consumidor)
        {
            RetornoIF ret = new RetornoIF();
            ret.Retorno = RetornoIF.RetornaMensagem(-1);

            int ret_api = 0;

            try
            {
                ret = new RetornoIF();
                ret = this.RetornaStatusPapelPresente();

                if (ret.Retorno.Codigo != 262)
                {
                    // A coo of zero or a missing consumer selects the reversal with empty consumer
                    // fields.
                    if (coo == 0 || consumidor == null)
                    {
                        ret_api = BemaFi.Bematech_FI_EstornoNaoFiscalVinculadoMFD("", "", "");
                        this.TrataRetorno(ret_api, out ret);
                        if (ret.Erros.Count > 0 && !ret.Erros.Exists(e => e.Codigo == 258))
                        {
                            var ret2 = this.RetornaStatus(29);
                            if (ret2.Retorno.Codigo != 285)
                            {
                                ret = ECF.ConverteRetornoStatusEmRetornoPadrao(ret2);
                            }
                        }
                    }
                    else
                    {
                        // Truncation is written back into the caller's ConsumidorIF, so after this
                        // call the caller holds the shortened CPF/CNPJ (20), address (79) and name
                        // (30).
                        consumidor.CpfCnpj = StringFormatter.GetLeft(consumidor.CpfCnpj, 20);
                        consumidor.Endereco = StringFormatter.GetLeft(consumidor.Endereco, 79);
                        consumidor.RazaoSocial = StringFormatter.GetLeft(consumidor.RazaoSocial, 30);

                        ret_api = BemaFi.Bematech_FI_EstornoNaoFiscalVinculadoMFD(consumidor.CpfCnpj, consumidor.RazaoSocial, consumidor.Endereco);
                        this.TrataRetorno(ret_api, out ret);
                        // Tests the raw API result rather than ret. Only this branch closes the
                        // voucher after the reversal, and the close result then replaces the
                        // reversal result in ret.
                        if (ret_api == 1)
                        {
                            ret_api = BemaFi.Bematech_FI_FechaComprovanteNaoFiscalVinculado();
                            this.TrataRetorno(ret_api, out ret);
                        }

                        if (ret.Erros.Count > 0 && !ret.Erros.Exists(e => e.Codigo == 258))
                        {
                            var ret2 = this.RetornaStatus(29);
                            if (ret2.Retorno.Codigo != 285)
                            {
                                ret = ECF.ConverteRetornoStatusEmRetornoPadrao(ret2);
                            }
                        }
                    }
                }
                else
                {
                    ret = ECF.ConverteRetornoStatusEmRetornoPadrao(ret);
                }
            }
            catch (Exception ex)
            {
                ret.Retorno = RetornoIF.RetornaMensagem(0);
                ret.Erros.Add(RetornoIF.RetornaMensagem(2, ex));
            }
            return ret;
        }

        /// <summary>
        /// Método responsável por cancelar um CCD aberto no momento.
        /// </summary>
        /// <returns>Se não ocorrerem erros, será retornado um objeto da classe 'RetornoIF' 
        /// com 'CODIGO = 1' e 'DESCRICAO = Aviso na impressora fiscal: Ação concluida com sucesso';
        /// caso contrário, será retornado outro tipo de objeto da classe 'RetornoIF'.</returns>
        public RetornoIF EstornaCcd()
        {
            return this.EstornaCcd(0, null);
        }

        /// <summary>
        /// Método responsável por cancelar um CCD aberto no momento.
        /// </summary>
        /// <param name="idxFpgto">Índice da forma de pagamento na tabela de formas de pagamento.</param>
        /// <param name="vlrFormaPagto">Valor do pagamento.</param>
        /// <param name="cooCF">COO do documento em que foi realizado o CCD/recebimento não fiscal original do estorno.</param>
        /// <param name="cooCCD">COO em que foi emitido o CCD/Recebimento não fiscal que está sendo estornado.</param>
        /// <returns>Se não ocorrerem erros, será retornado um objeto da classe 'RetornoIF' 
        /// com 'CODIGO = 1' e 'DESCRICAO = Aviso na impressora fiscal: Ação concluida com sucesso';
        /// caso contrário, será retornado outro tipo de objeto da classe 'RetornoIF'.</returns>
        public RetornoIF EstornaCcd(int idxFpgto, decimal vlrFormaPagto, int cooCF, int cooCCD, ConsumidorIF consumidor)
        {
            RetornoIF ret = new RetornoIF();
            ret.Retorno = RetornoIF.RetornaMensagem(-1);

            int ret_api = 0;

            try
            {
                ret = new RetornoIF();
                ret = this.RetornaStatusPapelPresente();

                if (ret.Retorno.Codigo != 262)
                {
                    string cod_fpgto;
                    // idxFpgto goes to ValidaFPGTO as given, without the one-based adjustment that
                    // AbreCcd applies.
                    ret = this.ValidaFPGTO(idxFpgto, out cod_fpgto);

                    if (cooCF == 0)
                    {
                        if (consumidor.IsNull()) ret = this.EstornaCcd(0, null);
                        else ret = this.EstornaCcd(0, consumidor);
                    }
                    else
                    {
                        if (consumidor.IsNull())
                        {
                            ret_api = BemaFi.Bematech_FI_EstornoNaoFiscalVinculadoPosteriorMFD(cod_fpgto, vlrFormaPagto.ToDecimalFormat(2), cooCF.ToString(), cooCCD.ToString(), "", "", "");
                            this.TrataRetorno(ret_api, out ret);
                            if (ret.Erros.Count > 0 && !ret.Erros.Exists(e => e.Codigo == 258))
                            {
                                var ret2 = this.RetornaStatus(29);
                                if (ret2.Retorno.Codigo != 285)
                                {
                                    ret = ECF.ConverteRetornoStatusEmRetornoPadrao(ret2);
                                }
                            }
                        }
                        else
                        {
                            consumidor.CpfCnpj = StringFormatter.GetLeft(consumidor.CpfCnpj, 20);
                            consumidor.Endereco = StringFormatter.GetLeft(consumidor.Endereco, 79);
                            consumidor.RazaoSocial = StringFormatter.GetLeft(consumidor.RazaoSocial, 30);

                            ret_api = BemaFi.Bematech_FI_EstornoNaoFiscalVinculadoPosteriorMFD(cod_fpgto, vlrFormaPagto.ToDecimalFormat(2), cooCF.ToString(), cooCCD.ToString(), 
                                consumidor.CpfCnpj, consumidor.RazaoSocial, consumidor.Endereco);
                            this.TrataRetorno(ret_api, out ret);

                            if (ret.Erros.Count > 0 && !ret.Erros.Exists(e => e.Codigo == 258))
                            {
                                var ret2 = this.RetornaStatus(29);
                                if (ret2.Retorno.Codigo != 285)
                                {
                                    ret = ECF.ConverteRetornoStatusEmRetornoPadrao(ret2);
                                }
                            }
                        }
                    }
                }
                else
                {
                    ret = ECF.ConverteRetornoStatusEmRetornoPadrao(ret);
                }
            }
            catch (Exception ex)
            {
                ret.Retorno = RetornoIF.RetornaMensagem(0);
                ret.Erros.Add(RetornoIF.RetornaMensagem(2, ex));
            }
            return ret;
        }

        /// <summary>
        /// Método responsável por imprimir a segunda via do último comprovantede CCD emitido.
        /// </summary>
        /// <returns>Se não ocorrerem erros, será retornado um objeto da classe 'RetornoIF' 
        /// com 'CODIGO = 1' e 'DESCRICAO = Aviso na impressora fiscal: Ação concluida com sucesso';
        /// caso contrário, será retornado outro tipo de objeto da classe 'RetornoIF'.</returns>
        public RetornoIF ImprimeSegundaViaCcd()
        {
            RetornoIF ret = new RetornoIF();
            ret.Retorno = RetornoIF.RetornaMensagem(-1);

            int ret_api = 0;

            try
            {
                ret = this.RetornaStatusPapelPresente();

                if (ret.Retorno.Codigo != 262)
                {
                    ret_api = BemaFi.Bematech_FI_SegundaViaNaoFiscalVinculadoMFD();
                    this.TrataRetorno(ret_api, out ret);
                }
                else
                {
                    ret = ECF.ConverteRetornoStatusEmRetornoPadrao(ret);
                }
            }
            catch (Exception ex)
            {
                ret.Retorno = RetornoIF.RetornaMensagem(0);
                ret.Erros.Add(RetornoIF.RetornaMensagem(2, ex));
            }

            return ret;
        }

        #endregion COMPROVANTE CONFIDENCIAL

        #region MARCA E MODELO

        /// <summary>
        /// Método responsável por gerar o arquivo da nota paulista
        /// </summary>
        public RetornoIF GerarArquivoNFPaulista(string diretorio, DateTime inicio, DateTime final)
        {
            RetornoIF ret = new RetornoIF() { Retorno = RetornoIF.RetornaMensagem(-1) };

            int ret_api = 0;

            try
            {
                ret = this.RetornaStatusDllSintegra();
                // Unlike the receipt methods, which continue on any code except 262, this one
                // continues only on exactly 263.
                if (ret.Retorno.Codigo == 263)
                {
                    // Equal dates are accepted and export a single day. A start date after the end
                    // date yields error 418 without touching the printer.
                    if (inicio <= final)
                    {
                        ret = VerificaDiretorio(ref diretorio);

                        if (ret.Retorno.Codigo == 1)
                        {
                            string dtInicio;
                            string dtFim;

                            dtInicio = inicio.ToShortDateString().Replace("/", "");
                            dtFim = final.ToShortDateString().Replace("/", "");

                            StringBuilder sb_serieECF = new StringBuilder(21);
                            int retorno = BemaFi.Bematech_FI_NumeroSerieMFD(sb_serieECF);
                            // The whole date range is downloaded once into download.mfd in the
                            // current folder, before the per-day loop. Every day's CAT52
                            // generation reads that same file. If the download fails, ret is not 1
                            // and every day is skipped.
                            ret_api = BemaFi.Bematech_FI_DownloadMFD(Directory.GetCurrentDirectory() + "\\download.mfd", "1", inicio.ToString("dd/MM/yyyy"), final.ToString("dd/MM/yyyy"), "1");
                            this.TrataRetorno(ret_api, out ret);
                            for (DateTime i = inicio; i <= final; i = i.AddDays(1))
                            {
                                // Once a day ends with a code other than 1, all later days in the
                                // range are skipped, and that day's result is what gets returned.
                                if (ret.Retorno.Codigo == 1)
                                {

                                    var x = 0;
                                    ret_api = 0;
                                    // At most two attempts per day, stopping at the first result
                                    // of 1. Files are moved only after a successful attempt, and
                                    // the last attempt's result is the one converted below.
                                    while (x < 2 && ret_api != 1)
                                    {
                                        // ToShortDateString follows the current culture, while the
                                        // download above uses the fixed "dd/MM/yyyy" format.
                                        ret_api = BemaFi.Bematech_FI_GeraRegistrosCAT52MFD(Directory.GetCurrentDirectory() + "\\download.mfd", i.ToShortDateString());
                             
                                        if (ret_api == 1)
                                        {
                                            // The ECF serial read before the loop goes into the
                                            // file name, together with the day as ddMMyy.
                                            var nomeArquivo = this.NomeArquivoNFP(i.ToString("ddMMyy"), sb_serieECF.ToString());
                                            // The pattern matches every BE* file in the current
                                            // folder whose extension equals the last three
                                            // characters of the NFP name, not only the file just
                                            // generated.
                                            var arquivos = System.IO.Directory.GetFiles(System.IO.Directory.GetCurrentDirectory() + "\\", "BE*." + nomeArquivo.GetRight(3));
                                            for (var j = 0; j < arquivos.Length; j++)
                                            {
                                                FileHelper.TryMove(arquivos[j], diretorio);
                                            }
                                        }
                                        x++;
                                    }


                                    this.TrataRetorno(ret_api, out ret);

                                    if (ret.Erros.Count > 0 && !ret.Erros.Exists(e => e.Codigo == 258))
                                    {
                                        var ret2 = this.RetornaStatus(29);
                                        if (ret2.Retorno.Codigo != 285)
                                        {
                                            ret = ECF.ConverteRetornoStatusEmRetornoPadrao(ret2);
                                        }
                                    }
                                }
                            }
                        }
                        else
                        {
                            // Error 454 is appended after whatever errors VerificaDiretorio
                            // already returned.
                            ret.Erros.Add(RetornoIF.RetornaMensagem(454));
                            ret.Retorno = RetornoIF.RetornaMensagem(0);
                        }
                    }
                    else
                    {
                        ret.Retorno = RetornoIF.RetornaMensagem(0);
                        ret.Erros.Add(RetornoIF.RetornaMensagem(418));
                    }
                }
                else
                {
                    ret = ECF.ConverteRetornoStatusEmRetornoPadrao(ret);
                }
            }
            catch (Exception ex)
            {
                ret.Retorno = RetornoIF.RetornaMensagem(0);
                ret.Erros.Add(RetornoIF.RetornaMensagem(2, ex));
            }
            return ret;
        }

        #endregion MARCA E MODELO

        #region GAVETA

        /// <summary>
        /// Método responsável por acionar a gaveta da impressora fiscal.
        /// </summary>
        /// <returns>Se não ocorrerem erros, será retornado um objeto da classe 'RetornoIF' 
        /// com 'CODIGO = 1' e 'DESCRICAO = Aviso na impressora fiscal: Ação concluida com sucesso';
        /// caso contrário, será retornado outro tipo de objeto da classe 'RetornoIF'.</returns>
        public RetornoIF AbreGaveta()
        {
            RetornoIF ret = new RetornoIF();
            ret.Retorno = RetornoIF.RetornaMensagem(-1);

            int ret_api = 0;

            try
            {
                // The drawer is fired without the paper status check that the receipt methods
                // perform.
                ret_api = BemaFi.Bematech_FI_AcionaGaveta();
                this.TrataRetorno(ret_api, out ret);
            }
            catch (Exception ex)
            {
                ret.Retorno = RetornoIF.RetornaMensagem(0);
                ret.Erros.Add(RetornoIF.RetornaMensagem(2, ex));
            }

            return ret;
        }

        #endregion GAVETA

        #region GUILHOTINA

        /// <summary>
        /// Método responsável por acionar a guilhotina da ECF.
        /// </summary>
        /// <param name="corte">Tipo de corte que será aplicado.</param>
        /// <returns>Se não ocorrerem erros, será retornado um objeto da classe 'RetornoIF' 
        /// com 'CODIGO = 1' e 'DESCRICAO = Aviso na impressora fiscal: Ação concluida com sucesso';
        /// caso contrário, será retornado outro tipo de objeto da classe 'RetornoIF'.</returns>
        public RetornoIF AcionaGuilhotina(CORTE_IF corte)
        {
            RetornoIF ret = new RetornoIF();
            ret.Retorno = RetornoIF.RetornaMensagem(-1);

            int ret_api = 0;

            try
            {
                int tipo = 0;

                // Only PARCIAL maps to 1. TOTAL and any other value map to 0, which is what the
                // parameterless overload uses.
                if (corte == CORTE_IF.PARCIAL)
                {
                    tipo = 1;
                }
                else
                {
                    tipo = 0;
                }

                ret_api = BemaFi.Bematech_FI_AcionaGuilhotinaMFD(tipo);

                this.TrataRetorno(ret_api, out ret);

                if (ret.Erros.Count > 0 && !ret.Erros.Exists(e => e.Codigo == 258))
                {
                    var ret2 = this.RetornaStatus(27);
                    if (ret2.Retorno.Codigo != 283)
                    {
                        ret = ECF.ConverteRetornoStatusEmRetornoPadrao(ret2);
                    }
                }
            }
            catch (Exception ex)
            {
                ret.Retorno = RetornoIF.RetornaMensagem(0);
                ret.Erros.Add(RetornoIF.RetornaMensagem(2, ex));
            }

            return ret;
        }

        /// <summary>
        /// Método responsável por acionar a guilhotina da ECF.
        /// </summary>
        /// <returns>Se não ocorrerem erros, será retornado um objeto da classe 'RetornoIF' 
        /// com 'CODIGO = 1' e 'DESCRICAO = Aviso na impressora fiscal: Ação concluida com sucesso';
        /// caso contrário, será retornado outro tipo de objeto da classe 'RetornoIF'.</returns>
        public RetornoIF AcionaGuilhotina()
        {
            return this.AcionaGuilhotina(CORTE_IF.TOTAL);
        }

        #endregion GUILHOTINA

        #region COMUNICAÇÃO
        /// <summary>
        /// Método responsável por abrir a comunicação da ECF com o microcomputador.
        /// </summary>
        /// <param name="porta">Porta de comunicação serial que será gravada no arquivo de configuração.</param>
        /// <returns>retorna o mensagem referente a abertura de comunicação
        /// dependendo da situação.</returns>
        public RetornoIF AbreComunicacao(string porta, int velocidade)
        {
            RetornoIF ret = new RetornoIF();
            ret.Retorno = RetornoIF.RetornaMensagem(-1);

            int ret_api = 0;

            try
            {
                // Runs before the manufacturer DLL status check, which must return 263 for
                // anything else to happen.
                CopiaDllsPastaDrivers();

                ret = this.RetornaStatusDllFabricante();
                if (ret.Retorno.Codigo == 263)
                {
                    ret = VerificaPortaCom(porta);

                    // Continues only when VerificaPortaCom reported no errors. Otherwise its
                    // result is returned as is.
                    if (ret.Erros.Count == 0)
                    {
                        // The configuration must be created and loaded first because the ini file
                        // name comes from NomeIni.
                        configuracao = new BemaCFG();

                        var dir = Directory.GetCurrentDirectory();

                        configuracao.Carregar();

                        var path_arq = dir + "\\" + configuracao.NomeIni;

                        var retornoLeitura = File.Exists(path_arq);

                        // A missing ini file makes the StreamReader throw, and the call ends in
                        // the catch with code 0 and error 2.
                        StreamReader leitor = new StreamReader(path_arq);
                        string linha = " ";

                        List<string> listaconteudo = new List<string>();
                        while ((linha = leitor.ReadLine()) != null)
                        {
                            listaconteudo.Add(linha);
                            // Every line containing "Porta" anywhere is dropped and replaced by
                            // "Porta=" plus the given port, moved to the end of the list. For
                            // example, [A, Porta=COM1, B] becomes [A, B, Porta=COM3]. If no such
                            // line exists, no port line is added.
                            if (linha.IndexOf("Porta") > -1)
                            {
                                listaconteudo.Remove(linha);
                                linha = "Porta=" + porta;
                                listaconteudo.Add(linha);
                            }
                        }
                        leitor.Close();
                        File.Delete(path_arq);
                        FileHelper.Write(dir + "\\" + configuracao.NomeIni, listaconteudo, true, Encoding.ASCII, true, true);
                        retornoLeitura = true;

                        ret_api = BemaFi.Bematech_FI_AbrePortaSerial();

                        this.TrataRetorno(ret_api, out ret);

                        // The powered-on status replaces the result of opening the port, and that
                        // status alone decides success here.
                        ret = this.RetornaStatusEcfLigado();
                        // Any status other than 264 clears all earlier errors and reports only 258
                        // with code 0.
                        if (ret.Retorno.Codigo != 264)
                        {
                            ret.Erros.RemoveRange(0, ret.Erros.Count);
                            ret.Erros.Add(RetornoIF.RetornaMensagem(258));
                            ret.Retorno = RetornoIF.RetornaMensagem(0);
                        }
                        else
                        {
                            var ret_API = BemaFi.Bematech_FI_HabilitaDesabilitaRetornoEstendidoMFD("1");
                            
                            // Reloads the configuration from the rewritten ini so it reflects the
                            // new port.
                            if (retornoLeitura)
                            {
                                configuracao.Carregar();
                            }

                            // Rates, payment methods and non-fiscal totalisers are read only after
                            // the printer reports the 264 status.
                            LeituraAliqFpgtosTnfs();

                            this.TrataRetorno(ret_api, out ret);
                        }
                    }
                }
                else
                {
                    ret = ECF.ConverteRetornoStatusEmRetornoPadrao(ret);
                }
            }
            catch (Exception ex)
            {
                ret.Retorno = RetornoIF.RetornaMensagem(0);
                ret.Erros.Add(RetornoIF.RetornaMensagem(2, ex));
            }

            return ret;
        }

        /// <summary>
        /// Método responsável por abrir a comunicação da ECF com o microcomputador.
        /// </summary>
        /// <param name="porta">Se não ocorrerem erros, será retornada a porta de comunicação ativa no configuracao.ini. Senão, será null.</param>
        /// <param name="velocidade">Se não ocorrerem erros, será retornada a velocidade de comunicação ativa no configuracao.ini. Senão, será 0.</param>
        /// <returns>Se não ocorrerem erros, será retornado um objeto da classe 'RetornoIF' 
        /// com 'CODIGO = 1' e 'DESCRICAO = Aviso na impressora fiscal: Ação concluida com sucesso';
        /// caso contrário, será retornado outro tipo de objeto da classe 'RetornoIF'.</returns>
        public RetornoIF AbreComunicacao(out string porta, out int velocidade)
        {
            int ret_api = 0;
            RetornoIF ret = new RetornoIF();
            ret.Retorno = RetornoIF.RetornaMensagem(-1);

            // The out values start as three spaces and 0, and keep those values on every failure
            // path.
            porta = new string(' ', 3);
            velocidade = 0;

            Boolean rg = false;

            try
            {
                CopiaDllsPastaDrivers();

                ret = this.RetornaStatusDllFabricante();

                if (ret.Retorno.Codigo == 263)
                {
                    var curr_dir = Directory.GetCurrentDirectory();
                    string pathDLL = curr_dir + "\\BemaFi32.dll";
                    // Chooses which ini to delete by whether BemaFi32.dll is in the current
                    // folder.
                    string file_name = File.Exists(pathDLL) ? "\\BemaFi32.ini" : "\\BemaFi64.ini";
                    if (File.Exists(curr_dir + file_name))
                    {
                        File.Delete(curr_dir + file_name);
                    }

                    // Reads NomeIni from the configuracao already held, before it is replaced
                    // below. A null field throws and ends in the catch.
                    var path_arq = curr_dir + "\\" + configuracao.NomeIni;

                    //Obtém o número de portas no computador;
                    configuracao = new BemaCFG();
                    string[] porta_Encontrada = SerialPort.GetPortNames();
                    int qtdePortas = porta_Encontrada.Length;

                    configuracao.Carregar();

                    path_arq = curr_dir + "\\" + configuracao.NomeIni;

                    ret_api = BemaFi.Bematech_FI_AbrePortaSerial();

                    ret = this.RetornaStatusEcfLigado();
                    if (ret.Retorno.Codigo != 264)
                    {
                        // Unlike the other overload, earlier errors from the status check are kept
                        // and 258 is appended after them.
                        ret.Retorno = RetornoIF.RetornaMensagem(0);
                        ret.Erros.Add(RetornoIF.RetornaMensagem(258));
                    }
                    else
                    {
                        // The configuration is reloaded after the port is opened, and the returned
                        // port and speed come from this reload.
                        configuracao.Carregar();

                        LeituraAliqFpgtosTnfs();

                        porta = configuracao.PortaSerial;
                        velocidade = configuracao.Velocidade;
                        var ret_API = BemaFi.Bematech_FI_HabilitaDesabilitaRetornoEstendidoMFD("1");
                        ret.Retorno = RetornoIF.RetornaMensagem(1);
                    }
                }
                else
                {
                    ret = ECF.ConverteRetornoStatusEmRetornoPadrao(ret);
                }
            }
            catch (Exception ex)
            {
                ret.Retorno = RetornoIF.RetornaMensagem(0);
                ret.Erros.Add(RetornoIF.RetornaMensagem(2, ex));
            }

            return ret;
        }

        #endregion COMUNICAÇÃO
    }
}
