/*
 * Reads counters, dates, totals and device identity from an Epson fiscal printer through the
 * static InterfaceEpson calls, and parses each fixed-width text buffer by position into the result
 * objects of the IECF interface. Each public method follows one pattern. The result starts at
 * message -1 and the out value at a default. A space-filled buffer is passed by reference,
 * TrataRetorno turns the raw code into a RetornoIF, and fields are parsed only when that result's
 * code is 1. Most methods then check status 27 when errors other than code 258 appear, and every
 * method turns an exception into message 0 plus an error built from it. In most methods
 * ECF.EstruturaPastas is called with true before device calls and with false after the catch.
 * LeDadosUltimaRZ builds on LeCadastroTotalizadoresNaoFiscais and LeInformacaoIF as sub-steps.
 */
using System;
using System.Collections.Generic;
using Epson;

namespace Draberix.Automacao.ECF.Epson
{
    public partial class EPTMT81F : ECF, IECF
    {
        #region IECF Members

        /// <summary>
        /// Retorna o COO do último CFI/CFCD/CNI/CNFCD/CRZ/COO/CCF/CDC/GNF/GRG/CRO/CFD -1.
        /// </summary>
        public RetornoIF LeCooAtual(out Int32 coo)
        {
            // The -1 message is only the starting value: the counter read below replaces the whole
            // result, and coo stays 0 unless that read reports code 1.
            RetornoIF retorno = new RetornoIF();
            retorno.Retorno = RetornoIF.RetornaMensagem(-1);
            coo = 0;

            ContadoresIF contadores;

            try
            {
                // Unlike the other readers here, COO comes from the counters returned by
                // LeContatoresFiscal rather than from a direct device call, and this method never
                // calls ECF.EstruturaPastas itself.
                retorno = LeContatoresFiscal(out contadores);
                if (retorno.Retorno.Codigo == 1)
                    coo = contadores.COO;
                // If the read produced errors and none has code 258, status query 27 is read; a
                // status whose code is not 283 replaces the whole result, while coo keeps any
                // value already set.
                if (retorno.Erros.Count > 0 && !(retorno.Erros.Exists(e => e.Codigo == 258)))
                {
                    RetornoIF alerta = RetornaStatus(27);
                    if (alerta.Retorno.Codigo != 283)
                        retorno = ConverteRetornoStatusEmRetornoPadrao(alerta);
                }
            }
            catch (Exception e)
            {	retorno.Retorno = RetornoIF.RetornaMensagem(0);
                // Any exception, including one raised while parsing, marks the current result with
                // message 0 and appends an error built from the exception; the out value keeps
                // whatever it held when the throw happened.
                retorno.Erros.Add(RetornoIF.RetornaMensagem(2, e));
            }
            return retorno;
        }

        /// <summary>
        /// Preenche o objeto MapaResumoIF
        /// </summary>
        public RetornoIF LeDadosUltimaRZ(Int32 cooi, out MapaResumoIF mapaResumo)
        {
            // Reads the last Z-reduction record into one buffer and spreads its fixed-position
            // fields over the counters, fiscal and non-fiscal totals, tax rates and device data of
            // mapaResumo. Further device reads supply the remaining reductions, the gross sale and
            // the device identity.
            RetornoIF retorno = new RetornoIF();
            retorno.Retorno = RetornoIF.RetornaMensagem(-1);
            mapaResumo = new MapaResumoIF();

            try
            {
                ECF.EstruturaPastas(true, "Epson");
                // 1167 characters cover the whole record: the last field read, the 8-character
                // date at 1159, ends exactly at 1167.
                String dadosUltimaRZ = new String(' ', 1167);
                Int32 retornoOperacao = InterfaceEpson.EPSON_Obter_Dados_Ultima_RZ(ref dadosUltimaRZ);
                TrataRetorno(retornoOperacao, out retorno);
                // Every field below is parsed only on success; on failure mapaResumo stays the
                // empty object created above.
                if (retorno.Retorno.Codigo == 1)
                {
                    #region Contadores

                    // Twelve 6-character counters sit back to back from position 14 (14, 20, …
                    // 80), so the block ends at 86, where the grand total starts; positions 0 to
                    // 13 hold the date and time that LeDataHoraReducaoZ reads.
                    String cooInicial = SeparaString(dadosUltimaRZ, 14, 6);
                    String coo = SeparaString(dadosUltimaRZ, 20, 6);
                    String crz = SeparaString(dadosUltimaRZ, 26, 6);
                    String cro = SeparaString(dadosUltimaRZ, 32, 6);
                    String gnf = SeparaString(dadosUltimaRZ, 38, 6);
                    String cdc = SeparaString(dadosUltimaRZ, 44, 6);
                    String nfc = SeparaString(dadosUltimaRZ, 50, 6);
                    String grg = SeparaString(dadosUltimaRZ, 56, 6);
                    String ccf = SeparaString(dadosUltimaRZ, 62, 6);
                    String cfc = SeparaString(dadosUltimaRZ, 68, 6);
                    String cfd = SeparaString(dadosUltimaRZ, 74, 6);
                    String ncn = SeparaString(dadosUltimaRZ, 80, 6);
                    #endregion

                    #region Totalizadores fiscais
                    //*****Totalizadores Fiscais*****
                    String gt = SeparaString(dadosUltimaRZ, 86, 18);
                    // After the 18-character grand total at 86, nine 17-character values follow
                    // from 104: cancellation, discount and surcharge, each split into ICMS, ISSQN
                    // and non-fiscal; 104 + 9 × 17 = 257.
                    String vlrCancelamentoIcms = SeparaString(dadosUltimaRZ, 104, 17);
                    String vlrCancelamentoIssqn = SeparaString(dadosUltimaRZ, 121, 17);
                    String vlrCancelamentoNF = SeparaString(dadosUltimaRZ, 138, 17);
                    String vlrDescontoIcms = SeparaString(dadosUltimaRZ, 155, 17);
                    String vlrDescontoIssqn = SeparaString(dadosUltimaRZ, 172, 17);
                    String vlrDescontoNF = SeparaString(dadosUltimaRZ, 189, 17);
                    String vlrAcrescimoIcms = SeparaString(dadosUltimaRZ, 206, 17);
                    String vlrAcrescimoIssqn = SeparaString(dadosUltimaRZ, 223, 17);
                    String vlrAcrescimoNF = SeparaString(dadosUltimaRZ, 240, 17);

                    // 120 characters of 5-character rate codes, 24 codes, paired later with the
                    // values read from 383.
                    String aliqTotalizadas = SeparaString(dadosUltimaRZ, 257, 120);

                    // 340 characters from 817 form 20 values of 17 characters, which become the
                    // list passed to PreencheTotalizadoresNaoFiscaisIf.
                    String totalizadoresIss = SeparaString(dadosUltimaRZ, 817, 340);

                    String[] neg;
                    // This reassigns retorno, so from here on the method's result no longer
                    // reflects the Z-record read; EstruturaPastas is called with true again right
                    // after it, before the next device calls.
                    retorno = LeCadastroTotalizadoresNaoFiscais(out neg);
                    ECF.EstruturaPastas(true, "Epson");
                    List<String> cancelado = new List<string>();

                    // If the registration read fails, an empty list goes to
                    // PreencheTotalizadoresNaoFiscaisIf along with whatever neg holds.
                    if (retorno.Retorno.Codigo == 1)
                        cancelado = RetornaLista(totalizadoresIss, 17);

                    TotalizadoresNaoFiscaisIF totalizadoresNaoFiscais = PreencheTotalizadoresNaoFiscaisIf(neg, cancelado);
                    // Surcharge, discount and cancellation for non-fiscal operations come from the
                    // record fields at 240, 189 and 138, and are written after the helper has
                    // built the object.
                    totalizadoresNaoFiscais.AcrescimoNaoFiscal = FormataDecimal(vlrAcrescimoNF);
                    totalizadoresNaoFiscais.DescontoNaoFiscal = FormataDecimal(vlrDescontoNF);
                    totalizadoresNaoFiscais.CancelamentoNaoFiscal = FormataDecimal(vlrCancelamentoNF);

                    #endregion

                    // The record's last field is 8 characters at 1159 and is parsed with the same
                    // ToDateTime extension that reads 14-character stamps elsewhere.
                    String dataMovimentoUltimoRZ = SeparaString(dadosUltimaRZ, 1159, 8);
                    mapaResumo.DataMovimentoDiaFiscal = dataMovimentoUltimoRZ.ToDateTime();
                    // Calculo para popular o campo CRZ_Restante de Contadores.
                    String dadosJornada = new String(' ', 67);
                    // This read is judged on the raw device code 0 instead of through
                    // TrataRetorno, so a failure leaves CRZ_Restante at 0 and adds nothing to
                    // retorno.
                    retornoOperacao = InterfaceEpson.EPSON_Obter_Dados_Jornada(ref dadosJornada);
                    int qtdZRestante = 0; 
                    if (retornoOperacao == 0)
                    {
                        // Remaining reductions are the 6 characters at position 46 of the
                        // 67-character journey data.
                        qtdZRestante = SeparaString(dadosJornada, 46, 6).ToInt32();
                    }
                    
                    #region Contadores

                    mapaResumo.Contadores = new ContadoresIF()
                    {
                        COOi = cooInicial.ToInt32(),
                        CCF = ccf.ToInt32(),
                        COO = coo.ToInt32(),
                        CRO = cro.ToInt32(),
                        GNF = gnf.ToInt32(),
                        CDC = cdc.ToInt32(),
                        CRZ = crz.ToInt32(),
                        NFC = nfc.ToInt32(),
                        CFC = cfc.ToInt32(),
                        GRG = grg.ToInt32(),
                        CFD = cfd.ToInt32(),
                        NCN = ncn.ToInt32(),
                        CRZ_Restante = qtdZRestante
                    };

                    mapaResumo.Contadores.CON = totalizadoresNaoFiscais;

                    // The 24 rate codes (120 / 5) are paired by index with the 24 values of 17
                    // characters (408 / 17) read from position 383.
                    List<string> totalizadoresICMSaux = RetornaLista(aliqTotalizadas, 5);
                    List<string> totalizadoresICMS = new List<string>();
                    var valoraliq = SeparaString(dadosUltimaRZ, 383, 408);
                    var RETvaloraliq  = RetornaLista(valoraliq, 17);
                    
                    int inctotICMS=0;
                    // The loop reads exactly the first 24 entries of both lists; a code that is
                    // blank after Trim is skipped, and each kept entry is the 5-character code
                    // followed by its 17-character value.
                    while( inctotICMS < 24)
                    {
                        if( totalizadoresICMSaux[inctotICMS].Trim() != "" )
                        {
                            totalizadoresICMS.Add(totalizadoresICMSaux[inctotICMS]+RETvaloraliq[inctotICMS]);
                        } 
                        inctotICMS++; 
                    }
                    decimal vlrTotalIssqn, vlrissqnTributado, vlrTotalIcms, vlrIcmsTributado;
                    // The rates are built from these joined entries with the flag set to true,
                    // unlike the false used for the live table in LeTotalizadoresFiscaisDiaFiscal;
                    // taxed and other ICMS and ISSQN amounts come back as out parameters.
                    AliquotasIF aliquotas = PreencheAliquotas(totalizadoresICMS, true, out vlrissqnTributado, out vlrIcmsTributado, out vlrTotalIssqn, out vlrTotalIcms);

                    #endregion

                    // Each ICMS and ISSQN total adds the taxed amount to the other amount from
                    // PreencheAliquotas; for example, 300.00 taxed plus 50.00 gives 350.00.
                    TotalizadoresFiscaisIF totalizadoresFiscais = new TotalizadoresFiscaisIF
                    {
                        VlrGrandeTotalAtual = FormataDecimal(gt),
                        VlrDescontoIcms = FormataDecimal(vlrDescontoIcms),
                        VlrDescontoIssqn = FormataDecimal(vlrDescontoIssqn),
                        VlrCancelamentoIcms = FormataDecimal(vlrCancelamentoIcms),
                        VlrCancelamentoIssqn = FormataDecimal(vlrCancelamentoIssqn),
                        VlrAcrescimoIcms = FormataDecimal(vlrAcrescimoIcms),
                        VlrAcrescimoIssqn = FormataDecimal(vlrAcrescimoIssqn),
                        VlrTotalIcms = vlrIcmsTributado + vlrTotalIcms,
                        VlrTotalIssqn = vlrissqnTributado + vlrTotalIssqn,
                        VlrIcmsTributado = vlrIcmsTributado,
                        VlrIssqnTributado = vlrissqnTributado
                    };

                    String vendaBruta = new String(' ', 15);
                    String vendaLiquida = new String(' ', 15);
                    retornoOperacao = InterfaceEpson.EPSON_Obter_Venda_Bruta(ref vendaBruta, ref vendaLiquida);

                    if (retornoOperacao == 0)
                    {
                        // NUL characters are removed from the 15-character gross sale before
                        // FormataDecimal parses it.
                        Decimal vlrVendaBruta = FormataDecimal(vendaBruta.Replace("\0", ""));
                        // The starting grand total is the record's GT minus the gross sale: GT
                        // 10500.00 and gross 500.00 give 10000.00.
                        Decimal vlrGrandeTotalInicial = FormataDecimal(gt) - vlrVendaBruta;
                        totalizadoresFiscais.VlrVendaBruta = vlrVendaBruta;
                        totalizadoresFiscais.VlrGrandeTotalInicial = vlrGrandeTotalInicial;
                    }
                    else
                    {
                        // On failure the result becomes this call's error, and VlrVendaBruta and
                        // VlrGrandeTotalInicial are left as the initializer set them.
                        TrataRetorno(retornoOperacao, out retorno);
                    }

                    // Net sale comes from CalculaVlrVendaLiquida, which takes the gross sale, the
                    // ICMS cancellation and discount, and the ISSQN cancellation, total and
                    // discount, in that order; it runs even when the gross-sale read failed.
                    totalizadoresFiscais.VlrVendaLiquida = CalculaVlrVendaLiquida(totalizadoresFiscais.VlrVendaBruta, totalizadoresFiscais.VlrCancelamentoIcms, totalizadoresFiscais.VlrDescontoIcms, totalizadoresFiscais.VlrCancelamentoIssqn, totalizadoresFiscais.VlrTotalIssqn, totalizadoresFiscais.VlrDescontoIssqn);

                    totalizadoresFiscais.Aliquotas = aliquotas;
                    mapaResumo.TotalizadoresFiscais = totalizadoresFiscais;

                    InformacaoIF infoIf;
                    // This reassigns retorno once more, so the method returns LeInformacaoIF's
                    // outcome; Ecf is set only when that read succeeds. That call also runs
                    // EstruturaPastas with false before it returns.
                    retorno = LeInformacaoIF(out infoIf);
                    if (retorno.Retorno.Codigo == 1)
                        mapaResumo.Ecf = infoIf;

                }

            }
            catch (Exception e)
            {	retorno.Retorno = RetornoIF.RetornaMensagem(0);
                retorno.Erros.Add(RetornoIF.RetornaMensagem(2, e));
            }
            // This sits after the try and catch, so it runs on success, on failure and after an
            // exception.
            ECF.EstruturaPastas(false, "Epson");
            return retorno;
        }

        /// <summary>
        /// Preenche a DataHoraIf
        /// </summary>
        public RetornoIF LeDataHoraIF(out DateTime dataHoraIf)
        {
            // Reads the printer clock into a 14-character buffer and parses it with ToDateTime; on
            // failure the out value stays default(DateTime).
            RetornoIF retorno = new RetornoIF();
            retorno.Retorno = RetornoIF.RetornaMensagem(-1);
            dataHoraIf = new DateTime();

            try
            {
                ECF.EstruturaPastas(true, "Epson");
                String dataHoraImpressora = new String(' ', 14);
                Int32 retornoOperacao = InterfaceEpson.EPSON_Obter_Hora_Relogio(ref dataHoraImpressora);
                TrataRetorno(retornoOperacao, out retorno);
                if (retorno.Retorno.Codigo == 1)
                    dataHoraIf = dataHoraImpressora.ToDateTime();
                // Same status check as the other readers: code 27 is read only when errors exist
                // and none has code 258.
                if (retorno.Erros.Count > 0 && !(retorno.Erros.Exists(e => e.Codigo == 258)))
                {
                    RetornoIF alerta = RetornaStatus(27);
                    if (alerta.Retorno.Codigo != 283)
                        retorno = ConverteRetornoStatusEmRetornoPadrao(alerta);
                }
            }
            catch (Exception e)
            {	retorno.Retorno = RetornoIF.RetornaMensagem(0);
                retorno.Erros.Add(RetornoIF.RetornaMensagem(2, e));
            }
            ECF.EstruturaPastas(false, "Epson");
            return retorno;
        }

        /// <summary>
        /// Preenche a DataHoraReducaoZ
        /// </summary>
        public RetornoIF LeDataHoraReducaoZ(out DateTime dataHoraRz)
        {
            // Reads the same 1167-character last-Z record as LeDadosUltimaRZ but keeps only its
            // first 14 characters, the reduction date and time.
            RetornoIF retorno = new RetornoIF();
            retorno.Retorno = RetornoIF.RetornaMensagem(-1);
            dataHoraRz = new DateTime();

            try
            {
                ECF.EstruturaPastas(true, "Epson");
                String dadosUltimaRZ = new String(' ', 1167);
                Int32 retornoOperacao = InterfaceEpson.EPSON_Obter_Dados_Ultima_RZ(ref dadosUltimaRZ);
                TrataRetorno(retornoOperacao, out retorno);
                if (retorno.Retorno.Codigo == 1)
                {
                    String dataUltimoRZ = SeparaString(dadosUltimaRZ, 0, 14);
                    dataHoraRz = dataUltimoRZ.ToDateTime();
                }
                if (retorno.Erros.Count > 0 && !(retorno.Erros.Exists(e => e.Codigo == 258)))
                {
                    RetornoIF alerta = RetornaStatus(27);
                    if (alerta.Retorno.Codigo != 283)
                        retorno = ConverteRetornoStatusEmRetornoPadrao(alerta);
                }
            }
            catch (Exception e)
            {	retorno.Retorno = RetornoIF.RetornaMensagem(0);
                retorno.Erros.Add(RetornoIF.RetornaMensagem(2, e));
            }
            ECF.EstruturaPastas(false, "Epson");
            return retorno;
        }

        /// <summary>
        /// Preenche o DataMovimentoDia
        /// </summary>
        public RetornoIF LeDataMovimentoDiaFiscal(out DateTime dataMovimentoDia)
        {
            // Takes the first 14 characters of the 67-character journey data, the same buffer
            // whose position 46 LeDadosUltimaRZ reads for remaining reductions.
            RetornoIF retorno = new RetornoIF();
            retorno.Retorno = RetornoIF.RetornaMensagem(-1);
            dataMovimentoDia = new DateTime();

            try
            {
                ECF.EstruturaPastas(true, "Epson");
                String dadosJornada = new String(' ', 67);
                Int32 retornoOperacao = InterfaceEpson.EPSON_Obter_Dados_Jornada(ref dadosJornada);
                TrataRetorno(retornoOperacao, out retorno);
                if (retorno.Retorno.Codigo == 1)
                {
                    dataMovimentoDia = SeparaString(dadosJornada, 0, 14).ToDateTime();
                }
                if (retorno.Erros.Count > 0 && !(retorno.Erros.Exists(e => e.Codigo == 258)))
                {
                    RetornoIF alerta = RetornaStatus(27);
                    if (alerta.Retorno.Codigo != 283)
                        retorno = ConverteRetornoStatusEmRetornoPadrao(alerta);
                }
            }
            catch (Exception e)
            {	retorno.Retorno = RetornoIF.RetornaMensagem(0);
                retorno.Erros.Add(RetornoIF.RetornaMensagem(2, e));
            }
            ECF.EstruturaPastas(false, "Epson");
            return retorno;
        }

        /// <summary>
        /// Preenche o objeto InformacoesIF
        /// </summary>
        public RetornoIF LeInformacaoIF(out InformacaoIF infoIf)
        {
            // Gathers identity data through four device reads, each run only if the previous one
            // reported code 1: user data, printer data, ECF and store numbers, then basic software
            // versions. A failure stops the chain and leaves later fields at their defaults, and
            // retorno holds the outcome of the last step reached.
            RetornoIF retorno = new RetornoIF();
            retorno.Retorno = RetornoIF.RetornaMensagem(-1);
            infoIf = new InformacaoIF();

            try
            {
                ECF.EstruturaPastas(true, "Epson");
                String usuarioImpressora = new String(' ', 48);
                Int32 retornoOperacao = InterfaceEpson.EPSON_Obter_Dados_Usuario(ref usuarioImpressora);
                TrataRetorno(retornoOperacao, out retorno);
                ECF.EstruturaPastas(true, "Epson");
                if (retorno.Retorno.Codigo == 1)
                {
                    // The 48-character user data holds CNPJ in 18 characters, then IE and IM in 15
                    // each (18 + 15 + 15 = 48); all three are stored untrimmed.
                    infoIf.Empresa.Cnpj = SeparaString(usuarioImpressora, 0, 18);
                    infoIf.Empresa.IE = SeparaString(usuarioImpressora, 18, 15);
                    infoIf.Empresa.IM = SeparaString(usuarioImpressora, 33, 15);
                    String dadosImpressora = new String(' ', 108);
                    retornoOperacao = InterfaceEpson.EPSON_Obter_Dados_Impressora(ref dadosImpressora);
                    TrataRetorno(retornoOperacao, out retorno);
                    if (retorno.Retorno.Codigo == 1)
                    {
                        ECF.EstruturaPastas(true, "Epson");
                        // Printer data uses 20-character fields at 0, 20, 40, 60 and 80; only the
                        // manufacture number is stored untrimmed.
                        infoIf.NumFabricacao = SeparaString(dadosImpressora, 0, 20);
                        infoIf.NumSerieMfd = SeparaString(dadosImpressora, 20, 20).Trim();
                        infoIf.Marca = SeparaString(dadosImpressora, 40, 20).Trim();
                        infoIf.Modelo = SeparaString(dadosImpressora, 60, 20).Trim();
                        infoIf.Tipo = SeparaString(dadosImpressora, 80, 20).Trim();
                        String dadosECFLoja = new String(' ', 7);
                        retornoOperacao = InterfaceEpson.EPSON_Obter_Numero_ECF_Loja(ref dadosECFLoja);
                        TrataRetorno(retornoOperacao, out retorno);
                        // Status 33 is read right after the number query, and the ECF and store
                        // numbers are taken only when the query succeeded and that status code is
                        // 322.
                        RetornoIF alerta = RetornaStatus(33);
                        if (retorno.Retorno.Codigo == 1 && alerta.Retorno.Codigo == 322)
                        {
                            ECF.EstruturaPastas(true, "Epson");
                            // In the 7-character buffer the ECF number is characters 0 to 2 and
                            // the store number 4 to 6, with character 3 skipped; LeNumEcf reads
                            // the same first 3 characters.
                            infoIf.NumEcf = SeparaString(dadosECFLoja, 0, 3).ToInt32();
                            infoIf.Empresa.NumLoja = SeparaString(dadosECFLoja, 4, 3).ToInt32();
                            String versaoSBGravado = new String(' ', 8);
                            String versaoSBInstalado = new String(' ', 8);
                            String MD5 = new String(' ', 6);
                            retornoOperacao = InterfaceEpson.EPSON_Obter_Versao_SWBasicoEX(ref versaoSBGravado, ref versaoSBInstalado, ref MD5);
                            TrataRetorno(retornoOperacao, out retorno);
                            if (retorno.Retorno.Codigo == 1)
                            {
                                // The 8-character version strings are stored exactly as returned,
                                // with no Trim and no NUL removal.
                                infoIf.VersaoSbGravado = versaoSBGravado;
                                infoIf.VersaoSbInstalado = versaoSBInstalado;
                            }
                        }

                    }
                }
                // The status check looks at whichever step's result ended the chain.
                if (retorno.Erros.Count > 0 && !(retorno.Erros.Exists(e => e.Codigo == 258)))
                {
                    RetornoIF alerta = RetornaStatus(27);
                    if (alerta.Retorno.Codigo != 283)
                        retorno = ConverteRetornoStatusEmRetornoPadrao(alerta);
                }
            }
            catch (Exception e)
            {	retorno.Retorno = RetornoIF.RetornaMensagem(0);
                retorno.Erros.Add(RetornoIF.RetornaMensagem(2, e));
            }
            ECF.EstruturaPastas(false, "Epson");
            return retorno;
        }

        /// <summary>
        /// Preenche o NumEcf
        /// </summary>
        public RetornoIF LeNumEcf(out Int32 num)
        {
            // num starts at -1, so a failed read shows as -1 rather than 0.
            RetornoIF retorno = new RetornoIF();
            retorno.Retorno = RetornoIF.RetornaMensagem(-1);
            num = -1;

            try
            {
                ECF.EstruturaPastas(true, "Epson");
                String contadores = new String(' ', 7);
                Int32 retornoOperacao = InterfaceEpson.EPSON_Obter_Numero_ECF_Loja(ref contadores);
                TrataRetorno(retornoOperacao, out retorno);
                if (retorno.Retorno.Codigo == 1)
                {
                    num = SeparaString(contadores, 0, 3).ToInt32();
                }
                if (retorno.Erros.Count > 0 && !(retorno.Erros.Exists(e => e.Codigo == 258)))
                {
                    RetornoIF alerta = RetornaStatus(27);
                    if (alerta.Retorno.Codigo != 283)
                        retorno = ConverteRetornoStatusEmRetornoPadrao(alerta);
                }
            }
            catch (Exception e)
            {	retorno.Retorno = RetornoIF.RetornaMensagem(0);
                retorno.Erros.Add(RetornoIF.RetornaMensagem(2, e));
            }
            ECF.EstruturaPastas(false, "Epson");
            return retorno;
        }

        /// <summary>
        /// Retorna a porcentagem de espaco livre na memoria de fita mestre
        /// </summary>
        public RetornoIF LePercMfdLivre(out Decimal percMfdLivre)
        {
            RetornoIF retorno = new RetornoIF();
            retorno.Retorno = RetornoIF.RetornaMensagem(-1);
            percMfdLivre = new Decimal(0);

            try
            {
                ECF.EstruturaPastas(true, "Epson");
                String estadoMemoriaMestre = new String(' ', 18);
                Int32 retornoOperacao = InterfaceEpson.EPSON_Obter_Estado_Memoria_Fiscal(ref estadoMemoriaMestre);
                TrataRetorno(retornoOperacao, out retorno);
                if (retorno.Retorno.Codigo == 1)
                {
                    // The 18-character buffer holds two 9-character numbers, total then used. Free
                    // percentage = 100 − used × 100 / total; total 1000 and used 250 give 100 − 25
                    // = 75. A total of 0 throws DivideByZeroException, which the catch turns into
                    // message 0.
                    Decimal totalMemoria = SeparaString(estadoMemoriaMestre, 0, 9).ToDecimal();
                    Decimal totalizadorUsado = SeparaString(estadoMemoriaMestre, 9, 9).ToDecimal();
                    percMfdLivre = new Decimal(100) - ((totalizadorUsado * new Decimal(100)) / totalMemoria);
                }
                if (retorno.Erros.Count > 0 && !(retorno.Erros.Exists(e => e.Codigo == 258)))
                {
                    RetornoIF alerta = RetornaStatus(27);
                    if (alerta.Retorno.Codigo != 283)
                        retorno = ConverteRetornoStatusEmRetornoPadrao(alerta);
                }
            }
            catch (Exception e)
            {	retorno.Retorno = RetornoIF.RetornaMensagem(0);
                retorno.Erros.Add(RetornoIF.RetornaMensagem(2, e));
            }
            ECF.EstruturaPastas(false, "Epson");
            return retorno;
        }

        /// <summary>
        /// Retorna os totalizadores fiscais (TIS)
        /// </summary>
        public RetornoIF LeTotalizadoresFiscaisDiaFiscal(out TotalizadoresFiscaisIF tfs)
        {
            // Builds the current day's fiscal totals from six device reads plus
            // LeValorGrandeTotal. The reads are not chained: each TrataRetorno overwrites retorno,
            // so a later success replaces an earlier failure, and each field is set only when its
            // own read succeeded.
            RetornoIF retorno = new RetornoIF();
            retorno.Retorno = RetornoIF.RetornaMensagem(-1);
            tfs = new TotalizadoresFiscaisIF();

            try
            {
                ECF.EstruturaPastas(true, "Epson");
                String tabelaAliquotas = new String(' ', 553);
                Int32 retornoOperacao = InterfaceEpson.EPSON_Obter_Tabela_Aliquotas(ref tabelaAliquotas);
                TrataRetorno(retornoOperacao, out retorno);
                ECF.EstruturaPastas(true, "Epson");

                List<String> lista = new List<string>();

                // The 553-character rate table is split into 23-character entries; on failure
                // PreencheAliquotas still runs, with an empty list.
                if (retorno.Retorno.Codigo == 1)
                    lista = RetornaLista(tabelaAliquotas, 23);

                decimal vlrTotalIssqn, vlrIssqnTributado, vlrtotalIcms, vlrIcmsTributado;
                tfs.Aliquotas = PreencheAliquotas(lista, false, out vlrIssqnTributado, out vlrIcmsTributado, out vlrTotalIssqn, out vlrtotalIcms);

                String vendaLiquida = new String(' ', 14);
                retornoOperacao = InterfaceEpson.EPSON_Obter_Venda_Liquida_ICMS(ref vendaLiquida);
                TrataRetorno(retornoOperacao, out retorno);
                ECF.EstruturaPastas(true, "Epson");
                if (retorno.Retorno.Codigo == 1)
                {
                    // The 14-character net sale has its NUL characters stripped, while the
                    // 17-character gross sale below goes to FormataDecimal without that step.
                    tfs.VlrVendaLiquida = FormataDecimal(vendaLiquida.Replace("\0", ""));
                }
                String VendaBruta = new String(' ', 17);
                retornoOperacao = InterfaceEpson.EPSON_Obter_Total_Bruto(ref VendaBruta);
                TrataRetorno(retornoOperacao, out retorno);
                ECF.EstruturaPastas(true, "Epson");
                if (retorno.Retorno.Codigo == 1)
                {
                    tfs.VlrVendaBruta = FormataDecimal(VendaBruta);
                }

                String descontos = new String(' ', 51);
                retornoOperacao = InterfaceEpson.EPSON_Obter_Total_Descontos(ref descontos);
                TrataRetorno(retornoOperacao, out retorno);
                ECF.EstruturaPastas(true, "Epson");
                if (retorno.Retorno.Codigo == 1)
                {

                    // Discounts, and likewise the surcharges and cancellations below, arrive as
                    // three 17-character values (51 = 3 × 17): ICMS at 0, ISSQN at 17, and
                    // non-fiscal at 34, which LeTotalizadoresNaoFiscaisDiaFiscal reads.
                    tfs.VlrDescontoIcms = FormataDecimal(SeparaString(descontos, 0, 17));
                    tfs.VlrDescontoIssqn = FormataDecimal(SeparaString(descontos, 17, 17));
                }

                String acrescimos = new String(' ', 51);
                retornoOperacao = InterfaceEpson.EPSON_Obter_Total_Acrescimos(ref acrescimos);
                TrataRetorno(retornoOperacao, out retorno);
                ECF.EstruturaPastas(true, "Epson");
                if (retorno.Retorno.Codigo == 1)
                {
                    tfs.VlrAcrescimoIcms = FormataDecimal(SeparaString(acrescimos, 0, 17));
                    tfs.VlrAcrescimoIssqn = FormataDecimal(SeparaString(acrescimos, 17, 17));
                }


                String cancelamento = new String(' ', 51);
                retornoOperacao = InterfaceEpson.EPSON_Obter_Total_Cancelado(ref cancelamento);
                TrataRetorno(retornoOperacao, out retorno);
                if (retorno.Retorno.Codigo == 1)
                {
                    tfs.VlrCancelamentoIcms = FormataDecimal(SeparaString(cancelamento, 0, 17));
                    tfs.VlrCancelamentoIssqn = FormataDecimal(SeparaString(cancelamento, 17, 17));
                }

                // These sums run whatever the reads above returned, and they add taxed amounts to
                // the other amounts just as LeDadosUltimaRZ does.
                tfs.VlrTotalIssqn = vlrTotalIssqn + vlrIssqnTributado;
                tfs.VlrTotalIcms = vlrtotalIcms + vlrIcmsTributado;
                tfs.VlrIcmsTributado = vlrIcmsTributado;
                tfs.VlrIssqnTributado = vlrIssqnTributado;

                decimal grandeTotal;
                // The grand-total read, with its own status check, sets the final result. The
                // starting GT is the current GT minus the gross sale, e.g. 8000.00 − 1200.00 =
                // 6800.00, using whatever VlrVendaBruta holds if the gross-sale read failed.
                retorno = LeValorGrandeTotal(out grandeTotal);
                if (retorno.Retorno.Codigo == 1)
                {
                    tfs.VlrGrandeTotalAtual = grandeTotal;
                    tfs.VlrGrandeTotalInicial = tfs.VlrGrandeTotalAtual - tfs.VlrVendaBruta;
                }
            }
            catch (Exception e)
            {	retorno.Retorno = RetornoIF.RetornaMensagem(0);
                retorno.Erros.Add(RetornoIF.RetornaMensagem(2, e));
            }
            ECF.EstruturaPastas(false, "Epson");
            return retorno;
        }

        /// <summary>
        /// Retorna os totalizadores nao fiscais (GNFC)
        /// </summary>
        public RetornoIF LeTotalizadoresNaoFiscaisDiaFiscal(out TotalizadoresNaoFiscaisIF tnfs)
        {
            // Reads the 680-character non-fiscal table as 20 entries of 34 characters, then the
            // non-fiscal parts of the discount, surcharge and cancellation totals. Each read runs
            // only after the previous one returned code 1, so the first failure leaves later
            // fields at their defaults and becomes the result. No status 27 check follows here.
            RetornoIF retorno = new RetornoIF();
            retorno.Retorno = RetornoIF.RetornaMensagem(-1);
            tnfs = new TotalizadoresNaoFiscaisIF();

            try
            {
                ECF.EstruturaPastas(true, "Epson");
                String listaCadastrados = new String(' ', 680);
                Int32 retornoOperacao = InterfaceEpson.EPSON_Obter_Tabela_NaoFiscais(ref listaCadastrados);
                TrataRetorno(retornoOperacao, out retorno);
                if (retorno.Retorno.Codigo == 1)
                {
                    List<String> lista = RetornaLista(listaCadastrados, 34);
                    tnfs = PreencheTotalizadoresNaoFiscaisIf(lista);
                    String descontos = new String(' ', 51);
                    retornoOperacao = InterfaceEpson.EPSON_Obter_Total_Descontos(ref descontos);
                    TrataRetorno(retornoOperacao, out retorno);
                    ECF.EstruturaPastas(true, "Epson");
                    if (retorno.Retorno.Codigo == 1)
                    {
                        // Position 34 is the third 17-character value of the 51-character buffer;
                        // positions 0 and 17 hold the ICMS and ISSQN parts used by
                        // LeTotalizadoresFiscaisDiaFiscal.
                        tnfs.DescontoNaoFiscal = FormataDecimal(SeparaString(descontos, 34, 17));
                        String acrescimos = new String(' ', 51);
                        retornoOperacao = InterfaceEpson.EPSON_Obter_Total_Acrescimos(ref acrescimos);
                        TrataRetorno(retornoOperacao, out retorno);
                        ECF.EstruturaPastas(true, "Epson");
                        if (retorno.Retorno.Codigo == 1)
                        {
                            tnfs.AcrescimoNaoFiscal = FormataDecimal(SeparaString(acrescimos, 34, 17));
                            String cancelamento = new String(' ', 51);
                            retornoOperacao = InterfaceEpson.EPSON_Obter_Total_Cancelado(ref cancelamento);
                            TrataRetorno(retornoOperacao, out retorno);
                            if (retorno.Retorno.Codigo == 1)
                            {
                                tnfs.CancelamentoNaoFiscal = FormataDecimal(SeparaString(cancelamento, 34, 17));
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {	retorno.Retorno = RetornoIF.RetornaMensagem(0);
                retorno.Erros.Add(RetornoIF.RetornaMensagem(2, e));
            }
            ECF.EstruturaPastas(false, "Epson");
            return retorno;
        }

        /// <summary>
        /// Preenche o valor do GT
        /// </summary>
        public RetornoIF LeValorGrandeTotal(out decimal vlrGrandeTotal)
        {
            // Parses an 18-character grand total through FormataDecimal;
            // LeTotalizadoresFiscaisDiaFiscal calls this method and takes its result as its own.
            RetornoIF retorno = new RetornoIF();
            retorno.Retorno = RetornoIF.RetornaMensagem(-1);
            vlrGrandeTotal = new decimal();

            try
            {
                ECF.EstruturaPastas(true, "Epson");
                String grandeTotal = new String(' ', 18);
                Int32 retornoOperacao = InterfaceEpson.EPSON_Obter_GT(ref grandeTotal);
                TrataRetorno(retornoOperacao, out retorno);
                if (retorno.Retorno.Codigo == 1)
                    vlrGrandeTotal = FormataDecimal(grandeTotal);
                if (retorno.Erros.Count > 0 && !(retorno.Erros.Exists(e => e.Codigo == 258)))
                {
                    RetornoIF alerta = RetornaStatus(27);
                    if (alerta.Retorno.Codigo != 283)
                        retorno = ConverteRetornoStatusEmRetornoPadrao(alerta);
                }
            }
            catch (Exception e)
            {	retorno.Retorno = RetornoIF.RetornaMensagem(0);
                retorno.Erros.Add(RetornoIF.RetornaMensagem(2, e));
            }
            ECF.EstruturaPastas(false, "Epson");
            return retorno;
        }

        /// <summary>
        /// Obtém a versão da DLL
        /// </summary>
        public RetornoIF LeVersaoDll(out string versaoDll)
        {
            // versaoDll stays null unless the call reports code 1; the 10-character answer is
            // stripped of NUL characters and trimmed, and no status check follows a failure.
            RetornoIF retorno = new RetornoIF();
            retorno.Retorno = RetornoIF.RetornaMensagem(-1);
            versaoDll = null;

            try
            {
                ECF.EstruturaPastas(true, "Epson");
                String versaoDllOut = new string(' ', 10);
                Int32 retornoOperacao = InterfaceEpson.EPSON_Obter_Versao_DLL(ref versaoDllOut);
                TrataRetorno(retornoOperacao, out retorno);
                if (retorno.Retorno.Codigo == 1)
                    versaoDll = versaoDllOut.Replace("\0", "").Trim();
            }
            catch (Exception e)
            {	retorno.Retorno = RetornoIF.RetornaMensagem(0);
                retorno.Erros.Add(RetornoIF.RetornaMensagem(2, e));
            }
            ECF.EstruturaPastas(false, "Epson");
            return retorno;
        }

        #endregion
    }
}
