/*
 * Pairs an int key with DESCRICAO and a LANC_FIN string that is only stored here. OS points at it
 * through its nullable CODOSSTATUS, and Clone gives a shallow copy whose strings can be replaced
 * without touching the original.
 */
using System;

namespace Draberix.Solus.Entity.Entities.DBSOLUS
{
    public class OSSTATUS : ICloneable
    {
        private int _CODOSSTATUS;
        private string _DESCRICAO;
        private string _LANC_FIN;

        public int CODOSSTATUS
        {
            get { return _CODOSSTATUS; }
            set { _CODOSSTATUS = value; }
        }

        public string DESCRICAO
        {
            get { return _DESCRICAO; }
            set { _DESCRICAO = value; }
        }

        public string LANC_FIN
        {
            get { return _LANC_FIN; }
            set { _LANC_FIN = value; }
        }

        public object Clone()
        {
            return this.MemberwiseClone();
        }
    }
}
