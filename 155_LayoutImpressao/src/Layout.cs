/*
 * Holds the print settings that the layout subclasses inherit: header and seller titles, advance
 * count, service-fee text, beep flag, item description style and general parameters. All of them
 * are plain read-write properties with defaults and no validation.
 */
namespace LayoutImpressao
{
    public class Layout
    {
        #region Membros
        /// <summary>
        /// Each Layout creates its own ParamGeral instance, and the setter replaces it, null
        /// included, so a shared instance must be assigned explicitly.
        /// </summary>
        private Draberix.Solus.Param.ParamGeral paramGeral = new Draberix.Solus.Param.ParamGeral();
        private string tituloCabecalho = "";
        private string tituloVendedor = "";
        private int numAvanco = 0;
        private string textoTaxaServico = "";
        private bool imprimeSinalSonoro = false;
        /// <summary>
        /// Kept as an int and cast both ways by EstiloImpItem, so the default 0 reads back as
        /// Extendido, the first enum member.
        /// </summary>
        private int estiloImpressaoDescrItem = 0;
        #endregion

        #region Construtores
        public Layout()
        {}
        #endregion

        #region Propriedades
        public string TituloCabecalho
        {
            set { tituloCabecalho = value; }
            get { return tituloCabecalho; }
        }
        public string TituloVendedor
        {
            set { tituloVendedor = value; }
            get { return tituloVendedor; }
        }
        public int NumAvanco
        {
            set { numAvanco = value; }
            get { return numAvanco; }
        }
        public string TextoTaxaServico
        {
            set { textoTaxaServico = value; }
            get { return textoTaxaServico; }
        }
        public bool ImprimeSinalSonoro
        {
            set { imprimeSinalSonoro = value; }
            get { return imprimeSinalSonoro; }
        }
        public EstiloLayoutImpressao EstiloImpItem
        {
            // The cast does not validate, so an undefined enum value passed in is stored and
            // returned unchanged.
            set { estiloImpressaoDescrItem = (int)value; }
            get { return (EstiloLayoutImpressao)estiloImpressaoDescrItem; }
        }
        public Draberix.Solus.Param.ParamGeral ParametrosGerais
        {
            set { paramGeral = value; }
            get { return paramGeral; }
        }
        #endregion

        public enum EstiloLayoutImpressao
        {
            Extendido,
            Reduzido,
            QuebraLinha,
            SemSeparacoes
        };
    }
}
