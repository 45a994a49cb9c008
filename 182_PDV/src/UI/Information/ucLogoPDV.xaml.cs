/*
 * User control with no logic in code; its constructor just calls InitializeComponent, so
 * everything it shows comes from markup.
 */
using PDV.BL;
using PDV.UI.Forms;
using System.Windows.Controls;

namespace PDV.UI.Information
{
    /// <summary>
    /// Interaction logic for ucLogoPDV.xaml
    /// </summary>
    public partial class UcLogoPDV : UserControl
    {
        #region CONSTRUTOR / FINALIZADOR DE CLASSE

        public UcLogoPDV()
        {
            InitializeComponent();
        }

        #endregion
         
    }
}
