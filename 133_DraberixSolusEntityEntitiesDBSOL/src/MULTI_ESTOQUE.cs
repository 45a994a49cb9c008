/*
 * Stores an int key, a string code, a nullable decimal, a second string, and the DTALTER, HRALTER,
 * IDSERVER and ENVIADO set, with a shallow Clone.
 */
using System;

namespace Draberix.Solus.Entity.Entities.DBSOLUS
{
    public class MULTI_ESTOQUE : ICloneable
    {
        private int _ID_MULTI_ESTOQUE;
        public int ID_MULTI_ESTOQUE
        {
            get { return _ID_MULTI_ESTOQUE; }
            set { _ID_MULTI_ESTOQUE=value; }
        }
        /// <summary>
        /// Nothing here enforces one row per pair of CODBARRA and CODLOJA; duplicates are accepted
        /// as set.
        /// </summary>
        private string _CODBARRA;
        public string CODBARRA
        {
            get { return _CODBARRA; }
            set { _CODBARRA=value; }
        }
        /// <summary>
        /// ESTOQUE is a nullable decimal, so fractional amounts such as 2.5 fit, and null stays
        /// distinct from 0.
        /// </summary>
        private Nullable<decimal> _ESTOQUE;
        public Nullable<decimal> ESTOQUE
        {
            get { return _ESTOQUE; }
            set { _ESTOQUE=value; }
        }
        private string _CODLOJA;
        public string CODLOJA
        {
            get { return _CODLOJA; }
            set { _CODLOJA=value; }
        }
        private Nullable<DateTime> _DTALTER;
        public Nullable<DateTime> DTALTER
        {
            get { return _DTALTER; }
            set { _DTALTER=value; }
        }
        private Nullable<TimeSpan> _HRALTER;
        public Nullable<TimeSpan> HRALTER
        {
            get { return _HRALTER; }
            set { _HRALTER=value; }
        }
        private Nullable<int> _IDSERVER;
        public Nullable<int> IDSERVER
        {
            get { return _IDSERVER; }
            set { _IDSERVER=value; }
        }
        private string _ENVIADO;
        public string ENVIADO
        {
            get { return _ENVIADO; }
            set { _ENVIADO=value; }
        }
        
        /// <summary>
        /// Clone copies every field, so after cloning two instances share the same
        /// ID_MULTI_ESTOQUE.
        /// </summary>
        public object Clone()
        {
            return this.MemberwiseClone();
        }
    }
}
