/*
 * Stores one VDA_FECHCX row in fifteen private fields, each exposed through a property that only
 * reads or writes it, with no validation or derived totals. IDFECHCX is the sole required value,
 * and VDA_FORMAFECHCX rows carry a nullable IDFECHCX of the same type. Clone hands back a shallow
 * copy that is fully independent, because every field is a value type or a string.
 */
using System;

namespace Draberix.Solus.Entity.Entities.DBSOLUS
{
    /// <summary>
    /// Tabela de fechamento do caixa do PDV para taf
    /// </summary>
    public class VDA_FECHCX : ICloneable
    {
        /// <summary>
        /// Defaults to 0, while every other field defaults to null.
        /// </summary>
        private int _IDFECHCX;
        private int? _PDV;
        private DateTime? _DHFECHAMENTO;
        private decimal? _VLRTOTALVENDAS;
        private decimal? _VLRTOTALSUPRIMENTO;
        private decimal? _VLRTOTALABERTURA;
        private decimal? _VLRTOTALSANGRIA;
        private decimal? _VLRTOTALCONTRAVALE;
        private decimal? _VLRTOTALDESCONTO;
        private decimal? _VLRTOTALACRESCIMO;
        private decimal? _VLRTOTALCANCELADOS;
        /// <summary>
        /// A count held as int?, beside the decimal money totals.
        /// </summary>
        private int? _NRCANCELAMENTOS;
        private decimal? _VLRINFORMADO;
        private int? _CODOPER;
        private string _STATUS;

        public int IDFECHCX
        {
            get { return _IDFECHCX; }
            set { _IDFECHCX = value; }
        }
        /// <summary>
        /// Número do PDV = KP_LIVRE_1
        /// </summary>
        public int? PDV
        {
            get { return _PDV; }
            set { _PDV = value; }
        }
        /// <summary>
        /// A single DateTime? holds both date and time, unlike LANC_FIN_RATEIOS, which keeps them
        /// in separate fields.
        /// </summary>
        public DateTime? DHFECHAMENTO
        {
            get { return _DHFECHAMENTO; }
            set { _DHFECHAMENTO = value; }
        }
        public decimal? VLRTOTALVENDAS
        {
            get { return _VLRTOTALVENDAS; }
            set { _VLRTOTALVENDAS = value; }
        }
        public decimal? VLRTOTALSUPRIMENTO
        {
            get { return _VLRTOTALSUPRIMENTO; }
            set { _VLRTOTALSUPRIMENTO = value; }
        }
        public decimal? VLRTOTALABERTURA
        {
            get { return _VLRTOTALABERTURA; }
            set { _VLRTOTALABERTURA = value; }
        }
        public decimal? VLRTOTALSANGRIA
        {
            get { return _VLRTOTALSANGRIA; }
            set { _VLRTOTALSANGRIA = value; }
        }
        public decimal? VLRTOTALCONTRAVALE
        {
            get { return _VLRTOTALCONTRAVALE; }
            set { _VLRTOTALCONTRAVALE = value; }
        }
        public decimal? VLRTOTALDESCONTO
        {
            get { return _VLRTOTALDESCONTO; }
            set { _VLRTOTALDESCONTO = value; }
        }
        public decimal? VLRTOTALACRESCIMO
        {
            get { return _VLRTOTALACRESCIMO; }
            set { _VLRTOTALACRESCIMO = value; }
        }
        public decimal? VLRTOTALCANCELADOS
        {
            get { return _VLRTOTALCANCELADOS; }
            set { _VLRTOTALCANCELADOS = value; }
        }
        public int? NRCANCELAMENTOS
        {
            get { return _NRCANCELAMENTOS; }
            set { _NRCANCELAMENTOS = value; }
        }
        public decimal? VLRINFORMADO
        {
            get { return _VLRINFORMADO; }
            set { _VLRINFORMADO = value; }
        }
        /// <summary>
        /// CODOPER, like PDV, is an optional integer with no range check.
        /// </summary>
        public int? CODOPER
        {
            get { return _CODOPER; }
            set { _CODOPER = value; }
        }
        /// <summary>
        /// Free text with no allowed values enforced; any string, including null, is accepted.
        /// </summary>
        public string STATUS
        {
            get { return _STATUS; }
            set { _STATUS = value; }
        }

        #region ICloneable Members
        /// <summary>
        /// Returns a new object of the same runtime type with all fifteen fields copied.
        /// </summary>
        public object Clone()
        {
            return this.MemberwiseClone();
        }
        #endregion

    }
}
