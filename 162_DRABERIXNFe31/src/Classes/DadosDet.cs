namespace DRABERIX.NFe31.Classes
{
    /// <summary>
    /// Guarda os dados do item da nota
    /// </summary>
    public class DadosDet
    {
        public int detId;
        public int numItemNf;
        public string informacaoAdicionalProduto;
        public int infNfeId;
        /// <summary>
        /// AddNota dereferences prod and imposto without null checks, so both must be set.
        /// </summary>
        public DadosProduto prod;
        public DadosImpostos imposto;
    }
}
