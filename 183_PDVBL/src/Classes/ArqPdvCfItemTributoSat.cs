/*
 * Holds extra per-item tax fields, referenced by ArqPdvCfItemTributo.TribSat; it has no logic, so
 * every value is its type default (strings null) until set.
 */
using System;

namespace PDV.BL.Classes
{
    [Serializable]
    public class ArqPdvCfItemTributoSat
    {
        public decimal VlrAliqPis { get; set; }
        public decimal VlrAliqCofins { get; set; }
        public decimal VlrDeducaoIss { get; set; }
        public int CodMunFG { get; set; }        
        public String CodListServ { get; set; }
        public String CodServTribMun { get; set; }
        public short CodNatOper { get; set; }
        public short IndFiscal { get; set; }
    }
}
