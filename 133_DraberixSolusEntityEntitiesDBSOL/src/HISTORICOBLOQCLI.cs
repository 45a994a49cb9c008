/*
 * Stores one record as six pass-through properties: two ints, two nullable dates, a string and a
 * nullable int, and copies itself through Clone. No setter checks a value or links fields, so
 * nothing stops DTDESBLOQUEIO from coming before DTBLOQUEIO.
 */
using System;

namespace Draberix.Solus.Entity.Entities.DBSOLUS
{
    public class HISTORICOBLOQCLI : ICloneable
    {
        /// <summary>
        /// A plain int backing field reads 0 on a new instance, so 0 cannot be told apart from
        /// never set.
        /// </summary>
        private int _IDHISTORICOBLOQCLI;
        public int IDHISTORICOBLOQCLI
        {
            get { return _IDHISTORICOBLOQCLI; }
            set { _IDHISTORICOBLOQCLI=value; }
        }
        private int _CODCLI;
        public int CODCLI
        {
            get { return _CODCLI; }
            set { _CODCLI=value; }
        }
        private Nullable<DateTime> _DTBLOQUEIO;
        public Nullable<DateTime> DTBLOQUEIO
        {
            get { return _DTBLOQUEIO; }
            set { _DTBLOQUEIO=value; }
        }
        private Nullable<DateTime> _DTDESBLOQUEIO;
        public Nullable<DateTime> DTDESBLOQUEIO
        {
            get { return _DTDESBLOQUEIO; }
            set { _DTDESBLOQUEIO=value; }
        }
        private string _MOTIVOBLOQUEIO;
        public string MOTIVOBLOQUEIO
        {
            get { return _MOTIVOBLOQUEIO; }
            set { _MOTIVOBLOQUEIO=value; }
        }
        private Nullable<int> _TIPOBLOQUEIO;
        public Nullable<int> TIPOBLOQUEIO
        {
            get { return _TIPOBLOQUEIO; }
            set { _TIPOBLOQUEIO=value; }
        }
        
        /// <summary>
        /// MemberwiseClone copies each field, and every field is a value type or an immutable
        /// string, so changes made to the copy never reach the original. Callers must cast the
        /// returned object.
        /// </summary>
        public object Clone()
        {
            return this.MemberwiseClone();
        }
    }
}
