/*
 * Supplies a fixed set of printer settings: a 48-column normal line, a 62-column condensed line,
 * one extra feed before the cut, and right/left spacing values derived from those column counts.
 * The service in this document reads Type to choose its transport and WindowsPrinterName for
 * spooler printing, and neither is assigned here.
 */
using Draberix.Printer.Application.Enums;
using Draberix.Printer.EthernetWin.Application.Contracts;
using Draberix.Printer.EthernetWin.Application.Enums;

namespace Draberix.Printer.EthernetWin.Infrastructure.Default
{
    public class DefaultPrinterConfiguration : IEthernetWinPrinterConfiguration
    {
        public DefaultPrinterConfiguration()
        {
            EthernetWinPrinterManufacturer = EthernetWinPrinterManufacturer.Default;
            GuilhotineLines = 1;
            PrinterName = "TANCA TP-650";
            CharactersNumberDefault = 48;
            CharactersNumberCondensed = 62;
            // Spacing is computed once from the counts just set, so changing a count later does
            // not update it; with 48 columns Right is 22 and Left is 26, and with 62 condensed
            // columns they are 29 and 33.
            RightSpacing = (CharactersNumberDefault / 2) - 2;
            LeftSpacing = (CharactersNumberDefault / 2)  + 2;
            RightSpacingCondensed = (CharactersNumberCondensed / 2) - 2;
            LeftSpacingCondensed = (CharactersNumberCondensed / 2) + 2;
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
