using System.Collections.Generic;

namespace Draberix.Automacao.SAT.Estrutura
{
    /// <summary>
    /// Body of a sale. The constructor leaves every group null, including the Detalhamento list, so
    /// callers must create each one before adding items or payments. Item order in Detalhamento
    /// must match nItem.
    /// </summary>
    public class InformacoesCFe
    {
        /// <summary>
        /// Grupo de identificação do extrato da CF-e-SAT.
        /// </summary>
        public Ide ide;
        /// <summary>
        /// Grupo de identificação do Emitente do extrato.
        /// </summary>
        public Emitente emit;
        /// <summary>
        /// Grupo de identificação do Destinatário do extrato.
        /// </summary>
        public Destinatario dest;
        /// <summary>
        /// Grupo de identificação do local de entrega
        /// </summary>
        public Entrega entrega;
        /// <summary>
        /// Grupo de detalhamento dos produtos.
        /// </summary>
        public List<det> Detalhamento;
        /// <summary>
        /// Grupo de totais
        /// </summary>
        public Total total;
        /// <summary>
        /// Grupo de informações dos pagamentos.
        /// </summary>
        public Pagamento pgto;
        /// <summary>
        /// Grupo de informações adicionais
        /// </summary>
        public InformacoesAdicionais infAdic;

        public InformacoesCFe()
        {
        }
    }
}
