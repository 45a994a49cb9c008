using System;
using System.Collections.Generic;
using System.Data;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Draberix.Framework.Windows;
using Draberix.Solus.GB;
using Draberix.Framework.Core;
using Draberix.Solus.GF;
using PDV.BL;

namespace PDV.UI.Forms
{
    /// <summary>
    /// Interaction logic for FrmListaDataCheque.xaml
    /// </summary>
    public partial class FrmListaDataCheque : Window
    {
        public bool Dt { get; set; }
        public Window TelaOwnerFocus;
        public DateTime DataVencAtual { get; set; } //essa data é a data de venc. atual do Cheque.
        /// <summary>
        /// Set equal to DataVencAtual in AddValores and used as the base for the day offsets.
        /// </summary>
        public DateTime DataVenc { get; set; }
        /// <summary>
        /// The result read by the caller; it is DateTime.MinValue until Enter picks a row.
        /// </summary>
        public DateTime DataVencSelec { get; set; }
        /// <summary>
        /// Largest number of days the date may move in either direction; earlier dates are also
        /// held back by today's date.
        /// </summary>
        public int VarDiasDtVenc { get; set; }

        /// <summary>
        /// Table behind the grid; the Down arrow uses its row count, and it stays null until
        /// AddValores runs.
        /// </summary>
        DataTable exibir;

        LetterBeforeNumberComparer LetraAntesNumero = new LetterBeforeNumberComparer();

        public FrmListaDataCheque()
        {
            InitializeComponent();
            // Focus is set only after the window content first renders, when the grid is on
            // screen.
            this.ContentRendered += new EventHandler(FrmListaDataCheque_ContentRendered);
            DataVencSelec = DateTime.MinValue;
        }

        #region Métodos

        void FrmListaDataCheque_ContentRendered(object sender, EventArgs e)
        {
            dtGrdDataCheque.Focus();
        }

        private void Iniciar_UI()
        {
        }

        /// <summary>
        /// Errors are swallowed, and the header is set only if the grid already has columns.
        /// </summary>
        public void Inicia(string headerColuna)
        {
            try
            {
                if (bsPdv.Pdv.UsaTecladoReduzido)
                {
                    bsPdv.TECBLO.LimpaDisplay();
                    bsPdv.TECBLO.ExibirTexto(txtTitulo.Text, 1, 0);
                    bsPdv.TECBLO.PosicionarCursor(2, 0);
                }

                if (dtGrdDataCheque.Columns.Count > 0)
                {
                    dtGrdDataCheque.Columns[0].Header = headerColuna;
                }
            }
            catch { }
        }

        /// <summary>
        /// With DataVencAtual on the 10th, VarDiasDtVenc 1 and today the 5th: the 8th fails (8 &lt;
        /// 9), the 9th passes, the 10th is always added, the 11th passes (11 &lt;= 11) and the 12th
        /// fails. The grid lists the 9th, 10th and 11th.
        /// </summary>
        public void AddValores()
        {
            List<string> Exibir = new List<string>();

            DataVenc = DataVencAtual;
            // Earlier dates must lie within VarDiasDtVenc days back and must not be before today.
            Exibir.Add((DataVenc.AddDays(-2) >= DataVencAtual.AddDays(-VarDiasDtVenc) && DataVenc.AddDays(-2) >= DateTime.Now.Date) ?
                DataVenc.AddDays(-2).ToString("dd/MM/yyyy dddd") : "");
            Exibir.Add((DataVenc.AddDays(-1) >= DataVencAtual.AddDays(-VarDiasDtVenc) && DataVenc.AddDays(-1) >= DateTime.Now.Date) ?
                DataVenc.AddDays(-1).ToString("dd/MM/yyyy dddd") : "");
            // The current due date is always listed, even if it is already past.
            Exibir.Add(DataVenc.ToString("dd/MM/yyyy dddd"));
            // Later dates are limited only by VarDiasDtVenc, not by today.
            Exibir.Add((DataVenc.AddDays(1) <= DataVencAtual.AddDays(VarDiasDtVenc)) ? DataVenc.AddDays(1).ToString("dd/MM/yyyy dddd") : "");
            Exibir.Add((DataVenc.AddDays(2) <= DataVencAtual.AddDays(VarDiasDtVenc)) ? DataVenc.AddDays(2).ToString("dd/MM/yyyy dddd") : "");

            // Failed candidates were added as empty strings; removing them leaves only valid dates
            // in the grid.
            Exibir.RemoveAll(f => f.Equals(""));
            if(Exibir.Count > 0)
            {
                exibir = Exibir.ToDataTable();
                exibir.Columns[0].ColumnName = "descricao";
                dtGrdDataCheque.ItemsSource = null;
                dtGrdDataCheque.ItemsSource = exibir.DefaultView;

                // Integer division picks the middle row. That is the current date only when the
                // same number of dates survive on each side: the 9th, 10th, 11th and 12th give
                // index 2, which is the 11th.
                dtGrdDataCheque.SelectedIndex = exibir.Rows.Count / 2;
            }
            
        }

        #endregion

        #region Eventos

        private void frmListaDataCheque_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            GBL.ClosingTela(sender, e, TelaOwnerFocus);  
        }

        private void frmListaDataCheque_PreviewKeyUp(object sender, System.Windows.Input.KeyEventArgs e)
        {
        }

        private void dtGrdDataCheque_PreviewKeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            GBL.FrmMainREF.DescansoTela.Descanso = 0;

            // TECLA ENTER
            if (e.Key == GBL.ConverteTeclas((short)bsPdv.Teclado.CodEnter.Value))
            {
                e.Handled = true;
                DataRowView dr = (DataRowView)dtGrdDataCheque.SelectedItem;
                // With no row selected, Enter is consumed and the window stays open.
                if (dr == null) return;
                // The row's "dd/MM/yyyy dddd" text is converted back to a DateTime and becomes the
                // result.
                DataVencSelec = dr.Row.ItemArray[0].ConvertTo<DateTime>();
                DialogResult = true;
                e.Handled = true;
            }
            // TECLA ESC
            else if (e.Key == GBL.ConverteTeclas((short)bsPdv.Teclado.CodEsc.Value))
            {
                DialogResult = false;
                e.Handled = true;
            }
            // TECLA SETA CIMA
            else if (e.Key == GBL.ConverteTeclas((short)bsPdv.Teclado.CodSetaCima.Value))
            {
                // Up arrow moves one row up; at the top, or with nothing selected, it selects row
                // 0.
                if (dtGrdDataCheque.SelectedIndex > 0)
                {
                    dtGrdDataCheque.Focus();
                    Keyboard.Focus(dtGrdDataCheque);
                    
                    dtGrdDataCheque.SelectedItem = dtGrdDataCheque.Items[dtGrdDataCheque.SelectedIndex - 1];
                    dtGrdDataCheque.ScrollIntoView(dtGrdDataCheque.SelectedItem);
                    dtGrdDataCheque.CurrentCell = new DataGridCellInfo(dtGrdDataCheque.Items[dtGrdDataCheque.SelectedIndex], dtGrdDataCheque.Columns[0]);
                    e.Handled = true;
                }
                else
                {
                    dtGrdDataCheque.Focus();
                    Keyboard.Focus(dtGrdDataCheque);
                    dtGrdDataCheque.SelectedItem = dtGrdDataCheque.Items[0];
                    dtGrdDataCheque.ScrollIntoView(dtGrdDataCheque.SelectedItem);
                    dtGrdDataCheque.CurrentCell = new DataGridCellInfo(dtGrdDataCheque.Items[dtGrdDataCheque.SelectedIndex], dtGrdDataCheque.Columns[0]);
                    e.Handled = true;
                }
                if (bsPdv.Pdv.UsaTecladoReduzido && dtGrdDataCheque.Items.Count > 0)
                {
                    DataRowView dr = (DataRowView)dtGrdDataCheque.SelectedItem;
                    bsPdv.TECBLO.LimparLinha(2);
                    bsPdv.TECBLO.ExibirTexto(dr.Row.ItemArray[0].ToString(), 2, 0);
                }
            }
            // TECLA SETA BAIXO
            else if (e.Key == GBL.ConverteTeclas((short)bsPdv.Teclado.CodSetaBaixo.Value))
            {
                // Down arrow moves one row down while exibir has a next row; at the last row it
                // selects the same row again.
                if (exibir.Rows.Count > dtGrdDataCheque.SelectedIndex + 1)
                {
                    dtGrdDataCheque.Focus();
                    Keyboard.Focus(dtGrdDataCheque);

                    dtGrdDataCheque.SelectedItem = dtGrdDataCheque.Items[dtGrdDataCheque.SelectedIndex + 1];
                    dtGrdDataCheque.ScrollIntoView(dtGrdDataCheque.SelectedItem);
                    dtGrdDataCheque.CurrentCell = new DataGridCellInfo(dtGrdDataCheque.Items[dtGrdDataCheque.SelectedIndex], dtGrdDataCheque.Columns[0]);
                    e.Handled = true;
                }
                else
                {
                    dtGrdDataCheque.Focus();
                    Keyboard.Focus(dtGrdDataCheque);
                    dtGrdDataCheque.SelectedItem = dtGrdDataCheque.Items[dtGrdDataCheque.SelectedIndex];
                    dtGrdDataCheque.ScrollIntoView(dtGrdDataCheque.SelectedItem);
                    dtGrdDataCheque.CurrentCell = new DataGridCellInfo(dtGrdDataCheque.Items[dtGrdDataCheque.SelectedIndex], dtGrdDataCheque.Columns[0]);
                    e.Handled = true;
                }
                if (bsPdv.Pdv.UsaTecladoReduzido && dtGrdDataCheque.Items.Count > 0)
                {
                    DataRowView dr = (DataRowView)dtGrdDataCheque.SelectedItem;
                    bsPdv.TECBLO.LimparLinha(2);
                    bsPdv.TECBLO.ExibirTexto(dr.Row.ItemArray[0].ToString(), 2, 0);
                }
            }
            else
            {
                // Any other key makes the grid read-only, so typing cannot edit the date cells.
                dtGrdDataCheque.IsReadOnly = true;
            }
        }

        private void frmListaDataCheque_KeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            GBL.FrmMainREF.DescansoTela.Descanso = 0;
        }

        /// <summary>
        /// Both key overrides pass each key event to GBL.PreviewKeyDown with a null sender before
        /// the normal handling runs.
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
        /// Remembers the previous owner window for Closing, registers this window as the current
        /// owner and loads the info bar.
        /// </summary>
        private void frmListaDataCheque_Loaded(object sender, RoutedEventArgs e)
        {
            TelaOwnerFocus = GBL.TelaOwner;
            GBL.TelaOwner = this;
            GBL.FrmMainREF.DescansoTela.Descanso = 0;
            GBL.CarregaBarraInfo(grdBarraInfo);
        }

        /// <summary>
        /// Mouse movement resets the idle-screen counter, as the mouse-down handler below does.
        /// </summary>
        private void frmListaDataCheque_MouseMove(object sender, MouseEventArgs e)
        {
            GBL.FrmMainREF.DescansoTela.Descanso = 0;
        }

        private void frmListaDataCheque_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            GBL.FrmMainREF.DescansoTela.Descanso = 0;
        }

        #endregion
    }
}
