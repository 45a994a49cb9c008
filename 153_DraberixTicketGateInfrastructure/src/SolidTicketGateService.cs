using System;
using System.IO;
using System.Threading.Tasks;
using Draberix.TicketGate.Application.Enum;
using Draberix.TicketGate.Application.Models;
using Draberix.TicketGate.Application.Services;
using Draberix.TicketGate.Core.Helper;

namespace Draberix.TicketGate.Infrastructure.SolidTicketGate
{
    /// <summary>
    /// Writes one file per order-check event into the transfer folder; an existing file is never
    /// overwritten.
    /// </summary>
    public class SolidTicketGateService : ITicketGateService
    {
        private readonly TicketGateConfiguration _ticketGateConfiguration;
        private readonly IXmlHelper _xmlHelper;

        public SolidTicketGateService(TicketGateConfiguration ticketGateConfiguration, IXmlHelper xmlHelper)
        {
            _ticketGateConfiguration = ticketGateConfiguration;
            _xmlHelper = xmlHelper;
        }

        /// <summary>
        /// Only PAK and XML are handled; any other Type leaves the result unsuccessful with no
        /// message.
        /// </summary>
        public Task<TicketGateResults> TicketGateSendEvent(TicketGateModel orderCheckData)
        {
            var result = new TicketGateResults { Success = false };
            try
            {
                switch (_ticketGateConfiguration.Type)
                {
                    case TicketGateFileFormat.Pak:
                        result = SavePakSolidTicketGate(orderCheckData);
                        break;
                    case TicketGateFileFormat.Xml:
                        result = SaveXmlSolidTicketGate(orderCheckData);
                        break;
                }
            }
            catch (Exception e)
            {
                result.Success = false;
                // The message carries the stack trace rather than the exception text.
                result.Message = e.StackTrace;
                return Task.FromResult(result);
            }

            return Task.FromResult(result);
        }

        private TicketGateResults SaveXmlSolidTicketGate(TicketGateModel orderCheckData)
        {
            var result = new TicketGateResults { Success = false };
            var xml = "<DATAPACKET Version=\"2.0\"><METADATA>";
            xml += "<FIELDS><FIELD attrname=\"ID_COMANDA\" fieldtype=\"string\" WIDTH=\"20\" />";
            xml += "<FIELD attrname=\"EVENTO\" fieldtype=\"string\" WIDTH=\"1\" /></FIELDS><PARAMS />";
            xml += "</METADATA><ROWDATA><ROW RowState=\"4\" ID_COMANDA=\"\" EVENTO=\"\" />";
            xml += "</ROWDATA></DATAPACKET>";

            try
            {
                _xmlHelper.SetTemplate(xml);
                // D4 pads to at least four digits, e.g. 7 becomes "0007"; longer ids are kept
                // whole.
                _xmlHelper.ChangeTagAttribute("//DATAPACKET//ROW", "ID_COMANDA", orderCheckData.OrderCheckId.ToString("D4"));
                // The status value is used as a Unicode code point, so each status maps to a
                // single character in EVENTO and in the file name.
                _xmlHelper.ChangeTagAttribute("//DATAPACKET//ROW", "EVENTO", char.ConvertFromUtf32((int)orderCheckData.Status));

                // The file name is the unpadded id plus the status character, e.g. "7_A", so the
                // same event for the same order collides; a false return is reported as an
                // existing file.
                if (!_xmlHelper.SaveXml(_ticketGateConfiguration.FileTransferPath , orderCheckData.OrderCheckId.ToString() + "_" + char.ConvertFromUtf32((int)orderCheckData.Status)))
                {
                    result.Success = false;
                    result.Message = $"Aviso : Arquivo {orderCheckData.OrderCheckId.ToString() + '_' + char.ConvertFromUtf32((int)orderCheckData.Status)}.xml já existe!";
                }
                else
                {
                    result.Success = true;
                    result.Message = "OK";
                }

                return result;
            }
            catch (Exception e)
            {
                result.Success = false;
                result.Message = e.StackTrace;
                return result;
            }
        }

        private TicketGateResults SavePakSolidTicketGate(TicketGateModel orderCheckData)
        {
            var result = new TicketGateResults { Success = false };

            const string prefix = "FSI+STG";
            const string comissioning = "M";

            try
            {
                // Record layout: prefix, padded id, status character, commissioning flag, numeric
                // control rule, each followed by EndOfField, e.g. "FSI+STG]0007]A]M]0]" for id 7
                // and status character A.
                var fileBody = prefix + _ticketGateConfiguration.EndOfField + orderCheckData.OrderCheckId.ToString("0000") + _ticketGateConfiguration.EndOfField +
                               char.ConvertFromUtf32((int)orderCheckData.Status) + _ticketGateConfiguration.EndOfField + comissioning + _ticketGateConfiguration.EndOfField +
                               ((int)_ticketGateConfiguration.TicketControlRule).ToString() + _ticketGateConfiguration.EndOfField;

                // FileTransferPath is concatenated directly, so it needs its own trailing
                // separator; the extension is the lower-cased FileFormat, not Type.
                var fileName = _ticketGateConfiguration.FileTransferPath + orderCheckData.OrderCheckId.ToString() + "_" + char.ConvertFromUtf32((int)orderCheckData.Status) + "." +
                               _ticketGateConfiguration.FileFormat.ToString().ToLower();

                // Checked before creation because CreateText would overwrite an existing file.
                if (!File.Exists(fileName))
                {
                    using (var sw = File.CreateText(fileName))
                    {
                        sw.WriteLine(fileBody);
                    }

                    result.Success = true;
                    result.Message = "OK";
                }
                else
                {
                    result.Success = false;
                    result.Message = $"Aviso : {fileName} já existe!";
                }

                return result;
            }
            catch (Exception e)
            {
                result.Success = false;
                result.Message = e.StackTrace;
                return result;
            }
        }
    }
}
