/*
 * Pairs the int key that OS.CODMODELOEQ refers to with a DESCRICAO string; a new instance has key
 * 0 and null text, and Clone returns an independent shallow copy.
 */
using System;

namespace Draberix.Solus.Entity.Entities.DBSOLUS
{
    public class OS_MODELOEQ : ICloneable
    {
        private int _CODMODELOEQ;
        private string _DESCRICAO;

        public int CODMODELOEQ
        {
            get { return _CODMODELOEQ; }
            set { _CODMODELOEQ = value; }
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
