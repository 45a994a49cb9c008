/*
 * WPF user control that edits the integration settings kept in the param_integrador and
 * param_synoza tables, and the two database connections they refer to: the main database held by
 * DbCon and UcConfigDbCloud, and the external Solus database held by UcConfigDbSolus.
 * CarregarDados reads param_integrador and param_cloud into the properties and child controls.
 * Salvar saves the cloud connection, points DbCon at it, writes param_integrador, prepares the
 * integration database and seeds param_synoza through SalvarConfig. Two script runners update a
 * database from XML files in the working directory, each keeping the last applied script number in
 * a table of that database. The restore buttons write an embedded backup to a temporary file, stop
 * if the target database name already exists, restore it and delete the file.
 */
using System;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Data;
using System.IO;
using System.Threading;


using Draberix.Framework.Data;
using PDV.BL;
using System.Runtime.InteropServices.ComTypes;
using Concentrador.BL;
using Draberix.Solus.SRV.Host.Properties;

namespace Draberix.Solus.SRV.Host
{
    /// <summary>
    /// Interaction logic for UcIntegracaoConfig.xaml
    /// </summary>
    public partial class UcIntegracaoConfig : UserControl
    {
        /// <summary>
        /// Window handed to the Solus connection control during the first Loaded event, so it has
        /// to be set before the control loads.
        /// </summary>
        public Window Owner { get; set; }
        /// <summary>
        /// Connection to the main database holding param_integrador, param_synoza and param_cloud.
        /// CarregarDados does nothing while it is null. Salvar replaces it with a connection built
        /// from the cloud control's settings once that connection tests successfully.
        /// </summary>
        public DatabaseConnection DbCon { get; set; }

        /// <summary>
        /// Child control for the external Solus database, whose values CarregarDados fills from
        /// param_integrador.
        /// </summary>
        public Draberix.Solus.Windows.UcConfigDb ConfigSolus
        {
            get { return UcConfigDbSolus; }
        }
        /// <summary>
        /// Child control for the main database connection; Salvar builds the new DbCon from its
        /// settings.
        /// </summary>
        public Draberix.Solus.Windows.UcConfigDb ConfigCloud
        {
            get { return UcConfigDbCloud; }
        }
        public UcConfigurarApiSupervisor ApiSupervisor
        {
            get { return ucConfigurarApiSupervisor; }
        }


        /// <summary>
        /// These values are filled from param_integrador by CarregarDados. Salvar declares locals
        /// with the same names, so saving never updates these properties. CodIntegrador and
        /// PortaBanco are not written back: the saved row always gets cod_integrador "1" and
        /// porta_bd_externo 0.
        /// </summary>
        public int IdEmpresa { get; set; }
        public string CodIntegrador { get; set; }
        public int TempoEsperaProcesso { get; set; }
        public int TempoMaxProcesso { get; set; }

        public string Driver { get; set; }
        public string NomeServidor { get; set; }
        public string NomeBanco { get; set; }
        public string UsuarioBanco { get; set; }
        public int PortaBanco { get; set; }
        public bool Ativo { get; set; }

        public string UrlServico { get; set; }
        public string TipoServico { get; set; }


        /// <summary>
        /// Loaded value of processo_automatico. It is copied into the check box, and the check box
        /// is what both save methods read.
        /// </summary>
        public bool ProcessoAutomatico { get; set; }


        /// <summary>
        /// Called with true after param_integrador is written. Salvar calls it without a null
        /// check, so if it is unassigned the save fails through Salvar's exception handler.
        /// </summary>
        public Action<bool> CarregarArquivoConfigDb { get; set; }
        /// <summary>
        /// Called with true by the save button after a successful save, outside any try block, so
        /// the host must assign it.
        /// </summary>
        public Action<bool> CarregarDadosDb { get; set; }



        /// <summary>
        /// Guards the one-time setup in the Loaded handler, since WPF can raise Loaded more than
        /// once for the same control.
        /// </summary>
        bool passouLoad = false;
        /// <summary>
        /// Service address saved both as url_srv_integrador and as url_srv_synoza. This default
        /// stays until CarregarDados replaces it with the stored url_srv_integrador.
        /// </summary>
        string FonteServico = "net.tcp://localhost:8986";
        /// <summary>
        /// Text form of the maximum process time, saved as tempo_maximo_processo in
        /// param_integrador. No screen field edits it; only CarregarDados changes it.
        /// </summary>
        string Timeout = "3600";


        public UcIntegracaoConfig()
        {
            InitializeComponent();

            // Defaults shown before any data is loaded. CarregarDados overwrites the cycle time
            // and the service type when a param_integrador row exists.
            txtTempoCiclo.Text = "180";
            TipoServico = "DbSolusAntigo";

            // The Solus control is set not to use a file, because its values come from
            // param_integrador. The cloud control is set to use one, and the result of its own
            // Salvar call gates the rest of the save here.
            UcConfigDbSolus.UsaArquivo = false;
            UcConfigDbCloud.UsaArquivo = true;

            // With these handlers attached, F2 on the control runs the same save as the button,
            // but without the reload and the success message.
            this.Loaded += new RoutedEventHandler(UcServicoSrv_Loaded);
            this.KeyDown += new KeyEventHandler(UcServicoSrv_KeyDown);
        }

        /// <summary>
        /// Checks only that the cycle time box is not empty, and names the missing field's label in
        /// a warning box. retorno starts as true, so an exception inside the check is passed to
        /// Global.TratarErroW and the method still returns true.
        /// </summary>
        public bool ValidarEntrada()
        {
            bool retorno = true;

            try
            {
                System.Text.StringBuilder erro = new System.Text.StringBuilder();

                if (string.IsNullOrEmpty(txtTempoCiclo.Text))
                {
                    erro.Append(" - " + lblTempoCiclo.Content.AsString());
                    erro.Append(Environment.NewLine);
                }

                // An empty builder means no field is missing. Each missing field adds " - label"
                // plus a newline, so the warning lists one field per line.
                string v = erro.ToString();

                retorno = (v.Length == 0);

                if (!retorno)
                {
                    MessageBox.Show("Preencha o(s) campo(s): " + Environment.NewLine + v, "Atenção!", MessageBoxButton.OK, MessageBoxImage.Warning);
                }

            }
            catch (Exception ex)
            {
                Global.TratarErroW(ex);
            }

            return retorno;
        }

        /// <summary>
        /// Loads the saved configuration into the properties and child controls. The cloud control
        /// takes user, server, database name and password straight from DbCon. Everything else
        /// loads only when param_integrador has at least one row, and that includes the param_cloud
        /// read nested inside that branch. Exceptions are not caught here; the refresh button wraps
        /// the call.
        /// </summary>
        public void CarregarDados()
        {
            if (DbCon != null)
            {

                //config DB
                {
                    UcConfigDbCloud.DefaultDbUser = DbCon.UserName;
                    UcConfigDbCloud.DefaultDbPath = DbCon.ServerName;
                    UcConfigDbCloud.DefaultDbName = DbCon.DatabaseName;
                    UcConfigDbCloud.DbPassword = DbCon.UserPassword;
                }


                DataSet dsConfig = DbCon.GetDataSet("select * from param_integrador");
                if ((dsConfig.Tables.Count > 0) && (dsConfig.Tables[0].Rows.Count > 0))
                {
                    IdEmpresa = dsConfig.GetCell<int>("id_empresa");
                    CodIntegrador = dsConfig.GetCell<string>("cod_integrador");
                    TempoEsperaProcesso = dsConfig.GetCell<int>("tempo_espera_processo");
                    TempoMaxProcesso = dsConfig.GetCell<int>("tempo_maximo_processo");
                    Driver  = dsConfig.GetCell<string>("tipo_bd_externo");
                    NomeServidor  = dsConfig.GetCell<string>("servidor_bd_externo");
                    NomeBanco  = dsConfig.GetCell<string>("nome_bd_externo");
                    UsuarioBanco  = dsConfig.GetCell<string>("usuario_bd_externo");
                    // The stored password is the text Salvar produced with bsSeguranca.Encriptar.
                    string Senha  = Convert.ToString(dsConfig.GetCell<string>("senha_bd_externo"));
                    PortaBanco = dsConfig.GetCell<int>("porta_bd_externo");
                    Ativo = dsConfig.GetCell<bool>("ativo");
                    UrlServico= dsConfig.GetCell<string>("url_srv_integrador");
                    TipoServico = dsConfig.GetCell<string>("tipo_servico");
                    ProcessoAutomatico = dsConfig.GetCell<bool>("processo_automatico");



                    UcConfigDbSolus.DefaultDbName = NomeBanco;
                    try
                    {
                        // If decryption throws, the raw stored text is used instead, so a password
                        // not stored in encrypted form still loads into the Solus control.
                        UcConfigDbSolus.DbPassword = Draberix.Solus.GB.bsSeguranca.Decriptar(Senha);
                    }
                    catch
                    {
                        UcConfigDbSolus.DbPassword = Senha;
                    }
                    UcConfigDbSolus.DefaultDbUser = UsuarioBanco;
                    UcConfigDbSolus.DefaultDbPath = NomeServidor;
                    UcConfigDbSolus.DefaultDbType = Driver;



                    // Salvar reads back the check box, the cycle time box and the FonteServico and
                    // Timeout fields, not the properties above.
                    chkProcessoAutomatico.IsChecked = ProcessoAutomatico;
                    txtTempoCiclo.Text = TempoEsperaProcesso.AsString();
                    Timeout = TempoMaxProcesso.AsString();
                    FonteServico = UrlServico;
                    // The API supervisor control gets the same main connection.
                    ucConfigurarApiSupervisor.DbCon = DbCon;

                    // The database name is lowered before the test, so any main database whose
                    // name contains "supervisor", in any case, is updated from script.xml on load.
                    // TentarExecutarScript connects with the cloud control's values, which were
                    // copied from DbCon just above.
                    if (DbCon.DatabaseName.ToLower().Contains("supervisor"))
                    {
                        string erroScript = "";

                        // Success with no error text needs no message. A failure only reports that
                        // the database could not be updated; the per-script errors go to
                        // PDV.BL.FNC.TratarErro inside the runner. A false result with empty error
                        // text shows nothing.
                        if (TentarExecutarScript(out erroScript) && erroScript.IsNullOrEmpty())
                        {
                        }
                        else if (erroScript.IsNotNullOrEmpty())
                        {
                            MessageBox.Show("O banco de dados '" + UcConfigDbCloud.DefaultDbName + "'não pode ser atualizado", "Atualização do banco de dados Supervisor_pdv", MessageBoxButton.OK, MessageBoxImage.Information);
                        }
                    }


                    //SolusCloud 
                    dsConfig = DbCon.GetDataSet("select * from param_cloud");
                    // param_cloud is read only when param_integrador had a row. Its URL and flag
                    // go to the API supervisor control.
                    if ((dsConfig.Tables.Count > 0) && (dsConfig.Tables[0].Rows.Count > 0))
                    {
                        string u = dsConfig.GetCell<string>("url_api_supervisor");
                        bool usa = dsConfig.GetCell<bool>("usa_integracao_cloud");
                        ucConfigurarApiSupervisor.defineEnderecoApiSupervisor(u);
                        ucConfigurarApiSupervisor.defineEstadoCheckboxUsaIntegracao(usa);
                    }




                }




            }
        }

        /// <summary>
        /// Saves in a fixed order: test and save the cloud connection, switch DbCon to it, validate
        /// the Solus control and this control, write param_integrador, call
        /// CarregarArquivoConfigDb, prepare the integration database, then seed param_synoza. A
        /// failing step stops the later ones and returns false. Validation failures return false
        /// without an error box from this method. Exceptions go to Global.TratarErroW.
        /// </summary>
        bool Salvar()
        {
            bool retorno = false;



            try
            {

                bool ok = true;

                //DB
                {
                    // If the connection test fails, the generic error box is shown and the method
                    // returns before anything is written.
                    if (UcConfigDbCloud.TestarConexao(false))
                    {
                        ok = UcConfigDbCloud.Salvar();
                        // From here on DbCon points at the database just set in the cloud control.
                        // param_integrador is therefore written there, even if a different
                        // connection was loaded before.
                        this.DbCon = new DatabaseConnection(UcConfigDbCloud.DefaultDbType, UcConfigDbCloud.DefaultDbPath, UcConfigDbCloud.DefaultDbName, UcConfigDbCloud.DefaultDbUser, UcConfigDbCloud.DbPassword);

                    }
                    else
                    {
                        MessageBox.Show("Erro ao salvar configuração!", "Atenção", MessageBoxButton.OK, MessageBoxImage.Error);
                        return false;
                    }
                }

                // Because of short-circuit evaluation, a failed save of the cloud control skips
                // the Solus control's validation and its messages.
                ok = ok && UcConfigDbSolus.ValidarEntrada();

                if (ok)
                {
                    if (ValidarEntrada())
                    {
                        if (DbCon != null)
                        {

                            //dados da conexão solus
                            string NomeBanco = UcConfigDbSolus.DefaultDbName;
                            // The Solus password is stored encrypted. CarregarDados decrypts it,
                            // and the connection passed to PrepararBancoIntegracao decrypts this
                            // same value.
                            string Senha = Draberix.Solus.GB.bsSeguranca.Encriptar(UcConfigDbSolus.DbPassword);
                            string UsuarioBanco = UcConfigDbSolus.DefaultDbUser;
                            string NomeServidor = UcConfigDbSolus.DefaultDbPath;
                            string Driver = UcConfigDbSolus.DefaultDbType;
                            bool ativo = true;

                            // A null check state counts as automatic here, whereas SalvarConfig
                            // treats null as not automatic.
                            bool auto = chkProcessoAutomatico.IsChecked ?? true;

                            string UrlServico = FonteServico;
                            string TipoServico = this.TipoServico;

                            // The cycle time comes from the text box. The maximum time comes from
                            // the Timeout field, either as loaded or as its default.
                            int TempoEsperaProcesso = txtTempoCiclo.Text.ToInt32();
                            int TempoMaxProcesso = Timeout.ToInt32();




                            // The returned id is written as id_empresa. SalvarConfig calls the
                            // same method again for param_synoza.
                            int IdEmpresa = Draberix.Solus.GB.BsEmpresa.InsereEmpresaPadraoBanco(DbCon);

                            string query = " select * from param_integrador ";
                            DataSet ds = DbCon.GetDataSet(query);
                            // Only the row count matters: any existing row makes this an update,
                            // and no rows make it an insert. The update has no where clause, so it
                            // rewrites every row of param_integrador.
                            int nroRegistros = ds.Tables[0].Rows.Count;

                            query = "";
                            // Both timestamps come from the database server's clock, not the local
                            // machine.
                            DateTime agora = DbCon.GetDateTimeServer();
                            var cmd = new DatabaseCommand ( DbCon);

                            if (nroRegistros > 0)
                            {

                                query = "update param_integrador set " +
                                        " id_empresa= @id_empresa, " +
                                        " cod_integrador= @cod_integrador, " +
                                        " tempo_espera_processo= @tempo_espera_processo, " +
                                        " tempo_maximo_processo= @tempo_maximo_processo, " +
                                        " url_srv_integrador= @url_srv_integrador, " +
                                        " tipo_servico= @tipo_servico, " +
                                        " tipo_bd_externo= @tipo_bd_externo, " +
                                        " servidor_bd_externo= @servidor_bd_externo, " +
                                        " nome_bd_externo= @nome_bd_externo, " +
                                        " usuario_bd_externo= @usuario_bd_externo, " +
                                        " senha_bd_externo= @senha_bd_externo, " +
                                        " porta_bd_externo= @porta_bd_externo, " +
                                        " processo_automatico = @processo_automatico, " +
                                        " ativo= @ativo, " +
                                        " datahora_alteracao= @datahora_alteracao";

                            }
                            else
                            {
                                query = "insert into param_integrador " +
                                "(id_empresa, " +
                                "cod_integrador, " +
                                "tempo_espera_processo, " +
                                "tempo_maximo_processo, " +
                                "url_srv_integrador, " +
                                "tipo_servico, " +
                                "tipo_bd_externo, " +
                                "servidor_bd_externo," +
                                " nome_bd_externo, " +
                                "usuario_bd_externo, " +
                                "senha_bd_externo, " +
                                "porta_bd_externo, " +
                                "ativo," +
                                "datahora_insercao, " +
                                "datahora_alteracao, " +
                                "processo_automatico) " +
                                "values ( " +
                                "@id_empresa," +
                                "@cod_integrador, " +
                                "@tempo_espera_processo, " +
                                "@tempo_maximo_processo, " +
                                "@url_srv_integrador, " +
                                "@tipo_servico, " +
                                "@tipo_bd_externo, " +
                                "@servidor_bd_externo, " +
                                " @nome_bd_externo, " +
                                "@usuario_bd_externo, " +
                                "@senha_bd_externo, " +
                                "@porta_bd_externo, " +
                                "@ativo, " +
                                "@datahora_insercao, " +
                                "@datahora_alteracao, " +
                                "@processo_automatico)";

                                // Only the insert sets datahora_insercao, so an update keeps the
                                // row's original insertion time.
                                cmd.Parameters["@datahora_insercao"] =  agora ;

                            }

                            cmd.CommandText = query;
                            // cod_integrador, porta_bd_externo and ativo get fixed values here
                            // ("1", 0 and true), whatever was loaded.
                            cmd.Parameters["@id_empresa"] = IdEmpresa;
                            cmd.Parameters["@cod_integrador"] = "1";
                            cmd.Parameters["@tempo_espera_processo"] = TempoEsperaProcesso;
                            cmd.Parameters["@tempo_maximo_processo"] = TempoMaxProcesso;

                            cmd.Parameters["@tipo_bd_externo"] = Driver;
                            cmd.Parameters["@servidor_bd_externo"] = NomeServidor;
                            cmd.Parameters["@nome_bd_externo"] = NomeBanco;
                            cmd.Parameters["@usuario_bd_externo"] = UsuarioBanco;
                            cmd.Parameters["@senha_bd_externo"] = Senha;
                            cmd.Parameters["@porta_bd_externo"] = 0;
                            cmd.Parameters["@ativo"] = ativo;
                            cmd.Parameters["@processo_automatico"] = auto;
                            cmd.Parameters["@datahora_alteracao"] = agora;
                            cmd.Parameters["@url_srv_integrador"] = UrlServico;
                            cmd.Parameters["@tipo_servico"] = TipoServico;

                            // The affected row count decides success. Zero rows shows the error
                            // box and returns false.
                            int i = cmd.ExecuteNonQuery();

                            retorno = (i > 0);

                            if (retorno)
                            {
                                // Runs before the integration database is prepared, so it still
                                // runs even if the later steps fail.
                                CarregarArquivoConfigDb(true);

                                // Connects to the external Solus database with the decrypted
                                // password, using the values just saved rather than reading the
                                // control again.
                                var db = new DatabaseConnection(Driver, NomeServidor, NomeBanco, UsuarioBanco, Draberix.Solus.GB.bsSeguranca.Decriptar(Senha));
                                Exception ex = null;

                                // Receives the Solus connection and the main connection. On
                                // failure its exception goes to PDV.BL.FNC.TratarErro and the save
                                // is reported as failed, although param_integrador has already
                                // been written.
                                if (Concentrador.BL.FNC.PrepararBancoIntegracao(db, DbCon, out ex))
                                {
                                    // A false result here also makes the whole save report
                                    // failure.
                                    if (!SalvarConfig())
                                    {
                                        MessageBox.Show("Houveram erros ao salvar configuração!", "Atenção", MessageBoxButton.OK, MessageBoxImage.Error);
                                        retorno = false;
                                    }
                                    else
                                    {
                                    }
                                }
                                else
                                {
                                    PDV.BL.FNC.TratarErro(ex);
                                    MessageBox.Show("Houveram erros ao salvar configuração!", "Atenção", MessageBoxButton.OK, MessageBoxImage.Error);
                                    retorno = false;
                                }
                            }
                            else
                            {
                                MessageBox.Show("Houveram erros ao salvar configuração!", "Atenção", MessageBoxButton.OK, MessageBoxImage.Error);
                                retorno = false;
                            }


                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Global.TratarErroW(ex);
                retorno = false;
            }
            return retorno;
        }

        /// <summary>
        /// Inserts the param_synoza row with fixed load flags, and only when the table is empty.
        /// </summary>
        private bool SalvarConfig()
        {
            // Called only from Salvar after param_integrador was written. It runs ValidarEntrada
            // again and returns false when a caught exception occurs.
            bool retorno = false;

            try
            {

                if (ValidarEntrada())
                {
                    if (DbCon != null)
                    {


                        bool ativo = true;

                        // Unlike Salvar, a null check state counts as not automatic.
                        bool auto = chkProcessoAutomatico.IsChecked == true;
                        int TempoEsperaProcesso = txtTempoCiclo.Text.ToInt32();

                        // tempo_maximo_processo in param_synoza is always 180, independent of the
                        // Timeout value saved to param_integrador.
                        int TempoMaxProcesso = 180;

                        // These locals feed columns with other names: envia_carga_dados goes to
                        // refazer_carga_dados and carga_div goes to envia_carga_dado.
                        bool envia_carga_dados = false;
                        bool envia_carga_parametro = true;
                        bool carga_div = true;
                        bool envia_carga_produto = true;


                        // This runs before the row check, so it is called even when an existing
                        // param_synoza row makes the method return early.
                        int IdEmpresa = Draberix.Solus.GB.BsEmpresa.InsereEmpresaPadraoBanco(DbCon);

                        string query = " select * from param_synoza ";
                        DataTable dt = DbCon.GetDataTable(query);
                        int nroRegistros = dt.Rows.Count;

                        query = "";
                        // Server time is used for both the insertion and the change timestamps of
                        // the new row.
                        DateTime agora = DbCon.GetDateTimeServer();
                        var cmd = new DatabaseCommand ( DbCon);

                        // An existing param_synoza row is left as is, so later changes to cycle time
                        // or automatic processing are not copied into it.
                        if (nroRegistros > 0)
                        {
                            return true;
                        }
                        else
                        {
                            query = "insert into param_synoza " +
                            "(id_empresa, " +
                            "tempo_espera_processo, " +
                            "tempo_maximo_processo, " +
                            "refazer_carga_dados, " +
                            " envia_carga_parametro, " +
                            "envia_carga_produto, " +
                            "envia_carga_dado, " +
                            "ativo, url_srv_synoza, " +
                            " datahora_insercao, " +
                            "datahora_alteracao, " +
                            "processo_automatico) " +
                            "values " +
                            "(@id_empresa, " +
                            "@tempo_espera_processo, " +
                            "@tempo_maximo_processo, " +
                            "@refazer_carga_dados, " +                            
                            " @envia_carga_parametro, " +
                            "@envia_carga_produto, " +
                            "@envia_carga_dado, " +
                            "@ativo, @url_srv_synoza, " +
                            " @datahora_insercao, " +
                            "@datahora_alteracao, " +
                            "@processo_automatico) ";
                            cmd.Parameters["@datahora_insercao"] = agora;

                        }

                        // The parameters are set after the branch, but the existing-row branch has
                        // already returned, so they only ever apply to the insert.
                        cmd.CommandText = query;
                        cmd.Parameters["@id_empresa"] = IdEmpresa;                        
                        cmd.Parameters["@tempo_espera_processo"] = TempoEsperaProcesso;
                        cmd.Parameters["@tempo_maximo_processo"] = TempoMaxProcesso;
                        cmd.Parameters["@ativo"] = ativo;

                        cmd.Parameters["@datahora_alteracao"] = agora;
                        // url_srv_synoza gets the same FonteServico value that was written as
                        // url_srv_integrador.
                        cmd.Parameters["@url_srv_synoza"] = FonteServico;
                        cmd.Parameters["@processo_automatico"] = auto;

                        cmd.Parameters["@refazer_carga_dados"] = envia_carga_dados;
                        cmd.Parameters["@envia_carga_parametro"] = envia_carga_parametro;
                        cmd.Parameters["@envia_carga_produto"] = envia_carga_produto;
                        cmd.Parameters["@envia_carga_dado"] = carga_div;

                        int i = cmd.ExecuteNonQuery();

                        // Zero affected rows shows the error box here and makes Salvar report
                        // failure as well.
                        retorno = (i > 0);

                        if (retorno)
                        {

                        }
                        else
                        {
                            MessageBox.Show("Houveram erros ao salvar configuração!", "Atenção", MessageBoxButton.OK, MessageBoxImage.Error);
                        }


                    }
                }
            }
            catch (Exception ex)
            {
                Global.TratarErroW(ex);
            }
            return retorno;
        }

        /// <summary>
        /// Updates the external Solus database from scriptsql.XML, using the Solus control's values
        /// with its plain password. The last applied script number lives in
        /// PARAM_GERAL.LASTUPDATE_DB. Returns true only when every pending script ran without
        /// error. erro holds the failing script numbers, message 41 when the file is missing or
        /// cannot be read, or an exception's message.
        /// </summary>
        public bool TentarExecutarScriptDbSolus(out string erro)
        {
            erro = "";

            // The path depends on the process working directory at the time of the call.
            string path = Directory.GetCurrentDirectory() + @"\scriptsql.XML";
            bool result = false;

            try
            {

                var db = new DatabaseConnection(UcConfigDbSolus.DefaultDbType, UcConfigDbSolus.DefaultDbPath, UcConfigDbSolus.DefaultDbName, UcConfigDbSolus.DefaultDbUser, UcConfigDbSolus.DbPassword);


                if (File.Exists(path))
                {
                    var xmlPath = Draberix.Framework.IO.XmlFileHelper.TryDeserialize<Scripts>(path);

                    if (xmlPath != null)
                    {
                        bool secondConnect = false;
                        secondConnect = db.IsConnected();

                        // If the query returns no table, the method returns false with an empty
                        // erro.
                        DataSet verData = db.GetDataSet("SELECT LASTUPDATE_DB FROM PARAM_GERAL");
                        if (verData.Tables.Count > 0)
                        {
                            int version = 0;
                            if (verData.Tables.Count > 0)
                            {
                                if (verData.Tables[0].Rows.Count > 0)
                                {
                                    // With a table but no row, version stays 0, so every script
                                    // numbered above 0 is pending.
                                    version = verData.GetRowCell<int>(0, "LASTUPDATE_DB");
                                }
                            }

                            var newVersion = 1;
                            var newVer1 = version;

                            var list = xmlPath.listaScripts;
                            bool success = true;

                            // An empty or missing list leaves success true and the stored version
                            // unchanged.
                            if (list != null && list.Count > 0)
                            {
                                newVersion = list.LastOrDefault().Numero;

                                var msgErrScript = "Erros em script: ";
                                var qtdScriptErr = 0;

                                // Scripts run in file order, and an error does not stop the loop.
                                // Example: stored version 3, scripts 1 to 6, script 5 throws.
                                // Scripts 4 and 6 run, newVer1 ends at 6, LASTUPDATE_DB becomes 6,
                                // erro is "Erros em script: 5" and the result is false. If 6
                                // failed too, erro would be "Erros em script: 5, 6" and the
                                // version would stop at 4.
                                for (int i = 0; i < list.Count; i++)
                                {
                                    Script script = list[i];

                                    if (script != null)
                                    {
                                        if (script.Numero > version)
                                        {
                                            string queryString = script.Conteudo;
                                            if (!string.IsNullOrEmpty(queryString))
                                            {
                                                queryString = queryString.Trim();
                                                try
                                                {
                                                    // Only scripts marked SQLSERVER are executed. A
                                                    // script marked for another database still moves
                                                    // newVer1 forward, so it counts as applied.
                                                    if (script.DataBase == "SQLSERVER")
                                                    {
                                                        db.ExecuteNonQuery(queryString);
                                                    }
                                                    newVer1 = script.Numero;
                                                }
                                                catch (Exception ex)
                                                {
                                                    qtdScriptErr++;
                                                    if (qtdScriptErr > 1)
                                                    {
                                                        msgErrScript += ", ";
                                                    }
                                                    msgErrScript += (script.Numero).ToString();
                                                    success = false;
                                                    PDV.BL.FNC.TratarErro(ex);
                                                }
                                            }
                                        }
                                    }
                                }

                                // The version is written only when at least one script moved it
                                // forward.
                                if (newVer1 > version)
                                {
                                    db.TryExecuteNonQuery("update param_geral set LASTUPDATE_DB =" + newVer1.ToString());
                                }

                                if (!success)
                                {
                                    erro = msgErrScript;
                                }

                            }
                            result = success;
                        }

                    }
                    else
                    {
                        erro = BsMsg.RetornaMensagem(41);
                    }
                }
                else
                {
                    erro = BsMsg.RetornaMensagem(41);
                }
            }
            catch (Exception ex)
            {
                PDV.BL.FNC.TratarErro(ex);
                erro = ex.Message;
            }

            return result;
        }

        /// <summary>
        /// Same scheme for the main database: scripts come from script.xml in the working
        /// directory, and the version is kept in param_db.NUM_VERSAO_DB, using the cloud control's
        /// connection values. Unlike the Solus runner, every pending script runs whatever its
        /// database type, and an empty param_db result gets a version row of 0.
        /// </summary>
        public bool TentarExecutarScript(out string erro)
        {
            erro = "";
            string path = Directory.GetCurrentDirectory() + @"\script.xml";
            bool result = false;

            // The connection and command are created before the try, so an exception here reaches
            // the caller. Failures inside the try go to PDV.BL.FNC.TratarErro and their message is
            // returned in erro.
            var db = new DatabaseConnection(UcConfigDbCloud.DefaultDbType, UcConfigDbCloud.DefaultDbPath, UcConfigDbCloud.DefaultDbName, UcConfigDbCloud.DefaultDbUser, UcConfigDbCloud.DbPassword);
            DatabaseCommand cmd = new DatabaseCommand(db);
            try
            {
                if (File.Exists(path))
                {
                    var xmlPath = Draberix.Framework.IO.XmlFileHelper.TryDeserialize<ArqScript>(path);

                    if (xmlPath != null)
                    {
                        DataSet verData = null;
                        try
                        {
                            // A failing version query is ignored. verData stays null and version
                            // stays 0, so every script numbered above 0 is attempted.
                            verData = db.GetDataSet("select NUM_VERSAO_DB versao from param_db");
                        }
                        catch { }
                        int version = 0;
                        if (verData != null && verData.Tables.Count > 0)
                        {
                            if (verData.Tables.Count > 0)
                            {
                                // A result with no row gets a param_db row with version 0, so the
                                // update at the end has a row to change.
                                if (verData.Tables[0].Rows.Count > 0)
                                {

                                    if ((verData.GetRowCell<int>(0, "versao").ToString()).IsNullOrEmpty())
                                        cmd.ExecuteNonQuery("insert into param_db (NUM_VERSAO_DB ) values (0) ");

                                    version = verData.GetRowCell<int>(0, "versao");
                                }
                                else
                                    cmd.ExecuteNonQuery("insert into param_db (NUM_VERSAO_DB ) values (0) ");
                            }
                        }

                        var newVersion = 1;
                        var newVer1 = version;

                        var list = xmlPath.Scripts;
                        bool success = true;

                        if (list != null && list.Count > 0)
                        {
                            // The loop only runs when the number of the last listed script is
                            // above the stored version, so the list is read as ascending order.
                            newVersion = list.LastOrDefault().Numero;


                            var msgErrScript = "Erros em script: ";
                            var qtdScriptErr = 0;

                            if (version < newVersion)
                            {
                                for (int i = 0; i < list.Count; i++)
                                {
                                    Scriptss script = list[i];

                                    // Each error appends the script number to the message and the
                                    // loop continues. newVer1 follows the last script that
                                    // succeeded.
                                    if (script != null && script.Numero > version)
                                    {
                                        string queryString = script.SQL;
                                        if (!string.IsNullOrEmpty(queryString))
                                        {
                                            queryString = queryString.Trim();
                                            try
                                            {

                                                cmd.ExecuteNonQuery(queryString);
                                                newVer1 = script.Numero;
                                            }
                                            catch (Exception ex)
                                            {
                                                qtdScriptErr++;
                                                if (qtdScriptErr > 1)
                                                {
                                                    msgErrScript += ", ";
                                                }
                                                msgErrScript += (script.Numero).ToString();
                                                success = false;
                                                PDV.BL.FNC.TratarErro(ex);
                                            }
                                        }
                                    }
                                }
                            }

                            if (newVer1 > version)
                            {
                                // Written only when some script succeeded past the stored version.
                                // A failed script followed by a successful later one is therefore
                                // below the new version and is not run again.
                                cmd.ExecuteNonQuery("update param_db set NUM_VERSAO_DB = " + newVer1.ToString());
                            }

                            if (!success)
                            {
                                erro = msgErrScript;
                            }

                        }
                        // An empty or missing list leaves success true, so it counts as up to
                        // date.
                        result = success;
                    }
                    else
                    {
                        erro = "Não foi possível carregar o arquivo de script \"script.xml\".";
                    }
                }
                else
                {
                    erro = "Não foi possível carregar o arquivo de script \"script.xml\".";
                }
            }
            catch (Exception ex)
            {
                PDV.BL.FNC.TratarErro(ex);
                erro = ex.Message;
            }

            return result;
        }
        #region eventos
        /// <summary>
        /// Runs its setup once per control: it starts logging and error handling in Global, then
        /// hands Owner and the global window handler to the Solus control.
        /// </summary>
        void UcServicoSrv_Loaded(object sender, RoutedEventArgs e)
        {
            try
            {
                if (!passouLoad)
                {
                    passouLoad = true;
                    Global.DefinirLog();
                    Global.DefinirTrataErro();
                    UcConfigDbSolus.Owner = Owner;
                    UcConfigDbSolus.SetHandler(Global.tratadorJanela);
                }

            }
            catch (Exception ex)
            {
                Global.TratarErroW(ex);
            }
        }

        /// <summary>
        /// F2 saves but ignores the result: it makes no CarregarDadosDb call and shows no success
        /// message, unlike the save button.
        /// </summary>
        void UcServicoSrv_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.F2)
            {
                Salvar();
            }
        }

        /// <summary>
        /// After a successful save the host reloads through CarregarDadosDb before the success
        /// message is shown.
        /// </summary>
        private void btnSalvar_Click(object sender, RoutedEventArgs e)
        {
            if (Salvar())
            {
                CarregarDadosDb(true);
                MessageBox.Show("Salvo com sucesso!", "Atenção", MessageBoxButton.OK, MessageBoxImage.Information);
            }
        }

        private void chkIntegracaoHabilitada_Checked(object sender, RoutedEventArgs e)
        {
        }

        private void chkIntegracaoHabilitada_Unchecked(object sender, RoutedEventArgs e)
        {
        }

        /// <summary>
        /// Reloads from DbCon, which after a save is the connection built from the cloud control.
        /// </summary>
        private void btnAtualizarTela_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                CarregarDados();
            }
            catch (Exception ex)
            {
                Global.TratarErroW(ex);
            }
        }

        /// <summary>
        /// Restores the embedded supervisor_pdv backup onto the server in the cloud control, under
        /// the database name set there. The backup goes to a temporary file, the connection fields
        /// are checked, and sys.databases is asked whether the name is taken before
        /// CriarBancoSqlServer runs. The early returns delete the temporary file themselves; the
        /// other paths reach the final TryDelete.
        /// </summary>
        private void btnRestaurarBanco_Click(object sender, RoutedEventArgs e)
        {
            string caminhoArquivoTemporario = Draberix.Framework.IO.DirectoryHelper.GetCurrentDirectoryPath() + @"supervisor_pdv.bak";
            try
            {
                var file = Draberix.Solus.SRV.Host.Properties.Resources.supervisor_pdv;
                using (Stream s = new MemoryStream(file))
                {
                    if (!Directory.Exists(Draberix.Framework.IO.DirectoryHelper.GetDirectoryPath(caminhoArquivoTemporario)))
                    {
                        Directory.CreateDirectory(Draberix.Framework.IO.DirectoryHelper.GetDirectoryPath(caminhoArquivoTemporario));
                    }

                    using (FileStream stream = new FileStream(caminhoArquivoTemporario, FileMode.Create))
                    {
                        // Copies the resource one byte per iteration. The MemoryStream's Length is
                        // the resource size, so each byte is written once.
                        for (int ix = 0; ix < s.Length; ix++)
                        {
                            stream.WriteByte((byte)s.ReadByte()); //comvert readbyte to byte  
                        }
                        stream.Close();
                    }
                }


                // The database type is not checked here. Server, database name, user and password
                // must all be non-empty.
                if (!(!UcConfigDbCloud.DefaultDbPath.IsNullOrEmpty() &&
                    !UcConfigDbCloud.DefaultDbName.IsNullOrEmpty() &&
                    !UcConfigDbCloud.DefaultDbUser.IsNullOrEmpty() &&
                    !UcConfigDbCloud.DbPassword.IsNullOrEmpty()))
                {
                    MessageBox.Show("Verifique as configurações de conexão", "Aviso", MessageBoxButton.OK, MessageBoxImage.Error);
                    Draberix.Framework.IO.FileHelper.TryDelete(caminhoArquivoTemporario);
                    return;
                }
                // The empty database name gives a server-level connection, which is needed because
                // the target database may not exist yet.
                var _BdConexao = new DatabaseConnection(UcConfigDbCloud.DefaultDbType, UcConfigDbCloud.DefaultDbPath, "", UcConfigDbCloud.DefaultDbUser, UcConfigDbCloud.DbPassword);
                // sys.databases lists every database on the SQL Server instance. Doubling single
                // quotes keeps the name inside one string literal. A row whose achou is true means
                // the name is taken.
                var checkDbCMD = $"select 1 as achou from sys.databases where name = '{UcConfigDbCloud.DefaultDbName.Replace("'", "''")}'";
                var dt = _BdConexao.GetDataTable(checkDbCMD);
                if (dt.Rows.Count > 0)
                {
                    var checkDbRes = Draberix.Framework.Core.ConvertType.ToBool(dt.Rows[0]["achou"]);
                    if (checkDbRes)
                    {
                        MessageBox.Show($"O banco de dados '{UcConfigDbCloud.DefaultDbName}' não pode ser restaurado porque já existe ou pode estar em uso.", "Aviso", MessageBoxButton.OK, MessageBoxImage.Warning);
                        Draberix.Framework.IO.FileHelper.TryDelete(caminhoArquivoTemporario);
                        return;
                    }
                }
                // The success message is shown only if the restore call does not throw; an
                // exception goes to the handler below.
                Concentrador.BL.FNC.CriarBancoSqlServer(caminhoArquivoTemporario, _BdConexao);
                MessageBox.Show($"O banco de dados '{UcConfigDbCloud.DefaultDbName}' foi restaurado com sucesso.", "Restauração de banco de dados", MessageBoxButton.OK, MessageBoxImage.Information);


            }
            catch (Exception ex)
            {
                Global.TratarErroW(ex);
            }
            // Reached both after success and after a caught exception, so the temporary file is
            // removed either way.
            Draberix.Framework.IO.FileHelper.TryDelete(caminhoArquivoTemporario);
        }

        /// <summary>
        /// Restores the embedded DBSOLUS backup onto the server and under the name set in the Solus
        /// control, placing its files under Dados\Db on drive D, or on C when D does not exist. It
        /// then updates the database with TentarExecutarScriptDbSolus. Temporary file handling, the
        /// existence check and cleanup follow the supervisor restore.
        /// </summary>
        private void btnRestaurarBanco_Solus_Click(object sender, RoutedEventArgs e)
        {
            string caminhoArquivoTemporario = Draberix.Framework.IO.DirectoryHelper.GetCurrentDirectoryPath() + @"dbsolus.bak";
            try
            {
                var file = Draberix.Solus.SRV.Host.Properties.Resources.DBSOLUS;
                using (Stream s = new MemoryStream(file))
                {
                    if (!Directory.Exists(Draberix.Framework.IO.DirectoryHelper.GetDirectoryPath(caminhoArquivoTemporario)))
                    {
                        Directory.CreateDirectory(Draberix.Framework.IO.DirectoryHelper.GetDirectoryPath(caminhoArquivoTemporario));
                    }

                    using (FileStream stream = new FileStream(caminhoArquivoTemporario, FileMode.Create))
                    {
                        for (int ix = 0; ix < s.Length; ix++)
                        {
                            stream.WriteByte((byte)s.ReadByte()); //comvert readbyte to byte  
                        }
                        stream.Close();
                    }
                }
                // Only the drive root is checked; the Dados\Db folder below it is not created
                // here.
                string dirLocalSistDatabase = @"D:\";
                //VALIDA SE EXISTE UM DISCO NA POSIÇÃO D:\ OU CASO NÃO EXISTA DEFINE POSIÇÃO C:\
                DirectoryInfo dir = new DirectoryInfo(dirLocalSistDatabase);
                if (!dir.Exists)
                {
                    dirLocalSistDatabase = @"C:\";
                }

                if (!(!UcConfigDbSolus.DefaultDbPath.IsNullOrEmpty() &&
                    !UcConfigDbSolus.DefaultDbName.IsNullOrEmpty() &&
                    !UcConfigDbSolus.DefaultDbUser.IsNullOrEmpty() &&
                    !UcConfigDbSolus.DbPassword.IsNullOrEmpty()))
                {
                    MessageBox.Show("Verifique as configurações de conexão", "Aviso", MessageBoxButton.OK, MessageBoxImage.Error);
                    Draberix.Framework.IO.FileHelper.TryDelete(caminhoArquivoTemporario);
                    return;
                }
                var _BdConexao = new DatabaseConnection(UcConfigDbSolus.DefaultDbType, UcConfigDbSolus.DefaultDbPath, "", UcConfigDbSolus.DefaultDbUser, UcConfigDbSolus.DbPassword);
                var checkDbCMD = $"select 1 as achou from sys.databases where name = '{UcConfigDbSolus.DefaultDbName.Replace("'", "''")}'";
                var dt = _BdConexao.GetDataTable(checkDbCMD);
                if (dt.Rows.Count > 0)
                {
                    var checkDbRes = Draberix.Framework.Core.ConvertType.ToBool(dt.Rows[0]["achou"]);
                    if (checkDbRes)
                    {
                        MessageBox.Show($"O banco de dados '{UcConfigDbSolus.DefaultDbName}' não pode ser restaurado porque já existe ou pode estar em uso.", "Aviso", MessageBoxButton.OK, MessageBoxImage.Warning);
                        Draberix.Framework.IO.FileHelper.TryDelete(caminhoArquivoTemporario);
                        return;
                    }
                }

                // RESTORE FILELISTONLY returns one row per file in the backup. The code takes the
                // first row as the data file and the second as the log file, so the backup needs
                // at least two files.
                string queryStr = "RESTORE FILELISTONLY FROM DISK = '" + caminhoArquivoTemporario.Replace("'", "''") + "'";

                dt = _BdConexao.GetDataTable(queryStr);
                string logicalName = (dt.Rows[0]["LogicalName"]).AsString();
                string logicalName2 = (dt.Rows[1]["LogicalName"]).AsString();
                // Example: with drive D present, a data logical name L and a database name N, this
                // path is D:\Dados\Db\L.mdf, and the REPLACE in the statement below turns it into
                // D:\Dados\Db\N.mdf.
                string dirFileADatabase = dirLocalSistDatabase + @"Dados\Db\" + logicalName + ".mdf";
                string dirFileDatabaseL = dirLocalSistDatabase + @"Dados\Db\" + logicalName2 + ".ldf";

                // The restore is built as dynamic SQL and run through sp_executesql from master.
                // QUOTENAME quotes the database name and each path. WITH MOVE sends the two
                // logical files to the paths above, with the logical name replaced by the target
                // database name.
                string queryRestoreDatabase = @"DECLARE @SQL NVARCHAR(MAX); SET @SQL = 'USE MASTER; RESTORE DATABASE ' + QUOTENAME('" + UcConfigDbSolus.DefaultDbName.Replace("'", "''") + "') + '" +
                                                                                                        " FROM DISK = ' + QUOTENAME('" + caminhoArquivoTemporario + "','''') + ' WITH MOVE ' + QUOTENAME('" +
                                                                                                        logicalName + "','''') + ' TO ' + QUOTENAME(REPLACE('" + dirFileADatabase + "', '" +
                                                                                                        logicalName + "', '" + UcConfigDbSolus.DefaultDbName.Replace("'", "''") +
                                                                                                        "'),'''') + ', MOVE ' + QUOTENAME('" + logicalName2 + "','''') + ' TO ' +" +
                                                                                                        " QUOTENAME(REPLACE('" + dirFileDatabaseL + "', '" + logicalName + "', '" + UcConfigDbSolus.DefaultDbName.Replace("'", "''") +
                                                                                                        "'),'''') + ';' EXEC sp_executesql @SQL";
                _BdConexao.ExecuteNonQuery(queryRestoreDatabase);
                string erroScript = "";

                // The same success message appears whether the scripts ran cleanly or reported
                // errors. Script failures only reach PDV.BL.FNC.TratarErro inside the runner. A
                // false result with empty erro shows no message.
                if (TentarExecutarScriptDbSolus(out erroScript) && erroScript.IsNullOrEmpty())
                {
                    MessageBox.Show("O banco de dados '" + UcConfigDbSolus.DefaultDbName + "' foi restaurado com sucesso.", "Restauração de banco de dados", MessageBoxButton.OK, MessageBoxImage.Information);
                }
                else if (erroScript.IsNotNullOrEmpty())
                {
                    MessageBox.Show("O banco de dados '" + UcConfigDbSolus.DefaultDbName + "' foi restaurado com sucesso.", "Restauração de banco de dados", MessageBoxButton.OK, MessageBoxImage.Information);
                }


            }
            catch (Exception ex)
            {
                Global.TratarErroW(ex);
            }
            Draberix.Framework.IO.FileHelper.TryDelete(caminhoArquivoTemporario);
        }

        /// <summary>
        /// Runs script.xml against the database set in the cloud control on demand. A false result
        /// with empty erro shows no message.
        /// </summary>
        private void btnAtualizarDBSupervisor_Click(object sender, RoutedEventArgs e)
        {

            string erroScript = "";

            if (TentarExecutarScript(out erroScript) && erroScript.IsNullOrEmpty())
            {
                MessageBox.Show("O banco de dados '" + UcConfigDbCloud.DefaultDbName + "' foi atualizado com sucesso.", "Atualização do banco de dados Supervisor_pdv", MessageBoxButton.OK, MessageBoxImage.Information);
            }
            else if (erroScript.IsNotNullOrEmpty())
            {
                MessageBox.Show("O banco de dados '" + UcConfigDbCloud.DefaultDbName + "'não pode ser atualizado", "Atualização do banco de dados Supervisor_pdv", MessageBoxButton.OK, MessageBoxImage.Information);
            }

        }
        #endregion
    }
}
