/*
 * Holds three product columns, CODPROD, CODTIPOPRODUTO and EX_IPI, matching the same-named
 * CDPRODUTOS properties; Clone returns a shallow copy.
 */
using System;

namespace Draberix.Solus.Entity.Entities.DBSOLUS.SAF
{
    public class CDPRODUTOS_NFFAT_BASE_CADASTRO : ICloneable
    {
        public int CODPROD { get; set; }
        public int? CODTIPOPRODUTO { get; set; }
        public string EX_IPI { get; set; }

        #region ICloneable Members
        public object Clone()
        {
            return this.MemberwiseClone();
        }
        #endregion
    }
}
