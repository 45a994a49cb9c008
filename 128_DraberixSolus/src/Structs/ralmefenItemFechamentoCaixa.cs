/*
 * Holds one item row of a cash closing, tied to it through IDFECHAMENTO, with a type string, a
 * reference ID and the quantities sold and informed.
 */
using System.Data.SqlClient;
using Draberix.Forms;
using Draberix.Functions;
using Draberix.Models;
using Draberix.Serialization;
using Draberix.Solus.Param;
using Draberix.Solus.Resources;

namespace Draberix.Solus.Structs
{
    public struct ralmefenItemFechamentoCaixa
    {
        private int idItemFechamentoCaixa;
        private int idFechamento;
        private string tipoFechamento;
        private int idRef;
        private decimal qtdeVendido;
        private decimal qtdeInformado;

        /// <summary>
        /// The property IDITEMFECHAMENTO reads the field idItemFechamentoCaixa, so a search for
        /// either name alone misses the other.
        /// </summary>
        public int IDITEMFECHAMENTO
        {
            get { return idItemFechamentoCaixa; }
            set { idItemFechamentoCaixa = value; }
        }

        public int IDFECHAMENTO
        {
            get { return idFechamento; }
            set { idFechamento = value; }
        }

        public string TIPOFECHAMENTO
        {
            get { return tipoFechamento; }
            set { tipoFechamento = value; }
        }

        public int IDREF
        {
            get { return idRef; }
            set { idRef = value; }
        }

        /// <summary>
        /// Quantities are decimal, so fractional amounts fit, and no difference between sold and
        /// informed is computed here.
        /// </summary>
        public decimal QTDEVENDIDO
        {
            get { return qtdeVendido; }
            set { qtdeVendido = value; }
        }

        public decimal QTDEINFORMADO
        {
            get { return qtdeInformado; }
            set { qtdeInformado = value; }
        }
    }
}
