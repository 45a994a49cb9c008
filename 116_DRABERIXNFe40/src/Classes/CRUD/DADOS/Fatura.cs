using System;

namespace DRABERIX.NFe40.Classes.CRUD.DADOS
{
    /// <summary>
    /// Billing summary for the invoice, one per invoice since it carries no own identifier beyond
    /// the invoice key.
    /// </summary>
    public class Fatura 
    {
        public int IdEmpresa { get; set; }
        /// <summary>
        /// The net value is stored, not computed; keep it equal to original minus discount, e.g.
        /// 1000.00 - 50.00 = 950.00.
        /// </summary>
        public int IdNotaFiscalEmissao { get; set; }
        /// <summary>
        /// Número da fatura
        /// </summary>
        public string NumFatura { get; set; }
        /// <summary>
        /// Valor original da fatura
        /// </summary>
        public decimal VlrOriginalFatura { get; set; }
        /// <summary>
        /// Valor do desconto da fatura
        /// </summary>
        public decimal VlrDescontoFatura { get; set; }
        /// <summary>
        /// Valor líquido da fatura
        /// </summary>
        public decimal VlrLiquidoFatura { get; set; }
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
