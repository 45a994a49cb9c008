/*
 * Plain data holder for one return item row; QTDE_Original keeps the quantity as loaded so that
 * later edits to QTDE can be compared against it.
 */
namespace DevolucaoApp
{
    public class CDDEVOLUCAOITEM
    {
        public int CODDEVOLUCAO { get; set; }

        public int CODDEVOLUCAOITEM { get; set; }

        public string CODBARRA { get; set; }

        public string DESCRICAO { get; set; }

        public decimal QTDE { get; set; }

        public decimal QTDE_Original { get; set; }

        public decimal PRECOVEND { get; set; }

        public decimal VLRTOTAL { get; set; }
    }
}
