/*
 * Holds one consumption-class row: a surrogate id, a nullable CODCLASSECONSUMO and a description,
 * with pass-through properties and a shallow Clone.
 */
using System; 
using System.Data.SqlClient;

namespace Draberix.Solus.Entity.Entities.DBSOLUS
{
    /// <summary>
    /// Objeto de entidade para a tabela FIS_CD_CLASSE_CONSUMO
    /// </summary>
    public class FIS_CD_CLASSE_CONSUMO : ICloneable
    {
        #region Declarações
        /// <summary>
        /// ID_CLASSE_CONSUMO and CODCLASSECONSUMO are separate values. FIS_DOC_CLASSE_CONSUMO
        /// refers to this row through a field named ID_CLASSE_CONSUMO.
        /// </summary>
        private int _ID_CLASSE_CONSUMO;
        private int? _CODCLASSECONSUMO;
        private string _DESCRICAO;
        #endregion

        #region Propriedades
        public int ID_CLASSE_CONSUMO
        {
            get { return _ID_CLASSE_CONSUMO; }
            set { _ID_CLASSE_CONSUMO = value; }
        }

        public int? CODCLASSECONSUMO
        {
            get { return _CODCLASSECONSUMO; }
            set { _CODCLASSECONSUMO = value; }
        }

        public string DESCRICAO
        {
            get { return _DESCRICAO; }
            set { _DESCRICAO = value; }
        }
        #endregion

        #region ICloneable Members
            /// <summary>
            /// The copy is independent, since the fields are value types and a string.
            /// </summary>
            public object Clone() 
            { 
                return this.MemberwiseClone(); 
            } 
        #endregion
    }
}
