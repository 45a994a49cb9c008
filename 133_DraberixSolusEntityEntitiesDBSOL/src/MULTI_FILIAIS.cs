/*
 * Holds one record of a nullable integer FILIAL and two text values, NOME and ATUALIZAR. Each is
 * stored exactly as assigned, with no checks.
 */
using System;
using Draberix.Log_Events;


namespace Draberix.Solus.Entity.Entities.DBSOLUS
{
    public class MULTI_FILIAIS : ICloneable
    {
        private Nullable<Int32> _FILIAL;
        private System.String _NOME;
        private System.String _ATUALIZAR;

        public Nullable<Int32> FILIAL
        {
            get { return _FILIAL; }
            set { _FILIAL = value; }
        }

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

        /// <summary>
        /// Returns a shallow copy made by MemberwiseClone, typed as object, so callers cast it back
        /// to MULTI_FILIAIS.
        /// </summary>
        public Object Clone()
        {
            return this.MemberwiseClone();
        }
    }
}
