/*
 * Stores one condition as a code, a description, an installment count, a surcharge percentage and
 * twelve fixed integer slots, Venc1 to Venc12. Because it is a struct, passing or assigning it
 * copies every field. Assign overwrites the receiving instance field by field from another value.
 * Clear puts all numbers back to zero and sets the description to an empty string. Neither method
 * checks QtdParc against how many Venc slots hold values.
 */
namespace Draberix.Solus.Financeiro.ML
{
    /// <summary>
    /// Assign and Clear change the instance they run on. On a value returned by a property, that is
    /// only a temporary copy, so call them on a variable, array element or field.
    /// </summary>
    public struct ralmefenCondicao
    {

        #region Properties
        private int _CodCond;
        public int CodCond
        {
            get	{ return _CodCond;	}
            set	{_CodCond = value;	}
        }

        /// <summary>
        /// The only reference-typed field. Copies share the same string instance, which is harmless
        /// because strings are immutable.
        /// </summary>
        private string _Descricao;
        public string Descricao
        {
            get { return _Descricao; }
            set { _Descricao = value; }
        }

        /// <summary>
        /// Nothing limits this to 12 or to how many Venc slots are non-zero, so readers must not
        /// index slots by it blindly.
        /// </summary>
        private int _QtdParc;
        public int QtdParc
        {
            get { return _QtdParc; }
            set { _QtdParc = value; }
        }

        private decimal _PerAcresc;
        public decimal PerAcresc
        {
            get { return _PerAcresc; }
            set { _PerAcresc = value; }
        }

        /// <summary>
        /// Twelve named slots instead of an array, so code that walks them must name each property
        /// in turn.
        /// </summary>
        private int _Venc1;
        public int Venc1
        {
            get { return _Venc1; }
            set { _Venc1 = value; }
        }

        private int _Venc2;
        public int Venc2
        {
            get { return _Venc2; }
            set { _Venc2 = value; }
        }

        private int _Venc3;
        public int Venc3
        {
            get { return _Venc3; }
            set { _Venc3 = value; }
        }

        private int _Venc4;
        public int Venc4
        {
            get { return _Venc4; }
            set { _Venc4 = value; }
        }

        private int _Venc5;
        public int Venc5
        {
            get { return _Venc5; }
            set { _Venc5 = value; }
        }

        private int _Venc6;
        public int Venc6
        {
            get { return _Venc6; }
            set { _Venc6 = value; }
        }

        private int _Venc7;
        public int Venc7
        {
            get { return _Venc7; }
            set { _Venc7 = value; }
        }

        private int _Venc8;
        public int Venc8
        {
            get { return _Venc8; }
            set { _Venc8 = value; }
        }

        private int _Venc9;
        public int Venc9
        {
            get { return _Venc9; }
            set { _Venc9 = value; }
        }

        private int _Venc10;
        public int Venc10
        {
            get { return _Venc10; }
            set { _Venc10 = value; }
        }

        private int _Venc11;
        public int Venc11
        {
            get { return _Venc11; }
            set { _Venc11 = value; }
        }

        private int _Venc12;
        public int Venc12
        {
            get { return _Venc12; }
            set { _Venc12 = value; }
        }

        #endregion
        #region Methods
        /// <summary>
        /// Copies all sixteen fields and skips the properties, so any logic later added to a setter
        /// would be bypassed here. The copy order does not matter, since no field depends on
        /// another.
        /// </summary>
        public void Assign(ralmefenCondicao aValue)
        {
            this._CodCond = aValue._CodCond;
            this._Descricao = aValue._Descricao;
            this._PerAcresc = aValue._PerAcresc;
            this._QtdParc = aValue._QtdParc;
            this._Venc1 = aValue._Venc1;
            this._Venc2 = aValue._Venc2;
            this._Venc3 = aValue._Venc3;
            this._Venc4 = aValue._Venc4;
            this._Venc5 = aValue._Venc5;
            this._Venc6 = aValue._Venc6;
            this._Venc7 = aValue._Venc7;
            this._Venc8 = aValue._Venc8;
            this._Venc9 = aValue._Venc9;
            this._Venc10 = aValue._Venc10;
            this._Venc11 = aValue._Venc11;
            this._Venc12 = aValue._Venc12;
        }

        /// <summary>
        /// Resets to a blank condition. Note that Descricao becomes an empty string, not null, so
        /// it differs from default(ralmefenCondicao), where Descricao is null. A code of 0 here is not
        /// the same as the -1 CondicaoPagto uses for "none".
        /// </summary>
        public void Clear()
        {
            this._CodCond = 0;
            this._Descricao = string.Empty;
            this._PerAcresc = 0;
            this._QtdParc = 0;
            this._Venc1 = 0;
            this._Venc2 = 0;
            this._Venc3 = 0;
            this._Venc4 = 0;
            this._Venc5 = 0;
            this._Venc6 = 0;
            this._Venc7 = 0;
            this._Venc8 = 0;
            this._Venc9 = 0;
            this._Venc10 = 0;
            this._Venc11 = 0;
            this._Venc12 = 0;
        }
        #endregion
    }
}
