/*
 * Links an int ID to two nullable ints through plain properties; Clone copies all three into a new
 * instance that shares no mutable state with the source.
 */
using System;

namespace Draberix.Solus.Entity.Entities.DBSOLUS
{
    public class LANC_BOLETO : ICloneable
    {
        private int _ID;
        public int ID
        {
            get { return _ID; }
            set { _ID=value; }
        }
        /// <summary>
        /// Either link may be null on its own; nothing here requires both.
        /// </summary>
        private Nullable<int> _IDLANCFIN;
        public Nullable<int> IDLANCFIN
        {
            get { return _IDLANCFIN; }
            set { _IDLANCFIN=value; }
        }
        private Nullable<int> _IDBOLETO;
        public Nullable<int> IDBOLETO
        {
            get { return _IDBOLETO; }
            set { _IDBOLETO=value; }
        }
        
        public object Clone()
        {
            return this.MemberwiseClone();
        }
    }
}
