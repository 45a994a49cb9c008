/*
 * Holds data that driver calls fill and callers read: twenty report slots, ICMS and ISSQN rate
 * entries with base and accumulated values, fiscal totals, and twenty non-fiscal totals with their
 * adjustment totals. Constructors create every nested object up front, so callers can write into
 * any slot without null checks. Most decimal fields start at 0.00m. Every class is marked
 * [Serializable], which lets formatter-based serialization persist or copy whole instances.
 */
using System;

namespace Draberix.Automacao.ECF
{
    [Serializable]
    public class RelatoriosIF
    {
        public RelatorioIF R01 { get; set; }
        public RelatorioIF R02 { get; set; }
        public RelatorioIF R03 { get; set; }
        public RelatorioIF R04 { get; set; }
        public RelatorioIF R05 { get; set; }
        public RelatorioIF R06 { get; set; }
        public RelatorioIF R07 { get; set; }
        public RelatorioIF R08 { get; set; }
        public RelatorioIF R09 { get; set; }
        public RelatorioIF R10 { get; set; }
        public RelatorioIF R11 { get; set; }
        public RelatorioIF R12 { get; set; }
        public RelatorioIF R13 { get; set; }
        public RelatorioIF R14 { get; set; }
        public RelatorioIF R15 { get; set; }
        public RelatorioIF R16 { get; set; }
        public RelatorioIF R17 { get; set; }
        public RelatorioIF R18 { get; set; }
        public RelatorioIF R19 { get; set; }
        public RelatorioIF R20 { get; set; }

        /// <summary>
        /// Each slot receives its own new instance, so no slot is null and no two slots share an
        /// object.
        /// </summary>
        public RelatoriosIF()
        {
            this.R01 = new RelatorioIF();
            this.R02 = new RelatorioIF();
            this.R03 = new RelatorioIF();
            this.R04 = new RelatorioIF();
            this.R05 = new RelatorioIF();
            this.R06 = new RelatorioIF();
            this.R07 = new RelatorioIF();
            this.R08 = new RelatorioIF();
            this.R09 = new RelatorioIF();
            this.R10 = new RelatorioIF();
            this.R11 = new RelatorioIF();
            this.R12 = new RelatorioIF();
            this.R13 = new RelatorioIF();
            this.R14 = new RelatorioIF();
            this.R15 = new RelatorioIF();
            this.R16 = new RelatorioIF();
            this.R17 = new RelatorioIF();
            this.R18 = new RelatorioIF();
            this.R19 = new RelatorioIF();
            this.R20 = new RelatorioIF();
        }
    }

    [Serializable]
    public class IcmsIF : AliquotaIF
    {
        public decimal VlrBaseCalculo { get; set; }

        public decimal VlrAcumulado { get; set; }

        public IcmsIF()
        {
            this.VlrBaseCalculo = 0.00m;
            this.VlrAcumulado = 0.00m;
        }
    }

    [Serializable]
    public class IssqnIF : AliquotaIF
    {
        public decimal VlrBaseCalculo { get; set; }

        public decimal VlrAcumulado { get; set; }

        public IssqnIF()
        {
            this.VlrBaseCalculo = 0.00m;
            this.VlrAcumulado = 0.00m;
        }
    }

    [Serializable]
    public class TotalizadoresFiscaisIF
    {
        /// <summary>
        /// Only Aliquotas is created here. Every decimal property stays at default 0 with scale 0,
        /// unlike the 0.00m defaults in the other classes.
        /// </summary>
        public TotalizadoresFiscaisIF()
        {
            this.Aliquotas = new AliquotasIF();
        }

        public decimal VlrGrandeTotalInicial { get; set; }

        public decimal VlrGrandeTotalAtual { get; set; }

        public decimal VlrVendaBruta { get; set; }

        public decimal VlrCancelamentoIcms { get; set; }

        public decimal VlrDescontoIcms { get; set; }

        public decimal VlrTotalIssqn { get; set; }

        public decimal VlrCancelamentoIssqn { get; set; }

        public decimal VlrDescontoIssqn { get; set; }

        public decimal VlrVendaLiquida { get; set; }

        public decimal VlrAcrescimoIcms { get; set; }

        public decimal VlrIcmsTributado { get; set; }

        public decimal VlrAcrescimoIssqn { get; set; }

        public decimal VlrIssqnTributado { get; set; }

        public decimal VlrTotalIcms { get; set; }

        /// <summary>
        /// The property is settable, so assigning null would undo the instance the constructor
        /// created.
        /// </summary>
        public AliquotasIF Aliquotas { get; set; }
    }

    [Serializable]
    public class TotalizadorNaoFiscalIF
    {
        public string Nome { get; set; }

        public decimal Valor { get; set; }

        public int Ceo { get; set; }

        /// <summary>
        /// Nome starts as an empty string rather than null, and Ceo keeps its default of 0.
        /// </summary>
        public TotalizadorNaoFiscalIF()
        {
            this.Valor = 0.00m;
            this.Nome = string.Empty;
        }
    }

    [Serializable]
    public class TotalizadoresNaoFiscaisIF
    {
        public TotalizadorNaoFiscalIF T01 { get; set; }

        public TotalizadorNaoFiscalIF T02 { get; set; }

        public TotalizadorNaoFiscalIF T03 { get; set; }

        public TotalizadorNaoFiscalIF T04 { get; set; }

        public TotalizadorNaoFiscalIF T05 { get; set; }

        public TotalizadorNaoFiscalIF T06 { get; set; }

        public TotalizadorNaoFiscalIF T07 { get; set; }

        public TotalizadorNaoFiscalIF T08 { get; set; }

        public TotalizadorNaoFiscalIF T09 { get; set; }

        public TotalizadorNaoFiscalIF T10 { get; set; }

        public TotalizadorNaoFiscalIF T11 { get; set; }

        public TotalizadorNaoFiscalIF T12 { get; set; }

        public TotalizadorNaoFiscalIF T13 { get; set; }

        public TotalizadorNaoFiscalIF T14 { get; set; }

        public TotalizadorNaoFiscalIF T15 { get; set; }

        public TotalizadorNaoFiscalIF T16 { get; set; }

        public TotalizadorNaoFiscalIF T17 { get; set; }

        public TotalizadorNaoFiscalIF T18 { get; set; }

        public TotalizadorNaoFiscalIF T19 { get; set; }

        public TotalizadorNaoFiscalIF T20 { get; set; }

        public decimal AcrescimoNaoFiscal { get; set; }

        public decimal DescontoNaoFiscal { get; set; }

        public decimal CancelamentoNaoFiscal { get; set; }

        /// <summary>
        /// Fills all twenty slots with distinct instances and sets the three aggregates to 0.00m,
        /// so every field is non-null and prints with two decimals.
        /// </summary>
        public TotalizadoresNaoFiscaisIF()
        {
            this.T01 = new TotalizadorNaoFiscalIF();
            this.T02 = new TotalizadorNaoFiscalIF();
            this.T03 = new TotalizadorNaoFiscalIF();
            this.T04 = new TotalizadorNaoFiscalIF();
            this.T05 = new TotalizadorNaoFiscalIF();
            this.T06 = new TotalizadorNaoFiscalIF();
            this.T07 = new TotalizadorNaoFiscalIF();
            this.T08 = new TotalizadorNaoFiscalIF();
            this.T09 = new TotalizadorNaoFiscalIF();
            this.T10 = new TotalizadorNaoFiscalIF();
            this.T11 = new TotalizadorNaoFiscalIF();
            this.T12 = new TotalizadorNaoFiscalIF();
            this.T13 = new TotalizadorNaoFiscalIF();
            this.T14 = new TotalizadorNaoFiscalIF();
            this.T15 = new TotalizadorNaoFiscalIF();
            this.T16 = new TotalizadorNaoFiscalIF();
            this.T17 = new TotalizadorNaoFiscalIF();
            this.T18 = new TotalizadorNaoFiscalIF();
            this.T19 = new TotalizadorNaoFiscalIF();
            this.T20 = new TotalizadorNaoFiscalIF();
            this.AcrescimoNaoFiscal = 0.00m;
            this.DescontoNaoFiscal = 0.00m;
            this.CancelamentoNaoFiscal = 0.00m;
        }
    }
}
