/*
 * Holds fifteen pass-through properties: an int key, nullable int links, nullable dates, six
 * strings, a nullable decimal, and the DTALTER, HRALTER, IDSERVER and ENVIADO set that recurs in
 * several sibling classes. Clone returns a shallow copy, which copies everything here because each
 * field is a value type or a string. No setter checks the flag strings or ties fields together.
 */
using System;

namespace Draberix.Solus.Entity.Entities.DBSOLUS
{
    public class LANC_CONTAS : ICloneable
    {
        /// <summary>
        /// IDLANCCONTAS is the only non-nullable int, so it reads 0 on a new instance until
        /// assigned.
        /// </summary>
        private int _IDLANCCONTAS;
        public int IDLANCCONTAS
        {
            get { return _IDLANCCONTAS; }
            set { _IDLANCCONTAS=value; }
        }
        private Nullable<int> _CODCONTA;
        public Nullable<int> CODCONTA
        {
            get { return _CODCONTA; }
            set { _CODCONTA=value; }
        }
        private Nullable<int> _CODFORMA;
        public Nullable<int> CODFORMA
        {
            get { return _CODFORMA; }
            set { _CODFORMA=value; }
        }
        private Nullable<DateTime> _DTMOVTO;
        public Nullable<DateTime> DTMOVTO
        {
            get { return _DTMOVTO; }
            set { _DTMOVTO=value; }
        }
        private string _TIPOTRANS;
        public string TIPOTRANS
        {
            get { return _TIPOTRANS; }
            set { _TIPOTRANS=value; }
        }
        private string _NRCHEQUE;
        public string NRCHEQUE
        {
            get { return _NRCHEQUE; }
            set { _NRCHEQUE=value; }
        }
        /// <summary>
        /// BAIXADO, ESTORNOS and ENVIADO are free strings rather than bools, so any text is
        /// accepted, including null or empty. Callers must agree on the values they compare
        /// against.
        /// </summary>
        private string _BAIXADO;
        public string BAIXADO
        {
            get { return _BAIXADO; }
            set { _BAIXADO=value; }
        }
        private string _HISTORICO;
        public string HISTORICO
        {
            get { return _HISTORICO; }
            set { _HISTORICO=value; }
        }
        /// <summary>
        /// VLRTOTAL is nullable. When many rows are summed with lifted addition, the total becomes
        /// null as soon as one row is null: 100 + null is null.
        /// </summary>
        private Nullable<decimal> _VLRTOTAL;
        public Nullable<decimal> VLRTOTAL
        {
            get { return _VLRTOTAL; }
            set { _VLRTOTAL=value; }
        }
        private string _ESTORNOS;
        public string ESTORNOS
        {
            get { return _ESTORNOS; }
            set { _ESTORNOS=value; }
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
        /// IDHISTORICOCONTAS is nullable and is not checked against anything here.
        /// </summary>
        private Nullable<int> _IDHISTORICOCONTAS;
        public Nullable<int> IDHISTORICOCONTAS
        {
            get { return _IDHISTORICOCONTAS; }
            set { _IDHISTORICOCONTAS=value; }
        }
        
        public object Clone()
        {
            return this.MemberwiseClone();
        }
    }
}
