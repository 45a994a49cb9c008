using Draberix.Printer.Application.Enums;

namespace Draberix.Printer.Application.Models
{
    /// <summary>
    /// The printer with the widths and spacings its receipt layouts use.
    /// </summary>
    public class PrinterConfiguration : PrinterParameters
    {
        public int GuilhotineLines { get; set; }
        public int CharactersNumberDefault { get; set; }
        public int CharactersNumberCondensed { get; set; }
        public int RightSpacing { get; set; }
        public int LeftSpacing { get; set; }
        public int RightSpacingCondensed { get; set; }
        public int LeftSpacingCondensed { get; set; }
    }

    /// <summary>
    /// The printer a print request names; the injection services turn it into a PrinterConfiguration.
    /// </summary>
    public class PrinterParameters
    {
        public PrinterType Type { get; set; }
        public string Host { get; set; }
        public string Port { get; set; }
        public string PrinterName { get; set; }
        public string PrinterManufactor { get; set; }
        public string WindowsPrinterName { get; set; }
    }

    public class PrinterModel
    {
        public System.Guid Id { get; set; }
        public string Name { get; set; }
        public string IpAddress { get; set; }
        public string Port { get; set; }
        public string PrinterTypeName { get; set; }
        public string PrinterModelName { get; set; }
        public string WindowsPrinterName { get; set; }
    }
}
