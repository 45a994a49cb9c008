/*
 * Drives a device through static EpsonFrameWork calls and reports outcomes as a RetornoDual that
 * holds a main message and a list of errors. Every print and device command first runs status
 * checks. RetornaStatusDllFabricante looks for the driver DLL on disk, and the status readers map
 * values from EpsonFrameWork.Le_Status to message codes, which RetornaStatusImpDoc chains into the
 * single code 286 that print methods require. When a check fails, its result is passed to
 * DUAL.ConverteRetornoStatusEmRetornoPadrao. When it passes, content is formatted into a tagged
 * string and sent with ImprimeTextoTag or a bar code call, and TrataRetorno turns the integer
 * reply into messages. The configuration object supplies font widths for file printing and the
 * port and speed for automatic connection. The status and command methods catch exceptions and
 * report them as message 0 with error 2 instead of throwing.
 */
using System;
using System.Collections.Generic;
using Draberix.Automacao.Dual.Structs;
using Draberix.Automacao.Dual.Enumerados;
using Draberix.Automacao.Dual.Epson.Drivers;
using System.IO;


namespace Draberix.Automacao.Dual.Epson
{
    /// <summary>
    /// Implements the DUAL base and IDUAL with EpsonFrameWork calls. Besides the configuration
    /// field, the class keeps no device state of its own. Each status query reads the device
    /// afresh, so two calls can give different results if the device changes between them.
    /// </summary>
    public class EPFRDUAL : DUAL, IDUAL
    {
        #region Variaveis
            //Declara a classe de Configuração
           public override Draberix.Automacao.Dual.Structs.ICFGDUAL Configuracao
            {
                // Exposes the concrete configuration through the ICFGDUAL type declared by the
                // base class.
                get { return configuracao; }
                // Because of the as cast, assigning null or any ICFGDUAL that is not an
                // EPFRCFGDUAL leaves the field null. ImprimeArquivoTxt and the automatic
                // AbreComunicacao then throw when they read it, and their catch blocks report
                // error 2.
                set { configuracao = value as EPFRCFGDUAL; }
            }
            /// <summary>
            /// Holds the font widths FontePequena, FonteNormal and FonteGrande read by
            /// ImprimeArquivoTxt. It also holds the port, the speed and the Carregar method used by
            /// the automatic AbreComunicacao.
            /// </summary>
            private EPFRCFGDUAL configuracao = null;
        #endregion
        #region Construtor
           /// <summary>
           /// Creates a default configuration so the methods that read it work before anyone
           /// assigns Configuracao. Within this class, Carregar runs only in the automatic
           /// AbreComunicacao, not here.
           /// </summary>
           public EPFRDUAL()
           {
               //Inicializa o objeto de Configuração
               configuracao = new EPFRCFGDUAL();
           }
        #endregion
        #region Metodos Publicos
            /// <summary>
            /// Turns the integer returned by an EpsonFrameWork call into a RetornoDual through the
            /// out parameter. Callers in this class ignore the int result and keep only the out
            /// value, which replaces whatever status result they held before.
            /// </summary>
            public int TrataRetorno(int numRetorno, out RetornoDual retorno)
            {
                // The out value is built fresh on each call, so errors from an earlier call are
                // never carried into this one. Retorno starts as message 0, and only a reply of 1
                // changes it.
                retorno = new RetornoDual();
                retorno.Retorno = RetornoDual.RetornaMensagem(0);
                int resultado = 0;
                int valor = 0;
                int statusPapelTampa = 0;
                
                try
                {
                    //Aciona o tratamento do retorno
                    if (numRetorno == 1)
                    {
                        // A reply of 1 goes through RetornaMetodo, which maps 1 to message 1; no
                        // error is added in this case.
                        retorno.Retorno = this.RetornaMetodo(numRetorno);
                    }
                    else
                    {
                        // A reply of 0 is not looked up as error 0 but reported as error 258.
                        // Example: ImprimeTextoTag returning 0 gives Retorno = message 0 and Erros
                        // = [message 258].
                        if (numRetorno == 0)
                        {
                            retorno.Erros.Add(this.RetornaErro(258));
                        }
                        else
                        {
                            // Any other reply is looked up by RetornaErro. Values 2 to 18 get the
                            // message with the same number, while values outside its switch, such
                            // as -1 or 99, add an empty default MensagemDual.
                            retorno.Erros.Add(this.RetornaErro(numRetorno));
                        }
                    }

                    //Preenche o aviso
                    retorno.Aviso = this.RetornaAviso(statusPapelTampa);

                    //Verifica se a operação foi sucesso
                    if (statusPapelTampa == 0 && valor == 0 && numRetorno == 1)
                    {
                        // With statusPapelTampa and valor left at 0 above, this gives 1 exactly
                        // when the reply was 1. Every other reply, or an exception, gives 0.
                        resultado = 1;
                    }

                    return resultado;
                }
                catch (Exception ex)
                {
                    // An exception while building the messages adds message 247 as an error, and
                    // Retorno keeps whatever was set before the failure.
                    retorno.Erros.Add(RetornoDual.RetornaMensagem(247));

                    //Preenche o aviso
                    retorno.Aviso = this.RetornaAviso(statusPapelTampa);
                    return resultado;
                }
            }

            /// <summary>
            /// Retorna a mensagem de erro de acordo com o parâmetro passado
            /// </summary>
            /// <param name="numErro">Código do erro</param>
            /// <returns>Mensagem de erro</returns>
            public MensagemDual RetornaErro(int numErro)
            {
                MensagemDual resultado = new MensagemDual();
                // Codes 0 to 18 and 258 map to the message with the same number. Any other code
                // falls through the switch and returns the new empty MensagemDual created above
                // rather than null.
                switch (numErro)
                {
                    //Erros da DLL
                    case 258:
                        resultado = RetornoDual.RetornaMensagem(258);
                        break;
                    case 0:
                        resultado = RetornoDual.RetornaMensagem(0);
                        break;
                    case 1:
                        resultado = RetornoDual.RetornaMensagem(1);
                        break;
                    case 2:
                        resultado = RetornoDual.RetornaMensagem(2);
                        break;
                    case 3:
                        resultado = RetornoDual.RetornaMensagem(3);
                        break;
                    case 4:
                        resultado = RetornoDual.RetornaMensagem(4);
                        break;
                    case 5:
                        resultado = RetornoDual.RetornaMensagem(5);
                        break;
                    case 6:
                        resultado = RetornoDual.RetornaMensagem(6);
                        break;
                    case 7:
                        resultado = RetornoDual.RetornaMensagem(7);
                        break;
                    case 8:
                        resultado = RetornoDual.RetornaMensagem(8);
                        break;
                    case 9:
                        resultado = RetornoDual.RetornaMensagem(9);
                        break;
                    case 10:
                        resultado = RetornoDual.RetornaMensagem(10);
                        break;
                    case 11:
                        resultado = RetornoDual.RetornaMensagem(11);
                        break;
                    case 12:
                        resultado = RetornoDual.RetornaMensagem(12);
                        break;
                    case 13:
                        resultado = RetornoDual.RetornaMensagem(13);
                        break;
                    case 14:
                        resultado = RetornoDual.RetornaMensagem(14);
                        break;
                    case 15:
                        resultado = RetornoDual.RetornaMensagem(15);
                        break;
                    case 16:
                        resultado = RetornoDual.RetornaMensagem(16);
                        break;
                    case 17:
                        resultado = RetornoDual.RetornaMensagem(17);
                        break;
                    case 18:
                        resultado = RetornoDual.RetornaMensagem(18);
                        break;
                }
                return resultado;
            }

            /// <summary>
            /// Retorna a mensagem de aviso de acordo com o parâmetro passado
            /// </summary>
            /// <param name="numAviso">Código do Aviso</param>
            /// <returns>Mensagem de aviso</returns>
            public MensagemDual RetornaAviso(int numAviso)
            {
                MensagemDual resultado = new MensagemDual();
                // Maps warning codes to message numbers that differ from the input: 0 gives 250, 1
                // gives 251, 2 gives 14, 4 gives 252, 5 gives 18 and 40 gives 253. TrataRetorno
                // passes 0 here, so its Aviso is message 250.
                switch (numAviso)
                {
                    case 0:
                        resultado = RetornoDual.RetornaMensagem(250);
                        break;
                    case 1:
                        resultado = RetornoDual.RetornaMensagem(251);
                        break;
                    case 2:
                        resultado = RetornoDual.RetornaMensagem(14);
                        break;
                    case 4:
                        resultado = RetornoDual.RetornaMensagem(252);
                        break;
                    case 5:
                        resultado = RetornoDual.RetornaMensagem(18);
                        break;
                    case 40:
                        resultado = RetornoDual.RetornaMensagem(253);
                        break;

                    // Unlisted codes such as 3 or 6 give message -1. By contrast, RetornaErro
                    // returns an empty MensagemDual for codes it does not know.
                    default:
                        resultado = RetornoDual.RetornaMensagem(-1);
                        break;
                }
                return resultado;
            }

            /// <summary>
            /// Retorna a mensagem de aviso de acordo com o parâmetro passado
            /// </summary>
            /// <param name="numMetodo">Código do Metodo</param>
            /// <returns>Mensagem de aviso</returns>
            public MensagemDual RetornaMetodo(int numMetodo)
            {
                MensagemDual resultado = new MensagemDual();
                // Only 0 and 1 are mapped, each to the message with the same number, and
                // TrataRetorno calls this only with 1. Other values return an empty MensagemDual.
                switch (numMetodo)
                {
                    case 0:
                        resultado = RetornoDual.RetornaMensagem(0);
                        break;
                    case 1:
                        resultado = RetornoDual.RetornaMensagem(1);
                        break;
                    
                }
                return resultado;
            }

            /// <summary>
            /// Retorna o status de acordo com o parâmetro passado
            /// </summary>
            /// <param name="codStatus">Código de Status</param>
            /// <returns>Retorno com o status</returns>
            public RetornoDual RetornaStatus(int codStatus)
            {
                RetornoDual retorno = new RetornoDual();
                try
                {
                    //Verifica o tipo de status
                    switch (codStatus)
                    {
                        // Selects one of seven checks by number. RetornaStatusImpDoc uses codes 1
                        // to 4, and the device commands use 6 before talking to the device.
                        // Example: RetornaStatus(6) gives the same result as calling
                        // RetornaStatusImpressoraLigada directly.
                        case 1:
                            retorno = this.RetornaStatusDllFabricante();
                            break;
                        case 2:
                            retorno = this.RetornaStatusEcnfOnline();
                            break;
                        case 3:
                            retorno = this.RetornaStatusPapel();
                            break;
                        case 4:
                            retorno = this.RetornaStatusTampa();
                            break;
                        case 5:
                            retorno = this.RetornaStatusGavetaConectada();
                            break;
                        case 6:
                            retorno = this.RetornaStatusImpressoraLigada();
                            break;
                        case 7:
                            retorno = this.RetornaStatusImpDoc();
                            break;
                        // An unknown code, such as 0 or 8, returns message 0 with error 277
                        // instead of throwing.
                        default:
                            retorno.Retorno = RetornoDual.RetornaMensagem(0);
                            retorno.Erros.Add(RetornoDual.RetornaMensagem(277));
                            break;
                    }
                }
                catch
                {
                    // Exceptions reach this block only when the selected check does not catch them
                    // itself. RetornaStatusDllFabricante and RetornaStatusImpDoc have no try block
                    // of their own.
                    retorno.Retorno = RetornoDual.RetornaMensagem(0);
                    retorno.Erros.Add(RetornoDual.RetornaMensagem(2));
                }
                return retorno;
            }

            /// <summary>
            /// Precondition check used first by AbreComunicacao, SinalSonoro and AcionaGuilhotina,
            /// and by RetornaStatusImpDoc through RetornaStatus(1). It only tests that the file
            /// exists and does not load or call the DLL.
            /// </summary>
            private RetornoDual RetornaStatusDllFabricante()
            {
                RetornoDual resultado = new RetornoDual();
                // The DLL is looked for relative to the folder the program runs from, so a
                // change of working directory does not change this result. Found gives 263,
                // missing gives 247.
                string pasta = AppDomain.CurrentDomain.BaseDirectory.TrimEnd('\\'); 
                // File.Exists returns false instead of throwing for a path it cannot check, so
                // such a case is reported as 247 rather than as an exception.
                Boolean exDriver = File.Exists(pasta + "\\Drivers\\Dual\\Epson\\InterfaceEpsonNF.dll");

                if (exDriver)
                {
                    resultado.Retorno = RetornoDual.RetornaMensagem(263);
                }
                else
                {
                    resultado.Retorno = RetornoDual.RetornaMensagem(247);
                }

                return resultado;
            }

            /// <summary>
            /// Verifica se o status da impressora via dll do ECF esta online
            /// </summary>
            /// <returns>Resultado do verificador</returns>
            public RetornoDual RetornaStatusEcnfOnline()
            {
                RetornoDual retorno = new RetornoDual();
                int status = 0;
                try
                {
                    // The power check runs first. If it does not return 264, its result (35, 258,
                    // or 0 with error 2) becomes this method's result unchanged.
                    retorno = this.RetornaStatusImpressoraLigada();
                    if (retorno.Retorno.Codigo == 264)
                    {
                        // Reads the status a second time, so the value tested here may differ from
                        // the one RetornaStatusImpressoraLigada just saw.
                        status = EpsonFrameWork.Le_Status();
                        // Status 24, 32, 9 or 5 gives message 8, which RetornaStatusImpDoc
                        // requires; any other value gives 7. The power check passes only on 5 or
                        // 24, so 32 and 9 reach this test only if the status changed between the
                        // two reads.
                        if ((status == 24) || (status == 32) || (status == 9) || (status == 5))
                        {
                            retorno.Retorno = RetornoDual.RetornaMensagem(8);
                        }
                        else
                        {
                            retorno.Retorno = RetornoDual.RetornaMensagem(7);
                        }
                    }
                }
                catch
                {
                    retorno.Retorno = RetornoDual.RetornaMensagem(0);
                    retorno.Erros.Add(RetornoDual.RetornaMensagem(2));
                }
                return retorno;
            }

            /// <summary>
            /// Verifica se a impressora esta com ou sem papel, via dll do ECF
            /// </summary>
            /// <returns>Resultado do Verificador</returns>
            public RetornoDual RetornaStatusPapel()
            {
                RetornoDual retorno = new RetornoDual();
                int status = 0;
                try
                {
                    // Reads the status once and maps it: 24 or 9 give message 9, 32 gives 21, 5
                    // gives 251, and anything else gives 23. RetornaStatusImpDoc accepts 9 or 251,
                    // so status values 5, 9 and 24 pass this step.
                    status = EpsonFrameWork.Le_Status();
                    if (status == 24 || status == 9)
                    {
                        retorno.Retorno = RetornoDual.RetornaMensagem(9);

                        if (retorno.Retorno.Codigo == 9)
                        {
                            retorno.Retorno = RetornoDual.RetornaMensagem(9);
                        }
                    }
                    else if (status == 32)
                    {
                        retorno.Retorno = RetornoDual.RetornaMensagem(21);
                    }
                    else if (status == 5)
                    {
                        retorno.Retorno = RetornoDual.RetornaMensagem(251);
                    }
                    else
                    {
                        retorno.Retorno = RetornoDual.RetornaMensagem(23);
                    }

                }
                catch
                {
                    retorno.Retorno = RetornoDual.RetornaMensagem(0);
                    retorno.Erros.Add(RetornoDual.RetornaMensagem(2));
                }
                return retorno;
            }

            /// <summary>
            /// Verifica se a impressora esta com a tampa aberta ou fechada, via dll do ECF
            /// </summary>
            /// <returns>Resultado do Verificador</returns>
            public RetornoDual RetornaStatusTampa()
            {
                RetornoDual retorno = new RetornoDual();
                int status = 0;
                try
                {
                    // Reads the status independently of the other checks. A value of 5, 24 or 32
                    // gives message 13, which RetornaStatusImpDoc requires; every other value,
                    // including 9, gives 14.
                    status = EpsonFrameWork.Le_Status();
                    if (status == 5 || status == 24 || status == 32)
                    {
                        retorno.Retorno = RetornoDual.RetornaMensagem(13);
                    }
                    else
                    {
                        retorno.Retorno = RetornoDual.RetornaMensagem(14);
                    }
                }
                catch
                {
                    retorno.Retorno = RetornoDual.RetornaMensagem(0);
                    retorno.Erros.Add(RetornoDual.RetornaMensagem(2));
                }
                return retorno;
            }

            /// <summary>
            /// Verifica se a impressora esta com a gaveta de dinheiro conectada, via dll do ECF
            /// </summary>
            /// <returns>Resultado do Verificador</returns>
            public RetornoDual RetornaStatusGavetaConectada()
            {
                RetornoDual retorno = new RetornoDual();
                int status = 0;
                string statusGaveta = new string(' ', 32);
                try
                {
                    // The drawer is queried only when the power check returns 264. Otherwise
                    // Retorno is overwritten with 258, so a 35 from the power check is not passed
                    // on.
                    retorno = this.RetornaStatusImpressoraLigada();
                    if (retorno.Retorno.Codigo == 264)
                    {
                        // Uses the separate drawer status read, not Le_Status: 1 gives message 17
                        // and 2 gives 18. Any other value leaves Retorno at 264 from the power
                        // check, so callers see 264 for an unrecognised drawer value.
                        status = EpsonFrameWork.Le_Status_Gaveta();
                        if (status == 1)
                        {
                            retorno.Retorno = RetornoDual.RetornaMensagem(17);
                        }
                        else if (status == 2)
                        {
                            retorno.Retorno = RetornoDual.RetornaMensagem(18);
                        }
                    }
                    else
                    {
                        retorno.Retorno = RetornoDual.RetornaMensagem(258);
                    }
                }
                catch
                {
                    retorno.Retorno = RetornoDual.RetornaMensagem(0);
                    retorno.Erros.Add(RetornoDual.RetornaMensagem(2));
                }
                return retorno;
            }

            /// <summary>
            /// Retorna um indicativo se a impressora esta ligada, via dll do ECF
            /// </summary>
            /// <returns>Retorno com o status da impressora</returns>
            public RetornoDual RetornaStatusImpressoraLigada()
            {
                RetornoDual retorno = new RetornoDual();
                int status = 0;
                try
                {
                    // Source of code 264, the value the print and command methods test before
                    // talking to the device.
                    status = EpsonFrameWork.Le_Status();
                    // Status 5 or 24 gives 264, status 9 or 32 gives 35, and any other value,
                    // including 0, gives 258. Example: Le_Status returning 32 yields 35, which
                    // makes RetornaStatusEcnfOnline return 35 and stops RetornaStatusImpDoc at its
                    // second step.
                    if (status == 5 || status == 24)
                    {
                        retorno.Retorno = RetornoDual.RetornaMensagem(264);
                    }
                    else if (status == 9 || status == 32)
                    {
                        retorno.Retorno = RetornoDual.RetornaMensagem(35);
                    }
                    else
                    {
                        retorno.Retorno = RetornoDual.RetornaMensagem(258);
                    }
                }
                catch
                {
                    // An exception from Le_Status is reported as message 0 with error 2, and
                    // callers testing for 264 treat it as a failed check.
                    retorno.Retorno = RetornoDual.RetornaMensagem(0);
                    retorno.Erros.Add(RetornoDual.RetornaMensagem(2));
                }
                return retorno;
            }

            /// <summary>
            /// Retorna um indicativo de imprecao
            /// </summary>
            /// <returns></returns>
            private RetornoDual RetornaStatusImpDoc()
            {
                // Runs four checks in a fixed order and stops at the first that fails, returning
                // that check's result. The checks are: DLL present (263), online (8), cover (13)
                // and paper (251 or 9). Only when all four pass is Retorno replaced with 286,
                // which every print method tests before printing.
                RetornoDual retorno = new RetornoDual();
                retorno = this.RetornaStatus(1);
                if (retorno.Retorno.Codigo == 263)
                {
                    retorno = this.RetornaStatus(2);
                    if (retorno.Retorno.Codigo == 8)
                    {
                        retorno = this.RetornaStatus(4);
                        if (retorno.Retorno.Codigo == 13)
                        {
                            retorno = this.RetornaStatus(3);
                            // Tracing a stable status: 5 gives 264, 8, 13 and 251, and 24 gives
                            // 264, 8, 13 and 9, so both reach 286. Status 9 or 32 stops at the
                            // online step with 35. Le_Status is read four times along this chain,
                            // so a change partway through can stop it at a later step.
                            if (retorno.Retorno.Codigo == 251 || retorno.Retorno.Codigo == 9)
                            {
                                retorno.Retorno = RetornoDual.RetornaMensagem(286);
                            }
                        }
                    }
                }
                return retorno;
            }
            /// <summary>
            /// Prints a list of mixed documents in batches of 35 per ImprimeTextoTag call. Every
            /// document is formatted before any is sent. Any formatting step that talks to the
            /// device, such as bar code configuration, therefore runs for all documents before the
            /// first batch prints.
            /// </summary>
            public RetornoDual ImprimeDoc(List<DocDual> lstdoc)
            {
                RetornoDual retorno = new RetornoDual();
                retorno.Retorno = RetornoDual.RetornaMensagem(-1);
                int codRetorno = 0;
                string textoForm = "";
                List<string> listTextoForm = new List<string>();

                try
                {
                    // The readiness result replaces the -1 message set above. Anything other than
                    // 286 is converted with ConverteRetornoStatusEmRetornoPadrao, and nothing is
                    // printed.
                    retorno = this.RetornaStatusImpDoc();
                    if (retorno.Retorno.Codigo == 286)
                    {
                        //formata o texto
                        int i = 0;
                        // A null lstdoc throws here and is reported as message 0 with error 2. An
                        // empty list sends nothing and returns the 286 readiness result unchanged.
                        for (i = 0; i < lstdoc.Count; i++)
                        {
                            textoForm = this.FormataDoc(lstdoc[i]);
                            listTextoForm.Add(textoForm);
                        }
                        //Imprime o texto e trata o retorno
                        textoForm = "";
                        for (i = 0; i < listTextoForm.Count; i++)
                        {
                            // Each formatted document is followed by the seven-character <l></l>
                            // tag, the same tag ImprimeArquivoTxt uses at each line end.
                            textoForm += listTextoForm[i] + "<l></l>";
                            // Sends a batch after every 35th document. Example: with 40 documents,
                            // one send happens here at i = 34 holding documents 0 to 34, and the
                            // remaining 5 go out after the loop.
                            if ((i + 1) % 35 == 0)
                            {
                                // Drops the final <l></l> from a full batch by removing its last
                                // seven characters. The leftover batch sent after the loop keeps
                                // its trailing tag.
                                textoForm = textoForm.Remove(textoForm.Length - 7);
                                codRetorno = EpsonFrameWork.ImprimeTextoTag(textoForm);
                                // Each batch overwrites retorno, so the returned value reflects
                                // only the last batch sent. Later batches are still sent after an
                                // earlier one fails.
                                this.TrataRetorno(codRetorno, out retorno);
                                //Reinicia as variaveis
                                textoForm = "";
                            }
                        }
                        // After the loop i equals the document count. A count that is a multiple
                        // of 35, such as 70, skips this send because both batches already went out
                        // inside the loop.
                        if (i % 35 != 0)
                        {
                            codRetorno = EpsonFrameWork.ImprimeTextoTag(textoForm);
                            this.TrataRetorno(codRetorno, out retorno);
                        }

                        
                    }
                    else
                    {
                        retorno = DUAL.ConverteRetornoStatusEmRetornoPadrao(retorno);
                    }
                }
                catch
                {
                    retorno.Retorno = RetornoDual.RetornaMensagem(0);
                    retorno.Erros.Add(RetornoDual.RetornaMensagem(2));
                }
                return retorno;
            }
            /// <summary>
            /// Turns one DocDual into a string for ImprimeTextoTag according to TipoDoc, using only
            /// the fields that type needs. If anything throws, it returns the empty string it
            /// started with.
            /// </summary>
            private string FormataDoc(DocDual Doc)
            {
                TextoDual resttexto = new TextoDual();
                CodigoBarraDual restcod = new CodigoBarraDual();
                QRCodeDual resQR = new QRCodeDual();
                RetornoDual retorno = new RetornoDual();

                retorno.Retorno = RetornoDual.RetornaMensagem(-1);
                string texto = "";
                try
                {
                    // Text documents copy text, size and font style into a TextoDual and return
                    // what its FormataTexto produces.
                    if (Doc.TipoDoc == TipoDocDual.Texto)
                    {
                        resttexto.Texto = Doc.Texto;
                        resttexto.Tamanho = Doc.TamanhoTexto;
                        resttexto.EstiloFonte = Doc.EstiloFonteTexto;

                        resttexto.Texto = resttexto.FormataTexto();

                        texto = resttexto.Texto;
                    }
                    else if (Doc.TipoDoc == TipoDocDual.QR_Code)
                    {

                        // QR documents return the FormataQRCode output as is; unlike in
                        // ImprimeQrCode, the correction tag is not rewritten here.
                        resQR.Texto = Doc.Texto;
                        resQR.Tamanho = Doc.TamanhoQRCode;

                        resQR.Texto = resQR.FormataQRCode();

                        texto = resQR.Texto;
                    }
                    else //Codigo de Barras
                    {
                        // Every TipoDoc other than Texto and QR_Code is handled as a bar code.
                        restcod.Texto = Doc.Texto;
                        restcod.Tipo = Doc.TipoCodidogBarra;
                        restcod.Posicao = Doc.PosicaoCodigoBarra;
                        restcod.MostraTexto = Doc.MostraTextoCodigoBarra;
                        restcod.Largura = Doc.LarguraCodigoBarra;
                        restcod.Altura = Doc.AlturaCodigoBarra;
                        
                        // FormataCodigoBarras sends settings derived from MostraTexto, Altura,
                        // Largura and Tipo to the device right away and returns nothing. The
                        // string returned for a bar code is therefore the unchanged Doc.Texto.
                        this.FormataCodigoBarras(restcod);
                        texto = restcod.Texto;
                    }

                }
                catch
                {
                    retorno.Retorno = RetornoDual.RetornaMensagem(0);
                    retorno.Erros.Add(RetornoDual.RetornaMensagem(2));
                }
                return texto;
            }
            /// <summary>
            /// Prints one document in a single ImprimeTextoTag call, after the same readiness check
            /// as the list version. No &lt;l&gt;&lt;/l&gt; tag is appended, so the string from
            /// FormataDoc is sent exactly as returned.
            /// </summary>
            public RetornoDual ImprimeDoc(DocDual Doc)
            {
                string texto;
                int codRetorno = 0;
                RetornoDual retorno = new RetornoDual();
                retorno.Retorno = RetornoDual.RetornaMensagem(-1);
                try
                {
                    retorno = this.RetornaStatusImpDoc();
                    if (retorno.Retorno.Codigo == 286)
                    {
                        texto = this.FormataDoc(Doc);
                        
                        codRetorno = EpsonFrameWork.ImprimeTextoTag(texto);
                        this.TrataRetorno(codRetorno, out retorno);
                        
                    }
                    else
                    {
                        retorno = DUAL.ConverteRetornoStatusEmRetornoPadrao(retorno);
                    }
                }
                catch
                {
                    retorno.Retorno = RetornoDual.RetornaMensagem(0);
                    retorno.Erros.Add(RetornoDual.RetornaMensagem(2));
                }
                return retorno;
            }
            
            /// <summary>
            /// Imprime uma lista de textos na impressora fiscal
            /// </summary>
            /// <param name="texto">Lista com os textos a serem impressos</param>
            /// <returns>Retorno com o objeto RetornoDual</returns>
            public RetornoDual ImprimeTexto(List<TextoDual> texto)
            {
                string listtexto = "";
                RetornoDual retorno = new RetornoDual();
                retorno.Retorno = RetornoDual.RetornaMensagem(-1);
                int codRetorno = 0;
                try
                {
                    // Nothing is printed unless RetornaStatusImpDoc returns 286. The empty-list
                    // check comes after it, so an empty list on a device that is not ready reports
                    // the readiness failure, not error 3.
                    retorno = this.RetornaStatusImpDoc();
                    if (retorno.Retorno.Codigo == 286)
                    {
                        // An empty list is reported as message 0 with error 3. A null list throws
                        // at Count and is reported as error 2.
                        if (texto.Count == 0)
                        {
                            retorno.Retorno = RetornoDual.RetornaMensagem(0);
                            retorno.Erros.Add(RetornoDual.RetornaMensagem(3));
                        }
                        else
                        {
                          
                            //Cria o texto concatenado
                            int i = 0;
                            for (i = 0; i < texto.Count; i++)
                            {
                                // Unlike the DocDual list version, no separator is added between
                                // items; each TextoDual contributes exactly what its FormataTexto
                                // returns.
                                listtexto += texto[i].FormataTexto();
                                // Sends every 35 items as one string. Example: 36 items give a
                                // send at i = 34 with items 0 to 34 and a final send of item 35
                                // after the loop. Each send overwrites retorno, so the last one
                                // decides the result.
                                if ((i + 1) % 35 == 0)
                                {
                                    codRetorno = EpsonFrameWork.ImprimeTextoTag(listtexto);
                                    this.TrataRetorno(codRetorno, out retorno);
                                    listtexto = "";
                                }
                                
                            }
                             // Here i equals texto.Count, so a count that is a multiple of 35 has
                             // already been fully sent inside the loop.
                             if (i % 35 != 0)
                            {
                                codRetorno = EpsonFrameWork.ImprimeTextoTag(listtexto);
                                this.TrataRetorno(codRetorno, out retorno);
                            }
                        }
                    }
                    else
                    {
                        retorno = DUAL.ConverteRetornoStatusEmRetornoPadrao(retorno);
                    }
                }
                catch
                {
                    retorno.Retorno = RetornoDual.RetornaMensagem(0);
                    retorno.Erros.Add(RetornoDual.RetornaMensagem(2));
                }
                return retorno;
            }

            /// <summary>
            /// Rotina de impressão de textos de arquivos externos na impressora fiscal;
            /// </summary>
            /// <param name="texto">Estrutura de retorno com o arquivo texto e indicações de formatação</param>
            /// <returns>Retorna a estrutura de Retorno</returns>
            public RetornoDual ImprimeArquivoTxt(ArquivoTextoDual texto)
            {
                RetornoDual retorno = new RetornoDual();
                retorno.Retorno = RetornoDual.RetornaMensagem(-1);
                int codRetorno = 0;
                string chave = " ";
                string listtexto = "";
                string textoForm = "";
                int tamanho = 0;
                try
                {
                    retorno = this.RetornaStatusImpDoc();

                    if (retorno.Retorno.Codigo == 286)
                    {
                        // A null or empty path is rejected with error 34 before the file system is
                        // touched. A path that does not exist gets the same error further down.
                        if (texto.CaminhoCompleto == "" || texto.CaminhoCompleto == null)
                        {
                            retorno.Retorno = RetornoDual.RetornaMensagem(0);
                            retorno.Erros.Add(RetornoDual.RetornaMensagem(34));
                        }
                        else
                        {
                            if (File.Exists(texto.CaminhoCompleto))
                            {

                                StreamReader Arq = new StreamReader(texto.CaminhoCompleto);
                                // Picks the wrap width from the configuration by
                                // TamanhoFonteGeral; any value other than Pequena and Normal uses
                                // FonteGrande.
                                if (texto.TamanhoFonteGeral.Equals(TamanhoTextoDual.Pequena))
                                {
                                    tamanho = this.configuracao.FontePequena;
                                }

                                else if (texto.TamanhoFonteGeral.Equals(TamanhoTextoDual.Normal))
                                {
                                    tamanho = this.configuracao.FonteNormal;
                                }


                                else
                                {
                                    tamanho = this.configuracao.FonteGrande;
                                }

                                // Reads the file line by line and turns each line into one or more
                                // pieces, each ending with <l></l>. ReadLine strips the line-break
                                // characters, so only the tags mark line ends in the output.
                                while ((chave = Arq.ReadLine()) != null)
                                {
                                    // An empty line becomes a lone <l></l>, so blank lines in the
                                    // file are kept in the output.
                                    if (chave.Equals(""))
                                    {
                                        chave = "<l></l>";
                                        listtexto += chave;


                                    }
                                    else
                                    {
                                        // Wraps a long line into pieces of at most tamanho
                                        // characters. Example with tamanho 48: a 100-character
                                        // line yields pieces of 48, 48 and 4 characters. A line of
                                        // exactly 48 takes the else branch once and ends with
                                        // nothing left.
                                        while (chave.Length != 0)
                                        {
                                            if (chave.Length < tamanho)
                                            {
                                                listtexto += chave + "<l></l>";
                                                chave = chave.Remove(0, chave.Length);
                                            }
                                            else
                                            {
                                                listtexto += chave.Substring(0, tamanho) + "<l></l>";
                                                chave = chave.Remove(0, tamanho);

                                            }
                                        }
                                    }
                                }
                                Arq.Close();

                                // Output longer than 4096 characters is sent in chunks of 4096,
                                // while shorter output goes in one call. Example: 10000 characters
                                // are sent as 4096, 4096 and 1808.
                                if (listtexto.Length > 4096)
                                {
                                    while (listtexto.Length != 0)
                                    {
                                        if (listtexto.Length > 4096)
                                        {
                                            textoForm = listtexto.Substring(0, 4096);
                                            // The chunk is stored in CaminhoCompleto before
                                            // FormataTexto is called on the same object. After
                                            // this method, the caller's ArquivoTextoDual therefore
                                            // holds the last text sent instead of the file path.
                                            texto.CaminhoCompleto = textoForm;
                                            textoForm = texto.FormataTexto();
                                            // Removing the sent chunk from the front shortens
                                            // listtexto on every pass until the loop ends.
                                            listtexto = listtexto.Remove(0, 4096);
                                        }
                                        else
                                        {
                                            // The final chunk of 4096 characters or fewer is taken
                                            // whole, and listtexto is emptied, which ends the
                                            // loop. Each chunk's TrataRetorno overwrites retorno,
                                            // so only the last reply is returned.
                                            textoForm = listtexto;
                                            texto.CaminhoCompleto = textoForm;
                                            textoForm = texto.FormataTexto();

                                            listtexto = listtexto.Remove(0, listtexto.Length);
                                        }
                                        codRetorno = EpsonFrameWork.ImprimeTextoTag(textoForm);
                                        this.TrataRetorno(codRetorno, out retorno);
                                    }
                                }
                                else
                                {
                                    // The single-call path also stores the whole text in
                                    // CaminhoCompleto before formatting, so the path is replaced
                                    // here too.
                                    texto.CaminhoCompleto = listtexto;
                                    listtexto = texto.FormataTexto();

                                   
                                    codRetorno = EpsonFrameWork.ImprimeTextoTag(listtexto);
                                    this.TrataRetorno(codRetorno, out retorno);
                                }

                            }
                            else
                            {
                                retorno.Retorno = RetornoDual.RetornaMensagem(0);
                                retorno.Erros.Add(RetornoDual.RetornaMensagem(34));
                            }
                        }
                    }
                    else
                    {
                        retorno = DUAL.ConverteRetornoStatusEmRetornoPadrao(retorno);
                    }
                }
                catch 
                {
                    retorno.Retorno = RetornoDual.RetornaMensagem(0);
                    retorno.Erros.Add(RetornoDual.RetornaMensagem(2));
                }

                return retorno;
            }

            /// <summary>
            /// Imprime um QRCode na impressora fiscal
            /// </summary>
            /// <param name="qrCode">String alfanumérica a ser gerada em QRCode</param>
            /// <returns>Retorno com o objeto RetornoDual</returns>
            public RetornoDual ImprimeQrCode(QRCodeDual qrCode)
            {
                RetornoDual retorno = new RetornoDual();
                retorno.Retorno = RetornoDual.RetornaMensagem(-1);
                int codRetorno = 0;
                try
                {
                    retorno = this.RetornaStatusImpDoc();
                    if (retorno.Retorno.Codigo == 286)
                    {
                        // A null or empty Texto is rejected with error 4 after the readiness
                        // check, without calling the device.
                        if (qrCode.Texto == "" || qrCode.Texto == null)
                        {
                            retorno.Retorno = RetornoDual.RetornaMensagem(0);
                            retorno.Erros.Add(RetornoDual.RetornaMensagem(4));
                        }
                        else
                        {
                            // Only the exact substring <correcao>H</correcao> from FormataQRCode
                            // is replaced with <correcao>3</correcao> before sending; any other
                            // correction value passes through unchanged.
                            string qrCodeformatado = qrCode.FormataQRCode();
                            qrCodeformatado = qrCodeformatado.Replace("<correcao>H</correcao>", "<correcao>3</correcao>") ;
                            codRetorno = EpsonFrameWork.ImprimeTextoTag(qrCodeformatado);
                            this.TrataRetorno(codRetorno, out retorno);
                        }
                    }
                    else
                    {
                        retorno = DUAL.ConverteRetornoStatusEmRetornoPadrao(retorno);
                    }
                }
                catch
                {
                    retorno.Retorno = RetornoDual.RetornaMensagem(0);
                    retorno.Erros.Add(RetornoDual.RetornaMensagem(2));
                }
                return retorno;
            }

            /// <summary>
            /// Imprime um texto na impressora fiscal
            /// </summary>
            /// <param name="texto">Texto a ser gerado na impressora fiscal</param>
            /// <returns>Retorno com o objeto RetornoDual</returns>
            public RetornoDual ImprimeTexto(TextoDual texto)
            {
                string listTexto;
                RetornoDual retorno = new RetornoDual();
                retorno.Retorno = RetornoDual.RetornaMensagem(-1);
                int codRetorno = 0;
                try
                {
                    retorno = this.RetornaStatusImpDoc();
                    if (retorno.Retorno.Codigo == 286)
                    {
                        // A null or empty Texto gives error 3, the same code the list version uses
                        // for an empty list.
                        if (texto.Texto == "" || texto.Texto == null)
                        {
                            retorno.Retorno = RetornoDual.RetornaMensagem(0);
                            retorno.Erros.Add(RetornoDual.RetornaMensagem(3));
                        }
                        else
                        {
                            listTexto = texto.FormataTexto();
                            // A newline character is appended after the formatted text, whereas
                            // the list version appends nothing between or after items.
                            listTexto += "\n";
                            codRetorno = EpsonFrameWork.ImprimeTextoTag(listTexto);
                            this.TrataRetorno(codRetorno, out retorno);
                        }
                    }
                    else
                    {
                        retorno = DUAL.ConverteRetornoStatusEmRetornoPadrao(retorno);
                    }
                }
                catch
                {
                    retorno.Retorno = RetornoDual.RetornaMensagem(0);
                    retorno.Erros.Add(RetornoDual.RetornaMensagem(2));
                }
                return retorno;
            }
            /// <summary>
            /// Formata um Código de Barras passado via estrutura da Dual para um Código de Barras aceito pela bolba da DLL da impressora fiscal
            /// </summary>
            /// <param name="codigo">Código de Barras</param>
            public void FormataCodigoBarras(CodigoBarraDual codigo)
            {            
                // Maps the Dual bar code settings to the integer arguments of
                // ConfiguraCodigoBarras and sends them at once. Callers run it before the matching
                // print call, since the print calls take only the code text.
                int altura;
                int codRetorno;
                int largura;
                int HRI;
			
               
                // MostraTexto true passes 2 as the third argument, and false passes 0.
                if (codigo.MostraTexto)
                {
                    HRI = 2;
                }
                else
                {
                    HRI = 0;
                }
                // Altura Pequena gives 65, Normal gives 95, and any other value gives 145.
                if (codigo.Altura.Equals(CodigoBarraAlturaTextoDual.Pequena))
                {
                    altura = 65;
                }
                else if (codigo.Altura.Equals(CodigoBarraAlturaTextoDual.Normal))
                {
                    altura = 95;
                }
                else
                {
                    altura = 145;
                }
                // Largura Pequena gives 0, Normal gives 1, and any other value gives 2.
                if (codigo.Largura.Equals(CodigoBarraLarguraTextoDual.Pequena))
                {
                    largura = 0 ;
                }
                else if (codigo.Largura.Equals(CodigoBarraLarguraTextoDual.Normal))
                {
                    largura = 1;
                }
                else 
                {
                    largura = 2;
                }
                
                // CODE39 and CODE93 always get width 0, overriding the Largura choice above.
                if (codigo.Tipo.Equals(TipoCodigoBarraDual.CODE39)||codigo.Tipo.Equals(TipoCodigoBarraDual.CODE93))
                {
                    largura = 0; 
                }
                
                // CODE93 also gets height 60 whatever Altura was. Example: a CODE93 with Grande
                // height and Normal width is configured as height 60, width 0.
                if (codigo.Tipo.Equals(TipoCodigoBarraDual.CODE93))
                {
                    altura= 60;
                }
			    
                // The last two arguments are always 0.
                codRetorno = EpsonFrameWork.ConfiguraCodigoBarras(altura, largura, HRI, 0, 0);

            }
            /// <summary>
            /// Imprime um Código de Barras na impressora fiscal
            /// </summary>
            /// <param name="codigo">Estrutura contendo todos os parâmetros de um código de barras</param>
            /// <returns>Retorno com o objeto RetornoDual</returns>
            public RetornoDual ImprimeCodigoBarras(CodigoBarraDual codigo)
            {
                bool resultado = true;
                string resultado2;
		
                RetornoDual retorno = new RetornoDual();
                retorno.Retorno = RetornoDual.RetornaMensagem(-1);
                int codRetorno = 0;
                try
                {

                    // Bar code printing requires the same 286 readiness code as text printing; any
                    // other result is converted and returned.
                    retorno = this.RetornaStatusImpDoc();
                    if (retorno.Retorno.Codigo == 286)
                    {
                        //valida a posição do codigo de barras
                        if (codigo.Posicao.Equals(CodigoBarraPosicaoTextoDual.Sem))
                        {
                            // A Posicao of Sem is rejected with error 36 before the text is
                            // checked; after that, a null or empty Texto gives error 4.
                            retorno.Retorno = RetornoDual.RetornaMensagem(0);
                            retorno.Erros.Add(RetornoDual.RetornaMensagem(36));
                        }
                        else
                        {
                            if (codigo.Texto == "" || codigo.Texto == null)
                            {
                                retorno.Retorno = RetornoDual.RetornaMensagem(0);
                                retorno.Erros.Add(RetornoDual.RetornaMensagem(4));
                            }
                            else
                            {
                                //Verifica se é EAN13
                                if (codigo.Tipo.Equals(TipoCodigoBarraDual.EAN13))
                                {
                                    resultado2 = codigo.Texto;
                                    // EAN13 input must be exactly 12 characters and pass IsNumber,
                                    // otherwise error 32 is returned. Example: 123456789012
                                    // passes, while a 13-digit code, or 12 characters containing a
                                    // letter, fails.
                                    resultado = resultado2.IsNumber();
                                    //Valida o EAN13
                                    if (codigo.Texto.Length != 12 || resultado.Equals(false))
                                    {
                                        retorno.Retorno = RetornoDual.RetornaMensagem(0);
                                        retorno.Erros.Add(RetornoDual.RetornaMensagem(32));
                                    }
                                    else
                                    {
                                        // Configuration is sent only after validation passes, so
                                        // rejected input does not send any settings to the device.
                                        this.FormataCodigoBarras(codigo);
                                        codRetorno = EpsonFrameWork.ImprimeCodigoBarrasEAN13(codigo.Texto);
                                        this.TrataRetorno(codRetorno, out retorno);
                                        //Verifica se é EAN8
                                    }
                                }
                                else if (codigo.Tipo.Equals(TipoCodigoBarraDual.EAN8))
                                {
                                    resultado2 = codigo.Texto;
                                    resultado = resultado2.IsNumber();
                                    // EAN8 input must be exactly 7 characters that pass IsNumber,
                                    // otherwise error 33 is returned.
                                    if (codigo.Texto.Length != 7 || resultado.Equals(false))
                                    {
                                        retorno.Retorno = RetornoDual.RetornaMensagem(0);
                                        retorno.Erros.Add(RetornoDual.RetornaMensagem(33));
                                    }
                                    else
                                    {
                                        this.FormataCodigoBarras(codigo);
                                        codRetorno = EpsonFrameWork.ImprimeCodigoBarrasEAN8(codigo.Texto);
                                        this.TrataRetorno(codRetorno, out retorno);
                                        //Verifica se é CODE128
                                    }
                                }
                                else if (codigo.Tipo.Equals(TipoCodigoBarraDual.CODE128))
                                {
                                    // CODE128 has no length or character check here; the text goes
                                    // to the device as given.
                                    this.FormataCodigoBarras(codigo);
                                    codRetorno = EpsonFrameWork.ImprimeCodigoBarrasCODE128(codigo.Texto);
                                    this.TrataRetorno(codRetorno, out retorno);
                                }
                                else //Esse Else contempla o code39 e o code93
                                {
                                    resultado2 = codigo.Texto;
                                    // CODE39 and CODE93 are checked by ValidaCodigoBarras from the
                                    // base class, and a failure gives error 37 without sending
                                    // anything to the device.
                                    resultado = this.ValidaCodigoBarras(resultado2);
                                    if (resultado.Equals(false))
                                    {
                                        retorno.Retorno = RetornoDual.RetornaMensagem(0);
                                        retorno.Erros.Add(RetornoDual.RetornaMensagem(37));
                                    }
                                    else
                                    {
                                        if (codigo.Tipo.Equals(TipoCodigoBarraDual.CODE39))
                                        {
                                            this.FormataCodigoBarras(codigo);
                                            codRetorno = EpsonFrameWork.ImprimeCodigoBarrasCODE39(codigo.Texto);
                                            this.TrataRetorno(codRetorno, out retorno);
                                            //Verifica se é CODE93
                                        }
                                        else if (codigo.Tipo.Equals(TipoCodigoBarraDual.CODE93))
                                        {
                                            this.FormataCodigoBarras(codigo);
                                            codRetorno = EpsonFrameWork.ImprimeCodigoBarrasCODE93(codigo.Texto);
                                            this.TrataRetorno(codRetorno, out retorno);
                                        }
                                    }
                                }
                            }

                        }
                    }
                    else
                    {
                        retorno = DUAL.ConverteRetornoStatusEmRetornoPadrao(retorno);
                    }
                }
                catch
                {
                    retorno.Retorno = RetornoDual.RetornaMensagem(0);
                    retorno.Erros.Add(RetornoDual.RetornaMensagem(2));
                }
                return retorno;
            }

            /// <summary>
            /// Abre a porta correspondente na impressora fiscal para se comunicar e conecta aos dispositivos não fiscais
            /// </summary>
            /// <param name="porta">Porta encontrada</param>
            /// <param name="velocidade">Velocidade das porta encontrada</param>
            /// <returns>Retorno da estrutura de retorno</returns>
            public RetornoDual AbreComunicacao(string porta, int velocidade)
            {
                RetornoDual retorno = new RetornoDual();
                int codRetorno = 0;
                try
                {
                    // This overload checks that the DLL exists, then the power state. It does not
                    // run RetornaStatusImpDoc, so cover and paper state do not block connecting.
                    retorno = this.RetornaStatusDllFabricante();
                    if (retorno.Retorno.Codigo == 263)
                    {
                        //Trata a velocidade passada como parametro
                        if (!(velocidade == 115200 || velocidade == 57600 || velocidade == 38400 || velocidade == 19200 || velocidade == 9600))
                        {
                            // Speeds outside 115200, 57600, 38400, 19200 and 9600 fall back to
                            // 115200. Example: 4800 is replaced with 115200 before being sent.
                            velocidade = 115200;
                        }

                        // Le_Status is read here, before this method opens any port, and must give
                        // 264 to continue.
                        retorno = this.RetornaStatus(6);
                        if (retorno.Retorno.Codigo == 264)
                        {
                            codRetorno = EpsonFrameWork.ConfiguraTaxaSerial(velocidade);
                            if (codRetorno == 1)
                            {
                                // The port is opened only if setting the serial rate returned 1.
                                // Otherwise IniciaPorta is never called, and TrataRetorno reports
                                // the rate call's reply.
                                codRetorno = EpsonFrameWork.IniciaPorta(porta);
                            }
                            this.TrataRetorno(codRetorno, out retorno);
                        }
                        else
                        {
                            retorno = DUAL.ConverteRetornoStatusEmRetornoPadrao(retorno);
                        }
                    }
                    else
                    {
                        retorno = DUAL.ConverteRetornoStatusEmRetornoPadrao(retorno);
                    }
                }
                catch
                {
                    retorno.Retorno = RetornoDual.RetornaMensagem(0);
                    retorno.Erros.Add(RetornoDual.RetornaMensagem(2));
                }
                return retorno;
            }

            /// <summary>
            /// Abre automaticamente a porta correspondente na impressora fiscal para se comunicar e conecta aos dispositivos não fiscais
            /// </summary>
            /// <param name="porta">Porta encontrada</param>
            /// <param name="velocidade">Velocidade das porta encontrada</param>
            /// <returns>Retorno da estrutura de retorno</returns>
            public RetornoDual AbreComunicacao(out string porta, out int velocidade)
            {
                RetornoDual retorno = new RetornoDual();
                retorno.Retorno = RetornoDual.RetornaMensagem(-1);
                int codRetorno = 0;
                // The out values are set first, so the caller receives 16 spaces and 0 on every
                // path that fails before the configuration is read.
                porta = new string(' ', 16);
                velocidade = 0;
                string strRetorno = new string(' ', 17);
                int porta_i = 0;
                int vel_i = 0;
                int tempo = 40;
                try
                {
                    retorno = this.RetornaStatusDllFabricante();
                    if (retorno.Retorno.Codigo == 263)
                    {
                        try
                        {
                            retorno = this.RetornaStatus(6);
                            if (retorno.Retorno.Codigo == 264)
                            {

                                // Loads the configuration before Velocidade and PortaSerial are
                                // read. If Convert.ToInt32 cannot convert Velocidade, the
                                // exception is reported as error 2.
                                this.configuracao.Carregar();
                                // Unlike the other overload, the configured speed is not checked
                                // against a list of allowed rates.
                                codRetorno = EpsonFrameWork.ConfiguraTaxaSerial(Convert.ToInt32(this.configuracao.Velocidade));
                                if (codRetorno == 1)
                                {
                                    codRetorno = EpsonFrameWork.IniciaPorta(this.configuracao.PortaSerial);
                                }
                                // The out values are filled from the configuration even when the
                                // rate or port call failed, so callers must check the returned
                                // RetornoDual rather than rely on the out values.
                                porta = this.configuracao.PortaSerial;
                                velocidade = Convert.ToInt32(this.configuracao.Velocidade);

                                vel_i = tempo;
                                this.TrataRetorno(codRetorno, out retorno);
                            }
                            else
                            {
                                retorno = DUAL.ConverteRetornoStatusEmRetornoPadrao(retorno);
                            }

                        }
                        catch (Exception ex)
                        {
                            // For a ThreadAbortException this inner block adds no messages to
                            // retorno.
                            if (!(ex is System.Threading.ThreadAbortException))
                            {
                                retorno.Retorno = RetornoDual.RetornaMensagem(0);
                                retorno.Erros.Add(RetornoDual.RetornaMensagem(2));

                            }
                        }
                    }
                    else
                    {
                        retorno = DUAL.ConverteRetornoStatusEmRetornoPadrao(retorno);
                    }
                }
                catch
                {
                    retorno.Retorno = RetornoDual.RetornaMensagem(0);
                    retorno.Erros.Add(RetornoDual.RetornaMensagem(2));
                }
                return retorno;
            }

            /// <summary>
            /// Comando para o acionamento do pulso na gaveta de dinheiro conectada na impressora fiscal
            /// </summary>
            /// <returns>Retorno com o objeto RetornoDual</returns>
            public RetornoDual AcionaGaveta()
            {
                // The fixed tag string this method sends through ImprimeTextoTag, the same call
                // used for printing.
                string strabregaveta = "<g></g>\n";
                RetornoDual retorno = new RetornoDual();
                retorno.Retorno = RetornoDual.RetornaMensagem(-1);
                int codRetorno = 0;
                try
                {
                    // Only the power check (code 264) guards this command; the DLL file, cover and
                    // paper state are not checked first.
                    retorno = this.RetornaStatus(6);
                    if (retorno.Retorno.Codigo == 264)
                    {
                        codRetorno = EpsonFrameWork.ImprimeTextoTag(strabregaveta);
                        this.TrataRetorno(codRetorno, out retorno);
                    }
                    else
                    {
                        retorno = DUAL.ConverteRetornoStatusEmRetornoPadrao(retorno);
                    }
                }
                catch
                {
                    retorno.Retorno = RetornoDual.RetornaMensagem(0);
                    retorno.Erros.Add(RetornoDual.RetornaMensagem(2));
                }
                return retorno;
            }

            /// <summary>
            /// Comando para ativar um sinal sonoro na impressora fiscal
            /// </summary>
            /// <returns>Retorno com o objeto RetornoDual</returns>
            public RetornoDual SinalSonoro()
            {
                RetornoDual retorno = new RetornoDual();
                try
                {
                    // If the DLL file is missing, the 247 result from RetornaStatusDllFabricante
                    // is returned as it is, without ConverteRetornoStatusEmRetornoPadrao.
                    retorno = this.RetornaStatusDllFabricante();
                    if (retorno.Retorno.Codigo == 263)
                    {
                        retorno = this.RetornaStatus(6);
                        if (!(retorno.Retorno.Codigo == 264))
                        {
                            retorno = DUAL.ConverteRetornoStatusEmRetornoPadrao(retorno);
                        }
                        else
                        {
                            // When the power check passes, no EpsonFrameWork call is made; the
                            // result is message 1 with error 38 added to the list.
                            retorno.Retorno = RetornoDual.RetornaMensagem(1);
                            retorno.Erros.Add(RetornoDual.RetornaMensagem(38));
                        }
                    }
                }
                catch
                {
                    retorno.Retorno = RetornoDual.RetornaMensagem(0);
                    retorno.Erros.Add(RetornoDual.RetornaMensagem(2));
                }
                return retorno;
            }

            /// <summary>
            /// Comando para acionar o corte do papel na impressora fiscal
            /// </summary>
            /// <returns>Retorno com o objeto RetornoDual</returns>
            public RetornoDual AcionaGuilhotina()
            {
                RetornoDual retorno = new RetornoDual();
                try
                {
                    // Same guard order as SinalSonoro: the DLL file first, then the power check. A
                    // missing DLL returns the 247 result unconverted.
                    retorno = RetornaStatusDllFabricante();
                    if (retorno.Retorno.Codigo == 263)
                    {
                        retorno = RetornaStatus(6);
                        if (retorno.Retorno.Codigo == 264)
                        {
                            // Passes 1 to the cutter call, whose reply goes through TrataRetorno
                            // like the print calls.
                            int codRetorno = EpsonFrameWork.AcionaGuilhotina(1);
                            this.TrataRetorno(codRetorno, out retorno);
                        }
                        else
                        {
                            retorno = DUAL.ConverteRetornoStatusEmRetornoPadrao(retorno);
                        }
                    }
                }
                catch
                {
                    retorno.Retorno = RetornoDual.RetornaMensagem(0);
                    retorno.Erros.Add(RetornoDual.RetornaMensagem(2));
                }
                return retorno;
            }
        #endregion
    }
}
