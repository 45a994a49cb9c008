/*
 * Stores an int key and two strings behind plain get/set properties, with a shallow Clone.
 */
using System;

namespace Draberix.Solus.Entity.Entities.DBSOLUS
{
    public class CDMOTIVORESCISAO : ICloneable
    {
        private int _CODMOTIVORESCISAO;

        public int CODMOTIVORESCISAO
        {
            get { return _CODMOTIVORESCISAO; }
            set { _CODMOTIVORESCISAO = value; }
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
        /// Cria um clone do objeto atual.
        /// </summary>
        public object Clone()
        {
            // Setting properties on the clone leaves the original unchanged, since its fields are
            // an int and immutable strings.
            return this.MemberwiseClone();
        }
    }
}
