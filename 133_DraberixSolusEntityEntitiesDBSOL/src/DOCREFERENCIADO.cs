/*
 * Holds one DOCREFERENCIADO row that pairs a document, given as TIPODOC and IDDOC, with a
 * referenced document, given as TIPODOCREF and IDDOCREF. It also holds a CHAVEACESSO and audit
 * fields, exposed as pass-through properties with a shallow Clone.
 */
using System; 
using System.Data.SqlClient;

namespace Draberix.Solus.Entity.Entities.DBSOLUS
{
    /// <summary>
    /// Objeto de entidade para a tabela DOCREFERENCIADO
    /// </summary>
    public class DOCREFERENCIADO : ICloneable
    {
        private int _IDDOCREFERENCIADO;
        private string _TIPODOC;
        private string _CHAVEACESSO;
        /// <summary>
        /// The id is meaningful only together with TIPODOC; the class keeps them as two separate
        /// values and does not check that both are set.
        /// </summary>
        private int? _IDDOC;
        private string _TIPODOCREF;
        /// <summary>
        /// Nothing here stops the referenced pair from equalling the referencing pair.
        /// </summary>
        private int? _IDDOCREF;
        /// <summary>
        /// DTALTER and CODUSER are not filled in automatically when other properties change.
        /// </summary>
        private DateTime? _DTALTER;
        private int? _CODUSER;

        #region Propriedades
        public int IDDOCREFERENCIADO
        {
            get { return _IDDOCREFERENCIADO; }
            set { _IDDOCREFERENCIADO = value; }
        }

        public string TIPODOC
        {
            get { return _TIPODOC; }
            set { _TIPODOC = value; }
        }

        public string CHAVEACESSO
        {
            get { return _CHAVEACESSO; }
            set { _CHAVEACESSO = value; }
        }

        public int? IDDOC
        {
            get { return _IDDOC; }
            set { _IDDOC = value; }
        }

        public string TIPODOCREF
        {
            get { return _TIPODOCREF; }
            set { _TIPODOCREF = value; }
        }

        public int? IDDOCREF
        {
            get { return _IDDOCREF; }
            set { _IDDOCREF = value; }
        }

        public DateTime? DTALTER
        {
            get { return _DTALTER; }
            set { _DTALTER = value; }
        }

        public int? CODUSER
        {
            get { return _CODUSER; }
            set { _CODUSER = value; }
        }
        #endregion

        #region ICloneable Members
            /// <summary>
            /// Every field is a value type or a string, so the copy is fully separate.
            /// </summary>
            public object Clone() 
            { 
                return this.MemberwiseClone(); 
            } 
        #endregion
    }
}
