/*
 * Wraps calls into the ElginFramework native driver for cash withdrawal, Z reduction,
 * configuration printing, managerial reports, opening a fiscal coupon, selling items and reading
 * counters and totals. Most methods share one shape. EstruturaPastas(true, "Elgin") runs before
 * the driver call, and TrataRetorno turns the raw integer into a RetornoIF. An optional
 * RetornaStatus query can then replace that result, a catch sets code 0 and appends error 2 with
 * the exception, and EstruturaPastas(false, "Elgin") runs before returning. Composite methods such
 * as ImprimeRG and several overloads chain the single-step methods and stop at the first result
 * whose code is not 1. The shared state read throughout is configuracao, used for the paper
 * cutter, decimal counts and IAT.
 */
using System;
using System.Text;
using Draberix.Automacao.ECF.Elgin.Drivers;
using Draberix.Automacao.ECF.Structs;
using Draberix.Framework.Core;

namespace Draberix.Automacao.ECF.Elgin
{
    public partial class ElginEcf : ECF, IECF
    {
        /// <summary>
        /// Efetua uma sangria no ECF 
        /// </summary>
        /// <param name="vlrSangria">Valor para sangria</param>        
        public RetornoIF ImprimeSangria(decimal vlrSangria)
        {
            // retorno holds the driver's raw integer; every branch below treats 1 as the call
            // having gone through.
            int retorno = 0;
            RetornoIF retornoECF = new RetornoIF();
            // The -1 default is what the catch block finds if an exception is raised before any
            // later assignment, for example inside the first EstruturaPastas call.
            retornoECF.Retorno = RetornoIF.RetornaMensagem(-1);
            string valor;
            RetornoIF retornoStatus;
            try
            {
                // Paired with the EstruturaPastas(false, ...) after the catch, which runs on both
                // the normal and the exception path because the catch does not return.
                EstruturaPastas(true, "Elgin");
                retornoECF = new RetornoIF();
                // ValidaValorTnf checks the amount and outputs it as the string valor the driver
                // expects; the withdrawal is only sent when the check returns code 1, otherwise
                // the validator's result is returned as is.
                retornoECF = ValidaValorTnf(vlrSangria, out valor);
                if (retornoECF.Retorno.Codigo == 1)
                {
                    retorno = ElginFramework.Elgin_Sangria(valor);
                    if (retorno == 1)
                    {
                        // The cutter fires only after a driver result of 1, with the configured
                        // cut mode, and EstruturaPastas(true, ...) is then called again before the
                        // final EstruturaPastas(false, ...).
                        if (configuracao.GuilhotinaHabilitada)
                            AcionaGuilhotina(configuracao.corte);
                        EstruturaPastas(true, "Elgin");
                    }
                    // TrataRetorno builds a new result from the driver's integer through its out
                    // parameter, so the validator's result is discarded from here on.
                    TrataRetorno(retorno, out retornoECF);
                    // Status fallback: only when TrataRetorno reported errors and none has code
                    // 258 is status 30 queried. Any answer but 286 replaces the result with the
                    // converted status. A 286 leads to status 33, where any answer but 322
                    // replaces it. If both answers are the listed codes, TrataRetorno's errors are
                    // returned unchanged.
                    if (retornoECF.Erros.Count > 0 && !retornoECF.Erros.Exists(e => e.Codigo == 258))
                    {
                        retornoStatus = RetornaStatus(30);
                        if (retornoStatus.Retorno.Codigo != 286)
                        {
                            retornoECF = ConverteRetornoStatusEmRetornoPadrao(retornoStatus);
                        }
                        else
                        {
                            retornoStatus = RetornaStatus(33);
                            if (retornoStatus.Retorno.Codigo != 322)
                            {
                                retornoECF = ConverteRetornoStatusEmRetornoPadrao(retornoStatus);
                            }
                        }
                    }
                }
            }
            catch (Exception erro)
            {
                // An exception sets code 0 on whatever result is current and appends error 2
                // carrying the exception, keeping any errors already collected.
                retornoECF.Retorno = RetornoIF.RetornaMensagem(0);
                retornoECF.Erros.Add(RetornoIF.RetornaMensagem(2, erro));
            }
            EstruturaPastas(false, "Elgin");
            return retornoECF;
        }
        
        /// <summary>
        /// Efetua a leitura do COOi da ultima redução Z e retorna as informações para o mapa resumo atualizadas.
        /// </summary>               
        /// <param name="mapaResumo">Auto preenchimento da interface IECF</param>
        /// <param name="cooi">Coo inicial da ultima redução Z</param>        
        public RetornoIF GeraMapaResumo(int cooi, out MapaResumoIF mapaResumo)
        {
            // The empty instance only satisfies the out rule before the call; LeDadosUltimaRZ
            // assigns mapaResumo from the reduction that began at cooi, and its RetornoIF is
            // returned untouched.
            mapaResumo = new MapaResumoIF();
            RetornoIF retornoECF = LeDadosUltimaRZ(cooi, out mapaResumo);
            return retornoECF;
        }

        /// <summary>
        /// Efetua redução Z na ECF
        /// </summary>
        /// <param name="dataHora">Data e Hora atual</param>
        /// <param name="cooi">Parametro out para retorno do coo</param>   
        public RetornoIF ImprimeReducaoZ(DateTime dataHora, out int cooi)
        {
            RetornoIF retornoECF = new RetornoIF();
            cooi = 0;
            retornoECF.Retorno = RetornoIF.RetornaMensagem(-1);
            // The Elgin summary counters are read and written by GravarArquivoMpEgin before the
            // reduction, outside the try block, so an exception there reaches the caller instead
            // of becoming error 2.
            MapaResumoELGIN mapaResumoElgin = new MapaResumoELGIN();
            LeContadoresMpRElgin(out mapaResumoElgin);
            GravarArquivoMpEgin(mapaResumoElgin);
            int retorno = 0;
            try
            {
                EstruturaPastas(true, "Elgin");
                // Two StringBuilder buffers of capacity 6 receive the first and last COO from
                // Elgin_InicioFimCOOsMFD; only the first is used here, as cooi.
                StringBuilder inicioCoo = new StringBuilder(6);
                StringBuilder fimCoo = new StringBuilder(6);
                retorno = ElginFramework.Elgin_InicioFimCOOsMFD(inicioCoo, fimCoo);
                // If the COO read does not return 1, no reduction is attempted: cooi stays 0 and
                // the method returns the -1 default result.
                if (retorno == 1)
                {
                    // cooi is set before the reduction runs, so the caller receives it even when
                    // the reduction itself fails afterwards.
                    cooi = inicioCoo.ToString().ConvertTo<int>();
                    // data and hora are 6-space strings passed by ref; what
                    // Elgin_DataHoraImpressora leaves in them is what Elgin_ReducaoZ receives, not
                    // the dataHora argument.
                    string data = new string(' ', 6);
                    string hora = new string(' ', 6);
                    retorno = ElginFramework.Elgin_DataHoraImpressora(ref data, ref hora);
                    // Fixed pauses of 500 ms before the reduction and 30 000 ms after it, whatever
                    // its outcome, so once the COO read succeeds this method blocks the calling
                    // thread for at least 30.5 seconds.
                    System.Threading.Thread.Sleep(500);
                    retorno = ElginFramework.Elgin_ReducaoZ(data, hora);
                    System.Threading.Thread.Sleep(30000);
                    if (retorno == 1)
                    {
                        if (configuracao.GuilhotinaHabilitada)
                            AcionaGuilhotina(configuracao.corte);
                        EstruturaPastas(true, "Elgin");
                    }
                    TrataRetorno(retorno, out retornoECF);
                    // Same two-step fallback as the withdrawal, except the first query is status
                    // 29 with 285 as the answer that leads on to status 33 and 322.
                    if (retornoECF.Erros.Count > 0 && !retornoECF.Erros.Exists(e => e.Codigo == 258))
                    {
                        RetornoIF retornoStatus = RetornaStatus(29);
                        if (retornoStatus.Retorno.Codigo != 285)
                        {
                            retornoECF = ConverteRetornoStatusEmRetornoPadrao(retornoStatus);
                        }
                        else
                        {
                            retornoStatus = RetornaStatus(33);
                            if (retornoStatus.Retorno.Codigo != 322)
                            {
                                retornoECF = ConverteRetornoStatusEmRetornoPadrao(retornoStatus);
                            }
                        }
                    }
                }
            }
            catch (Exception erro)
            {
                // As in the other methods, cooi keeps whatever value it had reached when the
                // exception occurred.
                retornoECF.Retorno = RetornoIF.RetornaMensagem(0);
                retornoECF.Erros.Add(RetornoIF.RetornaMensagem(2, erro));
            }
            EstruturaPastas(false, "Elgin");
            return retornoECF;
        }

        /// <summary>
        /// Efetua redução Z na ECF
        /// </summary>
        /// <param name="dataHora">Data e Hora atual</param>
        /// <param name="mapaResumo">Auto preenchimento da interface IECF</param>
        public RetornoIF ImprimeReducaoZ(DateTime dataHora, out MapaResumoIF mapaResumo)
        {
            // Reads the Elgin counters and writes them with GravarArquivoMpEgin, then delegates to
            // the cooi overload, which performs this read and write as well before issuing the
            // reduction.
            MapaResumoELGIN mapaResumoElgin = new MapaResumoELGIN();
            int cooi = 0;
            mapaResumo = new MapaResumoIF();

            LeContadoresMpRElgin(out mapaResumoElgin);
            GravarArquivoMpEgin(mapaResumoElgin);

            // Only a result with code 1 leads on to GeraMapaResumo with the starting COO;
            // otherwise mapaResumo stays the empty instance and the reduction's result is
            // returned.
            RetornoIF retornoECF = ImprimeReducaoZ(dataHora, out cooi);
            if (retornoECF.Retorno.Codigo == 1)
            {
                retornoECF = GeraMapaResumo(cooi, out mapaResumo);
            }
            return retornoECF;
        }

        /// <summary>
        /// Efetua a impressão da configuração definida na ECF
        /// </summary>
        public RetornoIF ImprimeConfiguracaoIF()
        {
            int retorno = 0;
            RetornoIF retornoECF = new RetornoIF();
            retornoECF.Retorno = RetornoIF.RetornaMensagem(-1);
            try
            {
                EstruturaPastas(true, "Elgin");
                // Prints the printer's configuration report; the cutter rule and the two-step
                // fallback, status 29/285 then 33/322, match the Z reduction.
                retorno = ElginFramework.Elgin_ImprimeConfiguracoesImpressora();
                if (retorno == 1)
                {
                    if (configuracao.GuilhotinaHabilitada)
                        AcionaGuilhotina(configuracao.corte);
                    EstruturaPastas(true, "Elgin");
                }
                TrataRetorno(retorno, out retornoECF);
                if (retornoECF.Erros.Count > 0 && !retornoECF.Erros.Exists(e => e.Codigo == 258))
                {
                    RetornoIF retornoStatus = RetornaStatus(29);
                    if (retornoStatus.Retorno.Codigo != 285)
                    {
                        retornoECF = ConverteRetornoStatusEmRetornoPadrao(retornoStatus);
                    }
                    else
                    {
                        retornoStatus = RetornaStatus(33);
                        if (retornoStatus.Retorno.Codigo != 322)
                        {
                            retornoECF = ConverteRetornoStatusEmRetornoPadrao(retornoStatus);
                        }
                    }
                }
            }
            catch (Exception erro)
            {
                retornoECF.Retorno = RetornoIF.RetornaMensagem(0);
                retornoECF.Erros.Add(RetornoIF.RetornaMensagem(2, erro));
            }
            EstruturaPastas(false, "Elgin");
            return retornoECF;
        }

        /// <summary>
        /// Efetua a abertura de um relatório gerencial "não configurável" na ECF, o mesmo deve ser fechado após suas operações.
        /// </summary>
        public RetornoIF AbreRGX()
        {
            int retorno = 0;
            RetornoIF retornoECF = new RetornoIF();
            retornoECF.Retorno = RetornoIF.RetornaMensagem(-1);
            try
            {
                EstruturaPastas(true, "Elgin");
                // Opens a managerial report without a name or index. It stays open until
                // EncerraRG. The fallback is a single status 30 query that replaces the result on
                // any answer but 286.
                retorno = ElginFramework.Elgin_AbreRelatorioGerencial();
                TrataRetorno(retorno, out retornoECF);
                if (retornoECF.Erros.Count > 0 && !retornoECF.Erros.Exists(e => e.Codigo == 258))
                {
                    RetornoIF retornoStatus = RetornaStatus(30);
                    if (retornoStatus.Retorno.Codigo != 286)
                    {
                        retornoECF = ConverteRetornoStatusEmRetornoPadrao(retornoStatus);
                    }
                }
            }
            catch (Exception erro)
            {
                retornoECF.Retorno = RetornoIF.RetornaMensagem(0);
                retornoECF.Erros.Add(RetornoIF.RetornaMensagem(2, erro));
            }
            EstruturaPastas(false, "Elgin");
            return retornoECF;
        }

        /// <summary>
        /// Efetua a abertura de um relatório gerencial "configurável" na ECF, o mesmo deve ser fechado após suas operações.
        /// </summary>
        /// <param name="nomeRG">Nome do relatório gerencial</param>
        public RetornoIF AbreRG(string nomeRG)
        {
            int retorno = 0;
            RetornoIF retornoECF = new RetornoIF();
            retornoECF.Retorno = RetornoIF.RetornaMensagem(-1);
            try
            {
                EstruturaPastas(true, "Elgin");
                // nomesRG is a 30-space buffer and numeroRG a 2-space one, both passed by ref to
                // the name reader; ArrayNomesRG holds up to 20 names by index, and numeroSelecao
                // keeps a single space as the not-found marker.
                string nomesRG = new string(' ', 30);
                string numeroRG = new string(' ', 2);
                string[] ArrayNomesRG = new String[20];
                String numeroSelecao = " ";
                //Obtem nome dos RGs
                for (int i = 0; i < 20; i++)
                {
                    // Indices 0 to 19 are read in order. Setting i to 19 lets the loop's increment
                    // end it, so reading stops at the first empty slot or the first call not
                    // returning 1, and later slots stay null.
                    numeroRG = i.ToString();
                    retorno = ElginFramework.Elgin_LeNomeRelatorioGerencial(ref numeroRG, ref nomesRG);
                    if (retorno == 1)
                    {
                        //Caso o RG não existir a impressora NÃO retornará nada na variável, assim sendo, a leitura é encerrada
                        if (nomesRG.StartsWith("\0"))
                        {
                            i = 19;
                        }
                        //Caso houver o RG na impressora, é verificado se a ocorrência é um "Nulo" ou/e um "Espaço" sendo necessário converter em "Branco" antes de adicionar na String[]
                        else
                        {
                            ArrayNomesRG[i] = nomesRG.Replace("\0", " ");
                        }
                    }
                    else
                        i = 19;
                }
                //Procura nome requisitado no Array e pega a Posição no Array
                nomeRG = StringFormatter.GetLeft(nomeRG, 30).ToUpper();
                // The request, after StringFormatter.GetLeft with 30 and ToUpper, is compared with
                // each stored name trimmed and upper-cased, so case and surrounding spaces on the
                // stored side are ignored. Null slots are skipped. If two slots match, the later
                // index wins because numeroSelecao is overwritten.
                for (int i = 0; i < 20; i++)
                {
                    if (ArrayNomesRG[i] != null)
                    {
                        if (ArrayNomesRG[i].Trim().ToUpper().Equals(nomeRG))
                        {
                            //Salva a posição do resultado para ser usado na hora de abrir o RG
                            numeroSelecao = i.ToString();
                        }
                    }
                }
                // An empty name opens the report without an index, the same driver call as
                // AbreRGX, and no status fallback follows.
                if (nomeRG == null || nomeRG == "")
                {
                    retorno = ElginFramework.Elgin_AbreRelatorioGerencial();
                    TrataRetorno(retorno, out retornoECF);
                }
                else
                {
                    // Nome do RG não foi encontrado, retorna erro
                    if (numeroSelecao == " ")
                    {
                        // No stored name matched: the method returns code 0 with error 325, and no
                        // open command is sent to the printer.
                        retornoECF.Retorno = RetornoIF.RetornaMensagem(0);
                        retornoECF.Erros.Add(RetornoIF.RetornaMensagem(325));
                    }
                    else
                    {
                        // numeroSelecao carries the matched index as text, for example "3" for the
                        // fourth slot; a failed open goes through the status 30/286 fallback.
                        retorno = ElginFramework.Elgin_AbreRelatorioGerencialMFD(ref numeroSelecao);
                        TrataRetorno(retorno, out retornoECF);
                        if (retornoECF.Erros.Count > 0 && !retornoECF.Erros.Exists(e => e.Codigo == 258))
                        {
                            RetornoIF retornoStatus = RetornaStatus(30);
                            if (retornoStatus.Retorno.Codigo != 286)
                            {
                                retornoECF = ConverteRetornoStatusEmRetornoPadrao(retornoStatus);
                            }
                        }
                    }
                }
            }
            catch (Exception erro)
            {
                // The 231 check below inspects only the first error, so an exception added after
                // other errors is not affected by it.
                retornoECF.Retorno = RetornoIF.RetornaMensagem(0);
                retornoECF.Erros.Add(RetornoIF.RetornaMensagem(2, erro));
            }
            // A code 0 whose first error is 231 has that error removed and 325 appended after the
            // remaining errors, so a refused open and a name missing from the list reach the
            // caller with the same error.
            if (retornoECF.Retorno.Codigo == 0)
            {
                if (retornoECF.Erros[0].Codigo == 231)
                {
                    retornoECF.Erros.RemoveRange(0, 1);
                    retornoECF.Erros.Add(RetornoIF.RetornaMensagem(325));
                }
            }
            EstruturaPastas(false, "Elgin");
            return retornoECF;
        }

        /// <summary>
        /// Efetua a impressão do texto do relatório gerencial aberto na ECF
        /// </summary>
        /// <param name="texto">Texto a ser impresso no relatório gerencial</param>
        /// <param name="impressaoRapida">Define se a chamada é do metodo de impressão rapida</param>
        public RetornoIF ImprimeTextoRG(string[] texto, bool impressaoRapida)
        {
            int retorno = 0;
            RetornoIF retornoECF = new RetornoIF();
            retornoECF.Retorno = RetornoIF.RetornaMensagem(-1);
            string linha;
            try
            {
                EstruturaPastas(true, "Elgin");
                // Normal mode sends each line in its own driver call after
                // NormalizeAccentedCharacters; only the last call's integer reaches the
                // TrataRetorno after this branch.
                if (!impressaoRapida)
                {
                    for (int i = 0; i < texto.Length; i++)
                    {
                        linha = texto[i].NormalizeAccentedCharacters();
                        // Lines for which NormalizeAccentedCharacters yields null are not sent.
                        if (linha != null)
                        {
                            retorno = ElginFramework.Elgin_RelatorioGerencial(linha);
                        }
                    }
                }
                else
                {
                    // Fast mode joins lines with Environment.NewLine into one string, skipping
                    // null and empty entries, and sends the batch whenever the index is a multiple
                    // of 9 and the batch is not empty.
                    string trexto = "";
                    for (int j = 0; j < texto.Length; j++)
                    {
                        if (texto[j] != null)
                        {
                            if (texto[j].ToString() != "")
                            {
                                linha = texto[j].NormalizeAccentedCharacters();
                                trexto = trexto + linha + Environment.NewLine;
                            }
                        }
                        if (j % 9 == 0)
                        {
                            if (trexto != "")
                            {
                                retorno = ElginFramework.Elgin_RelatorioGerencial(trexto);
                                trexto = "";
                                TrataRetorno(retorno, out retornoECF);
                            }
                        }
                    }
                    if (trexto != "")
                    {
                        retorno = ElginFramework.Elgin_RelatorioGerencial(trexto);
                        TrataRetorno(retorno, out retornoECF);
                    }
                    // IMPRIME LINHAS DE RODAPE NO FINAL DA IMPRESSAO
                    linha = "************** Fornecedor Exemplo **************";
                    // Two fixed footer lines are printed in separate calls after the batches; the
                    // second footer's integer is what the TrataRetorno below evaluates, replacing
                    // the batch results.
                    retorno = ElginFramework.Elgin_RelatorioGerencial(linha);
                    linha = "************ www.fornecedor.example ************";
                    retorno = ElginFramework.Elgin_RelatorioGerencial(linha);
                }
                TrataRetorno(retorno, out retornoECF);
                // Both modes end in the same single status 30/286 fallback.
                if (retornoECF.Erros.Count > 0 && !retornoECF.Erros.Exists(e => e.Codigo == 258))
                {
                    RetornoIF retornoStatus = RetornaStatus(30);
                    if (retornoStatus.Retorno.Codigo != 286)
                    {
                        retornoECF = ConverteRetornoStatusEmRetornoPadrao(retornoStatus);
                    }
                }
            }
            catch (Exception erro)
            {
                retornoECF.Retorno = RetornoIF.RetornaMensagem(0);
                retornoECF.Erros.Add(RetornoIF.RetornaMensagem(2, erro));
            }
            EstruturaPastas(false, "Elgin");
            return retornoECF;
        }

        /// <summary>
        /// Efetua o fechamento do relatorio gerencial aberto na ECF 
        /// </summary>
        public RetornoIF EncerraRG()
        {
            int retorno = 0;
            RetornoIF retornoECF = new RetornoIF();
            retornoECF.Retorno = RetornoIF.RetornaMensagem(-1);
            try
            {
                EstruturaPastas(true, "Elgin");
                // Closes the open managerial report with Elgin_FechaRelatorioGerencial, followed
                // by the status 30/286 fallback.
                retorno = ElginFramework.Elgin_FechaRelatorioGerencial();
                TrataRetorno(retorno, out retornoECF);
                if (retornoECF.Erros.Count > 0 && !retornoECF.Erros.Exists(e => e.Codigo == 258))
                {
                    RetornoIF retornoStatus = RetornaStatus(30);
                    if (retornoStatus.Retorno.Codigo != 286)
                    {
                        retornoECF = ConverteRetornoStatusEmRetornoPadrao(retornoStatus);
                    }
                }
            }
            catch (Exception erro)
            {
                retornoECF.Retorno = RetornoIF.RetornaMensagem(0);
                retornoECF.Erros.Add(RetornoIF.RetornaMensagem(2, erro));
            }
            // A code 0 whose first error is 400 has that error removed and 125 appended after the
            // rest.
            if (retornoECF.Retorno.Codigo == 0)
            {
                if (retornoECF.Erros[0].Codigo == 400)
                {
                    retornoECF.Erros.RemoveRange(0, 1);
                    retornoECF.Erros.Add(RetornoIF.RetornaMensagem(125));
                }
            }
            EstruturaPastas(false, "Elgin");
            return retornoECF;
        }

        /// <summary>
        /// Efetua a impressão de um relatório gerencial configurável
        /// </summary>
        /// <param name="nomeRG">Nome do relatório gerencial</param>
        /// <param name="texto">Texto a ser impresso no relatório gerencial</param>
        public RetornoIF ImprimeRG(string nomeRG, string[] texto)
        {
            // This method does not call EstruturaPastas itself; each step brackets its own driver
            // calls.
            RetornoIF retornoECF = new RetornoIF();
            retornoECF.Retorno = RetornoIF.RetornaMensagem(-1);
            try
            {
                // Runs open, print text in normal mode and close in that order, each only when the
                // previous step returned code 1; the first failing step's result is returned and
                // the later steps are skipped, including EncerraRG.
                retornoECF = AbreRG(nomeRG);
                if (retornoECF.Retorno.Codigo == 1)
                {
                    retornoECF = ImprimeTextoRG(texto,false);
                    if (retornoECF.Retorno.Codigo == 1)
                    {
                        retornoECF = EncerraRG();
                        if (retornoECF.Retorno.Codigo == 1)
                        {
                            // The cut after a successful close is the only one in this chain, as
                            // AbreRG, ImprimeTextoRG and EncerraRG do not call AcionaGuilhotina.
                            if (configuracao.GuilhotinaHabilitada)
                                AcionaGuilhotina(configuracao.corte);
                        }
                    }
                }
            }
            catch (Exception erro)
            {
                retornoECF.Retorno = RetornoIF.RetornaMensagem(0);
                retornoECF.Erros.Add(RetornoIF.RetornaMensagem(2, erro));
            }
            return retornoECF;
        }

        /// <summary>
        /// Efetua a impressão de um relatório gerencial não configurável
        /// </summary>
        /// <param name="texto">Texto a ser impresso no relatório gerencial</param>
        /// <param name="impressaoRapida">Define se a chamada é do metodo de impressão rapida</param>
        public RetornoIF ImprimeRG(string[] texto, bool impressaoRapida)
        {
            RetornoIF retornoECF = new RetornoIF();
            retornoECF.Retorno = RetornoIF.RetornaMensagem(-1);
            try
            {
                // Same chain as the named overload, but it opens through AbreRGX and passes
                // impressaoRapida through, so fast mode also prints the two footer lines.
                retornoECF = AbreRGX();
                if (retornoECF.Retorno.Codigo == 1)
                {
                    retornoECF = ImprimeTextoRG(texto, impressaoRapida);
                    if (retornoECF.Retorno.Codigo == 1)
                    {
                        retornoECF = EncerraRG();
                        if (retornoECF.Retorno.Codigo == 1)
                        {
                            if (configuracao.GuilhotinaHabilitada)
                                AcionaGuilhotina(configuracao.corte);
                        }
                    }
                }
            }
            catch (Exception erro)
            {
                retornoECF.Retorno = RetornoIF.RetornaMensagem(0);
                retornoECF.Erros.Add(RetornoIF.RetornaMensagem(2, erro));
            }
            return retornoECF;
        }

        /// <summary>
        /// Efetua a leitura do COO e CCF na ECF
        /// </summary>
        /// <param name="ccf">Parametro out para retorno do ccf</param>
        /// <param name="coo">Parametro out para retorno do coo</param>   
        public RetornoIF RetornaCcfCoo(out int ccf, out int coo)
        {
            // Both outputs start at 0; coo stays 0 unless the CCF read returns code 1.
            ccf = 0;
            coo = 0;
            int retorno = 0;

            RetornoIF retornoECF = new RetornoIF();
            retornoECF.Retorno = RetornoIF.RetornaMensagem(-1);
            try
            {
                EstruturaPastas(true, "Elgin");
                // Elgin_ContadorCupomFiscalMFD writes the CCF into a StringBuilder of capacity 6;
                // nulls become spaces and the text is trimmed before ToInt32, and ccf is assigned
                // before the driver's result is checked.
                StringBuilder ccfBuilder = new StringBuilder(6);
                retorno = ElginFramework.Elgin_ContadorCupomFiscalMFD(ccfBuilder);
                ccf = ccfBuilder.ToString().Replace('\0', ' ').Trim().ToInt32();

                TrataRetorno(retorno, out retornoECF);
                // coo takes the final COO from fimCoo, while ImprimeReducaoZ uses the first one,
                // inicioCoo.
                if (retornoECF.Retorno.Codigo == 1)
                {
                    StringBuilder inicioCoo = new StringBuilder(6);
                    StringBuilder fimCoo = new StringBuilder(6);
                    retorno = ElginFramework.Elgin_InicioFimCOOsMFD(inicioCoo, fimCoo);
                    coo = fimCoo.ToString().ToInt32();

                    // The COO call's result replaces the CCF result, so on success the caller sees
                    // the outcome of the second call.
                    TrataRetorno(retorno, out retornoECF);
                }
            }
            catch (Exception erro)
            {
                retornoECF.Retorno = RetornoIF.RetornaMensagem(0);
                retornoECF.Erros.Add(RetornoIF.RetornaMensagem(2, erro));
            }
            EstruturaPastas(false, "Elgin");
            return retornoECF;
        }

        /// <summary>
        /// Efetua a abertura de um cupom fiscal na ECF        
        /// </summary>
        /// <param name="consumidor">ConsumidorIF (Dados do consumidor)</param>
        /// <param name="ccf">Parametro out para retorno do ccf</param>
        /// <param name="coo">Parametro out para retorno do coo</param>        
        public RetornoIF AbreCupomFiscal(ConsumidorIF consumidor, out int ccf, out int coo)
        {
            // cnpj is a single space, the value sent to Elgin_AbreCupom whenever no consumer
            // document is given.
            string cnpj = " ";
            ccf = 0;
            coo = 0;
            int retorno = 0;
            RetornoIF retornoECF = new RetornoIF();
            retornoECF.Retorno = RetornoIF.RetornaMensagem(-1);
            try
            {
                EstruturaPastas(true, "Elgin");
                if (consumidor != null)
                {
                    // A consumer without CpfCnpj is handled like no consumer at all: the coupon
                    // opens through Elgin_AbreCupom and RazaoSocial and Endereco are ignored.
                    if (consumidor.CpfCnpj == null || consumidor.CpfCnpj.Equals(""))
                    {
                        consumidor = null;
                        retorno = ElginFramework.Elgin_AbreCupom(cnpj);
                    }
                    else
                    {
                        // Fields are cut with StringFormatter.GetLeft to 26, 30 and 80, name and
                        // address get accents normalized, and the results are written back into
                        // consumidor's fields before the driver call.
                        consumidor.CpfCnpj = StringFormatter.GetLeft(consumidor.CpfCnpj, 26);
                        consumidor.RazaoSocial = StringFormatter.GetLeft(consumidor.RazaoSocial, 30).NormalizeAccentedCharacters();
                        consumidor.Endereco = StringFormatter.GetLeft(consumidor.Endereco, 80).NormalizeAccentedCharacters();
                        retorno = ElginFramework.Elgin_AbreCupomMFD(consumidor.CpfCnpj, consumidor.RazaoSocial, consumidor.Endereco);
                    }
                }
                else
                {
                    retorno = ElginFramework.Elgin_AbreCupom(cnpj);
                }
                TrataRetorno(retorno, out retornoECF);
                if (retornoECF.Retorno.Codigo == 1)
                {
                    // After a successful open, RetornaCcfCoo fills ccf and coo and its own
                    // RetornoIF is discarded. It ends with EstruturaPastas(false, ...), which is
                    // why EstruturaPastas(true, ...) is called again right after.
                    RetornaCcfCoo(out ccf, out coo);
                    EstruturaPastas(true, "Elgin");
                }
                // Here the fallback is a single status 33 query, replacing the result on any
                // answer but 322.
                if (retornoECF.Erros.Count > 0 && !retornoECF.Erros.Exists(e => e.Codigo == 258))
                {
                    RetornoIF retornoStatus = RetornaStatus(33);
                    if (retornoStatus.Retorno.Codigo != 322)
                    {
                        retornoECF = ConverteRetornoStatusEmRetornoPadrao(retornoStatus);
                    }
                }
            }
            catch (Exception erro)
            {
                retornoECF.Retorno = RetornoIF.RetornaMensagem(0);
                retornoECF.Erros.Add(RetornoIF.RetornaMensagem(2, erro));
            }
            // A code 0 whose first error is 400 has that error removed and 118 appended, with code
            // 0 set again in the same step.
            if (retornoECF.Retorno.Codigo == 0)
            {
                if (retornoECF.Erros[0].Codigo == 400)
                {
                    retornoECF.Erros.RemoveRange(0, 1);
                    retornoECF.Retorno = RetornoIF.RetornaMensagem(0);
                    retornoECF.Erros.Add(RetornoIF.RetornaMensagem(118));
                }
            }
            EstruturaPastas(false, "Elgin");
            return retornoECF;
        }

        /// <summary>
        /// Efetua a abertura de um cupom fiscal na ECF        
        /// </summary>
        /// <param name="ccf">Parametro out para retorno do ccf</param>
        /// <param name="coo">Parametro out para retorno do coo</param>        
        public RetornoIF AbreCupomFiscal(out int ccf, out int coo)
        {
            RetornoIF retornoECF = AbreCupomFiscal(null, out ccf, out coo);
            return retornoECF;
        }

        /// <summary>
        /// Efetua a venda de item em um cupom fiscal simples na ECF
        /// </summary>
        /// <param name="codigoItem">Código do Item a ser cadastrado </param>
        /// <param name="descricao">Descrição do Item </param>
        /// <param name="unidade">Unidade do Item </param>
        /// <param name="aliquota">Valor da Aliquota </param>
        /// <param name="qtde">Quantidade do Item</param>
        /// <param name="vlrUnitario">Valor unitário do Item</param>   
        /// <param name="vlrAcresDesc">Valor a ser acrescido ou descontado do item</param>        
        /// <param name="indicadorAcresDesc">Indicador de Acréscimo (A) ou desconto (D) </param>
        public RetornoIF VendeItemCupomFiscal(string codigoItem, string descricao, string unidade, string aliquota,
            decimal qtde, decimal vlrUnitario, IAD_IF indicadorAcresDesc, decimal vlrAcresDesc)
        {
            RetornoIF retornoECF = new RetornoIF();
            retornoECF.Retorno = RetornoIF.RetornaMensagem(-1);
            int retorno = 0;
            // arredonda ends up "I" for whole quantities and "F" for fractional ones; aliquota and
            // aliq are both passed by ref to ValidaAliquotaIndice, aliq feeds validation and
            // aliquota is what the driver receives.
            string arredonda = new string(' ', 1);
            string valor;
            string valorUnitario;
            string aliq = null;
            RetornoIF retornoStatus;
            try
            {
                EstruturaPastas(true, "Elgin");
                retornoECF = ValidaAliquotaIndice(ref aliquota, ref aliq);
                if (retornoECF.Retorno.Codigo == 1)
                {
                    // ValidaQtde formats the quantity into valor, NumDecQtde of 2 appends "0", and
                    // a whole quantity then overrides both with plain integer text; qtde 3.000
                    // becomes "3", while 1.5 keeps the validator's text. These changes happen
                    // before the validator's code is checked.
                    retornoECF = ValidaQtde(qtde, out valor, configuracao);
                    if (configuracao.NumDecQtde == 2)
                    {
                        valor = valor + "0";
                    }
                    if (qtde % 1 == 0)
                    {
                        valor = Convert.ToInt32(qtde).ToString();
                    }
                    if (retornoECF.Retorno.Codigo == 1)
                    {
                        // ValidaValorItem formats the unit price into valorUnitario, then
                        // ValidaCodDescUnd checks code, description and unit, passed by ref so it
                        // can rewrite them, together with the formatted rate, quantity and price.
                        retornoECF = ValidaValorItem(vlrUnitario, out valorUnitario, configuracao);
                        if (retornoECF.Retorno.Codigo == 1)
                        {
                            retornoECF = ValidaCodDescUnd(ref codigoItem, ref descricao, ref unidade, aliq, valor, valorUnitario, configuracao);
                            if (retornoECF.Retorno.Codigo == 1)
                            {
                                descricao = descricao.NormalizeAccentedCharacters();
                                if (qtde % 1 == 0)
                                {
                                    arredonda = "I";
                                }
                                else
                                {
                                    arredonda = "F";
                                }
                                // Without an adjustment the item is sold directly with
                                // configuracao.NumDecVlr price decimals and fixed "$" and "0"
                                // arguments; a failure goes through the status 27/283 fallback.
                                if (vlrAcresDesc == 0)
                                {
                                    retorno = ElginFramework.Elgin_VendeItem(codigoItem, descricao, aliquota, arredonda, valor, configuracao.NumDecVlr, valorUnitario, "$", "0");
                                    TrataRetorno(retorno, out retornoECF);
                                    if (retornoECF.Erros.Count > 0 && !retornoECF.Erros.Exists(e => e.Codigo == 258))
                                    {
                                        retornoStatus = RetornaStatus(27);
                                        if (retornoStatus.Retorno.Codigo != 283)
                                        {
                                            retornoECF = ConverteRetornoStatusEmRetornoPadrao(retornoStatus);
                                        }
                                    }
                                }
                                else
                                {

                                    string percentual, acreDesc, percentualHex;
                                    // With an adjustment, the symbol from RetornaSimboloDescAcres
                                    // and the amount are validated by ValidaDescAcres, which
                                    // outputs percentual; all checks run before the sale, so a
                                    // rejected adjustment means the item is not sold.
                                    acreDesc = RetornaSimboloDescAcres(indicadorAcresDesc);
                                    retornoECF = ValidaDescAcres(vlrAcresDesc, acreDesc, out percentual);
                                    if (retornoECF.Retorno.Codigo == 1)
                                    {
                                        // acreDesc keeps the symbol with any 'A' and 'D' removed
                                        // and trimmed and is passed on as is, while aOuD keeps the
                                        // full symbol for choosing between "A" and "D" below.
                                        acreDesc = acreDesc.Replace('A', ' ').Replace('D', ' ').Trim();
                                        string aOuD = RetornaSimboloDescAcres(indicadorAcresDesc);
                                        // ValidaAcresDescItem checks the adjustment against the
                                        // unit price and quantity using configuracao.Iat and
                                        // NumDecVlr.
                                        retornoECF = ValidaAcresDescItem(vlrAcresDesc, vlrUnitario, qtde, acreDesc, configuracao.Iat, configuracao.NumDecVlr);
                                        if (retornoECF.Retorno.Codigo == 1)
                                        {

                                            retorno = ElginFramework.Elgin_VendeItem(codigoItem, descricao, aliquota, arredonda, valor, configuracao.NumDecVlr, valorUnitario, "$", "0");
                                            TrataRetorno(retorno, out retornoECF);
                                            if (retornoECF.Retorno.Codigo == 1)
                                            {
                                                // percentualHex is a 4-space buffer filled by
                                                // Elgin_UltimoItemVendido, the same call
                                                // LeNumUltimoItemCupomFiscal uses for the last item
                                                // number, so the adjustment goes to the item sold
                                                // just before.
                                                percentualHex = new string(' ', 4);

                                                retorno = ElginFramework.Elgin_UltimoItemVendido(ref percentualHex);

                                                // Any symbol containing 'A' sends "A"; every other
                                                // symbol sends "D".
                                                if (aOuD.Contains("A"))
                                                {
                                                    retorno = ElginFramework.Elgin_AcrescimoDescontoItemMFD(percentualHex, "A", acreDesc, percentual);
                                                    TrataRetorno(retorno, out retornoECF);
                                                }
                                                else
                                                {
                                                    retorno = ElginFramework.Elgin_AcrescimoDescontoItemMFD(percentualHex, "D", acreDesc, percentual);
                                                    TrataRetorno(retorno, out retornoECF);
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
                retornoECF.Retorno = RetornoIF.RetornaMensagem(0);
                retornoECF.Erros.Add(RetornoIF.RetornaMensagem(2, erro));
            }
            // A code 0 whose first error is 256 has that error removed and 133 appended; this
            // applies to validator failures as well as driver ones.
            if (retornoECF.Retorno.Codigo == 0)
            {
                if (retornoECF.Erros[0].Codigo.Equals(256))
                {
                    retornoECF.Erros.RemoveRange(0, 1);
                    retornoECF.Erros.Add(RetornoIF.RetornaMensagem(133));
                }
            }
            EstruturaPastas(false, "Elgin");
            return retornoECF;
        }

        /// <summary>
        /// Efetua a venda de item em um cupom fiscal simples na ECF
        /// </summary>
        /// <param name="codigoItem">Código do Item a ser cadastrado </param>
        /// <param name="descricao">Descrição do Item </param>
        /// <param name="unidade">Unidade do Item </param>
        /// <param name="aliquota">Valor da Aliquota </param>
        /// <param name="qtde">Quantidade do Item</param>
        /// <param name="vlrUnitario">Valor unitário do Item</param>        
        public RetornoIF VendeItemCupomFiscal(string codigoItem, string descricao, string unidade, string aliquota,
            decimal qtde, decimal vlrUnitario)
        {
            // IAD_IF.NENHUM with an amount of 0 takes the no-adjustment branch, because that
            // branch is chosen by vlrAcresDesc being 0.
            RetornoIF retornoECF = VendeItemCupomFiscal(codigoItem, descricao, unidade, aliquota,qtde, vlrUnitario,IAD_IF.NENHUM, 0);
            return retornoECF;
        }

        /// <summary>
        /// Efetua a leitura do sub-total do cupom fiscal na ECF
        /// </summary>
        /// <param name="vlrSubTotal">Valor do sub-total do cupom fiscal em aberto</param>        
        /// <summary>
        /// The coupon's running total is what LeVlrSubTotalCupomFiscal reads.
        /// </summary>
        public RetornoIF LeVlrTotalCupomFiscal(out decimal vlrTotal)
        {
            return LeVlrSubTotalCupomFiscal(out vlrTotal);
        }

        /// <summary>
        /// The vendor library gives no value of the last item sold.
        /// </summary>
        public RetornoIF LeVlrTotalUltimoItemCupomFiscal(out decimal vlrTotal)
        {
            // Always returns code 0 with error 54 and vlrTotal 0.00 without contacting the
            // printer, so callers must test Retorno.Codigo rather than the value.
            vlrTotal = 0.00M;
            RetornoIF retorno = new RetornoIF();
            retorno.Retorno = RetornoIF.RetornaMensagem(0);
            retorno.Erros.Add(RetornoIF.RetornaMensagem(54));
            return retorno;
        }

        /// <summary>
        /// Reads the open coupon's subtotal into a 14-space buffer through Elgin_SubTotal and
        /// converts it with FormataDecimal only on code 1, otherwise vlrSubTotal stays 0; failures
        /// use the status 27/283 fallback.
        /// </summary>
        public RetornoIF LeVlrSubTotalCupomFiscal(out decimal vlrSubTotal)
        {
            RetornoIF retornoECF = new RetornoIF();
            retornoECF.Retorno = RetornoIF.RetornaMensagem(-1);
            int retorno = 0;
            vlrSubTotal = new decimal();
            string subTotal;
            RetornoIF retornoStatus;
            try
            {
                EstruturaPastas(true, "Elgin");
                subTotal = new string(' ', 14);
                retorno = ElginFramework.Elgin_SubTotal(ref subTotal);
                TrataRetorno(retorno, out retornoECF);
                if (retornoECF.Retorno.Codigo == 1)
                {
                    vlrSubTotal = FormataDecimal(subTotal);
                }
                if (retornoECF.Erros.Count > 0 && !retornoECF.Erros.Exists(e => e.Codigo == 258))
                {
                    retornoStatus = RetornaStatus(27);
                    if (retornoStatus.Retorno.Codigo != 283)
                    {
                        retornoECF = ConverteRetornoStatusEmRetornoPadrao(retornoStatus);
                    }
                }
            }
            catch (Exception erro)
            {
                retornoECF.Retorno = RetornoIF.RetornaMensagem(0);
                retornoECF.Erros.Add(RetornoIF.RetornaMensagem(2, erro));
            }
            EstruturaPastas(false, "Elgin");
            return retornoECF;
        }

        /// <summary>
        /// Efetua a leitura do Saldo a pagar do cupom fiscal na ECF
        /// </summary>
        /// <param name="vlrSaldoPagar">Valor saldo a pagar do cupom fiscal em aberto</param>
        /// 
        public RetornoIF LeVlrSaldoPagarCupomFiscal(out decimal vlrSaldoPagar)
        {
            RetornoIF retornoECF = new RetornoIF();
            retornoECF.Retorno = RetornoIF.RetornaMensagem(-1);
            int retorno = 0;
            vlrSaldoPagar = new decimal();
            string vlrPago;
            string subTotal;
            Decimal pago;
            Decimal sub;
            try
            {
                EstruturaPastas(true, "Elgin");
                // vlrPago is a 14-space buffer for the amount paid; nulls become spaces and the
                // text is trimmed before conversion.
                vlrPago = new string(' ', 14);
                retorno = ElginFramework.Elgin_ValorPagoUltimoCupom(ref vlrPago);
                TrataRetorno(retorno, out retornoECF);
                if (retornoECF.Retorno.Codigo == 1)
                {
                    vlrPago = vlrPago.Replace('\0', ' ').Trim();
                    subTotal = new string(' ', 14);
                    // The subtotal is read again and the balance is subtotal minus amount paid,
                    // floored at 0: subtotal 50.00 and paid 20.00 give 30.00, while paid 60.00
                    // gives 0 rather than -10.00.
                    retorno = ElginFramework.Elgin_SubTotal(ref subTotal);
                    pago = FormataDecimal(vlrPago);
                    sub = FormataDecimal(subTotal);
                    vlrSaldoPagar = sub - pago;
                    if (vlrSaldoPagar <= 0)
                        vlrSaldoPagar = 0;
                }
                // Failures here use a single status 29 query, replacing the result on any answer
                // but 285.
                if (retornoECF.Erros.Count > 0 && !retornoECF.Erros.Exists(e => e.Codigo == 258))
                {
                    RetornoIF retornoStatus = RetornaStatus(29);
                    if (retornoStatus.Retorno.Codigo != 285)
                    {
                        retornoECF = ConverteRetornoStatusEmRetornoPadrao(retornoStatus);
                    }
                }
            }
            catch (Exception erro)
            {
                retornoECF.Retorno = RetornoIF.RetornaMensagem(0);
                retornoECF.Erros.Add(RetornoIF.RetornaMensagem(2, erro));
            }
            EstruturaPastas(false, "Elgin");
            return retornoECF;
        }

        /// <summary>
        /// Efetua a leitura do troco do cupom fiscal na ECF
        /// </summary>
        /// <param name="vlrTroco">Valor do troco do cupom fiscal em aberto</param>        
        public RetornoIF LeVlrTrocoCupomFiscal(out decimal vlrTroco)
        {
            RetornoIF retornoECF = new RetornoIF();
            retornoECF.Retorno = RetornoIF.RetornaMensagem(-1);
            int retorno = 0;
            vlrTroco = new decimal();            
            string valorTroco;
            RetornoIF retornoStatus;
            try
            {
                EstruturaPastas(true, "Elgin");
                retornoECF = RetornaStatusCupomFiscal();
                // Elgin_TotalDocTroco fills an 18-space buffer; nulls become spaces before
                // ECF.FormataDecimal, vlrTroco stays 0 unless the call gave code 1, and failures
                // use the status 28/284 fallback.
                valorTroco = new string(' ', 18);
                retorno = ElginFramework.Elgin_TotalDocTroco(ref valorTroco);
                TrataRetorno(retorno, out retornoECF);
                if (retornoECF.Retorno.Codigo == 1)
                {
                    vlrTroco = ECF.FormataDecimal(valorTroco.Replace('\0', ' '));
                }
                if (retornoECF.Erros.Count > 0 && !retornoECF.Erros.Exists(e => e.Codigo == 258))
                {
                    retornoStatus = RetornaStatus(28);
                    if (retornoStatus.Retorno.Codigo != 284)
                    {
                        retornoECF = ConverteRetornoStatusEmRetornoPadrao(retornoStatus);
                    }
                }
            }
            catch (Exception erro)
            {
                retornoECF.Retorno = RetornoIF.RetornaMensagem(0);
                retornoECF.Erros.Add(RetornoIF.RetornaMensagem(2, erro));
            }
            EstruturaPastas(false, "Elgin");
            return retornoECF;
        }

        /// <summary>
        /// Efetua a leitura do número do ultimo item do cupom fiscal na ECF
        /// </summary>
        /// <param name="numItem">Numero do ultimo item do cupom fiscal em aberto</param>        
        public RetornoIF LeNumUltimoItemCupomFiscal(out int numItem)
        {
            RetornoIF retornoECF = new RetornoIF();
            retornoECF.Retorno = RetornoIF.RetornaMensagem(-1);
            int retorno = 0;
            numItem = 0;
            string ultimoItem;
            try
            {
                EstruturaPastas(true, "Elgin");
                // The coupon status is checked first; a status code of 122 skips the driver query,
                // leaves numItem at 0 and returns that status converted by
                // ConverteRetornoStatusEmRetornoPadrao.
                retornoECF = RetornaStatusCupomFiscal();
                if (retornoECF.Retorno.Codigo != 122)
                {
                    // The last item number comes back in a 4-space buffer; nulls become spaces
                    // before ToInt32, numItem is set only on code 1, and failures use the status
                    // 27/283 fallback.
                    ultimoItem = new string(' ', 4);
                    retorno = ElginFramework.Elgin_UltimoItemVendido(ref ultimoItem);
                    TrataRetorno(retorno, out retornoECF);
                    if (retornoECF.Retorno.Codigo == 1)
                    {
                        numItem = ultimoItem.Replace('\0', ' ').ToInt32();
                    }
                    if (retornoECF.Erros.Count > 0 && !retornoECF.Erros.Exists(e => e.Codigo == 258))
                    {
                        RetornoIF retornoStatus = RetornaStatus(27);
                        if (retornoStatus.Retorno.Codigo != 283)
                        {
                            retornoECF = ConverteRetornoStatusEmRetornoPadrao(retornoStatus);
                        }
                    }
                }
                else
                {
                    retornoECF = ConverteRetornoStatusEmRetornoPadrao(retornoECF);
                }
            }
            catch (Exception erro)
            {
                retornoECF.Retorno = RetornoIF.RetornaMensagem(0);
                retornoECF.Erros.Add(RetornoIF.RetornaMensagem(2, erro));
            }
            EstruturaPastas(false, "Elgin");
            return retornoECF;
        }
    }
}
