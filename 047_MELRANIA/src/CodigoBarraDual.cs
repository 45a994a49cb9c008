/*
 * Holds the settings for one barcode: its text, symbology, text position, whether the text is
 * shown, and its height and width.
 */
using MELRANIA.Enumerados;

namespace MELRANIA
{
    public class CodigoBarraDual
    {
        public string Texto { get; set; }
        public TipoCodigoBarraDual Tipo { get; set; }
        public CodigoBarraPosicaoTextoDual Posicao { get; set; }
        public bool MostraTexto { get; set; }
        public CodigoBarraAlturaTextoDual Altura { get; set; }
        public CodigoBarraLarguraTextoDual Largura { get; set; }
    }
}
