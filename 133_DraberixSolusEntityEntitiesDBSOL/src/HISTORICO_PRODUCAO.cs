/*
 * Carries seven properties, each nullable or a string, with no non-nullable key, and a Clone that
 * copies them field by field.
 */
using System;

namespace Draberix.Solus.Entity.Entities.DBSOLUS
{
    public class HISTORICO_PRODUCAO : ICloneable
    {
        /// <summary>
        /// Even CODHISTPRODUCAO is nullable, so a new instance has no key at all until one is
        /// assigned.
        /// </summary>
        private Nullable<int> _CODHISTPRODUCAO;
        public Nullable<int> CODHISTPRODUCAO
        {
            get { return _CODHISTPRODUCAO; }
            set { _CODHISTPRODUCAO=value; }
        }
        private Nullable<int> _CODPRODUCAO;
        public Nullable<int> CODPRODUCAO
        {
            get { return _CODPRODUCAO; }
            set { _CODPRODUCAO=value; }
        }
        /// <summary>
        /// QTDE and PRECOCUSTO are never combined here. If a caller multiplies them, lifted decimal
        /// arithmetic gives null when either is null: 3 * null is null, not 0.
        /// </summary>
        private Nullable<decimal> _QTDE;
        public Nullable<decimal> QTDE
        {
            get { return _QTDE; }
            set { _QTDE=value; }
        }
        private Nullable<DateTime> _DHEMISSAO;
        public Nullable<DateTime> DHEMISSAO
        {
            get { return _DHEMISSAO; }
            set { _DHEMISSAO=value; }
        }
        private Nullable<decimal> _PRECOCUSTO;
        public Nullable<decimal> PRECOCUSTO
        {
            get { return _PRECOCUSTO; }
            set { _PRECOCUSTO=value; }
        }
        private string _STATUS;
        public string STATUS
        {
            get { return _STATUS; }
            set { _STATUS=value; }
        }
        private Nullable<DateTime> _DHESTORNO;
        public Nullable<DateTime> DHESTORNO
        {
            get { return _DHESTORNO; }
            set { _DHESTORNO=value; }
        }
        
        public object Clone()
        {
            return this.MemberwiseClone();
        }
    }
}
