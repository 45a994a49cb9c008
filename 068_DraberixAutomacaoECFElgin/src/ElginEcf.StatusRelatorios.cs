using System;
using System.Linq;
using System.Text;
using Draberix.Framework.Core;
using Draberix.Framework.IO;

using LmfMode = Draberix.Automacao.ECF.LMF_IF;

namespace Draberix.Automacao.ECF.Elgin
{
    public partial class ElginEcf : ECF, IECF
    {
        #region Métodos_Privados

        /// <summary>
        /// Retorna o Status da Redução Z atual.
        /// </summary>
        private RetornoIF RetornaStatusReducaoZ()
        {
            //Inicializa o retorno.
            RetornoIF retorno = new RetornoIF();

            //Variáveis auxiliares.
            int n_status = 0;
            int bit = 0;
            int ret;
            String binario_str;

            // Reads the indicator word and tests its eighth binary digit from the right. A 1 gives
            // 128. A 0 gives 266, and so does a string of fewer than eight digits. A failed driver
            // call is turned into a result by TrataRetorno. If the result then holds errors and
            // none of them has code 258, the real-time status is read, and it replaces the result
            // unless its code is 264. The folder structure is set back after the catch, so that
            // also happens when an exception is thrown.
            try
            {
                //Determina estrutura de pastas do modelo de ECF.
                ECF.EstruturaPastas(true, "Elgin");

                //Executa Leitura dos Indicadores de estado da impressora.
                ret = Drivers.ElginFramework.Elgin_LeIndicadores(ref n_status);

                //Verifica se o comando foi executado com sucesso.
                if (ret == 1)
                {
                    //Converte o inteiro retornado para binário.
                    binario_str = n_status.ToBinary().ToString();

                    //Verifica se existe valor nas 8 posições solicitadas da string binária.
                    if (binario_str.Length > 7)
                    {
                        //Obtém o 8º valor da direita para a esquerda da string binária.
                        bit = binario_str.Substring(binario_str.Length - 8, 1).ToInt16();

                        //Bit igual a 1 indica que ainda não foi realizada a Redução Z hoje.
                        if (bit == 1)
                        {
                            // Length - 8 picks the eighth character from the right. For "10000000"
                            // that is index 0, the leading '1', so this branch is taken.
                            retorno.Retorno = RetornoIF.RetornaMensagem(128);
                        }
                        else
                        {
                            // This is the same code as a string of seven digits or fewer, so
                            // callers cannot tell those two cases apart.
                            retorno.Retorno = RetornoIF.RetornaMensagem(266);
                        }
                    }
                    else
                    {
                        //Indica que ocorreu algum erro na hora de obter o resultado da string binária.
                        retorno.Retorno = RetornoIF.RetornaMensagem(266);
                    }
                }
                else
                {
                    //Trata o retorno do driver nativo para obter o Erro ocorrido, caso exista.
                    TrataRetorno(ret, out retorno);
                }

                //Verifica se a busca por status em tempo real na impressora está habilitada e se foi retornado algum erro.
                if ((retorno.Erros.Count > 0) && (!retorno.Erros.Exists(e => e.Codigo == 258)))
                {
                    //Busca o status tempo real da impressora fiscal.
                    RetornoIF statusRetorno = this.RetornaStatusEcfLigado();

                    //Verifica se o erro obtido indica que não existe a Redução Z.
                    if (statusRetorno.Retorno.Codigo != 264)
                    {
                        //Sobrepõe o erro anterior e retorna o erro do status tempo real.
                        retorno = ECF.ConverteRetornoStatusEmRetornoPadrao(statusRetorno);
                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception becomes code 0 plus error 2 carrying the exception. Because that
                // error is added here, inside the catch, the real-time status query above never
                // runs for it.
                retorno.Retorno = RetornoIF.RetornaMensagem(0);
                retorno.Erros.Add(RetornoIF.RetornaMensagem(2, ex));
            }

            //Determina estrutura de pastas do modelo de ECF.
            ECF.EstruturaPastas(false, "Elgin");

            return retorno;
        }

        /// <summary>
        /// Retorna o Status de Redução Z dia atual.
        /// </summary>
        private RetornoIF RetornaStatusReducaoZDia()
        {
            //Inicializa o retorno.
            RetornoIF retorno = new RetornoIF();

            //Variáveis auxiliares.
            int n_status = 0;
            int bit = 0;
            int ret;
            String binario_str;

            // Tests the sixth binary digit from the right, but only once the string has at least
            // eight digits. A 1 gives 458, a 0 gives 302, and a shorter string gives 266.
            try
            {
                //Determina estrutura de pastas do modelo de ECF.
                ECF.EstruturaPastas(true, "Elgin");

                //Executa Leitura dos Indicadores de estado da impressora.
                ret = Drivers.ElginFramework.Elgin_LeIndicadores(ref n_status);

                //Verifica se o comando foi executado com sucesso.
                if (ret == 1)
                {
                    //Converte o inteiro retornado para binário.
                    binario_str = n_status.ToBinary().ToString();

                    //Verifica se existe valor nas 8 posições da string binária.
                    if (binario_str.Length > 7)
                    {
                        //Obtém o 6º valor da direita para a esquerda da string binária.
                        bit = binario_str.Substring(binario_str.Length - 6, 1).ToInt16();

                        //Verifica o valor do bit obtido.
                        if (bit == 1)
                        {
                            // For "11100000" (Length 8), Length - 6 is index 2, which holds '1'.
                            retorno.Retorno = RetornoIF.RetornaMensagem(458);
                        }
                        else
                        {
                            retorno.Retorno = RetornoIF.RetornaMensagem(302);
                        }
                    }
                    else
                    {
                        //Indica que ocorreu algum erro na hora de obter o resultado da string binária.
                        retorno.Retorno = RetornoIF.RetornaMensagem(266);
                    }
                }
                else
                {
                    //Trata o retorno do driver nativo para obter o Erro ocorrido, caso exista.
                    TrataRetorno(ret, out retorno);
                }

                //Verifica se a busca por status em tempo real na impressora está habilitada e se foi retornado algum erro.
                if ((retorno.Erros.Count > 0) && (!retorno.Erros.Exists(e => e.Codigo == 258)))
                {
                    //Busca o status tempo real da impressora fiscal.
                    RetornoIF statusRetorno = this.RetornaStatusEcfLigado();

                    //Verifica o status tempo real obtido.
                    if (statusRetorno.Retorno.Codigo != 264)
                    {
                        //Sobrepõe o erro anterior e retorna o erro do status tempo real.
                        retorno = ECF.ConverteRetornoStatusEmRetornoPadrao(statusRetorno);
                    }
                }
            }
            catch (Exception ex)
            {
                retorno.Retorno = RetornoIF.RetornaMensagem(0);
                retorno.Erros.Add(RetornoIF.RetornaMensagem(2, ex));
            }

            //Determina estrutura de pastas do modelo de ECF.
            ECF.EstruturaPastas(false, "Elgin");

            return retorno;
        }

        /// <summary>
        /// Retorna o Status do Cupom Fiscal atual.
        /// </summary>
        private RetornoIF RetornaStatusCupomFiscal()
        {
            //Inicializa o retorno.
            RetornoIF retorno = new RetornoIF();

            //Variáveis auxiliares.
            int n_status_imp = 0;
            int status_ecf = 0;
            int erro_ecf = 0;
            int bit = 0;
            int ret;
            String binario_str;

            // Two readings come back from the driver. The bits of status_ecf are inspected only
            // when the printer state n_status_imp is 6. Any other state is treated as an error.
            try
            {
                //Determina estrutura de pastas do modelo de ECF.
                ECF.EstruturaPastas(true, "Elgin");

                //Executa a leitura dos estados da impressora.
                ret = Drivers.ElginFramework.Elgin_VerificaEstadoImpressora(ref n_status_imp, ref status_ecf, ref erro_ecf);

                //Verifica se o comando foi executado com sucesso.
                if (ret == 1)
                {

                    //Verifica se o estado da impressora indica um CUPOM FISCAL ABERTO.
                    if (n_status_imp == 6)
                    {
                        //Converte o inteiro retornado para binário.
                        binario_str = status_ecf.ToBinary().ToString();

                        //Verifica se existem os 2 valores solicitados na string binária.
                        if (binario_str.Length > 1)
                        {
                            //Obtém o 2º valor a direita da string binária.
                            bit = binario_str.Substring(binario_str.Length - 2, 1).ToInt16();

                            //Bit igual a 1 indica que o Cupom Fiscal está Aberto.
                            if (bit == 1)
                            {
                                // The second digit from the right of status_ecf decides the
                                // result. For "10", Length - 2 is index 0, which holds '1', so the
                                // result is 118. A one-digit string gives 122, the same code as a
                                // clear bit.
                                retorno.Retorno = RetornoIF.RetornaMensagem(118);
                            }
                            else
                            {
                                retorno.Retorno = RetornoIF.RetornaMensagem(122);
                            }
                        }
                        else
                        {
                            //Indica que ocorreu algum erro na hora de obter o resultado da string binária.
                            retorno.Retorno = RetornoIF.RetornaMensagem(122);
                        }
                    }
                    else
                    {
                        //Indica que estado da impressora não é valido.
                        retorno.Retorno = RetornoIF.RetornaMensagem(0);
                        // This error carries no exception. Unless its code is 258, it makes the
                        // real-time status query below run, and that query may replace this
                        // result.
                        retorno.Erros.Add(RetornoIF.RetornaMensagem(2));
                    }
                }
                else
                {
                    //Trata o retorno do driver nativo para obter o Erro ocorrido, caso exista.
                    TrataRetorno(ret, out retorno);
                }

                //Verifica se a busca por status em tempo real na impressora está habilitada e se foi retornado algum erro.
                if ((retorno.Erros.Count > 0) && (!retorno.Erros.Exists(e => e.Codigo == 258)))
                {
                    //Busca o status tempo real da impressora fiscal.
                    RetornoIF statusRetorno = this.RetornaStatusEcfLigado();

                    //Verifica se o erro obtido indica que não existe o Cupom Fiscal aberto.
                    if (statusRetorno.Retorno.Codigo != 264)
                    {
                        //Sobrepõe o erro anterior e retorna o erro do status tempo real.
                        retorno = ECF.ConverteRetornoStatusEmRetornoPadrao(statusRetorno);
                    }
                }
            }
            catch (Exception ex)
            {
                retorno.Retorno = RetornoIF.RetornaMensagem(0);
                retorno.Erros.Add(RetornoIF.RetornaMensagem(2, ex));
            }

            //Determina estrutura de pastas do modelo de ECF.
            ECF.EstruturaPastas(false, "Elgin");

            return retorno;
        }

        /// <summary>
        /// Retorna o Status do Cupom Não Fiscal atual.
        /// </summary>
        private RetornoIF RetornaStatusCupomNaoFiscal()
        {
            //Inicializa o retorno.
            RetornoIF retorno = new RetornoIF();

            //Verifica o Status do documento atual na impressora.
            retorno = this.RetornaTipoDocumentoAtualECF();

            //Trata o resultado da verificação do status.
            if (retorno.Retorno.Codigo != 119)
            {
                //Indica que não existe um Cupom Não Fiscal aberto.
                retorno.Retorno = RetornoIF.RetornaMensagem(123);
            }
            else
            {
                //Indica que o Cupom Não Fiscal está aberto.
                retorno.Retorno = RetornoIF.RetornaMensagem(119);
            }

            // Only Retorno is overwritten above. Any Erros collected by
            // RetornaTipoDocumentoAtualECF are returned unchanged, so a failed reading comes back
            // as 123 together with its errors. Every code other than 119 maps to 123.
            return retorno;
        }

        /// <summary>
        /// Retorna o Status da Gaveta.
        /// </summary>
        private RetornoIF RetornaStatusGavetaAberta()
        {
            //Inicializa o retorno.
            RetornoIF retorno = new RetornoIF();

            //Variáveis auxiliares.
            int n_status = 0;
            int ret;

            // Only a driver value of exactly 1 counts as open (306). Any other value is reported
            // as closed (307).
            try
            {
                //Determina estrutura de pastas do modelo de ECF.
                ECF.EstruturaPastas(true, "Elgin");

                //Verifica o estado da gaveta.
                ret = Drivers.ElginFramework.Elgin_VerificaEstadoGaveta(out n_status);

                //Verifica se o comando foi executado com sucesso.
                if (ret == 1)
                {
                    //Verifica se o estado da gaveta está Aberta ou Fechada.
                    if (n_status == 1)
                    {
                        //Indica que a Gaveta está aberta.
                        retorno.Retorno = RetornoIF.RetornaMensagem(306);
                    }
                    else
                    {
                        //Indica que a Gaveta está fechada.
                        retorno.Retorno = RetornoIF.RetornaMensagem(307);
                    }
                }
                else
                {
                    //Trata o retorno do driver nativo para obter o Erro ocorrido, caso exista.
                    TrataRetorno(ret, out retorno);
                }

                //Verifica se a busca por status em tempo real na impressora está habilitada e se foi retornado algum erro.
                if ((retorno.Erros.Count > 0) && (!retorno.Erros.Exists(e => e.Codigo == 258)))
                {
                    //Busca o status tempo real da impressora fiscal.
                    RetornoIF statusRetorno = this.RetornaStatusEcfLigado();

                    //Verifica se o erro obtido indica que não existe Gaveta conectada e Gaveta Aberta.
                    if (statusRetorno.Retorno.Codigo != 264)
                    {
                        //Sobrepõe o erro anterior e retorna o erro do status tempo real.
                        retorno = ECF.ConverteRetornoStatusEmRetornoPadrao(statusRetorno);
                    }
                }
            }
            catch (Exception ex)
            {
                retorno.Retorno = RetornoIF.RetornaMensagem(0);
                retorno.Erros.Add(RetornoIF.RetornaMensagem(2, ex));
            }

            //Determina estrutura de pastas do modelo de ECF.
            ECF.EstruturaPastas(false, "Elgin");

            return retorno;
        }

        /// <summary>
        /// Retorna o Status da Gaveta.
        /// </summary>
        private RetornoIF RetornaStatusGavetaConectada()
        {
            //Inicializa o retorno.
            RetornoIF retorno = new RetornoIF();

            //Variáveis auxiliares.
            int n_status = 0;
            int ret;

            // Uses the same driver call and value as RetornaStatusGavetaAberta. A value of 1 gives
            // 254 here, and any other value gives 272.
            try
            {
                //Determina estrutura de pastas do modelo de ECF.
                ECF.EstruturaPastas(true, "Elgin");

                //Verifica o estado da gaveta.
                ret = Drivers.ElginFramework.Elgin_VerificaEstadoGaveta(out n_status);

                //Verifica se o comando foi executado com sucesso.
                if (ret == 1)
                {
                    //Verifica o estado da gaveta.
                    if (n_status == 1)
                    {
                        retorno.Retorno = RetornoIF.RetornaMensagem(254);
                    }
                    else
                    {
                        retorno.Retorno = RetornoIF.RetornaMensagem(272);
                    }
                }
                else
                {
                    //Trata o retorno do driver nativo para obter o Erro ocorrido, caso exista.
                    TrataRetorno(ret, out retorno);
                }

                //Verifica se a busca por status em tempo real na impressora está habilitada e se foi retornado algum erro.
                if ((retorno.Erros.Count > 0) && (!retorno.Erros.Exists(e => e.Codigo == 258)))
                {
                    //Busca o status tempo real da impressora fiscal.
                    RetornoIF statusRetorno = this.RetornaStatusEcfLigado();

                    //Verifica se o erro obtido indica que não existe Gaveta conectada e Gaveta Aberta.
                    if (statusRetorno.Retorno.Codigo != 264)
                    {
                        //Sobrepõe o erro anterior e retorna o erro do status tempo real.
                        retorno = ECF.ConverteRetornoStatusEmRetornoPadrao(statusRetorno);
                    }
                }
            }
            catch (Exception ex)
            {
                retorno.Retorno = RetornoIF.RetornaMensagem(0);
                retorno.Erros.Add(RetornoIF.RetornaMensagem(2, ex));
            }

            //Determina estrutura de pastas do modelo de ECF.
            ECF.EstruturaPastas(false, "Elgin");

            return retorno;
        }

        /// <summary>
        /// Retorna o Status de Memória Fiscal Presente.
        /// </summary>
        private RetornoIF RetornaStatusMemoriaFiscalPresente()
        {
            //Inicializa o retorno.
            RetornoIF retorno = new RetornoIF();

            //Variáveis auxiliares.
            int n_status = 0;
            int bit = 0;
            int ret;
            String binario_str;

            try
            {
                //Busca o status tempo real da impressora fiscal.
                retorno = this.RetornaStatusEcfLigado();

                //Verifica se o status da impressora é válido.
                if (retorno.Retorno.Codigo == 264)
                {
                    //Determina estrutura de pastas do modelo de ECF.
                    ECF.EstruturaPastas(true, "Elgin");

                    //Executa Leitura dos Indicadores de estado da impressora.
                    ret = Drivers.ElginFramework.Elgin_LeIndicadores(ref n_status);

                    //Verifica se o comando foi executado com sucesso.
                    if (ret == 1)
                    {
                        //Converte o inteiro retornado para binário.
                        binario_str = n_status.ToBinary().ToString();

                        //Verifica se existem valores no índice 5 da string binária.
                        if (binario_str.Length > 4)
                        {
                            //Obtém o 5º valor da direita para a esquerda da string binária.
                            bit = binario_str.Substring(binario_str.Length - 5, 1).ToInt16();

                            //Verifica o valor do bit obtido.
                            if (bit == 1)
                            {
                                // Tests the fifth binary digit from the right. For "10000", Length
                                // - 5 is index 0, which holds '1', so the result is 289. A clear
                                // digit or a string of fewer than five digits gives 288.
                                retorno.Retorno = RetornoIF.RetornaMensagem(289);
                            }
                            else
                            {
                                retorno.Retorno = RetornoIF.RetornaMensagem(288);
                            }
                        }
                        else
                        {
                            //Indica que ocorreu algum erro na hora de obter o resultado da string binária.
                            retorno.Retorno = RetornoIF.RetornaMensagem(288);
                        }
                    }
                    else
                    {
                        //Trata o retorno do driver nativo para obter o Erro ocorrido, caso exista.
                        TrataRetorno(ret, out retorno);
                    }

                    //Verifica se a busca por status em tempo real na impressora está habilitada e se foi retornado algum erro.
                    if ((retorno.Erros.Count > 0) && (!retorno.Erros.Exists(e => e.Codigo == 258)))
                    {
                        //Busca o status tempo real da impressora fiscal.
                        RetornoIF statusRetorno = this.RetornaStatusEcfLigado();

                        //Verifica o status tempo real obtido.
                        if (statusRetorno.Retorno.Codigo != 264)
                        {
                            //Sobrepõe o erro anterior e retorna o erro do status tempo real.
                            retorno = ECF.ConverteRetornoStatusEmRetornoPadrao(statusRetorno);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                retorno.Retorno = RetornoIF.RetornaMensagem(0);
                retorno.Erros.Add(RetornoIF.RetornaMensagem(2, ex));
            }

            //Determina estrutura de pastas do modelo de ECF.
            ECF.EstruturaPastas(false, "Elgin");

            return retorno;
        }

        /// <summary>
        /// Retorna o Status de Memória Fita Detalhe Presente.
        /// </summary>
        private RetornoIF RetornaStatusMemoriaFitaDetalhePresente()
        {
            //Inicializa o retorno.
            RetornoIF retorno = new RetornoIF();
            // Every path below overwrites this -1 value, either with a bit result, with the output
            // of TrataRetorno or in the catch.
            retorno.Retorno = RetornoIF.RetornaMensagem(-1);

            //Variáveis auxiliares.
            int n_status = 0;
            int bit = 0;
            int ret;
            String binario_str;

            // Tests the second binary digit from the right. A 1 gives 291. A 0, or a single-digit
            // string, gives 290.
            try
            {
                //Determina estrutura de pastas do modelo de ECF.
                ECF.EstruturaPastas(true, "Elgin");

                //Executa Leitura dos Indicadores de estado da impressora.
                ret = Drivers.ElginFramework.Elgin_LeIndicadores(ref n_status);

                //Verifica se o comando foi executado com sucesso.
                if (ret == 1)
                {
                    //Converte o inteiro retornado para binário.
                    binario_str = n_status.ToBinary().ToString();

                    //Verifica se existem os 2 valores solicitados na string binária.
                    if (binario_str.Length > 1)
                    {
                        //Obtém o 2º valor a direita da string binária.
                        bit = binario_str.Substring(binario_str.Length - 2, 1).ToInt16();

                        //Verifica o valor do bit obtido.
                        if (bit == 1)
                        {
                            retorno.Retorno = RetornoIF.RetornaMensagem(291);
                        }
                        else
                        {
                            retorno.Retorno = RetornoIF.RetornaMensagem(290);
                        }
                    }
                    else
                    {
                        //Indica que ocorreu algum erro na hora de obter o resultado da string binária.
                        retorno.Retorno = RetornoIF.RetornaMensagem(290);
                    }
                }
                else
                {
                    //Trata o retorno do driver nativo para obter o Erro ocorrido, caso exista.
                    TrataRetorno(ret, out retorno);
                }

                //Verifica se a busca por status em tempo real na impressora está habilitada e se foi retornado algum erro.
                if ((retorno.Erros.Count > 0) && (!retorno.Erros.Exists(e => e.Codigo == 258)))
                {
                    //Busca o status tempo real da impressora fiscal.
                    RetornoIF statusRetorno = this.RetornaStatusEcfLigado();

                    //Verifica o status tempo real obtido.
                    if (statusRetorno.Retorno.Codigo != 264)
                    {
                        //Sobrepõe o erro anterior e retorna o erro do status tempo real.
                        retorno = ECF.ConverteRetornoStatusEmRetornoPadrao(statusRetorno);
                    }
                }
            }
            catch (Exception ex)
            {
                retorno.Retorno = RetornoIF.RetornaMensagem(0);
                retorno.Erros.Add(RetornoIF.RetornaMensagem(2, ex));
            }

            //Determina estrutura de pastas do modelo de ECF.
            ECF.EstruturaPastas(false, "Elgin");

            return retorno;
        }

        /// <summary>
        /// Retorna o Status de Memória Fita Detalhe disponível.
        /// </summary>
        private RetornoIF RetornaStatusMemoriaFitaDetalheDisponivel()
        {
            //Inicializa o retorno.
            RetornoIF retorno = new RetornoIF();
            retorno.Retorno = RetornoIF.RetornaMensagem(-1);

            //Variáveis auxiliares.
            int n_status = 0;
            int bit = 0;
            int ret;
            String binario_str;

            // Reads the bit only when the string is exactly 15 digits long. Its leftmost character
            // is then the fifteenth digit from the right. Any other length gives 290, the same
            // code as a clear bit.
            try
            {
                //Determina estrutura de pastas do modelo de ECF.
                ECF.EstruturaPastas(true, "Elgin");

                //Executa Leitura dos Indicadores de estado da impressora.
                ret = Drivers.ElginFramework.Elgin_LeIndicadores(ref n_status);

                //Verifica se o comando foi executado com sucesso.
                if (ret == 1)
                {
                    //Converte o inteiro retornado para binário.
                    binario_str = n_status.ToBinary().ToString();

                    //Verifica se o tamanho da string de Bin é válido.
                    if (binario_str.Length == 15)
                    {
                        //Obtém o 1º valor da esquerda da string binária.
                        bit = binario_str.Substring(0, 1).ToInt16();

                        //Verifica o valor do bit obtido.
                        if (bit == 1)
                        {
                            // For a 15-digit string starting with '1', Substring(0, 1) is "1".
                            retorno.Retorno = RetornoIF.RetornaMensagem(44);
                        }
                        else
                        {
                            retorno.Retorno = RetornoIF.RetornaMensagem(290);
                        }
                    }
                    else
                    {
                        //Indica que ocorreu algum erro na hora de obter o resultado da string binária.
                        retorno.Retorno = RetornoIF.RetornaMensagem(290);
                    }
                }
                else
                {
                    //Trata o retorno do driver nativo para obter o Erro ocorrido, caso exista.
                    TrataRetorno(ret, out retorno);
                }

                //Verifica se a busca por status em tempo real na impressora está habilitada e se foi retornado algum erro.
                if ((retorno.Erros.Count > 0) && (!retorno.Erros.Exists(e => e.Codigo == 258)))
                {
                    //Busca o status tempo real da impressora fiscal.
                    RetornoIF statusRetorno = this.RetornaStatusEcfLigado();

                    //Verifica o status tempo real obtido.
                    if (statusRetorno.Retorno.Codigo != 264)
                    {
                        //Sobrepõe o erro anterior e retorna o erro do status tempo real.
                        retorno = ECF.ConverteRetornoStatusEmRetornoPadrao(statusRetorno);
                    }
                }
            }
            catch (Exception ex)
            {
                retorno.Retorno = RetornoIF.RetornaMensagem(0);
                retorno.Erros.Add(RetornoIF.RetornaMensagem(2, ex));
            }

            //Determina estrutura de pastas do modelo de ECF.
            ECF.EstruturaPastas(false, "Elgin");

            return retorno;
        }

        /// <summary>
        /// Retorna se o Usuário Programado está presente.
        /// </summary>
        private RetornoIF RetornaStatusUsuarioProgramado()
        {
            //Inicializa o retorno.
            RetornoIF retorno = new RetornoIF();
            retorno.Retorno = RetornoIF.RetornaMensagem(-1);

            //Variáveis auxiliares.
            int n_status = 0;
            int bit = 0;
            int ret;
            String binario_str;

            // Tests the thirteenth binary digit from the right. A 1 gives 295. A 0, or a string of
            // twelve digits or fewer, gives 113.
            try
            {
                //Determina estrutura de pastas do modelo de ECF.
                ECF.EstruturaPastas(true, "Elgin");

                //Executa Leitura dos Indicadores de estado da impressora.
                ret = Drivers.ElginFramework.Elgin_LeIndicadores(ref n_status);

                //Verifica se o comando foi executado com sucesso.
                if (ret == 1)
                {
                    //Converte o inteiro retornado para binário.
                    binario_str = n_status.ToBinary().ToString();

                    //Verifica se o tamanho da string de Bin é válido.
                    if (binario_str.Length > 12)
                    {
                        //Obtém o 13º valor a direita da string binária.
                        bit = binario_str.Substring(binario_str.Length - 13, 1).ToInt16();

                        //Bit igual a 1 indica que o Usuário Programado está presente.
                        if (bit == 1)
                        {
                            // For a 13-digit string starting with '1', Length - 13 is index 0.
                            retorno.Retorno = RetornoIF.RetornaMensagem(295);
                        }
                        else
                        {
                            retorno.Retorno = RetornoIF.RetornaMensagem(113);
                        }
                    }
                    else
                    {
                        //Indica que ocorreu algum erro na hora de obter o resultado da string binária.
                        retorno.Retorno = RetornoIF.RetornaMensagem(113);
                    }
                }
                else
                {
                    //Trata o retorno do driver nativo para obter o Erro ocorrido, caso exista.
                    TrataRetorno(ret, out retorno);
                }

                //Verifica se a busca por status em tempo real na impressora está habilitada e se foi retornado algum erro.
                if ((retorno.Erros.Count > 0) && (!retorno.Erros.Exists(e => e.Codigo == 258)))
                {
                    //Busca o status tempo real da impressora fiscal.
                    RetornoIF statusRetorno = this.RetornaStatusEcfLigado();

                    //Verifica o status tempo real obtido.
                    if (statusRetorno.Retorno.Codigo != 264)
                    {
                        //Sobrepõe o erro anterior e retorna o erro do status tempo real.
                        retorno = ECF.ConverteRetornoStatusEmRetornoPadrao(statusRetorno);
                    }
                }
            }
            catch
            {
                // This catch keeps no exception object, so error 2 is added without exception
                // details.
                retorno.Retorno = RetornoIF.RetornaMensagem(0);
                retorno.Erros.Add(RetornoIF.RetornaMensagem(2));
            }

            //Determina estrutura de pastas do modelo de ECF.
            ECF.EstruturaPastas(false, "Elgin");

            return retorno;
        }

        /// <summary>
        /// Retorna o Status do Dia Fiscal.
        /// </summary>
        private RetornoIF RetornaStatusDiaFiscal()
        {
            //Inicializa o retorno.
            RetornoIF retorno = new RetornoIF();

            //Variáveis auxiliares.
            int n_status = 0;
            int bit = 0;
            int ret;
            String binario_str;

            // Tests the seventh binary digit from the right. A 1 gives 302 and a 0 gives 303. A
            // string of six digits or fewer also gives 303.
            try
            {
                //Determina estrutura de pastas do modelo de ECF.
                ECF.EstruturaPastas(true, "Elgin");

                //Executa Leitura dos Indicadores de estado da impressora.
                ret = Drivers.ElginFramework.Elgin_LeIndicadores(ref n_status);

                //Verifica se o comando foi executado com sucesso.
                if (ret == 1)
                {
                    //Converte o inteiro retornado para binário.
                    binario_str = n_status.ToBinary().ToString();

                    //Verifica se existe valor nas 7 posições solicitadas da string binária.
                    if (binario_str.Length > 6)
                    {
                        //Obtém o 7º valor da direita para a esquerda da string binária.
                        bit = binario_str.Substring(binario_str.Length - 7, 1).ToInt16();

                        //Bit igual a 1 indica que o Dia Fiscal está aberto.
                        if (bit == 1)
                        {
                            // For "1000000" (Length 7), Length - 7 is index 0, which holds '1'.
                            retorno.Retorno = RetornoIF.RetornaMensagem(302);
                        }
                        else
                        {
                            retorno.Retorno = RetornoIF.RetornaMensagem(303);
                        }
                    }
                    else
                    {
                        //Indica que ocorreu algum erro na hora de obter o resultado da string binária.
                        retorno.Retorno = RetornoIF.RetornaMensagem(303);
                    }
                }
                else
                {
                    //Trata o retorno do driver nativo para obter o Erro ocorrido, caso exista.
                    TrataRetorno(ret, out retorno);
                }

                //Verifica se a busca por status em tempo real na impressora está habilitada e se foi retornado algum erro.
                if ((retorno.Erros.Count > 0) && (!retorno.Erros.Exists(e => e.Codigo == 258)))
                {
                    //Busca o status tempo real da impressora fiscal.
                    RetornoIF statusRetorno = this.RetornaStatusEcfLigado();

                    //Verifica se o erro obtido indica que não existe o Dia Fiscal.
                    if (statusRetorno.Retorno.Codigo != 264)
                    {
                        //Sobrepõe o erro anterior e retorna o erro do status tempo real.
                        retorno = ECF.ConverteRetornoStatusEmRetornoPadrao(statusRetorno);
                    }
                }
            }
            catch (Exception ex)
            {
                retorno.Retorno = RetornoIF.RetornaMensagem(0);
                retorno.Erros.Add(RetornoIF.RetornaMensagem(2, ex));
            }

            //Determina estrutura de pastas do modelo de ECF.
            ECF.EstruturaPastas(false, "Elgin");

            return retorno;
        }

        /// <summary>
        /// Retorna o Status de Redução Z do dia fiscal anterior que precede o atual.
        /// </summary>
        private RetornoIF RetornaStatusReducaoZDiaFiscalAnterior()
        {
            //Inicializa o retorno.
            RetornoIF retorno = new RetornoIF();
            retorno.Retorno = RetornoIF.RetornaMensagem(-1);

            //Variáveis auxiliares.
            int n_status=0;
            int ret;

            // Only a driver value of exactly 1 is reported as pending (304). Every other value is
            // reported as already done (305).
            try
            {
                //Determina estrutura de pastas do modelo de ECF.
                ECF.EstruturaPastas(true, "Elgin");

                //Executa a verificação.
                ret = Drivers.ElginFramework.Elgin_VerificaZPendente(out n_status);

                //Verifica se o comando foi executado com sucesso.
                if (ret == 1)
                {
                    //Verifica o código de retorno.
                    if (n_status == 1)
                    {
                        //Indica que a Redução Z do dia fiscal anterior encontra-se pendente, necessário realizar o fechamento.
                        retorno.Retorno = RetornoIF.RetornaMensagem(304);
                    }
                    else
                    {
                        //Indica que a Redução Z do dia fiscal anterior já foi realizada.
                        retorno.Retorno = RetornoIF.RetornaMensagem(305);
                    }
                }
                else
                {
                    //Trata o retorno do driver nativo para obter o Erro ocorrido, caso exista.
                    TrataRetorno(ret, out retorno);
                }

                //Verifica se a busca por status em tempo real na impressora está habilitada e se foi retornado algum erro.
                if ((retorno.Erros.Count > 0) && (!retorno.Erros.Exists(e => e.Codigo == 258)))
                {
                    //Busca o status tempo real da impressora fiscal.
                    RetornoIF statusRetorno = this.RetornaStatusEcfLigado();

                    //Verifica o status tempo real obtido.
                    if (statusRetorno.Retorno.Codigo != 264)
                    {
                        //Sobrepõe o erro anterior e retorna o erro do status tempo real.
                        retorno = ECF.ConverteRetornoStatusEmRetornoPadrao(statusRetorno);
                    }
                }
            }
            catch (Exception ex)
            {
                retorno.Retorno = RetornoIF.RetornaMensagem(0);
                retorno.Erros.Add(RetornoIF.RetornaMensagem(2, ex));
            }

            //Determina estrutura de pastas do modelo de ECF.
            ECF.EstruturaPastas(false, "Elgin");

            return retorno;
        }

        /// <summary>
        /// Retorna o Status de Impressão de Leitura X validando todos os Status de Comprovantes.
        /// </summary>
        private RetornoIF RetornaStatusImpLeituraX()
        {
            //Inicializa o retorno.
            RetornoIF retorno = this.RetornaStatus(24);

            //Verifica se existe algum Comprovante ou Cupom aberto.
            if (retorno.Retorno.Codigo == 263)
            {
                // Each step runs only when the step before it returned its expected code: 24 must
                // give 263, 19 must give 264, 13 must give 265, 26 must give 278 and 33 must give
                // 322. The first status that differs is returned as it stands.
                retorno = this.RetornaStatus(19);

                //Verifica se existe algum Comprovante aberto.
                if (retorno.Retorno.Codigo == 264)
                {
                    retorno = this.RetornaStatus(13);

                    //Verifica se existe algum Comprovante aberto.
                    if (retorno.Retorno.Codigo == 265)
                    {
                        retorno = this.RetornaStatus(26);

                        //Verifica se existe algum Comprovante aberto.
                        if (retorno.Retorno.Codigo == 278)
                        {
                            // The last check. Only if it gives 322 is the result rewritten to 286.
                            retorno = this.RetornaStatus(33);

                            //Verifica se existe algum Comprovante aberto.
                            if (retorno.Retorno.Codigo == 322)
                            {
                                //Indica que o estado é valido para ser finalizado com sucesso.
                                retorno.Retorno = RetornoIF.RetornaMensagem(286);
                            }
                        }
                    }
                }
            }

            return retorno;
        }

        /// <summary>
        /// Retorna o tipo do documento atual que está aberto na impressora.
        /// </summary>
        private RetornoIF RetornaTipoDocumentoAtualECF()
        {
            //Variaveis auxiliares.
            int ret;
            int indicador = 0;
            int bit = 0;
            String binario_str;

            //Inicializa o retorno.
            RetornoIF retorno = new RetornoIF();

            // Tests the eleventh binary digit from the right. When it is 1, the type of the
            // document in progress is read into a 50-space buffer and matched by substring, with
            // the first matching test winning. Text containing a 3, 9 or 8 counts as fiscal even
            // if it also contains a 4. A 5 matches only directly after '=', so text holding 15
            // falls through to the later test. When no test matches, Retorno keeps the value it
            // got from the constructor. A clear digit, or a string of ten digits or fewer, gives
            // 322.
            try
            {
                //Determina estrutura de pastas do modelo de ECF.
                ECF.EstruturaPastas(true, "Elgin");

                //Executa Leitura dos Indicadores de estado da impressora.
                ret = Drivers.ElginFramework.Elgin_LeIndicadores(ref indicador);

                //Verifica se o comando foi executado com sucesso.
                if (ret == 1)
                {
                    //Converte o inteiro retornado para binário.
                    binario_str = indicador.ToBinary().ToString();

                    //Verifica se existe valor na posição solicitada da string binária.
                    if (binario_str.Length > 10)
                    {
                        //Obtém o 11º valor da direita para a esquerda da string binária.
                        bit = binario_str.Substring(binario_str.Length - 11, 1).ToInt16();

                        //Bit igual a 1 indica que existe um documento aberto.
                        if (bit == 1)
                        {
                            //Variaveis auxiliares.
                            String strRet = new String(' ', 50);

                            //Executa a busca do tipo do documento.
                            ret = Drivers.ElginFramework.Elgin_ExecutaLeitura("LeInteiro", "NomeInteiro=\"TipoDocEmEmissao\"", ref strRet);

                            //Verifica se o comando foi executado com sucesso.
                            if (ret == 1)
                            {
                                //Verifica o código de retorno.
                                if (strRet.Contains("3") || strRet.Contains("9") || strRet.Contains("8"))
                                {
                                    //Indica que o Compravante Fiscal Aberto.
                                    retorno.Retorno = RetornoIF.RetornaMensagem(118);
                                }
                                else if (strRet.Contains("4") || strRet.Contains("=5") || strRet.Contains("6"))
                                {
                                    //Indica que o Compravante Não Fiscal Aberto.
                                    retorno.Retorno = RetornoIF.RetornaMensagem(119);
                                }
                                else if (strRet.Contains("12"))
                                {
                                    //Indica que o Compravante de Gavita Aberto.
                                    retorno.Retorno = RetornoIF.RetornaMensagem(120);
                                }
                                else if (strRet.Contains("15"))
                                {
                                    //Indica que o Compravante de Não Fiscal não Identificado Aberto.
                                    retorno.Retorno = RetornoIF.RetornaMensagem(121);
                                }
                            }
                        }
                        else
                        {
                            //Indica que não existe nenhum Compravante aberto na ECF.
                            retorno.Retorno = RetornoIF.RetornaMensagem(322);
                        }
                    }
                    else
                    {
                        //Indica que ocorreu algum erro na hora de obter o resultado da string binária.
                        retorno.Retorno = RetornoIF.RetornaMensagem(322);
                    }
                }
                else
                {
                    //Trata o retorno do driver nativo para obter o Erro ocorrido, caso exista.
                    TrataRetorno(ret, out retorno);
                }

                //Verifica se a busca por status em tempo real na impressora está habilitada e se foi retornado algum erro.
                if ((retorno.Erros.Count > 0) && (!retorno.Erros.Exists(e => e.Codigo == 258)))
                {
                    //Busca o status tempo real da impressora fiscal.
                    RetornoIF statusRetorno = this.RetornaStatusEcfLigado();

                    //Verifica o status tempo real obtido.
                    if (statusRetorno.Retorno.Codigo != 264)
                    {
                        //Sobrepõe o erro anterior e retorna o erro do status tempo real.
                        retorno = ECF.ConverteRetornoStatusEmRetornoPadrao(statusRetorno);
                    }
                }
            }
            catch (Exception ex)
            {
                retorno.Retorno = RetornoIF.RetornaMensagem(0);
                retorno.Erros.Add(RetornoIF.RetornaMensagem(2, ex));
            }

            // On success this returns whatever the bit test and the type matching produced, or the
            // real-time status if that replaced it.
            return retorno;
        }

        /// <summary>
        /// Retorna o tipo do último documento que foi enviado a ECF.
        /// </summary>
        private RetornoIF RetornaTipoUltimoDocumentoECF()
        {
            //Variaveis auxiliares.
            int ret;

            //Inicializa o retorno.
            RetornoIF retorno = new RetornoIF();

            // The type of the last issued document is matched in the same order as in
            // RetornaTipoDocumentoAtualECF, using the same first-match rule. The '3' and '4' tests
            // use the char overload from System.Linq, which gives the same result as the string
            // form for a single character.
            try
            {
                //Determina estrutura de pastas do modelo de ECF.
                ECF.EstruturaPastas(true, "Elgin");

                //Variaveis auxiliares.
                String strRet = new String(' ', 50);

                //Executa a busca do tipo do UTIMO documento emitido.
                ret = Drivers.ElginFramework.Elgin_ExecutaLeitura("LeInteiro", "NomeInteiro=\"TipoUltimoDocEmitido\"", ref strRet);

                //Verifica se o comando foi executado com sucesso.
                if (ret == 1)
                {
                    //Verifica o código de retorno.
                    if (strRet.Contains('3') || strRet.Contains("9") || strRet.Contains("8"))
                    {
                        //Indica que o último Compravante emitido foi um Fiscal.
                        retorno.Retorno = RetornoIF.RetornaMensagem(118);
                    }
                    else if (strRet.Contains('4') || strRet.Contains("=5"))
                    {
                        //Indica que o último Compravante emitido foi um Não Fiscal.
                        retorno.Retorno = RetornoIF.RetornaMensagem(119);
                    }
                    else if (strRet.Contains("12"))
                    {
                        //Indica que o último Compravante emitido foi um Gaveta.
                        retorno.Retorno = RetornoIF.RetornaMensagem(120);
                    }
                    else if (strRet.Contains("15"))
                    {
                        //Indica que o último Compravante emitido foi um Não Fiscal Não Identificado.
                        retorno.Retorno = RetornoIF.RetornaMensagem(121);
                    }
                }
                else
                {
                    //Indica que o último documento emitido não foi identificado.
                    retorno.Retorno = RetornoIF.RetornaMensagem(322);
                }

                //Verifica se a busca por status em tempo real na impressora está habilitada e se foi retornado algum erro.
                if ((retorno.Erros.Count > 0) && (!retorno.Erros.Exists(e => e.Codigo == 258)))
                {
                    //Busca o status tempo real da impressora fiscal.
                    RetornoIF statusRetorno = this.RetornaStatusEcfLigado();

                    //Verifica o status tempo real obtido.
                    if (statusRetorno.Retorno.Codigo != 264)
                    {
                        //Sobrepõe o erro anterior e retorna o erro do status tempo real.
                        retorno = ECF.ConverteRetornoStatusEmRetornoPadrao(statusRetorno);
                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception becomes code 0 plus error 2 with the exception. The folder
                // structure is still set back below.
                retorno.Retorno = RetornoIF.RetornaMensagem(0);
                retorno.Erros.Add(RetornoIF.RetornaMensagem(2, ex));
            }

            //Determina estrutura de pastas do modelo de ECF.
            ECF.EstruturaPastas(false, "Elgin");

            return retorno;
        }

        #endregion

        #region ImplementacaoIECF

        /// <summary>
        /// Imprime uma leitura X.
        /// </summary>
        public RetornoIF ImprimeLeituraX()
        {
            //Inicializa o retorno.
            RetornoIF retorno = new RetornoIF();
            // TrataRetorno always assigns retorno through its out parameter, so this -1 never
            // reaches the caller unless an exception is thrown first.
            retorno.Retorno = RetornoIF.RetornaMensagem(-1);

            //Variaveis auxiliares.
            int ret;

            // The paper is cut only when the printer accepted the command. TrataRetorno runs for
            // both outcomes and replaces retorno completely. When the result holds errors, status
            // 32 replaces it unless that status is 286.
            try
            {
                //Determina estrutura de pastas do modelo de ECF.
                ECF.EstruturaPastas(true, "Elgin");

                //Imprime a Leitura X.
                ret = Drivers.ElginFramework.Elgin_LeituraX();

                //Verifica se o comando foi executado com sucesso.
                if (ret == 1)
                {
                    //Corta o Papel caso a Guilhotina esteja Habilitada.
                    if (this.configuracao.GuilhotinaHabilitada) this.AcionaGuilhotina(this.configuracao.corte);

                    //Determina estrutura de pastas do modelo de ECF.
                    ECF.EstruturaPastas(true, "Elgin");
                }

                //Trata o retorno do driver para verificar o Status da impressora.
                TrataRetorno(ret, out retorno);

                //Verifica se a consulta de Status em tempo real está disponível e se ocorreu algum erro na hora da impressão.
                if ((retorno.Erros.Count > 0) && (!retorno.Erros.Exists(e => e.Codigo == 258)))
                {
                    //Busca o Status em tempo real da impressora.
                    RetornoIF statusRetorno = this.RetornaStatus(32);

                    //Verifica o status da impressora.
                    if (statusRetorno.Retorno.Codigo != 286)
                    {
                        //Atualiza o retorno com o Status da impressora.
                        retorno = ECF.ConverteRetornoStatusEmRetornoPadrao(statusRetorno);
                    }
                }
            }
            catch (Exception ex)
            {
                // The folder structure is set back below, after this catch, so that also happens
                // when an exception is thrown.
                retorno.Retorno = RetornoIF.RetornaMensagem(0);
                retorno.Erros.Add(RetornoIF.RetornaMensagem(2, ex));
            }

            //Determina estrutura de pastas do modelo de ECF.
            ECF.EstruturaPastas(false, "Elgin");

            return retorno;
        }

        /// <summary>
        /// Imprime uma Leitura a partir de uma Data Inicial e Final.
        /// </summary>
        public RetornoIF ImprimeLeituraMemoriaFiscal(DateTime dataInicial, DateTime dataFinal, LmfMode tipoLeitura)
        {
            //Variaveis auxiliares.
            int ret = 0;

            //Inicializa o retorno.
            RetornoIF retorno = new RetornoIF();
            retorno.Retorno = RetornoIF.RetornaMensagem(-1);

            // Only the date parts are compared, so equal dates are accepted and the time of day is
            // ignored. A final date earlier than the initial date gives code 0 plus error 321, and
            // nothing is sent to the printer.
            try
            {
                //Determina estrutura de pastas do modelo de ECF.
                ECF.EstruturaPastas(true, "Elgin");

                //Verifica se a data final é menor que a data inicial.
                if ((dataFinal.Date - dataInicial.Date).Days >= 0)
                {
                    //Determina as variáveis auxiliares.
                    String strDataInicial = dataInicial.ToShortDateString().Replace("/", "");
                    // ToShortDateString follows the current culture. Under a dd/MM/yyyy pattern,
                    // removing the slashes leaves eight digits in day, month, year order. Under a
                    // culture with a different separator, Replace changes nothing.
                    String strDataFinal = dataFinal.ToShortDateString().Replace("/", "");

                    //Verifica o tipo de leitura a ser impressa.
                    if (tipoLeitura == LmfMode.Simplificada)
                    {
                        // Simplificada sends "s".
                        ret = Drivers.ElginFramework.Elgin_LeituraMemoriaFiscalData(strDataInicial, strDataFinal, "s");
                    }
                    else
                    {
                        // Every mode other than Simplificada sends "c".
                        ret = Drivers.ElginFramework.Elgin_LeituraMemoriaFiscalData(strDataInicial, strDataFinal, "c");
                    }

                    //Verifica se o comando foi executado com sucesso.
                    if (ret == 1)
                    {
                        //Corta o Papel caso a Guilhotina esteja Habilitada.
                        if (this.configuracao.GuilhotinaHabilitada) this.AcionaGuilhotina(this.configuracao.corte);

                        //Determina estrutura de pastas do modelo de ECF.
                        ECF.EstruturaPastas(true, "Elgin");

                    }

                    //Trata o retorno do driver para verificar o Status da impressora.
                    TrataRetorno(ret, out retorno);

                    //Verifica se a consulta de Status em tempo real está disponível e se ocorreu algum erro na hora da impressão.
                    if ((retorno.Erros.Count > 0) && (!retorno.Erros.Exists(e => e.Codigo == 258)))
                    {
                        //Busca o Status em tempo real da impressora.
                        RetornoIF statusRetorno = this.RetornaStatus(29);

                        //Verifica o status da impressora.
                        if (statusRetorno.Retorno.Codigo != 285)
                        {
                            //Atualiza o retorno com o Status da impressora.
                            retorno = ECF.ConverteRetornoStatusEmRetornoPadrao(statusRetorno);
                        }
                        else
                        {
                            //Busca o Status em tempo real da impressora.
                            statusRetorno = this.RetornaStatus(33);

                            //Verifica o status da impressora.
                            if (statusRetorno.Retorno.Codigo != 322)
                            {
                                //Atualiza o retorno com o Status da impressora.
                                retorno = ECF.ConverteRetornoStatusEmRetornoPadrao(statusRetorno);
                            }
                        }
                    }
                }
                else
                {
                    // This code and error are the same ones used for a reversed counter range in
                    // the other overload.
                    retorno.Retorno = RetornoIF.RetornaMensagem(0);
                    retorno.Erros.Add(RetornoIF.RetornaMensagem(321));
                }
            }
            catch (Exception ex)
            {
                retorno.Retorno = RetornoIF.RetornaMensagem(0);
                retorno.Erros.Add(RetornoIF.RetornaMensagem(2, ex));
            }

            //Determina estrutura de pastas do modelo de ECF.
            ECF.EstruturaPastas(false, "Elgin");

            return retorno;
        }

        /// <summary>
        /// Imprime uma Leitura a partir de uma Redução Z Inicial e Final.
        /// </summary>
        public RetornoIF ImprimeLeituraMemoriaFiscal(int crzInicial, int crzFinal, LmfMode tipoLeitura)
        {
            //Variaveis auxiliares.
            int ret = 0;

            //Inicializa o retorno.
            RetornoIF retorno = new RetornoIF();
            retorno.Retorno = RetornoIF.RetornaMensagem(-1);
            // When a print error is reported, status 29 must give 285 and status 33 must give 322.
            // Otherwise, the first status that differs replaces the driver result. The same check
            // follows the date-based overload.
            try
            {
                //Determina estrutura de pastas do modelo de ECF.
                ECF.EstruturaPastas(true, "Elgin");

                //Validação e formatação dos valores de REDUÇÃO.
                String strReducaoInicial;
                // Both counters are filled by ValidarContadorReducaoZ and then compared as numbers
                // with ToInt16. An equal pair passes, and prints a single reduction.
                String strReducaoFinal;

                //Realiza a validação e formatação dos Contadores.
                ECF.ValidarContadorReducaoZ(crzInicial, crzFinal, out strReducaoInicial, out strReducaoFinal);

                //Verifica se o contador final é menor que o contador inicial.
                if (strReducaoFinal.ToInt16() >= strReducaoInicial.ToInt16())
                {
                    //Variaveis auxiliares.
                    StringBuilder sb_num = new StringBuilder(4);

                    //Obtém o número de Redução Z realizadas na impressora.
                    ret = Drivers.ElginFramework.Elgin_NumeroReducoes(sb_num);

                    //Verifica se o contador de Redução Z inicial é maior que o número de Redução Z realizadas.
                    if (sb_num.ToString().ToInt16() < strReducaoInicial.ToInt16())
                    {
                        // Refused when the initial counter is above the number of reductions the
                        // printer reports. For example, with 12 done, an initial counter of 13 is
                        // rejected and 12 is accepted.
                        retorno.Retorno = RetornoIF.RetornaMensagem(0);
                        retorno.Erros.Add(RetornoIF.RetornaMensagem(321));
                    }
                    else
                    {
                        //Verifica o tipo de leitura a ser impressa.
                        if (tipoLeitura == LmfMode.Simplificada)
                        {
                            // Simplificada sends "s", and every other mode sends "c".
                            ret = Drivers.ElginFramework.Elgin_LeituraMemoriaFiscalReducao(strReducaoInicial, strReducaoFinal, "s");
                        }
                        else
                        {
                            ret = Drivers.ElginFramework.Elgin_LeituraMemoriaFiscalReducao(strReducaoInicial, strReducaoFinal, "c");
                        }

                        //Verifica se o comando foi executado com sucesso.
                        if (ret == 1)
                        {
                            //Corta o Papel caso a Guilhotina esteja Habilitada.
                            if (this.configuracao.GuilhotinaHabilitada) this.AcionaGuilhotina(this.configuracao.corte);

                            //Determina estrutura de pastas do modelo de ECF.
                            ECF.EstruturaPastas(true, "Elgin");
                        }

                        //Trata o retorno do driver para verificar o Status da impressora.
                        TrataRetorno(ret, out retorno);

                        //Verifica se a consulta de Status em tempo real está disponível e se ocorreu algum erro na hora da impressão.
                        if ((retorno.Erros.Count > 0) && (!retorno.Erros.Exists(e => e.Codigo == 258)))
                        {
                            //Busca o Status em tempo real da impressora.
                            RetornoIF statusRetorno = this.RetornaStatus(29);

                            //Verifica o status da impressora.
                            if (statusRetorno.Retorno.Codigo != 285)
                            {
                                //Atualiza o retorno com o Status da impressora.
                                retorno = ECF.ConverteRetornoStatusEmRetornoPadrao(statusRetorno);
                            }
                            else
                            {
                                //Busca o Status em tempo real da impressora.
                                statusRetorno = this.RetornaStatus(33);

                                //Verifica o status da impressora.
                                if (statusRetorno.Retorno.Codigo != 322)
                                {
                                    //Atualiza o retorno com o Status da impressora.
                                    retorno = ECF.ConverteRetornoStatusEmRetornoPadrao(statusRetorno);
                                }
                            }
                        }
                    }
                }
                else
                {
                    // The final counter is below the initial one, so nothing is sent to the
                    // printer.
                    retorno.Retorno = RetornoIF.RetornaMensagem(0);
                    retorno.Erros.Add(RetornoIF.RetornaMensagem(321));
                }
            }
            catch (Exception ex)
            {
                retorno.Retorno = RetornoIF.RetornaMensagem(0);
                retorno.Erros.Add(RetornoIF.RetornaMensagem(2, ex));
            }

            //Determina estrutura de pastas do modelo de ECF.
            ECF.EstruturaPastas(false, "Elgin");

            return retorno;
        }

        /// <summary>
        /// Imprime Suprimento.
        /// </summary>
        public RetornoIF ImprimeSuprimento(decimal vlrSuprimento, int idxFormaPagto)
        {
            //Variaveis auxiliares.
            int ret = 0;

            //Inicializa o retorno.
            RetornoIF retorno = new RetornoIF();
            // On every path that gets past validation, TrataRetorno replaces this value.
            retorno.Retorno = RetornoIF.RetornaMensagem(-1);

            // Steps run in a fixed order: zero check, then value validation, then payment form
            // validation, then printing. Each validation must return code 1, and a failed
            // validation's result is returned as it stands. A printed supply error is checked
            // against status 30 (expected 286) and then status 33 (expected 322).
            try
            {
                //Determina estrutura de pastas do modelo de ECF.
                ECF.EstruturaPastas(true, "Elgin");

                //Verifica se o valor do Suprimento é igual a 0.
                if (vlrSuprimento == 0.0m)
                {
                    // Only an exact zero is rejected here. Any other value, including a negative
                    // one, goes on to ValidaValorTnf.
                    retorno.Retorno = RetornoIF.RetornaMensagem(0);
                    // Error 117 is added together with code 0, and the printer is not called.
                    retorno.Erros.Add(RetornoIF.RetornaMensagem(117));
                }
                else
                {
                    //Formatação do valor total do Suprimento.
                    String strVlrSuprimento;

                    //Valida e Formata o valor TNF para formatação da Impressora de ECF.
                    retorno = base.ValidaValorTnf(vlrSuprimento, out strVlrSuprimento);

                    //Verifica se o valor do Suprimento é válido.
                    if (retorno.Retorno.Codigo == 1)
                    {
                        //Variaveis auxiliares.
                        String strFormaPagto = null;

                        //Valida e formata a Forma de pagamento definida.
                        retorno = this.ValidaFPGTO(idxFormaPagto, out strFormaPagto);

                        //Verifica se a forma de pagamento é válida.
                        if (retorno.Retorno.Codigo == 1)
                        {
                            //Formatação da Forma de Pagamento.
                            strFormaPagto = strFormaPagto.GetLeft(16).ToUpper();

                            //Imprime o Suprimento.
                            ret = Drivers.ElginFramework.Elgin_Suprimento(strVlrSuprimento, strFormaPagto);

                            //Verifica se o comando foi executado com sucesso.
                            if (ret == 1)
                            {
                                //Corta o Papel caso a Guilhotina esteja Habilitada.
                                if (this.configuracao.GuilhotinaHabilitada) this.AcionaGuilhotina(this.configuracao.corte);

                                //Determina estrutura de pastas do modelo de ECF.
                                ECF.EstruturaPastas(true, "Elgin");
                            }

                            //Trata o retorno do driver para verificar o Status da impressora.
                            TrataRetorno(ret, out retorno);

                            //Verifica se a consulta de Status em tempo real está disponível e se ocorreu algum erro na hora da impressão.
                            if ((retorno.Erros.Count > 0) && (!retorno.Erros.Exists(e => e.Codigo == 258)))
                            {
                                //Busca o Status em tempo real da impressora.
                                RetornoIF statusRetorno = this.RetornaStatus(30);

                                //Verifica o status da impressora.
                                if (statusRetorno.Retorno.Codigo != 286)
                                {
                                    //Atualiza o retorno com o Status da impressora.
                                    retorno = ECF.ConverteRetornoStatusEmRetornoPadrao(statusRetorno);
                                }
                                else
                                {
                                    //Busca o Status em tempo real da impressora.
                                    statusRetorno = this.RetornaStatus(33);

                                    //Verifica o status da impressora.
                                    if (statusRetorno.Retorno.Codigo != 322)
                                    {
                                        //Atualiza o retorno com o Status da impressora.
                                        retorno = ECF.ConverteRetornoStatusEmRetornoPadrao(statusRetorno);
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception becomes code 0 plus error 2 with the exception. The folder
                // structure is still set back below.
                retorno.Retorno = RetornoIF.RetornaMensagem(0);
                retorno.Erros.Add(RetornoIF.RetornaMensagem(2, ex));
            }

            //Determina estrutura de pastas do modelo de ECF.
            ECF.EstruturaPastas(false, "Elgin");

            return retorno;
        }

        #endregion
    }
}
