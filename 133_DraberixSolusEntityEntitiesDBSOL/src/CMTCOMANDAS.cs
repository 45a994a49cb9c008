using System;

namespace Draberix.Solus.Entity.Entities.DBSOLUS
{
    /// <summary>
    /// Customer tab. The discount is held both as an amount and as a percentage. The class computes
    /// neither from the other, so keeping them consistent falls outside it.
    /// </summary>
    public class CMTCOMANDAS : ICloneable
    {
        private int _CODCOMANDA;
        /// <summary>
        /// Retorna ou Define o CODCOMANDA
        /// </summary>
        public int CODCOMANDA
        {
            get { return _CODCOMANDA; }
            set { _CODCOMANDA = value; }
        }

        private string _HABILITADO;
        /// <summary>
        /// Retorna ou Define o HABILITADO
        /// </summary>
        public string HABILITADO
        {
            get { return _HABILITADO; }
            set { _HABILITADO = value; }
        }

        /// <summary>
        /// A nullable int here, while other records hold their status as a string.
        /// </summary>
        private Int32? _STATUS;
        /// <summary>
        /// Retorna ou Define o STATUS
        /// </summary>
        public Int32? STATUS
        {
            get { return _STATUS; }
            set { _STATUS = value; }
        }

        private decimal? _VLRDESCONTO;
        /// <summary>
        /// Retorna ou Define o VLRDESCONTO
        /// </summary>
        public decimal? VLRDESCONTO
        {
            get { return _VLRDESCONTO; }
            set { _VLRDESCONTO = value; }
        }

        private decimal? _PERCDESCONTO;
        /// <summary>
        /// Retorna ou Define o PERCDESCONTO
        /// </summary>
        public decimal? PERCDESCONTO
        {
            get { return _PERCDESCONTO; }
            set { _PERCDESCONTO = value; }
        }

        /// <summary>
        /// Limit and consumption are separate nullable decimals. Nothing in this class stops
        /// consumption from exceeding the limit.
        /// </summary>
        private decimal? _VLRLIMITE;
        /// <summary>
        /// Retorna ou Define o VLRLIMITE
        /// </summary>
        public decimal? VLRLIMITE
        {
            get { return _VLRLIMITE; }
            set { _VLRLIMITE = value; }
        }

        private decimal? _VLRCONSUMACAO;
        /// <summary>
        /// Retorna ou Define o VLRCONSUMACAO
        /// </summary>
        public decimal? VLRCONSUMACAO
        {
            get { return _VLRCONSUMACAO; }
            set { _VLRCONSUMACAO = value; }
        }

        /// <summary>
        /// Non-nullable int, so a new tab reads 0 until assigned.
        /// </summary>
        private int _SENHA;
        /// <summary>
        /// Retorna ou Define o SENHA
        /// </summary>
        public int SENHA
        {
            get { return _SENHA; }
            set { _SENHA = value; }
        }

        #region ICloneable Members

        /// <summary>
        /// Shallow copy. It holds only value types and strings, so edits to the clone do not reach
        /// the original.
        /// </summary>
        public object Clone()
        {
            return this.MemberwiseClone();
        }

        #endregion
    }
}
