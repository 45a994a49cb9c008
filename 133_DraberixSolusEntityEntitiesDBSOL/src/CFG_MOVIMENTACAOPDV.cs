using System;

namespace Draberix.Solus.Entity.Entities.DBSOLUS
{
    /// <summary>
    /// One movement entry. PDV is a non-nullable int, so every entry carries a value there, 0 if
    /// never assigned.
    /// </summary>
    public class CFG_MOVIMENTACAOPDV : ICloneable
    {
        private int _IDCFGMOVIMENTACAOPDV;
        /// <summary>
        /// Retorna ou Define o IDCFGMOVIMENTACAOPDV
        /// </summary>
        public int IDCFGMOVIMENTACAOPDV
        {
            get { return _IDCFGMOVIMENTACAOPDV; }
            set { _IDCFGMOVIMENTACAOPDV = value; }
        }

        private int _PDV;
        /// <summary>
        /// Retorna ou Define o PDV
        /// </summary>
        public int PDV
        {
            get { return _PDV; }
            set { _PDV = value; }
        }

        /// <summary>
        /// The date and time of day are kept apart, and each may be null on its own.
        /// </summary>
        private DateTime? _DTMOVIMENTACAO;
        /// <summary>
        /// Retorna ou Define o DTMOVIMENTACAO
        /// </summary>
        public DateTime? DTMOVIMENTACAO
        {
            get { return _DTMOVIMENTACAO; }
            set { _DTMOVIMENTACAO = value; }
        }

        private TimeSpan? _HRMOVIMENTACAO;
        /// <summary>
        /// Retorna ou Define o HRMOVIMENTACAO
        /// </summary>
        public TimeSpan? HRMOVIMENTACAO
        {
            get { return _HRMOVIMENTACAO; }
            set { _HRMOVIMENTACAO = value; }
        }

        private string _TIPOMOVIMENTACAO;
        /// <summary>
        /// Retorna ou Define o TIPOMOVIMENTACAO
        /// </summary>
        public string TIPOMOVIMENTACAO
        {
            get { return _TIPOMOVIMENTACAO; }
            set { _TIPOMOVIMENTACAO = value; }
        }

        /// <summary>
        /// String flag with no logic here. The class does not restrict its values.
        /// </summary>
        private string _EMITIUREDUCAOZ;
        /// <summary>
        /// Retorna ou Define o EMITIUREDUCAOZ
        /// </summary>
        public string EMITIUREDUCAOZ
        {
            get { return _EMITIUREDUCAOZ; }
            set { _EMITIUREDUCAOZ = value; }
        }
        #region ICloneable Members

        /// <summary>
        /// Shallow copy of value-type and string fields only, so the clone is independent of the
        /// original.
        /// </summary>
        public object Clone()
        {
            return this.MemberwiseClone();
        }

        #endregion
    }
}
