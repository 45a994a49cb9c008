/*
 * WPF control that shows the carga_pdv table in a grid and reloads it when the control loads and
 * when the start button is clicked. The host must supply DbCon, either directly or through
 * SetDbConn, before loading. Each refresh builds a new connection from DbCon's settings, reads
 * every row, and maps the rows to ListaConsumoCarga. It then binds them back to the grid as a
 * DataTable view. Failures are only logged.
 */
using Draberix.Framework.Data;
using Draberix.Framework.Handling;
using Draberix.Framework.Windows;
using Draberix.Framework.Windows.Handling;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;

namespace Draberix.Solus.SRV.Host
{
    /// <summary>
    /// Lógica interna para UcSynozaConsumoCarga.xaml
    /// </summary>
    public partial class UcSynozaConsumoCarga : UserControl
    {
        public Window Owner { get; set; }
        public DatabaseConnection DbCon { get; set; }
        /// <summary>
        /// Holds the last mapped rows. It is replaced only by a refresh that finds rows; otherwise
        /// it keeps the previous list.
        /// </summary>
        private List<ListaConsumoCarga> ListaConsumo = new List<ListaConsumoCarga>();
        public UcSynozaConsumoCarga()
        {
            InitializeComponent();
           

        }
        

        public void SetDbConn(DatabaseConnection db)
        {
            DbCon = db;
        }

        public void DataGridConsumoCarga()
        {
            try
            {
                // Cleared first, so a failed or empty read leaves no stale rows on screen.
                dtGrdConsumoCarga.ItemsSource = null;
                DatabaseConnection dbCon = GetConexao();
                DataTable dt = new DataTable();
                string sqlGetCarga = "Select * from carga_pdv";
                dt = dbCon.GetDataTable(sqlGetCarga);
                if (!dt.IsNull())
                {
                    
                        if (dt.Rows.Count > 0)
                        {
                            // The rows pass through the ListaConsumoCarga list and back to a
                            // DataTable, whose DefaultView is what the grid binds to.
                            ListaConsumo = dt.ToList<ListaConsumoCarga>();
                                     
                            DataTable dt1 = ListaConsumo.ToDataTable<ListaConsumoCarga>();
                            dtGrdConsumoCarga.ItemsSource = dt1.DefaultView;
                        }

                }


            }
            catch (Exception ex)
            {
                // The error is written to the log only; no message is shown to the user.
                Global.GravaLogInfo(" Erro ao consultar tabela de cargas exceção : " + ex.Message);
            }

        }

        public DatabaseConnection GetConexao()
        {
            // Copies DbCon's provider, server, database, user, password and port into a new
            // connection instead of reusing DbCon; DbCon must not be null.
            DatabaseConnection dbConex = new DatabaseConnection(DbCon.Provider.ToString(),
                                DbCon.ServerName, DbCon.DatabaseName, DbCon.UserName,
                                DbCon.UserPassword, DbCon.ServerPort);
            return dbConex;
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            DataGridConsumoCarga();
        }

        private void btnIniciarProcesso_Click(object sender, RoutedEventArgs e)
        {
            DataGridConsumoCarga();
        }
    }
}
