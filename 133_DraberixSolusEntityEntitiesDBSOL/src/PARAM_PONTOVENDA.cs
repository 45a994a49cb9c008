/*
 * Holds six independent values: an int IDPARAM_PONTOVENDA, two nullable ints and three strings,
 * each behind a property that reads or writes only its own field. Clone returns a shallow copy.
 */
using System;
using System.Data.Sql;
using System.Data.SqlClient;

namespace Draberix.Solus.Entity.Entities.DBSOLUS
{
    public class PARAM_PONTOVENDA : ICloneable
    {
        /// <summary>
        /// This is the only non-nullable field, so it starts at 0 rather than null, and an instance
        /// that was never assigned cannot be told apart from one explicitly set to 0.
        /// </summary>
        private int _IDPARAM_PONTOVENDA;
        private string _PONTOVENDA;
        /// <summary>
        /// IDCDORIGEM and IDENTIFICADORPV start as null and accept any Int32, including 0 and
        /// negatives.
        /// </summary>
        private System.Nullable<int> _IDCDORIGEM;
        private System.Nullable<int> _IDENTIFICADORPV;
        private string _DESCRICAO;
        private string _INATIVO;

        public int IDPARAM_PONTOVENDA
        {
            get { return _IDPARAM_PONTOVENDA; }
            set { _IDPARAM_PONTOVENDA = value; }
        }
        public string PONTOVENDA
        {
            get { return _PONTOVENDA; }
            set { _PONTOVENDA = value; }
        }
        public System.Nullable<int> IDCDORIGEM
        {
            get { return _IDCDORIGEM; }
            set { _IDCDORIGEM = value; }
        }
        public System.Nullable<int> IDENTIFICADORPV
        {
            get { return _IDENTIFICADORPV; }
            set { _IDENTIFICADORPV = value; }
        }
        public string DESCRICAO
        {
            get { return _DESCRICAO; }
            set { _DESCRICAO = value; }
        }
        public string INATIVO
        {
            get { return _INATIVO; }
            set { _INATIVO = value; }
        }

        public object Clone()
        {
            return this.MemberwiseClone();
        }
    }
}
