/*
 * Extends Evento with integer identifiers, a correction text, and the sent and received XML
 * strings. It adds no behaviour of its own.
 */
namespace DRABERIX.NFe40.Classes
{
    public class EventoCartaCorrecao:Evento
    {
        public int IdCartaCorrecao { get; set; }
        public int IdNota { get; set; }
        public string Correcao { get; set; }
        public string Conduso { get; set; }
        public string XmlEnvio { get; set; }
        public string XmlResposta { get; set; }
    }
}
