/*
 * Implements ISatService by forwarding each call to EpsonSatDriver. The two consult calls, sale
 * submission and last-sale cancellation pass the native response pointer to ReturnTreatment. That
 * method splits the pipe-separated text into a result code and message, an optional warning, and
 * the unparsed tail, which it returns as an out string. The remaining calls hand the raw IntPtr
 * back to the caller. The class holds no instance state; the only per-call difference is the
 * haveCccc flag, which is true for sale submission and cancellation.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Text;
using Draberix.Fiscal.Sat.Application;
using Draberix.Fiscal.Sat.Application.Contracts;
using Draberix.Fiscal.Sat.Application.Enums;

namespace Draberix.Fiscal.Sat.Infrastructure.Epson
{
    public class EpsonSatService : ISatService
    {
        public SatManufacturer SatManufacturer => SatManufacturer.Epson;

        /// <summary>
        /// Exposed through Dll. It must stay identical to the path in the driver's DllImport
        /// attributes.
        /// </summary>
        public const string DllPath = "\\Drivers\\Sat\\Epson\\GERSAT.dll";

        public string Dll => DllPath;
        

        #region Dlls Declarations
        #region Consulta
        /// <summary>
        /// Explicit interface member, so it is visible only through ISatService. It builds a new
        /// empty list on each read.
        /// </summary>
        List<string> ISatService.DependentsDlls => new List<string>();


        public SatResult ConsultSat(int sessionNumber, out string statusInformation)
        {
            var returnPtr = EpsonSatDriver.ConsultarSAT(sessionNumber); 
            // false because consult responses carry no extra field between the code and the
            // message.
            ReturnTreatment(returnPtr, false, out var result, out statusInformation);

            return result;
        }
        public SatResult ConsultOperationalStatus(int sessionNumber, [MarshalAs(UnmanagedType.AnsiBStr)] string activationCode, out string statusInformation)
        {
            var returnPtr = EpsonSatDriver.ConsultarStatusOperacional(sessionNumber, activationCode);
            ReturnTreatment(returnPtr, false, out var result, out statusInformation);

            return result;
        }
        #endregion
        #region Configuracao

        /// <summary>
        /// Returns the native pointer unparsed, so the caller must read and split the response
        /// itself.
        /// </summary>
        public IntPtr ActivateSat(int sessionNumber, int subCommand, [MarshalAs(UnmanagedType.AnsiBStr)] string activationCode, 
                                            [MarshalAs(UnmanagedType.AnsiBStr)] string cnpj, int cUf)
        {
            return EpsonSatDriver.AtivarSAT(sessionNumber, subCommand, activationCode, cnpj, cUf);
        }
        #endregion
        #region Operacao
        public SatResult SubmitSaleData(int sessionNumber, string activationCode, string saleData, out string additionalInformation)
        {
            var returnPtr = EpsonSatDriver.EnviarDadosVenda(sessionNumber, activationCode, saleData);
            // true makes ReturnTreatment skip one more field after the code before it reads the
            // message.
            ReturnTreatment(returnPtr, true, out var result, out additionalInformation);

            return result;
        }

        public SatResult CancelLastSale(int sessionNumber, [MarshalAs(UnmanagedType.AnsiBStr)] string activationCode, 
                                                  [MarshalAs(UnmanagedType.AnsiBStr)] string key, [MarshalAs(UnmanagedType.AnsiBStr)] string cancelData, out string additionalInformation)
        {
            var returnPtr = EpsonSatDriver.CancelarUltimaVenda(sessionNumber, activationCode, key, cancelData);
            ReturnTreatment(returnPtr, true, out var result, out additionalInformation);

            return result;
        }

        public IntPtr AssociateCommercialApplicationSignature(int sessionNumber, [MarshalAs(UnmanagedType.AnsiBStr)] string activationCode,
                                               [MarshalAs(UnmanagedType.AnsiBStr)] string cnpj, [MarshalAs(UnmanagedType.AnsiBStr)] string cnpjSignature)
        {
            return EpsonSatDriver.AssociarAssinatura(sessionNumber, activationCode, cnpj, cnpjSignature);
        }

        public IntPtr BlockHardware(int sessionNumber, [MarshalAs(UnmanagedType.AnsiBStr)] string activationCode)
        {
            return EpsonSatDriver.BloquearSAT(sessionNumber, activationCode);
        }

        public IntPtr UnlockHardware(int sessionNumber, [MarshalAs(UnmanagedType.AnsiBStr)] string activationCode)
        {
            return EpsonSatDriver.DesbloquearSAT(sessionNumber, activationCode);
        }

        #endregion
        #region Outros

        public IntPtr ExtractLogs(int sessionNumber, [MarshalAs(UnmanagedType.AnsiBStr)] string activationCode)
        {
            return EpsonSatDriver.ExtrairLogs(sessionNumber, activationCode);
        }

        public IntPtr UpdateSatSoftware(int sessionNumber, [MarshalAs(UnmanagedType.AnsiBStr)] string activationCode)
        {
            return EpsonSatDriver.AtualizarSoftwareSAT(sessionNumber, activationCode);
        }
        #endregion

        #region ReturnTreatment
        /// <summary>
        /// Worked trace with haveCccc false and the response "7|08000|Msg|0|Warn|extra". The first
        /// field is dropped, the code becomes 08000 and the message Msg. 08000 is in the list, so
        /// table entry 1 is used. The warning gets code 0 and message Warn, and
        /// additionalInformation is "extra".
        /// </summary>
        private void ReturnTreatment( IntPtr returnPtr, bool haveCccc, out SatResult result, out string additionalInformation)
        {
            result = new SatResult();
            // These defaults are what every early return and the null-pointer case leave behind.
            additionalInformation = "";

            try
            {
                // Marshal.PtrToStringAnsi gives null for a zero pointer. In that case the default
                // result and the empty string are returned.
                var strRet = Marshal.PtrToStringAnsi(returnPtr);

                if (strRet != null)
                {
                    // Turns the text back into the default encoding's bytes and decodes them as
                    // UTF-8. Where Encoding.Default is an ANSI code page, this recovers UTF-8 text
                    // that PtrToStringAnsi read as ANSI.
                    var bytes = Encoding.Default.GetBytes(strRet);
                    var dataOut = Encoding.UTF8.GetString(bytes);

                    // lines is only used to find each field's length. dataOut is trimmed from the
                    // front field by field, so the tail keeps its own pipes.
                    var lines = dataOut.Split('|');

                    // Text with no pipe at all maps to table entry 12.
                    if (lines.Length == 1)
                    {
                        result.ResultMessage = ReturnMessageTable.ReturnMessage(12, "");
                        return;
                    }
                    if (lines.Length == 2)
                    {
                        // ToUpper makes the "ERRO" match case-insensitive. Any other two-field
                        // response goes on, and the later field reads throw, so the catch reports
                        // entry 2.
                        if(string.Equals(lines[0].ToUpper(), "ERRO"))
                        {
                            result.ResultMessage = ReturnMessageTable.ReturnMessage(12, "");
                            return;
                        }
                    }

                    int i = 0;
                    // The first field is skipped without being inspected; the +1 also removes its
                    // separator.
                    dataOut = dataOut.Remove(0, lines[i].Length + 1); i++;

                    // Remover CCCC
                    var xCCCC = lines[i];
                    // The second field is kept as the code that decides the result below.
                    dataOut = dataOut.Remove(0, xCCCC.Length + 1); i++;

                    // Remover CCCC em caso de Envio de Executar dados de Venda
                    if (haveCccc)
                    {
                        // Skipped only for responses that carry this extra field.
                        var xCccc = lines[i];
                        dataOut = dataOut.Remove(0, xCccc.Length + 1); i++;
                    }

                    var rMsg = lines[i];
                    int xLengthRMsg = rMsg.Length + 1;

                    // The message may be the last field with no trailing pipe. In that case only
                    // its own length is left, so the whole remainder is removed.
                    dataOut = dataOut.Length >= xLengthRMsg ? dataOut.Remove(0, xLengthRMsg) : dataOut.Remove(0, dataOut.Length);
                    // The listed codes map to table entry 1 and discard rMsg. Any other code is
                    // converted with Convert.ToInt32, so a non-numeric code throws and ends in
                    // entry 2.
                    if (xCCCC == "04000" ||
                        xCCCC == "05000" ||
                        xCCCC == "06000" ||
                        xCCCC == "07000" ||
                        xCCCC == "08000" ||
                        xCCCC == "09000" ||
                        xCCCC == "10000" ||
                        xCCCC == "11000" ||
                        xCCCC == "12000" ||
                        xCCCC == "13000" ||
                        xCCCC == "14000" ||
                        xCCCC == "15000" ||
                        xCCCC == "16000" ||
                        xCCCC == "17000" ||
                        xCCCC == "18000"
                    )
                    {
                        result.ResultMessage = ReturnMessageTable.ReturnMessage(1, "");
                    }
                    else
                    {
                        result.ResultMessage.Code = Convert.ToInt32(xCCCC);
                        result.ResultMessage.Message = rMsg;
                    }
                    // Warning fields are read only if more fields follow the message and some text
                    // is still left.
                    if (lines.Length > (i + 1) && dataOut.Length > 0)
                    {
                        var xMsg = lines[i + 1];
                        dataOut = dataOut.Remove(0, xMsg.Length + 1); i++;

                        var cWarning = lines[i + 1];

                        if (dataOut.Length > 0)
                        {
                            // Removes the warning together with its separator only when a pipe
                            // follows it. If it is the last field, only its own length is removed.
                            int xLengthCWarning = dataOut.Length > cWarning.Length && dataOut.Substring(cWarning.Length, 1) == "|" ? cWarning.Length + 1 : cWarning.Length;
                            dataOut = dataOut.Remove(0, xLengthCWarning);
                        }
                                                
                        // The warning is set when either field is non-blank. A blank code
                        // is left unset; a non-numeric one throws in Convert.ToInt32.
                        if (!string.IsNullOrEmpty(xMsg.Trim()) || !string.IsNullOrEmpty(cWarning.Trim()))
                        {
                            if (!string.IsNullOrEmpty(xMsg.Trim()))
                                result.WarningMessage.Code = Convert.ToInt32(xMsg);
                            result.WarningMessage.Message = cWarning;
                        }
                    }

                    // Whatever follows the parsed fields, unsplit. It is empty when the response
                    // ends at the message or the warning.
                    additionalInformation = dataOut;
                }
            }
            catch (Exception ex)
            {
                // Any exception becomes entry 2 carrying the exception text. additionalInformation
                // stays empty because it is only assigned after every step that can throw.
                result.ResultMessage = ReturnMessageTable.ReturnMessage(2, ex.Message);
            }
        }
        #endregion
        #endregion
    }
}
