/*
 * Holds one INVENTARIO row for a CODPROD: unit, unit cost, stock quantity and tax fields, as
 * pass-through properties with a shallow Clone.
 */
using System; 
using System.Data.SqlClient;

namespace Draberix.Solus.Entity.Entities.DBSOLUS
{
    /// <summary>
    /// Objeto de entidade para a tabela INVENTARIO
    /// </summary>
    public class INVENTARIO : ICloneable
    {
        #region Declarações
        /// <summary>
        /// The key is a long, unlike the int keys of the other entity classes.
        /// </summary>
        private long _ID_INVENTARIO;
        private int _CODPROD;
        private string _UNIDADE;
        /// <summary>
        /// All numeric fields are non-nullable and read 0 until set. No stock value is derived
        /// here: unit cost 2.50 with stock 4 stores only those two numbers, and the 10.00 product
        /// is left to callers.
        /// </summary>
        private decimal _VLRCUSTOUNIT;
        private decimal _ESTOQUE;
        /// <summary>
        /// CDDOCFISCALTRANSPORTE uses the same CSTICMS and ALIQICMS names, but there ALIQICMS is
        /// nullable while here it defaults to 0.
        /// </summary>
        private string _CSTICMS;
        private decimal _ALIQICMS;
        #endregion

        #region Propriedades
        public long ID_INVENTARIO
        {
            get { return _ID_INVENTARIO; }
            set { _ID_INVENTARIO = value; }
        }

        public int CODPROD
        {
            get { return _CODPROD; }
            set { _CODPROD = value; }
        }

        public string UNIDADE
        {
            get { return _UNIDADE; }
            set { _UNIDADE = value; }
        }

        public decimal VLRCUSTOUNIT
        {
            get { return _VLRCUSTOUNIT; }
            set { _VLRCUSTOUNIT = value; }
        }

        public decimal ESTOQUE
        {
            get { return _ESTOQUE; }
            set { _ESTOQUE = value; }
        }

        public string CSTICMS
        {
            get { return _CSTICMS; }
            set { _CSTICMS = value; }
        }

        public decimal ALIQICMS
        {
            get { return _ALIQICMS; }
            set { _ALIQICMS = value; }
        }
        #endregion

        #region ICloneable Members
            /// <summary>
            /// The copy is fully separate, since all fields are value types or strings.
            /// </summary>
            public object Clone() 
            { 
                return this.MemberwiseClone(); 
            } 
        #endregion
    }
}
