/*
 * Stores one record's values in private fields exposed through unchecked get/set properties and
 * offers a shallow Clone. No property computes or updates another, so values such as LAST_NR_NF
 * change only when a caller sets them. Every int? and string starts as null, while CODFORM starts
 * at 0.
 */
using System;

namespace Draberix.Solus.Entity.Entities.DBSOLUS
{
    public class CDFORMULARIOS : ICloneable
    {
        /// <summary>
        /// Non-nullable, so an instance never filled in reads 0 here rather than null.
        /// </summary>
        private int _CODFORM;

        public int CODFORM
        {
            get { return _CODFORM; }
            set { _CODFORM = value; }
        }

        private string _MODELO;

        public string MODELO
        {
            get { return _MODELO; }
            set { _MODELO = value; }
        }

        private string _SERIE;

        public string SERIE
        {
            get { return _SERIE; }
            set { _SERIE = value; }
        }

        private string _SUBSERIE;

        public string SUBSERIE
        {
            get { return _SUBSERIE; }
            set { _SUBSERIE = value; }
        }

        private string _ARQ_FORM;

        public string ARQ_FORM
        {
            get { return _ARQ_FORM; }
            set { _ARQ_FORM = value; }
        }

        /// <summary>
        /// Only stored: nothing in this class advances LAST_NR_NF, so going from 41 to 42 happens
        /// only when a caller reads 41 and sets 42.
        /// </summary>
        private int? _LAST_NR_NF;

        public int? LAST_NR_NF
        {
            get { return _LAST_NR_NF; }
            set { _LAST_NR_NF = value; }
        }

        private int? _CODEMPRESA;

        public int? CODEMPRESA
        {
            get { return _CODEMPRESA; }
            set { _CODEMPRESA = value; }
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
        /// NRITENSPAGINA accepts 0 and negatives; a caller dividing by it must guard first, since
        /// 10 / NRITENSPAGINA with a value of 0 throws DivideByZeroException, while null just
        /// yields null.
        /// </summary>
        private int? _NRITENSPAGINA;

        public int? NRITENSPAGINA
        {
            get { return _NRITENSPAGINA; }
            set { _NRITENSPAGINA = value; }
        }

        private int? _NRNOTA_AUTO_ENUM;

        public int? NRNOTA_AUTO_ENUM
        {
            get { return _NRNOTA_AUTO_ENUM; }
            set { _NRNOTA_AUTO_ENUM = value; }
        }

        private string _FORM_COMPLEMENTAR;

        public string FORM_COMPLEMENTAR
        {
            get { return _FORM_COMPLEMENTAR; }
            set { _FORM_COMPLEMENTAR = value; }
        }

        private int? _ID_FIS_DOC;

        public int? ID_FIS_DOC
        {
            get { return _ID_FIS_DOC; }
            set { _ID_FIS_DOC = value; }
        }

        /// <summary>
        /// id_fis_doc_icms is a distinct property from ID_FIS_DOC despite the similar name; both
        /// are int? and neither is kept in step with the other.
        /// </summary>
        private int? _id_fis_doc_icms;

        public int? id_fis_doc_icms
        {
            get { return _id_fis_doc_icms; }
            set { _id_fis_doc_icms = value; }
        }

        /// <summary>
        /// Cria um clone do objeto atual.
        /// </summary>
        public object Clone()
        {
            // The copy shares no mutable state with the original, because each field is a value
            // type, a nullable struct or an immutable string.
            return this.MemberwiseClone();
        }
    }
}
