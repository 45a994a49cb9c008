/*
 * Holds an int key and two strings behind plain get/set properties, with a shallow Clone.
 */
using System;

namespace Draberix.Solus.Entity.Entities.DBSOLUS
{
    public class CDGRADE : ICloneable
    {
        private int _IDCDGRADE;

        public int IDCDGRADE
        {
            get { return _IDCDGRADE; }
            set { _IDCDGRADE = value; }
        }

        /// <summary>
        /// CODBARRAGRADE and CODBARRA are separate strings; a value set in one is never mirrored to
        /// or checked against the other.
        /// </summary>
        private string _CODBARRAGRADE;

        public string CODBARRAGRADE
        {
            get { return _CODBARRAGRADE; }
            set { _CODBARRAGRADE = value; }
        }

        private string _CODBARRA;

        public string CODBARRA
        {
            get { return _CODBARRA; }
            set { _CODBARRA = value; }
        }

        /// <summary>
        /// Cria um clone do objeto atual.
        /// </summary>
        public object Clone()
        {
            // The copy is independent, since both strings are immutable and the key is an int.
            return this.MemberwiseClone();
        }
    }
}
