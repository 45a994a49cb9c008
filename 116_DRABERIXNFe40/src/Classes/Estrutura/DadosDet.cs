/*
 * One item record: numItemNf, text and nested DadosProduto, DadosImpostos and
 * DadosImpostoDevolucao objects that start null.
 */
namespace DRABERIX.NFe40.Classes.Estrutura
{
    public class DadosDet
    {
        public int detId;
        public int numItemNf;
        public string informacaoAdicionalProduto;
        public int infNfeId;
        public DadosProduto prod;
        public DadosImpostos imposto;
        public DadosImpostoDevolucao impostoDevol;
    }
}
