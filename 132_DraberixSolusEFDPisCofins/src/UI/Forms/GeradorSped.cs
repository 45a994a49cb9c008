/*
 * Runs the EFD-PIS/COFINS bookkeeping for a date range, one stage at a time, from a Windows Forms
 * screen. The constructor puts the connection, parameters and store code into the static Globals,
 * which the hosted stage controls also use. Load builds the column of stage rows and the database
 * context. A click on the generate button checks the period, rebuilds the rows and hosts a
 * ucBloco0 control. That control gets callbacks for progress, enabling the button and the second
 * stage. ExecutarSegundaEtapaEscrituracao then runs clearing, model update, loading, two
 * validations and preparation in a fixed order, each hosted in ucProcessos in turn.
 */
using System;
using System.Data;
using System.Windows.Forms;
using System.Data.SqlClient;
using System.Collections.Generic;
using Draberix.Models;

using Draberix.Solus.Param;
using Draberix.Sql_Assistant;
using Draberix.Database;
using Draberix.Functions;
using Draberix.Dialog;
using Draberix.Report;
using Draberix.Forms;
using System.Linq;


using Draberix.Controls;

namespace Draberix.Solus.EFD.PisCofins.UI.Forms
{
    /// <summary>
    /// Edit form whose General tab holds the generation controls; the Cancel and Confirm toolbar
    /// actions from the base form are hidden and do nothing here.
    /// </summary>
    public class GeradorSped : mdlBaseEdit
    {
        /// <summary>
        /// Status rows shown in pnlEtapas, one per stage. InitializeControls replaces every one of
        /// them with a new instance, so code must reach the current rows through these fields after
        /// each call.
        /// </summary>
        private Draberix.Forms.ucItemList itemListaCarregandoDados;
        private Draberix.Forms.ucItemList itemListaValidacaoDadosBase;
        private Draberix.Forms.ucItemList itemListaValidacaoDadosInfo;
        private Draberix.Forms.ucItemList itemListaPreparacaoDados;
        private Draberix.Forms.ucItemList itemListaSolicitaInformacoes;

        private Draberix.Forms.ucItemList itemListaBloco_0;
        private Draberix.Forms.ucItemList itemListaBloco_A;
        private Draberix.Forms.ucItemList itemListaBloco_C;
        private Draberix.Forms.ucItemList itemListaBloco_D;
        private Draberix.Forms.ucItemList itemListaBloco_F;
        private Draberix.Forms.ucItemList itemListaBloco_M;
        private Draberix.Forms.ucItemList itemListaBloco_1;
        private Draberix.Forms.ucItemList itemListaBloco_9;
        private Draberix.Forms.ucItemList itemListaGeraTxt;

        private Draberix.Forms.ucItemList itemListaSetaNull;

        /// <summary>
        /// Data-preparation control. It is created in ExecutarSegundaEtapaEscrituracao before the
        /// base validation and must be set before PreparaDados runs, which docks and uses it.
        /// </summary>
        private Draberix.Solus.EFD.PisCofins.UI.Controls.ucPopulaDados pd;

        private Draberix.Solus.EFD.PisCofins.UI.Controls.ucDeterminaEcf ucDeterminaEcf;
        private Label lblInfoUsuario;
        private ProgressBar pgbEtapaGeral;
        /// <summary>
        /// FormClosing cancels the close while this is false, so the form stays open whenever
        /// EnabledBotaoGerar(false) has disabled the generate button.
        /// </summary>
        private bool CanCloseForm { get { return btnGerarEscrituracao.Enabled; } }
        private Button btnGerarEscrituracao;
        private Label lblDataFinal;
        private DateTimePicker dtpDataInicial;
        private DateTimePicker dtpDataFinal;
        private Label lblDataInicial;
        private ImageList imglstStatusEtapa;
        private Panel pnlEtapas;
        private TabPage tbTipoDocumento;
        private Draberix.Solus.EFD.PisCofins.UI.Controls.ucTipoDocumento ucTipoDocumento2;
        private Label label1;
        private Label lblPercEtapaGeral;
        private Panel panel1;
        private Draberix.Solus.EFD.PisCofins.UI.Controls.ucDeterminaEcf ucDeterminaEcf1;
        private TabPage tbNotaEntrada;
        private talsatorTabControl talsatorTabControl1;
        private TabPage tcTipoDoc;
        private TabPage tbChaveAcesso;
        private TabPage tbIdentificaEcf;
        private UI.Controls.ucTipoDocumento ucTipoDocumento1;
        private UI.Controls.ucDeterminaEcf ucDeterminaEcf2;
        private UI.Controls.ucChaveAcesso ucChaveAcesso1;
        /// <summary>
        /// Keeps the three auxiliary tab pages so that EnabledBotaoGerar can put them back after
        /// removing them; it stays empty when the parameterless constructor is used.
        /// </summary>
        private TabPage[] controlesTab = new TabPage[0];

        /// <summary>
        /// Blocks a second GerarEscrituracao while one is being set up, for example a click pumped
        /// through Application.DoEvents. It is cleared as soon as the first stage control is in
        /// place, not when the whole run ends.
        /// </summary>
        bool IsExecuting = false;

        private Panel ucProcessos;
        private RichTextBox rtxtErros;
        private TabPage tbCorrecao;
        private TabControl tabControl1;
        private TabPage tabPage2;
        private TabPage tabPage3;
        private TabPage tbvpdv;
        private Draberix.Solus.EFD.PisCofins.UI.Controls.ucTipoDocumento ucTipoDocumento3;
        private Draberix.Solus.EFD.PisCofins.UI.Controls.ucDeterminaEcf ucDeterminaEcf3;
        private UI.Controls.ucCorrecaoEntradaNota ucCorrecaoEntradaNota1;
        private UI.Controls.ucCorrecaoEmissaoNota ucCorrecaoEmissaoNota1;
        private UI.Controls.ucCorrecaoVendaPDV ucCorrecaoVendaPDV1;
        private CheckBox chkSetaTodosParaNull;

        private System.ComponentModel.IContainer components = null;

        public GeradorSped()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Globals must be filled here, before Load, because OnLoad reads Globals.db and
        /// Globals.par to build the context and open the sales parameters.
        /// </summary>
        public GeradorSped(DatabaseConnection dbConnection, Parametros param, int CodLoja)
        {
            InitializeComponent();

            Globals.CodLoJa = CodLoja;

            Globals.db = dbConnection;
            Globals.dbu = new dbUtils(dbConnection);
            Globals.par = param;



            // Looks the pages up by Name in tcEdit, where InitializeComponent has just added them.
            // Keeping the references lets them be removed and added again later.
            controlesTab =new TabPage[]
            {
                tcEdit.TabPages[tbNotaEntrada.Name],
                 tcEdit.TabPages[tbIdentificaEcf.Name],
                 tcEdit.TabPages[tbCorrecao.Name]
            };
        }

        /// <summary>
        /// Builds a new status row for every stage, all with the same constructor arguments except
        /// the caption, and a description height of 24. OnLoad calls it and so does every run,
        /// which throws away the previous rows and their states.
        /// </summary>
        private void InitializeControls()
        {
            int itemlistDescrHeigth = 24;

            //Solicitando zerar dados.
            this.itemListaSetaNull = new Draberix.Forms.ucItemList(6, "Limpando informações", DockStyle.Top, "", null, true);
            this.itemListaSetaNull.ItemDescriptionHeigth = itemlistDescrHeigth;

            //Carregando dados iniciais
            this.itemListaCarregandoDados =
                new Draberix.Forms.ucItemList(6, "Carregando Dados", DockStyle.Top, "", null, true);
            this.itemListaCarregandoDados.ItemDescriptionHeigth = itemlistDescrHeigth;

            //Validando cadastros da base de dados
            this.itemListaValidacaoDadosBase =
                new Draberix.Forms.ucItemList(6, "Validando Cadastros", DockStyle.Top, "", null, true);
            this.itemListaValidacaoDadosBase.ItemDescriptionHeigth = itemlistDescrHeigth;


            //Preparação (cópia) dos dados principais
            this.itemListaPreparacaoDados =
                new Draberix.Forms.ucItemList(6, "Preparando Dados", DockStyle.Top, "", null, true);
            this.itemListaPreparacaoDados.ItemDescriptionHeigth = itemlistDescrHeigth;

            //Validando registros
            this.itemListaValidacaoDadosInfo =
                new Draberix.Forms.ucItemList(6, "Validando Registros", DockStyle.Top, "", null, true);
            this.itemListaValidacaoDadosInfo.ItemDescriptionHeigth = itemlistDescrHeigth;

            //Solicitando os dados para execução
            this.itemListaSolicitaInformacoes =
                new Draberix.Forms.ucItemList(6, "Solicitando Dados", DockStyle.Top, "", null, true);
            this.itemListaSolicitaInformacoes.ItemDescriptionHeigth = itemlistDescrHeigth;

            //Bloco 0
            itemListaBloco_0 = new Draberix.Forms.ucItemList(6, "Escriturando Bloco 0", DockStyle.Top, "", null, true);
            itemListaBloco_0.ItemDescriptionHeigth = itemlistDescrHeigth;

            //Bloco A
            itemListaBloco_A = new Draberix.Forms.ucItemList(6, "Escriturando Bloco A", DockStyle.Top, "", null, true);
            itemListaBloco_A.ItemDescriptionHeigth = itemlistDescrHeigth;

            //Bloco C
            itemListaBloco_C = new Draberix.Forms.ucItemList(6, "Escriturando Bloco C", DockStyle.Top, "", null, true);
            itemListaBloco_C.ItemDescriptionHeigth = itemlistDescrHeigth;

            //Bloco D
            itemListaBloco_D = new Draberix.Forms.ucItemList(6, "Escriturando Bloco D", DockStyle.Top, "", null, true);
            itemListaBloco_D.ItemDescriptionHeigth = itemlistDescrHeigth;

            //Bloco F
            itemListaBloco_F = new Draberix.Forms.ucItemList(6, "Escriturando Bloco F", DockStyle.Top, "", null, true);
            itemListaBloco_F.ItemDescriptionHeigth = itemlistDescrHeigth;

            //Bloco M
            itemListaBloco_M = new Draberix.Forms.ucItemList(6, "Escriturando Bloco M", DockStyle.Top, "", null, true);
            itemListaBloco_M.ItemDescriptionHeigth = itemlistDescrHeigth;

            //Bloco 1
            itemListaBloco_1 = new Draberix.Forms.ucItemList(6, "Escriturando Bloco 1", DockStyle.Top, "", null, true);
            itemListaBloco_1.ItemDescriptionHeigth = itemlistDescrHeigth;

            //Bloco 9
            itemListaBloco_9 = new Draberix.Forms.ucItemList(6, "Escriturando Bloco 9", DockStyle.Top, "", null, true);
            itemListaBloco_9.ItemDescriptionHeigth = itemlistDescrHeigth;

            //Geração do Arquivo .txt
            itemListaGeraTxt = new Draberix.Forms.ucItemList(6, "Finalizando Escrituração", DockStyle.Top, "", null, true);
            itemListaGeraTxt.ItemDescriptionHeigth = itemlistDescrHeigth;

        }

        /// <summary>
        /// Replaces the error box text rather than appending to it, so only the latest message
        /// shows. It swallows its own exceptions, so the catch blocks that call it cannot throw
        /// again through it.
        /// </summary>
        private void MostrarMensagemErro(string mensagem)
        {
            try
            {
                rtxtErros.Clear();
                rtxtErros.AppendText(mensagem);
                rtxtErros.Visible = true;
            }
            catch
            {

            }
        }

        /// <summary>
        /// Advances the overall progress bar without making the caller wait. A new thread does
        /// nothing but marshal the update onto the UI thread with Invoke. Each call therefore
        /// returns at once and its increment lands a moment later.
        /// </summary>
        private void IncrementarBarraProgressoGeral(int valueToIncrement)
        {
            try
            {

                System.Threading.Thread new_thread =
                    new System.Threading.Thread((System.Threading.ThreadStart)delegate
                                                                                  {
                                                                                      Action action = delegate()
                                                                                                        {

                                                                                                            pgbEtapaGeral.Increment
                                                                                                                (
                                                                                                                valueToIncrement);
                                                                                                            var progressStatus =
                                                                                                                Draberix.Class.ConvertValue.ToInt(
                                                                                                                    pgbEtapaGeral
                                                                                                                        .Value);
                                                                                                            var maxProgress =
                                                                                                                pgbEtapaGeral
                                                                                                                    .
                                                                                                                    Maximum;
                                                                                                            // Integer percentage of the bar's maximum. With the
                                                                                                            // maximum of 15 set by GerarEscrituracao, a value of
                                                                                                            // 1 shows 1*100/15 = 6 %, 3 shows 20 % and 15 shows
                                                                                                            // 100 %.
                                                                                                            this.
                                                                                                                lblPercEtapaGeral
                                                                                                                    .Text =
                                                                                                                (progressStatus*
                                                                                                                 100/
                                                                                                                 maxProgress) +
                                                                                                                " %";

                                                                                                            GC.Collect();
                                                                                                            GC.
                                                                                                                WaitForPendingFinalizers
                                                                                                                ();
                                                                                                            GC.Collect();
                                                                                                            this.Refresh();
                                                                                                        };

                                                                                      // Controls may only be updated on the thread that
                                                                                      // created them, so the worker hands the delegate to
                                                                                      // the UI thread and blocks until it has run.
                                                                                      Invoke(action); // runs the delegate
                                                                                  });
                new_thread.Start();

            }
            catch
            {
            }
        }

        /// <summary>
        /// One switch between the idle and running states of the screen, also handed to ucBloco0 as
        /// a callback. While running, the button, date pickers and checkbox are disabled and the
        /// waiting label shows. The three auxiliary tabs are also removed while running and added
        /// back when enabled again.
        /// </summary>
        private void EnabledBotaoGerar(bool enabled)
        {
            lblInfoUsuario.Visible = !enabled;
            btnGerarEscrituracao.Enabled = enabled;

            dtpDataInicial.Enabled = dtpDataFinal.Enabled = enabled;

            chkSetaTodosParaNull.Enabled = enabled;
            // Unchecking on re-enable means a full clear needs a new password prompt on the next
            // run. The CheckedChanged handler only prompts on checking, so this line opens no
            // login dialog.
            if (enabled)
                chkSetaTodosParaNull.Checked = false;

            try
            {
                if (enabled)
                {
                    // The IndexOf checks keep a page from being added twice when the form is
                    // enabled while the pages are already shown.
                    if (tcEdit.TabPages.IndexOf(tbNotaEntrada) < 0)
                    {
                        tcEdit.TabPages.Add(controlesTab.FirstOrDefault(c => c.Name.Equals(tbNotaEntrada.Name)));
                    }

                    if (tcEdit.TabPages.IndexOf(tbIdentificaEcf) < 0)
                    {
                        tcEdit.TabPages.Add(controlesTab.FirstOrDefault(c => c.Name.Equals(tbIdentificaEcf.Name)));
                    }
                    if (tcEdit.TabPages.IndexOf(tbCorrecao) < 0)
                    {
                        tcEdit.TabPages.Add(controlesTab.FirstOrDefault(c => c.Name.Equals(tbCorrecao.Name)));
                    }
                }
                else
                {
                    // Pages are removed through the name lookup, and only when present, so calling
                    // this twice with false does nothing the second time.
                    if (tcEdit.TabPages.IndexOf(tbNotaEntrada) >= 0)
                    {
                        tcEdit.TabPages.Remove(tcEdit.TabPages[tbNotaEntrada.Name]);
                    }

                    if (tcEdit.TabPages.IndexOf(tbIdentificaEcf) >= 0)
                    {
                        tcEdit.TabPages.Remove(tcEdit.TabPages[tbIdentificaEcf.Name]);
                    }
                    if (tcEdit.TabPages.IndexOf(tbCorrecao) >= 0)
                    {
                        tcEdit.TabPages.Remove(tcEdit.TabPages[tbCorrecao.Name]);
                    }
                }
            }
            catch
            {
            }


        }

        /// <summary>
        /// First stage of a run, started by the button. It needs a valid period and no run already
        /// being set up. It copies the dates into Globals, rebuilds the status rows, resets the bar
        /// and hosts ucBloco0. Work after that goes through the callbacks given to ucBloco0,
        /// including ExecutarSegundaEtapaEscrituracao.
        /// </summary>
        private void GerarEscrituracao()
        {
            if (validaPeriodo())
            {
                if (!IsExecuting)
                {
                    IsExecuting = true;

                    InitializeControls();
                    Globals.DtInicial = dtpDataInicial.Value.Date;
                    Globals.DtFinal = dtpDataFinal.Value.Date;

                    pnlEtapas.Controls.Clear();
                    // Only these three new rows get image index 6 explicitly; the rest keep the
                    // index their constructor gave them.
                    this.itemListaPreparacaoDados.ImageIndex = 6;
                    this.itemListaValidacaoDadosBase.ImageIndex = 6;
                    this.itemListaSolicitaInformacoes.ImageIndex = 6;
                    Application.DoEvents();
                    rtxtErros.Visible = false;

                    // The bar reaches 100 % only after fifteen increments.
                    // ExecutarSegundaEtapaEscrituracao adds at most five of them.
                    pgbEtapaGeral.Maximum = 15;
                    pgbEtapaGeral.Value = 0;
                    lblPercEtapaGeral.Text = "0 %";

                    ucProcessos.Controls.Clear();
                    // Listed bottom-up on purpose. With Dock Top, the last control in the
                    // collection docks first, so the screen shows Solicitando Dados at the top and
                    // Finalizando Escrituração at the bottom. Unlike the load-time list, this one
                    // includes the Limpando row.
                    pnlEtapas.Controls.AddRange(new Control[]
                                                    {
                                                        itemListaGeraTxt,
                                                        itemListaBloco_9,
                                                        itemListaBloco_1,
                                                        itemListaBloco_M,
                                                        itemListaBloco_F,
                                                        itemListaBloco_D,
                                                        itemListaBloco_C,
                                                        itemListaBloco_A,
                                                        itemListaBloco_0,
                                                        itemListaValidacaoDadosInfo,
                                                        itemListaPreparacaoDados,
                                                        itemListaValidacaoDadosBase,
                                                        itemListaCarregandoDados,
                                                        itemListaSetaNull,
                                                        itemListaSolicitaInformacoes
                                                    });

                    try
                    {
                        //Refresh na conexao
                        Globals.DBSOLUS.Refresh();
                        Globals.DBSOLUSQueries.Refresh();

                        itemListaSolicitaInformacoes.ImageIndex = 4;
                        ucProcessos.Controls.Clear();

                        Application.DoEvents();



                        // Same rows in the same order as the panel, except
                        // itemListaValidacaoDadosInfo, which ucBloco0 does not receive.
                        List<ucItemList> itensEscrituracao = new List<ucItemList>();
                        itensEscrituracao.AddRange(new ucItemList[]
                                                       {
                                                           itemListaGeraTxt,
                                                           itemListaBloco_9,
                                                           itemListaBloco_1,
                                                           itemListaBloco_M,
                                                           itemListaBloco_F,
                                                           itemListaBloco_D,
                                                           itemListaBloco_C,
                                                           itemListaBloco_A,
                                                           itemListaBloco_0,
                                                           itemListaPreparacaoDados,
                                                           itemListaValidacaoDadosBase,
                                                           itemListaCarregandoDados,
                                                           itemListaSetaNull,
                                                           itemListaSolicitaInformacoes
                                                       });

                        // ucBloco0 receives the rows and three callbacks: bar increments, button
                        // enabling, and the bool-returning second stage, which tells whether the
                        // run may go on.
                        Draberix.Solus.EFD.PisCofins.UI.Controls.ucBloco0 ubBloco0 =
                            new Draberix.Solus.EFD.PisCofins.UI.Controls.ucBloco0(
                                                                                itensEscrituracao, 
                                                                                IncrementarBarraProgressoGeral, 
                                                                                EnabledBotaoGerar,
                                                                                ExecutarSegundaEtapaEscrituracao);

                        // Lets ucBloco0 copy the current picker dates into Globals again.
                        ubBloco0.DefineDataInicioFimEscrituracao =
                            DefineDataInicioFimEscrituracao;

                        ubBloco0.Dock = DockStyle.Top;
                        ucProcessos.Controls.Add(ubBloco0);

                        Application.DoEvents();

                    }
                    catch (Exception e)
                    {
                        // If setup fails, the screen is put back in the idle state before the
                        // error is logged and shown, so the user can retry.
                        EnabledBotaoGerar(true);
                        Globals.log.Save(e);
                        MostrarMensagemErro(e.Message);

                    }

                    // Reached on success and on failure alike, so a failed setup never leaves
                    // further clicks blocked.
                    IsExecuting = false;

                }
            }

        }

        /// <summary>
        /// Copies the picker dates, with the time dropped, into Globals.DtInicial and
        /// Globals.DtFinal, the same values GerarEscrituracao sets at the start of a run.
        /// </summary>
        public void DefineDataInicioFimEscrituracao()
        {
            Globals.DtInicial = dtpDataInicial.Value.Date;
            Globals.DtFinal = dtpDataFinal.Value.Date;
        }
        
        
        /// <summary>
        /// Probes the connection with a TableExists call and checks ErrorInSql. An error flag
        /// becomes an exception so that the caller's catch re-enables the screen and shows the
        /// message.
        /// </summary>
        private void VerificarConexaoBanco()
        {
            Globals.db.TableExists("");
            if (Globals.db.ErrorInSql )
            {
                throw new ArgumentException("Não foi possível se conectar com a base de dados.\r\n");
            }
        }

        /// <summary>
        /// Runs the data stages in a fixed order: connection check, clearing, model-code update,
        /// loading, base validation, preparation and record validation. Each stage that needs the
        /// database gets a fresh connection probe before it. Any failed validation or preparation
        /// re-enables the button and returns false; an exception does the same after logging. When
        /// Globals.somenteReport is set, every stage is skipped and true is returned.
        /// </summary>
        private bool ExecutarSegundaEtapaEscrituracao()
        {

            try
            {
                if (!Globals.somenteReport)
                {
                    VerificarConexaoBanco();
                    SetaParaNULL();
                    // SetaParaNULL and CarregarDados catch their own errors, so the bar still
                    // advances after one of them has failed and shown its message.
                    IncrementarBarraProgressoGeral(1);

                    // Dates are passed as yyyyMMdd with the invariant culture, so the SQL text
                    // does not depend on the machine's regional format.
                    ValidaModeloDoc(
                        this.dtpDataInicial.Value.ToString("yyyyMMdd", System.Globalization.CultureInfo.InvariantCulture),
                        this.dtpDataFinal.Value.ToString("yyyyMMdd", System.Globalization.CultureInfo.InvariantCulture));

                    CarregarDados();
                    IncrementarBarraProgressoGeral(1);
                    //valida dados para proseguir ou não com a escrituração do arquivo
                    VerificarConexaoBanco();
                    // pd is created with the raw picker values, time included, before validation.
                    // Its MustExecute then decides whether PreparaDados runs.
                    pd = new Controls.ucPopulaDados(dtpDataInicial.Value, dtpDataFinal.Value, itemListaPreparacaoDados, "");

                    DataSet dsRelatorioErros = new DataSet();
                    // The out parameter replaces the DataSet created just above; the error report
                    // itself is shown inside ValidarIntegridadeDadosBase.
                    bool ret = ValidarIntegridadeDadosBase(out dsRelatorioErros);
                    IncrementarBarraProgressoGeral(1);
                    if (!ret)
                    {
                        EnabledBotaoGerar(true);
                        return false;
                    }

                    VerificarConexaoBanco();
                    // Both branches advance the bar by one. When no preparation is needed, the row
                    // gets image index 0, the same index a successful validation sets.
                    if (pd.MustExecute)
                    {
                        bool preparou = PreparaDados();
                        IncrementarBarraProgressoGeral(1);
                        if (!preparou)
                        {
                            EnabledBotaoGerar(true);
                            return false;
                        }
                    }
                    else
                    {
                        IncrementarBarraProgressoGeral(1);
                        this.itemListaPreparacaoDados.ImageIndex = 0;
                    }



                    //valida novamente
                    VerificarConexaoBanco();
                    dsRelatorioErros = new DataSet();
                    // Record validation runs after preparation, so it checks the prepared data and
                    // not the raw base.
                    bool retorno = ValidarIntegridadeDadosInfo(out dsRelatorioErros);
                    IncrementarBarraProgressoGeral(1);
                    if (!retorno)
                    {
                        EnabledBotaoGerar(true);
                        return false;
                    }
                }
                return true;
            }
            catch (Exception e)
            {
                EnabledBotaoGerar(true);
                Globals.log.Save(e);
                MostrarMensagemErro(e.Message);

            }
            return false;
        }

        /// <summary>
        /// Fills an empty or null MODELO_DOC on VDAPDV rows in the period that have coo &gt; 0,
        /// tipo = 1 and CODMOVIMENTO = 100. Rows without an access key get '2D'. Rows with a key
        /// longer than one character get '59' when SERIE &lt; 1 and '65' when SERIE &gt; 1, so
        /// keyed rows with SERIE exactly 1 are left as they are. Rows that already have a code are
        /// not touched, so repeating the update changes nothing. Failures are only logged and the
        /// run goes on.
        /// </summary>
        private void ValidaModeloDoc(string dataInicial, string dataFinal)
        {
            try
            {

                string strSelectecf =
                    "update VDAPDV set MODELO_DOC = '2D' where (MODELO_DOC = '' or MODELO_DOC is null) and coo > 0 and tipo = 1 and CODMOVIMENTO = 100 and DTEMISSAO >= '" +
                    dataInicial + "' and DTEMISSAO <= '" + dataFinal + "' and (CHAVE_ACESSO = '' or CHAVE_ACESSO is null)";
                string strSelectnfceNotaLocalEstadual =
                    "update VDAPDV set MODELO_DOC = '59' where (MODELO_DOC = '' or MODELO_DOC is null) and coo > 0 and tipo = 1 and CODMOVIMENTO = 100 and DTEMISSAO >= '" +
                    dataInicial + "' and DTEMISSAO <= '" + dataFinal + "' and LEN(CHAVE_ACESSO) > 1 and SERIE < 1";
                string strSelectnfceNotaLocalEstadualMS =
                    "update VDAPDV set MODELO_DOC = '65' where (MODELO_DOC = '' or MODELO_DOC is null) and coo > 0 and tipo = 1 and CODMOVIMENTO = 100 and DTEMISSAO >= '" +
                    dataInicial + "' and DTEMISSAO <= '" + dataFinal + "' and LEN(CHAVE_ACESSO) > 1 and SERIE > 1";

                Globals.DBSOLUS.ExecuteNonQuery(strSelectecf);
                Globals.DBSOLUS.ExecuteNonQuery(strSelectnfceNotaLocalEstadual);
                Globals.DBSOLUS.ExecuteNonQuery(strSelectnfceNotaLocalEstadualMS);
            }
            catch (Exception ex)
            {

                Globals.gravaLog("Erro no método ValidaModeloDoc" + ex.Message);
            }
            
            
        }

        /// <summary>
        /// Hosts a ucValidaInfo for the period and calls ValidarInformacoes. Success gives the row
        /// image 0 and true. Failure gives image 2, offers the error report and returns false. An
        /// exception gives image 1 and returns false after logging and showing it.
        /// </summary>
        private bool ValidarIntegridadeDadosInfo(out DataSet dsRelatorioErros)
        {
            dsRelatorioErros = new DataSet();
            try
            {
                this.itemListaValidacaoDadosInfo.ImageIndex = 4;
                ucProcessos.Controls.Clear();

                Application.DoEvents();

                Draberix.Solus.EFD.PisCofins.UI.Controls.ucValidaInfo uc =
                    new Controls.ucValidaInfo(
                    dtpDataInicial.Value, 
                    dtpDataFinal.Value, 
                    itemListaValidacaoDadosInfo,
                    "");

                uc.Dock = DockStyle.Top;
                ucProcessos.Controls.Add(uc);

                Application.DoEvents();

                dsRelatorioErros.Clear();

                if (uc.ValidarInformacoes(out dsRelatorioErros))
                {
                    this.itemListaValidacaoDadosInfo.ImageIndex = 0;
                    return true;
                }
                else
                {
                    this.itemListaValidacaoDadosInfo.ImageIndex = 2;

                    string msg = " Existem erros de validação, deseja exibir o relatório? \n";
                    // Tables[0] of the returned set holds the error rows. Above 50,000 rows the
                    // question also says that the limit was reached.
                    if (dsRelatorioErros.Tables[0].Rows.Count > 50000)
                    {
                        msg += " O número máximo de 50.000 erros foi atingido. ";
                    }

                    if (Msg.Question(msg))
                    {
                        // Above 50,000 rows the report gets a new set built by
                        // ValidaInfo.CriaDataSet. It is filled from indexes 0 through 48,998 by
                        // copying ItemArray values, so it holds 49,999 rows.
                        if (dsRelatorioErros.Tables[0].Rows.Count > 50000) 
                        {
                            Draberix.Solus.EFD.PisCofins.Services.ValidaInfo validInfo = new Draberix.Solus.EFD.PisCofins.Services.ValidaInfo();
                            DataSet cloneDataSet = new DataSet();

                            cloneDataSet = validInfo.CriaDataSet();
                            for (int i = 0; i < 49999; i++)
                            {
                                DataRow drRow = dsRelatorioErros.Tables[0].Rows[i];
                                cloneDataSet.Tables[0].Rows.Add(drRow.ItemArray);
                            }
                            ExibeRelatorio(cloneDataSet);
                        }
                        else
                        {
                            ExibeRelatorio(dsRelatorioErros);
                        }
                             
                            
                            
                    }

                    // The validation control stays in ucProcessos after failure. Hooking its
                    // MostrarRelatorio and enabling its button lets the user open the report again
                    // later.
                    uc.MostrarRelatorio += ExibeRelatorio;
                    uc.SetEnableBotaorelatorio(true);
                    return false;
                }
            }
            catch (Exception e)
            {
                this.itemListaValidacaoDadosInfo.ImageIndex = 1;
                Globals.log.Save(e);
                MostrarMensagemErro(e.Message);

            }
            return false;
        }

        /// <summary>
        /// Same pattern as ValidarIntegridadeDadosInfo, using ValidarCadastroBase and
        /// itemListaValidacaoDadosBase, but with no row limit: the whole error set goes to the
        /// report.
        /// </summary>
        private bool ValidarIntegridadeDadosBase(out DataSet dsRelatorioErros)
        {
            dsRelatorioErros = new DataSet();
            try
            {

                this.itemListaValidacaoDadosBase.ImageIndex = 4;

                ucProcessos.Controls.Clear();

                Application.DoEvents();

                Draberix.Solus.EFD.PisCofins.UI.Controls.ucValidaInfo uc =
                    new Controls.ucValidaInfo(
                    dtpDataInicial.Value, 
                    dtpDataFinal.Value, 
                    itemListaValidacaoDadosBase,
                    "");

                uc.Dock = DockStyle.Top;
                ucProcessos.Controls.Add(uc);
                Application.DoEvents();

                dsRelatorioErros.Clear();
                if (uc.ValidarCadastroBase(out dsRelatorioErros, ""))
                {
                    this.itemListaValidacaoDadosBase.ImageIndex = 0;
                    return true;
                }
                else
                {
                    this.itemListaValidacaoDadosBase.ImageIndex = 2;

                    if (Msg.Question("Existem erros no cadastro base, deseja exibir o relatório?"))
                    {
                        ExibeRelatorio(dsRelatorioErros);
                    }

                    uc.MostrarRelatorio += ExibeRelatorio;
                    uc.SetEnableBotaorelatorio(true);
                    return false;
                }
            }
            catch (Exception e)
            {
                this.itemListaValidacaoDadosBase.ImageIndex = 1;
                Globals.log.Save(e);
                MostrarMensagemErro(e.Message);

            }
            return false;
        }

        /// <summary>
        /// Used both directly and as the MostrarRelatorio handler. The connection is passed to the
        /// report library before the named report is shown with the given set.
        /// </summary>
        private void ExibeRelatorio(DataSet dsRelatorio)
        {
            //Passa a conexão para a DLL de relatório
            Draberix.Report.Reports.Conectar(Globals.db);
            Draberix.Report.Reports.Exibir("Erros_Preenchimento_PIS_COFINS.dll", dsRelatorio);
        }

        /// <summary>
        /// Hosts ucCarregandoDados in the process panel while it loads and clears the panel
        /// afterwards. Errors are logged and shown but not rethrown, so
        /// ExecutarSegundaEtapaEscrituracao goes on to its next stage.
        /// </summary>
        private void CarregarDados()
        {
            try
            {
                ucProcessos.Controls.Clear();

                Application.DoEvents();

                Draberix.Solus.EFD.PisCofins.UI.Controls.ucCarregandoDados ucCarregandoDados1 =
                    new Controls.ucCarregandoDados(itemListaCarregandoDados);
                ucCarregandoDados1.Dock = DockStyle.Top;
                ucProcessos.Controls.Add(ucCarregandoDados1);
                Application.DoEvents();
                ucCarregandoDados1.CarregarDados(null);

                ucProcessos.Controls.Clear();
            }
            catch (Exception e)
            {
                Globals.log.Save(e);
                MostrarMensagemErro(e.Message);

            }

        }

        /// <summary>
        /// Warnings from pd do not fail the step. They are shown in the error box, true is
        /// returned and the run goes on.
        /// </summary>
        private bool PreparaDados()
        {
            try
            {
                ucProcessos.Controls.Clear();

                Application.DoEvents();
                pd.Dock = DockStyle.Top;
                ucProcessos.Controls.Add(pd);

                Application.DoEvents();

                // The panel is cleared only after PopularDados returns. If it throws, pd stays
                // visible next to the error message.
                pd.PopularDados();

                if (!string.IsNullOrEmpty(pd.Avisos))
                {
                    MostrarMensagemErro(pd.Avisos);
                }

                ucProcessos.Controls.Clear();
                return true;
            }
            catch (Exception e)
            {
                Globals.log.Save(e);
                MostrarMensagemErro(e.Message);

            }
            return false;
        }

        /// <summary>
        /// Runs once on Load. It shows the stage rows without the Limpando row, sets both pickers
        /// to the server date, creates the DBSOLUS context from Globals.db and opens the sales
        /// parameters. Any exception is only logged, so the steps after the failing one are skipped
        /// without any message to the user.
        /// </summary>
        private void OnLoad()
        {
            try
            {
                pnlEtapas.Controls.Clear();
                this.InitializeControls();
                pnlEtapas.Controls.AddRange(new Control[]
                                                {
                                                    itemListaGeraTxt,
                                                    itemListaBloco_9,
                                                    itemListaBloco_1,
                                                    itemListaBloco_M,
                                                    itemListaBloco_F,
                                                    itemListaBloco_D,
                                                    itemListaBloco_C,
                                                    itemListaBloco_A,
                                                    itemListaBloco_0,
                                                    itemListaValidacaoDadosInfo,
                                                    itemListaPreparacaoDados,
                                                    itemListaValidacaoDadosBase,
                                                    itemListaCarregandoDados,
                                                    itemListaSolicitaInformacoes
                                                });
                // Setting dtpDataInicial raises ValueChanged, which raises dtpDataFinal.MinDate to
                // the same date before dtpDataFinal is assigned.
                var dateMonth = Globals.db.DateTimeServer();

                dtpDataInicial.Value = dateMonth;
                dtpDataFinal.Value = dateMonth;
                dtpDataInicial.Select();
                lblInfoUsuario.Visible = false;

                // GerarEscrituracao later calls Globals.DBSOLUS.Refresh, so the context created
                // here must exist before the first run.
                Globals.DBSOLUS = new Draberix.Solus.Entity.Contexts.DBSOLUSContext(Globals.db.BaseType, Globals.db.ServerName, Globals.db.Database, Globals.db.ConnectionParams[3], Globals.db.ConnectionParams[4]);
                Globals.par.Vendas.Open();


                AssemblyInfo assemblyInfo = new AssemblyInfo();

                this.Text = this.Text + " - Versão : " + assemblyInfo.Version;

            }
            catch (Exception e)
            {
                Globals.log.Save(e);

            }
        }

        /// <summary>
        /// Asks for an administrator login when the clear-all option is checked. A failed login
        /// unchecks the box, which fires CheckedChanged again but does not prompt, because the box
        /// is now unchecked.
        /// </summary>
        private void solicitaSenha()
        {
            LoginAdm fLoginAdm = new LoginAdm(Globals.db, Globals.dbu);
            if (!fLoginAdm.Show())
                chkSetaTodosParaNull.Checked = false;
            //verificando se o botao gerar escrituração já pode ser selecionado.
            if (btnGerarEscrituracao.CanSelect)
                btnGerarEscrituracao.Select();
        }

        /// <summary>
        /// Hosts ucSetaParaNULL for Globals.DtInicial through Globals.DtFinal, set by
        /// GerarEscrituracao. It passes the checkbox state and handles its own errors the same way
        /// CarregarDados does.
        /// </summary>
        private void SetaParaNULL()
        {
            try
            {
                ucProcessos.Controls.Clear();

                Application.DoEvents();

                Draberix.Solus.EFD.PisCofins.UI.Controls.ucSetaParaNULL ucSetaParaNULL =
                    new Controls.ucSetaParaNULL(Globals.DtInicial, Globals.DtFinal, itemListaSetaNull);
                ucSetaParaNULL.Dock = DockStyle.Top;
                ucProcessos.Controls.Add(ucSetaParaNULL);
                Application.DoEvents();

                ucSetaParaNULL.SetarInformacoes(chkSetaTodosParaNull.Checked);

                ucProcessos.Controls.Clear();
            }
            catch (Exception e)
            {
                Globals.log.Save(e);
                MostrarMensagemErro(e.Message);

            }
        }

        /// <summary>
        /// Accepts the period only when it starts no later than it ends and both dates fall in the
        /// same year. For example, 2023-12-01 to 2024-01-31 is rejected and a single day is
        /// accepted.
        /// </summary>
        private bool validaPeriodo()
        {
            bool retorno = true;
            if (dtpDataInicial.Value.Date > dtpDataFinal.Value.Date)
            {
                Msg.Warning("A data inicial deve ser menor ou igual a data final.");
                return false;
            }
            if (!(dtpDataInicial.Value.Year == dtpDataFinal.Value.Year))
            {
                Msg.Warning("A data inicial e final devem pertencer ao mesmo ano.");
                return false;
            }
            return retorno;
        }
        #region [ Botões da Toolbar ]

        /// <summary>
        /// The inherited Confirm and Cancel buttons are disabled and hidden in InitializeComponent,
        /// so these overrides are left empty.
        /// </summary>
        public override void ToConfirm()
        {
            // n faz nada
        }

        public override void ToCancel()
        {
            // n faz nada
        }

        #endregion

        #region [ Eventos Gerais ]

        private void GeradorSped_Load(object sender, EventArgs e)
        {
            OnLoad();
        }

        private void btnGerarEscrituracao_Click(object sender, EventArgs e)
        {
            GerarEscrituracao();
        }

        /// <summary>
        /// Keeps the final date from going below the initial date. If the new minimum is later than
        /// the current final date, the picker moves its value up to that minimum.
        /// </summary>
        private void dtpDataInicial_ValueChanged(object sender, EventArgs e)
        {
            dtpDataFinal.MinDate = dtpDataInicial.Value;
        }

        #endregion

        /// <summary>
        /// Blocks closing while a run has the generate button disabled.
        /// </summary>
        private void GeradorSped_FormClosing(object sender, FormClosingEventArgs e)
        {
            e.Cancel = !CanCloseForm;
        }

        /// <summary>
        /// Only checking the box asks for the password; unchecking it needs no login.
        /// </summary>
        private void chkSetaTodosParaNull_CheckedChanged(object sender, EventArgs e)
        {
            if (chkSetaTodosParaNull.Checked)
                solicitaSenha();
        }

        /// <summary>
        /// Disposes the designer container, which owns the image list, and then lets the base form
        /// dispose the rest.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout. tbGeneral, tcEdit, btnCancelar and btnConfirmar are inherited from
        /// mdlBaseEdit and are not declared in this class. The three auxiliary tabs are added to
        /// tcEdit here, where the constructor then finds them by name, and both pickers start with
        /// a minimum date of 2012-01-01.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.lblInfoUsuario = new Label();
            this.pgbEtapaGeral = new ProgressBar();
            this.imglstStatusEtapa = new ImageList(this.components);
            this.btnGerarEscrituracao = new Button();
            this.lblDataFinal = new Label();
            this.dtpDataInicial = new DateTimePicker();
            this.dtpDataFinal = new DateTimePicker();
            this.lblDataInicial = new Label();
            this.pnlEtapas = new Panel();
            this.lblPercEtapaGeral = new Label();
            this.label1 = new Label();
            this.panel1 = new Panel();
            this.ucProcessos = new Panel();
            this.rtxtErros = new RichTextBox();
            this.tbNotaEntrada = new TabPage();
            this.talsatorTabControl1 = new talsatorTabControl();
            this.tcTipoDoc = new TabPage();
            this.ucTipoDocumento3 = new Draberix.Solus.EFD.PisCofins.UI.Controls.ucTipoDocumento();
            this.tbChaveAcesso = new TabPage();
            this.ucChaveAcesso1 = new UI.Controls.ucChaveAcesso();
            this.tbIdentificaEcf = new TabPage();
            this.ucDeterminaEcf3 = new Draberix.Solus.EFD.PisCofins.UI.Controls.ucDeterminaEcf();
            this.tbCorrecao = new TabPage();
            this.tabControl1 = new TabControl();
            this.tabPage2 = new TabPage();
            this.ucCorrecaoEntradaNota1 = new UI.Controls.ucCorrecaoEntradaNota();
            this.tabPage3 = new TabPage();
            this.ucCorrecaoEmissaoNota1 = new UI.Controls.ucCorrecaoEmissaoNota();
            this.tbvpdv = new TabPage();
            this.ucCorrecaoVendaPDV1 = new UI.Controls.ucCorrecaoVendaPDV();
            this.chkSetaTodosParaNull = new CheckBox();
            this.tbGeneral.SuspendLayout();
            tcEdit.SuspendLayout();
            this.panel1.SuspendLayout();
            this.tbNotaEntrada.SuspendLayout();
            this.talsatorTabControl1.SuspendLayout();
            this.tcTipoDoc.SuspendLayout();
            this.tbChaveAcesso.SuspendLayout();
            this.tbIdentificaEcf.SuspendLayout();
            this.tbCorrecao.SuspendLayout();
            this.tabControl1.SuspendLayout();
            this.tabPage2.SuspendLayout();
            this.tabPage3.SuspendLayout();
            this.tbvpdv.SuspendLayout();
            this.SuspendLayout();
            // 
            // tbGeneral
            // 
            this.tbGeneral.Controls.Add(this.chkSetaTodosParaNull);
            this.tbGeneral.Controls.Add(this.panel1);
            this.tbGeneral.Controls.Add(this.label1);
            this.tbGeneral.Controls.Add(this.lblPercEtapaGeral);
            this.tbGeneral.Controls.Add(this.pnlEtapas);
            this.tbGeneral.Controls.Add(this.lblInfoUsuario);
            this.tbGeneral.Controls.Add(this.pgbEtapaGeral);
            this.tbGeneral.Controls.Add(this.btnGerarEscrituracao);
            this.tbGeneral.Controls.Add(this.lblDataFinal);
            this.tbGeneral.Controls.Add(this.dtpDataInicial);
            this.tbGeneral.Controls.Add(this.dtpDataFinal);
            this.tbGeneral.Controls.Add(this.lblDataInicial);
            this.tbGeneral.Size = new System.Drawing.Size(705, 501);
            this.tbGeneral.Text = "Escrituração";
            // 
            // tcEdit
            // 
            tcEdit.Controls.Add(this.tbNotaEntrada);
            tcEdit.Controls.Add(this.tbIdentificaEcf);
            tcEdit.Controls.Add(this.tbCorrecao);
            tcEdit.Size = new System.Drawing.Size(713, 527);
            tcEdit.TabIndex = 0;
            tcEdit.Controls.SetChildIndex(this.tbCorrecao, 0);
            tcEdit.Controls.SetChildIndex(this.tbIdentificaEcf, 0);
            tcEdit.Controls.SetChildIndex(this.tbNotaEntrada, 0);
            tcEdit.Controls.SetChildIndex(this.tbGeneral, 0);
            // 
            // btnCancelar
            // 
            this.btnCancelar.Enabled = false;
            this.btnCancelar.Location = new System.Drawing.Point(635, 509);
            this.btnCancelar.TabIndex = 2;
            this.btnCancelar.Visible = false;
            // 
            // btnConfirmar
            // 
            this.btnConfirmar.Enabled = false;
            this.btnConfirmar.Location = new System.Drawing.Point(539, 509);
            this.btnConfirmar.TabIndex = 1;
            this.btnConfirmar.Visible = false;
            // 
            // lblInfoUsuario
            // 
            this.lblInfoUsuario.AutoSize = true;
            this.lblInfoUsuario.ForeColor = System.Drawing.SystemColors.InfoText;
            this.lblInfoUsuario.Location = new System.Drawing.Point(10, 482);
            this.lblInfoUsuario.Name = "lblInfoUsuario";
            this.lblInfoUsuario.Size = new System.Drawing.Size(486, 13);
            this.lblInfoUsuario.TabIndex = 7;
            this.lblInfoUsuario.Text = "Aguarde enquanto o processo de escrituração é realizado. Este processo pode levar algumas horas...";
            // 
            // pgbEtapaGeral
            // 
            this.pgbEtapaGeral.Location = new System.Drawing.Point(13, 429);
            this.pgbEtapaGeral.Name = "pgbEtapaGeral";
            this.pgbEtapaGeral.Size = new System.Drawing.Size(680, 24);
            this.pgbEtapaGeral.TabIndex = 6;
            // 
            // imglstStatusEtapa
            // 
            this.imglstStatusEtapa.ColorDepth = ColorDepth.Depth32Bit;
            this.imglstStatusEtapa.ImageSize = new System.Drawing.Size(16, 16);
            this.imglstStatusEtapa.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // btnGerarEscrituracao
            // 
            this.btnGerarEscrituracao.BackColor = System.Drawing.SystemColors.Control;
            this.btnGerarEscrituracao.Location = new System.Drawing.Point(572, 472);
            this.btnGerarEscrituracao.Name = "btnGerarEscrituracao";
            this.btnGerarEscrituracao.Size = new System.Drawing.Size(121, 23);
            this.btnGerarEscrituracao.TabIndex = 8;
            this.btnGerarEscrituracao.Text = "Escriturar";
            this.btnGerarEscrituracao.UseVisualStyleBackColor = false;
            this.btnGerarEscrituracao.Click += new EventHandler(this.btnGerarEscrituracao_Click);
            // 
            // lblDataFinal
            // 
            this.lblDataFinal.AutoSize = true;
            this.lblDataFinal.Location = new System.Drawing.Point(189, 10);
            this.lblDataFinal.Name = "lblDataFinal";
            this.lblDataFinal.Size = new System.Drawing.Size(58, 13);
            this.lblDataFinal.TabIndex = 2;
            this.lblDataFinal.Text = "Data Final:";
            // 
            // dtpDataInicial
            // 
            this.dtpDataInicial.Format = DateTimePickerFormat.Short;
            this.dtpDataInicial.Location = new System.Drawing.Point(77, 9);
            this.dtpDataInicial.MinDate = new DateTime(2012, 1, 1, 0, 0, 0, 0);
            this.dtpDataInicial.Name = "dtpDataInicial";
            this.dtpDataInicial.Size = new System.Drawing.Size(94, 20);
            this.dtpDataInicial.TabIndex = 1;
            this.dtpDataInicial.Value = new DateTime(2012, 1, 1, 0, 0, 0, 0);
            this.dtpDataInicial.ValueChanged += new EventHandler(this.dtpDataInicial_ValueChanged);
            // 
            // dtpDataFinal
            // 
            this.dtpDataFinal.Format = DateTimePickerFormat.Short;
            this.dtpDataFinal.Location = new System.Drawing.Point(253, 8);
            this.dtpDataFinal.MinDate = new DateTime(2012, 1, 1, 0, 0, 0, 0);
            this.dtpDataFinal.Name = "dtpDataFinal";
            this.dtpDataFinal.Size = new System.Drawing.Size(94, 20);
            this.dtpDataFinal.TabIndex = 3;
            this.dtpDataFinal.Value = new DateTime(2012, 1, 1, 0, 0, 0, 0);
            // 
            // lblDataInicial
            // 
            this.lblDataInicial.AutoSize = true;
            this.lblDataInicial.Location = new System.Drawing.Point(10, 10);
            this.lblDataInicial.Name = "lblDataInicial";
            this.lblDataInicial.Size = new System.Drawing.Size(63, 13);
            this.lblDataInicial.TabIndex = 0;
            this.lblDataInicial.Text = "Data Inicial:";
            // 
            // pnlEtapas
            // 
            this.pnlEtapas.BackColor = System.Drawing.Color.White;
            this.pnlEtapas.BorderStyle = BorderStyle.FixedSingle;
            this.pnlEtapas.Location = new System.Drawing.Point(13, 37);
            this.pnlEtapas.Name = "pnlEtapas";
            this.pnlEtapas.Size = new System.Drawing.Size(200, 368);
            this.pnlEtapas.TabIndex = 4;
            // 
            // lblPercEtapaGeral
            // 
            this.lblPercEtapaGeral.AutoSize = true;
            this.lblPercEtapaGeral.Location = new System.Drawing.Point(668, 413);
            this.lblPercEtapaGeral.Name = "lblPercEtapaGeral";
            this.lblPercEtapaGeral.Size = new System.Drawing.Size(24, 13);
            this.lblPercEtapaGeral.TabIndex = 9;
            this.lblPercEtapaGeral.Text = "0 %";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(10, 413);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(131, 13);
            this.label1.TabIndex = 10;
            this.label1.Text = "Progresso da Escrituração";
            // 
            // panel1
            // 
            this.panel1.BorderStyle = BorderStyle.FixedSingle;
            this.panel1.Controls.Add(this.ucProcessos);
            this.panel1.Controls.Add(this.rtxtErros);
            this.panel1.Location = new System.Drawing.Point(216, 37);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(477, 368);
            this.panel1.TabIndex = 11;
            // 
            // ucProcessos
            // 
            this.ucProcessos.BackColor = System.Drawing.Color.White;
            this.ucProcessos.Dock = DockStyle.Fill;
            this.ucProcessos.Location = new System.Drawing.Point(0, 0);
            this.ucProcessos.Name = "ucProcessos";
            this.ucProcessos.Size = new System.Drawing.Size(475, 291);
            this.ucProcessos.TabIndex = 9;
            // 
            // rtxtErros
            // 
            this.rtxtErros.BackColor = System.Drawing.Color.White;
            this.rtxtErros.BorderStyle = BorderStyle.None;
            this.rtxtErros.Dock = DockStyle.Bottom;
            this.rtxtErros.ForeColor = System.Drawing.Color.Red;
            this.rtxtErros.Location = new System.Drawing.Point(0, 291);
            this.rtxtErros.Name = "rtxtErros";
            this.rtxtErros.ShortcutsEnabled = false;
            this.rtxtErros.Size = new System.Drawing.Size(475, 75);
            this.rtxtErros.TabIndex = 8;
            this.rtxtErros.Text = "- Erros";
            this.rtxtErros.Visible = false;
            // 
            // tbNotaEntrada
            // 
            this.tbNotaEntrada.Controls.Add(this.talsatorTabControl1);
            this.tbNotaEntrada.Location = new System.Drawing.Point(4, 22);
            this.tbNotaEntrada.Name = "tbNotaEntrada";
            this.tbNotaEntrada.Padding = new Padding(3);
            this.tbNotaEntrada.Size = new System.Drawing.Size(705, 501);
            this.tbNotaEntrada.TabIndex = 1;
            this.tbNotaEntrada.Text = "Nota de Entrada";
            this.tbNotaEntrada.UseVisualStyleBackColor = true;
            // 
            // talsatorTabControl1
            // 
            this.talsatorTabControl1.Controls.Add(this.tcTipoDoc);
            this.talsatorTabControl1.Controls.Add(this.tbChaveAcesso);
            this.talsatorTabControl1.DrawMode = TabDrawMode.OwnerDrawFixed;
            this.talsatorTabControl1.Location = new System.Drawing.Point(3, 6);
            this.talsatorTabControl1.Name = "talsatorTabControl1";
            this.talsatorTabControl1.SelectedIndex = 0;
            this.talsatorTabControl1.Size = new System.Drawing.Size(696, 485);
            this.talsatorTabControl1.TabIndex = 0;
            // 
            // tcTipoDoc
            // 
            this.tcTipoDoc.Controls.Add(this.ucTipoDocumento3);
            this.tcTipoDoc.Location = new System.Drawing.Point(4, 22);
            this.tcTipoDoc.Name = "tcTipoDoc";
            this.tcTipoDoc.Padding = new Padding(3);
            this.tcTipoDoc.Size = new System.Drawing.Size(688, 459);
            this.tcTipoDoc.TabIndex = 0;
            this.tcTipoDoc.Text = "Documento Fiscal";
            this.tcTipoDoc.UseVisualStyleBackColor = true;
            // 
            // ucTipoDocumento3
            // 
            this.ucTipoDocumento3.Location = new System.Drawing.Point(-1, 18);
            this.ucTipoDocumento3.Name = "ucTipoDocumento3";
            this.ucTipoDocumento3.Size = new System.Drawing.Size(682, 430);
            this.ucTipoDocumento3.TabIndex = 0;
            // 
            // tbChaveAcesso
            // 
            this.tbChaveAcesso.Controls.Add(this.ucChaveAcesso1);
            this.tbChaveAcesso.Location = new System.Drawing.Point(4, 22);
            this.tbChaveAcesso.Name = "tbChaveAcesso";
            this.tbChaveAcesso.Padding = new Padding(3);
            this.tbChaveAcesso.Size = new System.Drawing.Size(688, 459);
            this.tbChaveAcesso.TabIndex = 1;
            this.tbChaveAcesso.Text = "Chave de Acesso";
            this.tbChaveAcesso.UseVisualStyleBackColor = true;
            // 
            // ucChaveAcesso1
            // 
            this.ucChaveAcesso1.Location = new System.Drawing.Point(2, 10);
            this.ucChaveAcesso1.Name = "ucChaveAcesso1";
            this.ucChaveAcesso1.Size = new System.Drawing.Size(685, 439);
            this.ucChaveAcesso1.TabIndex = 0;
            // 
            // tbIdentificaEcf
            // 
            this.tbIdentificaEcf.Controls.Add(this.ucDeterminaEcf3);
            this.tbIdentificaEcf.Location = new System.Drawing.Point(4, 22);
            this.tbIdentificaEcf.Name = "tbIdentificaEcf";
            this.tbIdentificaEcf.Padding = new Padding(3);
            this.tbIdentificaEcf.Size = new System.Drawing.Size(705, 501);
            this.tbIdentificaEcf.TabIndex = 2;
            this.tbIdentificaEcf.Text = "Identifica ECF";
            this.tbIdentificaEcf.UseVisualStyleBackColor = true;
            // 
            // ucDeterminaEcf3
            // 
            this.ucDeterminaEcf3.Location = new System.Drawing.Point(144, 33);
            this.ucDeterminaEcf3.Name = "ucDeterminaEcf3";
            this.ucDeterminaEcf3.Size = new System.Drawing.Size(417, 434);
            this.ucDeterminaEcf3.TabIndex = 0;
            // 
            // tbCorrecao
            // 
            this.tbCorrecao.Controls.Add(this.tabControl1);
            this.tbCorrecao.Location = new System.Drawing.Point(4, 22);
            this.tbCorrecao.Name = "tbCorrecao";
            this.tbCorrecao.Padding = new Padding(3);
            this.tbCorrecao.Size = new System.Drawing.Size(705, 501);
            this.tbCorrecao.TabIndex = 3;
            this.tbCorrecao.Text = "Correções";
            this.tbCorrecao.UseVisualStyleBackColor = true;
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.tabPage2);
            this.tabControl1.Controls.Add(this.tabPage3);
            this.tabControl1.Controls.Add(this.tbvpdv);
            this.tabControl1.Location = new System.Drawing.Point(6, 6);
            this.tabControl1.Multiline = true;
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(693, 489);
            this.tabControl1.TabIndex = 0;
            // 
            // tabPage2
            // 
            this.tabPage2.Controls.Add(this.ucCorrecaoEntradaNota1);
            this.tabPage2.Location = new System.Drawing.Point(4, 22);
            this.tabPage2.Name = "tabPage2";
            this.tabPage2.Padding = new Padding(3);
            this.tabPage2.Size = new System.Drawing.Size(685, 463);
            this.tabPage2.TabIndex = 0;
            this.tabPage2.Text = "Entrada de Nota";
            this.tabPage2.UseVisualStyleBackColor = true;
            // 
            // ucCorrecaoEntradaNota1
            // 
            this.ucCorrecaoEntradaNota1.Dock = DockStyle.Fill;
            this.ucCorrecaoEntradaNota1.Location = new System.Drawing.Point(3, 3);
            this.ucCorrecaoEntradaNota1.Name = "ucCorrecaoEntradaNota1";
            this.ucCorrecaoEntradaNota1.Size = new System.Drawing.Size(679, 457);
            this.ucCorrecaoEntradaNota1.TabIndex = 0;
            // 
            // tabPage3
            // 
            this.tabPage3.Controls.Add(this.ucCorrecaoEmissaoNota1);
            this.tabPage3.Location = new System.Drawing.Point(4, 22);
            this.tabPage3.Name = "tabPage3";
            this.tabPage3.Padding = new Padding(3);
            this.tabPage3.Size = new System.Drawing.Size(685, 463);
            this.tabPage3.TabIndex = 1;
            this.tabPage3.Text = "Emissão de Nota";
            this.tabPage3.UseVisualStyleBackColor = true;
            // 
            // ucCorrecaoEmissaoNota1
            // 
            this.ucCorrecaoEmissaoNota1.Dock = DockStyle.Fill;
            this.ucCorrecaoEmissaoNota1.Location = new System.Drawing.Point(3, 3);
            this.ucCorrecaoEmissaoNota1.Name = "ucCorrecaoEmissaoNota1";
            this.ucCorrecaoEmissaoNota1.Size = new System.Drawing.Size(679, 457);
            this.ucCorrecaoEmissaoNota1.TabIndex = 0;
            // 
            // tbvpdv
            // 
            this.tbvpdv.Controls.Add(this.ucCorrecaoVendaPDV1);
            this.tbvpdv.Location = new System.Drawing.Point(4, 22);
            this.tbvpdv.Name = "tbvpdv";
            this.tbvpdv.Padding = new Padding(3);
            this.tbvpdv.Size = new System.Drawing.Size(685, 463);
            this.tbvpdv.TabIndex = 2;
            this.tbvpdv.Text = "Venda PDV";
            this.tbvpdv.UseVisualStyleBackColor = true;
            // 
            // ucCorrecaoVendaPDV1
            // 
            this.ucCorrecaoVendaPDV1.Location = new System.Drawing.Point(6, 3);
            this.ucCorrecaoVendaPDV1.Name = "ucCorrecaoVendaPDV1";
            this.ucCorrecaoVendaPDV1.Size = new System.Drawing.Size(679, 457);
            this.ucCorrecaoVendaPDV1.TabIndex = 0;
            // 
            // chkSetaTodosParaNull
            // 
            this.chkSetaTodosParaNull.AutoSize = true;
            this.chkSetaTodosParaNull.Location = new System.Drawing.Point(413, 9);
            this.chkSetaTodosParaNull.Name = "chkSetaTodosParaNull";
            this.chkSetaTodosParaNull.Size = new System.Drawing.Size(279, 17);
            this.chkSetaTodosParaNull.TabIndex = 12;
            this.chkSetaTodosParaNull.Text = "Escriturar arquivo conforme cadastro de produto atual";
            this.chkSetaTodosParaNull.UseVisualStyleBackColor = true;
            this.chkSetaTodosParaNull.CheckedChanged += new EventHandler(this.chkSetaTodosParaNull_CheckedChanged);
            // 
            // GeradorSped
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(730, 538);
            this.Name = "GeradorSped";
            this.Text = "GERADOR DE ESCRITURAÇÃO FISCAL DIGITAL – EFD-PIS/COFINS";
            this.FormClosing += new FormClosingEventHandler(this.GeradorSped_FormClosing);
            this.Load += new EventHandler(this.GeradorSped_Load);
            this.tbGeneral.ResumeLayout(false);
            this.tbGeneral.PerformLayout();
            tcEdit.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.tbNotaEntrada.ResumeLayout(false);
            this.talsatorTabControl1.ResumeLayout(false);
            this.tcTipoDoc.ResumeLayout(false);
            this.tbChaveAcesso.ResumeLayout(false);
            this.tbIdentificaEcf.ResumeLayout(false);
            this.tbCorrecao.ResumeLayout(false);
            this.tabControl1.ResumeLayout(false);
            this.tabPage2.ResumeLayout(false);
            this.tabPage3.ResumeLayout(false);
            this.tbvpdv.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
