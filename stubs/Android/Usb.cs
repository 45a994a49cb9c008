// Stands in for Android.Hardware.Usb (Xamarin.Android): only the members the code calls.
namespace Android.Hardware.Usb
{
    public enum UsbAddressing
    {
        Out = 0,
        In = 128
    }

    public class UsbEndpoint
    {
    }

    /// <summary>
    /// An open USB connection. With no USB host here nothing is attached: transfers go nowhere and
    /// report -1, as Android does for a failed transfer.
    /// </summary>
    public class UsbDeviceConnection
    {
        public int ControlTransfer(UsbAddressing requestType, int request, int value, int index, byte[] buffer, int length, int timeout)
        {
            return -1;
        }

        public int BulkTransfer(UsbEndpoint endpoint, byte[] buffer, int length, int timeout)
        {
            return -1;
        }
    }
}
