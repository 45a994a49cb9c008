/*
 * Wraps calls to the Sweda fiscal printer driver (Convecf) for reversing and reprinting linked
 * non-fiscal receipts, opening the drawer, arming the paper cut, reading port settings and the
 * current COO, and generating per-day CAT52 records. Most methods follow one pattern: start a
 * RetornoIF with the "no return from ECF" status, call EstruturaPastas(true, "Sweda") before any
 * driver call, turn the driver's integer result into a RetornoIF through TrataRetorno, and call
 * EstruturaPastas(false, "Sweda") before returning. Exceptions are caught and reported as ERRO
 * with a TryCatchMsg entry, so callers get a RetornoIF instead of an exception. The simpler
 * EstornaCcd and AbreComunicacao overloads only delegate to the full versions.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Draberix.Automacao.ECF.Sweda.Drivers;
using Draberix.Framework.Core;
using Draberix.Framework.IO;

namespace Draberix.Automacao.ECF.Sweda
{
    public partial class SwedaEcf : ECF , IECF
    {
        #region MÉTODOS DE ATIVIDADE ESPECÍFICA

        /// <summary>
        /// Reverses the pending linked non-fiscal receipt in two driver steps: the reversal, then
        /// closing the receipt only if the reversal succeeded. Both the shorter overloads end up
        /// here with a null consumer.
        /// </summary>
        public RetornoIF EstornaCcd(int coo, ConsumidorIF consumidor)
        {
            RetornoIF retorno = new RetornoIF();
            // Preset so that a caller still gets a defined status if the driver is never reached.
            retorno.Retorno = RetornoIF.RetornaMensagem(RetornoIF.STATUS_ECF_SEM_RETORNO_ECF);
            int retDriver = 0;

            try
            {
                //estrutura de pastas
                EstruturaPastas(true, "Sweda");

                // Without a consumer the driver gets three empty strings for document, name and
                // address.
                if (consumidor == null)
                {
                    // estornando ccd com CCF informado sem consumidor
                     retDriver = Convecf.ECF_EstornoNaoFiscalVinculadoMFD("", "", "");
                     TrataRetorno(retDriver, out retorno);
                }
                else
                {
                    // estornando ccd com CCF informado e com consumidor
                    consumidor.CpfCnpj = StringFormatter.GetLeft(consumidor.CpfCnpj, 20);
                    consumidor.RazaoSocial = StringFormatter.GetLeft(consumidor.RazaoSocial, 30);
                    consumidor.Endereco = StringFormatter.GetLeft(consumidor.Endereco, 79);

                    
                    retDriver = Convecf.ECF_EstornoNaoFiscalVinculadoMFD(consumidor.CpfCnpj,
                                                                          consumidor.RazaoSocial,
                                                                          consumidor.Endereco);
                    TrataRetorno(retDriver, out retorno);
                }
                // caso o estorno tenha ocorrido com sucesso
                if (retorno.Retorno.Codigo == RetornoIF.SUCESSO)
                {
                    // Closing is skipped when the reversal failed, so the first failing step
                    // decides the result.
                    retDriver = Convecf.ECF_FechaComprovanteNaoFiscalVinculado();
                    TrataRetorno(retDriver, out retorno);
                }

                //se retornar que não tem Comprovante Pendente, retorna como se tivesse sucesso no estorno da CCD pq nao tinha comprovante pendente.
                if (retorno.Retorno.Codigo == RetornoIF.ERRO && retorno.Erros[0].Codigo == 2)
                {
                    retorno.Erros.RemoveRange(0, 1);
                    retorno.Erros.Add(RetornoIF.RetornaMensagem(RetornoIF.SUCESSO_ECF_SEM_CCD_PENDENTE));
                }

                retorno = ConverteRetornoStatusEmRetornoPadrao(retorno);

            }
            catch (Exception ex)
            {

                retorno.Retorno = RetornoIF.RetornaMensagem(RetornoIF.ERRO);
                retorno.Erros.Add(RetornoIF.RetornaMensagem(RetornoIF.TryCatchMsg, ex));
            }

            // Runs after the catch too, so the "Sweda" folder setup is undone even when the driver
            // call throws.
            EstruturaPastas(false, "Sweda");

            return retorno;

        }

        /// <summary>
        /// Equivalent to EstornaCcd(0, null).
        /// </summary>
        public RetornoIF EstornaCcd()
        {
            return EstornaCcd(0, null);
        }

        /// <summary>
        /// Both branches reach EstornaCcd(int, ConsumidorIF) with a null consumer. A zero coo takes
        /// the parameterless path, and any other coo is passed on.
        /// </summary>
        public RetornoIF EstornaCcd(int idFpgto, decimal vlrPgto, int coo)
        {
            RetornoIF retorno = new RetornoIF();

            try
            {
                if (coo == 0)
                {
                    retorno = EstornaCcd();
                }
                else
                {
                    retorno = EstornaCcd(coo, null);
                }

            }
            catch (Exception ex)
            {

                retorno.Retorno = RetornoIF.RetornaMensagem(RetornoIF.ERRO);
                retorno.Erros.Add(RetornoIF.RetornaMensagem(RetornoIF.TryCatchMsg, ex));
            }


            return retorno;
        }

        /// <summary>
        /// Branches on cooCF, but the non-zero branch passes cooCCD on. Both branches call the
        /// two-argument reversal with a null consumer.
        /// </summary>
        public RetornoIF EstornaCcd(int idxFpgto, decimal vlrFormaPagto, int cooCF, int cooCCD, ConsumidorIF consumidor)
        {

            RetornoIF retorno = new RetornoIF();

            try
            {

                if (cooCF == 0)
                {
                    retorno = EstornaCcd();
                }
                else
                {
                    retorno = EstornaCcd(cooCCD, null);
                }

            }
            catch (Exception ex)
            {

                retorno.Retorno = RetornoIF.RetornaMensagem(RetornoIF.ERRO);
                retorno.Erros.Add(RetornoIF.RetornaMensagem(RetornoIF.TryCatchMsg, ex));
            }


            return retorno;
        }

        /// <summary>
        /// Asks the driver for a second copy of the linked non-fiscal receipt.
        /// </summary>
        public RetornoIF ImprimeSegundaViaCcd()
        {
            RetornoIF retorno = new RetornoIF();
            retorno.Retorno = RetornoIF.RetornaMensagem(RetornoIF.STATUS_ECF_SEM_RETORNO_ECF);
            int retDriver = 0;

            try
            {
                //estrutura de pastas
                EstruturaPastas(true, "Sweda");

                // imprimindo segunda via
                retDriver = Convecf.ECF_SegundaViaNaoFiscalVinculadoMFD();
                TrataRetorno(retDriver, out retorno);

                // As in the reversal, a first error with code 2 gets the
                // ERRO_ECF_SEM_CCD_PARA_SEGUNDA_VIA message instead. Here the result stays an
                // error and no status conversion follows.
                if (retorno.Retorno.Codigo == RetornoIF.ERRO && retorno.Erros[0].Codigo == 2)
                {
                    retorno.Erros.RemoveRange(0, 1);
                    retorno.Erros.Add(RetornoIF.RetornaMensagem(RetornoIF.ERRO_ECF_SEM_CCD_PARA_SEGUNDA_VIA));
                }

            }
            catch (Exception ex)
            {

                retorno.Retorno = RetornoIF.RetornaMensagem(RetornoIF.ERRO);
                retorno.Erros.Add(RetornoIF.RetornaMensagem(RetornoIF.TryCatchMsg, ex));
            }

            EstruturaPastas(false, "Sweda");

            return retorno;

        }

        /// <summary>
        /// One driver call to fire the cash drawer, with its result passed through TrataRetorno.
        /// </summary>
        public RetornoIF AbreGaveta()
        {

            RetornoIF retorno = new RetornoIF();
            retorno.Retorno = RetornoIF.RetornaMensagem(RetornoIF.STATUS_ECF_SEM_RETORNO_ECF);
            int retDriver = 0;

            try
            {
                //estrutura de pastas
                EstruturaPastas(true, "Sweda");

                // Abrindo gaveta
                retDriver = Convecf.ECF_AcionaGaveta();
                TrataRetorno(retDriver, out retorno);

            }
            catch (Exception ex)
            {

                retorno.Retorno = RetornoIF.RetornaMensagem(RetornoIF.ERRO);
                retorno.Erros.Add(RetornoIF.RetornaMensagem(RetornoIF.TryCatchMsg, ex));
            }

            EstruturaPastas(false, "Sweda");

            return retorno;

        }

        public RetornoIF AcionaGuilhotina(CORTE_IF corte)
        {

            RetornoIF retorno = new RetornoIF();
            retorno.Retorno = RetornoIF.RetornaMensagem(RetornoIF.STATUS_ECF_SEM_RETORNO_ECF);
            int retCorteDriver = 0;

            try
            {
                //estrutura de pastas
                EstruturaPastas(true, "Sweda");

                // The driver is always called with 1, whatever value corte has.
                retCorteDriver = Convecf.ECF_AtivaDesativaCorteProximoMFD(1);

                //Trata o retorno do Driver
                TrataRetorno(retCorteDriver, out retorno);

            }
            catch (Exception ex)
            {

                retorno.Retorno = RetornoIF.RetornaMensagem(RetornoIF.ERRO);
                retorno.Erros.Add(RetornoIF.RetornaMensagem(RetornoIF.TryCatchMsg, ex));
            }

            EstruturaPastas(false, "Sweda");

            return retorno;

        }

        /// <summary>
        /// Delegates to the parameterless AbreComunicacao, so porta and velocidade play no part in
        /// opening.
        /// </summary>
        public RetornoIF AbreComunicacao(string porta, int velocidade)
        {
            return AbreComunicacao();
        }

        /// <summary>
        /// Opens communication, then reads back the port and baud rate. The out values stay "" and
        /// 0 when opening fails.
        /// </summary>
        public RetornoIF AbreComunicacao(out string porta, out int velocidade)
        {
            porta = "";
            velocidade = 0;

            RetornoIF retorno = new RetornoIF();

            retorno = AbreComunicacao();

            if (retorno.Retorno.Codigo == RetornoIF.SUCESSO)
            {
                //estrutura de pastas
                EstruturaPastas(true, "Sweda");

                System.Text.StringBuilder buffer = new StringBuilder();
                System.Text.StringBuilder bufferint = new StringBuilder();
                // The driver fills both builders as text: the first with the port number, the
                // second with the speed.
                Convecf.ECF_RetornaPortaVelocidade(buffer, bufferint);

                // "COM" is prefixed to the port number, so a buffer of "3" yields "COM3".
                porta = "COM" + buffer.ToString();
                velocidade = bufferint.ToString().ToInt32();



            }

            // Runs whether or not the port was opened, although the folder setup above runs only
            // on success.
            EstruturaPastas(false, "Sweda");

            return retorno;
        }

        #endregion

        #region MÉTODOS DE ATIVIDADE GERAL

        /// <summary>
        /// Points conversor.INI at the given directory, then has the driver generate CAT52 records
        /// for each day from inicio to final, inclusive. When inicio is later than final nothing
        /// runs, and the preset "no return" status is returned.
        /// </summary>
        public RetornoIF GerarArquivoNFPaulista(string diretorio, DateTime inicio, DateTime final)
        {
            RetornoIF retorno = new RetornoIF();
            retorno.Retorno = RetornoIF.RetornaMensagem(RetornoIF.STATUS_ECF_SEM_RETORNO_ECF);

            //estrutura de pastas
            EstruturaPastas(true, "Sweda");

            // CAMINHO ATUAL
            string caminhoatual = System.IO.Directory.GetCurrentDirectory();

            int retorno_driver = 0;


            try
            {
                //  Somente se inicio e fim são válidos
                if (inicio <= final)
                {
                    // lstValores armazenará linha a linha o conteúdo da configuração
                    List<string> lstValores = new List<string>();

                    // seta arquivo de configuracao
                    caminhoatual += @"\conversor.INI";

                    // Executa SOMENTE se existe o arquivo de configuração
                    if (System.IO.File.Exists(caminhoatual))
                    {

                        // Every line containing PATHMFD, in any case, is rewritten to "PathMFD="
                        // plus diretorio. The other lines are kept in order so the file can be
                        // rewritten unchanged apart from that path.
                        System.IO.StreamReader objReader = new System.IO.StreamReader(caminhoatual);

                        string valor;

                        // Lê Arquivo de Configuração, linha a linha.
                        while ((valor = objReader.ReadLine()) != null)
                        {
                            // Verifica se linha lida é referente ao path do MFD.
                            if (valor.ToUpper().Contains("PATHMFD"))
                            {
                                // Edita Conteúdo da linha. Mantendo diretorio informado no parâmetro.
                                valor = "PathMFD=" + diretorio;
                            }
                            // Adiciona linha à lista de valores.
                            lstValores.Add(valor);
                        }

                        // Procura linha do arquivo de configuracao que tem o caminho
                        int indice = lstValores.FindIndex(x => x.ToUpper().Contains("PATHMFD"));

                        // Não achou refêrencia do path.
                        if (indice == -1)
                        {
                            // Adiciona o caminho do path informado no parâmetro LISTA.
                            lstValores.Insert(Math.Min(11, lstValores.Count), "PathMFD=" + diretorio);
                        }

                        // Fecha Leitura do arquivo existente de config
                        objReader.Close();
                        // Exclui Arquivo Existente
                        System.IO.File.Delete(caminhoatual);

                        // Recria arquivo de config com o diretório informado no parâmetro.
                        FileHelper.Write(caminhoatual, lstValores, true, Encoding.ASCII, true, true);

                    }

                    // Conta os dias cujo retorno do driver não foi tratado dentro do laço.
                    int diasNaoTratados = 0;

                    // Indica se algum dia já retornou erro; o primeiro erro é mantido.
                    bool falhaDia = false;

                    // Gera os registros dia a dia no intervalo informado.
                    for (DateTime data = inicio; data <= final; data = data.AddDays(1))
                    {
                        // The date goes as text in the current culture's short date format.
                        retorno_driver = Convecf.ECF_GeraRegistrosCAT52MFD("", data.ToShortDateString());

                        // Within a multi-day range, the first day whose result is not -3 is passed
                        // to TrataRetorno. Later days overwrite retorno until a day ends in ERRO,
                        // and from then on the first error is kept. A single-day range, or a -3
                        // result, only counts the day.
                        if (inicio.Date != final.Date && retorno_driver != -3)
                        {
                            if (!falhaDia)
                            {
                                TrataRetorno(retorno_driver, out retorno);
                                falhaDia = retorno.Retorno.Codigo == RetornoIF.ERRO;
                            }
                        }
                        else
                            diasNaoTratados++;
                    }

                    // Caso nenhum dia tenha sido tratado, trata o último retorno do driver.
                    if (final.Subtract(inicio).Days + 1 == diasNaoTratados)
                        TrataRetorno(retorno_driver, out retorno);

                }
            }
            catch (Exception ex)
            {
                // Also catches failures reading, deleting or rewriting conversor.INI. The driver
                // loop does not run in that case.
                retorno.Retorno = RetornoIF.RetornaMensagem(RetornoIF.ERRO);
                retorno.Erros.Add(RetornoIF.RetornaMensagem(RetornoIF.TryCatchMsg, ex));
            }

            //estrutura de pastas
            EstruturaPastas(false, "Sweda");

            return retorno;
        }

        /// <summary>
        /// Calls AcionaGuilhotina with CORTE_TOTAL.
        /// </summary>
        public RetornoIF AcionaGuilhotina()
        {
            return AcionaGuilhotina(CORTE_IF.CORTE_TOTAL);
        }

        /// <summary>
        /// Reads the current COO from the printer into coo, which stays 0 if the call throws.
        /// </summary>
        public RetornoIF LeCooAtual(out int coo)
        {
            coo = 0;
            int retDriver = 0;
            RetornoIF retorno = new RetornoIF();
            retorno.Retorno = RetornoIF.RetornaMensagem(RetornoIF.STATUS_ECF_SEM_RETORNO_ECF);

            try
            {
                //estrutura de pastas
                EstruturaPastas(true, "Sweda");

                // Capacity 6 sizes the buffer the driver writes the COO digits into.
                StringBuilder str = new StringBuilder(6);

                retDriver = Convecf.ECF_RetornaCOO(str);

                // The text is parsed before TrataRetorno looks at retDriver, so coo takes whatever
                // the buffer holds even when the driver reports an error.
                coo = str.ToString().ToInt32();

                TrataRetorno(retDriver, out retorno);
            }
            catch (Exception ex)
            {

                retorno.Retorno = RetornoIF.RetornaMensagem(RetornoIF.ERRO);
                retorno.Erros.Add(RetornoIF.RetornaMensagem(RetornoIF.TryCatchMsg, ex));
            }

            EstruturaPastas(false, "Sweda");

            return retorno;


        }
        #endregion
    }
}
