/*
 * A WPF user control that loads its layout from markup when constructed and lets callers read or
 * replace its pctModelo image through PctModelo.
 */
namespace Draberix.Solus.MidiaIndoor {
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Media.Animation;
    
    
    /// <summary>
    /// Interaction logic for ucItemOrdenacaoGrade.xaml
    /// </summary>
    public partial class ucItemOrdenacaoGrade : System.Windows.Controls.UserControl {
        
        /// <summary>
        /// Gets and sets the pctModelo reference directly, with no null check and no change
        /// notification.
        /// </summary>
        public System.Windows.Controls.Image PctModelo {
            get { return pctModelo; }
            set { pctModelo = value; }
        }
        
        public ucItemOrdenacaoGrade() {
            InitializeComponent();
        }
    }
}
