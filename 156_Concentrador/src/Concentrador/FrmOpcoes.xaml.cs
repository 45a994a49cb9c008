/*
 * Shows four checkboxes for the console's settings and writes them back. The constructor reloads
 * the settings file into the shared Globals.ArquivoConfig and copies its flags into the boxes. The
 * save button copies the boxes back into that same object, then asks Globals to persist it.
 */
using System.Windows;

namespace Concentrador
{
    /// <summary>
    /// The console's own options in the settings file: start minimised, tray icon, confirm on exit, SQL
    /// Server memory cap.
    /// </summary>
    public partial class FrmOpcoes : Window
    {
        public FrmOpcoes()
        {
            InitializeComponent();

            // The file is loaded first because the checkboxes below are filled from
            // Globals.ArquivoConfig.
            Globals.LoadDbConfigFile();
            chkMinimizeOnStart.IsChecked = Globals.ArquivoConfig.MinimizeOnStart;
            chkShowSystemTrayIcon.IsChecked = Globals.ArquivoConfig.ShowSystemTrayIcon;
            chkConfirmOnExit.IsChecked = Globals.ArquivoConfig.ConfirmOnExit;
            chkSetMaxMemorySQL.IsChecked = Globals.ArquivoConfig.SetMaxMemorySQL;
        }

        private void btnSalvar_Click(object sender, RoutedEventArgs e)
        {
            // IsChecked is a bool?, so comparing with true turns an indeterminate (null) box into
            // false.
            Globals.ArquivoConfig.MinimizeOnStart = chkMinimizeOnStart.IsChecked == true;
            Globals.ArquivoConfig.ShowSystemTrayIcon = chkShowSystemTrayIcon.IsChecked == true;
            Globals.ArquivoConfig.ConfirmOnExit = chkConfirmOnExit.IsChecked == true;
            Globals.ArquivoConfig.SetMaxMemorySQL = chkSetMaxMemorySQL.IsChecked == true;

            // On failure the window stays open, and the edited flags are already in the shared
            // config object, so pressing save again retries with them.
            if (Globals.TrySaveData())
                Close();
            else
                MessageBox.Show("Ocorreu um erro ao tentar salvar as configurações.", "Opções", MessageBoxButton.OK, MessageBoxImage.Warning);
        }
    }
}
