/*
 * Panel for the local Firebird database file. The user browses for an .fdb file, and the path is
 * kept in the text box exposed as LocalBanco. A test button checks that the file exists before
 * opening a connection to it, and connection errors are passed to Globals.Handle instead of being
 * thrown. A helper can also copy a DBPDV.FDB file found in the working directory to that path.
 */
using System;
using System.Windows.Controls;
using System.Windows;
using System.Data;
using Draberix.Framework.Data;
using System.IO;
using Microsoft.Win32;
using Draberix.Framework.IO;

namespace pdvconfig
{
    /// <summary>
    /// Lógica interna para ConfigBancoLocal.xaml
    /// </summary>
    public partial class ConfigBancoLocal : UserControl
    {
        /// <summary>
        /// Reads and writes the text box directly, so the typed or chosen path is the value used
        /// both for the connection test and as the copy target.
        /// </summary>
        public string LocalBanco
        {
            get { return txtNomeBancoLocal.Text; }
            set { txtNomeBancoLocal.Text = value; }
        }

        public ConfigBancoLocal()
        {
            InitializeComponent();
        }

        private void TestarConexao()
        {
            try
            {
                // Firebird on localhost, port 3050, with an empty user and password; the database
                // is the file path held in LocalBanco.
                var connection = new DatabaseConnection("Firebird", "localhost", LocalBanco, "", "", "3050");
                connection.DbConnection.Open();

                if (connection.DbConnection.State == ConnectionState.Open)
                {
                    MessageBox.Show("Conexão ao banco realizada com sucesso.",
                        "Atenção!", MessageBoxButton.OK, MessageBoxImage.Asterisk);
                }
                else
                {
                    MessageBox.Show("Não foi possível conectar-se com o banco.",
                        "Atenção!", MessageBoxButton.OK, MessageBoxImage.Hand);
                }
            }
            catch (Exception ex)
            {
                Globals.Handle(ex);
            }
        }


        private void btnLocalArquivo_Click(object sender, RoutedEventArgs e)
        {
            OpenFileDialog dlg = new OpenFileDialog
            {
                DefaultExt = ".fdb",
                Filter = "Text documents (.fdb)|*.fdb"
            };

            // ShowDialog returns a nullable bool, and only true (the user pressed Open) updates
            // the path, so cancelling keeps the previous text.
            bool? result = dlg.ShowDialog();

            if (result == true)
            {
                txtNomeBancoLocal.Text = dlg.FileName;
            }
        }

        private void btnLocal_Click(object sender, RoutedEventArgs e)
        {
            if (File.Exists(txtNomeBancoLocal.Text))
            {
                TestarConexao();
            }
            else
            {
                MessageBox.Show("Não foi possível encontrar o arquivo do banco de dados.",
                    "Atenção!", MessageBoxButton.OK, MessageBoxImage.Hand);
            }
        }

        private bool CopiarBancoNovo()
        {
            // The source is DBPDV.FDB in the process's current directory, which can differ from
            // the executable's folder.
            string cameinhoBaseNovo = Directory.GetCurrentDirectory() + "\\DBPDV.FDB";
            if (File.Exists(cameinhoBaseNovo))
            {
                // The method returns true whether or not the source file exists.
                FileHelper.TryCopy(cameinhoBaseNovo, LocalBanco);
            }
            return true;
        }
    }
}
