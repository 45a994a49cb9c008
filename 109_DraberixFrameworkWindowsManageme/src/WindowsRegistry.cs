/*
 * Wraps one open registry key under a hive fixed at construction, and routes every read, write,
 * remove and delete through that held key. Opening, defining or creating replaces the held key.
 * The optional key argument on the value methods moves it first, so later calls without a key act
 * wherever the last call left it. Each Try method calls its throwing twin and turns any exception
 * into false or null. Disposal closes the held key.
 */
using System;
using System.Windows.Forms;
using Microsoft.Win32;
using Draberix.Framework.Core.TestTools;

namespace Draberix.Framework.Windows.Management
{
    [DraberixTestClass()]
    public sealed class WindowsRegistry : IDisposable
    {
        #region "Public Members"

        /// <summary>
        /// Set only by the constructor, so an instance never changes hive; every open and create
        /// switches on it.
        /// </summary>
        private RegistryHKEYtype _HKeyPath; public RegistryHKEYtype HKeyPath
        {
            get { return _HKeyPath; }
        }

        /// <summary>
        /// The key every value operation acts on. It is null after CloseSubKey or after an
        /// OpenSubKey whose path is absent, and value calls without a key then throw
        /// NullReferenceException.
        /// </summary>
        private Microsoft.Win32.RegistryKey subKey;
        public Microsoft.Win32.RegistryKey SubKey
        {
            get { return subKey; }
        }


        #endregion

        #region "Constructors"

        /// <summary>
        /// Opens the hive's base key through an empty path, with writability taken from the global
        /// setting, so value calls have a key before any subkey is chosen.
        /// </summary>
        public WindowsRegistry(RegistryHKEYtype hKeyPath)
        {
            _HKeyPath = hKeyPath;
            OpenSubKey("", Globals.Settings.REGISTRY_ENABLED_KEY_WRITE_ACCESS);
        }

        #endregion

        #region "Define/Open/Close/Create/Delete Key"

        /// <summary>
        /// Catches every exception, so false covers a bad path and denied access alike.
        /// </summary>
        [DraberixTestMethod()]
        public bool TryDefineSubKey(string key)
        {
            try
            {
                DefineSubKey(key);
                return true;
            }
            catch
            {
                return false;
            }

        }

        [DraberixTestMethod()]
        public bool TryDefineSubKey(string key, bool writable)
        {
            try
            {
                DefineSubKey(key, writable);
                return true;
            }
            catch
            {
                return false;
            }

        }

        [DraberixTestMethod()]
        public void DefineSubKey(string key)
        {
            DefineSubKey(key, Globals.Settings.REGISTRY_ENABLED_KEY_WRITE_ACCESS);
        }

        /// <summary>
        /// Opens the path, and creates it when OpenSubKey leaves null because it is absent.
        /// CreateSubKey opens for write access, so DefineSubKey(@"Software\A", false) on a missing
        /// key still yields a writable key.
        /// </summary>
        [DraberixTestMethod()]
        public void DefineSubKey(string key, bool writable)
        {
            OpenSubKey(key, writable);
            if (subKey == null)
            {
                CreateSubKey(key);
            }
        }

        public bool TryCloseSubKey()
        {
            try
            {
                CloseSubKey();
                return true;
            }
            catch
            {
                return false;
            }
        }
        /// <summary>
        /// Nulls the field after closing, so a second call, or Dispose after it, does nothing.
        /// </summary>
        [DraberixTestMethod()]
        public void CloseSubKey()
        {
            if (subKey != null)
            {
                subKey.Close();
                subKey = null;
            }
        }

        public bool TryOpenSubKey(string key)
        {
            try
            {
                OpenSubKey(key);
                return true;
            }
            catch
            {
                return false;
            }
        }

        public bool TryOpenSubKey(string key, bool writable)
        {
            try
            {
                OpenSubKey(key, writable);
                return true;
            }
            catch
            {
                return false;
            }
        }

        [DraberixTestMethod()]
        public void OpenSubKey(string key)
        {
            OpenSubKey(key, Globals.Settings.REGISTRY_ENABLED_KEY_WRITE_ACCESS);
        }

        /// <summary>
        /// The path is relative to the hive root, not to the held key, and an absent path sets
        /// subKey to null. A hive value outside the five cases leaves subKey unchanged.
        /// </summary>
        [DraberixTestMethod()]
        public void OpenSubKey(string key, bool writable)
        {
            switch (_HKeyPath)
            {
                case RegistryHKEYtype.CLASSES_ROOT:
                    subKey = Microsoft.Win32.Registry.ClassesRoot.OpenSubKey(key, writable);
                    break;
                case RegistryHKEYtype.CURRENT_CONFIG:
                    subKey = Microsoft.Win32.Registry.CurrentConfig.OpenSubKey(key, writable);
                    break;
                case RegistryHKEYtype.CURRENT_USER:
                    subKey = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(key, writable);
                    break;
                case RegistryHKEYtype.LOCAL_MACHINE:
                    subKey = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(key, writable);
                    break;
                case RegistryHKEYtype.USERS:
                    subKey = Microsoft.Win32.Registry.Users.OpenSubKey(key, writable);
                    break;
            }
        }

        public bool TryCreateSubKey(string key)
        {
            try
            {
                CreateSubKey(key);
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Creates or opens the path beneath the hive root with write access. On success, subKey is
        /// never left null.
        /// </summary>
        [DraberixTestMethod()]
        public void CreateSubKey(string key)
        {
            switch (this.HKeyPath)
            {
                case RegistryHKEYtype.CLASSES_ROOT:
                    subKey = Microsoft.Win32.Registry.ClassesRoot.CreateSubKey(key);
                    break;
                case RegistryHKEYtype.CURRENT_CONFIG:
                    subKey = Microsoft.Win32.Registry.CurrentConfig.CreateSubKey(key);
                    break;
                case RegistryHKEYtype.CURRENT_USER:
                    subKey = Microsoft.Win32.Registry.CurrentUser.CreateSubKey(key);
                    break;
                case RegistryHKEYtype.LOCAL_MACHINE:
                    subKey = Microsoft.Win32.Registry.LocalMachine.CreateSubKey(key);
                    break;
                case RegistryHKEYtype.USERS:
                    subKey = Microsoft.Win32.Registry.Users.CreateSubKey(key);
                    break;
            }

        }

        [DraberixTestMethod()]
        public bool TryDeleteSubKey(string key)
        {
            try
            {
                DeleteSubKey(key);
                return true;
            }
            catch
            {
                return false;
            }
        }

        [DraberixTestMethod()]
        public void DeleteSubKey(string key)
        {
            // When nothing is held, the root hive is opened and the key is deleted beneath it.
            if (subKey == null) OpenSubKey("");
            // The key is relative to the held key: after DefineSubKey(@"Software\A"), passing "B"
            // removes Software\A\B and everything beneath it. Passing true makes a missing key
            // throw, which TryDeleteSubKey reports as false.
            subKey.DeleteSubKeyTree(key, true);
        }

        #endregion

        #region "Key Read Write Methods"

        /// <summary>
        /// Returns null both for a missing value and for a failed read, so the two cannot be told
        /// apart.
        /// </summary>
        public object TryReadSubKeyValue(string keyValueName)
        {
            try
            {
                return ReadSubKeyValue(keyValueName);
            }
            catch
            {
                return null;
            }
        }

        public object TryReadSubKeyValue(string key, string keyValueName)
        {
            try
            {
                return ReadSubKeyValue(key, keyValueName);
            }
            catch
            {
                return null;
            }
        }

        [DraberixTestMethod()]
        public object ReadSubKeyValue(string keyValueName)
        {
            return ReadSubKeyValue(null, keyValueName);
        }

        /// <summary>
        /// A non-null key first moves the held key there, creating it if absent, so a read can
        /// create a registry key. GetValue returns null for a missing value name.
        /// </summary>
        [DraberixTestMethod()]
        public object ReadSubKeyValue(string key, string keyValueName)
        {
            object data = null;

            if (key != null) DefineSubKey(key);
            data = subKey.GetValue(keyValueName);

            return data;
        }

        public bool TryWriteSubKeyValue(string keyValueName, object data)
        {
            try
            {
                WriteSubKeyValue(keyValueName, data);
                return true;
            }
            catch
            {
                return false;
            }
        }

        public bool TryWriteSubKeyValue(string key, string keyValueName, object data)
        {
            try
            {
                WriteSubKeyValue(key, keyValueName, data);
                return true;
            }
            catch
            {
                return false;
            }
        }

        [DraberixTestMethod()]
        public void WriteSubKeyValue(string keyValueName, object data)
        {
            WriteSubKeyValue(null, keyValueName, data);
        }

        /// <summary>
        /// SetValue picks the registry kind from the runtime type of data, e.g. an int is stored as
        /// a DWORD. The held key must be writable or the call throws.
        /// </summary>
        [DraberixTestMethod()]
        public void WriteSubKeyValue(string key, string keyValueName, object data)
        {
            if (key != null) DefineSubKey(key);
            subKey.SetValue(keyValueName, data);
        }


        public bool TryRemoveSubKeyValue(string keyValueName)
        {
            try
            {
                RemoveSubKeyValue(keyValueName);
                return true;
            }
            catch
            {
                return false;
            }
        }

        public bool TryRemoveSubKeyValue(string key, string keyValueName)
        {
            try
            {
                RemoveSubKeyValue(key, keyValueName);
                return true;
            }
            catch
            {
                return false;
            }
        }

        [DraberixTestMethod()]
        public void RemoveSubKeyValue(string keyValueName)
        {
            RemoveSubKeyValue(null, keyValueName);
        }

        /// <summary>
        /// DeleteValue with only a name throws when the value does not exist, so
        /// TryRemoveSubKeyValue then returns false.
        /// </summary>
        [DraberixTestMethod()]
        public void RemoveSubKeyValue(string key, string keyValueName)
        {
            if (key != null) DefineSubKey(key);
            subKey.DeleteValue(keyValueName);
        }

        #endregion

        #region "Dispose Methods"
        /// <summary>
        /// Only closes the held key; a later OpenSubKey or DefineSubKey gives the instance a new
        /// one.
        /// </summary>
        [DraberixTestMethod()]
        public void Dispose()
        {
            this.CloseSubKey();
        }

        #endregion
    }
}
