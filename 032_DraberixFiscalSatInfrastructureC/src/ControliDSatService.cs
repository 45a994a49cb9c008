using Draberix.Fiscal.Sat.Application;
using Draberix.Fiscal.Sat.Application.Contracts;
using Draberix.Fiscal.Sat.Application.Enums;
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace Draberix.Fiscal.Sat.Infrastructure.ControliD
{
    /// <summary>
    /// Sends each command to the Windows or the Linux native library, chosen once at construction.
    /// Commands that return SatResult parse the reply here; the others hand the raw native pointer
    /// back to the caller.
    /// </summary>
    public class ControliDSatService : ISatService
    {
        private readonly bool _isLinux;
        public const string DllPath = "\\Drivers\\Sat\\ControliD\\libsatid.dll";
        public const string LinuxDllPath = "libsatcontrolid_pi.so";
        /// <summary>
        /// The flag picks the Linux shared object for every call made through this instance.
        /// </summary>
        public ControliDSatService(bool isLunix)
        {
            _isLinux = isLunix;
        }

        /// <summary>
        /// Defaults to the Windows library.
        /// </summary>
        public ControliDSatService()
        {
            _isLinux = false;
        }

        public SatManufacturer SatManufacturer => SatManufacturer.ControliD;

        /// <summary>
        /// Always reports the Windows path, even when the instance calls the Linux library.
        /// </summary>
        public string Dll => ControliDSatService.DllPath;

        /// <summary>
        /// A new empty list on every read, so this adapter declares no extra native dependencies.
        /// </summary>
        List<string> ISatService.DependentsDlls => new List<string>();



        /// <summary>Consult SAT (Checking the communication by SAT)</summary>
        /// <param name="sessionNumber">The Session Number is set by the calling program.This number is used to identify the SAT-CF-e API function call and serves to help identify SAT API input and output messages.</param>
        /// <param name="statusInformation">Information about the operating status of the device.</param>
        public SatResult ConsultSat(int sessionNumber, out string statusInformation)
        {
            IntPtr returnPtr = _isLinux ? ControliDSatDriverLinux.ConsultarSAT(sessionNumber) : ControliDSatDriver.ConsultarSAT(sessionNumber);
            ReturnTreatment(returnPtr, false, out SatResult result, out statusInformation);
            return result;
        }

        /// <summary>Query Operational Status (Checks the hardware and software status of the SAT device)</summary>
        /// <param name="sessionNumber">The Session Number is set by the calling program.This number is used to identify the SAT-CF-e API function call and serves to help identify SAT API input and output messages.</param>
        /// <param name="activationCode">Password for activating and performing fundamental operations</param>
        /// <param name="statusInformation">Information about the operating status of the device</param>
        public SatResult ConsultOperationalStatus(int sessionNumber, [MarshalAs(UnmanagedType.AnsiBStr)] string activationCode, out string statusInformation)
        {
            IntPtr returnPtr = _isLinux ? ControliDSatDriverLinux.ConsultarStatusOperacional(sessionNumber, activationCode) : ControliDSatDriver.ConsultarStatusOperacional(sessionNumber, activationCode);
            ReturnTreatment(returnPtr, false, out SatResult result, out statusInformation);
            return result;
        }

        /// <summary>Activate SAT</summary>
        /// <param name="sessionNumber">The Session Number is set by the calling program.This number is used to identify the SAT-CF-e API function call and serves to help identify SAT API input and output messages.</param>
        /// <param name="subCommand">Indicates the activation process for a new CNPJ, ICMS contributor or service. Type of activation: 1 - SAT activation for NEW CNPJ 2 - HEXA Credit Enabled SAT Activation 3 - Activation of SAT for other CNPJ</param>
        /// <param name="activationCode">Password for activating and performing fundamental operations</param>
        /// <param name="cnpj">CNPJ of the Developer Software House or uppermost issuer in the case of the Integrator</param>
        /// <param name="cUf">Code of the UF of the establishment that will use the SAT-CF-e</param>
        public IntPtr ActivateSat(int sessionNumber, int subCommand, [MarshalAs(UnmanagedType.AnsiBStr)] string activationCode, [MarshalAs(UnmanagedType.AnsiBStr)] string cnpj, int cUf)
        {
            // The raw reply pointer is returned unparsed, so the caller must read and interpret
            // the pipe-separated reply itself.
            IntPtr returnPtr = _isLinux ? ControliDSatDriverLinux.AtivarSAT(sessionNumber, subCommand, activationCode, cnpj, cUf) : ControliDSatDriver.AtivarSAT(sessionNumber, subCommand, activationCode, cnpj, cUf);
            return returnPtr;
        }

        /// <summary>Submit Sale Data</summary>
        /// <param name="sessionNumber">The Session Number is set by the calling program.This number is used to identify the SAT-CF-e API function call and serves to help identify SAT API input and output messages.</param>
        /// <param name="activationCode">Password for activating and performing fundamental operations</param>
        /// <param name="saleData">Data of the sale being transmitted to the SAT</param>
        /// <param name="additionalInformation">Additional informations based on the returned result</param>
        public SatResult SubmitSaleData(int sessionNumber, string activationCode, string saleData, out string additionalInformation)
        {
            // Sale replies carry an extra code field after the result code, so parsing is told to
            // skip one more field.
            IntPtr returnPtr = _isLinux ? ControliDSatDriverLinux.EnviarDadosVenda(sessionNumber, activationCode, saleData) : ControliDSatDriver.EnviarDadosVenda(sessionNumber, activationCode, saleData);
            ReturnTreatment(returnPtr, true, out SatResult result, out additionalInformation);
            return result;
        }

        /// <summary>Cancel the last sale</summary>
        /// <param name="sessionNumber">The Session Number is set by the calling program.This number is used to identify the SAT-CF-e API function call and serves to help identify SAT API input and output messages.</param>
        /// <param name="activationCode">Password for activating and performing fundamental operations</param>
        /// <param name="key">Key of the last sales revenue that the SAT manufacturer guarantees a temporary record of at least 30 minutes</param>
        /// <param name="cancelData">Data of the cancellation being transmitted to SAT</param>
        /// <param name="additionalInformation">Additional informations based on the returned result</param>
        public SatResult CancelLastSale(int sessionNumber, string activationCode, string key, string cancelData, out string additionalInformation)
        {
            // Cancel replies have the same extra field as sale replies.
            IntPtr returnPtr = _isLinux ? ControliDSatDriverLinux.CancelarUltimaVenda(sessionNumber, activationCode, key, cancelData) : ControliDSatDriver.CancelarUltimaVenda(sessionNumber, activationCode, key, cancelData);
            ReturnTreatment(returnPtr, true, out SatResult result, out additionalInformation);
            return result;
        }

        /// <summary>Associate commercial application signature (associates the signature of the commercial application with the SAT-CF-e)</summary>
        /// <param name="sessionNumber">The Session Number is set by the calling program.This number is used to identify the SAT-CF-e API function call and serves to help identify SAT API input and output messages.</param>
        /// <param name="activationCode">Password for activating and performing fundamental operations</param>
        /// <param name="cnpj">CNPJ of the company that uses the SAT-CF-e.</param>
        /// <param name="cnpjSignature">163 bytes Signature-CNPJ (CNPJ of the company that uses the app + commercial application signature)</param>
        /// <returns>Information about the association result</returns>
        public IntPtr AssociateCommercialApplicationSignature(int sessionNumber, [MarshalAs(UnmanagedType.AnsiBStr)] string activationCode, [MarshalAs(UnmanagedType.AnsiBStr)] string cnpj, [MarshalAs(UnmanagedType.AnsiBStr)] string cnpjSignature)
        {
            // Returned unparsed, like the other commands that give back an IntPtr.
            IntPtr returnPtr = _isLinux ? ControliDSatDriverLinux.AssociarAssinatura(sessionNumber, activationCode, cnpj, cnpjSignature) : ControliDSatDriver.AssociarAssinatura(sessionNumber, activationCode, cnpj, cnpjSignature);
            return returnPtr;
        }

        /// <summary>Block the SAT device so it doesn't respond to more commands.</summary>
        /// <param name="sessionNumber">The Session Number is set by the calling program.This number is used to identify the SAT-CF-e API function call and serves to help identify SAT API input and output messages.</param>
        /// <param name="activationCode">Password for activating and performing fundamental operations</param>
        /// <returns>Information about the blocking result</returns>
        public IntPtr BlockHardware(int sessionNumber, [MarshalAs(UnmanagedType.AnsiBStr)] string activationCode)
        {
            IntPtr returnPtr = _isLinux ? ControliDSatDriverLinux.BloquearSAT(sessionNumber, activationCode) : ControliDSatDriver.BloquearSAT(sessionNumber, activationCode);
            return returnPtr;
        }

        /// <summary>Unlock the SAT device so it can respond to the commands.</summary>
        /// <param name="sessionNumber">The Session Number is set by the calling program.This number is used to identify the SAT-CF-e API function call and serves to help identify SAT API input and output messages.</param>
        /// <param name="activationCode">Password for activating and performing fundamental operations</param>
        /// <returns>Information about the unlocking result</returns>
        public IntPtr UnlockHardware(int sessionNumber, [MarshalAs(UnmanagedType.AnsiBStr)] string activationCode)
        {
            IntPtr returnPtr = _isLinux ? ControliDSatDriverLinux.DesbloquearSAT(sessionNumber, activationCode) : ControliDSatDriver.DesbloquearSAT(sessionNumber, activationCode);
            return returnPtr;
        }

        /// <summary>Extract device logs</summary>
        /// <param name="sessionNumber">The Session Number is set by the calling program.This number is used to identify the SAT-CF-e API function call and serves to help identify SAT API input and output messages.</param>
        /// <param name="activationCode">Password for activating and performing fundamental operations</param>
        /// <returns>Information about the log extraction result</returns>
        public IntPtr ExtractLogs(int sessionNumber, [MarshalAs(UnmanagedType.AnsiBStr)] string activationCode)
        {
            IntPtr returnPtr = _isLinux ? ControliDSatDriverLinux.ExtrairLogs(sessionNumber, activationCode) : ControliDSatDriver.ExtrairLogs(sessionNumber, activationCode);
            return returnPtr;
        }

        /// <summary>Update the software on the SAT device</summary>
        /// <param name="sessionNumber">The Session Number is set by the calling program.This number is used to identify the SAT-CF-e API function call and serves to help identify SAT API input and output messages.</param>
        /// <param name="activationCode">Password for activating and performing fundamental operations</param>
        public IntPtr UpdateSatSoftware(int sessionNumber, [MarshalAs(UnmanagedType.AnsiBStr)] string activationCode)
        {
            IntPtr returnPtr = _isLinux ? ControliDSatDriverLinux.AtualizarSoftwareSAT(sessionNumber, activationCode) : ControliDSatDriver.AtualizarSoftwareSAT(sessionNumber, activationCode);
            return returnPtr;
        }

        /// <summary>
        /// Parses a reply of the form session|result|[extra code|]message|[warning code|warning
        /// message|]rest. strGetString is cut from the front field by field, and whatever remains
        /// becomes additionalInformation. For "1|06000|ok|x|y" with haveCccc false the result is
        /// code 1 from the table, and the text left after "1|06000|ok|" is "x|y". Any exception
        /// sets the result to table entry 2 with the exception text.
        /// </summary>
        void ReturnTreatment(IntPtr returnPtr, bool haveCccc, out SatResult result, out string additionalInformation)
        {
            result = new SatResult();
            additionalInformation = "";
            try
            {
                // A zero pointer gives null, and the result is then left as a fresh SatResult with
                // empty information.
                string returnString = Marshal.PtrToStringAnsi(returnPtr);
                if (returnString != null)
                {
                    // The bytes are taken in the system default encoding and then read again as
                    // UTF-8. On platforms whose default is already UTF-8 this does nothing;
                    // elsewhere it changes how non-ASCII characters are read.
                    byte[] strGetBytes = System.Text.Encoding.Default.GetBytes(returnString);

                    var strGetString = System.Text.Encoding.UTF8.GetString(strGetBytes);

                    string[] stringSeparate = strGetString.Split('|');

                    // A reply with no pipe at all is reported as table entry 12.
                    if (stringSeparate.Length == 1)
                    {
                        result.ResultMessage = ReturnMessageTable.ReturnMessage(12, "");
                        return;
                    }

                    // A two-field reply whose first field is "ERRO", in any case, is also reported
                    // as entry 12. Other two-field replies go on and throw an index error when the
                    // message is read, which ends in entry 2.
                    if (stringSeparate.Length == 2)
                    {
                        var t = strGetString.Split('|');
                        if (t[0].ToUpper() == "ERRO")
                        {
                            result.ResultMessage = ReturnMessageTable.ReturnMessage(12, "");
                            return;
                        }
                    }

                    int index = 0;


                    string sessionNumberTempString = stringSeparate[index++];

                    // Each Remove drops a field plus its trailing pipe. This keeps the remainder
                    // aligned with the index into stringSeparate.
                    strGetString = strGetString.Remove(0, sessionNumberTempString.Length + 1);

                    string resultCodeString = stringSeparate[index++];

                    strGetString = strGetString.Remove(0, resultCodeString.Length + 1);

                    if (haveCccc)
                    {
                        string satCodeString = stringSeparate[index++];

                        strGetString = strGetString.Remove(0, satCodeString.Length + 1);
                    }

                    string message = stringSeparate[index++];

                    int strGetStringRemoveValue = message.Length + 1;
                    // The message may be the last field with no trailing pipe, so the removal is
                    // capped at the length that is left.
                    strGetString = strGetString.Length >= strGetStringRemoveValue ? strGetString.Remove(0, strGetStringRemoveValue) : strGetString.Remove(0, strGetString.Length);



                    // These result codes are all mapped to the same table entry 1 rather than kept
                    // as the device sent them.
                    if (resultCodeString == "04000" || resultCodeString == "05000" || resultCodeString == "06000" || resultCodeString == "07000" || resultCodeString == "08000" || resultCodeString == "09000"
                 || resultCodeString == "10000" || resultCodeString == "11000" || resultCodeString == "12000" || resultCodeString == "13000" || resultCodeString == "14000" || resultCodeString == "15000"
                 || resultCodeString == "16000" || resultCodeString == "17000" || resultCodeString == "18000")
                    {
                        result.ResultMessage = ReturnMessageTable.ReturnMessage(1, "");
                    }
                    else
                    {
                        // Any other code must be numeric, or Convert throws and the result becomes
                        // entry 2. A blank or null code string would give 0 instead.
                        result.ResultMessage.Code = Convert.ToInt32(resultCodeString);
                        result.ResultMessage.Message = message;
                    }



                    // The warning pair is read only when at least two fields follow the message,
                    // so one extra field is left in the additional information.
                    if (stringSeparate.Length > index + 1)
                    {
                        //Warning Code
                        string warningCodeString = stringSeparate[index++];

                        strGetString = strGetString.Remove(0, warningCodeString.Length + 1);


                        //Warning Message
                        string warningMessage = stringSeparate[index++];


                        if (strGetString.Length > 0)
                        {
                            // The warning message may end the reply without a trailing pipe, so
                            // the pipe check decides whether one more character is removed.
                            int strGetStringRemoveValue2 = strGetString.Length > warningMessage.Length && strGetString.Substring(warningMessage.Length, 1) == "|" ? warningMessage.Length + 1 : warningMessage.Length;
                            strGetString = strGetString.Remove(0, strGetStringRemoveValue2);
                        }

                        // A blank pair leaves the warning unset. A non-numeric warning code makes
                        // Convert throw, and that error replaces the already parsed result with
                        // entry 2.
                        if (!string.IsNullOrEmpty(warningCodeString.Trim()) || !string.IsNullOrEmpty(warningMessage.Trim()))
                        {
                            if (!string.IsNullOrEmpty(warningCodeString.Trim()))
                                result.WarningMessage.Code = Convert.ToInt32(warningCodeString);
                            result.WarningMessage.Message = warningMessage;
                        }
                    }

                    additionalInformation = strGetString;
                }
            }
            catch (Exception ex)
            {
                result.ResultMessage = ReturnMessageTable.ReturnMessage(2, ex.Message);
            }
        }
    }
}
