using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace Draberix.Framework.Setup.UserControls
{
    /// <summary>
    /// Interaction logic for TwoLineIllustratedHeaderTemplate.xaml
    /// </summary>
    public partial class TwoLineIllustratedHeaderTemplate : UserControl
    {

        /// <summary> 
        /// Identifies the Header dependency property. 
        /// </summary> 
        public static readonly DependencyProperty HeaderProperty =             
            DependencyProperty.Register("Header", typeof(Brush), typeof(TwoLineIllustratedHeaderTemplate), new UIPropertyMetadata(null)); 
 
        /// <summary> 
        /// Obtains or sets the header. 
        /// </summary> 
        [System.ComponentModel.Bindable(true)]
        public Brush Header 
        { 
            // Paints the Border behind title, subtitle and icon; null leaves the background
            // transparent.
            get { return (Brush)GetValue(HeaderProperty); } 
            set { SetValue(HeaderProperty, value); } 
        }

        /// <summary> 
        /// Identifies the Icon dependency property. 
        /// </summary> 
        public static readonly DependencyProperty IconProperty =          
            DependencyProperty.Register("Icon", typeof(ImageSource), typeof(TwoLineIllustratedHeaderTemplate), new UIPropertyMetadata(null)); 
 
        /// <summary> 
        /// Obtains or sets the icon. 
        /// </summary> 
        [System.ComponentModel.Bindable(true)]
        public ImageSource Icon 
        { 
            // Shown in the right column, scaled uniformly to at most 48 pixels high; a null icon
            // has no size, so the Auto column takes no width.
            get { return (ImageSource)GetValue(IconProperty); } 
            set { SetValue(IconProperty, value); } 
        }
        /// <summary> 
        /// Identifies the Title dependency property. 
        /// </summary> 
        public static readonly DependencyProperty TitleProperty =             
            DependencyProperty.Register("Title", typeof(object), typeof(TwoLineIllustratedHeaderTemplate), new UIPropertyMetadata(null)); 
 
        /// <summary> 
        /// Obtains or sets the Title to show the current step. 
        /// </summary> 
        [System.ComponentModel.Bindable(true)]
        public object Title 
        { 
            // Title goes into a TextBlock and is shown as text, while SubTitle goes into a Label
            // and may hold any content.
            get { return GetValue(TitleProperty); } 
            set { SetValue(TitleProperty, value); } 
        }
        /// <summary> 
        /// Identifies the SubTitle dependency property. 
        /// </summary> 
        public static readonly DependencyProperty SubTitleProperty =
            DependencyProperty.Register("SubTitle", typeof(object), typeof(TwoLineIllustratedHeaderTemplate), new UIPropertyMetadata(null)); 
 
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
        /// Every binding finds this control as its nearest UserControl ancestor, so no DataContext
        /// is needed.
        /// </summary>
        public TwoLineIllustratedHeaderTemplate()
        {
            this.InitializeComponent();
        }
    }
}
