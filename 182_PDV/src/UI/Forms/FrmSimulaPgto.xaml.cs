/*
 * Lets the operator type an amount and see how one payment form would split it into payment
 * conditions, then pick one condition for the sale. The caller sets CadFormaPgto, VlrSubTotal and
 * the flags, then calls Load, which seeds the display with the subtotal and runs the first
 * simulation. Each keystroke on the display re-reads the typed amount, asks BsLancFinanceiro for
 * the conditions, stores them in Condicoes and rebinds the grid. Enter checks the amount against
 * the sale's remaining value and a fixed limit, stores the chosen condition in CondPgto and closes
 * with DialogResult true. Grid rows are looked up in Condicoes by SelectedIndex, so both must keep
 * the same order.
 */
#pragma warning disable 1591

namespace PDV.UI.Forms {
    using System;
    using System.CodeDom.Compiler;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Data;
    using System.Linq;
    using System.Windows;
    using System.Windows.Automation;
    using System.Windows.Controls;
    using System.Windows.Controls.Primitives;
    using System.Windows.Documents;
    using System.Windows.Ink;
    using System.Windows.Input;
    using System.Windows.Media;
    using System.Windows.Media.Animation;
    using Draberix.Framework.Core;
    using Draberix.Framework.Windows;
    using Draberix.Solus.GB;
    using Draberix.Solus.GF;
    using PDV.BL;
    using PDV.DL;
    using PDV.DL.Tabelas;
    using PDV.UI.Helpers;
    using PDV.UI.Information;

    /// <summary>
    /// Interaction logic for FrmSimulaPgto.xaml
    /// </summary>
    public partial class FrmSimulaPgto : Window {
        /// <summary>
        /// Holds the GBL.TelaOwner that was current before Load replaced it. The closing handler
        /// passes it to GBL.ClosingTela.
        /// </summary>
        public Window TelaOwnerFocus = null;
        /// <summary>
        /// Must be set before Load. Its descricao, id_forma_pgto and vlr_taxa_pgto feed the caption
        /// and every simulation.
        /// </summary>
        public cad_forma_pgto CadFormaPgto { get; set; }
        /// <summary>
        /// Result of the dialog, set only when Enter confirms a valid amount. List.Find yields null
        /// if no condition has the row's id.
        /// </summary>
        public MdCondicaoPgto CondPgto { get; set; }
        /// <summary>
        /// Amount written into the display by Load, so it becomes the first simulated gross value.
        /// </summary>
        public decimal VlrSubTotal { get; set; }
        /// <summary>
        /// Used by PreencherGrid to order conditions by their Descricao.
        /// </summary>
        private LetterBeforeNumberComparer LetraAntesNumero = new LetterBeforeNumberComparer();

        /// <summary>
        /// Built in the constructor over the local database and error handler. It performs the
        /// actual condition calculation.
        /// </summary>
        private BsLancFinanceiro bsLancFinanceiro;

        /// <summary>
        /// Latest simulated conditions, replaced on each simulation. Its order is the grid's row
        /// order after PreencherGrid sorts it.
        /// </summary>
        private List<MdCondicaoPgto> Condicoes { get; set; }

        /// <summary>
        /// Copied into bsLancFinanceiro before each simulation. When true, the payment form's tax
        /// rate is copied too.
        /// </summary>
        public bool VendaSemCondicao { get; set; }

        /// <summary>
        /// Read by SetTransparentBackground and by Enter on the display, which reveals the hidden
        /// grid in this mode.
        /// </summary>
        public bool TelaTransparente { get; set; }

        /// <summary>
        /// Applies the transparent layout only when TelaTransparente is set. Otherwise it just
        /// leaves AllowsTransparency false.
        /// </summary>
        public void SetTransparentBackground() {
            this.AllowsTransparency = false;

            if (this.TelaTransparente) {
                // WPF allows AllowsTransparency = true only with WindowStyle.None, so the style
                // must change first.
                this.WindowStyle = WindowStyle.None;
                this.ucLogoDraberix.Visibility = Visibility.Hidden;
                this.AllowsTransparency = true;
                // Zero-opacity background, so only the controls left visible are drawn.
                this.Background = new SolidColorBrush(Color.FromRgb(0, 0, 0)) { Opacity = 0 };

                // The grid starts collapsed here. Pressing Enter on the display makes it visible
                // again once there are rows.
                this.gridCondicoes.Visibility = Visibility.Collapsed;
                this.txbCliente.Visibility = Visibility.Collapsed;
                this.txbNomeCliente.Visibility = Visibility.Collapsed;
                this.txbNomeVendedor.Visibility = Visibility.Collapsed;
                this.txbVendedor.Visibility = Visibility.Collapsed;
                this.ucBarraInfo.Visibility = Visibility.Collapsed;
            }

        }

        /// <summary>
        /// InitializeComponent must run before any named control is touched. Inicia then clears the
        /// display and sets its top caption.
        /// </summary>
        public FrmSimulaPgto() {
            InitializeComponent();

            txtTitulo.Text = "";
            Inicia();

            //inicializa o business logic das condições do pagamento
            bsLancFinanceiro = new BsLancFinanceiro(bsPdv.dbLocal, bsPdv.TrataErro, -1, -1);

            //inicializa as configurações no display
            this.ucDisplay.DInputMode = Helpers.Enumerates.DisplayInputMode.Number;
            // The numeric input uses two decimal places, decimal numbers and the ToEven rounding
            // rule, and is capped at 15 characters.
            this.Configura(2, Draberix.Framework.Windows.Enumerates.NumberType.Decimal, RoundingRule.ToEven);

            // Empty defaults make SetaVendedor_UI and SetaCliente_UI hide their labels when the
            // sale has no seller or customer.
            string CliPdv = "";
            string VendPdv = "";
            if (bsPdv.VendaPdv.Vendedor != null) {
                VendPdv = bsPdv.VendaPdv.Vendedor.Nome;
            }

            if (bsPdv.VendaPdv.cadClienteVenda != null) {
                CliPdv = bsPdv.VendaPdv.cadClienteVenda.Nome;
            }

            // When exibeFormasPedido is set, typing is disabled and the choice is made in the grid
            // alone.
            if (GBL.FrmPagamentoREF.exibeFormasPedido) {
                ucDisplay.txtNumberInput.IsEnabled = false;
            }
            this.SetaVendedor_UI(VendPdv);
            this.SetaCliente_UI(CliPdv);
        }

        /// <summary>
        /// Applies decimal places, number type and rounding to the display's input box. Its maximum
        /// length is fixed at 15.
        /// </summary>
        public void Configura(int qtdCasaDecimal, Draberix.Framework.Windows.Enumerates.NumberType nType, RoundingRule rule) {
            this.ucDisplay.txtNumberInput.DecimalPlaces = qtdCasaDecimal;
            this.ucDisplay.txtNumberInput.NumberType = nType;
            this.ucDisplay.txtNumberInput.RoundingRule = rule;
            this.ucDisplay.MaxLength = 15;
        }

        /// <summary>
        /// Hidden, unlike Collapsed, keeps the labels' layout space, so the window does not reflow
        /// when there is no customer.
        /// </summary>
        public void SetaCliente_UI(string nome) {
            var validNome = !string.IsNullOrEmpty(nome);
            if (!validNome) {
                this.txbCliente.Visibility = Visibility.Hidden;
                this.txbNomeCliente.Visibility = Visibility.Hidden;
            } else {
                this.txbCliente.Visibility = Visibility.Visible;
                this.txbNomeCliente.Visibility = Visibility.Visible;
            }
            // Names shorter than 25 characters show as is. Longer ones are cut to 22 plus "...",
            // so a 30-character name shows as 25.
            this.txbNomeCliente.Text = nome.IsNotNullOrEmpty() ? nome.Length < 25 ? nome : nome.Truncate(22) + "..." : "";
            GBL.Repaint(this);
        }

        public void SetaVendedor_UI(string nome) {
            // Same 25/22 truncation as the customer name. One Visibility value drives both seller
            // labels.
            this.txbNomeVendedor.Text = nome.IsNotNullOrEmpty() ? nome.Length < 25 ? nome : nome.Truncate(22) + "..." : "";

            Visibility show = !string.IsNullOrEmpty(nome) ? Visibility.Visible : Visibility.Hidden;
            this.txbVendedor.Visibility = show;
            this.txbNomeVendedor.Visibility = show;
            GBL.Repaint(this);
        }


        /// <summary>
        /// The four display setters each write one area. Only the bottom-left goes through
        /// DisplayInput; the others set text blocks directly.
        /// </summary>
        private void SetaDisplayBL_UI(string texto) {
            this.ucDisplay.DisplayInput = texto;
        }

        private void SetaDisplayBR_UI(string texto) {
            this.ucDisplay.txtDisplayBottomRight.Text = texto;
        }

        private void SetaDisplayTL_UI(string texto) {
            this.ucDisplay.txtDisplayTop.Text = texto;
        }

        private void SetaDisplayTR_UI(string texto) {
            this.ucDisplay.txtDisplayTopRight.Text = texto;
        }

        /// <summary>
        /// Clears all four display areas by passing null to each setter.
        /// </summary>
        private void Iniciar_UI() {
            this.SetaDisplayTL_UI(null);
            this.SetaDisplayTR_UI(null);
            this.SetaDisplayBL_UI(null);
            this.SetaDisplayBR_UI(null);
        }

        /// <summary>
        /// Unbinds first, sorts Condicoes in place and binds a new DataTable view. Because the sort
        /// is in place, grid row i and Condicoes[i] describe the same condition.
        /// </summary>
        public void PreencherGrid() {
            this.dtGrdCondPgto.ItemsSource = null;
            if (Condicoes != null) {

                Condicoes.Sort((a, b) => {

                    return LetraAntesNumero.Compare(a.Descricao, b.Descricao);
                });

            }

            DataTable dt = Condicoes.ToDataTable();


            this.dtGrdCondPgto.ItemsSource = dt.DefaultView;
        }

        /// <summary>
        /// Any exception from the display reset is swallowed, so the constructor always continues.
        /// </summary>
        public void Inicia() {
            try {
                ucDisplay.LimparCampos();
                ucDisplay.DisplayTop = "Valor a Pagar (R$):";
            } catch { }
        }

        /// <summary>
        /// Called from Load after the display holds VlrSubTotal, so the first simulation uses the
        /// subtotal. The title shows a description only when exactly one condition came back.
        /// </summary>
        private void CarregarValoresIniciais() {
            this.txtSimulacao.Text = CadFormaPgto.descricao;
            //preencher o grid com as condições de pagamento que o cliente poderá escolher
            //para finalizar o pagamento
            simularPgto();
            if (Condicoes != null) this.txtTitulo.Text = Condicoes.Count == 1 ? Condicoes[0].Descricao : "";

            // Selecting the whole input lets the first digit typed replace the seeded subtotal.
            this.ucDisplay.txtNumberInput.SelectAll();
            this.ucDisplay.Focus();

            // In order-forms mode, focus moves to the first grid row and typing is disabled.
            if (GBL.FrmPagamentoREF.exibeFormasPedido) {
                this.dtGrdCondPgto.Focus();
                this.dtGrdCondPgto.SelectedIndex = 0;
                ucDisplay.txtNumberInput.IsEnabled = false;
            }
        }

        #region CALCULOS

        /// <summary>
        /// On any exception it logs and returns an empty list, so the grid shows no rows instead of
        /// failing. TaxaFormaCond is assigned only when VendaSemCondicao is true.
        /// </summary>
        private List<MdCondicaoPgto> simularCondicoes(int codForma, decimal vlrBruto) {
            try {
                bsLancFinanceiro.VendaSemCond = this.VendaSemCondicao;
                if (this.VendaSemCondicao)
                    bsLancFinanceiro.TaxaFormaCond = this.CadFormaPgto.vlr_taxa_pgto;

                var list = bsLancFinanceiro.preencherCondicoes(bsPdv.ObjSimulacaoPgto, codForma, vlrBruto, false);
                return list;
            } catch (Exception ex) {
                FNC.GravaLogInfo("Falha ao calcular o valor líquido das condições de pagamento!" + ex);
                return new List<MdCondicaoPgto>();
            }
        }

        /// <summary>
        /// An empty input counts as zero. This runs on every key event of the display, so the grid
        /// is rebuilt and its selection reset as the operator types.
        /// </summary>
        private void simularPgto() {
            try {


                decimal vlrBruto = string.IsNullOrEmpty(this.ucDisplay.txtNumberInput.Text) ? decimal.Zero : this.ucDisplay.txtNumberInput.Text.ToDecimal();

                //simular as condições com a formade pagamento f
                Condicoes = this.simularCondicoes(CadFormaPgto.id_forma_pgto, vlrBruto);

                PreencherGrid();
            } catch (Exception ex) {
                FNC.GravaLogInfo("Erro ao simular o pagamento." + ex);
            }
        }

        #endregion

        #region VALIDACOES



        /// <summary>
        /// Checks run in this order and stop at the first failure. For example, with 100.00
        /// remaining, 150 fails the first check and 0 fails the second. Each failure shows a
        /// message and returns false. Any exception is logged and also returns false.
        /// </summary>
        private bool validarVlrBruto(decimal vlrBruto) {
            try {
                List<string> lms = new List<string>();
                // Ceiling of 999999.99 for the selected condition's net value, or for the gross
                // value when there are no conditions.
                decimal vlrLimite = new decimal(999999.99);

                //validar com o valor total da venda
                if (vlrBruto > bsPdv.VendaPdv.Valores.Restante) {
                    // With the reduced keyboard, the message is also written to its display.
                    if (bsPdv.Pdv.UsaTecladoReduzido) {
                        bsPdv.TECBLO.LimpaDisplay();
                        string vlrRest = bsPdv.VendaPdv.Valores.Restante.ToDecimalFormat();
                        // The GT55TEC layout puts the remaining amount at the start of line two.
                        // Other models append it to line one.
                        if (bsPdv.TECBLO.It_teclado is Draberix.Automacao.Teclado.Gertec.GT55TEC) {

                            bsPdv.TECBLO.ExibirTexto(FNC.ReduzTexto("O VLR DEVE SER MENOR OU IGUAL A", true), 1);
                            bsPdv.TECBLO.ExibirTexto(vlrRest + FNC.ReduzTexto(" FAVOR DETERMINAR OUTRO VALOR", true), 2);

                        } else {

                            bsPdv.TECBLO.ExibirTexto(FNC.ReduzTexto("O VLR DEVE SER MENOR OU IGUAL A ", true) + vlrRest, 1);
                            bsPdv.TECBLO.ExibirTexto(FNC.ReduzTexto("FAVOR DETERMINAR OUTRO VALOR", true), 2);
                        }
                    }
                    string ms1 = string.Format("O valor bruto da simulação deve ser menor ou igual a {0}.\n" + "Favor determinar outro valor.",
                    bsPdv.VendaPdv.Valores.Restante.ToString().ToDecimalFormat());
                    lms.Add(ms1);
                    GBL.ExibirTelaMsg(lms);
                    return false;
                }

                //validar com o valor zero
                if (vlrBruto <= 0) {
                    if (bsPdv.Pdv.UsaTecladoReduzido) {
                        bsPdv.TECBLO.LimpaDisplay();
                        bsPdv.TECBLO.ExibirTexto("DETERMINE UM VALOR BRUTO VÁLIDO", 1);
                    }
                    string ms2 = "Determine um valor bruto válido";
                    lms.Add(ms2);
                    GBL.ExibirTelaMsg(lms);
                    return false;
                }

                // With conditions present, the limit is checked only when a grid row is selected,
                // using that row's VlrLiquido. Otherwise the gross value is checked.
                if (Condicoes.Count > 0) {
                    //validar o valor das condiççoes (parcelas) pros set a restante
                    if (this.dtGrdCondPgto.SelectedItems.Count > 0) {
                        if (this.Condicoes[this.dtGrdCondPgto.SelectedIndex].VlrLiquido > vlrLimite) {
                            string ms3 = string.Format("O valor líquido {0} excede o limite máximo.\n" + "Favor determinar outro valor.",
                            Condicoes[this.dtGrdCondPgto.SelectedIndex].VlrLiquidoFormato);
                            lms.Add(ms3);
                            GBL.ExibirTelaMsg(lms);
                            return false;
                        }
                    }
                } else {
                    if (vlrBruto > vlrLimite) {
                        string ms3 = string.Format("O valor bruto {0} excede o limite máximo.\n" + "Favor determinar outro valor.",
                        vlrBruto.ToString().ToDecimalFormat());
                        lms.Add(ms3);
                        GBL.ExibirTelaMsg(lms);
                        return false;
                    }
                }

                return true;
            } catch (Exception ex) {
                FNC.GravaLogInfo("Erro ao validar o valor bruto." + ex);
                return false;
            }
        }

        #endregion

        #region UniversalConfig

        /// <summary>
        /// Needs CadFormaPgto and VlrSubTotal already set. It saves and replaces the screen owner,
        /// seeds the display with the subtotal, then runs CarregarValoresIniciais.
        /// </summary>
        public void Load() {
            this.TelaOwnerFocus = GBL.TelaOwner;
            GBL.TelaOwner = this.frmSimulaPgto;
            // Zeroes DescansoTela.Descanso, as every input handler in this window does.
            GBL.FrmMainREF.DescansoTela.Descanso = 0;
            GBL.CarregaBarraInfo(this.grdBarraInfo);
            if (bsPdv.Pdv.UsaTecladoReduzido) {
                bsPdv.TECBLO.ExibirSimulacaoPagamento("simulacao " + CadFormaPgto.descricao, VlrSubTotal.ToDecimal());
            }
            ucDisplay.DisplayNumber = VlrSubTotal.ToDecimalFormat();
            ucDisplay.txtDisplayInput.Text = VlrSubTotal.ToDecimalFormat();
            CarregarValoresIniciais();
        }

        #endregion

        /// <summary>
        /// Hands closing to GBL with the owner saved in Load.
        /// </summary>
        private void frmSimulaPgto_Closing(object sender, System.ComponentModel.CancelEventArgs e) {
            GBL.ClosingTela(sender, e, this.TelaOwnerFocus);
        }

        #region UCDISPLAY
        /// <summary>
        /// Enter does nothing but mark the key handled when there are no rows. In transparent mode
        /// it reveals the grid at row 0. With several rows it moves focus to the grid. With exactly
        /// one row it validates and accepts that row directly. Esc closes with false, Tab moves to
        /// the grid when there are several rows, and any other key echoes the digit and
        /// resimulates.
        /// </summary>
        private void ucDisplay_PreviewKeyDown(object sender, System.Windows.Input.KeyEventArgs e) {
            try {
                GBL.FrmMainREF.DescansoTela.Descanso = 0;
                if (e.Key == GBL.ConverteTeclas(bsPdv.Teclado.CodEnter.Value)) {
                    if (dtGrdCondPgto.Items.Count > 0) {

                        if (this.TelaTransparente) {
                            this.gridCondicoes.Visibility = Visibility.Visible;
                            this.dtGrdCondPgto.Focus();
                            this.dtGrdCondPgto.SelectedIndex = 0;
                            this.txtTitulo.Text = Condicoes[this.dtGrdCondPgto.SelectedIndex].Descricao;
                            if (bsPdv.Pdv.UsaTecladoReduzido) {
                                DataRowView row = (DataRowView)dtGrdCondPgto.SelectedItem;
                                bsPdv.TECBLO.LimpaDisplay();
                                // Column 3 of the selected row is parsed as a decimal and sent to
                                // the reduced keyboard's payment message.
                                bsPdv.TECBLO.MsgPagamento("simulacao", Condicoes[this.dtGrdCondPgto.SelectedIndex].Descricao, row.Row.ItemArray[3].ToString().ConvertTo<decimal>());
                            }
                        } else {
                            if (dtGrdCondPgto.Items.Count > 1) {
                                this.dtGrdCondPgto.Focus();
                                this.dtGrdCondPgto.SelectedIndex = 0;
                                this.txtTitulo.Text = Condicoes[this.dtGrdCondPgto.SelectedIndex].Descricao;
                                if (bsPdv.Pdv.UsaTecladoReduzido) {
                                    DataRowView row = (DataRowView)dtGrdCondPgto.SelectedItem;
                                    bsPdv.TECBLO.LimpaDisplay();
                                    bsPdv.TECBLO.MsgPagamento("simulacao", Condicoes[this.dtGrdCondPgto.SelectedIndex].Descricao, row.Row.ItemArray[3].ToString().ConvertTo<decimal>());
                                }
                            } else {
                                decimal vlrBruto = string.IsNullOrEmpty(this.ucDisplay.txtNumberInput.Text) ? decimal.Zero : this.ucDisplay.txtNumberInput.Text.ToDecimal();
                                if (this.validarVlrBruto(vlrBruto)) {
                                    // Single-row path: row 0 is taken without a selection. Its
                                    // column 1 is matched against CodCondPagto.
                                    var dr = (DataRowView)dtGrdCondPgto.Items.GetItemAt(0);
                                    int id = dr.Row.ItemArray[1].ToString().ToInt32();
                                    this.CondPgto = Condicoes.Find(x => x.CodCondPagto == id);
                                    this.DialogResult = true;
                                } else {
                                    // On failure, the input is reset to the sale's remaining
                                    // amount and resimulated, so the grid reflects the value now
                                    // shown.
                                    this.ucDisplay.txtNumberInput.Text = bsPdv.VendaPdv.Valores.Restante.ToString().ToDecimalFormat();
                                    simularPgto();
                                    if (PDV.BL.bsPdv.Pdv.UsaTecladoReduzido) {
                                        bsPdv.TECBLO.ExibirSimulacaoPagamento("simulacao " + CadFormaPgto.descricao, this.VlrSubTotal);
                                    }
                                    this.ucDisplay.txtNumberInput.Focus();
                                    this.ucDisplay.txtNumberInput.SelectAll();
                                }
                            }

                        }

                    }
                    e.Handled = true;

                } else if (e.Key == GBL.ConverteTeclas(bsPdv.Teclado.CodEsc.Value)) {
                    // During partial table payment the window is hidden before DialogResult false
                    // is set.
                    if (PDV.BL.Status.EmPagamentoParcialMesa) {
                        this.Hide();
                        e.Handled = true;
                    }

                    this.DialogResult = false;
                    e.Handled = true;
                } else if (e.Key == System.Windows.Input.Key.Tab) {
                    if (dtGrdCondPgto.Items.Count > 1) {
                        this.dtGrdCondPgto.Focus();
                        this.dtGrdCondPgto.SelectedIndex = 0;
                        e.Handled = true;
                        if (bsPdv.Pdv.UsaTecladoReduzido) {
                            DataRowView row = (DataRowView)dtGrdCondPgto.SelectedItem;
                            bsPdv.TECBLO.LimpaDisplay();
                            bsPdv.TECBLO.MsgPagamento("simulacao", Condicoes[this.dtGrdCondPgto.SelectedIndex].Descricao, row.Row.ItemArray[3].ToString().ConvertTo<decimal>());
                        }
                    }
                } else {
                    //Not Enter
                    //foca o displayer para digitar o valor novamente
                    //quando apertar algum digito
                    GBL.ExibirDigito(ucDisplay, e, true, 2);
                    // Runs after GBL.ExibirDigito has applied the key to the display, so the
                    // simulation sees the new digit.
                    simularPgto();
                }
            } catch (Exception ex) {
                FNC.GravaLogInfo("Erro em ucDisplay_PreviewKeyDown. " + ex);
            }
        }

        /// <summary>
        /// KeyDown and KeyUp also resimulate, so the grid follows the input text once it has
        /// changed.
        /// </summary>
        private void ucDisplay_KeyDown(object sender, System.Windows.Input.KeyEventArgs e) {
            GBL.FrmMainREF.DescansoTela.Descanso = 0;
            this.simularPgto();
        }

        private void ucDisplay_KeyUp(object sender, System.Windows.Input.KeyEventArgs e) {
            GBL.FrmMainREF.DescansoTela.Descanso = 0;
            this.simularPgto();
        }


        #endregion

        #region GRID PAG - dados

        /// <summary>
        /// Enter validates the typed amount and confirms the selected row, or resets the input to
        /// the remaining amount on failure. Esc hides the window in order-forms mode; otherwise Esc
        /// and Tab clear the selection and return to the input. Arrow keys move the selection by
        /// hand, and Handled stops the grid's own navigation.
        /// </summary>
        private void dtGrd_PreviewKeyDown(object sender, System.Windows.Input.KeyEventArgs e) {
            try {
                GBL.FrmMainREF.DescansoTela.Descanso = 0;
                if (e.Key == GBL.ConverteTeclas(bsPdv.Teclado.CodEnter.Value)) {
                    if (this.dtGrdCondPgto.SelectedItem != null) {
                        decimal vlrBruto = string.IsNullOrEmpty(this.ucDisplay.txtNumberInput.Text) ? decimal.Zero : this.ucDisplay.txtNumberInput.Text.ToDecimal();
                        if (this.validarVlrBruto(vlrBruto)) {
                            var dr = (DataRowView)dtGrdCondPgto.SelectedItem;
                            // Column 1 of the row is the id looked up in Condicoes through
                            // CodCondPagto.
                            int id = dr.Row.ItemArray[1].ToString().ToInt32();
                            this.CondPgto = Condicoes.Find(x => x.CodCondPagto == id);
                            this.DialogResult = true;
                        } else {
                            this.ucDisplay.txtNumberInput.Text = bsPdv.VendaPdv.Valores.Restante.ToDecimalFormat().ToString();
                            simularPgto();
                            this.ucDisplay.txtNumberInput.Focus();
                            this.ucDisplay.txtNumberInput.SelectAll();
                            if (bsPdv.Pdv.UsaTecladoReduzido) {
                                var row = dtGrdCondPgto.SelectedItem as DataRowView;

                                if (row != null) {
                                    bsPdv.TECBLO.LimpaDisplay();
                                    bsPdv.TECBLO.MsgPagamento("simulacao", Condicoes[this.dtGrdCondPgto.SelectedIndex].Descricao, row.Row.ItemArray[3].ToString().ConvertTo<decimal>());
                                }
                            }
                        }
                    }
                    e.Handled = true;
                } else if (e.Key == GBL.ConverteTeclas(bsPdv.Teclado.CodEsc.Value)) {
                    if (GBL.FrmPagamentoREF.exibeFormasPedido) {
                        this.Hide();
                    } else {
                        // Index -1 clears the selection, so validation later applies the limit to
                        // the gross value.
                        this.dtGrdCondPgto.SelectedIndex = -1;
                        this.ucDisplay.txtNumberInput.Focus();
                        this.ucDisplay.txtNumberInput.SelectAll();
                        if (PDV.BL.bsPdv.Pdv.UsaTecladoReduzido) {
                            bsPdv.TECBLO.LimpaDisplay();
                            bsPdv.TECBLO.ExibirSimulacaoPagamento("simulacao " + CadFormaPgto.descricao, this.ucDisplay.txtNumberInput.Text.ToDecimal(2));
                        }
                    }
                    e.Handled = true;
                } else if (e.Key.Equals(Key.Tab)) {
                    if (!GBL.FrmPagamentoREF.exibeFormasPedido) {
                        this.dtGrdCondPgto.SelectedIndex = -1;
                        this.ucDisplay.txtNumberInput.Focus();
                        this.ucDisplay.txtNumberInput.SelectAll();
                        if (PDV.BL.bsPdv.Pdv.UsaTecladoReduzido) {
                            bsPdv.TECBLO.LimpaDisplay();
                            bsPdv.TECBLO.ExibirSimulacaoPagamento("simulacao " + CadFormaPgto.descricao, this.ucDisplay.txtNumberInput.Text.ToDecimal(2));
                        }
                    }
                    e.Handled = true;
                } else if (e.Key == GBL.ConverteTeclas(bsPdv.Teclado.CodSetaBaixo.Value)) {
                    if (dtGrdCondPgto.Items.Count > 0) {
                        // Starting from no selection (-1), down selects row 0. On the last row of
                        // three, index 3 fails the bound and the selection stays.
                        int i = this.dtGrdCondPgto.SelectedIndex + 1;
                        if (i >= 0 && i < dtGrdCondPgto.Items.Count) {
                            this.dtGrdCondPgto.SelectedIndex = i;
                            this.dtGrdCondPgto.ScrollIntoView(dtGrdCondPgto.SelectedItem);
                            this.txtTitulo.Text = Condicoes[this.dtGrdCondPgto.SelectedIndex].Descricao;
                            if (bsPdv.Pdv.UsaTecladoReduzido) {
                                var row = (DataRowView)dtGrdCondPgto.SelectedItem;
                                // Unlike the other paths, this message takes its description from
                                // column 2 of the row rather than from Condicoes.
                                bsPdv.TECBLO.MsgPagamento(null, row.Row.ItemArray[2].ToString(), row.Row.ItemArray[3].ToString().ConvertTo<decimal>());
                            }
                        }
                    }
                    e.Handled = true;
                } else if (e.Key == GBL.ConverteTeclas(bsPdv.Teclado.CodSetaCima.Value)) {
                    if (dtGrdCondPgto.Items.Count > 0) {
                        // From row 0, index -1 fails the check, so up stops at the first row.
                        int i = this.dtGrdCondPgto.SelectedIndex - 1;
                        if (i >= 0 && !(i > dtGrdCondPgto.Items.Count)) {
                            this.dtGrdCondPgto.SelectedIndex = i;
                            this.dtGrdCondPgto.ScrollIntoView(dtGrdCondPgto.SelectedItem);
                            this.txtTitulo.Text = Condicoes[this.dtGrdCondPgto.SelectedIndex].Descricao;
                            if (bsPdv.Pdv.UsaTecladoReduzido) {
                                var row = (DataRowView)dtGrdCondPgto.SelectedItem;
                                bsPdv.TECBLO.MsgPagamento(null, Condicoes[i].Descricao, row.Row.ItemArray[3].ToString().ConvertTo<decimal>());
                            }
                        }
                    }
                    e.Handled = true;
                }
            } catch (Exception ex) {
                FNC.GravaLogInfo("Erro em dtGrd_PreviewKeyDown. " + ex);
            }
        }

        #endregion

        private void frmSimulaPgto_MouseMove(object sender, System.Windows.Input.MouseEventArgs e) {
            GBL.FrmMainREF.DescansoTela.Descanso = 0;
        }

        /// <summary>
        /// Gives the grid keyboard focus on a click, so dtGrd_PreviewKeyDown receives the following
        /// keys.
        /// </summary>
        private void dtGrdCondPgto_PreviewMouseDown(object sender, System.Windows.Input.MouseButtonEventArgs e) {
            GBL.FrmMainREF.DescansoTela.Descanso = 0;
            Keyboard.Focus(dtGrdCondPgto);
        }

        /// <summary>
        /// Key-up and key-down at window level are both forwarded to GBL.PreviewKeyDown with a null
        /// sender before base handling.
        /// </summary>
        protected override void OnPreviewKeyUp(System.Windows.Input.KeyEventArgs e) {
            GBL.FrmMainREF.DescansoTela.Descanso = 0;
            GBL.PreviewKeyDown(null, e);
            base.OnPreviewKeyUp(e);
        }

        protected override void OnPreviewKeyDown(System.Windows.Input.KeyEventArgs e) {
            GBL.FrmMainREF.DescansoTela.Descanso = 0;
            GBL.PreviewKeyDown(null, e);
            base.OnPreviewKeyDown(e);
        }
    }
}
#pragma warning restore 1591
