/*
 * Drives SetupHandler through a full install and uninstall of a zipped package inside a fresh
 * temporary folder. It asserts on the files copied, on how the registered package is seen, and on
 * a protected file that must survive the uninstall. The install and uninstall jobs are
 * BackgroundWorker DoWork handlers, and RunWorker calls them directly on the test thread. Each
 * step has therefore finished before the next handler call is made.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.IO.Compression;
using Draberix.Framework.Setup;
using Xunit;

namespace Enterprise.Tests.Framework
{
    public class SetupTests
    {
        /// <summary>
        /// Gives the handler a worker that reports progress and allows cancellation, and hooks the
        /// job to it. It then calls the job directly, with that worker as sender and empty
        /// arguments, so the job runs synchronously and has finished when RunWorker returns.
        /// </summary>
        private static void RunWorker(SetupHandler handler, DoWorkEventHandler work)
        {
            handler.Worker = new BackgroundWorker { WorkerReportsProgress = true, WorkerSupportsCancellation = true };
            handler.Worker.DoWork += work;
            work(handler.Worker, new DoWorkEventArgs(null));
        }

        /// <summary>
        /// Installs a zipped package into a temporary folder (extract, copy, register in the
        /// registry), checks it is seen as installed, then uninstalls it keeping a protected file.
        /// </summary>
        [Fact]
        public void InstallsAndUninstallsAPackage()
        {
            // A GUID in the folder name keeps runs apart. The trailing slash matters because every
            // other path below is built by plain string concatenation.
            string baseDir = Path.Combine(Path.GetTempPath(), "draberix_setup_" + Guid.NewGuid().ToString("N")) + "/";
            string source = baseDir + "fonte/";
            Directory.CreateDirectory(source + "bin");
            File.WriteAllText(source + "bin/Pdv.exe", "programa");
            File.WriteAllText(source + "pdv.config", "servidor=127.0.0.1");
            string zip = baseDir + "pacote.zip";
            ZipFile.CreateFromDirectory(source, zip);

            SetupHandler handler = new SetupHandler();
            handler.TempFolder = baseDir + "tmp/";
            handler.TempSetup = baseDir + "stp/";
            handler.BackupFolder = baseDir + "bkp/";
            handler.InstallFolder = baseDir + "PDV/";
            // A unique registry key name, so a registration left by one run is never seen by
            // another.
            string regKey = "DraberixTeste" + Guid.NewGuid().ToString("N");
            SetupPackage package = new SetupPackage("PDV", "1.2.0", zip, "Pdv.exe", true, regKey);

            handler.ExtractFiles(package);
            RunWorker(handler, handler.Install);
            handler.RegisterApplication(package);
            handler.FinalizeSetup();

            Assert.Equal("programa", File.ReadAllText(baseDir + "PDV/bin/Pdv.exe"));
            Assert.Equal("servidor=127.0.0.1", File.ReadAllText(baseDir + "PDV/pdv.config"));
            // Verification uses a package claiming 1.3.0 against the registered 1.2.0, so it must
            // report the package as existing and its state as Newer.
            List<SetupPackage> packages = new List<SetupPackage> { new SetupPackage("PDV", "1.3.0", zip, "Pdv.exe", true, regKey) };
            handler.VerifyPackages(ref packages);
            Assert.True(packages[0].Exists);
            Assert.Equal(SetupPackageState.Newer, packages[0].PackageState);

            handler.SetupType = SetupType.Uninstall;
            // Names here are relative to the install folder. The assertions after the uninstall
            // expect pdv.config to remain while bin/Pdv.exe is gone.
            handler.ProtectedFiles = new List<string> { "pdv.config" };
            RunWorker(handler, handler.Uninstall);
            handler.UnregisterApplication(package);

            Assert.False(File.Exists(baseDir + "PDV/bin/Pdv.exe"));
            Assert.True(File.Exists(baseDir + "PDV/pdv.config"));
            // A fresh package list is verified after UnregisterApplication, so Exists reflects the
            // removed registration and not the earlier result.
            packages = new List<SetupPackage> { new SetupPackage("PDV", "1.3.0", zip, "Pdv.exe", true, regKey) };
            handler.VerifyPackages(ref packages);
            Assert.False(packages[0].Exists);
        }
    }
}
