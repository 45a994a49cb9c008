/*
 * A WPF window lets the operator search a local product database on one of eight fields and shows
 * up to 500 matches in a grid. When the operator confirms a row, it hands the chosen row to the
 * caller through ProdutoPesquisa with DialogResult true. The constructor fixes an AUXILIAR filter
 * fragment and fills Configuracoes with the field list and the base SELECT. Pesquisar adds the
 * WHERE and ORDER BY from the combo index and the typed text, runs the query through bsPdv.dbLocal
 * and binds listaProdutoPesquisa to the grid. Keyboard handlers move focus from the combo to the
 * text box to the grid, and Enter on a grid row resolves the product. The combo index and search
 * text are saved to a per-PDV file on close and read back on load, so each search starts where the
 * previous one stopped.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using Draberix.Framework.IO;
using PDV.BL;
using PDV.BL.Classes;
using PDV.BL.Enumerados;

namespace PDV.UI.Forms
{
  /// <summary>
  /// Interaction logic for FrmPesquisaProduto.xaml
  /// </summary>
  /// 
  public partial class FrmPesquisaProduto : Window
  {
    #region variaveis
    /// <summary>
    /// Holds the GBL.TelaOwner value captured at load, and gives it back to GBL.ClosingTela when
    /// the window closes.
    /// </summary>
    public Window TelaOwnerFocus;
    /// <summary>
    /// Result read by the caller after DialogResult is true; the Enter handler replaces it with the
    /// list entry whose IdProduto matches the selected row.
    /// </summary>
    public CadProdutoPesquisa ProdutoPesquisa = new CadProdutoPesquisa();
    /// <summary>
    /// Rows currently shown in the grid; the Enter handler looks the chosen product up here by
    /// IdProduto, so it must stay in step with the grid's ItemsSource.
    /// </summary>
    public List<CadProdutoPesquisa> listaProdutoPesquisa = new List<CadProdutoPesquisa>();
    /// <summary>
    /// Campos must be in the same order as the cmbValue items, because Pesquisar picks the field by
    /// cmbValue.SelectedIndex.
    /// </summary>
    public PesquisaConfiguracao Configuracoes = new PesquisaConfiguracao();
    public PesquisaFormataCondicional[] formataCondicional = null;
    public TipoComparacao tipoComparacao;
    /// <summary>
    /// Last query result; the Enter handler reuses it for the barcode lookup.
    /// </summary>
    private DataTable Dados = null;
    public System.Drawing.Color Cor;
    /// <summary>
    /// SQL fragment placed right after WHERE; it ends in AND, so a condition must always follow it.
    /// </summary>
    public string tipoProdutoPesquisa = "";
    //toca variável estática da pesquisa produto para pesquisa por Auxiliar ou itens para venda
    //quando pesquisa itens da venda considera prod.auxiliar = 0
    //quando pesquisa itens auxiliares considera prod.auxiliar=1

    private string nomeArquivo = (Directory.GetCurrentDirectory() + "\\PDV" + bsPdv.Pdv.CodPdv.Trim() + "BUSCAPRODUTO.log");
    #endregion

    #region construtor
    /// <summary>
    /// itemAuxiliar 0 gives " P.AUXILIAR = 0 AND ", 1 gives " P.AUXILIAR = 1 AND ", and any other
    /// value gives an empty fragment, so auxiliary status is not filtered.
    /// </summary>
    public FrmPesquisaProduto(int itemAuxiliar)
    {
      tipoProdutoPesquisa = itemAuxiliar == 0 ? " P.AUXILIAR = 0 AND " : (itemAuxiliar == 1 ? " P.AUXILIAR = 1 AND " : "");
      GBL.FrmPesquisaProdutoREF = this;
      InitializeComponent();
      this.Loaded += PesquisaProduto_Loaded;
      AddCamposPesquisa();
    }
    #endregion

    #region Metodos
    /// <summary>
    /// Fills the search box with a read code and searches at once with whatever field the combo
    /// holds. The grid source is cleared first, so it stays empty if the query throws.
    /// </summary>
    public void CodBarraLeitor(string codigo)
    {
      txtValue.Text = codigo;
      dtGrdPesquisaProduto.ItemsSource = null;
      txtValue.SelectAll();
      Pesquisar();
    }

    /// <summary>
    /// Registers the fields in combo order (0 COD_BARRA '=', 1 COD_BARRA Contendo, 2 ID_PRODUTO, 3
    /// DESCRICAO, 4 VLR_PRECO_VENDA, 5 VLR_PRECO_PROMO, 6 COD_FABRIC, 7 UND_VENDA). Handlers test
    /// indexes 4 and 5 directly, so reordering breaks them.
    /// </summary>
    public void AddCamposPesquisa()
    {
      // Captured once, so all four date comparisons in the SQL use the same day.
      DateTime Dtaux = System.DateTime.Now;

      AddCampo("COD_BARRA '='");
      AddCampo("COD_BARRA Contendo");
      AddCampo("ID_PRODUTO");
      AddCampo("DESCRICAO", typeof(string));
      AddCampo("VLR_PRECO_VENDA", typeof(decimal));
      AddCampo("VLR_PRECO_PROMO", typeof(decimal));
      AddCampo("COD_FABRIC", typeof(string));
      AddCampo("UND_VENDA", typeof(string));

      // While the promotion's date window holds today, the promo price for tipo_promocao 2 is the
      // smaller nonzero of preco_se_levar_2 and _3 (2 = 9.50, 3 = 0 gives 9.50); otherwise it is
      // vlr_preco_promo. Outside the window the price is 0.00. The date is a short date with
      // slashes turned into dots. The inner join on the principal barcode hides products without
      // one, unless a barcode search strips that condition.
      Configuracoes.SQL = "SELECT  P.id_empresa AS IdEmpresa, P.id_produto AS IdProduto, P.und_venda AS UndVenda, " +
        " P.und_compra AS UndCompra, P.id_genero AS IdGenero, P.id_grupo AS IdGrupo, " +
        " P.id_subgrupo AS IdSubgrupo, P.id_tipo_fech_produto AS IdTipoFechProduto, " +
        " P.datahora_alteracao AS DataHoraAlteracao, P.datahora_insercao AS DataHoraInsercao, " +
        " P.descricao AS Descricao, P.cod_fabric AS CodFabric, P.vlr_preco_custo AS VlrPrecoCusto, " +
        " P.vlr_preco_venda AS VlrPrecoVenda, P.vlr_preco_venda_web AS VlrPrecoVendaWeb, " +
        " P.perc_comissao AS PercComissao, P.pesavel AS Pesavel, P.composicao AS Composicao, " +
        " P.embalagem AS Embalagem, P.auxiliar AS Auxiliar, P.gera_auxiliar AS GeraAuxiliar, " +
        " P.separa_unidade AS SeparaUnidade, P.pega_peso AS PegaPeso, P.informa_fech_cego AS InformaFechCego, " +
        " P.perc_taxa_servico AS PercTaxaServico, P.solicita_num_serie AS SolicitaNumSerie, " +
        " P.solicita_num_receita AS SolicitaNumReceita, P.solicita_cliente AS SolicitaCliente, " +
        " P.perc_desconto_max AS PercDescontoMax, P.permite_fraciona AS PermiteFraciona, " +
        " P.tributado_iss AS TributadoIss, C.cod_barra AS CodBarra , C.principal AS Principal, I.perc_desconto AS PercDesconto, " +
        " case when cast(M.DATA_FINAL as date) >= cast('" + Dtaux.ToShortDateString().Replace("/", ".") + "' as date) " +
        "      and cast (M.data_inicio as date) <= cast('" + Dtaux.ToShortDateString().Replace("/", ".") + "' as date) " +
        "   then 	( CASE                                                                        " +
        "   		when I.tipo_promocao = 2 and I.preco_se_levar_2 != 0 and                  " +
        "   			(I.preco_se_levar_2 < I.preco_se_levar_3 or I.preco_se_levar_3 = 0)   " +
        "   				then I.preco_se_levar_2                                           " +
        "   		when I.tipo_promocao = 2 and preco_se_levar_3 != 0 and                    " +
        "   			(preco_se_levar_3 < preco_se_levar_2 or preco_se_levar_2 = 0)         " +
        "   				then I.preco_se_levar_3                                           " +
        "   		else I.vlr_preco_promo                                                     " +
        "   	end )                                                                          " +
        " when cast(M.DATA_FINAL as date) < cast('" + Dtaux.ToShortDateString().Replace("/", ".") + "' as date) " +
        "    or cast (M.data_inicio as date) > cast('" + Dtaux.ToShortDateString().Replace("/", ".") + "' as date) " +
        "   then 0.00 else I.vlr_preco_promo end  AS VlrPrecoPromo " +
        " FROM CAD_PRODUTO P " +
        " INNER JOIN CAD_PRODUTO_CODBARRA C ON C.ID_PRODUTO = P.ID_PRODUTO AND C.PRINCIPAL = 1  " +
        " LEFT OUTER JOIN PROMOCAO_ITEM I ON I.ID_PRODUTO = P.ID_PRODUTO " +
        " LEFT OUTER JOIN PROMOCAO M ON M.ID_PROMOCAO = I.ID_PROMOCAO ";
    }

    /// <summary>
    /// Overload for text fields; it forwards typeof(string).
    /// </summary>
    public void AddCampo(string nome)
    {
      AddCampo(nome, typeof(string));
    }

    /// <summary>
    /// FNome drops everything up to the first dot, so "P.DESCRICAO" becomes "DESCRICAO". IndexOf
    /// &gt; 0 means a name with no dot, or only a leading dot, is kept as is.
    /// </summary>
    public void AddCampo(string nome, Type tipo)
    {
      PesquisaCampos campo = new PesquisaCampos();
      campo.Nome = nome;
      campo.FNome = nome;

      if (campo.FNome.IndexOf(".") > 0)
      {
        campo.FNome = campo.FNome.Remove(0, campo.FNome.IndexOf(".") + 1);
      }

      Configuracoes.Campos.Add(campo);
    }

    /// <summary>
    /// Builds the query from the selected field and the typed text, runs it, binds the result and
    /// then moves focus. Any exception goes to FNC.TratarErro and the grid keeps whatever state it
    /// had reached.
    /// </summary>
    public void Pesquisar()
    {
      try
      {
        string getSQL;
        // Doubling single quotes keeps a typed quote inside the SQL string literal.
        string texto = txtValue.Text.Replace("'", "''");

        // Empty text or "%" lists everything, ordered by the field. There is no WHERE here, so
        // tipoProdutoPesquisa is not applied on this path.
        if (txtValue.Text == "" || txtValue.Text == "%")
        {
          // ID_PRODUTO and VLR_PRECO_VENDA get the P. prefix; both barcode entries sort by
          // C.COD_BARRA.
          if (Configuracoes.Campos[cmbValue.SelectedIndex].Nome.Equals("VLR_PRECO_VENDA") ||
              Configuracoes.Campos[cmbValue.SelectedIndex].Nome.Equals("ID_PRODUTO"))
            getSQL = Configuracoes.SQL + " ORDER BY  P." + Configuracoes.Campos[cmbValue.SelectedIndex].Nome;
          else if (Configuracoes.Campos[cmbValue.SelectedIndex].Nome.Contains("COD_BARRA"))
            getSQL = Configuracoes.SQL + " ORDER BY  C.COD_BARRA";
          else
            getSQL = Configuracoes.SQL + " ORDER BY " + Configuracoes.Campos[cmbValue.SelectedIndex].Nome;
        }
        else
        {
          // Prefix match in upper and lower case, with commas turned into dots: typing "12,5" on
          // index 4 searches P.VLR_PRECO_VENDA LIKE '12.5%'.
          if (Configuracoes.Campos[cmbValue.SelectedIndex].Nome.Equals("VLR_PRECO_VENDA") ||
              Configuracoes.Campos[cmbValue.SelectedIndex].Nome.Equals("ID_PRODUTO"))
            getSQL = Configuracoes.SQL + " WHERE " + tipoProdutoPesquisa + " (P." + Configuracoes.Campos[cmbValue.SelectedIndex].Nome + " LIKE  UPPER('" +
                                         texto.ToUpper().Replace(",", ".") + "%')" +
                                         " OR P." + Configuracoes.Campos[cmbValue.SelectedIndex].Nome + " LIKE LOWER ('" +
                                         texto.ToLower().Replace(",", ".") + "%')" +
                                         ") ORDER BY P." + Configuracoes.Campos[cmbValue.SelectedIndex].Nome;
          else if (Configuracoes.Campos[cmbValue.SelectedIndex].Nome.Contains("COD_BARRA"))
          {
            // Both barcode modes remove "AND C.PRINCIPAL = 1", so any of a product's barcodes can
            // match. The entry containing "=" demands an exact match and the other a prefix match.
            if (Configuracoes.Campos[cmbValue.SelectedIndex].Nome.Contains("="))
              getSQL = Configuracoes.SQL.Replace("AND C.PRINCIPAL = 1"," ") + " WHERE" + tipoProdutoPesquisa + " ( COD_BARRA =  UPPER('" +
                                         texto.ToUpper() + "')" +
                                         " OR COD_BARRA = LOWER ('" +
                                         texto.ToLower() + "')" +
                                         ") ORDER BY  COD_BARRA";
            else
              getSQL = Configuracoes.SQL.Replace("AND C.PRINCIPAL = 1", " ") + " WHERE" + tipoProdutoPesquisa + " ( COD_BARRA LIKE  UPPER('" +
                                         texto.ToUpper() + "%')" +
                                         " OR COD_BARRA LIKE LOWER ('" +
                                         texto.ToLower() + "%')" +
                                         ") ORDER BY  COD_BARRA";
          }
          else
            getSQL = Configuracoes.SQL + " WHERE " + tipoProdutoPesquisa + " ( " + Configuracoes.Campos[cmbValue.SelectedIndex].Nome + " LIKE  UPPER('" +
                                         texto.ToUpper().Replace(",", ".") + "%')" +
                                         " OR " + Configuracoes.Campos[cmbValue.SelectedIndex].Nome + " LIKE LOWER ('" +
                                         texto.ToLower().Replace(",", ".") + "%')" +
                                         ") ORDER BY " + Configuracoes.Campos[cmbValue.SelectedIndex].Nome;
        }

        // Index 5 (VLR_PRECO_PROMO) turns the promotion-item join into an inner join, so only
        // products with a promotion row are listed.
        if (cmbValue.SelectedIndex == 5)
        {
          getSQL = getSQL.Replace("LEFT OUTER JOIN PROMOCAO_ITEM", "INNER JOIN PROMOCAO_ITEM");
        }

        Dados = bsPdv.dbLocal.GetDataTable(getSQL);

        // Over 500 rows, only the first 500 are shown and the message reports the limit. The
        // ToList and ToDataTable round trip means the grid columns come from CadProdutoPesquisa
        // rather than the raw query.
        if (Dados.Rows.Count > 500)
        {
          DataTable idTeste = (from DataRow row in Dados.Rows.Cast<DataRow>().Take(500) select row).CopyToDataTable();
          listaProdutoPesquisa = idTeste.ToList<CadProdutoPesquisa>();
          DataTable listAux = listaProdutoPesquisa.ToDataTable();
          dtGrdPesquisaProduto.ItemsSource = listAux.DefaultView;
          txbLimite.Text = "A PESQUISA ULTRAPASSOU O LIMITE DE 500 REGISTROS";
        }
        else
        {
          if (Dados != null)
          {
            listaProdutoPesquisa = Dados.ToList<CadProdutoPesquisa>();
            DataTable listAux = listaProdutoPesquisa.ToDataTable();
            dtGrdPesquisaProduto.ItemsSource = listAux.DefaultView;
            txbLimite.Text = "A pesquisa retornou " + Dados.Rows.Count.ToString() + " registros";
          }
        }

        // With results, focus goes to the grid with row 0 and column 0 current. Without results,
        // focus returns to the text box with its text selected for retyping.
        if (dtGrdPesquisaProduto.Items.Count > 0)
        {
          if (dtGrdPesquisaProduto.Focus())
          {
            dtGrdPesquisaProduto.SelectedItem = true;
            dtGrdPesquisaProduto.Focus();
            Keyboard.Focus(dtGrdPesquisaProduto);
            dtGrdPesquisaProduto.SelectedItem = dtGrdPesquisaProduto.Items[0];
            dtGrdPesquisaProduto.CurrentCell = new DataGridCellInfo(dtGrdPesquisaProduto.Items[0], dtGrdPesquisaProduto.Columns[0]);
          }
        }
        else
        {
          if (txtValue.Focus())
          {
            txtValue.SelectAll();
          }
        }
      }
      catch (Exception ex)
      {
        FNC.TratarErro(ex);
      }
    }

    #endregion

    #region Eventos
    /// <summary>
    /// Saves the current owner, makes this window GBL.TelaOwner and restores the last search from
    /// the file. "3,arroz" gives combo index 3 and text "arroz" once commas are removed. A missing
    /// file, bad digit or out-of-range index all fall back to index 0 and empty text.
    /// </summary>
    public void PesquisaProduto_Loaded(Object sender, RoutedEventArgs e)
    {
      try
      {
        TelaOwnerFocus = GBL.TelaOwner;
        GBL.TelaOwner = frmPesquisaProduto;
        GBL.FrmMainREF.DescansoTela.Descanso = 0;
        GBL.CarregaBarraInfo(grdBarraInfo);
        string Texto = System.IO.File.ReadAllText(nomeArquivo, System.Text.Encoding.UTF8).ToString();
        cmbValue.SelectedIndex = Texto.Substring(0, 1).ToInt32();
        txtValue.Text = Texto.Substring(1, Texto.Length - 1).Replace(",", "");
      }
      catch
      {
        cmbValue.SelectedIndex = 0;
        txtValue.Text = "";
      }
      // The search always begins on the combo, with the restored text selected.
      GBL.TxtFrmPesquisaProdutoFocused = false;
      txtValue.SelectAll();
      cmbValue.Focus();
    }

    /// <summary>
    /// Closing is handed to GBL.ClosingTela with the owner captured at load.
    /// </summary>
    private void frmPesquisaProduto_Closing(object sender, CancelEventArgs e)
    {
      GBL.ClosingTela(sender, e, TelaOwnerFocus);
    }

    /// <summary>
    /// Enter accepts and Esc clears the selection and the message and returns to the combo. Enter
    /// is usually already marked handled by the preview handler below, which also fills
    /// ProdutoPesquisa.
    /// </summary>
    private void dtGrdPesquisaProduto_KeyDown(object sender, KeyEventArgs e)
    {
      GBL.FrmMainREF.DescansoTela.Descanso = 0;


      // Keys are compared against codes configured in bsPdv.Teclado and converted by
      // GBL.ConverteTeclas, not against fixed Key values.
      if (e.Key == GBL.ConverteTeclas((short)bsPdv.Teclado.CodEnter.Value))
      {
        this.DialogResult = true;
        e.Handled = true;
      }
      else if (e.Key == GBL.ConverteTeclas((short)bsPdv.Teclado.CodEsc.Value))
      {
        txbLimite.Text = "";
        dtGrdPesquisaProduto.SelectedIndex = -1;
        cmbValue.Focus();
        e.Handled = true;
      }
    }

    /// <summary>
    /// Enter moves to the text box; for the two price fields (4 and 5) the old text is cleared
    /// first. Esc closes the window with DialogResult false.
    /// </summary>
    private void cmbValue_KeyDown(object sender, KeyEventArgs e)
    {
      GBL.FrmMainREF.DescansoTela.Descanso = 0;
      if (e.Key == GBL.ConverteTeclas((short)bsPdv.Teclado.CodEnter.Value))
      {
        if (cmbValue.SelectedIndex == 4 || cmbValue.SelectedIndex == 5)
          txtValue.Text = "";

        txtValue.SelectAll();
        txtValue.Focus();
        GBL.TxtFrmPesquisaProdutoFocused = true;
        e.Handled = true;
        return;
      }
      if (e.Key == GBL.ConverteTeclas((short)bsPdv.Teclado.CodEsc.Value))
      {
        GBL.TxtFrmPesquisaProdutoFocused = false;
        this.DialogResult = false;
        e.Handled = true;
      }
    }

    /// <summary>
    /// Persists the search as "index,text", so index 3 and "arroz" give "3,arroz". The old file is
    /// deleted before writing, and the Loaded handler reads the index from the first character.
    /// </summary>
    private void frmPesquisaProduto_Closed(object sender, EventArgs e)
    {
      GBL.TxtFrmPesquisaProdutoFocused = false;
      String Dados = cmbValue.SelectedIndex.ToString() + "," + txtValue.Text.ToString();
      FileHelper.Delete(nomeArquivo);
      FileHelper.Write(nomeArquivo, Dados, true, System.Text.Encoding.UTF8, true);
    }

    /// <summary>
    /// Tunnelling handler, so it runs before the grid's own key handling. Tab returns to the combo,
    /// Enter resolves the product, and the configured up and down keys move one row without leaving
    /// the grid.
    /// </summary>
    private void dtGrdPesquisaProduto_PreviewKeyDown(object sender, KeyEventArgs e)
    {
      GBL.FrmMainREF.DescansoTela.Descanso = 0;
      if (e.Key.Equals(Key.Tab))
      {
        GBL.TxtFrmPesquisaProdutoFocused = false;
        cmbValue.Focus();
        dtGrdPesquisaProduto.SelectedIndex = -1;
        e.Handled = true;
      }
      else if (e.Key == GBL.ConverteTeclas((short)bsPdv.Teclado.CodEnter.Value))
      {
        if (dtGrdPesquisaProduto.Items.Count > 0 && dtGrdPesquisaProduto.SelectedItem != null)
        {
          System.Data.DataRowView ProdutoSelecionado = dtGrdPesquisaProduto.SelectedItem.ConvertTo<System.Data.DataRowView>();

          // Column 1 of the bound table is taken as IdProduto, which depends on the column order
          // ToDataTable produces from CadProdutoPesquisa.
          int idProd = ProdutoSelecionado.Row.ItemArray[1].ToString().ToInt32(); ;
          ProdutoPesquisa = (listaProdutoPesquisa.Find(x => x.IdProduto == idProd));
          if (ProdutoPesquisa.CodBarra == null)
          {
            // Fills a missing barcode with the first barcode row found for the product, principal
            // or not.
            Dados = bsPdv.dbLocal.GetDataTable("select COD_BARRA FROM CAD_PRODUTO_CODBARRA WHERE ID_PRODUTO = " + ProdutoPesquisa.IdProduto.ToString());
            if (Dados.Rows.Count > 0)
              ProdutoPesquisa.CodBarra = Dados.GetCell<string>(0);
          }

          this.DialogResult = true;
        }
        e.Handled = true;
      }
      else if (e.Key == GBL.ConverteTeclas((short)bsPdv.Teclado.CodSetaCima.Value))
      {
        // Up one row, or re-selecting row 0 when already at the top, so the key never moves focus
        // out of the grid.
        if (dtGrdPesquisaProduto.Items.Count > 0)
        {
          if (dtGrdPesquisaProduto.SelectedIndex > 0)
          {
            dtGrdPesquisaProduto.Focus();
            Keyboard.Focus(dtGrdPesquisaProduto);
            dtGrdPesquisaProduto.SelectedItem = dtGrdPesquisaProduto.Items[dtGrdPesquisaProduto.SelectedIndex - 1];
            dtGrdPesquisaProduto.ScrollIntoView(dtGrdPesquisaProduto.SelectedItem);
            dtGrdPesquisaProduto.CurrentCell = new DataGridCellInfo(dtGrdPesquisaProduto.Items[dtGrdPesquisaProduto.SelectedIndex], dtGrdPesquisaProduto.Columns[0]);
            e.Handled = true;
          }
          else // Se já estiver na primeira linha não sai do grid
          {
            dtGrdPesquisaProduto.Focus();
            Keyboard.Focus(dtGrdPesquisaProduto);
            dtGrdPesquisaProduto.SelectedItem = dtGrdPesquisaProduto.Items[0];
            dtGrdPesquisaProduto.ScrollIntoView(dtGrdPesquisaProduto.SelectedItem);
            dtGrdPesquisaProduto.CurrentCell = new DataGridCellInfo(dtGrdPesquisaProduto.Items[dtGrdPesquisaProduto.SelectedIndex], dtGrdPesquisaProduto.Columns[0]);
            e.Handled = true;
          }
        }
      }
      else if (e.Key == GBL.ConverteTeclas((short)bsPdv.Teclado.CodSetaBaixo.Value))
      {
        if (dtGrdPesquisaProduto.Items.Count > 0)
        {
          // Down one row while another row exists; on the last row the same row is re-selected.
          if (dtGrdPesquisaProduto.Items.Count > dtGrdPesquisaProduto.SelectedIndex + 1)
          {
            dtGrdPesquisaProduto.Focus();
            Keyboard.Focus(dtGrdPesquisaProduto);
            dtGrdPesquisaProduto.SelectedItem = dtGrdPesquisaProduto.Items[dtGrdPesquisaProduto.SelectedIndex + 1];
            dtGrdPesquisaProduto.ScrollIntoView(dtGrdPesquisaProduto.SelectedItem);
            dtGrdPesquisaProduto.CurrentCell = new DataGridCellInfo(dtGrdPesquisaProduto.Items[dtGrdPesquisaProduto.SelectedIndex], dtGrdPesquisaProduto.Columns[0]);
            e.Handled = true;
          }
          else // Se já estiver na último linha não sai do grid
          {
            dtGrdPesquisaProduto.Focus();
            Keyboard.Focus(dtGrdPesquisaProduto);
            dtGrdPesquisaProduto.SelectedItem = dtGrdPesquisaProduto.Items[dtGrdPesquisaProduto.SelectedIndex];
            dtGrdPesquisaProduto.ScrollIntoView(dtGrdPesquisaProduto.SelectedItem);
            dtGrdPesquisaProduto.CurrentCell = new DataGridCellInfo(dtGrdPesquisaProduto.Items[dtGrdPesquisaProduto.SelectedIndex], dtGrdPesquisaProduto.Columns[0]);
            e.Handled = true;
          }
        }
      }
    }

    /// <summary>
    /// For the barcode entry, a leading "@" is stripped from the text. For price fields, keys are
    /// filtered, and the configured Enter, Esc and Tab keys search, go back and move to the grid.
    /// </summary>
    private void txtValue_KeyDown(object sender, KeyEventArgs e)
    {
      if (cmbValue.Text.Equals("Cód.barras") && txtValue.Text != "")
      {
        if (txtValue.Text.Substring(0, 1).Contains("@"))
        {
          txtValue.Text = txtValue.Text.Remove(0, 1);
        }
      }
      GBL.FrmMainREF.DescansoTela.Descanso = 0;
      KeyConverter conv = new KeyConverter();
      if (e.Key != Key.Tab && (cmbValue.SelectedIndex == 4 || cmbValue.SelectedIndex == 5))
      {
        // Price fields accept comma, decimal, numpad digits, Return and Escape. Any other key
        // passes only if the name KeyConverter gives it starts with a digit, and Tab is never
        // filtered.
        bool teclaPermitida = e.Key == Key.OemComma || e.Key == Key.Decimal ||
                              e.Key == Key.NumPad0 || e.Key == Key.NumPad1 || e.Key == Key.NumPad2 || e.Key == Key.NumPad3 ||
                              e.Key == Key.NumPad4 || e.Key == Key.NumPad5 || e.Key == Key.NumPad6 || e.Key == Key.NumPad7 ||
                              e.Key == Key.NumPad8 || e.Key == Key.NumPad9 || e.Key == Key.Return || e.Key == Key.Escape;
        if (!teclaPermitida && Char.IsNumber((string)conv.ConvertTo(e.Key, typeof(string)), 0) == false)
        {
          e.Handled = true;
        }
      }
      // Clears the grid source, selects the text and searches.
      if (e.Key == GBL.ConverteTeclas((short)bsPdv.Teclado.CodEnter.Value))
      {
        dtGrdPesquisaProduto.ItemsSource = null;
        txtValue.SelectAll();
        Pesquisar();
        e.Handled = true;
      }
      else if (e.Key == GBL.ConverteTeclas((short)bsPdv.Teclado.CodEsc.Value))
      {
        GBL.TxtFrmPesquisaProdutoFocused = false;
        cmbValue.Focus();
        e.Handled = true;
      }
      else if (e.Key == Key.Tab)
      {
        // e.Handled stays false, so the normal Tab navigation still runs after row 0 is selected.
        if (dtGrdPesquisaProduto.Items.Count > 0)
        {
          GBL.TxtFrmPesquisaProdutoFocused = false;
          dtGrdPesquisaProduto.SelectedIndex = 0;
        }
      }
    }

    #endregion

    #region Mouse

    /// <summary>
    /// Clicking the combo drops any grid selection so the grid's Enter will not accept a stale row.
    /// </summary>
    private void cmbValue_PreviewMouseDown(object sender, MouseButtonEventArgs e)
    {
      GBL.FrmMainREF.DescansoTela.Descanso = 0;
      dtGrdPesquisaProduto.SelectedIndex = -1;
    }

    private void txtValue_PreviewMouseDown(object sender, MouseButtonEventArgs e)
    {
      GBL.TxtFrmPesquisaProdutoFocused = true;
      GBL.FrmMainREF.DescansoTela.Descanso = 0;
      dtGrdPesquisaProduto.SelectedIndex = -1;
    }

    private void dtGrdPesquisaProduto_PreviewMouseDown(object sender, MouseButtonEventArgs e)
    {
      GBL.TxtFrmPesquisaProdutoFocused = false;
      GBL.FrmMainREF.DescansoTela.Descanso = 0;
      Keyboard.Focus(dtGrdPesquisaProduto);
    }

    /// <summary>
    /// Typing while the grid has focus starts a new search. The typed character replaces the search
    /// text (only numeric ones for price fields), the caret goes to the end and focus moves to the
    /// text box. Backspace is ignored.
    /// </summary>
    private void dtGrdPesquisaProduto_PreviewTextInput(object sender, TextCompositionEventArgs e)
    {
      GBL.TxtFrmPesquisaProdutoFocused = false;
      GBL.FrmMainREF.DescansoTela.Descanso = 0;
      if (e.Text != "\b")
      {
        dtGrdPesquisaProduto.SelectedIndex = -1;
        if (cmbValue.SelectedIndex == 4 || cmbValue.SelectedIndex == 5)
        {
          if (e.Text.IsNumber())
            txtValue.Text = e.Text;

        }
        else
        {
          // Case follows Caps Lock so the text matches what the user expects to see.
          if (Keyboard.IsKeyToggled(Key.Capital))
            txtValue.Text = e.Text.ToUpper();
          else
            txtValue.Text = e.Text.ToLower();
        }
        txtValue.Focus();
        txtValue.SelectionStart = txtValue.Text.Length;
        e.Handled = true;
      }
    }

    /// <summary>
    /// Mouse movement resets GBL.FrmMainREF.DescansoTela.Descanso to 0, as every key and mouse
    /// handler here does.
    /// </summary>
    private void frmPesquisaProduto_MouseMove(object sender, MouseEventArgs e)
    {
      GBL.FrmMainREF.DescansoTela.Descanso = 0;
    }

    #endregion

    /// <summary>
    /// Every key release at window level is passed to GBL.PreviewKeyDown with a null sender before
    /// base handling.
    /// </summary>
    protected override void OnPreviewKeyUp(KeyEventArgs e)
    {
      GBL.FrmMainREF.DescansoTela.Descanso = 0;
      GBL.PreviewKeyDown(null, e);

      base.OnPreviewKeyUp(e);

    }

    /// <summary>
    /// Window-level tunnelling runs before the control handlers above, so GBL.PreviewKeyDown sees
    /// each key first and can mark it handled.
    /// </summary>
    protected override void OnPreviewKeyDown(KeyEventArgs e)
    {
      GBL.FrmMainREF.DescansoTela.Descanso = 0;
      GBL.PreviewKeyDown(null, e);
      base.OnPreviewKeyDown(e);
    }
  }
}
