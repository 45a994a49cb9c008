using System.Diagnostics;
using System.IO;
using Draberix.Framework.Core.Reflection;

namespace Draberix.Framework.Windows.Update
{
    /// <summary>
    /// A program and its update package: the installed version, and what WindowsUpdateHandler.UpdateCheck
    /// found in the update folder (the package's version, whether it is there in full, where it is).
    /// </summary>
    public class AppPackage
    {
        public string Name { get; private set; }
        public string Version { get; private set; }
        public string ServerVersion { get; set; }
        public bool IsDownloadFinished { get; set; }
        public string ProcessFileLocation { get; set; }

        public AppPackage(AssemblyData assembly)
        {
            Name = Path.GetFileNameWithoutExtension(assembly.Location);
            Version = FileVersionInfo.GetVersionInfo(assembly.Location).FileVersion ?? "";
            ServerVersion = "";
        }
    }
}
