/*
 * Edits the integration parameters kept in the parameter table and starts a background download of
 * table data. The constructor reads the table once, and CapturaParametros copies the column values
 * into the input boxes. CboTipo switches between a test profile with fixed credentials and a
 * production profile. On OK, ValidarDados must return an empty string before the form updates the
 * existing rows or inserts a new one and then closes. The receive button runs a chain of
 * clsRetornoCargaTabelas steps on a worker thread and reports the result back through the
 * Dispatcher.
 */
using System;
using System.Linq;
using System.Xml;
using System.Data;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using Draberix.Framework.Data;
using Draberix.ElsaVo.Business;
using System.Threading;
using Draberix.Framework.Core;



namespace Prilalin.IntegracaoXml.Visual
{
    /// <summary>
    /// Interaction logic for FrmConfig.xaml
    /// </summary>
    public partial class FrmConfig : Window
    {
        /// <summary>
        /// Shared by the constructor, btnOk_Click and the worker thread started in
        /// btnReceberCarga_Click.
        /// </summary>
        DatabaseConnection dbServer;
        /// <summary>
        /// btnOk_Click writes this value as id_empresa; if it is never assigned, 0 is stored.
        /// </summary>
        public int IdEmpresa { get; set; }
        /// <summary>
        /// CapturaParametros compares the stored URL with these two strings to choose CboTipo, and
        /// CboTipo_SelectionChanged writes them into txtUrl.
        /// </summary>
        string urlProducao = "https://www.recarga.example:4443/integracao_xml.php";
        string urlTeste = "https://www.recarga.example/teste/integracao_xml.php";
        string sqlSelectParam = "select * from param_elsavo";
        DataSet ds;
        public FrmConfig(DatabaseConnection db)
        {
            InitializeComponent();
            this.CboTipo.Focus();
            dbServer = db;
            ds = db.GetDataSet(sqlSelectParam);
            CapturaParametros(ds);
        }

        /// <summary>
        /// Only the first table of ds is checked. With rows, each box takes its column value when
        /// AsString of it is non-empty and the empty string otherwise, and the version falls back
        /// to "3.90". CboTipo becomes 0 for the test URL, 1 for the production URL, and stays as it
        /// is for any other URL.
        /// </summary>
        void CapturaParametros(DataSet ds)
        {
            if (ds.Tables[0].Rows.Count > 0)
            {
             
                this.txtLojaPrim.Text = (ds.GetCell<string>("loja_primaria").AsString() != "") ? ds.GetCell<string>("loja_primaria") : "";
                this.txtNomePrim.Text = (ds.GetCell<string>("nome_primario").AsString() != "") ? ds.GetCell<string>("nome_primario") : "";
                this.pwdSenha.Password = (ds.GetCell<string>("senha_primaria").AsString() != "") ? ds.GetCell<string>("senha_primaria") : "";
                this.txtUrl.Text = (ds.GetCell<string>("url").AsString() != "") ? ds.GetCell<string>("url") : "";
                this.txtVersao.Text = (ds.GetCell<string>("versao").AsString() != "") ? ds.GetCell<string>("versao") : "3.90";
                
                if (this.txtUrl.Text == urlTeste)
                {                
                    this.CboTipo.SelectedIndex = 0;
                }
                else if (this.txtUrl.Text == urlProducao)
                {
                    this.CboTipo.SelectedIndex = 1;
                }
            }
            else
            {
                this.txtVersao.Text = "3.90";
            }

        }

        /// <summary>
        /// Fields are checked in a fixed order and only the first empty one is reported: an empty
        /// URL and an empty name give just "Url não informada". An empty result means every field
        /// is filled; whitespace counts as filled.
        /// </summary>
        string ValidarDados()
        {
            string retorno = "";
            if (this.txtUrl.Text != "")
            {
                if (this.txtNomePrim.Text != "")
                {
                    if (this.txtLojaPrim.Text != "")
                    {
                        if (this.pwdSenha.Password != "")
                        {
                            if (this.txtVersao.Text != "")
                            {

                            }
                            else
                            {
                                retorno = "Versão não informada";
                            }
                        }
                        else
                        {
                            retorno = "Senha não informada";
                        }
                    }
                    else
                    {

                        retorno = "Loja não informada";
                    }
                }
                else
                {

                    retorno = "Nome não informado";
                }               
            }
            else
            {
                retorno = "Url não informada";
            }

            return retorno;
        }


        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {

            this.Close();
        }

        /// <summary>
        /// Nothing is saved unless ValidarDados returns an empty string. In that case the window
        /// stays open. The table is queried again so that the choice between update and insert
        /// follows the current row count.
        /// </summary>
        private void btnOk_Click(object sender, RoutedEventArgs e)
        {
            string sql = "";
            try
            {
                string validar = ValidarDados();

                if (validar == "")
                {
                    ds = dbServer.GetDataSet(sqlSelectParam);
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        // With no WHERE clause, every existing row receives these values, plus the
                        // server time as datahora_alteracao.
                        sql = "update param_elsavo set id_empresa = " + IdEmpresa.ToString() + ", url = " + this.txtUrl.Text.ToQuoted() + ", nome_primario = " + this.txtNomePrim.Text.ToQuoted() + ", loja_primaria = " +
                            ""+this.txtLojaPrim.Text.ToQuoted()+", senha_primaria = "+this.pwdSenha.Password.ToQuoted()+", versao = "+this.txtVersao.Text.ToQuoted()+", datahora_alteracao = "+dbServer.GetDateTimeServer().ToString().ToQuoted()+"";
                    }
                    else
                    {
                        // The values are positional, so they must follow the table's column order.
                        // The server time is requested twice and fills the last two columns.
                        sql = "insert into param_elsavo values("+IdEmpresa.ToString()+", "+this.txtUrl.Text.ToQuoted()+", "+this.txtNomePrim.Text.ToQuoted()+", "+
                            ""+this.txtLojaPrim.Text.ToQuoted()+", "+this.pwdSenha.Password.ToQuoted()+", "+this.txtVersao.Text.ToQuoted()+", "+dbServer.GetDateTimeServer().ToString().ToQuoted()+", "+
                            ""+dbServer.GetDateTimeServer().ToString().ToQuoted() + ")";
                    }

                    // The window closes only after ExecuteNonQuery returns; a failure is rethrown
                    // with the window still open.
                    dbServer.ExecuteNonQuery(sql);
                    this.Close();
                }
                else
                {
                   
                }
            }
            catch (Exception ex)
            {

                throw ex;
            }
        }

        /// <summary>
        /// Index 0 locks the credential and URL boxes and fills them with the fixed test values.
        /// Any other index unlocks them but replaces only the URL, so the earlier credentials
        /// remain until edited.
        /// </summary>
        private void CboTipo_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (this.CboTipo.SelectedIndex == 0)
            {
                this.txtUrl.IsEnabled = false;
                this.txtLojaPrim.IsEnabled = false;
                this.txtNomePrim.IsEnabled = false;
                this.pwdSenha.IsEnabled = false;
                this.txtLojaPrim.Text ="teste";
                this.txtNomePrim.Text = "teste";            
                this.pwdSenha.Password = "teste";
                this.txtUrl.Text = urlTeste;

            }

            else
            {
                this.txtUrl.IsEnabled = true;
                this.txtLojaPrim.IsEnabled = true;
                this.txtNomePrim.IsEnabled = true;
                this.pwdSenha.IsEnabled = true;
                this.txtUrl.Text = urlProducao;
  
            }
        }

        /// <summary>
        /// F3 and F4 reuse the button handlers, passing KeyEventArgs as their RoutedEventArgs
        /// because it derives from it.
        /// </summary>
        private void Window_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.F3)
            {
                btnOk_Click(sender, e);
            }
            else if (e.Key == Key.F4)
            {
                btnCancel_Click(sender, e);
            }
        }

        /// <summary>
        /// The steps run in this order: receive, fill objects, operators, products, states. Each
        /// runs only if the previous one returned true, so retorno holds the result of the last
        /// step tried.
        /// </summary>
        private void btnReceberCarga_Click(object sender, RoutedEventArgs e)
        {
           
            Thread t1 = new Thread(() =>
            {
                string msg = "";

                string retRecebe = "";
                string retPreenche = "";
                string retOper = "";
                string retProd = "";
                string retUf = "";

                bool retorno = false;
                clsRetornoCargaTabelas cargaTa = new clsRetornoCargaTabelas(dbServer, out msg);
                // Input is blocked here and unblocked at the end of the thread body, bracketing
                // the whole chain.
                clsRetornoCargaTabelas.blockInput(true);
                XmlDocument retXml = new XmlDocument();
                retorno = cargaTa.recebeXml_TransacaoCargadeTabelas(out retXml, out retRecebe);
                if (retorno == true)
                {
                    retorno = cargaTa.preencheObjetosCargaDeTabelas(retXml, out retRecebe);
                    if (retorno == true)
                    {
                        retorno = cargaTa.persisteOperadoras(out retOper);
                        if (retorno == true)
                        {
                            retorno = cargaTa.persisteProdutos(out retProd);
                            if (retorno == true)
                                retorno = cargaTa.persisteEstadosAtuantes(out retUf);
                        }
                    }
                }
                msg = retRecebe + Environment.NewLine + retOper + Environment.NewLine + retProd + Environment.NewLine + retUf + Environment.NewLine + retPreenche;
                // WPF controls may only be touched on their own thread, so the result goes through
                // the Dispatcher. Invoke waits for it before input is unblocked.
                this.Dispatcher.Invoke(new Action(() => {
                    if (retorno == true)
                        txtReceberCarga.Text = "Recebimento de carga de tabelas efetuado com sucesso.";
                    else
                        txtReceberCarga.Text = msg;
                    pgbReceberCarga.IsIndeterminate = false;
                    pgbReceberCarga.Value = 100;
                }));
                clsRetornoCargaTabelas.blockInput(false);
            });
            t1.Start();

        }

        /// <summary>
        /// Preview events arrive before the button raises Click, so the waiting text and the
        /// indeterminate bar appear before the thread starts.
        /// </summary>
        private void btnReceberCarga_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            txtReceberCarga.Text = "Recebendo carga de tabelas. Por favor aguarde...";
            pgbReceberCarga.IsIndeterminate = true;
        }

        


    }
}
