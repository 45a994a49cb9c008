using System;
using System.Collections.Generic;
using Epson;
using Draberix.Framework.Core;
using Draberix.Automacao.ECF.Structs;

namespace Draberix.Automacao.ECF.Epson
{

    /// <summary>
    /// Classe para a o modelo T81F
    /// </summary>
    public partial class EPTMT81F : ECF, IECF
    {
        #region Métodos de CF

        /// <summary>
        /// Efetua um pagamento durante um cupom fiscal
        /// </summary>
        /// <param name="idxFpgto">Índice retornado na gaveta de pagamento</param>
        /// <param name="vlrFormaPagto">Valor do pagamento</param>
        /// <param name="msgAdicional">Mensagem adicional contida no cupom</param>
        /// <returns>Retorna a situação da operação</returns>
        public RetornoIF EfetuaPagamentoCupomFiscal(int idxFpgto, decimal vlrFormaPagto, string msgAdicional)
        {
            var retorno = new RetornoIF { Retorno = RetornoIF.RetornaMensagem(-1) };
            string cod, valor;
            int n;
            try
            {
                EstruturaPastas(true, "Epson");

                // Criticando os parâmetros
                retorno = ValidaFpgto(idxFpgto, out cod);
                if (retorno.Retorno.Codigo == 1)
                {
                    retorno = ValidaValorPgto(vlrFormaPagto, out valor);

                    if (retorno.Retorno.Codigo == 1)
                    {
                        // The library takes the value as digits only, and the number of decimals
                        // travels separately in NumDecVlr. For example "12,50" is sent as "1250"
                        // with two decimals.
                        valor = valor.Replace(",", "");
                        msgAdicional = msgAdicional.AsString();
                        if (msgAdicional != "")
                        {
                            // The additional message is cut to 80 characters before
                            // PrepararMensagemPgto splits it into the two lines the library takes.
                            // When AsString yields an empty string, two empty lines are sent
                            // instead.
                            msgAdicional = msgAdicional.GetLeft(80);
                            string msg1, msg2;
                            PrepararMensagemPgto(msgAdicional, out msg1, out msg2);
                            n = InterfaceEpson.EPSON_Fiscal_Pagamento(cod, valor, _configuracao.NumDecVlr, msg1, msg2);
                        }
                        else
                        {
                            n = InterfaceEpson.EPSON_Fiscal_Pagamento(cod, valor, _configuracao.NumDecVlr, "", "");
                        }

                        // Tratando retorno
                        TrataRetorno(n, out retorno);

                        // Verificando se houve estouro de pagamento
                        if (retorno.Erros.Count > 0 && !retorno.Erros.Exists(e => e.Codigo == 258))
                        {
                            // This is reached only when the call reported errors and none of them
                            // is code 258. Status 29 is queried, and any answer other than 285
                            // replaces the result. On 285 the receipt status replaces it unless
                            // that status is 270, in which case the library's own errors stand.
                            RetornoIF ri = RetornaStatus(29);
                            if (ri.Retorno.Codigo != 285)
                            {
                                retorno = ConverteRetornoStatusEmRetornoPadrao(ri);
                            }
                            else
                            {
                                ri = RetornaStatusCupomFiscal();
                                if (ri.Retorno.Codigo != 270)
                                {
                                    retorno = ConverteRetornoStatusEmRetornoPadrao(ri);
                                }
                            }
                        }
                    }
                }

                #region Tratando Condição Especial

                // This applies only to failures (code 0), and it runs after the status fallback
                // above. It therefore sees whichever errors that fallback left in place.
                if (retorno.Retorno.Codigo == 0)
                {
                    if (retorno.Erros[0].Codigo == 271)
                    {
                        // The replacement message is appended after any remaining errors, not put
                        // back first. With several errors, Erros[0] then holds the next one.
                        retorno.Erros.RemoveRange(0, 1);
                        retorno.Erros.Add(RetornoIF.RetornaMensagem(446));
                    }
                }

                #endregion
            }
            catch (Exception e)
            {
                // Any exception becomes a failure with code 0, and message 2 carries the
                // exception. The method returns instead of throwing.
                retorno.Retorno = RetornoIF.RetornaMensagem(0);
                retorno.Erros.Add(RetornoIF.RetornaMensagem(2, e));
            }

            // This pairs with the EstruturaPastas(true, ...) call at the start. It sits outside
            // the try, so it also runs after an exception has been turned into code 0.
            EstruturaPastas(false, "Epson");

            return retorno;
        }


        /// <summary>
        /// Efetua o encerramento do cupom fiscal
        /// </summary>
        /// <returns>Retorna a situação da operação</returns>
        public RetornoIF EncerraCupomFiscal()
        {
            // Closing without promotional messages also skips configuring the application
            // messages.
            return EncerraCupomFiscal(null);
        }

        /// <summary>
        /// Efetua o encerramento do cupom fiscal
        /// </summary>
        /// <param name="msgPromo">Mensagem promocional no rodapé do cupom</param>
        /// <returns>Retorna a situação da operação</returns>
        public RetornoIF EncerraCupomFiscal(string[] msgPromo)
        {
            var retorno = new RetornoIF { Retorno = RetornoIF.RetornaMensagem(-1) };
            try
            {
                int resposta;
                EstruturaPastas(true, "Epson");

                // configura mensagens promocionais
                if (msgPromo != null)
                {
                    var msgPromoList = new List<string>();

                    for (int i = 0; i < msgPromo.Length; i++)
                    {
                        if (msgPromo[i] != null)
                        {
                            msgPromoList.Add((msgPromo[i].Length > 56) ? msgPromo[i].Substring(0, 56) : msgPromo[i]);
                        }
                    }

                    // Null entries are skipped and each line is cut to 56 characters. The lines
                    // are then joined with "\n" into a single call, and an empty array sends an
                    // empty string.
                    resposta = InterfaceEpson.EPSON_Fiscal_Imprimir_MensagemEX(msgPromoList.Join("\n")); 
                    TrataRetorno(resposta, out retorno);
                    // EstruturaPastas(true, ...) is called again after each library call in this
                    // block. The single EstruturaPastas(false, ...) runs at the end of the method.
                    EstruturaPastas(true, "Epson");
                    
                    #region Configura Mensagens de aplicação
                        
                    // Application messages are configured only when promotional messages were
                    // passed and printed successfully. Each message is cut to 42 characters.
                    if (retorno.Retorno.Codigo == 1)
                    {
                        string arg1 = _configuracao.MensagemApl1.AsString().GetLeft(42);
                        string arg2 = _configuracao.MensagemApl2.AsString().GetLeft(42);
                        resposta = InterfaceEpson.EPSON_Config_Mensagem_Aplicacao(arg1, arg2);
                        TrataRetorno(resposta, out retorno);
                        EstruturaPastas(true, "Epson");
                    }

                    #endregion

                }

                // Guilhotina
                resposta = InterfaceEpson.EPSON_Fiscal_Fechar_Cupom(_configuracao.GuilhotinaHabilitada, false);
                // The close runs whatever happened to the promotional and application messages,
                // and its result replaces theirs. The configured guillotine flag is passed to the
                // close.
                TrataRetorno(resposta, out retorno);

                if (retorno.Retorno.Codigo == 1 && !_configuracao.GuilhotinaHabilitada)
                {
                    // Without the guillotine, a successful close is followed by a paper advance of
                    // 10, and the advance result replaces the close result.
                    retorno = AvancaPapel(10);
                }

                // Tratando Erros
                if (retorno.Erros.Count > 0 && !retorno.Erros.Exists(e => e.Codigo == 258))
                {
                    // The fallback uses status 29, which must answer 285 to be skipped. After that
                    // the receipt status replaces the result unless it is 271.
                    RetornoIF ri = RetornaStatus(29);
                    if (ri.Retorno.Codigo != 285)
                    {
                        retorno = ConverteRetornoStatusEmRetornoPadrao(ri);
                    }
                    else
                    {
                        ri = RetornaStatusCupomFiscal();
                        if (ri.Retorno.Codigo != 271)
                        {
                            retorno = ConverteRetornoStatusEmRetornoPadrao(ri);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                retorno.Retorno = RetornoIF.RetornaMensagem(0);
                retorno.Erros.Add(RetornoIF.RetornaMensagem(2, e));
            }

            EstruturaPastas(false, "Epson");

            return retorno;
        }

        /// <summary>
        /// Imprime cupom fiscal adicional (não implementado)
        /// </summary>
        /// <returns>Retorna a situação da operação</returns>
        public RetornoIF ImprimeCupomFiscalAdicional()
        {
            throw new Exception("Método não Implementado, pois a dll não possui esse método.");
        }

        /// <summary>
        /// Lê o número do último item de um cupom fiscal
        /// </summary>
        /// <param name="numItem">Número do último item</param>
        /// <returns>Retorna a situação da operação</returns>
        public RetornoIF LeNumUltimoItemCupomFiscal(out int numItem)
        {
            var retorno = new RetornoIF { Retorno = RetornoIF.RetornaMensagem(-1) };
            numItem = 0;

            try
            {
                EstruturaPastas(true, "Epson");

                // Lendo item
                var resposta = new String(' ', 3);
                // The library fills a three-character buffer passed by ref. numItem stays 0 unless
                // the call succeeds.
                var resultado = InterfaceEpson.EPSON_Obter_Numero_Ultimo_Item(ref resposta);
                TrataRetorno(resultado, out retorno);
                if (retorno.Retorno.Codigo == 1)
                {
                    numItem = resposta.ToInt32();
                }

                // Verificando existência de erros
                if (retorno.Erros.Count > 0 && !retorno.Erros.Exists(e => e.Codigo == 258))
                {
                    // Only status 27 is consulted first, and any answer other than 283 replaces
                    // the result.
                    RetornoIF ri = RetornaStatus(27);
                    if (ri.Retorno.Codigo != 283)
                    {
                        retorno = ConverteRetornoStatusEmRetornoPadrao(ri);
                    }
                    else {
                        ri = RetornaStatusCupomFiscal();
                        // Unlike the other methods, the receipt status replaces the result only
                        // when it equals 122. Any other receipt status keeps the library's errors.
                        if (ri.Retorno.Codigo == 122)
                        {
                            retorno = ConverteRetornoStatusEmRetornoPadrao(ri);
                        }
                    }
                }
                
            }
            catch (Exception e)
            {
                retorno.Retorno = RetornoIF.RetornaMensagem(0);
                retorno.Erros.Add(RetornoIF.RetornaMensagem(2, e));                
            }


            EstruturaPastas(false, "Epson");
            return retorno;
        }

        /// <summary>
        /// Lança Desconto/Acréscimo em um item já digitado no cupom fiscal
        /// </summary>
        /// <param name="numItem">Número do item a ser aplicado o desconto/acréscimo</param>
        /// <param name="iad">Indicador de acréscimo e desconto</param>
        /// <param name="vlrDescAcres">Valor a ser aplicado na operação</param>
        /// <returns>Retorna a situação da operação</returns>
        public RetornoIF LancaDescAcresItemCupomFiscal(int numItem, IAD_IF iad, decimal vlrDescAcres)
        {
            var retorno = new RetornoIF { Retorno = RetornoIF.RetornaMensagem(-1) };
            try
            {

                #region Crítica Parâmetros

                string descAcres, numItemS;
                bool acrescimo, item;

                // Nothing is sent unless ValidaIndice accepts numItem and formats it into the
                // string the library takes.
                retorno = ValidaIndice(numItem, 3, out numItemS);
                if (retorno.Retorno.Codigo == 1)
                {
                    descAcres = RetornaSimboloDescAcres(iad, out acrescimo, out item);

                    EstruturaPastas(true, "Epson");
                    retorno = ValidaDescAcres(vlrDescAcres, descAcres, out descAcres);

                    if (retorno.Retorno.Codigo == 1)
                    {
                        // Removendo vígula de desconto
                        descAcres = descAcres.Replace(",", "");

                        // Chamando método da DLL 
                        int funcRetorno = InterfaceEpson.EPSON_Fiscal_Desconto_Acrescimo_ItemEX(numItemS, descAcres, _configuracao.NumDecVlr, acrescimo, item);
                        // The value sent has its comma removed, with the decimal count given by
                        // NumDecVlr, e.g. "5,00" becomes "500".
                        TrataRetorno(funcRetorno, out retorno);

                        // Verificando se houve estouro de cupom.
                        if (retorno.Erros.Count > 0 && !retorno.Erros.Exists(e => e.Codigo == 258))
                        {
                            // The fallback uses status 29, which must answer 285 to be skipped.
                            // After that the receipt status replaces the result unless it is 268.
                            RetornoIF ri = RetornaStatus(29);
                            if (ri.Retorno.Codigo != 285)
                            {
                                retorno = ConverteRetornoStatusEmRetornoPadrao(ri);
                            }
                            else
                            {
                                ri = RetornaStatusCupomFiscal();
                                if (ri.Retorno.Codigo != 268)
                                {
                                    retorno = ConverteRetornoStatusEmRetornoPadrao(ri);
                                }
                            }
                        }
                    }
                }

                #region Tratando Condição Especial

                // This applies only on failure. Error 270 is replaced by message 127, appended
                // after any remaining errors.
                if (retorno.Retorno.Codigo == 0)
                {
                    if (retorno.Erros[0].Codigo == 270)
                    {
                        retorno.Erros.RemoveRange(0, 1);
                        retorno.Erros.Add(RetornoIF.RetornaMensagem(127));
                    }
                }

                #endregion

                #endregion

            }
            catch (Exception e)
            {
                retorno.Retorno = RetornoIF.RetornaMensagem(0);
                retorno.Erros.Add(RetornoIF.RetornaMensagem(2, e));
            }

            EstruturaPastas(false, "Epson");
            return retorno;
        }

        /// <summary>
        /// Lê o valor do saldo a pagar em um cupom fiscal
        /// </summary>
        /// <param name="vlrSaldoPagar">Saldo a pagar do cupom fiscal</param>
        /// <returns>Retorna a situação da operação</returns>
        public RetornoIF LeVlrSaldoPagarCupomFiscal(out decimal vlrSaldoPagar)
        {
            var retorno = new RetornoIF { Retorno = RetornoIF.RetornaMensagem(-1) };
            vlrSaldoPagar = 0;

            try
            {
                EstruturaPastas(true, "Epson");
                var rec = new String(' ', 56);
                int resposta = InterfaceEpson.EPSON_Obter_Estado_Cupom(ref rec);
                TrataRetorno(resposta, out retorno);
                if (retorno.Retorno.Codigo == 1)
                {
                    // This reads the same field that LeVlrTrocoCupomFiscal treats as the balance
                    // due. vlrSaldoPagar stays 0 unless the library call succeeds.
                    vlrSaldoPagar = FormataDecimal(SeparaString(rec, 8, 13));
                }
            }
            catch (Exception e)
            {
                retorno.Retorno = RetornoIF.RetornaMensagem(0);
                retorno.Erros.Add(RetornoIF.RetornaMensagem(2, e));
            }

            EstruturaPastas(false, "Epson");
            return retorno;
        }

        /// <summary>
        /// Lê o valor do subtotal em um cupom fiscal
        /// </summary>
        /// <param name="vlrSubTotal">Valor do subtotal</param>
        /// <returns>Retorna a situação da operação</returns>
        public RetornoIF LeVlrSubTotalCupomFiscal(out decimal vlrSubTotal)
        {
            var retorno = new RetornoIF { Retorno = RetornoIF.RetornaMensagem(-1) };
            vlrSubTotal = 0;

            try
            {
                EstruturaPastas(true, "Epson");

                // Obtendo SubTotal
                var subTotal = new String(' ', 13);
                var resultado = InterfaceEpson.EPSON_Fiscal_Obter_SubTotal(ref subTotal);
                TrataRetorno(resultado, out retorno);
                if (retorno.Retorno.Codigo == 1)
                {
                    // NUL characters are stripped so that only what the library wrote reaches
                    // FormataDecimal. vlrSubTotal stays 0 on failure.
                    vlrSubTotal = FormataDecimal(subTotal.Replace("\0", ""));
                }

                // Verificando se houve erro
                if (retorno.Erros.Count > 0 && !retorno.Erros.Exists(e => e.Codigo == 258))
                {
                    // Only status 27 is consulted here. Unless it answers 283 it replaces the
                    // result; otherwise the library's errors stand.
                    RetornoIF ri = RetornaStatus(27);
                    if (ri.Retorno.Codigo != 283)
                    {
                        retorno = ConverteRetornoStatusEmRetornoPadrao(ri);
                    }
                }
            }
            catch (Exception e)
            {
                retorno.Retorno = RetornoIF.RetornaMensagem(0);
                retorno.Erros.Add(RetornoIF.RetornaMensagem(2, e));    
            }

            EstruturaPastas(false, "Epson");
            return retorno;
        }

        /// <summary>
        /// Lê o valor total de um cupom fiscal
        /// </summary>
        /// <param name="vlrTotal">Valor total do cupom</param>
        /// <returns>Retorna a situação da operação</returns>
        public RetornoIF LeVlrTotalCupomFiscal(out decimal vlrTotal)
        {
            var retorno = new RetornoIF { Retorno = RetornoIF.RetornaMensagem(-1) };
            vlrTotal = 0;

            try
            {
                EstruturaPastas(true, "Epson");
                var s = new String(' ', 280);
                int vendido = InterfaceEpson.EPSON_Obter_Valores_Cupom(ref s);
                TrataRetorno(vendido, out retorno);
            }
            catch (Exception e)
            {
                retorno.Retorno = RetornoIF.RetornaMensagem(0);
                retorno.Erros.Add(RetornoIF.RetornaMensagem(2, e));    
            }

            EstruturaPastas(false, "Epson");
            return retorno;
        }

        /// <summary>
        /// Lê o valor total do último item vendido
        /// </summary>
        /// <param name="vlrTotal">Valor total do último item do cupom</param>
        /// <returns>Retorna a situação da operação</returns>
        public RetornoIF LeVlrTotalUltimoItemCupomFiscal(out decimal vlrTotal)
        {
            RetornoIF retorno = new RetornoIF() { Retorno = RetornoIF.RetornaMensagem(-1) };
            vlrTotal = 0;

            try
            {
                EstruturaPastas(true, "Epson");
                
                // Obtendo número do último item
                var item = new String(' ', 3);
                int retDLL = InterfaceEpson.EPSON_Obter_Numero_Ultimo_Item(ref item);
                TrataRetorno(retDLL, out retorno);

                EstruturaPastas(true, "Epson");
                // Obtendo informações do último item
                if(retorno.Retorno.Codigo == 1)
                {
                    var info = new String(' ', 75);
                    retDLL = InterfaceEpson.EPSON_Obter_Informacao_Item(item, ref info);
                    TrataRetorno(retDLL, out retorno);

                    // Retorndo o total do último item vendido
                    if(retorno.Retorno.Codigo == 1)
                    {
                        vlrTotal = FormataDecimal(item);
                    }
                }

            }
            catch (Exception e)
            {
                retorno.Retorno = RetornoIF.RetornaMensagem(0);
                retorno.Erros.Add(RetornoIF.RetornaMensagem(2, e));
            }

            EstruturaPastas(false, "Epson");
            return retorno;
        }
        
        /// <summary>
        /// Lê o valor do troco em um cupom fiscal
        /// </summary>
        /// <param name="vlrTroco">Valor do troco</param>
        /// <returns>Retorna a situação da operação</returns>
        public RetornoIF LeVlrTrocoCupomFiscal(out decimal vlrTroco)
        {
            var retorno = new RetornoIF { Retorno = RetornoIF.RetornaMensagem(-1) };
            vlrTroco = 0;

            try
            {
                EstruturaPastas(true, "Epson");
                // The balance due and the amount received come from one status buffer of 56
                // characters, pre-filled because the library writes into the string passed by ref.
                // SeparaString(rec, 8, 13) is the same field LeVlrSaldoPagarCupomFiscal reads as
                // the balance.
                var rec = new String(' ', 56);
                int resposta = InterfaceEpson.EPSON_Obter_Estado_Cupom(ref rec);
                TrataRetorno(resposta, out retorno);

                if (retorno.Retorno.Codigo == 1)
                {
                    decimal saldopagar = FormataDecimal(SeparaString(rec, 8, 13));
                    decimal aReceber = FormataDecimal(SeparaString(rec, 21, 13));
                    // Change is the amount received beyond the balance due, and it stays zero
                    // otherwise. Example: 50,00 received against a balance of 42,30 gives 7,70,
                    // while 40,00 received gives 0.
                    if (aReceber > saldopagar)
                        vlrTroco = (aReceber - saldopagar);
                }
            }
            catch (Exception e)
            {
                retorno.Retorno = RetornoIF.RetornaMensagem(0);
                retorno.Erros.Add(RetornoIF.RetornaMensagem(2, e));    
            }

            EstruturaPastas(false, "Epson");
            return retorno;
        }

        /// <summary>
        /// Totaliza um cupom fiscal
        /// </summary>
        /// <returns>Retorna a situação da operação</returns>
        public RetornoIF TotalizaCupomFiscal()
        {
            var retorno = new RetornoIF { Retorno = RetornaMetodo(1), Aviso = RetornaAviso(0) };
            return retorno;
        }

        /// <summary>
        /// Transações de totalização referente a acrescimo e desconto.
        /// </summary>
        /// <param name="valor">Valor sobre o qual será efetuado o acrésimo ou desconto</param>
        /// <param name="ad">Simbolo do acrésimo ou do desconto</param>
        private RetornoIF TotalizaAcresDesc(decimal valor, string ad, IAD_IF iatIf)
        {
            // This helper has no try block of its own and manages its own EstruturaPastas pair.
            // The public totalization overload calls it inside its try.
            EstruturaPastas(true, "Epson");
            string descAcres;
            RetornoIF retorno = ValidaDescAcres(valor, ad, out descAcres);

            // Pegando forma de Acrescimo ou desconto
            bool acrescimo, item;
            // Only the two flags are taken from here. The validation above uses the ad symbol
            // passed in by the caller.
            RetornaSimboloDescAcres(iatIf, out acrescimo, out item);
            
            if (retorno.Retorno.Codigo == 1)
            {
                descAcres = descAcres.Replace(",", "");
                int restul = InterfaceEpson.EPSON_Fiscal_Desconto_Acrescimo_Subtotal(descAcres, _configuracao.NumDecVlr, acrescimo, item);
                TrataRetorno(restul, out retorno);

            }

            EstruturaPastas(false, "Epson");
            return retorno;
        }

        /// <summary>
        /// Totaliza um cupom fiscal aplicando um desconto ou acréscimo.
        /// </summary>
        /// <param name="vlrAcres">Valor que deseja acrescentar ao sub-total. Caso não seja fornecido valor para acréscimo, este parâmetro pode ser zero.</param>
        /// <param name="vlrDesc">Valor que deseja descontar do sub-total. Caso não seja fornecido valor para desconto, este parâmetro pode ser zero.</param>
        /// <returns>Retorna a situação da operação</returns>
        /// <remarks>Efetua o totalização de um cupom aplicando um desconto e acrescimo sobre o subtotal existente</remarks>
        public RetornoIF TotalizaCupomFiscal(decimal vlrAcres, decimal vlrDesc)
        {
            var retorno = new RetornoIF { Retorno = RetornoIF.RetornaMensagem(-1) };
            
            try
            {

                // The result is preset to success, so with both values zero the method returns
                // code 1 without calling the printer.
                retorno = new RetornoIF { Retorno = RetornoIF.RetornaMensagem(1) };

                if ((vlrDesc == decimal.Zero) && (vlrAcres != decimal.Zero)) //somente acrescimo
                    retorno = TotalizaAcresDesc(vlrAcres, "A$", IAD_IF.PorSubTotalAcrescimo);

                else if ((vlrAcres == decimal.Zero) && (vlrDesc != decimal.Zero)) // Somente desconto
                    retorno = TotalizaAcresDesc(vlrDesc, "D$", IAD_IF.PorSubTotalDesconto);

                else if ((vlrAcres != decimal.Zero) && (vlrDesc != decimal.Zero)) //Acréscimo e Desconto
                {
                    // With both values non-zero, the surcharge goes first, and the discount is
                    // applied only when the surcharge succeeded.
                    retorno = TotalizaAcresDesc(vlrAcres, "A$", IAD_IF.PorSubTotalAcrescimo);
                    if (retorno.Retorno.Codigo == 1) retorno = TotalizaAcresDesc(vlrDesc, "D$", IAD_IF.PorSubTotalDesconto);
                }

                // Verificando existencia de erros
                if (retorno.Erros.Count > 0 && !retorno.Erros.Exists(e => e.Codigo == 258))
                {
                    RetornoIF ri = RetornaStatus(29);
                    if (ri.Retorno.Codigo != 285)
                    {
                        retorno = ConverteRetornoStatusEmRetornoPadrao(ri);
                    }
                    else
                    {
                        ri = RetornaStatusCupomFiscal();
                        // The receipt status keeps the library's errors when it is 268 or 269. Any
                        // other value replaces them.
                        if (ri.Retorno.Codigo != 268 && ri.Retorno.Codigo != 269)
                        {
                            retorno = ConverteRetornoStatusEmRetornoPadrao(ri);
                        }
                    }
                }

                #region Tratando Condição Especial

                // On failure, error 270 becomes message 127 and 271 becomes 443. Either
                // replacement is appended after any remaining errors.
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

                #endregion

            }
            catch (Exception e)
            {
                retorno.Retorno = RetornoIF.RetornaMensagem(0);
                retorno.Erros.Add(RetornoIF.RetornaMensagem(2, e));
            }

            return retorno;
        }

        /// <summary>
        /// Vende um item do cupom fiscal
        /// </summary>
        /// <param name="codigoItem">Código do item</param>
        /// <param name="descricao">Descrição do item</param>
        /// <param name="unidade">Descrição da unidade. Caso seja indefinida, enviar um espaço</param>
        /// <param name="aliquota">Alíquota em vigor. Pode ser I = ICMS Isento, N = ICMS Não Tributado ou F = Tributado ICMS. Pode enviar também 'I', 'N' ou 'F' seguido de um número que determina o percentual da alíquota</param>
        /// <param name="qtde">Quantidade do item comprado</param>
        /// <param name="vlrUnitario">Valor Unitario</param>
        /// <returns>Retorna a situação da operação</returns>
        public RetornoIF VendeItemCupomFiscal(string codigoItem, string descricao, string unidade, string aliquota, decimal qtde, decimal vlrUnitario)
        {
            return VendeItemCupomFiscal(codigoItem, descricao, unidade, aliquota, qtde, vlrUnitario, IAD_IF.SemAcrescimoDesconto, decimal.Zero);
        }

        /// <summary>
        /// Vende um item do cupom fiscal
        /// </summary>
        /// <param name="codigoItem">Código do item</param>
        /// <param name="descricao">Descrição do item</param>
        /// <param name="unidade">Descrição da unidade. Caso seja indefinida, enviar um espaço</param>
        /// <param name="aliquota">Alíquota em vigor. Pode ser I = ICMS Isento, N = ICMS Não Tributado ou F = Tributado ICMS. Pode enviar também 'I', 'N' ou 'F' seguido de um número que determina o percentual da alíquota</param>
        /// <param name="qtde">Quantidade do item comprado</param>
        /// <param name="vlrUnitario">Valor Unitario</param>
        /// <param name="indicadorAcresDesc">Indica que será aplicado um acrésimo ou desconto através do enum IAD</param>
        /// <param name="vlrAcresDesc">Valor a ser aplicado o acrescimo ou desconto</param>
        /// <returns>Retorna a situação da operação</returns>
        /// <remarks>
        /// O parâmetro aliquota foi integralmente considerada na ativação da impressora, 
        /// será aceito apenas o indicadore utilizado para identificar o índice na memória EEPROM da ECF.
        /// </remarks>
        public RetornoIF VendeItemCupomFiscal(string codigoItem, string descricao, string unidade, string aliquota, decimal qtde, decimal vlrUnitario, IAD_IF indicadorAcresDesc, decimal vlrAcresDesc)
        {
            var retorno = new RetornoIF { Retorno = RetornoIF.RetornaMensagem(-1) };

            try
            {
                EstruturaPastas(true, "Epson");
                // aliquota is passed by ref, so the value ValidaAliquota leaves in it is the one
                // sent to the printer.
                retorno = ValidaAliquota(ref aliquota);
                if (retorno.Retorno.Codigo == 1)
                {
                    string quantidade;
                    retorno = ValidaQtde(qtde, out quantidade, _configuracao);
                    if (retorno.Retorno.Codigo == 1)
                    {
                        string vlrUnit;
                        retorno = ValidaValorItem(vlrUnitario, out vlrUnit, _configuracao);
                        if (retorno.Retorno.Codigo == 1)
                        {
                            retorno = ValidaCodDescUnd(ref codigoItem, ref descricao, ref unidade, aliquota, quantidade, vlrUnit, _configuracao);
                            // The commas are removed only after ValidaCodDescUnd has seen the
                            // formatted quantity and value. For example "1,500" is sent as "1500",
                            // with the decimal count given by NumDecQtde.
                            quantidade = quantidade.Replace(",", "");
                            vlrUnit = vlrUnit.Replace(",", "");

                            if (retorno.Retorno.Codigo == 1)
                            {
                                #region 1 - Venda Sem Acrescimo e Sem Desconto

                                // A zero adjustment value always sells plainly, whatever
                                // indicadorAcresDesc says. Any non-zero value, positive or
                                // negative, takes the adjustment path.
                                if (vlrAcresDesc == decimal.Zero)
                                {
                                    var resposta = InterfaceEpson.EPSON_Fiscal_Vender_Item(codigoItem, descricao, quantidade, _configuracao.NumDecQtde, unidade, vlrUnit, _configuracao.NumDecVlr, aliquota, 1);
                                    TrataRetorno(resposta, out retorno);

                                    // Verificando se houve estouro de cupom.
                                    if (retorno.Erros.Count > 0 && !retorno.Erros.Exists(e => e.Codigo == 258))
                                    {
                                        // When error 130 is present, the status fallback is
                                        // skipped and the library's errors are returned as they
                                        // are.
                                        if (retorno.Erros.Exists(e => e.Codigo == 130))
                                        {
                                            
                                        }
                                        else
                                        {
                                            RetornoIF ri = RetornaStatus(29);
                                            if (ri.Retorno.Codigo != 285)
                                            {
                                                retorno = ConverteRetornoStatusEmRetornoPadrao(ri);
                                            }
                                            else
                                            {
                                                ri = RetornaStatusCupomFiscal();
                                                // The receipt status keeps the library's errors only
                                                // when it is 268.
                                                if (ri.Retorno.Codigo != 268)
                                                {
                                                    retorno = ConverteRetornoStatusEmRetornoPadrao(ri);
                                                }
                                            }                                        
                                        }
                                    }
                                }
                                #endregion

                                #region 2 - Venda Com Acrescimo ou Desconto

                                else
                                {

                                    // Pegando Forma de Acrescimo ou Desconto (Valor ou Percentual)
                                    bool acrescimo, item;
                                    string descAcres1 = RetornaSimboloDescAcres(indicadorAcresDesc, out acrescimo, out item);

                                    // Pegando Simbolo de Desconto ou Acrescimo (tirando o $ ou o %)
                                    string descAcres2 = descAcres1.Remove(0, 1);

                                    #region 2.1 - Validando valor do Desconto ou do Acrescimo

                                    retorno = ValidaDescAcres(vlrAcresDesc, descAcres1, out descAcres1);
                                    if (retorno.Retorno.Codigo == 1)
                                    {

                                        #region 2.1.1 - Validando arredondamento do acréscimo ou desconto do item

                                        // The rounding check runs before the item is sold. An
                                        // adjustment it rejects therefore never leaves a sold item
                                        // on the receipt without its discount or surcharge.
                                        retorno = ECF.ValidaAcresDescItem(vlrAcresDesc, vlrUnitario, qtde, descAcres2, _configuracao.Iat, _configuracao.NumDecVlr);
                                        if (retorno.Retorno.Codigo == 1)
                                        {

                                            #endregion

                                            #region 2.1.2 - Venda Item


                                            var retDLL = InterfaceEpson.EPSON_Fiscal_Vender_Item(
                                                codigoItem,
                                                descricao,
                                                quantidade,
                                                _configuracao.NumDecQtde,
                                                unidade,
                                                vlrUnit,
                                                _configuracao.NumDecVlr,
                                                aliquota,
                                                1);

                                            TrataRetorno(retDLL, out retorno);

                                            if (retorno.Retorno.Codigo == 1)
                                            {
                                                #endregion

                                                #region 2.1.3 - Pegando ultimo item

                                                int numItem;
                                                // The adjustment is addressed by item number, so the
                                                // number must be read after the sale above has been
                                                // registered. Reading it earlier would point at the
                                                // previous item.
                                                retorno = LeNumUltimoItemCupomFiscal(out numItem);

                                                #endregion

                                                #region 2.1.4 - Aplicando Acrescimo ou Desconto no item

                                                if (retorno.Retorno.Codigo == 1)
                                                {
                                                    // LancaDescAcresItemCupomFiscal runs its own
                                                    // validation and status fallback. The fallback below
                                                    // then runs again on whatever it returns.
                                                    retorno = LancaDescAcresItemCupomFiscal(numItem, indicadorAcresDesc, vlrAcresDesc);
                                                }
                                            }
                                            #endregion

                                            #region 2.1.5 - Verificando existencia de erros

                                            // This fallback covers any of the three steps that
                                            // failed: the sale, the item number read or the
                                            // adjustment. Unless status 29 answers 285, it
                                            // replaces the result. On 285 the receipt status
                                            // replaces it unless that status is 268.
                                            if (retorno.Erros.Count > 0 && !retorno.Erros.Exists(e => e.Codigo == 258))
                                            {
                                                RetornoIF ri = RetornaStatus(29);
                                                if (ri.Retorno.Codigo != 285)
                                                {
                                                    retorno = ConverteRetornoStatusEmRetornoPadrao(ri);
                                                }
                                                else
                                                {
                                                    ri = RetornaStatusCupomFiscal();
                                                    if (ri.Retorno.Codigo != 268)
                                                    {
                                                        retorno = ConverteRetornoStatusEmRetornoPadrao(ri);
                                                    }
                                                }
                                            }
                                        }

                                        #endregion
                                    }

                                    #endregion

                                }
                                #endregion
                            }

                        }
                    }
                }

            }
            catch (Exception e)
            {
                retorno.Retorno = RetornoIF.RetornaMensagem(0);
                retorno.Erros.Add(RetornoIF.RetornaMensagem(2, e));
            }

            EstruturaPastas(false, "Epson");
            return retorno;
        }

        #endregion

        #region Métodos de CNF

        /// <summary>
        /// Identifica o Consumidor em um determinado cupom fiscal
        /// </summary>
        /// <param name="consumidor">Informações do consumidor</param>
        /// <returns>Retorna a situação da operação</returns>
        public RetornoIF IdentificaConsumidor(ConsumidorIF consumidor)
        {
            var retorno = new RetornoIF { Retorno = RetornoIF.RetornaMensagem(-1) };
            try
            {
                EstruturaPastas(true, "Epson");
                var razaoSocial = "";
                var endereco = "";
                var cnpj = "";

                if (consumidor != null)
                {              
                    // With a consumer, the name, address and document are cut to 30, 40 and 20
                    // characters. With null, three empty strings are sent.
                    razaoSocial = consumidor.RazaoSocial.GetLeft(30);
                    endereco = consumidor.Endereco.GetLeft(40);
                    cnpj = consumidor.CpfCnpj.GetLeft(20);
                }

                int funcRetorno = InterfaceEpson.EPSON_Fiscal_Dados_Consumidor(cnpj, razaoSocial, endereco, "", 3);
                TrataRetorno(funcRetorno, out retorno);

                #region Tratando Condição Especial

                if (retorno.Erros.Count > 0 && !retorno.Erros.Exists(e => e.Codigo == 258))
                {
                    // This uses status 30, which must answer 286 to be skipped. After that the
                    // receipt status replaces the result only when it equals 122.
                    RetornoIF ri = RetornaStatus(30);
                    if (ri.Retorno.Codigo != 286)
                    {
                        retorno = ConverteRetornoStatusEmRetornoPadrao(ri);
                    }
                    else
                    {
                        ri = RetornaStatusCupomFiscal();
                        if (ri.Retorno.Codigo == 122)
                        {
                            retorno = ConverteRetornoStatusEmRetornoPadrao(ri);
                        }
                    }
                }
                #endregion
            }
            catch (Exception e)
            {
                retorno.Retorno = RetornoIF.RetornaMensagem(0);
                retorno.Erros.Add(RetornoIF.RetornaMensagem(2, e));
            }

            EstruturaPastas(false, "Epson");
            return retorno;
        }

        /// <summary>
        /// Abre o cupom não fiscal
        /// </summary>
        /// <param name="gnf">GNF do cupom não fiscal aberto</param>
        /// <param name="coo">COO Do cupom não fiscal aberto</param>
        /// <returns>Retorna a situação da operação</returns>
        public RetornoIF AbreCupomNaoFiscal(out int gnf, out int coo)
        {
            var retorno = new RetornoIF { Retorno = RetornoIF.RetornaMensagem(-1) };
            gnf = 0;
            coo = 0;try
            {
                // This overload opens the receipt without a consumer.
                retorno = AbreCupomNaoFiscal(null, out gnf, out coo);     }
            catch (Exception e)
            {
                retorno.Retorno = RetornoIF.RetornaMensagem(0);
                retorno.Erros.Add(RetornoIF.RetornaMensagem(2, e));
            }
            return retorno;
        }

        /// <summary>
        /// Abre o cupom não fiscal
        /// </summary>
        /// <param name="consumidor">Informações do consumidor</param>
        /// <param name="gnf">GNF do cupom não fiscal aberto</param>
        /// <param name="coo">COO Do cupom não fiscal aberto</param>
        /// <returns>Retorna a situação da operação</returns>
        public RetornoIF AbreCupomNaoFiscal(ConsumidorIF consumidor, out int gnf, out int coo)
        {
            var retorno = new RetornoIF { Retorno = RetornoIF.RetornaMensagem(-1) };
            gnf = 0;
            coo = 0;

            try
            {
                // AbreJornadaFiscal must succeed before the receipt is opened; otherwise its
                // result is returned as is.
                retorno = AbreJornadaFiscal();
                EstruturaPastas(true, "Epson");
                if (retorno.Retorno.Codigo == 1)
                {
                    var razaoSocial = "";
                    var endereco = "";
                    var cnpj = "";

                    if (consumidor != null)
                    {
                        // Null fields become empty strings. Unlike IdentificaConsumidor, nothing
                        // is truncated here.
                        if (consumidor.CpfCnpj != null)
                            cnpj = consumidor.CpfCnpj;
                        if (consumidor.RazaoSocial != null)
                            razaoSocial = consumidor.RazaoSocial;
                        if (consumidor.Endereco != null)
                            endereco = consumidor.Endereco;
                    }

                    // Abrindo cupom não fiscal
                    int funcRetorno = InterfaceEpson.EPSON_NaoFiscal_Abrir_Comprovante(cnpj, razaoSocial, endereco, "", 3);
                    TrataRetorno(funcRetorno, out retorno);
                    if (retorno.Retorno.Codigo == 1)
                    {
                        // Lendo contadores para retornar o GNF e COO.
                        ContadoresIF cont;
                        // GNF and COO come from the counters read after opening. Both stay 0 if
                        // either the open or the counter read fails.
                        retorno = LeContatoresFiscal(out cont);

                        if (retorno.Retorno.Codigo == 1)
                        {
                            gnf = cont.GNF;
                            coo = cont.COO;
                        }
                    }


                    #region Tratando Condição Especial

                    if (retorno.Erros.Count > 0 && !retorno.Erros.Exists(e => e.Codigo == 258))
                    {
                        // This uses status 30, which must answer 286 to be skipped. Status 11 is
                        // checked next and replaces the result unless it is 266.
                        RetornoIF ri = RetornaStatus(30);
                        if (ri.Retorno.Codigo != 286)
                        {
                            retorno = ConverteRetornoStatusEmRetornoPadrao(ri);
                        }
                        else
                        {
                            ri = RetornaStatus(11);
                            if (ri.Retorno.Codigo != 266)
                            {
                                retorno = ConverteRetornoStatusEmRetornoPadrao(ri); ;
                            }
                        }
                    }
                    #endregion
                }
            }
            catch (Exception e)
            {
                retorno.Retorno = RetornoIF.RetornaMensagem(0);
                retorno.Erros.Add(RetornoIF.RetornaMensagem(2, e));
            }
            EstruturaPastas(false, "Epson");
            return retorno;
        }

        /// <summary>
        /// Cancela o acréscimo de um item de um cupom não fiscal
        /// </summary>
        /// <param name="numItem">Número do item</param>
        /// <returns>Retorna a situação da operação</returns>
        public RetornoIF CancelaAcrescimoItemCupomNaoFiscal(int numItem)
        {
            // true selects the surcharge in the shared overload.
            return CancelaAcrescimoItemCupomNaoFiscal(numItem, true);
        }

        /// <summary>
        /// Cancela um cupom não fiscal
        /// </summary>
        /// <returns>Retorna a situação da operação</returns>
        public RetornoIF CancelaCupomNaoFiscal()
        {
            var retorno = new RetornoIF { Retorno = RetornoIF.RetornaMensagem(-1) };
            try
            {
                EstruturaPastas(true, "Epson");
                int funcRetorno = InterfaceEpson.EPSON_NaoFiscal_Cancelar_Comprovante();
                TrataRetorno(funcRetorno, out retorno);

                if (retorno.Retorno.Codigo == 1 && !_configuracao.GuilhotinaHabilitada)
                {
                    // Without the guillotine, a successful cancel is followed by a paper advance
                    // of 7, and the advance result replaces the cancel result.
                    retorno = AvancaPapel(7);
                }


                if (retorno.Erros.Count > 0 && !retorno.Erros.Exists(e => e.Codigo == 258))
                {
                    // Only status 29 is consulted, and any answer other than 285 replaces the
                    // result.
                    RetornoIF ri = RetornaStatus(29);
                    if (ri.Retorno.Codigo != 285)
                    {
                        retorno = ConverteRetornoStatusEmRetornoPadrao(ri);
                    }
                }


                #region Tratando Condição Especial

                if (retorno.Retorno.Codigo == 0)
                {
                    // On failure, error 162 is replaced by message 166, appended after any
                    // remaining errors.
                    if (retorno.Erros[0].Codigo == 162)
                    {
                        retorno.Erros.RemoveRange(0, 1);
                        retorno.Erros.Add(RetornoIF.RetornaMensagem(166));
                    }

                }
                #endregion


            }
            catch (Exception e)
            {
                retorno.Retorno = RetornoIF.RetornaMensagem(0);
                retorno.Erros.Add(RetornoIF.RetornaMensagem(2, e));
            }
            EstruturaPastas(false, "Epson");

            return retorno;
        }

        /// <summary>
        /// Cancela um item de um cupom não fiscal
        /// </summary>
        /// <param name="numItem">Número do item</param>
        /// <returns>Retorna a situação da operação</returns>
        public RetornoIF CancelaItemCupomNaoFiscal(int numItem)
        {
            var retorno = new RetornoIF { Retorno = RetornoIF.RetornaMensagem(-1) };
            try
            {
                string item;
                EstruturaPastas(true, "Epson");

                // Nothing is sent unless ValidaIndice accepts numItem.
                retorno = ValidaIndice(numItem, 3, out item);
                if (retorno.Retorno.Codigo == 1)
                {
                    int funcRetorno = InterfaceEpson.EPSON_NaoFiscal_Cancelar_Item( numItem.ToString() );
                    TrataRetorno(funcRetorno, out retorno);

                    #region Tratando Condição Especial

                    if (retorno.Erros.Count > 0 && !retorno.Erros.Exists(e => e.Codigo == 258))
                    {
                        RetornoIF ri = RetornaStatus(29);
                        if (ri.Retorno.Codigo != 285)
                        {
                            retorno = ConverteRetornoStatusEmRetornoPadrao(ri);
                        }
                        else
                        {
                            // This checks the non-fiscal receipt status, which keeps the library's
                            // errors only when it is 279.
                            ri = RetornaStatusCupomNaoFiscal();
                            if (ri.Retorno.Codigo != 279)
                            {
                                retorno = ConverteRetornoStatusEmRetornoPadrao(ri);
                            }
                        }
                    }
                    #endregion
                }
            }
            catch (Exception e)
            {
                retorno.Retorno = RetornoIF.RetornaMensagem(0);
                retorno.Erros.Add(RetornoIF.RetornaMensagem(2, e));
            }

            EstruturaPastas(false, "Epson");
            return retorno;
        }

        /// <summary>
        /// Cancela um desconto de um cupom não fiscal.
        /// </summary>
        /// <param name="numItem">Número do item.</param>
        /// <returns>Retorna a situação da operação</returns>
        public RetornoIF CancelaDescontoItemCupomNaoFiscal(int numItem)
        {
            // false selects the discount in the shared overload.
            return CancelaAcrescimoItemCupomNaoFiscal(numItem, false);
        }

        /// <summary>
        /// Efetua um pagamento de um cupom não fiscal
        /// </summary>
        /// <param name="idxFpgto">Índice retornado pela gaveta de pagamentos</param>
        /// <param name="vlrFormaPagto">Valor a ser efetuado o pagamento</param>
        /// <returns>Retorna a situação da operação</returns>
        public RetornoIF EfetuaPagamentoCupomNaoFiscal(int idxFpgto, decimal vlrFormaPagto)
        {
            // This pays with an empty additional message.
            return EfetuaPagamentoCupomNaoFiscal(idxFpgto, vlrFormaPagto, "");
        }

        #endregion
        
    }
}
