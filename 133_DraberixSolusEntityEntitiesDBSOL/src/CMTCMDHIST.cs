using System;

namespace Draberix.Solus.Entity.Entities.DBSOLUS
{
    /// <summary>
    /// History entry for a customer tab, referring to it through the nullable CODCOMANDA.
    /// </summary>
    public class CMTCMDHIST : ICloneable
    {
        private int _IDCMTCMDHIST;
        /// <summary>
        /// Retorna ou Define o IDCMTCMDHIST
        /// </summary>
        public int IDCMTCMDHIST
        {
            get { return _IDCMTCMDHIST; }
            set { _IDCMTCMDHIST = value; }
        }

        private DateTime? _DHHISTORICO;
        /// <summary>
        /// Retorna ou Define o DHHISTORICO
        /// </summary>
        public DateTime? DHHISTORICO
        {
            get { return _DHHISTORICO; }
            set { _DHHISTORICO = value; }
        }

        private Int32? _CODCOMANDA;
        /// <summary>
        /// Retorna ou Define o CODCOMANDA
        /// </summary>
        public Int32? CODCOMANDA
        {
            get { return _CODCOMANDA; }
            set { _CODCOMANDA = value; }
        }

        private Int32? _CODCLI;
        /// <summary>
        /// Retorna ou Define o CODCLI
        /// </summary>
        public Int32? CODCLI
        {
            get { return _CODCLI; }
            set { _CODCLI = value; }
        }

        private Int32? _CODUSER;
        /// <summary>
        /// Retorna ou Define o CODUSER
        /// </summary>
        public Int32? CODUSER
        {
            get { return _CODUSER; }
            set { _CODUSER = value; }
        }

        /// <summary>
        /// decimal? keeps the cents of the amounts, so a limit such as 12.75 stays 12.75.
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
        /// String with no restriction on its values in this class.
        /// </summary>
        private string _TIPOHISTORICO;
        /// <summary>
        /// Retorna ou Define o TIPOHISTORICO
        /// </summary>
        public string TIPOHISTORICO
        {
            get { return _TIPOHISTORICO; }
            set { _TIPOHISTORICO = value; }
        }

        #region ICloneable Members

        /// <summary>
        /// Shallow copy. All fields are strings or value types, so the clone shares no changeable
        /// state.
        /// </summary>
        public object Clone()
        {
            return this.MemberwiseClone();
        }

        #endregion
    }
}
