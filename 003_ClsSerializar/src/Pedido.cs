//Classes auxiliares utilizadas para retorno de informações das views e storeds para a venda

namespace ClsSerializar
{
    /// <summary>
    /// Holds one order's code, status, issue date-time and amounts, which default to 0, empty text
    /// or false. _InfoVenda.CodPedidos returns a single blank Pedido when its list is null or
    /// empty, so readers of that property always get at least one entry.
    /// </summary>
    [System.Serializable()]
    public class Pedido
    {
        private int codPedido = 0;

        public int CodPedido
        {
            get { return codPedido; }
            set { codPedido = value; }
        }

        private string status = "";

        public string Status
        {
            get { return status; }
            set { status = value; }
        }
        /// <summary>
        /// The issue date-time is kept as text, not DateTime, and this class checks no format.
        /// </summary>
        private string dhemissao = "";

        public string DHEmissao
        {
            get { return dhemissao; }
            set { dhemissao = value; }
        }

        private decimal vlrBruto = 0;

        public decimal VlrBruto
        {
            get { return vlrBruto; }
            set { vlrBruto = value; }
        }
        private decimal vlrDesconto = 0;

        public decimal VlrDesconto
        {
            get { return vlrDesconto; }
            set { vlrDesconto = value; }
        }
        private decimal vlrAcrescimo = 0;

        public decimal VlrAcrescimo
        {
            get { return vlrAcrescimo; }
            set { vlrAcrescimo = value; }
        }
        private decimal vlrTotal = 0;

        public decimal VlrTotal
        {
            get { return vlrTotal; }
            set { vlrTotal = value; }
        }
        /// <summary>
        /// Importa is a plain flag; nothing in this class reads it.
        /// </summary>
        private bool importa = false;

        public bool Importa
        {
            get { return importa; }
            set { importa = value; }
        }
    }
}
