/*
 * Holds one record of nine values as a mutable object: each public property reads and writes its
 * own private field with no checks or conversion, and Clone hands back a field-by-field copy of
 * the whole record.
 */
using System;

namespace Draberix.Solus.Entity.Entities.DBSOLUS
{
    // Classe de entidade para tabela: LANC_FIN_RATEIOS 
    public class LANC_FIN_RATEIOS : ICloneable
    {
        /// <summary>
        /// This is the only member that is not nullable, so a new instance reports 0 here until it
        /// is set, while every other numeric, date, time and text member starts as null.
        /// </summary>
        public int IDLANCRATEIOS
        {
            get { return _IDLANCRATEIOS; }
            set { _IDLANCRATEIOS = value; }
        }

        public Int32? IDLANCFIN
        {
            get { return _IDLANCFIN; }
            set { _IDLANCFIN = value; }
        }

        public Int32? IDCUSTO
        {
            get { return _IDCUSTO; }
            set { _IDCUSTO = value; }
        }

        public Int32? IDPLANOCONTAS
        {
            get { return _IDPLANOCONTAS; }
            set { _IDPLANOCONTAS = value; }
        }

        public decimal? VLRRATEIO
        {
            get { return _VLRRATEIO; }
            set { _VLRRATEIO = value; }
        }

        public DateTime? DTALTER
        {
            get { return _DTALTER; }
            set { _DTALTER = value; }
        }

        public TimeSpan? HRALTER
        {
            get { return _HRALTER; }
            set { _HRALTER = value; }
        }

        public Int32? IDSERVER
        {
            get { return _IDSERVER; }
            set { _IDSERVER = value; }
        }

        public string ENVIADO
        {
            get { return _ENVIADO; }
            set { _ENVIADO = value; }
        }

        public LANC_FIN_RATEIOS()
        {
        }

        #region ICloneable Members

        /// <summary>
        /// Returns object, so callers must cast the result back to LANC_FIN_RATEIOS. Every field is
        /// a value type, a Nullable or an immutable string, so MemberwiseClone copies them all by
        /// value and changing a property on the copy leaves the original unchanged.
        /// </summary>
        public object Clone()
        {
            return this.MemberwiseClone();
        }

        #endregion

        #region Atributos

        private int _IDLANCRATEIOS;
        private Nullable<Int32> _IDLANCFIN;
        private Nullable<Int32> _IDCUSTO;
        private Nullable<Int32> _IDPLANOCONTAS;
        private Nullable<decimal> _VLRRATEIO;
        private Nullable<DateTime> _DTALTER;
        private Nullable<TimeSpan> _HRALTER;
        private Nullable<Int32> _IDSERVER;
        private string _ENVIADO;

        #endregion
    }
}
