/*
 * Keeps one row of ten properties: an int key, a nullable int link, four strings, a date and time
 * pair, a nullable int and a string, plus a shallow Clone. No setter trims, pads or validates the
 * strings.
 */
using System;

namespace Draberix.Solus.Entity.Entities.DBSOLUS
{
    public class LANC_CHEQUES : ICloneable
    {
        private int _IDLANCCHEQUES;
        public int IDLANCCHEQUES
        {
            get { return _IDLANCCHEQUES; }
            set { _IDLANCCHEQUES=value; }
        }
        private Nullable<int> _IDLANCFIN;
        public Nullable<int> IDLANCFIN
        {
            get { return _IDLANCFIN; }
            set { _IDLANCFIN=value; }
        }
        /// <summary>
        /// CODBANCO, AGENCIA, CTACORRENTE and NRCHEQUE are strings, so leading zeros such as "001"
        /// are kept as typed and are not lost to numeric conversion.
        /// </summary>
        private string _CODBANCO;
        public string CODBANCO
        {
            get { return _CODBANCO; }
            set { _CODBANCO=value; }
        }
        private string _AGENCIA;
        public string AGENCIA
        {
            get { return _AGENCIA; }
            set { _AGENCIA=value; }
        }
        private string _CTACORRENTE;
        public string CTACORRENTE
        {
            get { return _CTACORRENTE; }
            set { _CTACORRENTE=value; }
        }
        private string _NRCHEQUE;
        public string NRCHEQUE
        {
            get { return _NRCHEQUE; }
            set { _NRCHEQUE=value; }
        }
        /// <summary>
        /// DTALTER and HRALTER are separate fields. Nothing here merges them, and this code does
        /// not limit the TimeSpan to a single day.
        /// </summary>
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
