namespace PDV.BL.Classes
{
    /// <summary>
    /// The discount given on one tab (comanda) closed into the sale.
    /// </summary>
    public class DescontosComandas
    {
        public int CodComanda { get; set; }
        public decimal VlrDescontoComanda { get; set; }
    }
}
