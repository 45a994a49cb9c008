/*
 * Holds one row that joins an event and a category, carrying each one's id, description and
 * inactive flag. It also carries three amounts, timestamps, a client code and name, and an
 * optional CODCOMANDA with its STATUSCOMANDA. The descriptions and flags are plain copies.
 * Changing a CDEVENTO or CDCATEGORIA object does not update them, and setting them here does not
 * change those objects. Each property only stores its field, and Clone returns a field-by-field
 * copy.
 */
using System; 
using System.Data.SqlClient;

namespace Draberix.Solus.Entity.Entities.DBSOLUS
{
    /// <summary>
    /// Objeto de entidade para a tabela CDEVENTO_CATEGORIA
    /// </summary>
    public class CDEVENTO_CATEGORIA : ICloneable
    {
        #region Declarações
        private int _IDEVENTO_CATEGORIA;
        private int _IDEVENTO;
        private string _DESCRICAO_EVENTO;
        /// <summary>
        /// INATIVO_EVENTO and INATIVO_CATEGORIA are independent flags. Both are false on a new
        /// instance, and the class never combines them.
        /// </summary>
        private bool _INATIVO_EVENTO;
        private int _IDCATEGORIA;
        private string _DESCRICAO_CATEGORIA;
        private bool _INATIVO_CATEGORIA;
        /// <summary>
        /// The three amounts are non-nullable decimals, so a new instance has 0 in each and a
        /// missing value cannot be told from a real zero.
        /// </summary>
        private decimal _VLRCONSUMACAO;
        private decimal _VLRCOUVERT;
        private decimal _VLRLIMITE;
        private DateTime? _DHCADASTRO;
        private DateTime? _DHALTER;
        /// <summary>
        /// CODCLI is non-nullable and reads 0 until set, whereas CODCOMANDA is nullable, so a row
        /// with no CODCOMANDA reads null.
        /// </summary>
        private int _CODCLI;
        private string _RAZAOSOCIAL;
        private int? _CODCOMANDA;
        private string _STATUSCOMANDA;
        #endregion

        #region Propriedades
        public int IDEVENTO_CATEGORIA
        {
            get { return _IDEVENTO_CATEGORIA; }
            set { _IDEVENTO_CATEGORIA = value; }
        }

        public int IDEVENTO
        {
            get { return _IDEVENTO; }
            set { _IDEVENTO = value; }
        }

        public string DESCRICAO_EVENTO
        {
            get { return _DESCRICAO_EVENTO; }
            set { _DESCRICAO_EVENTO = value; }
        }

        public bool INATIVO_EVENTO
        {
            get { return _INATIVO_EVENTO; }
            set { _INATIVO_EVENTO = value; }
        }

        public int IDCATEGORIA
        {
            get { return _IDCATEGORIA; }
            set { _IDCATEGORIA = value; }
        }

        public string DESCRICAO_CATEGORIA
        {
            get { return _DESCRICAO_CATEGORIA; }
            set { _DESCRICAO_CATEGORIA = value; }
        }

        public bool INATIVO_CATEGORIA
        {
            get { return _INATIVO_CATEGORIA; }
            set { _INATIVO_CATEGORIA = value; }
        }

        public decimal VLRCONSUMACAO
        {
            get { return _VLRCONSUMACAO; }
            set { _VLRCONSUMACAO = value; }
        }

        public decimal VLRCOUVERT
        {
            get { return _VLRCOUVERT; }
            set { _VLRCOUVERT = value; }
        }

        public decimal VLRLIMITE
        {
            get { return _VLRLIMITE; }
            set { _VLRLIMITE = value; }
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

        public int CODCLI
        {
            get { return _CODCLI; }
            set { _CODCLI = value; }
        }

        public string RAZAOSOCIAL
        {
            get { return _RAZAOSOCIAL; }
            set { _RAZAOSOCIAL = value; }
        }

        public int? CODCOMANDA
        {
            get { return _CODCOMANDA; }
            set { _CODCOMANDA = value; }
        }

        public string STATUSCOMANDA
        {
            get { return _STATUSCOMANDA; }
            set { _STATUSCOMANDA = value; }
        }
        #endregion

        #region ICloneable Members
            /// <summary>
            /// Returns a shallow copy; that copy is fully independent because there are no mutable
            /// reference fields.
            /// </summary>
            public object Clone() 
            { 
                return this.MemberwiseClone(); 
            } 
        #endregion
    }
}
