/*
 * Shows up to fifteen sales with the highest ids from the local database, filtered by the mode
 * passed to the constructor (cancel, training recovery or repeat), and lets the operator pick one
 * by typing its number into the operator display or by choosing a grid row. Loaded saves the
 * previous GBL.TelaOwner and makes this window the owner. ContentRendered then runs the query,
 * fills _opcoes and binds it to the grid, and Closing passes the saved owner to GBL.ClosingTela.
 * Typed and grid choices both go through SelecionaOpção and ValidaOpcao, which leave the chosen
 * value in valor and set DialogResult to true; an empty result or Esc in the display sets it to
 * false.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;

using System.Data;

using PDV.BL;
using PDV.UI.Forms.ModeloVisual;
using static PDV.BL.bsPdv;

namespace PDV.UI.Forms
{
    /// <summary>
    /// Interaction logic for FrmUltimasVendas.xaml
    /// </summary>
    public partial class FrmUltimasVendas : Window
    {
        /// <summary>
        /// Result read by the caller once the dialog closes: a sale id or a sale number, depending
        /// on the mode rules in ValidaOpcao. It stays 0 unless a valid choice was made.
        /// </summary>
        public int valor = 0;
        DataSet ds = new DataSet();
        /// <summary>
        /// Rows bound as the grid's ItemsSource in query order, so the grid's SelectedIndex indexes
        /// this list directly in dtgOpcoes_SelectionChanged.
        /// </summary>
        private List<ModeloUltimasVendas> _opcoes = new List<ModeloUltimasVendas>();
        /// <summary>
        /// Owner window captured on Loaded and handed back to GBL.ClosingTela when this window
        /// closes.
        /// </summary>
        public Window TelaOwnerFocus;



        public FrmUltimasVendas(ModoFrmUltimasVendas modoFrm)
        {
            this.Loaded += new RoutedEventHandler(frmUltimasVendas_Loaded);
            InitializeComponent();
            this.modoFrm = modoFrm;
            // The title names the mode; the same three-way choice reappears in the empty-result
            // message in CarregaOpcoes.
            this.txtTitulo.Text = (modoFrm == ModoFrmUltimasVendas.Cancelamento ? "Cancelamento de venda" : modoFrm == ModoFrmUltimasVendas.ModoTreinamento ? "Recuperar venda" : "Repetir venda");
        }

        ModoFrmUltimasVendas modoFrm { get; set; }

        #region Metodos privados

        /// <summary>
        /// Moves keyboard focus into the grid and, when rows exist, selects the first row so Enter
        /// or the arrow keys act on it at once.
        /// </summary>
        private void FocaGrid()
        {
            this.dtgOpcoes.Focus();
            if (this.dtgOpcoes.Items.Count > 0)
            {
                this.dtgOpcoes.SelectedItem = this.dtgOpcoes.Items[0];
                // Setting CurrentCell as well as SelectedItem puts keyboard navigation on row 0,
                // column 0.
                this.dtgOpcoes.CurrentCell = new DataGridCellInfo(this.dtgOpcoes.Items[0], this.dtgOpcoes.Columns[0]);
            }
        }

        private void SaiGrid()
        {
            // Clearing the selection before refocusing the display keeps a grid row from staying
            // highlighted while the operator types a number.
            this.dtgOpcoes.SelectedIndex = -1;
            this.ucDisplayOperador.Focus();
        }


        private void CarregaOpcoes()
        {
            string selectSql = "", st;
            // Document model code as a quoted SQL literal, chosen in the order SAT, ECF, NFC-e,
            // for direct concatenation into the queries below.
            st = Pdv.UsaSat ? "'59'" :
                 (Pdv.UsaEcf ? "'2D'" :
                  Pdv.UsaNFCE ? "'65'" : "");

            // The "first 15" prefix and the descending id order below limit every query to the
            // fifteen newest matching sales.
            string Where = "select first 15 ";
            if (modoFrm == ModoFrmUltimasVendas.Cancelamento)
            {
                // NFC-e cancellation reads non-training sales with their number from
                // pdv_venda_cf_nfce (inner join, so sales without that row are left out). Training
                // sales use pdv_venda_cf's own coo.
                if (st == "'65'") 
                {
                    if (Status.ModoTreinamentoAtivo == false) //NFC-e NORMAL
                    {
                        selectSql = Where + "v.id_pdv_venda_cf, nfce.numero as coo, v.datahora_emissao, v.vlr_total, v.modelo_doc, treinamento " +
                        "from pdv_venda_cf v " +
                        "inner join pdv_venda_cf_nfce nfce on v.id_pdv_venda_cf = nfce.id_pdv_venda_cf " +
                        "where( v.cancelado = 0 and v.modelo_doc = " + st + ") and  treinamento = 0 " +
                        " order by v.id_pdv_venda_cf desc";
                    }
                    else //NFC-e TREINAMENTO 
                    {
                        selectSql = Where + "ID_PDV_VENDA_CF,coo, datahora_emissao, vlr_total, modelo_doc,  TREINAMENTO " +
                        "from pdv_venda_cf where (cancelado = 0 and modelo_doc = " + st + ") and  treinamento = 1 " +
                        " order by id_pdv_venda_cf desc";
                    }
                }
                else
                {
                    selectSql =  Where + "ID_PDV_VENDA_CF,coo, datahora_emissao, vlr_total, modelo_doc, TREINAMENTO " +
                        "from pdv_venda_cf " +
                        "where cancelado = 0 and modelo_doc = " + st +
                        " order by id_pdv_venda_cf desc";
                }
            }
            else if (modoFrm == ModoFrmUltimasVendas.ModoTreinamento)
            {
                // Training recovery lists uncancelled training sales of the current document
                // model.
                selectSql =  Where + "id_pdv_venda_cf, treinamento, coo, datahora_emissao, vlr_total, modelo_doc " +
                        "from pdv_venda_cf " +
                        "where treinamento = 1 and cancelado = 0 and modelo_doc = " + st +
                        " order by id_pdv_venda_cf desc"; 
            }
            else
            {
                // Repeat with NFC-e returns, as coo, the NFC-e number for non-training sales and
                // pdv_venda_cf's coo for training ones, limited to positive totals. Other models
                // take any sale with positive coo and total.
                if (st == "'65'")
                {
                    selectSql = Where + "PDV.ID_PDV_VENDA_CF,  case TREINAMENTO WHEN 0 " +
                                " THEN NFCE.NUMERO " +
                                " ELSE COO " +
                                " END as coo" +
                                ", PDV.datahora_emissao, PDV.vlr_total, PDV.modelo_doc,  PDV.TREINAMENTO, PDV.vlr_total " +
                                "from pdv_venda_cf PDV " +
                                " LEFT JOIN PDV_VENDA_CF_NFCE NFCE ON NFCE.ID_PDV_VENDA_CF = PDV.ID_PDV_VENDA_CF " +
                                " where PDV.cancelado = 0 AND  PDV.vlr_total > 0 and PDV.modelo_doc = 65 " +
                                " order by PDV.id_pdv_venda_cf desc";
                }
                else selectSql = Where + "id_pdv_venda_cf, coo, datahora_emissao, treinamento, vlr_total, modelo_doc  " +
                        "from pdv_venda_cf " +
                        "where coo > 0 and vlr_total > 0  " +
                        "order by id_pdv_venda_cf desc";
            }

            // The query result replaces the ds field; only its first table is read.
            ds = bsPdv.dbLocal.GetDataSet(selectSql);

            if (ds.Tables[0].Rows.Count > 0)
            {
                for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                {
                    string st1 = ds.GetRowCell<string>(i, "modelo_doc");
                    DateTime datahora_emissao = ds.GetRowCell<DateTime>(i, "datahora_emissao");

                    ModeloUltimasVendas model = new ModeloUltimasVendas();
                    model.DataHora = datahora_emissao.ToString("dd/MM/yyyy HH:mm:ss");
                    // Converts the stored model code back to a display label. Codes outside the
                    // three known ones show as empty.
                    model.ModeloVenda = st1 == "2D" ? "ECF" : st1 == "59" ? "SAT" : st1 == "65" ? "NFCe" : "";
                    model.NumeroVenda = ds.GetRowCell<int>(i, "coo");
                    // The custom format groups thousands and keeps two decimals, using the current
                    // culture's separators. With a comma decimal separator, 0.5 gives "0,50",
                    // TrimStart makes ",50", and the next step restores "0,50".
                    string res2 = string.Format("{0:,0,0.00}", ds.GetRowCell<decimal>(i, "vlr_total"));
                    res2 = res2.TrimStart('0');
                    model.Valor =  res2.GetLeft(1) == "," ? "0" + res2 : res2;
                    // TipoVenda carries the training flag, 1 for training sales and 0 otherwise.
                    model.TipoVenda = ds.GetRowCell<int>(i, "TREINAMENTO");
                    model.IdPdvVendaCF = ds.GetRowCell<int>(i, "id_pdv_venda_cf");

                    _opcoes.Add(model);
                }
            }
            else
            {
                // With no sales found, the message is shown and DialogResult false closes the
                // dialog. ContentRendered checks that value before drawing its prompt.
                if (Pdv.UsaTecladoReduzido) { TECBLO.MsgVerifiqueTela(); }
                string msgRepRec = modoFrm == ModoFrmUltimasVendas.Cancelamento ? "para cancelamento" : modoFrm == ModoFrmUltimasVendas.ModoTreinamento ? "treinamento" : "para repetir";
                ExibirTelaMsg(bsPdv.MSG_TITULO_PDV, new List<string>() { "Não existem vendas "+msgRepRec});
                this.DialogResult = false;
            }
            // The grid is bound even when the list is empty.
            this.dtgOpcoes.ItemsSource = _opcoes;
        }

        /// <summary>
        /// Checks opcao against the loaded rows and may rewrite it through ref. A typed value
        /// (digitado) is matched to NumeroVenda; a grid value is matched to IdPdvVendaCF. Zero or
        /// negative values are rejected with a message, and the result is true only when a row
        /// matched.
        /// </summary>
        private bool ValidaOpcao(ref int opcao, bool digitado)
        {
            bool valida = false;
            if (opcao > 0)
            {
                if (digitado)
                {
                    foreach (ModeloUltimasVendas item in _opcoes)
                    {
                        if (opcao == item.NumeroVenda)
                        {
                            if (modoFrm == ModoFrmUltimasVendas.RepetirVenda)
                            {
                                // For a typed match, the number becomes the sale id only when
                                // repeating, or when cancelling NFC-e in training mode. Example:
                                // typing 1234 for a row with id 57 gives 57 when repeating, but
                                // stays 1234 for a normal cancellation.
                                opcao = item.IdPdvVendaCF;
                            }
                            else if (modoFrm == ModoFrmUltimasVendas.Cancelamento && Pdv.UsaNFCE && Status.ModoTreinamentoAtivo)
                            {
                                opcao = item.IdPdvVendaCF;
                            }
                            valida = true;
                            break;
                        }
                    }
                }
                else
                {
                    foreach (ModeloUltimasVendas item in _opcoes)
                    {
                        if (opcao == item.IdPdvVendaCF)
                        {
                            valida = true;
                            break;
                        }
                    }
                }
                if (!valida)
                {
                    // On the reduced keyboard, the error is also written to its display and the
                    // choose-sale prompt is redrawn after the message.
                    if (Pdv.UsaTecladoReduzido)
                    {
                        TECBLO.ExibirTexto("Venda invalida", FNC.ReduzTexto("Pressione <ESC> para continuar", true));
                        ExibirTelaMsg(bsPdv.MSG_TITULO_PDV, new List<string>() { "Venda inválida" });
                        TECBLO.ExibirTexto(txtTitulo.Text, FNC.ReduzTexto("Escolha a Venda: ", true));
                    }
                    else
                    {
                        ExibirTelaMsg(bsPdv.MSG_TITULO_PDV, new List<string>() { "Venda inválida" });
                    }
                }
            }
            else
            {
                ExibirTelaMsg(bsPdv.MSG_TITULO_PDV, new List<string>() { "Venda inválida" });
            }
            return valida;
        }

        /// <summary>
        /// A valid choice is stored in valor, and setting DialogResult true closes the dialog.
        /// Otherwise the input is reset so the operator can try again.
        /// </summary>
        private void SelecionaOpção(int opcao, bool digitado)
        {
            bool validaOpcao = ValidaOpcao(ref opcao, digitado);
            if (validaOpcao)
            {
                this.valor = opcao;
                this.DialogResult = true;
            }
            else
            {
                if (Pdv.UsaTecladoReduzido)
                {
                    TECBLO.LimparLinha(1);
                    TECBLO.ExibirTexto(this.txtTitulo.Text, "Escolha a venda: ");
                }
                this.dtgOpcoes.SelectedIndex = -1;
                this.ucDisplayOperador.Focus();
                // Selecting the existing text lets the next digits replace the rejected number.
                this.ucDisplayOperador.txtDisplayInput.SelectAll();
            }
        }
        #endregion

        private void ucDisplayOperador_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            // Every input handler zeroes GBL.FrmMainREF.DescansoTela.Descanso, so any key or mouse
            // activity on this window resets that counter.
            GBL.FrmMainREF.DescansoTela.Descanso = 0;
            this.dtgOpcoes.SelectedIndex = -1;
            this.ucDisplayOperador.Focus();
        }

        private void ucDisplayOperador_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            GBL.FrmMainREF.DescansoTela.Descanso = 0;
            GBL.ExibirDigito(this.ucDisplayOperador, e, true, 0);
            // Enter with an empty display moves to the grid. Enter with digits selects by typed
            // number and then clears the display.
            if (e.Key == Key.Return || e.Key == GBL.ConverteTeclas((short)bsPdv.Teclado.CodEnter))
            {
                if (this.ucDisplayOperador.txtDisplayInput.Text.Length == 0)
                {
                    FocaGrid();
                    e.Handled = true;
                }
                else
                {
                    int i = this.ucDisplayOperador.txtDisplayInput.Text.ToInt32();
                    BsVenda.digitado = true;
                    SelecionaOpção(i, true);
                    this.ucDisplayOperador.txtDisplayInput.Text = "";
                }
            }
            else if (e.Key == Key.Escape || e.Key == GBL.ConverteTeclas((short)bsPdv.Teclado.CodEsc))
            {
                this.DialogResult = false;
            }
            else if (e.Key == Key.Tab)
            {
                FocaGrid();
                e.Handled = true;
            }
            // Every key that reaches this handler ends up marked as handled, whichever branch ran.
            e.Handled = true;
        }

        /// <summary>
        /// On the reduced keyboard, the prompt is redrawn with the current display input each time
        /// the display gets focus.
        /// </summary>
        private void ucDisplayOperador_GotFocus(Object sender, RoutedEventArgs e)
        {
            if (Pdv.UsaTecladoReduzido)
            {
                TECBLO.LimparLinha(2);
                TECBLO.ExibirTexto("Escolha a venda: " + this.ucDisplayOperador.DisplayInput);
            }
        }

        private void dtgOpcoes_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            GBL.FrmMainREF.DescansoTela.Descanso = 0;
            if (e.Key == Key.Return || e.Key == GBL.ConverteTeclas((short)bsPdv.Teclado.CodEnter))
            {
                ModeloUltimasVendas m = this.dtgOpcoes.SelectedItem as ModeloUltimasVendas;
                if (m == null)
                {
                    e.Handled = true;
                    return;
                }
                // With NFC-e or in training mode, the row's NumeroVenda is sent as if typed, so
                // ValidaOpcao applies the same number-to-id rules. Otherwise the id is sent
                // directly and BsVenda.digitado is set false.
                if (Pdv.UsaNFCE || modoFrm == ModoFrmUltimasVendas.ModoTreinamento)
                {
                    SelecionaOpção(m.NumeroVenda, true);
                }
                else
                {
                    BsVenda.digitado = false;
                    SelecionaOpção(m.IdPdvVendaCF, false);
                }
                e.Handled = true;
            }
            else if (e.Key == Key.Tab)
            {
                SaiGrid();
                e.Handled = true;
            }
            else if (e.Key == Key.Escape || e.Key == GBL.ConverteTeclas((short)bsPdv.Teclado.CodEsc))
            {
                SaiGrid();
                e.Handled = true;
            }
        }

        private void dtgOpcoes_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (Pdv.UsaTecladoReduzido)
            {
                if (this.dtgOpcoes.SelectedIndex >= 0)
                {
                    TECBLO.LimparLinha(2);
                    // Shows the selected row's number, date and value on the reduced keyboard's
                    // second line.
                    TECBLO.ExibirTexto(_opcoes[this.dtgOpcoes.SelectedIndex].NumeroVenda
                        + " " + _opcoes[this.dtgOpcoes.SelectedIndex].DataHora
                        + " " + _opcoes[this.dtgOpcoes.SelectedIndex].Valor);
                }
            }
            // Any selection change clears the display, so a typed number and a selected row are
            // never pending together.
            this.ucDisplayOperador.txtDisplayInput.Text = "";
        }

        private void dtgOpcoes_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            GBL.FrmMainREF.DescansoTela.Descanso = 0;
            // Only input that passes IsNumber is let through; a "-" is swallowed. Digits are moved
            // to the display, and the caret is put at the end so further typing appends.
            if (e.Text.IsNumber())
            {
                if (e.Text.Equals("-"))
                {
                    e.Handled = true;
                }
                else
                {
                    this.dtgOpcoes.SelectedIndex = -1;
                    this.ucDisplayOperador.txtDisplayInput.Text += e.Text;
                    this.ucDisplayOperador.Focus();
                    this.ucDisplayOperador.txtDisplayInput.SelectionStart = this.ucDisplayOperador.txtDisplayInput.Text.Length;
                }
            }
            else
                e.Handled = true;
        }

        private void Window_ContentRendered(object sender, EventArgs e)
        {

            // Loading runs once the content has rendered. If it finds nothing it has already set
            // DialogResult false, so the reduced keyboard prompt is skipped.
            CarregaOpcoes();
            this.ucDisplayOperador.Focus();
            // The owner is set again here, as Loaded also does.
            GBL.TelaOwner = frmUltimasVendas;

            if (Pdv.UsaTecladoReduzido && this.DialogResult != false)
            {
                TECBLO.LimparLinha(1);
                TECBLO.ExibirTexto(this.txtTitulo.Text, "Escolha a venda: ");
            }
        }
        private void Window_MouseMove(object sender, MouseEventArgs e)
        {
            GBL.FrmMainREF.DescansoTela.Descanso = 0;
        }

        private void Window_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            GBL.FrmMainREF.DescansoTela.Descanso = 0;
        }

        private void frmUltimasVendas_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // The owner saved on Loaded is passed back as the screen to refocus while closing.
            GBL.ClosingTela(sender, e, TelaOwnerFocus);
        }

        private void frmUltimasVendas_Loaded(object sender, RoutedEventArgs e)
        {
            TelaOwnerFocus = GBL.TelaOwner;
            GBL.TelaOwner = frmUltimasVendas;
        }
    }
}
