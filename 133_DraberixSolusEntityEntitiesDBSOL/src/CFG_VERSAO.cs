using System;
namespace Draberix.Solus.Entity.Entities.DBSOLUS
{
    /// <summary>
    /// Version entry. VERSAO is held as text, and the class neither parses nor compares it.
    /// </summary>
    public class CFG_VERSAO : ICloneable
    {
        private int _ID;
        /// <summary>
        /// Retorna ou Define o ID
        /// </summary>
        public int ID
        {
            get { return _ID; }
            set { _ID = value; }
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

        private string _VERSAO;
        /// <summary>
        /// Retorna ou Define o VERSAO
        /// </summary>
        public string VERSAO
        {
            get { return _VERSAO; }
            set { _VERSAO = value; }
        }

        /// <summary>
        /// The date and time are held in one nullable value, unlike the split date and time fields
        /// in the other records here.
        /// </summary>
        private DateTime? _DHALTER;
        /// <summary>
        /// Retorna ou Define o DHALTER
        /// </summary>
        public DateTime? DHALTER
        {
            get { return _DHALTER; }
            set { _DHALTER = value; }
        }
        #region ICloneable Members

        /// <summary>
        /// Shallow copy of strings and value types only.
        /// </summary>
        public object Clone()
        {
            return this.MemberwiseClone();
        }

        #endregion
    }
}
