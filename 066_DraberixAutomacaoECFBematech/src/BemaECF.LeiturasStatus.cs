/*
 * Reads counters, totals and device state from the fiscal printer through the native BemaFi calls,
 * and turns each result into a RetornoIF. Most public readers fill a pre-sized string or
 * StringBuilder buffer, pass the native status to TrataRetorno, and parse the buffer only when
 * Retorno.Codigo is 1. Any exception becomes Retorno 0 plus error 2 carrying the exception.
 * RetornaStatus maps numeric status codes to private checks, and several of those checks call
 * RetornaStatus again to run a chain: DLL present (24), printer on (19), paper (13), reduction
 * (11). Each chain stops at the first step that does not return its expected code. LeDadosUltimaRZ
 * slices the last reduction record into fixed-width fields and builds a MapaResumoIF from them,
 * and several operations replace a failed result with a fresh status query through
 * ConverteRetornoStatusEmRetornoPadrao.
 */
using System;
using System.IO;
using System.Text;
using Draberix.Framework.Core;

namespace Draberix.Automacao.ECF.Bematech
{
    public partial class BemaECF : ECF, IECF
    {
        /// <summary>
        /// Builds a MapaResumoIF from the last reduction record. The returned RetornoIF is whatever
        /// the last step assigned to it: TrataRetorno of one of the two native calls,
        /// LeCadastroTotalizadoresNaoFiscais on the success path, a converted status in the
        /// fallback, or the catch block. cooi is not read from the device; it is copied unchanged
        /// into COOi.
        /// </summary>
        public RetornoIF LeDadosUltimaRZ(int cooi, out MapaResumoIF mapaResumo)
        {
            // Created before anything else so the out parameter is assigned on every path; on
            // failure the caller receives an empty or partly filled map rather than null.
            mapaResumo = new MapaResumoIF();
            // -1 is only a starting value; TrataRetorno replaces it as soon as the first native
            // call returns.
            var resposta = new RetornoIF { Retorno = RetornoIF.RetornaMensagem(-1) };

            try
            {
                // The text written into this 179-space buffer is never read afterwards. Only the
                // status of this call matters: it gates the rest, so the reduction record is read
                // only when this call succeeds.
                var msg = new string(' ', 179);

                // The code treats Retorno.Codigo 1 after TrataRetorno as success, here and in
                // every reader below.
                int iStatus = BemaFi.Bematech_FI_VerificaTotalizadoresNaoFiscais(ref msg);

                TrataRetorno(iStatus, out resposta);

                if (resposta.Retorno.Codigo == 1)
                {
                    // Capacity for the whole reduction record. After commas are removed, the
                    // parsing below needs at least 1242 characters.
                    StringBuilder sRetorno = new StringBuilder(1278);

                    iStatus = BemaFi.Bematech_FI_DadosUltimaReducaoMFD(sRetorno);

                    TrataRetorno(iStatus, out resposta);

                    if (resposta.Retorno.Codigo == 1)
                    {
                        int start = 0;
                        // Cursor helper: it adds s to start and returns s. C# evaluates arguments
                        // left to right, so in Substring(start, posIni(n)) the old start is read
                        // before posIni moves it. Each such call therefore takes n characters at
                        // the current position and advances past them, and a bare posIni(n) skips
                        // n characters.
                        Func<int, int> posIni = s =>
                        {
                            start += s;
                            return s;
                        };

                        // Commas are stripped before any slicing, and every offset below counts
                        // the record without them. A record with a different number of commas
                        // would shift every field after the first difference.
                        sRetorno = sRetorno.Replace(",", "");

                        // Skips the first 2 characters. Trace: contDeReducoes is [2,6), CRZ is
                        // [6,10), COO is [10,16), GNF is [16,22), and so on, with each field
                        // starting where the previous one ended.
                        posIni(2);
                        string contDeReducoes = sRetorno.ToString().Substring(start, posIni(4));
                        string CRZ = sRetorno.ToString().Substring(start, posIni(4));
                        string COO = sRetorno.ToString().Substring(start, posIni(6));
                        string GNF = sRetorno.ToString().Substring(start, posIni(6));
                        string CCF = sRetorno.ToString().Substring(start, posIni(6));
                        string GRG = sRetorno.ToString().Substring(start, posIni(6));
                        string CDC = sRetorno.ToString().Substring(start, posIni(6));
                        string numContNaoRes = sRetorno.ToString().Substring(start, posIni(4));
                        string numContCanc = sRetorno.ToString().Substring(start, posIni(4));
                        // descCanc covers [48,168), 120 characters that are later cut into thirty
                        // 4-character names for the non-fiscal totalizers. acrescCanc covers
                        // [168,288) and goes to PreencherListaDeContadorRelatorioGerencial.
                        string descCanc = sRetorno.ToString().Substring(start, posIni(120));
                        string acrescCanc = sRetorno.ToString().Substring(start, posIni(120));

                        string CDNR = sRetorno.ToString().Substring(start, posIni(4));
                        // Two 4-character fields at [292,300) are skipped and not used.
                        posIni(4);
                        posIni(4);
                        // VndBruta is the 18 characters at [300,318); further down it becomes
                        // VlrGrandeTotalAtual.
                        string VndBruta = sRetorno.ToString().Substring(start, posIni(18));
                        // VndBrutaSub is assembled from 224 characters plus six 14-character
                        // pieces, 308 characters in all at [318,626). It is passed with the 16 Cst
                        // entries to PreencheAliquotas.
                        string VndBrutaSub = sRetorno.ToString().Substring(start, posIni(224));
                        VndBrutaSub = VndBrutaSub + sRetorno.ToString().Substring(start, posIni(14));
                        VndBrutaSub = VndBrutaSub + sRetorno.ToString().Substring(start, posIni(14));
                        VndBrutaSub = VndBrutaSub + sRetorno.ToString().Substring(start, posIni(14));
                        VndBrutaSub = VndBrutaSub + sRetorno.ToString().Substring(start, posIni(14));
                        VndBrutaSub = VndBrutaSub + sRetorno.ToString().Substring(start, posIni(14));
                        VndBrutaSub = VndBrutaSub + sRetorno.ToString().Substring(start, posIni(14));
                        // Six 14-character amounts at [626,710): discount, increase and
                        // cancellation, each for the Isent and Issqn groups. They feed the Icms
                        // and Issqn fields of totDiario.
                        string DctoIsent = sRetorno.ToString().Substring(start, posIni(14));
                        string DctoIssqn = sRetorno.ToString().Substring(start, posIni(14));
                        string AcrIsent = sRetorno.ToString().Substring(start, posIni(14));
                        string AcrIssqn = sRetorno.ToString().Substring(start, posIni(14));
                        string CancIsent = sRetorno.ToString().Substring(start, posIni(14));
                        string CancIssqn = sRetorno.ToString().Substring(start, posIni(14));
                        // TNFSub is [710,1102), 392 = 28 × 14 characters, one accumulated value
                        // for each slot of vlrAcumuladoTotalizador.
                        string TNFSub = sRetorno.ToString().Substring(start, posIni(392));
                        // Skips two 14-character fields at [1102,1130).
                        posIni(14);
                        posIni(14);
                        // Three 14-character amounts at [1130,1172); each is converted to a
                        // decimal below by inserting a comma.
                        string CancDescNaoFiscal = sRetorno.ToString().Substring(start, posIni(14));
                        string CancAcrescNaoFiscal = sRetorno.ToString().Substring(start, posIni(14));
                        string CdcnaoFiscal = sRetorno.ToString().Substring(start, posIni(14));
                        // Cst is [1172,1236), sixteen 4-character entries. DtSis at [1236,1242) is
                        // the last field. A record shorter than 1242 characters after comma
                        // removal makes Substring throw ArgumentOutOfRangeException, which the
                        // catch turns into code 0 with error 2.
                        string Cst = sRetorno.ToString().Substring(start, posIni(64));
                        string DtSis = sRetorno.ToString().Substring(start, posIni(6));

                        StringBuilder sgtInicial = new StringBuilder(18);
                        StringBuilder sgtAtual = new StringBuilder(18);

                        // The status of this call is not checked. If sgtInicial comes back with
                        // fewer than 18 characters, Substring throws and the catch handles it.
                        // sgtAtual is never read, because the current grand total comes from
                        // VndBruta instead.
                        iStatus = BemaFi.Bematech_FI_InicioFimGTsMFD(sgtInicial, sgtAtual);
                        string vlrGrandeTotalInicial = sgtInicial.ToString().Substring(0, 18);

                        var info = new InformacaoIF();
                        // The new InformacaoIF above is replaced by the out value. The RetornoIF
                        // that LeInformacaoIF returns is not kept, so its failure does not reach
                        // the caller.
                        LeInformacaoIF(out info);

                        mapaResumo.Ecf = info;
                        // The 6-character date field from the record is converted through the
                        // ToDateTime extension.
                        mapaResumo.DataMovimentoDiaFiscal = DtSis.ToDateTime();

                        StringBuilder sStatus = new StringBuilder(4);
                        // The status of this call is not checked. The text passes through
                        // ToAlphaNumericString before ToInt32.
                        BemaFi.Bematech_FI_ReducoesRestantesMFD(sStatus);
                        int qtdReducoesRestantes = sStatus.ToString().ToAlphaNumericString().ToInt32();

                        // The mapping follows field position, not matching names: CRO takes
                        // contDeReducoes, CFD takes the field read into CDC, CFC takes
                        // numContCanc, CNC takes numContNaoRes, and CDC takes CDNR.
                        var contadores = new ContadoresIF
                        {
                            CRO = contDeReducoes.ToInt32(),
                            CRZ = CRZ.ToInt32(),
                            COO = COO.ToInt32(),
                            COOi = cooi,
                            GNF = GNF.ToInt32(),
                            CCF = CCF.ToInt32(),
                            GRG = GRG.ToInt32(),
                            CFD = CDC.ToInt32(),
                            CFC = numContCanc.ToInt32(),
                            CNC = numContNaoRes.ToInt32(),
                            CDC = CDNR.ToInt32(),
                            CRZ_Restante = qtdReducoesRestantes
                        };

                        // contadores is passed by ref so the helper can add the managerial-report
                        // counters to it. mapaResumo receives it only after that call.
                        PreencherListaDeContadorRelatorioGerencial(acrescCanc, ref contadores);
                        mapaResumo.Contadores = contadores;

                        // resposta is overwritten here. From this point the method returns the
                        // result of this call, yet the map is still filled afterwards whatever
                        // code it carries.
                        resposta = LeCadastroTotalizadoresNaoFiscais(out string[] tiposNaoFiscaisCadastrados);

                        // 120 characters / 4 = 30 names, which matches the array size exactly.
                        string[] nomeNaoFiscal = new string[30];
                        byte indice = 0;
                        for (int i = 0; i < descCanc.Length; i += 4)
                        {
                            nomeNaoFiscal[indice] = descCanc.Substring(i, 4);
                            indice++;
                        }

                        // 392 characters / 14 = 28 values, which matches the array size exactly.
                        string[] vlrAcumuladoTotalizador = new string[28];
                        indice = 0;
                        for (int i = 0; i < TNFSub.Length; i += 14)
                        {
                            vlrAcumuladoTotalizador[indice] = TNFSub.Substring(i, 14);
                            indice++;
                        }

                        // Insert places a comma before the last two digits, so "00000000012345"
                        // becomes "000000000123,45" before ToDecimal. The fields are 14
                        // characters, so Length - 2 is never negative.
                        decimal vlrDescNaoFiscal = CancDescNaoFiscal.Insert(CancDescNaoFiscal.Length - 2, ",").ToDecimal();
                        decimal vlrAcrNaoFiscal = CancAcrescNaoFiscal.Insert(CancAcrescNaoFiscal.Length - 2, ",").ToDecimal();
                        decimal vlrCancNaoFiscal = CdcnaoFiscal.Insert(CdcnaoFiscal.Length - 2, ",").ToDecimal();
                        // Combines the names, the accumulated values and the registered types from
                        // LeCadastroTotalizadoresNaoFiscais with the three non-fiscal amounts
                        // above.
                        var  totalizMesNaoFiscais = MontaListaTNFS(nomeNaoFiscal, vlrAcumuladoTotalizador, tiposNaoFiscaisCadastrados,
                                                   vlrDescNaoFiscal, vlrAcrNaoFiscal, vlrCancNaoFiscal);

                        var totNaoFiscaisIF = new TotalizadoresNaoFiscaisIF();

                        // The same converted result is assigned to both contadores.CON and
                        // mapaResumo.TotalizadoresNaoFiscais.
                        totNaoFiscaisIF = ConverteListaTotalizadoresNaoFiscais(totalizMesNaoFiscais);
                        contadores.CON = totNaoFiscaisIF;
                        mapaResumo.TotalizadoresNaoFiscais = totNaoFiscaisIF;


                        // Every amount goes through FormataDecimal. The initial grand total comes
                        // from the separate GT call, and the current grand total comes from the
                        // reduction record.
                        var totDiario = new TotalizadoresFiscaisIF
                        {
                            VlrGrandeTotalAtual = FormataDecimal(VndBruta),
                            VlrGrandeTotalInicial = FormataDecimal(vlrGrandeTotalInicial),
                            VlrDescontoIcms = FormataDecimal(DctoIsent),
                            VlrDescontoIssqn = FormataDecimal(DctoIssqn),
                            VlrCancelamentoIcms = FormataDecimal(CancIsent),
                            VlrCancelamentoIssqn = FormataDecimal(CancIssqn),
                            VlrAcrescimoIcms = FormataDecimal(AcrIsent),
                            VlrAcrescimoIssqn = FormataDecimal(AcrIssqn)
                        };

                        // Gross sales are derived from the two grand totals. This must come after
                        // the initializer, because it reads both properties from totDiario.
                        totDiario.VlrVendaBruta = CalculaVlrVendaBruta(totDiario.VlrGrandeTotalInicial, totDiario.VlrGrandeTotalAtual);

                        // These accumulators start at zero, and ObterValoresTotaisTotalizadores
                        // fills them through ref.
                        decimal vlrTotalDescIcmsAliquota = 0.00m, vlrTotalDescIssAliquota = 0.00m, vlrTotalIcmsTributado = 0.00m, vlrTotalIssqnTributado = 0.00m;

                        // 64 characters / 4 = 16 rate codes, which matches the array size exactly.
                        string[] listaAliquota = new string[16];
                        indice = 0;
                        for (int i = 0; i < Cst.Length; i += 4)
                        {
                            listaAliquota[indice] = Cst.Substring(i, 4);
                            indice++;
                        }

                        // auxAliq is computed once and feeds both the Aliquotas list and the
                        // totals below.
                        var auxAliq = PreencheAliquotas(listaAliquota, VndBrutaSub);

                        totDiario.Aliquotas = PreencheClasseAliquotasIF(auxAliq);
                        // The ref order is: ICMS discount total, ICMS taxed, ISS discount total,
                        // ISSQN taxed. Swapping two arguments changes which totDiario property
                        // receives which sum.
                        ObterValoresTotaisTotalizadores(auxAliq,
                                                        ref vlrTotalDescIcmsAliquota,
                                                        ref vlrTotalIcmsTributado,
                                                        ref vlrTotalDescIssAliquota,
                                                        ref vlrTotalIssqnTributado);

                        totDiario.VlrTotalIcms = vlrTotalDescIcmsAliquota;
                        totDiario.VlrTotalIssqn = vlrTotalDescIssAliquota;
                        totDiario.VlrIcmsTributado = vlrTotalIcmsTributado;
                        totDiario.VlrIssqnTributado = vlrTotalIssqnTributado;

                        // Runs last because it reads VlrTotalIssqn, which is set just above. The
                        // argument order is: gross, ICMS cancellation, ICMS discount, ISSQN
                        // cancellation, ISSQN total, ISSQN discount.
                        totDiario.VlrVendaLiquida = CalculaVlrVendaLiquida(totDiario.VlrVendaBruta, totDiario.VlrCancelamentoIcms,
                                                                           totDiario.VlrDescontoIcms, totDiario.VlrCancelamentoIssqn,
                                                                           totDiario.VlrTotalIssqn, totDiario.VlrDescontoIssqn);

                        mapaResumo.TotalizadoresFiscais = totDiario;
                    }
                }
                else
                {
                    // This branch covers only a failure of the first native call; a failure of the
                    // record call returns its TrataRetorno result unchanged. When errors exist and
                    // none has code 258, status 27 is queried. A result of 283 (DLL present and
                    // printer on) keeps the original answer, and any other status replaces it.
                    if (resposta.Erros.Count > 0 &&
                        !resposta.Erros.Exists(e => e.Codigo == 258))
                    {
                        RetornoIF resStatus = RetornaStatus(27);

                        if (resStatus.Retorno.Codigo != 283)
                        {
                            resposta = ConverteRetornoStatusEmRetornoPadrao(resStatus);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                // Retorno becomes 0 and the exception is added to the existing Erros. mapaResumo
                // keeps whatever had been filled before the throw.
                resposta.Retorno = RetornoIF.RetornaMensagem(0);
                resposta.Erros.Add(RetornoIF.RetornaMensagem(2, e));
            }

            return resposta;
        }

        /// <summary>
        /// Reads the grand total into an 18-character buffer passed by ref. vlrGrandeTotal stays 0
        /// unless TrataRetorno gives code 1.
        /// </summary>
        public RetornoIF LeValorGrandeTotal(out decimal vlrGrandeTotal)
        {
            vlrGrandeTotal = default(decimal);
            int iStatus = 0;
            var resp = new RetornoIF
            {
                Retorno = RetornoIF.RetornaMensagem(-1)
            };

            try
            {
                string PRead = new string(' ', 18);
                iStatus = BemaFi.Bematech_FI_GrandeTotal(ref PRead);
                TrataRetorno(iStatus, out resp);

                if (resp.Retorno.Codigo == 1)
                    vlrGrandeTotal = FormataDecimal(PRead);
            }
            catch (Exception ex)
            {
                resp.Retorno = RetornoIF.RetornaMensagem(0);
                resp.Erros.Add(RetornoIF.RetornaMensagem(2, ex));
            }

            return resp;
        }

        /// <summary>
        /// Checks for the DLL first through status 24, where 263 means found. If the DLL is
        /// missing, the converted status is returned and versaoDll stays nine spaces. If it is
        /// found, versaoDll is taken from the builder whatever TrataRetorno reports.
        /// </summary>
        public RetornoIF LeVersaoDll(out string versaoDll)
        {
            int iStatus = -1;
            versaoDll = new string(' ', 9);
            var retorno = new RetornoIF
            {
                Retorno = RetornoIF.RetornaMensagem(-1)
            };

            try
            {
                retorno = RetornaStatus(24);

                if (retorno.Retorno.Codigo == 263)
                {
                    StringBuilder sRetorno = new StringBuilder(9);
                    iStatus = BemaFi.Bematech_FI_VersaoDll(sRetorno);
                    TrataRetorno(iStatus, out retorno);
                    versaoDll = sRetorno.ToString();
                }
                else
                {
                    retorno = ConverteRetornoStatusEmRetornoPadrao(retorno);
                }
            }
            catch (Exception ex)
            {
                retorno.Retorno = RetornoIF.RetornaMensagem(0);
                retorno.Erros.Add(RetornoIF.RetornaMensagem(2, ex));
            }

            return retorno;
        }

        /// <summary>
        /// Reads the current receipt subtotal into a 14-character buffer. The out value stays 0
        /// unless the call succeeds.
        /// </summary>
        public RetornoIF LeVlrSubTotalCupomFiscal(out decimal vlrSubTotal)
        {
            vlrSubTotal = default(decimal);
            int iStatus = 0;
            var resp = new RetornoIF
            {
                Retorno = RetornoIF.RetornaMensagem(-1)
            };

            try
            {
                string Pvalor = new string(' ', 14);
                iStatus = BemaFi.Bematech_FI_SubTotal(ref Pvalor);
                TrataRetorno(iStatus, out resp);

                if (resp.Retorno.Codigo == 1)
                    vlrSubTotal = FormataDecimal(Pvalor);
            }
            catch (Exception ex)
            {
                resp.Retorno = RetornoIF.RetornaMensagem(0);
                resp.Erros.Add(RetornoIF.RetornaMensagem(2, ex));
            }

            return resp;
        }

        /// <summary>
        /// Reads the last item number into a 4-character buffer. numItem stays 0 unless the call
        /// succeeds.
        /// </summary>
        public RetornoIF LeNumUltimoItemCupomFiscal(out int numItem)
        {
            var retorno = new RetornoIF { Retorno = RetornoIF.RetornaMensagem(-1) };
            int iStatus = 0;
            numItem = 0;

            try
            {
                string Pvalor = new string(' ', 4);
                iStatus = BemaFi.Bematech_FI_UltimoItemVendido(ref Pvalor);
                TrataRetorno(iStatus, out retorno);

                if (retorno.Retorno.Codigo == 1)
                    numItem = Pvalor.ToInt32();
            }
            catch (Exception ex)
            {
                retorno.Retorno = RetornoIF.RetornaMensagem(0);
                retorno.Erros.Add(RetornoIF.RetornaMensagem(2, ex));
            }

            return retorno;
        }

        /// <summary>
        /// The builder has capacity 6, and the first five characters are passed through
        /// ToDecimal(2). Fewer than five characters makes Substring throw, which the catch reports
        /// as code 0 with error 2.
        /// </summary>
        public RetornoIF LePercMfdLivre(out decimal percMfdLivre)
        {
            percMfdLivre = default(decimal);
            int iStatus = 0;
            var resp = new RetornoIF
            {
                Retorno = RetornoIF.RetornaMensagem(-1)
            };

            try
            {
                StringBuilder PPerc = new StringBuilder(6);
                iStatus = BemaFi.Bematech_FI_PercentualLivreMFD(PPerc);
                TrataRetorno(iStatus, out resp);

                if (resp.Retorno.Codigo == 1)
                {
                    percMfdLivre = PPerc.ToString().Substring(0, 5).ToDecimal(2);
                }
            }
            catch (Exception ex)
            {
                resp.Retorno = RetornoIF.RetornaMensagem(0);
                resp.Erros.Add(RetornoIF.RetornaMensagem(2, ex));
            }

            return resp;
        }

        /// <summary>
        /// Unlike the readers above, num is parsed without checking the code from TrataRetorno. The
        /// buffer is converted even when the native call failed.
        /// </summary>
        public RetornoIF LeNumEcf(out int num)
        {
            var retorno = new RetornoIF { Retorno = RetornoIF.RetornaMensagem(-1) };
            int iStatus = 0;
            num = 0;

            try
            {
                string valor = new string(' ', 4);
                iStatus = BemaFi.Bematech_FI_NumeroCaixa(ref valor);
                TrataRetorno(iStatus, out retorno);
                num = valor.ToInt32();
            }
            catch (Exception ex)
            {
                retorno.Retorno = RetornoIF.RetornaMensagem(0);
                retorno.Erros.Add(RetornoIF.RetornaMensagem(2, ex));
            }

            return retorno;
        }

        /// <summary>
        /// coo is parsed before TrataRetorno runs, and its code is never checked. A failed call
        /// still sets coo from whatever the buffer holds.
        /// </summary>
        public RetornoIF LeCooAtual(out int coo)
        {
            coo = 0;
            var retorno = new RetornoIF { Retorno = RetornoIF.RetornaMensagem(-1) };
            int iStatus = 0;

            try
            {
                string valor = new string(' ', 6);
                iStatus = BemaFi.Bematech_FI_NumeroCupom(ref valor);
                coo = valor.ToInt32();
                TrataRetorno(iStatus, out retorno);
            }
            catch (Exception ex)
            {
                retorno.Retorno = RetornoIF.RetornaMensagem(0);
                retorno.Erros.Add(RetornoIF.RetornaMensagem(2, ex));
            }

            return retorno;
        }

        /// <summary>
        /// Maps a status code to its check. Several private checks call back into this method,
        /// which forms the chains 24 → 19 → 13 → 11. An unknown code gives Retorno 0 with error
        /// 277, and an exception gives Retorno 0 with error 2.
        /// </summary>
        public RetornoIF RetornaStatus(int codStatus)
        {
            var resposta = new RetornoIF();

            try
            {
                switch (codStatus)
                {
                    case 11:
                        resposta = RetornaStatusReducaoZ();
                        break;
                    case 12:
                        resposta = RetornaStatusReducaoZDiaFiscalAnterior();
                        break;
                    case 13:
                        resposta = RetornaStatusPapelPresente();
                        break;
                    case 14:
                        resposta = RetornaStatusGavetaAberta();
                        break;
                    case 19:
                        resposta = RetornaStatusEcfLigado();
                        break;
                    case 22:
                        resposta = RetornaStatusCupomFiscal();
                        break;
                    case 23:
                        resposta = RetornaStatusCupomNaoFiscal();
                        break;
                    case 24:
                        resposta = RetornaStatusDllFabricante();
                        break;
                    case 25:
                        resposta = RetornaStatusModoFiscal();
                        break;
                    case 26:
                        break;
                    case 27:
                        resposta = RetornaStatusLeitura();
                        break;
                    case 28:
                        resposta = RetornaStatusLeituraDoc();
                        break;
                    case 29:
                        resposta = RetornaStatusImpLeitura();
                        break;
                    case 30:
                        resposta = RetornaStatusImpDoc();
                        break;
                    case 33:
                        resposta = RetornaTipoDocumentoAtualECF();
                        break;
                    case 35:
                        resposta = RetornaStatusImpLeituraReduzido();
                        break;
                    case 36:
                        resposta = RetornaStatusReducaoZDia();
                        break;
                    default:
                        resposta.Retorno = RetornoIF.RetornaMensagem(0);
                        resposta.Erros.Add(RetornoIF.RetornaMensagem(277));
                        break;
                }
            }
            catch (Exception ex)
            {
                resposta.Retorno = RetornoIF.RetornaMensagem(0);
                resposta.Erros.Add(RetornoIF.RetornaMensagem(2, ex));
            }

            return resposta;
        }

        /// <summary>
        /// Looks for either DLL file in the process's current working directory, which can differ
        /// from the executable's folder; 263 means found and 247 means missing. It makes no BemaFi
        /// call, so it can run even when the library is absent.
        /// </summary>
        private RetornoIF RetornaStatusDllFabricante()
        {
            var resposta = new RetornoIF();

            string pathOficial = Directory.GetCurrentDirectory();
            bool retFileExists = File.Exists(pathOficial + "\\bemaFi32.dll") ||
                                 File.Exists(pathOficial + "\\bemaFi64.dll");

            if (retFileExists)
            {
                resposta.Retorno = RetornoIF.RetornaMensagem(263);
            }
            else
            {
                resposta.Retorno = RetornoIF.RetornaMensagem(247);
            }
            return resposta;
        }

        /// <summary>
        /// Returns 264 when the native check returns 1, otherwise 258. The code is placed in
        /// Retorno, not in Erros. The other checks treat 264 as the go-ahead.
        /// </summary>
        private RetornoIF RetornaStatusEcfLigado()
        {
            var resposta = new RetornoIF();
            try
            {
                int iStatus = BemaFi.Bematech_FI_VerificaImpressoraLigada();

                if (iStatus == 1)
                    resposta.Retorno = RetornoIF.RetornaMensagem(264);
                else
                    resposta.Retorno = RetornoIF.RetornaMensagem(258);
            }
            catch (Exception ex)
            {
                resposta.Retorno = RetornoIF.RetornaMensagem(0);
                resposta.Erros.Add(RetornoIF.RetornaMensagem(2, ex));
            }

            return resposta;
        }

        /// <summary>
        /// Reads a one-character mode: "1" gives 273 and anything else gives 274. When TrataRetorno
        /// does not give 1, its result is returned as is.
        /// </summary>
        private RetornoIF RetornaStatusModoFiscal()
        {
            var resposta = new RetornoIF();
            int iStatus = 0;

            try
            {
                string Modo = new string(' ', 1);
                iStatus = BemaFi.Bematech_FI_VerificaModoOperacao(ref Modo);
                TrataRetorno(iStatus, out resposta);
                if (resposta.Retorno.Codigo == 1)
                {
                    if (Modo == "1")
                        resposta.Retorno = RetornoIF.RetornaMensagem(273);
                    else
                        resposta.Retorno = RetornoIF.RetornaMensagem(274);
                }
            }
            catch (Exception ex)
            {
                resposta.Retorno = RetornoIF.RetornaMensagem(0);
                resposta.Erros.Add(RetornoIF.RetornaMensagem(2, ex));
            }
            return resposta;
        }

        /// <summary>
        /// Status 27: checks the DLL (24), then the printer (19). It returns 283 only when both
        /// pass; otherwise it returns the first failing step's result, which callers compare
        /// against 283.
        /// </summary>
        private RetornoIF RetornaStatusLeitura()
        {
            var retorno = RetornaStatus(24);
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
        /// Status 28: like 27, plus the reduction check (11), which must give 266. Only then is the
        /// result 284.
        /// </summary>
        private RetornoIF RetornaStatusLeituraDoc()
        {
            var retorno = RetornaStatus(24);
            if (retorno.Retorno.Codigo == 263)
            {
                retorno = RetornaStatus(19);
                if (retorno.Retorno.Codigo == 264)
                {
                    retorno = RetornaStatus(11);
                    if (retorno.Retorno.Codigo == 266)
                    {
                        retorno.Retorno = RetornoIF.RetornaMensagem(284);
                    }
                }
            }
            return retorno;
        }

        /// <summary>
        /// Status 29: after the DLL and printer checks, the paper check (13) must give 265 or 264.
        /// The paper check can return 264 because it starts from the printer-on result, and its
        /// low-paper path sets only Aviso, which leaves 264 in Retorno.
        /// </summary>
        private RetornoIF RetornaStatusImpLeitura()
        {
            var retorno = RetornaStatus(24);
            if (retorno.Retorno.Codigo == 263)
            {
                retorno = RetornaStatus(19);
                if (retorno.Retorno.Codigo == 264)
                {
                    retorno = RetornaStatus(13);
                    if (retorno.Retorno.Codigo == 265 || retorno.Retorno.Codigo == 264)
                    {
                        retorno.Retorno = RetornoIF.RetornaMensagem(285);
                    }
                }
            }
            return retorno;
        }

        /// <summary>
        /// Status 35: the same chain as 27 but with no paper or reduction step, and it gives 285.
        /// </summary>
        private RetornoIF RetornaStatusImpLeituraReduzido()
        {
            var retorno = RetornaStatus(24);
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
        /// Status 30: runs all four checks in order — 24 (263), 19 (264), 13 (265 or 264), 11 (266)
        /// — and gives 286. ImprimeLeituraX compares against this code.
        /// </summary>
        private RetornoIF RetornaStatusImpDoc()
        {
            var retorno = RetornaStatus(24);
            if (retorno.Retorno.Codigo == 263)
            {
                retorno = RetornaStatus(19);
                if (retorno.Retorno.Codigo == 264)
                {
                    retorno = RetornaStatus(13);
                    if (retorno.Retorno.Codigo == 265 || retorno.Retorno.Codigo == 264)
                    {
                        retorno = RetornaStatus(11);
                        if (retorno.Retorno.Codigo == 266)
                        {
                            retorno.Retorno = RetornoIF.RetornaMensagem(286);
                        }
                    }
                }
            }
            return retorno;
        }

        /// <summary>
        /// Opens the serial port (its status is discarded), seeds resposta with the printer-on
        /// result, then reads the printer return. Only estacao 6 is interpreted; any other value
        /// gives 0 with error 2, and a native failure goes through TrataRetorno.
        /// </summary>
        private RetornoIF RetornaStatusPapelPresente()
        {
            var resposta = new RetornoIF();

            int iStatus = 0;

            int estacao = 0;
            int valor = 0;
            int tipo = 0;

            string bin;
            int Sensivel = 0;

            try
            {
                iStatus = BemaFi.Bematech_FI_AbrePortaSerial();
                resposta = RetornaStatusEcfLigado();
                iStatus = BemaFi.Bematech_FI_RetornoImpressora(ref estacao, ref valor, ref tipo);

                if (iStatus == 1)
                {
                    if (estacao == 6)
                    {
                        // Takes the eighth character from the right of bin: "1" gives 262 and
                        // anything else gives 265. For example, bin "10000000" yields index 0,
                        // "1", so the result is 262. A bin of seven characters or fewer defers to
                        // the low-paper check.
                        bin = valor.ToBinary().ToString();
                        if (bin.Length > 7)
                        {
                            Sensivel = bin.Substring(bin.Length - 8, 1).ToInt16();

                            if (Sensivel == 1)
                                resposta.Retorno = RetornoIF.RetornaMensagem(262);
                            else
                                resposta.Retorno = RetornoIF.RetornaMensagem(265);
                        }
                        else
                        {
                            resposta = RetornaStatusPoucoPapel();
                        }
                    }
                    else
                    {
                        resposta.Retorno = RetornoIF.RetornaMensagem(0);
                        resposta.Erros.Add(RetornoIF.RetornaMensagem(2));
                    }
                }
                else
                {
                    TrataRetorno(iStatus, out resposta);
                }
            }
            catch (Exception ex)
            {
                resposta.Retorno = RetornoIF.RetornaMensagem(0);
                resposta.Erros.Add(RetornoIF.RetornaMensagem(2, ex));
            }

            return resposta;
        }

        /// <summary>
        /// Repeats the same native read as the paper check, but looks at the seventh character from
        /// the right of bin.
        /// </summary>
        private RetornoIF RetornaStatusPoucoPapel()
        {
            var resposta = new RetornoIF();

            int iStatus = 0;

            int estacao = 0;
            int valor = 0;
            int tipo = 0;

            string bin;
            int Sensivel = 0;

            try
            {
                iStatus = BemaFi.Bematech_FI_AbrePortaSerial();
                resposta = RetornaStatusEcfLigado();
                iStatus = BemaFi.Bematech_FI_RetornoImpressora(ref estacao, ref valor, ref tipo);

                if (iStatus == 1)
                {
                    if (estacao == 6)
                    {
                        bin = valor.ToBinary().ToString();
                        if (bin.Length > 6)
                        {
                            Sensivel = bin.Substring(bin.Length - 7, 1).ToInt16();

                            // A "1" sets only Aviso, so Retorno keeps the printer-on result (264
                            // or 258). For example, bin "1000000" has seven characters, index 0 is
                            // "1", and the warning is set.
                            if (Sensivel == 1)
                                resposta.Aviso = RetornaAviso(2);
                            else
                                resposta.Retorno = RetornoIF.RetornaMensagem(265);
                        }
                        else
                        {
                            resposta.Retorno = RetornoIF.RetornaMensagem(265);
                        }
                    }
                    else
                    {
                        resposta.Retorno = RetornoIF.RetornaMensagem(0);
                        resposta.Erros.Add(RetornoIF.RetornaMensagem(2));
                    }
                }
                else
                {
                    TrataRetorno(iStatus, out resposta);
                }

                // If errors exist and none has code 258, the printer-on check runs again. If it
                // does not return 264, that status replaces the answer.
                if (resposta.Erros.Count > 0 &&
                    !resposta.Erros.Exists(e => e.Codigo == 258))
                {
                    RetornoIF resStatus = RetornaStatusEcfLigado();

                    if (resStatus.Retorno.Codigo != 264)
                    {
                        resposta = ConverteRetornoStatusEmRetornoPadrao(resStatus);
                    }
                }
            }
            catch (Exception ex)
            {
                resposta.Retorno = RetornoIF.RetornaMensagem(0);
                resposta.Erros.Add(RetornoIF.RetornaMensagem(2, ex));
            }

            return resposta;
        }

        /// <summary>
        /// Reads a one-character flag: "1" gives 128 and anything else gives 266. The document and
        /// print chains require 266.
        /// </summary>
        private RetornoIF RetornaStatusReducaoZ()
        {
            var resposta = new RetornoIF();

            try
            {
                string Status = " ";
                int iStatus = BemaFi.Bematech_FI_VerificaZPendente(ref Status);

                if (iStatus == 1)
                {
                    if (Status == "1")
                        resposta.Retorno = RetornoIF.RetornaMensagem(128);
                    else
                        resposta.Retorno = RetornoIF.RetornaMensagem(266);
                }
                else
                {
                    TrataRetorno(iStatus, out resposta);
                }
            }
            catch (Exception ex)
            {
                resposta.Retorno = RetornoIF.RetornaMensagem(0);
                resposta.Erros.Add(RetornoIF.RetornaMensagem(2, ex));
            }
            return resposta;
        }

        /// <summary>
        /// The buffer length is that of the current culture's short date string. The returned text
        /// must equal today's short date string exactly to give 458; any other text gives 302,
        /// including the same date written in another format.
        /// </summary>
        private RetornoIF RetornaStatusReducaoZDia()
        {
            var resposta = new RetornoIF();

            try
            {
                string Data = new string(' ', DateTime.Now.ToShortDateString().Length);
                int iStatus = BemaFi.Bematech_FI_DataMovimentoUltimaReducaoMFD(ref Data);

                if (iStatus == 1)
                {
                    if (Data == DateTime.Now.ToShortDateString())
                        resposta.Retorno = RetornoIF.RetornaMensagem(458);
                    else
                        resposta.Retorno = RetornoIF.RetornaMensagem(302);
                }
                else
                {
                    TrataRetorno(iStatus, out resposta);
                }
            }
            catch (Exception ex)
            {
                resposta.Retorno = RetornoIF.RetornaMensagem(0);
                resposta.Erros.Add(RetornoIF.RetornaMensagem(2, ex));
            }

            return resposta;
        }

        /// <summary>
        /// Takes the second character from the right of bin: "1" gives 118, and anything else gives
        /// 122. For example, "10" gives 118 and "01" gives 122. A one-character bin gives 122.
        /// </summary>
        private RetornoIF RetornaStatusCupomFiscal()
        {
            var resposta = new RetornoIF();

            int iStatus = 0;

            int estacao = 0;
            int valor = 0;
            int tipo = 0;

            string bin;
            int CupomFiscalAberto = 0;

            try
            {
                iStatus = BemaFi.Bematech_FI_VerificaEstadoImpressora(ref estacao, ref valor, ref tipo);

                if (iStatus == 1)
                {
                    if (estacao == 6)
                    {
                        bin = valor.ToBinary().ToString();
                        if (bin.Length > 1)
                        {
                            CupomFiscalAberto = bin.Substring(bin.Length - 2, 1).ToInt16();
                            if (CupomFiscalAberto == 1)
                                resposta.Retorno = RetornoIF.RetornaMensagem(118);
                            else
                                resposta.Retorno = RetornoIF.RetornaMensagem(122);
                        }
                        else
                        {
                            resposta.Retorno = RetornoIF.RetornaMensagem(122);
                        }
                    }
                    else
                    {
                        resposta.Retorno = RetornoIF.RetornaMensagem(0);
                        resposta.Erros.Add(RetornoIF.RetornaMensagem(2));
                    }
                }
                else
                {
                    TrataRetorno(iStatus, out resposta);
                }
            }
            catch (Exception ex)
            {
                resposta.Retorno = RetornoIF.RetornaMensagem(0);
                resposta.Erros.Add(RetornoIF.RetornaMensagem(2, ex));
            }

            return resposta;
        }

        /// <summary>
        /// Reduces the document type to 119 or 123, and any code other than 119 becomes 123,
        /// including an error result. The Erros and Aviso from RetornaTipoDocumentoAtualECF are
        /// kept.
        /// </summary>
        private RetornoIF RetornaStatusCupomNaoFiscal()
        {
            var resposta = new RetornoIF();

            resposta = RetornaTipoDocumentoAtualECF();

            if (resposta.Retorno.Codigo != 119)
            {
                resposta.Retorno = RetornoIF.RetornaMensagem(123);
            }
            else
            {
                resposta.Retorno = RetornoIF.RetornaMensagem(119);
            }

            return resposta;
        }

        /// <summary>
        /// Retorno is set from the drawer flag after TrataRetorno, even when the native call
        /// failed: 0 gives 307 and any other value gives 306. Anything TrataRetorno placed in Erros
        /// stays.
        /// </summary>
        private RetornoIF RetornaStatusGavetaAberta()
        {
            int iStatus = 0;
            var resposta = new RetornoIF();
            try
            {
                int aberta = 0;
                iStatus = BemaFi.Bematech_FI_VerificaEstadoGaveta(out aberta);
                TrataRetorno(iStatus, out resposta);
                if (aberta == 0)
                {
                    resposta.Retorno = RetornoIF.RetornaMensagem(307);
                }
                else
                {
                    resposta.Retorno = RetornoIF.RetornaMensagem(306);
                }
            }
            catch (Exception ex)
            {
                resposta.Retorno = RetornoIF.RetornaMensagem(0);
                resposta.Erros.Add(RetornoIF.RetornaMensagem(2, ex));
            }
            return resposta;
        }

        /// <summary>
        /// Uses the same native call as status 11 but different codes: "1" gives 304 and anything
        /// else gives 305.
        /// </summary>
        private RetornoIF RetornaStatusReducaoZDiaFiscalAnterior()
        {
            var resposta = new RetornoIF();

            try
            {
                string Status = " ";
                int iStatus = BemaFi.Bematech_FI_VerificaZPendente(ref Status);

                if (iStatus == 1)
                {
                    if (Status == "1")
                        resposta.Retorno = RetornoIF.RetornaMensagem(304);
                    else
                        resposta.Retorno = RetornoIF.RetornaMensagem(305);
                }
                else
                {
                    TrataRetorno(iStatus, out resposta);
                }
            }
            catch (Exception ex)
            {
                resposta.Retorno = RetornoIF.RetornaMensagem(0);
                resposta.Erros.Add(RetornoIF.RetornaMensagem(2, ex));
            }

            return resposta;
        }

        /// <summary>
        /// Reads an extended status integer and subtracts 128 once when it is 128 or more, so 136
        /// becomes 8, which gives 118. The value is computed before iStatus is checked, but it is
        /// used only when iStatus is 1.
        /// </summary>
        private RetornoIF RetornaTipoDocumentoAtualECF()
        {
            int iStatus;
            var resposta = new RetornoIF();
            try
            {
                int sStatus = 0;
                iStatus = BemaFi.Bematech_FI_StatusEstendidoMFD(ref sStatus);
                int digitoMaior = sStatus.ToString().ToInt32();
                if (digitoMaior >= 128)
                {
                    digitoMaior -= 128;
                }

                if (iStatus == 1)
                {

                    // 48 is tested first because it also falls inside 33..63. The value 32 matches
                    // no range and ends in the else branch as 322. So does anything 64 or above
                    // after the subtraction, for example 300 → 172.
                    if (digitoMaior == 48)
                    {
                        resposta.Retorno = RetornoIF.RetornaMensagem(322);
                    }
                    else if (digitoMaior < 64 && digitoMaior > 32)
                    {
                        resposta.Retorno = RetornoIF.RetornaMensagem(119);
                    }
                    else if (digitoMaior >= 16 && digitoMaior < 32)
                    {
                        resposta.Retorno = RetornoIF.RetornaMensagem(322);
                    }
                    else if (digitoMaior >= 8 && digitoMaior < 16)
                    {
                        resposta.Retorno = RetornoIF.RetornaMensagem(118);
                    }
                    else if (digitoMaior >= 4 && digitoMaior < 8)
                    {
                        resposta.Retorno = RetornoIF.RetornaMensagem(121);
                    }
                    else if (digitoMaior >= 2 && digitoMaior < 4)
                    {
                        resposta.Retorno = RetornoIF.RetornaMensagem(120);
                    }
                    else if (digitoMaior >= 1 && digitoMaior < 2)
                    {
                        resposta.Retorno = RetornoIF.RetornaMensagem(119);
                    }
                    else if (digitoMaior == 0)
                    {
                        // Zero defers to the fiscal-receipt bit check, which gives 118 or 122.
                        resposta = RetornaStatusCupomFiscal();
                    }
                    else
                    {
                        resposta.Retorno = RetornoIF.RetornaMensagem(322);
                    }
                }
                else
                {
                    TrataRetorno(iStatus, out resposta);
                }

                // If errors exist and none has code 258, the printer-on check runs again. Any
                // result other than 264 replaces the answer.
                if (resposta.Erros.Count > 0 &&
                    !resposta.Erros.Exists(e => e.Codigo == 258))
                {
                    RetornoIF resStatus = RetornaStatusEcfLigado();

                    if (resStatus.Retorno.Codigo != 264)
                    {
                        resposta = ConverteRetornoStatusEmRetornoPadrao(resStatus);
                    }
                }
            }
            catch (Exception ex)
            {
                resposta.Retorno = RetornoIF.RetornaMensagem(0);
                resposta.Erros.Add(RetornoIF.RetornaMensagem(2, ex));
            }

            return resposta;
        }

        /// <summary>
        /// Checks paper first. A result of 262 is converted and returned, and nothing is printed.
        /// Any other result, including 265, 264 or an error, goes on to LeituraX.
        /// </summary>
        public RetornoIF ImprimeLeituraX()
        {
            var resposta = new RetornoIF { Retorno = RetornoIF.RetornaMensagem(-1) };

            try
            {
                resposta = RetornaStatusPapelPresente();
                if (resposta.Retorno.Codigo != 262)
                {
                    int iStatus = BemaFi.Bematech_FI_LeituraX();
                    TrataRetorno(iStatus, out resposta);

                    // If printing reports errors and none has code 258, status 30 is queried.
                    // Unless it gives 286, that status replaces the print result.
                    if (resposta.Erros.Count > 0 &&
                        !resposta.Erros.Exists(e => e.Codigo == 258))
                    {
                        RetornoIF resStatus = RetornaStatus(30);

                        if (resStatus.Retorno.Codigo != 286)
                        {
                            resposta = ConverteRetornoStatusEmRetornoPadrao(resStatus);
                        }
                    }
                }
                else
                {
                    resposta = ConverteRetornoStatusEmRetornoPadrao(resposta);
                }
            }
            catch (Exception ex)
            {
                resposta.Retorno = RetornoIF.RetornaMensagem(0);
                resposta.Erros.Add(RetornoIF.RetornaMensagem(2, ex));
            }

            return resposta;
        }
    }
}
