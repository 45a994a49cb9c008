/*
 * Runs a tabbed setup wizard that installs, updates or uninstalls one application package from
 * resources embedded in this assembly. The constructor extracts the package and license to a temp
 * folder and reads a protected-file list into a shared SetupHandler. CarregamentoCompleto then
 * picks the first tab, depending on whether the package already exists. btnAvancar_Click moves
 * between tabs, and on the prepare tabs it starts a chain of BackgroundWorkers held in
 * _handler.Worker: extraction, then install, then a database check, each completion handler
 * building and starting the next. On cancel or error an install stage restores the backup, and the
 * cancelou flag later chooses between the cancel tab and the final tab.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using Draberix.Framework.IO;
using Draberix.Framework.Core;
using Draberix.Framework.Setup;

namespace PDV.Setup
{
    /// <summary>
    /// Lógica interna para SetupWindow.xaml
    /// </summary>
    public partial class SetupWindow : System.Windows.Window
    {
        #region Variáveis
        /// <summary>
        /// Bound through DataContext = this, so the XAML can show the version text built from
        /// _version.
        /// </summary>
        public string StrVersion
        {
            get { return string.Format("Versão {0} ", _version); }
        }
        /// <summary>
        /// Set only by the constructor, when its argument is "modo_automatico". When true, the
        /// license is not extracted or shown, the navigation buttons are hidden and the wizard
        /// advances itself.
        /// </summary>
        public bool _processoAutomatico = false;
        private string _local = "";
        /// <summary>
        /// Shared by every stage: it holds the paths, the setup type, the backup choice and the
        /// current BackgroundWorker, which each stage replaces with its own.
        /// </summary>
        private SetupHandler _handler = new SetupHandler();
        /// <summary>
        /// Rebuilt by InitializeSetup with one required, selected package; CheckPackages updates it
        /// through ref.
        /// </summary>
        private List<SetupPackage> _packages = new List<SetupPackage>();
        private string packResource = "";
        private string licenseResource = "";
        private bool _extracaoConcluida = false;
        /// <summary>
        /// Every completion handler sets it: true after cancel or error, false after success. The
        /// Avançar click on a process tab reads it to pick the cancel tab or the final tab.
        /// </summary>
        private bool cancelou = false;
        /// <summary>
        /// Guards CarregarArquivosAssembly so resource extraction is not repeated once the
        /// constructor has done it.
        /// </summary>
        private bool carregouArquivos = false;
        /// <summary>
        /// Filled through the out parameter of CheckPrevAppInFolder. It is compared with _version
        /// to decide on a backup, and it is embedded in the backup folder name.
        /// </summary>
        private string installedVersion = "";
        private Assembly _setup;
        /// <summary>
        /// Set when AtualizaArqConfSupervisor returns true on the update path; btnConcluir_Click
        /// then starts the config tool and exits the process.
        /// </summary>
        private bool ExibeConfig = false;
        SplashCarregando spl;
        #endregion Variáveis
        #region Parametros
        private string _appName = "DRABERIX PDV";
        /// <summary>
        /// Version being installed; an installed version that differs from this string turns the
        /// previous-version backup on.
        /// </summary>
        private string _version = "8.79.1.0";
        private string _regKey = @"DRABERIX\PDV\";
        private string _appExec = "pdv.exe";
        private string _appConfig = "pdvconfig.exe";
        /// <summary>
        /// Manifest resource names. Each must match a resource embedded in this assembly exactly,
        /// because GetManifestResourceStream returns null for unknown names.
        /// </summary>
        private string packageAssemblyResource = "PDV.Setup.pacote.zip";
        private string licenseAssemblyResource = "PDV.Setup.TermosCondUso.html";
        private string protectedFilesAssemblyResource = "PDV.Setup.ProtectedFiles.txt";
        private string databaseAssemblyResource = "PDV.Setup.DBPDV.FDB";
        /// <summary>
        /// Temp path and final path of the database file; the constructor builds both from the
        /// handler folders.
        /// </summary>
        private string databaseResource = "";
        private string databaseInstallLocation = "";
        #endregion Parametros
        #region Construtor
        /// <summary>
        /// Any argument other than "modo_automatico", null included, keeps the interactive wizard.
        /// </summary>
        public SetupWindow(String processo)
        {
            if (processo == "modo_automatico")
                _processoAutomatico = true;

            Application.Current.MainWindow = this;
            DataContext = this;
            _setup = Assembly.GetExecutingAssembly();
            // The subfolder is appended before the temp file paths below are built from
            // TempFolder, so those files land inside it. Moving these lines further down would put
            // them in the parent folder.
            _handler.TempFolder += @"PDV\";
            _handler.TempSetup += @"PDV\";
            _handler.BackupFolder += @"PDV\";
            packResource = _handler.TempFolder + "pacote.zip";
            licenseResource = _handler.TempFolder + "TermosCondUso.html";
            databaseResource = _handler.TempFolder + "DBPDV.FDB";
            databaseInstallLocation = _handler.SystemDirectory + @"Dados\DB\dbpdv.fdb";

            // InitializeComponent must come before InitializeSetup, because InitializeSetup sets
            // ucTermos.LicenseSource on a control that XAML creates.
            InitializeComponent();
            // The splash is shown only while InitializeSetup extracts resources synchronously on
            // the UI thread.
            spl = new SplashCarregando();
            spl.Show();
            InitializeSetup();
            carregouArquivos = true;
            spl.Close();

            if (_processoAutomatico)
            {
                btnAvancar.Visibility = Visibility.Collapsed;
                btnVoltar.Visibility = Visibility.Collapsed;
            }
            // Called with null arguments because it does not read them. It selects the first
            // working tab and, in automatic mode, starts the update at once.
            CarregamentoCompleto(null, null);
        }
        #endregion
        #region Métodos

        /// <summary>
        /// Repeats the constructor's load sequence: splash, resource extraction, flag set, then tab
        /// selection.
        /// </summary>
        private void ProcessoAutomatico()
        {
            spl = new SplashCarregando();
            spl.Show();
            InitializeSetup();
            carregouArquivos = true;
            spl.Close();
            CarregamentoCompleto(null, null);
        }

        /// <summary>
        /// Order matters here. The package zip must be on disk before the package entry points at
        /// it, and the license file must exist before its Uri is handed to the viewer.
        /// </summary>
        public void InitializeSetup()
        {
            _local = DirectoryHelper.GetCurrentDirectoryPath();
            ExtractEmbeddedResource(packageAssemblyResource, packResource);
            // In automatic mode the license page is never shown, so its file is not extracted and
            // the viewer is not loaded.
            if (!_processoAutomatico)
            {
                ExtractEmbeddedResource(licenseAssemblyResource, licenseResource);
            }
            ReadProtectedFiles();

            // A fresh list on each call, so repeated calls never add the package twice.
            _packages = new List<SetupPackage>();
            _packages.Add(new SetupPackage
            {
                Name = _appName,
                Version = _version,
                ExecutableName = _appExec,
                RegistryKey = _regKey,
                PackageFilePath = packResource,
                IsRequired = true,
                IsSelected = true
            });

            if (!_processoAutomatico)
            {
                ucTermos.LicenseSource = new Uri(licenseResource);
            }
        }

        /// <summary>
        /// Replaces _handler.ProtectedFiles with one entry per line of the embedded text. Blank
        /// lines become empty strings, and an empty resource yields an empty list.
        /// </summary>
        private void ReadProtectedFiles()
        {
            string lineRead;
            using (System.IO.Stream stream = _setup.GetManifestResourceStream(protectedFilesAssemblyResource))
            using (System.IO.StreamReader readerStream = new System.IO.StreamReader(stream))
            {
                _handler.ProtectedFiles = new List<string>();
                while ((lineRead = readerStream.ReadLine()) != null)
                {
                    _handler.ProtectedFiles.Add(lineRead);
                }

                readerStream.Close();
            }
        }

        /// <summary>
        /// Copies an embedded resource to tempPath, creating the parent folder first.
        /// FileMode.Create overwrites an existing file, so each run replaces the previous copy.
        /// </summary>
        private void ExtractEmbeddedResource(string assemblyResourceName, string tempPath)
        {
            using (System.IO.Stream input = _setup.GetManifestResourceStream(assemblyResourceName))
            {
                if (!Directory.Exists(DirectoryHelper.GetDirectoryPath(tempPath)))
                {
                    Directory.CreateDirectory(DirectoryHelper.GetDirectoryPath(tempPath));
                }
                using (System.IO.FileStream output = new System.IO.FileStream(tempPath, System.IO.FileMode.Create))
                {
                    // Copies one byte per iteration for input.Length bytes; a 3-byte resource
                    // takes three ReadByte and three WriteByte calls.
                    for (int i = 0; i < input.Length; i++)
                    {
                        output.WriteByte((byte)(input.ReadByte()));
                    }
                    output.Close();
                }
            }
        }

        /// <summary>
        /// Builds the extraction worker but does not start it; the caller runs RunWorkerAsync on
        /// _handler.Worker right afterwards.
        /// </summary>
        private void InicializarExtracao()
        {
            // Leaves a worker that is still running in place instead of replacing it and its
            // handlers.
            if (_handler.Worker != null)
            {
                if (_handler.Worker.IsBusy)
                {
                    return;
                }
            }
            ucProcessoInstalacao.IsIndeterminate = true;
            _handler.Worker = new System.ComponentModel.BackgroundWorker();
            _handler.Worker.DoWork += new System.ComponentModel.DoWorkEventHandler(extracao);
            _handler.Worker.WorkerReportsProgress = true;
            _handler.Worker.WorkerSupportsCancellation = true;
            _handler.Worker.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(extracao_completa);
            _handler.Worker.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(progresso_extracao);
        }

        /// <summary>
        /// Runs on the worker thread. It sets up the backup folders, then extracts each package,
        /// checking for cancellation before each one.
        /// </summary>
        private void extracao(object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            if (_handler.BackupPrevVers)
            {
                // SetaNomeBackup cuts the path at its first "PDV" and appends the installed
                // version and the current time.
                _handler.BackupFolder = SetaNomeBackup(_handler.BackupFolder);
                // Builds the previous-version backup path by inserting "Backup\" before each
                // ordinal, case-sensitive match of "PDV", "Testlibrary" or "Concentrador". For
                // example, "C:\Program Files\DRABERIX\PDV\" becomes "C:\Program
                // Files\DRABERIX\Backup\PDV\". SetaNomeBackup then cuts it at the first "PDV",
                // giving "C:\Program Files\DRABERIX\Backup\PDV_<installedVersion>_<timestamp>".
                _handler.BackupFolderPrevius = SetaNomeBackup(_handler.InstallFolder.Replace("PDV", @"Backup\PDV").Replace("Testlibrary", @"Backup\Testlibrary").Replace("Concentrador", @"Backup\Concentrador"));
                _handler.Worker.ReportProgress(0, "Criando backup da versão anterior...");
                
            }
            // Both folder creations run whether or not a backup of the previous version was
            // requested.
            _handler.CreateBackupFolder();
            _handler.CreateBackupFolderPrevius();

            foreach (SetupPackage package in _packages)
            {
                // Cancellation is only noticed here, between packages. Setting e.Cancel makes
                // RunWorkerCompleted report Cancelled, which leads to the backup restore.
                if (_handler.Worker.CancellationPending)
                {
                    e.Cancel = true;
                    return;
                }
                _handler.Worker.ReportProgress(0, "Extraindo arquivos necessários...");
                _handler.ExtractFiles(package);
            }
        }

        /// <summary>
        /// BeginInvoke queues the list update on the UI dispatcher. The status text arrives in
        /// UserState, and this stage ignores the percentage.
        /// </summary>
        private void progresso_extracao(object sender, System.ComponentModel.ProgressChangedEventArgs e)
        {
            Dispatcher.BeginInvoke(new Action(() =>
            {
                ucProcessoInstalacao.Details.Items.Add(e.UserState);
                ucProcessoInstalacao.Details.ScrollIntoView(e.UserState);
            }));
        }

        /// <summary>
        /// First link of the install chain. On success it builds the install worker, deletes old
        /// driver files and starts Install; on cancel or error it restores the backup.
        /// </summary>
        private void extracao_completa(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
        {
            if (e.Cancelled)
            {
                cancelou = true;
                CancelarInstalacao();
            }
            else
            {
                if (e.Error != null)
                {
                    cancelou = true;
                    // e.Error holds the exception thrown in extracao, and its ToString puts the
                    // stack trace into the message box.
                    MessageBox.Show("Ocorreu um erro: " + e.Error.ToString(), "Erro", MessageBoxButton.OK, MessageBoxImage.Error);
                    CancelarInstalacao();
                }
                else
                {
                    cancelou = false;
                    InicializarInstalacao();
                    // Runs on the UI thread between extraction and Install, before the new worker
                    // starts.
                    ExcluiArquivos();
                    _handler.Worker.RunWorkerAsync();
                }
            }
        }

        /// <summary>
        /// Replaces _handler.Worker, so later Cancel clicks reach the install stage. Its
        /// ProgressChanged handler also drives the now determinate progress bar.
        /// </summary>
        private void InicializarInstalacao()
        {
            _handler.Worker = new System.ComponentModel.BackgroundWorker();
            _handler.Worker.DoWork += new System.ComponentModel.DoWorkEventHandler(_handler.Install);
            _handler.Worker.WorkerSupportsCancellation = true;
            _handler.Worker.WorkerReportsProgress = true;
            _handler.Worker.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(progresso_instalacao);
            _handler.Worker.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(instalacao_completa);
            ucProcessoInstalacao.IsIndeterminate = false;
        }

        private void progresso_instalacao(object sender, System.ComponentModel.ProgressChangedEventArgs e)
        {
            Dispatcher.BeginInvoke(new Action(() =>
            {
                ucProcessoInstalacao.Details.Items.Add(e.UserState);
                ucProcessoInstalacao.Details.ScrollIntoView(e.UserState);
                ucProcessoInstalacao.ProgressBar.Value = e.ProgressPercentage;
            }));
        }
        
        /// <summary>
        /// Second link of the chain. On success it starts the database check worker and marks the
        /// install as finished on screen. On cancel or error it restores the backup and re-enables
        /// Avançar so the user can reach the cancel tab.
        /// </summary>
        private void instalacao_completa(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
        {
            if (e.Cancelled)
            {
                cancelou = true;
                CancelarInstalacao();
                ucProcessoInstalacao.Details.Items.Add("Clique em \"Avançar >\" para continuar...");
                ucProcessoInstalacao.Details.ScrollIntoView("Clique em \"Avançar >\" para continuar...");
                ucProcessoInstalacao.Status = "";
                btnCancelar.Visibility = Visibility.Collapsed;
                btnAvancar.IsEnabled = true;
            }
            else
            {
                if (e.Error != null)
                {
                    cancelou = true;
                    MessageBox.Show("Ocorreu um erro: " + e.Error.ToString(), "Erro", MessageBoxButton.OK, MessageBoxImage.Error);
                    CancelarInstalacao();
                    ucProcessoInstalacao.Details.Items.Add("Clique em \"Avançar >\" para continuar...");
                    ucProcessoInstalacao.Details.ScrollIntoView("Clique em \"Avançar >\" para continuar...");
                    ucProcessoInstalacao.Status = "";
                    btnCancelar.Visibility = Visibility.Collapsed;
                    btnAvancar.IsEnabled = true;

                    if (_processoAutomatico)
                    {
                        ucProcessoInstalacao.Details.Items.Add("Atualização Concluida");
                        ucProcessoInstalacao.Details.ScrollIntoView("Atualização Concluida");
                        ucProcessoInstalacao.Status = "Atualização Concluida";
                    }

                }
                else
                {
                    cancelou = false;
                    // Replaces _handler.Worker with the database check worker; the next line
                    // starts it.
                    VerificarBancoLocal();
                    _handler.Worker.RunWorkerAsync();
                    // Queued after the check starts. Avançar stays disabled here and is re-enabled
                    // by verificabanco_completa.
                    Dispatcher.BeginInvoke(new Action(() =>
                    {
                        ucProcessoInstalacao.IsIndeterminate = true;
                        btnAvancar.IsEnabled = false;
                        btnCancelar.IsEnabled = true;
                        ucProcessoInstalacao.Details.Items.Add("Sua instalação foi concluida");
                        ucProcessoInstalacao.Details.ScrollIntoView("Sua instalação foi concluida");
                        ucProcessoInstalacao.Status = "Instalação Concluida";
                        tbiFinal.IsEnabled = true;
                    }));
                }
            }
        }

        /// <summary>
        /// Builds the third worker; like the other stages, the caller starts it.
        /// </summary>
        private void VerificarBancoLocal()
        {
            _handler.Worker = new System.ComponentModel.BackgroundWorker();
            _handler.Worker.DoWork += new System.ComponentModel.DoWorkEventHandler(VerificaBanco);
            _handler.Worker.WorkerSupportsCancellation = true;
            _handler.Worker.WorkerReportsProgress = true;
            _handler.Worker.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(verificabanco_instalacao);
            _handler.Worker.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(verificabanco_completa);
            ucProcessoInstalacao.IsIndeterminate = false;
        }

        /// <summary>
        /// An existing database file is left untouched, so an update keeps its data. Only a missing
        /// file is extracted to temp and copied into place.
        /// </summary>
        private void VerificaBanco(object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            _handler.Worker.ReportProgress(0, "Verificando o banco de dados...");
            if (!System.IO.File.Exists(databaseInstallLocation))
            {
                _handler.Worker.ReportProgress(0, "Criando o banco de dados...");
                ExtractEmbeddedResource(databaseAssemblyResource, databaseResource);
                FileHelper.TryCopy(databaseResource, databaseInstallLocation);
            }
        }

        private void verificabanco_instalacao(object sender, System.ComponentModel.ProgressChangedEventArgs e)
        {
            Dispatcher.BeginInvoke(new Action(() =>
            {
                ucProcessoInstalacao.Details.Items.Add(e.UserState);
                ucProcessoInstalacao.Details.ScrollIntoView(e.UserState);
            }));
        }

        /// <summary>
        /// Last link of the chain. On success it registers each selected package, clears temp
        /// files, drops the backup unless one was requested, and re-enables Avançar.
        /// </summary>
        private void verificabanco_completa(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
        {
            if (e.Cancelled)
            {
                cancelou = true;
                CancelarInstalacao();
                ucProcessoInstalacao.Details.Items.Add("Clique em \"Avançar >\" para continuar...");
                ucProcessoInstalacao.Details.ScrollIntoView("Clique em \"Avançar >\" para continuar...");
                ucProcessoInstalacao.Status = "";
                btnCancelar.Visibility = Visibility.Collapsed;
                btnAvancar.IsEnabled = true;
            }
            else
            {
                if (e.Error != null)
                {
                    cancelou = true;
                    MessageBox.Show("Ocorreu um erro: " + e.Error.ToString(), "Erro", MessageBoxButton.OK, MessageBoxImage.Error);
                    CancelarInstalacao();
                    ucProcessoInstalacao.Details.Items.Add("Clique em \"Avançar >\" para continuar...");
                    ucProcessoInstalacao.Details.ScrollIntoView("Clique em \"Avançar >\" para continuar...");
                    ucProcessoInstalacao.Status = "";
                    btnCancelar.Visibility = Visibility.Collapsed;
                    btnAvancar.IsEnabled = true;
                }
                else
                {
                    cancelou = false;
                    Dispatcher.BeginInvoke(new Action(() =>
                    {
                        ucProcessoInstalacao.IsIndeterminate = false;
                        ucProcessoInstalacao.ProgressBar.Value = 100;
                        // FindAll returns a new list, so the loop does not iterate the list it
                        // reads from.
                        foreach (SetupPackage package in _packages.FindAll(p => p.IsSelected))
                        {
                            _handler.RegisterApplication(package);
                        }
                        _handler.RemoveTemporaryFiles();
                        if (!_handler.BackupPrevVers)
                            _handler.RemoveBackup();
                        ucProcessoInstalacao.Details.Items.Add("Clique em \"Avançar >\" para continuar...");
                        ucProcessoInstalacao.Details.ScrollIntoView("Clique em \"Avançar >\" para continuar...");
                        ucProcessoInstalacao.Status = "";
                        ucProcessoInstalacao.MensagemTopo = "A Solução Solus PDV foi instalada com êxito.";
                        btnAvancar.IsEnabled = true;
                        // In automatic mode Avançar is clicked in code while tbiProcessoInstalacao
                        // is selected, which leads into the launch-and-exit branch of
                        // btnAvancar_Click.
                        if (_processoAutomatico)
                        {
                            btnCancelar.Visibility = Visibility.Collapsed;
                            btnAvancar.Visibility = Visibility.Collapsed;
                            btnVoltar.Visibility = Visibility.Collapsed;
                            btnAvancar_Click(null, null);
                        }
                    }));
                }
            }
        }

        /// <summary>
        /// Builds the uninstall worker around _handler.Uninstall; the Avançar click on
        /// tbiPreparaDesinstalacao starts it.
        /// </summary>
        private void InicializarDesinstalacao()
        {
            _handler.Worker = new System.ComponentModel.BackgroundWorker();
            _handler.Worker.DoWork += new System.ComponentModel.DoWorkEventHandler(_handler.Uninstall);
            _handler.Worker.WorkerSupportsCancellation = true;
            _handler.Worker.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(desinstalacao_completa);
            _handler.Worker.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(progresso_desinstalacao);
            _handler.Worker.WorkerReportsProgress = true;
            ucProcessoDesinstalacao.ProgressBar.IsIndeterminate = false;
        }

        private void progresso_desinstalacao(object sender, System.ComponentModel.ProgressChangedEventArgs e)
        {
            Dispatcher.BeginInvoke(new Action(() =>
            {
                ucProcessoDesinstalacao.Details.Items.Add(e.UserState);
                ucProcessoDesinstalacao.Details.ScrollIntoView(e.UserState);
                ucProcessoDesinstalacao.ProgressBar.Value = e.ProgressPercentage;
            }));
        }

        /// <summary>
        /// On success it unregisters the selected packages, removes backup and temp files, then
        /// deletes every subfolder of the install folder. Files lying directly in the install
        /// folder are not deleted here.
        /// </summary>
        private void desinstalacao_completa(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
        {
            if (e.Cancelled)
            {
                cancelou = true;
                CancelarDesinstalacao();
                ucProcessoDesinstalacao.Details.Items.Add("Clique em \"Avançar >\" para continuar...");
                ucProcessoDesinstalacao.Details.ScrollIntoView("Clique em \"Avançar >\" para continuar...");
                ucProcessoDesinstalacao.Status = "";
                btnCancelar.Visibility = Visibility.Collapsed;
                btnAvancar.IsEnabled = true;
            }
            else
            {
                if (e.Error != null)
                {
                    cancelou = true;
                    MessageBox.Show("Ocorreu um erro: " + e.Error.ToString(), "Erro", MessageBoxButton.OK, MessageBoxImage.Error);
                    CancelarDesinstalacao();
                    ucProcessoDesinstalacao.Details.Items.Add("Clique em \"Avançar >\" para continuar...");
                    ucProcessoDesinstalacao.Details.ScrollIntoView("Clique em \"Avançar >\" para continuar...");
                    ucProcessoDesinstalacao.Status = "";
                    btnCancelar.Visibility = Visibility.Collapsed;
                    btnAvancar.IsEnabled = true;
                }
                else
                {
                    cancelou = false;
                    Dispatcher.BeginInvoke(new Action(() =>
                    {
                        foreach (SetupPackage package in _packages.FindAll(p => p.IsSelected))
                        {
                            _handler.UnregisterApplication(package);
                        }
                        _handler.RemoveBackup();
                        _handler.RemoveTemporaryFiles();

                        DirectoryInfo directory = new DirectoryInfo(_handler.InstallFolder);
                        DirectoryInfo[] directories = directory.GetDirectories();

                        foreach (DirectoryInfo d in directories)
                        {
                            DirectoryHelper.TryDelete(d.FullName, true);
                        }
                        
                        ucProcessoDesinstalacao.Details.Items.Add("Clique em \"Avançar >\" para continuar...");
                        ucProcessoDesinstalacao.Details.ScrollIntoView("Clique em \"Avançar >\" para continuar...");
                        ucProcessoDesinstalacao.Status = "";
                        btnCancelar.Visibility = Visibility.Collapsed;
                        btnAvancar.IsEnabled = true;
                    }));
                }
            }
        }

        /// <summary>
        /// Restore runs before remove. Reversing the two calls would delete the backup before it
        /// could be restored.
        /// </summary>
        private void CancelarDesinstalacao()
        {
            ucProcessoDesinstalacao.Details.Items.Add("Restaurando...");
            ucProcessoDesinstalacao.IsIndeterminate = true;
            ucProcessoDesinstalacao.Status = "Aguarde...";
            _handler.RestoreBackup();
            _handler.RemoveBackup();
        }

        /// <summary>
        /// Same restore-then-remove order as CancelarDesinstalacao; every install stage calls it on
        /// cancel or error.
        /// </summary>
        private void CancelarInstalacao()
        {
            ucProcessoInstalacao.Details.Items.Add("Cancelando...");
            ucProcessoInstalacao.IsIndeterminate = true;
            ucProcessoInstalacao.Status = "Aguarde - Cancelando...";
            _handler.RestoreBackup();
            _handler.RemoveBackup();
        }

        /// <summary>
        /// Builds a timestamped backup path. Example: in "C:\Apps\PDV\" the text "PDV" starts at
        /// index 8, so Remove(8) gives "C:\Apps\". With installedVersion "1.2" the result is
        /// "C:\Apps\PDV_1.2_" plus the current date and time, with '/', ':' and spaces removed.
        /// </summary>
        private string SetaNomeBackup(string folder)
        {
            int index = 0;
            string folderRemoved="";
            
            index = folder.IndexOf("PDV");

            // When "PDV" is missing (index -1) or starts the string (index 0), the whole path is
            // kept and the suffix is appended to its end.
            if (index > 0)
                folderRemoved = folder.Remove(index);
            else
                folderRemoved = folder;
            string folderNew = folderRemoved + "PDV_" + installedVersion + "_" + System.SystemDateTimeExtensions.ToShortDateTimeString(System.DateTime.Now).Replace("/", "").Replace(":", "").Replace(" ", "");

            return folderNew;
        }
        #endregion
        #region Taxa
        /// <summary>
        /// Returns a fixed default install folder that ends with a backslash; the license step uses
        /// it as the starting folder path.
        /// </summary>
        private string pathsolus
        {
            get
            {
                string PathSY = @"C:\Program Files\DRABERIX\PDV\";
                string NomeExe = "PDV.exe";

                string InstalPath = PathSY + NomeExe;

                return PathSY;
            }
        }
        #endregion
        #region Exclui Arquivos
        /// <summary>
        /// Deletes known obsolete driver files under the install folder before Install runs. Any
        /// exception is swallowed, so a locked or missing file does not stop the install.
        /// </summary>
        private void ExcluiArquivos()
        {
            try
            {
                //Exclui arquivos do Daruma de versão 2.0
                if (File.Exists(_handler.InstallFolder + @"\Drivers\ECF\Daruma\GNE_Framework.dll"))
                {
                    File.Delete(_handler.InstallFolder + @"\Drivers\ECF\Daruma\GNE_Framework.dll");
                }
                if (File.Exists(_handler.InstallFolder + @"\Drivers\ECF\Daruma\WS_Framework.dll"))
                {
                    File.Delete(_handler.InstallFolder + @"\Drivers\ECF\Daruma\WS_Framework.dll");
                }
                // Exclui arquivos do Daruma de versão 2.1
                if (File.Exists(_handler.InstallFolder + @"\Drivers\Dual\Daruma\GNE_Framework.dll"))
                {
                    File.Delete(_handler.InstallFolder + @"\Drivers\Dual\Daruma\GNE_Framework.dll");
                }
                if (File.Exists(_handler.InstallFolder + @"\Drivers\Dual\Daruma\WS_Framework.dll"))
                {
                    File.Delete(_handler.InstallFolder + @"\Drivers\Dual\Daruma\WS_Framework.dll");
                }
                if (File.Exists(_handler.InstallFolder + @"\Drivers\Dual\Daruma\GNE_Framework.xml"))
                {
                    File.Delete(_handler.InstallFolder + @"\Drivers\Dual\Daruma\GNE_Framework.xml");
                }
            }
            catch (Exception)
            { }
        }
        #endregion 
        #region Eventos
        /// <summary>
        /// Back navigation maps each tab to its predecessor. tbiPreparaInstalacao returns to the
        /// folder tab for new installs and to the options tab otherwise; tabs not listed are
        /// ignored.
        /// </summary>
        private void btnVoltar_Click(object sender, RoutedEventArgs e)
        {
            switch (((TabItem)Steps.SelectedItem).Name)
            {
                case "tbiLicenca":
                    tbiInicio.IsSelected = true;
                    btnVoltar.IsEnabled = false;
                    btnAvancar.IsEnabled = true;
                    break;
                case "tbiOpcoes":
                    tbiInicio.IsSelected = true;
                    btnVoltar.IsEnabled = false;
                    break;
                case "tbiPastaInstalacao":
                    tbiLicenca.IsSelected = true;
                    btnVoltar.IsEnabled = true;
                    break;
                case "tbiPreparaInstalacao":
                    if (_handler.SetupType.Equals(SetupType.New))
                        tbiPastaInstalacao.IsSelected = true;
                    else
                        tbiOpcoes.IsSelected = true;
                    break;
                case "tbiPreparaDesinstalacao":
                    tbiOpcoes.IsSelected = true;
                    break;
            }
        }

        /// <summary>
        /// Forward navigation is keyed on the selected tab's Name. The prepare tabs start worker
        /// chains, and the process tabs use cancelou to choose the cancel tab or the final tab.
        /// </summary>
        private void btnAvancar_Click(object sender, RoutedEventArgs e)
        {
            switch (((TabItem)Steps.SelectedItem).Name)
            {
                case "tbiInicio":
                    // This worker's DoWork only queues InitializeSetup on the dispatcher when
                    // files are not loaded yet. Its completion runs CarregamentoCompleto, which
                    // picks the next tab.
                    System.ComponentModel.BackgroundWorker backgroundWorkerVerifica = new System.ComponentModel.BackgroundWorker();
                    backgroundWorkerVerifica.DoWork += new System.ComponentModel.DoWorkEventHandler(CarregarArquivosAssembly);
                    backgroundWorkerVerifica.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(CarregamentoCompleto);
                    backgroundWorkerVerifica.RunWorkerAsync();
                    break;
                case "tbiLicenca":
                    tbiPastaInstalacao.IsSelected = true;
                    // The folder is reset to the fixed default each time before the folder tab is
                    // shown.
                    ucCaminhoInstalacao.FolderPath = pathsolus;
                    _handler.InstallFolder = ucCaminhoInstalacao.FolderPath;
                    btnVoltar.IsEnabled = true;
                    break;
                case "tbiOpcoes":
                    if (rdbUpdate.IsChecked.Value)
                    {
                        _handler.SetupType = SetupType.Update;
                        tbiPreparaInstalacao.IsSelected = true;
                        btnAvancar.IsEnabled = true;
                        chkFazerBkp.Visibility = Visibility.Visible;
                        _handler.CheckPrevAppInFolder("pdv.exe", _version, out installedVersion);
                        if (_handler.AtualizaArqConfSupervisor())
                        {
                            ExibeConfig = true;
                        }
                        if (_version != installedVersion)                            
                        {
                            _handler.BackupPrevVers = true;
                            chkFazerBkp.IsChecked = true;
                        }
                        else
                        {
                            _handler.BackupPrevVers = false;
                            chkFazerBkp.IsChecked = false;
                        }
                    }
                    // Both radio checks run, but with a single button checked only one branch
                    // applies.
                    if (rdbUninstall.IsChecked.Value)
                    {
                        _handler.SetupType = SetupType.Uninstall;
                        tbiPreparaDesinstalacao.IsSelected = true;
                        btnAvancar.IsEnabled = true;
                    }
                    break;
                case "tbiPastaInstalacao":
                    tbiPreparaInstalacao.IsSelected = true;
                    if (ucCaminhoInstalacao.FolderPath.IsNotNullOrEmpty())
                    {
                        if (ucCaminhoInstalacao.FolderPath[ucCaminhoInstalacao.FolderPath.Length - 2] == '\\')
                            ucCaminhoInstalacao.FolderPath = ucCaminhoInstalacao.FolderPath.Remove(ucCaminhoInstalacao.FolderPath.Length - 1);
                    }
                    // CheckPrevAppInFolder works from InstallFolder, so the folder must be set
                    // first.
                    _handler.InstallFolder = ucCaminhoInstalacao.FolderPath;
                    _handler.CheckPrevAppInFolder("pdv.exe", _version, out installedVersion);
                    // BackupPrevVers is read after CheckPrevAppInFolder; a true value shows the
                    // backup checkbox.
                    if (_handler.BackupPrevVers)
                        chkFazerBkp.Visibility = Visibility.Visible;
                    break;
                case "tbiPreparaInstalacao":
                    tbiProcessoInstalacao.IsSelected = true;
                    // Automatic mode always backs up. Interactively the checkbox counts only while
                    // it is visible; otherwise there is no backup.
                    if (_processoAutomatico)
                    {
                        _handler.BackupPrevVers = true;
                    }
                    else
                    {
                        if (chkFazerBkp.Visibility == Visibility.Visible)
                            _handler.BackupPrevVers = chkFazerBkp.IsChecked.Value;
                        else
                            _handler.BackupPrevVers = false;
                    }
                    // Starts the chain: extraction, then install, then the database check, each
                    // started from the previous stage's completion handler.
                    InicializarExtracao();
                    _handler.Worker.RunWorkerAsync();
                    btnAvancar.IsEnabled = false;
                    btnVoltar.IsEnabled = false;
                    btnCancelar.Visibility = Visibility.Visible;
                    btnConcluir.Visibility = Visibility.Hidden;
                    break;
                case "tbiPreparaDesinstalacao":
                    tbiProcessoDesinstalacao.IsSelected = true;
                    InicializarDesinstalacao();
                    _handler.Worker.RunWorkerAsync();
                    btnAvancar.IsEnabled = false;
                    btnVoltar.IsEnabled = false;
                    btnCancelar.Visibility = Visibility.Visible;
                    btnConcluir.Visibility = Visibility.Hidden;
                    break;
                // Reached when the user clicks Avançar after the chain re-enables it, or in
                // automatic mode from verificabanco_completa.
                case "tbiProcessoInstalacao":
                    if (cancelou)
                    {
                        tbiCancelado.IsSelected = true;
                    }
                    else
                    {
                        tbiFinal.IsSelected = true;
                        if (!_handler.SetupType.Equals(SetupType.New))
                        {
                            if (_processoAutomatico)
                            {
                                bool ExisteConfig = false;
                                ArquivoConfigPdv arquivo = new ArquivoConfigPdv();
                                // An existing config file is deserialized, its ServerDbName
                                // changed, then the file is deleted and written again in the same
                                // place.
                                string _PathArqConfig = @"c:\Program Files\draberix\pdv\pdvconfig.xml";
                                if (System.IO.File.Exists(_PathArqConfig))
                                {
                                    arquivo = Draberix.Framework.IO.XmlFileHelper.TryDeserialize<ArquivoConfigPdv>(_PathArqConfig, Draberix.Framework.Core.SerializeFormat.Soap);                                    
                                    arquivo.ServerDbName = "supervisor_pdv";
                                    System.IO.File.Delete(_PathArqConfig);                                                                       
                                    Draberix.Framework.IO.XmlFileHelper.Serialize<ArquivoConfigPdv>(_PathArqConfig, arquivo);
                                }
                                else
                                {
                                    // With no config file, the config tool runs first. This thread
                                    // polls HasExited until the tool closes, which holds the UI
                                    // thread meanwhile.
                                    ProcessStartInfo psi = _handler.InitializeApplication(_appConfig);
                                    if (psi != null)
                                    {
                                        Process pr = Process.Start(psi);
                                        do
                                        {
                                        } while (!pr.HasExited);
                                    }
                                }
                                ProcessStartInfo pspdv = _handler.InitializeApplication("PDV.exe");
                                if (pspdv != null)
                                {
                                    Process.Start(pspdv);
                                    // Exit ends the process, so the button visibility lines below
                                    // never run on this path.
                                    Environment.Exit(0);
                                }
                            }
                            else
                                stkOpcoes.Visibility = Visibility.Visible;
                        }
                    }
                    // Terminal tabs: only Concluir stays visible.
                    btnAvancar.Visibility = Visibility.Hidden;
                    btnVoltar.Visibility = Visibility.Hidden;
                    btnCancelar.Visibility = Visibility.Hidden;
                    btnConcluir.Visibility = Visibility.Visible;
                    break;
                case "tbiProcessoDesinstalacao":
                    if (cancelou)
                    {
                        tbiCancelado.IsSelected = true;
                    }
                    else
                    {
                        tbiFinalDesinstalacao.IsSelected = true;
                    }
                    btnAvancar.Visibility = Visibility.Hidden;
                    btnVoltar.Visibility = Visibility.Hidden;
                    btnCancelar.Visibility = Visibility.Hidden;
                    btnConcluir.Visibility = Visibility.Visible;
                    break;
            }
        }
        /// <summary>
        /// The constructor also calls this directly with null arguments. If any package already
        /// exists, it goes to the options tab, or in automatic mode straight into an update.
        /// Otherwise it shows the license tab, with Avançar tied to the agreement box.
        /// </summary>
        private void CarregamentoCompleto(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
        {
            _handler.CheckPackages(ref _packages);
            _handler.CheckPrevAppInFolder("pdv.exe", _version, out installedVersion);
            if (_handler.BackupPrevVers)
                chkFazerBkp.Visibility = Visibility.Visible;

            if (_packages.FindAll(p => p.Exists).Count > 0)
            {
                if (_processoAutomatico)
                {
                    tbiPreparaInstalacao.IsSelected = true;
                    _handler.SetupType = SetupType.Update;
                    // Selecting tbiPreparaInstalacao first makes the simulated click take the
                    // start-extraction branch.
                    btnAvancar_Click(null, null);
                }
                else
                {
                    tbiOpcoes.IsSelected = true;
                    btnVoltar.IsEnabled = true;
                }
            }
            else
            {
                tbiLicenca.IsSelected = true;
                btnVoltar.IsEnabled = true;
                btnAvancar.IsEnabled = ucTermos.IsAgreed;
            }
        }
        /// <summary>
        /// Runs on a worker thread, so the load is queued on the dispatcher, where the splash
        /// window and controls can be used.
        /// </summary>
        private void CarregarArquivosAssembly(object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            if (carregouArquivos == false)
            {
                Dispatcher.BeginInvoke(new Action(() =>
                {
                    spl = new SplashCarregando();
                    spl.Show();
                    InitializeSetup();
                    carregouArquivos = true;
                    spl.Close();
                }));
            }
        }

        /// <summary>
        /// CancelAsync only requests a stop. The running stage sees the request at its own check,
        /// and its completion handler then restores the backup. Temp files are removed here right
        /// away.
        /// </summary>
        private void btnCancelar_Click(object sender, RoutedEventArgs e)
        {
            if (MessageBox.Show("A instalação ainda não foi concluída? Tem certeza de que deseja sair?", "Solus PDV", MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes)
            {
                if (_handler.Worker != null)
                {
                    if (_handler.Worker.IsBusy && _handler.Worker.WorkerSupportsCancellation)
                    {
                        _handler.Worker.CancelAsync();
                    }
                }
                _handler.RemoveTemporaryFiles();
                _handler.RemoveTemporaryFile(packResource);
                _handler.RemoveTemporaryFile(licenseResource);
                tbiCancelado.IsSelected = true;
                btnVoltar.Visibility = Visibility.Collapsed;
                btnAvancar.Visibility = Visibility.Collapsed;
                btnCancelar.Visibility = Visibility.Collapsed;
                btnConcluir.Visibility = Visibility.Visible;
            }
        }

        /// <summary>
        /// On the final tab of a new install, it creates the chosen shortcuts and may start the
        /// config tool. Both Process.Start paths exit the process, so Close runs only when neither
        /// of them did.
        /// </summary>
        private void btnConcluir_Click(object sender, RoutedEventArgs e)
        {
            switch (((TabItem)Steps.SelectedItem).Name)
            {
                case "tbiFinal":
                    if (_handler.SetupType.Equals(SetupType.New))
                    {
                        if (chkAtalhoPDV.IsChecked.Value)
                        {
                            _handler.CreateShortcut(_packages);
                        }

                        if (chkStartUpShortcut.IsChecked.Value)
                        {
                            _handler.CreateStartUpShortcut(_appExec);
                        }

                        if (chkIniciaPDVConfig.IsChecked.Value)
                        {
                            ProcessStartInfo psi = _handler.InitializeApplication(_appConfig);
                            if (psi != null)
                            {
                                Process.Start(psi);
                                Environment.Exit(0);
                            }
                        }
                    }
                    // Set on the update path when AtualizaArqConfSupervisor returned true.
                    if (ExibeConfig)
                    {
                        ProcessStartInfo psi = _handler.InitializeApplication(_appConfig);
                        if (psi != null)
                        {
                            Process.Start(psi);
                            Environment.Exit(0);
                        }
                    }
                    Close();
                    break;
                default:
                    Close();
                    break;
            }
        }
        
        /// <summary>
        /// Both handlers copy the agreement state to Avançar, so unchecking the box disables it
        /// again.
        /// </summary>
        private void ucTermos_Checked(object sender, RoutedEventArgs e)
        {
            btnAvancar.IsEnabled = ucTermos.IsAgreed;
        }

        private void ucTermos_Unchecked(object sender, RoutedEventArgs e)
        {
            btnAvancar.IsEnabled = ucTermos.IsAgreed;
        }

        /// <summary>
        /// Closing is allowed only from the cancel or final tabs. Anywhere else the close is always
        /// cancelled, even after Yes: the window moves to the cancel tab, and a later Concluir
        /// click closes it through the early return.
        /// </summary>
        private void Window_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            if (((TabItem)Steps.SelectedItem).Name.Equals("tbiCancelado") || ((TabItem)Steps.SelectedItem).Name.Equals("tbiFinal") || ((TabItem)Steps.SelectedItem).Name.Equals("tbiFinalDesinstalacao"))
            {
                return;
            }

            if (MessageBox.Show("A instalação ainda não foi concluída? Tem certeza de que deseja sair?", "Solus PDV", MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes)
            {
                if (_handler.Worker != null)
                {
                    if (_handler.Worker.IsBusy && _handler.Worker.WorkerSupportsCancellation)
                    {
                        _handler.Worker.CancelAsync();
                    }
                }
                _handler.RemoveTemporaryFiles();
                _handler.RemoveTemporaryFile(packResource);
                _handler.RemoveTemporaryFile(licenseResource);
                tbiCancelado.IsSelected = true;
                btnVoltar.Visibility = Visibility.Collapsed;
                btnAvancar.Visibility = Visibility.Collapsed;
                btnCancelar.Visibility = Visibility.Collapsed;
                btnConcluir.Visibility = Visibility.Visible;
            }
            e.Cancel = true;
        }
        #endregion Eventos
    }
}
