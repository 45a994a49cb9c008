/*
 * Reads fiscal data from an Elgin fiscal printer through the Drivers.ElginFramework calls and
 * turns it into RetornoIF results: the last Z reduction summary, the free detail-memory
 * percentage, the ECF number, the current COO and a set of status checks chosen by number. The
 * public readers wrap their driver calls between EstruturaPastas(true, "Elgin") and
 * EstruturaPastas(false, "Elgin"). They map the last driver return code through TrataRetorno and,
 * when errors exist without code 258, ask RetornaStatus(27) for a status that replaces the error
 * unless it is 283. RetornaStatus dispatches to private checks, several of which chain other
 * checks through RetornaStatus and stop at the first result without the expected code. Exceptions
 * are caught and reported as code 0 plus a code 2 error carrying the exception.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Draberix.Automacao.ECF.Elgin.Drivers;
using Draberix.Automacao.ECF.Structs;
using System.IO;
using Draberix.Framework.IO;
using Draberix.Framework.Core;

namespace Draberix.Automacao.ECF.Elgin
{
    //Classe responsável por executar as funcionalidades comuns da impressora Elgin
    public partial class ElginEcf : ECF, IECF
    {
        /// <summary>
        /// Lê os dados da última redução Z.
        /// </summary>
        /// <param name="cooi">Primeiro cupom do dia</param>
        /// <param name="mapaResumo">Objeto para que o método possa ter um retorno específico dos contadores e totalizadores de acordo com as informações da ecf</param>
        /// <returns>Status Loja</returns>
        public RetornoIF LeDadosUltimaRZ(int cooi, out MapaResumoIF mapaResumo)
        {
            // mapaResumo is assigned first so the out parameter holds an empty MapaResumoIF even
            // when a driver call fails or an exception is thrown. iRetorno is reused by every
            // driver call, so only the code of the last call made on the path taken reaches
            // TrataRetorno.
            mapaResumo = new MapaResumoIF();
            RetornoIF retorno = new RetornoIF();
            retorno.Retorno = RetornoIF.RetornaMensagem(-1);
            int iRetorno = 0;
            // The driver fills these builders: resposta receives the non-fiscal totalizer text and
            // dadosReducao the comma-separated last-reduction data.
            StringBuilder resposta = new StringBuilder(179);
            StringBuilder dadosReducao = new StringBuilder(1400);
            try
            {
                EstruturaPastas(true, "Elgin");
                // Seven 700 ms pauses lie on the full path to a filled summary: here, before the
                // grand-total read, before the map summary, in the counter reads and before each
                // rate read. A successful call therefore spends at least 4.9 seconds sleeping.
                System.Threading.Thread.Sleep(700);
                iRetorno = Drivers.ElginFramework.Elgin_DadosUltimaReducao(dadosReducao);
                // Everything below depends on the reduction data. If this first call does not
                // return 1, its code goes straight to TrataRetorno and mapaResumo stays empty.
                if (iRetorno == 1)
                {
                    // sdata is an 18-space buffer that Elgin_GrandeTotalUltimaReducaoMFD fills by
                    // ref. The text before its first NUL later becomes VlrGrandeTotalAtual.
                    string sdata = new string(' ', 18);
                    // This call's return code and the grand-total read's code are both replaced by
                    // the following assignments of iRetorno.
                    iRetorno = Drivers.ElginFramework.Elgin_VerificaTotalizadoresNaoFiscais(resposta);
                    System.Threading.Thread.Sleep(700);
                    iRetorno = Drivers.ElginFramework.Elgin_GrandeTotalUltimaReducaoMFD(ref sdata);
                    string sCaminho = configuracao.LocalArquivos;
                    // RETORNO.TXT is taken from the configured files folder
                    // (configuracao.LocalArquivos), not from the current directory used for
                    // CONTADORES_MP_ELGIN below.
                    string sFileResposta = sCaminho + @"\RETORNO.TXT";
                    System.Threading.Thread.Sleep(700);
                    // This call writes the map summary to RETORNO.TXT, which is read below.
                    iRetorno = Drivers.ElginFramework.Elgin_MapaResumo();
                    // Without the file nothing is filled, and the Elgin_MapaResumo return code is
                    // what TrataRetorno sees.
                    if (File.Exists(sFileResposta))
                    {
                        // The lines are kept in lstMapaResumo before Elgin_RegistrosTipo60 runs,
                        // because the same file is read again after that call. Only this first
                        // copy supplies the gross and net sales lines.
                        StreamReader objReader = new StreamReader(sFileResposta);
                        string sLine = " ";
                        List<string> lstMapaResumo = new List<string>();
                        while ((sLine = objReader.ReadLine()) != null)
                        {
                            lstMapaResumo.Add(sLine);
                        }
                        objReader.Close();

                        // This checks the map-summary result, not the reduction read, which was
                        // checked above.
                        if (iRetorno == 1)
                        {
                            // dadosReducao is split on commas and fields 2, 3, 5, 13 and 14 are
                            // used. A reply with fewer than 15 fields throws
                            // IndexOutOfRangeException, which the catch turns into a code 0
                            // result.
                            string[] retornoDadosReducao = dadosReducao.ToString().Split(',');
                            //Leitura dos dados de Redução Z
                            string dmov = retornoDadosReducao[13].Replace("\0", "");
                            // vttot feeds VlrGrandeTotalInicial only until that value is
                            // recomputed from the current grand total and gross sales further
                            // down.
                            string vttot = "0";
                            string vtotiss = retornoDadosReducao[3];
                            string sCrz = new string(' ', 20);
                            // Integer reads follow one pattern: a space-filled buffer goes in by
                            // ref, and the value is the text after the first '=' and before the
                            // first NUL, so "CRZ=57\0   " gives "57".
                            Drivers.ElginFramework.Elgin_ExecutaLeitura("LeInteiro", "NomeInteiro=\"CRZ\"", ref sCrz);
                            sCrz = sCrz.RightOf("=").LeftOf(Convert.ToChar(0));
                            string vtdiss = new string(' ', 150);
                            // The CRZ just read indexes the per-reduction monetary registers, so
                            // these ISSQN discount, cancellation and increase values belong to
                            // reduction number sCrz.
                            Drivers.ElginFramework.Elgin_ExecutaLeitura("LeMoeda", "NomeDadoMonetario=\"DescontosISSQNReducao[" + sCrz + "]\"", ref vtdiss);
                            // Separators are removed and the last two digits dropped: "1.234,5600"
                            // becomes "12345600" and then "123456". Text shorter than two
                            // characters makes Remove throw, which the catch reports.
                            vtdiss = vtdiss.RightOf("=").LeftOf(Convert.ToChar(0)).Replace(",", "").Replace(".", "");
                            vtdiss = vtdiss.Remove(vtdiss.Length - 2, 2);
                            // Field 2 ends up in VlrCancelamentoIcms, from which the ISSQN
                            // cancellation is subtracted later.
                            string vcanciss = retornoDadosReducao[2];
                            string vcanc = new string(' ', 150);
                            Drivers.ElginFramework.Elgin_ExecutaLeitura("LeMoeda", "NomeDadoMonetario=\"CancelamentosISSQNReducao[" + sCrz + "]\"", ref vcanc);
                            vcanc = vcanc.RightOf("=").LeftOf(Convert.ToChar(0)).Replace(",", "").Replace(".", "");
                            vcanc = vcanc.Remove(vcanc.Length - 2, 2);
                            // Field 14 becomes VlrAcrescimoIcms, and field 3 (vtotiss) becomes
                            // VlrDescontoIcms.
                            string aliqICMS = retornoDadosReducao[14];
                            string aliqV = new string(' ', 150);
                            Drivers.ElginFramework.Elgin_ExecutaLeitura("LeMoeda", "NomeDadoMonetario=\"AcrescimosISSQNReducao[" + sCrz + "]\"", ref aliqV);
                            aliqV = aliqV.RightOf("=").LeftOf(Convert.ToChar(0)).Replace(",", "").Replace(".", "");
                            aliqV = aliqV.Remove(aliqV.Length - 2, 2);

                            // Field 5 must be at least 266 characters long. The first 224 hold the
                            // ICMS rate block, and three 14-character amounts follow at offsets
                            // 224, 238 and 252, which are joined below in that order.
                            string sAliquotasICMS = retornoDadosReducao[5].ToString().Substring(0, 224);
                            string vttotpIcms = retornoDadosReducao[5].ToString().Substring(238, 14);
                            string vttotdIcms = retornoDadosReducao[5].ToString().Substring(252, 14);
                            string vavIcms = retornoDadosReducao[5].ToString().Substring(224, 14);
                            // RETORNO.TXT is read again after this call. Entries 6, 7 and 8 of the
                            // new content, characters 35 to 46, give the ISS amounts, so each of
                            // those lines needs at least 47 characters.
                            iRetorno = Drivers.ElginFramework.Elgin_RegistrosTipo60();
                            StreamReader objReader2 = new StreamReader(sFileResposta);
                            string sLine2 = " ";
                            List<string> lstMapaResumo2 = new List<string>();
                            while ((sLine2 = objReader2.ReadLine()) != null)
                            {
                                lstMapaResumo2.Add(sLine2);
                            }
                            objReader2.Close();
                            // Prefixing "00" widens each 12-character ISS value to 14 characters,
                            // matching the ICMS fields. aliqDescISS thus has the same 42-character
                            // layout as aliqDescICMS, built from entries 6, 7 and 8 in that order.
                            string vtotpIss = "00" + lstMapaResumo2[7].ToString().Substring(35, 12);
                            string vtotdIss = "00" + lstMapaResumo2[8].ToString().Substring(35, 12);
                            string vavIss = "00" + lstMapaResumo2[6].ToString().Substring(35, 12);
                            string aliqDescICMS = vavIcms + vttotpIcms + vttotdIcms;
                            string aliqDescISS = vavIss + vtotpIss + vtotdIss;

                            // This zero-filled, comma-terminated string is passed to
                            // MontaListaTNFS as its second argument.
                            string naotributadoIss = "0000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000,";
                            // CRO, GNF and COO here stay "0" and feed only MontaListaTNFS; the
                            // counters read from the printer (sNumero, sGNF2, sCooAtual) go into
                            // ContadoresIF instead.
                            string CRO = "0";
                            string GNF = "0";
                            string COO = "0";
                            string sNumero = new string(' ', 20);
                            Drivers.ElginFramework.Elgin_ExecutaLeitura("LeInteiro", "NomeInteiro=\"CRO\"", ref sNumero);
                            sNumero = sNumero.RightOf("=").LeftOf(Convert.ToChar(0));
                            // This four-character builder is filled by Elgin_ReducoesRestantesMFD
                            // further down.
                            System.Text.StringBuilder sCRZ_Restante = new System.Text.StringBuilder(4);
                            string sGNF2 = new string(' ', 20);
                            Drivers.ElginFramework.Elgin_ExecutaLeitura("LeInteiro", "NomeInteiro=\"GNF\"", ref sGNF2);
                            sGNF2 = sGNF2.RightOf("=").LeftOf(Convert.ToChar(0));
                            string sCooAtual = new string(' ', 20);
                            Drivers.ElginFramework.Elgin_ExecutaLeitura("LeInteiro", "NomeInteiro=\"COO\"", ref sCooAtual);
                            sCooAtual = sCooAtual.RightOf("=").LeftOf(Convert.ToChar(0));
                            System.Threading.Thread.Sleep(700);
                            // CVC, CBP, CMV, CNC, CBC and NCN are fixed at "0" and reported as
                            // zero counters, while CFD and NFC are read from the printer.
                            string CVC = "0";
                            string CFD = new string(' ', 20);
                            Drivers.ElginFramework.Elgin_ExecutaLeitura("LeInteiro", "NomeInteiro=\"CFD\"", ref CFD);
                            CFD = CFD.RightOf("=").LeftOf(Convert.ToChar(0));
                            string CBP = "0";
                            string NFC = new string(' ', 20);
                            Drivers.ElginFramework.Elgin_ExecutaLeitura("LeInteiro", "NomeInteiro=\"NFC\"", ref NFC);
                            NFC = NFC.RightOf("=").LeftOf(Convert.ToChar(0));
                            string CMV = "0";
                            string CNC = "0";
                            string CBC = "0";
                            string NCN = "0";
                            System.Threading.Thread.Sleep(700);
                            // Counter values come from the CONTADORES_MP_ELGIN XML in the current
                            // directory when it exists, and only its six counts are copied into
                            // cm.
                            string CONFIG_MP = Directory.GetCurrentDirectory() + @"\CONTADORES_MP_ELGIN";
                            MapaResumoELGIN cm = new MapaResumoELGIN();
                            if (File.Exists(CONFIG_MP))
                            {
                                MapaResumoELGIN temp = XmlFileHelper.Deserialize<MapaResumoELGIN>(CONFIG_MP);
                                cm.CcfCount = temp.CcfCount;
                                cm.CdcCount = temp.CdcCount;
                                cm.CfcCount = temp.CfcCount;
                                cm.CerCount = temp.CerCount;
                                cm.GrgCount = temp.GrgCount;
                                cm.ConCount = temp.ConCount;
                            }
                            else
                            {
                                // Without the XML, LeContadoresMpRElgin supplies cm through its
                                // out parameter, replacing the empty instance, and
                                // EstruturaPastas(true, "Elgin") is called again afterwards.
                                LeContadoresMpRElgin(out cm);
                                EstruturaPastas(true, "Elgin");
                            }
                            //Leitura do número de reduções restantes
                            iRetorno = Drivers.ElginFramework.Elgin_ReducoesRestantesMFD(sCRZ_Restante);

                            //Montagem da informação a ser retornada
                            InformacaoIF informacaoECF;
                            // The ECF identification from LeInformacaoIF goes into the summary as
                            // returned.
                            LeInformacaoIF(out informacaoECF);
                            mapaResumo.Ecf = informacaoECF;
                            mapaResumo.DataMovimentoDiaFiscal = dmov.ToDateTime();
                            // Each counter string is converted with ToInt32, while cooi comes
                            // straight from the caller.
                            ContadoresIF ContadoresIF = new ContadoresIF
                            {
                                COOi = cooi,
                                CRO = sNumero.ToInt32(),
                                CRZ = sCrz.ToInt32(),
                                CRZ_Restante = sCRZ_Restante.ToString().ToInt32(),
                                COO = sCooAtual.ToInt32(),
                                GNF = sGNF2.ToInt32(),
                                CCF = cm.CcfCount.ToInt32(),
                                CVC = CVC.ToInt32(),
                                GRG = cm.GrgCount.ToInt32(),
                                CFD = CFD.ToInt32(),
                                CBP = CBP.ToInt32(),
                                NFC = NFC.ToInt32(),
                                CMV = CMV.ToInt32(),
                                CFC = cm.CfcCount.ToInt32(),
                                CNC = CNC.ToInt32(),
                                CBC = CBC.ToInt32(),
                                NCN = NCN.ToInt32(),
                                CDC = cm.CdcCount.ToInt32()
                            };
                            // Adds the management report counters from cm.CerCount. ContadoresIF
                            // is passed by ref, so the same instance then goes into
                            // mapaResumo.Contadores.
                            PreencherListaDeContadorRelatorioGerencialz(cm.CerCount, ref ContadoresIF);
                            mapaResumo.Contadores = ContadoresIF;

                            string conTnf = cm.ConCount;
                            // A trailing comma is appended to the non-fiscal totalizer text before
                            // it is parsed, as is done for both rate tables below.
                            resposta.Insert(resposta.Length, ",");
                            TotalizadoresNaoFiscaisIF totNaoFiscais = ECF.ConverteListaTotalizadoresNaoFiscais(
                              MontaListaTNFS(resposta.ToString(), naotributadoIss, conTnf, 14, COO.ToDecimal(), CRO.ToDecimal(), GNF.ToDecimal()));
                            // The same TotalizadoresNaoFiscaisIF instance is stored in
                            // ContadoresIF.CON and in mapaResumo, so a change through one is
                            // visible through the other.
                            ContadoresIF.CON = totNaoFiscais;
                            mapaResumo.TotalizadoresNaoFiscais = totNaoFiscais;

                            TotalizadoresFiscaisIF totFiscais = new TotalizadoresFiscaisIF
                            {
                                VlrGrandeTotalAtual = FormataDecimal(sdata.LeftOf(Convert.ToChar(0))),
                                VlrGrandeTotalInicial = FormataDecimal(vttot),
                                VlrDescontoIcms = FormataDecimal(vtotiss),
                                VlrDescontoIssqn = FormataDecimal(vtdiss),
                                VlrCancelamentoIcms = FormataDecimal(vcanciss),
                                VlrCancelamentoIssqn = FormataDecimal(vcanc),
                                VlrAcrescimoIcms = FormataDecimal(aliqICMS),
                                VlrAcrescimoIssqn = FormataDecimal(aliqV),
                            };
                            // The ICMS cancellation total is reduced by the ISSQN cancellation, so
                            // 150.00 and 20.00 leave 130.00 as the ICMS value.
                            totFiscais.VlrCancelamentoIcms = totFiscais.VlrCancelamentoIcms - totFiscais.VlrCancelamentoIssqn;
                            // Gross and net sales come from entries 2 and 3 of the first
                            // RETORNO.TXT read, from character 26 to the end. They are trimmed and
                            // parsed with Convert.ToDecimal under the current culture, and shorter
                            // lines throw.
                            totFiscais.VlrVendaBruta = Convert.ToDecimal(lstMapaResumo[2].ToString().Substring(26, lstMapaResumo[2].ToString().Length - 26).Trim());
                            totFiscais.VlrVendaLiquida = Convert.ToDecimal(lstMapaResumo[3].ToString().Substring(26, lstMapaResumo[3].ToString().Length - 26).Trim());
                            // The initial grand total is derived rather than read: a current total
                            // of 10,000.00 minus gross sales of 1,500.00 gives 8,500.00.
                            totFiscais.VlrGrandeTotalInicial = totFiscais.VlrGrandeTotalAtual - totFiscais.VlrVendaBruta;
                            decimal vlrTotalICMS = 0.00M;
                            decimal vlrTotalISS = 0.00M;
                            decimal vlrTribICMS = 0.00M;
                            decimal vlrTribISS = 0.00M;
                            // sAliquotas joins the 224-character rate block with the 42-character
                            // ICMS and ISS amount groups, 308 characters in all, for
                            // PreencheAliquotas.
                            string sAliquotas = sAliquotasICMS + aliqDescICMS + aliqDescISS;
                            StringBuilder sAliquotasIss = new StringBuilder(79);
                            StringBuilder sAliquotasIcms = new StringBuilder(79);
                            System.Threading.Thread.Sleep(700);
                            // The ICMS and ISS rate tables are read after a pause each, then
                            // comma-terminated like resposta.
                            iRetorno = Drivers.ElginFramework.Elgin_VerificaAliquotasICMS(sAliquotasIcms);
                            System.Threading.Thread.Sleep(700);
                            iRetorno = Drivers.ElginFramework.Elgin_VerificaAliquotasIss(sAliquotasIss);
                            sAliquotasIcms.Insert(sAliquotasIcms.Length, ",");
                            sAliquotasIss.Insert(sAliquotasIss.Length, ",");
                            // PreencheAliquotas pairs the rate tables with the amounts in
                            // sAliquotas. ObterValoresTotaisTotalizadores then fills the four
                            // totals by ref, starting from zero.
                            List<KeyPair<string, decimal>> listaAliquotas = PreencheAliquotas(sAliquotasIcms.ToString(), sAliquotasIss.ToString(), sAliquotas);
                            ObterValoresTotaisTotalizadores(listaAliquotas, ref vlrTotalICMS, ref vlrTribICMS, ref vlrTotalISS, ref vlrTribISS);
                            totFiscais.Aliquotas = PreencheClasseAliquotasIF(listaAliquotas);
                            totFiscais.VlrTotalIcms = vlrTotalICMS;
                            totFiscais.VlrTotalIssqn = vlrTotalISS;
                            totFiscais.VlrIcmsTributado = vlrTribICMS;
                            totFiscais.VlrIssqnTributado = vlrTribISS;
                            mapaResumo.TotalizadoresFiscais = totFiscais;
                        }
                    }
                }
                // TrataRetorno sees the last assigned iRetorno. On the full path that is the ISS
                // rate read; otherwise it is the call that stopped the path.
                TrataRetorno(iRetorno, out retorno);
                // When errors are present and none has code 258 (the code RetornaStatusEcfLigado
                // gives when its check fails), status 27 is queried. RetornaStatusLeitura gives
                // 283 only when both DLL files exist and Elgin_VerificaImpressoraLigada returns 1;
                // any other result replaces the error return.
                if (retorno.Erros.Count > 0 && !retorno.Erros.Exists(e => e.Codigo == 258))
                {
                    RetornoIF tmp = RetornaStatus(27);
                    if (tmp.Retorno.Codigo != 283)
                    {
                        retorno = ConverteRetornoStatusEmRetornoPadrao(tmp);
                    }
                }
            }
            catch (Exception e)
            {
                // An exception keeps whatever part of mapaResumo was already filled, and the
                // result carries code 0 plus a code 2 error with the exception.
                retorno.Retorno = RetornoIF.RetornaMensagem(0);
                retorno.Erros.Add(RetornoIF.RetornaMensagem(2, e));
            }
            // This runs after both the normal and the exception path, pairing with the
            // EstruturaPastas(true, "Elgin") at the start.
            EstruturaPastas(false, "Elgin");
            return retorno;
        }
        /// <summary>
        /// Obtém o percentual livre da memória de fita detalhe (MFD).
        /// </summary>
        /// <param name="percMfdLivre">Objeto para que o método possa ter um retorno especifico do percentual da Memória Fiscal Disponível, de acordo com as informações da ecf</param>
        /// <returns>Status Loja</returns>
        public RetornoIF LePercMfdLivre(out decimal percMfdLivre)
        {
            // Both sizes are read from the printer and divided by 1,048,576. The division cancels
            // out in the ratio, so 8,388,608 total bytes and 2,097,152 free bytes give 25.00.
            // percMfdLivre stays 0 when either read does not return 1.
            RetornoIF retorno = new RetornoIF();
            retorno.Retorno = RetornoIF.RetornaMensagem(-1);
            int iRetorno = 0;
            percMfdLivre = 0;
            try
            {
                EstruturaPastas(true, "Elgin");
                // dados is a 50-space buffer that the MFDLivre integer read fills by ref.
                string dados = new string(' ', 50);
                StringBuilder totMfd = new StringBuilder(20);
                iRetorno = Drivers.ElginFramework.Elgin_TamanhoTotalMFD(totMfd);
                if (iRetorno == 1)
                {
                    // A zero total makes the percentage division throw DivideByZeroException,
                    // which the catch reports as code 0 with a code 2 error.
                    decimal tot = totMfd.ToString().ToDecimal() / 1048576;
                    iRetorno = Drivers.ElginFramework.Elgin_ExecutaLeitura("LeInteiro", "NomeInteiro=\"MFDLivre\"", ref dados);
                    if (iRetorno == 1)
                    {
                        // The first 13 characters of the reply are dropped and NUL padding is
                        // turned into spaces before ToDecimal parses the rest.
                        decimal totMfdLivre = dados.Remove(0, 13).Replace('\0', ' ').ToDecimal() / 1048576;
                        decimal perc = totMfdLivre * 100 / tot;
                        // Math.Round on a decimal with two places uses midpoint-to-even rounding,
                        // so 12.345 becomes 12.34.
                        percMfdLivre = Math.Round(perc, 2);
                    }
                }
                // The escalation works as in LeDadosUltimaRZ: errors without code 258 are replaced
                // by the status 27 result unless that result is 283.
                TrataRetorno(iRetorno, out retorno);
                if (retorno.Erros.Count > 0 && !retorno.Erros.Exists(e => e.Codigo == 258))
                {
                    RetornoIF tmp = RetornaStatus(27);
                    if (tmp.Retorno.Codigo != 283)
                    {
                        retorno = ConverteRetornoStatusEmRetornoPadrao(tmp);
                    }
                }
            }
            catch (Exception e)
            {
                retorno.Retorno = RetornoIF.RetornaMensagem(0);
                retorno.Erros.Add(RetornoIF.RetornaMensagem(2, e));
            }
            EstruturaPastas(false, "Elgin");
            return retorno;
        }
        /// <summary>
        /// Método que obtem o número do ecf
        /// </summary>
        /// <param name="num">Parâmetro de saída que recebe o número do ecf</param>
        /// <returns>Status Loja</returns>
        public RetornoIF LeNumEcf(out int num)
        {
            // num stays 0 unless the ECF integer read succeeds in filling the buffer. Parsing
            // happens before TrataRetorno, so the reply text is converted whatever the return
            // code.
            RetornoIF retorno = new RetornoIF();
            retorno.Retorno = RetornoIF.RetornaMensagem(-1);
            int iRetorno = 0;
            num = 0;
            try
            {
                EstruturaPastas(true, "Elgin");
                string numero = new string(' ', 20);
                iRetorno = Drivers.ElginFramework.Elgin_ExecutaLeitura("LeInteiro", "NomeInteiro=\"ECF\"", ref numero);
                // As with the MFD read, the first 13 characters are skipped and NULs become spaces
                // before trimming and ToInt32.
                num = numero.Remove(0, 13).Replace("\0", " ").Trim().ToInt32();
                TrataRetorno(iRetorno, out retorno);
                if (retorno.Erros.Count > 0 && !retorno.Erros.Exists(e => e.Codigo == 258))
                {
                    RetornoIF tmp = RetornaStatus(27);
                    if (tmp.Retorno.Codigo != 283)
                    {
                        retorno = ConverteRetornoStatusEmRetornoPadrao(tmp);
                    }
                }
            }
            catch (Exception e)
            {
                retorno.Retorno = RetornoIF.RetornaMensagem(0);
                retorno.Erros.Add(RetornoIF.RetornaMensagem(2, e));
            }
            EstruturaPastas(false, "Elgin");
            return retorno;
        }
        /// <summary>
        /// Método que obtem o número do coo atual;
        /// </summary>
        /// <param name="coo">Numero COO Extraido da ECF.</param>
        /// <returns>RetornoIF</returns>
        public RetornoIF LeCooAtual(out int coo)
        {
            // Uses the same Elgin_ExecutaLeitura integer read as the other counters, but parses
            // the whole buffer through ToNumericString and ToInt32OrDefault with default 0 instead
            // of cutting after '='.
            RetornoIF retorno = new RetornoIF
            {
                // Inicia o Retorno como Pendente.
                Retorno = RetornoIF.RetornaMensagem(-1)
            };
            coo = 0;
            try
            {
                EstruturaPastas(true, "Elgin");
                // This 50-space buffer is replaced by the driver's reply through the ref argument.
                string numero = new string(' ', 50);
                int iRetorno = Drivers.ElginFramework.Elgin_ExecutaLeitura("LeInteiro", "NomeInteiro=\"coo\"", ref numero);
                coo = numero.ToNumericString().ToInt32OrDefault(defaultValue: 0);

                TrataRetorno(iRetorno, out retorno);
                if (retorno.Erros.Count > 0 && !retorno.Erros.Exists(e => e.Codigo == 258))
                {
                    RetornoIF tmp = RetornaStatus(27);
                    if (tmp.Retorno.Codigo != 283)
                    {
                        retorno = ConverteRetornoStatusEmRetornoPadrao(tmp);
                    }
                }
            }
            catch (Exception e)
            {
                retorno.Retorno = RetornoIF.RetornaMensagem(0);
                retorno.Erros.Add(RetornoIF.RetornaMensagem(2, e));
            }
            EstruturaPastas(false, "Elgin");
            return retorno;
        }
        /// <summary>
        /// Obtenção do Status
        /// </summary>
        /// <param name="codStatus">Código do Status [STATUS_MEMORIA_FISCAL_PRESENTE, STATUS_MEMORIA_FITA_DETALHE_PRESENTE,
        /// STATUS_MEMORIA_FITA_DETALHE_DISPONIVEL, STATUS_USUARIO_PROGRAMADO, STATUS_DIA_FISCAL, STATUS_REDUCAO_Z,
        /// STATUS_REDUCAO_Z_DIAFISCAL_ANTERIOR, STATUS_PAPEL_PRESENTE, STATUS_GAVETA_ABERTA, STATUS_ECF_LIGADO, STATUS_CUPOM_FISCAL,
        /// STATUS_CUPOM_NAO_FISCAL, STATUS_DLLFABRICANTE, STATUS_MODOFISCAL, STATUS_ECFONLINE, STATUS_EMLEITURA, STATUS_EMLEITURADOC, 
        /// STATUS_ECFIMPRESSORAEMLEITURA, STATUS_EMIMPRESSAODOCUMENTO, STATUS_ECFIMPRESSORAEMLEITURADOS, STATUS_LEITURA_FITA_DETALHE,
        /// STATUS_ECFIMPRESSORAEMLEITURADOC, STATUS_TIPODOCUMENTOECF, STATUS_POUCO_PAPEL, STATUS_TNF_LIE, STATUS_TNF_CCD, STATUS_TNF_CDC]</param>
        /// <returns>Retorno</returns>
        public RetornoIF RetornaStatus(int codStatus)
        {
            // Maps a status number to one private check. Numbers without a case, such as 3 or 5,
            // return code 0 with a code 277 error. Cases 27, 28, 29, 30 and 35 call back into this
            // method, so one call can run several driver queries.
            RetornoIF retorno = new RetornoIF();
            try
            {
                switch (codStatus)
                {
                    case 1:
                        retorno = RetornaStatusMemoriaFiscalPresente();
                        break;
                    case 2:
                        retorno = RetornaStatusMemoriaFitaDetalhePresente();
                        break;
                    case 4:
                        retorno = RetornaStatusMemoriaFitaDetalheDisponivel();
                        break;
                    case 7:
                        retorno = RetornaStatusUsuarioProgramado();
                        break;
                    case 10:
                        retorno = RetornaStatusDiaFiscal();
                        break;
                    case 11:
                        retorno = RetornaStatusReducaoZ();
                        break;
                    case 12:
                        retorno = RetornaStatusReducaoZDiaFiscalAnterior();
                        break;
                    case 13:
                        retorno = RetornaStatusPapelPresente();
                        break;
                    case 14:
                        retorno = RetornaStatusGavetaAberta();
                        break;
                    case 19:
                        retorno = RetornaStatusEcfLigado();
                        break;
                    case 22:
                        retorno = RetornaStatusCupomFiscal();
                        break;
                    case 23:
                        retorno = RetornaStatusCupomNaoFiscal();
                        break;
                    case 24:
                        retorno = RetornaStatusDllFabricante();
                        break;
                    case 25:
                        retorno = RetornaStatusModoFiscal();
                        break;
                    case 26:
                        retorno = RetornaStatusEcfOnline();
                        break;
                    case 27:
                        retorno = RetornaStatusLeitura();
                        break;
                    case 28:
                        retorno = RetornaStatusLeituraDoc();
                        break;
                    case 29:
                        retorno = RetornaStatusImpLeitura();
                        break;
                    case 30:
                        retorno = RetornaStatusImpDoc();
                        break;
                    case 32:
                        retorno = RetornaStatusImpLeituraX();
                        break;
                    case 33:
                        retorno = RetornaTipoDocumentoAtualECF();
                        break;
                    case 34:
                        retorno = RetornaStatusPoucoPapel();
                        break;
                    case 35:
                        retorno = RetornaStatusImpLeituraReduzido();
                        break;
                    case 36:
                        retorno = RetornaStatusReducaoZDia();
                        break;
                    default:
                        retorno.Retorno = RetornoIF.RetornaMensagem(0);
                        retorno.Erros.Add(RetornoIF.RetornaMensagem(277));
                        break;
                }
            }
            catch (Exception e)
            {
                retorno.Retorno = RetornoIF.RetornaMensagem(0);
                retorno.Erros.Add(RetornoIF.RetornaMensagem(2, e));
            }
            return retorno;
        }
        /// <summary>
        /// Realiza a leitura do status da DLL do fabricante
        /// </summary>
        /// <returns>Status da Impressão como Retorno</returns>
        private RetornoIF RetornaStatusDllFabricante()
        {
            // Checks only that Elgin.dll and Elgin_10010.dll both exist in the current directory,
            // giving 263 when both are present and 247 when either is missing. No driver call is
            // made.
            RetornoIF retorno = new RetornoIF();
            EstruturaPastas(true, "Elgin");
            string sCaminho = Directory.GetCurrentDirectory();
            bool blnExiste = File.Exists(sCaminho + @"\Elgin.dll");
            blnExiste = blnExiste && File.Exists(sCaminho + @"\Elgin_10010.dll");

            if (blnExiste == false)
            {
                retorno.Retorno = RetornoIF.RetornaMensagem(247);
            }
            else
            {
                retorno.Retorno = RetornoIF.RetornaMensagem(263);
            }
            EstruturaPastas(false, "Elgin");
            return retorno;
        }
        /// <summary>
        /// Método para retornar o status de verificação da impressora ligada.
        /// </summary>
        /// <returns>Status da Impressão como Retorno</returns>
        private RetornoIF RetornaStatusEcfLigado()
        {
            // Returns 264 when Elgin_VerificaImpressoraLigada returns 1 and 258 for any other
            // value. The escalation blocks in the other readers skip errors that carry 258.
            RetornoIF retorno = new RetornoIF();
            try
            {
                EstruturaPastas(true, "Elgin");
                int iRetorno = Drivers.ElginFramework.Elgin_VerificaImpressoraLigada();
                if (iRetorno == 1)
                {
                    retorno.Retorno = RetornoIF.RetornaMensagem(264);
                }
                else
                {
                    retorno.Retorno = RetornoIF.RetornaMensagem(258);
                }
            }
            catch (Exception e)
            {
                retorno.Retorno = RetornoIF.RetornaMensagem(0);
                retorno.Erros.Add(RetornoIF.RetornaMensagem(2, e));
            }
            EstruturaPastas(false, "Elgin");
            return retorno;
        }
        /// <summary>
        /// Realiza a leitura de dados do modo fiscal
        /// </summary>
        /// <returns>Status da Impressão como Retorno</returns>
        private RetornoIF RetornaStatusModoFiscal()
        {
            // The one-character buffer is filled by Elgin_VerificaModoOperacao: "1" gives 273 and
            // anything else gives 274. TrataRetorno runs first, so on success only Retorno is
            // replaced and its Erros list is kept.
            RetornoIF retorno = new RetornoIF();
            try
            {
                string indicadoresDeImpressora = new string(' ', 1);
                int iRetorno = Drivers.ElginFramework.Elgin_VerificaModoOperacao(ref indicadoresDeImpressora);
                TrataRetorno(iRetorno, out retorno);
                if (iRetorno == 1)
                {
                    if (indicadoresDeImpressora == "1")
                    {
                        retorno.Retorno = RetornoIF.RetornaMensagem(273);
                    }
                    else
                    {
                        retorno.Retorno = RetornoIF.RetornaMensagem(274);
                    }
                }
                // On errors without code 258, any RetornaStatusEcfLigado result other than 264
                // replaces this result.
                if (retorno.Erros.Count > 0 && !retorno.Erros.Exists(e => e.Codigo == 258))
                {
                    RetornoIF tmp = RetornaStatusEcfLigado();
                    if (tmp.Retorno.Codigo != 264)
                    {
                        retorno = ConverteRetornoStatusEmRetornoPadrao(tmp);
                    }
                }
            }
            catch (Exception e)
            {
                retorno.Retorno = RetornoIF.RetornaMensagem(0);
                retorno.Erros.Add(RetornoIF.RetornaMensagem(2, e));
            }
            return retorno;
        }
        /// <summary>
        /// Retorna os status sobre a impressora.
        /// </summary>
        private RetornoIF RetornaStatusLeitura()
        {
            // Returns 283 only after the DLL check gives 263 and the power check gives 264.
            // Otherwise the first failing check's result is returned as it stands.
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
        /// Retorna o status do leitura documento.
        /// </summary>
        private RetornoIF RetornaStatusLeituraDoc()
        {
            // Adds the online check (278) and the Z reduction check (266) after the DLL and power
            // checks, ending in 284. A different code at any step stops the chain with that step's
            // result.
            RetornoIF retorno = RetornaStatus(24);
            if (retorno.Retorno.Codigo == 263)
            {
                retorno = RetornaStatus(19);
                if (retorno.Retorno.Codigo == 264)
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
            return retorno;
        }
        /// <summary>
        /// Retorna o arquivo de status de impressão.
        /// </summary>
        private RetornoIF RetornaStatusImpLeitura()
        {
            // The checks run in this order: DLL 263, power 264, paper 265, online 278. When all
            // pass, the result is 285.
            RetornoIF retorno = RetornaStatus(24);
            if (retorno.Retorno.Codigo == 263)
            {
                retorno = RetornaStatus(19);
                if (retorno.Retorno.Codigo == 264)
                {
                    retorno = RetornaStatus(13);
                    if (retorno.Retorno.Codigo == 265)
                    {
                        retorno = RetornaStatus(26);
                        if (retorno.Retorno.Codigo == 278)
                        {
                            retorno.Retorno = RetornoIF.RetornaMensagem(285);
                        }
                    }
                }
            }
            return retorno;
        }
        /// <summary>
        /// Impressão de Leitura reduzido.
        /// </summary>
        /// <returns>RetornoIF</returns>
        private RetornoIF RetornaStatusImpLeituraReduzido()
        {
            // Gives the same 285 as RetornaStatusImpLeitura after only the DLL and power checks,
            // without the paper and online checks.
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
        /// Retorna o arquivo de status de impressão de documento.
        /// </summary>
        private RetornoIF RetornaStatusImpDoc()
        {
            // Runs all five checks in order (DLL 263, power 264, paper 265, online 278, Z
            // reduction 266) and gives 286 when each passes.
            RetornoIF retorno = RetornaStatus(24);
            if (retorno.Retorno.Codigo == 263)
            {
                retorno = RetornaStatus(19);
                if (retorno.Retorno.Codigo == 264)
                {
                    retorno = RetornaStatus(13);
                    if (retorno.Retorno.Codigo == 265)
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
            return retorno;
        }
        /// <summary>
        /// Retorna o status de pronto para trabalhar.
        /// </summary>
        private RetornoIF RetornaStatusEcfOnline()
        {
            // Reads the indicator word with Elgin_LeIndicadores and tests the 14th character from
            // the right of its ToBinary text, which is bit 13 of the base-2 form.
            RetornoIF retorno = new RetornoIF();
            int valor = 0;
            int documento = 0;
            EstruturaPastas(true, "Elgin");
            try
            {
                int iRetorno = Drivers.ElginFramework.Elgin_LeIndicadores(ref valor);
                if (iRetorno == 1)
                {
                    string valorHex = valor.ToBinary().ToString();
                    if (valorHex.Length > 13)
                    {
                        // For valor 8192 the text is "10000000000000" (14 characters), the tested
                        // character is '1' and the result is 278. A text of 13 or fewer characters
                        // leaves the bit clear and gives 184.
                        documento = valorHex.Substring(valorHex.Length - 14, 1).ToInt16();
                        if (documento == 1)
                        {
                            retorno.Retorno = RetornoIF.RetornaMensagem(278);
                        }
                        else
                        {
                            retorno.Retorno = RetornoIF.RetornaMensagem(184);
                        }
                    }
                    else
                    {
                        retorno.Retorno = RetornoIF.RetornaMensagem(184);
                    }
                }
                else
                {
                    TrataRetorno(iRetorno, out retorno);
                }
                // If errors without code 258 remain, RetornaStatusModoFiscal is asked, and any
                // result other than 273 replaces this one.
                if (retorno.Erros.Count > 0 && !retorno.Erros.Exists(e => e.Codigo == 258))
                {
                    RetornoIF tmp = RetornaStatusModoFiscal();
                    if (tmp.Retorno.Codigo != 273)
                    {
                        retorno = ConverteRetornoStatusEmRetornoPadrao(tmp);
                    }
                }
            }
            catch (Exception e)
            {
                retorno.Retorno = RetornoIF.RetornaMensagem(0);
                retorno.Erros.Add(RetornoIF.RetornaMensagem(2, e));
            }
            EstruturaPastas(false, "Elgin");
            return retorno;
        }
        /// <summary>
        /// Retorna o status de papel presente.
        /// </summary>
        private RetornoIF RetornaStatusPapelPresente()
        {
            // Tests the 9th character from the right of the same indicator word's ToBinary text,
            // which is bit 8.
            RetornoIF retorno = new RetornoIF();
            try
            {
                EstruturaPastas(true, "Elgin");
                int valor = 0;
                int erro = 0;
                int iRetorno = Drivers.ElginFramework.Elgin_LeIndicadores(ref valor);
                if (iRetorno == 1)
                {
                    string valorHex = valor.ToBinary().ToString();
                    if (valorHex.Length > 8)
                    {
                        // For valor 256 the text is "100000000" (9 characters), the tested
                        // character is '1' and the result is 262.
                        erro = valorHex.Substring(valorHex.Length - 9, 1).ToInt16();
                        if (erro == 1)
                        {
                            retorno.Retorno = RetornoIF.RetornaMensagem(262);
                        }
                        else
                        {
                            // With the bit clear, RetornaStatusPoucoPapel runs first so its Aviso
                            // and Erros are kept, and then Retorno is set to 265 over whatever
                            // that method returned.
                            retorno = RetornaStatusPoucoPapel();
                            retorno.Retorno = RetornoIF.RetornaMensagem(265);
                        }
                    }
                    else
                    {
                        retorno = RetornaStatusPoucoPapel();
                        retorno.Retorno = RetornoIF.RetornaMensagem(265);
                    }
                }
                else
                {
                    // A failed indicator read is mapped by TrataRetorno, and this method does no
                    // escalation.
                    TrataRetorno(iRetorno, out retorno);
                }
            }
            catch (Exception e)
            {
                retorno.Retorno = RetornoIF.RetornaMensagem(0);
                retorno.Erros.Add(RetornoIF.RetornaMensagem(2, e));
            }
            EstruturaPastas(true, "Elgin");
            return retorno;
        }
        /// <summary>
        /// Método que retorna status de pouco papel
        /// </summary>
        /// <returns>Status da impressora</returns>
        private RetornoIF RetornaStatusPoucoPapel()
        {
            // Requires printer state 6 from Elgin_VerificaEstadoImpressora. Any other state gives
            // code 0 with a code 2 error, which then goes through the power-check escalation
            // below.
            RetornoIF retorno = new RetornoIF();
            int iEstadoImpressora = 0;
            int iFlagsFiscais = 0;
            int iIndicadoresDeImpressora = 0;
            int erro = 0;
            try
            {
                EstruturaPastas(true, "Elgin");
                int iRetorno = Drivers.ElginFramework.Elgin_VerificaEstadoImpressora(ref iEstadoImpressora, ref iFlagsFiscais, ref iIndicadoresDeImpressora);
                if (iRetorno == 1)
                {
                    if (iEstadoImpressora == 6)
                    {
                        string valorHex = iFlagsFiscais.ToBinary().ToString();
                        if (valorHex.Length > 6)
                        {
                            // Tests bit 6 of iFlagsFiscais: for 64 the text is "1000000" and the
                            // tested character is '1', so Aviso is set through RetornaAviso(1) and
                            // Retorno is left as the new RetornoIF had it. A clear bit gives 265.
                            erro = valorHex.Substring(valorHex.Length - 7, 1).ToInt16();
                            if (erro == 1)
                            {
                                retorno.Aviso = RetornaAviso(1);
                            }
                            else
                            {
                                retorno.Retorno = RetornoIF.RetornaMensagem(265);
                            }
                        }
                        else
                        {
                            retorno.Retorno = RetornoIF.RetornaMensagem(265);
                        }
                    }
                    else
                    {
                        retorno.Retorno = RetornoIF.RetornaMensagem(0);
                        retorno.Erros.Add(RetornoIF.RetornaMensagem(2));
                    }
                }
                else
                {
                    TrataRetorno(iRetorno, out retorno);
                }
                // On errors without code 258, any RetornaStatusEcfLigado result other than 264
                // replaces this result.
                if (retorno.Erros.Count > 0 && !retorno.Erros.Exists(e => e.Codigo == 258))
                {
                    RetornoIF tmp = RetornaStatusEcfLigado();
                    if (tmp.Retorno.Codigo != 264)
                    {
                        retorno = ConverteRetornoStatusEmRetornoPadrao(tmp);
                    }
                }
            }
            catch (Exception e)
            {
                retorno.Retorno = RetornoIF.RetornaMensagem(0);
                retorno.Erros.Add(RetornoIF.RetornaMensagem(2, e));
            }
            EstruturaPastas(false, "Elgin");
            return retorno;
        }
    }
}
