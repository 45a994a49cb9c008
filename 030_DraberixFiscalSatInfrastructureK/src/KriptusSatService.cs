/*
 * Adapts the Kriptus native library to ISatService, forwarding each call to the Windows or Linux
 * binding chosen by a flag fixed at construction. Query, sale and cancel calls pass the returned
 * pointer through ReturnTreatment. ReturnTreatment reads the native string, splits its
 * pipe-separated fields, and fills a SatResult plus the leftover text. The remaining calls hand
 * back the raw pointer unparsed. Parsing failures inside ReturnTreatment are caught and folded
 * into the result message rather than thrown.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Text;
using Draberix.Fiscal.Sat.Application;
using Draberix.Fiscal.Sat.Application.Contracts;
using Draberix.Fiscal.Sat.Application.Enums;

namespace Draberix.Fiscal.Sat.Infrastructure.Kriptus
{
    public class KriptusSatService : ISatService
    {
        /// <summary>
        /// Set once by a constructor and read on every call to choose between KriptusSatDriverLinux
        /// and KriptusSatDriver.
        /// </summary>
        private readonly bool _isLinux;
        /// <summary>
        /// These hold the same library names as the DllImport attributes, which repeat the
        /// literals, so renaming a library means editing both places.
        /// </summary>
        public const string LinuxDllPath = "libsatkriptus_pi.so";
        public const string DllPath = "\\Drivers\\Sat\\Kriptus\\sat.dll";
        public KriptusSatService(bool isLunix)
        {
            _isLinux = isLunix;
        }
        /// <summary>
        /// Defaults to the Windows bindings.
        /// </summary>
        public KriptusSatService()
        {
            _isLinux = false;
        }
        public SatManufacturer SatManufacturer
        {
            get
            {
                return SatManufacturer.Kriptus;
            }
        }
        /// <summary>
        /// Returns the Windows path whatever _isLinux holds.
        /// </summary>
        public string Dll
        {
            get { return DllPath; }
        }

        /// <summary>
        /// Builds a new list on each read, so callers can change it freely. The paths are the
        /// Windows ones.
        /// </summary>
        List<string> ISatService.DependentsDlls
        {
            get
            {
                return new List<string>() { "\\Drivers\\Sat\\Kriptus\\libusb0.sys", "\\Drivers\\Sat\\Kriptus\\libusb0_x86.dll" };
            }
        }

        public SatResult ConsultSat(int sessionNumber, out string statusInformation)
        {
            IntPtr returnPtr = _isLinux ? KriptusSatDriverLinux.ConsultarSAT(sessionNumber) : KriptusSatDriver.ConsultarSAT(sessionNumber);

            SatResult result;
            // false: this response has no second code field after the first, so the message
            // follows the first code directly.
            this.ReturnTreatment(returnPtr, false, out result, out statusInformation);
            return result;
        }
        /// <summary>
        /// MarshalAs on a managed method's parameters has no effect; marshaling happens only at the
        /// driver declarations.
        /// </summary>
        public SatResult ConsultOperationalStatus(int sessionNumber, [MarshalAs(UnmanagedType.AnsiBStr)] string activationCode, out string statusInformation)
        {
            IntPtr returnPtr = _isLinux ? KriptusSatDriverLinux.ConsultarStatusOperacional(sessionNumber, activationCode) : KriptusSatDriver.ConsultarStatusOperacional(sessionNumber, activationCode);

            SatResult result;
            this.ReturnTreatment(returnPtr, false, out result, out statusInformation);
            return result;
        }
        /// <summary>
        /// Returns the native pointer unparsed, so the caller has to read the response string,
        /// unlike the methods that go through ReturnTreatment.
        /// </summary>
        public IntPtr ActivateSat(int sessionNumber, int subCommand, [MarshalAs(UnmanagedType.AnsiBStr)] string activationCode, [MarshalAs(UnmanagedType.AnsiBStr)] string cnpj, int cUf)
        {
            return _isLinux ? KriptusSatDriverLinux.AtivarSAT(sessionNumber, subCommand, activationCode, cnpj, cUf) : KriptusSatDriver.AtivarSAT(sessionNumber, subCommand, activationCode, cnpj, cUf);
        }
        public SatResult SubmitSaleData(int sessionNumber, string activationCode, string saleData, out string additionalInformation)
        {
            IntPtr returnPtr = _isLinux ? KriptusSatDriverLinux.EnviarDadosVenda(sessionNumber, activationCode, saleData) : KriptusSatDriver.EnviarDadosVenda(sessionNumber, activationCode, saleData);

            SatResult result;
            // true: the sale response carries a second code field after the first, which
            // ReturnTreatment skips.
            this.ReturnTreatment(returnPtr, true, out result, out additionalInformation);
            return result;
        }
        public SatResult CancelLastSale(int sessionNumber, [MarshalAs(UnmanagedType.AnsiBStr)] string activationCode, [MarshalAs(UnmanagedType.AnsiBStr)] string key, [MarshalAs(UnmanagedType.AnsiBStr)] string cancelData, out string additionalInformation)
        {
            IntPtr returnPtr = _isLinux ? KriptusSatDriverLinux.CancelarUltimaVenda(sessionNumber, activationCode, key, cancelData) : KriptusSatDriver.CancelarUltimaVenda(sessionNumber, activationCode, key, cancelData);

            SatResult result;
            // Parsed with the extra code field, the same as a sale.
            this.ReturnTreatment(returnPtr, true, out result, out additionalInformation);
            return result;
        }
        public IntPtr AssociateCommercialApplicationSignature(int sessionNumber, [MarshalAs(UnmanagedType.AnsiBStr)] string activationCode, [MarshalAs(UnmanagedType.AnsiBStr)] string cnpj, [MarshalAs(UnmanagedType.AnsiBStr)] string cnpjSignature)
        {
            return _isLinux ? KriptusSatDriverLinux.AssociarAssinatura(sessionNumber, activationCode, cnpj, cnpjSignature) : KriptusSatDriver.AssociarAssinatura(sessionNumber, activationCode, cnpj, cnpjSignature);
        }
        public IntPtr BlockHardware(int sessionNumber, [MarshalAs(UnmanagedType.AnsiBStr)] string activationCode)
        {
            return _isLinux ? KriptusSatDriverLinux.BloquearSAT(sessionNumber, activationCode) : KriptusSatDriver.BloquearSAT(sessionNumber, activationCode);
        }
        public IntPtr UnlockHardware(int sessionNumber, [MarshalAs(UnmanagedType.AnsiBStr)] string activationCode)
        {
            return _isLinux ? KriptusSatDriverLinux.DesbloquearSAT(sessionNumber, activationCode) : KriptusSatDriver.DesbloquearSAT(sessionNumber, activationCode);
        }
        public IntPtr ExtractLogs(int sessionNumber, [MarshalAs(UnmanagedType.AnsiBStr)] string activationCode)
        {
            return _isLinux ? KriptusSatDriverLinux.ExtrairLogs(sessionNumber, activationCode) : KriptusSatDriver.ExtrairLogs(sessionNumber, activationCode);
        }
        public IntPtr UpdateSatSoftware(int sessionNumber, [MarshalAs(UnmanagedType.AnsiBStr)] string activationCode)
        {
            return _isLinux ? KriptusSatDriverLinux.AtualizarSoftwareSAT(sessionNumber, activationCode) : KriptusSatDriver.AtualizarSoftwareSAT(sessionNumber, activationCode);
        }

        /// <summary>
        /// Reads the pointer as an ANSI string and consumes fields from the front: session field,
        /// first code, the second code when haveCccc is set, the message, then an optional warning
        /// code and warning message. The text after these becomes additionalInformation. Example
        /// with haveCccc false: "5|08000|Msg|1|Aviso|rest" gives table entry 1, warning code 1 with
        /// message "Aviso", and additionalInformation "rest".
        /// </summary>
        private void ReturnTreatment(IntPtr returnPtr, bool haveCccc, out SatResult result, out string additionalInformation)
        {
            result = new SatResult();
            additionalInformation = "";
            try
            {
                // A null pointer yields null, which skips all parsing and leaves a new SatResult
                // and an empty additionalInformation.
                string returnString = Marshal.PtrToStringAnsi(returnPtr);
                if (returnString != null)
                {
                    // Turns the text back into bytes with Encoding.Default and decodes those bytes
                    // as UTF-8, so UTF-8 output read through the ANSI conversion is reinterpreted.
                    byte[] unicodeBytes = Encoding.Default.GetBytes(returnString);
                    string returnStringUTF8 = Encoding.UTF8.GetString(unicodeBytes);

                    //Retiro a parte inicial da String - Numero de Sessão, funcao, ...
                    string[] returnSplitted1;
                    returnSplitted1 = returnStringUTF8.Split(new[] { '|' });
                    // A response with no pipe, or with two fields where the first is ERRO in any
                    // case, maps to table entry 12. Any other two-field response goes on, fails at
                    // the message index, and ends in entry 2.
                    if (returnSplitted1.Length == 1)
                    {
                        result.ResultMessage = ReturnMessageTable.ReturnMessage(12, "");
                        return;
                    }
                    else if (returnSplitted1.Length == 2)
                    {
                        if (returnSplitted1[0].ToUpper() == "ERRO")
                        {
                            result.ResultMessage = ReturnMessageTable.ReturnMessage(12, "");
                            return;
                        }
                    }

                    int arrayPosition = 0;
                    // Each field is removed from the front together with its trailing pipe, which
                    // keeps returnStringUTF8 aligned with the next array index.
                    returnStringUTF8 = returnStringUTF8.Remove(0, returnSplitted1[arrayPosition].Length + 1);

                    //Retiro a parte inicial da String - CCCC
                    string cccc = returnSplitted1[++arrayPosition];
                    returnStringUTF8 = returnStringUTF8.Remove(0, cccc.Length + 1);
                    if (haveCccc)
                    {
                        //Retiro a parte inicial da String - CCCC
                        string movimentoCCCC = returnSplitted1[++arrayPosition];
                        returnStringUTF8 = returnStringUTF8.Remove(0, movimentoCCCC.Length + 1);
                    }


                    //Retiro a parte inicial da String - Mensagem de Retorno
                    string codeString = returnSplitted1[++arrayPosition];
                    int substractLength = codeString.Length + 1;
                    // When the message is the last field there is no pipe after it, so the text is
                    // cleared instead of removing one character too many.
                    returnStringUTF8 = returnStringUTF8.Length >= substractLength ? returnStringUTF8.Remove(0, substractLength) : returnStringUTF8.Remove(0, returnStringUTF8.Length);

                    // These fifteen codes all map to table entry 1. Any other code is parsed as an
                    // integer and kept with the native message, and a non-numeric code throws into
                    // the catch.
                    if (cccc == "04000" || cccc == "05000" || cccc == "06000" || cccc == "07000" || cccc == "08000" || cccc == "09000" || cccc == "10000" || cccc == "11000" || cccc == "12000" || cccc == "13000" || cccc == "14000" || cccc == "15000" || cccc == "16000" || cccc == "17000" || cccc == "18000")
                    {
                        result.ResultMessage = ReturnMessageTable.ReturnMessage(1, "");
                    }
                    else
                    {
                        result.ResultMessage.Code = Convert.ToInt32(cccc);
                        result.ResultMessage.Message = codeString;
                    }



                    // The warning pair is read only when another field exists and text remains. If
                    // just the warning code is present, the next index throws and the result
                    // becomes entry 2.
                    if (returnSplitted1.Length > (arrayPosition + 1) && returnStringUTF8.Length > 0)
                    {
                        //Retiro a parte inicial da String - Código de Aviso
                        string warningCode = returnSplitted1[++arrayPosition];
                        returnStringUTF8 = returnStringUTF8.Remove(0, warningCode.Length + 1);

                        //Retiro a parte inicial da String - Mensagem de Aviso
                        string warningString = returnSplitted1[++arrayPosition];

                        if (returnStringUTF8.Length > 0)
                        {

                            // The warning message is removed together with its following pipe,
                            // unless it is the last field and no pipe follows it.
                            int takeStringWarningLength = ((returnStringUTF8.Length > warningString.Length) ? warningString.Length + 1 : warningString.Length);
                            returnStringUTF8 = returnStringUTF8.Remove(0, takeStringWarningLength);
                        }

                        // The warning is set only when either field has content, and then a non-blank
                        // code must parse as an integer.
                        if (!string.IsNullOrEmpty(warningCode.Trim()) || !string.IsNullOrEmpty(warningString.Trim()))
                        {
                            if (!string.IsNullOrEmpty(warningCode.Trim()))
                                result.WarningMessage.Code = Convert.ToInt32(warningCode);
                            result.WarningMessage.Message = warningString;
                        }

                    }

                    // What remains may still contain pipes, since it covers every field after the
                    // warning.
                    additionalInformation = returnStringUTF8;

                }
            }
            catch (Exception e)
            {
                // Any exception, including a bad index or number format, replaces the result
                // message with table entry 2 carrying the exception text. additionalInformation
                // stays empty.
                result.ResultMessage = ReturnMessageTable.ReturnMessage(2, e.Message);
            }
        }
    }
}
