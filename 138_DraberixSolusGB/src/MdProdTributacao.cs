/*
 * Holds the tax data of one product as looked up for a sale: CFOP, NCM and origin codes, then
 * groups of profile ids, CST codes and rates for ICMS, PIS, COFINS, ISS and IPI, plus SPED type,
 * national, imported, state and municipal rates, ICMS-ST fields, CEST and FCP. It stores values
 * only. The constructor sets strings to empty and numbers to zero, except the two ICMS base-mode
 * fields, which start at -1.
 */
using System;


namespace Draberix.Solus.GB
{
    /// <summary>
    /// Classe que representa a tributacao de um produto. Ela é utilizada na busca de um produto, tendo por finalidade poder identificar
    /// a tributação de acordo com o produto, fazendo sempre a verificação de exceção da tributação.
    /// </summary>
    [Serializable()]
    public class MdProdTributacao
    {
        public string CodCfop { get; set; }
        public string CodNcm { get; set; }
        public string ExcecaoTipi { get; set; }
        /// <summary>
        /// Id* fields are integer keys that start at 0, while Perc* and Vlr* amounts are decimal so
        /// rates keep their exact decimal digits.
        /// </summary>
        public int IdPerfilFiscal { get; set; }
        public int IdPerfilIcms { get; set; }
        public int CodOrigemIcms { get; set; }
        public string CodTributacao { get; set; }
        
        /// <summary>
        /// The ICMS rate is kept both as its id and as its percentage; nothing in this class links
        /// the two, so each must be set on its own.
        /// </summary>
        public int IdAliquotaIcms { get; set; }
        public decimal PercAliquotaIcms { get; set; }
        public decimal VlrPautaIcms { get; set; }
        public string CodTotParcial { get; set; }

        /// <summary>
        /// PIS and COFINS have parallel fields, each with profile id, CST code, rate id, percentage
        /// and revenue-nature code.
        /// </summary>
        public int IdPerfilPis { get; set; }
        public string CodCstPis { get; set; }
        public int IdAliquotaPis { get; set; }
        public decimal PercAliquotaPis { get; set; }
        public string CodNaturezaReceitaPis { get; set; }
        public int IdPerfilCofins { get; set; }
        public string CodCstCofins { get; set; }
        public int IdAliquotaCofins { get; set; }
        public decimal PercAliquotaCofins { get; set; }
        public string CodNaturezaReceitaCofins { get; set; }

        public int IdPerfilIss { get; set; }
        public int IdAliquotaIss { get; set; }
        public decimal PercAliquotaIss { get; set; }

        public int IdPerfilIpi { get; set; }
        public string CodCstIpi { get; set; }
        public int IdAliquotaIpi { get; set; }
        public decimal PercAliquotaIpi { get; set; }
        public string CodClasseEnquadramentoIpi { get; set; }
        public string CodEnquadramentoIpi { get; set; }
        public string CodSeloControleIpi { get; set; }
        public int QtdeSeloControleIpi { get; set; }

        /// <summary>
        /// The SPED product type is kept as a string, like the other Cod* fields, so leading zeros
        /// in a code survive.
        /// </summary>
        public string CodTipoProdutoSped { get; set; }
        public decimal PercAliquotaNacional { get; set; }
        public decimal PercAliquotaImportado { get; set; }
        public decimal PercAliquotaEstadual { get; set; }
        public decimal PercAliquotaMunicipal { get; set; }

        public decimal VlrAliqPis { get; set; }
        public decimal VlrBaseCalcPis { get; set; }
        public decimal VlrAliqCofins { get; set; }
        public decimal VlrBaseCalcCofins { get; set; }

        /// <summary>
        /// Unlike the other numbers these start at -1, so a base-calculation mode of 0 read from
        /// data can be told apart from one never assigned.
        /// </summary>
        public int ModalidadeBcIcms { get; set; }
        public int ModalidadeBcIcmsSt { get; set; }
        public int MotivoDesoneracaoIcms { get; set; }
        public decimal PercAliquotaIcmsST { get; set; }
        public decimal PercAliquotaMva { get; set; }
        public decimal PercAliquotaRedBcIcms { get; set; }
        public decimal PercAliquotaIcmsDeson { get; set; }

        /// <summary>
        /// The NFC-e ICMS rate is kept apart from PercAliquotaIcms and also starts at 0.
        /// </summary>
        public decimal PercAliqIcmsNFCe { get; set; }
        public string CodCest { get; set; }
        public string CodBenef { get; set; }

        public decimal AliqFCP { get; set; }

        /// <summary>
        /// Each field is assigned one by one; a new field must be added here if it should start at
        /// something other than its type default, since strings otherwise start null.
        /// </summary>
        public MdProdTributacao()
        {
            CodCfop = "";
            CodNcm = "";
            ExcecaoTipi = "";
            IdPerfilFiscal = 0;
            IdPerfilIcms = 0;
            CodOrigemIcms = 0;
            CodTributacao = "";
            IdAliquotaIcms = 0;
            PercAliquotaIcms = 0.0M;
            VlrPautaIcms = 0.0M;
            CodTotParcial = "";
            IdPerfilPis = 0;
            CodCstPis = "";
            IdAliquotaPis = 0;
            PercAliquotaPis = 0.0M;
            CodNaturezaReceitaPis = "";
            IdPerfilCofins = 0;
            CodCstCofins = "";
            IdAliquotaCofins = 0;
            PercAliquotaCofins = 0.0M;
            CodNaturezaReceitaCofins = "";
            IdPerfilIss = 0;
            IdAliquotaIss = 0;
            PercAliquotaIss = 0.0M;
            IdPerfilIpi = 0;
            CodCstIpi = "";
            IdAliquotaIpi = 0;
            PercAliquotaIpi = 0.0M;
            CodClasseEnquadramentoIpi = "";
            CodEnquadramentoIpi = "";
            CodSeloControleIpi = "";
            QtdeSeloControleIpi = 0;
            CodTipoProdutoSped = "";
            PercAliquotaNacional = 0.0M;
            PercAliquotaImportado = 0.0M;
            PercAliquotaEstadual = 0.0M;
            PercAliquotaMunicipal = 0.0M;
            VlrAliqPis = 0.0M;
            VlrBaseCalcPis = 0.0M;
            VlrAliqCofins = 0.0M;
            VlrBaseCalcCofins = 0.0M;
            ModalidadeBcIcms = -1;
            ModalidadeBcIcmsSt = -1;
            MotivoDesoneracaoIcms = 0;
            PercAliquotaIcmsST = 0.0M;
            PercAliquotaMva = 0.0M;
            PercAliquotaRedBcIcms = 0.0M;
            PercAliquotaIcmsDeson = 0.0M;
            PercAliqIcmsNFCe = 0.0M;
            CodCest = "";
            AliqFCP = 0.0M;
        }
    }
}
