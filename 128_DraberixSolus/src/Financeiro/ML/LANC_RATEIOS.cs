/*
 * Holds one record as public int, decimal, DateTime and string properties over private fields,
 * following the same pattern as LANC_FINANCEIRO. Fields start at zero, the empty string or
 * DateTime.Now when the object is built. An Assign method copies every property from another
 * instance into this one.
 */
using System;

namespace Draberix.Solus.Financeiro.ML
{
    public class LANC_RATEIOS
    {
        public int IDLANCRATEIOS
        {
            get { return _IDLANCRATEIOS; }
            set { _IDLANCRATEIOS = value; }
        }

        public int IDLANCFIN
        {
            get { return _IDLANCFIN; }
            set { _IDLANCFIN = value; }
        }

        public int IDCUSTO
        {
            get { return _IDCUSTO; }
            set { _IDCUSTO = value; }
        }

        public int IDPLANOCONTAS
        {
            get { return _IDPLANOCONTAS; }
            set { _IDPLANOCONTAS = value; }
        }

        public decimal VLRRATEIO
        {
            get { return _VLRRATEIO; }
            set { _VLRRATEIO = value; }
        }

        public DateTime DTALTER
        {
            get { return _DTALTER; }
            set { _DTALTER = value; }
        }

        public DateTime HRALTER
        {
            get { return _HRALTER; }
            set { _HRALTER = value; }
        }

        public int IDSERVER
        {
            get { return _IDSERVER; }
            set { _IDSERVER = value; }
        }

        public string ENVIADO
        {
            get { return _ENVIADO; }
            set { _ENVIADO = value; }
        }

        /// <summary>
        /// Each DateTime field reads DateTime.Now on its own while the instance is built, so
        /// DTALTER and HRALTER can differ by a few ticks and are in local time.
        /// </summary>
        int _IDLANCRATEIOS = 0;
        int _IDLANCFIN = 0;
        int _IDCUSTO = 0;
        int _IDPLANOCONTAS = 0;
        decimal _VLRRATEIO = 0;
        DateTime _DTALTER = DateTime.Now;
        DateTime _HRALTER = DateTime.Now;
        int _IDSERVER = 0;
        string _ENVIADO = "";

        public LANC_RATEIOS()
        {
        }

        /// <summary>
        /// Copies all nine properties from tb in place. A null tb throws NullReferenceException
        /// before any field changes. A property added later needs its own line here, or Assign will
        /// keep this instance's old value for it.
        /// </summary>
        public void Assign(LANC_RATEIOS tb)
        {
           this.IDLANCRATEIOS = tb.IDLANCRATEIOS;
           this.IDLANCFIN = tb.IDLANCFIN;
           this.IDCUSTO = tb.IDCUSTO;
           this.IDPLANOCONTAS = tb.IDPLANOCONTAS;
           this.VLRRATEIO = tb.VLRRATEIO;
           this.DTALTER = tb.DTALTER;
           this.HRALTER = tb.HRALTER;
           this.IDSERVER = tb.IDSERVER;
           this.ENVIADO = tb.ENVIADO;
        }
    }
}
