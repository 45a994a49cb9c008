/*
 * A WPF user control with no behavior of its own: its constructor only loads the content defined
 * in its markup.
 */
namespace Draberix.Solus.MidiaIndoor {
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Media.Animation;
    
    
    /// <summary>
    /// Interaction logic for ucMidiaNoticia.xaml
    /// </summary>
    public partial class ucMidiaNoticia : System.Windows.Controls.UserControl {
        
        public ucMidiaNoticia() {
            InitializeComponent();
        }
    }
}
