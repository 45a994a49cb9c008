/*
 * Pairs an int key with one text value behind plain properties and offers a shallow Clone.
 */
using System;

namespace Draberix.Solus.Entity.Entities.DBSOLUS
{
    public class CDINFOCOMPLEMENTAR : ICloneable
    {
        private int _IDINFOCOMPLEMENTAR;

        public int IDINFOCOMPLEMENTAR
        {
            get { return _IDINFOCOMPLEMENTAR; }
            set { _IDINFOCOMPLEMENTAR = value; }
        }

        private string _INFO;

        public string INFO
        {
            get { return _INFO; }
            set { _INFO = value; }
        }

        /// <summary>
        /// Cria um clone do objeto atual.
        /// </summary>
        public object Clone()
        {
            // The copy is independent, since INFO is an immutable string.
            return this.MemberwiseClone();
        }
    }
}
