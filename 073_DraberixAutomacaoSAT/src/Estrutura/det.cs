using Draberix.Framework.Core;

namespace Draberix.Automacao.SAT.Estrutura
{
    /// <summary>
    /// One item line. nItem starts at 1 and rises by one per item, in the same order as the
    /// Detalhamento list; for example, three items are numbered 1, 2, 3.
    /// </summary>
    public class det
    {
        /// <summary>
        /// Número contendo a sequência do item no extrato demonstrativo do CF-e-SAT. Deve ser iniciado em 1 e estar em ordem crescente sequencial. (Obs.: a ordem em que os itens aparecem no extrato é a mesma em que os itens são informados no CF-e-SAT).
        /// </summary>
        public int nItem;
        /// <summary>
        /// Grupo de detalhamento de "prod"
        /// </summary>
        public Prod prod;
        /// <summary>
        /// Grupo de detalhamento dos "impostos".
        /// </summary>
        public Imposto imposto;
        /// <summary>
        /// Informações adicionais do documento
        /// Obs: Informações adicionais de interesse do Contribuinte relativas ao detalhamento do produto.
        /// </summary>
        public string infAdProd;
    }
}
