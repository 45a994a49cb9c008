/*
 * Runs a full update of an installed PDV through SetupHandler, calling its steps in the order the
 * setup window uses. A temporary tree holds an installed copy (a real assembly saved as pdv.exe,
 * plus a config file), a package zip with the new files, and the tmp, stp and bkp work folders. A
 * unique registry key records the installed application. Each step uses state set by the earlier
 * ones: CheckPackages finds InstallFolder, CheckPrevAppInFolder reads the version that names the
 * backup folder, and Install copies what ExtractFiles unpacked.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.IO.Compression;
using Draberix.Framework.IO;
using Draberix.Framework.Setup;
using PDV.Setup;
using Xunit;

namespace Enterprise.Tests.PdvApps
{
    public class PdvSetupTests
    {
        /// <summary>
        /// Updates an installed PDV the way SetupWindow does (tbiOpcoes "Atualizar", then
        /// extracao and Install): the installed version is read from pdv.exe, the old pdvconfig.xml
        /// on the cloud database asks for the config tool, the previous version is kept in its
        /// backup folder, and the protected pdvconfig.xml is not overwritten.
        /// </summary>
        [Fact]
        public void UpdatesAnInstalledPdvKeepingABackupAndItsConfig()
        {
            // Paths are joined by string concatenation, so every folder string keeps its trailing
            // slash.
            string baseDir = Path.Combine(Path.GetTempPath(), "pdvsetup_" + Guid.NewGuid().ToString("N")) + "/";
            string install = baseDir + "DRABERIX/PDV/";
            Directory.CreateDirectory(install);
            // The xUnit assembly is copied as pdv.exe because it carries a real file version for
            // CheckPrevAppInFolder to read.
            string oldExe = typeof(Assert).Assembly.Location;
            File.Copy(oldExe, install + "pdv.exe");
            // The installed config names DBSOLUS_CLOUD, and that value has to survive the update.
            XmlFileHelper.Serialize(install + "pdvconfig.xml", new ArquivoConfigPdv { CodigoPdv = "1", ServerDbName = "DBSOLUS_CLOUD", ServerDbHostName = "127.0.0.1" });

            Directory.CreateDirectory(baseDir + "fonte");
            // The new pdv.exe is plain text, so the result can be checked by reading it back.
            File.WriteAllText(baseDir + "fonte/pdv.exe", "8.79.1.0");
            File.WriteAllText(baseDir + "fonte/pdvconfig.xml", "novo");
            // The zip holds the two files at its root.
            ZipFile.CreateFromDirectory(baseDir + "fonte", baseDir + "pacote.zip");

            string regKey = @"DRABERIX\PdvTeste" + Guid.NewGuid().ToString("N") + @"\";
            SetupHandler handler = new SetupHandler { TempFolder = baseDir + "tmp/", TempSetup = baseDir + "stp/", BackupFolder = baseDir + "bkp/", InstallFolder = install };
            handler.RegisterApplication(new SetupPackage { Name = "DRABERIX PDV", Version = "8.0.0.0", RegistryKey = regKey });
            // Clearing InstallFolder makes CheckPackages find it again from the registration.
            handler.InstallFolder = "";
            // The pdvconfig.xml inside the package must not replace the installed one.
            handler.ProtectedFiles = new List<string> { "pdvconfig.xml" };

            List<SetupPackage> packages = new List<SetupPackage> { new SetupPackage { Name = "DRABERIX PDV", Version = "8.79.1.0", ExecutableName = "pdv.exe", RegistryKey = regKey, PackageFilePath = baseDir + "pacote.zip", IsRequired = true, IsSelected = true } };
            // Fills Exists and InstallFolder from the registered entry; both are asserted next.
            handler.CheckPackages(ref packages);
            Assert.True(packages[0].Exists);
            Assert.Equal(install, handler.InstallFolder);

            handler.SetupType = SetupType.Update;
            string installedVersion;
            // Reads the file version of the installed pdv.exe, which has to equal the version of
            // the copied assembly.
            handler.CheckPrevAppInFolder("pdv.exe", "8.79.1.0", out installedVersion);
            Assert.Equal(FileVersionInfo.GetVersionInfo(oldExe).FileVersion, installedVersion);
            Assert.True(handler.BackupPrevVers);
            Assert.True(handler.AtualizaArqConfSupervisor());

            // The backup folder is named after the installed version, giving PDV_ followed by that
            // file version.
            handler.BackupFolderPrevius = baseDir + "DRABERIX/Backup/PDV_" + installedVersion;
            handler.CreateBackupFolder();
            handler.CreateBackupFolderPrevius();
            // Unpacks the package before Install copies it. Install is then called directly, so it
            // runs synchronously on this thread with a worker that only reports progress and
            // accepts cancellation.
            handler.ExtractFiles(packages[0]);
            handler.Worker = new BackgroundWorker { WorkerReportsProgress = true, WorkerSupportsCancellation = true };
            handler.Install(handler.Worker, new DoWorkEventArgs(null));
            handler.RegisterApplication(packages[0]);
            handler.RemoveTemporaryFiles();

            // The text of the new exe has replaced the old binary.
            Assert.Equal("8.79.1.0", File.ReadAllText(install + "pdv.exe"));
            // The protected config was kept: deserializing it still gives the old server name, not
            // the text "novo".
            Assert.Equal("DBSOLUS_CLOUD", XmlFileHelper.Deserialize<ArquivoConfigPdv>(install + "pdvconfig.xml").ServerDbName);
            // Byte equality shows the backup holds the exact previous exe.
            Assert.Equal(File.ReadAllBytes(oldExe), File.ReadAllBytes(handler.BackupFolderPrevius + "/pdv.exe"));
            // Removes the registry entry the test created.
            handler.UnregisterApplication(packages[0]);
        }
    }
}
