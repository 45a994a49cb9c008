/*
 * Holds a string key, a second string, the DTALTER, HRALTER, IDSERVER and ENVIADO set, and a
 * nullable int ID, with a shallow Clone.
 */
using System;

namespace Draberix.Solus.Entity.Entities.DBSOLUS
{
    public class LANC_TELAS : ICloneable
    {
        /// <summary>
        /// IDLANCTELAS is a string, so it starts as null rather than 0, and comparisons follow
        /// string rules: "10" sorts before "9".
        /// </summary>
        private string _IDLANCTELAS;
        public string IDLANCTELAS
        {
            get { return _IDLANCTELAS; }
            set { _IDLANCTELAS=value; }
        }
        private string _DESCRICAO;
        public string DESCRICAO
        {
            get { return _DESCRICAO; }
            set { _DESCRICAO=value; }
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
        /// ID is a separate nullable int; nothing links it to IDLANCTELAS, so the two can disagree.
        /// </summary>
        private Nullable<int> _ID;
        public Nullable<int> ID
        {
            get { return _ID; }
            set { _ID=value; }
        }
        
        public object Clone()
        {
            return this.MemberwiseClone();
        }
    }
}
