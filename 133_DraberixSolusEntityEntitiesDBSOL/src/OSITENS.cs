/*
 * Holds one line linked to an OS through the nullable CODOS, with text fields and three nullable
 * decimals. A line may exist with no OS set, and several lines may share one CODOS. Clone returns
 * a shallow copy whose fields can be changed without touching the original.
 */
using System;

namespace Draberix.Solus.Entity.Entities.DBSOLUS
{
    public class OSITENS :ICloneable
    {
        private int _CODOSITENS;
        private int? _CODOS;
        private string _CODBARRA;
        private string _DESCRICAO;
        private string _SERVICO;
        private decimal? _QTDE;
        private decimal? _VALOR;
        /// <summary>
        /// TOTAL is a stored value, not QTDE times VALOR. With QTDE 2 and VALOR 15.50 it stays null
        /// until a caller sets it, and a later change to either input does not update it.
        /// </summary>
        private decimal? _TOTAL;

        public int CODOSITENS
        {
            get { return _CODOSITENS; }
            set { _CODOSITENS = value; }
        }

        public int? CODOS
        {
            get { return _CODOS; }
            set { _CODOS = value; }
        }

        public string CODBARRA
        {
            get { return _CODBARRA; }
            set { _CODBARRA= value; }
        }

        public string DESCRICAO
        {
            get { return _DESCRICAO; }
            set { _DESCRICAO= value; }
        }

        public string SERVICO
        {
            get { return _SERVICO; }
            set { _SERVICO= value; }
        }

        public decimal? QTDE
        {
            get { return _QTDE; }
            set { _QTDE= value; }
        }

        public decimal? VALOR
        {
            get { return _VALOR; }
            set { _VALOR= value; }
        }

        public decimal? TOTAL
        {
            get { return _TOTAL; }
            set { _TOTAL= value; }
        }

        public object Clone()
        {
            return this.MemberwiseClone();
        }
    }
}
