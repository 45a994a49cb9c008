/*
 * Holds one CREDITO_CLI row: amount, dates, status and a BARRACREDITO string for a client, as
 * pass-through properties with a shallow Clone. CREDITO_CLI_ITEM refers back to it through a field
 * with the same IDCREDITOCLI name.
 */
using System; 
using System.Data.SqlClient;

namespace Draberix.Solus.Entity.Entities.DBSOLUS
{
    /// <summary>
    /// Objeto de entidade para a tabela CREDITO_CLI
    /// </summary>
    public class CREDITO_CLI : ICloneable
    {
        /// <summary>
        /// Only the key is non-nullable. CODCLI, CODUSUARIO, VLRCREDITO and both dates read null
        /// until set.
        /// </summary>
        private int _IDCREDITOCLI;
        private int? _CODCLI;
        private int? _CODUSUARIO;
        private decimal? _VLRCREDITO;
        private DateTime? _DTEMISSAO;
        /// <summary>
        /// Nothing here compares DTVALIDADE with DTEMISSAO or with the current date; any validity
        /// check belongs to the caller.
        /// </summary>
        private DateTime? _DTVALIDADE;
        private string _STATUS;
        /// <summary>
        /// STATUS and BARRACREDITO are stored without any format or length check.
        /// </summary>
        private string _BARRACREDITO;

        #region Propriedades
        public int IDCREDITOCLI
        {
            get { return _IDCREDITOCLI; }
            set { _IDCREDITOCLI = value; }
        }

        public int? CODCLI
        {
            get { return _CODCLI; }
            set { _CODCLI = value; }
        }

        public int? CODUSUARIO
        {
            get { return _CODUSUARIO; }
            set { _CODUSUARIO = value; }
        }

        public decimal? VLRCREDITO
        {
            get { return _VLRCREDITO; }
            set { _VLRCREDITO = value; }
        }

        public DateTime? DTEMISSAO
        {
            get { return _DTEMISSAO; }
            set { _DTEMISSAO = value; }
        }

        public DateTime? DTVALIDADE
        {
            get { return _DTVALIDADE; }
            set { _DTVALIDADE = value; }
        }

        public string STATUS
        {
            get { return _STATUS; }
            set { _STATUS = value; }
        }

        public string BARRACREDITO
        {
            get { return _BARRACREDITO; }
            set { _BARRACREDITO = value; }
        }
        #endregion

        #region ICloneable Members
            /// <summary>
            /// Copies all fields; the copy is independent because the fields are value types or
            /// strings.
            /// </summary>
            public object Clone() 
            { 
                return this.MemberwiseClone(); 
            } 
        #endregion
    }
}
