using System;
using System.Collections.Generic;
using System.Linq;

using Epson;
using Draberix.Automacao.ECF;
using Draberix.Framework.Core;

namespace Draberix.Automacao.ECF.Epson
{
    public partial class EPTMT81F : ECF, IECF
    {
        #region CupomNaoFiscal
        /// <summary>
        /// Realiza um pagamento em moeda corrente brasileira, com mensagem adicional opcional.
        /// </summary>
        /// <param name="idxFpgto">O índice passado pela {aplicação}</param>
        /// <param name="vlrFormaPagto">Valor a ser pago</param>
        /// <param name="msgAdicional">Mensagem adicional impressa junto ao pagamento</param>
        /// <returns>RetornoIF com as informações de sucesso ou falha do processo</returns>
        public RetornoIF EfetuaPagamentoCupomNaoFiscal(int idxFpgto, decimal vlrFormaPagto, string msgAdicional)
        {
            RetornoIF novoRetorno = new RetornoIF { Retorno = RetornoIF.RetornaMensagem(-1) };

            string cmoFpgto, cmoVlrPgto;
            int retorno;
            string msgAdicional1, msgAdicional2;
            RetornoIF novoRetorno2;
            try
            {
                ECF.EstruturaPastas(true, "Epson");
                novoRetorno = ValidaFpgto(idxFpgto, out cmoFpgto);
                if (novoRetorno.Retorno.Codigo == 1)
                {
                    novoRetorno = ValidaValorPgto(vlrFormaPagto, out cmoVlrPgto);
                    if (novoRetorno.Retorno.Codigo == 1)
                    {
                        // The decimal separator is stripped and the number of decimals goes in
                        // NumDecVlr. With two decimals, "12,50" becomes "1250".
                        cmoVlrPgto = cmoVlrPgto.Replace(",", "");
                        if (string.IsNullOrEmpty(msgAdicional))
                        {
                            retorno = InterfaceEpson.EPSON_NaoFiscal_Pagamento(cmoFpgto, cmoVlrPgto, _configuracao.NumDecVlr, "", "");
                            TrataRetorno(retorno, out novoRetorno);
                        }
                        else
                        {
                            // The extra message is cut to 80 characters and then split into the
                            // two message fields the payment command takes.
                            msgAdicional = msgAdicional.GetLeft(80);
                            PrepararMensagemPgto(msgAdicional, out msgAdicional1, out msgAdicional2);
                            retorno = InterfaceEpson.EPSON_NaoFiscal_Pagamento(cmoFpgto, cmoVlrPgto, _configuracao.NumDecVlr, msgAdicional1, msgAdicional2);
                            TrataRetorno(retorno, out novoRetorno);
                        }
                        // Code 258 keeps the DLL error as it is. Any other error asks the printer
                        // for status 29. A status other than 285 becomes the result. With 285, the
                        // non-fiscal receipt status is read, and only a value other than 281
                        // replaces the error.
                        if (novoRetorno.Erros.Count > 0 && !novoRetorno.Erros.Exists(e => e.Codigo == 258))
                        {
                            novoRetorno2 = RetornaStatus(29);
                            if (novoRetorno2.Retorno.Codigo != 285)
                            {
                                novoRetorno = ConverteRetornoStatusEmRetornoPadrao(novoRetorno2);
                            }
                            else
                            {
                                novoRetorno2 = RetornaStatusCupomNaoFiscal();
                                if (novoRetorno2.Retorno.Codigo != 281)
                                {
                                    novoRetorno = ConverteRetornoStatusEmRetornoPadrao(novoRetorno2);
                                }
                            }
                        }
                    }
                }
                if (novoRetorno.Retorno.Codigo == 0)
                {
                    // Valor superior ao Valor a Pagar do cupom
                    // Em CN a impressora retorna que é 282, em CF retorna o 446
                    if (novoRetorno.Erros[0].Codigo == 282)
                    {
                        // The mapped message is appended after removing the first entry, so when
                        // there are several errors it ends up last, not first.
                        novoRetorno.Erros.RemoveRange(0, 1);
                        novoRetorno.Erros.Add(RetornoIF.RetornaMensagem(446));
                    }
                }
            }
            catch (Exception erro)
            {
                // The exception is added after any errors already collected, and the result code
                // is set to 0.
                novoRetorno.Retorno = RetornoIF.RetornaMensagem(0);
                novoRetorno.Erros.Add(RetornoIF.RetornaMensagem(2, erro));
            }
            // This runs after the catch as well, so the folder structure is reset whether or not
            // an exception was thrown.
            ECF.EstruturaPastas(false, "Epson");
            return novoRetorno;
        }

        /// <summary>
        /// Encerra o Cupom Não Fiscal sem imprimir mensagem promocional.
        /// </summary>
        /// <returns>RetornoIF com as informações de sucesso ou falha do processo</returns>
        public RetornoIF EncerraCupomNaoFiscal()
        {
            // msgPromo is not printed by this model, so an empty text is passed.
            return EncerraCupomNaoFiscal("");
        }
        /// <summary>
        /// Encerra o Cupom Não Fiscal.
        /// </summary>
        /// <param name="msgPromo">A mensagem promocional do cupom não fiscal, não utilizada por este modelo</param>
        /// <returns>RetornoIF com as informações de sucesso ou falha do processo</returns>
        public RetornoIF EncerraCupomNaoFiscal(string msgPromo)
        {
            RetornoIF novoRetorno = new RetornoIF { Retorno = RetornoIF.RetornaMensagem(-1) };
            int retorno;
            RetornoIF novoRetorno2;

            try
            {
                ECF.EstruturaPastas(true, "Epson");
                retorno = InterfaceEpson.EPSON_NaoFiscal_Fechar_Comprovante(_configuracao.GuilhotinaHabilitada);
                TrataRetorno(retorno, out novoRetorno);
                // The close result is replaced by the paper-advance result, so a failed advance is
                // reported even though the receipt was closed.
                if (novoRetorno.Retorno.Codigo == 1 && !_configuracao.GuilhotinaHabilitada)
                {
                    // Without a guillotine, the paper is advanced seven lines so the receipt
                    // clears the tear bar. This happens only when the close succeeded.
                    novoRetorno = AvancaPapel(7);
                }
                if (novoRetorno.Erros.Count > 0 && !novoRetorno.Erros.Exists(e => e.Codigo == 258))
                {
                    novoRetorno2 = RetornaStatus(29);
                    if (novoRetorno2.Retorno.Codigo != 285)
                    {
                        novoRetorno = ConverteRetornoStatusEmRetornoPadrao(novoRetorno2);
                    }
                    else
                    {
                        novoRetorno2 = RetornaStatusCupomNaoFiscal();
                        // Closing is checked against non-fiscal status 282. Payment and item use
                        // different expected values.
                        if (novoRetorno2.Retorno.Codigo != 282)
                        {
                            novoRetorno = ConverteRetornoStatusEmRetornoPadrao(novoRetorno2);
                        }
                    }
                }
            }
            catch (Exception erro)
            {
                novoRetorno.Retorno = RetornoIF.RetornaMensagem(0);
                novoRetorno.Erros.Add(RetornoIF.RetornaMensagem(2, erro));
            }


            ECF.EstruturaPastas(false, "Epson");
            return novoRetorno;
        }

        /// <summary>
        /// Registra um item no respectivo Totalizador Não fiscal, sem aplicar acréscimos ou descontos.
        /// </summary>
        /// <param name="tnf">O identificador do totalizador não Fiscal que está sendo registrado, passado pela {aplicação}</param>
        /// <param name="vlrFpgto">O valor do item que está sendo registrado</param>
        /// <returns>RetornoIF com as informações de sucesso ou falha do processo</returns>
        public RetornoIF RecebeItemCupomNaoFiscal(string tnf, decimal vlrFpgto)
        {
            // An adjustment of 0 sends this call down the plain sale path, so the sAc value has no
            // effect.
            return RecebeItemCupomNaoFiscal(tnf, vlrFpgto, IAD_IF.sAc, 0);
        }
        public RetornoIF RecebeItemCupomNaoFiscal(string tnf, decimal vlrFpgto, IAD_IF iad, decimal vlrAcresDesc)
        {
            RetornoIF resultado = new RetornoIF { Retorno = RetornoIF.RetornaMensagem(-1) };
            string tnfIndice, vlrTnf, cmoVlrAcresDesc;
            bool desc;
            bool acres;
            string symAcresDesc;
            string vlrDescAcr;
            int retorno;
            RetornoIF resultado2;

            try
            {
                ECF.EstruturaPastas(true, "Epson");
                resultado = ValidaTnf(tnf, out tnfIndice);
                if (resultado.Retorno.Codigo == 1)
                {
                    resultado = ValidaValorTnf(vlrFpgto, out vlrTnf);
                    if (resultado.Retorno.Codigo == 1)
                    {
                        // Zero or negative adjustment values take this path. The item is sold with
                        // no adjustment and iad is ignored.
                        if (vlrAcresDesc <= 0)
                        {
                            resultado = VenderItemNaoFical(tnfIndice, vlrTnf);
                        }
                        else
                        {
                            symAcresDesc = RetornaSimboloDescAcres(iad, out desc, out acres);
                            resultado = ValidaDescAcres(vlrAcresDesc, symAcresDesc, out cmoVlrAcresDesc);
                            if (resultado.Retorno.Codigo == 1)
                            {
                                // The first character of the symbol is dropped before checking the
                                // adjustment against the item value and the configured Iat.
                                vlrDescAcr = symAcresDesc.Remove(0, 1);
                                resultado = ValidaAcresDescItemNaoFiscal(vlrAcresDesc, vlrFpgto, vlrDescAcr, _configuracao.Iat);
                                if (resultado.Retorno.Codigo == 1)
                                {
                                    // The item is sold only after the adjustment passes
                                    // validation. If the adjustment command then fails, the item
                                    // stays registered without it.
                                    resultado = VenderItemNaoFical(tnfIndice, vlrTnf);
                                    if (resultado.Retorno.Codigo == 1)
                                    {
                                        // Same separator rule as the item value: the digits go to
                                        // the DLL and the decimals go in NumDecVlr.
                                        cmoVlrAcresDesc = cmoVlrAcresDesc.Replace(",", "");
                                        retorno = InterfaceEpson.EPSON_NaoFiscal_Desconto_Acrescimo_Item(cmoVlrAcresDesc, _configuracao.NumDecVlr, desc, acres);
                                        TrataRetorno(retorno, out resultado);
                                        if (resultado.Erros.Count > 0 && !resultado.Erros.Exists(e => e.Codigo == 258))
                                        {
                                            resultado2 = RetornaStatus(29);
                                            if (resultado2.Retorno.Codigo != 285)
                                            {
                                                resultado = ConverteRetornoStatusEmRetornoPadrao(resultado2);
                                            }
                                            else
                                            {
                                                resultado2 = RetornaStatusCupomNaoFiscal();
                                                // Here the non-fiscal receipt status has to be 279,
                                                // not 281 as in the payment path, before the DLL
                                                // error is kept.
                                                if (resultado2.Retorno.Codigo != 279)
                                                {
                                                    resultado = ConverteRetornoStatusEmRetornoPadrao(resultado2);
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception erro)
            {
                resultado.Retorno = RetornoIF.RetornaMensagem(0);
                resultado.Erros.Add(RetornoIF.RetornaMensagem(2, erro));
            }
            ECF.EstruturaPastas(false, "Epson");
            return resultado;
        }

        /// <summary>
        /// Totaliza o cupom não fiscal atual, sem aplicar descontos ou acréscimos
        /// </summary>
        /// <returns>RetornoIF com as informações de sucesso ou falha do processo</returns>
        public RetornoIF TotalizaCupomNaoFiscal()
        {
            // This overload never calls the printer. It always reports success with the default
            // warning.
            RetornoIF novoRetorno = new RetornoIF { Retorno = RetornaMetodo(1), Aviso = RetornaAviso(0) };
            return novoRetorno;
        }

        /// <summary>
        /// Totaliza o cupom não fiscal atual, aplicando acréscimo e/ou desconto no subtotal através da função "TotalizaAcresDescNaoFiscal".
        /// </summary>
        /// <param name="vlrAcres">O valor do acréscimo</param>
        /// <param name="vlrDesc">O valor do desconto</param>
        /// <returns>RetornoIF com as informações de sucesso ou falha do processo</returns>
        public RetornoIF TotalizaCupomNaoFiscal(decimal vlrAcres, decimal vlrDesc)
        {
            RetornoIF novoRetorno = new RetornoIF { Retorno = RetornoIF.RetornaMensagem(-1) };
            RetornoIF resultado;
            try
            {
                // Starts as success, so when no adjustment applies the method returns code 1
                // without calling the printer.
                novoRetorno = new RetornoIF { Retorno = RetornoIF.RetornaMensagem(1) };
                // When both values are zero, no branch runs and success is returned without
                // sending anything.
                if (vlrDesc == 0m && vlrAcres != 0m)
                {
                    novoRetorno = TotalizaAcresDescNaoFiscal(vlrAcres, "A$", IAD_IF.iAc);
                }
                else if(vlrAcres == 0m && vlrDesc != 0m)
                {
                    novoRetorno = TotalizaAcresDescNaoFiscal(vlrDesc, "D$", IAD_IF.sD);
                }
                else if (vlrAcres != 0m && vlrDesc != 0m)
                {
                    // The surcharge is applied first. The discount is sent only if the surcharge
                    // succeeded, so a failed surcharge leaves the subtotal untouched.
                    novoRetorno = TotalizaAcresDescNaoFiscal(vlrAcres, "A$", IAD_IF.iAc);
                    if (novoRetorno.Retorno.Codigo == 1)
                        novoRetorno = TotalizaAcresDescNaoFiscal(vlrDesc, "D$", IAD_IF.sD);
                }

                if (novoRetorno.Erros.Count > 0 && !novoRetorno.Erros.Exists(e => e.Codigo == 258))
                {
                    resultado = RetornaStatus(29);
                    if (resultado.Retorno.Codigo != 285)
                    {
                        novoRetorno = ConverteRetornoStatusEmRetornoPadrao(resultado);
                    }
                    else
                    {
                        resultado = RetornaStatusCupomNaoFiscal();
                        if (resultado.Retorno.Codigo != 279 && novoRetorno.Retorno.Codigo != 280)
                        {
                            novoRetorno = ConverteRetornoStatusEmRetornoPadrao(resultado);
                        }
                    }
                }
                if (novoRetorno.Retorno.Codigo == 0)
                {
                    // Error 281 is reported to the caller as message 127. As in the payment path,
                    // the new message is appended after removing the first entry.
                    if (novoRetorno.Erros[0].Codigo == 281)
                    {
                        novoRetorno.Erros.RemoveRange(0, 1);
                        novoRetorno.Erros.Add(RetornoIF.RetornaMensagem(127));
                    }
                }
            }
            catch (Exception erro)
            {
                novoRetorno.Retorno = RetornoIF.RetornaMensagem(0);
                novoRetorno.Erros.Add(RetornoIF.RetornaMensagem(2, erro));
            }

            return novoRetorno;
        }

        /// <summary>
        /// Aplica um acréscimo ou desconto no subtotal do cupom não fiscal atual.
        /// </summary>
        /// <param name="valor">Valor referente ao acréscimo ou desconto a ser adicionado</param>
        /// <param name="ad">O símbolo referente ao acréscimo ou desconto a ser utilizado</param>
        /// <param name="iatIf">A enumeração que representa as alíquotas de acréscimo e desconto</param>
        /// <returns>RetornoIF com as informações de sucesso ou falha do processo</returns>
        private RetornoIF TotalizaAcresDescNaoFiscal(decimal valor, string ad, IAD_IF iatIf)
        {
            // There is no catch here. Exceptions go to the caller's handler.
            ECF.EstruturaPastas(true, "Epson");
            string symVlr;
            RetornoIF novoRetorno = ValidaDescAcres(valor, ad, out symVlr);
            bool desc;
            bool acres;
            // Only the desc/acres flags are used. The symbol sent to the printer comes from ad,
            // not from this call's return value.
            RetornaSimboloDescAcres(iatIf, out desc, out acres);
            int retorno;
            if (novoRetorno.Retorno.Codigo == 1)
            {
                symVlr = symVlr.Replace(",", "");
                // The subtotal adjustment uses the same format as payments: the separator is
                // removed and the decimals are passed in NumDecVlr.
                retorno = InterfaceEpson.EPSON_NaoFiscal_Desconto_Acrescimo_Subtotal(symVlr, _configuracao.NumDecVlr, desc, acres);
                TrataRetorno(retorno, out novoRetorno);
            }

            ECF.EstruturaPastas(false, "Epson");
            return novoRetorno;
        }
        #endregion

        #region ComprovanteNaoFiscalVinculado

        /// <summary>
        /// Abre um Comprovante Não Fiscal Vinculado, passando o índice da forma de pagamento e o valor total do comprovante
        /// </summary>
        /// <param name="idxFpgto">O índice que foi passado pelo 
        /// terminal, de acordo com a configuração que foi lida no arquivo correspondente às formas de pagamento</param>
        /// <param name="coo">O COO do cupom que está sendo estornado</param>
        /// <param name="vlrFormaPagto">O valor que está sendo pago em CCD</param>
        /// <param name="consumidor">Variavel que será passada para a impressora, porém como o comando para esse modelo não aceita Parametros, a mesma é ignorada, ela deve ser passada null</param>
        /// <returns>RetornoIF com as informações de sucesso ou falha do processo</returns>
        public RetornoIF AbreCcd(int idxFpgto, int coo, decimal vlrFormaPagto, ConsumidorIF consumidor)
        {
            // coo and consumidor are accepted for the common interface but are not sent to the
            // printer.
            RetornoIF novoRetorno = new RetornoIF { Retorno = RetornoIF.RetornaMensagem(-1) };
            string cmoFpgto, cmoVlrFpgto, estornoCCF;
            int retorno;
            RetornoIF novoRetorno2;
            try
            {

                ECF.EstruturaPastas(true, "Epson");

                novoRetorno = ValidaFpgto(idxFpgto, out cmoFpgto);
                if (novoRetorno.Retorno.Codigo == 1)
                {
                    novoRetorno = ValidaValorPgto(vlrFormaPagto, out cmoVlrFpgto);
                    cmoVlrFpgto = cmoVlrFpgto.Replace(",", "");
                    if (novoRetorno.Retorno.Codigo == 1)
                    {
                        // A fixed "1" is passed as the last argument of the open command.
                        estornoCCF = "1";
                        cmoVlrFpgto = cmoVlrFpgto.Replace(",", "");

                        retorno = InterfaceEpson.EPSON_NaoFiscal_Abrir_CCD(cmoFpgto, cmoVlrFpgto, _configuracao.NumDecVlr, estornoCCF);
                        TrataRetorno(retorno, out novoRetorno);
                        if (novoRetorno.Erros.Count > 0 && !novoRetorno.Erros.Exists(e => e.Codigo == 258))
                        {
                            // Opening a linked receipt is checked against status 30 and expects
                            // 286, unlike the print and close paths, which use 29 and 285.
                            novoRetorno2 = RetornaStatus(30);
                            if (novoRetorno2.Retorno.Codigo != 286)
                            {
                                novoRetorno = ConverteRetornoStatusEmRetornoPadrao(novoRetorno2);
                            }
                        }
                    }
                }
            }
            catch (Exception erro)
            {
                novoRetorno.Retorno = RetornoIF.RetornaMensagem(0);
                novoRetorno.Erros.Add(RetornoIF.RetornaMensagem(2, erro));
            }
            ECF.EstruturaPastas(false, "Epson");
            return novoRetorno;
        }

        /// <summary>
        /// A função ImprimeCcd é a reunião em um só código de todas as chamadas para impressão em um comprovante não fiscal vinculado.
        /// </summary>
        /// <param name="idxFpgto">O índice que foi passado pelo 
        /// terminal, de acordo com a configuração que foi lida no arquivo correspondente às formas de pagamento</param>
        /// <param name="coo">O COO do cupom que está sendo estornado</param>
        /// <param name="vlrFormaPagto">O valor que está sendo pago em CCD</param>
        /// <param name="texto">O texto que será impresso em CNFV</param>
        /// <param name="consumidor">Variavel que será passada para a impressora, porém como o comando para esse modelo não aceita Parametros, a mesma é ignorada, ela deve ser passada null</param>
        /// <returns>RetornoIF com as informações de sucesso ou falha do processo</returns>
        public RetornoIF ImprimeCcd(int idxFpgto, int coo, decimal vlrFormaPagto, string texto, ConsumidorIF consumidor)
        {
            // Stops at the first step that fails. If printing the text fails, the opened linked
            // receipt is left open for the caller to close.
            RetornoIF novoRetorno = AbreCcd(idxFpgto, coo, vlrFormaPagto, consumidor);
            if (novoRetorno.Retorno.Codigo == 1)
            {
                novoRetorno = ImprimeTextoCcd(texto);
                if (novoRetorno.Retorno.Codigo == 1)
                {
                    novoRetorno = EncerraCcd();
                }
            }
            return novoRetorno;
        }

        /// <summary>
        /// Imprime uma linha de texto em um Comprovente Não fiscal Vinculado.
        /// </summary>
        /// <param name="texto">Texto que será impresso no CCD</param>
        /// <returns>RetornoIF com as informações de sucesso ou falha do processo</returns>
        public RetornoIF ImprimeTextoCcd(string texto)
        {
            RetornoIF novoRetorno = new RetornoIF { Retorno = RetornoIF.RetornaMensagem(-1) };
            int retorno;
            RetornoIF novoRetorno2;
            try
            {
                ECF.EstruturaPastas(true, "Epson");
                // The text is sent in one call. Splitting it into lines is left to the DLL.
                retorno = InterfaceEpson.EPSON_NaoFiscal_Imprimir_LinhaEX(texto);
                TrataRetorno(retorno, out novoRetorno);
                if (novoRetorno.Erros.Count > 0 && !novoRetorno.Erros.Exists(e => e.Codigo == 258))
                {
                    novoRetorno2 = RetornaStatus(29);
                    if (novoRetorno2.Retorno.Codigo != 285)
                    {
                        novoRetorno = ConverteRetornoStatusEmRetornoPadrao(novoRetorno2);
                    }
                }
            }
            catch (Exception erro)
            {
                novoRetorno.Retorno = RetornoIF.RetornaMensagem(0);
                novoRetorno.Erros.Add(RetornoIF.RetornaMensagem(2, erro));
            }
            ECF.EstruturaPastas(false, "Epson");
            return novoRetorno;
        }

        /// <summary>
        /// Fecha o Compravente não fisca vinculado, realizando o Corte ou não conforme a configuração da guilhotina.
        /// </summary>
        /// <returns>RetornoIF com as informações de sucesso ou falha do processo</returns>
        public RetornoIF EncerraCcd()
        {
            RetornoIF novoRetorno = new RetornoIF { Retorno = RetornoIF.RetornaMensagem(-1) };
            int retorno;
            RetornoIF novoRetorno2;
            try
            {
                ECF.EstruturaPastas(true, "Epson");

                // The guillotine setting tells the close command whether to cut.
                retorno = InterfaceEpson.EPSON_NaoFiscal_Fechar_CCD(_configuracao.GuilhotinaHabilitada);
                TrataRetorno(retorno, out novoRetorno);
                if (novoRetorno.Retorno.Codigo == 1 && !_configuracao.GuilhotinaHabilitada)
                {
                    novoRetorno = AvancaPapel(7);
                }
                if (novoRetorno.Erros.Count > 0 && !novoRetorno.Erros.Exists(e => e.Codigo == 258))
                {
                    novoRetorno2 = RetornaStatus(29);
                    if (novoRetorno2.Retorno.Codigo != 285)
                    {
                        novoRetorno = ConverteRetornoStatusEmRetornoPadrao(novoRetorno2);
                    }
                }
            }
            catch (Exception erro)
            {
                novoRetorno.Retorno = RetornoIF.RetornaMensagem(0);
                novoRetorno.Erros.Add(RetornoIF.RetornaMensagem(2, erro));
            }
            ECF.EstruturaPastas(false, "Epson");
            return novoRetorno;
        }

        /// <summary>
        /// Estorna o último cupom fiscal impresso pela impressora fiscal.
        /// </summary>
        /// <returns>RetornoIF com as informações de sucesso ou falha do processo</returns>
        public RetornoIF EstornaCcd()
        {
            throw new Exception("Método não Implementado, pois a dll não possui esse método.");
        }

        /// <summary>
        /// Estorna o Cupom Fiscal através do COO informado
        /// </summary>
        /// <param name="coo">O índice que foi passado pelo terminal, de acordo com a configuração que foi lida no arquivo correspondente às formas de pagamento</param>
        /// <param name="consumidor">Variavel que será passada para a impressora, porém como o comando para esse modelo não aceita Parametros, a mesma é ignorada, ela deve ser passada null</param>
        /// <returns>RetornoIF com as informações de sucesso ou falha do processo</returns>
        public RetornoIF EstornaCcd(int coo, ConsumidorIF consumidor)
        {
            throw new Exception("Método não Implementado, pois a dll não possui esse método.");
        }

        /// <summary>
        /// Estorna o Cupom Fiscal sem Corte passando sua Forma de Pagamento, Valor do Estorno, COO e indicação que có deseja imprimir o CCD.
        /// </summary>
        /// <param name="idFpgto">Índice da forma de pagamento utilizada no estorno.</param>
        /// <param name="vlrPgto">Valor que foi estornado no cupom</param>
        /// <param name="coo">Contador de Ordem de Operação do comprovante de pagamento</param>
        /// <returns>RetornoIF com as informações de sucesso ou falha do processo</returns>
        public RetornoIF EstornaCcd(int idFpgto, decimal vlrPgto, int coo)
        {
            RetornoIF novoRetorno = new RetornoIF { Retorno = RetornoIF.RetornaMensagem(-1) };
            bool tf;
            string cmoIdFpgto, cmoVlrPgto, cmoCoo;
            int retorno;
            RetornoIF novoRetorno2;
            try
            {
                novoRetorno = new RetornoIF();

                // comando fiscal PAF / Portaria MF 139
                novoRetorno = StatusCcd(out tf);
                ECF.EstruturaPastas(true, "Epson");
                if (novoRetorno.Erros.Count == 0)
                {
                    novoRetorno = new RetornoIF();
                    // When the status flag is set, the reversal is refused with message 120 and
                    // the printer is not called.
                    if (tf)
                    {
                        // não estar implementada está verificação dentro da dll
                        novoRetorno.Retorno = RetornoIF.RetornaMensagem(0);
                        novoRetorno.Erros.Add(RetornoIF.RetornaMensagem(120));
                    }
                }

                if (novoRetorno.Erros.Count == 0)
                {
                    novoRetorno = ValidaFpgto(idFpgto, out cmoIdFpgto);
                    if (novoRetorno.Retorno.Codigo == 1)
                    {
                        novoRetorno = ValidaValorPgto(vlrPgto, out cmoVlrPgto);
                        if (novoRetorno.Retorno.Codigo == 1)
                        {
                            cmoVlrPgto = cmoVlrPgto.Replace(",", "");
                            // The COO is validated with a width of 6 before being sent.
                            novoRetorno = ValidaCOO(coo, 6, out cmoCoo);
                            if (novoRetorno.Retorno.Codigo == 1)
                            {
                                // The fixed "1" is the same flag used when opening a linked
                                // receipt.
                                retorno = InterfaceEpson.EPSON_NaoFiscal_Cancelar_CCD(cmoIdFpgto, cmoVlrPgto, _configuracao.NumDecVlr, "1", cmoCoo);
                                TrataRetorno(retorno, out novoRetorno);
                                if (novoRetorno.Retorno.Codigo == 1)
                                {
                                    // The reversal receipt is closed right away, with the same
                                    // cut-or-advance rule as EncerraCcd.
                                    novoRetorno = EncerraCcd();
                                }
                                if (novoRetorno.Erros.Count > 0 && !novoRetorno.Erros.Exists(e => e.Codigo == 258))
                                {
                                    novoRetorno2 = RetornaStatus(29);

                                    if (novoRetorno2.Retorno.Codigo != 285)
                                    {
                                        novoRetorno = ConverteRetornoStatusEmRetornoPadrao(novoRetorno2);
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception erro)
            {

                novoRetorno.Retorno = RetornoIF.RetornaMensagem(0);
                novoRetorno.Erros.Add(RetornoIF.RetornaMensagem(2, erro));
            }
            ECF.EstruturaPastas(false, "Epson");
            return novoRetorno;
        }

        /// <summary>
        /// Método que estorna um pagamento em um COO informado
        /// </summary>
        /// <param name="idxFpgto">Identificador da forma de pagamento utilizada no estorno.</param>
        /// <param name="vlrFormaPagto">Valor a ser estornado</param>
        /// <param name="cooCF">O COO do Cupom que originalmente teve o(s) pagamento(s).</param>
        /// <param name="cooCCD">O COO do estorno que será realizado.</param>
        /// <param name="consumidor">Variavel que será passada para a impressora, porém como o comando para esse modelo não aceita Parametros, a mesma é ignorada, ela deve ser passada null</param>
        /// <returns>RetornoIF com as informações de sucesso ou falha do processo</returns>
        public RetornoIF EstornaCcd(int idxFpgto, decimal vlrFormaPagto, int cooCF, int cooCCD, ConsumidorIF consumidor)
        {
            RetornoIF novoRetorno = new RetornoIF();
            try
            {
                // Only cooCCD reaches the printer. cooCF and consumidor are not used.
                novoRetorno = EstornaCcd(idxFpgto, vlrFormaPagto, cooCCD);
            }
            catch (System.Exception erro)
            {
                novoRetorno.Retorno = RetornoIF.RetornaMensagem(0);
                novoRetorno.Erros.Add(RetornoIF.RetornaMensagem(2, erro));
            }
            return novoRetorno;
        }

        /// <summary>
        /// Imprime Segunda Via do último CCD impresso pela impressora fiscal.
        /// </summary>
        /// <returns>RetornoIF com as informações de sucesso ou falha do processo</returns>
        public RetornoIF ImprimeSegundaViaCcd()
        {
            RetornoIF novoRetorno = new RetornoIF { Retorno = RetornoIF.RetornaMensagem(-1) };
            int retorno;
            RetornoIF novoRetorno2;

            try
            {
                ECF.EstruturaPastas(true, "Epson");

                // Reprints a copy of the last linked receipt. No index or COO is passed.
                retorno = InterfaceEpson.EPSON_NaoFiscal_Nova_Via_CCD();
                TrataRetorno(retorno, out novoRetorno);
                if (novoRetorno.Erros.Count > 0 && !novoRetorno.Erros.Exists(e => e.Codigo == 258))
                {
                    novoRetorno2 = RetornaStatus(29);
                    if (novoRetorno2.Retorno.Codigo != 285)
                    {
                        novoRetorno = ConverteRetornoStatusEmRetornoPadrao(novoRetorno2);
                    }

                }
            }
            catch (Exception erro)
            {
                novoRetorno.Retorno = RetornoIF.RetornaMensagem(0);
                novoRetorno.Erros.Add(RetornoIF.RetornaMensagem(2, erro));
            }
            ECF.EstruturaPastas(false, "Epson");
            return novoRetorno;
        }
        #endregion

        #region RelatoriosGerenciais
        /// <summary>
        /// Abre um Relatório Gerencial de acordo com a posição do seu nome no cadastro de Relatórios Gerenciais.
        /// </summary>
        /// <param name="nomeRg">O nome do Relatório Gerencial a ser impresso</param>
        /// <returns>RetornoIF com as informações de sucesso ou falha do processo</returns>
        public RetornoIF AbreRG(string nomeRg)
        {
            RetornoIF novoRetorno = new RetornoIF { Retorno = RetornoIF.RetornaMensagem(-1) };
            string[] relatorios;
            int indexAberto, retorno;
            RetornoIF novoRetorno2;
            try
            {
                LeCadastroRelatoriosGerenciais(out relatorios);
                ECF.EstruturaPastas(true, "Epson");
                // The match ignores case and surrounding spaces. The register position is
                // zero-based.
                indexAberto = ((relatorios.ToList()).FindIndex(x => x.Trim().ToLower().Equals(nomeRg.Trim().ToLower())));
                if (indexAberto >= 0)
                {
                    // contador começa em 1 na impressora
                    indexAberto++;
                }
                // A name that is not in the register leaves the index at -1, and "-1" is sent for
                // the printer to reject.
                retorno = InterfaceEpson.EPSON_NaoFiscal_Abrir_Relatorio_Gerencial(indexAberto.ToString());
                TrataRetorno(retorno, out novoRetorno);
                if (novoRetorno.Erros.Count > 0 && !novoRetorno.Erros.Exists(e => e.Codigo == 258))
                {
                    // Opening a report is checked first against status 30 (expects 286) and then
                    // against status 11 (expects 266). Any other value replaces the DLL error.
                    novoRetorno2 = RetornaStatus(30);
                    if (novoRetorno2.Retorno.Codigo != 286)
                    {
                        novoRetorno = ConverteRetornoStatusEmRetornoPadrao(novoRetorno2);
                    }
                    else
                    {
                        novoRetorno2 = RetornaStatus(11);
                        if (novoRetorno2.Retorno.Codigo != 266)
                        {
                            novoRetorno = ConverteRetornoStatusEmRetornoPadrao(novoRetorno2);
                        }
                    }
                }
                if (novoRetorno.Retorno.Codigo == 0)
                {
                    // retorna que o relatório já havia sido aberto
                    // Quando alguma coisa foge do fluxo normal a Epson apenas retorna -80(Erro em Operação de ECF-IF) quando poderia retornar um erro mais explicativo
                    // Em relação a abertura de comprovantes já abertos, foi implementado para retornar 483(Comando inválido ou fora de seqüência)
                    // Infelizmente esse "Erro em Operação de ECF-IF" é ambíguo e serve para todo tipo de alerta.
                    if (novoRetorno.Erros[0].Codigo == 80 || novoRetorno.Erros[0].Codigo == 483)
                    {
                        novoRetorno.Erros.RemoveRange(0, 1);
                        novoRetorno.Erros.Add(RetornoIF.RetornaMensagem(325));
                    }
                }
            }
            catch (Exception erro)
            {
                novoRetorno.Retorno = RetornoIF.RetornaMensagem(0);
                novoRetorno.Erros.Add(RetornoIF.RetornaMensagem(2, erro));
            }
            ECF.EstruturaPastas(false, "Epson");
            return novoRetorno;
        }

        /// <summary>
        /// Abre o Relatório Gerencial de índice 1 da impressora fiscal.
        /// </summary>
        /// <returns>RetornoIF com as informações de sucesso ou falha do processo</returns>
        public RetornoIF AbreRGX()
        {
            RetornoIF novoRetorno = new RetornoIF { Retorno = RetornoIF.RetornaMensagem(-1) };
            int retorno;
            RetornoIF novoRetorno2;
            try
            {
                ECF.EstruturaPastas(true, "Epson");
                // Always opens report index 1, whatever reports are in the register.
                retorno = InterfaceEpson.EPSON_NaoFiscal_Abrir_Relatorio_Gerencial("1");
                TrataRetorno(retorno, out novoRetorno);
                if (novoRetorno.Erros.Count > 0 && !novoRetorno.Erros.Exists(e => e.Codigo == 258))
                {
                    novoRetorno2 = RetornaStatus(30);
                    if (novoRetorno2.Retorno.Codigo != 286)
                    {
                        novoRetorno = ConverteRetornoStatusEmRetornoPadrao(novoRetorno2);
                    }
                    else
                    {
                        novoRetorno2 = RetornaStatus(11);
                        if (novoRetorno2.Retorno.Codigo != 266)
                        {
                            novoRetorno = ConverteRetornoStatusEmRetornoPadrao(novoRetorno2);
                        }
                    }
                }
            }
            catch (Exception erro)
            {
                novoRetorno.Retorno = RetornoIF.RetornaMensagem(0);
                novoRetorno.Erros.Add(RetornoIF.RetornaMensagem(2, erro));
            }
            ECF.EstruturaPastas(false, "Epson");
            return novoRetorno;
        }

        /// <summary>
        /// Fecha o Relatório Gerencial aberto anteriormente, realizando ou não o corte conforme a configuração da guilhotina.
        /// </summary>
        /// <returns>RetornoIF com as informações de sucesso ou falha do processo</returns>
        public RetornoIF EncerraRG()
        {
            RetornoIF novoRetorno = new RetornoIF { Retorno = RetornoIF.RetornaMensagem(-1) };
            int retorno;
            RetornoIF novoRetorno2;

            try
            {
                ECF.EstruturaPastas(true, "Epson");
                // Same close rule as the receipts: cut when the guillotine is on, otherwise
                // advance seven lines.
                retorno = InterfaceEpson.EPSON_NaoFiscal_Fechar_Relatorio_Gerencial(_configuracao.GuilhotinaHabilitada);
                TrataRetorno(retorno, out novoRetorno);
                if (novoRetorno.Retorno.Codigo == 1 && !_configuracao.GuilhotinaHabilitada)
                {
                    novoRetorno = AvancaPapel(7);
                }
                if (novoRetorno.Erros.Count > 0 && !novoRetorno.Erros.Exists(e => e.Codigo == 258))
                {
                    novoRetorno2 = RetornaStatus(29);
                    if (novoRetorno2.Retorno.Codigo != 285)
                    {
                        novoRetorno = ConverteRetornoStatusEmRetornoPadrao(novoRetorno2);
                    }
                }
            }
            catch (Exception erro)
            {
                novoRetorno.Retorno = RetornoIF.RetornaMensagem(0);
                novoRetorno.Erros.Add(RetornoIF.RetornaMensagem(2, erro));
            }

            ECF.EstruturaPastas(false, "Epson");
            return novoRetorno;
        }

        /// <summary>
        /// Método que agrupa as funções "AbreRGX", "ImprimeTextoRG" e "EncerraRG", retornando caso falhe em
        /// alguma das suas funções internas.
        /// </summary>
        /// <param name="texto">Texto a ser impresso no RG</param>
        /// <param name="impressaoRapida">Se true irá imprimir cada elemento do vetor separadamente.</param>
        /// <returns>RetornoIF com as informações de sucesso ou falha do processo</returns>
        public RetornoIF ImprimeRG(string[] texto, bool impressaoRapida)
        {
            RetornoIF novoRetorno = new RetornoIF { Retorno = RetornoIF.RetornaMensagem(-1) };

            try
            {
                // Stops at the first failing step. A report that was opened stays open if printing
                // fails.
                novoRetorno = AbreRGX();
                if (novoRetorno.Retorno.Codigo == 1)
                {
                    novoRetorno = ImprimeTextoRG(texto, impressaoRapida);
                    if (novoRetorno.Retorno.Codigo == 1)
                    {
                        novoRetorno = EncerraRG();
                    }
                }
            }
            catch (Exception erro)
            {
                novoRetorno.Retorno = RetornoIF.RetornaMensagem(0);
                novoRetorno.Erros.Add(RetornoIF.RetornaMensagem(2, erro));
            }
            return novoRetorno;

        }

        public RetornoIF ImprimeRG(string nome, string[] texto)
        {
            RetornoIF novoRetorno = new RetornoIF { Retorno = RetornoIF.RetornaMensagem(-1) };

            try
            {
                // Opens the report by name, unlike the overload above, which always opens index 1.
                novoRetorno = AbreRG(nome);
                if (novoRetorno.Retorno.Codigo == 1)
                {
                    novoRetorno = ImprimeTextoRG(texto, false);
                }
                if (novoRetorno.Retorno.Codigo == 1)
                {
                    novoRetorno = EncerraRG();
                }
            }
            catch (Exception erro)
            {
                novoRetorno.Retorno = RetornoIF.RetornaMensagem(0);
                novoRetorno.Erros.Add(RetornoIF.RetornaMensagem(2, erro));
            }
            return novoRetorno;

        }

        /// <summary>
        /// Imprime um texto em um Relatório Gerencial aberto anteriormente.
        /// </summary>
        /// <param name="texto">Texto a ser impresso no RG</param>
        /// <param name="impressaoRapida">Se true irá imprimir cada elemento do vetor separadamente.</param>
        /// <returns>RetornoIF com as informações de sucesso ou falha do processo</returns>
        public RetornoIF ImprimeTextoRG(string[] texto, bool impressaoRapida)
        {
            RetornoIF novoRetorno = new RetornoIF { Retorno = RetornoIF.RetornaMensagem(-1) };
            int retorno;
            RetornoIF novoRetorno2;
            string detctQuebraLinha;
            string concatenaMsg;
            int i;
            string linha;
            RetornoIF novoRetorno3;
            RetornoIF novoRetorno4;
            try
            {
                ECF.EstruturaPastas(true, "Epson");
                // interação com o continue da impressora fica extremamente ineficiente quando se tem uma quantidade grande de caracteres para serem impressos
                if (impressaoRapida)
                {
                    // A null array throws and ends up in the catch below. Null items are skipped,
                    // but empty strings are still sent.
                    foreach (string item in texto)
                    {
                        if (item != null)
                        {
                            // Items are sent without accent normalization, unlike the block mode
                            // below.
                            retorno = InterfaceEpson.EPSON_NaoFiscal_Imprimir_LinhaEX(item);
                            TrataRetorno(retorno, out novoRetorno);
                            if (novoRetorno.Erros.Count > 0 && !novoRetorno.Erros.Exists(e => e.Codigo == 258))
                            {
                                novoRetorno2 = RetornaStatus(30);
                                if (novoRetorno2.Retorno.Codigo != 286)
                                {
                                    novoRetorno = ConverteRetornoStatusEmRetornoPadrao(novoRetorno2);
                                }
                                else
                                {
                                    novoRetorno2 = RetornaStatus(11);
                                    if (novoRetorno2.Retorno.Codigo != 266)
                                    {
                                        novoRetorno = ConverteRetornoStatusEmRetornoPadrao(novoRetorno2);
                                    }
                                }
                            }
                            // The loop stops at the first failed line, and later lines are not
                            // printed.
                            if (novoRetorno.Retorno.Codigo == 0)
                            {
                                // se o erro já foi detectado interrompe a iteração
                                break;
                            }
                        }
                    }
                }
                else
                {
                    // concatena as linhas e imprime em blocos, continuando a detectar os erros após a impressão de cada bloco
                    detctQuebraLinha = Environment.NewLine;
                    concatenaMsg = "";
                    for (i = 0; i < texto.Length; i++)
                    {
                        if (texto[i] != null)
                        {
                            // Null and empty lines are dropped here, so they add no blank line to
                            // the block. They still advance i, which shifts where the blocks
                            // break.
                            if (texto[i] != "")
                            {
                                // Accented characters are normalized before the line is added to
                                // the block.
                                linha = texto[i].NormalizeAccentedCharacters();
                                concatenaMsg = concatenaMsg + linha + detctQuebraLinha;
                            }
                        }
                        if (i % 9 == 0)
                        {
                            if (concatenaMsg != "")
                            {
                                retorno = InterfaceEpson.EPSON_NaoFiscal_Imprimir_LinhaEX(concatenaMsg);
                                concatenaMsg = "";
                                TrataRetorno(retorno, out novoRetorno);
                                // The folder structure is set again after each block is sent.
                                ECF.EstruturaPastas(true, "Epson");
                                if (novoRetorno.Erros.Count > 0 && !novoRetorno.Erros.Exists(e => e.Codigo == 258))
                                {
                                    novoRetorno3 = RetornaStatus(30);

                                    if (novoRetorno3.Retorno.Codigo != 286)
                                    {
                                        novoRetorno = ConverteRetornoStatusEmRetornoPadrao(novoRetorno3);
                                    }
                                    else
                                    {
                                        novoRetorno3 = RetornaStatus(11);
                                        if (novoRetorno3.Retorno.Codigo != 266)
                                        {
                                            novoRetorno = ConverteRetornoStatusEmRetornoPadrao(novoRetorno3);
                                        }
                                    }
                                    // The buffer was cleared before this check, so after this
                                    // break the tail call below finds it empty and sends nothing
                                    // further. The error from the failed block is what gets
                                    // returned.
                                    break;
                                }
                            }
                        }
                    }
                    // Sends whatever is left over since the last multiple of nine. Its result
                    // replaces the result of the earlier blocks.
                    if (concatenaMsg != "")
                    {
                        ECF.EstruturaPastas(true, "Epson");
                        retorno = InterfaceEpson.EPSON_NaoFiscal_Imprimir_LinhaEX(concatenaMsg);
                        TrataRetorno(retorno, out novoRetorno);
                        if (novoRetorno.Erros.Count > 0 && !novoRetorno.Erros.Exists(e => e.Codigo == 258))
                        {
                            novoRetorno4 = RetornaStatus(30);
                            if (novoRetorno4.Retorno.Codigo != 286)
                            {
                                novoRetorno = ConverteRetornoStatusEmRetornoPadrao(novoRetorno4);
                            }
                            else
                            {
                                novoRetorno4 = RetornaStatus(11);
                                if (novoRetorno4.Retorno.Codigo != 266)
                                {
                                    novoRetorno = ConverteRetornoStatusEmRetornoPadrao(novoRetorno4);
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception erro)
            {
                novoRetorno.Retorno = RetornoIF.RetornaMensagem(0);
                novoRetorno.Erros.Add(RetornoIF.RetornaMensagem(2, erro));
            }
            ECF.EstruturaPastas(false, "Epson");
            return novoRetorno;
        }
        #endregion

        #region GeralImpressoraFiscal
        /// <summary>
        /// Método de abertura de comunicação com a porta da {Impressora}, passa o nome da porta COM e a velocidade de comunicação que serão usadas na impressora.
        /// </summary>
        /// <param name="porta">Porta que será aberta a comunicação com o ECF.</param>
        /// <param name="velocidade">Velocidade de comunicação Serial que deve ser usada na comunicação com o ECF.</param>
        /// <returns>RetornoIF com as informações de sucesso ou falha do processo</returns>
        public RetornoIF AbreComunicacao(string porta, int velocidade)
        {
            RetornoIF novoRetorno = new RetornoIF { Retorno = RetornoIF.RetornaMensagem(-1) };
            try
            {
                // The port is opened only when the DLL status is 263. Any other status is
                // converted and returned as the error.
                novoRetorno = RetornaStatusDllFabricante();
                ECF.EstruturaPastas(true, "Epson");
                if (novoRetorno.Retorno.Codigo == 263)
                {
                    novoRetorno = VerificaPortaCom(porta);
                    if (novoRetorno.Erros.Count == 0)
                    {
                        // The DLL takes only the port number, for example 3 for "COM3".
                        int PortaBuscando = porta.ToNumericString().ToInt32();
                        int retorno = InterfaceEpson.EPSON_Serial_Abrir_Porta(velocidade, PortaBuscando);
                        TrataRetorno(retorno, out novoRetorno);
                        if (novoRetorno.Retorno.Codigo == 1)
                        {
                            // After the port opens, the configuration, rates, payment types and
                            // non-fiscal totalizers are loaded in that order, so later commands
                            // can validate indexes against them.
                            _configuracao.Carregar();
                            LeCadastroAliquotas(out AliquotasIf);
                            // guarda as formas de pagamento cadastradas
                            LeCadastroFormasPagto(out Fpgtos);
                            // guarda os Tnfs disponíveis na ECF
                            LeCadastroTotalizadoresNaoFiscais(out _tnfs);
                            // The result is reset to success with an empty error list, so the
                            // loading calls above do not change what is returned.
                            novoRetorno.Retorno = RetornoIF.RetornaMensagem(1);
                            novoRetorno.Erros = new List<MensagemIF>();
                        }
                    }
                }
                else
                {
                    novoRetorno = ConverteRetornoStatusEmRetornoPadrao(novoRetorno);
                }
            }
            catch (Exception erro)
            {
                novoRetorno.Retorno = RetornoIF.RetornaMensagem(0);
                novoRetorno.Erros.Add(RetornoIF.RetornaMensagem(2, erro));
            }
            ECF.EstruturaPastas(false, "Epson");
            return novoRetorno;
        }

        /// <summary>
        /// The DLL finds the port and speed itself and returns them through the out parameters.
        /// </summary>
        public RetornoIF AbreComunicacao(out string porta, out int velocidade)
        {
            RetornoIF novoRetorno = new RetornoIF { Retorno = RetornoIF.RetornaMensagem(-1) };
            // Both strings are passed by ref, so they start with content for the DLL to fill.
            porta = new string(' ', 1);
            velocidade = 0;
            try
            {
                novoRetorno = RetornaStatusDllFabricante();
                ECF.EstruturaPastas(true, "Epson");
                // In this overload, a DLL status other than 263 is returned as it is, without
                // conversion.
                if (novoRetorno.Retorno.Codigo == 263)
                {
                    string StrVelocidade = new string(' ', 6);

                    int retorno = InterfaceEpson.EPSON_Serial_Abrir_PortaAD(ref StrVelocidade, ref porta);
                    TrataRetorno(retorno, out novoRetorno);
                    if (novoRetorno.Retorno.Codigo == 1)
                    {
                        // The DLL returns only the port number, so "COM" is added to give the same
                        // form the other overload takes.
                        porta = "COM" + porta;
                        // Null characters left in the buffer are removed before the speed is
                        // parsed.
                        velocidade = StrVelocidade.Replace("\0", "").ToInt32();
                        _configuracao.Carregar();
                        LeCadastroAliquotas(out AliquotasIf);
                        // guarda as formas de pagamento cadastradas
                        LeCadastroFormasPagto(out Fpgtos);
                        // guarda os Tnfs disponíveis na ECF
                        LeCadastroTotalizadoresNaoFiscais(out _tnfs);
                        // As in the other overload, the result is forced to success after loading.
                        novoRetorno.Retorno = RetornoIF.RetornaMensagem(1);
                        novoRetorno.Erros = new List<MensagemIF>();
                    }
                }
            }
            catch (Exception erro)
            {
                novoRetorno.Retorno = RetornoIF.RetornaMensagem(0);
                novoRetorno.Erros.Add(RetornoIF.RetornaMensagem(2, erro));
            }
            ECF.EstruturaPastas(false, "Epson");

            return novoRetorno;
        }

        /// <summary>
        /// Opens the cash drawer. On failure, status 27 is read and anything but 283 replaces the
        /// DLL error.
        /// </summary>
        public RetornoIF AbreGaveta()
        {
            RetornoIF novoRetorno = new RetornoIF { Retorno = RetornoIF.RetornaMensagem(-1) };
            int retorno;
            RetornoIF novoRetorno2;
            try
            {

                ECF.EstruturaPastas(true, "Epson");
                retorno = InterfaceEpson.EPSON_Impressora_Abrir_Gaveta();
                TrataRetorno(retorno, out novoRetorno);
                if (novoRetorno.Erros.Count > 0 && !novoRetorno.Erros.Exists(e => e.Codigo == 258))
                {
                    novoRetorno2 = RetornaStatus(27);
                    if (novoRetorno2.Retorno.Codigo != 283)
                    {
                        novoRetorno = ConverteRetornoStatusEmRetornoPadrao(novoRetorno2);
                    }
                }
            }
            catch (Exception erro)
            {
                novoRetorno.Retorno = RetornoIF.RetornaMensagem(0);
                novoRetorno.Erros.Add(RetornoIF.RetornaMensagem(2, erro));
            }
            ECF.EstruturaPastas(false, "Epson");
            return novoRetorno;
        }

        /// <summary>
        /// Realiza o corte da folha de impressão atual na impressora fiscal.
        /// </summary>
        /// <returns>RetornoIF com as informações de sucesso ou falha do processo</returns>
        public RetornoIF AcionaGuilhotina()
        {
            // Defaults to the cPapel cut.
            return AcionaGuilhotina(CORTE_IF.cPapel);
        }
        #endregion


    }
}
