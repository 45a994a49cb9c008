using System;
using Draberix.Automacao.Dual.Enumerados;


namespace Draberix.Automacao.Dual
{
    /// <summary>
    /// Classe central do projeto, é ela que possui todas as propriedades necessárias para realizar a impressão de texto, QRCode, código de barra e arquivo de texto
    /// </summary>
    public class DocDual
    {
        /// <summary>
        /// These inner objects hold the state behind the forwarding properties below. Each DocDual
        /// owns its own three, so instances never share settings.
        /// </summary>
        private TextoDual textoDual;
        private QRCodeDual qrcodeDual;
        private CodigoBarraDual codigoBarraDual;

        /// <summary>
        /// Indica tipo do item a ser impresso.
        /// </summary>
        public TipoDocDual TipoDoc
        {
            get; set;
        }

        /// <summary>
        /// Texto a ser impresso.
        /// </summary>
        public String Texto
        {
            // Kept on DocDual itself rather than passed to textoDual, unlike the style and size
            // properties.
            get; set; }

        /// <summary>
        /// Indica o estilo da fonte do texto a ser impresso.
        /// </summary>
        public EstiloFonteTextoDual EstiloFonteTexto
        {
            // Reads and writes go straight to textoDual. Until set, the value is the enum's zero
            // value.
            get { return this.textoDual.EstiloFonte; }
            set { this.textoDual.EstiloFonte = value; }
        }

        /// <summary>
        /// Indica o tamanho da fonte do texto a ser impresso.
        /// </summary>
        public TamanhoTextoDual TamanhoTexto
        {
            get { return this.textoDual.Tamanho; }
            set { this.textoDual.Tamanho = value; }
        }

        /// <summary>
        /// Tipo de código de barras a ser imprimido.
        /// </summary>
        public TipoCodigoBarraDual TipoCodidogBarra
        {
            // Every barcode property forwards to codigoBarraDual, so a null field here would throw
            // on both get and set.
            get { return this.codigoBarraDual.Tipo; }
            set { this.codigoBarraDual.Tipo = value; }
        }

        /// <summary>
        /// Indica onde o texto do código de barras será impresso, acima ou abaixo.
        /// </summary>
        public CodigoBarraPosicaoTextoDual PosicaoCodigoBarra
        {
            get { return this.codigoBarraDual.Posicao; }
            set { this.codigoBarraDual.Posicao = value; }
        }

        /// <summary>
        /// Indica se o texto referente ao código de barra será impresso. Se o tipo de código de barra for "MaxiCode", o parâmetro deve ser definido como "false".
        /// </summary>
        public bool MostraTextoCodigoBarra
        {
            get { return this.codigoBarraDual.MostraTexto; }
            set { this.codigoBarraDual.MostraTexto = value; }


        }

        /// <summary>
        /// Indica a altura do código de barras.
        /// </summary>
        public CodigoBarraAlturaTextoDual AlturaCodigoBarra
        {
            get { return this.codigoBarraDual.Altura; }
            set { this.codigoBarraDual.Altura = value; }
        }

        /// <summary>
        /// Indica a largura do código de barras.
        /// </summary>
        public CodigoBarraLarguraTextoDual LarguraCodigoBarra
        {
            get { return this.codigoBarraDual.Largura; }
            set { this.codigoBarraDual.Largura = value; }
        }

        /// <summary>
        /// Indica tamanho do QrCode a ser impresso
        /// </summary>
        public QRCodeTamanhoTextoDual TamanhoQRCode
        {
            // Forwards to qrcodeDual.Tamanho, which FormataQRCode turns into the module width.
            get { return this.qrcodeDual.Tamanho; }
            set { this.qrcodeDual.Tamanho = value; }
        }

        /// <summary>
        /// Método construtor da classe DocDual
        /// </summary>
        public DocDual()
        {
            // Texto starts as an empty string rather than null, and TipoDoc starts as Texto.
            TipoDoc = TipoDocDual.Texto;
            Texto = "";
            // The three inner objects must exist before any forwarding property is touched, or
            // those properties throw NullReferenceException. They are created only here.
            textoDual = new TextoDual();
            qrcodeDual = new QRCodeDual();
            codigoBarraDual = new CodigoBarraDual();
        }
    }
}
