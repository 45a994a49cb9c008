/*
 * Holds one record's values in private fields with get/set properties that apply no checks, plus a
 * Clone that returns a field-by-field copy. A caller sets and reads properties in any order, since
 * no property depends on another.
 */
using System;

namespace Draberix.Solus.Entity.Entities.DBSOLUS
{
    public class CDGENEROS : ICloneable
    {
        /// <summary>
        /// An int key, so an instance that was never filled in reads 0, not null.
        /// </summary>
        private int _CODGENERO;

        public int CODGENERO
        {
            get { return _CODGENERO; }
            set { _CODGENERO = value; }
        }

        private string _DESCRICAO;

        public string DESCRICAO
        {
            get { return _DESCRICAO; }
            set { _DESCRICAO = value; }
        }

        /// <summary>
        /// IMAGEM holds any text, including null or empty; this class only stores it and never
        /// reads or checks it.
        /// </summary>
        private string _IMAGEM;

        public string IMAGEM
        {
            get { return _IMAGEM; }
            set { _IMAGEM = value; }
        }

        private string _INATIVO;

        public string INATIVO
        {
            get { return _INATIVO; }
            set { _INATIVO = value; }
        }

        /// <summary>
        /// The date and the time of the change are split across DTALTER and HRALTER, and neither
        /// setter updates the other.
        /// </summary>
        private DateTime? _DTALTER;

        public DateTime? DTALTER
        {
            get { return _DTALTER; }
            set { _DTALTER = value; }
        }

        private TimeSpan? _HRALTER;

        public TimeSpan? HRALTER
        {
            get { return _HRALTER; }
            set { _HRALTER = value; }
        }

        private int? _IDSERVER;

        public int? IDSERVER
        {
            get { return _IDSERVER; }
            set { _IDSERVER = value; }
        }

        private string _ENVIADO;

        public string ENVIADO
        {
            get { return _ENVIADO; }
            set { _ENVIADO = value; }
        }

        /// <summary>
        /// USA_NO_PRILANO and USA_NO_PDA are unchecked strings, like INATIVO, so null and unexpected
        /// values pass through.
        /// </summary>
        private string _USA_NO_PRILANO;

        public string USA_NO_PRILANO
        {
            get { return _USA_NO_PRILANO; }
            set { _USA_NO_PRILANO = value; }
        }

        private string _USA_NO_PDA;

        public string USA_NO_PDA
        {
            get { return _USA_NO_PDA; }
            set { _USA_NO_PDA = value; }
        }

        /// <summary>
        /// Cria um clone do objeto atual.
        /// </summary>
        public object Clone()
        {
            // Because all fields are value types or immutable strings, later sets on the clone do
            // not reach the original; cast the object result to CDGENEROS.
            return this.MemberwiseClone();
        }
    }
}
