/*
 * Links two int IDs, IDNFFAT and IDOS. Both read 0 until set and accept any value, including 0 or
 * negatives, and Clone returns a shallow MemberwiseClone copy.
 */
using System;

namespace Draberix.Solus.Entity.Entities.DBSOLUS
{
    public class NFFATOS : ICloneable
    {
        private int _IDNFFAT;
        private int _IDOS;

        public int IDNFFAT
        {
            get { return _IDNFFAT; }
            set { _IDNFFAT = value; }
        }

        public int IDOS
        {
            get { return _IDOS; }
            set { _IDOS = value; }
        }

        public object Clone()
        {
            return MemberwiseClone();
        }

    }
}
