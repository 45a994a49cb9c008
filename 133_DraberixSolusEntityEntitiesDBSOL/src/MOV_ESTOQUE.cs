/*
 * Stores eleven properties: an int key, a nullable date with a separate nullable time, four
 * strings, two nullable decimals and two nullable int links, plus a shallow Clone. No setter
 * validates or derives any value.
 */
using System;

namespace Draberix.Solus.Entity.Entities.DBSOLUS
{
    public class MOV_ESTOQUE : ICloneable
    {
        private int _CODMOV_ESTOQUE;
        public int CODMOV_ESTOQUE
        {
            get { return _CODMOV_ESTOQUE; }
            set { _CODMOV_ESTOQUE=value; }
        }
        private Nullable<DateTime> _DTMOVIMENTO;
        public Nullable<DateTime> DTMOVIMENTO
        {
            get { return _DTMOVIMENTO; }
            set { _DTMOVIMENTO=value; }
        }
        /// <summary>
        /// CODBARRA is a string, so leading zeros in the code are kept exactly as set.
        /// </summary>
        private string _CODBARRA;
        public string CODBARRA
        {
            get { return _CODBARRA; }
            set { _CODBARRA=value; }
        }
        private string _TIPO;
        public string TIPO
        {
            get { return _TIPO; }
            set { _TIPO=value; }
        }
        /// <summary>
        /// QTDE and ESTOATU are independent nullable decimals; no setter derives one from the other
        /// or limits either to non-negative values.
        /// </summary>
        private Nullable<decimal> _QTDE;
        public Nullable<decimal> QTDE
        {
            get { return _QTDE; }
            set { _QTDE=value; }
        }
        private string _LOGINUSUARIO;
        public string LOGINUSUARIO
        {
            get { return _LOGINUSUARIO; }
            set { _LOGINUSUARIO=value; }
        }
        private string _OBS;
        public string OBS
        {
            get { return _OBS; }
            set { _OBS=value; }
        }
        /// <summary>
        /// HRMOVIMENTO is held apart from DTMOVIMENTO rather than in one DateTime, so ordering rows
        /// by moment needs both fields, and a null in either leaves the moment incomplete.
        /// </summary>
        private Nullable<TimeSpan> _HRMOVIMENTO;
        public Nullable<TimeSpan> HRMOVIMENTO
        {
            get { return _HRMOVIMENTO; }
            set { _HRMOVIMENTO=value; }
        }
        private Nullable<decimal> _ESTOATU;
        public Nullable<decimal> ESTOATU
        {
            get { return _ESTOATU; }
            set { _ESTOATU=value; }
        }
        private Nullable<int> _IDTELAS;
        public Nullable<int> IDTELAS
        {
            get { return _IDTELAS; }
            set { _IDTELAS=value; }
        }
        private Nullable<int> _IDCDTIPOESTOQUE;
        public Nullable<int> IDCDTIPOESTOQUE
        {
            get { return _IDCDTIPOESTOQUE; }
            set { _IDCDTIPOESTOQUE=value; }
        }
        
        public object Clone()
        {
            return this.MemberwiseClone();
        }
    }
}
