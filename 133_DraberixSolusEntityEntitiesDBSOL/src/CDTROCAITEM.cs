using System;
namespace Draberix.Solus.Entity.Entities.DBSOLUS
{
    /// <summary>
    /// One line of a supplier return, tied to its header by CODTROCA. Cost, margin, sale price and
    /// quantity are separate nullable decimals, and the class never computes one from the others.
    /// </summary>
    public class CDTROCAITEM : ICloneable
    {
        private int _IDCDTROCAITEM;
        /// <summary>
        /// Retorna ou Define o IDCDTROCAITEM
        /// </summary>
        public int IDCDTROCAITEM
        {
            get { return _IDCDTROCAITEM; }
            set { _IDCDTROCAITEM = value; }
        }

        /// <summary>
        /// Nullable, so an item may exist in memory without a header, and a new instance holds
        /// null.
        /// </summary>
        private Int32? _CODTROCA;
        /// <summary>
        /// Retorna ou Define o CODTROCA
        /// </summary>
        public Int32? CODTROCA
        {
            get { return _CODTROCA; }
            set { _CODTROCA = value; }
        }

        private string _CODBARRA;
        /// <summary>
        /// Retorna ou Define o CODBARRA
        /// </summary>
        public string CODBARRA
        {
            get { return _CODBARRA; }
            set { _CODBARRA = value; }
        }

        private decimal? _PRECOCUSTO;
        /// <summary>
        /// Retorna ou Define o PRECOCUSTO
        /// </summary>
        public decimal? PRECOCUSTO
        {
            get { return _PRECOCUSTO; }
            set { _PRECOCUSTO = value; }
        }

        private decimal? _MARGBRUT;
        /// <summary>
        /// Retorna ou Define o MARGBRUT
        /// </summary>
        public decimal? MARGBRUT
        {
            get { return _MARGBRUT; }
            set { _MARGBRUT = value; }
        }

        private decimal? _PRECOVEND;
        /// <summary>
        /// Retorna ou Define o PRECOVEND
        /// </summary>
        public decimal? PRECOVEND
        {
            get { return _PRECOVEND; }
            set { _PRECOVEND = value; }
        }

        /// <summary>
        /// Nullable decimal, so fractional quantities fit. No sign or range check is made.
        /// </summary>
        private decimal? _QTDE;
        /// <summary>
        /// Retorna ou Define o QTDE
        /// </summary>
        public decimal? QTDE
        {
            get { return _QTDE; }
            set { _QTDE = value; }
        }

        private string _STATUS;
        /// <summary>
        /// Retorna ou Define o STATUS
        /// </summary>
        public string STATUS
        {
            get { return _STATUS; }
            set { _STATUS = value; }
        }

        private string _OBS;
        /// <summary>
        /// Retorna ou Define o OBS
        /// </summary>
        public string OBS
        {
            get { return _OBS; }
            set { _OBS = value; }
        }
        #region ICloneable Members

        /// <summary>
        /// Shallow copy. Every field is a string or a value type, so the copy shares nothing
        /// mutable.
        /// </summary>
        public object Clone()
        {
            return this.MemberwiseClone();
        }

        #endregion
    }
}
