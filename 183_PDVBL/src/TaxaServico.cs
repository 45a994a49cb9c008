/*
 * Service charge for one salesperson. The public fields and the properties read and write the same
 * storage.
 */
namespace PDV.BL
{
    public class TaxaServico
    {
        public int codVendedor;
        public decimal vlrTaxaServico;

        public int CodVendedor
        {
            get { return codVendedor; }
            set { codVendedor = value; }
        }
        public decimal VlrTaxServico
        {
            get { return vlrTaxaServico; }
            set { vlrTaxaServico = value; }
        }
    }
}
