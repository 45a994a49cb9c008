/*
 * Stores five properties: an int key, two strings and two nullable int links, with a Clone that
 * copies them field by field.
 */
using System;

namespace Draberix.Solus.Entity.Entities.DBSOLUS
{
    public class LANC_CHEQUES_ITEM : ICloneable
    {
        private int _IDLANC_CHEQUES_ITEM;
        public int IDLANC_CHEQUES_ITEM
        {
            get { return _IDLANC_CHEQUES_ITEM; }
            set { _IDLANC_CHEQUES_ITEM=value; }
        }
        private string _PROPRIETARIO;
        public string PROPRIETARIO
        {
            get { return _PROPRIETARIO; }
            set { _PROPRIETARIO=value; }
        }
        /// <summary>
        /// CPF_CNPJ is a raw string with no format or length check, so punctuation, or its absence,
        /// is kept exactly as set.
        /// </summary>
        private string _CPF_CNPJ;
        public string CPF_CNPJ
        {
            get { return _CPF_CNPJ; }
            set { _CPF_CNPJ=value; }
        }
        private Nullable<int> _IDLANCCHEQUES;
        public Nullable<int> IDLANCCHEQUES
        {
            get { return _IDLANCCHEQUES; }
            set { _IDLANCCHEQUES=value; }
        }
        /// <summary>
        /// IDLANCCHEQUES and IDLANCFIN_PAGO are independent nullables; either may be set without
        /// the other.
        /// </summary>
        private Nullable<int> _IDLANCFIN_PAGO;
        public Nullable<int> IDLANCFIN_PAGO
        {
            get { return _IDLANCFIN_PAGO; }
            set { _IDLANCFIN_PAGO=value; }
        }
        
        public object Clone()
        {
            return this.MemberwiseClone();
        }
    }
}
