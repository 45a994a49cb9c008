/*
 * Holds twelve properties: two plain ints, three nullable decimals, two nullable dates, a string,
 * and the DTALTER, HRALTER, IDSERVER and ENVIADO set, with a shallow Clone.
 */
using System;

namespace Draberix.Solus.Entity.Entities.DBSOLUS
{
    public class LANC_DESCONTOS : ICloneable
    {
        /// <summary>
        /// Both IDLANCFIN and IDLANCCONTAS are plain ints that read 0 until set.
        /// </summary>
        private int _IDLANCFIN;
        public int IDLANCFIN
        {
            get { return _IDLANCFIN; }
            set { _IDLANCFIN=value; }
        }
        private int _IDLANCCONTAS;
        public int IDLANCCONTAS
        {
            get { return _IDLANCCONTAS; }
            set { _IDLANCCONTAS=value; }
        }
        /// <summary>
        /// VLRTITULO, VLRDESC and VLRRECEBIDO are stored independently and never reconciled here. A
        /// caller expecting, say, 100 minus 5 to give 95 must compute and check that itself, and
        /// any null operand makes the result null.
        /// </summary>
        private Nullable<decimal> _VLRTITULO;
        public Nullable<decimal> VLRTITULO
        {
            get { return _VLRTITULO; }
            set { _VLRTITULO=value; }
        }
        private Nullable<decimal> _VLRDESC;
        public Nullable<decimal> VLRDESC
        {
            get { return _VLRDESC; }
            set { _VLRDESC=value; }
        }
        private Nullable<decimal> _VLRRECEBIDO;
        public Nullable<decimal> VLRRECEBIDO
        {
            get { return _VLRRECEBIDO; }
            set { _VLRRECEBIDO=value; }
        }
        private Nullable<DateTime> _DTDESCONTO;
        public Nullable<DateTime> DTDESCONTO
        {
            get { return _DTDESCONTO; }
            set { _DTDESCONTO=value; }
        }
        /// <summary>
        /// DTLIQUIDACAO and the LIQUIDADO string are separate. Nothing keeps them consistent, so a
        /// date can be set while the string says otherwise, or the reverse.
        /// </summary>
        private Nullable<DateTime> _DTLIQUIDACAO;
        public Nullable<DateTime> DTLIQUIDACAO
        {
            get { return _DTLIQUIDACAO; }
            set { _DTLIQUIDACAO=value; }
        }
        private string _LIQUIDADO;
        public string LIQUIDADO
        {
            get { return _LIQUIDADO; }
            set { _LIQUIDADO=value; }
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
