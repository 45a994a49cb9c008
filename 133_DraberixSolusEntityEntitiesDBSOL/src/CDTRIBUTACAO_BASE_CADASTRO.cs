/*
 * Holds a CODTRIB and SITTRIB pair as auto-properties, with a Clone that copies both.
 */
using System; 
using System.Data.SqlClient;

namespace Draberix.Solus.Entity.Entities.DBSOLUS
{
    /// <summary>
    /// Objeto de entidade para a tabela CDTRIBUTACAO_BASE_CADASTRO
    /// </summary>
    public class CDTRIBUTACAO_BASE_CADASTRO : ICloneable
    {
        #region Declarações
        #endregion

        #region Propriedades
        /// <summary>
        /// On a new instance CODTRIB is 0 and SITTRIB is null.
        /// </summary>
        public int CODTRIB { get; set; }

        public string SITTRIB { get; set; }
        #endregion

        #region ICloneable Members
            public object Clone() 
            { 
                return this.MemberwiseClone(); 
            } 
        #endregion
    }
}
