using System;

namespace Draberix.Solus.GF
{
    /// <summary>
    /// Classe que representa o rateio
    /// </summary>
    public class MdRateio
    {
        /// <summary>
        /// Retorna e atribui a propriedade que representa o codigo do centro de custo.
        /// </summary>
        public Int32 CodCentroCusto;
        /// <summary>
        /// Retorna e atribui a propriedade que representa o codigo do plano de contas
        /// </summary>
        public Int32 CodPlanoDeContas;
        /// <summary>
        /// Retorna e atribui a propriedade que representa a descricao do centro de custo. 
        /// </summary>
        public String DescricaoCentroCusto;
        /// <summary>
        /// Retorna e atribui a propriedade que representa a descricao do plano de contab
        /// </summary>
        public String DescricaoPlanoContas;
        /// <summary>
        /// Retorna e atribui a propriedade que representa o valor do rateio. 
        /// </summary>
        public Decimal VlrRateio;
        /// <summary>
        /// Retorna e atribui a propriedade que representa se e referente ao rateio administrativo. 
        /// </summary>
        public bool IsAdministradora;
        /// <summary>
        /// Retorna & atribui a propriedade que representa o percentual de rateio em relação ao total da venda
        /// </summary>
        public decimal PercEmRelacaoAoTotal;
    }
}
