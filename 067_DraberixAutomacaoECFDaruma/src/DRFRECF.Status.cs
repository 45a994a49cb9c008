using System;

using Draberix.Framework.Core;

using Draberix.Framework.IO;

using Draberix.Automacao.ECF;
using Draberix.Automacao.ECF.Daruma.Drivers;



namespace Draberix.Automacao.ECF.Daruma
{
    /// <summary>
    /// Implementacao da interface IECF para Daruma FS345FR
    /// </summary>
    public partial class DRFRECF : ECF, IECF
    {
        #region Funções Privadas
        /// <summary>
        /// Retorna se a impressora está ligada.
        /// Função primária para todas as outras
        /// </summary>
        /// <returns>RetornoIF</returns>
        private RetornoIF RetornaStatusEcfLigado()
        {

            // This is the power check the other status methods start from. A library result of 1
            // gives 264 and any other value gives 258. Callers go on only with 264 and otherwise
            // return this result unchanged.
            RetornoIF lsrCO_Retorno = new RetornoIF();
            // The folders are opened here and closed before returning. Every exception is caught
            // below, so the closing call is reached on failure too.
            ECF.EstruturaPastas(true, "Daruma");

            try
            {
                // Antes de efetuar a chamada para a retaguarda DARUMA
                // devemos gerar arquivos que iremos manter na pasta do sistema
                // para poder ler nas consultas das retaguardas DARUMA

                // Efetua a chamada desejada
                int lsrNU_Retorno = DarumaFramework.rVerificarImpressoraLigada_ECF_Daruma();


                // Trata o retorno
                if (lsrNU_Retorno == 1)
                {
                    lsrCO_Retorno.Retorno = RetornoIF.RetornaMensagem(264);
                }
                else
                {
                    lsrCO_Retorno.Retorno = RetornoIF.RetornaMensagem(258);
                }
             

            }
            catch (System.Exception erro)
            {
                // Any exception becomes result code 0 with the exception wrapped as error 2. The
                // caller receives a result instead of the exception, the same pattern used in
                // every method of this class.
                lsrCO_Retorno.Retorno = RetornoIF.RetornaMensagem(0);
                lsrCO_Retorno.Erros.Add(RetornoIF.RetornaMensagem(2, erro));
            }

            ECF.EstruturaPastas(false, "Daruma");
            return lsrCO_Retorno;


        }

        /// <summary>
        /// Verifica se a impressora está no modo Fiscal
        /// </summary>
        /// <returns>RetornoIF</returns>
        private RetornoIF RetornaStatusModoFiscal()
        {
            RetornoIF lsrCO_Retorno = new RetornoIF();

            try
            {
                // S1B3 equal to 0 gives 273, the code the chains require after the fiscal mode
                // step. Any other value gives 274 and stops those chains.
                int lsrNU_Retorno = RetornaStatusDaruma(DecodificacaoStatus.S1B3);

                if (lsrNU_Retorno == 0)
                {
                    lsrCO_Retorno.Retorno = RetornoIF.RetornaMensagem(273);
                }
                else
                {
                    lsrCO_Retorno.Retorno = RetornoIF.RetornaMensagem(274);
                }

            }
            catch (System.Exception erro)
            {
                lsrCO_Retorno.Retorno = RetornoIF.RetornaMensagem(0);
                lsrCO_Retorno.Erros.Add(RetornoIF.RetornaMensagem(2, erro));
            }
            return lsrCO_Retorno;
        }

        /// <summary>
        /// Indica que a impressora está apta para imprimir o documento com leitura
        /// </summary>
        /// <returns></returns>
        private RetornoIF RetornaStatusLeitura()
        {
            // Each check runs only when the previous one returned its expected code. Otherwise
            // that check's result is returned unchanged, so the caller learns which condition
            // stopped the chain. Power comes first, so the later queries are made only once it
            // passes.
            RetornoIF lsrCO_Retorno = RetornaStatus(24);//Ecf Ligado?
            if (lsrCO_Retorno.Retorno.Codigo == 263)
            {
                lsrCO_Retorno = RetornaStatus(19);//Ecf Pronta
                if (lsrCO_Retorno.Retorno.Codigo == 264)
                {
                    lsrCO_Retorno = RetornaStatus(31);//Papel acabando?
                    if (lsrCO_Retorno.Retorno.Codigo == 267)
                    {
                        lsrCO_Retorno.Retorno = RetornoIF.RetornaMensagem(283);//Apta imprimir com leitura
                    }
                }
            }

            return lsrCO_Retorno;

        }

        /// <summary>
        /// Indica que a impressora está apta para imprimir o documento com leitura e documento fiscal
        /// </summary>
        /// <returns></returns>
        private RetornoIF RetornaStatusLeituraDoc()
        {
            // Same chain as RetornaStatusLeitura, extended with fiscal mode, no open non-fiscal
            // document and no open receipt. 284 is set only when all six checks pass.
            RetornoIF lsrCO_Retorno = RetornaStatus(24);// Ecf Ligada?
            if (lsrCO_Retorno.Retorno.Codigo == 263)
            {
                lsrCO_Retorno = RetornaStatus(19);// Ecf Pronta
                if (lsrCO_Retorno.Retorno.Codigo == 264)
                {
                    lsrCO_Retorno = RetornaStatus(31);//Papel acabando??
                    if (lsrCO_Retorno.Retorno.Codigo == 267)
                    {
                        lsrCO_Retorno = RetornaStatusModoFiscal();//Modo Fiscal??
                        if (lsrCO_Retorno.Retorno.Codigo == 273)
                        {
                            lsrCO_Retorno = RetornaStatus(26);//Doc Nao fiscal aberto??
                            if (lsrCO_Retorno.Retorno.Codigo == 278)
                            {

                                lsrCO_Retorno = RetornaStatus(11);//Tem Cupom Fiscal??
                                if (lsrCO_Retorno.Retorno.Codigo == 266)
                                {
                                    lsrCO_Retorno.Retorno = RetornoIF.RetornaMensagem(284);//Apta Imprimir com leitura e documento
                                }

                            }
                        }
                    }
                }
            }

            return lsrCO_Retorno;

        }

        /// <summary>
        /// Indica que a impressora está apta para imprimir leitura e cupom fiscal
        /// </summary>
        /// <returns></returns>
        private RetornoIF RetornaStatusImpLeitura()
        {
            // Adds the paper-release check and fiscal mode to the basic chain. Unlike
            // RetornaStatusImpDoc, it does not require that no receipt is open.
            RetornoIF lsrCO_Retorno = RetornaStatus(24);//Ecf Ligada?
            if (lsrCO_Retorno.Retorno.Codigo == 263)
            {
                lsrCO_Retorno = RetornaStatus(19);//Ecf Pronta
                if (lsrCO_Retorno.Retorno.Codigo == 264)
                {
                    lsrCO_Retorno = RetornaStatus(31);//Papel acabando??
                    if (lsrCO_Retorno.Retorno.Codigo == 267)
                    {
                        lsrCO_Retorno = RetornaStatus(13);//Papel Liberado??
                        // Both 265 and 251 pass. In RetornaStatusPapelPresente these mean paper
                        // present and paper present but running low, so low paper alone does not
                        // block printing.
                        if (lsrCO_Retorno.Retorno.Codigo == 265 || lsrCO_Retorno.Retorno.Codigo == 251)
                        {
                            lsrCO_Retorno = RetornaStatusModoFiscal();//Modo Fiscal??
                            if (lsrCO_Retorno.Retorno.Codigo == 273)
                            {
                                lsrCO_Retorno = RetornaStatus(26);//Doc Nao fiscal aberto??
                                if (lsrCO_Retorno.Retorno.Codigo == 278)
                                {
                                    lsrCO_Retorno.Retorno = RetornoIF.RetornaMensagem(285);//Apta Imprimir Leitura e Doc. Fiscal
                                }
                            }
                        }
                    }
                }
            }

            return lsrCO_Retorno;

        }



        /// <summary>
        /// Shorter chain than RetornaStatusImpLeitura: only power, readiness and paper ending are
        /// checked. It still gives the same 285 on success, so the code alone does not show which
        /// chain passed.
        /// </summary>
        private RetornoIF RetornaStatusImpLeituraReduzido()
        {
            RetornoIF lsrCO_Retorno = RetornaStatus(24);//Ecf Ligada?
            if (lsrCO_Retorno.Retorno.Codigo == 263)
            {
                lsrCO_Retorno = RetornaStatus(19);//Ecf Pronta
                if (lsrCO_Retorno.Retorno.Codigo == 264)
                {
                    lsrCO_Retorno = RetornaStatus(31);//Papel acabando??
                    if (lsrCO_Retorno.Retorno.Codigo == 267)
                    {
                        lsrCO_Retorno.Retorno = RetornoIF.RetornaMensagem(285);//Apta Imprimir Leitura e Doc. Fiscal
                    }
                }
            }

            return lsrCO_Retorno;

        }

        /// <summary>
        /// Indica que a impressora está apta para imprimir todos documentos, leitura e cupom e nao fiscal.
        /// </summary>
        /// <returns>RetornoIF</returns>
        private RetornoIF RetornaStatusImpDoc()
        {
            // Strictest chain: every check of RetornaStatusImpLeitura plus no open receipt, before
            // 286 is set.
            RetornoIF lsrCO_Retorno = RetornaStatus(24);//Ecf Ligada?
            if (lsrCO_Retorno.Retorno.Codigo == 263)
            {
                lsrCO_Retorno = RetornaStatus(19);//Ecf Pronta
                if (lsrCO_Retorno.Retorno.Codigo == 264)
                {
                    lsrCO_Retorno = RetornaStatus(31);//Papel acabando??
                    if (lsrCO_Retorno.Retorno.Codigo == 267)
                    {
                        lsrCO_Retorno = RetornaStatus(13);//Papel Liberado??
                        if (lsrCO_Retorno.Retorno.Codigo == 265 || lsrCO_Retorno.Retorno.Codigo == 251)
                        {
                            lsrCO_Retorno = RetornaStatusModoFiscal();//Modo Fiscal??
                            if (lsrCO_Retorno.Retorno.Codigo == 273)
                            {
                                lsrCO_Retorno = RetornaStatus(26);//Doc Nao fiscal aberto??
                                if (lsrCO_Retorno.Retorno.Codigo == 278)
                                {
                                    lsrCO_Retorno = RetornaStatus(11);//Tem Cupom Fiscal??
                                    if (lsrCO_Retorno.Retorno.Codigo == 266)
                                    {
                                        lsrCO_Retorno.Retorno = RetornoIF.RetornaMensagem(286);//Apta Imprimir Leitura, Doc. Fiscais e Nao Fiscais
                                    }
                                }
                            }
                        }
                    }
                }
            }
            return lsrCO_Retorno;
        } // RetornaStatusImpDoc


        /// <summary>
        /// Verifica se a Impressora está Ligada
        /// </summary>
        /// <returns>RetornoIF</returns>
        private RetornoIF RetornaStatusEcfOnline()
        {
            RetornoIF lsrCO_Retorno = new RetornoIF();

            try
            {
                // S6B1 equal to 0 gives 278, the code the chains expect after status 26. Any other
                // value gives 184.
                int lsrNU_Retorno = RetornaStatusDaruma(DecodificacaoStatus.S6B1);
                if (lsrNU_Retorno == 0)
                {
                    lsrCO_Retorno.Retorno = RetornoIF.RetornaMensagem(278);
                }
                else
                {
                    lsrCO_Retorno.Retorno = RetornoIF.RetornaMensagem(184);
                }

            }
            catch (System.Exception erro)
            {
                lsrCO_Retorno.Retorno = RetornoIF.RetornaMensagem(0);
                lsrCO_Retorno.Erros.Add(RetornoIF.RetornaMensagem(2, erro));
            }
            return lsrCO_Retorno;

        }// RetornaStatusEcfOnline

        /// <summary>
        /// Verifica se existe papel na impressora
        /// </summary>
        /// <returns>RetornoIF</returns>
        private RetornoIF RetornaStatusPapelPresente()
        {
            RetornoIF lsrCO_Retorno = new RetornoIF();

            try
            {
                // S4B0 equal to 0 gives 265, and only then is S4B1 read. A 1 there turns 265 into
                // 251, meaning present but running low. Any other S4B0 value gives 262 and S4B1 is
                // not read.
                int lsrNU_Retorno = RetornaStatusDaruma(DecodificacaoStatus.S4B0);

                if (lsrNU_Retorno == 0)
                {
                    lsrCO_Retorno.Retorno = RetornoIF.RetornaMensagem(265);

                    //Pega o retorno se o papel comecou a acabar.
                    int lsrNU_Retorno1 = RetornaStatusDaruma(DecodificacaoStatus.S4B1);

                    if (lsrNU_Retorno1 == 1)
                    {
                        lsrCO_Retorno.Retorno = RetornoIF.RetornaMensagem(251);
                    }
                }
                else
                {
                    lsrCO_Retorno.Retorno = RetornoIF.RetornaMensagem(262);
                }
            }
            catch (System.Exception erro)
            {
                lsrCO_Retorno.Retorno = RetornoIF.RetornaMensagem(0);
                lsrCO_Retorno.Erros.Add(RetornoIF.RetornaMensagem(2, erro));
            }
            return lsrCO_Retorno;

        }// RetornaStatusPapelPresente

        /// <summary>
        /// Verifica se existe uma redução Z a ser efetuada
        /// </summary>
        /// <returns>RetornoIF</returns>
        private RetornoIF RetornaStatusReducaoZ()
        {
            int lsrNU_Retorno = 0;
            RetornoIF lsrCO_Retorno = new RetornoIF();


            ECF.EstruturaPastas(true, "Daruma");
            try
            {
                // Executa a funcao da API da DARUMA
                string lsrNU_Auxiliar = new String(' ', 1);
                // The library writes its answer into this one-character string. The answer is read
                // only when TrataRetorno gives code 1; otherwise TrataRetorno's result is returned
                // as is. Only "0" maps to 266. Any other content, including the space left when
                // nothing was written, maps to 128.
                lsrNU_Retorno = DarumaFramework.rVerificarReducaoZ_ECF_Daruma(ref lsrNU_Auxiliar);

                // Trata o Retorno
                TrataRetorno(lsrNU_Retorno, out lsrCO_Retorno);


                // Se chegou até aqui, chama a funcao do driver
                if (lsrCO_Retorno.Retorno.Codigo == 1)
                {
                    if (lsrNU_Auxiliar.Equals("0"))
                    {
                        lsrCO_Retorno.Retorno = RetornoIF.RetornaMensagem(266);
                    }
                    else
                    {
                        lsrCO_Retorno.Retorno = RetornoIF.RetornaMensagem(128);
                    }

                }
            }
            catch (System.Exception erro)
            {
                lsrCO_Retorno.Retorno = RetornoIF.RetornaMensagem(0);
                lsrCO_Retorno.Erros.Add(RetornoIF.RetornaMensagem(2, erro));
            }

            ECF.EstruturaPastas(false, "Daruma");

            return lsrCO_Retorno;
        }

        /// <summary>
        /// Verifica se a impressora esta no dia Fiscal (DIA DA REDUCAO Z)
        /// </summary>
        /// <returns>RetornoIF</returns>
        private RetornoIF RetornaStatusReducaoZDia()
        {
            int lsrNU_Retorno = 0;
            RetornoIF lsrCO_Retorno = new RetornoIF();

            try
            {
                // S4B3 equal to 0 gives 302 and any other value gives 458. This method reads the
                // bit directly, with no power test first.
                lsrNU_Retorno = RetornaStatusDaruma(DecodificacaoStatus.S4B3);

                if (lsrNU_Retorno == 0)
                {
                    lsrCO_Retorno.Retorno = RetornoIF.RetornaMensagem(302);
                }
                else
                {
                    lsrCO_Retorno.Retorno = RetornoIF.RetornaMensagem(458);
                }

            }
            catch (System.Exception erro)
            {
                lsrCO_Retorno.Retorno = RetornoIF.RetornaMensagem(0);
                lsrCO_Retorno.Erros.Add(RetornoIF.RetornaMensagem(2, erro));
            }
            return lsrCO_Retorno;

        }

        /// <summary>
        /// Verifica se o documento não fiscal está aberto
        /// </summary>
        /// <returns>RetornoIF</returns>
        private RetornoIF RetornaStatusIniciacao()
        {
            RetornoIF lsrCO_Retorno = new RetornoIF();
            try
            {
                // When the printer is not on, the power result (258 or an error) is returned as
                // is. S12B0 is read only after 264; a 1 gives 267 and anything else 287.
                lsrCO_Retorno = this.RetornaStatusEcfLigado();

                if (lsrCO_Retorno.Retorno.Codigo == 264)
                {
                    int lsrNU_Retorno = RetornaStatusDaruma(DecodificacaoStatus.S12B0);

                    if (lsrNU_Retorno == 1)
                    {
                        lsrCO_Retorno.Retorno = RetornoIF.RetornaMensagem(267);
                    }
                    else
                    {
                        lsrCO_Retorno.Retorno = RetornoIF.RetornaMensagem(287);
                    }
                }

            }
            catch (System.Exception erro)
            {
                lsrCO_Retorno.Retorno = RetornoIF.RetornaMensagem(0);
                lsrCO_Retorno.Erros.Add(RetornoIF.RetornaMensagem(2, erro));
            }
            return lsrCO_Retorno;
        }


        /// <summary>
        /// Verifica se o cupom fiscal esta aberto
        /// </summary>
        /// <returns>RetornoIF</returns>
        private RetornoIF RetornaStatusCupomFiscal()
        {
            RetornoIF lsrCO_Retorno = new RetornoIF();

            try
            {
                string lsrNU_Retorno;
                // Look at status byte 1 - 11 documento fiscal é aberto
                lsrCO_Retorno = this.RetornaInformacaoDaruma(57, out lsrNU_Retorno); // 57, retorna situacao do documento.

                // Index 57 is shared with RetornaStatusCupomNaoFiscal: this method maps "1" to
                // "4", that one maps "5" to "8". Any value outside this method's own range,
                // including the other method's values, gets the same code as "0", which is 122
                // here. When the query itself fails, its result is returned unchanged.
                if (lsrCO_Retorno.Retorno.Codigo == 1)
                {
                    switch (lsrNU_Retorno)
                    {
                        case "0":
                            lsrCO_Retorno.Retorno = RetornoIF.RetornaMensagem(122);
                            break;
                        case "1":
                            lsrCO_Retorno.Retorno = RetornoIF.RetornaMensagem(268);
                            break;
                        case "2":
                            lsrCO_Retorno.Retorno = RetornoIF.RetornaMensagem(269);
                            break;
                        case "3":
                            lsrCO_Retorno.Retorno = RetornoIF.RetornaMensagem(270);
                            break;
                        case "4":
                            lsrCO_Retorno.Retorno = RetornoIF.RetornaMensagem(271);
                            break;
                        default:
                            lsrCO_Retorno.Retorno = RetornoIF.RetornaMensagem(122);
                            break;
                    } // switch case
                } // if lsrNU_Retorno == 1
            }
            catch (System.Exception erro)
            {
                lsrCO_Retorno.Retorno = RetornoIF.RetornaMensagem(0);
                lsrCO_Retorno.Erros.Add(RetornoIF.RetornaMensagem(2, erro));
            }
            return lsrCO_Retorno;
        }

        /// <summary>
        /// Verifica se o cupom nao fiscal esta aberto
        /// </summary>
        /// <returns>RetornoIF</returns>
        private RetornoIF RetornaStatusCupomNaoFiscal()
        {
            RetornoIF lsrCO_Retorno = new RetornoIF();
            try
            {
                string lsrNU_Retorno;
                // Look at status byte 1 - 11  documento fiscal ou nao fiscal é aberto
                lsrCO_Retorno = this.RetornaInformacaoDaruma(57, out lsrNU_Retorno); // 57 retorna situacao do documento.

                // Mirror of RetornaStatusCupomFiscal on the same index 57. "5" to "8" get their
                // own codes, and everything else, including "1" to "4", falls to 123.
                if (lsrCO_Retorno.Retorno.Codigo == 1)
                {
                    switch (lsrNU_Retorno)
                    {
                        case "0":
                            lsrCO_Retorno.Retorno = RetornoIF.RetornaMensagem(123);
                            break;
                        case "5":
                            lsrCO_Retorno.Retorno = RetornoIF.RetornaMensagem(279);
                            break;
                        case "6":
                            lsrCO_Retorno.Retorno = RetornoIF.RetornaMensagem(280);
                            break;
                        case "7":
                            lsrCO_Retorno.Retorno = RetornoIF.RetornaMensagem(281);
                            break;
                        case "8":
                            lsrCO_Retorno.Retorno = RetornoIF.RetornaMensagem(282);
                            break;
                        default:
                            lsrCO_Retorno.Retorno = RetornoIF.RetornaMensagem(123);
                            break;
                    } // switch case
                } // if lsrNU_Retorno == 1
            }
            catch (System.Exception erro)
            {
                lsrCO_Retorno.Retorno = RetornoIF.RetornaMensagem(0);
                lsrCO_Retorno.Erros.Add(RetornoIF.RetornaMensagem(2, erro));
            }
            return lsrCO_Retorno;
        }


        /// <summary>
        /// Verifica se a gaveta esta conectada.
        /// </summary>
        /// <returns>RetornoIF</returns>
        private RetornoIF RetornaStatusGavetaConectada()
        {
            int lsrNU_Retorno = 0;
            RetornoIF lsrCO_Retorno = new RetornoIF();


            ECF.EstruturaPastas(true, "Daruma");
            try
            {
                int lsrNU_Status = 0;

                // Executa a funcao da API da DARUMA
                lsrNU_Retorno = DarumaFramework.rStatusGaveta_ECF_Daruma(ref lsrNU_Status);

                // Trata o Retorno
                TrataRetorno(lsrNU_Retorno, out lsrCO_Retorno);


                // Se chegou até aqui, chama a funcao do driver
                if (lsrCO_Retorno.Retorno.Codigo == 1)
                {
                    // The flag is read only after TrataRetorno gives code 1. Flag 0 gives 272 and
                    // any other value gives 254.
                    if (lsrNU_Status == 0)
                    {
                        lsrCO_Retorno.Retorno = RetornoIF.RetornaMensagem(272); // Gaveta desconectada
                    }
                    else
                    {
                        lsrCO_Retorno.Retorno = RetornoIF.RetornaMensagem(254); // Gaveta conectada
                    }
                }
            }
            catch (System.Exception erro)
            {
                lsrCO_Retorno.Retorno = RetornoIF.RetornaMensagem(0);
                lsrCO_Retorno.Erros.Add(RetornoIF.RetornaMensagem(2, erro));
            }

            ECF.EstruturaPastas(false, "Daruma");

            return lsrCO_Retorno;
        }

        /// <summary>
        /// Verifica se exite espaco para memoria fiscal
        /// </summary>
        /// <returns>RetornoIF</returns>
        private RetornoIF RetornaStatusMemoriaFiscalDisponivel()
        {
            RetornoIF lsrCO_Retorno = new RetornoIF();

            // Retorno inicial
            lsrCO_Retorno.Retorno = RetornoIF.RetornaMensagem(-1);



            try
            {
                // Unlike most bit checks here, no power test is made first. S2B3 equal to 0 gives
                // 275; 1 or any other value gives 276.
                int lsrNU_Retorno = RetornaStatusDaruma(DecodificacaoStatus.S2B3);


                // Trata o Retorno
                if (lsrNU_Retorno == 0)
                {
                    lsrCO_Retorno.Retorno = RetornoIF.RetornaMensagem(275);
                }
                else
                {
                    lsrCO_Retorno.Retorno = RetornoIF.RetornaMensagem(276);
                }

            }
            catch (System.Exception erro)
            {
                lsrCO_Retorno.Retorno = RetornoIF.RetornaMensagem(0);
                lsrCO_Retorno.Erros.Add(RetornoIF.RetornaMensagem(2, erro));
            }

            return lsrCO_Retorno;

        }


        /// <summary>
        /// Verifica se existe espaco para memoria fiscal
        /// </summary>
        /// <returns>RetornoIF</returns>
        private RetornoIF RetornaStatusMemoriaFiscalPresente()
        {
            RetornoIF lsrCO_Retorno = new RetornoIF();

            // Retorno inicial
            lsrCO_Retorno.Retorno = RetornoIF.RetornaMensagem(-1);


            try
            {
                // Like the other bit checks that start with the power test, this result replaces
                // the -1 initial value. Any code other than 264 is returned as is, and the bit is
                // not read.
                lsrCO_Retorno = RetornaStatusEcfLigado();


                if (lsrCO_Retorno.Retorno.Codigo == 264)
                {

                    int lsrNU_Retorno = RetornaStatusDaruma(DecodificacaoStatus.S1B0);



                    // Trata o Retorno
                    if (lsrNU_Retorno == 0)
                    {
                        lsrCO_Retorno.Retorno = RetornoIF.RetornaMensagem(288);
                    }
                    else
                    {
                        lsrCO_Retorno.Retorno = RetornoIF.RetornaMensagem(289);
                    }
                }
            }
            catch (System.Exception erro)
            {
                lsrCO_Retorno.Retorno = RetornoIF.RetornaMensagem(0);
                lsrCO_Retorno.Erros.Add(RetornoIF.RetornaMensagem(2, erro));
            }

            return lsrCO_Retorno;

        } // RetornaStatusMemoriaFiscalPresente

        /// <summary>
        /// Verifica se a memoria fita detalhe esta presente
        /// </summary>
        /// <returns>RetornoIF</returns>
        private RetornoIF RetornaStatusMemoriaFitaDetalhePresente()
        {
            RetornoIF lsrCO_Retorno = new RetornoIF();

            // Retorno inicial
            lsrCO_Retorno.Retorno = RetornoIF.RetornaMensagem(-1);


            try
            {
                lsrCO_Retorno = RetornaStatusEcfLigado();

                if (lsrCO_Retorno.Retorno.Codigo == 264)
                {

                    int lsrNU_Retorno = RetornaStatusDaruma(DecodificacaoStatus.S1B0);



                    // Trata o Retorno
                    if (lsrNU_Retorno == 0)
                    {
                        lsrCO_Retorno.Retorno = RetornoIF.RetornaMensagem(290);
                    }
                    else
                    {
                        lsrCO_Retorno.Retorno = RetornoIF.RetornaMensagem(291);
                    }
                }
            }
            catch (System.Exception erro)
            {
                lsrCO_Retorno.Retorno = RetornoIF.RetornaMensagem(0);
                lsrCO_Retorno.Erros.Add(RetornoIF.RetornaMensagem(2, erro));
            }

            return lsrCO_Retorno;

        } // RetornaStatusMemoriaFitaDetalhePresente


        /// <summary>
        /// Verifica se existe espaco para memora fita detalhe
        /// </summary>
        /// <returns>RetornoIF</returns>
        private RetornoIF RetornaStatusMemoriaFitaDetalheDisponivel()
        {
            RetornoIF lsrCO_Retorno = new RetornoIF();

            // Retorno inicial
            lsrCO_Retorno.Retorno = RetornoIF.RetornaMensagem(-1);


            try
            {
                lsrCO_Retorno = RetornaStatusEcfLigado();

                if (lsrCO_Retorno.Retorno.Codigo == 264)
                {

                    int lsrNU_Retorno = RetornaStatusDaruma(DecodificacaoStatus.S2B2);


                    // Trata o Retorno
                    if (lsrNU_Retorno == 0)
                    {
                        lsrCO_Retorno.Retorno = RetornoIF.RetornaMensagem(292);
                    }
                    else
                    {
                        lsrCO_Retorno.Retorno = RetornoIF.RetornaMensagem(293);
                    }
                }
            }
            catch (System.Exception erro)
            {
                lsrCO_Retorno.Retorno = RetornoIF.RetornaMensagem(0);
                lsrCO_Retorno.Erros.Add(RetornoIF.RetornaMensagem(2, erro));
            }

            return lsrCO_Retorno;

        } // RetornaStatusMemoriaFitaDetalheDisponivel


        /// <summary>
        /// Verifica se a memoria esta inicializada
        /// </summary>
        /// <returns>RetornoIF</returns>
        private RetornoIF RetornaStatusMemoriaFiscalInicializada()
        {
            RetornoIF lsrCO_Retorno = new RetornoIF();

            // Retorno inicial
            lsrCO_Retorno.Retorno = RetornoIF.RetornaMensagem(-1);


            try
            {
                // Verifica se a ECF está ligada.
                lsrCO_Retorno = RetornaStatusEcfLigado();

                if (lsrCO_Retorno.Retorno.Codigo == 264)
                {

                    int lsrNU_Retorno = RetornaStatusDaruma(DecodificacaoStatus.S2B1);



                    // Trata o Retorno
                    if (lsrNU_Retorno == 0)
                    {
                        lsrCO_Retorno.Retorno = RetornoIF.RetornaMensagem(294);
                    }
                    else
                    {
                        lsrCO_Retorno.Retorno = RetornoIF.RetornaMensagem(47);
                    }
                }
            }
            catch (System.Exception erro)
            {
                lsrCO_Retorno.Retorno = RetornoIF.RetornaMensagem(0);
                lsrCO_Retorno.Erros.Add(RetornoIF.RetornaMensagem(2, erro));
            }

            return lsrCO_Retorno;

        } // RetornaStatusMemoriaFiscalInicializada


        /// <summary>
        /// Verifica se a memoria fita detalhe esta inicializada
        /// </summary>
        /// <returns>RetornoIF</returns>
        private RetornoIF RetornaStatusMemoriaFitaDetalheInicializada()
        {
            RetornoIF lsrCO_Retorno = new RetornoIF();

            // Retorno inicial
            lsrCO_Retorno.Retorno = RetornoIF.RetornaMensagem(-1);


            try
            {
                lsrCO_Retorno = RetornaStatusEcfLigado();

                if (lsrCO_Retorno.Retorno.Codigo == 264)
                {

                    int lsrNU_Retorno = RetornaStatusDaruma(DecodificacaoStatus.S2B0);


                    // Trata o Retorno
                    if (lsrNU_Retorno == 0)
                    {
                        lsrCO_Retorno.Retorno = RetornoIF.RetornaMensagem(296);
                    }
                    else
                    {
                        lsrCO_Retorno.Retorno = RetornoIF.RetornaMensagem(297);
                    }
                }
            }
            catch (System.Exception erro)
            {
                lsrCO_Retorno.Retorno = RetornoIF.RetornaMensagem(0);
                lsrCO_Retorno.Erros.Add(RetornoIF.RetornaMensagem(2, erro));
            }

            return lsrCO_Retorno;

        } // RetornaStatusMemoriaFitaDetalheInicializada

        /// <summary>
        /// Verifica se o usuario está programado
        /// </summary>
        /// <returns>RetornoIF</returns>
        private RetornoIF RetornaStatusUsuarioProgramado()
        {
            RetornoIF lsrCO_Retorno = new RetornoIF();

            // Retorno inicial
            lsrCO_Retorno.Retorno = RetornoIF.RetornaMensagem(-1);


            try
            {
                lsrCO_Retorno = RetornaStatusEcfLigado();

                if (lsrCO_Retorno.Retorno.Codigo == 264)
                {

                    int lsrNU_Retorno = RetornaStatusDaruma(DecodificacaoStatus.S3B3);

                    // Trata o Retorno
                    if (lsrNU_Retorno == 0)
                    {
                        lsrCO_Retorno.Retorno = RetornoIF.RetornaMensagem(295);
                    }
                    else
                    {
                        lsrCO_Retorno.Retorno = RetornoIF.RetornaMensagem(113);
                    }
                }
            }
            catch (System.Exception erro)
            {
                lsrCO_Retorno.Retorno = RetornoIF.RetornaMensagem(0);
                lsrCO_Retorno.Erros.Add(RetornoIF.RetornaMensagem(2, erro));
            }

            return lsrCO_Retorno;

        } // RetornaStatusUsuarioProgramado

        /// <summary>
        /// Verfica se a Tabela de Decodificação GT está Programada
        /// </summary>
        /// <returns>RetornoIF</returns>
        private RetornoIF RetornaStatusTabelaDecodificacaoGT()
        {
            RetornoIF lsrCO_Retorno = new RetornoIF();

            // Retorno inicial
            lsrCO_Retorno.Retorno = RetornoIF.RetornaMensagem(-1);


            try
            {
                lsrCO_Retorno = RetornaStatusEcfLigado();

                if (lsrCO_Retorno.Retorno.Codigo == 264)
                {

                    int lsrNU_Retorno = RetornaStatusDaruma(DecodificacaoStatus.S3B2);


                    // Trata o Retorno
                    if (lsrNU_Retorno == 0)
                    {
                        lsrCO_Retorno.Retorno = RetornoIF.RetornaMensagem(298);
                    }
                    else
                    {
                        lsrCO_Retorno.Retorno = RetornoIF.RetornaMensagem(299);
                    }
                }
            }
            catch (System.Exception erro)
            {
                lsrCO_Retorno.Retorno = RetornoIF.RetornaMensagem(0);
                lsrCO_Retorno.Erros.Add(RetornoIF.RetornaMensagem(2, erro));
            }

            return lsrCO_Retorno;

        } // RetornaStatusTabelaDecodificacaoGT

        /// <summary>
        /// Verifica se configuração da ECF esta programada
        /// </summary>
        /// <returns>RetornoIF</returns>
        private RetornoIF RetornaStatusConfiguracaoECF()
        {
            RetornoIF lsrCO_Retorno = new RetornoIF();

            // Retorno inicial
            lsrCO_Retorno.Retorno = RetornoIF.RetornaMensagem(-1);


            try
            {
                lsrCO_Retorno = RetornaStatusEcfLigado();

                if (lsrCO_Retorno.Retorno.Codigo == 264)
                {

                    int lsrNU_Retorno = RetornaStatusDaruma(DecodificacaoStatus.S3B1);


                    // Trata o Retorno
                    if (lsrNU_Retorno == 0)
                    {
                        lsrCO_Retorno.Retorno = RetornoIF.RetornaMensagem(300);
                    }
                    else
                    {
                        lsrCO_Retorno.Retorno = RetornoIF.RetornaMensagem(301);
                    }
                }
            }
            catch (System.Exception erro)
            {
                lsrCO_Retorno.Retorno = RetornoIF.RetornaMensagem(0);
                lsrCO_Retorno.Erros.Add(RetornoIF.RetornaMensagem(2, erro));
            }

            return lsrCO_Retorno;

        } // RetornaStatusConfiguracaoECF


        /// <summary>
        /// Verifica se esta dentro do Dia Fiscal
        /// </summary>
        /// <returns>RetornoIF</returns>
        private RetornoIF RetornaStatusDiaFiscal()
        {
            RetornoIF lsrCO_Retorno = new RetornoIF();

            // Retorno inicial
            lsrCO_Retorno.Retorno = RetornoIF.RetornaMensagem(-1);


            try
            {
                lsrCO_Retorno = RetornaStatusEcfLigado();

                if (lsrCO_Retorno.Retorno.Codigo == 264)
                {

                    // S3B0 equal to 0 gives 303 and any other value gives 302. 302 is also what
                    // RetornaStatusReducaoZDia gives when S4B3 is 0.
                    int lsrNU_Retorno = RetornaStatusDaruma(DecodificacaoStatus.S3B0);

                    // Trata o Retorno
                    if (lsrNU_Retorno == 0)
                    {
                        lsrCO_Retorno.Retorno = RetornoIF.RetornaMensagem(303);
                    }
                    else
                    {
                        lsrCO_Retorno.Retorno = RetornoIF.RetornaMensagem(302);
                    }
                }
            }
            catch (System.Exception erro)
            {
                lsrCO_Retorno.Retorno = RetornoIF.RetornaMensagem(0);
                lsrCO_Retorno.Erros.Add(RetornoIF.RetornaMensagem(2, erro));
            }

            return lsrCO_Retorno;

        } // RetornaStatusDiaFiscal


        /// <summary>
        /// Verifica se é necessario Reducao do Dia Fiscal Anterior
        /// </summary>
        /// <returns>RetornoIF</returns>
        private RetornoIF RetornaStatusReducaoZDiaFiscalAnterior()
        {
            RetornoIF lsrCO_Retorno = new RetornoIF();

            // Retorno inicial
            lsrCO_Retorno.Retorno = RetornoIF.RetornaMensagem(-1);


            try
            {
                lsrCO_Retorno = RetornaStatusEcfLigado();

                if (lsrCO_Retorno.Retorno.Codigo == 264)
                {

                    int lsrNU_Retorno = RetornaStatusDaruma(DecodificacaoStatus.S4B2);

                    // Trata o Retorno
                    if (lsrNU_Retorno == 0)
                    {
                        lsrCO_Retorno.Retorno = RetornoIF.RetornaMensagem(304);
                    }
                    else
                    {
                        lsrCO_Retorno.Retorno = RetornoIF.RetornaMensagem(305);
                    }
                }
            }
            catch (System.Exception erro)
            {
                lsrCO_Retorno.Retorno = RetornoIF.RetornaMensagem(0);
                lsrCO_Retorno.Erros.Add(RetornoIF.RetornaMensagem(2, erro));
            }

            return lsrCO_Retorno;

        } // RetornaStatusReducaoZDiaFiscalAnterior


        /// <summary>
        /// Verifica se a gaveta esta aberta
        /// </summary>
        /// <returns>RetornoIF</returns>
        private RetornoIF RetornaStatusGavetaAberta()
        {
            int lsrNU_Retorno = 0;
            RetornoIF lsrCO_Retorno = new RetornoIF();


            ECF.EstruturaPastas(true, "Daruma");
            // Same drawer call as RetornaStatusGavetaConectada. Here flag 0 is reported as open
            // (306) and any other value as closed (307).
            try
            {
                //  Auxiliar que guarda situacao da gaveta
                int lsrNU_Status = 0;

                // Executa a funcao da API da DARUMA
                lsrNU_Retorno = DarumaFramework.rStatusGaveta_ECF_Daruma(ref lsrNU_Status);



                // Se chegou até aqui, chama a funcao do driver
                if (lsrNU_Status == 0)
                {
                    lsrCO_Retorno.Retorno = RetornoIF.RetornaMensagem(306); // Gaveta aberta
                }
                else
                {
                    lsrCO_Retorno.Retorno = RetornoIF.RetornaMensagem(307); // Gaveta fechada
                }
            }
            catch (System.Exception erro)
            {
                lsrCO_Retorno.Retorno = RetornoIF.RetornaMensagem(0);
                lsrCO_Retorno.Erros.Add(RetornoIF.RetornaMensagem(2, erro));
            }
            ECF.EstruturaPastas(false, "Daruma");
            return lsrCO_Retorno;
        }


        /// <summary>
        /// Verifica se a porta serial do fisco esta aberta ou fechada
        /// </summary>
        /// <returns>RetornoIF</returns>
        private RetornoIF RetornaStatusPortaSerialfisco()
        {
            RetornoIF lsrCO_Retorno = new RetornoIF();

            // Retorno inicial
            lsrCO_Retorno.Retorno = RetornoIF.RetornaMensagem(-1);


            try
            {
                lsrCO_Retorno = RetornaStatusEcfLigado();

                if (lsrCO_Retorno.Retorno.Codigo == 264)
                {

                    int lsrNU_Retorno = RetornaStatusDaruma(DecodificacaoStatus.S6B2);

                    // Trata o Retorno
                    if (lsrNU_Retorno == 0)
                    {
                        lsrCO_Retorno.Retorno = RetornoIF.RetornaMensagem(308);
                    }
                    else
                    {
                        lsrCO_Retorno.Retorno = RetornoIF.RetornaMensagem(309);
                    }
                }
            }
            catch (System.Exception erro)
            {
                lsrCO_Retorno.Retorno = RetornoIF.RetornaMensagem(0);
                lsrCO_Retorno.Erros.Add(RetornoIF.RetornaMensagem(2, erro));
            }

            return lsrCO_Retorno;

        } // RetornaStatusPortaSerialfisco


        /// <summary>
        /// Verifica se a guilhoina está presente
        /// </summary>
        /// <returns>RetornoIF</returns>
        private RetornoIF RetornaStatusGuilhotina()
        {
            RetornoIF lsrCO_Retorno = new RetornoIF();

            // Retorno inicial
            lsrCO_Retorno.Retorno = RetornoIF.RetornaMensagem(-1);


            try
            {
                lsrCO_Retorno = RetornaStatusEcfLigado();

                if (lsrCO_Retorno.Retorno.Codigo == 264)
                {

                    int lsrNU_Retorno = RetornaStatusDaruma(DecodificacaoStatus.S7B3);

                    // Trata o Retorno
                    if (lsrNU_Retorno == 0)
                    {
                        lsrCO_Retorno.Retorno = RetornoIF.RetornaMensagem(310);
                    }
                    else
                    {
                        lsrCO_Retorno.Retorno = RetornoIF.RetornaMensagem(311);
                    }
                }
            }
            catch (System.Exception erro)
            {
                lsrCO_Retorno.Retorno = RetornoIF.RetornaMensagem(0);
                lsrCO_Retorno.Erros.Add(RetornoIF.RetornaMensagem(2, erro));
            }

            return lsrCO_Retorno;

        } // RetornaStatusGuilhotina


        /// <summary>
        /// Verifica se a energia foi interrompida
        /// </summary>
        /// <returns>RetornoIF</returns>
        private RetornoIF RetornaStatusEnergia()
        {
            RetornoIF lsrCO_Retorno = new RetornoIF();

            // Retorno inicial
            lsrCO_Retorno.Retorno = RetornoIF.RetornaMensagem(-1);


            try
            {
                lsrCO_Retorno = RetornaStatusEcfLigado();

                if (lsrCO_Retorno.Retorno.Codigo == 264)
                {

                    int lsrNU_Retorno = RetornaStatusDaruma(DecodificacaoStatus.S7B0);

                    // Trata o Retorno
                    if (lsrNU_Retorno == 0)
                    {
                        lsrCO_Retorno.Retorno = RetornoIF.RetornaMensagem(312);
                    }
                    else
                    {
                        lsrCO_Retorno.Retorno = RetornoIF.RetornaMensagem(313);
                    }
                }
            }
            catch (System.Exception erro)
            {
                lsrCO_Retorno.Retorno = RetornoIF.RetornaMensagem(0);
                lsrCO_Retorno.Erros.Add(RetornoIF.RetornaMensagem(2, erro));
            }

            return lsrCO_Retorno;

        } // RetornaStatusEnergia


        /// <summary>
        /// Verifica se a ECF está inicializada
        /// </summary>
        /// <returns>RetornoIF</returns>
        private RetornoIF RetornaStatusECF()
        {
            RetornoIF lsrCO_Retorno = new RetornoIF();

            // Retorno inicial
            lsrCO_Retorno.Retorno = RetornoIF.RetornaMensagem(-1);


            try
            {
                lsrCO_Retorno = RetornaStatusEcfLigado();

                if (lsrCO_Retorno.Retorno.Codigo == 264)
                {

                    int lsrNU_Retorno = RetornaStatusDaruma(DecodificacaoStatus.S9B2);

                    // Trata o Retorno
                    if (lsrNU_Retorno == 0)
                    {
                        lsrCO_Retorno.Retorno = RetornoIF.RetornaMensagem(314);
                    }
                    else
                    {
                        lsrCO_Retorno.Retorno = RetornoIF.RetornaMensagem(315);
                    }
                }
            }
            catch (System.Exception erro)
            {
                lsrCO_Retorno.Retorno = RetornoIF.RetornaMensagem(0);
                lsrCO_Retorno.Erros.Add(RetornoIF.RetornaMensagem(2, erro));
            }

            return lsrCO_Retorno;

        } // RetornaStatusECF


        /// <summary>
        /// Verifica se a tampa da impressora está aberta
        /// </summary>
        /// <returns>RetornoIF</returns>
        private RetornoIF RetornaStatusTampa()
        {
            RetornoIF lsrCO_Retorno = new RetornoIF();

            // Retorno inicial
            lsrCO_Retorno.Retorno = RetornoIF.RetornaMensagem(-1);


            try
            {
                lsrCO_Retorno = RetornaStatusEcfLigado();

                if (lsrCO_Retorno.Retorno.Codigo == 264)
                {

                    int lsrNU_Retorno = RetornaStatusDaruma(DecodificacaoStatus.S9B0);

                    // Trata o Retorno
                    if (lsrNU_Retorno == 0)
                    {
                        lsrCO_Retorno.Retorno = RetornoIF.RetornaMensagem(316);
                    }
                    else
                    {
                        lsrCO_Retorno.Retorno = RetornoIF.RetornaMensagem(249);
                    }
                }
            }
            catch (System.Exception erro)
            {
                lsrCO_Retorno.Retorno = RetornoIF.RetornaMensagem(0);
                lsrCO_Retorno.Erros.Add(RetornoIF.RetornaMensagem(2, erro));
            }

            return lsrCO_Retorno;

        } // RetornaStatusTampa

        /// <summary>
        /// Indica que a impressora está apta para imprimir o documento com leitura
        /// </summary>
        /// <returns>RetornoIF</returns>
        private RetornoIF RetornaStatusImpLeituraX()
        {
            // Same start as RetornaStatusImpDoc, but fiscal mode is not required. Instead status
            // 33 must give 322, the code RetornaTipoDocumentoAtualECF uses for value "0"
            // ("Normal"). Success gives 286, the value ImprimeLeituraX expects from status 32.
            RetornoIF lsrCO_Retorno = RetornaStatus(24);//Ecf Ligado?
            if (lsrCO_Retorno.Retorno.Codigo == 263)
            {
                lsrCO_Retorno = RetornaStatus(19);//Ecf Pronta
                if (lsrCO_Retorno.Retorno.Codigo == 264)
                {
                    lsrCO_Retorno = RetornaStatus(31);//Papel acabando??
                    if (lsrCO_Retorno.Retorno.Codigo == 267)
                    {
                        lsrCO_Retorno = RetornaStatus(13);//Papel Liberado??
                        if (lsrCO_Retorno.Retorno.Codigo == 265 || lsrCO_Retorno.Retorno.Codigo == 251)
                        {
                            lsrCO_Retorno = RetornaStatus(26);//Doc Nao fiscal aberto??
                            if (lsrCO_Retorno.Retorno.Codigo == 278)
                            { 

                                lsrCO_Retorno = RetornaStatus(33);//Documentos Nao Fiscais ??
                                if (lsrCO_Retorno.Retorno.Codigo == 322)
                                {
                                    lsrCO_Retorno.Retorno = RetornoIF.RetornaMensagem(286);//Apta Imprimir leitura, docs. fiscais e nao fiscais
                                }
                                
                             }
                        }
                    }
                }
            }

            return lsrCO_Retorno;

        } // RetornaStatusImpLeituraX


        /// <summary>
        /// Retorna o Status do Tipo de Documento que esta sendo gerado.
        /// Ex: Upload, Reducao Z, LMFC, etc.
        /// </summary>
        /// <returns>RetornoIF</returns>
        private RetornoIF RetornaTipoDocumentoAtualECF()
        {
            RetornoIF lsrCO_Retorno = new RetornoIF();

            try
            {
                string lsrNU_Retorno;
                lsrCO_Retorno = this.RetornaInformacaoDaruma(56, out lsrNU_Retorno); // 56, retorna o tipo do documento atual.

                // Values "0" to "4" map to 322 and 118 to 121. RetornaStatusImpLeituraX depends on
                // 322 standing for "0".
                if (lsrCO_Retorno.Retorno.Codigo == 1)
                {
                    switch (lsrNU_Retorno)
                    {
                        case "0":
                            lsrCO_Retorno.Retorno = RetornoIF.RetornaMensagem(322);//Normal
                            break;
                        case "1":
                            lsrCO_Retorno.Retorno = RetornoIF.RetornaMensagem(118);//Cupom Fiscal
                            break;
                        case "2":
                            lsrCO_Retorno.Retorno = RetornoIF.RetornaMensagem(119);//Cupom Nao Fiscal
                            break;
                        case "3":
                            lsrCO_Retorno.Retorno = RetornoIF.RetornaMensagem(120);//Relatorio
                            break;
                        case "4":
                            lsrCO_Retorno.Retorno = RetornoIF.RetornaMensagem(121);//Registro
                            break;
                    } // switch case
                } 
            }
            catch (System.Exception erro)
            {
                lsrCO_Retorno.Retorno = RetornoIF.RetornaMensagem(0);
                lsrCO_Retorno.Erros.Add(RetornoIF.RetornaMensagem(2, erro));
            }
            return lsrCO_Retorno;
        }

        #endregion


        #region Funções publicas 
        /// <summary>
        /// Imprime a Leitura X Simples
        /// </summary>
        /// <returns>RetornoIF</returns>
        public RetornoIF ImprimeLeituraX()
        {
            RetornoIF resultado = new RetornoIF();

            // Retorno inicial
            resultado.Retorno = RetornoIF.RetornaMensagem(-1);


            // Estrutura as pastas necessárias
            ECF.EstruturaPastas(true, "Daruma");

            int Retorno;

            try
            {
                // Chama função de acordo com o driver utilizado
                Retorno = DarumaFramework.iLeituraX_ECF_Daruma();

                // Trata o retorno original para nosso retorno
                TrataRetorno(Retorno, out resultado);


                // Same rule as the memory reports: any error except 258 triggers a status query. A
                // status answer other than 286 replaces the print error so the caller sees the
                // printer's state. When the answer is 286, the error from TrataRetorno stands.
                if (resultado.Erros.Count > 0 && (!resultado.Erros.Exists(erro => erro.Codigo == 258)))//258 - O equipamento não está respondendo do lado do Fisconforme o Status_Driver retorna indevidamente.
                {
                    // 286 is the success code of RetornaStatusImpLeituraX and RetornaStatusImpDoc.
                    // Receiving it here means the printer is reported fit, so nothing is
                    // converted.
                    RetornoIF status = RetornaStatus(32);//Ultima Leitura X incompleta. 

                    if (status.Retorno.Codigo != 286)
                    {
                        resultado = ECF.ConverteRetornoStatusEmRetornoPadrao(status);
                    }

                }


            }
            catch (System.Exception erro)
            {
                // Ocorreu erro ao chamar a função
                resultado.Retorno = RetornoIF.RetornaMensagem(0);
                resultado.Erros.Add(RetornoIF.RetornaMensagem(2, erro));
            }

            // Exclui as pastas necessárias
            ECF.EstruturaPastas(false, "Daruma");

            return resultado;
        }

        /// <summary>
        /// Imprime Leitura Memoria Fiscal por data, seja ela completa ou reduzida.
        /// </summary>
        /// <param name="dataInicial">Data de Inicio da Leitura Memoria Fiscal</param>
        /// <param name="dataFinal">Data Final da Leitura Memoria Fiscal</param>
        /// <param name="tipoLeitura">Tipo de Leitura (Completa ou Reduzida)</param>
        /// <returns>RetornoIF</returns>
        public RetornoIF ImprimeLeituraMemoriaFiscal(DateTime dataInicial, DateTime dataFinal, LMF_IF tipoLeitura)
        {
            int Retorno = 0;
            RetornoIF resultado = new RetornoIF();
            resultado.Retorno = RetornoIF.RetornaMensagem(-1);

            // The folders are opened before the range check, so a rejected range still opens and
            // closes them. The closing call after the catch also runs when an exception was
            // caught.
            ECF.EstruturaPastas(true, "Daruma");

            string strData_Inicial;
            string strData_Final;
            try
            {
                //Verifica se a data final e maior que a inicial
                TimeSpan lhsrTP_Ckec_Data_Pedido;

                // Only calendar days are compared, so the time of day never decides. A start at
                // 18:00 and an end at 09:00 on the same day give 0 days and are accepted. An end
                // one day before the start gives -1 and is rejected with 321. TimeSpan.Days
                // truncates toward zero, so comparing the full timestamps would turn a gap of
                // minus 23 hours into 0 and let it through.
                lhsrTP_Ckec_Data_Pedido = dataFinal.Date - dataInicial.Date;

                // Só pode acessar a leitura caso o intervalo entre os pedidos seja positivo

                if (lhsrTP_Ckec_Data_Pedido.Days >= 0)
                {

                    // The current culture's short date format is used with its slashes stripped,
                    // so dd/MM/yyyy is sent as ddMMyyyy. The digit order and year length come from
                    // that culture, not from this code.
                    strData_Inicial = dataInicial.ToShortDateString().Replace("/", "");
                    strData_Final = dataFinal.ToShortDateString().Replace("/", "");

                    // Altera o registro da impressão LMFC
                    if (tipoLeitura == LMF_IF.Reduzida)
                        Retorno = DarumaFramework.regAlterarValor_Daruma("ECF\\LMFCompleta", "0");
                    else
                        Retorno = DarumaFramework.regAlterarValor_Daruma("ECF\\LMFCompleta", "1");


                    // Trata o retorno original para nosso retorno
                    TrataRetorno(Retorno, out resultado);

                    // iMFLer_ECF_Daruma takes no full or short argument. The choice reaches the
                    // printer only through the ECF\LMFCompleta value written just above ("0"
                    // short, "1" full), so that write must come first. If the write fails, nothing
                    // is printed and TrataRetorno's result is returned. The value is not restored
                    // afterwards, so the last form chosen stays set.
                    if (resultado.Retorno.Codigo == 1)
                    {
                        // Imprime leitura memória fiscal 
                        Retorno = DarumaFramework.iMFLer_ECF_Daruma(strData_Inicial, strData_Final);



                        // Trata o retorno original para nosso retorno
                        TrataRetorno(Retorno, out resultado);

                        // Error 258 is the code RetornaStatusEcfLigado gives for a printer that
                        // does not answer. With 258 present the status probe is skipped and that
                        // error is returned alone. Any other error triggers status 29; the status
                        // answer replaces the print result only when it is not 285, so when the
                        // printer reports it is fit, the original print error is kept.
                        if (resultado.Erros.Count > 0 && (!resultado.Erros.Exists(erro => erro.Codigo == 258)))//258 - O equipamento não está respondendo do lado do Fisconforme o Status_Driver retorna indevidamente.
                        {
                            RetornoIF status = RetornaStatus(29);//Ultima Imp. Memoria Fiscal Incompleta

                            if (status.Retorno.Codigo != 285)
                            {
                                resultado = ECF.ConverteRetornoStatusEmRetornoPadrao(status);
                            }
                        }
                    }


                }
                else
                {
                    // A reversed date range gives code 0 with error 321. The LMFCompleta setting
                    // is not changed and nothing is sent to the printer.
                    resultado.Retorno = RetornoIF.RetornaMensagem(0);
                    resultado.Erros.Add(RetornoIF.RetornaMensagem(321));
                }
            }
            catch (System.Exception erro)
            {
                // Ocorreu erro ao chamar a função
                resultado.Retorno = RetornoIF.RetornaMensagem(0);
                // An exception thrown after TrataRetorno lands in the result TrataRetorno built.
                // Its code is set to 0 and the exception is added as error 2.
                resultado.Erros.Add(RetornoIF.RetornaMensagem(2, erro));
            }

            ECF.EstruturaPastas(false, "Daruma");

            return resultado;

        } // ImprimeLeituraMemoriaFiscalData()


        /// <summary>
        /// Imprime Leitura Memoria Fiscal por reducao Z, seja ela completa ou reduzida.
        /// </summary>
        /// <param name="crzInicial">Número da Redução Z Inicial para impressão da leitura</param>
        /// <param name="crzFinal">Número da Redução Z Final para impressão da leitura</param>
        /// <param name="tipoLeitura">Tipo de Leitura (Completa ou Reduzida)</param>
        /// <returns>RetornoIF</returns>
        public RetornoIF ImprimeLeituraMemoriaFiscal(int crzInicial, int crzFinal, LMF_IF tipoLeitura)
        {
            RetornoIF resultado = new RetornoIF();

            // Retorno inicial
            resultado.Retorno = RetornoIF.RetornaMensagem(-1);

            // The folders cover the whole method, both the setting change and the print. The
            // closing call after the catch runs on failure too.
            ECF.EstruturaPastas(true, "Daruma");

            string CRZ_Inicial;
            string CRZ_Final;

            try
            {
                // Valida os CRZ's para que sejam CRZ Inicial <= CRZ Final
                ECF.ValidarContadorReducaoZ(crzInicial, crzFinal, out CRZ_Inicial, out CRZ_Final);

                // ValidarContadorReducaoZ hands the counters back as strings, and they are
                // converted to numbers again so the order is checked numerically. Equal counters
                // request a single closing. A final counter below the initial one gives code 0
                // with error 321, and neither the setting nor the printer is touched.
                if (CRZ_Final.ToInt16() >= CRZ_Inicial.ToInt16())
                {

                    int Retorno;

                    // Altera o registro da impressão LMFC
                    if (tipoLeitura == LMF_IF.Reduzida )
                        Retorno = DarumaFramework.regAlterarValor_Daruma("ECF\\LMFCompleta", "0");
                    else
                        Retorno = DarumaFramework.regAlterarValor_Daruma("ECF\\LMFCompleta", "1");

                    // Trata o retorno original para nosso retorno
                    TrataRetorno(Retorno, out resultado);

                    if (resultado.Retorno.Codigo == 1)
                    {
                        // Imprime leitura memória fiscal 
                        Retorno = DarumaFramework.iMFLer_ECF_Daruma(CRZ_Inicial, CRZ_Final);

                        // Trata o retorno original para nosso retorno
                        TrataRetorno(Retorno, out resultado);

                        if (resultado.Erros.Count > 0 && (!resultado.Erros.Exists(erro => erro.Codigo == 258)))//258 - O equipamento não está respondendo do lado do Fisconforme o Status_Driver retorna indevidamente.
                        {
                            RetornoIF status = RetornaStatus(29);//Ultima Imp. Memoria Fiscal Incompleta

                            if (status.Retorno.Codigo != 285)
                            {
                                resultado = ECF.ConverteRetornoStatusEmRetornoPadrao(status);
                            }
                        }


                    }
                }
                else
                {
                    resultado.Retorno = RetornoIF.RetornaMensagem(0);
                    resultado.Erros.Add(RetornoIF.RetornaMensagem(321));
                }
            }
            catch (System.Exception erro)
            {
                // Ocorreu erro ao chamar a função
                resultado.Retorno = RetornoIF.RetornaMensagem(0);
                resultado.Erros.Add(RetornoIF.RetornaMensagem(2, erro));
            }

            ECF.EstruturaPastas(false, "Daruma");

            return resultado;

        } // ImprimeLeituraMemoriaFiscalCRZ
        #endregion

    } // class DRFRECF
} // namespace
