/*
 * Pairs two integer IDs, IDNFFAT and IDCOO. Both are non-nullable and read 0 until set, and Clone
 * returns a shallow MemberwiseClone copy.
 */
using System;
using Draberix.Log_Events;

namespace Draberix.Solus.Entity.Entities.DBSOLUS
{
    public class NFFATCOO : ICloneable
    {
        private Int32 _IDNFFAT;
        private Int32 _IDCOO;

        public Int32 IDNFFAT
        {
            get { return _IDNFFAT; }
            set { _IDNFFAT = value; }
        }

        public Int32 IDCOO
        {
            get { return _IDCOO; }
            set { _IDCOO = value; }
        }

        public Object Clone()
        {
            return this.MemberwiseClone();
        }
    }
}
