/*
 * Narrow projection of CODFORN, CNPJ and id_fis_doc_icms; CDFORNECEDOR_BASE_CADASTRO_PIS derives
 * from it and adds one more field.
 */
using System;

namespace Draberix.Solus.Entity.Entities.DBSOLUS.SAF
{
    public class CDFORNECEDOR_BASE_CADASTRO : ICloneable
    {
        public int CODFORN { get; set; }
        public string CNPJ { get; set; }
        public int? id_fis_doc_icms { get; set; }

        #region ICloneable Members
        public object Clone()
        {
            return this.MemberwiseClone();
        }
        #endregion
    }
}
