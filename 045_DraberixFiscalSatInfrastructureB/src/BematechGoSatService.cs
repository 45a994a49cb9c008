/*
 * Implements ISatService for one SAT device by forwarding each call to the extern functions in
 * BematechGoSatDriver. Sale submission, cancellation and the two status queries turn the returned
 * pointer into a SatResult through ReturnTreatment. That method splits the pipe-delimited response
 * into a result code and message, an optional warning, and a trailing payload returned through an
 * out parameter. Activation, signature association, blocking, unlocking, log extraction and
 * software update return the raw pointer for the caller to read.
 */
using Draberix.Fiscal.Sat.Application;
using Draberix.Fiscal.Sat.Application.Contracts;
using Draberix.Fiscal.Sat.Application.Enums;
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Text;

namespace Draberix.Fiscal.Sat.Infrastructure.BematechGo
{
    public class BematechGoSatService : ISatService
    {
        public const string DllPath = @"\Drivers\Sat\BematechGo\BemaSAT32.dll";

        public string Dll => DllPath;
        /// <summary>
        /// A new empty list is built on every read, so this library reports no companion libraries.
        /// </summary>
        public List<string> DependentsDlls => new List<string>();

        public SatManufacturer SatManufacturer => SatManufacturer.Bematech;

        /// <summary>
        /// Pass-through: the response pointer is handed back unparsed.
        /// </summary>
        public IntPtr ActivateSat(int sessionNumber, int subCommand, [MarshalAs(UnmanagedType.AnsiBStr)] string activationCode, [MarshalAs(UnmanagedType.AnsiBStr)] string cnpj, int cUf)
        {
           return BematechGoSatDriver.AtivarSAT(sessionNumber, subCommand, activationCode, cnpj, cUf);
        }

        public IntPtr AssociateCommercialApplicationSignature(int sessionNumber, [MarshalAs(UnmanagedType.AnsiBStr)] string activationCode, [MarshalAs(UnmanagedType.AnsiBStr)] string cnpj, [MarshalAs(UnmanagedType.AnsiBStr)] string cnpjSignature)
        {
            return BematechGoSatDriver.AssociarAssinatura(sessionNumber, activationCode, cnpj, cnpjSignature);
        }

        public IntPtr BlockHardware(int sessionNumber, [MarshalAs(UnmanagedType.AnsiBStr)] string activationCode)
        {
            return BematechGoSatDriver.BloquearSAT(sessionNumber, activationCode);
        }

        public SatResult CancelLastSale(int sessionNumber, [MarshalAs(UnmanagedType.AnsiBStr)] string activationCode, [MarshalAs(UnmanagedType.AnsiBStr)] string key, [MarshalAs(UnmanagedType.AnsiBStr)] string cancelData, out string additionalInformation)
        {
            IntPtr retPtr = BematechGoSatDriver.CancelarUltimaVenda(sessionNumber, activationCode, key, cancelData);
            // true tells ReturnTreatment that the response carries an extra field between the code
            // and the message, and that field is skipped.
            ReturnTreatment(retPtr, true, out SatResult satResult, out additionalInformation);
            return satResult;
        }

        public SatResult ConsultOperationalStatus(int sessionNumber, [MarshalAs(UnmanagedType.AnsiBStr)] string activationCode, out string statusInformation)
        {
            IntPtr retPtr = BematechGoSatDriver.ConsultarStatusOperacional(sessionNumber, activationCode);
            ReturnTreatment(retPtr, false, out SatResult satResult, out statusInformation);
            return satResult;
        }

        public SatResult ConsultSat(int sessionNumber, out string statusInformation)
        {
            IntPtr retPtr = BematechGoSatDriver.ConsultarSAT(sessionNumber);
            ReturnTreatment(retPtr, false, out SatResult satResult, out statusInformation);
            return satResult;
        }

        public IntPtr ExtractLogs(int sessionNumber, [MarshalAs(UnmanagedType.AnsiBStr)] string activationCode)
        {
            return BematechGoSatDriver.ExtrairLogs(sessionNumber, activationCode);
        }

        public SatResult SubmitSaleData(int sessionNumber, string activationCode, string saleData, out string additionalInformation)
        {
            IntPtr retPtr = BematechGoSatDriver.EnviarDadosVenda(sessionNumber, activationCode, saleData);
            ReturnTreatment(retPtr, true, out SatResult satResult, out additionalInformation);
            return satResult;
        }

        public IntPtr UnlockHardware(int sessionNumber, [MarshalAs(UnmanagedType.AnsiBStr)] string activationCode)
        {
            return BematechGoSatDriver.DesbloquearSAT(sessionNumber, activationCode);
        }

        public IntPtr UpdateSatSoftware(int sessionNumber, [MarshalAs(UnmanagedType.AnsiBStr)] string activationCode)
        {
            return BematechGoSatDriver.AtualizarSoftwareSAT(sessionNumber, activationCode);
        }


        /// <summary>
        /// Parses a response of the form
        /// session|code|[cccc|]message|warningCode|warningMessage|rest. strArr holds the split
        /// fields, while ret is a copy trimmed from the front by each field's length plus its
        /// separator, so the rest keeps any pipes it contains. Too few fields or a non-numeric code
        /// throw and end in the catch.
        /// </summary>
        private void ReturnTreatment(IntPtr returnPtr, bool haveCccc, out SatResult result, out string additionalInformation)
        {
            result = new SatResult();
            // If the pointer yields a null string, nothing below runs, so the caller gets a
            // default SatResult and an empty string.
            additionalInformation = "";

            try
            {
                string retStr = Marshal.PtrToStringAnsi(returnPtr);
                if (retStr != null)
                {
                    byte[] retByte = Encoding.Default.GetBytes(retStr);
                    // The ANSI-decoded text is turned back into bytes with the default encoding
                    // and then read as UTF-8.
                    string ret = Encoding.UTF8.GetString(retByte);

                    string[] strArr = ret.Split('|');

                    // A response with no separator, or exactly two fields starting with ERRO in
                    // any letter case, maps to table entry 12, and nothing more is read.
                    if (strArr.Length == 1)
                    {
                        result.ResultMessage = ReturnMessageTable.ReturnMessage(12);
                        return;
                    }
                    else if (strArr.Length == 2 && strArr[0].ToUpper() == "ERRO")
                    {
                        result.ResultMessage = ReturnMessageTable.ReturnMessage(12);
                        return;
                    }

                    int i = 0;

                    ret = ret.Remove(0, (strArr[i]).Length + 1);

                    string code = strArr[++i];
                    ret = ret.Remove(0, code.Length + 1);

                    if (haveCccc)
                    {
                        string cc = strArr[++i];
                        ret = ret.Remove(0, cc.Length + 1);
                    }

                    string message = strArr[++i];
                    int rfoI = message.Length + 1;

                    // When the message is the last field it has no trailing separator, so ret is
                    // emptied instead of being trimmed past its end.
                    ret = ret.Length >= rfoI ? ret.Remove(0, rfoI) : ret.Remove(0, ret.Length);

                    // For any of these fifteen codes, table entry 1 replaces the device's code and
                    // message. Every other code is stored as an integer together with the device's
                    // message text.
                    if (code == "04000" || code == "05000" || code == "06000" || code == "07000"
                        || code == "08000" || code == "09000" || code == "10000" || code == "11000"
                        || code == "12000" || code == "13000" || code == "14000" || code == "15000"
                        || code == "16000" || code == "17000" || code == "18000")
                    {
                        result.ResultMessage = ReturnMessageTable.ReturnMessage(1);
                    }
                    else
                    {
                        result.ResultMessage.Code = Convert.ToInt32(code);
                        result.ResultMessage.Message = message;
                    }

                    // Worked example with haveCccc true: "1|06000|0000|Msg|W|WM|extra" leaves ret
                    // as "W|WM|extra" after the message. The warning is W with text WM, the
                    // separator after WM is removed, and additionalInformation becomes "extra".
                    if (strArr.Length > i + 1 && ret.Length > 0)
                    {
                        string warningCode = strArr[++i];
                        ret = ret.Remove(0, (warningCode).Length + 1);

                        string warningMessage = strArr[++i];
                        if (ret.Length > 0)
                        {
                            // The separator after the warning text is removed only if one follows;
                            // otherwise the text ends the response and ret becomes empty.
                            int rfoW = ret.Length > warningMessage.Length && ret.Substring(warningMessage.Length, 1) == "|" ? warningMessage.Length + 1 : warningMessage.Length;
                            ret = ret.Remove(0, rfoW);
                        }

                        // A warning is recorded only if its code or text is non-blank. The code is
                        // converted only when it is non-blank, so a warning can carry text with no
                        // code.
                        if (!String.IsNullOrEmpty(warningCode.Trim()) || !String.IsNullOrEmpty(warningMessage.Trim()))
                        {
                            if (!String.IsNullOrEmpty(warningCode.Trim()))
                                result.WarningMessage.Code = Convert.ToInt32(warningCode);
                            result.WarningMessage.Message = warningMessage;
                        }
                    }

                    additionalInformation = ret;
                }
            }
            catch (Exception ex)
            {
                // Any exception yields table entry 2 carrying the exception text.
                // additionalInformation stays empty because it is set only at the end.
                result.ResultMessage = ReturnMessageTable.ReturnMessage(2, ex.Message);
            }
        }
    }
}
