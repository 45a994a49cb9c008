/*
 * One display row in a comanda list. It holds raw values and exposes read-only string properties
 * that format the timestamp and the money amounts for display.
 */
using System;

namespace PDV.BL
{
    public class ListaComanda
    {
        public DateTime DataHora { get; set; }

        /// <summary>
        /// The month abbreviation follows the current culture; for example, 5 March at 14:07 gives
        /// "05/Mar 14:07" under en-US.
        /// </summary>
        public string Data => DataHora.ToString("dd/MMM HH:mm");

        public string Status { get; set; }
        public int Comanda { get; set; }
        public decimal SubTotal { get; set; }
        public decimal Desconto { get; set; }
        public decimal Total { get; set; }
        public string Couvert { get; set; }
        public string Consumacao { get; set; }
        public decimal ValorBaixa { get; set; }
        public decimal TotalAuxiliar { get; set; }

        /// <summary>
        /// The pattern always shows at least one integer digit and two decimals, with group
        /// separators taken from the current culture: 1234.5 gives "1,234.50" and 0 gives "0.00"
        /// under en-US.
        /// </summary>
        public string SubTotalStr => SubTotal.ToString("###,###,##0.00");
        public string TotalStr => Total.ToString("###,###,##0.00");
        public string TotalAuxiliarStr => TotalAuxiliar.ToString("###,###,##0.00");
        public string DescontoStr => Desconto.ToString("###,###,##0.00");
        public string ValorBaixaStr => ValorBaixa.ToString("###,###,##0.00");
    }
}
