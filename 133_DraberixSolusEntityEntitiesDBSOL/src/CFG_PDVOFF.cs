using System;
namespace Draberix.Solus.Entity.Entities.DBSOLUS
{
    /// <summary>
    /// Offline settings entry. DTHR_ANTERIOR and DTHR_ATUAL are independent nullable values, and
    /// nothing here keeps the first earlier than the second.
    /// </summary>
    public class CFG_PDVOFF : ICloneable
    {
        private int _IDPDVOFF;
        /// <summary>
        /// Retorna ou Define o IDPDVOFF
        /// </summary>
        public int IDPDVOFF
        {
            get { return _IDPDVOFF; }
            set { _IDPDVOFF = value; }
        }

        private DateTime? _DTHR_ANTERIOR;
        /// <summary>
        /// Retorna ou Define o DTHR_ANTERIOR
        /// </summary>
        public DateTime? DTHR_ANTERIOR
        {
            get { return _DTHR_ANTERIOR; }
            set { _DTHR_ANTERIOR = value; }
        }

        private DateTime? _DTHR_ATUAL;
        /// <summary>
        /// Retorna ou Define o DTHR_ATUAL
        /// </summary>
        public DateTime? DTHR_ATUAL
        {
            get { return _DTHR_ATUAL; }
            set { _DTHR_ATUAL = value; }
        }

        /// <summary>
        /// Plain strings stored as given. No parsing or validation happens in this class.
        /// </summary>
        private string _BASE;
        /// <summary>
        /// Retorna ou Define o BASE
        /// </summary>
        public string BASE
        {
            get { return _BASE; }
            set { _BASE = value; }
        }

        private string _CONEXAO;
        /// <summary>
        /// Retorna ou Define o CONEXAO
        /// </summary>
        public string CONEXAO
        {
            get { return _CONEXAO; }
            set { _CONEXAO = value; }
        }
        #region ICloneable Members

        /// <summary>
        /// Shallow copy. Strings are immutable, so the clone shares nothing that can change.
        /// </summary>
        public object Clone()
        {
            return this.MemberwiseClone();
        }

        #endregion
    }
}
