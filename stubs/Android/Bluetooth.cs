// Stands in for Android.Bluetooth (Xamarin.Android): only the members the code calls.
using System;
using System.Collections.Generic;
using System.IO;
using Java.Util;

namespace Android.Bluetooth
{
    /// <summary>
    /// The Bluetooth adapter. This host has no Bluetooth radio, so DefaultAdapter is null, as on an
    /// Android device without Bluetooth.
    /// </summary>
    public class BluetoothAdapter : IDisposable
    {
        public static BluetoothAdapter DefaultAdapter => null;

        public ICollection<BluetoothDevice> BondedDevices { get; } = new List<BluetoothDevice>();

        public void Dispose()
        {
        }
    }

    public class BluetoothDevice
    {
        public string Name { get; set; }
        public string Address { get; set; }

        public BluetoothSocket CreateRfcommSocketToServiceRecord(UUID uuid)
        {
            return new BluetoothSocket();
        }
    }

    public class BluetoothSocket : IDisposable
    {
        public Stream OutputStream { get; private set; }

        /// <summary>No remote device can answer here, so connecting fails as with a printer that is off.</summary>
        public void Connect()
        {
            throw new IOException("read failed, socket might closed or timeout");
        }

        public void Close()
        {
            OutputStream?.Dispose();
        }

        public void Dispose()
        {
            Close();
        }
    }
}
