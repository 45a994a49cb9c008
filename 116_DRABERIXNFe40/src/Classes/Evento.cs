    /*
     * Holds the data of one fiscal event for a note and copies it between instances;
     * EventoCancelamento extends it with justification and access key, copies those, and then
     * chains to this base copy.
     */
    using System;
namespace DRABERIX.NFe40.Classes
{
    public class Evento
    {
        public DateTime DhRegEvento { get; set; }
        public int NrNota { get; set; }
        public string Protocolo { get; set; }
        public int Serie { get; set; }
        public int Orgao { get; set; }
        public DateTime dhEvento { get; set; }
        public int TipoEvento { get; set; }
        public string DescEvento { get; set; }
        public int NumSeqEvento { get; set; }
        public string VersaoEvento { get; set; }
        public string Status { get; set; }
        /// <summary>
        /// Overwrites all eleven properties with the values of tb; a null tb throws
        /// NullReferenceException on the first read, before any property changes.
        /// </summary>
        public void SetaPropriedades(Evento tb)
        {
            DhRegEvento = tb.DhRegEvento;
            NrNota = tb.NrNota;
            Protocolo = tb.Protocolo;
            Serie = tb.Serie;
            Orgao = tb.Orgao;
            dhEvento = tb.dhEvento;
            TipoEvento = tb.TipoEvento;
            DescEvento = tb.DescEvento;
            NumSeqEvento = tb.NumSeqEvento;
            VersaoEvento = tb.VersaoEvento;
            Status = tb.Status;
        }

    }
}
