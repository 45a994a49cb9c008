using System;

namespace DRABERIX.NFe40.Classes.CRUD.DADOS
{
    /// <summary>
    /// ICMS retained on transport, with the base, rate, CFOP and municipality of the taxable event.
    /// </summary>
    public class RetencaoIcms
    {
        public int IdEmpresa { get; set; }
        public int IdNotaFiscalEmissao { get; set; }
        /// <summary>
        /// Service value from which the retention base is taken.
        /// </summary>
        public decimal VlrServico { get; set; }
        /// <summary>
        /// Base de cálculo da retenção do ICMS
        /// </summary>
        public decimal VlrBaseRetIcms { get; set; }
        /// <summary>
        /// Alíquota da retenção
        /// </summary>
        public decimal PercAliquotaRetencao { get; set; }
        /// <summary>
        /// Valor do ICMS retido
        /// </summary>
        public decimal VlrRetIcms { get; set; }
        /// <summary>
        /// Código fiscal de operações e prestações
        /// </summary>
        public string CodCfop { get; set; }
        /// <summary>
        /// Código do município de ocorrência do fato gerador
        /// </summary>
        public string CodIbge { get; set; }
        /// <summary>
        /// Data e hora da inserção
        /// </summary>
        public DateTime DataHoraInsercao { get; set; }
        /// <summary>
        /// Data e hora da alteração
        /// </summary>
        public DateTime DataHotaAlteracao { get; set; }
    }
}
