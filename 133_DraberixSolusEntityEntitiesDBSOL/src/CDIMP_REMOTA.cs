/*
 * Holds one record's settings as private fields behind get/set properties that store any value as
 * given, and provides a shallow Clone. No property depends on another, so they can be set in any
 * order.
 */
using System;

namespace Draberix.Solus.Entity.Entities.DBSOLUS
{
    public class CDIMP_REMOTA : ICloneable
    {
        private int _CODIMP_REMOTA;

        public int CODIMP_REMOTA
        {
            get { return _CODIMP_REMOTA; }
            set { _CODIMP_REMOTA = value; }
        }

        private string _DESCRICAO;

        public string DESCRICAO
        {
            get { return _DESCRICAO; }
            set { _DESCRICAO = value; }
        }

        /// <summary>
        /// PORTA is free text: any string, empty or null passes through without parsing or
        /// checking.
        /// </summary>
        private string _PORTA;

        public string PORTA
        {
            get { return _PORTA; }
            set { _PORTA = value; }
        }

        private string _PERM_FECHAR;

        public string PERM_FECHAR
        {
            get { return _PERM_FECHAR; }
            set { _PERM_FECHAR = value; }
        }

        private string _INTERPRETADOR;

        public string INTERPRETADOR
        {
            get { return _INTERPRETADOR; }
            set { _INTERPRETADOR = value; }
        }

        /// <summary>
        /// INATIVO and IMPRESSORA_PADRAO are unchecked strings, so null and unexpected values are
        /// kept as given.
        /// </summary>
        private string _INATIVO;

        public string INATIVO
        {
            get { return _INATIVO; }
            set { _INATIVO = value; }
        }

        private string _IMPRESSORA_PADRAO;

        public string IMPRESSORA_PADRAO
        {
            get { return _IMPRESSORA_PADRAO; }
            set { _IMPRESSORA_PADRAO = value; }
        }

        /// <summary>
        /// Cria um clone do objeto atual.
        /// </summary>
        public object Clone()
        {
            // All fields are an int or immutable strings, so the copy and the original diverge as
            // soon as either is set.
            return this.MemberwiseClone();
        }
    }
}
