/*
 * WPF control that edits the cloud integration flag and the supervisor API address and writes both
 * to param_cloud. The host fills the fields through defineEnderecoApiSupervisor and
 * defineEstadoCheckboxUsaIntegracao, and must set DbCon before saving. Saving counts the
 * param_cloud rows, builds an UPDATE text only when at least one row exists, and passes both
 * values as parameters. Any exception goes to Global.TratarErroW.
 */
using System;
using System.Data.SqlClient;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Draberix.Framework.Windows;
using Draberix.Solus.GB;
using Draberix.Solus.Windows;
using Draberix.Framework.Core;
using Draberix.Solus.SRV.Host;
using Draberix.Framework.Data;

namespace Draberix.Solus.SRV.Host
{
    /// <summary>
    /// Lógica interna para UcConfigurarApiSupervisor.xaml
    /// </summary>
    public partial class UcConfigurarApiSupervisor : UserControl
    {
        /// <summary>
        /// Used for both the row count and the update; if it is null, Salvar throws and ends in the
        /// error handler.
        /// </summary>
        public DatabaseConnection DbCon { get; set; }
        public UcConfigurarApiSupervisor()
        {
            InitializeComponent();

        }

        private void btnSalvarApi_Click(object sender, RoutedEventArgs e)
        {
            Salvar();
        }

        private void Salvar()
        {
            try
            {
                var cmd = new DatabaseCommand(DbCon);
                bool execSql = false;
                int rowAffected = 0;

                string sSql = "select * from param_cloud";
                int rows = 0;

                var ds = DbCon.GetDataSet(sSql);
                // Only the row count is used from this read; it decides whether the UPDATE text is
                // built.
                rows = ds.Tables[0].Rows.Count;

                sSql = "";
                // IsChecked is a nullable bool and is passed to the parameter unchanged.
                bool? vUsaIntegracao = chkUsaIntegracao.IsChecked;

                // The screen shows the address without the processing route, which the
                // service posts to, so the route is put back before saving.
                string vEndApiSup = txtEndApiSup.Text + "/api/processamentodados/processar";

                if (rows > 0)
                {
                    // There is no WHERE clause, so every param_cloud row gets the same flag and address.
                    sSql = $@"update param_cloud set  usa_integracao_cloud = @usa_integracao, url_api_supervisor = @url_api_supervisor ";
                }


                cmd.CommandText = sSql;

                // These names match the placeholders in the UPDATE text.
                cmd.Parameters["@usa_integracao"] = vUsaIntegracao;
                cmd.Parameters["@url_api_supervisor"] = vEndApiSup;

                rowAffected = cmd.ExecuteNonQuery();
                // Success means at least one row changed; zero rows shows the error message.
                execSql = (rowAffected > 0);
                if (execSql)
                {
                    MessageBox.Show("Salvo com sucesso!", "Atenção", MessageBoxButton.OK, MessageBoxImage.Information);


                    if (rows < 1) defineEnderecoApiSupervisor(vEndApiSup);
                }
                else
                {
                    MessageBox.Show("Erro ao salvar os dados de integração!", "Atenção", MessageBoxButton.OK, MessageBoxImage.Information);
                    execSql = false;
                }



            }
            catch (Exception ex)
            {
                Global.TratarErroW(ex);
            }
        }

        public void defineEnderecoApiSupervisor(string enderecoApiSupervisor)
        {
            // The whole address is lowercased before the route is removed, so the route is found
            // whatever its case, and every occurrence is removed. Example:
            // 'Srv/API/ProcessamentoDados/Processar' becomes 'srv'.
            txtEndApiSup.Text = enderecoApiSupervisor.ToLower().Replace("/api/processamentodados/processar", "");
        }

        public void defineEstadoCheckboxUsaIntegracao(bool usaIntegracao)
        {
            // Salvar reads this checkbox as the usa_integracao_cloud value.
            chkUsaIntegracao.IsChecked = usaIntegracao;
        }
    }
}
