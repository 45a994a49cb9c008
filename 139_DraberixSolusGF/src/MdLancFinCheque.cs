using System;

namespace Draberix.Solus.GF
{
    /// <summary>
    /// Classe que representa o lancamento financeiro de cheque
    /// </summary>
    public class MdLancFinCheque
    {
        /// <summary>
        /// Construtor default da classe
        /// </summary>
        public MdLancFinCheque()
        {
            // Cheque always holds an object after construction, so its fields can be filled in
            // directly. Assigning null through the setter removes that guarantee.
            Cheque = new MdCheque();
        }
        /// <summary>
        /// Retorna e atribui a propriedade que representa o código da empresa
        /// </summary>
        public Int32 IdEmpresa { get; set; }
        /// <summary>
        /// Retorna e atribui a propriedade que representa o código do lançamento financeiro de cheque
        /// </summary>
        public Int32 IdLancFinCheque { get; set; }
        /// <summary>
        /// Retorna e atribui a propriedade que representa o código do título financeiro ao qual está vinculado
        /// </summary>
        public Int64 IdLancFinTitulo { get; set; }
        /// <summary>
        /// Retorna e atribui a propriedade que representa o objeto do cheque
        /// </summary>
        public MdCheque Cheque { get; set; }
        /// <summary>
        /// Retorna e atribui a propriedade que representa data e hora da inserção
        /// </summary>
        public DateTime DhInsercao { get; set; }
        /// <summary>
        /// Retorna e atribui a propriedade que representa data e hora da alteração
        /// </summary>
        public DateTime DhAlteracao { get; set; }
    }
}
