using System;
namespace Draberix.Solus.Entity.Entities.DBSOLUS
{
    /// <summary>
    /// Unit of measure record. UNIDADE is a string and CODUNIDADE is an int. Both are kept, and
    /// neither is derived from the other.
    /// </summary>
    public class CDUNIDADES : ICloneable
    {
        private string _UNIDADE;
        /// <summary>
        /// Retorna ou Define o UNIDADE
        /// </summary>
        public string UNIDADE
        {
            get { return _UNIDADE; }
            set { _UNIDADE = value; }
        }

        private string _DESCRICAO;
        /// <summary>
        /// Retorna ou Define o DESCRICAO
        /// </summary>
        public string DESCRICAO
        {
            get { return _DESCRICAO; }
            set { _DESCRICAO = value; }
        }

        /// <summary>
        /// Held as a string, and the class does not restrict it to any set of values.
        /// </summary>
        private string _PERMFRACIONAR;
        /// <summary>
        /// Retorna ou Define o PERMFRACIONAR
        /// </summary>
        public string PERMFRACIONAR
        {
            get { return _PERMFRACIONAR; }
            set { _PERMFRACIONAR = value; }
        }

        private string _INATIVO;
        /// <summary>
        /// Retorna ou Define o INATIVO
        /// </summary>
        public string INATIVO
        {
            get { return _INATIVO; }
            set { _INATIVO = value; }
        }

        /// <summary>
        /// The date and time of day of the last change are stored apart and may be null
        /// independently.
        /// </summary>
        private DateTime? _DTALTER;
        /// <summary>
        /// Retorna ou Define o DTALTER
        /// </summary>
        public DateTime? DTALTER
        {
            get { return _DTALTER; }
            set { _DTALTER = value; }
        }

        private TimeSpan? _HRALTER;
        /// <summary>
        /// Retorna ou Define o HRALTER
        /// </summary>
        public TimeSpan? HRALTER
        {
            get { return _HRALTER; }
            set { _HRALTER = value; }
        }

        private int? _IDSERVER;
        /// <summary>
        /// Retorna ou Define o IDSERVER
        /// </summary>
        public int? IDSERVER
        {
            get { return _IDSERVER; }
            set { _IDSERVER = value; }
        }

        private string _ENVIADO;
        /// <summary>
        /// Retorna ou Define o ENVIADO
        /// </summary>
        public string ENVIADO
        {
            get { return _ENVIADO; }
            set { _ENVIADO = value; }
        }

        /// <summary>
        /// Non-nullable, so a new instance reads 0 until it is assigned.
        /// </summary>
        private int _CODUNIDADE;
        /// <summary>
        /// Retorna ou Define o CODUNIDADE
        /// </summary>
        public int CODUNIDADE
        {
            get { return _CODUNIDADE; }
            set { _CODUNIDADE = value; }
        }
        #region ICloneable Members

        /// <summary>
        /// Shallow copy of strings and value types only, so edits to the copy do not reach the
        /// original.
        /// </summary>
        public object Clone()
        {
            return this.MemberwiseClone();
        }

        #endregion
    }
}
