using System;
using System.IO;
using System.Runtime.InteropServices;
using FirebirdSql.Data.FirebirdClient;

namespace Enterprise.Tests.Framework
{
    /// <summary>
    /// Test data: a fresh Firebird database file, created on the server that .ci/run starts.
    /// The Framework's FIREBIRD provider opens files with ServerType=1 (embedded), whose client
    /// library is named "fbembed"; on Linux Firebird 3 that engine is libfbclient.so.2 with its
    /// Engine12 plugin, so the name is mapped once here, as fbembed.dll ships beside the program
    /// on Windows. That client gets a configuration of its own (FIREBIRD, read when the library
    /// loads) whose providers reach the files through the server that .ci/run starts (Loopback,
    /// which logs in as ISC_USER), so no embedded engine runs in the test host beside the
    /// server's attachments to the same files: that mix stalled the test run.
    /// </summary>
    internal static class FirebirdDatabase
    {
        [DllImport("__Internal")]
        private static extern void mono_dllmap_insert(IntPtr assembly, string dll, string func, string tdll, string tfunc);

        private static bool mapped;

        public static string Create(string name)
        {
            if (!mapped && Type.GetType("Mono.Runtime") != null)
            {
                string root = Path.Combine(Path.GetTempPath(), "fbclient_tests");
                Directory.CreateDirectory(root);
                File.WriteAllText(Path.Combine(root, "firebird.conf"), "Providers = Remote, Loopback\n");
                Environment.SetEnvironmentVariable("FIREBIRD", root);
                Environment.SetEnvironmentVariable("ISC_USER", "SYSDBA");
                Environment.SetEnvironmentVariable("ISC_PASSWORD", "masterkey");
                mono_dllmap_insert(IntPtr.Zero, "fbembed", null, "libfbclient.so.2", null);
                mapped = true;
            }

            string file = "/tmp/draberix_" + name + ".fdb";
            FbConnection.ClearAllPools();
            if (File.Exists(file))
                File.Delete(file);
            FbConnection.CreateDatabase("User=SYSDBA;Password=masterkey;Database=" + file + ";DataSource=127.0.0.1;Port=3050;ServerType=0", 4096, true, true);
            FbConnection.ClearAllPools();
            return file;
        }
    }
}
