/*
 * Holds one CDTRANSPORTADORA record as get/set properties over private fields, with no validation
 * or conversion in any accessor. Whatever a caller assigns, including null or an empty string, is
 * stored and returned unchanged. Clone gives callers a separate copy to edit.
 */
using System;
namespace Draberix.Solus.Entity.Entities.DBSOLUS
{
    public class CDTRANSPORTADORA : ICloneable
    {
        private int _CODTRANS;
        /// <summary>
        /// CODTRANS is a non-nullable int, so an instance that was never assigned reads 0 rather
        /// than null. Every field except it and CODPAIS is a string that starts as null.
        /// </summary>
        public int CODTRANS
        {
            get { return _CODTRANS; }
            set { _CODTRANS = value; }
        }
        
        private string _RAZAOSOCIAL;
        public string RAZAOSOCIAL
        {
            get { return _RAZAOSOCIAL; }
            set { _RAZAOSOCIAL = value; }
        }
        
        private string _CNPJ;
        public string CNPJ
        {
            get { return _CNPJ; }
            set { _CNPJ = value; }
        }
        
        private string _IE;
        public string IE
        {
            get { return _IE; }
            set { _IE = value; }
        }
        
        private string _CPF;
        public string CPF
        {
            get { return _CPF; }
            set { _CPF = value; }
        }
        
        private string _RG;
        public string RG
        {
            get { return _RG; }
            set { _RG = value; }
        }
        
        private string _ENDERECO;
        public string ENDERECO
        {
            get { return _ENDERECO; }
            set { _ENDERECO = value; }
        }
        
        private string _BAIRRO;
        public string BAIRRO
        {
            get { return _BAIRRO; }
            set { _BAIRRO = value; }
        }

        private string _TIPOJURFIS;
        public string TIPOJURFIS
        {
            get { return _TIPOJURFIS; }
            set { _TIPOJURFIS = value; }
        }

        private string _UF;
        public string UF
        {
            get { return _UF; }
            set { _UF = value; }
        }

        private string _COMPLEMENTO;
        public string COMPLEMENTO
        {
            get { return _COMPLEMENTO; }
            set { _COMPLEMENTO = value; }
        }

        private string _NRCASA;
        public string NRCASA
        {
            get { return _NRCASA; }
            set { _NRCASA = value; }
        }

        /// <summary>
        /// INATIVO is a string, not a bool, and its setter checks nothing, so any text or null is
        /// kept as given.
        /// </summary>
        private string _INATIVO;
        public string INATIVO
        {
            get { return _INATIVO; }
            set { _INATIVO = value; }
        }

        /// <summary>
        /// CODPAIS is the only nullable number here, so an absent value stays null instead of
        /// reading 0.
        /// </summary>
        private Int32? _CODPAIS;
        public Int32? CODPAIS
        {
            get { return _CODPAIS; }
            set { _CODPAIS = value; }
        }

        private string _CODIBGE_MUNICIPIO;
        public string CODIBGE_MUNICIPIO
        {
            get { return _CODIBGE_MUNICIPIO; }
            set { _CODIBGE_MUNICIPIO = value; }
        }
        #region ICloneable Members

        /// <summary>
        /// MemberwiseClone copies every field into a new object. The fields are ints, a nullable
        /// int and immutable strings, so setting a property on the copy never changes the original.
        /// </summary>
        public object Clone()
        {
            return this.MemberwiseClone();
        }

        #endregion
    }
}
