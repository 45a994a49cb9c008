using System;
using System.IO;

namespace Draberix.Framework.Setup
{
    /// <summary>
    /// Creates shortcuts to installed programs: a .lnk through the Windows Script Host where it is
    /// present, otherwise a desktop-entry launcher file.
    /// </summary>
    public static class Shortcut
    {
        public static void CreateDesktopShortcut(string linkName, string location)
        {
            Create(Environment.GetFolderPath(Environment.SpecialFolder.DesktopDirectory), linkName, location);
        }

        public static void CreateStartUpShortcut(string location)
        {
            Create(Environment.GetFolderPath(Environment.SpecialFolder.Startup), Path.GetFileNameWithoutExtension(location), location);
        }

        private static void Create(string folder, string linkName, string location)
        {
            if (string.IsNullOrEmpty(folder))
                folder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), "Desktop");
            Directory.CreateDirectory(folder);

            Type shellType = Type.GetTypeFromProgID("WScript.Shell");
            if (shellType != null)
            {
                dynamic shell = Activator.CreateInstance(shellType);
                dynamic link = shell.CreateShortcut(Path.Combine(folder, linkName + ".lnk"));
                link.TargetPath = location;
                link.WorkingDirectory = Path.GetDirectoryName(location);
                link.Save();
                return;
            }

            File.WriteAllText(Path.Combine(folder, linkName + ".desktop"),
                "[Desktop Entry]\nType=Application\nName=" + linkName + "\nExec=mono \"" + location + "\"\nPath=" + Path.GetDirectoryName(location) + "\n");
        }
    }
}
