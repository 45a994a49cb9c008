/*
 * Holds an int key, a string code, a nullable date, a string, a nullable decimal and a nullable
 * int as pass-through properties, with Clone returning a field-by-field copy.
 */
using System;

namespace Draberix.Solus.Entity.Entities.DBSOLUS
{
    public class MOV_ESTOQUEDIARIO : ICloneable
    {
        private int _IDMOV_ESTOQUEDIARIO;
        public int IDMOV_ESTOQUEDIARIO
        {
            get { return _IDMOV_ESTOQUEDIARIO; }
            set { _IDMOV_ESTOQUEDIARIO=value; }
        }
        private string _CODBARRA;
        public string CODBARRA
        {
            get { return _CODBARRA; }
            set { _CODBARRA=value; }
        }
        /// <summary>
        /// Unlike MOV_ESTOQUE there is no separate time field, so DTMOVIMENTO alone carries the
        /// moment, with whatever time of day it was given.
        /// </summary>
        private Nullable<DateTime> _DTMOVIMENTO;
        public Nullable<DateTime> DTMOVIMENTO
        {
            get { return _DTMOVIMENTO; }
            set { _DTMOVIMENTO=value; }
        }
        private string _TIPO;
        public string TIPO
        {
            get { return _TIPO; }
            set { _TIPO=value; }
        }
        /// <summary>
        /// QTDE may be null, zero or negative; no check is made.
        /// </summary>
        private Nullable<decimal> _QTDE;
        public Nullable<decimal> QTDE
        {
            get { return _QTDE; }
            set { _QTDE=value; }
        }
        private Nullable<int> _IDTELAS;
        public Nullable<int> IDTELAS
        {
            get { return _IDTELAS; }
            set { _IDTELAS=value; }
        }
        
        public object Clone()
        {
            return this.MemberwiseClone();
        }
    }
}
