/*
 * Describes one printable document as a flat set of properties. The document kind and text are
 * kept on the object itself. Font, barcode and QR code settings are passed through to private
 * TextoDual, CodigoBarraDual and QRCodeDual instances. Those instances are created in the only
 * constructor, so each forwarding property reads and writes the same inner object for the life of
 * the document.
 */
using MELRANIA.Enumerados;

namespace MELRANIA
{
    public class DocDual
    {
        public TipoDocDual TipoDoc { get; set; }
        public string Texto { get; set; }
        private TextoDual textoDual;

        /// <summary>
        /// The getter and setter pass straight through to textoDual, and DocDual keeps no copy of
        /// its own.
        /// </summary>
        public EstiloFonteTextoDual EstiloFonteTexto
        {
            get { return this.textoDual.EstiloFonte; }
            set { this.textoDual.EstiloFonte = value; }
        }

        public TamanhoTextoDual TamanhoTexto
        {
            get { return this.textoDual.Tamanho; }
            set { this.textoDual.Tamanho = value; }
        }

        private CodigoBarraDual codigoBarraDual;

        public TipoCodigoBarraDual TipoCodidogBarra
        {
            get { return this.codigoBarraDual.Tipo; }
            set { this.codigoBarraDual.Tipo = value; }
        }

        public CodigoBarraPosicaoTextoDual PosicaoCodigoBarra
        {
            get { return this.codigoBarraDual.Posicao; }
            set { this.codigoBarraDual.Posicao = value; }
        }

        public bool MostraTextoCodigoBarra
        {
            get { return this.codigoBarraDual.MostraTexto; }
            set { this.codigoBarraDual.MostraTexto = value; }
        }

        public CodigoBarraAlturaTextoDual AlturaCodigoBarra
        {
            get { return this.codigoBarraDual.Altura; }
            set { this.codigoBarraDual.Altura = value; }
        }

        public CodigoBarraLarguraTextoDual LarguraCodigoBarra
        {
            get { return this.codigoBarraDual.Largura; }
            set { this.codigoBarraDual.Largura = value; }
        }

        private QRCodeDual qrcodeDual;

        public QRCodeTamanhoTextoDual TamanhoQRCode
        {
            get { return this.qrcodeDual.Tamanho; }
            set { this.qrcodeDual.Tamanho = value; }
        }

        /// <summary>
        /// Defaults to a text document with empty text. The three inner objects must exist before
        /// any forwarding property is used, and this constructor creates them.
        /// </summary>
        public DocDual()
        {
            this.TipoDoc = TipoDocDual.Texto;
            this.Texto = "";
            this.textoDual = new TextoDual();
            this.qrcodeDual = new QRCodeDual();
            this.codigoBarraDual = new CodigoBarraDual();
        }
    }
}
