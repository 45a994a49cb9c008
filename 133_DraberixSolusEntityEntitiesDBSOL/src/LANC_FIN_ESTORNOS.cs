/*
 * Stores three plain ints and the DTALTER, HRALTER, IDSERVER and ENVIADO set as pass-through
 * properties, with Clone returning a field-by-field copy.
 */
using System;

namespace Draberix.Solus.Entity.Entities.DBSOLUS
{
    public class LANC_FIN_ESTORNOS : ICloneable
    {
        /// <summary>
        /// IDESTORNO, IDLANCFIN and CODUSUARIO all default to 0, so an unassigned value reads 0
        /// rather than null.
        /// </summary>
        private int _IDESTORNO;
        public int IDESTORNO
        {
            get { return _IDESTORNO; }
            set { _IDESTORNO=value; }
        }
        private int _IDLANCFIN;
        public int IDLANCFIN
        {
            get { return _IDLANCFIN; }
            set { _IDLANCFIN=value; }
        }
        private int _CODUSUARIO;
        public int CODUSUARIO
        {
            get { return _CODUSUARIO; }
            set { _CODUSUARIO=value; }
        }
        /// <summary>
        /// Date and time are kept as two nullable fields. Combining them, for example
        /// DTALTER.Value.Date + HRALTER.Value, is left to callers and throws if either one is null.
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
