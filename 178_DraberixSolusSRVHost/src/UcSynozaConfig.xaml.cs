using Draberix.Framework.Data;
using Draberix.Solus.GB;
using System;
using System.Windows;
using System.Windows.Controls;
using PDV.BL;
using System.Data;

namespace Draberix.Solus.SRV.Host
{
    /// <summary>
    /// Interaction logic for UcSynozaConfig.xaml
    /// </summary>
    public partial class UcSynozaConfig : UserControl
    {

        public Window Owner { get; set; }

        /// <summary>
        /// Propriedade para obejto de conexão com banco de dados
        /// </summary>
        public Draberix.Framework.Data.DatabaseConnection DbCon { get; set; }

        /// <summary>
        /// Propriedade que indica se é a primeira vez que o formulario é aberto
        /// </summary>
        private bool passouLoad = false;

        public UcSynozaConfig()
        {
            InitializeComponent();

            // These defaults stay on screen until CarregarDados finds a row. The constructor never
            // loads data, so the owner must set DbCon and call CarregarDados, or the user must
            // press Atualizar Tela.
            grdCampos.IsEnabled = true;
            txtFonteServico.Text = "8986";
            txtTempoCiclo.Text = "180";
            txtTimeout.Text = "3600";

            // WPF raises Loaded each time the control enters a visual tree. The handler therefore
            // guards its one-time setup with passouLoad.
            this.Loaded += new RoutedEventHandler(UcServicoSrv_Loaded);
            this.KeyDown += new System.Windows.Input.KeyEventHandler(UcServicoSrv_KeyDown);
        }

        /// <summary>
        /// Propriedade que armazena o número da Empresa
        /// </summary>
        public int IdEmpresa { get; set; }

        /// <summary>
        /// Propriedade que armazena o tempo de espera entre ciclos
        /// </summary>
        public int TempoEsperaProcesso { get; set; }

        /// <summary>
        /// Propriedade que armazena o tempo máximo do processo antes do Timeout
        /// </summary>
        public int TempoMaxProcesso { get; set; }

        /// <summary>
        /// Propriedade que indica se o serviço está habilidado
        /// </summary>
        public bool Ativo { get; set; }

        /// <summary>
        /// Propriedade que armazena a URL do serviço
        /// </summary>
        public string UrlServico { get; set; }

        /// <summary>
        /// Propriedade que indica se é para refazer carga de dados
        /// </summary>
        public bool RefazerCargaDados { get; set; }

        /// <summary>
        /// Propriedade que indica se envia Carga Parâmetros
        /// </summary>
        public bool EnviaCargaParametros { get; set; }

        /// <summary>
        /// Propriedade que indica se envia Carga Produtos
        /// </summary>
        public bool EnviaCargaProdutos { get; set; }

        /// <summary>
        /// Propriedade que indica se envia Carga Dados
        /// </summary>
        public bool EnviaCargaDados { get; set; }

        /// <summary>
        /// Propriedade que armazena se é para processar automaticamente
        /// </summary>
        public bool ProcessoAutomatico { get; set; }

        /// <summary>
        /// Propriedade que indica se é para Integrar o PDV Solus
        /// </summary>
        public int IntegraPdvSolus { get; set; }

        /// <summary>
        /// Propriedade que indica se é para Integrar o PDV FRG
        /// </summary>
        public int IntegraPdvFRG { get; set; }

        /// <summary>
        /// Propriedade que indica diretorio de arquivos do PDV FRG
        /// </summary>
        public string DirArqIntegraPDVFRG { get; set; }

        /// <summary>
        /// Método para carregar os dados da tabela e apresentar na tela
        /// </summary>
        public void CarregarDados()
        {
            // Realiza a consulta na tabela
            if (DbCon != null)
            {
                // Selects the whole table without a filter. Each value below is read through
                // GetCell, and the screen treats the table as holding one row.
                DataSet ds = DbCon.GetDataSet("select * from param_synoza");

                // With no table or no row, the fields keep what they showed before. On first use
                // that is the defaults set in the constructor.
                if ((ds.Tables.Count > 0) && (ds.Tables[0].Rows.Count > 0))
                {
                    IdEmpresa = ds.GetCell<int>("id_empresa");
                    TempoEsperaProcesso = ds.GetCell<int>("tempo_espera_processo");
                    TempoMaxProcesso = ds.GetCell<int>("tempo_maximo_processo");
                    Ativo = ds.GetCell<bool>("ativo");
                    UrlServico = ds.GetCell<string>("url_srv_synoza");
                     UrlServico = UrlServico.Replace("net.tcp://localhost:","");
                    RefazerCargaDados = ds.GetCell<bool>("refazer_carga_dados");
                    EnviaCargaParametros = ds.GetCell<bool>("envia_carga_parametro");
                    EnviaCargaProdutos = ds.GetCell<bool>("envia_carga_produto");
                    EnviaCargaDados = ds.GetCell<bool>("envia_carga_dado");
                    ProcessoAutomatico = ds.GetCell<bool>("processo_automatico");
                    IntegraPdvSolus = ds.GetCell<int>("Integra_PDV_Solus");
                    IntegraPdvFRG = ds.GetCell<int>("Integra_PDV_FRG");
                    DirArqIntegraPDVFRG = ds.GetCell<string>("dir_arq_integra_PDV_FRG");

                    //usa esses dados para os campos da tela
                    chkProcessoAutomatico.IsChecked = ProcessoAutomatico;
                    txtTempoCiclo.Text = TempoEsperaProcesso.AsString();
                    txtTimeout.Text = TempoMaxProcesso.AsString();
                    txtFonteServico.Text = UrlServico;
                    chkRefazerCargaDados.IsChecked = RefazerCargaDados;
                    chkEnviarCargaParametros.IsChecked = EnviaCargaParametros;
                    chkEnviarCargaDados.IsChecked = EnviaCargaDados;
                    chkEnviarCargaProdutos.IsChecked = EnviaCargaProdutos;
                    // The integration flags come from integer columns, as written by Salvar.
                    chkPDVSolus.IsChecked = IntegraPdvSolus.ToBool();
                    chkPDVFRG.IsChecked = IntegraPdvFRG.ToBool();
                    txtDirCsv.Text = DirArqIntegraPDVFRG;
                }
            }
        }

        /// <summary>
        /// Evento para tentar salvar caso o usuário tecle F2
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void UcServicoSrv_KeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            // verifica se é F2
            if (e.Key == System.Windows.Input.Key.F2)
            {
                // KeyDown reaches this control only while focus is inside it. e.Handled is left
                // false, so the key still bubbles to ancestors.
                Salvar();
            }
        }

        /// <summary>
        /// Método de validação dos campos
        /// </summary>
        /// <returns></returns>
        public bool ValidarEntrada()
        {
            // Valida a entrada dos campos
            bool passouValidacao = true;

            // Any exception is passed to Global.TratarErroW, and the method returns the current
            // value of passouValidacao.
            try
            {
                System.Text.StringBuilder listaCampos = new System.Text.StringBuilder();


                // The cycle time, timeout and port are required only while Processo Automático is
                // checked. With it unchecked, empty fields pass and reach Salvar.
                if (chkProcessoAutomatico.IsChecked == true)
                {
                    if (string.IsNullOrEmpty(txtTempoCiclo.Text))
                    {
                        listaCampos.Append(" - " + lblTempoCiclo.Content.AsString());
                        listaCampos.Append(Environment.NewLine);
                    }

                    if (string.IsNullOrEmpty(txtTimeout.Text))
                    {
                        listaCampos.Append(" - " + lblTimeout.Content.AsString());
                        listaCampos.Append(Environment.NewLine);
                    }

                    if (string.IsNullOrEmpty(txtFonteServico.Text))
                    {
                        listaCampos.Append(" - " + lblFonteServico.Content.AsString());
                        listaCampos.Append(Environment.NewLine);
                    }
                }

                var strListaCampos = listaCampos.ToString();

                // Validation passes only when no missing field was listed.
                passouValidacao = strListaCampos.Length == 0;

                // verifica se passou na validação
                if (!passouValidacao)
                {
                    // Mostra a mensagem para o usuário
                    MessageBox.Show("Preencha o(s) campo(s): " + Environment.NewLine + strListaCampos, "Atenção!", MessageBoxButton.OK, MessageBoxImage.Warning);
                }
            }
            catch (Exception ex)
            {
                // TRata o erro
                Global.TratarErroW(ex);
            }

            return passouValidacao;
        }

        /// <summary>
        /// Método para realizar o save no botão
        /// </summary>
        /// <returns></returns>
        private bool Salvar()
        {
            bool alterou = false;

            // Exceptions from validation, the database or the message boxes are passed to
            // Global.TratarErroW, and Salvar then returns false.
            try
            {
                // Valida a entrada dos campos
                if (ValidarEntrada())
                {
                    // verifica se a Conexão é válida
                    if (DbCon != null)
                    {
                        // No control on the screen maps to this. The ativo column is written as
                        // true on every save.
                        bool ativo = true;

                        // Obtém os dados da tela para gravação no banco
                        var hostProcessoAutomatico = chkProcessoAutomatico.IsChecked == true;
                        // These fields are checked only for emptiness, never for being numeric,
                        // before they are converted here.
                        var tempoCiclo = txtTempoCiclo.Text.ToInt32();
                        var timeout = txtTimeout.Text.ToInt32();
                        var urlServico = txtFonteServico.Text;

                        var refazerCargaDados = chkRefazerCargaDados.IsChecked == true;
                        var enviarCargaParametros = chkEnviarCargaParametros.IsChecked == true;
                        var enviarCargaDados = chkEnviarCargaDados.IsChecked == true;
                        var enviarCargaProdutos = chkEnviarCargaProdutos.IsChecked == true;
                        // The integration flags are integer columns. CarregarDados turns them back
                        // into check-box states with ToBool.
                        int integraPdvSolus = (chkPDVSolus.IsChecked == true).ToInt16();
                        int integraPdvFRG = (chkPDVFRG.IsChecked == true).ToInt16();
                        var dirArqIntegraPDVFRG = txtDirCsv.Text;

                        // The company id written is the value returned by
                        // BsEmpresa.InsereEmpresaPadraoBanco. It is not the IdEmpresa read in
                        // CarregarDados.
                        var nIdEmpresa = BsEmpresa.InsereEmpresaPadraoBanco(DbCon);

                        // Prepara um SQL para determinar se existe
                        var sqlCheck = " select * from param_synoza ";

                        // Obtém o DataSet
                        var ds = DbCon.GetDataSet(sqlCheck);

                        // The row count alone decides between UPDATE and INSERT. With no rows, the
                        // first save creates the single parameter row.
                        var cntRows = ds.Tables[0].Rows.Count;

                        // verifica se existe os dados, caso contrário faz um insert
                        sqlCheck = "";

                        // One timestamp from DbCon.GetDateTimeServer is used for both the
                        // insertion and alteration columns.
                        var dateTimeServer = DbCon.GetDateTimeServer();

                        // Faz a inserção dos dados no banco
                        var cmdUpdate = new DatabaseCommand(DbCon);

                        if (cntRows > 0)
                        {
                            // This UPDATE has no WHERE clause, so every row in param_synoza gets
                            // these values. It matches a table that holds a single parameter row.
                            // A filter would be needed if the table ever held more than one row.
                            sqlCheck = "update param_synoza set " +
                                                    " id_empresa= @id_empresa, " +
                                                    " tempo_espera_processo= @tempo_espera_processo, " +
                                                    " tempo_maximo_processo= @tempo_maximo_processo, "+
                                                    "refazer_carga_dados = @refazer_carga_dados, "+
                                                    " envia_carga_parametro = @envia_carga_parametro, "+
                                                    " envia_carga_produto = @envia_carga_produto, "+
                                                    " envia_carga_dado = @envia_carga_dado, "+
                                                    " url_srv_synoza= @url_srv_synoza, " +
                                                    " processo_automatico = @processo_automatico, " +
                                                    " ativo= @ativo, " +
                                                    "integra_PDV_Solus = @integra_PDV_Solus, " +
                                                    "integra_PDV_FRG = @integra_PDV_FRG, " +
                                                    "datahora_alteracao= @datahora_alteracao, "+
                                                    "dir_arq_integra_PDV_FRG = @dir_arq_integra_PDV_FRG";
                        }
                        else
                        {
                            sqlCheck = "insert into param_synoza (" +
                                                "id_empresa, " +
                                                "tempo_espera_processo, " +
                                                "tempo_maximo_processo, " +
                                                "refazer_carga_dados, " +
                                                " envia_carga_parametro, "+
                                                "envia_carga_produto, "+
                                                "envia_carga_dado, "+
                                                "ativo, "+
                                                "url_srv_synoza, " +
                                                " datahora_insercao, "+
                                                "datahora_alteracao, "+
                                                "processo_automatico, "+
                                                "integra_PDV_Solus, "+
                                                "integra_PDV_FRG,"+
                                                "dir_arq_integra_PDV_FRG " +
                                                ") values (" +
                                                "@id_empresa, " +
                                                "@tempo_espera_processo, " +
                                                "@tempo_maximo_processo, " +
                                                "@refazer_carga_dados, " +
                                                " @envia_carga_parametro, "+
                                                "@envia_carga_produto, "+
                                                "@envia_carga_dado, "+
                                                "@ativo, "+
                                                "@url_srv_synoza, " +
                                                " @datahora_insercao, "+
                                                "@datahora_alteracao, "+
                                                "@processo_automatico, "+
                                                "@integra_PDV_Solus, "+
                                                "@integra_PDV_FRG," +
                                                "@dir_arq_integra_PDV_FRG"+
                                                ") ";

                            // Only the INSERT sets the insertion timestamp. The UPDATE leaves the
                            // stored one untouched and changes only datahora_alteracao.
                            cmdUpdate.Parameters["@datahora_insercao"] = dateTimeServer;
                        }
                        // The command text is chosen above. The shared parameters are then filled
                        // for either statement.
                        cmdUpdate.CommandText = sqlCheck;
                        cmdUpdate.Parameters["@id_empresa"] = nIdEmpresa;
                        cmdUpdate.Parameters["@tempo_espera_processo"] = tempoCiclo;
                        cmdUpdate.Parameters["@tempo_maximo_processo"] = timeout;
                        cmdUpdate.Parameters["@ativo"] = ativo;
                        cmdUpdate.Parameters["@datahora_alteracao"] = dateTimeServer;
                        cmdUpdate.Parameters["@url_srv_synoza"] = "net.tcp://localhost:" + urlServico;
                        cmdUpdate.Parameters["@processo_automatico"] = hostProcessoAutomatico;
                        cmdUpdate.Parameters["@refazer_carga_dados"] = refazerCargaDados;
                        cmdUpdate.Parameters["@envia_carga_parametro"] = enviarCargaParametros;
                        cmdUpdate.Parameters["@envia_carga_produto"] = enviarCargaProdutos;
                        cmdUpdate.Parameters["@envia_carga_dado"] = enviarCargaDados;
                        cmdUpdate.Parameters["@integra_PDV_Solus"] = integraPdvSolus;
                        cmdUpdate.Parameters["@integra_PDV_FRG"] = integraPdvFRG;
                        cmdUpdate.Parameters["@dir_arq_integra_PDV_FRG"] = dirArqIntegraPDVFRG;

                        var resultado = cmdUpdate.ExecuteNonQuery();

                        // A save counts as successful when at least one row is affected. Because
                        // the UPDATE touches every row, the count can be greater than 1.
                        alterou = resultado > 0;

                        // Verifica se gravou 
                        if (alterou)
                        {
                            MessageBox.Show("Salvo com sucesso!", "Atenção", MessageBoxButton.OK, MessageBoxImage.Information);
                        }
                        else
                        {
                            MessageBox.Show("Houveram erros ao salvar configuração!", "Atenção", MessageBoxButton.OK, MessageBoxImage.Error);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                Global.TratarErroW(e);
            }

            return alterou;
        }

        /// <summary>
        /// Evento para carregar o formulário
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void UcServicoSrv_Loaded(object sender, RoutedEventArgs e)
        {
            try
            {
                // verifica se passou pelo evento load
                if (!passouLoad)
                {
                    // The flag is set before the setup calls, so a failure in them is not retried
                    // on a later Loaded.
                    passouLoad = true;

                    // Define o log
                    Global.DefinirLog();

                    // Define o trata erro
                    Global.DefinirTrataErro();
                    // Sets the initial state of the Procurar button from chkPDVFRG.
                    DesabilitaBotaoProcurar();
                }
            }
            catch (Exception ex)
            {
                // Tratar erro
                Global.TratarErroW(ex);
            }
        }

        private void btnSalvar_Click(object sender, RoutedEventArgs e)
        {
            Salvar();
        }

        private void chkSynozaHabilitado_Checked(object sender, RoutedEventArgs e)
        {
        }

        private void chkSynozaHabilitado_Unchecked(object sender, RoutedEventArgs e)
        {
        }

        private void btnAtualizarTela_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Carrega os dados
                CarregarDados();
            }
            catch (Exception ex)
            {
                // Trata o erro
                Global.TratarErroW(ex);
            }
        }

        private void LocalizaDiretorio()
        {
            try
            {
                // The folder picker comes from Windows Forms, because WPF has no folder-selection
                // dialog.
                var folderCsv = new System.Windows.Forms.FolderBrowserDialog();

                var resultado = folderCsv.ShowDialog();

                // Cancelling the dialog leaves the current folder text unchanged.
                if (resultado == System.Windows.Forms.DialogResult.OK)
                {
                    var dirEnvioCsv = folderCsv.SelectedPath;
                    // The path is passed by ref so FNC.VerificaBarraDir can change it before it is
                    // shown.
                    FNC.VerificaBarraDir(ref dirEnvioCsv);
                    txtDirCsv.Text = dirEnvioCsv;
                }

            }
            catch (Exception ex)
            {
                // Trata o erro
                Global.TratarErroW(ex);
            }
        }

        private void DesabilitaBotaoProcurar()
        {
            // IsChecked is null only in the indeterminate state. In that case the button keeps its
            // current state.
            if (chkPDVFRG.IsChecked != null)
            {
                if (chkPDVFRG.IsChecked.Value)
                {
                    btnProcurar.IsEnabled = true;
                }
                else
                {
                    btnProcurar.IsEnabled = false;
                }
            }
        }

        private void btnProcurar_Click(object sender, RoutedEventArgs e)
        {
            LocalizaDiretorio();
        }

        /// <summary>
        /// Click is raised only by user interaction. It does not fire when CarregarDados sets
        /// IsChecked in code, so the button state changes only here and at load.
        /// </summary>
        private void ChkPDVFRG_OnClick(object sender, RoutedEventArgs e)
        {
            DesabilitaBotaoProcurar();
        }
    }
}
