/*
 * Holds one FIS_CD_TIPO_LIG_ENERGIA row: a surrogate id, a nullable code and a description, as
 * pass-through properties with a shallow Clone.
 */
using System; 
using System.Data.SqlClient;

namespace Draberix.Solus.Entity.Entities.DBSOLUS
{
    /// <summary>
    /// Objeto de entidade para a tabela FIS_CD_TIPO_LIG_ENERGIA
    /// </summary>
    public class FIS_CD_TIPO_LIG_ENERGIA : ICloneable
    {
        #region Declarações
        /// <summary>
        /// The id defaults to 0 and the code to null; the class treats them as unrelated values.
        /// </summary>
        private int _ID_TIPO_LIG_ENERGIA;
        private int? _CODTIPO_LIG_ENERGIA;
        private string _DESCRICAO;
        #endregion

        #region Propriedades
        public int ID_TIPO_LIG_ENERGIA
        {
            get { return _ID_TIPO_LIG_ENERGIA; }
            set { _ID_TIPO_LIG_ENERGIA = value; }
        }

        public int? CODTIPO_LIG_ENERGIA
        {
            get { return _CODTIPO_LIG_ENERGIA; }
            set { _CODTIPO_LIG_ENERGIA = value; }
        }

        public string DESCRICAO
        {
            get { return _DESCRICAO; }
            set { _DESCRICAO = value; }
        }
        #endregion

        #region ICloneable Members
            /// <summary>
            /// The copy shares nothing mutable with the original, since the fields are value types
            /// and a string.
            /// </summary>
            public object Clone() 
            { 
                return this.MemberwiseClone(); 
            } 
        #endregion
    }
}
