// Stands in for Microsoft.WindowsAPICodePack.Shell: ShellFile.FromFilePath(..).Properties.System.Media.Duration; no shell here, so the duration is unknown (null).
namespace Microsoft.WindowsAPICodePack.Shell.PropertySystem
{
    public class ShellProperty<T> { public T Value { get; set; } }
}
namespace Microsoft.WindowsAPICodePack.Shell
{
    using Microsoft.WindowsAPICodePack.Shell.PropertySystem;

    public class ShellFile
    {
        public string Path { get; private set; }
        public ShellProperties Properties { get; } = new ShellProperties();
        public static ShellFile FromFilePath(string path)
        {
            if (!System.IO.File.Exists(path)) throw new System.IO.FileNotFoundException(path);
            return new ShellFile { Path = path };
        }
    }
    public class ShellProperties { public ShellSystemProperties System { get; } = new ShellSystemProperties(); }
    public class ShellSystemProperties { public ShellMediaProperties Media { get; } = new ShellMediaProperties(); }
    /// <summary>
    /// Value is never set, so Duration is always null here; the Windows API Code Pack reads the
    /// file's media duration from the shell.
    /// </summary>
    public class ShellMediaProperties { public ShellProperty<ulong?> Duration { get; } = new ShellProperty<ulong?>(); }
}
