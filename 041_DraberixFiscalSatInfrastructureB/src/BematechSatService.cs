/*
 * Implements ISatService for Bematech hardware by forwarding each call to the matching
 * BematechSatDriver entry point. Cancelling, status queries and sale submission pass the returned
 * pointer to ReturnTreatment, which splits the pipe-delimited reply into a SatResult and the
 * leftover text returned through the out parameter. The remaining operations return the raw native
 * pointer, so the caller must read that reply itself.
 */
using Draberix.Fiscal.Sat.Application;
using Draberix.Fiscal.Sat.Application.Contracts;
using Draberix.Fiscal.Sat.Application.Enums;
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Text;

namespace Draberix.Fiscal.Sat.Infrastructure.Bematech
{
    public class BematechSatService : ISatService
    {
        /// <summary>
        /// Shared with the DllImport attributes in BematechSatDriver, which need a compile-time
        /// constant; the leading backslash roots the path at the current drive.
        /// </summary>
        public const string DllPath = @"\Drivers\Sat\Bematech\BemaSAT32.dll";

        public string Dll => DllPath;

        /// <summary>
        /// Builds a new, empty list on each read, so this driver declares no companion DLLs.
        /// </summary>
        public List<string> DependentsDlls => new();

        public SatManufacturer SatManufacturer => SatManufacturer.Bematech;

        /// <summary>
        /// The MarshalAs attributes on these managed parameters have no effect on
        /// managed-to-managed calls; marshalling to the DLL is set by the attributes in
        /// BematechSatDriver.
        /// </summary>
        public nint ActivateSat(int sessionNumber, int subCommand, [MarshalAs(UnmanagedType.AnsiBStr)] string activationCode, [MarshalAs(UnmanagedType.AnsiBStr)] string cnpj, int cUf)
        {
            return BematechSatDriver.AtivarSAT(sessionNumber, subCommand, activationCode, cnpj, cUf);
        }

        public nint AssociateCommercialApplicationSignature(int sessionNumber, [MarshalAs(UnmanagedType.AnsiBStr)] string activationCode, [MarshalAs(UnmanagedType.AnsiBStr)] string cnpj, [MarshalAs(UnmanagedType.AnsiBStr)] string cnpjSignature)
        {
            return BematechSatDriver.AssociarAssinatura(sessionNumber, activationCode, cnpj, cnpjSignature);
        }

        public nint BlockHardware(int sessionNumber, [MarshalAs(UnmanagedType.AnsiBStr)] string activationCode)
        {
            return BematechSatDriver.BloquearSAT(sessionNumber, activationCode);
        }

        public SatResult CancelLastSale(int sessionNumber, [MarshalAs(UnmanagedType.AnsiBStr)] string activationCode, [MarshalAs(UnmanagedType.AnsiBStr)] string key, [MarshalAs(UnmanagedType.AnsiBStr)] string cancelData, out string additionalInformation)
        {
            nint returnPtr = BematechSatDriver.CancelarUltimaVenda(sessionNumber, activationCode, key, cancelData);
            // Cancellation and sale replies carry an extra field after the second one, so haveCccc
            // is true here and in SubmitSaleData.
            ReturnTreatment(returnPtr, true, out SatResult result, out additionalInformation);

            return result;
        }

        public SatResult ConsultOperationalStatus(int sessionNumber, [MarshalAs(UnmanagedType.AnsiBStr)] string activationCode, out string statusInformation)
        {
            nint returnPtr = BematechSatDriver.ConsultarStatusOperacional(sessionNumber, activationCode);
            // Status replies lack that extra field, so it is not skipped.
            ReturnTreatment(returnPtr, false, out SatResult result, out statusInformation);

            return result;
        }

        public SatResult ConsultSat(int sessionNumber, out string statusInformation)
        {
            nint returnPtr = BematechSatDriver.ConsultarSAT(sessionNumber);
            ReturnTreatment(returnPtr, false, out SatResult result, out statusInformation);

            return result;
        }

        public nint ExtractLogs(int sessionNumber, [MarshalAs(UnmanagedType.AnsiBStr)] string activationCode)
        {
            return BematechSatDriver.ExtrairLogs(sessionNumber, activationCode);
        }

        public SatResult SubmitSaleData(int sessionNumber, string activationCode, string saleData, out string additionalInformation)
        {
            nint returnPtr = BematechSatDriver.EnviarDadosVenda(sessionNumber, activationCode, saleData);
            ReturnTreatment(returnPtr, true, out SatResult result, out additionalInformation);

            return result;
        }

        public nint UnlockHardware(int sessionNumber, [MarshalAs(UnmanagedType.AnsiBStr)] string activationCode)
        {
            return BematechSatDriver.DesbloquearSAT(sessionNumber, activationCode);
        }

        public nint UpdateSatSoftware(int sessionNumber, [MarshalAs(UnmanagedType.AnsiBStr)] string activationCode)
        {
            return BematechSatDriver.AtualizarSoftwareSAT(sessionNumber, activationCode);
        }


        /// <summary>
        /// Parses a driver reply into result and additionalInformation. On a null string both keep
        /// their initial values. Any exception while parsing becomes table code 2 carrying the
        /// exception message, for example from Convert.ToInt32 on a non-numeric field or from
        /// reading past the last token.
        /// </summary>
        private void ReturnTreatment(nint returnPtr, bool haveCccc, out SatResult result, out string additionalInformation)
        {
            result = new SatResult();
            additionalInformation = "";

            try
            {
                // PtrToStringAnsi returns null for a zero pointer, which skips all parsing.
                string? returnString = Marshal.PtrToStringAnsi(returnPtr);

                if (returnString != null)
                {
                    // Re-encodes the text with Encoding.Default and decodes those bytes as UTF-8;
                    // when Encoding.Default matches the code page PtrToStringAnsi used, the
                    // driver's raw bytes are read as UTF-8.
                    byte[] rawBytes = Encoding.Default.GetBytes(returnString);
                    string returnMessage = Encoding.UTF8.GetString(rawBytes);
                    string[] tokens = returnMessage.Split('|');

                    // A reply with no pipe, or a two-field reply whose first field is ERRO in any
                    // letter case, is reported as table code 12 and nothing else is parsed.
                    if (tokens.Length == 1)
                    {
                        result.ResultMessage = ReturnMessageTable.ReturnMessage(code: 12, additionalInformation: "");
                        return;
                    }
                    else if (tokens.Length == 2)
                    {
                        if (tokens[0].ToUpper() == "ERRO")
                        {
                            result.ResultMessage = ReturnMessageTable.ReturnMessage(code: 12, additionalInformation: "");
                            return;
                        }
                    }

                    // Tokens are read in order through t while returnMessage is trimmed in step,
                    // removing each field plus its pipe, so text after the known fields keeps its
                    // own pipes. Example with haveCccc true: "1|06000|0000|msg|||rest|of" drops
                    // "1|", "06000|", "0000|" and "msg|", leaving "||rest|of".
                    int t = 0;
                    returnMessage = returnMessage.Remove(0, tokens[t].Length + 1);

                    string requestSerialized = tokens[++t];

                    returnMessage = returnMessage.Remove(0, requestSerialized.Length + 1);

                    if (haveCccc)
                    {
                        string cccc = tokens[++t];
                        returnMessage = returnMessage.Remove(0, cccc.Length + 1);
                    }

                    // The return code may be the last field with no pipe after it, so in that case
                    // only the remaining characters are removed.
                    string returnCode = tokens[++t];
                    int removeLenght = returnCode.Length + 1;

                    if (returnMessage.Length >= removeLenght)
                    {
                        returnMessage = returnMessage.Remove(0, removeLenght);
                    }
                    else
                    {
                        returnMessage = returnMessage.Remove(0, returnMessage.Length);
                    }

                    // The codes 04000 through 18000 in steps of 1000 all map to table code 1; any
                    // other second field is parsed as the numeric code, and the return code text
                    // becomes the message.
                    if (requestSerialized == "04000" || requestSerialized == "05000" || requestSerialized == "06000" || requestSerialized == "07000" || requestSerialized == "08000" ||
                        requestSerialized == "09000" || requestSerialized == "10000" || requestSerialized == "11000" || requestSerialized == "12000" || requestSerialized == "13000" ||
                        requestSerialized == "14000" || requestSerialized == "15000" || requestSerialized == "16000" || requestSerialized == "17000" || requestSerialized == "18000")
                    {
                        result.ResultMessage = ReturnMessageTable.ReturnMessage(1, "");
                    }
                    else
                    {
                        result.ResultMessage.Code = Convert.ToInt32(requestSerialized);
                        result.ResultMessage.Message = returnCode;
                    }

                    // Warning fields are read only when tokens follow the return code and text is
                    // left; in the example the two empty fields are consumed and returnMessage
                    // becomes "rest|of".
                    if (tokens.Length > t + 1 && returnMessage.Length > 0)
                    {
                        string warningCode = tokens[++t];
                        returnMessage = returnMessage.Remove(0, warningCode.Length + 1);
                        string warningReturnCode = tokens[++t];

                        if (returnMessage.Length > 0)
                        {
                            // Removes the warning text plus its pipe only when a pipe follows it;
                            // otherwise it removes just the text, so a reply ending at the warning
                            // leaves nothing.
                            int removeWarningLenght = returnMessage.Length > warningReturnCode.Length && returnMessage[warningReturnCode.Length] == '|' ? warningReturnCode.Length + 1 : warningReturnCode.Length;
                            returnMessage = returnMessage.Remove(0, removeWarningLenght);
                        }

                        // A warning is recorded only when either field has non-blank text. A blank
                        // code with a non-blank message leaves the warning code unset.
                        if (!string.IsNullOrEmpty(warningCode.Trim()) || !string.IsNullOrEmpty(warningReturnCode.Trim()))
                        {
                            if (!string.IsNullOrEmpty(warningCode.Trim()))
                                result.WarningMessage.Code = Convert.ToInt32(warningCode);
                            result.WarningMessage.Message = warningReturnCode;
                        }
                    }

                    // Whatever follows the known fields, possibly empty, is handed back unsplit;
                    // in the example that is "rest|of".
                    additionalInformation = returnMessage;
                }
            }
            catch (Exception ex)
            {
                result.ResultMessage = ReturnMessageTable.ReturnMessage(2, ex.Message);
            }
        }
    }
}
