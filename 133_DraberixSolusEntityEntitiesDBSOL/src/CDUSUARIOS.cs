using System;
namespace Draberix.Solus.Entity.Entities.DBSOLUS
{
    /// <summary>
    /// User record. Setters store values unchanged, and no check ties LOGIN, INATIVO or the other
    /// fields together.
    /// </summary>
    public class CDUSUARIOS : ICloneable
    {
        private int _CODUSUARIO;
        /// <summary>
        /// Retorna ou Define o CODUSUARIO
        /// </summary>
        public int CODUSUARIO
        {
            get { return _CODUSUARIO; }
            set { _CODUSUARIO = value; }
        }

        /// <summary>
        /// Nullable here but non-nullable in CDVENDEDORES. A user may therefore carry no such
        /// value, while a salesperson always carries one, 0 if never set.
        /// </summary>
        private int? _IDCDCOLABORADORES;
        /// <summary>
        /// Retorna ou Define o IDCDCOLABORADORES
        /// </summary>
        public int? IDCDCOLABORADORES
        {
            get { return _IDCDCOLABORADORES; }
            set { _IDCDCOLABORADORES = value; }
        }

        private string _LOGIN;
        /// <summary>
        /// Retorna ou Define o LOGIN
        /// </summary>
        public string LOGIN
        {
            get { return _LOGIN; }
            set { _LOGIN = value; }
        }

        private string _SENHA;
        /// <summary>
        /// Retorna ou Define o SENHA
        /// </summary>
        public string SENHA
        {
            get { return _SENHA; }
            set { _SENHA = value; }
        }

        /// <summary>
        /// String flag with no logic in this class, so whatever it controls is handled outside it.
        /// </summary>
        private string _DEF_PWD_ONLOGIN;
        /// <summary>
        /// Retorna ou Define o DEF_PWD_ONLOGIN
        /// </summary>
        public string DEF_PWD_ONLOGIN
        {
            get { return _DEF_PWD_ONLOGIN; }
            set { _DEF_PWD_ONLOGIN = value; }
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
        /// The last-change date and time of day are separate nullable fields and may be set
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
        #region ICloneable Members

        /// <summary>
        /// Shallow copy. With only strings and value types, the clone can be edited without
        /// affecting the original.
        /// </summary>
        public object Clone()
        {
            return this.MemberwiseClone();
        }

        #endregion
    }
}
