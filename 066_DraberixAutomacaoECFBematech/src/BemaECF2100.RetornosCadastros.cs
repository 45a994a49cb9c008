/*
 * Reads and decodes the fiscal printer's registration data and counters through the native BemaFi
 * calls, and turns their numeric return codes into RetornoIF results. Each LeCadastro and
 * LeInformacao method works the same way: it fills a preallocated string or StringBuilder buffer,
 * passes the native code to TrataRetorno, and parses the buffer only when the resulting
 * Retorno.Codigo is 1. Fixed-width fields are cut out of comma-separated replies by position, so
 * the buffer sizes and offsets must stay in step with the reply layout. Helper methods copy parsed
 * values into the numbered AliquotasIF, RelatoriosIF and totalizer slots. A separate helper builds
 * a short file name from a date.
 */
using Draberix.Automacao.ECF;
using Draberix.Framework.Core;
using Draberix.Framework.IO;

using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using NC = System.Convert;

namespace Draberix.Automacao.ECF.Bematech
{
    public partial class BemaECF2100 : BemaECF, IECF
    {
        #region Manipulação de arquivos

        /// <summary>
        /// Builds the name as serial + "." + one character each for day and month, then the
        /// two-digit year or one letter. Values 1 to 9 lose their leading zero and 10 to 31 become
        /// letters A to V. For example, data "150312" gives day "15" → "F", month "03" → "3" and
        /// year "12" → "C", so the result is serial + ".F3C". Years outside 10–31 stay as two
        /// digits, so "09" stays "09". Any exception, such as a null data or one shorter than six
        /// characters, is swallowed and "" is returned.
        /// </summary>
        public string NomeArquivoNFP(string data, string serial)
        {
            string nArq = "";
            string dia = "";
            string mes = "";
            string ano = "";

            try
            {
                // Expects data as ddmmyy; only the first six characters are read.
                dia = data.Substring(0, 2);
                mes = data.Substring(2, 2);
                ano = data.Substring(4, 2);

                // Strips a leading zero so days 1 to 9 become a single digit, which the switch
                // below leaves as they are.
                dia = dia.Substring(0, 1) == "0" ? dia = dia.Substring(1, 1) : dia;

                switch (dia)
                {
                    case "10":
                        dia = "A";
                        break;

                    case "11":
                        dia = "B";
                        break;

                    case "12":
                        dia = "C";
                        break;

                    case "13":
                        dia = "D";
                        break;

                    case "14":
                        dia = "E";
                        break;

                    case "15":
                        dia = "F";
                        break;

                    case "16":
                        dia = "G";
                        break;

                    case "17":
                        dia = "H";
                        break;

                    case "18":
                        dia = "I";
                        break;

                    case "19":
                        dia = "J";
                        break;

                    case "20":
                        dia = "K";
                        break;

                    case "21":
                        dia = "L";
                        break;

                    case "22":
                        dia = "M";
                        break;

                    case "23":
                        dia = "N";
                        break;

                    case "24":
                        dia = "O";
                        break;

                    case "25":
                        dia = "P";
                        break;

                    case "26":
                        dia = "Q";
                        break;

                    case "27":
                        dia = "R";
                        break;

                    case "28":
                        dia = "S";
                        break;

                    case "29":
                        dia = "T";
                        break;

                    case "30":
                        dia = "U";
                        break;

                    case "31":
                        dia = "V";
                        break;
                }

                // Same leading-zero rule as for the day; only months 10 to 12 become letters.
                mes = mes.Substring(0, 1) == "0" ? mes = mes.Substring(1, 1) : mes;

                switch (mes)
                {
                    case "10":
                        mes = "A";
                        break;

                    case "11":
                        mes = "B";
                        break;

                    case "12":
                        mes = "C";
                        break;
                }

                // The year keeps both digits before this switch, so a year below 10 is not
                // shortened to one character.
                switch (ano)
                {
                    case "10":
                        ano = "A";
                        break;

                    case "11":
                        ano = "B";
                        break;

                    case "12":
                        ano = "C";
                        break;

                    case "13":
                        ano = "D";
                        break;

                    case "14":
                        ano = "E";
                        break;

                    case "15":
                        ano = "F";
                        break;

                    case "16":
                        ano = "G";
                        break;

                    case "17":
                        ano = "H";
                        break;

                    case "18":
                        ano = "I";
                        break;

                    case "19":
                        ano = "J";
                        break;

                    case "20":
                        ano = "K";
                        break;

                    case "21":
                        ano = "L";
                        break;

                    case "22":
                        ano = "M";
                        break;

                    case "23":
                        ano = "N";
                        break;

                    case "24":
                        ano = "O";
                        break;

                    case "25":
                        ano = "P";
                        break;

                    case "26":
                        ano = "Q";
                        break;

                    case "27":
                        ano = "R";
                        break;

                    case "28":
                        ano = "S";
                        break;

                    case "29":
                        ano = "T";
                        break;

                    case "30":
                        ano = "U";
                        break;

                    case "31":
                        ano = "V";
                        break;
                }

                // nArq is set only here, so any failure above leaves the returned name empty.
                nArq = serial + "." + dia + mes + ano;
            }
            catch
            { }
            return nArq;
        }

        #endregion Manipulação de arquivos

        #region Métodos Auxiliares

        /// <summary>
        /// Fills contadores.CRG with the 20 management-report names read from the printer and a
        /// 4-digit counter for each. The names come from LeCadastroRelatoriosGerenciais, whose
        /// RetornoIF is ignored here. If that read failed, its entries stay null and become the
        /// names. CRG is always replaced by a new RelatoriosIF, so an empty crgs leaves only the
        /// fresh object. There is no try block, so a crgs too short for the offsets below makes
        /// Substring throw to the caller.
        /// </summary>
        private void PreencherListaDeContadorRelatorioGerencial(string crgs, ref ContadoresIF contadores)
        {
            string[] descricoes;
            LeCadastroRelatoriosGerenciais(out descricoes);
            contadores.CRG = new RelatoriosIF();

            if (!string.IsNullOrEmpty(crgs))
            {
                int _posicao;
                for (int i = 0; i < 20; i++)
                {
                    // A reply longer than 120 characters holds one 22-character record per report,
                    // and the counter is its first 4 characters. A shorter reply is a plain run of
                    // 4-digit counters. For i = 3 the offset is 66 in the long layout and 12 in
                    // the short one.
                    if (crgs.Length > 120)
                    {
                        _posicao = i * 22;
                    }
                    else
                    {
                        _posicao = i * 4;
                    }

                    // Index i maps to report R(i+1), so case 0 fills R01 and case 19 fills R20.
                    switch (i)
                    {
                        case 0:
                            contadores.CRG.R01.Nome = descricoes[i];
                            contadores.CRG.R01.CER = crgs.Substring(_posicao, 4).ToInt32();
                            break;
                        case 1:
                            contadores.CRG.R02.Nome = descricoes[i];
                            contadores.CRG.R02.CER = crgs.Substring(_posicao, 4).ToInt32();
                            break;
                        case 2:
                            contadores.CRG.R03.Nome = descricoes[i];
                            contadores.CRG.R03.CER = crgs.Substring(_posicao, 4).ToInt32();
                            break;
                        case 3:
                            contadores.CRG.R04.Nome = descricoes[i];
                            contadores.CRG.R04.CER = crgs.Substring(_posicao, 4).ToInt32();
                            break;
                        case 4:
                            contadores.CRG.R05.Nome = descricoes[i];
                            contadores.CRG.R05.CER = crgs.Substring(_posicao, 4).ToInt32();
                            break;
                        case 5:
                            contadores.CRG.R06.Nome = descricoes[i];
                            contadores.CRG.R06.CER = crgs.Substring(_posicao, 4).ToInt32();
                            break;
                        case 6:
                            contadores.CRG.R07.Nome = descricoes[i];
                            contadores.CRG.R07.CER = crgs.Substring(_posicao, 4).ToInt32();
                            break;
                        case 7:
                            contadores.CRG.R08.Nome = descricoes[i];
                            contadores.CRG.R08.CER = crgs.Substring(_posicao, 4).ToInt32();
                            break;
                        case 8:
                            contadores.CRG.R09.Nome = descricoes[i];
                            contadores.CRG.R09.CER = crgs.Substring(_posicao, 4).ToInt32();
                            break;
                        case 9:
                            contadores.CRG.R10.Nome = descricoes[i];
                            contadores.CRG.R10.CER = crgs.Substring(_posicao, 4).ToInt32();
                            break;
                        case 10:
                            contadores.CRG.R11.Nome = descricoes[i];
                            contadores.CRG.R11.CER = crgs.Substring(_posicao, 4).ToInt32();
                            break;
                        case 11:
                            contadores.CRG.R12.Nome = descricoes[i];
                            contadores.CRG.R12.CER = crgs.Substring(_posicao, 4).ToInt32();
                            break;
                        case 12:
                            contadores.CRG.R13.Nome = descricoes[i];
                            contadores.CRG.R13.CER = crgs.Substring(_posicao, 4).ToInt32();
                            break;
                        case 13:
                            contadores.CRG.R14.Nome = descricoes[i];
                            contadores.CRG.R14.CER = crgs.Substring(_posicao, 4).ToInt32();
                            break;
                        case 14:
                            contadores.CRG.R15.Nome = descricoes[i];
                            contadores.CRG.R15.CER = crgs.Substring(_posicao, 4).ToInt32();
                            break;
                        case 15:
                            contadores.CRG.R16.Nome = descricoes[i];
                            contadores.CRG.R16.CER = crgs.Substring(_posicao, 4).ToInt32();
                            break;
                        case 16:
                            contadores.CRG.R17.Nome = descricoes[i];
                            contadores.CRG.R17.CER = crgs.Substring(_posicao, 4).ToInt32();
                            break;
                        case 17:
                            contadores.CRG.R18.Nome = descricoes[i];
                            contadores.CRG.R18.CER = crgs.Substring(_posicao, 4).ToInt32();
                            break;
                        case 18:
                            contadores.CRG.R19.Nome = descricoes[i];
                            contadores.CRG.R19.CER = crgs.Substring(_posicao, 4).ToInt32();
                            break;
                        case 19:
                            contadores.CRG.R20.Nome = descricoes[i];
                            contadores.CRG.R20.CER = crgs.Substring(_posicao, 4).ToInt32();
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Reads the partial totalizers into a buffer of capacity 889 and splits it on commas.
        /// Field 0 holds sixteen 14-character ICMS values, read at offsets 0, 14, … 210, so it
        /// needs at least 224 characters. Each value is added to totalIcmsTributado, which
        /// accumulates onto the caller's starting value and is not reset. Fields 1 to 6 become the
        /// accumulated values of II01, NI01, FI01, IS01, NS01 and FS01, in that order. A reply with
        /// fewer than seven fields throws IndexOutOfRangeException to the caller.
        /// </summary>
        private static AliquotasIF AdicionaTotalizadoresFiscais(ref decimal totalIcmsTributado, ref decimal totalIssqnTributado, ref AliquotasIF aliquotasIf)
        {
            StringBuilder _valoresFiscais = new StringBuilder(889);
            BemaFi.Bematech_FI_VerificaTotalizadoresParciaisMFD(_valoresFiscais);
            string[] _tmpValoresFiscais = _valoresFiscais.ToString().Split(',');

            string[] _icms = new string[16];
            string[] _iss = new string[14];

            // ICMS
            int _posicaoString = 0;
            for (int i = 0; i < 16; i++)
            {
                _icms[i] = _tmpValoresFiscais[0].Substring(_posicaoString, 14);
                _posicaoString += 14;
                totalIcmsTributado += _icms[i].FormataDecimal();
            }

            _posicaoString = 0;

            // PreencherAliquotas
            aliquotasIf = PreencherValorAliquotasICMS(_icms, ref aliquotasIf);
            aliquotasIf = PreencherValorAliquotasISS(_iss, ref aliquotasIf);

            decimal II01 = _tmpValoresFiscais[1].FormataDecimal();
            aliquotasIf.II01.VlrAcumulado = II01;
            decimal NI01 = _tmpValoresFiscais[2].FormataDecimal();
            aliquotasIf.NI01.VlrAcumulado = NI01;
            decimal FI01 = _tmpValoresFiscais[3].FormataDecimal();
            aliquotasIf.FI01.VlrAcumulado = FI01;
            decimal IS01 = _tmpValoresFiscais[4].FormataDecimal();
            aliquotasIf.IS01.VlrAcumulado = IS01;
            decimal NS01 = _tmpValoresFiscais[5].FormataDecimal();
            aliquotasIf.NS01.VlrAcumulado = NS01;
            decimal FS01 = _tmpValoresFiscais[6].FormataDecimal();
            aliquotasIf.FS01.VlrAcumulado = FS01;

            return aliquotasIf;
        }

        /// <summary>
        /// Copies icms[i] into TI(i+1).VlrBaseCalculo for i from 0 to 15. The array must hold at
        /// least 16 entries or indexing throws. The same object is returned as well as passed by
        /// ref.
        /// </summary>
        private static AliquotasIF PreencherValorAliquotasICMS(string[] icms, ref AliquotasIF aliquotasIf)
        {
            for (int i = 0; i < 16; i++)
            {
                switch (i)
                {
                    case 0:
                        aliquotasIf.TI01.VlrBaseCalculo = icms[i].FormataDecimal();
                        break;

                    case 1:
                        aliquotasIf.TI02.VlrBaseCalculo = icms[i].FormataDecimal();
                        break;

                    case 2:
                        aliquotasIf.TI03.VlrBaseCalculo = icms[i].FormataDecimal();
                        break;

                    case 3:
                        aliquotasIf.TI04.VlrBaseCalculo = icms[i].FormataDecimal();
                        break;

                    case 4:
                        aliquotasIf.TI05.VlrBaseCalculo = icms[i].FormataDecimal();
                        break;

                    case 5:
                        aliquotasIf.TI06.VlrBaseCalculo = icms[i].FormataDecimal();
                        break;

                    case 6:
                        aliquotasIf.TI07.VlrBaseCalculo = icms[i].FormataDecimal();
                        break;

                    case 7:
                        aliquotasIf.TI08.VlrBaseCalculo = icms[i].FormataDecimal();
                        break;

                    case 8:
                        aliquotasIf.TI09.VlrBaseCalculo = icms[i].FormataDecimal();
                        break;

                    case 9:
                        aliquotasIf.TI10.VlrBaseCalculo = icms[i].FormataDecimal();
                        break;

                    case 10:
                        aliquotasIf.TI11.VlrBaseCalculo = icms[i].FormataDecimal();
                        break;

                    case 11:
                        aliquotasIf.TI12.VlrBaseCalculo = icms[i].FormataDecimal();
                        break;

                    case 12:
                        aliquotasIf.TI13.VlrBaseCalculo = icms[i].FormataDecimal();
                        break;

                    case 13:
                        aliquotasIf.TI14.VlrBaseCalculo = icms[i].FormataDecimal();
                        break;

                    case 14:
                        aliquotasIf.TI15.VlrBaseCalculo = icms[i].FormataDecimal();
                        break;

                    case 15:
                        aliquotasIf.TI16.VlrBaseCalculo = icms[i].FormataDecimal();
                        break;
                }
            }

            return aliquotasIf;
        }

        /// <summary>
        /// Copies iss[i] into TS(i+1).VlrBaseCalculo for i from 0 to 13, but only when the array is
        /// not null and its first entry has text. Otherwise aliquotasIf is returned untouched.
        /// </summary>
        private static AliquotasIF PreencherValorAliquotasISS(string[] iss, ref AliquotasIF aliquotasIf)
        {
            if (iss != null && iss[0].IsNotNullOrEmpty())
            {
                for (int i = 0; i < 14; i++)
                {
                    switch (i)
                    {
                        case 0:
                            aliquotasIf.TS01.VlrBaseCalculo = iss[i].FormataDecimal();
                            break;

                        case 1:
                            aliquotasIf.TS02.VlrBaseCalculo = iss[i].FormataDecimal();
                            break;

                        case 2:
                            aliquotasIf.TS03.VlrBaseCalculo = iss[i].FormataDecimal();
                            break;

                        case 3:
                            aliquotasIf.TS04.VlrBaseCalculo = iss[i].FormataDecimal();
                            break;

                        case 4:
                            aliquotasIf.TS05.VlrBaseCalculo = iss[i].FormataDecimal();
                            break;

                        case 5:
                            aliquotasIf.TS06.VlrBaseCalculo = iss[i].FormataDecimal();
                            break;

                        case 6:
                            aliquotasIf.TS07.VlrBaseCalculo = iss[i].FormataDecimal();
                            break;

                        case 7:
                            aliquotasIf.TS08.VlrBaseCalculo = iss[i].FormataDecimal();
                            break;

                        case 8:
                            aliquotasIf.TS09.VlrBaseCalculo = iss[i].FormataDecimal();
                            break;

                        case 9:
                            aliquotasIf.TS10.VlrBaseCalculo = iss[i].FormataDecimal();
                            break;

                        case 10:
                            aliquotasIf.TS11.VlrBaseCalculo = iss[i].FormataDecimal();
                            break;

                        case 11:
                            aliquotasIf.TS12.VlrBaseCalculo = iss[i].FormataDecimal();
                            break;

                        case 12:
                            aliquotasIf.TS13.VlrBaseCalculo = iss[i].FormataDecimal();
                            break;

                        case 13:
                            aliquotasIf.TS14.VlrBaseCalculo = iss[i].FormataDecimal();
                            break;
                    }
                }
            }

            return aliquotasIf;
        }

        /// <summary>
        /// Builds a fixed list of 23 totalizers. Entries 0 to 15 come from the three parallel
        /// arrays, and each array needs at least 16 elements. Entries 16 to 19 are empty
        /// placeholders. Entries 20 to 22 hold desconto, cancelamento and acrescimo in that order,
        /// each with Ceo 0. Callers that read by position depend on this order.
        /// </summary>
        private static List<TotalizadorNaoFiscalIF> MontaListaTNFS(string[] registradores, string[] contadores, string[] nomesTotalizadoresNF, decimal desconto, decimal acrescimo, decimal cancelamento)
        {
            List<TotalizadorNaoFiscalIF> totais = new List<TotalizadorNaoFiscalIF>();

            string[] _registradoresEstornoTNF = new string[16];

            for (int x = 0; x < 21; x++)
            {
                TotalizadorNaoFiscalIF tot = new TotalizadorNaoFiscalIF();

                if (x < 16)
                {
                    // The value comes from contadores and the Ceo count from registradores. The
                    // two array names point the other way, so keep this pairing when changing it.
                    _registradoresEstornoTNF[x] = contadores[x];
                    tot.Nome = nomesTotalizadoresNF[x];
                    tot.Valor = _registradoresEstornoTNF[x].FormataDecimal();
                    tot.Ceo = registradores[x].ToInt32();
                    totais.Add(tot);
                }
                else if (x > 15 && x < 20)
                {
                    totais.Add(new TotalizadorNaoFiscalIF());
                }
                else if (x > 19)
                {
                    var _desconto = new TotalizadorNaoFiscalIF() { Nome = "desconto", Valor = desconto, Ceo = 0 };
                    totais.Add(_desconto);
                    var _cancelamento = new TotalizadorNaoFiscalIF() { Nome = "cancelamento", Valor = cancelamento, Ceo = 0 };
                    var _acrescimo = new TotalizadorNaoFiscalIF() { Nome = "acrescimo", Valor = acrescimo, Ceo = 0 };
                    totais.Add(_cancelamento);
                    totais.Add(_acrescimo);
                }
            }
            return totais;
        }

        /// <summary>
        /// Copies the Bematech native libraries and their support files from drivers\ecf\bematech
        /// under the current working directory into that directory itself. The paths use
        /// Directory.GetCurrentDirectory(), not the executable's folder, so they depend on where
        /// the process was started. Any exception from the copies is swallowed.
        /// </summary>
        private static void CopiaDllsPastaDrivers()
        {
            try
            {
                string _caminhoDll = Directory.GetCurrentDirectory() + @"\drivers\ecf\bematech\";

                FileHelper.TryCopy(_caminhoDll + @"\bemaFi32.dll", Directory.GetCurrentDirectory() + @"\bemaFi32.dll", true);
                FileHelper.TryCopy(_caminhoDll + @"\bemaFi64.dll", Directory.GetCurrentDirectory() + @"\bemaFi64.dll", true);
                FileHelper.TryCopy(_caminhoDll + @"\BemaMFD.dll", Directory.GetCurrentDirectory() + @"\BemaMFD.dll", true);
                FileHelper.TryCopy(_caminhoDll + @"\BemaMFD2.dll", Directory.GetCurrentDirectory() + @"\BemaMFD2.dll", true);
                FileHelper.TryCopy(_caminhoDll + @"\AX6R32.dll", Directory.GetCurrentDirectory() + @"\AX6R32.dll", true);
                FileHelper.TryCopy(_caminhoDll + @"\DAO350.dll", Directory.GetCurrentDirectory() + @"\DAO350.dll", true);
                FileHelper.TryCopy(_caminhoDll + @"\DAO2535.tlb", Directory.GetCurrentDirectory() + @"\DAO2535.tlb", true);
                FileHelper.TryCopy(_caminhoDll + @"\MSJET35.dll", Directory.GetCurrentDirectory() + @"\MSJET35.dll", true);
            }
            catch
            { }
        }

        #endregion Métodos Auxiliares

        #region Métodos IF

        /// <summary>
        /// Checks a unit price and formats it into strVlr for the printer. numDecValr 0 means 2
        /// decimals. With 3 decimals the integer part is capped at 99999, otherwise at 999999. A
        /// negative or too large value adds error 318, and zero adds error 133. In those cases
        /// strVlr stays "" and Retorno stays message 0. Success sets Retorno to message 1.
        /// </summary>
        public RetornoIF ValidaValorItemBematech(decimal valor, out string strVlr, short numDecValr)
        {
            RetornoIF retorno = new RetornoIF() { Retorno = RetornoIF.RetornaMensagem(0) };
            strVlr = "";
            int maximo = 999999;
            try
            {
                short _casasDecimais = numDecValr == 0 ? (short)2 : numDecValr;
                if (_casasDecimais == 3)
                    maximo = 99999;

                if (valor < 0 || valor.ToInt32() > maximo)
                    retorno.Erros.Add(RetornoIF.RetornaMensagem(318));
                else if (valor == 0)
                    retorno.Erros.Add(RetornoIF.RetornaMensagem(133));
                else
                {
                    // This test uses numDecValr, not _casasDecimais. Inputs 0, 1 and 2 all get a
                    // trailing "0" after formatting, so the string always carries one more digit
                    // than the 2-or-fewer decimals used. Inputs above 2 are formatted as they are.
                    if (numDecValr > 2)
                        strVlr = valor.ToDecimalFormat(_casasDecimais, RoundingRule.AwayFromZero);
                    else
                        strVlr = valor.ToDecimalFormat(_casasDecimais, RoundingRule.AwayFromZero) + "0";

                    retorno.Retorno = RetornoIF.RetornaMensagem(1);
                }
            }
            catch
            {
                retorno.Retorno = RetornoIF.RetornaMensagem(0);
                retorno.Erros.Add(RetornoIF.RetornaMensagem(2));
            }
            return retorno;
        }

        /// <summary>
        /// Checks a quantity and formats it into strQtde. numDecQtdade 0 means 3 decimals. The
        /// integer part is capped at 999 for 4 decimals and at 9999 otherwise, so the initial 99999
        /// is always replaced. Zero or negative values, or values above the cap, add error 255 and
        /// leave strQtde "".
        /// </summary>
        public RetornoIF ValidaQtdeBematech(decimal qtde, out string strQtde, short numDecQtdade)
        {
            RetornoIF retorno = new RetornoIF() { Retorno = RetornoIF.RetornaMensagem(0) };
            strQtde = "";
            int maximo = 99999;
            try
            {
                short _casasDecimais = numDecQtdade == 0 ? (short)3 : numDecQtdade;

                if (_casasDecimais == 4)
                    maximo = 999;
                else
                    maximo = 9999;

                if (qtde <= 0 || qtde.ToInt32() > maximo)
                    retorno.Erros.Add(RetornoIF.RetornaMensagem(255));
                else
                {
                    // A 2-decimal quantity gets a trailing "0" so it matches the 3-decimal width.
                    // Other decimal counts are formatted as they are.
                    if (_casasDecimais == 2)
                        strQtde = qtde.ToDecimalFormat(_casasDecimais, RoundingRule.AwayFromZero) + "0";
                    else
                        strQtde = qtde.ToDecimalFormat(_casasDecimais, RoundingRule.AwayFromZero);

                    retorno.Retorno = RetornoIF.RetornaMensagem(1);
                }
            }
            catch
            {
                retorno.Retorno = RetornoIF.RetornaMensagem(0);
                retorno.Erros.Add(RetornoIF.RetornaMensagem(2));
            }
            return retorno;
        }

        /// <summary>
        /// Turns a native return code into a RetornoIF. The int result is always 0, so callers must
        /// read the out value. Only code 1 sets Retorno to message 1, which is what every caller
        /// here checks for success. Code -11 and code -27 while paper is low only set a warning and
        /// leave Retorno at message 0 with no errors. Every other code, including -27 for another
        /// printer state, sets warning 3 and adds the RetornaErro message.
        /// </summary>
        public int TrataRetorno(int numRetorno, out RetornoIF retorno)
        {
            retorno = new RetornoIF();

            retorno.Retorno = RetornoIF.RetornaMensagem(0);

            if (numRetorno == -11)
            {
                retorno.Aviso = RetornaAviso(1);
            }
            else if (numRetorno == -27 && RetornoImpressora().Mensagem == "Papel acabando.")
            {
                retorno.Aviso = RetornaAviso(2);
            }
            else if (numRetorno == 1)
            {
                retorno.Retorno = RetornaErro(numRetorno);
            }
            else
            {
                retorno.Aviso = RetornaAviso(3);
                retorno.Erros.Add(RetornaErro(numRetorno));
            }

            return 0;
        }

        /// <summary>
        /// Maps known native codes to message numbers. Codes 0 and -27 ask the printer for its
        /// current status message instead. Any code not listed yields an empty new MensagemIF.
        /// </summary>
        public MensagemIF RetornaErro(int numErro)
        {
            MensagemIF erro = new MensagemIF();

            switch (numErro)
            {
                case 0:
                    erro = RetornoImpressora();
                    break;

                case 1:
                    erro = RetornoIF.RetornaMensagem(1);
                    break;

                case -1:
                    erro = RetornoIF.RetornaMensagem(0);
                    break;

                case -2:
                    erro = RetornoIF.RetornaMensagem(3);
                    break;

                case -4:
                    erro = RetornoIF.RetornaMensagem(468);
                    break;

                case -5:
                    erro = RetornoIF.RetornaMensagem(6);
                    break;

                case -6:
                    erro = RetornoIF.RetornaMensagem(7);
                    break;

                case -8:
                    erro = RetornoIF.RetornaMensagem(25);
                    break;

                case -24:
                    erro = RetornoIF.RetornaMensagem(13);
                    break;

                case -27:
                    erro = RetornoImpressora();
                    break;

                case -30:
                    erro = RetornoIF.RetornaMensagem(54);
                    break;

                case -36:
                    erro = RetornoIF.RetornaMensagem(469);
                    break;
            }

            return erro;
        }

        /// <summary>
        /// Aviso 1 gives message 118 and aviso 2 gives message 251. Any other number, not only 3,
        /// falls through to message 250.
        /// </summary>
        public MensagemIF RetornaAviso(int numAviso)
        {
            MensagemIF erro = new MensagemIF();

            if (numAviso == 1)
            {
                erro = RetornoIF.RetornaMensagem(118);
            }
            else if (numAviso == 2)
            {
                erro = RetornoIF.RetornaMensagem(251);
            }
            else
            {
                erro = RetornoIF.RetornaMensagem(250);
            }

            return erro;
        }

        /// <summary>
        /// Only 0 and 1 are mapped. Any other number returns an empty MensagemIF.
        /// </summary>
        public MensagemIF RetornaMetodo(int numMetodo)
        {
            MensagemIF metodo = new MensagemIF();

            switch (numMetodo)
            {
                case 0:
                    metodo = RetornoIF.RetornaMensagem(0);
                    break;

                case 1:
                    metodo = RetornoIF.RetornaMensagem(1);
                    break;
            }

            return metodo;
        }

        /// <summary>
        /// Reads serial number, firmware version, manufacturing number, terminal number and company
        /// data. It reads them only if the serial-number call returns 1, and the starting -1 result
        /// is replaced by TrataRetorno's. The company read's own RetornoIF is ignored, so its
        /// failure still leaves a successful result here. An exception, such as a manufacturing
        /// number shorter than 20 characters, gives message 0 with error 2.
        /// </summary>
        public RetornoIF LeInformacaoIF(out InformacaoIF infoIF)
        {
            infoIF = new InformacaoIF();
            RetornoIF retorno = new RetornoIF { Retorno = RetornoIF.RetornaMensagem(-1) };
            try
            {
                #region Número de Série

                int _retorno = 0;
                // The native call writes into this pre-sized string, so it must hold 15 characters
                // before the call.
                string _serie = (new string(' ', 15));

                _retorno = BemaFi.Bematech_FI_NumeroSerie(ref _serie);
                TrataRetorno(_retorno, out retorno);

                if (retorno.Retorno.Codigo == 1)
                {
                    StringBuilder _serieMfd = new StringBuilder(21);
                    BemaFi.Bematech_FI_NumeroSerieMFD(_serieMfd);
                    string _versaoFirmware = new string(' ', 4);
                    BemaFi.Bematech_FI_VersaoFirmware(ref _versaoFirmware);

                    infoIF.Marca = "Bematech";
                    infoIF.Modelo = "ECF-IF";
                    infoIF.VersaoSbGravado = _versaoFirmware;
                    infoIF.NumSerieMfd = _serie;
                    // Substring(0, 20) throws if the native call filled fewer than 20 characters.
                    // The catch below then turns that into error 2.
                    infoIF.NumFabricacao = _serieMfd.ToString().Substring(0, 20);

                    string _numEcf = new string(' ', 4);
                    BemaFi.Bematech_FI_NumeroCaixa(ref _numEcf);
                    infoIF.NumEcf = _numEcf.ToInt32();
                    EmpresaIF _empresa = new EmpresaIF();
                    LeCadastroEmpresa(out _empresa);
                    infoIF.Empresa = _empresa;
                }

                // When the result has errors and none of them has code 258, the printer status is
                // read with argument 27. That status replaces the result unless its code is 283,
                // so the caller sees the printer's own condition instead of the generic error.
                if (retorno.Erros.Count > 0 && retorno.Erros.Exists(erro => erro.Codigo == 258) == false)
                {
                    RetornoIF _statusImpressora = RetornaStatus(27);

                    if (_statusImpressora.Retorno.Codigo != 283)
                    {
                        retorno = ECF.ConverteRetornoStatusEmRetornoPadrao(_statusImpressora);
                    }
                }

                #endregion Número de Série
            }
            catch (Exception _ex)
            {
                retorno.Retorno = RetornoIF.RetornaMensagem(0);
                retorno.Erros.Add(RetornoIF.RetornaMensagem(2, _ex));
            }

            return retorno;
        }

        /// <summary>
        /// Reads CNPJ, municipal and state registrations and store number into a new EmpresaIF.
        /// Only the CNPJ call's return code is checked. The other three reads run only after it
        /// succeeds, and their codes are not checked. Registrations are trimmed of the buffer's
        /// padding. RazaoSocial, Fantasia and Endereco are always set to null here.
        /// </summary>
        public RetornoIF LeCadastroEmpresa(out EmpresaIF empresa)
        {
            empresa = new EmpresaIF();
            RetornoIF retorno = new RetornoIF();
            retorno.Retorno = RetornoIF.RetornaMensagem(-1);
            int estado_automacao = 0;
            try
            {
                string cnpj = (new String(' ', 20));
                string im = (new String(' ', 20));
                string ie = (new String(' ', 20));
                string razao = null, fantasia = null, endereco = null;
                string loja = (new String(' ', 4));

                estado_automacao = BemaFi.Bematech_FI_CNPJMFD(ref cnpj);
                TrataRetorno(estado_automacao, out retorno);

                if (retorno.Retorno.Codigo == 1)
                {
                    BemaFi.Bematech_FI_InscricaoMunicipalMFD(ref im);
                    BemaFi.Bematech_FI_InscricaoEstadualMFD(ref ie);
                    BemaFi.Bematech_FI_NumeroLoja(ref loja);
                    empresa.Cnpj = cnpj.Trim();
                    empresa.IM = im.Trim();
                    empresa.IE = ie.Trim();
                    empresa.RazaoSocial = razao;
                    empresa.Fantasia = fantasia;
                    empresa.Endereco = endereco;
                    empresa.NumLoja = loja.ToInt32();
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
        /// Reads ICMS and then ISS rates into the same AliquotasIF, and the ISS read runs even when
        /// the ICMS read fails. If ICMS succeeded the returned result is the ISS one, so an ISS
        /// failure still shows. If ICMS failed, its failure is kept and an ISS success does not
        /// hide it.
        /// </summary>
        public RetornoIF LeCadastroAliquotas(out AliquotasIF aliquotas)
        {
            RetornoIF retorno = new RetornoIF() { Retorno = RetornoIF.RetornaMensagem(-1) };
            string[] IndAliquotas = new string[15];
            aliquotas = new AliquotasIF();

            try
            {
                string _aliquotasIcms = new string(' ', 150);
                int _estadoAutomacao = BemaFi.Bematech_FI_RetornoAliquotas(ref _aliquotasIcms);
                TrataRetorno(_estadoAutomacao, out retorno);

                if (retorno.Retorno.Codigo == 1)
                {
                    IndAliquotas = _aliquotasIcms.Trim().Split(',');
                    PreencherAliquotasIcms(IndAliquotas, ref aliquotas);
                }

                // The buffer must be reset to 150 spaces before reuse, because the native call
                // writes into the string in place.
                _aliquotasIcms = new string(' ', 150);
                _estadoAutomacao = BemaFi.Bematech_FI_VerificaAliquotasIss(ref _aliquotasIcms);
                RetornoIF _retornoIss;
                TrataRetorno(_estadoAutomacao, out _retornoIss);

                if (_retornoIss.Retorno.Codigo == 1)
                {
                    IndAliquotas = _aliquotasIcms.Trim().Split(',');
                    PreencherAliquotasIss(IndAliquotas, ref aliquotas);
                }

                if (retorno.Retorno.Codigo == 1)
                    retorno = _retornoIss;
            }
            catch (Exception ex)
            {
                retorno.Retorno = RetornoIF.RetornaMensagem(0);
                retorno.Erros.Add(RetornoIF.RetornaMensagem(2, ex));
            }

            return retorno;
        }

        /// <summary>
        /// Reads the non-fiscal totalizer names into a 20-slot array, and slots with no data stay
        /// null. In a comma-separated reply each field's first 19 characters are taken and trimmed.
        /// More than 20 fields, or a field shorter than 19 characters, throws and is reported as
        /// error 2. Slots already filled keep their values.
        /// </summary>
        public RetornoIF LeCadastroTotalizadoresNaoFiscais(out string[] totalizadoresNaoFiscais)
        {
            int estado_automacao = 0;
            totalizadoresNaoFiscais = new string[20];
            RetornoIF retorno = new RetornoIF { Retorno = RetornoIF.RetornaMensagem(-1) };
            try
            {
                string _tnfs = new string(' ', 179);
                estado_automacao = BemaFi.Bematech_FI_VerificaTotalizadoresNaoFiscais(ref _tnfs);
                TrataRetorno(estado_automacao, out retorno);

                if (retorno.Retorno.Codigo == 1)
                {
                    // IndexOf > 0 treats a reply that starts with a comma like one with no comma
                    // at all. Such a reply falls to the single-name branch.
                    if (_tnfs.IndexOf(',') > 0)
                    {
                        string[] _data = _tnfs.Split(',');
                        for (int x = 0; x < _data.Length; x++)
                        {
                            totalizadoresNaoFiscais[x] = _data[x].Substring(0, 19);
                            totalizadoresNaoFiscais[x] = totalizadoresNaoFiscais[x].Trim();
                        }
                    }
                    else
                    {
                        // With no separator only one name exists, and just its first 16 characters
                        // are kept in slot 0.
                        string _totalizador = _tnfs.Substring(0, 16).Trim();
                        totalizadoresNaoFiscais[0] = _totalizador;
                    }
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
        /// Passes a 3016-character buffer to the native call. On success PreencheArrayDeFormasPagto
        /// turns it into the result. On failure formasPagto stays an empty array, not null.
        /// </summary>
        public RetornoIF LeCadastroFormasPagto(out string[] formasPagto)
        {
            formasPagto = new string[0];
            int estado_automacao = 0;
            RetornoIF retorno = new RetornoIF { Retorno = RetornoIF.RetornaMensagem(-1) };
            try
            {
                string tnfs = new string(' ', 3016);
                estado_automacao = BemaFi.Bematech_FI_VerificaFormasPagamento(ref tnfs);
                TrataRetorno(estado_automacao, out retorno);

                if (retorno.Retorno.Codigo == 1)
                {
                    formasPagto = PreencheArrayDeFormasPagto(tnfs);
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
        /// Reads the 20 management-report names that PreencherListaDeContadorRelatorioGerencial
        /// pairs with its counters. Each comma-separated record is cut at characters 4 to 20, so
        /// the leading 4-character counter is skipped. An empty name, or one made of a single
        /// repeated character, is stored as string.Empty. On failure, or with fewer than 20
        /// records, the remaining slots stay null.
        /// </summary>
        public RetornoIF LeCadastroRelatoriosGerenciais(out string[] relatoriosGerenciais)
        {
            relatoriosGerenciais = new string[20];
            int estado_automacao = 0;
            RetornoIF retorno = new RetornoIF { Retorno = RetornoIF.RetornaMensagem(-1) };
            try
            {
                // The native call fills this StringBuilder, so its capacity of 659 sets the
                // largest reply that can be received.
                StringBuilder rgs = new StringBuilder(659);
                estado_automacao = BemaFi.Bematech_FI_VerificaRelatorioGerencialMFD(rgs);
                TrataRetorno(estado_automacao, out retorno);

                if (retorno.Retorno.Codigo == 1)
                {
                    string[] _array = rgs.ToString().Split(',');

                    for (int x = 0; x < 20; x++)
                    {
                        string _registro = _array[x].Substring(4, 17).Trim();

                        if (_registro == "" || _registro.HasAllCharsOfFirst())
                            relatoriosGerenciais[x] = string.Empty;
                        else
                            relatoriosGerenciais[x] = _registro;
                    }
                }
            }
            catch (Exception ex)
            {
                retorno.Retorno = RetornoIF.RetornaMensagem(0);
                retorno.Erros.Add(RetornoIF.RetornaMensagem(2, ex));
            }

            return retorno;
        }

        #endregion Métodos IF
    }
}
