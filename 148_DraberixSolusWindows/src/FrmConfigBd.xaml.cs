/*
 * Hosts the UcConfigDb control as a dialog. Once the window has loaded, it hands the control its
 * owner window and exception handler and pre-fills default connection values. The buttons and the
 * F2, F3 and F4 keys map to save, save-and-close and close. Save-and-close shuts the window only
 * when the control's Salvar reports success.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Draberix.Framework.Data;
using Draberix.Framework.Windows.Handling;
using Draberix.Solus.GB;

namespace Draberix.Solus.Windows
{
    /// <summary>
    /// Interaction logic for FrmConfigBd.xaml
    /// </summary>
    public partial class FrmConfigBd : Window
    {
        /// <summary>
        /// Passed on to the control in the Loaded handler, because the control's catch blocks call
        /// WinHandler.Handle and need it set.
        /// </summary>
        private WindowExceptionHandler _handler;

        public FrmConfigBd(WindowExceptionHandler handler)
        {
            _handler = handler;
            InitializeComponent();

            this.Loaded += new RoutedEventHandler(FrmConfigBd_Loaded);
        }

        private void FrmConfigBd_Loaded(object sender, RoutedEventArgs e)
        {
            // Copied at load time, after the creator has had the chance to set Owner; the control
            // makes it the owner of its connection-test dialog.
            ucConfigDb.Owner = this.Owner;
            ucConfigDb.SetHandler(_handler);

            ucConfigDb.DefaultDbName = "supervisor_pdv";
            ucConfigDb.DefaultDbType = "sqlserver";
            ucConfigDb.DefaultDbUser = "DRABERIX";
            ucConfigDb.DefaultDbPath = @"(LOCAL)\SQLEXPRESS";

            ucConfigDb.cmbProvedores.Focus();
        }

        /// <summary>
        /// Closes only when Salvar returns true, so a failed validation or write leaves the window
        /// open with the entered values.
        /// </summary>
        private void SalvarFechar()
        {
            if (ucConfigDb.Salvar())
            {
                this.Close();
            }
        }

        private void btnConfirmar_Click(object sender, RoutedEventArgs e)
        {
            SalvarFechar();
        }

        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        private void btnSalvar_Click(object sender, RoutedEventArgs e)
        {
            ucConfigDb.Salvar();
        }

        private void Window_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.F2)
            {
                ucConfigDb.Salvar();
            }
            else if (e.Key == Key.F3)
            {
                SalvarFechar();
            }
            else if (e.Key == Key.F4)
            {
                this.Close();
            }
        }
    }
}
