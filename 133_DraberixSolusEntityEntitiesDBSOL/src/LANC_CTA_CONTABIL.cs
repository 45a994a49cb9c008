/*
 * Holds one row with an int key, two nullable int ids and two string codes kept in parallel, a
 * nullable date, a nullable decimal, a string and a nullable int, plus a shallow Clone.
 */
using System;

namespace Draberix.Solus.Entity.Entities.DBSOLUS
{
    public class LANC_CTA_CONTABIL : ICloneable
    {
        private int _IDLANC_CTA_CONTABIL;
        public int IDLANC_CTA_CONTABIL
        {
            get { return _IDLANC_CTA_CONTABIL; }
            set { _IDLANC_CTA_CONTABIL=value; }
        }
        /// <summary>
        /// Each side is stored twice, once as a nullable int id and once as a string code. No
        /// setter keeps the pair in step, so changing one leaves the other stale.
        /// </summary>
        private Nullable<int> _IDPLANOCTA_CONTABILDEB;
        public Nullable<int> IDPLANOCTA_CONTABILDEB
        {
            get { return _IDPLANOCTA_CONTABILDEB; }
            set { _IDPLANOCTA_CONTABILDEB=value; }
        }
        private Nullable<int> _IDPLANOCTA_CONTABILCRED;
        public Nullable<int> IDPLANOCTA_CONTABILCRED
        {
            get { return _IDPLANOCTA_CONTABILCRED; }
            set { _IDPLANOCTA_CONTABILCRED=value; }
        }
        private string _CODPLANOCTA_CONTABILDEB;
        public string CODPLANOCTA_CONTABILDEB
        {
            get { return _CODPLANOCTA_CONTABILDEB; }
            set { _CODPLANOCTA_CONTABILDEB=value; }
        }
        private string _CODPLANOCTA_CONTABILCRED;
        public string CODPLANOCTA_CONTABILCRED
        {
            get { return _CODPLANOCTA_CONTABILCRED; }
            set { _CODPLANOCTA_CONTABILCRED=value; }
        }
        private Nullable<DateTime> _DHEMISSAO;
        public Nullable<DateTime> DHEMISSAO
        {
            get { return _DHEMISSAO; }
            set { _DHEMISSAO=value; }
        }
        /// <summary>
        /// VALOR is a single nullable decimal; nothing here stops it from being negative or zero.
        /// </summary>
        private Nullable<decimal> _VALOR;
        public Nullable<decimal> VALOR
        {
            get { return _VALOR; }
            set { _VALOR=value; }
        }
        /// <summary>
        /// CODORIGEM and IDREF are independent; nothing ties one to the other.
        /// </summary>
        private string _CODORIGEM;
        public string CODORIGEM
        {
            get { return _CODORIGEM; }
            set { _CODORIGEM=value; }
        }
        private Nullable<int> _IDREF;
        public Nullable<int> IDREF
        {
            get { return _IDREF; }
            set { _IDREF=value; }
        }
        
        public object Clone()
        {
            return this.MemberwiseClone();
        }
    }
}
