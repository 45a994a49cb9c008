/*
 * Shows a log of a database connectivity test for the settings in a DbConfigFile. The constructor
 * lists the header lines, and the test runs once the window has rendered. The outcome lines are
 * then appended to the same list, which is bound to lstTestes again. TestarConexao is public, so
 * callers can also run the check without showing the window.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using Draberix.Framework.Data;
using Draberix.Solus.GB;

namespace Draberix.Solus.Windows
{
    /// <summary>
    /// Interaction logic for FrmConfigDbTeste.xaml
    /// </summary>
    public partial class FrmConfigDbTeste : Window
    {
        /// <summary>
        /// Supplies provider, server, database, user and password to the connection attempt; the
        /// password is used exactly as given.
        /// </summary>
        private DbConfigFile dbFile;
        /// <summary>
        /// Set by the ContentRendered handler and read by the caller after ShowDialog returns; it
        /// stays false until the test has run.
        /// </summary>
        public bool IsConnected { get; set; }

        /// <summary>
        /// Backing list of log lines; a plain List raises no change notifications, so each update
        /// binds a fresh copy to lstTestes.
        /// </summary>
        private List<TextoTesteConfigDb> source = null;

        public FrmConfigDbTeste(DbConfigFile file)
        {
            this.dbFile = file;
            InitializeComponent();

            lstTestes.Items.Clear();

            source = new List<TextoTesteConfigDb>();

            // Running the test on ContentRendered lets the window paint the starting lines before
            // the connection attempt blocks the UI thread.
            this.ContentRendered += new EventHandler(FrmConfigDbTeste_ContentRendered); 
            this.Closing += new System.ComponentModel.CancelEventHandler(FrmConfigDbTeste_Closing);

            TextoTesteConfigDb textoReg = new TextoTesteConfigDb() { Texto = "Driver " + dbFile.DbProvider };
            TextoTesteConfigDb textoLine = new TextoTesteConfigDb() { Texto = "" };
            TextoTesteConfigDb textoStart = new TextoTesteConfigDb() { Texto = "Executando testes de conectividade..." };
            TextoTesteConfigDb textoStart2 = new TextoTesteConfigDb() { Texto = "" };
            TextoTesteConfigDb textoRes = new TextoTesteConfigDb() { Texto = "Tentativa de conexão" };

            source.Add(textoReg);
            source.Add(textoLine);
            source.Add(textoStart);
            source.Add(textoStart2);
            source.Add(textoRes);

            // A copy is bound here and again after the test; reassigning ItemsSource is what makes
            // the list show the new lines.
            lstTestes.ItemsSource = source.ToList();
        }

        private void FrmConfigDbTeste_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            
        }

        private void FrmConfigDbTeste_ContentRendered(object sender, EventArgs e)
        {
            try
            {
                string msgErro = "";

                // msgErro stays empty on success; on failure it holds the exception message, which
                // becomes the only result line before the summary.
                IsConnected = TestarConexao(out msgErro);

                string finaltxt = "";

                if (IsConnected)
                {
                    TextoTesteConfigDb retRes = new TextoTesteConfigDb() 
                    { 
                        Texto = "Conexão estabelecida" 
                    };

                    TextoTesteConfigDb discRes = new TextoTesteConfigDb() 
                    { 
                        Texto = "Desconectando do servidor" 
                    };

                    source.Add(retRes);
                    source.Add(discRes);

                    finaltxt = "TESTES CONCLUÍDOS COM ÊXITO!";    
                }
                else 
                {
                    TextoTesteConfigDb falRes = new TextoTesteConfigDb()
                    {
                        Texto = msgErro
                    };

                    source.Add(falRes);

                    finaltxt = "FALHA NOS TESTES!";                    
                }

                TextoTesteConfigDb linha = new TextoTesteConfigDb() { Texto = "" };
                TextoTesteConfigDb final = new TextoTesteConfigDb() { Texto = finaltxt };

                source.Add(linha);
                source.Add(final);

                lstTestes.ItemsSource = source.ToList();
                // Scrolls to the summary line so the result is visible even when the log is longer
                // than the list.
                lstTestes.ScrollIntoView(final);
            }
            catch
            { }          
        }

        private void btnOk_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Builds a DatabaseConnection from the settings and returns true if it already reports
        /// connected. Otherwise it opens the connection and checks again. Any exception from
        /// construction or Open yields false, with its message in msgError.
        /// </summary>
        public bool TestarConexao(out string msgError)
        {
            bool ret = false;
            msgError = "";

            try
            {
                DatabaseConnection conn = new DatabaseConnection(
                    this.dbFile.DbProvider,
                    this.dbFile.DbServerName,
                    this.dbFile.DbName,
                    this.dbFile.DbUserName,
                    this.dbFile.DbPassword);

                ret = conn.IsConnected();

                if (!ret)
                {
                    conn.Open();
                    ret = conn.IsConnected();
                }
            }
            catch (Exception ex)
            {
                msgError = ex.Message;
            }

            return ret;
        }
    }

    class TextoTesteConfigDb
    {
        public string Texto { get; set; }
    }
}
