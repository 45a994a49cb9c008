/*
 * Panel for the SQL Server connection settings. Database name, host, user and password are exposed
 * as properties over the text boxes. The test button validates every field before trying to open a
 * connection. Validation shows one message box for each empty field, and the connection attempt
 * reports open or not open, with any exception going to Globals.Handle.
 */
using System;
using System.Windows.Controls;
using System.Windows;
using Draberix.Framework.Data;
using System.Data;

namespace pdvconfig
{
    /// <summary>
    /// Lógica interna para ConfigBancoServidor.xaml
    /// </summary>
    public partial class ConfigBancoServidor : UserControl
    {
        public string NomeBanco
        {
            get { return txtNomeServidor.Text; }
            set { txtNomeServidor.Text = value; }
        }


        public string Host
        {
            get { return txtNomeHostServer.Text; }
            set { txtNomeHostServer.Text = value; }
        }



        public string Usuario
        {
            get { return txtUserServer.Text; }
            set { txtUserServer.Text = value; }
        }


        /// <summary>
        /// Backed by a PasswordBox, so the value comes from its Password property instead of Text.
        /// </summary>
        public string Senha
        {
            get { return txtSenhaServer.Password; }
            set { txtSenhaServer.Password = value; }
        }

        public ConfigBancoServidor()
        {
            InitializeComponent();
        }
        private bool ValidarEntrada()
        {
            // Uses &= rather than && so every field is checked; with Host and Senha both empty,
            // two message boxes appear and the result is false.
            bool valida = true;
            valida &= ValidarCampo(NomeBanco, "nome do banco de dados.");
            valida &= ValidarCampo(Host, "nome do Host.");
            valida &= ValidarCampo(Usuario, "nome do Usuário.");
            valida &= ValidarCampo(Senha, "Senha.");
            return valida;
        }
        private static bool ValidarCampo(string text, string campo)
        {
            // Only null or empty counts as missing, so a value made of spaces passes.
            if (string.IsNullOrEmpty(text))
            {
                MessageBox.Show($"Preencha o campo {campo}",
                                "Atenção!", MessageBoxButton.OK, MessageBoxImage.Hand);
                return false;
            }
            return true;
        }

        private void TestarConexao()
        {
            try
            {
                // Provider name, host, database, user and password with no port argument, unlike
                // the local Firebird test, which passes 3050.
                var connection = new DatabaseConnection("SqlServer", Host, NomeBanco, Usuario, Senha);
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

        private void btnServer_Click(object sender, RoutedEventArgs e)
        {

            if (ValidarEntrada())
            {
                TestarConexao();
            }
        }
    }
}
