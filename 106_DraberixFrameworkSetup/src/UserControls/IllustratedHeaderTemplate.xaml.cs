/*
 * Code-behind for a XAML user control that shows a header made of a title, an icon image and a
 * header brush. The three bindable dependency properties default to null and are exposed for the
 * markup that InitializeComponent loads.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.ComponentModel;

namespace Draberix.Framework.Setup.UserControls
{
    /// <summary>
    /// Interaction logic for IllustratedHeaderTemplate.xaml
    /// </summary>
    public partial class IllustratedHeaderTemplate : UserControl
    {
        public static readonly DependencyProperty IconProperty = DependencyProperty.Register("Icon", typeof(ImageSource), typeof(IllustratedHeaderTemplate), new UIPropertyMetadata(null));
        /// <summary>
        /// Registered as Header with type Brush, so it holds a fill and not header text; Title
        /// carries the text.
        /// </summary>
        public static readonly DependencyProperty HeaderProperty = DependencyProperty.Register("Header", typeof(Brush), typeof(IllustratedHeaderTemplate), new UIPropertyMetadata(null));

        public static readonly DependencyProperty TitleProperty = DependencyProperty.Register("Title", typeof(String), typeof(IllustratedHeaderTemplate), new UIPropertyMetadata(null));

        [Bindable(true)]
        public String Title { get { return (String)GetValue(TitleProperty); } set { SetValue(TitleProperty, value); } }

        [Bindable(true)]
        public Brush Header { get { return (Brush)GetValue(HeaderProperty); } set { SetValue(HeaderProperty, value); } }

        [Bindable(true)]
        public ImageSource Icon { get { return (ImageSource)GetValue(IconProperty); } set { SetValue(IconProperty, value); } }

        public IllustratedHeaderTemplate()
        {
            InitializeComponent();
        }
    }
}
