/*
 * Extends Evento with a justification and access key, and copies them plus base fields from
 * another instance.
 */
namespace DRABERIX.NFe31
{
    public class EventoCancelamento : Evento
    {
        /// <summary>
        /// Hides the base Protocolo but forwards get and set to it, so both views share one value.
        /// </summary>
        public new string Protocolo { get { return base.Protocolo; } set { base.Protocolo = value; } }
        public string Justificativa { get; set; }
        public string ChaveAcesso { get; set; }

        public void SetaPropriedades(EventoCancelamento tb)
        {
            this.Protocolo = tb.Protocolo;
            this.Justificativa = tb.Justificativa;
            this.ChaveAcesso = tb.ChaveAcesso;
            // Passes tb as an Evento so the base fields are copied as well.
            base.SetaPropriedades(tb);
        }

        public EventoCancelamento()
        {
        }
    }
}
