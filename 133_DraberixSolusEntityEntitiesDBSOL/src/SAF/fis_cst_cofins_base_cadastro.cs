using System;

namespace Draberix.Solus.Entity.Entities.DBSOLUS.SAF
{
    /// <summary>
    /// Cst COFINS com base somente no cadastro de produtos
    /// </summary>
    public class fis_cst_cofins_base_cadastro : ICloneable
    {
        public int id_fis_cst_cofins { get; set; }
        /// <summary>
        /// Text, so codes keep leading zeros like "01"; the numeric product CST fields do not.
        /// </summary>
        public string cod_cst_cofins { get; set; }

        #region ICloneable Members
        public object Clone()
        {
            return this.MemberwiseClone();
        }
        #endregion
    }
}
