/*
 * Carries one CDADMINISTRADORAS row as settable properties with no logic; only CODADMINISTRADORA
 * is a non-nullable number.
 */
using System;

namespace Draberix.Solus.Entity.Entities.DBSOLUS.SAF
{
    public class CDADMINISTRADORAS : ICloneable
    {
        public int CODADMINISTRADORA { get; set; }
        public string NOME { get; set; }
        public int? CODFORN { get; set; }
        public int? CODFORMAPGTO { get; set; }
        public string INATIVO { get; set; }
        public string ESCRITURA_EFD_ICMS { get; set; }

        #region ICloneable Members
        public object Clone()
        {
            // Shallow copy; every member is an int, a nullable int or an immutable string, so the
            // clone shares nothing mutable with the source.
            return this.MemberwiseClone();
        }
        #endregion
    }
}
