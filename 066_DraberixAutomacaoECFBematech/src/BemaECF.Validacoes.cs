/*
 * Checks caller input and converts it into the argument strings the Bematech printer functions on
 * BemaFi expect, then runs the few printer calls that depend on that check. Each helper builds a
 * RetornoIF that starts as failure (ValidaIndiceNF starts as success), adds messages to Erros, and
 * sets success only when its checks pass; callers test Retorno.Codigo against TipoRetorno.sucesso
 * before sending anything to the printer, and TrataRetorno turns printer return codes back into a
 * RetornoIF. Converted values come back through ref or out parameters. Rates, payment forms,
 * non-fiscal totalizer names and the last non-fiscal item number come from the fields aliquotas,
 * fpgtos, tnfs and UltimoItemNF.
 */
using System;
using System.Linq;
using System.Security.Permissions;
using Draberix.Automacao.ECF;
using Draberix.Framework.Core;
using System.IO;

namespace Draberix.Automacao.ECF.Bematech
{
    public partial class BemaECF : ECF, IECF
    {
        #region Métodos Privados

        /// <summary>
        /// Verifica se a alíquota está no formato correto.
        /// </summary>
        private RetornoIF ValidaAliquota(ref string aliq)
        {
            // The result starts as failure, so only the matched cases below turn it into success.
            RetornoIF res = new RetornoIF() { Retorno = RetornoIF.RetornaMensagem((int)TipoRetorno.falha) };
            // The switch compares the string that AsString returns, and C# string switches match
            // exactly and case-sensitively, so "ti01" reaches the default branch. Because aliq is
            // passed by ref, the caller's variable holds the printer code after a matched case.
            aliq = aliq.AsString();
            // Every rate below is written with two decimals using this rounding, so a value
            // halfway between two cents is rounded away from zero.
            RoundingRule round = RoundingRule.AwayFromZero;
           
            // Internal codes map to printer codes in four groups: TI01 to TI16 become "T" plus the
            // rate stored in that slot of aliquotas, TS01 to TS16 become "S" plus the rate,
            // II/FI/NI with 01 or 02 become fixed two-character codes, and IS/FS/NS with 01 or 02
            // become fixed three-character codes.
            switch (aliq)
            {
                case "TI01":
                    // A rate below 10 gets an extra "0" after the prefix, so a single-digit rate
                    // gets a leading zero in front of the digits that ToDecimalFormat produces; a
                    // rate of 10 or more gets only the prefix.
                    if (aliquotas.TI01.Aliquota < 10)
                        aliq = "T0" + aliquotas.TI01.Aliquota.ToDecimalFormat(2, round);
                    else
                        aliq = "T" + aliquotas.TI01.Aliquota.ToDecimalFormat(2, round);
                    // The warning tells the caller that the code it passed was replaced by the
                    // printer code, while Retorno reports success.
                    res.Aviso = RetornoIF.RetornaMensagem((int)RetornAviso.CodigoAliquotaTrocado);
                    res.Retorno = RetornoIF.RetornaMensagem((int)TipoRetorno.sucesso);
                    break;
                // Same mapping as TI01; each TI case reads only its own field of aliquotas, so
                // adding a slot means adding a case and a matching field.
                case "TI02":
                    if (aliquotas.TI02.Aliquota < 10)
                        aliq = "T0" + aliquotas.TI02.Aliquota.ToDecimalFormat(2, round);
                    else
                        aliq = "T" + aliquotas.TI02.Aliquota.ToDecimalFormat(2, round);
                    res.Aviso = RetornoIF.RetornaMensagem((int)RetornAviso.CodigoAliquotaTrocado);
                    res.Retorno = RetornoIF.RetornaMensagem((int)TipoRetorno.sucesso);
                    break;
                case "TI03":
                    if (aliquotas.TI03.Aliquota < 10)
                        aliq = "T0" + aliquotas.TI03.Aliquota.ToDecimalFormat(2, round);
                    else
                        aliq = "T" + aliquotas.TI03.Aliquota.ToDecimalFormat(2, round);
                    res.Aviso = RetornoIF.RetornaMensagem((int)RetornAviso.CodigoAliquotaTrocado);
                    res.Retorno = RetornoIF.RetornaMensagem((int)TipoRetorno.sucesso);
                    break;
                // Rates in these slots are read at call time, so whatever aliquotas holds when the
                // method runs decides the code sent to the printer.
                case "TI04":
                    if (aliquotas.TI04.Aliquota < 10)
                        aliq = "T0" + aliquotas.TI04.Aliquota.ToDecimalFormat(2, round);
                    else
                        aliq = "T" + aliquotas.TI04.Aliquota.ToDecimalFormat(2, round);
                    res.Aviso = RetornoIF.RetornaMensagem((int)RetornAviso.CodigoAliquotaTrocado);
                    res.Retorno = RetornoIF.RetornaMensagem((int)TipoRetorno.sucesso);
                    break;
                case "TI05":
                    if (aliquotas.TI05.Aliquota < 10)
                        aliq = "T0" + aliquotas.TI05.Aliquota.ToDecimalFormat(2, round);
                    else
                        aliq = "T" + aliquotas.TI05.Aliquota.ToDecimalFormat(2, round);
                    res.Aviso = RetornoIF.RetornaMensagem((int)RetornAviso.CodigoAliquotaTrocado);
                    res.Retorno = RetornoIF.RetornaMensagem((int)TipoRetorno.sucesso);
                    break;
                case "TI06":
                    if (aliquotas.TI06.Aliquota < 10)
                        aliq = "T0" + aliquotas.TI06.Aliquota.ToDecimalFormat(2, round);
                    else
                        aliq = "T" + aliquotas.TI06.Aliquota.ToDecimalFormat(2, round);
                    res.Aviso = RetornoIF.RetornaMensagem((int)RetornAviso.CodigoAliquotaTrocado);
                    res.Retorno = RetornoIF.RetornaMensagem((int)TipoRetorno.sucesso);
                    break;
                case "TI07":
                    if (aliquotas.TI07.Aliquota < 10)
                        aliq = "T0" + aliquotas.TI07.Aliquota.ToDecimalFormat(2, round);
                    else
                        aliq = "T" + aliquotas.TI07.Aliquota.ToDecimalFormat(2, round);
                    res.Aviso = RetornoIF.RetornaMensagem((int)RetornAviso.CodigoAliquotaTrocado);
                    res.Retorno = RetornoIF.RetornaMensagem((int)TipoRetorno.sucesso);
                    break;
                case "TI08":
                    if (aliquotas.TI08.Aliquota < 10)
                        aliq = "T0" + aliquotas.TI08.Aliquota.ToDecimalFormat(2, round);
                    else
                        aliq = "T" + aliquotas.TI08.Aliquota.ToDecimalFormat(2, round);
                    res.Aviso = RetornoIF.RetornaMensagem((int)RetornAviso.CodigoAliquotaTrocado);
                    res.Retorno = RetornoIF.RetornaMensagem((int)TipoRetorno.sucesso);
                    break;
                case "TI09":
                    if (aliquotas.TI09.Aliquota < 10)
                        aliq = "T0" + aliquotas.TI09.Aliquota.ToDecimalFormat(2, round);
                    else
                        aliq = "T" + aliquotas.TI09.Aliquota.ToDecimalFormat(2, round);
                    res.Aviso = RetornoIF.RetornaMensagem((int)RetornAviso.CodigoAliquotaTrocado);
                    res.Retorno = RetornoIF.RetornaMensagem((int)TipoRetorno.sucesso);
                    break;
                // Two-digit slot numbers follow the same rule; only the field read changes.
                case "TI10":
                    if (aliquotas.TI10.Aliquota < 10)
                        aliq = "T0" + aliquotas.TI10.Aliquota.ToDecimalFormat(2, round);
                    else
                        aliq = "T" + aliquotas.TI10.Aliquota.ToDecimalFormat(2, round);
                    res.Aviso = RetornoIF.RetornaMensagem((int)RetornAviso.CodigoAliquotaTrocado);
                    res.Retorno = RetornoIF.RetornaMensagem((int)TipoRetorno.sucesso);
                    break;
                case "TI11":
                    if (aliquotas.TI11.Aliquota < 10)
                        aliq = "T0" + aliquotas.TI11.Aliquota.ToDecimalFormat(2, round);
                    else
                        aliq = "T" + aliquotas.TI11.Aliquota.ToDecimalFormat(2, round);
                    res.Aviso = RetornoIF.RetornaMensagem((int)RetornAviso.CodigoAliquotaTrocado);
                    res.Retorno = RetornoIF.RetornaMensagem((int)TipoRetorno.sucesso);
                    break;
                case "TI12":
                    if (aliquotas.TI12.Aliquota < 10)
                        aliq = "T0" + aliquotas.TI12.Aliquota.ToDecimalFormat(2, round);
                    else
                        aliq = "T" + aliquotas.TI12.Aliquota.ToDecimalFormat(2, round);
                    res.Aviso = RetornoIF.RetornaMensagem((int)RetornAviso.CodigoAliquotaTrocado);
                    res.Retorno = RetornoIF.RetornaMensagem((int)TipoRetorno.sucesso);
                    break;
                case "TI13":
                    if (aliquotas.TI13.Aliquota < 10)
                        aliq = "T0" + aliquotas.TI13.Aliquota.ToDecimalFormat(2, round);
                    else
                        aliq = "T" + aliquotas.TI13.Aliquota.ToDecimalFormat(2, round);
                    res.Aviso = RetornoIF.RetornaMensagem((int)RetornAviso.CodigoAliquotaTrocado);
                    res.Retorno = RetornoIF.RetornaMensagem((int)TipoRetorno.sucesso);
                    break;
                case "TI14":
                    if (aliquotas.TI14.Aliquota < 10)
                        aliq = "T0" + aliquotas.TI14.Aliquota.ToDecimalFormat(2, round);
                    else
                        aliq = "T" + aliquotas.TI14.Aliquota.ToDecimalFormat(2, round);
                    res.Aviso = RetornoIF.RetornaMensagem((int)RetornAviso.CodigoAliquotaTrocado);
                    res.Retorno = RetornoIF.RetornaMensagem((int)TipoRetorno.sucesso);
                    break;
                case "TI15":
                    if (aliquotas.TI15.Aliquota < 10)
                        aliq = "T0" + aliquotas.TI15.Aliquota.ToDecimalFormat(2, round);
                    else
                        aliq = "T" + aliquotas.TI15.Aliquota.ToDecimalFormat(2, round);
                    res.Aviso = RetornoIF.RetornaMensagem((int)RetornAviso.CodigoAliquotaTrocado);
                    res.Retorno = RetornoIF.RetornaMensagem((int)TipoRetorno.sucesso);
                    break;
                case "TI16":
                    if (aliquotas.TI16.Aliquota < 10)
                        aliq = "T0" + aliquotas.TI16.Aliquota.ToDecimalFormat(2, round);
                    else
                        aliq = "T" + aliquotas.TI16.Aliquota.ToDecimalFormat(2, round);
                    res.Aviso = RetornoIF.RetornaMensagem((int)RetornAviso.CodigoAliquotaTrocado);
                    res.Retorno = RetornoIF.RetornaMensagem((int)TipoRetorno.sucesso);
                    break;

                // The non-taxed groups need no rate, so the code is a fixed letter plus the slot
                // digit, without the leading zero of the internal code.
                case "II01":
                    aliq = "I1";
                    res.Aviso = RetornoIF.RetornaMensagem((int)RetornAviso.CodigoAliquotaTrocado);
                    res.Retorno = RetornoIF.RetornaMensagem((int)TipoRetorno.sucesso);
                    break;
                case "II02":
                    aliq = "I2";
                    res.Aviso = RetornoIF.RetornaMensagem((int)RetornAviso.CodigoAliquotaTrocado);
                    res.Retorno = RetornoIF.RetornaMensagem((int)TipoRetorno.sucesso);
                    break;
                // The F group maps the same way, FI02 to F2.
                case "FI01":
                    aliq = "F1";
                    res.Aviso = RetornoIF.RetornaMensagem((int)RetornAviso.CodigoAliquotaTrocado);
                    res.Retorno = RetornoIF.RetornaMensagem((int)TipoRetorno.sucesso);
                    break;
                case "FI02":
                    aliq = "F2";
                    res.Aviso = RetornoIF.RetornaMensagem((int)RetornAviso.CodigoAliquotaTrocado);
                    res.Retorno = RetornoIF.RetornaMensagem((int)TipoRetorno.sucesso);
                    break;
                // The N group maps the same way, NI02 to N2.
                case "NI01":
                    aliq = "N1";
                    res.Aviso = RetornoIF.RetornaMensagem((int)RetornAviso.CodigoAliquotaTrocado);
                    res.Retorno = RetornoIF.RetornaMensagem((int)TipoRetorno.sucesso);
                    break;
                case "NI02":
                    aliq = "N2";
                    res.Aviso = RetornoIF.RetornaMensagem((int)RetornAviso.CodigoAliquotaTrocado);
                    res.Retorno = RetornoIF.RetornaMensagem((int)TipoRetorno.sucesso);
                    break;

                // The TS group follows the TI rule but uses the prefix "S", with the same leading
                // "0" for rates below 10.
                case "TS01":
                    if (aliquotas.TS01.Aliquota < 10)
                        aliq = "S0" + aliquotas.TS01.Aliquota.ToDecimalFormat(2, round);
                    else
                        aliq = "S" + aliquotas.TS01.Aliquota.ToDecimalFormat(2, round);
                    res.Aviso = RetornoIF.RetornaMensagem((int)RetornAviso.CodigoAliquotaTrocado);
                    res.Retorno = RetornoIF.RetornaMensagem((int)TipoRetorno.sucesso);
                    break;
                case "TS02":
                    if (aliquotas.TS02.Aliquota < 10)
                        aliq = "S0" + aliquotas.TS02.Aliquota.ToDecimalFormat(2, round);
                    else
                        aliq = "S" + aliquotas.TS02.Aliquota.ToDecimalFormat(2, round);
                    res.Aviso = RetornoIF.RetornaMensagem((int)RetornAviso.CodigoAliquotaTrocado);
                    res.Retorno = RetornoIF.RetornaMensagem((int)TipoRetorno.sucesso);
                    break;
                case "TS03":
                    if (aliquotas.TS03.Aliquota < 10)
                        aliq = "S0" + aliquotas.TS03.Aliquota.ToDecimalFormat(2, round);
                    else
                        aliq = "S" + aliquotas.TS03.Aliquota.ToDecimalFormat(2, round);
                    res.Aviso = RetornoIF.RetornaMensagem((int)RetornAviso.CodigoAliquotaTrocado);
                    res.Retorno = RetornoIF.RetornaMensagem((int)TipoRetorno.sucesso);
                    break;
                case "TS04":
                    if (aliquotas.TS04.Aliquota < 10)
                        aliq = "S0" + aliquotas.TS04.Aliquota.ToDecimalFormat(2, round);
                    else
                        aliq = "S" + aliquotas.TS04.Aliquota.ToDecimalFormat(2, round);
                    res.Aviso = RetornoIF.RetornaMensagem((int)RetornAviso.CodigoAliquotaTrocado);
                    res.Retorno = RetornoIF.RetornaMensagem((int)TipoRetorno.sucesso);
                    break;
                case "TS05":
                    if (aliquotas.TS05.Aliquota < 10)
                        aliq = "S0" + aliquotas.TS05.Aliquota.ToDecimalFormat(2, round);
                    else
                        aliq = "S" + aliquotas.TS05.Aliquota.ToDecimalFormat(2, round);
                    res.Aviso = RetornoIF.RetornaMensagem((int)RetornAviso.CodigoAliquotaTrocado);
                    res.Retorno = RetornoIF.RetornaMensagem((int)TipoRetorno.sucesso);
                    break;
                case "TS06":
                    if (aliquotas.TS06.Aliquota < 10)
                        aliq = "S0" + aliquotas.TS06.Aliquota.ToDecimalFormat(2, round);
                    else
                        aliq = "S" + aliquotas.TS06.Aliquota.ToDecimalFormat(2, round);
                    res.Aviso = RetornoIF.RetornaMensagem((int)RetornAviso.CodigoAliquotaTrocado);
                    res.Retorno = RetornoIF.RetornaMensagem((int)TipoRetorno.sucesso);
                    break;
                case "TS07":
                    if (aliquotas.TS07.Aliquota < 10)
                        aliq = "S0" + aliquotas.TS07.Aliquota.ToDecimalFormat(2, round);
                    else
                        aliq = "S" + aliquotas.TS07.Aliquota.ToDecimalFormat(2, round);
                    res.Aviso = RetornoIF.RetornaMensagem((int)RetornAviso.CodigoAliquotaTrocado);
                    res.Retorno = RetornoIF.RetornaMensagem((int)TipoRetorno.sucesso);
                    break;
                // As with TI, each TS case reads its own TS field of aliquotas.
                case "TS08":
                    if (aliquotas.TS08.Aliquota < 10)
                        aliq = "S0" + aliquotas.TS08.Aliquota.ToDecimalFormat(2, round);
                    else
                        aliq = "S" + aliquotas.TS08.Aliquota.ToDecimalFormat(2, round);
                    res.Aviso = RetornoIF.RetornaMensagem((int)RetornAviso.CodigoAliquotaTrocado);
                    res.Retorno = RetornoIF.RetornaMensagem((int)TipoRetorno.sucesso);
                    break;
                case "TS09":
                    if (aliquotas.TS09.Aliquota < 10)
                        aliq = "S0" + aliquotas.TS09.Aliquota.ToDecimalFormat(2, round);
                    else
                        aliq = "S" + aliquotas.TS09.Aliquota.ToDecimalFormat(2, round);
                    res.Aviso = RetornoIF.RetornaMensagem((int)RetornAviso.CodigoAliquotaTrocado);
                    res.Retorno = RetornoIF.RetornaMensagem((int)TipoRetorno.sucesso);
                    break;
                case "TS10":
                    if (aliquotas.TS10.Aliquota < 10)
                        aliq = "S0" + aliquotas.TS10.Aliquota.ToDecimalFormat(2, round);
                    else
                        aliq = "S" + aliquotas.TS10.Aliquota.ToDecimalFormat(2, round);
                    res.Aviso = RetornoIF.RetornaMensagem((int)RetornAviso.CodigoAliquotaTrocado);
                    res.Retorno = RetornoIF.RetornaMensagem((int)TipoRetorno.sucesso);
                    break;
                case "TS11":
                    if (aliquotas.TS11.Aliquota < 10)
                        aliq = "S0" + aliquotas.TS11.Aliquota.ToDecimalFormat(2, round);
                    else
                        aliq = "S" + aliquotas.TS11.Aliquota.ToDecimalFormat(2, round);
                    res.Aviso = RetornoIF.RetornaMensagem((int)RetornAviso.CodigoAliquotaTrocado);
                    res.Retorno = RetornoIF.RetornaMensagem((int)TipoRetorno.sucesso);
                    break;
                case "TS12":
                    if (aliquotas.TS12.Aliquota < 10)
                        aliq = "S0" + aliquotas.TS12.Aliquota.ToDecimalFormat(2, round);
                    else
                        aliq = "S" + aliquotas.TS12.Aliquota.ToDecimalFormat(2, round);
                    res.Aviso = RetornoIF.RetornaMensagem((int)RetornAviso.CodigoAliquotaTrocado);
                    res.Retorno = RetornoIF.RetornaMensagem((int)TipoRetorno.sucesso);
                    break;
                case "TS13":
                    if (aliquotas.TS13.Aliquota < 10)
                        aliq = "S0" + aliquotas.TS13.Aliquota.ToDecimalFormat(2, round);
                    else
                        aliq = "S" + aliquotas.TS13.Aliquota.ToDecimalFormat(2, round);
                    res.Aviso = RetornoIF.RetornaMensagem((int)RetornAviso.CodigoAliquotaTrocado);
                    res.Retorno = RetornoIF.RetornaMensagem((int)TipoRetorno.sucesso);
                    break;
                case "TS14":
                    if (aliquotas.TS14.Aliquota < 10)
                        aliq = "S0" + aliquotas.TS14.Aliquota.ToDecimalFormat(2, round);
                    else
                        aliq = "S" + aliquotas.TS14.Aliquota.ToDecimalFormat(2, round);
                    res.Aviso = RetornoIF.RetornaMensagem((int)RetornAviso.CodigoAliquotaTrocado);
                    res.Retorno = RetornoIF.RetornaMensagem((int)TipoRetorno.sucesso);
                    break;
                case "TS15":
                    if (aliquotas.TS15.Aliquota < 10)
                        aliq = "S0" + aliquotas.TS15.Aliquota.ToDecimalFormat(2, round);
                    else
                        aliq = "S" + aliquotas.TS15.Aliquota.ToDecimalFormat(2, round);
                    res.Aviso = RetornoIF.RetornaMensagem((int)RetornAviso.CodigoAliquotaTrocado);
                    res.Retorno = RetornoIF.RetornaMensagem((int)TipoRetorno.sucesso);
                    break;
                case "TS16":
                    if (aliquotas.TS16.Aliquota < 10)
                        aliq = "S0" + aliquotas.TS16.Aliquota.ToDecimalFormat(2, round);
                    else
                        aliq = "S" + aliquotas.TS16.Aliquota.ToDecimalFormat(2, round);
                    res.Aviso = RetornoIF.RetornaMensagem((int)RetornAviso.CodigoAliquotaTrocado);
                    res.Retorno = RetornoIF.RetornaMensagem((int)TipoRetorno.sucesso);
                    break;
                // In this group the prefix keeps both letters and the internal code's trailing two
                // digits shrink to one, giving IS1, IS2, FS1, FS2, NS1 and NS2.
                case "IS01":
                    aliq = "IS1";
                    res.Aviso = RetornoIF.RetornaMensagem((int)RetornAviso.CodigoAliquotaTrocado);
                    res.Retorno = RetornoIF.RetornaMensagem((int)TipoRetorno.sucesso);
                    break;
                case "IS02":
                    aliq = "IS2";
                    res.Aviso = RetornoIF.RetornaMensagem((int)RetornAviso.CodigoAliquotaTrocado);
                    res.Retorno = RetornoIF.RetornaMensagem((int)TipoRetorno.sucesso);
                    break;
                case "FS01":
                    aliq = "FS1";
                    res.Aviso = RetornoIF.RetornaMensagem((int)RetornAviso.CodigoAliquotaTrocado);
                    res.Retorno = RetornoIF.RetornaMensagem((int)TipoRetorno.sucesso);
                    break;
                case "FS02":
                    aliq = "FS2";
                    res.Aviso = RetornoIF.RetornaMensagem((int)RetornAviso.CodigoAliquotaTrocado);
                    res.Retorno = RetornoIF.RetornaMensagem((int)TipoRetorno.sucesso);
                    break;
                case "NS01":
                    aliq = "NS1";
                    res.Aviso = RetornoIF.RetornaMensagem((int)RetornAviso.CodigoAliquotaTrocado);
                    res.Retorno = RetornoIF.RetornaMensagem((int)TipoRetorno.sucesso);
                    break;
                case "NS02":
                    aliq = "NS2";
                    res.Aviso = RetornoIF.RetornaMensagem((int)RetornAviso.CodigoAliquotaTrocado);
                    res.Retorno = RetornoIF.RetornaMensagem((int)TipoRetorno.sucesso);
                    break;
                // Any other text adds a syntax error and keeps failure; aliq stays as the AsString
                // result, and the same replaced-code warning is set as in the matched cases.
                default:
                    res.Erros.Add(RetornoIF.RetornaMensagem((int)TiposErros.erroSintaxe));
                    res.Aviso = RetornoIF.RetornaMensagem((int)RetornAviso.CodigoAliquotaTrocado);
                    res.Retorno = RetornoIF.RetornaMensagem((int)TipoRetorno.falha);
                    break;
            }
            return res;
        }

        /// <summary>
        /// Verifica se a alíquota de Desconto/Acréscimo está no formato correto.
        /// </summary>
        private RetornoIF ValidaDescAcres(decimal valorDescAcres, string iad, out string strVlrDescAcres)
        {
            // Starts as failure, so a value rejected below is reported as failure with its error
            // in Erros.
            RetornoIF res = new RetornoIF() { Retorno = RetornoIF.RetornaMensagem((int)TipoRetorno.falha) };
            // The out string is set first so it holds the value's text on every path, including
            // the one where the base class is not called.
            strVlrDescAcres = valorDescAcres.AsString();

            // A negative value adds valorNegativo to Erros; the checks below still run afterwards.
            if (valorDescAcres < decimal.Zero) res.Erros.Add(RetornoIF.RetornaMensagem((int)TiposErros.valorNegativo));
            // Only the percent symbols "D%" and "A%" get the upper limit of 99; for example 100
            // with "D%" adds valorInvalidoParametros and leaves strVlrDescAcres as the AsString
            // text. Inside this file the callers pass only "A$" or "D$", so they reach the other
            // branch.
            if (iad.Equals("D%") || iad.Equals("A%"))
            {
                if (valorDescAcres > 99) res.Erros.Add(RetornoIF.RetornaMensagem((int)TiposErros.valorInvalidoParametros));
                else res = base.ValidaValorAcresDesc(valorDescAcres, out strVlrDescAcres);
            }
            else
            {
                // Monetary amounts are checked and formatted only by the base class, which also
                // writes strVlrDescAcres and supplies the returned RetornoIF.
                res = base.ValidaValorAcresDesc(valorDescAcres, out strVlrDescAcres);
            }
            return res;
        }

        /// <summary>
        /// Maps the enum to the two-character symbol used by ValidaDescAcres: A or D for surcharge
        /// or discount, followed by $ for an amount or % for a percentage. Any other enum value
        /// gives an empty string.
        /// </summary>
        private static string RetornaSimboloDescAcres(IAD_IF iad)
        {
            switch (iad)
            {
                case IAD_IF.Acrescimo:
                    return "A$";
                case IAD_IF.AcrescimoPercent:
                    return "A%";
                case IAD_IF.Desconto:
                    return "D$";
                case IAD_IF.DescontoPercent:
                    return "D%";
                default:
                    return "";
            }
        }

        /// <summary>
        /// Checks that code, description and unit are present, then lets ECF.ValidaDescrItem fit
        /// them to the line sizes from configuracao. The three texts are passed by ref and may come
        /// back changed; aliquota, qtde and vlrUnitario are only passed on to that call.
        /// </summary>
        private static RetornoIF ValidaCodDescUnd(ref string cod, ref string desc, ref string und, string aliquota, string qtde, string vlrUnitario, BemaCFG configuracao)
        {
            RetornoIF res = new RetornoIF();
            // Failure is the default, so a missing field returns failure without touching cod,
            // desc or und.
            res.Retorno = RetornoIF.RetornaMensagem((int)TipoRetorno.falha);

            // The else-if chain reports only the first missing field: with both code and unit
            // empty, only naoInformadoCodigo is added.
            if (String.IsNullOrEmpty(cod)) { res.Erros.Add(RetornoIF.RetornaMensagem((int)TiposErros.naoInformadoCodigo)); }
            else if (string.IsNullOrEmpty(desc)) { res.Erros.Add(RetornoIF.RetornaMensagem((int)TiposErros.naoInformadoDescricao)); }
            else if (String.IsNullOrEmpty(und)) { res.Erros.Add(RetornoIF.RetornaMensagem((int)TiposErros.naoInformadoUnidade)); }

            // Length that a shortened description is allowed to keep from the original text.
            const int maxCaracteres = 29;
            if (res.Erros.Count == 0)
            {
                // The original is kept because desc is passed by ref and is overwritten by
                // ValidaDescrItem.
                string auxdesc = desc;
                // Runs only when all three fields are present, since earlier errors leave Erros
                // non-empty.
                ECF.ValidaDescrItem(configuracao.TamanhoMaxLinha, configuracao.TamMaxDesc1Linha, aliquota, qtde, vlrUnitario, ref cod, ref desc, ref und);
                // If the original was longer than 29 characters and ValidaDescrItem returned
                // something shorter than 29, the first 29 characters of the original are used;
                // e.g. a 40-character description cut to 20 becomes the original's first 29. A
                // result of exactly 29 or more is kept as it is.
                if (auxdesc.Length > maxCaracteres && desc.Length < maxCaracteres)
                {
                     desc = auxdesc.Substring(0, maxCaracteres);            
                }
                // Success is set once the fields are present, whatever ValidaDescrItem did to
                // them.
                res.Retorno = RetornoIF.RetornaMensagem((int)TipoRetorno.sucesso);
            }

            return res;
        }

        /// <summary>
        /// Verifica se a forma de pagamento está valida.
        /// </summary>
        private RetornoIF ValidaFPGTO(int idxFpgto, out string fpgto)
        {
            // Failure is the default; only a non-empty name in the given slot turns it into
            // success.
            RetornoIF res = new RetornoIF();
            res.Retorno = RetornoIF.RetornaMensagem((int)TipoRetorno.falha);
            
            fpgto = null;
            
            // GetValue looks up idxFpgto directly as an array position, so an index outside fpgtos
            // throws from here and the exception is not caught in this method.
            fpgto = fpgtos.GetValue(idxFpgto).AsString();

            // An empty slot counts as an undefined payment form: fpgto then holds the empty text
            // and invalidoFormaPgto is added.
            if (!string.IsNullOrEmpty(fpgto))
            {
                res.Retorno = RetornoIF.RetornaMensagem((int)TipoRetorno.sucesso);
                return res;
            }

            res.Erros.Add(RetornoIF.RetornaMensagem((int)TiposErros.invalidoFormaPgto));
            return res;
        }

        /// <summary>
        /// Checks an item index for a fiscal-coupon cancel: it must be non-negative, fit in
        /// maxLength decimal digits, and not exceed the last item the printer reports as sold.
        /// strIndice is the plain decimal text without padding.
        /// </summary>
        private RetornoIF ValidaIndice(int indice, int maxLength, out string strIndice)
        {
            RetornoIF res = new RetornoIF();
            res.Retorno = RetornoIF.RetornaMensagem((int)TipoRetorno.falha);
            strIndice = indice.AsString();
            // With maxLength 3, 999 passes and 1000 fails; any negative index also fails, without
            // asking the printer.
            if (strIndice.Length > maxLength || indice < 0)
            {
                res.Erros.Add(RetornoIF.RetornaMensagem((int)TiposErros.valorInvalido));
            }
            else
            {
                int retorno;

                //Verifica o último item já registrado.
                string strUltimoItemVendido = new string(' ', 4);
                retorno = BemaFi.Bematech_FI_UltimoItemVendido(ref strUltimoItemVendido);
                // res is replaced by the converted printer return, so a printer failure is
                // returned as it is and the index is not compared.
                TrataRetorno(retorno, out res);

                // The index is compared only when TrataRetorno produced code 1.
                if (res.Retorno.Codigo == 1)
                {
                    // For example, with "0005" as the last item, index 7 adds
                    // indiceInvalidoParaCancelamento and sets failure, while index 5 keeps the
                    // printer's result.
                    if (indice > strUltimoItemVendido.ToInt32())
                    {
                        res.Erros.Add(RetornoIF.RetornaMensagem((int)TiposErros.indiceInvalidoParaCancelamento));
                        res.Retorno = RetornoIF.RetornaMensagem((int)TipoRetorno.falha);
                    }
                }
            }

            return res;
        }

        /// <summary>
        /// Index check for non-fiscal coupons; it does not ask the printer and compares only
        /// against UltimoItemNF, which the class keeps.
        /// </summary>
        private RetornoIF ValidaIndiceNF(int numItem, out string idxItem)
        {
            RetornoIF res = new RetornoIF();
            // Starts as success, unlike the other checks, and only an index above UltimoItemNF
            // turns it into failure.
            res.Retorno = RetornoIF.RetornaMensagem((int)TipoRetorno.sucesso);
            // "000" is what the out value holds when the index is rejected.
            idxItem = "000";
            if (numItem > UltimoItemNF)
            {
                res.Erros.Add(RetornoIF.RetornaMensagem((int)TiposErros.indiceInvalidoParaCancelamento));
                res.Retorno = RetornoIF.RetornaMensagem((int)TipoRetorno.falha);
            }
            else
            {
                // The index is left-padded with zeros to three characters, so 7 becomes "007".
                idxItem = numItem.ToString().FillToLeft('0', 3);
            }
           

            return res;
        }

        /// <summary>
        /// Cancels the surcharge or discount of one fiscal-coupon item: the index is checked
        /// against the printer's last sold item first, and the cancel command is sent only when
        /// that check succeeds.
        /// </summary>
        private RetornoIF CancelaAcrescimoDescontoItemCupomFiscal(int numItem, bool cancelaAcrescimo)
        {
            // Starts undefined and is replaced by the index check's result, so a rejected index
            // returns that check's errors.
            RetornoIF res = new RetornoIF() { Retorno = RetornoIF.RetornaMensagem((int)TipoRetorno.indefinido) };
            int retorno = 0;

            try
            {
                string indice;
                // The limit of 3 digits means indexes above 999 are rejected before the printer is
                // asked.
                res = ValidaIndice(numItem, 3, out indice);

                // The letter "A" cancels a surcharge and "D" a discount; the index is passed as
                // ValidaIndice returned it, without zero-padding.
                if (res.Retorno.Codigo == (int)TipoRetorno.sucesso)
                {
                    //Cancela efetivamente o desconto/acréscimo.
                    if (cancelaAcrescimo)
                        retorno = BemaFi.Bematech_FI_CancelaAcrescimoDescontoItemMFD("A", indice);
                    else
                        retorno = BemaFi.Bematech_FI_CancelaAcrescimoDescontoItemMFD("D", indice);

                    // The printer's return code replaces the index check's result.
                    TrataRetorno(retorno, out res);
                }
            }
            catch (Exception e)
            {
                // Any exception, including one from the printer call, becomes a failure carrying
                // the exception in Erros.
                res.Retorno = RetornoIF.RetornaMensagem((int)TipoRetorno.falha);
                res.Erros.Add(RetornoIF.RetornaMensagem((int)TipoMensagemErro.erroExcecao, e));
            }

            return res;
        }

        /// <summary>
        /// Trata o desconto e o acréscimo em CF.
        /// </summary>
        private RetornoIF TotalizaAcresDesc(decimal valorA, decimal valorD)
        {
            // Amount text sent to the printer for the side that is not applied.
            const string zeroString = "0,00";
            string strValorD = zeroString;
            string strValorA = zeroString;

            // First printer argument: "A" unless the discount is larger, in which case it becomes
            // "D".
            string percentValorA = "A";
            /* Caso existam acréscimo e desconto, registra somente o valor resultante. */
            if (valorA > valorD)
            {
                valorA -= valorD;
                // After netting, only one side is left non-zero.
                valorD = default(decimal);
            }
            else if (valorD > valorA)
            {
                valorD -= valorA;
                valorA = default(decimal);
                // When both values are equal, neither branch runs: both stay as given and the flag
                // stays "A".
                percentValorA = "D";
            }

            // When both values are zero, no validation runs and the check below sees only what a
            // new RetornoIF starts with.
            RetornoIF res = new RetornoIF();
            if (valorA > decimal.Zero)
                res = ValidaDescAcres(valorA, "A$", out strValorA);

            // If both values are still positive, which happens only when they are equal, this
            // result replaces the surcharge result.
            if (valorD > decimal.Zero)
                res = ValidaDescAcres(valorD, "D$", out strValorD);

            if (res.Retorno.Codigo == (int)TipoRetorno.sucesso)
            {
                // "$" marks the values as amounts; the two strings are the formatted surcharge and
                // discount.
                int retFunction = BemaFi.Bematech_FI_IniciaFechamentoCupomMFD(percentValorA, "$", strValorA, strValorD);
                TrataRetorno(retFunction, out res);
            }
            return res;
        }

        /// <summary>
        /// Looks up a non-fiscal totalizer by name in tnfs, ignoring case, and returns its 1-based
        /// position as text. For example, a name matching the third entry gives "3"; an unknown
        /// name gives "-1" and a tnf error.
        /// </summary>
        private RetornoIF ValidaTnf(string tnf, out string idxTnf)
        {
            RetornoIF outRes = new RetornoIF();
            outRes.Retorno = RetornoIF.RetornaMensagem((int)TipoRetorno.falha);
            // The reassignment changes only this local copy, used for the comparison below.
            tnf = tnf.AsString();
            idxTnf = "-1";
            int idx;
            try
            {               
                // FindIndex gives the first match, so duplicate names in tnfs always resolve to
                // the earlier position.
                idx = tnfs.ToList().FindIndex(p=>p.Equals(tnf,StringComparison.OrdinalIgnoreCase));
                outRes = new RetornoIF();
                outRes.Retorno = RetornoIF.RetornaMensagem((int)TipoRetorno.falha);
                if (idx == -1)
                {
                    outRes.Erros.Add(RetornoIF.RetornaMensagem((int)TiposErros.tnf));
                }
                else
                {
                    // The printer numbers totalizers from 1, hence the offset over the zero-based
                    // list index.
                    idxTnf = (idx + 1).ToString();
                    outRes.Retorno = RetornoIF.RetornaMensagem((int)TipoRetorno.sucesso);
                }
            }
            catch
            {
                outRes.Erros.Add(RetornoIF.RetornaMensagem((int)TiposErros.tnf));
            }
            return outRes;
        }

        /// <summary>
        /// Non-fiscal counterpart of CancelaAcrescimoDescontoItemCupomFiscal; the index is checked
        /// only against UltimoItemNF and sent zero-padded to three digits.
        /// </summary>
        private RetornoIF CancelaAcrescimoDescontoItemCupomNaoFiscal(int numItem, bool cancelaAcrescimo)
        {
            RetornoIF res = new RetornoIF();
            res.Retorno = RetornoIF.RetornaMensagem((int)TipoRetorno.indefinido);

            int retorno = 0;
            try
            {
                string indice;
                // A rejected index returns failure with indiceInvalidoParaCancelamento and skips
                // the printer.
                res = ValidaIndiceNF(numItem, out indice);

                if (res.Retorno.Codigo == (int)TipoRetorno.sucesso)
                {
                    if (cancelaAcrescimo)
                    {
                        // Here the index comes before the letter, the reverse of the fiscal-coupon
                        // cancel call.
                        retorno = BemaFi.Bematech_FI_CancelaAcrescimoNaoFiscalMFD(indice, "A");
                    }
                    else
                    {
                        retorno = BemaFi.Bematech_FI_CancelaAcrescimoNaoFiscalMFD(indice, "D");
                    }
                    // The printer's return code replaces the index check's result.
                    TrataRetorno(retorno, out res);
                }
            }
            catch (Exception e)
            {
                // Exceptions become a failure carrying the exception, as in the fiscal version.
                res.Retorno = RetornoIF.RetornaMensagem((int)TipoRetorno.falha);
                res.Erros.Add(RetornoIF.RetornaMensagem((int)TipoMensagemErro.erroExcecao, e));
            }

            return res;
        }

        /// <summary>
        /// Trata o desconto e o acréscimo em CNF.
        /// </summary>
        private RetornoIF TotalizaAcresDescCnf(decimal valorA, decimal valorD)
        {
            // Amount text sent for the side that is not applied.
            const string zeroString = "0,00";
            string strValorD = zeroString;
            string strValorA = zeroString;

            string percentValorA = "A";
            /* Caso existam acréscimo e desconto, registra somente o valor resultante. */
            if (valorA > valorD)
            {
                valorA -= valorD;
                valorD = default(decimal);
            }
            else if (valorD > valorA)
            {
                valorD -= valorA;
                valorA = default(decimal);
                // An equal surcharge and discount are both kept, with the flag left at "A".
                percentValorA = "D";
            }

            RetornoIF res = new RetornoIF();
            if (valorA > decimal.Zero)
                res = ValidaDescAcres(valorA, "A$", out strValorA);

            // When both are positive this result replaces the surcharge result.
            if (valorD > decimal.Zero)
                res = ValidaDescAcres(valorD, "D$", out strValorD);

            if (res.Retorno.Codigo == (int)TipoRetorno.sucesso)
            {
                // Same arguments as the fiscal version: direction letter, "$" for amounts, then
                // surcharge and discount text.
                int retFunction = BemaFi.Bematech_FI_IniciaFechamentoRecebimentoNaoFiscalMFD(percentValorA, "$", strValorA, strValorD);
                TrataRetorno(retFunction, out res);
            }
            return res;
        }

        /// <summary>
        /// Makes sure a directory exists, creating it when needed, and appends a trailing backslash
        /// to the caller's path through ref. A null or empty path is left alone and reported as
        /// success.
        /// </summary>
        private static RetornoIF VerificaDiretorio(ref string diretorio)
        {
            RetornoIF res = new RetornoIF() { Retorno = RetornoIF.RetornaMensagem((int)TipoRetorno.indefinido) };
            // Success is the default; only an exception below turns it into failure.
            res.Retorno.Codigo = (int)TipoRetorno.sucesso;

            try
            {
                if (!string.IsNullOrEmpty(diretorio))
                {
                    // Index of the last character, used to test for an existing trailing
                    // backslash; for example "C:\saida" becomes "C:\saida\" and "C:\saida\" is
                    // kept as it is.
                    int idx = diretorio.Length - 1;
                    if(!diretorio.Substring(idx,1).Equals("\\"))
                        diretorio = diretorio + @"\";
                    DirectoryInfo dirInfo2 = new DirectoryInfo(diretorio);
                    if (!dirInfo2.Exists)
                    {
                        // CreateDirectory also creates any missing parent directories.
                        dirInfo2 = Directory.CreateDirectory(diretorio);
                    }
                }
            }
            catch
            {
                res.Retorno = RetornoIF.RetornaMensagem((int)TipoRetorno.falha);
                res.Erros.Add(RetornoIF.RetornaMensagem((int)TiposErros.diretorioInexistenteOuSemPermissao));
            }
            return res;
        }
        
        /// <summary>
        /// Reports whether the files needed for the Sintegra export are in the current working
        /// directory, which Directory.GetCurrentDirectory gives and which need not be the
        /// executable's folder.
        /// </summary>
        private RetornoIF RetornaStatusDllSintegra()
        {
            RetornoIF res = new RetornoIF();
            string dirAplicacao = Directory.GetCurrentDirectory();

            // Either the 32-bit or the 64-bit FI library is enough; the other three files are each
            // required.
            bool bemaFi = File.Exists(dirAplicacao + @"\bemaFi32.dll") || File.Exists(dirAplicacao + @"\bemaFi64.dll");
            bool bemaMfd = File.Exists(dirAplicacao + @"\BemaMFD2.dll");
            bool dao = File.Exists(dirAplicacao + @"\DAO350.DLL");
            bool daoTlb = File.Exists(dirAplicacao + @"\DAO2535.TLB");

            // All four checks must pass; one missing file gives dllSintegraNaoEncontrada.
            if (bemaFi && bemaMfd && dao && daoTlb)
            {
                res.Retorno = RetornoIF.RetornaMensagem((int)TipoRetorno.dllsSintegraLocalizadas);
            }
            else
            {
                // Both outcomes are reported only through Retorno; nothing is added to Erros.
                res.Retorno = RetornoIF.RetornaMensagem((int)TipoRetorno.dllSintegraNaoEncontrada);
            }
            return res;
        }
        #endregion
    }
}
