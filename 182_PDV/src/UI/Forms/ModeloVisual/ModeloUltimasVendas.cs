/*
 * Row model for the recent sales list: sale number, date-time text, IdPdvVendaCF, value text,
 * model and type.
 */
namespace PDV.UI.Forms.ModeloVisual
{
   public class ModeloUltimasVendas
    {
         public int NumeroVenda { get; set; }
       public string DataHora { get; set; }
       public int IdPdvVendaCF { get; set; }
       public string Valor { get; set; }
       public string ModeloVenda { get; set; }
       public int TipoVenda { get; set; }
    }
}
