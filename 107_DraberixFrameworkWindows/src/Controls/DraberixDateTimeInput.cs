/*
 * A WPF TextBox that accepts only a typed date, time or both in one of several fixed layouts, and
 * keeps a DateTime value in step with its text. Typed characters pass through OnPreviewTextInput
 * into HandleDateTimeInput, which blocks non-digits and misplaced separators and inserts the
 * separator itself when a digit lands on a separator position; OnTextChanged works with it through
 * the shared _AutoMarker and _caret fields. On focus loss NormalizeDateTime parses the text by its
 * length, the result goes into DateTimeValue, and the text is rewritten with the current mask,
 * which OnDateTimeFormatterChanged keeps matched to DateTimeFormatter. Pasting is cancelled, and
 * focus events send synthetic Insert key input and apply the FocusSelection caret rule.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Markup;
using System.Windows.Media;
using Draberix.Framework.Windows.Enumerates;

namespace Draberix.Framework.Windows.Controls
{
    /// <summary>
    /// Represents a DateTime input Control with design date time format
    /// </summary>
    [ContentProperty("Text")]
    public class DraberixDateTimeInput : TextBox
    {
        #region PropertyRegions

        /// <summary>
        /// Behavior for cursor when control gets focus.
        /// </summary>
        public static readonly DependencyProperty FocusSelectionProperty;
        /// <summary>
        /// Represents the date time format used for display.
        /// </summary>
        public static readonly DependencyProperty DateTimeFormatterProperty;

        /// <summary>
        /// Represents all date time value.
        /// </summary>
        public static readonly DependencyProperty DateTimeValueProperty;

        /// <summary>
        /// Represents default empty date time value.
        /// </summary>
        public static readonly DependencyProperty DefaultEmptyValueProperty;

        /// <summary>
        /// Automatically add DateTime when user gets focus out and control is empty.
        /// </summary>
        public static readonly DependencyProperty AutoFillDateTimeProperty;

        #endregion

        #region CLR Properies

        /// <summary>
        /// Behavior for cursor when control gets focus.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Always)]
        [System.ComponentModel.Description("Determina o comportamento do cursor quando o controle recebe foco.")]
        [System.ComponentModel.Category("DRABERIX Properties")]
        [System.ComponentModel.Bindable(true)]
        public FocusSelection FocusSelection
        {
            // Defaults to SelectAll; OnGotKeyboardFocus and OnMouseDoubleClick read it to place
            // the caret or select the whole text.
            get { return (FocusSelection)GetValue(FocusSelectionProperty); }
            set { SetValue(FocusSelectionProperty, value); }
        }

        /// <summary>
        /// Date time format for display.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Always)]
        [System.ComponentModel.Description("Formato de data para exibição")]
        [System.ComponentModel.Category("DRABERIX Properties")]
        [System.ComponentModel.Bindable(true)]
        public DateTimeFormat DateTimeFormatter
        {
            // Defaults to ddMMyyyyHHmm. Each change runs OnDateTimeFormatterChanged, which swaps
            // _DateTimeMask and raises DateTimeFormatterChanged; the text already shown is not
            // reformatted until the value changes or focus is lost.
            get { return (DateTimeFormat)GetValue(DateTimeFormatterProperty); }
            set { SetValue(DateTimeFormatterProperty, value); }
        }

        /// <summary>
        /// DateTime value
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Always)]
        [System.ComponentModel.Description("Valor da data que foi inserido no controle .")]
        [System.ComponentModel.Category("DRABERIX Properties")]
        [System.ComponentModel.Bindable(true)]
        public DateTime DateTimeValue
        {
            // Until set, this returns the metadata default, DateTime.Now evaluated once when the
            // type's static constructor ran, so every instance starts from that same moment.
            get { return (DateTime)GetValue(DateTimeValueProperty); }
            set
            {
                // A binding or SetValue reaches OnDateTimeValueChanged, which raises the event and
                // refreshes Text as well.
                SetValue(DateTimeValueProperty, value);

                // The property callback only runs when the value actually changes, so this line
                // still rewrites the text when FormatDateTime parses a value equal to the current
                // one. The invariant culture keeps the '/' and ':' separators literal, matching
                // what NormalizeDateTime splits on.
                FillText(value.ToString(_DateTimeMask, CultureInfo.InvariantCulture));
            }
        }

        /// <summary>
        /// DateTime default value when empty value.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Always)]
        [System.ComponentModel.Description("Data padrão inserida no controle quando vazio.")]
        [System.ComponentModel.Category("DRABERIX Properties")]
        [System.ComponentModel.Bindable(true)]
        public DateTime DefaultEmptyValue
        {
            // Returned by NormalizeDateTime for empty, unrecognised or unparsable text; like
            // DateTimeValue, its default is the moment the type was initialised, not the moment of
            // use.
            get { return (DateTime)GetValue(DefaultEmptyValueProperty); }
            set { SetValue(DefaultEmptyValueProperty, value); }

        }

        /// <summary>
        /// Indicates if the control will be filled with default even if it was empty.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Always)]
        [System.ComponentModel.Description("Determina se o controle será preenchido ou não automaticamente com a data padrão caso esteja vazio")]
        [System.ComponentModel.Category("DRABERIX Properties")]
        [System.ComponentModel.Bindable(true)]
        public bool AutoFillDateTime
        {
            // Defaults to true. OnLostFocus reformats when the text is non-empty or this is true,
            // so with true an empty box is filled with DefaultEmptyValue, and with false it stays
            // empty.
            get { return (bool)GetValue(AutoFillDateTimeProperty); }
            set { SetValue(AutoFillDateTimeProperty, value); }

        }

        #endregion

        #region Routed Events

        /// <summary>
        /// Routed event for DateTimeValue.
        /// </summary>
        public static readonly RoutedEvent DateTimeValueChangedEvent;
        /// <summary>
        /// Raised by OnDateTimeFormatterChanged after the mask has been updated.
        /// </summary>
        private static readonly RoutedEvent DateTimeFormatterChangedEvent;
        /// <summary>
        /// Raised for every Text change through TextChangedCallback and OnTextChanged, carrying the
        /// old and new strings.
        /// </summary>
        private static readonly RoutedEvent TextChangedEvent;
        /// <summary>
        /// Only used to tag the synthetic key input built by PressKey.
        /// </summary>
        private static readonly RoutedEvent KeyPressedEvent;

        /// <summary>
        /// Occurs when the value of DateTimeValue was modified.
        /// </summary>
        public event RoutedPropertyChangedEventHandler<DateTime> DateTimeValueChanged
        {
            // Handlers attach to a bubbling routed event raised by the instance
            // OnDateTimeValueChanged after the text has been refreshed.
            add { AddHandler(DateTimeValueChangedEvent, value); }
            remove { RemoveHandler(DateTimeValueChangedEvent, value); }
        }


        /// <summary>
        /// Bubbles from OnDateTimeFormatterChanged with the old and new format; by then
        /// _DateTimeMask already matches the new format.
        /// </summary>
        public event RoutedPropertyChangedEventHandler<DateTimeFormat> DateTimeFormatterChanged
        {
            add { AddHandler(DateTimeFormatterChangedEvent, value); }
            remove { RemoveHandler(DateTimeFormatterChangedEvent, value); }
        }

        /// <summary>
        /// The new modifier hides TextBox.TextChanged only for references typed as this class; code
        /// holding a TextBox reference still subscribes to the base event.
        /// </summary>
        public new event RoutedPropertyChangedEventHandler<string> TextChanged
        {
            add { AddHandler(TextChangedEvent, value); }
            remove { RemoveHandler(TextChangedEvent, value); }
        }

        #endregion

        #region Consts

        /// <summary>
        /// Overrides to metadata.
        /// </summary>
        static DraberixDateTimeInput()
        {
            //FocusSelectionProperty
            FocusSelectionProperty = DependencyProperty.Register("FocusSelection", typeof(FocusSelection), typeof(DraberixDateTimeInput),
                new UIPropertyMetadata(FocusSelection.SelectAll));

            //DateTimeFormatterProperty
            DateTimeFormatterProperty = DependencyProperty.Register("DateTimeFormatter", typeof(DateTimeFormat),
                                                                    typeof(DraberixDateTimeInput),
                                                                    new UIPropertyMetadata(DateTimeFormat.ddMMyyyyHHmm, OnDateTimeFormatterChanged));

            //DateTimeValueProperty
            DateTimeValueProperty = DependencyProperty.Register("DateTimeValue", typeof(DateTime), typeof(DraberixDateTimeInput),
                      new UIPropertyMetadata(DateTime.Now, OnDateTimeValueChanged));
           

            //Routed Event for DateTimeValue
            DateTimeValueChangedEvent = EventManager.RegisterRoutedEvent("DateTimeValueChanged", RoutingStrategy.Bubble,
                typeof(RoutedPropertyChangedEventHandler<DateTime>), typeof(DraberixDateTimeInput));

            //DefaultEmptyDateTime
            DefaultEmptyValueProperty = DependencyProperty.Register("DefaultEmptyValue", typeof(DateTime), typeof(DraberixDateTimeInput),
                          new UIPropertyMetadata(DateTime.Now));
            
            //AutoFillDateTime
            AutoFillDateTimeProperty = DependencyProperty.Register("AutoFillDateTime", typeof(bool), typeof(DraberixDateTimeInput),
                          new UIPropertyMetadata(true));
            
            // Routed events are registered once per type here, alongside the dependency properties
            // above.
            DateTimeFormatterChangedEvent = EventManager.RegisterRoutedEvent("DateTimeFormatterChanged", RoutingStrategy.Bubble,
              typeof(RoutedPropertyChangedEventHandler<DateTimeFormat>), typeof(DraberixDateTimeInput));

            // Named TextChanged like the base event but registered for this owner type, so it is a
            // separate routed event from TextBox's own.
            TextChangedEvent = EventManager.RegisterRoutedEvent("TextChanged", RoutingStrategy.Bubble,
              typeof(RoutedPropertyChangedEventHandler<string>), typeof(DraberixDateTimeInput));

            // Direct routing: the event is not bubbled or tunnelled through ancestors.
            KeyPressedEvent = EventManager.RegisterRoutedEvent("KeyPressed", RoutingStrategy.Direct,
                                                               typeof(KeyEventHandler),
                                                               typeof(DraberixDateTimeInput));

            // Makes the control look up a default style keyed by its own type instead of
            // inheriting the TextBox style key.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(DraberixDateTimeInput),
                                                     new FrameworkPropertyMetadata(typeof(DraberixDateTimeInput)));
            // Overrides Text metadata for this type only, with an empty default so OnTextChanged
            // can read Length on old and new values, and TextChangedCallback run on every change.
            TextProperty.OverrideMetadata(typeof(DraberixDateTimeInput),
                                           new FrameworkPropertyMetadata(string.Empty,
                                                                         TextChangedCallback));




        }

        #endregion

        #region Globals

        /// <summary>
        /// Caret index that OnTextChanged restores while a separator is being auto-inserted; set
        /// just before each Text.Insert in HandleDateTimeInput.
        /// </summary>
        private int _caret;

        /// <summary>
        /// True only while HandleDateTimeInput inserts a separator; it tells OnTextChanged that a
        /// one-character growth came from the control itself.
        /// </summary>
        private bool _AutoMarker;

        /// <summary>
        /// Returns the selected DateTime mask.
        /// </summary>
        private string _DateTimeMask = "dd/MM/yyyy HH:mm";
        /// <summary>
        /// Compared with the keyboard's Insert toggle state in OnLostFocus to decide whether to
        /// send Insert again.
        /// </summary>
        private bool _PreviousInsertState;
        /// <summary>
        /// Keeps OnGotFocus from sending Insert on every focus until OnLostFocus clears it.
        /// </summary>
        private bool _IsInsertON;

        #endregion

        /// <summary>
        /// Public constructor.
        /// </summary>
        public DraberixDateTimeInput()
        {

            // Gives the element the current culture's language; display and parsing here still use
            // the invariant culture and fixed separators.
            Language = XmlLanguage.GetLanguage(CultureInfo.CurrentCulture.IetfLanguageTag);

            HorizontalContentAlignment = HorizontalAlignment.Right;

            TextWrapping = TextWrapping.NoWrap;

            // Starts empty so the first focus loss either leaves it empty or, with
            // AutoFillDateTime, fills in DefaultEmptyValue.
            Text = string.Empty;

            //Observar colar
            DataObject.AddPastingHandler(this, OnPaste);
        }

        #region Private Methods

        /// <summary>
        /// Builds a key event for the given key on the primary keyboard's active source with a zero
        /// timestamp, tags it with KeyPressedEvent, and pushes it through the input manager.
        /// </summary>
        private static void PressKey(Key key)
        {
            KeyEventArgs ke = new KeyEventArgs(Keyboard.PrimaryDevice,
                Keyboard.PrimaryDevice.ActiveSource, 0, key);
            ke.RoutedEvent = KeyPressedEvent;
            InputManager.Current.ProcessInput(ke);
        }

        private void FillText(string value)
        {
            Text = value;
            
        }

        /// <summary>
        /// Picks the layout purely from Text.Length, not from DateTimeFormatter, and splits on '/',
        /// space and ':'. Example: "25/12/2030 14:05" has 16 characters and splits into 25, 12,
        /// 2030, 14, 05, giving day 25, month 12, year 2030, 14:05:00. Text of any other length,
        /// including empty, returns DefaultEmptyValue, as does any exception thrown while
        /// converting parts or building the DateTime.
        /// </summary>
        private DateTime NormalizeDateTime()
        {
            var strings = Text.Split(new[] { '/', ' ', ':' });

            // Time-only and month-year inputs borrow the current year and month; two-digit years
            // take their century from the first two digits of the current year.
            int year = DateTime.Now.Year, month = DateTime.Now.Month;
            string yy;
            try
            {
                switch (Text.Length)
                {
                    // Five characters is either "HH:mm", placed on day 1 of the current month, or
                    // "MM/yy"; for example "03/25" becomes month 3, day 1 of year 25 in the
                    // current century.
                    case 5:
                        if (Text.Contains(":"))
                        {
                            return new DateTime(year, month, 1, strings[0].ToInt32(), strings[1].ToInt32(), 0);
                        }

                        if (Text.Contains("/"))
                        {
                            string yyyy = year.ToString().Substring(0, 2) + strings[1];
                            return new DateTime(yyyy.ToInt32(), strings[0].ToInt32(), 1, 0, 0, 0);
                        }

                        return DefaultEmptyValue;

                    // Seven characters is "MM/yyyy": the second part is the year and the first is
                    // the month, on day 1 at midnight.
                    case 7:
                        return new DateTime(strings[1].ToInt32(), strings[0].ToInt32(), 1, 0, 0, 0);

                    // Eight characters is either "HH:mm:ss" on day 1 of the current month, or
                    // "dd/MM/yy" with the century prefixed as above.
                    case 8:
                        if (Text.Contains(":"))
                        {
                            return new DateTime(year, month, 1, strings[0].ToInt32(), strings[1].ToInt32(), strings[2].ToInt32());
                        }

                        if (Text.Contains("/"))
                        {
                            string yyyy = year.ToString().Substring(0, 2) + strings[2];
                            return new DateTime(yyyy.ToInt32(), strings[1].ToInt32(), strings[0].ToInt32(), 0, 0, 0);
                        }
                        return DefaultEmptyValue;

                    // "dd/MM/yyyy" at midnight.
                    case 10:
                        return new DateTime(strings[2].ToInt32(), strings[1].ToInt32(), strings[0].ToInt32(), 0, 0, 0);

                    // "dd/MM/yy HH:mm": five parts, century added to the third, seconds zero.
                    case 14:
                        yy = year.ToString().Substring(0, 2) + strings[2];
                        return new DateTime(yy.ToInt32(), strings[1].ToInt32(), strings[0].ToInt32(), strings[3].ToInt32(), strings[4].ToInt32(), 0);

                    // "dd/MM/yyyy HH:mm", seconds zero.
                    case 16:
                        return new DateTime(strings[2].ToInt32(), strings[1].ToInt32(), strings[0].ToInt32(), strings[3].ToInt32(), strings[4].ToInt32(), 0);

                    // "dd/MM/yy HH:mm:ss": six parts, century added to the third.
                    case 17:
                        yy = year.ToString().Substring(0, 2) + strings[2];
                        return new DateTime(yy.ToInt32(), strings[1].ToInt32(), strings[0].ToInt32(), strings[3].ToInt32(), strings[4].ToInt32(), strings[5].ToInt32());

                    // "dd/MM/yyyy HH:mm:ss", all six parts used as typed.
                    case 19:
                        return new DateTime(strings[2].ToInt32(), strings[1].ToInt32(), strings[0].ToInt32(), strings[3].ToInt32(), strings[4].ToInt32(), strings[5].ToInt32());

                    default:
                        return DefaultEmptyValue;
                }
            }
            catch
            {
                return DefaultEmptyValue;
            }


        }

        /// <summary>
        /// Parses the current text into DateTimeValue, then rewrites the text with the mask, so a
        /// partial entry like "14:05" under ddMMyyyyHHmm is shown in full date form.
        /// </summary>
        private void FormatDateTime()
        {

            DateTimeValue = NormalizeDateTime();

           
            FillText(DateTimeValue.ToString(_DateTimeMask, CultureInfo.InvariantCulture));
        }

        /// <summary>
        /// Returns the caret indices where a separator belongs for the current format, matching the
        /// mask; for "dd/MM/yyyy HH:mm:ss" those are 2, 5, 10, 13 and 16. A format not listed
        /// leaves the result null.
        /// </summary>
        private int[] DateTimeMarkerPosition()
        {
            int[] positions = null;


            switch (DateTimeFormatter)
            {
                case DateTimeFormat.ddMMyy:
                    positions = new[] { 2, 5 };
                    break;

                case DateTimeFormat.ddMMyyyy:
                    positions = new[] { 2, 5 };
                    break;

                case DateTimeFormat.ddMMyyyyHHmmss:
                    positions = new[] { 2, 5, 10, 13, 16 };
                    break;

                case DateTimeFormat.ddMMyyyyHHmm:
                    positions = new[] { 2, 5, 10, 13 };
                    break;

                case DateTimeFormat.ddMMyyHHmmss:
                    positions = new[] { 2, 5, 8, 11, 14 };
                    break;

                case DateTimeFormat.ddMMyyHHmm:
                    positions = new[] { 2, 5, 8, 11 };
                    break;

                case DateTimeFormat.MMyy:
                    positions = new[] { 2 };
                    break;

                case DateTimeFormat.MMyyyy:
                    positions = new[] { 2 };
                    break;

                case DateTimeFormat.HHmm:
                    positions = new[] { 2 };
                    break;
                case DateTimeFormat.HHmmss:
                    positions = new[] { 2, 5 };
                    break;
            }

            return positions;
        }

        /// <summary>
        /// Marking the event handled stops the typed character from being inserted. Separators pass
        /// only at their mask positions, digits at a separator position first get the separator
        /// inserted ahead of them, and every other character is blocked.
        /// </summary>
        private void HandleDateTimeInput(TextCompositionEventArgs e)
        {
            switch (e.Text)
            {
                case "/":
                    // For day-month and MMyy layouts, '/' is accepted only at index 2 or 5.
                    if (DateTimeFormatter.Equals(DateTimeFormat.ddMMyy) || DateTimeFormatter.Equals(DateTimeFormat.ddMMyyHHmm) || DateTimeFormatter.Equals(DateTimeFormat.ddMMyyHHmmss) || DateTimeFormatter.Equals(DateTimeFormat.ddMMyyyy) || DateTimeFormatter.Equals(DateTimeFormat.ddMMyyyyHHmm) || DateTimeFormatter.Equals(DateTimeFormat.ddMMyyyyHHmmss) || DateTimeFormatter.Equals(DateTimeFormat.MMyy))
                    {
                        if (CaretIndex != 2 && CaretIndex != 5)
                        {
                            e.Handled = true;
                        }
                    }

                    if (DateTimeFormatter.Equals(DateTimeFormat.MMyyyy))
                    {
                        if (CaretIndex != 2)
                        {
                            e.Handled = true;
                        }
                    }

                    break;
                case " ":
                    // Four-digit-year layouts put the date-time space at index 10; two-digit-year
                    // layouts at index 8.
                    if (DateTimeFormatter.Equals(DateTimeFormat.ddMMyyyyHHmmss) || DateTimeFormatter.Equals(DateTimeFormat.ddMMyyyyHHmm))
                    {
                        if (CaretIndex != 10)
                        {
                            e.Handled = true;
                        }
                    }

                    if (DateTimeFormatter.Equals(DateTimeFormat.ddMMyyHHmm) || DateTimeFormatter.Equals(DateTimeFormat.ddMMyyHHmmss))
                    {
                        if (CaretIndex != 8)
                        {
                            e.Handled = true;
                        }
                    }

                    break;

                case ":":
                    // ':' belongs at 13 or 16 after a four-digit year, at 2 for time-only layouts,
                    // and at 11 or 14 after a two-digit year.
                    if (DateTimeFormatter.Equals(DateTimeFormat.ddMMyyyyHHmmss) || DateTimeFormatter.Equals(DateTimeFormat.ddMMyyyyHHmm))
                    {
                        if (CaretIndex != 13 && CaretIndex != 16)
                        {
                            e.Handled = true;
                        }
                    }


                    if (DateTimeFormatter.Equals(DateTimeFormat.HHmmss) || DateTimeFormatter.Equals(DateTimeFormat.HHmm))
                    {
                        if (CaretIndex != 2)
                        {
                            e.Handled = true;
                        }
                    }

                    if (DateTimeFormatter.Equals(DateTimeFormat.ddMMyyHHmm) || DateTimeFormatter.Equals(DateTimeFormat.ddMMyyHHmmss))
                    {
                        if (CaretIndex != 11 && CaretIndex != 14)
                        {
                            e.Handled = true;
                        }
                    }

                    break;

                default:
                    // A digit typed where a separator belongs triggers auto-insertion; digits
                    // elsewhere go through untouched.
                    if (e.Text.IsNumber())
                    {
                        if (DateTimeMarkerPosition().Contains(CaretIndex))
                        {

                            // Set before any Text change below so OnTextChanged treats the
                            // one-character growth as an auto-inserted separator.
                            _AutoMarker = true;
                            if (DateTimeFormatter.Equals(DateTimeFormat.ddMMyy) || DateTimeFormatter.Equals(DateTimeFormat.ddMMyyHHmm) || DateTimeFormatter.Equals(DateTimeFormat.ddMMyyHHmmss) || DateTimeFormatter.Equals(DateTimeFormat.ddMMyyyy) || DateTimeFormatter.Equals(DateTimeFormat.ddMMyyyyHHmm) || DateTimeFormatter.Equals(DateTimeFormat.ddMMyyyyHHmmss) || DateTimeFormatter.Equals(DateTimeFormat.MMyy))
                            {
                                // Example: text "12", caret 2: _caret becomes 3, Text becomes
                                // "12/", the caret moves to 3, and the digit then being typed
                                // lands at index 3, giving "12/3".
                                if (CaretIndex == 2 || CaretIndex == 5)
                                {
                                    _caret = CaretIndex + 1;
                                    Text = Text.Insert(CaretIndex, @"/");
                                    CaretIndex = _caret;
                                    // Leaves _caret one past the digit about to be inserted;
                                    // nothing reads it again until the next insertion sets it
                                    // anew.
                                    _caret = CaretIndex + 1;
                                }
                            }
                            // MMyyyy has a single marker at index 2, so no caret check is needed
                            // here.
                            if (DateTimeFormatter.Equals(DateTimeFormat.MMyyyy))
                            {
                                _caret = CaretIndex + 1;
                                    Text = Text.Insert(CaretIndex, @"/");
                                    CaretIndex = _caret;
                                    _caret = CaretIndex + 1;
                            }
                            // Time-only layouts get ':' at each marker: index 2, and also 5 for
                            // HHmmss.
                            if (DateTimeFormatter.Equals(DateTimeFormat.HHmmss) || DateTimeFormatter.Equals(DateTimeFormat.HHmm))
                            {
                                _caret = CaretIndex + 1;
                                Text = Text.Insert(CaretIndex, ":");
                                CaretIndex = _caret;
                                _caret = CaretIndex + 1;
                            }

                            // The space check runs before the ':' check; once the space is
                            // inserted the caret has moved to 9, so only one separator is added
                            // per keystroke.
                            if (DateTimeFormatter.Equals(DateTimeFormat.ddMMyyHHmm) || DateTimeFormatter.Equals(DateTimeFormat.ddMMyyHHmmss))
                            {
                                if (CaretIndex == 8)
                                {
                                    _caret = CaretIndex + 1;
                                    Text = Text.Insert(CaretIndex, " ");
                                    CaretIndex = _caret;
                                    _caret = CaretIndex + 1;
                                }

                                if (CaretIndex == 11 || CaretIndex == 14)
                                {
                                    _caret = CaretIndex + 1;
                                    Text = Text.Insert(CaretIndex, ":");
                                    CaretIndex = _caret;
                                    _caret = CaretIndex + 1;
                                }
                            }

                            if (DateTimeFormatter.Equals(DateTimeFormat.ddMMyyyyHHmmss) || DateTimeFormatter.Equals(DateTimeFormat.ddMMyyyyHHmm))
                            {
                                if (CaretIndex == 10)
                                {
                                    _caret = CaretIndex + 1;
                                    Text = Text.Insert(CaretIndex, " ");
                                    CaretIndex = _caret;
                                    _caret = CaretIndex + 1;
                                }

                                if (CaretIndex == 13 || CaretIndex == 16)
                                {
                                    _caret = CaretIndex + 1;
                                    Text = Text.Insert(CaretIndex, ":");
                                    CaretIndex = _caret;
                                    _caret = CaretIndex + 1;
                                }
                            }
                            // Cleared after all insertions so later user edits are not altered by
                            // OnTextChanged.
                            _AutoMarker = false;
                        }
                    }
                    else
                    {
                        // Letters and other text the IsNumber check rejects are swallowed.
                        e.Handled = true;
                    }

                    break;
            }
        }

        /// <summary>
        /// Wraps the Text dependency-property change in routed event args for this control's own
        /// TextChanged event.
        /// </summary>
        private static void TextChangedCallback(DependencyObject obj, DependencyPropertyChangedEventArgs args)
        {
            DraberixDateTimeInput controll = (DraberixDateTimeInput)obj;
            RoutedPropertyChangedEventArgs<string> eargs = new RoutedPropertyChangedEventArgs<string>((string)args.OldValue,
                                                                                                     (string)args.NewValue,
                                                                                                     TextChangedEvent);
            controll.OnTextChanged(eargs);
        }

        /// <summary>
        /// When the text grew by exactly one character during a separator insertion, the caret goes
        /// to _caret, and if text follows it, the character there is removed so the length stays
        /// the same. Example: "1234" with caret 2 becomes "12/34", then "12/4". The routed event is
        /// raised in every case.
        /// </summary>
        protected virtual void OnTextChanged(RoutedPropertyChangedEventArgs<string> e)
        {
            int o = e.NewValue.Length - e.OldValue.Length;
            if (o == 1 && _AutoMarker)
            {
                CaretIndex = _caret;
                if (Text.Length > CaretIndex)
                {
                    if (o == 1)
                    {
                        Text = Text.Remove(CaretIndex, 1);
                    }
                }
            }
            RaiseEvent(e);

        }

        /// <summary>
        /// Formats the new value with this instance's mask into Text before raising
        /// DateTimeValueChanged, so handlers already see the updated text.
        /// </summary>
        private static void OnDateTimeValueChanged(DependencyObject obj, DependencyPropertyChangedEventArgs args)
        {
            DraberixDateTimeInput controll = (DraberixDateTimeInput)obj;
            RoutedPropertyChangedEventArgs<DateTime> eargs = new RoutedPropertyChangedEventArgs<DateTime>((DateTime)args.OldValue,
                                                                                                     (DateTime)args.NewValue,
                                                                                                     DateTimeValueChangedEvent);
            controll.FillText(((DateTime)args.NewValue).ToString(controll._DateTimeMask, CultureInfo.InvariantCulture));
            controll.OnDateTimeValueChanged(eargs);

        }

        void OnDateTimeValueChanged(RoutedPropertyChangedEventArgs<DateTime> e)
        {
            RaiseEvent(e);
        }

        private static void OnDateTimeFormatterChanged(DependencyObject obj, DependencyPropertyChangedEventArgs args)
        {
            DraberixDateTimeInput controll = (DraberixDateTimeInput)obj;
            RoutedPropertyChangedEventArgs<DateTimeFormat> eargs = new RoutedPropertyChangedEventArgs<DateTimeFormat>((DateTimeFormat)args.OldValue,
                                                                                                     (DateTimeFormat)args.NewValue,
                                                                                                     DateTimeFormatterChangedEvent);
            controll.OnDateTimeFormatterChanged(eargs);
        }

        /// <summary>
        /// Swaps the display mask to match the new format; the mask also sets the length limit in
        /// OnPreviewTextInput and the caret checks in HandleDateTimeInput, so the three stay
        /// aligned only through this switch.
        /// </summary>
        protected virtual void OnDateTimeFormatterChanged(RoutedPropertyChangedEventArgs<DateTimeFormat> e)
        {
            switch (DateTimeFormatter)
            {
                case DateTimeFormat.ddMMyy:
                    _DateTimeMask = "dd/MM/yy";
                    break;

                case DateTimeFormat.ddMMyyHHmm:
                    _DateTimeMask = "dd/MM/yy HH:mm";
                    break;

                case DateTimeFormat.ddMMyyHHmmss:
                    _DateTimeMask = "dd/MM/yy HH:mm:ss";
                    break;

                case DateTimeFormat.ddMMyyyy:
                    _DateTimeMask = "dd/MM/yyyy";
                    break;

                case DateTimeFormat.ddMMyyyyHHmm:
                    _DateTimeMask = "dd/MM/yyyy HH:mm";
                    break;

                case DateTimeFormat.ddMMyyyyHHmmss:
                    _DateTimeMask = "dd/MM/yyyy HH:mm:ss";
                    break;

                case DateTimeFormat.HHmm:
                    _DateTimeMask = "HH:mm";
                    break;
                case DateTimeFormat.HHmmss:
                    _DateTimeMask = "HH:mm:ss";
                    break;
                case DateTimeFormat.MMyy:
                    _DateTimeMask = "MM/yy";
                    break;
                case DateTimeFormat.MMyyyy:
                    _DateTimeMask = "MM/yyyy";
                    break;
            }

            RaiseEvent(e);
        }
        #endregion

        #region Input Events

        /// <summary>
        /// Walks up the visual tree from the clicked element to the nearest ancestor of exactly
        /// this type. If that control lacks keyboard focus, it takes focus and the click is marked
        /// handled, so the first click applies FocusSelection instead of placing the caret where
        /// the mouse landed.
        /// </summary>
        protected override void OnPreviewMouseLeftButtonDown(MouseButtonEventArgs e)
        {

            DependencyObject parent = e.OriginalSource as UIElement;
            while (parent != null && parent.GetType() != GetType())
                parent = VisualTreeHelper.GetParent(parent);

            if (parent != null)
            {
                var controll = parent as DraberixDateTimeInput;
                if (controll != null)
                    if (!controll.IsKeyboardFocusWithin)
                    {
                        controll.Focus();
                        e.Handled = true;
                    }
            }


            base.OnPreviewMouseLeftButtonDown(e);
        }

        /// <summary>
        /// Exceptions from the base focus handling are swallowed so the caret rule below still
        /// runs.
        /// </summary>
        protected override void OnGotKeyboardFocus(KeyboardFocusChangedEventArgs e)
        {
            try
            {
                base.OnGotKeyboardFocus(e);
            }
            catch { }


            // The caret rule applies only when the focus source is a TextBox.
            var textBox = e.OriginalSource as TextBox;
            if (textBox != null)
            {
                switch (FocusSelection)
                {
                    case FocusSelection.CaretToBegin:
                        CaretIndex = 0;
                        break;
                    case FocusSelection.CaretToEnd:
                        CaretIndex = Text.Length;
                        break;
                    // Moving the caret to the end before SelectAll keeps it at the end if the
                    // selection is later collapsed.
                    case FocusSelection.SelectAll:
                        CaretIndex = Text.Length;
                        SelectAll();
                        break;
                }

            }
        }

        /// <summary>
        /// Repeats the FocusSelection rule on double-click in place of the default behaviour of
        /// selecting a word.
        /// </summary>
        protected override void OnMouseDoubleClick(MouseButtonEventArgs e)
        {
            base.OnMouseDoubleClick(e);

            var textBox = e.OriginalSource as TextBox;
            if (textBox != null)
            {
                switch (FocusSelection)
                {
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

        #region Control Focus Behavior

        /// <summary>
        /// On the first focus since the last reset, sends a synthetic Insert key and records that
        /// it did so.
        /// </summary>
        protected override void OnGotFocus(RoutedEventArgs e)
        {
            base.OnGotFocus(e);

            if (!_IsInsertON)
            {
                PressKey(Key.Insert);
                _IsInsertON = true;
            }
        }

        /// <summary>
        /// Sends Insert again if the keyboard's Insert toggle differs from _PreviousInsertState,
        /// then normalises the text; an empty box is formatted only when AutoFillDateTime is true.
        /// </summary>
        protected override void OnLostFocus(RoutedEventArgs e)
        {
            base.OnLostFocus(e);

            if (_PreviousInsertState != Keyboard.PrimaryDevice.IsKeyToggled(Key.Insert))
            {
                PressKey(Key.Insert);
                _IsInsertON = false;
            }

            if (Text.Length > 0 || AutoFillDateTime)
            {
                FormatDateTime();
            }
        }

        #endregion

        /// <summary>
        /// Cancels every paste, so text can only arrive through typing, which HandleDateTimeInput
        /// checks.
        /// </summary>
        private void OnPaste(object sender, DataObjectPastingEventArgs e)
        {
            e.CancelCommand();
        }


        /// <summary>
        /// Marks the user's Insert key handled before the base TextBox processes it.
        /// </summary>
        protected override void OnPreviewKeyDown(KeyEventArgs e)
        {
            if (e.Key == Key.Insert)
            {
                e.Handled = true;
            }

            base.OnPreviewKeyDown(e);

        }

        /// <summary>
        /// Read-only controls return before the base call, so no input reaches the base handler.
        /// </summary>
        protected override void OnPreviewTextInput(TextCompositionEventArgs e)
        {
            if (IsReadOnly) return;


            // Below the mask length input is checked; at full length it is checked only when a
            // selection exists to be replaced, otherwise blocked. For "dd/MM/yyyy HH:mm" the limit
            // is 16 characters.
            if (Text.Length < _DateTimeMask.Length)
            {
                HandleDateTimeInput(e);
            }
            else if (SelectionLength > 0)
            {
                HandleDateTimeInput(e);
            }
            else
            {
                e.Handled = true;
            }

            // Runs even when the event was marked handled above.
            base.OnPreviewTextInput(e);
        }


        #endregion
    }
}
