/*
 * Keeps one record's values in private fields with get/set properties that accept anything, and
 * copies itself through Clone. CODMOVIMENTO starts at 0 and every other field starts as null.
 */
using System;

namespace Draberix.Solus.Entity.Entities.DBSOLUS
{
    public class CDMOVIMENTO : ICloneable
    {
        private int _CODMOVIMENTO;

        public int CODMOVIMENTO
        {
            get { return _CODMOVIMENTO; }
            set { _CODMOVIMENTO = value; }
        }

        private string _DESCRICAO;

        public string DESCRICAO
        {
            get { return _DESCRICAO; }
            set { _DESCRICAO = value; }
        }

        /// <summary>
        /// TIPO is stored verbatim; null, empty or unexpected text is not rejected here.
        /// </summary>
        private string _TIPO;

        public string TIPO
        {
            get { return _TIPO; }
            set { _TIPO = value; }
        }

        /// <summary>
        /// DTALTER and HRALTER are separate nullable fields; setting one leaves the other as it
        /// was.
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
        /// Cria um clone do objeto atual.
        /// </summary>
        public object Clone()
        {
            // The shallow copy is independent, since every field is a value type or an immutable
            // string.
            return this.MemberwiseClone();
        }
    }
}
