/*
 * Reads data from a Bematech fiscal printer through BemaFi native calls, reports device status,
 * and prints X and fiscal-memory readings; each public method returns a RetornoIF. Most methods
 * preset the result to message -1 and call one BemaFi function with a pre-sized string or
 * StringBuilder. They pass its integer code to TrataRetorno and read the buffer only when the
 * resulting Codigo is 1. RetornaStatus dispatches status codes to private probes, and the
 * composite probes chain those dispatches. Several methods replace a failed result with a
 * converted status, and each catch turns an exception into a Critico result carrying an Erro
 * entry.
 */
using Draberix.Automacao.ECF.EnumeradoresIF;
using Draberix.Framework.Core;

using System;
using System.Collections.Generic;
using System.Text;
using System.IO;

namespace Draberix.Automacao.ECF.Bematech
{
    public partial class BemaECF2100 : BemaECF, IECF
    {
        #region Métodos de leitura

        /// <summary>
        /// Builds a MapaResumoIF for the last Z reduction. It first checks the device by reading
        /// the non-fiscal totalizers, then reads the fixed-width last-reduction record and slices
        /// it into counters and totals. It adds the grand-total start value, the ECF information
        /// and the reductions left, then fills counters, non-fiscal and fiscal totalizers. The
        /// caller supplies cooi, which is copied into COOi rather than read from the device.
        /// mapaResumo is always a new instance; its fields are set only after both reads give
        /// Codigo 1.
        /// </summary>
        public RetornoIF LeDadosUltimaRZ(int cooi, out MapaResumoIF mapaResumo)
        {
            mapaResumo = new MapaResumoIF();
            RetornoIF retorno = new RetornoIF();
            // Default message -1; each TrataRetorno call below replaces the whole object through
            // its out parameter.
            retorno.Retorno = RetornoIF.RetornaMensagem(-1);

            try
            {
                // Pre-filled to 179 spaces because the native call writes into the string passed
                // by ref; its result code gates the whole read below.
                string totalizadoresNaoFiscais = (new string(' ', 179));
                int Ret = BemaFi.Bematech_FI_VerificaTotalizadoresNaoFiscais(ref totalizadoresNaoFiscais);

                TrataRetorno(Ret, out retorno);

                // Codigo 1 is the success code used throughout this file; any other value goes to
                // the else branch at the bottom, which may replace the error with the reading
                // status.
                if (retorno.Retorno.Codigo == 1)
                {
                    // Capacity 1278 holds the record; after commas are stripped, the last field
                    // read ends at offset 1242.
                    StringBuilder buffer = new StringBuilder(1278);

                    //Le os dados da última redução Z.
                    Ret = BemaFi.Bematech_FI_DadosUltimaReducaoMFD(buffer);

                    // A failure here leaves retorno as TrataRetorno set it; the status fallback at
                    // the bottom belongs to the outer if, so it is not tried for this call.
                    TrataRetorno(Ret, out retorno);

                    if (retorno.Retorno.Codigo == 1)
                    {
                        #region Trata retorno

                        #region Contadores

                        int start = 0;
                        // start is the read cursor, and tamanho(n) advances it by n and returns n.
                        // In Substring(start, tamanho(n)), C# evaluates start before calling
                        // tamanho, so each field is read at the old cursor and the cursor then
                        // moves past it. Example: after tamanho(2), start is 2, so CRO is chars
                        // 2–5 and start becomes 6.
                        Func<int, int> tamanho = (s) =>
                        {
                            start += s;
                            return s;
                        };

                        // Commas are removed before slicing, so every offset below counts
                        // positions in the comma-free text; reading before this step would shift
                        // all fields.
                        buffer = buffer.Replace(",", "");

                        // Skips the first two characters; nothing is read from them.
                        tamanho(2);

                        // Offsets in the stripped text are CRO 2–5, CRZ 6–9, COO 10–15, GNF 16–21,
                        // CCF 22–27, GRG 28–33, CFD 34–39, CNC 40–43 and CFC 44–47. A buffer
                        // shorter than a field's end makes Substring throw
                        // ArgumentOutOfRangeException, which the catch reports as Critico.
                        string CRO = buffer.ToString().Substring(start, tamanho(4));
                        string CRZ = buffer.ToString().Substring(start, tamanho(4));
                        string COO = buffer.ToString().Substring(start, tamanho(6));
                        string GNF = buffer.ToString().Substring(start, tamanho(6));
                        string CCF = buffer.ToString().Substring(start, tamanho(6));
                        string GRG = buffer.ToString().Substring(start, tamanho(6));
                        string CFD = buffer.ToString().Substring(start, tamanho(6));
                        string CNC = buffer.ToString().Substring(start, tamanho(4));
                        string CFC = buffer.ToString().Substring(start, tamanho(4));
                        // CON spans 48–167 and descNF 168–287, 120 characters each. CON is later
                        // cut into 30 four-character counters, and descNF is passed to
                        // PreencherListaDeContadorRelatorioGerencial.
                        string CON = buffer.ToString().Substring(start, tamanho(120));
                        string descNF = buffer.ToString().Substring(start, tamanho(120));
                        // CDC occupies 288–291.
                        string CDC = buffer.ToString().Substring(start, tamanho(4));

                        // Two 4-character fields at 292–299 are skipped.
                        tamanho(4);
                        tamanho(4);

                        // 18 characters at 300–317, later formatted into VlrGrandeTotalAtual.
                        string VendaBruta = buffer.ToString().Substring(start, tamanho(18));

                        // Aliquotas joins a 224-character block (318–541) with six 14-character
                        // fields (542–625), 308 characters in all, and is passed whole to
                        // PreencheAliquotas.
                        string Aliquotas = buffer.ToString().Substring(start, tamanho(224));
                        Aliquotas += buffer.ToString().Substring(start, tamanho(14));
                        Aliquotas += buffer.ToString().Substring(start, tamanho(14));
                        Aliquotas += buffer.ToString().Substring(start, tamanho(14));
                        Aliquotas += buffer.ToString().Substring(start, tamanho(14));
                        Aliquotas += buffer.ToString().Substring(start, tamanho(14));
                        Aliquotas += buffer.ToString().Substring(start, tamanho(14));

                        // Discount, surcharge and cancellation values follow in ICMS/ISS pairs of
                        // 14 characters each, from 626 to 709.
                        string descIcms = buffer.ToString().Substring(start, tamanho(14));
                        string descISSQN = buffer.ToString().Substring(start, tamanho(14));

                        string AcresIcms = buffer.ToString().Substring(start, tamanho(14));
                        string AcresIss = buffer.ToString().Substring(start, tamanho(14));

                        string CancIcms = buffer.ToString().Substring(start, tamanho(14));
                        string CancIss = buffer.ToString().Substring(start, tamanho(14));

                        // somaAliquotas spans 710–1101; 392 divides into exactly 28 blocks of 14,
                        // matching the somatoriaNF array.
                        string somaAliquotas = buffer.ToString().Substring(start, tamanho(392));

                        // Two 14-character fields at 1102–1129 are skipped.
                        tamanho(14);
                        tamanho(14);

                        // totalIcms is 1130–1143, totalIss 1144–1157 and tributadoIcms 1158–1171;
                        // the first and third are later read with two implied decimals.
                        string totalIcms = buffer.ToString().Substring(start, tamanho(14));
                        string totalIss = buffer.ToString().Substring(start, tamanho(14));
                        string tributadoIcms = buffer.ToString().Substring(start, tamanho(14));
                        // This field is 64 characters (1172–1235), not 14, and is cut into 16
                        // four-character blocks for aliq below.
                        string tributadoIss = buffer.ToString().Substring(start, tamanho(64));

                        // Six characters at 1236–1241, converted by ToDateTime into
                        // DataMovimentoDiaFiscal.
                        string dataMovimento = buffer.ToString().Substring(start, tamanho(6));

                        // buffer is replaced with an 18-capacity builder for the grand-total call;
                        // every record field has already been copied out into strings.
                        buffer = new StringBuilder(18);
                        StringBuilder bufferInicio = new StringBuilder(18);

                        Ret = BemaFi.Bematech_FI_InicioFimGTsMFD(buffer, bufferInicio);
                        // GTINICIAL is the first 18 characters of the first buffer; a shorter
                        // reply makes Substring throw, ending in the catch.
                        string GTINICIAL = buffer.ToString().Substring(0, 18);


                        InformacaoIF ecf;
                        // Fills the ECF identification through the out parameter, which is then
                        // stored on the map.
                        LeInformacaoIF(out ecf);
                        mapaResumo.Ecf = ecf;

                        mapaResumo.DataMovimentoDiaFiscal = dataMovimento.ToDateTime();




                        // Capacity-4 builder for the remaining-reductions count; the reply goes
                        // through ToAlphaNumericString before ToInt32.
                        StringBuilder buffer2 = new StringBuilder(4);
                        BemaFi.Bematech_FI_ReducoesRestantesMFD(buffer2);
                        int reducoesrestantes = buffer2.ToString().ToAlphaNumericString().ToInt32();

                        // Counters parsed from the record; COOi comes from the caller's cooi and
                        // CRZ_Restante from the separate reductions-remaining call.
                        ContadoresIF contadores = new ContadoresIF
                        {                            
                            CRO = CRO.ToInt32(),
                            CRZ = CRZ.ToInt32(),
                            COO = COO.ToInt32(),
                            COOi = cooi,
                            GNF = GNF.ToInt32(),
                            CCF = CCF.ToInt32(),
                            GRG = GRG.ToInt32(),
                            CFD = CFD.ToInt32(),
                            CFC = CFC.ToInt32(),
                            CNC = CNC.ToInt32(),
                            CDC = CDC.ToInt32(),
                            CRZ_Restante = reducoesrestantes
                        };

                       

                        // Receives contadores by ref along with the 120-character descNF field,
                        // before contadores is stored on the map.
                        PreencherListaDeContadorRelatorioGerencial(descNF, ref contadores);
                        mapaResumo.Contadores = contadores;
                        #endregion

                        #region Totalizadores

                        #region Não Fiscais

                        totalizadoresNaoFiscais += "descnaofiscal  acrenaofiscal  cancnaofiscal  ";

                        string somatoriasNF = somaAliquotas + totalIcms + tributadoIcms + totalIss;

                        string[] nomesNaoFiscais;
                        // retorno is overwritten by the result of reading the non-fiscal totalizer
                        // names. From here on, that call's outcome, not the record read, is what
                        // the method returns unless an exception occurs.
                        retorno = LeCadastroTotalizadoresNaoFiscais(out nomesNaoFiscais);

                        // CON is 120 characters, so stepping by 4 yields exactly 30 counters,
                        // filling indices 0–29.
                        string[] contadoresNaoFiscais = new string[30];
                        int i = 0;
                        for (int j = 0; j < CON.Length; j += 4)
                        {
                            contadoresNaoFiscais[i] = CON.Substring(j, 4);
                            i++;
                        }

                        // 392 / 14 = 28, so the loop fills somatoriaNF[0..27] exactly.
                        string[] somatoriaNF = new string[28];
                        int k = 0;
                        for (int l = 0; l < somaAliquotas.Length; l += 14)
                        {
                            somatoriaNF[k] = somaAliquotas.Substring(l, 14);
                            k++;
                        }

                        // A comma is inserted before the last two digits so the value carries two
                        // decimals; a 14-digit field 00000000012345 becomes 000000000123,45 before
                        // ToDecimal.
                        decimal percNP = totalIcms.Insert(totalIcms.Length - 2, ",").ToDecimal();
                        decimal percNS = totalIss.Insert(totalIss.Length - 2, ",").ToDecimal();
                        decimal percCNF = tributadoIcms.Insert(tributadoIcms.Length - 2, ",").ToDecimal();


                        // Combines the 30 counters, 28 sums, the names read above and the three
                        // parsed values into the non-fiscal totalizer list.
                        List<TotalizadorNaoFiscalIF> tnfs = MontaListaTNFS(contadoresNaoFiscais, somatoriaNF, nomesNaoFiscais, percNP, percNS, percCNF);

                        TotalizadoresNaoFiscaisIF listaTotNaoFiscais = new TotalizadoresNaoFiscaisIF();

                        // Replaces the instance created just above; the same converted object is
                        // then put on both the counters and the map.
                        listaTotNaoFiscais = ConverteListaTotalizadoresNaoFiscais(tnfs);

                        contadores.CON = listaTotNaoFiscais;
                        mapaResumo.TotalizadoresNaoFiscais = listaTotNaoFiscais;
                        

                        #endregion

                        #region Fiscais

                        // Raw fields are converted through FormataDecimal; the grand-total start
                        // comes from the separate GT call and the current value from the record.
                        TotalizadoresFiscaisIF fiscais = new TotalizadoresFiscaisIF
                        {

                            VlrGrandeTotalAtual = FormataDecimal(VendaBruta),
                            VlrGrandeTotalInicial = FormataDecimal(GTINICIAL),
                            VlrDescontoIcms = FormataDecimal(descIcms),
                            VlrDescontoIssqn = FormataDecimal(descISSQN),
                            VlrCancelamentoIcms = FormataDecimal(CancIcms),
                            VlrCancelamentoIssqn = FormataDecimal(CancIss),
                            VlrAcrescimoIcms = FormataDecimal(AcresIcms),
                            VlrAcrescimoIssqn = FormataDecimal(AcresIss)
                        };

                        // VlrVendaBruta is derived from the initial and current grand totals, so
                        // both must be set before this call.
                        fiscais.VlrVendaBruta = CalculaVlrVendaBruta(fiscais.VlrGrandeTotalInicial, fiscais.VlrGrandeTotalAtual);

                        // Accumulators passed by ref to ObterValoresTotaisTotalizadores, starting
                        // at zero.
                        decimal totalizadorAliquotaICMS = 0.00m;
                        decimal totalizadorAliquotaISSQN = 0.00m;
                        decimal totalizadorIcmsTributado = 0.00m;
                        decimal totalizadorIssqnTributado = 0.00m;

                        string somaAliquotasICMS_ISS = Aliquotas + CON;

                        string[] aliq = new string[16];
                        int a = 0;
                        // tributadoIss is 64 characters, giving 16 four-character entries for
                        // aliq[0..15].
                        for (int h = 0; h < tributadoIss.Length; h += 4)
                        {
                            aliq[a] = tributadoIss.Substring(h, 4);
                            a++;
                        }

                        AliquotasIF TotalizadorAliq = new AliquotasIF();

                        // Pairs the 16 four-character entries with the 308-character Aliquotas
                        // block; the resulting key/value list feeds both the AliquotasIF
                        // conversion and the totals below.
                        List<KeyPair<string, decimal>> aliquotasFinal = PreencheAliquotas(aliq, Aliquotas);

                        fiscais.Aliquotas = PreencheClasseAliquotasIF(aliquotasFinal);

                        // Fills the four accumulators by ref; their values then become the fiscais
                        // totals assigned next.
                        ObterValoresTotaisTotalizadores(aliquotasFinal, ref totalizadorAliquotaICMS, ref totalizadorIcmsTributado, ref totalizadorAliquotaISSQN, ref totalizadorIssqnTributado);

                        fiscais.VlrTotalIcms = totalizadorAliquotaICMS;
                        fiscais.VlrTotalIssqn = totalizadorAliquotaISSQN;
                        fiscais.VlrIcmsTributado = totalizadorIcmsTributado;
                        fiscais.VlrIssqnTributado = totalizadorIssqnTributado;

                        // Computed last because it needs VlrVendaBruta and VlrTotalIssqn, both set
                        // above.
                        fiscais.VlrVendaLiquida = CalculaVlrVendaLiquida(fiscais.VlrVendaBruta, fiscais.VlrCancelamentoIcms, fiscais.VlrDescontoIcms,
                        fiscais.VlrCancelamentoIssqn, fiscais.VlrTotalIssqn, fiscais.VlrDescontoIssqn);


                        mapaResumo.TotalizadoresFiscais = fiscais;
                        #endregion

                        #endregion
                        #endregion
                    }
                }
                else
                {
                    // Reached only when the first native call fails. If it produced errors and
                    // none is RetornoBaixoNivel, the reading status is queried. Unless that status
                    // reports EsperaDados (DLL present and ECF on), the converted status replaces
                    // the original error.
                    if (retorno.Erros.Count > 0 && (!retorno.Erros.Exists(e => e.Codigo == (int)ErrosIF.RetornoBaixoNivel)))
                    {
                        RetornoIF statusRetornoECF = RetornaStatus((int)TipoStatusIF.StaTSLeitura);
                        if (statusRetornoECF.Retorno.Codigo != (int)RetornosIF.EsperaDados)
                        {
                            retorno = ConverteRetornoStatusEmRetornoPadrao(statusRetornoECF);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception, including a Substring out of range from a short reply, replaces
                // the result code with Critico and adds the exception as an Erro entry on the
                // existing object.
                retorno.Retorno = RetornoIF.RetornaMensagem((int)TipoErrosIF.Critico);
                retorno.Erros.Add(RetornoIF.RetornaMensagem((int)TipoErrosIF.Erro, ex));
            }
            return retorno;
        }
        /// <summary>
        /// Lê o valor do grande total.
        /// </summary>
        /// <param name="vlrGrandeTotal"></param>
        /// <returns></returns>
        public RetornoIF LeValorGrandeTotal(out decimal vlrGrandeTotal)
        {
            vlrGrandeTotal = 0.00m;
            int Retorno = 0;
            RetornoIF retorno = new RetornoIF();
            retorno.Retorno = RetornoIF.RetornaMensagem(-1);

            try
            {
                // 18 spaces give the native call room to write the grand total through the ref
                // string; vlrGrandeTotal stays 0 unless Codigo is 1.
                String Buffer = new String(' ', 18);

                Retorno = BemaFi.Bematech_FI_GrandeTotal(ref Buffer);

                TrataRetorno(Retorno, out retorno);

                if (retorno.Retorno.Codigo == 1)
                {
                    vlrGrandeTotal = FormataDecimal(Buffer);
                }
            }
            catch (Exception ex)
            {
                retorno.Retorno = RetornoIF.RetornaMensagem((int)TipoErrosIF.Critico);
                retorno.Erros.Add(RetornoIF.RetornaMensagem((int)TipoErrosIF.Erro, ex));
            }

            return retorno;
        }
        /// <summary>
        /// Lê a versão da dll do fabricante.
        /// </summary>
        /// <param name="versaoDll"></param>
        /// <returns></returns>
        public RetornoIF LeVersaoDll(out string versaoDll)
        {
            int Retorno = -1;
            // Preset to nine spaces so the out value is a non-null string even when the DLL check
            // fails or an exception occurs.
            versaoDll = new String(' ', 9);
            RetornoIF retorno = new RetornoIF();
            retorno.Retorno = RetornoIF.RetornaMensagem(-1);

            try
            {
                // The DLL file check runs first; on anything other than DllFabricanteOk, the
                // status is converted and no native call is made.
                retorno = RetornaStatus((int)TipoStatusIF.StaDllFabricante);
                if (retorno.Retorno.Codigo == (int)RetornosIF.DllFabricanteOk)
                {
                    StringBuilder Buffer = new StringBuilder(9);

                    Retorno = BemaFi.Bematech_FI_VersaoDll(Buffer);

                    TrataRetorno(Retorno, out retorno);

                    // The version text is copied from the buffer whatever TrataRetorno reported.
                    versaoDll = Buffer.ToString();
                }
                else
                {
                    retorno = ConverteRetornoStatusEmRetornoPadrao(retorno);
                }
            }
            catch (Exception ex)
            {
                retorno.Retorno = RetornoIF.RetornaMensagem((int)TipoErrosIF.Critico);
                retorno.Erros.Add(RetornoIF.RetornaMensagem((int)TipoErrosIF.Erro, ex));
            }

            return retorno;
        }
        /// <summary>
        /// Lê o subtotal do cupom fiscal corrente.
        /// </summary>
        /// <param name="vlrSubTotal"></param>
        /// <returns></returns>
        public RetornoIF LeVlrSubTotalCupomFiscal(out decimal vlrSubTotal)
        {
            vlrSubTotal = 0.00m;
            int Retorno = 0;
            RetornoIF retorno = new RetornoIF();
            retorno.Retorno = RetornoIF.RetornaMensagem(-1);

            try
            {
                // 14-space buffer for the subtotal; vlrSubTotal stays 0 unless Codigo is 1.
                String Buffer = new String(' ', 14);

                Retorno = BemaFi.Bematech_FI_SubTotal(ref Buffer);

                TrataRetorno(Retorno, out retorno);

                if (retorno.Retorno.Codigo == 1)
                {
                    vlrSubTotal = FormataDecimal(Buffer);
                }
            }
            catch (Exception ex)
            {
                retorno.Retorno = RetornoIF.RetornaMensagem((int)TipoErrosIF.Critico);
                retorno.Erros.Add(RetornoIF.RetornaMensagem((int)TipoErrosIF.Erro, ex));
            }

            return retorno;
        }
        /// <summary>
        /// Lê o número do último item do cupom fiscal corrente.
        /// </summary>
        /// <param name="numItem"></param>
        /// <returns></returns>
        public RetornoIF LeNumUltimoItemCupomFiscal(out int numItem)
        {
            RetornoIF retorno = new RetornoIF();
            retorno.Retorno = RetornoIF.RetornaMensagem(-1);
            int retECF = 0;
            numItem = 0;

            try
            {
                // Four characters for the item number; numItem stays 0 unless Codigo is 1.
                String Buffer = new String(' ', 4);

                retECF = BemaFi.Bematech_FI_UltimoItemVendido(ref Buffer);

                TrataRetorno(retECF, out retorno);

                if (retorno.Retorno.Codigo == 1)
                {
                    numItem = Buffer.ToInt32();
                }
            }
            catch (Exception ex)
            {
                retorno.Retorno = RetornoIF.RetornaMensagem((int)TipoErrosIF.Critico);
                retorno.Erros.Add(RetornoIF.RetornaMensagem((int)TipoErrosIF.Erro, ex));
            }

            return retorno;
        }
        /// <summary>
        /// Lê o percentual livre MFD.
        /// </summary>
        /// <param name="percMfdLivre"></param>
        /// <returns></returns>
        public RetornoIF LePercMfdLivre(out decimal percMfdLivre)
        {
            percMfdLivre = 0.00m;
            int Retorno = 0;
            RetornoIF retorno = new RetornoIF();
            retorno.Retorno = RetornoIF.RetornaMensagem(-1);

            try
            {
                // Capacity 6, but only the first five characters are parsed, with 2 passed to
                // ToDecimal; percMfdLivre stays 0 on failure.
                StringBuilder Buffer = new StringBuilder(6);

                Retorno = BemaFi.Bematech_FI_PercentualLivreMFD(Buffer);

                TrataRetorno(Retorno, out retorno);

                if (retorno.Retorno.Codigo == 1)
                {
                    percMfdLivre = Buffer.ToString().Substring(0, 5).ToDecimal(2);
                }
            }
            catch (Exception ex)
            {
                retorno.Retorno = RetornoIF.RetornaMensagem((int)TipoErrosIF.Critico);
                retorno.Erros.Add(RetornoIF.RetornaMensagem((int)TipoErrosIF.Erro, ex));
            }

            return retorno;
        }
        /// <summary>
        /// Retorna o numero do ECF
        /// </summary>
        /// <param name="num"></param>
        /// <returns></returns>
        public RetornoIF LeNumEcf(out int num)
        {
            RetornoIF retIF = new RetornoIF { Retorno = RetornoIF.RetornaMensagem(-1) };
            int retorno = 0;
            num = 0;

            try
            {
                string numECF = new String(' ', 4);

                retorno = BemaFi.Bematech_FI_NumeroCaixa(ref numECF);

                TrataRetorno(retorno, out retIF);

                // num is parsed whatever TrataRetorno reported, so callers must check retIF before
                // trusting it.
                num = numECF.ToInt32();
            }
            catch (Exception ex)
            {
                retIF.Retorno = RetornoIF.RetornaMensagem((int)TipoErrosIF.Critico);
                retIF.Erros.Add(RetornoIF.RetornaMensagem((int)TipoErrosIF.Erro, ex));
            }

            return retIF;
        }
        /// <summary>
        /// Retorna o número do COO atual
        /// </summary>
        /// <param name="coo"></param>
        /// <returns></returns>
        public RetornoIF LeCooAtual(out int coo)
        {
            coo = 0;
            RetornoIF retIF = new RetornoIF { Retorno = RetornoIF.RetornaMensagem(-1) };
            int retorno = 0;

            try
            {
                string Buffer = new String(' ', 6);

                retorno = BemaFi.Bematech_FI_NumeroCupom(ref Buffer);

                // coo is parsed before the return code is interpreted, so it is set from the
                // buffer even when the call failed; check retIF before using it.
                coo = Buffer.ToInt32();

                TrataRetorno(retorno, out retIF);
            }
            catch (Exception ex)
            {
                retIF.Retorno = RetornoIF.RetornaMensagem((int)TipoErrosIF.Critico);
                retIF.Erros.Add(RetornoIF.RetornaMensagem((int)TipoErrosIF.Erro, ex));
            }

            return retIF;
        }
        #endregion Métodos de leitura

        #region Métodos de status

        /// <summary>
        /// Maps a TipoStatusIF code to its probe and returns that probe's RetornoIF. Unknown codes
        /// give Critico plus ParamaetroInvalidoCodStatus. The composite probes call back into this
        /// method, so their recursion passes through here.
        /// </summary>
        public RetornoIF RetornaStatus(int codStatus)
        {
            RetornoIF retIF = new RetornoIF();
            try
            {
                switch (codStatus)
                {
                    case (int)TipoStatusIF.StaReducaoZEmitida://11
                        retIF = RetornaStatusReducaoZ();
                        break;
                    case (int)TipoStatusIF.StaReducaoZDiaFiscalAnterior://12
                        retIF = RetornaStatusReducaoZDiaFiscalAnterior();
                        break;
                    case (int)TipoStatusIF.StaPapelPresente://13
                        retIF = RetornaStatusPapelPresente();
                        break;
                    case (int)TipoStatusIF.StaGavetaAberta://14
                        retIF = RetornaStatusGavetaAberta();
                        break;
                    case (int)TipoStatusIF.StaEcfLigado://19
                        retIF = RetornaStatusEcfLigado();
                        break;
                    case (int)TipoStatusIF.StaCupomFiscal://22
                        retIF = RetornaStatusCupomFiscal();
                        break;
                    case (int)TipoStatusIF.StaCupomNaoFiscal://23
                        retIF = RetornaStatusCupomNaoFiscal();
                        break;
                    case (int)TipoStatusIF.StaDllFabricante://24
                        retIF = RetornaStatusDllFabricante();
                        break;
                    case (int)TipoStatusIF.StaModoFiscal://25
                        retIF = RetornaStatusModoFiscal();
                        break;
                    // No probe here: the empty RetornoIF created above is returned unchanged.
                    case (int)TipoStatusIF.StaTSDisponivel://26
                        break;
                    case (int)TipoStatusIF.StaTSLeitura://27
                        retIF = RetornaStatusLeitura();
                        break;
                    case (int)TipoStatusIF.StaTSLeituraDoc://28
                        retIF = RetornaStatusLeituraDoc();
                        break;
                    case (int)TipoStatusIF.StaTSImpLeitura://29
                        retIF = RetornaStatusImpLeitura();
                        break;
                    case (int)TipoStatusIF.StaTSImpDoc://30
                        retIF = RetornaStatusImpDoc();
                        break;
                    case (int)TipoStatusIF.StaTSFuncDiferente://33
                        retIF = RetornaTipoDocumentoAtualECF();
                        break;
                    case (int)TipoStatusIF.StaTSImpLeituraReduzida://35
                        retIF = RetornaStatusImpLeituraReduzido();
                        break;
                    case (int)TipoStatusIF.StaReducaoZDia://36
                        retIF = RetornaStatusReducaoZDia();
                        break;
                    default:
                        retIF.Retorno = RetornoIF.RetornaMensagem((int)TipoErrosIF.Critico);
                        retIF.Erros.Add(RetornoIF.RetornaMensagem((int)ErrosIF.ParamaetroInvalidoCodStatus));
                        break;
                }
            }
            catch (Exception ex)
            {

                retIF.Retorno = RetornoIF.RetornaMensagem((int)TipoErrosIF.Critico);
                retIF.Erros.Add(RetornoIF.RetornaMensagem((int)TipoErrosIF.Erro, ex));
            }

            return retIF;
        }
        /// <summary>
        /// Dll fabricante
        /// </summary>
        /// <returns></returns>
        private RetornoIF RetornaStatusDllFabricante()
        {
            RetornoIF retIF = new RetornoIF();
            // Looks only for bemaFi32.dll or bemaFi64.dll in the current working directory;
            // changing the process working directory changes this result. This method has no try
            // block of its own, but calls made through RetornaStatus are wrapped there.
            string currentDir = Directory.GetCurrentDirectory();

            bool existe = File.Exists(currentDir + "\\bemaFi32.dll") || File.Exists(currentDir + "\\bemaFi64.dll");

            if (existe)
            {
                retIF.Retorno = RetornoIF.RetornaMensagem((int)RetornosIF.DllFabricanteOk);
            }
            else
            {

                retIF.Retorno = RetornoIF.RetornaMensagem((int)RetornosIF.DllFabricanteNaoEncontrada);
            }

            return retIF;
        }
        /// <summary>
        /// Verifica se a ECF está ligada.
        /// </summary>
        /// <returns></returns>
        private RetornoIF RetornaStatusEcfLigado()
        {
            RetornoIF retIF = new RetornoIF();

            try
            {
                int Ret = BemaFi.Bematech_FI_VerificaImpressoraLigada();

                // Only a return of exactly 1 counts as on; any other code maps to EcfDesligada
                // without going through TrataRetorno.
                if (Ret == 1)
                {
                    retIF.Retorno = RetornoIF.RetornaMensagem((int)RetornosIF.EcfLigada);
                }
                else
                {
                    retIF.Retorno = RetornoIF.RetornaMensagem((int)RetornosIF.EcfDesligada);
                }
            }
            catch (Exception ex)
            {
                retIF.Retorno = RetornoIF.RetornaMensagem((int)TipoErrosIF.Critico);
                retIF.Erros.Add(RetornoIF.RetornaMensagem((int)TipoErrosIF.Erro, ex));
            }

            return retIF;
        }
        /// <summary>
        /// Verifica se a ECF está em modo fiscal
        /// </summary>
        /// <returns></returns>
        private RetornoIF RetornaStatusModoFiscal()
        {
            RetornoIF retorno = new RetornoIF();
            int retECF = 0;

            try
            {
                String Buffer = new String(' ', 1);

                retECF = BemaFi.Bematech_FI_VerificaModoOperacao(ref Buffer);

                TrataRetorno(retECF, out retorno);

                if (retorno.Retorno.Codigo == 1)
                {
                    // The one-character reply "1" means fiscal mode, and any other character means
                    // non-fiscal; on a failed call, the TrataRetorno result is returned as is.
                    if (Buffer == "1")
                    {
                        retorno.Retorno = RetornoIF.RetornaMensagem((int)RetornosIF.ModoFiscal);
                    }
                    else
                    {
                        retorno.Retorno = RetornoIF.RetornaMensagem((int)RetornosIF.ModoNaoFiscal);
                    }
                }
            }
            catch (Exception ex)
            {
                retorno.Retorno = RetornoIF.RetornaMensagem((int)TipoErrosIF.Critico);
                retorno.Erros.Add(RetornoIF.RetornaMensagem((int)TipoErrosIF.Erro, ex));
            }

            return retorno;
        }
        /// <summary>
        /// Status Leitura = StaDllFabricante + StaEcfLigado
        /// </summary>
        /// <returns></returns>
        private RetornoIF RetornaStatusLeitura()
        {
            // Chains the checks, stopping at the first that fails and returning that probe's
            // result; only when the DLL exists and the ECF is on does the result become
            // EsperaDados. Example: a missing DLL returns DllFabricanteNaoEncontrada without any
            // native call.
            RetornoIF retIF = RetornaStatus((int)TipoStatusIF.StaDllFabricante);
            if (retIF.Retorno.Codigo == (int)RetornosIF.DllFabricanteOk)
            {
                retIF = RetornaStatus((int)TipoStatusIF.StaEcfLigado);
                if (retIF.Retorno.Codigo == (int)RetornosIF.EcfLigada)
                {
                    retIF.Retorno = RetornoIF.RetornaMensagem((int)RetornosIF.EsperaDados);
                }
            }
            return retIF;
        }
        /// <summary>
        /// Status LeituraDoc = StaDllFabricante + StaEcfLigado + StaReducaoZEmitida
        /// </summary>
        /// <returns></returns>
        private RetornoIF RetornaStatusLeituraDoc()
        {
            RetornoIF retIF = RetornaStatus((int)TipoStatusIF.StaDllFabricante);
            if (retIF.Retorno.Codigo == (int)RetornosIF.DllFabricanteOk)
            {
                retIF = RetornaStatus((int)TipoStatusIF.StaEcfLigado);
                if (retIF.Retorno.Codigo == (int)RetornosIF.EcfLigada)
                {
                    // Adds the Z-reduction check: the result becomes EsperaDadosDocumento only
                    // when the probe reports ReducaoZNOEmitida; a ReducaoZEmitida result is
                    // returned unchanged.
                    retIF = RetornaStatus((int)TipoStatusIF.StaReducaoZEmitida);
                    if (retIF.Retorno.Codigo == (int)RetornosIF.ReducaoZNOEmitida)
                    {
                        retIF.Retorno = RetornoIF.RetornaMensagem((int)RetornosIF.EsperaDadosDocumento);
                    }
                }
            }
            return retIF;
        }
        /// <summary>
        /// Status ImpLeitura = StaDllFabricante + StaEcfLigado + StaPapelPresente
        /// </summary>
        /// <returns></returns>
        private RetornoIF RetornaStatusImpLeitura()
        {
            RetornoIF retIF = RetornaStatus((int)TipoStatusIF.StaDllFabricante);
            if (retIF.Retorno.Codigo == (int)RetornosIF.DllFabricanteOk)
            {
                retIF = RetornaStatus((int)TipoStatusIF.StaEcfLigado);
                if (retIF.Retorno.Codigo == (int)RetornosIF.EcfLigada)
                {
                    // After the DLL and power checks, a paper result of ImpPapelPresente or
                    // EcfLigada becomes ConImpressoraOcupada; any other result is returned as is.
                    retIF = RetornaStatus((int)TipoStatusIF.StaPapelPresente);
                    if (retIF.Retorno.Codigo == (int)RetornosIF.ImpPapelPresente || retIF.Retorno.Codigo == (int)RetornosIF.EcfLigada)
                    {
                        retIF.Retorno = RetornoIF.RetornaMensagem((int)RetornosIF.ConImpressoraOcupada);
                    }
                }
            }
            return retIF;
        }
        /// <summary>
        /// Status ImpLeituraReduzido = StaDllFabricante + StaEcfLigado
        /// </summary>
        /// <returns></returns>
        private RetornoIF RetornaStatusImpLeituraReduzido()
        {
            RetornoIF retIF = RetornaStatus((int)TipoStatusIF.StaDllFabricante);
            if (retIF.Retorno.Codigo == (int)RetornosIF.DllFabricanteOk)
            {
                retIF = RetornaStatus((int)TipoStatusIF.StaEcfLigado);
                if (retIF.Retorno.Codigo == (int)RetornosIF.EcfLigada)
                {
                    // Ends the same two-step chain as RetornaStatusLeitura, but with
                    // ConImpressoraOcupada instead of EsperaDados.
                    retIF.Retorno = RetornoIF.RetornaMensagem((int)RetornosIF.ConImpressoraOcupada);
                }
            }
            return retIF;
        }
        /// <summary>
        /// Status ImpDoc = StaDllFabricante + StaEcfLigado + StaPapelPresente+ StaReducaoZEmitida
        /// </summary>
        /// <returns></returns>
        private RetornoIF RetornaStatusImpDoc()
        {
            // Four checks in order. ConImpressoraOcupadaDocumento is produced only when all pass
            // and the Z probe reports ReducaoZNOEmitida, which is the value ImprimeLeituraX treats
            // as no reason to replace its error.
            RetornoIF retIF = RetornaStatus((int)TipoStatusIF.StaDllFabricante);
            if (retIF.Retorno.Codigo == (int)RetornosIF.DllFabricanteOk)
            {
                retIF = RetornaStatus((int)TipoStatusIF.StaEcfLigado);
                if (retIF.Retorno.Codigo == (int)RetornosIF.EcfLigada)
                {
                    retIF = RetornaStatus((int)TipoStatusIF.StaPapelPresente);
                    if (retIF.Retorno.Codigo == (int)RetornosIF.ImpPapelPresente || retIF.Retorno.Codigo == (int)RetornosIF.EcfLigada)
                    {
                        retIF = RetornaStatus((int)TipoStatusIF.StaReducaoZEmitida);
                        if (retIF.Retorno.Codigo == (int)RetornosIF.ReducaoZNOEmitida)
                        {
                            retIF.Retorno = RetornoIF.RetornaMensagem((int)RetornosIF.ConImpressoraOcupadaDocumento);
                        }
                    }
                }
            }

            return retIF;
        }
        /// <summary>
        /// Status de Papel na ECF
        /// </summary>
        /// <returns></returns>
        private RetornoIF RetornaStatusPapelPresente()
        {
            RetornoIF retorno = new RetornoIF();
            // Builds the ImpPapelPresente result directly, with no native call.
            retorno.Retorno = RetornoIF.RetornaMensagem((int)RetornosIF.ImpPapelPresente);
            return retorno;
        }
        private RetornoIF RetornaStatusPoucoPapel()
        {
            RetornoIF retorno = new RetornoIF();

            retorno.Retorno = RetornoIF.RetornaMensagem((int)RetornosIF.ImpPapelPresente);

            return retorno;
        }
        /// <summary>
        /// Verifica se a impressora encontra-se em estado de espera para R.Z.
        /// </summary>
        /// <returns></returns>
        private RetornoIF RetornaStatusReducaoZ()
        {
            RetornoIF retorno = new RetornoIF();

            try
            {
                // One-character ref buffer for the Z-pending flag: "1" maps to ReducaoZEmitida and
                // anything else to ReducaoZNOEmitida, while a return code other than 1 goes
                // through TrataRetorno instead.
                string ReducaoEmitida = " ";
                int Ret = BemaFi.Bematech_FI_VerificaZPendente(ref ReducaoEmitida);

                if (Ret == 1)
                {
                    if (ReducaoEmitida == "1")
                    {
                        retorno.Retorno = RetornoIF.RetornaMensagem((int)RetornosIF.ReducaoZEmitida);
                    }
                    else
                    {
                        retorno.Retorno = RetornoIF.RetornaMensagem((int)RetornosIF.ReducaoZNOEmitida);
                    }
                }
                else
                {
                    TrataRetorno(Ret, out retorno);
                }
            }
            catch (Exception ex)
            {
                retorno.Retorno = RetornoIF.RetornaMensagem((int)TipoErrosIF.Critico);
                retorno.Erros.Add(RetornoIF.RetornaMensagem((int)TipoErrosIF.Erro, ex));
            }

            return retorno;
        }
        /// <summary>
        /// Verifica se a Redução Z foi enviada no dia de hoje.
        /// </summary>
        /// <returns></returns>
        private RetornoIF RetornaStatusReducaoZDia()
        {
            RetornoIF retorno = new RetornoIF();

            try
            {
                // The buffer is sized to the length of today's short date in the current culture,
                // and the reply must equal that same string exactly. Example: if today formats as
                // 10 characters, the buffer is 10 spaces and all 10 must match.
                String buffer = new string(' ', DateTime.Now.ToShortDateString().Length);

                int Ret = BemaFi.Bematech_FI_DataMovimentoUltimaReducaoMFD(ref buffer);

                if (Ret == 1)
                {
                    if (buffer == DateTime.Now.ToShortDateString())
                    {
                        retorno.Retorno = RetornoIF.RetornaMensagem((int)RetornosIF.ReducaoZNoModoEsperaParaHoje);
                    }
                    else
                    {
                        retorno.Retorno = RetornoIF.RetornaMensagem((int)RetornosIF.NenhumaReducaoZNoModoEsperaParaHoje);
                    }
                }
                else
                {
                    TrataRetorno(Ret, out retorno);
                }
            }
            catch (Exception ex)
            {
                retorno.Retorno = RetornoIF.RetornaMensagem((int)TipoErrosIF.Critico);
                retorno.Erros.Add(RetornoIF.RetornaMensagem((int)TipoErrosIF.Erro, ex));
            }

            return retorno;
        }
        /// <summary>
        /// Verifica se a impressora encontra-se em estado de espera para o cupom fiscal.
        /// </summary>
        /// <returns></returns>
        private RetornoIF RetornaStatusCupomFiscal()
        {
            RetornoIF retorno = new RetornoIF();
            int ret = 0;
            int statusFiscal1 = 0;
            int statusFiscal2 = 0;
            string strBinario;
            int indiceBinario = 0;

            try
            {
                // Reads an indicator and two status words by ref; only an indicator of 6 is
                // interpreted, and any other value gives Critico with a plain Erro.
                ret = BemaFi.Bematech_FI_VerificaEstadoImpressora(ref indiceBinario, ref statusFiscal1, ref statusFiscal2);

                if (ret == 1)
                {
                    if (indiceBinario == 6)
                    {
                        // The status word goes through ToBinary, and the character second from the
                        // right is taken. Example: if that string is "110", the character is "1"
                        // and the coupon is reported open; a one-character string is treated as
                        // closed.
                        strBinario = statusFiscal1.ToBinary().ToString();

                        if (strBinario.Length > 1)
                        {
                            // indiceBinario is reused to hold that single digit.
                            indiceBinario = strBinario.Substring(strBinario.Length - 2, 1).ToInt16();

                            if (indiceBinario == 1)
                            {
                                retorno.Retorno = RetornoIF.RetornaMensagem((int)RetornosIF.CupomAberto);
                            }
                            else
                            {
                                retorno.Retorno = RetornoIF.RetornaMensagem((int)RetornosIF.CupomFechado);
                            }
                        }
                        else
                        {
                            retorno.Retorno = RetornoIF.RetornaMensagem((int)RetornosIF.CupomFechado);
                        }
                    }
                    else
                    {
                        retorno.Retorno = RetornoIF.RetornaMensagem((int)TipoErrosIF.Critico);
                        retorno.Erros.Add(RetornoIF.RetornaMensagem((int)TipoErrosIF.Erro));
                    }
                }
                else
                {
                    TrataRetorno(ret, out retorno);
                }
            }
            catch (Exception ex)
            {
                retorno.Retorno = RetornoIF.RetornaMensagem((int)TipoErrosIF.Critico);
                retorno.Erros.Add(RetornoIF.RetornaMensagem((int)TipoErrosIF.Erro, ex));
            }

            return retorno;
        }
        /// <summary>
        /// Verifica se a impressora encontra-se em estado de espera para o um Doc Nao Fiscal.
        /// </summary>
        /// <returns></returns>
        private RetornoIF RetornaStatusCupomNaoFiscal()
        {
            RetornoIF retorno = new RetornoIF();

            // Any result other than CupomNaoFiscalAberto, including CancelamentoCaixaAberto or an
            // error, collapses to CupomNaoFiscalFechado, while the Erros list of the returned
            // object is kept.
            retorno = RetornaTipoDocumentoAtualECF();

            if (retorno.Retorno.Codigo == (int)RetornosIF.CupomNaoFiscalAberto)
            {
                retorno.Retorno = RetornoIF.RetornaMensagem((int)RetornosIF.CupomNaoFiscalAberto);
            }
            else
            {
                retorno.Retorno = RetornoIF.RetornaMensagem((int)RetornosIF.CupomNaoFiscalFechado);
            }

            return retorno;
        }
        /// <summary>
        /// Retorna se a gaveta está aberta ou fechada.
        /// </summary>
        /// <returns></returns>
        private RetornoIF RetornaStatusGavetaAberta()
        {
            int retorno = 0;
            RetornoIF retIF = new RetornoIF();

            try
            {
                int estadoGaveta = 0;

                // The drawer state comes through an out int: 0 maps to GavetaFechada and any other
                // value to GavetaAberta, replacing the message TrataRetorno set.
                retorno = BemaFi.Bematech_FI_VerificaEstadoGaveta(out estadoGaveta);

                TrataRetorno(retorno, out retIF);

                if (estadoGaveta == 0)
                {
                    retIF.Retorno = RetornoIF.RetornaMensagem((int)RetornosIF.GavetaFechada);
                }
                else
                {
                    retIF.Retorno = RetornoIF.RetornaMensagem((int)RetornosIF.GavetaAberta);
                }
            }
            catch (Exception ex)
            {
                retIF.Retorno = RetornoIF.RetornaMensagem((int)TipoErrosIF.Critico);
                retIF.Erros.Add(RetornoIF.RetornaMensagem((int)TipoErrosIF.Erro, ex));
            }

            return retIF;
        }
        /// <summary>
        /// Verifica se há redução Z pendente do dia fiscal anterior.
        /// </summary>
        /// <returns></returns>
        private RetornoIF RetornaStatusReducaoZDiaFiscalAnterior()
        {
            RetornoIF retorno = new RetornoIF();
            try
            {
                string ExecutouReducaoZ = " ";

                // Same native call and flag as RetornaStatusReducaoZ, read with a different
                // mapping: "1" gives ExecutaReducaoZ, otherwise NaoExecutarReducaoZ.
                int Ret = BemaFi.Bematech_FI_VerificaZPendente(ref ExecutouReducaoZ);

                if (Ret == 1)
                {
                    if (ExecutouReducaoZ == "1")
                    {
                        retorno.Retorno = RetornoIF.RetornaMensagem((int)RetornosIF.ExecutaReducaoZ);
                    }
                    else
                    {
                        retorno.Retorno = RetornoIF.RetornaMensagem((int)RetornosIF.NaoExecutarReducaoZ);
                    }

                }
                else
                {
                    TrataRetorno(Ret, out retorno);
                }
            }
            catch (Exception ex)
            {
                retorno.Retorno = RetornoIF.RetornaMensagem((int)TipoErrosIF.Critico);
                retorno.Erros.Add(RetornoIF.RetornaMensagem((int)TipoErrosIF.Erro, ex));
            }
            return retorno;
        }
        /// <summary>
        /// Retorna o tipo de documento aberto na ECF a partir do status estendido.
        /// </summary>
        private RetornoIF RetornaTipoDocumentoAtualECF()
        {
            RetornoIF retorno = new RetornoIF();

            try
            {
                int status;

                int Ret, nTmp1;

                status = 0;

                // Reads the extended status as an int by ref; it is folded below before the return
                // code is checked.
                Ret = BemaFi.Bematech_FI_StatusEstendidoMFD(ref status);

                nTmp1 = status.ToString().ToInt32();

                // Values of 128 or more lose 128, so for example 136 and 8 are handled alike.
                if (nTmp1 >= 128)
                    nTmp1 = nTmp1 - 128;

                if (Ret == 1)
                {
                    // Ranges are tested in order, so 48 is caught before the 33–63 range. The
                    // mapping is 48 to CancelamentoCaixaAberto, 33–63 to CupomNaoFiscalAberto,
                    // 16–32 and 64 upward to CancelamentoCaixaAberto, 8–15 to CupomAberto, 4–7 to
                    // CupomVinculadoAberto, 2–3 to CupomRecebimentoAberto, 1 to
                    // CupomNaoFiscalAberto, 0 to the fiscal-coupon probe, and negatives to
                    // CancelamentoCaixaAberto.
                    if (nTmp1 == 48)
                    {
                        retorno.Retorno = RetornoIF.RetornaMensagem((int)RetornosIF.CancelamentoCaixaAberto);
                    }
                    else if (nTmp1 < 64 && nTmp1 > 32)
                    {
                        retorno.Retorno = RetornoIF.RetornaMensagem((int)RetornosIF.CupomNaoFiscalAberto);
                    }
                    else if (nTmp1 >= 16)
                    {
                        retorno.Retorno = RetornoIF.RetornaMensagem((int)RetornosIF.CancelamentoCaixaAberto);
                    }
                    else if (nTmp1 >= 8)
                    {
                        retorno.Retorno = RetornoIF.RetornaMensagem((int)RetornosIF.CupomAberto);
                    }
                    else if (nTmp1 >= 4)
                    {
                        retorno.Retorno = RetornoIF.RetornaMensagem((int)RetornosIF.CupomVinculadoAberto);
                    }
                    else if (nTmp1 >= 2)
                    {
                        retorno.Retorno = RetornoIF.RetornaMensagem((int)RetornosIF.CupomRecebimentoAberto);
                    }
                    else if (nTmp1 >= 1)
                    {
                        retorno.Retorno = RetornoIF.RetornaMensagem((int)RetornosIF.CupomNaoFiscalAberto);
                    }
                    else if (nTmp1 == 0)
                    {
                        // Zero means none of the tested ranges applies, so the fiscal-coupon probe
                        // decides between open and closed.
                        retorno = RetornaStatusCupomFiscal();
                    }
                    else
                    {
                        retorno.Retorno = RetornoIF.RetornaMensagem((int)RetornosIF.CancelamentoCaixaAberto);
                    }
                }
                else
                {
                    TrataRetorno(Ret, out retorno);
                }

                // If errors were recorded and none is RetornoBaixoNivel, the printer-on check runs
                // directly rather than through RetornaStatus; only an ECF reported off replaces
                // the result with its converted status.
                if (retorno.Erros.Count > 0 && (!retorno.Erros.Exists(e => e.Codigo == (int)ErrosIF.RetornoBaixoNivel)))
                {
                    RetornoIF statusRetornoECF = RetornaStatusEcfLigado();
                    if (statusRetornoECF.Retorno.Codigo != (int)RetornosIF.EcfLigada)
                    {
                        retorno = ConverteRetornoStatusEmRetornoPadrao(statusRetornoECF);
                    }
                }
            }
            catch (Exception ex)
            {
                retorno.Retorno = RetornoIF.RetornaMensagem((int)TipoErrosIF.Critico);
                retorno.Erros.Add(RetornoIF.RetornaMensagem((int)TipoErrosIF.Erro, ex));
            }

            return retorno;
        }
        #endregion Métodos de status

        #region Métodos de impressão

        /// <summary>
        /// Imprime a leitura X gerencial.
        /// </summary>
        /// <returns></returns>
        public RetornoIF ImprimeLeituraX()
        {
            RetornoIF retorno = new RetornoIF();
            retorno.Retorno = RetornoIF.RetornaMensagem(-1);
            int retECF;

            try
            {
                // The paper status is checked before printing; only ErroPapelAcabando stops the
                // print and is converted into the returned error.
                retorno = RetornaStatusPapelPresente();

                if (retorno.Retorno.Codigo != (int)RetornosIF.ErroPapelAcabando)
                {
                    retECF = BemaFi.Bematech_FI_LeituraX();

                    TrataRetorno(retECF, out retorno);

                    // A failure without a RetornoBaixoNivel error is replaced by the converted
                    // StaTSImpDoc status, unless that status is ConImpressoraOcupadaDocumento.
                    if (retorno.Erros.Count > 0 && (!retorno.Erros.Exists(e => e.Codigo == (int)ErrosIF.RetornoBaixoNivel)))
                    {
                        RetornoIF statusRetornoECF = RetornaStatus((int)TipoStatusIF.StaTSImpDoc);
                        if (statusRetornoECF.Retorno.Codigo != (int)RetornosIF.ConImpressoraOcupadaDocumento)
                        {
                            retorno = ConverteRetornoStatusEmRetornoPadrao(statusRetornoECF);
                        }
                    }
                }
                else
                {
                    retorno = ConverteRetornoStatusEmRetornoPadrao(retorno);
                }
            }
            catch (Exception ex)
            {
                retorno.Retorno = RetornoIF.RetornaMensagem((int)TipoErrosIF.Critico);
                retorno.Erros.Add(RetornoIF.RetornaMensagem((int)TipoErrosIF.Erro, ex));
            }

            return retorno;
        }

        /// <summary>
        /// Prints a fiscal-memory reading between two dates, simplified or complete. Only the date
        /// parts are compared, so equal days are accepted, and a later start day gives Critico with
        /// MsgValidacaoImpressaoDataInicialMaiorQueDataFinal.
        /// </summary>
        public RetornoIF ImprimeLeituraMemoriaFiscal(DateTime dataInicial, DateTime dataFinal, LMF_IF tipoLeitura)
        {
            RetornoIF retorno = new RetornoIF();
            retorno.Retorno = RetornoIF.RetornaMensagem(-1);
            int retECF = 0;

            try
            {
                retorno = RetornaStatusPapelPresente();

                if (retorno.Retorno.Codigo != (int)RetornosIF.ErroPapelAcabando)
                {
                    if ((dataFinal.Date - dataInicial.Date).Days >= 0)
                    {
                        // Dates use the current culture's short date with the slashes removed;
                        // under a dd/MM/yyyy culture, the text becomes ddMMyyyy.
                        string dataInicio = dataInicial.ToShortDateString().Replace("/", "");
                        string dataFim = dataFinal.ToShortDateString().Replace("/", "");
                        string tipoLeit = "";

                        // LMF_IF.Simplificada maps to "s"; every other value maps to "c".
                        if (tipoLeitura == LMF_IF.Simplificada) tipoLeit = "s"; else tipoLeit = "c";

                        TrataRetorno(retECF, out retorno);

                        if (retorno.Retorno.Codigo == 1)
                        {
                            retECF = BemaFi.Bematech_FI_LeituraMemoriaFiscalDataMFD(dataInicio, dataFim, tipoLeit);

                            TrataRetorno(retECF, out retorno);
                        }
                    }
                    else
                    {
                        retorno.Retorno = RetornoIF.RetornaMensagem((int)TipoErrosIF.Critico);
                        retorno.Erros.Add(RetornoIF.RetornaMensagem((int)ErrosIF.MsgValidacaoImpressaoDataInicialMaiorQueDataFinal));
                    }
                }
                else
                {
                    retorno = ConverteRetornoStatusEmRetornoPadrao(retorno);
                }
            }
            catch (Exception ex)
            {
                retorno.Retorno = RetornoIF.RetornaMensagem((int)TipoErrosIF.Critico);
                retorno.Erros.Add(RetornoIF.RetornaMensagem((int)TipoErrosIF.Erro, ex));
            }

            return retorno;
        }
        /// <summary>
        /// Imprime a leitura memória fiscal para um intervalo de Redução Z.
        /// </summary>
        /// <param name="crzInicial"></param>
        /// <param name="crzFinal"></param>
        /// <returns></returns>
        public RetornoIF ImprimeLeituraMemoriaFiscal(int crzInicial, int crzFinal, LMF_IF tipoLeitura)
        {
            RetornoIF retorno = new RetornoIF();
            retorno.Retorno = RetornoIF.RetornaMensagem(-1);

            try
            {
                string crzIniF, crzFinF;

                // ValidarContadorReducaoZ produces the string forms of both counters that are
                // passed to the native call; the range check compares those strings after ToInt16,
                // not the original ints.
                ValidarContadorReducaoZ(crzInicial, crzFinal, out crzIniF, out crzFinF);

                // Equal values pass, so a single reduction can be read; a start above the end is
                // rejected with the same validation message the date overload uses.
                if (crzFinF.ToInt16() >= crzIniF.ToInt16())
                {
                    int retECF;

                    string tipoLeit = "";

                    // Simplificada sends "s"; any other LMF_IF value sends "c".
                    if (tipoLeitura == LMF_IF.Simplificada)
                    {
                        tipoLeit = "s";
                    }
                    else
                    {
                        tipoLeit = "c";
                    }

                    retorno.Retorno = RetornoIF.RetornaMensagem(1);
                    if (retorno.Retorno.Codigo == 1)
                    {
                        // The native call receives the formatted counter strings, and TrataRetorno
                        // then sets the whole result.
                        retECF = BemaFi.Bematech_FI_LeituraMemoriaFiscalReducaoMFD(crzIniF, crzFinF, tipoLeit);

                        TrataRetorno(retECF, out retorno);
                    }
                }
                else
                {
                    retorno.Retorno = RetornoIF.RetornaMensagem((int)TipoErrosIF.Critico);
                    retorno.Erros.Add(RetornoIF.RetornaMensagem((int)ErrosIF.MsgValidacaoImpressaoDataInicialMaiorQueDataFinal));
                }
            }
            catch (Exception ex)
            {
                retorno.Retorno = RetornoIF.RetornaMensagem((int)TipoErrosIF.Critico);
                retorno.Erros.Add(RetornoIF.RetornaMensagem((int)TipoErrosIF.Erro, ex));
            }

            return retorno;
        }
        #endregion
    }
}
