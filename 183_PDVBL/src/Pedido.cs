/*
 * Holds one order's header data as plain fields behind get/set properties, with no validation or
 * calculation, so VlrTotal is whatever callers assign and is not derived from the gross, discount
 * and surcharge values. The Str* read-only properties turn the four amounts into display text,
 * each formatted with the decimal count in bsPdv.SYS_NUM_DEC_VLR at the moment it is read.
 */
using System;

namespace PDV.BL
{
    /// <summary>
    /// Classe que representa um pedido.
    /// </summary>
    public class Pedido
    {
        private int codPedido = 0;
        private String status = "";
        /// <summary>
        /// The emission date and time is kept as text and starts empty; nothing here parses or
        /// checks its format.
        /// </summary>
        private String dhemissao = "";
        private decimal vlrBruto = 0;
        private decimal vlrDesconto = 0;
        private decimal vlrAcrescimo = 0;
        private decimal vlrTotal = 0;
        private bool importa = false;
        private bool descontoCapa = false;
        /// <summary>
        /// Unlike the other text fields this starts as null, so callers reading DocCliIfood must
        /// handle null.
        /// </summary>
        private string _docCliIfood = null;

        public int CodPedido
        {
            get { return codPedido; }
            set { codPedido = value; }
        }

        public String Status
        {
            get { return status; }
            set { status = value; }
        }

        public String DHEmissao
        {
            get { return dhemissao; }
            set { dhemissao = value; }
        }

        public decimal VlrBruto
        {
            get { return vlrBruto; }
            set { vlrBruto = value; }
        }
        public decimal VlrDesconto
        {
            get { return vlrDesconto; }
            set { vlrDesconto = value; }
        }
        public decimal VlrAcrescimo
        {
            get { return vlrAcrescimo; }
            set { vlrAcrescimo = value; }
        }
        public decimal VlrTotal
        {
            get { return vlrTotal; }
            set { vlrTotal = value; }
        }

        public bool Importa
        {
            get { return importa; }
            set { importa = value; }
        }

        public bool DescontoCapa
        {
            get { return descontoCapa; }
            set { descontoCapa = value; }
        }

        public string DocCliIfood
        {
            get => _docCliIfood;
            set => _docCliIfood = value;
        }

        /// <summary>
        /// The subtotal shown is the stored VlrBruto, not a sum of other fields.
        /// </summary>
        public String StrSubTotal
        {
            get { return vlrBruto.ToDecimalFormat(bsPdv.SYS_NUM_DEC_VLR); }
        }
        public String StrAcresc
        {
            get { return vlrAcrescimo.ToDecimalFormat(bsPdv.SYS_NUM_DEC_VLR); }
        }
        public String StrDesc
        {
            get { return vlrDesconto.ToDecimalFormat(bsPdv.SYS_NUM_DEC_VLR); }
        }
        public String StrTotal
        {
            get { return vlrTotal.ToDecimalFormat(bsPdv.SYS_NUM_DEC_VLR); }
        }
    }
}
