/*
 * Adds a nullable id_nf_agrupamento to CDFORNECEDOR_BASE_CADASTRO. Its hiding Clone still copies
 * the inherited fields, since MemberwiseClone copies the whole runtime object.
 */
using System;

namespace Draberix.Solus.Entity.Entities.DBSOLUS.SAF
{
    public class CDFORNECEDOR_BASE_CADASTRO_PIS : CDFORNECEDOR_BASE_CADASTRO, ICloneable
    {
        public int? id_nf_agrupamento { get; set; }      

        #region ICloneable Members
        public new object Clone()
        {
            return this.MemberwiseClone();
        }
        #endregion
    }
}
