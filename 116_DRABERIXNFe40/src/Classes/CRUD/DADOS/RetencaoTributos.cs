using System;

namespace DRABERIX.NFe40.Classes.CRUD.DADOS
{
    /// <summary>
    /// Federal taxes retained on the invoice, with the IRRF and social security bases.
    /// </summary>
    public class RetencaoTributos
    {
        public int IdEmpresa { get; set; }
        public int IdNotaFiscalEmissao { get; set; }
        /// <summary>
        /// Valor do PIS retido
        /// </summary>
        public decimal VlrRetPis { get; set; }
        /// <summary>
        /// Valor do COFINS retido
        /// </summary>
        public decimal VlrRetCofins { get; set; }
        /// <summary>
        /// Valor do CSSL retido
        /// </summary>
        public decimal VlrRetCsll { get; set; }
        /// <summary>
        /// Base de cálculo do IRRF
        /// </summary>
        public decimal VlrBaseIrrf { get; set; }
        /// <summary>
        /// Valor do IRRF retido
        /// </summary>
        public decimal VlrRetIrrf { get; set; }
        /// <summary>
        /// Base de cálculo do conjunto de impostos, taxas e contribuções de interesse das entidades
        /// de previdência social retido
        /// </summary>
        public decimal VlrBasePrev { get; set; }
        /// <summary>
        /// Valor dos impostos, taxas e contribuições de interesse das entidades de previdência social retido
        /// </summary>
        public decimal VlrRetPrev { get; set; }
        /// <summary>
        /// Data e hora de inserção
        /// </summary>
        public DateTime DataHoraInsercao { get; set; }
        /// <summary>
        /// Data e hora de alteração
        /// </summary>
        public DateTime DataHoraAlteracao { get; set; }
    }
}
