/*
 * One payment-method entry of an imported order: the method and condition codes and names, the
 * administrator code, the due date, a sequence number and the amount. StrVlrFormaPgto returns the
 * amount as text.
 */
using System;
using Draberix.Framework.Core;

namespace PDV.BL {
    public class _ralmefenDadosFormaImportacao {
        public int CodPedido { get; set; }
        public string Forma { get; set; }
        public string Cond { get; set; }
        public System.DateTime dtVencimento { get; set; }
        public decimal VlrForma { get; set; }
        public int NrSeq { get; set; }
        public int CodForma { get; set; }
        public int CodCond { get; set; }
        public int CodAdm { get; set; }

        public string StrVlrFormaPgto
        {
            get
            {
                // Reads the global bsPdv.SYS_NUM_DEC_VLR on every get, so a change to that setting
                // changes the text returned from then on.
                return VlrForma.ToDecimalFormat(bsPdv.SYS_NUM_DEC_VLR);
            }
        }
    }
}
