/*
 * Stores installer settings as string values under one LocalMachine key, opening the base key on
 * each call and closing it afterwards. InstallerConfigService keeps its persisted binding through
 * these two methods.
 */
using Microsoft.Win32;
using System;

namespace Draberix.Installer.Infrastructure.Services
{
    /// <summary>
    /// Reads and writes values under HKLM\SOFTWARE\DRABERIX\Installer.
    /// </summary>
    public static class RegistryService
    {
        #region private fields
        private const string AppKeyName = @"SOFTWARE\DRABERIX";
        private const string InstallerRegistryKeyName = @"Installer";
        private const string KeyName = AppKeyName + @"\" + InstallerRegistryKeyName;
        #endregion

        public static void SetValue (string valueName, object value)
        {
            // The view follows the operating system's bitness, not the process's, so a 32-bit
            // process on 64-bit Windows still uses the 64-bit view.
            var bit = Environment.Is64BitOperatingSystem ? RegistryView.Registry64 : RegistryView.Registry32;
            var registryKey = RegistryKey.OpenBaseKey (RegistryHive.LocalMachine, bit);
            // CreateSubKey creates the key path if it is missing. Every value is written as a
            // string through Convert.ToString, so the number 1 becomes "1".
            registryKey.CreateSubKey (KeyName)?.SetValue (valueName, Convert.ToString (value), RegistryValueKind.String);
            registryKey.Close ( );
        }

        public static object GetValue (String valueName)
        {
            var bit = Environment.Is64BitOperatingSystem ? RegistryView.Registry64 : RegistryView.Registry32;
            var registryKey = RegistryKey.OpenBaseKey (RegistryHive.LocalMachine, bit);
            var retorno = registryKey.OpenSubKey (KeyName)?.GetValue (valueName);
            registryKey.Close ( );

            return retorno;
        }
    }
}
