/*
 * Holds an int key and two date/time pairs (DTLANCPREV with HRLANCPREV, and DTALTER with HRALTER),
 * plus IDSERVER and ENVIADO, with a shallow Clone.
 */
using System;

namespace Draberix.Solus.Entity.Entities.DBSOLUS
{
    public class LANC_PREVISOES : ICloneable
    {
        private int _IDLANCPREVISOES;
        public int IDLANCPREVISOES
        {
            get { return _IDLANCPREVISOES; }
            set { _IDLANCPREVISOES=value; }
        }
        /// <summary>
        /// Each pair splits one moment into a DateTime? and a TimeSpan?. The date part may carry
        /// its own time of day, and nothing here strips it or joins the two.
        /// </summary>
        private Nullable<DateTime> _DTLANCPREV;
        public Nullable<DateTime> DTLANCPREV
        {
            get { return _DTLANCPREV; }
            set { _DTLANCPREV=value; }
        }
        private Nullable<TimeSpan> _HRLANCPREV;
        public Nullable<TimeSpan> HRLANCPREV
        {
            get { return _HRLANCPREV; }
            set { _HRLANCPREV=value; }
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
        /// Clone duplicates both pairs. DateTime and TimeSpan are value types, so changing one on
        /// the copy leaves the source unchanged.
        /// </summary>
        public object Clone()
        {
            return this.MemberwiseClone();
        }
    }
}
