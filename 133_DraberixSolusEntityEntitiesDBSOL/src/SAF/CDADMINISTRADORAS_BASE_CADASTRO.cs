/*
 * Holds only CODADMINISTRADORA and ESCRITURA_EFD_ICMS, a narrower set of the CDADMINISTRADORAS
 * columns, and Clone gives a shallow field copy.
 */
using System;

namespace Draberix.Solus.Entity.Entities.DBSOLUS.SAF
{
    public class CDADMINISTRADORAS_BASE_CADASTRO : ICloneable
    {
        public int CODADMINISTRADORA { get; set; }
        public string ESCRITURA_EFD_ICMS { get; set; }

        #region ICloneable Members
        public object Clone()
        {
            return this.MemberwiseClone();
        }
        #endregion
    }
}
