/*
 * Window whose code only fills its info bar grid through GBL.CarregaBarraInfo once it has loaded.
 */
using System.Windows;
using System.Windows.Controls;
using PDV.BL;

namespace PDV.UI.Forms
{
    /// <summary>
    /// Lógica interna para FrmModeloTela.xaml
    /// </summary>
    public partial class FrmModeloTela : Window
    {
        public FrmModeloTela()
        {
            this.InitializeComponent();
        }

        private void frmModeloTela_Loaded(object sender, RoutedEventArgs e)
        {
            GBL.CarregaBarraInfo(grdBarraInfo);
        }
    }
}
