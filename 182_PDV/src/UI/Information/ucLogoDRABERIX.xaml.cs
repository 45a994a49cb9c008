/*
 * User control whose code-behind only loads its markup through InitializeComponent and keeps no
 * state or behaviour of its own.
 */
using PDV.BL;
using System.Windows.Controls;

namespace PDV.UI.Information
{
    /// <summary>
    /// Interaction logic for ucLogoDRABERIX.xaml
    /// </summary>
    public partial class UcLogoDRABERIX : UserControl
    {
        #region CONSTRUTOR / FINALIZADOR DE CLASSE
        
        public UcLogoDRABERIX()
        {
            InitializeComponent();
        }

        #endregion
         
    }
}
