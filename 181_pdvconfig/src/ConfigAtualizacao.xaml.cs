/*
 * Update-settings panel whose only behaviour is a button that opens a folder browser; any
 * exception raised while creating or showing the dialog goes to the shared handler in Globals.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace pdvconfig
{
    /// <summary>
    /// Interaction logic for ConfigAtualizacao.xaml
    /// </summary>
    public partial class ConfigAtualizacao : UserControl
    {
        public ConfigAtualizacao()
        {
            InitializeComponent();
        }


        private void Button_Click(object sender, RoutedEventArgs e)
        {
            try
            {

                System.Windows.Forms.FolderBrowserDialog dialog =
                    new System.Windows.Forms.FolderBrowserDialog();
                
                // ShowDialog blocks until the user picks a folder or cancels, and the outcome is
                // held in result.
                System.Windows.Forms.DialogResult result = dialog.ShowDialog();
            }
            catch (Exception ex)
            {
                Globals.Handle(ex);
            }
        }

    }

}
