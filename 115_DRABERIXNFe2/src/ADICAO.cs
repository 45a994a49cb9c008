namespace DRABERIX.NFe2
{
    /// <summary>
    /// One addition of an import declaration, linked to its import through IDITEMIMPORTACAO.
    /// </summary>
    public class ADICAO
    {
        public ADICAO()
        {
        }

        /// <summary>
        /// IDENTIFICADOR DA TABELA ITEMIMPORTACAO
        /// </summary>
        public int IDITEMIMPORTACAO { get; set; }

        /// <summary>
        /// IDENTIFICADOR DA TABELA
        /// </summary>
        public int IDITEMADICAO { get; set; }

        /// <summary>
        /// NUMADICAO
        /// </summary>
        public int NUMADICAO { get; set; }

        /// <summary>
        /// NUMSEQADICAO
        /// </summary>
        public int NUMSEQADICAO { get; set; }

        /// <summary>
        /// CODFABRICESTRANG
        /// </summary>
        public string CODFABRICESTRANG { get; set; }

        /// <summary>
        /// VLRDESCITEMDI
        /// </summary>
        public decimal VLRDESCITEMDI { get; set; }

        /// <summary>
        /// Atribui os valores da variavel bsADICAO na tabela
        /// </summary>
        /// <param name="tb"></param>
        public void Assign(ADICAO tb)
        {
             // The copy includes both ids, so after Assign this instance points at the same rows
             // as the source.
             this.IDITEMIMPORTACAO = tb.IDITEMIMPORTACAO;
             this.IDITEMADICAO = tb.IDITEMADICAO;
             this.NUMADICAO  = tb.NUMADICAO;
             this.NUMSEQADICAO  = tb.NUMSEQADICAO;
             this.CODFABRICESTRANG  = tb.CODFABRICESTRANG;
             this.VLRDESCITEMDI  = tb.VLRDESCITEMDI;
        }
    }
}
