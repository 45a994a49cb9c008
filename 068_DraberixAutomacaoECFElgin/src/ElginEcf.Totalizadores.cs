/*
 * Reads fiscal-day data from an Elgin fiscal printer through ElginFramework calls and turns the
 * raw text replies into the shared ECF result objects. Most readers follow the same shape.
 * EstruturaPastas(true, "Elgin") runs before the device calls, and the library fills fixed-size
 * string or StringBuilder buffers. TrataRetorno turns a status code into the RetornoIF, and
 * parsing happens only on success. When errors are recorded, a printer status query may replace
 * the result, exceptions become a Falha result, and EstruturaPastas(false, "Elgin") runs before
 * returning. LeContadoresDiaFiscal nests a call to LeTotalizadoresNaoFiscaisDiaFiscal, and
 * LeVersaoDll answers with fixed text without touching the device.
 */
namespace Draberix.Automacao.ECF.Elgin
{
    #region Using
    using Drivers;
    using Draberix.Framework.Core;
    using Draberix.Framework.IO;
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Text;
    using System.Threading;
    #endregion

    public partial class ElginEcf : ECF, IECF
    {
        #region Metodos publicos

        /// <summary>
        /// • Método heredado.
        /// • Permite capturar os dados dos totalizadores fiscais acumulados entre as RZs.
        /// </summary>
        public Draberix.Automacao.ECF.RetornoIF LeTotalizadoresFiscaisDiaFiscal(out Draberix.Automacao.ECF.TotalizadoresFiscaisIF tfs)
        {
            RetornoIF retorno = new RetornoIF();
            // Placeholder until TrataRetorno assigns a new RetornoIF through its out parameter.
            retorno.Retorno = RetornoIF.RetornaMensagem(-1);

            // tfs is assigned before the try so the out parameter is always set; when the result
            // code is not 1 or an exception occurs, the caller gets this empty instance.
            tfs = new TotalizadoresFiscaisIF();
            // Eighteen-character buffers passed by ref to Elgin_InicioFimGTsMFD; x is the one
            // later parsed as the initial grand total.
            string x = new String(' ', 18),
                   y = new String(' ', 18);
            StringBuilder codigosICMS = new StringBuilder(79),
                          codigosISS = new StringBuilder(79);
            int s;
            try
            {
                ECF.EstruturaPastas(true, "Elgin");
                // Each of these calls overwrites s, so TrataRetorno only sees the status of
                // Elgin_InicioFimGTsMFD.
                s = ElginFramework.Elgin_VerificaAliquotasICMS(codigosICMS);
                s = ElginFramework.Elgin_VerificaAliquotasIss(codigosISS);
                // Buffer of capacity 889 for the comma-separated partial-totals record.
                StringBuilder tmpTotais = new StringBuilder(889);
                s = ElginFramework.Elgin_VerificaTotalizadoresParciaisMFD(tmpTotais);
                s = ElginFramework.Elgin_InicioFimGTsMFD(ref x, ref y);
                TrataRetorno(s, out retorno);

                // Parsing happens only when the result code is 1; otherwise tfs keeps its empty
                // values.
                if (retorno.Retorno.Codigo == 1)
                {
                    // Fifty-space strings passed by ref receive the ISS acrescimo and desconto
                    // readings, parsed further down from the text after the '=' sign.
                    string gtAcr = new String(' ', 50),
                           gtDesc = new String(' ', 50);

                    s = ElginFramework.Elgin_ExecutaLeitura("LeMoeda", "NomeDadoMonetario=\"TotalDiaAcrescimosISSQN\"", ref gtAcr);
                    s = ElginFramework.Elgin_ExecutaLeitura("LeMoeda", "NomeDadoMonetario=\"TotalDiaDescontosISSQN\"", ref gtDesc);

                    // Fields 7, 8, 9, 12 and 17 of this record are used below; a reply with fewer
                    // than 18 fields throws IndexOutOfRangeException, which the catch turns into a
                    // failure result.
                    String[] totais = tmpTotais.ToString().Split(',');
                    // Insert(12, ",") puts a comma after the first 12 characters, so a
                    // 14-character field such as 00000000012345 becomes 000000000123,45 before
                    // ToDecimal(2) reads it.
                    var totDsc = totais[7].Insert(12, ",").ToDecimal(2);
                    var totAcr = totais[8].Insert(12, ",").ToDecimal(2);
                    var totCan = totais[9].Insert(12, ",").ToDecimal(2);
                    // NULs are turned into spaces so Trim removes them; Convert.ToDecimal parses
                    // with the current culture, and an empty or non-numeric remainder throws
                    // FormatException and ends in the catch.
                    var issDsc = Convert.ToDecimal(gtDesc.RightOf('=').Replace('\0', ' ').Trim());
                    var issAcr = Convert.ToDecimal(gtAcr.RightOf('=').Replace('\0', ' ').Trim());
                    var issCan = totais[12].Insert(12, ",").ToDecimal(2);
                    // Field 17 becomes VlrGrandeTotalAtual; it is converted to decimal and back to
                    // text so it reaches FormataDecimal as a string, like the raw x buffer.
                    string gtFinal = totais[17].ToDecimal().ToString();

                    // Gross sales is the difference of the two grand totals: an initial 1000.00
                    // and a current 1250.50 give bruta = 250.50.
                    decimal gtInicialF = FormataDecimal(x),
                            gtFinalF = FormataDecimal(gtFinal),
                            bruta = gtFinalF - gtInicialF;

                    String[] aliquotasICMS = codigosICMS.ToString().Trim().Split(','),
                            aliquotasISS = codigosISS.ToString().Trim().Split(',');

                    List<string> cODIGOSICMS = new List<string>(),
                                 cODIGOSISS = new List<string>();

                    // Each rate code has NULs stripped and gets a T prefix here and an S prefix in
                    // the ISS loop, so a code 01 becomes T01 or S01.
                    for (int i = 0; i < aliquotasICMS.Length; i++)
                    {
                        cODIGOSICMS.Add(aliquotasICMS[i].Replace("\0", "").Insert(0, "T"));
                    }
                    for (int i = 0; i < aliquotasISS.Length; i++)
                    {
                        cODIGOSISS.Add(aliquotasISS[i].Replace("\0", "").Insert(0, "S"));
                    }

                    // The four accumulators start at zero and are passed by ref; whatever
                    // AdicionaTotalizadoresFiscais leaves in them is copied into tfs.
                    decimal totalISS = 0.00m,
                            totalICMS = 0.00m,
                            valorICMSTributado = 0.00m,
                            valorISSTributado = 0.00m;
                    List<Draberix.Framework.Core.KeyPair<String, Decimal>> listaTotais = AdicionaTotalizadoresFiscais(cODIGOSICMS, cODIGOSISS, ref totalICMS, ref valorICMSTributado, ref totalISS, ref valorISSTributado);
                    // The per-rate list built from the prefixed codes becomes tfs.Aliquotas.
                    AliquotasIF aliquotasIF = PreencheClasseAliquotasIF(listaTotais);

                    // Net sales take gross sales, ICMS cancellations and discounts, the ISS total
                    // and ISS cancellations and discounts; neither acrescimo value is passed.
                    decimal vEndavlrVendaLiquida = ECF.CalculaVlrVendaLiquida(bruta, totCan, totDsc, totalISS, issCan, issDsc);

                    tfs.VlrGrandeTotalInicial = gtInicialF;
                    tfs.VlrGrandeTotalAtual = gtFinalF;
                    tfs.VlrVendaBruta = bruta;
                    tfs.VlrVendaLiquida = vEndavlrVendaLiquida;
                    tfs.VlrTotalIcms = totalICMS;
                    // ICMS discount, acrescimo and cancellation come straight from fields 7, 8 and
                    // 9, the ISS cancellation from field 12, and the ISS discount and acrescimo
                    // from the named readings.
                    tfs.VlrDescontoIcms = totDsc;
                    tfs.VlrAcrescimoIcms = totAcr;
                    tfs.VlrCancelamentoIcms = totCan;
                    tfs.VlrIcmsTributado = valorICMSTributado;
                    tfs.VlrTotalIssqn = totalISS;
                    tfs.VlrDescontoIssqn = issDsc;
                    tfs.VlrAcrescimoIssqn = issAcr;
                    tfs.VlrCancelamentoIssqn = issCan;
                    tfs.VlrIssqnTributado = valorISSTributado;
                    tfs.Aliquotas = aliquotasIF;

                }

                // When errors were recorded and none carries code 258, the printer status is
                // queried; unless that status result has code 283, it replaces retorno through
                // ConverteRetornoStatusEmRetornoPadrao.
                if (retorno.Erros.Count > 0 && !retorno.Erros.Exists(e => e.Codigo == 258))
                {
                    var statusRetorno = RetornaStatus((int)ComandoECF.RetornarStatus);
                    if (statusRetorno.Retorno.Codigo != 283)
                    {
                        retorno = ECF.ConverteRetornoStatusEmRetornoPadrao(statusRetorno);
                    }
                }
            }
            catch (Exception ex)
            {
                // The RetornoIF built so far is kept, but its main message becomes Falha and an
                // Exception entry carrying ex is appended.
                retorno.Retorno = RetornoIF.RetornaMensagem((int)EnumeradorMensagensRetorno.Falha);
                retorno.Erros.Add(RetornoIF.RetornaMensagem((int)EnumeradorMensagensRetorno.Exception, ex));
            }
            // Sits outside the try, so it runs on success and after the catch alike, pairing with
            // the EstruturaPastas(true) call at the start.
            ECF.EstruturaPastas(false, "Elgin");
            return retorno;
        }

        /// <summary>
        /// Método heredado - Permite capturar os dados dos totalizadores não fiscais acumulados entre as RZ´s
        /// </summary>
        public Draberix.Automacao.ECF.RetornoIF LeTotalizadoresNaoFiscaisDiaFiscal(out Draberix.Automacao.ECF.TotalizadoresNaoFiscaisIF tnfs)
        {
            // Assigned first so the out parameter is always set; it stays empty unless parsing
            // succeeds.
            tnfs = new TotalizadoresNaoFiscaisIF();
            RetornoIF retorno = new RetornoIF();
            retorno.Retorno = RetornoIF.RetornaMensagem(-1);
            // t is handed unchanged to MontaListaTNFS.
            const int t = 14;
            int s;
            StringBuilder contadorNTF = new StringBuilder(149),
                          totaisParciais = new StringBuilder(889);

            StringBuilder sb_TiposTN = new StringBuilder(300);

            string[] tmpTiposTN;
            String sb_TiposTN_Txt = "";

            string totInfoCont;

            try
            {
                ECF.EstruturaPastas(true, "Elgin");

                // Totalizer names go into sb_TiposTN, and the same partial-totals record used for
                // fiscal totals goes into totaisParciais.
                s = ElginFramework.Elgin_VerificaTotalizadoresNaoFiscaisMFD(sb_TiposTN);

                s = ElginFramework.Elgin_VerificaTotalizadoresParciaisMFD(totaisParciais);

                var vlrAcrescimo = new String(' ', 50);
                var vlrDesconto = new String(' ', 50);
                var vlrCancelamento = new String(' ', 50);

                s = ElginFramework.Elgin_ExecutaLeitura("LeMoeda", "NomeDadoMonetario=\"TotalDiaDescontosNaoFiscais\"", ref vlrDesconto);
                s = ElginFramework.Elgin_ExecutaLeitura("LeMoeda", "NomeDadoMonetario=\"TotalDiaCancelamentosNaoFiscais\"", ref vlrCancelamento);
                s = ElginFramework.Elgin_ExecutaLeitura("LeMoeda", "NomeDadoMonetario=\"TotalDiaAcrescimosNaoFiscais\"", ref vlrAcrescimo);
                // Each reading overwrites s, so only the status of the acrescimo reading reaches
                // TrataRetorno here.
                TrataRetorno(s, out retorno);

                if (retorno.Retorno.Codigo == 1)
                {
                    totInfoCont = " ";

                    // The day's non-fiscal desconto, cancelamento and acrescimo are parsed from
                    // the text after '=', with NULs blanked and trimmed; bad text throws into the
                    // catch.
                    var bpDesconto = Convert.ToDecimal(vlrDesconto.RightOf('=').Replace('\0', ' ').Trim());
                    var bpCancelamento = Convert.ToDecimal(vlrCancelamento.RightOf('=').Replace('\0', ' ').Trim());
                    var bpAcrescimo = Convert.ToDecimal(vlrAcrescimo.RightOf('=').Replace('\0', ' ').Trim());

                    tmpTiposTN = totaisParciais.ToString().Split(',');

                    // Field 13 of the partial-totals record is cut to its first 125 characters; a
                    // shorter field makes Remove throw and the catch reports failure.
                    totInfoCont = tmpTiposTN[13];
                    totInfoCont = totInfoCont.Remove(125);

                    s = ElginFramework.Elgin_ContadoresTotalizadoresNaoFiscais(contadorNTF);
                    // StringBuilder.Replace and Insert change the builder in place, turning NULs
                    // into spaces and appending a comma; sb_TiposTN and totInfoCont also get a
                    // trailing comma, so all three texts passed to MontaListaTNFS end with one.
                    contadorNTF = contadorNTF.Replace("\0", " ").Insert(contadorNTF.Length, ",");
                    sb_TiposTN_Txt = sb_TiposTN.Insert(sb_TiposTN.Length, ",").ToString();

                    totInfoCont = totInfoCont.Insert(totInfoCont.Length, ",");

                    // MontaListaTNFS receives the three comma-terminated texts, t and the three
                    // day totals; its list is converted into tnfs.
                    List<TotalizadorNaoFiscalIF> cicloLista = MontaListaTNFS(sb_TiposTN_Txt, totInfoCont, contadorNTF.ToString(), t, bpDesconto, bpCancelamento, bpAcrescimo);
                    tnfs = ConverteListaTotalizadoresNaoFiscais(cicloLista);
                    // The result is rebuilt from the status of
                    // Elgin_ContadoresTotalizadoresNaoFiscais, replacing the one from the
                    // readings.
                    TrataRetorno(s, out retorno);
                }
                // Same status recovery as in LeTotalizadoresFiscaisDiaFiscal.
                if (retorno.Erros.Count > 0 && !retorno.Erros.Exists(e => e.Codigo == 258))
                {
                    var statusRetorno = RetornaStatus((int)ComandoECF.RetornarStatus);
                    if (statusRetorno.Retorno.Codigo != 283)
                    {
                        retorno = ECF.ConverteRetornoStatusEmRetornoPadrao(statusRetorno);
                    }
                }
            }
            catch (Exception ex)
            {
                retorno.Retorno = RetornoIF.RetornaMensagem((int)EnumeradorMensagensRetorno.Falha);
                retorno.Erros.Add(RetornoIF.RetornaMensagem((int)EnumeradorMensagensRetorno.Exception, ex));
            }
            ECF.EstruturaPastas(false, "Elgin");
            return retorno;
        }

        /// <summary>
        /// • Método heredado - Retorna os dados de contadores do DAV e Cupom Fiscal da Norma Paulista.
        /// </summary>
        /// <param name="contadores"></param>
        public Draberix.Automacao.ECF.RetornoIF LeContadoresDiaFiscal(out Draberix.Automacao.ECF.ContadoresIF contadores)
        {
            // Assigned first so the out parameter is always set even when the reads below are
            // skipped.
            contadores = new ContadoresIF();
            int s = 0;
            // Buffers of capacity 6 or 4 that the library fills with counter text.
            StringBuilder nsGrg = new StringBuilder(6),
                          nsGnf = new StringBuilder(6),
                          nsCrz = new StringBuilder(4),
                          nsCoo = new StringBuilder(6),
                          inCoo = new StringBuilder(6),
                          nsCfd = new StringBuilder(6),
                          nsNfc = new StringBuilder(4),
                          nsCfc = new StringBuilder(4),
                          nsCcf = new StringBuilder(6),
                          nsCdc = new StringBuilder(4);

            string nsMF = new String(' ', 25);

            RetornoIF retorno = new RetornoIF();
            retorno.Retorno = RetornoIF.RetornaMensagem(-1);
            StringBuilder mfCRZRestante = new StringBuilder(4);


            try
            {
                ECF.EstruturaPastas(true, "Elgin");
                // Every later step is nested under s == 1, so the first status other than 1 skips
                // the rest and is what TrataRetorno reports at the end.
                s = ElginFramework.Elgin_ReducoesRestantesMFD(mfCRZRestante);

                if (s == 1)
                {
                    s = ElginFramework.Elgin_RegistrosTipo60();

                    if (s == 1)
                    {
                        // RETORNO.TXT is looked for in the current working directory; when it is
                        // missing, s becomes 51 and is handed to TrataRetorno, and no counters are
                        // filled.
                        var pathRetorno = System.IO.Directory.GetCurrentDirectory();
                        var arquivoRetorno = pathRetorno + "\\RETORNO.TXT";
                        if (!File.Exists(arquivoRetorno)) { s = 51; }
                        else
                        {
                            var reader = new StreamReader(arquivoRetorno);

                            var line = " ";
                            // Only the first line is read; an empty file gives null, and the
                            // Substring below then throws and ends in the catch.
                            line = reader.ReadLine();

                            reader.Close();

                            // Each call overwrites s, so only the status of
                            // Elgin_ContadorComprovantesCreditoMFD decides whether the values
                            // below are parsed.
                            s = ElginFramework.Elgin_ExecutaLeitura("LeInteiro", "NomeInteiro=\"NCN\"", ref nsMF);
                            s = ElginFramework.Elgin_NumeroReducoes(nsCrz);
                            s = ElginFramework.Elgin_InicioFimCOOsMFD(nsCoo, inCoo);
                            s = ElginFramework.Elgin_NumeroOperacoesNaoFiscais(nsGnf);
                            s = ElginFramework.Elgin_ContadorCupomFiscalMFD(nsCcf);
                            s = ElginFramework.Elgin_ContadorFitaDetalheMFD(nsCfd);
                            s = ElginFramework.Elgin_ContadorOperacoesNaoFiscaisCanceladasMFD(nsNfc);
                            s = ElginFramework.Elgin_NumeroCuponsCancelados(nsCfc);
                            s = ElginFramework.Elgin_ContadorRelatoriosGerenciaisMFD(nsGrg);
                            s = ElginFramework.Elgin_ContadorComprovantesCreditoMFD(nsCdc);

                            if (s == 1)
                            {

                                // CRO comes from the three characters at positions 54 to 56 of the
                                // file's first line; a shorter line makes Substring throw.
                                contadores.CRO = (line.Substring(54, 3)).ToInt32();
                                contadores.CRZ = (nsCrz.ToString()).ToInt32();
                                contadores.CRZ_Restante = (mfCRZRestante.ToString()).ToInt32();
                                // Elgin_InicioFimCOOsMFD filled nsCoo first and inCoo second; COO
                                // takes inCoo and COOi takes nsCoo.
                                contadores.COO = (inCoo.ToString()).ToInt32();
                                contadores.COOi = (nsCoo.ToString()).ToInt32();
                                contadores.GNF = (nsGnf.ToString().Replace("\0", "")).ToInt32();
                                contadores.CCF = (nsCcf.ToString().Replace("\0", "")).ToInt32();
                                contadores.GRG = (nsGrg.ToString().Replace("\0", "")).ToInt32();
                                contadores.CFD = (nsCfd.ToString().Replace("\0", "")).ToInt32();
                                contadores.CFC = (nsCfc.ToString().Replace("\0", "")).ToInt32();
                                // NFC has NULs turned into spaces, while the other counters have
                                // them removed.
                                contadores.NFC = (nsNfc.ToString().Replace("\0", " ")).ToInt32();
                                contadores.CDC = (nsCdc.ToString().Replace("\0", "")).ToInt32();
                                // The first 13 characters of the NCN reply are dropped before
                                // conversion.
                                contadores.NCN = (nsMF.Remove(0, 13).Replace("\0", "")).ToInt32();

                                var retConLerMemFis2 = new String(' ', 659);

                                // A 659-space buffer receives the management-report record, which
                                // PreencherListaDeContadorRelatorioGerencial uses to fill
                                // contadores by ref.
                                s = ElginFramework.Elgin_VerificaRelatorioGerencialMFD(ref retConLerMemFis2);

                                if (s == 1)
                                {
                                    this.PreencherListaDeContadorRelatorioGerencial(retConLerMemFis2, ref contadores);

                                    TotalizadoresNaoFiscaisIF cicloTNF;
                                    // The nested reader ends with EstruturaPastas(false, "Elgin"),
                                    // so true is applied again before continuing. Its RetornoIF is
                                    // ignored, and CON gets whatever tnfs it produced, which is an
                                    // empty object if its parsing did not run.
                                    this.LeTotalizadoresNaoFiscaisDiaFiscal(out cicloTNF);
                                    ECF.EstruturaPastas(true, "Elgin");
                                    contadores.CON = cicloTNF;


                                }
                            }
                        }
                    }
                }

                // TrataRetorno runs once for every path, on whichever status s last held.
                TrataRetorno(s, out retorno);
                if (retorno.Erros.Count > 0 && !retorno.Erros.Exists(e => e.Codigo == 258))
                {
                    var statusRetorno = RetornaStatus((int)ComandoECF.RetornarStatus);
                    if (statusRetorno.Retorno.Codigo != 283)
                    {
                        retorno = ECF.ConverteRetornoStatusEmRetornoPadrao(statusRetorno);
                    }
                }
            }
            catch (Exception ex)
            {
                retorno.Retorno = RetornoIF.RetornaMensagem((int)EnumeradorMensagensRetorno.Falha);
                retorno.Erros.Add(RetornoIF.RetornaMensagem((int)EnumeradorMensagensRetorno.Exception, ex));
            }
            ECF.EstruturaPastas(false, "Elgin");
            return retorno;

        }

        /// <summary>
        /// Método Elgin - Retorna a data atual da impressora juntamente com a hora.
        /// </summary>
        /// <param name="dataHoraIF"></param>
        public Draberix.Automacao.ECF.RetornoIF LeDataHoraIF(out DateTime dataHoraIF)
        {
            int s = 0;
            // MinValue is returned when the result code is not 1 or the reply is blank.
            dataHoraIF = DateTime.MinValue;
            string dati = " ";
            RetornoIF retorno = new RetornoIF();
            retorno.Retorno = RetornoIF.RetornaMensagem(-1);
            try
            {
                ECF.EstruturaPastas(true, "Elgin");
                String x = new String(' ', 6);
                String y = new String(' ', 6);
                // Two six-character buffers receive date and time; their 12-character
                // concatenation is what ToDateTime converts.
                s = ElginFramework.Elgin_DataHoraImpressora(ref x, ref y);
                TrataRetorno(s, out retorno);

                if (retorno.Retorno.Codigo == 1)
                {
                    dati = (x + y);
                    if (!String.IsNullOrWhiteSpace(dati)) { dataHoraIF = dati.ToDateTime(); }
                }
                if (retorno.Erros.Count > 0 && !retorno.Erros.Exists(e => e.Codigo == 258))
                {
                    var statusRetorno = RetornaStatus((int)ComandoECF.RetornarStatus);
                    if (statusRetorno.Retorno.Codigo != 283)
                    {
                        retorno = ECF.ConverteRetornoStatusEmRetornoPadrao(statusRetorno);
                    }
                }
            }
            catch (Exception ex)
            {
                retorno.Retorno = RetornoIF.RetornaMensagem((int)EnumeradorMensagensRetorno.Falha);
                retorno.Erros.Add(RetornoIF.RetornaMensagem((int)EnumeradorMensagensRetorno.Exception, ex));
            }

            decimal mfd;
            LePercMfdLivre(out mfd);

            ECF.EstruturaPastas(false, "Elgin");
            return retorno;
        }

        /// <summary>
        /// Método Elgin - Retorna a data da última redução.
        /// </summary>
        /// <param name="dataHoraRZ"></param>
        public Draberix.Automacao.ECF.RetornoIF LeDataHoraReducaoZ(out DateTime dataHoraRZ)
        {
            // MinValue is returned when the result code is not 1 or the reply is blank.
            dataHoraRZ = DateTime.MinValue;
            int s = 0;
            string datr = " ";
            RetornoIF retorno = new RetornoIF();
            retorno.Retorno = RetornoIF.RetornaMensagem(-1);
            try
            {
                ECF.EstruturaPastas(true, "Elgin");
                String x = new String(' ', 6);
                String y = new String(' ', 6);
                // Same buffer and concatenation scheme as LeDataHoraIF, applied to the last
                // reduction's date and time.
                s = ElginFramework.Elgin_DataHoraReducao(ref x, ref y);
                TrataRetorno(s, out retorno);

                if (retorno.Retorno.Codigo == 1)
                {
                    datr = (x + y);
                    if (!String.IsNullOrWhiteSpace(datr))
                    {
                        dataHoraRZ = datr.ToDateTime();
                    }
                }
                if (retorno.Erros.Count > 0 && !retorno.Erros.Exists(e => e.Codigo == 258))
                {
                    var statusRetorno = RetornaStatus((int)ComandoECF.RetornarStatus);
                    if (statusRetorno.Retorno.Codigo != 283)
                    {
                        retorno = ECF.ConverteRetornoStatusEmRetornoPadrao(statusRetorno);
                    }
                }
            }
            catch (Exception ex)
            {
                retorno.Retorno = RetornoIF.RetornaMensagem((int)EnumeradorMensagensRetorno.Falha);
                retorno.Erros.Add(RetornoIF.RetornaMensagem((int)EnumeradorMensagensRetorno.Exception, ex));
            }
            ECF.EstruturaPastas(false, "Elgin");
            return retorno;
        }

        /// <summary>
        /// Método Elgin - Retorna a data do moviemento do dia fiscal atual.
        /// </summary>
        /// <param name="dataMovimentoDia"></param>
        public Draberix.Automacao.ECF.RetornoIF LeDataMovimentoDiaFiscal(out DateTime dataMovimentoDia)
        {
            int s = 0;
            dataMovimentoDia = DateTime.MinValue;
            RetornoIF retorno = new RetornoIF();
            retorno.Retorno = RetornoIF.RetornaMensagem(-1);

            try
            {
                ECF.EstruturaPastas(true, "Elgin");
                String x = new String(' ', 6);
                // A single six-character buffer; only a non-blank reply is converted, otherwise
                // dataMovimentoDia stays MinValue.
                s = ElginFramework.Elgin_DataMovimento(ref x);
                TrataRetorno(s, out retorno);
                if (retorno.Retorno.Codigo == 1)
                {
                    if (!String.IsNullOrWhiteSpace(x))
                    {
                        dataMovimentoDia = x.ToDateTime();
                    }
                }

                if (retorno.Erros.Count > 0 && !retorno.Erros.Exists(e => e.Codigo == 258))
                {
                    var statusRetorno = RetornaStatus((int)ComandoECF.RetornarStatus);
                    if (statusRetorno.Retorno.Codigo != 283)
                    {
                        retorno = ECF.ConverteRetornoStatusEmRetornoPadrao(statusRetorno);
                    }
                }
            }
            catch (Exception ex)
            {
                retorno.Retorno = RetornoIF.RetornaMensagem((int)EnumeradorMensagensRetorno.Falha);
                retorno.Erros.Add(RetornoIF.RetornaMensagem((int)EnumeradorMensagensRetorno.Exception, ex));
            }
            ECF.EstruturaPastas(false, "Elgin");
            return retorno;
        }

        /// <summary>
        /// • Método Elgin.
        /// • Retorna o valor do GT inicial existente na MF representado em decimal.
        /// </summary>
        /// <param name="vlrGrandeTotal"></param>
        public Draberix.Automacao.ECF.RetornoIF LeValorGrandeTotal(out decimal vlrGrandeTotal)
        {
            vlrGrandeTotal = 0m;
            int s = 0;
            RetornoIF retorno = new RetornoIF();
            retorno.Retorno = RetornoIF.RetornaMensagem(-1);
            try
            {
                ECF.EstruturaPastas(true, "Elgin");
                String x = new String(' ', 18);
                // The 18-character reply goes through FormataDecimal, the same conversion applied
                // to the initial grand total in LeTotalizadoresFiscaisDiaFiscal.
                s = ElginFramework.Elgin_GrandeTotal(ref x);
                TrataRetorno(s, out retorno);

                if (retorno.Retorno.Codigo == 1)
                {
                    vlrGrandeTotal = FormataDecimal(x);
                }

                if (retorno.Erros.Count > 0 && !retorno.Erros.Exists(e => e.Codigo == 258))
                {
                    var statusRetorno = RetornaStatus((int)ComandoECF.RetornarStatus);
                    if (statusRetorno.Retorno.Codigo != 283)
                    {
                        retorno = ECF.ConverteRetornoStatusEmRetornoPadrao(statusRetorno);
                    }
                }
            }
            catch (Exception ex)
            {
                retorno.Retorno = RetornoIF.RetornaMensagem((int)EnumeradorMensagensRetorno.Falha);
                retorno.Erros.Add(RetornoIF.RetornaMensagem((int)EnumeradorMensagensRetorno.Exception, ex));
            }
            ECF.EstruturaPastas(false, "Elgin");
            return retorno;
        }

        /// <summary>
        /// Returns fixed text with Sucesso and never calls the device or EstruturaPastas.
        /// </summary>
        public Draberix.Automacao.ECF.RetornoIF LeVersaoDll(out String versaoDll)
        {
            RetornoIF retorno = new RetornoIF();
            versaoDll = "Informação inexistente";
            retorno.Retorno = RetornoIF.RetornaMensagem((int)EnumeradorMensagensRetorno.Sucesso);
            return retorno;
        }

        /// <summary>
        /// Collects counters as raw text into MapaResumoELGIN: four single counters, then the CER
        /// and CON series joined by commas.
        /// </summary>
        public RetornoIF LeContadoresMpRElgin(out MapaResumoELGIN MpR)
        {
            MpR = new MapaResumoELGIN();
            int s = 0;
            RetornoIF retorno = new RetornoIF();
            retorno.Retorno = RetornoIF.RetornaMensagem(-1);
            try
            {
                ECF.EstruturaPastas(true, "Elgin");
                var cCF_LidoraImpressora = new String(' ', 20);

                s = ElginFramework.Elgin_ExecutaLeitura("LeInteiro", "NomeInteiro=\"CCF\"", ref cCF_LidoraImpressora);
                // Each reply keeps the part RightOf("=") and then LeftOf('\0'); the counts are
                // stored as strings, not converted.
                MpR.CcfCount = cCF_LidoraImpressora.RightOf("=").LeftOf('\0');

                var gRG_LidoraImpressora = new String(' ', 20);
                s = ElginFramework.Elgin_ExecutaLeitura("LeInteiro", "NomeInteiro=\"GRG\"", ref gRG_LidoraImpressora);
                MpR.GrgCount = gRG_LidoraImpressora.RightOf("=").LeftOf('\0');


                var cFCLidoraImpressora = new String(' ', 20);
                s = ElginFramework.Elgin_ExecutaLeitura("LeInteiro", "NomeInteiro=\"CFC\"", ref cFCLidoraImpressora);
                MpR.CfcCount = cFCLidoraImpressora.RightOf("=").LeftOf('\0');

                var cCDCLidoraImpressora = new String(' ', 20);
                s = ElginFramework.Elgin_ExecutaLeitura("LeInteiro", "NomeInteiro=\"CDC\"", ref cCDCLidoraImpressora);
                MpR.CdcCount = cCDCLidoraImpressora.RightOf("=").LeftOf('\0');

                // Each single read overwrites s, so only the CDC read's status gates the series
                // reads.
                if (s == 1)
                {
                    // CER[0] to CER[19] are read in order, with a 700 ms pause at indexes 10 and
                    // 15 and 250 ms otherwise, 5900 ms in all; values are joined with commas and
                    // the last one gets none.
                    for (int g = 0; g < 20; g++)
                    {
                        var cERLidoraImpressora = new String(' ', 20);
                        s = ElginFramework.Elgin_ExecutaLeitura("LeInteiro", "NomeInteiro=\"CER[" + g + "]\"", ref cERLidoraImpressora);
                        if (g == 10 || g == 15) Thread.Sleep(700);
                        else Thread.Sleep(250);
                        if (g < 19) MpR.CerCount += cERLidoraImpressora.RightOf("=").LeftOf('\0') + ",";
                        else MpR.CerCount += cERLidoraImpressora.RightOf("=").LeftOf('\0');
                    }
                    // CON readings follow nonFiscalTotalizerNames: one read per non-null name,
                    // with the same pauses by index, stopping at the first null.
                    for (int g = 0; g < nonFiscalTotalizerNames.Count(); g++)
                    {
                        if (nonFiscalTotalizerNames[g] != null)
                        {
                            var cLidosImpressora = new String(' ', 20);
                            s = ElginFramework.Elgin_ExecutaLeitura("LeInteiro", "NomeInteiro=\"CON[" + g + "]\"", ref cLidosImpressora);
                            if (g == 10 || g == 15) Thread.Sleep(700);
                            else Thread.Sleep(250);
                            // The comma test uses the array's full count, so every entry before
                            // the last index gets a comma, including the one just before a null
                            // name.
                            if (g < nonFiscalTotalizerNames.Count() - 1) MpR.ConCount += cLidosImpressora.RightOf("=").LeftOf('\0') + ",";
                            else MpR.ConCount += cLidosImpressora.RightOf("=").LeftOf('\0');
                        }
                        else
                        {
                            // The first null name ends the list and trims the comma left by the
                            // previous read. With a null at index 0 there is nothing to trim,
                            // so nothing is removed. If no name is null, the
                            // last entry is already written without a comma.
                            if (!String.IsNullOrEmpty(MpR.ConCount)) MpR.ConCount = MpR.ConCount.Remove(MpR.ConCount.Length - 1, 1);
                            break;
                        }
                    }

                }

                // TrataRetorno gets the last status, which may come from the final CER or CON read
                // rather than the single counters.
                TrataRetorno(s, out retorno);
                if (retorno.Erros.Count > 0 && !retorno.Erros.Exists(e => e.Codigo == 258))
                {
                    var statusRetorno = RetornaStatus((int)ComandoECF.RetornarStatus);
                    if (statusRetorno.Retorno.Codigo != 283)
                    {
                        retorno = ECF.ConverteRetornoStatusEmRetornoPadrao(statusRetorno);
                    }
                }
            }
            catch (Exception ex)
            {
                retorno.Retorno = RetornoIF.RetornaMensagem((int)EnumeradorMensagensRetorno.Falha);
                retorno.Erros.Add(RetornoIF.RetornaMensagem((int)EnumeradorMensagensRetorno.Exception, ex));
            }
            ECF.EstruturaPastas(false, "Elgin");
            return retorno;
        }

        #endregion
    }
}
