/*
 * Holds one record's values in private fields behind get/set properties that store and return them
 * unchanged, with no validation or links between fields, and copies itself through Clone.
 */
using System;

namespace Draberix.Solus.Entity.Entities.DBSOLUS
{
    public class CDFAMILIAS : ICloneable
    {
        /// <summary>
        /// An int rather than int?, so a fresh instance reads 0 here and a caller cannot tell an
        /// unset key from an explicit zero.
        /// </summary>
        private int _CODFAMILIA;

        public int CODFAMILIA
        {
            get { return _CODFAMILIA; }
            set { _CODFAMILIA = value; }
        }

        private string _DESCRICAO;

        public string DESCRICAO
        {
            get { return _DESCRICAO; }
            set { _DESCRICAO = value; }
        }

        private string _INATIVO;

        public string INATIVO
        {
            get { return _INATIVO; }
            set { _INATIVO = value; }
        }

        /// <summary>
        /// Date and time of the change sit in separate nullable fields; setting DTALTER leaves
        /// HRALTER as it was, and the reverse.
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
            // The shallow copy gives a separate object, because every field is an int, a nullable
            // struct or an immutable string; callers must cast the result back to CDFAMILIAS.
            return this.MemberwiseClone();
        }
    }
}
