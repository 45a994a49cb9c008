/*
 * A Windows Forms control runs a fixed series of data checks for a period and shows each check as
 * a row whose icon moves from loading to OK or warning. The error rows from every check are copied
 * into the one table of dsErrados, which the caller gets back through an out parameter and the
 * report event. ValidarInformacoes runs four movement checks through ValidaInfo, and
 * ValidarCadastroBase runs five register checks through Validacao. Both services report progress
 * by calling FuncoesBarraProgresso with an action code. The host should call
 * SetEnableBotaorelatorio once a run fails, so the user can open the report.
 */
namespace Draberix.Solus.EFD.PisCofins.UI.Controls
{
    using Draberix.Forms;
    using Draberix.Solus.EFD.PisCofins.Services;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Data;
    using System.Windows.Forms;

    /// <summary>
    /// Shows the validation steps and gathers their errors. The host builds it with the period and
    /// the ucItemList whose icon stands for the whole run.
    /// </summary>
    public class ucValidaInfo : UserControl
    {
        private List<string> EtapaInformacoes = new List<string>() { "Emissão de Notas", "Vendas", "Entrada de Notas", "Cadastros" };
        private List<string> EtapaCadBase = new List<string>() { "Clientes", "Fornecedores", "Empresa", "Produtos", "CFOP" };
        private string tipoEFD = "";
        /// <summary>
        /// Holds the step rows in reverse order, because populaEtapas adds them back to front.
        /// AlterarItemLista turns the index around so that 0 still means the first step.
        /// </summary>
        List<Control> Controles = new List<Control>();
        /// <summary>
        /// Is shared by both validation methods and handed out by reference. Callers therefore see
        /// rows that are added after the out parameter was set.
        /// </summary>
        public DataSet dsErrados = new DataSet("DBSolus");
        private ValidaInfo ValidaInfo;
        private ucItemList itemLista;
        private DateTime dtInicial, dtFinal;
        private Label lblProgressInfo;
        private Label lblStatusEtapa;
        private Button btnAbrirRelatorio;
        private Label lblTitulo;
        private Panel pnlEtapas;
        private Label lblInfo;
        /// <summary>
        /// maxProcesso and currentProcesso hold the progress counts. They are set through action
        /// codes 1 and 2 and cleared by action 3.
        /// </summary>
        private int maxProcesso = 0;
        private int currentProcesso = 0;
        private IContainer components = null;



        public ucValidaInfo(DateTime dtInicial, DateTime dtFinal, ucItemList item, string EFD)
        {
            this.InitializeComponent();
            this.dtInicial = dtInicial;
            this.dtFinal = dtFinal;
            this.itemLista = item;
            // Keeps the red warning hidden until SetEnableBotaorelatorio(true) is called.
            lblInfo.Visible = false;
            tipoEFD = EFD;
        }

        public event RelatorioClick MostrarRelatorio;

        /// <summary>
        /// Runs the EmissaoDeNota, Vendas, EntradaDeNota and Cadastros checks in that order,
        /// matching the four names in EtapaInformacoes by index. Returns true only when no check
        /// added a row. Any exception marks itemLista with image index 1 and is passed on to the
        /// caller.
        /// </summary>
        public bool ValidarInformacoes(out DataSet dsRelatorioErros)
        {
            DataSet err = new DataSet("EmissaoDeNota");
            DataSet err2 = new DataSet("Vendas");
            DataSet err3 = new DataSet("Cadastros");
            DataSet err4 = new DataSet("EntradaDeNota");
            this.lblTitulo.Text += tipoEFD;
            // The schema is built only on the first run. Later runs reuse it, and the Clear call
            // at the start of the try empties only the rows.
            if (dsErrados.Tables.Count == 0)
                CriaTabela();
            dsRelatorioErros = dsErrados;
            Controles.Clear();
            pnlEtapas.Controls.Clear();
            populaEtapas(EtapaInformacoes);
            Application.DoEvents();
            // Gives the service FuncoesBarraProgresso as its callback, so it can set the maximum,
            // add progress and change the status text while Validar runs.
            this.ValidaInfo = new ValidaInfo(this.dtInicial, this.dtFinal, new Action<int, object>(this.FuncoesBarraProgresso));
            try
            {

                dsErrados.Clear();
                FuncoesBarraProgresso(4, true); // Torna visivel a Barra
                AlterarItemLista(0, ItemImage.Loading);
                err = ValidaInfo.Validar(ValidaInfo.enmInfo.EmissaoDeNota);
                // A check counts as failed only when its first table has rows. A result with no
                // tables counts as OK.
                if (err.Tables.Count > 0 && err.Tables[0].Rows.Count > 0)
                {
                    AlterarItemLista(0, ItemImage.Warning);
                    foreach (DataRow x in err.Tables[0].Rows)
                        dsErrados.Tables[0].Rows.Add(x.ItemArray);
                }
                else
                {
                    AlterarItemLista(0, ItemImage.OK);
                }
                Application.DoEvents();



                AlterarItemLista(1, ItemImage.Loading);
                err = ValidaInfo.Validar(ValidaInfo.enmInfo.Vendas);
                if (err.Tables.Count > 0 && err.Tables[0].Rows.Count > 0)
                {
                    AlterarItemLista(1, ItemImage.Warning);
                    foreach (DataRow x in err.Tables[0].Rows)
                        dsErrados.Tables[0].Rows.Add(x.ItemArray);
                }
                else
                {
                    AlterarItemLista(1, ItemImage.OK);
                }
                Application.DoEvents();



                AlterarItemLista(2, ItemImage.Loading);
                err = ValidaInfo.Validar(ValidaInfo.enmInfo.EntradaDeNota);
                if (err.Tables.Count > 0 && err.Tables[0].Rows.Count > 0)
                {
                    AlterarItemLista(2, ItemImage.Warning);
                    foreach (DataRow x in err.Tables[0].Rows)
                        dsErrados.Tables[0].Rows.Add(x.ItemArray);
                }
                else
                {
                    AlterarItemLista(2, ItemImage.OK);
                }
                Application.DoEvents();



                AlterarItemLista(3, ItemImage.Loading);
                err = ValidaInfo.Validar(ValidaInfo.enmInfo.Cadastros);
                if (err.Tables.Count > 0 && err.Tables[0].Rows.Count > 0)
                {
                    AlterarItemLista(3, ItemImage.Warning);
                    foreach (DataRow x in err.Tables[0].Rows)
                        dsErrados.Tables[0].Rows.Add(x.ItemArray);
                }
                else
                {
                    AlterarItemLista(3, ItemImage.OK);
                }
                Application.DoEvents();



                FuncoesBarraProgresso(0, "");
                FuncoesBarraProgresso(4, false); // Torna invisivel a Barra
                Application.DoEvents();
            }
            catch (Exception exception)
            {
                this.itemLista.ImageIndex = 1;
                throw exception;
            }
            // Reaches this point only when nothing was thrown, so the result is true only when all
            // four checks left the shared table empty.
            dsRelatorioErros = dsErrados;
            return ((dsErrados.Tables[0].Rows.Count == 0));
        }

        /// <summary>
        /// Runs the five register checks (client, supplier, company, product and CFOP) in the order
        /// of EtapaCadBase. Unlike ValidarInformacoes, it catches any exception, logs it with
        /// Globals.gravaLog and returns false. In that case dsRelatorioErros keeps the rows
        /// gathered before the failure. The tipoEFD parameter hides the field of the same name.
        /// </summary>
        public bool ValidarCadastroBase(out DataSet dsRelatorioErros, string tipoEFD)
        {
            // Sets the host row to image 4 (Loading) only when its description is exactly that
            // text.
            if (itemLista.DescricaoItem == "Validando Cadastros")
                itemLista.ImageIndex = 4;

            FuncoesBarraProgresso(4, true); // Torna visivel a Barra

            DataSet dsCliente = new DataSet("Clientes");
            DataSet dsFornecedor = new DataSet("Fornecedores");
            DataSet dsEmpresa = new DataSet("Empresa");
            DataSet dsProduto = new DataSet("Produtos");
            DataSet dsCfop = new DataSet("CFOPs");
            Validacao validacao = new Validacao(FuncoesBarraProgresso);

            Label label = this.lblTitulo;
            label.Text += " " + tipoEFD;
            if (dsErrados.Tables.Count == 0)
                CriaTabela();
            dsRelatorioErros = dsErrados;
            Controles.Clear();
            pnlEtapas.Controls.Clear();
            populaEtapas(EtapaCadBase);
            Application.DoEvents();

            System.Threading.Thread.Sleep(100);//obrigatorio colocar o sleep para a barra ser executada, senão não funciona!!!!
            try
            {
                dsErrados.Clear();



                AlterarItemLista(0, ItemImage.Loading);
                dsCliente = validacao.ValidaCadastro(Validacao.enmCadastro.Cliente, null, null, null, true, true);
                if (dsCliente.Tables.Count > 0 && dsCliente.Tables[0].Rows.Count > 0)
                {
                    AlterarItemLista(0, ItemImage.Warning);
                    foreach (DataRow x in dsCliente.Tables[0].Rows)
                        dsErrados.Tables[0].Rows.Add(x.ItemArray);
                }
                else
                {
                    AlterarItemLista(0, ItemImage.OK);
                }
                Application.DoEvents();



                AlterarItemLista(1, ItemImage.Loading);
                dsFornecedor = validacao.ValidaCadastro(Validacao.enmCadastro.Fornecedor, null, null, null, true, true);
                if (dsFornecedor.Tables.Count > 0 && dsFornecedor.Tables[0].Rows.Count > 0)
                {
                    AlterarItemLista(1, ItemImage.Warning);
                    foreach (DataRow x in dsFornecedor.Tables[0].Rows)
                        dsErrados.Tables[0].Rows.Add(x.ItemArray);
                }
                else
                {
                    AlterarItemLista(1, ItemImage.OK);
                }
                Application.DoEvents();

                AlterarItemLista(2, ItemImage.Loading);
                dsEmpresa = validacao.ValidaCadastro(Validacao.enmCadastro.Empresa, null, null, null, true, true);
                if (dsEmpresa.Tables.Count > 0 && dsEmpresa.Tables[0].Rows.Count > 0)
                {
                    AlterarItemLista(2, ItemImage.Warning);
                    foreach (DataRow x in dsEmpresa.Tables[0].Rows)
                        dsErrados.Tables[0].Rows.Add(x.ItemArray);
                }
                else
                {
                    AlterarItemLista(2, ItemImage.OK);
                }
                Application.DoEvents();

                AlterarItemLista(3, ItemImage.Loading);
                dsProduto = validacao.ValidaCadastro(Validacao.enmCadastro.Produto, null, null, null, true, true);
                if (dsProduto.Tables.Count > 0 && dsProduto.Tables[0].Rows.Count > 0)
                {
                    AlterarItemLista(3, ItemImage.Warning);
                    foreach (DataRow x in dsProduto.Tables[0].Rows)
                        dsErrados.Tables[0].Rows.Add(x.ItemArray);
                }
                else
                {
                    AlterarItemLista(3, ItemImage.OK);
                }
                Application.DoEvents();

                AlterarItemLista(4, ItemImage.Loading);
                dsCfop = validacao.ValidaCadastro(Validacao.enmCadastro.CFOP, null, null, null, true, true);
                if (dsCfop.Tables.Count > 0 && dsCfop.Tables[0].Rows.Count > 0)
                {
                    AlterarItemLista(4, ItemImage.Warning);
                    foreach (DataRow x in dsCfop.Tables[0].Rows)
                        dsErrados.Tables[0].Rows.Add(x.ItemArray);
                }
                else
                {
                    AlterarItemLista(4, ItemImage.OK);
                }

                FuncoesBarraProgresso(4, false); // Torna invisivel a Barra
                // Action 3 clears both counters and the labels, so the next run's percentage
                // starts from zero.
                FuncoesBarraProgresso(3, null);
                Application.DoEvents();
                dsRelatorioErros = dsErrados;
                return ((dsErrados.Tables[0].Rows.Count == 0));
            }
            catch (Exception erro)
            {
                Globals.gravaLog(erro);
                return false;
            }
        }

        /// <summary>
        /// Adds each step as a row with image 6 (Clear), going through the list backwards. The
        /// second Reverse restores the order of the field list, since List.Reverse changes the list
        /// in place. For example, EtapaCadBase fills Controles as CFOP, Produtos, Empresa,
        /// Fornecedores, Clientes.
        /// </summary>
        private void populaEtapas(List<string> Etapas)
        {
            Etapas.Reverse();
            Etapas.ForEach(Etapa =>
            {
                try
                {
                    AdicionarItemLista(6, Etapa);
                }
                catch (Exception) { throw; }
            });
            Etapas.Reverse();

        }

        /// <summary>
        /// Reverses Controles so ItemID counts in step order, sets the icon, and then reverses back
        /// to keep the stored order. For example, after EtapaCadBase, ItemID 0 reaches the Clientes
        /// row. An ItemID at or past the number of steps throws.
        /// </summary>
        private void AlterarItemLista(int ItemID, ItemImage Image)
        {
            Controles.Reverse();
            (Controles[ItemID] as ucItemList).ImageIndex = Convert.ToInt32(Image);
            Controles.Reverse();
        }

        /// <summary>
        /// Rebuilds the whole panel each time, so the panel always holds Controles in list order.
        /// </summary>
        private void AdicionarItemLista(int idxStatus, string descricaoItem)
        {
            Controles.Add(new ucItemList(idxStatus, descricaoItem));
            pnlEtapas.Controls.Clear();
            pnlEtapas.Controls.AddRange(Controles.ToArray());
        }

        /// <summary>
        /// Acts on the progress display according to Action. Code 0 sets the status text and code 1
        /// sets the maximum. Code 2 adds to the current count and shows the whole percentage. Code
        /// 3 resets the counts and labels, and code 4 shows or hides the percentage label. Any
        /// other code does nothing. Value is cast to the type its code expects, so a wrong type
        /// throws.
        /// </summary>
        private void FuncoesBarraProgresso(int Action, object Value = null)
        {
            switch (Action)
            {
                case 0:
                    try
                    {
                        lblStatusEtapa.Text = ((string)Value);

                    }
                    catch (Exception)
                    { throw; }
                    break;
                case 1:
                    try
                    {
                        maxProcesso = ((int)Value);
                    }
                    catch (Exception)
                    { throw; }
                    break;
                case 2:
                    try
                    {
                        // Action 1 must have set a nonzero maximum first, or the integer division
                        // throws. For example, current 3 and maximum 8 give 300 / 8 = 37, which
                        // shows as "37 %".
                        currentProcesso += ((int)Value);
                        var before = lblProgressInfo.Text;
                        this.lblProgressInfo.Text = string.Format("{0} %", (currentProcesso * 100) / maxProcesso);
                        // Runs a garbage collection only when the percentage shown has changed.
                        if (before != lblProgressInfo.Text)
                        { System.GC.Collect(); }

                    }
                    catch (Exception)
                    {
                        throw;
                    }
                    break;
                case 3:
                    try
                    {
                        currentProcesso = 0;
                        maxProcesso = 0;
                        lblProgressInfo.Text = "0 %";
                        lblStatusEtapa.Text = string.Empty;
                    }
                    catch (Exception) { throw; }
                    break;
                case 4:
                    try
                    {
                        lblProgressInfo.Visible = ((bool)Value);
                    }
                    catch (Exception) { throw; }
                    break;
                default:
                    break;

            }
            // Pumps the message queue after every action, because the checks run on the UI thread.
            Application.DoEvents();
        }

        private void MostrarMensagemErro(string mensagem)
        {
        }

        /// <summary>
        /// Builds the single error table: type, integer ID, name, invalid fields and column names.
        /// Rows are filled by position from each service result.
        /// </summary>
        private void CriaTabela()
        {
            dsErrados.Tables.Add("DBSolus");
            dsErrados.Tables[0].Columns.Add(new DataColumn("TIPO", typeof(string)));
            dsErrados.Tables[0].Columns.Add(new DataColumn("ID", typeof(int)));
            dsErrados.Tables[0].Columns.Add(new DataColumn("NOME", typeof(string)));
            dsErrados.Tables[0].Columns.Add(new DataColumn("CAMPOSINVALIDO", typeof(string)));
            dsErrados.Tables[0].Columns.Add(new DataColumn("NOMECOLUNAS", typeof(string)));
        }

        #region Eventos para os componentes
        /// <summary>
        /// Enables the report button and shows the red warning together. The designer leaves the
        /// button disabled.
        /// </summary>
        public void SetEnableBotaorelatorio(bool enable)
        {
            this.btnAbrirRelatorio.Enabled = enable;
            this.lblInfo.Visible = enable;
        }


        #endregion

        /// <summary>
        /// Raises MostrarRelatorio directly, so a handler must be attached before the button can be
        /// clicked.
        /// </summary>
        private void btnAbrirRelatorio_Click(object sender, EventArgs e)
        {
            MostrarRelatorio(this.dsErrados);
        }

        private void ucValidaInfo_Load(object sender, EventArgs e)
        {

        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Places the title, the step panel, the status and percentage labels, the report button
        /// and the hidden warning label on a fixed 451x288 surface.
        /// </summary>
        private void InitializeComponent()
        {
            this.lblProgressInfo = new System.Windows.Forms.Label();
            this.lblStatusEtapa = new System.Windows.Forms.Label();
            this.btnAbrirRelatorio = new System.Windows.Forms.Button();            
            this.lblTitulo = new System.Windows.Forms.Label();
            this.pnlEtapas = new System.Windows.Forms.Panel();
            this.lblInfo = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // lblProgressInfo
            // 
            this.lblProgressInfo.Location = new System.Drawing.Point(332, 185);
            this.lblProgressInfo.Name = "lblProgressInfo";
            this.lblProgressInfo.Size = new System.Drawing.Size(90, 15);
            this.lblProgressInfo.TabIndex = 24;
            this.lblProgressInfo.Text = "0 %";
            this.lblProgressInfo.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lblStatusEtapa
            // 
            this.lblStatusEtapa.Location = new System.Drawing.Point(10, 183);
            this.lblStatusEtapa.Name = "lblStatusEtapa";
            this.lblStatusEtapa.Size = new System.Drawing.Size(302, 18);
            this.lblStatusEtapa.TabIndex = 22;
            this.lblStatusEtapa.Text = "Etapa atual";
            this.lblStatusEtapa.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // btnAbrirRelatorio
            // 
            this.btnAbrirRelatorio.BackColor = System.Drawing.SystemColors.Control;
            this.btnAbrirRelatorio.Enabled = false;
            this.btnAbrirRelatorio.Location = new System.Drawing.Point(308, 232);
            this.btnAbrirRelatorio.Name = "btnAbrirRelatorio";
            this.btnAbrirRelatorio.Size = new System.Drawing.Size(113, 23);
            this.btnAbrirRelatorio.TabIndex = 26;
            this.btnAbrirRelatorio.Text = "Exibir Relatório";
            this.btnAbrirRelatorio.UseVisualStyleBackColor = false;
            this.btnAbrirRelatorio.Click += new System.EventHandler(this.btnAbrirRelatorio_Click);
            // 
            // lblTitulo
            // 
            this.lblTitulo.AutoSize = true;
            this.lblTitulo.Location = new System.Drawing.Point(19, 12);
            this.lblTitulo.Name = "lblTitulo";
            this.lblTitulo.Size = new System.Drawing.Size(259, 13);
            this.lblTitulo.TabIndex = 27;
            this.lblTitulo.Text = "Realizando validação da integridade das informações";
            // 
            // pnlEtapas
            // 
            this.pnlEtapas.Location = new System.Drawing.Point(13, 28);
            this.pnlEtapas.Name = "pnlEtapas";
            this.pnlEtapas.Size = new System.Drawing.Size(409, 152);
            this.pnlEtapas.TabIndex = 28;
            // 
            // lblInfo
            // 
            this.lblInfo.ForeColor = System.Drawing.Color.Red;
            this.lblInfo.Location = new System.Drawing.Point(19, 232);
            this.lblInfo.Name = "lblInfo";
            this.lblInfo.Size = new System.Drawing.Size(283, 53);
            this.lblInfo.TabIndex = 29;
            this.lblInfo.Text = "Não será possível continuar o processo de escrituração enquanto não forem corrig" +
                "idas as informações no sistema. \r\nClique na opção ao lado para visualizar os res" +
                "ultados da validação.";
            // 
            // ucValidaInfo
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.lblInfo);
            this.Controls.Add(this.pnlEtapas);
            this.Controls.Add(this.lblTitulo);
            this.Controls.Add(this.btnAbrirRelatorio);
            this.Controls.Add(this.lblProgressInfo);
            this.Controls.Add(this.lblStatusEtapa);
            this.Name = "ucValidaInfo";
            this.Size = new System.Drawing.Size(451, 288);
            this.Load += new System.EventHandler(this.ucValidaInfo_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        /// <summary>
        /// Gives the image index that AlterarItemLista stores in ImageIndex on a step row.
        /// itemLista also receives the raw values 1 and 4 directly.
        /// </summary>
        private enum ItemImage : int
        {
            OK = 0,
            Error = 1,
            Warning = 2,
            Information = 3,
            Loading = 4,
            Blocked = 5,
            Clear = 6,
        }

        /// <summary>
        /// Is the handler type for MostrarRelatorio. It receives the shared error set.
        /// </summary>
        public delegate void RelatorioClick(DataSet Relatorio);

    }
}
