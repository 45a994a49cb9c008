using System;

namespace Draberix.Solus.GF
{
    /// <summary>
    /// Classe que representa o cadastro do rateio do títulos fiannceiro
    /// </summary>
    public class MdLancFinTituloRateio
    {
        /// <summary>
        /// Retorna e atribui a propriedade que representa o código da empresa
        /// </summary>
        public Int32 IdEmpresa { get; set; }
        /// <summary>
        /// Retorna e atribui a propriedade que representa o lançamento financeiro de título rateio
        /// </summary>
        public Int32 idLancFinTituloRateio { get; set; }
        /// <summary>
        /// Retorna e atribui a propriedade que representa o título financeiro
        /// </summary>
        public Int64 IdLancFinTitulo { get; set; }
        /// <summary>
        /// Retorna e atribui a propriedade que representa o código do centro de custo
        /// </summary>
        public Int32 IdCentroCusto { get; set; }
        /// <summary>
        /// Retorna e atribui a propriedade que representa o código do plano de conta
        /// </summary>
        public Int32 IdPlanoConta { get; set; }
        /// <summary>
        /// Retorna e atribui a propriedade que representa o valor do rateio
        /// </summary>
        public Decimal VlrRateio { get; set; }
        /// <summary>
        /// Retorna e atribui a propriedade que representa data de inserção
        /// </summary>
        public DateTime DhInsercao { get; set; }
        /// <summary>
        /// Retorna e atribui a propriedade que representa a data de Alteração
        /// </summary>
        public DateTime DhAlteracao { get; set; }

    }
}
