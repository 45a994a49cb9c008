/*
 * Holds one row: a plain int, a string, two nullable ints and two nullable decimals, exposed as
 * pass-through properties with a shallow Clone.
 */
using System;

namespace Draberix.Solus.Entity.Entities.DBSOLUS
{
    public class ITEMFECHAMENTOCAIXA : ICloneable
    {
        /// <summary>
        /// IDFECHAMENTO is a plain int that defaults to 0, while IDITEMFECHAMENTO further down is
        /// nullable.
        /// </summary>
        private int _IDFECHAMENTO;
        public int IDFECHAMENTO
        {
            get { return _IDFECHAMENTO; }
            set { _IDFECHAMENTO=value; }
        }
        private string _TIPOFECHAMENTO;
        public string TIPOFECHAMENTO
        {
            get { return _TIPOFECHAMENTO; }
            set { _TIPOFECHAMENTO=value; }
        }
        private Nullable<int> _IDREF;
        public Nullable<int> IDREF
        {
            get { return _IDREF; }
            set { _IDREF=value; }
        }
        /// <summary>
        /// QTDEVENDIDO and QTDEINFORMADO sit side by side but are never compared here. Callers must
        /// work out any difference themselves, for example 10 minus 8 gives 2, and the result
        /// becomes null if either side is null.
        /// </summary>
        private Nullable<decimal> _QTDEVENDIDO;
        public Nullable<decimal> QTDEVENDIDO
        {
            get { return _QTDEVENDIDO; }
            set { _QTDEVENDIDO=value; }
        }
        private Nullable<decimal> _QTDEINFORMADO;
        public Nullable<decimal> QTDEINFORMADO
        {
            get { return _QTDEINFORMADO; }
            set { _QTDEINFORMADO=value; }
        }
        private Nullable<int> _IDITEMFECHAMENTO;
        public Nullable<int> IDITEMFECHAMENTO
        {
            get { return _IDITEMFECHAMENTO; }
            set { _IDITEMFECHAMENTO=value; }
        }
        
        public object Clone()
        {
            return this.MemberwiseClone();
        }
    }
}
