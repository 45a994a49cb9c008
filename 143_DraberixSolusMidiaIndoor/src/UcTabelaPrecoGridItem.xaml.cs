/*
 * Builds one row of a price table display, either the header row or a product row, by styling and
 * filling five labels from a price table configuration when the control loads. The constructor
 * only stores the table, the row kind and the product; all real work happens in the Loaded
 * handler, so those three values must be set before the control enters the visual tree. The
 * handler picks either the header or the product settings for gradients, column separators, fonts
 * and alignment, then collects each column's text from the configured column names (header) or
 * from the product (product rows). A second pass over the columns, sorted by position, sets text,
 * width and visibility and reorders the labels inside the stack panel. Product rows also start a
 * background thread that swaps the row background shortly after load, and GetColor turns the
 * semicolon-separated colour strings of the configuration into colours.
 */
using Draberix.Class;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;


namespace Draberix.Solus.MidiaIndoor {
    /// <summary>
    /// Interaction logic for UcTabelaPrecoGridItem.xaml
    /// </summary>
    public partial class ucTabelaPrecoGridItem : UserControl {
        /// <summary>
        /// Passes straight through to the stack panel that holds the five labels, so setting it
        /// changes the row height directly and reading it returns whatever that panel currently
        /// has, including NaN if no explicit height was ever set.
        /// </summary>
        public double StkItemHeight {
            get { return stkItem.Height; }
            set { stkItem.Height = value; }
        }

        /// <summary>
        /// Configuration that drives every colour, font, alignment and column setting; when it is
        /// null the Loaded handler does nothing and the labels keep their XAML defaults.
        /// </summary>
        private cad_tabela_preco _tabela = null;
        /// <summary>
        /// Chooses between the header settings and the product settings, and for product rows
        /// between the ordinary and the promotional text colours; it is read only in the Loaded
        /// handler, so changing it later has no effect until Loaded runs again.
        /// </summary>
        public TabelaPrecoGridItemType ItemType = TabelaPrecoGridItemType.ProdutoComum;
        /// <summary>
        /// Source of the code, unit, description and prices for product rows; it is not read for
        /// header rows, but for any other row kind it must be non-null whenever the table has one
        /// of the five known column ids, or the value loop throws.
        /// </summary>
        public tabela_cad_produto produto = null;

        public ucTabelaPrecoGridItem(cad_tabela_preco tabela, TabelaPrecoGridItemType itemType, tabela_cad_produto prod) {
            InitializeComponent();
            // Styling is deferred to Loaded because the handler reads brushes from the XAML and
            // the configured table; WPF can raise Loaded again when the control is re-added to a
            // tree, and the whole handler then reruns.
            this.Loaded += new RoutedEventHandler(ucTabelaPrecoGridItem_Loaded);
            _tabela = tabela;
            ItemType = itemType;
            produto = prod;
        }

        /// <summary>
        /// Runs in one fixed order: style the labels for the row kind, collect the text per column,
        /// then place and size the labels by column position, and finally start the background
        /// thread. Every branch overwrites foreground, border, font and alignment on all five
        /// labels, so a rerun fully replaces the previous look.
        /// </summary>
        private void ucTabelaPrecoGridItem_Loaded(object sender, RoutedEventArgs e) {
            if (_tabela != null) {
                // Both casts require the XAML brushes to be LinearGradientBrush, or they throw;
                // only their StartPoint and EndPoint are reused, so the gradient direction stays
                // whatever the XAML defines while the colours come from the table.
                LinearGradientBrush gradientItem = (LinearGradientBrush)this.stkItem.Background;
                LinearGradientBrush gradientLabel = (LinearGradientBrush)this.lblCODBARRA.Foreground;

                //Define os textos de acordo com o valores vindos do produto ou da parametrização do cabeçalho
                string codbarra = "", descricao = "", precovenda = "", precopromo = "", unid = "";
                // Starts out as a thread with an empty body so the single Start call at the end is
                // valid for every row kind; for header rows this do-nothing thread is the one that
                // gets started.
                Thread trdRefreshGrid = new Thread(() => { });

                if (ItemType == TabelaPrecoGridItemType.Cabecalho) {
                    // Header colours come from the cabecalho_* fields; GetColor falls back to gray
                    // when a field is null or empty.
                    Color colorBgTop = GetColor(_tabela.cabecalho_bg_top_color);
                    Color colorBgBottom = GetColor(_tabela.cabecalho_bg_bottom_color);

                    LinearGradientBrush newGradient = new LinearGradientBrush();
                    newGradient.GradientStops.Add(new GradientStop(colorBgTop, 0.0));
                    // The bottom colour is reached at 0.87 of the axis and stays flat for the
                    // remaining 13 percent, so the lower edge of the row is a solid band.
                    newGradient.GradientStops.Add(new GradientStop(colorBgBottom, 0.87));
                    newGradient.StartPoint = gradientItem.StartPoint;
                    newGradient.EndPoint = gradientItem.EndPoint;


                    stkItem.Background = newGradient;

                    Color colorFTop = GetColor(_tabela.cabecalho_texto_top_color);
                    Color colorFBottom = GetColor(_tabela.cabecalho_texto_bottom_color);

                    // One brush instance is shared by all five labels, so the header text uses the
                    // same gradient in every column.
                    LinearGradientBrush newGradientLabel = new LinearGradientBrush();
                    newGradientLabel.GradientStops.Add(new GradientStop(colorFTop, 0.0));
                    newGradientLabel.GradientStops.Add(new GradientStop(colorFBottom, 1.0));
                    newGradientLabel.StartPoint = gradientLabel.StartPoint;
                    newGradientLabel.EndPoint = gradientLabel.EndPoint;


                    lblCODBARRA.Foreground = newGradientLabel;
                    lblDESCRICAO.Foreground = newGradientLabel;
                    lblPRECO.Foreground = newGradientLabel;
                    lblPRECOPROMO.Foreground = newGradientLabel;
                    lblUNIDADE.Foreground = newGradientLabel;


                    //Bordas

                    if (_tabela.cabecalho_mostrar_separador_coluna) {
                        // Separators are drawn as a two-unit right border on each label, so with
                        // the flag on every column, including the last visible one, ends in a
                        // vertical line; with it off the thickness is reset to zero and the border
                        // brush is left as it was.
                        Color colorBdTop = GetColor(_tabela.cabecalho_separador_top_color);
                        Color colorBdBottom = GetColor(_tabela.cabecalho_separador_bottom_color);

                        LinearGradientBrush newBorder = new LinearGradientBrush();
                        newBorder.GradientStops.Add(new GradientStop(colorBdTop, 0.0));
                        newBorder.GradientStops.Add(new GradientStop(colorBdBottom, 1.0));
                        newBorder.StartPoint = gradientItem.StartPoint;
                        newBorder.EndPoint = gradientItem.EndPoint;

                        lblCODBARRA.BorderBrush = newBorder;
                        lblDESCRICAO.BorderBrush = newBorder;
                        lblPRECO.BorderBrush = newBorder;
                        lblPRECOPROMO.BorderBrush = newBorder;
                        lblUNIDADE.BorderBrush = newBorder;

                        lblCODBARRA.BorderThickness = new Thickness(0, 0, 2, 0);
                        lblDESCRICAO.BorderThickness = new Thickness(0, 0, 2, 0);
                        lblPRECO.BorderThickness = new Thickness(0, 0, 2, 0);
                        lblPRECOPROMO.BorderThickness = new Thickness(0, 0, 2, 0);
                        lblUNIDADE.BorderThickness = new Thickness(0, 0, 2, 0);
                    } else {
                        lblCODBARRA.BorderThickness = new Thickness(0, 0, 0, 0);
                        lblDESCRICAO.BorderThickness = new Thickness(0, 0, 0, 0);
                        lblPRECO.BorderThickness = new Thickness(0, 0, 0, 0);
                        lblPRECOPROMO.BorderThickness = new Thickness(0, 0, 0, 0);
                        lblUNIDADE.BorderThickness = new Thickness(0, 0, 0, 0);
                    }



                    //Fonte e formatação
                    lblCODBARRA.FontFamily = new FontFamily(_tabela.cabecalho_texto_fonte_familia);
                    lblDESCRICAO.FontFamily = new FontFamily(_tabela.cabecalho_texto_fonte_familia);
                    lblPRECO.FontFamily = new FontFamily(_tabela.cabecalho_texto_fonte_familia);
                    lblPRECOPROMO.FontFamily = new FontFamily(_tabela.cabecalho_texto_fonte_familia);
                    lblUNIDADE.FontFamily = new FontFamily(_tabela.cabecalho_texto_fonte_familia);

                    lblCODBARRA.FontSize = _tabela.cabecalho_texto_fonte_tamanho;
                    lblDESCRICAO.FontSize = _tabela.cabecalho_texto_fonte_tamanho;
                    lblPRECO.FontSize = _tabela.cabecalho_texto_fonte_tamanho;
                    lblPRECOPROMO.FontSize = _tabela.cabecalho_texto_fonte_tamanho;
                    lblUNIDADE.FontSize = _tabela.cabecalho_texto_fonte_tamanho;

                    // Bold and italic are plain on/off switches, so only Bold or Normal and Italic
                    // or Normal are ever applied.
                    lblCODBARRA.FontWeight = (_tabela.cabecalho_texto_fonte_negrito ? FontWeights.Bold : FontWeights.Normal);
                    lblDESCRICAO.FontWeight = (_tabela.cabecalho_texto_fonte_negrito ? FontWeights.Bold : FontWeights.Normal);
                    lblPRECO.FontWeight = (_tabela.cabecalho_texto_fonte_negrito ? FontWeights.Bold : FontWeights.Normal);
                    lblPRECOPROMO.FontWeight = (_tabela.cabecalho_texto_fonte_negrito ? FontWeights.Bold : FontWeights.Normal);
                    lblUNIDADE.FontWeight = (_tabela.cabecalho_texto_fonte_negrito ? FontWeights.Bold : FontWeights.Normal);

                    lblCODBARRA.FontStyle = (_tabela.cabecalho_texto_fonte_italico ? FontStyles.Italic : FontStyles.Normal);
                    lblDESCRICAO.FontStyle = (_tabela.cabecalho_texto_fonte_italico ? FontStyles.Italic : FontStyles.Normal);
                    lblPRECO.FontStyle = (_tabela.cabecalho_texto_fonte_italico ? FontStyles.Italic : FontStyles.Normal);
                    lblPRECOPROMO.FontStyle = (_tabela.cabecalho_texto_fonte_italico ? FontStyles.Italic : FontStyles.Normal);
                    lblUNIDADE.FontStyle = (_tabela.cabecalho_texto_fonte_italico ? FontStyles.Italic : FontStyles.Normal);


                    //Layout
                    HorizontalAlignment haAlignment = (HorizontalAlignment)Enum.Parse(typeof(HorizontalAlignment), _tabela.cabecalho_layout_alinhamento_horizontal, true);
                    lblCODBARRA.HorizontalContentAlignment = haAlignment;
                    lblDESCRICAO.HorizontalContentAlignment = haAlignment;
                    lblPRECO.HorizontalContentAlignment = haAlignment;
                    lblPRECOPROMO.HorizontalContentAlignment = haAlignment;
                    lblUNIDADE.HorizontalContentAlignment = haAlignment;

                    VerticalAlignment vAlignment = (VerticalAlignment)Enum.Parse(typeof(VerticalAlignment), _tabela.cabecalho_layout_alinhamento_vertical, true);
                    lblCODBARRA.VerticalContentAlignment = vAlignment;
                    lblDESCRICAO.VerticalContentAlignment = vAlignment;
                    lblPRECO.VerticalContentAlignment = vAlignment;
                    lblPRECOPROMO.VerticalContentAlignment = vAlignment;
                    lblUNIDADE.VerticalContentAlignment = vAlignment;


                    // For the header row each label shows the column's display name; ids outside
                    // the five known ones are ignored, and if an id appears twice the later
                    // entry's name wins.
                    foreach (cad_tabela_preco_coluna col in _tabela.cad_tabela_preco_coluna) {
                        switch (col.id_coluna) {
                            case "codbarra":
                                codbarra = col.coluna_nome;
                                break;
                            case "unidade":
                                unid = col.coluna_nome;
                                break;
                            case "descricao":
                                descricao = col.coluna_nome;
                                break;
                            case "preco":
                                precovenda = col.coluna_nome;
                                break;
                            case "precopromo":
                                precopromo = col.coluna_nome;
                                break;
                        }
                    }
                } else {
                    // Product rows build two gradients from the same two colours: the normal one
                    // and a reversed one with the stops swapped and the bottom colour at 0.0 and
                    // the top colour at 1.0.
                    Color colorBgTop = GetColor(_tabela.produto_bg_top_color);
                    Color colorBgBottom = GetColor(_tabela.produto_bg_bottom_color);

                    LinearGradientBrush newGradient = new LinearGradientBrush();
                    newGradient.GradientStops.Add(new GradientStop(colorBgTop, 0.0));
                    newGradient.GradientStops.Add(new GradientStop(colorBgBottom, 0.87));
                    newGradient.StartPoint = gradientItem.StartPoint;
                    newGradient.EndPoint = gradientItem.EndPoint;

                    LinearGradientBrush newGradientPrev = new LinearGradientBrush();
                    newGradientPrev.GradientStops.Add(new GradientStop(colorBgBottom, 0.0));
                    newGradientPrev.GradientStops.Add(new GradientStop(colorBgTop, 1.0));
                    newGradientPrev.StartPoint = gradientItem.StartPoint;
                    newGradientPrev.EndPoint = gradientItem.EndPoint;

                    // The reversed gradient is shown first; the thread below replaces it with the
                    // normal gradient about 100 ms after the thread starts, so the row visibly
                    // flips its shading once after loading.
                    stkItem.Background = newGradientPrev;

                    // The background thread may not touch the stack panel itself, so it sleeps and
                    // then marshals the assignment onto the control's UI thread through
                    // Dispatcher.Invoke, which blocks the worker until the UI thread has run it.
                    trdRefreshGrid = new Thread(() => {
                        Thread.Sleep(100);
                        stkItem.Dispatcher.Invoke(
                            new Action(() => {
                                this.stkItem.Background = newGradient;
                            }));
                    });
                    // Lowest priority only affects scheduling of the sleeping worker, not the UI
                    // work it posts; the thread is a foreground thread by default.
                    trdRefreshGrid.Priority = ThreadPriority.Lowest;

                    
                    // ProdutoComum takes the ordinary text colours; every other non-header kind,
                    // including ProdutoEmPromocao, takes the promotional text colours.
                    if (ItemType == TabelaPrecoGridItemType.ProdutoComum) {
                        Color colorFTop = GetColor(_tabela.produto_comum_texto_top_color);
                        Color colorFBottom = GetColor(_tabela.produto_comum_texto_bottom_color);

                        LinearGradientBrush newGradientLabel = new LinearGradientBrush();
                        newGradientLabel.GradientStops.Add(new GradientStop(colorFTop, 0.0));
                        newGradientLabel.GradientStops.Add(new GradientStop(colorFBottom, 1.0));
                        newGradientLabel.StartPoint = gradientLabel.StartPoint;
                        newGradientLabel.EndPoint = gradientLabel.EndPoint;


                        lblCODBARRA.Foreground = newGradientLabel;
                        lblDESCRICAO.Foreground = newGradientLabel;
                        lblPRECO.Foreground = newGradientLabel;
                        lblPRECOPROMO.Foreground = newGradientLabel;
                        lblUNIDADE.Foreground = newGradientLabel;
                    } else {
                        Color colorFTop = GetColor(_tabela.produto_promo_texto_top_color);
                        Color colorFBottom = GetColor(_tabela.produto_promo_texto_bottom_color);

                        LinearGradientBrush newGradientLabel = new LinearGradientBrush();
                        newGradientLabel.GradientStops.Add(new GradientStop(colorFTop, 0.0));
                        newGradientLabel.GradientStops.Add(new GradientStop(colorFBottom, 1.0));
                        newGradientLabel.StartPoint = gradientLabel.StartPoint;
                        newGradientLabel.EndPoint = gradientLabel.EndPoint;

                        lblCODBARRA.Foreground = newGradientLabel;
                        lblDESCRICAO.Foreground = newGradientLabel;
                        lblPRECO.Foreground = newGradientLabel;
                        lblPRECOPROMO.Foreground = newGradientLabel;
                        lblUNIDADE.Foreground = newGradientLabel;
                    }



                    // Same separator rule as the header, but driven by the product flag and
                    // colours, so header and product rows can differ in whether columns are
                    // divided.
                    if (_tabela.produto_mostrar_separador_coluna) {
                        Color colorBdTop = GetColor(_tabela.produto_separador_top_color);
                        Color colorBdBottom = GetColor(_tabela.produto_separador_bottom_color);

                        LinearGradientBrush newBorder = new LinearGradientBrush();
                        newBorder.GradientStops.Add(new GradientStop(colorBdTop, 0.0));
                        newBorder.GradientStops.Add(new GradientStop(colorBdBottom, 1.0));
                        newBorder.StartPoint = gradientItem.StartPoint;
                        newBorder.EndPoint = gradientItem.EndPoint;

                        lblCODBARRA.BorderBrush = newBorder;
                        lblDESCRICAO.BorderBrush = newBorder;
                        lblPRECO.BorderBrush = newBorder;
                        lblPRECOPROMO.BorderBrush = newBorder;
                        lblUNIDADE.BorderBrush = newBorder;

                        lblCODBARRA.BorderThickness = new Thickness(0, 0, 2, 0);
                        lblDESCRICAO.BorderThickness = new Thickness(0, 0, 2, 0);
                        lblPRECO.BorderThickness = new Thickness(0, 0, 2, 0);
                        lblPRECOPROMO.BorderThickness = new Thickness(0, 0, 2, 0);
                        lblUNIDADE.BorderThickness = new Thickness(0, 0, 2, 0);
                    } else {
                        lblCODBARRA.BorderThickness = new Thickness(0, 0, 0, 0);
                        lblDESCRICAO.BorderThickness = new Thickness(0, 0, 0, 0);
                        lblPRECO.BorderThickness = new Thickness(0, 0, 0, 0);
                        lblPRECOPROMO.BorderThickness = new Thickness(0, 0, 0, 0);
                        lblUNIDADE.BorderThickness = new Thickness(0, 0, 0, 0);
                    }


                    //Fonte e formatação
                    lblCODBARRA.FontFamily = new FontFamily(_tabela.produto_texto_fonte_familia);
                    lblDESCRICAO.FontFamily = new FontFamily(_tabela.produto_texto_fonte_familia);
                    lblPRECO.FontFamily = new FontFamily(_tabela.produto_texto_fonte_familia);
                    lblPRECOPROMO.FontFamily = new FontFamily(_tabela.produto_texto_fonte_familia);
                    lblUNIDADE.FontFamily = new FontFamily(_tabela.produto_texto_fonte_familia);

                    lblCODBARRA.FontSize = _tabela.produto_texto_fonte_tamanho;
                    lblDESCRICAO.FontSize = _tabela.produto_texto_fonte_tamanho;
                    lblPRECO.FontSize = _tabela.produto_texto_fonte_tamanho;
                    lblPRECOPROMO.FontSize = _tabela.produto_texto_fonte_tamanho;
                    lblUNIDADE.FontSize = _tabela.produto_texto_fonte_tamanho;

                    lblCODBARRA.FontWeight = (_tabela.produto_texto_fonte_negrito ? FontWeights.Bold : FontWeights.Normal);
                    lblDESCRICAO.FontWeight = (_tabela.produto_texto_fonte_negrito ? FontWeights.Bold : FontWeights.Normal);
                    lblPRECO.FontWeight = (_tabela.produto_texto_fonte_negrito ? FontWeights.Bold : FontWeights.Normal);
                    lblPRECOPROMO.FontWeight = (_tabela.produto_texto_fonte_negrito ? FontWeights.Bold : FontWeights.Normal);
                    lblUNIDADE.FontWeight = (_tabela.produto_texto_fonte_negrito ? FontWeights.Bold : FontWeights.Normal);

                    lblCODBARRA.FontStyle = (_tabela.produto_texto_fonte_italico ? FontStyles.Italic : FontStyles.Normal);
                    lblDESCRICAO.FontStyle = (_tabela.produto_texto_fonte_italico ? FontStyles.Italic : FontStyles.Normal);
                    lblPRECO.FontStyle = (_tabela.produto_texto_fonte_italico ? FontStyles.Italic : FontStyles.Normal);
                    lblPRECOPROMO.FontStyle = (_tabela.produto_texto_fonte_italico ? FontStyles.Italic : FontStyles.Normal);
                    lblUNIDADE.FontStyle = (_tabela.produto_texto_fonte_italico ? FontStyles.Italic : FontStyles.Normal);


                    //Layout
                    HorizontalAlignment haAlignment = (HorizontalAlignment)Enum.Parse(typeof(HorizontalAlignment), _tabela.produto_layout_alinhamento_horizontal, true);
                    lblCODBARRA.HorizontalContentAlignment = haAlignment;
                    lblDESCRICAO.HorizontalContentAlignment = haAlignment;
                    lblPRECO.HorizontalContentAlignment = HorizontalAlignment.Right;
                    lblPRECOPROMO.HorizontalContentAlignment = HorizontalAlignment.Right;
                    lblUNIDADE.HorizontalContentAlignment = haAlignment;

                    VerticalAlignment vAlignment = (VerticalAlignment)Enum.Parse(typeof(VerticalAlignment), _tabela.produto_layout_alinhamento_vertical, true);
                    lblCODBARRA.VerticalContentAlignment = vAlignment;
                    lblDESCRICAO.VerticalContentAlignment = vAlignment;
                    lblPRECO.VerticalContentAlignment = vAlignment;
                    lblPRECOPROMO.VerticalContentAlignment = vAlignment;
                    lblUNIDADE.VerticalContentAlignment = vAlignment;

                    //Define os valores do produto
                    foreach (cad_tabela_preco_coluna col in _tabela.cad_tabela_preco_coluna) {
                        switch (col.id_coluna) {
                            case "codbarra":
                                codbarra = produto.codbarra;
                                break;
                            case "unidade":
                                unid = produto.unidade;
                                break;
                            case "descricao":
                                descricao = produto.descricao;
                                break;
                            case "preco":
                                // The sale price goes through ConvertValue.ToDecimal and is kept
                                // as a string here, to be parsed again and formatted in the
                                // placement loop below.
                                precovenda = ConvertValue.ToDecimal(produto.preco_venda).ToString();
                                break;
                            case "precopromo":
                                // The promotional price is filled only for ProdutoEmPromocao rows;
                                // ordinary product rows get an empty string, which the placement
                                // loop shows as a blank cell.
                                precopromo = (ItemType == TabelaPrecoGridItemType.ProdutoEmPromocao ? ConvertValue.ToDecimal(produto.preco_promo).ToString() : "");
                                break;
                        }
                    }
                }



                //Ordena as colunas de acordo com as padrões
                var labelOrder = from co in _tabela.cad_tabela_preco_coluna
                                 orderby co.coluna_posicao
                                 select co;

                // Example: with descricao at position 1 and codbarra at position 2, descricao is
                // moved to the end first and codbarra after it, so codbarra ends up to its right.
                // Labels whose id has no column keep their XAML place ahead of the moved ones, and
                // a duplicated id is moved twice and ends with the later entry's width, visibility
                // and position.
                foreach (cad_tabela_preco_coluna col in labelOrder) {
                    switch (col.id_coluna) {
                        case "codbarra":
                            lblCODBARRA.Content = codbarra;
                            lblCODBARRA.Width = col.coluna_comprimento;
                            // A hidden column is collapsed, not just made invisible, so it takes
                            // no width and the following columns close the gap.
                            lblCODBARRA.Visibility = (col.coluna_exibe ? System.Windows.Visibility.Visible : System.Windows.Visibility.Collapsed);
                            // Removing before adding keeps each label in the panel exactly once;
                            // adding a child that is already present would throw, and this also
                            // lets a rerun of the handler reorder the existing labels.
                            stkItem.Children.Remove(lblCODBARRA);
                            stkItem.Children.Add(lblCODBARRA);
                            break;
                        case "unidade":
                            lblUNIDADE.Content = unid;
                            lblUNIDADE.Width = col.coluna_comprimento;
                            lblUNIDADE.Visibility = (col.coluna_exibe ? System.Windows.Visibility.Visible : System.Windows.Visibility.Collapsed);
                            stkItem.Children.Remove(lblUNIDADE);
                            stkItem.Children.Add(lblUNIDADE);
                            break;
                        case "descricao":
                            lblDESCRICAO.Content = descricao;
                            lblDESCRICAO.Width = col.coluna_comprimento;
                            lblDESCRICAO.Visibility = (col.coluna_exibe ? System.Windows.Visibility.Visible : System.Windows.Visibility.Collapsed);
                            stkItem.Children.Remove(lblDESCRICAO);
                            stkItem.Children.Add(lblDESCRICAO);
                            break;
                        case "preco":
                            // Header rows show the column name unchanged; product rows parse the
                            // price string and format it with "#,##0.00" in the current culture,
                            // so 1234.5 shows as "1,234.50" under en-US, and an empty string stays
                            // blank.
                            lblPRECO.Content = ItemType == TabelaPrecoGridItemType.Cabecalho ? precovenda : (string.IsNullOrEmpty(precovenda) ? "" : ConvertValue.ToDecimal(precovenda).ToString("#,##0.00"));
                            lblPRECO.Width = col.coluna_comprimento;
                            lblPRECO.Visibility = (col.coluna_exibe ? System.Windows.Visibility.Visible : System.Windows.Visibility.Collapsed);
                            stkItem.Children.Remove(lblPRECO);
                            stkItem.Children.Add(lblPRECO);
                            break;
                        case "precopromo":
                            // Same rule as the sale price; for ordinary product rows the value is
                            // empty, so the cell is blank but still takes its configured width if
                            // it is shown.
                            lblPRECOPROMO.Content =ItemType == TabelaPrecoGridItemType.Cabecalho ? precopromo : (string.IsNullOrEmpty(precopromo) ? "" : ConvertValue.ToDecimal(precopromo).ToString("#,##0.00"));
                            lblPRECOPROMO.Width = col.coluna_comprimento;
                            lblPRECOPROMO.Visibility = (col.coluna_exibe ? System.Windows.Visibility.Visible : System.Windows.Visibility.Collapsed);
                            stkItem.Children.Remove(lblPRECOPROMO);
                            stkItem.Children.Add(lblPRECOPROMO);
                            break;
                    }                    
                }

                //Inicia thread para troca gradiente no background
                trdRefreshGrid.Start();
            }
        }

        /// <summary>
        /// Expects "r;g;b" with each part read through ConvertValue.ToInt and then converted to a
        /// byte, for example "255;128;0" gives Color.FromRgb(255, 128, 0) with full opacity. Null
        /// or empty input returns gray.
        /// </summary>
        private Color GetColor(string rgb) {
            Color color = Colors.Gray;

            string[] cor = new string[] { };

            if (!string.IsNullOrEmpty(rgb)) {
                // Fewer than three parts makes the index access throw, extra parts are ignored,
                // and a part outside 0 to 255 makes Convert.ToByte throw an OverflowException.
                cor = rgb.Split(';');
                color = Color.FromRgb(Convert.ToByte(ConvertValue.ToInt(cor[0])),
                                      Convert.ToByte(ConvertValue.ToInt(cor[1])),
                                      Convert.ToByte(ConvertValue.ToInt(cor[2])));
            }

            return color;
        }
    }
}
