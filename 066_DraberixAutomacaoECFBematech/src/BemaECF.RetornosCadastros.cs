/*
 * Turns the integer results and fixed-width text buffers returned by the BemaFi driver calls into
 * the project's RetornoIF, InformacaoIF, EmpresaIF, AliquotasIF, counter and totalizer objects,
 * and formats item values and quantities for the printer. Most reading methods follow one
 * sequence: pre-size a buffer, call the driver, pass the int result through TrataRetorno, and
 * parse the buffer only when the resulting Retorno code equals Metodos.Executado. TrataRetorno
 * sets that code only for a raw result of 1, so every other result leaves the outputs at their
 * defaults. TrataRetorno relies on RetornaErro and RetornaAviso to pick the messages. Parsing
 * helpers cut comma-separated or fixed-width driver text into numbered slots such as R01..R20,
 * TI01..TI16 and TS01..TS14.
 */
using Draberix.Automacao.ECF;
using Draberix.Automacao.ECF.Bematech;
using Draberix.Framework.Core;
using Draberix.Framework.IO;
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace Draberix.Automacao.ECF.Bematech
{
    public partial class BemaECF : ECF, IECF
    {
        #region Definições de Interface
        /// <summary>
        /// funçao q formata o nome do arquivo q o ecf glrava com a data e serial da impura
        /// </summary>
        /// <param name="data"></param>
        /// <param name="serial"></param>
        /// <returns></returns>
        public string NomeArquivoNFP(string data, string serial)
        {
            // Builds serial + "." + a day, month and year code from the first six characters of
            // data, read as DDMMYY; any exception, such as data shorter than six characters or
            // null, is swallowed and the empty string set here is returned.
            string arquivo = "";
            string sDia = "";
            string sMes = "";
            string sAno = "";
            
            try
            {
                // Each part is taken as two characters at fixed offsets 0, 2 and 4, so data must
                // be at least six characters long.
                sDia =data.Substring(0, 2);
	            sMes =data.Substring(2, 2);
                sAno =data.Substring(4, 2);
                
                
                // Stripping a leading zero turns days 01..09 into a single digit, so each day code
                // is one character; days 10..31 then map to the letters A..V below.
                if (sDia.Substring(0, 1) == "0") {
                    sDia = sDia.Substring(1, 1);
                }
                
                switch(sDia) {
                    case "10": sDia = "A"; break;
                    case "11": sDia = "B"; break;
                    case "12": sDia = "C"; break;
                    case "13": sDia = "D"; break;
                    case "14": sDia = "E"; break;
                    case "15": sDia = "F"; break;
                    case "16": sDia = "G"; break;
                    case "17": sDia = "H"; break;
                    case "18": sDia = "I"; break;
                    case "19": sDia = "J"; break;
                    case "20": sDia = "K"; break;
                    case "21": sDia = "L"; break;
                    case "22": sDia = "M"; break;
                    case "23": sDia = "N"; break;
                    case "24": sDia = "O"; break;
                    case "25": sDia = "P"; break;
                    case "26": sDia = "Q"; break;
                    case "27": sDia = "R"; break;
                    case "28": sDia = "S"; break;
                    case "29": sDia = "T"; break;
                    case "30": sDia = "U"; break;
                    case "31": sDia = "V"; break;
                }
                
                // Months get the same treatment: 01..09 become one digit and 10..12 become A..C,
                // so the month is also one character.
                if (sMes.Substring(0, 1) == "0") {
                    sMes = sMes.Substring(1, 1);
                }
                switch(sMes) {
                    case "10": sMes = "A"; break;
                    case "11": sMes = "B"; break;
                    case "12": sMes = "C"; break;
                }
                
                // The year has no leading-zero step, so only 10..31 become A..V; any other
                // two-digit year, such as 05, stays two characters and makes the name one
                // character longer.
                switch(sAno) {
                    case "10":sAno = "A"; break;
                    case "11":sAno = "B"; break;
                    case "12":sAno = "C"; break;
                    case "13":sAno = "D"; break;
                    case "14":sAno = "E"; break;
                    case "15":sAno = "F"; break;
                    case "16":sAno = "G"; break;
                    case "17":sAno = "H"; break;
                    case "18":sAno = "I"; break;
                    case "19":sAno = "J"; break;
                    case "20":sAno = "K"; break;
                    case "21":sAno = "L"; break;
                    case "22":sAno = "M"; break;
                    case "23":sAno = "N"; break;
                    case "24":sAno = "O"; break;
                    case "25":sAno = "P"; break;
                    case "26":sAno = "Q"; break;
                    case "27":sAno = "R"; break;
                    case "28":sAno = "S"; break;
                    case "29":sAno = "T"; break;
                    case "30":sAno = "U"; break;
                    case "31":sAno = "V"; break;
                }
                                
                //função de montar arquivo nfp para gritar na alteração
                arquivo = serial + "." + sDia + sMes + sAno;           
               
            }
            catch { }

            return arquivo;
        }

        /// <summary>
        /// função auxiliar para leitura dos ccr e popular lista de ccr
        /// </summary>
        /// <param name="crgs"></param>
        /// <param name="contadores"></param>
        private void PreencherListaDeContadorRelatorioGerencial(string crgs, ref ContadoresIF contadores)
        {
            // Names come from the printer's report registrations, so every call makes a fresh
            // driver read; the RetornoIF of that read is ignored and, if it failed, the 20 name
            // slots are still null.
            string[] relatoriosGerenciais;
            LeCadastroRelatoriosGerenciais(out relatoriosGerenciais);
            // A new RelatoriosIF replaces any earlier CRG, so when crgs is null or empty the
            // caller gets an object with no names or counts filled in.
            contadores.CRG = new RelatoriosIF();
            if (!String.IsNullOrEmpty(crgs))
            {
                int p;
                // Twenty report slots map to R01..R20 through the switch below, and each reads a
                // 4-character counter into CER.
                for (int i = 0; i < 20; i++)
                {
                    // The string length picks the layout: over 120 characters means 22-character
                    // records, otherwise packed 4-character counters. For i = 3 the counter is
                    // read at offset 66 in the long layout and at offset 12 in the short one.
                    if(crgs.Length > 120)
	                {
                        p = i * 22;	
	                }
                    else
	                {
                           // In the short layout all 20 counters take 80 characters; a shorter
                           // crgs makes Substring throw, and nothing in this method catches it.
                           p = i * 4;
	                }                                        
                    switch (i)
                    {
                        case 00:
                            contadores.CRG.R01.Nome = relatoriosGerenciais[i];
                            contadores.CRG.R01.CER = crgs.Substring(p, 4).ToInt32();
                            break;
                        case 01:
                            contadores.CRG.R02.Nome = relatoriosGerenciais[i];
                            contadores.CRG.R02.CER = crgs.Substring(p, 4).ToInt32();
                            break;
                        case 02:
                            contadores.CRG.R03.Nome = relatoriosGerenciais[i];
                            contadores.CRG.R03.CER = crgs.Substring(p, 4).ToInt32();
                            break;
                        case 03:
                            contadores.CRG.R04.Nome = relatoriosGerenciais[i];
                            contadores.CRG.R04.CER = crgs.Substring(p, 4).ToInt32();
                            break;
                        case 04:
                            contadores.CRG.R05.Nome = relatoriosGerenciais[i];
                            contadores.CRG.R05.CER = crgs.Substring(p, 4).ToInt32();
                            break;
                        case 05:
                            contadores.CRG.R06.Nome = relatoriosGerenciais[i];
                            contadores.CRG.R06.CER = crgs.Substring(p, 4).ToInt32();
                            break;
                        case 06:
                            contadores.CRG.R07.Nome = relatoriosGerenciais[i];
                            contadores.CRG.R07.CER = crgs.Substring(p, 4).ToInt32();
                            break;
                        case 07:
                            contadores.CRG.R08.Nome = relatoriosGerenciais[i];
                            contadores.CRG.R08.CER = crgs.Substring(p, 4).ToInt32();
                            break;
                        case 08:
                            contadores.CRG.R09.Nome = relatoriosGerenciais[i];
                            contadores.CRG.R09.CER = crgs.Substring(p, 4).ToInt32();
                            break;
                        case 09:
                            contadores.CRG.R10.Nome = relatoriosGerenciais[i];
                            contadores.CRG.R10.CER = crgs.Substring(p, 4).ToInt32();
                            break;
                        case 10:
                            contadores.CRG.R11.Nome = relatoriosGerenciais[i];
                            contadores.CRG.R11.CER = crgs.Substring(p, 4).ToInt32();
                            break;
                        case 11:
                            contadores.CRG.R12.Nome = relatoriosGerenciais[i];
                            contadores.CRG.R12.CER = crgs.Substring(p, 4).ToInt32();
                            break;
                        case 12:
                            contadores.CRG.R13.Nome = relatoriosGerenciais[i];
                            contadores.CRG.R13.CER = crgs.Substring(p, 4).ToInt32();
                            break;
                        case 13:
                            contadores.CRG.R14.Nome = relatoriosGerenciais[i];
                            contadores.CRG.R14.CER = crgs.Substring(p, 4).ToInt32();
                            break;
                        case 14:
                            contadores.CRG.R15.Nome = relatoriosGerenciais[i];
                            contadores.CRG.R15.CER = crgs.Substring(p, 4).ToInt32();
                            break;
                        case 15:
                            contadores.CRG.R16.Nome = relatoriosGerenciais[i];
                            contadores.CRG.R16.CER = crgs.Substring(p, 4).ToInt32();
                            break;
                        case 16:
                            contadores.CRG.R17.Nome = relatoriosGerenciais[i];
                            contadores.CRG.R17.CER = crgs.Substring(p, 4).ToInt32();
                            break;
                        case 17:
                            contadores.CRG.R18.Nome = relatoriosGerenciais[i];
                            contadores.CRG.R18.CER = crgs.Substring(p, 4).ToInt32();
                            break;
                        case 18:
                            contadores.CRG.R19.Nome = relatoriosGerenciais[i];
                            contadores.CRG.R19.CER = crgs.Substring(p, 4).ToInt32();
                            break;
                        case 19:
                            contadores.CRG.R20.Nome = relatoriosGerenciais[i];
                            contadores.CRG.R20.CER = crgs.Substring(p, 4).ToInt32();
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// função auxiliar para percorrer vetor de aliquotas ICMS e ISS e retornar os totalizadores
        /// </summary>
        /// <param name="totalIcmsTributado"></param>
        /// <param name="totalIssqnTributado"></param>
        /// <returns></returns>
        private static AliquotasIF AdicionaTotalizadoresFiscais(ref decimal totalIcmsTributado, 
                                                                ref decimal totalIssqnTributado, 
                                                                ref AliquotasIF aliquotasIf)
        {

            // The buffer capacity of 889 sets how much the driver call can write; the result is
            // then split on commas into tmplg.
            StringBuilder totalizadores = new StringBuilder(889);
            BemaFi.Bematech_FI_VerificaTotalizadoresParciaisMFD(totalizadores);

            // Field 0 holds the sixteen ICMS values packed as 14-character blocks, and fields 1..6
            // hold single totals. A buffer with fewer than seven fields, or a field 0 shorter than
            // 224 characters, throws, and this method has no catch.
            string[] tmplg = totalizadores.ToString().Split(',');

            string[] icms = new String[16];
            string[] iss = new String[14];

            int ctm = 0;//CONTADOR QUANTIDADE DE COMPLEMENTOS A CONCATENAR
            decimal ten, ten2, ten3, ten4, ten5, ten6;
            // Block i starts at 14 * i, so block 2 covers characters 28..41. Each value is also
            // added to totalIcmsTributado, which keeps the amount the caller passed in rather than
            // starting from zero.
            for (int i = 0; i < 16; i++)
            {
                icms[i] = tmplg[0].Substring(ctm, 14);
                ctm += 14;
                totalIcmsTributado = totalIcmsTributado + FormataDecimal(icms[i]);
            }
            ctm = 0;
            //PREENCHER ALIQUOTA ICMS
            aliquotasIf = PreencherValorAliquotasICMS(icms, ref aliquotasIf);

            //PREENCHER ALIQUOTA ISS
            aliquotasIf = PreencherValorAliquotasISS(iss, ref aliquotasIf);

            // Fields 1..6 fill VlrAcumulado of II01, NI01, FI01, IS01, NS01 and FS01, in that
            // order.
            ten = FormataDecimal(tmplg[1]);
            aliquotasIf.II01.VlrAcumulado = ten;

            ten2 = FormataDecimal(tmplg[2]);
            aliquotasIf.NI01.VlrAcumulado = ten2;

            ten3 = FormataDecimal(tmplg[3]);
            aliquotasIf.FI01.VlrAcumulado = ten3;

            ten4 = FormataDecimal(tmplg[4]);
            aliquotasIf.IS01.VlrAcumulado = ten4;

            ten5 = FormataDecimal(tmplg[5]);
            aliquotasIf.NS01.VlrAcumulado = ten5;

            ten6 = FormataDecimal(tmplg[6]);
            aliquotasIf.FS01.VlrAcumulado = ten6;
            return aliquotasIf;
        }

        /// <summary>
        /// Função privada auxiliar na recuperação de Aliquotas de ICMS
        /// </summary>
        /// <param name="icms"></param>
        /// <param name="aliquotasIf"></param>
        /// <returns></returns>
        private static AliquotasIF PreencherValorAliquotasICMS(string[] icms, ref AliquotasIF aliquotasIf)
        {
            // Index i goes to TI(i+1).VlrBaseCalculo, so icms needs at least 16 entries; fewer
            // throw IndexOutOfRangeException.
            for (int i = 0; i < 16; i++)
            {
                switch (i)
                {
                    case 00:
                        aliquotasIf.TI01.VlrBaseCalculo = FormataDecimal(icms[i]);
                        break;
                    case 01:
                        aliquotasIf.TI02.VlrBaseCalculo = FormataDecimal(icms[i]);
                        break;
                    case 02:
                        aliquotasIf.TI03.VlrBaseCalculo = FormataDecimal(icms[i]);
                        break;
                    case 03:
                        aliquotasIf.TI04.VlrBaseCalculo = FormataDecimal(icms[i]);
                        break;
                    case 04:
                        aliquotasIf.TI05.VlrBaseCalculo = FormataDecimal(icms[i]);
                        break;
                    case 05:
                        aliquotasIf.TI06.VlrBaseCalculo = FormataDecimal(icms[i]);
                        break;
                    case 06:
                        aliquotasIf.TI07.VlrBaseCalculo = FormataDecimal(icms[i]);
                        break;
                    case 07:
                        aliquotasIf.TI08.VlrBaseCalculo = FormataDecimal(icms[i]);
                        break;
                    case 08:
                        aliquotasIf.TI09.VlrBaseCalculo = FormataDecimal(icms[i]);
                        break;
                    case 09:
                        aliquotasIf.TI10.VlrBaseCalculo = FormataDecimal(icms[i]);
                        break;
                    case 10:
                        aliquotasIf.TI11.VlrBaseCalculo = FormataDecimal(icms[i]);
                        break;
                    case 11:
                        aliquotasIf.TI12.VlrBaseCalculo = FormataDecimal(icms[i]);
                        break;
                    case 12:
                        aliquotasIf.TI13.VlrBaseCalculo = FormataDecimal(icms[i]);
                        break;
                    case 13:
                        aliquotasIf.TI14.VlrBaseCalculo = FormataDecimal(icms[i]);
                        break;
                    case 14:
                        aliquotasIf.TI15.VlrBaseCalculo = FormataDecimal(icms[i]);
                        break;
                    case 15:
                        aliquotasIf.TI16.VlrBaseCalculo = FormataDecimal(icms[i]);
                        break;
                }
            }
            return aliquotasIf;
        }
        /// <summary>
        /// Função privada auxiliar na recuperação de Aliquotas de ISS
        /// </summary>
        /// <param name="iss"></param>
        /// <param name="aliquotasIf"></param>
        /// <returns></returns>
        private static AliquotasIF PreencherValorAliquotasISS(string[] iss, ref AliquotasIF aliquotasIf)
        {
            // Nothing is written unless the array exists and its first entry passes
            // IsNotNullOrEmpty; otherwise aliquotasIf comes back as it arrived.
            if (iss != null && iss[0].IsNotNullOrEmpty())
            {
                // Index i goes to TS(i+1).VlrBaseCalculo for 14 slots, so a non-empty iss must
                // hold at least 14 entries.
                for (int i = 0; i < 14; i++)
                {
                    switch (i)
                    {
                        case 00:
                            aliquotasIf.TS01.VlrBaseCalculo = FormataDecimal(iss[i]);
                            break;
                        case 01:
                            aliquotasIf.TS02.VlrBaseCalculo = FormataDecimal(iss[i]);
                            break;
                        case 02:
                            aliquotasIf.TS03.VlrBaseCalculo = FormataDecimal(iss[i]);
                            break;
                        case 03:
                            aliquotasIf.TS04.VlrBaseCalculo = FormataDecimal(iss[i]);
                            break;
                        case 04:
                            aliquotasIf.TS05.VlrBaseCalculo = FormataDecimal(iss[i]);
                            break;
                        case 05:
                            aliquotasIf.TS06.VlrBaseCalculo = FormataDecimal(iss[i]);
                            break;
                        case 06:
                            aliquotasIf.TS07.VlrBaseCalculo = FormataDecimal(iss[i]);
                            break;
                        case 07:
                            aliquotasIf.TS08.VlrBaseCalculo = FormataDecimal(iss[i]);
                            break;
                        case 08:
                            aliquotasIf.TS09.VlrBaseCalculo = FormataDecimal(iss[i]);
                            break;
                        case 09:
                            aliquotasIf.TS10.VlrBaseCalculo = FormataDecimal(iss[i]);
                            break;
                        case 10:
                            aliquotasIf.TS11.VlrBaseCalculo = FormataDecimal(iss[i]);
                            break;
                        case 11:
                            aliquotasIf.TS12.VlrBaseCalculo = FormataDecimal(iss[i]);
                            break;
                        case 12:
                            aliquotasIf.TS13.VlrBaseCalculo = FormataDecimal(iss[i]);
                            break;
                        case 13:
                            aliquotasIf.TS14.VlrBaseCalculo = FormataDecimal(iss[i]);
                            break;
                    }
                }
            }
            return aliquotasIf;
        }

        /// <summary>
        /// função auxiliar para montar a lista de CEO TNF
        /// </summary>
        /// <param name="registradores"></param>
        /// <param name="contadores"></param>
        /// <param name="nomesTotalizadoresNF"></param>
        /// <param name="desconto"></param>
        /// <param name="acrescimo"></param>
        /// <param name="cancelamento"></param>
        /// <returns></returns>
        private static List<TotalizadorNaoFiscalIF> MontaListaTNFS(string[] registradores, string[] contadores,
                                                                   string[] nomesTotalizadoresNF, decimal desconto,
                                                                   decimal acrescimo, decimal cancelamento)
        {
            // The list always has 23 entries in a fixed order: 16 named totalizers (0..15), four
            // empty placeholders (16..19), then desconto, cancelamento and acrescimo (20..22).
            // Consumers can index it by position.
            List<TotalizadorNaoFiscalIF> tNFs = new List<TotalizadorNaoFiscalIF>();

            //contadores de operação não fiscal;
            string[] cTnFs = new String[16];
            string[] rTnFs = new String[16];

            for (int i = 0; i < 21; i++)
            {
                TotalizadorNaoFiscalIF tnf = new TotalizadorNaoFiscalIF();
                //PARTE DE CEO TOTALIZADORES NAO FISCAIS
                if (i < 16)
                {
                    // Valor is parsed from the contadores entry and Ceo from the registradores
                    // entry; all three input arrays must hold at least 16 entries.
                    cTnFs[i] = contadores[i];
                    tnf.Nome = nomesTotalizadoresNF[i];
                    tnf.Valor = FormataDecimal(cTnFs[i]);
                    tnf.Ceo = registradores[i].ToInt32();
                    tNFs.Add(tnf);
                }

                // Blank entries keep indices 16..19 occupied, so the three adjustment totals
                // always land at 20..22.
                if (i > 15 && i < 20)
                {
                    tNFs.Add(new TotalizadorNaoFiscalIF());
                }

                if (i > 19)
                {
                    // Only i = 20 reaches this branch. Cancelamento is added before acrescimo even
                    // though it is created after it, so the final order is desconto, cancelamento,
                    // acrescimo, each with Ceo 0.
                    TotalizadorNaoFiscalIF tnfDesconto = new TotalizadorNaoFiscalIF() { Nome = "desconto", Valor = desconto, Ceo = 0 };
                    tNFs.Add(tnfDesconto);
                    TotalizadorNaoFiscalIF tnfCancelamento = new TotalizadorNaoFiscalIF() { Nome = "cancelamento", Valor = cancelamento, Ceo = 0 };
                    TotalizadorNaoFiscalIF tnfAcrescimo = new TotalizadorNaoFiscalIF() { Nome = "acrescimo", Valor = acrescimo, Ceo = 0 };
                    tNFs.Add(tnfCancelamento);
                    tNFs.Add(tnfAcrescimo);
                }
            }
            return tNFs;
        }

        private static void CopiaDllsPastaDrivers()
        {
            try
            {
                // The source and destination paths are built from the process's current directory
                // at call time, not from where the assembly lives. Each native driver file and its
                // supporting files is copied up from the drivers subfolder, with overwrite set,
                // and any exception is swallowed.
                string pasta = Directory.GetCurrentDirectory() + "\\drivers\\ecf\\bematech\\";

                FileHelper.TryCopy(pasta + @"\bemaFi32.dll", Directory.GetCurrentDirectory() + @"\bemaFi32.dll", true);
                FileHelper.TryCopy(pasta + @"\bemaFi64.dll", Directory.GetCurrentDirectory() + @"\bemaFi64.dll", true);
                FileHelper.TryCopy(pasta + @"\BemaMFD.dll", Directory.GetCurrentDirectory() + @"\BemaMFD.dll", true);
                FileHelper.TryCopy(pasta + @"\BemaMFD2.dll", Directory.GetCurrentDirectory() + @"\BemaMFD2.dll", true);
                FileHelper.TryCopy(pasta + @"\AX6R32.dll", Directory.GetCurrentDirectory() + @"\AX6R32.dll", true);
                FileHelper.TryCopy(pasta + @"\DAO350.dll", Directory.GetCurrentDirectory() + @"\DAO350.dll", true);
                FileHelper.TryCopy(pasta + @"\DAO2535.tlb", Directory.GetCurrentDirectory() + @"\DAO2535.tlb", true);
                FileHelper.TryCopy(pasta + @"\MSJET35.dll", Directory.GetCurrentDirectory() + @"\MSJET35.dll", true);
            }
            catch { }
        }

        /// <summary>
        /// valida o valor do item e formata para o ECF
        /// </summary>
        /// <param name="valor"></param>
        /// <param name="strVlr"></param>
        /// <param name="numDecValr"></param>
        /// <returns></returns>
        public RetornoIF ValidaValorItemBematech(decimal valor, out string strVlr, short numDecValr)
        {
            // Validation runs in this order: a negative value or an integer part above the limit
            // gives ValorInvalido, zero gives Valor_Maior_Zero, and anything else is formatted. On
            // any error Retorno stays NaoExecutado and strVlr stays empty.
            RetornoIF retorno = new RetornoIF();
            retorno.Retorno = RetornoIF.RetornaMensagem((int)Metodos.NaoExecutado);
            strVlr = "";
            int iValorMax = 999999;

            try
            {
                // A decimal count of 0 means 2 decimals, and 3 decimals lowers the integer limit
                // from 999999 to 99999.
                short numDecimais = (numDecValr == 0 ? (short)2 : numDecValr);

                if (numDecimais == 3)
                    iValorMax = 99999;

                if ((valor < 0) || (valor.ToInt32() > iValorMax))
                    retorno.Erros.Add(RetornoIF.RetornaMensagem((int)Mensagens.ValorInvalido));
                else if (valor == 0)
                    retorno.Erros.Add(RetornoIF.RetornaMensagem((int)Mensagens.Valor_Maior_Zero));
                else
                {
                    // The test is on the raw numDecValr, so a count of 0, 1 or 2 gets an extra "0"
                    // after ToDecimalFormat. For example, numDecValr 0 formats with 2 decimals and
                    // then appends "0".
                    if (numDecValr > 2)
                        strVlr = valor.ToDecimalFormat(numDecimais);
                    else
                        strVlr = valor.ToDecimalFormat(numDecimais) + "0";

                    retorno.Retorno = RetornoIF.RetornaMensagem((int)Metodos.Executado);
                }
            }
            catch
            {
                retorno.Retorno = RetornoIF.RetornaMensagem((int)Metodos.NaoExecutado);
                retorno.Erros.Add(RetornoIF.RetornaMensagem((int)Mensagens.ErroGenerico));
            }
            return retorno;
        }

        /// <summary>
        /// valida a quantidade do item e formata para o ECF
        /// </summary>
        /// <param name="qtde"></param>
        /// <param name="strQtde"></param>
        /// <param name="numDecQtdade"></param>
        /// <returns></returns>
        public RetornoIF ValidaQtdeBematech(decimal qtde, out string strQtde, short numDecQtdade)
        {
            // Zero and negative quantities share the QtdeInvalida message, unlike the value check,
            // which reports zero separately. On error strQtde stays empty and Retorno stays
            // NaoExecutado.
            RetornoIF retorno = new RetornoIF();
            retorno.Retorno = RetornoIF.RetornaMensagem((int)Metodos.NaoExecutado);
            strQtde = "";
            int iQtdeMax = 99999;

            try
            {
                // A decimal count of 0 means 3 decimals. The limit is 999 for 4 decimals and 9999
                // otherwise, so the initial 99999 is always replaced.
                short numDecimais = (numDecQtdade == 0 ? (short)3 : numDecQtdade);

                if (numDecimais == 4)
                    iQtdeMax = 999;
                else
                    iQtdeMax = 9999;

                if (qtde <= 0 || qtde.ToInt32() > iQtdeMax)
                    retorno.Erros.Add(RetornoIF.RetornaMensagem((int)Mensagens.QtdeInvalida));
                else
                {
                    // Only a caller count of exactly 2 gets a trailing "0"; the default (0 meaning
                    // 3) and the other counts use ToDecimalFormat as is.
                    if (numDecQtdade == 2)
                        strQtde = qtde.ToDecimalFormat(numDecimais) + "0";
                    else
                        strQtde = qtde.ToDecimalFormat(numDecimais);

                    retorno.Retorno = RetornoIF.RetornaMensagem((int)Metodos.Executado);
                }
            }
            catch
            {
                retorno.Retorno = RetornoIF.RetornaMensagem((int)Metodos.NaoExecutado);
                retorno.Erros.Add(RetornoIF.RetornaMensagem((int)Mensagens.ErroGenerico));
            }
            return retorno;
        }

        /// <summary>
        /// Trata o numero de retorno e convert para RetornoIF.
        /// </summary>
        /// <param name="numRetorno"></param>
        /// <param name="retorno"></param>
        /// <returns></returns>
        public int TrataRetorno(int numRetorno, out RetornoIF retorno)
        {
            // The int result is always 0; the outcome is carried by retorno. Retorno becomes
            // Executado only for numRetorno 1, which is why callers test for that code before
            // parsing.
            retorno = new RetornoIF();
            retorno.Retorno = RetornoIF.RetornaMensagem((int)Metodos.NaoExecutado);

            // Code -11 only sets warning 1; Retorno stays NaoExecutado and no error is added.
            if (numRetorno == -11)
            {
                retorno.Aviso = RetornaAviso(1);
                
            }
            else if (numRetorno == -27 && this.RetornoImpressora().Mensagem == "Papel acabando.")
            {
                retorno.Aviso = RetornaAviso(2);                
            }
            else if (numRetorno == 1)
            {
                retorno.Retorno = RetornaErro(numRetorno);
            }
            else
            {
                // Every other code, 0 included, adds warning 3 plus the RetornaErro message. A
                // code RetornaErro does not map adds an empty MensagemIF to Erros.
                retorno.Aviso = RetornaAviso(3);
                retorno.Erros.Add(RetornaErro(numRetorno));
            }
            return 0;
        }

        public MensagemIF RetornaErro(int numErro)
        {
            MensagemIF msg = new MensagemIF();
            // Codes 0 and -27 use the message from the printer's own status; an unmapped code
            // returns a new empty MensagemIF.
            switch (numErro)
            {
                case -36:
                    msg = RetornoIF.RetornaMensagem((Int32)Mensagens.Perda_de_Conec);
                    break;
                case -30:
                    msg = RetornoIF.RetornaMensagem((Int32)Mensagens.ECF_Desligada);
                    break;
                case -27:
                    msg = this.RetornoImpressora();
                    break;
                case 0:
                    msg = this.RetornoImpressora();
                    break;
                case 1:
                    msg = RetornoIF.RetornaMensagem((Int32)Metodos.Executado);
                    break;
                case -1:
                    msg = RetornoIF.RetornaMensagem((int)Metodos.NaoExecutado);
                    break;
                case -2:
                    msg = RetornoIF.RetornaMensagem((Int32)Mensagens.ParametroInvalido);
                    break;
                case -4:
                    msg = RetornoIF.RetornaMensagem((Int32)Mensagens.Nao_Achou_Memoria);
                    break;
                case -5:
                    msg = RetornoIF.RetornaMensagem((Int32)Mensagens.FuncaoNaoExecutada);
                    break;
                case -6:
                    msg = RetornoIF.RetornaMensagem((Int32)Mensagens.Erro_Inesperado);
                    break;
                case -8:
                    msg = RetornoIF.RetornaMensagem((Int32)Mensagens.Erro_Link);
                    break;
                case -24:
                    msg = RetornoIF.RetornaMensagem((Int32)Mensagens.Aliquota_Nao_Programada);
                    break;
            }
            return msg;
        }

        public MensagemIF RetornaAviso(int numAviso)
        {
            MensagemIF msg = new MensagemIF();
            // Values 1 and 2 have their own warnings; every other value gives
            // Aviso_Nao_Identificado.
            if (numAviso == 1)
            {
                msg = RetornoIF.RetornaMensagem((Int32)Avisos.Reducao_Z_Imprimida);
            }
            else if (numAviso == 2)
            {
                msg = RetornoIF.RetornaMensagem((Int32)Avisos.ECF_Aviso_Papel_Acabando);
            }
            else
            {
                msg = RetornoIF.RetornaMensagem((Int32)Avisos.Aviso_Nao_Identificado);
            }
            return msg;
        }

        public MensagemIF RetornaMetodo(int numMetodo)
        {
            MensagemIF msg = new MensagemIF();
            // Only 0 and 1 are mapped; any other number returns an empty MensagemIF.
            switch (numMetodo)
            {
                case 0:
                    msg = RetornoIF.RetornaMensagem((Int32)Metodos.NaoExecutado);
                    break;
                case 1:
                    msg = RetornoIF.RetornaMensagem((Int32)Metodos.Executado);
                    break;
            }
            return msg;
        }

        /// <summary>
        /// le os dados de marca/modelo/versao_SB/num_serie_mfd/num_fabric_mfd/num_ecf/num_loja
        /// </summary>
        /// <param name="infoIF"></param>
        /// <returns></returns>
        public RetornoIF LeInformacaoIF(out InformacaoIF infoIF)
        {
            // Retorno starts as Indefinido. The serial-number read is the only call whose result
            // is checked, and the other fields are read only when it succeeds.
            infoIF = new InformacaoIF();
            RetornoIF retorno = new RetornoIF {Retorno = RetornoIF.RetornaMensagem((int) Metodos.Indefinido)};

            try
            {
                //NUMERO DE SERIE DA IMPRESSORA
                int ret = 0;
                // The 15-space string sizes the buffer the driver fills through ref; the firmware
                // version and the cash register number use 4-space buffers the same way.
                string serieAndar = new string(' ', 15);
                ret = BemaFi.Bematech_FI_NumeroSerie(ref serieAndar);
                TrataRetorno(ret, out retorno);
                if (retorno.Retorno.Codigo == (Int32)Metodos.Executado)
                {
                    System.Text.StringBuilder serie_MFD = new StringBuilder(21);
                    BemaFi.Bematech_FI_NumeroSerieMFD(serie_MFD);
                    string versao = new string(' ', 4);
                    BemaFi.Bematech_FI_VersaoFirmware(ref versao);
                    infoIF.Marca = "Bematech";
                    infoIF.Modelo = "ECF-IF";
                    infoIF.VersaoSbGravado = versao;
                    infoIF.NumSerieMfd = serieAndar;
                    // Substring(0, 20) needs at least 20 characters in the MFD serial buffer;
                    // fewer throw, and the catch below marks the call NaoExecutado.
                    infoIF.NumFabricacao = serie_MFD.ToString().Substring(0, 20);
                    string num_ecf = new string(' ', 4);
                    BemaFi.Bematech_FI_NumeroCaixa(ref num_ecf);
                    infoIF.NumEcf = num_ecf.ToInt32();
                    EmpresaIF empresa;
                    // The company read's own RetornoIF is discarded; infoIF.Empresa gets whatever
                    // EmpresaIF that method filled, blank on its failure.
                    LeCadastroEmpresa(out empresa);
                    infoIF.Empresa = empresa;
                }

                // Tratamento de Avisos
                if (retorno.Erros.Count > 0 && !retorno.Erros.Exists(e => e.Codigo == 258))
                {
                    RetornoIF retornoAux = this.RetornaStatus(eCodPortaCOM.IF_JSwitch);
                    if (retornoAux.Retorno.Codigo != (Int32)Avisos.ECF_RegistrosExcedidos)
                    {
                        retorno = ConverteRetornoStatusEmRetornoPadrao(retornoAux);
                    }
                }
            }
            catch (Exception ex)
            {
                // The catch reuses the current retorno, so messages added before the exception
                // remain and ErroGenerico is appended after them.
                retorno.Retorno = RetornoIF.RetornaMensagem((int) Metodos.NaoExecutado);
                retorno.Erros.Add(RetornoIF.RetornaMensagem((int) Mensagens.ErroGenerico, ex));
            }
            return retorno;
        }

        /// <summary>
        /// recupera cnpj, im, ie, loja_id e empresa nome_empresa- nome_fantasia- num_loja
        /// </summary>
        /// <param name="empresa"></param>
        /// <returns></returns>
        public RetornoIF LeCadastroEmpresa(out EmpresaIF empresa)
        {
            // Only the CNPJ read is checked. IM, IE and the store number are read only after it
            // succeeds, and their padded 20- or 4-space buffers are trimmed or converted before
            // being stored.
            empresa = new EmpresaIF();
            RetornoIF retorno = new RetornoIF();
            retorno.Retorno = RetornoIF.RetornaMensagem((int)Metodos.Indefinido);

            int ret = 0;
            try
            {
                string CNPJ = new string(' ', 20);
                string IM = new string(' ', 20);
                string IE = new string(' ', 20);
                string razaoSocial = null;
                string nomeFantasia = null;
                string endereco = null;
                string numLoja = new string(' ', 4);
                ret = BemaFi.Bematech_FI_CNPJMFD(ref CNPJ);
                TrataRetorno(ret, out retorno);
                if (retorno.Retorno.Codigo == (Int32) Metodos.Executado)
                {
                    BemaFi.Bematech_FI_InscricaoMunicipalMFD(ref IM);
                    BemaFi.Bematech_FI_InscricaoEstadualMFD(ref IE);
                    BemaFi.Bematech_FI_NumeroLoja(ref numLoja);
                    empresa.Cnpj = CNPJ.Trim();
                    empresa.IM = IM.Trim();
                    empresa.IE = IE.Trim();
                    empresa.RazaoSocial = razaoSocial;
                    empresa.Fantasia = nomeFantasia;
                    empresa.Endereco = endereco;
                    empresa.NumLoja = numLoja.ToInt32();
                }
            }
            catch (Exception ex)
            {
                retorno.Retorno = RetornoIF.RetornaMensagem((int) Metodos.NaoExecutado);
                retorno.Erros.Add(RetornoIF.RetornaMensagem((int) Mensagens.ErroGenerico, ex));
            }
            return retorno;
        }

        /// <summary>
        /// testado funcionando - leitura cadastro aliquotas, retorna array de string e popula vetor aliquotas
        /// </summary>
        /// <param name="aliquotas"></param>
        /// <returns></returns>
        public RetornoIF LeCadastroAliquotas(out AliquotasIF aliquotas)
        {
            // ICMS and ISS rates are read by two driver calls. An ICMS failure does not stop the
            // ISS read, and the final retorno reports the ICMS failure first when there is one.
            RetornoIF retorno = new RetornoIF {Retorno = RetornoIF.RetornaMensagem((int) Metodos.Indefinido)};
            string[] icms = new string[15];
            aliquotas = new AliquotasIF();
            try
            {
                string union = new string(' ', 150);
                int ret = BemaFi.Bematech_FI_RetornoAliquotas(ref union);
                TrataRetorno(ret, out retorno);
                if (retorno.Retorno.Codigo == (Int32)Metodos.Executado)
                {
                    // Split sizes the array by the number of commas in the trimmed buffer, so the
                    // 15 slots allocated above are replaced here.
                    icms = union.Trim().Split(',');
                    PreencherAliquotasIcms(icms, ref aliquotas);
                }

                // A fresh 150-space buffer is handed to the ISS call because the previous ref call
                // replaced union with the ICMS text.
                union = new string(' ', 150);
                RetornoIF retornoIcms = retorno;
                ret = BemaFi.Bematech_FI_VerificaAliquotasIss(ref union);
                // The ISS read replaces retorno; an ICMS failure is restored afterwards so it is
                // still returned to the caller.
                TrataRetorno(ret, out retorno);
                if (retorno.Retorno.Codigo == (Int32)Metodos.Executado)
                {
                    icms = union.Trim().Split(',');
                    PreencherAliquotasIss(icms, ref aliquotas);
                }
                // Example: ICMS succeeds and ISS fails, so the ISS failure is returned; ICMS fails
                // and ISS succeeds, so the saved ICMS failure is returned.
                if (retornoIcms.Retorno.Codigo != (Int32)Metodos.Executado)
                    retorno = retornoIcms;
            }
            catch (Exception ex)
            {
                retorno.Retorno = RetornoIF.RetornaMensagem((int) Metodos.NaoExecutado);
                retorno.Erros.Add(RetornoIF.RetornaMensagem((int) Mensagens.ErroGenerico, ex));
            }
            return retorno;
        }

        /// <summary>
        /// le cadastro de totalizadores nao fiscais, retorna array de string
        /// </summary>
        /// <param name="totalizadoresNaoFiscais"></param>
        /// <returns></returns>
        public RetornoIF LeCadastroTotalizadoresNaoFiscais(out string[] totalizadoresNaoFiscais)
        {
            int ret = 0;
            // There are always 20 slots; any slot not filled stays null, including all 20 when the
            // read fails.
            totalizadoresNaoFiscais = new string[20];
            RetornoIF retorno = new RetornoIF();
            retorno.Retorno = RetornoIF.RetornaMensagem((int)Metodos.Indefinido);
            try
            {
                string TNFs_parametrizados = new string(' ', 179);
                ret = BemaFi.Bematech_FI_VerificaTotalizadoresNaoFiscais(ref TNFs_parametrizados);
                TrataRetorno(ret, out retorno);
                if (retorno.Retorno.Codigo == (Int32)Metodos.Executado)
                {
                    int vigula = TNFs_parametrizados.IndexOf(',');
                    // A comma after position 0 means a list. Each entry's first 19 characters,
                    // trimmed, go to slot i, so every entry must have at least 19 characters and
                    // there can be at most 20 entries. Otherwise the catch reports ErroGenerico
                    // and keeps the slots already filled.
                    if (TNFs_parametrizados.IndexOf(',') > 0)
                    {
                        string[] totalizador = TNFs_parametrizados.Split(',');
                        for (int i = 0; i < totalizador.Length; i++)
                        {
                            totalizadoresNaoFiscais[i] = totalizador[i].Substring(0, 19);
                            totalizadoresNaoFiscais[i] = totalizadoresNaoFiscais[i].Trim();
                        }
                    }
                    else
                    {
                        // Without a usable comma only one totalizer is taken, from the first 16
                        // characters of the buffer; 3 entries of 19 characters, by contrast, fill
                        // slots 0..2 and leave 3..19 null.
                        string aux = TNFs_parametrizados.Substring(0, 16).Trim();
                        totalizadoresNaoFiscais[0] = aux;
                    }
                }
            }
            catch (Exception ex)
            {
                retorno.Retorno = RetornoIF.RetornaMensagem((int)Metodos.NaoExecutado);
                retorno.Erros.Add(RetornoIF.RetornaMensagem((int)Mensagens.ErroGenerico, ex));
            }
            return retorno;
        }

        /// <summary>
        /// le cadastro de formas de pagamento, retorna array de string
        /// nunca foi testada - teria que cadastrar meios de pagamentos antes
        /// </summary>
        /// <param name="formasPagto"></param>
        /// <returns></returns>
        public RetornoIF LeCadastroFormasPagto(out String[] formasPagto)
        {
            // An empty array, not null, is what the caller gets when the read fails or throws.
            formasPagto = new String[0];
            int ret = 0;
            RetornoIF retorno = new RetornoIF();
            retorno.Retorno = RetornoIF.RetornaMensagem((int)Metodos.Indefinido);
            try
            {
                // The driver fills a 3016-space buffer through ref, and the raw text is parsed by
                // PreencheArrayDeFormasPagto only after a successful read.
                string buffer = new string(' ', 3016);
                ret = BemaFi.Bematech_FI_VerificaFormasPagamento(ref buffer);
                TrataRetorno(ret, out retorno);
                if (retorno.Retorno.Codigo == (Int32)Metodos.Executado)
                {
                    formasPagto = PreencheArrayDeFormasPagto(buffer);
                }
            }
            catch (Exception ex)
            {
                retorno.Retorno = RetornoIF.RetornaMensagem((int)Metodos.NaoExecutado);
                retorno.Erros.Add(RetornoIF.RetornaMensagem((int)Mensagens.ErroGenerico, ex));
            }
            return retorno;
        }

        /// <summary>
        /// le cadastro de relatorios gerencias, retorna array de string
        /// </summary>
        /// <param name="relatoriosGerenciais"></param>
        /// <returns></returns>
        public RetornoIF LeCadastroRelatoriosGerenciais(out string[] relatoriosGerenciais)
        {
            // Twenty slots always exist; they stay null if the read fails and become String.Empty
            // for unused registrations.
            relatoriosGerenciais = new string[20];
            int ret = 0;
            RetornoIF retorno = new RetornoIF();
            retorno.Retorno = RetornoIF.RetornaMensagem((int)Metodos.Indefinido);
            try
            {
                // The StringBuilder capacity of 659 bounds the text the driver call can return; it
                // is split on commas into one entry per report.
                System.Text.StringBuilder string_CRG = new StringBuilder(659);
                ret = BemaFi.Bematech_FI_VerificaRelatorioGerencialMFD(string_CRG);
                TrataRetorno(ret, out retorno);
                if (retorno.Retorno.Codigo == (Int32)Metodos.Executado)
                {
                    string[] array_CRG = string_CRG.ToString().Split(',');
                    for (int i = 0; i < 20; i++)
                    {
                        // Each entry skips its first 4 characters and takes the next 17 as the
                        // name, so entries need at least 21 characters and there must be at least
                        // 20 of them. Otherwise the catch reports ErroGenerico and earlier slots
                        // keep their values.
                        string nome_CRG = array_CRG[i].Substring(4, 17).Trim();
                        // A blank name, or one for which HasAllCharsOfFirst is true, counts as an
                        // unused slot and is stored as String.Empty.
                        if (nome_CRG == "" || nome_CRG.HasAllCharsOfFirst())
                            relatoriosGerenciais[i] = String.Empty;
                        else
                            relatoriosGerenciais[i] = nome_CRG;
                    }
                }
            }
            catch (Exception ex)
            {
                retorno.Retorno = RetornoIF.RetornaMensagem((int)Metodos.NaoExecutado);
                retorno.Erros.Add(RetornoIF.RetornaMensagem((int)Mensagens.ErroGenerico, ex));
            }
            return retorno;
        }
        #endregion
    }
}
