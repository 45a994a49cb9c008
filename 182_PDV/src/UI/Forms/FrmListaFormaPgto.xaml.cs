/*
 * Shows a selectable list of either payment methods or card administrators and returns the chosen
 * record to the caller through FormaPgto or Adm with DialogResult true. The caller fills
 * FormasPgto or ListaAdm, sets Pgto, and calls PreencherGrid. PreencherGrid sorts the list and
 * copies it into ListaPagtoAdm rows bound to the grid. The operator picks a row either by typing
 * its id in the display control and pressing Enter, or by moving through the grid with the arrow
 * keys and pressing Enter. When UsaTecladoReduzido is set, every step is also mirrored to the
 * TECBLO display.
 */
using System;
using System.Data;
using System.Collections.Generic;
using System.Windows;
using System.ComponentModel;
using System.Windows.Input;
using System.Windows.Controls;
using Draberix.Framework.Core;

namespace PDV.UI.Forms
{
    public partial class FrmListaFormaPgto : Window
    {
        /// <summary>
        /// Result when Pgto is true; it is filled by a Find on FormasPgto from either Enter
        /// handler.
        /// </summary>
        public PDV.DL.Tabelas.cad_forma_pgto FormaPgto { get; set; }
        public List<PDV.DL.Tabelas.cad_forma_pgto> FormasPgto { get; set; }

        /// <summary>
        /// Result when Pgto is false; it is filled by a Find on ListaAdm, using the same id lookup
        /// as FormaPgto.
        /// </summary>
        public PDV.DL.Tabelas.cad_administradora Adm { get; set; }
        public List<PDV.DL.Tabelas.cad_administradora> ListaAdm { get; set; }

        /// <summary>
        /// DataTable built from whichever source list is non-null; the Down-arrow handler uses its
        /// row count as the grid bound.
        /// </summary>
        private DataTable exibir;
        /// <summary>
        /// Holds the window that was GBL.TelaOwner before this one loaded, so the Closing handler
        /// can pass it back.
        /// </summary>
        public Window TelaOwnerFocus;
        private Draberix.Solus.GB.LetterBeforeNumberComparer LetraAntesNumero = new Draberix.Solus.GB.LetterBeforeNumberComparer();
        /// <summary>
        /// Chooses which list the Enter handlers search: true searches FormasPgto, false searches
        /// ListaAdm.
        /// </summary>
        public bool Pgto { get; set; }

        /// <summary>
        /// Rows bound to the grid; PreencherGrid appends one entry per DataTable row to this list.
        /// </summary>
        public List<ListaPagtoAdm> listPgtoAdm = new List<ListaPagtoAdm>();
        public ListaPagtoAdm pagtoAdm;

        public FrmListaFormaPgto()
        {
            InitializeComponent();
            // Focus is moved only after the content has rendered, so it lands on the display
            // control rather than on the first element that receives focus.
            ContentRendered += FrmListaFormaPgto_ContentRendered;
        }

        private void FrmListaFormaPgto_ContentRendered(object sender, EventArgs e)
        {
            ucDisplayOperador.Focus();
        }

        private void Iniciar_UI()
        {
        }

        /// <summary>
        /// Writes the window title to the TECBLO display and leaves the cursor at 2, 0 for input;
        /// any exception from the display is caught and discarded.
        /// </summary>
        public void Inicia(string headerColuna)
        {
            try
            {
                if (BL.bsPdv.Pdv.UsaTecladoReduzido)
                {
                    BL.bsPdv.TECBLO.LimpaDisplay();
                    BL.bsPdv.TECBLO.ExibirTexto(txtTitulo.Text, 1, 0);
                    BL.bsPdv.TECBLO.PosicionarCursor(2, 0);
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// With adm true it prepares administrators, otherwise payment methods, sorting with
        /// LetraAntesNumero on descricao before binding.
        /// </summary>
        public void PreencherGrid(bool adm)
        {
            // Payment methods are sorted only when FormaPgto is already set; the prompt text and
            // column header are assigned inside the comparison delegate, so they change only if a
            // comparison actually runs.
            if(FormaPgto != null && !adm)
            {
                FormasPgto.Sort(delegate (DL.Tabelas.cad_forma_pgto a, DL.Tabelas.cad_forma_pgto b)
                {
                    ucDisplayOperador.txtDisplayTop.Text = "Selecione a forma de pagamento:";
                    dtGrdFormasPgto.Columns[1].Header = "FORMAS";
                    return LetraAntesNumero.Compare(a.descricao, b.descricao); 
                } );
            }

            if(ListaAdm != null & adm)
            {
                ucDisplayOperador.txtDisplayTop.Text = "Selecione a administradora: ";
                dtGrdFormasPgto.Columns[1].Header = "ADMINISTRADORAS";
                ListaAdm.Sort(delegate (DL.Tabelas.cad_administradora a, DL.Tabelas.cad_administradora b)
                {
                    return LetraAntesNumero.Compare(a.descricao, b.descricao);
                });
            }

            // FormasPgto takes priority: when it is non-null, the table is built from it even if
            // ListaAdm is also set.
            exibir = (FormasPgto != null) ? FormasPgto.ToDataTable() : (ListaAdm != null) ? ListaAdm.ToDataTable() : null;


            dtGrdFormasPgto.ItemsSource = null;
            if (exibir.Rows.Count > 0)
            {
                for (int i = 0; i < exibir.Rows.Count; i++)
                {
                    pagtoAdm = new ListaPagtoAdm();
                    // In adm mode the id and description come from ListaAdm by the same index as
                    // the table row, so both must stay in the same order after sorting.
                    pagtoAdm.id = (adm ? 
                        ListaAdm[i].id_administradora : 
                        exibir.GetRowCell<int>(i, "id_forma_pgto"));
                    pagtoAdm.descricao = (adm ? 
                        ListaAdm[i].descricao : 
                        exibir.GetRowCell<string>(i, "descricao"));
                    listPgtoAdm.Add(pagtoAdm);
                }

                dtGrdFormasPgto.ItemsSource = listPgtoAdm;
                // Nothing starts selected, so focus stays with the typed-id path until the
                // operator tabs into the grid.
                dtGrdFormasPgto.SelectedIndex = -1;

                if (BL.bsPdv.Pdv.UsaTecladoReduzido)
                {
                    BL.bsPdv.TECBLO.LimparLinha(2);
                    BL.bsPdv.TECBLO.PosicionarCursor(2, 0);
                }
            }
        }



        /// <summary>
        /// Gives the grid keyboard focus and selects the first row; Items[0] requires the grid to
        /// have at least one row.
        /// </summary>
        private void FocarGrid()
        {
            Keyboard.Focus(dtGrdFormasPgto);
            dtGrdFormasPgto.SelectedItem = dtGrdFormasPgto.Items[0];
            dtGrdFormasPgto.CurrentCell = new DataGridCellInfo(dtGrdFormasPgto.Items[0], dtGrdFormasPgto.Columns[0]);
        }

        private void frmListaFormaPgto_Closing(object sender, CancelEventArgs e)
        {
            GBL.ClosingTela(sender, e, TelaOwnerFocus);
        }

        private void frmListaFormaPgto_PreviewKeyUp(object sender, KeyEventArgs e)
        {
        }

        private void frmListaFormaPgto_KeyDown(object sender, KeyEventArgs e)
        {
        }

        private void frmListaFormaPgto_Loaded(object sender, RoutedEventArgs e)
        {
            // Records the previous owner before replacing it, so the chain can be restored when
            // this window closes.
            TelaOwnerFocus = GBL.TelaOwner;
            GBL.TelaOwner = frmListaFormaPgto;

            // Every input handler zeroes this counter, so any key or mouse activity here counts as
            // operator activity.
            GBL.FrmMainREF.DescansoTela.Descanso = 0;
            GBL.CarregaBarraInfo(grdBarraInfo);
        }

        private void ucDisplayOperador_GotFocus(object sender, RoutedEventArgs e)
        {
            if (BL.bsPdv.Pdv.UsaTecladoReduzido)
            {
                BL.bsPdv.TECBLO.LimparLinha(2);
                // Shows the prompt, shortened by ReduzTexto, followed by whatever has been typed
                // so far.
                BL.bsPdv.TECBLO.ExibirTexto(BL.FNC.ReduzTexto(ucDisplayOperador.txtDisplayTop.Text, false) + " " +
                    ucDisplayOperador.txtDisplayInput.Text);
            }
        }

        private void ucDisplayOperador_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            GBL.FrmMainREF.DescansoTela.Descanso = 0;

            if (BL.bsPdv.Pdv.UsaTecladoReduzido)
            {
                GBL.ExibirDigito(ucDisplayOperador, e, true, 0);
            }

            // Tab switches input from the typed id to the grid and clears the numeric field.
            if (e.Key == Key.Tab)
            {
                FocarGrid();
                ucDisplayOperador.txtNumberInput.Text = "";
                e.Handled = true;
            }
            else
            if (e.Key == GBL.ConverteTeclas((Int16)BL.bsPdv.Teclado.CodEsc.Value))
            {
                // Esc cancels; setting DialogResult on a window opened with ShowDialog closes it.
                DialogResult = false;

                if (BL.bsPdv.Pdv.UsaTecladoReduzido)
                {
                    BL.bsPdv.TECBLO.ExibirTexto("Informe a forma de pagamento", "");
                }
            }
            else
            if (e.Key == GBL.ConverteTeclas((Int16)BL.bsPdv.Teclado.CodEnter.Value))
            {
                // Enter with nothing typed acts like Tab and moves to the grid.
                if (string.IsNullOrEmpty(ucDisplayOperador.DisplayInput))
                {
                    FocarGrid();
                    ucDisplayOperador.txtNumberInput.Text = "";
                    e.Handled = true;
                }
                else
                {
                    Int32 op = ConvertType.ToInt32(ucDisplayOperador.DisplayInput);
                    // The lookup id is read from txtNumberInput; for example, typing 3 and
                    // pressing Enter searches for the record whose id is 3.
                    var id = ucDisplayOperador.txtNumberInput.Text.ToInt32(); 

                    if (Pgto)
                    {
                        FormaPgto = FormasPgto.Find(x => x.id_forma_pgto == id);
                    }
                    else
                    {
                        Adm = ListaAdm.Find(x => x.id_administradora == id);
                    }

                    // FormaPgto is checked before Adm, and a record is accepted only when its id
                    // is greater than zero. A match with id 0 or less is marked handled but leaves
                    // the window open.
                    if (!FormaPgto.IsNull())
                    {
                        if (FormaPgto.id_forma_pgto > 0)
                        {
                            DialogResult = true;
                            e.Handled = true;
                        }
                    }
                    else
                    if (!Adm.IsNull())
                    {
                        if (Adm.id_administradora > 0)
                        {
                            DialogResult = true;
                            e.Handled = true;
                        }
                    }
                    else
                    {
                        // When no record matches, an error message is shown, the typed input is
                        // cleared, and focus returns to the display control for another try.
                        if (BL.bsPdv.Pdv.UsaTecladoReduzido)
                        {
                            BL.bsPdv.TECBLO.LimpaDisplay();
                            BL.bsPdv.TECBLO.ExibirTexto("Opção inválida", BL.FNC.ReduzTexto("PRESSIONE <ESC> PARA CONTINUAR", true));
                            GBL.ExibirTelaMsg(BL.bsPdv.MSG_TITULO_PDV, new List<String> { "Opção inválida." });
                            if (BL.bsPdv.Pdv.UsaTecladoReduzido)
                            {
                                BL.bsPdv.TECBLO.ExibirTexto(txtTitulo.Text,
                                    BL.FNC.ReduzTexto(ucDisplayOperador.txtDisplayTop.Text, false) + " " +
                                    ucDisplayOperador.txtDisplayInput.Text);
                            }
                        }
                        else
                        {
                            GBL.ExibirTelaMsg(BL.bsPdv.MSG_TITULO_PDV, new List<String> { "Opção inválida." });
                        }
                        ucDisplayOperador.DisplayInput = String.Empty;
                        ucDisplayOperador.Focus();
                    }

                    e.Handled = true;
                }
            }
        }

        private void ucDisplayOperador_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            GBL.FrmMainREF.DescansoTela.Descanso = 0;

            ucDisplayOperador.Focus();
            dtGrdFormasPgto.SelectedIndex = -1;
        }

        private void dtGrdFormasPgto_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (BL.bsPdv.Pdv.UsaTecladoReduzido)
            {
                if (dtGrdFormasPgto.SelectedIndex >= 0)
                {
                    var codGrid = dtGrdFormasPgto.SelectedValue as ListaPagtoAdm;
                    BL.bsPdv.TECBLO.LimparLinha(2);
                    BL.bsPdv.TECBLO.ExibirTexto(codGrid.id.ToString() + " " + codGrid.descricao.ToString(), 2, 0);
                }
            }
            ucDisplayOperador.txtDisplayInput.Text = "";
            ucDisplayOperador.DisplayInput = "";
        }

        private void dtGrdFormasPgto_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            GBL.FrmMainREF.DescansoTela.Descanso = 0;

            // Digits typed while the grid has focus are redirected into the display input and
            // focus moves there, so typing an id works from either control. A "-" and any
            // non-numeric text are swallowed.
            if (e.Text.IsNumber())
            {
                if (e.Text.Equals("-"))
                {
                    e.Handled = true;
                    return;
                }

                dtGrdFormasPgto.SelectedIndex = -1;

                ucDisplayOperador.txtDisplayInput.Text += e.Text;
                ucDisplayOperador.Focus();
                // Moves the caret to the end so later digits are added after the ones already
                // typed.
                ucDisplayOperador.txtDisplayInput.SelectionStart = ucDisplayOperador.txtDisplayInput.Text.Length;
            }
            else e.Handled = true;
        }

        private void dtGrdFormasPgto_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            GBL.FrmMainREF.DescansoTela.Descanso = 0;

            if (e.Key == GBL.ConverteTeclas((Int16)BL.bsPdv.Teclado.CodEnter.Value))
            {

                // Enter takes the selected row's id, copies it into the display input, and looks
                // up the matching record; SelectedValue must hold a ListaPagtoAdm for this to
                // succeed.
                pagtoAdm = dtGrdFormasPgto.SelectedValue as ListaPagtoAdm;
                ucDisplayOperador.DisplayInput = pagtoAdm.id.AsString();

                var id = pagtoAdm.id;

                if (Pgto)
                {
                    FormaPgto = FormasPgto.Find(x => x.id_forma_pgto == id);
                }
                else
                {
                    Adm = ListaAdm.Find(x => x.id_administradora == id);
                }

                // The grid path accepts without the greater-than-zero check that the typed path
                // applies.
                DialogResult = true;
                e.Handled = true;
            }
            else
            if (e.Key == GBL.ConverteTeclas((Int16)BL.bsPdv.Teclado.CodEsc.Value))
            {
                dtGrdFormasPgto.SelectedIndex = -1;

                ucDisplayOperador.Focus();

                e.Handled = true;
            }
            else
            if (e.Key == Key.Tab)
            {
                ucDisplayOperador.Focus();
                dtGrdFormasPgto.SelectedIndex = -1;
                e.Handled = true;
            }
            else
            if (e.Key == GBL.ConverteTeclas((Int16)BL.bsPdv.Teclado.CodSetaCima.Value))
            {
                // Up moves one row only when a row above exists; at the first row the key is
                // consumed so focus does not leave the grid.
                if (dtGrdFormasPgto.SelectedIndex > 0)
                {
                    dtGrdFormasPgto.Focus();
                    Keyboard.Focus(dtGrdFormasPgto);
                    dtGrdFormasPgto.SelectedItem = dtGrdFormasPgto.Items[dtGrdFormasPgto.SelectedIndex - 1];
                    dtGrdFormasPgto.ScrollIntoView(dtGrdFormasPgto.SelectedItem);
                    dtGrdFormasPgto.CurrentCell = new DataGridCellInfo(dtGrdFormasPgto.Items[dtGrdFormasPgto.SelectedIndex], dtGrdFormasPgto.Columns[0]);
                    e.Handled = true;
                }
                else
                {
                    e.Handled = true;
                }
            }
            else
            if (e.Key == GBL.ConverteTeclas((Int16)BL.bsPdv.Teclado.CodSetaBaixo.Value))
            {
                // Down is bounded by the table row count: with 3 rows and index 2, 3 > 3 fails and
                // the selection stays; with index -1, 3 > 0 holds and Items[0] is selected.
                if (exibir.Rows.Count > (dtGrdFormasPgto.SelectedIndex + 1))
                {
                    dtGrdFormasPgto.Focus();
                    Keyboard.Focus(dtGrdFormasPgto);
                    dtGrdFormasPgto.SelectedItem = dtGrdFormasPgto.Items[dtGrdFormasPgto.SelectedIndex + 1];
                    dtGrdFormasPgto.ScrollIntoView(dtGrdFormasPgto.SelectedItem);
                    dtGrdFormasPgto.CurrentCell = new DataGridCellInfo(dtGrdFormasPgto.Items[dtGrdFormasPgto.SelectedIndex], dtGrdFormasPgto.Columns[0]);
                    e.Handled = true;
                }
                else
                {
                    e.Handled = true;
                }
            }
            else
            {
                // Any other key keeps the grid read-only, so keystrokes cannot start editing a
                // cell.
                dtGrdFormasPgto.IsReadOnly = true;
            }
        }

        private void frmListaFormaPgto_MouseMove(object sender, MouseEventArgs e)
        {
            GBL.FrmMainREF.DescansoTela.Descanso = 0;
        }

        private void frmListaFormaPgto_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            GBL.FrmMainREF.DescansoTela.Descanso = 0;
        }

        /// <summary>
        /// Key-up and key-down both go through GBL.PreviewKeyDown with a null sender before normal
        /// WPF routing continues.
        /// </summary>
        protected override void OnPreviewKeyUp(KeyEventArgs e)
        {
            GBL.FrmMainREF.DescansoTela.Descanso = 0;

            GBL.PreviewKeyDown(null, e);
            base.OnPreviewKeyUp(e);
        }

        protected override void OnPreviewKeyDown(KeyEventArgs e)
        {
            GBL.FrmMainREF.DescansoTela.Descanso = 0;

            GBL.PreviewKeyDown(null, e);
            base.OnPreviewKeyDown(e);
        }

        /// <summary>
        /// Flat row shape shared by both modes, so payment methods and administrators bind to the
        /// same grid columns.
        /// </summary>
        public class ListaPagtoAdm
        {
            public int id { get; set; }
            public String descricao { get; set; }
        }
    }
}
