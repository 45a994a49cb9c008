/*
 * Stores one row of nine properties: an int key, three nullable int links, a nullable decimal, and
 * the DTALTER, HRALTER, IDSERVER and ENVIADO set, with a shallow Clone.
 */
using System;

namespace Draberix.Solus.Entity.Entities.DBSOLUS
{
    public class LANC_CONTAS_RATEIOS : ICloneable
    {
        private int _IDLANCCONTASRATEIOS;
        public int IDLANCCONTASRATEIOS
        {
            get { return _IDLANCCONTASRATEIOS; }
            set { _IDLANCCONTASRATEIOS=value; }
        }
        /// <summary>
        /// IDLANCCONTAS is nullable here but a plain int in LANC_CONTAS, so assigning from this
        /// class to that one needs .Value or GetValueOrDefault().
        /// </summary>
        private Nullable<int> _IDLANCCONTAS;
        public Nullable<int> IDLANCCONTAS
        {
            get { return _IDLANCCONTAS; }
            set { _IDLANCCONTAS=value; }
        }
        private Nullable<int> _IDCUSTO;
        public Nullable<int> IDCUSTO
        {
            get { return _IDCUSTO; }
            set { _IDCUSTO=value; }
        }
        private Nullable<int> _IDPLANOCONTAS;
        public Nullable<int> IDPLANOCONTAS
        {
            get { return _IDPLANOCONTAS; }
            set { _IDPLANOCONTAS=value; }
        }
        /// <summary>
        /// VLRRATEIO is not checked against any total. If shares are summed, for example 40 + 60 =
        /// 100, a single null share turns the whole sum null.
        /// </summary>
        private Nullable<decimal> _VLRRATEIO;
        public Nullable<decimal> VLRRATEIO
        {
            get { return _VLRRATEIO; }
            set { _VLRRATEIO=value; }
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
        
        public object Clone()
        {
            return this.MemberwiseClone();
        }
    }
}
