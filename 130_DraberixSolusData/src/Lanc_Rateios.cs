/*
 * Holds two int identifiers and a decimal amount as plain read-write properties with no validation
 * or database access. All three start at zero.
 */
using Draberix.Database;
using Draberix.Class;

namespace Draberix.Solus.Data
{
    public class Lanc_Rateios
    {
        int _IDCUSTO;
        int _IDPLANOCONTAS;
        decimal _VLRRATEIO;
        public int IDCUSTO
        {
            get { return _IDCUSTO; }
            set { _IDCUSTO = value; }
        }
        public int IDPLANOCONTAS
        {
            get { return _IDPLANOCONTAS; }
            set { _IDPLANOCONTAS = value; }
        }
        public decimal VLRRATEIO
        {
            get { return _VLRRATEIO; }
            set { _VLRRATEIO = value; }
        }
   
    }
}
