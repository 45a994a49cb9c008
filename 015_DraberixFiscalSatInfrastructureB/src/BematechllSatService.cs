/*
 * Adapts the native SAT library to the ISatService contract for this manufacturer. Administrative
 * commands return the library's raw reply pointer undecoded. The sale, cancellation and query
 * commands pass it to ReturnTreatment, which turns the pipe-separated reply into a SatResult and
 * returns the trailing text as an out string. The class holds no per-call state, so each call
 * stands alone and the caller supplies the session number every time.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Text;

namespace Draberix.Fiscal.Sat.Infrastructure.Bematechll
{
    using Application;
    using Application.Contracts;
    using Application.Enums;
    using Application.Model;

    public class BematechllSatService : ISatService
    {
        /// <summary>
        /// Every DllImport in BematechllSatDriver refers to this constant, so changing it moves
        /// where all native entry points are loaded from.
        /// </summary>
        public const string DllPath = @"\Drivers\Sat\Bematechll\BemaSAT.dll";
        public string Dll => DllPath;

        /// <summary>
        /// Builds a new empty list on each read, so no additional DLLs are reported for this
        /// library.
        /// </summary>
        public List<string> DependentsDlls => new List<string>();

        public SatManufacturer SatManufacturer => SatManufacturer.Bematechll;

        /// <summary>
        /// Pure pass-through: the reply pointer is returned undecoded, so callers must read it
        /// themselves.
        /// </summary>
        public IntPtr ActivateSat(
            int sessionNumber, 
            int subCommand, 
            [MarshalAs(UnmanagedType.AnsiBStr)] string activationCode, 
            [MarshalAs(UnmanagedType.AnsiBStr)] string cnpj, 
            int cUf)
            => BematechllSatDriver.AtivarSAT(sessionNumber, subCommand, activationCode, cnpj, cUf);

        public IntPtr AssociateCommercialApplicationSignature(
            int sessionNumber,
            [MarshalAs(UnmanagedType.AnsiBStr)] string activationCode,
            [MarshalAs(UnmanagedType.AnsiBStr)] string cnpj,
            [MarshalAs(UnmanagedType.AnsiBStr)] string cnpjSignature)
            => BematechllSatDriver.AssociarAssinatura(sessionNumber, activationCode, cnpj, cnpjSignature);

        public IntPtr BlockHardware(
            int sessionNumber,
            [MarshalAs(UnmanagedType.AnsiBStr)] string activationCode)
            => BematechllSatDriver.BloquearSAT(sessionNumber, activationCode);

        public SatResult CancelLastSale(
            int sessionNumber,
            [MarshalAs(UnmanagedType.AnsiBStr)] string activationCode,
            [MarshalAs(UnmanagedType.AnsiBStr)] string key,
            [MarshalAs(UnmanagedType.AnsiBStr)] string cancelData,
            out string additionalInformation)
        {
            IntPtr ptr = BematechllSatDriver.CancelarUltimaVenda(sessionNumber, activationCode, key, cancelData);
            // Passes true because a cancellation reply carries the extra field after the code,
            // named cccc in ReturnTreatment, which must be skipped before the message.
            ReturnTreatment(ptr, true, out SatResult result, out additionalInformation);
            return result;
        }

        public SatResult ConsultOperationalStatus(
            int sessionNumber, 
            [MarshalAs(UnmanagedType.AnsiBStr)] string activationCode,
            out string statusInformation)
        {
            IntPtr ptr = BematechllSatDriver.ConsultarStatusOperacional(sessionNumber, activationCode);
            // Passes false: this reply has no cccc field, so the message text follows the code
            // directly.
            ReturnTreatment(ptr, false, out SatResult result, out statusInformation);
            return result;
        }

        public SatResult ConsultSat(int sessionNumber, out string statusInformation)
        {
            IntPtr ptr = BematechllSatDriver.ConsultarSAT(sessionNumber);
            ReturnTreatment(ptr, false, out SatResult result, out statusInformation);
            return result;
        }

        public IntPtr ExtractLogs(
            int sessionNumber,
            [MarshalAs(UnmanagedType.AnsiBStr)] string activationCode)
            => BematechllSatDriver.ExtrairLogs(sessionNumber, activationCode);

        public SatResult SubmitSaleData(int sessionNumber, string activationCode, string saleData, out string additionalInformation)
        {
            IntPtr ptr = BematechllSatDriver.EnviarDadosVenda(sessionNumber, activationCode, saleData);
            ReturnTreatment(ptr, true, out SatResult result, out additionalInformation);
            return result;
        }

        public IntPtr UnlockHardware(
            int sessionNumber,
            [MarshalAs(UnmanagedType.AnsiBStr)] string activationCode)
            => BematechllSatDriver.DesbloquearSAT(sessionNumber, activationCode);

        public IntPtr UpdateSatSoftware(
            int sessionNumber,
            [MarshalAs(UnmanagedType.AnsiBStr)] string activationCode)
            => BematechllSatDriver.AtualizarSoftwareSAT(sessionNumber, activationCode);

        #region Private methods

        /// <summary>
        /// Parses a reply shaped like first|code|[cccc|]message|warningCode|warningMessage|rest. It
        /// removes each consumed field from the front of ret, so whatever remains, pipes included,
        /// becomes additionalInformation. Any exception while parsing, such as a missing field or a
        /// non-numeric code, becomes ReturnMessageTable entry 2 with the exception text.
        /// </summary>
        private void ReturnTreatment(IntPtr returnPtr, bool haveCccc, out SatResult result, out string additionalInformation)
        {
            result = new SatResult();
            additionalInformation = "";

            try
            {
                string ret = Marshal.PtrToStringAnsi(returnPtr);
                if (ret != null)
                {
                    // Re-reads the ANSI-decoded characters as UTF-8 bytes, so UTF-8 text from the
                    // library decodes correctly when Encoding.Default matches the code page
                    // PtrToStringAnsi used.
                    byte[] stringBytes = Encoding.Default.GetBytes(ret);
                    ret = Encoding.UTF8.GetString(stringBytes);

                    string[] splitBar = ret.Split('|');

                    // A reply with no pipe is reported whole as a code 12 message.
                    if (splitBar.Length == 1)
                    {
                        result.ResultMessage = new MessageResult() { Code = 12, Message = splitBar[0] };
                        return;
                    }
                    // A two-field reply whose first field is not ERRO falls through, and indexing
                    // the message field then throws into the catch block.
                    if (splitBar.Length == 2)
                    {
                        if (splitBar[0].ToUpper() == "ERRO")
                        {
                            result.ResultMessage = new MessageResult() { Code = 12, Message = splitBar[0] + "..." + splitBar[1]};
                            return;
                        }
                    }

                    // i points at the field just consumed; each Remove drops that field plus its
                    // following pipe, keeping ret aligned with splitBar.
                    int i = 0;

                    ret = ret.Remove(0, splitBar[i].Length + 1);

                    string nframeHex = splitBar[++i];

                    ret = ret.Remove(0, nframeHex.Length + 1);

                    if (haveCccc)
                    {
                        string ncccc = splitBar[++i];
                        ret = ret.Remove(0, ncccc.Length + 1);
                    }

                    string nretornoSEFAZ = splitBar[++i];

                    var cont2 = (nretornoSEFAZ.Length + 1);
                    // For "1|08000|0000|msg" with haveCccc, ret is "msg" here; cont2 is 4 and
                    // exceeds its length of 3, so ret is emptied instead of over-removing.
                    ret = (ret.Length >= (cont2) ? ret.Remove(0, cont2) : ret.Remove(0, ret.Length));

                    // Codes in this list map to entry 1 of the message table instead of the
                    // library's own message text.
                    if (nframeHex == "04000" || nframeHex == "05000" || nframeHex == "06000" || nframeHex == "07000" || nframeHex == "08000" ||
                         nframeHex == "09000" || nframeHex == "10000" || nframeHex == "11000" || nframeHex == "12000" || nframeHex == "13000" ||
                         nframeHex == "14000" || nframeHex == "15000" || nframeHex == "16000" || nframeHex == "17000" || nframeHex == "18000")
                        result.ResultMessage = ReturnMessageTable.ReturnMessage(1);
                    else
                    {
                        // For example, "08098" becomes 8098; a non-numeric code throws and ends in
                        // the catch block.
                        result.ResultMessage.Code = Convert.ToInt32(nframeHex);
                        result.ResultMessage.Message = nretornoSEFAZ;
                    }

                    // Warning fields are read only when at least one more field exists and
                    // unparsed text remains.
                    if (splitBar.Length > i + 1 && ret.Length > 0)
                    {
                        string nWarningNumber = splitBar[++i];
                        ret = ret.Remove(0, nWarningNumber.Length + 1);
                        string nWarningMessage = splitBar[++i];
                        if (ret.Length >  0)
                        {
                            // The warning message may be the last field or may be followed by a
                            // pipe. For "||<xml>" the empty warning code leaves "|<xml>", ret
                            // starts with "|", so inc is 1 and ret becomes "<xml>".
                            int inc = (ret.Length > nWarningMessage.Length && (ret.Substring(nWarningMessage.Length, 1)) == "|") ? (nWarningMessage.Length + 1) : (nWarningMessage.Length);
                            ret = ret.Remove(0, inc);
                        }

                        // A warning is recorded only if its code or its message is non-blank; a
                        // blank code leaves the warning code unset.
                        if (!string.IsNullOrEmpty(nWarningNumber.Trim()) || !string.IsNullOrEmpty(nWarningMessage.Trim()))
                        {
                            if (!string.IsNullOrEmpty(nWarningNumber.Trim()))
                                result.WarningMessage.Code = Convert.ToInt32(nWarningNumber);
                            result.WarningMessage.Message = nWarningMessage;
                        }
                    }
                    // Holds whatever follows the warning fields, or less if the reply ended
                    // earlier; it is empty on the short paths and on failure.
                    additionalInformation = ret;
                }
            }
            catch (Exception ex)
            {
                // Replaces any partly filled result so that a parse failure is reported as a
                // single table message.
                result.ResultMessage = ReturnMessageTable.ReturnMessage(2, ex.Message);
            }

        }
        #endregion
    }
}
