namespace Draberix.Framework.Windows.Enumerates
{
    /// <summary>
    /// Where the caret goes when an input control gets the focus.
    /// </summary>
    public enum FocusSelection { SelectAll, CaretToBegin, CaretToEnd, Whole_text }

    /// <summary>
    /// Kind of number a numeric input accepts; Decimal shows a decimal separator.
    /// </summary>
    public enum NumberType { Integer, Decimal, Int, NUMBER_INTEGER, Number, Void, Currency, monetary, decimal2, Digits, Quantidade }

    /// <summary>
    /// Characters a text input accepts; Default accepts any.
    /// </summary>
    public enum TextType { Default, Number, Alphanumeric, Letter, Text, Alfanum, Integer, Date, DecimalNoMask, Password, Change }

    /// <summary>
    /// Barcode symbologies the image helper and the printers draw.
    /// </summary>
    public enum CodeBarFormat { CODE128, CODE39, CODE93, EAN13, EAN8, CODBAR, EAN14, INTERLEAVED25, Code128 = CODE128, ITF = INTERLEAVED25, UPCE }

    /// <summary>
    /// Date/time layouts of the date input, named after their format strings.
    /// </summary>
    public enum DateTimeFormat { ddMMyy, ddMMyyyy, ddMMyyHHmm, ddMMyyHHmmss, ddMMyyyyHHmm, ddMMyyyyHHmmss, MMyy, MMyyyy, HHmm, HHmmss }

    /// <summary>
    /// Windows Forms key codes (System.Windows.Forms.Keys values) for keys read as numbers.
    /// </summary>
    public enum WinFormsKey
    {
        Up = 38, Down = 40,
        D0 = 48, D1 = 49, D2 = 50, D3 = 51, D4 = 52, D5 = 53, D6 = 54, D7 = 55, D8 = 56, D9 = 57,
        NumPad0 = 96, NumPad1 = 97, NumPad2 = 98, NumPad3 = 99, NumPad4 = 100, NumPad5 = 101, NumPad6 = 102, NumPad7 = 103, NumPad8 = 104, NumPad9 = 105
    }
}
