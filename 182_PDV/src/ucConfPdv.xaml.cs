/*
 * User control whose code-behind only calls InitializeComponent in its constructor, so its
 * content, layout and any bindings come from its markup rather than from code here.
 */
using Draberix.Automacao.ECF;
using Draberix.Automacao.Leitor;
using Draberix.Automacao.SAT;
using Draberix.Automacao.TEF;
using PDV.BL;
using PDV.UI.Forms;
using System.Windows.Controls;
using System.Windows.Interop;

namespace PDV
{
    /// <summary>
    /// Interaction logic for ucConfPdv.xaml
    /// </summary>
    public partial class ucConfPdv : UserControl
    {
        #region CONSTRUTOR / FINALIZADOR DE CLASSE

        public ucConfPdv()
        {
            InitializeComponent();
        }

        #endregion
    }
}
