/*
 * Extends TextBox so that its TextType limits what can be entered. Typed text is filtered in
 * OnPreviewTextInput, pasted data in OnPaste, and the Space key is blocked at key level for
 * Number. FocusSelection decides where the caret goes or whether all text is selected, both when
 * keyboard focus arrives and on double-click. A click inside an unfocused instance only gives it
 * focus. Every Text change, from typing, paste, code or binding, runs through the overridden Text
 * metadata callback into OnTextChanged. OnTextChanged raises this class's own bubbling TextChanged
 * routed event, which shadows the inherited TextChanged member.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Draberix.Framework.Windows.Enumerates;
using System.Windows.Markup;
using System.Windows.Media;
using System.Windows.Threading;
using System.Windows.Interop;

namespace Draberix.Framework.Windows.Controls
{
    [Localizability(LocalizationCategory.Text)]
    [ContentProperty("Text")]
    public class DraberixTextInput : TextBox
    {
        #region Propriedades de dependência
        [EditorBrowsable(EditorBrowsableState.Always)]
        [Description("Determina qual o tipo de dados que o controle pode receber.")]
        [Category("DRABERIX Properties")]
        [Bindable(true)]
        public TextType TextType
        {
            get { return (TextType)GetValue(TextTypeProperty); }
            set { SetValue(TextTypeProperty, value); }
        }

        /// <summary>
        /// The coerce callback maps any value other than Number, Alphanumeric or Letter to Default,
        /// so TextType always reads back as one of those four.
        /// </summary>
        public static readonly DependencyProperty TextTypeProperty =
            DependencyProperty.Register("TextType", typeof(TextType),
            typeof(DraberixTextInput), new UIPropertyMetadata(TextType.Default,
                new PropertyChangedCallback(TextTypePropertyPropertyChanged),
                new CoerceValueCallback(CoerceTextTypeProperty)));

        [EditorBrowsable(EditorBrowsableState.Always)]
        [Description("Determina o comportamento do cursor quando o controle recebe foco.")]
        [Category("DRABERIX Properties")]
        [Bindable(true)]
        public FocusSelection FocusSelection
        {
            get { return (FocusSelection)GetValue(FocusSelectionProperty); }
            set { SetValue(FocusSelectionProperty, value); }
        }

        /// <summary>
        /// Defaults to SelectAll, so focusing or double-clicking selects the whole text unless
        /// changed.
        /// </summary>
        public static readonly DependencyProperty FocusSelectionProperty =
            DependencyProperty.Register("FocusSelection", typeof(FocusSelection),
            typeof(DraberixTextInput), new UIPropertyMetadata(FocusSelection.SelectAll));
        #endregion
        #region Eventos

        /// <summary>
        /// Handlers attach to the class's own TextChangedEvent, which carries the old and new
        /// strings. They do not attach to TextBoxBase's event.
        /// </summary>
        public event RoutedPropertyChangedEventHandler<string> TextChanged 
        {
            add { AddHandler(TextChangedEvent, value); }
            remove { this.RemoveHandler(TextChangedEvent, value); } 
        }

        static readonly RoutedEvent TextChangedEvent = EventManager.RegisterRoutedEvent(
            "TextChanged", RoutingStrategy.Bubble, typeof(RoutedPropertyChangedEventHandler<string>),
            typeof(DraberixTextInput));
        #endregion

        static DraberixTextInput()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(DraberixTextInput),
                new FrameworkPropertyMetadata(typeof(DraberixTextInput)));

            // Overriding Text's metadata attaches TextChangedCallback to every change of Text for
            // this type, with an empty string as default.
            TextProperty.OverrideMetadata(typeof(DraberixTextInput),
                new FrameworkPropertyMetadata(string.Empty, TextChangedCallback));
        }

        /// <summary>
        /// Construtor da classe.
        /// </summary>
        public DraberixTextInput()
        {
            TextWrapping = TextWrapping.NoWrap;
            // Starts Text as an empty string, so Text.Length is safe to read in the focus and
            // double-click handlers.
            Text = string.Empty;


            // Lets OnPaste check incoming data before the text box inserts it.
            DataObject.AddPastingHandler(this, this.OnPaste);

        }

        private static void TextChangedCallback(DependencyObject obj,
            DependencyPropertyChangedEventArgs args)
        {
            DraberixTextInput textInput = (DraberixTextInput)obj;
            RoutedPropertyChangedEventArgs<string> e = new RoutedPropertyChangedEventArgs<string>
                ((string)args.OldValue, (string)args.NewValue, TextChangedEvent);

            textInput.OnTextChanged(e);
        }

        /// <summary>
        /// Only Alphanumeric and Letter are checked here. When the new value fails IsAlphaNumeric
        /// or IsAlpha, the event is not raised, but Text keeps the new value, because this
        /// suppresses only the notification. Number and Default always raise the event.
        /// </summary>
        protected virtual void OnTextChanged(RoutedPropertyChangedEventArgs<string> e)
        {
            switch (TextType)
            {
                case TextType.Alphanumeric: if (!e.NewValue.IsAlphaNumeric()) return; break;
                case TextType.Letter: if (!e.NewValue.IsAlpha()) return; break;
            }

            RaiseEvent(e);
        }

        #region Eventos protegidos

        /// <summary>
        /// An unlisted value is stored as Default. Number, Alphanumeric and Letter pass through
        /// unchanged.
        /// </summary>
        private static object CoerceTextTypeProperty(DependencyObject d, object textType)
        {
            if ((TextType)textType != TextType.Number && (TextType)textType !=
            TextType.Alphanumeric && (TextType)textType != TextType.Letter)
                return TextType.Default;

            return textType;
        }

        private static void TextTypePropertyPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {

        }

        /// <summary>
        /// Walks up the visual tree from the clicked element to the first ancestor whose runtime
        /// type exactly matches this control's. If that instance does not already have focus, it is
        /// focused and the event is marked handled. That stops the click from placing the caret, so
        /// the FocusSelection applied in OnGotKeyboardFocus stays in effect. An OriginalSource that
        /// is not a UIElement skips the walk.
        /// </summary>
        protected override void OnPreviewMouseLeftButtonDown(MouseButtonEventArgs e)
        {
            DependencyObject dependencyObject = e.OriginalSource as UIElement;
            while (dependencyObject != null && dependencyObject.GetType() != this.GetType())
                dependencyObject = VisualTreeHelper.GetParent(dependencyObject);

            if (dependencyObject != null)
            {
                DraberixTextInput TIK = dependencyObject as DraberixTextInput;

                if (!TIK.IsKeyboardFocusWithin)
                {
                    TIK.Focus();
                    e.Handled = true;
                }
            }

            base.OnPreviewMouseLeftButtonDown(e);
        }

        /// <summary>
        /// FocusSelection is applied only when the focus event's original source is a
        /// DraberixTextInput, so focus moving to an inner element does not reset the caret. For
        /// SelectAll the caret is put at the end first, and then all text is selected.
        /// </summary>
        protected override void OnGotKeyboardFocus(KeyboardFocusChangedEventArgs e)
        {
            DraberixTextInput textInput = e.OriginalSource as DraberixTextInput;

            if (textInput != null)
            {
                switch (FocusSelection)
                {
                    case FocusSelection.CaretToBegin: CaretIndex = 0; break;
                    case FocusSelection.CaretToEnd: CaretIndex = Text.Length; break;
                    case FocusSelection.SelectAll:
                        CaretIndex = Text.Length;
                        SelectAll();
                        break;
                }
            }

            base.OnGotKeyboardFocus(e);
        }

        /// <summary>
        /// Applies the same FocusSelection rules on double-click, under the same original-source
        /// check, before the base handler runs.
        /// </summary>
        protected override void OnMouseDoubleClick(MouseButtonEventArgs e)
        {
            DraberixTextInput textInput = e.OriginalSource as DraberixTextInput;

            if (textInput != null)
            {
                switch (FocusSelection)
                {
                    case FocusSelection.CaretToBegin: CaretIndex = 0; break;
                    case FocusSelection.CaretToEnd: CaretIndex = Text.Length; break;
                    case FocusSelection.SelectAll:
                        CaretIndex = Text.Length;
                        SelectAll();
                        break;
                }
            }

            base.OnMouseDoubleClick(e);
        }

        /// <summary>
        /// The Insert key is swallowed, so overwrite mode cannot be toggled. In Number mode the
        /// Space key is also rejected here at key level.
        /// </summary>
        protected override void OnPreviewKeyDown(KeyEventArgs e)
        {
            if (e.Key == Key.Insert)
                e.Handled = true;

            if (e.Key.Equals(Key.Space) && (TextType.Equals(TextType.Number)))
                e.Handled = true;

            base.OnPreviewKeyDown(e);
        }

        protected override void OnPreviewKeyUp(KeyEventArgs e)
        {
            base.OnPreviewKeyUp(e);
        }

        /// <summary>
        /// A read-only box returns before base.OnPreviewTextInput, skipping both the filter and the
        /// base handler. Otherwise any typed chunk that fails the check for its TextType is marked
        /// handled and not inserted; Default is not filtered.
        /// </summary>
        protected override void OnPreviewTextInput(TextCompositionEventArgs e)
        {
            if (this.IsReadOnly)
                return;

            switch (TextType)
            {
                case TextType.Letter: if (!e.Text.IsAlpha()) e.Handled = true; break;
                case TextType.Alphanumeric: if (!e.Text.IsAlphaNumeric()) e.Handled = true; break;
                case TextType.Number: if (!e.Text.IsNumber()) e.Handled = true; break;
            }

            base.OnPreviewTextInput(e);
        }

        /// <summary>
        /// Checks the text of the pasted or dropped data object. If reading it fails or it holds
        /// no text, the empty string is checked instead. Default is not filtered here.
        /// </summary>
        void OnPaste(object sender, DataObjectPastingEventArgs e)
        {
            // The whole data object is checked as one string. If the check fails, the entire paste
            // is cancelled and no part of it is inserted; for example, "12a" into a Number box is
            // rejected when IsNumber returns false for it.
            string clipboard = string.Empty;
            try
            {
                clipboard = e.DataObject.GetData(DataFormats.UnicodeText) as string ?? string.Empty;
            }
            catch
            {
            }

            switch (TextType)
            {
                case TextType.Alphanumeric:
                    if (!clipboard.IsAlphaNumeric())
                        e.CancelCommand();
                    break;

                case TextType.Letter:
                    if (!clipboard.IsAlpha())
                        e.CancelCommand();
                    break;

                case TextType.Number:
                    if (!clipboard.IsNumber())
                        e.CancelCommand();
                    break;
            }
        }
        #endregion
    }
}
