/*
 * Links one document, by ID_FIS_DOC_ICMS, to one consumption class, by ID_CLASSE_CONSUMO, as a row
 * with its own id and a shallow Clone.
 */
using System; 
using System.Data.SqlClient;

namespace Draberix.Solus.Entity.Entities.DBSOLUS
{
    /// <summary>
    /// Objeto de entidade para a tabela FIS_DOC_CLASSE_CONSUMO
    /// </summary>
    public class FIS_DOC_CLASSE_CONSUMO : ICloneable
    {
        #region Declarações
        private int _ID_DOC_CLASSE_CONSUMO;
        /// <summary>
        /// Both link ids are nullable, so a row can be built with either side missing; nothing here
        /// requires them to be set.
        /// </summary>
        private int? _ID_CLASSE_CONSUMO;
        private int? _ID_FIS_DOC_ICMS;
        #endregion

        #region Propriedades
        public int ID_DOC_CLASSE_CONSUMO
        {
            get { return _ID_DOC_CLASSE_CONSUMO; }
            set { _ID_DOC_CLASSE_CONSUMO = value; }
        }

        public int? ID_CLASSE_CONSUMO
        {
            get { return _ID_CLASSE_CONSUMO; }
            set { _ID_CLASSE_CONSUMO = value; }
        }

        public int? ID_FIS_DOC_ICMS
        {
            get { return _ID_FIS_DOC_ICMS; }
            set { _ID_FIS_DOC_ICMS = value; }
        }
        #endregion

        #region ICloneable Members
            /// <summary>
            /// The copy is independent, since every field is a value type.
            /// </summary>
            public object Clone() 
            { 
                return this.MemberwiseClone(); 
            } 
        #endregion
    }
}
