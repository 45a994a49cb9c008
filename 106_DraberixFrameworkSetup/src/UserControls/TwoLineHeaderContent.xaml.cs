using System.Windows;
using System.Windows.Controls;

namespace Draberix.Framework.Setup.UserControls
{
    /// <summary>
    /// Interaction logic for TwoLineHeaderContent.xaml
    /// </summary>
    public partial class TwoLineHeaderContent : UserControl
    {
        /// <summary> 
        /// Identifies the Title dependency property. 
        /// </summary> 
        public static readonly DependencyProperty TitleProperty =             
            DependencyProperty.Register("Title", typeof(object), typeof(TwoLineHeaderContent), new UIPropertyMetadata(null)); 
 
        /// <summary> 
        /// Obtains or sets the Title to show the current step. 
        /// </summary> 
        [System.ComponentModel.Bindable(true)]
        public object Title 
        { 
            // Both lines are Labels bound to Content, so Title and SubTitle may be any object,
            // including UI elements.
            get { return GetValue(TitleProperty); } 
            set { SetValue(TitleProperty, value); } 
        }

        /// <summary> 
        /// Identifies the SubTitle dependency property. 
        /// </summary> 
        public static readonly DependencyProperty SubTitleProperty =
            DependencyProperty.Register("SubTitle", typeof(object), typeof(TwoLineHeaderContent), new UIPropertyMetadata(null)); 
 
        /// <summary> 
        /// Obtains or sets the SubTitle with a short description of the current step.  
        /// </summary> 
        [System.ComponentModel.Bindable(true)]
        public object SubTitle 
        { 
            get { return GetValue(SubTitleProperty); } 
            set { SetValue(SubTitleProperty, value); } 
        }

        /// <summary>
        /// The bindings find this control as their nearest UserControl ancestor, so no DataContext
        /// has to be set.
        /// </summary>
        public TwoLineHeaderContent()
        {
            this.InitializeComponent();

        }
    }
}
