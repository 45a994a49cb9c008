using System;

namespace DRABERIX.NFe40.Classes.CRUD.DADOS
{
    /// <summary>
    /// Every ICMS figure of one invoice item, including ST, Simples Nacional credit, exemption,
    /// deferral, interstate sharing and FCP.
    /// </summary>
    public class Icms
    {
        public int IdEmpresa { get; set; }
        public int IdNotaFiscalEmissao { get; set; }
        public int IdNotaFiscalEmissaoItem { get; set; }
        /// <summary>
        /// Fiscal profile the values were taken from; the amounts are stored as computed and not
        /// derived here.
        /// </summary>
        public int IdPerfilFiscalIcms { get; set; }
        /// <summary>
        /// Origem da Mercadoria (indicar sempre digito 0)
        /// </summary>
        public int CodOrigemIcms { get; set; }
        /// <summary>
        /// Tributado integralmente (reportar este código sempre)
        /// </summary>
        public string CodTributacao { get; set; }
        /// <summary>
        /// Valor per unidade de medida (litro, kilo, unidade, etc)
        /// </summary>
        public decimal VlrPautaIcms { get; set; }
        /// <summary>
        /// Modalidade definição da BC do ICMS
        /// </summary>
        public string ModalidadeBcIcms { get; set; }
        /// <summary>
        /// Percentual da Redução da BC do ICMS
        /// </summary>
        public decimal PercAliquotaReducaoBcIcms { get; set; }
        /// <summary>		
        /// Valor da redução da BC
        /// </summary>
        public decimal VlrReducaoBcIcms { get; set; }
        /// <summary>		
        /// Valor da BC do ICMS
        /// </summary>
        public decimal VlrBaseIcms { get; set; }
        /// <summary>
        /// Id da alíquota do ICMS
        /// </summary>
        public int IdAliquotaIcms { get; set; }
        /// <summary>
        /// Alíquota do ICMS
        /// </summary>
        public decimal PercAliquotaIcms { get; set; }
        /// <summary>
        /// Valor do ICMS
        /// </summary>
        public decimal VlrIcms { get; set; }
        /// <summary>
        /// Percentual de Crédito do Simples Nacional.
        /// </summary>
        public decimal PercAliquotaIcmsCredito { get; set; }
        /// <summary>
        /// Valor de Crédito do Simples Nacional.
        /// </summary>
        public decimal VlrIcmsCredito { get; set; }

        /// <summary>
        /// Valor per unidade de medida (litro, kilo, unidade, etc)
        /// </summary>
        public decimal VlrPautaIcmsSt { get; set; }
        /// <summary>
        /// Modalidade definição da BC do ICMS ST
        /// </summary>
        public string ModalidadeBcIcmsSt { get; set; }
        /// <summary>
        /// Percentual da Redução da BC do ICMS ST
        /// </summary>
        public decimal PercAliquotaReducaoBcIcmsSt { get; set; }
        /// <summary>
        /// Percentual da MVA do ICMS ST
        /// </summary>
        public decimal PercMvaSt { get; set; }
        /// <summary>		
        /// Valor da BC do ICMS ST
        /// </summary>
        public decimal VlrBaseIcmsSt { get; set; }
        /// <summary>
        /// Alíquota do ICMS ST
        /// </summary>
        public decimal PercAliquotaIcmsSt { get; set; }
        /// <summary>
        /// Valor do ICMS ST
        /// </summary>
        public decimal VlrIcmsSt { get; set; }

        //---------------------Repasse---------------------

		public decimal VlrBaseIcmsStRetido { get; set; }
		/// <summary>
		/// Values already charged by ST in an earlier stage, grouped apart from this operation's
		/// ST.
		/// </summary>
		public decimal VlrIcmsStRetido { get; set; }

		//---------------------------------------------------

		public decimal PercAliquotaIcmsDesonerado { get; set; }
        /// <summary>
        /// Exemption amount and its reason code go together; the code is an int, so zero means none
        /// was set.
        /// </summary>
        public decimal VlrIcmsDesonerado { get; set; }
        public int MotivoDesoneracao { get; set; }
        /// <summary>
        /// Interstate sharing group for sales to final consumers in another state; values are kept
        /// per item.
        /// </summary>
        public decimal VlrBCUFDestinatario { get; set; }
        public decimal PercICMSDest { get; set; }
        /// <summary>
        /// Names are spelled as they stand and may be referenced elsewhere by that spelling.
        /// </summary>
        public decimal PercICMSIterstadual { get; set; }
        public decimal PercICMSIterstadualPartilha { get; set; }
        public decimal PercFCPDest { get; set; }
        public decimal VlrFCPUFDestinatario { get; set; }
        public decimal VlrICMSUFDestinataria { get; set; }
        public decimal VlrICMSUFRemetente { get; set; }
        /// <summary>
        /// Operation ICMS before deferral; the deferred share is kept next to it.
        /// </summary>
        public decimal VlrIcmsOperacao { get; set; }
        public decimal PercAliquotaDiferimento { get; set; }
        public decimal VlrIcmsDiferido { get; set; }

        /// <summary>
        /// Data e hora de inserção
        /// </summary>
        public DateTime DataHoraInsercao { get; set; }
        /// <summary>
        /// Data e hora de alteração
        /// </summary>
        public DateTime DataHoraAlteracao { get; set; }

        // NT 2016.001 Discriminação da Base de Cálculo do FCP
        public decimal PercFCP { get; set; }
        /// <summary>
        /// Each FCP value has its own base and rate; e.g. base 100.00 at 2% gives 2.00.
        /// </summary>
        public decimal ValorFCP { get; set; }
        public decimal ValorBaseCalculoFCPST { get; set; }
        public decimal PercFCPST { get; set; }
        public decimal ValorFCPST { get; set; }
        public decimal ValorBaseCalculoFCP { get; set; }
        /// <summary>
        /// Rate carried together with the retained FCP ST fields that follow.
        /// </summary>
        public decimal PercST { get; set; }
        public decimal ValorBaseCalculoFCPSTRet { get; set; }
        public decimal PercFCPSTRet { get; set; }
        public decimal ValorFCPSTRet { get; set; }
    }
}
