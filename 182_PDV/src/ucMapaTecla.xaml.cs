/*
 * User control whose constructor only calls InitializeComponent; it adds no fields, properties or
 * handlers in code.
 */
using PDV.BL;
using PDV.UI.Helpers;
using System.Windows.Controls;

namespace PDV
{
    /// <summary>
    /// Interaction logic for ucMapaTecla.xaml
    /// </summary>
    public partial class ucMapaTecla : UserControl
    {
        #region Contrutor / Finalizador

        public ucMapaTecla()
        {
            InitializeComponent();
        }

        #endregion
    }
}
