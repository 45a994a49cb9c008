    namespace DRABERIX.NFe40.Classes
{
    /// <summary>
    /// Cancellation event with protocol and justification.
    /// </summary>
    public class EventoCancelamento : Evento
    {
        /// <summary>
        /// The same value as Evento.Protocolo, which SetaPropriedades and a copy as a base event read.
        /// </summary>
        public new string Protocolo { get { return base.Protocolo; } set { base.Protocolo = value; } }
        public string Justificativa { get; set; }
        public string ChaveAcesso { get; set; }
        public void SetaPropriedades(EventoCancelamento tb)
        {
            Protocolo = tb.Protocolo;
            Justificativa = tb.Justificativa;
            ChaveAcesso = tb.ChaveAcesso;
            base.SetaPropriedades(tb);
        }
    }
}
