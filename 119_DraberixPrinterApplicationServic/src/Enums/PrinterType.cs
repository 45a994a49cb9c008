namespace Draberix.Printer.Application.Enums
{
    /// <summary>
    /// How a printer is reached. The drivers name the network and the Windows spooler paths
    /// differently (Socket/ETHERNETNETWORK/Ethernet and WindowDriver/ETHERNETWINDOWS/Windows), so
    /// those names share one value each; EthernetWin, which the mobile POS sets for a network
    /// printer, is the network path too.
    /// </summary>
    public enum PrinterType
    {
        None,
        Fiscal,
        NonFiscal,
        Ethernet,
        Windows,
        Local,
        Sunmi,
        AndroidUsb,
        ElginM8,
        AndroidBluetooth,
        Gertec,
        EthernetWin = Ethernet,
        Socket = Ethernet,
        ETHERNETNETWORK = Ethernet,
        WindowDriver = Windows,
        ETHERNETWINDOWS = Windows
    }
}
