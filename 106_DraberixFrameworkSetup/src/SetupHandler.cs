/*
 * Drives the file-level install, uninstall and rollback of setup packages. Packages are unpacked
 * into staging folders under the Windows drive root, the install folder is copied to a backup
 * folder, and staged files are copied over it while progress goes to a BackgroundWorker. Install
 * and Uninstall(object, DoWorkEventArgs) are DoWork handlers and need Worker and InstallFolder set
 * first. FinalizeSetup or UndoChanges then clears staging data and drops or restores the backup
 * depending on SetupType. Versions and locations are kept under Software\<RegistryKey>, which
 * VerifyPackages and CheckPackages read to classify packages and choose the install folder.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using System.IO;
using System.Diagnostics;
using System.ComponentModel;

using Microsoft.Web.Administration;

using Draberix.Framework.IO;
using Draberix.Framework.Data;
using Draberix.Framework.Windows.Management;
using Draberix.Framework.Handling;

namespace Draberix.Framework.Setup
{
    /// <summary>
    /// Manipula rotina de Setup
    /// </summary>
    public class SetupHandler
    {
        /// <summary>
        /// The constructor fills the temp, staging and backup roots, while _installFolder stays
        /// empty until InstallFolder is set or CheckPackages reads it from the registry.
        /// </summary>
        private String _tempFolder = String.Empty;
        private String _tempSetup = String.Empty;
        private String _bkpFolder = String.Empty;
        private String _installFolder = String.Empty;

        /// <summary>
        /// New makes FinalizeSetup keep the backup folder and UndoChanges skip restoring it.
        /// </summary>
        private SetupType _setupType = SetupType.New;
        /// <summary>
        /// Paths that the copy and delete steps leave alone; Copy and both Uninstall methods
        /// compare them with relative paths, ignoring case.
        /// </summary>
        private List<String> _protectedFiles = new List<string>();

        /// <summary>
        /// Built for the LOCAL_MACHINE hive type; every registry read and write here goes through
        /// it except the key deletion in UnregisterApplication.
        /// </summary>
        private WindowsRegistry _reg = new WindowsRegistry(RegistryHKEYtype.LOCAL_MACHINE);
        /// <summary>
        /// Install and Uninstall(object, DoWorkEventArgs) report progress and poll cancellation
        /// through it; BackgroundWorker.ReportProgress throws unless WorkerReportsProgress is true.
        /// </summary>
        public BackgroundWorker Worker { get; set; }

        public SetupHandler()
        {
            // SystemDirectory is the root of the Windows drive, so on C: this gives
            // C:\DRABERIX\tmp\. The trailing backslash matters because later paths are derived by
            // replacing these prefixes.
            _tempFolder = SystemDirectory + @"DRABERIX\tmp\";
            _tempSetup = SystemDirectory + @"DRABERIX\stp\";
            _bkpFolder = SystemDirectory + @"DRABERIX\bkp\";

            // Exceptions handled through this output are also written to a text file, as its
            // WriteInTextFile flag asks.
            HandlerOutput output = new HandlerOutput();
            output.WriteInTextFile = true;

            // Each new SetupHandler replaces the shared handler, so every Handle call in this
            // class uses this instance and the policy set below.
            Globals.Handler = new ExceptionHandler();
            Globals.Handler.AddDraberixHandlerPolicies(output, null);
            Globals.Handler.Settings.POLICY = "Base";
        }

        public SetupType SetupType
        {
            get { return _setupType; }
            set { _setupType = value; }
        }

        public String SystemDirectory
        {
            // Path.GetPathRoot turns C:\Windows\system32 into C:\, including the trailing
            // separator. The added separator gives "/" where the system directory is empty (Mono).
            get { return Path.GetPathRoot(Environment.SystemDirectory + Path.DirectorySeparatorChar); }
        }

        public String TempSetup
        {
            get
            {
                return _tempSetup;                
            }
            set
            {
                _tempSetup = value;
            }
        }

        public String TempFolder
        {
            get
            {
                return _tempFolder;
            }
            set
            {
                _tempFolder = value;
            }
        }

        public String BackupFolder
        {
            get
            {
                return _bkpFolder;
            }
            set
            {
                _bkpFolder = value;
            }
        }

        public String InstallFolder
        {
            get
            {
                return _installFolder;
            }
            set
            {
                _installFolder = value;
            }
        }

        public WindowsRegistry Registry
        {
            get { return _reg; }
            set { _reg = value; }
        }

        /// <summary>
        /// Rescans the staging folder on each read. A missing folder or any other error is reported
        /// and yields an empty list, and Install then copies nothing.
        /// </summary>
        public List<String> TemporaryFiles
        {
            get
            {
                try
                {
                    return GetFolderStructure(_tempSetup);
                }
                catch (Exception ex)
                {
                    Globals.Handler.Handle(ex);
                    return new List<string>();
                }
            }
        }

        public List<String> ProtectedFiles
        {
            get { return _protectedFiles; }
            set { _protectedFiles = value; }
        }

        /// <summary>
        /// Depth-first listing of full paths, with a folder's own files before those of its
        /// subfolders: stp\a.txt and stp\bin\b.dll come out in that order. A missing folder makes
        /// EnumerateFiles throw DirectoryNotFoundException, which reaches the caller.
        /// </summary>
        private List<String> GetFolderStructure(String path)
        {
            List<String> files = new List<string>();
            DirectoryInfo diFiles = new DirectoryInfo(path);

            foreach (FileInfo f in diFiles.EnumerateFiles())
            {
                files.Add(f.FullName);
            }

            foreach (DirectoryInfo d in diFiles.EnumerateDirectories())
            {
                foreach (String f in GetFolderStructure(d.FullName))
                {
                    files.Add(f);
                }
            }

            return files;
        }

        /// <summary>
        /// Creates both folders when absent, then copies subfolders before files. CopyTo never
        /// overwrites, so a target file that already exists throws, and the catch ends the copy at
        /// that point without any report.
        /// </summary>
        private static void CopyFilesRecursively(String fromFolder, String toFolder)
        {
            DirectoryInfo from = new DirectoryInfo(fromFolder);
            DirectoryInfo to = new DirectoryInfo(toFolder);

            if (!from.Exists)
                from.Create();

            if (!to.Exists)
                to.Create();


            if (from.Exists)
            {
                try
                {
                    foreach (DirectoryInfo dir in from.GetDirectories())
                        CopyFilesRecursively(dir.FullName, to.CreateSubdirectory(dir.Name).FullName);

                    foreach (FileInfo file in from.GetFiles())
                        file.CopyTo(Path.Combine(to.FullName, file.Name));
                }
                catch (Exception)
                {
                    //do nothing
                }
            }
        }

        private static void CopyFilesRecursively(DirectoryInfo source, DirectoryInfo target)
        {
            try
            {
                foreach (DirectoryInfo dir in source.GetDirectories())
                    CopyFilesRecursively(dir, target.CreateSubdirectory(dir.Name));

                foreach (FileInfo file in source.GetFiles())
                    file.CopyTo(Path.Combine(target.FullName, file.Name));
            }
            catch (Exception)
            {
                //do nothing
            }
        }

        /// <summary>
        /// Extract a package file in Temporary directory
        /// </summary>
        /// <param name="package"></param>
        public void ExtractFiles(SetupPackage package)
        {
            try
            {
                // Unpacks into _tempSetup, the folder that TemporaryFiles and Install read. A
                // failure is reported through the handler and not thrown, so the caller continues
                // as if extraction worked.
                FileHelper.Decompress(package.PackageFilePath, _tempSetup, true, true);
            }
            catch (Exception ex)
            {
                Globals.Handler.Handle(ex);
            }
        }

        /// <summary>
        /// Install files
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void Install(object sender, DoWorkEventArgs e)
        {
            this.Worker.ReportProgress(0, "Criando backup...");

            // Backs up the install folder before anything is overwritten, so that RestoreBackup in
            // UndoChanges has files to copy back.
            CreateBackupFolder();

            int count = 0;
            // TemporaryFiles is read again for the loop, which rescans the folder; total comes
            // from this first scan.
            int total = TemporaryFiles.Count;

            String[] protectedFiles = ProtectedFiles.ToArray();

            foreach (String file in TemporaryFiles)
            {
                // Cancellation is checked before each file. Files already copied stay in place,
                // and e.Cancel lets the completion handler see that the run was cancelled.
                if (this.Worker.CancellationPending)
                {
                    e.Cancel = true;
                    return;
                }

                // Maps a staged path to its install path by prefix. For example,
                // C:\DRABERIX\stp\bin\a.dll becomes <InstallFolder>bin\a.dll. This needs
                // InstallFolder to end with a separator, as TempSetup does.
                String outFile = file.Replace(TempSetup, InstallFolder);

                // Protected entries are tested here against the full staged path, whereas Copy and
                // Uninstall test them against a path relative to the root.
                if (!file.ContainsAny(protectedFiles))
                {
                    FileHelper.TryCopy(file, outFile);
                }

                // Skipped files still count, so progress reaches 100 on the last file.
                count++;
                // With 8 files, the third gives 3 / 8 * 100 = 37.5, which the int cast below
                // truncates to 37.
                decimal percentage = count / (decimal)total * 100;
                String info = "Copiando... " + Path.GetFileName(file);

                this.Worker.ReportProgress((int)percentage, info);
            }
        }

        /// <summary>
        /// Uninstall package
        /// </summary>
        public void Uninstall(object sender, DoWorkEventArgs e)
        {
            this.Worker.ReportProgress(0, "Criando backup...");

            // The backup is discarded by RemoveBackup only after every file has been visited; a
            // cancellation leaves it in place.
            CreateBackupFolder();

            // The list comes from the install folder, and a missing folder throws here, out of the
            // DoWork handler, so it reaches the worker's completion arguments as Error.
            List<String> files = GetFolderStructure(_installFolder);

            int count = 0;
            int total = files.Count;            

            String[] protectedFiles = ProtectedFiles.ToArray();

            foreach (String file in files)
            {
                if (this.Worker.CancellationPending)
                {
                    e.Cancel = true;
                    return;
                }

                Boolean canDelete = true;
                // Strips the install root and lower-cases the rest: with InstallFolder C:\App\,
                // the path C:\App\cfg\App.config becomes cfg\app.config, which is then compared
                // with each protected entry ignoring case.
                String odlFile = file.Replace(_installFolder, string.Empty).ToLower();

                foreach (String protectedFile in _protectedFiles)
                {
                    if (protectedFile.ToLower().Equals(odlFile))
                    {
                        canDelete = false;
                    }
                }

                if (canDelete)
                {
                    FileHelper.TryDelete(file);
                }

                count++;
                decimal percentage = count / (decimal)total * 100;
                String info = "Apagando arquivos... " + Path.GetFileName(file);

                this.Worker.ReportProgress((int)percentage, info);
            }

            RemoveBackup();
        }

        /// <summary>
        /// Create a desktop shortcut
        /// </summary>
        /// <param name="packages">Setup packages</param>
        public void CreateShortcut(List<SetupPackage> packages)
        {
            List<String> files = GetFolderStructure(_installFolder);
            foreach (SetupPackage pack in packages)
            {                                
                // Takes the first installed file whose full path contains the executable name,
                // ignoring case; with no match, null is passed on as the target.
                String originalFile = files.FirstOrDefault(f => f.ToLower().Contains(pack.ExecutableName.ToLower()));
                // The link is named after the package, not after the executable.
                CreateShortcut(pack.Name, originalFile);
            }
        }

        /// <summary>
        /// Create a desktop shortcut
        /// </summary>
        /// <param name="executableName">Executable file name</param>
        public void CreateShortcut(String executableName)
        {
            List<String> files = GetFolderStructure(_installFolder);            
            String originalFile = files.FirstOrDefault(f => f.ToLower().Contains(executableName.ToLower()));                                    
            // The link takes the executable name without its extension, so app.exe gives a link
            // named app.
            String linkName = Path.GetFileNameWithoutExtension(executableName);

            CreateShortcut(linkName, originalFile);
        }

        /// <summary>
        /// Create a desktop shortcut
        /// </summary>
        /// <param name="linkName">Link Name</param>
        /// <param name="location">Link Target</param>
        public void CreateShortcut(String linkName, String location)
        {
            Shortcut.CreateDesktopShortcut(linkName, location);
        }

        /// <summary>
        /// Create a Startup shortcut
        /// </summary>
        /// <param name="executableName">Executable file name</param>
        public void CreateStartUpShortcut(String executableName)
        {
            List<String> files = GetFolderStructure(_installFolder);
            // Uses the same case-insensitive substring search as CreateShortcut; only the target
            // path is passed on, with no link name.
            String originalFile = files.FirstOrDefault(f => f.ToLower().Contains(executableName.ToLower()));                        

            Shortcut.CreateStartUpShortcut(originalFile);
        }
        
        public void CreateBackupFolder()
        {
            // Nothing is cleared from the backup folder first, so a file already there with the
            // same name stops the copy.
            CopyFilesRecursively(_installFolder, _bkpFolder);
        }
        
        /// <summary>
        /// Register a package
        /// </summary>
        /// <param name="pack">Setup Package</param>
        public void RegisterApplication(SetupPackage pack)
        {
            try
            {
                // This is the same key that UnregisterApplication deletes under HKLM and that
                // VerifyPackages and CheckPackages read Version and Location from.
                string key = @"Software\" + pack.RegistryKey;
                this.Registry.DefineSubKey(key, true);

                this.Registry.WriteSubKeyValue(key, "Version", pack.Version);
                // Location holds the install folder as it is at this moment; CheckPackages later
                // reads it back into _installFolder.
                this.Registry.WriteSubKeyValue(key, "Location", _installFolder);
            }
            catch (Exception ex)
            {
                Globals.Handler.Handle(ex);
            }
        }

        /// <summary>
        /// Unregister a package
        /// </summary>
        /// <param name="pack">Setup package</param>
        public void UnregisterApplication(SetupPackage pack)
        {
            try
            {
                string key = @"Software\" + pack.RegistryKey;
                // DeleteSubKeyTree removes the key with all its subkeys and throws when the key is
                // missing; that error is reported through the handler.
                Microsoft.Win32.Registry.LocalMachine.DeleteSubKeyTree(key);
            }
            catch (Exception ex)
            {
                Globals.Handler.Handle(ex);
            }
        }

        /// <summary>
        /// Verify packages
        /// </summary>
        /// <param name="packages"></param>
        public void VerifyPackages(ref List<SetupPackage> packages)
        {
            try
            {
                // packages is passed by ref, but only the package objects change; the list itself
                // is never replaced.
                foreach (SetupPackage pack in packages)
                {
                    String key = @"Software\" + pack.RegistryKey;

                    // Each package visited starts as New, and only those with an existing key get
                    // another state.
                    pack.PackageState = SetupPackageState.New;

                    // The test below reads Registry.SubKey after OpenSubKey, so the two calls have
                    // to stay together.
                    this.Registry.OpenSubKey(key);
                    if (this.Registry.SubKey != null)
                    {
                        pack.Exists = true;

                        String localVersion = Registry.TryReadSubKeyValue(key, "Version").AsString();
                        Version packVersion = new Version(pack.Version);
                        // A malformed version string throws here and the catch ends the whole
                        // loop, so the packages after it keep their earlier state.
                        Version localPackVersion = new Version(localVersion);

                        // The package version is compared with the registered one, and a positive
                        // result means the package is newer. Versions with fewer parts compare
                        // lower, so 1.0 against a registered 1.0.0 gives Older, not Same.
                        int result = packVersion.CompareTo(localPackVersion);

                        if (result > 0)
                            pack.PackageState = SetupPackageState.Newer;

                        if (result < 0)
                            pack.PackageState = SetupPackageState.Older;

                        if (result == 0)
                            pack.PackageState = SetupPackageState.Same;

                        String locations = Registry.TryReadSubKeyValue(key, "Location").AsString();
                        if (!string.IsNullOrEmpty(locations))
                            pack.InstallFolder = DirectoryHelper.GetDirectoryPath(locations);
                    }
                }
            }
            catch (Exception ex)
            {
                Globals.Handler.Handle(ex);
            }
        }

        /// <summary>
        /// Copy a file from temporary directory <{@link TempFolder} to configured local directory @link{InstallFolder}.        
        /// </summary>
        /// <param name="file">the temporary file</param>
        public void Copy(String file)
        {            
            // Relative path used only for the protection test. For example,
            // C:\DRABERIX\tmp\cfg\app.config becomes cfg\app.config.
            String newFile = file.Replace(_tempFolder, string.Empty);

            // An entry must equal the whole relative path, ignoring case: cfg\app.config protects
            // only that file, not an app.config in another folder.
            Boolean isProtected = false;
            foreach (String p in _protectedFiles)
            {
                if (p.ToLower().Equals(newFile.ToLower()))
                    isProtected = true;
            }
            

            if (!isProtected)
            {
                try
                {
                    // The file's folder, with the _tempFolder prefix swapped for the install root,
                    // so C:\DRABERIX\tmp\cfg\app.config goes to a cfg folder under InstallFolder.
                    // This uses _tempFolder, not the _tempSetup folder that ExtractFiles fills.
                    String installDirectory = DirectoryHelper.GetDirectoryPath(file);
                    installDirectory = installDirectory.Replace(_tempFolder, _installFolder);

                    FileHelper.Copy(file, installDirectory, true, true);
                }
                catch (Exception ex)
                {
                    Globals.Handler.Handle(ex);
                }
            }
        }

        /// <summary>
        /// Remove copies for backups.
        /// </summary>
        public void RemoveCopiedFiles()
        {            
            // Deletes the whole install folder recursively, files present before setup included;
            // those come back only through RestoreBackup.
            DirectoryHelper.TryDelete(_installFolder, true);
        }
        
        /// <summary>
        /// Remove file of temporary directory
        /// </summary>
        public void RemoveExtractedFiles()
        {
            // Removes only _tempFolder; RemoveTemporaryFiles also removes the _tempSetup folder
            // that ExtractFiles fills.
            DirectoryHelper.TryDelete(_tempFolder, true);                    
        }

        /// <summary>
        /// Restore the backup files
        /// </summary>
        public void RestoreBackup()
        {
            // Copied files never overwrite existing ones, so the restore relies on the install
            // folder having been emptied first, as UndoChanges does; otherwise the first existing
            // file stops the copy.
            DirectoryInfo dir = new DirectoryInfo(_bkpFolder);
            if (dir.Exists)
            {
                CopyFilesRecursively(_bkpFolder, _installFolder);
            }
        }

        /// <summary>
        /// Remove the backup copy, as the Operation 
        /// is finished.
        /// </summary>
        public void RemoveBackup()
        {
            DirectoryHelper.TryDelete(_bkpFolder, true);
        }

        /// <summary>
        /// Displays Help 
        /// </summary>
        /// <param name="helpFile"></param>
        public void ShowHelp(string helpFile)
        {
            // The path is started as a program; a document path opens in its associated program
            // only when shell execution is used, which is the default on .NET Framework.
            Process.Start(new ProcessStartInfo { FileName = helpFile });
        }

        /// <summary>
        /// Displays the Changeset for the Setup
        /// </summary>
        /// <param name="changelogFile"></param>
        public void ShowChangeset(string changelogFile)
        {
            Process.Start(new ProcessStartInfo { FileName = changelogFile });
        }

        /// <summary>
        /// Removes the backup (if exists), removes the extracted files, and 
        /// finalize the process.
        /// </summary>
        public void FinalizeSetup()
        {
            //Cleanup
            RemoveExtractedFiles();
            // Only _tempFolder is cleared here, and a New setup keeps its backup folder.
            if (SetupType != SetupType.New)
                RemoveBackup();
        }

        /// <summary>
        /// Removes copied files, restore the backup (if exists) and cleans up.
        /// </summary>
        public void UndoChanges()
        {
            // An Uninstall run copies nothing in, so only the other types clear staging data and
            // delete the install folder. Any type other than New then copies the backup back and
            // deletes it. When both blocks run, the install folder is emptied first and then
            // refilled from the backup.
            if (SetupType != SetupType.Uninstall)
            {
                //Cleanup
                RemoveExtractedFiles();
                RemoveCopiedFiles();
            }

            if (SetupType != SetupType.New)
            {
                RestoreBackup();
                RemoveBackup();
            }
        }

        /// <summary>
        /// Uninstall process
        /// </summary>
        public void Uninstall()
        {
            // Uses the same protected-file filter as the DoWork Uninstall, but without backup,
            // progress or cancellation; a missing install folder throws to the caller.
            List<String> files = GetFolderStructure(_installFolder);            

            foreach (String file in files)
            {
                Boolean canDelete = true;
                String odlFile = file.Replace(_installFolder, string.Empty).ToLower();

                foreach (String protectedFile in _protectedFiles)
                {
                    if (protectedFile.ToLower().Equals(odlFile))
                    {
                        canDelete = false;
                    }
                }

                if (canDelete)
                {
                    FileHelper.TryDelete(file);
                }
            }
        }

        /// <summary>
        /// Remove a website component
        /// </summary>
        /// <param name="appName">Application web name</param>
        public void RemoveWebApplication(String appName)
        {
            // IIS application paths start with a slash, so an appName of MyApp is looked up as
            // /MyApp in every site.
            String name = "/" + appName;

            // Globals.ServerManager must be assigned first, or this throws NullReferenceException.
            foreach (Site site in Globals.ServerManager.Sites)
            {
                Application webApp = site.Applications[name];
                if (webApp != null)
                    site.Applications.Remove(webApp);

                // Changes are saved once per site, inside the loop, even for a site where nothing
                // was removed.
                Globals.ServerManager.CommitChanges();
            }
        }

        /// <summary>
        /// Check if previous versions are installed.
        /// </summary>
        /// <param name="_packages">List of packages.</param>
        public void CheckPackages(ref List<SetupPackage> _packages)
        {
            try
            {
                String currentVersionString = "";

                foreach (SetupPackage pack in _packages)
                {                    
                    String key = @"Software\" + pack.RegistryKey;
                    // A null or empty version leaves this package's Exists and IsUpgrade flags as
                    // they were.
                    currentVersionString = Registry.TryReadSubKeyValue(key, "Version").AsString();

                    if (!currentVersionString.IsNullOrEmpty())
                    {
                        Version currentVersion = new Version(pack.Version);
                        Version oldVersion = new Version(currentVersionString);

                        // The registered version is compared with the package version, the reverse
                        // of VerifyPackages. A newer registered version (3.0 against 2.5) clears
                        // Exists and IsUpgrade, an equal one sets Exists only, and an older one
                        // sets both.
                        int result = oldVersion.CompareTo(currentVersion);
                        if (result > 0)
                        {
                            pack.Exists = false;
                            pack.IsUpgrade = false;
                        }
                        else
                        {
                            pack.Exists = true;
                            if (result < 0)
                            {
                                pack.IsUpgrade = true;
                            }
                        }
                    }                    
                }


                // The first package marked Exists decides _installFolder, read as stored in its
                // Location value; a malformed version earlier in the loop skips this step through
                // the catch.
                SetupPackage firstOne = _packages.FirstOrDefault(a => a.Exists);
                if (firstOne != null)
                {
                    String key = @"Software\" + firstOne.RegistryKey;
                    _installFolder = Registry.TryReadSubKeyValue(key, "Location").AsString();
                }

            }
            catch (Exception ex)
            {
                Globals.Handler.Handle(ex);
            }
        }

        /// <summary>
        /// Initializes the package application
        /// </summary>
        /// <param name="appName">Application name</param>        
        /// <returns>Returns the ProcessStartInfo com the Application data</returns>
        public ProcessStartInfo InitializeApplication(String appName)
        {
            try
            {
                ProcessStartInfo pi = new ProcessStartInfo();
                // A missing install folder makes this listing throw, and the method then returns
                // null.
                List<String> files = GetFolderStructure(_installFolder);

                // Takes the last installed file whose path contains appName, matching
                // case-sensitively, unlike the shortcut searches; with no match FileName stays
                // null.
                String appPath = files.LastOrDefault(f => f.Contains(appName));

                // The runas verb asks Windows to start the program elevated, and it takes effect
                // only with UseShellExecute set to true.
                pi.Verb = "runas";
                pi.UseShellExecute = true;
                pi.FileName = appPath;
                pi.WorkingDirectory = _installFolder;

                return pi;
            }
            catch (Exception) { return null; }
        }

        /// <summary>
        /// Remove temporary files
        /// </summary>
        public void RemoveTemporaryFiles()
        {
            // Removes both staging folders, _tempSetup first, and skips any root that a setter
            // made null or empty.
            if (!string.IsNullOrEmpty(_tempSetup))
            {
                DirectoryHelper.TryDelete(_tempSetup, true);
            }

            if (!string.IsNullOrEmpty(_tempFolder))
            {
                DirectoryHelper.TryDelete(_tempFolder, true);                
            }
        }

        public void RemoveTemporaryFile(String file)
        {
            if (!string.IsNullOrEmpty(file))
            {
                FileHelper.TryDelete(file);
            }
        }

        /// <summary>
        /// Set by CheckPrevAppInFolder when the install folder holds another version of the
        /// application; the setup window may change it. When set, CreateBackupFolderPrevius keeps
        /// a copy of that version in BackupFolderPrevius.
        /// </summary>
        public Boolean BackupPrevVers { get; set; }

        /// <summary>
        /// Target of CreateBackupFolderPrevius; it has no default, so it must be set whenever
        /// BackupPrevVers is true.
        /// </summary>
        public String BackupFolderPrevius { get; set; }

        /// <summary>
        /// Copies the install folder to BackupFolderPrevius when BackupPrevVers is set.
        /// </summary>
        public void CreateBackupFolderPrevius()
        {
            if (BackupPrevVers)
                CopyFilesRecursively(_installFolder, BackupFolderPrevius);
        }

        /// <summary>
        /// Looks for the executable in the install folder. installedVersion gets its file version
        /// ("" when it is not there), and BackupPrevVers is set when that version differs from
        /// the one being installed.
        /// </summary>
        public void CheckPrevAppInFolder(String executableName, String version, out String installedVersion)
        {
            // Both outputs are reset first, so the early return and any caught error leave
            // installedVersion empty and BackupPrevVers false.
            installedVersion = "";
            BackupPrevVers = false;
            try
            {
                if (!Directory.Exists(_installFolder))
                    return;

                // Matches the exact file name ignoring case, unlike the substring searches for
                // shortcuts; the first match in the depth-first listing wins.
                String file = GetFolderStructure(_installFolder).FirstOrDefault(f => Path.GetFileName(f).ToLower() == executableName.ToLower());
                if (file != null)
                {
                    installedVersion = FileVersionInfo.GetVersionInfo(file).FileVersion.AsString();
                    BackupPrevVers = installedVersion != version;
                }
            }
            catch (Exception ex)
            {
                Globals.Handler.Handle(ex);
            }
        }

        /// <summary>
        /// True when the pdvconfig.xml of the install folder is missing or still names the cloud
        /// server database, so the config tool must be run to point it at supervisor_pdv.
        /// </summary>
        public Boolean AtualizaArqConfSupervisor()
        {
            try
            {
                String arquivo = Path.Combine(_installFolder, "pdvconfig.xml");
                if (!File.Exists(arquivo))
                    return true;

                // Only the first ServerDbName element anywhere in the document is checked, by a
                // case-insensitive substring test.
                System.Xml.Linq.XElement nomeBanco = System.Xml.Linq.XDocument.Load(arquivo).Descendants("ServerDbName").FirstOrDefault();
                return nomeBanco != null && nomeBanco.Value.ToLower().Contains("cloud");
            }
            catch (Exception ex)
            {
                Globals.Handler.Handle(ex);
                // A load or parse error returns false, so the config tool is not requested.
                return false;
            }
        }
    }
}
