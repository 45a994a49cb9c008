using System.Windows;
using System.Windows.Controls;

namespace Draberix.Framework.Setup.UserControls
{
    /// <summary>
    /// Interaction logic for SimpleHeaderTemplate.xaml
    /// </summary>
    public partial class SimpleHeaderTemplate : UserControl
    {
        /// <summary> 
        /// Identifies the Title dependency property. 
        /// </summary> 
        public static readonly DependencyProperty TitleProperty =             
            DependencyProperty.Register("Title", typeof(object), typeof(SimpleHeaderTemplate), new UIPropertyMetadata(null)); 
 
        /// <summary> 
        /// Obtains or sets the Title of the header. 
        /// </summary> 
        [System.ComponentModel.Bindable(true)]
        public object Title 
        { 
            // Shown through a TextBlock, so a non-string value is shown as its text and null
            // leaves the header blank.
            get { return GetValue(TitleProperty); } 
            set { SetValue(TitleProperty, value); } 
        }
    
        public SimpleHeaderTemplate()
        {
            this.InitializeComponent();
        }

    }
}
