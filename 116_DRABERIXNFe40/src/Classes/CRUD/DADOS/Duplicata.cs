using System;

namespace DRABERIX.NFe40.Classes.CRUD.DADOS
{
    /// <summary>
    /// One instalment of the bill; an invoice may carry several, each with its own number and due
    /// date.
    /// </summary>
    public class Duplicata
    {
        public int IdEmpresa { get; set; }
        public int IdNotaFiscalEmissao { get; set; }
        /// <summary>
        /// Tells instalments of the same invoice apart.
        /// </summary>
        public int IdNotaFiscalEmissaoDuplicata { get; set; }
        /// <summary>
        /// Número da Duplicata
        /// </summary>
        public string NumDuplicata { get; set; }
        /// <summary>
        /// Data de vencimento
        /// </summary>
        public DateTime DataVencimentoDuplicata { get; set; }
        /// <summary>
        /// Valor da duplicata
        /// </summary>
        public decimal VlrDuplicata { get; set; }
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
