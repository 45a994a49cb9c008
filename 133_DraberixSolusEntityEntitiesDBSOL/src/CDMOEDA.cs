/*
 * Holds one record's values behind unchecked get/set properties and returns a shallow copy from
 * Clone.
 */
using System;

namespace Draberix.Solus.Entity.Entities.DBSOLUS
{
    public class CDMOEDA : ICloneable
    {
        private int _CODMOEDA;

        public int CODMOEDA
        {
            get { return _CODMOEDA; }
            set { _CODMOEDA = value; }
        }

        private string _DESCRICAO;

        public string DESCRICAO
        {
            get { return _DESCRICAO; }
            set { _DESCRICAO = value; }
        }

        private string _CIFRAOMOEDA;

        public string CIFRAOMOEDA
        {
            get { return _CIFRAOMOEDA; }
            set { _CIFRAOMOEDA = value; }
        }

        /// <summary>
        /// VLRMOEDA distinguishes null from 0; arithmetic must check for null first, since 10m *
        /// VLRMOEDA yields null, not 0, when VLRMOEDA is null.
        /// </summary>
        private decimal? _VLRMOEDA;

        public decimal? VLRMOEDA
        {
            get { return _VLRMOEDA; }
            set { _VLRMOEDA = value; }
        }

        private string _INATIVO;

        public string INATIVO
        {
            get { return _INATIVO; }
            set { _INATIVO = value; }
        }

        /// <summary>
        /// Cria um clone do objeto atual.
        /// </summary>
        public object Clone()
        {
            // The copy is separate because the fields are an int, a decimal? and immutable
            // strings.
            return this.MemberwiseClone();
        }
    }
}
