/*
 * Drives printer operations through the native InterfaceEpson calls: paper cutting, X and Z
 * reports, memory readings, cash withdrawal and supply, opening the journey, and reading the
 * registered tables of rates, payments, reports and counters. Most public methods start `retorno`
 * at message -1 and call EstruturaPastas(true, "Epson") before the DLL calls and
 * EstruturaPastas(false, "Epson") after the try/catch. Fixed-width space buffers are passed by ref
 * and sliced by offset with SeparaString. TrataRetorno turns each DLL integer into a RetornoIF.
 * When errors other than 258 remain, a method-specific RetornaStatus query can replace the result.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Epson;
using Draberix.Framework.IO;

namespace Draberix.Automacao.ECF.Epson {
    /// <summary>
    /// Impressora ECF EPSON TM-T81F para protocolo Epson.
    /// </summary>
    public partial class EPTMT81F : ECF, IECF {

        /// <summary>
        /// Sends a single paper-cut command. Errors are then checked against status query 27, where
        /// a status code of 283 keeps the original DLL error.
        /// </summary>
        public RetornoIF AcionaGuilhotina(CORTE_IF corte) {
            // Message -1 is what the caller receives if no later step assigns `retorno`.
            RetornoIF retorno = new RetornoIF { Retorno = RetornoIF.RetornaMensagem(-1) };

            try {
                EstruturaPastas(true, "Epson");
                int resultMetodo = InterfaceEpson.EPSON_Impressora_Cortar_Papel();
                TrataRetorno(resultMetodo, out retorno);

                // Status is queried only when errors exist and none of them has code 258. Any
                // status code except 283 makes the converted status replace the DLL error in
                // `retorno`.
                if (retorno.Erros.Count > 0 && !retorno.Erros.Exists(e => e.Codigo == 258)) {
                    var statusRetorno = RetornaStatus(27);

                    if (statusRetorno.Retorno.Codigo != 283)
                        retorno = ConverteRetornoStatusEmRetornoPadrao(statusRetorno);
                }
            } catch (Exception ex) {
                // An exception is turned into message 0, and error 2 carrying the exception is
                // appended to whatever errors `retorno` already holds.
                retorno.Retorno = RetornoIF.RetornaMensagem(0);
                retorno.Erros.Add(RetornoIF.RetornaMensagem(2, ex));
            }

            // Because this sits after the try/catch, the closing EstruturaPastas call runs on
            // success, on a DLL error and after a caught exception.
            EstruturaPastas(false, "Epson");

            return retorno;
        }

        /// <summary>
        /// Delegates to LeDadosUltimaRZ with the given cooi and hands back its RetornoIF and map
        /// unchanged.
        /// </summary>
        public RetornoIF GeraMapaResumo(int cooi, out MapaResumoIF mapaResumo) {
            RetornoIF retorno = LeDadosUltimaRZ(cooi, out mapaResumo);

            return retorno;
        }

        /// <summary>
        /// Exports memory data for a date range into `diretorio` and then runs a second conversion
        /// on a "_CTP.txt" file derived from that path. The converted file is deleted when the
        /// conversion succeeds.
        /// </summary>
        public RetornoIF GerarArquivoNFPaulista(string diretorio, DateTime inicio, DateTime final) {
            RetornoIF retorno = new RetornoIF { Retorno = RetornoIF.RetornaMensagem(-1) };
            try {
                // Equal dates pass. A reversed range returns error 418 without touching the
                // printer.
                if (inicio <= final) {
                    // VerificaDiretorio takes the path by ref, so the export uses whatever value
                    // it leaves. Only code 1 continues.
                    retorno = VerificaDiretorio(ref diretorio); 
                    if (retorno.Retorno.Codigo == 1) {
                        EstruturaPastas(true, "Epson");
                        // ToShortDateString follows the current culture. Under a dd/MM/yyyy
                        // pattern, removing the slashes yields eight digits in ddMMyyyy order.
                        var dtInicio = inicio.ToShortDateString().Replace("/", "");
                        var dtFinal = final.ToShortDateString().Replace("/", "");

                        var arquivoRetorno = new string(' ', 5);
                        // Besides the two dates and `diretorio`, the export receives the fixed
                        // arguments 0, 0, 3 and 0 and a 5-space buffer by ref.
                        int resultMetodo = InterfaceEpson.EPSON_Obter_Dados_MF_MFD_Progresso(dtInicio, dtFinal, 0, 0, 3, 0, diretorio, ref arquivoRetorno);
                        TrataRetorno(resultMetodo, out retorno);
                        
                        EstruturaPastas(true, "Epson"); 
                        if (retorno.Retorno.Codigo == 1) {
                            // The converted file name is the same path string with "_CTP.txt"
                            // appended, so a path ending in "saida" becomes one ending in
                            // "saida_CTP.txt".
                            diretorio += "_CTP.txt";
                            resultMetodo = InterfaceEpson.EPSON_Obter_AtoCOTEPE_SeparadoEX(diretorio, 1);
                            TrataRetorno(resultMetodo, out retorno);
                            if (retorno.Retorno.Codigo == 1) {
                                // FileHelper.TryDelete runs only after the conversion call
                                // returned success.
                                FileHelper.TryDelete(diretorio);
                            }
                        }

                        // Uses status query 29; a status code of 285 keeps the DLL error.
                        if (retorno.Erros.Count > 0 && !retorno.Erros.Exists(e => e.Codigo == 258)) {
                            var statusRetorno = RetornaStatus(29);

                            if (statusRetorno.Retorno.Codigo != 285)
                                retorno = ConverteRetornoStatusEmRetornoPadrao(statusRetorno);
                        }

                        // The returned value is finally computed by ValidaRetornoGerarNfp from
                        // resultMetodo. That variable holds the code of the last DLL call made:
                        // the export alone, or the conversion call when the export succeeded.
                        retorno = ValidaRetornoGerarNfp(resultMetodo);
                    }
                } else {
                    retorno.Retorno = RetornoIF.RetornaMensagem(0);
                    retorno.Erros.Add(RetornoIF.RetornaMensagem(418));
                }
            } catch (Exception ex) {
                retorno.Retorno = RetornoIF.RetornaMensagem(0);
                retorno.Erros.Add(RetornoIF.RetornaMensagem(2, ex));
            }

            EstruturaPastas(false, "Epson");

            return retorno;
        }

        /// <summary>
        /// Reads both counters through LeContatoresFiscal and copies CCF and COO out. Both stay 0
        /// unless that read returns code 1.
        /// </summary>
        public RetornoIF RetornaCcfCoo(out int ccf, out int coo) {
            RetornoIF retorno = new RetornoIF { Retorno = RetornoIF.RetornaMensagem(-1) };
            ccf = 0;
            coo = 0;

            try {
                ContadoresIF contadores;
                retorno = LeContatoresFiscal(out contadores);

                if (retorno.Retorno.Codigo == 1) {
                    ccf = contadores.CCF;
                    coo = contadores.COO;
                }
            } catch (Exception ex) {
                retorno.Retorno = RetornoIF.RetornaMensagem(0);
                retorno.Erros.Add(RetornoIF.RetornaMensagem(2, ex));
            }

            return retorno;
        }



        public RetornoIF ImprimeConfiguracaoIF() {
            throw new Exception("Método não Implementado, pois a dll não possui esse método.");
        }

        /// <summary>
        /// Prints a memory reading bounded by two CRZ numbers. The result is checked against status
        /// 29/285 like the date-based overload.
        /// </summary>
        public RetornoIF ImprimeLeituraMemoriaFiscal(int crzInicial, int crzFinal, LMF_IF tipoLeitura) {
            RetornoIF retorno = new RetornoIF { Retorno = RetornoIF.RetornaMensagem(-1) };

            try {
                EstruturaPastas(true, "Epson");
                string crzIniComZero, crzFinComZero;

                // The two strings from ValidarContadorReducaoZ are used only for the ordering
                // check, parsed with ToInt16. The DLL itself receives the plain ToString of the
                // integers, for example "3" and "12".
                ValidarContadorReducaoZ(crzInicial, crzFinal, out crzIniComZero, out crzFinComZero);
                if (crzFinComZero.ToInt16() >= crzIniComZero.ToInt16()) {
                    // Type 4 is used for every tipoLeitura except LMF_IF.Detalhada, which switches
                    // to 6.
                    int tipoImpressao = 4;

                    if (tipoLeitura == LMF_IF.Detalhada) {
                        tipoImpressao = 6;
                    }

                    // A 1023-space buffer is passed by ref, with an empty string, 0 and 1024 as
                    // the remaining arguments.
                    var arquivoRetorno = new string(' ', 1023);
                    int resultMetodo = InterfaceEpson.EPSON_RelatorioFiscal_Leitura_MF(crzInicial.ToString(), crzFinal.ToString(), tipoImpressao, ref arquivoRetorno, "", 0, 1024);
                    TrataRetorno(resultMetodo, out retorno);

                    // With the guillotine disabled, a successful print is followed by
                    // AvancaPapel(7). Its result replaces `retorno`, so a paper-advance failure is
                    // what the caller sees.
                    if (retorno.Retorno.Codigo == 1 && !_configuracao.GuilhotinaHabilitada)
                        retorno = AvancaPapel(7);

                    if (retorno.Erros.Count > 0 && !retorno.Erros.Exists(e => e.Codigo == 258)) {
                        var statusRetorno = RetornaStatus(29);

                        if (statusRetorno.Retorno.Codigo != 285)
                            retorno = ConverteRetornoStatusEmRetornoPadrao(statusRetorno);
                    }


                } else {
                    // A final CRZ lower than the initial one returns error 321 without a DLL call.
                    retorno.Retorno = RetornoIF.RetornaMensagem(0);
                    retorno.Erros.Add(RetornoIF.RetornaMensagem(321));
                }
            } catch (Exception ex) {
                retorno.Retorno = RetornoIF.RetornaMensagem(0);
                retorno.Erros.Add(RetornoIF.RetornaMensagem(2, ex));
            }

            EstruturaPastas(false, "Epson");

            return retorno;
        }

        /// <summary>
        /// Same reading bounded by dates. Type 5 is the default and type 7 is used for Detalhada,
        /// both formatted as ddMMyyyy-style strings.
        /// </summary>
        public RetornoIF ImprimeLeituraMemoriaFiscal(DateTime dataInicial, DateTime dataFinal, LMF_IF tipoLeitura) {
            RetornoIF retorno = new RetornoIF { Retorno = RetornoIF.RetornaMensagem(-1) };

            try {
                EstruturaPastas(true, "Epson");
                // Only the Date parts are subtracted, so times are ignored. The same day gives 0
                // and passes, while a final date one day earlier gives -1 and returns error 321.
                if ((dataFinal.Date - dataInicial.Date).Days >= 0) {
                    int tipoImpressao = 5;

                    if (tipoLeitura == LMF_IF.Detalhada) {
                        tipoImpressao = 7;
                    }

                    string datInicial = dataInicial.ToShortDateString().Replace("/", "");
                    string datFinal = dataFinal.ToShortDateString().Replace("/", "");

                    var arquivoRetorno = new string(' ', 1023);
                    int resultMetodo = InterfaceEpson.EPSON_RelatorioFiscal_Leitura_MF(datInicial, datFinal, tipoImpressao, ref arquivoRetorno, "", 0, 1024);
                    TrataRetorno(resultMetodo, out retorno);

                    if (retorno.Retorno.Codigo == 1 && !_configuracao.GuilhotinaHabilitada)
                        retorno = AvancaPapel(7);

                    if (retorno.Erros.Count > 0 && !retorno.Erros.Exists(e => e.Codigo == 258)) {
                        var statusRetorno = RetornaStatus(29);

                        if (statusRetorno.Retorno.Codigo != 285)
                            retorno = ConverteRetornoStatusEmRetornoPadrao(statusRetorno);
                    }
                } else {
                    retorno.Retorno = RetornoIF.RetornaMensagem(0);
                    retorno.Erros.Add(RetornoIF.RetornaMensagem(321));
                }
            } catch (Exception ex) {
                retorno.Retorno = RetornoIF.RetornaMensagem(0);
                retorno.Erros.Add(RetornoIF.RetornaMensagem(2, ex));
            }

            EstruturaPastas(false, "Epson");

            return retorno;
        }

        /// <summary>
        /// Prints the X reading. Errors are checked against status query 32, where 286 keeps the
        /// DLL error.
        /// </summary>
        public RetornoIF ImprimeLeituraX() {
            RetornoIF retorno = new RetornoIF { Retorno = RetornoIF.RetornaMensagem(-1) };

            try {
                EstruturaPastas(true, "Epson");
                int resultMetodo = InterfaceEpson.EPSON_RelatorioFiscal_LeituraX();
                TrataRetorno(resultMetodo, out retorno);

                if (retorno.Retorno.Codigo == 1 && !_configuracao.GuilhotinaHabilitada)
                    retorno = AvancaPapel(7);

                if (retorno.Erros.Count > 0 && !retorno.Erros.Exists(e => e.Codigo == 258)) {
                    var statusRetorno = RetornaStatus(32);

                    if (statusRetorno.Retorno.Codigo != 286)
                        retorno = ConverteRetornoStatusEmRetornoPadrao(statusRetorno);
                }
            } catch (Exception ex) {
                retorno.Retorno = RetornoIF.RetornaMensagem(0);
                retorno.Erros.Add(RetornoIF.RetornaMensagem(2, ex));
            }

            EstruturaPastas(false, "Epson");

            return retorno;
        }

        /// <summary>
        /// Runs the other overload and builds the summary map only when it returns code 1. On
        /// failure, mapaResumo stays the empty instance created here.
        /// </summary>
        public RetornoIF ImprimeReducaoZ(DateTime dataHora, out MapaResumoIF mapaResumo) {
            mapaResumo = new MapaResumoIF();
            int cooi;

            RetornoIF retorno = ImprimeReducaoZ(dataHora, out cooi);

            if (retorno.Retorno.Codigo == 1)
                retorno = GeraMapaResumo(cooi, out mapaResumo);

            return retorno;
        }

        /// <summary>
        /// Prints the Z reduction. tipoImpressao is adjusted to the daylight-saving state, and the
        /// journey is opened again when no blocking error occurred.
        /// </summary>
        public RetornoIF ImprimeReducaoZ(DateTime dataHora, out int cooi) {
            RetornoIF retorno = new RetornoIF { Retorno = RetornoIF.RetornaMensagem(-1) };
            cooi = 0;

            try {
                EstruturaPastas(true, "Epson");
                var dataFormatada = dataHora.ToShortDateString().Replace("/", "");
                string horaFormatada = dataHora.ToShortTimeString().Replace(":", "") + "00";
                // Type 9 is used when the DST state cannot be read or when the computer and
                // printer agree.
                int tipoImpressao = 9;

                bool horarioVerao = false;
                int resultMetodo = InterfaceEpson.EPSON_Obter_Estado_Horario_Verao(ref horarioVerao);

                // This call is treated as successful on raw result 0, without going through
                // TrataRetorno.
                if (resultMetodo == 0) {
                    // IsDaylightSavingTime applies the local time zone rules to dataHora. If local
                    // time is in DST but the printer reports false, type 1 is sent. If local time
                    // is not in DST but the printer reports true, type 0 is sent. In both cases
                    // horaFormatada is cleared.
                    if (dataHora.IsDaylightSavingTime()) {
                        if (!horarioVerao) {
                            tipoImpressao = 1;
                            horaFormatada = "";
                        }
                    } else {
                        if (horarioVerao) {
                            tipoImpressao = 0;
                            horaFormatada = "";
                        }
                    }
                }

                var arquivoRetorno = new string(' ', 4);
                // The date and time arguments are empty strings, so only tipoImpressao and the
                // 4-space buffer vary between calls.
                resultMetodo = InterfaceEpson.EPSON_RelatorioFiscal_RZ("", "", tipoImpressao, ref arquivoRetorno);
                TrataRetorno(resultMetodo, out retorno);

                if (retorno.Retorno.Codigo == 1 && !_configuracao.GuilhotinaHabilitada)
                    retorno = AvancaPapel(7);

                // When errors without 258 exist, status 29 is queried, and 285 keeps the DLL
                // error. Otherwise, AbreJornadaFiscal runs and its result becomes the returned
                // value.
                if (retorno.Erros.Count > 0 && !retorno.Erros.Exists(e => e.Codigo == 258)) {
                    var statusRetorno = RetornaStatus(29);

                    if (statusRetorno.Retorno.Codigo != 285)
                        retorno = ConverteRetornoStatusEmRetornoPadrao(statusRetorno);
                } else {
                    retorno = AbreJornadaFiscal();
                }
            } catch (Exception ex) {
                retorno.Retorno = RetornoIF.RetornaMensagem(0);
                retorno.Erros.Add(RetornoIF.RetornaMensagem(2, ex));
            }

            EstruturaPastas(false, "Epson");

            return retorno;
        }

        /// <summary>
        /// Registers a cash withdrawal. The journey is opened first, the value is validated and
        /// formatted, and failures are resolved through a chain of status queries.
        /// </summary>
        public RetornoIF ImprimeSangria(decimal vlrSangria) {
            RetornoIF retorno = new RetornoIF { Retorno = RetornoIF.RetornaMensagem(-1) };

            try {
                // AbreJornadaFiscal ends with EstruturaPastas(false, "Epson"), which is why the
                // true call is issued again after it. A journey failure skips the withdrawal
                // entirely.
                retorno = AbreJornadaFiscal();
                EstruturaPastas(true, "Epson");

                if (retorno.Retorno.Codigo == 1) {
                    string cnvVlrSangria;

                    retorno = ValidaValorTnf(vlrSangria, out cnvVlrSangria);
                    // Commas are stripped from the validated string, so "150,00" becomes "15000".
                    // _configuracao.NumDecVlr is passed alongside it as the decimal count.
                    string valorFormatado = cnvVlrSangria.ToString(CultureInfo.InvariantCulture).Replace(",", "");
                    
                    if (retorno.Retorno.Codigo == 1) {
                        int resultMetodo = InterfaceEpson.EPSON_NaoFiscal_Sangria(valorFormatado, _configuracao.NumDecVlr);
                        TrataRetorno(resultMetodo, out retorno);

                        if (retorno.Retorno.Codigo == 1 && !_configuracao.GuilhotinaHabilitada)
                            retorno = AvancaPapel(7);


                    }
                        // Status 30 is queried first, and any code other than 286 replaces
                        // `retorno`. On 286, status 11 is queried, and any code other than 266
                        // replaces `retorno`.
                        if (retorno.Erros.Count > 0 && !retorno.Erros.Exists(e => e.Codigo == 258)) {
                            var statusRetorno = RetornaStatus(30);
                            if (statusRetorno.Retorno.Codigo != 286) {
                                retorno = ConverteRetornoStatusEmRetornoPadrao(statusRetorno);
                            } else {
                                statusRetorno = RetornaStatus(11);
                                if (statusRetorno.Retorno.Codigo != 266)
                                    retorno = ConverteRetornoStatusEmRetornoPadrao(statusRetorno);
                                // If the first error is then 583, status 33 is converted and
                                // returned instead.
                                if (retorno.Erros[0].Codigo == 583) {
                                    statusRetorno = RetornaStatus(33);
                                    retorno = ConverteRetornoStatusEmRetornoPadrao(statusRetorno);
                                }
                            }
                        }
                }
            } catch (Exception ex) {
                retorno.Retorno = RetornoIF.RetornaMensagem(0);
                retorno.Erros.Add(RetornoIF.RetornaMensagem(2, ex));
            }

            EstruturaPastas(false, "Epson");

            return retorno;
        }

        /// <summary>
        /// Registers a cash supply. It follows the same journey, validation and formatting steps as
        /// ImprimeSangria, through EPSON_NaoFiscal_Fundo_Troco.
        /// </summary>
        public RetornoIF ImprimeSuprimento(decimal vlrSuprimento, int idxFpgto) {
            RetornoIF retorno = new RetornoIF { Retorno = RetornoIF.RetornaMensagem(-1) };

            try {
                retorno = AbreJornadaFiscal();
                EstruturaPastas(true, "Epson");

                if (retorno.Retorno.Codigo == 1) {
                    string cnvVlrSuprimento;

                    retorno = ValidaValorTnf(vlrSuprimento, out cnvVlrSuprimento);

                    if (retorno.Retorno.Codigo == 1) {
                        string valorFormatado = cnvVlrSuprimento.ToString(CultureInfo.InvariantCulture).Replace(",", "");
                        int resultMetodo = InterfaceEpson.EPSON_NaoFiscal_Fundo_Troco(valorFormatado, _configuracao.NumDecVlr);
                        TrataRetorno(resultMetodo, out retorno);

                        if (retorno.Retorno.Codigo == 1 && !_configuracao.GuilhotinaHabilitada)
                            retorno = AvancaPapel(7);

                        if (retorno.Erros.Count > 0 && !retorno.Erros.Exists(e => e.Codigo == 258)) {
                            // A raw DLL result of -12 is turned into success. The first error is
                            // removed and the message is set to 1, so no status query is made.
                            if(resultMetodo == -12){
                                retorno.Retorno.Codigo = 1;
                                retorno.Erros.RemoveAt(0);
                                retorno.Retorno = RetornoIF.RetornaMensagem(1);}
                            else{
                                // For other failures, the same status 30/286 then 11/266 chain as
                                // the withdrawal is used, without the 583 step.
                                var statusRetorno = RetornaStatus(30);
                                if (statusRetorno.Retorno.Codigo != 286) {
                                    retorno = ConverteRetornoStatusEmRetornoPadrao(statusRetorno);
                                } else {
                                    statusRetorno = RetornaStatus(11);
                                    if (statusRetorno.Retorno.Codigo != 266)
                                        retorno = ConverteRetornoStatusEmRetornoPadrao(statusRetorno);
                                }
                            }
                        }
                    }
                }
            } catch (Exception ex) {
                retorno.Retorno = RetornoIF.RetornaMensagem(0);
                retorno.Erros.Add(RetornoIF.RetornaMensagem(2, ex));
            }

            EstruturaPastas(false, "Epson");

            return retorno;
        }

        /// <summary>
        /// Reads the journey data. It opens the journey only when character 64 is "0" and character
        /// 66 is "1". Other combinations return either error "080D" or success with a warning.
        /// </summary>
        public RetornoIF AbreJornadaFiscal() {
            RetornoIF retorno = new RetornoIF { Retorno = RetornoIF.RetornaMensagem(-1) };

            try {
                EstruturaPastas(true, "Epson");
                // A 67-space buffer is passed by ref, so offsets 64 and 66 fall within it.
                var dadosJornada = new string(' ', 67);
                
                int resultMetodo = InterfaceEpson.EPSON_Obter_Dados_Jornada(ref dadosJornada);
                TrataRetorno(resultMetodo, out retorno);
                EstruturaPastas(true, "Epson");

                if (retorno.Retorno.Codigo == 1) {
                    bool jornadaAberta = SeparaString(dadosJornada, 64, 1).Equals("0");
                    bool jornadaSuportadaECF = SeparaString(dadosJornada, 66, 1).Equals("1");

                    if (jornadaAberta) {
                        if (jornadaSuportadaECF) {
                            resultMetodo = InterfaceEpson.EPSON_RelatorioFiscal_Abrir_Jornada();
                            TrataRetorno(resultMetodo, out retorno);

                            if (retorno.Retorno.Codigo == 1 && !_configuracao.GuilhotinaHabilitada)
                                retorno = AvancaPapel(7);
                        } else {
                            // Character 66 not being "1" gives message 0 with error "080D" from
                            // RetornaErro, and no open command is sent.
                            retorno.Retorno = RetornaMetodo(0);
                            retorno.Erros.Add(RetornaErro("080D"));
                        }
                    } else {
                        // When character 64 is not "0", a fresh RetornoIF with method message 1
                        // and warning 0 replaces `retorno`. Any errors from earlier in this call
                        // are discarded.
                        retorno = new RetornoIF { Retorno = RetornaMetodo(1), Aviso = RetornaAviso(0) };
                    }
                }
            } catch (Exception ex) {
                retorno.Retorno = RetornoIF.RetornaMensagem(0);
                retorno.Erros.Add(RetornoIF.RetornaMensagem(2, ex));
            }

            EstruturaPastas(false, "Epson");

            return retorno;
        }

        /// <summary>
        /// Reads the 553-character rate table and maps it with PreencheAliquotas. No status query
        /// is made on failure.
        /// </summary>
        public RetornoIF LeCadastroAliquotas(out AliquotasIF aliquotas) {
            RetornoIF retorno = new RetornoIF { Retorno = RetornoIF.RetornaMensagem(-1) };
            aliquotas = new AliquotasIF();

            try {
                EstruturaPastas(true, "Epson");
                var tabelaAliquotas = new string(' ', 553);

                int resultMetodo = InterfaceEpson.EPSON_Obter_Tabela_Aliquotas(ref tabelaAliquotas);
                TrataRetorno(resultMetodo, out retorno);

                List<string> listaAliq = new List<string>();
                // On failure the list stays empty, but PreencheAliquotas still runs on it.
                // `aliquotas` is therefore always reassigned unless an exception occurs.
                if (retorno.Retorno.Codigo == 1)
                    listaAliq = RetornaLista(tabelaAliquotas, 23);

                decimal indiceISS = 0;
                decimal indiceIPI = 0;
                decimal aliquotaDesconto = 0;
                decimal aliquotaAcrescimo = 0;
                // The ISS, IPI, discount and surcharge values returned through out parameters are
                // not used here.
                aliquotas = PreencheAliquotas(listaAliq, false, out indiceISS, out indiceIPI, out aliquotaDesconto, out aliquotaAcrescimo);
            } catch (Exception ex) {
                retorno.Retorno = RetornoIF.RetornaMensagem(0);
                retorno.Erros.Add(RetornoIF.RetornaMensagem(2, ex));
            }
            EstruturaPastas(false, "Epson");

            return retorno;
        }

        /// <summary>
        /// Fills CNPJ, IE, IM and store number from two fixed-width DLL buffers. The second read
        /// happens only after the first succeeds.
        /// </summary>
        public RetornoIF LeCadastroEmpresa(out EmpresaIF empresa) {
            RetornoIF retorno = new RetornoIF { Retorno = RetornoIF.RetornaMensagem(-1) };
            empresa = new EmpresaIF();

            try {
                EstruturaPastas(true, "Epson");
                var nomeEmpresa = new string(' ', 48);

                int resultMetodo = InterfaceEpson.EPSON_Obter_Dados_Usuario(ref nomeEmpresa);
                TrataRetorno(resultMetodo, out retorno);
                EstruturaPastas(true, "Epson");

                if (retorno.Retorno.Codigo == 1) {
                    // The 48-character buffer splits as 0–17, 18–32 and 33–47. Only IE and IM are
                    // trimmed; Cnpj keeps its raw 18 characters.
                    empresa.Cnpj = SeparaString(nomeEmpresa, 0, 18);
                    empresa.IE = SeparaString(nomeEmpresa, 18, 15).Trim();
                    empresa.IM = SeparaString(nomeEmpresa, 33, 15).Trim();

                    var numLoja = new string(' ', 7);
                    // The 7-character buffer holds the store number in characters 4–6. A failure
                    // here replaces `retorno`, although Cnpj, IE and IM are already filled.
                    resultMetodo = InterfaceEpson.EPSON_Obter_Numero_ECF_Loja(ref numLoja);
                    TrataRetorno(resultMetodo, out retorno);
                    if (retorno.Retorno.Codigo == 1) {
                        empresa.NumLoja = SeparaString(numLoja, 4, 3).ToNumericString().ToInt32();
                    }
                }

                if (retorno.Erros.Count > 0 && !retorno.Erros.Exists(e => e.Codigo == 258)) {
                    var statusRetorno = RetornaStatus(27);

                    if (statusRetorno.Retorno.Codigo != 283)
                        retorno = ConverteRetornoStatusEmRetornoPadrao(statusRetorno);
                }
            } catch (Exception ex) {
                retorno.Retorno = RetornoIF.RetornaMensagem(0);
                retorno.Erros.Add(RetornoIF.RetornaMensagem(2, ex));
            }

            EstruturaPastas(false, "Epson");

            return retorno;
        }

        /// <summary>
        /// Returns the non-blank payment names from the 880-character table. On failure, the caller
        /// gets the default array of 20 nulls.
        /// </summary>
        public RetornoIF LeCadastroFormasPagto(out string[] formasPagto) {
            RetornoIF retorno = new RetornoIF { Retorno = RetornoIF.RetornaMensagem(-1) };
            formasPagto = new string[20];

            try {
                EstruturaPastas(true, "Epson");

                var tabelaPagamentos = new string(' ', 880);

                int resultMetodo = InterfaceEpson.EPSON_Obter_Tabela_Pagamentos(ref tabelaPagamentos);
                TrataRetorno(resultMetodo, out retorno);

                if (retorno.Retorno.Codigo == 1) {
                    var formaPagamentos = new List<string>();

                    //cada index tem 44 caracteres, total 20 index, total de 880
                    while (tabelaPagamentos.Length > 23) {
                        string pagamento = SeparaString(tabelaPagamentos, 0, 44);
                        // The name is characters 2–16 of each record, trimmed. Blank names are
                        // skipped, so the array can be shorter than 20.
                        if (SeparaString(pagamento, 2, 15).Trim() != "")
                            formaPagamentos.Add(SeparaString(pagamento, 2, 15).Trim());

                        tabelaPagamentos = tabelaPagamentos.Remove(0, 44);
                    }

                    formasPagto = formaPagamentos.ToArray();
                }

                if (retorno.Erros.Count > 0 && !retorno.Erros.Exists(e => e.Codigo == 258)) {
                    var statusRetorno = RetornaStatus(27);

                    if (statusRetorno.Retorno.Codigo != 283)
                        retorno = ConverteRetornoStatusEmRetornoPadrao(statusRetorno);
                }
            } catch (Exception ex) {
                retorno.Retorno = RetornoIF.RetornaMensagem(0);
                retorno.Erros.Add(RetornoIF.RetornaMensagem(2, ex));
            }

            EstruturaPastas(false, "Epson");

            return retorno;
        }

        /// <summary>
        /// Lists the non-blank names from the management report table read by
        /// RetornaNomeRelatorioGerencial.
        /// </summary>
        public RetornoIF LeCadastroRelatoriosGerenciais(out string[] relatoriosGerenciais) {
            RetornoIF retorno = new RetornoIF { Retorno = RetornoIF.RetornaMensagem(-1) };
            relatoriosGerenciais = new string[20];

            try {
                EstruturaPastas(true, "Epson");
                int resultMetodo;
                string relatorio = RetornaNomeRelatorioGerencial(out resultMetodo);
                TrataRetorno(resultMetodo, out retorno);
                var nomeRelG = new List<string>();
                // The buffer is split with record argument 21 before the success check. The
                // 420-character buffer covers 20 records of 21.
                nomeRelG = RetornaLista(relatorio, 21);

                if (retorno.Retorno.Codigo == 1)
                    relatoriosGerenciais = nomeRelG.Where(item => SeparaString(item, 2, 15).Trim() != "").Select(item => SeparaString(item, 2, 15).Trim()).ToArray();
                
                if (retorno.Erros.Count > 0 && !retorno.Erros.Exists(e => e.Codigo == 258)) {
                    var statusRetorno = RetornaStatus(27);

                    if (statusRetorno.Retorno.Codigo != 283)
                        retorno = ConverteRetornoStatusEmRetornoPadrao(statusRetorno);
                }
            } catch (Exception ex) {
                retorno.Retorno = RetornoIF.RetornaMensagem(0);
                retorno.Erros.Add(RetornoIF.RetornaMensagem(2, ex));
            }

            EstruturaPastas(false, "Epson");

            return retorno;
        }

        /// <summary>
        /// Returns the raw 420-space buffer filled by the DLL and hands back the raw DLL result
        /// through the out parameter. Callers run TrataRetorno themselves.
        /// </summary>
        private string RetornaNomeRelatorioGerencial(out int retorno) {
            string tabelaRelatorios = new string(' ', 420);
            retorno = InterfaceEpson.EPSON_Obter_Tabela_Relatorios_Gerenciais(ref tabelaRelatorios);
            return tabelaRelatorios;
        }

        /// <summary>
        /// Reads the 680-character non-fiscal totalizer table. On failure, the out array is left
        /// null rather than empty.
        /// </summary>
        public RetornoIF LeCadastroTotalizadoresNaoFiscais(out string[] totalizadoresNaoFiscais) {
            RetornoIF retorno = new RetornoIF { Retorno = RetornoIF.RetornaMensagem(-1) };
            totalizadoresNaoFiscais = null;

            try {
                EstruturaPastas(true, "Epson");
                var totalizadoresNaoFiscaisRetorno = new string(' ', 680);

                int resultMetodo = InterfaceEpson.EPSON_Obter_Tabela_NaoFiscais(ref totalizadoresNaoFiscaisRetorno);
                TrataRetorno(resultMetodo, out retorno);

                List<String> naofiscais = new List<String>();
                if (retorno.Retorno.Codigo == 1) {
                    //cada index tem 34 caracteres, total 20 index, total de 680

                    while (totalizadoresNaoFiscaisRetorno.Length >= 34) {
                        string item = SeparaString(totalizadoresNaoFiscaisRetorno, 0, 34);
                        if (SeparaString(item, 2, 15).Trim() != "")
                            naofiscais.Add(SeparaString(totalizadoresNaoFiscaisRetorno, 2, 15).Trim());
                        
                        totalizadoresNaoFiscaisRetorno = totalizadoresNaoFiscaisRetorno.Remove(0, 34);
                    }

                    // Only non-blank entries are collected, so the array length equals the number
                    // of named totalizers.
                    totalizadoresNaoFiscais = naofiscais.ToArray();
                }
                
                if (retorno.Erros.Count > 0 && !retorno.Erros.Exists(e => e.Codigo == 258)) {
                    var statusRetorno = RetornaStatus(27);

                    if (statusRetorno.Retorno.Codigo != 283)
                        retorno = ConverteRetornoStatusEmRetornoPadrao(statusRetorno);
                }
            } catch (Exception ex) {
                retorno.Retorno = RetornoIF.RetornaMensagem(0);
                retorno.Erros.Add(RetornoIF.RetornaMensagem(2, ex));
            }

            EstruturaPastas(false, "Epson");
            return retorno;
        }

        /// <summary>
        /// Builds the day counters in order: fiscal counters, then non-fiscal totalizers into CON,
        /// then report names and counters into CRG. Each step runs only if the previous one
        /// returned code 1.
        /// </summary>
        public RetornoIF LeContadoresDiaFiscal(out ContadoresIF contadores) {
            contadores = new ContadoresIF();
            RetornoIF retorno = new RetornoIF { Retorno = RetornoIF.RetornaMensagem(-1) };

            try {
                // This method itself does not call EstruturaPastas. The calls it makes manage that
                // on their own where they do.
                retorno = LeContatoresFiscal(out contadores);

                if (retorno.Retorno.Codigo == 1) {
                    TotalizadoresNaoFiscaisIF tnf;
                    retorno = LeTotalizadoresNaoFiscaisDiaFiscal(out tnf);

                    if (retorno.Retorno.Codigo == 1) {
                        contadores.CON = tnf;
                        int retornoTamanho;

                        string tableRG = RetornaNomeRelatorioGerencial(out retornoTamanho);
                        TrataRetorno(retornoTamanho, out retorno);
                        // Two parallel lists are cut from the same 21-character records with
                        // arguments (2, 15) and (17, 4), so index i in both lists refers to the
                        // same record.
                        List<String> nomeRg = RetornaLista(tableRG, 2, 15, 21);
                        List<String> crgs = RetornaLista(tableRG, 17, 4, 21);

                        if (retorno.Retorno.Codigo == 1)
                            PreencherListaDeContadorDeRelatorioGerencial(nomeRg, crgs, ref contadores);
                    }
                } else if (retorno.Erros.Count > 0 && !retorno.Erros.Exists(e => e.Codigo == 258)) {
                    var statusRetorno = RetornaStatus(27);

                    if (statusRetorno.Retorno.Codigo != 283)
                        retorno = ConverteRetornoStatusEmRetornoPadrao(statusRetorno);
                }
            } catch (Exception ex) {
                retorno.Retorno = RetornoIF.RetornaMensagem(0);
                retorno.Erros.Add(RetornoIF.RetornaMensagem(2, ex));
            }

            return retorno;
        }

        /// <summary>
        /// Always replaces contadores.CRG with a new RelatoriosIF. The slots are filled only when
        /// both lists are non-empty and of equal length; otherwise CRG stays freshly created.
        /// </summary>
        private void PreencherListaDeContadorDeRelatorioGerencial(List<string> nomeRg,List<string> crgs, ref ContadoresIF contadores) {
            contadores.CRG = new RelatoriosIF();
            if (nomeRg.Count > 0 && crgs.Count > 0 && nomeRg.Count==crgs.Count) {
                for (int i = 0; i < nomeRg.Count; i++) {                     
                        // Index 0 maps to R01 through index 19 to R20. Any index from 20 on
                        // matches no case and is ignored, and each counter string is converted
                        // with ToInt32.
                        switch (i) {
                            case 0:
                                contadores.CRG.R01.Nome = nomeRg[i];
                                contadores.CRG.R01.CER = crgs[i].ToInt32();
                                break;
                            case 1:
                                contadores.CRG.R02.Nome = nomeRg[i];
                                contadores.CRG.R02.CER = crgs[i].ToInt32();
                                break;
                            case 2:
                                contadores.CRG.R03.Nome = nomeRg[i];
                                contadores.CRG.R03.CER = crgs[i].ToInt32();
                                break;
                            case 3:
                                contadores.CRG.R04.Nome = nomeRg[i];
                                contadores.CRG.R04.CER = crgs[i].ToInt32();
                                break;
                            case 4:
                                contadores.CRG.R05.Nome = nomeRg[i];
                                contadores.CRG.R05.CER = crgs[i].ToInt32();
                                break;
                            case 5:
                                contadores.CRG.R06.Nome = nomeRg[i];
                                contadores.CRG.R06.CER = crgs[i].ToInt32();
                                    break;
                            case 6:
                                contadores.CRG.R07.Nome = nomeRg[i];
                                contadores.CRG.R07.CER = crgs[i].ToInt32();
                                break;
                            case 7:
                                contadores.CRG.R08.Nome = nomeRg[i];
                                contadores.CRG.R08.CER = crgs[i].ToInt32();
                                break;
                            case 8:
                                contadores.CRG.R09.Nome = nomeRg[i];
                                contadores.CRG.R09.CER = crgs[i].ToInt32();
                                break;
                            case 9:
                                contadores.CRG.R10.Nome = nomeRg[i];
                                contadores.CRG.R10.CER = crgs[i].ToInt32();
                                break;
                            case 10:
                                contadores.CRG.R11.Nome = nomeRg[i];
                                contadores.CRG.R11.CER = crgs[i].ToInt32();
                                break;
                            case 11:
                                contadores.CRG.R12.Nome = nomeRg[i];
                                contadores.CRG.R12.CER = crgs[i].ToInt32();
                                break;
                            case 12:
                                contadores.CRG.R13.Nome = nomeRg[i];
                                contadores.CRG.R13.CER = crgs[i].ToInt32();
                                break;
                            case 13:
                                contadores.CRG.R14.Nome = nomeRg[i];
                                contadores.CRG.R14.CER = crgs[i].ToInt32();
                                break;
                            case 14:
                                contadores.CRG.R15.Nome = nomeRg[i];
                                contadores.CRG.R15.CER = crgs[i].ToInt32();
                                break;
                            case 15:
                                contadores.CRG.R16.Nome = nomeRg[i];
                                contadores.CRG.R16.CER = crgs[i].ToInt32();
                                break;
                            case 16:
                                contadores.CRG.R17.Nome = nomeRg[i];
                                contadores.CRG.R17.CER = crgs[i].ToInt32();
                                break;
                            case 17:
                                contadores.CRG.R18.Nome = nomeRg[i];
                                contadores.CRG.R18.CER = crgs[i].ToInt32();
                                break;
                            case 18:
                                contadores.CRG.R19.Nome = nomeRg[i];
                                contadores.CRG.R19.CER = crgs[i].ToInt32();
                                break;
                            case 19:
                                contadores.CRG.R20.Nome = nomeRg[i];
                                contadores.CRG.R20.CER = crgs[i].ToInt32();
                                break;
                    }
                }
                
            }
        }
    }
}
