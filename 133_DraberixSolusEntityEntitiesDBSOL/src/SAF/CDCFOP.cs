/*
 * Four-string row for the CFOP table. CODCFOP is text, so leading zeros survive, unlike the int?
 * CODCFOP on the product classes. Clone returns a shallow copy.
 */
using System;

namespace Draberix.Solus.Entity.Entities.DBSOLUS.SAF
{
    /// <summary>
    /// Tabela de CFOP, metadata
    /// </summary>
    public class CDCFOP : ICloneable
    {
        public string CODCFOP { get; set; }
        public string NATUREZA { get; set; }
        public string TIPOES { get; set; }
        public string TIPOOPERACAO { get; set; }

        #region ICloneable Members
        public object Clone()
        {
            return this.MemberwiseClone();
        }
        #endregion
    }
}
