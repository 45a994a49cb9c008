using System;

namespace DRABERIX.NFe40.Classes.CRUD.DADOS
{
    /// <summary>
    /// ISS totals of the invoice together with the PIS and COFINS of services.
    /// </summary>
    public class IssTotal
    {
        public int IdEmpresa { get; set; }
        /// <summary>
        /// One row per invoice; the values are expected to match the sums of the Iss items.
        /// </summary>
        public int IdNotaFiscalEmissao { get; set; }
        /// <summary>
        /// Valor total serviço
        /// </summary>
        public decimal VlrServico { get; set; }
        /// <summary>
        /// Valor total bade ISS 
        /// </summary>
        public decimal VlrBaseIss { get; set; }
        /// <summary>
        /// Valor total ISS
        /// </summary>
        public decimal VlrIss { get; set; }
        /// <summary>
        /// Valor total PIS
        /// </summary>
        public decimal VlrPis { get; set; }
        /// <summary>
        /// Valor total COFINS 
        /// </summary>
        public decimal VlrCofins { get; set; }
        /// <summary>
        /// Data da prestação do serviço
        /// </summary>
        public DateTime DataPrestacaoServico { get; set; }
        /// <summary>
        /// Valor da redução B.C ISS
        /// </summary>
        public decimal VlrReducaoBcIss { get; set; }
        /// <summary>
        /// Valor das outras retenções
        /// </summary>
        public decimal VlrOutrasRetencoesIss { get; set; }
        /// <summary>
        /// Valor do desconto incondicionado ISS
        /// </summary>
        public decimal VlrDescontoIncondIss { get; set; }
        /// <summary>
        /// Valor do desconto condicionado ISS
        /// </summary>
        public decimal VlrDescontoCondIss { get; set; }
        /// <summary>
        /// Valor da retençãp ISS
        /// </summary>
        public decimal VlrRetencaoIss { get; set; }
        /// <summary>
        /// Código de regime especial de tributação
        /// </summary>
        public int CodRegimeEspecial { get; set; }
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
