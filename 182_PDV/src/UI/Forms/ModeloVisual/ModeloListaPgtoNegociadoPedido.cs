/*
 * Row model for a payment negotiated on an order: order code, payment method and condition ids
 * with their descriptions, and a value formatted with bsPdv.SYS_NUM_DEC_VLR decimals.
 */
using System;

namespace PDV.UI.Forms.ModeloVisual
{
    public class ModeloListaPgtoNegociadoPedido
    {
        public int CodPedido { get; set; }

        public int IdFormaPgto { get; set; }
        public string DescFormaPgto { get; set; }

        public int IdCondPgto { get; set; }
        public string DescCondPgto { get; set; }

        public decimal VlrFormaPgto { get; set; }
        public string StrVlrFormaPgto { get { return VlrFormaPgto.ToDecimalFormat(PDV.BL.bsPdv.SYS_NUM_DEC_VLR); } }
    }
}
