using System;
namespace Draberix.Solus.Entity.Entities.DBSOLUS
{
    /// <summary>
    /// Delivery zone with a fee. The fee is nullable, so a zone with no fee set reads null, not 0.
    /// </summary>
    public class CDZONAS : ICloneable
    {
        private int _CODZONA;
        /// <summary>
        /// Retorna ou Define o CODZONA
        /// </summary>
        public int CODZONA
        {
            get { return _CODZONA; }
            set { _CODZONA = value; }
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

        private decimal? _VLR_TXENTREGA;
        /// <summary>
        /// Retorna ou Define o VLR_TXENTREGA
        /// </summary>
        public decimal? VLR_TXENTREGA
        {
            get { return _VLR_TXENTREGA; }
            set { _VLR_TXENTREGA = value; }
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
        #region ICloneable Members

        /// <summary>
        /// Shallow copy. It holds only strings and value types, so edits to the copy stay local.
        /// </summary>
        public object Clone()
        {
            return this.MemberwiseClone();
        }

        #endregion
    }
}
