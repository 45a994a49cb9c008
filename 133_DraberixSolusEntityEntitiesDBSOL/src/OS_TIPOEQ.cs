/*
 * Pairs the int key that OS.CODTIPOEQ refers to with a DESCRICAO string; a new instance has key 0
 * and null text, and Clone returns an independent shallow copy.
 */
using System;

namespace Draberix.Solus.Entity.Entities.DBSOLUS
{
    public class OS_TIPOEQ :ICloneable
    {
        private int _CODTIPOEQ;
        private string _DESCRICAO;

        public int CODTIPOEQ
        {
            get { return _CODTIPOEQ; }
            set { _CODTIPOEQ = value; }
        }

        public string DESCRICAO
        {
            get { return _DESCRICAO; }
            set { _DESCRICAO = value; }
        }

        public object Clone()
        {
            return this.MemberwiseClone();
        }
    }
}
