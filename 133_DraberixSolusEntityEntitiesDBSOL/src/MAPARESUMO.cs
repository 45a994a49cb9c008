/*
 * Extends CDMAPARESUMO with a NUMSERIE string, and declares a Clone that copies the whole object.
 */
using System; 
using System.Data.SqlClient;

namespace Draberix.Solus.Entity.Entities.DBSOLUS
{
    /// <summary>
    /// Objeto de entidade para a tabela MAPARESUMO
    /// </summary>
    public class MAPARESUMO: CDMAPARESUMO
    {
        #region Propriedades
        public string NUMSERIE { get; set; }
        #endregion

        #region ICloneable Members
            /// <summary>
            /// MemberwiseClone copies every field of the object, including those declared in
            /// CDMAPARESUMO.
            /// </summary>
            public object Clone() 
            { 
                return this.MemberwiseClone(); 
            } 
        #endregion
    }
}
