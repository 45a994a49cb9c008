/*
 * Reads status values, counters and the last Z-reduction summary from the fiscal printer through
 * the static driver calls on Convecf, turning each outcome into a RetornoIF. Most methods bracket
 * their driver calls with EstruturaPastas(true, ...) and EstruturaPastas(false, ...), pass the
 * driver's integer return code to TrataRetorno, and convert output buffers only when that gives
 * REQUISICAO_REGISTRADA_COM_SUCESSO. RetornaStatus maps a Status code to one private probe.
 * Compound probes chain the DLL-file, power, paper, fiscal-mode and pending-reduction probes, stop
 * at the first that does not give the expected code, and return that probe's result. Most methods
 * catch exceptions and report them as ErroInesperadoObtendoDadosImpressora with the exception
 * added to Erros.
 */
#region Using
using System;
using System.Text;
using Draberix.Automacao.ECF.Sweda.Drivers;
using Draberix.Automacao.ECF.Structs;
using Draberix.Framework.IO;
using System.IO;
#endregion

namespace Draberix.Automacao.ECF.Sweda
{
       public partial class SwedaEcf : ECF, IECF
      {
        #region Metodos Publicos
        /// <summary>
        /// Asks the driver for two text fields, joins the first buffer and the second into one
        /// string and converts that with ToDateTime. dataHoraRZ stays DateTime.MinValue unless
        /// TrataRetorno reports REQUISICAO_REGISTRADA_COM_SUCESSO and the first buffer holds
        /// non-blank text.
        /// </summary>
        public RetornoIF LeDataHoraReducaoZ (out System.DateTime dataHoraRZ)
        {
            int tRetorno = 0;
            dataHoraRZ = System.DateTime.MinValue;
            RetornoIF returnIF = new RetornoIF();
            // This starting status never reaches the caller: TrataRetorno or the catch block
            // replaces it on every path.
            returnIF.Retorno = RetornoIF.RetornaMensagem(Mensagem.REQUISICAO_EXECUTADA_COM_ERRO);
            try
            {
                // Paired with the EstruturaPastas(false, ...) call after the catch, which runs
                // whether or not the driver call threw.
                EstruturaPastas(true, "Sweda");

                StringBuilder cNumRZ = new StringBuilder(6); // Obs: Busca o numero Máximo possível, ou seja, 6
                StringBuilder tDataMovimento = new StringBuilder(6);
                string cRetDataHora = new string(' ',12);

                tRetorno = Convecf.ECF_DataHoraReducao(cNumRZ, tDataMovimento);
                // TrataRetorno replaces returnIF entirely through its out parameter, so the
                // starting error status is discarded here.
                TrataRetorno (tRetorno, out returnIF);

                // The join happens before the status check, but the result is parsed only inside
                // it; buffers "A" and "B" give "AB".
                cRetDataHora = cNumRZ.ToString() + tDataMovimento.ToString();
                if (returnIF.Retorno.Codigo == Mensagem.REQUISICAO_REGISTRADA_COM_SUCESSO)
                {
                    // A blank first buffer skips the conversion, so the caller receives MinValue
                    // together with a success status.
                    if (!(string.IsNullOrWhiteSpace(cNumRZ.ToString())))
                    {
                        dataHoraRZ = cRetDataHora.ToDateTime();
                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception, including one from the date conversion, is reported this way; the
                // out value keeps what it held when the throw happened.
                returnIF.Retorno = RetornoIF.RetornaMensagem(Mensagem.ErroInesperadoObtendoDadosImpressora);
                returnIF.Erros.Add(RetornoIF.RetornaMensagem(Mensagem.MensagemException, ex));
            }
            EstruturaPastas(false, "Sweda");

            return returnIF;
        }

            /// <summary>
            /// Reads one text field from ECF_DataMovimento into a six-character buffer and converts
            /// it with ToDateTime only on a successful TrataRetorno code; otherwise
            /// dataMovimentoDia stays DateTime.MinValue. Unlike LeDataHoraReducaoZ, no blank check
            /// is made before converting.
            /// </summary>
            public RetornoIF LeDataMovimentoDiaFiscal (out System.DateTime dataMovimentoDia)
            {
                int tRetorno = 0;
                dataMovimentoDia = System.DateTime.MinValue;
                RetornoIF returnIF = new RetornoIF();
                returnIF.Retorno = RetornoIF.RetornaMensagem(Mensagem.REQUISICAO_EXECUTADA_COM_ERRO);
                try
                {
                    EstruturaPastas(true, "Sweda");

                    StringBuilder localDataMovimento = new StringBuilder(6);

                    tRetorno = Convecf.ECF_DataMovimento(localDataMovimento);

                    TrataRetorno(tRetorno, out returnIF);

                    if (returnIF.Retorno.Codigo == Mensagem.REQUISICAO_REGISTRADA_COM_SUCESSO)
                    {
                        dataMovimentoDia = localDataMovimento.ToString().ToDateTime();
                    }
                }
                catch (Exception ex)
                {
                    returnIF.Retorno = RetornoIF.RetornaMensagem(Mensagem.ErroInesperadoObtendoDadosImpressora);
                    returnIF.Erros.Add(RetornoIF.RetornaMensagem(Mensagem.MensagemException, ex));
                }
                EstruturaPastas(false, "Sweda");

                return returnIF;
            }


        /// <summary>
        /// Builds a MapaResumoIF for the last reduction. One comma-separated record from
        /// ECF_DadosUltimaReducaoMFD supplies most counters and totals by fixed field index. Grand
        /// totals, remaining reductions, printer identity, non-fiscal totalizer codes and tax rates
        /// come from separate calls. cooInicial is not read from the printer; it is copied into
        /// Contadores.COOi as given.
        /// </summary>
        public RetornoIF LeDadosUltimaRZ(int cooInicial, out MapaResumoIF mapaResumo)
        {
            // Created before the try, so the caller always gets an object; if a later step throws,
            // the fields not yet reached stay as the constructor set them.
            mapaResumo = new MapaResumoIF();
            int tRetorno = 0;
            RetornoIF returnIF = new RetornoIF { Retorno = RetornoIF.RetornaMensagem(Mensagem.REQUISICAO_EXECUTADA_COM_ERRO) };
            try
            {
                EstruturaPastas(true, "Sweda");

                string[] cCodigoTotalizadorAux;
                // Overwrites returnIF with this call's status. The codes array it fills is passed
                // later to MontaListaTNFSRedZ alongside the type and value slices.
                returnIF = LeCadastroTotalizadoresNaoFiscais(out cCodigoTotalizadorAux);

                // The buffer is sent preloaded with COMPLETO and 2000 characters of capacity, and
                // its content after the call is split on commas. The indexes read below go up to
                // 36, so a reply with fewer than 37 fields throws IndexOutOfRangeException and the
                // catch reports the unexpected-error status.
                StringBuilder cIndiceTotalizador = new StringBuilder("COMPLETO", 2000);
                tRetorno = Convecf.ECF_DadosUltimaReducaoMFD(cIndiceTotalizador);
                // String.Split keeps positions, so an empty field between two commas still takes
                // an index and later fields do not shift.
                String[] aIndiceTotalizador = cIndiceTotalizador.ToString().Split(',');

                StringBuilder cGrandeTotalFinal = new StringBuilder(18);
                tRetorno = Convecf.ECF_GrandeTotalUltimaReducaoMFD(cGrandeTotalFinal);

                StringBuilder cGTInicial = new StringBuilder(18);
                StringBuilder cGTFinal = new StringBuilder(18);
                // cGTInicial feeds both VlrGrandeTotalInicial and the gross-sales difference.
                // cGTFinal is used only in that difference, while VlrGrandeTotalAtual comes from
                // cGrandeTotalFinal instead.
                tRetorno = Convecf.ECF_InicioFimGTsMFD(cGTInicial, cGTFinal);

                //Informações que serão preenchidas posteriormente simplesmente copiado da ultima RZ
                string cDataMov = aIndiceTotalizador[36];

                //Contadores
                string cGrandeTotalAtual = cGrandeTotalFinal.ToString();
                string cGrandeTotalInicial = cGTInicial.ToString();
                // Fields 23 to 28 are read in pairs, ICMS then ISSQN: discount 23/24, addition
                // 25/26, cancellation 27/28.
                string cTotalizadorDescontoIcms = aIndiceTotalizador[23];
                string cTotalizadorDescontoIssqn = aIndiceTotalizador[24];
                string cCancelamentoIcms = aIndiceTotalizador[27];
                string cCancelamentoIssqn = aIndiceTotalizador[28];
                string cAcrescimoIcms = aIndiceTotalizador[25];
                string cAcrescimoIssqn = aIndiceTotalizador[26];

                //Preenchidas a partir daqui
                string cDescontosAcrescimosTotalizadoresNaoFiscais = aIndiceTotalizador[29];
                // Fields 32 to 34 (cancellation, discount, addition) are set on the non-fiscal
                // totalizer object after it is built. Field 29 is one long string that is cut into
                // 14-character values further down.
                string cAcrescimo = aIndiceTotalizador[34];
                string cDesconto = aIndiceTotalizador[33];
                string cCancelamento = aIndiceTotalizador[32];

                // Fields 1 to 9 and 12 feed the counters. Fields 10 (cTRNF) and 11 (cRELG) are not
                // counters themselves and are parsed separately.
                string cCRO = aIndiceTotalizador[1];
                string cCRZ = aIndiceTotalizador[2];

                StringBuilder cRZR = new StringBuilder(4);
                // The remaining-reductions count comes from its own four-character buffer rather
                // than from the comma record.
                tRetorno = Convecf.ECF_ReducoesRestantesMFD(cRZR);

                TrataRetorno(tRetorno, out returnIF);

                string cRZ_Restante = cRZR.ToString();
                string cCOO = aIndiceTotalizador[3];
                string cGNF = aIndiceTotalizador[4];
                string cCCF = aIndiceTotalizador[5];
                // Counters with no field in the reply are built from the literal "0", so CVC, CBP,
                // CMV, CNC, CBC and NCN always come from that text.
                string cCVC = "0";
                string cGRG = aIndiceTotalizador[6];
                string cCFD = aIndiceTotalizador[7];
                string cCBP = "0";
                string cNFC = aIndiceTotalizador[8];
                string cCMV = "0";
                string cCFC = aIndiceTotalizador[9];
                string cCNC = "0";
                string cCBC = "0";
                string cNCN = "0";

                string cCDC = aIndiceTotalizador[12];

                string cTRNF = aIndiceTotalizador[10]; //Vai servir pra outras "corisas"
                string cRELG = aIndiceTotalizador[11]; //Vai servir pra popular a lista de ContadorIF.CRG

                InformacaoIF tmpEcf;
                // returnIF now holds the status from LeInformacaoIF; tmpEcf is stored in the
                // summary whatever that status is.
                returnIF = LeInformacaoIF(out tmpEcf);
                mapaResumo.Ecf = tmpEcf;

                EstruturaPastas(true, "Sweda");
                //Preencher no mapaResumo as informações pertinentes
                mapaResumo.DataMovimentoDiaFiscal = cDataMov.ToDateTime();

                //Preenche as informações do objeto que vai ser utilizado em mapaResumo.Contadores
                ContadoresIF tempContadoresIF = new ContadoresIF
                {
                    //Preencher as informações do Contador
                    CRO = cCRO.ToInt32(),
                    CRZ = cCRZ.ToInt32(),
                    CRZ_Restante = cRZ_Restante.ToInt32(),
                    COO = cCOO.ToInt32(),
                    COOi = cooInicial,
                    GNF = cGNF.ToInt32(),
                    CCF = cCCF.ToInt32(),
                    CVC = cCVC.ToInt32(),
                    GRG = cGRG.ToInt32(),
                    CFD = cCFD.ToInt32(),
                    CBP = cCBP.ToInt32(),
                    NFC = cNFC.ToInt32(),
                    CMV = cCMV.ToInt32(),
                    CFC = cCFC.ToInt32(),
                    CNC = cCNC.ToInt32(),
                    CBC = cCBC.ToInt32(),
                    NCN = cNCN.ToInt32(),
                    CDC = cCDC.ToInt32()
                };
                // Gets the counters by ref and runs after the initializer, so the list parsed from
                // cRELG is added to counters whose CRO through CDC are already set.
                PreencherListaDeContadorDeRelatorioGerencial(cRELG, ref tempContadoresIF);
                mapaResumo.Contadores = tempContadoresIF;

                string[] cTipoTotalizador = new string[30];

                int j = 0;
                // Takes 30 four-character type codes back to back from cTRNF: i = 0 reads
                // characters 0–3, i = 1 reads 4–7 and i = 29 reads 116–119. cTRNF therefore needs
                // at least 120 characters, or Substring throws and the catch takes over.
                for (int i = 0; i < 30; i++)
                {
                    cTipoTotalizador[i] = cTRNF.Substring(j, 4);
                    j = j + 4;
                }

                string[] cValorTotalizador = new string[28];
                j = 0;
                // Cuts field 29 into 28 values of 14 characters: i = 0 reads 0–13 and i = 27 reads
                // 378–391, so at least 392 characters are needed. Only 28 values are taken against
                // the 30 type codes.
                for (int i = 0; i < 28; i++)
                {
                    cValorTotalizador[i] = cDescontosAcrescimosTotalizadoresNaoFiscais.Substring(j, 14);
                    j = j + 14;
                }

                TotalizadoresNaoFiscaisIF tempTotalizadoresNaoFiscaisIF;
                // MontaListaTNFSRedZ receives the 28 values, the 30 type codes, the registered
                // codes and the full field array. ConverteListaTotalizadoresNaoFiscaisRedZ turns
                // its result into the totalizer object, and the three non-fiscal adjustments are
                // then set on top of it.
                tempTotalizadoresNaoFiscaisIF = ConverteListaTotalizadoresNaoFiscaisRedZ(MontaListaTNFSRedZ(cValorTotalizador, cTipoTotalizador, cCodigoTotalizadorAux, aIndiceTotalizador));
                tempTotalizadoresNaoFiscaisIF.DescontoNaoFiscal = FormataDecimal(cDesconto);
                tempTotalizadoresNaoFiscaisIF.AcrescimoNaoFiscal = FormataDecimal(cAcrescimo);
                tempTotalizadoresNaoFiscaisIF.CancelamentoNaoFiscal = FormataDecimal(cCancelamento);
                // The totalizer result is assigned both to the counters' CON and to the summary's
                // TotalizadoresNaoFiscais.
                tempContadoresIF.CON = tempTotalizadoresNaoFiscaisIF;
                mapaResumo.TotalizadoresNaoFiscais = tempTotalizadoresNaoFiscaisIF;

                /* OBS: Foi necessário criar o objeto abaixo indepedentemente, pois os totalizadores Fiscais são em total de 30, no entanto não possuímos as descrições dos DE 17 PRA
                 * BAIXO. Como T5-T16 são Fiscais, no caso da Sweda, de T17(Inclusive) pra baixo são NãoFiscais
                 */
                TotalizadoresFiscaisIF newTotalizadoresFiscaisIF = new TotalizadoresFiscaisIF
                {
                    VlrGrandeTotalAtual = FormataDecimal(cGrandeTotalAtual),
                    VlrGrandeTotalInicial = FormataDecimal(cGrandeTotalInicial),
                    VlrDescontoIcms = FormataDecimal(cTotalizadorDescontoIcms),
                    VlrDescontoIssqn = FormataDecimal(cTotalizadorDescontoIssqn),
                    VlrCancelamentoIcms = FormataDecimal(cCancelamentoIcms),
                    VlrCancelamentoIssqn = FormataDecimal(cCancelamentoIssqn),
                    VlrAcrescimoIcms = FormataDecimal(cAcrescimoIcms),
                    VlrAcrescimoIssqn = FormataDecimal(cAcrescimoIssqn)
                };

                //Como vlrVendaBruta = GTFinal - GTInicial , não possui índice específico, preenche-se aqui
                decimal vlrVendaBruta = FormataDecimal(cGTFinal.ToString()) - FormataDecimal(cGTInicial.ToString());
                // Gross sales is the final grand total minus the initial one: if FormataDecimal
                // gives 15,230.50 and 14,980.00, VlrVendaBruta is 250.50.
                newTotalizadoresFiscaisIF.VlrVendaBruta = vlrVendaBruta;

                decimal vlrIcmsTributado = 0.00M;
                decimal vlrIssqnTributado = 0.00M;

                //Realiza a população da lista de AliquotasIF NOTA: Não possui nenhum método equivalente pra popular, logo pra não perder tempo, eu faço somente aqui.
                AliquotasIF tempAliquotasIF = new AliquotasIF();
                // The status LeCadastroAliquotas returns is not kept; only the rates it fills
                // through its out parameter are used, passed on by ref below.
                LeCadastroAliquotas(out tempAliquotasIF);
                // Besides building the rate list, AdicionaTotalizadoresFiscaisRedZ writes the
                // taxed ICMS and ISSQN amounts through the two ref decimals that started at zero
                // above.
                newTotalizadoresFiscaisIF.Aliquotas = AdicionaTotalizadoresFiscaisRedZ(aIndiceTotalizador, ref vlrIcmsTributado, ref vlrIssqnTributado, ref tempAliquotasIF);
                newTotalizadoresFiscaisIF.VlrIcmsTributado = vlrIcmsTributado;          
                newTotalizadoresFiscaisIF.VlrIssqnTributado = vlrIssqnTributado;
                // Total ICMS adds the taxed ICMS amount to the base amounts of the FI01, II01 and
                // NI01 entries: 1,000.00 + 50.00 + 20.00 + 5.00 gives 1,075.00.
                newTotalizadoresFiscaisIF.VlrTotalIcms = vlrIcmsTributado + newTotalizadoresFiscaisIF.Aliquotas.FI01.VlrBaseCalculo +
                                                         newTotalizadoresFiscaisIF.Aliquotas.II01.VlrBaseCalculo + newTotalizadoresFiscaisIF.Aliquotas.NI01.VlrBaseCalculo;
                // Total ISSQN sums the taxed ISSQN amount with the ISSQN addition, cancellation
                // and discount values: 200.00 + 10.00 + 5.00 + 3.00 gives 218.00.
                newTotalizadoresFiscaisIF.VlrTotalIssqn = vlrIssqnTributado + newTotalizadoresFiscaisIF.VlrAcrescimoIssqn +
                                                          newTotalizadoresFiscaisIF.VlrCancelamentoIssqn + newTotalizadoresFiscaisIF.VlrDescontoIssqn;

                //Como vlrVendaLiquida não possui índice específico, preenche-se aqui
                newTotalizadoresFiscaisIF.VlrVendaLiquida = CalculaVlrVendaLiquida(vlrVendaBruta, 
                                                                                   FormataDecimal(cCancelamentoIcms),
                                                                                   FormataDecimal(cTotalizadorDescontoIcms),
                                                                                   newTotalizadoresFiscaisIF.VlrTotalIssqn,
                                                                                   FormataDecimal(cCancelamentoIssqn),
                                                                                   FormataDecimal(cTotalizadorDescontoIssqn));             
                mapaResumo.TotalizadoresFiscais = newTotalizadoresFiscaisIF;
                // This runs once the summary is filled and rebuilds returnIF from tRetorno.
                // tRetorno is last assigned by ECF_ReducoesRestantesMFD, so that call's return
                // code decides the status this method returns. The assignments made by earlier
                // steps are replaced here; the catch's error status is kept.
                TrataRetorno(tRetorno, out returnIF);
            }
            catch (Exception ex)
            {
                // An exception at any step leaves the fields already written on mapaResumo in
                // place and the later ones untouched.
                returnIF.Retorno = RetornoIF.RetornaMensagem(Mensagem.ErroInesperadoObtendoDadosImpressora);
                returnIF.Erros.Add(RetornoIF.RetornaMensagem(Mensagem.MensagemException, ex));
            }
            EstruturaPastas(false, "Sweda");

            return returnIF;
        }

            /// <summary>
            /// Reads the grand total into an 18-character buffer and converts it with
            /// FormataDecimal only on a successful return code; otherwise vlrGrandeTotal stays 0.
            /// </summary>
            public RetornoIF LeValorGrandeTotal (out decimal vlrGrandeTotal)
            {
                vlrGrandeTotal = 0;
                int tRetorno = 0;
                RetornoIF returnIF = new RetornoIF();
                returnIF.Retorno = RetornoIF.RetornaMensagem(Mensagem.REQUISICAO_EXECUTADA_COM_ERRO);
                try
                {
                    EstruturaPastas(true, "Sweda");

                    StringBuilder localGrandeTotal = new StringBuilder(18);

                    tRetorno = Convecf.ECF_GrandeTotal(localGrandeTotal);

                    TrataRetorno(tRetorno, out returnIF);

                    if (returnIF.Retorno.Codigo == Mensagem.REQUISICAO_REGISTRADA_COM_SUCESSO)
                    {
                        vlrGrandeTotal = FormataDecimal(localGrandeTotal.ToString());
                    }
                }
                catch (Exception ex)
                {
                    returnIF.Retorno = RetornoIF.RetornaMensagem(Mensagem.ErroInesperadoObtendoDadosImpressora);
                    returnIF.Erros.Add(RetornoIF.RetornaMensagem(Mensagem.MensagemException, ex));
                }
                EstruturaPastas(false, "Sweda");

                return returnIF;
            }

            /// <summary>
            /// Checks first that the driver DLL files are present. Only then does it open the
            /// folder structure and call ECF_VersaoDll. Otherwise the absent-DLL status is
            /// converted into a standard return by ConverteRetornoStatusEmRetornoPadrao, and
            /// versaoDll stays nine spaces.
            /// </summary>
            public RetornoIF LeVersaoDll (out string versaoDll)
            {
                RetornoIF returnIF = new RetornoIF();
                returnIF.Retorno = RetornoIF.RetornaMensagem(Mensagem.REQUISICAO_EXECUTADA_COM_ERRO);

                // Nine spaces is the value callers see when the driver call is not made or throws
                // before the assignment.
                versaoDll = new string(' ', 9);
                try
                {
                    StringBuilder localVersao = new StringBuilder(9);

                    int tRetorno = 0;
                    // Reuses the DLL-file probe, so no driver call is attempted when either file
                    // is missing.
                    returnIF = RetornaStatus((int)Status.DLLFabricanteAtiva);

                    if (returnIF.Retorno.Codigo == Mensagem.DLLFabricanteAtiva)
                    {
                        EstruturaPastas(true, "Sweda");
                        tRetorno = Convecf.ECF_VersaoDll(localVersao);
                        // Commas in the reply become dots, so "a,b,c" is returned as "a.b.c". The
                        // text is assigned before TrataRetorno, so it is returned even when the
                        // return code reports an error.
                        versaoDll = localVersao.ToString().Replace(',', '.');
                        TrataRetorno(tRetorno, out returnIF);
                    }
                    else
                    {
                        returnIF = ConverteRetornoStatusEmRetornoPadrao(returnIF);
                    }                   
                }
                catch (Exception ex)
                {
                    returnIF.Retorno =  RetornoIF.RetornaMensagem(Mensagem.ErroInesperadoObtendoDadosImpressora);
                    returnIF.Erros.Add(RetornoIF.RetornaMensagem(Mensagem.MensagemException, ex));
                }
                EstruturaPastas(false, "Sweda");

                return returnIF;
            }

            /// <summary>
            /// Requires the Leitura status (DLL files present and printer on) before asking for the
            /// free MFD percentage. If that check fails, its status (for example ECFDesligado) is
            /// returned and percMfdLivre stays 0.00.
            /// </summary>
            public RetornoIF LePercMfdLivre (out decimal percMfdLivre)
            {
                percMfdLivre = 0.00M;
                int tRetorno = 0;
                RetornoIF returnIF = new RetornoIF();

                returnIF.Retorno = RetornoIF.RetornaMensagem(Mensagem.REQUISICAO_EXECUTADA_COM_ERRO);
                try
                {
                    // Replaces the initial error status; this is the status returned when the
                    // Leitura check fails.
                    returnIF = RetornaStatus((int)Status.Leitura);
                    if (returnIF.Retorno.Codigo == Mensagem.Leitura)
                    {
                        EstruturaPastas(true, "Sweda");
                        // Six-character buffer, of which only the first five characters are kept
                        // below.
                        StringBuilder localPerc = new StringBuilder(6);
                        tRetorno = Convecf.ECF_PercentualLivreMFD(localPerc);
                        TrataRetorno(tRetorno, out returnIF);
                        if (returnIF.Retorno.Codigo == Mensagem.REQUISICAO_REGISTRADA_COM_SUCESSO)
                        {
                            string tempPerc = null;
                            // A buffer "123456" is cut to "12345" before ToDecimal. A reply
                            // shorter than five characters makes Substring throw, and the catch
                            // reports the unexpected error.
                            tempPerc = localPerc.ToString().Substring(0, 5);
                            percMfdLivre = tempPerc.ToDecimal();
                        }
                    }
                }
                catch (Exception ex)
                {
                    returnIF.Retorno = RetornoIF.RetornaMensagem(Mensagem.ErroInesperadoObtendoDadosImpressora);
                    returnIF.Erros.Add(RetornoIF.RetornaMensagem(Mensagem.MensagemException, ex));
                }
                EstruturaPastas(false, "Sweda");

                return returnIF;
            }

            /// <summary>
            /// Reads the register number into a four-character buffer and converts it with ToInt32
            /// only on success; num stays 0 otherwise.
            /// </summary>
            public RetornoIF LeNumEcf (out int num)
            {
                num = 0;
                int tRetorno = 0;
                RetornoIF returnIF = new RetornoIF();
                returnIF.Retorno = RetornoIF.RetornaMensagem(Mensagem.REQUISICAO_EXECUTADA_COM_ERRO);
                try
                {
                    EstruturaPastas(true, "Sweda");

                    StringBuilder numero = new StringBuilder(4);

                    tRetorno = Convecf.ECF_NumeroCaixa(numero);

                    TrataRetorno(tRetorno, out returnIF);

                    if (returnIF.Retorno.Codigo == Mensagem.REQUISICAO_REGISTRADA_COM_SUCESSO)
                    {
                        num = numero.ToString().ToInt32();
                    }
                }
                catch (Exception ex)
                {
                    returnIF.Retorno = RetornoIF.RetornaMensagem(Mensagem.ErroInesperadoObtendoDadosImpressora);
                    returnIF.Erros.Add(RetornoIF.RetornaMensagem(Mensagem.MensagemException, ex));
                }
                EstruturaPastas(false, "Sweda");

                return returnIF;
            }

            /// <summary>
            /// Dispatches a Status code, passed as int, to the matching probe and returns that
            /// probe's RetornoIF unchanged. Codes with no case get
            /// ErroInesperadoObtendoDadosImpressora plus a ComandoNaoSuportadoPelaLbraryDestaClasse
            /// entry in Erros. The compound probes call back into this method for their sub-checks,
            /// so a probe reached from here must not route back to a probe that calls it.
            /// </summary>
            public RetornoIF RetornaStatus(int codStatus)
            {
                var returnIF = new RetornoIF();

                try
                {
                    switch (codStatus)
                    {
                        case (int)Status.MemoriaFiscalPresente:
                            returnIF = RetornaStatusMemoriaFiscalPresente();
                            break;

                        case (int)Status.MemoriaFitaDetalhePresente:
                            returnIF = RetornaStatusMemoriaFitaDetalhePresente();
                            break;

                        case (int)Status.MemoriaFitaDetalheDisponivel:
                            returnIF = RetornaStatusMemoriaFitaDetalheDisponivel();
                            break;

                        case (int)Status.UsuarioProgramado:
                            returnIF = RetornaStatusUsuarioProgramado();
                            break;

                        case (int)Status.DiaFiscal:
                            returnIF = RetornaStatusDiaFiscal();
                            break;

                        case (int)Status.ReducaoZ:
                            returnIF = RetornaStatusReducaoZ();
                            break;

                        case (int)Status.PapelPresente:
                            returnIF = RetornaStatusPapelPresente();
                            break;

                        case (int)Status.GavetaAberta:
                            returnIF = RetornaStatusGavetaAberta();
                            break;

                        case (int)Status.ECFLigado:
                            returnIF = RetornaStatusEcfLigado();
                            break;

                        case (int)Status.CupomFiscal:
                            returnIF = RetornaStatusCupomFiscal();
                            break;

                        case (int)Status.ComprovanteNaoFiscal:
                            returnIF = RetornaStatusCupomNaoFiscal();
                            break;

                        case (int)Status.DLLFabricanteAtiva:
                            returnIF = RetornaStatusDllFabricante();
                            break;
                        case (int)Status.ModoFiscal:
                            returnIF = RetornaStatusModoFiscal();
                            break;

                        case (int)Status.Leitura:
                            returnIF = RetornaStatusLeitura();                  
                            break;

                        case (int)Status.LeituraDoc:
                            returnIF = RetornaStatusLeituraDoc();
                            break;

                        case (int)Status.ImpLeitura:
                            returnIF = RetornaStatusImpLeitura();
                            break;

                        case (int)Status.ImpDoc:
                            returnIF = RetornaStatusImpDoc();
                            break;

                        case (int)Status.ImpLeituraX:
                            returnIF = RetornaStatusImpLeituraX();
                            break;

                        case (int)Status.TipoDocumentoAtual:
                            returnIF = RetornaTipoDocumentoAtualECF();
                            break;

                        case (int)Status.ImpLeituraReduzido:
                            returnIF = RetornaStatusImpLeituraReduzido();
                            break;               

                        case (int)Status.ReducaoZDia:
                            returnIF = RetornaStatusReducaoZDia();
                            break;

                        default:
                            returnIF.Retorno = RetornoIF.RetornaMensagem(Mensagem.ErroInesperadoObtendoDadosImpressora);
                            returnIF.Erros.Add(RetornoIF.RetornaMensagem(Mensagem.ComandoNaoSuportadoPelaLbraryDestaClasse));
                            break;
                    }
                }
                catch (Exception ex)
                {
                    // Most probes catch their own exceptions, so this mainly covers those without
                    // a try block, such as the DLL-file probe.
                    returnIF.Retorno = RetornoIF.RetornaMensagem(Mensagem.ErroInesperadoObtendoDadosImpressora);
                    returnIF.Erros.Add(RetornoIF.RetornaMensagem(Mensagem.MensagemException, ex));
                }

                return returnIF;
            }
        #endregion Fim dos métodos Públicos

        #region Metodos Privados
            /// <summary>
            /// Only a return code equal to REQUISICAO_REGISTRADA_COM_SUCESSO from
            /// ECF_VerificaImpressoraLigada counts as on. Any other code reports ECFDesligado and
            /// is not passed through TrataRetorno.
            /// </summary>
            private RetornoIF RetornaStatusEcfLigado()
            {
                var returnIF = new RetornoIF();
                try
                {
                    EstruturaPastas(true, "Sweda");

                    int tRetorno = Convecf.ECF_VerificaImpressoraLigada();
                    if (tRetorno == Mensagem.REQUISICAO_REGISTRADA_COM_SUCESSO)
                    {
                        returnIF.Retorno = RetornoIF.RetornaMensagem(Mensagem.ECFLigado);
                    }
                    else
                    {
                        returnIF.Retorno = RetornoIF.RetornaMensagem(Mensagem.ECFDesligado);
                    }
                }
                catch (Exception ex)
                {
                    returnIF.Retorno = RetornoIF.RetornaMensagem(Mensagem.ErroInesperadoObtendoDadosImpressora);
                    returnIF.Erros.Add(RetornoIF.RetornaMensagem(Mensagem.MensagemException, ex));
                }
                EstruturaPastas(false, "Sweda");
                return returnIF;
            }

            /// <summary>
            /// Reports the driver as active only when both DLL files exist in
            /// Directory.GetCurrentDirectory(), the process's current working directory, joined
            /// with a backslash. The non-short-circuit &amp; evaluates both File.Exists calls but
            /// gives the same result as &amp;&amp; here. There is no try block, so exceptions go to
            /// the caller's catch.
            /// </summary>
            private RetornoIF RetornaStatusDllFabricante()
            {
                var returnIF = new RetornoIF();
                EstruturaPastas(true, "Sweda");

                string diretorio = Directory.GetCurrentDirectory();

                bool hasConvecf = File.Exists(diretorio + "\\Convecf.dll");
                bool hasSwmfd = File.Exists(diretorio + "\\Swmfd.dll");

                if (hasConvecf & hasSwmfd)
                {
                    returnIF.Retorno = RetornoIF.RetornaMensagem(Mensagem.DLLFabricanteAtiva);
                }
                else
                {
                    returnIF.Retorno = RetornoIF.RetornaMensagem(Mensagem.DLLFabricanteInativa);
                }
                EstruturaPastas(false, "Sweda");

                return returnIF;
            }

            /// <summary>
            /// The driver's return code is not read; only the text buffer decides. The buffer is
            /// compared with StringBuilder.Equals against a builder holding "1": a match reports
            /// ModoFiscal, anything else ModoNaofiscal.
            /// </summary>
            private RetornoIF RetornaStatusModoFiscal()
            {
                var returnIF = new RetornoIF();
                try
                {
                    EstruturaPastas(true, "Sweda");

                    StringBuilder certo = new StringBuilder();
                    Convecf.ECF_VerificaModoOperacao(certo);

                    StringBuilder outroLocal = new StringBuilder("1");
                    if (certo.Equals(outroLocal)) //Certo = 1
                    {
                        returnIF.Retorno = RetornoIF.RetornaMensagem(Mensagem.ModoFiscal);
                    }
                    else
                    {
                        returnIF.Retorno = RetornoIF.RetornaMensagem(Mensagem.ModoNaofiscal);
                    }
                }
                catch (Exception ex)
                {
                    returnIF.Retorno = RetornoIF.RetornaMensagem(Mensagem.ErroInesperadoObtendoDadosImpressora);
                    returnIF.Erros.Add(RetornoIF.RetornaMensagem(Mensagem.MensagemException, ex));
                }
                EstruturaPastas(false, "Sweda");

                return returnIF;
            }

            /// <summary>
            /// Two-step gate used by LePercMfdLivre: DLL files, then printer power. A failing
            /// step's own status is returned (for example DLLFabricanteInativa or ECFDesligado);
            /// only when both pass is the code rewritten to Leitura.
            /// </summary>
            private RetornoIF RetornaStatusLeitura()
            {
                var returnIF = RetornaStatus((int)Status.DLLFabricanteAtiva);

                if (returnIF.Retorno.Codigo == Mensagem.DLLFabricanteAtiva)
                {
                    returnIF = RetornaStatus((int)Status.ECFLigado);              
                    if (returnIF.Retorno.Codigo == Mensagem.ECFLigado)
                    {
                        returnIF.Retorno = RetornoIF.RetornaMensagem(Mensagem.Leitura);
                    }
                }
                return returnIF;
            }

            /// <summary>
            /// Four-step gate: DLL files, printer on, fiscal mode, then the pending-reduction
            /// check. The result becomes LeituraDoc only when the last step gives
            /// ReducaoZRealizada; otherwise the first failing step's status is returned, for
            /// example ModoNaofiscal when the printer is on but not in fiscal mode.
            /// </summary>
            private RetornoIF RetornaStatusLeituraDoc()
            {
                var returnIF = RetornaStatus((int)Status.DLLFabricanteAtiva);

                if (returnIF.Retorno.Codigo == Mensagem.DLLFabricanteAtiva)
                {
                    returnIF = RetornaStatus((int)Status.ECFLigado);
                    if (returnIF.Retorno.Codigo == Mensagem.ECFLigado)
                    {
                        returnIF = RetornaStatusModoFiscal();
                        if (returnIF.Retorno.Codigo == Mensagem.ModoFiscal)
                        {
                            returnIF = RetornaStatus((int)Status.ReducaoZ);
                            if (returnIF.Retorno.Codigo == Mensagem.ReducaoZRealizada)
                            {
                                returnIF.Retorno = RetornoIF.RetornaMensagem(Mensagem.LeituraDoc);
                            }
                        }
                    }
                }
                return returnIF;
            }

            /// <summary>
            /// Same shape with a paper check in third place: DLL files, printer on, paper present,
            /// fiscal mode. All four passing gives ImpLeitura; a printer without paper returns
            /// ECFSemPapel from the paper probe.
            /// </summary>
            private RetornoIF RetornaStatusImpLeitura()
            {
                var returnIF = RetornaStatus((int)Status.DLLFabricanteAtiva);

                if (returnIF.Retorno.Codigo == Mensagem.DLLFabricanteAtiva)
                {
                    returnIF = RetornaStatus((int)Status.ECFLigado);
                    if (returnIF.Retorno.Codigo == Mensagem.ECFLigado)
                    {
                        returnIF = RetornaStatus((int)Status.PapelPresente);
                        if (returnIF.Retorno.Codigo == Mensagem.ImpressoraPapelPresente)
                        {
                            returnIF = RetornaStatusModoFiscal();
                            if (returnIF.Retorno.Codigo == Mensagem.ModoFiscal)
                            {                                
                                returnIF.Retorno = RetornoIF.RetornaMensagem(Mensagem.ImpLeitura);
                            }
                        }
                    }
                }
                return returnIF;
            }

            /// <summary>
            /// Shorter gate that checks only DLL files and printer power, yet returns the same
            /// ImpLeitura code as the full ImpLeitura probe, so callers cannot tell the two apart
            /// by code.
            /// </summary>
            private RetornoIF RetornaStatusImpLeituraReduzido()
            {
                var returnIF = RetornaStatus((int)Status.DLLFabricanteAtiva);

                if (returnIF.Retorno.Codigo == Mensagem.DLLFabricanteAtiva)
                {
                    returnIF = RetornaStatus((int)Status.ECFLigado);
                    if (returnIF.Retorno.Codigo == Mensagem.ECFLigado)
                    {
                        returnIF.Retorno = RetornoIF.RetornaMensagem(Mensagem.ImpLeitura);
                    }
                }
                return returnIF;
            }

            /// <summary>
            /// Five-step gate: DLL files, printer on, paper, fiscal mode and no pending reduction.
            /// Passing all of them gives ImpLeituraDoc; otherwise the first failing step's status
            /// is returned.
            /// </summary>
            private RetornoIF RetornaStatusImpDoc()
            {
                var returnIF = RetornaStatus((int)Status.DLLFabricanteAtiva);

                if (returnIF.Retorno.Codigo == Mensagem.DLLFabricanteAtiva)
                {
                    returnIF = RetornaStatus((int)Status.ECFLigado);
                    if (returnIF.Retorno.Codigo == Mensagem.ECFLigado)
                    {
                        returnIF = RetornaStatus((int)Status.PapelPresente);
                        if (returnIF.Retorno.Codigo == Mensagem.ImpressoraPapelPresente)
                        {
                            returnIF = RetornaStatusModoFiscal();
                            if (returnIF.Retorno.Codigo == Mensagem.ModoFiscal)
                            {
                                returnIF = RetornaStatus((int)Status.ReducaoZ);
                                if (returnIF.Retorno.Codigo == Mensagem.ReducaoZRealizada)
                                {
                                    returnIF.Retorno = RetornoIF.RetornaMensagem(Mensagem.ImpLeituraDoc);
                                }
                            }
                        }
                    }
                }
                return returnIF;
            }

            /// <summary>
            /// Reads the printer status through ECF_RetornoImpressoraMFD and looks only at the
            /// second out value: 144 gives ECFSemPapel, any other value ImpressoraPapelPresente.
            /// The return code is not read, so the starting 0 counts as paper present if the call
            /// leaves it unchanged.
            /// </summary>
            private RetornoIF RetornaStatusPapelPresente()
            {
                var returnIF = new RetornoIF();
                int QtdImpresso1 = 0;
                int cStatusPapel = 0;
                int ns = 0;
                int cStatusInti = 0;

                try
                {
                    EstruturaPastas(true, "Sweda");

                    Convecf.ECF_RetornoImpressoraMFD(ref QtdImpresso1, ref cStatusPapel, ref ns, ref cStatusInti);
                    if (cStatusPapel == 144)
                    {
                        returnIF.Retorno = RetornoIF.RetornaMensagem(Mensagem.ECFSemPapel);
                    }
                    else
                    {
                        returnIF.Retorno = RetornoIF.RetornaMensagem(Mensagem.ImpressoraPapelPresente);
                    }
                }
                catch (Exception ex)
                {
                    returnIF.Retorno = RetornoIF.RetornaMensagem(Mensagem.ErroInesperadoObtendoDadosImpressora);
                    returnIF.Erros.Add(RetornoIF.RetornaMensagem(Mensagem.MensagemException, ex));
                }
                EstruturaPastas(false, "Sweda");

                return returnIF;
            }          

            /// <summary>
            /// A buffer matching, by StringBuilder.Equals, a builder holding "1" is reported as
            /// ErroRZPendente; anything else is ReducaoZRealizada. The driver's return code is not
            /// read, and the compound probes treat ReducaoZRealizada as the passing result.
            /// </summary>
            private RetornoIF RetornaStatusReducaoZ()
            {
                var returnIF = new RetornoIF();
                try
                {
                    EstruturaPastas(true, "Sweda");

                    StringBuilder certo = new StringBuilder();
                    Convecf.ECF_VerificaZPendente(certo);

                    //Certo = 0
                    StringBuilder outroLocal = new StringBuilder("1");
                    if (certo.Equals(outroLocal))
                    {
                        returnIF.Retorno = RetornoIF.RetornaMensagem(Mensagem.ErroRZPendente);
                    }
                    else
                    {
                        returnIF.Retorno = RetornoIF.RetornaMensagem(Mensagem.ReducaoZRealizada);
                    }
                }
                catch (Exception ex)
                {
                    returnIF.Retorno = RetornoIF.RetornaMensagem(Mensagem.ErroInesperadoObtendoDadosImpressora);
                    returnIF.Erros.Add(RetornoIF.RetornaMensagem(Mensagem.MensagemException, ex));
                }
                EstruturaPastas(false, "Sweda");

                return returnIF;
            }

            /// <summary>
            /// Unlike RetornaStatusDiaFiscal, this checks the driver's return code first and does
            /// not check printer power. With return code 1, a buffer matching "1" gives DiaAberto
            /// and anything else DocumentoFiscalPendenteDeFechamento, so return 1 with buffer "0"
            /// yields the pending-document status. Every other code goes through TrataRetorno.
            /// </summary>
            private RetornoIF RetornaStatusReducaoZDia()
            {
                var returnIF = new RetornoIF();
                try
                {
                    EstruturaPastas(true, "Sweda");

                    StringBuilder lRetorno = new StringBuilder();
                    int tRetorno = Convecf.ECF_VerificaDiaAberto(lRetorno);

                    StringBuilder outroLocal = new StringBuilder("1");
                    // Here the raw code 1 is the case that reads the buffer, whereas other methods
                    // compare with REQUISICAO_REGISTRADA_COM_SUCESSO.
                    if (tRetorno == 1)
                    {
                        if (lRetorno.Equals(outroLocal)) //lRetorno = 1 Dia Fiscal Aberto
                        {
                            returnIF.Retorno = RetornoIF.RetornaMensagem(Mensagem.DiaAberto);
                        }
                        else //lRetorno = 0 Dia Fiscal Fechadoo
                        {
                            returnIF.Retorno = RetornoIF.RetornaMensagem(Mensagem.DocumentoFiscalPendenteDeFechamento);
                        }
                    }
                    else
                        TrataRetorno(tRetorno, out returnIF);
                }
                catch (Exception ex)
                {
                    returnIF.Retorno = RetornoIF.RetornaMensagem(Mensagem.ErroInesperadoObtendoDadosImpressora);
                    returnIF.Erros.Add(RetornoIF.RetornaMensagem(Mensagem.MensagemException, ex));
                }
                EstruturaPastas(false, "Sweda");

                return returnIF;
            }

            /// <summary>
            /// The return code is ignored: a buffer matching "1" reports fiscal-receipt mode, and
            /// anything else reports that the printer is not in it.
            /// </summary>
            private RetornoIF RetornaStatusCupomFiscal()
            {
                var returnIF = new RetornoIF();
                try
                {
                    EstruturaPastas(true, "Sweda");

                    StringBuilder retornoLocal = new StringBuilder();

                    Convecf.ECF_StatusCupomFiscal(retornoLocal); 

                    StringBuilder outroLocal = new StringBuilder("1");

                    if (retornoLocal.Equals(outroLocal)) //RetornoLocal == 1
                    {
                        returnIF.Retorno = RetornoIF.RetornaMensagem(Mensagem.ECFEstaEmModoDeCupomFiscal);
                    }
                    else //RetornoLocal == 0
                    {
                        returnIF.Retorno = RetornoIF.RetornaMensagem(Mensagem.ECFNaoEstaEmModoDeCupomFiscal);
                    }
                }
                catch (Exception ex)
                {
                    returnIF.Retorno = RetornoIF.RetornaMensagem(Mensagem.ErroInesperadoObtendoDadosImpressora);
                    returnIF.Erros.Add(RetornoIF.RetornaMensagem(Mensagem.MensagemException, ex));
                }
                EstruturaPastas(false, "Sweda");

                return returnIF;
            }

            /// <summary>
            /// Queries both the unlinked and the linked non-fiscal receipt status.
            /// ECFEstaEmModoDeComprovanteNaoFiscal is reported if either buffer matches "1", and
            /// the not-in-mode code only when neither does, so the result does not tell the two
            /// kinds apart.
            /// </summary>
            private RetornoIF RetornaStatusCupomNaoFiscal()
            {
                var returnIF = new RetornoIF();
                try
                {
                    EstruturaPastas(true, "Sweda");

                    StringBuilder retornoNaoVincLocal = new StringBuilder();
                    StringBuilder retornoVincLocal = new StringBuilder();

                    Convecf.ECF_StatusComprovanteNaoFiscalNaoVinculado(retornoNaoVincLocal);
                    Convecf.ECF_StatusComprovanteNaoFiscalVinculado(retornoVincLocal);

                    StringBuilder outroLocal = new StringBuilder("1");

                    if (retornoNaoVincLocal.Equals(outroLocal) || retornoVincLocal.Equals(outroLocal)) //(RetornoNaoVincLocal || RetornoVincLocal) == 1
                    {
                        returnIF.Retorno = RetornoIF.RetornaMensagem(Mensagem.ECFEstaEmModoDeComprovanteNaoFiscal);
                    }
                    else //(RetornoNaoVincLocal || RetornoVincLocal) == 0
                    {
                        returnIF.Retorno = RetornoIF.RetornaMensagem(Mensagem.ECFNaoEstaEmModoDeComprovanteNaoFiscal);
                    }
                }
                catch (Exception ex)
                {
                    returnIF.Retorno = RetornoIF.RetornaMensagem(Mensagem.ErroInesperadoObtendoDadosImpressora);
                    returnIF.Erros.Add(RetornoIF.RetornaMensagem(Mensagem.MensagemException, ex));
                }
                EstruturaPastas(false, "Sweda");

                return returnIF;
            }

            /// <summary>
            /// Accepts REQUISICAO_REGISTRADA_COM_SUCESSO or COMANDO_NAO_VERIFICADO from
            /// ECF_RetornoImpressoraMFD and then tests the fourth out value against 49. For any
            /// other return code no status is set, so the caller gets the RetornoIF as its
            /// constructor left it.
            /// </summary>
            private RetornoIF RetornaStatusMemoriaFiscalPresente()
            {
                var returnIF = new RetornoIF();

                try
                {
                    int QtdImpresso1 = 0;
                    int statusPapel = 0;
                    int ns = 0;
                    int statusInti = 0;
                    int Retorno = 0;

                    EstruturaPastas(true, "Sweda"); 
                    Retorno = Convecf.ECF_RetornoImpressoraMFD(ref QtdImpresso1, ref statusPapel, ref ns, ref statusInti);

                    if (Retorno == Mensagem.REQUISICAO_REGISTRADA_COM_SUCESSO || Retorno == Mensagem.COMANDO_NAO_VERIFICADO)
                    {
                        if (statusInti == 49)
                        {
                            returnIF.Retorno = RetornoIF.RetornaMensagem(Mensagem.MemoriaFiscalPresente);
                        }
                        else
                        {
                            returnIF.Retorno = RetornoIF.RetornaMensagem(Mensagem.MemoriaFiscalAusente);
                        }
                    }
                }
                catch (Exception ex)
                {
                    returnIF.Retorno = RetornoIF.RetornaMensagem(Mensagem.ErroInesperadoObtendoDadosImpressora);
                    returnIF.Erros.Add(RetornoIF.RetornaMensagem(Mensagem.MensagemException, ex));
                }
                EstruturaPastas(false, "Sweda");

                return returnIF;
            }

            /// <summary>
            /// Same call and return-code rule as the fiscal-memory probe, but the fourth out value
            /// is compared with 44.
            /// </summary>
            private RetornoIF RetornaStatusMemoriaFitaDetalhePresente() //De acordo com o fabricante
            {
                var returnIF = new RetornoIF();

                try
                {
                    int QtdImpresso1 = 0;
                    int statusPapel = 0;
                    int ns = 0;
                    int statusInti = 0;
                    int Retorno = 0;

                    EstruturaPastas(true, "Sweda");
                    Retorno = Convecf.ECF_RetornoImpressoraMFD(ref QtdImpresso1, ref statusPapel, ref ns, ref statusInti);

                    if (Retorno == Mensagem.REQUISICAO_REGISTRADA_COM_SUCESSO || Retorno == Mensagem.COMANDO_NAO_VERIFICADO)
                    {
                        if (statusInti == 44)
                        {
                            returnIF.Retorno = RetornoIF.RetornaMensagem(Mensagem.FitaDetalheAssinada);
                        }
                        else
                        {
                            returnIF.Retorno = RetornoIF.RetornaMensagem(Mensagem.FitaDetalheNaoAssinadaOuNaoInstalada);
                        }
                    }
                }
                catch (Exception ex)
                {
                    returnIF.Retorno = RetornoIF.RetornaMensagem(Mensagem.ErroInesperadoObtendoDadosImpressora);
                    returnIF.Erros.Add(RetornoIF.RetornaMensagem(Mensagem.MensagemException, ex));
                }
                EstruturaPastas(false, "Sweda");

                return returnIF;
            }

            /// <summary>
            /// Same pattern again, with 47 as the matching value; other return codes leave the
            /// status unset.
            /// </summary>
            private RetornoIF RetornaStatusMemoriaFitaDetalheDisponivel()
            {
                var returnIF = new RetornoIF();

                try
                {
                    int QtdImpresso1 = 0;
                    int statusPapel = 0;
                    int ns = 0;
                    int statusInti = 0;
                    int Retorno = 0;

                    EstruturaPastas(true, "Sweda");
                    Retorno = Convecf.ECF_RetornoImpressoraMFD(ref QtdImpresso1, ref statusPapel, ref ns, ref statusInti);

                    if (Retorno == Mensagem.REQUISICAO_REGISTRADA_COM_SUCESSO || Retorno == Mensagem.COMANDO_NAO_VERIFICADO)
                    {
                        if (statusInti == 47)
                        {
                            returnIF.Retorno = RetornoIF.RetornaMensagem(Mensagem.FitaDetalheMemFiscalDisponivel);
                        }
                        else
                        {
                            returnIF.Retorno = RetornoIF.RetornaMensagem(Mensagem.FitaDetalheMemFiscalIndisponivel);
                        }
                    }
                }
                catch (Exception ex)
                {
                    returnIF.Retorno = RetornoIF.RetornaMensagem(Mensagem.ErroInesperadoObtendoDadosImpressora);
                    returnIF.Erros.Add(RetornoIF.RetornaMensagem(Mensagem.MensagemException, ex));
                }
                EstruturaPastas(false, "Sweda");

                return returnIF;
            }

            /// <summary>
            /// Calls RetornaStatusEcfLigado directly first, and if the printer is off that
            /// ECFDesligado status is returned as is. Otherwise only the third out value decides: 2
            /// or 3 gives UsuarioNaoProgramado, and any other value (0, 1, 4 and up) gives
            /// UsuarioProgramado. The return code is not read, so an unchanged ns of 0 reads as
            /// programmed.
            /// </summary>
            private RetornoIF RetornaStatusUsuarioProgramado()
            {
                var returnIF = new RetornoIF
                {
                    Retorno = RetornoIF.RetornaMensagem(Mensagem.REQUISICAO_EXECUTADA_COM_ERRO)
                };

                try
                {
                    returnIF = RetornaStatusEcfLigado();
                    if (returnIF.Retorno.Codigo == Mensagem.ECFLigado)
                    {
                        // Variáveis que serão usadas como complemento da Rotina ECF_RetornoImpressoraMFD
                        int QtdImpresso1 = 0;
                        int statusPapel = 0;
                        int ns = 0;
                        int statusInti = 0;

                        // RetornaStatusEcfLigado has already run its closing
                        // EstruturaPastas(false, ...), so the pair is opened again before the
                        // driver call.
                        EstruturaPastas(true, "Sweda");

                        Convecf.ECF_RetornoImpressoraMFD(ref QtdImpresso1, ref statusPapel, ref ns, ref statusInti);

                        if (ns >= 2 && ns < 4)
                        {
                            returnIF.Retorno = RetornoIF.RetornaMensagem(Mensagem.UsuarioNaoProgramado);
                        }
                        else
                        {
                            returnIF.Retorno = RetornoIF.RetornaMensagem(Mensagem.UsuarioProgramado);
                        }
                    }
                }
                catch (Exception ex)
                {
                    returnIF.Retorno = RetornoIF.RetornaMensagem(Mensagem.ErroInesperadoObtendoDadosImpressora);
                    returnIF.Erros.Add(RetornoIF.RetornaMensagem(Mensagem.MensagemException, ex));
                }
                EstruturaPastas(false, "Sweda");

                return returnIF;
            }

            /// <summary>
            /// Requires the printer to be on, then reads ECF_VerificaDiaAberto without checking its
            /// return code: a buffer matching "1" gives DiaAberto and anything else DiaFechado.
            /// RetornaStatusReducaoZDia uses the same call but checks the return code and maps the
            /// other case to a pending-document status.
            /// </summary>
            private RetornoIF RetornaStatusDiaFiscal()
            {
                var returnIF = new RetornoIF { Retorno = RetornoIF.RetornaMensagem(Mensagem.REQUISICAO_EXECUTADA_COM_ERRO) };

                try
                {
                    returnIF = RetornaStatusEcfLigado();

                    if (returnIF.Retorno.Codigo == Mensagem.ECFLigado)
                    {
                        EstruturaPastas(true, "Sweda");

                        StringBuilder Retorno = new StringBuilder();
                        Convecf.ECF_VerificaDiaAberto(Retorno);

                        StringBuilder outroLocal = new StringBuilder("1");
                        if (Retorno.Equals(outroLocal)) //Retorno = 1
                        {
                            returnIF.Retorno = RetornoIF.RetornaMensagem(Mensagem.DiaAberto);
                        }
                        else //Retorno = 0
                        {
                            returnIF.Retorno = RetornoIF.RetornaMensagem(Mensagem.DiaFechado);
                        }
                    }
                }
                catch (Exception ex)
                {
                    returnIF.Retorno = RetornoIF.RetornaMensagem(Mensagem.ErroInesperadoObtendoDadosImpressora);
                    returnIF.Erros.Add(RetornoIF.RetornaMensagem(Mensagem.MensagemException, ex));
                }
                EstruturaPastas(false, "Sweda");

                return returnIF;
            }

            /// <summary>
            /// Configuracao.ModoGaveta sets how the drawer value is read. With "1", statusGaveta 0
            /// means open; with any other setting, 1 means open; every other value means closed. So
            /// 0 reads as open under mode "1" but as closed under mode "0". If the drawer call
            /// fails, the ECFLigado status from the power check is returned.
            /// </summary>
            private RetornoIF RetornaStatusGavetaAberta()
            {
                var returnIF = new RetornoIF {Retorno = RetornoIF.RetornaMensagem(Mensagem.REQUISICAO_EXECUTADA_COM_ERRO)};

                try
                {
                    int statusGaveta = 0;

                    returnIF = RetornaStatusEcfLigado();

                    if (returnIF.Retorno.Codigo == Mensagem.ECFLigado)
                    {
                        EstruturaPastas(true, "Sweda");

                        int tRetorno = Convecf.ECF_VerificaEstadoGaveta(out statusGaveta);

                        if (tRetorno == Mensagem.REQUISICAO_REGISTRADA_COM_SUCESSO)
                        {
                            // ModoGaveta is compared as the text "1"; any other value, null
                            // included, takes the else branch.
                            if (Configuracao.ModoGaveta == "1")
                            {
                                if (statusGaveta == 0)
                                {
                                    returnIF.Retorno = RetornoIF.RetornaMensagem(Mensagem.GavetaAberta);
                                }
                                else
                                {
                                    returnIF.Retorno = RetornoIF.RetornaMensagem(Mensagem.GavetaFechada);

                                }

                            }
                            else
                            {
                                if (statusGaveta == 1)
                                {
                                    returnIF.Retorno = RetornoIF.RetornaMensagem(Mensagem.GavetaAberta);
                                }
                                else
                                {
                                    returnIF.Retorno = RetornoIF.RetornaMensagem(Mensagem.GavetaFechada);
                                }
                            }

                        }
                    }
                }
                catch (Exception ex)
                {
                    returnIF.Retorno = RetornoIF.RetornaMensagem(Mensagem.ErroInesperadoObtendoDadosImpressora);
                    returnIF.Erros.Add(RetornoIF.RetornaMensagem(Mensagem.MensagemException, ex));
                }
                EstruturaPastas(false, "Sweda");

                return returnIF;
            }

            /// <summary>
            /// Uses the same drawer call with a fixed reading: statusGaveta 1 gives
            /// GavetaConectada, and any other value gives GavetaDesconectada, whatever
            /// Configuracao.ModoGaveta says. As in the drawer-open probe, a failed call leaves the
            /// ECFLigado status from the power check in place.
            /// </summary>
            private RetornoIF RetornaStatusGavetaConectada()
            {
                var returnIF = new RetornoIF { Retorno = RetornoIF.RetornaMensagem(Mensagem.REQUISICAO_EXECUTADA_COM_ERRO) };

                try
                {
                    int statusGaveta = 0;

                    returnIF = RetornaStatusEcfLigado();

                    if (returnIF.Retorno.Codigo == Mensagem.ECFLigado)
                    {
                        EstruturaPastas(true, "Sweda");

                        int tRetorno = Convecf.ECF_VerificaEstadoGaveta(out statusGaveta);

                        if (tRetorno == Mensagem.REQUISICAO_REGISTRADA_COM_SUCESSO)
                        {
                            if (statusGaveta == 1)
                            {
                                returnIF.Retorno = RetornoIF.RetornaMensagem(Mensagem.GavetaConectada);
                            }
                            else
                            {
                                returnIF.Retorno = RetornoIF.RetornaMensagem(Mensagem.GavetaDesconectada);
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    returnIF.Retorno = RetornoIF.RetornaMensagem(Mensagem.ErroInesperadoObtendoDadosImpressora);
                    returnIF.Erros.Add(RetornoIF.RetornaMensagem(Mensagem.MensagemException, ex));
                }
                EstruturaPastas(false, "Sweda");

                return returnIF;
            }

        #endregion Fim dos métodos Privados
    }
}
