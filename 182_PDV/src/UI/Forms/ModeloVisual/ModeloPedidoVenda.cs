/*
 * Row model for a sale order in a selectable list: a selection flag, the order code, and the
 * date-time and seller as text. It also holds VlrSubTotal, VlrAcresc, VlrDesc and VlrTotal. Each
 * value has a Str companion formatted with bsPdv.SYS_NUM_DEC_VLR decimals for display.
 */
using System;

namespace PDV.UI.Forms.ModeloVisual
{
    public class ModeloPedidoVenda
    {
        public bool Selecionado { get; set; }

        public int CodPedido { get; set; }

        public string DataHora { get; set; }

        public string NomeVendedor { get; set; }

        public decimal VlrSubTotal { get; set; }
        public string StrSubTotal { get { return VlrSubTotal.ToDecimalFormat(PDV.BL.bsPdv.SYS_NUM_DEC_VLR); } }

        public decimal VlrAcresc { get; set; }
        public string StrAcresc { get { return VlrAcresc.ToDecimalFormat(PDV.BL.bsPdv.SYS_NUM_DEC_VLR); } }

        public decimal VlrDesc { get; set; }
        public string StrDesc { get { return VlrDesc.ToDecimalFormat(PDV.BL.bsPdv.SYS_NUM_DEC_VLR); } }

        public decimal VlrTotal { get; set; }
        public string StrTotal { get { return VlrTotal.ToDecimalFormat(PDV.BL.bsPdv.SYS_NUM_DEC_VLR); } }

    }
}
