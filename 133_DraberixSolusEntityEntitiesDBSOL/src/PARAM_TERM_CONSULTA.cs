/*
 * Holds three independent string settings, each read and written directly through its property
 * with no validation; they start as null, and Clone returns a shallow copy whose strings can be
 * reassigned without touching the original.
 */
using System;
using System.Data.SqlClient;
using System.Data.Sql;

namespace Draberix.Solus.Entity.Entities.DBSOLUS
{
    public class PARAM_TERM_CONSULTA : ICloneable
    {
        private string _EMITE_SOM;
        private string _VOZ_TERM;
        private string _PORTA_LEITOR;

        public string EMITE_SOM
        {
            get { return _EMITE_SOM; }
            set { _EMITE_SOM = value; }
        }
        public string VOZ_TERM
        {
            get { return _VOZ_TERM; }
            set { _VOZ_TERM = value; }
        }
        public string PORTA_LEITOR
        {
            get { return _PORTA_LEITOR; }
            set { _PORTA_LEITOR = value; }
        }

        public object Clone()
        {
            return this.MemberwiseClone();
        }
    }
}
