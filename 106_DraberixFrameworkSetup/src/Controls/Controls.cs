/*
 * Defines two WPF controls for setup steps. Each draws its look from a default style keyed to its
 * own type, which its static constructor registers. Both send XAML child content into a
 * ContentArea dependency property instead of Content, make themselves their own DataContext so
 * template bindings can read their properties, and look up named template parts once the template
 * is applied. SetupStep also carries an image and a side-area brush, while SetupStepLarge carries
 * only the content area.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using System.Windows.Media;

namespace Draberix.Framework.Setup.Controls
{
    /// <summary>
    /// Step of Setup Process UserControl
    /// </summary>
    [TemplatePart(Name = "PART_ImagePresenter", Type = typeof(Image))]
    [TemplatePart(Name = "PART_ContentAreaPresenter", Type = typeof(ContentPresenter))]
    [ContentProperty("ContentArea")]
    public class SetupStep : HeaderedContentControl
    {
        /// <summary>
        /// Both fields are filled by OnApplyTemplate and stay null when the template has no part of
        /// that name and type.
        /// </summary>
        private Image _image;
        private ContentPresenter _contentArea;

        public static readonly DependencyProperty ContentAreaProperty = DependencyProperty.Register("ContentArea", typeof(object), typeof(SetupStep), new UIPropertyMetadata(null));
        public static readonly DependencyProperty ImageProperty = DependencyProperty.Register("Image", typeof(ImageSource), typeof(SetupStep), new UIPropertyMetadata(null));   
        /// <summary>
        /// Registered under the name Brush, while its CLR wrapper is SideAreaBrush.
        /// </summary>
        public static readonly DependencyProperty BrushProperty = DependencyProperty.Register("Brush", typeof(Brush), typeof(SetupStep), new UIPropertyMetadata(null));

        [Bindable(true)]
        public ImageSource Image { get { return (ImageSource)GetValue(ImageProperty); } set { SetValue(ImageProperty, value); } }

        [Bindable(true)]
        public Brush SideAreaBrush { get { return (Brush)GetValue(BrushProperty); } set { SetValue(BrushProperty, value); } }

        [Bindable(true)]
        public object ContentArea { get { return GetValue(ContentAreaProperty); } set { SetValue(ContentAreaProperty, value); } }
        
        static SetupStep()
        {
            // Makes WPF look up the theme style keyed to SetupStep; without it the inherited
            // HeaderedContentControl style applies and the template parts are never found.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(SetupStep), new FrameworkPropertyMetadata(typeof(SetupStep)));
        }

        public SetupStep()
        {
            // Bindings in the template and in child content with no explicit source then resolve
            // against this control, overriding any DataContext a parent would pass down.
            DataContext = this;
        }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            // The as casts yield null for a missing or mistyped part, so a template without these
            // parts still applies.
            _image = GetTemplateChild("PART_ImagePresenter") as Image;
            _contentArea = GetTemplateChild("PART_ContentAreaPresenter") as ContentPresenter;
        }
    }

    /// <summary>
    /// Step of Setup Process UserControl - Large Size
    /// </summary>
    [TemplatePart(Name = "PART_ContentAreaPresenter", Type = typeof(ContentPresenter))]
    [ContentProperty("ContentArea")]
    public class SetupStepLarge : HeaderedContentControl
    {
        private ContentPresenter _contentArea;

        public static readonly DependencyProperty ContentAreaProperty = DependencyProperty.Register("ContentArea", typeof(object), typeof(SetupStepLarge), new UIPropertyMetadata(null));

        [Bindable(true)]
        public object ContentArea { get { return GetValue(ContentAreaProperty); } set { SetValue(ContentAreaProperty, value); } }

        static SetupStepLarge()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(SetupStepLarge), new FrameworkPropertyMetadata(typeof(SetupStepLarge)));
        }

        public SetupStepLarge()
        {
            // As in SetupStep, child content binds to this control unless a source is given.
            DataContext = this;
        }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            _contentArea = GetTemplateChild("PART_ContentAreaPresenter") as ContentPresenter;
        }
    }   
}
