/*
 * One VDA_OBSERVACAO row: a required int key, an optional IDVDAPDV and free OBSERVACAO text, each
 * stored in a private field behind a plain property.
 */
using System;

namespace Draberix.Solus.Entity.Entities.DBSOLUS
{
    public class VDA_OBSERVACAO : ICloneable
    {
        private int _IDVDAOBSERVACAO;
        private int? _IDVDAPDV;
        private string _OBSERVACAO;

        public int IDVDAOBSERVACAO
        {
            get { return _IDVDAOBSERVACAO; }
            set { _IDVDAOBSERVACAO = value; }
        }
        public int? IDVDAPDV
        {
            get { return _IDVDAPDV; }
            set { _IDVDAPDV = value; }
        }
        public string OBSERVACAO
        {
            get { return _OBSERVACAO; }
            set { _OBSERVACAO = value; }
        }

        #region ICloneable Members
        public object Clone()
        {
            // Shallow copy; the string is shared, which is harmless since strings are immutable.
            return this.MemberwiseClone();
        }
        #endregion
    }
}
