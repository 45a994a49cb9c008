/*
 * Pairs a seller code with a tip amount; Arquivo100 keeps a list of these, and both values start
 * at zero.
 */
using System;

namespace PDV.BL.Classes
{
    [Serializable]
    public class _VendedorGorjeta
    {
        public int CodVendedor { get; set; }
        public decimal vlrGorjeta { get; set; }

        public _VendedorGorjeta()
        {
            this.CodVendedor = 0;
            this.vlrGorjeta = 0;
        }
    }
}
