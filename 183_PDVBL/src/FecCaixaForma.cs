/*
 * Holds one payment-method line of a cash closing, tied to the closing by IdEmpresa and
 * IdPdvFechCaixa. It carries the method and administrator with their descriptions, the calculated
 * and informed amounts, and the sale, withdrawal, supply and top-up totals for that method.
 */
using System;

namespace PDV.BL
{
    public class FecCaixaForma
    {
        #region Atributos Públicos

        public int IdEmpresa { get; set; }
        public int IdPdvFechCaixa { get; set; }
        public int IdPdvFechCaixaPgto { get; set; }
        public int IdFormaPgto { get; set; }
        public string DescricaoForma { get; set; }
        public int IdAdministradora { get; set; }
        public string DescricaoAdministradora { get; set; }
        public decimal VlrCalculado { get; set; }
        public decimal VlrInformado { get; set; }
        public decimal VlrForma { get; set; }
        public decimal VlrPago { get; set; }
        public decimal VlrTotalVendaForma { get; set; }
        public decimal VlrSangria { get; set; }
        public decimal VlrSuprimento { get; set; }
        public decimal VlrRecarga { get; set; }
        public DateTime DatahoraEmissao { get; set; }
        public DateTime DatahoraInsercao { get; set; }

        #endregion
    }
}
