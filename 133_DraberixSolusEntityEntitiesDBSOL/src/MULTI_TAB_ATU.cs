/*
 * Stores one record of three text values, NOME, ATUALIZAR and ATUALIZANDO. Each goes straight to
 * its field without checks, and Clone returns a shallow MemberwiseClone copy.
 */
using System;
using Draberix.Log_Events;


namespace Draberix.Solus.Entity.Entities.DBSOLUS
{
    public class MULTI_TAB_ATU : ICloneable
    {
        private System.String _NOME;
        private System.String _ATUALIZAR;
        private System.String _ATUALIZANDO;

        public System.String NOME
        {
            get { return _NOME; }
            set { _NOME = value; }
        }

        public System.String ATUALIZAR
        {
            get { return _ATUALIZAR; }
            set { _ATUALIZAR = value; }
        }

        public System.String ATUALIZANDO
        {
            get { return _ATUALIZANDO; }
            set { _ATUALIZANDO = value; }
        }

        /// <summary>
        /// The copy shares the same string instances as the original, which has no effect because
        /// strings cannot be changed in place.
        /// </summary>
        public Object Clone()
        {
            return this.MemberwiseClone();
        }
    }
}
