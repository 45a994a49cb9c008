/*
 * Mutable record for an event on a note, holding timestamps, identifiers, type, sequence and
 * status, which derived event types extend; SetaPropriedades copies every property from another
 * instance.
 */
using System; 

namespace DRABERIX.NFe31
{ 
    public class Evento 
    {            
        public DateTime DhRegEvento { get; set; }
        public int NrNota { get; set; }
        public string  Protocolo { get; set; }
        public int Serie { get; set; }
        public int Orgao { get; set; }
        public DateTime dhEvento { get; set; }
        public int TipoEvento { get; set; }
        public string DescEvento { get; set; }
        public int NumSeqEvento { get; set; }
        public string VersaoEvento { get; set; }
        public string Status { get; set; }

        /// <summary>
        /// Copies all eleven properties from tb; strings are shared by reference and, being
        /// immutable, cannot change through either instance. tb must be non-null.
        /// </summary>
        public void SetaPropriedades(Evento tb) 
        {
           this.DhRegEvento = tb.DhRegEvento;
           this.NrNota = tb.NrNota;
           this.Protocolo = tb.Protocolo;
           this.Serie = tb.Serie;
           this.Orgao = tb.Orgao;
           this.dhEvento = tb.dhEvento;
           this.TipoEvento = tb.TipoEvento;
           this.DescEvento = tb.DescEvento;
           this.NumSeqEvento = tb.NumSeqEvento;
           this.VersaoEvento = tb.VersaoEvento;
           this.Status = tb.Status;
        }

        /// <summary>
        /// Leaves defaults: DateTime.MinValue for both dates, 0 for the numbers and null for the
        /// strings.
        /// </summary>
        public Evento()
        {
        }    

    }
}
