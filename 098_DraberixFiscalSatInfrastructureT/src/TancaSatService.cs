/*
 * Implements ISatService for the Tanca device by sending each command to either the Windows or the
 * Linux native driver, chosen by a flag fixed at construction. The consult, sale and cancel
 * commands pass the native reply pointer to ReturnTreatment. ReturnTreatment splits the
 * pipe-separated text into a result code, a message, an optional warning and the remaining tail,
 * and returns the tail as an out string. Activation, signature association, block, unlock, log
 * extraction and software update return the raw pointer unparsed, so callers must read it
 * themselves.
 */
using Draberix.Fiscal.Sat.Application;
using Draberix.Fiscal.Sat.Application.Contracts;
using Draberix.Fiscal.Sat.Application.Enums;
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace Draberix.Fiscal.Sat.Infrastructure.Tanca
{
    public class TancaSatService : ISatService
    {
        /// <summary>
        /// Passing true sends every later call to TancaSatDriverLinux. The flag cannot change after
        /// construction.
        /// </summary>
        public TancaSatService(bool isLinux)
        {
            _isLinux = isLinux;
        }

        /// <summary>
        /// Defaults to the Windows driver.
        /// </summary>
        public TancaSatService()
        {
            _isLinux = false;
        }

        private readonly bool _isLinux;

        public SatManufacturer SatManufacturer
        {
            get { return SatManufacturer.Tanca; }
        }

        public string Dll
        {
            get { return TancaSatService.DllPath; }
        }

        /// <summary>
        /// Builds a new empty list on every read, so callers cannot share state through it.
        /// </summary>
        List<string> ISatService.DependentsDlls
        {
            get { return new List<string> { }; }
        }

        public const string DllPath = @"\Drivers\Sat\Tanca\SAT.dll";
        public const string LinuxDllPath = "libsattanca_pi.so";

        /// <summary>
        /// Replies to this command carry no CCCC field, so ReturnTreatment is told not to skip one.
        /// </summary>
        public SatResult ConsultSat(int sessionNumber, out string statusInformation)
        {
            var ret = _isLinux ? TancaSatDriverLinux.ConsultarSAT(sessionNumber) : TancaSatDriver.ConsultarSAT(sessionNumber);
            ReturnTreatment(ret, false, out var result, out statusInformation);
            return result;
        }

        public SatResult ConsultOperationalStatus(int sessionNumber, [MarshalAs(UnmanagedType.AnsiBStr)] string activationCode, out string statusInformation)
        {
            var ret = _isLinux ? TancaSatDriverLinux.ConsultarStatusOperacional(sessionNumber, activationCode) : TancaSatDriver.ConsultarStatusOperacional(sessionNumber, activationCode);
            ReturnTreatment(ret, false, out var result, out statusInformation);
            return result;
        }

        /// <summary>
        /// Returns the driver pointer as is and does no parsing.
        /// </summary>
        public IntPtr ActivateSat(int sessionNumber, int subCommand, [MarshalAs(UnmanagedType.AnsiBStr)] string activationCode,
                                  [MarshalAs(UnmanagedType.AnsiBStr)] string cnpj, int cUf)
        {
            return _isLinux ? TancaSatDriverLinux.AtivarSAT(sessionNumber, subCommand, activationCode, cnpj, cUf) : TancaSatDriver.AtivarSAT(sessionNumber, subCommand, activationCode, cnpj, cUf);
        }

        /// <summary>
        /// Sale replies carry an extra field after the code, so haveCccc is true. Whatever follows
        /// the message and warning comes back in additionalInformation.
        /// </summary>
        public SatResult SubmitSaleData(int sessionNumber, string activationCode, string saleData, out string additionalInformation)
        {
            var ret = _isLinux ? TancaSatDriverLinux.EnviarDadosVenda(sessionNumber, activationCode, saleData) : TancaSatDriver.EnviarDadosVenda(sessionNumber, activationCode, saleData);
            ReturnTreatment(ret, true, out var result, out additionalInformation);
            return result;
        }

        /// <summary>
        /// Parsed like a sale reply, with the extra field after the code.
        /// </summary>
        public SatResult CancelLastSale(int sessionNumber, [MarshalAs(UnmanagedType.AnsiBStr)] string activationCode,
                                        [MarshalAs(UnmanagedType.AnsiBStr)] string key, [MarshalAs(UnmanagedType.AnsiBStr)] string cancelData, out string additionalInformation)
        {
            var ret = _isLinux ? TancaSatDriverLinux.CancelarUltimaVenda(sessionNumber, activationCode, key, cancelData) : TancaSatDriver.CancelarUltimaVenda(sessionNumber, activationCode, key, cancelData);
            ReturnTreatment(ret, true, out var result, out additionalInformation);
            return result;
        }

        public IntPtr AssociateCommercialApplicationSignature(int sessionNumber, [MarshalAs(UnmanagedType.AnsiBStr)] string activationCode,
                                                              [MarshalAs(UnmanagedType.AnsiBStr)] string cnpj, [MarshalAs(UnmanagedType.AnsiBStr)] string cnpjSignature)
        {
            return _isLinux ? TancaSatDriverLinux.AssociarAssinatura(sessionNumber, activationCode, cnpj, cnpjSignature) : TancaSatDriver.AssociarAssinatura(sessionNumber, activationCode, cnpj, cnpjSignature);
        }

        public IntPtr BlockHardware(int sessionNumber, [MarshalAs(UnmanagedType.AnsiBStr)] string activationCode)
        {
            return _isLinux ? TancaSatDriverLinux.BloquearSAT(sessionNumber, activationCode) : TancaSatDriver.BloquearSAT(sessionNumber, activationCode);
        }

        public IntPtr UnlockHardware(int sessionNumber, [MarshalAs(UnmanagedType.AnsiBStr)] string activationCode)
        {
            return _isLinux ? TancaSatDriverLinux.DesbloquearSAT(sessionNumber, activationCode) : TancaSatDriver.DesbloquearSAT(sessionNumber, activationCode);
        }

        public IntPtr ExtractLogs(int sessionNumber, [MarshalAs(UnmanagedType.AnsiBStr)] string activationCode)
        {
            return _isLinux ? TancaSatDriverLinux.ExtrairLogs(sessionNumber, activationCode) : TancaSatDriver.ExtrairLogs(sessionNumber, activationCode);
        }

        public IntPtr UpdateSatSoftware(int sessionNumber, [MarshalAs(UnmanagedType.AnsiBStr)] string activationCode)
        {
            return _isLinux ? TancaSatDriverLinux.AtualizarSoftwareSAT(sessionNumber, activationCode) : TancaSatDriver.AtualizarSoftwareSAT(sessionNumber, activationCode);
        }

        /// <summary>
        /// Defaults are a new SatResult and an empty string, so a null reply pointer leaves both
        /// untouched. Marshal.PtrToStringAnsi returns null for IntPtr.Zero.
        /// </summary>
        private void ReturnTreatment(IntPtr returnPtr, bool haveCccc, out SatResult result, out string additionalInformation)
        {
            result = new SatResult();
            additionalInformation = "";

            try
            {
                string returnData;
                returnData = Marshal.PtrToStringAnsi(returnPtr);
                if (returnData != null)
                {
                    // Re-encodes with Encoding.Default and decodes the bytes as UTF-8. Where
                    // Default is a single-byte code page, this turns UTF-8 text that was read as
                    // ANSI back into the right characters.
                    byte[] ptrBytes = System.Text.Encoding.Default.GetBytes(returnData);
                    returnData = System.Text.Encoding.UTF8.GetString(ptrBytes);
                    string[] data = returnData.Split('|');
                    // A reply with no '|' at all maps to table entry 12.
                    if (data.Length == 1)
                    {
                        result.ResultMessage = ReturnMessageTable.ReturnMessage(12);
                    }
                    else
                    {
                        if (data.Length == 2 && data[0].ToUpper() == "ERRO")
                        {
                            result.ResultMessage = ReturnMessageTable.ReturnMessage(12);
                        }
                        else
                        {
                            // The fields are read from data, and returnData is trimmed by each
                            // field's length plus its separator. This keeps the tail verbatim even
                            // if it holds '|' itself. A reply shorter than the fields it needs, or
                            // a non-numeric code, throws and lands in the catch.
                            int i = 0;
                            // The first field is skipped and never read.
                            returnData = returnData.Remove(0, data[i].Length + 1);
                            string code = data[i += 1];
                            returnData = returnData.Remove(0, code.Length + 1);
                            if (haveCccc == true)
                            {
                                string cccc = data[i += 1];
                                returnData = returnData.Remove(0, cccc.Length + 1);
                            }
                            string message = data[i += 1];
                            int sizeErase = message.Length + 1;
                            // The message may be the last field with no trailing '|'. For example,
                            // "1|08000|msg" leaves "msg" (length 3) when sizeErase is 4, so
                            // everything left is removed instead.
                            if (returnData.Length >= sizeErase)
                            {
                                returnData = returnData.Remove(0, sizeErase);
                            }
                            else
                            {
                                returnData = returnData.Remove(0, returnData.Length);
                            }
                            // Any of these codes is replaced by table entry 1, and the device's
                            // own message text is dropped.
                            if (code == "04000" || code == "05000" || code == "06000" || code == "07000" || code == "08000" || code == "09000" ||
                                code == "10000" || code == "11000" || code == "12000" || code == "13000" || code == "14000" || code == "15000" ||
                                code == "16000" || code == "17000" || code == "18000")
                            {
                                result.ResultMessage = ReturnMessageTable.ReturnMessage(1);
                            }
                            else
                            {
                                result.ResultMessage.Code = Convert.ToInt32(code);
                                result.ResultMessage.Message = message;
                            }

                            // Worked example with haveCccc true: "1|06000|0000|OK|||xyz" leaves
                            // returnData "||xyz" and i 3 here. The warning code "" and warning
                            // message "" are consumed, leaving "xyz". Both warning fields are
                            // empty, so no warning is set.
                            if (data.Length > (i + 1) && returnData.Length > 0)  // mensagem de alerta
                            {
                                string codeWarning = data[i += 1];
                                returnData = returnData.Remove(0, codeWarning.Length + 1);
                                string messageWarning = data[i += 1];
                                if (returnData.Length > 0)
                                {
                                    // The warning message's separator is removed only when one
                                    // follows it. This way a final field with no '|' after it does
                                    // not cut into the tail.
                                    sizeErase = returnData.Length > messageWarning.Length && returnData.Substring(messageWarning.Length, 1) == "|" ? messageWarning.Length + 1 : messageWarning.Length;
                                    returnData = returnData.Remove(0, sizeErase);
                                }
                                // A warning is recorded when either part is non-blank. The code is
                                // only converted when it is non-blank, so a message alone leaves
                                // the warning code at its default.
                                if (!String.IsNullOrEmpty(codeWarning.Trim()) || !String.IsNullOrEmpty(messageWarning.Trim()))
                                {
                                    if (!String.IsNullOrEmpty(codeWarning.Trim()))
                                        result.WarningMessage.Code = Convert.ToInt32(codeWarning);
                                    result.WarningMessage.Message = messageWarning;
                                }
                            }
                            // The unparsed remainder goes to the caller. For the no-warning case
                            // it still includes any separators that were not consumed.
                            additionalInformation = returnData;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception from indexing, Remove, Substring or Convert becomes table entry 2
                // with the exception text, and any fields already set stay as they are.
                result.ResultMessage = ReturnMessageTable.ReturnMessage(2, ex.Message);
            }
        }
    }
}
