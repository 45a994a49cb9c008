/*
 * Private helpers check caller-supplied values and turn them into the forms the Elgin driver calls
 * take: Aliquota codes, discount or surcharge amounts, item indexes, payment-form indexes, TNF
 * names and message text. Each helper returns a RetornoIF that carries a Retorno code, an Erros
 * list and an Aviso. Most helpers hand back the converted value through a ref or out parameter.
 * They read shared class state: aliquotas, listaAliquotasIcmsIssqn, PaymentForms and
 * nonFiscalTotalizerNames, which is loaded from the printer the first time it is needed.
 * TrataRetorno turns a numeric driver result plus the printer's own error status into a RetornoIF,
 * and ValidaIndice relies on it after querying the printer.
 */
using System;
using System.Linq;
using Draberix.Automacao.ECF.Elgin.Drivers;
using Draberix.Framework.Core;

namespace Draberix.Automacao.ECF.Elgin
{
    public partial class ElginEcf : ECF, IECF
    {
        #region .: Metodos auxiliares :.
        /// <summary>
        /// Rewrites aliq in place from a caller code to the text sent to the printer. A TI or TS
        /// code becomes the formatted Aliquota value of the matching entry in aliquotas, and the
        /// II, FI, NI, IS, FS and NS pairs become fixed two-letter codes. Retorno starts at -1. It
        /// becomes 1 for a recognized code, or 0 with error 4 otherwise, and Aviso 250 is set on
        /// every path.
        /// </summary>
        private RetornoIF ValidaAliquota(ref String aliq)
        {
            var retorno = new RetornoIF
            {
                Retorno = RetornoIF.RetornaMensagem(-1)
            };

            // The input is normalized with AsString before the switch. Matching is exact and
            // case-sensitive, so "ti01" falls through to the default branch.
            aliq = aliq.AsString();

            // Every ToDecimalFormat call below receives this rule, so all TI and TS branches
            // format with it; changing it here changes them all.
            RoundingRule roundingRule = RoundingRule.Truncate;

            switch (aliq)
            {
                case "TI01":
                    // A value below 10 gets a '0' character in front of its two-decimal text, so 7
                    // gains a leading zero and 12 does not. The same pattern repeats for each TI
                    // and TS entry.
                    if (aliquotas.TI01.Aliquota < 10)
                        aliq = '0' + aliquotas.TI01.Aliquota.ToDecimalFormat(2, roundingRule);
                    else
                        aliq = aliquotas.TI01.Aliquota.ToDecimalFormat(2, roundingRule);

                    // Aviso 250 is set on success as well as on failure, so callers tell the
                    // outcome apart by Retorno (1 here) and the Erros list, not by Aviso.
                    retorno.Aviso = RetornoIF.RetornaMensagem(250);
                    retorno.Retorno = RetornoIF.RetornaMensagem(1);
                    break;

                case "TI02":
                    if (aliquotas.TI02.Aliquota < 10)
                        aliq = '0' + aliquotas.TI02.Aliquota.ToDecimalFormat(2, roundingRule);
                    else
                        aliq = aliquotas.TI02.Aliquota.ToDecimalFormat(2, roundingRule);

                    retorno.Aviso = RetornoIF.RetornaMensagem(250);
                    retorno.Retorno = RetornoIF.RetornaMensagem(1);
                    break;

                case "TI03":
                    if (aliquotas.TI03.Aliquota < 10)
                        aliq = '0' + aliquotas.TI03.Aliquota.ToDecimalFormat(2, roundingRule);
                    else
                        aliq = aliquotas.TI03.Aliquota.ToDecimalFormat(2, roundingRule);

                    retorno.Aviso = RetornoIF.RetornaMensagem(250);
                    retorno.Retorno = RetornoIF.RetornaMensagem(1);
                    break;

                case "TI04":
                    if (aliquotas.TI04.Aliquota < 10)
                        aliq = '0' + aliquotas.TI04.Aliquota.ToDecimalFormat(2, roundingRule);
                    else
                        aliq = aliquotas.TI04.Aliquota.ToDecimalFormat(2, roundingRule);

                    retorno.Aviso = RetornoIF.RetornaMensagem(250);
                    retorno.Retorno = RetornoIF.RetornaMensagem(1);
                    break;

                case "TI05":
                    if (aliquotas.TI05.Aliquota < 10)
                        aliq = '0' + aliquotas.TI05.Aliquota.ToDecimalFormat(2, roundingRule);
                    else
                        aliq = aliquotas.TI05.Aliquota.ToDecimalFormat(2, roundingRule);

                    retorno.Aviso = RetornoIF.RetornaMensagem(250);
                    retorno.Retorno = RetornoIF.RetornaMensagem(1);
                    break;

                case "TI06":
                    if (aliquotas.TI06.Aliquota < 10)
                        aliq = '0' + aliquotas.TI06.Aliquota.ToDecimalFormat(2, roundingRule);
                    else
                        aliq = aliquotas.TI06.Aliquota.ToDecimalFormat(2, roundingRule);

                    retorno.Aviso = RetornoIF.RetornaMensagem(250);
                    retorno.Retorno = RetornoIF.RetornaMensagem(1);
                    break;

                case "TI07":
                    if (aliquotas.TI07.Aliquota < 10)
                        aliq = '0' + aliquotas.TI07.Aliquota.ToDecimalFormat(2, roundingRule);
                    else
                        aliq = aliquotas.TI07.Aliquota.ToDecimalFormat(2, roundingRule);

                    retorno.Aviso = RetornoIF.RetornaMensagem(250);
                    retorno.Retorno = RetornoIF.RetornaMensagem(1);
                    break;

                case "TI08":
                    if (aliquotas.TI08.Aliquota < 10)
                        aliq = '0' + aliquotas.TI08.Aliquota.ToDecimalFormat(2, roundingRule);
                    else
                        aliq = aliquotas.TI08.Aliquota.ToDecimalFormat(2, roundingRule);

                    retorno.Aviso = RetornoIF.RetornaMensagem(250);
                    retorno.Retorno = RetornoIF.RetornaMensagem(1);
                    break;

                case "TI09":
                    if (aliquotas.TI09.Aliquota < 10)
                        aliq = '0' + aliquotas.TI09.Aliquota.ToDecimalFormat(2, roundingRule);
                    else
                        aliq = aliquotas.TI09.Aliquota.ToDecimalFormat(2, roundingRule);

                    retorno.Aviso = RetornoIF.RetornaMensagem(250);
                    retorno.Retorno = RetornoIF.RetornaMensagem(1);
                    break;

                case "TI10":
                    if (aliquotas.TI10.Aliquota < 10)
                        aliq = '0' + aliquotas.TI10.Aliquota.ToDecimalFormat(2, roundingRule);
                    else
                        aliq = aliquotas.TI10.Aliquota.ToDecimalFormat(2, roundingRule);

                    retorno.Aviso = RetornoIF.RetornaMensagem(250);
                    retorno.Retorno = RetornoIF.RetornaMensagem(1);
                    break;

                case "TI11":
                    if (aliquotas.TI11.Aliquota < 10)
                        aliq = '0' + aliquotas.TI11.Aliquota.ToDecimalFormat(2, roundingRule);
                    else
                        aliq = aliquotas.TI11.Aliquota.ToDecimalFormat(2, roundingRule);

                    retorno.Aviso = RetornoIF.RetornaMensagem(250);
                    retorno.Retorno = RetornoIF.RetornaMensagem(1);
                    break;

                case "TI12":
                    if (aliquotas.TI12.Aliquota < 10)
                        aliq = '0' + aliquotas.TI12.Aliquota.ToDecimalFormat(2, roundingRule);
                    else
                        aliq = aliquotas.TI12.Aliquota.ToDecimalFormat(2, roundingRule);

                    retorno.Aviso = RetornoIF.RetornaMensagem(250);
                    retorno.Retorno = RetornoIF.RetornaMensagem(1);
                    break;

                case "TI13":
                    if (aliquotas.TI13.Aliquota < 10)
                        aliq = '0' + aliquotas.TI13.Aliquota.ToDecimalFormat(2, roundingRule);
                    else
                        aliq = aliquotas.TI13.Aliquota.ToDecimalFormat(2, roundingRule);

                    retorno.Aviso = RetornoIF.RetornaMensagem(250);
                    retorno.Retorno = RetornoIF.RetornaMensagem(1);
                    break;

                case "TI14":
                    if (aliquotas.TI14.Aliquota < 10)
                        aliq = '0' + aliquotas.TI14.Aliquota.ToDecimalFormat(2, roundingRule);
                    else
                        aliq = aliquotas.TI14.Aliquota.ToDecimalFormat(2, roundingRule);

                    retorno.Aviso = RetornoIF.RetornaMensagem(250);
                    retorno.Retorno = RetornoIF.RetornaMensagem(1);
                    break;

                case "TI15":
                    if (aliquotas.TI15.Aliquota < 10)
                        aliq = '0' + aliquotas.TI15.Aliquota.ToDecimalFormat(2, roundingRule);
                    else
                        aliq = aliquotas.TI15.Aliquota.ToDecimalFormat(2, roundingRule);

                    retorno.Aviso = RetornoIF.RetornaMensagem(250);
                    retorno.Retorno = RetornoIF.RetornaMensagem(1);
                    break;

                case "TI16":
                    if (aliquotas.TI16.Aliquota < 10)
                        aliq = '0' + aliquotas.TI16.Aliquota.ToDecimalFormat(2, roundingRule);
                    else
                        aliq = aliquotas.TI16.Aliquota.ToDecimalFormat(2, roundingRule);

                    retorno.Aviso = RetornoIF.RetornaMensagem(250);
                    retorno.Retorno = RetornoIF.RetornaMensagem(1);
                    break;

                // II01 and II02 share one branch through case fall-through. The result is a fixed
                // code, and no lookup in aliquotas takes place.
                case "II01":

                case "II02":

                    aliq = "II";

                    retorno.Aviso = RetornoIF.RetornaMensagem(250);
                    retorno.Retorno = RetornoIF.RetornaMensagem(1);
                    break;

                case "FI01":

                case "FI02":

                    aliq = "FF";

                    retorno.Aviso = RetornoIF.RetornaMensagem(250);
                    retorno.Retorno = RetornoIF.RetornaMensagem(1);
                    break;

                case "NI01":

                case "NI02":

                    aliq = "NN";

                    retorno.Aviso = RetornoIF.RetornaMensagem(250);
                    retorno.Retorno = RetornoIF.RetornaMensagem(1);
                    break;

                // TS01 to TS16 repeat the TI pattern, reading the TS entries of aliquotas instead.
                case "TS01":

                    if (aliquotas.TS01.Aliquota < 10)
                        aliq = '0' + aliquotas.TS01.Aliquota.ToDecimalFormat(2, roundingRule);
                    else
                        aliq = aliquotas.TS01.Aliquota.ToDecimalFormat(2, roundingRule);

                    retorno.Aviso = RetornoIF.RetornaMensagem(250);
                    retorno.Retorno = RetornoIF.RetornaMensagem(1);
                    break;

                case "TS02":

                    if (aliquotas.TS02.Aliquota < 10)
                        aliq = '0' + aliquotas.TS02.Aliquota.ToDecimalFormat(2, roundingRule);
                    else
                        aliq = aliquotas.TS02.Aliquota.ToDecimalFormat(2, roundingRule);

                    retorno.Aviso = RetornoIF.RetornaMensagem(250);
                    retorno.Retorno = RetornoIF.RetornaMensagem(1);
                    break;

                case "TS03":

                    if (aliquotas.TS03.Aliquota < 10)
                        aliq = '0' + aliquotas.TS03.Aliquota.ToDecimalFormat(2, roundingRule);
                    else
                        aliq = aliquotas.TS03.Aliquota.ToDecimalFormat(2, roundingRule);

                    retorno.Aviso = RetornoIF.RetornaMensagem(250);
                    retorno.Retorno = RetornoIF.RetornaMensagem(1);
                    break;

                case "TS04":

                    if (aliquotas.TS04.Aliquota < 10)
                        aliq = '0' + aliquotas.TS04.Aliquota.ToDecimalFormat(2, roundingRule);
                    else
                        aliq = aliquotas.TS04.Aliquota.ToDecimalFormat(2, roundingRule);

                    retorno.Aviso = RetornoIF.RetornaMensagem(250);
                    retorno.Retorno = RetornoIF.RetornaMensagem(1);
                    break;

                case "TS05":

                    if (aliquotas.TS05.Aliquota < 10)
                        aliq = '0' + aliquotas.TS05.Aliquota.ToDecimalFormat(2, roundingRule);
                    else
                        aliq = aliquotas.TS05.Aliquota.ToDecimalFormat(2, roundingRule);

                    retorno.Aviso = RetornoIF.RetornaMensagem(250);
                    retorno.Retorno = RetornoIF.RetornaMensagem(1);
                    break;

                case "TS06":

                    if (aliquotas.TS06.Aliquota < 10)
                        aliq = '0' + aliquotas.TS06.Aliquota.ToDecimalFormat(2, roundingRule);
                    else
                        aliq = aliquotas.TS06.Aliquota.ToDecimalFormat(2, roundingRule);

                    retorno.Aviso = RetornoIF.RetornaMensagem(250);
                    retorno.Retorno = RetornoIF.RetornaMensagem(1);
                    break;

                case "TS07":

                    if (aliquotas.TS07.Aliquota < 10)
                        aliq = '0' + aliquotas.TS07.Aliquota.ToDecimalFormat(2, roundingRule);
                    else
                        aliq = aliquotas.TS07.Aliquota.ToDecimalFormat(2, roundingRule);

                    retorno.Aviso = RetornoIF.RetornaMensagem(250);
                    retorno.Retorno = RetornoIF.RetornaMensagem(1);
                    break;

                case "TS08":

                    if (aliquotas.TS08.Aliquota < 10)
                        aliq = '0' + aliquotas.TS08.Aliquota.ToDecimalFormat(2, roundingRule);
                    else
                        aliq = aliquotas.TS08.Aliquota.ToDecimalFormat(2, roundingRule);

                    retorno.Aviso = RetornoIF.RetornaMensagem(250);
                    retorno.Retorno = RetornoIF.RetornaMensagem(1);
                    break;

                case "TS09":

                    if (aliquotas.TS09.Aliquota < 10)
                        aliq = '0' + aliquotas.TS09.Aliquota.ToDecimalFormat(2, roundingRule);
                    else
                        aliq = aliquotas.TS09.Aliquota.ToDecimalFormat(2, roundingRule);

                    retorno.Aviso = RetornoIF.RetornaMensagem(250);
                    retorno.Retorno = RetornoIF.RetornaMensagem(1);
                    break;

                case "TS10":

                    if (aliquotas.TS10.Aliquota < 10)
                        aliq = '0' + aliquotas.TS10.Aliquota.ToDecimalFormat(2, roundingRule);
                    else
                        aliq = aliquotas.TS10.Aliquota.ToDecimalFormat(2, roundingRule);

                    retorno.Aviso = RetornoIF.RetornaMensagem(250);
                    retorno.Retorno = RetornoIF.RetornaMensagem(1);
                    break;

                case "TS11":

                    if (aliquotas.TS11.Aliquota < 10)
                        aliq = '0' + aliquotas.TS11.Aliquota.ToDecimalFormat(2, roundingRule);
                    else
                        aliq = aliquotas.TS11.Aliquota.ToDecimalFormat(2, roundingRule);

                    retorno.Aviso = RetornoIF.RetornaMensagem(250);
                    retorno.Retorno = RetornoIF.RetornaMensagem(1);
                    break;

                case "TS12":

                    if (aliquotas.TS12.Aliquota < 10)
                        aliq = '0' + aliquotas.TS12.Aliquota.ToDecimalFormat(2, roundingRule);
                    else
                        aliq = aliquotas.TS12.Aliquota.ToDecimalFormat(2, roundingRule);

                    retorno.Aviso = RetornoIF.RetornaMensagem(250);
                    retorno.Retorno = RetornoIF.RetornaMensagem(1);
                    break;

                case "TS13":

                    if (aliquotas.TS13.Aliquota < 10)
                        aliq = '0' + aliquotas.TS13.Aliquota.ToDecimalFormat(2, roundingRule);
                    else
                        aliq = aliquotas.TS13.Aliquota.ToDecimalFormat(2, roundingRule);

                    retorno.Aviso = RetornoIF.RetornaMensagem(250);
                    retorno.Retorno = RetornoIF.RetornaMensagem(1);
                    break;

                case "TS14":

                    if (aliquotas.TS14.Aliquota < 10)
                        aliq = '0' + aliquotas.TS14.Aliquota.ToDecimalFormat(2, roundingRule);
                    else
                        aliq = aliquotas.TS14.Aliquota.ToDecimalFormat(2, roundingRule);

                    retorno.Aviso = RetornoIF.RetornaMensagem(250);
                    retorno.Retorno = RetornoIF.RetornaMensagem(1);
                    break;

                case "TS15":

                    if (aliquotas.TS15.Aliquota < 10)
                        aliq = '0' + aliquotas.TS15.Aliquota.ToDecimalFormat(2, roundingRule);
                    else
                        aliq = aliquotas.TS15.Aliquota.ToDecimalFormat(2, roundingRule);

                    retorno.Aviso = RetornoIF.RetornaMensagem(250);
                    retorno.Retorno = RetornoIF.RetornaMensagem(1);
                    break;

                case "TS16":

                    if (aliquotas.TS16.Aliquota < 10)
                        aliq = '0' + aliquotas.TS16.Aliquota.ToDecimalFormat(2, roundingRule);
                    else
                        aliq = aliquotas.TS16.Aliquota.ToDecimalFormat(2, roundingRule);

                    retorno.Aviso = RetornoIF.RetornaMensagem(250);
                    retorno.Retorno = RetornoIF.RetornaMensagem(1);
                    break;

                // The IS, FS and NS pairs map to fixed two-letter codes in the same way as the II,
                // FI and NI pairs above.
                case "IS01":

                case "IS02":

                    aliq = "IS";
                    retorno.Aviso = RetornoIF.RetornaMensagem(250);
                    retorno.Retorno = RetornoIF.RetornaMensagem(1);
                    break;

                case "FS01":

                case "FS02":

                    aliq = "FS";
                    retorno.Aviso = RetornoIF.RetornaMensagem(250);
                    retorno.Retorno = RetornoIF.RetornaMensagem(1);
                    break;

                case "NS01":

                case "NS02":

                    aliq = "NS";
                    retorno.Aviso = RetornoIF.RetornaMensagem(250);
                    retorno.Retorno = RetornoIF.RetornaMensagem(1);
                    break;

                // For an unknown code, aliq keeps the normalized input, error 4 is added and
                // Retorno is set to 0.
                default:

                    retorno.Erros.Add(RetornoIF.RetornaMensagem(4));
                    retorno.Aviso = RetornoIF.RetornaMensagem(250);
                    retorno.Retorno = RetornoIF.RetornaMensagem(0);
                    break;
            }

            // Check Retorno before sending aliq, because on failure it still holds the caller's
            // text.
            return retorno;
        }

        /// <summary>
        /// Checks a discount or surcharge value and produces its text form in strVlrDescAcres. The
        /// iad values "D%" and "A%" select the percentage path, which has a ceiling of 99. Every
        /// other iad goes straight to ValidaValorAcresDesc.
        /// </summary>
        private RetornoIF ValidaDescAcres(Decimal valorDescAcres, String iad, out String strVlrDescAcres)
        {
            var retorno = new RetornoIF { Retorno = RetornoIF.RetornaMensagem(0) };

            // This text is the out value unless ValidaValorAcresDesc runs and writes its own.
            strVlrDescAcres = valorDescAcres.AsString();

            if (valorDescAcres < 0)
            {
                retorno.Erros.Add(RetornoIF.RetornaMensagem(246));
            }

            // The comparison uses string.Equals, which is exact and case-sensitive, so "d%" takes
            // the value path. A null iad throws here.
            if (iad.Equals("D%") || iad.Equals("A%"))
            {
                // 99 passes and 99.5 fails with error 140. On failure ValidaValorAcresDesc is not
                // called, so strVlrDescAcres stays the AsString text of the input.
                if (valorDescAcres > 99)
                {
                    retorno.Erros.Add(RetornoIF.RetornaMensagem(140));
                }
                else
                {
                    // The RetornoIF from ValidaValorAcresDesc replaces the one built above,
                    // together with the Retorno and Erros already set on it.
                    retorno = ValidaValorAcresDesc(valorDescAcres, out strVlrDescAcres);
                }
            }
            else
            {
                // Non-percentage values are passed to ValidaValorAcresDesc without the 99 ceiling.
                retorno = ValidaValorAcresDesc(valorDescAcres, out strVlrDescAcres);
            }
            return retorno;
        }

        /// <summary>
        /// Checks an item index in two stages. First comes a local range and length check. Then the
        /// index is compared against the last sold item reported by the printer. strIndice always
        /// holds the AsString text of indice.
        /// </summary>
        private RetornoIF ValidaIndice(int indice, int maxlength, out string strIndice)
        {
            var retorno = new RetornoIF();
            retorno.Retorno = RetornoIF.RetornaMensagem(0);
            strIndice = indice.AsString();

            // With maxlength 3, the index 999 passes and 1000 fails on its four digits. Zero and
            // negative numbers fail too. In both cases error 80 is added and the printer is never
            // queried.
            if (strIndice.Length > maxlength || !(indice > 0))
            {
                retorno.Erros.Add(RetornoIF.RetornaMensagem(80));
            }
            else
            {
                int numRetorno;
                // Valida número do item que sera cancelado  
                string itemVendido = new String(' ', 4);

                // The ref argument is pre-filled with four spaces, and the driver writes the last
                // item number into it.
                numRetorno = ElginFramework.Elgin_UltimoItemVendido(ref itemVendido);
                // TrataRetorno creates a new RetornoIF for the out parameter, so the object built
                // above is dropped. If the driver call fails, its errors are what this method
                // returns.
                TrataRetorno(numRetorno, out retorno);

                if (retorno.Retorno.Codigo == 1)
                {
                    // The reply may contain NUL characters, which are turned into spaces before
                    // ToInt32 reads the number. If the last item is 5, an index of 6 gets error
                    // 134 and Retorno 0, while an index of 5 passes.
                    if (indice > itemVendido.Replace('\0', ' ').ToInt32())
                    {
                        retorno.Erros.Add(RetornoIF.RetornaMensagem(134));
                        retorno.Retorno = RetornoIF.RetornaMensagem(0);
                    }
                }
            }
            return retorno;
        }

        /// <summary>
        /// Looks up a payment form by index in PaymentForms. A non-empty text gives Retorno 1 and
        /// that text in fpgto.
        /// </summary>
        private RetornoIF ValidaFPGTO(int idxFpgto, out string fpgto)
        {
            var rtn = new RetornoIF();
            rtn.Retorno = RetornoIF.RetornaMensagem(0);
            fpgto = null;

            // AsString turns the looked-up value into text, so an empty result is caught by the
            // IsNullOrEmpty test below.
            fpgto = PaymentForms.GetValue(idxFpgto).AsString();

            if (!String.IsNullOrEmpty(fpgto))
            {
                rtn.Retorno = RetornoIF.RetornaMensagem(1);
                return rtn;
            }

            // An empty or missing form adds error 13, and Retorno stays 0.
            rtn.Erros.Add(RetornoIF.RetornaMensagem(13));
            return rtn;
        }

        /// <summary>
        /// Resolves a TNF name to its position in the printer's list of non-fiscal totalizer names
        /// and returns that position as text.
        /// </summary>
        private RetornoIF validaTnf(String tnf, out string idxTnf)
        {
            var rtn = new RetornoIF();

            tnf = tnf.AsString();
            // "-1" is what idxTnf holds on every failure path.
            idxTnf = "-1";

            //Ler as TNFs da Impressora
            if (nonFiscalTotalizerNames == null)
            {
                // The names are read from the printer only while the field is null. Later calls
                // reuse the cached list, so a change made on the printer is not seen until the
                // field is cleared.
                LeCadastroTotalizadoresNaoFiscais(out nonFiscalTotalizerNames);
            }

            nonFiscalTotalizerNames.ToUpper().ToList();
            // FindIndex compares each stored name with the upper-cased input using exact equality,
            // and it returns the first match.
            var index = nonFiscalTotalizerNames.ToList().FindIndex(p => p == tnf.ToUpper());

            rtn = new RetornoIF();
            rtn.Retorno = RetornoIF.RetornaMensagem(0);

            // A name that is not in the list gets error 170 with Retorno 0.
            if (index == -1)
            {
                rtn.Erros.Add(RetornoIF.RetornaMensagem(170));
                return rtn;
            }

            // Positions 1 and 2 are rejected with error 178 even though the name exists. Position
            // 0 and positions from 3 on are accepted, so a match at position 4 yields idxTnf "4".
            if (index == 1 || index == 2)
            {
                rtn.Erros.Add(RetornoIF.RetornaMensagem(178));
                return rtn;
            }

            idxTnf = index.ToString();
            rtn.Retorno = RetornoIF.RetornaMensagem(1);

            return rtn;
        }

        /// <summary>
        /// Replaces each CR and LF in the text with a space and then normalizes accented
        /// characters, working in place through ref. For example, "a\r\nb" becomes "a  b" with two
        /// spaces.
        /// </summary>
        private RetornoIF validaMsgAdicional(ref String texto)
        {
            var rtn = new RetornoIF();

            // Both steps run only when a line break is present, so text without one keeps its
            // accents unchanged. A null texto throws here.
            if (texto.IndexOf('\r') >= 0 || texto.IndexOf('\n') >= 0)
            {
                texto = texto.Replace("\r", " ").Replace("\n", " ").NormalizeAccentedCharacters();
            }

            // The returned RetornoIF has no Retorno assigned, so it carries no outcome for callers
            // to test.
            return rtn;
        }

        /// <summary>
        /// Maps aliq to the text sent to the printer and sets totParcial. A code found in
        /// listaAliquotasIcmsIssqn becomes its position, and the II, FI, NI, IS, FS and NS pairs
        /// become fixed codes. Success is judged by whether aliq changed.
        /// </summary>
        private RetornoIF ValidaAliquotaIndice(ref String aliq, ref String totParcial)
        {
            var retorno = new RetornoIF
            {
                Retorno = RetornoIF.RetornaMensagem(-1)
            };

            // totParcial starts as a copy of the input. Branches that do not set it, namely IS, FS
            // and NS, leave it as the input, so "IS01" yields aliq "IS" and totParcial "IS01".
            aliq = aliq.AsString();
            totParcial = aliq;

            // This copy is what the final check compares against.
            var original = aliq;

            // The bound is <= Count rather than < Count, which gives the extra pass the comment
            // below describes.
            for (int i = 0; i <= listaAliquotasIcmsIssqn.Count; i++)
            {
                // A match at position 3 sets aliq to "3" and totParcial to "T03", with FillToLeft
                // padding the number to two digits. This break leaves the for loop.
                if (i < listaAliquotasIcmsIssqn.Count && listaAliquotasIcmsIssqn[i] == aliq)
                {
                    aliq = i.ToString();
                    totParcial = "T" + aliq.FillToLeft('0', 2);
                    retorno.Aviso = RetornoIF.RetornaMensagem(250);
                    retorno.Retorno = RetornoIF.RetornaMensagem(1);
                    break;
                }

                // A break here leaves only the switch, not the for loop. After a special code is
                // rewritten (say to "IS"), later passes compare the remaining list entries against
                // the new value. One extra pass past the end of the list runs only the switch, so
                // II01 or NS01 is mapped even when the list is empty.
                switch (aliq)
                {
                    case "II01":

                    case "II02":

                        // Each ICMS-side pair also fixes totParcial, here to "I1", and then to
                        // "F1" and "N1" in the next two branches.
                        aliq = "II";
                        totParcial = "I1";

                        retorno.Aviso = RetornoIF.RetornaMensagem(250);
                        retorno.Retorno = RetornoIF.RetornaMensagem(1);
                        break;

                    case "FI01":

                    case "FI02":

                        aliq = "FF";
                        totParcial = "F1";

                        retorno.Aviso = RetornoIF.RetornaMensagem(250);
                        retorno.Retorno = RetornoIF.RetornaMensagem(1);
                        break;

                    case "NI01":

                    case "NI02":

                        aliq = "NN";
                        totParcial = "N1";

                        retorno.Aviso = RetornoIF.RetornaMensagem(250);
                        retorno.Retorno = RetornoIF.RetornaMensagem(1);
                        break;

                    // The IS, FS and NS branches change only aliq. totParcial keeps the input code
                    // set at the start.
                    case "IS01":

                    case "IS02":

                        aliq = "IS";

                        retorno.Aviso = RetornoIF.RetornaMensagem(250);
                        retorno.Retorno = RetornoIF.RetornaMensagem(1);
                        break;

                    case "FS01":

                    case "FS02":

                        aliq = "FS";

                        retorno.Aviso = RetornoIF.RetornaMensagem(250);
                        retorno.Retorno = RetornoIF.RetornaMensagem(1);
                        break;

                    case "NS01":

                    case "NS02":

                        aliq = "NS";

                        retorno.Aviso = RetornoIF.RetornaMensagem(250);
                        retorno.Retorno = RetornoIF.RetornaMensagem(1);
                        break;

                    default:

                        break;
                }
            }

            // Any rewrite of aliq counts as success. Only an unchanged value adds error 4 and sets
            // Retorno 0.
            if (aliq == original)
            {
                retorno.Erros.Add(RetornoIF.RetornaMensagem(4));
                retorno.Aviso = RetornoIF.RetornaMensagem(250);
                retorno.Retorno = RetornoIF.RetornaMensagem(0);
            }

            return retorno;
        }

        /// <summary>
        /// Converts the numeric result of a driver call into a RetornoIF and returns 1 only for a
        /// clean success. It reads the printer's error status on every call, whatever numRetorno
        /// is.
        /// </summary>
        public int TrataRetorno(int numRetorno, out RetornoIF retorno)
        {
            retorno = new RetornoIF();

            retorno.Retorno = RetornoIF.RetornaMensagem(0);

            int result = 0;
            int numRetErro = 0;
            int numRetAviso = 0;
            // The message buffer is pre-sized to 1024 spaces for the driver to write into through
            // ref.
            String msgRetorno = new String(' ', 1024);
            try
            {
                // The status is read before numRetorno is inspected, so numRetErro is available
                // both to the 0 branch and to the final result.
                ElginFramework.Elgin_RetornoImpressora(ref numRetErro, ref msgRetorno);

                // For 1, Retorno comes from RetornaMetodo. For 0, the error comes from the printer
                // status. Any other value is itself turned into an error through RetornaErro.
                if (numRetorno == 1) retorno.Retorno = RetornaMetodo(numRetorno);

                else if (numRetorno == 0)
                {
                    // If the call reports failure but the printer status has no error code, error
                    // 999 is added so that the Erros list is never left empty.
                    if (numRetErro == 0)
                    {
                        retorno.Erros.Add(RetornaErro(999));
                    }
                    else
                    {
                        retorno.Erros.Add(RetornaErro(numRetErro));
                    }
                }
                else retorno.Erros.Add(RetornaErro(numRetorno));

                retorno.Aviso = RetornaAviso(numRetAviso);

                // All three values must agree. If numRetorno is 1 but numRetErro is 5, Retorno
                // comes from RetornaMetodo(1), yet the method returns 0.
                result = (numRetAviso == 0 && numRetErro == 0 && numRetorno == 1) ? 1 : 0;

                return result;
            }
            catch (Exception)
            {
                // Any exception from the driver or from the mapping adds error 406 and returns 0,
                // leaving Retorno at the 0 set at the start.
                retorno.Erros.Add(RetornaErro(406));
                retorno.Aviso = RetornaAviso(numRetAviso);
                return result;
            }
        }

        #endregion
    }
}
