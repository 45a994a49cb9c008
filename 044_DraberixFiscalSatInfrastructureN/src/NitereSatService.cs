using System;
using System.Collections.Generic;
using System.Text;
using System.Runtime.InteropServices;

namespace Draberix.Fiscal.Sat.Infrastructure.Nitere
{
    /// <summary>
    /// Adapter that exposes the driver functions through ISatService. Only the consult,
    /// operational-status, sale and cancellation calls parse the reply. The others hand the raw
    /// native pointer back to the caller, who must read it.
    /// </summary>
    public class NitereSatService : Application.Contracts.ISatService
    {
        /// <summary>
        /// Must match the DllImport path in NitereSatDriver. This constant is only reported through
        /// Dll and does not control which file is loaded.
        /// </summary>
        public const string DllPath = @"\Drivers\Sat\Nitere\dllsat.dll";

        public Application.Enums.SatManufacturer SatManufacturer => Application.Enums.SatManufacturer.Nitere;

        public string Dll => DllPath;

        /// <summary>
        /// Always a new empty list: this driver declares no companion libraries.
        /// </summary>
        List<string> Application.Contracts.ISatService.DependentsDlls => new List<string>();

        #region Cscs

        /// <summary>
        /// Procedimento de Consulta do equipamento SAT
        /// </summary>
        /// <param name="sessionNumber">Número da sessão que será enviado ao SAT</param>
        /// <param name="statusInformation">Caso haja retorno de informações adicionais que necessitem de tratamento, essas informações serão retornadas aqui</param>
        /// <returns>SatResult result: Resultado da operação</returns>
        public Application.SatResult ConsultSat(int sessionNumber, out string statusInformation)
        {
            IntPtr response = NitereSatDriver.ConsultarSAT(sessionNumber);
            // false because the consult replies carry no CCCC field between the function code and
            // the message.
            ReturnTreatment(response, false, out Application.SatResult result, out statusInformation);
            return result;
        }

        /// <summary>
        /// Procedimento de Consultar Status Operacional do equipamento SAT
        /// </summary>
        /// <param name="sessionNumber">Número da sessão que será enviado ao SAT</param>
        /// <param name="activationCode">Código de ativação do SAT, definido pelo contribuinte na associação do SAT com o aplicativo comercial</param>
        /// <param name="statusInformation">Caso haja retorno de informações adicionais que necessitem de tratamento, essas informações serão retornadas aqui</param>
        /// <returns>SatResult result: Resultado da operação</returns>
        public Application.SatResult ConsultOperationalStatus(int sessionNumber, [MarshalAs(UnmanagedType.AnsiBStr)] string activationCode, out string statusInformation)
        {
            IntPtr response = NitereSatDriver.ConsultarStatusOperacional(sessionNumber, activationCode);
            // Same reply layout as ConsultSat, with no CCCC field.
            ReturnTreatment(response, false, out Application.SatResult result, out statusInformation);
            return result;
        }

        /// <summary>
        /// Procedimento de ativação do SAT
        /// </summary>
        /// <param name="sessionNumber">Número da sessão que será enviado ao SAT</param>
        /// <param name="subCommand">Sub Comando para ativação do SAT</param>
        /// <param name="activationCode">Código de ativação do SAT, definido pelo contribuinte na associação do SAT com o aplicativo comercial</param>
        /// <param name="cnpj">Cnpj do local onde o equipamento SAT está instalado</param>
        /// <param name="cUf">Código da Unidade Federada, vide anexo II</param>
        public IntPtr ActivateSat(int sessionNumber, int subCommand, [MarshalAs(UnmanagedType.AnsiBStr)] string activationCode, [MarshalAs(UnmanagedType.AnsiBStr)] string cnpj, int cUf)
        {
            // The raw reply pointer is returned unparsed, so the caller must read the
            // pipe-separated fields itself.
            return NitereSatDriver.AtivarSAT(sessionNumber, subCommand, activationCode, cnpj, cUf);
        }

        /// <summary>
        /// Procedimento de envio de venda ao equipamento SAT
        /// </summary>
        /// <param name="sessionNumber">Número da sessão que será enviado ao SAT</param>
        /// <param name="activationCode">Código de ativação do SAT, definido pelo contribuinte na associação do SAT com o aplicativo comercial</param>
        /// <param name="saleData">XML de venda, vide manual do fabricante para as assinaturas válidas</param>
        /// <param name="additionalInformation">Caso haja retorno de informações adicionais que necessitem de tratamento, essas informações serão retornadas aqui</param>
        /// <returns>SatResult result: Resultado da operação</returns>
        public Application.SatResult SubmitSaleData(int sessionNumber, string activationCode, string saleData, out string additionalInformation)
        {
            IntPtr response = NitereSatDriver.EnviarDadosVenda(sessionNumber, activationCode, saleData);
            // true because sale replies insert a CCCC field after the function code, which shifts
            // the message and warning positions by one.
            ReturnTreatment(response, true, out Application.SatResult result, out additionalInformation);
            return result;
        }

        /// <summary>
        /// Procedimento de Cancelamento da última venda efetuada
        /// </summary>
        /// <param name="sessionNumber">Número da sessão que será enviado ao SAT</param>
        /// <param name="activationCode">Código de ativação do SAT, definido pelo contribuinte na associação do SAT com o aplicativo comercial</param>
        /// <param name="key">Representação alfanumérica da chave de acesso da Sat referente à venda</param>
        /// <param name="cancelData">XML de cancelamento, vide manual do fabricante para as assinaturas válidas</param>
        /// <param name="additionalInformation">Caso haja retorno de informações adicionais que necessitem de tratamento, essas informações serão retornadas aqui</param>
        /// <returns>SatResult result: Resultado da operação</returns>
        public Application.SatResult CancelLastSale(int sessionNumber, [MarshalAs(UnmanagedType.AnsiBStr)] string activationCode, [MarshalAs(UnmanagedType.AnsiBStr)] string key, [MarshalAs(UnmanagedType.AnsiBStr)] string cancelData, out string additionalInformation)
        {
            IntPtr response = NitereSatDriver.CancelarUltimaVenda(sessionNumber, activationCode, key, cancelData);
            // Cancellation replies have the same CCCC field as sales.
            ReturnTreatment(response, true, out Application.SatResult result, out additionalInformation);
            return result;
        }

        /// <summary>
        /// Procedimento de associação do sistema comercial com o Sat
        /// </summary>
        /// <param name="sessionNumber">Número da sessão que será enviado ao SAT</param>
        /// <param name="activationCode">Código de ativação do SAT, definido pelo contribuinte na associação do SAT com o aplicativo comercial</param>
        /// <param name="cnpj">Cnpj do local onde o equipamento SAT está instalado</param>
        /// <param name="cnpjSignature">Assinatura do CNPJ do sistema comercial</param>
        public IntPtr AssociateCommercialApplicationSignature(int sessionNumber, [MarshalAs(UnmanagedType.AnsiBStr)] string activationCode, [MarshalAs(UnmanagedType.AnsiBStr)] string cnpj, [MarshalAs(UnmanagedType.AnsiBStr)] string cnpjSignature)
        {
            return NitereSatDriver.AssociarAssinatura(sessionNumber, activationCode, cnpj, cnpjSignature);
        }

        /// <summary>
        /// Procedimento que bloqueia o SAT
        /// </summary>
        /// <param name="sessionNumber">Número da sessão que será enviado ao SAT</param>
        /// <param name="activationCode">Código de ativação do SAT, definido pelo contribuinte na associação do SAT com o aplicativo comercial</param>
        public IntPtr BlockHardware(int sessionNumber, [MarshalAs(UnmanagedType.AnsiBStr)] string activationCode)
        {
            return NitereSatDriver.BloquearSAT(sessionNumber, activationCode);
        }

        /// <summary>
        /// Procedimento que desbloqueia o SAT
        /// </summary>
        /// <param name="sessionNumber">Número da sessão que será enviado ao SAT</param>
        /// <param name="activationCode">Código de ativação do SAT, definido pelo contribuinte na associação do SAT com o aplicativo comercial</param>
        public IntPtr UnlockHardware(int sessionNumber, [MarshalAs(UnmanagedType.AnsiBStr)] string activationCode)
        {
            return NitereSatDriver.DesbloquearSAT(sessionNumber, activationCode);
        }

        /// <summary>
        /// Procedimento que gera o arquivo contendo os registros de log do SAT
        /// </summary>
        /// <param name="sessionNumber">Número da sessão que será enviado ao SAT</param>
        /// <param name="activationCode">Código de ativação do SAT, definido pelo contribuinte na associação do SAT com o aplicativo comercial</param>
        public IntPtr ExtractLogs(int sessionNumber, [MarshalAs(UnmanagedType.AnsiBStr)] string activationCode)
        {
            return NitereSatDriver.ExtrairLogs(sessionNumber, activationCode);
        }

        /// <summary>
        /// Procedimento faz download da nova imagem de firmware do SAT
        /// </summary>
        /// <param name="sessionNumber">Número da sessão que será enviado ao SAT</param>
        /// <param name="activationCode">Código de ativação do SAT, definido pelo contribuinte na associação do SAT com o aplicativo comercial</param>
        public IntPtr UpdateSatSoftware(int sessionNumber, [MarshalAs(UnmanagedType.AnsiBStr)] string activationCode)
        {
            return NitereSatDriver.AtualizarSoftwareSAT(sessionNumber, activationCode);
        }

        #endregion

        #region Auxiliary Methods for treatment return

        /// <summary>
        /// Splits a driver reply into session, function code, optional CCCC, message and optional
        /// warning code and warning message. It returns whatever follows as additionalInformation.
        /// Example with haveCccc false: "77|08000|Ok|0|aviso|X|Y" gives code 1 from the table,
        /// warning 0 "aviso", and additionalInformation "X|Y". dataString is trimmed in step with
        /// parameters, field by field, so the remainder keeps any pipes inside the trailing data.
        /// </summary>
        private void ReturnTreatment(IntPtr returnPtr, bool haveCccc, out Application.SatResult result, out string additionalInformation)
        {
            result = new Application.SatResult();
            additionalInformation = "";
            try
            {
                // A null pointer yields null here, which leaves result empty and
                // additionalInformation as "".
                string response = Marshal.PtrToStringAnsi(returnPtr);
                if (response != null)
                {
                    // Re-encodes the ANSI-decoded text and reads those bytes as UTF-8, so a reply
                    // whose bytes were UTF-8 regains its accented characters. Encoding.Default is
                    // the system code page on .NET Framework but UTF-8 on .NET Core, where this
                    // step changes nothing.
                    byte[] data = Encoding.Default.GetBytes(response);
                    string dataString = Encoding.UTF8.GetString(data);
                    string[] parameters = dataString.Split('|');
                    // A reply with no pipe at all is treated as failure and reported with table
                    // entry 12.
                    if (parameters.Length == 1)
                    {
                        result.ResultMessage = Application.ReturnMessageTable.ReturnMessage(12, "");
                        return;
                    }
                    else if (parameters.Length == 2)
                    {
                        // A two-field reply starting with "ERRO", in any letter case, is reported
                        // the same way. Any other two-field reply continues to the normal parse.
                        if (parameters[0].ToUpper() == "ERRO")
                        {
                            result.ResultMessage = Application.ReturnMessageTable.ReturnMessage(12, "");
                            return;
                        }
                    }

                    // i walks parameters while each Remove drops the same field plus its pipe from
                    // dataString. The two must advance together, or the remainder will be cut at
                    // the wrong place.
                    int i = 0;
                    //  Número de sessão
                    dataString = dataString.Remove(0, (parameters[i]).Length + 1);

                    //  Erro da função SAT
                    string serRetFun = parameters[++i];
                    dataString = dataString.Remove(0, serRetFun.Length + 1);

                    //  CCCC
                    if (haveCccc)
                    {
                        // Read only when haveCccc is true. Otherwise the message would be taken
                        // from the CCCC position.
                        string serRetCCCC = parameters[++i];
                        dataString = dataString.Remove(0, serRetCCCC.Length + 1);
                    }

                    //  Message
                    string serRetMensagem = parameters[++i];
                    int length = serRetMensagem.Length + 1;
                    // The message may be the last field with no trailing pipe, so only what is
                    // left is removed rather than length + 1.
                    dataString = dataString.Length >= length ? dataString.Remove(0, length) : dataString.Remove(0, dataString.Length);


                    // These function codes are mapped to table entry 1 instead of being reported
                    // by their own number and text.
                    if (serRetFun == "04000" ||
                        serRetFun == "05000" ||
                        serRetFun == "06000" ||
                        serRetFun == "07000" ||
                        serRetFun == "08000" ||
                        serRetFun == "09000" ||
                        serRetFun == "10000" ||
                        serRetFun == "11000" ||
                        serRetFun == "12000" ||
                        serRetFun == "13000" ||
                        serRetFun == "14000" ||
                        serRetFun == "15000" ||
                        serRetFun == "16000" ||
                        serRetFun == "17000" ||
                        serRetFun == "18000")
                    {
                        result.ResultMessage = Application.ReturnMessageTable.ReturnMessage(1, "");
                    }
                    else
                    {
                        // Any other code is passed through with the device text. A non-numeric
                        // code makes Convert throw, and the catch then reports table entry 2 with
                        // that exception message.
                        result.ResultMessage.Code = Convert.ToInt32(serRetFun);
                        result.ResultMessage.Message = serRetMensagem;
                    }

                    //  Warning
                    if (parameters.Length > ++i && dataString.Length > 0)
                    {
                        // A warning exists only when more fields follow the message.
                        string serRetWarning = parameters[i];
                        dataString = dataString.Remove(0, serRetWarning.Length + 1);

                        string serRetMensagemWarning = parameters[++i];
                        //  Vazio até 2019-01-15
                        if (dataString.Length > 0)
                        {
                            // If the warning message is the last field there is no pipe after it,
                            // so only its own length is removed. With text following, the
                            // separator is removed too.
                            int lengthWarning = dataString.Length > serRetMensagemWarning.Length && dataString[serRetMensagemWarning.Length] == '|' ? serRetMensagemWarning.Length + 1 : serRetMensagemWarning.Length;
                            dataString = dataString.Remove(0, lengthWarning);
                        }

                        // The warning is set only when the code or the text is non-blank after
                        // trimming. A blank code with text present leaves the code unset.
                        if (!String.IsNullOrEmpty(serRetWarning.Trim()) || !String.IsNullOrEmpty(serRetMensagemWarning.Trim()))
                        {
                            if (!String.IsNullOrEmpty(serRetWarning.Trim()))
                                result.WarningMessage.Code = Convert.ToInt32(serRetWarning);
                            result.WarningMessage.Message = serRetMensagemWarning;
                        }
                    }

                    // Whatever follows the parsed fields, including pipes, is returned as is, and
                    // is empty when nothing followed.
                    additionalInformation = dataString;
                }
            }
            catch (Exception ex)
            {
                // Any exception during parsing replaces the result message with table entry 2
                // carrying the exception text. additionalInformation keeps its earlier value of
                // "".
                result.ResultMessage = Application.ReturnMessageTable.ReturnMessage(2, ex.Message);
            }
        }

        #endregion
    }
}
