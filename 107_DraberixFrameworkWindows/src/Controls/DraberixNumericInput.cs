/*
 * Implements a WPF TextBox that accepts only integer or decimal numbers, with a comma as the
 * decimal separator, and keeps a decimal NumericValue parsed from its text. Keystrokes are
 * filtered in OnPreviewKeyDown and OnPreviewTextInput, which may drop the input or rewrite Text
 * and move the caret before the TextBox inserts the typed character; pastes are filtered in
 * OnPaste. Every Text assignment passes CoerceTextCallBack, which blanks invalid text, and, when
 * the value changes, TextChangedCallback, which reparses NumericValue. NumberType, OnlyPositive
 * and NumberLength together set MaxLength, and on losing focus the text is reformatted from
 * NumericValue. Each property change is re-raised as a routed event exposed through the add/remove
 * wrappers at the end.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Markup;
using Draberix.Framework.Windows.Enumerates;
using System.ComponentModel;
using Draberix.Framework.Core;
using System.Windows.Controls;
using System.Windows.Input;

namespace Draberix.Framework.Windows.Controls {
    /// <summary>
    /// Content placed between the control's XAML tags is assigned to Text, so it goes through the
    /// same coercion as typed input.
    /// </summary>
    [ContentProperty("Text")]
    public class DraberixNumericInput : TextBox {

        #region DependencyProperty`s
   
        /// <summary>
        /// Kept in step with Text by OnTextChanged and OnLostFocus, parsed with the precision of
        /// the current NumberType and with RoundingRule.
        /// </summary>
        public static readonly DependencyProperty NumericValueProperty;
        [Description("Valor numérico do controle"), Category("DRABERIX Properties"), Bindable(true)]
        public decimal NumericValue {
            get { return (decimal)GetValue(NumericValueProperty); }
            set { SetValue(NumericValueProperty, value); }
        }

        /// <summary>
        /// Integer or Decimal; it selects the parsing precision, whether a comma can be typed, and
        /// whether MaxLength reserves a character for the separator.
        /// </summary>
        public static readonly DependencyProperty NumberTypeProperty;
        [EditorBrowsable(EditorBrowsableState.Always), Description("Determina qual o tipo de dados que o controle pode receber."), Category("DRABERIX Properties"), Bindable(true)]
        public NumberType NumberType {
            get { return (NumberType)GetValue(NumberTypeProperty); }
            set { SetValue(NumberTypeProperty, value); }
        }

        /// <summary>
        /// Read by OnGotKeyboardFocus and OnMouseDoubleClick to place the caret or select
        /// everything.
        /// </summary>
        public static readonly DependencyProperty FocusSelectionProperty;
        [EditorBrowsable(EditorBrowsableState.Always), Description("Determina o comportamento do cursor quando o controle recebe foco."), Category("DRABERIX Properties"), Bindable(true)]
        public FocusSelection FocusSelection {
            get { return (FocusSelection)GetValue(FocusSelectionProperty); }
            set { SetValue(FocusSelectionProperty, value); }
        }

        /// <summary>
        /// Passed unchanged to the ToDecimal and ToDecimalFormat extensions whenever text is parsed
        /// or reformatted.
        /// </summary>
        public static readonly DependencyProperty RoundingRuleProperty;
        [Description("Regra de arredondamento de números decimais"), Category("DRABERIX Properties"), Bindable(true)]
        public RoundingRule RoundingRule {
            get { return (RoundingRule)GetValue(RoundingRuleProperty); }
            set { SetValue(RoundingRuleProperty, value); }
        }

        /// <summary>
        /// Digit budget for the whole number, coerced by NumberType and added to the sign and
        /// separator allowances to form MaxLength.
        /// </summary>
        public static readonly DependencyProperty NumberLengthProperty;
        [Description("Tamanho máximo do número inserido."), Category("DRABERIX Properties"), Bindable(true)]
        public int NumberLength {
            get { return (int)GetValue(NumberLengthProperty); }
            set { SetValue(NumberLengthProperty, value); }
        }

        /// <summary>
        /// Digits kept after the comma; coerced against NumberLength and used both to limit typing
        /// and as the rounding precision.
        /// </summary>
        public static readonly DependencyProperty DecimalPlacesProperty;
        [Description("Quantidade de casas após do separador decimal."), Category("DRABERIX Properties"), Bindable(true)]
        public int DecimalPlaces {
            get { return (int)GetValue(DecimalPlacesProperty); }
            set { SetValue(DecimalPlacesProperty, value); }
        }

        /// <summary>
        /// When true, a minus is refused, text must satisfy IsPositiveNumber, and MaxLength
        /// reserves no room for a sign.
        /// </summary>
        public static readonly DependencyProperty OnlyPositiveProperty;
        [Description("Permite apenas números positivos"), Category("DRABERIX Properties"), Bindable(true)]
        public bool OnlyPositive {
            get { return (bool)GetValue(OnlyPositiveProperty); }
            set { SetValue(OnlyPositiveProperty, value); }
        }
        #endregion
       
        #region Routed Events

        /// <summary>
        /// NumberType, DecimalPlaces, Text and NumericValue changes bubble to ancestors;
        /// OnlyPositive and NumberLength changes are raised directly on this control only.
        /// </summary>
        public static readonly RoutedEvent NumberTypeChangedEvent;
        public static readonly RoutedEvent OnlyPositiveChangedEvent;
        public static readonly RoutedEvent NumberLengthChangedEvent;
        public static readonly RoutedEvent DecimalPlacesChangedEvent;
        /// <summary>
        /// This field and the TextChanged event below hide the members of the same name inherited
        /// from TextBoxBase; handlers attached through this type's TextChanged receive
        /// RoutedPropertyChangedEventArgs&lt;string&gt; carrying the old and new text.
        /// </summary>
        public static readonly RoutedEvent TextChangedEvent;
        public static readonly RoutedEvent NumericValueChangedEvent;
        #endregion

        /// <summary>
        /// WPF does not run change callbacks for default values, so the MaxLength computation in
        /// the NumberType, OnlyPositive and NumberLength handlers only runs once one of those
        /// properties is set to a different value.
        /// </summary>
        static DraberixNumericInput() {
            #region DependencyProperty Registration

            NumericValueProperty = DependencyProperty.Register("NumericValue", typeof(decimal),
                typeof(DraberixNumericInput), new FrameworkPropertyMetadata(decimal.Zero,
                new PropertyChangedCallback(OnNumericValueChanged)));


            NumberTypeProperty = DependencyProperty.Register("NumberType", typeof(NumberType),
                typeof(DraberixNumericInput), new UIPropertyMetadata(NumberType.Integer,
                    new PropertyChangedCallback(OnNumberTypeChanged), new CoerceValueCallback(CoerceNumberType)));

            FocusSelectionProperty = DependencyProperty.Register("FocusSelection", typeof(FocusSelection),
                typeof(DraberixNumericInput), new UIPropertyMetadata(FocusSelection.SelectAll));

            RoundingRuleProperty = DependencyProperty.Register("RoundingRule", typeof(RoundingRule),
                typeof(DraberixNumericInput), new UIPropertyMetadata(RoundingRule.AwayFromZero));

            // NumberLength is coerced against the NumberType in effect when it is set; the
            // NumberType handler does not call CoerceValue, so a later type change does not clamp
            // it again.
            NumberLengthProperty = DependencyProperty.Register("NumberLength", typeof(int),
                typeof(DraberixNumericInput), new UIPropertyMetadata(15,
                    new PropertyChangedCallback(OnNumberLengthChanged), new CoerceValueCallback(CoerceNumberLength)));

            // DecimalPlaces is coerced against the NumberLength in effect when it is set and is
            // not re-coerced by later NumberLength changes.
            DecimalPlacesProperty = DependencyProperty.Register("DecimalPlaces", typeof(int),
                typeof(DraberixNumericInput), new UIPropertyMetadata(2,
                    new PropertyChangedCallback(OnDecimalPlacesChanged), new CoerceValueCallback(CoerceDecimalPlaces)));

            OnlyPositiveProperty = DependencyProperty.Register("OnlyPositive", typeof(bool),
                typeof(DraberixNumericInput), new UIPropertyMetadata(false,
                    new PropertyChangedCallback(OnOnlyPositiveChanged)));
            #endregion

            #region RoutedEvent Registration

            NumberTypeChangedEvent = EventManager.RegisterRoutedEvent("NumberTypeChanged", RoutingStrategy.Bubble, typeof(RoutedPropertyChangedEventHandler<NumberType>), typeof(DraberixNumericInput));
            OnlyPositiveChangedEvent = EventManager.RegisterRoutedEvent("OnlyPositiveChanged", RoutingStrategy.Direct, typeof(RoutedPropertyChangedEventHandler<Boolean>), typeof(DraberixNumericInput));
            NumberLengthChangedEvent = EventManager.RegisterRoutedEvent("NumberLengthChanged", RoutingStrategy.Direct, typeof(RoutedPropertyChangedEventHandler<int>), typeof(DraberixNumericInput));
            DecimalPlacesChangedEvent = EventManager.RegisterRoutedEvent("DecimalPlacesChanged", RoutingStrategy.Bubble, typeof(RoutedPropertyChangedEventHandler<int>), typeof(DraberixNumericInput));
            TextChangedEvent = EventManager.RegisterRoutedEvent("TextChanged", RoutingStrategy.Bubble, typeof(RoutedPropertyChangedEventHandler<string>), typeof(DraberixNumericInput));
            NumericValueChangedEvent = EventManager.RegisterRoutedEvent("NumericValueChanged", RoutingStrategy.Bubble, typeof(RoutedPropertyChangedEventHandler<decimal>), typeof(DraberixNumericInput));

            #endregion

            // Makes default style lookup use this type as the key rather than TextBox.
            FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(DraberixNumericInput), new FrameworkPropertyMetadata(typeof(DraberixNumericInput)));
            // Overriding Text's metadata routes every assignment, including those made by the key
            // handlers below, through CoerceTextCallBack and then TextChangedCallback.
            TextProperty.OverrideMetadata(typeof(DraberixNumericInput), new FrameworkPropertyMetadata(string.Empty,
                 new PropertyChangedCallback(TextChangedCallback), new CoerceValueCallback(CoerceTextCallBack)));
        }

        #region Constructors
        /// <summary>
        /// _caret holds a caret position saved before Text is reassigned and restored afterwards;
        /// _minus and _separator are 0 or 1 extra characters counted into MaxLength for a sign and
        /// a comma.
        /// </summary>
        int _caret = 0, _minus = 0, _separator = 0;

        /// <summary>
        /// Right-aligns the digits, keeps them on one line and hooks OnPaste into the DataObject
        /// pasting event.
        /// </summary>
        public DraberixNumericInput() {
             this.HorizontalContentAlignment = System.Windows.HorizontalAlignment.Right;
                TextWrapping = TextWrapping.NoWrap;
                this.Text = string.Empty;
            DataObject.AddPastingHandler(this, this.OnPaste);
        }

 
        #endregion

        #region Dependency Property`s Callbacks&Overrides

        private static object CoerceNumberType(DependencyObject d, object numberType) {
            return numberType;

        }

        /// <summary>
        /// Each static callback follows the same pattern: wrap old and new values in
        /// RoutedPropertyChangedEventArgs for the matching routed event and pass them to a
        /// protected virtual instance method, which does the work and raises the event; an override
        /// that skips the base call suppresses the event.
        /// </summary>
        private static void OnNumberTypeChanged(DependencyObject obj, DependencyPropertyChangedEventArgs args) {

            var currentControl = (DraberixNumericInput)obj;

            RoutedPropertyChangedEventArgs<NumberType> e = new RoutedPropertyChangedEventArgs<NumberType>((NumberType)args.OldValue, (NumberType)args.NewValue, DraberixNumericInput.NumberTypeChangedEvent);

            currentControl.OnNumberTypeChanged(e);
        }

        /// <summary>
        /// Recomputes MaxLength from all three inputs, not just the changed one. Example: Decimal,
        /// OnlyPositive false and NumberLength 15 give 15 + 1 + 1 = 17 characters; Integer with
        /// OnlyPositive true gives 15.
        /// </summary>
        protected virtual void OnNumberTypeChanged(RoutedPropertyChangedEventArgs<NumberType> e) {

            _separator = NumberType.Equals(NumberType.Decimal) ? 1 : 0;
            _minus = OnlyPositive ? 0 : 1;

            MaxLength = NumberLength + _minus + _separator;

            RaiseEvent(e);
        }

        private static void OnOnlyPositiveChanged(DependencyObject obj, DependencyPropertyChangedEventArgs args) {

            var currentControl = (DraberixNumericInput)obj;

            RoutedPropertyChangedEventArgs<bool> e = new RoutedPropertyChangedEventArgs<bool>((bool)args.OldValue, (bool)args.NewValue, DraberixNumericInput.OnlyPositiveChangedEvent);

            currentControl.OnOnlyPositiveChanged(e);
        }

        /// <summary>
        /// Same MaxLength recomputation as OnNumberTypeChanged, so the sign allowance drops to 0 as
        /// soon as negatives are disallowed; the current text is not touched.
        /// </summary>
        protected virtual void OnOnlyPositiveChanged(RoutedPropertyChangedEventArgs<bool> e) {

            _separator = NumberType.Equals(NumberType.Decimal) ? 1 : 0;
            _minus = OnlyPositive ? 0 : 1;

            MaxLength = NumberLength + _minus + _separator;

            RaiseEvent(e);
        }

        /// <summary>
        /// Clamps to 1..15 for Integer and 1..20 for Decimal; for example 25 on a Decimal control
        /// becomes 20 and 0 becomes 1. Any other NumberType value is returned unclamped.
        /// </summary>
        private static object CoerceNumberLength(DependencyObject obj, object numberLength) {

            var currentControl = (DraberixNumericInput)obj;

            int number = (int)numberLength;

            switch (currentControl.NumberType) {
                case NumberType.Integer:
                    number = Math.Max(1, Math.Min(15, number));
                    break;
                case NumberType.Decimal:
                    number = Math.Max(1, Math.Min(20, number));
                    break;
                default:
                    break;
            }

            return number;
        }

        private static void OnNumberLengthChanged(DependencyObject obj, DependencyPropertyChangedEventArgs args) {

            var currentControl = (DraberixNumericInput)obj;

            RoutedPropertyChangedEventArgs<int> e = new RoutedPropertyChangedEventArgs<int>((int)args.OldValue, (int)args.NewValue, DraberixNumericInput.NumberLengthChangedEvent);

            currentControl.OnNumberLengthChanged(e);
        }

        /// <summary>
        /// Reruns the MaxLength formula with the coerced length; DecimalPlaces is not re-coerced
        /// here.
        /// </summary>
        protected virtual void OnNumberLengthChanged(RoutedPropertyChangedEventArgs<int> e) {

            _separator = NumberType.Equals(NumberType.Decimal) ? 1 : 0;
            _minus = OnlyPositive ? 0 : 1;

            MaxLength = NumberLength + _minus + _separator;

            RaiseEvent(e);
        }

        /// <summary>
        /// Caps DecimalPlaces at 5, or at NumberLength - 1 when NumberLength is 5 or less, so at
        /// least one digit remains for the integer part; negatives become 0. Example: NumberLength
        /// 3 with 4 requested gives 2; NumberLength 10 with 7 requested gives 5.
        /// </summary>
        private static object CoerceDecimalPlaces(DependencyObject obj, object decimalPlaces) {

            var currentControl = (DraberixNumericInput)obj;

            int number = (int)decimalPlaces;

            if (currentControl.NumberLength > 5) {
                number = Math.Max(0, Math.Min(5, number));
            } else {
                number = Math.Max(0, Math.Min(currentControl.NumberLength - 1, number));
            }
            return number;
        }

        private static void OnDecimalPlacesChanged(DependencyObject obj, DependencyPropertyChangedEventArgs args) {

            var currentControl = (DraberixNumericInput)obj;

            RoutedPropertyChangedEventArgs<int> e = new RoutedPropertyChangedEventArgs<int>((int)args.OldValue, (int)args.NewValue, DraberixNumericInput.DecimalPlacesChangedEvent);

            currentControl.OnDecimalPlacesChanged(e);
        }

        /// <summary>
        /// Only raises the event, because MaxLength counts the separator by NumberType rather than
        /// by DecimalPlaces.
        /// </summary>
        protected virtual void OnDecimalPlacesChanged(RoutedPropertyChangedEventArgs<int> e) {

            RaiseEvent(e);
        }

        /// <summary>
        /// Text whose first comma is its last character, such as "12,", and empty text (IndexOf
        /// gives -1, equal to Length - 1) skip validation so a number can be typed through its
        /// separator. Other text is kept only if IsPositiveNumber (under OnlyPositive) or IsNumber
        /// accepts it; otherwise Text is coerced to empty.
        /// </summary>
        private static object CoerceTextCallBack(DependencyObject d, object baseValue) {

            String text = (String)baseValue;

            DraberixNumericInput obj = (DraberixNumericInput)d;

            if (!(text.IndexOf(",") == text.Length - 1)) {
                if (obj.OnlyPositive) {
                    if (!text.IsPositiveNumber()) {
                        return string.Empty;
                    } else {
                        return text;
                    }
                } else {
                    if (!text.IsNumber()) {
                        return string.Empty;
                    } else {
                        return text;
                    }
                }
            } else {
                return baseValue;
            }
        }

        private static void TextChangedCallback(DependencyObject obj, DependencyPropertyChangedEventArgs args) {

            var currentControl = (DraberixNumericInput)obj;

            RoutedPropertyChangedEventArgs<string> e = new RoutedPropertyChangedEventArgs<string>((string)args.OldValue, (string)args.NewValue, DraberixNumericInput.TextChangedEvent);

            currentControl.OnTextChanged(e);
        }

        /// <summary>
        /// Reparses NumericValue on each text change, with precision 0 for Integer and
        /// DecimalPlaces for Decimal, then raises this type's TextChangedEvent; any other
        /// NumberType leaves NumericValue unchanged.
        /// </summary>
        protected virtual void OnTextChanged(RoutedPropertyChangedEventArgs<string> e) {

            String text = e.NewValue;

            switch (NumberType) {
                case NumberType.Integer:
                    NumericValue = text.ToDecimal(0, RoundingRule);
                    break;
                case NumberType.Decimal:
                    // A trailing comma is completed to ",0" so "12," parses as "12,0"; empty text
                    // also takes the else branch and is left empty by Replace.
                    if (!(text.IndexOf(",") == text.Length - 1)) {
                        NumericValue = text.ToDecimal(DecimalPlaces, RoundingRule);
                    } else {
                        NumericValue = text.Replace(",", ",0").ToDecimal(DecimalPlaces, RoundingRule);
                    }

                    break;
                default:
                    break;
            }

            RaiseEvent(e);
        }

        private static void OnNumericValueChanged(DependencyObject obj, DependencyPropertyChangedEventArgs args) {

            var currentControl = (DraberixNumericInput)obj;

            RoutedPropertyChangedEventArgs<decimal> e = new RoutedPropertyChangedEventArgs<decimal>((decimal)args.OldValue, (decimal)args.NewValue, DraberixNumericInput.NumericValueChangedEvent);

            currentControl.OnNumericValueChanged(e);
        }

        /// <summary>
        /// Only raises the event; setting NumericValue from code or a binding does not rewrite
        /// Text, and the next text change or focus loss recomputes it from Text.
        /// </summary>
        protected virtual void OnNumericValueChanged(RoutedPropertyChangedEventArgs<decimal> e) {

            RaiseEvent(e);
        }

        /// <summary>
        /// Runs before the TextBox acts on the key, so moving the caret here changes which
        /// character Backspace or Delete removes; base is called even for keys already marked
        /// handled.
        /// </summary>
        protected override void OnPreviewKeyDown(KeyEventArgs e) {

            //Desabilitando o "INSERT"
            if (e.Key == Key.Insert) e.Handled = true;

            if (e.Key == Key.Back) {

                //Regra de extração de caracteres no DECIMAL
                if (NumberType.Equals(NumberType.Decimal)) {

                    // With the caret just after the comma, Backspace would erase the separator;
                    // stepping left makes it erase the last integer digit instead. Example:
                    // "12,50" with caret 3 moves to 2 and becomes "1,50". A lone comma is left as
                    // it is.
                    if (CaretIndex == Text.IndexOf(",") + 1 && CaretIndex > 0) {
                        if (Text != ",") {
                            CaretIndex--;
                        }
                    }
                }
            }

            //Desabilitando o "SPACE"
            if (e.Key.Equals(Key.Space)) e.Handled = true;

            //Regra de substituição de caracteres DEL
            if (e.Key == Key.Delete) {

                //Regra de extração de caracteres no DECIMAL
                if (NumberType.Equals(NumberType.Decimal)) {

                    // Mirror of the Backspace rule: with the caret just before the comma, stepping
                    // right makes Delete remove the first decimal digit, so "12,50" with caret 2
                    // becomes "12,0".
                    if (CaretIndex == Text.IndexOf(",")) {
                        if (Text != ",") {
                            CaretIndex++;
                        }
                    }
                }
            }

            base.OnPreviewKeyDown(e);
        }

        /// <summary>
        /// Runs before the typed text is inserted at CaretIndex, so each branch either marks it
        /// handled to drop it, or rewrites Text and the caret to steer where it lands. Read-only
        /// controls return without calling base.
        /// </summary>
        protected override void OnPreviewTextInput(TextCompositionEventArgs e) {

            if (IsReadOnly) {
                return;
            } else {
                switch (e.Text) {
                    // A plus sign is never inserted; it only strips any minus, turning "-12" into
                    // "12".
                    case "+":
                        if (Text.Contains('-')) {
                            Text = Text.Replace("-", string.Empty);
                        }
                        e.Handled = true;
                        break;
                    case "-":
                        // With a selection the minus passes through to replace it, without the
                        // sign checks below. Otherwise a second minus, or any minus under
                        // OnlyPositive, is dropped, and a first one is moved to index 0, so typing
                        // it in "12" gives "-12".
                        if (SelectionLength > 0) {
                            break;
                        } else {
                            if (Text.Contains('-') || OnlyPositive) {
                                e.Handled = true;
                            } else {
                                CaretIndex = 0;
                            }
                        }
                        break;
                    case ",":
                        // Integer controls drop the comma. On a Decimal control that already has
                        // one, the keystroke is dropped and only moves the caret into the
                        // decimals, after resetting "0,00" to "0,". With no comma yet it is
                        // inserted at the caret, and an empty box first becomes "0" so the result
                        // is "0,".
                        if (NumberType.Equals(NumberType.Decimal)) {
                            if (Text.Contains(',')) {
                                if (Text == "0,00") {
                                    Text = "0,";
                                }

                                CaretIndex = Text.IndexOf(',') + 1;
                                e.Handled = true;
                            } else {
                                if (Text.Length == 0) {
                                    // The caret of an empty box is 0, so it is put at 1, after the
                                    // new "0", and the comma lands behind it.
                                    _caret = CaretIndex;

                                    Text = "0";

                                    CaretIndex = _caret + 1;
                                }
                            }
                        } else {
                            e.Handled = true;
                        };
                        break;
                    default:
                        if (e.Text.IsNumber()) {

                            int textLength = 0;

                            switch (NumberType) {
                                case NumberType.Integer:
                                    // Counts digits without the sign, minus the selection the
                                    // keystroke will replace. Example: NumberLength 3 with "-123"
                                    // gives 3 and the digit is dropped; with "2" selected it gives
                                    // 2 and the digit is allowed.
                                    string t = Text.Replace("-", string.Empty);
                                    textLength = t.Length - SelectedText.Length;
                                    if (!(textLength < NumberLength)) {
                                        e.Handled = true;
                                    }
                                    // A single remaining character that ToInt32 reads as zero, as
                                    // in "0" or "-0", is cleared so the new digit replaces it
                                    // instead of following a leading zero.
                                    if (t.Length == 1) {
                                        if (t.ToInt32() == 0) {
                                            Text = string.Empty;
                                        }
                                    }
                                    break;
                                case NumberType.Decimal:

                                    //Regra de substituição do texto selecionado
                                    if (SelectedText.Length > 0) {

                                        // Only selections that span the comma are rewritten here
                                        // so the separator survives; a selection without a comma,
                                        // or of the comma alone, breaks out of the NumberType
                                        // switch, skips the length rules below and is replaced by
                                        // the TextBox as usual.
                                        if (SelectedText.Contains(",") && SelectedText != ",") {

                                            int cIndex = Text.IndexOf(",");
                                            int cEndIndex = SelectionStart + SelectedText.Length;

                                            // The whole text is selected: Text is cleared and the
                                            // digit is then checked against the empty box.
                                            if (SelectedText.Equals(Text)) {
                                                Text = Text.Replace(SelectedText, string.Empty);
                                            } else {
                                                if (SelectionStart < cIndex) {

                                                    if (!(cEndIndex > cIndex)) {

                                                        _caret = SelectionStart;

                                                        Text = Text.Remove(SelectionStart, SelectedText.Length - 1);

                                                        CaretIndex = _caret;
                                                    }
                                                }

                                                // Selection starting at the comma: the characters
                                                // after it are removed and the comma kept, so
                                                // selecting ",5" in "12,50" leaves "12,0".
                                                if (!(SelectionStart < cIndex)) {

                                                    _caret = CaretIndex;

                                                    Text = Text.Remove(cIndex + 1, SelectedText.Length - 1);

                                                    CaretIndex = _caret + 1;
                                                }

                                                // Selection straddling the comma: it is removed and
                                                // a comma reinserted at its start, so selecting
                                                // "2,5" in "12,50" gives "1,0" with the caret before
                                                // the comma.
                                                if (SelectionStart < cIndex) {
                                                    if (cEndIndex > cIndex) {

                                                        _caret = SelectionStart;

                                                        Text = Text.Replace(SelectedText, string.Empty);
                                                        Text = Text.Insert(_caret, ",");

                                                        CaretIndex = _caret;
                                                    }
                                                }
                                            }
                                        } else {
                                            break;
                                        }
                                    }

                                    //Regras de validação
                                    int cMaxBegin = NumberLength - DecimalPlaces < 15 ? NumberLength - DecimalPlaces - 1 : 15;

                                    // beginText is the integer part without its sign; endText is
                                    // the decimal part, or empty when there is no comma.
                                    string[] array = Text.Split(new char[] { ',' });

                                    String beginText = array[0].Replace("-", string.Empty);
                                    String endText = string.Empty;

                                    if (array.Length > 1) {
                                        endText = array[1];
                                    }

                                    if (Text.Contains(",") == true) {

                                        int ptrIndex = Text.IndexOf(",");

                                        // When the integer part is already full and the caret sits
                                        // in it, the caret jumps past the comma so the digit
                                        // becomes a decimal; with cMaxBegin 12 and twelve integer
                                        // digits, typing in the integer part writes into the
                                        // decimals.
                                        if (beginText.Length <= cMaxBegin && !(CaretIndex > ptrIndex)) {
                                            if (!(beginText.Length < cMaxBegin)) {
                                                CaretIndex = Text.IndexOf(",") + 1;
                                            }
                                        }

                                        // Checked after the jump above, so a digit redirected into
                                        // decimals that are already full is dropped too.
                                        if (CaretIndex > ptrIndex) {

                                            // A comma with no integer part first gets a "0"
                                            // inserted before it, so typing 5 after "," yields
                                            // "0,5"; the caret moves one right to stay after the
                                            // comma.
                                            if (beginText.Length == 0) {

                                                _caret = CaretIndex;

                                                Text = Text.Insert(ptrIndex, "0");

                                                CaretIndex = _caret + 1;
                                            }

                                            // Drops the digit once the decimals are full, for
                                            // example DecimalPlaces 2 with "1,25" and the caret
                                            // after the comma.
                                            if (!(endText.Length < DecimalPlaces)) {
                                                e.Handled = true;
                                            }
                                        }
                                    } else {
                                        // With no comma and a full integer part, a comma is
                                        // appended and the caret put after it so the digit starts
                                        // the decimals; with DecimalPlaces 0 the digit is dropped
                                        // instead. Example: cMaxBegin 12 and "123456789012" become
                                        // "123456789012," followed by the digit.
                                        if (!(beginText.Length < cMaxBegin)) {
                                            if (DecimalPlaces > 0) {
                                                Text += ",";
                                                CaretIndex = Text.IndexOf(",") + 1;
                                            } else {
                                                e.Handled = true;
                                            }

                                        }
                                    }

                                    break;

                                default:
                                    break;
                            }
                        } else {
                            // Any text that IsNumber rejects, such as letters or other symbols, is
                            // dropped.
                            e.Handled = true;
                        }
                        break;
                }
                base.OnPreviewTextInput(e);
            }
        }

        protected override void OnGotFocus(RoutedEventArgs e) {
            base.OnGotFocus(e);
        }

        protected override void OnPreviewMouseLeftButtonDown(MouseButtonEventArgs e) {
            base.OnPreviewMouseLeftButtonDown(e);
        }

        /// <summary>
        /// After base handling, places the caret according to FocusSelection; nothing happens when
        /// OriginalSource is not a TextBox. SelectAll puts the caret at the end before selecting
        /// everything.
        /// </summary>
        protected override void OnGotKeyboardFocus(KeyboardFocusChangedEventArgs e) {
            base.OnGotKeyboardFocus(e);
            var textBox = e.OriginalSource as TextBox;
            if (textBox != null) {
                switch (FocusSelection) {
                    case FocusSelection.CaretToBegin:
                        CaretIndex = 0;
                        break;
                    case FocusSelection.CaretToEnd:
                        CaretIndex = Text.Length;
                        break;
                    case FocusSelection.SelectAll:
                        CaretIndex = Text.Length;
                        SelectAll();
                        break;
                }
            }
        }

        /// <summary>
        /// Double-click applies FocusSelection again, except that CaretToEnd on a Decimal control
        /// with a comma stops just before the comma, at the end of the integer part.
        /// </summary>
        protected override void OnMouseDoubleClick(MouseButtonEventArgs e) {
            base.OnMouseDoubleClick(e);
            TextBox textBox = e.OriginalSource as TextBox;

            if (textBox != null) {
                switch (FocusSelection) {
                    case FocusSelection.CaretToBegin:
                        CaretIndex = 0;
                        break;
                    case FocusSelection.CaretToEnd:
                        if (NumberType.Equals(NumberType.Decimal) && Text.IndexOf(',') >= 0) {
                            CaretIndex = Text.IndexOf(',');
                        } else {
                            CaretIndex = Text.Length;
                        }
                        break;
                    case FocusSelection.SelectAll:
                        CaretIndex = Text.Length;
                        SelectAll();
                        break;
                }
            }
        }

        /// <summary>
        /// Normalizes the text on focus loss: it is parsed with DecimalPlaces (0 for Integer or any
        /// other type) and rewritten with ToDecimalFormat, so a partial entry such as "12," is
        /// replaced by its formatted value. Writing Text runs coercion and OnTextChanged, which
        /// parses NumericValue again from the formatted text.
        /// </summary>
        protected override void OnLostFocus(RoutedEventArgs e) {
            base.OnLostFocus(e);

            switch (NumberType) {
                case NumberType.Decimal:
                    NumericValue = Text.ToDecimal(DecimalPlaces, RoundingRule);
                    Text = NumericValue.ToDecimalFormat(DecimalPlaces, RoundingRule);
                    break;
                default:
                    NumericValue = Text.ToDecimal(0, RoundingRule);
                    Text = NumericValue.ToDecimalFormat(0, RoundingRule);
                    break;
            }
        }

        /// <summary>
        /// A paste or drop is cancelled unless its text is a number, and always when the
        /// selection holds the comma, so pasting never removes the separator. Read errors
        /// are swallowed, leaving textContent empty.
        /// </summary>
        private void OnPaste(object sender, DataObjectPastingEventArgs e) {
            string textContent = String.Empty;
            try {
                textContent = e.DataObject.GetData(DataFormats.UnicodeText) as string ?? String.Empty;
            } catch { }
            if (!textContent.IsNumber()) { e.CancelCommand(); } else
                if (SelectedText.Contains(",")) { e.CancelCommand(); } else {
                    // The candidate is the current text with the selection replaced by the pasted
                    // text; the paste is cancelled when CoerceTextCallBack would change it, for
                    // example when OnlyPositive is set and the candidate fails IsPositiveNumber
                    // and would be blanked.
                    string result = Text.Remove(SelectionStart, SelectionLength).Insert(SelectionStart, textContent);
                    if ((string)CoerceTextCallBack(this, result) != result) { e.CancelCommand(); }
                }
        }

        #endregion

        /// <summary>
        /// These wrappers let handlers be attached with += in code; each one forwards to AddHandler
        /// or RemoveHandler for the matching routed event registered in the static constructor.
        /// </summary>
        public event RoutedPropertyChangedEventHandler<decimal> NumericValueChanged {
            add {
                AddHandler(NumericValueChangedEvent, value);
            }
            remove {
                RemoveHandler(NumericValueChangedEvent, value);
            }
        }

        public event RoutedPropertyChangedEventHandler<string> TextChanged {
            add {
                AddHandler(TextChangedEvent, value);
            }
            remove {
                RemoveHandler(TextChangedEvent, value);
            }
        }

        public event RoutedPropertyChangedEventHandler<int> DecimalPlacesChanged {
            add {
                AddHandler(DecimalPlacesChangedEvent, value);
            }
            remove {
                RemoveHandler(DecimalPlacesChangedEvent, value);
            }
        }

        public event RoutedPropertyChangedEventHandler<int> NumberLengthChanged {
            add {
                AddHandler(NumberLengthChangedEvent, value);
            }
            remove {
                RemoveHandler(NumberLengthChangedEvent, value);
            }
        }

        public event RoutedPropertyChangedEventHandler<bool> OnlyPositiveChanged {
            add {
                AddHandler(OnlyPositiveChangedEvent, value);
            }
            remove {
                RemoveHandler(OnlyPositiveChangedEvent, value);
            }
        }

        public event RoutedPropertyChangedEventHandler<NumberType> NumberTypeChanged {
            add {
                AddHandler(NumberTypeChangedEvent, value);
            }
            remove {
                RemoveHandler(NumberTypeChangedEvent, value);
            }
        }
    }
}
