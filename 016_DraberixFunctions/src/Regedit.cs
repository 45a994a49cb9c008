/*
 * Reads, writes and deletes named values under one registry subkey, chosen by a hive enum and a
 * path given to the constructor. Each public call opens the key through AbrirRegistro, which tries
 * a writable open and falls back to creating the key. It then does its one operation and closes
 * the key in a finally block, so no handle is kept between calls. A static helper sets a
 * per-application value under the Internet Explorer FEATURE_BROWSER_EMULATION key and reports the
 * outcome through an out message.
 */
using System;
using Microsoft.Win32;
using System.Management;
using Draberix.Class;


namespace Draberix.Functions
{
    public class Regedit
    {


        /// <summary>
        /// Subkey path relative to the hive picked by TypeKeyRegistry; a change takes effect on the
        /// next open.
        /// </summary>
        private string _PathKey = "";

        public string PathKey
        {
            get { return _PathKey; }
            set { _PathKey = value; }
        }

        /// <summary>
        /// Shared handle set by the open methods and reset to null by FecharRegistro; Read, Write
        /// and Remove each close it before returning.
        /// </summary>
        private RegistryKey _Reg ;

        private enmTypeKeyRegistry _TypeKeyRegistry;

        public enmTypeKeyRegistry TypeKeyRegistry
        {
            get { return _TypeKeyRegistry; }
            set { _TypeKeyRegistry = value; }
        }



        public Regedit(string aPathKey, enmTypeKeyRegistry aTypeKeyRegistry)
        {
            _PathKey = aPathKey;
            _TypeKeyRegistry = aTypeKeyRegistry;
        }

        /// <summary>
        /// Returns true even when the key could not be opened or created, because DefinirRegistro
        /// and CriarRegistro catch their own exceptions, so callers test _Reg for null instead. A
        /// missing subkey is created here, so even a Read on an absent path leaves an empty key
        /// behind.
        /// </summary>
        private Boolean AbrirRegistro()
        {
            try
            {

                DefinirRegistro();

                if (_Reg == null)
                {
                    CriarRegistro();
                }
                return true;
            }
            catch
            {
                return false;
            }
        }

        private Boolean FecharRegistro()
        {
            try
            {
                if (_Reg != null)
                {
                    _Reg.Close();
                    _Reg = null;
                }
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Opens the subkey with write access; OpenSubKey returns null when the path does not
        /// exist, and an enum value outside the five cases leaves _Reg unchanged. Access errors are
        /// swallowed and reported as false.
        /// </summary>
        private Boolean DefinirRegistro()
        {
            try
            {
                switch (TypeKeyRegistry)
                {
                    case enmTypeKeyRegistry.CLASSES_ROOT:
                        _Reg = Registry.ClassesRoot.OpenSubKey(_PathKey, true);
                        break;
                    case enmTypeKeyRegistry.CURRENT_CONFIG:
                        _Reg = Registry.CurrentConfig.OpenSubKey(_PathKey, true);
                        break;
                    case enmTypeKeyRegistry.CURRENT_USER:
                        _Reg = Registry.CurrentUser.OpenSubKey(_PathKey, true);
                        break;
                    case enmTypeKeyRegistry.LOCAL_MACHINE:
                        _Reg = Registry.LocalMachine.OpenSubKey(_PathKey, true);
                        break;
                    case enmTypeKeyRegistry.USERS:
                        _Reg = Registry.Users.OpenSubKey(_PathKey, true);
                        break;
                }
                return true;
            }
            catch
            {
                return false;
            }

        }

        /// <summary>
        /// Opens the key read-only, for reads that do not need write access. Failures leave _Reg null.
        /// </summary>
        private void AbrirRegistroLeitura()
        {
            try
            {
                RegistryKey iBase = null;
                switch (TypeKeyRegistry)
                {
                    case enmTypeKeyRegistry.CLASSES_ROOT: iBase = Registry.ClassesRoot; break;
                    case enmTypeKeyRegistry.CURRENT_CONFIG: iBase = Registry.CurrentConfig; break;
                    case enmTypeKeyRegistry.CURRENT_USER: iBase = Registry.CurrentUser; break;
                    case enmTypeKeyRegistry.LOCAL_MACHINE: iBase = Registry.LocalMachine; break;
                    case enmTypeKeyRegistry.USERS: iBase = Registry.Users; break;
                }
                if (iBase != null)
                {
                    _Reg = iBase.OpenSubKey(_PathKey);
                }
            }
            catch
            {
                _Reg = null;
            }
        }

        /// <summary>
        /// CreateSubKey opens the key if it exists, or creates each missing level of the path, and
        /// returns a writable handle.
        /// </summary>
        private Boolean CriarRegistro()
        {
            try
            {
                switch (TypeKeyRegistry)
                {
                    case enmTypeKeyRegistry.CLASSES_ROOT:
                        _Reg = Registry.ClassesRoot.CreateSubKey(_PathKey);
                        break;
                    case enmTypeKeyRegistry.CURRENT_CONFIG:
                        _Reg = Registry.CurrentConfig.CreateSubKey(_PathKey);
                        break;
                    case enmTypeKeyRegistry.CURRENT_USER:
                        _Reg = Registry.CurrentUser.CreateSubKey(_PathKey);
                        break;
                    case enmTypeKeyRegistry.LOCAL_MACHINE:
                        _Reg = Registry.LocalMachine.CreateSubKey(_PathKey);
                        break;
                    case enmTypeKeyRegistry.USERS:
                        _Reg = Registry.Users.CreateSubKey(_PathKey);
                        break;
                }
                return true;
            }
            catch
            {
                return false;
            }

        }

        /// <summary>
        /// Returns the raw registry object wrapped in ConvertValue, or a wrapper around null when
        /// the key or the value name does not exist.
        /// </summary>
        public Draberix.Class.ConvertValue Read(string aName)
        {
            Object iValue = null;

            AbrirRegistro();
            if (_Reg == null)
            {
                // Fallback for keys that could not be opened or created with write access, so
                // reads can still succeed where the process may only read.
                AbrirRegistroLeitura();
            }
            try
            {
                if (_Reg != null)
                {
                    iValue = _Reg.GetValue(aName);
                }
                
            }
            finally
            {
                 FecharRegistro();
            }
            return new Draberix.Class.ConvertValue(iValue); ;
        }
        /// <summary>
        /// SetValue infers the value kind from the .NET type of aValue, so an int is stored as a
        /// DWord and a string as a string value.
        /// </summary>
        public void Write(string aName, Object aValue)
        {
            AbrirRegistro();
            try
            {
                if (_Reg != null)
                {
                    _Reg.SetValue(aName, aValue);
                }
                else
                {
                    throw new InvalidOperationException("Não foi possível abrir a chave de registro '" + _PathKey + "' para escrita.");
                }
                
            }
            finally
            {
                FecharRegistro();
            }
        }

        /// <summary>
        /// DeleteValue throws when aName is not present under the key; the finally block still
        /// closes the key before the exception leaves.
        /// </summary>
        public void Remove(string aName)
        {
            AbrirRegistro();
            try
            {
                _Reg.DeleteValue(aName);
                
            }
            finally
            {
                FecharRegistro();
            }
        }




        /// <summary>
        /// Returns true with msg left null when the value already matches ieval, and true with a
        /// message when the value was written and read back equal; otherwise it returns false with
        /// the reason in msg.
        /// </summary>
        private static bool SetIEVersioneKeyforWebBrowserControl(string appName, int ieval, out string msg)
        {
            RegistryKey Regkey = null;
            msg = null;

            try
            {

                Regkey = Registry.LocalMachine.OpenSubKey("SOFTWARE\\Microsoft\\Internet Explorer\\Main\\FeatureControl\\FEATURE_BROWSER_EMULATION", true);

                if (Regkey == null)
                {
                    msg = "Registro 'FEATURE_BROWSER_EMULATION' não localizado.";
                    return false;
                }

                string val = System.Convert.ToString(Regkey.GetValue(appName));

                // Both sides are compared as text: an existing DWord 11001 with ieval 11001 gives
                // "11001" on each side, so nothing is written. A missing value never matches and
                // falls through to the write.
                if (val == ieval.ToString())
                {
                    Regkey.Close();
                    return true;
                }

                Regkey.SetValue(appName, ieval, RegistryValueKind.DWord);

                // Reads the value back, so the result reflects what the registry stored and not
                // just that SetValue did not throw.
                val = System.Convert.ToString(Regkey.GetValue(appName));

                if (val == ieval.ToString())
                {
                    msg = "Registro 'FEATURE_BROWSER_EMULATION' alterado com sucesso.\n"
                          + "A aplicação " + appName + " será reiniciada.";

                    return true;
                }

                msg = "Falha ao setar o registro 'FEATURE_BROWSER_EMULATION' para " + ieval.ToString() + ".";

                return false;
            }
            catch (Exception err)
            {
                msg = "Exceção ao setar o registro 'FEATURE_BROWSER_EMULATION' para " + ieval.ToString() + ". " + err.Message;
                return false;
            }
            finally
            {
                if (Regkey != null) Regkey.Close();
            }
        }
    }
}
