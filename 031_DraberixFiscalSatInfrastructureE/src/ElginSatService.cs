/*
 * Implements ISatService over the native entry points in ElginSatDriver, forwarding each call's
 * arguments unchanged. Consulting, operational status, sale submission and cancellation pass the
 * reply pointer through ReturnTreatment, which splits the pipe-delimited text into a SatResult and
 * trailing information. The remaining commands return the raw pointer for the caller to read. No
 * state is kept between calls; the caller supplies the session number each time.
 */
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Text;

namespace Draberix.Fiscal.Sat.Infrastructure.Elgin
{
    using Draberix.Fiscal.Sat.Application;
    using Draberix.Fiscal.Sat.Application.Contracts;
    using Draberix.Fiscal.Sat.Application.Enums;

    public class ElginSatService : ISatService
    {
        public const string DllPath = "\\Drivers\\Sat\\Elgin\\dllsat.dll";

        public SatManufacturer SatManufacturer => SatManufacturer.Elgin;

        public string Dll => DllPath;

        List<string> ISatService.DependentsDlls => new List<string>() { @"\Drivers\Sat\Elgin\zlib.dll" };

        public SatResult ConsultSat(int sessionNumber, out string statusInformation)
        {
            var response = ElginSatDriver.ConsultarSAT(sessionNumber);

            ReturnTreatment(response, false, out var result, out statusInformation);

            return result;
        }

        public SatResult ConsultOperationalStatus(int sessionNumber, string activationCode, out string statusInformation)
        {
            var response = ElginSatDriver.ConsultarStatusOperacional(sessionNumber, activationCode);

            ReturnTreatment(response, false, out var result, out statusInformation);

            return result;
        }

        /// <summary>
        /// Returns the unparsed reply pointer, so the caller must read the text itself, for example
        /// with Marshal.PtrToStringAnsi as ReturnTreatment does.
        /// </summary>
        public nint ActivateSat(int sessionNumber, int subCommand, string activationCode, string cnpj, int cUf)
        {
            var response = ElginSatDriver.AtivarSAT(sessionNumber, subCommand, activationCode, cnpj, cUf);

            return response;
        }

        /// <summary>
        /// Sale and cancellation replies carry an extra field after the return code, so haveCccc is
        /// true here and in CancelLastSale but false for the two consultations.
        /// </summary>
        public SatResult SubmitSaleData(int sessionNumber, string activationCode, string saleData, out string additionalInformation)
        {
            var response = ElginSatDriver.EnviarDadosVenda(sessionNumber, activationCode, saleData);

            ReturnTreatment(response, true, out var result, out additionalInformation);

            return result;
        }

        public SatResult CancelLastSale(int sessionNumber, string activationCode, string key, string cancelData, out string additionalInformation)
        {
            var response = ElginSatDriver.CancelarUltimaVenda(sessionNumber, activationCode, key, cancelData);

            ReturnTreatment(response, true, out var result, out additionalInformation);

            return result;
        }

        public nint AssociateCommercialApplicationSignature(int sessionNumber, string activationCode, string cnpj, string cnpjSignature)
        {
            var response = ElginSatDriver.AssociarAssinatura(sessionNumber, activationCode, cnpj, cnpjSignature);

            return response;
        }

        public nint BlockHardware(int sessionNumber, string activationCode)
        {
            var response = ElginSatDriver.BloquearSAT(sessionNumber, activationCode);

            return response;
        }

        public nint UnlockHardware(int sessionNumber, string activationCode)
        {
            var response = ElginSatDriver.DesbloquearSAT(sessionNumber, activationCode);

            return response;
        }

        public nint ExtractLogs(int sessionNumber, string activationCode)
        {
            var response = ElginSatDriver.ExtrairLogs(sessionNumber, activationCode);

            return response;
        }

        public nint UpdateSatSoftware(int sessionNumber, string activationCode)
        {
            var response = ElginSatDriver.AtualizarSoftwareSAT(sessionNumber, activationCode);

            return response;
        }

        /// <summary>
        /// Reads the reply as '|' fields: a leading field, the return code, an extra field when
        /// haveCccc is true, the message, then optionally a warning code and message. Whatever
        /// follows becomes additionalInformation. corStr is trimmed in step with subs, so that tail
        /// keeps its own separators. A null pointer leaves the fresh SatResult and empty
        /// information.
        /// </summary>
        private void ReturnTreatment(nint returnPtr, bool haveCccc, out SatResult result, out string additionalInformation)
        {
            result = new SatResult();

            additionalInformation = "";

            try
            {
                var str = Marshal.PtrToStringAnsi(returnPtr);

                if (str != null)
                {
                    // Takes the bytes of the text read as ANSI in Encoding.Default and decodes
                    // those bytes as UTF-8.
                    var array = Encoding.Default.GetBytes(str);
                    string corStr = Encoding.UTF8.GetString(array);

                    var subs = corStr.Split('|');

                    // With no separator there is nothing to parse, so the reply is reported as the
                    // generic error and additionalInformation stays empty.
                    if (subs.Length == 1)
                    {
                        result.ResultMessage = ReturnMessageTable.ReturnMessage(eReturnCode.GenericErrorCode, "");
                    }
                    else
                    {
                        if (subs.Length == 2)
                        {
                            // A two-field reply starting with ERRO, in any letter case, is a
                            // generic error; returning here avoids indexing past the two fields
                            // below.
                            if (subs[0].ToUpper() == "ERRO")
                            {
                                result.ResultMessage = ReturnMessageTable.ReturnMessage(eReturnCode.GenericErrorCode, "");

                                return;
                            }
                        }

                        int i = 0;

                        // Each Remove consumes one field plus its '|', so corStr always begins at
                        // the next unread field.
                        corStr = corStr.Remove(0, subs[i].Length + 1);

                        string returnCode = subs[++i];

                        corStr = corStr.Remove(0, returnCode.Length + 1);

                        if (haveCccc)
                        {
                            var haveCcccStr = subs[++i];

                            corStr = corStr.Remove(0, haveCcccStr.Length + 1);
                        }

                        var returnMessage = subs[++i];

                        var returnMessageRemoveLength = returnMessage.Length + 1;

                        // The message may be the last field with no '|' after it; then only the
                        // rest of corStr is removed instead of overrunning its length.
                        corStr = corStr.Length >= returnMessageRemoveLength ? corStr.Remove(0, returnMessageRemoveLength) : corStr.Remove(0, corStr.Length);

                        // These return codes all map to eReturnCode.Ok with the table's message;
                        // any other code keeps the number and message from the reply.
                        if (returnCode == "04000" ||
                            returnCode == "05000" ||
                            returnCode == "06000" ||
                            returnCode == "07000" ||
                            returnCode == "08000" ||
                            returnCode == "09000" ||
                            returnCode == "10000" ||
                            returnCode == "11000" ||
                            returnCode == "12000" ||
                            returnCode == "13000" ||
                            returnCode == "14000" ||
                            returnCode == "15000" ||
                            returnCode == "16000" ||
                            returnCode == "17000" ||
                            returnCode == "18000")
                        {
                            result.ResultMessage = ReturnMessageTable.ReturnMessage(eReturnCode.Ok, "");
                        }
                        else
                        {
                            result.ResultMessage.Code = System.Convert.ToInt32(returnCode);
                            result.ResultMessage.Message = returnMessage;
                        }

                        // Example with haveCccc true: "7|06000|0000|Emitido|||xml" leaves corStr
                        // "||xml" here. The empty warning code and message each consume one
                        // separator, so corStr becomes "xml". No warning is set, and "xml" is
                        // returned as additional information.
                        if (subs.Length > i + 1 && corStr.Length > 0)
                        {
                            var warningCode = subs[++i];

                            corStr = corStr.Remove(0, warningCode.Length + 1);

                            var warningMessage = subs[++i];

                            if (corStr.Length > 0)
                            {
                                // Also removes the '|' after the warning message only when one
                                // follows, so a warning at the end of the reply leaves corStr
                                // empty.
                                corStr = corStr.Remove(0, (corStr.Length > warningMessage.Length && corStr.Substring(warningMessage.Length, 1) == "|" ? warningMessage.Length + 1 : warningMessage.Length));
                            }

                            if (!string.IsNullOrEmpty(warningCode.Trim()) || !string.IsNullOrEmpty(warningMessage.Trim()))
                            {
                                if (!string.IsNullOrEmpty(warningCode.Trim()))
                                    result.WarningMessage.Code = System.Convert.ToInt32(warningCode);
                                result.WarningMessage.Message = warningMessage;
                            }
                        }

                        additionalInformation = corStr;
                    }
                }
            }
            catch (System.Exception ex)
            {
                // A reply with fewer fields than the indices read, or a non-numeric code, lands
                // here. The result becomes ParsingFailed with the exception text, and
                // additionalInformation stays empty because it is only set on full success.
                result.ResultMessage = ReturnMessageTable.ReturnMessage(eReturnCode.ParsingFailed, ex.Message);
            }
        }
    }
}
