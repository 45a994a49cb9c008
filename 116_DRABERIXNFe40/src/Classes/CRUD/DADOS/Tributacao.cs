/*
 * Gathers the tax data of one invoice item, keyed by company, invoice and item ids: CFOP, NCM and
 * related codes, total tax value and percentage, return figures, and one object per tax kind.
 * Amounts are decimal and default to 0. The tax objects are references that stay null until
 * assigned, so readers must check them before use.
 */
namespace DRABERIX.NFe40.Classes.CRUD.DADOS
{
    using System;

    public class Tributacao
    {
        public int IdEmpresa { get; set; }

        public int IdNotaFiscalEmissao { get; set; }

        public int IdNotaFiscalEmissaoItem { get; set; }

        public bool TributadoUnidade { get; set; }

        public int IdPerfilFiscal { get; set; }

        public string CodCfop { get; set; }

        public decimal VlrTotalTributos { get; set; }

        public decimal PercTotalTributos { get; set; }

        public string CodNcm { get; set; }

        public string CodNVE { get; set; }

        public string CodCEST { get; set; }

        public string indEscala { get; set; }

        public string CNPJFab { get; set; }

        public string CodBenef { get; set; }

        public string ExcecaoTipi { get; set; }

        public decimal PercDevolucao { get; set; }

        public decimal VlrIpiDevolucao { get; set; }

        public DateTime DatahoraInsercao { get; set; }

        public DateTime DatahoraAlteracao { get; set; }

        public Icms Icms { get; set; }

        public Partilha Partilha { get; set; }

        public Repasse Repasse { get; set; }

        public IPI Ipi { get; set; }

        public II II { get; set; }

        /// <summary>
        /// Pis and Cofins share the PisCofins type yet are separate instances; filling one leaves
        /// the other null.
        /// </summary>
        public PisCofins Pis { get; set; }

        public PisCofins Cofins { get; set; }

        public Iss Iss { get; set; }
    }
}
