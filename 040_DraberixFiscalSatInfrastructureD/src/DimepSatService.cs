/*
 * Implements ISatService for Dimep hardware by forwarding each call to the native declarations in
 * DimepSatDriver. Consulting, operational status, sale submission and cancellation pass the
 * returned native string through ReturnTreatment, which splits the pipe-delimited reply into a
 * code and message, an optional warning, and an untouched remainder handed back as the out string.
 * The other operations return the raw pointer unparsed.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Runtime.InteropServices;
using Draberix.Fiscal.Sat.Application.Enums;
using Draberix.Fiscal.Sat.Application.Contracts;
using Draberix.Fiscal.Sat.Application;

namespace Draberix.Fiscal.Sat.Infrastructure.Dimep
{
    public class DimepSatService : ISatService
    {
        public const string DllPath = "\\Drivers\\Sat\\Dimep\\dllsat.dll";

        public SatManufacturer SatManufacturer => SatManufacturer.Dimep;

        public string Dll => DllPath;

        /// <summary>
        /// This is an explicit interface member, so it is reachable only through an ISatService
        /// reference, and each read builds a new list.
        /// </summary>
        List<string> ISatService.DependentsDlls => new List<string>() { "\\Drivers\\Sat\\Dimep\\zlib.dll" };
        public SatResult ConsultSat(int sessionNumber, out string statusInformation)
        {
            var returnPtr = DimepSatDriver.ConsultarSAT(sessionNumber);
            ReturnTreatment(returnPtr, false, out SatResult result, out statusInformation);
            return result;
        }

        public SatResult ConsultOperationalStatus(int sessionNumber, [MarshalAs(UnmanagedType.AnsiBStr)] string activationCode, out string statusInformation)
        {
            var returnPtr = DimepSatDriver.ConsultarStatusOperacional(sessionNumber, activationCode);
            ReturnTreatment(returnPtr, false, out SatResult result, out statusInformation);
            return result;
        }

        /// <summary>
        /// The native pointer comes back as is and no ReturnTreatment runs, so the caller must turn
        /// it into text and interpret the reply.
        /// </summary>
        public IntPtr ActivateSat(int sessionNumber, int subCommand, [MarshalAs(UnmanagedType.AnsiBStr)] string activationCode, [MarshalAs(UnmanagedType.AnsiBStr)] string cnpj, int cUf)
        {
            return DimepSatDriver.AtivarSAT(sessionNumber, subCommand, activationCode, cnpj, cUf);
        }

        public SatResult SubmitSaleData(int sessionNumber, string activationCode, string saleData, out string additionalInformation)
        {
            var returnPtr = DimepSatDriver.EnviarDadosVenda(sessionNumber, activationCode, saleData);
            ReturnTreatment(returnPtr, true, out SatResult result, out additionalInformation);
            return result;
        }

        public SatResult CancelLastSale(int sessionNumber, [MarshalAs(UnmanagedType.AnsiBStr)] string activationCode, [MarshalAs(UnmanagedType.AnsiBStr)] string key, [MarshalAs(UnmanagedType.AnsiBStr)] string cancelData, out string additionalInformation)
        {
            var returnPtr = DimepSatDriver.CancelarUltimaVenda(sessionNumber, activationCode, key, cancelData);
            ReturnTreatment(returnPtr, true, out SatResult result, out additionalInformation);
            return result;
        }

        public IntPtr AssociateCommercialApplicationSignature(int sessionNumber, [MarshalAs(UnmanagedType.AnsiBStr)] string activationCode, [MarshalAs(UnmanagedType.AnsiBStr)] string cnpj, [MarshalAs(UnmanagedType.AnsiBStr)] string cnpjSignature)
        {
            return DimepSatDriver.AssociarAssinatura(sessionNumber, activationCode, cnpj, cnpjSignature);
        }

        public IntPtr BlockHardware(int sessionNumber, [MarshalAs(UnmanagedType.AnsiBStr)] string activationCode)
        {
            return DimepSatDriver.BloquearSAT(sessionNumber, activationCode);
        }

        public IntPtr UnlockHardware(int sessionNumber, [MarshalAs(UnmanagedType.AnsiBStr)] string activationCode)
        {
            return DimepSatDriver.DesbloquearSAT(sessionNumber, activationCode);
        }

        public IntPtr ExtractLogs(int sessionNumber, [MarshalAs(UnmanagedType.AnsiBStr)] string activationCode)
        {
            return DimepSatDriver.ExtrairLogs(sessionNumber, activationCode);
        }

        public IntPtr UpdateSatSoftware(int sessionNumber, [MarshalAs(UnmanagedType.AnsiBStr)] string activationCode)
        {
            return DimepSatDriver.AtualizarSoftwareSAT(sessionNumber, activationCode);
        }
        /// <summary>
        /// Parses fields separated by '|': a dropped first field, the code, one extra field when
        /// haveCccc is true, the message, then an optional warning code and warning message, then
        /// the remainder. Fields are located with Split but cut from the front of the string by
        /// length, so the remainder keeps any '|' inside it.
        /// </summary>
        private void ReturnTreatment(IntPtr returnPtr, bool haveCccc, out SatResult result, out string additionalInformation)
        {
            result = new SatResult();
            additionalInformation = "";
            try
            {
                var returnString = Marshal.PtrToStringAnsi(returnPtr);
                if (returnString != null)
                {
                    // Turns the ANSI-read characters back into bytes with Encoding.Default and
                    // decodes them as UTF-8, which recovers UTF-8 text from the library when
                    // Encoding.Default is the code page the string was read with.
                    var strB = Encoding.Default.GetBytes(returnString);
                    returnString = Encoding.UTF8.GetString(strB);

                    var returns = returnString.Split('|');
                    // A reply with no delimiter, or a two-field reply whose first field is ERRO,
                    // yields table entry 12 and no additional information.
                    if (returns.Length == 1)
                    {
                        result.ResultMessage = ReturnMessageTable.ReturnMessage(12);
                        return;
                    }
                    // A two-field reply with any other first field falls through, reading the
                    // message then indexes past the array, and the catch reports entry 2 with the
                    // exception text.
                    if (returns.Length == 2)
                    {
                        if (returns[0].ToUpper() == "ERRO")
                        {
                            result.ResultMessage = ReturnMessageTable.ReturnMessage(12);
                            return;
                        }
                    }
                    var index = 0;
                    // With haveCccc true, the reply "123|06000|0000|Emitido|||XML" becomes
                    // "06000|0000|Emitido|||XML" here, then "Emitido|||XML" after the code and
                    // extra field are cut, then "||XML" after the message is cut.
                    returnString = returnString.Remove(0, returns[index].Length + 1);
                    var msgRetorno1 = returns[++index];
                    returnString = returnString.Remove(0, msgRetorno1.Length + 1);
                    if (haveCccc)
                    {
                        var msgRetorno2 = returns[++index];
                        returnString = returnString.Remove(0, msgRetorno2.Length + 1);
                    }
                    var msgRetorno3 = returns[++index];
                    var msgRetorno3Len = msgRetorno3.Length + 1;
                    // The message may be the last field with no '|' after it, as in "1|06000|Ok",
                    // where the string is then just "Ok", shorter than the 3 characters to remove,
                    // so it is emptied instead of throwing.
                    returnString = returnString.Length >= msgRetorno3Len ? returnString.Remove(0, msgRetorno3Len) : returnString.Remove(0, returnString.Length);
                    // Codes 04000 through 18000 all map to table entry 1, while any other code
                    // must parse as an integer, or Convert.ToInt32 throws and the catch reports
                    // entry 2.
                    if ((msgRetorno1 == "04000") || (msgRetorno1 == "05000") || (msgRetorno1 == "06000") || (msgRetorno1 == "07000") || (msgRetorno1 == "08000") || (msgRetorno1 == "09000") || (msgRetorno1 == "10000") || (msgRetorno1 == "11000") || (msgRetorno1 == "12000") || (msgRetorno1 == "13000") ||
                        (msgRetorno1 == "14000") || (msgRetorno1 == "15000") || (msgRetorno1 == "16000") || (msgRetorno1 == "17000") || (msgRetorno1 == "18000"))
                    {
                        result.ResultMessage = ReturnMessageTable.ReturnMessage(01);
                    }
                    else
                    {
                        result.ResultMessage.Code = Convert.ToInt32(msgRetorno1);
                        result.ResultMessage.Message = msgRetorno3;
                    }
                    // In the example both warning fields are empty, so two characters are removed,
                    // no warning is recorded, and "XML" becomes the additional information.
                    if (returns.Length > index + 1 && returnString.Length > 0)
                    {
                        var warningError1 = returns[++index];
                        returnString = returnString.Remove(0, warningError1.Length + 1);
                        var warningError2 = returns[++index];
                        if (returnString.Length > 0)
                        {
                            // The warning message can also be the last field, so a '|' after it is
                            // removed only when one is present.
                            var indexWarningError2 = returnString.Length > warningError2.Length && returnString[warningError2.Length] == '|' ? warningError2.Length + 1 : warningError2.Length;
                            returnString = returnString.Remove(0, indexWarningError2);
                        }

                        // A warning is recorded only if either warning field has non-blank text.
                        // A blank code with a message present leaves the warning code unset.
                        if (!string.IsNullOrEmpty(warningError1.Trim()) || !string.IsNullOrEmpty(warningError2.Trim()))
                        {
                            if (!string.IsNullOrEmpty(warningError1.Trim()))
                                result.WarningMessage.Code = Convert.ToInt32(warningError1);
                            result.WarningMessage.Message = warningError2;
                        }
                    }
                    additionalInformation = returnString;
                }
            }
            catch (Exception ex)
            {
                // Any failure while splitting, indexing or converting replaces the result message
                // with table entry 2 carrying the exception text, and additional information stays
                // empty because it is assigned only at the end.
                result.ResultMessage = ReturnMessageTable.ReturnMessage(2, ex.Message);
            }
        }
    }
}
