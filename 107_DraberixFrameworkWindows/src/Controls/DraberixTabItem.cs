/*
 * Extends TabItem with dependency properties for a tooltip (content, visibility and show
 * duration), a header image and the close button's visibility, plus a plain event for closing. The
 * static constructor points the default style lookup at this type, so the tab takes its look from
 * a style keyed to DraberixTabItem rather than the stock TabItem one. The close handlers in
 * DraberixTabItemEvent remove the tab from its TabControl first and only then call
 * OnButtonClose_Click, so subscribers to OnButtonCloseClick are told after the tab is already gone
 * from Items.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace Draberix.Framework.Windows.Controls
{
    /// <summary>
    /// Tab header with an image, an optional close button and a context menu to close this tab or
    /// the others. Its template is in DraberixTabItem.xaml.
    /// </summary>
    public class DraberixTabItem : TabItem
    {
        #region Dependency Property
        [DebuggerNonUserCode]
        [EditorBrowsable(EditorBrowsableState.Always)]
        [Description("Indica o tempo que mostra a tooltip.")]
        [Category("DRABERIX Properties")]
        [Bindable(true)]
        public Int32 ToolTipContentPresenter1ShowDuration
        {
            get { return (Int32)GetValue(ToolTipContentPresenter1ShowDurationProperty); }
            set { SetValue(ToolTipContentPresenter1ShowDurationProperty, value); }
        }

        /// <summary>
        /// Defaults to 5000. The value is neither validated nor coerced, so zero or negative
        /// numbers are stored as given.
        /// </summary>
        public static readonly DependencyProperty ToolTipContentPresenter1ShowDurationProperty =
            DependencyProperty.Register("ToolTipContentPresenter1ShowDuration", typeof(Int32),
            typeof(DraberixTabItem), new UIPropertyMetadata(5000));

        [DebuggerNonUserCode]
        [EditorBrowsable(EditorBrowsableState.Always)]
        [Description("Indica se mostra a tooltip.")]
        [Category("DRABERIX Properties")]
        [Bindable(true)]
        public Visibility ToolTipContentPresenter1Visibility
        {
            get { return (Visibility)GetValue(ToolTipContentPresenter1VisibilityProperty); }
            set { SetValue(ToolTipContentPresenter1VisibilityProperty, value); }
        }

        /// <summary>
        /// Defaults to Collapsed, so the tooltip stays hidden unless a caller sets this to Visible.
        /// </summary>
        public static readonly DependencyProperty ToolTipContentPresenter1VisibilityProperty =
            DependencyProperty.Register("ToolTipContentPresenter1Visibility", typeof(Visibility),
            typeof(DraberixTabItem), new UIPropertyMetadata(Visibility.Collapsed));

        [DebuggerNonUserCode]
        [EditorBrowsable(EditorBrowsableState.Always)]
        [Description("ToolTipContentPresenter1")]
        [Category("DRABERIX Properties")]
        [Bindable(true)]
        public object ToolTipContentPresenter1
        {
            get { return GetValue(ToolTipContentPresenter1Property); }
            set { SetValue(ToolTipContentPresenter1Property, value); }
        }

        /// <summary>
        /// Typed as object so the tooltip can hold a string or any element; it defaults to null.
        /// </summary>
        public static readonly DependencyProperty ToolTipContentPresenter1Property =
            DependencyProperty.Register("ToolTipContentPresenter1", typeof(Object),
            typeof(DraberixTabItem), new PropertyMetadata(null));

        /// <summary>
        /// Points the default style key at this type so the style in DraberixTabItem.xaml applies.
        /// </summary>
        static DraberixTabItem()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(DraberixTabItem),
                new FrameworkPropertyMetadata(typeof(DraberixTabItem)));
        }

        [DebuggerNonUserCode]
        [EditorBrowsable(EditorBrowsableState.Always)]
        [Description("Imagem.")]
        [Category("DRABERIX Properties")]
        [Bindable(true)]
        public ImageSource ImageDRABERIX
        {
            get { return (ImageSource)GetValue(ImageDRABERIXProperty); }
            set { SetValue(ImageDRABERIXProperty, value); }
        }

        /// <summary>
        /// Defaults to null, so a tab shows no image until one is assigned.
        /// </summary>
        public static readonly DependencyProperty ImageDRABERIXProperty =
            DependencyProperty.Register("ImageDRABERIX", typeof(ImageSource),
            typeof(DraberixTabItem), new UIPropertyMetadata(null));

        [DebuggerNonUserCode]
        [EditorBrowsable(EditorBrowsableState.Always)]
        [Description("Indica se mostra o botão fechar.")]
        [Category("DRABERIX Properties")]
        [Bindable(true)]
        public Visibility CloseButtonDRABERIXVisibility
        {
            get { return (Visibility)GetValue(CloseButtonDRABERIXVisibilityProperty); }
            set { SetValue(CloseButtonDRABERIXVisibilityProperty, value); }
        }

        /// <summary>
        /// Defaults to Visible. ctxmnui_Loaded copies this value onto the context-menu control when
        /// that control loads, so hiding the close button also hides that menu entry. The copy
        /// happens only at load, so later changes here do not reach a menu that has already loaded.
        /// </summary>
        public static readonly DependencyProperty CloseButtonDRABERIXVisibilityProperty =
            DependencyProperty.Register("CloseButtonDRABERIXVisibility", typeof(Visibility),
            typeof(DraberixTabItem), new UIPropertyMetadata(Visibility.Visible));

        /// <summary>
        /// A plain CLR event, not a routed event: it does not bubble, and only handlers attached
        /// directly to this tab instance hear it.
        /// </summary>
        public event RoutedEventHandler OnButtonCloseClick;
        /// <summary>
        /// Raises OnButtonCloseClick with a new RoutedEventArgs instead of passing e on, so
        /// handlers get no routed-event data from the click. The sender is forwarded unchanged: it
        /// is the clicked control for a single close, and the removed tab itself for close-others.
        /// Nothing happens when no handler is attached.
        /// </summary>
        public void OnButtonClose_Click(object sender, RoutedEventArgs e)
        {
            if (OnButtonCloseClick != null)
                OnButtonCloseClick(sender, new RoutedEventArgs());
        }

        #endregion
    }
}
