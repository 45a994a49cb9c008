/*
 * Alignment for a printed text line; Left, value 0, is the default.
 */
namespace Draberix.Printer.Application.Models
{
    public enum PositionPrinterText
    {
        Left,
        Center
    }
}
