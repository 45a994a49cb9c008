/*
 * Holds one CDTRIBUTACAO record as get/set properties over private fields, with no logic in any
 * accessor. BASEIPI, SUBTRIB, SUBSAIDA and the ICMSDENTRO/ICMSFORA and REDDENTRO/REDFORA pairs are
 * all plain strings, and no setter checks their values. The one fractional number is a nullable
 * decimal. The moment of change is split into a nullable date and a separate nullable time. Clone
 * returns a shallow copy that callers can edit independently.
 */
using System;
namespace Draberix.Solus.Entity.Entities.DBSOLUS
{
    public class CDTRIBUTACAO : ICloneable
    {
        /// <summary>
        /// CODTRIB is a non-nullable int, so an unassigned instance reads 0 rather than null.
        /// </summary>
        private int _CODTRIB;
        public int CODTRIB
        {
            get { return _CODTRIB; }
            set { _CODTRIB = value; }
        }
        
        private string _SITTRIB;
        public string SITTRIB
        {
            get { return _SITTRIB; }
            set { _SITTRIB = value; }
        }
        
        private string _DESCRICAO;
        public string DESCRICAO
        {
            get { return _DESCRICAO; }
            set { _DESCRICAO = value; }
        }
        
        private string _BASEIPI;
        public string BASEIPI
        {
            get { return _BASEIPI; }
            set { _BASEIPI = value; }
        }
        
        private string _SUBTRIB;
        public string SUBTRIB
        {
            get { return _SUBTRIB; }
            set { _SUBTRIB = value; }
        }
        
        private string _SUBSAIDA;
        public string SUBSAIDA
        {
            get { return _SUBSAIDA; }
            set { _SUBSAIDA = value; }
        }
        
        private string _ICMSDENTRO;
        public string ICMSDENTRO
        {
            get { return _ICMSDENTRO; }
            set { _ICMSDENTRO = value; }
        }
        
        private string _ICMSFORA;
        public string ICMSFORA
        {
            get { return _ICMSFORA; }
            set { _ICMSFORA = value; }
        }
        
        private string _REDDENTRO;
        public string REDDENTRO
        {
            get { return _REDDENTRO; }
            set { _REDDENTRO = value; }
        }
        
        private string _REDFORA;
        public string REDFORA
        {
            get { return _REDFORA; }
            set { _REDFORA = value; }
        }
        
        /// <summary>
        /// A decimal? keeps the value exact, so 33.33 stays 33.33 with no binary rounding, and it
        /// reads null when unset.
        /// </summary>
        private decimal? _PERCREDUC;
        public decimal? PERCREDUC
        {
            get { return _PERCREDUC; }
            set { _PERCREDUC = value; }
        }

        private string _OBS;
        public string OBS
        {
            get { return _OBS; }
            set { _OBS = value; }
        }

        /// <summary>
        /// The date of change and the time of change (HRALTER) are kept in two separate nullable
        /// fields. Either can be null while the other is set, and nothing in this class combines
        /// them.
        /// </summary>
        private DateTime? _DTALTER;
        public DateTime? DTALTER
        {
            get { return _DTALTER; }
            set { _DTALTER = value; }
        }

        private TimeSpan? _HRALTER;
        public TimeSpan? HRALTER
        {
            get { return _HRALTER; }
            set { _HRALTER = value; }
        }

        private int? _IDSERVER;
        public int? IDSERVER
        {
            get { return _IDSERVER; }
            set { _IDSERVER = value; }
        }

        private string _ENVIADO;
        public string ENVIADO
        {
            get { return _ENVIADO; }
            set { _ENVIADO = value; }
        }

        private string _SIMPLESNACIONAL;
        public string SIMPLESNACIONAL
        {
            get { return _SIMPLESNACIONAL; }
            set { _SIMPLESNACIONAL = value; }
        }

        /// <summary>
        /// CODTRIBENTRADA is nullable, so a record may carry none, and this class never compares it
        /// with any CODTRIB value.
        /// </summary>
        private Int32? _CODTRIBENTRADA;
        public Int32? CODTRIBENTRADA
        {
            get { return _CODTRIBENTRADA; }
            set { _CODTRIBENTRADA = value; }
        }
        #region ICloneable Members

        /// <summary>
        /// The fields are value types, nullable value types and immutable strings, so changing a
        /// property on the copy leaves the original untouched.
        /// </summary>
        public object Clone()
        {
            return this.MemberwiseClone();
        }

        #endregion
    }
}
