/*
 * Holds one item under a CREDITO_CLI record, linked through IDCREDITOCLI, with a CODBARRA, a
 * quantity and a value, plus a shallow Clone.
 */
using System; 
using System.Data.SqlClient;

namespace Draberix.Solus.Entity.Entities.DBSOLUS
{
    /// <summary>
    /// Objeto de entidade para a tabela CREDITO_CLI_ITEM
    /// </summary>
    public class CREDITO_CLI_ITEM : ICloneable
    {
        private int _IDCREDITOCLI_ITEM;
        /// <summary>
        /// This field is nullable, so an item can exist with no parent id set.
        /// </summary>
        private int? _IDCREDITOCLI;
        private string _CODBARRA;
        /// <summary>
        /// No total is derived from QTDE and VALOR. If either is null, QTDE * VALOR in caller code
        /// yields null rather than 0.
        /// </summary>
        private decimal? _QTDE;
        private decimal? _VALOR;

        #region Propriedades
        public int IDCREDITOCLI_ITEM
        {
            get { return _IDCREDITOCLI_ITEM; }
            set { _IDCREDITOCLI_ITEM = value; }
        }

        public int? IDCREDITOCLI
        {
            get { return _IDCREDITOCLI; }
            set { _IDCREDITOCLI = value; }
        }

        public string CODBARRA
        {
            get { return _CODBARRA; }
            set { _CODBARRA = value; }
        }

        public decimal? QTDE
        {
            get { return _QTDE; }
            set { _QTDE = value; }
        }

        public decimal? VALOR
        {
            get { return _VALOR; }
            set { _VALOR = value; }
        }
        #endregion

        #region ICloneable Members
            /// <summary>
            /// Every field is a value type or a string, so the copy can be changed freely.
            /// </summary>
            public object Clone() 
            { 
                return this.MemberwiseClone(); 
            } 
        #endregion
    }
}
