/*
 * Mirrors one account-movement row as a public mutable record. It holds account and payment-method
 * codes, movement date, transaction type, cheque number, settled flag, history text, total amount,
 * reversal text, a history id and change-tracking columns. Its only behaviour is Assign, which
 * turns the instance into a copy of another.
 */
using System;
namespace Draberix.Solus.Financeiro.ML
{
    public class LANC_CONTAS
    {
        int _IDLANCCONTAS = 0;
        int _CODCONTA = 0;
        int _CODFORMA = 0;
        /// <summary>
        /// DTMOVTO, DTALTER and HRALTER are each set from DateTime.Now at construction, so a new
        /// record carries its creation time as the movement date until a caller overwrites it.
        /// </summary>
        DateTime _DTMOVTO = DateTime.Now;
        /// <summary>
        /// Text fields such as TIPOTRANS, BAIXADO and ESTORNOS start empty rather than null, and
        /// the class places no restriction on the values they hold.
        /// </summary>
        string _TIPOTRANS = "";
        string _NRCHEQUE = "";
        string _BAIXADO = "";
        string _HISTORICO = "";
        /// <summary>
        /// Stored as decimal, so amounts keep exact decimal cents; it is zero until set, and with
        /// no sign check the class accepts negative totals.
        /// </summary>
        decimal _VLRTOTAL = 0;
        string _ESTORNOS = "";
        DateTime _DTALTER = DateTime.Now;
        DateTime _HRALTER = DateTime.Now;
        int _IDSERVER = 0;
        string _ENVIADO = "";
        int _IDHISTORICOCONTAS = 0;
        public LANC_CONTAS()
        {
        }
        public int IDLANCCONTAS
        {
            get { return _IDLANCCONTAS; }
            set { _IDLANCCONTAS = value; }
        }
        public int CODCONTA
        {
            get { return _CODCONTA; }
            set { _CODCONTA = value; }
        }
        public int CODFORMA
        {
            get { return _CODFORMA; }
            set { _CODFORMA = value; }
        }
        public DateTime DTMOVTO
        {
            get { return _DTMOVTO; }
            set { _DTMOVTO = value; }
        }
        public string TIPOTRANS
        {
            get { return _TIPOTRANS; }
            set { _TIPOTRANS = value; }
        }
        public string NRCHEQUE
        {
            get { return _NRCHEQUE; }
            set { _NRCHEQUE = value; }
        }
        public string BAIXADO
        {
            get { return _BAIXADO; }
            set { _BAIXADO = value; }
        }
        public string HISTORICO
        {
            get { return _HISTORICO; }
            set { _HISTORICO = value; }
        }
        public decimal VLRTOTAL
        {
            get { return _VLRTOTAL; }
            set { _VLRTOTAL = value; }
        }
        public string ESTORNOS
        {
            get { return _ESTORNOS; }
            set { _ESTORNOS = value; }
        }
        public DateTime DTALTER
        {
            get { return _DTALTER; }
            set { _DTALTER = value; }
        }
        public DateTime HRALTER
        {
            get { return _HRALTER; }
            set { _HRALTER = value; }
        }
        public int IDSERVER
        {
            get { return _IDSERVER; }
            set { _IDSERVER = value; }
        }
        public string ENVIADO
        {
            get { return _ENVIADO; }
            set { _ENVIADO = value; }
        }
        public int IDHISTORICOCONTAS
        {
            get { return _IDHISTORICOCONTAS; }
            set { _IDHISTORICOCONTAS = value; }
        }
        /// <summary>
        /// Copies all fifteen fields from tb, including the IDLANCCONTAS key, so afterwards both
        /// instances carry the same id; a null tb throws NullReferenceException before any field
        /// changes.
        /// </summary>
        public void Assign(LANC_CONTAS tb)
        {
            this.IDLANCCONTAS = tb.IDLANCCONTAS;
            this.CODCONTA = tb.CODCONTA;
            this.CODFORMA = tb.CODFORMA;
            this.DTMOVTO = tb.DTMOVTO;
            this.TIPOTRANS = tb.TIPOTRANS;
            this.NRCHEQUE = tb.NRCHEQUE;
            this.BAIXADO = tb.BAIXADO;
            this.HISTORICO = tb.HISTORICO;
            this.VLRTOTAL = tb.VLRTOTAL;
            this.ESTORNOS = tb.ESTORNOS;
            this.DTALTER = tb.DTALTER;
            this.HRALTER = tb.HRALTER;
            this.IDSERVER = tb.IDSERVER;
            this.ENVIADO = tb.ENVIADO;
            this.IDHISTORICOCONTAS = tb.IDHISTORICOCONTAS;
        }
    }
}
