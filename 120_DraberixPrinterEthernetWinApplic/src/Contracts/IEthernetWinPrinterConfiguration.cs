/*
 * Defines the settable options for an Ethernet or Windows printer service: a manufacturer choice,
 * connection host and port, printer names, and character counts and left/right spacings in default
 * and condensed variants.
 */
using Draberix.Printer.EthernetWin.Application.Enums;

namespace Draberix.Printer.EthernetWin.Application.Contracts
{
    public interface IEthernetWinPrinterConfiguration
    {
        EthernetWinPrinterManufacturer EthernetWinPrinterManufacturer { get; set; }

        int GuilhotineLines { get; set; }

        string Host { get; set; }

        /// <summary>
        /// Port is a string, which matches the string port that
        /// IEthernetWinPrinterService.OpenConnection accepts.
        /// </summary>
        string Port { get; set; }

        string PrinterName { get; set; }

        int CharactersNumberDefault { get; set; }

        int CharactersNumberCondensed { get; set; }

        int RightSpacing { get; set; }

        int LeftSpacing { get; set; }

        int RightSpacingCondensed { get; set; }

        int LeftSpacingCondensed { get; set; }

        string WindowsPrinterName { get; set; }
    }
}
