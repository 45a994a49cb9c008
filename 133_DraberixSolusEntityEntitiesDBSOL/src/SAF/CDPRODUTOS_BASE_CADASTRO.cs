/*
 * Adds CODTRIB, two nullable CFOP codes and PERCENTUAL to the inherited PRODUTO members. Its Clone
 * hides the base one with new, but MemberwiseClone still copies everything.
 */
using System;

namespace Draberix.Solus.Entity.Entities.DBSOLUS.SAF
{
    public class CDPRODUTOS_BASE_CADASTRO : PRODUTO, ICloneable
    {      
        public int? CODTRIB { get; set; }
        public int? CODCFOP { get; set; }
        public int? CODCFOP_ENTRADA { get; set; }
        public decimal? PERCENTUAL { get; set; }

        #region ICloneable Members
        public new object Clone()
        {
            return this.MemberwiseClone();
        }
        #endregion
    }
}
