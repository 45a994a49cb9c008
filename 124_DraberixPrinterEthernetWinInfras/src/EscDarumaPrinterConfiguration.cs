/*
 * Holds the default settings for a Daruma printer that is reached through a Windows print queue or
 * over Ethernet. These cover the queue name, the line widths for normal and condensed text, and
 * spacing values derived from those widths.
 */
using Draberix.Printer.Application.Enums;
using Draberix.Printer.EthernetWin.Application.Contracts;
using Draberix.Printer.EthernetWin.Application.Enums;

namespace Draberix.Printer.EthernetWin.Infrastructure.EscDaruma
{
    public class EscDarumaPrinterConfiguration : IEthernetWinPrinterConfiguration
    {
        public EscDarumaPrinterConfiguration()
        {
            this.EthernetWinPrinterManufacturer = EthernetWinPrinterManufacturer.Daruma;
            this.GuilhotineLines = 1;
            this.PrinterName = "Daruma";
            // EscDarumaPrinterService opens the Windows print queue by this name when Type is
            // Windows.
            this.WindowsPrinterName = "Daruma";
            this.CharactersNumberDefault = 48;
            this.CharactersNumberCondensed = 52;
            // The spacing is computed only once, here, from the widths set above. A width of 48
            // gives 22 right and 26 left, and 52 gives 24 and 28, so each pair sums to its width.
            // Changing a width property later does not recompute these values.
            this.RightSpacing = CharactersNumberDefault / 2 - 2;
            this.LeftSpacing = CharactersNumberDefault / 2 + 2;
            this.RightSpacingCondensed = CharactersNumberCondensed / 2 - 2;
            this.LeftSpacingCondensed = CharactersNumberCondensed / 2 + 2;
        }


        public int GuilhotineLines { get; set; }
        public string PrinterName { get; set; }
        public string WindowsPrinterName { get; set; }
        public int CharactersNumberDefault { get; set; }
        public int CharactersNumberCondensed { get; set; }
        public int RightSpacing { get; set; }
        public int LeftSpacing { get; set; }
        public int RightSpacingCondensed { get; set; }
        public int LeftSpacingCondensed { get; set; }
        public string PrinterManufactor { get; set; }
        public PrinterType Type { get; set; }
        public string Host { get; set; }
        public string Port { get; set; }
        public EthernetWinPrinterManufacturer EthernetWinPrinterManufacturer { get; set; }
    }
}
