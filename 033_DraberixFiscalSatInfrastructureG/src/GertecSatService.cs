using Draberix.Fiscal.Sat.Application;
using Draberix.Fiscal.Sat.Application.Contracts;
using Draberix.Fiscal.Sat.Application.Enums;
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Text;

namespace Draberix.Fiscal.Sat.Infrastructure.Gertec
{
    /// <summary>
    /// Adapts the Gertec driver to ISatService. Query, sale and cancel calls have their raw pointer
    /// decoded into a SatResult plus leftover text, while activation, signature, lock, unlock, log
    /// and update calls hand the raw pointer straight back to the caller.
    /// </summary>
    public class GertecSatService : ISatService
    {
        /// <summary>
        /// Gertec SAT driver path
        /// </summary>
        public const string DllPath = "\\Drivers\\Sat\\Gertec\\GERSAT.dll";

        /// <summary>
        /// Fabricant do SAT
        /// </summary>
        public SatManufacturer SatManufacturer
        {
            get
            {
                return (SatManufacturer.Gertec);
            }
        }

        /// <summary>
        /// Driver Path
        /// </summary>
        public string Dll => DllPath;

        /// <summary>
        /// The Gertec driver needs no extra libraries next to it, so a fresh empty list is returned
        /// on each read.
        /// </summary>
        List<string> ISatService.DependentsDlls => new List<string>();

        /// <summary>
        /// Executes the previous ConsultarSAT SAT command
        /// </summary>
        /// <param name="sessionNumber">Sequence Number</param>
        /// <param name="statusInformation">SAT Status Report</param>
        /// <returns></returns>
        public SatResult ConsultSat(int sessionNumber, out string statusInformation)
        {
            var ret = GertecSatDriver.ConsultarSAT(sessionNumber);
            // The ConsultarSAT reply has no CCCC field, so false keeps the field order as session,
            // code, message.
            ReturnTreatment(ret, false, out SatResult result, out statusInformation);
            return result;
        }

        /// <summary>
        /// Executes the ConsultarStatusOperacional SAT command
        /// </summary>
        /// <param name="sessionNumber">Sequence Number</param>
        /// <param name="activationCode">Activation Code</param>
        /// <param name="statusInformation">SAT Status Report </param>
        /// <returns></returns>
        public SatResult ConsultOperationalStatus(int sessionNumber, [MarshalAs(UnmanagedType.AnsiBStr)] string activationCode, out string statusInformation)
        {
            var ret = GertecSatDriver.ConsultarStatusOperacional(sessionNumber, activationCode);
            // The status reply is parsed like ConsultarSAT, so it is also read without a CCCC
            // field.
            ReturnTreatment(ret, false, out SatResult result, out statusInformation);
            return result;
        }

        /// <summary>
        /// Executes the 'AtivarSAT' command
        /// </summary>
        /// <param name="sessionNumber">Sequence Number</param>
        /// <param name="subCommand">The subcommand field currently comes with the number 1</param>
        /// <param name="activationCode">Activation code to be set</param>
        /// <param name="cnpj">Taxpayer's code (CNPJ)</param>
        /// <param name="cUf">SEFAZ UF code (for details see Table 3)</param>
        /// <returns></returns>
        public IntPtr ActivateSat(int sessionNumber,
            int subCommand,
            [MarshalAs(UnmanagedType.AnsiBStr)] string activationCode,
            [MarshalAs(UnmanagedType.AnsiBStr)] string cnpj,
            int cUf)
        {
            // The reply pointer is returned undecoded, so the caller has to read and parse the
            // device's text itself.
            var ret = GertecSatDriver.AtivarSAT(sessionNumber, subCommand, activationCode, cnpj, cUf);
            return ret;
        }

        /// <summary>
        /// Executes the 'EnviarDadosVenda' command
        /// </summary>
        /// <param name="sessionNumber">Sequence Number</param>
        /// <param name="activationCode">Activation Code</param>
        /// <param name="saleData">Sales data (in XML format)</param>
        /// <returns></returns>
        /// <param name="additionalInformation">Additional Information to the sale</param>

        public SatResult SubmitSaleData(int sessionNumber, string activationCode, string saleData, out string additionalInformation)
        {
            var ret = GertecSatDriver.EnviarDadosVenda(sessionNumber, activationCode, saleData);
            // Sale replies carry an extra CCCC field after the code, so true makes the parser skip
            // one more field before the message.
            ReturnTreatment(ret, true, out SatResult result, out additionalInformation);
            return result;
        }

        /// <summary>
        /// Executes the 'CancelarUltimaVenda' command
        /// </summary>
        /// <param name="sessionNumber">Sequence Number</param>
        /// <param name="activationCode">Activation Code</param>
        /// <param name="key">CFe key with 44 characters</param>
        /// <param name="cancelData">Cancellation data (in XML format)</param>
        /// <param name="additionalInformation">Additional Information to cancel a sales</param>
        /// <returns></returns>
        public SatResult CancelLastSale(
            int sessionNumber,
            [MarshalAs(UnmanagedType.AnsiBStr)] string activationCode,
            [MarshalAs(UnmanagedType.AnsiBStr)] string key,
            [MarshalAs(UnmanagedType.AnsiBStr)] string cancelData,
            out string additionalInformation)

        {
            var ret = GertecSatDriver.CancelarUltimaVenda(sessionNumber, activationCode, key, cancelData);
            // Cancellation replies have the same CCCC layout as sale replies, hence true here as
            // well.
            ReturnTreatment(ret, true, out SatResult result, out additionalInformation);
            return result;
        }

        /// <summary>
        /// Executes the 'AssociarAssinatura' command
        /// </summary>
        /// <param name="sessionNumber">Sequence Number</param>
        /// <param name="activationCode">Activation Code</param>
        /// <param name="cnpj">CNPJ of the commercial application</param>
        /// <param name="cnpjSignature">Commercial application's digital signature</param>
        /// <returns></returns>
        public IntPtr AssociateCommercialApplicationSignature(
            int sessionNumber,
            [MarshalAs(UnmanagedType.AnsiBStr)] string activationCode,
            [MarshalAs(UnmanagedType.AnsiBStr)] string cnpj,
            [MarshalAs(UnmanagedType.AnsiBStr)] string cnpjSignature)
        {
            var ret = GertecSatDriver.AssociarAssinatura(sessionNumber, activationCode, cnpj, cnpjSignature);
            return ret;
        }

        /// <summary>
        /// Executes the 'BloquearSAT' command. 
        /// </summary>
        /// <param name="sessionNumber">Sequence Number</param>
        /// <param name="activationCode">Activation Code</param>
        /// <returns></returns>
        public IntPtr BlockHardware(int sessionNumber, [MarshalAs(UnmanagedType.AnsiBStr)] string activationCode)
        {
            var ret = GertecSatDriver.BloquearSAT(sessionNumber, activationCode);
            return ret;
        }

        /// <summary>
        /// Executes the 'DesbloquearSAT' command. 
        /// </summary>
        /// <param name="sessionNumber">Sequence Number</param>
        /// <param name="activationCode">Activation Code</param>
        /// <returns></returns>
        public IntPtr UnlockHardware(int sessionNumber, [MarshalAs(UnmanagedType.AnsiBStr)] string activationCode)
        {
            var ret = GertecSatDriver.DesbloquearSAT(sessionNumber, activationCode);
            return ret;
        }

        /// <summary>
        /// Executes the ExtrairLogs command
        /// </summary>
        /// <param name="sessionNumber">Sequence Number</param>
        /// <param name="activationCode">Activation Code</param>
        /// <returns></returns>
        public IntPtr ExtractLogs(int sessionNumber, [MarshalAs(UnmanagedType.AnsiBStr)] string activationCode)
        {
            var ret = GertecSatDriver.ExtrairLogs(sessionNumber, activationCode);
            return ret;
        }

        /// <summary>
        /// Executes the AtualizarSoftware command
        /// </summary>
        /// <param name="sessionNumber">Sequence Number</param>
        /// <param name="activationCode">Activation Code</param>
        /// <returns></returns>
        public IntPtr UpdateSatSoftware(int sessionNumber, [MarshalAs(UnmanagedType.AnsiBStr)] string activationCode)
        {
            var ret = GertecSatDriver.AtualizarSoftwareSAT(sessionNumber, activationCode);
            return ret;
        }

        /// <summary>
        /// Return treatment
        /// </summary>
        /// <param name="returnPtr">SAT Response</param>
        /// <param name="haveCccc">Have additional addtional</param>
        /// <param name="result">SAT Result Response</param>
        /// <param name="additionalInformation">Additional Information to the sale</param>
        private void ReturnTreatment(
            IntPtr returnPtr,
            bool haveCccc,
            out SatResult result,
            out string additionalInformation)
        {
            //Start return object
            result = new SatResult();
            // Starts empty so that any early return below still leaves callers with a non-null
            // string.
            additionalInformation = "";

            try
            {
                // A null pointer from the driver gives a null string, and the method then returns
                // with the default result and empty text.
                string answer = Marshal.PtrToStringAnsi(returnPtr);
                if (answer == null)
                {
                    return;
                }

                // The text is re-encoded from the platform default code page to bytes and then
                // decoded as UTF-8, so a device that sends UTF-8 accented text is read correctly.
                // On single-byte text this is lossless.
                byte[] answerByte = Encoding.Default.GetBytes(answer);

                string str = Encoding.UTF8.GetString(answerByte);
                string[] answerArrayString = str.Split('|');

                // With no pipe at all the reply cannot be parsed, so it is reported with table
                // entry 12.
                if (answerArrayString.Length == 1)
                {
                    result.ResultMessage = ReturnMessageTable.ReturnMessage(12);
                    return;
                }

                // A two-field reply starting with ERRO, in any case, is a driver error rather than
                // a device reply.
                if (answerArrayString.Length == 2)
                {
                    if (answerArrayString[0].ToUpper().Equals("ERRO"))
                    {
                        result.ResultMessage = ReturnMessageTable.ReturnMessage(12);
                        return;
                    }
                }

                //Counter to acess the array String Answer
                int i = 0;

                //Remove the element of array to don't return in 'additionalInformation'
                str = str.Remove(0, answerArrayString[i].Length + 1);

                // Field 1 is the five-digit return code. Each Remove strips a field plus its pipe,
                // so str ends up holding only the fields that come after the parsed ones.
                var commandNumberSAT = answerArrayString[++i];  // Command Number
                str = str.Remove(0, commandNumberSAT.Length + 1);

                if (haveCccc)
                {
                    var cccc = answerArrayString[++i]; // CCCC
                    str = str.Remove(0, cccc.Length + 1);
                }

                var mensagemSAT = answerArrayString[++i];  // Message Sat
                int mensagemSATLenght = mensagemSAT.Length + 1;
                // The message may be the last field with no trailing pipe. In that case its length
                // plus one would run past the end, so the rest of the string is cleared instead.
                // Example: after the earlier fields are removed, "Ok" is left; length 2 is less
                // than 3, so it is cleared.
                str = (str.Length >= mensagemSATLenght) ? str.Remove(0, mensagemSATLenght) : str.Remove(0, str.Length);

                //If the message return sucess the results add get on 'else' don't execute, else the execution complete the message
                if (commandNumberSAT == "04000" || // Validar Assinatura
                    commandNumberSAT == "05000" || // Assinar 
                    commandNumberSAT == "06000" || // Assinar Associado
                    commandNumberSAT == "07000" || // Consumir o certificado
                    commandNumberSAT == "08000" || // Configurar Interface de Rede
                    commandNumberSAT == "09000" || // Extrair Logs
                    commandNumberSAT == "10000" || // Trocar Código de Ativação
                    commandNumberSAT == "11000" || // Trocar PIN de Emissão
                    commandNumberSAT == "12000" || // Atualizar Software
                    commandNumberSAT == "13000" || // Bloquear
                    commandNumberSAT == "14000" || // Desbloquear
                    commandNumberSAT == "15000" || // Gerar Numero de Serie
                    commandNumberSAT == "16000" || // Validar Assinatura Codigo de Ativacao
                    commandNumberSAT == "17000" || // Teste de Comunicação
                    commandNumberSAT == "18000") //Associar DLL por outra aplicação
                {
                    // These codes are success replies for their commands, so the generic success
                    // entry from the table is used instead of the device's own text.
                    result.ResultMessage = ReturnMessageTable.ReturnMessage(1);
                }
                else
                {
                    // Any other code is passed through as a number along with the device's
                    // message. Text that is not numeric throws and is caught below.
                    result.ResultMessage.Code = Convert.ToInt32(commandNumberSAT);
                    result.ResultMessage.Message = mensagemSAT;
                }

                //If count is lower than the total  the exections return a warning message
                if (answerArrayString.Length > i + 1 && str.Length > 0)
                {
                    // If more fields follow the message, the next two are read as the warning code
                    // and the warning text. A reply that has a warning code but no text field
                    // after it throws IndexOutOfRange, which is caught below.
                    var warning = answerArrayString[++i];
                    str = str.Remove(0, warning.Length + 1);

                    var messageWarning = answerArrayString[++i];

                    if (str.Length > 0)
                    {
                        // The warning text may end the reply, so its trailing pipe is removed only
                        // if one is really there.
                        int messageWarningLenght = (str.Length > messageWarning.Length && str.Substring(messageWarning.Length, 1) == "|") ? messageWarning.Length + 1 : messageWarning.Length;
                        str = str.Remove(0, messageWarningLenght);
                    }

                    // The warning is recorded only when one of the two fields is non-blank. A
                    // blank code with non-blank text leaves the warning code unset.
                    if (!string.IsNullOrEmpty(warning.Trim()) || !string.IsNullOrEmpty(messageWarning.Trim()))
                    {
                        if (!string.IsNullOrEmpty(warning.Trim()))
                            result.WarningMessage.Code = Convert.ToInt32(warning);
                        result.WarningMessage.Message = messageWarning;
                    }
                }

                // Holds whatever follows the parsed fields, for example the sale XML or timestamp
                // fields, without a leading pipe.
                additionalInformation = str;
            }
            catch (Exception ex)
            {
                // Any parse or conversion failure is turned into table entry 2 with the exception
                // text, so nothing is thrown to callers. Any fields already set on the result stay
                // in place.
                result.ResultMessage = ReturnMessageTable.ReturnMessage(2, ex.Message);
            }
        }
    }
}
