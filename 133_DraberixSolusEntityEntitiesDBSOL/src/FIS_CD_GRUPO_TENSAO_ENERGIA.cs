/*
 * Holds one FIS_CD_GRUPO_TENSAO_ENERGIA row: a surrogate id, a nullable code and a description,
 * with pass-through properties and a shallow Clone.
 */
using System; 
using System.Data.SqlClient;

namespace Draberix.Solus.Entity.Entities.DBSOLUS
{
    /// <summary>
    /// Objeto de entidade para a tabela FIS_CD_GRUPO_TENSAO_ENERGIA
    /// </summary>
    public class FIS_CD_GRUPO_TENSAO_ENERGIA : ICloneable
    {
        #region Declarações
        /// <summary>
        /// The non-nullable id reads 0 on a new instance, while the code reads null until set; the
        /// two are never synchronised.
        /// </summary>
        private int _ID_GRUPO_TENSAO_ENERGIA;
        private int? _CODGRUPO_TENSAO_ENERGIA;
        private string _DESCRICAO;
        #endregion

        #region Propriedades
        public int ID_GRUPO_TENSAO_ENERGIA
        {
            get { return _ID_GRUPO_TENSAO_ENERGIA; }
            set { _ID_GRUPO_TENSAO_ENERGIA = value; }
        }

        public int? CODGRUPO_TENSAO_ENERGIA
        {
            get { return _CODGRUPO_TENSAO_ENERGIA; }
            set { _CODGRUPO_TENSAO_ENERGIA = value; }
        }

        public string DESCRICAO
        {
            get { return _DESCRICAO; }
            set { _DESCRICAO = value; }
        }
        #endregion

        #region ICloneable Members
            /// <summary>
            /// MemberwiseClone suffices because no field holds a mutable reference.
            /// </summary>
            public object Clone() 
            { 
                return this.MemberwiseClone(); 
            } 
        #endregion
    }
}
