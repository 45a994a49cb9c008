/*
 * Mirrors one row of cheque data tied to a financial posting as an internal mutable record: bank
 * code, branch, account and cheque number, plus change-tracking columns. Its only behaviour is
 * Assign, a field-by-field copy from another instance.
 */
using System;
namespace Draberix.Solus.Financeiro.ML
{
    internal class LANC_CHQS
    {
        int _IDLANCCHEQUES = 0;
        int _IDLANCFIN = 0;
        /// <summary>
        /// String fields start as empty strings rather than null, so a new record can be read
        /// without null checks.
        /// </summary>
        string _CODBANCO = "";
        string _AGENCIA = "";
        string _CTACORRENTE = "";
        string _NRCHEQUE = "";
        /// <summary>
        /// DTALTER and HRALTER each read DateTime.Now at creation in two separate calls, so both
        /// hold the creation moment, may differ by a tick, and keep date and time parts.
        /// </summary>
        DateTime _DTALTER = DateTime.Now;
        DateTime _HRALTER = DateTime.Now;
        int _IDSERVER = 0;
        string _ENVIADO = "";
        public LANC_CHQS()
        {
        }
        public int IDLANCCHEQUES
        {
            get { return _IDLANCCHEQUES; }
            set { _IDLANCCHEQUES = value; }
        }
        public int IDLANCFIN
        {
            get { return _IDLANCFIN; }
            set { _IDLANCFIN = value; }
        }
        public string CODBANCO
        {
            get { return _CODBANCO; }
            set { _CODBANCO = value; }
        }
        public string AGENCIA
        {
            get { return _AGENCIA; }
            set { _AGENCIA = value; }
        }
        public string CTACORRENTE
        {
            get { return _CTACORRENTE; }
            set { _CTACORRENTE = value; }
        }
        public string NRCHEQUE
        {
            get { return _NRCHEQUE; }
            set { _NRCHEQUE = value; }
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
        /// <summary>
        /// Overwrites all ten fields, IDLANCCHEQUES included, with those of tb, making this object
        /// a copy; a null tb throws NullReferenceException on the first assignment, before anything
        /// changes.
        /// </summary>
        public void Assign(LANC_CHQS tb)
        {
            this.IDLANCCHEQUES = tb.IDLANCCHEQUES;
            this.IDLANCFIN = tb.IDLANCFIN;
            this.CODBANCO = tb.CODBANCO;
            this.AGENCIA = tb.AGENCIA;
            this.CTACORRENTE = tb.CTACORRENTE;
            this.NRCHEQUE = tb.NRCHEQUE;
            this.DTALTER = tb.DTALTER;
            this.HRALTER = tb.HRALTER;
            this.IDSERVER = tb.IDSERVER;
            this.ENVIADO = tb.ENVIADO;
        }
    }
}
