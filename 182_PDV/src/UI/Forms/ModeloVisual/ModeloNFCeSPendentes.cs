/*
 * Row model for a pending NFC-e: number, series and status text.
 */
namespace PDV.UI.Forms.ModeloVisual
{
    public class ModeloNFCesPendentes
    {
       public int Numero { get; set; }
       public int Serie { get; set; }
       public string Status { get; set; }
    }
}
