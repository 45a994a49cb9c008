using System;

namespace DRABERIX.NFe40.Classes.CRUD.DADOS
{
    /// <summary>
    /// Holds the ICMS and ICMS ST figures of one invoice item when the tax is shared between
    /// states.
    /// </summary>
    public class Partilha
    {
        /// <summary>
        /// Key fields tie the row to a single invoice item within one company.
        /// </summary>
        public int IdEmpresa { get; set; }
        public int IdNotaFiscalEmissao { get; set; }
        /// <summary>
        /// The fields below the Partilha marker are specific to the sharing case; the ones above
        /// repeat those in Icms.
        /// </summary>
        public int IdNotaFiscalEmissaoItem { get; set; }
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

        //---------------------Partilha---------------------

        /// <summary>
        /// Percentual da BC da operação própria
        /// </summary>
        public decimal PercBcOperPropria { get; set; }
        /// <summary>
        /// Sigla da UF para qual é devido o ICMS ST da operação
        /// </summary>
        public string UFSt { get; set; }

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
