/*
 * Extends the WinForms TextBox so that one property, AutoTypeValue, switches it between free text,
 * letters, integers, decimals and dates. Each mode attaches its own KeyPress filter and alignment.
 * Values go in through FillText, either directly or via the As* setters and EnterData. On leaving
 * the control, talsatorLeave reformats the text, handles invalid dates and may disable the box
 * when it is empty or zero. Setting Enabled to false hides the box and lays a bordered Label over
 * the same spot to show its text, and moves, parent changes and Text changes keep that label
 * aligned.
 */
using System;
using System.ComponentModel;
using System.Text;
using System.Windows.Forms;
using System.Drawing;
using Draberix.Class;

namespace Draberix.Controls
{
	/// <summary>
	/// The constructors attach the Normal KeyPress filter. The AutoTypeValue setter later swaps it
	/// for the filter that matches the chosen mode.
	/// </summary>
	public class talsatorTextBox : System.Windows.Forms.TextBox
	{

		#region Construtores

		/// <summary>
		/// Wires the focus, key and double-click handlers, which implement the coloring,
		/// Enter-to-next-field and input filtering.
		/// </summary>
		public talsatorTextBox()
		{
			InitializeComponent();

			// EVENTOS PADRÃO DO WINDOWS
			//
			this.Enter += new System.EventHandler(talsatorEnter);
			this.Leave += new System.EventHandler(talsatorLeave);
			this.KeyDown += new System.Windows.Forms.KeyEventHandler(KeyDownGenerico);
			this.KeyPress += new System.Windows.Forms.KeyPressEventHandler(KeyPressNormal);
			this.DoubleClick += new System.EventHandler(talsatorTextBox_DoubleClick);
		}

		/// <summary>
		/// Designer overload: registers the control in the given container before wiring the same
		/// handlers as the parameterless constructor, so a null container throws before any handler
		/// is attached.
		/// </summary>
		public talsatorTextBox(System.ComponentModel.IContainer container)
		{
			container.Add(this);
			InitializeComponent();

			// EVENTOS PADRÃO DO WINDOWS
			//
			this.Enter += new System.EventHandler(talsatorEnter);
			this.Leave += new System.EventHandler(talsatorLeave);
			this.KeyDown += new System.Windows.Forms.KeyEventHandler(KeyDownGenerico);
			this.KeyPress += new System.Windows.Forms.KeyPressEventHandler(KeyPressNormal);
			this.DoubleClick += new System.EventHandler(talsatorTextBox_DoubleClick);
		}
		#endregion
		#region Variáveis Privadas

		/// <summary>
		/// Overlay shown in place of the box while disabled. It is null whenever the box is
		/// enabled, because HideLabel disposes it and clears the reference.
		/// </summary>
		private Label _lblShowDisabled;
		/// <summary>
		/// Tracks whether the previous key in a multiline box was a plain Enter, so that a second
		/// Enter in a row moves focus instead of adding another line.
		/// </summary>
		private bool _EnterPressionado = false;


		#endregion

		#region Eventos

		[Description("Este evento ocorre quando o tipo de valor é uma data e ocorre um erro de formatação da data digitada")]
		public event InvalidDateEventHandler OnInvalidDate;



        /// <summary>
        /// Writes to Text also update the overlay's text and size, so the disabled view never shows
        /// stale content.
        /// </summary>
        public override string Text
        {
            get
            {
                return base.Text;
            }
            set
            {
                if (_lblShowDisabled != null)
                {
                    _lblShowDisabled.Text = value;
                    _lblShowDisabled.Size = this.Size;
                }
                base.Text = value;

            }
        }


        /// <summary>
        /// Copies the box's location and size onto the overlay. Nothing happens while no overlay
        /// exists.
        /// </summary>
        private void setPosSizeLabel()
        {
            if (_lblShowDisabled != null)
            {
                _lblShowDisabled.Location = this.Location;
                _lblShowDisabled.Size = this.Size;
            }
        }




		#endregion
        #region Variáveis

        /// <summary>
        /// Current input mode. Besides the text format, it decides which KeyPress filter, alignment
        /// and disable rule apply.
        /// </summary>
        private enmAutoTypeValue _AutoTypeValue = enmAutoTypeValue.Normal;
		private enmDateFormat _DateFormat = enmDateFormat.ddMMyyyy;
		private bool _AutoFormat = true;
		private bool _AutoSelectNextControl = true;
		private bool _AutoAlign = true;
		private bool _AutoToColor = true;
		private bool _AutoCompleteInvalidDate = true;
		private bool _ShowDecimals = true;
		private bool _DisableWhenNullText = false;
		private bool _DestacaValorNegativo=false;
		private System.Drawing.Color _SelectedColor = System.Drawing.SystemColors.Info;
		private System.Drawing.Color _UnSelectedColor = System.Drawing.SystemColors.Window;
		/// <summary>
		/// Number of decimal places used by FormatValue. The setter never lets it go below 1.
		/// </summary>
		private int _AmountOfDecimals = 2;

        /// <summary>
        /// When true, talsatorLeave paints the text red for a negative value and black otherwise.
        /// </summary>
        public bool DestacaValorNegativo
        {
            get { return _DestacaValorNegativo; }
            set { _DestacaValorNegativo = value; }
        }
        
        
        
        

        /// <summary>
        /// Hides the base Enabled with new, so only callers that see the type as talsatorTextBox
        /// get the overlay behaviour. Setting it through a plain Control reference changes only
        /// base.Enabled.
        /// </summary>
        public new bool Enabled
        {
            get
            {
                return base.Enabled;
            }
            set
            {
                base.Enabled = value;

                if (value)
                {
                    HideLabel();
                }
                else
                {
                    ShowLabel();
                }
            }
        }
        private System.ComponentModel.IContainer components = null;

        [Description("Armazena a cor que o controle tem quando está com o foco"), Category("Layout"), DefaultValue(typeof(SystemColors), "Info")]
		public System.Drawing.Color SelectedColor
		{
			get
			{
				return _SelectedColor;
			}
			set
			{
				_SelectedColor = value;
			}
		}
		/// <summary>
		/// The getter also realigns the overlay with the box before returning the color.
		/// </summary>
		[Description("Armazena a cor que o controle tem quando não está com o foco"), Category("Layout"), DefaultValue(typeof(SystemColors), "Window")]
		public System.Drawing.Color UnSelectedColor
		{
			get
			{
				setPosSizeLabel();
				return _UnSelectedColor;
			}
			set
			{
				_UnSelectedColor = value;
				setPosSizeLabel();
			}
		}
		/// <summary>
		/// Changing the format while in Date mode replaces the current text with the present moment
		/// written in the new format. Any date already typed is discarded.
		/// </summary>
		[Description("Especifica o tipo de formato de apresentação da data"), DefaultValue(enmDateFormat.ddMMyyyy)]
		public enmDateFormat DateFormat
		{
			get
			{
				return _DateFormat;
			}
			set
			{
				_DateFormat = value;
               
				if (_AutoTypeValue == enmAutoTypeValue.Date)
				{
					switch (value)
					{
						case enmDateFormat.ddMMyy:
							FillText(FormatDate(System.DateTime.Now.ToString("dd/MM/yy"), _DateFormat));
							break;
						case enmDateFormat.ddMMyyyy:
							FillText(FormatDate(System.DateTime.Now.ToString("dd/MM/yyyy"), _DateFormat));
							break;
						case enmDateFormat.ddMMyyyyHHmmss:
							FillText(FormatDate(System.DateTime.Now.ToString("dd/MM/yyyy HH:mm:ss"), _DateFormat));
							break;
						case enmDateFormat.ddMMyyyyHHmm:
							FillText(FormatDate(System.DateTime.Now.ToString("dd/MM/yyyy HH:mm"), _DateFormat));
							break;
						case enmDateFormat.ddMMyyHHmmss:
							FillText(FormatDate(System.DateTime.Now.ToString("dd/MM/yy HH:mm:ss"), _DateFormat));
							break;
						case enmDateFormat.ddMMyyHHmm:
							FillText(FormatDate(System.DateTime.Now.ToString("dd/MM/yy HH:mm"), _DateFormat));
							break;
						case enmDateFormat.MMyy:
							FillText(FormatDate(System.DateTime.Now.ToString("MM/yy"), _DateFormat));
							break;
						case enmDateFormat.MMyyyy:
							FillText(FormatDate(System.DateTime.Now.ToString("MM/yyyy"), _DateFormat));
							break;
					}
				}
			}
		}
		/// <summary>
		/// Resets the text to fit the new mode. Decimal tries to keep the current value and falls
		/// back to a formatted zero when the text does not convert, and every other mode clears the
		/// text. Then it sets the alignment and replaces the KeyPress filter.
		/// </summary>
		[Description("Especifica o tipo de valor que o controle irá aceitar"), DefaultValue(enmAutoTypeValue.Normal)]
		public enmAutoTypeValue AutoTypeValue
		{
			get
			{
				return _AutoTypeValue;
			}
			set
			{
				_AutoTypeValue = value;
				if (value != enmAutoTypeValue.Normal)
				{
					try
					{
						if (value == enmAutoTypeValue.Int)
						{
							FillText(string.Empty);
						}
						else if (value == enmAutoTypeValue.Decimal)
						{
							// An empty or non-numeric Text makes Convert.ToDecimal throw, which
							// sends control to the catch below and yields FormatValue("0").
							FillText(FormatValue(Convert.ToDecimal(this.Text).ToString()));
						}
						else if (value == enmAutoTypeValue.Date)
						{
							FillText(string.Empty);
						}
						else if (value == enmAutoTypeValue.Letter)
						{
							FillText(string.Empty);
						}
					}
					catch
					{
						if (value == enmAutoTypeValue.Decimal)
						{
							FillText(FormatValue("0"));
						}
						else
						{
							FillText(string.Empty);
						}
					}
				}
				else
				{
					FillText(string.Empty);
				}
				if ((_AutoTypeValue == enmAutoTypeValue.Decimal || _AutoTypeValue == enmAutoTypeValue.Int) && _AutoAlign)
				{
					TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
				}
				else if (_AutoTypeValue == enmAutoTypeValue.Date && _AutoAlign)
				{
					TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
				}
				else
				{
					TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
				}

				// All five filters are removed before one is added, so exactly one filter is ever
				// attached. Removing a handler that is not attached does nothing. Without this
				// step, repeated assignments would stack filters, for example the constructor's
				// KeyPressNormal together with KeyPressInteger.
				this.KeyPress -= new System.Windows.Forms.KeyPressEventHandler(KeyPressInteger);
				this.KeyPress -= new System.Windows.Forms.KeyPressEventHandler(KeyPressDecimal);
				this.KeyPress -= new System.Windows.Forms.KeyPressEventHandler(KeyPressNormal);
				this.KeyPress -= new System.Windows.Forms.KeyPressEventHandler(KeyPress_Data);
				this.KeyPress -= new System.Windows.Forms.KeyPressEventHandler(KeyPressLetter);

				if (value == enmAutoTypeValue.Int)
				{
					this.KeyPress += new System.Windows.Forms.KeyPressEventHandler(KeyPressInteger);
				}
				else if (value == enmAutoTypeValue.Decimal)
				{
					this.KeyPress += new System.Windows.Forms.KeyPressEventHandler(KeyPressDecimal);
				}
				else if (value == enmAutoTypeValue.Date)
				{
					this.KeyPress += new System.Windows.Forms.KeyPressEventHandler(KeyPress_Data);
				}
				else if (value == enmAutoTypeValue.Letter)
				{
					this.KeyPress += new System.Windows.Forms.KeyPressEventHandler(KeyPressLetter);
				}
				else
				{
					this.KeyPress += new System.Windows.Forms.KeyPressEventHandler(KeyPressNormal);
				}

			}
		}
		[Description("Armazena a quantidade de casas decimais que o controle terá de ter obrigatoriamente"), DefaultValue(2)]
		public int AmountOfDecimals
		{
			get
			{
				return _AmountOfDecimals;
			}
			set
			{
				// Zero or negative counts are stored as 1, so FormatValue always builds a mask
				// with at least one decimal digit.
				if (value <= 0)
				{
					_AmountOfDecimals = 1;
				}
				else
				{
					_AmountOfDecimals = value;
				}

				// In Decimal mode the text is reset to zero in the new precision. With 3 decimals
				// and ShowDecimals on, this gives "0,000".
				if (_AutoTypeValue == enmAutoTypeValue.Decimal)
				{
					FillText(FormatValue("0"));
				}
			}
		}
		[Description("Define se o controle utiliza o recurso de colorização automática ou não"), DefaultValue(true)]
		public bool AutoToColor
		{
			get
			{
				return _AutoToColor;
			}
			set
			{
				_AutoToColor = value;
			}
		}
		[Description("Define se o controle auto-completa com a data atual caso a data digitada no componente seja inválida"), DefaultValue(true)]
		public bool AutoCompleteInvalidDate
		{
			get
			{
				return _AutoCompleteInvalidDate;
			}
			set
			{
				_AutoCompleteInvalidDate = value;
			}
		}
		[Description("Define se o recurso de selecionar o próximo controle, quando digitado a tecla \"Enter\", está habilitado"), DefaultValue(true)]
		public bool AutoSelectNextControl
		{
			get
			{
				return _AutoSelectNextControl;
			}
			set
			{
				_AutoSelectNextControl = value;
			}
		}
		[Description("Define, quando o tipo de valor é decimal, se o controle irá formatar o valor automaticamente ou não"), DefaultValue(true)]
		public bool AutoFormat
		{
			get
			{
				return _AutoFormat;
			}
			set
			{
				_AutoFormat = value;
				// Any change to AutoFormat clears the text.
				this.Text = "";
			}
		}
		[Description("Define, quando o tipo de valor é decimal, se o controle irá ser alinhado à direita automaticamente ou não"), DefaultValue(true)]
		public bool AutoAlign
		{
			get
			{
				return _AutoAlign;
			}
			set
			{
				_AutoAlign = value;
				// Same alignment rule as in AutoTypeValue: numbers to the right, dates centered
				// and everything else to the left when AutoAlign is on. With AutoAlign off, the
				// text is always aligned left.
				if ((_AutoTypeValue == enmAutoTypeValue.Decimal || _AutoTypeValue == enmAutoTypeValue.Int) && _AutoAlign)
				{
					TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
				}
				else if (_AutoTypeValue == enmAutoTypeValue.Date && _AutoAlign)
				{
					TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
				}
				else
				{
					TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
				}
			}
		}
		[Description("Define, quando o tipo de valor é decimal, se o controle irá apresentar os números decimais mesmo quando o valor deles for zero"), DefaultValue(true)]
		public bool ShowDecimals
		{
			get
			{
				return _ShowDecimals;
			}
			set
			{
				_ShowDecimals = value;
				// Resets the text to a formatted zero so the new display rule takes effect
				// immediately.
				if (_AutoTypeValue == enmAutoTypeValue.Decimal)
				{
					FillText(FormatValue("0"));
				}
			}
		}
		[Description("Define se o controle fica habilitado ou não quando o texto for nulo"), DefaultValue(false)]
		public bool DisableWhenNullText
		{
			get
			{
				return _DisableWhenNullText;
			}
			set
			{
				_DisableWhenNullText = value;
			}
		}
		#endregion
		#region Procedimentos de Entrada e Saída de Dados

		/// <summary>
		/// Shared writer for the As* setters. It converts the value with ConvertValue according to
		/// the mode and writes it through FillText. Nothing is written while the control is unnamed
		/// or in design mode, so setting AsDecimal on a control with an empty Name leaves the text
		/// unchanged.
		/// </summary>
		private void EnterData(object Value)
		{
			if (this.Name == "" || DesignMode)
			{
				return;
			}
			switch (_AutoTypeValue)
			{
				case enmAutoTypeValue.Date:
					System.DateTime aDate = Class.ConvertValue.ToDateTime(Value);
					switch (_DateFormat)
					{

						case enmDateFormat.ddMMyy:
							FillText(aDate.ToString("dd/MM/yy"));
							break;
						case enmDateFormat.ddMMyyyy:
							FillText(aDate.ToString("dd/MM/yyyy"));
							break;
						case enmDateFormat.ddMMyyyyHHmmss:
							FillText(aDate.ToString("dd/MM/yyyy HH:mm:ss"));
							break;
						case enmDateFormat.ddMMyyyyHHmm:
							FillText(aDate.ToString("dd/MM/yyyy HH:mm"));
							break;
						case enmDateFormat.ddMMyyHHmmss:
							FillText(aDate.ToString("dd/MM/yy HH:mm:ss"));
							break;
						case enmDateFormat.ddMMyyHHmm:
							FillText(aDate.ToString("dd/MM/yy HH:mm"));
							break;
						case enmDateFormat.MMyy:
							FillText(aDate.ToString("MM/yy"));
							break;
						case enmDateFormat.MMyyyy:
							FillText(aDate.ToString("MM/yyyy"));
							break;
						default:
							FillText(string.Empty);
							break;
					}
					break;
				case enmAutoTypeValue.Decimal:
					decimal aDecimal = Class.ConvertValue.ToDecimal(Value);
					// Decimals go through FormatValue, so they get the same grouping and decimal
					// padding as typed input.
					FillText(FormatValue(aDecimal.ToString()));
					break;
				case enmAutoTypeValue.Int:
					FillText(Class.ConvertValue.ToInt(Value).ToString());
					break;
				default:
					FillText(Class.ConvertValue.ToString(Value));
					break;
			}
			// Keeps a visible overlay in step with the new text. FillText already does this
			// through the Text override, so this only repeats the assignment.
			if (_lblShowDisabled != null)
			{
				_lblShowDisabled.Text = this.Text;
			}
		}
		/// <summary>
		/// Reads the text through ConvertValue.ToDecimal. Writing goes through EnterData, which
		/// formats according to the current mode rather than always as a decimal.
		/// </summary>
		[DefaultValue(0), Browsable(false)]
		public decimal AsDecimal
		{
			get
			{
				return Class.ConvertValue.ToDecimal(this.Text);
			}
			set
			{
				EnterData(value);
			}
		}
		[DefaultValue(0), Browsable(false)]
		public int AsInt
		{
			get
			{
				return Class.ConvertValue.ToInt(this.Text);
			}
			set
			{
				EnterData(value);
			}
		}
		[Browsable(false)]
		public System.DateTime AsDateTime
		{
			get
			{
				return Class.ConvertValue.ToDateTime(this.Text);
			}
			set
			{
				EnterData(value);
			}
		}
		#endregion
		#region Funções
		/// <summary>
		/// Used when ShowDecimals is off. Values with a fractional part get the mask, and whole
		/// values use the plain ToString. So with 2 decimals, 5.5 gives "5.50" (current culture
		/// separators), while 5 gives "5".
		/// </summary>
		private static string FormatDecimal(decimal aValue, string strFormat)
		{
			if (IsDecimal(aValue))
			{
				return aValue.ToString(strFormat);
			}
			else
			{
				return aValue.ToString();
			}
		}
		/// <summary>
		/// Used when ShowDecimals is on. Fractional values use the mask, and whole values are
		/// written by hand with a trailing "," and AmountOfDecimals zeros. With 2 decimals, 1234
		/// becomes "1234,00", with no thousands grouping.
		/// </summary>
		private string FormatFullDecimal(decimal aValue, string strFormat)
		{
			if (IsDecimal(aValue))
			{
				return aValue.ToString(strFormat);
			}
			else
			{
				string intValue = "";
				try
				{
					// The whole value is written out in full, followed by "," and the zeros.
					intValue = (decimal.Truncate(aValue)).ToString() + ",";
				}
				catch
				{
					intValue = "0,";
				}
				StringBuilder sb = new StringBuilder();
				sb.Append(intValue);
				// The loop runs AmountOfDecimals times, for example twice for "00" when the count
				// is 2.
				for (int i = 0; i <= _AmountOfDecimals - 1; i++)
				{
					sb.Append("0");
				}
				return sb.ToString();
			}
		}
		/// <summary>
		/// Only Decimal mode changes the text. Any other mode returns the input unchanged. Text
		/// that fails to convert counts as zero, so FormatValue("abc") in Decimal mode yields the
		/// formatted zero.
		/// </summary>
		public string FormatValue(string strText)
		{
			if (_AutoTypeValue == enmAutoTypeValue.Decimal)
			{
				string aMask = "#,{0}0.{1}";
				StringBuilder sbIntegerPart = new StringBuilder();
				StringBuilder sbDecimalPart = new StringBuilder();
				decimal aValue = 0m;

				// Formatting a decimal also forces right alignment, even when AutoAlign is off.
				if (TextAlign != System.Windows.Forms.HorizontalAlignment.Right)
				{
					TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
				}

				// Builds one "#" and one "0" per decimal place. With 2 places, "#,{0}0.{1}"
				// becomes "#,##0.00".
				for (int i = 1; i <= _AmountOfDecimals; i++)
				{
					sbIntegerPart.Append("#");
					sbDecimalPart.Append("0");
				}

				aMask = string.Format(aMask, sbIntegerPart.ToString(), sbDecimalPart.ToString());

				try
				{
					aValue = Convert.ToDecimal(strText);
				}
				catch
				{
					aValue = 0m;
				}

				// ShowDecimals off uses FormatDecimal and drops the decimals of whole values.
				// ShowDecimals on uses FormatFullDecimal and always shows them.
				return !_ShowDecimals ? FormatDecimal(aValue, aMask) : FormatFullDecimal(aValue, aMask);
			}
			else
			{
				return strText;
			}
		}
		/// <summary>
		/// Normalises a date string to the pattern of aFormat by converting it with
		/// ConvertValue.ToDateTime and writing it back. Month-only formats first get "01/"
		/// prefixed, so text such as "MM/yyyy" converts as the first day of that month.
		/// </summary>
		private static string FormatDate(string strDate, enmDateFormat aFormat)
		{
			if (aFormat.Equals(enmDateFormat.MMyy) || aFormat.Equals(enmDateFormat.MMyyyy))
			{
				strDate = "01/" + strDate;
			}

			System.DateTime aDate = Class.ConvertValue.ToDateTime(strDate);
			if (aFormat.Equals(enmDateFormat.ddMMyy))
			{
				return aDate.ToString("dd/MM/yy");
			}
			else if (aFormat.Equals(enmDateFormat.ddMMyyyy))
			{
				return aDate.ToString("dd/MM/yyyy");
			}
			else if (aFormat.Equals(enmDateFormat.ddMMyyyyHHmmss))
			{
				return aDate.ToString("dd/MM/yyyy HH:mm:ss");
			}
			else if (aFormat.Equals(enmDateFormat.ddMMyyyyHHmm))
			{
				return aDate.ToString("dd/MM/yyyy HH:mm");
			}
			else if (aFormat.Equals(enmDateFormat.ddMMyyHHmmss))
			{
				return aDate.ToString("dd/MM/yy HH:mm:ss");
			}
			else if (aFormat.Equals(enmDateFormat.ddMMyyHHmm))
			{
				return aDate.ToString("dd/MM/yy HH:mm");
			}
			else if (aFormat.Equals(enmDateFormat.MMyy))
			{
				return aDate.ToString("MM/yy");
			}
			else if (aFormat.Equals(enmDateFormat.MMyyyy))
			{
				return aDate.ToString("MM/yyyy");
			}
			// Fallback for any other enum value: day, month and four-digit year.
			return aDate.ToString("dd/MM/yyyy");
		}
		/// <summary>
		/// Returns the .NET format pattern for the current DateFormat, or an empty string when the
		/// format is not one of the listed cases.
		/// </summary>
		public string MaskDateFormat()
		{
			switch (_DateFormat)
			{
				case enmDateFormat.ddMMyy:
					return "dd/MM/yy";
				case enmDateFormat.ddMMyyyy:
					return "dd/MM/yyyy";
				case enmDateFormat.ddMMyyyyHHmmss:
					return "dd/MM/yyyy HH:mm:ss";
				case enmDateFormat.ddMMyyyyHHmm:
					return "dd/MM/yyyy HH:mm";
				case enmDateFormat.ddMMyyHHmmss:
					return "dd/MM/yy HH:mm:ss";
				case enmDateFormat.ddMMyyHHmm:
					return "dd/MM/yy HH:mm";
				case enmDateFormat.MMyy:
					return "MM/yy";
				case enmDateFormat.MMyyyy:
					return "MM/yyyy";
				default:
					return string.Empty;
			}
		}
		/// <summary>
		/// Writes the parsed text back out in the current date pattern. When MaskDateFormat returns
		/// an empty string, DateTime.ToString uses its general default format.
		/// </summary>
		public string DateAsString()
		{
			return AsDateTime.ToString(MaskDateFormat());
		}
		#endregion
		#region Funções Privadas
		/// <summary>
		/// The overlay is dropped and rebuilt so that a disabled box, once moved, gets an overlay
		/// at its new position.
		/// </summary>
		protected override void OnMove(System.EventArgs e)
		{
			base.OnMove(e);
			HideLabel();
			if (!Enabled)
			{
				ShowLabel();
			}
		}
		/// <summary>
		/// When the parent changes, the old overlay, which still belongs to the previous parent, is
		/// disposed, and a disabled box gets a fresh overlay on the new parent.
		/// </summary>
		protected override void OnParentChanged(System.EventArgs e)
		{
			base.OnParentChanged(e);
			HideLabel();
			if (!Enabled)
			{
				ShowLabel();
			}
		}
		/// <summary>
		/// In Date mode a double-click selects the whole text, so the next key press clears it,
		/// because KeyPress_Data empties the box when a selection exists.
		/// </summary>
		private void talsatorTextBox_DoubleClick(object sender, System.EventArgs e)
		{
			if (_AutoTypeValue == enmAutoTypeValue.Date)
			{
				SelectAll();
			}
		}
		/// <summary>
		/// Builds the overlay only once, and only when the box already has a parent. It copies the
		/// font, text and bounds, hides the box and aligns the label's text to match the mode. If
		/// no parent exists yet, nothing happens and the box stays visible, even though it is
		/// disabled.
		/// </summary>
		private void ShowLabel()
		{
			if ((_lblShowDisabled == null) && Parent != null)
			{
				_lblShowDisabled = new Label();
				_lblShowDisabled.Parent = Parent;
				_lblShowDisabled.AutoSize = false;
				_lblShowDisabled.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
				_lblShowDisabled.Font = new System.Drawing.Font(Font, System.Drawing.FontStyle.Regular);
				_lblShowDisabled.Text = Text;
                setPosSizeLabel();
				// The box itself is hidden, so only the overlay is visible while disabled.
				Visible = false;
				if (_AutoTypeValue == enmAutoTypeValue.Decimal)
				{
					_lblShowDisabled.TextAlign = ContentAlignment.MiddleRight;
				}
				else if (_AutoTypeValue == enmAutoTypeValue.Int)
				{
					_lblShowDisabled.TextAlign = ContentAlignment.MiddleRight;
				}
				else if (_AutoTypeValue == enmAutoTypeValue.Date)
				{
					_lblShowDisabled.TextAlign = ContentAlignment.MiddleCenter;
				}
				else if (_AutoTypeValue == enmAutoTypeValue.Letter || _AutoTypeValue == enmAutoTypeValue.Normal)
				{
					_lblShowDisabled.TextAlign = ContentAlignment.MiddleLeft;
				}
				_lblShowDisabled.Visible = true;
				_lblShowDisabled.BringToFront();
				_lblShowDisabled.Update();
			}
		}
		/// <summary>
		/// Reverses ShowLabel by showing the box again and disposing the overlay. Clearing the
		/// reference lets a later ShowLabel build a new one.
		/// </summary>
		private void HideLabel()
		{
			if ((_lblShowDisabled != null))
			{
				this.Visible = true;
				_lblShowDisabled.Visible = false;
				_lblShowDisabled.SendToBack();
				_lblShowDisabled.Dispose();
				_lblShowDisabled = null;
				Update();
			}
		}
		/// <summary>
		/// Central writer for the text. When the box does not have focus it also applies the
		/// DisableWhenNullText rule, so code that writes into an unfocused box may disable it.
		/// </summary>
		private void FillText(string aValue)
		{
			this.Text = aValue;
			if (!this.Focused)
			{
				DoDisable();
			}
		}
		/// <summary>
		/// Does nothing unless DisableWhenNullText is on. Text modes disable only on empty text.
		/// Int and Decimal also disable on a zero value, so "0,00" in Decimal mode disables the
		/// box. Disabling goes through the new Enabled, which shows the overlay.
		/// </summary>
		private void DoDisable()
		{
			if (_DisableWhenNullText)
			{
				switch (_AutoTypeValue)
				{
					case enmAutoTypeValue.Normal:
					case enmAutoTypeValue.Date:
					case enmAutoTypeValue.Letter:
						if (String.IsNullOrEmpty(Text))
						{
							Enabled = false;
							BackColor = SystemColors.Control;
						}
						break;
					case enmAutoTypeValue.Int:
					case enmAutoTypeValue.Decimal:
						if (String.IsNullOrEmpty(Text))
						{
							Enabled = false;
							BackColor = SystemColors.Control;
						}
						else
						{
                            if (_AutoTypeValue.Equals(enmAutoTypeValue.Decimal)) 
                            {
                                if (AsDecimal.Equals(0m))
                                {
                                    Enabled = false;
                                    BackColor = SystemColors.Control;
                                }
                            }
                            else
                            {
                                if (AsInt.Equals(0))
                                {
                                    Enabled = false;
                                    BackColor = SystemColors.Control;
                                }
                            }
						}
						break;
				}
			}
		}
		/// <summary>
		/// Passes the current value to DateWizard.SelectDate and formats its result. For month
		/// formats the result is reduced to "MM/yyyy" first, because FormatDate prefixes "01/" to
		/// month-only strings.
		/// </summary>
		private static string SelectDate(System.DateTime aDate, enmDateFormat aFormat)
		{
			string strSelected = (DateWizard.SelectDate(aDate)).ToString();
			if (aFormat.Equals(enmDateFormat.MMyy) || aFormat.Equals(enmDateFormat.MMyyyy))
			{
				strSelected = Class.ConvertValue.ToDateTime(strSelected).ToString("MM/yyyy");
			}
			return FormatDate(strSelected, aFormat);
		}
		/// <summary>
		/// Empty text counts as valid. Otherwise the text must match the current pattern exactly
		/// under the invariant culture, or ParseDate throws and this returns false.
		/// </summary>
		private bool ValidDate(string strDate)
		{
			if (!string.IsNullOrEmpty(strDate))
			{
				try
				{
					System.DateTime aDate = ParseDate(strDate);
					return true;
				}
				catch
				{
					return false;
				}
			}
			return true;
		}
		/// <summary>
		/// Total characters, separators included, of a complete entry in the current format. For
		/// example "dd/MM/yyyy HH:mm:ss" is 19. KeyPress_Data stops accepting characters at this
		/// length.
		/// </summary>
		private int CountDigitMask()
		{
			switch (_DateFormat)
			{
				case enmDateFormat.ddMMyy:
					return 8;
				case enmDateFormat.ddMMyyyy:
					return 10;
				case enmDateFormat.ddMMyyyyHHmmss:
					return 19;
				case enmDateFormat.ddMMyyyyHHmm:
					return 16;
				case enmDateFormat.ddMMyyHHmmss:
					return 17;
				case enmDateFormat.ddMMyyHHmm:
					return 14;
				case enmDateFormat.MMyy:
					return 5;
				case enmDateFormat.MMyyyy:
					return 7;
				default:
					return 0;
			}
		}
		/// <summary>
		/// Lengths of the rebuilt text at which KeyPress_Data inserts the next separator. For
		/// "dd/MM/yyyy" that is 2 and 5, after the day and after the month. For the time formats,
		/// 13 and 16 are the lengths of "dd/MM/yyyy HH" and "dd/MM/yyyy HH:mm". The -1 entries can
		/// never equal a length. For any other format this returns null.
		/// </summary>
		private int[] PosLiberation()
		{
			int[] aPos = null;
			switch (_DateFormat)
			{
				case enmDateFormat.ddMMyy:
					aPos = new int[] {2, 5};
					break;
				case enmDateFormat.ddMMyyyy:
					aPos = new int[] {2, 5};
					break;
				case enmDateFormat.ddMMyyyyHHmmss:
					aPos = new int[] {2, 5, 13, 16};
					break;
				case enmDateFormat.ddMMyyyyHHmm:
					aPos = new int[] {2, 5, 13};
					break;
				case enmDateFormat.ddMMyyHHmmss:
					aPos = new int[] {2, 5, 11, 14};
					break;
				case enmDateFormat.ddMMyyHHmm:
					aPos = new int[] {2, 5, 11};
					break;
				case enmDateFormat.MMyy:
					aPos = new int[] {2,-1};
					break;
				case enmDateFormat.MMyyyy:
					aPos = new int[] {2, -1};
					break;
			}
			return aPos;
		}
		/// <summary>
		/// True when the text has reached a separator position. With "dd/MM/yyyy", the text "12"
		/// has length 2, so a "/" follows.
		/// </summary>
		private bool blnLiberation(string strText)
		{
			int[] aPos = PosLiberation();
			int intLen = strText.Length;
			for (int i = 0; i <= aPos.Length - 1; i++)
			{
				if (intLen == aPos[i])
				{
					return true;
				}
			}
			return false;
		}
		/// <summary>
		/// True when the value has a fractional part: 12.5 leaves 0.5, so true, while 12.0 leaves
		/// 0, so false.
		/// </summary>
		private static bool IsDecimal(decimal Value)
		{
			return (Value - decimal.Truncate(Value)) != 0;
		}
		/// <summary>
		/// Parses exactly with the invariant culture, so text that does not match the pattern
		/// throws FormatException. Any other format returns today's date without parsing.
		/// </summary>
		private System.DateTime ParseDate(string aDate)
		{

			switch (_DateFormat)
			{
				case enmDateFormat.ddMMyy:
					return DateTime.ParseExact(aDate, "dd/MM/yy",System.Globalization.CultureInfo.InvariantCulture);

				case enmDateFormat.ddMMyyyy:
					return System.DateTime.ParseExact(aDate, "dd/MM/yyyy", System.Globalization.CultureInfo.InvariantCulture);

				case enmDateFormat.ddMMyyyyHHmmss:
					return System.DateTime.ParseExact(aDate, "dd/MM/yyyy HH:mm:ss", System.Globalization.CultureInfo.InvariantCulture);

				case enmDateFormat.ddMMyyyyHHmm:
					return System.DateTime.ParseExact(aDate, "dd/MM/yyyy HH:mm", System.Globalization.CultureInfo.InvariantCulture);

				case enmDateFormat.ddMMyyHHmmss:
					return System.DateTime.ParseExact(aDate, "dd/MM/yy HH:mm:ss", System.Globalization.CultureInfo.InvariantCulture);

				case enmDateFormat.ddMMyyHHmm:
					return System.DateTime.ParseExact(aDate, "dd/MM/yy HH:mm", System.Globalization.CultureInfo.InvariantCulture);

				case enmDateFormat.MMyy:
					return System.DateTime.ParseExact(aDate, "MM/yy", System.Globalization.CultureInfo.InvariantCulture);

				case enmDateFormat.MMyyyy:
					return System.DateTime.ParseExact(aDate, "MM/yyyy", System.Globalization.CultureInfo.InvariantCulture);

				default:
					return System.DateTime.Now.Date;
			}
		}
		/// <summary>
		/// Paints the focus color only at run time, so the designer keeps the configured BackColor.
		/// </summary>
		private void talsatorEnter(object sender, System.EventArgs e)
		{
			if (_AutoToColor)
			{
				if (!DesignMode)
				{
					BackColor = _SelectedColor;
				}
			}
		}
		private void talsatorLeave(object sender, System.EventArgs e)
		{
			if (_AutoToColor)
			{
				if (!DesignMode)
				{
					BackColor = _UnSelectedColor;
				}
			}

			// All reformatting on leave depends on AutoFormat. Decimal text is rewritten by
			// FormatValue, and an empty Int box becomes "0".
			if (_AutoFormat)
			{
				if (_AutoTypeValue == enmAutoTypeValue.Decimal)
				{
					FillText(FormatValue(this.Text));
				}
				else if (_AutoTypeValue == enmAutoTypeValue.Int)
				{
					if (string.IsNullOrEmpty(Text))
					{
						FillText("0");
					}
				}
				else if (_AutoTypeValue == enmAutoTypeValue.Date)
				{
					// The text is first normalised with FormatDate and then strictly parsed. If
					// that fails, OnInvalidDate fires, and the box is either cleared or filled
					// with the present moment. In both cases focus returns to the box.
					if (!ValidDate(FormatDate(Text, _DateFormat)))
					{
						if (OnInvalidDate != null)
							OnInvalidDate();
						if (!_AutoCompleteInvalidDate)
						{
							FillText(string.Empty);
							Select();
						}
						else
						{
							switch (_DateFormat)
							{
								case enmDateFormat.ddMMyy:
									FillText(FormatDate(System.DateTime.Now.ToString("dd/MM/yy"), _DateFormat));
									break;
								case enmDateFormat.ddMMyyyy:
									FillText(FormatDate(System.DateTime.Now.ToString("dd/MM/yyyy"), _DateFormat));
									break;
								case enmDateFormat.ddMMyyyyHHmmss:
									FillText(FormatDate(System.DateTime.Now.ToString("dd/MM/yyyy HH:mm:ss"), _DateFormat));
									break;
								case enmDateFormat.ddMMyyyyHHmm:
									FillText(FormatDate(System.DateTime.Now.ToString("dd/MM/yyyy HH:mm"), _DateFormat));
									break;
								case enmDateFormat.ddMMyyHHmmss:
									FillText(FormatDate(System.DateTime.Now.ToString("dd/MM/yy HH:mm:ss"), _DateFormat));
									break;
								case enmDateFormat.ddMMyyHHmm:
									FillText(FormatDate(System.DateTime.Now.ToString("dd/MM/yy HH:mm"), _DateFormat));
									break;
								case enmDateFormat.MMyy:
									FillText(FormatDate(System.DateTime.Now.ToString("MM/yy"), _DateFormat));
									break;
								case enmDateFormat.MMyyyy:
									FillText(FormatDate(System.DateTime.Now.ToString("MM/yyyy"), _DateFormat));
									break;
							}
							Select();
							SelectAll();
						}
					}
					else
					{
						if (!string.IsNullOrEmpty(Text))
						{
							// A valid date is rewritten in the canonical pattern. An empty box is
							// left empty.
							FillText(FormatDate(Text, _DateFormat));
						}
					}
				}
			}
			// Applies the disable rule on every leave, even though FillText above ran while the
			// box was still focused and so skipped it.
			if (_DisableWhenNullText)
			{
				DoDisable();
			}

            decimal valor;
            if (this.Text != "")
            {

                // The color check runs only on non-empty text and is independent of the mode, so
                // any text that ConvertValue turns into a negative number is shown in red.
                if (_DestacaValorNegativo)
                {
                    valor = Draberix.Class.ConvertValue.ToDecimal(this.Text);
                    if (valor < 0)
                    {
                        this.ForeColor = Color.Red;
                    }
                    else 
                    {
                        this.ForeColor = Color.Black;
                    }
                }
            }
		}
		/// <summary>
		/// Returns true for characters to reject, meaning anything other than a digit or Backspace.
		/// Callers assign the result straight to e.Handled.
		/// </summary>
		private static bool ProcessInt(char Value)
		{
			return (!char.IsDigit(Value) && Convert.ToChar(System.Windows.Forms.Keys.Back) != Value);
		}
		/// <summary>
		/// Returns true for characters to reject, meaning anything other than a letter, whitespace
		/// or Backspace.
		/// </summary>
		private static bool ProcessLetter(char Value)
		{
			return (!char.IsLetter(Value) && Convert.ToChar(System.Windows.Forms.Keys.Back) != Value && !char.IsWhiteSpace(Value));
		}
		/// <summary>
		/// The Return character is swallowed, so Enter never reaches the box as text.
		/// KeyDownGenerico does the focus move.
		/// </summary>
		private void KeyPressInteger(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			if (e.KeyChar == Convert.ToChar(System.Windows.Forms.Keys.Return))
			{
				e.Handled = true;
			}
			else
			{
				e.Handled = ProcessInt(e.KeyChar);
			}
		}
		private void KeyPressLetter(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			if (e.KeyChar == Convert.ToChar(System.Windows.Forms.Keys.Return))
			{
				e.Handled = true;
			}
			else
			{
				e.Handled = ProcessLetter(e.KeyChar);
			}
		}
		/// <summary>
		/// Allows at most one decimal comma. A '.' typed with no comma present is cancelled and
		/// re-sent as ',' through SendKeys, which then passes this filter as a normal comma. A
		/// second separator is accepted only while text is selected, since typing replaces the
		/// selection.
		/// </summary>
		private void KeyPressDecimal(System.Object sender, KeyPressEventArgs e)
		{
			if (e.KeyChar == ',' || e.KeyChar == '.')
			{
				if (((TextBox)sender).Text.IndexOf(',') == -1)
				{
					if (e.KeyChar == '.')
					{
						e.Handled = true;
						SendKeys.Send(",");
					}
					else
					{
						e.Handled = false;
					}
				}
				else
				{
					if (this.SelectionLength > 0)
					{
						e.Handled = false;
					}
					else
					{
						e.Handled = true;
					}
				}
			}
			else
			{
				// Other characters follow the integer rule. Return is suppressed afterwards,
				// because ProcessInt would otherwise reject it anyway.
				e.Handled = ProcessInt(e.KeyChar);
				if (e.KeyChar == Convert.ToChar(System.Windows.Forms.Keys.Return))
				{
					e.Handled = true;
				}
			}
		}
		/// <summary>
		/// Runs before the pressed character is inserted. It rebuilds the current text with
		/// separators in place, writes it back and moves the caret to the end, and the key then
		/// lands after the separator. For "dd/MM/yyyy", with text "12" and the key '0', the rebuild
		/// gives "12/" and the result is "12/0".
		/// </summary>
		private void KeyPress_Data(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			System.Text.StringBuilder strDate = new System.Text.StringBuilder();
			string strText = "";

			// && binds tighter than ||, so the accepted keys are Backspace, '/' or a digit.
			// Letters, surrogates and separator characters are rejected first.
			if (char.IsLetter(e.KeyChar) == false && char.IsSurrogate(e.KeyChar) == false && char.IsSeparator(e.KeyChar) == false && (e.KeyChar == Convert.ToChar(System.Windows.Forms.Keys.Back) || e.KeyChar == '/' || char.IsPunctuation(e.KeyChar) == false && char.IsDigit(e.KeyChar) == true))
			{
				// Any selection wipes the whole text before rebuilding, which is what the
				// double-click select-all relies on.
				if (this.SelectionLength > 0)
				{
						FillText(string.Empty);
				}

				strText = Text;
                int aMask = CountDigitMask();
				int aMask1 = 0;
				// Length of the date part before any time: 8 for two-digit-year formats, 10
				// otherwise. For MMyy and MMyyyy the full mask is shorter than this, so only the
				// first branch below ever runs for them.
				switch (_DateFormat)
				{
					case enmDateFormat.ddMMyyHHmmss:
					case enmDateFormat.ddMMyyHHmm:
					case enmDateFormat.ddMMyy:
					case enmDateFormat.MMyy:
						aMask1 = 8;
						break;
					case enmDateFormat.MMyyyy:
					default:
						aMask1 = 10;
						break;
				}

				if (strText.Length < aMask)
				{
					if (strText.Length < aMask1)
					{
						// Date part: the existing '/' characters are dropped and inserted again at
						// the PosLiberation positions, so deleted or misplaced slashes are
						// corrected.
						foreach (char intCharCount in strText)
						{
							if (!intCharCount.Equals('/'))
							{
								strDate.Append(intCharCount.ToString());
								if (blnLiberation(strDate.ToString()))
								{
									strDate.Append("/");
								}
							}
						}
					}
					else
					{
						// Once the date part is complete, a space is added to start the time part.
						// With ddMMyyHHmm, "12/05/24" (8 characters) becomes "12/05/24 ".
						if (strText.Length.Equals(aMask1))
						{
							strDate.Append(strText);
							strDate.Append(" ");

						}
						else
						{
							foreach (char intCharCount in strText)
							{
								if (!intCharCount.Equals(':'))
								{
									strDate.Append(intCharCount.ToString());
								}
								// Time part: colons are stripped and reinserted only after the
								// length passes the date part plus the space, at the positions
								// that PosLiberation gives.
								if (strDate.ToString().Length > (aMask1 + 1))
								{
									if (!intCharCount.Equals(':'))
									{
										if (blnLiberation(strDate.ToString()))
										{
											strDate.Append(":");
										}
									}
								}
							}
						}
					}
				}
				else
				{
					// The entry is full, so every further key except Backspace is blocked.
					strDate.Append(strText);
					if (!e.KeyChar.Equals(System.Convert.ToChar(System.Windows.Forms.Keys.Back)))
					{
						e.Handled = true;
					}
				}
				// Backspace skips the rewrite, so the base control deletes normally and separators
				// are not added back.
				if (!e.KeyChar.Equals(System.Convert.ToChar(System.Windows.Forms.Keys.Back)))
				{
					FillText(strDate.ToString());
					SelectionStart = Text.Length;
				}
			}
			else
			{
				e.Handled = true;
			}
		}
		/// <summary>
		/// A single-line box swallows Return so it is not inserted. A multiline box lets it through
		/// as a newline.
		/// </summary>
		private void KeyPressNormal(System.Object sender, KeyPressEventArgs e)
		{
			if (e.KeyChar == Convert.ToChar(System.Windows.Forms.Keys.Return))
			{
				if (!Multiline)
				{
					e.Handled = true;
				}
				else
				{
					e.Handled = false;
				}
			}
		}
		/// <summary>
		/// Handles Enter. Ctrl+Enter opens a date picker in Date mode or a calculator in Decimal
		/// mode. Otherwise Enter moves focus with a simulated Tab when AutoSelectNextControl is on.
		/// In a multiline box a plain Enter first adds a line, and a second Enter in a row moves
		/// focus. Any other key resets that state.
		/// </summary>
		private void KeyDownGenerico(System.Object sender, KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Return)
			{

				if (_AutoTypeValue == enmAutoTypeValue.Date && e.Control)
				{
					string OldValue = this.Text;
					FillText(SelectDate(AsDateTime, _DateFormat));
					// Focus moves on only when the picker changed the text. If the same value
					// comes back, the box keeps focus.
					if (!(Text.Trim().Equals(OldValue)))
					{
						e.Handled = true;
						SendKeys.Send("{TAB}");
					}
				}
				else if (_AutoTypeValue == enmAutoTypeValue.Decimal && e.Control)
				{
					e.Handled = true;
					// The calculator is shown modally, and its display text is read after it
					// closes. Text that does not convert stores a formatted zero. The form is
					// disposed in finally even when formatting throws.
					frmCalculadora aFormCalc = new frmCalculadora();
					try
					{
						aFormCalc.ShowDialog();
						string aStr = aFormCalc.txtVisor.Text.Trim();
						decimal aValue = 0m;
						try
						{
							aValue = Convert.ToDecimal(aStr);
							FillText(FormatValue(aValue.ToString()));
						}
						catch
						{
							FillText(FormatValue("0"));
						}
					}
					finally
					{
						aFormCalc.Dispose();
					}
				}
				else
				{
					if (_AutoSelectNextControl)
					{
						// A single-line box, or Ctrl+Enter in a multiline one, moves focus
						// immediately.
						if (!Multiline || Multiline && e.Control)
						{
							e.Handled = true;
							SendKeys.Send("{TAB}");
						}
						else
						{
							if (!_EnterPressionado)
							{
								e.Handled = false;
								_EnterPressionado = true;
							}
							else
							{
								_EnterPressionado = false;
								e.Handled = true;
								SendKeys.Send("{TAB}");
							}
						}
					}
				}
			}
			else
			{
				// Any key other than Enter breaks the double-Enter sequence in a multiline box.
				_EnterPressionado = false;
			}
		}
		#endregion


		#region  Código gerado pelo Designer de Componentes

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// Any exception raised while disposing the container or the base control is caught and
			// discarded, so Dispose never throws.
			try
			{
				if (disposing && components != null)
				{
					components.Dispose();
				}
				base.Dispose(disposing);
			}
			catch { }

		}

		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			components = new System.ComponentModel.Container();
		}
		#endregion

	}

}
