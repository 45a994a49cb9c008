/*
 * Lists the manufacturers a configuration can select, with Default first at value zero.
 */
namespace Draberix.Printer.EthernetWin.Application.Enums
{
    public enum EthernetWinPrinterManufacturer
    {
        Default,
        Daruma,
        Bematech,
        InMemory
    }
}
