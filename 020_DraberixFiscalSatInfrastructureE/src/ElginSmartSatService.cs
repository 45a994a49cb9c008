/*
 * Implements ISatService for this SAT device by sending each call to the Windows or Linux driver
 * class, as chosen once by the constructor. The consult, sale and cancel methods pass the returned
 * native pointer to ReturnTreatment. ReturnTreatment splits the pipe-delimited reply into a
 * SatResult, with result and warning messages, and returns the leftover tail as extra text. The
 * remaining operations return the raw pointer for the caller to read. Apart from the readonly
 * platform flag, no state is kept between calls.
 */
using Draberix.Fiscal.Sat.Application;
using Draberix.Fiscal.Sat.Application.Contracts;
using Draberix.Fiscal.Sat.Application.Enums;
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Text;

namespace Draberix.Fiscal.Sat.Infrastructure.ElginSmart
{
    public class ElginSmartSatService: ISatService
    {
        /// <summary>
        /// Fixed at construction; the parameterless constructor selects the Windows driver.
        /// </summary>
        private readonly bool _isLinux;

        public const string DllPath = @"\Drivers\Sat\ElginSmart\dllsat.dll";

        public const string LinuxDllPath = @"libsatelgin_pi.so";

        public ElginSmartSatService(bool isLinux)
        {
            _isLinux = isLinux;
        }

        public ElginSmartSatService()
        {
            _isLinux = false;
        }

        public SatManufacturer SatManufacturer
        {
            get => SatManufacturer.ElginSmart;
        }

        public string Dll
        {
            get => DllPath;
        }

        /// <summary>
        /// Builds a new empty list on every read, so no extra native libraries are reported, and
        /// changes a caller makes to it are not kept.
        /// </summary>
        List<string> ISatService.DependentsDlls { get => new List<string>(); }

        public SatResult ConsultSat(int sessionNumber, out string statusInformation)
        {
            IntPtr returnPtr = _isLinux ? ElginSmartSatDriverLinux.ConsultarSAT(sessionNumber) : ElginSmartSatDriver.ConsultarSAT(sessionNumber);
            // false because this reply has no CCCC field after the code.
            ReturnTreatment(returnPtr, false, out var result, out statusInformation);
            return result;
        }

        /// <summary>
        /// MarshalAs on a managed method's parameters does nothing here; the driver declaration
        /// decides how the string is marshalled.
        /// </summary>
        public SatResult ConsultOperationalStatus(int sessionNumber, [MarshalAs(UnmanagedType.LPStr)] string activationCode, out string statusInformation)
        {
            IntPtr returnPtr = _isLinux ? ElginSmartSatDriverLinux.ConsultarStatusOperacional(sessionNumber, activationCode) : ElginSmartSatDriver.ConsultarStatusOperacional(sessionNumber, activationCode);
            ReturnTreatment(returnPtr, false, out var result, out statusInformation);
            return result;
        }

        /// <summary>
        /// Returns the native reply pointer unparsed; the caller must read the string itself.
        /// </summary>
        public IntPtr ActivateSat(int sessionNumber, int subCommand, [MarshalAs(UnmanagedType.LPStr)] string activationCode, [MarshalAs(UnmanagedType.LPStr)] string cnpj, int cUf)
        {
            return _isLinux ? ElginSmartSatDriverLinux.AtivarSAT(sessionNumber, subCommand, activationCode, cnpj, cUf) : ElginSmartSatDriver.AtivarSAT(sessionNumber, subCommand, activationCode, cnpj, cUf);
        }

        public SatResult SubmitSaleData(int sessionNumber, string activationCode, string saleData, out string additionalInformation)
        {
            IntPtr returnPtr = _isLinux ? ElginSmartSatDriverLinux.EnviarDadosVenda(sessionNumber, activationCode, saleData) : ElginSmartSatDriver.EnviarDadosVenda(sessionNumber, activationCode, saleData);
            // true because sale replies carry a CCCC field between the code and the message.
            ReturnTreatment(returnPtr, true, out var result, out additionalInformation);
            return result;
        }

        public SatResult CancelLastSale(int sessionNumber, [MarshalAs(UnmanagedType.LPStr)] string activationCode, [MarshalAs(UnmanagedType.LPStr)] string key, [MarshalAs(UnmanagedType.LPStr)] string cancelData, out string additionalInformation)
        {
            IntPtr returnPtr = _isLinux ? ElginSmartSatDriverLinux.CancelarUltimaVenda(sessionNumber, activationCode, key, cancelData) : ElginSmartSatDriver.CancelarUltimaVenda(sessionNumber, activationCode, key, cancelData);
            ReturnTreatment(returnPtr, true, out var result, out additionalInformation);
            return result;
        }

        public IntPtr AssociateCommercialApplicationSignature(int sessionNumber, [MarshalAs(UnmanagedType.LPStr)] string activationCode, [MarshalAs(UnmanagedType.LPStr)] string cnpj, [MarshalAs(UnmanagedType.LPStr)] string cnpjSignature)
        {
            return _isLinux ? ElginSmartSatDriverLinux.AssociarAssinatura(sessionNumber, activationCode, cnpj, cnpjSignature) : ElginSmartSatDriver.AssociarAssinatura(sessionNumber, activationCode, cnpj, cnpjSignature);
        }

        public IntPtr BlockHardware(int sessionNumber, [MarshalAs(UnmanagedType.LPStr)] string activationCode)
        {
            return _isLinux ? ElginSmartSatDriverLinux.BloquearSAT(sessionNumber, activationCode) : ElginSmartSatDriver.BloquearSAT(sessionNumber, activationCode);
        }

        public IntPtr UnlockHardware(int sessionNumber, [MarshalAs(UnmanagedType.LPStr)] string activationCode)
        {
            return _isLinux ? ElginSmartSatDriverLinux.DesbloquearSAT(sessionNumber, activationCode) : ElginSmartSatDriver.DesbloquearSAT(sessionNumber, activationCode);
        }

        public IntPtr ExtractLogs(int sessionNumber, [MarshalAs(UnmanagedType.LPStr)] string activationCode)
        {
            return _isLinux ? ElginSmartSatDriverLinux.ExtrairLogs(sessionNumber, activationCode) : ElginSmartSatDriver.ExtrairLogs(sessionNumber, activationCode);
        }

        public IntPtr UpdateSatSoftware(int sessionNumber, [MarshalAs(UnmanagedType.LPStr)] string activationCode)
        {
            return _isLinux ? ElginSmartSatDriverLinux.AtualizarSoftwareSAT(sessionNumber, activationCode) : ElginSmartSatDriver.AtualizarSoftwareSAT(sessionNumber, activationCode);
        }

        /// <summary>
        /// Parses the reply as session|code|[cccc|]message|warnCode|warnMessage|rest. It removes
        /// each field and its pipe from returnStrUTF8 while indexing the split array in parallel.
        /// As a result, the tail stays intact even when it contains pipes.
        /// </summary>
        private void ReturnTreatment(IntPtr returnPtr, bool haveCccc, out SatResult result, out string additionalInformation)
        {
            result = new SatResult();
            additionalInformation = "";
            try
            {
                // A zero pointer gives null, which leaves the default SatResult and an empty
                // additionalInformation.
                var returnStr = Marshal.PtrToStringAnsi(returnPtr);
                if (returnStr != null)
                {
                    // Re-decodes, as UTF-8, the bytes that Encoding.Default produces for the
                    // string.
                    var bytes = Encoding.Default.GetBytes(returnStr);
                    String returnStrUTF8 = Encoding.UTF8.GetString(bytes);
                    var returnStrBroken = returnStrUTF8.Split('|');
                    // A reply with no pipe at all is reported as table entry 12.
                    if (returnStrBroken.Length == 1)
                    {
                        result.ResultMessage = ReturnMessageTable.ReturnMessage(12, "");
                        return;
                    }
                    else if (returnStrBroken.Length == 2)
                    {
                        // A two-field reply whose first field is "ERRO" in any case also maps to
                        // 12. Any other two-field reply goes on below, where reading index 2
                        // throws and the catch reports entry 2.
                        if (returnStrBroken[0].ToUpper() == "ERRO")
                        {
                            result.ResultMessage = ReturnMessageTable.ReturnMessage(12, "");
                            return;
                        }
                    }
                    // Example: "123|06000|0000|Emitido|||XML" with haveCccc gives code 06000, cccc
                    // 0000 and message Emitido. That leaves "||XML", and the warning step below
                    // reduces it to "XML".
                    var position = 0;
                    returnStrUTF8 = returnStrUTF8.Remove(0, returnStrBroken[position].Length + 1);
                    var code = returnStrBroken[++position];
                    returnStrUTF8 = returnStrUTF8.Remove(0, code.Length + 1);
                    if (haveCccc)
                    {
                        var cccc = returnStrBroken[++position];
                        returnStrUTF8 = returnStrUTF8.Remove(0, cccc.Length + 1);
                    }
                    var message = returnStrBroken[++position];
                    int length = message.Length + 1;
                    // The message may be the last field with no pipe after it, as in
                    // "123|08000|Ok". In that case the remaining text is cleared instead of
                    // overrunning it.
                    returnStrUTF8 = returnStrUTF8.Length >= length ?
                        returnStrUTF8.Remove(0, length) :
                        returnStrUTF8.Remove(0, returnStrUTF8.Length);

                    // These fifteen codes, 04000 to 18000 in steps of 1000, are replaced by table
                    // entry 1 with empty text. Any other code keeps the native number and message.
                    if (code == "04000" ||
                        code == "05000" ||
                        code == "06000" ||
                        code == "07000" ||
                        code == "08000" ||
                        code == "09000" ||
                        code == "10000" ||
                        code == "11000" ||
                        code == "12000" ||
                        code == "13000" ||
                        code == "14000" ||
                        code == "15000" ||
                        code == "16000" ||
                        code == "17000" ||
                        code == "18000")
                        result.ResultMessage = ReturnMessageTable.ReturnMessage(1, "");
                    else
                    {
                        // A non-numeric code makes Convert.ToInt32 throw, and the catch turns that
                        // into entry 2.
                        result.ResultMessage.Code = Convert.ToInt32(code);
                        result.ResultMessage.Message = message;
                    }

                    // The warning pair is read only when the split has more fields and unparsed
                    // text remains.
                    if (returnStrBroken.Length > position + 1 && returnStrUTF8.Length > 0)
                    {
                        var codeWarn = returnStrBroken[++position];
                        returnStrUTF8 = returnStrUTF8.Remove(0, codeWarn.Length + 1);
                        var messageWarn = returnStrBroken[++position];
                        if (returnStrUTF8.Length > 0)
                        {
                            // The warning message may end the reply or be followed by a pipe; the
                            // pipe is removed only if it is present.
                            int posWarn = returnStrUTF8.Length > messageWarn.Length && returnStrUTF8[messageWarn.Length] == '|' ?
                                          messageWarn.Length + 1 :
                                          messageWarn.Length;
                            returnStrUTF8 = returnStrUTF8.Remove(0, posWarn);
                        }
                        // A warning is recorded only if its code or text is non-blank, and the
                        // code is parsed only when it is non-blank.
                        if (!String.IsNullOrEmpty(codeWarn.Trim()) || !String.IsNullOrEmpty(messageWarn.Trim()))
                        {
                            if (!String.IsNullOrEmpty(codeWarn.Trim()))
                                result.WarningMessage.Code = Convert.ToInt32(codeWarn);
                            result.WarningMessage.Message = messageWarn;
                        }
                    }
                    // Whatever follows the parsed fields, pipes included, is returned unchanged.
                    additionalInformation = returnStrUTF8;
                }
            }
            catch(Exception ex)
            {
                // additionalInformation stays empty, because it is assigned only on success. A
                // WarningMessage already set before the exception is kept.
                result.ResultMessage = ReturnMessageTable.ReturnMessage(2, ex.Message);
            }
        }
    }
}
