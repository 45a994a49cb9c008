namespace Draberix.Printer.Application.Models
{
    /// <summary>
    /// Font of a FormattedText line. The USB layout uses the device's names for the same fonts
    /// (CONDENSED_FRAME is condensed bold, TALL_FONT large, BCG_CONDENSED_FRAME bold large).
    /// </summary>
    public enum TextFontType
    {
        Default,
        Bold,
        Condensed,
        BoldCondensed,
        Large,
        BoldLarge,
        Italic,
        BoldItalic,
        CondensedBold = BoldCondensed,
        BOLD = Bold,
        CONDENSED = Condensed,
        CONDENSED_FRAME = BoldCondensed,
        TALL_FONT = Large,
        BCG_CONDENSED_FRAME = BoldLarge
    }
}
