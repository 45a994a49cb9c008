/*
 * Shared helpers for the ECF classes. They check values, quantities, COO and counters and turn
 * them into fixed-decimal strings, map the IAT_IF setting to a rounding rule, do sales arithmetic,
 * and unpack non-fiscal totalizers. The ValidaValor* methods and ValidaQtde share one pattern: a
 * RetornoIF starts at message 0, a failed check adds a numbered message to Erros, success sets
 * message 1 or takes FormataValor's RetornoIF, and any exception becomes message 2.
 * EstruturaPastas is used in pairs: inicio true moves the process into the driver folder and false
 * moves it back out.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Draberix.Automacao.ECF.Structs;
using Draberix.Framework.Core;
using System.IO;

namespace Draberix.Automacao.ECF
{
    public partial class ECF
    {
        /// <summary>
        /// ValidaQtde and ValidaValorItem use these same counts, 3 and 2, as literals when the
        /// configuration reports 0 decimals.
        /// </summary>
        public const byte DEFAULT_NUM_DEC_QTDE = 3;
        public const byte DEFAULT_NUM_DEC_VLR = 2;
        public const IAT_IF DEFAULT_REGRA_IAT = IAT_IF.Truncamento;
        public const RoundingRule DEFAULT_REGRA_ARRED_TRUNC = RoundingRule.Truncate;
        /// <summary>
        /// NUM_MAX_DEC_PGTO bounds ValidaValorPgto and ValidaValorAcresDesc, and NUM_MAX_DEC_TNF
        /// bounds ValidaValorTnf; the payment cap has one more integer digit.
        /// </summary>
        public const decimal NUM_MAX_DEC_PGTO = 999999999.99m;
        public const decimal NUM_MAX_DEC_TNF = 99999999.99m;

        /// <summary>
        /// Truncamento maps to Truncate and every other IAT_IF value maps to AwayFromZero, the same
        /// mapping as ConverteIAT_IFemRoundingRule. The rule is then applied with the given decimal
        /// count through ToDecimal.
        /// </summary>
        public static decimal TrataValorParaImpressora(decimal valor, int qtdeDecimaisEcf, IAT_IF iat)
        {
            decimal result;
            RoundingRule rule;

            rule = iat == IAT_IF.Truncamento ? RoundingRule.Truncate : RoundingRule.AwayFromZero;
            result = valor.ToDecimal(qtdeDecimaisEcf, rule);

            return result;
        }

        /// <summary>
        /// Copies a positional list into named fields. Entries 0 to 19 fill T01 to T20 with Valor,
        /// Nome and Ceo. Entries 20, 21 and 22 give only Valor, for the discount, cancellation and
        /// surcharge totals. A null list returns an empty object. Any other list needs at least 23
        /// entries, because a shorter one throws ArgumentOutOfRangeException from the indexer;
        /// entries past index 22 are ignored.
        /// </summary>
        protected static TotalizadoresNaoFiscaisIF ConverteListaTotalizadoresNaoFiscais(List<TotalizadorNaoFiscalIF> lstTnfs)
        {
            var result = new TotalizadoresNaoFiscaisIF();

            if (lstTnfs != null)
            {
                for (int i = 0; i < 23; i++)
                {
                    switch (i)
                    {
                        case 0: result.T01.Valor = lstTnfs[i].Valor; result.T01.Nome = lstTnfs[i].Nome; result.T01.Ceo = lstTnfs[i].Ceo; break;
                        case 1: result.T02.Valor = lstTnfs[i].Valor; result.T02.Nome = lstTnfs[i].Nome; result.T02.Ceo = lstTnfs[i].Ceo; break;
                        case 2: result.T03.Valor = lstTnfs[i].Valor; result.T03.Nome = lstTnfs[i].Nome; result.T03.Ceo = lstTnfs[i].Ceo; break;
                        case 3: result.T04.Valor = lstTnfs[i].Valor; result.T04.Nome = lstTnfs[i].Nome; result.T04.Ceo = lstTnfs[i].Ceo; break;
                        case 4: result.T05.Valor = lstTnfs[i].Valor; result.T05.Nome = lstTnfs[i].Nome; result.T05.Ceo = lstTnfs[i].Ceo; break;
                        case 5: result.T06.Valor = lstTnfs[i].Valor; result.T06.Nome = lstTnfs[i].Nome; result.T06.Ceo = lstTnfs[i].Ceo; break;
                        case 6: result.T07.Valor = lstTnfs[i].Valor; result.T07.Nome = lstTnfs[i].Nome; result.T07.Ceo = lstTnfs[i].Ceo; break;
                        case 7: result.T08.Valor = lstTnfs[i].Valor; result.T08.Nome = lstTnfs[i].Nome; result.T08.Ceo = lstTnfs[i].Ceo; break;
                        case 8: result.T09.Valor = lstTnfs[i].Valor; result.T09.Nome = lstTnfs[i].Nome; result.T09.Ceo = lstTnfs[i].Ceo; break;
                        case 9: result.T10.Valor = lstTnfs[i].Valor; result.T10.Nome = lstTnfs[i].Nome; result.T10.Ceo = lstTnfs[i].Ceo; break;
                        case 10: result.T11.Valor = lstTnfs[i].Valor; result.T11.Nome = lstTnfs[i].Nome; result.T11.Ceo = lstTnfs[i].Ceo; break;
                        case 11: result.T12.Valor = lstTnfs[i].Valor; result.T12.Nome = lstTnfs[i].Nome; result.T12.Ceo = lstTnfs[i].Ceo; break;
                        case 12: result.T13.Valor = lstTnfs[i].Valor; result.T13.Nome = lstTnfs[i].Nome; result.T13.Ceo = lstTnfs[i].Ceo; break;
                        case 13: result.T14.Valor = lstTnfs[i].Valor; result.T14.Nome = lstTnfs[i].Nome; result.T14.Ceo = lstTnfs[i].Ceo; break;
                        case 14: result.T15.Valor = lstTnfs[i].Valor; result.T15.Nome = lstTnfs[i].Nome; result.T15.Ceo = lstTnfs[i].Ceo; break;
                        case 15: result.T16.Valor = lstTnfs[i].Valor; result.T16.Nome = lstTnfs[i].Nome; result.T16.Ceo = lstTnfs[i].Ceo; break;
                        case 16: result.T17.Valor = lstTnfs[i].Valor; result.T17.Nome = lstTnfs[i].Nome; result.T17.Ceo = lstTnfs[i].Ceo; break;
                        case 17: result.T18.Valor = lstTnfs[i].Valor; result.T18.Nome = lstTnfs[i].Nome; result.T18.Ceo = lstTnfs[i].Ceo; break;
                        case 18: result.T19.Valor = lstTnfs[i].Valor; result.T19.Nome = lstTnfs[i].Nome; result.T19.Ceo = lstTnfs[i].Ceo; break;
                        case 19: result.T20.Valor = lstTnfs[i].Valor; result.T20.Nome = lstTnfs[i].Nome; result.T20.Ceo = lstTnfs[i].Ceo; break;
                        case 20: result.DescontoNaoFiscal = lstTnfs[i].Valor; break;
                        case 21: result.CancelamentoNaoFiscal = lstTnfs[i].Valor; break;
                        case 22: result.AcrescimoNaoFiscal = lstTnfs[i].Valor; break;
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// For example, gtInicial 1000.00 and gtAtual 1500.00 give 500.00. A smaller gtAtual gives
        /// a negative result.
        /// </summary>
        public static decimal CalculaVlrVendaBruta(decimal gtInicial, decimal gtAtual)
        {
            return gtAtual - gtInicial;
        }

        /// <summary>
        /// The ISSQN total is deducted along with the cancellations and discounts: 500.00 − (10.00
        /// + 5.00 + 20.00 + 0 + 0) = 465.00. No lower bound is applied.
        /// </summary>
        public static decimal CalculaVlrVendaLiquida(decimal vlrVendaBruta, decimal vlrCancelamentoIcms, decimal vlrDescontoIcms, decimal vlrTotalIssqn, decimal vlrCancelamentoIssqn, decimal vlrDescontoIssqn)
        {
            var result = vlrVendaBruta - (vlrCancelamentoIcms + vlrDescontoIcms + vlrTotalIssqn + vlrCancelamentoIssqn + vlrDescontoIssqn);

            return result;
        }

        /// <summary>
        /// Treats the last two digits as the decimal part. The trimmed string is left-filled with
        /// '0' to 18 characters, and the 16+2 mask puts a comma before the last two, so "12345"
        /// becomes 0000000000000123,45, read as 123.45. A null string throws on Trim.
        /// </summary>
        protected static decimal FormataDecimal(string valor)
        {
            var resultado = 0.00m;

            var aux = valor;
            aux = aux.Trim().FillToLeft('0', 18);
            aux = aux.ToMasked("NNNNNNNNNNNNNNNN,NN");
            resultado = aux.ToDecimal(2);

            return resultado;
        }

        /// <summary>
        /// A null configuration gives AwayFromZero. Otherwise only Arredondamento rounds, so an
        /// IAT_IF value that is neither Arredondamento nor Truncamento is truncated here but
        /// rounded by TrataValorParaImpressora.
        /// </summary>
        protected Draberix.Framework.Core.RoundingRule RetornaRegraArredondTrunc(ICFGECF configuracao)
        {
            var result = RoundingRule.AwayFromZero;

            if (configuracao != null)
                result = configuracao.Iat == IAT_IF.Arredondamento ? RoundingRule.AwayFromZero : RoundingRule.Truncate;

            return result;
        }

        /// <summary>
        /// Always uses 2 truncated decimals, whatever the configuration. If formatting throws,
        /// strVlr keeps the caller's value, because the ref assignment never runs.
        /// </summary>
        public RetornoIF FormataValor(decimal valor, ref string strVlr)
        {
            var result = new RetornoIF();

            try
            {
                strVlr = valor.ToDecimalFormat(2, RoundingRule.Truncate);
                result.Retorno = RetornoIF.RetornaMensagem(1);
            }
            catch
            {
                result.Retorno = RetornoIF.RetornaMensagem(0);
                result.Erros.Add(RetornoIF.RetornaMensagem(2));
            }

            return result;
        }

        /// <summary>
        /// A negative value or one above NUM_MAX_DEC_PGTO adds 317, and exactly zero adds 117. Both
        /// failures leave Retorno at message 0 and strVlr empty. A valid value is answered by
        /// FormataValor's RetornoIF.
        /// </summary>
        public RetornoIF ValidaValorPgto(decimal valor, out string strVlr)
        {
            var retornoIF = new RetornoIF { Retorno = RetornoIF.RetornaMensagem(0)};
            strVlr = "";

            try
            {
                if (valor < 0 || valor > NUM_MAX_DEC_PGTO)
                {
                    retornoIF.Erros.Add(RetornoIF.RetornaMensagem(317));
                }
                else if (valor == 0)
                {
                    retornoIF.Erros.Add(RetornoIF.RetornaMensagem(117));
                }
                else
                {
                    retornoIF = FormataValor(valor, ref strVlr);
                }
            }
            catch
            {
                retornoIF.Retorno = RetornoIF.RetornaMensagem(0);
                retornoIF.Erros.Add(RetornoIF.RetornaMensagem(2));
            }

            return retornoIF;
        }

        /// <summary>
        /// The configured value decimals set the limit, with 0 treated as 2. Under 3 decimals,
        /// valor.ToInt32() may not exceed 99999 instead of 999999. So 123456.7 passes with 2
        /// decimals but fails with 318 under 3. A null configuracao throws inside the try and is
        /// reported as message 2.
        /// </summary>
        public RetornoIF ValidaValorItem(decimal valor, out string strVlr, ICFGECF configuracao)
        {
            var retornoIF = new RetornoIF { Retorno = RetornoIF.RetornaMensagem(0) };
            strVlr = "";
            int maxValorIF = 999999;

            try
            {
                var vlrDecECF = configuracao.NumDecVlr == 0 ? (short)2 : configuracao.NumDecVlr;
                if (vlrDecECF == 3)
                    maxValorIF = 99999;

                if (valor < 0 || valor.ToInt32() > maxValorIF)
                {
                    retornoIF.Erros.Add(RetornoIF.RetornaMensagem(318));
                }
                else if (valor == 0)
                {
                    retornoIF.Erros.Add(RetornoIF.RetornaMensagem(133));
                }
                else
                {
                    strVlr = valor.ToDecimalFormat(vlrDecECF, RoundingRule.Truncate);
                    retornoIF.Retorno = RetornoIF.RetornaMensagem(1);
                }
            }
            catch
            {
                retornoIF.Retorno = RetornoIF.RetornaMensagem(0);
                retornoIF.Erros.Add(RetornoIF.RetornaMensagem(2));
            }

            return retornoIF;
        }

        /// <summary>
        /// Zero, negative and over-limit values all get the same code, 319; ValidaValorPgto gives
        /// zero its own code instead.
        /// </summary>
        public RetornoIF ValidaValorTnf(decimal valor, out string strVlr)
        {
            var retornoIF = new RetornoIF { Retorno = RetornoIF.RetornaMensagem(0) };
            strVlr = "";

            try
            {
                if (valor <= 0 || valor > NUM_MAX_DEC_TNF)
                {
                    retornoIF.Erros.Add(RetornoIF.RetornaMensagem(319));
                }
                else
                {
                    retornoIF = FormataValor(valor, ref strVlr);
                }
            }
            catch
            {
                retornoIF.Retorno = RetornoIF.RetornaMensagem(0);
                retornoIF.Erros.Add(RetornoIF.RetornaMensagem(2));
            }

            return retornoIF;
        }

        /// <summary>
        /// Works like ValidaValorTnf, but it is bounded by NUM_MAX_DEC_PGTO and reports 320.
        /// </summary>
        public RetornoIF ValidaValorAcresDesc(decimal valor, out string strVlr)
        {
            var retornoIF = new RetornoIF { Retorno = RetornoIF.RetornaMensagem(0) };
            strVlr = "";

            try
            {
                if (valor <= 0 || valor > NUM_MAX_DEC_PGTO)
                {
                    retornoIF.Erros.Add(RetornoIF.RetornaMensagem(320));
                }
                else
                {
                    retornoIF = FormataValor(valor, ref strVlr);
                }
            }
            catch
            {
                retornoIF.Retorno = RetornoIF.RetornaMensagem(0);
                retornoIF.Erros.Add(RetornoIF.RetornaMensagem(2));
            }

            return retornoIF;
        }

        /// <summary>
        /// The configured quantity decimals set the limit, with 0 treated as 3. The limit on
        /// qtde.ToInt32() is 999 with 4 decimals and 9999 otherwise. So 1000 passes with 3 decimals
        /// but fails with 4, and like any qtde of zero or less it reports 255.
        /// </summary>
        public RetornoIF ValidaQtde(decimal qtde, out string strQtde, ICFGECF configuracao)
        {
            var retornoIF = new RetornoIF { Retorno = RetornoIF.RetornaMensagem(0) };
            strQtde = "";
            int maxValorIF = 99999;

            try
            {
                var qtdeDecECF = configuracao.NumDecQtde == 0 ? (short)3 : configuracao.NumDecQtde;
                if (qtdeDecECF == 4)
                    maxValorIF = 999;
                else
                    maxValorIF = 9999;

                if (qtde <= 0 || qtde.ToInt32() > maxValorIF)
                {
                    retornoIF.Erros.Add(RetornoIF.RetornaMensagem(255));
                }
                else
                {
                    strQtde = qtde.ToDecimalFormat(qtdeDecECF, RoundingRule.Truncate);
                    retornoIF.Retorno = RetornoIF.RetornaMensagem(1);
                }
            }
            catch
            {
                retornoIF.Retorno = RetornoIF.RetornaMensagem(0);
                retornoIF.Erros.Add(RetornoIF.RetornaMensagem(2));
            }

            return retornoIF;
        }

        /// <summary>
        /// Cuts the code to 14 characters and the unit to 2, then adds up the width that the other
        /// item fields take on one line. desc is shortened when it would not fit in what remains.
        /// cod, und and desc must not be null, because their Length is read.
        /// </summary>
        public static void ValidaDescrItem(int tamMaxLinha, int tamMaxDesc1Linha, string aliquota, string qtde, string vlrUnitario, ref string cod, ref string desc, ref string und)
        {
            int tamCod = 14;
            int tamUnd = 2;

            // Limitar tamanho do código, unidade e descrição
            cod = cod.Length > tamCod ? cod.Substring(0, tamCod) : cod;
            und = und.Length > tamUnd ? und.Substring(0, tamUnd) : und;

            // Tamanho default do "I"
            var tamEspaco = 1;
            var tamLetraIcms = 3 + tamEspaco;

            var tamCod1 = string.IsNullOrEmpty(cod) ? 0 : cod.Length + tamEspaco;
            var tamUnd1 = string.IsNullOrEmpty(und) ? 0 : und.Length;
            var tamVlrUnit = string.IsNullOrEmpty(vlrUnitario) ? 0 : vlrUnitario.Length;

            // A whole quantity counts its integer digits plus the unit. A fractional one counts
            // the unit, one extra character, the unit price and a space. An empty field counts as
            // 0.
            var qtdeInteira = qtde.ToDecimal() % 1 == 0;
            var tamQtdeComp1 = qtdeInteira ? qtde.ToInt32().ToString().Length + tamUnd1 : tamUnd1 + 1 + tamVlrUnit + tamEspaco;
            var tamAliq = string.IsNullOrEmpty(aliquota) ? 0 : aliquota.Length + tamEspaco;
            var tamX = 1 + tamEspaco;

            // Descobre quanto vai ser o tamanho da parte da descrição do item que tem ';Total'.
            var valorTotalItem = qtde.ToDecimal() * vlrUnitario.ToDecimal();
            string total = valorTotalItem.ToString("#,##0.00");
            var tamTot = total.Length + 1;

            // Worked example: a cod of 13 characters (14), und "UN", whole qtde "2" (3), aliquota
            // "T01" (4) and a total of 20.00 (tamTot 6) give 4 + 14 + 3 + 4 + 2 + 6 + 1 = 34. On a
            // 48-character line this leaves 14.
            var tamTotal = tamLetraIcms + tamCod1 + tamQtdeComp1 + tamAliq + tamX + tamTot + tamEspaco;
            var tamDisponivelDescri = tamMaxLinha - tamTotal;

            if (desc.Length > tamDisponivelDescri)
            {
                var tamDesc2MinLinha = 29; // 17 char cod + 11 char qtd + 1 char espaco

                // If the room left is smaller than tamMaxDesc1Linha, or the quantity is
                // fractional, desc is cut to 29. Only a whole quantity with enough room is cut to
                // exactly the space left.
                if (tamDisponivelDescri < tamMaxDesc1Linha)
                {
                    desc = desc.Length > tamDesc2MinLinha ? desc.Substring(0, tamDesc2MinLinha) : desc;
                }
                else
                {
                    if (qtdeInteira)
                        desc = desc.Substring(0, tamDisponivelDescri);
                    else
                        desc = desc.Length > tamDesc2MinLinha ? desc.Substring(0, tamDesc2MinLinha) : desc;
                }
            }
        }

        /// <summary>
        /// Accepts a positive coo whose string has at most maxDigitos characters; for example,
        /// 1234567 fails when maxDigitos is 6. A failure clears strCoo and adds 261. There is no
        /// try/catch here.
        /// </summary>
        public static RetornoIF ValidaCOO(int coo, int maxDigitos, out string strCoo)
        {
            var retornoIF = new RetornoIF();
            retornoIF.Retorno = RetornoIF.RetornaMensagem(0);
            strCoo = coo.AsString();

            if (coo <= 0 || strCoo.Length > maxDigitos)
            {
                strCoo = "";
                retornoIF.Erros.Add(RetornoIF.RetornaMensagem(261));
            }
            else
            {
                retornoIF.Retorno = RetornoIF.RetornaMensagem(1);
            }

            return retornoIF;
        }

        /// <summary>
        /// Makes both counters non-negative and keeps at most their first 4 characters. So 12345
        /// yields "1234", the leading digits, and -27 yields "27".
        /// </summary>
        public static void ValidarContadorReducaoZ(int crzInicial, int crzFinal, out string inicial, out string final)
        {
            if (crzInicial < 0)
                crzInicial = crzInicial * -1;
            if (crzFinal < 0)
                crzFinal = crzFinal * -1;

            inicial = crzInicial.AsString().Length > 4 ? crzInicial.AsString().Substring(0,4) : crzInicial.ToString();
            final = crzFinal.AsString().Length > 4 ? crzFinal.AsString().Substring(0, 4) : crzFinal.AsString();
        }

        /// <summary>
        /// The item value is quantidade × vlrUnitario. Only an exact "%" makes the amount a
        /// percentage of that value. After the decimals and IAT_IF rule are applied, an amount
        /// under 0.01 adds 257, and one at or above the item value adds 140. For 2 × 5.00, 10%
        /// gives 1.00 and passes, while 100% gives 10.00 and fails.
        /// </summary>
        public static RetornoIF ValidaAcresDescItem(decimal vlrAcresDesc, decimal vlrUnitario, decimal quantidade, string tipoAcrescDesc, IAT_IF iat, int casasDecimais)
        {
            var retornoIF = new RetornoIF();
            retornoIF.Retorno = RetornoIF.RetornaMensagem(1);

            var vlrItem = 0.00m;
            var vlrAcrDes = 0.00m;

            vlrItem = quantidade * vlrUnitario;

            if (tipoAcrescDesc == "%")
            {
                vlrAcrDes = vlrAcresDesc * vlrItem / 100;
            }
            else
            {
                vlrAcrDes = vlrAcresDesc;
            }

            vlrAcrDes = TrataValorParaImpressora(vlrAcrDes, casasDecimais, iat);

            var vlrZero = vlrAcrDes < 0.01m;
            if (vlrZero)
            {
                retornoIF.Retorno = RetornoIF.RetornaMensagem(0);
                retornoIF.Erros.Add(RetornoIF.RetornaMensagem(257));
            }
            else
            {
                if (vlrItem <= vlrAcrDes)
                {
                    retornoIF.Retorno = RetornoIF.RetornaMensagem(0);
                    retornoIF.Erros.Add(RetornoIF.RetornaMensagem(140));
                }
            }

            return retornoIF;
        }

        /// <summary>
        /// Uses the same rules, but takes the item value directly and always prepares the amount
        /// with 2 decimals.
        /// </summary>
        public static RetornoIF ValidaAcresDescItemNaoFiscal(decimal vlrAcresDesc, decimal vlrItem, string tipoAcresDesc, IAT_IF iat)
        {
            var retornoIF = new RetornoIF();
            retornoIF.Retorno = RetornoIF.RetornaMensagem(1);
            var vlrAcrDes = 0.00m;

            if (tipoAcresDesc == "%")
                vlrAcrDes = (vlrAcresDesc * vlrItem) / 100;
            else
                vlrAcrDes = vlrAcresDesc;

            vlrAcrDes = TrataValorParaImpressora(vlrAcrDes, 2, iat);

            var vlrZero = vlrAcrDes < 0.01m;
            if (vlrZero)
            {
                retornoIF.Retorno = RetornoIF.RetornaMensagem(0);
                retornoIF.Erros.Add(RetornoIF.RetornaMensagem(257));
            }
            else
            {
                if (vlrItem <= vlrAcrDes)
                {
                    retornoIF.Retorno = RetornoIF.RetornaMensagem(0);
                    retornoIF.Erros.Add(RetornoIF.RetornaMensagem(140));
                }
            }

            return retornoIF;
        }

        /// <summary>
        /// Changes the object passed in and returns it. With no errors, Retorno moves into Erros
        /// and becomes message 0, so the status reads as a failure that carries that message.
        /// </summary>
        public static RetornoIF ConverteRetornoStatusEmRetornoPadrao(RetornoIF retornoStatus) 
        {
            if (retornoStatus.Erros.Count == 0)
            {
                retornoStatus.Erros.Add(retornoStatus.Retorno);
                retornoStatus.Retorno = RetornoIF.RetornaMensagem(0);
            }

            return retornoStatus;

        }
        public static RoundingRule ConverteIAT_IFemRoundingRule(IAT_IF iatif)
        {
            RoundingRule retorno;
            retorno = iatif == IAT_IF.Truncamento ? RoundingRule.Truncate : RoundingRule.AwayFromZero;
            return retorno;
        }

        /// <summary>
        /// Changes the process-wide current directory. With inicio true, C:\App and ecf X become
        /// C:\App\Drivers\ECF\X, unless the path already contains "\Drivers" (a case-sensitive
        /// check). With inicio false, that folder text is removed. On an exception, the catch
        /// strips it if present.
        /// </summary>
        public static void EstruturaPastas(bool inicio, string ecf)
        {
            var caminhoAtual = System.IO.Directory.GetCurrentDirectory();
            var driverECF = "\\Drivers\\ECF\\" + ecf;

            try
            {
                if (inicio)
                {
                    if(!caminhoAtual.Contains("\\Drivers"))
                        System.IO.Directory.SetCurrentDirectory(caminhoAtual + driverECF);
                }
                else
                    System.IO.Directory.SetCurrentDirectory(caminhoAtual.Replace(driverECF, ""));
            }
            catch(Exception)
            {
                if (System.IO.Directory.GetCurrentDirectory().Contains(driverECF))
                {
                    caminhoAtual = System.IO.Directory.GetCurrentDirectory().Replace(driverECF, "");
                    System.IO.Directory.SetCurrentDirectory(caminhoAtual);
                }
            }
        }

    }
}
