using System.Diagnostics;
using System.IO;
using Draberix.Framework.Update.Properties;

namespace Draberix.Framework.Windows.Update
{
    /// <summary>
    /// Looks for a program's installer in the update folder of UpdateSetting and starts it. The installer
    /// of program X is X.Setup.exe (PDV -> PDV.Setup.exe, the till's installer); its file version is the
    /// version it installs.
    /// </summary>
    public class WindowsUpdateHandler
    {
        private readonly UpdateSetting setting;

        public WindowsUpdateHandler(UpdateSetting setting)
        {
            this.setting = setting;
        }

        public void UpdateCheck(ref AppPackage package)
        {
            package.IsDownloadFinished = false;
            if (string.IsNullOrEmpty(setting.UPDATE_DOWNLOAD_PATH)) return;
            string installer = Path.Combine(setting.UPDATE_DOWNLOAD_PATH, package.Name + ".Setup.exe");
            if (!File.Exists(installer)) return;
            package.ProcessFileLocation = installer;
            package.ServerVersion = FileVersionInfo.GetVersionInfo(installer).FileVersion ?? "";
            package.IsDownloadFinished = true;
        }

        public ProcessStartInfo InitializeInstaller(string location)
        {
            if (string.IsNullOrEmpty(location) || !File.Exists(location)) return null;
            return new ProcessStartInfo(location) { WorkingDirectory = Path.GetDirectoryName(location) };
        }
    }
}
