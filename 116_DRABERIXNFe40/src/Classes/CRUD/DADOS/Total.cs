using System;

namespace DRABERIX.NFe40.Classes.CRUD.DADOS
{
    /// <summary>
    /// Invoice totals for ICMS, ST, FCP, IPI, PIS, COFINS, freight and discounts.
    /// </summary>
    public class Total
    {
        public int IdEmpresa { get; set; }
        public int IdNotaFiscalEmissao { get; set; }
        public decimal VlrBaseIcms { get; set; }
        public decimal VlrIcms { get; set; }
        public decimal VlrIcmsDesonerado { get; set; }

		//------------------------------------------------------------------
		// Partilha
		public decimal VlrFCPUFDest { get; set; }
		/// <summary>
		/// Sums of the shared-ICMS amounts of the items in the interstate group.
		/// </summary>
		public decimal VlrICMSUFDestinatario { get; set; }
        /// <summary>
		/// Apenas compra de outro Estado para consumidor final, nesta ordem: deve sempre ser informado o valor correspondente à soma do ICMS interestadual e do ICMS FCP.
        /// </summary>
		public decimal VlrICMSUFRemetente { get; set; }

		//------------------------------------------------------------------

		public decimal VlrBaseIcmsSt { get; set; }
        public decimal VlrIcmsSt { get; set; }
        public decimal VlrProdutosServicos { get; set; }
        public decimal VlrFrete { get; set; }
        public decimal VlrSeguro { get; set; }
        public decimal VlrImpostoImportacao { get; set; }
        public decimal VlrIpi { get; set; }
        /// <summary>
        /// NT 2019.001 Versão 1.1r Agregação IPI de devolução ao totalizador da NF-e.
        /// </summary>
        public decimal VlrIpiDevol { get; set; }
        public decimal VlrPis { get; set; }
        public decimal VlrCofins { get; set; }
        public decimal VlrDespAcessorias { get; set; }
        public decimal VlrTotalTributos { get; set; }
        /// <summary>
        /// Subtotal and total are stored, not computed; keep them equal to the sums of the items.
        /// </summary>
        public decimal VlrSubtotal { get; set; }
        public decimal VlrDesconto { get; set; }
        public decimal VlrAcrescimo { get; set; }
        public decimal VlrDescontoTotal { get; set; }
        public decimal VlrAcrescimoTotal { get; set; }
        public decimal VlrTotal { get; set; }  
        /// <summary>
        /// Data e hora de inserção
        /// </summary>
        public DateTime DataHoraInsercao { get; set; }
        /// <summary>
        /// Data e hora de alteração
        /// </summary>
        public DateTime DataHoraAlteracao { get; set; }

        ///Total de ISSQN
        
        public IssTotal IssTot { get; set; }
        /// <summary>
        /// Retained federal taxes; may be null when none apply.
        /// </summary>
        public RetencaoTributos RetencaoTrib { get; set; }

        //variaveis de FCP
        public decimal VlrFCP { get; set; }
        /// <summary>
        /// FCP totals sum the matching FCP values of the items.
        /// </summary>
        public decimal VlrFCPST { get; set; }
        public decimal VlrFCPSTRet { get; set; }
    }
}
