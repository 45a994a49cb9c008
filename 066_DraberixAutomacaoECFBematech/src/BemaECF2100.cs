/*
 * Private helpers of a partial Bematech fiscal-printer class. They check and convert caller input
 * into the strings that the BemaFi native calls expect: tax-rate codes, discount and surcharge
 * values, item fields, payment-method and non-fiscal totalizer indices, item numbers and export
 * directories. A few helpers also wrap the printer's cancel and start-closing commands. Each
 * returns a RetornoIF whose Retorno code is set to 1 on success and whose Erros list gets messages
 * on failure. Callers check Retorno.Codigo == 1 before making the next printer call. Where a
 * BemaFi call is made, its integer result goes through TrataRetorno, which replaces the RetornoIF
 * built so far. The class fields aliquotas, fpgtos, tnfs and UltimoItemNF are read here but are
 * filled elsewhere.
 */
using System;
using System.IO;
using System.Linq;

namespace Draberix.Automacao.ECF.Bematech
{
    public partial class BemaECF2100 : BemaECF, IECF
    {
        #region Metodos

        private RetornoIF ValidaAliquota(ref string aliq)
        {
            RetornoIF ret = new RetornoIF() { Retorno = RetornoIF.RetornaMensagem(0) };
            // The code is normalised through AsString before the switch; C# string switches
            // compare ordinally and case-sensitively, so "ti01" falls to the default branch.
            aliq = aliq.AsString();

            // Used in every ToDecimalFormat call below, so a rate that needs rounding at two
            // decimals is rounded away from zero rather than to even.
            Draberix.Framework.Core.RoundingRule rounding = Framework.Core.RoundingRule.AwayFromZero;

            #region Aliquotas
            // Percentage slots (TI and TS) are built from the configured rate value in aliquotas,
            // while the I, F and N slots map to fixed printer codes with no lookup.
            switch (aliq)
            {
                #region T's
                // A rate under 10 gets an extra '0' after the prefix, so a rate of 7 yields "T0"
                // plus its two-decimal text and a rate of 18 yields "T" plus its text, keeping the
                // integer part two digits wide.
                case "TI01":
                    if (aliquotas.TI01.Aliquota < 10)
                        aliq = "T0" + aliquotas.TI01.Aliquota.ToDecimalFormat(2, rounding);
                    else
                        aliq = "T" + aliquotas.TI01.Aliquota.ToDecimalFormat(2, rounding);

                    // Every successful branch sets the same warning 250 and success message 1;
                    // only the code written to aliq differs between branches.
                    ret.Aviso = RetornoIF.RetornaMensagem(250);
                    ret.Retorno = RetornoIF.RetornaMensagem(1);
                    break;
                case "TI02":
                    if (aliquotas.TI02.Aliquota < 10)
                        aliq = "T0" + aliquotas.TI02.Aliquota.ToDecimalFormat(2, rounding);
                    else
                        aliq = "T" + aliquotas.TI02.Aliquota.ToDecimalFormat(2, rounding);

                    ret.Aviso = RetornoIF.RetornaMensagem(250);
                    ret.Retorno = RetornoIF.RetornaMensagem(1);
                    break;
                case "TI03":
                    if (aliquotas.TI03.Aliquota < 10)
                        aliq = "T0" + aliquotas.TI03.Aliquota.ToDecimalFormat(2, rounding);
                    else
                        aliq = "T" + aliquotas.TI03.Aliquota.ToDecimalFormat(2, rounding);

                    ret.Aviso = RetornoIF.RetornaMensagem(250);
                    ret.Retorno = RetornoIF.RetornaMensagem(1);
                    break;
                case "TI04":
                    if (aliquotas.TI04.Aliquota < 10)
                        aliq = "T0" + aliquotas.TI04.Aliquota.ToDecimalFormat(2, rounding);
                    else
                        aliq = "T" + aliquotas.TI04.Aliquota.ToDecimalFormat(2, rounding);

                    ret.Aviso = RetornoIF.RetornaMensagem(250);
                    ret.Retorno = RetornoIF.RetornaMensagem(1);
                    break;
                case "TI05":
                    if (aliquotas.TI05.Aliquota < 10)
                        aliq = "T0" + aliquotas.TI05.Aliquota.ToDecimalFormat(2, rounding);
                    else
                        aliq = "T" + aliquotas.TI05.Aliquota.ToDecimalFormat(2, rounding);

                    ret.Aviso = RetornoIF.RetornaMensagem(250);
                    ret.Retorno = RetornoIF.RetornaMensagem(1);
                    break;
                case "TI06":
                    if (aliquotas.TI06.Aliquota < 10)
                        aliq = "T0" + aliquotas.TI06.Aliquota.ToDecimalFormat(2, rounding);
                    else
                        aliq = "T" + aliquotas.TI06.Aliquota.ToDecimalFormat(2, rounding);

                    ret.Aviso = RetornoIF.RetornaMensagem(250);
                    ret.Retorno = RetornoIF.RetornaMensagem(1);
                    break;
                case "TI07":
                    if (aliquotas.TI07.Aliquota < 10)
                        aliq = "T0" + aliquotas.TI07.Aliquota.ToDecimalFormat(2, rounding);
                    else
                        aliq = "T" + aliquotas.TI07.Aliquota.ToDecimalFormat(2, rounding);

                    ret.Aviso = RetornoIF.RetornaMensagem(250);
                    ret.Retorno = RetornoIF.RetornaMensagem(1);
                    break;
                case "TI08":
                    if (aliquotas.TI08.Aliquota < 10)
                        aliq = "T0" + aliquotas.TI08.Aliquota.ToDecimalFormat(2, rounding);
                    else
                        aliq = "T" + aliquotas.TI08.Aliquota.ToDecimalFormat(2, rounding);

                    ret.Aviso = RetornoIF.RetornaMensagem(250);
                    ret.Retorno = RetornoIF.RetornaMensagem(1);
                    break;
                case "TI09":
                    if (aliquotas.TI09.Aliquota < 10)
                        aliq = "T0" + aliquotas.TI09.Aliquota.ToDecimalFormat(2, rounding);
                    else
                        aliq = "T" + aliquotas.TI09.Aliquota.ToDecimalFormat(2, rounding);

                    ret.Aviso = RetornoIF.RetornaMensagem(250);
                    ret.Retorno = RetornoIF.RetornaMensagem(1);
                    break;
                case "TI10":
                    if (aliquotas.TI10.Aliquota < 10)
                        aliq = "T0" + aliquotas.TI10.Aliquota.ToDecimalFormat(2, rounding);
                    else
                        aliq = "T" + aliquotas.TI10.Aliquota.ToDecimalFormat(2, rounding);

                    ret.Aviso = RetornoIF.RetornaMensagem(250);
                    ret.Retorno = RetornoIF.RetornaMensagem(1);
                    break;
                case "TI11":
                    if (aliquotas.TI11.Aliquota < 10)
                        aliq = "T0" + aliquotas.TI11.Aliquota.ToDecimalFormat(2, rounding);
                    else
                        aliq = "T" + aliquotas.TI11.Aliquota.ToDecimalFormat(2, rounding);

                    ret.Aviso = RetornoIF.RetornaMensagem(250);
                    ret.Retorno = RetornoIF.RetornaMensagem(1);
                    break;
                case "TI12":
                    if (aliquotas.TI12.Aliquota < 10)
                        aliq = "T0" + aliquotas.TI12.Aliquota.ToDecimalFormat(2, rounding);
                    else
                        aliq = "T" + aliquotas.TI12.Aliquota.ToDecimalFormat(2, rounding);

                    ret.Aviso = RetornoIF.RetornaMensagem(250);
                    ret.Retorno = RetornoIF.RetornaMensagem(1);
                    break;
                case "TI13":
                    if (aliquotas.TI13.Aliquota < 10)
                        aliq = "T0" + aliquotas.TI13.Aliquota.ToDecimalFormat(2, rounding);
                    else
                        aliq = "T" + aliquotas.TI13.Aliquota.ToDecimalFormat(2, rounding);

                    ret.Aviso = RetornoIF.RetornaMensagem(250);
                    ret.Retorno = RetornoIF.RetornaMensagem(1);
                    break;
                case "TI14":
                    if (aliquotas.TI14.Aliquota < 10)
                        aliq = "T0" + aliquotas.TI14.Aliquota.ToDecimalFormat(2, rounding);
                    else
                        aliq = "T" + aliquotas.TI14.Aliquota.ToDecimalFormat(2, rounding);

                    ret.Aviso = RetornoIF.RetornaMensagem(250);
                    ret.Retorno = RetornoIF.RetornaMensagem(1);
                    break;
                case "TI15":
                    if (aliquotas.TI15.Aliquota < 10)
                        aliq = "T0" + aliquotas.TI15.Aliquota.ToDecimalFormat(2, rounding);
                    else
                        aliq = "T" + aliquotas.TI15.Aliquota.ToDecimalFormat(2, rounding);

                    ret.Aviso = RetornoIF.RetornaMensagem(250);
                    ret.Retorno = RetornoIF.RetornaMensagem(1);
                    break;
                case "TI16":
                    if (aliquotas.TI16.Aliquota < 10)
                        aliq = "T0" + aliquotas.TI16.Aliquota.ToDecimalFormat(2, rounding);
                    else
                        aliq = "T" + aliquotas.TI16.Aliquota.ToDecimalFormat(2, rounding);

                    ret.Aviso = RetornoIF.RetornaMensagem(250);
                    ret.Retorno = RetornoIF.RetornaMensagem(1);
                    break;
                #endregion T's
                #region I's
                // Exempt, substitution and non-incidence slots need no rate value; the first and
                // second slots of each map directly to the printer's numbered code.
                case "II01":
                    aliq = "I1";
                    ret.Aviso = RetornoIF.RetornaMensagem(250);
                    ret.Retorno = RetornoIF.RetornaMensagem(1);
                    break;
                case "II02":
                    aliq = "I2";
                    ret.Aviso = RetornoIF.RetornaMensagem(250);
                    ret.Retorno = RetornoIF.RetornaMensagem(1);
                    break;
                #endregion I's
                #region F's
                case "FI01":
                    aliq = "F1";
                    ret.Aviso = RetornoIF.RetornaMensagem(250);
                    ret.Retorno = RetornoIF.RetornaMensagem(1);
                    break;
                case "FI02":
                    aliq = "F2";
                    ret.Aviso = RetornoIF.RetornaMensagem(250);
                    ret.Retorno = RetornoIF.RetornaMensagem(1);
                    break;
                #endregion F's
                #region N's
                case "NI01":
                    aliq = "N1";
                    ret.Aviso = RetornoIF.RetornaMensagem(250);
                    ret.Retorno = RetornoIF.RetornaMensagem(1);
                    break;
                case "NI02":
                    aliq = "N2";
                    ret.Aviso = RetornoIF.RetornaMensagem(250);
                    ret.Retorno = RetornoIF.RetornaMensagem(1);
                    break;
                #endregion N's

                #region T-ST's
                // The ST variants of the percentage slots use the prefix "S" in place of "T", with
                // the same leading-zero rule for rates under 10.
                case "TS01":
                    if (aliquotas.TS01.Aliquota < 10)
                        aliq = "S0" + aliquotas.TS01.Aliquota.ToDecimalFormat(2, rounding);
                    else
                        aliq = "S" + aliquotas.TS01.Aliquota.ToDecimalFormat(2, rounding);

                    ret.Aviso = RetornoIF.RetornaMensagem(250);
                    ret.Retorno = RetornoIF.RetornaMensagem(1);
                    break;
                case "TS02":
                    if (aliquotas.TS02.Aliquota < 10)
                        aliq = "S0" + aliquotas.TS02.Aliquota.ToDecimalFormat(2, rounding);
                    else
                        aliq = "S" + aliquotas.TS02.Aliquota.ToDecimalFormat(2, rounding);

                    ret.Aviso = RetornoIF.RetornaMensagem(250);
                    ret.Retorno = RetornoIF.RetornaMensagem(1);
                    break;
                case "TS03":
                    if (aliquotas.TS03.Aliquota < 10)
                        aliq = "S0" + aliquotas.TS03.Aliquota.ToDecimalFormat(2, rounding);
                    else
                        aliq = "S" + aliquotas.TS03.Aliquota.ToDecimalFormat(2, rounding);

                    ret.Aviso = RetornoIF.RetornaMensagem(250);
                    ret.Retorno = RetornoIF.RetornaMensagem(1);
                    break;
                case "TS04":
                    if (aliquotas.TS04.Aliquota < 10)
                        aliq = "S0" + aliquotas.TS04.Aliquota.ToDecimalFormat(2, rounding);
                    else
                        aliq = "S" + aliquotas.TS04.Aliquota.ToDecimalFormat(2, rounding);

                    ret.Aviso = RetornoIF.RetornaMensagem(250);
                    ret.Retorno = RetornoIF.RetornaMensagem(1);
                    break;
                case "TS05":
                    if (aliquotas.TS05.Aliquota < 10)
                        aliq = "S0" + aliquotas.TS05.Aliquota.ToDecimalFormat(2, rounding);
                    else
                        aliq = "S" + aliquotas.TS05.Aliquota.ToDecimalFormat(2, rounding);

                    ret.Aviso = RetornoIF.RetornaMensagem(250);
                    ret.Retorno = RetornoIF.RetornaMensagem(1);
                    break;
                case "TS06":
                    if (aliquotas.TS06.Aliquota < 10)
                        aliq = "S0" + aliquotas.TS06.Aliquota.ToDecimalFormat(2, rounding);
                    else
                        aliq = "S" + aliquotas.TS06.Aliquota.ToDecimalFormat(2, rounding);

                    ret.Aviso = RetornoIF.RetornaMensagem(250);
                    ret.Retorno = RetornoIF.RetornaMensagem(1);
                    break;
                case "TS07":
                    if (aliquotas.TS07.Aliquota < 10)
                        aliq = "S0" + aliquotas.TS07.Aliquota.ToDecimalFormat(2, rounding);
                    else
                        aliq = "S" + aliquotas.TS07.Aliquota.ToDecimalFormat(2, rounding);

                    ret.Aviso = RetornoIF.RetornaMensagem(250);
                    ret.Retorno = RetornoIF.RetornaMensagem(1);
                    break;
                case "TS08":
                    if (aliquotas.TS08.Aliquota < 10)
                        aliq = "S0" + aliquotas.TS08.Aliquota.ToDecimalFormat(2, rounding);
                    else
                        aliq = "S" + aliquotas.TS08.Aliquota.ToDecimalFormat(2, rounding);

                    ret.Aviso = RetornoIF.RetornaMensagem(250);
                    ret.Retorno = RetornoIF.RetornaMensagem(1);
                    break;
                case "TS09":
                    if (aliquotas.TS09.Aliquota < 10)
                        aliq = "S0" + aliquotas.TS09.Aliquota.ToDecimalFormat(2, rounding);
                    else
                        aliq = "S" + aliquotas.TS09.Aliquota.ToDecimalFormat(2, rounding);

                    ret.Aviso = RetornoIF.RetornaMensagem(250);
                    ret.Retorno = RetornoIF.RetornaMensagem(1);
                    break;
                case "TS10":
                    if (aliquotas.TS10.Aliquota < 10)
                        aliq = "S0" + aliquotas.TS10.Aliquota.ToDecimalFormat(2, rounding);
                    else
                        aliq = "S" + aliquotas.TS10.Aliquota.ToDecimalFormat(2, rounding);

                    ret.Aviso = RetornoIF.RetornaMensagem(250);
                    ret.Retorno = RetornoIF.RetornaMensagem(1);
                    break;
                case "TS11":
                    if (aliquotas.TS11.Aliquota < 10)
                        aliq = "S0" + aliquotas.TS11.Aliquota.ToDecimalFormat(2, rounding);
                    else
                        aliq = "S" + aliquotas.TS11.Aliquota.ToDecimalFormat(2, rounding);

                    ret.Aviso = RetornoIF.RetornaMensagem(250);
                    ret.Retorno = RetornoIF.RetornaMensagem(1);
                    break;
                case "TS12":
                    if (aliquotas.TS12.Aliquota < 10)
                        aliq = "S0" + aliquotas.TS12.Aliquota.ToDecimalFormat(2, rounding);
                    else
                        aliq = "S" + aliquotas.TS12.Aliquota.ToDecimalFormat(2, rounding);

                    ret.Aviso = RetornoIF.RetornaMensagem(250);
                    ret.Retorno = RetornoIF.RetornaMensagem(1);
                    break;
                case "TS13":
                    if (aliquotas.TS13.Aliquota < 10)
                        aliq = "S0" + aliquotas.TS13.Aliquota.ToDecimalFormat(2, rounding);
                    else
                        aliq = "S" + aliquotas.TS13.Aliquota.ToDecimalFormat(2, rounding);

                    ret.Aviso = RetornoIF.RetornaMensagem(250);
                    ret.Retorno = RetornoIF.RetornaMensagem(1);
                    break;
                case "TS14":
                    if (aliquotas.TS14.Aliquota < 10)
                        aliq = "S0" + aliquotas.TS14.Aliquota.ToDecimalFormat(2, rounding);
                    else
                        aliq = "S" + aliquotas.TS14.Aliquota.ToDecimalFormat(2, rounding);

                    ret.Aviso = RetornoIF.RetornaMensagem(250);
                    ret.Retorno = RetornoIF.RetornaMensagem(1);
                    break;
                case "TS15":
                    if (aliquotas.TS15.Aliquota < 10)
                        aliq = "S0" + aliquotas.TS15.Aliquota.ToDecimalFormat(2, rounding);
                    else
                        aliq = "S" + aliquotas.TS15.Aliquota.ToDecimalFormat(2, rounding);

                    ret.Aviso = RetornoIF.RetornaMensagem(250);
                    ret.Retorno = RetornoIF.RetornaMensagem(1);
                    break;
                case "TS16":
                    if (aliquotas.TS16.Aliquota < 10)
                        aliq = "S0" + aliquotas.TS16.Aliquota.ToDecimalFormat(2, rounding);
                    else
                        aliq = "S" + aliquotas.TS16.Aliquota.ToDecimalFormat(2, rounding);

                    ret.Aviso = RetornoIF.RetornaMensagem(250);
                    ret.Retorno = RetornoIF.RetornaMensagem(1);
                    break;
                #endregion T-ST's
                #region I-ST's
                // The ST variants of the fixed slots add an "S" between the family letter and the
                // slot number, so IS01 becomes "IS1".
                case "IS01":
                    aliq = "IS1";
                    ret.Aviso = RetornoIF.RetornaMensagem(250);
                    ret.Retorno = RetornoIF.RetornaMensagem(1);
                    break;
                case "IS02":
                    aliq = "IS2";
                    ret.Aviso = RetornoIF.RetornaMensagem(250);
                    ret.Retorno = RetornoIF.RetornaMensagem(1);
                    break;
                #endregion I-ST's
                #region F-ST's
                case "FS01":
                    aliq = "FS1";
                    ret.Aviso = RetornoIF.RetornaMensagem(250);
                    ret.Retorno = RetornoIF.RetornaMensagem(1);
                    break;
                case "FS02":
                    aliq = "FS2";
                    ret.Aviso = RetornoIF.RetornaMensagem(250);
                    ret.Retorno = RetornoIF.RetornaMensagem(1);
                    break;
                #endregion F-ST's
                #region N-ST's
                case "NS01":
                    aliq = "NS1";
                    ret.Aviso = RetornoIF.RetornaMensagem(250);
                    ret.Retorno = RetornoIF.RetornaMensagem(1);
                    break;
                case "NS02":
                    aliq = "NS2";
                    ret.Aviso = RetornoIF.RetornaMensagem(250);
                    ret.Retorno = RetornoIF.RetornaMensagem(1);
                    break;
                #endregion N-ST's
                // An unknown code leaves aliq as its normalised input, adds error 4 and keeps
                // Retorno at 0, so the caller must not send aliq to the printer.
                default:
                    ret.Erros.Add(RetornoIF.RetornaMensagem(4));
                    ret.Aviso = RetornoIF.RetornaMensagem(250);
                    ret.Retorno = RetornoIF.RetornaMensagem(0);
                    break;
            }
            #endregion Aliquotas
            return ret;
        }

        /// <summary>
        /// Checks a discount or surcharge amount and produces its printer text in strVlrDescAcres.
        /// iad uses the two-character symbols from RetornaSimboloDescAcres.
        /// </summary>
        private RetornoIF ValidaDescAcres(decimal valorDescAcres, string iad, out string strVlrDescAcres)
        {
            RetornoIF ret = new RetornoIF() { Retorno = RetornoIF.RetornaMensagem(0) };

            // Fallback text, used as is when the percentage check below rejects the value, since
            // the base validator is then never called.
            strVlrDescAcres = valorDescAcres.AsString();
            if (valorDescAcres < 0) ret.Erros.Add(RetornoIF.RetornaMensagem(246));

            // Percentage kinds are capped at 99 (so 100% is refused with error 140 and Retorno
            // stays 0). Any other symbol, including an empty one, is checked as an absolute
            // amount.
            if (iad.Equals("D%") || iad.Equals("A%"))
            {
                if (valorDescAcres > 99)
                    ret.Erros.Add(RetornoIF.RetornaMensagem(140));
                else
                    ret = base.ValidaValorAcresDesc(valorDescAcres, out strVlrDescAcres);
            }
            else
            {
                ret = base.ValidaValorAcresDesc(valorDescAcres, out strVlrDescAcres);
            }
            return ret;
        }

        /// <summary>
        /// Maps the discount/surcharge kind to the symbol used by ValidaDescAcres: A or D for
        /// surcharge or discount, followed by $ for an amount or % for a percentage. Any other enum
        /// value gives an empty string, which ValidaDescAcres treats as an amount.
        /// </summary>
        private static string RetornaSimboloDescAcres(IAD_IF iad)
        {
            switch (iad)
            {
                case IAD_IF.Acrescimo:
                    return "A$";
                case IAD_IF.AcrescimoPercentual:
                    return "A%";
                case IAD_IF.Desconto:
                    return "D$";
                case IAD_IF.DescontoPercentual:
                    return "D%";
                default:
                    return "";
            }
        }

        /// <summary>
        /// Checks and fits an item's code, description and unit for sale on the printer. The three
        /// fields are changed in place and the other arguments are passed through to
        /// ECF.ValidaDescrItem.
        /// </summary>
        private static RetornoIF ValidaCodDescUnd(ref string cod, ref string desc, ref string und, string aliquota, string qtde, string vlrUnitario, BemaCFG configuracao)
        {
            RetornoIF ret = new RetornoIF();
            ret.Retorno = RetornoIF.RetornaMensagem(0);

            // The checks are chained with else-if, so only the first missing field (code, then
            // description, then unit) is reported even if several are empty.
            if (string.IsNullOrEmpty(cod))
            {
                ret.Erros.Add(RetornoIF.RetornaMensagem(131));
            }
            else if (string.IsNullOrEmpty(desc))
            {
                ret.Erros.Add(RetornoIF.RetornaMensagem(132));
            }
            else if (string.IsNullOrEmpty(und))
            {
                ret.Erros.Add(RetornoIF.RetornaMensagem(221));
            }

            // The minimum description length kept when the fitting step shortens a description
            // that was longer than this.
            int tamanhoDescricao = 29;

            if (ret.Erros.Count == 0)
            {
                // The original description is kept so it can be restored if ValidaDescrItem cuts
                // it below the minimum.
                string descCopy = desc;
                // Fits code, description and unit to the configured line width and first-line
                // description width, given how the rate, quantity and unit price will be printed
                // on the same line.
                ECF.ValidaDescrItem( configuracao.TamanhoMaxLinha, configuracao.TamMaxDesc1Linha, aliquota, qtde, vlrUnitario, ref cod, ref desc, ref und);

                // Example: a 40-character description cut to 20 characters by the fitting step is
                // replaced by the first 29 characters of the original. If the original had 29 or
                // fewer characters, or the fitted one has at least 29, the fitted value is kept.
                if (descCopy.Length > tamanhoDescricao && desc.Length < tamanhoDescricao)
                {
                    desc = descCopy.Substring(0, tamanhoDescricao);
                }

                // Success is only reached when none of the three fields was empty.
                ret.Retorno = RetornoIF.RetornaMensagem(1);

            }

            return ret;
        }

        /// <summary>
        /// Looks up the payment-method name stored at idxFpgto in fpgtos and returns it through
        /// fpgto for the printer call.
        /// </summary>
        private RetornoIF ValidaFPGTO(int idxFpgto, out string fpgto)
        {
            RetornoIF ret = new RetornoIF();
            ret.Retorno = RetornoIF.RetornaMensagem(0);
            fpgto = null;

            fpgto = fpgtos.GetValue(idxFpgto).AsString();


            // A null or empty entry means no payment method is set at that position; this gives
            // error 13 and Retorno stays 0.
            if (!string.IsNullOrEmpty(fpgto))
            {
                ret.Retorno = RetornoIF.RetornaMensagem(1);
                return ret;
            }
            else
            {
                ret.Erros.Add(RetornoIF.RetornaMensagem(13));
                return ret;
            }

        }

        /// <summary>
        /// Checks a fiscal-receipt item number against a digit limit and against the last item the
        /// printer reports as sold. strIndice carries the number as plain decimal text with no zero
        /// padding.
        /// </summary>
        private RetornoIF ValidaIndice(int indice, int maxLength, out string strIndice)
        {
            RetornoIF retorno = new RetornoIF();
            retorno.Retorno = RetornoIF.RetornaMensagem(0);

            strIndice = indice.AsString();

            // With maxLength 3, 1000 (four digits) is refused as error 80 before the printer is
            // queried, and so is any negative number.
            if (strIndice.Length > maxLength || indice < 0)
            {
                retorno.Erros.Add(RetornoIF.RetornaMensagem(80));
            }
            else
            {
                int ret = 0;

                // The native call writes the last item number into this string, so it is given a
                // buffer of four spaces beforehand.
                string itemNF = new string(' ', 4);


                ret = BemaFi.Bematech_FI_UltimoItemVendido(ref itemNF);

                // TrataRetorno replaces retorno, so the printer's answer decides success before
                // the range check.
                TrataRetorno(ret, out retorno);

                if (retorno.Retorno.Codigo == 1)
                {
                    // Only numbers above the last sold item are refused (error 134). If the last
                    // sold item is 5, item 5 passes and item 6 fails.
                    if (indice > itemNF.ToInt32())
                    {
                        retorno.Erros.Add(RetornoIF.RetornaMensagem(134));
                        retorno.Retorno = RetornoIF.RetornaMensagem(0);
                    }
                }
            }
            return retorno;
        }

        /// <summary>
        /// Non-fiscal counterpart of ValidaIndice: it compares against the UltimoItemNF field and
        /// does not query the printer, so it starts from success.
        /// </summary>
        private RetornoIF ValidaIndiceNF(int numItem, out string idxItem)
        {
            RetornoIF retorno = new RetornoIF();
            retorno.Retorno = RetornoIF.RetornaMensagem(1);
            // This default is what idxItem holds when the number is refused.
            idxItem = "000";

            if (numItem > UltimoItemNF)
            {
                retorno.Erros.Add(RetornoIF.RetornaMensagem(134));
                retorno.Retorno = RetornoIF.RetornaMensagem(0);
            }
            else
            {
                // The item number is filled to three characters with '0' on the left, the form
                // passed to the non-fiscal cancel call.
                idxItem = numItem.ToString().FillToLeft('0',3);
            }

            return retorno;
        }

        /// <summary>
        /// Cancels the surcharge (cancelaAcrescimo true) or discount applied to one item of the
        /// open fiscal receipt.
        /// </summary>
        private RetornoIF CancelaAcrescimoDescontoItemCupomFiscal(int numItem, bool cancelaAcrescimo)
        {
            RetornoIF ret = new RetornoIF() { Retorno = RetornoIF.RetornaMensagem(-1) };
            int retBema = 0;
            try
            {
                string idxItem;
                // The item number is limited to three digits and must not exceed the printer's
                // last sold item; the printer is only called on success.
                ret = ValidaIndice(numItem, 3, out idxItem);
                if (ret.Retorno.Codigo == 1)
                {
                    // The operation letter comes first and the item text second in this call; the
                    // non-fiscal variant takes them in the opposite order.
                    if (cancelaAcrescimo)
                        retBema = BemaFi.Bematech_FI_CancelaAcrescimoDescontoItemMFD("A", idxItem);
                    else
                        retBema = BemaFi.Bematech_FI_CancelaAcrescimoDescontoItemMFD("D", idxItem);

                    // The printer's result replaces the validation result.
                    TrataRetorno(retBema, out ret);
                }
            }
            catch (Exception er)
            {
                // Any exception from validation or the native calls is returned as error 2 with
                // the exception attached, so the method itself does not throw.
                ret.Retorno = RetornoIF.RetornaMensagem(0);
                ret.Erros.Add(RetornoIF.RetornaMensagem(2, er));
            }

            return ret;
        }

        /// <summary>
        /// Starts closing the fiscal receipt with one overall surcharge or discount, after first
        /// netting the two amounts against each other.
        /// </summary>
        private RetornoIF TotalizaAcresDesc(decimal valorA, decimal valorD)
        {
            // If both amounts are zero or equal, these zero texts and the "A" flag are what the
            // printer receives.
            string vA = "0,00";
            string vD = "0,00";
            string indA = "A";

            RetornoIF ret = new RetornoIF() { Retorno = RetornoIF.RetornaMensagem(1) };

            // Netting example: surcharge 10 and discount 3 give surcharge 7 with the flag "A".
            // Surcharge 2 and discount 5 give discount 3 with the flag "D". Equal values leave
            // both amounts as given and skip both checks below.
            if (valorA > valorD)
            {
                valorA = valorA - valorD;
                valorD = 0;
            }
            else if (valorD > valorA)
            {
                valorD = valorD - valorA;
                valorA = 0;
                indA = "D";
            }

            // After unequal netting only one amount is still positive, so at most one of these
            // checks runs and its result becomes ret.
            if (valorA > 0)
                ret = ValidaDescAcres(valorA, "A$",out vA);

            if (valorD > 0)
                ret = ValidaDescAcres(valorD, "D$",out vD);

            // The "$" argument marks the values as amounts, matching the amount check above; both
            // texts are passed, one of them holding the zero default.
            if (ret.Retorno.Codigo == 1)
            {
                int retBema = BemaFi.Bematech_FI_IniciaFechamentoCupomMFD(indA, "$", vA, vD);
                TrataRetorno(retBema, out ret);
            }

            return ret;
        }

        /// <summary>
        /// Finds a non-fiscal totalizer by name, ignoring case, and returns its printer index in
        /// idxTnf as text.
        /// </summary>
        private RetornoIF ValidaTnf(string tnf, out string idxTnf)
        {
            RetornoIF ret = new RetornoIF();
            ret.Retorno = RetornoIF.RetornaMensagem(0);
            tnf = tnf.AsString();
            idxTnf = "-1";

            try
            {
                int index = this.tnfs.ToList().FindIndex(p => p.Equals(tnf, StringComparison.OrdinalIgnoreCase));
                ret = new RetornoIF();
                ret.Retorno = RetornoIF.RetornaMensagem(0);

                if (index == -1)
                {

                    ret.Erros.Add(RetornoIF.RetornaMensagem(170));
                }
                else
                {
                    // The printer numbers totalizers from 1, so the first entry of tnfs (position
                    // 0) is sent as "1".
                    idxTnf = (index + 1).ToString();
                    ret.Retorno = RetornoIF.RetornaMensagem(1);
                }
            }
            catch
            {
                ret.Erros.Add(RetornoIF.RetornaMensagem(170));
            }

            return ret;
        }

        /// <summary>
        /// Non-fiscal counterpart of CancelaAcrescimoDescontoItemCupomFiscal. It checks the item
        /// with ValidaIndiceNF, so the item text is zero-filled to three characters.
        /// </summary>
        private RetornoIF CancelaAcrescimoDescontoItemCupomNaoFiscal(int numItem, bool cancelaAcrescimo)
        {
            RetornoIF ret = new RetornoIF();
            ret.Retorno = RetornoIF.RetornaMensagem(-1);
            int retBema = 0;
            try
            {
                string idxItem;
                ret = ValidaIndiceNF(numItem, out idxItem);
                if (ret.Retorno.Codigo == 1)
                {
                    if (cancelaAcrescimo)
                    {
                        // In this non-fiscal call the item text comes first and the A/D letter
                        // second.
                        retBema = BemaFi.Bematech_FI_CancelaAcrescimoNaoFiscalMFD(idxItem, "A");
                    }
                    else
                    {
                        retBema = BemaFi.Bematech_FI_CancelaAcrescimoNaoFiscalMFD(idxItem, "D");
                    }
                    TrataRetorno(retBema, out ret);
                }
            }
            catch (Exception er)
            {
                // As in the fiscal variant, exceptions become error 2 with Retorno 0 and are not
                // thrown again.
                ret.Retorno = RetornoIF.RetornaMensagem(0);
                ret.Erros.Add(RetornoIF.RetornaMensagem(2, er));
            }

            return ret;
        }

        /// <summary>
        /// Same netting and checks as TotalizaAcresDesc, but starts closing a non-fiscal receipt
        /// instead of a fiscal one.
        /// </summary>
        private RetornoIF TotalizaAcresDescCnf(decimal valorA, decimal valorD)
        {
            string vA = "0,00";
            string vD = "0,00";
            string indA = "A";

            RetornoIF ret = new RetornoIF() { Retorno = RetornoIF.RetornaMensagem(1) };

            if (valorA > valorD)
            {
                valorA = valorA - valorD;
                valorD = 0;
            }
            else if (valorD > valorA)
            {
                valorD = valorD - valorA;
                valorA = 0;
                indA = "D";
            }

            if (valorA > 0)
                ret = ValidaDescAcres(valorA, "A$",out vA);

            if (valorD > 0)
                ret = ValidaDescAcres(valorD, "D$",out vD);

            if (ret.Retorno.Codigo == 1)
            {
                // The flag, the "$" amount marker and both texts follow the same rules as the
                // fiscal closing call.
                int retBema = BemaFi.Bematech_FI_IniciaFechamentoRecebimentoNaoFiscalMFD(indA, "$", vA, vD);

                TrataRetorno(retBema, out ret);
            }

            return ret;
        }

        /// <summary>
        /// Makes sure an output directory path ends with a backslash and exists, creating it if
        /// needed. The completed path is written back through diretorio.
        /// </summary>
        private static RetornoIF VerificaDiretorio(ref string diretorio)
        {
            RetornoIF retorno = new RetornoIF() { Retorno = RetornoIF.RetornaMensagem(-1) };

            // Success is set up front because a null or empty path is accepted without any change
            // and without touching the file system.
            retorno.Retorno.Codigo = 1;

            try
            {
                if (!string.IsNullOrEmpty(diretorio))
                {
                    int length = diretorio.Length - 1;
                    // The backslash is added before the existence check, so even if creation later
                    // fails the caller's string has already been changed.
                    if (!diretorio.Substring(length, 1).Equals("\\"))
                        diretorio += "\\";

                    DirectoryInfo dir = new DirectoryInfo(diretorio);

                    if (!dir.Exists)
                    {
                        // Directory.CreateDirectory also creates any missing parent folders, so a
                        // nested path needs only this single call.
                        dir = Directory.CreateDirectory(diretorio);
                    }
                }
            }
            catch
            {
                // Any file-system failure, such as an invalid path or no permission, is reported
                // as error 323 with Retorno 0.
                retorno.Retorno = RetornoIF.RetornaMensagem(0);
                retorno.Erros.Add(RetornoIF.RetornaMensagem(323));
            }

            return retorno;
        }

        /// <summary>
        /// Reports whether the native libraries needed for the SINTEGRA export are found in the
        /// process's current working directory. That folder is not necessarily the one holding the
        /// executable.
        /// </summary>
        private RetornoIF RetornaStatusDllSintegra()
        {
            RetornoIF retorno = new RetornoIF();

            string caminho = Directory.GetCurrentDirectory();

            bool existeDllFiscal32 = File.Exists(caminho + @"\bemaFi32.dll");
            bool existeDllFiscal64 = File.Exists(caminho + @"\bemaFi64.dll");
            bool existeDllMFD = File.Exists(caminho + @"\BemaMFD2.dll");
            bool existeDLLDao = File.Exists(caminho + @"\DAO350.DLL");
            bool existeDLLDaoTlb = File.Exists(caminho + @"\DAO2535.TLB");


            // The 32-bit and 64-bit fiscal libraries can replace each other, but the MFD library,
            // the DAO library and its type library must all be present.
            if ((existeDllFiscal32 || existeDllFiscal64) & existeDllMFD & existeDLLDao & existeDLLDaoTlb)
            {
                // Here Retorno carries status message 263 or 247 instead of the usual 0/1 result,
                // and Erros is left empty, so callers must compare against these codes.
                retorno.Retorno = RetornoIF.RetornaMensagem(263);
            }
            else
            {
                retorno.Retorno = RetornoIF.RetornaMensagem(247);
            }

            return retorno;
        }

        #endregion Metodos
    }
}
