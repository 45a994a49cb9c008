/*
 * Converts loosely typed values (plain objects, DataSet cells, control text) into bool, DateTime,
 * decimal, int, char and string. The object converters catch any exception and return a fallback
 * instead of throwing. The DataSet readers first fetch a cell as trimmed text and pass that text
 * to the object converters, so typed cell values are parsed from strings. Booleans are written as
 * "S"/"N" and read back from "S", "TRUE" or "1". The string helpers pad or cut text to a fixed
 * width, build implied-decimal numeric fields and fill a '#' mask with a control's digits. Trunc
 * backs the truncating decimal conversion.
 */
using System;
using System.Data;
using System.Text;
using System.Windows.Forms;

namespace Draberix.Class {
	[Serializable]
	public class ConvertValue {
		#region Aux Method'S.
		/// <summary>
		/// A fill character of (char)0, which ToChar returns on failure, means "no padding", and
		/// the text comes back unchanged.
		/// </summary>
		private static string TMHLeft(string aText, int aSize, char aFill) {
			if (aFill == 0)
				return aText;
			return aText.PadRight(aSize, aFill);
		}
		private static string TMHCenter(string aText, int aSize, char aFill) {
			if (aFill == 0)
				return aText;
			// Half of the free space, rounded down, goes on the left and the rest on the right:
			// "ab" in size 7 gives (7-2)/2 = 2 fills on the left, then 3 on the right, "  ab   ".
			return aText.PadLeft(aText.Length + ((aSize - aText.Length) / 2), aFill).PadRight(aSize, aFill);
		}
		private static string TMHRight(string aText, int aSize, char aFill) {
			if (aFill == 0)
				return aText;
			return aText.PadLeft(aSize, aFill);
		}
		#endregion

		#region Constructors & Destructors.
		public ConvertValue() {
		}
		public ConvertValue(object Value) {
			_CentralObject = Value;
		}
		#endregion

		#region Attributes.
		/// <summary>
		/// Value read by the parameterless instance converters; it stays null until the constructor
		/// or the property sets it.
		/// </summary>
		object _CentralObject = null;
		#endregion

		#region Properties.
		public object CentralObject {
			get { return _CentralObject; }
			set { _CentralObject = value; }
		}
		#endregion

		#region Methods.
		#region To Get Value Directly.
		public static bool ToBool(object Value) {
			try {
				// A null Value throws here, and the catch turns that into false. Strings are
				// trimmed and compared without case; chars are compared as they are, so 's' gives
				// false.
				if (Value.GetType() == typeof(string))
					return (Value.ToString().Trim().ToUpper() == "S") || (Value.ToString().Trim().ToUpper() == "TRUE") || (Value.ToString().Trim().ToUpper() == "1");
				if (Value.GetType() == typeof(char))
					return (Convert.ToChar(Value) == 'S') || (Convert.ToChar(Value) == '1');
				return Convert.ToBoolean(Value);
			} catch { return false; }
		}
		public static DateTime ToDateTime(object Value) {
			// Unparseable input gives the current time, not a default date.
			try { return Convert.ToDateTime(Value); } catch { return DateTime.Now; }
		}
		public static decimal ToDecimal(object Value) {
			try {
				// Empty text counts as zero; a null Value throws on ToString and also ends in 0.
				if (string.IsNullOrEmpty(Value.ToString()))
					return 0;
				return Convert.ToDecimal(Value);
			} catch { return 0; }
		}
		public static decimal ToDecimal(object Value, enmCalcType aCalcType, int aDigits) {
			try {
				// Round uses Math.Round with its default midpoint rule (to even). Any other type
				// goes to Trunc, which cuts digits without rounding.
				if (aCalcType == enmCalcType.Round)
					return Math.Round(Convert.ToDecimal(Value), aDigits);
				return Trunc(Convert.ToDecimal(Value), aDigits);
			} catch { return 0; }
		}
		public static int ToInt(object Value) {
			try {
				// Text such as "12.5" makes Convert.ToInt32 throw, so the result is 0.
				if (string.IsNullOrEmpty(Value.ToString()))
					return 0;
				return Convert.ToInt32(Value);
			} catch { return 0; }
		}
		public static string ToString(object Value) {
			try {
				if (Value is bool)
					return Convert.ToBoolean(Value) ? "S" : "N";
				string r = Convert.ToString(Value);
				return r ?? string.Empty;
			} catch { return string.Empty; }
		}
		public static char ToChar(object Value) {
			try {
				if (Value is bool)
					return Convert.ToBoolean(Value) ? 'S' : 'N';
				return Convert.ToChar(Value);
			} catch { return (char)0; }
		}
		public static string IntToBinary(int Value) {
			try {
				string Result = "";
				// Builds the digits from the least significant bit upward, so 6 gives "110"; zero
				// gives an empty string.
				while (Value != 0) {
					Result = (Value % 2).ToString() + Result;
					Value /= 2;
				}
				return Result;
			} catch {
				return "";
			}
		}
		#endregion

		#region To, using the internal property: CentralObject, that can be assigned by the constructor.
		public bool ToBool() { return ToBool(CentralObject); }
		public DateTime ToDateTime() { return ToDateTime(CentralObject); }
		public decimal ToDecimal() { return ToDecimal(CentralObject); }
		public int ToInt() { return ToInt(CentralObject); }
		/// <summary>
		/// Declared with "new", so this hides object.ToString; a call made through an object
		/// reference does not reach it.
		/// </summary>
		public new string ToString() { return ToString(CentralObject); }
		public char ToChar() { return ToChar(CentralObject); }
		#endregion

		#region To Get Value From DataSet.
		/// <summary>
		/// Without a row number the DataSet readers use row 0.
		/// </summary>
		public static bool ToBool(string field, DataSet d) {
			return ToBool(ToString(field, d));
		}
		public static bool ToBool(string field, int row, DataSet d) {
			return ToBool(ToString(field, row, d));
		}
		public static DateTime ToDateTime(string field, DataSet d) {
			return ToDateTime(ToString(field, d));
		}
		public static DateTime ToDateTime(string field, int row, DataSet d) {
			return ToDateTime(ToString(field, row, d));
		}
		public static decimal ToDecimal(string field, DataSet d) {
			return ToDecimal(ToString(field, d));
		}
		public static decimal ToDecimal(string field, int row, DataSet d) {
			return ToDecimal(ToString(field, row, d));
		}
		public static int ToInt(string field, DataSet d) {
			return ToInt(ToString(field, d));
		}
		public static int ToInt(string field, int row, DataSet d) {
			return ToInt(ToString(field, row, d));
		}
		public static string ToString(string field, DataSet d) {
			if (d == null) {
				return string.Empty;
			}
			try { return ToString(field, 0, d); } catch { return string.Empty; }
		}
		public static string ToString(string field, int row, DataSet d) {
			string r;
			if (d == null) {
				return string.Empty;
			}
			try {
				// Only the first table is read. A row out of range or an unknown column throws and
				// ends in an empty string, and DBNull cells also come back empty.
				if (d != null && d.Tables.Count > 0 && d.Tables[0].Rows.Count > 0) {
					r = d.Tables[0].Rows[row][field].ToString().Trim();
					if (!string.IsNullOrEmpty(r)) {
						return r;
					}
					return string.Empty;
				}
				return string.Empty;
			}
			catch {
				return string.Empty;
			}
		}
		public static char ToChar(string field, DataSet d) {
			return ToChar(ToString(field, d));
		}
		public static char ToChar(string field, int row, DataSet d) {
			return ToChar(ToString(field, row, d));
		}
		#endregion

		#region Strings.
		public static string ToString(string aText, int aSize, char aFill, HorizontalAlignment aAlignment) {
			if (string.IsNullOrEmpty(aText))
				aText = "";
			// Text longer than aSize is cut to its first aSize characters whatever the alignment.
			if (aText.Length > aSize)
				return aText.Substring(0, aSize);
			if (aAlignment == HorizontalAlignment.Left)
				return TMHLeft(aText, aSize, aFill);
			if (aAlignment == HorizontalAlignment.Center)
				return TMHCenter(aText, aSize, aFill);
			return TMHRight(aText, aSize, aFill);
		}
		public static string ToString(string aText, int aSize) {
			return ToString(aText, aSize, ' ', HorizontalAlignment.Left);
		}
		public static string ToString(string aText, int aSize, char aFill) {
			return ToString(aText, aSize, aFill, HorizontalAlignment.Left);
		}
		public static string ToString(string aText, int aSize, HorizontalAlignment aAlignment) {
			return ToString(aText, aSize, ' ', aAlignment);
		}
		public static string ToString(decimal aValue, int aAmountOfDecimals, int aSize) {
			string r = "0";
			int DefaultNumberDecimal = 2;
			int always = 0;
			try
			{
				if (!int.TryParse(Convert.ToString(aAmountOfDecimals), out always))
				{
					always = DefaultNumberDecimal;
				}
				else
				{
					// always is the length of the format string: "0." plus one '0' per decimal.
					// Two decimals give "0.00", and zero decimals give "0.", which prints the
					// integer part only.
					always = DefaultNumberDecimal + always;
				}
			}
			catch
			{
				always = 2;
			}

			try {
				r = aValue.ToString("0.".PadRight(always, '0'));
				// Where the formatted text uses a comma, the comma is removed, leaving an implied
				// decimal. 12.5 with two decimals and size 8 gives "12,50", then "1250", then
				// zero-filled on the left to "00001250".
				if (always > 2)
					r = r.Remove(r.IndexOf(','), 1);
				r = ToString(r, aSize, '0', HorizontalAlignment.Right);
			} catch {
				r = "0";
			}
			return r;
		}
		public static string ToString(decimal aValue, int aSize) {
			string r = "0";
			try {
				r = ToString(aValue, 2, aSize);
			} catch {
				r = "0";
			}
			return r;
		}
		public static string ToString(Control aControl, string aFormat, ref int aIndex) {
			string CtlValue;
			StringBuilder DigitsValueBuilder;
			StringBuilder Value;
			int DigitMask = 0;	// Caracteres validos('0' a '9');
			int Count = 0;
			int Pos = 0;
			char Ch;

			#region Validações básicas.
			if (aControl == null)
				return string.Empty;
			if (aFormat == null)
				return string.Empty;
			#endregion
		
			Count = 0;
			DigitMask = 0;
			aIndex = -1;
			CtlValue = aControl.Text;
		
			// Guarda digitos realmente digitados pelo usuario.
			DigitsValueBuilder = new StringBuilder();
			// Keeps only characters that char.IsNumber accepts and drops the mask literals the
			// control already shows.
			foreach (char ch in CtlValue) {
				Ch = ch;
				if (char.IsNumber(Ch))
					DigitsValueBuilder.Append(Ch);
			}

			// Verifica nº de '#' na mascara Ex: "(###)###-####"
			foreach (char ch in aFormat) {
				Ch = ch;
				if (Ch == '#')
					DigitMask++;
			}

			Pos = 0;
			Value = new StringBuilder();

			int i = 0;
			// Literals are copied and each '#' takes the next digit. Once the digits run out, each
			// remaining '#' becomes a space. For "(###)###-####" and text "(12" the result is "(12
			// )   -    ".
			while (i < aFormat.Length) {
				Ch = aFormat[i];
				if (Ch != '#') {
					Value.Append(Ch);
					Count++;
				} else if (Pos <= DigitsValueBuilder.Length - 1) {
					Value.Append(DigitsValueBuilder[Pos++]);
					Count++;
				} else {
					// Posição do primeiro dígito não preenchido.
					if (aIndex == -1)
						aIndex = Count;

					// Completa a mascara com espaço.
					if (Pos < DigitMask)
						Value.Append(' ');
				}
				i++;
			}

			// With every '#' filled, aIndex is the full output length.
			if (aIndex == -1)
				aIndex = Count;

			return Value.ToString();
		}
		#endregion

		#region Math.
		public static decimal Trunc(decimal Value, int Digits) {
			try {
				string Valor = Value.ToString();
				// Works on the decimal's text split at ',': "3,14159" with Digits 2 gives "3,14".
				// Text without a comma makes x[1] throw, and the value comes back unchanged.
				string[] x = Valor.Split(',');
				x[1] = x[1].Length < Digits ? x[1] : x[1].Substring(0, Digits);
				return ToDecimal(x[0] + "," + x[1]);
			} catch {
				return Value;
			}
		}
		#endregion
		#endregion
	}
}
