/*
 * Six decimal amounts, one per payment kind plus Troco, all starting at 0 with no checks.
 */
using System;

namespace Draberix.Automacao.ECF
{
    [Serializable()]
    public class FormasPagtoIF
    {
        public decimal Dinheiro { get; set; }
        public decimal Cheque { get; set; }
        public decimal Cartao { get; set; }
        public decimal Ticket { get; set; }
        public decimal Outros { get; set; }
        public decimal Troco { get; set; }
    }
}
