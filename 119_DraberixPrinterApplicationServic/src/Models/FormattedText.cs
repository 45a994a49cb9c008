namespace Draberix.Printer.Application.Models
{
    public class FormattedText
    {
        public string Text { get; set; }
        public TextFormat TextFormat { get; set; }
    }

    public class TextFormat
    {
        public TextFontType FontType { get; set; }
        public bool CenteredText { get; set; }
    }

    /// <summary>
    /// One line handed to an Android printer device, with its alignment.
    /// </summary>
    public class ObjectPrinter
    {
        public string Text { get; set; }
        public PositionPrinterText Position { get; set; }
    }
}
