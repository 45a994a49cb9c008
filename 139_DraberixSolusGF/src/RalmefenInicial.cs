using System;
using System.Collections.Generic;
using Draberix.Solus.GB;

namespace Draberix.Solus.GF
{
    /// <summary>
    /// Struct que representa todos os dados iniciais para uma transação.
    /// </summary>
    public struct RalmefenInicial
    {
        /// <summary>
        /// Retorna e atribui a propriedade que representa id de referência.
        /// </summary>
        public Int32 idRef;
        /// <summary>
        /// Retorna e atribui a propriedade que representa a data de emissão.
        /// </summary>
        public DateTime dtEmissao;
        /// <summary>
        /// Retorna e atribui a propriedade que representa o valor total.
        /// </summary>
        public Decimal vlrTotal;
        /// <summary>
        /// Retorna e atribui a propriedade que representa o código da loja.
        /// </summary>
        public Int32 codLoja;
        /// <summary>
        /// Retorna e atribui a propriedade que representa o código do usuário logado.
        /// </summary>
        public Int32 codUser;
        /// <summary>
        /// Retorna e atribui a propriedade que representa a origem do título financeiro.
        /// </summary>
        public EnmOrigemLancamento aOrigemLancamento;
        /// <summary>
        /// Retorna e atribui a propriedade que representa o código do cliente ou fornecedor.
        /// </summary>
        public Int32 oCodCliForn;
        /// <summary>
        /// Retorna e atribui a propriedade que representa se é crédito ou débito.
        /// </summary>
        public EnmTipoLancamento oTipoLancamento;
        /// <summary>
        /// Retorna e atribui a propriedade que representa os itens da Venda, Compra, etc.
        /// </summary>
        public List<MdBuscaProd> ItensVenda;
        /// <summary>
        /// Retorna e atribui a propriedade que representa a identificação do título
        /// </summary>
        public string idNumTitulo;

        /// <summary>
        /// Índice de condição de pagamento
        /// </summary>
        public Int32 IndiceCondicaoPagamento;
    }
}
