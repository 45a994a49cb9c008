/*
 * Stores one VDA_OBSERVACAOITEM row through six private fields and pass-through properties. Only
 * IDOBSERVACAOITEM is required, and Clone returns a shallow copy.
 */
using System;

namespace Draberix.Solus.Entity.Entities.DBSOLUS
{
    public class VDA_OBSERVACAOITEM : ICloneable
    {
        private int _IDOBSERVACAOITEM;
        /// <summary>
        /// This identifier is a string, not an int like the other ids, so comparisons on it are
        /// textual.
        /// </summary>
        private string _IDTELA;
        /// <summary>
        /// IDVDA and IDVDAITEM are both nullable, so an item may reference neither, either or both.
        /// </summary>
        private int? _IDVDA;
        private int? _IDVDAITEM;
        private string _DESCRICAO_RECEITA;
        private string _DESCRICAO_NRSERIE;

        public int IDOBSERVACAOITEM
        {
            get { return _IDOBSERVACAOITEM; }
            set { _IDOBSERVACAOITEM = value; }
        }
        public string IDTELA
        {
            get { return _IDTELA; }
            set { _IDTELA = value; }
        }
        public int? IDVDA
        {
            get { return _IDVDA; }
            set { _IDVDA = value; }
        }
        public int? IDVDAITEM
        {
            get { return _IDVDAITEM; }
            set { _IDVDAITEM = value; }
        }
        /// <summary>
        /// Two independent text fields; nothing in this class requires either one to be set.
        /// </summary>
        public string DESCRICAO_RECEITA
        {
            get { return _DESCRICAO_RECEITA; }
            set { _DESCRICAO_RECEITA = value; }
        }
        public string DESCRICAO_NRSERIE
        {
            get { return _DESCRICAO_NRSERIE; }
            set { _DESCRICAO_NRSERIE = value; }
        }

        #region ICloneable Members
        public object Clone()
        {
            return this.MemberwiseClone();
        }
        #endregion
    }
}
