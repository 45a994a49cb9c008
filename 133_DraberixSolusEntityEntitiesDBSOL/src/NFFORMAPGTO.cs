/*
 * Holds one record keyed by a non-nullable IDNFFORMAPGTO, with a nullable IDENF, two nullable
 * integer codes and a nullable decimal amount. Each property reads and writes its field directly.
 */
using System;
using Draberix.Log_Events;

namespace Draberix.Solus.Entity.Entities.DBSOLUS
{
    public class NFFORMAPGTO : ICloneable
    {
        private Int32 _IDNFFORMAPGTO;
        private Nullable<Int32> _IDENF;
        private Nullable<Int32> _CODFORMA;
        private Nullable<Int32> _CODCOND;
        /// <summary>
        /// Null means no amount was set and is distinct from 0m. No sign or range check is made.
        /// </summary>
        private Nullable<Decimal> _VLRFORMAPGTO;

        public Int32 IDNFFORMAPGTO
        {
            get { return _IDNFFORMAPGTO; }
            set { _IDNFFORMAPGTO = value; }
        }

        public Nullable<Int32> IDENF
        {
            get { return _IDENF; }
            set { _IDENF = value; }
        }

        public Nullable<Int32> CODFORMA
        {
            get { return _CODFORMA; }
            set { _CODFORMA = value; }
        }

        public Nullable<Int32> CODCOND
        {
            get { return _CODCOND; }
            set { _CODCOND = value; }
        }

        public Nullable<Decimal> VLRFORMAPGTO
        {
            get { return _VLRFORMAPGTO; }
            set { _VLRFORMAPGTO = value; }
        }

        /// <summary>
        /// Shallow MemberwiseClone copy of all five fields.
        /// </summary>
        public Object Clone()
        {
            return this.MemberwiseClone();
        }

    }
}
