using System;

namespace PDV.UI.Forms.ModeloVisual {

  /// <summary>
  /// Modelo de visão de cada mesa
  /// </summary>
  public class ModeloMesa {

    /// <summary>
    /// Número da comanda referente à mesa
    /// </summary>
    public string NumComanda { get; set; }

    /// <summary>
    /// Estado da mesa, representado pelo código numérico e descritivo
    /// </summary>
    public string Estado { get; set; }

    /// <summary>
    /// Valor total da comanda
    /// </summary>
    public string ValorComanda { get; set; }

    /// <summary>
    /// Hora do último pedido feito na comanda
    /// </summary>
    public string HoraUltimoPedido { get; set; }

    /// <summary>
    /// Hora completa para fazer cálculo
    /// </summary>
    public DateTime HoraCompleta { get; set; }

    /// <summary>
    /// Tempo ociosa
    /// </summary>
    public string TempoOciosa { get; set; }

    /// <summary>
    /// Ociosa 
    /// </summary>
    public int Ociosa { get; set; }

    public ModeloMesa() {
    }

    /// <summary>
    /// Text fields are formatted once, here, and are not refreshed later. The amount has a leading
    /// space and current-culture separators. The time string drops the year and seconds, so
    /// HoraCompleta keeps the raw value for calculations.
    /// </summary>
    public ModeloMesa(int numero, string estado, decimal valorComanda, DateTime hora) {
      this.NumComanda = numero.ToString().FillToLeft('0', 4);
      this.Estado = estado;
      this.ValorComanda = valorComanda.ToString(" #,##0.00");
      this.HoraUltimoPedido = hora.ToString("dd/MMM HH:mm");
      this.HoraCompleta = hora;
    }
  }
}
