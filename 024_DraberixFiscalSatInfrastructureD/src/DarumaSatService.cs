/*
 * Exposes the SAT device behind ISatService by sending each call to either the Windows binding
 * (DarumaSatDriver) or the Linux binding (DarumaSatDriverLinux), chosen once by the constructor
 * flag. Query, sale and cancel calls pass the library's returned ANSI pointer to ReturnTreatment,
 * which splits the pipe-delimited reply into a SatResult and an out string of leftover text.
 * Activation, signature, lock, unlock, log and update calls return the raw pointer unparsed, so
 * callers must read that memory themselves.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Text;
using Draberix.Fiscal.Sat.Application;
using Draberix.Fiscal.Sat.Application.Contracts;
using Draberix.Fiscal.Sat.Application.Enums;

namespace Draberix.Fiscal.Sat.Infrastructure.Daruma
{
    public class DarumaSatService : ISatService
    {
        /// <summary>
        /// Same text as the path in DarumaSatDriver's DllImport attributes; the attributes don't
        /// read this constant, so the two must be edited together.
        /// </summary>
        public const string DllPath = "\\Drivers\\Sat\\Daruma\\dllsat.dll";

        /// <summary>
        /// Same text as the library name in DarumaSatDriverLinux's DllImport attributes, kept in
        /// step by hand like DllPath.
        /// </summary>
        public const string LinuxDllPath = "libsatdaruma_pi.so";

        /// <summary>
        /// Set only in the constructors and read by every device call to pick the native binding.
        /// </summary>
        private readonly bool _isLinux;

        public DarumaSatService(bool isLinux) : base()
        {
            _isLinux = isLinux;
        }

        /// <summary>
        /// Parameterless form always selects the Windows binding.
        /// </summary>
        public DarumaSatService() : base()
        {
            _isLinux = false;
        }

        public SatManufacturer SatManufacturer
        {
            get { return SatManufacturer.Daruma; }
        }

        public string Dll
        {
            get { return DllPath; }
        }

        /// <summary>
        /// Builds a new empty list on each read; this implementation reports no extra libraries.
        /// </summary>
        List<string> ISatService.DependentsDlls => new List<string>();

        public SatResult ConsultSat(int sessionNumber, out string statusInformation)
        {
            SatResult result;
            IntPtr retorno;

            retorno = _isLinux ?
                DarumaSatDriverLinux.ConsultarSAT(sessionNumber) :
                DarumaSatDriver.ConsultarSAT(sessionNumber);

            // false because this reply carries no CCCC field after the EEEEE code.
            ReturnTreatment(retorno, false, out result, out statusInformation);

            return result;

        }

        public SatResult ConsultOperationalStatus(
            int sessionNumber,
            [MarshalAs(UnmanagedType.AnsiBStr)] string activationCode,
            out string statusInformation)
        {
            SatResult result;
            IntPtr retorno;

            retorno = _isLinux ?
               DarumaSatDriverLinux.ConsultarStatusOperacional(
                    sessionNumber, activationCode) :
               DarumaSatDriver.ConsultarStatusOperacional(
                    sessionNumber, activationCode);

            ReturnTreatment(retorno, false, out result, out statusInformation);

            return result;
        }

        /// <summary>
        /// The pointer is returned as is; no reply parsing happens here.
        /// </summary>
        public IntPtr ActivateSat(int sessionNumber, int subCommand,
            [MarshalAs(UnmanagedType.AnsiBStr)] string activationCode,
            [MarshalAs(UnmanagedType.AnsiBStr)] string cnpj, int cUf)
        {

            return _isLinux ?
                DarumaSatDriverLinux.AtivarSAT(
                    sessionNumber, subCommand, activationCode, cnpj, cUf) :
                DarumaSatDriver.AtivarSAT(
                    sessionNumber, subCommand, activationCode, cnpj, cUf);
        }

        public SatResult SubmitSaleData(int sessionNumber, string activationCode,
            string saleData, out string additionalInformation)
        {
            SatResult result;
            IntPtr retorno;

            retorno = _isLinux ?
                DarumaSatDriverLinux.EnviarDadosVenda(
                    sessionNumber, activationCode, saleData) :
                DarumaSatDriver.EnviarDadosVenda(
                    sessionNumber, activationCode, saleData);

            // true because the sale reply has a CCCC field after the EEEEE code, which
            // ReturnTreatment skips before reading the message.
            ReturnTreatment(retorno, true, out result, out additionalInformation);

            return result;
        }

        public SatResult CancelLastSale(int sessionNumber, string activationCode,
            string key, string cancelData, out string additionalInformation)
        {
            SatResult result;
            IntPtr retorno;

            retorno = _isLinux ?
                DarumaSatDriverLinux.CancelarUltimaVenda(
                    sessionNumber, activationCode, key, cancelData) :
                DarumaSatDriver.CancelarUltimaVenda(
                    sessionNumber, activationCode, key, cancelData);

            // Parsed with the same CCCC layout as SubmitSaleData.
            ReturnTreatment(retorno, true, out result, out additionalInformation);

            return result;
        }

        /// <summary>
        /// Like ActivateSat, this and the calls below return the library's raw reply pointer
        /// without going through ReturnTreatment.
        /// </summary>
        public IntPtr AssociateCommercialApplicationSignature(int sessionNumber,
            [MarshalAs(UnmanagedType.AnsiBStr)] string activationCode,
            [MarshalAs(UnmanagedType.AnsiBStr)] string cnpj,
            [MarshalAs(UnmanagedType.AnsiBStr)] string cnpjSignature)
        {

            return _isLinux ?
                DarumaSatDriverLinux.AssociarAssinatura(sessionNumber, activationCode, cnpj, cnpjSignature) :
                DarumaSatDriver.AssociarAssinatura(sessionNumber, activationCode, cnpj, cnpjSignature);
        }

        public IntPtr BlockHardware(int sessionNumber,
            [MarshalAs(UnmanagedType.AnsiBStr)] string activationCode)
        {

            return _isLinux ?
                DarumaSatDriverLinux.BloquearSAT(sessionNumber, activationCode) :
                DarumaSatDriver.BloquearSAT(sessionNumber, activationCode);
        }

        public IntPtr UnlockHardware(int sessionNumber,
            [MarshalAs(UnmanagedType.AnsiBStr)] string activationCode)
        {

            return _isLinux ?
                DarumaSatDriverLinux.DesbloquearSAT(sessionNumber, activationCode) :
                DarumaSatDriver.DesbloquearSAT(sessionNumber, activationCode);
        }

        public IntPtr ExtractLogs(int sessionNumber,
            [MarshalAs(UnmanagedType.AnsiBStr)] string activationCode)
        {

            return _isLinux ?
                DarumaSatDriverLinux.ExtrairLogs(sessionNumber, activationCode) :
                DarumaSatDriver.ExtrairLogs(sessionNumber, activationCode);
        }

        public IntPtr UpdateSatSoftware(int sessionNumber,
            [MarshalAs(UnmanagedType.AnsiBStr)] string activationCode)
        {

            return _isLinux ?
                DarumaSatDriverLinux.AtualizarSoftwareSAT(sessionNumber, activationCode) :
                DarumaSatDriver.AtualizarSoftwareSAT(sessionNumber, activationCode);
        }

        /// <summary>
        /// Parses a reply laid out as first field, EEEEE code, optional CCCC, message, then
        /// optional SEFAZ code and data, consuming fields from a copy of the text so that whatever
        /// is left becomes additionalInformation. Example with haveCccc true:
        /// "1|06000|0000|Ok|100|Autorizado|XYZ" gives the generic code-1 result, a warning with
        /// code 100 and message "Autorizado", and additionalInformation "XYZ".
        /// </summary>
        private void ReturnTreatment(IntPtr returnPtr, bool haveCccc,
            out SatResult result, out string additionalInformation)
        {
            result = new SatResult();
            // Stays empty when the pointer yields no string or when an exception is caught,
            // because the only other assignment is the final one after all parsing succeeds.
            additionalInformation = "";

            try
            {
                string retorno = Marshal.PtrToStringAnsi(returnPtr);

                // A zero pointer makes PtrToStringAnsi return null, which leaves the default
                // SatResult untouched.
                if (retorno != null)
                {
                    //1100001|15000|Erro de Comunicacao com Equipamento SAT|10093603803
                    //06000|Tempo Limite de Resposta Excedido

                    Byte[] tempString = Encoding.Default.GetBytes(retorno);
                    // The text is turned back into bytes with the default encoding and those bytes
                    // are read as UTF-8, so accented text comes out right only when that round
                    // trip fits the library's output.
                    string tempStr = Encoding.UTF8.GetString(tempString);

                    string[] tempSplit = tempStr.Split('|');

                    // A reply with no pipe at all maps to table entry 12.
                    if (tempSplit.Length == 1)
                    {
                        result.ResultMessage = ReturnMessageTable.ReturnMessage(12, "");
                        return;
                    }
                    else if (tempSplit.Length == 2)
                    {
                        // A two-field reply starting with "ERRO" (any case) also maps to entry 12;
                        // other two-field replies go on to normal parsing.
                        if (tempSplit[0].ToUpper() == "ERRO")
                        {
                            result.ResultMessage = ReturnMessageTable.ReturnMessage(12, "");
                            return;
                        }
                    }

                    int indStr = 0;
                    // The first field is dropped without being checked; each Remove below strips a
                    // field plus its following pipe.
                    tempStr = tempStr.Remove(0, tempSplit[indStr].Length + 1);

                    string tempCodEEEEE = ((tempSplit[++indStr]));

                    tempStr = tempStr.Remove(0, tempCodEEEEE.Length + 1);

                    if (haveCccc)
                    {
                        string tempCCCC = ((tempSplit[++indStr]));
                        tempStr = tempStr.Remove(0, tempCCCC.Length + 1);
                    }

                    string tempMensagem = ((tempSplit[++indStr]));
                    // When the message is the last field there is no pipe after it, so only its
                    // own length is removed, which stops Remove from running past the end.
                    int tempLength = tempMensagem.Length < tempStr.Length ? tempMensagem.Length + 1 : tempStr.Length;
                    tempStr = tempStr.Remove(0, tempLength);

                    // Each code from 04000 to 18000 in steps of 1000 replaces the library's text
                    // with the generic entry 1; with the sample reply
                    // "1100001|15000|Erro...|10093603803" the code 15000 lands here and
                    // "10093603803" is left as additionalInformation.
                    if (tempCodEEEEE == "04000" ||
                        tempCodEEEEE == "05000" ||
                        tempCodEEEEE == "06000" ||
                        tempCodEEEEE == "07000" ||
                        tempCodEEEEE == "08000" ||
                        tempCodEEEEE == "09000" ||
                        tempCodEEEEE == "10000" ||
                        tempCodEEEEE == "11000" ||
                        tempCodEEEEE == "12000" ||
                        tempCodEEEEE == "13000" ||
                        tempCodEEEEE == "14000" ||
                        tempCodEEEEE == "15000" ||
                        tempCodEEEEE == "16000" ||
                        tempCodEEEEE == "17000" ||
                        tempCodEEEEE == "18000")
                    {
                        result.ResultMessage = ReturnMessageTable.ReturnMessage(1, "");
                    }
                    else
                    {
                        // A non-numeric code makes Convert.ToInt32 throw, which the catch turns
                        // into entry 2.
                        result.ResultMessage.Code = Convert.ToInt32(tempCodEEEEE);
                        result.ResultMessage.Message = tempMensagem;
                    }
                    
                    // The SEFAZ code and its data are present only when two more fields follow the
                    // message.
                    if (tempSplit.Length > indStr + 2)
                    {
                        string tempMensagemSEFAZ = ((tempSplit[++indStr]));
                        tempStr = tempStr.Remove(0, tempMensagemSEFAZ.Length + 1);

                        string tempDados = ((tempSplit[++indStr]));
                        
                        if (tempStr.Length > 0)
                        {
                            // Removes the trailing pipe too, but only when one actually follows
                            // the data field.
                            int tempDadosLength = tempStr.Length > tempDados.Length && tempStr.Substring(tempDados.Length, 1) == "|" ? tempDados.Length + 1 : tempDados.Length;
                            tempStr = tempStr.Remove(0, tempDadosLength);
                        }

                        // A warning is recorded only if the SEFAZ code or the data is non-blank;
                        // the code is set only when the SEFAZ field itself is non-blank.
                        if (!string.IsNullOrEmpty(tempMensagemSEFAZ.Trim()) || !string.IsNullOrEmpty(tempDados.Trim()))
                        {
                            if (!string.IsNullOrEmpty(tempMensagemSEFAZ.Trim()))
                                result.WarningMessage.Code = Convert.ToInt32(tempMensagemSEFAZ);
                            result.WarningMessage.Message = tempDados;
                        }
                    }

                    // Whatever is left may still contain pipes, since fields beyond the data field
                    // are never split off.
                    additionalInformation = tempStr;
                }
            }
            catch (Exception ex)
            {
                // Any failure while parsing, such as an index past the split array or a Remove
                // past the string's end, is reported as entry 2 carrying the exception text.
                result.ResultMessage = ReturnMessageTable.ReturnMessage(2, ex.Message);
            }
        }
    }
}
