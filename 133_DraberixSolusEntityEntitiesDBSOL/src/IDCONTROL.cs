/*
 * Pairs a string with a nullable int through plain properties; Clone returns a field-by-field copy
 * that the caller casts back to IDCONTROL.
 */
using System;

namespace Draberix.Solus.Entity.Entities.DBSOLUS
{
    public class IDCONTROL : ICloneable
    {
        private string _NOMETABELA;
        public string NOMETABELA
        {
            get { return _NOMETABELA; }
            set { _NOMETABELA=value; }
        }
        private Nullable<int> _VALORID;
        public Nullable<int> VALORID
        {
            get { return _VALORID; }
            set { _VALORID=value; }
        }
        
        public object Clone()
        {
            return this.MemberwiseClone();
        }
    }
}
