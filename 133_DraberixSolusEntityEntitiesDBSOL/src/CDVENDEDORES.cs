using System;
namespace Draberix.Solus.Entity.Entities.DBSOLUS
{
    /// <summary>
    /// Salesperson record. CODVENDEDOR and IDCDCOLABORADORES are non-nullable ints, so both read 0
    /// on a new instance until assigned.
    /// </summary>
    public class CDVENDEDORES : ICloneable
    {
        private int _CODVENDEDOR;
        /// <summary>
        /// Retorna ou Define o CODVENDEDOR
        /// </summary>
        public int CODVENDEDOR
        {
            get { return _CODVENDEDOR; }
            set { _CODVENDEDOR = value; }
        }

        private int _IDCDCOLABORADORES;
        /// <summary>
        /// Retorna ou Define o IDCDCOLABORADORES
        /// </summary>
        public int IDCDCOLABORADORES
        {
            get { return _IDCDCOLABORADORES; }
            set { _IDCDCOLABORADORES = value; }
        }

        /// <summary>
        /// Nullable decimal. Null means no value is set, and no bound is applied, so negative or
        /// large values are stored as given.
        /// </summary>
        private decimal? _COMISSAO;
        /// <summary>
        /// Retorna ou Define o COMISSAO
        /// </summary>
        public decimal? COMISSAO
        {
            get { return _COMISSAO; }
            set { _COMISSAO = value; }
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
        /// The change date and time of day are stored separately, each nullable.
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
        /// Nullable int with no range check, so 0, 31 or any other number is accepted as is.
        /// </summary>
        private int? _DIA_PGTO;
        /// <summary>
        /// Retorna ou Define o DIA_PGTO
        /// </summary>
        public int? DIA_PGTO
        {
            get { return _DIA_PGTO; }
            set { _DIA_PGTO = value; }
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

        private string _NOME;
        /// <summary>
        /// Retorna ou Define o NOME
        /// </summary>
        public string NOME
        {
            get { return _NOME; }
            set { _NOME = value; }
        }

        #region ICloneable Members

        /// <summary>
        /// Shallow copy. All fields are strings or value types, so the copy and the original do not
        /// share state.
        /// </summary>
        public object Clone()
        {
            return this.MemberwiseClone();
        }

        #endregion
    }
}
