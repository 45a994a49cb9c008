using System.IO.Ports;
using Draberix.Automacao.Leitor.Classes;

namespace Draberix.Automacao.Leitor
{
    /// <summary>
    /// Contrato dos leitores de código de barras seriais.
    /// </summary>
    public interface ILTR
    {
        SerialPort PortaSerial { get; set; }
        RetornoLTR AbreComunicacao(string portaSerial);
        RetornoLTR EncerraComunicação();
        RetornoLTR LePorta(out string codigoBarra);
    }
}
