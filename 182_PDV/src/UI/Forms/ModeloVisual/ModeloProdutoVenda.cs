/*
 * Holds one sale item line for display: quantity, barcode, description, unit, tax code, prices,
 * discount, note, seller, table and several flags. Read-only string properties format the numbers
 * for the screen. Quantity and unit price follow the decimal settings in bsPdv, while subtotal,
 * discount and discounted total use two decimals. MostraObsItem and MostraDescItem derive
 * visibility flags from the note and the discount.
 */
using PDV.BL;
using System;

namespace PDV.UI.Forms.ModeloVisual {
  public class ModeloProdutoVenda {

    /// <summary>
    /// Separate from _indiceListProdVenda; the two indexes are stored and set independently.
    /// </summary>
    private int _indice;

    public string Hora { get; set; }

    private int _indiceListProdVenda;

    private string _nomeVendedor;

    public string NomeVendedor {
      get { return _nomeVendedor; }
      set { _nomeVendedor = value; }
    }

    public int Indice {
      get { return _indice; }
      set { _indice = value; }
    }

    private decimal _quantidade;
    public decimal Quantidade {
      get { return _quantidade; }
      set { _quantidade = value; }
    }

    public string StrQuantidade {
      get {
        return Quantidade.ToDecimalFormat(bsPdv.SYS_NUM_DEC_QTDE);
      }
    }

    private string _codBarra;
    public string CodBarra {
      get { return _codBarra; }
      set { _codBarra = value; }
    }

    private string _descricao;
    public string Descricao {
      get { return _descricao; }
      set { _descricao = value; }
    }

    private string _unidade;
    public string Unidade {
      get { return _unidade; }
      set { _unidade = value; }
    }

    private string _tributo;
    public string Tributo {
      get { return _tributo; }
      set { _tributo = value; }
    }

    private decimal _vlrPrecoUnitario;
    public decimal VlrPrecoUnitario {
      get { return _vlrPrecoUnitario; }
      set { _vlrPrecoUnitario = value; }
    }

    /// <summary>
    /// Formatted by DecimalVlrPrecoUnitario, which reads the configured number of price decimals.
    /// </summary>
    public string StrPrecoUnitario {
      get {
        return DecimalVlrPrecoUnitario(_vlrPrecoUnitario);
      }
    }

    private decimal _vlrSubTotal;
    public decimal ValorSubTotal {
      get { return _vlrSubTotal; }
      set { _vlrSubTotal = value; }
    }

    public string StrVlrSubTotal {
      get {
        // Always two decimals with grouping, whatever SYS_NUM_DEC_VLR says; 0.5 shows as 0.50.
        return ValorSubTotal.ToString("###,###,##0.00");
      }
    }

    private decimal _vlrSubtotalAux;
    public decimal ValorSubTotalAux {
      get { return _vlrSubtotalAux; }
      set { _vlrSubtotalAux = value; }
    }

    public string StrVlrSubTotalAux {
      get {
        return ValorSubTotalAux.ToString("###,###,##0.00");
      }
    }

    public decimal VlrDesconto { get; set; }

    private string _observacao;
    public string Observacao {
      get { return _observacao; }
      set { _observacao = value; }
    }

    public bool MostraObsItem {
      // True for any non-empty note, including one made only of spaces.
      get { return !String.IsNullOrEmpty(Observacao); }
    }

    public bool Cancelado { get; set; }

    public string IAT {
      // "A" when the system IAT rule is Arredonda, otherwise "T".
      get { return bsPdv.SYS_REGRA_IAT == Draberix.Solus.GB.EnmIAT_SYS.Arredonda ? "A" : "T"; }
    }

    private int _mesa;
    public int Mesa {
      get { return _mesa; }
      set { _mesa = value; }
    } 

    private string _tipoProduto;
    public string StrTipoProduto {
      get { return _tipoProduto; }
      set { _tipoProduto = value; }
    }

    private bool _auxiliar;
    public bool Auxiliar {
      get { return _auxiliar; }
      set { _auxiliar = value; }
    }

    private bool _selecionado;
    public bool Selecionado {
      get { return _selecionado; }
      set { _selecionado = value; }
    }

    private bool _vermelho;
    public bool Vermelho {
      get { return _vermelho; }
      set { _vermelho = value; }
    }

    private int _codProd;
    public int CodProd {
      get { return _codProd; }
      set { _codProd = value; }
    }

    private int _codVendedor;
    public int CodVendedor {
      get { return _codVendedor; }
      set { _codVendedor = value; }
    } 

    private int idEmbalagemPai;

    public int IdEmbalagemPai {
      get { return idEmbalagemPai; }
      set { idEmbalagemPai = value; }
    }

    public int IndiceListaProdVenda {
      get { return _indiceListProdVenda; }
      set { _indiceListProdVenda = value; }
    }

    private string _data;

    public string Data
    {
      get { return _data ; }
      set { _data = value; }
    }

    public bool MostraDescItem
    {
      // Zero or negative discounts hide the discount line.
      get { return VlrDesconto > 0m; }
    }

    public string StrVlrDesconto
    {
      get
      {
        // Prefixes a minus sign to the discount formatted with two decimals.
        return "-" + VlrDesconto.ToDecimalFormat(2);
      }
    }

    public string StrVlrTotalComDesc
    {
      get
      {
        // Subtotal less discount, e.g. 10.00 - 1.50 = 8.50, then formatted with two decimals.
        return (_vlrSubTotal - VlrDesconto).ToDecimalFormat(2);
      }
    }

    private string pgtoParcialText;

    public string PgtoParcialText
    {
      get { return pgtoParcialText; }
      set { pgtoParcialText = value; }
    }

    /// <summary>
    /// Chooses a mask from SYS_NUM_DEC_VLR: 2, 3 or 4 decimals with thousands grouping; any other
    /// setting returns an empty string. It formats VlrPrecoUnitario, not the valor argument. With 3
    /// decimals, 1234.5 becomes 1,234.500 under an en-US culture.
    /// </summary>
    private string DecimalVlrPrecoUnitario(decimal valor) {
      string mascara = "";
      switch (bsPdv.SYS_NUM_DEC_VLR) {
        case 2:
          mascara = this.VlrPrecoUnitario.ToString("###,###,##0.00");
          break;

        case 3:
          mascara = this.VlrPrecoUnitario.ToString("###,###,##0.000");
          break;

        case 4:
          mascara = this.VlrPrecoUnitario.ToString("###,###,##0.0000");
          break;
      }

      return mascara;
    }

  }
}
