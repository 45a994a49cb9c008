using System;

namespace Draberix.Solus.Entity.Entities.DBSOLUS
{
    /// <summary>
    /// Supplier return header. Its items point back to it through CDTROCAITEM.CODTROCA, which is
    /// nullable there, while CODTROCA here is a non-nullable int.
    /// </summary>
    public class CDTROCA : ICloneable
    {
        private int _CODTROCA;
        /// <summary>
        /// Retorna ou Define o CODTROCA
        /// </summary>
        public int CODTROCA
        {
            get { return _CODTROCA; }
            set { _CODTROCA = value; }
        }

        private Int32? _CODFORN;
        /// <summary>
        /// Retorna ou Define o CODFORN
        /// </summary>
        public Int32? CODFORN
        {
            get { return _CODFORN; }
            set { _CODFORN = value; }
        }

        /// <summary>
        /// Both dates are nullable, and no order between them is enforced.
        /// </summary>
        private DateTime? _DTCADAST;
        /// <summary>
        /// Retorna ou Define o DTCADAST
        /// </summary>
        public DateTime? DTCADAST
        {
            get { return _DTCADAST; }
            set { _DTCADAST = value; }
        }

        private DateTime? _DTALTERACAO;
        /// <summary>
        /// Retorna ou Define o DTALTERACAO
        /// </summary>
        public DateTime? DTALTERACAO
        {
            get { return _DTALTERACAO; }
            set { _DTALTERACAO = value; }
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
        /// Shallow copy. With only strings and value types, the copy and the original stay
        /// independent.
        /// </summary>
        public object Clone()
        {
            return this.MemberwiseClone();
        }

        #endregion
    }
}
