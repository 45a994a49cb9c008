/*
 * Implements ISatService for the Custom manufacturer by forwarding each call to the matching
 * CustomSatDriver native function. The consult, sale and cancel methods turn the returned pointer
 * into a SatResult and a trailing text through ReturnTreatment. ReturnTreatment splits the
 * pipe-separated reply, fills ResultMessage and WarningMessage, and returns whatever text is left
 * after the parsed fields. The other methods return the raw IntPtr, so the caller reads those
 * replies. No state is kept between calls, and the caller supplies the session number and
 * activation code each time.
 */
using Draberix.Fiscal.Sat.Application;
using Draberix.Fiscal.Sat.Application.Contracts;
using Draberix.Fiscal.Sat.Application.Enums;
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Text;

namespace Draberix.Fiscal.Sat.Infrastructure.Custom
{
    public class CustomSatService : ISatService
    {
        /// <summary>
        /// Kept const so the DllImport attributes in CustomSatDriver can use it as their library
        /// path; Dll exposes the same value.
        /// </summary>
        public const string DllPath = @"\Drivers\Sat\Custom\dllsat.dll";

        public SatManufacturer SatManufacturer => SatManufacturer.Custom;

        public string Dll => DllPath;

        /// <summary>
        /// Each read builds a new empty list, so this driver declares no extra libraries.
        /// </summary>
        List<string> ISatService.DependentsDlls => new();

        public SatResult ConsultSat(int sessionNumber, out string statusInformation)
        {
            var returnPtr = CustomSatDriver.ConsultarSAT(sessionNumber);

            // false: consult replies carry no CCCCC field after the return code.
            ReturnTreatment(returnPtr, false, out SatResult result, out statusInformation);

            return result;
        }

        public SatResult ConsultOperationalStatus(int sessionNumber, [MarshalAs(UnmanagedType.AnsiBStr)] string activationCode, out string statusInformation)
        {
            var returnPtr = CustomSatDriver.ConsultarStatusOperacional(sessionNumber, activationCode);

            ReturnTreatment(returnPtr, false, out SatResult result, out statusInformation);

            return result;
        }

        public IntPtr ActivateSat(int sessionNumber, int subCommand, [MarshalAs(UnmanagedType.AnsiBStr)] string activationCode, [MarshalAs(UnmanagedType.AnsiBStr)] string cnpj, int cUf)
        {
            // The pointer is returned unread with no ReturnTreatment step, as in the other IntPtr
            // methods below.
            return CustomSatDriver.AtivarSAT(sessionNumber, subCommand, activationCode, cnpj, cUf);
        }

        public SatResult SubmitSaleData(int sessionNumber, string activationCode, string saleData, out string additionalInformation)
        {
            var returnPtr = CustomSatDriver.EnviarDadosVenda(sessionNumber, activationCode, saleData);

            // true makes ReturnTreatment skip the extra CCCCC field that follows the return code
            // in sale and cancel replies.
            ReturnTreatment(returnPtr, true, out SatResult result, out additionalInformation);

            return result;
        }

        public SatResult CancelLastSale(int sessionNumber, [MarshalAs(UnmanagedType.AnsiBStr)] string activationCode, [MarshalAs(UnmanagedType.AnsiBStr)] string key, [MarshalAs(UnmanagedType.AnsiBStr)] string cancelData, out string additionalInformation)
        {
            var returnPtr = CustomSatDriver.CancelarUltimaVenda(sessionNumber, activationCode, key, cancelData);

            ReturnTreatment(returnPtr, true, out SatResult result, out additionalInformation);

            return result;
        }

        public IntPtr AssociateCommercialApplicationSignature(int sessionNumber, [MarshalAs(UnmanagedType.AnsiBStr)] string activationCode, [MarshalAs(UnmanagedType.AnsiBStr)] string cnpj, [MarshalAs(UnmanagedType.AnsiBStr)] string cnpjSignature)
        {
            return CustomSatDriver.AssociarAssinatura(sessionNumber, activationCode, cnpj, cnpjSignature);
        }

        public IntPtr BlockHardware(int sessionNumber, [MarshalAs(UnmanagedType.AnsiBStr)] string activationCode)
        {
            return CustomSatDriver.BloquearSAT(sessionNumber, activationCode);
        }

        public IntPtr UnlockHardware(int sessionNumber, [MarshalAs(UnmanagedType.AnsiBStr)] string activationCode)
        {
            return CustomSatDriver.DesbloquearSAT(sessionNumber, activationCode);
        }

        public IntPtr ExtractLogs(int sessionNumber, [MarshalAs(UnmanagedType.AnsiBStr)] string activationCode)
        {
            return CustomSatDriver.ExtrairLogs(sessionNumber, activationCode);
        }

        public IntPtr UpdateSatSoftware(int sessionNumber, [MarshalAs(UnmanagedType.AnsiBStr)] string activationCode)
        {
            return CustomSatDriver.AtualizarSoftwareSAT(sessionNumber, activationCode);
        }

        /// <summary>
        /// Both outs are set first, so they hold a fresh SatResult and an empty string even when
        /// parsing stops early or throws. With haveCccc true, "1|06001|2|ok|3|4|x" gives
        /// ResultMessage Code 6001 and Message "ok", WarningMessage Code 3 and Message "4", and
        /// additionalInformation "x".
        /// </summary>
        private void ReturnTreatment(IntPtr returnPtr, bool haveCccc, out SatResult result, out string additionalInformation)
        {
            result = new SatResult();
            additionalInformation = string.Empty;

            try
            {
                // PtrToStringAnsi returns null for a zero pointer; in that case nothing is parsed
                // and the outs keep their defaults.
                var retorno = Marshal.PtrToStringAnsi(returnPtr);
                if (retorno is not null)
                {
                    // Tratamento para os caracteres especiais
                    byte[] isoBytes = Encoding.Default.GetBytes(retorno);
                    // Where Encoding.Default is a single-byte code page, this round trip recovers
                    // the native bytes and decodes them as UTF-8.
                    var retornoUtf8 = Encoding.UTF8.GetString(isoBytes);

                    // EEEEE|CCCCC|MENSAGEM|ERRO_MSG|WARN_COD|WARN_MSG - Modelo com resultado e advertência
                    // 00000|MENSAGEM|ERRO_MSG|WARN_COD|WARN_MSG - Modelo com resultado sem advertência e sem CCCCC
                    // MENSAGEM|WARN_COD|WARN_MSG - Modelo com advertência
                    // ERRO: MENSAGEM - Erro no método
                    // EEEEE|MENSAGEM|ERRO_MSG|WARN_COD|WARN_MSG
                    var campos = retornoUtf8.Split(new char[] { '|' });
                    // A reply with no pipe, such as "ERRO: MENSAGEM", or with two fields whose
                    // first is ERRO in any letter case, becomes table entry 12, and parsing stops.
                    if (campos.Length == 1)
                    {
                        result.ResultMessage = ReturnMessageTable.ReturnMessage(12);
                        return;
                    }
                    else if (campos.Length == 2)
                    {
                        if ((campos[0]).ToUpper() == "ERRO")
                        {
                            result.ResultMessage = ReturnMessageTable.ReturnMessage(12);
                            return;
                        }
                    }

                    // index is the last field read from campos, while retornoUtf8 is trimmed from
                    // the front by each field plus its pipe, so it always holds the unparsed tail.
                    int index = 0;

                    // Campo um - EEEEE
                    retornoUtf8 = retornoUtf8.Remove(0, (campos[index]).Length + 1);
                    // The first field is dropped unread, and the second is taken as the return
                    // code.
                    var numeroRetorno = (campos[++index]);

                    // Campo dois - CCCCC
                    retornoUtf8 = retornoUtf8.Remove(0, (numeroRetorno).Length + 1);
                    if (haveCccc)
                    {
                        var codigoRemessaValidador = (campos[++index]);
                        retornoUtf8 = retornoUtf8.Remove(0, (codigoRemessaValidador).Length + 1);
                    }

                    // Campo três - Mensagem
                    var mensagem = (campos[++index]);
                    // The message may be the last field with no pipe after it. "1|06001|ok" leaves
                    // "ok": its 2 characters are fewer than 3, so the tail is cleared instead of
                    // removing past its end.
                    retornoUtf8 = retornoUtf8.Length >= (mensagem.Length + 1) ? retornoUtf8.Remove(0, (mensagem.Length + 1)) : retornoUtf8.Remove(0, retornoUtf8.Length);

                    // These fifteen codes all become table entry 1, and the device's message is
                    // dropped. Any other code goes through Convert.ToInt32, so a non-numeric code
                    // throws into the catch.
                    if ((numeroRetorno == "04000") || (numeroRetorno == "05000") || (numeroRetorno == "06000") || (numeroRetorno == "07000") || (numeroRetorno == "08000") || (numeroRetorno == "09000") || (numeroRetorno == "10000") || (numeroRetorno == "11000") || (numeroRetorno == "12000") || (numeroRetorno == "13000") || (numeroRetorno == "14000") || (numeroRetorno == "15000") || (numeroRetorno == "16000") || (numeroRetorno == "17000") || (numeroRetorno == "18000"))
                    {
                        result.ResultMessage = ReturnMessageTable.ReturnMessage(1);
                    }
                    else
                    {
                        result.ResultMessage.Code = Convert.ToInt32(numeroRetorno);
                        result.ResultMessage.Message = mensagem;
                    }

                    // Verifica se o resultado possui mensagem de Erro
                    if (campos.Length > index + 1 && retornoUtf8.Length > 0)
                    {
                        // Campo quatro - ERRO_MSG
                        var erroMensagem = (campos[++index]);
                        retornoUtf8 = retornoUtf8.Remove(0, (erroMensagem).Length + 1);

                        // Campo cinco - WARN_COD
                        var warnCod = (campos[++index]);
                        // The warning code can be the final field, so its pipe is removed only
                        // when one follows. With "4|x" left, width is 2 and "x" remains; with "4"
                        // left, width is 1 and the tail becomes empty.
                        if (retornoUtf8.Length > 0)
                        {
                            // Caso o código retornado for "0000" tem que ser descontado apenas o tamanho dele, caso contrario, desconta o código mais o pipe
                            var width = retornoUtf8.Length > warnCod.Length && retornoUtf8.Substring(warnCod.Length, 1) == "|" ? warnCod.Length + 1 : warnCod.Length;
                            retornoUtf8 = retornoUtf8.Remove(0, width);
                        }

                        // When both fields are blank, WarningMessage is left untouched. Otherwise
                        // a non-blank first field is parsed as its Code and the second becomes its
                        // Message.
                        if (!((string.IsNullOrEmpty(erroMensagem.Trim()) && (string.IsNullOrEmpty(warnCod.Trim())))))
                        {
                            if (!string.IsNullOrEmpty(erroMensagem.Trim()))
                                result.WarningMessage.Code = Convert.ToInt32(erroMensagem);
                            result.WarningMessage.Message = warnCod;
                        }
                    }

                    // The remaining fields are returned as they stand, pipes included.
                    additionalInformation = retornoUtf8;
                }
            }
            catch (Exception ex)
            {
                // A non-numeric code or too few fields for the reads above lands here, and table
                // entry 2 carrying the exception text replaces ResultMessage.
                // additionalInformation stays empty.
                result.ResultMessage = ReturnMessageTable.ReturnMessage(2, ex.Message);
            }
        }
    }
}
