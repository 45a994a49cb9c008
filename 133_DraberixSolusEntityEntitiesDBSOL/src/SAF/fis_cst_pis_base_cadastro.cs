using System;

namespace Draberix.Solus.Entity.Entities.DBSOLUS.SAF
{
    /// <summary>
    /// Cst PIS com base somente no cadastro de produtos
    /// </summary>
    public class fis_cst_pis_base_cadastro : ICloneable
    {
        public int id_fis_cst_pis { get; set; }
        /// <summary>
        /// Text, so codes keep leading zeros like "01"; the numeric product CST fields do not.
        /// </summary>
        public string cod_cst_pis { get; set; }

        #region ICloneable Members
        public object Clone()
        {
            return this.MemberwiseClone();
        }
        #endregion
    }
}
