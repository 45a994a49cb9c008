/*
 * Translates the caller's tax-rate, payment-form, totalizer and discount codes into the forms the
 * printer interface expects, and parses the printer's rate table into an AliquotasIF with four
 * running totals. Payment forms and non-fiscal totalizers are read from the device on first use
 * and cached in Fpgtos and _tnfs. The cancel, sale and coupon-state methods call
 * global::Epson.InterfaceEpson and turn its result into a RetornoIF with TrataRetorno. When that
 * result has errors and none of them is code 258, they consult RetornaStatus(29), and in the
 * non-fiscal cases RetornaStatusCupomNaoFiscal, which can replace the result. The methods that
 * touch the device bracket the call with EstruturaPastas(true, "Epson") and EstruturaPastas(false,
 * "Epson").
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO.Ports;

namespace Draberix.Automacao.ECF.Epson
{
    /// <summary>
    /// Descreve o equipamento Epson TM-T81F-i
    /// </summary>
    public partial class EPTMT81F : ECF, IECF
    {
        /// <summary>
        /// Configuração do ecf
        /// </summary>
        private EPTMT81FGECF _configuracao;

        /// <summary>
        /// Estrutura que representa as aliquotas que estão no equipamento quando ele está em modo verde
        /// </summary>
        public AliquotasIF AliquotasIf;
 
        /// <summary>
        /// Formas de pagamentos do ecf caso ele esteja em modo verde
        /// </summary>
        public string[] Fpgtos;

        /// <summary>
        /// TNFs do ecf caso ele esteja em modo verde
        /// </summary>
        private string[] _tnfs;

        /// <summary>
        /// Método que preenche as aliquotas 
        /// </summary>
        /// <param name="lista">Lista de aliquotas lidas do equipamento</param>
        private static AliquotasIF PreencheAliquotas(List<string> lista, bool mapa, out decimal totalIssqnTributado, out decimal totalIcmsTributado, out decimal totalIssqnNaoTributado, out decimal totalIcmsNaoTributado)
        {
            // The list is consumed in three passes: entries starting with "T", then entries
            // starting with "S", then every remaining non-blank entry. A null list skips all
            // passes and returns an empty AliquotasIF with the four totals left at zero.
            AliquotasIF aliquotas = new AliquotasIF();
            // Out parameters must be assigned on every path, including the null-list path, so all
            // four totals start at zero here.
            totalIssqnTributado = 0;
            totalIcmsTributado = 0;
            totalIssqnNaoTributado = 0;
            totalIcmsNaoTributado = 0;

            if (lista != null)
            {
                // FindAll keeps the device's order, so the n-th "T" entry fills slot TI0n (first
                // entry goes to TI01, second to TI02, and so on).
                List<string> listaTrib = lista.FindAll(x => x.StartsWith("T"));
                // RemoveAll changes the caller's list in place. Without this removal the third
                // pass, which accepts any non-blank entry, would see the "T" lines again.
                lista.RemoveAll(x => x.StartsWith("T"));

                for (int i = 0; i < listaTrib.Count; i++)
                {
                    string strAliq;
                    string strValorAcumulado;

                    // The map layout reads both fields one position to the left of the other
                    // layout (starting at 1 and 5 instead of 2 and 6). The second arguments, 4 and
                    // 17, stay the same.
                    if (!mapa)
                    {
                        strAliq = SeparaString(listaTrib[i], 2, 4);
                        strValorAcumulado = SeparaString(listaTrib[i], 6, 17);

                    }
                    else
                    {
                        strAliq = SeparaString(listaTrib[i], 1, 4);
                        strValorAcumulado = SeparaString(listaTrib[i], 5, 17);
                    }


                    decimal aliq = FormataDecimal(strAliq);
                    decimal valorAcumulado = FormataDecimal(strValorAcumulado);

                    // Every "T" entry adds to this total, including entries that find no slot. For
                    // example, entries worth 100.00 and 50.00 give totalIcmsTributado = 150.00.
                    totalIcmsTributado = totalIcmsTributado + valorAcumulado;


                    // Only indices 0 to 15 have a case, so at most 16 "T" entries are stored. A
                    // 17th entry is still counted in the total above but is kept in no slot.
                    switch (i)
                    {
                        case 0:
                            aliquotas.TI01.Aliquota = aliq;
                            aliquotas.TI01.VlrBaseCalculo = valorAcumulado;
                            break;
                        case 1:
                            aliquotas.TI02.Aliquota = aliq;
                            aliquotas.TI02.VlrBaseCalculo = valorAcumulado;
                            break;
                        case 2:
                            aliquotas.TI03.Aliquota = aliq;
                            aliquotas.TI03.VlrBaseCalculo = valorAcumulado;
                            break;
                        case 3:
                            aliquotas.TI04.Aliquota = aliq;
                            aliquotas.TI04.VlrBaseCalculo = valorAcumulado;
                            break;
                        case 4:
                            aliquotas.TI05.Aliquota = aliq;
                            aliquotas.TI05.VlrBaseCalculo = valorAcumulado;
                            break;
                        case 5:
                            aliquotas.TI06.Aliquota = aliq;
                            aliquotas.TI06.VlrBaseCalculo = valorAcumulado;
                            break;
                        case 6:
                            aliquotas.TI07.Aliquota = aliq;
                            aliquotas.TI07.VlrBaseCalculo = valorAcumulado;
                            break;
                        case 7:
                            aliquotas.TI08.Aliquota = aliq;
                            aliquotas.TI08.VlrBaseCalculo = valorAcumulado;
                            break;
                        case 8:
                            aliquotas.TI09.Aliquota = aliq;
                            aliquotas.TI09.VlrBaseCalculo = valorAcumulado;
                            break;
                        case 9:
                            aliquotas.TI10.Aliquota = aliq;
                            aliquotas.TI10.VlrBaseCalculo = valorAcumulado;
                            break;
                        case 10:
                            aliquotas.TI11.Aliquota = aliq;
                            aliquotas.TI11.VlrBaseCalculo = valorAcumulado;
                            break;
                        case 11:
                            aliquotas.TI12.Aliquota = aliq;
                            aliquotas.TI12.VlrBaseCalculo = valorAcumulado;
                            break;
                        case 12:
                            aliquotas.TI13.Aliquota = aliq;
                            aliquotas.TI13.VlrBaseCalculo = valorAcumulado;
                            break;
                        case 13:
                            aliquotas.TI14.Aliquota = aliq;
                            aliquotas.TI14.VlrBaseCalculo = valorAcumulado;
                            break;
                        case 14:
                            aliquotas.TI15.Aliquota = aliq;
                            aliquotas.TI15.VlrBaseCalculo = valorAcumulado;
                            break;
                        case 15:
                            aliquotas.TI16.Aliquota = aliq;
                            aliquotas.TI16.VlrBaseCalculo = valorAcumulado;
                            break;
                    }
                }

                // This pass runs after the "T" entries were removed, so the two groups never
                // overlap. The "S" entries are removed too, which leaves only the non-taxed lines
                // for the last pass.
                List<string> listaIssqnTrib = lista.FindAll(x => x.StartsWith("S"));
                lista.RemoveAll(x => x.StartsWith("S"));


                // The same position-to-slot mapping applies here: the first "S" entry goes to
                // TS01, up to TS16 for the sixteenth.
                for (int i = 0; i < listaIssqnTrib.Count; i++)
                {
                    string strAliq;
                    string strValorAcumulado;

                    if (!mapa)
                    {
                        strAliq = SeparaString(listaIssqnTrib[i], 2, 4);
                        strValorAcumulado = SeparaString(listaIssqnTrib[i], 6, 17);

                    }
                    else
                    {
                        strAliq = SeparaString(listaIssqnTrib[i], 1, 4);
                        strValorAcumulado = SeparaString(listaIssqnTrib[i], 5, 17);
                    }


                    decimal aliq = FormataDecimal(strAliq);
                    decimal valorAcumulado = FormataDecimal(strValorAcumulado);

                    // The ISSQN taxed total sums every "S" entry, whether or not it lands in one
                    // of the 16 TS slots.
                    totalIssqnTributado = totalIssqnTributado + valorAcumulado;

                    switch (i)
                    {
                        case 0:
                            aliquotas.TS01.Aliquota = aliq;
                            aliquotas.TS01.VlrBaseCalculo = valorAcumulado;
                            break;
                        case 1:
                            aliquotas.TS02.Aliquota = aliq;
                            aliquotas.TS02.VlrBaseCalculo = valorAcumulado;
                            break;
                        case 2:
                            aliquotas.TS03.Aliquota = aliq;
                            aliquotas.TS03.VlrBaseCalculo = valorAcumulado;
                            break;
                        case 3:
                            aliquotas.TS04.Aliquota = aliq;
                            aliquotas.TS04.VlrBaseCalculo = valorAcumulado;
                            break;
                        case 4:
                            aliquotas.TS05.Aliquota = aliq;
                            aliquotas.TS05.VlrBaseCalculo = valorAcumulado;
                            break;
                        case 5:
                            aliquotas.TS06.Aliquota = aliq;
                            aliquotas.TS06.VlrBaseCalculo = valorAcumulado;
                            break;
                        case 6:
                            aliquotas.TS07.Aliquota = aliq;
                            aliquotas.TS07.VlrBaseCalculo = valorAcumulado;
                            break;
                        case 7:
                            aliquotas.TS08.Aliquota = aliq;
                            aliquotas.TS08.VlrBaseCalculo = valorAcumulado;
                            break;
                        case 8:
                            aliquotas.TS09.Aliquota = aliq;
                            aliquotas.TS09.VlrBaseCalculo = valorAcumulado;
                            break;
                        case 9:
                            aliquotas.TS10.Aliquota = aliq;
                            aliquotas.TS10.VlrBaseCalculo = valorAcumulado;
                            break;
                        case 10:
                            aliquotas.TS11.Aliquota = aliq;
                            aliquotas.TS11.VlrBaseCalculo = valorAcumulado;
                            break;
                        case 11:
                            aliquotas.TS12.Aliquota = aliq;
                            aliquotas.TS12.VlrBaseCalculo = valorAcumulado;
                            break;
                        case 12:
                            aliquotas.TS13.Aliquota = aliq;
                            aliquotas.TS13.VlrBaseCalculo = valorAcumulado;
                            break;
                        case 13:
                            aliquotas.TS14.Aliquota = aliq;
                            aliquotas.TS14.VlrBaseCalculo = valorAcumulado;
                            break;
                        case 14:
                            aliquotas.TS15.Aliquota = aliq;
                            aliquotas.TS15.VlrBaseCalculo = valorAcumulado;
                            break;
                        case 15:
                            aliquotas.TS16.Aliquota = aliq;
                            aliquotas.TS16.VlrBaseCalculo = valorAcumulado;
                            break;
                    }
                }

                // Entries that are empty or only whitespace are skipped. Every other leftover line
                // is matched by prefix below.
                List<string> listaIssqnNaoTrib = lista.FindAll(x => !x.Trim().Equals(""));
                foreach (string aux in listaIssqnNaoTrib)
                {
                    string strAliq;
                    string strValorAcumulado;

                    if (!mapa)
                    {
                        strAliq = SeparaString(aux, 2, 4);
                        strValorAcumulado = SeparaString(aux, 6, 17);

                    }
                    else
                    {
                        // In map mode the entry is first reduced by ToNumericString. The fields
                        // are then sliced from that reduced string starting at 0 and 4, with 13 as
                        // the second argument for the value, instead of using the raw positions.
                        strAliq = SeparaString(aux.ToNumericString(), 0, 4);
                        strValorAcumulado = SeparaString(aux.ToNumericString(), 4, 13);
                    }


                    decimal aliq = FormataDecimal(strAliq);
                    decimal valorAcumulado = FormataDecimal(strValorAcumulado);

                    // Two-letter prefixes are tested before one-letter ones because "FS", "IS" and
                    // "NS" also start with "F", "I" and "N". Reversing the order would send an
                    // "FS" line to FI01 and add it to the ICMS total instead of the ISSQN one.
                    if (aux.StartsWith("FS"))
                    {
                        aliquotas.FS01.Aliquota = aliq;
                        aliquotas.FS01.VlrAcumulado = valorAcumulado;
                        // Each non-taxed kind has a single slot. A second line with the same
                        // prefix overwrites the slot, while both values still add to the total.
                        totalIssqnNaoTributado = totalIssqnNaoTributado + valorAcumulado;
                    }
                    else if (aux.StartsWith("IS"))
                    {
                        aliquotas.IS01.Aliquota = aliq;
                        aliquotas.IS01.VlrAcumulado = valorAcumulado;
                        totalIssqnNaoTributado = totalIssqnNaoTributado + valorAcumulado;
                    }
                    else if (aux.StartsWith("NS"))
                    {
                        aliquotas.NS01.Aliquota = aliq;
                        aliquotas.NS01.VlrAcumulado = valorAcumulado;
                        totalIssqnNaoTributado = totalIssqnNaoTributado + valorAcumulado;
                    }
                    else if (aux.StartsWith("F"))
                    {
                        // Lines starting with "F", "I" or "N" that are not ISSQN lines count
                        // toward totalIcmsNaoTributado instead of the ISSQN total.
                        aliquotas.FI01.Aliquota = aliq;
                        aliquotas.FI01.VlrAcumulado = valorAcumulado;
                        totalIcmsNaoTributado = totalIcmsNaoTributado + valorAcumulado;
                    }
                    else if (aux.StartsWith("I"))
                    {
                        aliquotas.II01.Aliquota = aliq;
                        aliquotas.II01.VlrAcumulado = valorAcumulado;
                        totalIcmsNaoTributado = totalIcmsNaoTributado + valorAcumulado;
                    }
                    else if (aux.StartsWith("N"))
                    {
                        aliquotas.NI01.Aliquota = aliq;
                        aliquotas.NI01.VlrAcumulado = valorAcumulado;
                        totalIcmsNaoTributado = totalIcmsNaoTributado + valorAcumulado;
                    }
                }

            }

            return aliquotas;
        }

        /// <summary>
        /// Método que verifica se a porta do computador está de acordo com a da impressora fiscal
        /// </summary>
        private static RetornoIF VerificaPortaCom(string porta)
        {
            RetornoIF retorno = new RetornoIF();

            // The result starts at code -1 and ends as either 1 or 0 in the branches below.
            retorno.Retorno = RetornoIF.RetornaMensagem(-1);
            string[] portas = SerialPort.GetPortNames();
            // The name is compared exactly and case-sensitively with the serial ports the
            // operating system reports. "COM0" is accepted in any letter case even when no such
            // port exists.
            if (portas.Any(x => x.Equals(porta)) || porta.ToUpper().Equals("COM0"))
                retorno.Retorno = RetornoIF.RetornaMensagem(1);//OK
            else
            {
                retorno.Retorno = RetornoIF.RetornaMensagem(0);
                // A rejected port gives Retorno 0 plus error 258. That is the same code the
                // device-calling methods in this class exclude before they ask for a status
                // follow-up.
                retorno.Erros.Add(RetornoIF.RetornaMensagem(258));
            }

            return retorno;
        }

        /// <summary>
        /// Método que valida se uma determinada aliquota é válida para o equipamento
        /// </summary>
        /// <param name="aliq">Aliquota que ele deve testar</param>
        private RetornoIF ValidaAliquota(ref string aliq)
        {
            // Retorno starts at 0 and becomes 1 only when one of the known names below matches.
            var retorno = new RetornoIF { Retorno = RetornoIF.RetornaMensagem(0) };
            // The name is normalised with AsString before the switch. The switch itself is exact
            // and case-sensitive, so "ti01" does not match "TI01".
            aliq = aliq.AsString();
            // The rewrite goes back to the caller through the ref parameter. TI01–TI16 become
            // "Ta"–"Tp" and TS01–TS16 become "Sa"–"Sp"; for example, "TS03" becomes "Sc". Each
            // non-taxed pair, such as II01 and II02, collapses to one code.
            switch (aliq)
            {
                case "TI01":
                    aliq = "Ta";
                    retorno.Aviso = RetornoIF.RetornaMensagem(250);
                    retorno.Retorno = RetornoIF.RetornaMensagem(1);
                    break;
                case "TI02":
                    aliq = "Tb";
                    retorno.Aviso = RetornoIF.RetornaMensagem(250);
                    retorno.Retorno = RetornoIF.RetornaMensagem(1);
                    break;
                case "TI03":
                    aliq = "Tc";
                    retorno.Aviso = RetornoIF.RetornaMensagem(250);
                    retorno.Retorno = RetornoIF.RetornaMensagem(1);
                    break;
                case "TI04":
                    aliq = "Td";
                    retorno.Aviso = RetornoIF.RetornaMensagem(250);
                    retorno.Retorno = RetornoIF.RetornaMensagem(1);
                    break;
                case "TI05":
                    aliq = "Te";
                    retorno.Aviso = RetornoIF.RetornaMensagem(250);
                    retorno.Retorno = RetornoIF.RetornaMensagem(1);
                    break;
                case "TI06":
                    aliq = "Tf";
                    retorno.Aviso = RetornoIF.RetornaMensagem(250);
                    retorno.Retorno = RetornoIF.RetornaMensagem(1);
                    break;
                case "TI07":
                    aliq = "Tg";
                    retorno.Aviso = RetornoIF.RetornaMensagem(250);
                    retorno.Retorno = RetornoIF.RetornaMensagem(1);
                    break;
                case "TI08":
                    aliq = "Th";
                    retorno.Aviso = RetornoIF.RetornaMensagem(250);
                    retorno.Retorno = RetornoIF.RetornaMensagem(1);
                    break;
                case "TI09":
                    aliq = "Ti";
                    retorno.Aviso = RetornoIF.RetornaMensagem(250);
                    retorno.Retorno = RetornoIF.RetornaMensagem(1);
                    break;
                case "TI10":
                    aliq = "Tj";
                    retorno.Aviso = RetornoIF.RetornaMensagem(250);
                    retorno.Retorno = RetornoIF.RetornaMensagem(1);
                    break;
                case "TI11":
                    aliq = "Tk";
                    retorno.Aviso = RetornoIF.RetornaMensagem(250);
                    retorno.Retorno = RetornoIF.RetornaMensagem(1);
                    break;
                case "TI12":
                    aliq = "Tl";
                    retorno.Aviso = RetornoIF.RetornaMensagem(250);
                    retorno.Retorno = RetornoIF.RetornaMensagem(1);
                    break;
                case "TI13":
                    aliq = "Tm";
                    retorno.Aviso = RetornoIF.RetornaMensagem(250);
                    retorno.Retorno = RetornoIF.RetornaMensagem(1);
                    break;
                case "TI14":
                    aliq = "Tn";
                    retorno.Aviso = RetornoIF.RetornaMensagem(250);
                    retorno.Retorno = RetornoIF.RetornaMensagem(1);
                    break;
                case "TI15":
                    aliq = "To";
                    retorno.Aviso = RetornoIF.RetornaMensagem(250);
                    retorno.Retorno = RetornoIF.RetornaMensagem(1);
                    break;
                case "TI16":
                    aliq = "Tp";
                    retorno.Aviso = RetornoIF.RetornaMensagem(250);
                    retorno.Retorno = RetornoIF.RetornaMensagem(1);
                    break;
                // Both II01 and II02 map to "I", matching the single II01 slot that
                // PreencheAliquotas fills for non-taxed "I" lines. FI, NI, IS, FS and NS pairs
                // follow the same pattern.
                case "II01":
                    aliq = "I";
                    retorno.Aviso = RetornoIF.RetornaMensagem(250);
                    retorno.Retorno = RetornoIF.RetornaMensagem(1);
                    break;
                case "II02":
                    aliq = "I";
                    retorno.Aviso = RetornoIF.RetornaMensagem(250);
                    retorno.Retorno = RetornoIF.RetornaMensagem(1);
                    break;
                case "FI01":
                    aliq = "F";
                    retorno.Aviso = RetornoIF.RetornaMensagem(250);
                    retorno.Retorno = RetornoIF.RetornaMensagem(1);
                    break;
                case "FI02":
                    aliq = "F";
                    retorno.Aviso = RetornoIF.RetornaMensagem(250);
                    retorno.Retorno = RetornoIF.RetornaMensagem(1);
                    break;
                case "NI01":
                    aliq = "N";
                    retorno.Aviso = RetornoIF.RetornaMensagem(250);
                    retorno.Retorno = RetornoIF.RetornaMensagem(1);
                    break;
                case "NI02":
                    aliq = "N";
                    retorno.Aviso = RetornoIF.RetornaMensagem(250);
                    retorno.Retorno = RetornoIF.RetornaMensagem(1);
                    break;
                case "TS01":
                    aliq = "Sa";
                    retorno.Aviso = RetornoIF.RetornaMensagem(250);
                    retorno.Retorno = RetornoIF.RetornaMensagem(1);
                    break;
                case "TS02":
                    aliq = "Sb";
                    retorno.Aviso = RetornoIF.RetornaMensagem(250);
                    retorno.Retorno = RetornoIF.RetornaMensagem(1);
                    break;
                case "TS03":
                    aliq = "Sc";
                    retorno.Aviso = RetornoIF.RetornaMensagem(250);
                    retorno.Retorno = RetornoIF.RetornaMensagem(1);
                    break;
                case "TS04":
                    aliq = "Sd";
                    retorno.Aviso = RetornoIF.RetornaMensagem(250);
                    retorno.Retorno = RetornoIF.RetornaMensagem(1);
                    break;
                case "TS05":
                    aliq = "Se";
                    retorno.Aviso = RetornoIF.RetornaMensagem(250);
                    retorno.Retorno = RetornoIF.RetornaMensagem(1);
                    break;
                case "TS06":
                    aliq = "Sf";
                    retorno.Aviso = RetornoIF.RetornaMensagem(250);
                    retorno.Retorno = RetornoIF.RetornaMensagem(1);
                    break;
                case "TS07":
                    aliq = "Sg";
                    retorno.Aviso = RetornoIF.RetornaMensagem(250);
                    retorno.Retorno = RetornoIF.RetornaMensagem(1);
                    break;
                case "TS08":
                    aliq = "Sh";
                    retorno.Aviso = RetornoIF.RetornaMensagem(250);
                    retorno.Retorno = RetornoIF.RetornaMensagem(1);
                    break;
                case "TS09":
                    aliq = "Si";
                    retorno.Aviso = RetornoIF.RetornaMensagem(250);
                    retorno.Retorno = RetornoIF.RetornaMensagem(1);
                    break;
                case "TS10":
                    aliq = "Sj";
                    retorno.Aviso = RetornoIF.RetornaMensagem(250);
                    retorno.Retorno = RetornoIF.RetornaMensagem(1);
                    break;
                case "TS11":
                    aliq = "Sk";
                    retorno.Aviso = RetornoIF.RetornaMensagem(250);
                    retorno.Retorno = RetornoIF.RetornaMensagem(1);
                    break;
                case "TS12":
                    aliq = "Sl";
                    retorno.Aviso = RetornoIF.RetornaMensagem(250);
                    retorno.Retorno = RetornoIF.RetornaMensagem(1);
                    break;
                case "TS13":
                    aliq = "Sm";
                    retorno.Aviso = RetornoIF.RetornaMensagem(250);
                    retorno.Retorno = RetornoIF.RetornaMensagem(1);
                    break;
                case "TS14":
                    aliq = "Sn";
                    retorno.Aviso = RetornoIF.RetornaMensagem(250);
                    retorno.Retorno = RetornoIF.RetornaMensagem(1);
                    break;
                case "TS15":
                    aliq = "So";
                    retorno.Aviso = RetornoIF.RetornaMensagem(250);
                    retorno.Retorno = RetornoIF.RetornaMensagem(1);
                    break;
                case "TS16":
                    aliq = "Sp";
                    retorno.Aviso = RetornoIF.RetornaMensagem(250);
                    retorno.Retorno = RetornoIF.RetornaMensagem(1);
                    break;
                case "IS01":
                    aliq = "IS";
                    retorno.Aviso = RetornoIF.RetornaMensagem(250);
                    retorno.Retorno = RetornoIF.RetornaMensagem(1);
                    break;
                case "IS02":
                    aliq = "IS";
                    retorno.Aviso = RetornoIF.RetornaMensagem(250);
                    retorno.Retorno = RetornoIF.RetornaMensagem(1);
                    break;
                case "FS01":
                    aliq = "FS";
                    retorno.Aviso = RetornoIF.RetornaMensagem(250);
                    retorno.Retorno = RetornoIF.RetornaMensagem(1);
                    break;
                case "FS02":
                    aliq = "FS";
                    retorno.Aviso = RetornoIF.RetornaMensagem(250);
                    retorno.Retorno = RetornoIF.RetornaMensagem(1);
                    break;
                case "NS01":
                    aliq = "NS";
                    retorno.Aviso = RetornoIF.RetornaMensagem(250);
                    retorno.Retorno = RetornoIF.RetornaMensagem(1);
                    break;
                case "NS02":
                    aliq = "NS";
                    retorno.Aviso = RetornoIF.RetornaMensagem(250);
                    retorno.Retorno = RetornoIF.RetornaMensagem(1);
                    break;
                // An unknown name keeps its normalised value in aliq, adds error 4 and leaves
                // Retorno at 0. Aviso 250 is set here as in every other branch.
                default:
                    retorno.Erros.Add(RetornoIF.RetornaMensagem(4));
                    retorno.Aviso = RetornoIF.RetornaMensagem(250);
                    retorno.Retorno = RetornoIF.RetornaMensagem(0);
                    break;
            }
            return retorno;

        }

        /// <summary>
        /// Método que valida o codigo, descrição e unidade e já faz todas as validações antes de mandar pra impressora
        /// </summary>
        /// <param name="cod">Código do produto ou item</param>
        /// <param name="desc">Descrição do produto ou item</param>
        /// <param name="und">Unidade do Codigo ou item</param>
        /// <param name="aliquota">A aliquota que foi passada para o método vender item </param>
        /// <param name="qtde">A quantidade de item que foi passada para o método vender item </param>
        /// <param name="vlrUnitario">O Valor unitário que foi passado para o método vender item </param>
        /// <param name="configuracao">As configurações do ecf que foram passadas na inicialização do objeto</param>
        private static RetornoIF ValidaCodDescUnd(ref string cod, ref string desc, ref string und, string aliquota, string qtde, string vlrUnitario, EPTMT81FGECF configuracao)
        {
            // Retorno starts at 0 and becomes 1 only after the item text has passed through
            // ValidaDescrItem.
            RetornoIF retorno = new RetornoIF { Retorno = RetornoIF.RetornaMensagem(0) };

            // The checks run in the order code, description, unit, and only the first empty field
            // is reported. An empty code with an empty description gives error 131 alone.
            if (string.IsNullOrEmpty(cod))
                retorno.Erros.Add(RetornoIF.RetornaMensagem(131));
            else if (string.IsNullOrEmpty(desc))
                retorno.Erros.Add(RetornoIF.RetornaMensagem(132));
            else if (string.IsNullOrEmpty(und))
                retorno.Erros.Add(RetornoIF.RetornaMensagem(221));

            // ValidaDescrItem runs only when all three fields are present. It may rewrite cod,
            // desc and und through ref, using the configured line width and the first-line
            // description limit, so configuracao must be non-null here.
            if (retorno.Erros.Count == 0)
            {
                ValidaDescrItem(configuracao.TamanhoMaxLinha, configuracao.TamMaxDesc1Linha, aliquota, qtde, vlrUnitario, ref cod, ref desc, ref und);
                retorno.Retorno = RetornoIF.RetornaMensagem(1);
            }

            return retorno;
        }

        /// <summary>
        /// Método que valida a forma de pagamento
        /// </summary>
        /// <param name="idxFpgto">indice da forma de pagamento </param>
        /// <param name="fpgto">String que conterá o resultado caso a a forma de pagamento seja válida</param>
        private RetornoIF ValidaFpgto(int idxFpgto, out string fpgto)
        {
            // fpgto is set to an empty string first so the out parameter is assigned even when an
            // exception is caught.
            RetornoIF retorno = new RetornoIF { Retorno = RetornoIF.RetornaMensagem(0) };
            fpgto = "";

            try
            {
                // The payment forms are read from the device once and cached in Fpgtos. Later
                // calls reuse the array until Fpgtos is set back to null.
                if (Fpgtos == null)
                {
                    LeCadastroFormasPagto(out Fpgtos);
                }

                // An index of zero or below is treated as 1, so it selects the first payment form
                // instead of failing.
                if (!(idxFpgto > 0))
                    idxFpgto = 1;

                // The leading empty entry makes the list 1-based: index 1 gives Fpgtos[0], and
                // index 3 gives Fpgtos[2].
                List<string> newFpgtos = new List<string>() { "" };
                newFpgtos.AddRange(Fpgtos.ToList());


                // An index past the end of the list throws ArgumentOutOfRangeException. The catch
                // below turns that into error 13.
                fpgto = newFpgtos[idxFpgto];


                // If the selected entry is empty, Retorno stays 0 and no error is added. The
                // caller only sees that the result did not reach code 1.
                if (!string.IsNullOrEmpty(fpgto))
                {
                    retorno.Retorno = RetornoIF.RetornaMensagem(1);
                    return retorno;
                }
            }
            catch
            {
                // Any exception in this block becomes error 13 with Retorno 0, including one
                // thrown while LeCadastroFormasPagto reads the list.
                retorno.Erros.Add(RetornoIF.RetornaMensagem(13));
            }

            return retorno;
        }

        /// <summary>
        /// Método que valida se uma determinada tnf é válida para o equipamento
        /// </summary>
        private RetornoIF ValidaTnf(string tnf, out string idxTnf)
        {
            // The name is normalised with AsString. idxTnf defaults to "-1" so the out value is
            // set when no totalizer matches.
            tnf = tnf.AsString();
            idxTnf = "-1";
            if (_tnfs == null)
            {
                // The non-fiscal totalizers are read once and cached in _tnfs, in the same way as
                // the payment forms above.
                LeCadastroTotalizadoresNaoFiscais(out _tnfs);
            }
            // The match is exact but ignores letter case. If two entries share a name, FindIndex
            // returns the first one.
            int newIdxTnf = _tnfs.ToList().FindIndex(p => p.Equals(tnf, StringComparison.OrdinalIgnoreCase));
            RetornoIF retorno = new RetornoIF { Retorno = RetornoIF.RetornaMensagem(0) };
            if (newIdxTnf == -1)
                retorno.Erros.Add(RetornoIF.RetornaMensagem(170));
            else
            {
                // The returned index is 1-based text: a match at list position 0 gives "1", and
                // position 4 gives "5".
                idxTnf = (newIdxTnf + 1).ToString();
                retorno.Retorno = RetornoIF.RetornaMensagem(1);
            }

            return retorno;
        }

        /// <summary>
        /// Método que retorna o símbolo de desconto ou acréscimo
        /// </summary>
        private static string RetornaSimboloDescAcres(IAD_IF iad, out bool tipoDescAcr, out bool tipoPorMoe)
        {
            // The two flags encode the operation. tipoDescAcr is true for discounts, and
            // tipoPorMoe is true for percentages. AcrescimoValor gives "A$" with both flags false,
            // while DescontoPorc gives "D%" with both true.
            string sibolo = "";
            tipoDescAcr = false;
            tipoPorMoe = false;
            // Any IAD_IF value other than these four returns an empty symbol with both flags
            // false.
            switch (iad)
            {

                case IAD_IF.AcrescimoValor:
                    sibolo = "A$";
                    break;
                case IAD_IF.AcrescimoPorc:
                    tipoPorMoe = true;
                    sibolo = "A%";
                    break;
                case IAD_IF.DescontoValor:
                    tipoDescAcr = true;
                    sibolo = "D$";
                    break;
                case IAD_IF.DescontoPorc:
                    tipoDescAcr = true;
                    tipoPorMoe = true;
                    sibolo = "D%";
                    break;
            }

            return sibolo;
        }

        /// <summary>
        /// Método que valida o valor do acréscimo ou desconto, se ele é válido e devolve no out string o valor a ser passado como parâmetro
        /// </summary>
        private RetornoIF ValidaDescAcres(decimal valorDescAcres, string iad, out string strVlrDescAcres)
        {
            RetornoIF retorno = new RetornoIF { Retorno = RetornoIF.RetornaMensagem(0) };
            // The out string gets a default from AsString here, so it is assigned even on the path
            // where the 99 cap adds an error and ValidaValorAcresDesc is not called.
            strVlrDescAcres = valorDescAcres.AsString();

            if (valorDescAcres < 0)
                retorno.Erros.Add(RetornoIF.RetornaMensagem(246));

            // iad is compared with the exact symbols produced by RetornaSimboloDescAcres. Only the
            // percentage symbols "D%" and "A%" have the cap of 99.
            if (iad.Equals("D%") || iad.Equals("A%"))
            {
                // For example, 100 with "A%" adds error 140 and skips ValidaValorAcresDesc. The
                // same 100 with "A$" goes on to ValidaValorAcresDesc.
                if (valorDescAcres > 99)
                    retorno.Erros.Add(RetornoIF.RetornaMensagem(140));
                else
                {
                    retorno = ValidaValorAcresDesc(valorDescAcres, out strVlrDescAcres);
                }
            }
            else
            {
                retorno = ValidaValorAcresDesc(valorDescAcres, out strVlrDescAcres);
            }
            return retorno;
        }

        /// <summary>
        /// Método que vende item não fiscal
        /// </summary>
        private RetornoIF VenderItemNaoFical(string idxTnf, string strVlrFpgto)
        {

            // Commas are stripped before the call, so "12,50" is sent as "1250". The configured
            // decimal count, _configuracao.NumDecVlr, is passed alongside it.
            strVlrFpgto = strVlrFpgto.Replace(",", "");

            RetornoIF retorno;
            var r = global::Epson.InterfaceEpson.EPSON_NaoFiscal_Vender_Item(idxTnf, strVlrFpgto, _configuracao.NumDecVlr);
            TrataRetorno(r, out retorno);

            // When the call reports errors and none of them is code 258, RetornaStatus(29) is
            // consulted. A status other than 285 replaces the result; with 285, the non-fiscal
            // coupon status replaces it unless that status is 279. In every other case the
            // converted DLL result is kept.
            if (retorno.Erros.Count > 0 && !retorno.Erros.Exists(e => e.Codigo == 258))
            {
                RetornoIF retornoStatus = RetornaStatus(29);
                if (retornoStatus.Retorno.Codigo != 285)
                {
                    retorno = ConverteRetornoStatusEmRetornoPadrao(retornoStatus);
                }
                else
                {
                    retornoStatus = RetornaStatusCupomNaoFiscal();
                    if (retornoStatus.Retorno.Codigo != 279)
                    {
                        retorno = ConverteRetornoStatusEmRetornoPadrao(retornoStatus);

                    }
                }
            }
            return retorno;
        }

        /// <summary>
        /// Método que cancela um acréscimo ou desconto em um item fiscal
        /// </summary>
        private RetornoIF CancelaDescAcresItemFiscal(int numItem, bool cancelaAcrescimo)
        {
            // The result starts at -1 and is replaced by the coupon status, by the index check, by
            // the DLL result or by the exception handler below.
            RetornoIF retorno = new RetornoIF { Retorno = RetornoIF.RetornaMensagem(-1) };

            try
            {
                // Cancellation goes ahead only when the fiscal coupon status comes back as code
                // 268. Any other status is converted and returned without calling the device.
                retorno = RetornaStatusCupomFiscal();
                EstruturaPastas(true, "Epson");
                if (retorno.Retorno.Codigo == 268)
                {
                    string strIndice;
                    // The item number may have at most 3 digits and must not exceed the last item
                    // the printer reports, as checked in ValidaIndice.
                    retorno = ValidaIndice(numItem, 3, out strIndice);
                    if (retorno.Retorno.Codigo == 1)
                    {
                        int r;
                        // The flag sent to the DLL is the inverse of cancelaAcrescimo: cancelling
                        // an increase passes false, and cancelling a discount passes true.
                        if (cancelaAcrescimo)
                        {
                            r = global::Epson.InterfaceEpson.EPSON_Fiscal_Cancelar_Desconto_Acrescimo_ItemEX(strIndice, false);
                        }
                        else
                        {
                            r = global::Epson.InterfaceEpson.EPSON_Fiscal_Cancelar_Desconto_Acrescimo_ItemEX(strIndice, true);
                        }
                        TrataRetorno(r, out retorno);

                        // Unlike the non-fiscal variants, this follow-up checks only
                        // RetornaStatus(29). A status other than 285 replaces the result;
                        // otherwise the DLL result stands.
                        if (retorno.Erros.Count > 0 && !retorno.Erros.Exists(e => e.Codigo == 258))
                        {
                            RetornoIF retornoStatus = RetornaStatus(29);
                            if (retornoStatus.Retorno.Codigo != 285)
                            {
                                retorno = ConverteRetornoStatusEmRetornoPadrao(retornoStatus);
                            }
                        }
                    }
                }
                else
                {
                    retorno = ConverteRetornoStatusEmRetornoPadrao(retorno);
                }
            }
            catch (Exception e)
            {
                // The handler sets Retorno 0 and adds error 2 with the exception to whatever
                // retorno held when the exception was thrown.
                retorno.Retorno = RetornoIF.RetornaMensagem(0);
                retorno.Erros.Add(RetornoIF.RetornaMensagem(2, e));
            }

            // This call sits after the try/catch, so it also runs when an exception was caught.
            EstruturaPastas(false, "Epson");
            return retorno;
        }

        /// <summary>
        /// método que valida o índice do item
        /// </summary>
        private RetornoIF ValidaIndice(int indice, int maxLength, out string strIndice)
        {
            RetornoIF retorno = new RetornoIF { Retorno = RetornoIF.RetornaMensagem(0) };
            EstruturaPastas(true, "Epson");
            // The index is turned into text and measured. With maxLength 3, 1000 (four characters)
            // is rejected with error 80, and so is any negative value.
            strIndice = indice.AsString();
            if (strIndice.Length > maxLength || indice < 0)
            {
                retorno.Erros.Add(RetornoIF.RetornaMensagem(80));
            }
            else
            {
                // The 3-character buffer is passed by ref for the DLL to fill with the last item
                // number.
                string utlItem = (new string(' ', 3));
                var t = global::Epson.InterfaceEpson.EPSON_Obter_Numero_Ultimo_Item(ref utlItem);
                // TrataRetorno replaces retorno here, so the error-80 branch and this one never
                // mix their results.
                TrataRetorno(t, out retorno);
                if (retorno.Retorno.Codigo == 1)
                {

                    // An index above the last item number adds error 134 and sets Retorno 0. Zero
                    // passes both checks and is left for the device to accept or reject.
                    if (indice > utlItem.ToInt32())
                    {
                        retorno.Erros.Add(RetornoIF.RetornaMensagem(134));
                        retorno.Retorno = RetornoIF.RetornaMensagem(0);
                    }

                }
            }

            EstruturaPastas(false, "Epson");
            return retorno;
        }

        /// <summary>
        /// Método que cancela desconto/acréscimo de um item em um cupom não fiscal
        /// </summary>
        private RetornoIF CancelaAcrescimoItemCupomNaoFiscal(int numItem, bool cancelaAcrescimo)
        {
            // Unlike the fiscal variant, this method does not check the coupon status first. It
            // goes straight to the index check.
            RetornoIF retorno = new RetornoIF { Retorno = RetornoIF.RetornaMensagem(-1) };
            try
            {
                EstruturaPastas(true, "Epson");
                string strIndice;
                retorno = ValidaIndice(numItem, 3, out strIndice);
                if (retorno.Retorno.Codigo == 1)
                {

                    int r;
                    // As in the fiscal variant, the DLL flag is the inverse of cancelaAcrescimo.
                    if (cancelaAcrescimo)
                    {
                        r = global::Epson.InterfaceEpson.EPSON_NaoFiscal_Cancelar_Desconto_Acrescimo_ItemEX(strIndice, false);
                    }
                    else
                    {
                        r = global::Epson.InterfaceEpson.EPSON_NaoFiscal_Cancelar_Desconto_Acrescimo_ItemEX(strIndice, true);
                    }

                    TrataRetorno(r, out retorno);

                    // The follow-up matches VenderItemNaoFical. A RetornaStatus(29) result other
                    // than 285 replaces the result; with 285, a non-fiscal coupon status other
                    // than 279 does.
                    if (retorno.Erros.Count > 0 && !retorno.Erros.Exists(e => e.Codigo == 258))
                    {
                        RetornoIF retornoStatus = RetornaStatus(29);
                        if (retornoStatus.Retorno.Codigo != 285)
                        {
                            retorno = ConverteRetornoStatusEmRetornoPadrao(retornoStatus);
                        }
                        else
                        {
                            retornoStatus = RetornaStatusCupomNaoFiscal();
                            if (retornoStatus.Retorno.Codigo != 279)
                            {
                                retorno = ConverteRetornoStatusEmRetornoPadrao(retornoStatus);
                            }
                        }

                    }
                }
            }
            catch (Exception e)
            {
                // Any exception leaves Retorno 0 and adds error 2 carrying the exception. The
                // EstruturaPastas(false, "Epson") call after the catch still runs.
                retorno.Retorno = RetornoIF.RetornaMensagem(0);
                retorno.Erros.Add(RetornoIF.RetornaMensagem(2, e));
            }

            EstruturaPastas(false, "Epson");
            return retorno;
        }

        /// <summary>
        /// Método que prepara a mensagem do rodapé para o cupom
        /// </summary>
        private static void PrepararMensagemPgto(string msgAdicional, out string linha1, out string linha2)
        {
            // The message is split into at most two 40-character lines, and text beyond 80
            // characters is dropped. For example, 95 characters gives 40 + 40 with 15 lost, 50
            // gives 40 + 10, and 30 stays entirely in linha1.
            linha1 = "";
            linha2 = "";

            // Reading Length means a null msgAdicional throws here.
            if (msgAdicional.Length > 40)
            {
                linha1 = SeparaString(msgAdicional, 0, 40);
                msgAdicional = msgAdicional.Remove(0, 40);
                if (msgAdicional.Length > 40)
                {
                    linha2 = SeparaString(msgAdicional, 0, 40);
                }
                else
                {
                    linha2 = msgAdicional;
                }
            }
            else
            {
                linha1 = msgAdicional;
            }
        }

        /// <summary>
        /// Método que verifica se o comprovante de crédito ou débito está aberto ou não
        /// </summary>
        private RetornoIF StatusCcd(out bool cddAberto)
        {
            RetornoIF retorno = new RetornoIF();
            cddAberto = false;
            try
            {
                EstruturaPastas(true, "Epson");
                // A 56-character buffer is passed by ref for the DLL to fill with the coupon
                // state.
                string estCupom = new string(' ', 56);
                var e = global::Epson.InterfaceEpson.EPSON_Obter_Estado_Cupom(ref estCupom);
                TrataRetorno(e, out retorno);
                if (retorno.Retorno.Codigo == 1)
                {
                    // Only the first two characters of the state matter here. "03" sets cddAberto
                    // to true, and any other value leaves it false.
                    var estado = SeparaString(estCupom, 0, 2);



                    if (estado.Equals("03"))
                    {
                        cddAberto = true;
                    }

                }
                // On success with a non-blank buffer, retorno is replaced by a fresh object with
                // Retorno 1. Anything else TrataRetorno had put into it is discarded.
                if (retorno.Retorno.Codigo == 1 && !string.IsNullOrEmpty(estCupom.Trim()))
                {
                    retorno = new RetornoIF
                    {
                        Retorno = RetornoIF.RetornaMensagem(1)
                    };
                }

                // The status follow-up only checks RetornaStatus(29), replacing the result when
                // that status is not 285.
                if (retorno.Erros.Count > 0 && !retorno.Erros.Exists(e2 => e2.Codigo == 258))
                {
                    RetornoIF retornoStatus = RetornaStatus(29);
                    if (retornoStatus.Retorno.Codigo != 285)
                    {
                        retorno = ConverteRetornoStatusEmRetornoPadrao(retornoStatus);
                    }
                }
            }
            catch (Exception ex)
            {
                // An exception sets Retorno 0 and adds error 2. cddAberto keeps whatever value it
                // had reached before the exception.
                retorno.Retorno = RetornoIF.RetornaMensagem(0);
                retorno.Erros.Add(RetornoIF.RetornaMensagem(2, ex));
            }
            EstruturaPastas(false, "Epson");
            return retorno;
        }
    }
}
