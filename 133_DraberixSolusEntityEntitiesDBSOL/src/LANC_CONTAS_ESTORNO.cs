/*
 * Holds three plain ints, a nullable date, a date/time pair, IDSERVER, ENVIADO and a nullable ID,
 * plus a shallow Clone.
 */
using System;

namespace Draberix.Solus.Entity.Entities.DBSOLUS
{
    public class LANC_CONTAS_ESTORNO : ICloneable
    {
        /// <summary>
        /// IDLANCCONTAS, IDLANCFIN and IDESTORNO are plain ints, so each reads 0 until set. A 0
        /// cannot signal absence the way null does for the nullable ID at the end.
        /// </summary>
        private int _IDLANCCONTAS;
        public int IDLANCCONTAS
        {
            get { return _IDLANCCONTAS; }
            set { _IDLANCCONTAS=value; }
        }
        private int _IDLANCFIN;
        public int IDLANCFIN
        {
            get { return _IDLANCFIN; }
            set { _IDLANCFIN=value; }
        }
        private int _IDESTORNO;
        public int IDESTORNO
        {
            get { return _IDESTORNO; }
            set { _IDESTORNO=value; }
        }
        /// <summary>
        /// DTMOVTO and DTALTER are separate nullable dates; the class neither compares them nor
        /// fills either one.
        /// </summary>
        private Nullable<DateTime> _DTMOVTO;
        public Nullable<DateTime> DTMOVTO
        {
            get { return _DTMOVTO; }
            set { _DTMOVTO=value; }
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
        private Nullable<int> _ID;
        public Nullable<int> ID
        {
            get { return _ID; }
            set { _ID=value; }
        }
        
        /// <summary>
        /// The copy keeps every value, keys included, so a caller reusing it as a new row has to
        /// reset them itself.
        /// </summary>
        public object Clone()
        {
            return this.MemberwiseClone();
        }
    }
}
