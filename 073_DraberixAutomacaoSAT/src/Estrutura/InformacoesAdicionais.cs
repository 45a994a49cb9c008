namespace Draberix.Automacao.SAT.Estrutura
{
    /// <summary>
    /// A single free-text field, reached from InformacoesCFe as infAdic.
    /// </summary>
    public class InformacoesAdicionais
    {
        /// <summary>
        /// Texto de uso livre destinado a informação de interesse dos contribuintes, item obrigatório para CDCe na impressora do checkout
        /// </summary>
        public string infCpl;
    }
}
