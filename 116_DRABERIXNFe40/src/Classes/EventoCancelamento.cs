    namespace DRABERIX.NFe40.Classes
{
    /// <summary>
    /// Cancellation event with protocol and justification.
    /// </summary>
    public class EventoCancelamento : Evento
    {
        /// <summary>
        /// This Protocolo hides the base member of the same name; the base copy in SetaPropriedades
        /// fills Evento.Protocolo, not this one.
        /// </summary>
        public string Protocolo { get; set; }
        public string Justificativa { get; set; }
        public string ChaveAcesso { get; set; }
        public void SetaPropriedades(EventoCancelamento tb)
        {
            Protocolo = tb.Protocolo;
            Justificativa = tb.Justificativa;
            base.SetaPropriedades(tb);
        }
    }
}
