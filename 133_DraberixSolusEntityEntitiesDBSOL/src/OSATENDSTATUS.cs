/*
 * Pairs a non-nullable int key, which reads 0 on a new instance, with a DESCRICAO string; OS
 * refers to it through its nullable CODOSATENDSTATUS, and Clone returns a shallow copy.
 */
using System;

namespace Draberix.Solus.Entity.Entities.DBSOLUS
{
    public class OSATENDSTATUS : ICloneable
    {
        private int _CODOSATENDSTATUS;
        private string _DESCRICAO;

        public int CODOSATENDSTATUS
        {
            get { return _CODOSATENDSTATUS; }
            set { _CODOSATENDSTATUS = value; }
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
