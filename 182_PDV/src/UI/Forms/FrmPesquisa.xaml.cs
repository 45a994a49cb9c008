/*
 * Search window that acts as the global owner window while it is open and restores the previous
 * owner when it closes. On load it saves GBL.TelaOwner, puts itself in its place, fills the info
 * bar and focuses the value box. Key and closing events go to the shared GBL handlers.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using PDV.DL.Tabelas;
using Draberix.Framework.Windows;

namespace PDV.UI.Forms
{
    /// <summary>
    /// Lógica interna para FrmPesquisa.xaml
    /// </summary>
    public partial class FrmPesquisa : Window
    {
        /// <summary>
        /// Set on load and passed to GBL.ClosingTela, so it is still null if the window closes
        /// before Loaded runs.
        /// </summary>
        public Window TelaOwnerFocus;
        
        public FrmPesquisa()
        {
            InitializeComponent();
            
            Loaded += Pesquisa_Loaded;
        }
        private void Pesquisa_Loaded(object sender, RoutedEventArgs e)
        {
            // Must be read before the next line overwrites it, or this window would be saved as
            // its own previous owner.
            TelaOwnerFocus = GBL.TelaOwner;
            GBL.TelaOwner = frmPesquisa;
            GBL.CarregaBarraInfo(grdBarraInfo);
            cmbValue.Focus();
        }

        private void grdPesquisa_GotFocus(object sender, RoutedEventArgs e)
        {
            grdPesquisa.SelectedIndex = 0;
        }

        private void frmPesquisa_KeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            GBL.KeyDownTela(sender, e);
        }
        
        private void frmPesquisa_Closing(object sender, CancelEventArgs e)
        {
            GBL.ClosingTela(sender, e, TelaOwnerFocus);
        }

        protected override void OnPreviewKeyUp(System.Windows.Input.KeyEventArgs e)
        {
            GBL.PreviewKeyDown(null, e);

            base.OnPreviewKeyUp(e);
        }

        protected override void OnPreviewKeyDown(System.Windows.Input.KeyEventArgs e)
        {
            GBL.PreviewKeyDown(null, e);

            base.OnPreviewKeyDown(e);
        }

    }
}
