/*
 * Holds one category row as plain properties, each reading and writing its own private field with
 * no checks, plus a Clone that gives a field-by-field copy.
 */
using System; 
using System.Data.SqlClient;

namespace Draberix.Solus.Entity.Entities.DBSOLUS
{
    /// <summary>
    /// Objeto de entidade para a tabela CDCATEGORIA
    /// </summary>
    public class CDCATEGORIA : ICloneable
    {
    
        private int _IDCATEGORIA;
        private string _DESCRICAO;
        /// <summary>
        /// Both timestamps are nullable, so a date that was never set reads as null rather than
        /// DateTime.MinValue.
        /// </summary>
        private DateTime? _DHCADASTRO;
        private DateTime? _DHALTER;
        /// <summary>
        /// A new instance has INATIVO false, since bool defaults to false.
        /// </summary>
        private bool _INATIVO;

        #region Propriedades
        public int IDCATEGORIA
        {
            get { return _IDCATEGORIA; }
            set { _IDCATEGORIA = value; }
        }

        public string DESCRICAO
        {
            get { return _DESCRICAO; }
            set { _DESCRICAO = value; }
        }

        public DateTime? DHCADASTRO
        {
            get { return _DHCADASTRO; }
            set { _DHCADASTRO = value; }
        }

        public DateTime? DHALTER
        {
            get { return _DHALTER; }
            set { _DHALTER = value; }
        }

        public bool INATIVO
        {
            get { return _INATIVO; }
            set { _INATIVO = value; }
        }
        #endregion

        #region ICloneable Members
            /// <summary>
            /// MemberwiseClone copies every field; all of them are value types or immutable
            /// strings, so changing the copy leaves the original as it was.
            /// </summary>
            public object Clone() 
            { 
                return this.MemberwiseClone(); 
            } 
        #endregion
    }
}
