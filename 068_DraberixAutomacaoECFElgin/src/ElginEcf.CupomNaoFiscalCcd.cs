/*
 * Drives the printer's non-fiscal receipt cycle and, through the Ccd methods, its linked
 * non-fiscal voucher calls via the static ElginFramework functions; it also writes per-day ATO17
 * files and opens the cash drawer. Every command starts from a result coded -1 and wraps its
 * driver calls in EstruturaPastas(true, "Elgin") and EstruturaPastas(false, "Elgin"). TrataRetorno
 * turns the integer driver reply into a RetornoIF, where 1 means success and 0 means failure, and
 * any exception becomes HouveFalhaNaExecucaoDoComando plus ExcecaoNaoEsperada. When errors come
 * back and none is MovimentoCupomNaoIniciado, a RetornaStatus query replaces the result unless
 * that query only reports missing paper.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using Draberix.Automacao.ECF.Elgin.Drivers;
using Draberix.Framework.Core;
using Draberix.Framework.IO;

namespace Draberix.Automacao.ECF.Elgin
{
    public partial class ElginEcf : ECF, IECF
    {
        #region Methods

        /// <summary>
        /// Applies the net surcharge (vlrAcres) or discount (vlrDesc) and starts closing the open
        /// non-fiscal receipt. It first reads the net total and refuses a zero total. Equal or zero
        /// amounts skip the driver call and report success. Otherwise it nets the two amounts,
        /// checks them against the gross total, validates the remaining one with ValidaDescAcres
        /// and sends it as either a surcharge ("A") or a discount ("D").
        /// </summary>
        public RetornoIF TotalizaCupomNaoFiscal(decimal vlrAcres, decimal vlrDesc)
        {
            RetornoIF retorno = new RetornoIF();
            // Starts as code -1 so that a path which never assigns a driver result still returns a
            // non-success code.
            retorno.Retorno = RetornoIF.RetornaMensagem(-1);
            int acao = 0;

            try
            {
                EstruturaPastas(true, "Elgin");

                // The driver writes its reply into this 50-character space-filled buffer, so the
                // string must be pre-sized before the call.
                string total = new String(' ', 50);
                acao = ElginFramework.Elgin_ExecutaLeitura("LeMoeda", "NomeDadoMonetario=\"TotalDocLiquido\"", ref total);
                // Drops a fixed 11-character prefix from the reply and strips NUL padding, leaving
                // only the amount text that the next line compares.
                total = total.Remove(0, 11).Replace("\0", "").Trim();

                // The amount is compared as text, so the zero check only matches the exact form
                // with a comma and four decimals, for example "0,0000".
                if (total.Equals("0,0000"))
                {
                    retorno.Retorno = RetornoIF.RetornaMensagem(CodigoMensagemIF.HouveFalhaNaExecucaoDoComando);
                    retorno.Erros.Add(RetornoIF.RetornaMensagem(CodigoMensagemIF.TotalZerado));
                }
                // Se o acrescimo e o desconto sao zero ou iguais entao nao ha
                // acrescimo nem desconto a ser aplicado no cupom
                else if ((vlrAcres == 0 && vlrDesc == 0) || vlrAcres == vlrDesc)
                {
                    vlrDesc = 0;
                    vlrDesc = 0;
                    // No driver command runs on this branch, so acao is forced to 1 to make
                    // TrataRetorno report success.
                    acao = 1;
                    TrataRetorno(acao, out retorno);
                }
                else
                {
                    String valorFormatadoAcrDesc;

                    // Caso o acrescimo seja maior que zero e o desconto seja maior que zero
                    // verifica qual e o maior caso um seja maior que o outro subtrai o menor
                    // de cada um e exclui da operacao o maior garantido o dauto correto
                    if (vlrAcres > 0 && vlrDesc > 0)
                    {
                        // Netting example: surcharge 10 and discount 4 leave surcharge 6 and
                        // discount 0; surcharge 3 and discount 8 leave discount 5 and surcharge 0.
                        // When only one amount is above zero, it passes through unchanged.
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

                    // Verifica se o total bruto do cupom que esta aberto e maior que o
                    // acrescimo ou o desconto
                    string totalBruto = new String(' ', 50);
                    acao = ElginFramework.Elgin_ExecutaLeitura("LeMoeda", "NomeDadoMonetario=\"TotalDocBruto\"", ref totalBruto);
                    // Unlike the net total above, NULs are turned into spaces and then trimmed
                    // before the text is parsed with ToDecimal.
                    totalBruto = totalBruto.Remove(0, 11).Replace('\0', ' ').Trim();

                    // An adjustment equal to or above the gross total is refused before any
                    // closing command is sent. For example, gross 20,00 with discount 20 fails
                    // here.
                    if (totalBruto.ToDecimal() <= vlrAcres || totalBruto.ToDecimal() <= vlrDesc)
                    {
                        retorno.Erros.Add(RetornoIF.RetornaMensagem(CodigoMensagemIF.AcrescimoOuDescontoEhMaiorOuIgualAoTotalDocumento));
                        retorno.Retorno = RetornoIF.RetornaMensagem(CodigoMensagemIF.HouveFalhaNaExecucaoDoComando);
                    }
                    else if (vlrAcres != 0)
                    {

                        retorno = ValidaDescAcres(vlrAcres, "A", out valorFormatadoAcrDesc);
                        if (retorno.Retorno.Codigo == 1)
                        {
                            // For a surcharge the formatted value goes in the third argument and
                            // "0" in the fourth; the discount branch below swaps these positions.
                            acao = ElginFramework.Elgin_IniciaFechamentoRecebimentoNaoFiscalMFD("A", "$", valorFormatadoAcrDesc, "0");
                            TrataRetorno(acao, out retorno);
                        }
                    }
                    else
                    {
                        retorno = ValidaDescAcres(vlrDesc, "D", out valorFormatadoAcrDesc);
                        if (retorno.Retorno.Codigo == 1)
                        {
                            acao = ElginFramework.Elgin_IniciaFechamentoRecebimentoNaoFiscalMFD("D", "$", "0", valorFormatadoAcrDesc);
                            TrataRetorno(acao, out retorno);
                            if (retorno.Erros.Count > 0)
                            {
                                if (!retorno.Erros.Exists(e => e.Codigo == CodigoMensagemIF.MovimentoCupomNaoIniciado))
                                {
                                    // Status query 27 takes over the result unless it only says
                                    // the non-linked voucher station has no paper, in which case
                                    // the original driver errors are kept.
                                    RetornoIF retornoAux = RetornaStatus(27);
                                    if (retornoAux.Retorno.Codigo != CodigoMensagemIF.ImpressoraNaoPossuiPapelNaEstacaoDeComprovanteNaoFiscalNaoVinculado)
                                    {
                                        retorno = ConverteRetornoStatusEmRetornoPadrao(retornoAux);
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception exc)
            {
                retorno.Retorno = RetornoIF.RetornaMensagem(CodigoMensagemIF.HouveFalhaNaExecucaoDoComando);
                retorno.Erros.Add(RetornoIF.RetornaMensagem(CodigoMensagemIF.ExcecaoNaoEsperada, exc));
            }

            // After a failure, the first error's driver code is replaced by a domain message. Code
            // 400 becomes FormaPagamentoNaoIniciada and code 156 becomes
            // AcrescimoOuDescontoNaoInformado, while the rest of the list is left in place.
            if (retorno.Retorno.Codigo == 0)
            {
                if (retorno.Erros[0].Codigo == 400)
                {
                    retorno.Erros.RemoveRange(0, 1);
                    retorno.Erros.Add(RetornoIF.RetornaMensagem(CodigoMensagemIF.FormaPagamentoNaoIniciada)); //erro 443
                }
                else if(retorno.Erros[0].Codigo == 156)
                {
                    retorno.Erros.RemoveRange(0, 1);
                    retorno.Erros.Add(RetornoIF.RetornaMensagem(CodigoMensagemIF.AcrescimoOuDescontoNaoInformado));
                }
            }

            EstruturaPastas(false, "Elgin");
            
            return retorno;
        }

        /// <summary>
        /// Metodo utilizado para totalizar o cupom não fiscal sem acréscimo ou desconto
        /// </summary>
        /// <returns></returns>
        public RetornoIF TotalizaCupomNaoFiscal()
        {
            // Same as passing zero surcharge and zero discount, which takes the branch that only
            // checks for a non-zero net total.
            return this.TotalizaCupomNaoFiscal(0, 0);
        }

        /// <summary>
        /// Registers one payment on the open non-fiscal receipt. It validates the payment index
        /// into a description with ValidaFPGTO and the amount into driver text with
        /// ValidaValorPgto, then asks Elgin_UltimoItemVendido whether any item exists. It sends the
        /// payment with or without an extra message line. Each stage runs only when the previous
        /// one returned code 1.
        /// </summary>
        public RetornoIF EfetuaPagamentoCupomNaoFiscal(int idxFpgto, decimal vlrFormaPagto, string msgAdicional)
        {
            RetornoIF retorno = new RetornoIF();
            retorno.Retorno = RetornoIF.RetornaMensagem(-1);
            int acao = 0;

            try
            {
                EstruturaPastas(true, "Elgin");

                String descricaoFPGTO = null;
                retorno = ValidaFPGTO(idxFpgto, out descricaoFPGTO);
                if (retorno.Retorno.Codigo == 1)
                {
                    String valorFormatadoVlrPago;
                    retorno = ValidaValorPgto(vlrFormaPagto, out valorFormatadoVlrPago);
                    if (retorno.Retorno.Codigo == 1)
                    {
                        // Four-character buffer for the last item number; a value of "0" after
                        // trimming means no item has been registered, so no payment is sent.
                        string temItem = new String(' ', 4);
                        acao = ElginFramework.Elgin_UltimoItemVendido(ref temItem);
                        temItem = temItem.Replace('\0', ' ').Trim();

                        if (temItem.Equals("0"))
                        {
                            retorno.Retorno = RetornoIF.RetornaMensagem(CodigoMensagemIF.HouveFalhaNaExecucaoDoComando);
                            retorno.Erros.Add(RetornoIF.RetornaMensagem(CodigoMensagemIF.CupomNaoIniciado));
                        }
                        else
                        {
                            // Only the exact empty string selects the plain payment call; any
                            // other value, null included, takes the path with a message.
                            if (msgAdicional != "")
                            {
                                // The message is cut to its first 80 characters, passed through
                                // validaMsgAdicional by reference, and has its accents normalized
                                // before sending.
                                msgAdicional = StringFormatter.GetLeft(msgAdicional, 80);
                                validaMsgAdicional(ref msgAdicional);
                                // The payment description is sent in upper case on both branches.
                                acao = ElginFramework.Elgin_EfetuaFormaPagamentoDescricaoForma(descricaoFPGTO.ToUpper(),
                                                                                               valorFormatadoVlrPago,
                                                                                               msgAdicional.NormalizeAccentedCharacters());
                            }
                            else
                            {
                                acao = ElginFramework.Elgin_EfetuaFormaPagamento(descricaoFPGTO.ToUpper(), valorFormatadoVlrPago);
                            }
                            TrataRetorno(acao, out retorno);
                            if (retorno.Erros.Count > 0)
                            {
                                if (!retorno.Erros.Exists(e => e.Codigo == CodigoMensagemIF.MovimentoCupomNaoIniciado))
                                {
                                    RetornoIF retornoAux = RetornaStatus(27);
                                    if (retornoAux.Retorno.Codigo != CodigoMensagemIF.ImpressoraNaoPossuiPapelNaEstacaoDeComprovanteNaoFiscalNaoVinculado)
                                    {
                                        retorno = ConverteRetornoStatusEmRetornoPadrao(retornoAux);
                                    }
                                }
                            }
                        }
                    }
                }
                // Inside the try, driver code 443 becomes TotalizarCupomNaoFiscal and code 134
                // becomes TotalZerado, which tells the caller to totalize before paying.
                if (retorno.Retorno.Codigo == 0)
                {
                    if (retorno.Erros[0].Codigo == 443)
                    {
                        retorno.Erros.RemoveRange(0, 1);
                        retorno.Erros.Add(RetornoIF.RetornaMensagem(CodigoMensagemIF.TotalizarCupomNaoFiscal)); //erro 446
                    }
                    else if (retorno.Erros[0].Codigo == 134)
                    {
                        retorno.Erros.RemoveRange(0, 1);
                        retorno.Erros.Add(RetornoIF.RetornaMensagem(CodigoMensagemIF.TotalZerado));
                    }
                }

            }
            catch (Exception exc)
            {
                retorno.Retorno = RetornoIF.RetornaMensagem(CodigoMensagemIF.HouveFalhaNaExecucaoDoComando);
                retorno.Erros.Add(RetornoIF.RetornaMensagem(CodigoMensagemIF.ExcecaoNaoEsperada, exc));
            }
            // A second remap runs after the catch. It turns code 400 into
            // FormaPagamentoNaoIniciada and sets the result to failure again.
            if (retorno.Retorno.Codigo == 0)
            {
                if (retorno.Erros[0].Codigo == 400)
                {
                    retorno.Erros.RemoveRange(0, 1); 
                    retorno.Retorno = RetornoIF.RetornaMensagem(CodigoMensagemIF.HouveFalhaNaExecucaoDoComando);
                    retorno.Erros.Add(RetornoIF.RetornaMensagem(CodigoMensagemIF.FormaPagamentoNaoIniciada)); //erro 443
                }
            }

            EstruturaPastas(false, "Elgin");
            return retorno;
        }
        

        /// <summary>
        /// Metodo utilizado para efetuar o pagamento do cupom não fiscal
        /// </summary>
        /// <param name="idxFpgto">Índice da forma de pagamento</param>
        /// <param name="vlrFormaPagto"> A variável recebe o valor da forma de
        ///                             pagamento utilizado pelo cliente
        ///                             Ex.: vlrFormaPagto = 3,50; </param>
        /// <returns></returns>
        public RetornoIF EfetuaPagamentoCupomNaoFiscal(int idxFpgto, decimal vlrFormaPagto)
        {
            // Delegates with a null message, which the overload above treats as different from the
            // empty string.
            return this.EfetuaPagamentoCupomNaoFiscal(idxFpgto, vlrFormaPagto, null);
        }

        /// <summary>
        /// Metodo utilizado para encerrar o cupom não fiscal
        /// </summary>
        /// <returns>Retorna o resultado da execução do comando, contendo o código e descrição da operação ou conjunto de mensagens em caso de erro.</returns>
        public RetornoIF EncerraCupomNaoFiscal()
        {
            // Delegates with a null promotional text, so only the fixed footer lines are printed.
            return this.EncerraCupomNaoFiscal(null);
        }
        /// <summary>
        /// Metodo utilizado para encerrar o cupom não fiscal
        /// </summary>
        /// <returns>Retorna o resultado da execução do comando, contendo o código e descrição da operação ou conjunto de mensagens em caso de erro.</returns>
        public RetornoIF EncerraCupomNaoFiscal(string msgPromo)
        {
            // Closes the non-fiscal receipt with a footer note. It reads both the gross and the
            // net totals and refuses to close if either is zero. Then it calls
            // Elgin_FechaRecebimentoNaoFiscalMFD with the optional promotional text followed by
            // the two fixed footer lines.
            RetornoIF retorno = new RetornoIF();
            retorno.Retorno = RetornoIF.RetornaMensagem(-1);
            int acao = 0;

            try
            {
                EstruturaPastas(true, "Elgin");

                // Evento 1: Consulta o estado do cupom de nao fiscal
                string totalBruto = new String(' ', 50);
                // Both readings use the same 50-character buffer form and are trimmed after both
                // calls; acao keeps only the second reply and is not checked.
                acao = ElginFramework.Elgin_ExecutaLeitura("LeMoeda", "NomeDadoMonetario=\"TotalDocBruto\"", ref totalBruto);

                string total = new String(' ', 50);
                acao = ElginFramework.Elgin_ExecutaLeitura("LeMoeda", "NomeDadoMonetario=\"TotalDocLiquido\"", ref total);
                
                totalBruto = totalBruto.Remove(0, 11).Replace("\0", "").Trim();
                total = total.Remove(0, 11).Replace("\0", "").Trim();

                // Either total equal to "0,0000" stops the close, so a receipt that has no value
                // or was fully discounted is not closed here.
                if (totalBruto.Equals("0,0000") || total.Equals("0,0000"))
                {
                    retorno.Retorno = RetornoIF.RetornaMensagem(CodigoMensagemIF.HouveFalhaNaExecucaoDoComando);
                    retorno.Erros.Add(RetornoIF.RetornaMensagem(CodigoMensagemIF.TotalZerado));
                }
                else
                {
                    if (msgPromo != null)
                    {
			            // When present, the promotional text is the first line, with accents
			            // normalized; the lines are joined with newline separators into one string
			            // for the driver.
			            List<string> notas = new List<string>(); 
                        notas.Add(msgPromo.NormalizeAccentedCharacters());
                        notas.Add("********** Contoso Sistemas **********"); 
			            notas.Add("************** www.contoso.example *****************");
                        acao = ElginFramework.Elgin_FechaRecebimentoNaoFiscalMFD(notas.Join("\n")); 
                    }
                    else
                    {
                        List<string> notas = new List<string>(); 
                        notas.Add("********** Contoso Sistemas **********"); 
			            notas.Add("************** www.contoso.example *****************"); 
                        acao = ElginFramework.Elgin_FechaRecebimentoNaoFiscalMFD(notas.Join("\n")); 
                    }

                    TrataRetorno(acao, out retorno);
                    if (retorno.Erros.Count > 0)
                    {
                        if (!retorno.Erros.Exists(e => e.Codigo == CodigoMensagemIF.MovimentoCupomNaoIniciado))
                        {
                            RetornoIF retornoAux = RetornaStatus(27);
                            if (retornoAux.Retorno.Codigo != CodigoMensagemIF.ImpressoraNaoPossuiPapelNaEstacaoDeComprovanteNaoFiscalNaoVinculado)
                            {
                                retorno = ConverteRetornoStatusEmRetornoPadrao(retornoAux);
                            }
                        }
                    }
                }
            }
            catch (Exception exc)
            {
                retorno.Retorno = RetornoIF.RetornaMensagem(CodigoMensagemIF.HouveFalhaNaExecucaoDoComando);
                retorno.Erros.Add(RetornoIF.RetornaMensagem(CodigoMensagemIF.ExcecaoNaoEsperada, exc));
            }

            EstruturaPastas(false, "Elgin");

            return retorno;
        }

        /// <summary>
        /// Metodo utilizado para cancelar cupom não fiscal
        /// </summary>
        /// <returns>Retorna o resultado da execução do comando, contendo o código e descrição da operação ou conjunto de mensagens em caso de erro.</returns>
        public RetornoIF CancelaCupomNaoFiscal()
        {
            // Cancels the current non-fiscal receipt with Elgin_CancelaCupom. It cuts the paper if
            // that is configured, applies the usual status override, and maps driver error 166 to
            // SemComprovanteNaoFiscal.
            RetornoIF retorno = new RetornoIF();
            retorno.Retorno = RetornoIF.RetornaMensagem(-1);
            int acao = 0;
            try
            {
                EstruturaPastas(true, "Elgin");
                acao = ElginFramework.Elgin_CancelaCupom();
                // The cut is made only after a successful cancel, and only when
                // GuilhotinaHabilitada is set, using the configured cut mode.
                if (acao == 1)
                {
                    if (configuracao.GuilhotinaHabilitada)
                        AcionaGuilhotina(configuracao.corte);

                    EstruturaPastas(true, "Elgin");
                }
                TrataRetorno(acao, out retorno);
                if (retorno.Erros.Count > 0)
                {
                    if (!retorno.Erros.Exists(e => e.Codigo == CodigoMensagemIF.MovimentoCupomNaoIniciado))
                    {
                        RetornoIF retornoAux = RetornaStatus(27);
                        if (retornoAux.Retorno.Codigo != CodigoMensagemIF.ImpressoraNaoPossuiPapelNaEstacaoDeComprovanteNaoFiscalNaoVinculado)
                        {
                            retorno = ConverteRetornoStatusEmRetornoPadrao(retornoAux);
                        }
                    }
                }
                // Erros[0] is read only after a failure, when TrataRetorno or the status override
                // has filled the error list.
                if (retorno.Retorno.Codigo == 0)
                {
                    if (retorno.Erros[0].Codigo == 166)
                    {
                        retorno.Erros.RemoveRange(0, 1);
                        retorno.Erros.Add(RetornoIF.RetornaMensagem(CodigoMensagemIF.SemComprovanteNaoFiscal));
                    }
                }
            }
            catch (Exception exc)
            {
                retorno.Retorno = RetornoIF.RetornaMensagem(CodigoMensagemIF.HouveFalhaNaExecucaoDoComando);
                retorno.Erros.Add(RetornoIF.RetornaMensagem(CodigoMensagemIF.ExcecaoNaoEsperada, exc));
            }

            EstruturaPastas(false, "Elgin");
            return retorno;
        }
        /// <summary>
        /// Opens a linked non-fiscal voucher against an earlier document. The payment method, the
        /// COO (validated to 6 digits) and the amount are validated in turn, and each step runs
        /// only on code 1. Consumer data is sent only when a CPF/CNPJ is present.
        /// </summary>
        public RetornoIF AbreCcd(int idxFpgto, int coo, decimal vlrFormaPagto, ConsumidorIF consumidor)
        {
            RetornoIF retorno = new RetornoIF();
            retorno.Retorno = RetornoIF.RetornaMensagem(-1);
            int acao = 0;

            try
            {
                EstruturaPastas(true, "Elgin");
                String descricaoFPGTO = null;
                retorno = ValidaFPGTO(idxFpgto, out descricaoFPGTO);
                if (retorno.Retorno.Codigo == 1)
                {
                    String valorFormatadoCooNFVinculado;
                    retorno = ValidaCOO(coo, 6, out valorFormatadoCooNFVinculado);
                    if (retorno.Retorno.Codigo == 1)
                    {
                        String valorFormatadoVlrPago;
                        retorno = ValidaValorPgto(vlrFormaPagto, out valorFormatadoVlrPago);
                        if (retorno.Retorno.Codigo == 1)
                        {
                            // A consumer object whose CpfCnpj is null is treated like no consumer
                            // at all, so its name and address are also left out.
                            if (consumidor == null || consumidor.CpfCnpj == null)
                            {
                                // Executa o abertura de documento nao fiscal vinculado sem os dados do cliente
                                acao = ElginFramework.Elgin_AbreComprovanteNaoFiscalVinculado(descricaoFPGTO, valorFormatadoVlrPago, valorFormatadoCooNFVinculado);
                            }
                            else
                            {
                                // Fields are cut to the driver's limits: 29 characters for the
                                // document, 30 for the name and 80 for the address.
                                String cpfCnpjConsumidor = StringFormatter.GetLeft(consumidor.CpfCnpj.AsString(), 29);
                                String razao = StringFormatter.GetLeft(consumidor.RazaoSocial.AsString(), 30);
                                String endereco = StringFormatter.GetLeft(consumidor.Endereco.AsString(), 80);
                                acao = ElginFramework.Elgin_AbreComprovanteNaoFiscalVinculadoMFD(descricaoFPGTO, valorFormatadoVlrPago, valorFormatadoCooNFVinculado, cpfCnpjConsumidor, razao, endereco);
                            }
                            TrataRetorno(acao, out retorno);
                            if (retorno.Erros.Count > 0)
                            {
                                if (!retorno.Erros.Exists(e => e.Codigo == CodigoMensagemIF.MovimentoCupomNaoIniciado))
                                {
                                    // Status query 30 is used here instead of 27, and the paper
                                    // code it ignores is the one for the linked voucher station.
                                    RetornoIF retornoAux = RetornaStatus(30);
                                    if (retornoAux.Retorno.Codigo != CodigoMensagemIF.ImpressoraNaoPossuiPapelNaEstacaoDeComprovanteNaoFiscalVinculado)
                                    {
                                        retorno = ConverteRetornoStatusEmRetornoPadrao(retornoAux);
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception exc)
            {
                retorno.Retorno = RetornoIF.RetornaMensagem(CodigoMensagemIF.HouveFalhaNaExecucaoDoComando);
                retorno.Erros.Add(RetornoIF.RetornaMensagem(CodigoMensagemIF.ExcecaoNaoEsperada, exc));
            }

            EstruturaPastas(false, "Elgin");

            return retorno;
        }
        ///// <summary>
        ///// Metodo utilizado para imprimir texto no cupom não fiscal vinculado
        ///// </summary>
        ///// <param name="texto">Texto a ser impresso</param>
        ///// <returns></returns>
        public RetornoIF ImprimeTextoCcd(string texto)
        {
            // Prints text on the open linked voucher. Text longer than 619 characters is sent in
            // slices of at most 619 characters each. The loop stops at the first slice that fails.
            // Only this chunked path runs the status override, while text of 619 characters or
            // less is a single call.
            RetornoIF retorno = new RetornoIF();
            retorno.Retorno = RetornoIF.RetornaMensagem(-1);
            int acao = 0;

            try
            {
                EstruturaPastas(true, "Elgin");

                if (texto.Length > 619)
                {
                    // Example: 1300 characters go out as 619, 619 and 62; the loop ends when texto
                    // has been consumed to empty.
                    while (texto.Length > 0)
                    {
                        int QTDE_maxima = 619;

                        string s;

                        if (texto.AsString().Length >= QTDE_maxima)
                        {
                            s = texto.Substring(0, QTDE_maxima);
                            texto = texto.Remove(0, QTDE_maxima);
                        }
                        else
                        {
                            s = texto;
                            texto = texto.Remove(0, texto.Length);
                        }

                        // Imprime no comprovante nao fiscals
                        acao = ElginFramework.Elgin_UsaComprovanteNaoFiscalVinculado(s.NormalizeAccentedCharacters());
                        TrataRetorno(acao, out retorno);
                        // A failed slice ends the loop, so later slices are not printed and the
                        // result of the failed call is returned.
                        if (retorno.Retorno.Codigo == 0)
                        {
                            break;
                        }
                    }
                    if (retorno.Erros.Count > 0)
                    {
                        if (!retorno.Erros.Exists(e => e.Codigo == CodigoMensagemIF.MovimentoCupomNaoIniciado))
                        {
                            RetornoIF retornoAux = RetornaStatus(27);
                            if (retornoAux.Retorno.Codigo != CodigoMensagemIF.ImpressoraNaoPossuiPapelNaEstacaoDeComprovanteNaoFiscalNaoVinculado)
                            {
                                retorno = ConverteRetornoStatusEmRetornoPadrao(retornoAux);
                            }
                        }
                    }
                }
                else
                {
                    // Imprime no comprovante nao fiscals
                    acao = ElginFramework.Elgin_UsaComprovanteNaoFiscalVinculado(texto.NormalizeAccentedCharacters());
                    TrataRetorno(acao, out retorno);
                }
            }
            catch (Exception exc)
            {
                retorno.Retorno = RetornoIF.RetornaMensagem(CodigoMensagemIF.HouveFalhaNaExecucaoDoComando);
                retorno.Erros.Add(RetornoIF.RetornaMensagem(CodigoMensagemIF.ExcecaoNaoEsperada, exc));
            }

            EstruturaPastas(false, "Elgin");

            return retorno;
        }
        public RetornoIF EncerraCcd()
        {
            // Closes the linked voucher with Elgin_FechaComprovanteNaoFiscalVinculado, cutting the
            // paper on success if the cutter is enabled. It then applies the usual status-27
            // override. It is called by ImprimeCcd and by the COO branch of EstornaCcd.
            RetornoIF retorno = new RetornoIF();
            retorno.Retorno = RetornoIF.RetornaMensagem(-1);
            int acao = 0;

            try
            {
                EstruturaPastas(true, "Elgin");
                acao = ElginFramework.Elgin_FechaComprovanteNaoFiscalVinculado();
                if (acao == 1)
                {
                    if (configuracao.GuilhotinaHabilitada)
                        AcionaGuilhotina(configuracao.corte);

                    EstruturaPastas(true, "Elgin");
                }
                TrataRetorno(acao, out retorno);
                if (retorno.Erros.Count > 0)
                {
                    if (!retorno.Erros.Exists(e => e.Codigo == CodigoMensagemIF.MovimentoCupomNaoIniciado))
                    {
                        RetornoIF retornoAux = RetornaStatus(27);
                        if (retornoAux.Retorno.Codigo != CodigoMensagemIF.ImpressoraNaoPossuiPapelNaEstacaoDeComprovanteNaoFiscalNaoVinculado)
                        {
                            retorno = ConverteRetornoStatusEmRetornoPadrao(retornoAux);
                        }
                    }
                }
            }
            catch (Exception exc)
            {
                retorno.Retorno = RetornoIF.RetornaMensagem(CodigoMensagemIF.HouveFalhaNaExecucaoDoComando);
                retorno.Erros.Add(RetornoIF.RetornaMensagem(CodigoMensagemIF.ExcecaoNaoEsperada, exc));
            }

            EstruturaPastas(false, "Elgin");

            return retorno;
        }
        /// <summary>
        /// Runs AbreCcd, ImprimeTextoCcd and EncerraCcd in that order. It stops at the first result
        /// whose code is not 1 and returns that result, so no close is attempted after a failed
        /// open or failed print.
        /// </summary>
        public RetornoIF ImprimeCcd(int idxFpgto, int coo, decimal vlrFormaPagto, string texto, ConsumidorIF consumidor)
        {
            RetornoIF retorno = AbreCcd(idxFpgto, coo, vlrFormaPagto, consumidor);
            if (retorno.Retorno.Codigo == 1)
            {
                retorno = ImprimeTextoCcd(texto);
                if (retorno.Retorno.Codigo == 1)
                {
                    retorno = EncerraCcd();
                }
            }

            return retorno;
        }
        public RetornoIF EstornaCcd(int coo, ConsumidorIF consumidor)
        {
            // Reverses a linked voucher. It first queries the type of the last document and
            // continues only when that query does not return UltimoComprovantePDVNaoEECFECF. A
            // non-zero coo is reversed through an ExecutaLeitura "EstornaCreditoDebito" command
            // and closed by EncerraCcd. A zero coo uses Elgin_EstornoNaoFiscalVinculadoMFD with
            // optional consumer data and then closes the voucher directly.
            RetornoIF retorno = new RetornoIF();
            retorno.Retorno = RetornoIF.RetornaMensagem(-1);
            int acao = 0;

            try
            {
                EstruturaPastas(true, "Elgin");

                // Verificar cupom nao fiscal nao vinculado
                retorno = RetornaTipoUltimoDocumentoECF();
                // Every later step depends on this check, and when the check fails its own result
                // is what the method returns.
                if (retorno.Retorno.Codigo != CodigoMensagemIF.UltimoComprovantePDVNaoEECFECF)
                {
                    if (coo != 0)//cancelamento de CNF original...informou cupom original
                    {
                        string respostaUltimoCNFDebitoCredito = " ";
                        // The command takes "COO=" followed by the number. When the reply is not
                        // 1, retorno still holds the result of the document-type query above.
                        acao = ElginFramework.Elgin_ExecutaLeitura("EstornaCreditoDebito", "COO=" + coo, ref respostaUltimoCNFDebitoCredito);

                        
                        if (acao == 1) // estornou
                        {
                            retorno = EncerraCcd();
                        }
                    }
                    else // informou o CDC.. cpf e dados
                    {
                        if (consumidor != null)
                        {
                            // The truncated values, with accents normalized in the name and
                            // address, are written back into consumidor's properties before they
                            // are sent.
                            consumidor.CpfCnpj = StringFormatter.GetLeft(consumidor.CpfCnpj, 29);
                            consumidor.RazaoSocial = StringFormatter.GetLeft(consumidor.RazaoSocial, 30).NormalizeAccentedCharacters();
                            consumidor.Endereco = StringFormatter.GetLeft(consumidor.Endereco, 80).NormalizeAccentedCharacters();

                            acao = ElginFramework.Elgin_EstornoNaoFiscalVinculadoMFD(consumidor.CpfCnpj, consumidor.RazaoSocial, consumidor.Endereco);
                            TrataRetorno(acao, out retorno);
                        }
                        else
                        {
                            // With no consumer, three empty strings are sent in place of the
                            // document, the name and the address.
                            acao = ElginFramework.Elgin_EstornoNaoFiscalVinculadoMFD("", "", "");
                            TrataRetorno(acao, out retorno);
                        }
                        // The voucher is closed only after a successful reversal; the close
                        // applies the same cutter rule as EncerraCcd.
                        if (retorno.Retorno.Codigo == 1)
                        {
                            acao = ElginFramework.Elgin_FechaComprovanteNaoFiscalVinculado();
                            if (acao == 1)
                            {
                                if (configuracao.GuilhotinaHabilitada)
                                    AcionaGuilhotina(configuracao.corte);

                                EstruturaPastas(true, "Elgin");
                            }
                            TrataRetorno(acao, out retorno);
                        }
                    }
                    if (retorno.Erros.Count > 0)
                    {
                        if (!retorno.Erros.Exists(e => e.Codigo == CodigoMensagemIF.MovimentoCupomNaoIniciado))
                        {
                            RetornoIF retornoAux = RetornaStatus(27);
                            if (retornoAux.Retorno.Codigo != CodigoMensagemIF.ImpressoraNaoPossuiPapelNaEstacaoDeComprovanteNaoFiscalNaoVinculado)
                            {
                                retorno = ConverteRetornoStatusEmRetornoPadrao(retornoAux);
                            }
                        }
                    }
                    // Driver error 261 becomes NaoEhPossivelConsultarDocCupomNaoFiscal.
                    if (retorno.Retorno.Codigo == 0)
                    {
                        if (retorno.Erros[0].Codigo == 261)
                        {
                            retorno.Erros.RemoveRange(0, 1);
                            retorno.Erros.Add(RetornoIF.RetornaMensagem(CodigoMensagemIF.NaoEhPossivelConsultarDocCupomNaoFiscal));
                        }
                    }
                }
            }
            catch (Exception exc)
            {
                retorno.Retorno = RetornoIF.RetornaMensagem(CodigoMensagemIF.HouveFalhaNaExecucaoDoComando);
                retorno.Erros.Add(RetornoIF.RetornaMensagem(CodigoMensagemIF.ExcecaoNaoEsperada,exc));
            }

            EstruturaPastas(false, "Elgin");

            return retorno;
        }
        public RetornoIF EstornaCcd(int coo)
        {
            // Passes no consumer; a zero coo therefore reverses with empty consumer fields.
            return this.EstornaCcd(coo, null);
        }
        public RetornoIF EstornaCcd()
        {
            // With coo 0 and no consumer, this takes the reversal branch that sends empty consumer
            // fields.
            return this.EstornaCcd(0, null);
        }
        ///// <summary>
        ///// Metodo utilizado para imprimir a segunda via do cupom não fiscal
        ///// </summary>
        ///// <returns>Retorna o resultado da execução do comando, contendo o código e descrição da operação ou conjunto de mensagens em caso de erro.</returns>
        public RetornoIF ImprimeSegundaViaCcd()
        {

            // Prints the second copy of the linked voucher, cutting the paper on success if that
            // is configured. Its status override uses query 29 with the report-station paper code.
            // A first error of 443 becomes SegundaViaCupomNaoFiscal.
            RetornoIF retorno = new RetornoIF();
            retorno.Retorno = RetornoIF.RetornaMensagem(-1);
            int acao = 0;

            try
            {
                EstruturaPastas(true, "Elgin");
                // Chama nova segunda via nao fiscal nao vinculado
                acao = ElginFramework.Elgin_SegundaViaNaoFiscalVinculadoMFD();

                if (acao == 1)
                {
                    if (configuracao.GuilhotinaHabilitada)
                        AcionaGuilhotina(configuracao.corte);

                    EstruturaPastas(true, "Elgin");
                }
                TrataRetorno(acao, out retorno);
                if (retorno.Erros.Count > 0)
                {
                    if (!retorno.Erros.Exists(e => e.Codigo == CodigoMensagemIF.MovimentoCupomNaoIniciado))
                    {
                        RetornoIF retornoAux = RetornaStatus(29);
                        if (retornoAux.Retorno.Codigo != CodigoMensagemIF.ImpressoraNaoPossuiPapelEstacaoDeRelatorioGerencial)
                        {
                            retorno = ConverteRetornoStatusEmRetornoPadrao(retornoAux);
                        }
                    }
                }
            }
            catch (Exception exc)
            {
                retorno.Retorno = RetornoIF.RetornaMensagem(CodigoMensagemIF.HouveFalhaNaExecucaoDoComando);
                retorno.Erros.Add(RetornoIF.RetornaMensagem(CodigoMensagemIF.ExcecaoNaoEsperada, exc));
            }
            if (retorno.Retorno.Codigo == 0)
            {
                if (retorno.Erros[0].Codigo == 443)
                {
                    retorno.Erros.RemoveRange(0, 1);
                    retorno.Erros.Add(RetornoIF.RetornaMensagem(CodigoMensagemIF.SegundaViaCupomNaoFiscal));
                }
            }

            EstruturaPastas(false, "Elgin");

            return retorno;
        }

        /// <summary>
        /// Metodo utilizado para realizar o estorno de cupom não fiscal and tefetua o cancelamento do mesmo pois
        /// passa os parametros de ID da forma de pagamento, o valor da forma de pagamento e o COO do documento
        /// para realizar o estorno do mesmo. Como segunda alternativa chama o metodo EstornaCcd(int COO) pois trata
        /// como um documento nao fiscal vinculado, sendo que o valor da forma de pagamento e a forma de pagamento 
        /// nao sao necessarias para realizar o cancelamento do documento nao fiscal
        /// </summary>
        /// <param name="idFpgto">inteiro no valor da forma de pagamento</param>
        /// <param name="vlrPgto">decimal</param>
        /// <param name="coo">inteiro</param>
        public RetornoIF EstornaCcd(int idFpgto, decimal vlrPgto, int coo)
        {
            // Delegates to EstornaCcd(coo, null), and any exception becomes the standard failure
            // pair. The comment below gives the role of coo here.
            RetornoIF retorno = new RetornoIF();

            // ESSE COO E O DO CUPOM NÃO FISCAL NÃO VINCULADO
            try
            {
                retorno = EstornaCcd(coo, null);
            }
            catch (Exception exc)
            {
                retorno.Retorno = RetornoIF.RetornaMensagem(CodigoMensagemIF.HouveFalhaNaExecucaoDoComando);
                retorno.Erros.Add(RetornoIF.RetornaMensagem(CodigoMensagemIF.ExcecaoNaoEsperada, exc));
            } 
                    
            return retorno;
        }

        /// <summary>
        /// Metodo utilizado para realizar o estorno de cupom não fiscal and tefetua o cancelamento do mesmo pois
        /// passa os parametros de ID da forma de pagamento, o valor da forma de pagamento e o COO do documento
        /// para realizar o estorno do mesmo. Como segunda alternativa chama o metodo EstornaCcd(int COO) pois trata
        /// como um documento nao fiscal vinculado, sendo que o valor da forma de pagamento e a forma de pagamento 
        /// nao sao necessarias para realizar o cancelamento do documento nao fiscal
        /// </summary>
        /// <param name="idxFpgto"></param>
        /// <param name="vlrFormaPagto"></param>
        /// <param name="cooCF"></param>
        /// <param name="cooCCD"></param>
        /// <param name="consumidor"></param>
        public RetornoIF EstornaCcd(int idxFpgto, decimal vlrFormaPagto, int cooCF, int cooCCD, ConsumidorIF consumidor)
        {
            // Delegates to EstornaCcd(cooCCD, null), with the same exception wrapping as the
            // overload above.
            RetornoIF retorno = new RetornoIF();

            // Estorna o documento solicitado - Aqui o cooCCD e utilizado para encontrar o documento original nao fiscal
            // Essa variavel cooCCD e o COO do CUPOM NÃO FISCAL NÃO VINCULADO a ser cancelado/estornado
            try
            {
                retorno = EstornaCcd(cooCCD, null);
            }
            catch (Exception exc)
            {
                retorno.Retorno = RetornoIF.RetornaMensagem(CodigoMensagemIF.HouveFalhaNaExecucaoDoComando);
                retorno.Erros.Add(RetornoIF.RetornaMensagem(CodigoMensagemIF.ExcecaoNaoEsperada, exc));
            } 
                    
            return retorno;
        }

        /// <summary>
        /// Moves each non-.txt file named "EL*" + part3 + "*.*" from diretorioCorrente into
        /// diretorio, creating the source folder first so that GetFiles does not fail on a missing
        /// path. For example, with part3 "345678" a file named EL345678.bin is moved and
        /// EL345678.txt stays. On completion it returns the TrataRetorno result for 1.
        /// </summary>
        private RetornoIF MoveArquivoNfp(string diretorioCorrente, string diretorio, string part3)
        {
            RetornoIF retorno = new RetornoIF();
            // Starts at code 1, so an exception caught below still replaces this with the failure
            // pair.
            retorno.Retorno = RetornoIF.RetornaMensagem(1);
            try
            {
                if (!Directory.Exists(diretorioCorrente))
                {
                    Directory.CreateDirectory(diretorioCorrente);
                }

                string[] arquivosAux = Directory.GetFiles(diretorioCorrente, "EL*" + part3 + "*.*");

                for (int i = 0; i < arquivosAux.Length; i++)
                {
                    string absoluteFileName = arquivosAux[i];

                    FileInfo info = new FileInfo(absoluteFileName);
                    if (!info.Extension.Equals(".txt", StringComparison.InvariantCultureIgnoreCase))
                    {
                      FileHelper.Move(absoluteFileName, diretorio, true, true);
                    }
                }

                TrataRetorno(1, out retorno);
                return retorno;
            }
            catch (Exception exc)
            {
                retorno.Retorno = RetornoIF.RetornaMensagem(CodigoMensagemIF.HouveFalhaNaExecucaoDoComando);
                retorno.Erros.Add(RetornoIF.RetornaMensagem(CodigoMensagemIF.ExcecaoNaoEsperada, exc));
                return retorno;
            }
        }

        /// <summary>
        /// Metodo utilizado para retornar o arquivo da legislação Nota Fiscal Paulista
        /// </summary>
        /// <param name="diretorio">Diretório</param>
        /// <param name="inicio">Data de inicio de emissão</param>
        /// <param name="final">Data final de emissão</param>
        /// <returns>
        /// </returns>
        public RetornoIF GerarArquivoNFPaulista(string diretorio, DateTime inicio, DateTime final)
        {
            // Writes one ATO17 file per day from inicio to final into diretorio. It first points
            // the PathRFD entry of the ELGIN.INI file at diretorio, then dumps the printer memory
            // to a .tdm file. Each day is generated from that dump and then moved out of the
            // current folder and out of RFDTEMP. A start date later than the end date is refused
            // without any driver call.
            RetornoIF retorno = new RetornoIF();
            retorno.Retorno = RetornoIF.RetornaMensagem(-1);
            int acao = 0;
            string line = "";

            try
            {
                EstruturaPastas(true, "Elgin");
                if (inicio <= final)
                {
                    // Gera arquivos
                    List<string> pagLinha = new List<string>();
                    // The .ini path is LocalArquivos with the "\Drivers\ECF\Elgin" part removed,
                    // plus "\ELGIN.INI".
                    string pathDRIVER = configuracao.LocalArquivos.Replace("\\Drivers\\ECF\\Elgin", "") + "\\ELGIN.INI";

                    if (File.Exists(pathDRIVER))
                    {
                        StreamReader sr = new StreamReader(pathDRIVER);
                        while ((line = sr.ReadLine()) != null)
                        {
                            // Any line containing PATHRFD, in any case, is replaced with
                            // PathRFD=diretorio, while every other line is copied unchanged.
                            if (line.ToUpper().Contains("PATHRFD"))
                            {
                                line = "PathRFD=" + diretorio;
                            }
                            pagLinha.Add(line);
                        }

                        int dir = pagLinha.FindIndex(x => x.ToUpper().Contains("PATHRFD"));
                        // The path goes in at index 4, or at the end of a file with fewer lines.
                        if (dir == -1)
                            pagLinha.Insert(Math.Min(4, pagLinha.Count), "PathRFD=" + diretorio);

                        // The reader is closed before the file is deleted and rewritten as ASCII
                        // with the edited lines.
                        sr.Close();
                        File.Delete(pathDRIVER);
                        FileHelper.Write(pathDRIVER, pagLinha, true, Encoding.ASCII, true, true);
                    }

                    StringBuilder sbNumeroSERIE = new StringBuilder(25);
                    acao = ElginFramework.Elgin_NumeroSerie(sbNumeroSERIE);
                    // Example with serial AB12345678: parte1 is the last five characters "45678",
                    // parte3 the last six "345678", and the dump is named MemoriasAB45678.tdm
                    // under LocalArquivos.
                    string parte1 = sbNumeroSERIE.ToString().Substring(sbNumeroSERIE.ToString().Length - 5, 5);
                    string parte3 = sbNumeroSERIE.ToString().Substring(sbNumeroSERIE.ToString().Length - 6, 6);
                    string pathTMD = configuracao.LocalArquivos + "\\Memorias" + sbNumeroSERIE.ToString().Substring(0, 2) + parte1 + ".tdm";
                    acao = ElginFramework.Elgin_LeMemoriasBinario(pathTMD, sbNumeroSERIE.ToString(), true); 
                    // Per-day generation runs only when the memory dump succeeds.
                    if (acao == 1)
                    {
                        for (DateTime dtAux = inicio; dtAux <= final; dtAux = dtAux.AddDays(1))
                        {
                            string pathATO17NAME = NomeArquivoNFP(dtAux.ToString("ddMMyy"), parte3);
                            // If the text begins in dd/MM/yyyy form, removing the slashes and
                            // cutting at 9 characters leaves ddMMyyyy. The day and month are taken
                            // out, the first four characters are dropped to leave yyyy, and month
                            // and day are appended to give yyyyMMdd.
                            string datainicial = dtAux.ConvertTo<string>().Replace("/", "").Remove(9).Trim();
                            string dia = datainicial.Substring(0, 2);
                            string mes = datainicial.Substring(2, 2);
                            datainicial = datainicial.Remove(0, 4);
                            datainicial = datainicial + mes + dia;

                            // Start and end are the same day, so each call covers exactly one day.
                            string datafinal = datainicial;
                            acao = ElginFramework.Elgin_GeraArquivoATO17Binario(pathTMD, pathATO17NAME, datainicial, datafinal, 77, "", "TDM");  
                            TrataRetorno(acao, out retorno);
                            // The first day that fails to generate stops the loop, and any later
                            // days are skipped.
                            if (retorno.Retorno.Codigo != 1)
                                break;

                            string dirCorrente = System.IO.Directory.GetCurrentDirectory();
                            retorno = MoveArquivoNfp(dirCorrente, diretorio, parte3);

                            // RFDTEMP is moved only when the move from the current folder
                            // succeeded.
                            if (retorno.Retorno.Codigo == 1)
                            {
                                string dirTemp = dirCorrente + "\\RFDTEMP";
                                retorno = MoveArquivoNfp(dirTemp, diretorio, parte3);
                            }
                        }
                    }

                    // Status 29 takes over unless it reports no paper at the report station; in
                    // that case status 33 is tried, and it takes over unless it reports no paper
                    // at both stations.
                    if (retorno.Erros.Count > 0)
                    {
                        if (!retorno.Erros.Exists(e => e.Codigo == CodigoMensagemIF.MovimentoCupomNaoIniciado))
                        {
                            RetornoIF retornoAux = RetornaStatus(29);
                            if (retornoAux.Retorno.Codigo != CodigoMensagemIF.ImpressoraNaoPossuiPapelEstacaoDeRelatorioGerencial)
                            {
                                retorno = ConverteRetornoStatusEmRetornoPadrao(retornoAux);
                            }
                            else
                            {
                                retornoAux = RetornaStatus(33);
                                if(retornoAux.Retorno.Codigo != CodigoMensagemIF.ImpressoraNaoPossuiPapelNasEstacoesDeRelatorioEComprovanteNaoFiscalNaoVinculado)
                                {
                                    retorno = ConverteRetornoStatusEmRetornoPadrao(retornoAux);
                                }
                            }
                        }
                    }
                    if (retorno.Retorno.Codigo == 0)
                    {
                        // A first error of -1 becomes ArquivoNaoGerado.
                        if (retorno.Erros[0].Codigo == -1)
                        {
                            retorno.Erros.RemoveRange(0, 1);
                            retorno.Erros.Add(RetornoIF.RetornaMensagem(CodigoMensagemIF.ArquivoNaoGerado));
                        }
                    }
                }
                else
                {
                    retorno.Retorno = RetornoIF.RetornaMensagem(CodigoMensagemIF.HouveFalhaNaExecucaoDoComando);
                    retorno.Erros.Add(RetornoIF.RetornaMensagem(CodigoMensagemIF.DataIncialMaiorQueFINAL));
                }
            }
            catch (Exception exc)
            {
                retorno.Retorno = RetornoIF.RetornaMensagem(CodigoMensagemIF.HouveFalhaNaExecucaoDoComando);
                retorno.Erros.Add(RetornoIF.RetornaMensagem(CodigoMensagemIF.ExcecaoNaoEsperada, exc));
            }

            EstruturaPastas(false, "Elgin");
            return retorno;
        }

        /// <summary>
        /// Metodo utilizado para abrir a gaveta
        /// </summary>
        public RetornoIF AbreGaveta()
        {
            // Fires the drawer pulse through Elgin_AcionaGaveta, and the result is whatever
            // TrataRetorno makes of the reply. No status override is applied here.
            RetornoIF retorno = new RetornoIF();
            int acao = 0;
            try
            {
                EstruturaPastas(true, "Elgin");
                acao = ElginFramework.Elgin_AcionaGaveta();
                TrataRetorno(acao, out retorno);
            }
            catch (Exception exc)
            {
                retorno.Retorno = RetornoIF.RetornaMensagem(CodigoMensagemIF.HouveFalhaNaExecucaoDoComando);
                retorno.Erros.Add(RetornoIF.RetornaMensagem(CodigoMensagemIF.ExcecaoNaoEsperada, exc));
            }

            EstruturaPastas(false, "Elgin");
            return retorno;
        }
        #endregion
    }
}
