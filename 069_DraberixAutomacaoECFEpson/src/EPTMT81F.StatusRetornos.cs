/*
 * Reports the state of an Epson fiscal printer through the vendor's InterfaceEpson calls and turns
 * the raw replies into RetornoIF results. Device calls are bracketed by ECF.EstruturaPastas(true,
 * "Epson") before them and ECF.EstruturaPastas(false, "Epson") after them. TrataRetorno is the
 * hub: after a vendor call it reads the printer state and fills the method result, the errors and
 * the warning, with TrataAvisoEpson and RetornaAviso turning four-character codes into messages.
 * The RetornaStatus chains run status queries in sequence, and each step runs only when the
 * previous one returned the expected code. Fixed-width text from the printer is cut with
 * SeparaString and RetornaLista into counters and non-fiscal totalizers.
 */
using System;
using System.IO;
using System.Text;
using System.Collections.Generic;
using Epson;
using Draberix.Framework.Core;
using Draberix.Framework.IO;
using Draberix.Automacao.ECF;
using Draberix.Automacao.ECF.Structs;

namespace Draberix.Automacao.ECF.Epson
{
    /// <summary>
    /// Implementa todos os metodos de automação para a impressora ECF da marca Epson, modelo EPTMT81F.
    /// </summary>
    public partial class EPTMT81F : ECF, IECF
    {
        #region Construtor

        /// <summary>
        /// Every instance starts with a fresh EPTMT81FGECF, so Configuracao is non-null until a
        /// caller assigns something else.
        /// </summary>
        public EPTMT81F()
        {
            _configuracao = new EPTMT81FGECF();
        }

        #endregion

        #region IECF Members

        /// <summary>
        /// Exposes the stored EPTMT81FGECF through the ICFGECF interface; the getter returns it as
        /// is.
        /// </summary>
        public Draberix.Automacao.ECF.Structs.ICFGECF Configuracao
        {
            get
            {
                return _configuracao;
            }
            set
            {
                // The 'as' cast stores null when the assigned object is not an EPTMT81FGECF, so
                // another ICFGECF implementation is dropped without an exception being raised.
                _configuracao = value as EPTMT81FGECF;
            }
        }

        /// <summary>
        /// Checa o estado da Impressora verificando a existência da Dll do fabricante e status da Dll.
        /// </summary>
        /// 
        /// <returns>
        /// Retorna um objeto do tipo <see cref="RetornoIF"/>
        /// </returns>
        /// 
        /// <exception cref="ECFException"/>
        /// 
        /// <see cref="ECF"/>
        /// <see cref="Epson"/>
        /// <see cref="ECF.RetornaAviso"/>
        /// <see cref="RetornoIF"/>
        private RetornoIF RetornaStatusDllFabricante()
        {
            RetornoIF retorno = new RetornoIF();

            ECF.EstruturaPastas(true, "Epson");

            #region verifica existência dll InterfaceEpson.dll

            // Looks for the vendor library in the process's current directory as it stands at this
            // moment, after EstruturaPastas(true, "Epson") has run. A present file gives code 263
            // and a missing one gives 247, and RetornaStatusEcfLigado tests for these codes.
            String dir = Directory.GetCurrentDirectory();

            bool ExisteDllFabricante = File.Exists(dir + @"\InterfaceEpson.dll");
            if (ExisteDllFabricante)
            {
                 retorno.Retorno = RetornoIF.RetornaMensagem(263);
            }
            else
            {
                retorno.Retorno = RetornoIF.RetornaMensagem(247);
            }
            #endregion

            // This is the only exit path, so it pairs with the EstruturaPastas(true, "Epson") call
            // made at the start.
            ECF.EstruturaPastas(false, "Epson");

            return retorno;
        }

        /// <summary>
        /// Checa o estado da Impressora verificando a existência da Dll do fabricante e status da Dll.
        /// </summary>
        /// 
        /// <returns>
        /// Retorna um objeto do tipo <see cref="RetornoIF"/>
        /// </returns>
        /// 
        /// <exception cref="ECFException"/>
        /// 
        /// <see cref="ECF"/>
        /// <see cref="Epson"/>
        /// <see cref="ECF.RetornaAviso"/>
        /// <see cref="RetornoIF"/>
        private RetornoIF RetornaStatusEcfLigado()
        {
            RetornoIF retorno = new RetornoIF();

            try
            {
                #region verifica existência dll InterfaceEpson.dll
                // The library check runs first and its RetornoIF is reused. When the file is
                // missing, the 247 result is returned unchanged and no port is opened.
                retorno = this.RetornaStatusDllFabricante();

                // The bracket is opened again here because RetornaStatusDllFabricante closed its
                // own bracket before it returned.
                ECF.EstruturaPastas(true, "Epson");
                
                #region se InterfaceEpson.dll existe
                if (retorno.Retorno.Codigo == 263)
                {
                    // The buffers are pre-sized with spaces, 1 and 6 characters, and passed by ref
                    // for the vendor call to fill with the model and the model code.
                    String szModelo = new String(' ', 1);
                    String szCodigoModelo = new String(' ', 6);

                    int iRetorno = global::Epson.InterfaceEpson.EPSON_Serial_Abrir_PortaAD(ref szCodigoModelo, ref szModelo);

                    // The printer counts as reachable unless the call returned 1 and both buffers
                    // trimmed to exactly one null character. Any other return value leaves Aberta
                    // true. Trim does not strip '\0', so a buffer still holding only spaces trims
                    // to "" and also leaves Aberta true.
                    bool Aberta = true;

                    if (iRetorno == 1)
                    {
                        if ((szCodigoModelo.Trim().Equals("\0")) && (szModelo.Trim().Equals("\0")))
                        {
                            Aberta = false;
                        }
                    }

                    // True gives 264 and false gives 258; either one replaces the 263 from the
                    // library check.
                    if (Aberta)
                    {
                        retorno.Retorno = RetornoIF.RetornaMensagem(264);
                    }
                    else
                    {
                        retorno.Retorno = RetornoIF.RetornaMensagem(258);
                    }
                }
                #endregion
                #endregion
            }
            catch (Exception ex)
            {
                // An exception from the library check or the port call yields method code 0, with
                // the exception wrapped as message 2 in Erros.
                retorno.Retorno = RetornoIF.RetornaMensagem(0);
                retorno.Erros.Add(RetornoIF.RetornaMensagem(2, ex));
            }

            // Reached after both the normal path and the catch.
            ECF.EstruturaPastas(false, "Epson");

            return retorno;
        }

        /// <summary>
        /// Checa o estado da Impressora verificando se o ECF está ligado e se possui alguma redução Z pendente
        /// bem como o status do papel.
        /// </summary>
        /// 
        /// <returns>
        /// Retorna um objeto do tipo <see cref="RetornoIF"/>
        /// </returns>
        /// 
        /// <exception cref="ECFException"/>
        /// 
        /// <see cref="ECF"/>
        /// <see cref="Epson"/>
        /// <see cref="ECF.RetornaAviso"/>
        /// <see cref="RetornoIF"/>
        private RetornoIF RetornaStatusLeitura()
        {
            // Stops at the first unexpected code. Query 24 must give 263 and query 19 must then
            // give 264; only then is the result replaced by 283. Any other code from either query
            // is returned unchanged.
            RetornoIF retorno = RetornaStatus(24);

            if (retorno.Retorno.Codigo == 263)
            {
                retorno = RetornaStatus(19);

                if (retorno.Retorno.Codigo == 264)
                {
                    retorno.Retorno = RetornoIF.RetornaMensagem(283);
                }
            }

            return retorno;
        }

        /// <summary>
        /// Extends the RetornaStatusLeitura chain with three more gates before the result becomes
        /// 284: query 25 must give 273, query 26 must give 278 and query 11 must give 266. Example:
        /// 263, 264 and 273, followed by query 26 returning anything but 278, ends the chain with
        /// the RetornoIF from query 26.
        /// </summary>
        private RetornoIF RetornaStatusLeituraDoc()
        {
            RetornoIF retorno = RetornaStatus(24);

            if (retorno.Retorno.Codigo == 263)
            {
                retorno = RetornaStatus(19);

                if (retorno.Retorno.Codigo == 264)
                {
                    retorno = RetornaStatus(25);

                    if (retorno.Retorno.Codigo == 273)
                    {
                        retorno = RetornaStatus(26);
                        if (retorno.Retorno.Codigo == 278)
                        {
                            retorno = RetornaStatus(11);
                            if (retorno.Retorno.Codigo == 266)
                            {
                                retorno.Retorno = RetornoIF.RetornaMensagem(284);
                            }
                        }
                    }
                }
            }

            return retorno;
        }

        /// <summary>
        /// Uses the same first two gates as RetornaStatusLeitura. Query 13 must then give 265 or
        /// 251, followed by 25→273 and 26→278, and the chain ends in 285. Unlike
        /// RetornaStatusImpDoc, query 11 is not consulted.
        /// </summary>
        private RetornoIF RetornaStatusImpLeitura()
        {
            RetornoIF retorno = RetornaStatus(24);

            if (retorno.Retorno.Codigo == 263)
            {
                retorno = RetornaStatus(19);

                if (retorno.Retorno.Codigo == 264)
                {

                    retorno = RetornaStatus(13);
                    // Both codes let the chain continue, so a 251 from query 13 is handled the
                    // same way as a 265.
                    if ((retorno.Retorno.Codigo == 265) || (retorno.Retorno.Codigo == 251))
                    {
                        retorno = RetornaStatus(25);

                        if (retorno.Retorno.Codigo == 273)
                        {
                            retorno = RetornaStatus(26);
                            if (retorno.Retorno.Codigo == 278)
                            {
                                retorno.Retorno = RetornoIF.RetornaMensagem(285);
                            }
                        }
                    }
                }
            }

            return retorno;
        }

        /// <summary>
        /// Runs only the first two gates, 24→263 and 19→264, and returns 285, the same final code
        /// that RetornaStatusImpLeitura gives after its longer chain.
        /// </summary>
        private RetornoIF RetornaStatusImpLeituraReduzido()
        {
            RetornoIF retorno = RetornaStatus(24);

            if (retorno.Retorno.Codigo == 263)
            {
                retorno = RetornaStatus(19);

                if (retorno.Retorno.Codigo == 264)
                {
                    retorno.Retorno = RetornoIF.RetornaMensagem(285);
                }
            }

            return retorno;
        }

        /// <summary>
        /// The longest chain is 24→263, 19→264, 13→265 or 251, 25→273, 26→278 and 11→266, ending in
        /// 286. Each RetornaStatus call replaces retorno, so the returned object comes from the
        /// last query that ran.
        /// </summary>
        private RetornoIF RetornaStatusImpDoc()
        {
            RetornoIF retorno = RetornaStatus(24);

            if (retorno.Retorno.Codigo == 263)
            {
                retorno = RetornaStatus(19);

                if (retorno.Retorno.Codigo == 264)
                {
                    retorno = RetornaStatus(13);
                    if ((retorno.Retorno.Codigo == 265) || (retorno.Retorno.Codigo == 251))
                    {
                        retorno = RetornaStatus(25);

                        if (retorno.Retorno.Codigo == 273)
                        {
                            retorno = RetornaStatus(26);
                            if (retorno.Retorno.Codigo == 278)
                            {
                                retorno = RetornaStatus(11);
                                if (retorno.Retorno.Codigo == 266)
                                {
                                    retorno.Retorno = RetornoIF.RetornaMensagem(286);
                                }
                            }
                        }
                    }
                }
            }

            return retorno;
        }

        private RetornoIF RetornaStatusReducaoZ()
        {
            // Starts as message -1 so that a path ending before TrataRetorno still returns a
            // defined result. TrataRetorno then replaces the object through its out parameter.
            RetornoIF retorno = new RetornoIF { Retorno = RetornoIF.RetornaMensagem(-1) };

            try
            {

                ECF.EstruturaPastas(true, "Epson");

                // A 67-character buffer for the vendor's journey-data call.
                // RetornaStatusReducaoZDia and LeContatoresFiscal use the same size.
                String szDadosJornada = new String(' ', 67);
                int iRetorno = global::Epson.InterfaceEpson.EPSON_Obter_Dados_Jornada(ref szDadosJornada);
                // TrataRetorno's int return is ignored; only the RetornoIF it produces decides
                // whether the buffer is read.
                TrataRetorno(iRetorno, out retorno);

                if (retorno.Retorno.Codigo == 1)
                {
                     // Zero-based index 65 is the 66th character. "0" gives 266. Any other
                     // character takes the else branch, and so does "" when the buffer came back
                     // shorter than 66 characters.
                     String szStatusR = SeparaString(szDadosJornada, 65, 1);
                    if (szStatusR == "0")
                    {
                        retorno.Retorno = RetornoIF.RetornaMensagem(266);
                    }
                        //Redução Pendente
                    else
                    {
                        retorno.Retorno = RetornoIF.RetornaMensagem(128);
                    }
                }

            }
            catch (Exception ex)
            {
                retorno.Retorno = RetornoIF.RetornaMensagem(0);
                retorno.Erros.Add(RetornoIF.RetornaMensagem(2, ex));
            }

            ECF.EstruturaPastas(false, "Epson");

            return retorno;
        }

        private RetornoIF RetornaStatusReducaoZDia()
        {
            RetornoIF retorno = new RetornoIF { Retorno = RetornoIF.RetornaMensagem(-1) };

            try
            {

                ECF.EstruturaPastas(true, "Epson");

                // Same journey-data read as RetornaStatusReducaoZ, but the flag is taken from
                // index 64 instead of index 65.
                String szDadosJornada = new String(' ', 67);

                int iRetorno = global::Epson.InterfaceEpson.EPSON_Obter_Dados_Jornada(ref szDadosJornada);
                TrataRetorno(iRetorno, out retorno);

                // Index 64 is read only when TrataRetorno reported success (1): "0" gives 458,
                // anything else, including an empty read, gives 302. Otherwise its result is
                // returned unchanged.
                if (retorno.Retorno.Codigo == 1)
                {
                    String szStatusD = SeparaString(szDadosJornada, 64, 1);

                    if (szStatusD == "0")
                    {
                        retorno.Retorno = RetornoIF.RetornaMensagem(458);
                    }
                    else
                    {
                        retorno.Retorno = RetornoIF.RetornaMensagem(302);
                    }
                }

            }
            catch (Exception ex)
            {
                // On an exception, the current RetornoIF gets method code 0 and the exception as
                // message 2 in Erros. That object is either the initial one or the one built by
                // TrataRetorno.
                retorno.Retorno = RetornoIF.RetornaMensagem(0);
                retorno.Erros.Add(RetornoIF.RetornaMensagem(2, ex));
            }

            ECF.EstruturaPastas(false, "Epson");

            return retorno;
        }

        private RetornoIF ValidaRetornoGerarNfp(int retorno)
        {
            RetornoIF retornoIf;
            // For vendor code -6, the printer state is queried instead of decoding the code. If
            // query 19 reports 264, the result becomes method code 0 with error 455. Any other
            // status is passed through ECF.ConverteRetornoStatusEmRetornoPadrao.
            if (retorno == -6)
            {
                retornoIf = RetornaStatus(19);
                if (retornoIf.Retorno.Codigo == 264)
                {
                    retornoIf.Erros.Add(RetornoIF.RetornaMensagem(455));
                    retornoIf.Retorno = RetornoIF.RetornaMensagem(0);
                }
                else
                {
                    retornoIf = ECF.ConverteRetornoStatusEmRetornoPadrao(retornoIf);
                }
            }
            else
            {
                // Every vendor code other than -6 is decoded by TrataRetorno; its int return is
                // not used here.
                TrataRetorno(retorno, out retornoIf);
            }
            return retornoIf;
        }

        /// <summary>
        /// Trata os retornos dos comandos da Impressora.
        /// </summary>
        /// 
        /// <param name="numRetorno">
        /// Número de retorno do comando executado.
        /// </param>
        /// <param name="retorno">
        /// Objeto do Tipo RetornoIF, contendo o status da impresora.
        /// </param>
        /// 
        /// <returns>Valor do retorno.</returns>
        /// 
        /// <exception cref="ECFException"/>
        /// 
        /// <see cref="Epson"/>
        /// <see cref="ECF.RetornaAviso"/>
        /// <see cref="RetornoIF"/>
        public int TrataRetorno(int numRetorno, out RetornoIF retorno)
        {
            // A new RetornoIF is created for the out parameter, so a caller that reuses a variable
            // gets its earlier result replaced, not merged.
            retorno = new RetornoIF();

            ECF.EstruturaPastas(true, "Epson");

            try
            {
                // Fixed-size buffers of 16, 16, 4 and 100 characters are passed by ref. The vendor
                // call writes the two status strings, the four-character return code and szTensao
                // into them.
                String szRetSts15 = new String(' ', 16);
                String szRetSt16 = new String(' ', 16);
                String szRetorno = new String(' ', 4);
                String szTensao = new String(' ', 100);

                // The printer state is read whatever numRetorno is, because the status strings
                // decide both the switched-off check and the warning or error code below.
                int rCodEP = global::Epson.InterfaceEpson.EPSON_Obter_Estado_ImpressoraEX(ref szRetSts15, ref szRetSt16, ref szRetorno, ref szTensao);

                //Considerada DESLIGADA quando a função retorna todos os parametros em branco
                if (rCodEP == 1
                    && szRetSts15.Replace("\0", "").Trim().Equals("")
                    && szRetSt16.Replace("\0", "").Trim().Equals("")
                    && szRetorno.Replace("\0", "").Trim().Equals(""))
                {
                    // --- Retorno do Metodo
                    retorno.Retorno = RetornaMetodo(0);
                    // --- Retorno de Erro
                    retorno.Erros.Add(RetornaErro("DESL"));
                }
                else
                {
                    // --- Se Sucesso
                    if (numRetorno == 0)
                    {
                        // --- Retorno do Metodo
                        retorno.Retorno = RetornaMetodo(1);

                        // The method result is set before the warning is chosen, so on success
                        // only Aviso depends on the status bits.
                        if (szRetorno.Equals("0000"))
                        {
                            // With return code "0000", only index 15 of the first status string
                            // matters. "1" gives warning 1 and anything else gives warning 0,
                            // which RetornaAviso turns into 251 or 250.
                            retorno.Aviso = RetornaAviso(SeparaString(szRetSts15, 15, 1).Equals("1") ? 1 : 0);
                        }
                        else
                        {
                            // Otherwise a code is derived from the status bits, and index 2 takes
                            // priority over index 3. Example: szRetSts15 "0001000000000000" has
                            // '0' at index 2 and '1' at index 3, so szRetorno becomes "0003".
                            // TrataAvisoEpson maps that to 5, and RetornaAviso returns message
                            // 254.
                            if (SeparaString(szRetSts15, 2, 1) == "1")
                            {
                                szRetorno = "0002"; // 0002-Situação do ECF Inválida, Comando não permitido nesta situação.
                            }
                            else
                            {
                                szRetorno = SeparaString(szRetSts15, 3, 1) == "1" ? "0003" : "0004"; // 0003-Impressora sem papel
                            }
                            // --- Retorno de Aviso

                            retorno.Aviso = RetornaAviso(TrataAvisoEpson(szRetorno));
                        }
                    }
                    // --- Não executou o comando
                    else
                    {
                        // --- Retorno do Metodo
                        retorno.Retorno = RetornaMetodo(0);
                        // --- Retorno de Erro
                        if (SeparaString(szRetSts15, 2, 1) == "1")
                        {
                            // When index 2 is "1", the device's code is overwritten here. This
                            // also keeps the "0000" check below from matching.
                            szRetorno = "0304"; // Situação do ECF Inválida, Comando não permitido nesta situação.
                        }
                        // A failed command whose code still reads "0000" is reported as "0001", so
                        // this branch never adds the no-error code to Erros. Any other
                        // four-character code goes to RetornaErro unchanged.
                        if (szRetorno.Equals("0000"))
                        {
                            szRetorno = "0001"; //0001-Erro de Comunicação com o ECF

                        }
                        retorno.Erros.Add(RetornaErro(szRetorno));
                    }
                }
            }
            catch (Exception)
            {
                // An exception adds error 0 and warning -1, closes the folder bracket itself and
                // returns 0, skipping the normal exit below.
                retorno.Erros.Add(RetornaErro(0));
                retorno.Aviso = RetornaAviso(-1);

                ECF.EstruturaPastas(false, "Epson");

                return 0;
            }

            // Outside the catch, the return value depends only on numRetorno: 0 gives 1 and
            // anything else gives 0. This holds even when the printer was judged switched off and
            // the method result was set to 0.
            int ret = (numRetorno == 0 ? 1 : 0);

            ECF.EstruturaPastas(false, "Epson");

            return ret;
        }

        /// <summary>
        /// Normaliza o Aviso do Fabricante.
        /// </summary>
        /// 
        /// <param name="szRetornoComando">
        /// Retorno do Comando.
        /// </param>
        /// 
        /// <returns>
        /// Retorna o valor numérico do aviso.
        /// </returns>
        /// 
        /// <see cref="ECF.MensagemRetornoECF"/>
        /// <see cref="RetornoIF"/>
        private int TrataAvisoEpson(string szRetornoComando)
        {
            // Codes not listed keep -1, which RetornaAviso maps to message -1 through its default
            // branch. For example, "0001" gives -1.
            int num = -1;

            switch (szRetornoComando)
            {
                case "0000":
                    num = 0;
                    break;
                case "0305":
                    num = 1;
                    break;
                case "0002":
                case "0304":
                    num = 2;
                    break;
                case "0003":
                case "0004":
                    num = 5;
                    break;
            }

            return num;
        }

        /// <summary>
        /// Retorna o texto informativo do código de aviso.
        /// </summary>
        /// 
        /// <param name="numAviso">
        /// Número do aviso do fabricante.
        /// </param>
        /// 
        /// <returns>
        /// Retorna uma string contendo a descrição textual do código de aviso.
        /// </returns>
        /// 
        /// <see cref="RetornoIF"/>
        public MensagemIF RetornaAviso(int numAviso)
        {
            MensagemIF msgAviso;
            // Any number other than 0, 1, 2 or 5 falls to the default and yields message -1, the
            // same value this class uses as its initial result.
            switch (numAviso)
            {
                case 0: // Retorno de Aviso Negativo, Retorno Normal
                    msgAviso = RetornoIF.RetornaMensagem(250);
                    break;
                case 1: // Redução Z Pendente
                    msgAviso = RetornoIF.RetornaMensagem(251);
                    break;
                case 2: // Erro de comunicaçăo com a impressora
                    msgAviso = RetornoIF.RetornaMensagem(249);
                    break;
                case 5: // Erro de impressora sem papel
                    msgAviso = RetornoIF.RetornaMensagem(254);
                    break;
                default:
                    msgAviso = RetornoIF.RetornaMensagem(-1);
                    break;
            }
            return msgAviso;
        }

        /// <summary>
        /// Separa os datos conforme os argumentos passados.
        /// </summary>
        /// 
        /// <param name="str">
        /// String que contém os dados.
        /// </param>
        /// <param name="inicio">
        /// Valor do Inicio do substring
        /// </param>
        /// <param name="tamanho">
        /// Valor do tamanho do substring
        /// </param>
        /// 
        /// <returns>
        /// Retorna um string com os Dados Cortados
        /// </returns>
        private static string SeparaString(string str, int inicio, int tamanho)
        {
            // Positions are zero-based and the slice must fit entirely. ("ABCDE", 3, 2) gives
            // "DE", while ("ABCDE", 4, 2) gives "" because 5 < 6. A null string or a negative
            // start or length throws inside the try and also yields "", so callers compare against
            // "" instead of catching exceptions.
            try
            {
                string szDados = "";
                if (!(str.Length < (inicio + tamanho)))
                {
                    szDados = str.Substring(inicio, tamanho);
                }
                return szDados;
            }
            catch
            {
                return "";
            }
        }

        /// <summary>
        /// Separa os Totalizadores Não Fiscais
        /// </summary>
        /// 
        /// <param name="nomeTnfs">
        /// Nome dos Totalizadores.
        /// </param>
        /// <param name="lstTnfs">
        /// Lista dos Totalizadores.
        /// </param>
        /// 
        /// <exception cref="ECFException"/>
        /// 
        /// <see cref="ECFException"/>
        private static TotalizadoresNaoFiscaisIF PreencheTotalizadoresNaoFiscaisIf(string[] nomeTnfs, List<string> lstTnfs)
        {
            // Names and values are matched by position: nomeTnfs[i] supplies the name of totalizer
            // T01..T20, and lstTnfs[i] supplies its value and Ceo. Only indexes 0 to 19 have a
            // case, so names after the twentieth are skipped. A shorter lstTnfs leaves the missing
            // Ceo and value fields at 0, because the helpers swallow the index error.
            TotalizadoresNaoFiscaisIF retorno = new TotalizadoresNaoFiscaisIF();

            // The loop count comes from nomeTnfs, not from lstTnfs.
            for (int i = 0; i < nomeTnfs.Length; i++)
            {
                switch (i)
                {
                    case 0:
                        retorno.T01.Ceo = RetornaCeoTnfs(lstTnfs, i);
                        retorno.T01.Nome = nomeTnfs[i];
                        retorno.T01.Valor = RetornaValorTnfs(lstTnfs, i);
                        break;
                    case 1:
                        retorno.T02.Ceo = RetornaCeoTnfs(lstTnfs, i);
                        retorno.T02.Nome = nomeTnfs[i];
                        retorno.T02.Valor = RetornaValorTnfs(lstTnfs, i);
                        break;
                    case 2:
                        retorno.T03.Ceo = RetornaCeoTnfs(lstTnfs, i);
                        retorno.T03.Nome = nomeTnfs[i];
                        retorno.T03.Valor = RetornaValorTnfs(lstTnfs, i);
                        break;
                    case 3:
                        retorno.T04.Ceo = RetornaCeoTnfs(lstTnfs, i);
                        retorno.T04.Nome = nomeTnfs[i];
                        retorno.T04.Valor = RetornaValorTnfs(lstTnfs, i);
                        break;
                    case 4:
                        retorno.T05.Ceo = RetornaCeoTnfs(lstTnfs, i);
                        retorno.T05.Nome = nomeTnfs[i];
                        retorno.T05.Valor = RetornaValorTnfs(lstTnfs, i);
                        break;
                    case 5:
                        retorno.T06.Ceo = RetornaCeoTnfs(lstTnfs, i);
                        retorno.T06.Nome = nomeTnfs[i];
                        retorno.T06.Valor = RetornaValorTnfs(lstTnfs, i);
                        break;
                    case 6:
                        retorno.T07.Ceo = RetornaCeoTnfs(lstTnfs, i);
                        retorno.T07.Nome = nomeTnfs[i];
                        retorno.T07.Valor = RetornaValorTnfs(lstTnfs, i);
                        break;
                    case 7:
                        retorno.T08.Ceo = RetornaCeoTnfs(lstTnfs, i);
                        retorno.T08.Nome = nomeTnfs[i];
                        retorno.T08.Valor = RetornaValorTnfs(lstTnfs, i);
                        break;
                    case 8:
                        retorno.T09.Ceo = RetornaCeoTnfs(lstTnfs, i);
                        retorno.T09.Nome = nomeTnfs[i];
                        retorno.T09.Valor = RetornaValorTnfs(lstTnfs, i);
                        break;
                    case 9:
                        retorno.T10.Ceo = RetornaCeoTnfs(lstTnfs, i);
                        retorno.T10.Nome = nomeTnfs[i];
                        retorno.T10.Valor = RetornaValorTnfs(lstTnfs, i);
                        break;
                    case 10:
                        retorno.T11.Ceo = RetornaCeoTnfs(lstTnfs, i);
                        retorno.T11.Nome = nomeTnfs[i];
                        retorno.T11.Valor = RetornaValorTnfs(lstTnfs, i);
                        break;
                    case 11:
                        retorno.T12.Ceo = RetornaCeoTnfs(lstTnfs, i);
                        retorno.T12.Nome = nomeTnfs[i];
                        retorno.T12.Valor = RetornaValorTnfs(lstTnfs, i);
                        break;
                    case 12:
                        retorno.T13.Ceo = RetornaCeoTnfs(lstTnfs, i);
                        retorno.T13.Nome = nomeTnfs[i];
                        retorno.T13.Valor = RetornaValorTnfs(lstTnfs, i);
                        break;
                    case 13:
                        retorno.T14.Ceo = RetornaCeoTnfs(lstTnfs, i);
                        retorno.T14.Nome = nomeTnfs[i];
                        retorno.T14.Valor = RetornaValorTnfs(lstTnfs, i);
                        break;
                    case 14:
                        retorno.T15.Ceo = RetornaCeoTnfs(lstTnfs, i);
                        retorno.T15.Nome = nomeTnfs[i];
                        retorno.T15.Valor = RetornaValorTnfs(lstTnfs, i);
                        break;
                    case 15:
                        retorno.T16.Ceo = RetornaCeoTnfs(lstTnfs, i);
                        retorno.T16.Nome = nomeTnfs[i];
                        retorno.T16.Valor = RetornaValorTnfs(lstTnfs, i);
                        break;
                    case 16:
                        retorno.T17.Ceo = RetornaCeoTnfs(lstTnfs, i);
                        retorno.T17.Nome = nomeTnfs[i];
                        retorno.T17.Valor = RetornaValorTnfs(lstTnfs, i);
                        break;
                    case 17:
                        retorno.T18.Ceo = RetornaCeoTnfs(lstTnfs, i);
                        retorno.T18.Nome = nomeTnfs[i];
                        retorno.T18.Valor = RetornaValorTnfs(lstTnfs, i);
                        break;
                    case 18:
                        retorno.T19.Ceo = RetornaCeoTnfs(lstTnfs, i);
                        retorno.T19.Nome = nomeTnfs[i];
                        retorno.T19.Valor = RetornaValorTnfs(lstTnfs, i);
                        break;
                    case 19:
                        retorno.T20.Ceo = RetornaCeoTnfs(lstTnfs, i);
                        retorno.T20.Nome = nomeTnfs[i];
                        retorno.T20.Valor = RetornaValorTnfs(lstTnfs, i);
                        break;
                }
            }

            return retorno;
        }

        private static TotalizadoresNaoFiscaisIF PreencheTotalizadoresNaoFiscaisIf(List<string> lstTnfs)
        {
            // Each list entry is one fixed-width record. Characters 2–16 hold the name, characters
            // 17–29 hold the value text passed to ECF.FormataDecimal, and characters 30–33 hold
            // the Ceo. A field whose slice runs past the end of the entry reads as "" through
            // SeparaString, and entries after the twentieth are ignored.
            TotalizadoresNaoFiscaisIF retorno = new TotalizadoresNaoFiscaisIF();

            for (int i = 0; i < lstTnfs.Count; i++)
            {
                switch (i)
                {
                    case 0:
                        retorno.T01.Ceo = SeparaString(lstTnfs[i], 30, 4).ToInt32();
                        retorno.T01.Nome = SeparaString(lstTnfs[i], 2, 15);
                        retorno.T01.Valor = ECF.FormataDecimal(SeparaString(lstTnfs[i], 17, 13));
                        break;
                    case 1:
                        retorno.T02.Ceo = SeparaString(lstTnfs[i], 30, 4).ToInt32();
                        retorno.T02.Nome = SeparaString(lstTnfs[i], 2, 15);
                        retorno.T02.Valor = ECF.FormataDecimal(SeparaString(lstTnfs[i], 17, 13));
                        break;
                    case 2:
                        retorno.T03.Ceo = SeparaString(lstTnfs[i], 30, 4).ToInt32();
                        retorno.T03.Nome = SeparaString(lstTnfs[i], 2, 15);
                        retorno.T03.Valor = ECF.FormataDecimal(SeparaString(lstTnfs[i], 17, 13));
                        break;
                    case 3:
                        retorno.T04.Ceo = SeparaString(lstTnfs[i], 30, 4).ToInt32();
                        retorno.T04.Nome = SeparaString(lstTnfs[i], 2, 15);
                        retorno.T04.Valor = ECF.FormataDecimal(SeparaString(lstTnfs[i], 17, 13));
                        break;
                    case 4:
                        retorno.T05.Ceo = SeparaString(lstTnfs[i], 30, 4).ToInt32();
                        retorno.T05.Nome = SeparaString(lstTnfs[i], 2, 15);
                        retorno.T05.Valor = ECF.FormataDecimal(SeparaString(lstTnfs[i], 17, 13));
                        break;
                    case 5:
                        retorno.T06.Ceo = SeparaString(lstTnfs[i], 30, 4).ToInt32();
                        retorno.T06.Nome = SeparaString(lstTnfs[i], 2, 15);
                        retorno.T06.Valor = ECF.FormataDecimal(SeparaString(lstTnfs[i], 17, 13));
                        break;
                    case 6:
                        retorno.T07.Ceo = SeparaString(lstTnfs[i], 30, 4).ToInt32();
                        retorno.T07.Nome = SeparaString(lstTnfs[i], 2, 15);
                        retorno.T07.Valor = ECF.FormataDecimal(SeparaString(lstTnfs[i], 17, 13));
                        break;
                    case 7:
                        retorno.T08.Ceo = SeparaString(lstTnfs[i], 30, 4).ToInt32();
                        retorno.T08.Nome = SeparaString(lstTnfs[i], 2, 15);
                        retorno.T08.Valor = ECF.FormataDecimal(SeparaString(lstTnfs[i], 17, 13));
                        break;
                    case 8:
                        retorno.T09.Ceo = SeparaString(lstTnfs[i], 30, 4).ToInt32();
                        retorno.T09.Nome = SeparaString(lstTnfs[i], 2, 15);
                        retorno.T09.Valor = ECF.FormataDecimal(SeparaString(lstTnfs[i], 17, 13));
                        break;
                    case 9:
                        retorno.T10.Ceo = SeparaString(lstTnfs[i], 30, 4).ToInt32();
                        retorno.T10.Nome = SeparaString(lstTnfs[i], 2, 15);
                        retorno.T10.Valor = ECF.FormataDecimal(SeparaString(lstTnfs[i], 17, 13));
                        break;
                    case 10:
                        retorno.T11.Ceo = SeparaString(lstTnfs[i], 30, 4).ToInt32();
                        retorno.T11.Nome = SeparaString(lstTnfs[i], 2, 15);
                        retorno.T11.Valor = ECF.FormataDecimal(SeparaString(lstTnfs[i], 17, 13));
                        break;
                    case 11:
                        retorno.T12.Ceo = SeparaString(lstTnfs[i], 30, 4).ToInt32();
                        retorno.T12.Nome = SeparaString(lstTnfs[i], 2, 15);
                        retorno.T12.Valor = ECF.FormataDecimal(SeparaString(lstTnfs[i], 17, 13));
                        break;
                    case 12:
                        retorno.T13.Ceo = SeparaString(lstTnfs[i], 30, 4).ToInt32();
                        retorno.T13.Nome = SeparaString(lstTnfs[i], 2, 15);
                        retorno.T13.Valor = ECF.FormataDecimal(SeparaString(lstTnfs[i], 17, 13));
                        break;
                    case 13:
                        retorno.T14.Ceo = SeparaString(lstTnfs[i], 30, 4).ToInt32();
                        retorno.T14.Nome = SeparaString(lstTnfs[i], 2, 15);
                        retorno.T14.Valor = ECF.FormataDecimal(SeparaString(lstTnfs[i], 17, 13));
                        break;
                    case 14:
                        retorno.T15.Ceo = SeparaString(lstTnfs[i], 30, 4).ToInt32();
                        retorno.T15.Nome = SeparaString(lstTnfs[i], 2, 15);
                        retorno.T15.Valor = ECF.FormataDecimal(SeparaString(lstTnfs[i], 17, 13));
                        break;
                    case 15:
                        retorno.T16.Ceo = SeparaString(lstTnfs[i], 30, 4).ToInt32();
                        retorno.T16.Nome = SeparaString(lstTnfs[i], 2, 15);
                        retorno.T16.Valor = ECF.FormataDecimal(SeparaString(lstTnfs[i], 17, 13));
                        break;
                    case 16:
                        retorno.T17.Ceo = SeparaString(lstTnfs[i], 30, 4).ToInt32();
                        retorno.T17.Nome = SeparaString(lstTnfs[i], 2, 15);
                        retorno.T17.Valor = ECF.FormataDecimal(SeparaString(lstTnfs[i], 17, 13));
                        break;
                    case 17:
                        retorno.T18.Ceo = SeparaString(lstTnfs[i], 30, 4).ToInt32();
                        retorno.T18.Nome = SeparaString(lstTnfs[i], 2, 15);
                        retorno.T18.Valor = ECF.FormataDecimal(SeparaString(lstTnfs[i], 17, 13));
                        break;
                    case 18:
                        retorno.T19.Ceo = SeparaString(lstTnfs[i], 30, 4).ToInt32();
                        retorno.T19.Nome = SeparaString(lstTnfs[i], 2, 15);
                        retorno.T19.Valor = ECF.FormataDecimal(SeparaString(lstTnfs[i], 17, 13));
                        break;
                    case 19:
                        retorno.T20.Ceo = SeparaString(lstTnfs[i], 30, 4).ToInt32();
                        retorno.T20.Nome = SeparaString(lstTnfs[i], 2, 15);
                        retorno.T20.Valor = ECF.FormataDecimal(SeparaString(lstTnfs[i], 17, 13));
                        break;
                }
            }

            return retorno;
        }

        private static decimal RetornaValorTnfs(List<string> listaTnfs, int indice)
        {
            // The value occupies the first 13 characters of the entry. An entry shorter than 13
            // characters, a missing index, a null list or an exception from FormataDecimal all
            // leave 0, because every exception is swallowed.
            decimal valor = new decimal();
            try
            {
                if (!(listaTnfs[indice].Length < 13))
                {
                    valor = ECF.FormataDecimal(SeparaString(listaTnfs[indice], 0, 13));
                }
            }
            catch
            {
            }
            return valor;
        }

        private static int RetornaCeoTnfs(List<string> listaTnfs, int indice)
        {
            // The Ceo is the four characters after the 13-character value, at positions 13–16. It
            // is read only from entries of at least 17 characters; otherwise, or on any exception,
            // the result is 0.
            int ceo = 0;
            try
            {
                if (!(listaTnfs[indice].Length < 17))
                {
                    ceo = SeparaString(listaTnfs[indice], 13, 4).ToInt32();
                }
            }
            catch
            {
            }
            return ceo;
        }

        private static List<string> RetornaLista(string str, int length)
        {
            // Splits str into consecutive blocks of length characters. Example: "AAABBBCC" with
            // length 3 gives ["AAA", "BBB"]; the trailing "CC" is dropped because it is shorter
            // than a full block.
            return RetornaLista(str, 0, length, length);
        }

        private static List<string> RetornaLista(string str, int startIndex, int length, int row)
        {
            // Walks str one row of row characters at a time and keeps the trimmed slice
            // (startIndex, length) of each row. Rows are taken while at least row characters
            // remain, so row must be greater than 0 for str to shrink and the loop to end. A null
            // str throws inside the try and yields an empty list.
            List<string> lst = new List<string>();
            try
            {
                while (!(str.Length < row))
                {
                    lst.Add(SeparaString(str, startIndex, length).Trim());
                    // Removing the consumed row makes startIndex relative to the start of the next
                    // row, so the same offsets apply to every record.
                    str = str.Remove(0, row);
                }
            }
            catch (Exception)
            {
                // ignorado
            }
            return lst;
        }

        /// <summary>
        /// Le os Contadores Fiscais.
        /// </summary>
        /// 
        /// <param name="contadores">
        /// Objeto ContadoresIF
        /// </param>
        /// 
        /// <returns>
        /// Retorna um objeto do tipo <see cref="RetornoIF"/>
        /// </returns>
        /// 
        /// <exception cref="ECFException"/>
        /// 
        /// <see cref="ECF"/>
        /// <see cref="ECF.RetornaAviso"/>
        /// <see cref="RetornoIF"/>
        private RetornoIF LeContatoresFiscal(out ContadoresIF contadores)
        {
            RetornoIF retorno = new RetornoIF { Retorno = RetornoIF.RetornaMensagem(-1) };
            contadores = new ContadoresIF();

            try
            {
                ECF.EstruturaPastas(true, "Epson");
                // An 84-character buffer of six-digit fields placed back to back. Each counter is
                // cut from its own offset, for example COO from 0–5, CRZ from 6–11 and NCN from
                // 66–71.
                String sContadores = new String(' ', 84);

                int iRetorno = global::Epson.InterfaceEpson.EPSON_Obter_Contadores(ref sContadores);
                TrataRetorno(iRetorno, out retorno);

                ECF.EstruturaPastas(true, "Epson");

                // Counters are parsed only when TrataRetorno's result has method code 1; otherwise
                // contadores stays a fresh ContadoresIF.
                if (retorno.Retorno.Codigo == 1)
                {
                    contadores.COO = SeparaString(sContadores, (0), (6)).ToInt32();
                    contadores.CRZ = SeparaString(sContadores, (6), (6)).ToInt32();
                    contadores.CRO = SeparaString(sContadores, (12), (6)).ToInt32();
                    contadores.GNF = SeparaString(sContadores, (18), (6)).ToInt32();
                    contadores.CDC = SeparaString(sContadores, (24), (6)).ToInt32();
                    contadores.NFC = SeparaString(sContadores, (30), (6)).ToInt32();
                    contadores.GRG = SeparaString(sContadores, (36), (6)).ToInt32();
                    contadores.CCF = SeparaString(sContadores, (42), (6)).ToInt32();
                    contadores.CFC = SeparaString(sContadores, (48), (6)).ToInt32();
                    contadores.CFD = SeparaString(sContadores, (54), (6)).ToInt32();
                    contadores.NCN = SeparaString(sContadores, (66), (6)).ToInt32();

                    string sJornada = new String(' ', 67);
                    // This second vendor call does not go through TrataRetorno; its raw return
                    // value alone decides whether the two fields below are read.
                    iRetorno = global::Epson.InterfaceEpson.EPSON_Obter_Dados_Jornada(ref sJornada);

                    if (iRetorno == 0)
                    {
                        // Two more counters come from the 67-character journey data, six
                        // characters at index 46 and six at index 28.
                        contadores.CRZ_Restante = SeparaString(sJornada, 46, 6).ToInt32();
                        contadores.COOi = SeparaString(sJornada, 28, 6).ToInt32();
                    }


                }
            }
            catch (Exception ex)
            {
                // On an exception, counters already parsed stay in contadores, while the result
                // carries code 0 and the exception as message 2.
                retorno.Retorno = RetornoIF.RetornaMensagem(0);
                retorno.Erros.Add(RetornoIF.RetornaMensagem(2, ex));
            }
            ECF.EstruturaPastas(false, "Epson");
            return retorno;
        }

        #endregion

        #region Metodos Locales

        /// <summary>
        /// Verifica se o Diretorio é valido, e se existe, se não cria
        /// </summary>
        /// 
        /// <param name="diretorio">
        /// Caminho a ser Verificado.
        /// </param>
        /// 
        /// <returns>
        /// Retorna um objeto do tipo <see cref="RetornoIF"/>
        /// </returns>
        /// 
        /// <exception cref="ECFException"/>
        /// 
        /// <see cref="ECF"/>
        /// <see cref="RetornoIF"/>
        private static RetornoIF VerificaDiretorio(ref string diretorio)
        {
            RetornoIF retorno = new RetornoIF { Retorno = RetornoIF.RetornaMensagem(-1) };

            try
            {
                // A null or empty path skips all work and returns the initial message -1 with no
                // errors.
                if (!string.IsNullOrEmpty(diretorio))
                {
                    // Appends a trailing backslash when it is missing. Because the parameter is
                    // ref, the caller's string changes too; for example, "C:\Dados" becomes
                    // "C:\Dados\".
                    int temp = diretorio.Length - 1;
                    if (!diretorio.Substring(temp, 1).Equals(@"\"))
                    {
                        diretorio += @"\";
                    }

                    DirectoryInfo info = new DirectoryInfo(diretorio);
                    // DirectoryInfo caches its Exists state. The check below therefore uses the
                    // instance returned by CreateDirectory, not the one built before the folder
                    // existed.
                    if (!info.Exists)
                        info = Directory.CreateDirectory(diretorio);

                    if (!info.Exists)
                    {
                        retorno.Erros.Add(RetornoIF.RetornaMensagem(323));
                    }
                    else
                    {
                        // Probes the folder by writing an empty log_temp.txt through
                        // FileHelper.Write, and deletes the file only when Write returned 1. The
                        // method code is set to 1 in this branch whether or not that write
                        // succeeded.
                        var sucesso = Draberix.Framework.IO.FileHelper.Write(diretorio + "log_temp.txt", "", true, Encoding.ASCII, false, false) == 1;

                        if (sucesso)
                            Draberix.Framework.IO.FileHelper.Delete(diretorio + "log_temp.txt");

                        retorno.Retorno.Codigo = 1;
                    }
                }
            }
            catch
            {
                // Any exception, for example from CreateDirectory on an invalid path, gives method
                // code 0 with error 323.
                retorno.Retorno = RetornoIF.RetornaMensagem(0);
                retorno.Erros.Add(RetornoIF.RetornaMensagem(323));
            }

            return retorno;
        }
        #endregion

        #region métodos auxiliares

        /// <summary>
        /// Feeds seven lines when no count is given.
        /// </summary>
        private RetornoIF AvancaPapel(int linhas = 7)
        {
            RetornoIF retorno = new RetornoIF { Retorno = RetornoIF.RetornaMensagem(-1) };

            try
            {
                ECF.EstruturaPastas(true, "Epson");

                int Retorno = global::Epson.InterfaceEpson.EPSON_Impressora_Avancar_Papel(linhas);

                // TrataRetorno's int result is ignored, and its RetornoIF becomes the default
                // answer.
                TrataRetorno(Retorno, out retorno);

                // --- Se a ECF retornar erro, verifica efetivamente o status.
                if (retorno.Erros.Count > 0 && !retorno.Erros.Exists(e => e.Codigo == 258))
                {
                    // An error other than 258 triggers a fresh status query 27. A 283 from that
                    // query keeps TrataRetorno's result, and any other status replaces it with the
                    // converted status. When Erros is empty or already holds a 258, no status
                    // query runs.
                    var sts = RetornaStatus(27);

                    if (sts.Retorno.Codigo != 283)
                        retorno = ECF.ConverteRetornoStatusEmRetornoPadrao(sts);
                }
            }
            catch (Exception e)
            {
                // An exception from the feed call or the status query yields method code 0 with
                // the exception as message 2.
                retorno.Retorno = RetornoIF.RetornaMensagem(0);
                retorno.Erros.Add(RetornoIF.RetornaMensagem(2, e));
            }

            // Reached after both the normal path and the catch.
            ECF.EstruturaPastas(false, "Epson");

            return retorno;
        }

        #endregion
    }
}
