/*
 * Links two int IDs, IDNFFAT and IDPEDIDO, in the same shape as NFFATOS. Both read 0 until set and
 * accept any value, and Clone returns a shallow MemberwiseClone copy.
 */
using System;

namespace Draberix.Solus.Entity.Entities.DBSOLUS
{
    public class NFFATPEDIDO : ICloneable
    {
        private int _IDNFFAT;
        private int _IDPEDIDO;

        public int IDNFFAT
        {
            get { return _IDNFFAT; }
            set { _IDNFFAT = value; }
        }

        public int IDPEDIDO
        {
            get { return _IDPEDIDO; }
            set { _IDPEDIDO = value; }
        }

        public object Clone()
        {
            return MemberwiseClone();
        }

    }
}
