/*
 * Stores one record's values in private fields behind get/set properties without validation and
 * copies itself through Clone. CODGRUPO and CODGENERO are non-nullable and start at 0, while the
 * other fields start as null.
 */
using System;

namespace Draberix.Solus.Entity.Entities.DBSOLUS
{
    public class CDGRUPOS : ICloneable
    {
        private int _CODGRUPO;

        public int CODGRUPO
        {
            get { return _CODGRUPO; }
            set { _CODGRUPO = value; }
        }

        /// <summary>
        /// Same int type as CDGENEROS.CODGENERO, but nothing here checks that a matching CDGENEROS
        /// exists; an unset value reads 0.
        /// </summary>
        private int _CODGENERO;

        public int CODGENERO
        {
            get { return _CODGENERO; }
            set { _CODGENERO = value; }
        }

        private string _GRUPO;

        public string GRUPO
        {
            get { return _GRUPO; }
            set { _GRUPO = value; }
        }

        private string _INATIVO;

        public string INATIVO
        {
            get { return _INATIVO; }
            set { _INATIVO = value; }
        }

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
        /// IDGRUPO is an int? kept apart from CODGRUPO; setting one never changes the other, so
        /// they can disagree.
        /// </summary>
        private int? _IDGRUPO;

        public int? IDGRUPO
        {
            get { return _IDGRUPO; }
            set { _IDGRUPO = value; }
        }

        /// <summary>
        /// USA_NO_PRILANO and USA_NO_PDA accept any string or null with no check.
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
            // MemberwiseClone gives a separate object whose properties can be changed without
            // affecting this one, because every field is a value type or an immutable string.
            return this.MemberwiseClone();
        }
    }
}
