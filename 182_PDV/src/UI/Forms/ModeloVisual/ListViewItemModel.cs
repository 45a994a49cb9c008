using Draberix.Framework.Windows.Controls;

namespace PDV.UI.Forms.ModeloVisual
{
  /// <summary>
  /// Modelo visual de item de lista de suportar duas colunas.
  /// </summary>
  public class ListViewItemModel
  {
    /// <summary>
    /// Atribui/Retorna o título da primeira coluna
    /// </summary>
    public string Title1 { get; set; }

    /// <summary>
    /// Atribui/Retorna o título da segunda coluna
    /// </summary>
    public string Title2 { get; set; }

    public string Title3 { get; set; }

    public string Title4 { get; set; }


    public bool IsFontWeightBold { get; set; }

		public bool EnabledTopTrace { get; set; }

    public bool EnableC1 { get; set; }
    public bool EnableC2 { get; set; }
    public bool EnableC3 { get; set; }
    public bool EnableC4 { get; set; }


    /// <summary>
    /// Titles start as empty strings, not null, and all four EnableC flags start true, so callers
    /// must turn columns off explicitly.
    /// </summary>
    public ListViewItemModel() {
			this.Title1 = "";
			this.Title2 = "";
			this.Title3 = "";
			this.Title4 = "";

      this.EnableC1 = true;
      this.EnableC2 = true;
      this.EnableC3 = true;
      this.EnableC4 = true;
    }
  }
}
