/*
 * Holds the settings a Bematech printer service reads. The constructor fills in defaults for the
 * model name, the line widths and the spacing derived from them. Connection fields such as Host,
 * Port, Type and WindowsPrinterName stay unset until a caller assigns them.
 */
using System;
using Draberix.Printer.Application.Enums;
using Draberix.Printer.EthernetWin.Application.Contracts;
using Draberix.Printer.EthernetWin.Application.Enums;

namespace Draberix.Printer.EthernetWin.Infrastructure.Bematech
{
    public class BematechPrinterConfiguration : IEthernetWinPrinterConfiguration
    {
        public BematechPrinterConfiguration()
        {
            GuilhotineLines = 1;
            EthernetWinPrinterManufacturer = EthernetWinPrinterManufacturer.Bematech;
            PrinterName = "MP4200TH";
            CharactersNumberDefault = 40;
            CharactersNumberCondensed = 52;
            // The spacings are computed once, here, from the widths: 40 gives RightSpacing 18 and
            // LeftSpacing 22, and 52 gives 24 and 28. Changing a width later leaves these four
            // values as they were.
            RightSpacing = this.CharactersNumberDefault/2 -2;
            LeftSpacing = this.CharactersNumberDefault/2 +2;
            RightSpacingCondensed = this.CharactersNumberCondensed/2 -2;
            LeftSpacingCondensed = this.CharactersNumberCondensed/2 +2;
        }

        public int GuilhotineLines { get; set; }
        public String PrinterName { get; set; }
        public int CharactersNumberDefault { get; set; }
        public int CharactersNumberCondensed { get; set; }
        public int RightSpacing { get; set; }
        public int LeftSpacing { get; set; }
        public int RightSpacingCondensed { get; set; }
        public int LeftSpacingCondensed { get; set; }
        public PrinterType Type { get; set; }
        public string Host { get; set; }
        public string Port { get; set; }
        public string PrinterManufactor { get; set; }
        public string InitCommand { get; set; }
        public string WindowsPrinterName { get; set; }
        public EthernetWinPrinterManufacturer EthernetWinPrinterManufacturer { get; set; }
    }
}
