using System;
namespace Draberix.Solus.Entity.Entities.DBSOLUS
{
    /// <summary>
    /// Justification entry for customer tabs. Its last-change date and time are kept as two
    /// separate nullable fields.
    /// </summary>
    public class CMTCOMANDAJUSTIFICATIVAS : ICloneable
    {
        private int _IDCMTCOMANDAJUSTIFICATIVAS;
        /// <summary>
        /// Retorna ou Define o IDCMTCOMANDAJUSTIFICATIVAS
        /// </summary>
        public int IDCMTCOMANDAJUSTIFICATIVAS
        {
            get { return _IDCMTCOMANDAJUSTIFICATIVAS; }
            set { _IDCMTCOMANDAJUSTIFICATIVAS = value; }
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

        /// <summary>
        /// Nullable, so an entry may carry no user code. It reads null, not 0, when unset.
        /// </summary>
        private int? _CODUSUARIO;
        /// <summary>
        /// Retorna ou Define o CODUSUARIO
        /// </summary>
        public int? CODUSUARIO
        {
            get { return _CODUSUARIO; }
            set { _CODUSUARIO = value; }
        }
        #region ICloneable Members

        /// <summary>
        /// Shallow copy. It holds only strings and value types, so the clone is independent.
        /// </summary>
        public object Clone()
        {
            return this.MemberwiseClone();
        }

        #endregion
    }
}
