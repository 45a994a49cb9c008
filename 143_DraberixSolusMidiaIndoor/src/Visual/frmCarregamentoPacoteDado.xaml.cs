/*
 * Shows a window that imports a data package from a path and closes itself once the importer
 * reports it is finished. On load, a background thread checks the importer's finished flag every
 * half second, then closes the window through the dispatcher. The closing handler cancels any
 * close not made through Fechar.
 */
using System;
using System.ComponentModel;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Draberix.Functions;

namespace Draberix.Solus.MidiaIndoor.Visual
{
    /// <summary>
    /// Interaction logic for frmCarregamentoPacoteDado.xaml
    /// </summary>
    public partial class frmCarregamentoPacoteDado : Window
    {
        private string _pathImport      = string.Empty;
        private bool _deleteOldData     = false;

        /// <summary>
        /// Set only by Fechar; while it is false, Window_Closing cancels every close, so the user
        /// cannot close the window during the import.
        /// </summary>
        private bool close = false;

        public frmCarregamentoPacoteDado(string pathImport, bool deleteOldData)
        {
            this._pathImport = pathImport;
            this._deleteOldData = deleteOldData;

            this.InitializeComponent();
            this.Loaded += frmCarregamentoPacoteDado_Loaded;
        }


        private void Fechar()
        {
            this.close = true;
            this.Close();
        }


        private void frmCarregamentoPacoteDado_Loaded(object sender, RoutedEventArgs e)
        {
            PacoteDadoDBSOLUS pct  = new PacoteDadoDBSOLUS(Global.db);

            Action ac = new Action(() =>
            {
                while (!pct.finishedProcess)
                {
                    Thread.Sleep(500);
                }
                this.Dispatcher.Invoke(new Action(() =>
                {
                    this.Fechar();
                }));
            });

            // The window closes only after pct.finishedProcess becomes true; Close must run on the
            // window's UI thread, hence Dispatcher.Invoke.
            Thread g = new Thread(()=> ac());
            try
            {
                g.Start();
                // An exception here is shown in a message box; the window stays open unless the
                // finished flag is set.
                pct.CarregarPacoteXml(this._pathImport, this._deleteOldData, false, this.pgb1);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Atenção", MessageBoxButton.OK, MessageBoxImage.Asterisk);
            }
        }

        private void pgb1_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            // Shows the bar's value followed by a percent sign; for example, a value of 40 shows
            // as "40 %".
            this.lblEtapa.Content = this.pgb1.Value.ToString() + " %";
        }

        private void Window_Closing(object sender, CancelEventArgs e)
        {
            e.Cancel = !this.close;
        }
    }
}
