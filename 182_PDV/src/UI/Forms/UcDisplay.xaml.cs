/*
 * Drives a point-of-sale display panel made of three fixed text areas (top, top-right,
 * bottom-right) and one input area. The input area swaps among five controls for text, numbers,
 * passwords, dates and barcodes. The DInputMode setter makes one of them visible, and
 * DisplayInput, SelectionStart, SelectionLength, MaxLength, DisplayInputIsFocused and Focus route
 * to a control by that same mode, so callers should set the mode before reading or writing input.
 * The barcode box is a Windows Forms text box inside wfhdinputbarra, styled in the constructor and
 * restyled from txtDisplayTop by LayoutInputBarra. Changes to DisplayMode and DInputMode are
 * announced through PropertyChanged.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Draberix.Framework.Core;
using Draberix.Framework.Windows;
using Draberix.Framework.Windows.Controls;
using Draberix.Framework.Windows.Enumerates;
using System.Drawing;
using PDV.UI.Helpers.Enumerates;

namespace PDV.UI.Forms {

  /// <summary>
  /// Interação lógica para UcDisplay.xam
  /// </summary>
  public partial class UcDisplay : UserControl, INotifyPropertyChanged {

    private DisplayMode _displayMode = DisplayMode.Normal;
    /// <summary>
    /// Status do display (atualmente funcionando como comentário)
    /// </summary>
    public DisplayMode DisplayMode {
      get { return _displayMode; }
      // The setter only stores the value and raises PropertyChanged; no control in this class
      // reacts to it.
      set {
        _displayMode = value;
        this.OnPropertyChanged("DisplayMode");
      }
    }

    /// <summary>
    /// Starts as Text here, and the constructor sets Text again through the property so that the
    /// matching visibility is applied.
    /// </summary>
    private DisplayInputMode _dInputMode = DisplayInputMode.Text;

    /// <summary>
    /// Tipo de input que está ativado
    /// </summary>
    public DisplayInputMode DInputMode {
      get { return _dInputMode; }
      set {
        // The change is announced before the visibility switch below, so a PropertyChanged handler
        // still sees the previously shown control.
        _dInputMode = value;
        this.OnPropertyChanged("DInputMode");

        if (_dInputMode == DisplayInputMode.Date) {
          wfhdinputbarra.Visibility = Visibility.Collapsed;
          txtDisplayInput.Visibility = Visibility.Collapsed;
          pwdDisplayPassword.Visibility = Visibility.Collapsed;
          txtNumberInput.Visibility = Visibility.Collapsed;
          txtDisplayData.Visibility = Visibility.Visible;
        }
        else if (_dInputMode == DisplayInputMode.Number) {
          wfhdinputbarra.Visibility = Visibility.Collapsed;
          txtDisplayInput.Visibility = Visibility.Collapsed;
          pwdDisplayPassword.Visibility = Visibility.Collapsed;
          txtDisplayData.Visibility = Visibility.Collapsed;
          txtNumberInput.Visibility = Visibility.Visible;
        }
        else if (_dInputMode == DisplayInputMode.Password) {
          wfhdinputbarra.Visibility = Visibility.Collapsed;
          txtDisplayInput.Visibility = Visibility.Collapsed;
          pwdDisplayPassword.Visibility = Visibility.Visible;
          txtDisplayData.Visibility = Visibility.Collapsed;
          txtNumberInput.Visibility = Visibility.Collapsed;
        }
        else if (_dInputMode == DisplayInputMode.CodBarra) {
          // For barcodes the host wfhdinputbarra is toggled rather than the Windows Forms box
          // itself.
          wfhdinputbarra.Visibility = Visibility.Visible;
          txtDisplayInput.Visibility = Visibility.Collapsed;
          pwdDisplayPassword.Visibility = Visibility.Collapsed;
          txtDisplayData.Visibility = Visibility.Collapsed;
          txtNumberInput.Visibility = Visibility.Collapsed;
        }
        else {
          // Text and any mode not matched above land here and show the plain text box.
          wfhdinputbarra.Visibility = Visibility.Collapsed;
          txtDisplayInput.Visibility = Visibility.Visible;
          pwdDisplayPassword.Visibility = Visibility.Collapsed;
          txtDisplayData.Visibility = Visibility.Collapsed;
          txtNumberInput.Visibility = Visibility.Collapsed;
        }
      }
    }

    public string DisplayTop {
      get { return txtDisplayTop.Text; }
      set { txtDisplayTop.Text = value; }
    }

    public string DisplayInput {
      // Reads the control picked by the current mode; Password mode returns the password box
      // content, not the hidden text box.
      get {
        switch (DInputMode) {
          case DisplayInputMode.Number: return this.txtNumberInput.Text;
          case DisplayInputMode.Password: return this.pwdDisplayPassword.Password;
          case DisplayInputMode.Date: return this.txtDisplayData.Text;
          case DisplayInputMode.CodBarra: return this.txtDisplayInputBarra.Text;                
          default: return this.txtDisplayInput.Text;
        }
      }

      set {
        switch (DInputMode) {
          case DisplayInputMode.Number:
                        // Integer number boxes get the value normalised: the string is converted
                        // to decimal, stored as NumericValue, and the text is rewritten from that
                        // value. Empty input or a non-integer number type keeps the raw string.
                        if (!string.IsNullOrEmpty(value) && txtNumberInput.NumberType == NumberType.Integer) {
                            txtNumberInput.NumericValue = ConvertType.ToDecimal(value);
                            this.txtNumberInput.Text = txtNumberInput.NumericValue.AsString();
                        } else {
                          this.txtNumberInput.Text = value;
                        }
            break;
          case DisplayInputMode.Password:
            this.pwdDisplayPassword.Password = value;
            break;
          case DisplayInputMode.Date:
            this.txtDisplayData.Text = value;
            break;
          case DisplayInputMode.CodBarra:
            this.txtDisplayInputBarra.Text = value;
            break;
          default:
            // A text box typed for numbers receives value.ToNumericString() instead of the raw
            // string.
            if (this.txtDisplayInput.TextType == TextType.Number)
              this.txtDisplayInput.Text = value.ToNumericString();
            else
              this.txtDisplayInput.Text = value;
            break;
        }
      }
    }

    /// <summary>
    /// Password mode has no case here, so it falls to default and uses txtDisplayInput, which is
    /// hidden in that mode.
    /// </summary>
    public int SelectionLength {
      get {
        switch (DInputMode) {
          case DisplayInputMode.Number: return this.txtNumberInput.SelectionLength;
          case DisplayInputMode.Date: return this.txtDisplayData.SelectionLength;
          case DisplayInputMode.CodBarra: return this.txtDisplayInputBarra.SelectionLength;
          default: return this.txtDisplayInput.SelectionLength;
        }
      }
      set {
        switch (DInputMode) {
          case DisplayInputMode.Number:
            this.txtNumberInput.SelectionLength = value;
            break;
          case DisplayInputMode.Date:
            this.txtDisplayData.SelectionLength = value;
            break;
          case DisplayInputMode.CodBarra:
            this.txtDisplayInputBarra.SelectionLength = value;
            break;
          default:
            this.txtDisplayInput.SelectionLength = value;
            break;
        }
      }
    }

    /// <summary>
    /// As with SelectionLength, Password mode falls to default and reads or moves the selection of
    /// txtDisplayInput.
    /// </summary>
    public int SelectionStart {
      get {
        switch (DInputMode) {
          case DisplayInputMode.Number: return this.txtNumberInput.SelectionStart;
          case DisplayInputMode.Date: return this.txtDisplayData.SelectionStart;
          case DisplayInputMode.CodBarra: return this.txtDisplayInputBarra.SelectionStart;
          default: return this.txtDisplayInput.SelectionStart;
        }
      }
      set {
        switch (DInputMode) {
          case DisplayInputMode.Number:
            this.txtNumberInput.SelectionStart = value;
            break;
          case DisplayInputMode.Date:
            this.txtDisplayData.SelectionStart = value;
            break;
          case DisplayInputMode.CodBarra:
            this.txtDisplayInputBarra.SelectionStart = value;
            break;
          default:
            this.txtDisplayInput.SelectionStart = value;
            break;
        }
      }
    }

    /// <summary>
    /// Unlike the selection properties, this one has a Password case and limits the password box.
    /// </summary>
    public int MaxLength {
      get {
        switch (DInputMode) {
          case DisplayInputMode.Number: return this.txtNumberInput.MaxLength;
          case DisplayInputMode.Date: return this.txtDisplayData.MaxLength;
          case DisplayInputMode.Password: return this.pwdDisplayPassword.MaxLength;
          case DisplayInputMode.CodBarra: return this.txtDisplayInputBarra.MaxLength;
          default: return this.txtDisplayInput.MaxLength;
        }
      }
      set {
        switch (DInputMode) {
          case DisplayInputMode.Number:
            this.txtNumberInput.MaxLength = value;
            break;
          case DisplayInputMode.Date:
            this.txtDisplayData.MaxLength = value;
            break;
          case DisplayInputMode.Password:
            this.pwdDisplayPassword.MaxLength = value;
            break;
          case DisplayInputMode.CodBarra:
            this.txtDisplayInputBarra.MaxLength = value;
            break;
          default:
            this.txtDisplayInput.MaxLength = value;
            break;
        }
      }
    }

    public string DisplayTopRight {
      get { return txtDisplayTopRight.Text; }
      set { this.txtDisplayTopRight.Text = value; }
    }

    /// <summary>
    /// DisplayPassword, DisplayData and DisplayNumber write their own control whatever DInputMode
    /// is; DisplayNumber sets the text directly and skips the integer conversion that DisplayInput
    /// applies.
    /// </summary>
    public string DisplayPassword {
      get { return this.pwdDisplayPassword.Password; }
      set { this.pwdDisplayPassword.Password = value; }
    }

    public string DisplayData {
      get { return this.txtDisplayData.Text; }
      set { this.txtDisplayData.Text = value; }
    }

    public string DisplayNumber {
      get { return this.txtNumberInput.Text; }
      set { this.txtNumberInput.Text = value; }
    }

    public string DisplayBottomRight {
      get { return txtDisplayBottomRight.Text; }
      set { this.txtDisplayBottomRight.Text = value; }
    }

    public bool DisplayInputIsFocused {
      get {
        switch (DInputMode) {
          case DisplayInputMode.Number: return this.txtNumberInput.IsFocused;
          case DisplayInputMode.Date: return this.txtDisplayData.IsFocused;
          case DisplayInputMode.Password: return this.pwdDisplayPassword.IsFocused;
          // The barcode box is a Windows Forms control, so its Focused property is read instead of
          // the WPF IsFocused.
          case DisplayInputMode.CodBarra: return this.txtDisplayInputBarra.Focused;
          default: return this.txtDisplayInput.IsFocused;
        }
      }
    }

    public UcDisplay() {
      // Must run first, because it creates the named controls used below.
      InitializeComponent();

      wfhdinputbarra.Unloaded += wfhdinputbarra_Unloaded;
      this.Unloaded += UcDisplay_Unloaded;

      // Display de Entrada de Dados inicializado em Text
      this.DInputMode = DisplayInputMode.Text;
      // Default barcode box style: no border, 15-point regular font, blue text, and a background
      // copied from the host's brush by parsing its string form with ColorTranslator.FromHtml.
      this.txtDisplayInputBarra.BorderStyle = System.Windows.Forms.BorderStyle.None;
      this.txtDisplayInputBarra.Font = new Font("Microsoft Sans Serif", 15, System.Drawing.FontStyle.Regular, GraphicsUnit.Point, 0);
      this.txtDisplayInputBarra.ForeColor = Color.Blue;
      this.txtDisplayInputBarra.BackColor = System.Drawing.ColorTranslator.FromHtml(wfhdinputbarra.Background.ToString());
    }

    /// <summary>
    /// Disposes wfhdinputbarra when it is unloaded; nothing in this class creates it again.
    /// </summary>
    void wfhdinputbarra_Unloaded(object sender, RoutedEventArgs e) {
      wfhdinputbarra.Dispose();
    }

    void UcDisplay_Unloaded(object sender, RoutedEventArgs e) {

    }

    /// <summary>
    /// Simulates a key press: builds a KeyDown event for the key on the keyboard's active
    /// presentation source and feeds it to the WPF input manager, which routes it to the element
    /// with keyboard focus as if it were typed. Nothing happens when there is no primary keyboard
    /// or no active source. Example: Send(Key.Enter) after Focus() delivers Enter to the active
    /// input control.
    /// </summary>
    public void Send(System.Windows.Input.Key key) {
      if (Keyboard.PrimaryDevice != null) {
        if (Keyboard.PrimaryDevice.ActiveSource != null) {
          KeyEventArgs e = new KeyEventArgs(Keyboard.PrimaryDevice, Keyboard.PrimaryDevice.ActiveSource, 0, key) {
            RoutedEvent = Keyboard.KeyDownEvent
          };
          InputManager.Current.ProcessInput(e);
        }
      }
    }

    /// <summary>
    /// Restyles the barcode box to match txtDisplayTop. It keeps the same family, converts the WPF
    /// weight to a System.Drawing style and makes the size four larger, so a top font of 20 gives
    /// 24. The foreground is parsed from its string form and the background is taken from the host.
    /// Any exception is swallowed, leaving whatever was applied before the failure.
    /// </summary>
    public void LayoutInputBarra() {
      try {
        float fontsing = this.txtDisplayTop.FontSize.ConvertTo<float>() + 4;
        FontWeight fontstyle = this.txtDisplayTop.FontWeight;
        this.txtDisplayInputBarra.Font = new Font(this.txtDisplayTop.FontFamily.ToString(), fontsing, fontstyle.ConvertTo<System.Drawing.FontStyle>());
        System.Drawing.Color cor = ColorTranslator.FromHtml(this.txtDisplayTop.Foreground.ToString());
        this.txtDisplayInputBarra.ForeColor = cor;
        this.txtDisplayInputBarra.BackColor = System.Drawing.ColorTranslator.FromHtml(wfhdinputbarra.Background.ToString());
      } catch (Exception) {
      }
    }


    #region Métodos Públicos

    /// <summary>
    /// Gives focus to the input control of the current mode; a mode with no case does nothing. The
    /// barcode box is focused through its Windows Forms Focus method.
    /// </summary>
    public void Focus() {
      switch (DInputMode) {
        case DisplayInputMode.Text:
          this.txtDisplayInput.Focus();
          break;
        case DisplayInputMode.CodBarra:
          this.txtDisplayInputBarra.Focus();
          break;
        case DisplayInputMode.Number:
          this.txtNumberInput.Focus();
          break;
        case DisplayInputMode.Password:
          this.pwdDisplayPassword.Focus();
          break;
        case DisplayInputMode.Date:
          this.txtDisplayData.Focus();
          break;
      }
    }

    public void Cursor() {
      // Delegates straight to Focus.
      Focus();
    }

    /// <summary>
    /// DisplayInput clears only the active control. The password, date, number, text and barcode
    /// controls are then cleared directly.
    /// </summary>
    public void LimparCampos() {
      // Clearing leaves DInputMode, DisplayMode and focus unchanged; in Number mode the empty
      // string takes the raw-text branch of DisplayInput, so no numeric conversion runs.
      this.DisplayTop = string.Empty;
      this.DisplayInput = string.Empty;
      this.DisplayTopRight = string.Empty;
      this.DisplayPassword = string.Empty;
      this.DisplayData = string.Empty;
      this.DisplayNumber = string.Empty;
      this.txtDisplayInput.Text = string.Empty;
      this.txtDisplayInputBarra.Text = string.Empty;
      this.DisplayBottomRight = string.Empty;
    }

    #endregion

    #region Eventos

    private void txtDisplayInput_KeyDown(object sender, KeyEventArgs e) {

    }

    private void txtDisplayPassword_KeyDown(object sender, KeyEventArgs e) {

    }

    private void txtDisplayData_KeyDown(object sender, KeyEventArgs e) {

    }

    #endregion

    #region Propriedades

    /// <summary>
    /// Raised only for DisplayMode and DInputMode, with the property name passed as a string.
    /// </summary>
    public event PropertyChangedEventHandler PropertyChanged;

    protected void OnPropertyChanged(string propertyName) {
      // Copied to a local first, so a handler removed after the null check cannot make the call
      // fail.
      PropertyChangedEventHandler handler = this.PropertyChanged;
      if (handler != null) {
        handler(this, new PropertyChangedEventArgs(propertyName));
      }
    }

    #endregion
  }
}
